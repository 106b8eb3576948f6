/*
 * Hosts the meeting. On load it registers the SDK callbacks, joins without login using the
 * UserModal fields, and then applies full-screen and toolbar settings. Each user-join event
 * re-applies the video-wall and float-window settings and pins the host's video. Only the first
 * join event also runs embedZoom, which hides the taskbar. When the meeting status reaches
 * disconnecting, the application shuts down. The leave button asks for confirmation before killing
 * the watermark processes, leaving the meeting and closing the window.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Media;
using Site_Wrapper.Classes;
using ZOOM_SDK_DOTNET_WRAP;

namespace zoom_sdk_demo
{
    /// <summary>
    ///     Interaction logic for webinarWindow.xaml
    /// </summary>
    public partial class webinarWindow : Window

    {
        #region Constructor

        public webinarWindow()

        {
            InitializeComponent();
        }

        #endregion Constructor
        #region Private Methods

        #region Embed SDK into WPF

        /// <summary>
        /// Win32 imports for reparenting windows, sending or posting messages, and finding a window
        /// by class name or title.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern int SetParent(IntPtr hWndChild, IntPtr hWndNewParent);

        [DllImport("user32.dll")]
        private static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);

        [DllImport("user32.dll", SetLastError = true)]
        private static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        [DllImport("user32", CharSet = CharSet.Auto)]
        public static extern int PostMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        #endregion

        /// <summary>
        /// Set by embedZoom on the first onUserJoin, so later join events skip it.
        /// </summary>
        private bool hasWindowEmbeded = false;

        public bool allow_unmute = false;
        /// <summary>
        /// The Win32 system-command message and its maximize code, in the form SendMessage and
        /// PostMessage take.
        /// </summary>
        private const int WM_SYSCOMMAND = 0x0112;
        private const int SC_MAXIMIZE = 0xF030;
        //References the registered callback methods to the SDK and handle the callbacks
        #region Callbacks

        public void onMeetingStatusChanged(MeetingStatus status, int iResult)
        {
            // Only the disconnecting status has an effect. Every other status is ignored, and so
            // is iResult.
            switch (status)
            {
                case MeetingStatus.MEETING_STATUS_DISCONNECTING:
                    Application.Current.Shutdown();
                    Taskbar.Show();
                    break;
                default:
                    break;
            }
        }

        public void onUserJoin(Array lstUserID)
        {
            if (!hasWindowEmbeded)
            {
                embedZoom();
            }

            // These two settings are re-applied on every join event, not only the first one.
            var hideVideoWallResult = CZoomSDKeDotNetWrap.Instance.GetMeetingServiceWrap()
                .GetMeetingVideoController().HideOrShowNoVideoUserOnVideoWall(true);

            CZoomSDKeDotNetWrap.Instance.GetMeetingServiceWrap().GetMeetingConfiguration()
                .SetFloatVideoWndVisibility(false);

            // A null list returns only after the settings above have been applied.
            if (lstUserID == null) return;

            // Walks from the lower bound to the upper bound rather than from 0 to Length-1, so an
            // array with a nonzero lower bound is covered fully.
            for (var i = lstUserID.GetLowerBound(0); i <= lstUserID.GetUpperBound(0); i++)
            {
                // Each element is unboxed as uint, so an element of any other type throws
                // InvalidCastException.
                var idUser = (uint)lstUserID.GetValue(i);
                var infoUser = CZoomSDKeDotNetWrap.Instance.GetMeetingServiceWrap().GetMeetingParticipantsController()
                    .GetUserByUserID(idUser);
                // An id that resolves to no user counts as not the host, as infoUser is checked below.
                var isHost = CZoomSDKeDotNetWrap.Instance.GetMeetingServiceWrap().GetMeetingParticipantsController()
                    .GetUserByUserID(idUser)?.IsHost() == true;
                // Every host id in the list is pinned, so if a list holds more than one host, the
                // last one pinned is the one the video controller keeps.
                if (isHost)
                {
                    var pinVideoResult = CZoomSDKeDotNetWrap.Instance.GetMeetingServiceWrap().GetMeetingVideoController()
                        .PinVideoToFirstView(idUser);
                }

                var meetingAudioController = CZoomSDKeDotNetWrap.Instance.GetMeetingServiceWrap()
                    .GetMeetingAudioController();

                if (infoUser != null)
                {
                    // The name is only written to the console.
                    var displayName = infoUser.GetUserNameW();
                    Console.Write(displayName);
                }
            }
        }

        public void onUserLeft(Array lstUserID)
        {
        }

        public void onHostChangeNotification(uint userId)
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Must run before Join so that status and user events from that join reach these handlers.
        /// ZoomMeetingOpen therefore calls it first. Each call adds the handlers again.
        /// </summary>
        private void RegisterCallBack()
        {
            CZoomSDKeDotNetWrap.Instance.GetMeetingServiceWrap()
                .Add_CB_onMeetingStatusChanged(onMeetingStatusChanged);

            CZoomSDKeDotNetWrap.Instance.GetMeetingServiceWrap().GetMeetingParticipantsController()
                .Add_CB_onHostChangeNotification(onHostChangeNotification);
            CZoomSDKeDotNetWrap.Instance.GetMeetingServiceWrap().GetMeetingParticipantsController()
                .Add_CB_onUserJoin(onUserJoin);
            CZoomSDKeDotNetWrap.Instance.GetMeetingServiceWrap().GetMeetingParticipantsController()
                .Add_CB_onUserLeft(onUserLeft);
        }

        /// <summary>
        /// Sets hasWindowEmbeded before hiding the taskbar, which makes onUserJoin call this only
        /// once.
        /// </summary>
        public void embedZoom()
        {
            var meetingType = CZoomSDKeDotNetWrap.Instance.GetMeetingServiceWrap().GetMeetingInfo()
                .GetMeetingType();

            hasWindowEmbeded = true;

            // Hide the taskbar
            Taskbar.Hide();
        }

        /// <summary>
        /// Depth-first and pre-order: each match is yielded before its own descendants. For
        /// example, with Grid &gt; Button &gt; TextBlock and T = Button, it yields the Button and
        /// then keeps searching inside it. A null root yields nothing, and null children are
        /// skipped. The tree is walked lazily, as the caller enumerates.
        /// </summary>
        public static IEnumerable<T> FindVisualChilds<T>(DependencyObject depObj) where T : DependencyObject
        {
            if (depObj == null) yield break;
            for (var i = 0; i < VisualTreeHelper.GetChildrenCount(depObj); i++)
            {
                var ithChild = VisualTreeHelper.GetChild(depObj, i);
                if (ithChild == null) continue;
                if (ithChild is T t) yield return t;
                foreach (var childOfChild in FindVisualChilds<T>(ithChild)) yield return childOfChild;
            }
        }

        #endregion
        /// <summary>
        /// The join starts as soon as the window loads.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            ZoomMeetingOpen();
         
        }
        public void ZoomMeetingOpen()
        {
            // register event
            RegisterCallBack();

            // Join meeting
            var joinParam = new JoinParam();


            // ulong.Parse throws if Meeting_Id is null or not a plain number, and the exception
            // leaves Window_Loaded before Join is called.
            var withoutLoginJoin = new JoinParam4WithoutLogin
            {
                meetingNumber = ulong.Parse(Modals.UserModal.Meeting_Id),
                userName = Modals.UserModal.User_Name,
                psw = Modals.UserModal.Meeting_Password,
                webinarToken = Modals.UserModal.Webinar_Token,
            };
            joinParam.userType = SDKUserType.SDK_UT_WITHOUT_LOGIN;
            joinParam.withoutloginJoin = withoutLoginJoin;

            // The calls below run right after Join returns, whatever joinResult holds.
            var joinResult = CZoomSDKeDotNetWrap.Instance.GetMeetingServiceWrap().Join(joinParam);


            // Removes every custom video container. The share renderers are removed separately
            // further down.
            var destroyResult = CZoomSDKeDotNetWrap.Instance.GetCustomizedUIMgrWrap().DestroyAllVideoContainer();

            var meetingType = CZoomSDKeDotNetWrap.Instance.GetMeetingServiceWrap().GetMeetingInfo().GetMeetingType();
            var strChatLegalNotice = CZoomSDKeDotNetWrap.Instance.GetMeetingServiceWrap().GetMeetingChatController()
                .getChatLegalNoticesPrompt();
            var isMeetingChatLegalNoticeAvailable = CZoomSDKeDotNetWrap.Instance.GetMeetingServiceWrap()
                .GetMeetingChatController().IsMeetingChatLegalNoticeAvailable();
            var strChatLegalNoticeDetails = CZoomSDKeDotNetWrap.Instance.GetMeetingServiceWrap()
                .GetMeetingChatController().getChatLegalNoticesExplained();



            // Full screen is requested here, and the full-screen toggle button is then disabled
            // further down, so the user cannot leave full screen from the meeting UI.
            var uiFullScreenResult = CZoomSDKeDotNetWrap.Instance.GetMeetingServiceWrap().GetUIController()
                .EnterFullScreen(true,true);

            var hideChatDlgResult = CZoomSDKeDotNetWrap.Instance.GetMeetingServiceWrap().GetUIController()
                .HideChatDlg();

            CZoomSDKeDotNetWrap.Instance.GetMeetingServiceWrap().GetMeetingConfiguration()
                .SetSharingToolbarVisibility(true);

            CZoomSDKeDotNetWrap.Instance.GetCustomizedUIMgrWrap().DestroyAllShareRender();

            CZoomSDKeDotNetWrap.Instance.GetMeetingServiceWrap().GetMeetingConfiguration().RedirectClickParticipantListBTNEvent(true);

            CZoomSDKeDotNetWrap.Instance.GetMeetingServiceWrap().GetMeetingConfiguration().EnableAutoHideJoinAudioDialog(false);

            CZoomSDKeDotNetWrap.Instance.GetMeetingServiceWrap().GetMeetingConfiguration().EnableApproveRemoteControlDlg(true);

            CZoomSDKeDotNetWrap.Instance.GetMeetingServiceWrap().GetMeetingConfiguration().DisableShowJoinMeetingWnd(true);

            CZoomSDKeDotNetWrap.Instance.GetMeetingServiceWrap().GetMeetingConfiguration().EnableToolTipsShow(false);

            CZoomSDKeDotNetWrap.Instance.GetMeetingServiceWrap().GetMeetingConfiguration().EnableEnterAndExitFullScreenButtonOnMeetingUI(false);

            CZoomSDKeDotNetWrap.Instance.GetMeetingServiceWrap().GetMeetingConfiguration().EnableInputMeetingScreenNameDlg(true);

            CZoomSDKeDotNetWrap.Instance.GetMeetingServiceWrap().GetMeetingConfiguration().SetBottomFloatToolbarWndVisibility(true);

        }
        /// <summary>
        /// Mutes the local video.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void imgvideo_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {

            // Called from a UI event, so Invoke runs the mute synchronously on this same thread.
            Dispatcher.Invoke(
                           () =>
                           {
                               var videoController = CZoomSDKeDotNetWrap.Instance.GetMeetingServiceWrap().GetMeetingVideoController();
                               videoController.MuteVideo();
                           }
                       );
        }

        private void leaveMeeting_OnClick(object sender, RoutedEventArgs e)
        {
            // The taskbar is shown and Topmost cleared so the confirmation box can come to the
            // front. On No, both are put back as embedZoom left them.
            Taskbar.Show();
            Topmost = false;
            if (MessageBox.Show(this, "Do you really want to exit from the meeting?", "Confirmation",
                MessageBoxButton.YesNo, MessageBoxImage.Asterisk) == MessageBoxResult.Yes)
            {
                // Every process with this name is killed once the answer is Yes; on No the meeting,
                // and its watermark, go on.
                var watermarkProcesses = Process.GetProcessesByName("Watermark_mover");
                foreach (var process in watermarkProcesses)
                {
                    process.Kill();
                }

                // Leave is called before Close so the SDK leaves the meeting before the window
                // goes away.
                CZoomSDKeDotNetWrap.Instance.GetMeetingServiceWrap().Leave(LeaveMeetingCmd.LEAVE_MEETING);
                Close();
                // Invoke on the UI thread runs Shutdown at once, after the window has closed.
                Dispatcher.Invoke(
                 () => Application.Current.Shutdown()
             );
            }
            else
            {
                Topmost = true;
                Taskbar.Hide();
            }
        }

        /// <summary>
        /// Does nothing. Shutdown comes from leaveMeeting_OnClick or onMeetingStatusChanged
        /// instead.
        /// </summary>
        private void Window_Closed(object sender, EventArgs e)
        {
        }
        private void Window_Activated(object sender, EventArgs e)
        {

        }

        private void Window_Initialized(object sender, EventArgs e)
        {
        }

        #endregion
    }
}
