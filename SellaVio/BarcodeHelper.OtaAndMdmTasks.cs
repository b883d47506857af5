/*
 * Turns JSON task settings into quoted "OTA" and "MDM0" fragments made of semicolon-separated
 * codes. Each method parses its JSON into a dynamic object and returns an empty string unless
 * IncludeInOutput is "true" or "True". Otherwise it appends codes to a prefix that opens a quoted
 * value. Local file sources embed the server address and port from Config.serverConfig, and the
 * port is left out when it is 19830.
 */
using System.Linq;
using Newtonsoft.Json;

namespace SellaVio
{
    public static partial class BarcodeHelper
    {
        private static string GetOTATask(string tempOTA)
        {
            var othersb = new System.Text.StringBuilder("\"OTA\":\"");

            dynamic tempOTAJosnArr = JsonConvert.DeserializeObject(tempOTA);

            string ServerIpAddress = Config.serverConfig.ServerIpAddress;
            string ServerPort = Config.serverConfig.ServerPort.ToString();
            string type = tempOTAJosnArr.Type;
            string filetype = tempOTAJosnArr.FileType;
            string Apkname = tempOTAJosnArr.FileName;
            string Apkurl = tempOTAJosnArr.URL;
            string IncludeInOutput = tempOTAJosnArr.IncludeInOutput;
            // Only these two exact spellings count; "TRUE", "1" or a missing field all make the
            // method return an empty string.
            if (IncludeInOutput == "true" || IncludeInOutput == "True")
            {
                // Types 0 and 1 carry only the type code, giving for example "OTA":"T:1".
                if (type == "0")
                {
                    othersb.Append("T:" + type + "\"");
                }
                else if (type == "1")
                {
                    othersb.Append("T:" + type + "\"");
                }
                else if (type == "2")
                {
                    if (filetype == "URL")
                    {
                        othersb.Append("T:" + type + ";FT:" + filetype + ";U:" + Apkurl + "\"");

                    }
                    else if (filetype == "Local")
                    {
                        // Port 19830 is omitted, leaving a double colon before the file name:
                        // "S:host::app.apk". Any other port is written out, as in
                        // "S:host:8080::app.apk".
                        if (ServerPort == "19830")
                        {
                            othersb.Append("T:" + type + ";FT:" + filetype + ";S:" + ServerIpAddress + "::" + Apkname + "\"");

                        }
                        else
                        {
                            othersb.Append("T:" + type + ";FT:" + filetype + ";S:" + ServerIpAddress + ":" + ServerPort + "::" + Apkname + "\"");

                        }
                    }
                }

                return othersb.ToString();
            }
            return "";
        }

        private static string GetMDM0Task(string tempMDM0)
        {
            var MDM0sb = new System.Text.StringBuilder("\"MDM0\":\"");

            dynamic tempMDM0JsonArr = JsonConvert.DeserializeObject(tempMDM0);

            string IncludeInOutput = tempMDM0JsonArr.IncludeInOutput;
            if (IncludeInOutput == "true" || IncludeInOutput == "True")
            {
                string apkType = tempMDM0JsonArr.ApkType;
                string deviceAdmin = tempMDM0JsonArr.DeviceAdmin;
                string deviceOwner = tempMDM0JsonArr.DeviceOwner;
                // ApkType is accepted either as a label or as its numeric code, and the FT code
                // written is always the numeric form.
                if (apkType == "Local" || apkType == "0")
                {
                    string serverip = Config.serverConfig.ServerIpAddress;
                    string serverport = Config.serverConfig.ServerPort.ToString();
                    string apkName = tempMDM0JsonArr.ApkFileName;
                    if (serverport == "19830")
                    {
                        MDM0sb.Append("FT:0;S:" + serverip + "::" + apkName);
                    }
                    else
                    {
                        MDM0sb.Append("FT:0;S:" + serverip + ":" + serverport + "::" + apkName);
                    }
                }
                else if (apkType == "URL" || apkType == "1")
                {
                    string apkURL = tempMDM0JsonArr.ApkURL;
                    MDM0sb.Append("FT:1;U:" + apkURL);

                }
                else if (apkType == "App Name" || apkType == "2")
                {
                    string appName = tempMDM0JsonArr.AppName;
                    MDM0sb.Append("FT:2;N:" + appName);
                }

                // The device admin and device owner flags are appended whichever ApkType branch
                // matched. If none matched, the value starts with ";A:".
                if (deviceAdmin == "true" || deviceAdmin == "True")
                {
                    MDM0sb.Append(";A:1");
                }
                else
                {
                    MDM0sb.Append(";A:0");
                }
                // Only this append closes the quoted value, so it must stay the last step before
                // ToString.
                if (deviceOwner == "true" || deviceOwner == "True")
                {
                    MDM0sb.Append(";O:1\"");
                }
                else
                {
                    MDM0sb.Append(";O:0\"");
                }
                return MDM0sb.ToString();
            }
            return "";
        }

    }

}
