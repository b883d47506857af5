/*
 * Resets a named configuration's settings to fixed defaults, hands each new value to
 * SetConfigValue under the configuration's name, then stamps the class-level version and saves the
 * whole object as JSON. Two methods follow nearly the same steps. The 1_13 method also sets AC2
 * and recomputes each network's SaveOnly flag, while the 1_14 method only clears HiddenSsid on
 * networks. In both, each setting is assigned on the config object before its SetConfigValue call.
 * The file write comes last, after Version is set, so the saved JSON carries the new version
 * together with every reset value.
 */
using System.Collections.Generic;
using System;
using System.IO;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;

namespace SellaVio
{
    public static partial class Config
    {
        /// <summary>
        /// Replaces each listed setting rather than merging it: whatever the config held under
        /// these names is discarded for a fresh default object or empty list, so running it twice
        /// gives the same result. config must not be null, since its members are read at once; only
        /// Networks is checked for null.
        /// </summary>
        private static void UpdateVersion1_14(DataObjects.NamedConfiguration config)
        {
            // Each statement follows one pattern: build the default, store it on config, then pass
            // that same instance to SetConfigValue keyed by the configuration name and the
            // setting's key. The SettingName text matches the key string, so keep the two in step
            // when adding a setting.
            config.DS0 = new DataObjects.Generic { SettingName = "DS0", Value = "Default", IncludeInOutput = false }; SetConfigValue(config.ConfigurationName, "DS0", config.DS0);
            config.WVL0 = new DataObjects.Generic { SettingName = "WVL0", Value = false, IncludeInOutput = false }; SetConfigValue(config.ConfigurationName, "WVL0", config.WVL0);
            config.LBS0 = new DataObjects.Generic { SettingName = "LBS0", Value = "256K", IncludeInOutput = false }; SetConfigValue(config.ConfigurationName, "LBS0", config.LBS0);
            // The three app lists start empty, so any entries saved before are dropped, and the
            // new empty list is what SetConfigValue receives.
            List<DataObjects.Generic> Item26DSAPPS = new List<DataObjects.Generic>(); config.ClearAppsData = Item26DSAPPS; SetConfigValue(config.ConfigurationName, "ClearAppsData", config.ClearAppsData);
            List<DataObjects.Generic> Item49CCAPPS = new List<DataObjects.Generic>(); config.ClearAppsCache = Item49CCAPPS; SetConfigValue(config.ConfigurationName, "ClearAppsCache", config.ClearAppsCache);
            List<DataObjects.Generic> Item97LAUNCH = new List<DataObjects.Generic>(); config.LaunchApps = Item97LAUNCH; SetConfigValue(config.ConfigurationName, "LaunchApps", config.LaunchApps);
            // PAD0 is the only default here that is an integer; elsewhere Value holds a bool or a
            // string, so the JSON keeps each kind as written, for example true, "400" or -1.
            config.PAD0 = new DataObjects.Generic { SettingName = "PAD0", Value = -1, IncludeInOutput = false }; SetConfigValue(config.ConfigurationName, "PAD0", config.PAD0);
            config.TRML0 = new DataObjects.Generic { SettingName = "TRML0", Value = false, IncludeInOutput = false }; SetConfigValue(config.ConfigurationName, "TRML0", config.TRML0);
            config.TRME0 = new DataObjects.Generic { SettingName = "TRME0", Value = false, IncludeInOutput = false }; SetConfigValue(config.ConfigurationName, "TRME0", config.TRME0);
            // UPAD, UPED and UPE1D default to true, unlike most of the flags around them, which
            // default to false.
            config.UPAD = new DataObjects.Generic { SettingName = "UPAD", Value = true, IncludeInOutput = false }; SetConfigValue(config.ConfigurationName, "UPAD", config.UPAD);
            config.UPED = new DataObjects.Generic { SettingName = "UPED", Value = true, IncludeInOutput = false }; SetConfigValue(config.ConfigurationName, "UPED", config.UPED);
            config.UPE1D = new DataObjects.Generic { SettingName = "UPE1D", Value = true, IncludeInOutput = false }; SetConfigValue(config.ConfigurationName, "UPE1D", config.UPE1D);
            config.C39D = new DataObjects.Generic { SettingName = "C39D", Value = false, IncludeInOutput = false }; SetConfigValue(config.ConfigurationName, "C39D", config.C39D);
            config.MSID = new DataObjects.Generic { SettingName = "MSID", Value = false, IncludeInOutput = false }; SetConfigValue(config.ConfigurationName, "MSID", config.MSID);
            config.EA8D = new DataObjects.Generic { SettingName = "EA8D", Value = true, IncludeInOutput = false }; SetConfigValue(config.ConfigurationName, "EA8D", config.EA8D);
            config.EA13D = new DataObjects.Generic { SettingName = "EA13D", Value = true, IncludeInOutput = false }; SetConfigValue(config.ConfigurationName, "EA13D", config.EA13D);
            config.BIST = new DataObjects.Generic { SettingName = "BIST", Value = false, IncludeInOutput = false }; SetConfigValue(config.ConfigurationName, "BIST", config.BIST);
            config.UPEA = new DataObjects.Generic { SettingName = "UPEA", Value = false, IncludeInOutput = false }; SetConfigValue(config.ConfigurationName, "UPEA", config.UPEA);
            config.UE2A = new DataObjects.Generic { SettingName = "UE2A", Value = false, IncludeInOutput = false }; SetConfigValue(config.ConfigurationName, "UE2A", config.UE2A);
            config.TNRM = new DataObjects.Generic { SettingName = "TNRM", Value = false, IncludeInOutput = false }; SetConfigValue(config.ConfigurationName, "TNRM", config.TNRM);
            // ADFRules also starts as an empty list, so any rules stored before are removed.
            List<DataObjects.Generic> Item32EAAPPSLIST = new List<DataObjects.Generic>(); config.ADFRules = Item32EAAPPSLIST; SetConfigValue(config.ConfigurationName, "ADFRules", config.ADFRules);
            config.HKS = new DataObjects.Generic { SettingName = "HKS", Value = true, IncludeInOutput = false }; SetConfigValue(config.ConfigurationName, "HKS", config.HKS);
            // KPM, DBT, IL, SST and DST hold numbers as strings, so the serialized JSON writes
            // them quoted, as "400" rather than 400, and any reader must parse them.
            config.KPM = new DataObjects.Generic { SettingName = "KPM", Value = "2", IncludeInOutput = false }; SetConfigValue(config.ConfigurationName, "KPM", config.KPM);
            config.DBT = new DataObjects.Generic { SettingName = "DBT", Value = "400", IncludeInOutput = false }; SetConfigValue(config.ConfigurationName, "DBT", config.DBT);
            config.MC = new DataObjects.Generic { SettingName = "MC", Value = false, IncludeInOutput = false }; SetConfigValue(config.ConfigurationName, "MC", config.MC);
            config.DT = new DataObjects.Generic { SettingName = "DT", Value = false, IncludeInOutput = false }; SetConfigValue(config.ConfigurationName, "DT", config.DT);
            config.IL = new DataObjects.Generic { SettingName = "IL", Value = "10", IncludeInOutput = false }; SetConfigValue(config.ConfigurationName, "IL", config.IL);
            config.SST = new DataObjects.Generic { SettingName = "SST", Value = "600", IncludeInOutput = false }; SetConfigValue(config.ConfigurationName, "SST", config.SST);
            config.DST = new DataObjects.Generic { SettingName = "DST", Value = "200", IncludeInOutput = false }; SetConfigValue(config.ConfigurationName, "DST", config.DST);
            config.SKE = new DataObjects.Generic { SettingName = "SKE", Value = false, IncludeInOutput = false }; SetConfigValue(config.ConfigurationName, "SKE", config.SKE);
            // LED0 holds a six-character string and LED1 a bool; both go into Value exactly as
            // given.
            config.LED0 = new DataObjects.Generic { SettingName = "LED0", Value = "00003F", IncludeInOutput = false }; SetConfigValue(config.ConfigurationName, "LED0", config.LED0);
            config.LED1 = new DataObjects.Generic { SettingName = "LED1", Value = false, IncludeInOutput = false }; SetConfigValue(config.ConfigurationName, "LED1", config.LED1);
            // CPW and NPW store the result of Crypt.Encrypt rather than the plain text, and both
            // are built from the same input.
            config.CPW = new DataObjects.Generic { SettingName = "CPW", Value = Crypt.Encrypt("0000"), IncludeInOutput = false }; SetConfigValue(config.ConfigurationName, "CPW", config.CPW);
            config.NPW = new DataObjects.Generic { SettingName = "NPW", Value = Crypt.Encrypt("0000"), IncludeInOutput = false }; SetConfigValue(config.ConfigurationName, "NPW", config.NPW);
            // AVL0 takes its APK location from the class's Avalanche agent URL field, while every
            // enrollment id, password and server field starts empty.
            config.AVL0 = new DataObjects.AvalancheEnrollment { ApkType = "URL", ApkURL = avalancheAgentApkURL, ApkFileName = "", EnrollId = "", Password = "", Server = "", DeviceOwner = false, IncludeInOutput = false }; SetConfigValue(config.ConfigurationName, "AVL0", config.AVL0);
            // MDM0 also uses the URL type but starts with an empty URL, file name and app name,
            // and with both device flags off.
            config.MDM0 = new DataObjects.GenericMDMEnrollment { ApkType = "URL", ApkURL = "", ApkFileName = "", AppName = "", DeviceAdmin = false, DeviceOwner = false, IncludeInOutput = false }; SetConfigValue(config.ConfigurationName, "MDM0", config.MDM0);
            // AW0 uses URL for both its APK and its credentials; the APK URL comes from a class
            // field, while CredentialsURL starts empty.
            config.AW0 = new DataObjects.AirWatchEnrollment { ApkType = "URL", ApkFileName = "", ApkURL = airWatchAgentApkURL, CredentialsType = "URL", CredentialsURL = "", CredentialsFileName = "", IncludeInOutput = false }; SetConfigValue(config.ConfigurationName, "AW0", config.AW0);
            config.AL17 = new DataObjects.Generic { SettingName = "AL17", Value = true, IncludeInOutput = false }; SetConfigValue(config.ConfigurationName, "AL17", config.AL17);
            // EIP defaults to DHCP, with the address, subnet, gateway and both DNS fields left
            // empty.
            config.EIP = new DataObjects.EthernetIp { Type = DataObjects.EthernetIpType.DHCP, IpAddress = "", SubNet = "", Gateway = "", DNS1 = "", DNS2 = "", IncludeInOutput = false }; SetConfigValue(config.ConfigurationName, "EIP", config.EIP);
            // OTA is set to the IfNeeded update type with a Local file type and no file name or
            // URL.
            config.OTA = new DataObjects.OSUpdate { Type = DataObjects.OSUpdateType.IfNeeded, FileType = "Local", FileName = "", URL = "", IncludeInOutput = false }; SetConfigValue(config.ConfigurationName, "OTA", config.OTA);
            // BarcodeOption becomes a one-element list holding only Manual2, so any barcode types
            // stored earlier are removed.
            List<DataObjects.BarcodeType> types = new List<DataObjects.BarcodeType>();
            types.Add(DataObjects.BarcodeType.Manual2);
            config.BarcodeOption = types; SetConfigValue(config.ConfigurationName, "BarcodeOption", config.BarcodeOption);
            // Networks is the only member whose existing entries are kept. When it is null, the
            // loop and its SetConfigValue call are both skipped; an empty list is still passed to
            // SetConfigValue.
            if (config.Networks != null)
            {
                // Each existing network has HiddenSsid forced to false, and its other fields are
                // left as they were.
                foreach (var net in config.Networks)
                    net.HiddenSsid = false;
                SetConfigValue(config.ConfigurationName, "Networks", config.Networks);
            }
            // These four settings come after Networks here; order matters only in that each
            // SetConfigValue call sees the value assigned just before it.
            config.ET0 = new DataObjects.Generic { SettingName = "ET0", Value = "0", IncludeInOutput = false }; SetConfigValue(config.ConfigurationName, "ET0", config.ET0);
            config.CS = new DataObjects.Generic { SettingName = "CS", Value = false, IncludeInOutput = false }; SetConfigValue(config.ConfigurationName, "CS", config.CS);
            config.LF = new DataObjects.Generic { SettingName = "LF", Value = false, IncludeInOutput = false }; SetConfigValue(config.ConfigurationName, "LF", config.LF);
            config.AL16 = new DataObjects.Generic { SettingName = "AL16", Value = false, IncludeInOutput = false }; SetConfigValue(config.ConfigurationName, "AL16", config.AL16);
            // Version is set only after all settings are reset, so it is part of the object
            // serialized below.
            config.Version = version;
            // Serializes the whole config with Newtonsoft's default settings, including the fields
            // set above and any others the object already holds.
            var configJson = Newtonsoft.Json.JsonConvert.SerializeObject(config);
            // The path is plain concatenation, so namedConfigDir must end with a directory
            // separator: with "configs/" and a name of "Store" the file is "configs/Store.json".
            // WriteAllText replaces any existing file of that name.
            File.WriteAllText(namedConfigDir + config.ConfigurationName + ".json", configJson);
        }
        /// <summary>
        /// Makes the same resets as UpdateVersion1_14, adds AC2, and also recalculates SaveOnly on
        /// each network before writing to the same path.
        /// </summary>
        private static void UpdateVersion1_13(DataObjects.NamedConfiguration config)
        {
            // Same pattern as above: assign the default on config, then hand that instance to
            // SetConfigValue under the configuration name.
            config.DS0 = new DataObjects.Generic { SettingName = "DS0", Value = "Default", IncludeInOutput = false }; SetConfigValue(config.ConfigurationName, "DS0", config.DS0);
            config.WVL0 = new DataObjects.Generic { SettingName = "WVL0", Value = false, IncludeInOutput = false }; SetConfigValue(config.ConfigurationName, "WVL0", config.WVL0);
            config.LBS0 = new DataObjects.Generic { SettingName = "LBS0", Value = "256K", IncludeInOutput = false }; SetConfigValue(config.ConfigurationName, "LBS0", config.LBS0);
            // As in the other method, the three app lists are replaced with new empty lists,
            // dropping any stored entries.
            List<DataObjects.Generic> Item26DSAPPS = new List<DataObjects.Generic>(); config.ClearAppsData = Item26DSAPPS; SetConfigValue(config.ConfigurationName, "ClearAppsData", config.ClearAppsData);
            List<DataObjects.Generic> Item49CCAPPS = new List<DataObjects.Generic>(); config.ClearAppsCache = Item49CCAPPS; SetConfigValue(config.ConfigurationName, "ClearAppsCache", config.ClearAppsCache);
            List<DataObjects.Generic> Item97LAUNCH = new List<DataObjects.Generic>(); config.LaunchApps = Item97LAUNCH; SetConfigValue(config.ConfigurationName, "LaunchApps", config.LaunchApps);
            config.PAD0 = new DataObjects.Generic { SettingName = "PAD0", Value = -1, IncludeInOutput = false }; SetConfigValue(config.ConfigurationName, "PAD0", config.PAD0);
            config.TRML0 = new DataObjects.Generic { SettingName = "TRML0", Value = false, IncludeInOutput = false }; SetConfigValue(config.ConfigurationName, "TRML0", config.TRML0);
            config.TRME0 = new DataObjects.Generic { SettingName = "TRME0", Value = false, IncludeInOutput = false }; SetConfigValue(config.ConfigurationName, "TRME0", config.TRME0);
            config.UPAD = new DataObjects.Generic { SettingName = "UPAD", Value = true, IncludeInOutput = false }; SetConfigValue(config.ConfigurationName, "UPAD", config.UPAD);
            config.UPED = new DataObjects.Generic { SettingName = "UPED", Value = true, IncludeInOutput = false }; SetConfigValue(config.ConfigurationName, "UPED", config.UPED);
            config.UPE1D = new DataObjects.Generic { SettingName = "UPE1D", Value = true, IncludeInOutput = false }; SetConfigValue(config.ConfigurationName, "UPE1D", config.UPE1D);
            config.C39D = new DataObjects.Generic { SettingName = "C39D", Value = false, IncludeInOutput = false }; SetConfigValue(config.ConfigurationName, "C39D", config.C39D);
            config.MSID = new DataObjects.Generic { SettingName = "MSID", Value = false, IncludeInOutput = false }; SetConfigValue(config.ConfigurationName, "MSID", config.MSID);
            config.EA8D = new DataObjects.Generic { SettingName = "EA8D", Value = true, IncludeInOutput = false }; SetConfigValue(config.ConfigurationName, "EA8D", config.EA8D);
            config.EA13D = new DataObjects.Generic { SettingName = "EA13D", Value = true, IncludeInOutput = false }; SetConfigValue(config.ConfigurationName, "EA13D", config.EA13D);
            config.BIST = new DataObjects.Generic { SettingName = "BIST", Value = false, IncludeInOutput = false }; SetConfigValue(config.ConfigurationName, "BIST", config.BIST);
            config.UPEA = new DataObjects.Generic { SettingName = "UPEA", Value = false, IncludeInOutput = false }; SetConfigValue(config.ConfigurationName, "UPEA", config.UPEA);
            config.UE2A = new DataObjects.Generic { SettingName = "UE2A", Value = false, IncludeInOutput = false }; SetConfigValue(config.ConfigurationName, "UE2A", config.UE2A);
            config.TNRM = new DataObjects.Generic { SettingName = "TNRM", Value = false, IncludeInOutput = false }; SetConfigValue(config.ConfigurationName, "TNRM", config.TNRM);
            List<DataObjects.Generic> Item32EAAPPSLIST = new List<DataObjects.Generic>(); config.ADFRules = Item32EAAPPSLIST; SetConfigValue(config.ConfigurationName, "ADFRules", config.ADFRules);
            config.HKS = new DataObjects.Generic { SettingName = "HKS", Value = true, IncludeInOutput = false }; SetConfigValue(config.ConfigurationName, "HKS", config.HKS);
            config.KPM = new DataObjects.Generic { SettingName = "KPM", Value = "2", IncludeInOutput = false }; SetConfigValue(config.ConfigurationName, "KPM", config.KPM);
            config.DBT = new DataObjects.Generic { SettingName = "DBT", Value = "400", IncludeInOutput = false }; SetConfigValue(config.ConfigurationName, "DBT", config.DBT);
            config.MC = new DataObjects.Generic { SettingName = "MC", Value = false, IncludeInOutput = false }; SetConfigValue(config.ConfigurationName, "MC", config.MC);
            config.DT = new DataObjects.Generic { SettingName = "DT", Value = false, IncludeInOutput = false }; SetConfigValue(config.ConfigurationName, "DT", config.DT);
            config.IL = new DataObjects.Generic { SettingName = "IL", Value = "10", IncludeInOutput = false }; SetConfigValue(config.ConfigurationName, "IL", config.IL);
            config.SST = new DataObjects.Generic { SettingName = "SST", Value = "600", IncludeInOutput = false }; SetConfigValue(config.ConfigurationName, "SST", config.SST);
            config.DST = new DataObjects.Generic { SettingName = "DST", Value = "200", IncludeInOutput = false }; SetConfigValue(config.ConfigurationName, "DST", config.DST);
            config.SKE = new DataObjects.Generic { SettingName = "SKE", Value = false, IncludeInOutput = false }; SetConfigValue(config.ConfigurationName, "SKE", config.SKE);
            config.LED0 = new DataObjects.Generic { SettingName = "LED0", Value = "00003F", IncludeInOutput = false }; SetConfigValue(config.ConfigurationName, "LED0", config.LED0);
            config.LED1 = new DataObjects.Generic { SettingName = "LED1", Value = false, IncludeInOutput = false }; SetConfigValue(config.ConfigurationName, "LED1", config.LED1);
            // As in the other method, both codes store Crypt.Encrypt output built from the same
            // text.
            config.CPW = new DataObjects.Generic { SettingName = "CPW", Value = Crypt.Encrypt("0000"), IncludeInOutput = false }; SetConfigValue(config.ConfigurationName, "CPW", config.CPW);
            config.NPW = new DataObjects.Generic { SettingName = "NPW", Value = Crypt.Encrypt("0000"), IncludeInOutput = false }; SetConfigValue(config.ConfigurationName, "NPW", config.NPW);
            config.AVL0 = new DataObjects.AvalancheEnrollment { ApkType = "URL", ApkURL = avalancheAgentApkURL, ApkFileName = "", EnrollId = "", Password = "", Server = "", DeviceOwner = false, IncludeInOutput = false }; SetConfigValue(config.ConfigurationName, "AVL0", config.AVL0);
            config.MDM0 = new DataObjects.GenericMDMEnrollment { ApkType = "URL", ApkURL = "", ApkFileName = "", AppName = "", DeviceAdmin = false, DeviceOwner = false, IncludeInOutput = false }; SetConfigValue(config.ConfigurationName, "MDM0", config.MDM0);
            config.AW0 = new DataObjects.AirWatchEnrollment { ApkType = "URL", ApkFileName = "", ApkURL = airWatchAgentApkURL, CredentialsType = "URL", CredentialsURL = "", CredentialsFileName = "", IncludeInOutput = false }; SetConfigValue(config.ConfigurationName, "AW0", config.AW0);
            config.AL17 = new DataObjects.Generic { SettingName = "AL17", Value = true, IncludeInOutput = false }; SetConfigValue(config.ConfigurationName, "AL17", config.AL17);
            config.EIP = new DataObjects.EthernetIp { Type = DataObjects.EthernetIpType.DHCP, IpAddress = "", SubNet = "", Gateway = "", DNS1 = "", DNS2 = "", IncludeInOutput = false }; SetConfigValue(config.ConfigurationName, "EIP", config.EIP);
            config.OTA = new DataObjects.OSUpdate { Type = DataObjects.OSUpdateType.IfNeeded, FileType = "Local", FileName = "", URL = "", IncludeInOutput = false }; SetConfigValue(config.ConfigurationName, "OTA", config.OTA);
            // BarcodeOption is again reduced to a single Manual2 entry.
            List<DataObjects.BarcodeType> types = new List<DataObjects.BarcodeType>();
            types.Add(DataObjects.BarcodeType.Manual2);
            config.BarcodeOption = types; SetConfigValue(config.ConfigurationName, "BarcodeOption", config.BarcodeOption);
            config.ET0 = new DataObjects.Generic { SettingName = "ET0", Value = "0", IncludeInOutput = false }; SetConfigValue(config.ConfigurationName, "ET0", config.ET0);
            config.CS = new DataObjects.Generic { SettingName = "CS", Value = false, IncludeInOutput = false }; SetConfigValue(config.ConfigurationName, "CS", config.CS);
            config.LF = new DataObjects.Generic { SettingName = "LF", Value = false, IncludeInOutput = false }; SetConfigValue(config.ConfigurationName, "LF", config.LF);
            config.AL16 = new DataObjects.Generic { SettingName = "AL16", Value = false, IncludeInOutput = false }; SetConfigValue(config.ConfigurationName, "AL16", config.AL16);
            // AC2 is reset only in this method; UpdateVersion1_14 leaves whatever AC2 already
            // held.
            config.AC2 = new DataObjects.Generic { SettingName = "AC2", Value = true, IncludeInOutput = false }; SetConfigValue(config.ConfigurationName, "AC2", config.AC2);
            // Here Networks is handled after AC2, and only when the list is not null.
            if (config.Networks != null)
            {
                foreach (var net in config.Networks)
                {
                    // SaveOnly is true only for a network that is neither the configuration
                    // network nor persistent. IsConfigurationNetwork false with IsPersistent false
                    // gives true, while either flag being true gives false. Any SaveOnly value
                    // stored before is overwritten.
                    net.SaveOnly = !net.IsConfigurationNetwork && !net.IsPersistent;
                    net.HiddenSsid = false;
                }
                // SetConfigValue receives the same list that was just changed in place, after
                // every entry has been updated.
                SetConfigValue(config.ConfigurationName, "Networks", config.Networks);
            }
            // As in the other method, Version is stamped before serialization so that the file
            // records it.
            config.Version = version;
            var configJson = Newtonsoft.Json.JsonConvert.SerializeObject(config);
            // Writes to the same file as UpdateVersion1_14, here with namedConfigDir qualified by
            // the class name. The file is named after the configuration, so each named
            // configuration keeps a single JSON file, overwritten on each run.
            File.WriteAllText(Config.namedConfigDir + config.ConfigurationName + ".json", configJson);
        }
    }
}
