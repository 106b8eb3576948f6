/*
 * Handles the dashboard's bookmark, feedback, window-state and course-refresh events. To add a
 * bookmark, the code hides an overlay and shows a modal dialog seeded with the player's current
 * time, while a timer repeatedly runs the pause tick. Depending on the dialog result, it sends the
 * bookmark to the server and adds the newest returned entry to the chat window. Overlay and
 * playback changes go through Dispatcher.Invoke, and most failures are caught and ignored.
 */
using MelleTia.Modals;
using MelleTia.Classes;
using MelleTia.Controls;
using Support;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Net.NetworkInformation;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Threading;

namespace MelleTia
{
    public partial class Dashboard : System.Windows.Window, System.Windows.Markup.IComponentConnector {
        
        public async void jw_chattingroom_add_bookmark(object sender, EventArgs e)
        {
            try
            {
                // The player's time is read before the dialog opens and passed to the AddBookmark
                // constructor.
                string currentTime = jwPlayerView.currenttime;
                bool IS_BOOKMARK_ALLOWD_IN_TOP_LAYER = (EmbeddedData.ReadInt32(13336) != 0);

                try
                {
                    // A failure to hide the overlay is ignored so that the dialog still opens.
                    this.Dispatcher.Invoke(new Action(HideSecondaryOverlayAlt));
                }
                catch { }

                AddBookmark bookmarkWindow = new AddBookmark(currentTime);
                
                bookmarkWindow.Topmost = (EmbeddedData.ReadInt32(13340) != 0);

                // The timer starts before ShowDialog because that call blocks;
                // PausePlayerUnderDialog_Tick is then the only code that runs while the dialog is up.
                // Each call adds the handler again, so repeated bookmarks attach it more than
                // once.
                this.jwAddBookmarkDialogTimer.Tick += new System.EventHandler(PausePlayerUnderDialog_Tick);
                this.jwAddBookmarkDialogTimer.Interval = TimeSpan.FromMilliseconds(EmbeddedData.ReadDouble(13344));
                this.jwAddBookmarkDialogTimer.Start();
                bool? dialogResult = bookmarkWindow.ShowDialog();
                
                // dialogResult is a bool?, so a null result never equals the configured boolean
                // and no request is sent.
                if (dialogResult == (EmbeddedData.ReadInt32(13352) != 0))
                {
                    // The timer stops before the await, so the pause tick does not fire during the
                    // network call.
                    this.jwAddBookmarkDialogTimer.Stop();

                    // The time and text sent come from the dialog's Time and BookmarkInfo
                    // properties after it closes, not from currentTime.
                    BookMarkAddOrDeletePositiveResponseForomServer response = await ApiClient.BookmarkAddOrDelete(this.userData.User_Data.user_data.id, lectureid, bookmarkWindow.Time, bookmarkWindow.BookmarkInfo, StringTable.GetString2(3594), "", this.userData.User_Data.jwt);

                    if (response.status == StringTable.GetString2(14950))
                    {
                        // Last() treats the final returned entry as the new bookmark; an empty
                        // list throws, which the outer catch handles.
                        BookmarkData dat = response.data.Last();
                        chattingWindow.Add_Bookmark(dat.time, dat.info, dat.id, selectedStream.media_id);
                    }
                    else
                    {
                        // For any other status, the overlay is shown again.
                        this.Dispatcher.Invoke(new Action(ShowSecondaryOverlayAlt));
                    }

                    
                }

                // This runs whether or not the dialog result matched; if the Invoke throws, the
                // timer is stopped directly.
                try { this.Dispatcher.Invoke(new Action(StopAndShowSecondaryAlt)); }
                catch { this.jwAddBookmarkDialogTimer.Stop(); }



            }
            catch (Exception ex)
            {
                // Exceptions from any step above land here, including those from the awaited
                // request and Last().
                this.Dispatcher.Invoke(new Action(ConfirmStopSecondary));
            }

        }

        private async void GlobalWholeCourseIdUpdater(object sender, EventArgs e)
        {
            var Requestdata_ = ApiClient.GetWholeCoursePositive(this.userData.User_Data.user_data.id, this.userData.User_Data.jwt);

            WholeCoursePositiveResponseFromServer CourseWholePositiveResponseFromServer = await Requestdata_;

            List<CourseList> GlobalCourseIdArray = userData.Course_List.course_list;
        }

        private async void Window_StateChanged(object sender, EventArgs e)
        {
            // Every window state change runs FetchCourseFallbackAsync through the dispatcher, and
            // any error is ignored.
            try { this.Dispatcher.Invoke(new Action(FetchCourseFallbackAsync)); }
            catch { }
        }

        private async void Show_Feedback(object sender, System.EventArgs e){

            // Because of the as cast, a sender of another type gives null, and the throw from
            // reading Rating is swallowed below.
            Controls.Feedback_Module content = sender as Controls.Feedback_Module;

            try {
                // Allow_Play runs before the submission is awaited, so it has already happened
                // even if the submission fails.
                videoPlayer.Allow_Play();

                await ApiClient.SubmitFeedback(userData.User_Data.user_data.id, "", selectedStream.id, subjectid, content.Rating.ToString(), content.Feedback, feedbackData.feedback_time, content.GetAnswers(), userData.User_Data.jwt);
            }
            catch { }

            // markhide and markshow bracket the blocking MessageBox, which appears whether or not
            // the submission succeeded.
            videoPlayer.markhide();
            MessageBox.Show(StringTable.GetString2(25508), StringTable.GetString2(27508), MessageBoxButton.OK);
            videoPlayer.markshow();

        }

        /// <summary>
        /// Fires at the timer's interval while the bookmark dialog is open, pausing the main player
        /// and hiding the overlay through the dispatcher.
        /// </summary>
        public async void PausePlayerUnderDialog_Tick(object sender, EventArgs e)
        {
            try
            {
                try { this.Dispatcher.Invoke(new Action(PauseMainAndHideAlt)); }
                catch { }
            }
            catch (Exception ex)
            {
                MessageBox.Show(StringTable.GetString2(4942), "", MessageBoxButton.OK);
            }
        }
    }
}
