// STAND-IN for Topshelf's service installation (see HostFactory.cs): writes and removes the
// service file that stubs/System.ServiceProcess reads, and starts and stops the service through it.
using System;
using System.IO;
using System.Reflection;
using System.ServiceProcess;
using Topshelf.HostConfigurators;

namespace Topshelf.Runtime
{
    static class HostEnvironment
    {
        public static void Install(HostConfigurator host)
        {
            Directory.CreateDirectory(ServiceController.ServicesDir);
            // In this stub, installing only writes the service file (display name, entry assembly
            // path, description) that the ServiceController stub reads. Topshelf instead registers
            // the service with the Windows service manager.
            File.WriteAllLines(ServiceFile(host), new string[] { host.DisplayName, Assembly.GetEntryAssembly().Location, host.Description });
        }

        public static void Uninstall(HostConfigurator host)
        {
            File.Delete(ServiceFile(host));
        }

        /// <summary>
        /// Marks an installed service as started, as a service reports Running once it has started.
        /// </summary>
        public static void Started(HostConfigurator host)
        {
            if (File.Exists(ServiceFile(host)))
            {
                File.WriteAllText(Path.ChangeExtension(ServiceFile(host), ".started"), "");
            }
        }

        public static void Start(HostConfigurator host)
        {
            ServiceController sc = Find(host);
            if (sc != null && sc.Status != ServiceControllerStatus.Running)
            {
                sc.Start();
                sc.WaitForStatus(ServiceControllerStatus.Running);
            }
        }

        public static void Stop(HostConfigurator host)
        {
            ServiceController sc = Find(host);
            if (sc != null && sc.Status == ServiceControllerStatus.Running)
            {
                sc.Stop();
            }
        }

        private static string ServiceFile(HostConfigurator host)
        {
            return Path.Combine(ServiceController.ServicesDir, host.ServiceName + ".service");
        }

        private static ServiceController Find(HostConfigurator host)
        {
            foreach (ServiceController sc in ServiceController.GetServices())
            {
                if (sc.DisplayName == host.DisplayName)
                {
                    return sc;
                }
            }
            return null;
        }
    }
}
