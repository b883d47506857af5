/*
 * Turns a JSON list of download entries into quoted command strings of the form
 * "TYPE":"source;P:path". Entries are kept only when IncludeInOutput reads as true, and entries
 * with any type other than the six handled are dropped. Types ending in 0 use the entry's URL as
 * the source, while types ending in 1 build it from the configured server address and the entry's
 * FileName. APK entries are moved to the front of the list and all others keep their input order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using Newtonsoft.Json;

namespace SellaVio
{
    public static partial class BarcodeHelper
    {
        /// <summary>
        /// Expects tempDownloads to be a JSON array of objects with Type, FileName, Path, URL and
        /// IncludeInOutput; a missing property reads as null and never matches a type.
        /// </summary>
        public static List<string> GetDownloadsTask(string tempDownloads)
        {
            dynamic obj = JsonConvert.DeserializeObject(tempDownloads);

            List<string> downloadQueue = new List<string>();

            foreach (var item in obj)
            {
                string serverIpAddress = Config.serverConfig.ServerIpAddress;
                string serverPort = Config.serverConfig.ServerPort.ToString();
                string type = item.Type;
                string fileName = item.FileName;
                string path = item.Path;
                string url = item.URL;
                // A JSON boolean true converts to the string "True" while a JSON string stays as
                // written, which is why both spellings are accepted; "TRUE", false or a missing
                // value drops the entry.
                string output = item.IncludeInOutput;

                if (output == "true" || output == "True")
                {
                    if (type == "DF0")
                    {
                        StringBuilder cmd = new StringBuilder("\"DF0\":\"");
                        cmd.Append(url);

                        // A JSON null read through dynamic and cast to string is a real null;
                        // it is left out like the literal text "null" and an empty path.
                        if (!string.IsNullOrEmpty(path) && path != "null")
                        {
                            cmd.Append(";P:" + path);
                        }

                        cmd.Append("\"");
                        downloadQueue.Add(cmd.ToString());
                    }
                    else if (type == "APK0")
                    {
                        StringBuilder cmd = new StringBuilder("\"APK0\":\"");
                        cmd.Append(url);

                        if (!string.IsNullOrEmpty(path) && path != "null")
                        {
                            cmd.Append(";P:" + path);
                        }

                        cmd.Append("\"");

                        // Each APK0 entry is inserted at index 0, so APK entries come before every
                        // other command and among themselves end up in reverse input order.
                        if (downloadQueue.Count != 0)
                        {
                            downloadQueue.Insert(0, cmd.ToString());
                        }
                        else
                        {
                            downloadQueue.Add(cmd.ToString());
                        }
                    }
                    else if (type == "AC0")
                    {
                        StringBuilder cmd = new StringBuilder("\"AC0\":\"");
                        cmd.Append(url);

                        if (!string.IsNullOrEmpty(path) && path != "null")
                        {
                            cmd.Append(";P:" + path);
                        }

                        cmd.Append("\"");
                        downloadQueue.Add(cmd.ToString());
                    }
                    else if (type == "DF1")
                    {
                        StringBuilder cmd = new StringBuilder("\"DF1\":\"");

                        // Port 19830 is left out of the address, so server srv and file x.bin give
                        // srv::x.bin, while port 8080 gives srv:8080::x.bin.
                        if(serverPort == "19830")
                        {
                            cmd.Append(serverIpAddress + "::" + fileName);
                        }
                        else
                        {
                            cmd.Append(serverIpAddress + ":" + serverPort + "::" + fileName);
                        }

                        if (!string.IsNullOrEmpty(path) && path != "null")
                        {
                            cmd.Append(";P:" + path);
                        }

                        cmd.Append("\"");
                        downloadQueue.Add(cmd.ToString());
                    }
                    else if (type == "APK1")
                    {
                        StringBuilder cmd = new StringBuilder("\"APK1\":\"");

                        // Same address rule as DF1.
                        if (serverPort == "19830")
                        {
                            cmd.Append(serverIpAddress + "::" + fileName);
                        }
                        else
                        {
                            cmd.Append(serverIpAddress + ":" + serverPort + "::" + fileName);
                        }

                        if (!string.IsNullOrEmpty(path) && path != "null")
                        {
                            cmd.Append(";P:" + path);
                        }

                        cmd.Append("\"");

                        // APK1 entries share the front of the list with APK0 entries, so whichever
                        // APK entry appears last in the input ends up first.
                        if (downloadQueue.Count != 0)
                        {
                            downloadQueue.Insert(0, cmd.ToString());
                        }
                        else
                        {
                            downloadQueue.Add(cmd.ToString());
                        }
                    }
                    else if (type == "AC1")
                    {
                        // AC1 uses the server address like DF1 and is appended at the end rather
                        // than moved forward.
                        StringBuilder cmd = new StringBuilder("\"AC1\":\"");

                        if (serverPort == "19830")
                        {
                            cmd.Append(serverIpAddress + "::" + fileName);
                        }
                        else
                        {
                            cmd.Append(serverIpAddress + ":" + serverPort + "::" + fileName);
                        }


                        if (!string.IsNullOrEmpty(path) && path != "null")
                        {
                            cmd.Append(";P:" + path);
                        }

                        cmd.Append("\"");
                        downloadQueue.Add(cmd.ToString());
                    }
                }
            }

            // Returns an empty list when no entry qualifies.
            return downloadQueue;
        }
    }
}
