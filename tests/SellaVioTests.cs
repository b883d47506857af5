/*
 * xUnit tests of SellaVio's Config and BarcodeHelper that run against real files in a fresh temp
 * folder. The constructor points every static path field of Config into that folder and loads it,
 * so each test starts from empty folders and default settings. Tests change state through Config's
 * static methods. They then check both the in-memory list, through Named, and the JSON written to
 * disk, through SavedJson. Because Config is static, these tests depend on the assembly-wide
 * setting in Helpers.cs that turns off parallel test runs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json.Linq;
using SellaVio;
using Xunit;
using static SellaVio.DataObjects;

namespace Tests
{
    public class SellaVioTests
    {
        /// <summary>
        /// Passed to every Config.Load call. The tests expect it to be written into the server
        /// settings file and into each saved named configuration.
        /// </summary>
        private const string Version = "v1.54.0";
        /// <summary>
        /// Set in the constructor. xUnit builds a new instance for each test, so every test gets
        /// its own folder and none sees another's files.
        /// </summary>
        private readonly string _dir;

        /// <summary>
        /// All these fields are static and Load reads them, so every one must be redirected before
        /// Load runs. Otherwise a test would read and write the real settings. Values ending in sep
        /// are folders; the others are files at the folder's root.
        /// </summary>
        public SellaVioTests()
        {
            _dir = TempFolder.Create();
            // Folder fields end with the separator because names are joined by plain
            // concatenation, as in namedConfigDir + name + ".json".
            char sep = Path.DirectorySeparatorChar;
            Config.publicResrcDir = _dir;
            Config.serverConfigFile = _dir + Config.serverConfigFileName;
            Config._registrationFile = _dir + Config.registrationConfigFileName;
            Config._serverCertPath = _dir + "quaridor.pfx";
            Config.namedConfigDir = _dir + "Named Configurations" + sep;
            Config.logPath = _dir + "Logs" + sep;
            Config.configsDir = _dir + "Configurations" + sep;
            Config.filesDir = _dir + "Files" + sep;
            Config.payloadDir = _dir + "Payloads" + sep;
            Config.serverCertsDir = _dir + "Server Certificates" + sep;
            Config.configBarcodePdfsDir = _dir + "Config Barcodes" + sep;
            // Load runs last, after every path points into _dir. The first test expects it to
            // create the folders and the default settings file there.
            Assert.True(Config.Load(Version));
        }

        /// <summary>
        /// Reads the file on disk rather than the list in memory, so assertions show what was
        /// actually saved.
        /// </summary>
        private static JObject SavedJson(string name)
        {
            return JObject.Parse(File.ReadAllText(Config.namedConfigDir + name + ".json"));
        }

        /// <summary>
        /// Returns null when no loaded configuration has that name, because List.Find gives the
        /// default value. The delete and duplicate checks rely on this.
        /// </summary>
        private static NamedConfiguration Named(string name)
        {
            return Config.namedConfigs.Find(x => x.ConfigurationName == name);
        }

        [Fact]
        public void LoadCreatesTheFoldersAndDefaultSettings()
        {
            // The constructor's Load alone must have created each folder below and written the
            // defaults that follow.
            Assert.True(Directory.Exists(Config.namedConfigDir));
            Assert.True(Directory.Exists(Config.filesDir));
            Assert.True(Directory.Exists(Config.payloadDir));
            Assert.True(Directory.Exists(Config.serverCertsDir));
            Assert.True(Directory.Exists(Config.configBarcodePdfsDir));
            Assert.Equal(19830, Config.serverConfig.ServerPort);
            // The last address in GetAvailable(true) is expected to be the loopback address.
            Assert.Equal("127.0.0.1", Config.GetAvailable(true)[Config.GetAvailable(true).Count - 1]);
            Assert.Equal(Version, JObject.Parse(File.ReadAllText(Config.serverConfigFile))["Version"]);
            Assert.False(Config.registrationConfig.DoNotAskAgain);
            Assert.Empty(Config.namedConfigs);
        }

        [Fact]
        public void LoadUpgradesAndRewritesOlderConfigurations()
        {
            // Three configurations are saved at the current version and then edited on disk to
            // look older. Old loses SKE, LED0 and LED1 and gets an earlier version. Plain loses
            // Version, LED0 and CPW and gains a network with a numeric Type and a plain-text
            // password.
            Config.CreateNamedConfiguration("Current", false);
            Config.CreateNamedConfiguration("Old", false);
            Config.CreateNamedConfiguration("Plain", false);
            JObject old = SavedJson("Old");
            old.Remove("SKE");
            old.Remove("LED0");
            old.Remove("LED1");
            old["Version"] = "v1.33.2";
            // Formatting.None writes compact JSON, the same single-line form compared elsewhere.
            File.WriteAllText(Config.namedConfigDir + "Old.json", old.ToString(Newtonsoft.Json.Formatting.None));
            JObject plain = SavedJson("Plain");
            plain.Remove("Version");
            plain.Remove("LED0");
            plain.Remove("CPW");
            plain["Networks"] = JArray.Parse("[{\"Type\":1,\"SSID\":\"Old\",\"Password\":\"pw\",\"IncludeInOutput\":true}]");
            File.WriteAllText(Config.namedConfigDir + "Plain.json", plain.ToString(Newtonsoft.Json.Formatting.None));
            // Runs ln -s, so this test needs a Unix system. Broken.json is a link to gone.json,
            // which is never created, so the entry exists but cannot be read. The count of 3 below
            // expects Load to skip it and still return true.
            System.Diagnostics.Process.Start("ln", "-s " + _dir + "gone.json \"" + Config.namedConfigDir + "Broken.json\"").WaitForExit();
            // Taken before reloading, to show that a file already at the current version is left
            // byte for byte as it was.
            string current = File.ReadAllText(Config.namedConfigDir + "Current.json");

            Assert.True(Config.Load(Version));

            Assert.Equal(3, Config.namedConfigs.Count);
            foreach (string name in new[] { "Old", "Plain" })
            {
                // Each upgraded file is expected to gain LED0 with value 00003F, both in memory
                // and on disk, and to carry the current version.
                Assert.Equal("00003F", Named(name).LED0.Value);
                Assert.Equal(Version, (string)SavedJson(name)["Version"]);
                Assert.Equal("00003F", (string)SavedJson(name)["LED0"]["Value"]);
            }
            // Plain had no CPW, so it is expected to get one that decrypts to 0000. Its stored
            // password "pw" is expected to decrypt back to "pw", and numeric Type 1 is expected to
            // read as WifiType.WIFI.
            Assert.Equal("0000", Crypt.Decrypt((string)Named("Plain").CPW.Value));
            Assert.Equal(WifiType.WIFI, Named("Plain").Networks[0].Type);
            Assert.Equal("pw", Crypt.Decrypt(Named("Plain").Networks[0].Password));
            Assert.Equal(current, File.ReadAllText(Config.namedConfigDir + "Current.json"));
        }

        [Fact]
        public void CreateDuplicateRenameSaveAndDeleteNamedConfigurations()
        {
            // The expected results trace as follows: a first create of Shop gives false, and a
            // second create asking for default gives true. Shop still ends up not default, and its
            // file carries the version and a CPW that decrypts to 0000.
            Assert.False(Config.CreateNamedConfiguration("Shop", false));
            Assert.True(Config.CreateNamedConfiguration("Shop", true));
            Assert.False(Named("Shop").IsDefault);
            Assert.Equal(Version, (string)SavedJson("Shop")["Version"]);
            Assert.Equal("0000", Crypt.Decrypt((string)Named("Shop").CPW.Value));

            // Duplicating into a new name with the default flag gives false, yet Copy is saved
            // with IsDefault true. A second duplicate into the same name gives true. Duplicating
            // from a missing source writes no file and adds nothing to the list.
            Assert.False(Config.DuplicateConfig("Copy", true, "Shop"));
            Assert.True((bool)SavedJson("Copy")["IsDefault"]);
            Assert.True(Config.DuplicateConfig("Copy", false, "Shop"));
            Assert.False(Config.DuplicateConfig("Ghost", false, "Missing"));
            Assert.False(File.Exists(Config.namedConfigDir + "Ghost.json"));
            Assert.Null(Named("Ghost"));

            // RenameConfig takes the new name and the old file's JSON text. Store.json is expected
            // to carry the new ConfigurationName, and the list to hold Store.
            Config.RenameConfig("Store", File.ReadAllText(Config.namedConfigDir + "Shop.json"));
            Assert.Equal("Store", (string)SavedJson("Store")["ConfigurationName"]);
            Assert.NotNull(Named("Store"));

            // The value is checked on disk only after SaveNamedConfiguration, which must return
            // true.
            Config.SetConfigValue("Store", "SV0", new Generic { SettingName = "SV0", Value = 9, IncludeInOutput = true });
            Assert.True(Config.SaveNamedConfiguration("Store"));
            Assert.Equal(9, (int)SavedJson("Store")["SV0"]["Value"]);

            // Barcode PDFs are named after the configuration plus a suffix. Deleting the
            // configuration is expected to remove both files with its JSON. A second delete of the
            // same name gives false.
            File.WriteAllText(Config.configBarcodePdfsDir + "StoreTwoDimManual.pdf", "pdf");
            File.WriteAllText(Config.configBarcodePdfsDir + "StoreOneDimServer.pdf", "pdf");
            Assert.True(Config.DeleteNamedConfiguration("Store"));
            Assert.False(File.Exists(Config.namedConfigDir + "Store.json"));
            Assert.False(File.Exists(Config.configBarcodePdfsDir + "StoreTwoDimManual.pdf"));
            Assert.False(File.Exists(Config.configBarcodePdfsDir + "StoreOneDimServer.pdf"));
            Assert.Null(Named("Store"));
            Assert.False(Config.DeleteNamedConfiguration("Store"));
        }

        [Fact]
        public void MakeDefaultAndMoveTheDefault()
        {
            Config.CreateNamedConfiguration("A", false);
            Config.CreateNamedConfiguration("B", false);

            // MakeConfigDefault sets IsDefault in the saved file. UpdateConfigDefault(old, new) is
            // expected to clear it on the first name and set it on the second.
            Config.MakeConfigDefault("A");
            Assert.True((bool)SavedJson("A")["IsDefault"]);

            Config.UpdateConfigDefault("A", "B");
            Assert.False((bool)SavedJson("A")["IsDefault"]);
            Assert.True((bool)SavedJson("B")["IsDefault"]);
        }

        [Fact]
        public void ServerSettingsAndRegistrationAnswerAreSaved()
        {
            // The whole file is compared as compact JSON, so any change in spacing or key order
            // fails the test.
            Assert.True(Config.UpdateServerConfig(19840, "127.0.0.1", Version, "/certs/server.cer"));
            // ValtaDex and VeldaNor read the keys in this order.
            Assert.Equal("{\"ServerIpAddress\":\"127.0.0.1\",\"ServerPort\":19840,\"SslCertPath\":\"/certs/server.cer\",\"Version\":\"v1.54.0\"}", File.ReadAllText(Config.serverConfigFile));

            // Reloading proves that both the registration answer and the new port were persisted,
            // not only held in memory.
            Config.UpdateDoNotAskAgain();
            Assert.True(Config.Load(Version));
            Assert.True(Config.registrationConfig.DoNotAskAgain);
            Assert.Equal(19840, Config.serverConfig.ServerPort);
        }

        [Fact]
        public void SettingValuesAndConversions()
        {
            Config.CreateNamedConfiguration("A", false);
            // GetConfigValue gives null both for an unknown setting name and for an unknown
            // configuration name.
            Assert.Equal("SB0", ((Generic)Config.GetConfigValue("A", "SB0")).SettingName);
            Assert.Null(Config.GetConfigValue("A", "NoSuchSetting"));
            Assert.Null(Config.GetConfigValue("Missing", "SB0"));
            // "5 minutes" is converted to a stored number and back to the same text through
            // GetGenericConfigObj.
            Config.SetConfigValue("A", "ST0", new Generic { SettingName = "ST0", Value = Config.ConvertSleepContentToConfigValue("5 minutes") });
            Assert.Equal("5 minutes", Config.ConvertSleepValueToContent((int)((Generic)Config.GetGenericConfigObj("A", "ST0")).Value));

            // "Never" round-trips. The value 0 has no text, and "5 Minutes", with a capital M,
            // converts to 0, so the text must match exactly.
            Assert.Equal("Never", Config.ConvertSleepValueToContent(Config.ConvertSleepContentToConfigValue("Never")));
            Assert.Null(Config.ConvertSleepValueToContent(0));
            Assert.Equal(0, Config.ConvertSleepContentToConfigValue("5 Minutes"));
            // Zoom 125 round-trips, and 120 becomes "120%". "100 %" with a space converts to 0.
            Assert.Equal(125, Config.ConvertZoomToConfigValue(Config.ConvertZoomToContent(125)));
            Assert.Equal("120%", Config.ConvertZoomToContent(120));
            Assert.Equal(0, Config.ConvertZoomToConfigValue("100 %"));
            // Each loop below requires every member of the enum to map to a string and back to the
            // same member.
            foreach (NetworkSecurity security in Enum.GetValues(typeof(NetworkSecurity)))
            {
                Assert.Equal(security, Config.StringToWifiSecurityType(Config.WifiSecurityTypeToString(security)));
            }
            foreach (NetworkEapMethod method in Enum.GetValues(typeof(NetworkEapMethod)))
            {
                Assert.Equal(method, Config.StringToWifiEapType(Config.WifiEapTypeToString(method)));
            }
            foreach (Phase2Method method in Enum.GetValues(typeof(Phase2Method)))
            {
                Assert.Equal(method, Config.StringToPhase2Method(Config.WifiPhase2TypeToString(method)));
            }
            foreach (IpSettings ip in Enum.GetValues(typeof(IpSettings)))
            {
                Assert.Equal(ip, Config.StringToIpSettings(Config.WifiIpTypeToString(ip)));
            }
            foreach (Proxy proxy in Enum.GetValues(typeof(Proxy)))
            {
                Assert.Equal(proxy, Config.StringToProxy(Config.WifiProxyTypeToString(proxy)));
            }
        }

        [Fact]
        public void ServerBarcodeContents()
        {
            // Port 19830, the default, leaves the port out of the address. The default
            // configuration's code then holds only the quoted address with no GS0 key, while
            // Shop's GS0 holds the address, "::" and the name.
            Config.UpdateServerConfig(19830, "127.0.0.1", Version, "");
            Config.CreateNamedConfiguration("Default", true);
            Config.CreateNamedConfiguration("Shop", false);

            Assert.Equal("/%@%/{\"127.0.0.1\"}", BarcodeHelper.GetServerBarcodeString(Named("Default")));
            Assert.Equal("/%@%/{\"GS0\":\"127.0.0.1::Shop\"}", BarcodeHelper.GetServerBarcodeString(Named("Shop")));
            Assert.Equal("/%@%/{\"GS0\":\"127.0.0.1\"}", BarcodeHelper.GetDefaultBarcodeString());

            Config.UpdateServerConfig(19840, "127.0.0.1", Version, "");
            Named("Shop").CPW.IncludeInOutput = true;
            Config.SaveNamedConfiguration("Shop");
            // CPW.Value is the stored encrypted text and is embedded as is. Once IncludeInOutput
            // is set, it comes before GS0.
            string password = "\"CPW\":\"" + Named("Shop").CPW.Value + "\",";
            Assert.Equal("/%@%/{" + password + "\"GS0\":\"127.0.0.1:19840::Shop\"}", BarcodeHelper.GetServerBarcodeString(Named("Shop")));
            // The one-dimensional form of a server code is expected to be a list holding that
            // single string.
            Assert.Equal(new List<string> { "/%@%/{" + password + "\"GS0\":\"127.0.0.1:19840::Shop\"}" }, BarcodeHelper.GetOneDServerBarcodeString(Named("Shop")));
            Assert.Equal("/%@%/{\"GS0\":\"127.0.0.1:19840\"}", BarcodeHelper.GetDefaultBarcodeString());
            Assert.Equal("/%@%/{\"GS0\":\"127.0.0.1:19840\"}", BarcodeHelper.GetServerBarcodeString(Named("Default")));
        }

        [Fact]
        public void ManualBarcodeContentsCarryEverySettingMarkedForOutput()
        {
            Config.CreateNamedConfiguration("Shop", false);
            NamedConfiguration shop = Named("Shop");
            // Every setting below with IncludeInOutput true must appear in the two-dimensional
            // string. Each must also appear in its own one-dimensional code, which begins with the
            // prefix and the CPW entry.
            shop.SV0 = new Generic { SettingName = "SV0", Value = 7, IncludeInOutput = true };
            shop.HA0 = new Generic { SettingName = "HA0", Value = "Launcher3", IncludeInOutput = true };
            shop.LED1 = new Generic { SettingName = "LED1", Value = true, IncludeInOutput = true };
            shop.SE.IncludeInOutput = true;
            shop.BA.IncludeInOutput = true;
            shop.SY12 = new Generic { SettingName = "SY12", Value = true, IncludeInOutput = true };
            shop.SY7.IncludeInOutput = true;
            shop.CPW.IncludeInOutput = true;
            // Floor's password holds a semicolon to test escaping. Home is persistent, and "Left
            // out" has IncludeInOutput false, so it must not appear.
            shop.Networks = new List<WIFI>
            {
                new WIFI { Type = WifiType.WIFI, NetworkSecurity = NetworkSecurity.WPA, SSID = "Floor", Password = "p;w", IncludeInOutput = true },
                new WIFI { Type = WifiType.WIFI, NetworkSecurity = NetworkSecurity.WPA, SSID = "Home", Password = "h", IncludeInOutput = true, IsPersistent = true },
                new WIFI { Type = WifiType.WIFI, NetworkSecurity = NetworkSecurity.WPA, SSID = "Left out", Password = "x" }
            };
            // Only a.txt and c.txt are marked for output. a.txt has a Path, so its entry gains
            // ";P:/sdcard".
            shop.Downloads = new List<FileDownloads>
            {
                new FileDownloads { Type = "DF0", URL = "http://files/a.txt", Path = "/sdcard", IncludeInOutput = true },
                new FileDownloads { Type = "DF0", URL = "http://files/b.txt", IncludeInOutput = false },
                new FileDownloads { Type = "DF0", URL = "http://files/c.txt", IncludeInOutput = true }
            };
            shop.IL = new Generic { SettingName = "IL", Value = "10", IncludeInOutput = true };
            shop.AW0 = new AirWatchEnrollment { ApkType = "URL", ApkURL = "http://apps/aw.apk", CredentialsType = "", IncludeInOutput = true };
            Config.SaveNamedConfiguration("Shop");
            string password = "\"CPW\":\"" + shop.CPW.Value + "\"";

            string twoDim = BarcodeHelper.GetTwoDimManualBarcodeString(shop);
            List<string> oneDim = BarcodeHelper.GetOneDimManualBarcodesList(shop);

            // In the string, the semicolon of "p;w" becomes a backslash and a semicolon. The WIFI
            // entry is expected right after the CPW entry.
            Assert.StartsWith("/%@%/{" + password + ",\"WIFI\":\"T:WPA;S:Floor;P:p\\;w", twoDim);
            Assert.EndsWith("}", twoDim);
            // Expected encodings: LED1 true becomes "1". SE, SY12 and SY7 combine into one BS0
            // entry "SE:1;SY1:12;SY0:7", while BA gets a BS0 entry of its own. AW0 with ApkType
            // URL becomes FT:1 followed by its URL.
            string[] entries = { "\"WIFI\":\"T:WPA;S:Floor;P:p\\;w", "\"SV0\":\"7\"", "\"HA0\":\"Launcher3\"", "\"LED1\":\"1\"", "\"BS0\":\"SE:1;SY1:12;SY0:7\"", "\"BS0\":\"BA:1\"", "\"DF0\":\"http://files/a.txt;P:/sdcard\"", "\"DF0\":\"http://files/c.txt\"", "\"IL\":\"10\"", "\"AW0\":\"FT:1;U:http://apps/aw.apk\"", "S:Home" };
            foreach (string entry in entries)
            {
                Assert.Contains(entry, twoDim);
                Assert.Contains(oneDim, code => code.StartsWith("/%@%/{" + password + ",") && code.Contains(entry));
            }
            // The persistent network Home must come after Floor in the two-dimensional string and
            // must be in the last one-dimensional code.
            Assert.True(twoDim.IndexOf("S:Home") > twoDim.IndexOf("S:Floor"));
            Assert.Contains("S:Home", oneDim[oneDim.Count - 1]);
            Assert.DoesNotContain("Left out", twoDim);
            Assert.DoesNotContain("b.txt", twoDim);
            Assert.DoesNotContain("\"SV1\"", twoDim);
            // One code per entry: with 11 entries, the list must hold exactly 11 codes.
            Assert.Equal(entries.Length, oneDim.Count);

            // A configuration with nothing set yields an empty list and an empty string, not a
            // code holding only the prefix.
            Assert.Empty(BarcodeHelper.GetOneDimManualBarcodesList(new NamedConfiguration { ConfigurationName = "hop" }));
            Assert.Equal("", BarcodeHelper.GetTwoDimManualBarcodeString(new NamedConfiguration { ConfigurationName = "hop" }));
        }

        [Fact]
        public void EnterpriseNetworksNameTheirCertificatesAndEscapeIdentities()
        {
            Config.CreateNamedConfiguration("Corp", false);
            NamedConfiguration corp = Named("Corp");
            corp.Networks = new List<WIFI>
            {
                new WIFI { Type = WifiType.W3, NetworkSecurity = NetworkSecurity.EAP, NetworkEapMethod = NetworkEapMethod.TTLS, SSID = "Setup", Password = "p", CaCertificate = "http://certs/ca/root.cer", Identity = "a:b", Domain = "", AnonymousIdentity = "", IsConfigurationNetwork = true, IncludeInOutput = true },
                new WIFI { Type = WifiType.W3, NetworkSecurity = NetworkSecurity.EAP, NetworkEapMethod = NetworkEapMethod.PEAP, SSID = "Keep", Password = "p", CaCertificate = "https://certs/ca/keep.cer", Identity = "me", Domain = "", AnonymousIdentity = "", IsPersistent = true, IncludeInOutput = true },
                new WIFI { Type = WifiType.W3, NetworkSecurity = NetworkSecurity.EAP, NetworkEapMethod = NetworkEapMethod.TTLS, SSID = "Floor", Password = "p", CaCertificate = "http://certs/ca/floor.cer", Identity = "c:d", Domain = "", AnonymousIdentity = "", IncludeInOutput = true }
            };
            Config.SaveNamedConfiguration("Corp");

            // The certificate name after N: is the last segment of the URL, and the colon in the
            // identity a:b becomes a backslash and a colon. GetConfigNetworkString is expected to
            // give the network marked IsConfigurationNetwork.
            Assert.Contains("U:http://certs/ca/root.cer;N:root.cer;S:Setup;P:p;EM:TTLS;ID:a\\:b;", BarcodeHelper.GetConfigNetworkString("Corp"));
            Assert.Contains("U:http://certs/ca/floor.cer;N:floor.cer;S:Floor;P:p;EM:TTLS;ID:c\\:d;", BarcodeHelper.GetTwoDimManualBarcodeString(corp));
            // The non-persistent Floor network is expected in the first one-dimensional code, and
            // the persistent Keep network in the last.
            List<string> oneDim = BarcodeHelper.GetOneDimManualBarcodesList(corp);
            Assert.Contains("U:http://certs/ca/floor.cer;N:floor.cer;S:Floor;P:p;EM:TTLS;ID:c\\:d;", oneDim[0]);
            Assert.Contains("U:https://certs/ca/keep.cer;N:keep.cer;S:Keep;", oneDim[oneDim.Count - 1]);

            // A PEAP entry without its do-not-validate field counts it as not set.
            Assert.StartsWith("\"W3\":\"U:http://certs/ca/root.cer;N:root.cer;S:Corp;P:p;EM:PEAP;ID:me;CP:;DV:0;",
                Assert.Single(BarcodeHelper.GetNetworksTask("[{\"Type\":\"2\",\"NetworkSecurity\":\"3\",\"SSID\":\"Corp\",\"Password\":\"p\",\"NetworkEapMethod\":\"1\",\"CaCertificate\":\"http://certs/ca/root.cer\",\"CertPassword\":\"\",\"Identity\":\"me\",\"Domain\":\"\",\"AnonymousIdentity\":\"\",\"IncludeInOutput\":\"true\",\"IsConfigurationNetwork\":\"false\",\"IsPersistent\":\"false\"}]")));
        }

        [Fact]
        public void LogsGoToTheLogsFolder()
        {
            // Both logs are written under logPath, which the constructor set into _dir. Exceptions
            // go to exceptions.txt with an "Exception:" prefix before the message, and plain data
            // goes to generic.txt.
            Config.LogException(new InvalidOperationException("disk full"));
            Config.LogData("saved Shop");

            Assert.Contains("Exception:disk full", File.ReadAllText(Config.logPath + "exceptions.txt"));
            Assert.Contains("saved Shop", File.ReadAllText(Config.logPath + "generic.txt"));
        }
    }
}
