/*
 * Resets a NamedConfiguration's settings to fixed defaults and saves it, with one method per name
 * suffix: UpdateVersion1_23, UpdateVersion1_22 and UpdateVersion1_21. Each method walks a long run
 * of setting fields. It assigns each field a new default object or an empty list, then passes that
 * same instance to SetConfigValue together with the configuration name and the setting key.
 * Finally it stamps config.Version from the version field and writes the whole object as JSON to a
 * file named after the configuration inside namedConfigDir. The three bodies set the same keys to
 * the same values, so any of them leaves these settings identical. Existing values in these fields
 * are replaced, never merged.
 */
using System;
using System.Collections.Generic;
using static SellaVio.DataObjects;
using Newtonsoft.Json;
using System.IO;
using Newtonsoft.Json.Linq;

namespace SellaVio {
  public static partial class Config {

    /// <summary>
    /// Overwrites every listed setting on the config, whatever it held before, and then persists
    /// the result. Each field is assigned first and the same object is then handed to
    /// SetConfigValue under config.ConfigurationName, so the field and what SetConfigValue receives
    /// are one instance. A null config throws on the first field access, before anything is
    /// written.
    /// </summary>
    static void UpdateVersion1_23(NamedConfiguration config) {

      // Value takes whatever type each setting uses, and the JSON writer keeps that type. Here it
      // is a string, elsewhere a bool, an int or a numeric string, so "400" later is written as a
      // JSON string, not a number.
      config.DS0 = new Generic() { SettingName = "DS0", Value = "Default", IncludeInOutput = false };
      SetConfigValue(config.ConfigurationName, "DS0", config.DS0);

      config.WVL0 = new Generic() { SettingName = "WVL0", Value = false, IncludeInOutput = false };
      SetConfigValue(config.ConfigurationName, "WVL0", config.WVL0);

      // "256K" is stored as text; nothing in this method parses or checks it.
      config.LBS0 = new Generic() { SettingName = "LBS0", Value = "256K", IncludeInOutput = false };
      SetConfigValue(config.ConfigurationName, "LBS0", config.LBS0);

      // A fresh empty list replaces whatever the config held, so a config with three ClearAppsData
      // entries comes out with zero. The list itself carries no SettingName or IncludeInOutput.
      var clearAppsData = new List<Generic>();
      config.ClearAppsData = clearAppsData;
      SetConfigValue(config.ConfigurationName, "ClearAppsData", config.ClearAppsData);

      var clearAppsCache = new List<Generic>();
      config.ClearAppsCache = clearAppsCache;
      SetConfigValue(config.ConfigurationName, "ClearAppsCache", config.ClearAppsCache);

      var launchApps = new List<Generic>();
      config.LaunchApps = launchApps;
      SetConfigValue(config.ConfigurationName, "LaunchApps", config.LaunchApps);

      // PAD0 is the only Generic in this method whose default is an int, -1; readers of Value
      // should not assume every setting is a bool or string.
      config.PAD0 = new Generic() { SettingName = "PAD0", Value = -1, IncludeInOutput = false };
      SetConfigValue(config.ConfigurationName, "PAD0", config.PAD0);

      config.TRML0 = new Generic() { SettingName = "TRML0", Value = false, IncludeInOutput = false };
      SetConfigValue(config.ConfigurationName, "TRML0", config.TRML0);

      config.TRME0 = new Generic() { SettingName = "TRME0", Value = false, IncludeInOutput = false };
      SetConfigValue(config.ConfigurationName, "TRME0", config.TRME0);

      // UPAD, UPED and UPE1D default to true, unlike most of the neighbouring flags, which default
      // to false.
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

      config.TNRM = new Generic() { SettingName = "TNRM", Value = false, IncludeInOutput = false };
      SetConfigValue(config.ConfigurationName, "TNRM", config.TNRM);

      // ADFRules, like the other three lists, is reset to empty on every run, dropping any rules
      // the config already had.
      var ADFRules = new List<Generic>();
      config.ADFRules = ADFRules;
      SetConfigValue(config.ConfigurationName, "ADFRules", config.ADFRules);

      config.HKS = new Generic() { SettingName = "HKS", Value = true, IncludeInOutput = false };
      SetConfigValue(config.ConfigurationName, "HKS", config.HKS);

      // KPM, DBT, IL, SST and DST hold numbers as strings, for example "400" rather than 400, and
      // keep that form in the saved JSON.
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

      // LED0 defaults to a string while LED1 beside it defaults to a bool, so the two are not read
      // the same way.
      config.LED0 = new Generic() { SettingName = "LED0", Value = "00003F", IncludeInOutput = false };
      SetConfigValue(config.ConfigurationName, "LED0", config.LED0);

      config.LED1 = new Generic() { SettingName = "LED1", Value = false, IncludeInOutput = false };
      SetConfigValue(config.ConfigurationName, "LED1", config.LED1);

      // CPW and NPW hold what Crypt.Encrypt returns for the literal "0000", not the literal
      // itself, and Encrypt is called once for each.
      config.CPW = new Generic() { SettingName = "CPW", Value = Crypt.Encrypt("0000"), IncludeInOutput = false };
      SetConfigValue(config.ConfigurationName, "CPW", config.CPW);

      config.NPW = new Generic() { SettingName = "NPW", Value = Crypt.Encrypt("0000"), IncludeInOutput = false };
      SetConfigValue(config.ConfigurationName, "NPW", config.NPW);

      // AVL0 and AW0 take their ApkURL from avalancheAgentApkURL and airWatchAgentApkURL, while
      // MDM0 below leaves ApkURL empty. All three set ApkType to "URL", and every other string
      // field is empty.
      config.AVL0 = new AvalancheEnrollment() { ApkType = "URL", ApkURL = avalancheAgentApkURL, ApkFileName = "", EnrollId = "", Password = "", Server = "", DeviceOwner = false, IncludeInOutput = false };
      SetConfigValue(config.ConfigurationName, "AVL0", config.AVL0);

      config.MDM0 = new GenericMDMEnrollment() { ApkType = "URL", ApkURL = "", ApkFileName = "", AppName = "", DeviceAdmin = false, DeviceOwner = false, IncludeInOutput = false };
      SetConfigValue(config.ConfigurationName, "MDM0", config.MDM0);

      config.AW0 = new AirWatchEnrollment() { ApkType = "URL", ApkFileName = "", ApkURL = airWatchAgentApkURL, CredentialsType = "URL", CredentialsURL = "", CredentialsFileName = "", IncludeInOutput = false };
      SetConfigValue(config.ConfigurationName, "AW0", config.AW0);

      config.AL17 = new Generic() { SettingName = "AL17", Value = true, IncludeInOutput = false };
      SetConfigValue(config.ConfigurationName, "AL17", config.AL17);

      // EIP defaults to EthernetIpType.DHCP, with IpAddress, SubNet, Gateway, DNS1 and DNS2 all
      // empty strings.
      config.EIP = new EthernetIp() { Type = EthernetIpType.DHCP, IpAddress = "", SubNet = "", Gateway = "", DNS1 = "", DNS2 = "", IncludeInOutput = false };
      SetConfigValue(config.ConfigurationName, "EIP", config.EIP);

      // OTA uses OSUpdateType.IfNeeded with FileType "Local" and an empty FileName and URL.
      config.OTA = new OSUpdate() { Type = OSUpdateType.IfNeeded, FileType = "Local", FileName = "", URL = "", IncludeInOutput = false };
      SetConfigValue(config.ConfigurationName, "OTA", config.OTA);

      // Version is set before serialization so the file written below carries it; moving this
      // after the write would save the previous value.
      config.Version = version;

      // Save NamedConfiguration to its own file.
      string jsonContent = JsonConvert.SerializeObject(config);
      // The path is plain concatenation with no separator added, so namedConfigDir must already
      // end in one. WriteAllText creates or overwrites the file and throws if the directory is
      // missing, which leaves the config changed in memory but unsaved.
      File.WriteAllText($"{namedConfigDir}{config.ConfigurationName}.json", jsonContent);

    }

