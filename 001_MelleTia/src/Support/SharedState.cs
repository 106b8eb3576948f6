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

        public static System.Web.Http.HttpServer server;

        public static bool debugging;

        public static string debugFilePath;

        [STAThread]
        private static void Http_Request(object? sender, HttpRequestEventArgs e)
        {
            StreamWriter streamWriter = new StreamWriter(e.Response.OutputStream);
            try
            {
                // The request path is joined onto the working directory, with forward slashes
                // turned into backslashes.
                string path = (Environment.CurrentDirectory + e.Request.Path).Replace("/", "\\");
                // The trailing separator stops a sibling folder whose name starts with the same
                // text from passing the prefix check.
                string root = Path.GetFullPath(Environment.CurrentDirectory).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
                // After normalising, any path that climbs out of the working directory gets
                // "Forbidden" and no file read.
                if (!Path.GetFullPath(path).StartsWith(root, StringComparison.OrdinalIgnoreCase))
                {
                    streamWriter.Write("Forbidden");
                    return;
                }
                string contents = File.ReadAllText(path);
                streamWriter.Write(contents);
            }
            catch (Exception ex)
            {
                // Any failure, such as a missing file, is written into the response body as the
                // exception text.
                streamWriter.Write(ex.ToString());
            }
            finally
            {
                // Disposing the writer flushes it and closes the response stream, so this must run
                // on every path.
                streamWriter.Dispose();
            }
        }

        private static void CurrentDomain_UnhandledException(object? sender, UnhandledExceptionEventArgs e)
        {
            // Shows the exception text; nothing stops the process from ending.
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
                System.Diagnostics.Process.Start(startInfo);
            }
            catch
            {
            }
        }
    }
}
