// STAND-IN for the Windows service manager (System.ServiceProcess.ServiceController), which Mono
// does not implement on Linux. Only the members VeldaNor calls are here.
// Installed services are plain files in one folder (VALBERIO_SERVICES_DIR, else
// "VALBERIO services" under the temp folder): <ServiceName>.service holds the display name on its
// first line and the service's exe on its second; <ServiceName>.pid holds the process id while the
// service runs, and the host writes <ServiceName>.started once the service has started. Start
// launches the exe with mono in the background, in the caller's working folder; Stop ends that
// process; Status is StartPending while it lives before that mark, Running while it lives after.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace System.ServiceProcess
{
    public enum ServiceControllerStatus
    {
        Stopped = 1,
        StartPending = 2,
        Running = 4,
        ContinuePending = 5
    }

    public class TimeoutException : SystemException
    {
        public TimeoutException(string message) : base(message)
        {
        }
    }

    public class ServiceController
    {
        internal static string ServicesDir = Environment.GetEnvironmentVariable("VALBERIO_SERVICES_DIR") ?? Path.Combine(Path.GetTempPath(), "VALBERIO services");

        private readonly string _serviceFile;
        private readonly string _pidFile;
        private readonly string _startedFile;
        private readonly string _exePath;

        private ServiceController(string serviceFile)
        {
            string[] lines = File.ReadAllLines(serviceFile);
            _serviceFile = serviceFile;
            _pidFile = Path.ChangeExtension(serviceFile, ".pid");
            _startedFile = Path.ChangeExtension(serviceFile, ".started");
            DisplayName = lines[0];
            _exePath = lines[1];
        }

        public string DisplayName { get; private set; }

        public ServiceControllerStatus Status
        {
            get
            {
                if (RunningProcess() == null)
                {
                    return ServiceControllerStatus.Stopped;
                }
                return File.Exists(_startedFile) ? ServiceControllerStatus.Running : ServiceControllerStatus.StartPending;
            }
        }

        public static ServiceController[] GetServices()
        {
            List<ServiceController> services = new List<ServiceController>();
            if (Directory.Exists(ServicesDir))
            {
                foreach (string serviceFile in Directory.GetFiles(ServicesDir, "*.service"))
                {
                    services.Add(new ServiceController(serviceFile));
                }
            }
            return services.ToArray();
        }

        public void Start()
        {
            if (!File.Exists(_serviceFile))
            {
                throw new InvalidOperationException("Service " + DisplayName + " is not installed.");
            }
            if (RunningProcess() != null)
            {
                throw new InvalidOperationException("Service " + DisplayName + " is already running.");
            }
            File.Delete(_startedFile);
            // sh replaces itself with mono, so the process id is the service's own; its output goes
            // nowhere, as a service's does.
            ProcessStartInfo info = new ProcessStartInfo("/bin/sh", "-c 'exec mono \"$0\" </dev/null >/dev/null 2>&1' '" + _exePath.Replace("'", "'\\''") + "'");
            info.UseShellExecute = false;
            info.WorkingDirectory = Environment.CurrentDirectory;
            using (Process p = Process.Start(info))
            {
                File.WriteAllText(_pidFile, p.Id.ToString());
            }
        }

        public void Stop()
        {
            Process p = RunningProcess();
            if (p == null)
            {
                throw new InvalidOperationException("Service " + DisplayName + " is not running.");
            }
            p.Kill();
            p.WaitForExit();
            File.Delete(_pidFile);
            File.Delete(_startedFile);
        }

        public void WaitForStatus(ServiceControllerStatus desiredStatus)
        {
            while (Status != desiredStatus)
            {
                Thread.Sleep(100);
            }
        }

        public void WaitForStatus(ServiceControllerStatus desiredStatus, TimeSpan timeout)
        {
            DateTime end = DateTime.Now + timeout;
            while (Status != desiredStatus)
            {
                if (DateTime.Now > end)
                {
                    throw new TimeoutException("Time out has expired and the operation has not been completed.");
                }
                Thread.Sleep(100);
            }
        }

        private Process RunningProcess()
        {
            if (!File.Exists(_pidFile))
            {
                return null;
            }
            try
            {
                Process p = Process.GetProcessById(int.Parse(File.ReadAllText(_pidFile)));
                return p.HasExited ? null : p;
            }
            catch (ArgumentException)
            {
                return null;
            }
        }
    }
}
