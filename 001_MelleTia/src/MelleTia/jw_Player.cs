using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.Wpf;
using MelleTia.Modals;
using Newtonsoft.Json;
using RestSharp;
using Support;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Management;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Threading;
using Label = System.Windows.Controls.Label;
using MessageBox = System.Windows.MessageBox;
using UserControl = System.Windows.Controls.UserControl;

namespace MelleTia
{
    public partial class jw_Player : System.Windows.Window
    {
        public bool WebReady = false;

        #region

        [DllImport("user32.dll")]
        public static extern uint SetWindowDisplayAffinity(IntPtr hWnd, uint dwAffinity);
        private const uint WDA_NONE = 0x00;
        private const uint WDA_MONITOR = 0x01;

        #endregion

        //Fields
        public string address;
        public double duration;
        public double current;
        DispatcherTimer jw_PlayerTimer;
        DispatcherTimer VideoStartTimer;
        public string userid;
        public string jwt;
        public string token;
        bool mediaOpened = false;
        public string currenttime;
        public MemoryStream postDataStream;
        watermark watermarkWindow;
        bool flag_backgroundWorker = true;
        bool resumePending = false;


        private BackgroundWorker VideoTimeUpdatingBackgroundWorker = null;
        public bool islive;
        private List<Resume_Video_Info> VideoPlayBack;
        private string VideoResumePath;
        private double resumeSeconds;
        public string videoid;
        public string courseid;
        public string errormessagge;

        private double lastloaduratio;

        private int Permission_PostMark_With_Grace_Time = 0;
        public bool chatcheck;
        public string mediaId;
        public string userid1;

        public event EventHandler LogoutHalder;
        public string totaltiming;
        public string remaningtime;

        public event EventHandler EnableBookmarkHalder1;
        public event EventHandler Check_Feedback_Triger_Time_and_Show;

        DispatcherTimer DisplayAndKeyCheckTimer;
        private GlobalKeyboardHook _hook;
        private double Check_Add_or_Remove_Time_At_vedio_info;

        private const int WM_SYSCOMMAND = 0x0112;
        private const int SC_MOVE = 0xF010;

        bool watermarkHidden = false;
        double? lastCurrentTime;
        bool feedbackTriggered = false;
        int feedbackIndex = 0;
        public bool enablecheck;
        bool isplaying = false;

        public jw_Player()
        {
            InitializeComponent();
            // The watermark window and the keyboard hook exist before anything uses them.
            watermarkWindow = new watermark();
            _hook = new GlobalKeyboardHook();
            VideoStartTimer = new DispatcherTimer() { Interval = TimeSpan.FromMilliseconds(500) };
            VideoStartTimer.Tick += VideoStartTimer_Tick;
            jw_PlayerTimer = new DispatcherTimer() { Interval = TimeSpan.FromSeconds(1) };
            jw_PlayerTimer.Tick += PlayerTime;
            TimerSecurity = new DispatcherTimer() { Interval = TimeSpan.FromSeconds(1) };
            TimerSecurity.Tick += TimerSecurity_Tick;
            BackgroundWorkerSecurity = new BackgroundWorker();
            BackgroundWorkerSecurity.DoWork += BackgroundWorkerSecurity_DoWork;
            VideoTimeUpdatingBackgroundWorker = new BackgroundWorker();
            VideoTimeUpdatingBackgroundWorker.DoWork += VideoTimeUpdatingBackgroundWorker_DoWork;
            DisplayAndKeyCheckTimer = new DispatcherTimer() { Interval = TimeSpan.FromSeconds(5) };
            DisplayAndKeyCheckTimer.Tick += DisplayAndKeyCheck_Tick;
            VideoStartTimer.Start();
            TimerSecurity.Start();
            DisplayAndKeyCheckTimer.Start();
        }