    /// <summary>
    /// Same steps and same defaults as UpdateVersion1_23: every listed field is replaced,
    /// registered through SetConfigValue, and the config is then versioned and written to disk. Any
    /// edit to a default must be made in each of the three methods to keep them alike.
    /// </summary>
    static void UpdateVersion1_22(NamedConfiguration config) {

      // Each Generic is built with SettingName equal to the key passed to SetConfigValue on the
      // next line, so the two strings must be changed together.
      config.DS0 = new Generic() { SettingName = "DS0", Value = "Default", IncludeInOutput = false };
      SetConfigValue(config.ConfigurationName, "DS0", config.DS0);

      config.WVL0 = new Generic() { SettingName = "WVL0", Value = false, IncludeInOutput = false };
      SetConfigValue(config.ConfigurationName, "WVL0", config.WVL0);

      config.LBS0 = new Generic() { SettingName = "LBS0", Value = "256K", IncludeInOutput = false };
      SetConfigValue(config.ConfigurationName, "LBS0", config.LBS0);

      // Assigning a new list rather than clearing the old one means any other holder of the
      // previous list keeps its entries.
      var clearAppsData = new List<Generic>();
      config.ClearAppsData = clearAppsData;
      SetConfigValue(config.ConfigurationName, "ClearAppsData", config.ClearAppsData);

      var clearAppsCache = new List<Generic>();
      config.ClearAppsCache = clearAppsCache;
      SetConfigValue(config.ConfigurationName, "ClearAppsCache", config.ClearAppsCache);

      var launchApps = new List<Generic>();
      config.LaunchApps = launchApps;
      SetConfigValue(config.ConfigurationName, "LaunchApps", config.LaunchApps);

      // -1 is an int default; every other Generic in this method uses a bool or a string.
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

      // Every object built in this method sets IncludeInOutput to false; the lists have no such
      // flag.
      config.BIST = new Generic() { SettingName = "BIST", Value = false, IncludeInOutput = false };
      SetConfigValue(config.ConfigurationName, "BIST", config.BIST);

      config.UPEA = new Generic() { SettingName = "UPEA", Value = false, IncludeInOutput = false };
      SetConfigValue(config.ConfigurationName, "UPEA", config.UPEA);

      config.UE2A = new Generic() { SettingName = "UE2A", Value = false, IncludeInOutput = false };
      SetConfigValue(config.ConfigurationName, "UE2A", config.UE2A);

      config.TNRM = new Generic() { SettingName = "TNRM", Value = false, IncludeInOutput = false };
      SetConfigValue(config.ConfigurationName, "TNRM", config.TNRM);

      var ADFRules = new List<Generic>();
      config.ADFRules = ADFRules;
      SetConfigValue(config.ConfigurationName, "ADFRules", config.ADFRules);

      config.HKS = new Generic() { SettingName = "HKS", Value = true, IncludeInOutput = false };
      SetConfigValue(config.ConfigurationName, "HKS", config.HKS);

      // KPM's "2" is a string, not an int, in both the field and the saved JSON.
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

      // The stored Value is Crypt.Encrypt output, so code comparing against "0000" must decrypt it
      // first or encrypt its input the same way.
      config.CPW = new Generic() { SettingName = "CPW", Value = Crypt.Encrypt("0000"), IncludeInOutput = false };
      SetConfigValue(config.ConfigurationName, "CPW", config.CPW);

      config.NPW = new Generic() { SettingName = "NPW", Value = Crypt.Encrypt("0000"), IncludeInOutput = false };
      SetConfigValue(config.ConfigurationName, "NPW", config.NPW);

      config.AVL0 = new AvalancheEnrollment() { ApkType = "URL", ApkURL = avalancheAgentApkURL, ApkFileName = "", EnrollId = "", Password = "", Server = "", DeviceOwner = false, IncludeInOutput = false };
      SetConfigValue(config.ConfigurationName, "AVL0", config.AVL0);

      // MDM0 is the only enrollment here with both DeviceAdmin and DeviceOwner, and both start
      // false; its ApkURL, ApkFileName and AppName are empty.
      config.MDM0 = new GenericMDMEnrollment() { ApkType = "URL", ApkURL = "", ApkFileName = "", AppName = "", DeviceAdmin = false, DeviceOwner = false, IncludeInOutput = false };
      SetConfigValue(config.ConfigurationName, "MDM0", config.MDM0);

      config.AW0 = new AirWatchEnrollment() { ApkType = "URL", ApkFileName = "", ApkURL = airWatchAgentApkURL, CredentialsType = "URL", CredentialsURL = "", CredentialsFileName = "", IncludeInOutput = false };
      SetConfigValue(config.ConfigurationName, "AW0", config.AW0);

      config.AL17 = new Generic() { SettingName = "AL17", Value = true, IncludeInOutput = false };
      SetConfigValue(config.ConfigurationName, "AL17", config.AL17);

      // A DHCP type with empty static fields means any IpAddress, SubNet or DNS entries the config
      // held before are wiped.
      config.EIP = new EthernetIp() { Type = EthernetIpType.DHCP, IpAddress = "", SubNet = "", Gateway = "", DNS1 = "", DNS2 = "", IncludeInOutput = false };
      SetConfigValue(config.ConfigurationName, "EIP", config.EIP);

      config.OTA = new OSUpdate() { Type = OSUpdateType.IfNeeded, FileType = "Local", FileName = "", URL = "", IncludeInOutput = false };
      SetConfigValue(config.ConfigurationName, "OTA", config.OTA);

      // The version written here comes from the version field, not from the method's own suffix,
      // so every method stamps the same value.
      config.Version = version;

      // Save NamedConfiguration to its own file.
      string jsonContent = JsonConvert.SerializeObject(config);
      // The file name is the configuration name plus ".json", so two configs with the same name
      // write to the same file and the later call wins.
      File.WriteAllText($"{namedConfigDir}{config.ConfigurationName}.json", jsonContent);

    }

