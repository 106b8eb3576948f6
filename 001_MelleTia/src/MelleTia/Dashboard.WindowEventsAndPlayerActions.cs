/*
 * Handles Dashboard window events and wraps pairs of player calls into parameterless helpers.
 * Internet_Checker_Timer_Tick counts pendingIndex down and probes the connection only once it
 * reaches a threshold, then repaints dateText and shadowBorder for either result. The helpers
 * drive videoPlayer and jwPlayerView by calling their mouse handlers with a null sender and shared
 * event args from Support, then mark the player shown or hidden. Some helpers first stop a
 * bookmark dialog timer or show a modal MessageBox. Texts, colours, flags and button sets are read
 * from Support.StringTable and Support.EmbeddedData by offset rather than written as literals.
 */
#pragma warning disable 1591

namespace MelleTia {
    using MaterialDesignThemes.Wpf;
    using Microsoft.Web.WebView2.Wpf;
    using System;
    using System.Diagnostics;
    using System.Windows;
    using System.Windows.Automation;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Controls.Ribbon;
    using System.Windows.Documents;
    using System.Windows.Ink;
    using System.Windows.Input;
    using System.Windows.Markup;
    using System.Windows.Media;
    using System.Windows.Media.Animation;
    using System.Windows.Media.Effects;
    using System.Windows.Media.Media3D;
    using System.Windows.Media.TextFormatting;
    
    
    /// <summary>
    /// Dashboard
    /// </summary>
    public partial class Dashboard : System.Windows.Window, System.Windows.Markup.IComponentConnector {
        
