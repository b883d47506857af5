using System;
using Topshelf.Runtime;

namespace ValtaDex
{
    /// <summary>
    /// The service that Program.Main hosts. Launcher is the one implementation.
    /// </summary>
    interface ILauncher
    {
        #region Public Methods

        void Start();

        void Stop();

        void SessionChanged(SessionChangedArguments e);

        #endregion
    }
}
