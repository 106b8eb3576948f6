/*
 * Shows a splash window with a progress bar, waits eight seconds after it loads, then runs the
 * app's data set-up on a background worker. The timer tick starts the worker, and
 * App.Initialize_Data is handed the worker so it can report progress. Progress events move the bar
 * on the UI thread. When the work completes, a Login window is created and this one is hidden.
 */
using System;
using System.Media;
using MelleTia.Classes;
using Newtonsoft.Json;
using System.Windows;
using System.ComponentModel;
using System.Net.Http;
using System.Net.NetworkInformation;
using MelleTia.Modals;
using System.Windows.Threading;

namespace MelleTia
{
    /// <summary>
    /// Interaction logic for Startup_Loading.xaml
    /// </summary>
    public partial class Startup_Loading : Window
    {
        private BackgroundWorker Loader = null;

        private DispatcherTimer Start_Delay_Timer = null;

        public Startup_Loading()
        {
            Start_Delay_Timer = new DispatcherTimer();
            Loader = new BackgroundWorker();
            InitializeComponent();
            // Without this, ReportProgress in Loader_DoWork and in App.Initialize_Data would throw
            // InvalidOperationException.
            Loader.WorkerReportsProgress = true;
            Loader.DoWork += Loader_DoWork;
            Loader.ProgressChanged += Loader_ProgressChanged;
            Loader.RunWorkerCompleted += Loader_RunWorkerCompleted;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // The interval is set before Start, so the first tick arrives eight seconds after the
            // window loads.
            Start_Delay_Timer.Interval = TimeSpan.FromSeconds(8);
            Start_Delay_Timer.Tick += new EventHandler(Timer_Tick);
            Start_Delay_Timer.Start();
        }

        /// <summary>
        /// The first tick stops the timer and starts the start-up work, so it runs once.
        /// </summary>
        private void Timer_Tick(object sender, EventArgs e)
        {
            Start_Delay_Timer.Stop();
            // RunWorkerAsync throws if a run is already in progress, so IsBusy is checked first.
            if (Loader.IsBusy == false)
                Loader.RunWorkerAsync();
        }

        private void Close_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            System.Windows.Application.Current.Shutdown();
        }

        private void Minimize_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            WindowState = WindowState.Minimized;
        }

        #region Event Handlers

        private void Loader_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Runs on the UI thread, so the bar can be set here; the final report from
            // Loader_DoWork is 100.
            ProgressBar.Value = e.ProgressPercentage;
        }

        private void Loader_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            Login form = new Login();
            Hide();
        }

        private void Loader_DoWork(object sender, DoWorkEventArgs e)
        {
            App.Initialize_Data(Loader);
            Loader.ReportProgress(100);
        }
        #endregion
    }
}
