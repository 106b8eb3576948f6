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
                    MelleTia.MessageBox.Show(M.ThereIsAllreadyAnInstance, M.DontSTartInstance + MelleTia.App.Name, System.Windows.MessageBoxButton.OK);
                    return;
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
        /// the app shuts down.
        /// </summary>
        private static async void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs args)
        {
            await ApiClient.GetWholeCourse(String.Empty, String.Empty, String.Empty, args.ExceptionObject.ToString() + M.ExceptionErrorLocation, MelleTia.Helper.Stack_Trace(11, M.ExceptionFrom));
            MelleTia.MessageBox.Show(M.Exception + args.ExceptionObject.ToString(), "", System.Windows.MessageBoxButton.OK);
            System.Windows.Application.Current.Shutdown();
        }

        /// <summary>
        /// Errors on the UI thread; when the exception has no stack trace, one is built by
        /// Helper.Stack_Trace so the report always carries a location.
        /// </summary>
        private static async void Dispatcher_UnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs args)
        {
            await ApiClient.GetWholeCourse(String.Empty, String.Empty, String.Empty, args.Exception.Message + M.ExceptionErrorLocation, args.Exception.StackTrace != null ? args.Exception.StackTrace : MelleTia.Helper.Stack_Trace(11, M.ExceptionFrom));
            MelleTia.DialogResult result = MelleTia.MessageBox.Show(M.Exception + args.Exception.ToString(), "", System.Windows.MessageBoxButton.OK);
            System.Windows.Application.Current.Shutdown();
        }
    }
}
