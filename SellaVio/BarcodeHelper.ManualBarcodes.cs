/*
 * Builds barcode payload strings: a default one that wraps the network settings and the server
 * address in a "/%@%/{...}" object, and per-configuration content read from a named JSON file.
 * Both per-configuration methods get their text from GetJsonString, which looks for "<name>.json"
 * in Config.namedConfigDir, and they fall back to an empty list or empty string when that text is
 * null or empty.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using static SellaVio.DataObjects;
namespace SellaVio
{
    public static partial class BarcodeHelper
    {
        /// <summary>
        /// For example, with network string N, server address A and port 8080, the result is
        /// /%@%/{N,"GS0":"A:8080"}; with port 19830 and an empty N it is /%@%/{"GS0":"A"}.
        /// </summary>
        public static string GetDefaultBarcodeString()
        {
            string netBarCode = GetConfigNetworkString("Default");
            string tempPortString = Config.serverConfig.ServerPort.ToString();
            StringBuilder barcodeString = new StringBuilder("/%@%/{");

            //add network barcode string if not empty
            if (netBarCode != "")
            {
                // The comma separates the network entries from the GS0 key, and leaving it out
                // when the network string is empty keeps the object from starting with a comma.
                barcodeString.Append(netBarCode)
                              .Append(",");
            }

            //omit the port when the default port is used
            if (tempPortString == "19830")
            {
                barcodeString.Append("\"GS0\":\"").Append(Config.serverConfig.ServerIpAddress).Append("\"}");
            }
            else
            {
                barcodeString.Append("\"GS0\":\"").Append(Config.serverConfig.ServerIpAddress).Append(":").Append(Config.serverConfig.ServerPort.ToString()).Append("\"}");
            }
            return barcodeString.ToString();
        }

        public static List<string> GetOneDimManualBarcodesList(NamedConfiguration _workingConfig)
        {
            List<string> barcodeList = new List<string>();
            string rawJson = GetJsonString(_workingConfig.ConfigurationName);
            // Parsing is skipped when no matching file exists or it is empty, so the caller gets
            // an empty list instead.
            if (!string.IsNullOrEmpty(rawJson))
            {
                barcodeList = ConfigureOneDimBarcodeList(rawJson);
            }
            return barcodeList;
        }

        public static string GetTwoDimManualBarcodeString(NamedConfiguration _workingConfig)
        {
            string barcodeString = "";
            string rawJson = GetJsonString(_workingConfig.ConfigurationName);
            if (!string.IsNullOrEmpty(rawJson))
            {
                barcodeString = ConfigureJsonData(rawJson);
            }
            return barcodeString;
        }

        public static string GetJsonString(string configName)
        {
            string jsonString = null;

            // Returns null when the directory is missing, it holds no files, or no file name
            // matches; the first match ends the search.
            if (Directory.Exists(Config.namedConfigDir))
            {
                string fileName = new StringBuilder().Append(configName).Append(".json").ToString();

                string[] filenames = Directory.GetFiles(Config.namedConfigDir);
                if (filenames != null && filenames.Length > 0)
                {
                    for (int i = 0; i < filenames.Length; i++)
                    {
                        // The whole file name must match, so "XDefault.json" is not "Default".
                        if (Path.GetFileName(filenames[i]) == fileName)
                        {
                            jsonString = System.IO.File.ReadAllText(filenames[i]);
                            break;
                        }
                    }
                }
            }
            return jsonString;
        }
    }
}
