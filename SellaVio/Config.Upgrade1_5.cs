/*
 * Upgrades one named configuration in place: it adds a block of new settings with fixed defaults,
 * rewrites existing Wi-Fi, Bluetooth, LCK1 and download entries, then stamps the version and
 * writes the whole object to disk as JSON. Each new or changed value is set on the
 * NamedConfiguration object and also handed to SetConfigValue under the configuration's name and a
 * key string, so the object and the stored per-key values carry the same data. Passwords, PINs and
 * similar secrets pass through Crypt.Encrypt before they are stored. Serialization runs last, so
 * the file holds every change made above it.
 */
namespace SellaVio
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using static SellaVio.DataObjects;

    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;

    /// <summary>
    /// Config class
    /// </summary>
    public static partial class Config
    {
        /// <summary>
        /// Mutates the caller's config directly and returns nothing; the result is the changed
        /// object plus the rewritten JSON file. The encryption steps encrypt whatever value is
        /// currently stored, so the input is expected to hold plain-text passwords and PINs, and
        /// running this a second time on the same data would encrypt already-encrypted values
        /// again.
        /// </summary>
        private static void UpdateVersion1_5(NamedConfiguration config)
        {
            // Add New settings
            config.DS0 = new Generic() { SettingName = "DS0", Value = "Default", IncludeInOutput = false };
            // Each new setting follows the same two steps: build the object on config, then
            // register it with SetConfigValue using the same key string. The key passed here and
            // the SettingName inside the object are separate literals, so renaming one without the
            // other leaves them out of step. IncludeInOutput is false on every object created in
            // this method that has that property.
            SetConfigValue(config.ConfigurationName, "DS0", config.DS0);
            // The explicit casts fix the boxed runtime type held in Value: WVL0 holds a bool,
            // while DS0 and LBS0 hold strings. A later cast to a different type fails at run time,
            // which is what the (string) cast on LCK1 further down relies on.
            config.WVL0 = new Generic() { SettingName = "WVL0", Value = (bool)false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "WVL0", config.WVL0);
            config.LBS0 = new Generic() { SettingName = "LBS0", Value = "256K", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "LBS0", config.LBS0);

            // The app lists start as empty lists, not null, so each key is stored with zero
            // entries.
            List<Generic> clearAppsData = new List<Generic>();
            config.ClearAppsData = clearAppsData;
            SetConfigValue(config.ConfigurationName, "ClearAppsData", config.ClearAppsData);

            List<Generic> clearAppsCache = new List<Generic>();
            config.ClearAppsCache = clearAppsCache;
            SetConfigValue(config.ConfigurationName, "ClearAppsCache", config.ClearAppsCache);

            List<Generic> launchApps = new List<Generic>();
            config.LaunchApps = launchApps;
            SetConfigValue(config.ConfigurationName, "LaunchApps", config.LaunchApps);

            // PAD0 holds a boxed int, -1, not the string "-1".
            config.PAD0 = new Generic() { SettingName = "PAD0", Value = (int)-1, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "PAD0", config.PAD0);
            config.TRML0 = new Generic() { SettingName = "TRML0", Value = (bool)false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "TRML0", config.TRML0);
            config.TRME0 = new Generic() { SettingName = "TRME0", Value = (bool)false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "TRME0", config.TRME0);
            config.UPAD = new Generic() { SettingName = "UPAD", Value = (bool)true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "UPAD", config.UPAD);
            config.UPED = new Generic() { SettingName = "UPED", Value = (bool)true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "UPED", config.UPED);
            config.UPE1D = new Generic() { SettingName = "UPE1D", Value = (bool)true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "UPE1D", config.UPE1D);
            config.C39D = new Generic() { SettingName = "C39D", Value = (bool)false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "C39D", config.C39D);
            config.MSID = new Generic() { SettingName = "MSID", Value = (bool)false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "MSID", config.MSID);
            config.EA8D = new Generic() { SettingName = "EA8D", Value = (bool)true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "EA8D", config.EA8D);
            config.EA13D = new Generic() { SettingName = "EA13D", Value = (bool)true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "EA13D", config.EA13D);
            config.BIST = new Generic() { SettingName = "BIST", Value = (bool)false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "BIST", config.BIST);
            config.UPEA = new Generic() { SettingName = "UPEA", Value = (bool)false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "UPEA", config.UPEA);
            config.UE2A = new Generic() { SettingName = "UE2A", Value = (bool)false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "UE2A", config.UE2A);
            config.TNRM = new Generic() { SettingName = "TNRM", Value = (bool)false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "TNRM", config.TNRM);

            // ADFRules, like the app lists above, is stored as an empty list rather than null.
            List<Generic> adfRules = new List<Generic>();
            config.ADFRules = adfRules;
            SetConfigValue(config.ConfigurationName, "ADFRules", config.ADFRules);

            config.HKS = new Generic() { SettingName = "HKS", Value = (bool)true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "HKS", config.HKS);
            // KPM, DBT, IL, SST and DST keep numeric-looking defaults as strings ("2", "400",
            // "10", "600", "200"), unlike AL5 below, which stores the int 100; the two box
            // differently and cannot be cast back interchangeably.
            config.KPM = new Generic() { SettingName = "KPM", Value = "2", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "KPM", config.KPM);
            config.DBT = new Generic() { SettingName = "DBT", Value = "400", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "DBT", config.DBT);
            config.MC = new Generic() { SettingName = "MC", Value = (bool)false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "MC", config.MC);
            config.DT = new Generic() { SettingName = "DT", Value = (bool)false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "DT", config.DT);
            config.IL = new Generic() { SettingName = "IL", Value = "10", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "IL", config.IL);
            config.SST = new Generic() { SettingName = "SST", Value = "600", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "SST", config.SST);
            config.DST = new Generic() { SettingName = "DST", Value = "200", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "DST", config.DST);
            config.SKE = new Generic() { SettingName = "SKE", Value = (bool)false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "SKE", config.SKE);

            config.LED0 = new Generic() { SettingName = "LED0", Value = "00003F", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "LED0", config.LED0);
            config.LED1 = new Generic() { SettingName = "LED1", Value = (bool)false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "LED1", config.LED1);
            // CPW and NPW store the output of Crypt.Encrypt rather than the literal, so these
            // defaults exist in Value only in encrypted form, matching how existing Wi-Fi
            // passwords and Bluetooth PINs are converted further down.
            config.CPW = new Generic() { SettingName = "CPW", Value = Crypt.Encrypt("0000"), IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "CPW", config.CPW);
            config.NPW = new Generic() { SettingName = "NPW", Value = Crypt.Encrypt("0000"), IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "NPW", config.NPW);

            // The enrollment objects each default ApkType to "URL"; AVL0 and AW0 take their APK
            // URL from static fields of this class, while MDM0's URL and each of the file names
            // start as empty strings. DeviceOwner starts false on both objects that have it.
            config.AVL0 = new AvalancheEnrollment() { ApkType = "URL", ApkURL = avalancheAgentApkURL, ApkFileName = "", EnrollId = "", Password = "", Server = "", DeviceOwner = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "AVL0", config.AVL0);
            config.MDM0 = new GenericMDMEnrollment() { ApkType = "URL", ApkURL = "", ApkFileName = "", AppName = "", DeviceAdmin = false, DeviceOwner = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "MDM0", config.MDM0);

            // CredentialsType is also "URL", but CredentialsURL starts empty, so no credentials
            // source is set by default.
            config.AW0 = new AirWatchEnrollment() { ApkType = "URL", ApkFileName = "", ApkURL = airWatchAgentApkURL, CredentialsType = "URL", CredentialsURL = "", CredentialsFileName = "", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "AW0", config.AW0);

            config.AL17 = new Generic() { SettingName = "AL17", Value = (bool)true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "AL17", config.AL17);

            // EIP starts in DHCP mode, so the address, subnet, gateway and both DNS fields are
            // empty strings rather than null.
            config.EIP = new EthernetIp() { Type = EthernetIpType.DHCP, IpAddress = "", SubNet = "", Gateway = "", DNS1 = "", DNS2 = "", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "EIP", config.EIP);
            // OTA defaults to the IfNeeded update type with a local file source whose name and URL
            // are both empty.
            config.OTA = new OSUpdate() { Type = OSUpdateType.IfNeeded, FileType = "Local", FileName = "", URL = "", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "OTA", config.OTA);

            // BarcodeOption is a list of BarcodeType values rather than a Generic, so it carries
            // no SettingName or IncludeInOutput; it is seeded with exactly one entry,
            // BarcodeType.Manual2.
            List<BarcodeType> lstBarcodeOption = new List<BarcodeType>();
            lstBarcodeOption.Add(BarcodeType.Manual2);
            config.BarcodeOption = lstBarcodeOption;
            SetConfigValue(config.ConfigurationName, "BarcodeOption", config.BarcodeOption);
            config.ET0 = new Generic() { SettingName = "ET0", Value = "0", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "ET0", config.ET0);
            config.CS = new Generic() { SettingName = "CS", Value = (bool)false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "CS", config.CS);
            config.LF = new Generic() { SettingName = "LF", Value = (bool)false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "LF", config.LF);
            config.AL16 = new Generic() { SettingName = "AL16", Value = (bool)false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "AL16", config.AL16);
            config.AC2 = new Generic() { SettingName = "AC2", Value = (bool)true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "AC2", config.AC2);
            config.AL0 = new Generic() { SettingName = "AL0", Value = "https://www.vendor.example/scan-demo/android/", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "AL0", config.AL0);
            config.AL1 = new Generic() { SettingName = "AL1", Value = (bool)false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "AL1", config.AL1);
            config.AL5 = new Generic() { SettingName = "AL5", Value = (int)100, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "AL5", config.AL5);
            config.AL6 = new Generic() { SettingName = "AL6", Value = (bool)false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "AL6", config.AL6);
            config.AL7 = new Generic() { SettingName = "AL7", Value = (bool)true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "AL7", config.AL7);
            config.AL8 = new Generic() { SettingName = "AL8", Value = (bool)true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "AL8", config.AL8);
            config.AL9 = new Generic() { SettingName = "AL9", Value = (bool)true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "AL9", config.AL9);
            // AL10 groups four browser-data flags in one object; History, Cookies, Cached and
            // FormData all start false.
            config.AL10 = new BrowserData() { SettingName = "AL10", History = false, Cookies = false, Cached = false, FormData = false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "AL10", config.AL10);
            config.AL11 = new Generic() { SettingName = "AL11", Value = Crypt.Encrypt("valberio"), IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "AL11", config.AL11);
            config.AL12 = new Generic() { SettingName = "AL12", Value = (bool)true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "AL12", config.AL12);
            config.AL13 = new Generic() { SettingName = "AL13", Value = (bool)false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "AL13", config.AL13);
            // AL14 defaults to the "URL" type with an empty Path, FileName and Password.
            config.AL14 = new AppLyncCert() { SettingName = "AL14", Type = "URL", Path = "", FileName = "", Password = "", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "AL14", config.AL14);
            config.AL15 = new Generic() { SettingName = "AL15", Value = (bool)false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "AL15", config.AL15);

            config.QuariDorServiceKey = new Generic() { SettingName = "QuariDorServiceKey", Value = Crypt.Encrypt("0000"), IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "QuariDorServiceKey", config.QuariDorServiceKey);

            // A null Networks list is skipped entirely, so neither the loop nor the SetConfigValue
            // call for Networks runs.
            if (config.Networks != null)
            {
                foreach (WIFI item in config.Networks)
                {
                    // Migrate TYPE_W2 to TYPE_WIFI and encrypt Password
                    if (item.Type == WifiType.W2)
                    {
                        // Only W2 entries are changed; every other WifiType keeps its value.
                        item.Type = WifiType.WIFI;
                    }
                    {
                        // Null and empty passwords are left untouched, so an empty password stays
                        // empty rather than turning into ciphertext.
                        if (item.Password != null && item.Password != "")
                        {
                            // Password is replaced by its ciphertext, so from here on
                            // item.Password holds the encrypted form.
                            item.Password = Crypt.Encrypt(item.Password); // Encrypt Password
                        }
                    }

                    // Set new values
                    item.SaveOnly = (item.IsConfigurationNetwork || item.IsPersistent) ? false : true;
                    // The SaveOnly assignment above is true only when the network is neither a
                    // configuration network nor persistent; for example, IsConfigurationNetwork
                    // false and IsPersistent true gives false. HiddenSsid, DoNotValidate and
                    // DoNotProvide are reset to false on every network, overwriting any earlier
                    // value.
                    item.HiddenSsid = false;
                    item.DoNotValidate = false;
                    item.DoNotProvide = false;

                    // Migrate Password to CertPassword for enterprise networks
                    switch (item.NetworkEapMethod)
                    {
                        // This runs after the encryption step above, so CertPassword receives the
                        // already-encrypted value. If this switch is moved above the encryption
                        // step, CertPassword would be stored in plain text.
                        case NetworkEapMethod.PEAP:
                        case NetworkEapMethod.TLS:
                        case NetworkEapMethod.TTLS:
                            // The non-empty password is copied, not moved: Password keeps its
                            // encrypted value and CertPassword receives the same string. EAP
                            // methods other than PEAP, TLS and TTLS, and empty passwords, leave
                            // CertPassword as it was.
                            if (item.Password != null && item.Password != "")
                            {
                                item.CertPassword = item.Password;
                            }
                            break;
                    }
                }

                // Stored once after the loop, so the changes to every network are saved together
                // under the Networks key.
                SetConfigValue(config.ConfigurationName, "Networks", config.Networks);
            }

            if (config.ConnectedDevices != null)
            {
                // Bluetooth PINs get the same rule as Wi-Fi passwords: null or empty PINs stay as
                // they are, and any other PIN is replaced by its encrypted form before the list is
                // stored.
                foreach (BT item in config.ConnectedDevices)
                {
                    if (item.DevicePIN != null && item.DevicePIN != "")
                    {
                        item.DevicePIN = Crypt.Encrypt(item.DevicePIN); // Encrypt Password
                    }
                }
                SetConfigValue(config.ConfigurationName, "ConnectedDevices", config.ConnectedDevices);
            }

            // config.LCK1 is dereferenced with no null check, so it must already exist on the
            // object. Its Value must be null or a string, since the (string) cast throws
            // InvalidCastException for any other boxed type. LCK1 is stored again only when it was
            // encrypted.
            if (config.LCK1.Value != null && (string)config.LCK1.Value != "")
            {
                config.LCK1.Value = Crypt.Encrypt((string)config.LCK1.Value); // Encrypt Password
                SetConfigValue(config.ConfigurationName, "LCK1", config.LCK1);
            }

            config.B0 = new Generic() { SettingName = "B0", Value = (bool)true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "B0", config.B0);
            config.W0 = new Generic() { SettingName = "W0", Value = (bool)true, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "W0", config.W0);
            // SL defaults to an empty string, not null.
            config.SL = new Generic() { SettingName = "SL", Value = "", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "SL", config.SL);

            config.LCK4 = new Generic() { SettingName = "LCK4", Value = (bool)false, IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "LCK4", config.LCK4);
            // Downloads is read back from the stored configuration by key rather than from a field
            // on config. The as cast yields null when the stored object is not a
            // List<FileDownloads>, and the loop below is then skipped.
            List<FileDownloads> lstDownloads = GetGenericConfigObj(config.ConfigurationName, "Downloads") as List<FileDownloads>;

            if (lstDownloads != null)
            {
                foreach (FileDownloads downloadFile in lstDownloads)
                {
                    // Every existing download has Wallpaper cleared, whatever its earlier value.
                    downloadFile.Wallpaper = false;
                }
            }
            // Passing the list back under the Downloads key stores the cleared Wallpaper flags.
            SetConfigValue(config.ConfigurationName, "Downloads", lstDownloads);

            config.PS = new Generic() { SettingName = "PS", Value = "None", IncludeInOutput = false };
            SetConfigValue(config.ConfigurationName, "PS", config.PS);

            // Version is assigned from the static version field before serialization, so the
            // written file records the upgraded version along with the new settings.
            config.Version = version;
            // The whole NamedConfiguration is serialized with JsonConvert's default settings; no
            // formatting or converters are passed here.
            string configText = JsonConvert.SerializeObject(config);
            // The path is namedConfigDir, the configuration name and ".json" joined with no
            // separator added, so namedConfigDir must already end with one. File.WriteAllText
            // replaces any existing file of that name.
            File.WriteAllText(namedConfigDir + config.ConfigurationName + ".json", configText);
        }
    }
}
