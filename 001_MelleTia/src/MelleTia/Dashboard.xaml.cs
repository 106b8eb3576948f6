/*
 * Main window shown after sign-in. The constructor takes the user data, the notes and notification
 * data and the login window, seeds the course, video and PDF state fields, wires download, timer
 * and worker handlers, and starts the screen-share monitor. Window_Loaded shuts the application
 * down if a proxy is found; otherwise it starts the internet check timer and sets display affinity
 * on the window handle. A screen-share notice from the monitor is passed onto the UI thread as a
 * call to CloseForScreenShare, and any failure there is written to a log through ClsReadWrite. The
 * remaining handlers set the greeting and run the window buttons.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Net;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Threading;
using MaterialDesignThemes.Wpf;
using MelleTia.Classess;
using MelleTia.Controls;
using MelleTia.Modals;
using MelleTia.Models;
using Newtonsoft.Json;
using Site_Wrapper.Classes;
using Support;
using MethodInvoker = System.Windows.Forms.MethodInvoker;
using Timer = System.Windows.Forms.Timer;

namespace MelleTia
{
	public partial class Dashboard : Window, IComponentConnector
	{
		private OverlayPositioner watermarkOverlay;

		private Notes_and_Notification_Data notesData;

		private List<Notes> notesList;

		private WebClient pdfDownloader;

		private Notes currentNote;

		private bool isFeatureOneEnabled;

		public string courseid;

		public string subjectid;

		public string streamid;

		public string topicid;

		public string lectureid;

		public string userid;

		public string token;

		public string validity;

		public string Subject_Id;

		public string Video_Id;

		public string chatnode;

		public string ERP_Token;

		public string course_id1;

		public string subject_id1;

		public string topic_id1;

		public string video_id1;

		public bool ischecking;

		public string city;

		public List<validitylist> coursevaliditylist;

		public bool pdfdownload;

		private Process externalProcess;

		private AllInOneUserData userData;

		public int subject_count;

		public int pdf_count;

		public string Ischeck;

		public List<Modals.SubjectList> subjectlist;

		public List<GetPDFLayerOne> layerone;

		public List<Modals.SubjectList> pdflist;

		private List<Modals.TopicList> pdfTopics;

		private List<Modals.StreamList> pdfStreams;

		private List<Modals.StreamList> playlist;

		private List<Modals.TopicList> subjectTopics;

		private List<Modals.StreamList> streamItems;

		public string subjecttype;

		public string pdftype;

		private DispatcherTimer internetCheckTimer;

		private LoadingBackgroundWorker loadingWorker;

		private BackgroundWorker loaderWorker;

		private string pdfUrl;

		private Uri serviceUri;

		private string pdfTempPath;

		private string pendingValueB;

		private WebClient secondaryDownloader;

		private ChattingWindow chattingWindow;

		private VedioPlayer videoPlayer;

		private string userEmail;

		private Opcode securityMonitor;

		public BasicData_Course getcoursedetails;

		/// <summary>
		/// Windows display-affinity values for SetWindowDisplayAffinity: WDA_NONE sets no capture
		/// restriction, and WDA_MONITOR lets the window's contents appear only on a monitor.
		/// </summary>
		private const uint WDA_NONE = 0u;

		private const uint WDA_MONITOR = 1u;

		public string isvediolog;

		public string videotoken;

		public bool doubtcheck;

		public string jwPlayer_Json;

		private Login loginWindow;

		private double latitude;

		private double longitude;

		private double reservedValueOne;

		private double reservedValueTwo;

		private double reservedValueThree;

		private ClsReadWrite fileWriter;

		private jw_Player jwPlayerView;

		public string VideoURL_jwPlayer;

		public string Main_Url_jwplayer;

		private int pendingCount;

		public BasicDataAPIResponce getBasicDetails;

		private Models.SubjectList selectedSubject;

		private StreamWiseDetail streamDetail;

		private bool isGoingBack;

		private Feedback_Data feedbackData;

		private Modals.StreamList selectedStream;

		private GetEncryptedURLPositiveResponse encryptedUrlResponse;

		private DispatcherTimer bookmarkDialogTimer;

		private DispatcherTimer jwAddBookmarkDialogTimer;

		private Timer pdfDelayLoadTimer;

		private Grid contentGrid;

		private Grid overlayGrid;

		private VideoList currentVideo;

		private string pendingTitle;

		private Models.History viewHistory;

		public string PDF_File_Path;

		private int pendingIndex;

		private bool isFeatureThreeEnabled;

		/// <summary>
		/// Data must carry User_Data and user_data, because both are dereferenced without checks.
		/// The order matters: userData is set before token is read through it, and ShowGreeting
		/// runs after InitializeComponent, which creates greetingText.
		/// </summary>
		public Dashboard(Notes_and_Notification_Data Notification_Data, AllInOneUserData Data, Login Login_Window)
		{
			notesList = new List<Notes>();
			pdfDownloader = new WebClient();
			currentNote = new Notes();
			// Each flag read from EmbeddedData is true when the stored integer is non-zero.
			isFeatureOneEnabled = EmbeddedData.ReadInt32(3984) != 0;
			ischecking = EmbeddedData.ReadInt32(3988) != 0;
			city = string.Empty;
			externalProcess = new Process();
			userData = new AllInOneUserData();
			subject_count = EmbeddedData.ReadInt32(3992);
			pdf_count = EmbeddedData.ReadInt32(3996);
			internetCheckTimer = new DispatcherTimer();
			loadingWorker = new LoadingBackgroundWorker();
			pdfUrl = "";
			pdfTempPath = "";
			pendingValueB = "";
			secondaryDownloader = new WebClient();
			isvediolog = StringTable.GetString2(1214);
			videotoken = "";
			doubtcheck = EmbeddedData.ReadInt32(4000) != 0;
			jwPlayer_Json = "";
			latitude = App.lat;
			longitude = App.lng;
			fileWriter = new ClsReadWrite();
			VideoURL_jwPlayer = string.Empty;
			pendingCount = EmbeddedData.ReadInt32(4004);
			selectedSubject = null;
			isGoingBack = EmbeddedData.ReadInt32(4008) != 0;
			encryptedUrlResponse = new GetEncryptedURLPositiveResponse();
			bookmarkDialogTimer = new DispatcherTimer();
			jwAddBookmarkDialogTimer = new DispatcherTimer();
			pdfDelayLoadTimer = new Timer();
			contentGrid = new Grid();
			overlayGrid = new Grid();
			currentVideo = null;
			pendingTitle = "";
			viewHistory = null;
			PDF_File_Path = "";
			pendingIndex = EmbeddedData.ReadInt32(4012);
			isFeatureThreeEnabled = EmbeddedData.ReadInt32(4016) != 0;
			// The notice handler is attached before StartProcess, so notices raised once
			// monitoring starts reach this window.
			securityMonitor = Opcode.Instance;
			securityMonitor.Screen_ShareNotice += SecurityManager_SecurityNotice;
			securityMonitor.StartProcess();
			loginWindow = Login_Window;
			// This replaces the empty AllInOneUserData created above, so token below comes from
			// the caller's data.
			userData = Data;
			InitializeComponent();
			userid = Data.User_Data.user_data.id;
			token = userData.User_Data.jwt;
			notesData = Notification_Data;
			ShowGreeting(Data.User_Data.user_data.name);
			// These handlers are subscribed once here. A second subscription would run each
			// handler twice per event.
			pdfDownloader.DownloadProgressChanged += Pdf_Downloader_DownloadProgressChanged;
			pdfDownloader.DownloadFileCompleted += Pdf_Downloader_DownloadFileCompleted;
			loaderWorker = new BackgroundWorker();
			internetCheckTimer.Tick += Internet_Checker_Timer_Tick;
			// The timer only gets its interval here; Window_Loaded starts it after the proxy check
			// passes.
			internetCheckTimer.Interval = TimeSpan.FromSeconds(2.0);
			loaderWorker.DoWork += LoaderWorker_DoWork;
			pdfDelayLoadTimer.Tick += PdfDelayLoadTimer_Tick;
			loadingWorker.Closed += LoadingWorker_Closed;
			// The access-withdrawal checks run while a player is open: one for each player.
			videoPlayerAccessTimer.Tick += VideoPlayerAccessCheck_Tick;
			videoPlayerAccessTimer.Interval = TimeSpan.FromSeconds(1.0);
			jwPlayerAccessTimer.Tick += JwPlayerAccessCheck_Tick;
			jwPlayerAccessTimer.Interval = TimeSpan.FromSeconds(1.0);
			// Back reads these lists before any card was opened.
			subjectlist = new List<Modals.SubjectList>();
			pdflist = new List<Modals.SubjectList>();
			userEmail = Data.User_Data.user_data.email;
			Topmost = EmbeddedData.ReadInt32(4028) != 0;
		}

		/// <summary>
		/// These timers are static and shared by every Dashboard, so each constructor call adds one
		/// more Tick subscription to the same timer.
		/// </summary>
		public static DispatcherTimer jwPlayerAccessTimer = new DispatcherTimer();

		public static DispatcherTimer videoPlayerAccessTimer = new DispatcherTimer();

		private void SecurityManager_SecurityNotice(object sender, EventArgs e)
		{
			try
			{
				// The notice can arrive off the UI thread, so CloseForScreenShare is marshalled onto the
				// dispatcher and given null sender and args.
				Dispatcher.Invoke((MethodInvoker)delegate
				{
					CloseForScreenShare(null, null);
				});
			}
			catch (Exception ex)
			{
				// Builds one entry: "Exception Form:", the stack trace, a newline, a table string,
				// the time in clsGlobal._DtFormat, a newline, the message and a final newline.
				// writeByStream writes it to the path in clsGlobal._otherLogger.
				ClsReadWrite clsReadWrite = fileWriter;
				string _otherLogger = clsGlobal._otherLogger;
				string[] obj = new string[8]
				{
					"Exception Form:", null, null, null, null, null, null, null
				};
				obj[1] = ex.StackTrace;
				obj[2] = Environment.NewLine;
				obj[3] = StringTable.GetString2(4387);
				obj[4] = DateTime.Now.ToString(clsGlobal._DtFormat);
				obj[5] = Environment.NewLine;
				obj[6] = ex.Message;
				obj[7] = Environment.NewLine;
				clsReadWrite.writeByStream(_otherLogger, string.Concat(obj));
			}
		}

		/// <summary>
		/// Only ASCII '0' to '9' pass. For example, "98a" returns false at index 2. An empty string
		/// returns true because the loop never runs, and null throws at text.Length.
		/// </summary>
		private bool IsDigitsOnly(string mobilenumber)
		{
			string text = mobilenumber;
			int num = 0;
			while (num < text.Length)
			{
				char c = text[num];
				if (c < '0' || c > '9')
				{
					return false;
				}
				num++;
			}
			return true;
		}

		/// <summary>
		/// Hours 0 to 11 pick the first prefix, 12 to 17 the second, and 18 to 23 the third; for
		/// example, 17:59 gives the second. The name is appended after the prefix.
		/// </summary>
		private void ShowGreeting(string Name)
		{
			if (DateTime.Now.Hour < 12)
			{
				greetingText.Text = StringTable.GetString2(4390) + Name;
			}
			else if (DateTime.Now.Hour < 18)
			{
				greetingText.Text = StringTable.GetString2(4423) + Name;
			}
			else
			{
				greetingText.Text = StringTable.GetString2(4460) + Name;
			}
		}

		/// <summary>
		/// The proxy check comes first and returns before the timer starts. By Loaded the window
		/// has a native handle, so WindowInteropHelper returns a real HWND for the affinity call.
		/// </summary>
		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
			if (Helper.If_Proxy_Available())
			{
				MessageBox.Show(StringTable.GetString2(4493), "", MessageBoxButton.OK);
				Application.Current.Shutdown();
				return;
			}
			internetCheckTimer.Start();
			SetWindowDisplayAffinity(new WindowInteropHelper(this).Handle, (uint)EmbeddedData.ReadInt32(2168));
		}

		/// <summary>
		/// This is the user32 call that sets capture affinity on a top-level window. It returns
		/// non-zero on success, and Window_Loaded ignores the result.
		/// </summary>
		[DllImport("user32.dll")]
		public static extern uint SetWindowDisplayAffinity(IntPtr hWnd, uint dwAffinity);

		/// <summary>
		/// Setting Hidden and then Visible in the same handler always leaves CardsPanel Visible,
		/// whatever its state was before.
		/// </summary>
		private void Gr2_MouseDown(object sender, MouseButtonEventArgs e)
		{
			CardsPanel.Visibility = Visibility.Hidden;
			CardsPanel.Visibility = Visibility.Visible;
		}

		private void Window_GotFocus(object sender, RoutedEventArgs e)
		{
		}

		private void Close_MouseDown(object sender, MouseButtonEventArgs e)
		{
			// Only OK shuts the application down; Cancel or closing the box leaves the dashboard
			// open.
			DialogResult dialogResult = MessageBox.Show(StringTable.GetString2(4717), StringTable.GetString2(4772), MessageBoxButton.OKCancel);
			if (dialogResult == MelleTia.DialogResult.OK)
			{
				Application.Current.Shutdown();
			}
		}

		private void Minimize_MouseDown(object sender, MouseButtonEventArgs e)
		{
			WindowState = WindowState.Minimized;
		}

		private void Maximize_MouseDown(object sender, MouseButtonEventArgs e)
		{
			// Normal goes to Maximized with a 5-pixel border. Any other state, including
			// Minimized, returns to Normal with no border.
			if (WindowState == WindowState.Normal)
			{
				WindowState = WindowState.Maximized;
				mainBorder.BorderThickness = new Thickness(5.0);
			}
			else
			{
				WindowState = WindowState.Normal;
				mainBorder.BorderThickness = new Thickness(0.0);
			}
		}

		private void Grid_MouseDown(object sender, MouseButtonEventArgs e)
		{
			// When the embedded value is non-zero, the mouse-down is marked handled and stops
			// routing to parent elements.
			e.Handled = EmbeddedData.ReadInt32(2220) != 0;
		}
	}
}
