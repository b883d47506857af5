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
            string text = "";
            dynamic dynamic = JsonConvert.DeserializeObject(task);
            // SerializeObject turns a JSON string into quoted text, so a name arrives as "HA0"
            // with its quotes. The comparisons below therefore include the quotes. JSON booleans
            // arrive unquoted as true or false.
            string text2 = JsonConvert.SerializeObject(dynamic.SettingName);
            string text3 = JsonConvert.SerializeObject(dynamic.Value);
            string text4 = JsonConvert.SerializeObject(dynamic.IncludeInOutput);
            // Settings marked not for output produce an empty string rather than a command.
            if (text4 == "false" || text4 == "False")
            {
                return "";
            }
            // Escaping runs before the boolean mapping. The mapped "1" and "0" hold no special
            // characters, so the order does not affect them.
            text3 = AddEscapeCharsSimple(text3);
            if (text3 == "true" || text3 == "True")
            {
                text3 = "1";
            }
            else if (text3 == "false" || text3 == "False")
            {
                text3 = "0";
            }
            // For these names the value is emitted as it was serialized, so a string value keeps
            // its own quotes and a boolean stays as 1 or 0.
            if (text2 == "\"HA0\"" || text2 == "\"BA0\"" || text2 == "\"LCK1\"" || text2 == "\"SL\"" || text2 == "\"QuariDorServiceKey\"" || text2 == "\"CPW\"" || text2 == "\"NPW\"" || text2 == "\"LED0\"" || text2 == "\"AL0\"" || text2 == "\"AL11\"" || text2 == "\"ET0\"" || text2 == "\"DS0\"" || text2 == "\"LBS0\"")
            {
                // HA0 with this exact value is rewritten to the LCK0 setting with value "1".
                if (text2 == "\"HA0\"" && text3 == "\"VALBERIO Lockdown\"")
                {
                    text2 = "\"LCK0\"";
                    text3 = "\"1\"";
                    text = text2 + ":" + text3;
                }
                else
                {
                    text = text2 + ":" + text3;
                }
            }
            else
            {
                // A string value already carries its JSON quotes; any other is quoted here.
                text = text2 + ":" + (text3.StartsWith("\"") ? text3 : "\"" + text3 + "\"");
            }
            return text;
        }

        private static string AddEscapeCharsSimple(string name)
        {
            string text = name;
            // Each distinct character is replaced only once. Repeating Replace for a duplicate
            // character would escape the already escaped copies a second time.
            foreach (char c in name.Distinct())
            {
                if (IsSpecialCharSimple(c))
                {
                    // The backslash is not in the special set, so escapes added here are never
                    // escaped again.
                    text = text.Replace(c.ToString(), "\\" + c.ToString());
                }
            }
            return text;
        }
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
            dynamic dynamic = JsonConvert.DeserializeObject(task);
            StringBuilder stringBuilder = new StringBuilder("SY1:");
            StringBuilder stringBuilder2 = new StringBuilder("SY0:");
            StringBuilder stringBuilder3 = new StringBuilder("\"BS0\":\"");
            foreach (dynamic item in dynamic)
            {
                string text = item.SettingName;
                string text2 = item.Value;
                text2 = AddEscapeChars(text2);
                // SY settings are grouped by state. For example, SY12=true and SY7=true give
                // "SY1:12.7", and SY3=false gives "SY0:3".
                if (text.StartsWith("SY"))
                {
                    if (text2 == "true" || text2 == "True")
                    {
                        string text3 = text.Replace("SY", "");
                        stringBuilder.Append(text3 + ".");
                    }
                    else if (text2 == "false" || text2 == "False")
                    {
                        string text4 = text.Replace("SY", "");
                        stringBuilder2.Append(text4 + ".");
                    }
                }
                else if (!text.Equals("BA"))
                {
                    if (text2 == "true" || text2 == "True")
                    {
                        text2 = "1";
                    }
                    else if (text2 == "false" || text2 == "False")
                    {
                        text2 = "0";
                    }
                    stringBuilder3.Append(text + ":" + text2 + ";");
                }
            }
            // A group is added only if it received at least one entry. The trailing dot is dropped
            // first.
            if (stringBuilder.ToString() != "SY1:")
            {
                stringBuilder.Remove(stringBuilder.Length - 1, 1);
                stringBuilder3.Append(stringBuilder.ToString() + ";");
            }
            if (stringBuilder2.ToString() != "SY0:")
            {
                stringBuilder2.Remove(stringBuilder2.Length - 1, 1);
                stringBuilder3.Append(stringBuilder2.ToString() + ";");
            }
            if (stringBuilder3.ToString() != "\"BS0\":\"")
            {
                // This replaces the final ';' with the closing quote, giving for example
                // "BS0":"X:1;SY1:12.7".
                stringBuilder3.Remove(stringBuilder3.Length - 1, 1);
                stringBuilder3.Append("\"");
                return stringBuilder3.ToString();
            }
            // An input with no usable settings gives an empty string.
            return "";
        }

        private static string GetBarcodeActionsDisableTask(string tempBarcodeActionsTask)
        {
            dynamic dynamic = JsonConvert.DeserializeObject(tempBarcodeActionsTask);
            StringBuilder stringBuilder = new StringBuilder("\"BS0\":\"");
            foreach (dynamic item in dynamic)
            {
                string text = item.SettingName;
                string text2 = item.Value;
                if (text.Equals("BA"))
                {
                    if (text2 == "true" || text2 == "True")
                    {
                        text2 = "1";
                    }
                    else if (text2 == "false" || text2 == "False")
                    {
                        text2 = "0";
                    }
                    stringBuilder.Append(text + ":" + text2);
                }
            }
            // Without any BA entry no command is produced.
            if (stringBuilder.ToString().Equals("\"BS0\":\""))
            {
                return "";
            }
            stringBuilder.Append("\"");
            return stringBuilder.ToString();
        }

        public static List<string> GetLCK2Task(string tempLCK2)
        {
            dynamic dynamic = JsonConvert.DeserializeObject(tempLCK2);
            List<string> list = new List<string>();
            foreach (dynamic item in dynamic)
            {
                // A fresh builder is made for each entry, so every included label yields its own
                // LCK2 string.
                StringBuilder stringBuilder = new StringBuilder("\"LCK2\":\"");
                string text = item.LabelName;
                text = AddEscapeChars(text);
                string text2 = item.URL;
                string value = item.IncludeInOutput;
                // Both casings are accepted because the value is read as text.
                if (value == "true" || value == "True")
                {
                    stringBuilder.Append("L:" + text + ";U:" + text2 + "\"");
                    list.Add(stringBuilder.ToString());
                }
            }
            return list;
        }
    }
}