    /// <summary>
    /// Identical in body to the two methods above; it resets each listed setting to its default,
    /// registers it with SetConfigValue, stamps the version and saves the config as JSON.
    /// </summary>
    static void UpdateVersion1_21(NamedConfiguration config) {

      // "Default" is kept as a plain string in Value; no enum or lookup is involved here.
      config.DS0 = new Generic() { SettingName = "DS0", Value = "Default", IncludeInOutput = false };
      SetConfigValue(config.ConfigurationName, "DS0", config.DS0);

      config.WVL0 = new Generic() { SettingName = "WVL0", Value = false, IncludeInOutput = false };
      SetConfigValue(config.ConfigurationName, "WVL0", config.WVL0);

      config.LBS0 = new Generic() { SettingName = "LBS0", Value = "256K", IncludeInOutput = false };
      SetConfigValue(config.ConfigurationName, "LBS0", config.LBS0);

      // Empty lists serialize as [] rather than null, so readers of the saved file find an array
      // even when no entries exist.
      var clearAppsData = new List<Generic>();
      config.ClearAppsData = clearAppsData;
      SetConfigValue(config.ConfigurationName, "ClearAppsData", config.ClearAppsData);

      var clearAppsCache = new List<Generic>();
      config.ClearAppsCache = clearAppsCache;
      SetConfigValue(config.ConfigurationName, "ClearAppsCache", config.ClearAppsCache);

      var launchApps = new List<Generic>();
      config.LaunchApps = launchApps;
      SetConfigValue(config.ConfigurationName, "LaunchApps", config.LaunchApps);

      // PAD0 starts at the int -1 rather than 0 or false.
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

      config.TNRM = new Generic() { SettingName = "TNRM", Value = false, IncludeInOutput = false };
      SetConfigValue(config.ConfigurationName, "TNRM", config.TNRM);

      var ADFRules = new List<Generic>();
      config.ADFRules = ADFRules;
      SetConfigValue(config.ConfigurationName, "ADFRules", config.ADFRules);

      // HKS defaults to true, one of the few flags in this method that start enabled.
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

      // Both values come from separate Crypt.Encrypt calls on the same literal.
      config.CPW = new Generic() { SettingName = "CPW", Value = Crypt.Encrypt("0000"), IncludeInOutput = false };
      SetConfigValue(config.ConfigurationName, "CPW", config.CPW);

      config.NPW = new Generic() { SettingName = "NPW", Value = Crypt.Encrypt("0000"), IncludeInOutput = false };
      SetConfigValue(config.ConfigurationName, "NPW", config.NPW);

      config.AVL0 = new AvalancheEnrollment() { ApkType = "URL", ApkURL = avalancheAgentApkURL, ApkFileName = "", EnrollId = "", Password = "", Server = "", DeviceOwner = false, IncludeInOutput = false };
      SetConfigValue(config.ConfigurationName, "AVL0", config.AVL0);

      config.MDM0 = new GenericMDMEnrollment() { ApkType = "URL", ApkURL = "", ApkFileName = "", AppName = "", DeviceAdmin = false, DeviceOwner = false, IncludeInOutput = false };
      SetConfigValue(config.ConfigurationName, "MDM0", config.MDM0);

      // AW0 defaults CredentialsType to "URL" with an empty CredentialsURL and
      // CredentialsFileName, while its ApkURL is taken from airWatchAgentApkURL.
      config.AW0 = new AirWatchEnrollment() { ApkType = "URL", ApkFileName = "", ApkURL = airWatchAgentApkURL, CredentialsType = "URL", CredentialsURL = "", CredentialsFileName = "", IncludeInOutput = false };
      SetConfigValue(config.ConfigurationName, "AW0", config.AW0);

      // AL17 defaults to true, unlike most flags here.
      config.AL17 = new Generic() { SettingName = "AL17", Value = true, IncludeInOutput = false };
      SetConfigValue(config.ConfigurationName, "AL17", config.AL17);

      config.EIP = new EthernetIp() { Type = EthernetIpType.DHCP, IpAddress = "", SubNet = "", Gateway = "", DNS1 = "", DNS2 = "", IncludeInOutput = false };
      SetConfigValue(config.ConfigurationName, "EIP", config.EIP);

      // FileType "Local" with an empty FileName leaves no file chosen until one is set later.
      config.OTA = new OSUpdate() { Type = OSUpdateType.IfNeeded, FileType = "Local", FileName = "", URL = "", IncludeInOutput = false };
      SetConfigValue(config.ConfigurationName, "OTA", config.OTA);

      // Set last among the fields so the version reflects a config with all defaults already
      // applied, and before serialization so the file records it.
      config.Version = version;

      // Save NamedConfiguration to its own file.
      string jsonContent = JsonConvert.SerializeObject(config);
      // JsonConvert.SerializeObject runs with default settings, so the config's public members are
      // written as they stand. A failed write throws out of this method after all fields have
      // already been changed.
      File.WriteAllText($"{namedConfigDir}{config.ConfigurationName}.json", jsonContent);

    }

  }
}
