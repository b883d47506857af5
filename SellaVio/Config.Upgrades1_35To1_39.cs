/*
 * Upgrades a saved named configuration to the current layout by writing a fixed set of default
 * settings onto it and saving it again as JSON. There are five nearly identical methods, one for
 * each starting version from 1.35 to 1.39. Older starting versions get more settings: 1.36 adds
 * DBT to the shared block, and 1.35 adds DBT, MC, DT, IL, SST and DST. Each setting is first
 * stored on the in-memory configuration and then handed to SetConfigValue under the
 * configuration's name. Each method then stamps the class's version value onto the object and
 * overwrites the configuration's file in namedConfigDir with the serialized result.
 */
using System;
using System.IO;
using Newtonsoft.Json;
using System.Security.AccessControl;
using static SellaVio.DataObjects;
using System.Collections.Generic;
using System.Security.Cryptography;
using Newtonsoft.Json.Linq;

namespace SellaVio
{
    public static partial class Config
    {
        /// <summary>
        /// Upgrades a configuration saved as 1.39. It writes the shared block of defaults, DS0
        /// through KPM, without checking what the configuration already holds. Any value a user had
        /// set under these names is replaced, not merged. Its body matches the 1.38 and 1.37
        /// upgrades line for line.
        /// </summary>
        private static void UpdateVersion1_39(NamedConfiguration config)
        {


            // Each Generic in these upgrades is built with IncludeInOutput set to false. Its
            // SettingName is the same text as the key passed to SetConfigValue on the following
            // line, so a new setting should repeat its name in both places.
            config.DS0 = new Generic() { SettingName = "DS0", Value = "Default", IncludeInOutput = false };
            // The call is keyed by the configuration's name and the setting's name. It receives
            // the same Generic reference that was just assigned to config.DS0, not a separately
            // built object.
            SetConfigValue(config.ConfigurationName, "DS0", config.DS0);
            config.WVL0 = new Generic() { SettingName = "WVL0", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "WVL0", config.WVL0);
            // LBS0 defaults to the text "256K", not a number. Newtonsoft therefore writes it to
            // the file as a JSON string.
            config.LBS0 = new Generic() { SettingName = "LBS0", Value = "256K", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "LBS0", config.LBS0);

            // Each list setting gets a fresh, empty List<Generic>. Any entries an older file held
            // under ClearAppsData, ClearAppsCache or LaunchApps are dropped. Because a new list is
            // created on every call, two upgraded configurations never share one list instance.
            List<Generic> ClearAppsData = new List<Generic>();
            config.ClearAppsData = ClearAppsData;
            SetConfigValue(config.ConfigurationName, "ClearAppsData", config.ClearAppsData);
            List<Generic> ClearAppsCache = new List<Generic>();
            config.ClearAppsCache = ClearAppsCache;
            SetConfigValue(config.ConfigurationName, "ClearAppsCache", config.ClearAppsCache);
            List<Generic> LaunchApps = new List<Generic>();
            config.LaunchApps = LaunchApps;
            SetConfigValue(config.ConfigurationName, "LaunchApps", config.LaunchApps);

            // In this block PAD0 is the only setting with an integer default. Its -1 is written as
            // a JSON number, unlike numeric-looking string defaults such as KPM's "2".
            config.PAD0 = new Generic() { SettingName = "PAD0", Value = -1, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "PAD0", config.PAD0);
            config.TRML0 = new Generic() { SettingName = "TRML0", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "TRML0", config.TRML0);
            config.TRME0 = new Generic() { SettingName = "TRME0", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "TRME0", config.TRME0);
            // UPAD, UPED, UPE1D, EA8D, EA13D and, further down, HKS default to true. Every other
            // boolean setting in this block, from WVL0 to TNRM, defaults to false.
            config.UPAD = new Generic() { SettingName = "UPAD", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "UPAD", config.UPAD);
            config.UPED = new Generic() { SettingName = "UPED", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "UPED", config.UPED);
            config.UPE1D = new Generic() { SettingName = "UPE1D", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "UPE1D", config.UPE1D);
            config.C39D = new Generic() { SettingName = "C39D", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "C39D", config.C39D);
            config.MSID = new Generic() { SettingName = "MSID", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "MSID", config.MSID);
            config.EA8D = new Generic() { SettingName = "EA8D", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "EA8D", config.EA8D);
            config.EA13D = new Generic() { SettingName = "EA13D", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "EA13D", config.EA13D);
            config.BIST = new Generic() { SettingName = "BIST", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "BIST", config.BIST);
            config.UPEA = new Generic() { SettingName = "UPEA", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "UPEA", config.UPEA);
            config.UE2A = new Generic() { SettingName = "UE2A", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "UE2A", config.UE2A);
            config.TNRM = new Generic() { SettingName = "TNRM", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "TNRM", config.TNRM);

            // ADFRules is reset the same way as the app lists. A new empty list replaces whatever
            // rules the loaded configuration carried.
            List<Generic> ADFRules = new List<Generic>();
            config.ADFRules = ADFRules;
            SetConfigValue(config.ConfigurationName, "ADFRules", config.ADFRules);

            config.HKS = new Generic() { SettingName = "HKS", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "HKS", config.HKS);
            // KPM is stored as the string "2" rather than the number 2, matching the way the other
            // numeric-looking defaults in these upgrades are written.
            config.KPM = new Generic() { SettingName = "KPM", Value = "2", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "KPM", config.KPM);

            // Version is assigned only after every setting has been written, and before
            // serialization. The saved file therefore shows the new version only together with the
            // new defaults. The value comes from the class, not from the configuration passed in.
            config.Version = version;
            // SerializeObject is called with no settings argument, so Newtonsoft's default,
            // unindented formatting is used. The whole configuration object is written, including
            // every Generic and list assigned above.
            string json = JsonConvert.SerializeObject(config);
            // The path is built by plain string concatenation, so namedConfigDir has to end with a
            // directory separator for the file to land inside that directory. File.WriteAllText
            // creates the file or replaces an existing one completely. It throws if the directory
            // does not exist or if ConfigurationName contains characters not allowed in a path.
            File.WriteAllText(namedConfigDir + config.ConfigurationName + ".json", json);
        }
        /// <summary>
        /// Upgrades a configuration saved as 1.38 using the same defaults, values and save step as
        /// the 1.39 upgrade. Nothing here is specific to 1.38.
        /// </summary>
        private static void UpdateVersion1_38(NamedConfiguration config)
        {


            // As in the other upgrades, DS0 takes the text "Default", replacing any DS0 value
            // already on this configuration.
            config.DS0 = new Generic() { SettingName = "DS0", Value = "Default", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "DS0", config.DS0);
            config.WVL0 = new Generic() { SettingName = "WVL0", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "WVL0", config.WVL0);
            config.LBS0 = new Generic() { SettingName = "LBS0", Value = "256K", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "LBS0", config.LBS0);

            List<Generic> ClearAppsData = new List<Generic>();
            config.ClearAppsData = ClearAppsData;
            SetConfigValue(config.ConfigurationName, "ClearAppsData", config.ClearAppsData);
            List<Generic> ClearAppsCache = new List<Generic>();
            config.ClearAppsCache = ClearAppsCache;
            SetConfigValue(config.ConfigurationName, "ClearAppsCache", config.ClearAppsCache);
            List<Generic> LaunchApps = new List<Generic>();
            config.LaunchApps = LaunchApps;
            SetConfigValue(config.ConfigurationName, "LaunchApps", config.LaunchApps);

            // PAD0 is -1 here as well. Each of the five methods holds its own copy of this block,
            // so changing a default means editing it in all five or the upgrades will disagree.
            config.PAD0 = new Generic() { SettingName = "PAD0", Value = -1, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "PAD0", config.PAD0);
            config.TRML0 = new Generic() { SettingName = "TRML0", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "TRML0", config.TRML0);
            config.TRME0 = new Generic() { SettingName = "TRME0", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "TRME0", config.TRME0);
            config.UPAD = new Generic() { SettingName = "UPAD", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "UPAD", config.UPAD);
            config.UPED = new Generic() { SettingName = "UPED", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "UPED", config.UPED);
            config.UPE1D = new Generic() { SettingName = "UPE1D", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "UPE1D", config.UPE1D);
            config.C39D = new Generic() { SettingName = "C39D", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "C39D", config.C39D);
            config.MSID = new Generic() { SettingName = "MSID", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "MSID", config.MSID);
            config.EA8D = new Generic() { SettingName = "EA8D", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "EA8D", config.EA8D);
            config.EA13D = new Generic() { SettingName = "EA13D", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "EA13D", config.EA13D);
            config.BIST = new Generic() { SettingName = "BIST", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "BIST", config.BIST);
            config.UPEA = new Generic() { SettingName = "UPEA", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "UPEA", config.UPEA);
            config.UE2A = new Generic() { SettingName = "UE2A", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "UE2A", config.UE2A);
            config.TNRM = new Generic() { SettingName = "TNRM", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "TNRM", config.TNRM);

            List<Generic> ADFRules = new List<Generic>();
            config.ADFRules = ADFRules;
            SetConfigValue(config.ConfigurationName, "ADFRules", config.ADFRules);

            config.HKS = new Generic() { SettingName = "HKS", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "HKS", config.HKS);
            config.KPM = new Generic() { SettingName = "KPM", Value = "2", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "KPM", config.KPM);

            // This order matters. If Version were set after SerializeObject, the file would still
            // carry the old version even though the new defaults had been written.
            config.Version = version;
            string json = JsonConvert.SerializeObject(config);
            File.WriteAllText(namedConfigDir + config.ConfigurationName + ".json", json);
        }
        /// <summary>
        /// Upgrades a configuration saved as 1.37. It writes the same shared block as the 1.38 and
        /// 1.39 upgrades and adds nothing beyond it.
        /// </summary>
        private static void UpdateVersion1_37(NamedConfiguration config)
        {


            config.DS0 = new Generic() { SettingName = "DS0", Value = "Default", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "DS0", config.DS0);
            config.WVL0 = new Generic() { SettingName = "WVL0", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "WVL0", config.WVL0);
            config.LBS0 = new Generic() { SettingName = "LBS0", Value = "256K", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "LBS0", config.LBS0);

            List<Generic> ClearAppsData = new List<Generic>();
            config.ClearAppsData = ClearAppsData;
            SetConfigValue(config.ConfigurationName, "ClearAppsData", config.ClearAppsData);
            List<Generic> ClearAppsCache = new List<Generic>();
            config.ClearAppsCache = ClearAppsCache;
            SetConfigValue(config.ConfigurationName, "ClearAppsCache", config.ClearAppsCache);
            List<Generic> LaunchApps = new List<Generic>();
            config.LaunchApps = LaunchApps;
            SetConfigValue(config.ConfigurationName, "LaunchApps", config.LaunchApps);

            // Every field assignment in these methods is paired with a SetConfigValue call.
            // Dropping one call would leave that setting on config and in the saved file but never
            // passed to SetConfigValue.
            config.PAD0 = new Generic() { SettingName = "PAD0", Value = -1, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "PAD0", config.PAD0);
            config.TRML0 = new Generic() { SettingName = "TRML0", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "TRML0", config.TRML0);
            config.TRME0 = new Generic() { SettingName = "TRME0", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "TRME0", config.TRME0);
            config.UPAD = new Generic() { SettingName = "UPAD", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "UPAD", config.UPAD);
            config.UPED = new Generic() { SettingName = "UPED", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "UPED", config.UPED);
            config.UPE1D = new Generic() { SettingName = "UPE1D", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "UPE1D", config.UPE1D);
            config.C39D = new Generic() { SettingName = "C39D", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "C39D", config.C39D);
            config.MSID = new Generic() { SettingName = "MSID", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "MSID", config.MSID);
            config.EA8D = new Generic() { SettingName = "EA8D", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "EA8D", config.EA8D);
            config.EA13D = new Generic() { SettingName = "EA13D", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "EA13D", config.EA13D);
            config.BIST = new Generic() { SettingName = "BIST", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "BIST", config.BIST);
            config.UPEA = new Generic() { SettingName = "UPEA", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "UPEA", config.UPEA);
            config.UE2A = new Generic() { SettingName = "UE2A", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "UE2A", config.UE2A);
            config.TNRM = new Generic() { SettingName = "TNRM", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "TNRM", config.TNRM);

            List<Generic> ADFRules = new List<Generic>();
            config.ADFRules = ADFRules;
            SetConfigValue(config.ConfigurationName, "ADFRules", config.ADFRules);

            config.HKS = new Generic() { SettingName = "HKS", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "HKS", config.HKS);
            config.KPM = new Generic() { SettingName = "KPM", Value = "2", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "KPM", config.KPM);

            // The file is rewritten even when every default already matched what was stored,
            // because no step compares against the existing contents first.
            config.Version = version;
            string json = JsonConvert.SerializeObject(config);
            File.WriteAllText(namedConfigDir + config.ConfigurationName + ".json", json);
        }

