/*
 * Joins a Zoom meeting without login, using the values in UserModal, and hosts the SDK's meeting
 * window inside this WPF window. It also mirrors the local user's audio, video, hand and chat
 * state on toolbar images. Window_Loaded calls ZoomMeetingOpen, which registers the SDK callbacks
 * before joining so that early events reach the handlers. The first onUserJoin calls embedZoom,
 * which reparents the SDK window into ZoomPanel and shows a watermark window. Flags such as
 * hasWindowEmbeded and ischatOpen, and the unseen-chat counter, carry state between callbacks and
 * clicks. Leaving ends the helper processes by name, leaves the meeting, closes the window and
 * shuts down the application.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using System.Windows.Media;
using ZOOM_SDK_DOTNET_WRAP;
using MelleTia;
using zoom_sdk_demo;
using zoom_sdk_demo.Modals;
using Window = System.Windows.Window;
using Application = System.Windows.Application;

namespace zoom_sdk_demo
{
    /// <summary>
    /// Interaction logic for RenderZoomWnd.xaml
    /// </summary>
    public partial class RenderZoomWnd : Window
    {
        /// <summary>
        /// Reparents a native window; embedZoom uses it to move the SDK meeting window under
        /// ZoomPanel's handle.
        /// </summary>
        [DllImport("user32.dll")]
        static extern int SetParent(IntPtr hWndChild, IntPtr hWndNewParent);
        /// <summary>
        /// These are sent together as a system command, with SC_MAXIMIZE as wParam, so that the
        /// reparented meeting window fills its new parent.
        /// </summary>
        const int WM_SYSCOMMAND = 0x112;
        const int SC_MAXIMIZE = 0xF030;

        /// <summary>
        /// SendMessage waits until the target window has processed the message, so the maximize is
        /// done before embedZoom goes on.
        /// </summary>
        [DllImport("user32.dll")]
        static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        static extern IntPtr FindWindow(string lpClassName, string lpWindowName);
        [System.Runtime.InteropServices.DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern int PostMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);






        /// <summary>
        /// Counts chat messages from other users since the chat dialog was last opened;
        /// ChatShow_MouseDown resets it to zero when it opens the dialog.
        /// </summary>
        private int unseenChatCounts = 0;


        /// <summary>
        /// The watermark window created in embedZoom shows the user's name and mobile number and is
        /// kept topmost over the meeting.
        /// </summary>
        private watermark mark;
        /// <summary>
        /// Set to true only when GetMeetingUIWnd reports success; while it is false, every
        /// onUserJoin calls embedZoom again.
        /// </summary>
        private bool hasWindowEmbeded = false;
        /// <summary>
        /// Read in embedZoom: when it is false, local video is muted before the meeting window is
        /// embedded.
        /// </summary>
        public bool isCameraOpen = false;
        /// <summary>
        /// Tracks whether the SDK chat dialog is shown; ChatShow_MouseDown flips it on each click.
        /// </summary>
        private bool ischatOpen = false;
        public bool allow_unmute = false;
        public bool hostUnmuteRequest = false;
        GlobalKeyboardHook gkh = new GlobalKeyboardHook();

        /// <summary>
        /// Drives InternetSpeed_Tick; leaveMeeting_OnClick stops it once the user confirms leaving.
        /// </summary>
        System.Windows.Threading.DispatcherTimer InternetSpeed = new System.Windows.Threading.DispatcherTimer();

        System.Windows.Threading.DispatcherTimer BlinkerTimer = new System.Windows.Threading.DispatcherTimer();

        /// <summary>
        /// Only loads the XAML; the callbacks are registered and the meeting is joined later, from
        /// Window_Loaded.
        /// </summary>
        public RenderZoomWnd()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Acts only on MEETING_STATUS_DISCONNECTING and ignores iResult. On Yes it requests
        /// application shutdown; Application.Shutdown returns to the caller, so the taskbar call on
        /// the following line still runs.
        /// </summary>
        public void onMeetingStatusChanged(MeetingStatus status, int iResult)
        {

            switch (status)
            {
                case MeetingStatus.MEETING_STATUS_DISCONNECTING:


                    if (MessagePop.Show("Meeting has been Ended?", "Warning!!", MessageBoxButton.YesNo) == MelleTia.DialogResult.Yes) {
                        Application.Current.Shutdown();
                        Site_Wrapper.Classes.Taskbar.Show();

                    }
                    break;
            }

        }
        /// <summary>
        /// Embeds the meeting window if that has not yet succeeded, then hides users without video
        /// on the video wall and the floating video window. Both of these run before the null
        /// check. Each joining user who is host gets pinned to the first view, and each user found
        /// by ID has their name written to the console.
        /// </summary>
        public void onUserJoin(Array lstUserID)
        {

            if (!hasWindowEmbeded)
            {
                embedZoom();
            }
            SDKError hideVideoWallRet = CZoomSDKeDotNetWrap.Instance.GetMeetingServiceWrap().GetMeetingVideoController().HideOrShowNoVideoUserOnVideoWall(true);
            SDKError ret = CZoomSDKeDotNetWrap.Instance.GetMeetingServiceWrap().GetMeetingConfiguration().SetFloatVideoWndVisibility(false);
            if (lstUserID == null)
                return;
            // Uses the array's own bounds, so non-zero-based arrays work too; a list of three IDs
            // gives i = 0, 1, 2. Unboxing with (uint) throws InvalidCastException if an element is
            // not a boxed uint.
            for (int i = lstUserID.GetLowerBound(0); i <= lstUserID.GetUpperBound(0); ++i)
            {
                uint userID = (uint)lstUserID.GetValue(i);
                IUserInfoDotNetWrap userInfo = CZoomSDKeDotNetWrap.Instance.GetMeetingServiceWrap().GetMeetingParticipantsController().GetUserByUserID(userID);
                // Looks the user up a second time. A user who cannot be found counts as not the
                // host, as userInfo is checked below.
                bool isHost = CZoomSDKeDotNetWrap.Instance.GetMeetingServiceWrap().GetMeetingParticipantsController().GetUserByUserID(userID)?.IsHost() == true;
                if(isHost)
                {
                    SDKError SetToFirstPinRet = CZoomSDKeDotNetWrap.Instance.GetMeetingServiceWrap().GetMeetingVideoController().PinVideoToFirstView(userID);

                }
                
                IMeetingAudioControllerDotNetWrap audioController = CZoomSDKeDotNetWrap.Instance.GetMeetingServiceWrap().GetMeetingAudioController();
                if (userInfo != null)
                {
                    String userName = userInfo.GetUserNameW();
                    Console.Write(userName);
                }

            }
        }
        /// <summary>
        /// Registered in RegisterCallBack; it takes no action when users leave.
        /// </summary>
        public void onUserLeft(Array lstUserID)
        {
        }



        /// <summary>
        /// Registered in RegisterCallBack; host changes cause no UI update here.
        /// </summary>
        public void onHostChangeNotification(uint userId)
        {
        }


        /// <summary>
        /// Only a lowered hand changes the UI: the raise-hand image is shown and the lower-hand
        /// image hidden. The user ID is not checked, so any participant's hand being lowered resets
        /// this toolbar; raising is reflected by imghandshow_MouseDown instead.
        /// </summary>
        public void onLowOrRaiseHandStatusChanged(bool bLow, uint userid)
        {
            if (bLow)
            {
                imghandshow.Visibility = Visibility.Visible;
                imghandhide.Visibility = Visibility.Hidden;


            }

        }


        /// <summary>
        /// Registered in RegisterCallBack; name changes are ignored.
        /// </summary>
        public void onUserNameChanged(uint userId, string userName)
        {
        }

        /// <summary>
        /// Looks up user ID 0, which this file uses everywhere to get the local user, to skip the
        /// user's own messages. Each message from someone else raises the badge: two such messages
        /// show "2" until the chat dialog is opened.
        /// </summary>
        public void onChatMsgNotifcation(IChatMsgInfoDotNetWrap chatMsgInfoDotNetWrap)
        {


            uint myUserId = CZoomSDKeDotNetWrap.Instance.GetMeetingServiceWrap().GetMeetingParticipantsController().GetUserByUserID(0).GetUserID();

            if (myUserId != chatMsgInfoDotNetWrap.GetSenderUserId())
            {
                unseenChatCounts++;
               if(txtUnseenChatCount.Visibility == Visibility.Hidden)
                {
                    txtUnseenChatCount.Visibility = Visibility.Visible;
                }
                
                txtUnseenChatCount.Text = unseenChatCounts.ToString();
            }
        }

        /// <summary>
        /// Asks the user before answering the SDK. Yes shows imgaudiohide and then accepts the
        /// request; No cancels it and hides the image.
        /// </summary>
        public void onHostRequestStartAudio(IRequestStartAudioHandlerWrap handler) {

            if (MessagePop.Show("Host is requesting to unmute your Audio!", "Unmute Request", MessageBoxButton.YesNo) == MelleTia.DialogResult.Yes)
            {
                imgaudiohide.Visibility = Visibility.Visible;
                handler.Accept();
            }
            else
            {
                handler.Cancel();
                imgaudiohide.Visibility = Visibility.Hidden;
            }


        }

        /// <summary>
        /// Only hides the video-show image; the request handler is neither accepted nor cancelled
        /// here.
        /// </summary>
        public void onHostRequestStartVideo(IRequestStartVideoHandlerWrap handler)
        {

            imgvideoshow.Visibility = Visibility.Hidden;

        }

        /// <summary>
        /// The list's contents are used only to return when it is null. The toolbar follows the
        /// local user's own mute state: muted hides imgaudiohide and unmuted shows it, whichever
        /// user's audio changed.
        /// </summary>
        public void onUserAudioStatusChange(Array lstAudioStatusChange)
        {
            IUserInfoDotNetWrap self = CZoomSDKeDotNetWrap.Instance.GetMeetingServiceWrap().GetMeetingParticipantsController().GetUserByUserID(0);
            uint myUserId = self.GetUserID();

            if (lstAudioStatusChange == null)
                return;
            
            if(self.IsAudioMuted())
            {
                imgaudiohide.Visibility = Visibility.Hidden;
            }
            else {
                imgaudiohide.Visibility = Visibility.Visible;
            }
            string userName = self.GetUserNameW();
        }
        /// <summary>
        /// Reacts only when the changed user is the local user. Video_ON shows imgvideohide and
        /// Video_OFF hides it; any other status leaves the image as it is.
        /// </summary>
        public void onUserVideoStatusChange(uint userId, VideoStatus status)
        {
            IUserInfoDotNetWrap self = CZoomSDKeDotNetWrap.Instance.GetMeetingServiceWrap().GetMeetingParticipantsController().GetUserByUserID(0);
            uint myUserId = self.GetUserID();

            // The if has no braces, so it governs the whole switch below.
            if (myUserId==userId) 
            switch (status)
            {
                    case VideoStatus.Video_ON:

                        imgvideohide.Visibility = Visibility.Visible;
                        break;
                    case VideoStatus.Video_OFF:

                        imgvideohide.Visibility = Visibility.Hidden;
                        break;

            }
        }


        /// <summary>
        /// Wires every handler in this window to the SDK's meeting, participant, audio, video and
        /// chat controllers. ZoomMeetingOpen calls it before Join so that status and join events
        /// raised during the join are not missed.
        /// </summary>
        private void RegisterCallBack()
        {
            CZoomSDKeDotNetWrap.Instance.GetMeetingServiceWrap().Add_CB_onMeetingStatusChanged(new onMeetingStatusChanged(onMeetingStatusChanged));

            CZoomSDKeDotNetWrap.Instance.GetMeetingServiceWrap().GetMeetingParticipantsController().Add_CB_onHostChangeNotification(new onHostChangeNotification(onHostChangeNotification));
            CZoomSDKeDotNetWrap.Instance.GetMeetingServiceWrap().GetMeetingParticipantsController().Add_CB_onLowOrRaiseHandStatusChanged(new onLowOrRaiseHandStatusChanged(onLowOrRaiseHandStatusChanged));
            CZoomSDKeDotNetWrap.Instance.GetMeetingServiceWrap().GetMeetingParticipantsController().Add_CB_onUserJoin(new onUserJoin(onUserJoin));
            CZoomSDKeDotNetWrap.Instance.GetMeetingServiceWrap().GetMeetingParticipantsController().Add_CB_onUserLeft(new onUserLeft(onUserLeft));
            CZoomSDKeDotNetWrap.Instance.GetMeetingServiceWrap().GetMeetingParticipantsController().Add_CB_onUserNameChanged(new onUserNameChanged(onUserNameChanged));


            CZoomSDKeDotNetWrap.Instance.GetMeetingServiceWrap().GetMeetingAudioController().Add_CB_onUserAudioStatusChange(new onUserAudioStatusChange(onUserAudioStatusChange));
            CZoomSDKeDotNetWrap.Instance.GetMeetingServiceWrap().GetMeetingAudioController().Add_CB_onHostRequestStartAudio(new onHostRequestStartAudio(onHostRequestStartAudio));

            CZoomSDKeDotNetWrap.Instance.GetMeetingServiceWrap().GetMeetingVideoController().Add_CB_onUserVideoStatusChange(new onUserVideoStatusChange(onUserVideoStatusChange));
            CZoomSDKeDotNetWrap.Instance.GetMeetingServiceWrap().GetMeetingVideoController().Add_CB_onHostRequestStartVideo(new onHostRequestStartVideo(onHostRequestStartVideo));

            CZoomSDKeDotNetWrap.Instance.GetMeetingServiceWrap().GetMeetingChatController().Add_CB_onChatMsgNotifcation(new onChatMsgNotifcation(onChatMsgNotifcation));

        }
        /// <summary>
        /// Reparents the SDK's top-level meeting window into ZoomPanel, maximizes it and opens the
        /// watermark. The reparenting and the watermark happen whatever GetMeetingUIWnd returns;
        /// the result only decides whether hasWindowEmbeded is set, so a failed lookup leads to
        /// another embed attempt, and another watermark, on the next join.
        /// </summary>
        public void embedZoom()
        {
            if (!isCameraOpen)
            {
                IMeetingVideoControllerDotNetWrap meetingVideoControllerDotNetWrap = CZoomSDKeDotNetWrap.Instance.GetMeetingServiceWrap().GetMeetingVideoController();
                meetingVideoControllerDotNetWrap.MuteVideo();
            }


            //get the first level sub windows handle
            IMeetingUIControllerDotNetWrap uIController = CZoomSDKeDotNetWrap.Instance.GetMeetingServiceWrap().GetUIController();
            // The handles are boxed as ValueType so the ref parameters can carry values back;
            // afterwards they are unboxed, and only the first-level handle is used.
            ValueType original = new HWNDDotNet();
            ValueType secondLevel = new HWNDDotNet();
            SDKError err = uIController.GetMeetingUIWnd(ref original, ref secondLevel);
            ////transfer to HWNDDotNet type and use the value
            HWNDDotNet firstHwd = (HWNDDotNet)original;

            // Reparenting comes before the maximize so that maximizing fills ZoomPanel rather than
            // the screen. The 64-bit handle value passes through Int64 to build an IntPtr.
            int ret = SetParent((System.IntPtr)(Int64)firstHwd.value, ZoomPanel.Handle);
            Console.WriteLine("after call GetMeetingUIWnd: firstHwd.value = " + firstHwd.value);
            int maximizeRet = SendMessage((System.IntPtr)(Int64)firstHwd.value, WM_SYSCOMMAND, SC_MAXIMIZE, 0);

            if (err == SDKError.SDKERR_SUCCESS)
            {
                hasWindowEmbeded = true;
            }
            // The text has the form "name@mobile", taken from UserModal.
            mark = new watermark();
            mark.watermarkname.Text = UserModal.User_Name + "@" + UserModal.mobileNumber;
            mark.Show();
            mark.Topmost = true;
        }
        /// <summary>
        /// Times a synchronous download of a web page on the UI thread and shows the throughput. A
        /// failed download throws out of this handler, because nothing here catches the exception.
        /// </summary>
        private void InternetSpeed_Tick(object sender, EventArgs e)
        {

            System.Diagnostics.Stopwatch stopWatch = new System.Diagnostics.Stopwatch();
            stopWatch.Reset();
            stopWatch.Start();

            System.Net.WebClient client = new System.Net.WebClient();
            byte[] data = client.DownloadData("https://www.google.com/");
            stopWatch.Stop();
            double seconds = stopWatch.Elapsed.TotalSeconds;
            // Bytes received divided by elapsed seconds, giving bytes per second.
            double speed = data.Count() / seconds;

            // Example: 50,000 bytes in 0.5 s gives a speed of 100,000. The adjusted value is
            // Truncate(100,000 × 100) / 100 = 100,000, and 100,000 × 0.000008 = 0.8, so
            // "0.8 Mbps" is shown.
            double speedAdjusted = Math.Truncate(speed * 100) / 100;
            string str = "Network Speed : ";
            // 0.000008 is 8 bits per byte divided by 1,000,000, which turns bytes per second into
            // megabits per second.
            double speedinMbps = (speedAdjusted * 0.000008);

            // Keeps two decimals for display, for example 0.8123 becomes 0.81.
            double speedinMbpsRounded = Math.Round(speedinMbps, 2);
            Networkspeed.Content = str + speedinMbpsRounded.ToString() + " Mbps";
            Networkspeed.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Walks the visual tree depth first and yields each matching node before its descendants.
        /// For children A (with child A1) and B, all of type T, the order is A, A1, B.
        /// </summary>
        public static IEnumerable<T> FindVisualChilds<T>(DependencyObject depObj) where T : DependencyObject
        {
            if (depObj == null) yield return (T)(object)Enumerable.Empty<T>();
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(depObj); i++)
            {
                DependencyObject ithChild = VisualTreeHelper.GetChild(depObj, i);
                // Null children are skipped, and the walk still goes on to their siblings.
                if (ithChild == null) continue;
                if (ithChild is T t) yield return t;
                foreach (T childOfChild in FindVisualChilds<T>(ithChild)) yield return childOfChild;
            }
        }

        private void Window_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
        }

        private void Window_PreviewMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
        }

        /// <summary>
        /// Dispatcher.Invoke from a UI-thread event handler runs the action at once. The action
        /// hides the floating video window, mutes the local user's audio and swaps the toolbar
        /// images to the muted state.
        /// </summary>
        private void imgaudioshow_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {

            this.Dispatcher.Invoke(new Action(() =>
            {

                CZoomSDKeDotNetWrap.Instance.GetMeetingServiceWrap().GetMeetingConfiguration().SetFloatVideoWndVisibility(false);
                IUserInfoDotNetWrap self = CZoomSDKeDotNetWrap.Instance.GetMeetingServiceWrap().GetMeetingParticipantsController().GetUserByUserID(0);
                IMeetingAudioControllerDotNetWrap audioController = CZoomSDKeDotNetWrap.Instance.GetMeetingServiceWrap().GetMeetingAudioController();
                SDKError silenceMyselfRet = audioController.MuteAudio(self.GetUserID(), true);

                imgaudioshow.Visibility = Visibility.Hidden;
                imgaudiohide.Visibility = Visibility.Visible;

            }));
        }

        /// <summary>
        /// Also mutes the local user, but hides both audio images; they stay hidden until
        /// onUserAudioStatusChange sets imgaudiohide from the SDK's mute state.
        /// </summary>
        private void imgaudiohide_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            IUserInfoDotNetWrap self = CZoomSDKeDotNetWrap.Instance.GetMeetingServiceWrap().GetMeetingParticipantsController().GetUserByUserID(0);
            uint myUserId = self.GetUserID();
            IMeetingAudioControllerDotNetWrap audioController = CZoomSDKeDotNetWrap.Instance.GetMeetingServiceWrap().GetMeetingAudioController();
            SDKError silenceMyselfRet = audioController.MuteAudio(myUserId, true);
            string username = self.GetUserNameW();
            imgaudioshow.Visibility = Visibility.Hidden;
            imgaudiohide.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Raises the local user's hand and swaps to the lower-hand image.
        /// onLowOrRaiseHandStatusChanged swaps the images back when a hand is lowered.
        /// </summary>
        private void imghandshow_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {

                CZoomSDKeDotNetWrap.Instance.GetMeetingServiceWrap().GetMeetingParticipantsController().RaiseHand();
                imghandshow.Visibility = Visibility.Hidden;
                imghandhide.Visibility = Visibility.Visible;

            }));
        }

        /// <summary>
        /// Lowers the local user's own hand, found through ID 0, and swaps back to the raise-hand
        /// image.
        /// </summary>
        private void imghandhide_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {

                IUserInfoDotNetWrap self = CZoomSDKeDotNetWrap.Instance.GetMeetingServiceWrap().GetMeetingParticipantsController().GetUserByUserID(0);
                CZoomSDKeDotNetWrap.Instance.GetMeetingServiceWrap().GetMeetingParticipantsController().LowerHand(self.GetUserID());

                imghandshow.Visibility = Visibility.Visible;
                imghandhide.Visibility = Visibility.Hidden;

            }));
        }

        /// <summary>
        /// Toggles the SDK chat dialog; a fresh parameter struct is built on each click and boxed
        /// so ShowChatDlg can write the chat window handle back. Opening drops Topmost so the
        /// dialog can appear above this window and clears the unread badge. Closing hides the
        /// dialog and restores Topmost.
        /// </summary>
        private void ChatShow_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            IMeetingUIControllerDotNetWrap UIcontroller = CZoomSDKeDotNetWrap.Instance.GetMeetingServiceWrap().GetUIController();
            ValueType chatDlgParam = new ShowChatDlgParam()
            {

                hChatWnd = new HWNDDotNet()
            };

            if (!ischatOpen)
            {
                Topmost = false;
                txtUnseenChatCount.Visibility = Visibility.Hidden;
                unseenChatCounts = 0;
                SDKError err = UIcontroller.ShowChatDlg(ref chatDlgParam);
                ShowChatDlgParam chatReturnObj = (ShowChatDlgParam)chatDlgParam;
                HWNDDotNet hWnd = (HWNDDotNet)chatReturnObj.hChatWnd;
                UInt64 intval = hWnd.value;
                // The flag is set whatever ShowChatDlg returned, so the next click always takes
                // the hide branch.
                ischatOpen = true;
                Console.WriteLine("Chat window handle ");
                Console.WriteLine(intval);
            }




            else
            {
                Topmost = true;
                UIcontroller.HideChatDlg();
                ischatOpen = false;
            }
        }

        private void hookBlinkerTimer_Tick(object sender, EventArgs e)
        {
            gkh.HookedKeys.Add(Keys.A);
            gkh.HookedKeys.Add(Keys.I);
        }
        private void unHookBlinkerTimer_Tick(object sender, EventArgs e)
        {
            gkh.HookedKeys.Remove(Keys.A);
            gkh.HookedKeys.Remove(Keys.I);
        }

        /// <summary>
        /// Starting the meeting here means ZoomPanel has a handle by the time embedZoom reparents
        /// into it.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {

            
                ZoomMeetingOpen();

         
        }
        /// <summary>
        /// Registers callbacks, then joins as a user without login. ulong.Parse turns a meeting ID
        /// such as "123456789" into 123456789 and throws if the text is null or not numeric. The
        /// join result is not checked, so the video-container cleanup, the meeting configuration
        /// and full screen are applied either way.
        /// </summary>
        public void ZoomMeetingOpen()
        {
            RegisterCallBack();
            JoinParam join;
            join = new JoinParam();
            join.userType = SDKUserType.SDK_UT_WITHOUT_LOGIN;
            JoinParam4WithoutLogin apijoin;
            apijoin = new JoinParam4WithoutLogin();
            apijoin.meetingNumber = ulong.Parse(UserModal.Meeting_Id);
            apijoin.userName = UserModal.User_Name;
            apijoin.psw = UserModal.Meeting_Password;
            apijoin.webinarToken = UserModal.Webinar_Token;
            join.withoutloginJoin = apijoin;

            SDKError err = CZoomSDKeDotNetWrap.Instance.GetMeetingServiceWrap().Join(join);
            // Removes any video containers and share renderers made through the customized UI
            // manager.
            SDKError ret = CZoomSDKeDotNetWrap.Instance.GetCustomizedUIMgrWrap().DestroyAllVideoContainer();
            CZoomSDKeDotNetWrap.Instance.GetCustomizedUIMgrWrap().DestroyAllShareRender();


            // These settings redirect the participant-list and end-meeting buttons, keep the
            // join-audio dialog from hiding itself, show the remote-control approval dialog, and
            // suppress the join-meeting window.
            CZoomSDKeDotNetWrap.Instance.GetMeetingServiceWrap().GetMeetingConfiguration().RedirectClickParticipantListBTNEvent(true);
                CZoomSDKeDotNetWrap.Instance.GetMeetingServiceWrap().GetMeetingConfiguration().EnableAutoHideJoinAudioDialog(false);
                CZoomSDKeDotNetWrap.Instance.GetMeetingServiceWrap().GetMeetingConfiguration().EnableApproveRemoteControlDlg(true);
                CZoomSDKeDotNetWrap.Instance.GetMeetingServiceWrap().GetMeetingConfiguration().DisableShowJoinMeetingWnd(true);


            CZoomSDKeDotNetWrap.Instance.GetMeetingServiceWrap().GetMeetingConfiguration().EnableInviteButtonOnMeetingUI(true);
            CZoomSDKeDotNetWrap.Instance.GetMeetingServiceWrap().GetMeetingConfiguration().EnableToolTipsShow(false);
            CZoomSDKeDotNetWrap.Instance.GetMeetingServiceWrap().GetMeetingConfiguration().EnableEnterAndExitFullScreenButtonOnMeetingUI(false);
            CZoomSDKeDotNetWrap.Instance.GetMeetingServiceWrap().GetMeetingConfiguration().RedirectClickEndMeetingBTNEvent(true);
            CZoomSDKeDotNetWrap.Instance.GetMeetingServiceWrap().GetMeetingConfiguration().EnableInputMeetingScreenNameDlg(true);
            // Tooltips and the full-screen button are turned off and the bottom floating toolbar
            // is hidden.
            CZoomSDKeDotNetWrap.Instance.GetMeetingServiceWrap().GetMeetingConfiguration().SetBottomFloatToolbarWndVisibility(false);

            string legalnoticeprompt = CZoomSDKeDotNetWrap.Instance.GetMeetingServiceWrap().GetMeetingChatController().getChatLegalNoticesPrompt();
            bool legalnotices = CZoomSDKeDotNetWrap.Instance.GetMeetingServiceWrap().GetMeetingChatController().IsMeetingChatLegalNoticeAvailable();
            string legalnoticesexplain = CZoomSDKeDotNetWrap.Instance.GetMeetingServiceWrap().GetMeetingChatController().getChatLegalNoticesExplained();


            // Puts the SDK meeting UI into full screen; the two true arguments are passed straight
            // to the SDK.
            CZoomSDKeDotNetWrap.Instance.GetMeetingServiceWrap().GetUIController().EnterFullScreen(true, true);
        }

        /// <summary>
        /// Ends every process named Watermark_mover when this window closes, including a close
        /// reached through leaveMeeting_OnClick.
        /// </summary>
        private void Window_Closed(object sender, EventArgs e)
        {
            
            System.Diagnostics.Process[] watermarkProcesses = System.Diagnostics.Process.GetProcessesByName("Watermark_mover");
            foreach (System.Diagnostics.Process item in watermarkProcesses)
            {
                item.Kill();
            }
        }

        private void Window_Activated(object sender, EventArgs e)
        {
        }

        private void Window_Initialized(object sender, EventArgs e)
        {
        }

        private void leaveMeeting_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
        }

        /// <summary>
        /// Mutes local video only; the toolbar images are updated later by onUserVideoStatusChange.
        /// </summary>
        private void imgvideo_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {

            this.Dispatcher.Invoke(new Action(() =>
            {


                IMeetingVideoControllerDotNetWrap mVC = CZoomSDKeDotNetWrap.Instance.GetMeetingServiceWrap().GetMeetingVideoController();
                mVC.MuteVideo();

            }));
        }

        /// <summary>
        /// Mutes local video and hides this image at once, without waiting for the status callback.
        /// </summary>
        private void imgvideohide_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {


                IMeetingVideoControllerDotNetWrap mVC = CZoomSDKeDotNetWrap.Instance.GetMeetingServiceWrap().GetMeetingVideoController();
                mVC.MuteVideo();

                imgvideohide.Visibility = Visibility.Hidden;
            }));
        }

        /// <summary>
        /// Asks for confirmation before leaving. On Yes, Watermark_mover and Live Session processes
        /// are ended and disposed, the meeting is left, the window is closed and the application
        /// shut down.
        /// </summary>
        private void leaveMeeting_OnClick(object sender, RoutedEventArgs e)
        {
            if (MessagePop.Show("Do you really want to exit from the meeting?", "Confirmation", MessageBoxButton.YesNo) == MelleTia.DialogResult.Yes)
            {
                // Once the answer is Yes, the speed timer is stopped before the helper processes are
                // ended; on No the meeting and its helpers go on.
                InternetSpeed.Stop();
                System.Diagnostics.Process[] watermarkProcesses = System.Diagnostics.Process.GetProcessesByName("Watermark_mover");
                foreach (System.Diagnostics.Process item in watermarkProcesses)
                {
                    item.Kill();
                    item.Dispose();
                }
                System.Diagnostics.Process[] liveSessionProcesses = System.Diagnostics.Process.GetProcessesByName("Live Session");
                foreach (System.Diagnostics.Process item in liveSessionProcesses)
                {
                    item.Kill();
                    item.Dispose();
                }

                CZoomSDKeDotNetWrap.Instance.GetMeetingServiceWrap().Leave(LeaveMeetingCmd.LEAVE_MEETING);
                // Close raises Closed, so Window_Closed searches for Watermark_mover processes
                // once more.
                this.Close();
                // Already on the UI thread, so Invoke runs Shutdown straight away.
                this.Dispatcher.Invoke(new Action(() =>
                {
                    
                    Application.Current.Shutdown();

                }));
            }
            else
            {
                // On No, the window is made topmost again and the meeting goes on.
                Topmost= true;
            }
        }
    }
}
