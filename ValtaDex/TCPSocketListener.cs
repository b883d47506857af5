/*
 * Serves one accepted client connection on its own thread. StartSocketListener launches
 * SocketListenerThreadStart, which loads the certificate at the given path and uses the result to
 * pick a mode. Without a certificate it echoes each received chunk back. With one it reads a
 * single request of the form "TYPE":"value", answers it from the configuration or file
 * directories, and ends the connection. Configuration lookups go through GetDefaultJsonString and
 * GetJsonString, and the _stopClient and _markedForDeletion flags end the loop, while a timer runs
 * CheckClientCommInterval every 15 seconds.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using Newtonsoft.Json;

namespace ValtaDex
{
    public partial class TCPSocketListener
    {
        /// <summary>
        /// Accepted socket for this client; echo mode reads and writes it directly, request mode
        /// goes through a NetworkStream wrapped around it.
        /// </summary>
        private Socket _clientSocket;
        /// <summary>
        /// Path handed to X509Certificate.CreateFromCertFile; if loading fails, the listener falls
        /// back to echo mode.
        /// </summary>
        private string _certPath;
        private StringBuilder _oneLineBuf = new StringBuilder();
        /// <summary>
        /// Loop condition of the listener thread; set to true after each answered request, on a
        /// zero-byte receive and on any exception.
        /// </summary>
        private bool _stopClient;
        private Thread _clientListenerThread;
        /// <summary>
        /// Raised alongside _stopClient wherever this file ends a connection, marking this listener
        /// as finished.
        /// </summary>
        private bool _markedForDeletion;
        private STATE _processState;
        private long _totalClientDataSize;
        private StreamWriter _cfgFile;
        private DateTime _lastReceiveDateTime;
        private DateTime _currentReceiveDateTime;

        public TCPSocketListener(Socket clientSocket, string certificatePath)
        {
            _clientSocket = clientSocket;
            _certPath = certificatePath;
        }

        /// <summary>
        /// Runs StopSocketListener when the garbage collector finalizes this object.
        /// </summary>
        ~TCPSocketListener()
        {
            StopSocketListener();
        }

        /// <summary>
        /// Does nothing when no socket was supplied; otherwise starts a new thread for
        /// SocketListenerThreadStart and returns at once, and a failure to create or start the
        /// thread is logged rather than thrown.
        /// </summary>
        public void StartSocketListener()
        {
            if (_clientSocket != null)
            {
                try
                {
                    _clientListenerThread = new Thread(SocketListenerThreadStart);
                    _clientListenerThread.Start();
                }
                catch (Exception ex)
                {
                    Program.LogException(ex);
                }
            }
        }

        private void SocketListenerThreadStart()
        {
            int bytesReceived = 0;
            // Receive buffer of 1024 bytes; in request mode, a read that fills it completely is
            // taken as a sign that more data may follow.
            byte[] originalBuffer = new byte[1024];
            X509Certificate cert;

            try
            {
                // The certificate's presence, not its contents, decides the mode below: a missing
                // or unreadable file leaves cert null and the loop runs as an echo server.
                cert = X509Certificate.CreateFromCertFile(_certPath);
            }
            catch (Exception ex)
            {
                cert = null;
                Program.LogException(ex);
            }

            // This timer routine is used to periodically verify that the client is still communicating.
            Timer pingTimer = new Timer(CheckClientCommInterval, null, 15000, 15000);

            while (!_stopClient)
            {
                try
                {
                    // Echo mode: each chunk received is sent straight back as ASCII, with no
                    // request parsing.
                    if (cert == null)
                    {
                        // Read data from the client socket.
                        bytesReceived = _clientSocket.Receive(originalBuffer);
                        // Nothing received means the client closed the connection.
                        if (bytesReceived == 0)
                        {
                            _stopClient = true;
                            _markedForDeletion = true;
                        }
                        // After the peer closes, bytesReceived is 0, so the string is empty and
                        // nothing is echoed; the loop then exits because _stopClient is set.
                        string clientMsg = Encoding.ASCII.GetString(originalBuffer, 0, bytesReceived);
                        if (!string.IsNullOrEmpty(clientMsg))
                        {
                            _clientSocket.Send(Encoding.ASCII.GetBytes(clientMsg));
                        }
                    }
                    else
                    {
                        List<byte> cmdBytesList = null;
                        // A new stream wraps the socket on each pass; built this way it does not
                        // own the socket, so disposing it at the end of the block leaves the
                        // connection open.
                        using (NetworkStream stream = new NetworkStream(_clientSocket))
                        {
                            int bytesRead = 0;

                            // A request sent right after connecting is given up to a second to
                            // arrive; with none, the default configuration is sent.
                            if (_clientSocket.Poll(1000000, SelectMode.SelectRead) && stream.DataAvailable)
                            {
                                // Keeps reading while each read fills the whole buffer; for
                                // example 2500 bytes already waiting are read as 1024, 1024 and
                                // 452, and the short last read ends the loop.
                                do
                                {
                                    bytesRead = stream.Read(originalBuffer, 0, originalBuffer.Length);

                                    if (bytesRead > 0)
                                    {
                                        if (cmdBytesList == null)
                                        {
                                            cmdBytesList = new List<byte>();
                                        }

                                        for (int i = 0; i < bytesRead; i++)
                                        {
                                            cmdBytesList.Add(originalBuffer[i]);
                                        }
                                    }
                                } while (bytesRead != 0 && bytesRead >= originalBuffer.Length);
                            }

                            // No request within the poll window, or nothing read, is treated as a
                            // request for the default configuration, built in the same wire format
                            // the parser below expects.
                            if (cmdBytesList == null || cmdBytesList.Count == 0)
                            {
                                cmdBytesList = new List<byte>();
                                string defaultCfgName = "[Default]";
                                cmdBytesList.AddRange(Encoding.ASCII.GetBytes(new StringBuilder().Append("\"GS0\":\"").Append(defaultCfgName).Append("\"").ToString()));
                            }

                            // Parsing trace for "GS0":"[Default]": the second quote is at index 4,
                            // so cmdType is GS0; the separator also starts at index 4, so the
                            // value starts at 7, and stripping the trailing quote leaves
                            // [Default].
                            string clientCommand = Encoding.ASCII.GetString(cmdBytesList.ToArray());
                            int cmdTypeEnd = clientCommand.IndexOf("\"", 1);
                            string cmdType = cmdTypeEnd > 0 ? clientCommand.Substring(1, cmdTypeEnd - 1) : string.Empty;
                            // If the separator is missing, IndexOf returns -1 and the value starts
                            // at index 2; Math.Min keeps the start within the string for very
                            // short input.
                            int cmdStart = Math.Min(clientCommand.IndexOf("\":\"") + 3, clientCommand.Length);
                            int cmdLength = clientCommand.Length - cmdStart;
                            string desiredCommand = clientCommand.Substring(cmdStart, cmdLength);
                            if (desiredCommand.StartsWith("\""))
                            {
                                desiredCommand = desiredCommand.Substring(1, desiredCommand.Length - 1);
                            }
                            if (desiredCommand.EndsWith("\""))
                            {
                                desiredCommand = desiredCommand.Substring(0, desiredCommand.Length - 1);
                            }

                            // Unrecognised types fall to default without setting _stopClient, so
                            // the loop runs again; if no new data arrives within the one-second
                            // poll, that next pass sends the default configuration and ends the
                            // connection.
                            switch (cmdType)
                            {
                                case "GS0":
                                    {
                                        // get json config block.
                                        // format - "GS0":"[Default]"
                                        // format - "GS0":"prefix::configName"
                                        // the config name is the part after the ::, when present.
                                        string requestedCfgName = null;
                                        // With "::" present, only the segment right after the
                                        // first "::" is used: "site::Main" gives Main, and
                                        // "a::b::c" gives b.
                                        if (desiredCommand.IndexOf("::") != -1)
                                        {
                                            requestedCfgName = desiredCommand.Split(new string[] { "::" }, StringSplitOptions.None)[1];
                                        }
                                        else
                                        {
                                            requestedCfgName = desiredCommand;
                                        }

                                        string requestedCfgValue = "";
                                        // An exact, case-sensitive match on the literal [Default]
                                        // selects the configuration flagged as default instead of
                                        // a lookup by file name.
                                        if (requestedCfgName == "[Default]")
                                        {
                                            requestedCfgValue = GetDefaultJsonString();
                                        }
                                        else
                                        {
                                            requestedCfgValue = GetJsonString(requestedCfgName);
                                        }

                                        // Both helpers return null when nothing matches, which
                                        // IsNullOrEmpty turns into the ER0 error reply; a found
                                        // configuration is sent as UTF-8, the error as ASCII.
                                        if (!string.IsNullOrEmpty(requestedCfgValue))
                                        {
                                            byte[] configToSend = Encoding.UTF8.GetBytes(requestedCfgValue);
                                            stream.Write(configToSend, 0, configToSend.Length);
                                        }
                                        else
                                        {
                                            byte[] configToSend = Encoding.ASCII.GetBytes("{\"ER0\":\"No matching configuration name was found.\"}");
                                            stream.Write(configToSend, 0, configToSend.Length);
                                        }

                                        // One request per connection: after replying, the loop is
                                        // ended and the listener marked for deletion.
                                        _stopClient = true;
                                        _markedForDeletion = true;
                                    }
                                    break;
                                case "APK1":
                                case "AC1":
                                case "DF1":
                                    {
                                        // format - "AC1":"AppName"
                                        // format - "AC1":"BinFileName.json;P:platform"
                                        string requestedFileName = null;
                                        // The ;P: suffix and everything after it are dropped, so
                                        // "Bin.json;P:android" looks up Bin.json; the same file
                                        // lookup serves all three command types.
                                        if (desiredCommand.IndexOf(";P:") != -1)
                                        {
                                            requestedFileName = desiredCommand.Split(new string[] { ";P:" }, StringSplitOptions.None)[0];
                                        }
                                        else
                                        {
                                            requestedFileName = desiredCommand;
                                        }

                                        byte[] binToSend = new byte[0];
                                        // Names are compared exactly against Path.GetFileName of
                                        // each entry, and the first match is read whole into
                                        // memory.
                                        if (Directory.Exists(Program.filesDir))
                                        {
                                            string[] allFiles = Directory.GetFiles(Program.filesDir);
                                            if (allFiles != null && allFiles.Length > 0)
                                            {
                                                for (int m = 0; m < allFiles.Length; m++)
                                                {
                                                    if (Path.GetFileName(allFiles[m]) == requestedFileName)
                                                    {
                                                        binToSend = File.ReadAllBytes(allFiles[m]);
                                                        break;
                                                    }
                                                }
                                            }
                                        }

                                        // An empty file reads as zero bytes and is therefore
                                        // answered with the same error as a missing one.
                                        if (binToSend.Length == 0)
                                        {
                                            binToSend = Encoding.ASCII.GetBytes("{\"ER0\":\"No matching file name was found.\"}\n");
                                        }
                                        stream.Write(binToSend, 0, binToSend.Length);
                                        stream.Flush();
                                        _stopClient = true;
                                        _markedForDeletion = true;
                                    }
                                    break;
                                // Same directory lookup as above, but the whole value is the file
                                // name, with no ;P: suffix removed.
                                case "AL14":
                                    {
                                        // format - "AL14":"AppName.apk"
                                        string requestedFileName = desiredCommand;

                                        byte[] binToSend = new byte[0];
                                        if (Directory.Exists(Program.filesDir))
                                        {
                                            string[] allFiles = Directory.GetFiles(Program.filesDir);
                                            if (allFiles != null && allFiles.Length > 0)
                                            {
                                                for (int m = 0; m < allFiles.Length; m++)
                                                {
                                                    if (Path.GetFileName(allFiles[m]) == requestedFileName)
                                                    {
                                                        binToSend = File.ReadAllBytes(allFiles[m]);
                                                        break;
                                                    }
                                                }
                                            }
                                        }

                                        if (binToSend.Length == 0)
                                        {
                                            binToSend = Encoding.ASCII.GetBytes("{\"ER0\":\"No matching file name was found.\"}\n");
                                        }
                                        stream.Write(binToSend, 0, binToSend.Length);
                                        stream.Flush();
                                        _stopClient = true;
                                        _markedForDeletion = true;
                                    }
                                    break;
                                default:
                                    break;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any failure during a pass ends the connection; the exception's full text,
                    // stack trace included, is wrapped in a new exception for logging.
                    _stopClient = true;
                    _markedForDeletion = true;
                    Program.LogException(new Exception(ex.ToString()));
                }
            }
            // Timeout.Infinite for both due time and period stops further CheckClientCommInterval
            // callbacks once the loop has ended.
            pingTimer.Change(-1, -1);
            pingTimer = null;
        }

        /// <summary>
        /// Scans namedConfigDir in the order Directory.GetFiles returns and gives back the full
        /// text of the first file containing "IsDefault":true with no space after the colon, or
        /// null if the directory is missing or nothing matches. Each file is read as text until a
        /// match is found.
        /// </summary>
        private string GetDefaultJsonString()
        {
            string requestedCfgValue = null;
            if (Directory.Exists(Program.namedConfigDir))
            {
                string[] allFiles = Directory.GetFiles(Program.namedConfigDir);
                if (allFiles != null && allFiles.Length > 0)
                {
                    for (int m = 0; m < allFiles.Length; m++)
                    {
                        string jsonStr = File.ReadAllText(allFiles[m]);
                        if (jsonStr.Contains("\"IsDefault\":true"))
                        {
                            requestedCfgValue = jsonStr;
                            break;
                        }
                    }
                }
            }

            return requestedCfgValue;
        }

        /// <summary>
        /// Looks for a file named exactly configName plus .json in namedConfigDir and returns its
        /// text, or null; a configName of Main matches Main.json. It is static, so it needs no
        /// listener instance.
        /// </summary>
        public static string GetJsonString(string configName)
        {
            string requestedCfgValue = null;
            if (Directory.Exists(Program.namedConfigDir))
            {
                string[] allFiles = Directory.GetFiles(Program.namedConfigDir);
                string requestedCfgFileName = new StringBuilder().Append(configName).Append(".json").ToString();
                if (allFiles != null && allFiles.Length > 0)
                {
                    for (int m = 0; m < allFiles.Length; m++)
                    {
                        if (Path.GetFileName(allFiles[m]) == requestedCfgFileName)
                        {
                            requestedCfgValue = File.ReadAllText(allFiles[m]);
                            break;
                        }
                    }
                }
            }

            return requestedCfgValue;
        }
    }
}
