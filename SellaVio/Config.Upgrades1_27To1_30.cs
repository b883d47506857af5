/*
 * Brings a stored named configuration up to the class-level version by overwriting a fixed set of
 * settings with default values and then saving the whole configuration as a JSON file. Each of the
 * four methods follows the same pattern for every setting: build a new default object or empty
 * list, assign it to the field on the NamedConfiguration, then pass the configuration name, the
 * setting key and that same object to SetConfigValue. The 1.30 and 1.29 methods set identical
 * settings. The 1.28 method also sets AVL0, and the 1.27 method also sets AVL0, MDM0 and AW0.
 * Order matters at the end of each method: all fields are assigned and Version is stamped before
 * serialization, so the written file contains all of them.
 */
using System.Collections.Generic;

namespace SellaVio
{
    /// <summary>
    /// Provides manage services for configurations.
    /// </summary>
    public static partial class Config {
        #region Old Configuration File Update Functions

        /////////////////////////////////////////////////////////////////////////
        // Version 1.30 
        /////////////////////////////////////////////////////////////////////////
        private static void UpdateVersion1_30(DataObjects.NamedConfiguration config) {
            // DS0 - Display Scale and Timeout
            config.DS0 = new DataObjects.Generic() { SettingName = "DS0", Value = "Default", IncludeInOutput = false };
            // If config is null, this first member access throws NullReferenceException before any
            // setting is changed or any file is written. The key string passed to SetConfigValue
            // and the SettingName inside the object carry the same text, DS0; every pair below
            // keeps that match. The field is replaced outright, so whatever DS0 held before is
            // discarded rather than merged.
            SetConfigValue(config.ConfigurationName, "DS0", config.DS0);

            // WVL0 - Wrap Label
            config.WVL0 = new DataObjects.Generic() { SettingName = "WVL0", Value = false, IncludeInOutput = false };
            // WVL0 defaults to the boolean false rather than a string. It keeps the same value
            // type as the other on/off settings in this method.
            SetConfigValue(config.ConfigurationName, "WVL0", config.WVL0);

            // LBS0 - Label Buffer Size
            config.LBS0 = new DataObjects.Generic() { SettingName = "LBS0", Value = "256K", IncludeInOutput = false };
            // The buffer size is stored as the text "256K" with its suffix, not as a number.
            // Anything comparing or parsing it works with a string.
            SetConfigValue(config.ConfigurationName, "LBS0", config.LBS0);

            // Enhanced App Clear - Clear Apps Data
            config.ClearAppsData = new List<DataObjects.Generic>();
            // A new empty list replaces ClearAppsData, so every entry the configuration listed
            // before is dropped. Unlike the single settings, the lists carry no IncludeInOutput
            // flag of their own.
            SetConfigValue(config.ConfigurationName, "ClearAppsData", config.ClearAppsData);

            // Enhanced App Clear - Clear Apps Cache
            config.ClearAppsCache = new List<DataObjects.Generic>();
            // ClearAppsCache also restarts as an empty list. Any cache entries the configuration
            // held are lost, not carried over.
            SetConfigValue(config.ConfigurationName, "ClearAppsCache", config.ClearAppsCache);

            // Enhanced App Clear - Launch Apps
            config.LaunchApps = new List<DataObjects.Generic>();
            // LaunchApps gets its own new list instance, as the two lists above do. Adding to one
            // of the three later leaves the other two unchanged.
            SetConfigValue(config.ConfigurationName, "LaunchApps", config.LaunchApps);






            // PAD0 - Paging
            config.PAD0 = new DataObjects.Generic() { SettingName = "PAD0", Value = -1, IncludeInOutput = false };
            // PAD0 is the only default in this method given as an integer, -1. The timing values
            // further down are strings such as "400", so the value types are not uniform across
            // settings.
            SetConfigValue(config.ConfigurationName, "PAD0", config.PAD0);

            // TRML0 - Trim Leading Zero
            config.TRML0 = new DataObjects.Generic() { SettingName = "TRML0", Value = false, IncludeInOutput = false };
            // TRML0 starts false, which matches the off state used for TRME0 below.
            SetConfigValue(config.ConfigurationName, "TRML0", config.TRML0);

            // TRME0 - Trim End Characters
            config.TRME0 = new DataObjects.Generic() { SettingName = "TRME0", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "TRME0", config.TRME0);

            // UPAD - UPC-A
            config.UPAD = new DataObjects.Generic() { SettingName = "UPAD", Value = true, IncludeInOutput = false };
            // UPAD, UPED and UPE1D all start true, while C39D and MSID below start false. Which
            // codes are on after the upgrade therefore depends only on these literals and not on
            // the previous configuration.
            SetConfigValue(config.ConfigurationName, "UPAD", config.UPAD);

            // UPED - UPC-E0
            config.UPED = new DataObjects.Generic() { SettingName = "UPED", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "UPED", config.UPED);

            // UPE1D - UPC-E1
            config.UPE1D = new DataObjects.Generic() { SettingName = "UPE1D", Value = true, IncludeInOutput = false };
            // UPE1D is set true, the same as UPAD and UPED above.
            SetConfigValue(config.ConfigurationName, "UPE1D", config.UPE1D);

            // C39D - Code-39
            config.C39D = new DataObjects.Generic() { SettingName = "C39D", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "C39D", config.C39D);

            // MSID - MSI Driver
            config.MSID = new DataObjects.Generic() { SettingName = "MSID", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "MSID", config.MSID);

            // EA8D - EAN-8
            config.EA8D = new DataObjects.Generic() { SettingName = "EA8D", Value = true, IncludeInOutput = false };
            // EA8D and EA13D default to true. Every setting from BIST to TNRM defaults to false.
            SetConfigValue(config.ConfigurationName, "EA8D", config.EA8D);

            // EA13D - EAN-13
            config.EA13D = new DataObjects.Generic() { SettingName = "EA13D", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "EA13D", config.EA13D);

            // BIST - BOOKLAND
            config.BIST = new DataObjects.Generic() { SettingName = "BIST", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "BIST", config.BIST);

            // UPEA - ISSN-EAN
            config.UPEA = new DataObjects.Generic() { SettingName = "UPEA", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "UPEA", config.UPEA);

            // UE2A
            config.UE2A = new DataObjects.Generic() { SettingName = "UE2A", Value = false, IncludeInOutput = false };
            // UE2A is reset to false in the same way as its neighbours.
            SetConfigValue(config.ConfigurationName, "UE2A", config.UE2A);

            // TNRM - Trioptic NORM Code
            config.TNRM = new DataObjects.Generic() { SettingName = "TNRM", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "TNRM", config.TNRM);






            // ADFRules - AirWatch - Driver Feature Activation Configuration Rules
            config.ADFRules = new List<DataObjects.Generic>();
            // ADFRules is reset to an empty list and stays unpopulated by this method. The six
            // blank lines around it separate groups of settings and have no effect on the code.
            SetConfigValue(config.ConfigurationName, "ADFRules", config.ADFRules);






            // HKS - HID Keyboard Support
            config.HKS = new DataObjects.Generic() { SettingName = "HKS", Value = true, IncludeInOutput = false };
            // HKS is one of the few flags that start true in this method, along with the UPC and
            // EAN settings above.
            SetConfigValue(config.ConfigurationName, "HKS", config.HKS);

            // KPM - Keyboard Polling Mode
            config.KPM = new DataObjects.Generic() { SettingName = "KPM", Value = "2", IncludeInOutput = false };
            // KPM holds the string "2", not the integer 2. Serialized, it stays text, unlike
            // PAD0's integer.
            SetConfigValue(config.ConfigurationName, "KPM", config.KPM);

            // DBT - Debug Timeout
            config.DBT = new DataObjects.Generic() { SettingName = "DBT", Value = "400", IncludeInOutput = false };
            // DBT, IL, SST and DST all keep numeric amounts as strings ("400", "10", "600",
            // "200"). The code states no unit for them.
            SetConfigValue(config.ConfigurationName, "DBT", config.DBT);

            // MC - Multi-Core Support
            config.MC = new DataObjects.Generic() { SettingName = "MC", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "MC", config.MC);

            // DT - PBT - DECODE-TO Fixes Premature Power Key Issue
            config.DT = new DataObjects.Generic() { SettingName = "DT", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "DT", config.DT);

            // IL - Inter-Character Delay
            config.IL = new DataObjects.Generic() { SettingName = "IL", Value = "10", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "IL", config.IL);

            // SST - Scan Start Timeout
            config.SST = new DataObjects.Generic() { SettingName = "SST", Value = "600", IncludeInOutput = false };
            // SST is set to the string "600".
            SetConfigValue(config.ConfigurationName, "SST", config.SST);

            // DST - Decode Start Timeout
            config.DST = new DataObjects.Generic() { SettingName = "DST", Value = "200", IncludeInOutput = false };
            // DST is set to the string "200", the last of the four string-valued timing settings.
            SetConfigValue(config.ConfigurationName, "DST", config.DST);

            // SKE - Scan Kill Enabled
            config.SKE = new DataObjects.Generic() { SettingName = "SKE", Value = false, IncludeInOutput = false };
            // SKE is reset to false.
            SetConfigValue(config.ConfigurationName, "SKE", config.SKE);

            // LED0 - Scanner LED Colour
            config.LED0 = new DataObjects.Generic() { SettingName = "LED0", Value = "00003F", IncludeInOutput = false };
            // LED0 is kept as the six-character string "00003F". Stored as text, its leading zeros
            // survive; a numeric value would lose them.
            SetConfigValue(config.ConfigurationName, "LED0", config.LED0);

            // LED1 - Agressive LED Power
            config.LED1 = new DataObjects.Generic() { SettingName = "LED1", Value = false, IncludeInOutput = false };
            // LED1 starts false.
            SetConfigValue(config.ConfigurationName, "LED1", config.LED1);

            // CPW - Current Scanner Password
            config.CPW = new DataObjects.Generic() { SettingName = "CPW", Value = Crypt.Encrypt("0000"), IncludeInOutput = false };
            // CPW's Value is the return of Crypt.Encrypt applied to the literal, not the literal
            // itself.
            SetConfigValue(config.ConfigurationName, "CPW", config.CPW);

            // NPW - New Scanner Password
            config.NPW = new DataObjects.Generic() { SettingName = "NPW", Value = Crypt.Encrypt("0000"), IncludeInOutput = false };
            // NPW gets its own Crypt.Encrypt call with the same literal, so CPW and NPW hold the
            // results of two separate calls.
            SetConfigValue(config.ConfigurationName, "NPW", config.NPW);
            // Version is stamped only after every setting has been reassigned and before
            // serialization, so the saved file carries the class-level version. Moving this line
            // below the write would leave the file recording the old version.
            config.Version = version;

            // Formatting.None writes the whole config object as a single compact line with no
            // indentation. The whole object is serialized, not only the fields reset above.
            string json = Newtonsoft.Json.JsonConvert.SerializeObject(config, Newtonsoft.Json.Formatting.None);
            // The path is built by plain concatenation of namedConfigDir, the configuration name
            // and ".json". For example, "configs/" and "Main" give "configs/Main.json", so
            // namedConfigDir needs its trailing separator. WriteAllText creates or overwrites the
            // file; if it throws, the field changes and SetConfigValue calls above have already
            // happened.
            System.IO.File.WriteAllText($"{namedConfigDir}{config.ConfigurationName}.json", json);
        }

