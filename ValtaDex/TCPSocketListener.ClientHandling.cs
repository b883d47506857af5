using System;
using System.IO;
using System.Net.Sockets;
using System.Text;

using Newtonsoft.Json.Linq;

namespace ValtaDex
{
    /// <summary>
    /// Class encompassing data and functions for the TCP Endpoint which serves 
    /// the QuariDor configuration data.
    /// </summary>
    public partial class TCPSocketListener
    {
        public static string DEFAULT_FILE_STORE_LOC = "C:\\TCP\\";

        /// <summary>
        /// Escapes special characters in Json data necessary to generate a valid Json document.
        /// </summary>
        /// <param name="name">The string to be made Json-friendly</param>
        /// <returns>The Json-friendly string</returns>
        public static string AddEscapeChars(string name)
        {
            StringBuilder normEscStr = new StringBuilder();

            foreach (char normChr in name)
            {
                // A backslash is placed before each special character, so "a:b" becomes "a\:b".
                if (IsSpecialChar(normChr))
                    normEscStr.Append("\\");
                normEscStr.Append(normChr);
            }
            return normEscStr.ToString();
        }


        /// <summary>
        /// Is this a special character?
        /// </summary>
        /// <param name="c">The character to be determined</param>
        /// <returns>true if a special character; false otherwise</returns>
        public static bool IsSpecialChar(char c)
        {
            return c == ':' || c == ';' || c == '"' || c == '{' || c == '}' || c == ',';
        }


        /// <summary>
        /// Determines whether the given path resolves to a location inside the file store folder.
        /// </summary>
        /// <param name="path">The path to be checked</param>
        /// <returns>true if the path lies within the file store folder; false otherwise</returns>
        private static bool IsWithinFileStore(string path)
        {
            // An empty store location falls back to the current working directory.
            string baseDir = Path.GetFullPath(string.IsNullOrEmpty(DEFAULT_FILE_STORE_LOC) ? "." : DEFAULT_FILE_STORE_LOC);
            // A trailing separator stops a sibling folder such as "C:\TCP2\" from passing the
            // prefix test.
            if (!baseDir.EndsWith(Path.DirectorySeparatorChar.ToString()) &&
                !baseDir.EndsWith(Path.AltDirectorySeparatorChar.ToString()))
            {
                baseDir += Path.DirectorySeparatorChar;
            }
            string fullPath = Path.GetFullPath(path);
            // The strict length check rejects the store folder itself. Only a path strictly inside
            // it is accepted.
            return fullPath.Length > baseDir.Length &&
                   fullPath.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase);
        }


