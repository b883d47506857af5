/*
 * Supplies shared static settings for Config: date format strings, a fixed public resource folder,
 * and the log, configuration, payload, certificate and registration paths built from it. Several
 * fields are built from earlier ones in static initializers, which run in textual order, so a base
 * field must stay declared above anything that appends to it. Switch-based converters turn display
 * labels into DataObjects enums and back, and unknown input falls to a default. Reflection helpers
 * read or write a property, chosen by name, on an entry of namedConfigs. Two loggers append
 * timestamped blocks to size-capped text files under logPath, and UpdateFirewallRule replaces an
 * inbound TCP allow rule by running netsh.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Reflection; 

using static SellaVio.DataObjects;
using System.Diagnostics;
using System.IO;


namespace SellaVio
{
    public static partial class Config
    {
        /// <summary>
        /// Starts as null, and nothing in this class assigns it.
        /// </summary>
        public static string version = null;
        /// <summary>
        /// Custom DateTime format with a 24-hour clock and seconds, in year-month-day order, so
        /// these strings sort the same way as the times they represent.
        /// </summary>
        public static string dateFormatter = "yyyy-MM-dd HH:mm:ss";
        public static string justDateFormatter = "yyyy-MM-dd";
        /// <summary>
        /// Month-first date and 12-hour time formats; the "tt" specifier adds the AM/PM designator,
        /// and "h" drops the leading zero on the hour.
        /// </summary>
        public static string stdDateFormatter = "MM/dd/yyyy";
        public static string stdDateTimeFormatter = "MM/dd/yyyy h:mm tt";

        /// <summary>
        /// Every path below is built by appending directly to this value, so it must keep its
        /// trailing backslash or the folder names would run together.
        /// </summary>
        public static string publicResrcDir = @"C:\Users\Public\Documents\VALBERIO\VALBERIO Setup Console\";

        //SERVER PATHS
        public static string exePath = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase).Replace(@"file:\", "") + @"\";
        /// <summary>
        /// Unlike exePath, this uses Assembly.Location, which is already a plain file path, so no
        /// "file:" prefix has to be stripped before the executable name is appended.
        /// </summary>
        public static string customActionsExe = new StringBuilder(System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location)).Append(@"\VeldaNor.exe").ToString();
        /// <summary>
        /// Static initializers run in textual order, so exePath must stay declared above this line.
        /// Otherwise Append(null) adds nothing, and the result is the bare relative "quaridor.pfx".
        /// </summary>
        public static string _serverCertPath = new StringBuilder().Append(exePath).Append(@"quaridor.pfx").ToString();
        /// <summary>
        /// The named-configuration methods below treat a null or empty list as having no
        /// configurations: the getters return null and the setter does nothing.
        /// </summary>
        public static List<NamedConfiguration> namedConfigs;
        public static string serverConfigFileName = "SetupConsoleConfiguration.json";

        /// <summary>
        /// Relies on publicResrcDir and serverConfigFileName being declared above it, because
        /// static initializers run in textual order.
        /// </summary>
        public static string serverConfigFile = new StringBuilder().Append(publicResrcDir).Append(serverConfigFileName).ToString();

        public static string tcpListenerSvcName = "VALBERIO Setup Console Server";

        // PATHS
        public static string namedConfigDir = new StringBuilder().Append(publicResrcDir).Append(@"Named Configurations\").ToString();
        /// <summary>
        /// Read on every LogData and LogException call, which create this folder if it's missing.
        /// </summary>
        public static string logPath = new StringBuilder().Append(publicResrcDir).Append(@"Logs\").ToString();
        public static string configsDir = new StringBuilder().Append(publicResrcDir).Append(@"Configurations\").ToString();
        public static string filesDir = new StringBuilder().Append(publicResrcDir).Append(@"Files\").ToString();
        public static string payloadDir = new StringBuilder().Append(publicResrcDir).Append(@"Payloads\").ToString();
        public static string serverCertsDir = new StringBuilder().Append(publicResrcDir).Append(@"Server Certificates\").ToString();

        //GENERIC
        public static string configBarcodePdfsDir = new StringBuilder().Append(publicResrcDir).Append(@"Config Barcodes\").ToString();

        /// <summary>
        /// Matches the label exactly and case-sensitively, with no trimming: "125%" gives 125,
        /// while "120%", "125 %" or null match no case and return 0.
        /// </summary>
        public static int ConvertZoomToConfigValue(string content)
        {
            int configValue = 0;
            switch (content)
            {
                case "25%":
                    configValue = 25;
                    break;
                case "33%":
                    configValue = 33;
                    break;
                case "50%":
                    configValue = 50;
                    break;
                case "67%":
                    configValue = 67;
                    break;
                case "75%":
                    configValue = 75;
                    break;
                case "80%":
                    configValue = 80;
                    break;
                case "90%":
                    configValue = 90;
                    break;
                case "100%":
                    configValue = 100;
                    break;
                case "110%":
                    configValue = 110;
                    break;
                case "125%":
                    configValue = 125;
                    break;
                case "150%":
                    configValue = 150;
                    break;
                case "175%":
                    configValue = 175;
                    break;
                case "200%":
                    configValue = 200;
                    break;
                case "250%":
                    configValue = 250;
                    break;
                case "300%":
                    configValue = 300;
                    break;
                case "400%":
                    configValue = 400;
                    break;
                case "500%":
                    configValue = 500;
                    break;
            }

            return configValue;
        }

        /// <summary>
        /// A switch on a double compares for exact equality with the literals 0.85, 1, 1.15 and
        /// 1.3, so any other value, including one that is only close, returns null.
        /// </summary>
        public static string ConvertFontSizeToContent(double configValue)
        {
            string value = null;
            switch (configValue)
            {
                case 0.85:
                    value = "Small";
                    break;
                case 1:
                    value = "Default";
                    break;
                case 1.15:
                    value = "Large";
                    break;
                case 1.3:
                    value = "Largest";
                    break;
            }

            return value;
        }

        /// <summary>
        /// Unrecognised text, including null, leaves the initial DHCP value in place rather than
        /// failing.
        /// </summary>
        public static IpSettings StringToIpSettings(string type)
        {
            IpSettings ipSettings = DataObjects.IpSettings.DHCP;

            switch (type)
            {
                case "DHCP":
                    ipSettings = DataObjects.IpSettings.DHCP;
                    break;
                case "Static":
                    ipSettings = DataObjects.IpSettings.Static;
                    break;
                default:
                    break;
            }

            return ipSettings;
        }

        /// <summary>
        /// The label "Proxy Auto-Config" maps to ProxyAutoConfig, the same text
        /// WifiProxyTypeToString produces, so the two methods round-trip; anything unrecognised
        /// gives None.
        /// </summary>
        public static Proxy StringToProxy(string type)
        {
            Proxy proxyType = DataObjects.Proxy.None;

            switch (type)
            {
                case "None":
                    proxyType = DataObjects.Proxy.None;
                    break;
                case "Manual":
                    proxyType = DataObjects.Proxy.Manual;
                    break;
                case "Proxy Auto-Config":
                    proxyType = DataObjects.Proxy.ProxyAutoConfig;
                    break;
                default:
                    break;
            }

            return proxyType;
        }

        /// <summary>
        /// Matching is exact and case-sensitive, so "mschapv2" falls through to the default and
        /// returns None.
        /// </summary>
        public static Phase2Method StringToPhase2Method(string type)
        {
            Phase2Method phase2Method = DataObjects.Phase2Method.None;

            switch (type)
            {
                case "None":
                    phase2Method = DataObjects.Phase2Method.None;
                    break;
                case "PAP":
                    phase2Method = DataObjects.Phase2Method.PAP;
                    break;
                case "MSCHAP":
                    phase2Method = DataObjects.Phase2Method.MSCHAP;
                    break;
                case "MSCHAPV2":
                    phase2Method = DataObjects.Phase2Method.MSCHAPV2;
                    break;
                case "GTC":
                    phase2Method = DataObjects.Phase2Method.GTC;
                    break;
                default:
                    break;
            }

            return phase2Method;
        }

        /// <summary>
        /// Labels match the strings WifiEapTypeToString returns, so a value converted out and back
        /// comes home unchanged; unknown text gives None.
        /// </summary>
        public static NetworkEapMethod StringToWifiEapType(string type)
        {
            NetworkEapMethod eapType = DataObjects.NetworkEapMethod.None;

            switch (type)
            {
                case "None":
                    eapType = DataObjects.NetworkEapMethod.None;
                    break;
                case "PEAP":
                    eapType = DataObjects.NetworkEapMethod.PEAP;
                    break;
                case "PWD":
                    eapType = DataObjects.NetworkEapMethod.PWD;
                    break;
                case "TLS":
                    eapType = DataObjects.NetworkEapMethod.TLS;
                    break;
                case "TTLS":
                    eapType = DataObjects.NetworkEapMethod.TTLS;
                    break;
                default:
                    break;
            }

            return eapType;
        }

        /// <summary>
        /// "WPA/WPA2 PSK" becomes WPA and "802.1x EAP" becomes EAP; any other text, including
        /// "None", reaches the default and returns None.
        /// </summary>
        public static NetworkSecurity StringToWifiSecurityType(string type)
        {
            NetworkSecurity setupSecurityType = DataObjects.NetworkSecurity.None;

            switch (type)
            {
                case "WPA/WPA2 PSK":
                    setupSecurityType = DataObjects.NetworkSecurity.WPA;
                    break;
                case "WEP":
                    setupSecurityType = DataObjects.NetworkSecurity.WEP;
                    break;
                case "802.1x EAP":
                    setupSecurityType = DataObjects.NetworkSecurity.EAP;
                    break;
                default:
                    break;
            }

            return setupSecurityType;
        }

        /// <summary>
        /// An enum value not listed here, such as an integer cast to NetworkEapMethod, leaves the
        /// result null.
        /// </summary>
        public static string WifiEapTypeToString(NetworkEapMethod eapMethod)
        {
            string eapMethodStr = null;

            switch (eapMethod)
            {
                case NetworkEapMethod.None:
                    eapMethodStr = "None";
                    break;
                case NetworkEapMethod.PEAP:
                    eapMethodStr = "PEAP";
                    break;
                case NetworkEapMethod.PWD:
                    eapMethodStr = "PWD";
                    break;
                case NetworkEapMethod.TLS:
                    eapMethodStr = "TLS";
                    break;
                case NetworkEapMethod.TTLS:
                    eapMethodStr = "TTLS";
                    break;
            }

            return eapMethodStr;
        }

        /// <summary>
        /// Unlike the other enum-to-string converters, this starts at "None", so None and any
        /// unlisted value return "None" instead of null, which StringToWifiSecurityType maps back
        /// to None.
        /// </summary>
        public static string WifiSecurityTypeToString(NetworkSecurity networkSecurity)
        {
            string networkSecurityStr = "None";

            switch (networkSecurity)
            {
                case NetworkSecurity.WPA:
                    networkSecurityStr = "WPA/WPA2 PSK";
                    break;
                case NetworkSecurity.WEP:
                    networkSecurityStr = "WEP";
                    break;
                case NetworkSecurity.EAP:
                    networkSecurityStr = "802.1x EAP";
                    break;
            }

            return networkSecurityStr;
        }

        /// <summary>
        /// Produces the same labels StringToPhase2Method accepts; unlisted values return null.
        /// </summary>
        public static string WifiPhase2TypeToString(Phase2Method phase2Method)
        {
            string phase2MethodStr = null;

            switch (phase2Method)
            {
                case Phase2Method.None:
                    phase2MethodStr = "None";
                    break;
                case Phase2Method.PAP:
                    phase2MethodStr = "PAP";
                    break;
                case Phase2Method.GTC:
                    phase2MethodStr = "GTC";
                    break;
                case Phase2Method.MSCHAP:
                    phase2MethodStr = "MSCHAP";
                    break;
                case Phase2Method.MSCHAPV2:
                    phase2MethodStr = "MSCHAPV2";
                    break;
            }

            return phase2MethodStr;
        }

        /// <summary>
        /// Returns null for any value other than DHCP or Static.
        /// </summary>
        public static string WifiIpTypeToString(IpSettings ipMethod)
        {
            string ipSettingStr = null;

            switch (ipMethod)
            {
                case IpSettings.DHCP:
                    ipSettingStr = "DHCP";
                    break;
                case IpSettings.Static:
                    ipSettingStr = "Static";
                    break;
            }

            return ipSettingStr;
        }

        /// <summary>
        /// Returns the labels StringToProxy expects, with null for unlisted values.
        /// </summary>
        public static string WifiProxyTypeToString(Proxy proxy)
        {
            string proxyStr = null;

            switch (proxy)
            {
                case Proxy.None:
                    proxyStr = "None";
                    break;
                case Proxy.Manual:
                    proxyStr = "Manual";
                    break;
                case Proxy.ProxyAutoConfig:
                    proxyStr = "Proxy Auto-Config";
                    break;
            }

            return proxyStr;
        }
        #region Named Config Methods

        /// <summary>
        /// Takes the first entry whose ConfigurationName equals configName with ordinal,
        /// case-sensitive comparison. It then scans the public properties of NamedConfiguration for
        /// one named exactly configTag and returns its boxed value. For example, a configTag naming
        /// an int property gives a boxed int, and a tag with different casing finds nothing and
        /// returns null.
        /// </summary>
        public static object GetGenericConfigObj(string configName, string configTag)
        {
            object retObj = null;

            if (namedConfigs != null && namedConfigs.Count > 0)
            {
                NamedConfiguration nc = namedConfigs.Find(x => x.ConfigurationName == configName);
                if (nc != null)
                {
                    // GetProperties returns only public properties, so a private member can't be
                    // reached by tag.
                    PropertyInfo[] configObjProps = typeof(NamedConfiguration).GetProperties();
                    foreach (PropertyInfo pI in configObjProps)
                    {
                        if (configTag == pI.Name)
                        {
                            retObj = pI.GetValue(nc);
                            break;
                        }
                    }
                }
            }

            return retObj;
        }

        /// <summary>
        /// Uses the same name lookups as the getters and silently does nothing when the
        /// configuration or property isn't found. It changes only the in-memory object; nothing
        /// here writes the list back to a file.
        /// </summary>
        public static void SetConfigValue(string configName, string configTag, object configValue)
        {
            if (namedConfigs != null && namedConfigs.Count > 0)
            {
                NamedConfiguration nc = namedConfigs.Find(x => x.ConfigurationName == configName);
                if (nc != null)
                {
                    PropertyInfo[] configObjProps = typeof(NamedConfiguration).GetProperties();
                    foreach (PropertyInfo pI in configObjProps)
                    {
                        if (configTag == pI.Name)
                        {
                            // PropertyInfo.SetValue throws ArgumentException when configValue
                            // can't be assigned to the property's type, or when the property has
                            // no setter. For example, passing a boxed int to a string property
                            // throws, and no exception is caught here.
                            pI.SetValue(nc, configValue);
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Performs the same lookup as GetGenericConfigObj and returns null in the same cases.
        /// </summary>
        public static object GetConfigValue(string configName, string configTag)
        {
            object retObj = null;

            if (namedConfigs != null && namedConfigs.Count > 0)
            {
                NamedConfiguration nc = namedConfigs.Find(x => x.ConfigurationName == configName);
                if (nc != null)
                {
                    PropertyInfo[] configObjProps = typeof(NamedConfiguration).GetProperties();
                    foreach (PropertyInfo pI in configObjProps)
                    {
                        if (configTag == pI.Name)
                        {
                            retObj = pI.GetValue(nc);
                            break;
                        }
                    }
                }
            }

            return retObj;
        }

        #endregion

        /// <summary>
        /// Null or empty text is skipped, so nothing, not even a separator, is written for it.
        /// </summary>
        public static void LogData(string logData)
        {
            if (!String.IsNullOrEmpty(logData))
            {
                // Each entry is a separator line, the local time in the current culture's default
                // format, a blank line, the text, then three line breaks.
                string top = @"==================================================" + Environment.NewLine;
                string datetime = DateTime.Now + Environment.NewLine + Environment.NewLine; // line break at end to provide space for multiple logs of different time stamps.

                // The @ before Environment is C#'s verbatim identifier prefix and has no effect
                // here.
                string bottom = @Environment.NewLine + Environment.NewLine + Environment.NewLine;
                if (!Directory.Exists(Config.logPath))
                {
                    Directory.CreateDirectory(Config.logPath);
                }

                string fileName = "generic.txt";

                // Once the file passes 10,000,000 bytes it is deleted before this append, so the
                // log starts over with just the current entry instead of being trimmed.
                if (File.Exists(Config.logPath + fileName) && new FileInfo(Config.logPath + fileName).Length > 10000000)
                {
                    File.Delete(Config.logPath + fileName);
                }

                // AppendAllText creates the file when it doesn't exist, so a new file after the
                // delete needs no separate step.
                File.AppendAllText(Config.logPath + fileName, top + datetime + logData + bottom);
            }
        }

        /// <summary>
        /// A null exception writes nothing, and the folder and size handling match LogData, but
        /// entries go to a separate exceptions.txt.
        /// </summary>
        public static void LogException(Exception ex)
        {
            if (ex != null)
            {
                string top = @"==================================================" + Environment.NewLine;
                string datetime = DateTime.Now + Environment.NewLine + Environment.NewLine; // line break at end to provide space for multiple logs of different time stamps.

                string bottom = @Environment.NewLine + Environment.NewLine + Environment.NewLine;
                if (!Directory.Exists(Config.logPath))
                {
                    Directory.CreateDirectory(Config.logPath);
                }

                // Only the outer exception's Message and StackTrace go into the entry. An
                // exception that was never thrown has a null StackTrace, which concatenates as
                // empty text.
                string exceptionMessage = "Exception:" + ex.Message;
                exceptionMessage += "\r\nStack Trace: " + ex.StackTrace;

                string fileName = "exceptions.txt";

                // Same 10,000,000-byte limit as LogData: past it the whole file is deleted, not
                // trimmed.
                if (File.Exists(Config.logPath + fileName) && new FileInfo(Config.logPath + fileName).Length > 10000000)
                {
                    File.Delete(Config.logPath + fileName);
                }

                File.AppendAllText(Config.logPath + fileName, top + datetime + exceptionMessage + bottom);
            }
        }

        /// <summary>
        /// Runs two netsh commands in one hidden cmd.exe and waits for both to finish. Any
        /// exception from starting the process, such as a declined elevation prompt, is swallowed,
        /// so callers get no sign of failure.
        /// </summary>
        public static void UpdateFirewallRule(int port)
        {
            try
            {
                using (Process netshProcess = new Process())
                {
                    ProcessStartInfo pInfo = new ProcessStartInfo();
                    pInfo.WindowStyle = ProcessWindowStyle.Hidden;
                    // The "runas" verb asks for elevation when the process is started through the
                    // shell, which netsh needs in order to change firewall rules.
                    pInfo.Verb = "runas";
                    pInfo.FileName = "cmd.exe";
                    // Deleting by name removes every rule with that name, so calling this
                    // repeatedly leaves one rule for the latest port instead of stacking
                    // duplicates.
                    pInfo.Arguments = new StringBuilder().Append(@"/C netsh advfirewall firewall delete rule name=""VALBERIO Setup Console""").ToString();
                    // The single & lets the add run even when the delete fails because no rule
                    // exists yet. For port 8080 the added text ends with "localport=8080
                    // enable=yes".
                    pInfo.Arguments += new StringBuilder().Append(@"&netsh advfirewall firewall add rule name=""VALBERIO Setup Console"" dir=in action=allow protocol=TCP localport=").Append(port.ToString()).Append(@" enable=yes").ToString();
                    netshProcess.StartInfo = pInfo;
                    netshProcess.Start();
                    // Blocks the calling thread until cmd.exe and both netsh commands have exited.
                    netshProcess.WaitForExit();
                }
            }
            catch (Exception)
            {
            }
        }

        // Registration variables

        public static string regURL = "https://www.vendor.example/Product-Registration/";
        public static string registrationConfigFileName = "RegistrationConfig.json";
        /// <summary>
        /// Built from publicResrcDir and registrationConfigFileName, which are declared above it
        /// and so are already set when this static initializer runs.
        /// </summary>
        public static string _registrationFile = new StringBuilder().Append(publicResrcDir).Append(registrationConfigFileName).ToString();

        /// <summary>
        /// Fixed download address for an agent APK, kept alongside the other static settings.
        /// </summary>
        public static string airWatchAgentApkURL = "https://packages.vmware.com/wsone/airwatchagent.apk";
        public static string avalancheAgentApkURL = "https://download.wavelink.com/Files/WLE_Universal_Android_7-11_6.3.4.18.apk";
    }
}
