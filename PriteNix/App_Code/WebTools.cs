/*
 * Validates and normalises user-entered ports and IPv4 addresses, checks whether a TCP port is
 * free or an address belongs to this host, and tests whether a hostname resolves. The parse
 * helpers catch their own exceptions and report failure as false or null rather than throwing.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Net.NetworkInformation;

namespace PriteNix.App_Code
{
    public static class WebTools
    {
        /// <summary>
        /// Formats a port into its string representation.
        /// </summary>
        /// <param name="port">The port to format.</param>
        public static bool FormatPort(ref string port)
        {
            try
            {
                // The port string is rewritten to the parsed form even when the range check then
                // fails. For example, " 0080" becomes "80" and returns false, because 80 is not
                // above 1024; only 1025 to 65535 pass. Null, non-numeric or overflowing input is
                // caught and leaves port unchanged.
                int intPort = Int32.Parse(port);
                port = intPort.ToString();

                return intPort > 1024 && intPort < 65536;
            }
            catch { }

            return false;
        }

        /// <summary>
        /// Whether the server port specified is available.
        /// </summary>
        /// <param name="port">The port number to check.</param>
        public static bool IsAvailable(int port)
        {
            // Only active TCP listeners on any local address are compared, so a port used only by
            // UDP or by outgoing connections still counts as available.
            bool retVal = true;

            //Get a list of all active TCP listeners.
            IPGlobalProperties ipGlobalProperties = IPGlobalProperties.GetIPGlobalProperties();
            IPEndPoint[] tcpListenerEndPoints = ipGlobalProperties.GetActiveTcpListeners();

            foreach (IPEndPoint endPoint in tcpListenerEndPoints)
            {
                if (endPoint.Port == port)
                {
                    retVal = false;
                    break;
                }
            }

            return retVal;
        }

        /// <summary>
        /// Converts a string value into an IP Address.
        /// </summary>
        /// <param name="ipAddress">The string ip address.</param>
        public static IPAddress StringToIpAddress(string ipAddress)
        {
            IPAddress ip = null;

            try
            {
                if (!String.IsNullOrEmpty(ipAddress))
                {
                    ipAddress = ipAddress.Trim();

                    // Parts beyond the fourth are ignored. Fewer than four parts, a part outside 0
                    // to 255, or a non-numeric part raises an exception that the catch turns into
                    // null; null or empty input also gives null.
                    string[] ipBytesStr = ipAddress.Split(new char[] { '.' });
                    byte[] ipBytes = new byte[4];

                    for (int i = 0; i < 4; i++)
                    {
                        ipBytes[i] = byte.Parse(ipBytesStr[i]);
                    }

                    ip = new IPAddress(ipBytes);
                }
            }

            catch
            {
                ip = null;
            }

            return ip;
        }

        /// <summary>
        /// Updates the given string variable with a valid IPV4 string.
        /// </summary>
        /// <param name="ipAddress">The IP Address value in string format.</param>
        public static bool ValidateIPAddress(ref string ipAddress)
        {
            try
            {
                ipAddress = ipAddress.Trim();

                string[] ipBytesStr = ipAddress.Split(new char[] { '.' });
                byte[] ipBytes = new byte[4];

                if (ipBytesStr.Length != 4)
                {
                    return false;
                }

                for (int i = 0; i < 4; i++)
                {
                    ipBytes[i] = byte.Parse(ipBytesStr[i]);
                }

                IPAddress ipTemp = new IPAddress(ipBytes);

                ipAddress = ipTemp.ToString();

                return true;
            }

            catch
            {
            }

            return false;
        }

        public static bool IsIpAddress(string value)
        {
            if (String.IsNullOrEmpty(value))
            {
                return false;
            }

            // Uri.CheckHostName classifies the text without any DNS lookup, so a hostname such as
            // "localhost" gives Dns and therefore false.
            UriHostNameType type = Uri.CheckHostName(value);
            return (type == UriHostNameType.IPv4 || type == UriHostNameType.IPv6);
        }

        public static bool IsIPAddressAvailable(string ip)
        {
            List<string> ipAddresses = GetAvailable(false);

            if (ipAddresses == null || ipAddresses.Count == 0)
            {
                return false;
            }

            // Find returns null when no entry equals ip. The match is therefore an exact string
            // comparison against this host's IPv4 list, which is fetched without the loopback
            // entry.
            if (String.IsNullOrEmpty(ipAddresses.Find(x => x == ip)))
            {
                return false;
            }

            return true;
        }

        public static List<string> GetAvailable(bool includeLoopback)
        {
            List<string> ipAddresses = new List<string>();

            IPHostEntry host = Dns.GetHostEntry(Dns.GetHostName());

            foreach (IPAddress ip in Dns.GetHostAddresses(Dns.GetHostName()))
            {
                if (ip.AddressFamily == AddressFamily.InterNetwork)
                {
                    ipAddresses.Add(ip.ToString());
                }
            }

            if (includeLoopback)
            {
                ipAddresses.Add("127.0.0.1");
            }

            return ipAddresses;
        }

        public static bool ResolveHostname(string hostname)
        {
            if (string.IsNullOrEmpty(hostname))
            {
                return false;
            }

            IPHostEntry ipEntry;
            try
            {
                // Only SocketException is converted to false; any other exception from the lookup
                // reaches the caller.
                ipEntry = Dns.GetHostEntry(hostname);
            }
            catch (SocketException)
            {
                return false;
            }

            if(ipEntry == null)
            {
                return false;
            }

            return true;
        }
    }
}
