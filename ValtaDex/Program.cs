/*
 * Hosts the launcher as a Windows service through Topshelf and holds the fixed folder and file
 * names the other classes use, all under a shared public documents folder. Main gives the host one
 * prebuilt Launcher and wires the service start, stop and session-change events to it.
 * LogException appends exception text to a size-capped log file and never throws.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text;
using Topshelf;
using Topshelf.HostConfigurators;
using Topshelf.Runtime;
using Topshelf.ServiceConfigurators;

namespace ValtaDex
{
    class Program
    {
        #region Public Static Fields

        /// <summary>
        /// Directory of the running assembly's code base, with the file-URI prefix text removed and
        /// a trailing backslash added.
        /// </summary>
        public static string exePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase).Replace("file:\\", "") + "\\";
        public static string publicRsrcPath = @"C:\Users\Public\Documents\VALBERIO\VALBERIO Setup Console\";
        /// <summary>
        /// Each derived folder path ends in a backslash, so file names are appended directly, as in
        /// logPath + logFileName.
        /// </summary>
        public static string logPath = new StringBuilder().Append(publicRsrcPath).Append(@"Logs\").ToString();
        public static string namedConfigDir = new StringBuilder().Append(publicRsrcPath).Append(@"Named Configurations\").ToString();
        public static string serverCertsDir = new StringBuilder().Append(publicRsrcPath).Append(@"Server Certificates\").ToString();
        public static string serverConfigFileName = "SetupConsoleConfiguration.json";
        public static string filesDir = new StringBuilder().Append(publicRsrcPath).Append(@"Files\").ToString();
        public static string logFileName = "ValtaDex_exceptions.txt";

        #endregion

        #region Main Method

        static void Main(string[] args)
        {
            ILauncher launcher = new Launcher();

            HostFactory.Run(x =>
            {
                x.Service<ILauncher>(s =>
                {
                    // The host always gets the same instance, so Start, Stop and SessionChanged
                    // act on one Launcher.
                    s.ConstructUsing(name => launcher);

                    s.WhenStarted(tc => tc.Start());
                    s.WhenStopped(tc => tc.Stop());
                    s.WhenSessionChanged((tc, hc, chg) => tc.SessionChanged(chg));
                });

                x.RunAsLocalSystem();
                // Needed for the WhenSessionChanged callback above to receive session events.
                x.EnableSessionChanged();
                x.SetDescription("This service launches the VALBERIO Setup Console server.");
                x.SetDisplayName("VALBERIO Setup Console Server");
                x.SetServiceName("ValtaDex");
            });
        }

        #endregion

        #region Log Exception

        public static void LogException(Exception ex)
        {
            // A null exception writes nothing.
            if (ex != null)
            {
                try
                {
                    var headerText = "==================================================\r\n";
                    var headerContent = headerText + DateTime.Now.ToString() + "\r\n\r\n";
                    var footerContent = "\r\n\r\n\r\n";

                    if (!Directory.Exists(logPath))
                        Directory.CreateDirectory(logPath);

                    // An entry is a separator line and timestamp, the message and stack trace,
                    // then blank lines; an exception that was never thrown has an empty stack
                    // trace.
                    var logContent = "Exception:" + ex.Message;
                    logContent += "\r\nStack Trace: " + ex.StackTrace;

                    var logFile = logFileName;
                    // Once the file exceeds 10,000,000 bytes it is deleted before this append, so
                    // the log restarts with only the new entry.
                    if (File.Exists(logPath + logFile) && new FileInfo(logPath + logFile).Length > 10000000) //see if the file is larger than 10mb
                    {
                        File.Delete(logPath + logFile);
                    }

                    File.AppendAllText(logPath + logFile, headerContent + logContent + footerContent);
                }
                catch (Exception exLog)
                {
                    //fail silently..
                }
            }
        }

        #endregion
    }
}
