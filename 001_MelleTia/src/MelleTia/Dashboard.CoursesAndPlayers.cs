/*
 * Drives the dashboard's course, subject, notes and notification views, and starts lecture
 * playback from a stream card. A course card leads to subject cards through Subject_Click for
 * subjects or PDFSubject_Click for notes. Each records the chosen course in shared fields such as
 * courseid, subjectlist and pdflist, which later clicks read. vedioPlayer_click either hands a PDF
 * to a delayed-load timer or builds a chat window and a player window, wiring their events back to
 * handlers here and starting the access timer, watermark overlay and player check. The chat
 * window's bookmark handlers run each step on the dispatcher and switch to an alternate action
 * when a step throws.
 */
using MelleTia.Modals;
using MelleTia.Models;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net.NetworkInformation;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using Newtonsoft.Json;
using System.Security.Cryptography;
using System.Text;

namespace MelleTia
{
    /// <summary>
    /// Interaction logic for Dashboard.xaml
    /// </summary>
    public partial class Dashboard : Window
    {
        /// <summary>
        /// Puts the shared status area into its loading state: the loading bar shows, both status
        /// labels hide and old notice cards are dropped. The Show* methods below set the same four
        /// controls, each in its own combination.
        /// </summary>
        private void ResetView()
        {
            LoadingBar.Visibility = Visibility.Visible;
            statusText2.Visibility = Visibility.Collapsed;
            PdfLoadingLabel.Visibility = Visibility.Collapsed;
            noticeList.Children.Clear();
        }
        private void AnimateLogoBlur(string ipname)
        {
            // Dispatcher.Invoke runs the body on the UI thread, so callers on other threads can
            // use this. The cast needs logoImage.Effect to be a BlurEffect, or it throws
            // InvalidCastException.
            this.Dispatcher.Invoke((Action)(() =>
            {
                BlurEffect blur = (BlurEffect)logoImage.Effect;
                DoubleAnimation doubleAnimation = new DoubleAnimation();
                doubleAnimation.From = 0;
                doubleAnimation.To = 100;

                DoubleAnimation doubleAnimation1 = new DoubleAnimation();
                doubleAnimation1.From = 1;
                doubleAnimation1.To = 0;

                blur.BeginAnimation(BlurEffect.RadiusProperty, doubleAnimation);
                blur.BeginAnimation(BlurEffect.RadiusProperty, doubleAnimation1);
            }));
        }
        private async void ShowNotesCourses()
        {
            // Only a chat window that has already been built is hidden; before any video has
            // opened, the field is null and this is skipped.
            if (chattingWindow != null)
                chattingWindow.Visibility = Visibility.Collapsed;
            // The notes tab shares the window's UI thread, so this Invoke runs the body
            // synchronously on that thread before the course cards are built.
            notesTab.Dispatcher.Invoke(new Action(() =>
            {
                LoadingBar.Visibility = Visibility.Collapsed;
                statusText2.Visibility = Visibility.Visible;
                PdfLoadingLabel.Visibility = Visibility.Visible;
                // Clearing here keeps notifications from an earlier view out of the notes view.
                noticeList.Children.Clear();
            }));
            // The notes view's top level: the course cards.
            MySubject_Click(null, null);
        }
        private async void ShowSubjectsCourses()
        {
            // Unlike the notes view, both status labels stay hidden here.
            LoadingBar.Visibility = Visibility.Collapsed;
            statusText2.Visibility = Visibility.Collapsed;
            PdfLoadingLabel.Visibility = Visibility.Collapsed;
            noticeList.Children.Clear();
            // The subjects view's top level: the course cards.
            MyCourse_Click(null, null);
        }
        private void ApplyNoticeStyles()
        {
            // The foreach casts every child to Grid, so any other kind of child throws
            // InvalidCastException. FindResource throws if the key is missing, and `as Style`
            // yields null if the resource is not a Style.
            foreach (Grid child in cardWrapPanel.Children)
            {
                child.Style = FindResource("NoticeGridTheme") as Style;
            }
        }
        private void ApplyImportantStyles()
        {
            foreach (Grid child in CoursesWrap.Children)
            {
                child.Style = FindResource("NoticeGridTheme") as Style;
            }
        }
        private void ShowNotifications()
        {
            LoadingBar.Visibility = Visibility.Collapsed;
            statusText2.Visibility = Visibility.Visible;
            PdfLoadingLabel.Visibility = Visibility.Collapsed;
            noticeList.Children.Clear();
            // The flag alternates per row, so adjacent Notice controls get opposite values: three
            // notifications get true, false, true.
            bool cool = true;
            // notesData and both of its lists must already be loaded, or the loop throws
            // NullReferenceException.
            foreach (Models.NotificationList singleNotification in notesData.notification_list)
            {
                Grid subject = new Grid();
                subject.Style = FindResource("NoticeGridTheme") as Style;
                // Notifications pass their creation_time and a constant subject into the first two
                // Notice arguments, while important notes pass their id and subject_name there.
                subject.Children.Add(new Controls.Notice(singleNotification.creation_time, Constant.notificationsubject, singleNotification.text, cool));
                noticeList.Children.Add(subject);
                cool = cool == true ? false : true;
            }
            // Resetting to true makes important notes start their alternation afresh, whatever the
            // count of notifications was.
            cool = true;
            foreach (Models.ImportantNote singleImportantNotes in notesData.important_notes)
            {
                Grid subject = new Grid();
                subject.Style = FindResource("NoticeGridTheme") as Style;
                subject.Children.Add(new Controls.Notice(singleImportantNotes.id, singleImportantNotes.subject_name, singleImportantNotes.title, cool));
                noticeList.Children.Add(subject);
                cool = cool == true ? false : true;
            }
        }
        /// <summary>
        /// An expired course opens nothing: its card only brings up this notice.
        /// </summary>
        private void EXpireCourse_Click(object sender, MouseButtonEventArgs e)
        {
            DialogResult dialogResult = MessageBox.Show("", "", MessageBoxButton.YesNo);
        }

