/*
 * Starts and stops a Windows service by running the VeldaNor.exe helper from the application
 * folder with elevation, then checks the result through the Service Control Manager. It also looks
 * up a service by display name and a process ID by process name. Every lookup calls
 * ServiceController.GetServices afresh and matches DisplayName exactly, so results reflect the
 * moment of the call. StartService and StopService wait for the helper to exit and then two more
 * seconds before reading the status, so they block the calling thread for at least that long.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.ServiceProcess;
using System.Text;
using System.Threading;
using static PriteNix.App_Code.Config;

namespace PriteNix.App_Code
{
    internal class ServiceHelper
    {
        public ServiceHelper()
        {

        }

        /// <summary>
        /// StartPending and ContinuePending also count as running, so true means the service is up
        /// or on its way. A missing service, or one that is stopped, paused or stopping, gives
        /// false.
        /// </summary>
        public bool IsServiceRunning(string serviceDisplayName)
        {
            bool isRunning = false;

            ServiceController[] services = ServiceController.GetServices();

            if(services != null && services.Length > 0)
            {
                foreach (ServiceController s in services)
                {
                    if (s.DisplayName == serviceDisplayName)
                    {
                        if (s.Status == ServiceControllerStatus.Running || s.Status == ServiceControllerStatus.StartPending || s.Status == ServiceControllerStatus.ContinuePending)
                        {
                            isRunning = true;
                            break;
                        }
                    }
                }
            }

            return isRunning;
        }

        /// <summary>
        /// Returns 0 when, two seconds after the helper exits, the service is Running or
        /// StartPending. Returns -1 when it is in any other state or no service has the given
        /// display name.
        /// </summary>
        public int StartService(string serviceDisplayName)
        {
            // Any failure to launch or run the helper is swallowed here, so the caller learns of
            // it only through the -1 from the later status check.
            try
            {
                using (Process process = new Process())
                {
                    ProcessStartInfo info = new ProcessStartInfo();
                    info.WindowStyle = ProcessWindowStyle.Hidden;
                    info.Verb = "runas";
                    info.FileName = Path.Combine(exePath, "VeldaNor.exe");

                    StringBuilder args = new StringBuilder();
                    // The helper always receives the fixed name PriteNixServer; serviceDisplayName
                    // is used only for the status check that follows.
                    args.Append("startserver ");
                    args.Append("PriteNixServer");

                    info.Arguments = args.ToString();

                    process.StartInfo = info;
                    process.Start();
                    process.WaitForExit();
                }
            }
            catch (Exception)
            {

            }

            // Gives the service time to change state before the snapshot below is taken.
            Thread.Sleep(2000);

            int retVal = 0;

            ServiceController[] services = ServiceController.GetServices();
            ServiceController service = null;
            ServiceController s = null;

            if (services != null && services.Length > 0)
            {
                foreach (ServiceController service_loop in services)
                {
                    s = service_loop;

                    if (s.DisplayName == serviceDisplayName)
                    {
                        service = s;
                        break;
                    }
                }
            }
            if (service != null)
            {
                if (service.Status != ServiceControllerStatus.Running && service.Status != ServiceControllerStatus.StartPending)
                {
                    retVal = -1;
                }
            }
            else
            {
                retVal = -1;
            }

            return retVal;
        }

        /// <summary>
        /// Mirrors StartService: the helper gets stopserver, and the result is 0 only when the
        /// service is Stopped or StopPending, and -1 otherwise or when no service matches.
        /// </summary>
        public int StopService(string serviceDisplayName)
        {
            try
            {
                using (Process process = new Process())
                {
                    ProcessStartInfo info = new ProcessStartInfo();
                    info.WindowStyle = ProcessWindowStyle.Hidden;
                    info.Verb = "runas";
                    info.FileName = Path.Combine(exePath, "VeldaNor.exe");

                    StringBuilder args = new StringBuilder();
                    args.Append("stopserver ");
                    args.Append("PriteNixServer");

                    info.Arguments = args.ToString();

                    process.StartInfo = info;
                    process.Start();
                    process.WaitForExit();
                }
            }
            catch (Exception)
            {

            }

            Thread.Sleep(2000);

            int retVal = 0;

            ServiceController[] services = ServiceController.GetServices();
            ServiceController service = null;
            ServiceController s = null;

            if (services != null && services.Length > 0)
            {
                foreach (ServiceController service_loop in services)
                {
                    s = service_loop;

                    if (s.DisplayName == serviceDisplayName)
                    {
                        service = s;
                        break;
                    }
                }
            }
            if (service != null)
            {
                if (service.Status != ServiceControllerStatus.Stopped && service.Status != ServiceControllerStatus.StopPending)
                {
                    retVal = -1;
                }
            }
            else
            {
                retVal = -1;
            }

            return retVal;
        }

        /// <summary>
        /// Returns the first service whose display name matches exactly, or null when none does.
        /// </summary>
        public ServiceController GetServiceController(string serviceDisplayName)
        {
            ServiceController retVal = null;

            ServiceController[] services = ServiceController.GetServices();

            if (services != null && services.Length > 0)
            {
                foreach (ServiceController s in services)
                {
                    if (s.DisplayName == serviceDisplayName)
                    {
                        retVal = s;
                        break;
                    }
                }
            }

            return retVal;
        }

        /// <summary>
        /// Process.GetProcessesByName expects the name without the .exe extension. When several
        /// processes share it, the ID of the first in the returned array is used; -1 means none is
        /// running.
        /// </summary>
        public int GetServiceProcessID(string serviceExeName)
        {
            int retVal = -1;

            Process[] Processes = Process.GetProcessesByName(serviceExeName);

            if(Processes != null && Processes.Length > 0)
            {
                retVal = Processes[0].Id;
            }

            return retVal;
        }
    }
}
