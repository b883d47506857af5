/*
 * Turns JSON settings into quoted key-value fragments for a barcode payload. Each method
 * deserializes its input dynamically, skips entries whose IncludeInOutput is not "true" or "True",
 * and builds a string of the form "KEY":"fields" with semicolon-separated letter codes. Device
 * names, shortcut names and URLs pass through AddEscapeChars before being embedded. The AL10
 * method returns one fragment or an empty string, while the device and shortcut methods return a
 * list with one fragment per included array element.
 */
using System.Text;
using Newtonsoft.Json;
using System.Collections.Generic;
using System;

namespace SellaVio
{
    public static partial class BarcodeHelper
    {
        /// <summary>
        /// Reads a single JSON object and encodes four flags as 1 or 0 in fixed order. For example,
        /// History true, Cookies false, Cached true and FormData false give
        /// "AL10":"H:1;K:0;C:1;F:0". Any flag value other than "true" in some casing encodes as 0.
        /// </summary>
        private static string GetAL10Task(string tempAL10)
        {
            // Parse JSON and extract key-value pairs

            dynamic data = JsonConvert.DeserializeObject(tempAL10);

            StringBuilder rd_AL10 = new StringBuilder("\"AL10\":\"");

            string History = Convert.ToString(data.History);
            string Cookies = Convert.ToString(data.Cookies);
            string Cached = Convert.ToString(data.Cached);
            string FormData = Convert.ToString(data.FormData);
            string IncludeInOutput = Convert.ToString(data.IncludeInOutput);

            // This check accepts only the two exact spellings, while the flag checks below
            // lowercase first and so accept any casing. Anything else returns "" so no AL10
            // fragment is emitted.
            if (IncludeInOutput == "true" || IncludeInOutput == "True")
            {
                if (History.ToLower().Equals("true"))
                {
                    rd_AL10.Append("H:1");
                }
                else
                {
                    rd_AL10.Append("H:0");
                }

                if (Cookies.ToLower().Equals("true"))
                {
                    rd_AL10.Append(";K:1");
                }
                else
                {
                    rd_AL10.Append(";K:0");
                }

                if (Cached.ToLower().Equals("true"))
                {
                    rd_AL10.Append(";C:1");
                }
                else
                {
                    rd_AL10.Append(";C:0");
                }

                if (FormData.ToLower().Equals("true"))
                {
                    rd_AL10.Append(";F:1");
                }
                else
                {
                    rd_AL10.Append(";F:0");
                }

                rd_AL10.Append("\"");
                return rd_AL10.ToString();
            }

            return "";

        }

        /// <summary>
        /// Expects a JSON array. Each included element becomes "BT":"M:mac;N:name", with ";P:pin"
        /// added only when the PIN is neither empty nor the text "null".
        /// </summary>
        public static List<string> GetConnectedDevicesTask(string tempConnectedDevices)
        {
            // Parse JSON and extract key-value pairs

            dynamic data = JsonConvert.DeserializeObject(tempConnectedDevices);

            var ConnectedDevicesList = new List<string>();


            foreach (var item in data)
            {
                StringBuilder rd_BT = new StringBuilder("\"BT\":\"");

                  string MacAddress = Convert.ToString(item.MacAddress);

                   string DeviceName = Convert.ToString(item.DeviceName);

                      DeviceName = AddEscapeChars(DeviceName);

                    string DevicePIN = Convert.ToString(item.DevicePIN);

                string IncludeInOutput = Convert.ToString(item.IncludeInOutput);

                if (IncludeInOutput == "true" || IncludeInOutput == "True")
                { 
                    if (DevicePIN == "" || DevicePIN == "null") {
                        rd_BT.Append("M:" + MacAddress + ";N:" + DeviceName + "\"");
                    } else {
                        rd_BT.Append("M:" + MacAddress + ";N:" + DeviceName + ";P:" + DevicePIN + "\"");
                    }
                    
                    ConnectedDevicesList.Add(rd_BT.ToString());
                }
            }

            return ConnectedDevicesList;
        }

        /// <summary>
        /// Expects a JSON array of objects with Name and URL. Each included element becomes
        /// "AL4":"N:name;U:url", and excluded elements add nothing to the list.
        /// </summary>
        private static List<string> GetAppLyncShortcuts(string tempShortcuts)
        {
            // Parse JSON and extract key-value pairs

            dynamic data = JsonConvert.DeserializeObject(tempShortcuts);

            var AppLyncShortcutList = new List<string>();


            foreach (var item in data)
            {
                StringBuilder rd_BT = new StringBuilder("\"AL4\":\"");

                  String Name = Convert.ToString(item.Name);
                  String URL = Convert.ToString(item.URL);

                Name = AddEscapeChars(Name);
                URL = AddEscapeChars(URL);

                String IncludeInOutput = Convert.ToString(item.IncludeInOutput);

                if (IncludeInOutput == "true" || IncludeInOutput == "True")
                {
                    rd_BT.Append("N:" + Name + ";U:" + URL + "\"");
                    AppLyncShortcutList.Add(rd_BT.ToString());
                }

            }

            return AppLyncShortcutList;
        
        }
    }

}
