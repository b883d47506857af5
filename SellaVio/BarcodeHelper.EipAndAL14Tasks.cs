/*
 * Builds quoted barcode fragments of the form "KEY":"T:..." from JSON settings. Each method parses
 * its input into a dynamic Json.NET object and returns an empty string unless IncludeInOutput is
 * "true" or "True". Otherwise it appends semicolon-separated tagged fields. The AL14 fragment
 * takes its server address and port from Config.serverConfig rather than from the JSON.
 */
using Newtonsoft.Json;
using System;
using System.Text;

namespace SellaVio
{
    public static partial class BarcodeHelper
    {
        #region EIP Barcode

        // EIP Barcode Task

        private static string GetEIPTask(string tempEIP)
        {

            StringBuilder strEIP = new StringBuilder("\"EIP\":\"");

            dynamic obj = JsonConvert.DeserializeObject(tempEIP);

            string serverType = obj.Type;

            string output = obj.IncludeInOutput;

            // Any other value, such as "TRUE" or "yes", drops the EIP section entirely.
            if (output != "true" && output != "True")
            {
                return "";
            }

            // Type "0" yields only "EIP":"T:0". Any other type adds the address, mask, gateway and
            // both DNS fields in a fixed order.
            if (serverType == "0")
            {

                strEIP.Append("T:" + serverType + "\"");

            }
            else
            {

                string ipaddress = obj.IpAddress;

                string mask = obj.SubNet;

                string gateway = obj.Gateway;

                string DNS1 = obj.DNS1;

                string DNS2 = obj.DNS2;

                strEIP.Append("T:" + serverType + ";" + "I:" + ipaddress + ";" + "M:" + mask + ";" + "G:" + gateway
                    + ";D1:" + DNS1 + ";D2:" + DNS2 + "\"");

            }

            return strEIP.ToString();

        }

        #endregion

        #region AL14 Barcode

        //AL14 Barcode Task

        private static string GetAL14Task( string tempAL14)
        {

            StringBuilder strAL14 = new StringBuilder("\"AL14\":\"");

            dynamic obj = JsonConvert.DeserializeObject(tempAL14);

            string printServerType = obj.Type;

            // The address and port come from the shared server config, not from the JSON input.
            string ipaddress = Config.serverConfig.ServerIpAddress;

            string port = Config.serverConfig.ServerPort.ToString();

            string printPath = obj.Path;

            string filename = obj.FileName;

            string password = obj.Password;

            string output = obj.IncludeInOutput;

            if (output != "true" && output != "True")
            {
                return "";
            }

            // Only "URL" and "Local" append fields after the "AL14":" prefix.
            if (printServerType == "URL")
            {

                strAL14.Append("T:" + printServerType + ";U:" + printPath + ";N:" + filename + ";P:" + password + "\"");


            }
            else if (printServerType == "Local")
            {

                if (port == "19830")
                {
                    strAL14.Append("T:" + printServerType + ";S:" + ipaddress + "::" + filename + ";P:"
                        + password + "\"");

                }
                else
                {
                    strAL14.Append("T:" + printServerType + ";S:" + ipaddress + ":" + port + "::" + filename + ";P:"
                        + password + "\"");

                }


            }

            return strAL14.ToString();

        }

        #endregion
    }
}