        /// <summary>
        /// When the value contains "Add", a marker is placed in the page at the whole-second offset
        /// of the time that follows "Add". For example, "Add 00:01:30" gives addMarker(90). Any
        /// other value is a bookmark's time, "hh:mm:ss" or plain seconds: the added marker is
        /// cleared and the video is sought there, so "00:01:30" seeks to 90.
        /// </summary>
        public void bookmarktime(string value)
        {
            if (value.Contains("Add"))
            {
                string markerTime = value.Replace("Add", "").Trim();
                TimeSpan t = TimeSpan.Parse(markerTime);
                Check_Add_or_Remove_Time_At_vedio_info = t.TotalSeconds;
                int markerSeconds = (int)Check_Add_or_Remove_Time_At_vedio_info;
                var additionaltimeresult = webView.CoreWebView2.ExecuteScriptAsync("addMarker(" + markerSeconds.ToString() + ");");
            }
            else
            {
                var seekSeconds = (int)(value.Contains(':') ? TimeSpan.Parse(value).TotalSeconds : double.Parse(value, CultureInfo.InvariantCulture));
                var changecheck2 = webView.CoreWebView2.ExecuteScriptAsync("removeMarkerAddTime();");
                var seek = webView.CoreWebView2.ExecuteScriptAsync("document.querySelector('.video-stream').currentTime=" + seekSeconds.ToString() + ";");

            }

        }

        private string ConvertSecondsToTime(int seconds)
        {
            string time = "";
            var t = TimeSpan.FromSeconds(seconds);
            // Each part is appended only when it is greater than zero, so the output has a
            // variable number of fields. For example, 3605 seconds gives "1:5", because the zero
            // minutes are left out.
            if (t.Days > 0)
            {
                time = time + t.Days + ":";
            }
            if (t.Hours > 0)
            {
                time = time + t.Hours + ":";
            }
            if (t.Minutes > 0)
            {
                time = time + t.Minutes + ":";
            }

            time = time + t.Seconds;
            return time;

        }
        private void DisplayAndKeyCheck_Tick(object? sender, EventArgs e)
        {
            try
            {

                getMultipleDisplayDedect();
                bool PlayKeyV = _hook.HookedKeys.Remove(System.Windows.Forms.Keys.Play);
                bool MediaStopKey = _hook.HookedKeys.Remove(System.Windows.Forms.Keys.MediaStop);
                bool VolumeDownKey = _hook.HookedKeys.Remove(System.Windows.Forms.Keys.VolumeDown);
                bool VolumeUpKey = _hook.HookedKeys.Remove(System.Windows.Forms.Keys.VolumeUp);
            }
            catch (Exception)
            {
            }
        }

        private void Navigation_Down(object sender, MouseButtonEventArgs e)
        {
            try
            {

                if (islive == true)
                {
                    return;
                }
                if (Mouse.LeftButton == System.Windows.Input.MouseButtonState.Pressed)
                {
                    double x = e.GetPosition(progressBar).X;
                    double selected_pos = x / progressBar.ActualWidth;
                }
            }
            catch
            {

            }
        }
        #region Background worker Resume Play Back functions
        private void VideoTimeUpdatingBackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            var getter = e.Argument as VideoTimeUpdateArgs;
            UpdateRemainingTime(getter.User_Id, getter.CourseID, getter.VideoID, getter.Total_Time, getter.Remaining_Time, getter.Token);
        }
        async void UpdateRemainingTime(string User_Id, string CourseID, string VideoID, string Total_Time, string Remaining_Time, string Token)
        {
            var result = ApiClient.UpdateRemainingTime(User_Id, CourseID, VideoID, Total_Time, Remaining_Time, Token);
            try
            {
                // The API call starts on the worker thread, and its result is awaited on the
                // dispatcher. Exceptions inside the async lambda are not caught by the surrounding
                // try, so the lambda catches a failed call itself.
                Dispatcher.Invoke(new Action(async () =>
                {
                    try { var jsonElement = (await result).data; } catch { }

                }));

            }
            catch { }
            // The counter updatesSinceCollect is shared across calls, so a full GC is forced on
            // roughly every 22nd remaining-time update.
            if (updatesSinceCollect > 20)
            {
                GC.Collect();
                updatesSinceCollect = 0;
            }
            else
            {
                updatesSinceCollect = updatesSinceCollect + 1;
            }

        }
        #endregion


        int updatesSinceCollect = 0;
        private void PlayPauseChange(object? sender, EventArgs e)
        {
        }
        BackgroundWorker BackgroundWorkerSecurity = null;
        private void BackgroundWorkerSecurity_DoWork(object sender, DoWorkEventArgs e)
        {
            getMultipleDisplayDedect();
        }

