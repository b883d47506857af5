/*
 * Loads the application's settings at startup. It makes sure the working folders exist, then reads
 * the server and registration JSON files, writing defaults first if either is missing. It then
 * reads every named configuration in the named-configuration folder into a shared list. Each named
 * file is matched by its version text to an upgrade method, which assigns the settings that method
 * covers, passes each one to SetConfigValue, stamps the running version and rewrites the file. The
 * static version field set at the start of Load is what those upgrades write, so they only produce
 * correct output when reached through Load. Errors are logged rather than thrown, and Load's
 * result reports whether the folder and base-file steps succeeded.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using Newtonsoft.Json;
using Microsoft.Win32;
using System.Security.Principal;
using static SellaVio.DataObjects;
using System.Linq;
using System.Security.Cryptography.X509Certificates;

namespace SellaVio
{
	public static partial class Config
	{
		/// <summary>
		/// Filled by Load from the server configuration file, which is generated with defaults when
		/// absent. If Load fails earlier, while creating the certificate, files or payload folders,
		/// this keeps whatever value it had before.
		/// </summary>
		public static SetupServerConfiguration serverConfig;
		/// <summary>
		/// Filled by Load right after serverConfig, from the registration file, which is likewise
		/// created with defaults when missing. If the server step throws, Load returns before this
		/// field is touched.
		/// </summary>
		public static RegistrationConfiguration registrationConfig;
		/// <summary>
		/// Returns false as soon as any folder cannot be created, or the server or registration
		/// file cannot be created, read or parsed, and then skips every later step. Problems with a
		/// single named configuration file are only logged and still give true. For example, if the
		/// payload folder cannot be created, Load returns false and leaves serverConfig,
		/// registrationConfig and namedConfigs as an earlier call left them.
		/// </summary>
		public static bool Load(string applicationVersion)
		{
			// The steps run in a fixed order: the certificate, files and payload folders, the
			// server file, the registration file, the named-configuration and barcode PDF folders,
			// and finally the named files. namedConfigs is replaced with a new empty list only
			// after both base files load, so an earlier return keeps the previous list, or null on
			// a first call. A failure on the barcode PDF folder returns false with the list
			// already emptied. Directory.GetFiles looks only at the top level of the folder and
			// gives no guaranteed order, so the list order follows the file system.
			version = applicationVersion; bool worked = true; if (!Directory.Exists(serverCertsDir)) { try { Directory.CreateDirectory(serverCertsDir); } catch (Exception ex) { LogException(ex); worked = false; return worked; } } if (!Directory.Exists(filesDir)) { try { Directory.CreateDirectory(filesDir); } catch (Exception ex) { LogException(ex); worked = false; return worked; } } if (!Directory.Exists(payloadDir)) { try { Directory.CreateDirectory(payloadDir); } catch (Exception ex) { LogException(ex); worked = false; return worked; } } try { if (!File.Exists(serverConfigFile)) { CreateDefaultServerConfig(); } serverConfig = JsonConvert.DeserializeObject<SetupServerConfiguration>(File.ReadAllText(serverConfigFile)); } catch (Exception ex) { LogException(ex); worked = false; return worked; } try { if (!File.Exists(_registrationFile)) { CreateDefaultRegistrationConfig(); } registrationConfig = JsonConvert.DeserializeObject<RegistrationConfiguration>(File.ReadAllText(_registrationFile)); } catch (Exception ex) { LogException(ex); worked = false; return worked; } namedConfigs = new List<NamedConfiguration>(); if (!Directory.Exists(namedConfigDir)) { try { Directory.CreateDirectory(namedConfigDir); } catch (Exception ex) { LogException(ex); worked = false; return worked; } }
			// Version detection is plain substring matching on the raw JSON text, not on the
			// parsed Version property, so it depends on the serializer writing "Version":"..."
			// with no space after the colon. The trailing dot in each pattern keeps "v1.3." from
			// also matching "v1.30." or "v1.35.", so the branch order here does not decide which
			// upgrade runs. A file whose version matches none of the patterns, including the
			// current one, is added as read, with no upgrade and no write-back. A file that fails
			// to be read, parsed or upgraded is logged and skipped, and the remaining files still load; that
			// failure does not change the returned value. Files that are empty or do not end in
			// ".json" (compared without case) are ignored, and an empty folder simply yields an
			// empty list.
			if (!Directory.Exists(configBarcodePdfsDir)){ try{ Directory.CreateDirectory(configBarcodePdfsDir); } catch (Exception ex) { LogException(ex); worked = false; return worked; } } string[] files = Directory.GetFiles(namedConfigDir); if (files != null && files.Length > 0) { foreach (var file in files) { if (file.ToLower().EndsWith(".json")) { string content; try { content = File.ReadAllText(file); } catch (Exception ex) { LogException(ex); continue; } if (!string.IsNullOrEmpty(content)) { try { NamedConfiguration config = JsonConvert.DeserializeObject<NamedConfiguration>(content); if (!content.Contains("Version\":")) { UpdateUnversionedConfig(config); } else if (content.Contains("Version\":\"v1.3.")) { UpdateVersion1_3(config); } else if (content.Contains("Version\":\"v1.4.")) { UpdateVersion1_4(config); } else if (content.Contains("Version\":\"v1.5.")) { UpdateVersion1_5(config); } else if (content.Contains("Version\":\"v1.6.")) { UpdateVersion1_6(config); } else if (content.Contains("Version\":\"v1.7.")) { UpdateVersion1_7(config); } else if (content.Contains("Version\":\"v1.8.")) { UpdateVersion1_8(config); } else if (content.Contains("Version\":\"v1.9.")) { UpdateVersion1_9(config); } else if (content.Contains("Version\":\"v1.10.")) { UpdateVersion1_10(config); } else if (content.Contains("Version\":\"v1.11.")) { UpdateVersion1_11(config); } else if (content.Contains("Version\":\"v1.12.")) { UpdateVersion1_12(config); } else if (content.Contains("Version\":\"v1.13.")) { UpdateVersion1_13(config); } else if (content.Contains("Version\":\"v1.14.")) { UpdateVersion1_14(config); } else if (content.Contains("Version\":\"v1.15.")) { UpdateVersion1_15(config); } else if (content.Contains("Version\":\"v1.16.")) { UpdateVersion1_16(config); } else if (content.Contains("Version\":\"v1.17.")) { UpdateVersion1_17(config); } else if (content.Contains("Version\":\"v1.18.")) { UpdateVersion1_18(config); } else if (content.Contains("Version\":\"v1.19.")) { UpdateVersion1_19(config); } else if (content.Contains("Version\":\"v1.20.")) { UpdateVersion1_20(config); } else if (content.Contains("Version\":\"v1.21.")) { UpdateVersion1_21(config); } else if (content.Contains("Version\":\"v1.22.")) { UpdateVersion1_22(config); } else if (content.Contains("Version\":\"v1.23.")) { UpdateVersion1_23(config); } else if (content.Contains("Version\":\"v1.24.")) { UpdateVersion1_24(config); } else if (content.Contains("Version\":\"v1.25.")) { UpdateVersion1_25(config); } else if (content.Contains("Version\":\"v1.26.")) { UpdateVersion1_26(config); } else if (content.Contains("Version\":\"v1.27.")) { UpdateVersion1_27(config); } else if (content.Contains("Version\":\"v1.28.")) { UpdateVersion1_28(config); } else if (content.Contains("Version\":\"v1.29.")) { UpdateVersion1_29(config); } else if (content.Contains("Version\":\"v1.30.")) { UpdateVersion1_30(config); } else if (content.Contains("Version\":\"v1.31.")) { UpdateVersion1_31(config); } else if (content.Contains("Version\":\"v1.32.")) { UpdateVersion1_32(config); } else if (content.Contains("Version\":\"v1.33.")) { UpdateVersion1_33(config); } else if (content.Contains("Version\":\"v1.34.")) { UpdateVersion1_34(config); } else if (content.Contains("Version\":\"v1.35.")) { UpdateVersion1_35(config); } else if (content.Contains("Version\":\"v1.36.")) { UpdateVersion1_36(config); } else if (content.Contains("Version\":\"v1.37.")) { UpdateVersion1_37(config); } else if (content.Contains("Version\":\"v1.38.")) { UpdateVersion1_38(config); } else if (content.Contains("Version\":\"v1.39.")) { UpdateVersion1_39(config); } else if (content.Contains("Version\":\"v1.40.")) { UpdateVersion1_40(config); } else if (content.Contains("Version\":\"v1.41.")) { UpdateVersion1_41(config); } else if (content.Contains("Version\":\"v1.42.")) { UpdateVersion1_42(config); } else if (content.Contains("Version\":\"v1.43.")) { UpdateVersion1_43(config); } else if (content.Contains("Version\":\"v1.44.")) { UpdateVersion1_44(config); } else if (content.Contains("Version\":\"v1.45.")) { UpdateVersion1_45(config); } else if (content.Contains("Version\":\"v1.46.")) { UpdateVersion1_46(config); } else if (content.Contains("Version\":\"v1.47.")) { UpdateVersion1_47(config); } else if (content.Contains("Version\":\"v1.48.")) { UpdateVersion1_48(config); } else if (content.Contains("Version\":\"v1.49.")) { UpdateVersion1_49(config); } else if (content.Contains("Version\":\"v1.50.")) { UpdateVersion1_50(config); } else if (content.Contains("Version\":\"v1.51.")) { UpdateVersion1_51(config); } else if (content.Contains("Version\":\"v1.52.")) { UpdateVersion1_52(config); } else if (content.Contains("Version\":\"v1.53.")) { UpdateVersion1_53(config); } namedConfigs.Add(config); } catch (Exception ex) { LogException(ex); } } } } } return worked;
		}
		/// <summary>
		/// Handles a file whose version text matches v1.53. No settings are added; only Version is
		/// replaced with the running version and the file is rewritten.
		/// </summary>
		private static void UpdateVersion1_53(NamedConfiguration config)
		{
			// The path is built from namedConfigDir plus the configuration's own
			// ConfigurationName, not from the file Load read. So namedConfigDir must end with a
			// path separator, and a file whose name differs from its ConfigurationName is written
			// to a second file rather than overwriting itself. A write failure propagates to Load,
			// which logs it and leaves this configuration out of namedConfigs for the run.
			config.Version = version; string json = JsonConvert.SerializeObject(config); File.WriteAllText(namedConfigDir + config.ConfigurationName + ".json", json);
		}
		/// <summary>
		/// Upgrades a v1.52 file in one step by giving it the DS0, WVL0 and LBS0 settings and three
		/// empty tag lists, then rewriting it. Each property is assigned a new object, so any value
		/// the file already held under these names is replaced by the default.
		/// </summary>
		private static void UpdateVersion1_52(NamedConfiguration config)
		{
			//add DS0 dataformatting
			config.DS0 = new Generic() { SettingName = "DS0", Value = "Default", IncludeInOutput = false };
			// The property name, the key passed to SetConfigValue and the SettingName are the same
			// string in every call in these methods. A new setting added here keeps the three in
			// step by following the same pattern.
			SetConfigValue(config.ConfigurationName, "DS0", config.DS0);
			//add WVL0 dataformatting
			config.WVL0 = new Generic() { SettingName = "WVL0", Value = false, IncludeInOutput = false };
			// WVL0 starts as the boolean false, while DS0 and LBS0 hold strings. The Value of a
			// Generic therefore has no single type across settings, and code reading these values
			// must expect each one's own type.
			SetConfigValue(config.ConfigurationName, "WVL0", config.WVL0);
			//add LBS0 dataformatting
			config.LBS0 = new Generic() { SettingName = "LBS0", Value = "256K", IncludeInOutput = false };
			// LBS0 defaults to the string "256K", not to a number.
			SetConfigValue(config.ConfigurationName, "LBS0", config.LBS0);
			//add ClearAppsData tags
			List<Generic> ClearAppsData = new List<Generic>();
			// A fresh empty list replaces any ClearAppsData list the file had, so no entries
			// remain under this key after the upgrade.
			config.ClearAppsData = ClearAppsData;
			SetConfigValue(config.ConfigurationName, "ClearAppsData", config.ClearAppsData);
			//add ClearAppsCache tags
			List<Generic> ClearAppsCache = new List<Generic>();
			// ClearAppsCache is reset the same way, to an empty list.
			config.ClearAppsCache = ClearAppsCache;
			SetConfigValue(config.ConfigurationName, "ClearAppsCache", config.ClearAppsCache);
			//add launch apps
			List<Generic> LaunchApps = new List<Generic>();
			// LaunchApps also starts as an empty, non-null list, which the default serializer
			// writes as an empty JSON array rather than null.
			config.LaunchApps = LaunchApps;
			SetConfigValue(config.ConfigurationName, "LaunchApps", config.LaunchApps);
			// Version is set after every new setting and before serialization, so one write stores
			// both. The new version text stops this file from matching its old pattern on the next
			// Load, unless the running version itself matches one of the upgrade patterns, in
			// which case that upgrade runs again.
			config.Version = version; string json = JsonConvert.SerializeObject(config); File.WriteAllText(namedConfigDir + config.ConfigurationName + ".json", json);
		}
		/// <summary>
		/// Upgrades a v1.51 file with the same six settings and defaults as UpdateVersion1_52.
		/// </summary>
		private static void UpdateVersion1_51(NamedConfiguration config)
		{
			//add DS0 dataformatting
			config.DS0 = new Generic() { SettingName = "DS0", Value = "Default", IncludeInOutput = false };
			// Here too, any existing DS0 value is replaced by "Default".
			SetConfigValue(config.ConfigurationName, "DS0", config.DS0);
			//add WVL0 dataformatting
			config.WVL0 = new Generic() { SettingName = "WVL0", Value = false, IncludeInOutput = false };
			SetConfigValue(config.ConfigurationName, "WVL0", config.WVL0);
			//add LBS0 dataformatting
			config.LBS0 = new Generic() { SettingName = "LBS0", Value = "256K", IncludeInOutput = false };
			SetConfigValue(config.ConfigurationName, "LBS0", config.LBS0);
			//add ClearAppsData tags
			List<Generic> ClearAppsData = new List<Generic>();
			config.ClearAppsData = ClearAppsData;
			SetConfigValue(config.ConfigurationName, "ClearAppsData", config.ClearAppsData);
			//add ClearAppsCache tags
			List<Generic> ClearAppsCache = new List<Generic>();
			config.ClearAppsCache = ClearAppsCache;
			SetConfigValue(config.ConfigurationName, "ClearAppsCache", config.ClearAppsCache);
			//add launch apps
			List<Generic> LaunchApps = new List<Generic>();
			config.LaunchApps = LaunchApps;
			SetConfigValue(config.ConfigurationName, "LaunchApps", config.LaunchApps);
			// If SetConfigValue throws above, this write never runs, so the file on disk stays
			// unchanged while the object in memory is partly modified; Load then logs the error
			// and leaves the object out of namedConfigs.
			config.Version = version; string json = JsonConvert.SerializeObject(config); File.WriteAllText(namedConfigDir + config.ConfigurationName + ".json", json);
		}
		/// <summary>
		/// Upgrades a v1.50 file in one step. Besides the six settings from UpdateVersion1_52, it
		/// adds PAD0, TRML0 and TRME0, nine in all. Each method sets its whole group directly
		/// rather than calling the method for the next version. So a new setting has to be added to
		/// every method that should produce it.
		/// </summary>
		private static void UpdateVersion1_50(NamedConfiguration config)
		{
			//add DS0 dataformatting
			config.DS0 = new Generic() { SettingName = "DS0", Value = "Default", IncludeInOutput = false };
			SetConfigValue(config.ConfigurationName, "DS0", config.DS0);
			//add WVL0 dataformatting
			config.WVL0 = new Generic() { SettingName = "WVL0", Value = false, IncludeInOutput = false };
			SetConfigValue(config.ConfigurationName, "WVL0", config.WVL0);
			//add LBS0 dataformatting
			config.LBS0 = new Generic() { SettingName = "LBS0", Value = "256K", IncludeInOutput = false };
			SetConfigValue(config.ConfigurationName, "LBS0", config.LBS0);
			//add ClearAppsData tags
			List<Generic> ClearAppsData = new List<Generic>();
			config.ClearAppsData = ClearAppsData;
			SetConfigValue(config.ConfigurationName, "ClearAppsData", config.ClearAppsData);
			//add ClearAppsCache tags
			List<Generic> ClearAppsCache = new List<Generic>();
			config.ClearAppsCache = ClearAppsCache;
			SetConfigValue(config.ConfigurationName, "ClearAppsCache", config.ClearAppsCache);
			//add launch apps
			List<Generic> LaunchApps = new List<Generic>();
			config.LaunchApps = LaunchApps;
			SetConfigValue(config.ConfigurationName, "LaunchApps", config.LaunchApps);
			// PAD0 defaults to the integer -1, the only numeric default among the settings these
			// methods assign.
			config.PAD0 = new Generic() { SettingName = "PAD0", Value = -1, IncludeInOutput = false }; SetConfigValue(config.ConfigurationName, "PAD0", config.PAD0);
			// TRML0 and TRME0 both start as false.
			config.TRML0 = new Generic() { SettingName = "TRML0", Value = false, IncludeInOutput = false }; SetConfigValue(config.ConfigurationName, "TRML0", config.TRML0);
			config.TRME0 = new Generic() { SettingName = "TRME0", Value = false, IncludeInOutput = false }; SetConfigValue(config.ConfigurationName, "TRME0", config.TRME0);
			// Version comes from the running application, so a v1.50 file is taken straight to the
			// running build's version in a single write, whatever that version is.
			config.Version = version; string json = JsonConvert.SerializeObject(config); File.WriteAllText(namedConfigDir + config.ConfigurationName + ".json", json);
		}
		/// <summary>
		/// Upgrades a v1.49 file with the same nine settings and defaults as UpdateVersion1_50.
		/// </summary>
		private static void UpdateVersion1_49(NamedConfiguration config)
		{
			//add DS0 dataformatting
			config.DS0 = new Generic() { SettingName = "DS0", Value = "Default", IncludeInOutput = false };
			SetConfigValue(config.ConfigurationName, "DS0", config.DS0);
			//add WVL0 dataformatting
			config.WVL0 = new Generic() { SettingName = "WVL0", Value = false, IncludeInOutput = false };
			SetConfigValue(config.ConfigurationName, "WVL0", config.WVL0);
			//add LBS0 dataformatting
			config.LBS0 = new Generic() { SettingName = "LBS0", Value = "256K", IncludeInOutput = false };
			SetConfigValue(config.ConfigurationName, "LBS0", config.LBS0);
			//add ClearAppsData tags
			List<Generic> ClearAppsData = new List<Generic>();
			config.ClearAppsData = ClearAppsData;
			SetConfigValue(config.ConfigurationName, "ClearAppsData", config.ClearAppsData);
			//add ClearAppsCache tags
			List<Generic> ClearAppsCache = new List<Generic>();
			config.ClearAppsCache = ClearAppsCache;
			SetConfigValue(config.ConfigurationName, "ClearAppsCache", config.ClearAppsCache);
			//add launch apps
			List<Generic> LaunchApps = new List<Generic>();
			config.LaunchApps = LaunchApps;
			SetConfigValue(config.ConfigurationName, "LaunchApps", config.LaunchApps);
			// As in UpdateVersion1_50, PAD0 is set to -1 even if the file already held another
			// value.
			config.PAD0 = new Generic() { SettingName = "PAD0", Value = -1, IncludeInOutput = false }; SetConfigValue(config.ConfigurationName, "PAD0", config.PAD0);
			config.TRML0 = new Generic() { SettingName = "TRML0", Value = false, IncludeInOutput = false }; SetConfigValue(config.ConfigurationName, "TRML0", config.TRML0);
			config.TRME0 = new Generic() { SettingName = "TRME0", Value = false, IncludeInOutput = false }; SetConfigValue(config.ConfigurationName, "TRME0", config.TRME0);
			config.Version = version; string json = JsonConvert.SerializeObject(config); File.WriteAllText(namedConfigDir + config.ConfigurationName + ".json", json);
		}
		/// <summary>
		/// Upgrades a v1.48 file. On top of the nine settings from UpdateVersion1_50, it adds
		/// eleven Generic settings, from UPAD through TNRM, and an empty ADFRules list. That makes
		/// twenty-one properties in all, each replacing any existing value of that name.
		/// </summary>
		private static void UpdateVersion1_48(NamedConfiguration config)
		{
			//add DS0 dataformatting
			config.DS0 = new Generic() { SettingName = "DS0", Value = "Default", IncludeInOutput = false };
			SetConfigValue(config.ConfigurationName, "DS0", config.DS0);
			//add WVL0 dataformatting
			config.WVL0 = new Generic() { SettingName = "WVL0", Value = false, IncludeInOutput = false };
			SetConfigValue(config.ConfigurationName, "WVL0", config.WVL0);
			//add LBS0 dataformatting
			config.LBS0 = new Generic() { SettingName = "LBS0", Value = "256K", IncludeInOutput = false };
			SetConfigValue(config.ConfigurationName, "LBS0", config.LBS0);
			//add ClearAppsData tags
			List<Generic> ClearAppsData = new List<Generic>();
			config.ClearAppsData = ClearAppsData;
			SetConfigValue(config.ConfigurationName, "ClearAppsData", config.ClearAppsData);
			//add ClearAppsCache tags
			List<Generic> ClearAppsCache = new List<Generic>();
			config.ClearAppsCache = ClearAppsCache;
			SetConfigValue(config.ConfigurationName, "ClearAppsCache", config.ClearAppsCache);
			//add launch apps
			List<Generic> LaunchApps = new List<Generic>();
			config.LaunchApps = LaunchApps;
			SetConfigValue(config.ConfigurationName, "LaunchApps", config.LaunchApps);
			config.PAD0 = new Generic() { SettingName = "PAD0", Value = -1, IncludeInOutput = false }; SetConfigValue(config.ConfigurationName, "PAD0", config.PAD0);
			config.TRML0 = new Generic() { SettingName = "TRML0", Value = false, IncludeInOutput = false }; SetConfigValue(config.ConfigurationName, "TRML0", config.TRML0);
			config.TRME0 = new Generic() { SettingName = "TRME0", Value = false, IncludeInOutput = false }; SetConfigValue(config.ConfigurationName, "TRME0", config.TRME0);
			// UPAD, UPED and UPE1D start as true, unlike most defaults in this group, which are
			// false.
			config.UPAD = new Generic() { SettingName = "UPAD", Value = true, IncludeInOutput = false }; SetConfigValue(config.ConfigurationName, "UPAD", config.UPAD);
			config.UPED = new Generic() { SettingName = "UPED", Value = true, IncludeInOutput = false }; SetConfigValue(config.ConfigurationName, "UPED", config.UPED);
			config.UPE1D = new Generic() { SettingName = "UPE1D", Value = true, IncludeInOutput = false }; SetConfigValue(config.ConfigurationName, "UPE1D", config.UPE1D);
			// C39D and MSID start as false.
			config.C39D = new Generic() { SettingName = "C39D", Value = false, IncludeInOutput = false }; SetConfigValue(config.ConfigurationName, "C39D", config.C39D);
			config.MSID = new Generic() { SettingName = "MSID", Value = false, IncludeInOutput = false }; SetConfigValue(config.ConfigurationName, "MSID", config.MSID);
			// EA8D and EA13D start as true, giving five true defaults among the eleven added in
			// this block.
			config.EA8D = new Generic() { SettingName = "EA8D", Value = true, IncludeInOutput = false }; SetConfigValue(config.ConfigurationName, "EA8D", config.EA8D);
			config.EA13D = new Generic() { SettingName = "EA13D", Value = true, IncludeInOutput = false }; SetConfigValue(config.ConfigurationName, "EA13D", config.EA13D);
			// BIST, UPEA, UE2A and TNRM all start as false.
			config.BIST = new Generic() { SettingName = "BIST", Value = false, IncludeInOutput = false }; SetConfigValue(config.ConfigurationName, "BIST", config.BIST);
			config.UPEA = new Generic() { SettingName = "UPEA", Value = false, IncludeInOutput = false }; SetConfigValue(config.ConfigurationName, "UPEA", config.UPEA);
			config.UE2A = new Generic() { SettingName = "UE2A", Value = false, IncludeInOutput = false }; SetConfigValue(config.ConfigurationName, "UE2A", config.UE2A);
			config.TNRM = new Generic() { SettingName = "TNRM", Value = false, IncludeInOutput = false }; SetConfigValue(config.ConfigurationName, "TNRM", config.TNRM);
			// ADFRules begins as an empty list, so a file upgraded here holds no ADFRules entries
			// afterwards, even if it had some before.
			List<Generic> ADFRules = new List<Generic>();
			config.ADFRules = ADFRules;
			SetConfigValue(config.ConfigurationName, "ADFRules", config.ADFRules);
			// The file is written once, after all twenty-one properties and their SetConfigValue
			// calls. The ordering of the assignments above therefore does not affect the written
			// JSON.
			config.Version = version; string json = JsonConvert.SerializeObject(config); File.WriteAllText(namedConfigDir + config.ConfigurationName + ".json", json);
		}
		/// <summary>
		/// Upgrades a v1.47 file with the same twenty-one settings and defaults as
		/// UpdateVersion1_48.
		/// </summary>
		private static void UpdateVersion1_47(NamedConfiguration config)
		{
			//add DS0 dataformatting
			config.DS0 = new Generic() { SettingName = "DS0", Value = "Default", IncludeInOutput = false };
			SetConfigValue(config.ConfigurationName, "DS0", config.DS0);
			//add WVL0 dataformatting
			config.WVL0 = new Generic() { SettingName = "WVL0", Value = false, IncludeInOutput = false };
			SetConfigValue(config.ConfigurationName, "WVL0", config.WVL0);
			//add LBS0 dataformatting
			config.LBS0 = new Generic() { SettingName = "LBS0", Value = "256K", IncludeInOutput = false };
			SetConfigValue(config.ConfigurationName, "LBS0", config.LBS0);
			//add ClearAppsData tags
			List<Generic> ClearAppsData = new List<Generic>();
			config.ClearAppsData = ClearAppsData;
			SetConfigValue(config.ConfigurationName, "ClearAppsData", config.ClearAppsData);
			//add ClearAppsCache tags
			List<Generic> ClearAppsCache = new List<Generic>();
			config.ClearAppsCache = ClearAppsCache;
			SetConfigValue(config.ConfigurationName, "ClearAppsCache", config.ClearAppsCache);
			//add launch apps
			List<Generic> LaunchApps = new List<Generic>();
			config.LaunchApps = LaunchApps;
			SetConfigValue(config.ConfigurationName, "LaunchApps", config.LaunchApps);
			// PAD0 is again set to -1, matching every other method that assigns it.
			config.PAD0 = new Generic() { SettingName = "PAD0", Value = -1, IncludeInOutput = false }; SetConfigValue(config.ConfigurationName, "PAD0", config.PAD0);
			config.TRML0 = new Generic() { SettingName = "TRML0", Value = false, IncludeInOutput = false }; SetConfigValue(config.ConfigurationName, "TRML0", config.TRML0);
			config.TRME0 = new Generic() { SettingName = "TRME0", Value = false, IncludeInOutput = false }; SetConfigValue(config.ConfigurationName, "TRME0", config.TRME0);
			config.UPAD = new Generic() { SettingName = "UPAD", Value = true, IncludeInOutput = false }; SetConfigValue(config.ConfigurationName, "UPAD", config.UPAD);
			config.UPED = new Generic() { SettingName = "UPED", Value = true, IncludeInOutput = false }; SetConfigValue(config.ConfigurationName, "UPED", config.UPED);
			config.UPE1D = new Generic() { SettingName = "UPE1D", Value = true, IncludeInOutput = false }; SetConfigValue(config.ConfigurationName, "UPE1D", config.UPE1D);
			config.C39D = new Generic() { SettingName = "C39D", Value = false, IncludeInOutput = false }; SetConfigValue(config.ConfigurationName, "C39D", config.C39D);
			config.MSID = new Generic() { SettingName = "MSID", Value = false, IncludeInOutput = false }; SetConfigValue(config.ConfigurationName, "MSID", config.MSID);
			config.EA8D = new Generic() { SettingName = "EA8D", Value = true, IncludeInOutput = false }; SetConfigValue(config.ConfigurationName, "EA8D", config.EA8D);
			config.EA13D = new Generic() { SettingName = "EA13D", Value = true, IncludeInOutput = false }; SetConfigValue(config.ConfigurationName, "EA13D", config.EA13D);
			config.BIST = new Generic() { SettingName = "BIST", Value = false, IncludeInOutput = false }; SetConfigValue(config.ConfigurationName, "BIST", config.BIST);
			config.UPEA = new Generic() { SettingName = "UPEA", Value = false, IncludeInOutput = false }; SetConfigValue(config.ConfigurationName, "UPEA", config.UPEA);
			config.UE2A = new Generic() { SettingName = "UE2A", Value = false, IncludeInOutput = false }; SetConfigValue(config.ConfigurationName, "UE2A", config.UE2A);
			config.TNRM = new Generic() { SettingName = "TNRM", Value = false, IncludeInOutput = false }; SetConfigValue(config.ConfigurationName, "TNRM", config.TNRM);
			List<Generic> ADFRules = new List<Generic>();
			config.ADFRules = ADFRules;
			SetConfigValue(config.ConfigurationName, "ADFRules", config.ADFRules);
			config.Version = version; string json = JsonConvert.SerializeObject(config); File.WriteAllText(namedConfigDir + config.ConfigurationName + ".json", json);
		}
		/// <summary>
		/// Upgrades a v1.46 file with the same twenty-one settings and defaults as
		/// UpdateVersion1_48 and UpdateVersion1_47.
		/// </summary>
		private static void UpdateVersion1_46(NamedConfiguration config)
		{
			//add DS0 dataformatting
			config.DS0 = new Generic() { SettingName = "DS0", Value = "Default", IncludeInOutput = false };
			SetConfigValue(config.ConfigurationName, "DS0", config.DS0);
			//add WVL0 dataformatting
			config.WVL0 = new Generic() { SettingName = "WVL0", Value = false, IncludeInOutput = false };
			SetConfigValue(config.ConfigurationName, "WVL0", config.WVL0);
			//add LBS0 dataformatting
			config.LBS0 = new Generic() { SettingName = "LBS0", Value = "256K", IncludeInOutput = false };
			SetConfigValue(config.ConfigurationName, "LBS0", config.LBS0);
			//add ClearAppsData tags
			List<Generic> ClearAppsData = new List<Generic>();
			config.ClearAppsData = ClearAppsData;
			SetConfigValue(config.ConfigurationName, "ClearAppsData", config.ClearAppsData);
			//add ClearAppsCache tags
			List<Generic> ClearAppsCache = new List<Generic>();
			config.ClearAppsCache = ClearAppsCache;
			SetConfigValue(config.ConfigurationName, "ClearAppsCache", config.ClearAppsCache);
			//add launch apps
			List<Generic> LaunchApps = new List<Generic>();
			config.LaunchApps = LaunchApps;
			SetConfigValue(config.ConfigurationName, "LaunchApps", config.LaunchApps);
			// These lines repeat the PAD0, TRML0 and TRME0 defaults used from UpdateVersion1_50
			// down.
			config.PAD0 = new Generic() { SettingName = "PAD0", Value = -1, IncludeInOutput = false }; SetConfigValue(config.ConfigurationName, "PAD0", config.PAD0);
			config.TRML0 = new Generic() { SettingName = "TRML0", Value = false, IncludeInOutput = false }; SetConfigValue(config.ConfigurationName, "TRML0", config.TRML0);
			config.TRME0 = new Generic() { SettingName = "TRME0", Value = false, IncludeInOutput = false }; SetConfigValue(config.ConfigurationName, "TRME0", config.TRME0);
			config.UPAD = new Generic() { SettingName = "UPAD", Value = true, IncludeInOutput = false }; SetConfigValue(config.ConfigurationName, "UPAD", config.UPAD);
			config.UPED = new Generic() { SettingName = "UPED", Value = true, IncludeInOutput = false }; SetConfigValue(config.ConfigurationName, "UPED", config.UPED);
			config.UPE1D = new Generic() { SettingName = "UPE1D", Value = true, IncludeInOutput = false }; SetConfigValue(config.ConfigurationName, "UPE1D", config.UPE1D);
			config.C39D = new Generic() { SettingName = "C39D", Value = false, IncludeInOutput = false }; SetConfigValue(config.ConfigurationName, "C39D", config.C39D);
			config.MSID = new Generic() { SettingName = "MSID", Value = false, IncludeInOutput = false }; SetConfigValue(config.ConfigurationName, "MSID", config.MSID);
			config.EA8D = new Generic() { SettingName = "EA8D", Value = true, IncludeInOutput = false }; SetConfigValue(config.ConfigurationName, "EA8D", config.EA8D);
			config.EA13D = new Generic() { SettingName = "EA13D", Value = true, IncludeInOutput = false }; SetConfigValue(config.ConfigurationName, "EA13D", config.EA13D);
			config.BIST = new Generic() { SettingName = "BIST", Value = false, IncludeInOutput = false }; SetConfigValue(config.ConfigurationName, "BIST", config.BIST);
			config.UPEA = new Generic() { SettingName = "UPEA", Value = false, IncludeInOutput = false }; SetConfigValue(config.ConfigurationName, "UPEA", config.UPEA);
			config.UE2A = new Generic() { SettingName = "UE2A", Value = false, IncludeInOutput = false }; SetConfigValue(config.ConfigurationName, "UE2A", config.UE2A);
			config.TNRM = new Generic() { SettingName = "TNRM", Value = false, IncludeInOutput = false }; SetConfigValue(config.ConfigurationName, "TNRM", config.TNRM);
			List<Generic> ADFRules = new List<Generic>();
			config.ADFRules = ADFRules;
			SetConfigValue(config.ConfigurationName, "ADFRules", config.ADFRules);
			// UpdateVersion1_46, 1_47 and 1_48 share one body, so files from those three releases
			// end up with identical values for these properties. Changing a default means editing
			// each method that assigns that key, or files upgraded from different versions will
			// disagree.
			config.Version = version; string json = JsonConvert.SerializeObject(config); File.WriteAllText(namedConfigDir + config.ConfigurationName + ".json", json);
		}
	}
}
