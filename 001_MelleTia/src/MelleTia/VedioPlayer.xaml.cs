/*
 * Plays one course video inside a WPF window by hosting a WebView2 page whose element p1 exposes a
 * Vjs player, and drives that page by injecting scripts. The constructor sets up three timers: one
 * waits for the view to load and then calls player, one polls the page each second for the ready
 * duration and the current time, and one checks how many processes named vidplay.exe are running.
 * Each time reading updates the progress bar and clock and the in-memory resume list. When the
 * position has moved, it also starts a background report of the time left. The list is written to
 * a per-user JSON file on close. A separate watermark window is sized over the video, hidden and
 * shown around menus and dialogs, and raised each tick, while handlers mark key and mouse presses
 * on the view as handled and undo moving and minimising the window.
 */
using Microsoft.Web.WebView2.Core;
using MelleTia.Modals;
using Newtonsoft.Json;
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
using System.Windows.Threading;

namespace MelleTia
{

    public partial class VedioPlayer : System.Windows.Window, INotifyPropertyChanged
    {
        
        /// <summary>
        /// URL of the page that holds the player; VideoStartTimer_Tick passes it to player, and
        /// UpdateAddressBar sends it back to the page whenever the page posts a message.
        /// </summary>
        public string address;

        /// <summary>
        /// Polling timer ticking each second into PlayerTime; it is started only at the end of
        /// player, after the view is initialised and the page requested.
        /// </summary>
        DispatcherTimer timer = new DispatcherTimer();
        /// <summary>
        /// True from a press on the volume bar until the button is released; Volume_Bar_MouseMove
        /// follows the pointer only while it is set.
        /// </summary>
        private bool is_dragging_Volume_Bar;
        /// <summary>
        /// Length of the video in seconds, read from the page's ready attribute; it stays 0 until
        /// then, and a 0 here makes a time reading clear _mediaOpened.
        /// </summary>
        public double duration;
        /// <summary>
        /// Last position in seconds read from the page's time attribute, set by PlayerTime and by
        /// the ten-second skip handlers.
        /// </summary>
        public double current;
        /// <summary>
        /// False until a ready attribute has been read; while false, each PlayerTime tick asks the
        /// page for it again.
        /// </summary>
        bool _mediaOpened = false;
        public string currenttime = "";
        public string videoid;
        public string courseid;
        public string token;
        public string userid;
        public string totaltiming;
        public string errormessagge;
        public string jwt;
        public MemoryStream postDataStream;
        /// <summary>
        /// chatcheck is true while the chat column is open at full width; islive turns off seeking
        /// and resuming and hands each tick to the feedback check.
        /// </summary>
        public bool chatcheck, islive;
        private frmVideoOverlay videoOverlay;
        private BackgroundWorker VideoTimeUpdatingBackgroundWorker;
        private watermark watermarkWindow;
        public string remaningtime;

        public event EventHandler LogoutHalder;
        public event EventHandler EnableBookmarkHalder;

        public bool enablecheck;
        /// <summary>
        /// Set by Load_Video_Resume_File when a saved position above zero exists; PlayerTime seeks
        /// to resume_Seconds once and then clears it.
        /// </summary>
        private bool is_Resume_Pending;
        private string input_video_resume_path;
        private double resume_Seconds;
        /// <summary>
        /// Positions for every video of this user, matched by video and course id; PlayerTime
        /// updates the current entry each tick and Save_Video_Resume_File writes the whole list.
        /// </summary>
        private List<Resume_Video_Info> Video_Resume_List = new List<Resume_Video_Info>();
        /// <summary>
        /// Checks every 500 ms whether the view has loaded, so that player runs only after the
        /// window and its WebView exist.
        /// </summary>
        private System.Windows.Threading.DispatcherTimer VideoStartTimer = new System.Windows.Threading.DispatcherTimer();
        /// <summary>
        /// Disposed in Window_Closed together with the timers being stopped.
        /// </summary>
        GlobalKeyboardHook hook = new GlobalKeyboardHook();
        private bool is_volume_changed;

        /// <summary>
        /// Only wires the timers and workers; nothing is loaded here. The process check starts
        /// right away, before any video is requested, while the polling timer stays stopped until
        /// player starts it.
        /// </summary>
        public VedioPlayer()
        {
            InitializeComponent();
            // The watermark window exists before anything shows, hides or places it.
            watermarkWindow = new watermark();
            timer.Interval = TimeSpan.FromSeconds(1);
            timer.Tick += PlayerTime;
            VideoStartTimer.Interval = TimeSpan.FromMilliseconds(500);
            VideoStartTimer.Tick += VideoStartTimer_Tick;
            TimerSecurity = new DispatcherTimer() { Interval = TimeSpan.FromSeconds(1) };
            TimerSecurity.Tick += TimerSecurity_Tick;
            SecuirtyBackWorker.DoWork += BackgroundWorkerSecurity_DoWork;
            VideoTimeUpdatingBackgroundWorker = new BackgroundWorker();
            VideoTimeUpdatingBackgroundWorker.DoWork += VideoTimeUpdatingBackgroundWorker_DoWork;
            VideoStartTimer.Start();
            TimerSecurity.Start();
        }

        /// <summary>
        /// Waits until the view is loaded, by which time the caller has set address and the other
        /// public fields, then loads the address and stops itself so that this happens only once.
        /// </summary>
        private void VideoStartTimer_Tick(object sender,EventArgs e)
        {
            if (webView.IsLoaded)
            {
                VideoStartTimer.Stop();
                player(address);
            }
        }

        /// <summary>
        /// Swaps which of the play and pause images is visible; after each call exactly one of them
        /// is shown, whatever the starting state.
        /// </summary>
        private void PlayPauseChange(object sender,EventArgs e)
        {
            if (playImage.Visibility == Visibility.Hidden)
            {
                playImage.Visibility = Visibility.Visible;
                pauseImage.Visibility = Visibility.Hidden;
            }
            else
            {
                pauseImage.Visibility = Visibility.Visible;
                playImage.Visibility = Visibility.Hidden;
            }
        }

        
        /// <summary>
        /// Answers every message the page posts with the address field; the text received is read
        /// and then replaced, so the reply never depends on it.
        /// </summary>
        private void UpdateAddressBar(object sender, Microsoft.Web.WebView2.Core.CoreWebView2WebMessageReceivedEventArgs args)
        {
            String uri = args.TryGetWebMessageAsString();
            uri = address;
            webView.CoreWebView2.PostWebMessageAsString(uri);
        }

