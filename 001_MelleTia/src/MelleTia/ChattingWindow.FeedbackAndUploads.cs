/*
 * Runs the chat control's feedback form, its attach-and-upload flow, the doubt popup buttons,
 * colour scheme, unload status and subscription teardown. Showing feedback hides the message,
 * history and bookmark lists and collapses the top, bottom and input rows; submitting or skipping
 * restores the rows, re-clicks the active tab and raises the matching event with the feedback
 * module as sender. Each upload gets its own BackgroundWorker that blocks on the upload task, and
 * its completion handler sends the resulting address as a message. The leave status on unload
 * depends on sendLeaveOnUnload, which OnDisconnect sets after each status write lands.
 */
#pragma warning disable CS4014

using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using MelleTia.Modals;
using Microsoft.Win32;

namespace MelleTia
{
    /// <summary>
    /// Interaction logic for ChattingWindow.xaml
    /// </summary>

    public partial class ChattingWindow : UserControl
    {
        /// <summary>
        /// The add and remove accessors forward to the feedbackSubmitHandler delegate, which
        /// Con_SubmitFeedback raises after the rows are restored.
        /// </summary>
        public event EventHandler Feedback_Submit
        {
            add { feedbackSubmitHandler += value; }
            remove { feedbackSubmitHandler -= value; }
        }

        public event EventHandler Feedback_Skipped
        {
            add { feedbackSkipHandler += value; }
            remove { feedbackSkipHandler -= value; }
        }

        public event EventHandler Restrict_Video_Play
        {
            add { restrictVideoPlayHandler += value; }
            remove { restrictVideoPlayHandler -= value; }
        }

        /// <summary>Opens the feedback form with its skip button.</summary>
        public void Show_Feedback()
        {
            Show_Feedback(false);
        }

        /// <summary>The stars given in the feedback form.</summary>
        public int TotalStar => feedbackModule.Rating;

        /// <summary>
        /// Does nothing once the module reports Submitted, so a submitted form never reopens;
        /// passing true hides the skip button and false shows it.
        /// </summary>
        public void Show_Feedback(bool hide_Skip_Button)
        {

            if (feedbackModule.Submitted == false)
            {
                if (hide_Skip_Button) feedbackModule.Hide_Skip(); else feedbackModule.Show_Skip();
                restrictVideoPlayHandler?.Invoke(this, null);
                // Reuses the mouse handler to open the form; it reads neither argument, so nulls
                // are accepted.
                feedback_popup_MouseDown(null, null);

            }
        }

        private void feedback_popup_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Hides the three lists and shows only the feedback panel, whichever tab was active.
            this.MessageList.Visibility = Visibility.Collapsed;
            this.ChatHistoryList.Visibility = Visibility.Collapsed;
            this.bookmarkListBox.Visibility = Visibility.Collapsed;
            this.feedbackPanel.Visibility = Visibility.Visible;

            // Zero-height top, bottom and input rows give the feedback panel the rest of the
            // layout.
            this.RowTop.Height = new GridLength(0);
            this.RowBottom.Height = new GridLength(0);
            this.RowInput.Height = new GridLength(0);


            // Read before the new row heights are applied, so the form is capped at the panel's
            // last measured height.
            feedbackModule.MaxHeight = feedbackPanel.ActualHeight;
            this.feedback_visible = true;
            restrictVideoPlayHandler?.Invoke(this, null);
        }
        private void Con_SubmitFeedback(object sender, EventArgs e)
        {
            // Each row gets one star, so the three rows share the space equally again.
            RowTop.Height = new GridLength(1, GridUnitType.Star);
            RowBottom.Height = new GridLength(1, GridUnitType.Star);
            RowInput.Height = new GridLength(1, GridUnitType.Star);
            // Re-clicking the active tab brings back that tab's list, which showing the form had
            // collapsed.
            ClickActiveButton();
            

            this.feedbackPanel.Visibility = Visibility.Visible;
            this.feedback_visible = false;
            this.feedback_submitted = true;
            this.feedback_skipped = false;

            // The module is the sender so subscribers can read the rating and other form data from
            // it.
            feedbackSubmitHandler?.Invoke(feedbackModule, EventArgs.Empty);
        }

        private void Con_SkipFeedback(object sender, EventArgs e)
        {
            RowTop.Height = new GridLength(1, GridUnitType.Star);
            RowBottom.Height = new GridLength(1, GridUnitType.Star);
            
            RowInput.Height = new GridLength(1, GridUnitType.Star);
            ClickActiveButton();
            this.feedbackPanel.Visibility = Visibility.Visible;
            this.feedback_visible = false;
            this.feedback_submitted = false;
            // Skipping sets the opposite flags from submitting, so exactly one of submitted and
            // skipped is true after either handler.
            this.feedback_skipped = true;

            feedbackSkipHandler?.Invoke(feedbackModule, EventArgs.Empty);
        }

