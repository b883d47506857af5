/*
 * Builds setting strings in a quoted-name, colon and semicolon text format from JSON task
 * descriptions parsed with Json.NET's dynamic objects. GetSimpleTask turns one setting object into
 * a single name:value pair. GetScannerSettingsTask and GetBarcodeActionsDisableTask each walk an
 * array and pack their entries into one quoted BS0 value. The first takes every name except BA,
 * and the second takes only BA. GetLCK2Task returns one entry per included item. Boolean text
 * becomes 1 or 0 throughout, and no state is shared between calls.
 */
using Microsoft.CSharp.RuntimeBinder;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Text;
namespace SellaVio
{
    public static partial class BarcodeHelper
    {
        public static string GetSimpleTask(string task)
        {
            string result = "";
            dynamic parsedData = JsonConvert.DeserializeObject(task);
            // Re-serializing each dynamic member keeps its JSON form, so a string name arrives
            // wrapped in quotes. That is why the comparisons below use quoted literals such as
            // "\"HA0\"".
            string settingName = JsonConvert.SerializeObject(parsedData.SettingName);
            string settingValue = JsonConvert.SerializeObject(parsedData.Value);
            string includeInOutput = JsonConvert.SerializeObject(parsedData.IncludeInOutput);
            // A JSON false serializes as the bare text false, which returns an empty result so the
            // setting is left out.
            if (includeInOutput == "false" || includeInOutput == "False")
            {
                return "";
            }
            // Escaping runs on the serialized text, so it covers the surrounding quotes too. For
            // example, "a,b" becomes "a\,b".
            settingValue = AddEscapeCharsSimple(settingValue);
            // Only an unquoted JSON boolean matches here, because a string value still carries its
            // quotes.
            if (settingValue == "true" || settingValue == "True")
            {
                settingValue = "1";
            }
            else if (settingValue == "false" || settingValue == "False")
            {
                settingValue = "0";
            }
            // The value for these names is written exactly as serialized, so numbers and booleans
            // stay unquoted, for example "LED0":1.
            if (settingName == "\"HA0\"" || settingName == "\"BA0\"" || settingName == "\"LCK1\"" || settingName == "\"SL\"" || settingName == "\"QuariDorServiceKey\"" || settingName == "\"CPW\"" || settingName == "\"NPW\"" || settingName == "\"LED0\"" || settingName == "\"AL0\"" || settingName == "\"AL11\"" || settingName == "\"ET0\"" || settingName == "\"DS0\"" || settingName == "\"LBS0\"")
            {
                // This one value for HA0 is rewritten as the pair "LCK0":"1" instead.
                if (settingName == "\"HA0\"" && settingValue == "\"VALBERIO Lockdown\"")
                {
                    settingName = "\"LCK0\"";
                    settingValue = "\"1\"";
                    result = settingName + ":" + settingValue;
                }
                else
                {
                    result = settingName + ":" + settingValue;
                }
            }
            else
            {
                // A string value already carries its JSON quotes; any other is quoted here.
                result = settingName + ":" + (settingValue.StartsWith("\"") ? settingValue : "\"" + settingValue + "\"");
            }
            return result;
        }

        private static string AddEscapeCharsSimple(string name)
        {
            string result = name;
            // Distinct is needed because Replace already changes every occurrence of a character.
            // Handling a repeated character twice would escape it twice.
            foreach (char c in name.Distinct())
            {
                if (IsSpecialCharSimple(c))
                {
                    result = result.Replace(c.ToString(), "\\" + c.ToString());
                }
            }
            return result;
        }
        /// <summary>
        /// Returns true only for ':', ';', '{', '}' and ','.
        /// </summary>
        public static bool IsSpecialCharSimple(char c)
        {
            if (c != ':' && c != ';' && c != '{' && c != '}')
            {
                return c == ',';
            }
            return true;
        }

        public static string GetScannerSettingsTask(string task)
        {
            dynamic parsedData = JsonConvert.DeserializeObject(task);
            // Settings named SY plus a suffix are grouped by value into dot-separated suffix
            // lists. For example, SY3=true, SY5=true and SY2=false give SY1:3.5 and SY0:2.
            StringBuilder trueFlags = new StringBuilder("SY1:");
            StringBuilder falseFlags = new StringBuilder("SY0:");
            StringBuilder entry = new StringBuilder("\"BS0\":\"");
            foreach (dynamic item in parsedData)
            {
                string settingName = item.SettingName;
                string settingValue = item.Value;
                settingValue = AddEscapeChars(settingValue);
                if (settingName.StartsWith("SY"))
                {
                    if (settingValue == "true" || settingValue == "True")
                    {
                        trueFlags.Append(settingName.Replace("SY", "") + ".");
                    }
                    else if (settingValue == "false" || settingValue == "False")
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
                    // Each plain setting is written as name:value; and the trailing semicolon is
                    // trimmed at the end.
                    entry.Append(settingName + ":" + settingValue + ";");
                }
            }
            // The list is added only if a suffix was appended, and its trailing dot is dropped
            // first. The SY lists always come after the plain settings.
            if (trueFlags.ToString() != "SY1:")
            {
                trueFlags.Remove(trueFlags.Length - 1, 1);
                entry.Append(trueFlags.ToString() + ";");
            }
            if (falseFlags.ToString() != "SY0:")
            {
                falseFlags.Remove(falseFlags.Length - 1, 1);
                entry.Append(falseFlags.ToString() + ";");
            }
            // Drops the last semicolon and closes the quote. For example, AB=true and SY3=true
            // give "BS0":"AB:1;SY1:3". If nothing was added, the result is empty.
            if (entry.ToString() != "\"BS0\":\"")
            {
                entry.Remove(entry.Length - 1, 1);
                entry.Append("\"");
                return entry.ToString();
            }
            return "";
        }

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
                    // No separator is written, so several BA items would run together.
                    entry.Append(settingName + ":" + settingValue);
                }
            }
            // Returns an empty string when no BA item was found.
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
                StringBuilder entry = new StringBuilder("\"LCK2\":\"");
                string labelName = item.LabelName;
                // The label goes through AddEscapeChars, but the URL is inserted unchanged.
                labelName = AddEscapeChars(labelName);
                string url = item.URL;
                string includeInOutput = item.IncludeInOutput;
                // Items whose IncludeInOutput is not true add nothing, so the list can be empty.
                if (includeInOutput == "true" || includeInOutput == "True")
                {
                    entry.Append("L:" + labelName + ";U:" + url + "\"");
                    entries.Add(entry.ToString());
                }
            }
            return entries;
        }
    }
}