        private void EnsureHttps(object sender, Microsoft.Web.WebView2.Core.CoreWebView2NavigationStartingEventArgs args)
        {
        }

        /// <summary>
        /// Creates the WebView2 environment with the user data kept in the temp folder and
        /// extensions disabled, initialises the view with it, then adds a script that runs in every
        /// page it loads. The script blocks the page context menu and raises alerts on visibility
        /// changes. The saved resume position is read back, the view navigates to URL and polling
        /// starts. All errors are swallowed, so a failed initialisation leaves the view blank
        /// without any message.
        /// </summary>
        public async void player(string URL)
        {
            try
            {
                string browserExecutableFolder = "";
                CoreWebView2Environment webView2Environment = null;
                var tempDir = System.IO.Path.GetTempPath();
                CoreWebView2EnvironmentOptions options = new CoreWebView2EnvironmentOptions("--disable-extensions");
                // The temp folder is the user data folder, so the browser profile for this view is
                // stored under the user's temp path.
                webView2Environment = await CoreWebView2Environment.CreateAsync(browserExecutableFolder, tempDir, options);

                // The view is initialised with this environment before any Source is set; setting
                // Source first would start a default initialisation and make this call throw.
                await webView.EnsureCoreWebView2Async(webView2Environment);

                // Attached only after initialisation, since CoreWebView2 is null until
                // EnsureCoreWebView2Async has completed.
                webView.CoreWebView2.WebMessageReceived += UpdateAddressBar;

                String javascriptCode =

                "window.addEventListener('message', event => {                                                                                          " +
                    "const uri = (event && event.data);                                                                                                    " +

                "});                                                                                                                                    " +

                "document.addEventListener('contextmenu', e => {" +
                    "   alert('Blocked'); e.preventDefault(); e.stopPropagation(); e.stopImmediatePropagation(); return false;" +
                "}); " +
                "" +
                "document.addEventListener(\"visibilitychange\", function() {" +

                "if (document.visibilityState == \"hidden\") {" +
                "   alert(\"hidden\");" +
                "} else {" +
                    "   alert(\"visible\");" +
                "}" +
            "});"
            ;

                // Registered before Source is set, so the script runs in the page the navigation
                // below loads and in every later one; the returned script id is not used
                // afterwards.
                string result2 = await webView.CoreWebView2.AddScriptToExecuteOnDocumentCreatedAsync(javascriptCode);

                // The resume list is read before navigating, so is_Resume_Pending is settled
                // before the first PlayerTime tick can read a duration.
                Load_Video_Resume_File();
                webView.Source = new Uri(URL);
                // Polling starts only after the page is requested; until p1 answers, the ticks
                // simply get null back.
                timer.Start();
            }
            catch { }

        }

        /// <summary>
        /// Creates a fresh environment with the default browser and the temp folder, clears Source
        /// and initialises the view again. Unlike player, it runs its script with
        /// ExecuteScriptAsync, which acts only on the document current at that moment. Its message
        /// listener navigates the page to any received text that differs from the current location.
        /// Window_Activated calls it when for_minimize is set and then waits in
        /// Wait_For_WebView2_Loaded. All errors are swallowed.
        /// </summary>
        async void InitializeWebViewEnvironment()
        {
            try
            {
                var tempDir = System.IO.Path.GetTempPath();
                CoreWebView2EnvironmentOptions options = new CoreWebView2EnvironmentOptions("--disable-extensions");
                CoreWebView2Environment e = await CoreWebView2Environment.CreateAsync(null, tempDir, options);

                webView.Source = null;

                await webView.EnsureCoreWebView2Async(e);
                webView.CoreWebView2.WebMessageReceived += UpdateAddressBar;

                string s = await webView.CoreWebView2.ExecuteScriptAsync(
                    "window.addEventListener('message', event => {" +
                    "const uri = (event && event.data);" +
                    "if (uri && uri !== document.location) {" +
                    "  document.location = uri;" +
                    "}" +
                    "});" +

                "document.addEventListener('contextmenu', e => {" +
                    "   e.preventDefault(); e.stopPropagation(); e.stopImmediatePropagation(); return false;" +
                    "});"
                );
            }
            catch { }
        }