        /// <summary>
        /// Upgrades a configuration saved as 1.36. It writes the shared block and then DBT, which
        /// none of the 1.37 to 1.39 upgrades touch.
        /// </summary>
        private static void UpdateVersion1_36(NamedConfiguration config)
        {


            config.DS0 = new Generic() { SettingName = "DS0", Value = "Default", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "DS0", config.DS0);
            config.WVL0 = new Generic() { SettingName = "WVL0", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "WVL0", config.WVL0);
            config.LBS0 = new Generic() { SettingName = "LBS0", Value = "256K", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "LBS0", config.LBS0);

            List<Generic> ClearAppsData = new List<Generic>();
            config.ClearAppsData = ClearAppsData;
            SetConfigValue(config.ConfigurationName, "ClearAppsData", config.ClearAppsData);
            List<Generic> ClearAppsCache = new List<Generic>();
            config.ClearAppsCache = ClearAppsCache;
            SetConfigValue(config.ConfigurationName, "ClearAppsCache", config.ClearAppsCache);
            List<Generic> LaunchApps = new List<Generic>();
            config.LaunchApps = LaunchApps;
            SetConfigValue(config.ConfigurationName, "LaunchApps", config.LaunchApps);

            config.PAD0 = new Generic() { SettingName = "PAD0", Value = -1, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "PAD0", config.PAD0);
            config.TRML0 = new Generic() { SettingName = "TRML0", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "TRML0", config.TRML0);
            config.TRME0 = new Generic() { SettingName = "TRME0", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "TRME0", config.TRME0);
            config.UPAD = new Generic() { SettingName = "UPAD", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "UPAD", config.UPAD);
            config.UPED = new Generic() { SettingName = "UPED", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "UPED", config.UPED);
            config.UPE1D = new Generic() { SettingName = "UPE1D", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "UPE1D", config.UPE1D);
            config.C39D = new Generic() { SettingName = "C39D", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "C39D", config.C39D);
            config.MSID = new Generic() { SettingName = "MSID", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "MSID", config.MSID);
            config.EA8D = new Generic() { SettingName = "EA8D", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "EA8D", config.EA8D);
            config.EA13D = new Generic() { SettingName = "EA13D", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "EA13D", config.EA13D);
            config.BIST = new Generic() { SettingName = "BIST", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "BIST", config.BIST);
            config.UPEA = new Generic() { SettingName = "UPEA", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "UPEA", config.UPEA);
            config.UE2A = new Generic() { SettingName = "UE2A", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "UE2A", config.UE2A);
            config.TNRM = new Generic() { SettingName = "TNRM", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "TNRM", config.TNRM);

            List<Generic> ADFRules = new List<Generic>();
            config.ADFRules = ADFRules;
            SetConfigValue(config.ConfigurationName, "ADFRules", config.ADFRules);

            config.HKS = new Generic() { SettingName = "HKS", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "HKS", config.HKS);
            config.KPM = new Generic() { SettingName = "KPM", Value = "2", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "KPM", config.KPM);

            // DBT defaults to the string "400". Only this method and the 1.35 upgrade write it, so
            // a configuration starting at 1.37 or later keeps whatever DBT it already had.
            config.DBT = new Generic() { SettingName = "DBT", Value = "400", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "DBT", config.DBT);

            // As in the other upgrades, the version stamp comes after the last setting, DBT, so it
            // is included in the saved JSON.
            config.Version = version;
            string json = JsonConvert.SerializeObject(config);
            File.WriteAllText(namedConfigDir + config.ConfigurationName + ".json", json);
        }
        /// <summary>
        /// Upgrades a configuration saved as 1.35, the oldest version handled here. It writes the
        /// largest set of settings: the shared block, DBT, and MC, DT, IL, SST and DST. A 1.35
        /// configuration therefore receives every setting that any of the five upgrades writes.
        /// </summary>
        private static void UpdateVersion1_35(NamedConfiguration config)
        {
            

            config.DS0 = new Generic() { SettingName = "DS0", Value = "Default", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "DS0", config.DS0);
            config.WVL0 = new Generic() { SettingName = "WVL0", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "WVL0", config.WVL0);
            config.LBS0 = new Generic() { SettingName = "LBS0", Value = "256K", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "LBS0", config.LBS0);

            List<Generic> ClearAppsData = new List<Generic>();
            config.ClearAppsData = ClearAppsData;
            SetConfigValue(config.ConfigurationName, "ClearAppsData", config.ClearAppsData);
            List<Generic> ClearAppsCache = new List<Generic>();
            config.ClearAppsCache = ClearAppsCache;
            SetConfigValue(config.ConfigurationName, "ClearAppsCache", config.ClearAppsCache);
            List<Generic> LaunchApps = new List<Generic>();
            config.LaunchApps = LaunchApps;
            SetConfigValue(config.ConfigurationName, "LaunchApps", config.LaunchApps);

            config.PAD0 = new Generic() { SettingName = "PAD0", Value = -1, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "PAD0", config.PAD0);
            config.TRML0 = new Generic() { SettingName = "TRML0", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "TRML0", config.TRML0);
            config.TRME0 = new Generic() { SettingName = "TRME0", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "TRME0", config.TRME0);
            config.UPAD = new Generic() { SettingName = "UPAD", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "UPAD", config.UPAD);
            config.UPED = new Generic() { SettingName = "UPED", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "UPED", config.UPED);
            config.UPE1D = new Generic() { SettingName = "UPE1D", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "UPE1D", config.UPE1D);
            config.C39D = new Generic() { SettingName = "C39D", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "C39D", config.C39D);
            config.MSID = new Generic() { SettingName = "MSID", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "MSID", config.MSID);
            config.EA8D = new Generic() { SettingName = "EA8D", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "EA8D", config.EA8D);
            config.EA13D = new Generic() { SettingName = "EA13D", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "EA13D", config.EA13D);
            config.BIST = new Generic() { SettingName = "BIST", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "BIST", config.BIST);
            config.UPEA = new Generic() { SettingName = "UPEA", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "UPEA", config.UPEA);
            config.UE2A = new Generic() { SettingName = "UE2A", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "UE2A", config.UE2A);
            config.TNRM = new Generic() { SettingName = "TNRM", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "TNRM", config.TNRM);

            List<Generic> ADFRules = new List<Generic>();
            config.ADFRules = ADFRules;
            SetConfigValue(config.ConfigurationName, "ADFRules", config.ADFRules);

            config.HKS = new Generic() { SettingName = "HKS", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "HKS", config.HKS);
            config.KPM = new Generic() { SettingName = "KPM", Value = "2", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "KPM", config.KPM);

            // DBT gets the same "400" default as in the 1.36 upgrade.
            config.DBT = new Generic() { SettingName = "DBT", Value = "400", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "DBT", config.DBT);

            // MC and DT both default to false. MC, DT, IL, SST and DST are written only by this
            // method, so configurations starting at 1.36 or later keep their existing values for
            // these five.
            config.MC = new Generic() { SettingName = "MC", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "MC", config.MC);
            config.DT = new Generic() { SettingName = "DT", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "DT", config.DT);
            // IL, SST and DST default to the strings "10", "600" and "200". Like DBT and KPM, they
            // are serialized as JSON strings, not numbers.
            config.IL = new Generic() { SettingName = "IL", Value = "10", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "IL", config.IL);
            config.SST = new Generic() { SettingName = "SST", Value = "600", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "SST", config.SST);
            config.DST = new Generic() { SettingName = "DST", Value = "200", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "DST", config.DST);

            // The final stamp and save work as in the other upgrades. Once this write succeeds,
            // the file holds the full set of defaults together with the current version.
            config.Version = version;
            string json = JsonConvert.SerializeObject(config);
            File.WriteAllText(namedConfigDir + config.ConfigurationName + ".json", json);
        }




    }
}
