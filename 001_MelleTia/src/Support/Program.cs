using System;
using MelleTia.Modals;
using MelleTia.Classes;
using Newtonsoft.Json;
using System.Net.Http;
using System.Threading;
using System.Windows;
using System.Security.Cryptography;
using System.Net.NetworkInformation;

namespace Support
{
    class Program
    {
        [System.STAThread]
        public static void Main()
        {
            // The mutex name is machine-wide, so a second process opening it sees it already held;
            // disposing it at the end of the using releases it for the next start.
            using (Mutex mutex = new Mutex(false, MelleTia.App.GUID))
            {
                // A zero timeout tests ownership without blocking; when another instance holds the
                // mutex, this copy shows a message and exits before any window is created.
                if (!mutex.WaitOne(0, true))
                {
                    MelleTia.MessageBox.Show(StartupMessages.ThereIsAllreadyAnInstance, StartupMessages.DontSTartInstance + MelleTia.App.Name, System.Windows.MessageBoxButton.OK);
                    return;
                }

                // The local file server (SharedState) runs for the whole session; without a free
                // loopback port the program still starts.
                try
                {
                    SharedState.Start_Server();
                }
                catch (Exception)
                {
                }
                GC.Collect();
                MelleTia.App app = new MelleTia.App();
                app.InitializeComponent();

                app.MainWindow = new MelleTia.Startup_Loading();
                // Handlers are attached after the App exists, because Application.Current is null
                // until then.
                System.Windows.Application.Current.DispatcherUnhandledException += Dispatcher_UnhandledException;
                AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
                app.MainWindow.Show();
                app.Run();
            }
        }

        /// <summary>
        /// Errors from any thread land here; the report is sent before the message is shown, then
        /// the app shuts down. The process ends when this handler returns, so it waits for the
        /// report, and the message and shutdown run on the UI thread.
        /// </summary>
        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs args)
        {
            Send_Report(args.ExceptionObject.ToString() + StartupMessages.ExceptionErrorLocation, MelleTia.Helper.Stack_Trace(11, StartupMessages.ExceptionFrom));
            System.Windows.Application.Current.Dispatcher.Invoke(() =>
            {
                MelleTia.MessageBox.Show(StartupMessages.Exception + args.ExceptionObject.ToString(), "", System.Windows.MessageBoxButton.OK);
                System.Windows.Application.Current.Shutdown();
            });
        }

        /// <summary>
        /// Sends the crash report on a pool thread and waits for it; a report that cannot be sent
        /// does not stop the message that follows.
        /// </summary>
        private static void Send_Report(string Error, string Location)
        {
            try
            {
                System.Threading.Tasks.Task.Run(() => ApiClient.GetWholeCourse(String.Empty, String.Empty, String.Empty, Error, Location)).Wait();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Errors on the UI thread; when the exception has no stack trace, one is built by
        /// Helper.Stack_Trace so the report always carries a location.
        /// </summary>
        private static void Dispatcher_UnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs args)
        {
            // Handled keeps WPF from ending the program before the report and the message.
            args.Handled = true;
            Send_Report(args.Exception.Message + StartupMessages.ExceptionErrorLocation, args.Exception.StackTrace != null ? args.Exception.StackTrace : MelleTia.Helper.Stack_Trace(11, StartupMessages.ExceptionFrom));
            MelleTia.DialogResult result = MelleTia.MessageBox.Show(StartupMessages.Exception + args.Exception.ToString(), "", System.Windows.MessageBoxButton.OK);
            System.Windows.Application.Current.Shutdown();
        }
    }
}
