/*
 * Two private builders each turn a JSON task description into one quoted "key":"value" fragment,
 * keyed AW0 or AVL0. They read its fields dynamically and append semicolon-separated segments.
 * Each returns an empty string unless IncludeInOutput is "true" or "True". When the APK type is
 * Local or 0, both take the server address and port from Config.serverConfig and leave the port
 * out when it is 19830. The fragment has no braces or trailing comma, so the caller has to join it
 * into a larger object.
 */
using System.Text;
using Newtonsoft.Json;

namespace SellaVio
{
    public static partial class BarcodeHelper
    {
        /// <summary>
        /// Handles the ADD_PROV_BARCODE_RESPONSE Task (DPCIdentifier == AW0)
        /// </summary>
        /// <param name="tempAW0">tempAW0</param>
        /// <returns>string</returns>
        private static string GetAW0Task(string tempAW0)
        {
            // The builder starts with the key and an opening quote, and every non-empty return
            // appends the closing quote last.
            StringBuilder sb = new StringBuilder("\"AW0\":\"");
            dynamic parsedData = JsonConvert.DeserializeObject(tempAW0);

            string includeInOutput = parsedData.IncludeInOutput;
            // Any other value, including a missing field, gives an empty string rather than a
            // partial fragment.
            if (includeInOutput == "true" || includeInOutput == "True")
            {
                string apkType = parsedData.ApkType;

                // An ApkType that matches neither Local/0 nor URL/1 appends no FT segment, so the
                // value then starts directly with ";CT:".
                if (apkType == "Local" || apkType == "0")
                {
                    string serverIP = Config.serverConfig.ServerIpAddress;
                    string serverPort = Config.serverConfig.ServerPort.ToString();
                    string apkFileName = parsedData.ApkFileName;

                    if (serverPort == "19830")
                    {
                        sb.Append("FT:" + 0 + ";S:" + serverIP + "::" + apkFileName);
                    }
                    else
                    {
                        sb.Append("FT:" + 0 + ";S:" + serverIP + ":" + serverPort + "::" + apkFileName);
                    }
                }
                else if (apkType == "URL" || apkType == "1")
                {
                    string apkURL = parsedData.ApkURL;

                    sb.Append("FT:" + 1 + ";U:" + apkURL);
                }

                string credentialsType = parsedData.CredentialsType;
                if (credentialsType == "Local" || credentialsType == "0")
                {
                    string concatCreds = parsedData.CredentialsFileName;
                    string serverIP = Config.serverConfig.ServerIpAddress;
                    string serverPort = Config.serverConfig.ServerPort.ToString();

                    if (serverPort == "19830")
                    {
                        // Each credentials branch appends the closing quote itself, ending the
                        // value.
                        sb.Append(";CT:0;S2:" + serverIP + "::" + concatCreds + "\"");
                    }
                    else
                    {
                        sb.Append(";CT:0;S2:" + serverIP + ":" + serverPort + "::" + concatCreds + "\"");
                    }
                }
                else if (credentialsType == "URL" || credentialsType == "1")
                {
                    string concatCreds = parsedData.CredentialsURL;
                    sb.Append(";CT:1;U2:" + concatCreds + "\"");
                }
                else
                {
                    // An unrecognised CredentialsType adds no credentials, only the closing quote.
                    sb.Append("\"");
                }

                return sb.ToString();
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Handles the ADD_PROV_BARCODE_RESPONSE Task (DPCIdentifier == AVL0)
        /// </summary>
        /// <param name="tempAVL0">tempAVL0</param>
        /// <returns>string</returns>
        private static string GetAVL0Task(string tempAVL0)
        {
            // Works like the AW0 builder, but after the APK segment it writes an owner flag,
            // enrolment ID, password and server instead of credentials.
            StringBuilder sb = new StringBuilder("\"AVL0\":\"");
            dynamic parsedData = JsonConvert.DeserializeObject(tempAVL0);

            string includeInOutput = parsedData.IncludeInOutput;
            if (includeInOutput == "true" || includeInOutput == "True")
            {
                string apkType = parsedData.ApkType;
                string deviceOwner = parsedData.DeviceOwner;
                string enrollID = parsedData.EnrollId;
                string password = parsedData.Password;
                // This server value comes from the JSON, not from Config.serverConfig, and is
                // written after SV:.
                string serverIP = parsedData.Server;

                if (apkType == "Local" || apkType == "0")
                {
                    string serverIpAddress = Config.serverConfig.ServerIpAddress;
                    string serverPort = Config.serverConfig.ServerPort.ToString();
                    string apkFileName = parsedData.ApkFileName;

                    if (serverPort == "19830")
                    {
                        sb.Append("FT:" + 0 + ";S:" + serverIpAddress + "::" + apkFileName);
                    }
                    else
                    {
                        sb.Append("FT:" + 0 + ";S:" + serverIpAddress + ":" + serverPort + "::" + apkFileName);
                    }
                }
                else if (apkType == "URL" || apkType == "1")
                {
                    string apkURL = parsedData.ApkURL;
                    sb.Append("FT:" + 1 + ";U:" + apkURL);
                }

                // Only "true" or "True" give O:1; any other value, including a missing field,
                // gives O:0.
                if (deviceOwner == "true" || deviceOwner == "True")
                {
                    sb.Append(";O:" + 1);
                }
                else
                {
                    sb.Append(";O:" + 0);
                }

                // String concatenation turns a null field into empty text, so a missing EnrollId
                // gives ";ID:;P:" and the remaining segments.
                sb.Append(";ID:" + enrollID + ";P:" + password + ";SV:" + serverIP + "\"");

                return sb.ToString();
            }
            else
            {
                return "";
            }
        }
    }
}