        /////////////////////////////////////////////////////////////////////////
        // Version 1.29 
        /////////////////////////////////////////////////////////////////////////
        private static void UpdateVersion1_29(DataObjects.NamedConfiguration config) {
            // DS0 - Display Scale and Timeout
            config.DS0 = new DataObjects.Generic() { SettingName = "DS0", Value = "Default", IncludeInOutput = false };
            // The 1.29 upgrade assigns exactly the same settings, defaults and order as the 1.30
            // method. The two are separate copies, so a default changed in one stays unchanged in
            // the other.
            SetConfigValue(config.ConfigurationName, "DS0", config.DS0);

            // WVL0 - Wrap Label
            config.WVL0 = new DataObjects.Generic() { SettingName = "WVL0", Value = false, IncludeInOutput = false };
            // WVL0 is reset to false, as in every upgrade method here.
            SetConfigValue(config.ConfigurationName, "WVL0", config.WVL0);

            // LBS0 - Label Buffer Size
            config.LBS0 = new DataObjects.Generic() { SettingName = "LBS0", Value = "256K", IncludeInOutput = false };
            // LBS0 again takes the string "256K".
            SetConfigValue(config.ConfigurationName, "LBS0", config.LBS0);

            // Enhanced App Clear - Clear Apps Data
            config.ClearAppsData = new List<DataObjects.Generic>();
            // The three app lists below are replaced with new empty lists, discarding any entries
            // the configuration held.
            SetConfigValue(config.ConfigurationName, "ClearAppsData", config.ClearAppsData);

            // Enhanced App Clear - Clear Apps Cache
            config.ClearAppsCache = new List<DataObjects.Generic>();
            SetConfigValue(config.ConfigurationName, "ClearAppsCache", config.ClearAppsCache);

            // Enhanced App Clear - Launch Apps
            config.LaunchApps = new List<DataObjects.Generic>();
            // LaunchApps is a separate new list from the two above it.
            SetConfigValue(config.ConfigurationName, "LaunchApps", config.LaunchApps);






            // PAD0 - Paging
            config.PAD0 = new DataObjects.Generic() { SettingName = "PAD0", Value = -1, IncludeInOutput = false };
            // PAD0 takes the integer -1, the only integer default here.
            SetConfigValue(config.ConfigurationName, "PAD0", config.PAD0);

            // TRML0 - Trim Leading Zero
            config.TRML0 = new DataObjects.Generic() { SettingName = "TRML0", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "TRML0", config.TRML0);

            // TRME0 - Trim End Characters
            config.TRME0 = new DataObjects.Generic() { SettingName = "TRME0", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "TRME0", config.TRME0);

            // UPAD - UPC-A
            config.UPAD = new DataObjects.Generic() { SettingName = "UPAD", Value = true, IncludeInOutput = false };
            // UPAD starts true, like UPED, UPE1D, EA8D, EA13D and HKS further down.
            SetConfigValue(config.ConfigurationName, "UPAD", config.UPAD);

            // UPED - UPC-E0
            config.UPED = new DataObjects.Generic() { SettingName = "UPED", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "UPED", config.UPED);

            // UPE1D - UPC-E1
            config.UPE1D = new DataObjects.Generic() { SettingName = "UPE1D", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "UPE1D", config.UPE1D);

            // C39D - Code-39
            config.C39D = new DataObjects.Generic() { SettingName = "C39D", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "C39D", config.C39D);

            // MSID - MSI Driver
            config.MSID = new DataObjects.Generic() { SettingName = "MSID", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "MSID", config.MSID);

            // EA8D - EAN-8
            config.EA8D = new DataObjects.Generic() { SettingName = "EA8D", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "EA8D", config.EA8D);

            // EA13D - EAN-13
            config.EA13D = new DataObjects.Generic() { SettingName = "EA13D", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "EA13D", config.EA13D);

            // BIST - BOOKLAND
            config.BIST = new DataObjects.Generic() { SettingName = "BIST", Value = false, IncludeInOutput = false };
            // BIST through TNRM all start false.
            SetConfigValue(config.ConfigurationName, "BIST", config.BIST);

            // UPEA - ISSN-EAN
            config.UPEA = new DataObjects.Generic() { SettingName = "UPEA", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "UPEA", config.UPEA);

            // UE2A
            config.UE2A = new DataObjects.Generic() { SettingName = "UE2A", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "UE2A", config.UE2A);

            // TNRM - Trioptic NORM Code
            config.TNRM = new DataObjects.Generic() { SettingName = "TNRM", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "TNRM", config.TNRM);






            // ADFRules - AirWatch - Driver Feature Activation Configuration Rules
            config.ADFRules = new List<DataObjects.Generic>();
            // ADFRules is reset to an empty list.
            SetConfigValue(config.ConfigurationName, "ADFRules", config.ADFRules);






            // HKS - HID Keyboard Support
            config.HKS = new DataObjects.Generic() { SettingName = "HKS", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "HKS", config.HKS);

            // KPM - Keyboard Polling Mode
            config.KPM = new DataObjects.Generic() { SettingName = "KPM", Value = "2", IncludeInOutput = false };
            // KPM stays the string "2".
            SetConfigValue(config.ConfigurationName, "KPM", config.KPM);

            // DBT - Debug Timeout
            config.DBT = new DataObjects.Generic() { SettingName = "DBT", Value = "400", IncludeInOutput = false };
            // DBT, IL, SST and DST are strings with the same values as in the 1.30 method.
            SetConfigValue(config.ConfigurationName, "DBT", config.DBT);

            // MC - Multi-Core Support
            config.MC = new DataObjects.Generic() { SettingName = "MC", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "MC", config.MC);

            // DT - PBT - DECODE-TO Fixes Premature Power Key Issue
            config.DT = new DataObjects.Generic() { SettingName = "DT", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "DT", config.DT);

            // IL - Inter-Character Delay
            config.IL = new DataObjects.Generic() { SettingName = "IL", Value = "10", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "IL", config.IL);

            // SST - Scan Start Timeout
            config.SST = new DataObjects.Generic() { SettingName = "SST", Value = "600", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "SST", config.SST);

            // DST - Decode Start Timeout
            config.DST = new DataObjects.Generic() { SettingName = "DST", Value = "200", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "DST", config.DST);

            // SKE - Scan Kill Enabled
            config.SKE = new DataObjects.Generic() { SettingName = "SKE", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "SKE", config.SKE);

            // LED0 - Scanner LED Colour
            config.LED0 = new DataObjects.Generic() { SettingName = "LED0", Value = "00003F", IncludeInOutput = false };
            // LED0 is the same six-character string as in 1.30.
            SetConfigValue(config.ConfigurationName, "LED0", config.LED0);

            // LED1 - Agressive LED Power
            config.LED1 = new DataObjects.Generic() { SettingName = "LED1", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "LED1", config.LED1);

            // CPW - Current Scanner Password
            config.CPW = new DataObjects.Generic() { SettingName = "CPW", Value = Crypt.Encrypt("0000"), IncludeInOutput = false };
            // CPW holds the return of Crypt.Encrypt for the literal.
            SetConfigValue(config.ConfigurationName, "CPW", config.CPW);

            // NPW - New Scanner Password
            config.NPW = new DataObjects.Generic() { SettingName = "NPW", Value = Crypt.Encrypt("0000"), IncludeInOutput = false };
            // NPW comes from a second, separate Crypt.Encrypt call.
            SetConfigValue(config.ConfigurationName, "NPW", config.NPW);
            // The version is stamped before the write, so the file records it.
            config.Version = version;

            // The whole object is serialized without indentation.
            string json = Newtonsoft.Json.JsonConvert.SerializeObject(config, Newtonsoft.Json.Formatting.None);
            // The file is written to the same namedConfigDir-based path, replacing any file of
            // that name.
            System.IO.File.WriteAllText($"{namedConfigDir}{config.ConfigurationName}.json", json);
        }