        /// <summary>
        /// The active tab is found by its Foreground being the shared Brushes.Black instance; Brush
        /// has no overloaded equality, so a separately made black brush does not match. Tabs are
        /// checked live, then vod, then bookmark, and if none matches nothing is clicked.
        /// </summary>
        private void ClickActiveButton()
        {
            if (liveButton.Foreground == Brushes.Black)
            {
                btnlive_Click(liveButton, null);
            }
           else if (vodButton.Foreground == Brushes.Black)
            {
                btnvod_Click(vodButton, null);
            }
            else if (bookmarkButton.Foreground == Brushes.Black)
            {
                btnbookmark_Click(bookmarkButton, null);
            }
        }

        private void ApplyColorScheme()
        {
            string arrowImage = "";
            Color panelColor = default(Color);
            Color textColor = default(Color);

            // The comparison is case-sensitive, so "Dark" or any other value takes the else
            // branch, which uses the same values as "dark".
            if (colorScheme == "dark")
            {
                arrowImage = "ms-appx:///Assets/Arrow_Up.png";
                panelColor = Color.FromRgb(0x15, 0x2C, 0x65);
                textColor = Color.FromRgb(0x15, 0x2C, 0x65);

            }
            else if (colorScheme == "light")
            {
                arrowImage = "ms-appx:///Assets/Arrow_Up_Black.png";
                panelColor = Color.FromRgb(0x00, 0x00, 0x00);
                textColor = Color.FromRgb(0x00, 0x00, 0x00);

            }
            else
            {
                arrowImage = "ms-appx:///Assets/Arrow_Up.png";
                panelColor = Color.FromRgb(0x15, 0x2C, 0x65);
                textColor = Color.FromRgb(0x15, 0x2C, 0x65);
            }

            // Dispatcher.Invoke runs the assignments synchronously on the UI thread, so this
            // method can be called from any thread.
            Dispatcher.Invoke(() =>
            {
                // The converter result is cast with as, so anything that is not an ImageSource
                // leaves a null image.
                this.height_changer.ImageSource = new ImageSourceConverter().ConvertFromString(arrowImage) as ImageSource;
                this.bchat.Foreground = new SolidColorBrush(panelColor);
                this.byoutube.Foreground = new SolidColorBrush(textColor);

            });




        }



        public event EventHandler netcheckvisible
        {
            add { netCheckVisibleHandler += value; }
            remove { netCheckVisibleHandler -= value; }
        }

        public event EventHandler netcheckhide
        {
            add { netCheckHideHandler += value; }
            remove { netCheckHideHandler -= value; }
        }



        private void txtMessageComposer_KeyDown_1(object sender, KeyEventArgs e)
        {
            // Modifiers are not checked, so Shift+Enter also sends instead of adding a line.
            if (e.Key == Key.Enter)
            {
                SendMessageEvent(null, null);
            }
        }



        #region events

        private void ImageUploader_DoWorkAsync(object sender, DoWorkEventArgs e)
        {
            try
            {
                var s = e.Argument as OpenFileDialog;
                // Result blocks this worker thread until the upload finishes; a failure is caught
                // here, so e.Result stays null and the completed handler sends nothing.
                e.Result = UploadImageAsync(s).Result;

            }
            catch (Exception ex)
            {
                DialogResult dialogResult = MessageBox.Show(ex.ToString(), "", MessageBoxButton.OK);

            }
        }



        private void Document_Uploader_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Reading e.Result throws when the worker failed, so it is read only when e.Error is
            // null.
            var output = e.Error == null ? e.Result as string : null;