        int avc = 0;
        int qualitychangecheck = 0;
        /// <summary>
        /// Position at the last remaining-time report; it is null at first, so the first reading
        /// after the duration is known always starts a report.
        /// </summary>
        double? lastPlayerTime;
        int chartTickcheck = 0;
        bool bufferingstart = true;
        int bufferchangecheck = 0;
        /// <summary>
        /// Runs each second on the UI thread. Each ExecuteScriptAsync result is handled in a
        /// ContinueWith that runs off the UI thread, so every use of controls and fields is
        /// marshalled back through Dispatcher.Invoke. A faulted script task is ignored and the next
        /// tick tries again. The outer try covers only starting the calls, not the continuations.
        /// </summary>
        private void PlayerTime(object sender, EventArgs e)
        {

            try
            {
                // Until the page's p1 element reports a "ready" attribute, the duration is
                // unknown. ExecuteScriptAsync returns the JSON text "null" when the attribute is
                // missing, which is why the result is compared with that string rather than with a
                // null reference; a present value arrives as a JSON string ("\"12.5\"") and is read
                // from that JSON before it is converted.
                if (_mediaOpened == false)
                {
                    var ResponseJson2 = webView.CoreWebView2.ExecuteScriptAsync(
                    "document.getElementById(\"p1\").getAttribute(\"ready\");"

                    );
                    ResponseJson2.ContinueWith(t =>
                    {
                        if (!t.IsFaulted)
                        {
                            string result = t.Result;
                            base.Dispatcher.Invoke(new Action(() =>
                            {
                                if (result != "null")
                                {
                                    // Example: a result of "125.5" becomes 125.5 through the
                                    // invariant culture, so a decimal point parses the same on any
                                    // system locale.
                                    duration = Convert.ToDouble(JsonConvert.DeserializeObject<string>(result), CultureInfo.InvariantCulture);
                                    // The bar's range is the video length in seconds, so its Value
                                    // can be set straight from the current time.
                                    progressBar.Maximum = duration;
                                    _mediaOpened = true;
                                    if (is_Resume_Pending)
                                    {
                                        // The saved position is truncated to whole seconds before
                                        // seeking, so 125.7 becomes 125. The flag is cleared
                                        // without waiting for the script, so the seek is tried
                                        // only once.
                                        var Response = webView.CoreWebView2.ExecuteScriptAsync(
                                            "document.getElementById(\"p1\").Vjs.currentTime(" + ((int)resume_Seconds).ToString() + ");"
                                        );
                                        is_Resume_Pending = false;
                                    }
                                }
                            }));
                        }
                    });
                }

                var ResponseJson = webView.CoreWebView2.ExecuteScriptAsync(
                            "document.getElementById(\"p1\").getAttribute(\"time\");"

                            );
                ResponseJson.ContinueWith(t =>
                {
                    if (!t.IsFaulted)
                    {
                        string result = t.Result;
                        base.Dispatcher.Invoke(new Action(() =>
                        {
                            if (result != "null")
                            {
                                // current is read even before the duration is known, but the
                                // clock, resume list and report update only once duration is
                                // non-zero.
                                current = Convert.ToDouble(JsonConvert.DeserializeObject<string>(result), CultureInfo.InvariantCulture);
                                currenttime = current.ToString(CultureInfo.InvariantCulture);
                                // A zero duration means no usable ready value has been read, so
                                // _mediaOpened is cleared and the next tick asks for ready again.
                                if (duration == 0)
                                {
                                    _mediaOpened = false;
                                }
                                else
                                {
                                    // Load_Video_Resume_File keeps an entry for the current video
                                    // in the list, so this lookup always finds one.
                                    Video_Resume_List.Where(IsCurrentVideo).FirstOrDefault().last_played_seconds = ((int)current).ToString();
                                    // Example: current 3725.4 shows 01:02:05. The Days part is not
                                    // shown, so 90000 s (one day and one hour) shows 01:00:00.
                                    TimeSpan time = TimeSpan.FromSeconds(current);
                                    string timeString = string.Format("{0:00}:{1:00}:{2:00}", time.Hours, time.Minutes, time.Seconds);
                                    timeText.Text = timeString;
                                    progressBar.Value = current;
                                    // The watch time left is reported whenever the position has
                                    // moved since the last report, so a paused video sends nothing.
                                    remaningtime = ((int)(duration - current)).ToString();
                                    // Example: duration 600 and current 125.7 leave 474 (474.3
                                    // truncated). The comparison is on the double, so even a
                                    // fraction of a second of movement counts as moved.
                                    if (lastPlayerTime != current)
                                    {
                                        lastPlayerTime = current;
                                        Start_Video_Time_Updation();
                                    }
                                    // On a live video every tick is passed on to
                                    // Check_Feedback_Triger_Time_and_Show.
                                    if (islive)
                                    {
                                        Check_Live_Time();
                                    }
                                    try
                                    {
                                        // The watermark follows chatMenuItem only while
                                        // allow_to_hide_mediaplayer is true; markhide, markshow,
                                        // the speed menu and the restricted-play message set or
                                        // clear that flag to keep their own choice.
                                        if (allow_to_hide_mediaplayer == true)
                                        {
                                            if (chatMenuItem.IsVisible)
                                            {
                                                watermarkWindow.Hide();
                                            }
                                            else
                                            {
                                                watermarkWindow.Show();
                                            }
                                        }
                                        // Make_Topmost is called on every tick, whether or not the
                                        // watermark was just shown or hidden.
                                        watermarkWindow.Make_Topmost();
                                    }
                                    catch { }
                                    // The play and pause images are enabled only after the first
                                    // time reading with a known duration.
                                    playImage.IsEnabled = true;
                                    pauseImage.IsEnabled = true;
                                }
                            }
                        }));
                    }
                });

                
            }
            catch { }
        }

        public event EventHandler updateremainingtime;
        /// <summary>
        /// Runs on a pool thread with the TimeUpdateArguments snapshot taken by
        /// Start_Video_Time_Updation; a null from the cast would throw on the next line.
        /// </summary>
        private void VideoTimeUpdatingBackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            TimeUpdateArguments ba = e.Argument as TimeUpdateArguments;
            videoUpdateRemainingTime(ba.User_Id, ba.CourseID, ba.VideoID, ba.Total_Time, ba.Remaining_Time, ba.Token);
        }

        /// <summary>
        /// Writes the whole resume list as JSON, replacing the file, and creates its folder first
        /// if needed. input_video_resume_path is set only by Load_Video_Resume_File, so calling
        /// this before that has run throws; Window_Closed catches it.
        /// </summary>
        public void Save_Video_Resume_File()
        {
            FileInfo videomappingfile = new FileInfo(input_video_resume_path);
            if (videomappingfile.Directory.Exists == false)
                videomappingfile.Directory.Create();
            File.WriteAllText(input_video_resume_path, JsonConvert.SerializeObject(Video_Resume_List));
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
            // The file name carries userid, so each user keeps a separate list;
            // Save_Video_Resume_File writes back to this same path.
            input_video_resume_path = Helper.Create_LocalData_Temp_File("Resume_Video_Info_" + userid + ".json");
            try
            {
                // A file whose JSON text is null deserialises to null, which the ?? turns into an
                // empty list, the same result a read or parse error gives below.
                Video_Resume_List = JsonConvert.DeserializeObject<List<Resume_Video_Info>>(File.ReadAllText(input_video_resume_path)) ?? new List<Resume_Video_Info>();
            }
            catch
            {
                Video_Resume_List = new List<Resume_Video_Info>();
            }
            Resume_Video_Info entry = Video_Resume_List.Where(IsCurrentVideo).FirstOrDefault();
            if (entry == null)
                Video_Resume_List.Add(new Resume_Video_Info() { video_id = videoid, course_id = courseid });
            else if (!islive && double.TryParse(entry.last_played_seconds, out resume_Seconds) && resume_Seconds > 0)
                is_Resume_Pending = true;
        }