        /////////////////////////////////////////////////////////////////////////
        // Version 1.28 
        /////////////////////////////////////////////////////////////////////////
        private static void UpdateVersion1_28(DataObjects.NamedConfiguration config) {
            // DS0 - Display Scale and Timeout
            config.DS0 = new DataObjects.Generic() { SettingName = "DS0", Value = "Default", IncludeInOutput = false };
            // The 1.28 upgrade sets everything the 1.29 method sets plus AVL0 at the end. A
            // configuration upgraded through this method therefore also has its Avalanche
            // enrollment replaced.
            SetConfigValue(config.ConfigurationName, "DS0", config.DS0);

            // WVL0 - Wrap Label
            config.WVL0 = new DataObjects.Generic() { SettingName = "WVL0", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "WVL0", config.WVL0);

            // LBS0 - Label Buffer Size
            config.LBS0 = new DataObjects.Generic() { SettingName = "LBS0", Value = "256K", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "LBS0", config.LBS0);

            // Enhanced App Clear - Clear Apps Data
            config.ClearAppsData = new List<DataObjects.Generic>();
            // ClearAppsData, ClearAppsCache and LaunchApps each restart as separate empty lists.
            SetConfigValue(config.ConfigurationName, "ClearAppsData", config.ClearAppsData);

            // Enhanced App Clear - Clear Apps Cache
            config.ClearAppsCache = new List<DataObjects.Generic>();
            SetConfigValue(config.ConfigurationName, "ClearAppsCache", config.ClearAppsCache);

            // Enhanced App Clear - Launch Apps
            config.LaunchApps = new List<DataObjects.Generic>();
            SetConfigValue(config.ConfigurationName, "LaunchApps", config.LaunchApps);






            // PAD0 - Paging
            config.PAD0 = new DataObjects.Generic() { SettingName = "PAD0", Value = -1, IncludeInOutput = false };
            // PAD0 again takes the integer -1, not a string.
            SetConfigValue(config.ConfigurationName, "PAD0", config.PAD0);

            // TRML0 - Trim Leading Zero
            config.TRML0 = new DataObjects.Generic() { SettingName = "TRML0", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "TRML0", config.TRML0);

            // TRME0 - Trim End Characters
            config.TRME0 = new DataObjects.Generic() { SettingName = "TRME0", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "TRME0", config.TRME0);

            // UPAD - UPC-A
            config.UPAD = new DataObjects.Generic() { SettingName = "UPAD", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "UPAD", config.UPAD);

            // UPED - UPC-E0
            config.UPED = new DataObjects.Generic() { SettingName = "UPED", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "UPED", config.UPED);

            // UPE1D - UPC-E1
            config.UPE1D = new DataObjects.Generic() { SettingName = "UPE1D", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "UPE1D", config.UPE1D);

            // C39D - Code-39
            config.C39D = new DataObjects.Generic() { SettingName = "C39D", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "C39D", config.C39D);

            // MSID - MSI Driver
            config.MSID = new DataObjects.Generic() { SettingName = "MSID", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "MSID", config.MSID);

            // EA8D - EAN-8
            config.EA8D = new DataObjects.Generic() { SettingName = "EA8D", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "EA8D", config.EA8D);

            // EA13D - EAN-13
            config.EA13D = new DataObjects.Generic() { SettingName = "EA13D", Value = true, IncludeInOutput = false };
            // EA13D starts true, while the next four settings start false.
            SetConfigValue(config.ConfigurationName, "EA13D", config.EA13D);

            // BIST - BOOKLAND
            config.BIST = new DataObjects.Generic() { SettingName = "BIST", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "BIST", config.BIST);

            // UPEA - ISSN-EAN
            config.UPEA = new DataObjects.Generic() { SettingName = "UPEA", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "UPEA", config.UPEA);

            // UE2A
            config.UE2A = new DataObjects.Generic() { SettingName = "UE2A", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "UE2A", config.UE2A);

            // TNRM - Trioptic NORM Code
            config.TNRM = new DataObjects.Generic() { SettingName = "TNRM", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "TNRM", config.TNRM);






            // ADFRules - AirWatch - Driver Feature Activation Configuration Rules
            config.ADFRules = new List<DataObjects.Generic>();
            // ADFRules is cleared to an empty list here as well.
            SetConfigValue(config.ConfigurationName, "ADFRules", config.ADFRules);






            // HKS - HID Keyboard Support
            config.HKS = new DataObjects.Generic() { SettingName = "HKS", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "HKS", config.HKS);

            // KPM - Keyboard Polling Mode
            config.KPM = new DataObjects.Generic() { SettingName = "KPM", Value = "2", IncludeInOutput = false };
            // KPM and the four timing settings that follow keep their numbers as strings.
            SetConfigValue(config.ConfigurationName, "KPM", config.KPM);

            // DBT - Debug Timeout
            config.DBT = new DataObjects.Generic() { SettingName = "DBT", Value = "400", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "DBT", config.DBT);

            // MC - Multi-Core Support
            config.MC = new DataObjects.Generic() { SettingName = "MC", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "MC", config.MC);

            // DT - PBT - DECODE-TO Fixes Premature Power Key Issue
            config.DT = new DataObjects.Generic() { SettingName = "DT", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "DT", config.DT);

            // IL - Inter-Character Delay
            config.IL = new DataObjects.Generic() { SettingName = "IL", Value = "10", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "IL", config.IL);

            // SST - Scan Start Timeout
            config.SST = new DataObjects.Generic() { SettingName = "SST", Value = "600", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "SST", config.SST);

            // DST - Decode Start Timeout
            config.DST = new DataObjects.Generic() { SettingName = "DST", Value = "200", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "DST", config.DST);

            // SKE - Scan Kill Enabled
            config.SKE = new DataObjects.Generic() { SettingName = "SKE", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "SKE", config.SKE);

            // LED0 - Scanner LED Colour
            config.LED0 = new DataObjects.Generic() { SettingName = "LED0", Value = "00003F", IncludeInOutput = false };
            // LED0 is reset to the same text value as in the later upgrades.
            SetConfigValue(config.ConfigurationName, "LED0", config.LED0);

            // LED1 - Agressive LED Power
            config.LED1 = new DataObjects.Generic() { SettingName = "LED1", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "LED1", config.LED1);

            // CPW - Current Scanner Password
            config.CPW = new DataObjects.Generic() { SettingName = "CPW", Value = Crypt.Encrypt("0000"), IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "CPW", config.CPW);

            // NPW - New Scanner Password
            config.NPW = new DataObjects.Generic() { SettingName = "NPW", Value = Crypt.Encrypt("0000"), IncludeInOutput = false };
            // NPW gets its own Crypt.Encrypt call, separate from CPW's.
            SetConfigValue(config.ConfigurationName, "NPW", config.NPW);






            // AVL0 - Avalanche Enrollment (Zebra, Hands Free, Honeywell)
            config.AVL0 = new DataObjects.AvalancheEnrollment() {
                ApkType = "URL",
                ApkURL = avalancheAgentApkURL,
                ApkFileName = "",
                EnrollId = "",
                Password = "",
                Server = "",
                DeviceOwner = false,
                IncludeInOutput = false
            };
            // AVL0 is an AvalancheEnrollment rather than a Generic setting. ApkType is "URL" and
            // ApkURL comes from the class-level avalancheAgentApkURL, while ApkFileName, EnrollId,
            // Password and Server start empty and DeviceOwner is false. Like every other object
            // here, it has IncludeInOutput set to false.
            SetConfigValue(config.ConfigurationName, "AVL0", config.AVL0);
            // The version is stamped only after AVL0 is assigned, so AVL0 is included in the saved
            // state.
            config.Version = version;

            // The serialized JSON includes the new AVL0 object along with all the Generic
            // settings.
            string json = Newtonsoft.Json.JsonConvert.SerializeObject(config, Newtonsoft.Json.Formatting.None);
            // The file is written to the same path scheme and replaced whole.
            System.IO.File.WriteAllText($"{namedConfigDir}{config.ConfigurationName}.json", json);
        }

