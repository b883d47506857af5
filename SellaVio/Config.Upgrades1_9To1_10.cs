/*
 * Upgrades a stored named configuration in place. Each method assigns fresh default objects to a
 * long series of settings and records each one through Config.SetConfigValue under a key string
 * equal to the property name. It then encrypts secrets still held as plain text, stamps the
 * class-level version and rewrites the configuration's JSON file. UpdateVersion1_9 repeats the
 * default-and-encrypt steps of UpdateVersion1_10, except SL encryption, and then adds B0, W0 and
 * SL, so one call takes a configuration through both sets of additions. Both methods keep
 * Networks, ConnectedDevices and LCK1 apart from the flag and encryption changes;
 * UpdateVersion1_10 also keeps SL. Nothing marks a value as already encrypted, so each method
 * relies on running once on a configuration whose secrets are still plain.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq.Expressions;
using System.Threading;
using Newtonsoft.Json;
using static SellaVio.DataObjects;
using System.Security.Cryptography;

namespace SellaVio
{
    public static partial class Config
    {
        /// <summary>
        /// Requires config.SL and config.LCK1 to be non-null objects, because only their Value is
        /// tested before it is read. Every defaulted setting replaces whatever the configuration
        /// held under that key before.
        /// </summary>
        private static void UpdateVersion1_10(NamedConfiguration config)
        {
            // set to 1.10
            #region 1.10 additions
            // Locdis settings configuration
            config.DS0 = new Generic() { SettingName = "DS0", Value = "Default", IncludeInOutput = false };
            // Each default is written twice: into the typed property and through SetConfigValue
            // with a string key that matches the property name, so a rename has to change both the
            // property and the key.
            Config.SetConfigValue(config.ConfigurationName, "DS0", config.DS0);
            config.WVL0 = new Generic() { SettingName = "WVL0", Value = false, IncludeInOutput = false };
            Config.SetConfigValue(config.ConfigurationName, "WVL0", config.WVL0);

            // LBS0 stores its size as the text "256K", not as a number, so code reading it gets a
            // string.
            config.LBS0 = new Generic() { SettingName = "LBS0", Value = "256K", IncludeInOutput = false };
            Config.SetConfigValue(config.ConfigurationName, "LBS0", config.LBS0);

            // The list settings start empty, so any entries the configuration held under
            // ClearAppsData, ClearAppsCache or LaunchApps are dropped by this upgrade rather than
            // merged.
            List<Generic> ClearAppsData = new List<Generic>();
            config.ClearAppsData = ClearAppsData;
            Config.SetConfigValue(config.ConfigurationName, "ClearAppsData", config.ClearAppsData);

            List<Generic> ClearAppsCache = new List<Generic>();
            config.ClearAppsCache = ClearAppsCache;
            Config.SetConfigValue(config.ConfigurationName, "ClearAppsCache", config.ClearAppsCache);

            List<Generic> LaunchApps = new List<Generic>();
            config.LaunchApps = LaunchApps;
            Config.SetConfigValue(config.ConfigurationName, "LaunchApps", config.LaunchApps);
            // Device configuration

            config.PAD0 = new Generic() { SettingName = "PAD0", Value = -1, IncludeInOutput = false };
            // PAD0 holds the integer -1, while KPM, DBT and similar settings below hold
            // numeric-looking strings; JsonConvert writes -1 as a JSON number and "400" as a JSON
            // string, so readers must expect both shapes.
            Config.SetConfigValue(config.ConfigurationName, "PAD0", config.PAD0);
            config.TRML0 = new Generic() { SettingName = "TRML0", Value = false, IncludeInOutput = false };
            Config.SetConfigValue(config.ConfigurationName, "TRML0", config.TRML0);
            config.TRME0 = new Generic() { SettingName = "TRME0", Value = false, IncludeInOutput = false };
            Config.SetConfigValue(config.ConfigurationName, "TRME0", config.TRME0);

            // Barcode configuration
            config.UPAD = new Generic() { SettingName = "UPAD", Value = true, IncludeInOutput = false };
            // The barcode flags hold boxed bools; UPAD, UPED, UPE1D, EA8D and EA13D start true,
            // and the rest of this group starts false.
            Config.SetConfigValue(config.ConfigurationName, "UPAD", config.UPAD);
            config.UPED = new Generic() { SettingName = "UPED", Value = true, IncludeInOutput = false };
            Config.SetConfigValue(config.ConfigurationName, "UPED", config.UPED);
            config.UPE1D = new Generic() { SettingName = "UPE1D", Value = true, IncludeInOutput = false };
            Config.SetConfigValue(config.ConfigurationName, "UPE1D", config.UPE1D);
            config.C39D = new Generic() { SettingName = "C39D", Value = false, IncludeInOutput = false };
            Config.SetConfigValue(config.ConfigurationName, "C39D", config.C39D);
            config.MSID = new Generic() { SettingName = "MSID", Value = false, IncludeInOutput = false };
            Config.SetConfigValue(config.ConfigurationName, "MSID", config.MSID);
            config.EA8D = new Generic() { SettingName = "EA8D", Value = true, IncludeInOutput = false };
            Config.SetConfigValue(config.ConfigurationName, "EA8D", config.EA8D);
            config.EA13D = new Generic() { SettingName = "EA13D", Value = true, IncludeInOutput = false };
            Config.SetConfigValue(config.ConfigurationName, "EA13D", config.EA13D);
            config.BIST = new Generic() { SettingName = "BIST", Value = false, IncludeInOutput = false };
            Config.SetConfigValue(config.ConfigurationName, "BIST", config.BIST);
            config.UPEA = new Generic() { SettingName = "UPEA", Value = false, IncludeInOutput = false };
            Config.SetConfigValue(config.ConfigurationName, "UPEA", config.UPEA);
            config.UE2A = new Generic() { SettingName = "UE2A", Value = false, IncludeInOutput = false };
            Config.SetConfigValue(config.ConfigurationName, "UE2A", config.UE2A);
            config.TNRM = new Generic() { SettingName = "TNRM", Value = false, IncludeInOutput = false };
            Config.SetConfigValue(config.ConfigurationName, "TNRM", config.TNRM);

            // ADFRules is reset to an empty list like the other list settings, so earlier rules
            // are not carried over.
            List<Generic> ADFRules = new List<Generic>();
            config.ADFRules = ADFRules;
            Config.SetConfigValue(config.ConfigurationName, "ADFRules", config.ADFRules);

            config.HKS = new Generic() { SettingName = "HKS", Value = true, IncludeInOutput = false };
            Config.SetConfigValue(config.ConfigurationName, "HKS", config.HKS);
            // KPM, DBT, IL, SST and DST keep their numbers as strings; DBT is "400", not 400, so a
            // caller doing arithmetic must parse it first.
            config.KPM = new Generic() { SettingName = "KPM", Value = "2", IncludeInOutput = false };
            Config.SetConfigValue(config.ConfigurationName, "KPM", config.KPM);
            config.DBT = new Generic() { SettingName = "DBT", Value = "400", IncludeInOutput = false };
            Config.SetConfigValue(config.ConfigurationName, "DBT", config.DBT);
            config.MC = new Generic() { SettingName = "MC", Value = false, IncludeInOutput = false };
            Config.SetConfigValue(config.ConfigurationName, "MC", config.MC);
            config.DT = new Generic() { SettingName = "DT", Value = false, IncludeInOutput = false };
            Config.SetConfigValue(config.ConfigurationName, "DT", config.DT);
            config.IL = new Generic() { SettingName = "IL", Value = "10", IncludeInOutput = false };
            Config.SetConfigValue(config.ConfigurationName, "IL", config.IL);
            config.SST = new Generic() { SettingName = "SST", Value = "600", IncludeInOutput = false };
            Config.SetConfigValue(config.ConfigurationName, "SST", config.SST);
            config.DST = new Generic() { SettingName = "DST", Value = "200", IncludeInOutput = false };
            Config.SetConfigValue(config.ConfigurationName, "DST", config.DST);
            config.SKE = new Generic() { SettingName = "SKE", Value = false, IncludeInOutput = false };
            Config.SetConfigValue(config.ConfigurationName, "SKE", config.SKE);
            // LED0 is kept as the text "00003F", which preserves its leading zeros; storing it as
            // a number would lose them.
            config.LED0 = new Generic() { SettingName = "LED0", Value = "00003F", IncludeInOutput = false };
            Config.SetConfigValue(config.ConfigurationName, "LED0", config.LED0);
            config.LED1 = new Generic() { SettingName = "LED1", Value = false, IncludeInOutput = false };
            Config.SetConfigValue(config.ConfigurationName, "LED1", config.LED1);

            // all passwords set to "0000" (CPW, NPW, QuariDorServiceKey)
            config.CPW = new Generic() { SettingName = "CPW", Value = Crypt.Encrypt("0000"), IncludeInOutput = false };
            // Crypt.Encrypt runs while the object is built, so CPW holds ciphertext from the start
            // and no later step in this method encrypts it again.
            Config.SetConfigValue(config.ConfigurationName, "CPW", config.CPW);
            config.NPW = new Generic() { SettingName = "NPW", Value = Crypt.Encrypt("0000"), IncludeInOutput = false };
            Config.SetConfigValue(config.ConfigurationName, "NPW", config.NPW);

            // AVL0 -> download link only - no exe
            config.AVL0 = new AvalancheEnrollment() {
                ApkType = "URL", ApkURL = avalancheAgentApkURL, ApkFileName = "", EnrollId = "", Password = "",
                Server = "", DeviceOwner = false, IncludeInOutput = false };
            // AVL0 takes its agent from avalancheAgentApkURL with ApkType "URL"; the file name,
            // enrollment id, password and server are empty strings, not null.
            Config.SetConfigValue(config.ConfigurationName, "AVL0", config.AVL0);

            // MDM0 -> Generic
            config.MDM0 = new GenericMDMEnrollment() {
                ApkType = "URL", ApkURL = "", ApkFileName = "",
                AppName = "", DeviceAdmin = false, DeviceOwner = false, IncludeInOutput = false };
            // MDM0 has ApkType "URL" but an empty ApkURL, so it starts with no download source,
            // and both admin and owner flags are off.
            Config.SetConfigValue(config.ConfigurationName, "MDM0", config.MDM0);

            // AW0 -> AirWatch agent download link
            config.AW0 = new AirWatchEnrollment() { ApkType = "URL", ApkFileName = "",
                ApkURL = airWatchAgentApkURL, CredentialsType = "URL", CredentialsURL = "", CredentialsFileName = "", IncludeInOutput = false};
            // AW0 uses URL sources for the agent and the credentials, but only the agent URL is
            // filled, from airWatchAgentApkURL; CredentialsURL stays empty.
            Config.SetConfigValue(config.ConfigurationName, "AW0", config.AW0);

            config.AL17 = new Generic() { SettingName = "AL17", Value = true, IncludeInOutput = false };
            Config.SetConfigValue(config.ConfigurationName, "AL17", config.AL17);

            config.EIP = new EthernetIp() { Type = EthernetIpType.DHCP, IpAddress = "", SubNet = "", Gateway = "", DNS1 = "", DNS2 = "", IncludeInOutput = false };
            // EIP starts on DHCP, so its address, subnet, gateway and DNS fields are empty
            // strings.
            Config.SetConfigValue(config.ConfigurationName, "EIP", config.EIP);
            config.OTA = new OSUpdate() { Type = OSUpdateType.IfNeeded, FileType = "Local", FileName = "", URL = "", IncludeInOutput = false };
            // OTA uses IfNeeded with FileType "Local" and an empty FileName and URL, so no update
            // source is selected yet.
            Config.SetConfigValue(config.ConfigurationName, "OTA", config.OTA);

            // add barcode options list (MANUAL1: Manual, 2: Manual2, Manual3: Manual3)
            List<BarcodeType> BarcodeOption = new List<BarcodeType>();
            // The option list holds exactly one entry, Manual2, and replaces any options the
            // configuration had before.
            BarcodeOption.Add(BarcodeType.Manual2);
            config.BarcodeOption = BarcodeOption;
            Config.SetConfigValue(config.ConfigurationName, "BarcodeOption", config.BarcodeOption);

            // set default timezone to 0
            config.ET0 = new Generic() { SettingName = "ET0", Value = "0", IncludeInOutput = false };
            // ET0 stores the string "0", not the integer 0, matching the other text-typed numbers.
            Config.SetConfigValue(config.ConfigurationName, "ET0", config.ET0);

            //FS Config (CS - Disable FileSystem Config; LF - Lock Files)
            config.CS = new Generic() { SettingName = "CS", Value = false, IncludeInOutput = false };
            Config.SetConfigValue(config.ConfigurationName, "CS", config.CS);
            config.LF = new Generic() { SettingName = "LF", Value = false, IncludeInOutput = false };
            Config.SetConfigValue(config.ConfigurationName, "LF", config.LF);

            // Applync Setting
            config.AL16 = new Generic() { SettingName = "AL16", Value = false, IncludeInOutput = false };
            Config.SetConfigValue(config.ConfigurationName, "AL16", config.AL16);
            config.AC2 = new Generic() { SettingName = "AC2", Value = true, IncludeInOutput = false };
            Config.SetConfigValue(config.ConfigurationName, "AC2", config.AC2);
            // AL0 holds a fixed web address as a string; the other settings in this group are
            // bools, apart from AL5 and the typed objects below.
            config.AL0 = new Generic() { SettingName = "AL0", Value = "https://www.scanner-vendor.example/scan-demo/android/", IncludeInOutput = false };
            Config.SetConfigValue(config.ConfigurationName, "AL0", config.AL0);
            config.AL1 = new Generic() { SettingName = "AL1", Value = false, IncludeInOutput = false };
            Config.SetConfigValue(config.ConfigurationName, "AL1", config.AL1);
            config.AL5 = new Generic() { SettingName = "AL5", Value = 100, IncludeInOutput = false };
            // AL5 is the integer 100, unlike the string-typed numbers earlier in this method.
            Config.SetConfigValue(config.ConfigurationName, "AL5", config.AL5);
            config.AL6 = new Generic() { SettingName = "AL6", Value = false, IncludeInOutput = false };
            Config.SetConfigValue(config.ConfigurationName, "AL6", config.AL6);
            config.AL7 = new Generic() { SettingName = "AL7", Value = true, IncludeInOutput = false };
            Config.SetConfigValue(config.ConfigurationName, "AL7", config.AL7);
            config.AL8 = new Generic() { SettingName = "AL8", Value = true, IncludeInOutput = false };
            Config.SetConfigValue(config.ConfigurationName, "AL8", config.AL8);
            config.AL9 = new Generic() { SettingName = "AL9", Value = true, IncludeInOutput = false };
            Config.SetConfigValue(config.ConfigurationName, "AL9", config.AL9);
            // AL10 is a BrowserData object rather than a Generic, with History, Cookies, Cached
            // and FormData all false, so readers have to cast to BrowserData, not read Value.
            config.AL10 = new BrowserData() {
                SettingName = "AL10",
                History = false, Cookies = false, Cached = false,
                FormData = false, IncludeInOutput = false
            };
            Config.SetConfigValue(config.ConfigurationName, "AL10", config.AL10);
            // AL11 is passed through Crypt.Encrypt like CPW and NPW, so the saved value is
            // ciphertext.
            config.AL11 = new Generic() { SettingName = "AL11", Value = Crypt.Encrypt("valberio"), IncludeInOutput = false };
            Config.SetConfigValue(config.ConfigurationName, "AL11", config.AL11);
            config.AL12 = new Generic() { SettingName = "AL12", Value = true, IncludeInOutput = false };
            Config.SetConfigValue(config.ConfigurationName, "AL12", config.AL12);
            config.AL13 = new Generic() { SettingName = "AL13", Value = false, IncludeInOutput = false };
            Config.SetConfigValue(config.ConfigurationName, "AL13", config.AL13);
            // AL14 is an AppLyncCert with Type "URL" and empty Path, FileName and Password, so no
            // certificate source is set.
            config.AL14 = new AppLyncCert() { SettingName = "AL14", Type = "URL", Path = "", FileName = "", Password = "", IncludeInOutput = false };
            Config.SetConfigValue(config.ConfigurationName, "AL14", config.AL14);
            config.AL15 = new Generic() { SettingName = "AL15", Value = false, IncludeInOutput = false };
            Config.SetConfigValue(config.ConfigurationName, "AL15", config.AL15);
            // The service key is built the same way as CPW, so it too is stored encrypted from the
            // moment it is assigned.
            config.QuariDorServiceKey = new Generic() { SettingName = "QuariDorServiceKey", Value = Crypt.Encrypt("0000"), IncludeInOutput = false };
            Config.SetConfigValue(config.ConfigurationName, "QuariDorServiceKey", config.QuariDorServiceKey);


            // Wi-Fi configuration

            /* Network Configurations */

            if (config.Networks != null)
            {
                // encrypt all passwords saved in Wi-Fi Configuration
                foreach (WIFI network in config.Networks)
                {
                    /* Unified Network Type */
                    if(network.Type == WifiType.W2)
                    {
                        // W2 entries are folded into WIFI; networks of any other type keep their
                        // Type.
                        network.Type = WifiType.WIFI;
                    }
                    /* encrypting passwords */
                    // add null check and empty field check
                    if (network.Password != null && network.Password != "")
                    {
                        // Only non-empty passwords go through Encrypt; null and "" stay as they
                        // are. The code does not check whether Password is already ciphertext, so
                        // a second run would encrypt it again.
                        network.Password = Crypt.Encrypt(network.Password);
                    }

                    // SaveOnly becomes true only when the network is neither the configuration
                    // network nor persistent: IsConfigurationNetwork false and IsPersistent false
                    // give true, while either flag true gives false. Any earlier SaveOnly value is
                    // overwritten.
                    network.SaveOnly = !network.IsConfigurationNetwork && !network.IsPersistent;
                    // HiddenSsid, DoNotValidate and DoNotProvide are reset to false for every
                    // network, discarding what the stored configuration had.
                    network.HiddenSsid = false;
                    network.DoNotValidate = false;
                    network.DoNotProvide = false;
                    // Only PEAP, TLS and TTLS networks reach the CertPassword copy; for any other
                    // method CertPassword is left untouched.
                    NetworkEapMethod netEapMethod = network.NetworkEapMethod;
                    if(netEapMethod == NetworkEapMethod.PEAP || netEapMethod == NetworkEapMethod.TLS || netEapMethod == NetworkEapMethod.TTLS)
                    {
                        // CertPassword is overwritten only when a password exists; an empty or
                        // null Password leaves any earlier CertPassword in place.
                        if(network.Password != null && network.Password != "")
                        {
                            // This copy runs after the encryption step above, so CertPassword
                            // receives the same encrypted text as Password.
                            network.CertPassword = network.Password;
                        }
                    }
                }
                // The list is saved once, after the loop, so SetConfigValue sees every network
                // with all changes applied. A null Networks skips this whole block and stays null
                // rather than becoming an empty list.
                Config.SetConfigValue(config.ConfigurationName, "Networks", config.Networks);


            }

            // Bluetooth configuration
            // Array encryption
            if (config.ConnectedDevices != null)
            {
                // Setting DevicePIN through the loop variable changes the objects inside
                // ConnectedDevices itself; the language only allows this assignment because BT is
                // a reference type.
                foreach (BT devices in config.ConnectedDevices)
                {
                    // Devices with a null or empty PIN keep it as is, so only real PINs become
                    // ciphertext.
                    if (devices.DevicePIN != null && devices.DevicePIN != "")
                    {
                        devices.DevicePIN = Crypt.Encrypt(devices.DevicePIN);
                    }
                }
                // Saved only when ConnectedDevices exists; a null list is neither saved here nor
                // replaced.
                Config.SetConfigValue(config.ConfigurationName, "ConnectedDevices", config.ConnectedDevices);
            }


            // Security configuration (SL, LCK1/Advanced Security)
            // Encrypt Password / Check Empty Field
            if(config.SL.Value != null)
            {
                // The cast expects Value to be a string, and any other non-null type throws
                // InvalidCastException here. For example, a Value of "1234" becomes
                // Crypt.Encrypt("1234"), while "" is left as it is.
                if((string)config.SL.Value != "")
                {
                    config.SL.Value = Crypt.Encrypt((string)config.SL.Value);
                    // SetConfigValue runs for SL only when it was encrypted; an empty SL is not
                    // re-sent here, although the JSON file written at the end still contains it.
                    Config.SetConfigValue(config.ConfigurationName, "SL", config.SL);
                }

            }

            // LCK1 follows the same rule as SL: the object must exist, a non-empty string Value is
            // encrypted and saved, and null or "" is left alone.
            if(config.LCK1.Value != null)
            {
                // Encrypt Password / Check Empty Field
                if ((string)config.LCK1.Value != "")
                {
                    config.LCK1.Value = Crypt.Encrypt((string)config.LCK1.Value);
                    Config.SetConfigValue(config.ConfigurationName, "LCK1", config.LCK1);
                }
            }
            #endregion

            #region Other Uncategorized Items
            // version comes from the class, not from a literal, so the file is stamped with
            // whatever version the class currently defines.
            config.Version = version;
            // The whole object is serialized, including the settings set above, with secrets
            // already in encrypted form.
            string json = JsonConvert.SerializeObject(config);
            // namedConfigDir is joined directly to the name with no separator, so it must end with
            // one; for example "configs/" and "Store" give "configs/Store.json". WriteAllText
            // replaces any existing file of that name.
            File.WriteAllText($"{namedConfigDir}{config.ConfigurationName}.json", json);
            #endregion
        }

        /// <summary>
        /// Requires config.LCK1 to be a non-null object; SL need not exist on entry, because this
        /// method never reads it and creates it in the 1.9 block below.
        /// </summary>
        private static void UpdateVersion1_9(NamedConfiguration config)
        {
            // set to 1.10
            #region 1.10 additions
            // Locdis settings configuration
            config.DS0 = new Generic() { SettingName = "DS0", Value = "Default", IncludeInOutput = false };
            // These defaults repeat those of UpdateVersion1_10 in the same order; a change to
            // either list has to be made in both methods, or the two upgrade paths will produce
            // different settings.
            Config.SetConfigValue(config.ConfigurationName, "DS0", config.DS0);
            config.WVL0 = new Generic() { SettingName = "WVL0", Value = false, IncludeInOutput = false };
            Config.SetConfigValue(config.ConfigurationName, "WVL0", config.WVL0);

            config.LBS0 = new Generic() { SettingName = "LBS0", Value = "256K", IncludeInOutput = false };
            Config.SetConfigValue(config.ConfigurationName, "LBS0", config.LBS0);

            List<Generic> ClearAppsData = new List<Generic>();
            config.ClearAppsData = ClearAppsData;
            Config.SetConfigValue(config.ConfigurationName, "ClearAppsData", config.ClearAppsData);

            List<Generic> ClearAppsCache = new List<Generic>();
            config.ClearAppsCache = ClearAppsCache;
            Config.SetConfigValue(config.ConfigurationName, "ClearAppsCache", config.ClearAppsCache);

            List<Generic> LaunchApps = new List<Generic>();
            config.LaunchApps = LaunchApps;
            // As in UpdateVersion1_10, the list settings are reset to fresh empty lists, so
            // earlier entries are lost.
            Config.SetConfigValue(config.ConfigurationName, "LaunchApps", config.LaunchApps);
            // Device configuration

            config.PAD0 = new Generic() { SettingName = "PAD0", Value = -1, IncludeInOutput = false };
            // PAD0 is an integer here too, so its JSON shape differs from the string-typed numbers
            // that follow.
            Config.SetConfigValue(config.ConfigurationName, "PAD0", config.PAD0);
            config.TRML0 = new Generic() { SettingName = "TRML0", Value = false, IncludeInOutput = false };
            Config.SetConfigValue(config.ConfigurationName, "TRML0", config.TRML0);
            config.TRME0 = new Generic() { SettingName = "TRME0", Value = false, IncludeInOutput = false };
            Config.SetConfigValue(config.ConfigurationName, "TRME0", config.TRME0);

            // Barcode configuration
            config.UPAD = new Generic() { SettingName = "UPAD", Value = true, IncludeInOutput = false };
            Config.SetConfigValue(config.ConfigurationName, "UPAD", config.UPAD);
            config.UPED = new Generic() { SettingName = "UPED", Value = true, IncludeInOutput = false };
            Config.SetConfigValue(config.ConfigurationName, "UPED", config.UPED);
            config.UPE1D = new Generic() { SettingName = "UPE1D", Value = true, IncludeInOutput = false };
            Config.SetConfigValue(config.ConfigurationName, "UPE1D", config.UPE1D);
            config.C39D = new Generic() { SettingName = "C39D", Value = false, IncludeInOutput = false };
            Config.SetConfigValue(config.ConfigurationName, "C39D", config.C39D);
            config.MSID = new Generic() { SettingName = "MSID", Value = false, IncludeInOutput = false };
            Config.SetConfigValue(config.ConfigurationName, "MSID", config.MSID);
            config.EA8D = new Generic() { SettingName = "EA8D", Value = true, IncludeInOutput = false };
            Config.SetConfigValue(config.ConfigurationName, "EA8D", config.EA8D);
            config.EA13D = new Generic() { SettingName = "EA13D", Value = true, IncludeInOutput = false };
            Config.SetConfigValue(config.ConfigurationName, "EA13D", config.EA13D);
            config.BIST = new Generic() { SettingName = "BIST", Value = false, IncludeInOutput = false };
            Config.SetConfigValue(config.ConfigurationName, "BIST", config.BIST);
            config.UPEA = new Generic() { SettingName = "UPEA", Value = false, IncludeInOutput = false };
            Config.SetConfigValue(config.ConfigurationName, "UPEA", config.UPEA);
            config.UE2A = new Generic() { SettingName = "UE2A", Value = false, IncludeInOutput = false };
            Config.SetConfigValue(config.ConfigurationName, "UE2A", config.UE2A);
            config.TNRM = new Generic() { SettingName = "TNRM", Value = false, IncludeInOutput = false };
            Config.SetConfigValue(config.ConfigurationName, "TNRM", config.TNRM);

            List<Generic> ADFRules = new List<Generic>();
            config.ADFRules = ADFRules;
            // ADFRules is replaced, not merged, on this path as well.
            Config.SetConfigValue(config.ConfigurationName, "ADFRules", config.ADFRules);

            config.HKS = new Generic() { SettingName = "HKS", Value = true, IncludeInOutput = false };
            Config.SetConfigValue(config.ConfigurationName, "HKS", config.HKS);
            config.KPM = new Generic() { SettingName = "KPM", Value = "2", IncludeInOutput = false };
            Config.SetConfigValue(config.ConfigurationName, "KPM", config.KPM);
            config.DBT = new Generic() { SettingName = "DBT", Value = "400", IncludeInOutput = false };
            Config.SetConfigValue(config.ConfigurationName, "DBT", config.DBT);
            config.MC = new Generic() { SettingName = "MC", Value = false, IncludeInOutput = false };
            Config.SetConfigValue(config.ConfigurationName, "MC", config.MC);
            config.DT = new Generic() { SettingName = "DT", Value = false, IncludeInOutput = false };
            Config.SetConfigValue(config.ConfigurationName, "DT", config.DT);
            // IL is the string "10", so it serializes as a JSON string, not a number.
            config.IL = new Generic() { SettingName = "IL", Value = "10", IncludeInOutput = false };
            Config.SetConfigValue(config.ConfigurationName, "IL", config.IL);
            config.SST = new Generic() { SettingName = "SST", Value = "600", IncludeInOutput = false };
            Config.SetConfigValue(config.ConfigurationName, "SST", config.SST);
            config.DST = new Generic() { SettingName = "DST", Value = "200", IncludeInOutput = false };
            Config.SetConfigValue(config.ConfigurationName, "DST", config.DST);
            config.SKE = new Generic() { SettingName = "SKE", Value = false, IncludeInOutput = false };
            Config.SetConfigValue(config.ConfigurationName, "SKE", config.SKE);
            config.LED0 = new Generic() { SettingName = "LED0", Value = "00003F", IncludeInOutput = false };
            Config.SetConfigValue(config.ConfigurationName, "LED0", config.LED0);
            config.LED1 = new Generic() { SettingName = "LED1", Value = false, IncludeInOutput = false };
            Config.SetConfigValue(config.ConfigurationName, "LED1", config.LED1);

            // all passwords set to "0000" (CPW, NPW, QuariDorServiceKey)
            config.CPW = new Generic() { SettingName = "CPW", Value = Crypt.Encrypt("0000"), IncludeInOutput = false };
            // CPW and NPW are encrypted when they are created, so the Wi-Fi and Bluetooth loops
            // below never touch them.
            Config.SetConfigValue(config.ConfigurationName, "CPW", config.CPW);
            config.NPW = new Generic() { SettingName = "NPW", Value = Crypt.Encrypt("0000"), IncludeInOutput = false };
            Config.SetConfigValue(config.ConfigurationName, "NPW", config.NPW);

            // AVL0 -> download link only - no exe
            config.AVL0 = new AvalancheEnrollment() {
                ApkType = "URL", ApkURL = avalancheAgentApkURL, ApkFileName = "", EnrollId = "", Password = "",
                Server = "", DeviceOwner = false, IncludeInOutput = false };
            // AVL0 relies on avalancheAgentApkURL just as in UpdateVersion1_10, so both paths
            // share one agent source.
            Config.SetConfigValue(config.ConfigurationName, "AVL0", config.AVL0);

            // MDM0 -> Generic
            config.MDM0 = new GenericMDMEnrollment() {
                ApkType = "URL", ApkURL = "", ApkFileName = "",
                AppName = "", DeviceAdmin = false, DeviceOwner = false, IncludeInOutput = false };
            Config.SetConfigValue(config.ConfigurationName, "MDM0", config.MDM0);

            // AW0 -> AirWatch agent download link
            config.AW0 = new AirWatchEnrollment() { ApkType = "URL", ApkFileName = "",
                ApkURL = airWatchAgentApkURL, CredentialsType = "URL", CredentialsURL = "", CredentialsFileName = "", IncludeInOutput = false};
            Config.SetConfigValue(config.ConfigurationName, "AW0", config.AW0);

            config.AL17 = new Generic() { SettingName = "AL17", Value = true, IncludeInOutput = false };
            Config.SetConfigValue(config.ConfigurationName, "AL17", config.AL17);

            config.EIP = new EthernetIp() { Type = EthernetIpType.DHCP, IpAddress = "", SubNet = "", Gateway = "", DNS1 = "", DNS2 = "", IncludeInOutput = false };
            // DHCP again leaves every static address field as an empty string.
            Config.SetConfigValue(config.ConfigurationName, "EIP", config.EIP);
            config.OTA = new OSUpdate() { Type = OSUpdateType.IfNeeded, FileType = "Local", FileName = "", URL = "", IncludeInOutput = false };
            Config.SetConfigValue(config.ConfigurationName, "OTA", config.OTA);

            // add barcode options list (MANUAL1: Manual, 2: Manual2, Manual3: Manual3)
            List<BarcodeType> BarcodeOption = new List<BarcodeType>();
            // A single Manual2 entry, replacing any earlier barcode options.
            BarcodeOption.Add(BarcodeType.Manual2);
            config.BarcodeOption = BarcodeOption;
            Config.SetConfigValue(config.ConfigurationName, "BarcodeOption", config.BarcodeOption);

            // set default timezone to 0
            config.ET0 = new Generic() { SettingName = "ET0", Value = "0", IncludeInOutput = false };
            Config.SetConfigValue(config.ConfigurationName, "ET0", config.ET0);

            //FS Config (CS - Disable FileSystem Config; LF - Lock Files)
            config.CS = new Generic() { SettingName = "CS", Value = false, IncludeInOutput = false };
            Config.SetConfigValue(config.ConfigurationName, "CS", config.CS);
            config.LF = new Generic() { SettingName = "LF", Value = false, IncludeInOutput = false };
            Config.SetConfigValue(config.ConfigurationName, "LF", config.LF);

            // Applync Setting
            config.AL16 = new Generic() { SettingName = "AL16", Value = false, IncludeInOutput = false };
            // The group from AL16 through AL15 matches UpdateVersion1_10 setting for setting,
            // including AL10's BrowserData type and AL14's AppLyncCert type.
            Config.SetConfigValue(config.ConfigurationName, "AL16", config.AL16);
            config.AC2 = new Generic() { SettingName = "AC2", Value = true, IncludeInOutput = false };
            Config.SetConfigValue(config.ConfigurationName, "AC2", config.AC2);
            config.AL0 = new Generic() { SettingName = "AL0", Value = "https://www.scanner-vendor.example/scan-demo/android/", IncludeInOutput = false };
            Config.SetConfigValue(config.ConfigurationName, "AL0", config.AL0);
            config.AL1 = new Generic() { SettingName = "AL1", Value = false, IncludeInOutput = false };
            Config.SetConfigValue(config.ConfigurationName, "AL1", config.AL1);
            config.AL5 = new Generic() { SettingName = "AL5", Value = 100, IncludeInOutput = false };
            Config.SetConfigValue(config.ConfigurationName, "AL5", config.AL5);
            config.AL6 = new Generic() { SettingName = "AL6", Value = false, IncludeInOutput = false };
            Config.SetConfigValue(config.ConfigurationName, "AL6", config.AL6);
            config.AL7 = new Generic() { SettingName = "AL7", Value = true, IncludeInOutput = false };
            Config.SetConfigValue(config.ConfigurationName, "AL7", config.AL7);
            config.AL8 = new Generic() { SettingName = "AL8", Value = true, IncludeInOutput = false };
            Config.SetConfigValue(config.ConfigurationName, "AL8", config.AL8);
            config.AL9 = new Generic() { SettingName = "AL9", Value = true, IncludeInOutput = false };
            Config.SetConfigValue(config.ConfigurationName, "AL9", config.AL9);
            config.AL10 = new BrowserData() {
                SettingName = "AL10",
                History = false, Cookies = false, Cached = false,
                FormData = false, IncludeInOutput = false
            };
            Config.SetConfigValue(config.ConfigurationName, "AL10", config.AL10);
            // AL11 is stored as ciphertext on this path too.
            config.AL11 = new Generic() { SettingName = "AL11", Value = Crypt.Encrypt("valberio"), IncludeInOutput = false };
            Config.SetConfigValue(config.ConfigurationName, "AL11", config.AL11);
            config.AL12 = new Generic() { SettingName = "AL12", Value = true, IncludeInOutput = false };
            Config.SetConfigValue(config.ConfigurationName, "AL12", config.AL12);
            config.AL13 = new Generic() { SettingName = "AL13", Value = false, IncludeInOutput = false };
            Config.SetConfigValue(config.ConfigurationName, "AL13", config.AL13);
            config.AL14 = new AppLyncCert() { SettingName = "AL14", Type = "URL", Path = "", FileName = "", Password = "", IncludeInOutput = false };
            Config.SetConfigValue(config.ConfigurationName, "AL14", config.AL14);
            config.AL15 = new Generic() { SettingName = "AL15", Value = false, IncludeInOutput = false };
            Config.SetConfigValue(config.ConfigurationName, "AL15", config.AL15);
            // The service key is built encrypted, like CPW and NPW above.
            config.QuariDorServiceKey = new Generic() { SettingName = "QuariDorServiceKey", Value = Crypt.Encrypt("0000"), IncludeInOutput = false };
            Config.SetConfigValue(config.ConfigurationName, "QuariDorServiceKey", config.QuariDorServiceKey);


            // Wi-Fi configuration

            /* Network Configurations */

            if (config.Networks != null)
            {
                // encrypt all passwords saved in Wi-Fi Configuration
                foreach (WIFI network in config.Networks)
                {
                    /* Unified Network Type */
                    if(network.Type == WifiType.W2)
                    {
                        // W2 networks become WIFI; all other types are kept.
                        network.Type = WifiType.WIFI;
                    }
                    /* encrypting passwords */
                    // add null check and empty field check
                    if (network.Password != null && network.Password != "")
                    {
                        // As in UpdateVersion1_10, a non-empty password is encrypted with no check
                        // for earlier encryption, so this path also relies on plain input.
                        network.Password = Crypt.Encrypt(network.Password);
                    }

                    // Same rule as in UpdateVersion1_10: true only when both
                    // IsConfigurationNetwork and IsPersistent are false.
                    network.SaveOnly = !network.IsConfigurationNetwork && !network.IsPersistent;
                    network.HiddenSsid = false;
                    network.DoNotValidate = false;
                    network.DoNotProvide = false;
                    // The CertPassword copy again covers only PEAP, TLS and TTLS.
                    NetworkEapMethod netEapMethod = network.NetworkEapMethod;
                    if(netEapMethod == NetworkEapMethod.PEAP || netEapMethod == NetworkEapMethod.TLS || netEapMethod == NetworkEapMethod.TTLS)
                    {
                        if(network.Password != null && network.Password != "")
                        {
                            // This copy runs after the encryption step above, so CertPassword
                            // receives the same encrypted text as Password.
                            network.CertPassword = network.Password;
                        }
                    }
                }
                // Saved after the loop so the stored list holds the final values; a null Networks
                // is skipped.
                Config.SetConfigValue(config.ConfigurationName, "Networks", config.Networks);


            }

            // Bluetooth configuration
            // Array encryption
            if (config.ConnectedDevices != null)
            {
                foreach (BT devices in config.ConnectedDevices)
                {
                    if (devices.DevicePIN != null && devices.DevicePIN != "")
                    {
                        // PINs are encrypted in place in the list's own objects, and empty or null
                        // PINs stay unchanged.
                        devices.DevicePIN = Crypt.Encrypt(devices.DevicePIN);
                    }
                }
                Config.SetConfigValue(config.ConfigurationName, "ConnectedDevices", config.ConnectedDevices);
            }


            // Security configuration (LCK1/Advanced Security)
            // Encrypt Password / Check Empty Field
            if(config.LCK1.Value != null)
            {
                // Encrypt Password / Check Empty Field
                if ((string)config.LCK1.Value != "")
                {
                    // Only LCK1 is encrypted in this security block; the cast requires a string
                    // Value, and config.LCK1 itself must not be null.
                    config.LCK1.Value = Crypt.Encrypt((string)config.LCK1.Value);
                    // Saved only when the value was encrypted; a null or empty LCK1 is not re-sent
                    // here.
                    Config.SetConfigValue(config.ConfigurationName, "LCK1", config.LCK1);
                }
            }
            #endregion

            #region 1.9 additions
            // set to 1.9
            // B0
            config.B0 = new Generic() { SettingName = "B0", Value = true, IncludeInOutput = false };
            // B0 and W0 both default to true and overwrite any earlier values.
            Config.SetConfigValue(config.ConfigurationName, "B0", config.B0);
            // W0
            config.W0 = new Generic() { SettingName = "W0", Value = true, IncludeInOutput = false };
            Config.SetConfigValue(config.ConfigurationName, "W0", config.W0);
            // SL
            config.SL = new Generic() { SettingName = "SL", Value = "", IncludeInOutput = false };
            // No SL encryption runs in this method, so this empty value is what gets saved;
            // UpdateVersion1_10 also skips encryption for "", so an empty SL comes out the same
            // either way.
            Config.SetConfigValue(config.ConfigurationName, "SL", config.SL);
            #endregion


            #region Other Uncategorized Items
            // If the write below throws, the in-memory config and the earlier SetConfigValue calls
            // keep their changes; nothing here rolls them back.
            config.Version = version;
            string json = JsonConvert.SerializeObject(config);
            // The file path is built as in UpdateVersion1_10, so namedConfigDir must end with a
            // separator, and an existing file of that name is overwritten.
            File.WriteAllText($"{namedConfigDir}{config.ConfigurationName}.json", json);
            #endregion
        }
    }
}
