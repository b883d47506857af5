/*
 * Brings a named configuration up to the 1.3 layout in a single call to UpdateVersion1_3. The
 * method gives many settings new default objects, replacing whatever the configuration held under
 * those keys, and passes each object to SetConfigValue under the configuration's name and a key
 * string. It then works in place on stored networks, paired devices and LCK1: secrets go through
 * Crypt.Encrypt, and network and download entries get new flag values. Finally the version is
 * stamped and the whole object is serialized with Json.NET over its file in namedConfigDir.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

namespace SellaVio
{
    public static partial class Config
    {
        /// <summary>
        /// Update config json for version 1.3
        /// </summary>
        private static void UpdateVersion1_3(DataObjects.NamedConfiguration config)
        {
            // Each setting below is rebuilt rather than merged, so any value held under that key
            // before the upgrade is lost, and every new object has IncludeInOutput set to false.
            // The object is assigned to the config property first, and that same instance is then
            // handed to SetConfigValue. In each pair here the key string matches the object's
            // SettingName.
            config.DS0 = new DataObjects.Generic() { SettingName = "DS0", Value = "Default", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "DS0", config.DS0);

            config.WVL0 = new DataObjects.Generic() { SettingName = "WVL0", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "WVL0", config.WVL0);

            config.LBS0 = new DataObjects.Generic() { SettingName = "LBS0", Value = "256K", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "LBS0", config.LBS0);

            // The three lists below start empty, so any app entries the configuration already had
            // under these keys are dropped, not carried over.
            List<DataObjects.Generic> ClearAppsData = new List<DataObjects.Generic>();
            config.ClearAppsData = ClearAppsData;
            SetConfigValue(config.ConfigurationName, "ClearAppsData", config.ClearAppsData);

            List<DataObjects.Generic> ClearAppsCache = new List<DataObjects.Generic>();
            config.ClearAppsCache = ClearAppsCache;
            SetConfigValue(config.ConfigurationName, "ClearAppsCache", config.ClearAppsCache);

            List<DataObjects.Generic> LaunchApps = new List<DataObjects.Generic>();
            config.LaunchApps = LaunchApps;
            SetConfigValue(config.ConfigurationName, "LaunchApps", config.LaunchApps);

            // PAD0 holds an int (-1), while KPM, DBT, IL, SST and DST below hold digit strings.
            // Because Value takes any type, Json.NET writes the int as a JSON number and the
            // others as JSON strings, and readers must expect each in the form written here.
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

            // ADFRules is likewise reset to an empty list; existing rules are not kept.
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

            // LED0 is stored as a six-character string, not as a number.
            config.LED0 = new DataObjects.Generic() { SettingName = "LED0", Value = "00003F", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "LED0", config.LED0);

            config.LED1 = new DataObjects.Generic() { SettingName = "LED1", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "LED1", config.LED1);

            // CPW and NPW are stored only in their Crypt.Encrypt form, so code that reads them
            // back has to decrypt them. The same holds for AL11 and the service key further down.
            config.CPW = new DataObjects.Generic() { SettingName = "CPW", Value = Crypt.Encrypt("0000"), IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "CPW", config.CPW);

            config.NPW = new DataObjects.Generic() { SettingName = "NPW", Value = Crypt.Encrypt("0000"), IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "NPW", config.NPW);

            // The three enrollment objects default to URL-based APK sourcing with empty file
            // names. Two of them take their APK URL from class-level fields, and the generic one
            // starts with an empty URL.
            config.AVL0 = new DataObjects.AvalancheEnrollment() { ApkType = "URL", ApkURL = avalancheAgentApkURL, ApkFileName = "", EnrollId = "", Password = "", Server = "", DeviceOwner = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "AVL0", config.AVL0);

            config.MDM0 = new DataObjects.GenericMDMEnrollment() { ApkType = "URL", ApkURL = "", ApkFileName = "", AppName = "", DeviceAdmin = false, DeviceOwner = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "MDM0", config.MDM0);

            config.AW0 = new DataObjects.AirWatchEnrollment() { ApkType = "URL", ApkFileName = "", ApkURL = airWatchAgentApkURL, CredentialsType = "URL", CredentialsURL = "", CredentialsFileName = "", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "AW0", config.AW0);

            config.AL17 = new DataObjects.Generic() { SettingName = "AL17", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "AL17", config.AL17);

            // Ethernet defaults to DHCP, so the static address, subnet, gateway and DNS fields are
            // left empty.
            config.EIP = new DataObjects.EthernetIp() { Type = DataObjects.EthernetIpType.DHCP, IpAddress = "", SubNet = "", Gateway = "", DNS1 = "", DNS2 = "", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "EIP", config.EIP);

            // OTA defaults to the IfNeeded type with a Local file type and an empty file name and
            // URL.
            config.OTA = new DataObjects.OSUpdate() { Type = DataObjects.OSUpdateType.IfNeeded, FileType = "Local", FileName = "", URL = "", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "OTA", config.OTA);

            // BarcodeOption is replaced by a one-element list holding Manual2; nothing is appended
            // to any earlier list.
            List<DataObjects.BarcodeType> BarcodeOption = new List<DataObjects.BarcodeType>();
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

            config.AL0 = new DataObjects.Generic() { SettingName = "AL0", Value = "https://www.vendor.example/scan-demo/android/", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "AL0", config.AL0);

            config.AL1 = new DataObjects.Generic() { SettingName = "AL1", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "AL1", config.AL1);

            // AL5 is an int (100), unlike the string-valued numeric defaults above.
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

            // AL10 uses BrowserData, with all four flags false.
            config.AL10 = new DataObjects.BrowserData() { SettingName = "AL10", History = false, Cookies = false, Cached = false, FormData = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "AL10", config.AL10);

            config.AL11 = new DataObjects.Generic() { SettingName = "AL11", Value = Crypt.Encrypt("valberio"), IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "AL11", config.AL11);

            config.AL12 = new DataObjects.Generic() { SettingName = "AL12", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "AL12", config.AL12);

            config.AL13 = new DataObjects.Generic() { SettingName = "AL13", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "AL13", config.AL13);

            // AL14 starts with an empty path, file name and password; being empty, the password is
            // not passed through Crypt.Encrypt.
            config.AL14 = new DataObjects.AppLyncCert() { SettingName = "AL14", Type = "URL", Path = "", FileName = "", Password = "", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "AL14", config.AL14);

            config.AL15 = new DataObjects.Generic() { SettingName = "AL15", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "AL15", config.AL15);

            config.QuariDorServiceKey = new DataObjects.Generic() { SettingName = "QuariDorServiceKey", Value = Crypt.Encrypt("0000"), IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "QuariDorServiceKey", config.QuariDorServiceKey);

            // Networks and ConnectedDevices are skipped entirely when null, including their
            // SetConfigValue calls. The encryption steps change whatever values are present, so
            // this upgrade expects the secrets to still be plain text. Applying it to an already
            // upgraded configuration would encrypt them a second time.
            if (config.Networks != null)
            {
                // The foreach with an explicit element type casts each entry in Networks to WIFI.
                foreach (DataObjects.WIFI network in config.Networks)
                {
                    // W2 entries are retyped to WIFI. Every entry with a non-empty password gets
                    // it encrypted, once in this pass.
                    if(network.Type == DataObjects.WifiType.W2)
                    {
                        network.Type = DataObjects.WifiType.WIFI;
                    }
                    if (network.Password != null && network.Password != "")
                    {
                        // The encrypted string replaces the plain one on the same object, so later
                        // steps in this iteration see only the encrypted form.
                        network.Password = Crypt.Encrypt(network.Password);
                    }

                    // Example: IsConfigurationNetwork false and IsPersistent false gives SaveOnly
                    // true. If either one is true, SaveOnly is false.
                    network.SaveOnly = !network.IsConfigurationNetwork && !network.IsPersistent;
                    // These three flags are forced to false for every entry, overwriting any
                    // earlier values.
                    network.HiddenSsid = false;
                    network.DoNotValidate = false;
                    network.DoNotProvide = false;

                    // This runs after the password step above. For PEAP, TLS and TTLS,
                    // CertPassword receives Password in its encrypted form. Other EAP methods keep
                    // their CertPassword.
                    switch (network.NetworkEapMethod)
                    {
                        case DataObjects.NetworkEapMethod.PEAP:
                        case DataObjects.NetworkEapMethod.TLS:
                        case DataObjects.NetworkEapMethod.TTLS:
                            if (network.Password != null && network.Password != "")
                            {
                                network.CertPassword = network.Password;
                            }
                            break;
                    }
                }
                // Stored once, after every entry has been changed, and only inside the null check.
                SetConfigValue(config.ConfigurationName, "Networks", config.Networks);
            }

            if (config.ConnectedDevices != null)
            {
                // Each entry is cast to BT. A null or empty DevicePIN is left as it is, and any
                // other PIN is replaced by its encrypted form.
                foreach (DataObjects.BT connectedDevice in config.ConnectedDevices)
                {
                    if (connectedDevice.DevicePIN != null && connectedDevice.DevicePIN != "")
                    {
                        connectedDevice.DevicePIN = Crypt.Encrypt(connectedDevice.DevicePIN);
                    }
                }

                SetConfigValue(config.ConfigurationName, "ConnectedDevices", config.ConnectedDevices);
            }

            // Reads config.LCK1 directly, so LCK1 must be non-null here, and its Value must be a
            // string or null for the cast to succeed. The setting is written back only when it was
            // encrypted. An empty or null value leaves the object unchanged and makes no
            // SetConfigValue call for LCK1.
            if (config.LCK1.Value != null && (string)config.LCK1.Value != "")
            {
                config.LCK1.Value = Crypt.Encrypt((string)config.LCK1.Value);
                SetConfigValue(config.ConfigurationName, "LCK1", config.LCK1);
            }

            // B0, W0, SL and LCK4 get fresh defaults in the same way as the settings above.
            config.B0 = new DataObjects.Generic() { SettingName = "B0", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "B0", config.B0);

            config.W0 = new DataObjects.Generic() { SettingName = "W0", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "W0", config.W0);

            config.SL = new DataObjects.Generic() { SettingName = "SL", Value = "", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "SL", config.SL);

            config.LCK4 = new DataObjects.Generic() { SettingName = "LCK4", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "LCK4", config.LCK4);

            // Downloads isn't read through a config property here, so the list is fetched with
            // GetGenericConfigObj. The as cast yields null when the stored object is not a List of
            // FileDownloads, and in that case the loop is skipped.
            List<DataObjects.FileDownloads> downloads = GetGenericConfigObj(config.ConfigurationName, "Downloads") as List<DataObjects.FileDownloads>;
            if (downloads != null)
            {
                foreach (DataObjects.FileDownloads download in downloads)
                {
                    // Wallpaper is cleared on every download entry.
                    download.Wallpaper = false;
                }
            }
            // This call runs whether or not a list was found, so it passes null when the cast
            // above failed.
            SetConfigValue(config.ConfigurationName, "Downloads", downloads);

            // Set before the serialize step below, so the written file carries the new version
            // value.
            config.Version = version;

            config.RDA = new DataObjects.Generic() { SettingName = "RDA", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "RDA", config.RDA);

            // PS defaults to the string "None".
            config.PS = new DataObjects.Generic() { SettingName = "PS", Value = "None", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "PS", config.PS);

            // The second pass over networks reads the list through GetGenericConfigObj rather than
            // config.Networks. As with Downloads, a stored value of another type gives null, the
            // loop is skipped, and SetConfigValue still runs with that null.
            List<DataObjects.WIFI> networks = GetGenericConfigObj(config.ConfigurationName, "Networks") as List<DataObjects.WIFI>;
            if (networks != null)
            {
                foreach (DataObjects.WIFI network in networks)
                {
                    // ForgetConfigNetwork is cleared on every entry returned.
                    network.ForgetConfigNetwork = false;
                }
            }
            SetConfigValue(config.ConfigurationName, "Networks", networks);

            // JsonConvert.SerializeObject uses default settings and writes the public members of
            // config. The file therefore reflects the whole object, including values this method
            // did not touch.
            string json = JsonConvert.SerializeObject(config);
            // The path is built by plain concatenation, with no separator added. For example,
            // namedConfigDir "configs/" and ConfigurationName "Store" give "configs/Store.json",
            // so namedConfigDir must end with a separator. File.WriteAllText creates or overwrites
            // the file, and it throws if the directory does not exist.
            System.IO.File.WriteAllText(new StringBuilder().Append(Config.namedConfigDir).Append(config.ConfigurationName).Append(".json").ToString(), json);
        }


    }
}
