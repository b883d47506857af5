/*
 * Upgrades one named configuration to the current version and writes it back as JSON.
 * UpdateVersion1_7 overwrites a long run of settings with fixed defaults, passing each new value
 * to SetConfigValue under the configuration's name and the setting's key. It then rewrites data
 * already in the configuration: it encrypts Wi-Fi passwords, Bluetooth PINs and LCK1, and resets
 * flags on Wi-Fi networks and file downloads. Last, it stamps the static version onto the object
 * and writes the whole object to a file named after the configuration in namedConfigDir. The
 * encryption steps do not check whether a value is already encrypted, so the method must run only
 * once per configuration.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using static SellaVio.DataObjects;

namespace SellaVio
{
    public static partial class Config
    {
        #region configuration file conversions
        /// <summary>
        /// Mutates config in place, so the caller's object ends up fully upgraded as well as the
        /// stored copy. Each default is first stored on config and then handed to SetConfigValue,
        /// so both the object and the per-key store hold the same instance. The final file is
        /// serialized from config itself, not read back from the store.
        /// </summary>
        private static void UpdateVersion1_7(NamedConfiguration config)
        {
            // Each assignment replaces whatever the property held, with no check for an existing
            // value. Every setting built with an initializer in this method sets IncludeInOutput
            // to false.
            config.DS0 = new Generic { SettingName = "DS0", Value = "Default", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "DS0", config.DS0);

            config.WVL0 = new Generic { SettingName = "WVL0", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "WVL0", config.WVL0);

            config.LBS0 = new Generic { SettingName = "LBS0", Value = "256K", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "LBS0", config.LBS0);

            // New empty lists are assigned, so any earlier entries in these three collections are
            // dropped rather than carried over.
            List<Generic> lstClearAppsData = new List<Generic>();
            config.ClearAppsData = lstClearAppsData;
            SetConfigValue(config.ConfigurationName, "ClearAppsData", config.ClearAppsData);

            List<Generic> lstClearAppsCache = new List<Generic>();
            config.ClearAppsCache = lstClearAppsCache;
            SetConfigValue(config.ConfigurationName, "ClearAppsCache", config.ClearAppsCache);

            List<Generic> lstLaunchApps = new List<Generic>();
            config.LaunchApps = lstLaunchApps;
            SetConfigValue(config.ConfigurationName, "LaunchApps", config.LaunchApps);

            // Value is typed as object, so defaults keep different runtime types: an int here,
            // booleans elsewhere and strings for KPM, DBT, IL, SST, DST and ET0. Code that reads
            // them back must cast to the type stored here.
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

            List<Generic> lstADFRules = new List<Generic>();
            config.ADFRules = lstADFRules;
            SetConfigValue(config.ConfigurationName, "ADFRules", config.ADFRules);

            config.HKS = new Generic { SettingName = "HKS", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "HKS", config.HKS);

            // These numeric-looking defaults are stored as strings, not numbers, and keep that
            // type through serialization.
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
            SetConfigValue(config.ConfigurationName, "LED1", config.LED1);

            // The default is passed through Crypt.Encrypt before it is stored, so CPW and NPW hold
            // the encrypted form from the start, matching how the secrets further down are
            // converted.
            config.CPW = new Generic { SettingName = "CPW", Value = Crypt.Encrypt("0000"), IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "CPW", config.CPW);

            config.NPW = new Generic { SettingName = "NPW", Value = Crypt.Encrypt("0000"), IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "NPW", config.NPW);

            // Each enrollment object gets its APK source type set to "URL". The agent APK address
            // comes from a static field, and every other string is left empty.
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

            // Unlike the other two enrollment objects, this one gets an empty ApkURL rather than a
            // static default.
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

            config.AW0 = new AirWatchEnrollment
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

            config.AL17 = new Generic { SettingName = "AL17", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "AL17", config.AL17);

            // Networking starts in DHCP mode, so the static address fields are left empty.
            config.EIP = new EthernetIp { Type = EthernetIpType.DHCP, IpAddress = "", SubNet = "", Gateway = "", DNS1 = "", DNS2 = "", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "EIP", config.EIP);

            // The update starts with IfNeeded and a "Local" file type, with no file name or URL
            // set.
            config.OTA = new OSUpdate { Type = OSUpdateType.IfNeeded, FileType = "Local", FileName = "", URL = "", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "OTA", config.OTA);

            // The barcode option list starts with one entry, Manual2, not an empty list.
            List<BarcodeType> lstBarcodeTypes = new List<BarcodeType>();
            lstBarcodeTypes.Add(BarcodeType.Manual2);
            config.BarcodeOption = lstBarcodeTypes;
            SetConfigValue(config.ConfigurationName, "BarcodeOption", config.BarcodeOption);

            config.ET0 = new Generic { SettingName = "ET0", Value = "0", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "ET0", config.ET0);

            config.CS = new Generic { SettingName = "CS", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "CS", config.CS);

            config.LF = new Generic { SettingName = "LF", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "LF", config.LF);

            config.AL16 = new Generic { SettingName = "AL16", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "AL16", config.AL16);

            config.AC2 = new Generic { SettingName = "AC2", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "AC2", config.AC2);

            config.AL0 = new Generic { SettingName = "AL0", Value = "https://www.scanvendor.example/scan-demo/android/", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "AL0", config.AL0);

            config.AL1 = new Generic { SettingName = "AL1", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "AL1", config.AL1);

            config.AL5 = new Generic { SettingName = "AL5", Value = 100, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "AL5", config.AL5);

            config.AL6 = new Generic { SettingName = "AL6", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "AL6", config.AL6);

            config.AL7 = new Generic { SettingName = "AL7", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "AL7", config.AL7);

            config.AL8 = new Generic { SettingName = "AL8", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "AL8", config.AL8);

            config.AL9 = new Generic { SettingName = "AL9", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "AL9", config.AL9);

            // All four browser data flags start false.
            config.AL10 = new BrowserData { SettingName = "AL10", History = false, Cookies = false, Cached = false, FormData = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "AL10", config.AL10);

            // The default passes through Crypt.Encrypt, so AL11 stores only encrypted text.
            config.AL11 = new Generic { SettingName = "AL11", Value = Crypt.Encrypt("valberio"), IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "AL11", config.AL11);

            config.AL12 = new Generic { SettingName = "AL12", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "AL12", config.AL12);

            config.AL13 = new Generic { SettingName = "AL13", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "AL13", config.AL13);

            // The certificate setting uses its own type with a Type of "URL" and empty path, file
            // name and password, rather than a Generic value.
            config.AL14 = new AppLyncCert { SettingName = "AL14", Type = "URL", Path = "", FileName = "", Password = "", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "AL14", config.AL14);

            config.AL15 = new Generic { SettingName = "AL15", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "AL15", config.AL15);

            // The service key default is encrypted the same way as CPW and NPW.
            config.QuariDorServiceKey = new Generic { SettingName = "QuariDorServiceKey", Value = Crypt.Encrypt("0000"), IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "QuariDorServiceKey", config.QuariDorServiceKey);

            // A null Networks collection is skipped entirely, and nothing is written back for it
            // under "Networks".
            if (config.Networks != null)
            {
                foreach (WIFI wifi in config.Networks)
                {
                    // W2 entries have their type changed to WIFI. Every non-empty password is
                    // encrypted. Null or empty passwords are skipped so they stay null or empty.
                    if (wifi.Type == WifiType.W2)
                        wifi.Type = WifiType.WIFI;
                    {
                        if (wifi.Password != null && wifi.Password != "")
                            wifi.Password = Crypt.Encrypt(wifi.Password);
                    }

                    // SaveOnly is true only when the network is neither the configuration network
                    // nor persistent. For example, IsConfigurationNetwork false and IsPersistent
                    // false give SaveOnly true, and either flag true gives false.
                    wifi.SaveOnly = !wifi.IsConfigurationNetwork && !wifi.IsPersistent;

                    // These three flags are forced to false for every network, whatever they held
                    // before.
                    wifi.HiddenSsid = false;
                    wifi.DoNotValidate = false;
                    wifi.DoNotProvide = false;

                    // This runs after the encryption above, so CertPassword receives the
                    // encrypted password, not the plain text.
                    switch (wifi.NetworkEapMethod)
                    {
                        // Only these three EAP methods copy the password into CertPassword. For
                        // any other method, CertPassword keeps its earlier value.
                        case NetworkEapMethod.PEAP:
                        case NetworkEapMethod.TLS:
                        case NetworkEapMethod.TTLS:
                            if (wifi.Password != null && wifi.Password != "")
                                wifi.CertPassword = wifi.Password;
                            break;
                    }
                }

                // The list is written back after the loop, so the store receives the networks with
                // every change above already applied.
                SetConfigValue(config.ConfigurationName, "Networks", config.Networks);
            }

            // A null ConnectedDevices collection is skipped, and nothing is written under
            // "ConnectedDevices".
            if (config.ConnectedDevices != null)
            {
                foreach (BT bt in config.ConnectedDevices)
                {
                    // Null or empty PINs are left as they are, and every other PIN is replaced by
                    // its encrypted form.
                    if (bt.DevicePIN != null && bt.DevicePIN != "")
                        bt.DevicePIN = Crypt.Encrypt(bt.DevicePIN);
                }

                SetConfigValue(config.ConfigurationName, "ConnectedDevices", config.ConnectedDevices);
            }

            // The cast assumes Value holds a string. A non-null value of another type would make
            // the cast throw InvalidCastException. A null or empty value is left as is, and LCK1
            // is then not passed to SetConfigValue.
            if (config.LCK1.Value != null && (string)config.LCK1.Value != "")
            {
                config.LCK1.Value = Crypt.Encrypt((string)config.LCK1.Value);
                SetConfigValue(config.ConfigurationName, "LCK1", config.LCK1);
            }

            // These defaults are set after the data rewrites above, and their order among
            // themselves does not matter because none reads another.
            config.B0 = new Generic { SettingName = "B0", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "B0", config.B0);

            config.W0 = new Generic { SettingName = "W0", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "W0", config.W0);

            config.SL = new Generic { SettingName = "SL", Value = "", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "SL", config.SL);

            config.LCK4 = new Generic { SettingName = "LCK4", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "LCK4", config.LCK4);

            // The "as" cast yields null both when no object is stored and when the stored object
            // is not a List<FileDownloads>.
            List<FileDownloads> lstFileDownloads = GetGenericConfigObj(config.ConfigurationName, "Downloads") as List<FileDownloads>;

            if (lstFileDownloads != null)
            {
                foreach (FileDownloads fd in lstFileDownloads)
                {
                    // Every existing download has Wallpaper cleared. No other field of the entries
                    // is touched.
                    fd.Wallpaper = false;
                }
            }

            // This call runs even when lstFileDownloads is null, so in that case null is what gets
            // passed under "Downloads".
            SetConfigValue(config.ConfigurationName, "Downloads", lstFileDownloads);

            // The version is stamped before serialization so the file written below records the
            // upgraded version.
            config.Version = version;

            // Serializes the whole object, so every property assigned above goes into the JSON.
            string json = JsonConvert.SerializeObject(config);
            // The path is built by plain concatenation with no separator added, so namedConfigDir
            // must already end with one. File.WriteAllText replaces any existing file of that
            // name.
            File.WriteAllText(namedConfigDir + config.ConfigurationName + ".json", json);
        }
        #endregion
    }
}
