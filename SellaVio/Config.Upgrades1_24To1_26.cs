/*
 * Brings a stored named configuration up to the current format by writing a fixed set of default
 * settings into it and saving it back as JSON. Each of the three methods follows the same path. It
 * builds a fresh default object for every setting key and assigns it to the matching property on
 * the configuration. It then passes the configuration name, the key and that same object to
 * SetConfigValue. Last, it stamps the class-level version onto the configuration and rewrites the
 * configuration's file under namedConfigDir. UpdateVersion1_25 and UpdateVersion1_26 apply the
 * same defaults, while UpdateVersion1_24 applies those plus AL17 and EIP. Whatever these keys held
 * before the call is replaced, not merged.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace SellaVio
{
    public static partial class Config
    {
        /// <summary>
        /// Resets the settings listed here to their defaults and saves the result. No existing
        /// value is read first, so a setting already changed under one of these keys comes back as
        /// the default after this runs. ConfigurationName has to be set, because it is both the key
        /// for every SetConfigValue call and the file name written at the end. There is no null
        /// check, so a null config fails on the first assignment with a NullReferenceException.
        /// </summary>
        private static void UpdateVersion1_26(DataObjects.NamedConfiguration config)
        {
            // Each Generic's SettingName repeats the key string passed to SetConfigValue on the
            // next line. When adding or renaming a setting, keep the property, the SettingName and
            // the key string in agreement, since nothing here checks that they match. Every object
            // built in this method has IncludeInOutput set to false.
            config.DS0 = new DataObjects.Generic { SettingName = "DS0", Value = "Default", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "DS0", config.DS0);
            config.WVL0 = new DataObjects.Generic { SettingName = "WVL0", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "WVL0", config.WVL0);
            config.LBS0 = new DataObjects.Generic { SettingName = "LBS0", Value = "256K", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "LBS0", config.LBS0);

            // Each list setting gets a new empty list rather than having its old one cleared, so
            // ClearAppsData, ClearAppsCache and LaunchApps end with zero entries whatever they
            // held before. The local variable only names the list, and the property and the
            // SetConfigValue argument refer to that one list instance.
            List<DataObjects.Generic> ClearAppsData = new List<DataObjects.Generic>();
            config.ClearAppsData = ClearAppsData;
            SetConfigValue(config.ConfigurationName, "ClearAppsData", config.ClearAppsData);
            List<DataObjects.Generic> ClearAppsCache = new List<DataObjects.Generic>();
            config.ClearAppsCache = ClearAppsCache;
            SetConfigValue(config.ConfigurationName, "ClearAppsCache", config.ClearAppsCache);
            List<DataObjects.Generic> LaunchApps = new List<DataObjects.Generic>();
            config.LaunchApps = LaunchApps;
            SetConfigValue(config.ConfigurationName, "LaunchApps", config.LaunchApps);

            // PAD0 is the only Generic default in this method given an integer, -1. Newtonsoft
            // writes Value according to its runtime type, so this becomes a JSON number, while
            // KPM's "2" or DBT's "400" become quoted strings and the bool defaults become true or
            // false.
            config.PAD0 = new DataObjects.Generic { SettingName = "PAD0", Value = -1, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "PAD0", config.PAD0);
            config.TRML0 = new DataObjects.Generic { SettingName = "TRML0", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "TRML0", config.TRML0);
            config.TRME0 = new DataObjects.Generic { SettingName = "TRME0", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "TRME0", config.TRME0);
            config.UPAD = new DataObjects.Generic { SettingName = "UPAD", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "UPAD", config.UPAD);
            config.UPED = new DataObjects.Generic { SettingName = "UPED", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "UPED", config.UPED);
            config.UPE1D = new DataObjects.Generic { SettingName = "UPE1D", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "UPE1D", config.UPE1D);
            config.C39D = new DataObjects.Generic { SettingName = "C39D", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "C39D", config.C39D);
            config.MSID = new DataObjects.Generic { SettingName = "MSID", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "MSID", config.MSID);
            config.EA8D = new DataObjects.Generic { SettingName = "EA8D", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "EA8D", config.EA8D);
            config.EA13D = new DataObjects.Generic { SettingName = "EA13D", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "EA13D", config.EA13D);
            config.BIST = new DataObjects.Generic { SettingName = "BIST", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "BIST", config.BIST);
            config.UPEA = new DataObjects.Generic { SettingName = "UPEA", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "UPEA", config.UPEA);
            config.UE2A = new DataObjects.Generic { SettingName = "UE2A", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "UE2A", config.UE2A);
            config.TNRM = new DataObjects.Generic { SettingName = "TNRM", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "TNRM", config.TNRM);

            // ADFRules is replaced the same way as the three lists above: a new empty list shared
            // by the property and the SetConfigValue call.
            List<DataObjects.Generic> ADFRules = new List<DataObjects.Generic>();
            config.ADFRules = ADFRules;
            SetConfigValue(config.ConfigurationName, "ADFRules", config.ADFRules);

            config.HKS = new DataObjects.Generic { SettingName = "HKS", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "HKS", config.HKS);
            // KPM, DBT, IL, SST and DST hold numeric-looking defaults as strings. A reader
            // expecting a number has to parse the text rather than unbox Value. Changing one of
            // these to an int here would also change its JSON token type in the saved file.
            config.KPM = new DataObjects.Generic { SettingName = "KPM", Value = "2", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "KPM", config.KPM);
            config.DBT = new DataObjects.Generic { SettingName = "DBT", Value = "400", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "DBT", config.DBT);
            config.MC = new DataObjects.Generic { SettingName = "MC", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "MC", config.MC);
            config.DT = new DataObjects.Generic { SettingName = "DT", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "DT", config.DT);
            config.IL = new DataObjects.Generic { SettingName = "IL", Value = "10", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "IL", config.IL);
            config.SST = new DataObjects.Generic { SettingName = "SST", Value = "600", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "SST", config.SST);
            config.DST = new DataObjects.Generic { SettingName = "DST", Value = "200", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "DST", config.DST);
            config.SKE = new DataObjects.Generic { SettingName = "SKE", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "SKE", config.SKE);
            config.LED0 = new DataObjects.Generic { SettingName = "LED0", Value = "00003F", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "LED0", config.LED0);
            config.LED1 = new DataObjects.Generic { SettingName = "LED1", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "LED1", config.LED1);
            // CPW and NPW are each stored as whatever Crypt.Encrypt returns for the literal, not
            // as the literal itself, so the serialized file carries that returned form. Encrypt is
            // called once per setting, and the two results are kept in separate objects.
            config.CPW = new DataObjects.Generic { SettingName = "CPW", Value = Crypt.Encrypt("0000"), IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "CPW", config.CPW);
            config.NPW = new DataObjects.Generic { SettingName = "NPW", Value = Crypt.Encrypt("0000"), IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "NPW", config.NPW);
            // AVL0 is an enrollment object rather than a Generic, so it has no SettingName and its
            // key appears only in the SetConfigValue argument. ApkType "URL" pairs with an ApkURL
            // taken from a class-level field, while the file name, id, password and server fields
            // start as empty strings.
            config.AVL0 = new DataObjects.AvalancheEnrollment { ApkType = "URL", ApkURL = avalancheAgentApkURL, ApkFileName = "", EnrollId = "", Password = "", Server = "", DeviceOwner = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "AVL0", config.AVL0);

            // MDM0 starts with ApkType "URL" but an empty ApkURL, unlike AVL0 and AW0, whose URLs
            // come from class fields. Both of MDM0's device flags start false.
            config.MDM0 = new DataObjects.GenericMDMEnrollment { ApkType = "URL", ApkURL = "", ApkFileName = "", AppName = "", DeviceAdmin = false, DeviceOwner = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "MDM0", config.MDM0);
            // AW0 sets two type fields, ApkType and CredentialsType, both to "URL". Its APK URL
            // comes from a class-level field, and the credentials URL and both file names start
            // empty.
            config.AW0 = new DataObjects.AirWatchEnrollment { ApkType = "URL", ApkFileName = "", ApkURL = airWatchAgentApkURL, CredentialsType = "URL", CredentialsURL = "", CredentialsFileName = "", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "AW0", config.AW0);

            // The version stamp is set before serializing so that the saved JSON carries it. If it
            // were moved after the serialization, the file would keep the old version while only
            // the in-memory object had the new one.
            config.Version = version;
            // Serializes the whole configuration with Newtonsoft's default settings, which give
            // unindented JSON and include every public property unless the type's attributes say
            // otherwise. Settings this method leaves alone are therefore written back as they
            // were.
            string json = Newtonsoft.Json.JsonConvert.SerializeObject(config);
            // The path is built by plain concatenation, so namedConfigDir must already end with a
            // directory separator. For a directory string ending in a slash and a name Store1, the
            // file is that directory followed by Store1.json. File.WriteAllText creates the file
            // or overwrites it in full, and throws if the directory is missing. Because the write
            // comes last, an exception earlier in the method leaves the old file on disk while the
            // in-memory object already holds some of the new defaults.
            File.WriteAllText(namedConfigDir + config.ConfigurationName + ".json", json);
        }

        /// <summary>
        /// Applies the same defaults, in the same order, as UpdateVersion1_26 and saves the
        /// configuration the same way. Changing one setting's default means editing each method
        /// that sets it, since the values are written out separately in each.
        /// </summary>
        private static void UpdateVersion1_25(DataObjects.NamedConfiguration config)
        {
            // As in UpdateVersion1_26, every setting object from here down is assigned to its
            // property before its SetConfigValue call, so the property and the call receive the
            // same instance.
            config.DS0 = new DataObjects.Generic { SettingName = "DS0", Value = "Default", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "DS0", config.DS0);
            config.WVL0 = new DataObjects.Generic { SettingName = "WVL0", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "WVL0", config.WVL0);
            config.LBS0 = new DataObjects.Generic { SettingName = "LBS0", Value = "256K", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "LBS0", config.LBS0);

            // New empty lists again, so any existing ClearAppsData, ClearAppsCache and LaunchApps
            // entries are dropped rather than kept.
            List<DataObjects.Generic> ClearAppsData = new List<DataObjects.Generic>();
            config.ClearAppsData = ClearAppsData;
            SetConfigValue(config.ConfigurationName, "ClearAppsData", config.ClearAppsData);
            List<DataObjects.Generic> ClearAppsCache = new List<DataObjects.Generic>();
            config.ClearAppsCache = ClearAppsCache;
            SetConfigValue(config.ConfigurationName, "ClearAppsCache", config.ClearAppsCache);
            List<DataObjects.Generic> LaunchApps = new List<DataObjects.Generic>();
            config.LaunchApps = LaunchApps;
            SetConfigValue(config.ConfigurationName, "LaunchApps", config.LaunchApps);

            config.PAD0 = new DataObjects.Generic { SettingName = "PAD0", Value = -1, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "PAD0", config.PAD0);
            config.TRML0 = new DataObjects.Generic { SettingName = "TRML0", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "TRML0", config.TRML0);
            config.TRME0 = new DataObjects.Generic { SettingName = "TRME0", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "TRME0", config.TRME0);
            config.UPAD = new DataObjects.Generic { SettingName = "UPAD", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "UPAD", config.UPAD);
            config.UPED = new DataObjects.Generic { SettingName = "UPED", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "UPED", config.UPED);
            config.UPE1D = new DataObjects.Generic { SettingName = "UPE1D", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "UPE1D", config.UPE1D);
            config.C39D = new DataObjects.Generic { SettingName = "C39D", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "C39D", config.C39D);
            config.MSID = new DataObjects.Generic { SettingName = "MSID", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "MSID", config.MSID);
            config.EA8D = new DataObjects.Generic { SettingName = "EA8D", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "EA8D", config.EA8D);
            config.EA13D = new DataObjects.Generic { SettingName = "EA13D", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "EA13D", config.EA13D);
            config.BIST = new DataObjects.Generic { SettingName = "BIST", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "BIST", config.BIST);
            config.UPEA = new DataObjects.Generic { SettingName = "UPEA", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "UPEA", config.UPEA);
            config.UE2A = new DataObjects.Generic { SettingName = "UE2A", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "UE2A", config.UE2A);
            config.TNRM = new DataObjects.Generic { SettingName = "TNRM", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "TNRM", config.TNRM);

            List<DataObjects.Generic> ADFRules = new List<DataObjects.Generic>();
            config.ADFRules = ADFRules;
            SetConfigValue(config.ConfigurationName, "ADFRules", config.ADFRules);

            config.HKS = new DataObjects.Generic { SettingName = "HKS", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "HKS", config.HKS);
            config.KPM = new DataObjects.Generic { SettingName = "KPM", Value = "2", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "KPM", config.KPM);
            config.DBT = new DataObjects.Generic { SettingName = "DBT", Value = "400", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "DBT", config.DBT);
            config.MC = new DataObjects.Generic { SettingName = "MC", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "MC", config.MC);
            config.DT = new DataObjects.Generic { SettingName = "DT", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "DT", config.DT);
            config.IL = new DataObjects.Generic { SettingName = "IL", Value = "10", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "IL", config.IL);
            config.SST = new DataObjects.Generic { SettingName = "SST", Value = "600", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "SST", config.SST);
            config.DST = new DataObjects.Generic { SettingName = "DST", Value = "200", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "DST", config.DST);
            config.SKE = new DataObjects.Generic { SettingName = "SKE", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "SKE", config.SKE);
            config.LED0 = new DataObjects.Generic { SettingName = "LED0", Value = "00003F", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "LED0", config.LED0);
            config.LED1 = new DataObjects.Generic { SettingName = "LED1", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "LED1", config.LED1);
            // The same literal goes through Crypt.Encrypt for both CPW and NPW, exactly as in
            // UpdateVersion1_26.
            config.CPW = new DataObjects.Generic { SettingName = "CPW", Value = Crypt.Encrypt("0000"), IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "CPW", config.CPW);
            config.NPW = new DataObjects.Generic { SettingName = "NPW", Value = Crypt.Encrypt("0000"), IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "NPW", config.NPW);
            config.AVL0 = new DataObjects.AvalancheEnrollment { ApkType = "URL", ApkURL = avalancheAgentApkURL, ApkFileName = "", EnrollId = "", Password = "", Server = "", DeviceOwner = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "AVL0", config.AVL0);

            config.MDM0 = new DataObjects.GenericMDMEnrollment { ApkType = "URL", ApkURL = "", ApkFileName = "", AppName = "", DeviceAdmin = false, DeviceOwner = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "MDM0", config.MDM0);
            config.AW0 = new DataObjects.AirWatchEnrollment { ApkType = "URL", ApkFileName = "", ApkURL = airWatchAgentApkURL, CredentialsType = "URL", CredentialsURL = "", CredentialsFileName = "", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "AW0", config.AW0);

            // Version comes from the class-level version field, not from a literal tied to this
            // method, so the configuration is stamped with whatever version the class currently
            // holds.
            config.Version = version;
            string json = Newtonsoft.Json.JsonConvert.SerializeObject(config);
            // Rewrites the same path the other methods use: namedConfigDir, then the configuration
            // name, then .json.
            File.WriteAllText(namedConfigDir + config.ConfigurationName + ".json", json);
        }

        /// <summary>
        /// Applies every default that UpdateVersion1_25 applies, in the same order, and then adds
        /// AL17 and the EIP network object, which the other two methods never touch. A
        /// configuration passed through this method therefore ends with those two settings reset as
        /// well.
        /// </summary>
        private static void UpdateVersion1_24(DataObjects.NamedConfiguration config)
        {
            config.DS0 = new DataObjects.Generic { SettingName = "DS0", Value = "Default", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "DS0", config.DS0);
            config.WVL0 = new DataObjects.Generic { SettingName = "WVL0", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "WVL0", config.WVL0);
            config.LBS0 = new DataObjects.Generic { SettingName = "LBS0", Value = "256K", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "LBS0", config.LBS0);

            List<DataObjects.Generic> ClearAppsData = new List<DataObjects.Generic>();
            config.ClearAppsData = ClearAppsData;
            SetConfigValue(config.ConfigurationName, "ClearAppsData", config.ClearAppsData);
            List<DataObjects.Generic> ClearAppsCache = new List<DataObjects.Generic>();
            config.ClearAppsCache = ClearAppsCache;
            SetConfigValue(config.ConfigurationName, "ClearAppsCache", config.ClearAppsCache);
            List<DataObjects.Generic> LaunchApps = new List<DataObjects.Generic>();
            config.LaunchApps = LaunchApps;
            SetConfigValue(config.ConfigurationName, "LaunchApps", config.LaunchApps);

            config.PAD0 = new DataObjects.Generic { SettingName = "PAD0", Value = -1, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "PAD0", config.PAD0);
            config.TRML0 = new DataObjects.Generic { SettingName = "TRML0", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "TRML0", config.TRML0);
            config.TRME0 = new DataObjects.Generic { SettingName = "TRME0", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "TRME0", config.TRME0);
            config.UPAD = new DataObjects.Generic { SettingName = "UPAD", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "UPAD", config.UPAD);
            config.UPED = new DataObjects.Generic { SettingName = "UPED", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "UPED", config.UPED);
            config.UPE1D = new DataObjects.Generic { SettingName = "UPE1D", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "UPE1D", config.UPE1D);
            config.C39D = new DataObjects.Generic { SettingName = "C39D", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "C39D", config.C39D);
            config.MSID = new DataObjects.Generic { SettingName = "MSID", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "MSID", config.MSID);
            config.EA8D = new DataObjects.Generic { SettingName = "EA8D", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "EA8D", config.EA8D);
            config.EA13D = new DataObjects.Generic { SettingName = "EA13D", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "EA13D", config.EA13D);
            config.BIST = new DataObjects.Generic { SettingName = "BIST", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "BIST", config.BIST);
            config.UPEA = new DataObjects.Generic { SettingName = "UPEA", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "UPEA", config.UPEA);
            config.UE2A = new DataObjects.Generic { SettingName = "UE2A", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "UE2A", config.UE2A);
            config.TNRM = new DataObjects.Generic { SettingName = "TNRM", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "TNRM", config.TNRM);

            // ADFRules is reset to a new empty list here too, discarding any rules the
            // configuration held.
            List<DataObjects.Generic> ADFRules = new List<DataObjects.Generic>();
            config.ADFRules = ADFRules;
            SetConfigValue(config.ConfigurationName, "ADFRules", config.ADFRules);

            config.HKS = new DataObjects.Generic { SettingName = "HKS", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "HKS", config.HKS);
            config.KPM = new DataObjects.Generic { SettingName = "KPM", Value = "2", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "KPM", config.KPM);
            config.DBT = new DataObjects.Generic { SettingName = "DBT", Value = "400", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "DBT", config.DBT);
            config.MC = new DataObjects.Generic { SettingName = "MC", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "MC", config.MC);
            config.DT = new DataObjects.Generic { SettingName = "DT", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "DT", config.DT);
            config.IL = new DataObjects.Generic { SettingName = "IL", Value = "10", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "IL", config.IL);
            config.SST = new DataObjects.Generic { SettingName = "SST", Value = "600", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "SST", config.SST);
            config.DST = new DataObjects.Generic { SettingName = "DST", Value = "200", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "DST", config.DST);
            config.SKE = new DataObjects.Generic { SettingName = "SKE", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "SKE", config.SKE);
            config.LED0 = new DataObjects.Generic { SettingName = "LED0", Value = "00003F", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "LED0", config.LED0);
            config.LED1 = new DataObjects.Generic { SettingName = "LED1", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "LED1", config.LED1);
            config.CPW = new DataObjects.Generic { SettingName = "CPW", Value = Crypt.Encrypt("0000"), IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "CPW", config.CPW);
            config.NPW = new DataObjects.Generic { SettingName = "NPW", Value = Crypt.Encrypt("0000"), IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "NPW", config.NPW);
            config.AVL0 = new DataObjects.AvalancheEnrollment { ApkType = "URL", ApkURL = avalancheAgentApkURL, ApkFileName = "", EnrollId = "", Password = "", Server = "", DeviceOwner = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "AVL0", config.AVL0);

            config.MDM0 = new DataObjects.GenericMDMEnrollment { ApkType = "URL", ApkURL = "", ApkFileName = "", AppName = "", DeviceAdmin = false, DeviceOwner = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "MDM0", config.MDM0);
            config.AW0 = new DataObjects.AirWatchEnrollment { ApkType = "URL", ApkFileName = "", ApkURL = airWatchAgentApkURL, CredentialsType = "URL", CredentialsURL = "", CredentialsFileName = "", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "AW0", config.AW0);
            // AL17 defaults to true and, like the other Generic objects, carries its key in
            // SettingName, which must match the SetConfigValue argument.
            config.AL17 = new DataObjects.Generic { SettingName = "AL17", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "AL17", config.AL17);
            // EIP is built from the EthernetIpType enum's DHCP member with every address string
            // empty. Newtonsoft writes an enum as its numeric value unless a converter is attached
            // by attribute, and this serialization call passes none.
            config.EIP = new DataObjects.EthernetIp { Type = DataObjects.EthernetIpType.DHCP, IpAddress = "", SubNet = "", Gateway = "", DNS1 = "", DNS2 = "", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "EIP", config.EIP);

            // Stamped after AL17 and EIP have been added, so the saved JSON carries the
            // class-level version together with every default applied above.
            config.Version = version;
            string json = Newtonsoft.Json.JsonConvert.SerializeObject(config);
            // Same write as in the other methods: the whole file at this path is replaced by the
            // serialized configuration.
            File.WriteAllText(namedConfigDir + config.ConfigurationName + ".json", json);
        }
    }
}