        /// <summary>
        /// Both ids must match, so the same video id in two courses keeps two separate entries.
        /// </summary>
        private bool IsCurrentVideo(Resume_Video_Info info)
        {
            return info.video_id == videoid && info.course_id == courseid;
        }

        /// <summary>
        /// Runs on each polling tick of a live video, where jw_Player runs
        /// get_timingsforlive_Feedback, and hands the tick on to the dashboard's feedback check.
        /// </summary>
        private void Check_Live_Time()
        {
            Check_Feedback_Triger_Time_and_Show?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler Check_Feedback_Triger_Time_and_Show;
        int feedbackcheck = 0;
        /// <summary>
        /// Counts remaining-time reports since the last forced collection; videoUpdateRemainingTime
        /// reads and resets it.
        /// </summary>
        int updatesSinceCollect = 0;

        /// <summary>
        /// Runs the same shutdown as closing, but this call does not close the window itself.
        /// </summary>
        public void Stop()
        {
            Window_Closed(null, null);
        }

        /// <summary>
        /// Ends the session when the window closes (Stop runs it too): polling and the process
        /// check stop, the position is saved to the resume file and the dashboard is told the watch
        /// time left, then the keyboard hook, the WebView and the watermark window are released.
        /// </summary>
        private void Window_Closed(object sender, EventArgs e)
        {
            // The timers stop first, so no tick runs against the view after it is disposed below.
            timer.Stop();
            VideoStartTimer.Stop();
            TimerSecurity.Stop();
            hook.Dispose();
            try
            {
                // Saving and notifying have their own try, so a failure there still lets the view
                // and the watermark be released.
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
        /// The dashboard ends the player with either call; closing the window runs Window_Closed.
        /// </summary>
        public void dispose()
        {
            Close();
        }

        public void Close_Application(object sender, MouseButtonEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Starts the request through ApiClient and does not await the returned task, so DoWork
        /// returns once the call hands back its task. The counter forces a full garbage collection
        /// on every twelfth call: it counts from 0 to 11 over eleven calls, and the twelfth sees 11
        /// &gt; 10, collects and resets to 0.
        /// </summary>
        private void videoUpdateRemainingTime(string User_Id, string CourseID, string VideoID, string Total_Time, string Remaining_Time, string Token)
        {
            Task<UpdateRemainingTimePositiveServerResponse> response = ApiClient.UpdateRemainingTime(User_Id, CourseID, VideoID, Total_Time, Remaining_Time, Token);

            if (updatesSinceCollect > 10)
            {
                GC.Collect();
                updatesSinceCollect = 0;
            }
            else
            {
                updatesSinceCollect += 1;
            }
        }

        private void Start_Video_Time_Updation()
        {
            // While a report is still running, a new one is skipped rather than queued; the next
            // moved position tries again.
            if (VideoTimeUpdatingBackgroundWorker.IsBusy == false)
            {
                // The fields are copied now, on the UI thread, so the worker sends the values of
                // this tick even if they change while it runs.
                TimeUpdateArguments ba = new TimeUpdateArguments() { User_Id = userid, CourseID = courseid, VideoID = videoid, Total_Time = totaltiming, Remaining_Time = remaningtime, Token = jwt };
                VideoTimeUpdatingBackgroundWorker.RunWorkerAsync(ba);
            }
        }

        /// <summary>
        /// Builds unpadded text from the parts that are non-zero: 3725 gives "1:2:5", 65 gives
        /// "1:5", 5 gives "5", and 90061 gives "1 days 1:1:1".
        /// </summary>
        private string FormatTimeSpan(int seconds)
        {
            string suffix = "";
            TimeSpan timespan = TimeSpan.FromSeconds(seconds);
            if (timespan.Days > 0) { suffix += timespan.Days.ToString() + " days "; }
            if (timespan.Hours > 0) { suffix += timespan.Hours.ToString() + ":"; }
            if (timespan.Minutes > 0) { suffix += timespan.Minutes.ToString() + ":"; }
            suffix += timespan.Seconds.ToString();
            return suffix;
        }

        

        private void webView21_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            
        }

        /// <summary>
        /// Set by Restrict_Play and cleared by Allow_Play; while true, play requests are refused
        /// and the dashboard check pauses the video again.
        /// </summary>
        bool is_Play_Restricted = false;
        public bool isplaying;
        /// <summary>
        /// Starts false, so the tick leaves the watermark alone until the speed menu or the
        /// restricted-play message sets it true.
        /// </summary>
        bool allow_to_hide_mediaplayer;

        double _Volume;
        /// <summary>
        /// Raises PropertyChanged on every set, even when the value is unchanged; the seek handlers
        /// also store their computed positions here.
        /// </summary>
        public double Volume
        {
            get { return _Volume; }
            set
            {
                _Volume = value;
                OnPropertyChanged("Volume");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public bool IsPlaying
        {
            get { return isplaying; }
        }

        /// <summary>
        /// True only after the view has finished initialising and the page has reported a duration.
        /// </summary>
        public bool IsReady
        {
            get { return isWebView2Loaded && _mediaOpened; }
        }

        /// <summary>
        /// Play goes through _Play_MouseDown, so a restricted video stays stopped.
        /// </summary>
        public void Play()
        {
            _Play_MouseDown(null, null);
        }

        public void Pause()
        {
            _Pause_MouseDown(null, null);
        }

        /// <summary>
        /// The dashboard's check tick calls this on every open viewer (Dashboard.ChatAndViewerEvents.cs,
        /// PlayerCheck_Tick); PausePlayerUnderDialog_Tick (Dashboard.JwBookmarkAndFeedback.cs), the tick of the
        /// bookmark dialog timers, pauses the VedioPlayer and hides its watermark while a dialog covers it.
        /// It re-checks the player's licence to play: while play
        /// is withdrawn (Restrict_Play) or the watermark that marks the video is off the screen, the
        /// video is paused again, so nothing started from the page, a key or a stray Play runs it
        /// unauthorised or unmarked. It never starts or allows playback, and reads or makes no key.
        /// </summary>
        public void testupdateLicenseKeyForTestingPurpality()
        {
            if (is_Play_Restricted || watermarkWindow.IsVisible == false)
            {
                _Pause_MouseDown(null, null);
            }
        }
        int speedchangecheck = 0;
        int menuTickcheck = 0;

        /// <summary>
        /// Does nothing while play is restricted. Otherwise it records isplaying and sets the
        /// attribute use_for_stop_use_for_pause to 1 on p1. Any failure, such as a view that is not
        /// yet initialised, is swallowed.
        /// </summary>
        public void _Play_MouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                if (is_Play_Restricted == false)
                {
                    isplaying = true;
                    var Response = webView.CoreWebView2.ExecuteScriptAsync(
                        "document.getElementById(\"p1\").setAttribute(\"use_for_stop_use_for_pause\",1);"
                    );
                }
            }
            catch { }
        }
        /// <summary>
        /// Hides and dims both images and stops the video; _Play_MouseDown then refuses until
        /// Allow_Play is called.
        /// </summary>
        public void Restrict_Play()
        {
            is_Play_Restricted = true;
            playImage.Visibility = Visibility.Hidden;
            playImage.Opacity = .7;
            pauseImage.Visibility = Visibility.Hidden;
            pauseImage.Opacity = .7;
            _Pause_MouseDown(pauseImage, null);
        }
        /// <summary>
        /// Clears the restriction before calling _Play_MouseDown, which would otherwise refuse;
        /// only the pause image is left visible.
        /// </summary>
        public void Allow_Play()
        {
            is_Play_Restricted = false;
            playImage.Visibility = Visibility.Hidden;
            playImage.Opacity = 1;
            pauseImage.Visibility = Visibility.Visible;
            pauseImage.Opacity = 1;
            _Play_MouseDown(playImage, null);
        }
        private void Volume_Pointer_MouseLeave(object sender, MouseEventArgs e)
        {
        }

        private void Volume_Pointer_MouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                if (Mouse.LeftButton == MouseButtonState.Pressed)
                {
                    // Example: a press at x = 60 on a bar 120 wide with Maximum 1 sets the volume
                    // to 0.5.
                    double curr = e.GetPosition(volumeBar).X;
                    double per = curr / volumeBar.ActualWidth;
                    Volume = per * volumeBar.Maximum;
                    volumeBar.Value = Volume;

                    var Response = webView.CoreWebView2.ExecuteScriptAsync(
                    "document.getElementById(\"p1\").Vjs.volume(" + Volume.ToString(CultureInfo.InvariantCulture) + ");"
                    );
                }
            }
            catch { }
        }

        private void Volume_Pointer_MouseMove(object sender, MouseEventArgs e)
        {
        }

        private void Volume_Bar_Mouse_Enter(object sender, MouseEventArgs e)
        {
        }

        private void Volume_Bar_Down(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Starts a drag that Volume_Bar_MouseMove follows until Volume_Bar_MouseUp clears
                // the flag.
                is_dragging_Volume_Bar = true;

                double curr = e.GetPosition(volumeBar).X;
                double per = curr / volumeBar.ActualWidth;
                Volume = per * volumeBar.Maximum;
                volumeBar.Value = Volume;
                // A press on the bar shows the mute image and hides the on icon.
                volumeIconOn.Visibility = Visibility.Hidden;
                muteImage.Visibility = Visibility.Visible;

                var Response = webView.CoreWebView2.ExecuteScriptAsync("document.getElementById(\"p1\").Vjs.volume(" + Volume.ToString(CultureInfo.InvariantCulture) + ");");
            }
            catch { }

        }

