// STAND-IN for the Topshelf service host library (not served by the package registry): only the
// members ValtaDex calls. With no argument the service runs in the console until Ctrl+C; the verbs
// install, uninstall, start and stop act on the service-manager stand-in (stubs/System.ServiceProcess)
// under the names the program set.
using System;
using System.Threading;
using Topshelf.HostConfigurators;
using Topshelf.Runtime;

namespace Topshelf
{
    public static class HostFactory
    {
        public static void Run(Action<HostConfigurator> configureCallback)
        {
            HostConfigurator host = new HostConfigurator();
            configureCallback(host);

            string[] args = Environment.GetCommandLineArgs();
            string verb = args.Length > 1 ? args[1].ToLower() : "";
            switch (verb)
            {
                case "":
                    ManualResetEvent stopRequested = new ManualResetEvent(false);
                    Console.CancelKeyPress += (sender, e) =>
                    {
                        e.Cancel = true;
                        stopRequested.Set();
                    };
                    host.StartService();
                    HostEnvironment.Started(host);
                    stopRequested.WaitOne();
                    host.StopService();
                    break;
                case "install":
                    HostEnvironment.Install(host);
                    break;
                case "uninstall":
                    HostEnvironment.Uninstall(host);
                    break;
                case "start":
                    HostEnvironment.Start(host);
                    break;
                case "stop":
                    HostEnvironment.Stop(host);
                    break;
                default:
                    Console.Error.WriteLine("Unknown command: " + args[1]);
                    break;
            }
        }
    }

    /// <summary>
    /// Handed to the session-change callback. The console host raises no session changes.
    /// </summary>
    public interface HostControl
    {
    }
}

namespace Topshelf.Runtime
{
    public class SessionChangedArguments
    {
    }
}