            Dispatcher.Invoke(() =>
            {
                // The uploaded document's address is sent as a document message.
                if (!string.IsNullOrEmpty(output))
                    new DocumentUploadResultHolder() { Owner = this, messageBody = output }.SendMessage();
            });
        }

        /// <summary>The uploaded image's address is sent as an image message.</summary>
        private void ImageUploader_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Nothing is sent when the upload failed or returned an empty address.
            var output = e.Error == null ? e.Result as string : null;
            if (string.IsNullOrEmpty(output)) return;
            try
            {
                SendMessageAsync(new MessageToSend()
                {
                    id = userId,
                    message = output,
                    is_active = Server_Tags.active_message,
                    name = userName,
                    type = Server_Tags.is_private_i,
                    message_type = Server_Tags.is_image,
                    date = DateTimeOffset.UtcNow.AddHours(5).AddMinutes(30).ToUnixTimeSeconds().ToString().Substring(0, 10),
                    profile_picture = profilePicture,
                    erp_token = erpToken
                });
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), "", MessageBoxButton.OK);
            }
        }

        /// <summary>
        /// The attach menu's items: the picked image or document is uploaded by its worker, which
        /// then sends the uploaded file's address.
        /// </summary>
        private void AttachMenuItem_Click(object sender, RoutedEventArgs e)
        {
            // Any sender other than ImageMenuItem is treated as the document item and gets the PDF
            // filter.
            bool is_image = sender == ImageMenuItem;
            OpenFileDialog file_selector = new OpenFileDialog();
            file_selector.Filter = is_image ? "Image Files|*.png;*.jpg;*.jpeg;*.bmp" : "PDF Files (.pdf)|*.pdf";
            // A cancelled or closed dialog returns before any worker is created.
            if (file_selector.ShowDialog() != true) return;

            BackgroundWorker uploader = new BackgroundWorker();
            if (is_image)
            {
                uploader.DoWork += ImageUploader_DoWorkAsync;
                uploader.RunWorkerCompleted += ImageUploader_RunWorkerCompleted;
            }
            else
            {
                uploader.DoWork += Document_Uploader_DoWorkAsync;
                uploader.RunWorkerCompleted += Document_Uploader_RunWorkerCompleted;
            }
            // The dialog itself is the worker's argument, so the DoWork handler reads the picked
            // file from it.
            uploader.RunWorkerAsync(file_selector);
        }

        private void DoubtYesButton_Click(object sender, RoutedEventArgs e)
        {
            // Both doubt buttons collapse the popup row and resume the video before raising their
            // own status event with the click's arguments.
            RowPopup.Height = new GridLength(0);
            playVideoHandler?.Invoke(this, EventArgs.Empty);
            statusYes?.Invoke(this, e);
        }

        private void DoubtNoButton_Click(object sender, RoutedEventArgs e)
        {
            RowPopup.Height = new GridLength(0);
            playVideoHandler?.Invoke(this, EventArgs.Empty);
            StatusNo?.Invoke(this, e);
        }

        private void Document_Uploader_DoWorkAsync(object sender, DoWorkEventArgs e)
        {

            var s = e.Argument as OpenFileDialog;
            // No try here, so an upload failure reaches the completed handler as e.Error, which
            // then sends nothing.
            e.Result = UploadDocumentAsync(s).Result;



        }


        #endregion

        public void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            // The leave status is sent only after an entry landed (OnDisconnect); type "leave" with
            // the current Unix time in milliseconds marks when the user left.
            if (sendLeaveOnUnload)
            {
                var contents = new UpdateChattingStatusMessage()
                {
                    erp_token = erpToken,
                    name = userName,
                    online = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds().ToString(),
                    profile_picture = "",
                    type = "leave",
                    course_id = courseId,
                    subject_id = subjectId,
                    topic_id = topicId,
                    video_id = videoId
                };

                UpdateStatus(contents);
            }
        }

        /// <summary>
        /// Called once a status write has landed: after an entry, unloading announces the leave;
        /// after the leave, it is not announced again.
        /// </summary>
        private void OnDisconnect(UpdateChattingStatusMessage Message)
        {
            // An entry write (any type but "leave") arms the leave message for unload; a "leave"
            // write disarms it.
            sendLeaveOnUnload = Message.type != "leave";
        }

        private void Dispose_Subscribers()
        {
            // Null-conditional disposal skips any subscription that was never created; the fields
            // keep their references after disposal.
            foreach (IDisposable subscription in new IDisposable[] { liveByUserSubscription, liveByTypeSubscription, vodByUserSubscription, typingSubscription, vodByTypeSubscription, chatStatusSubscription, presenceSubscription, Add_Message_Updator, Is_Writing_Update })
            {
                subscription?.Dispose();
            }
        }

        // The dashboard's course click reaches the chat's composer and subscriptions through these.
        internal Border commentPanel => ComposerBorder;
        internal TextBox txt_chatting => MessageComposer;
        internal TextBox tx_comment => MessageComposer;

        public void colpse_expand_content_button()
        {
            // Re-clicking the active tab redraws its content, as after closing the feedback form.
            ClickActiveButton();
        }

        /// <summary>
        /// The EventHandler signature lets this be subscribed directly to another control's event.
        /// </summary>
        public void ClearComment(object sender, EventArgs e)
        {
            MessageComposer.Text = "";
        }

        public bool get_is_streaming()
        {
            // Streaming counts as on while either by-user subscription field is non-null, whether
            // or not it has been disposed.
            return liveByUserSubscription != null || vodByUserSubscription != null;
        }

        public void start_streaming(object sender, EventArgs e)
        {
            // Subscribing is delegated to LoadSubscribeChat; the sender and arguments are ignored.
            LoadSubscribeChat();
        }
    }
}
