/*
 * Brings a named configuration that has no version up to date, and writes the server and
 * registration settings files. UpdateUnversionedConfig resets a long list of settings to fixed
 * defaults and encrypts the passwords and PINs already stored in networks, connected devices and
 * LCK1. It then gives the configuration the current version and writes the whole object as JSON
 * into namedConfigDir. UpdateServerConfig and CreateDefaultServerConfig write serverConfig to
 * serverConfigFile, the latter using a local IPv4 address and port 19830. The static version field
 * set by UpdateServerConfig is what the default server config and the migration stamp, so it
 * should be set before they run. The server and registration writers log exceptions instead of
 * throwing; the migration has no try block, so its failures reach the caller.
 */
using static SellaVio.DataObjects;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;

namespace SellaVio
{
    public static partial class Config
    {
        /// <summary>
        /// Most steps follow one pattern: build a default object, assign it to the config field,
        /// then call SetConfigValue under config.ConfigurationName with the same key as
        /// SettingName. Any value the configuration already held for these settings is overwritten,
        /// not merged. Nothing checks whether a secret is already encrypted, so running the method
        /// twice on one configuration passes the stored ciphertext to Crypt.Encrypt again.
        /// </summary>
        private static void UpdateUnversionedConfig(NamedConfiguration config)
        {
            // Each Generic default here is created with IncludeInOutput = false, and its
            // SettingName matches the key passed to SetConfigValue.
            config.DS0 = new Generic { SettingName = "DS0", Value = "Default", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "DS0", config.DS0);
            config.WVL0 = new Generic { SettingName = "WVL0", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "WVL0", config.WVL0);
            config.LBS0 = new Generic { SettingName = "LBS0", Value = "256K", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "LBS0", config.LBS0);
            // These list settings are replaced with new empty lists, so any entries the
            // configuration had are dropped.
            var clearAppsData = new List<Generic>();
            config.ClearAppsData = clearAppsData;
            SetConfigValue(config.ConfigurationName, "ClearAppsData", config.ClearAppsData);
            var clearAppsCache = new List<Generic>();
            config.ClearAppsCache = clearAppsCache;
            SetConfigValue(config.ConfigurationName, "ClearAppsCache", config.ClearAppsCache);
            var launchApps = new List<Generic>();
            config.LaunchApps = launchApps;
            SetConfigValue(config.ConfigurationName, "LaunchApps", config.LaunchApps);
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
            var adfRules = new List<Generic>();
            config.ADFRules = adfRules;
            SetConfigValue(config.ConfigurationName, "ADFRules", config.ADFRules);
            config.HKS = new Generic { SettingName = "HKS", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "HKS", config.HKS);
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
            // Default secrets are stored only in the form returned by Crypt.Encrypt, the same as
            // the user-supplied passwords encrypted further down.
            config.CPW = new Generic { SettingName = "CPW", Value = Crypt.Encrypt("0000"), IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "CPW", config.CPW);
            config.NPW = new Generic { SettingName = "NPW", Value = Crypt.Encrypt("0000"), IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "NPW", config.NPW);
            // The three enrollment defaults all use ApkType "URL". AVL0 and AW0 take their APK URL
            // from static fields, while MDM0 starts with an empty URL.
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
            // Ethernet falls back to DHCP, so the static address fields are left empty.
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
            // The OS update default is IfNeeded with a "Local" file source and no file name or
            // URL.
            config.OTA = new OSUpdate
            {
                Type = OSUpdateType.IfNeeded,
                FileType = "Local",
                FileName = "",
                URL = "",
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "OTA", config.OTA);
            // BarcodeOption becomes a one-entry list holding Manual2, replacing any earlier
            // selection.
            var barcodeTypes = new List<BarcodeType>();
            barcodeTypes.Add(BarcodeType.Manual2);
            config.BarcodeOption = barcodeTypes;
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
            config.AL0 = new Generic { SettingName = "AL0", Value = "https://www.scanner-vendor.example/scan-demo/android/", IncludeInOutput = false };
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
            config.AL10 = new BrowserData { SettingName = "AL10", History = false, Cookies = false, Cached = false, FormData = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "AL10", config.AL10);
            config.AL11 = new Generic { SettingName = "AL11", Value = Crypt.Encrypt("valberio"), IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "AL11", config.AL11);
            config.AL12 = new Generic { SettingName = "AL12", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "AL12", config.AL12);
            config.AL13 = new Generic { SettingName = "AL13", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "AL13", config.AL13);
            config.AL14 = new AppLyncCert { SettingName = "AL14", Type = "URL", Path = "", FileName = "", Password = "", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "AL14", config.AL14);
            config.AL15 = new Generic { SettingName = "AL15", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "AL15", config.AL15);
            config.QuariDorServiceKey = new Generic { SettingName = "QuariDorServiceKey", Value = Crypt.Encrypt("0000"), IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "QuariDorServiceKey", config.QuariDorServiceKey);
            // Existing networks are kept and rewritten in place. A null list is skipped entirely
            // and not written back.
            if (config.Networks != null)
            {
                foreach (var nw in config.Networks)
                {
                    // W2 networks are retyped to WIFI, and every network with a non-empty
                    // password has it encrypted.
                    if (nw.Type == WifiType.W2)
                        nw.Type = WifiType.WIFI;
                    if (nw.Password != null && nw.Password != "")
                        nw.Password = Crypt.Encrypt(nw.Password);
                    // SaveOnly is true only when the network is neither a configuration network
                    // nor persistent. For example, false/false gives SaveOnly true, and either
                    // flag being true gives false.
                    nw.SaveOnly = !nw.IsConfigurationNetwork && !nw.IsPersistent;
                    nw.HiddenSsid = false;
                    nw.DoNotValidate = false;
                    nw.DoNotProvide = false;
                    // Only PEAP, TLS and TTLS copy the password into CertPassword; every other EAP
                    // method leaves CertPassword unchanged.
                    switch (nw.NetworkEapMethod)
                    {
                        case NetworkEapMethod.PEAP:
                        case NetworkEapMethod.TLS:
                        case NetworkEapMethod.TTLS:
                            // This runs after the encryption above, so CertPassword receives the
                            // password already in its encrypted form.
                            if (nw.Password != null && nw.Password != "")
                                nw.CertPassword = nw.Password;
                            break;
                        default:
                            break;
                    }
                }
                // The list is stored once, after every network has been updated.
                SetConfigValue(config.ConfigurationName, "Networks", config.Networks);
            }
            if (config.ConnectedDevices != null)
            {
                foreach (var device in config.ConnectedDevices)
                {
                    // Null or empty PINs are left as they are; only non-empty ones are encrypted.
                    if (device.DevicePIN != null && device.DevicePIN != "")
                        device.DevicePIN = Crypt.Encrypt(device.DevicePIN);
                }
                SetConfigValue(config.ConfigurationName, "ConnectedDevices", config.ConnectedDevices);
            }
            // LCK1 is stored again only when it holds a non-empty value. The (string) cast throws
            // InvalidCastException if Value holds a non-string object.
            if (config.LCK1.Value != null && (string)config.LCK1.Value != "")
            {
                config.LCK1.Value = Crypt.Encrypt((string)config.LCK1.Value);
                SetConfigValue(config.ConfigurationName, "LCK1", config.LCK1);
            }
            config.B0 = new Generic { SettingName = "B0", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "B0", config.B0);
            config.W0 = new Generic { SettingName = "W0", Value = true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "W0", config.W0);
            config.SL = new Generic { SettingName = "SL", Value = "", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "SL", config.SL);
            config.LCK4 = new Generic { SettingName = "LCK4", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "LCK4", config.LCK4);
            // Downloads is read back from the stored configuration, not from a field on config.
            // The "as" cast gives null when the stored object is not a List<FileDownloads>, and in
            // that case the loop is skipped.
            var Downloads = GetGenericConfigObj(config.ConfigurationName, "Downloads") as List<FileDownloads>;
            if (Downloads != null)
            {
                foreach (var fd in Downloads)
                {
                    fd.Wallpaper = false;
                }
            }
            // SetConfigValue receives whatever the lookup returned, including null.
            SetConfigValue(config.ConfigurationName, "Downloads", Downloads);
            // The static version field is the application version last passed to
            // UpdateServerConfig.
            config.Version = version;
            config.RDA = new Generic { SettingName = "RDA", Value = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "RDA", config.RDA);
            config.PS = new Generic { SettingName = "PS", Value = "None", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "PS", config.PS);
            // Networks are read back through GetGenericConfigObj so that ForgetConfigNetwork can
            // be cleared on each stored entry.
            var networks = GetGenericConfigObj(config.ConfigurationName, "Networks") as List<WIFI>;
            if (networks != null)
            {
                foreach (var nw in networks)
                {
                    nw.ForgetConfigNetwork = false;
                }
            }
            // This runs after every SetConfigValue call, so the file holds the whole updated
            // object. The path is built by plain concatenation, so namedConfigDir needs its
            // trailing separator; an existing file with that name is overwritten.
            var json = JsonConvert.SerializeObject(config);
            File.WriteAllText(namedConfigDir + config.ConfigurationName + ".json", json);
        }
        /// <summary>
        /// Replaces serverConfig with the caller's port, address and certificate path, then writes
        /// it as JSON. It returns false, after logging, if any step throws.
        /// </summary>
        public static bool UpdateServerConfig(int serverPort, string ipAddress, string applicationVersion, string certPath)
        {
            // Set before the try block, so version changes even when writing the file fails. Later
            // calls to CreateDefaultServerConfig and UpdateUnversionedConfig stamp this value.
            version = applicationVersion;
            var success = true;

            try
            {
                serverConfig = new SetupServerConfiguration
                {
                    ServerPort = serverPort,
                    ServerIpAddress = ipAddress,
                    SslCertPath = certPath,
                    Version = version
                };

                if (File.Exists(serverConfigFile))
                {
                    File.Delete(serverConfigFile);
                }

                File.WriteAllText(serverConfigFile, JsonConvert.SerializeObject(serverConfig));
            }
            catch (Exception ex)
            {
                success = false;
                LogException(ex);
            }

            return success;
        }
        public static List<string> GetAvailable(bool includeLoopback)
        {
            var ips = new List<string>();
            var host = Dns.GetHostEntry(Dns.GetHostName());

            foreach (var ip in Dns.GetHostAddresses(Dns.GetHostName()))
            {
                // InterNetwork is IPv4, so IPv6 addresses such as link-local ones are left out.
                if (ip.AddressFamily == AddressFamily.InterNetwork)
                {
                    ips.Add(ip.ToString());
                }
            }

            if (includeLoopback)
            {
                ips.Add("127.0.0.1");
            }

            return ips;
        }
        private static bool CreateDefaultServerConfig()
        {
            var ips = GetAvailable(true);
            var ipAddress = ips[0];
            var success = true;
            try
            {
                // If no file exists at _serverCertPath, that path is stored unchanged. If it does
                // exist, the certificate is copied once into serverCertsDir under a fixed .pfx
                // name and the copy's path is used.
                var path = _serverCertPath;
                if (File.Exists(_serverCertPath))
                {
                    // An existing copy is never overwritten, so a later change to the file at
                    // _serverCertPath is not picked up here.
                    if (!File.Exists(serverCertsDir + "quaridor.pfx"))
                    {
                        File.Copy(_serverCertPath, serverCertsDir + "quaridor.pfx");
                        path = serverCertsDir + "quaridor.pfx";
                    }
                    else
                    {
                        path = serverCertsDir + "quaridor.pfx";
                    }
                }
                serverConfig = new SetupServerConfiguration
                {
                    ServerPort = 19830,
                    ServerIpAddress = ipAddress,
                    SslCertPath = path,
                    Version = version
                };
                // File.WriteAllText replaces any existing serverConfigFile, and the value it
                // writes is also kept in the static serverConfig.
                File.WriteAllText(serverConfigFile, JsonConvert.SerializeObject(serverConfig));
            }
            catch (Exception ex)
            {
                success = false;
                LogException(ex);
            }
            return success;
        }
        /// <summary>
        /// Writes the initial registration settings with DoNotAskAgain false. Failures are only
        /// logged, and the in-memory registrationConfig is set even when the write fails.
        /// </summary>
        private static void CreateDefaultRegistrationConfig()
        {
            try
            {
                registrationConfig = new RegistrationConfiguration
                {
                    DoNotAskAgain = false,
                    AppName = "PriteNix",
                };
                File.WriteAllText(_registrationFile, JsonConvert.SerializeObject(registrationConfig));
            }
            catch (Exception ex)
            {
                LogException(ex);
            }
        }
        /// <summary>
        /// Replaces registrationConfig with a new object rather than editing the current one, so
        /// only DoNotAskAgain and AppName are set and any other properties keep their defaults.
        /// Failures are logged, not reported to the caller.
        /// </summary>
        public static void UpdateDoNotAskAgain()
        {
            try
            {
                registrationConfig = new RegistrationConfiguration
                {
                    DoNotAskAgain = true,
                    AppName = "PriteNix",
                };
                // The old file is deleted before writing. If the delete succeeds but the write
                // throws, no registration file is left on disk.
                if (File.Exists(_registrationFile))
                {
                    File.Delete(_registrationFile);
                }
                File.WriteAllText(_registrationFile, JsonConvert.SerializeObject(registrationConfig));
            }
            catch (Exception ex)
            {
                LogException(ex);
            }
        }
    }
}
