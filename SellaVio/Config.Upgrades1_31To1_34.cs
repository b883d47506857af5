/*
 * Brings a named configuration object up to the current schema. For each setting an upgrade
 * introduces, it assigns a fixed default and reports the new value through SetConfigValue; it then
 * stamps the shared version field and rewrites the configuration's JSON file. The 1_34 and 1_33
 * upgrades set the same 32 settings with the same defaults, and the 1_32 and 1_31 upgrades set
 * those plus two credential entries whose values come from Crypt.Encrypt. Each setting follows one
 * pattern: build a Generic, store it on the config, then pass the config's name, the setting key
 * and that same object to SetConfigValue. Each method ends by serializing the whole object with
 * Newtonsoft.Json and overwriting its file under namedConfigDir.
 */
using static SellaVio.DataObjects;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;

namespace SellaVio {
    public static partial class Config {
        /// <summary>
        /// Update Named configuration to the 1_34 version of the JSON
        /// </summary>
        /// <param name="config">JSON configuration as a named config object</param>
        private static void UpdateVersion1_34(NamedConfiguration config) {
            //we upgrade the JSON by adding the new properties from the 1_34 version
            config.DS0 = new Generic { SettingName = "DS0", Value = "Default", IncludeInOutput = false };
            // The property is assigned first, so SetConfigValue receives the very object config
            // now holds. The key string passed here is typed separately from SettingName, so the
            // two must be kept equal by hand. Any DS0 value the loaded file already had is
            // replaced, not merged.
            SetConfigValue(config.ConfigurationName, "DS0", config.DS0);

            config.WVL0 = new Generic { SettingName = "WVL0", Value = false, IncludeInOutput = false };
            // WVL0 is stored as a boolean, so it serializes as a JSON true or false rather than as
            // a string.
            SetConfigValue(config.ConfigurationName, "WVL0", config.WVL0);

            config.LBS0 = new Generic { SettingName = "LBS0", Value = "256K", IncludeInOutput = false };
            // LBS0 keeps its size suffix as text: the default is a string, so any reader must
            // parse the unit itself.
            SetConfigValue(config.ConfigurationName, "LBS0", config.LBS0);

            // Each of the three app lists gets a fresh empty list, so ClearAppsData,
            // ClearAppsCache and LaunchApps never share one instance, and adding to one later does
            // not alter the others. Any entries the old configuration held in these lists are
            // dropped.
            List<Generic> genericDataList = new List<Generic>();
            config.ClearAppsData = genericDataList;
            SetConfigValue(config.ConfigurationName, "ClearAppsData", config.ClearAppsData);

            // genericDataList is reassigned to a new list rather than cleared, because clearing it
            // would empty the list already stored in ClearAppsData.
            genericDataList = new List<Generic>();
            config.ClearAppsCache = genericDataList;
            SetConfigValue(config.ConfigurationName, "ClearAppsCache", config.ClearAppsCache);

            genericDataList = new List<Generic>();
            config.LaunchApps = genericDataList;
            SetConfigValue(config.ConfigurationName, "LaunchApps", config.LaunchApps);

            config.PAD0 = new Generic { SettingName = "PAD0", Value = -1, IncludeInOutput = false };
            // Unlike the digit-valued settings further down, PAD0 holds an int, so it serializes
            // as the JSON number -1, not as a string.
            SetConfigValue(config.ConfigurationName, "PAD0", config.PAD0);

            config.TRML0 = new Generic { SettingName = "TRML0", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "TRML0", config.TRML0);

            config.TRME0 = new Generic { SettingName = "TRME0", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "TRME0", config.TRME0);

            config.UPAD = new Generic { SettingName = "UPAD", Value = true, IncludeInOutput = false };
            // Of the boolean defaults in this method, only UPAD, UPED, UPE1D, EA8D, EA13D and HKS
            // are true; every other boolean setting starts as false.
            SetConfigValue(config.ConfigurationName, "UPAD", config.UPAD);

            config.UPED = new Generic { SettingName = "UPED", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "UPED", config.UPED);

            config.UPE1D = new Generic { SettingName = "UPE1D", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "UPE1D", config.UPE1D);

            config.C39D = new Generic { SettingName = "C39D", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "C39D", config.C39D);

            config.MSID = new Generic { SettingName = "MSID", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "MSID", config.MSID);

            config.EA8D = new Generic { SettingName = "EA8D", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "EA8D", config.EA8D);

            config.EA13D = new Generic { SettingName = "EA13D", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "EA13D", config.EA13D);

            config.BIST = new Generic { SettingName = "BIST", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "BIST", config.BIST);

            config.UPEA = new Generic { SettingName = "UPEA", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "UPEA", config.UPEA);

            config.UE2A = new Generic { SettingName = "UE2A", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "UE2A", config.UE2A);

            config.TNRM = new Generic { SettingName = "TNRM", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "TNRM", config.TNRM);

            List<Generic> adfRuleList = new List<Generic>();
            // ADFRules uses its own list variable, but like the app lists it starts empty, so any
            // rules present before the upgrade are discarded.
            config.ADFRules = adfRuleList;
            SetConfigValue(config.ConfigurationName, "ADFRules", config.ADFRules);

            config.HKS = new Generic { SettingName = "HKS", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "HKS", config.HKS);

            config.KPM = new Generic { SettingName = "KPM", Value = "2", IncludeInOutput = false };
            // KPM, DBT, IL, SST and DST hold digits but are stored as strings ("2", "400", "10",
            // "600", "200"), so they serialize as JSON strings. Code that reads them as numbers
            // must convert them first.
            SetConfigValue(config.ConfigurationName, "KPM", config.KPM);

            config.DBT = new Generic { SettingName = "DBT", Value = "400", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "DBT", config.DBT);

            config.MC = new Generic { SettingName = "MC", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "MC", config.MC);

            config.DT = new Generic { SettingName = "DT", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "DT", config.DT);

            config.IL = new Generic { SettingName = "IL", Value = "10", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "IL", config.IL);

            config.SST = new Generic { SettingName = "SST", Value = "600", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "SST", config.SST);

            config.DST = new Generic { SettingName = "DST", Value = "200", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "DST", config.DST);

            // SKE, LED0 and LED1 are the last settings added by this upgrade.
            config.SKE = new Generic { SettingName = "SKE", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "SKE", config.SKE);

            config.LED0 = new Generic { SettingName = "LED0", Value = "00003F", IncludeInOutput = false };
            // LED0's default is a six-character string and stays text in the JSON rather than
            // becoming a number.
            SetConfigValue(config.ConfigurationName, "LED0", config.LED0);

            config.LED1 = new Generic { SettingName = "LED1", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "LED1", config.LED1);

            //save the updated configuration
            config.Version = version;
            // The version is assigned before serializing so that the written JSON carries the new
            // version; setting it afterwards would leave the file with the old one. With no
            // Formatting argument, Newtonsoft writes compact single-line JSON.
            string out_json = JsonConvert.SerializeObject(config);
            // The path is plain string concatenation, so namedConfigDir must already end with a
            // directory separator for the file to land inside that directory. File.WriteAllText
            // creates or overwrites the file. Nothing here catches an I/O failure, which
            // propagates after every SetConfigValue call has already been made.
            File.WriteAllText(namedConfigDir + config.ConfigurationName + ".json", out_json);
        }

