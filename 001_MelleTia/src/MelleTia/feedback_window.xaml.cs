/*
 * Shows a feedback form in a modal window and hands the answers back to the caller through public
 * fields. On load it hosts a feedback module and listens for its submit and skip events, each of
 * which sets DialogResult and closes. Every 500 ms a timer starts a background WMI process count,
 * and a count above 250 closes the window as a skip. Each activation also excludes the window from
 * screen capture.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Management;
using System.Net.Http;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace MelleTia
{
    /// <summary>
    /// Interaction logic for feedback_window.xaml
    /// </summary>
    public partial class feedback_window : Window
    {
        /// <summary>
        /// Windows API call; the nonzero-on-success return value is discarded at the call site.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern UInt32 SetWindowDisplayAffinity(IntPtr hWnd, UInt32 dwAffinity);
        /// <summary>
        /// Read by the caller after ShowDialog returns true; they are filled only on submit.
        /// </summary>
        public string[] Answers;
        public int Rating = 4;
        public string Feedback;
        #region Feedback Init
        public feedback_window(Modals.Feedback_Data Feedback_Data)
        {
            InitializeComponent();
            _Feedback_Data = Feedback_Data;
        }
        /// <summary>
        /// Kept from the constructor because the module is built later, in Window_Loaded.
        /// </summary>
        Modals.Feedback_Data _Feedback_Data;
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            Controls.Feedback_Module Feedback = new Controls.Feedback_Module(_Feedback_Data);
            Feedback.SkipFeedback += Con_SkipFeedback;
            Feedback.SubmitFeedback += Con_SubmitFeedback;
            // Copies the panel's limit so the module cannot grow past it.
            Feedback.MaxHeight = FeedbackPanel.MaxHeight;
            FeedbackPanel.Children.Add(Feedback);

            TimerSecurity = new DispatcherTimer();
            TimerSecurity.Interval = TimeSpan.FromMilliseconds(500);
            BackgroundWorkerSecurity = new BackgroundWorker();
            BackgroundWorkerSecurity.DoWork += BackgroundWorkerSecurity_DoWork;
            TimerSecurity.Tick += TimerSecurity_Tick;
            // The worker and the Tick handler exist before Start, so the first tick never sees a
            // null worker.
            TimerSecurity.Start();
        }

        private void Con_SubmitFeedback(object sender, EventArgs e)
        {
            var Feedback = sender as Controls.Feedback_Module;
            Answers = Feedback.GetAnswers();
            Rating = Feedback.Rating;
            this.Feedback = Feedback.Feedback;
            // Assigning DialogResult works only under ShowDialog and already ends the modal loop.
            DialogResult = true;
            Close();
        }

        private void Con_SkipFeedback(object sender, EventArgs e)
        {
            DialogResult = false;
            Close();
        }
        #endregion

        private void TimerSecurity_Tick(object sender, EventArgs e)
        {
            // RunWorkerAsync throws while a scan is running, so slow scans are skipped rather than
            // overlapped.
            if (!BackgroundWorkerSecurity.IsBusy)
            {
                BackgroundWorkerSecurity.RunWorkerAsync();
            }
        }

        private void BackgroundWorkerSecurity_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            ManagementObjectCollection searcher_process;
            using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("Select * From Win32_Process"))
            {
                searcher_process = searcher.Get();
            }
            // Count enumerates the WMI results after the searcher is disposed.
            if (searcher_process.Count > 250)
            {
                // DoWork runs off the UI thread, so window calls are marshalled, and the worker
                // waits until the box is dismissed.
                this.Dispatcher.Invoke(() => {
                    var a = MessageBox.Show("К-во процессов:" + searcher_process.Count, "", MessageBoxButton.OK);
                    // This closes with false, as a skip does: nothing was answered, so Answers
                    // and Feedback stay null and Rating keeps its default.
                    DialogResult = false;
                    Close();
                });
            }
            return;
        }

        protected override void OnClosed(EventArgs e)
        {
            // The timer exists only after Loaded; stopping it prevents new scans, but one already
            // running can still finish.
            TimerSecurity?.Stop();
            base.OnClosed(e);
        }

        DispatcherTimer TimerSecurity;
        private BackgroundWorker BackgroundWorkerSecurity;
        private const uint WDA_NONE = 0x00000000;
        private const uint WDA_MONITOR = 0x00000001;
        private void Window_Activated(object sender, EventArgs e)
        {
            var Handle = new System.Windows.Interop.WindowInteropHelper(this).Handle;
            // Activated fires on every refocus, so the capture exclusion is reapplied each time.
            _ = SetWindowDisplayAffinity(Handle, WDA_MONITOR);
        }
    }
}
