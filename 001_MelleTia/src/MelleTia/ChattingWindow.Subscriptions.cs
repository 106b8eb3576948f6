using Firebase.Database;
using Firebase.Database.Query;
using Firebase.Database.Streaming;

using MelleTia.Modals;

using Newtonsoft.Json.Linq;

using Support;

using System;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Threading;

namespace MelleTia
{
    /// <summary>
    /// Interaction logic for ChattingWindow.xaml
    /// </summary>
    public partial class ChattingWindow : UserControl
    {
        private void SetupTimers()
        {
            liveRedrawTimer.Tick += new EventHandler(LiveMessageSettingTimer_Tick);
            vodRedrawTimer.Tick += new EventHandler(VODMessageSettingTimer_Tick);
            liveSettleTarget = EmbeddedData.ReadInt32(1204);
            liveSettleProgress = EmbeddedData.ReadInt32(1208);
            vodSettleTarget = EmbeddedData.ReadInt32(1212);
            vodSettleProgress = EmbeddedData.ReadInt32(1216);
            if (IsVOD == true)
            {
                // Each query is limited to the last 150 matching children. Only snapshots with a
                // non-null object reach the handlers.
                liveByUserSubscription = messageClient.Child(liveChatRoot).Child(liveNode).OrderBy(StringTable.GetString2(3045)).EqualTo(userId).LimitToLast(150).AsObservable<MessageToSend>().Where((childsnap) => childsnap.Object != null).Subscribe(OnLiveByUserMessage);
                liveByTypeSubscription = typeQueryClient.Child(liveChatRoot).Child(liveNode).OrderBy(StringTable.GetString2(3050)).EqualTo(StringTable.GetString2(3059)).LimitToLast(150).AsObservable<MessageToSend>().Where((childsnap) => childsnap.Object != null).Subscribe(OnLiveByTypeMessage);
                // Failures while subscribing to the chat status are swallowed, so the message
                // subscriptions above remain active even if this one cannot be set up.
                try
                {
                    chatStatusSubscription = statusClient.Child(StringTable.GetString2(3070)).Child(liveNode).AsObservable<string>().Subscribe(OnChatStatusChanged);
                }
                catch (Exception err)
                {

                }
            }
            else
            {
                vodByUserSubscription = messageClient.Child(vodChatRoot).Child(vodNode).OrderBy(StringTable.GetString2(3045)).EqualTo(userId).LimitToLast(150).AsObservable<MessageToSend>().Where((childsnap) => childsnap.Object != null).Subscribe(OnVodByUserMessage);
                vodByTypeSubscription = typeQueryClient.Child(vodChatRoot).Child(vodNode).OrderBy(StringTable.GetString2(3050)).EqualTo(StringTable.GetString2(3059)).LimitToLast(150).AsObservable<MessageToSend>().Where((childsnap) => childsnap.Object != null).Subscribe(OnVodByTypeMessage);
            }
        }
        #region LOOP MEGA HANDLING
        private void VODMessageSettingTimer_Tick(object sender, EventArgs e)
        {
            // While vodSettleTarget is still ahead, the tick only narrows the gap and skips rendering.
            // Once it is no longer ahead, the timer stops until the next message restarts it.
            if (vodSettleTarget > vodSettleProgress)
            {
                vodSettleProgress = vodSettleProgress + 10000000;
                return;
            }
            vodRedrawTimer.Stop();
            vodMessages = vodMessages.OrderBy(GetMessageSortTime).ToList();
            Dispatcher.Invoke(() => ClearMessageList());
            // Shows at most the newest 20 after sorting by time. With 35 buffered messages,
            // indexes 15 through 34 are drawn, oldest first. An empty list draws nothing but still
            // clears the panel.
            int end = vodMessages.Count > 20 ? 20 : vodMessages.Count;
            for (int i = 0; i < end; ++i)
            {
                MessageDisplayerInfo message = vodMessages[vodMessages.Count - end + i];
                string type = message.type;
                if (type == StringTable.GetString2(3103))
                {
                    // Messages of this type still count toward the 20-slot window, so fewer than
                    // 20 rows may appear.
                    continue;
                }
                if (type == StringTable.GetString2(3114))
                {
                    Dispatcher.Invoke(() => VOD_Message_Displayer_Start_Pdf(message));
                }
                else if (type == StringTable.GetString2(3121))
                {
                    Dispatcher.Invoke(() => VOD_Message_Displayer_Start_Image(message));
                }
                else
                {
                    Dispatcher.Invoke(() => VOD_Message_Displayer_Start_Text(message));
                }
            }
        }
        public void Begin_Message_Resetting()
        {
            if (IsVOD == true)
            {
                liveRedrawTimer.Start();
            }
            else
            {
                vodRedrawTimer.Start();
            }
        }
        private void LiveMessageSettingTimer_Tick(object sender, EventArgs e)
        {
            // Live counterpart of the settling gate: rendering only happens once liveSettleProgress has
            // caught up with liveSettleTarget.
            if (liveSettleTarget > liveSettleProgress)
            {
                liveSettleProgress = liveSettleProgress + 10000000;
                return;
            }
            liveRedrawTimer.Stop();
            liveMessages = liveMessages.OrderBy(GetDisplayerSortTime).ToList();
            Dispatcher.Invoke(() => ClearChatHistory());
            int end = liveMessages.Count > 20 ? 20 : liveMessages.Count;
            for (int i = 0; i < end; ++i)
            {
                MessageDisplayerInfo message = liveMessages[liveMessages.Count - end + i];
                Dispatcher.Invoke(() => Live_Message_Displayer_Start(message));
            }
        }
        #endregion
        #region OTHER HANDLER
        private DateTimeOffset ParseTimestamp(string dateText)
        {
            CultureInfo enUS = CultureInfo.InvariantCulture;

            long unixTime;
            // The first 10 characters are tried as Unix seconds first. An input shorter than 10
            // characters goes on to the format checks below.
            if (dateText.Length >= 10 && long.TryParse(dateText.Substring(0, 10), out unixTime))
                return DateTimeOffset.FromUnixTimeSeconds(unixTime);

            DateTimeOffset dateTimeOffset;
            if (DateTimeOffset.TryParseExact(dateText, StringTable.GetString2(3132), enUS, (DateTimeStyles)EmbeddedData.ReadInt32(1296), out dateTimeOffset))
                return dateTimeOffset;

            if (DateTimeOffset.TryParseExact(dateText, StringTable.GetString2(3171), enUS, (DateTimeStyles)EmbeddedData.ReadInt32(1300), out dateTimeOffset))
                return dateTimeOffset;

            if (DateTimeOffset.TryParseExact(dateText, StringTable.GetString2(3210), enUS, (DateTimeStyles)EmbeddedData.ReadInt32(1304), out dateTimeOffset))
                return dateTimeOffset;

            if (DateTimeOffset.TryParseExact(dateText, StringTable.GetString2(3247), enUS, (DateTimeStyles)EmbeddedData.ReadInt32(1308), out dateTimeOffset))
                return dateTimeOffset;

            if (DateTimeOffset.TryParseExact(dateText, StringTable.GetString2(3284), enUS, (DateTimeStyles)EmbeddedData.ReadInt32(1312), out dateTimeOffset))
                return dateTimeOffset;

            if (DateTimeOffset.TryParseExact(dateText, StringTable.GetString2(3319), enUS, (DateTimeStyles)EmbeddedData.ReadInt32(1316), out dateTimeOffset))
                return dateTimeOffset;

            if (DateTimeOffset.TryParse(dateText, out dateTimeOffset))
                return dateTimeOffset;

            // If no format matches, the message is stamped with the current time, so it sorts as
            // newest rather than being dropped.
            return DateTimeOffset.UtcNow;
        }
        #endregion
        #region EVENT MEGA HANDLING
        /// <summary>
        /// True when the event's child is not yet in the list that the flag names, and records it
        /// there.
        /// </summary>
        private bool Same_Event_Checker(FirebaseObject<MessageToSend> childSnap, bool list_flag)
        {
            lock (seenEventKeys)
            {
                return seenEventKeys.Add(list_flag + "/" + childSnap.Key);
            }
        }