        DispatcherTimer TimerSecurity = null;
        public void TimerSecurity_Tick(object? sender, EventArgs e)
        {
            // A tick is skipped while the previous WMI query is still running. RunWorkerAsync
            // would throw if the worker were busy.
            if (BackgroundWorkerSecurity.IsBusy == false)
            {
                BackgroundWorkerSecurity.RunWorkerAsync();
            }

        }
        public void getMultipleDisplayDedect()
        {
            ManagementObjectCollection monitors;
            using (var searcher = new ManagementObjectSearcher("Select * from Win32_DesktopMonitor"))
            {
                monitors = searcher.Get();
            }

            // Win32_DesktopMonitor returns one entry per monitor that WMI reports. Any count above
            // one closes the window and ends the whole process.
            if (monitors.Count > 1)
            {
                // This can run on the BackgroundWorkerSecurity thread, so all UI and WebView2 work
                // is marshalled to the dispatcher. The WebView2 control is disposed before Close
                // so the video stops at once.
                Dispatcher.Invoke(() =>
                {
                    webView.Visibility = Visibility.Hidden;
                    jw_PlayerTimer.Stop();
                    webView.Dispose();
                    watermarkWindow.Hide();
                    this.Close();
                    MessageBox.Show("Multiple monitor detected." + "\n" + "Total monitors :" + monitors.Count, "", MessageBoxButton.OK);
                    // Environment.Exit runs after the modal MessageBox returns, so the process
                    // stays alive until the user dismisses the message.
                    Environment.Exit(0);
                });
            }
        }

        private void VideoStartTimer_Tick(object? sender, EventArgs e)
        {
            if (WebReady == true)
            {
                VideoStartTimer.Stop();
                jw_player(address);
                return;
            }
        }

        /// <summary>
        /// Loads the video page once the view is ready: the saved resume position is read back,
        /// the view navigates to URL and polling starts.
        /// </summary>
        public void jw_player(string URL)
        {
            try
            {
                Load_Video_Resume_File();
                webView.CoreWebView2.Navigate(URL);
                jw_PlayerTimer.Start();
            }
            catch { }
        }

        /// <summary>
        /// Reads back the list that Save_Video_Resume_File writes, from the user's resume file. A
        /// missing or unreadable file gives an empty list. The list is given an entry for the
        /// current video when it has none, so the lookup on each tick always finds one. A saved
        /// position above zero is sought once the duration is known, except on a live video, which
        /// is never sought.
        /// </summary>
        private void Load_Video_Resume_File()
        {
            VideoResumePath = Helper.Create_LocalData_Temp_File("Resume_Video_Info_" + userid + ".json");
            try
            {
                VideoPlayBack = JsonConvert.DeserializeObject<List<Resume_Video_Info>>(File.ReadAllText(VideoResumePath)) ?? new List<Resume_Video_Info>();
            }
            catch
            {
                VideoPlayBack = new List<Resume_Video_Info>();
            }
            Resume_Video_Info entry = VideoPlayBack.FirstOrDefault(_videoinfo => _videoinfo.video_id.Contains(videoid));
            if (entry == null)
                VideoPlayBack.Add(new Resume_Video_Info() { video_id = videoid, course_id = courseid });
            else if (!islive && double.TryParse(entry.last_played_seconds, out resumeSeconds) && resumeSeconds > 0)
                resumePending = true;
        }