        /// <summary>
        /// Update Named configuration to the 1_33 version of the JSON
        /// </summary>
        /// <param name="config">JSON configuration as a named config object</param>
        private static void UpdateVersion1_33(NamedConfiguration config) {
            //we upgrade the JSON by adding the new properties from the 1_33 version
            config.DS0 = new Generic { SettingName = "DS0", Value = "Default", IncludeInOutput = false };
            // This method sets the same settings as the 1_34 upgrade from DS0 through LED1, with
            // the same defaults. It does not set CPW or NPW, so those properties are written back
            // unchanged.
            SetConfigValue(config.ConfigurationName, "DS0", config.DS0);

            // From here to LED1 the steps and default values match the 1_34 upgrade exactly. A
            // default edited in one method stays different in the other upgrade methods unless
            // each is changed too.
            config.WVL0 = new Generic { SettingName = "WVL0", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "WVL0", config.WVL0);

            config.LBS0 = new Generic { SettingName = "LBS0", Value = "256K", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "LBS0", config.LBS0);

            List<Generic> genericDataList = new List<Generic>();
            // As in every upgrade here, ClearAppsData receives a brand-new empty list, so running
            // this on a configuration that already lists apps empties that list.
            config.ClearAppsData = genericDataList;
            SetConfigValue(config.ConfigurationName, "ClearAppsData", config.ClearAppsData);

            genericDataList = new List<Generic>();
            config.ClearAppsCache = genericDataList;
            SetConfigValue(config.ConfigurationName, "ClearAppsCache", config.ClearAppsCache);

            genericDataList = new List<Generic>();
            config.LaunchApps = genericDataList;
            SetConfigValue(config.ConfigurationName, "LaunchApps", config.LaunchApps);

            config.PAD0 = new Generic { SettingName = "PAD0", Value = -1, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "PAD0", config.PAD0);

            config.TRML0 = new Generic { SettingName = "TRML0", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "TRML0", config.TRML0);

            config.TRME0 = new Generic { SettingName = "TRME0", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "TRME0", config.TRME0);

            config.UPAD = new Generic { SettingName = "UPAD", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "UPAD", config.UPAD);

            config.UPED = new Generic { SettingName = "UPED", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "UPED", config.UPED);

            config.UPE1D = new Generic { SettingName = "UPE1D", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "UPE1D", config.UPE1D);

            config.C39D = new Generic { SettingName = "C39D", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "C39D", config.C39D);

            config.MSID = new Generic { SettingName = "MSID", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "MSID", config.MSID);

            config.EA8D = new Generic { SettingName = "EA8D", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "EA8D", config.EA8D);

            config.EA13D = new Generic { SettingName = "EA13D", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "EA13D", config.EA13D);

            config.BIST = new Generic { SettingName = "BIST", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "BIST", config.BIST);

            config.UPEA = new Generic { SettingName = "UPEA", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "UPEA", config.UPEA);

            config.UE2A = new Generic { SettingName = "UE2A", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "UE2A", config.UE2A);

            config.TNRM = new Generic { SettingName = "TNRM", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "TNRM", config.TNRM);

            List<Generic> adfRuleList = new List<Generic>();
            config.ADFRules = adfRuleList;
            SetConfigValue(config.ConfigurationName, "ADFRules", config.ADFRules);

            config.HKS = new Generic { SettingName = "HKS", Value = true, IncludeInOutput = false };
            // HKS is the only setting after TNRM in this method that defaults to true.
            SetConfigValue(config.ConfigurationName, "HKS", config.HKS);

            config.KPM = new Generic { SettingName = "KPM", Value = "2", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "KPM", config.KPM);

            config.DBT = new Generic { SettingName = "DBT", Value = "400", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "DBT", config.DBT);

            config.MC = new Generic { SettingName = "MC", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "MC", config.MC);

            config.DT = new Generic { SettingName = "DT", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "DT", config.DT);

            config.IL = new Generic { SettingName = "IL", Value = "10", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "IL", config.IL);

            config.SST = new Generic { SettingName = "SST", Value = "600", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "SST", config.SST);

            config.DST = new Generic { SettingName = "DST", Value = "200", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "DST", config.DST);

            config.SKE = new Generic { SettingName = "SKE", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "SKE", config.SKE);

            config.LED0 = new Generic { SettingName = "LED0", Value = "00003F", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "LED0", config.LED0);

            config.LED1 = new Generic { SettingName = "LED1", Value = false, IncludeInOutput = false };
            // LED1 is the 32nd and last SetConfigValue call in this method. The file is written
            // only after all 32 have run, so an exception from any of them leaves this method's
            // write undone.
            SetConfigValue(config.ConfigurationName, "LED1", config.LED1);

            //save the updated configuration
            config.Version = version;
            // The value stamped is the shared version field, not a 1_33 constant, so after this
            // method the file reports whatever version the class currently holds.
            string out_json = JsonConvert.SerializeObject(config);
            // This writes to the same path the 1_34 upgrade uses, so whichever upgrade runs last
            // decides the file's contents.
            File.WriteAllText(namedConfigDir + config.ConfigurationName + ".json", out_json);
        }

