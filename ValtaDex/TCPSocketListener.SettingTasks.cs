/*
 * Converts JSON setting descriptions into quoted fragments of a colon-and-semicolon text format.
 * GetSimpleTask turns one setting object into a "name":value pair, or into an empty string when
 * IncludeInOutput is false. GetScannerSettingsTask folds an array of settings into one BS0 entry
 * and leaves out BA items, which GetBarcodeActionsDisableTask collects into a separate BS0 entry.
 * GetLCK2Task yields one LCK2 entry per label marked for output. The text values true and false
 * become 1 and 0.
 */
using System;
using System.Net.Sockets;
using Topshelf;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using System.Text;

namespace ValtaDex
{
    public partial class TCPSocketListener
    {
        public static string GetSimpleTask(string task)
        {
            string result = "";
            // Each field is serialized back to JSON text, so a string keeps its quotes (HA0
            // becomes "\"HA0\"") and a boolean becomes true or false. An absent IncludeInOutput
            // reads as null and yields "null", which still counts as included.
            dynamic parsedData = JsonConvert.DeserializeObject(task);
            string settingName = JsonConvert.SerializeObject(parsedData.SettingName);
            string settingValue = JsonConvert.SerializeObject(parsedData.Value);
            string includeInOutput = JsonConvert.SerializeObject(parsedData.IncludeInOutput);
            if (includeInOutput != "false" && includeInOutput != "False")
             {
                // Escaping runs on the serialized text, so a value like "a:b" becomes "a\:b" with
                // its quotes untouched.
                settingValue=AddEscapeCharsSimple(settingValue);
                // Only a JSON boolean matches here, since a JSON string "true" still carries its
                // quotes.
                if (settingValue=="true" || settingValue=="True")
                {
                    settingValue = "1";
                }
                else if (settingValue == "false" || settingValue == "False")
                {
                    settingValue = "0";
                }
                // These three names take their value unquoted, e.g. HA0 with true gives "HA0":1.
                if (settingName == "\"HA0\"" || settingName == "\"BA0\"" || settingName == "\"LCK1\"")
                {
                    result = settingName + ":" + settingValue;
                }
                else
                {
                    // A string value already carries its JSON quotes; any other is quoted here.
                    result = settingName + ":" + (settingValue.StartsWith("\"") ? settingValue : "\"" + settingValue + "\"");
                }
                return result;

            }
            return "";
        }

        private static string AddEscapeCharsSimple(string name)
        {
            string result = name;
            // Each distinct character is replaced once, since Replace acts on every occurrence
            // in the current result.
            foreach (char c in name.Distinct())
            {
                if (IsSpecialCharSimple(c))
                {
                    result = result.Replace(c.ToString(), "\\" + c.ToString());

                }
            }
            return result;
        }
        public static bool IsSpecialCharSimple(char c)
        {
            if (c == ':' || c == ';' || c == '{' || c == '}' ||c==',')
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Example: SY3=true, SY5=false, X=7 builds "BS0":"X:7;SY1:3;SY0:5". Every item's Value is
        /// read as a string.
        /// </summary>
        public static string GetScannerSettingsTask(string task)
        {
            StringBuilder trueFlags = new StringBuilder();
            StringBuilder falseFlags = new StringBuilder();
            StringBuilder entry = new StringBuilder();
            dynamic parsedData = JsonConvert.DeserializeObject(task);
            trueFlags.Append("SY1:");
            falseFlags.Append("SY0:");
            entry.Append("\"BS0\":\"");

            foreach (dynamic item in parsedData)
            {
                string settingName = item.SettingName;
                string settingValue = item.Value;
                settingValue = AddEscapeChars(settingValue);
                // SY values other than true or false are dropped. Replace strips every "SY" from
                // the name, not just the prefix.
                if (settingName.StartsWith("SY"))
                {
                    if (settingValue == "true" || settingValue == "True")
                    {
                        trueFlags.Append(settingName.Replace("SY", "") + ".");
                    }
                    else if(settingValue == "false" || settingValue == "False")
                    {
                        falseFlags.Append(settingName.Replace("SY", "") + ".");
                    }
                }
                else if (!settingName.Equals("BA"))
                {
                    if (settingValue == "true" || settingValue == "True")
                    {
                        settingValue = "1";
                    }
                    else if (settingValue == "false" || settingValue == "False")
                    {
                        settingValue = "0";
                    }
                    entry.Append(settingName + ":" + settingValue+";");
                }
            }
            if (trueFlags.ToString() != "SY1:")
            {
                // Drops the trailing dot after the last flag number.
                trueFlags.Remove(trueFlags.Length - 1, 1);
                entry.Append(trueFlags.ToString() + ";");
            }
            if (falseFlags.ToString() != "SY0:")
            {
                falseFlags.Remove(falseFlags.Length - 1, 1);
                entry.Append(falseFlags.ToString()+ ";");
            }
            // Drops the last semicolon. With no entries at all it removes the opening quote
            // instead, and the closing quote then takes its place.
            entry.Remove(entry.Length - 1, 1);
            entry.Append("\"");
            return entry.ToString();

        }

        /// <summary>
        /// Each BA item appends "BA:value" with no separator. The method returns an empty string
        /// when no BA item exists.
        /// </summary>
        private static string GetBarcodeActionsDisableTask(string tempBarcodeActionsTask)
        {
            dynamic parsedData = JsonConvert.DeserializeObject(tempBarcodeActionsTask);
            StringBuilder entry = new StringBuilder("\"BS0\":\"");
            foreach (dynamic item in parsedData)
            {
                string settingName = item.SettingName;
                string settingValue = item.Value;
                if (settingName.Equals("BA"))
                {
                    if (settingValue == "true" || settingValue == "True")
                    {
                        settingValue = "1";
                    }
                    else if (settingValue == "false" || settingValue == "False")
                    {
                        settingValue = "0";
                    }
                    entry.Append(settingName + ":" + settingValue);
                }
            }
            if (entry.ToString().Equals("\"BS0\":\""))
            {
                return "";
            }
            entry.Append("\"");
            return entry.ToString();

        }

        public static List<string> GetLCK2Task(string tempLCK2)
        {
            dynamic parsedData = JsonConvert.DeserializeObject(tempLCK2);
            List<string> entries = new List<string>();
            foreach (dynamic item in parsedData)
            {
                // Example: LabelName "Box", URL "u" gives "LCK2":"L:Box;U:u". The label is
                // escaped, the URL is not.
                StringBuilder entry = new StringBuilder("\"LCK2\":\"");
                string labelName = item.LabelName;
                labelName = AddEscapeChars(labelName);
                string url = item.URL;
                string includeInOutput = item.IncludeInOutput;
                // A JSON boolean true converts to the string "True", so either form matches. Any
                // other value skips the label.
                if (includeInOutput == "true" || includeInOutput == "True")
                {
                    entry.Append("L:"+labelName+";U:"+url+"\"");
                    entries.Add(entry.ToString());
                }

            }
            return entries;

        }



    }
}
