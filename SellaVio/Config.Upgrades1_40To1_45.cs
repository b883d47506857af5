/*
 * Brings a saved named configuration up to the current format by giving a fixed set of settings
 * their default values and rewriting its JSON file. Six private static methods of the partial
 * Config class share one pattern. Each assigns a new Generic object or a new empty list to a
 * property of the passed NamedConfiguration and passes that same object to SetConfigValue under
 * the configuration's name and a matching key. It then stamps the class-level version value,
 * serializes the whole object with Json.NET and overwrites the file at namedConfigDir plus the
 * name plus ".json". UpdateVersion1_45 sets twenty-one keys; the other five have identical bodies
 * that set the same keys plus HKS and KPM.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using static SellaVio.DataObjects;
using Newtonsoft.Json;
using System.Security.Principal;
using Newtonsoft.Json.Serialization;

namespace SellaVio
{
    public static partial class Config
    {
        /// <summary>
        /// Resets twenty-one settings of the given configuration to fixed defaults, stamps the
        /// current version and rewrites the file. Unlike the 1_44 to 1_40 methods below, it does
        /// not touch HKS or KPM, so whatever those properties held when the object was loaded is
        /// serialized unchanged. Every assignment is unconditional: any value the configuration
        /// already held for one of these keys is replaced, not merged. A null config throws a
        /// NullReferenceException on the first assignment, before SetConfigValue is ever called.
        /// </summary>
        private static void UpdateVersion1_45(NamedConfiguration config)
        {
            // Every Generic built in these methods has IncludeInOutput set to false, and
            // SettingName always equals the key string passed to SetConfigValue on the next line.
            // A new key must keep both names the same to follow the pattern. DS0 takes the string
            // "Default" rather than a Boolean or number.
            config.DS0 = new Generic { SettingName = "DS0", Value = "Default", IncludeInOutput = false };
            // SetConfigValue receives the configuration's name, the key and the same object just
            // stored on the property. The in-memory property and the value handed to
            // SetConfigValue are therefore one reference, not two separate copies.
            SetConfigValue(config.ConfigurationName, "DS0", config.DS0);
            config.WVL0 = new Generic { SettingName = "WVL0", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "WVL0", config.WVL0);
            // LBS0 is stored as the text "256K", with its unit suffix inside the string, so it
            // serializes as a JSON string rather than a number.
            config.LBS0 = new Generic { SettingName = "LBS0", Value = "256K", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "LBS0", config.LBS0);
            // ClearAppsData gets a new empty list, which drops any entries the loaded
            // configuration had. The local variable only names the list before it is assigned; the
            // property and SetConfigValue both get that one list instance.
            List<Generic> ClearAppsData = new List<Generic>();
            config.ClearAppsData = ClearAppsData;
            SetConfigValue(config.ConfigurationName, "ClearAppsData", config.ClearAppsData);
            // ClearAppsCache follows the same rule: it is reset to an empty list, so a cleared
            // file carries an empty JSON array for this key.
            List<Generic> ClearAppsCache = new List<Generic>();
            config.ClearAppsCache = ClearAppsCache;
            SetConfigValue(config.ConfigurationName, "ClearAppsCache", config.ClearAppsCache);

            // LaunchApps is likewise replaced by a new empty list rather than kept.
            List<Generic> LaunchApps = new List<Generic>();
            config.LaunchApps = LaunchApps;
            SetConfigValue(config.ConfigurationName, "LaunchApps", config.LaunchApps);
            // PAD0 is the only setting here whose value is an integer, -1. Because the same Value
            // property also takes strings and Booleans for other keys, the JSON type of Value
            // depends on the key: "Default" for DS0, false for WVL0, -1 for PAD0.
            config.PAD0 = new Generic { SettingName = "PAD0", Value = -1, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "PAD0", config.PAD0);
            config.TRML0 = new Generic { SettingName = "TRML0", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "TRML0", config.TRML0);
            config.TRME0 = new Generic { SettingName = "TRME0", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "TRME0", config.TRME0);
            // Defaults are not uniform. UPAD, UPED, UPE1D, EA8D and EA13D start as true, while
            // TRML0, TRME0, C39D, MSID, BIST, UPEA, UE2A, TNRM and WVL0 start as false.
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
            // ADFRules is reset to a new empty list, the fourth list-valued key reset in this
            // method after ClearAppsData, ClearAppsCache and LaunchApps.
            List<Generic> ADFRules = new List<Generic>();
            config.ADFRules = ADFRules;
            SetConfigValue(config.ConfigurationName, "ADFRules", config.ADFRules);
            // The version is stamped only after all SetConfigValue calls. Because serialization
            // follows on the next line, the written JSON carries the new version together with the
            // reset defaults.
            config.Version = version;
            // The whole NamedConfiguration is serialized, not just the keys set above. Properties
            // this method never assigns are written with whatever values the object already held.
            string updatedConfig = JsonConvert.SerializeObject(config);
            // The path is built by plain string concatenation. For example, namedConfigDir
            // "configs/" and name "Shop" give "configs/Shop.json", so namedConfigDir must already
            // end with a separator. A null ConfigurationName concatenates as empty text, giving
            // "configs/.json". File.WriteAllText replaces the whole file; if it throws, the
            // SetConfigValue calls above have already run.
            File.WriteAllText(namedConfigDir + config.ConfigurationName + ".json", updatedConfig);
        }

        /// <summary>
        /// Resets twenty-three settings: the same twenty-one as UpdateVersion1_45 with the same
        /// values, plus HKS and KPM. Its body matches UpdateVersion1_43, 1_42, 1_41 and 1_40 line
        /// for line. A change to one default must therefore be made in each copy, or configurations
        /// from different starting versions end up with different values.
        /// </summary>
        private static void UpdateVersion1_44(NamedConfiguration config)
        {
            config.DS0 = new Generic { SettingName = "DS0", Value = "Default", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "DS0", config.DS0);
            config.WVL0 = new Generic { SettingName = "WVL0", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "WVL0", config.WVL0);
            config.LBS0 = new Generic { SettingName = "LBS0", Value = "256K", IncludeInOutput = false };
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
            // PAD0 again gets -1 here, the same integer default as in the 1_45 method.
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
            // ADFRules is emptied in this method too, before HKS and KPM are added.
            List<Generic> ADFRules = new List<Generic>();
            config.ADFRules = ADFRules;
            SetConfigValue(config.ConfigurationName, "ADFRules", config.ADFRules);
            // HKS is one of the two keys this method sets beyond the 1_45 list. It defaults to
            // true, matching the other true defaults such as UPAD and EA8D.
            config.HKS = new Generic { SettingName = "HKS", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "HKS", config.HKS);
            // KPM is stored as the string "2", not the integer 2. It serializes with quotes,
            // unlike PAD0's -1, and code reading it back gets text.
            config.KPM = new Generic { SettingName = "KPM", Value = "2", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "KPM", config.KPM);
            // Version is set last among the property changes, so the file written below is marked
            // with the current version even though this method is named for 1_44.
            config.Version = version;
            string updatedConfig = JsonConvert.SerializeObject(config);
            // The write overwrites the existing file for this configuration name in full, as in
            // the 1_45 method.
            File.WriteAllText(namedConfigDir + config.ConfigurationName + ".json", updatedConfig);
        }

        /// <summary>
        /// Resets the same twenty-three keys to the same values as UpdateVersion1_44 and then
        /// rewrites the file. Each method both changes the in-memory object and persists it, so a
        /// caller needs no separate save step.
        /// </summary>
        private static void UpdateVersion1_43(NamedConfiguration config)
        {
            config.DS0 = new Generic { SettingName = "DS0", Value = "Default", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "DS0", config.DS0);
            config.WVL0 = new Generic { SettingName = "WVL0", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "WVL0", config.WVL0);
            config.LBS0 = new Generic { SettingName = "LBS0", Value = "256K", IncludeInOutput = false };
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
            // The integer -1 for PAD0 sits among string and Boolean values, so the Value property
            // in this file receives three kinds of data.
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
            List<Generic> ADFRules = new List<Generic>();
            config.ADFRules = ADFRules;
            SetConfigValue(config.ConfigurationName, "ADFRules", config.ADFRules);
            // HKS true and KPM "2" are the only differences between this method's key set and
            // UpdateVersion1_45.
            config.HKS = new Generic { SettingName = "HKS", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "HKS", config.HKS);
            config.KPM = new Generic { SettingName = "KPM", Value = "2", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "KPM", config.KPM);
            // Stamping the version before serializing keeps the saved file consistent with the
            // defaults just applied.
            config.Version = version;
            string updatedConfig = JsonConvert.SerializeObject(config);
            File.WriteAllText(namedConfigDir + config.ConfigurationName + ".json", updatedConfig);
        }

        /// <summary>
        /// Resets the same twenty-three keys as UpdateVersion1_44 and UpdateVersion1_43 and
        /// rewrites the file. Running it twice assigns the same defaults both times: the second
        /// pass gives the reset keys the same values again, not new ones.
        /// </summary>
        private static void UpdateVersion1_42(NamedConfiguration config)
        {
            config.DS0 = new Generic { SettingName = "DS0", Value = "Default", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "DS0", config.DS0);
            config.WVL0 = new Generic { SettingName = "WVL0", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "WVL0", config.WVL0);
            config.LBS0 = new Generic { SettingName = "LBS0", Value = "256K", IncludeInOutput = false };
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
            // Every SetConfigValue call here passes the same configuration name, read from the
            // object each time, so all twenty-three values go under one name.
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
            List<Generic> ADFRules = new List<Generic>();
            config.ADFRules = ADFRules;
            SetConfigValue(config.ConfigurationName, "ADFRules", config.ADFRules);
            config.HKS = new Generic { SettingName = "HKS", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "HKS", config.HKS);
            // KPM keeps its string form "2" in this copy as well; the value is identical across
            // all five methods that set it.
            config.KPM = new Generic { SettingName = "KPM", Value = "2", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "KPM", config.KPM);
            config.Version = version;
            string updatedConfig = JsonConvert.SerializeObject(config);
            // If namedConfigDir does not exist, File.WriteAllText throws. By then the object has
            // already been changed and every SetConfigValue call has run.
            File.WriteAllText(namedConfigDir + config.ConfigurationName + ".json", updatedConfig);
        }

        /// <summary>
        /// Same body as UpdateVersion1_44, apart from the absence of a blank line before
        /// LaunchApps. It applies the twenty-three defaults, stamps the version and overwrites the
        /// named JSON file.
        /// </summary>
        private static void UpdateVersion1_41(NamedConfiguration config)
        {
            config.DS0 = new Generic { SettingName = "DS0", Value = "Default", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "DS0", config.DS0);
            config.WVL0 = new Generic { SettingName = "WVL0", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "WVL0", config.WVL0);
            config.LBS0 = new Generic { SettingName = "LBS0", Value = "256K", IncludeInOutput = false };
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
            // PAD0 is reset to -1, discarding any number the configuration held for it before this
            // call.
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
            // ADFRules becomes a new empty list, so earlier rules for this configuration are not
            // carried forward.
            List<Generic> ADFRules = new List<Generic>();
            config.ADFRules = ADFRules;
            SetConfigValue(config.ConfigurationName, "ADFRules", config.ADFRules);
            config.HKS = new Generic { SettingName = "HKS", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "HKS", config.HKS);
            config.KPM = new Generic { SettingName = "KPM", Value = "2", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "KPM", config.KPM);
            // The class-level version value, not a literal, is written here, so every method in
            // this file stamps the same current version.
            config.Version = version;
            string updatedConfig = JsonConvert.SerializeObject(config);
            File.WriteAllText(namedConfigDir + config.ConfigurationName + ".json", updatedConfig);
        }

        /// <summary>
        /// Same body as UpdateVersion1_41. It resets the twenty-three keys, including HKS and KPM,
        /// to the defaults shown, stamps the version and rewrites the file.
        /// </summary>
        private static void UpdateVersion1_40(NamedConfiguration config)
        {
            config.DS0 = new Generic { SettingName = "DS0", Value = "Default", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "DS0", config.DS0);
            config.WVL0 = new Generic { SettingName = "WVL0", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "WVL0", config.WVL0);
            config.LBS0 = new Generic { SettingName = "LBS0", Value = "256K", IncludeInOutput = false };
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
            // As in the other methods, -1 is the only integer default. All other scalar defaults
            // here are strings ("Default", "256K", "2") or Booleans.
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
            List<Generic> ADFRules = new List<Generic>();
            config.ADFRules = ADFRules;
            SetConfigValue(config.ConfigurationName, "ADFRules", config.ADFRules);
            // HKS gets true and, like every setting in this file, IncludeInOutput false.
            config.HKS = new Generic { SettingName = "HKS", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "HKS", config.HKS);
            config.KPM = new Generic { SettingName = "KPM", Value = "2", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "KPM", config.KPM);
            // The version is applied after all settings are reset, and the serialization that
            // follows captures both in one write.
            config.Version = version;
            string updatedConfig = JsonConvert.SerializeObject(config);
            // The file is named only from ConfigurationName plus ".json". Two configurations with
            // the same name write to the same file, and the later write wins.
            File.WriteAllText(namedConfigDir + config.ConfigurationName + ".json", updatedConfig);
        }
    }
}
