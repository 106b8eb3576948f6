using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Threading;
using Firebase.Auth;
using Firebase.Database;
using MelleTia.Modals;
using Support;
namespace MelleTia
{
    public partial class ChattingWindow : UserControl
    {
        FirebaseClient messageClient;
        FirebaseClient typeQueryClient;
        FirebaseClient statusClient;
        FirebaseClient liveLocationClient;
        string videosType = string.Empty;
        /// <summary>
        /// These initializers run when the control is constructed, before the constructor body and
        /// InitializeComponent. No UI element is reachable here.
        /// </summary>
        string chatRoomKey = StringTable.GetString2(3949);
        /// <summary>
        /// liveNode, vodNode and signInPassword all read the same string entry, so all three start out
        /// equal until something reassigns them.
        /// </summary>
        string liveNode = StringTable.GetString2(3960);
        string vodNode = StringTable.GetString2(3960);
        string liveChatRoot = StringTable.GetString2(3977);
        string statusRoot = StringTable.GetString2(4012);
        string databaseUrl = StringTable.GetString2(4037);
        string vodChatRoot = StringTable.GetString2(4104);
        string userName = "";
        string userId = "";
        string courseId = "";
        string subjectId = "";
        string videoId = "";
        string topicId = "";
        string erpToken = StringTable.GetString2(4131);
        /// <summary>
        /// Every flag below is true only when its stored integer is nonzero, so any nonzero value
        /// reads as true.
        /// </summary>
        public bool IsMessageDisplayingStarted = EmbeddedData.ReadInt32(1704) != 0;
        string profilePicture = "";
        string apiKey = StringTable.GetString2(4144);
        string userEmail = "";
        string signInPassword = StringTable.GetString2(3960);

        /// <summary>
        /// LoadSubscribeChat disposes every subscription before it subscribes again, so an old
        /// listener does not keep delivering updates alongside the new one.
        /// </summary>
        IDisposable liveByUserSubscription, liveByTypeSubscription, vodByUserSubscription, typingSubscription, vodByTypeSubscription, chatStatusSubscription, presenceSubscription;
        BackgroundWorker sendWorker;
        private DispatcherTimer refreshTimer = new DispatcherTimer();
        /// <summary>
        /// The provider, link and options are read from the holders once, at construction. Later
        /// changes to a holder are not seen by an existing window.
        /// </summary>
        private FirebaseAuthProvider authProvider = FirebaseAuthProviderHolder.AuthProvider;
        private FirebaseAuthLink authLink = FirebaseAuthLinkHolder.AuthLink;
        private FirebaseOptions databaseOptions = FirebaseOptionsHolder.FirebaseSettings;
        /// <summary>
        /// The live and VOD messages are kept in separate lists; each redraw timer draws its own
        /// list.
        /// </summary>
        List<MessageDisplayerInfo> liveMessages = new List<MessageDisplayerInfo>();
        List<MessageDisplayerInfo> vodMessages = new List<MessageDisplayerInfo>();
        private DispatcherTimer liveRedrawTimer = new DispatcherTimer();
        private DispatcherTimer vodRedrawTimer = new DispatcherTimer();
        public DoubtManagement doubtManagement;
        string colorScheme = "";
        string mediaId = "";
        int liveSettleProgress = EmbeddedData.ReadInt32(1708);
        int liveSettleTarget = EmbeddedData.ReadInt32(1712);
        int vodSettleProgress = EmbeddedData.ReadInt32(1716);
        int vodSettleTarget = EmbeddedData.ReadInt32(1720);
        public bool IsAlreadyLoaded = EmbeddedData.ReadInt32(1724) != 0;
        /// <summary>
        /// FullSize starts at a literal zero, not a stored value like its neighbours.
        /// </summary>
        public int FullSize = 0;
        int retryCount = EmbeddedData.ReadInt32(1728);
        public string isenable = StringTable.GetString2(1214);
        public bool isOnline = EmbeddedData.ReadInt32(1732) != 0;

        /// <summary>
        /// Message lists and general state use separate locks. Code holding both should always take
        /// them in the same order to avoid deadlock.
        /// </summary>
        private object messagesLock = new object();
        private object stateLock = new object();

