/*
 * Upgrades a stored named configuration by overwriting a fixed set of its settings with preset
 * values and saving the result. Each of the three methods takes a DataObjects.NamedConfiguration
 * and replaces one field at a time with a freshly built object or list. After each replacement it
 * passes the configuration name, the setting key and that same object to SetConfigValue. Existing
 * Wi-Fi entries keep their other data but have HiddenSsid cleared, and the object is then stamped
 * with the class-level version value, serialized with Newtonsoft.Json and written to a .json file
 * named after the configuration in namedConfigDir. UpdateVersion1_16 and UpdateVersion1_17 run
 * identical steps, while UpdateVersion1_15 also sets AL16.
 */
using Newtonsoft.Json;
using System;
using System.IO;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace SellaVio
{
    public static partial class Config
    {
        /// <summary>
        /// Resets every setting it touches to a fixed preset, so whatever the configuration held
        /// for those keys before the call is lost. Settings not named here, apart from the
        /// HiddenSsid flag inside Networks, keep what they had. config must be non-null, because
        /// the first assignment dereferences it and would throw a NullReferenceException. If
        /// SetConfigValue or the file write throws partway, the fields assigned so far stay changed
        /// on the in-memory object. Version, though, still holds its old value, because it is set
        /// only after the last SetConfigValue call.
        /// </summary>
        private static void UpdateVersion1_17(DataObjects.NamedConfiguration config)
        {
            // Each setting follows the same two steps. The new object is stored on config first,
            // then the same reference is read back from config and handed to SetConfigValue with
            // the configuration name and a key string equal to the field name and to SettingName.
            // Keep the key, the field and SettingName in step when adding a setting, since nothing
            // here checks that they agree.
            config.DS0 = new DataObjects.Generic() { SettingName = "DS0", Value = "Default", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "DS0", config.DS0);
            config.WVL0 = new DataObjects.Generic() { SettingName = "WVL0", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "WVL0", config.WVL0);
            config.LBS0 = new DataObjects.Generic() { SettingName = "LBS0", Value = "256K", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "LBS0", config.LBS0);
            // The local list and config.ClearAppsData are one instance, so SetConfigValue receives
            // the very list that is later serialized. The list starts empty, which discards any
            // entries the configuration held before. ClearAppsCache and LaunchApps below work the
            // same way.
            List<DataObjects.Generic> ClearAppsData = new List<DataObjects.Generic>();
            config.ClearAppsData = ClearAppsData;
            SetConfigValue(config.ConfigurationName, "ClearAppsData", config.ClearAppsData);
            List<DataObjects.Generic> ClearAppsCache = new List<DataObjects.Generic>();
            config.ClearAppsCache = ClearAppsCache;
            SetConfigValue(config.ConfigurationName, "ClearAppsCache", config.ClearAppsCache);
            List<DataObjects.Generic> LaunchApps = new List<DataObjects.Generic>();
            config.LaunchApps = LaunchApps;
            SetConfigValue(config.ConfigurationName, "LaunchApps", config.LaunchApps);
            // PAD0 is the only Generic in this method whose Value is an integer literal (-1). The
            // other Generic values are booleans or strings, so Value does not carry one fixed type
            // across settings.
            config.PAD0 = new DataObjects.Generic() { SettingName = "PAD0", Value = -1, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "PAD0", config.PAD0);
            config.TRML0 = new DataObjects.Generic() { SettingName = "TRML0", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "TRML0", config.TRML0);
            config.TRME0 = new DataObjects.Generic() { SettingName = "TRME0", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "TRME0", config.TRME0);
            // From UPAD to TNRM the values are boolean literals. UPAD, UPED, UPE1D, EA8D and EA13D
            // start true and the rest start false, fixed by these lines alone and not by anything
            // the configuration held before.
            config.UPAD = new DataObjects.Generic() { SettingName = "UPAD", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "UPAD", config.UPAD);
            config.UPED = new DataObjects.Generic() { SettingName = "UPED", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "UPED", config.UPED);
            config.UPE1D = new DataObjects.Generic() { SettingName = "UPE1D", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "UPE1D", config.UPE1D);
            config.C39D = new DataObjects.Generic() { SettingName = "C39D", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "C39D", config.C39D);
            config.MSID = new DataObjects.Generic() { SettingName = "MSID", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "MSID", config.MSID);
            config.EA8D = new DataObjects.Generic() { SettingName = "EA8D", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "EA8D", config.EA8D);
            config.EA13D = new DataObjects.Generic() { SettingName = "EA13D", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "EA13D", config.EA13D);
            config.BIST = new DataObjects.Generic() { SettingName = "BIST", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "BIST", config.BIST);
            config.UPEA = new DataObjects.Generic() { SettingName = "UPEA", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "UPEA", config.UPEA);
            config.UE2A = new DataObjects.Generic() { SettingName = "UE2A", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "UE2A", config.UE2A);
            config.TNRM = new DataObjects.Generic() { SettingName = "TNRM", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "TNRM", config.TNRM);
            // ADFRules is reset to a new empty list in the same way as the three app lists above,
            // dropping any earlier rules.
            List<DataObjects.Generic> ADFRules = new List<DataObjects.Generic>();
            config.ADFRules = ADFRules;
            SetConfigValue(config.ConfigurationName, "ADFRules", config.ADFRules);
            // HKS starts true. The settings after it up to DST mix booleans with numeric-looking
            // strings.
            config.HKS = new DataObjects.Generic() { SettingName = "HKS", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "HKS", config.HKS);
            // KPM, DBT, IL, SST, DST and later ET0 hold numeric-looking text as string literals,
            // for example "400" rather than 400, so any code that needs a number from them must
            // parse the string.
            config.KPM = new DataObjects.Generic() { SettingName = "KPM", Value = "2", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "KPM", config.KPM);
            config.DBT = new DataObjects.Generic() { SettingName = "DBT", Value = "400", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "DBT", config.DBT);
            config.MC = new DataObjects.Generic() { SettingName = "MC", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "MC", config.MC);
            config.DT = new DataObjects.Generic() { SettingName = "DT", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "DT", config.DT);
            config.IL = new DataObjects.Generic() { SettingName = "IL", Value = "10", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "IL", config.IL);
            config.SST = new DataObjects.Generic() { SettingName = "SST", Value = "600", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "SST", config.SST);
            config.DST = new DataObjects.Generic() { SettingName = "DST", Value = "200", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "DST", config.DST);
            config.SKE = new DataObjects.Generic() { SettingName = "SKE", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "SKE", config.SKE);
            config.LED0 = new DataObjects.Generic() { SettingName = "LED0", Value = "00003F", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "LED0", config.LED0);
            config.LED1 = new DataObjects.Generic() { SettingName = "LED1", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "LED1", config.LED1);
            // CPW and NPW each call Crypt.Encrypt separately on the same literal. The returned
            // value, not the literal, becomes Value and is what gets serialized at the end.
            config.CPW = new DataObjects.Generic() { SettingName = "CPW", Value = Crypt.Encrypt("0000"), IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "CPW", config.CPW);
            config.NPW = new DataObjects.Generic() { SettingName = "NPW", Value = Crypt.Encrypt("0000"), IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "NPW", config.NPW);
            // The three enrollment settings AVL0, MDM0 and AW0 all use ApkType "URL". AVL0 and AW0
            // copy their APK address from class-level fields, read at the moment of the call.
            // Every other text field set on the three objects, apart from AW0's CredentialsType,
            // starts as an empty string rather than null.
            config.AVL0 = new DataObjects.AvalancheEnrollment() { ApkType = "URL", ApkURL = avalancheAgentApkURL, ApkFileName = "", EnrollId = "", Password = "", Server = "", DeviceOwner = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "AVL0", config.AVL0);
            // MDM0 gets an empty ApkURL and AppName, so unlike AVL0 and AW0 it carries no address
            // after this step.
            config.MDM0 = new DataObjects.GenericMDMEnrollment() { ApkType = "URL", ApkURL = "", ApkFileName = "", AppName = "", DeviceAdmin = false, DeviceOwner = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "MDM0", config.MDM0);
            config.AW0 = new DataObjects.AirWatchEnrollment() { ApkType = "URL", ApkFileName = "", ApkURL = airWatchAgentApkURL, CredentialsType = "URL", CredentialsURL = "", CredentialsFileName = "", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "AW0", config.AW0);
            // AL17 is set to true here, and the other two methods set it to true as well.
            config.AL17 = new DataObjects.Generic() { SettingName = "AL17", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "AL17", config.AL17);
            // EIP is set to the DHCP type with the address, subnet, gateway and both DNS strings
            // empty.
            config.EIP = new DataObjects.EthernetIp() { Type = DataObjects.EthernetIpType.DHCP, IpAddress = "", SubNet = "", Gateway = "", DNS1 = "", DNS2 = "", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "EIP", config.EIP);
            // OTA starts with the IfNeeded type and FileType "Local" but with an empty FileName
            // and URL.
            config.OTA = new DataObjects.OSUpdate() { Type = DataObjects.OSUpdateType.IfNeeded, FileType = "Local", FileName = "", URL = "", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "OTA", config.OTA);
            // BarcodeOption becomes a one-element list holding BarcodeType.Manual2, which replaces
            // any earlier selection.
            List<DataObjects.BarcodeType> BarcodeOption = new List<DataObjects.BarcodeType>();
            BarcodeOption.Add(DataObjects.BarcodeType.Manual2);
            config.BarcodeOption = BarcodeOption;
            SetConfigValue(config.ConfigurationName, "BarcodeOption", config.BarcodeOption);
            // A null Networks is left as it is. Neither the loop nor its SetConfigValue call runs,
            // and the field is serialized in that state.
            if (config.Networks != null)
            {
                foreach (DataObjects.WIFI acwifi in config.Networks)
                {
                    // The flag is changed on the existing WIFI objects in place, so the edit
                    // reaches both the SetConfigValue call below and the JSON written at the end
                    // without building a new list. SSIDs and the other Wi-Fi fields are kept.
                    acwifi.HiddenSsid = false;
                }
                // This also runs for an empty list, in which case the list is passed on with no
                // entries changed.
                SetConfigValue(config.ConfigurationName, "Networks", config.Networks);
            }
            // ET0 gets the string "0", not the number zero.
            config.ET0 = new DataObjects.Generic() { SettingName = "ET0", Value = "0", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "ET0", config.ET0);
            // CS and LF close the list of settings in this method. Both are reset to false before
            // the version stamp.
            config.CS = new DataObjects.Generic() { SettingName = "CS", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "CS", config.CS);
            config.LF = new DataObjects.Generic() { SettingName = "LF", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "LF", config.LF);
            // Version is assigned after every setting, so the saved file records the new version
            // only together with the new settings. The value comes from the class-level version
            // field, so the configuration is stamped with whatever that holds, not with a number
            // tied to this method's name.
            config.Version = version;
            // JsonConvert.SerializeObject with no settings passed produces compact JSON of the
            // whole configuration, including fields this method did not change.
            string json = JsonConvert.SerializeObject(config);
            // The path is built by plain concatenation. A configuration named Store1 gives
            // namedConfigDir followed directly by Store1.json, so namedConfigDir needs a trailing
            // separator for the file to land inside that folder. File.WriteAllText creates the
            // file or replaces its whole contents, and throws if the folder does not exist.
            System.IO.File.WriteAllText(namedConfigDir + config.ConfigurationName + ".json", json);
        }
        /// <summary>
        /// Runs the same steps in the same order as UpdateVersion1_17, with the same preset values
        /// and the same final save, so a configuration passed through either method ends in the
        /// same state. A change to one of the two has to be copied to the other to keep that true.
        /// </summary>
        private static void UpdateVersion1_16(DataObjects.NamedConfiguration config)
        {
            // As in UpdateVersion1_17, each field is assigned before SetConfigValue reads it back
            // from config, so the call receives the new object. config must be non-null here too.
            config.DS0 = new DataObjects.Generic() { SettingName = "DS0", Value = "Default", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "DS0", config.DS0);
            config.WVL0 = new DataObjects.Generic() { SettingName = "WVL0", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "WVL0", config.WVL0);
            config.LBS0 = new DataObjects.Generic() { SettingName = "LBS0", Value = "256K", IncludeInOutput = false };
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
            // PAD0 again takes the integer -1, while its neighbours take booleans or strings.
            config.PAD0 = new DataObjects.Generic() { SettingName = "PAD0", Value = -1, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "PAD0", config.PAD0);
            config.TRML0 = new DataObjects.Generic() { SettingName = "TRML0", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "TRML0", config.TRML0);
            config.TRME0 = new DataObjects.Generic() { SettingName = "TRME0", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "TRME0", config.TRME0);
            config.UPAD = new DataObjects.Generic() { SettingName = "UPAD", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "UPAD", config.UPAD);
            config.UPED = new DataObjects.Generic() { SettingName = "UPED", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "UPED", config.UPED);
            config.UPE1D = new DataObjects.Generic() { SettingName = "UPE1D", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "UPE1D", config.UPE1D);
            config.C39D = new DataObjects.Generic() { SettingName = "C39D", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "C39D", config.C39D);
            config.MSID = new DataObjects.Generic() { SettingName = "MSID", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "MSID", config.MSID);
            config.EA8D = new DataObjects.Generic() { SettingName = "EA8D", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "EA8D", config.EA8D);
            config.EA13D = new DataObjects.Generic() { SettingName = "EA13D", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "EA13D", config.EA13D);
            config.BIST = new DataObjects.Generic() { SettingName = "BIST", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "BIST", config.BIST);
            config.UPEA = new DataObjects.Generic() { SettingName = "UPEA", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "UPEA", config.UPEA);
            config.UE2A = new DataObjects.Generic() { SettingName = "UE2A", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "UE2A", config.UE2A);
            config.TNRM = new DataObjects.Generic() { SettingName = "TNRM", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "TNRM", config.TNRM);
            List<DataObjects.Generic> ADFRules = new List<DataObjects.Generic>();
            config.ADFRules = ADFRules;
            SetConfigValue(config.ConfigurationName, "ADFRules", config.ADFRules);
            config.HKS = new DataObjects.Generic() { SettingName = "HKS", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "HKS", config.HKS);
            config.KPM = new DataObjects.Generic() { SettingName = "KPM", Value = "2", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "KPM", config.KPM);
            config.DBT = new DataObjects.Generic() { SettingName = "DBT", Value = "400", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "DBT", config.DBT);
            config.MC = new DataObjects.Generic() { SettingName = "MC", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "MC", config.MC);
            config.DT = new DataObjects.Generic() { SettingName = "DT", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "DT", config.DT);
            config.IL = new DataObjects.Generic() { SettingName = "IL", Value = "10", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "IL", config.IL);
            config.SST = new DataObjects.Generic() { SettingName = "SST", Value = "600", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "SST", config.SST);
            config.DST = new DataObjects.Generic() { SettingName = "DST", Value = "200", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "DST", config.DST);
            config.SKE = new DataObjects.Generic() { SettingName = "SKE", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "SKE", config.SKE);
            config.LED0 = new DataObjects.Generic() { SettingName = "LED0", Value = "00003F", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "LED0", config.LED0);
            config.LED1 = new DataObjects.Generic() { SettingName = "LED1", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "LED1", config.LED1);
            // CPW and NPW each get their own Crypt.Encrypt call on the literal, and no earlier
            // value of either is kept.
            config.CPW = new DataObjects.Generic() { SettingName = "CPW", Value = Crypt.Encrypt("0000"), IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "CPW", config.CPW);
            config.NPW = new DataObjects.Generic() { SettingName = "NPW", Value = Crypt.Encrypt("0000"), IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "NPW", config.NPW);
            config.AVL0 = new DataObjects.AvalancheEnrollment() { ApkType = "URL", ApkURL = avalancheAgentApkURL, ApkFileName = "", EnrollId = "", Password = "", Server = "", DeviceOwner = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "AVL0", config.AVL0);
            config.MDM0 = new DataObjects.GenericMDMEnrollment() { ApkType = "URL", ApkURL = "", ApkFileName = "", AppName = "", DeviceAdmin = false, DeviceOwner = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "MDM0", config.MDM0);
            config.AW0 = new DataObjects.AirWatchEnrollment() { ApkType = "URL", ApkFileName = "", ApkURL = airWatchAgentApkURL, CredentialsType = "URL", CredentialsURL = "", CredentialsFileName = "", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "AW0", config.AW0);
            config.AL17 = new DataObjects.Generic() { SettingName = "AL17", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "AL17", config.AL17);
            // EIP is reset to DHCP with empty address strings, the same as in UpdateVersion1_17.
            config.EIP = new DataObjects.EthernetIp() { Type = DataObjects.EthernetIpType.DHCP, IpAddress = "", SubNet = "", Gateway = "", DNS1 = "", DNS2 = "", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "EIP", config.EIP);
            config.OTA = new DataObjects.OSUpdate() { Type = DataObjects.OSUpdateType.IfNeeded, FileType = "Local", FileName = "", URL = "", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "OTA", config.OTA);
            List<DataObjects.BarcodeType> BarcodeOption = new List<DataObjects.BarcodeType>();
            BarcodeOption.Add(DataObjects.BarcodeType.Manual2);
            config.BarcodeOption = BarcodeOption;
            SetConfigValue(config.ConfigurationName, "BarcodeOption", config.BarcodeOption);
            // Existing Wi-Fi entries keep everything except HiddenSsid, which is cleared, and a
            // null Networks is skipped along with its SetConfigValue call.
            if (config.Networks != null)
            {
                foreach (DataObjects.WIFI acwifi in config.Networks)
                {
                    acwifi.HiddenSsid = false;
                }
                SetConfigValue(config.ConfigurationName, "Networks", config.Networks);
            }
            config.ET0 = new DataObjects.Generic() { SettingName = "ET0", Value = "0", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "ET0", config.ET0);
            config.CS = new DataObjects.Generic() { SettingName = "CS", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "CS", config.CS);
            config.LF = new DataObjects.Generic() { SettingName = "LF", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "LF", config.LF);
            // The stamp comes last, so an exception in any earlier call leaves Version at its old
            // value.
            config.Version = version;
            string json = JsonConvert.SerializeObject(config);
            // Writes to the same file name that UpdateVersion1_17 would use for this
            // configuration, replacing its contents.
            System.IO.File.WriteAllText(namedConfigDir + config.ConfigurationName + ".json", json);
        }
        /// <summary>
        /// Applies every preset that UpdateVersion1_17 applies and then one more, AL16 set to
        /// false, before saving. AL17 is still set to true earlier in this method, so a
        /// configuration upgraded here ends with both keys present.
        /// </summary>
        private static void UpdateVersion1_15(DataObjects.NamedConfiguration config)
        {
            // Uses the same assign-then-pass pattern as the other two methods, and config must be
            // non-null.
            config.DS0 = new DataObjects.Generic() { SettingName = "DS0", Value = "Default", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "DS0", config.DS0);
            config.WVL0 = new DataObjects.Generic() { SettingName = "WVL0", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "WVL0", config.WVL0);
            config.LBS0 = new DataObjects.Generic() { SettingName = "LBS0", Value = "256K", IncludeInOutput = false };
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
            config.PAD0 = new DataObjects.Generic() { SettingName = "PAD0", Value = -1, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "PAD0", config.PAD0);
            config.TRML0 = new DataObjects.Generic() { SettingName = "TRML0", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "TRML0", config.TRML0);
            config.TRME0 = new DataObjects.Generic() { SettingName = "TRME0", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "TRME0", config.TRME0);
            config.UPAD = new DataObjects.Generic() { SettingName = "UPAD", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "UPAD", config.UPAD);
            config.UPED = new DataObjects.Generic() { SettingName = "UPED", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "UPED", config.UPED);
            config.UPE1D = new DataObjects.Generic() { SettingName = "UPE1D", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "UPE1D", config.UPE1D);
            config.C39D = new DataObjects.Generic() { SettingName = "C39D", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "C39D", config.C39D);
            config.MSID = new DataObjects.Generic() { SettingName = "MSID", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "MSID", config.MSID);
            config.EA8D = new DataObjects.Generic() { SettingName = "EA8D", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "EA8D", config.EA8D);
            config.EA13D = new DataObjects.Generic() { SettingName = "EA13D", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "EA13D", config.EA13D);
            config.BIST = new DataObjects.Generic() { SettingName = "BIST", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "BIST", config.BIST);
            config.UPEA = new DataObjects.Generic() { SettingName = "UPEA", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "UPEA", config.UPEA);
            config.UE2A = new DataObjects.Generic() { SettingName = "UE2A", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "UE2A", config.UE2A);
            config.TNRM = new DataObjects.Generic() { SettingName = "TNRM", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "TNRM", config.TNRM);
            List<DataObjects.Generic> ADFRules = new List<DataObjects.Generic>();
            config.ADFRules = ADFRules;
            SetConfigValue(config.ConfigurationName, "ADFRules", config.ADFRules);
            config.HKS = new DataObjects.Generic() { SettingName = "HKS", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "HKS", config.HKS);
            config.KPM = new DataObjects.Generic() { SettingName = "KPM", Value = "2", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "KPM", config.KPM);
            config.DBT = new DataObjects.Generic() { SettingName = "DBT", Value = "400", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "DBT", config.DBT);
            config.MC = new DataObjects.Generic() { SettingName = "MC", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "MC", config.MC);
            config.DT = new DataObjects.Generic() { SettingName = "DT", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "DT", config.DT);
            config.IL = new DataObjects.Generic() { SettingName = "IL", Value = "10", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "IL", config.IL);
            config.SST = new DataObjects.Generic() { SettingName = "SST", Value = "600", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "SST", config.SST);
            config.DST = new DataObjects.Generic() { SettingName = "DST", Value = "200", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "DST", config.DST);
            config.SKE = new DataObjects.Generic() { SettingName = "SKE", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "SKE", config.SKE);
            config.LED0 = new DataObjects.Generic() { SettingName = "LED0", Value = "00003F", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "LED0", config.LED0);
            config.LED1 = new DataObjects.Generic() { SettingName = "LED1", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "LED1", config.LED1);
            config.CPW = new DataObjects.Generic() { SettingName = "CPW", Value = Crypt.Encrypt("0000"), IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "CPW", config.CPW);
            config.NPW = new DataObjects.Generic() { SettingName = "NPW", Value = Crypt.Encrypt("0000"), IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "NPW", config.NPW);
            // AVL0 and AW0 again take their APK address from the class-level fields at call time.
            config.AVL0 = new DataObjects.AvalancheEnrollment() { ApkType = "URL", ApkURL = avalancheAgentApkURL, ApkFileName = "", EnrollId = "", Password = "", Server = "", DeviceOwner = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "AVL0", config.AVL0);
            config.MDM0 = new DataObjects.GenericMDMEnrollment() { ApkType = "URL", ApkURL = "", ApkFileName = "", AppName = "", DeviceAdmin = false, DeviceOwner = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "MDM0", config.MDM0);
            config.AW0 = new DataObjects.AirWatchEnrollment() { ApkType = "URL", ApkFileName = "", ApkURL = airWatchAgentApkURL, CredentialsType = "URL", CredentialsURL = "", CredentialsFileName = "", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "AW0", config.AW0);
            config.AL17 = new DataObjects.Generic() { SettingName = "AL17", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "AL17", config.AL17);
            config.EIP = new DataObjects.EthernetIp() { Type = DataObjects.EthernetIpType.DHCP, IpAddress = "", SubNet = "", Gateway = "", DNS1 = "", DNS2 = "", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "EIP", config.EIP);
            config.OTA = new DataObjects.OSUpdate() { Type = DataObjects.OSUpdateType.IfNeeded, FileType = "Local", FileName = "", URL = "", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "OTA", config.OTA);
            List<DataObjects.BarcodeType> BarcodeOption = new List<DataObjects.BarcodeType>();
            BarcodeOption.Add(DataObjects.BarcodeType.Manual2);
            config.BarcodeOption = BarcodeOption;
            SetConfigValue(config.ConfigurationName, "BarcodeOption", config.BarcodeOption);
            // Performs the same in-place HiddenSsid reset as above and is likewise guarded against
            // a null Networks.
            if (config.Networks != null)
            {
                foreach (DataObjects.WIFI acwifi in config.Networks)
                {
                    acwifi.HiddenSsid = false;
                }
                SetConfigValue(config.ConfigurationName, "Networks", config.Networks);
            }
            config.ET0 = new DataObjects.Generic() { SettingName = "ET0", Value = "0", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "ET0", config.ET0);
            config.CS = new DataObjects.Generic() { SettingName = "CS", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "CS", config.CS);
            config.LF = new DataObjects.Generic() { SettingName = "LF", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "LF", config.LF);
            // AL16 is the one step this method has that the other two lack. It runs after LF and
            // before Version is stamped, so it is part of the saved JSON.
            config.AL16 = new DataObjects.Generic() { SettingName = "AL16", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "AL16", config.AL16);
            // Set after AL16, so the version stamp goes on a configuration that already holds
            // every preset from this method.
            config.Version = version;
            string json = JsonConvert.SerializeObject(config);
            // Uses the same path rule as the other methods: namedConfigDir, the configuration name
            // and .json are joined with no separator added, and any existing file is overwritten.
            System.IO.File.WriteAllText(namedConfigDir + config.ConfigurationName + ".json", json);
        }
    }
}
