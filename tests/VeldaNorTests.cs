using System;
using System.IO;
using System.Reflection;
using System.ServiceProcess;
using System.Threading.Tasks;
using VeldaNor;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Runs VeldaNor's jobs as a user would: stubs/bin (cmd.exe, netsh) on PATH, the service-manager
    /// and firewall stand-ins' files in a temp folder, and a working folder laid out with the
    /// Windows names the programs use.
    /// </summary>
    public class VeldaNorTests : IDisposable
    {
        private static readonly string StandInsDir = TempFolder.Create();
        private static readonly string FirewallFile = StandInsDir + "firewall rules";
        /// <summary>
        /// Where backslash is not a directory separator, this whole string is a single file name
        /// relative to the current directory, so each test's fresh working folder keeps it
        /// separate.
        /// </summary>
        private const string SettingsFile = @"C:\Users\Public\Documents\VALBERIO\VALBERIO Setup Console\SetupConsoleConfiguration.json";
        private const string NamedConfigDir = @"C:\Users\Public\Documents\VALBERIO\VALBERIO Setup Console\Named Configurations\";
        /// <summary>
        /// Captured per instance so Dispose can restore the directory after the test changes it.
        /// </summary>
        private readonly string _previousDir = Environment.CurrentDirectory;

        static VeldaNorTests()
        {
            // The repository root is taken as four levels above the test binaries folder.
            string repo = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", ".."));
            // Prepending makes the stub cmd.exe and netsh win over any others on PATH.
            Environment.SetEnvironmentVariable("PATH", Path.Combine(repo, "stubs", "bin") + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH"));
            Environment.SetEnvironmentVariable("VALBERIO_SERVICES_DIR", StandInsDir + "services");
            Environment.SetEnvironmentVariable("VALBERIO_FIREWALL_FILE", FirewallFile);
        }

        public VeldaNorTests()
        {
            Environment.CurrentDirectory = TempFolder.Create();
            // The firewall file is shared across tests, so it is deleted to let each test see only
            // its own rules; one test checks it is never created.
            File.Delete(FirewallFile);
        }

        public void Dispose()
        {
            Program.Uninstall("valtadex");
            Environment.CurrentDirectory = _previousDir;
        }

        private static void LayOutWorkingFolder(int port)
        {
            File.WriteAllText(SettingsFile, "{\"ServerIpAddress\":\"127.0.0.1\",\"ServerPort\":" + port + ",\"SslCertPath\":\"" + TempFolder.DataFile("server.cer") + "\",\"Version\":\"1.54.0\"}");
            Directory.CreateDirectory(NamedConfigDir);
            File.WriteAllText(Path.Combine(NamedConfigDir, "Main.json"), "{\"Name\":\"Main\",\"IsDefault\":true}");
        }

        /// <summary>
        /// Returns null when no service has this display name, which the tests use to check that
        /// nothing is installed.
        /// </summary>
        private static ServiceController Service()
        {
            foreach (ServiceController sc in ServiceController.GetServices())
            {
                if (sc.DisplayName == "VALBERIO Setup Console Server")
                {
                    return sc;
                }
            }
            return null;
        }

        [Fact]
        public void StartServerInstallsAndStartsTheServiceBehindTheFirewallRule()
        {
            LayOutWorkingFolder(19871);

            Program.StartServer();

            // The rule is recorded as one line: rule name, tab, port.
            Assert.Equal("VALBERIO Setup Console\t19871\n", File.ReadAllText(FirewallFile));
            Assert.Equal(ServiceControllerStatus.Running, Service().Status);
            Client.WaitUntil(() => Client.IsListening(19871));
            Assert.Equal("{\"Name\":\"Main\",\"IsDefault\":true}", Client.Ask(19871, null));
            Assert.True(Program.ServiceExists());

            // A second StartServer must not add a firewall line or a second service, and the
            // server keeps answering.
            Program.StartServer();

            Assert.Equal("VALBERIO Setup Console\t19871\n", File.ReadAllText(FirewallFile));
            Assert.Single(ServiceController.GetServices());
            Assert.Equal("{\"Name\":\"Main\",\"IsDefault\":true}", Client.Ask(19871, null));
        }

        [Fact]
        public void StartServerWithoutSettingsUsesTheDefaultPort()
        {
            // The working folder has no settings file here, so the rule uses port 19830.
            Program.StartServer();

            Assert.Equal("VALBERIO Setup Console\t19830\n", File.ReadAllText(FirewallFile));
            Assert.Equal(ServiceControllerStatus.Running, Service().Status);
        }

        [Fact]
        public void StartServerWithSettingsMissingTheCertificateKeyDoesNothing()
        {
            // Settings without SslCertPath leave no firewall file and no service.
            File.WriteAllText(SettingsFile, "{\"ServerIpAddress\":\"127.0.0.1\",\"ServerPort\":19874,\"Version\":\"1.54.0\"}");

            Program.StartServer();

            Assert.False(File.Exists(FirewallFile));
            Assert.Null(Service());
        }

        [Fact]
        public async Task StartServerGivesUpOnAServiceThatStopsDuringStartup()
        {
            LayOutWorkingFolder(19875);
            Directory.CreateDirectory(StandInsDir + "services");
            // Pre-registers the service with a program path that does not exist, so it cannot stay
            // running.
            File.WriteAllLines(StandInsDir + "services" + Path.DirectorySeparatorChar + "ValtaDex.service", new[] { "VALBERIO Setup Console Server", StandInsDir + "no such server.exe" });

            Task start = Task.Run(() => Program.StartServer());
            // WhenAny returns whichever task finishes first, so this passes only if StartServer
            // returns within 60 seconds.
            Assert.Same(start, await Task.WhenAny(start, Task.Delay(60000)));
            Assert.Equal(ServiceControllerStatus.Stopped, Service().Status);
        }

        [Fact]
        public void StopServerStopsTheServiceAndClosesThePort()
        {
            LayOutWorkingFolder(19872);
            Program.StartServer();
            Client.WaitUntil(() => Client.IsListening(19872));

            Program.StopServer();

            Assert.Equal(ServiceControllerStatus.Stopped, Service().Status);
            Assert.False(Client.IsListening(19872));
            // Service() still finds a stopped entry here, yet ServiceExists is false, so it
            // reports more than registration alone.
            Assert.False(Program.ServiceExists());
        }

        [Fact]
        public void UninstallRemovesOnlyForValtaDexAndMainWantsTwoArguments()
        {
            LayOutWorkingFolder(19873);
            Program.StartServer();
            // Main is non-public and static, so it is reached by reflection with its string array
            // wrapped in an object array.
            MethodInfo main = typeof(Program).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static);

            // One argument, and an uninstall for another name, both leave the service running and
            // the rule in place.
            main.Invoke(null, new object[] { new string[] { "uninstall" } });
            Program.Uninstall("other");

            Assert.Equal(ServiceControllerStatus.Running, Service().Status);
            Assert.Equal("VALBERIO Setup Console\t19873\n", File.ReadAllText(FirewallFile));

            // With the second argument the service is removed, the port closes and the firewall
            // file is emptied but kept.
            main.Invoke(null, new object[] { new string[] { "uninstall", "ValtaDex" } });

            Assert.Null(Service());
            Assert.False(Client.IsListening(19873));
            Assert.Equal("", File.ReadAllText(FirewallFile));
        }
    }
}
