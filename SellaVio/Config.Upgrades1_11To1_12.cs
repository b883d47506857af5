/*
 * Upgrades a stored NamedConfiguration in place. It gives a long run of settings fresh default
 * objects, then normalises the Wi-Fi network entries, sets the class-level version and writes the
 * whole object back as JSON. Each setting is built as an object, assigned to its property on
 * config, and handed to SetConfigValue under the configuration's name and a key string that
 * matches the property name. The Networks pass comes after every setting, and only then are
 * Version set and the file written under namedConfigDir, so the saved JSON reflects every change
 * made above it. UpdateVersion1_11 and UpdateVersion1_12 run the same sequence of steps with the
 * same values.
 */
using System;
using System.Collections.Generic;
using static SellaVio.DataObjects;
using Newtonsoft.Json;
using System.IO;

namespace SellaVio
{
    public static partial class Config
    {
        /// <summary>
        /// Applies the upgrade to one loaded configuration. config must be non-null with a usable
        /// ConfigurationName, because every SetConfigValue call and the output file name are built
        /// from it. Nothing here reads what a setting held before: each assignment replaces the
        /// existing object, so any value chosen earlier for these keys is lost and the listed
        /// default takes its place. For example, a config whose DBT was "250" leaves this method
        /// with DBT holding "400".
        /// </summary>
        private static void UpdateVersion1_12(NamedConfiguration config)
        {
            /// Anything that applies to a update will needs to go in the prev update function
            config.DS0 = new Generic
            {
                SettingName = "DS0",
                Value = "Default",
                IncludeInOutput = false
            };
            // The key string passed to SetConfigValue matches both the property name and
            // SettingName. Renaming a setting means changing all three together, or the stored key
            // and the object's own SettingName drift apart.
            SetConfigValue(config.ConfigurationName, "DS0", config.DS0);
            //Wavelink
            config.WVL0 = new Generic
            {
                SettingName = "WVL0",
                Value = false,
                IncludeInOutput = false
            };
            // The type of Value is fixed per setting by what is assigned here. WVL0 gets a bool,
            // while DS0 and LBS0 get strings, so code reading these keys back has to expect those
            // types.
            SetConfigValue(config.ConfigurationName, "WVL0", config.WVL0);
            //Keyboard Buffer Size
            config.LBS0 = new Generic
            {
                SettingName = "LBS0",
                Value = "256K",
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "LBS0", config.LBS0);
            // This is a new, empty list instance, so any ClearAppsData entries already in the
            // config are discarded, not merged. ClearAppsCache and LaunchApps below are reset the
            // same way.
            List<Generic> ClearAppsData = new List<Generic>();
            config.ClearAppsData = ClearAppsData;
            SetConfigValue(config.ConfigurationName, "ClearAppsData", config.ClearAppsData);

            List<Generic> ClearAppsCache = new List<Generic>();
            config.ClearAppsCache = ClearAppsCache;
            SetConfigValue(config.ConfigurationName, "ClearAppsCache", config.ClearAppsCache);

            List<Generic> LaunchApps = new List<Generic>();
            config.LaunchApps = LaunchApps;
            SetConfigValue(config.ConfigurationName, "LaunchApps", config.LaunchApps);

            // PAD0 is the only setting here whose default is a negative number, the int -1, rather
            // than a bool or a string.
            config.PAD0 = new Generic
            {
                SettingName = "PAD0",
                Value = -1,
                IncludeInOutput = false
            };
            // SetConfigValue is called right after each assignment with config.PAD0 itself, so the
            // property and the value sent under the key are the same newly built object.
            SetConfigValue(config.ConfigurationName, "PAD0", config.PAD0);
            config.TRML0 = new Generic
            {
                SettingName = "TRML0",
                Value = false,
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "TRML0", config.TRML0);
            // TRML0 and TRME0 are separate keys, each with its own object, and both start false.
            config.TRME0 = new Generic
            {
                SettingName = "TRME0",
                Value = false,
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "TRME0", config.TRME0);
            config.UPAD = new Generic
            {
                SettingName = "UPAD",
                Value = true,
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "UPAD", config.UPAD);
            config.UPED = new Generic
            {
                SettingName = "UPED",
                Value = true,
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "UPED", config.UPED);
            config.UPE1D = new Generic
            {
                SettingName = "UPE1D",
                Value = true,
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "UPE1D", config.UPE1D);
            config.C39D = new Generic
            {
                SettingName = "C39D",
                Value = false,
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "C39D", config.C39D);
            //MSI Disabled
            config.MSID = new Generic
            {
                SettingName = "MSID",
                Value = false,
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "MSID", config.MSID);
            //EA8 Disabled
            config.EA8D = new Generic
            {
                SettingName = "EA8D",
                Value = true,
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "EA8D", config.EA8D);
            config.EA13D = new Generic
            {
                SettingName = "EA13D",
                Value = true,
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "EA13D", config.EA13D);
            //Barcode Symbology Check
            config.BIST = new Generic
            {
                SettingName = "BIST",
                Value = false,
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "BIST", config.BIST);
            //Enable Australia Post
            config.UPEA = new Generic
            {
                SettingName = "UPEA",
                Value = false,
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "UPEA", config.UPEA);
            //Disable Authentic2D Auto
            config.UE2A = new Generic
            {
                SettingName = "UE2A",
                Value = false,
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "UE2A", config.UE2A);
            //Truncate Numeric
            config.TNRM = new Generic
            {
                SettingName = "TNRM",
                Value = false,
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "TNRM", config.TNRM);
            // ADFRules is reset to an empty list, so after this upgrade none of the old file's
            // rules remain until new ones are added.
            List<Generic> ADFRules = new List<Generic>();
            config.ADFRules = ADFRules;
            SetConfigValue(config.ConfigurationName, "ADFRules", config.ADFRules);

            config.HKS = new Generic
            {
                SettingName = "HKS",
                Value = true, //true = software. false = Hardware
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "HKS", config.HKS);
            // KPM keeps its mode as the string "2", not the int 2, so a comparison against this
            // key has to use the string form.
            config.KPM = new Generic
            {
                SettingName = "KPM",
                Value = "2", //0=Always On,1=Always Off,2=based on Scan
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "KPM", config.KPM);
            // DBT, IL, SST and DST all hold numbers as strings ("400", "10", "600", "200"), unlike
            // AL5 further down, which holds the int 100.
            config.DBT = new Generic
            {
                SettingName = "DBT",
                Value = "400",
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "DBT", config.DBT);
            config.MC = new Generic
            {
                SettingName = "MC",
                Value = false,
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "MC", config.MC);
            config.DT = new Generic
            {
                SettingName = "DT",
                Value = false, //false = DataWedge Intent, true = DataWedge Character Output
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "DT", config.DT);
            config.IL = new Generic
            {
                SettingName = "IL",
                Value = "10",
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "IL", config.IL);
            config.SST = new Generic
            {
                SettingName = "SST",
                Value = "600",
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "SST", config.SST);
            config.DST = new Generic
            {
                SettingName = "DST",
                Value = "200",
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "DST", config.DST);
            config.SKE = new Generic
            {
                SettingName = "SKE",
                Value = false,
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "SKE", config.SKE);
            config.LED0 = new Generic
            {
                SettingName = "LED0",
                Value = "00003F",
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "LED0", config.LED0);
            config.LED1 = new Generic
            {
                SettingName = "LED1",
                Value = false,
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "LED1", config.LED1);
            // CPW and NPW store whatever Crypt.Encrypt returns for the four-character default, not
            // the literal itself. A reader of these keys gets that returned form.
            config.CPW = new Generic
            {
                SettingName = "CPW",
                Value = Crypt.Encrypt("0000"),
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "CPW", config.CPW);
            config.NPW = new Generic
            {
                SettingName = "NPW",
                Value = Crypt.Encrypt("0000"),
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "NPW", config.NPW);
            // AVL0 takes its ApkURL from the class-level avalancheAgentApkURL with ApkType "URL".
            // EnrollId, Password and Server are left empty and DeviceOwner is false, so the object
            // carries no enrollment details after the upgrade.
            config.AVL0 = new AvalancheEnrollment
            {
                ApkType = "URL",
                ApkURL = avalancheAgentApkURL,
                ApkFileName = "",
                EnrollId = "",
                Password = "",
                Server = "",
                DeviceOwner = false,
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "AVL0", config.AVL0);
            // MDM0 has ApkType "URL" but an empty ApkURL, unlike AVL0 and AW0, which get
            // class-level URLs. DeviceAdmin and DeviceOwner both start false.
            config.MDM0 = new GenericMDMEnrollment
            {
                ApkType = "URL",
                ApkURL = "",
                ApkFileName = "",
                AppName = "",
                DeviceAdmin = false,
                DeviceOwner = false,
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "MDM0", config.MDM0);

            // AW0 has two source selectors, ApkType and CredentialsType, both set to "URL". Only
            // ApkURL is filled, from the class-level airWatchAgentApkURL; CredentialsURL and both
            // file names stay empty.
            config.AW0 = new AirWatchEnrollment
            {
                ApkType = "URL",
                ApkURL = airWatchAgentApkURL,
                ApkFileName = "",
                CredentialsType = "URL",
                CredentialsURL = "",
                CredentialsFileName = "",
                IncludeInOutput = false
            };

            SetConfigValue(config.ConfigurationName, "AW0", config.AW0);
            config.AL17 = new Generic
            {
                SettingName = "AL17",
                Value = true,
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "AL17", config.AL17);
            // EIP defaults to EthernetIpType.DHCP, and every static addressing field (IpAddress,
            // SubNet, Gateway, DNS1, DNS2) is an empty string.
            config.EIP = new EthernetIp
            {
                Type = EthernetIpType.DHCP,
                IpAddress = "",
                SubNet = "",
                Gateway = "",
                DNS1 = "",
                DNS2 = "",
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "EIP", config.EIP);
            // OTA starts as OSUpdateType.IfNeeded with FileType "Local", but FileName and URL are
            // empty.
            config.OTA = new OSUpdate
            {
                Type = OSUpdateType.IfNeeded,
                FileType = "Local",
                FileName = "",
                URL = "",
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "OTA", config.OTA);
            // BarcodeOption is replaced by a new list with exactly one entry, BarcodeType.Manual2.
            // Any options the config held before are dropped.
            List<BarcodeType> bcNull = new List<BarcodeType>();
            bcNull.Add(BarcodeType.Manual2);
            config.BarcodeOption = bcNull;
            SetConfigValue(config.ConfigurationName, "BarcodeOption", config.BarcodeOption);
            // ET0 holds the string "0", not an int.
            config.ET0 = new Generic
            {
                SettingName = "ET0",
                Value = "0",
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "ET0", config.ET0);
            config.CS = new Generic
            {
                SettingName = "CS",
                Value = false,
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "CS", config.CS);
            config.LF = new Generic
            {
                SettingName = "LF",
                Value = false,
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "LF", config.LF);
            config.AL16 = new Generic
            {
                SettingName = "AL16",
                Value = false,
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "AL16", config.AL16);
            config.AC2 = new Generic
            {
                SettingName = "AC2",
                Value = true,
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "AC2", config.AC2);
            // AL0 is the only setting in this method whose default is a web address string.
            config.AL0 = new Generic
            {
                SettingName = "AL0",
                Value = "https://www.scanvendor.example/scan-demo/android/",
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "AL0", config.AL0);
            config.AL1 = new Generic
            {
                SettingName = "AL1",
                Value = false,
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "AL1", config.AL1);
            // AL5 defaults to the int 100, not the string "100", so its type differs from the
            // string-valued numeric settings above.
            config.AL5 = new Generic
            {
                SettingName = "AL5",
                Value = 100,
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "AL5", config.AL5);
            config.AL6 = new Generic
            {
                SettingName = "AL6",
                Value = false,
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "AL6", config.AL6);
            config.AL7 = new Generic
            {
                SettingName = "AL7",
                Value = true,
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "AL7", config.AL7);
            config.AL8 = new Generic
            {
                SettingName = "AL8",
                Value = true,
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "AL8", config.AL8);
            config.AL9 = new Generic
            {
                SettingName = "AL9",
                Value = true,
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "AL9", config.AL9);
            // AL10 is a BrowserData object with four separate flags, History, Cookies, Cached and
            // FormData, all false, rather than a single Value.
            config.AL10 = new BrowserData
            {
                SettingName = "AL10",
                History = false,
                Cookies = false,
                Cached = false,
                FormData = false,
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "AL10", config.AL10);
            // AL11, like CPW and NPW, stores the Crypt.Encrypt result of its literal default
            // instead of the literal.
            config.AL11 = new Generic
            {
                SettingName = "AL11",
                Value = Crypt.Encrypt("valberio"),
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "AL11", config.AL11);
            config.AL12 = new Generic
            {
                SettingName = "AL12",
                Value = true,
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "AL12", config.AL12);
            config.AL13 = new Generic
            {
                SettingName = "AL13",
                Value = false,
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "AL13", config.AL13);
            // AL14 uses its own AppLyncCert type. Type is "URL", but Path, FileName and Password
            // are empty strings.
            config.AL14 = new AppLyncCert
            {
                SettingName = "AL14",
                Type = "URL",
                Path = "",
                FileName = "",
                Password = "",
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "AL14", config.AL14);
            config.AL15 = new Generic
            {
                SettingName = "AL15",
                Value = false,
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "AL15", config.AL15);
            /////// Config Update Section
            /// Fix the Configuration network settings so will work with the in android configuratrion
            /// Enables old config files to work if upgraded
            if (config.Networks != null)
            {
                // The network pass runs only when Networks is non-null. A config without a list
                // skips the loop, and SetConfigValue is not called for "Networks" at all.
                foreach (WIFI network in config.Networks)
                {
                    // SaveOnly becomes true only when the network is neither a configuration
                    // network nor persistent. IsConfigurationNetwork false and IsPersistent false
                    // gives true; either flag true gives false. The old SaveOnly value is
                    // overwritten in every case.
                    network.SaveOnly = (!network.IsConfigurationNetwork && !network.IsPersistent);
                    // HiddenSsid, DoNotValidate and DoNotProvide are forced to false for every
                    // entry, whatever they held before the upgrade.
                    network.HiddenSsid = false;
                    network.DoNotValidate = false;
                    network.DoNotProvide = false;
                    // Only PEAP, TLS and TTLS networks reach the password copy. Entries with any
                    // other EAP method keep CertPassword exactly as it was.
                    NetworkEapMethod eap = network.NetworkEapMethod;
                    if ((eap == NetworkEapMethod.PEAP) || (eap == NetworkEapMethod.TLS) || (eap == NetworkEapMethod.TTLS))
                    {
                        // A null or empty Password is not copied, so an existing CertPassword
                        // survives in that case. A TLS network with Password "abc" ends with
                        // CertPassword "abc", and Password itself is left unchanged.
                        if ((network.Password != null) && (network.Password != ""))
                        {
                            network.CertPassword = network.Password;
                        }
                    }
                }
                // Networks is sent once, after the loop, so all per-entry changes go through a
                // single SetConfigValue call on the same list object.
                SetConfigValue(config.ConfigurationName, "Networks", config.Networks);
            }
            // version is the class-level value, not derived from config. The file therefore
            // carries that value whichever upgrade method ran, because both methods assign the
            // same field.
            config.Version = version; // set the version at the end
            // Serialization happens only after Version is set, so the JSON includes the new
            // version and every setting assigned above. JsonConvert writes the full config object,
            // not just the keys changed here.
            string json = JsonConvert.SerializeObject(config);
            // The path is plain string concatenation, so namedConfigDir must already end with a
            // separator. With "configs/" and a name of "Store1", the file is
            // "configs/Store1.json". File.WriteAllText replaces any existing file of that name,
            // and I/O exceptions are not caught here.
            File.WriteAllText(namedConfigDir + config.ConfigurationName + ".json", json);

        }

