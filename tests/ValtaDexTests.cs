/*
 * Tests the configuration server end to end. Each test points Program's static paths at a fresh
 * temp folder, writes a settings JSON with its own port, starts the Launcher, and queries it over
 * TCP through the Client helper. The constructor lays out two named configurations and two files,
 * so lookups by name can both hit and miss. Dispose stops the launcher so its port is released.
 * The last tests drive TCPSocketListener directly, either on one accepted socket or through its
 * static converters that turn JSON setting objects into coded strings.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using ValtaDex;
using Xunit;

namespace Tests
{
    public class ValtaDexTests : IDisposable
    {
        /// <summary>
        /// The subfolder paths below are built by plain concatenation, so they land inside this
        /// folder only if the returned path ends with a separator.
        /// </summary>
        private readonly string _dir;
        /// <summary>
        /// xUnit creates a new class instance per test, so every test gets its own Launcher and
        /// Dispose stops exactly that one.
        /// </summary>
        private readonly Launcher _launcher = new Launcher();
        private readonly string _certificate;

        public ValtaDexTests()
        {
            _dir = TempFolder.Create();
            char sep = Path.DirectorySeparatorChar;
            // These Program fields are static and shared by every test, so each constructor run
            // re-points them at the new folder before the launcher reads them.
            Program.publicRsrcPath = _dir;
            Program.logPath = _dir + "Logs" + sep;
            Program.namedConfigDir = _dir + "Named Configurations" + sep;
            Program.filesDir = _dir + "Files" + sep;
            Directory.CreateDirectory(Program.namedConfigDir);
            Directory.CreateDirectory(Program.filesDir);
            // Main is the only configuration marked default, so it is the one returned for a null
            // or default request, while Bee can only be reached by name.
            File.WriteAllText(Program.namedConfigDir + "Main.json", "{\"Name\":\"Main\",\"IsDefault\":true}");
            File.WriteAllText(Program.namedConfigDir + "Bee.json", "{\"Name\":\"Bee\",\"IsDefault\":false}");
            File.WriteAllText(Program.filesDir + "scanner.apk", "apk bytes\n");
            File.WriteAllText(Program.filesDir + "keys.json", "{\"keys\":1}");
            _certificate = TempFolder.DataFile("server.cer");
        }

        public void Dispose()
        {
            _launcher.Stop();
        }

        /// <summary>
        /// The JSON is built by hand, so backslashes in the certificate path are doubled to stay
        /// valid escapes, for example C:\a.cer is written as C:\\a.cer; the ip is inserted
        /// unescaped.
        /// </summary>
        private void WriteSettings(string ip, int port, string certPath)
        {
            File.WriteAllText(Program.publicRsrcPath + Program.serverConfigFileName,
                "{\"ServerIpAddress\":\"" + ip + "\",\"ServerPort\":" + port + ",\"SslCertPath\":\"" + certPath.Replace("\\", "\\\\") + "\",\"Version\":\"1.54.0\"}");
        }

        [Fact]
        public void ServesTheDefaultAndNamedConfigurations()
        {
            // Each test uses a different port, so a listener left over from another test cannot
            // answer this one.
            WriteSettings("127.0.0.1", 19861, _certificate);
            _launcher.Start();

            Assert.Equal("{\"Name\":\"Main\",\"IsDefault\":true}", Client.Ask(19861, null));
            Assert.Equal("{\"Name\":\"Main\",\"IsDefault\":true}", Client.Ask(19861, "\"GS0\":\"[Default]\""));
            // The request names a configuration after the double colon; the next asserts show the
            // same request with Client.Ask's third argument still gets Bee, and that the partial
            // name ee matches nothing, so the match is not by substring.
            Assert.Equal("{\"Name\":\"Bee\",\"IsDefault\":false}", Client.Ask(19861, "\"GS0\":\"127.0.0.1::Bee\""));
            Assert.Equal("{\"Name\":\"Bee\",\"IsDefault\":false}", Client.Ask(19861, "\"GS0\":\"127.0.0.1::Bee\"", 300));
            Assert.Equal("{\"ER0\":\"No matching configuration name was found.\"}", Client.Ask(19861, "\"GS0\":\"127.0.0.1::ee\""));
        }

        [Fact]
        public void ServesFilesFromTheFilesFolder()
        {
            WriteSettings("127.0.0.1", 19862, _certificate);
            _launcher.Start();

            // The part after the semicolon is not treated as part of the file name, since
            // scanner.apk is found and its bytes come back unchanged.
            Assert.Equal("apk bytes\n", Client.Ask(19862, "\"AC1\":\"scanner.apk;P:android\""));
            Assert.Equal("{\"keys\":1}", Client.Ask(19862, "\"DF1\":\"keys.json\""));
            Assert.Equal("apk bytes\n", Client.Ask(19862, "\"AL14\":\"scanner.apk\""));
            // Unlike the configuration error above, the file-lookup error reply ends with a
            // newline.
            Assert.Equal("{\"ER0\":\"No matching file name was found.\"}\n", Client.Ask(19862, "\"AL14\":\"anner.apk\""));
            Assert.Equal("{\"ER0\":\"No matching file name was found.\"}\n", Client.Ask(19862, "\"AC1\":\"anner.apk;P:android\""));

            // A file that cannot be read ends that connection only, and is logged.
            System.Diagnostics.Process.Start("ln", "-s " + _dir + "gone.apk " + Program.filesDir + "gone.apk").WaitForExit();
            // The link above points at a path that is never created, so the name exists in the
            // folder but reading fails and the reply is empty; the next two asserts show the
            // failure is logged by name and the server still answers later requests.
            Assert.Equal("", Client.Ask(19862, "\"AL14\":\"gone.apk\""));
            Assert.Contains("gone.apk", File.ReadAllText(Program.logPath + Program.logFileName));
            Assert.Equal("{\"keys\":1}", Client.Ask(19862, "\"DF1\":\"keys.json\""));
        }

        [Fact]
        public void EchoesWhenTheCertificateCannotBeLoaded()
        {
            // The certificate path does not exist, which, as the test name says, makes the server
            // fall back to echoing.
            WriteSettings("127.0.0.1", 19863, _dir + "no such certificate.cer");
            _launcher.Start();

            // The request comes back verbatim, trailing newline included, instead of being
            // answered.
            Assert.Equal("\"GS0\":\"[Default]\"\n", Client.Ask(19863, "\"GS0\":\"[Default]\"\n"));
        }

        [Fact]
        public void EchoEndsWhenTheClientCloses()
        {
            TcpListener server = new TcpListener(IPAddress.Loopback, 19866);
            server.Start();
            TcpClient client = new TcpClient("127.0.0.1", 19866);
            // The certificate path does not exist, so this listener uses the echo mode shown in
            // the previous test; stopping the TcpListener next closes only the listening socket,
            // not the accepted one.
            TCPSocketListener listener = new TCPSocketListener(server.AcceptSocket(), _dir + "no such certificate.cer");
            server.Stop();
            listener.StartSocketListener();

            // Closing the client ends the stream the listener is reading, which should make it
            // mark itself for deletion.
            client.Close();

            // The Assert after the wait makes the check explicit, whatever WaitUntil does when its
            // wait runs out.
            Client.WaitUntil(listener.IsMarkedForDeletion);
            Assert.True(listener.IsMarkedForDeletion());
        }

        [Fact]
        public void SessionChangeRestartsWithTheSettingsReread()
        {
            WriteSettings("127.0.0.1", 19864, _certificate);
            _launcher.Start();
            Assert.True(Client.IsListening(19864));

            WriteSettings("127.0.0.1", 19865, _certificate);
            // SessionChanged must re-read the settings just rewritten, so the old port stops
            // answering and the new one serves.
            _launcher.SessionChanged(null);

            Assert.False(Client.IsListening(19864));
            Assert.Equal("{\"Name\":\"Bee\",\"IsDefault\":false}", Client.Ask(19865, "\"GS0\":\"127.0.0.1::Bee\""));

            _launcher.Stop();
            Assert.False(Client.IsListening(19865));
        }

        [Fact]
        public void SettingsMissingThePortAreLoggedAsAnExceptionBeforeAnyServerDetails()
        {
            // The settings have no ServerPort; the asserts show Start logs an exception naming
            // Launcher.Start and fails before the server-details message is written.
            File.WriteAllText(Program.publicRsrcPath + Program.serverConfigFileName, "{\"ServerIpAddress\":\"127.0.0.1\",\"SslCertPath\":\"x\",\"Version\":\"1.54.0\"}");
            _launcher.Start();

            string log = File.ReadAllText(Program.logPath + Program.logFileName);
            Assert.Contains("Exception:", log);
            Assert.Contains("Launcher.Start", log);
            Assert.DoesNotContain("Got Server Details!", log);
        }

        [Fact]
        public void ConvertersGiveTheirCodedStrings()
        {
            // A number is written quoted, true becomes unquoted 1, IncludeInOutput false yields an
            // empty string, and colons are escaped as \: ; a missing IncludeInOutput still
            // produces output.
            Assert.Equal("\"SV0\":\"3\"", TCPSocketListener.GetSimpleTask("{\"SettingName\":\"SV0\",\"Value\":3,\"IncludeInOutput\":true}"));
            Assert.Equal("\"HA0\":1", TCPSocketListener.GetSimpleTask("{\"SettingName\":\"HA0\",\"Value\":true}"));
            Assert.Equal("", TCPSocketListener.GetSimpleTask("{\"SettingName\":\"PR0\",\"Value\":\"x\",\"IncludeInOutput\":false}"));
            Assert.Equal("\"PR0\":\"a\\:b\\:c\"", TCPSocketListener.GetSimpleTask("{\"SettingName\":\"PR0\",\"Value\":\"a:b:c\"}"));

            // SY settings are grouped by value: the true ones, 12 and the differently cased True
            // 4, go under SY1 joined by dots, and false 7 goes under SY0; ZM passes through and BA
            // does not appear.
            Assert.Equal("\"BS0\":\"ZM:2;SY1:12.4;SY0:7\"", TCPSocketListener.GetScannerSettingsTask(
                "[{\"SettingName\":\"SY12\",\"Value\":\"true\"},{\"SettingName\":\"ZM\",\"Value\":\"2\"},{\"SettingName\":\"SY4\",\"Value\":\"True\"},{\"SettingName\":\"SY7\",\"Value\":\"false\"},{\"SettingName\":\"BA\",\"Value\":\"true\"}]"));

            List<string> networks = TCPSocketListener.GetNetworksTask(
                "[{\"Type\":\"0\",\"NetworkSecurity\":\"1\",\"SSID\":\"Shop\",\"Password\":\"p;w\",\"IpSettings\":\"0\",\"Proxy\":\"0\",\"IncludeInOutput\":\"true\",\"IsConfigurationNetwork\":\"false\",\"IsPersistent\":\"false\"}," +
                "{\"Type\":\"0\",\"NetworkSecurity\":\"0\",\"SSID\":\"Setup\",\"Password\":\"\",\"IpSettings\":\"0\",\"Proxy\":\"2\",\"PacUrl\":\"http://pac\",\"IncludeInOutput\":\"true\",\"IsConfigurationNetwork\":\"true\",\"IsPersistent\":\"false\"}," +
                "{\"Type\":\"0\",\"NetworkSecurity\":\"1\",\"SSID\":\"Skip\",\"Password\":\"x\",\"IncludeInOutput\":\"false\"}]");
            // Skip is dropped; Setup, marked as the configuration network, comes out before Shop
            // even though it is listed second; Shop's semicolon is escaped and Setup's empty
            // password is omitted.
            Assert.Equal(new List<string> { "\"WIFI\":\"T:Open;S:Setup;PU:http://pac\"", "\"WIFI\":\"T:WPA;S:Shop;P:p\\;w\"" }, networks);

            string enterprise = "[{\"Type\":\"2\",\"NetworkSecurity\":\"3\",\"SSID\":\"Corp\",\"Password\":\"p\",\"NetworkEapMethod\":\"1\",\"Phase2Method\":\"0\",\"CaCertificate\":\"http://certs/ca/root.cer\",\"Identity\":\"me\",\"Domain\":\"\",\"AnonymousIdentity\":\"\",\"IncludeInOutput\":\"true\",\"IsConfigurationNetwork\":\"false\",\"IsPersistent\":\"false\"}]";
            // Type 2 gives a W3 entry whose N field is the certificate URL's last path segment;
            // both network converters share this prefix.
            Assert.StartsWith("\"W3\":\"U:http://certs/ca/root.cer;N:root.cer;S:Corp;", TCPSocketListener.GetNetworksTask(enterprise)[0]);
            Assert.StartsWith("\"W3\":\"U:http://certs/ca/root.cer;N:root.cer;S:Corp;", TCPSocketListener.GetServerNetworksTask(enterprise)[0]);

            // The unincluded app is dropped and AutoLaunch True is written in lower case.
            Assert.Equal(new List<string> { "\"LCK3\":\"N:Cam;L:true\"" }, TCPSocketListener.GetLCK3Task("[{\"AppName\":\"Cam\",\"AutoLaunch\":\"True\",\"IncludeInOutput\":true},{\"AppName\":\"No\",\"AutoLaunch\":\"True\",\"IncludeInOutput\":false}]"));
            Assert.Equal("\"DA0\":\"N:app;A:1\"", TCPSocketListener.GetDA0Task("{\"AppName\":\"app\",\"Enable\":true,\"IncludeInOutput\":true}"));
        }
    }
}
