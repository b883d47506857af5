/*
 * Upgrades a NamedConfiguration in place: it overwrites a fixed set of its settings with built-in
 * defaults and then rewrites the configuration's JSON file. Each of the three methods follows the
 * same path. It builds a new settings object, assigns it to the matching field on config, and
 * passes that same value to SetConfigValue keyed by the configuration name and a setting key,
 * repeating this for each setting. It then forces HiddenSsid to false on every network, stamps the
 * class-level version, serializes the whole object with JsonConvert and writes it under
 * namedConfigDir. All three set the same settings to the same values; UpdateVersion1_18 also
 * replaces BarcodeOption, and UpdateVersion1_20 assigns Version before the Networks step. The
 * class-level members version, namedConfigDir, avalancheAgentApkURL and airWatchAgentApkURL are
 * read at call time, so their current values end up in the upgraded configuration.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Security.AccessControl;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Principal;
using static SellaVio.DataObjects;
using static SellaVio.Crypt;

namespace SellaVio
{
    public static partial class Config
    {
        /// <summary>
        /// Overwrites every setting below unconditionally, so any value the configuration already
        /// held for these fields is lost. No earlier value on config is consulted except
        /// ConfigurationName and Networks. A null config throws NullReferenceException on the first
        /// assignment, before any SetConfigValue call or file write runs.
        /// </summary>
        private static void UpdateVersion1_20(NamedConfiguration config)
        {
            // Generic.Value takes mixed types in this file: strings such as "Default", booleans,
            // and the integer -1 for PAD0. In the JSON written at the end, DS0's value therefore
            // appears quoted, while the boolean settings appear as bare true or false.
            config.DS0 = new Generic
            {
                SettingName = "DS0",
                Value = "Default",
                IncludeInOutput = false
            };

            // Each SetConfigValue call receives the configuration name, a key string identical to
            // the field name, and the object just assigned to that field. The key and the field
            // must stay in step when a setting is added or renamed, or the two stores will
            // disagree.
            SetConfigValue(config.ConfigurationName, "DS0", config.DS0);

            // WVL0 defaults to false. Its assignment comes before its SetConfigValue call, as with
            // every setting here, so the call receives the new object rather than the old one.
            config.WVL0 = new Generic
            {
                SettingName = "WVL0",
                Value = false,
                IncludeInOutput = false
            };

            SetConfigValue(config.ConfigurationName, "WVL0", config.WVL0);

            // LBS0 is stored as the literal string "256K" with its suffix; nothing in this method
            // converts it to a number.
            config.LBS0 = new Generic
            {
                SettingName = "LBS0",
                Value = "256K",
                IncludeInOutput = false
            };

            SetConfigValue(config.ConfigurationName, "LBS0", config.LBS0);

            // ClearAppsData, ClearAppsCache and LaunchApps each get their own new empty
            // List<Generic>, replacing any entries the configuration had. Because the instances
            // are separate, adding to one of these lists later does not change the other two.
            List<Generic> ca = new List<Generic>();

            config.ClearAppsData = ca;
            SetConfigValue(config.ConfigurationName, "ClearAppsData", config.ClearAppsData);

            List<Generic> ca1 = new List<Generic>();

            config.ClearAppsCache = ca1;
            SetConfigValue(config.ConfigurationName, "ClearAppsCache", config.ClearAppsCache);

            List<Generic> la = new List<Generic>();

            // The same empty list object is both stored on config and handed to SetConfigValue,
            // matching the pattern used for the two lists above.
            config.LaunchApps = la;
            SetConfigValue(config.ConfigurationName, "LaunchApps", config.LaunchApps);

            // PAD0 is the only Generic in this method whose Value is an int. It serializes as the
            // bare number -1, whereas KPM, DBT, IL, SST and DST below hold digit strings and
            // serialize quoted, e.g. "400".
            config.PAD0 = new Generic
            {
                SettingName = "PAD0",
                Value = -1,
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "PAD0", config.PAD0);

            // TRML0 and TRME0 both start out false.
            config.TRML0 = new Generic
            {
                SettingName = "TRML0",
                Value = false,
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "TRML0", config.TRML0);

            config.TRME0 = new Generic
            {
                SettingName = "TRME0",
                Value = false,
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "TRME0", config.TRME0);

            // UPAD, UPED, UPE1D, EA8D, EA13D, HKS and AL17 default to true; every other boolean
            // Generic in this method defaults to false.
            config.UPAD = new Generic
            {
                SettingName = "UPAD",
                Value = true,
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "UPAD", config.UPAD);

            config.UPED = new Generic
            {
                SettingName = "UPED",
                Value = true,
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "UPED", config.UPED);

            config.UPE1D = new Generic
            {
                SettingName = "UPE1D",
                Value = true,
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "UPE1D", config.UPE1D);

            // C39D and MSID default to false, unlike the EA8D and EA13D entries that follow.
            config.C39D = new Generic
            {
                SettingName = "C39D",
                Value = false,
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "C39D", config.C39D);

            config.MSID = new Generic
            {
                SettingName = "MSID",
                Value = false,
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "MSID", config.MSID);

            config.EA8D = new Generic
            {
                SettingName = "EA8D",
                Value = true,
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "EA8D", config.EA8D);

            config.EA13D = new Generic
            {
                SettingName = "EA13D",
                Value = true,
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "EA13D", config.EA13D);

            // BIST, UPEA, UE2A and TNRM are all reset to false here.
            config.BIST = new Generic
            {
                SettingName = "BIST",
                Value = false,
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "BIST", config.BIST);

            config.UPEA = new Generic
            {
                SettingName = "UPEA",
                Value = false,
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "UPEA", config.UPEA);

            config.UE2A = new Generic
            {
                SettingName = "UE2A",
                Value = false,
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "UE2A", config.UE2A);

            config.TNRM = new Generic
            {
                SettingName = "TNRM",
                Value = false,
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "TNRM", config.TNRM);

            // ADFRules is reset to a new empty list like the app lists above, dropping any rules
            // already present.
            List<Generic> ar = new List<Generic>();
            config.ADFRules = ar;
            SetConfigValue(config.ConfigurationName, "ADFRules", config.ADFRules);

            config.HKS = new Generic
            {
                SettingName = "HKS",
                Value = true,
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "HKS", config.HKS);

            // KPM, DBT, IL, SST and DST hold their numbers as strings ("2", "400", "10", "600",
            // "200"), so a reader that needs integers has to parse them.
            config.KPM = new Generic
            {
                SettingName = "KPM",
                Value = "2",
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "KPM", config.KPM);

            config.DBT = new Generic
            {
                SettingName = "DBT",
                Value = "400",
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "DBT", config.DBT);

            // MC and DT both default to false.
            config.MC = new Generic
            {
                SettingName = "MC",
                Value = false,
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "MC", config.MC);

            config.DT = new Generic
            {
                SettingName = "DT",
                Value = false,
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "DT", config.DT);

            config.IL = new Generic
            {
                SettingName = "IL",
                Value = "10",
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "IL", config.IL);

            config.SST = new Generic
            {
                SettingName = "SST",
                Value = "600",
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "SST", config.SST);

            config.DST = new Generic
            {
                SettingName = "DST",
                Value = "200",
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "DST", config.DST);

            // SKE defaults to false.
            config.SKE = new Generic
            {
                SettingName = "SKE",
                Value = false,
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "SKE", config.SKE);

            // LED0 is kept as the exact six-character string given; no parsing or range check
            // happens here.
            config.LED0 = new Generic
            {
                SettingName = "LED0",
                Value = "00003F",
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "LED0", config.LED0);

            // LED1 is a boolean, false, even though LED0 above holds a string.
            config.LED1 = new Generic
            {
                SettingName = "LED1",
                Value = false,
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "LED1", config.LED1);

            // CPW and NPW store the result of Encrypt("0000") from Crypt, not the plain text.
            // Encrypt is called once for each setting, so each stored value comes from its own
            // call.
            config.CPW = new Generic
            {
                SettingName = "CPW",
                Value = Encrypt("0000"),
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "CPW", config.CPW);

            // NPW follows the same rule as CPW above, with a separate Encrypt call.
            config.NPW = new Generic
            {
                SettingName = "NPW",
                Value = Encrypt("0000"),
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "NPW", config.NPW);

            // AVL0 sets ApkType to "URL" and takes ApkURL from the class-level
            // avalancheAgentApkURL, leaving the file name, enroll id, password and server empty.
            // The stored URL is whatever that member holds when this method runs.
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


            // MDM0 also uses ApkType "URL", but its ApkURL is empty, unlike AVL0 and AW0, which
            // draw theirs from class-level members. DeviceAdmin and DeviceOwner both start false.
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

            // AW0 takes its ApkURL from airWatchAgentApkURL. Its CredentialsType is "URL", with
            // CredentialsURL and CredentialsFileName both empty.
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

            // AL17 defaults to true.
            config.AL17 = new Generic
            {
                SettingName = "AL17",
                Value = true,
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "AL17", config.AL17);

            // EIP selects EthernetIpType.DHCP and blanks all five address fields, so no static
            // address survives the upgrade.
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

            // OTA uses OSUpdateType.IfNeeded with FileType "Local" and empty FileName and URL.
            config.OTA = new OSUpdate
            {
                Type = OSUpdateType.IfNeeded,
                FileType = "Local",
                FileName = "",
                URL = "",
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "OTA", config.OTA);

            // Here Version is stamped before the Networks step, whereas in UpdateVersion1_19 it
            // comes after. Both happen before serialization, so the file written below carries the
            // new Version either way.
            config.Version = version;

            // A null Networks list is skipped entirely, so no SetConfigValue call is made for
            // "Networks". An empty list still reaches that call with nothing changed. A null
            // element inside the list would throw NullReferenceException at the assignment.
            if (config.Networks != null)
            {
                foreach (var n in config.Networks)
                {
                    // HiddenSsid is forced to false on each network whatever its earlier value;
                    // for example, three networks with one hidden end with all three false.
                    n.HiddenSsid = false;
                }
                // SetConfigValue runs once after the loop with the whole list, not once per
                // network, so it sees every HiddenSsid already cleared.
                SetConfigValue(config.ConfigurationName, "Networks", config.Networks);
            }


            // JsonConvert.SerializeObject with default settings emits the full object, including
            // the nested settings objects and lists built above, as unindented JSON.
            string serializedobj = JsonConvert.SerializeObject(config);
            // The path is plain string concatenation, so namedConfigDir needs a trailing
            // separator. For example, namedConfigDir "C:\cfg\" and ConfigurationName "Store1" give
            // "C:\cfg\Store1.json". File.WriteAllText replaces any existing file and throws if the
            // directory does not exist. By then every SetConfigValue call has already run, and
            // nothing here undoes them.
            File.WriteAllText(namedConfigDir + config.ConfigurationName + ".json", serializedobj);
        }

        /// <summary>
        /// Applies the same settings and defaults as UpdateVersion1_20, in the same order. The only
        /// difference is that Version is assigned after the Networks step instead of before it. The
        /// same null-config behaviour holds: the first assignment throws before anything is stored
        /// or written.
        /// </summary>
        private static void UpdateVersion1_19(NamedConfiguration config)
        {
            // DS0 starts as the string "Default"; like every object in this method, it carries
            // IncludeInOutput set to false.
            config.DS0 = new Generic
            {
                SettingName = "DS0",
                Value = "Default",
                IncludeInOutput = false
            };

            SetConfigValue(config.ConfigurationName, "DS0", config.DS0);

            // WVL0 is false and LBS0 below is the string "256K", the same as in UpdateVersion1_20.
            config.WVL0 = new Generic
            {
                SettingName = "WVL0",
                Value = false,
                IncludeInOutput = false
            };

            SetConfigValue(config.ConfigurationName, "WVL0", config.WVL0);

            config.LBS0 = new Generic
            {
                SettingName = "LBS0",
                Value = "256K",
                IncludeInOutput = false
            };

            SetConfigValue(config.ConfigurationName, "LBS0", config.LBS0);

            // This list and the two that follow are fresh empty instances, so app entries stored
            // in the configuration before the upgrade are discarded.
            List<Generic> ca = new List<Generic>();

            config.ClearAppsData = ca;
            SetConfigValue(config.ConfigurationName, "ClearAppsData", config.ClearAppsData);

            List<Generic> ca1 = new List<Generic>();

            config.ClearAppsCache = ca1;
            SetConfigValue(config.ConfigurationName, "ClearAppsCache", config.ClearAppsCache);

            List<Generic> la = new List<Generic>();

            config.LaunchApps = la;
            SetConfigValue(config.ConfigurationName, "LaunchApps", config.LaunchApps);

            // PAD0 again holds the int -1 and serializes as a bare number, unlike the
            // string-valued numeric settings further down.
            config.PAD0 = new Generic
            {
                SettingName = "PAD0",
                Value = -1,
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "PAD0", config.PAD0);

            config.TRML0 = new Generic
            {
                SettingName = "TRML0",
                Value = false,
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "TRML0", config.TRML0);

            config.TRME0 = new Generic
            {
                SettingName = "TRME0",
                Value = false,
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "TRME0", config.TRME0);

            // UPAD, UPED and UPE1D start true here, matching UpdateVersion1_20.
            config.UPAD = new Generic
            {
                SettingName = "UPAD",
                Value = true,
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "UPAD", config.UPAD);

            config.UPED = new Generic
            {
                SettingName = "UPED",
                Value = true,
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "UPED", config.UPED);

            config.UPE1D = new Generic
            {
                SettingName = "UPE1D",
                Value = true,
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "UPE1D", config.UPE1D);

            config.C39D = new Generic
            {
                SettingName = "C39D",
                Value = false,
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "C39D", config.C39D);

            config.MSID = new Generic
            {
                SettingName = "MSID",
                Value = false,
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "MSID", config.MSID);

            config.EA8D = new Generic
            {
                SettingName = "EA8D",
                Value = true,
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "EA8D", config.EA8D);

            config.EA13D = new Generic
            {
                SettingName = "EA13D",
                Value = true,
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "EA13D", config.EA13D);

            config.BIST = new Generic
            {
                SettingName = "BIST",
                Value = false,
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "BIST", config.BIST);

            config.UPEA = new Generic
            {
                SettingName = "UPEA",
                Value = false,
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "UPEA", config.UPEA);

            config.UE2A = new Generic
            {
                SettingName = "UE2A",
                Value = false,
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "UE2A", config.UE2A);

            config.TNRM = new Generic
            {
                SettingName = "TNRM",
                Value = false,
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "TNRM", config.TNRM);

            // ADFRules becomes a new empty list, discarding earlier rules.
            List<Generic> ar = new List<Generic>();
            config.ADFRules = ar;
            SetConfigValue(config.ConfigurationName, "ADFRules", config.ADFRules);

            config.HKS = new Generic
            {
                SettingName = "HKS",
                Value = true,
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "HKS", config.HKS);

            // KPM, DBT, IL, SST and DST are digit strings, not numbers, and stay quoted in the
            // JSON.
            config.KPM = new Generic
            {
                SettingName = "KPM",
                Value = "2",
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "KPM", config.KPM);

            config.DBT = new Generic
            {
                SettingName = "DBT",
                Value = "400",
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "DBT", config.DBT);

            config.MC = new Generic
            {
                SettingName = "MC",
                Value = false,
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "MC", config.MC);

            config.DT = new Generic
            {
                SettingName = "DT",
                Value = false,
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "DT", config.DT);

            config.IL = new Generic
            {
                SettingName = "IL",
                Value = "10",
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "IL", config.IL);

            config.SST = new Generic
            {
                SettingName = "SST",
                Value = "600",
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "SST", config.SST);

            config.DST = new Generic
            {
                SettingName = "DST",
                Value = "200",
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "DST", config.DST);

            config.SKE = new Generic
            {
                SettingName = "SKE",
                Value = false,
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "SKE", config.SKE);

            // LED0 keeps the same six-character string as in UpdateVersion1_20.
            config.LED0 = new Generic
            {
                SettingName = "LED0",
                Value = "00003F",
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "LED0", config.LED0);

            config.LED1 = new Generic
            {
                SettingName = "LED1",
                Value = false,
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "LED1", config.LED1);

            // CPW and NPW are each filled by their own Encrypt("0000") call, not by the plain
            // string.
            config.CPW = new Generic
            {
                SettingName = "CPW",
                Value = Encrypt("0000"),
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "CPW", config.CPW);

            config.NPW = new Generic
            {
                SettingName = "NPW",
                Value = Encrypt("0000"),
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "NPW", config.NPW);

            // AVL0 and AW0 below read the class-level agent URL members at call time; MDM0 gets an
            // empty ApkURL.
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

            config.AL17 = new Generic
            {
                SettingName = "AL17",
                Value = true,
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "AL17", config.AL17);

            // EIP is reset to DHCP with empty address, subnet, gateway and DNS fields.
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

            // OTA is reset to IfNeeded with a local file type and no file name or URL.
            config.OTA = new OSUpdate
            {
                Type = OSUpdateType.IfNeeded,
                FileType = "Local",
                FileName = "",
                URL = "",
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "OTA", config.OTA);

            // A null Networks list is skipped with no SetConfigValue call; otherwise every entry's
            // HiddenSsid is cleared before the single call that follows.
            if (config.Networks != null)
            {
                foreach (var n in config.Networks)
                {
                    n.HiddenSsid = false;
                }
                SetConfigValue(config.ConfigurationName, "Networks", config.Networks);
            }

            // Version is stamped after the networks are handled and just before serialization, so
            // the file below always includes it.
            config.Version = version;

            // The whole configuration, including every default set above, is serialized in one
            // call.
            string serializedobj = JsonConvert.SerializeObject(config);
            // The file name is ConfigurationName plus ".json" appended directly to namedConfigDir.
            // An existing file of that name is replaced, not merged.
            File.WriteAllText(namedConfigDir + config.ConfigurationName + ".json", serializedobj);
        }

        /// <summary>
        /// Applies the same defaults as UpdateVersion1_19 and additionally replaces BarcodeOption.
        /// Version is again assigned last, just before serialization.
        /// </summary>
        private static void UpdateVersion1_18(NamedConfiguration config)
        {
            // DS0 is set to "Default" and stored under the key "DS0", the same as in the other two
            // methods.
            config.DS0 = new Generic
            {
                SettingName = "DS0",
                Value = "Default",
                IncludeInOutput = false
            };

            SetConfigValue(config.ConfigurationName, "DS0", config.DS0);

            config.WVL0 = new Generic
            {
                SettingName = "WVL0",
                Value = false,
                IncludeInOutput = false
            };

            SetConfigValue(config.ConfigurationName, "WVL0", config.WVL0);

            config.LBS0 = new Generic
            {
                SettingName = "LBS0",
                Value = "256K",
                IncludeInOutput = false
            };

            SetConfigValue(config.ConfigurationName, "LBS0", config.LBS0);

            // The three app lists are reset to separate empty lists here as well.
            List<Generic> ca = new List<Generic>();

            config.ClearAppsData = ca;
            SetConfigValue(config.ConfigurationName, "ClearAppsData", config.ClearAppsData);

            List<Generic> ca1 = new List<Generic>();

            config.ClearAppsCache = ca1;
            SetConfigValue(config.ConfigurationName, "ClearAppsCache", config.ClearAppsCache);

            List<Generic> la = new List<Generic>();

            config.LaunchApps = la;
            SetConfigValue(config.ConfigurationName, "LaunchApps", config.LaunchApps);

            // PAD0 holds the int -1 here too.
            config.PAD0 = new Generic
            {
                SettingName = "PAD0",
                Value = -1,
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "PAD0", config.PAD0);

            config.TRML0 = new Generic
            {
                SettingName = "TRML0",
                Value = false,
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "TRML0", config.TRML0);

            config.TRME0 = new Generic
            {
                SettingName = "TRME0",
                Value = false,
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "TRME0", config.TRME0);

            config.UPAD = new Generic
            {
                SettingName = "UPAD",
                Value = true,
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "UPAD", config.UPAD);

            config.UPED = new Generic
            {
                SettingName = "UPED",
                Value = true,
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "UPED", config.UPED);

            config.UPE1D = new Generic
            {
                SettingName = "UPE1D",
                Value = true,
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "UPE1D", config.UPE1D);

            config.C39D = new Generic
            {
                SettingName = "C39D",
                Value = false,
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "C39D", config.C39D);

            config.MSID = new Generic
            {
                SettingName = "MSID",
                Value = false,
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "MSID", config.MSID);

            config.EA8D = new Generic
            {
                SettingName = "EA8D",
                Value = true,
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "EA8D", config.EA8D);

            config.EA13D = new Generic
            {
                SettingName = "EA13D",
                Value = true,
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "EA13D", config.EA13D);

            config.BIST = new Generic
            {
                SettingName = "BIST",
                Value = false,
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "BIST", config.BIST);

            config.UPEA = new Generic
            {
                SettingName = "UPEA",
                Value = false,
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "UPEA", config.UPEA);

            config.UE2A = new Generic
            {
                SettingName = "UE2A",
                Value = false,
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "UE2A", config.UE2A);

            config.TNRM = new Generic
            {
                SettingName = "TNRM",
                Value = false,
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "TNRM", config.TNRM);

            // ADFRules is cleared to a new empty list.
            List<Generic> ar = new List<Generic>();
            config.ADFRules = ar;
            SetConfigValue(config.ConfigurationName, "ADFRules", config.ADFRules);

            config.HKS = new Generic
            {
                SettingName = "HKS",
                Value = true,
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "HKS", config.HKS);

            config.KPM = new Generic
            {
                SettingName = "KPM",
                Value = "2",
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "KPM", config.KPM);

            config.DBT = new Generic
            {
                SettingName = "DBT",
                Value = "400",
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "DBT", config.DBT);

            config.MC = new Generic
            {
                SettingName = "MC",
                Value = false,
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "MC", config.MC);

            config.DT = new Generic
            {
                SettingName = "DT",
                Value = false,
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "DT", config.DT);

            config.IL = new Generic
            {
                SettingName = "IL",
                Value = "10",
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "IL", config.IL);

            config.SST = new Generic
            {
                SettingName = "SST",
                Value = "600",
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "SST", config.SST);

            config.DST = new Generic
            {
                SettingName = "DST",
                Value = "200",
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "DST", config.DST);

            config.SKE = new Generic
            {
                SettingName = "SKE",
                Value = false,
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "SKE", config.SKE);

            config.LED0 = new Generic
            {
                SettingName = "LED0",
                Value = "00003F",
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "LED0", config.LED0);

            config.LED1 = new Generic
            {
                SettingName = "LED1",
                Value = false,
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "LED1", config.LED1);

            // CPW and NPW again store Encrypt output, from two separate calls.
            config.CPW = new Generic
            {
                SettingName = "CPW",
                Value = Encrypt("0000"),
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "CPW", config.CPW);

            config.NPW = new Generic
            {
                SettingName = "NPW",
                Value = Encrypt("0000"),
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "NPW", config.NPW);

            // AVL0's ApkURL comes from avalancheAgentApkURL at the moment this method runs.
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

            config.AL17 = new Generic
            {
                SettingName = "AL17",
                Value = true,
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "AL17", config.AL17);

            // EIP is set to DHCP with all address fields blank.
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

            config.OTA = new OSUpdate
            {
                Type = OSUpdateType.IfNeeded,
                FileType = "Local",
                FileName = "",
                URL = "",
                IncludeInOutput = false
            };
            SetConfigValue(config.ConfigurationName, "OTA", config.OTA);

            // As in the other two methods, a null Networks list skips both the loop and the
            // SetConfigValue call for it.
            if (config.Networks != null)
            {
                foreach (var n in config.Networks)
                {
                    n.HiddenSsid = false;
                }
                SetConfigValue(config.ConfigurationName, "Networks", config.Networks);
            }

            // BarcodeOption is replaced with a new list holding exactly one entry,
            // BarcodeType.Manual2, so any barcode types already selected are discarded. Neither of
            // the other two methods in this file touches BarcodeOption.
            List<BarcodeType> bt = new List<BarcodeType>();
            bt.Add(BarcodeType.Manual2);
            config.BarcodeOption = bt;
            // BarcodeOption is stored after the Networks step and before Version is stamped. It is
            // included in the serialized file because serialization follows.
            SetConfigValue(config.ConfigurationName, "BarcodeOption", config.BarcodeOption);


            // Version comes from the class-level version member, not from any value passed in.
            config.Version = version;

            // Serialization sees the new BarcodeOption list along with every other default set
            // above.
            string serializedobj = JsonConvert.SerializeObject(config);
            // The file is written under namedConfigDir, named ConfigurationName plus ".json",
            // replacing any file already there.
            File.WriteAllText(namedConfigDir + config.ConfigurationName + ".json", serializedobj);
        }
    }
}