        /// <summary>
        /// Once a client sends a sequence of data, that data needs to be processed. This
        /// function handles that processing.
        /// 
        /// </summary>
        /// <param name="oneLine">The single line of data to be processed</param>
        private void ProcessClientData(string oneLine)
        {
            switch(_processState)
            {
                case STATE.FILE_NAME_READ:

                    string filename;
                    int fileNameLen;

                    // The state is set before the open is attempted. Every failure path below
                    // moves it back to FILE_CLOSED, so later lines are ignored.
                    _processState = STATE.DATA_READ;
                    fileNameLen = oneLine.Length;
                    // Each line arrives with its trailing CRLF, so a length of 2 or less means no
                    // file name was given. Sending -1 then tells the client the file was not
                    // opened.
                    if (fileNameLen <= 2)
                    { 
                        _processState = STATE.FILE_CLOSED;
                        fileNameLen = -1;
                    }
                    else
                    { 
                        try
                        {
                            // The Substring drops the CRLF. For example, "cfg.txt\r\n" (9 chars)
                            // becomes "cfg.txt" under the store folder.
                            filename = DEFAULT_FILE_STORE_LOC + oneLine.Substring(0, fileNameLen - 2);
                            if (!IsWithinFileStore(filename))
                            {
                                throw new UnauthorizedAccessException("File name resolves outside the file store folder: " + filename);
                            }
                            _cfgFile = new StreamWriter(filename);
                        }
                        catch(Exception e)
                        {
                            _processState = STATE.FILE_CLOSED;
                            fileNameLen = -1;
                            Program.LogException(e);
                        }
                    }
                    
                    try
                    {
                        // This is a 4-byte int in machine byte order. It holds the line length
                        // including CRLF on success, or -1 on failure.
                        _clientSocket.Send(BitConverter.GetBytes(fileNameLen));
                    }
                    catch (SocketException e)
                    {
                        Program.LogException(new Exception(e.ToString()));
                        _processState = STATE.FILE_CLOSED;
                    }
                    break;

                case STATE.DATA_READ:

                    // The count is in characters and includes line terminators and the closing
                    // [EOF] line, which is also written to the file.
                    _totalClientDataSize += oneLine.Length;
                    _cfgFile.Write(oneLine);
                    _cfgFile.Flush();

                    // The match is case-insensitive, but the line must end in exactly CRLF.
                    if (oneLine.ToUpper().Equals("[EOF]\r\n"))
                    {
                        try
                        {
                            // The file is closed before the count is sent, so it is complete even
                            // if the send fails.
                            _cfgFile.Close();
                            _cfgFile = null;
                            _clientSocket.Send(BitConverter.GetBytes(_totalClientDataSize));
                        }
                        catch(SocketException e)
                        {
                            Program.LogException(e);
                        }
                        _processState = STATE.FILE_CLOSED;
                        // The listener is retired whether or not the final send succeeded.
                        _markedForDeletion = true;
                    }
                    break;

                case STATE.FILE_CLOSED:
                    break;
            }

        }


        /// <summary>
        /// A callback used to regularly check the time elapsed between data retrievals
        /// of the client state machine. Used to ensure this software has not timed out.
        /// 
        /// The elapsed time is maintained by simply comparing the last known time to the 
        /// current time. If the current time is greater than the last known time then
        /// the client is still active. If not, the client is assumed dead and the 
        /// state machine is shut down (including communication sockets and threads).
        /// </summary>
        /// <param name="o">unused</param>
        private void CheckClientCommInterval(object o)
        {
           // No receive since the previous tick means the client is stopped. Silence is therefore
           // detected after one to two timer periods.
           if (_lastReceiveDateTime.Equals(_currentReceiveDateTime))
            {
                StopSocketListener();
            }
            else
            {  
                _lastReceiveDateTime = _currentReceiveDateTime;
            }
        }


        /// <summary>
        /// Stop the Client communication socket and wait for thread managing
        /// client to terminate.
        /// </summary>
        public void StopSocketListener()
        {
            // A null socket makes repeated calls, from the timer or from outside, do nothing.
            if(_clientSocket != null)
            {
                this._stopClient = true;
                this._clientSocket.Close();
                // The client thread gets up to one second to exit before it is aborted.
                this._clientListenerThread.Join(1000);
                if(_clientListenerThread.IsAlive)
                {
                    this._clientListenerThread.Abort();
                }
                _clientListenerThread = null;
                _clientSocket = null;
                _markedForDeletion = true;
            }
        }

        /// <summary>
        /// Have we terminated client communication socket via criteria defined by our
        /// own state machine?
        /// </summary>
        /// <returns>true if we have determined that the client should no longer be
        /// serviced, false otherwise</returns>
        public bool IsMarkedForDeletion()
        {
            return this._markedForDeletion;
        }


        /// <summary>
        /// This function is used to process the received stream from the client.
        /// </summary>
        /// <param name="byteBuffer"></param>
        /// <param name="size"></param>
        private void ParseReceiveBuffer(byte[] byteBuffer, int size)
        {
            // ASCII decoding turns any byte above 127 into '?', so the echo can differ from what
            // was sent.
            string clientProvidedStr = System.Text.Encoding.ASCII.GetString(byteBuffer, 0, size);

            if (!string.IsNullOrEmpty(clientProvidedStr))
            {
                _clientSocket.Send(Encoding.ASCII.GetBytes(clientProvidedStr));
            }
        }
    }
}
