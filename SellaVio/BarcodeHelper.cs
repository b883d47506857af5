/*
 * Builds the text payloads put into barcodes that point a scanner at this server. Each payload
 * starts with the marker "/%@%/{". It can hold a CPW value, the configuration's network entries,
 * and a "GS0" server address taken from Config.serverConfig. GetServerBarcodeString packs all of
 * this into one string, while GetOneDServerBarcodeString puts the network part in a separate
 * string. Configuration names and SSIDs are escaped through AddEscapeChars before they go into a
 * payload.
 */
using static SellaVio.DataObjects;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace SellaVio
{
    public static partial class BarcodeHelper
    {
        public static string GetServerBarcodeString(NamedConfiguration _workingConfig)
        {
            string configName = AddEscapeChars(_workingConfig.ConfigurationName);

            string network = GetConfigNetworkString(_workingConfig.ConfigurationName);

            string port = Config.serverConfig.ServerPort.ToString();

            StringBuilder stringBuilder = new StringBuilder("/%@%/{");

            if (_workingConfig.CPW != null && _workingConfig.CPW.IncludeInOutput)
            {
                stringBuilder.Append("\"CPW\":\"").Append(_workingConfig.CPW.Value).Append("\",");
            }

            // A comma is always safe here because an address entry always follows and closes the
            // object.
            if (network != "")
            {
                stringBuilder.Append(network).Append(",");
            }

            if (_workingConfig.IsDefault)
            {
                // The port is compared as text. Only the default config on port 19830 writes the
                // address as a bare quoted string with no "GS0" key.
                if (port == "19830")
                {
                    stringBuilder.Append("\"").Append(Config.serverConfig.ServerIpAddress).Append("\"}");
                }
                else
                {
                    stringBuilder.Append("\"GS0\":\"").Append(Config.serverConfig.ServerIpAddress).Append(":").Append(Config.serverConfig.ServerPort.ToString()).Append("\"}");
                }
            }
            else if (port == "19830")
            {
                stringBuilder.Append("\"GS0\":\"").Append(Config.serverConfig.ServerIpAddress).Append("::").Append(configName).Append("\"}");
            }
            else
            {
                stringBuilder.Append("\"GS0\":\"").Append(Config.serverConfig.ServerIpAddress).Append(":").Append(Config.serverConfig.ServerPort.ToString()).Append("::").Append(configName).Append("\"}");
            }

            return stringBuilder.ToString();
        }

        /// <summary>
        /// Returns one or two payloads. When networks exist, the network payload comes first and is
        /// closed with "}" on its own. When CPW is included, it is repeated in each payload, so
        /// each scan carries it.
        /// </summary>
        public static List<string> GetOneDServerBarcodeString(NamedConfiguration _workingConfig)
        {
            List<string> final = new List<string>();

            string configName = AddEscapeChars(_workingConfig.ConfigurationName);

            string network = GetConfigNetworkString(_workingConfig.ConfigurationName);

            string port = Config.serverConfig.ServerPort.ToString();

            StringBuilder stringBuilder = new StringBuilder("/%@%/{");

            if (network != "")
            {
                if (_workingConfig.CPW != null && _workingConfig.CPW.IncludeInOutput)
                {
                    stringBuilder.Append("\"CPW\":\"").Append(_workingConfig.CPW.Value).Append("\",");
                }

                stringBuilder.Append(network).Append("}");
                final.Add(stringBuilder.ToString());
            }

            // A fresh builder keeps the network entries out of the address payload.
            stringBuilder = new StringBuilder("/%@%/{");

            if (_workingConfig.CPW != null && _workingConfig.CPW.IncludeInOutput)
            {
                stringBuilder.Append("\"CPW\":\"").Append(_workingConfig.CPW.Value).Append("\",");
            }

            if (_workingConfig.IsDefault)
            {
                if (port == "19830")
                {
                    stringBuilder.Append("\"").Append(Config.serverConfig.ServerIpAddress).Append("\"}");
                }
                else
                {
                    stringBuilder.Append("\"GS0\":\"").Append(Config.serverConfig.ServerIpAddress).Append(":").Append(Config.serverConfig.ServerPort.ToString()).Append("\"}");
                }
            }
            else if (port == "19830")
            {
                stringBuilder.Append("\"GS0\":\"").Append(Config.serverConfig.ServerIpAddress).Append("::").Append(configName).Append("\"}");
            }
            else
            {
                stringBuilder.Append("\"GS0\":\"").Append(Config.serverConfig.ServerIpAddress).Append(":").Append(Config.serverConfig.ServerPort.ToString()).Append("::").Append(configName).Append("\"}");
            }

            final.Add(stringBuilder.ToString());

            return final;
        }

        /// <summary>
        /// Allows 34 units per character, so 10 characters of data give 340.
        /// </summary>
        public static int GetBarcodeWidth(string data)
        {
            return data.Length * 34;
        }

        /// <summary>
        /// Parses the configuration JSON from GetJsonString, takes its Networks member, and
        /// serializes it back to JSON for GetConfigNetwork. Callers treat an empty result as having
        /// no networks.
        /// </summary>
        public static string GetConfigNetworkString(string _workingConfig)
        {
            dynamic configNetworks = JsonConvert.DeserializeObject(GetJsonString(_workingConfig));
            return GetConfigNetwork(JsonConvert.SerializeObject(configNetworks.Networks));
        }

        /// <summary>
        /// Puts a backslash before each character that IsSpecialChar flags, so "a:b" becomes
        /// "a\:b".
        /// </summary>
        public static string AddEscapeChars(string name)
        {
            StringBuilder withEscapes = new StringBuilder();
            foreach (char c in name.ToCharArray())
            {
                if (IsSpecialChar(c))
                {
                    withEscapes.Append('\\');
                }
                withEscapes.Append(c);
            }
            return withEscapes.ToString();
        }

        /// <summary>
        /// These characters separate keys, values and entries in the payload text.
        /// </summary>
        public static bool IsSpecialChar(char c)
        {
            return c == ':' ||
                   c == ';' ||
                   c == '"' ||
                   c == '{' ||
                   c == '}' ||
                   c == ',';
        }

        /// <summary>
        /// Returns an "FC" entry for the first network whose configuration-network,
        /// include-in-output and forget flags are all set. Otherwise, or when the JSON parses to
        /// null, it returns an empty string.
        /// </summary>
        private static string GetForgetConfigNet(string configNet)
        {
            dynamic networks = JsonConvert.DeserializeObject(configNet);
            string temp = "";
            if (networks != null)
            {
                foreach (var network in networks)
                {
                    string SSID = network.SSID;
                    string IncludeInOutput = network.IncludeInOutput;
                    string IsConfigNet = network.IsConfigurationNetwork;
                    string ForgetConfigNetwork = network.ForgetConfigNetwork;

                    SSID = AddEscapeChars(SSID);

                    // Flags are read as strings and match only "true" or "True", so any other
                    // casing counts as false.
                    if (IsConfigNet == "true" || IsConfigNet == "True")
                    {
                        if (IncludeInOutput == "true" || IncludeInOutput == "True")
                        {
                            if (ForgetConfigNetwork == "true" || ForgetConfigNetwork == "True")
                            {
                                temp = new StringBuilder(
                                    "\"FC\":\"" + SSID + "\"").ToString();
                                // Stops at the first match, so at most one "FC" entry is produced.
                                break;
                            }
                        }
                    }
                }
            }

            return temp;
        }
    }
}
