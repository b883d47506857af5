// STAND-IN for Topshelf's host configurator (see HostFactory.cs).
using System;
using Topshelf.ServiceConfigurators;

namespace Topshelf.HostConfigurators
{
    public class HostConfigurator
    {
        internal string ServiceName;
        internal string DisplayName;
        internal string Description;
        internal Action StartService;
        internal Action StopService;

        public void Service<T>(Action<ServiceConfigurator<T>> configureCallback) where T : class
        {
            ServiceConfigurator<T> service = new ServiceConfigurator<T>();
            configureCallback(service);
            T instance = null;
            StartService = () => service.Start(instance = service.Factory(ServiceName));
            StopService = () => service.Stop(instance);
        }

        /// <summary>
        /// The console host runs as the user who started it.
        /// </summary>
        public void RunAsLocalSystem()
        {
        }

        /// <summary>
        /// The console host has no sessions to report.
        /// </summary>
        public void EnableSessionChanged()
        {
        }

        public void SetDescription(string description)
        {
            Description = description;
        }

        public void SetDisplayName(string name)
        {
            DisplayName = name;
        }

        public void SetServiceName(string name)
        {
            ServiceName = name;
        }
    }
}

namespace Topshelf.ServiceConfigurators
{
    public class ServiceConfigurator<T> where T : class
    {
        internal Func<string, T> Factory;
        internal Action<T> Start;
        internal Action<T> Stop;

        public void ConstructUsing(Func<string, T> serviceFactory)
        {
            Factory = serviceFactory;
        }

        public void WhenStarted(Action<T> start)
        {
            Start = start;
        }

        public void WhenStopped(Action<T> stop)
        {
            Stop = stop;
        }

        /// <summary>
        /// The console host raises no session changes, so the callback is never called.
        /// </summary>
        public void WhenSessionChanged(Action<T, HostControl, Runtime.SessionChangedArguments> sessionChanged)
        {
        }
    }
}