        private void Live_Message_Displayer_Start(MessageDisplayerInfo message)
        {
            chatmessage msgdisplay = new chatmessage(message);
            msgdisplay.Name = message.Name;
            msgdisplay.HorizontalAlignment = message.UserID == userId ? HorizontalAlignment.Right : HorizontalAlignment.Left;
            ChatHistoryList.Items.Add(msgdisplay);
            ChatHistoryList.ScrollIntoView(msgdisplay);
        }

        /// <summary>
        /// A text under this chat's status node is shown in the popup row and pauses the video;
        /// an emptied status closes the popup.
        /// </summary>
        private void OnChatStatusChanged(FirebaseEvent<string> status)
        {
            Dispatcher.Invoke(() =>
            {
                if (string.IsNullOrWhiteSpace(status.Object))
                {
                    RowPopup.Height = new GridLength(0);
                    playVideoHandler?.Invoke(this, EventArgs.Empty);
                    return;
                }
                new ColorStateMachine() { Owner = this, PanelColor = Colors.White, StatusText = status.Object, TextColor = Color.FromRgb(0x15, 0x2C, 0x65) }.ApplyStyles();
                SetPopupRowHeight();
                pauseVideoHandler?.Invoke(this, EventArgs.Empty);
            });
        }
        private void HandleLiveMessage(FirebaseObject<MessageToSend> childSnap)
        {
            try
            {
                IsMessageDisplayingStarted = true;
                string name = childSnap.Key.Replace(StringTable.GetString2(3354), "");
                bool isSameEvent = Same_Event_Checker(childSnap, EmbeddedData.ReadInt32(1356) != 0);
                DateTimeOffset date = ParseTimestamp(childSnap.Object.date);
                if (isSameEvent == true)
                {
                    // A value of 1 marks the message as carrying this user's id (userId), which
                    // lets the displayer colour the user's own messages differently.
                    colorAlter = childSnap.Object.id == userId ? 1 : 0;
                    // The time is stored as text in a 12-hour format without AM/PM, so the display
                    // string loses ordering. Sorting goes through GetDisplayerSortTime and
                    // GetMessageSortTime instead.
                    MessageDisplayerInfo graph = new MessageDisplayerInfo() { UserID = childSnap.Object.id, UserName = childSnap.Object.name, Message = childSnap.Object.message, ColorAlter = colorAlter, UserImage = "", date = date.ToString("yyyy/M/d h:m:s"), Name = name, type = childSnap.Object.message_type };

                    // The list is sorted and replaced by the redraw tick on the UI thread, so the
                    // message joins it there.
                    Dispatcher.InvokeAsync(() => liveMessages.Add(graph));
                    lock (stateLock)
                    {
                        // Each accepted message pushes liveSettleTarget ahead of liveSettleProgress. The tick
                        // handler then keeps raising liveSettleProgress by 10000000 and returning until
                        // liveSettleProgress catches up. For example, with a gap under 50000000, one
                        // message adds 500000000, which takes about 50 ticks to absorb. A burst of
                        // messages therefore extends the settling delay instead of rendering each
                        // arrival.
                        liveSettleTarget += liveSettleTarget - liveSettleProgress < 50000000 ? 500000000 : 200000000;
                        liveRedrawTimer.Start();
                    }
                }
            }
            catch (Exception err)
            {

            }
        }
        private void HandleVodMessage(FirebaseObject<MessageToSend> childSnap)
        {
            try
            {
                IsMessageDisplayingStarted = true;
                string name = childSnap.Key.Replace(StringTable.GetString2(3354), "");
                bool isSameEvent = Same_Event_Checker(childSnap, EmbeddedData.ReadInt32(1392) != 0);
                DateTimeOffset date = ParseTimestamp(childSnap.Object.date);
                if (isSameEvent == true)
                {
                    colorAlter = childSnap.Object.id == userId ? 1 : 0;
                    MessageDisplayerInfo graph = new MessageDisplayerInfo() { UserID = childSnap.Object.id, UserName = childSnap.Object.name, Message = childSnap.Object.message, ColorAlter = colorAlter, UserImage = "", date = date.ToString("yyyy/M/d h:m:s"), Name = name, type = childSnap.Object.message_type };

                    Dispatcher.InvokeAsync(() => vodMessages.Add(graph));
                    lock (messagesLock)
                    {
                        // Same settling scheme as the live handler, using vodSettleTarget and vodSettleProgress,
                        // so bursts of VOD messages delay the redraw until the gap closes.
                        vodSettleTarget += vodSettleTarget - vodSettleProgress < 50000000 ? 500000000 : 200000000;
                        vodRedrawTimer.Start();
                    }
                }
            }
            catch (Exception err)
            {

            }
        }
        #endregion
        /// <summary>
        /// Pause_Video and Play_Video forward subscribers to pauseVideoHandler and
        /// playVideoHandler. Whatever raises those delegates decides when these events fire.
        /// </summary>
        public event EventHandler Pause_Video
        {
            add { pauseVideoHandler += value; }
            remove { pauseVideoHandler -= value; }
        }
        public event EventHandler Play_Video
        {
            add { playVideoHandler += value; }
            remove { playVideoHandler -= value; }
        }
    }
}
