/*
 * Turns JSON settings text into quoted "KEY":"value" entry strings for app launch lists, a single
 * DA0 app entry and connected devices. Each method deserializes its input into a dynamic Json.NET
 * object, reads named properties and keeps an entry only when IncludeInOutput is exactly "true" or
 * "True". Names pass through AddEscapeChars before joining. The methods share no state and need no
 * call order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Text;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;


namespace ValtaDex
{
    public partial class TCPSocketListener
    {
        public static List<string> GetLCK3Task(string tempLCK3)
        {
            // The input is iterated as a collection, so it is expected to be a JSON array of app
            // objects.
            dynamic parsedData = JsonConvert.DeserializeObject(tempLCK3);
            List<string> LCK3Collection = new List<string>();

            // Converting JSON data to ini format
            foreach (var item in parsedData)
            {
                StringBuilder sbLCK3 = new StringBuilder("\"LCK3\":\"");
                string appName = item.AppName;
                appName = AddEscapeChars(appName);
                string autoLaunch = item.AutoLaunch;
                string includeInOutput = item.IncludeInOutput;

                // Any other spelling, such as "TRUE", or a missing value drops the item.
                if (includeInOutput == "true" || includeInOutput == "True")
                {
                    // For AutoLaunch "True" the entry ends ";L:true\"", since the value is
                    // lowercased rather than mapped to a digit.
                    sbLCK3.Append("N:" + appName + ";L:" + (autoLaunch.ToLower()) + "\"");
                    LCK3Collection.Add(sbLCK3.ToString());
                }
            }
            return LCK3Collection;
        }

        public static string GetDA0Task(string tempDA0)
        {
            dynamic parsedData = JsonConvert.DeserializeObject(tempDA0);
            StringBuilder sbDA0 = new StringBuilder("\"DA0\":\"");
            string appName = parsedData.AppName;
            string enabled = parsedData.Enable;
            string includeInOutput = parsedData.IncludeInOutput;

            // Converting JSON data to ini format
            if (includeInOutput == "true" || includeInOutput == "True")
            {
                // Values other than the four true/false spellings are written unchanged after
                // "A:".
                if (enabled == "true" || enabled == "True")
                {
                    enabled = "1";
                }
                else if (enabled == "false" || enabled == "False")
                {
                    enabled = "0";
                }
                appName = AddEscapeChars(appName);
                sbDA0.Append("N:" + appName + ";A:" + (enabled) + "\"");
                return sbDA0.ToString();
            }
            // An excluded app yields an empty string rather than null.
            return "";
        }

        public static List<string> GetConnectedDevicesTask(string tempConnectedDevices)
        {
            // The input is expected to be a JSON array of device objects.
            dynamic parsedData = JsonConvert.DeserializeObject(tempConnectedDevices);
            List<string> btDevicesCollection = new List<string>();
            // Converting JSON data to ini format
            foreach (var item in parsedData)
            {
                StringBuilder sbBT = new StringBuilder("\"BT\":\"");
                string macAddress = item.MacAddress;
                string devicename = item.DeviceName;
                devicename = AddEscapeChars(devicename);
                string devicePIN = item.DevicePIN;
                string includeInOutput = item.IncludeInOutput;

                if (includeInOutput == "true" || includeInOutput == "True")
                {
                    // A missing PIN arrives as a null string; it is left out like an empty one.
                    if (string.IsNullOrEmpty(devicePIN) || devicePIN == "null")
                    {
                        // With MAC AA:BB and no PIN, the entry reads "BT":"M:AA:BB;N:" followed by
                        // the name and a closing quote.
                        sbBT.Append("M:" + macAddress + ";N:" + devicename + "\"");
                    }
                    else
                    {
                        sbBT.Append("M:" + macAddress + ";N:" + devicename + ";P:" + devicePIN + "\"");
                    }
                    btDevicesCollection.Add(sbBT.ToString());
                }
            }
            return btDevicesCollection;
        }
    }
}