        /// <summary>
        /// Runs on each polling tick of a live video and hands the tick on to the dashboard's
        /// feedback check.
        /// </summary>
        private void get_timingsforlive_Feedback()
        {
            Check_Feedback_Triger_Time_and_Show?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Ends the session when the window closes: polling and the checks stop, the position is
        /// saved to the resume file and the dashboard is told the watch time left, then the
        /// keyboard hook, the WebView and the watermark window are released.
        /// </summary>
        private void Window_Closed(object sender, EventArgs e)
        {
            VideoStartTimer.Stop();
            jw_PlayerTimer.Stop();
            TimerSecurity.Stop();
            DisplayAndKeyCheckTimer.Stop();
            _hook.Dispose();
            try
            {
                Save_Video_Resume_File();
                updateremainingtime?.Invoke(this, EventArgs.Empty);
            }
            catch { }
            try
            {
                webView.Dispose();
                watermarkWindow.Close();
            }
            catch { }
        }

        /// <summary>
        /// The dashboard ends the player with this; closing the window runs Window_Closed.
        /// </summary>
        public void dispose()
        {
            Close();
        }

        public bool IsPlaying
        {
            get { return isplaying; }
        }

        public bool IsReady
        {
            get { return WebReady && mediaOpened; }
        }

        public void Play()
        {
            try
            {
                isplaying = true;
                webView.CoreWebView2.ExecuteScriptAsync("document.querySelector('.video-stream').play()");
            }
            catch { }
        }

        public void Pause()
        {
            try
            {
                isplaying = false;
                webView.CoreWebView2.ExecuteScriptAsync("document.querySelector('.video-stream').pause()");
            }
            catch { }
        }

        /// <summary>
        /// The dashboard's check tick calls this on every open viewer (Dashboard.ChatAndViewerEvents.cs,
        /// PlayerCheck_Tick); PausePlayerUnderDialog_Tick (Dashboard.JwBookmarkAndFeedback.cs), the tick of the
        /// bookmark dialog timers, pauses the VedioPlayer and hides its watermark while a dialog covers it.
        /// It re-checks the player's licence to play: while the
        /// watermark that marks the video is hidden (markhide) or off the screen, the video is
        /// paused again, so nothing started from the page, a key or a stray Play runs it unmarked.
        /// It never starts or allows playback, and reads or makes no key.
        /// </summary>
        public void testupdateLicenseKeyForTestingPurpality()
        {
            if (watermarkHidden || watermarkWindow.IsVisible == false)
            {
                Pause();
            }
        }

        private void webView21_CoreWebView2InitializationCompleted(object? sender, CoreWebView2InitializationCompletedEventArgs e)
        {
            if (e.InitializationException != null)
            {
                WebReady = false;
                return;
            }
            // Only stylesheet requests from that host pattern raise WebResourceRequested. No
            // handler for that event is attached here.
            webView.CoreWebView2.AddWebResourceRequestedFilter("https://*.dropbox.com/*", CoreWebView2WebResourceContext.Stylesheet);
            webView.DefaultBackgroundColor = System.Drawing.Color.Transparent;
            webView.CoreWebView2.PermissionRequested += (sender, args) =>
            {
                // Camera, microphone and geolocation are left at Default, which lets WebView2
                // prompt or deny as it normally does. Every other permission kind is granted
                // without asking.
                if (args.PermissionKind == CoreWebView2PermissionKind.Camera ||
                    args.PermissionKind == CoreWebView2PermissionKind.Microphone ||
                    args.PermissionKind == CoreWebView2PermissionKind.Geolocation)
                {
                    args.State = CoreWebView2PermissionState.Default;
                    return;
                }
                args.State = CoreWebView2PermissionState.Allow;
            };
            WebReady = true;
        }

        private void webView21_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
        }
        private void webView21_Loaded(object sender, RoutedEventArgs e)
        {
        }
        private void Video_Player_MediaOpened(object sender, RoutedEventArgs e)
        {
        }
        private void Navigation_Pointer_MouseMove(object sender, MouseEventArgs e)
        {
        }
        private void Navigation_Pointer_MouseLeave(object sender, MouseEventArgs e)
        {
        }
        private void Navigation_Pointer_MouseDown(object sender, MouseButtonEventArgs e)
        {
        }
        private void Navigation_Mouse_Enter(object sender, MouseEventArgs e)
        {
        }
        private void Window_Activated(object sender, EventArgs e)
        {
            var _windowInteropHelper = new WindowInteropHelper(this);
            var _windowHandle = _windowInteropHelper.Handle;
            // Excludes the window from screen capture. It is set again on every activation so the
            // affinity is in place whenever the window regains focus.
            uint WDA_EXCLUDEFROMCAPTURE = 0x00000011;
            SetWindowDisplayAffinity(_windowHandle, WDA_EXCLUDEFROMCAPTURE); // this make screen capture ignore the app.

            // The flag allows the WebView2 environment to be created only once. It is cleared
            // before the create call so that activations raised while Wait pumps messages do not
            // start a second environment.
            if (flag_backgroundWorker)
            {
                flag_backgroundWorker = false;
                Wait(Create_WebView2_Environment());

                return;
            }
        }