        /// <summary>
        /// While pendingIndex is above the stored threshold, each tick only lowers it by a stored
        /// step and skips the probe. The probe runs on ticks where pendingIndex is at or below the
        /// threshold.
        /// </summary>
        private void Internet_Checker_Timer_Tick(object sender, System.EventArgs e) {
            if (pendingIndex > Support.EmbeddedData.ReadInt32(3696)) {
                pendingIndex -= Support.EmbeddedData.ReadInt32(3700);
            } else if ((Helper.Check_Internet_Connection() ? 1 : 0) == Support.EmbeddedData.ReadInt32(3704)) {
                dateText.Text = Support.StringTable.GetString2(5473);
                // Each colour channel is an int cast to byte. In unchecked code a value above 255
                // keeps only its low 8 bits, so 256 becomes 0 and 300 becomes 44.
                shadowBorder.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb((byte)Support.EmbeddedData.ReadInt32(3708), (byte)Support.EmbeddedData.ReadInt32(3712), (byte)Support.EmbeddedData.ReadInt32(3716)));
                // The flag is likewise turned into 1 or 0 and compared with a stored int, and the
                // body runs only when they match.
                if ((isFeatureThreeEnabled ? 1 : 0) == Support.EmbeddedData.ReadInt32(3720)) {
                    isFeatureThreeEnabled = Support.EmbeddedData.ReadInt32(3724) != 0;
                    isFeatureThreeEnabled = Support.EmbeddedData.ReadInt32(3728) != 0;
                }
            } else {
                dateText.Text = Support.StringTable.GetString2(5498);
                shadowBorder.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb((byte)Support.EmbeddedData.ReadInt32(3732), (byte)Support.EmbeddedData.ReadInt32(3736), (byte)Support.EmbeddedData.ReadInt32(3740)));
                // Sets pendingIndex to a stored value, which decides how many ticks pass before
                // the next probe.
                pendingIndex = Support.EmbeddedData.ReadInt32(3744);
            }
        }
        
        private void backIcon_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e) {
            // backbutton_click receives a null sender and the shared RoutedArgs instance, so it
            // must not read sender or expect fresh event args.
            backbutton_click(null, Support.RoutedEventArgsHolder.RoutedArgs);
        }
        
        private void Window_KeyDown(object sender, System.Windows.Input.KeyEventArgs e) {
            // Runs on every key press while the window has focus. Topmost and Handled both come
            // from stored ints, and any non-zero value means true.
            this.Topmost = Support.EmbeddedData.ReadInt32(3748) != 0;
            // Marking the event handled stops later KeyDown handlers from running unless they were
            // registered to receive handled events.
            e.Handled = Support.EmbeddedData.ReadInt32(3752) != 0;
        }
        
        /// <summary>
        /// Order matters: the player overlay is hidden, the app is closed through the player's own
        /// handler, and only then does the sign-out handler run. Both handlers get a null sender.
        /// </summary>
        private void SignOutAndClose() {
            videoPlayer.markhide();
            videoPlayer.Close_Application(null, Support.MouseButtonArgsHolder.MouseButtonData);
            Grid_SignOut_MouseDown(null, Support.MouseButtonArgsHolder.MouseButtonData);
        }
        
        private void PauseAndHideMain() {
            videoPlayer._Pause_MouseDown(null, Support.MouseButtonArgsHolder.MouseButtonData);
            videoPlayer.markhide();
        }
        
        private void BookmarkMainTime() {
            // Passes the time chattingWindow holds in Clicked_Bookmark_Time at the moment of the
            // call.
            videoPlayer.bookmarktime(chattingWindow.Clicked_Bookmark_Time);
        }
        
        private void ConfirmMainPlay() {
            // MessageBox.Show is modal, so the play and markshow calls below run only after the
            // user closes the box. The button set is cast from a stored int.
            MessageBox.Show(Support.StringTable.GetString2(6520), "", (System.Windows.MessageBoxButton)Support.EmbeddedData.ReadInt32(3788));
            videoPlayer._Play_MouseDown(null, Support.MouseButtonArgsHolder.MouseButtonData);
            videoPlayer.markshow();
        }
        
        private void PlayAndShowMain() {
            videoPlayer._Play_MouseDown(null, Support.MouseButtonArgsHolder.MouseButtonData);
            videoPlayer.markshow();
        }
        
        private void PlayAndShowAlt() {
            videoPlayer._Play_MouseDown(null, Support.MouseButtonArgsHolder.MouseButtonData);
            videoPlayer.markshow();
        }
        
        private void HideSecondaryPlayer() {
            // Unlike the main-player helpers, the secondary ones call only markhide or markshow on
            // jwPlayerView, never a play or pause handler.
            jwPlayerView.markhide();
        }
        
        private void BookmarkSecondaryTime() {
            jwPlayerView.bookmarktime(chattingWindow.Clicked_Bookmark_Time);
        }
        
        private void ConfirmSecondaryPlay() {
            MessageBox.Show(Support.StringTable.GetString2(6520), "", (System.Windows.MessageBoxButton)Support.EmbeddedData.ReadInt32(3792));
            jwPlayerView.markshow();
        }
        
        private void ShowSecondaryPlayer() {
            jwPlayerView.markshow();
        }
        
        private void ShowSecondaryOverlay() {
            jwPlayerView.markshow();
        }
        
        private void PauseAndHideAlt() {
            videoPlayer._Pause_MouseDown(null, Support.MouseButtonArgsHolder.MouseButtonData);
            videoPlayer.markhide();
        }
        
        private void StopAndPlayMain() {
            // Same as PlayMainAndShow, except that bookmarkDialogTimer is stopped before playback
            // resumes.
            bookmarkDialogTimer.Stop();
            videoPlayer._Play_MouseDown(null, Support.MouseButtonArgsHolder.MouseButtonData);
            videoPlayer.markshow();
        }
        
        private void HideSecondary() {
            jwPlayerView.markhide();
        }
        
        private void StopAndShowSecondary() {
            bookmarkDialogTimer.Stop();
            jwPlayerView.markshow();
        }
        
        private void PauseMainAndHide() {
            videoPlayer._Pause_MouseDown(null, Support.MouseButtonArgsHolder.MouseButtonData);
            videoPlayer.markhide();
        }
        
        private void PlayMainAndShow() {
            videoPlayer._Play_MouseDown(null, Support.MouseButtonArgsHolder.MouseButtonData);
            videoPlayer.markshow();
        }
        
        private void PlayStopAndShow() {
            videoPlayer._Play_MouseDown(null, Support.MouseButtonArgsHolder.MouseButtonData);
            // Here the timer stops between play and markshow, whereas StopAndPlayMain stops it
            // before play.
            bookmarkDialogTimer.Stop();
            videoPlayer.markshow();
        }
        
        private void ConfirmPlayStop() {
            // Shows a different string-table entry from ConfirmMainPlay. As there, the calls below
            // wait until the box is closed, and the timer is stopped last.
            MessageBox.Show(Support.StringTable.GetString2(4942), "", (System.Windows.MessageBoxButton)Support.EmbeddedData.ReadInt32(3796));
            videoPlayer._Play_MouseDown(null, Support.MouseButtonArgsHolder.MouseButtonData);
            videoPlayer.markshow();
            bookmarkDialogTimer.Stop();
        }
        
        private void HideSecondaryOverlayAlt() {
            jwPlayerView.markhide();
        }
        
        private void ShowSecondaryOverlayAlt() {
            jwPlayerView.markshow();
        }
        
        private void StopAndShowSecondaryAlt() {
            // Stops jwAddBookmarkDialogTimer rather than bookmarkDialogTimer, then shows
            // jwPlayerView.
            jwAddBookmarkDialogTimer.Stop();
            jwPlayerView.markshow();
        }
        
        private void ConfirmStopSecondary() {
            // Stops bookmarkDialogTimer only after the modal box is closed, and touches no player.
            MessageBox.Show(Support.StringTable.GetString2(4942), "", (System.Windows.MessageBoxButton)Support.EmbeddedData.ReadInt32(3800));
            bookmarkDialogTimer.Stop();
        }
        
        private void HideMainPlayer() {
            videoPlayer.markhide();
        }
        
        private void HideSecondaryLater() {
            jwPlayerView.markhide();
        }
        
        /// <summary>
        /// The pause-and-hide and play-and-show pairs from here on repeat PauseMainAndHide and
        /// PlayMainAndShow call for call, so a change to one pair's order should be made to each
        /// copy.
        /// </summary>
        private void PauseMainAndHideAlt() {
            videoPlayer._Pause_MouseDown(null, Support.MouseButtonArgsHolder.MouseButtonData);
            videoPlayer.markhide();
        }
        
        private void PlayMainAndShowAlt() {
            videoPlayer._Play_MouseDown(null, Support.MouseButtonArgsHolder.MouseButtonData);
            videoPlayer.markshow();
        }
        
        private void PauseMainAndHideSecond() {
            videoPlayer._Pause_MouseDown(null, Support.MouseButtonArgsHolder.MouseButtonData);
            videoPlayer.markhide();
        }
        
        private void PlayMainAndShowSecond() {
            videoPlayer._Play_MouseDown(null, Support.MouseButtonArgsHolder.MouseButtonData);
            videoPlayer.markshow();
        }
        
        private void PauseMainAndHideThird() {
            videoPlayer._Pause_MouseDown(null, Support.MouseButtonArgsHolder.MouseButtonData);
            videoPlayer.markhide();
        }
        
        private void PlayMainAndShowThird() {
            videoPlayer._Play_MouseDown(null, Support.MouseButtonArgsHolder.MouseButtonData);
            videoPlayer.markshow();
        }
    }
}

#pragma warning restore 1591