        /// <summary>
        /// A course card of the subjects view: its subjects become the cards, Back returns to the
        /// courses. When the course's basic data asks for an admit card, that dialog comes first.
        /// </summary>
        private async void Subject_Click(object sender, MouseButtonEventArgs e)
        {
            // A sender whose card data is not a CourseList gives null here, and the next line
            // throws.
            CourseList course = CardData(sender) as CourseList;
            // These fields outlive the click: topic clicks and vedioPlayer_click read them, for
            // example subjectlist.Find when a locked stream needs activation.
            courseid = course.id;
            streamid = course.stream_id;
            subjectlist = course.subject_list;
            // Awaiting keeps the cards unchanged until the admit-card step has finished.
            await AskAdmitCard();
            cardWrapPanel.Children.Clear();
            foreach (var x in subjectlist)
            {
                // A live subject's icon key is replaced by "liveclasses"; every other subject uses
                // its own image_icon.
                AddCard(cardWrapPanel, Topic_Click, x.is_live == "liveclasses" ? "liveclasses" : x.image_icon, x.title, x);
            }
            // Records that cardWrapPanel now holds subject cards, not course cards.
            subjecttype = "subjectlist";
        }

        /// <summary>
        /// Takes the feedback form that the chosen video carries. On a non-"success" status
        /// or any exception, feedbackData is cleared and false is returned, so callers never see
        /// stale data from an earlier subject.
        /// </summary>
        private bool TryTakeFeedbackForm(string courseid, string SubjectId)
        {
            try
            {
                // The chosen video carries its feedback form.
                var result = selectedStream.feedback_data;
                // A null selectedStream or feedback_data throws NullReferenceException here, which
                // the catch turns into a false result.
                if (result.status == "success")
                {
                    feedbackData = result.data;
                    return true;
                }
                else
                {
                    feedbackData = null;
                    return false;
                }
            }
            catch
            {
                feedbackData = null;
                return false;
            }
        }
        /// <summary>
        /// A course card of the notes view: its subjects become the cards, Back returns to the
        /// courses.
        /// </summary>
        private async void PDFSubject_Click(object sender, MouseButtonEventArgs e)
        {
            CourseList course = CardData(sender) as CourseList;
            // Back builds these course cards without the expiry check of MySubject_Click: an
            // expired course still brings up only its notice.
            if (course.is_expire != "")
            {
                EXpireCourse_Click(sender, e);
                return;
            }
            courseid = course.id;
            // pdflist is separate from subjectlist, so the notes view and the subjects view keep
            // their own selections.
            pdflist = course.subject_list;
            CoursesWrap.Children.Clear();
            foreach (var x in pdflist)
            {
                AddCard(CoursesWrap, PDFTopic_Click, x.image_icon, x.title, x);
            }
            pdftype = "subjectlist";
        }
        private String DecryptText(string cipherText, string Key, string IV)
        {
            // Rijndael with a 256-bit block is not AES, which fixes the block at 128 bits. The key
            // and IV strings must each encode to exactly 32 UTF-8 bytes, or setting Key or IV
            // throws CryptographicException.
            RijndaelManaged rijndaelCipher = new RijndaelManaged();
            UnicodeEncoding byteConverter = new UnicodeEncoding();
            rijndaelCipher.Mode = CipherMode.CBC;
            rijndaelCipher.KeySize = 256;
            rijndaelCipher.BlockSize = 256;
            rijndaelCipher.Key = System.Text.Encoding.UTF8.GetBytes(Key);
            rijndaelCipher.IV = System.Text.Encoding.UTF8.GetBytes(IV);
            ICryptoTransform decryptor = rijndaelCipher.CreateDecryptor();
            // Input that is not valid Base64 throws FormatException here.
            byte[] cipherBytes = Convert.FromBase64String(cipherText);
            // TransformFinalBlock also removes the padding (PKCS7 by default). A wrong key or IV
            // usually surfaces as a CryptographicException about invalid padding.
            byte[] plainText = decryptor.TransformFinalBlock(cipherBytes, 0, cipherBytes.Length);
            return System.Text.Encoding.UTF8.GetString(plainText);

        }
        private async void kUpdateLiveLat_Long_Tick1(object sender, EventArgs e)
        {

        }
        private async void kUpdateLiveLat_Long_Tick2(object sender, EventArgs e)
        {

        }
        private async void kUpdateLiveLat_Long_Tick(object sender, EventArgs e)
        {

        }
        private bool IsVideoProcessRunning()
        {
            // True when at least one running process has the given name; names are matched without
            // the ".exe" extension.
            bool running = false;
            var processes = Process.GetProcessesByName("AppName");
            if (processes.Length > 0)
            {
                running = true;
            }
            else
            {
                running = false;
            }
            return running;
        }
        /// <summary>
        /// A video or PDF card. A locked item asks for the subject's activation; a PDF is
        /// downloaded and opened in the viewer; a video opens in its player, with the chat window
        /// (bookmarks, feedback) beside it and the access-withdrawal check running while it plays.
        /// </summary>
        private async void vedioPlayer_click(object sender, MouseButtonEventArgs e)
        {
            // selectedStream must be set before TryTakeFeedbackForm below, which reads its
            // feedback_data.
            selectedStream = CardData(sender) as Modals.StreamList;
            if (selectedStream.is_locked == "1")
            {
                // subjectid comes from an earlier subject click. If no subject matches it, Find
                // returns null and the activator gets null.
                Subject_Activator activator = new Subject_Activator(subjectlist.Find(x => x.id == subjectid));
                activator.ShowDialog();
                return;
            }
            lectureid = selectedStream.id;
            Video_Id = selectedStream.id;
            chatnode = selectedStream.chat_node;
            // A document never reaches the chat window or player set-up below.
            if (IsDocument(selectedStream))
            {
                pdfUrl = selectedStream.file_url;
                // The temp file name depends only on the stream id, so opening the same document
                // again writes to the same path.
                pdfTempPath = System.IO.Path.GetTempPath() + "MelleTia_" + selectedStream.id + ".pdf";
                pdfdownload = true;
                // This click only records pdfUrl, pdfTempPath and the pdfdownload flag and starts
                // pdfDelayLoadTimer; the rest happens in that timer's handling.
                pdfDelayLoadTimer.Start();
                return;
            }
            bool islive = selectedStream.is_live == "1";
            // Called for its side effect on feedbackData, which the ChattingWindow constructor on
            // the next line receives; the bool result is not used.
            TryTakeFeedbackForm(courseid, subjectid);
            // A live stream passes chatnode in the first node slot and a recorded one passes "";
            // the fourth argument is the inverse of islive.
            chattingWindow = new ChattingWindow(userData.User_Data.user_data.name, islive ? chatnode : "", chatnode, !islive, userid, ERP_Token, userEmail, feedbackData, courseid, subjectid, topicid, Video_Id, selectedStream.media_id, selectedStream.video_type);
            chattingWindow.Security_Video_Close += ChattingRoom_Security_Video_Close;
            chattingWindow.Display_Image_Big += ChattingRoom_Display_Image_Big;
            chattingWindow.close_imageg_big += ChattingRoom_Display_Image_close;
            chattingWindow.Pause_Video += ChattingRoom_Pause_Video;
            chattingWindow.Play_Video += ChattingRoom_Play_Video;
            // Only "jw" selects jw_Player; any other video_type, null included, goes to
            // VedioPlayer.
            if (selectedStream.video_type == "jw")
            {
                jwPlayerView = new jw_Player();
                jwPlayerView.address = selectedStream.file_url;
                jwPlayerView.videoid = Video_Id;
                jwPlayerView.courseid = courseid;
                jwPlayerView.userid = userid;
                jwPlayerView.userid1 = userid;
                jwPlayerView.jwt = token;
                jwPlayerView.token = selectedStream.token;
                jwPlayerView.mediaId = selectedStream.media_id;
                jwPlayerView.totaltiming = selectedStream.playtime;
                jwPlayerView.remaningtime = selectedStream.remaining_time;
                jwPlayerView.islive = islive;
                jwPlayerView.chatcheck = true;
                // Reset per video, so a feedback prompt shown for an earlier jw video does not
                // carry over.
                jwFeedbackAsked = false;
                jwPlayerView.Check_Feedback_Triger_Time_and_Show += JwPlayer_Check_Feedback_Triger_Time_and_Show;
                // The chat window is placed in the player's panel before Show, so it appears with
                // the player.
                jwPlayerView.chatPanel.Children.Add(chattingWindow);
                // The jw player uses the numbered bookmark events, which lead to the jw_ handlers;
                // the other player uses the unnumbered ones.
                chattingWindow.On_Add_Bookmark_Click1 += jw_chattingroom_add_bookmark;
                chattingWindow.On_Bookmark_Click1 += jw_ChattingRoom_On_Bookmark_Click;
                chattingWindow.On_Bookmark_Delete1 += Jw_ChattingRoom_On_Bookmark_Delete;
                // Closing the player stops its access timer, ends the player check and removes the
                // overlay; these undo the Start calls made for this video.
                jwPlayerView.Closed += (s, a) => { jwPlayerAccessTimer.Stop(); StopPlayerCheck(); watermarkOverlay.Dismiss(); };
                jwPlayerView.Show();
                // The overlay is created after Show and is bound to the player's webView, which it
                // is positioned over.
                watermarkOverlay = new Support.OverlayPositioner(jwPlayerView, jwPlayerView.webView);
                jwPlayerAccessTimer.Start();
            }
            else
            {
                videoPlayer = new VedioPlayer();
                videoPlayer.address = selectedStream.file_url;
                videoPlayer.videoid = Video_Id;
                videoPlayer.courseid = courseid;
                videoPlayer.userid = userid;
                videoPlayer.jwt = token;
                videoPlayer.token = selectedStream.token;
                videoPlayer.totaltiming = selectedStream.playtime;
                videoPlayer.remaningtime = selectedStream.remaining_time;
                videoPlayer.islive = islive;
                videoPlayer.chatcheck = true;
                videoPlayer.chatHost.Children.Add(chattingWindow);
                chattingWindow.On_Add_Bookmark_Click += chattingroom_add_bookmark;
                chattingWindow.On_Bookmark_Click += ChattingRoom_On_Bookmark_Click;
                chattingWindow.On_Bookmark_Delete += ChattingRoom_On_Bookmark_Delete;
                // Play restriction, popup, feedback and remaining-time events are wired only for
                // this player, so handlers such as ChattingRoom_Restrict_Video_Play can rely on
                // videoPlayer being set.
                chattingWindow.Restrict_Video_Play += ChattingRoom_Restrict_Video_Play;
                chattingWindow.Popup_Shown += ChattingRoom_Popup_Shown;
                chattingWindow.Popup_Hidden += ChattingRoom_Popup_Hidden;
                chattingWindow.Feedback_Skipped += ChattingRoom_Feedback_Skipped;
                chattingWindow.Feedback_Submit += Show_Feedback;
                videoPlayer.Check_Feedback_Triger_Time_and_Show += Player_Check_Feedback_Triger_Time_and_Show;
                videoPlayer.updateremainingtime += VideoPlayer_UpdateRemainingTime;
                videoPlayer.Closed += (s, a) => { videoPlayerAccessTimer.Stop(); StopPlayerCheck(); watermarkOverlay.Dismiss(); };
                videoPlayer.Show();
                watermarkOverlay = new Support.OverlayPositioner(videoPlayer, videoPlayer.webView);
                videoPlayerAccessTimer.Start();
            }
            // The overlay moves over the player's page carrying the user's name and mobile.
            watermarkOverlay.Text = userData.User_Data.user_data.name + "@" + userData.User_Data.user_data.mobile;
            watermarkOverlay.Show();
            // Paired with StopPlayerCheck in the player's Closed handler.
            StartPlayerCheck();
            UpdateAllBookmarks();
        }
        private static double CalculateDistance(double lat1, double lon1, double lat2, double lon2)
        {
            var radLat1 = Math.PI * lat1 / 180;
            var radLat2 = Math.PI * lat2 / 180;
            var theta = lon1 - lon2;
            var radTheta = Math.PI * theta / 180;
            // Spherical law of cosines: the cosine of the central angle between the two points.
            var dist = Math.Sin(radLat1) * Math.Sin(radLat2) + Math.Cos(radLat1) * Math.Cos(radLat2) * Math.Cos(radTheta);
            // Rounding can push the value just past 1 for identical or very close points, and Acos
            // would then return NaN; clamping gives 0 instead.
            dist = Math.Min(1d, Math.Max(-1d, dist));
            dist = Math.Acos(dist);
            dist = dist * 180 / Math.PI;
            // Degrees times 60 gives nautical miles, and times 1.1515 gives statute miles. The
            // next line turns miles into metres: one degree is 60 × 1.1515 = 69.09 miles, about
            // 111,189 m.
            dist = dist * 60 * 1.1515;
            return dist * 1609.344;

        }
        private string FormatDuration(int totalsecond)
        {
            string res = "";
            TimeSpan time = TimeSpan.FromSeconds(totalsecond);
            // Zero parts are left out and seconds are always written: 3725 gives "1h:2m:5s", 3605
            // gives "1h:5s" and 0 gives "0s".
            if (time.Days > 0)
            {
                res = res + time.Days.ToString() + "d:";
            }
            if (time.Hours > 0)
            {
                res = res + time.Hours.ToString() + "h:";
            }
            if (time.Minutes > 0)
            {
                res = res + time.Minutes.ToString() + "m:";
            }
            res = res + time.Seconds.ToString() + "s";
            return res;
        }