        private void Wait(Task environment)
        {

            // Blocks the UI thread until CoreWebView2InitializationCompleted sets WebReady,
            // pumping messages with DoEvents so that the event can still be delivered. If
            // initialization fails, WebReady stays false and the loop ends when the environment
            // call has finished.
            while (WebReady == false && environment.IsCompleted == false)
            {
                System.Windows.Forms.Application.DoEvents();
            }

        }
        private void _FullScreen_Out_MouseDown(object sender, MouseButtonEventArgs e)
        {
            var chattingWindow = chatPanel.Children[0] as ChattingWindow;

            this.WindowStyle = WindowStyle.SingleBorderWindow; ;
            // The chat column is set back to 400 only when the chat feedback is visible. This
            // depends on a ChattingWindow being the first child of chatPanel.
            chatColumn.Width = new GridLength(chattingWindow.feedback_visible == false ? 0 : 400);
            chatShowImage.ToolTip = "Full Screen Mode" + " ( F8 )";
            chatShowImage.Visibility = Visibility.Visible;
            chatHideImage.Visibility = Visibility.Hidden;
            chatcheck = false;
            contentGrid.Margin = new System.Windows.Thickness(0);
            chattingWindow.Begin_Message_Resetting();
        }

        private void _FullScreen_In_MouseDown(object sender, MouseButtonEventArgs e)
        {


            this.WindowStyle = WindowStyle.None;
            chatColumn.Width = new GridLength(0);
            chatHideImage.ToolTip = "Normal Mode" + " ( F8 )";
            chatHideImage.Visibility = Visibility.Visible;
            chatShowImage.Visibility = Visibility.Hidden;
            contentGrid.Margin = new System.Windows.Thickness(0);
            chatcheck = true;
        }
        private void Navigation_Bar_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                if (Mouse.LeftButton == MouseButtonState.Pressed)
                {
                }


            }
            catch
            {

            }

        }
        private void Window_StateChanged(object sender, EventArgs e)
        {
            // Minimizing is undone at once, so the player window stays on screen.
            if (this.WindowState == System.Windows.WindowState.Minimized)
            {
                this.WindowState = System.Windows.WindowState.Normal;
            }
        }

        #region Event For UpdateRemainingTime API
        int check_if_duration_is_null = 0;

        public event EventHandler updateremainingtime;
        #endregion


        public void Save_Video_Resume_File()
        {
            // The folder is created first because WriteAllText does not create missing
            // directories. The whole list is rewritten on each save.
            FileInfo file = new FileInfo(VideoResumePath);
            if (!file.Directory.Exists) file.Directory.Create();

            File.WriteAllText(VideoResumePath, JsonConvert.SerializeObject(VideoPlayBack));
        }

        private void Image_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (chatcheck == true)
            {
                chatColumn.Width = new GridLength(0);
                chatHideImage.ToolTip = "Normal Mode" + " ( F8 )";
                chatShowImage.Visibility = Visibility.Visible;
                chatHideImage.Visibility = Visibility.Hidden;
                chatcheck = false;
            }
            else
            {
                try
                {
                    var chattingWindow = chatPanel.Children[0] as ChattingWindow;
                    chatColumn.Width = new GridLength(chattingWindow.feedback_visible == false ? 0 : 400);
                    chatShowImage.ToolTip = "Full Screen Mode" + " ( F8 )";
                    chatShowImage.Visibility = Visibility.Visible;
                    chatHideImage.Visibility = Visibility.Hidden;
                    chatcheck = false;
                    chattingWindow.Begin_Message_Resetting();
                }
                catch (Exception ex)
                {
                    string s = ex.Message;
                }
            }
        }

        private void webView21_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Marking mouse and key events as handled stops them from bubbling to the window from
            // the web view host.
            e.Handled = true;
        }

        private void Window_SourceInitialized(object sender, EventArgs e)
        {
            var helper = new WindowInteropHelper(this);
            // The hook can only be attached here or later, because the HWND does not exist before
            // SourceInitialized.
            var source = System.Windows.Interop.HwndSource.FromHwnd(helper.Handle);
            source.AddHook(WndProc);
        }

        private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            switch (msg)
            {
                case WM_SYSCOMMAND:
                    // The low four bits of a WM_SYSCOMMAND wParam are used by the system, so
                    // they are masked off before comparing with SC_MOVE.
                    int command = wParam.ToInt32() & 0xfff0;
                    if (command == SC_MOVE)
                    {
                        // Marking SC_MOVE as handled stops the window from being dragged or moved
                        // from the system menu. Every other message passes through unchanged
                        // because handled stays false.
                        handled = true;
                    }
                    break;
            }

            return IntPtr.Zero;
        }

        private void webView21_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            e.Handled = true;
        }


        private void webView21_NavigationCompleted(object? sender, CoreWebView2NavigationCompletedEventArgs e)
        {
            try
            {
                // The script and the watermark only apply once a real page has loaded. Live pages
                // click the live badge to jump to the live edge, and other pages start the video
                // element.
                if (webView.Source.AbsoluteUri != "about:blank")
                {
                    if (islive == true)
                    {
                        var s1 = webView.CoreWebView2.ExecuteScriptAsync("document.getElementsByClassName('ytp-live-badge ytp-button')[0].click();");
                        watermarkWindow.Show();
                    }
                    else
                    {
                        var s = webView.CoreWebView2.ExecuteScriptAsync("document.querySelector('.video-stream').play()");
                        isplaying = true;
                        watermarkWindow.Show();
                    }
                }
            }
            catch (Exception ex)
            {

            }
        }

        private void gridplayer_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            var player_width = videoColumn.ActualWidth;
            var player_height = videoRow.ActualHeight;
            // The watermark window is placed in screen coordinates, 64 units below the top of the
            // web view, and sized to the video cell.
            System.Windows.Point location = webView.PointToScreen(new System.Windows.Point(0, 64));
            watermarkWindow.Change_Size_and_Location(new System.Windows.Size(player_width, player_height), location, new System.Windows.Size(ActualWidth, ActualHeight));

        }

        private void Navigation_Bar_MouseLeave(object sender, MouseEventArgs e)
        {

        }
        private void Navigation_Bar_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
        }



        private void EnsureHttps(object? sender, CoreWebView2NavigationStartingEventArgs args)
        {
        }
        async Task Create_WebView2_Environment()
        {
            try
            {
                var tempPath = Path.GetTempPath();
                // The fourth argument allows single sign-on with the OS primary account. The user
                // data folder is the system temp path, so browser data is shared with any other
                // app that uses the same folder.
                CoreWebView2EnvironmentOptions options = new CoreWebView2EnvironmentOptions(null, null, null, true);
                CoreWebView2Environment webView2Environment = await CoreWebView2Environment.CreateAsync(null, tempPath, options);

                // The view is initialised with this environment before any Source is set; setting
                // Source first would start a default initialisation and make this call throw.
                // ConfigureAwait(true) keeps the rest of this method on the UI thread.
                await webView.EnsureCoreWebView2Async(webView2Environment).ConfigureAwait(true);
                webView.CoreWebView2.WebMessageReceived += UpdateAddressBar;
                // The view starts on about:blank, which the NavigationCompleted handler skips;
                // jw_player loads the video page once the view is ready.
                webView.Source = new Uri("about:blank");

                // Clearing localStorage after each start means the page keeps no stored state
                // between sessions.
                await webView.CoreWebView2.ExecuteScriptAsync("localStorage.clear()");

                tempPath = string.Empty;
                options = null;
                webView2Environment = null;
            }
            catch
            {

            }

        }

        private void PlayerTime(object sender, EventArgs e)
        {
            try
            {
                // The first read of the video's duration with a non-null result stores it as
                // duration and as the progress bar maximum. mediaOpened then blocks further
                // reads until duration is found to be zero again.
                if (mediaOpened == false)
                {
                    // ExecuteScriptAsync returns JSON, so a missing element or an unset value
                    // comes back as the string "null". Both continuations check for that before
                    // converting.
                    webView.CoreWebView2.ExecuteScriptAsync("document.querySelector('.video-stream').duration").ContinueWith(t =>
                    {
                        if (!t.IsFaulted)
                        {
                            var d = t.Result;

                            // ContinueWith runs on a thread-pool thread. Fields and controls are
                            // only touched inside Dispatcher.Invoke.
                            Dispatcher.Invoke(() =>
                            {
                                if (d != "null")
                                {
                                    this.duration = Convert.ToDouble(d, CultureInfo.InvariantCulture);
                                    progressBar.Maximum = duration;
                                    mediaOpened = true;

                                    // The resume seek is delayed until the video reports a value,
                                    // so that setting currentTime is not lost on a stream that is
                                    // not ready. The seconds are truncated, for example 125.9
                                    // becomes 125.
                                    if (resumePending)
                                    {
                                        string script = "document.querySelector('.video-stream').currentTime=" + ((int)resumeSeconds).ToString() + ";";
                                        var seek = webView.CoreWebView2.ExecuteScriptAsync(script);
                                        resumePending = false;
                                    }
                                }
                            });
                        }
                    });
                }
                webView.CoreWebView2.ExecuteScriptAsync("document.querySelector('.video-stream').currentTime").ContinueWith(t =>
                {
                    if (!t.IsFaulted)
                    {
                        var d = t.Result;

                        Dispatcher.Invoke(() =>
                        {
                            if (d != "null")
                            {
                                this.current = Convert.ToDouble(d, CultureInfo.InvariantCulture);
                                currenttime = this.current.ToString(CultureInfo.InvariantCulture) ?? "";

                                // A zero duration clears mediaOpened, so the next tick
                                // reads it again. Progress and resume data are not updated until
                                // it is set.
                                if (duration == 0)
                                {
                                    mediaOpened = false;
                                    return;
                                }

                                // This updates the in-memory resume entry whose video_id contains
                                // videoid. It is written to disk only when Save_Video_Resume_File
                                // is called. Load_Video_Resume_File keeps such an entry in the
                                // list, so the lookup always finds one.
                                VideoPlayBack.FirstOrDefault(_videoinfo => _videoinfo.video_id.Contains(videoid)).last_played_seconds = ((int)current).ToString() ?? "";
                                TimeSpan time = TimeSpan.FromSeconds(current);
                                string str = string.Format("{0:D2}:{1:D2}:{2:D2}", time.Hours, time.Minutes, time.Seconds);
                                progressBar.Value = current;
                                // The watch time left is reported whenever the position has moved
                                // since the last report, so a paused video sends nothing.
                                remaningtime = ((int)(duration - current)).ToString();
                                if (lastCurrentTime != current)
                                {
                                    lastCurrentTime = current;
                                    UpdateRemainingTimeInBackground();
                                }
                                // Zero-valued leading parts are dropped and parts are not
                                // zero-padded. For example, 3725 seconds shows as "1:2:5" and 65
                                // seconds shows as "1:5".
                                timeLabel.Content = "Duration : " + ConvertSecondsToTime(Convert.ToInt32(current));

                                if (islive == true)
                                {
                                    get_timingsforlive_Feedback();
                                }
                                try
                                {
                                    if (watermarkHidden == true)
                                    {
                                    }

                                    // The watermark is a separate window, so it is raised to the
                                    // top on every tick to keep it above the player.
                                    watermarkWindow.Make_Topmost();


                                }
                                catch { }

                            }
                        });
                    }
                });

            }
            catch
            {

            }

        }


        public event EventHandler EnableBookmarkHalder;
        public void markhide()
        {
            try
            {
                watermarkHidden = true;
                watermarkWindow.Hide();
            }
            catch
            {

            }
        }

        int duration_count = 0;

        private void UpdateRemainingTimeInBackground()
        {
            // An update is skipped when the previous one is still running, so at most one request
            // is in flight.
            if (VideoTimeUpdatingBackgroundWorker.IsBusy == false)
            {
                // The fields are copied into an argument object so the worker reads a snapshot
                // taken on the UI thread.
                var getter = new VideoTimeUpdateArgs
                {
                    User_Id = userid,
                    CourseID = courseid,
                    VideoID = videoid,
                    Total_Time = totaltiming,
                    Remaining_Time = remaningtime,
                    Token = jwt
                };
                VideoTimeUpdatingBackgroundWorker.RunWorkerAsync(getter);
            }
        }

        private void UpdateAddressBar(object? sender, CoreWebView2WebMessageReceivedEventArgs args)
        {
            string uri = args.TryGetWebMessageAsString();
            // The incoming message is ignored and always answered with the current address.
            uri = address;
            webView.CoreWebView2.PostWebMessageAsString(uri);
        }

        public void markshow()
        {
            try
            {
                watermarkHidden = false;
                watermarkWindow.Show();

            }
            catch
            {

            }
        }

        private class VideoTimeUpdateArgs
        {
            public string User_Id { get; set; } = string.Empty;
            public string CourseID { get; set; } = string.Empty;
            public string VideoID { get; set; } = string.Empty;
            public string Total_Time { get; set; } = string.Empty;
            public string Remaining_Time { get; set; } = string.Empty;
            public string Token { get; set; } = string.Empty;
        }


    }
}
