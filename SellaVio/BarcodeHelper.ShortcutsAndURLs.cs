/*
 * Turns JSON arrays of desktop shortcut and URL settings into lists of quoted fragments of the
 * form "Key":"field;field". Each method parses its JSON dynamically and keeps only the entries
 * flagged for output. Text values pass through AddEscapeChars before being joined. The two URL
 * methods share the same logic and differ only in the key they write, AL3 or SU0.
 */
using Microsoft.Win32;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Principal;
using System.Text;

namespace SellaVio
{
    public static partial class BarcodeHelper
    {
        /// <summary>
        /// Each kept array element yields one string such as
        /// "DesktopShortcuts":"T:&lt;Type&gt;;N:&lt;escaped name&gt;;RN:&lt;escaped real name&gt;".
        /// Elements that are not flagged produce nothing, so an empty or fully excluded array
        /// returns an empty list.
        /// </summary>
        private static List<string> GetDesktopShortcuts(string tempDesktopShortcuts)
        {
            dynamic desktopShortcutsObject = JsonConvert.DeserializeObject(tempDesktopShortcuts);
            List<string> desktopShortcuts = new List<string>();

            foreach (var ds in desktopShortcutsObject)
            {
                StringBuilder sb = new StringBuilder("\"DesktopShortcuts\":\"");
                string name = ds.ShortcutName;
                string realName = ds.RealName;
                string type = ds.Type;

                name = AddEscapeChars(name);
                realName = AddEscapeChars(realName);
                string includeInOutput = ds.IncludeInOutput;
                // The match is exact: only "true" or "True" pass, so "TRUE" or a missing property
                // leaves the entry out.
                if (includeInOutput == "true" || includeInOutput == "True")
                {
                    sb.Append("T:" + type + ";N:" + name + ";RN:" + realName + "\"");
                    desktopShortcuts.Add(sb.ToString());
                }
            }

            return desktopShortcuts;
        }

        /// <summary>
        /// Each kept URL becomes "AL3":"U:&lt;escaped URL&gt;;D:&lt;0|1&gt;;C:&lt;0|1&gt;", with
        /// the Delete and ClearOthers text reduced to single digits.
        /// </summary>
        private static List<string> GetAppLyncWhitelistedURLs(string tempWhitelistedURLs)
        {
            dynamic urls = JsonConvert.DeserializeObject(tempWhitelistedURLs);
            List<string> whitelistedURLs = new List<string>();

            foreach (var url in urls)
            {
                StringBuilder sb = new StringBuilder("\"AL3\":\"");
                string hostname = url.URL;
                hostname = AddEscapeChars(hostname);
                string delete = url.Delete;
                string cleanOthers = url.ClearOthers;
                string includeInOutput = url.IncludeInOutput;
                if (includeInOutput == "true" || includeInOutput == "True")
                {
                    // Only a case-insensitive "false" maps to 0; any other text, such as "no",
                    // maps to 1.
                    if (delete.ToLower().Equals("false"))
                    {
                        delete = "0";
                    }
                    else
                    {
                        delete = "1";
                    }
                    if (cleanOthers.ToLower().Equals("false"))
                    {
                        cleanOthers = "0";
                    }
                    else
                    {
                        cleanOthers = "1";
                    }
                    // For example, if escaping leaves it unchanged, URL "a.com" with Delete
                    // "False" and ClearOthers "true" gives "AL3":"U:a.com;D:0;C:1".
                    sb.Append("U:" + hostname + ";D:" + delete + ";C:" + cleanOthers + "\"");
                    whitelistedURLs.Add(sb.ToString());
                }
            }

            return whitelistedURLs;
        }

        /// <summary>
        /// This works like the whitelist conversion, but every fragment starts with the key SU0
        /// instead of AL3.
        /// </summary>
        private static List<string> GetAppLyncStartupURLs(string tempStartupURLs)
        {
            dynamic urls = JsonConvert.DeserializeObject(tempStartupURLs);
            List<string> startupURLs = new List<string>();

            foreach (var url in urls)
            {
                StringBuilder sb = new StringBuilder("\"SU0\":\"");
                string hostname = url.URL;
                hostname = AddEscapeChars(hostname);
                string delete = url.Delete;
                string cleanOthers = url.ClearOthers;
                string includeInOutput = url.IncludeInOutput;
                if (includeInOutput == "true" || includeInOutput == "True")
                {
                    if (delete.ToLower().Equals("false"))
                    {
                        delete = "0";
                    }
                    else
                    {
                        delete = "1";
                    }
                    // ClearOthers uses the same rule as Delete: a case-insensitive "false" gives 0
                    // and anything else gives 1.
                    if (cleanOthers.ToLower().Equals("false"))
                    {
                        cleanOthers = "0";
                    }
                    else
                    {
                        cleanOthers = "1";
                    }
                    sb.Append("U:" + hostname + ";D:" + delete + ";C:" + cleanOthers + "\"");
                    startupURLs.Add(sb.ToString());
                }
            }

            return startupURLs;
        }
    }
}