        private void ChattingRoom_Security_Video_Close(object sender, EventArgs e)
        {
            try
            {
                // Sign-out runs on the UI thread because the chat window can raise this event from
                // other threads; any exception is swallowed so the event source is not disturbed.
                this.Dispatcher.Invoke(new Action(SignOutAndClose));
            }
            catch
            {
            }
        }

        private void ChattingRoom_Restrict_Video_Play(object sender, EventArgs e)
        {
            // Raised only by a chat window created in the non-jw branch, where videoPlayer has
            // been assigned.
            videoPlayer.Restrict_Play();
        }

        private void Window_Activated(object sender, EventArgs e)
        {
        }

        private async void ReloadAsync()
        {
            // Replaces the shared PDF list with an empty one, dropping every earlier item.
            Global_values.neww_pdf_filelist = new List<KAR_MessageItem>();
        }

        private void ChattingRoom_On_Bookmark_Click(object sender, EventArgs e)
        {
            // Dispatcher.Invoke rethrows a delegate's exception on the calling thread, which lets
            // each try below switch to its alternate step.
            try
            {
                this.Dispatcher.Invoke(new Action(PauseAndHideMain));
            }
            catch
            {
            }
            // Order matters: pause and hide, record the time, then resume. If recording throws,
            // ConfirmMainPlay runs instead; an exception from that fallback is not caught.
            try
            {
                this.Dispatcher.Invoke(new Action(BookmarkMainTime));
            }
            catch
            {
                this.Dispatcher.Invoke(new Action(ConfirmMainPlay));
            }
            // If resuming with the main display throws, PlayAndShowAlt is the fallback.
            try
            {
                this.Dispatcher.Invoke(new Action(PlayAndShowMain));
            }
            catch
            {
                this.Dispatcher.Invoke(new Action(PlayAndShowAlt));
            }
        }

        private void jw_ChattingRoom_On_Bookmark_Click(object sender, EventArgs e)
        {
            // Same three-step pattern as ChattingRoom_On_Bookmark_Click, but applied to the
            // secondary player that the jw events lead to.
            try
            {
                this.Dispatcher.Invoke(new Action(HideSecondaryPlayer));
            }
            catch
            {
            }

            try
            {
                // If recording the time throws, ConfirmSecondaryPlay runs instead, and
                // ShowSecondaryOverlay takes over when showing the player fails.
                this.Dispatcher.Invoke(new Action(BookmarkSecondaryTime));
            }
            catch
            {
                this.Dispatcher.Invoke(new Action(ConfirmSecondaryPlay));
            }
            try
            {
                this.Dispatcher.Invoke(new Action(ShowSecondaryPlayer));
            }
            catch
            {
                this.Dispatcher.Invoke(new Action(ShowSecondaryOverlay));
            }
        }

    }
}
