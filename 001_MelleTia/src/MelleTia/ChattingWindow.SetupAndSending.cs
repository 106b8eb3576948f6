/*
 * Sets up a chat control backed by a Firebase Realtime Database and writes the user's status and
 * chat messages to it. The constructor loads defaults from StringTable and replaces them with its
 * arguments. It then switches panels for chat-only or live mode and builds one auth provider plus
 * four database clients that share the same URL and token options. When the control loads, it
 * posts an "enter" status, subscribes to the chat, loads messages, attaches an optional feedback
 * module and opens the bookmark or live view. Status updates patch the user's record under
 * liveNode/Node/userId, and messages are posted under that record's discussion_list; a failed post
 * is retried, and then the four clients are rebuilt for one last attempt.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using System.Runtime.CompilerServices;
using System.ComponentModel;
using System.Windows.Media.Animation;
using MelleTia.Controls;
using Newtonsoft.Json;
using System.Threading.Tasks;
using Firebase.Auth;
using Firebase.Database;
using Firebase.Database.Query;
using Support;

namespace MelleTia
{
    /// <summary>
    /// Interaction logic for ChattingWindow.xaml
    /// </summary>
    public partial class ChattingWindow : UserControl
    {
        #region MyVars

        /// <summary>
        /// Assigning a value switches the chat path, so the history list is cleared and the chat
        /// subscription reloaded; the same value backs liveNode, which also prefixes every database
        /// path.
        /// </summary>
        public string Node
        {
            get
            {
                return liveNode;
            }
            set
            {
                // The field is stored before the list is cleared and the subscription reloaded, so
                // that reload runs with the new value in place.
                liveNode = value;
                ChatHistoryList.Items.Clear();
                LoadSubscribeChat();
            }
        }

        /// <summary>
        /// Stored in isVOD. The constructor sets it from IsChatOnlyVisible, and
        /// UserControl_Loaded uses it to choose between the bookmark and live views.
        /// </summary>
        public bool IsVOD
        {
            get
            {
                return isVOD;
            }
            set
            {
                isVOD = value;
            }
        }
        /// <summary>
        /// Raised by Feedback_Module_Popup_Shown when the feedback module shows its popup, with a
        /// null sender, so handlers cannot tell which control raised it.
        /// </summary>
        public event EventHandler Popup_Shown;

        /// <summary>
        /// Raised by Feedback_Module_Popup_Hidden, which mirrors Popup_Shown and also passes a null
        /// sender.
        /// </summary>
        public event EventHandler Popup_Hidden;
     
        /// <summary>
        /// Blocks on each task's Result. Any failure of the sign-in, not only an unknown account,
        /// falls through to registration with the same email, password and userName. If
        /// registration also fails, its exception leaves this method, and authLink keeps whatever
        /// value it had before.
        /// </summary>
        private void SignInOrRegister()
        {
            try
            {
                Task<FirebaseAuthLink> signInTask = authProvider.SignInWithEmailAndPasswordAsync(userEmail, signInPassword);
                authLink = signInTask.Result;
            }
            catch (Exception)
            {
                Task<FirebaseAuthLink> registerTask = authProvider.CreateUserWithEmailAndPasswordAsync(userEmail, signInPassword, userName, false);
                authLink = registerTask.Result;
            }
        }

        /// <summary>
        /// Defaults are assigned first, then InitializeComponent creates the named controls, and
        /// only then are the arguments applied and controls hidden; moving the visibility changes
        /// above InitializeComponent would touch controls that do not exist yet.
        /// </summary>
        public ChattingWindow(string Name, string Live_Node, string VOD_Node, bool IsChatOnlyVisible,string ID, string ERP_Token, string User_Email_ID, Modals.Feedback_Data Feedback_Data,string course_id,string subject_id,string topic_id,string video_id,string mediaId, string videos_type)
        {
            videosType            = string.Empty;
            chatRoomKey               = StringTable.GetString(3949);
            // The field is assigned directly rather than through Node, so construction does not
            // clear the history list or reload the subscription.
            liveNode               = StringTable.GetString(3960);
            vodNode               = StringTable.GetString(3960);
            liveChatRoot               = StringTable.GetString(3977);
            statusRoot               = StringTable.GetString(4012);
            databaseUrl               = StringTable.GetString(4037);
            vodChatRoot               = StringTable.GetString(4104);
            userName               = "";
            userId               = "";
            courseId               = "";
            subjectId               = "";
            topicId               = "";
            videoId               = "";
            erpToken               = StringTable.GetString(4131);

            IsMessageDisplayingStarted = false;
            profilePicture               = "";
            apiKey               = StringTable.GetString(4144);
            userEmail               = "";
            signInPassword               = StringTable.GetString(3960);
            refreshTimer               = new DispatcherTimer();
            liveMessages       = new List<Modals.MessageDisplayerInfo>();
            vodMessages       = new List<Modals.MessageDisplayerInfo>();
            liveRedrawTimer         = new DispatcherTimer();
            vodRedrawTimer         = new DispatcherTimer();
            colorScheme                = "";
            this.mediaId            = "";
            liveSettleProgress  = 300;
            liveSettleTarget  = 280;
            vodSettleProgress     = 1000;
            vodSettleTarget     = 900;
            IsAlreadyLoaded       = false;
            retryCount         = 10000;
            isenable              = "false";
            isOnline    = true;
            messagesLock = new object();
            stateLock = new object();
            liveLatLong = new Modals.kGetLiveLat_LongData();
            isVOD = false;
            isSignedIn = false;
            outgoingMessage = new Modals.MessageToSend();
            colorAlter = 10000;
            Clicked_Bookmark_Time = "";
            ToMinimize = false;
            isSoundEnabled = false;
            sendLeaveOnUnload = false;
            feedback_visible = false;
            feedback_submitted = false;
            feedback_skipped = false;
            InitializeComponent();
            // SendMessageEvent hands each message to this worker through RunWorkerAsync with a
            // MessageDisplayerInfo argument.
            sendWorker = new BackgroundWorker();
            sendWorker.DoWork += MessageWorker_DoWork;
            this.userName               = Name;
            this.userEmail               = User_Email_ID;
            this.feedbackData               = Feedback_Data;
            this.videosType               = videos_type;
            this.courseId               = course_id;
            this.subjectId               = subject_id;
            this.videoId               = video_id;
            this.topicId               = topic_id;
            this.mediaId               = mediaId;
            AddFileBorder.Visibility = System.Windows.Visibility.Collapsed;
            // A blank ERP token keeps the default erpToken from the string table.
            if (!String.IsNullOrWhiteSpace(ERP_Token))
            {
                this.erpToken               = ERP_Token;
            }
            // The VOD node is taken as given, even when blank, unlike the ERP token and live node
            // below.
            this.vodNode               = VOD_Node;
            // A blank live node keeps the default liveNode.
            if (string.IsNullOrWhiteSpace(Live_Node) == false)
            {
                this.liveNode               = Live_Node;
            }

            this.IsVOD               = IsChatOnlyVisible;

            this.userId               = ID;
            // The same ID serves as both the user id in database paths and user_unique_doc_name.
            user_unique_doc_name = ID;

            // Chat-only mode hides the bookmark, preview, live and composing controls, and hides
            // the bookmark save button when a media id is given. Otherwise the VOD and bookmark
            // buttons are hidden and the composer column is collapsed to zero width.
            if (IsChatOnlyVisible)
            {
                bookmarkButton.Visibility = System.Windows.Visibility.Collapsed;
                bookmarkListBox.Visibility = System.Windows.Visibility.Collapsed;
                PreviewBorder.Visibility = System.Windows.Visibility.Collapsed;
                liveButton.Visibility = System.Windows.Visibility.Collapsed;
                MessageComposer.Visibility = System.Windows.Visibility.Collapsed;

                // mediaId here is the constructor parameter, which shadows the field of the same
                // name.
                if (mediaId != "")
                {
                    BookmarkSaveButton.Visibility = System.Windows.Visibility.Collapsed;
                    BookmarkSaveButton.IsEnabled = false;
                }
                SendButtonBorder.Visibility = System.Windows.Visibility.Collapsed;
            }
            else
            {
                vodButton.Visibility = System.Windows.Visibility.Collapsed;
                bookmarkButton.Visibility = System.Windows.Visibility.Collapsed;
                AddFileBorder.Visibility = System.Windows.Visibility.Collapsed; 
                ComposerColumn.Width = new GridLength(0);
            }

            // When feedback data is supplied, the input row is collapsed to zero height.
            if (Feedback_Data != null)
            {
                RowInput.Height = new GridLength(0);
            }

            // apiKey is used as the API key for the auth provider, and databaseUrl as the
            // database base URL below.
            authProvider = new FirebaseAuthProvider(new FirebaseConfig(apiKey));

            // Each of the four clients below gets these options, so every database request obtains
            // its token from RefreshAuthTokenAsync.
            databaseOptions = new FirebaseOptions { AuthTokenAsyncFactory = RefreshAuthTokenAsync };

            // The send paths replace all four clients together when a post fails, so the clients
            // are kept in step with each other.
            messageClient =  new FirebaseClient(databaseUrl, databaseOptions);
            typeQueryClient = new FirebaseClient(databaseUrl, databaseOptions);
            statusClient = new FirebaseClient(databaseUrl, databaseOptions);
            liveLocationClient = new FirebaseClient(databaseUrl, databaseOptions);

            // 3.0 / 3.0 gives the live redraw a 1-second interval, and 30.0 / 3.0 gives the VOD
            // redraw a 10-second interval.
            liveRedrawTimer.Interval = TimeSpan.FromSeconds( (3.0 / 3.0) );
            vodRedrawTimer.Interval = TimeSpan.FromSeconds((30.0 / 3.0));

            IsMessageDisplayingStarted = false;


        }

        /// <summary>
        /// ActualWidth and ActualHeight are read here because they are only set once layout has
        /// run, which has happened by the time Loaded fires.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            IsAlreadyLoaded = true;
            this.MessageList.Width = ChatHistoryList.ActualWidth;

            // UpdateStatus is async void, so this call returns at its first await and the chat
            // subscription starts without waiting for the status write. UpdateStatus overwrites
            // online, name, erp_token and the four ids from fields, so type "enter" and the empty
            // profile picture are the values this call really contributes.
            this.UpdateStatus(new Modals.UpdateChattingStatusMessage()
            {
                erp_token = this.erpToken,
                name = this.userName,
                online = "true",
                profile_picture = "",
                type = "enter",

                course_id = this.courseId,
                subject_id = this.subjectId,
                topic_id = this.topicId,
                video_id = this.videoId
            });

            LoadSubscribeChat();
            // The returned task is discarded, so loading runs alongside the rest of this handler
            // and its exceptions are not observed here.
            _ = LoadMessagesAsync();

            if (feedbackData!=null)
            {
                feedbackModule = new Controls.Feedback_Module(feedbackData);
                feedbackModule.SkipFeedback += Con_SkipFeedback;
                feedbackModule.SubmitFeedback += Con_SubmitFeedback;

                feedbackModule.Popup_Shown += new EventHandler(Feedback_Module_Popup_Shown);
                feedbackModule.Popup_Hidden += new EventHandler(Feedback_Module_Popup_Hidden);

                // The module's height is capped at this control's rendered height.
                feedbackModule.MaxHeight = this.ActualHeight;

                feedbackPanel.Children.Add(feedbackModule);
            }

            // The click handlers are called directly to open the initial view, bookmarks for VOD
            // and live otherwise.
            if (IsVOD)
            {
                btnbookmark_Click(bookmarkButton, new RoutedEventArgs());
            }
            else
            {
                btnlive_Click(liveButton, new RoutedEventArgs());
            }
        }
        #endregion
        #region EventHandling

        /// <summary>
        /// An authentication failure is swallowed, so the write below is still attempted with
        /// whatever token is available.
        /// </summary>
        public async void UpdateStatus(Modals.UpdateChattingStatusMessage Message)
        {
            try
            {
                await Login_or_Refresh_Auth();
            }
            catch (Exception)
            {
            }


            Message.online = "true";
            Message.name = this.userName;
            Message.erp_token = this.erpToken;

            // A pending bookmark time is used once. It is copied into the message and then
            // cleared, so later status updates do not repeat it.
            if (Clicked_Bookmark_Time != "")
            {
                Message._params._timestamp = Clicked_Bookmark_Time;
                Clicked_Bookmark_Time = "";
            }
            Message.course_id = this.courseId;
            Message.subject_id = this.subjectId;
            Message.topic_id = this.topicId;
            Message.video_id = this.videoId;
            try
            {
                // The lookup and the write below use this user's own record, Node/userId.
                var data = await messageClient.Child(liveNode + "/" + this.Node + "/" + this.userId).OnceSingleAsync<Modals.UpdateChattingStatusMessage>();

                // When no record exists yet, this user's record is cleared and the server timestamp
                // is set, so a first entry gets its time from the server rather than the local clock.
                if(data == null)
                {
                    await messageClient

                        .Child(liveNode)

                        .Child(Node)

                        .Child(this.userId)

                        .DeleteAsync();
                    Message.timestamp = ServerValue.Timestamp;


                }

                // PatchAsync merges the serialized fields into the existing record rather than
                // replacing it, which leaves fields this message does not carry in place.
                await messageClient.Child(liveNode + "/" + this.Node + "/" + this.userId).PatchAsync(JsonConvert.SerializeObject(Message));

                // Waits until at least one millisecond has passed since the patch before handing
                // the message to OnDisconnect.
                var timer = new System.Diagnostics.Stopwatch();

                timer.Start();


                while (timer.Elapsed.TotalMilliseconds < 1)
                {


                    await Task.Delay(1);
                }


                OnDisconnect(Message);

            }
            catch (Exception)
            {

            }
        }

        private void Feedback_Module_Popup_Hidden(object sender, EventArgs e)
        {
            Popup_Hidden?.Invoke(null, EventArgs.Empty);
        }

        private void Feedback_Module_Popup_Shown(object sender, EventArgs e)
        {
            Popup_Shown?.Invoke(null, EventArgs.Empty);
        }

        public event EventHandler Security_Video_Close;

        private void Border_MouseDown(object sender, MouseButtonEventArgs e)
        {
        }

        /// <summary>
        /// Whitespace-only text is ignored. Otherwise the trimmed text is queued, and the composer
        /// is cleared and refocused at once, without waiting for the post to finish.
        /// </summary>
        private void SendMessageEvent(object sender, MouseButtonEventArgs e)
        {
            if(string.IsNullOrWhiteSpace(MessageComposer.Text))
            {
            }
            else
            {
                Modals.MessageDisplayerInfo send_message_info = new Modals.MessageDisplayerInfo() { UserName = userName, Message = MessageComposer.Text.Trim(), ColorAlter = this.colorAlter, UserImage = "" };
                // BackgroundWorker.RunWorkerAsync throws InvalidOperationException while the
                // worker is still busy with a previous message.
                sendWorker.RunWorkerAsync(send_message_info);

                MessageComposer.Text = "";
                MessageComposer.Focus();
            }
        }

        /// <summary>
        /// Waits 510 ms and then builds the record to post from the passed MessageDisplayerInfo.
        /// Only the text, type, name, date and ERP token reach the database; Message_Script only
        /// supplies the time and token that are copied across.
        /// </summary>
        private async void MessageSender_DoWork(object sender, DoWorkEventArgs e)
        {
            await Task.Delay(500);
            await Task.Delay(10);

            Modals.MessageDisplayerInfo passed_info=(Modals.MessageDisplayerInfo)e.Argument;
            // Each run builds its own message, so a run that starts while another awaits cannot
            // change the text that the other one posts.
            Modals.MessageToSend outgoingMessage = new Modals.MessageToSend();


            // Empties liveMessages before every send.
            liveMessages.Clear();

            try
            {
                Messages_Sending_Refresh_Counter++;

                // The two counters are reset together once either goes past 10. For example, the
                // eleventh call lifts Messages_Sending_Refresh_Counter to 11 and both counters
                // return to 0.
                if (Refresh_Sending_Messages>10 || Messages_Sending_Refresh_Counter > 10) 
                {
                    Refresh_Sending_Messages = 0;
                    Messages_Sending_Refresh_Counter = 0;

                    await Task.Delay(10);

                }


                Message_Class_Event Message_Script;

                Message_Script = new Message_Class_Event();
                Message_Script.AdminGoodmit = "AdminGoodMit";
                Message_Script.Cat = "";
                Message_Script.ColorAlter = passed_info.ColorAlter;
                Message_Script.Image = "http://placehold.it/150x150";
                Message_Script.UserName = passed_info.UserName;


                Message_Script.erp_token = this.erpToken;

                try
                {
                    // A missing cache entry, or one of another type, ends up in the empty catch
                    // and leaves LatLong unset, and the send continues.
                    Message_Script.LatLong = ((Modals.kGetLiveLat_LongData)cache.Read("LatLongData")).latitude + ","
                                             + ((Modals.kGetLiveLat_LongData)cache.Read("LatLongData")).longitude;

                }
                catch (Exception)
                {
                }

                outgoingMessage.message = passed_info.Message.Trim();
                Message_Script.Message = passed_info.Message.Trim();

                outgoingMessage.type = "text";
                outgoingMessage.name = passed_info.UserName;



                // In live mode with Test_Object set, the time is shifted forward by openedOn + 1
                // seconds plus VOD_Start_Time, where -1 counts as 0. For example, openedOn 20 and
                // VOD_Start_Time -1 give now + 21 s, while VOD_Start_Time 30 gives now + 51 s.
                // Format "u" writes the local clock value with a trailing Z and does not convert
                // it to UTC.
                if (Test_Object != null && this.IsVOD == false)
                {
                    try
                    {
                        Message_Script.time = System.DateTime.Now.AddSeconds((double)(Test_Object.openedOn + 1 +
                                                         (this.VOD_Start_Time == -1 ? 0 : this.VOD_Start_Time))).ToString("u");
                    }
                    catch (Exception)
                    {
                        Message_Script.time = System.DateTime.Now.ToString("u");
                    }
                }
                else
                {
                    Message_Script.time = System.DateTime.Now.ToString("u");
                }

                // The computed time is carried in the date field, and the ERP token in erp_token.
                outgoingMessage.date = Message_Script.time;
                outgoingMessage.erp_token = Message_Script.erp_token;
                outgoingMessage.name = Message_Script.UserName;


                await Task.Delay(1000);

                Refresh_Sending_Messages++;
                {
                    try
                    {
                        // PostAsync adds a child under a generated key, so each message becomes
                        // its own entry in discussion_list instead of overwriting the last one.
                        await messageClient.Child(liveNode + "/" + this.Node + "/" + this.userId + "/" + "discussion_list").PostAsync
                               (JsonConvert.SerializeObject(outgoingMessage));
                        await Task.Delay(1000);

                    }
                    catch (Exception)
                    {

                        // On the first failure the counter is reset and the same post is tried
                        // once more after 10 ms.
                        Refresh_Sending_Messages = 0;

                        await Task.Delay(10);

                        await messageClient.Child(liveNode + "/" + this.Node + "/" + this.userId + "/" + "discussion_list").PostAsync
                                  (JsonConvert.SerializeObject(outgoingMessage));
                        await Task.Delay(1000);
                    }
                }

            }
            catch (Exception)
            {

                // Reached when the retry also fails, or when any earlier step throws. All four
                // clients are rebuilt with a token factory that calls Login_or_Refresh_Auth, and
                // one last post is made. If that post fails, the message is dropped without
                // notice.
                Refresh_Sending_Messages = 0;

                FirebaseOptions x = new FirebaseOptions { AuthTokenAsyncFactory = () => Login_or_Refresh_Auth() };

                messageClient = new FirebaseClient(databaseUrl, x);
                typeQueryClient = new FirebaseClient(databaseUrl, x);
                statusClient = new FirebaseClient(databaseUrl, x);
                liveLocationClient = new FirebaseClient(databaseUrl, x);

                try
                {
                    await messageClient.Child(liveNode + "/" + this.Node + "/" + this.userId + "/" + "discussion_list").PostAsync
                                                (JsonConvert.SerializeObject(outgoingMessage));
                    await Task.Delay(1000);

                }
                catch
                {
                }
            }

        }

        /// <summary>
        /// Follows the same counter, retry and rebuild sequence as MessageSender_DoWork, but posts
        /// the given MessageToSend as it is, without building fields or a timestamp. Being async
        /// void, it returns to its caller at the first await.
        /// </summary>
        private async void SendMessageAsync(Modals.MessageToSend data_object)
        {
            await Task.Delay(500);
            await Task.Delay(10);

            liveMessages.Clear();

            try
            {
                Messages_Sending_Refresh_Counter++;

                if (Refresh_Sending_Messages > 10 || Messages_Sending_Refresh_Counter > 10)
                {
                    Refresh_Sending_Messages = 0;
                    Messages_Sending_Refresh_Counter = 0;

                    await Task.Delay(10);

                }

                Refresh_Sending_Messages++;

                {
                    try
                    {
                        await messageClient.Child(liveNode + "/" + this.Node + "/" + this.userId + "/" + "discussion_list").PostAsync
                               (JsonConvert.SerializeObject(data_object));
                        await Task.Delay(1000);

                    }
                    catch (Exception)
                    {

                        Refresh_Sending_Messages = 0;

                        await Task.Delay(10);

                        await messageClient.Child(liveNode + "/" + this.Node + "/" + this.userId + "/" + "discussion_list").PostAsync
                                  (JsonConvert.SerializeObject(data_object));
                        await Task.Delay(1000);
                    }
                }

            }
            catch (Exception)
            {

                Refresh_Sending_Messages = 0;

                FirebaseOptions x = new FirebaseOptions { AuthTokenAsyncFactory = () => Login_or_Refresh_Auth() };

                messageClient = new FirebaseClient(databaseUrl, x);
                typeQueryClient = new FirebaseClient(databaseUrl, x);
                statusClient = new FirebaseClient(databaseUrl, x);
                liveLocationClient = new FirebaseClient(databaseUrl, x);

                try
                {
                    await messageClient.Child(liveNode + "/" + this.Node + "/" + this.userId + "/" + "discussion_list").PostAsync
                                                (JsonConvert.SerializeObject(data_object));
                    await Task.Delay(1000);

                }
                catch
                {
                }
            }
        }


        public event EventHandler Display_Image_Big;
        public event EventHandler close_imageg_big;
        #endregion
    }
}