        /// <summary>
        /// Runs the same steps as UpdateVersion1_12 with identical defaults, Networks handling and
        /// save. A config passed here is reset and rewritten just as it would be there, including
        /// being stamped with the class-level version. Changing a default in only one of the two
        /// methods leaves the other still writing the old value.
        /// </summary>
        private static void UpdateVersion1_11(NamedConfiguration config)
        {
            /// Anything that applies to a update will needs to go in the prev update function
            config.DS0 = new Generic
            {
                SettingName = "DS0",
                Value = "Default",
                IncludeInOutput = false
            };
            // As in UpdateVersion1_12, the key string, the property name and SettingName all have
            // to match for each setting.
            SetConfigValue(config.ConfigurationName, "DS0", config.DS0);
            //Wavelink
            config.WVL0 = new Generic
            {
                SettingName = "WVL0",
                Value = false,
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "WVL0", config.WVL0);
            //Keyboard Buffer Size
            config.LBS0 = new Generic
            {
                SettingName = "LBS0",
                Value = "256K",
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "LBS0", config.LBS0);
            // The new empty list replaces any existing ClearAppsData entries rather than adding to
            // them; ClearAppsCache and LaunchApps follow the same rule.
            List<Generic> ClearAppsData = new List<Generic>();
            config.ClearAppsData = ClearAppsData;
            SetConfigValue(config.ConfigurationName, "ClearAppsData", config.ClearAppsData);

            List<Generic> ClearAppsCache = new List<Generic>();
            config.ClearAppsCache = ClearAppsCache;
            SetConfigValue(config.ConfigurationName, "ClearAppsCache", config.ClearAppsCache);

            List<Generic> LaunchApps = new List<Generic>();
            config.LaunchApps = LaunchApps;
            SetConfigValue(config.ConfigurationName, "LaunchApps", config.LaunchApps);

            // PAD0 is set to the int -1; every other value in this method is a bool, a string, the
            // int 100, or a structured object.
            config.PAD0 = new Generic
            {
                SettingName = "PAD0",
                Value = -1,
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "PAD0", config.PAD0);
            config.TRML0 = new Generic
            {
                SettingName = "TRML0",
                Value = false,
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "TRML0", config.TRML0);
            config.TRME0 = new Generic
            {
                SettingName = "TRME0",
                Value = false,
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "TRME0", config.TRME0);
            config.UPAD = new Generic
            {
                SettingName = "UPAD",
                Value = true,
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "UPAD", config.UPAD);
            config.UPED = new Generic
            {
                SettingName = "UPED",
                Value = true,
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "UPED", config.UPED);
            config.UPE1D = new Generic
            {
                SettingName = "UPE1D",
                Value = true,
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "UPE1D", config.UPE1D);
            config.C39D = new Generic
            {
                SettingName = "C39D",
                Value = false,
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "C39D", config.C39D);
            //MSI Disabled
            config.MSID = new Generic
            {
                SettingName = "MSID",
                Value = false,
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "MSID", config.MSID);
            //EA8 Disabled
            config.EA8D = new Generic
            {
                SettingName = "EA8D",
                Value = true,
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "EA8D", config.EA8D);
            config.EA13D = new Generic
            {
                SettingName = "EA13D",
                Value = true,
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "EA13D", config.EA13D);
            //Barcode Symbology Check
            config.BIST = new Generic
            {
                SettingName = "BIST",
                Value = false,
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "BIST", config.BIST);
            //Enable Australia Post
            config.UPEA = new Generic
            {
                SettingName = "UPEA",
                Value = false,
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "UPEA", config.UPEA);
            //Disable Authentic2D Auto
            config.UE2A = new Generic
            {
                SettingName = "UE2A",
                Value = false,
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "UE2A", config.UE2A);
            //Truncate Numeric
            config.TNRM = new Generic
            {
                SettingName = "TNRM",
                Value = false,
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "TNRM", config.TNRM);
            // ADFRules loses any existing rules here, because a fresh empty list is assigned.
            List<Generic> ADFRules = new List<Generic>();
            config.ADFRules = ADFRules;
            SetConfigValue(config.ConfigurationName, "ADFRules", config.ADFRules);

            config.HKS = new Generic
            {
                SettingName = "HKS",
                Value = true, //true = software. false = Hardware
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "HKS", config.HKS);
            // The KPM mode is stored as a string, so code that treats it as a number needs to
            // parse it first.
            config.KPM = new Generic
            {
                SettingName = "KPM",
                Value = "2", //0=Always On,1=Always Off,2=based on Scan
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "KPM", config.KPM);
            // The numeric-looking settings DBT, IL, SST and DST are strings here, matching
            // UpdateVersion1_12.
            config.DBT = new Generic
            {
                SettingName = "DBT",
                Value = "400",
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "DBT", config.DBT);
            config.MC = new Generic
            {
                SettingName = "MC",
                Value = false,
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "MC", config.MC);
            config.DT = new Generic
            {
                SettingName = "DT",
                Value = false, //false = DataWedge Intent, true = DataWedge Character Output
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "DT", config.DT);
            config.IL = new Generic
            {
                SettingName = "IL",
                Value = "10",
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "IL", config.IL);
            config.SST = new Generic
            {
                SettingName = "SST",
                Value = "600",
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "SST", config.SST);
            config.DST = new Generic
            {
                SettingName = "DST",
                Value = "200",
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "DST", config.DST);
            config.SKE = new Generic
            {
                SettingName = "SKE",
                Value = false,
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "SKE", config.SKE);
            config.LED0 = new Generic
            {
                SettingName = "LED0",
                Value = "00003F",
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "LED0", config.LED0);
            config.LED1 = new Generic
            {
                SettingName = "LED1",
                Value = false,
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "LED1", config.LED1);
            // CPW and NPW are passed through Crypt.Encrypt before being stored, so the saved Value
            // is that method's output.
            config.CPW = new Generic
            {
                SettingName = "CPW",
                Value = Crypt.Encrypt("0000"),
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "CPW", config.CPW);
            config.NPW = new Generic
            {
                SettingName = "NPW",
                Value = Crypt.Encrypt("0000"),
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "NPW", config.NPW);
            // AVL0 has no EnrollId, Password or Server after this step; only ApkURL is filled,
            // from avalancheAgentApkURL.
            config.AVL0 = new AvalancheEnrollment
            {
                ApkType = "URL",
                ApkURL = avalancheAgentApkURL,
                ApkFileName = "",
                EnrollId = "",
                Password = "",
                Server = "",
                DeviceOwner = false,
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "AVL0", config.AVL0);
            config.MDM0 = new GenericMDMEnrollment
            {
                ApkType = "URL",
                ApkURL = "",
                ApkFileName = "",
                AppName = "",
                DeviceAdmin = false,
                DeviceOwner = false,
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "MDM0", config.MDM0);

            // AW0 fills only ApkURL, from airWatchAgentApkURL; the credential fields stay empty
            // even though CredentialsType is "URL".
            config.AW0 = new AirWatchEnrollment
            {
                ApkType = "URL",
                ApkURL = airWatchAgentApkURL,
                ApkFileName = "",
                CredentialsType = "URL",
                CredentialsURL = "",
                CredentialsFileName = "",
                IncludeInOutput = false
            };

            SetConfigValue(config.ConfigurationName, "AW0", config.AW0);
            config.AL17 = new Generic
            {
                SettingName = "AL17",
                Value = true,
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "AL17", config.AL17);
            config.EIP = new EthernetIp
            {
                Type = EthernetIpType.DHCP,
                IpAddress = "",
                SubNet = "",
                Gateway = "",
                DNS1 = "",
                DNS2 = "",
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "EIP", config.EIP);
            config.OTA = new OSUpdate
            {
                Type = OSUpdateType.IfNeeded,
                FileType = "Local",
                FileName = "",
                URL = "",
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "OTA", config.OTA);
            // The barcode options end as a single-entry list holding BarcodeType.Manual2,
            // discarding earlier entries.
            List<BarcodeType> bcNull = new List<BarcodeType>();
            bcNull.Add(BarcodeType.Manual2);
            config.BarcodeOption = bcNull;
            SetConfigValue(config.ConfigurationName, "BarcodeOption", config.BarcodeOption);
            config.ET0 = new Generic
            {
                SettingName = "ET0",
                Value = "0",
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "ET0", config.ET0);
            config.CS = new Generic
            {
                SettingName = "CS",
                Value = false,
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "CS", config.CS);
            config.LF = new Generic
            {
                SettingName = "LF",
                Value = false,
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "LF", config.LF);
            config.AL16 = new Generic
            {
                SettingName = "AL16",
                Value = false,
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "AL16", config.AL16);
            config.AC2 = new Generic
            {
                SettingName = "AC2",
                Value = true,
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "AC2", config.AC2);
            config.AL0 = new Generic
            {
                SettingName = "AL0",
                Value = "https://www.scanvendor.example/scan-demo/android/",
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "AL0", config.AL0);
            config.AL1 = new Generic
            {
                SettingName = "AL1",
                Value = false,
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "AL1", config.AL1);
            // AL5 is an int default, unlike the string numbers used for DBT and the settings after
            // it.
            config.AL5 = new Generic
            {
                SettingName = "AL5",
                Value = 100,
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "AL5", config.AL5);
            config.AL6 = new Generic
            {
                SettingName = "AL6",
                Value = false,
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "AL6", config.AL6);
            config.AL7 = new Generic
            {
                SettingName = "AL7",
                Value = true,
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "AL7", config.AL7);
            config.AL8 = new Generic
            {
                SettingName = "AL8",
                Value = true,
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "AL8", config.AL8);
            config.AL9 = new Generic
            {
                SettingName = "AL9",
                Value = true,
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "AL9", config.AL9);
            // AL10 carries four browser flags instead of a Value, and all start false.
            config.AL10 = new BrowserData
            {
                SettingName = "AL10",
                History = false,
                Cookies = false,
                Cached = false,
                FormData = false,
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "AL10", config.AL10);
            // AL11 stores the encrypted form of its default literal, like CPW and NPW.
            config.AL11 = new Generic
            {
                SettingName = "AL11",
                Value = Crypt.Encrypt("valberio"),
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "AL11", config.AL11);
            config.AL12 = new Generic
            {
                SettingName = "AL12",
                Value = true,
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "AL12", config.AL12);
            config.AL13 = new Generic
            {
                SettingName = "AL13",
                Value = false,
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "AL13", config.AL13);
            config.AL14 = new AppLyncCert
            {
                SettingName = "AL14",
                Type = "URL",
                Path = "",
                FileName = "",
                Password = "",
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "AL14", config.AL14);
            config.AL15 = new Generic
            {
                SettingName = "AL15",
                Value = false,
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "AL15", config.AL15);
            /////// Config Update Section
            /// Fix the Configuration network settings so will work with the in android configuratrion
            /// Enables old config files to work if upgraded
            if (config.Networks != null)
            {
                // Skipped when Networks is null; in that case no "Networks" key is sent to
                // SetConfigValue.
                foreach (WIFI network in config.Networks)
                {
                    // SaveOnly is true only for a network that is neither IsConfigurationNetwork
                    // nor IsPersistent; otherwise it is false.
                    network.SaveOnly = (!network.IsConfigurationNetwork && !network.IsPersistent);
                    network.HiddenSsid = false;
                    network.DoNotValidate = false;
                    network.DoNotProvide = false;
                    // The EAP method decides whether CertPassword is touched; only PEAP, TLS and
                    // TTLS qualify.
                    NetworkEapMethod eap = network.NetworkEapMethod;
                    if ((eap == NetworkEapMethod.PEAP) || (eap == NetworkEapMethod.TLS) || (eap == NetworkEapMethod.TTLS))
                    {
                        // CertPassword takes Password only when Password is non-empty, so an empty
                        // Password never wipes an existing CertPassword.
                        if ((network.Password != null) && (network.Password != ""))
                        {
                            network.CertPassword = network.Password;
                        }
                    }
                }
                // The network list is stored once, after every entry has been adjusted.
                SetConfigValue(config.ConfigurationName, "Networks", config.Networks);
            }
            // Setting Version before serialization means the written file reports the class-level
            // version, the same value UpdateVersion1_12 writes.
            config.Version = version; // set the version at the end
            string json = JsonConvert.SerializeObject(config);
            // The JSON goes to namedConfigDir plus the configuration name plus ".json",
            // overwriting any existing file; a failure to write propagates to the caller.
            File.WriteAllText(namedConfigDir + config.ConfigurationName + ".json", json);
        }
    }
}
