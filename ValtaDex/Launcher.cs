/*
 * Reads the server address, port and certificate path from the setup console's JSON configuration
 * file and runs a Server with them, serving as the object the service host starts, stops and
 * restarts. Start builds a new Server each time and Stop discards it.
 */
using System;
using System.IO;
using Topshelf;
using Topshelf.Runtime;



namespace ValtaDex
{
    class Launcher : ILauncher
    {
        #region Member Variables

        private Server _server = null;

        #endregion

        #region Public Methods

        //Call this method to start the process.
        public void Start()
        {
            try
            {
                var config = File.ReadAllText(Program.publicRsrcPath + Program.serverConfigFileName);
                // Values are found by text search, not by a JSON parser: each lies between the end
                // of its key and the next key, so keys must appear in this order with no space
                // after the commas; 17 is the length of the key text with its closing quote and
                // colon.
                var keyIndex = config.IndexOf("ServerIpAddress\":");
                var nextKeyIndex = config.IndexOf(",\"ServerPort\":");
                var ipAddress = config.Substring(keyIndex + 17, nextKeyIndex - (keyIndex + 17)).Replace("\"", "");
                keyIndex = config.IndexOf("ServerPort\":");
                nextKeyIndex = config.IndexOf(",\"SslCertPath\":");
                // The 12 here and 13 below are the key text lengths for ServerPort and
                // SslCertPath; the port value must be a bare number for int.Parse.
                var port = config.Substring(keyIndex + 12, nextKeyIndex - (keyIndex + 12));
                var portNumber = int.Parse(port);
                keyIndex = config.IndexOf("SslCertPath\":");
                nextKeyIndex = config.IndexOf(",\"Version\":");
                // Escaped double backslashes in the JSON path become single ones.
                var cert = config.Substring(keyIndex + 13, nextKeyIndex - (keyIndex + 13)).Replace("\"", "").Replace("\\\\", "\\");
                Program.LogException(new Exception("Got Server Details! \n" + ipAddress + "\n" + port + "\n" + cert));
                _server = new Server(ipAddress, portNumber, cert);
                _server.Start();
            }
            catch (Exception ex)
            {
                // Parse or startup errors are logged and swallowed, leaving _server null if
                // construction failed.
                Program.LogException(ex);
            }

        }

        public void Stop()
        {
            if (_server != null)
            {
                _server.Stop();
            }
            _server = null;
        }

        public void SessionChanged(SessionChangedArguments e)
        {
            // Every session change rereads the configuration and builds a fresh server.
            this.Stop();
            this.Start();
        }

        #endregion
    }
}
