/*
 * Upgrades one named configuration in a single pass and saves it. UpdateVersion1_8 first gives
 * many settings default values, each built with IncludeInOutput false and passed to SetConfigValue
 * under the configuration's name and the setting's key. It then encrypts the non-empty Wi-Fi
 * passwords, Bluetooth PINs and LCK1 value and clears the Wallpaper flag on each download. Last,
 * it sets Version and writes the whole object as JSON under namedConfigDir, so the in-memory
 * config and the file on disk match.
 */
using static SellaVio.DataObjects;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;

namespace SellaVio
{
    public static partial class Config
    {
        /// <summary>
        /// Takes a loaded config, changes it in place, and stores both the per-key values and the
        /// full file. The code requires config and config.LCK1 to be non-null, and LCK1.Value to be
        /// null or a string. Otherwise the cast further down throws before Version is set or the
        /// file is written. The defaults below replace whatever these keys held, not just keys that
        /// were missing.
        /// </summary>
        private static void UpdateVersion1_8(NamedConfiguration config)
        {
            //added DS0
            config.DS0 = new Generic() { SettingName = "DS0", Value = "Default", IncludeInOutput = false };
            // Each setting takes the same two steps: assign the field on config, then pass that
            // same object to SetConfigValue with a key equal to its SettingName. The final JSON
            // write serializes the fields, so a setting whose field is never assigned would not
            // carry its default into the file.
            SetConfigValue(config.ConfigurationName, "DS0", config.DS0);
            //added WVL0
            config.WVL0 = new Generic() { SettingName = "WVL0", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "WVL0", config.WVL0);

            //added LBS0
            config.LBS0 = new Generic() { SettingName = "LBS0", Value = "256K", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "LBS0", config.LBS0);



            // These three lists start empty, and assigning a new list drops any entries the config
            // already held under ClearAppsData, ClearAppsCache and LaunchApps.
            List<Generic> ClearAppsData = new List<Generic>();
            config.ClearAppsData = ClearAppsData;
            SetConfigValue(config.ConfigurationName, "ClearAppsData", config.ClearAppsData);

            List<Generic> ClearAppsCache = new List<Generic>();
            config.ClearAppsCache = ClearAppsCache;
            SetConfigValue(config.ConfigurationName, "ClearAppsCache", config.ClearAppsCache);

            List<Generic> LaunchApps = new List<Generic>();
            config.LaunchApps = LaunchApps;
            SetConfigValue(config.ConfigurationName, "LaunchApps", config.LaunchApps);

            //added PAD0
            config.PAD0 = new Generic() { SettingName = "PAD0", Value = -1, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "PAD0", config.PAD0);

           //added TRML0
            config.TRML0 = new Generic() { SettingName = "TRML0", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "TRML0", config.TRML0);

            //added TRME0
            config.TRME0 = new Generic() { SettingName = "TRME0", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "TRME0", config.TRME0);


            //added UPAD
            config.UPAD = new Generic() { SettingName = "UPAD", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "UPAD", config.UPAD);
            //added UPED
            config.UPED = new Generic() { SettingName = "UPED", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "UPED", config.UPED);
            //added UPE1D
            config.UPE1D = new Generic() { SettingName = "UPE1D", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "UPE1D", config.UPE1D);

            //added C39D
            config.C39D = new Generic() { SettingName = "C39D", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "C39D", config.C39D);
            //added MSID
            config.MSID = new Generic() { SettingName = "MSID", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "MSID", config.MSID);
            //added EA8D
            config.EA8D = new Generic() { SettingName = "EA8D", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "EA8D", config.EA8D);
            //added EA13D
            config.EA13D = new Generic() { SettingName = "EA13D", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "EA13D", config.EA13D);
            //added BIST
            config.BIST = new Generic() { SettingName = "BIST", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "BIST", config.BIST);

            //added UPEA
            config.UPEA = new Generic() { SettingName = "UPEA", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "UPEA", config.UPEA);

            //added UE2A
            config.UE2A = new Generic() { SettingName = "UE2A", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "UE2A", config.UE2A);

            //added TNRM
            config.TNRM = new Generic() { SettingName = "TNRM", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "TNRM", config.TNRM);

            List<Generic> ADFRules = new List<Generic>();
            config.ADFRules = ADFRules;
            SetConfigValue(config.ConfigurationName, "ADFRules", config.ADFRules);

            config.HKS = new Generic() { SettingName = "HKS", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "HKS", config.HKS);

            // KPM, DBT, IL, SST and DST store their numbers as strings such as "2" and "400",
            // while PAD0 and AL5 store ints, so code reading Value must cast to the type chosen
            // here.
            config.KPM = new Generic() { SettingName = "KPM", Value = "2", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "KPM", config.KPM);

            config.DBT = new Generic() { SettingName = "DBT", Value = "400", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "DBT", config.DBT);

            config.MC = new Generic() { SettingName = "MC", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "MC", config.MC);

            config.DT = new Generic() { SettingName = "DT", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "DT", config.DT);

            config.IL = new Generic() { SettingName = "IL", Value = "10", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "IL", config.IL);

            config.SST = new Generic() { SettingName = "SST", Value = "600", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "SST", config.SST);

            config.DST = new Generic() { SettingName = "DST", Value = "200", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "DST", config.DST);

            config.SKE = new Generic() { SettingName = "SKE", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "SKE", config.SKE);

            config.LED0 = new Generic() { SettingName = "LED0", Value = "00003F", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "LED0", config.LED0);

            config.LED1 = new Generic() { SettingName = "LED1", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "LED1", config.LED1);

            // CPW and NPW, like AL11 and QuariDorServiceKey further down, store the output of
            // Crypt.Encrypt rather than plain text, the same form the existing secrets take later
            // in this method.
            config.CPW = new Generic() { SettingName = "CPW", Value = Crypt.Encrypt("0000"), IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "CPW", config.CPW);

            config.NPW = new Generic() { SettingName = "NPW", Value = Crypt.Encrypt("0000"), IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "NPW", config.NPW);

            // AVL0 and AW0 take their APK URL from the avalancheAgentApkURL and
            // airWatchAgentApkURL fields of Config. MDM0 starts with an empty URL. All three start
            // with ApkType "URL".
            config.AVL0 = new AvalancheEnrollment() { ApkType = "URL", ApkURL = avalancheAgentApkURL, ApkFileName = "", EnrollId = "", Password = "", Server = "", DeviceOwner = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "AVL0", config.AVL0);

            config.MDM0 = new GenericMDMEnrollment() { ApkType = "URL", ApkURL = "", ApkFileName = "", AppName = "", DeviceAdmin = false, DeviceOwner = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "MDM0", config.MDM0);

            config.AW0 = new AirWatchEnrollment() { ApkType = "URL", ApkFileName = "", ApkURL = airWatchAgentApkURL, CredentialsType = "URL", CredentialsURL = "", CredentialsFileName = "", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "AW0", config.AW0);

            config.AL17 = new Generic() { SettingName = "AL17", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "AL17", config.AL17);

            // Ethernet defaults to DHCP with every static address field empty.
            EthernetIp eip = new EthernetIp();
            eip.Type = EthernetIpType.DHCP;
            eip.IpAddress = "";
            eip.SubNet = "";
            eip.Gateway = "";
            eip.DNS1 = "";
            eip.DNS2 = "";
            config.EIP = eip;
            eip.IncludeInOutput = false;
            SetConfigValue(config.ConfigurationName, "EIP", config.EIP);

            // OTA starts as IfNeeded with FileType "Local" and no file name or URL.
            OSUpdate osup = new OSUpdate();
            osup.Type = OSUpdateType.IfNeeded;
            osup.FileType = "Local";
            osup.FileName = "";
            osup.URL = "";
            osup.IncludeInOutput = false;
            config.OTA = osup;
            SetConfigValue(config.ConfigurationName, "OTA", config.OTA);
            // BarcodeOption is replaced with a list holding only Manual2. As a plain list it
            // carries no IncludeInOutput flag.
            List<BarcodeType> BarcodeTypes = new List<BarcodeType>();
            BarcodeTypes.Add(BarcodeType.Manual2);
            config.BarcodeOption = BarcodeTypes;
            SetConfigValue(config.ConfigurationName, "BarcodeOption", config.BarcodeOption);

            config.ET0 = new Generic() { SettingName = "ET0", Value = "0", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "ET0", config.ET0);

            config.CS = new Generic() { SettingName = "CS", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "CS", config.CS);

            config.LF = new Generic() { SettingName = "LF", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "LF", config.LF);

            config.AL16 = new Generic() { SettingName = "AL16", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "AL16", config.AL16);

            config.AC2 = new Generic() { SettingName = "AC2", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "AC2", config.AC2);

            config.AL0 = new Generic() { SettingName = "AL0", Value = "https://www.demo-vendor.example/scan-demo/android/", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "AL0", config.AL0);

            config.AL1 = new Generic() { SettingName = "AL1", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "AL1", config.AL1);

            config.AL5 = new Generic() { SettingName = "AL5", Value = 100, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "AL5", config.AL5);

            config.AL6 = new Generic() { SettingName = "AL6", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "AL6", config.AL6);

            config.AL7 = new Generic() { SettingName = "AL7", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "AL7", config.AL7);

            config.AL8 = new Generic() { SettingName = "AL8", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "AL8", config.AL8);

            config.AL9 = new Generic() { SettingName = "AL9", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "AL9", config.AL9);

            config.AL10 = new BrowserData() { SettingName = "AL10", History = false, Cookies = false, Cached = false, FormData = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "AL10", config.AL10);

            config.AL11 = new Generic() { SettingName = "AL11", Value = Crypt.Encrypt("valberio"), IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "AL11", config.AL11);

            config.AL12 = new Generic() { SettingName = "AL12", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "AL12", config.AL12);

            config.AL13 = new Generic() { SettingName = "AL13", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "AL13", config.AL13);

            config.AL14 = new AppLyncCert() { SettingName = "AL14", Type = "URL", Path = "", FileName = "", Password = "", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "AL14", config.AL14);

            config.AL15 = new Generic() { SettingName = "AL15", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "AL15", config.AL15);

            config.QuariDorServiceKey = new Generic() { SettingName = "QuariDorServiceKey", Value = Crypt.Encrypt("0000"), IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "QuariDorServiceKey", config.QuariDorServiceKey);

            //encrypt network passwords
            if (config.Networks != null)
            {

                // Assigning members of net inside a foreach compiles only because WIFI is a
                // reference type. So these edits change the objects in config.Networks directly,
                // and that same list is stored afterwards.
                foreach (WIFI net in config.Networks)
                {
                    // W2 entries have their type changed to WIFI. Every entry gets its non-empty
                    // password encrypted. Running this block twice would encrypt those passwords
                    // a second time.
                    if (net.Type == WifiType.W2)
                    {
                        net.Type = WifiType.WIFI;
                    }
                    {
                        // A null or empty password is left as it is, so networks without a
                        // password get no encrypted value.
                        if (net.Password != null && net.Password != "")
                        {
                            net.Password = Crypt.Encrypt(net.Password);
                        }

                    }
                    // SaveOnly is true only when the network is neither a configuration network
                    // nor persistent. For example, both flags false gives true, while either flag
                    // true gives false. The next three flags are reset to false on every network,
                    // whatever they held.
                    net.SaveOnly = !net.IsConfigurationNetwork && !net.IsPersistent;
                    net.HiddenSsid = false;
                    net.DoNotValidate = false;
                    net.DoNotProvide = false;

                    // This runs after the encryption step above, so for PEAP, TLS and TTLS the
                    // copied CertPassword is already encrypted.
                    switch (net.NetworkEapMethod)
                    {
                        // Only these three EAP methods copy the password. For any other method, or
                        // for an empty password, CertPassword keeps its prior value.
                        case NetworkEapMethod.PEAP:
                        case NetworkEapMethod.TLS:
                        case NetworkEapMethod.TTLS:
                            if (net.Password != null && net.Password != "")
                            {
                                net.CertPassword = net.Password;
                            }
                            break;
                        default:
                            break;

                    }
                }
                // Networks is stored only when the list exists. A null list is neither created nor
                // stored.
                SetConfigValue(config.ConfigurationName, "Networks", config.Networks);
            }

            if (config.ConnectedDevices != null)
            {
                //encrypt bluetooth device pins
                foreach (BT Bt in config.ConnectedDevices)
                {
                    // The rule is the same as for Wi-Fi passwords: null or empty PINs stay as they
                    // are, and the rest are replaced in the same BT objects with Crypt.Encrypt
                    // output.
                    if (Bt.DevicePIN != null && Bt.DevicePIN != "")
                    {
                        Bt.DevicePIN = Crypt.Encrypt(Bt.DevicePIN);
                    }
                }
                SetConfigValue(config.ConfigurationName, "ConnectedDevices", config.ConnectedDevices);
            }

            //encrypt kiosk password
            if (config.LCK1.Value != null && ((string)config.LCK1.Value) != "")
            {
                // LCK1 is stored again only when its value was encrypted. With a null or empty
                // value, neither the field nor the stored setting changes.
                config.LCK1.Value = Crypt.Encrypt((string)config.LCK1.Value);
                SetConfigValue(config.ConfigurationName, "LCK1", config.LCK1);
            }

            // B0 and W0 default to true, SL to an empty string and LCK4 to false, each replacing
            // any earlier value.
            config.B0 = new Generic() { SettingName = "B0", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "B0", config.B0);
            config.W0 = new Generic() { SettingName = "W0", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "W0", config.W0);
            config.SL = new Generic() { SettingName = "SL", Value = "", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "SL", config.SL);
            config.LCK4 = new Generic() { SettingName = "LCK4", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "LCK4", config.LCK4);

            // Downloads is read back through GetGenericConfigObj rather than from a field on
            // config. The as cast gives null if the stored object is missing or is not a
            // List<FileDownloads>, and then the loop is skipped.
            List<FileDownloads> dl1 = GetGenericConfigObj(config.ConfigurationName, "Downloads") as List<FileDownloads>;
            if (dl1 != null)
            {
                foreach (FileDownloads fd in dl1)
                {
                    fd.Wallpaper = false;
                }
            }
            // This call runs whether or not dl1 was found, so when the lookup or cast gave null,
            // null is what gets passed for Downloads.
            SetConfigValue(config.ConfigurationName, "Downloads", dl1);

            // Version is set before serializing so that the written file records the new version.
            // version is a field of Config, not a parameter.
            config.Version = version;
            // Json.NET serializes the whole config with default settings, so the file holds the
            // secrets in their encrypted form.
            string ser = JsonConvert.SerializeObject(config);
            // The path joins namedConfigDir, the configuration name and ".json" by plain
            // concatenation. namedConfigDir must therefore already end with a directory separator
            // for the file to land inside it. WriteAllText replaces any existing file of that
            // name.
            File.WriteAllText(namedConfigDir + config.ConfigurationName + ".json", ser);
        }
    }
}