        private void Volume_Bar_MouseLeave(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// After a press on the bar (Volume_Bar_Down), moving with the left button held keeps
        /// setting the volume from the pointer position, until Volume_Bar_MouseUp.
        /// </summary>
        private void Volume_Bar_MouseMove(object sender, MouseEventArgs e)
        {
            if (is_dragging_Volume_Bar && Mouse.LeftButton == MouseButtonState.Pressed)
            {
                // No script runs here; only Volume and the bar's Value change.
                Volume = e.GetPosition(volumeBar).X / volumeBar.ActualWidth * volumeBar.Maximum;
                volumeBar.Value = Volume;
            }
        }

        /// <summary>
        /// Every change of the bar's value is sent to the page as its volume.
        /// </summary>
        private void Volume_Bar_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            try
            {
                // The value is written with the invariant culture, so the script always gets a
                // decimal point, such as 0.5 and not 0,5.
                webView.CoreWebView2.ExecuteScriptAsync("document.getElementById(\"p1\").Vjs.volume(" + e.NewValue.ToString(CultureInfo.InvariantCulture) + ");");
            }
            catch { }
        }

        /// <summary>
        /// Makes the window borderless, cuts the chat column to 40 and removes the margin around
        /// the player; chatcheck false records that the chat panel is narrowed.
        /// </summary>
        private void _FullScreen_In_MouseDown(object sender, MouseButtonEventArgs e)
        {
            this.WindowStyle = System.Windows.WindowStyle.None;
            chatColumn.Width = new GridLength(40);
            fullScreenInImage.ToolTip = "Fullscreen";
            fullScreenInImage.Visibility = Visibility.Hidden;
            fullScreenOutImage.Visibility = Visibility.Visible;
            playerGrid.Margin = new Thickness(0);
            chatcheck = false;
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

        private void Navigation_Down(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Seeking is refused on a live video.
                if (islive == true)
                {
                    return;
                }
                if (Mouse.LeftButton == MouseButtonState.Pressed)
                {
                    // Example: a press at x = 150 on a bar 300 wide whose Maximum is a 600 s
                    // duration seeks to 300 s. The position is stored in Volume before it is sent.
                    double curr = e.GetPosition(progressBar).X;
                    double per = curr / progressBar.ActualWidth;
                    Volume = per * progressBar.Maximum;
                    progressBar.Value = Volume;
                    webView.CoreWebView2.ExecuteScriptAsync(
                "document.getElementById(\"p1\").Vjs.currentTime(" + Volume.ToString(CultureInfo.InvariantCulture) + ");"

                );
                }
            }
            catch { }
        }

        private void Navigation_Bar_MouseLeave(object sender, MouseEventArgs e)
        {
        }

