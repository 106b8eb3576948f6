/*
 * Holds process-wide static settings and serves files from the working directory over HTTP on the
 * loopback address. Start_Server creates the server, hooks Http_Request to it and writes the bound
 * port back into ListenPort. Http_Request maps each request path onto the working directory,
 * refuses paths that resolve outside it, and writes the file's text or an exception's text into
 * the response. The other handlers show exception text in a message box, and OpenUrl hands a link
 * to the shell.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows;
using NHttp;

namespace Support
{
    internal static class SharedState
    {
        public static int ListenPort;

        public const double DefaultScale = 5.6;

        public static HttpServer server;

        public static bool debugging;

        public static string debugFilePath;

        /// <summary>
        /// Starts the local file server on the loopback address: each request gets the file of
        /// that path under the working directory. ListenPort 0 takes a free port, and ListenPort
        /// then holds the port in use.
        /// </summary>
        public static void Start_Server()
        {
            server = new HttpServer();
            server.EndPoint = new System.Net.IPEndPoint(System.Net.IPAddress.Loopback, ListenPort);
            server.RequestReceived += Http_Request;
            server.Start();
            ListenPort = server.EndPoint.Port;
        }

        [STAThread]
        private static void Http_Request(object? sender, HttpRequestEventArgs e)
        {
            // Disposing the writer in the finally block flushes and closes the response on every
            // path, including the early Forbidden return.
            StreamWriter streamWriter = new StreamWriter(e.Response.OutputStream);
            try
            {
                // Request paths use forward slashes, so "/data/a.txt" under C:\work becomes
                // C:\work\data\a.txt.
                string path = (Environment.CurrentDirectory + e.Request.Path).Replace("/", "\\");
                // The trailing separator keeps a sibling such as C:\work2 from matching the root
                // C:\work.
                string root = Path.GetFullPath(Environment.CurrentDirectory).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
                // GetFullPath collapses "..", so "/../x.txt" resolves to C:\x.txt, fails the
                // prefix test and is refused.
                if (!Path.GetFullPath(path).StartsWith(root, StringComparison.OrdinalIgnoreCase))
                {
                    streamWriter.Write("Forbidden");
                    return;
                }
                // A missing or unreadable file throws here, and the catch below handles it.
                string contents = File.ReadAllText(path);
                streamWriter.Write(contents);
            }
            catch (Exception ex)
            {
                // The exception's full text becomes the response body.
                streamWriter.Write(ex.ToString());
            }
            finally
            {
                streamWriter.Dispose();
            }
        }

        private static void CurrentDomain_UnhandledException(object? sender, UnhandledExceptionEventArgs e)
        {
            MessageBoxResult messageBoxResult = System.Windows.MessageBox.Show("[AppDomain.CurrentDomain.UnhandledException]" + e.ExceptionObject.ToString());
        }

        private static void Current_DispatcherUnhandledException(object sender, ThreadExceptionEventArgs e)
        {
            MessageBoxResult messageBoxResult = System.Windows.MessageBox.Show("[AppDomain.CurrentDomain.UnhandledException]" + e.Exception.ToString());
        }

        private static void OpenUrl(string url)
        {
            System.Diagnostics.ProcessStartInfo startInfo = new System.Diagnostics.ProcessStartInfo
            {
                Verb = "open",
                FileName = url
            };
            try
            {
                // Any exception from starting the process is discarded.
                System.Diagnostics.Process.Start(startInfo);
            }
            catch
            {
            }
        }
    }
}
