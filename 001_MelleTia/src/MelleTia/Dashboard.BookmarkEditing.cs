/*
 * Handles the chat room's bookmark actions on the dashboard: deleting a bookmark for the main
 * video player, deleting one for the JW player view, and adding one at the main player's current
 * time. Each handler follows the same order. It pauses or hides the player through the dispatcher,
 * attaches PausePlayerUnderDialog_Tick to the shared bookmarkDialogTimer and starts it, then shows
 * a modal dialog. On confirmation it stops the timer, sends the request through
 * ApiClient.BookmarkAddOrDelete and updates chattingWindow. Playback is restored afterwards, and
 * the catch blocks stop the timer and restore the view if a step throws.
 */
using MelleTia.Modals;
using Support;
using System;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security.Cryptography;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Interop;
using System.Windows.Media.Effects;
using System.Windows.Threading;

namespace MelleTia
{
    /// <summary>
    /// Interaction logic for Dashboard.xaml
    /// </summary>
    public partial class Dashboard : Window
    {
        /// <summary>
        /// If sender is not a BookmarkDisplayer, bookmark1 is null and confirming throws when
        /// Bookmark_Time is read, so the outer catch stops the timer and shows the marks again.
        /// </summary>
        private async void ChattingRoom_On_Bookmark_Delete(object sender, EventArgs e)
        {
            try
            {
                BookmarkDisplayer bookmark1 = sender as BookmarkDisplayer;
                try
                {
                    this.Dispatcher.Invoke(new Action(PauseAndHideAlt));
                }
                catch { }
                bookmarkDialogTimer.Tick += new EventHandler(PausePlayerUnderDialog_Tick);
                // 600000 ms is ten minutes between ticks while the confirmation box is open.
                bookmarkDialogTimer.Interval = TimeSpan.FromMilliseconds(600000);
                bookmarkDialogTimer.Start();
                // MessageBox.Show blocks until the user answers, so the timer keeps running while
                // the question is open.
                MessageBoxResult result1 = System.Windows.MessageBox.Show("Do You Want To Delete This Bookmark?", "Bookmark", MessageBoxButton.YesNo);
                if (result1 == MessageBoxResult.Yes)
                {
                    bookmarkDialogTimer.Stop();
                    // The same API call serves add and delete; here the action is "Delete", the
                    // info text is empty and the bookmark's ID is passed.
                    await ApiClient.BookmarkAddOrDelete(userData.User_Data.user_data.id, lectureid, bookmark1.Bookmark_Time.ToString(), "", "Delete", bookmark1.ID, userData.User_Data.jwt);
                    // The bookmark is removed from the chat window only after the awaited request
                    // returns without throwing.
                    chattingWindow.Delete_Bookmark(bookmark1);
                }
                try
                {
                    this.Dispatcher.Invoke(new Action(StopAndPlayMain));
                }
                catch
                {
                    bookmarkDialogTimer.Stop();
                    videoPlayer.markshow();
                }
                bookmark1 = null;
            }
            catch
            {
                bookmarkDialogTimer.Stop();
                videoPlayer.markshow();
            }
        }
        /// <summary>
        /// Same flow as the main-player delete, but it hides and restores the secondary view and
        /// shows marks on jwPlayerView; the timer interval is one second instead of ten minutes.
        /// </summary>
        private async void Jw_ChattingRoom_On_Bookmark_Delete(object sender, EventArgs e)
        {
            try
            {
                BookmarkDisplayer bookmark1 = sender as BookmarkDisplayer;
                try
                {
                    this.Dispatcher.Invoke(new Action(HideSecondary));
                }
                catch { }
                bookmarkDialogTimer.Tick += new EventHandler(PausePlayerUnderDialog_Tick);
                bookmarkDialogTimer.Interval = TimeSpan.FromMilliseconds(1000);
                bookmarkDialogTimer.Start();
                MessageBoxResult result1 = System.Windows.MessageBox.Show("Do You Want To Delete This Bookmark?", "Bookmark", MessageBoxButton.YesNo);
                if (result1 == MessageBoxResult.Yes)
                {
                    bookmarkDialogTimer.Stop();
                    await ApiClient.BookmarkAddOrDelete(userData.User_Data.user_data.id, lectureid, bookmark1.Bookmark_Time.ToString(), "", "Delete", bookmark1.ID, userData.User_Data.jwt);
                    chattingWindow.Delete_Bookmark(bookmark1);
                }
                try
                {
                    this.Dispatcher.Invoke(new Action(StopAndShowSecondary));
                }
                catch
                {
                    bookmarkDialogTimer.Stop();
                    jwPlayerView.markshow();
                }
                bookmark1 = null;
            }
            catch
            {
                bookmarkDialogTimer.Stop();
                jwPlayerView.markshow();
            }
        }
        /// <summary>
        /// Opens AddBookmark prefilled with the main player's current time; on OK it posts the
        /// bookmark and shows it in the chat window.
        /// </summary>
        public async void chattingroom_add_bookmark(object sender, EventArgs e)
        {
            try
            {
                string lecture_current_time = videoPlayer.currenttime;
                Boolean is_topmost = true;
                try
                {
                    this.Dispatcher.Invoke(new Action(PauseMainAndHide));
                }
                catch { }
                AddBookmark info = new AddBookmark(lecture_current_time);
                info.Topmost = is_topmost;
                bookmarkDialogTimer.Tick += new EventHandler(PausePlayerUnderDialog_Tick);
                // 300000 ms is five minutes.
                bookmarkDialogTimer.Interval = TimeSpan.FromMilliseconds(300000);
                bookmarkDialogTimer.Start();
                // The add request is sent only when the dialog is confirmed (OK gives true).
                if (info.ShowDialog() == true)
                {
                    bookmarkDialogTimer.Stop();
                    var status_message = await ApiClient.BookmarkAddOrDelete(userData.User_Data.user_data.id, lectureid, info.Time, info.BookmarkInfo, "Add", "", userData.User_Data.jwt);
                    if (status_message.status == "Success")
                    {
                        // The newest bookmark is taken as the last element of the returned data;
                        // an empty list makes Last throw, which reaches the outer catch and
                        // ConfirmPlayStop.
                        var data = status_message.data.Last();
                        chattingWindow.Add_Bookmark(data.time, data.info, data.id, selectedStream.media_id);
                    }
                    else
                    {
                        // If the status is not Success, playback is restored here and again by the step
                        // below.
                        this.Dispatcher.Invoke(new Action(PlayMainAndShow));
                    }
                }
                try
                {
                    this.Dispatcher.Invoke(new Action(PlayStopAndShow));
                }
                catch
                {
                    // Unlike the delete handlers, this catch only stops the timer and does not
                    // call markshow.
                    bookmarkDialogTimer.Stop();
                }
                info = null;
            }
            catch (Exception)
            {
                this.Dispatcher.Invoke(new Action(ConfirmPlayStop));
            }
        }
    }
}
