/*
 * Upgrades one named configuration to the 1.6 layout in a single pass of UpdateVersion1_6. Most
 * settings are assigned fresh default objects or empty lists, replacing whatever the configuration
 * held. Each value is both set on the in-memory config and handed to SetConfigValue under the
 * configuration's name and the same key. Existing secrets in networks, paired devices and LCK1 are
 * encrypted in place with Crypt.Encrypt, and the Downloads entries are adjusted. The version is
 * stamped last, and the whole object is serialized with Json.NET into its file, so the file shows
 * every change made above.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using static SellaVio.DataObjects;

namespace SellaVio
{
    public static partial class Config
    {
        /// <summary>
        /// Settings are set by plain assignment and never merged, so any earlier value of the same
        /// key is dropped. Every object setting created here starts with IncludeInOutput set to
        /// false. Value is typed as object, so its runtime type follows the literal: PAD0 and AL5
        /// hold ints (-1, 100), while KPM, DBT, IL, SST and DST hold strings ("2", "400" and so
        /// on). Code that reads them back must cast to the matching type. Existing Password,
        /// DevicePIN and LCK1 values are expected as plaintext, and each non-empty one is encrypted
        /// once per call.
        /// </summary>
        private static void UpdateVersion1_6(DataObjects.NamedConfiguration config)
        {
            // Each setting follows the same two steps: assign the default to the config property,
            // then pass that same object to SetConfigValue. The later JSON write and
            // SetConfigValue therefore see one shared instance.
            config.DS0 = new DataObjects.Generic() { SettingName = "DS0", Value = "Default", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "DS0", config.DS0);

            config.WVL0 = new DataObjects.Generic() { SettingName = "WVL0", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "WVL0", config.WVL0);

            config.LBS0 = new DataObjects.Generic() { SettingName = "LBS0", Value = "256K", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "LBS0", config.LBS0);

            // The list settings ClearAppsData, ClearAppsCache, LaunchApps and ADFRules start as
            // new empty lists, which drops any entries the configuration had before.
            var clearAppsData = new List<DataObjects.Generic>();
            config.ClearAppsData = clearAppsData;
            SetConfigValue(config.ConfigurationName, "ClearAppsData", config.ClearAppsData);

            var clearAppsCache = new List<DataObjects.Generic>();
            config.ClearAppsCache = clearAppsCache;
            SetConfigValue(config.ConfigurationName, "ClearAppsCache", config.ClearAppsCache);

            var launchApps = new List<DataObjects.Generic>();
            config.LaunchApps = launchApps;
            SetConfigValue(config.ConfigurationName, "LaunchApps", config.LaunchApps);

            // PAD0 is the one Generic default here with a negative int value (-1). A reader that
            // expects a string or a bool will fail on its cast.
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

            var ADFRules = new List<DataObjects.Generic>();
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

            // CPW and NPW hold the result of Crypt.Encrypt, not the literal. Any code that
            // compares against the default must decrypt the value first or encrypt its input the
            // same way.
            config.CPW = new DataObjects.Generic() { SettingName = "CPW", Value = Crypt.Encrypt("0000"), IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "CPW", config.CPW);

            config.NPW = new DataObjects.Generic() { SettingName = "NPW", Value = Crypt.Encrypt("0000"), IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "NPW", config.NPW);

            // Unlike MDM0, which gets an empty ApkURL, this enrollment takes its URL from the
            // class-level avalancheAgentApkURL field. Its credential fields start empty and
            // DeviceOwner starts false.
            config.AVL0 = new DataObjects.AvalancheEnrollment()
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

            config.MDM0 = new DataObjects.GenericMDMEnrollment()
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

            // The agent URL comes from the class-level airWatchAgentApkURL field. CredentialsType
            // is "URL", but CredentialsURL is empty, so no credential source is set yet.
            config.AW0 = new DataObjects.AirWatchEnrollment()
            {
                ApkType = "URL",
                ApkFileName = "",
                ApkURL = airWatchAgentApkURL,
                CredentialsType = "URL",
                CredentialsURL = "",
                CredentialsFileName = "",
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "AW0", config.AW0);

            config.AL17 = new DataObjects.Generic() { SettingName = "AL17", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "AL17", config.AL17);

            // Ethernet starts in DHCP mode, so the static address fields are left as empty
            // strings.
            config.EIP = new DataObjects.EthernetIp()
            {
                Type = DataObjects.EthernetIpType.DHCP,
                IpAddress = "",
                SubNet = "",
                Gateway = "",
                DNS1 = "",
                DNS2 = "",
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "EIP", config.EIP);

            // The OS update default uses the IfNeeded type with a "Local" file type, and no file
            // name or URL is set.
            config.OTA = new DataObjects.OSUpdate()
            {
                Type = DataObjects.OSUpdateType.IfNeeded,
                FileType = "Local",
                FileName = "",
                URL = "",
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "OTA", config.OTA);

            // The barcode option list starts with exactly one entry, Manual2, rather than being
            // empty like the other list settings.
            var BarcodeOption = new List<DataObjects.BarcodeType>();
            BarcodeOption.Add(DataObjects.BarcodeType.Manual2);
            config.BarcodeOption = BarcodeOption;
            SetConfigValue(config.ConfigurationName, "BarcodeOption", config.BarcodeOption);

            config.ET0 = new DataObjects.Generic() { SettingName = "ET0", Value = "0", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "ET0", config.ET0);

            config.CS = new DataObjects.Generic() { SettingName = "CS", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "CS", config.CS);

            config.LF = new DataObjects.Generic() { SettingName = "LF", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "LF", config.LF);

            config.AL16 = new DataObjects.Generic() { SettingName = "AL16", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "AL16", config.AL16);

            config.AC2 = new DataObjects.Generic() { SettingName = "AC2", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "AC2", config.AC2);

            // AL0 is stored as a fixed URL string default.
            config.AL0 = new DataObjects.Generic() { SettingName = "AL0", Value = "https://www.vendor.example/scan-demo/android/", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "AL0", config.AL0);

            config.AL1 = new DataObjects.Generic() { SettingName = "AL1", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "AL1", config.AL1);

            config.AL5 = new DataObjects.Generic() { SettingName = "AL5", Value = 100, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "AL5", config.AL5);

            config.AL6 = new DataObjects.Generic() { SettingName = "AL6", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "AL6", config.AL6);

            config.AL7 = new DataObjects.Generic() { SettingName = "AL7", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "AL7", config.AL7);

            config.AL8 = new DataObjects.Generic() { SettingName = "AL8", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "AL8", config.AL8);

            config.AL9 = new DataObjects.Generic() { SettingName = "AL9", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "AL9", config.AL9);

            // AL10 is a BrowserData object, not a Generic, and every data category flag starts
            // false.
            config.AL10 = new DataObjects.BrowserData()
            {
                SettingName = "AL10",
                History = false,
                Cookies = false,
                Cached = false,
                FormData = false,
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "AL10", config.AL10);

            // AL11 is stored encrypted, like CPW and NPW. The plaintext literal never reaches the
            // saved configuration.
            config.AL11 = new DataObjects.Generic() { SettingName = "AL11", Value = Crypt.Encrypt("valberio"), IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "AL11", config.AL11);

            config.AL12 = new DataObjects.Generic() { SettingName = "AL12", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "AL12", config.AL12);

            config.AL13 = new DataObjects.Generic() { SettingName = "AL13", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "AL13", config.AL13);

            // The AL14 certificate source defaults to the "URL" type with an empty path, file name
            // and password.
            config.AL14 = new DataObjects.AppLyncCert()
            {
                SettingName = "AL14",
                Type = "URL",
                Path = "",
                FileName = "",
                Password = "",
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "AL14", config.AL14);

            config.AL15 = new DataObjects.Generic() { SettingName = "AL15", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "AL15", config.AL15);

            // The service key default is encrypted before storage, the same way as CPW and NPW.
            config.QuariDorServiceKey = new DataObjects.Generic() { SettingName = "QuariDorServiceKey", Value = Crypt.Encrypt("0000"), IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "QuariDorServiceKey", config.QuariDorServiceKey);

            // The network loop runs only when a Networks list exists. A null list is left null and
            // is not written back.
            if (config.Networks != null)
            {
                // The foreach declares its elements as DataObjects.WIFI, so each entry is cast to
                // that type as it is read.
                foreach (DataObjects.WIFI network in config.Networks)
                {
                    // W2 entries are retyped to WIFI; their password is encrypted like any other.
                    if (network.Type == DataObjects.WifiType.W2)
                    {
                        network.Type = DataObjects.WifiType.WIFI;
                    }
                    {
                        // Null and empty passwords are skipped, so an open network keeps its empty
                        // value and is not turned into ciphertext of an empty string.
                        if (!(network.Password == null || network.Password == ""))
                        {
                            network.Password = Crypt.Encrypt(network.Password);
                        }
                    }
                    // SaveOnly is true only when the network is neither the configuration network
                    // nor persistent. For example, IsConfigurationNetwork true gives SaveOnly
                    // false, while both flags false give SaveOnly true.
                    network.SaveOnly = !(network.IsConfigurationNetwork || network.IsPersistent);
                    // These three flags are reset to false on every network, whatever they held
                    // before.
                    network.HiddenSsid = false;
                    network.DoNotValidate = false;
                    network.DoNotProvide = false;
                    // This must run after the encryption above. CertPassword then receives the
                    // already-encrypted password.
                    switch (network.NetworkEapMethod)
                    {
                        // Only PEAP, TLS and TTLS get a CertPassword. Any other EAP method leaves
                        // CertPassword as it was.
                        case DataObjects.NetworkEapMethod.PEAP:
                        case DataObjects.NetworkEapMethod.TLS:
                        case DataObjects.NetworkEapMethod.TTLS:
                            // The password is checked for null or empty again, so an EAP network
                            // with no password does not get its CertPassword overwritten with an
                            // empty value.
                            if (!(network.Password == null || network.Password == ""))
                            {
                                network.CertPassword = network.Password;
                            }
                            break;
                    }
                }
                // The entries were changed in place, so the same list object is passed back under
                // the "Networks" key.
                SetConfigValue(config.ConfigurationName, "Networks", config.Networks);
            }

            if (config.ConnectedDevices != null)
            {
                // Each paired device's PIN is encrypted in place. Null or empty PINs stay as they
                // are.
                foreach (DataObjects.BT device in config.ConnectedDevices)
                {
                    if (!(device.DevicePIN == null || device.DevicePIN == ""))
                    {
                        device.DevicePIN = Crypt.Encrypt(device.DevicePIN);
                    }
                }
                // As with Networks, the list is written back only when it exists, and it is the
                // same instance whose items were just changed.
                SetConfigValue(config.ConfigurationName, "ConnectedDevices", config.ConnectedDevices);
            }

            // LCK1 is encrypted and written back only when its Value is non-empty. When it is null
            // or empty, LCK1 keeps its old value and SetConfigValue is not called for it. The cast
            // assumes Value holds a string.
            if (!(config.LCK1.Value == null || (string)config.LCK1.Value == ""))
            {
                config.LCK1.Value = Crypt.Encrypt((string)config.LCK1.Value);
                SetConfigValue(config.ConfigurationName, "LCK1", config.LCK1);
            }

            // B0, W0, SL and LCK4 are set after the secret migration. Their defaults do not depend
            // on anything done above.
            config.B0 = new DataObjects.Generic() { SettingName = "B0", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "B0", config.B0);

            config.W0 = new DataObjects.Generic() { SettingName = "W0", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "W0", config.W0);

            config.SL = new DataObjects.Generic() { SettingName = "SL", Value = "", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "SL", config.SL);

            config.LCK4 = new DataObjects.Generic() { SettingName = "LCK4", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "LCK4", config.LCK4);

            // Downloads is read through GetGenericConfigObj rather than a config property. The as
            // cast yields null when the stored object is missing or is not a List of
            // FileDownloads, and in that case the loop below is skipped.
            List<DataObjects.FileDownloads> Downloads = GetGenericConfigObj(config.ConfigurationName, "Downloads") as List<DataObjects.FileDownloads>;
            if (Downloads != null)
            {
                foreach (DataObjects.FileDownloads download in Downloads)
                {
                    // Every download entry has Wallpaper cleared, whatever its earlier value.
                    download.Wallpaper = false;
                }
            }
            // SetConfigValue is called here whether or not the lookup returned a list, so the
            // value passed under "Downloads" is exactly what the lookup produced, after the
            // Wallpaper changes.
            SetConfigValue(config.ConfigurationName, "Downloads", Downloads);

            // The version is set only after every setting has been migrated. The file written
            // below is therefore the only record that carries the new version, and it contains all
            // of the changes made above.
            config.Version = version;

            // The full NamedConfiguration is serialized with Json.NET's default settings, so the
            // file reflects the in-memory object, including every property assigned above.
            string json = JsonConvert.SerializeObject(config);
            // The path is built by plain string concatenation, so namedConfigDir must already end
            // with a directory separator. WriteAllText replaces any existing file for this
            // configuration name.
            System.IO.File.WriteAllText(namedConfigDir + config.ConfigurationName + ".json", json);
        }

    }
}