        private void Navigation_Bar_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                // Each move with the left button held seeks again, so a drag sends one seek per
                // mouse-move event.
                if (Mouse.LeftButton == MouseButtonState.Pressed)
                {

                    double curr = e.GetPosition(progressBar).X;
                    double per = curr / progressBar.ActualWidth;
                    Volume = per * progressBar.Maximum;
                    progressBar.Value = Volume;

                    var ResponseJson = webView.CoreWebView2.ExecuteScriptAsync(
                "document.getElementById(\"p1\").Vjs.currentTime(" + Volume.ToString(CultureInfo.InvariantCulture) + ");"

                );
                }
            }
            catch { }
        }

        private void Navigation_Pointer_MouseMove(object sender, MouseEventArgs e)
        {


        }

        private void _FullScreen_Out_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // chatHost's first child must be a ChattingWindow; both the column width and the
            // message reset below use it.
            ChattingWindow chattingWindow = chatHost.Children[0] as ChattingWindow;
            this.WindowStyle = System.Windows.WindowStyle.SingleBorderWindow;
            // The column is 600 wide when the chat window shows feedback and 400 otherwise.
            chatColumn.Width = new GridLength(chattingWindow.feedback_visible ? 600 : 400);
            fullScreenOutImage.ToolTip = "Exit Fullscreen";
            fullScreenInImage.Visibility = Visibility.Visible;
            fullScreenOutImage.Visibility = Visibility.Hidden;
            chatcheck = true;
            playerGrid.Margin = new Thickness(10);
            chattingWindow.Begin_Message_Resetting();
        }

        public void _Pause_MouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                isplaying = false;
                // Stops the page's player through Vjs.stop; isplaying is cleared even if the
                // script call then fails.
                webView.CoreWebView2.ExecuteScriptAsync(

                    "document.getElementById(\"p1\").Vjs.stop();"
                );
            }
            catch { }
        }

        /// <summary>
        /// Clearing allow_to_hide_mediaplayer stops the polling tick from showing the watermark
        /// again until something sets the flag back to true.
        /// </summary>
        public void markhide()
        {
            try
            {
                allow_to_hide_mediaplayer = false;
                watermarkWindow.Hide();
            }
            catch { }
        }

        /// <summary>
        /// This also clears the flag, so afterwards the tick neither hides nor shows the watermark
        /// on its own, and it stays shown until another call changes it.
        /// </summary>
        public void markshow()
        {
            try
            {
                allow_to_hide_mediaplayer = false;
                watermarkWindow.Show();
            }
            catch { }
        }

        private void Video_Player_MediaOpened(object sender, RoutedEventArgs e)
        {
        }


        private void _Setting_MouseEnter(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Opens the settings menu (speed and quality) below the settings image.
        /// </summary>
        private void _Setting_MouseDown(object sender, MouseButtonEventArgs e)
        {
            settingsImage.ContextMenu.PlacementTarget = settingsImage;
            settingsImage.ContextMenu.IsOpen = true;
        }

        /// <summary>
        /// Sets the playback speed to the rate held in the item's Tag, for example "1.5".
        /// </summary>
        private void MenuItem_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                webView.CoreWebView2.ExecuteScriptAsync("document.getElementById(\"p1\").Vjs.playbackRate(" + (sender as MenuItem).Tag + ");");
            }
            catch { }
        }

        /// <summary>
        /// Keeps only the quality levels whose height is the one held in the item's Tag, for
        /// example "720"; the player then switches to that rendition.
        /// </summary>
        private void MenuItem_Click_Quality(object sender, RoutedEventArgs e)
        {
            try
            {
                webView.CoreWebView2.ExecuteScriptAsync(
                    "var q = document.getElementById(\"p1\").Vjs.qualityLevels();" +
                    "for (var i = 0; i < q.length; i++) { q[i].enabled = (q[i].height == " + (sender as MenuItem).Tag + "); }");
            }
            catch { }
        }

        private void _Setting_MouseLeave(object sender, MouseEventArgs e)
        {
        }

        private void Navigation_Bar_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {


        }
        /// <summary>
        /// A value with a colon is read by TimeSpan.Parse in the current culture, where two parts
        /// mean hours and minutes: "01:02:05" seeks to 3725 s but "2:05" seeks to 7500 s. A value
        /// without a colon goes into the script as it stands, such as "125". A malformed timed
        /// value throws to the caller.
        /// </summary>
        public void bookmarktime(string value)
        {
            string javaScriptCode = "";
            if (value.Contains(':'))
            {
                string timeString = value;
                double totalSeconds = TimeSpan.Parse(timeString).TotalSeconds;
                javaScriptCode = "document.getElementById(\"p1\").Vjs.currentTime(" + totalSeconds.ToString(CultureInfo.InvariantCulture) + ");";
                webView.CoreWebView2.ExecuteScriptAsync(javaScriptCode);
            }
            else
            {
                javaScriptCode = "document.getElementById(\"p1\").Vjs.currentTime(" + value.ToString() + ");";
                var ResponseJson = webView.CoreWebView2.ExecuteScriptAsync(javaScriptCode);
            }
        }
        private void Volume_Bar_MouseUp(object sender, MouseButtonEventArgs e)
        {
            is_dragging_Volume_Bar = false;
        }

        /// <summary>
        /// Toggles the chat column between 40 wide and its full width (600 with feedback, 400
        /// without); opening it also resets the chat messages.
        /// </summary>
        private void Image_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (chatcheck == true)
            {
                chatColumn.Width = new GridLength(40);
                fullScreenInImage.ToolTip = "Fullscreen";
                fullScreenInImage.Visibility = Visibility.Visible;
                fullScreenOutImage.Visibility = Visibility.Hidden;
                chatcheck = false;
            }
            else
            {
                ChattingWindow chattingWindow = chatHost.Children[0] as ChattingWindow;
                chatColumn.Width = new GridLength(chattingWindow.feedback_visible ? 600 : 400);
                fullScreenOutImage.ToolTip = "Exit Fullscreen";
                fullScreenInImage.Visibility = Visibility.Hidden;
                fullScreenOutImage.Visibility = Visibility.Visible;
                chatcheck = true;
                chattingWindow.Begin_Message_Resetting();
            }
        }
        
        /// <summary>
        /// The watermark is hidden while the modal message box is open and shown again after it
        /// closes; both calls leave allow_to_hide_mediaplayer false.
        /// </summary>
        public void Show_Doubt_Availability_Message()
        {
            markhide();
            System.Windows.Forms.DialogResult ddd = System.Windows.Forms.MessageBox.Show("For this video, There is no associated document or annexure for this particular video.", "", System.Windows.Forms.MessageBoxButtons.OK);
            markshow();
        }

        private void webView21_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Marking the key press handled stops it from routing any further in WPF.
            e.Handled = true;
        }

        private void webView21_Loaded(object sender, RoutedEventArgs e)
        {
        }

        private void webView21_NavigationCompleted(object sender, Microsoft.Web.WebView2.Core.CoreWebView2NavigationCompletedEventArgs e)
        {
            try
            {
                // The blank page is skipped, so these listeners are added only to a real loaded
                // page.
                if (webView.Source.AbsoluteUri != "about:blank")
                {
                    if (islive == true)
                    {
                        // The listeners go on the first video element in the page; contextmenu and
                        // pause events on it have their default action prevented.
                        var Response = webView.CoreWebView2.ExecuteScriptAsync(
                    "document.getElementsByTagName('video')[0].addEventListener('contextmenu', function (e) { e.preventDefault(); }, false);"
                    );
                        var Response2 = webView.CoreWebView2.ExecuteScriptAsync(
                    "document.getElementsByTagName('video')[0].addEventListener('pause', function (e) { e.preventDefault(); }, false);"
                    );

                        watermarkWindow.Show();
                        // A live video also hides the chat menu item, which the polling tick reads
                        // when deciding on the watermark.
                        chatMenuItem.Visibility = Visibility.Hidden;
                    }
                    else
                    {
                        var Response = webView.CoreWebView2.ExecuteScriptAsync(
                    "document.getElementsByTagName('video')[0].addEventListener('contextmenu', function (e) { e.preventDefault(); }, false);"
                    );
                        var Response2 = webView.CoreWebView2.ExecuteScriptAsync(
                    "document.getElementsByTagName('video')[0].addEventListener('pause', function (e) { e.preventDefault(); }, false);"
                    );
                        watermarkWindow.Show();
                    }
                }
            }
            catch { }
        }

        private void webView21_MouseDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
        }

        private void Window_Activated(object sender, EventArgs e)
        {
            // The display affinity of this window's handle is set again each time the window is
            // activated.
            IntPtr hwnd = new WindowInteropHelper(this).Handle;
            uint result = VedioPlayer.SetWindowDisplayAffinity(hwnd, 0x00000011);
            // When for_minimize is set, the view is initialised again and this handler waits until
            // that has finished.
            if (for_minimize == true)
            {
                for_minimize = false;
                InitializeWebViewEnvironment();
                Wait_For_WebView2_Loaded();
            }
        }
        private void Wait_For_WebView2_Loaded()
        {
            // Pumps Windows Forms messages in a loop until
            // webView21_CoreWebView2InitializationCompleted sets the flag; if initialisation never
            // completes, this never returns.
            while (isWebView2Loaded == false)
            {
                System.Windows.Forms.Application.DoEvents();
            }
        }

        [DllImport("user32.dll")]
        public static extern uint SetWindowDisplayAffinity(IntPtr hWnd, uint dwAffinity);
        private const uint WDA_NONE = 0x00000000;
        private const uint WDA_MONITOR = 0x00000001;
        /// <summary>
        /// Only Window_Activated reads and clears this flag.
        /// </summary>
        bool for_minimize = false;
        bool isWebView2Loaded = false;
        BackgroundWorker SecuirtyBackWorker = new BackgroundWorker();
        DispatcherTimer TimerSecurity;
        

        private void webView21_CoreWebView2InitializationCompleted(object sender, Microsoft.Web.WebView2.Core.CoreWebView2InitializationCompletedEventArgs e)
        {
            // Set when each initialisation completes, whatever outcome e reports.
            isWebView2Loaded = true;
        }

        private void TimerSecurity_Tick(object sender, EventArgs e)
        {
            // The process check runs at most once at a time; a tick that finds it still running is
            // skipped.
            if (SecuirtyBackWorker.IsBusy == false)
            {
                SecuirtyBackWorker.RunWorkerAsync();
            }
        }

        private void BackgroundWorkerSecurity_DoWork(object sender, DoWorkEventArgs e)
        {
            RestrictRunningofMultipleVideoplayers();
        }
        /// <summary>
        /// Runs on the worker thread. The WMI query lists every process named vidplay.exe. With
        /// more than two, such as three, the player is paused, hidden and closed on the UI thread,
        /// a message gives the count and the process exits with code 1. Two or fewer leave
        /// everything untouched.
        /// </summary>
        private void RestrictRunningofMultipleVideoplayers()
        {
            ManagementObjectCollection procEntries;
            using (ManagementObjectSearcher procSearcher = new ManagementObjectSearcher("SELECT * FROM Win32_Process WHERE Name = 'vidplay.exe'"))
            {
                procEntries = procSearcher.Get();
            }
            if (procEntries.Count > 2)
            {
                base.Dispatcher.Invoke(new Action(() =>
                {
                    _Pause_MouseDown(null, null);
                    webView.Visibility = Visibility.Hidden;
                    timer.Stop();
                    webView.Dispose();
                    watermarkWindow.Hide();
                    Close();
                    System.Windows.Forms.DialogResult ddd = System.Windows.Forms.MessageBox.Show("You are not eligible to open this player now. Total " + procEntries.Count.ToString(), "", System.Windows.Forms.MessageBoxButtons.OK);
                    // Exit follows the modal box, so the process ends only after the user
                    // dismisses it.
                    System.Environment.Exit(1);
                }));
            }
        }

        private void gridplayer_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // The watermark gets the size of the video cell, the screen position of the view's
            // top-left corner and the size of the window.
            double Width = videoColumn.ActualWidth;
            double Height = videoRow.ActualHeight;
            System.Windows.Point TopLeft = webView.PointToScreen(new System.Windows.Point(0, 0));
            watermarkWindow.Change_Size_and_Location(new System.Windows.Size(Width, Height), TopLeft, new System.Windows.Size(this.ActualWidth, this.ActualHeight));
        }

        /// <summary>
        /// While the speed item is visible, the watermark is hidden and the tick may not show it
        /// again. Once the item is gone, the flag lets the tick manage the watermark again.
        /// Afterwards play or pause is sent again to match isplaying.
        /// </summary>
        private void menuspeed_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (speedMenuItem.IsVisible == true)
            {
                allow_to_hide_mediaplayer = false;
                watermarkWindow.Hide();
            }
            else
            {
                allow_to_hide_mediaplayer = true;
                watermarkWindow.Show();
            }
            if (isplaying)
                _Play_MouseDown(playImage, null);
            else
                _Pause_MouseDown(pauseImage, null);
        }
        private void backward_10_MouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Reads a fresh time from the page instead of using current, then seeks back 10 s.
                // At 10 s or less it seeks to the same position, so 7 stays 7.
                var ResponseJson = webView.CoreWebView2.ExecuteScriptAsync(
                "document.getElementById(\"p1\").getAttribute(\"time\");"

                ).ContinueWith(t =>
                {
                    if (!t.IsFaulted)
                    {
                        string time = t.Result;
                        base.Dispatcher.Invoke(new Action(() =>
                        {
                            if (time != "null")
                            {
                                current = Convert.ToDouble(JsonConvert.DeserializeObject<string>(time), CultureInfo.InvariantCulture);
                                if (duration == 0)
                                {
                                    _mediaOpened = false;
                                }
                                else
                                {
                                    var Response = webView.CoreWebView2.ExecuteScriptAsync(
                                            "document.getElementById(\"p1\").Vjs.currentTime(" + (current > 10 ? current - 10 : current).ToString(CultureInfo.InvariantCulture) + ");"

                                        );
                                }
                            }
                        }));
                    }
                });
            }
            catch { }

        }
        private void forward_10_MouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Seeks forward 10 s only when more than that is left: with duration 600, 100 goes
                // to 110 but 595 stays at 595.
                var ResponseJson = webView.CoreWebView2.ExecuteScriptAsync(
                "document.getElementById(\"p1\").getAttribute(\"time\");"

                ).ContinueWith(t =>
                {
                    if (!t.IsFaulted)
                    {
                        string time = t.Result;
                        base.Dispatcher.Invoke(new Action(() =>
                        {
                            if (time != "null")
                            {
                                current = Convert.ToDouble(JsonConvert.DeserializeObject<string>(time), CultureInfo.InvariantCulture);
                                if (duration == 0)
                                {
                                    _mediaOpened = false;
                                }
                                else
                                {
                                    var Response = webView.CoreWebView2.ExecuteScriptAsync(
                                            "document.getElementById(\"p1\").Vjs.currentTime(" + (current < duration - 10 ? current + 10 : current).ToString(CultureInfo.InvariantCulture) + ");"

                                        );
                                }
                            }
                        }));
                    }
                });
            }
            catch { }
        }

        private void Window_StateChanged(object sender, EventArgs e)
        {
            // A minimise is undone at once by restoring the Normal state.
            if ((this.WindowState == System.Windows.WindowState.Minimized) == true)
            {
                this.WindowState = System.Windows.WindowState.Normal;
            }
        }

        private void Window_SourceInitialized(object sender, EventArgs e)
        {
            System.Windows.Interop.WindowInteropHelper windowInteropHelper = new System.Windows.Interop.WindowInteropHelper(this);
            HwndSource hwndSource = System.Windows.Interop.HwndSource.FromHwnd(windowInteropHelper.Handle);
            // The hook needs the window handle, which exists by SourceInitialized but not yet in
            // the constructor.
            hwndSource.AddHook(WndProc);
        }

        private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            switch (msg)
            {
                case WM_SYSCOMMAND:
                    // Windows uses the low four bits of the system command itself, so they are
                    // masked off before comparing. A move from the title bar or the system menu is
                    // marked handled and never carried out.
                    int command = wParam.ToInt32() & 0xfff0;
                    if (command == SC_MOVE)
                    {
                        handled = true;
                    }
                    break;

                default:
                    break;
            }
            return IntPtr.Zero;
        }
        private const int WM_SYSCOMMAND = 0x0112;
        private const int SC_MOVE = 0xF010;
        double temp_volume_before_change;
        /// <summary>
        /// The preview event runs before the image's MouseDown, so marking it handled keeps
        /// _Play_MouseDown from running while play is restricted. The watermark is hidden for the
        /// modal box, and afterwards the tick may manage it again.
        /// </summary>
        private void _Play_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (is_Play_Restricted)
            {
                e.Handled = true;
                watermarkWindow.Hide();
                allow_to_hide_mediaplayer = false;
                System.Windows.Forms.DialogResult ddd = System.Windows.Forms.MessageBox.Show("Sorry, You are not authorized this video for play or not able to play due to streaming server error.", "", System.Windows.Forms.MessageBoxButtons.OK);
                allow_to_hide_mediaplayer = true;
                watermarkWindow.Show();
            }
        }

        /// <summary>
        /// Saves the current volume, then mutes. _Unmute_MouseDown restores this saved value,
        /// which stays 0 until a mute has happened.
        /// </summary>
        private void _Mute_MouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                temp_volume_before_change = Volume;
                // Only the bar goes to 0 and Volume keeps the old level, so muting twice in a row
                // still saves that level.
                volumeBar.Value = 0;
                webView.CoreWebView2.ExecuteScriptAsync("document.getElementById(\"p1\").Vjs.volume(0);");
                muteImage.Visibility = Visibility.Visible;
                volumeIconOn.Visibility = Visibility.Hidden;
            }
            catch { }
        }

        /// <summary>
        /// Restores the value saved by the last mute; before any mute it is 0, so unmuting then
        /// leaves the sound off.
        /// </summary>
        private void _Unmute_MouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                Volume = temp_volume_before_change;
                volumeBar.Value = Volume;
                var responsejsonstring = webView.CoreWebView2.ExecuteScriptAsync("document.getElementById(\"p1\").Vjs.volume(" + Volume.ToString(CultureInfo.InvariantCulture) + ");");
                volumeIconOn.Visibility = Visibility.Visible;
                muteImage.Visibility = Visibility.Hidden;
            }
            catch { }
        }

        /// <summary>
        /// Snapshot of one report's fields; each defaults to an empty string rather than null.
        /// </summary>
        private class TimeUpdateArguments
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