        /////////////////////////////////////////////////////////////////////////
        // Version 1.27 
        /////////////////////////////////////////////////////////////////////////
        private static void UpdateVersion1_27(DataObjects.NamedConfiguration config) {
            // DS0 - Display Scale and Timeout
            config.DS0 = new DataObjects.Generic() { SettingName = "DS0", Value = "Default", IncludeInOutput = false };
            // The 1.27 upgrade resets the widest set: everything the 1.28 method sets, then MDM0
            // and AW0. Starting from this version, the fewest prior values survive the upgrade.
            SetConfigValue(config.ConfigurationName, "DS0", config.DS0);

            // WVL0 - Wrap Label
            config.WVL0 = new DataObjects.Generic() { SettingName = "WVL0", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "WVL0", config.WVL0);

            // LBS0 - Label Buffer Size
            config.LBS0 = new DataObjects.Generic() { SettingName = "LBS0", Value = "256K", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "LBS0", config.LBS0);

            // Enhanced App Clear - Clear Apps Data
            config.ClearAppsData = new List<DataObjects.Generic>();
            // All three app lists are replaced with new empty lists.
            SetConfigValue(config.ConfigurationName, "ClearAppsData", config.ClearAppsData);

            // Enhanced App Clear - Clear Apps Cache
            config.ClearAppsCache = new List<DataObjects.Generic>();
            SetConfigValue(config.ConfigurationName, "ClearAppsCache", config.ClearAppsCache);

            // Enhanced App Clear - Launch Apps
            config.LaunchApps = new List<DataObjects.Generic>();
            SetConfigValue(config.ConfigurationName, "LaunchApps", config.LaunchApps);






            // PAD0 - Paging
            config.PAD0 = new DataObjects.Generic() { SettingName = "PAD0", Value = -1, IncludeInOutput = false };
            // PAD0 is again the integer -1, matching the later methods.
            SetConfigValue(config.ConfigurationName, "PAD0", config.PAD0);

            // TRML0 - Trim Leading Zero
            config.TRML0 = new DataObjects.Generic() { SettingName = "TRML0", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "TRML0", config.TRML0);

            // TRME0 - Trim End Characters
            config.TRME0 = new DataObjects.Generic() { SettingName = "TRME0", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "TRME0", config.TRME0);

            // UPAD - UPC-A
            config.UPAD = new DataObjects.Generic() { SettingName = "UPAD", Value = true, IncludeInOutput = false };
            // The UPC and EAN defaults match those in the later methods: the UPC-A and UPC-E
            // settings start true, and C39D and MSID start false.
            SetConfigValue(config.ConfigurationName, "UPAD", config.UPAD);

            // UPED - UPC-E0
            config.UPED = new DataObjects.Generic() { SettingName = "UPED", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "UPED", config.UPED);

            // UPE1D - UPC-E1
            config.UPE1D = new DataObjects.Generic() { SettingName = "UPE1D", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "UPE1D", config.UPE1D);

            // C39D - Code-39
            config.C39D = new DataObjects.Generic() { SettingName = "C39D", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "C39D", config.C39D);

            // MSID - MSI Driver
            config.MSID = new DataObjects.Generic() { SettingName = "MSID", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "MSID", config.MSID);

            // EA8D - EAN-8
            config.EA8D = new DataObjects.Generic() { SettingName = "EA8D", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "EA8D", config.EA8D);

            // EA13D - EAN-13
            config.EA13D = new DataObjects.Generic() { SettingName = "EA13D", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "EA13D", config.EA13D);

            // BIST - BOOKLAND
            config.BIST = new DataObjects.Generic() { SettingName = "BIST", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "BIST", config.BIST);

            // UPEA - ISSN-EAN
            config.UPEA = new DataObjects.Generic() { SettingName = "UPEA", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "UPEA", config.UPEA);

            // UE2A
            config.UE2A = new DataObjects.Generic() { SettingName = "UE2A", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "UE2A", config.UE2A);

            // TNRM - Trioptic NORM Code
            config.TNRM = new DataObjects.Generic() { SettingName = "TNRM", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "TNRM", config.TNRM);






            // ADFRules - AirWatch - Driver Feature Activation Configuration Rules
            config.ADFRules = new List<DataObjects.Generic>();
            // ADFRules restarts empty, as in the other methods.
            SetConfigValue(config.ConfigurationName, "ADFRules", config.ADFRules);






            // HKS - HID Keyboard Support
            config.HKS = new DataObjects.Generic() { SettingName = "HKS", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "HKS", config.HKS);

            // KPM - Keyboard Polling Mode
            config.KPM = new DataObjects.Generic() { SettingName = "KPM", Value = "2", IncludeInOutput = false };
            // KPM and the timing settings keep the same string values as in the later methods.
            SetConfigValue(config.ConfigurationName, "KPM", config.KPM);

            // DBT - Debug Timeout
            config.DBT = new DataObjects.Generic() { SettingName = "DBT", Value = "400", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "DBT", config.DBT);

            // MC - Multi-Core Support
            config.MC = new DataObjects.Generic() { SettingName = "MC", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "MC", config.MC);

            // DT - PBT - DECODE-TO Fixes Premature Power Key Issue
            config.DT = new DataObjects.Generic() { SettingName = "DT", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "DT", config.DT);

            // IL - Inter-Character Delay
            config.IL = new DataObjects.Generic() { SettingName = "IL", Value = "10", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "IL", config.IL);

            // SST - Scan Start Timeout
            config.SST = new DataObjects.Generic() { SettingName = "SST", Value = "600", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "SST", config.SST);

            // DST - Decode Start Timeout
            config.DST = new DataObjects.Generic() { SettingName = "DST", Value = "200", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "DST", config.DST);

            // SKE - Scan Kill Enabled
            config.SKE = new DataObjects.Generic() { SettingName = "SKE", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "SKE", config.SKE);

            // LED0 - Scanner LED Colour
            config.LED0 = new DataObjects.Generic() { SettingName = "LED0", Value = "00003F", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "LED0", config.LED0);

            // LED1 - Agressive LED Power
            config.LED1 = new DataObjects.Generic() { SettingName = "LED1", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "LED1", config.LED1);

            // CPW - Current Scanner Password
            config.CPW = new DataObjects.Generic() { SettingName = "CPW", Value = Crypt.Encrypt("0000"), IncludeInOutput = false };
            // CPW and NPW each take the result of their own Crypt.Encrypt call.
            SetConfigValue(config.ConfigurationName, "CPW", config.CPW);

            // NPW - New Scanner Password
            config.NPW = new DataObjects.Generic() { SettingName = "NPW", Value = Crypt.Encrypt("0000"), IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "NPW", config.NPW);






            // AVL0 - Avalanche Enrollment (Zebra, Hands Free, Honeywell)
            config.AVL0 = new DataObjects.AvalancheEnrollment() {
                ApkType = "URL",
                ApkURL = avalancheAgentApkURL,
                ApkFileName = "",
                EnrollId = "",
                Password = "",
                Server = "",
                DeviceOwner = false,
                IncludeInOutput = false
            };
            // AVL0 is built exactly as in the 1.28 method, with its ApkURL taken from
            // avalancheAgentApkURL.
            SetConfigValue(config.ConfigurationName, "AVL0", config.AVL0);






            // MDM0 - Generic MDM Application Enrollment (NOT OUTPUTTED)
            config.MDM0 = new DataObjects.GenericMDMEnrollment() {
                ApkType = "URL",
                ApkURL = "",
                ApkFileName = "",                
                AppName = "",
                DeviceAdmin = false,
                DeviceOwner = false,
                IncludeInOutput = false
            };
            // MDM0 is a GenericMDMEnrollment with ApkType "URL". Its ApkURL, ApkFileName and
            // AppName are empty, and DeviceAdmin and DeviceOwner are false; unlike AVL0 and AW0,
            // it takes no class-level APK URL.
            SetConfigValue(config.ConfigurationName, "MDM0", config.MDM0);






            // AW0 - AirWatch Application Enrollment (VMWare v9.6 & NO Bootstrap File)
            config.AW0 = new DataObjects.AirWatchEnrollment() {
                ApkType = "URL",
                ApkFileName = "",
                ApkURL = airWatchAgentApkURL,
                CredentialsType = "URL",
                CredentialsURL = "",
                CredentialsFileName = "",
                IncludeInOutput = false
            };
            // AW0 is an AirWatchEnrollment whose ApkURL comes from the class-level
            // airWatchAgentApkURL. CredentialsType is "URL" while CredentialsURL and
            // CredentialsFileName start empty.
            SetConfigValue(config.ConfigurationName, "AW0", config.AW0);
            // Stamping the version after AW0, the last assignment, means the saved file carries
            // all three enrollment objects along with the new version.
            config.Version = version;

            // The object is serialized compactly, including MDM0 and AW0.
            string json = Newtonsoft.Json.JsonConvert.SerializeObject(config, Newtonsoft.Json.Formatting.None);
            // Writing to the same namedConfigDir-based path overwrites any earlier file of that
            // configuration name. A failure here leaves the in-memory changes already made.
            System.IO.File.WriteAllText($"{namedConfigDir}{config.ConfigurationName}.json", json);
        }
        #endregion

    }
}
