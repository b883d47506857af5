/*
 * Accepts TCP connections on a given address and port and hands each accepted socket, with a
 * certificate path, to its own TCPSocketListener. Start opens the listener and launches two
 * threads. One thread accepts sockets and adds their listeners to a shared list. The other wakes
 * every 10 seconds to stop and drop listeners marked for deletion, and both lock that list while
 * touching it. Stop sets the threads' flags, closes the listener, waits briefly for each thread,
 * then stops every remaining listener.
 */
using System;
using System.Collections;
using System.Net;
using System.Net.Sockets;
using System.Net.Security;
using System.Threading;



namespace ValtaDex
{
    #region Class Server

    public class Server
    {
        #region Member Variables

        private int _port = -1;

        private string _ipAddress;

        private TcpListener _server;

        private TcpClient _client;

        /// <summary>
        /// Loop flags read by the two worker threads; nothing here resets them, so a stopped Server
        /// is replaced rather than restarted.
        /// </summary>
        private bool _stopServer;

        private bool _stopPurging;

        private Thread _serverThread;

        private Thread _purgingThread;

        /// <summary>
        /// Shared between the accept and purge threads and guarded by locking the list itself.
        /// </summary>
        private ArrayList _socketListenersList;

        private string _serverCertPath;

        private SslStream _sslStream;

        #endregion

        #region Constructors

        public Server(string ip, int port, string certificatePath)
        {
            // Port 0 passes this check, and the certificate path is not checked here.
            if (string.IsNullOrEmpty(ip) || port < 0)
            {
                throw new Exception("A valid IP Address and Port Number is required.");
            }

            _ipAddress = ip;
            _port = port;
            _serverCertPath = certificatePath;
        }

        #endregion

        #region Public Methods

        //Call this method to start the process.
        public void Start()
        {
            try
            {
                // Failures are logged rather than thrown, so a caller cannot tell from Start
                // whether the listener opened.
                this.StartListener();
            }
            catch (Exception ex)
            {
                Program.LogException(ex);
            }

        }

        public void Stop()
        {
            try
            {
                this.StopListener();
            }
            catch (Exception ex)
            {
                Program.LogException(ex);
            }
        }

        #endregion

        #region Private & Protected Methods

        private void StartListener()
        {
            _server = new TcpListener(IPAddress.Parse(_ipAddress), _port);
            _socketListenersList = new ArrayList();
            _server.Start();

            _serverThread = new Thread(
                new ThreadStart(this.ServerThreadStart)
            );

            _serverThread.Start();

            _purgingThread = new Thread(
                new ThreadStart(this.PurgingThreadStart)
            );

            _purgingThread.Priority = ThreadPriority.Lowest;
            _purgingThread.Start();
        }

        private void ServerThreadStart()
        {
            TCPSocketListener socketListener = null;

            while (!_stopServer)
            {
                try
                {
                    socketListener = new TCPSocketListener(
                        _server.AcceptSocket(),
                        _serverCertPath
                    );

                    // Added under the lock because the purge thread enumerates the same list.
                    lock (_socketListenersList)
                    {
                        _socketListenersList.Add(socketListener);
                    }

                    socketListener.StartSocketListener();

                }
                catch (SocketException ex)
                {
                    // Stopping the listener makes the blocked AcceptSocket throw a
                    // SocketException, which lands here; the loop then sees the stop flag and
                    // exits.
                    Program.LogException(new Exception(ex.ToString()));
                }
            }
        }

        private void PurgingThreadStart()
        {
            ArrayList objectsToRemove = null;
            while (!_stopPurging)
            {
                objectsToRemove = new ArrayList();

                lock (_socketListenersList)
                {
                    // Removal is deferred to the second loop because changing an ArrayList while
                    // enumerating it with foreach throws.
                    foreach (TCPSocketListener socketListener in _socketListenersList)
                    {
                        if (socketListener.IsMarkedForDeletion())
                        {
                            objectsToRemove.Add(socketListener);
                            socketListener.StopSocketListener();
                        }
                    }

                    for (int count = 0; count < objectsToRemove.Count; count++)
                    {
                        _socketListenersList.Remove(objectsToRemove[count]);
                    }
                }

                objectsToRemove = null;

                // With this 10-second sleep, Stop's one-second join can time out, and then the
                // thread is aborted.
                Thread.Sleep(10000);
            }
        }

        private void StopListener()
        {
            if (_server != null)
            {
                _stopServer = true;
                // The flag is set before the listener stops, so the accept loop exits after its
                // pending AcceptSocket fails instead of waiting for another connection.
                _server.Stop();
                _serverThread.Join(1000);
                if (_serverThread.IsAlive)
                {
                    _serverThread.Abort();
                }

                _serverThread = null;

                _stopPurging = true;
                _purgingThread.Join(1000);
                if (_purgingThread.IsAlive)
                {
                    _purgingThread.Abort();
                }

                _purgingThread = null;

                _server = null;

                // Runs after both threads have been joined or aborted, and walks the list without
                // taking its lock.
                this.StopAllSocketListeners();
            }
        }

        private void StopAllSocketListeners()
        {
            foreach (object item in _socketListenersList)
            {
                ((TCPSocketListener)item).StopSocketListener();
            }
            _socketListenersList.Clear();
            _socketListenersList = null;
        }

        #endregion
    }
    #endregion
}
