// Stand-in for the PDF viewer program (PDF/PDF.exe beside the client), which the repository does not
// hold. The client's notes view starts it with "file://<path>"; it shows that file in one window
// through WebView2, which the client already uses.
using System;
using System.IO;
using System.Windows;
using Microsoft.Web.WebView2.Wpf;

namespace PdfViewer
{
    public static class Program
    {
        [STAThread]
        public static void Main(string[] args)
        {
            // The client passes the file URI as one argument; joining the arguments keeps it whole.
            var webView = new WebView2
            {
                CreationProperties = new CoreWebView2CreationProperties { UserDataFolder = Path.Combine(Path.GetTempPath(), "PDF") },
                Source = new Uri(string.Join(" ", args).Trim())
            };
            new Application().Run(new Window { Title = "PDF", Content = webView, WindowState = WindowState.Maximized });
        }
    }
}
