/*
 * Writes the signed-in user's chat status to a Firebase realtime database node, builds outgoing
 * chat messages from a background worker's argument, and handles the support chat's keyboard and
 * button actions. Status fields are written one child at a time under statusRoot/liveNode/userId.
 * The worker hands its work to the UI thread, where the message is assembled from the user's
 * fields and passed to SendMessageAsync. The send, sync and attach handlers share the message
 * list, the message updater and the attach menu with the rest of the class.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Firebase.Database.Query;
using Support;

namespace MelleTia
{
    /// <summary>
    /// Interaction logic for ChattingWindow.xaml
    /// </summary>
    public partial class ChattingWindow : UserControl
    {
        /// <summary>
        /// Writes each status field as its own child node under
        /// statusRoot/liveNode/userId, so a failure partway leaves earlier fields written
        /// and later ones unchanged.
        /// </summary>
        private async void UpdateChattingStatus(Modals.UpdateChattingStatusMessage status)
        {
            // The empty catch keeps any failed write inside this method, because an exception
            // escaping an async void method is not returned to any caller.
            try
            {
                // Each PutAsync is awaited before the next starts, so the nine fields are written
                // strictly in this order.
                await messageClient.Child(statusRoot).Child(liveNode).Child(userId).Child(StringTable.GetString2(3723)).PutAsync<string>(status.erp_token);
                await messageClient.Child(statusRoot).Child(liveNode).Child(userId).Child(StringTable.GetString2(3742)).PutAsync<string>(status.name);
                await messageClient.Child(statusRoot).Child(liveNode).Child(userId).Child(StringTable.GetString2(3751)).PutAsync<string>(status.online);
                await messageClient.Child(statusRoot).Child(liveNode).Child(userId).Child(StringTable.GetString2(3764)).PutAsync<string>(status.profile_picture);
                await messageClient.Child(statusRoot).Child(liveNode).Child(userId).Child(StringTable.GetString2(3050)).PutAsync<string>(status.type);
                await messageClient.Child(statusRoot).Child(liveNode).Child(userId).Child(StringTable.GetString2(24415)).PutAsync<string>(status.course_id);
                await messageClient.Child(statusRoot).Child(liveNode).Child(userId).Child(StringTable.GetString2(1669)).PutAsync<string>(status.subject_id);
                await messageClient.Child(statusRoot).Child(liveNode).Child(userId).Child(StringTable.GetString2(24434)).PutAsync<string>(status.topic_id);
                await messageClient.Child(statusRoot).Child(liveNode).Child(userId).Child(StringTable.GetString2(13543)).PutAsync<string>(status.video_id);
                // Subscriptions are dropped only when the online value differs from this table
                // string; otherwise they are kept.
                if (status.online != StringTable.GetString2(3018))
                {
                    Dispose_Subscribers();
                }
            }
            catch
            {
            }
        }

        private async void MessageWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // The as cast gives null for any other argument type, and the first read of
            // displayerInfo then throws inside the try below.
            Modals.MessageDisplayerInfo displayerInfo = e.Argument as Modals.MessageDisplayerInfo;
            // Dispatcher.Invoke runs the lambda on the UI thread and blocks the worker thread
            // until it returns.
            Dispatcher.Invoke(new Action(() =>
            {
                try
                {
                    Modals.MessageToSend message = new Modals.MessageToSend()
                    {
                        id = userId,
                        message = displayerInfo.Message,
                        is_active = StringTable.GetString2(3594),
                        name = userName,
                        message_type = StringTable.GetString2(24451),
                        type = StringTable.GetString2(3027),
                        date = string.Format(StringTable.GetString2(24460), DateTime.Now),
                        profile_picture = displayerInfo.UserImage,
                        erp_token = erpToken,
                        course_id = displayerInfo.course_id,
                        subject_id = displayerInfo.subject_id,
                        topic_id = displayerInfo.topic_id,
                        video_id = displayerInfo.video_id
                    };
                    // The send is not awaited, so the lambda returns once SendMessageAsync has
                    // started.
                    SendMessageAsync(message);
                }
                catch (Exception ex)
                {
                    // The full exception text, including its stack trace, is shown to the user.
                    MessageBox.Show(ex.ToString(), "", MessageBoxButton.OK);
                }
            }));
        }

        /// <summary>
        /// Drops the chat's subscriptions, then subscribes again and starts the timers.
        /// </summary>
        private async void LoadSubscribeChat()
        {
            // Subscriptions are disposed before SetupTimers runs.
            Dispose_Subscribers();
            SetupTimers();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Loading the window runs the same setup as loading the control.
            UserControl_Loaded(sender, e);
        }

        // The support chat's message box sends on Enter, as its Send button does.
        private void write_bar_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Enter)
            {
                // The returned task is discarded, so the key handler returns without waiting for
                // the send.
                _ = SendMessage();
            }
        }

        private void SupportSendButton_Click(object sender, RoutedEventArgs e)
        {
            _ = SendMessage();
        }

        /// <summary>Sync: loads the support chat's messages again and redraws the chat lists.</summary>
        private void SyncButton_Click(object sender, RoutedEventArgs e)
        {
            // The updater is stopped before the list is cleared and reloaded; if none exists yet,
            // the null-conditional skips disposal.
            Add_Message_Updator?.Dispose();
            MessageList.Items.Clear();
            _ = LoadMessagesAsync();
            Begin_Message_Resetting();
        }

        /// <summary>Attach: opens the attach menu (image or document) at the control clicked.</summary>
        private void Button_AttachFile(object sender, RoutedEventArgs e)
        {
            // The menu opens against the clicked control, so it appears next to whichever attach
            // button raised the event.
            AttachMenu.PlacementTarget = sender as UIElement;
            AttachMenu.IsOpen = true;
        }
    }
}