        /// <summary>
        /// Update Named configuration to the 1_32 version of the JSON
        /// </summary>
        /// <param name="config">JSON configuration as a named config object</param>
        private static void UpdateVersion1_32(NamedConfiguration config) {
            //we upgrade the JSON by adding the new properties from the 1_32 version
            config.DS0 = new Generic { SettingName = "DS0", Value = "Default", IncludeInOutput = false };
            // DS0 through LED1 repeat the 1_33 upgrade's settings and defaults. The only added
            // steps are the two credential entries near the end, which bring this method to 34
            // SetConfigValue calls.
            SetConfigValue(config.ConfigurationName, "DS0", config.DS0);

            config.WVL0 = new Generic { SettingName = "WVL0", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "WVL0", config.WVL0);

            config.LBS0 = new Generic { SettingName = "LBS0", Value = "256K", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "LBS0", config.LBS0);

            List<Generic> genericDataList = new List<Generic>();
            config.ClearAppsData = genericDataList;
            SetConfigValue(config.ConfigurationName, "ClearAppsData", config.ClearAppsData);

            genericDataList = new List<Generic>();
            config.ClearAppsCache = genericDataList;
            SetConfigValue(config.ConfigurationName, "ClearAppsCache", config.ClearAppsCache);

            genericDataList = new List<Generic>();
            config.LaunchApps = genericDataList;
            SetConfigValue(config.ConfigurationName, "LaunchApps", config.LaunchApps);

            config.PAD0 = new Generic { SettingName = "PAD0", Value = -1, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "PAD0", config.PAD0);

            config.TRML0 = new Generic { SettingName = "TRML0", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "TRML0", config.TRML0);

            config.TRME0 = new Generic { SettingName = "TRME0", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "TRME0", config.TRME0);

            config.UPAD = new Generic { SettingName = "UPAD", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "UPAD", config.UPAD);

            config.UPED = new Generic { SettingName = "UPED", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "UPED", config.UPED);

            config.UPE1D = new Generic { SettingName = "UPE1D", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "UPE1D", config.UPE1D);

            config.C39D = new Generic { SettingName = "C39D", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "C39D", config.C39D);

            config.MSID = new Generic { SettingName = "MSID", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "MSID", config.MSID);

            config.EA8D = new Generic { SettingName = "EA8D", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "EA8D", config.EA8D);

            config.EA13D = new Generic { SettingName = "EA13D", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "EA13D", config.EA13D);

            config.BIST = new Generic { SettingName = "BIST", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "BIST", config.BIST);

            config.UPEA = new Generic { SettingName = "UPEA", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "UPEA", config.UPEA);

            config.UE2A = new Generic { SettingName = "UE2A", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "UE2A", config.UE2A);

            config.TNRM = new Generic { SettingName = "TNRM", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "TNRM", config.TNRM);

            List<Generic> adfRuleList = new List<Generic>();
            config.ADFRules = adfRuleList;
            SetConfigValue(config.ConfigurationName, "ADFRules", config.ADFRules);

            config.HKS = new Generic { SettingName = "HKS", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "HKS", config.HKS);

            config.KPM = new Generic { SettingName = "KPM", Value = "2", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "KPM", config.KPM);

            config.DBT = new Generic { SettingName = "DBT", Value = "400", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "DBT", config.DBT);

            config.MC = new Generic { SettingName = "MC", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "MC", config.MC);

            config.DT = new Generic { SettingName = "DT", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "DT", config.DT);

            config.IL = new Generic { SettingName = "IL", Value = "10", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "IL", config.IL);

            config.SST = new Generic { SettingName = "SST", Value = "600", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "SST", config.SST);

            config.DST = new Generic { SettingName = "DST", Value = "200", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "DST", config.DST);

            // SKE, LED0 and LED1 are set here, as in the 1_33 upgrade.
            config.SKE = new Generic { SettingName = "SKE", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "SKE", config.SKE);

            config.LED0 = new Generic { SettingName = "LED0", Value = "00003F", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "LED0", config.LED0);

            config.LED1 = new Generic { SettingName = "LED1", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "LED1", config.LED1);

            //credentials
            config.CPW = new Generic { SettingName = "CPW", Value = Crypt.Encrypt("0000"), IncludeInOutput = false };
            // CPW holds whatever Crypt.Encrypt returns for a fixed literal, so the stored text is
            // the encrypted form rather than the literal. Any earlier CPW value is overwritten,
            // which resets it for configurations that had one.
            SetConfigValue(config.ConfigurationName, "CPW", config.CPW);

            config.NPW = new Generic { SettingName = "NPW", Value = Crypt.Encrypt("0000"), IncludeInOutput = false };
            // NPW gets its own Crypt.Encrypt call with the same literal instead of reusing the CPW
            // result, so each property holds a separately produced value.
            SetConfigValue(config.ConfigurationName, "NPW", config.NPW);

            //save the updated configuration
            config.Version = version;
            // As in the other three upgrades, the stamped value is the shared version field, so
            // this single upgrade marks the file with the class's current version, not with a 1_32
            // marker.
            string out_json = JsonConvert.SerializeObject(config);
            // The file is rewritten only after both credential entries are set, so the JSON on
            // disk includes the encrypted CPW and NPW values.
            File.WriteAllText(namedConfigDir + config.ConfigurationName + ".json", out_json);
        }

