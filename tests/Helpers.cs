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

        /// <summary>
        /// Data/server.cer as a PEM file behind some megabytes of comment lines. The server loads
        /// its certificate for each connection and then answers at once with what has arrived, the
        /// default configuration when nothing has; the slow load lets a request sent right after
        /// connecting arrive first.
        /// </summary>
        public static string SlowCertificate(string dir)
        {
            string path = dir + "slow server.pem";
            StringBuilder pem = new StringBuilder();
            for (int i = 0; i < 200000; i++)
            {
                pem.Append("# padding that slows the certificate load\n");
            }
            pem.Append("-----BEGIN CERTIFICATE-----\n");
            pem.Append(Convert.ToBase64String(File.ReadAllBytes(DataFile("server.cer")), Base64FormattingOptions.InsertLineBreaks));
            pem.Append("\n-----END CERTIFICATE-----\n");
            File.WriteAllText(path, pem.ToString());
            return path;
        }
    }

    public static class Client
    {
        /// <summary>
        /// Connects, sends the request (if any) and reads the answer: until the server closes the
        /// connection, the answer ends in } or a new line, or nothing comes for three seconds.
        /// </summary>
        public static string Ask(int port, string request)
        {
            using (TcpClient client = new TcpClient("127.0.0.1", port))
            {
                NetworkStream stream = client.GetStream();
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
