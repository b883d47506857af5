/*
 * Upgrades a named configuration in place to the current version and rewrites its JSON file. It
 * resets a long run of settings to fixed defaults, and passes each one to SetConfigValue under the
 * configuration's name and the setting's key. It then reworks the data that is already there:
 * Wi-Fi networks, paired device PINs, LCK1 and the stored download list. Last, it stamps the
 * version and serializes the whole object to a file. The file holds the in-memory object, so every
 * change has to happen before the serialization at the end.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using Newtonsoft.Json;
using static SellaVio.DataObjects;
using Microsoft.Win32;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography;

namespace SellaVio
{
	public static partial class Config
	{
		/// <summary>
		/// Changes the passed object directly and returns nothing. No setting below is guarded by a
		/// check of its old value, so calling this method overwrites each listed default, whatever
		/// the configuration held before. The only exceptions are the Networks, ConnectedDevices,
		/// LCK1 and Downloads blocks, which transform what already exists.
		/// </summary>
		private static void UpdateVersion1_4(NamedConfiguration config)
		{
			// Every setting object built in this method has IncludeInOutput set to false. A
			// setting added here later should follow the same pattern: assign it to the config
			// field, then call SetConfigValue with the same key string that is used for
			// SettingName.
			config.DS0 = new Generic() { SettingName = "DS0", Value = "Default", IncludeInOutput = false };
			SetConfigValue(config.ConfigurationName, "DS0", config.DS0);
			config.WVL0 = new Generic() { SettingName = "WVL0", Value = false, IncludeInOutput = false };
			SetConfigValue(config.ConfigurationName, "WVL0", config.WVL0);
			config.LBS0 = new Generic() { SettingName = "LBS0", Value = "256K", IncludeInOutput = false };
			SetConfigValue(config.ConfigurationName, "LBS0", config.LBS0);
			// Each call creates a new empty list, so any entries that ClearAppsData,
			// ClearAppsCache and LaunchApps held before are dropped.
			var l1 = new List<Generic>();
			config.ClearAppsData = l1;
			SetConfigValue(config.ConfigurationName, "ClearAppsData", config.ClearAppsData);
			var l2 = new List<Generic>();
			config.ClearAppsCache = l2;
			SetConfigValue(config.ConfigurationName, "ClearAppsCache", config.ClearAppsCache);
			var l3 = new List<Generic>();
			config.LaunchApps = l3;
			SetConfigValue(config.ConfigurationName, "LaunchApps", config.LaunchApps);
			// Value is an object, so the type written here is the type that gets serialized. PAD0
			// and AL5 are ints, while KPM, DBT, IL, SST, DST and ET0 hold numbers as strings. Code
			// that reads these must cast to the type used here.
			config.PAD0 = new Generic() { SettingName = "PAD0", Value = -1, IncludeInOutput = false };
			SetConfigValue(config.ConfigurationName, "PAD0", config.PAD0);
			config.TRML0 = new Generic() { SettingName = "TRML0", Value = false, IncludeInOutput = false };
			SetConfigValue(config.ConfigurationName, "TRML0", config.TRML0);
			config.TRME0 = new Generic() { SettingName = "TRME0", Value = false, IncludeInOutput = false };
			SetConfigValue(config.ConfigurationName, "TRME0", config.TRME0);
			config.UPAD = new Generic() { SettingName = "UPAD", Value = true, IncludeInOutput = false };
			SetConfigValue(config.ConfigurationName, "UPAD", config.UPAD);
			config.UPED = new Generic() { SettingName = "UPED", Value = true, IncludeInOutput = false };
			SetConfigValue(config.ConfigurationName, "UPED", config.UPED);
			config.UPE1D = new Generic() { SettingName = "UPE1D", Value = true, IncludeInOutput = false };
			SetConfigValue(config.ConfigurationName, "UPE1D", config.UPE1D);
			config.C39D = new Generic() { SettingName = "C39D", Value = false, IncludeInOutput = false };
			SetConfigValue(config.ConfigurationName, "C39D", config.C39D);
			config.MSID = new Generic() { SettingName = "MSID", Value = false, IncludeInOutput = false };
			SetConfigValue(config.ConfigurationName, "MSID", config.MSID);
			config.EA8D = new Generic() { SettingName = "EA8D", Value = true, IncludeInOutput = false };
			SetConfigValue(config.ConfigurationName, "EA8D", config.EA8D);
			config.EA13D = new Generic() { SettingName = "EA13D", Value = true, IncludeInOutput = false };
			SetConfigValue(config.ConfigurationName, "EA13D", config.EA13D);
			config.BIST = new Generic() { SettingName = "BIST", Value = false, IncludeInOutput = false };
			SetConfigValue(config.ConfigurationName, "BIST", config.BIST);
			config.UPEA = new Generic() { SettingName = "UPEA", Value = false, IncludeInOutput = false };
			SetConfigValue(config.ConfigurationName, "UPEA", config.UPEA);
			config.UE2A = new Generic() { SettingName = "UE2A", Value = false, IncludeInOutput = false };
			SetConfigValue(config.ConfigurationName, "UE2A", config.UE2A);
			config.TNRM = new Generic { SettingName = "TNRM", Value = false, IncludeInOutput = false };
			SetConfigValue(config.ConfigurationName, "TNRM", config.TNRM);
			// ADFRules is reset the same way as the three lists above, to a new empty list.
			var ADFRules = new List<Generic>();
			config.ADFRules = ADFRules;
			SetConfigValue(config.ConfigurationName, "ADFRules", config.ADFRules);
			config.HKS = new Generic() { SettingName = "HKS", Value = true, IncludeInOutput = false };
			SetConfigValue(config.ConfigurationName, "HKS", config.HKS);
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
			// Secret defaults such as CPW, NPW, AL11 and QuariDorServiceKey are stored only after
			// passing through Crypt.Encrypt. Values put into these settings are expected to be in
			// encrypted form.
			config.CPW = new Generic() { SettingName = "CPW", Value = Crypt.Encrypt("0000"), IncludeInOutput = false };
			SetConfigValue(config.ConfigurationName, "CPW", config.CPW);
			config.NPW = new Generic() { SettingName = "NPW", Value = Crypt.Encrypt("0000"), IncludeInOutput = false };
			SetConfigValue(config.ConfigurationName, "NPW", config.NPW);
			// The agent APK location comes from a static field of Config. Every other string is
			// left empty for later entry, and ApkType is "URL".
			config.AVL0 = new AvalancheEnrollment()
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
			// MDM0 has no preset APK URL, unlike AVL0 and AW0. Both of its admin and owner flags
			// start as false.
			config.MDM0 = new GenericMDMEnrollment()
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
			// Both the APK and the credentials source default to the "URL" type. Only the APK URL
			// is filled in, from a static field of Config.
			config.AW0 = new AirWatchEnrollment()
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
			config.AL17 = new Generic() { SettingName = "AL17", Value = true, IncludeInOutput = false };
			SetConfigValue(config.ConfigurationName, "AL17", config.AL17);
			// Ethernet defaults to DHCP, so the static address fields are left empty.
			config.EIP = new EthernetIp() { Type = EthernetIpType.DHCP, IpAddress = "", SubNet = "", Gateway = "", DNS1 = "", DNS2 = "", IncludeInOutput = false };
			SetConfigValue(config.ConfigurationName, "EIP", config.EIP);
			config.OTA = new OSUpdate() { Type = OSUpdateType.IfNeeded, FileType = "Local", FileName = "", URL = "", IncludeInOutput = false };
			SetConfigValue(config.ConfigurationName, "OTA", config.OTA);
			// Any earlier barcode choices are replaced by a single-element list that holds
			// Manual2.
			var BarcodeOption = new List<BarcodeType>();
			BarcodeOption.Add(BarcodeType.Manual2);
			config.BarcodeOption = BarcodeOption;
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
			config.AL0 = new Generic() { SettingName = "AL0", Value = "https://www.scanner-demo.example/scan-demo/android/", IncludeInOutput = false };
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
			config.AL14 = new AppLyncCert() {
				SettingName = "AL14",
				Type = "URL",
				Path = "",
				FileName = "",
				Password = "",
				IncludeInOutput = false
			};
			SetConfigValue(config.ConfigurationName, "AL14", config.AL14);
			config.AL15 = new Generic() { SettingName = "AL15", Value = false, IncludeInOutput = false };
			SetConfigValue(config.ConfigurationName, "AL15", config.AL15);
			config.QuariDorServiceKey = new Generic() { SettingName = "QuariDorServiceKey", Value = Crypt.Encrypt("0000"), IncludeInOutput = false };
			SetConfigValue(config.ConfigurationName, "QuariDorServiceKey", config.QuariDorServiceKey);
			// Networks can be null. In that case no network is changed and SetConfigValue is not
			// called for "Networks".
			if (config.Networks != null)
			{
				foreach (WIFI wifi in config.Networks)
				{
					// A W2 network has its type changed to WIFI. Every network with a non-empty
					// password gets it encrypted, so a second pass over upgraded data would
					// encrypt those passwords again.
					if (wifi.Type == WifiType.W2)
						wifi.Type = WifiType.WIFI;
					if (wifi.Password != null && wifi.Password != "")
						wifi.Password = Crypt.Encrypt(wifi.Password);

					// SaveOnly is true only when the network is neither a configuration network
					// nor persistent. For example, IsConfigurationNetwork false and IsPersistent
					// true gives SaveOnly false.
					wifi.SaveOnly = !wifi.IsConfigurationNetwork && !wifi.IsPersistent;
					// These three flags are reset for every network, whatever values they held
					// before.
					wifi.HiddenSsid = false;
					wifi.DoNotValidate = false;
					wifi.DoNotProvide = false;

					// This check runs after the encryption above, so CertPassword receives the
					// encrypted password, not the plain one.
					if (wifi.NetworkEapMethod == NetworkEapMethod.PEAP || wifi.NetworkEapMethod == NetworkEapMethod.TLS || wifi.NetworkEapMethod == NetworkEapMethod.TTLS)
					{
						if (wifi.Password != null && wifi.Password != "")
							wifi.CertPassword = wifi.Password;
					}
			}
				// Runs once, after the loop, so the whole changed list is passed on in one call.
				SetConfigValue(config.ConfigurationName, "Networks", config.Networks);
			}
			// A paired device whose PIN is null or empty is left unchanged. Any other PIN is
			// replaced by its encrypted form. The list is passed to SetConfigValue only when it is
			// not null.
			if (config.ConnectedDevices != null)
			{
				foreach (BT bt in config.ConnectedDevices)
				{
					if (bt.DevicePIN != null && bt.DevicePIN != "")
						bt.DevicePIN = Crypt.Encrypt(bt.DevicePIN);
				}
				SetConfigValue(config.ConfigurationName, "ConnectedDevices", config.ConnectedDevices);
			}
			// LCK1.Value must be a string here, because the cast throws for any other type. An
			// empty or null value is neither encrypted nor passed to SetConfigValue.
			if (config.LCK1.Value != null && (string)config.LCK1.Value != "")
			{
				config.LCK1.Value = Crypt.Encrypt((string)config.LCK1.Value);
				SetConfigValue(config.ConfigurationName, "LCK1", config.LCK1);
			}
			config.B0 = new Generic() { SettingName = "B0", Value = true, IncludeInOutput = false };
			SetConfigValue(config.ConfigurationName, "B0", config.B0);
			config.W0 = new Generic() { SettingName = "W0", Value = true, IncludeInOutput = false };
			SetConfigValue(config.ConfigurationName, "W0", config.W0);
			config.SL = new Generic() { SettingName = "SL", Value = "", IncludeInOutput = false };
			SetConfigValue(config.ConfigurationName, "SL", config.SL);
			config.LCK4 = new Generic() { SettingName = "LCK4", Value = false, IncludeInOutput = false };
			SetConfigValue(config.ConfigurationName, "LCK4", config.LCK4);
			// The download list is read through GetGenericConfigObj, not from a config field. The
			// as cast gives null when the stored object is missing or is not a
			// List<FileDownloads>, and in that case the loop is skipped.
			var downloads_ = GetGenericConfigObj(config.ConfigurationName, "Downloads") as List<FileDownloads>;
			if (downloads_ != null)
				foreach (FileDownloads d in downloads_)
					d.Wallpaper = false;
			SetConfigValue(config.ConfigurationName, "Downloads", downloads_);
			config.PS = new Generic() { SettingName = "PS", Value = "None", IncludeInOutput = false };
			SetConfigValue(config.ConfigurationName, "PS", config.PS);

			// Set before serialization, so the written file records the new version.
			config.Version = version;
			// Serializes the entire configuration object, so all the assignments and
			// transformations above end up in the file.
			string newContents = JsonConvert.SerializeObject(config);
			// The path is namedConfigDir followed directly by the configuration name and ".json".
			// For example, the name "Store" becomes "{namedConfigDir}Store.json", so
			// namedConfigDir must already end with a path separator. WriteAllText replaces any
			// existing file at that path.
			File.WriteAllText($"{namedConfigDir}{config.ConfigurationName}.json", newContents);
		}
	}
}