        /// <summary>
        /// Update Named configuration to the 1_31 version of the JSON
        /// </summary>
        /// <param name="config">JSON configuration as a named config object</param>
        private static void UpdateVersion1_31(NamedConfiguration config) {
            //we upgrade the JSON by adding the new properties from the 1_31 version
            config.DS0 = new Generic { SettingName = "DS0", Value = "Default", IncludeInOutput = false };
            // This method's body matches the 1_32 upgrade, credential resets included, so a
            // configuration passed through either one ends with the same 34 settings and defaults.
            SetConfigValue(config.ConfigurationName, "DS0", config.DS0);

            config.WVL0 = new Generic { SettingName = "WVL0", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "WVL0", config.WVL0);

            config.LBS0 = new Generic { SettingName = "LBS0", Value = "256K", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "LBS0", config.LBS0);

            List<Generic> genericDataList = new List<Generic>();
            // Because each upgrade replaces these lists, a configuration that passes through more
            // than one of these methods still ends with empty app lists, whatever they held
            // before.
            config.ClearAppsData = genericDataList;
            SetConfigValue(config.ConfigurationName, "ClearAppsData", config.ClearAppsData);

            genericDataList = new List<Generic>();
            config.ClearAppsCache = genericDataList;
            SetConfigValue(config.ConfigurationName, "ClearAppsCache", config.ClearAppsCache);

            genericDataList = new List<Generic>();
            config.LaunchApps = genericDataList;
            SetConfigValue(config.ConfigurationName, "LaunchApps", config.LaunchApps);

            config.PAD0 = new Generic { SettingName = "PAD0", Value = -1, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "PAD0", config.PAD0);

            config.TRML0 = new Generic { SettingName = "TRML0", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "TRML0", config.TRML0);

            config.TRME0 = new Generic { SettingName = "TRME0", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "TRME0", config.TRME0);

            config.UPAD = new Generic { SettingName = "UPAD", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "UPAD", config.UPAD);

            config.UPED = new Generic { SettingName = "UPED", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "UPED", config.UPED);

            config.UPE1D = new Generic { SettingName = "UPE1D", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "UPE1D", config.UPE1D);

            config.C39D = new Generic { SettingName = "C39D", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "C39D", config.C39D);

            config.MSID = new Generic { SettingName = "MSID", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "MSID", config.MSID);

            config.EA8D = new Generic { SettingName = "EA8D", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "EA8D", config.EA8D);

            config.EA13D = new Generic { SettingName = "EA13D", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "EA13D", config.EA13D);

            config.BIST = new Generic { SettingName = "BIST", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "BIST", config.BIST);

            config.UPEA = new Generic { SettingName = "UPEA", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "UPEA", config.UPEA);

            config.UE2A = new Generic { SettingName = "UE2A", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "UE2A", config.UE2A);

            config.TNRM = new Generic { SettingName = "TNRM", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "TNRM", config.TNRM);

            List<Generic> adfRuleList = new List<Generic>();
            config.ADFRules = adfRuleList;
            // ADFRules is again set to a new empty list, so any rules loaded from the file are
            // lost here as well.
            SetConfigValue(config.ConfigurationName, "ADFRules", config.ADFRules);

            config.HKS = new Generic { SettingName = "HKS", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "HKS", config.HKS);

            config.KPM = new Generic { SettingName = "KPM", Value = "2", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "KPM", config.KPM);

            config.DBT = new Generic { SettingName = "DBT", Value = "400", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "DBT", config.DBT);

            config.MC = new Generic { SettingName = "MC", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "MC", config.MC);

            config.DT = new Generic { SettingName = "DT", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "DT", config.DT);

            config.IL = new Generic { SettingName = "IL", Value = "10", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "IL", config.IL);

            config.SST = new Generic { SettingName = "SST", Value = "600", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "SST", config.SST);

            config.DST = new Generic { SettingName = "DST", Value = "200", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "DST", config.DST);

            // SKE, LED0 and LED1 are set here, as in the 1_33 upgrade.
            config.SKE = new Generic { SettingName = "SKE", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "SKE", config.SKE);

            config.LED0 = new Generic { SettingName = "LED0", Value = "00003F", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "LED0", config.LED0);

            config.LED1 = new Generic { SettingName = "LED1", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "LED1", config.LED1);

            //credentials
            config.CPW = new Generic { SettingName = "CPW", Value = Crypt.Encrypt("0000"), IncludeInOutput = false };
            // Running this upgrade on a configuration that already holds credentials replaces CPW
            // with the encrypted default, just as the 1_32 upgrade does.
            SetConfigValue(config.ConfigurationName, "CPW", config.CPW);

            config.NPW = new Generic { SettingName = "NPW", Value = Crypt.Encrypt("0000"), IncludeInOutput = false };
            // NPW is reset the same way as CPW, through a separate Crypt.Encrypt call.
            SetConfigValue(config.ConfigurationName, "NPW", config.NPW);

            //save the updated configuration
            config.Version = version;
            // Serialization covers the whole object, so properties this method does not touch are
            // written back with the values they had when the config was loaded.
            string out_json = JsonConvert.SerializeObject(config);
            // The target file name is the configuration's own name plus ".json", so each named
            // configuration overwrites only its own file.
            File.WriteAllText(namedConfigDir + config.ConfigurationName + ".json", out_json);
        }
    }
}
