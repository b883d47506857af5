using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace SellaVio
{
    public static partial class BarcodeHelper
    {
        /// <summary>
        /// Builds the manual two-dimensional payload of a named configuration's JSON: one
        /// "/%@%/{...}" block holding the password, the networks (the persistent one last) and
        /// every setting marked for output. Returns an empty string when nothing is marked.
        /// </summary>
        public static string ConfigureJsonData(string rawJson)
        {
            JObject config = JObject.Parse(rawJson);
            List<string> tasks = new List<string>();

            tasks.Add(GetPasswordTask(config));
            string networks = GetNetworksJson(config);
            if (networks != null)
            {
                tasks.AddRange(GetServerNetworksTask(networks));
                tasks.Add(GetForgetConfigNet(networks));
            }
            tasks.AddRange(GetSettingTasks(config));

            return getOneDString(tasks, null) ?? "";
        }

        /// <summary>
        /// Builds the manual one-dimensional payloads of a named configuration's JSON: one
        /// "/%@%/{...}" block for each network and setting marked for output, in the order of the
        /// two-dimensional payload, each led by the password so that every scanned code carries it.
        /// The persistent network comes last, since joining it ends the setup.
        /// </summary>
        public static List<string> ConfigureOneDimBarcodeList(string rawJson)
        {
            JObject config = JObject.Parse(rawJson);
            List<string> tasks = new List<string>();
            string persistNetwork = "";

            string networks = GetNetworksJson(config);
            if (networks != null)
            {
                tasks.AddRange(GetNetworksTask(networks));
                tasks.Add(GetForgetConfigNet(networks));
                persistNetwork = GetPersistNetwork(networks);
            }
            tasks.AddRange(GetSettingTasks(config));
            tasks.Add(persistNetwork);

            string passwordTask = GetPasswordTask(config);
            List<string> barcodeList = new List<string>();
            foreach (string task in tasks)
            {
                // getOneDString gives null for an empty task, so unmarked settings add no code.
                string barcode = getOneDString(new List<string> { task }, passwordTask);
                if (barcode != null)
                {
                    barcodeList.Add(barcode);
                }
            }
            return barcodeList;
        }

        /// <summary>
        /// The "CPW" entry, or an empty string when the password is not marked for output.
        /// </summary>
        private static string GetPasswordTask(JObject config)
        {
            JToken password = config["CPW"];
            return password == null || password.Type == JTokenType.Null ? "" : GetSimpleTask(password.ToString(Formatting.None));
        }

        private static string GetNetworksJson(JObject config)
        {
            JToken networks = config["Networks"];
            return networks == null || networks.Type == JTokenType.Null ? null : networks.ToString(Formatting.None);
        }

        /// <summary>
        /// The entries of every setting, in the order of the configuration's JSON. The scanner
        /// settings (the ScannerSettings list and SE to SY53) marked for output go together in one
        /// "BS0" entry, with BA in a second one, where the first of them stands.
        /// </summary>
        private static List<string> GetSettingTasks(JObject config)
        {
            List<string> tasks = new List<string>();
            JArray scannerSettings = new JArray();
            int scannerSettingsIndex = -1;

            foreach (JProperty setting in config.Properties())
            {
                if (setting.Value.Type == JTokenType.Null)
                {
                    continue;
                }
                string value = setting.Value.ToString(Formatting.None);

                switch (setting.Name)
                {
                    // These describe the configuration, or are placed by the callers.
                    case "BarcodeOption":
                    case "Version":
                    case "ConfigurationName":
                    case "IsDefault":
                    case "Networks":
                    case "CPW":
                        break;
                    case "ConnectedDevices":
                        tasks.AddRange(GetConnectedDevicesTask(value));
                        break;
                    case "Downloads":
                        tasks.AddRange(GetDownloadsTask(value));
                        tasks.Add(GetSystemWallpaper(value));
                        break;
                    case "LCK2":
                        tasks.AddRange(GetLCK2Task(value));
                        break;
                    case "LCK3":
                        tasks.AddRange(GetLCK3Task(value));
                        break;
                    case "DesktopShortcuts":
                        tasks.AddRange(GetDesktopShortcuts(value));
                        break;
                    case "AL3":
                        tasks.AddRange(GetAppLyncWhitelistedURLs(value));
                        break;
                    case "AL4":
                        tasks.AddRange(GetAppLyncShortcuts(value));
                        break;
                    case "SU0":
                        tasks.AddRange(GetAppLyncStartupURLs(value));
                        break;
                    case "AL10":
                        tasks.Add(GetAL10Task(value));
                        break;
                    case "AL14":
                        tasks.Add(GetAL14Task(value));
                        break;
                    case "DA0":
                        tasks.Add(GetDA0Task(value));
                        break;
                    case "FD1":
                        tasks.AddRange(GetDeleteFiles(value));
                        break;
                    case "OTA":
                        tasks.Add(GetOTATask(value));
                        break;
                    case "EIP":
                        tasks.Add(GetEIPTask(value));
                        break;
                    case "AW0":
                        tasks.Add(GetAW0Task(value));
                        break;
                    case "MDM0":
                        tasks.Add(GetMDM0Task(value));
                        break;
                    case "AVL0":
                        tasks.Add(GetAVL0Task(value));
                        break;
                    case "ClearAppsData":
                        tasks.AddRange(GetCAD0Task(value));
                        break;
                    case "ClearAppsCache":
                        tasks.AddRange(GetCAC0Task(value));
                        break;
                    case "LaunchApps":
                        tasks.AddRange(GetLA0Task(value));
                        break;
                    case "ADFRules":
                        foreach (JToken rule in setting.Value)
                        {
                            tasks.Add(GetSimpleTask(rule.ToString(Formatting.None)));
                        }
                        break;
                    case "ScannerSettings":
                        foreach (JToken scannerSetting in setting.Value)
                        {
                            AddScannerSetting(scannerSetting, scannerSettings, tasks, ref scannerSettingsIndex);
                        }
                        break;
                    default:
                        if (IsScannerSetting(setting.Name))
                        {
                            AddScannerSetting(setting.Value, scannerSettings, tasks, ref scannerSettingsIndex);
                        }
                        else if (setting.Value is JObject && setting.Value["SettingName"] != null)
                        {
                            tasks.Add(GetSimpleTask(value));
                        }
                        break;
                }
            }

            if (scannerSettingsIndex != -1)
            {
                string scannerSettingsJson = scannerSettings.ToString(Formatting.None);
                tasks.Insert(scannerSettingsIndex, GetBarcodeActionsDisableTask(scannerSettingsJson));
                tasks.Insert(scannerSettingsIndex, GetScannerSettingsTask(scannerSettingsJson));
            }
            return tasks;
        }

        private static bool IsScannerSetting(string settingName)
        {
            return Regex.IsMatch(settingName, "^(SE|BA|SF|PS|KW|AI|PL|KWM|BP|BS|CS|LF|SY[0-9]+)$");
        }

        private static void AddScannerSetting(JToken scannerSetting, JArray scannerSettings, List<string> tasks, ref int scannerSettingsIndex)
        {
            if ((bool?)scannerSetting["IncludeInOutput"] == true)
            {
                scannerSettings.Add(scannerSetting);
                if (scannerSettingsIndex == -1)
                {
                    scannerSettingsIndex = tasks.Count;
                }
            }
        }
    }
}
