/*
 * Turns JSON task settings into quoted "KEY":"value" text fragments, with AddEscapeChars applied
 * to each free-text field. The four list methods each deserialize an array with Newtonsoft's
 * dynamic API and return one fragment per entry whose IncludeInOutput reads true or True.
 * GetDA0Task reads a single object instead and returns either one fragment or an empty string.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Text;

namespace SellaVio
{
    /// <summary>
    /// Helper class to serialized json files
    /// </summary>
    public static partial class BarcodeHelper
    {
        /// <summary>
        /// Get serialized CAD0 tasks
        /// </summary>
        public static List<string> GetCAD0Task(string tempCAD0)
        {
            dynamic taskJson = JsonConvert.DeserializeObject(tempCAD0);
            List<string> cad0List = new List<string>();
            // Each element needs Value and IncludeInOutput members; entries that are not included
            // are dropped, so the list can be shorter than the array or empty.
            foreach (var task in taskJson)
            {
                StringBuilder cad0 = new StringBuilder("\"CAD0\":\"");
                string cad0Value = AddEscapeChars((string)task.Value);
                // The field may be a JSON boolean or a JSON string, so the check below accepts
                // both spellings; any other text, or a missing field, excludes the task.
                string includeInOutput = task.IncludeInOutput;
                if (includeInOutput == "true" || includeInOutput == "True")
                {
                    // Example: Value "abc" with IncludeInOutput true gives "CAD0":"abc".
                    cad0.Append(cad0Value + "\"");
                    cad0List.Add(cad0.ToString());
                }
            }
            return cad0List;
        }

        /// <summary>
        /// Get serialized CAC0 tasks
        /// </summary>
        public static List<string> GetCAC0Task(string tempCAC0)
        {
            dynamic taskJson = JsonConvert.DeserializeObject(tempCAC0);
            List<string> cac0List = new List<string>();
            foreach (var task in taskJson)
            {
                // Same flow as GetCAD0Task, only the key differs.
                StringBuilder cac0 = new StringBuilder("\"CAC0\":\"");
                string cac0Value = AddEscapeChars((string)task.Value);
                string includeInOutput = task.IncludeInOutput;
                if (includeInOutput == "true" || includeInOutput == "True")
                {
                    cac0.Append(cac0Value + "\"");
                    cac0List.Add(cac0.ToString());
                }
            }
            return cac0List;
        }

        /// <summary>
        /// Get serialized LA0 tasks
        /// </summary>
        public static List<string> GetLA0Task(string tempLA0)
        {
            dynamic taskJson = JsonConvert.DeserializeObject(tempLA0);
            List<string> la0List = new List<string>();
            foreach (var task in taskJson)
            {
                // Same flow as GetCAD0Task, with the key LA0.
                StringBuilder la0 = new StringBuilder("\"LA0\":\"");
                string la0Value = AddEscapeChars((string)task.Value);
                string includeInOutput = task.IncludeInOutput;
                if (includeInOutput == "true" || includeInOutput == "True")
                {
                    la0.Append(la0Value + "\"");
                    la0List.Add(la0.ToString());
                }
            }
            return la0List;
        }

        /// <summary>
        /// Get serialized LCK3 tasks
        /// </summary>
        public static List<string> GetLCK3Task(string tempLCK3)
        {
            dynamic lkJson = JsonConvert.DeserializeObject(tempLCK3);
            List<string> lkList = new List<string>();
            foreach (var lk in lkJson)
            {
                StringBuilder la0 = new StringBuilder("\"LCK3\":\"");
                string appName = AddEscapeChars((string)lk.AppName);
                // AutoLaunch is not escaped; it is only lower-cased when the fragment is built.
                string autoLaunch = lk.AutoLaunch;
                string includeInOutput = lk.IncludeInOutput;
                if (includeInOutput == "true" || includeInOutput == "True")
                {
                    // Example: AppName "Mail" and AutoLaunch "True" give "LCK3":"N:Mail;L:true".
                    la0.Append("N:" + appName + ";" + "L:" + autoLaunch.ToLower() + "\"");
                    lkList.Add(la0.ToString());
                }
            }
            return lkList;
        }

        /// <summary>
        /// Get serialized DA0 for tasks
        /// </summary>
        public static string GetDA0Task(string tempDA0)
        {
            // Expects one object, not an array, and yields at most one fragment.
            dynamic dAOJson = JsonConvert.DeserializeObject(tempDA0);
            StringBuilder da0 = new StringBuilder("\"DA0\":\"");
            string appName = dAOJson.AppName;
            string enable = dAOJson.Enable;
            string includeInOutput = dAOJson.IncludeInOutput;
            if (includeInOutput == "true" || includeInOutput == "True")
            {
                // True and false in either casing become 1 and 0; any other Enable text is written
                // unchanged.
                if (enable == "true" || enable == "True")
                {
                    enable = "1";
                }
                else if (enable == "false" || enable == "False")
                {
                    enable = "0";
                }
                appName = AddEscapeChars(appName);
                // Example: AppName "Mail" and Enable true give "DA0":"N:Mail;A:1".
                da0.Append("N:" + appName + ";" + "A:" + enable + "\"");
                return da0.ToString();
            }
            // An excluded setting yields an empty string rather than a fragment.
            return "";
        }
    }
}