        private kGetLiveLat_LongData liveLatLong = new kGetLiveLat_LongData();
        bool isVOD = EmbeddedData.ReadInt32(1736) != 0;
        bool isSignedIn = EmbeddedData.ReadInt32(1740) != 0;
        MessageToSend outgoingMessage = new MessageToSend();
        private int colorAlter = EmbeddedData.ReadInt32(1744);

        MelleTia.Controls.Feedback_Module feedbackModule;
        Modals.Feedback_Data feedbackData;

        /// <summary>
        /// These events are private, so only this class can raise them or attach handlers.
        /// </summary>
        private event EventHandler handlerMessageSent;
        private event EventHandler handlerMessageReceived;
        private event EventHandler handlerTyping;
        private event EventHandler handlerOnline;
        private event EventHandler handlerOffline;
        private event EventHandler addBookmarkClickHandler;
        private event EventHandler savePdfHandler;
        private event EventHandler savePdfCloseHandler;
        private event EventHandler addBookmarkClick1Handler;

        public string Clicked_Bookmark_Time = "";

        private event EventHandler bookmarkClickHandler;
        private event EventHandler bookmarkClick1Handler;
        private event EventHandler bookmarkDeleteHandler;
        private event EventHandler bookmarkDelete1Handler;
        private event EventHandler netCheckHide1Handler;
        private event EventHandler netCheckVisible1Handler;

        #region Minimize Window

        public bool ToMinimize = EmbeddedData.ReadInt32(1748) != 0;

        #endregion

        bool isSoundEnabled = EmbeddedData.ReadInt32(1752) != 0;

        #region Reaction Vars

        /// <summary>
        /// These public delegate fields can be overwritten from outside the class. Assigning one
        /// replaces every handler attached to it, rather than adding another.
        /// </summary>
        public EventHandler startdoubtmangement;
        public EventHandler closevideoplayer;
        public EventHandler statusYes;
        public EventHandler StatusNo;

        #endregion

        bool sendLeaveOnUnload = EmbeddedData.ReadInt32(1756) != 0;

        private event EventHandler pauseVideoHandler;
        private event EventHandler playVideoHandler;

        #region FeedBack Variables

        public bool feedback_visible = EmbeddedData.ReadInt32(1760) != 0;
        public bool feedback_submitted = EmbeddedData.ReadInt32(1764) != 0;
        public bool feedback_skipped = EmbeddedData.ReadInt32(1768) != 0;

        #endregion

        private event EventHandler feedbackSubmitHandler;
        private event EventHandler feedbackSkipHandler;
        private event EventHandler restrictVideoPlayHandler;
        private event EventHandler netCheckVisibleHandler;
        private event EventHandler netCheckHideHandler;

        // The element fields (rows, lists, composer, popup) come from Chatting.xaml.

        // The support chat's client, stream and document name; the typing stream; the send counters.
        FirebaseClient firebaseClient => messageClient;
        string user_unique_doc_name = "";
        IDisposable Is_Writing_Update;
        int Refresh_Sending_Messages = 0;
        int Messages_Sending_Refresh_Counter = 0;
        double lastMessage_Time = 0;

        /// <summary>
        /// Keys of the chat events already taken into the message lists, so a child that two
        /// subscriptions deliver, or that a new subscription delivers again, is shown once.
        /// </summary>
        HashSet<string> seenEventKeys = new HashSet<string>();

        /// <summary>The address of the image last opened big, read by the dashboard's viewer.</summary>
        public Uri Selected_Image_source;

        // Set by ApplyColorScheme, which nothing calls.
        ImageBrush height_changer = new ImageBrush();
        TextBlock bchat = new TextBlock();
        TextBlock byoutube = new TextBlock();

        /// <summary>
        /// MessageSender_DoWork shifts a live message's time by the opened test's openedOn and by
        /// VOD_Start_Time; this program opens no test, so Test_Object stays null.
        /// </summary>
        Test_Info Test_Object = null;
        int VOD_Start_Time = -1;

        public ChattingWindow()
        {
            // This must be the first call. The element fields above are set only by it.
            InitializeComponent();
        }
    }
}
