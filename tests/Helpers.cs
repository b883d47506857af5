using System;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Xunit;

// The jobs share static path fields, working folders, ports and the stand-ins' files.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// A fresh temp folder; Dir ends with the directory separator, as the path fields expect.
    /// </summary>
    public static class TempFolder
    {
        public static string Create()
        {
            string dir = Path.Combine(Path.GetTempPath(), "valberio-tests", Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(dir);
            return dir;
        }

        public static string DataFile(string name)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", name);
        }
    }

    public static class Client
    {
        /// <summary>
        /// Connects, sends the request (if any, after the delay) and reads the answer: until the
        /// server closes the connection, the answer ends in } or a new line, or nothing comes for
        /// three seconds.
        /// </summary>
        public static string Ask(int port, string request, int delay = 0)
        {
            using (TcpClient client = new TcpClient("127.0.0.1", port))
            {
                NetworkStream stream = client.GetStream();
                Thread.Sleep(delay);
                if (request != null)
                {
                    byte[] bytes = Encoding.ASCII.GetBytes(request);
                    stream.Write(bytes, 0, bytes.Length);
                }
                client.ReceiveTimeout = 3000;
                StringBuilder answer = new StringBuilder();
                byte[] buffer = new byte[4096];
                try
                {
                    int read;
                    while ((read = stream.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        answer.Append(Encoding.ASCII.GetString(buffer, 0, read));
                        string text = answer.ToString();
                        if (text.EndsWith("}") || text.EndsWith("\n"))
                        {
                            break;
                        }
                    }
                }
                catch (IOException)
                {
                }
                return answer.ToString();
            }
        }

        public static bool IsListening(int port)
        {
            try
            {
                using (new TcpClient("127.0.0.1", port))
                {
                    return true;
                }
            }
            catch (SocketException)
            {
                return false;
            }
        }

        public static void WaitUntil(Func<bool> condition)
        {
            for (int i = 0; i < 100 && !condition(); i++)
            {
                Thread.Sleep(100);
            }
        }
    }
}
