/*
 * Manages a Windows service, found by its display name, and the inbound TCP firewall rule it
 * needs, from the command line. Main takes an action and an install type and dispatches to start,
 * stop or uninstall. Starting reads the port from a JSON config in a fixed public folder,
 * refreshes the firewall rule, then starts the service. If no service with that display name is
 * registered, it first installs one through ValtaDex.exe in this executable's folder. Uninstalling
 * runs the same executable to stop and remove the service and deletes the rule. External commands
 * run in hidden cmd.exe processes, and StartServer, UpdateFirewallRule and Uninstall catch any
 * exception and return quietly.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Security.Principal;
using System.Threading;
using System.ServiceProcess;

namespace VeldaNor
{
    public class Program
    {
        /// <summary>
        /// Folder of this assembly with a trailing backslash. The code base is a file URI, and the
        /// "file:\" prefix left after taking its directory is cut off. Both cmd command lines trim
        /// the backslash again before quoting the path.
        /// </summary>
        private static string _exePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase).Replace("file:\\", "") + "\\";
        public static string publicResrcDir = @"C:\Users\Public\Documents\VALBERIO\VALBERIO Setup Console\";
        public static string serverConfigFileName = "SetupConsoleConfiguration.json";
        /// <summary>
        /// Full path of the config read by StartServer; the folder is fixed and does not depend on
        /// where the executable sits.
        /// </summary>
        public static string serverConfigFile = publicResrcDir + serverConfigFileName;
        /// <summary>
        /// Acts only when exactly two arguments are given; any other count, or an unknown action,
        /// exits with nothing done. The action is matched case-insensitively. The second argument
        /// is used only by uninstall, but startserver and stopserver still need one present, e.g.
        /// "startserver x".
        /// </summary>
        static void Main(string[] args)
        {
            string installType = null;
            if (args != null && args.Length == 2)
            {
                string action = args[0];
                installType = args[1];
                switch (action.ToLower())
                {
                    case "uninstall":
                        Uninstall(installType);
                        break;
                    case "startserver":
                        StartServer();
                        break;
                    case "stopserver":
                        StopServer();
                        break;
                }
            }
        }

        public static void StartServer()
        {
            try
            {
                // Default port, kept when the config file is absent.
                int port = 19830;
                if (System.IO.File.Exists(serverConfigFile))
                {
                    String serverConfigJson = System.IO.File.ReadAllText(publicResrcDir + serverConfigFileName);
                    // The port is cut out of the raw JSON text rather than parsed. For
                    // {"ServerPort":8443,"SslCertPath":"..."} the start is the index of
                    // ServerPort": plus its 12 characters, just after the colon, and the end is
                    // the comma before "SslCertPath", giving "8443". If SslCertPath does not
                    // directly follow the port value, Substring or int.Parse throws, and the catch
                    // ends the whole method before the firewall or service is touched.
                    int indexOfServerPort = serverConfigJson.IndexOf("ServerPort\":");
                    int indexOfSslCertPath = serverConfigJson.IndexOf(",\"SslCertPath\":");
                    port = int.Parse(serverConfigJson.Substring(indexOfServerPort + 12, indexOfSslCertPath - (indexOfServerPort + 12)));
                }
                // The rule is refreshed with the current port even when the service is already
                // running.
                UpdateFirewallRule(port);

                // Finds the first service whose display name matches exactly, case included. sc
                // stays null when none matches, which selects the install branch below. On a
                // match, scService is the same object as sc because the loop breaks there.
                ServiceController[] services = ServiceController.GetServices();
                ServiceController sc = null;
                ServiceController scService = null;
                if (services != null && services.Length > 0)
                {
                    for (int i = 0, len = services.Length; i < len; i++)
                    {
                        scService = services[i];
                        if (scService.DisplayName == "VALBERIO Setup Console Server")
                        {
                            sc = scService;
                            break;
                        }
                    }
                }

                if (sc != null)
                {
                    // Any status other than Running, StartPending or ContinuePending leads to
                    // Start.
                    if (scService.Status != ServiceControllerStatus.Running && scService.Status != ServiceControllerStatus.StartPending && scService.Status != ServiceControllerStatus.ContinuePending)
                    {
                        //Start the service, if the service is already running, ignore.
                        sc.Start();
                        // A service that does not reach Running within 30 seconds (one that
                        // stops again during startup) ends the wait with a timeout, and the catch
                        // below skips the rest.
                        sc.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromSeconds(30));
                        System.Threading.Thread.Sleep(2000);
                    }
                }
                else
                {
                    // No service with that display name is registered, so ValtaDex.exe install is
                    // run through cmd and the service list is searched again afterwards.
                    using (Process p = new Process())
                    {
                        ProcessStartInfo info = new ProcessStartInfo();
                        info.WindowStyle = ProcessWindowStyle.Hidden;
                        // runas asks Windows to run cmd elevated. WaitForExit blocks until the
                        // whole command chain has finished.
                        info.Verb = "runas";
                        info.FileName = "cmd.exe";
                        //Stop the service if the service is running.
                        StopServiceRunning("VALBERIO Setup Console Server");

                        // cmd changes to the folder of this executable before running the service
                        // binary, so ValtaDex.exe must sit next to it. The quotes let
                        // the path contain spaces; the trailing backslash is left out so that it
                        // does not escape the closing quote.
                        info.Arguments = "/C cd \"" + _exePath.TrimEnd('\\') + @"""";
                        info.Arguments += @"&ValtaDex.exe install";

                        p.StartInfo = info;
                        p.Start();
                        p.WaitForExit();
                    }

                    //Verify the service.
                    System.Threading.Thread.Sleep(2000);
                    // A fresh snapshot is needed because the earlier array was taken before the
                    // install. If the service is still not found, the method ends without starting
                    // anything.
                    services = ServiceController.GetServices();
                    sc = null;
                    scService = null;
                    if (services != null && services.Length > 0)
                    {
                        for (int i = 0, len = services.Length; i < len; i++)
                        {
                            scService = services[i];
                            if (scService.DisplayName == "VALBERIO Setup Console Server")
                            {
                                sc = scService;
                                break;
                            }
                        }
                    }

                    if (sc != null && scService.Status != ServiceControllerStatus.Running && scService.Status != ServiceControllerStatus.StartPending && scService.Status != ServiceControllerStatus.ContinuePending)
                    {
                        //Start the service, if the service is already running, ignore.
                        sc.Start();
                        sc.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromSeconds(30));
                        System.Threading.Thread.Sleep(2000);
                    }
                }
            }
            catch (Exception)
            {
                //Don't break installation process if start server is failed. The server can be ran later.
                return;
            }
        }

        /// <summary>
        /// Deletes rules with this name and then adds a new inbound TCP allow rule for the port.
        /// Repeated calls therefore leave one rule with the latest port instead of adding
        /// duplicates.
        /// </summary>
        public static void UpdateFirewallRule(int port)
        {
            try
            {
                using (Process p = new Process())
                {
                    ProcessStartInfo info = new ProcessStartInfo();
                    info.WindowStyle = ProcessWindowStyle.Hidden;
                    info.Verb = "runas";
                    info.FileName = "cmd.exe";

                    info.Arguments = "/C netsh advfirewall firewall delete rule name=\"VALBERIO Setup Console\"";
                    // The & separator makes cmd run the add even when the delete fails, for
                    // example when no rule exists yet.
                    info.Arguments += $"&netsh advfirewall firewall add rule name=\"VALBERIO Setup Console\" dir=in action=allow protocol=TCP localport={port.ToString()} enable=yes";

                    p.StartInfo = info;
                    p.Start();
                    p.WaitForExit();
                }
            }
            catch (Exception)
            {
                //Don't break installation process if updating the firewall rule is failed.
                return;
            }
        }

        /// <summary>
        /// Stops the first service with the display name, but only when it is Running, StartPending
        /// or ContinuePending; otherwise nothing happens. Nothing here is inside a try, so a
        /// failing lookup or Stop propagates out of Main. WaitForStatus has no timeout and blocks
        /// until Stopped is reached.
        /// </summary>
        public static void StopServer()
        {
            ServiceController sc = null;
            ServiceController[] services = ServiceController.GetServices();
            if (services != null && services.Length > 0)
            {
                foreach (ServiceController s in services)
                {
                    if (s.DisplayName == "VALBERIO Setup Console Server")
                    {
                        if (s.Status == ServiceControllerStatus.Running || s.Status == ServiceControllerStatus.StartPending || s.Status == ServiceControllerStatus.ContinuePending)
                        {
                            sc = s;
                        }
                        break;
                    }
                }
            }

            if (sc != null)
            {
                sc.Stop();
                sc.WaitForStatus(ServiceControllerStatus.Stopped);
            }
        }

        /// <summary>
        /// Same stop logic as StopServer for any display name. StartServer calls it just before
        /// running the install command.
        /// </summary>
        public static void StopServiceRunning(string serviceDisplayName)
        {
            ServiceController sc = null;
            ServiceController[] services = ServiceController.GetServices();
            if (services != null && services.Length > 0)
            {
                foreach (ServiceController s in services)
                {
                    if (s.DisplayName == serviceDisplayName)
                    {
                        if (s.Status == ServiceControllerStatus.Running || s.Status == ServiceControllerStatus.StartPending || s.Status == ServiceControllerStatus.ContinuePending)
                        {
                            sc = s;
                        }
                        break;
                    }
                }
            }

            if (sc != null)
            {
                sc.Stop();
                sc.WaitForStatus(ServiceControllerStatus.Stopped);
            }
        }

        /// <summary>
        /// Returns true only when a service with the display name is registered and Running,
        /// StartPending or ContinuePending; a stopped or paused service yields false.
        /// </summary>
        public static bool ServiceExists()
        {
            ServiceController sc = null;
            ServiceController[] services = ServiceController.GetServices();
            if (services != null && services.Length > 0)
            {
                foreach (ServiceController s in services)
                {
                    if (s.DisplayName == "VALBERIO Setup Console Server")
                    {
                        if (s.Status == ServiceControllerStatus.Running || s.Status == ServiceControllerStatus.StartPending || s.Status == ServiceControllerStatus.ContinuePending)
                        {
                            sc = s;
                        }
                        break;
                    }
                }
            }

            return (sc != null);
        }

        /// <summary>
        /// A null or empty install type returns before any process is started.
        /// </summary>
        public static void Uninstall(string installType)
        {
            if (String.IsNullOrEmpty(installType))
            {
                return;
            }

            try
            {
                // Only the valtadex install type removes anything. Other values do nothing
                // at all.
                if (installType.ToLower() == "valtadex")
                {
                    using (Process p = new Process())
                    {
                        ProcessStartInfo info = new ProcessStartInfo();
                        info.WindowStyle = ProcessWindowStyle.Hidden;
                        info.Verb = "runas";
                        info.FileName = "cmd.exe";

                        // Changes into this executable's folder, stops and uninstalls the service
                        // with ValtaDex.exe, then drops the rule added by UpdateFirewallRule. The
                        // & separators run each step whether or not the previous one succeeded, so
                        // a failed stop does not prevent the uninstall or the rule deletion.
                        info.Arguments = "/C cd \"" + _exePath.TrimEnd('\\') + @"""";
                        info.Arguments += @"&ValtaDex.exe stop";
                        info.Arguments += @"&ValtaDex.exe uninstall";
                        info.Arguments += @"&netsh advfirewall firewall delete rule name=""VALBERIO Setup Console""";


                        p.StartInfo = info;
                        p.Start();
                        p.WaitForExit();
                    }
                }
            }
            catch (Exception)
            {
                //Don't break installation process. The uninstall server can be ran later.
            }
        }
    }
}
