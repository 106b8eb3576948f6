/*
 * Acts as a gate window: a button click registers auth callbacks, calls SDKAuth and hides the
 * window until the auth result arrives. On success it shows RenderZoomWnd and starts a one-second
 * timer that queries a location API with the ids held in UserModal. On failure it shows the window
 * again. Each tick does one of two things. If the reply says "Unable to get Data", it shuts the
 * application down and kills every "Watermark_mover" process. Otherwise it hides the taskbar again
 * and closes this window when more than one monitor is found. On load, the window hides the
 * taskbar and registers keys with a global keyboard hook, whose KeyDown handler marks each event
 * as handled.
 */
using System;
using System.Diagnostics;
using System.Management;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Threading;
using MelleTia;
using MelleTia.Modals;
using Site_Wrapper.Classes;
using ZOOM_SDK_DOTNET_WRAP;
using zoom_sdk_demo.Modals;
using Support;

namespace zoom_sdk_demo
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Created together with this window and shown only after authentication succeeds.
        /// </summary>
        RenderZoomWnd renderZoomWnd = new RenderZoomWnd();
        /// <summary>
        /// One-second polling timer. Its Tick handler and interval are set in
        /// onAuthenticationReturn, not here.
        /// </summary>
        DispatcherTimer kUpdateLiveLat_Long2 = new DispatcherTimer();
        public MainWindow()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Registered in Begin_Doubt_Click before SDKAuth is called, so it receives that call's
        /// result.
        /// </summary>
        public void onAuthenticationReturn(AuthResult ret)
        {
            if (ret == AuthResult.AUTHRET_SUCCESS)
            {
                renderZoomWnd.Show();
                // Interval is set before Start, so the first tick comes about one second after
                // success.
                kUpdateLiveLat_Long2.Tick += new EventHandler(kUpdateLiveLat_Long_Tick1);
                kUpdateLiveLat_Long2.Interval = TimeSpan.FromMilliseconds(1000);
                kUpdateLiveLat_Long2.Start();

            }
            else
            {
                // On any failure, the window that Begin_Doubt_Click hid comes back so the user can
                // start again.
                Show();
            }
        }
        /// <summary>
        /// Counts WMI Plug and Play entities whose Service is 'monitor'. A count of two or more,
        /// such as a laptop panel plus an external screen, closes this window, and Wnd_Closing then
        /// shuts the application down.
        /// </summary>
        private void getMultipleDisplayDedect()
        {
            ManagementObjectCollection moc;
            using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT * FROM Win32_PnPEntity WHERE Service = 'monitor'"))
            {
                moc = searcher.Get();
            }
            if (moc.Count > 1)
            {
                Close();
            }
        }
        /// <summary>
        /// Receives a message naming the key when gkh_KeyDown sees Print Screen.
        /// </summary>
        public string error = "";
        private GlobalKeyboardHook gkh = new GlobalKeyboardHook();
        /// <summary>
        /// This is an async void tick, and DispatcherTimer does not wait for the awaited call to
        /// finish. A reply slower than one second can therefore overlap with the next tick.
        /// </summary>
        private async void kUpdateLiveLat_Long_Tick1(object sender, EventArgs e)
        {
            kGetLiveLat_LongResponseWithAUth getCurrentLocation1 = await ApiClient.GetLiveLatLongWithAuth(UserModal.jwt, UserModal.user_id, UserModal.courseid, UserModal.streamid1, UserModal.subjectid, UserModal.topicid, UserModal.Video_Id);
            // Only this exact message ends the session. Any other reply takes the else branch.
            if (getCurrentLocation1.message == "Unable to get Data")
            {

                // Shutdown returns normally, so the lines below still run within this handler.
                System.Windows.Application.Current.Shutdown();

                kUpdateLiveLat_Long2.Stop();
                Process[] workers = Process.GetProcessesByName("Watermark_mover");
                foreach (Process worker in workers)
                {
                    worker.Kill();
                    worker.Dispose();
                }
            }
            else
            {
                // Runs on every successful tick, so the taskbar is hidden again and the monitor
                // count is rechecked once a second.
                Site_Wrapper.Classes.Taskbar.Hide();
                getMultipleDisplayDedect();
            }


        }
        public void onLoginRet(LOGINSTATUS ret, IAccountInfo pAccountInfo, LOGINFAILREASON reason)
        {
        }

        public void onLogout()
        {
        }

        /// <summary>
        /// Reached from every Close path, whether from the monitor check, Begin_Doubt_Click1 or the
        /// user. Each of them ends the application and shows the taskbar again.
        /// </summary>
        private void Wnd_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {

            System.Windows.Application.Current.Shutdown();
            Taskbar.Show();
        }

        /// <summary>
        /// The callbacks are added before SDKAuth so the result reaches onAuthenticationReturn.
        /// Each click adds them again.
        /// </summary>
        private void Begin_Doubt_Click(object sender, RoutedEventArgs e)
        {
            CZoomSDKeDotNetWrap.Instance.GetAuthServiceWrap().Add_CB_onAuthenticationReturn(onAuthenticationReturn);
            CZoomSDKeDotNetWrap.Instance.GetAuthServiceWrap().Add_CB_onLogout(onLogout);
            AuthParam kParam = new AuthParam();
            kParam.appKey = "YOUR_SDK_KEY";
            kParam.appSecret = "YOUR_SDK_SECRET";
            CZoomSDKeDotNetWrap.Instance.GetAuthServiceWrap().SDKAuth(kParam);
            Hide();
        }


        private void Begin_Doubt_Click1(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Hides the taskbar as soon as the window loads. The keys are added to HookedKeys before
        /// KeyDown is subscribed.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            Taskbar.Hide();
            this.gkh.HookedKeys.Add(Keys.Snapshot);
            this.gkh.HookedKeys.Add(Keys.LWin);
            this.gkh.HookedKeys.Add(Keys.RWin);
            this.gkh.HookedKeys.Add(Keys.Tab);
            this.gkh.HookedKeys.Add(Keys.LButton |
           Keys.Back | Keys.Alt);
            this.gkh.HookedKeys.Add(Keys.LButton | Keys.RButton |
            Keys.Back | Keys.ShiftKey | Keys.Shift | Keys.Control);
            this.gkh.HookedKeys.Add(Keys.Shift | Keys.Control);
            this.gkh.HookedKeys.Add(Keys.Shift | Keys.Alt);
            this.gkh.HookedKeys.Add(Keys.A | Keys.Alt);
            this.gkh.HookedKeys.Add(Keys.I | Keys.Alt);

            // main
            this.gkh.HookedKeys.Add(Keys.Delete);
            this.gkh.HookedKeys.Add(Keys.Tab);
            this.gkh.HookedKeys.Add(Keys.Escape);
            this.gkh.HookedKeys.Add(Keys.Shift);

            //F-buttons
            this.gkh.HookedKeys.Add(Keys.F1);
            this.gkh.HookedKeys.Add(Keys.F2);
            this.gkh.HookedKeys.Add(Keys.F3);
            this.gkh.HookedKeys.Add(Keys.F4);
            this.gkh.HookedKeys.Add(Keys.F5);
            this.gkh.HookedKeys.Add(Keys.F6);
            this.gkh.HookedKeys.Add(Keys.F7);
            this.gkh.HookedKeys.Add(Keys.F8);
            this.gkh.HookedKeys.Add(Keys.F9);
            this.gkh.HookedKeys.Add(Keys.F10);
            this.gkh.HookedKeys.Add(Keys.F11);
            this.gkh.HookedKeys.Add(Keys.F12);
            this.gkh.HookedKeys.Add(Keys.F13);
            this.gkh.HookedKeys.Add(Keys.F14);
            this.gkh.HookedKeys.Add(Keys.F15);
            this.gkh.HookedKeys.Add(Keys.F16);
            this.gkh.HookedKeys.Add(Keys.F17);
            this.gkh.HookedKeys.Add(Keys.F18);
            this.gkh.HookedKeys.Add(Keys.F19);
            this.gkh.HookedKeys.Add(Keys.F20);
            this.gkh.HookedKeys.Add(Keys.F21);
            this.gkh.HookedKeys.Add(Keys.F22);
            this.gkh.HookedKeys.Add(Keys.F23);
            this.gkh.HookedKeys.Add(Keys.F24);

            this.gkh.HookedKeys.Add(Keys.Insert);
            this.gkh.HookedKeys.Add(Keys.Home);
            this.gkh.HookedKeys.Add(Keys.Pause);
            this.gkh.HookedKeys.Add(Keys.End);
            this.gkh.KeyDown += new KeyEventHandler(gkh_KeyDown);

        }
        /// <summary>
        /// Every KeyDown this hook raises is set to Handled, whatever the key. Only Print Screen
        /// also records a message in error.
        /// </summary>
        private void gkh_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            e.Handled = true;
            if (e.KeyCode == Keys.Snapshot)
            {
                error = "Key Down Capturing Error : Key Code = " + e.KeyCode.ToString();
            }
        }
    }
}
