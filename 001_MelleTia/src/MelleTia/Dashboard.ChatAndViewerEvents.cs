/*
 * Event handlers for the Dashboard window that tie together the chat window, the three viewers
 * (videoPlayer, jwPlayerView, activePDFviewer), the watermark labels and the course card list in
 * cardWrapPanel. Most handlers wrap their work in Dispatcher.Invoke, which runs it on the window's
 * UI thread and waits for it, so timers and other components can raise these events from any
 * thread. A card click disposes any open player, creates or reuses the PDF viewer and then acts on
 * the status of the task the viewer returns. Chat events pause, resume, hide or show the players,
 * and a periodic check decides when to ask for feedback. Feedback submission saves the star rating
 * and retries once after a fresh session login. Failures are swallowed, shown in a message box,
 * written to the log file or reported through Generate_Wholecourse_Json, depending on the handler.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using MelleTia.Classess;
using MelleTia.Controls;
using MelleTia.Modals;
using Support;
using static MelleTia.Classess.APIServices;

namespace MelleTia
{
    using C = clsFirebase_realtime;
    public partial class Dashboard : Window
    {

        #region Events
        /// <summary>
        /// Timer handler that reloads the small and the large profile image from the same address:
        /// the cloud base URL, a slash, then the student's photo path, read with the globally
        /// configured UriKind.
        /// </summary>
        private void RefreshProfileImage_Tick(object sender, EventArgs e)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                // The URI is built again on every tick, so a changed student_photo value shows up
                // at the next tick with no other wiring.
                cc_profile_img.Source = bi3.FromUri(new Uri(Classess.clsGlobal._cloudUrl + "/" + Classess.clsGlobal._user_detail.student_photo, Classess.clsGlobal._UriKind));
                cc_profile_img_big.Source = bi3.FromUri(new Uri(Classess.clsGlobal._cloudUrl + "/" + Classess.clsGlobal._user_detail.student_photo, Classess.clsGlobal._UriKind));
            }));

        }

        /// <summary>
        /// Each present viewer gets its key refresh on the UI thread. Absent ones are skipped.
        /// The check timer (StartPlayerCheck) runs it while a player is open.
        /// </summary>
        private void PlayerCheck_Tick(object sender, EventArgs e)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                if (videoPlayer != null)
                    videoPlayer.testupdateLicenseKeyForTestingPurpality();
                if (activePDFviewer != null)
                    activePDFviewer.testupdateLicenseKeyForTestingPurpality();
                if (jwPlayerView != null)
                    jwPlayerView.testupdateLicenseKeyForTestingPurpality();

            }));

        }
        /// <summary>
        /// Runs when the document saver finishes. It waits a configured delay, then lets the active
        /// PDF viewer play again, and does nothing if no viewer is open.
        /// </summary>
        public async void showpdfsaver(object sender, EventArgs e)
        {
            try
            {
                // The configured delay is cast to int, so any fractional milliseconds are dropped
                // before Task.Delay sees it.
                await Task.Delay((int)Document_Protection.DelayTimeInMiliSecForShowingPDFViewerAgainAfterSaverFinish);
                this.Dispatcher.Invoke(new Action(() =>
                {
                    if (activePDFviewer != null)
                        activePDFviewer.Allow_Play();
                }));
            }
            catch (Exception err)
            {
                // This method is async void, so this catch is the only place its exceptions are
                // handled, and nothing reaches the caller.
                var result = MessageBox.Show(49671.GetCustomString() + err.ToString(), "", MessageBoxButton.OK);
            }
        }
        /// <summary>
        /// Runs when the document saver starts. It hides the active PDF viewer on the UI thread,
        /// and showpdfsaver later reverses this with Allow_Play.
        /// </summary>
        public void closepdfsaver(object sender, EventArgs e)
        {
            try
            {
                // Any exception from the dispatcher call or from markhide is dropped by the empty
                // catch below.
                try
                {
                    this.Dispatcher.Invoke(new Action(() =>
                    {
                        if (activePDFviewer != null)
                            activePDFviewer.markhide();
                    }));
                }
                catch
                {
                }
            }
            catch (Exception)
            {
                var result = MessageBox.Show(49672.GetCustomString(), "", MessageBoxButton.OK);
            }
        }

        /// <summary>
        /// Runs when a course card is clicked. It resets the chat input, then toggles streaming and
        /// the matching enter or leave presence record, but only when the spotlight lecture is this
        /// dashboard's lecture.
        /// </summary>
        private async void CourseClick(object sender, EventArgs e)
        {
            try
            {
                // The chat panel is reset on every click, whether or not the lecture matches, so
                // the comment box is editable and empty before either path runs.
                this.Dispatcher.Invoke(new Action(() =>
                {
                    ((UIElement)chattingWindow.commentPanel).Focus();
                    chattingWindow.colpse_expand_content_button();
                    chattingWindow.txt_chatting.IsReadOnly = false;
                    chattingWindow.ClearComment(null, EventArgs.Empty);
                }));
                // When the ids differ, only the chat reset above and the card background reset
                // below run.
                if (Spotlight_Class.lecture_id == lectureid)
                {
                    // Not yet streaming is the enter path. Already streaming is the leave path
                    // further down.
                    if (!chattingWindow.get_is_streaming())
                    {
                        chattingWindow.start_streaming(null, EventArgs.Empty);
                        this.Dispatcher.Invoke(new Action(() =>
                        {
                            ((UIElement)chattingWindow.tx_comment).Focus();
                            fileWriter.writeByStream(clsGlobal._otherLogger, string.Concat(new string[] { DateTime.Now.ToString(clsGlobal._DtFormat), Environment.NewLine, 49764.GetCustomString(), DateTime.Now.ToString(clsGlobal._DtFormat), Environment.NewLine, 49765.GetCustomString() }));
                            ((UIElement)userData.firebase_connection().get_query(Spotlight_Class.Subject_id, Spotlight_Class.Course_id, Spotlight_Class.lecture_id, C.cEnum.UserType[Spotlight_Class.userType], "", "enter").command).IsEnabled = true;
                            // The enter record is pushed only when the registry says this lecture
                            // has not been entered. The table name is users when
                            // new_spotlight_added() is true and student otherwise, and the
                            // timestamp uses a fixed day-month-year, 12-hour format.
                            if (!LectureRegistry.IsEntered(Spotlight_Class.lecture_id))
                            {
                                userData.firebase_connection().push_value_in_query(Spotlight_Class.Subject_id, Spotlight_Class.Course_id, Spotlight_Class.lecture_id, C.cEnum.UserType[Spotlight_Class.userType], userData.User_Data.new_spotlight_added() ? C.cEnum.table_name.users.ToString() : C.cEnum.table_name.student.ToString(), userData.User_Data.user_data.id, "enter", DateTime.Now.ToString("dd MMMM yyyy hh:mm tt"));
                                Spotlight_Class.valueadd(lectureid);
                            }
                        }));
                        // This early return skips the card background reset at the end, so after
                        // an enter the cards keep whatever highlight they had.
                        return;
                    }
                    // Leave path: the video is paused if it is playing before the leave record is
                    // pushed.
                    InitailizeAvalability_status_for_videoplayer();
                    if (videoPlayer != null)
                        if (videoPlayer.IsPlaying)
                            videoPlayer.Pause();
                    this.Dispatcher.Invoke(new Action(() =>
                    {
                        ((UIElement)chattingWindow.tx_comment).Focus();
                        fileWriter.writeByStream(clsGlobal._otherLogger, string.Concat(new string[] { DateTime.Now.ToString(clsGlobal._DtFormat), Environment.NewLine, 49766.GetCustomString(), DateTime.Now.ToString(clsGlobal._DtFormat), Environment.NewLine, 49767.GetCustomString() }));
                        // A leave is pushed only once the lecture is marked as entered in the
                        // registry.
                        if (LectureRegistry.IsEntered(Spotlight_Class.lecture_id))
                        {
                            userData.firebase_connection().push_value_in_query(Spotlight_Class.Subject_id, Spotlight_Class.Course_id, Spotlight_Class.lecture_id, C.cEnum.UserType[Spotlight_Class.userType], userData.User_Data.new_spotlight_added() ? C.cEnum.table_name.users.ToString() : C.cEnum.table_name.student.ToString(), userData.User_Data.user_data.id, "leave", DateTime.Now.ToString("dd MMMM yyyy hh:mm tt"));
                        }
                    }));
                }
                // Each child of the card panel is cast to Panel; a child of any other type throws
                // InvalidCastException, which the catch below shows and reports.
                foreach (Panel child in cardWrapPanel.Children)
                {
                    child.Background = (Application.Current.Resources["Right_Element_GridBackground"] as System.Windows.Media.SolidColorBrush);
                }
            }
            catch (Exception err)
            {
                // The error is shown first, and only after the user dismisses the box is it sent
                // to the server together with the lecture id and the exception text.
                var result = MessageBox.Show(49768.GetCustomString() + err.ToString(), "", MessageBoxButton.OK);
                var respon33 = await APIServices.Generate_Wholecourse_Json(userData.User_Data.user_data.id,
                                                           userData.User_Data.jwt, lectureid, err.ToString(),
                                                           49769.GetCustomString());
            }
        }
        /// <summary>
        /// Shows the chat's selected image in the first image viewer and hides the first comment
        /// grid while it is open.
        /// </summary>
        private void ChattingRoom_Display_Image_Big(object sender, EventArgs e)
        {
            try
            {
                this.Dispatcher.Invoke(new Action(() =>
                {
                    // Opening and closing both use the first image viewer and comment grid.
                    imageViewer1.Visibility = Visibility.Visible;
                    // The source is read from the chat window at the moment of the call, so the
                    // image shown is whichever one was selected last.
                    UC_WebView1.Source = chattingWindow.Selected_Image_source;
                    gr_Comment1.Visibility = Visibility.Hidden;
                }));
            }
            catch { }
        }
        /// <summary>
        /// Reverses ChattingRoom_Display_Image_Big by hiding the viewer and showing the comment
        /// grid again. The web view keeps its last source.
        /// </summary>
        private void ChattingRoom_Display_Image_close(object sender, EventArgs e)
        {
            try
            {
                this.Dispatcher.Invoke(new Action(() =>
                {
                    imageViewer1.Visibility = Visibility.Hidden;
                    gr_Comment1.Visibility = Visibility.Visible;
                }));
            }
            catch { }
        }

        /// <summary>
        /// Pauses whichever of the two players exist and are playing. Either field may be null, and
        /// each is checked on its own.
        /// </summary>
        private void ChattingRoom_Pause_Video(object sender, EventArgs e)
        {
            try
            {

                this.Dispatcher.Invoke(new Action(() =>
                {
                    if (videoPlayer != null)
                        if (videoPlayer.IsPlaying)
                            videoPlayer.Pause();
                    if (jwPlayerView != null)
                        if (jwPlayerView.IsPlaying)
                            jwPlayerView.Pause();
                }));
            }
            catch { }
        }

        /// <summary>
        /// Resumes each player only if it is ready and not already playing, so Play is never called
        /// on a player that has not finished loading.
        /// </summary>
        private void ChattingRoom_Play_Video(object sender, EventArgs e)
        {
            try
            {
                this.Dispatcher.Invoke(new Action(() =>
                {
                    if (videoPlayer != null)
                        if (videoPlayer.IsReady && !videoPlayer.IsPlaying)
                            videoPlayer.Play();
                    if (jwPlayerView != null)
                        if (jwPlayerView.IsReady && !jwPlayerView.IsPlaying)
                            jwPlayerView.Play();
                }));
            }
            catch { }
        }
        /// <summary>
        /// Disposes both players on the UI thread. The fields keep their instances; only dispose is
        /// called on them.
        /// </summary>
        private void StopVideoPlayer(object sender, EventArgs e)
        {
            try
            {
                this.Dispatcher.Invoke(new Action(() =>
                {

                    if (videoPlayer != null)
                        videoPlayer.dispose();
                    if (jwPlayerView != null)
                        jwPlayerView.dispose();
                    // Runs after both disposals, so it sees the players already torn down.
                    InitailizeAvalability_status_for_videoplayer();

                }));
            }
            catch { }
        }


        /// <summary>
        /// Sets both doubt toggles together so the two controls never show different states.
        /// </summary>
        private void SetDoubtStatusYes(Object sender, EventArgs e)
        {
            try
            {
                this.Dispatcher.Invoke(new Action(() =>
                {
                    tgl_btn.IsChecked = true;
                    tglUserStatus.IsChecked = true;
                }));
            }
            catch { }
        }

        /// <summary>
        /// Clears both doubt toggles together, the opposite of SetDoubtStatusYes. An exception here
        /// is reported to the server rather than shown.
        /// </summary>
        private async void SetDoubtStatusNO(Object sender, EventArgs e)
        {
            try
            {
                this.Dispatcher.Invoke(new Action(() =>
                {
                    tgl_btn.IsChecked = false;
                    tglUserStatus.IsChecked = false;
                }));

            }
            catch (Exception err)
            {
                var respon33 = await APIServices.Generate_Wholecourse_Json(userData.User_Data.user_data.id,
                                                          userData.User_Data.jwt, lectureid, err.ToString(), 49770.GetCustomString());
            }
        }

        /// <summary>
        /// Chat popup closed: the video player is shown again. This handler calls videoPlayer
        /// without a null check.
        /// </summary>
        private void ChattingRoom_Popup_Hidden(Object sender, EventArgs e)
        {
            videoPlayer.markshow();
        }

        /// <summary>
        /// Chat popup opened: the video player is hidden while the popup covers it.
        /// </summary>
        private void ChattingRoom_Popup_Shown(Object sender, EventArgs e)
        {
            videoPlayer.markhide();
        }

        /// <summary>
        /// When the user skips feedback, the video player is allowed to play again.
        /// </summary>
        private void ChattingRoom_Feedback_Skipped(object? sender, EventArgs e)
        {
            videoPlayer.Allow_Play();
        }
        /// <summary>
        /// Periodic check that decides whether to show the feedback prompt, using the trigger mode
        /// and a checkpoint given in minutes. Nothing happens once feedback has been submitted or
        /// when there is no feedback data, and every exception, including a failed number parse, is
        /// swallowed so the next tick simply tries again.
        /// </summary>
        private void Player_Check_Feedback_Triger_Time_and_Show(object? sender, EventArgs e)
        {
            try
            {
                if (feedbackData == null) return;
                if (chattingWindow.feedback_submitted) return;
                // feedback_trigger must parse as an integer. Mode 1 and mode 2 have their own
                // branches, and any other value falls through to the final else.
                int trigerpoint = int.Parse(feedbackData.feedback_trigger);
                // A blank feedback_time defaults to the whole minutes before the last 20 seconds.
                // For a duration of 3620 s, (int)(3600) / 60 gives 60 minutes, which becomes a
                // checkpoint of 3600 s on the next line; an explicit "5" gives 300 s.
                int checkpoint = int.Parse(((string.IsNullOrWhiteSpace(feedbackData.feedback_time) ? (((int)(videoPlayer.duration - 20) / 60)).ToString() : feedbackData.feedback_time)));
                checkpoint *= 60;
                if (trigerpoint == 1)
                {
                    // Mode 1 after a skip shows the prompt again only once playback has passed the
                    // checkpoint.
                    if (chattingWindow.feedback_skipped)
                    {
                        if (videoPlayer.current > checkpoint)
                        {
                            chattingWindow.Show_Feedback();
                            try
                            {
                                // After showing, the checkpoint is moved to the
                                // end-minus-20-seconds minute mark. If that calculation throws,
                                // the value becomes "none", which fails int.Parse on later ticks
                                // and makes the outer catch end each of those checks.
                                feedbackData.feedback_time = (((int)(videoPlayer.duration - 20) / 60)).ToString();
                            }
                            catch
                            {
                                feedbackData.feedback_time = "none";
                            }
                        }
                    }

                    else
                    {
                        // Mode 1 with no skip shows the prompt on every tick and passes whether
                        // playback is still at or before the checkpoint.
                        chattingWindow.Show_Feedback(videoPlayer.current <= checkpoint);
                    }
                }
                else if (trigerpoint == 2)
                {
                    // Mode 2 shows the prompt only past the checkpoint, whether or not it was
                    // skipped, then moves the checkpoint the same way as mode 1.
                    if (videoPlayer.current > checkpoint)
                    {
                        chattingWindow.Show_Feedback();
                        try
                        {
                            feedbackData.feedback_time = (((int)(videoPlayer.duration - 20) / 60)).ToString();
                        }
                        catch
                        {
                            feedbackData.feedback_time = "none";
                        }
                    }
                }

                else
                {
                    // Any other mode also waits for the checkpoint. After a skip, though, it shows
                    // the prompt only in the final 20 seconds and leaves feedback_time unchanged.
                    try
                    {
                        if (videoPlayer.current > checkpoint)
                        {
                            if (chattingWindow.feedback_skipped)
                            {
                                // Example: for a duration of 600 s, this holds only while current
                                // is above 580 s.
                                if (videoPlayer.duration - 20 < videoPlayer.current)
                                {
                                    chattingWindow.Show_Feedback();
                                }
                            }
                            else
                            {
                                chattingWindow.Show_Feedback();
                                try
                                {
                                    feedbackData.feedback_time = (((int)(videoPlayer.duration - 20) / 60)).ToString();
                                }
                                catch
                                {
                                    feedbackData.feedback_time = "none";
                                }
                            }
                        }
                    }
                    catch
                    {

                    }
                }
            }
            catch
            {

            }
        }


        /// <summary>
        /// Saves the star rating from the chat window for the current feedback. When the server
        /// asks for a fresh login, it checks the session once and retries the save at most once,
        /// then reports any outcome other than success as a notification.
        /// </summary>
        private async void ChattingRoom_Feedback_Submit(object? sender, EventArgs e)
        {
            try
            {
                // The flag is set before any network call, so
                // Player_Check_Feedback_Triger_Time_and_Show stops showing the prompt even if the
                // save later fails.
                chattingWindow.feedback_submitted = true;
                ReponsePositive reponsePositive = null;
                try
                {
                    reponsePositive = await save_feedback_star(feedbackData.feedback_name(), chattingWindow.TotalStar, feedbackData.id().ToString());
                    // A fresh-login reply triggers SessionCheck_Login. Only a second fresh-login
                    // reply leads to the single retry.
                    if (reponsePositive?.type == ResponseReponsePositiveType.LoginFreshLogin)
                    {
                        ReponsePositive? response = await SessionCheck_Login();
                        if (response?.type == ResponseReponsePositiveType.LoginFreshLogin)
                        {
                            reponsePositive = await save_feedback_star(feedbackData.feedback_name(), chattingWindow.TotalStar, feedbackData.id().ToString());
                        }
                        else if (response?.type == ResponseReponsePositiveType.LoginInvalidSessionAccount || response?.type == ResponseReponsePositiveType.LoginInvalidSession)
                        {
                            // Unlike the LoginError and default branches, this branch and the
                            // multiple-device one do not return, so control reaches the success
                            // check. That check also posts Unexpected error, because
                            // reponsePositive still holds the fresh-login reply.
                            Spotlight_bunny.CreateandAttachNotification("session expire : " + response?.message);
                        }
                        else if (response?.type == ResponseReponsePositiveType.LoginMultipleDevice)
                        {
                            Spotlight_bunny.CreateandAttachNotification("Login Multiple Device : Account is being overuse.");
                        }
                        else if (response?.type == ResponseReponsePositiveType.LoginError)
                        {
                            Spotlight_bunny.CreateandAttachNotification("Unexpected error : err");
                            return;
                        }
                        else
                        {
                            Spotlight_bunny.CreateandAttachNotification("Unexpected error");
                            return;
                        }
                    }
                }
                catch (ApiError err)
                {
                    // API errors surface only as their brief text in a notification; other
                    // exceptions go to the outer catch and are reported to the server.
                    Spotlight_bunny.CreateandAttachNotification(err.brief);
                    return;
                }
                // A null reply also fails this check, because null?.type is not equal to success.
                if (reponsePositive?.type != ResponseReponsePositiveType.success)
                {
                    Spotlight_bunny.CreateandAttachNotification("Unexpected error");
                    return;
                }
            }
            catch (Exception err)
            {
                // Any other exception is sent to the server with the user id, token, lecture id
                // and exception text, and no message is shown to the user.
                var respon33 = await APIServices.Generate_Wholecourse_Json(
                    userData.User_Data.user_data.id, userData.User_Data.jwt, lectureid, err.ToString(),
                    49771.GetCustomString());
            }
        }
        /// <summary>
        /// Turns on the first set of watermark labels. The time labels always become visible, while
        /// the email and contact labels appear only when they hold text.
        /// </summary>
        private void Showwatermark(object? sender, EventArgs e)
        {
            try
            {
                base.Dispatcher.Invoke(() =>
                {
                    l_bunnytime.Visibility = Visibility.Visible;
                    l_STYtime.Visibility = Visibility.Visible;
                    // An empty email or contact stays hidden, so a user without one gets no blank
                    // label on screen.
                    if (s_email.Text != "")
                        s_email.Visibility = Visibility.Visible;
                    if (s_contact.Text != "")
                        s_contact.Visibility = Visibility.Visible;
                    if (!s_bunny.Visibility.Equals(Visibility.Visible))
                        s_bunny.Visibility = Visibility.Visible;

                });
            }
            catch
            {
                // If showing the watermark fails, bookmarkDialogTimer is stopped, which ends the
                // ticks that drive this handler if it is attached to that timer.
                bookmarkDialogTimer.Stop();
            }

        }
        /// <summary>
        /// Same as Showwatermark, but for the second set of labels, whose names end in 1.
        /// </summary>
        private void Showwatermark1(object? sender, EventArgs e)
        {
            try
            {
                base.Dispatcher.Invoke(() =>
                {
                    l_bunnytime1.Visibility = Visibility.Visible;
                    l_STYtime1.Visibility = Visibility.Visible;
                    if (s_email1.Text != "")
                        s_email1.Visibility = Visibility.Visible;
                    if (s_contact1.Text != "")
                        s_contact1.Visibility = Visibility.Visible;
                    if (!s_bunny1.Visibility.Equals(Visibility.Visible))
                        s_bunny1.Visibility = Visibility.Visible;
                });
            }
            catch
            {
                bookmarkDialogTimer.Stop();
            }

        }
        /// <summary>
        /// Hides the first set of watermark labels. Unlike Showwatermark, the email and contact
        /// labels are hidden whatever their text.
        /// </summary>
        private void HideWatermark(object? sender, EventArgs e)
        {
            try
            {
                base.Dispatcher.Invoke(() =>
                {
                    l_bunnytime.Visibility = Visibility.Hidden;
                    l_STYtime.Visibility = Visibility.Hidden;
                    s_email.Visibility = Visibility.Hidden;
                    s_contact.Visibility = Visibility.Hidden;
                    if (s_bunny.Visibility.Equals(Visibility.Visible))
                        s_bunny.Visibility = Visibility.Hidden;
                });
            }
            catch
            {
                bookmarkDialogTimer.Stop();
            }
        }
        /// <summary>
        /// Same as HideWatermark, but for the second set of labels.
        /// </summary>
        private void HideWatermark1(object? sender, EventArgs e)
        {
            try
            {
                base.Dispatcher.Invoke(() =>
                {
                    l_bunnytime1.Visibility = Visibility.Hidden;
                    l_STYtime1.Visibility = Visibility.Hidden;
                    s_email1.Visibility = Visibility.Hidden;
                    s_contact1.Visibility = Visibility.Hidden;
                    if (s_bunny1.Visibility.Equals(Visibility.Visible))
                        s_bunny1.Visibility = Visibility.Hidden;
                });
            }
            catch
            {
                bookmarkDialogTimer.Stop();
            }
        }
        /// <summary>
        /// Opens the doubt panel and then switches doubt mode on, in that order, on the UI thread.
        /// </summary>
        private void StartDoubtModule(Object sender, EventArgs e)
        {
            try
            {
                this.Dispatcher.Invoke(() =>
                {
                    OpenDoubtPanel();
                    ToggleDoubtMode(true);

                });
            }
            catch (Exception err)
            {

                var boomed_response = MessageBox.Show(49772.GetCustomString(), "", MessageBoxButton.OK);
                // The error report is started without await, so the handler returns without
                // waiting for it to finish.
                var respon33 = APIServices.Generate_Wholecourse_Json(userData.User_Data.user_data.id,
                                                           userData.User_Data.jwt, lectureid, err.ToString(),
                                                           49773.GetCustomString());
            }
        }

        private void CloseChathalderevent(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Enables the bookmark save button and list only while Information.HEART_RATE is zero or
        /// less. For example, 0 enables both and 3 disables both.
        /// </summary>
        private void Enablebookmarkhalderevent(object sender, EventArgs e)
        {
            chattingWindow.BookmarkSaveButton.IsEnabled = (Information.HEART_RATE <= 0);
            chattingWindow.bookmarkListBox.IsEnabled = (Information.HEART_RATE <= 0);
        }

        /// <summary>
        /// Logs the user out on the UI thread, passing true, and drops any exception.
        /// </summary>
        private void logouthalderevent(Object sender, EventArgs e)
        {
            try
            {
                base.Dispatcher.Invoke(() =>
                {
                    Spotlight_bunny.userlogout(true);
                });
            }
            catch
            {

            }
        }
        /// <summary>
        /// Rebuilds every course card from playlist and stamps the PDF viewer's remaining time onto
        /// the entry that matches the first item of streamItems.
        /// </summary>
        private void PdfViewer_UpdateRemainingTime(object? sender, EventArgs e)
        {
            try
            {
                // The window's Topmost state follows the single-login flag on every rebuild.
                this.Topmost = clsGlobal._SignleLogin;
                // The panel is cleared first, so the cards always mirror playlist in its current
                // order with no duplicates.
                cardWrapPanel.Children.Clear();
                foreach (StreamList c in playlist)
                {
                    Grid gr = new Grid();
                    gr.Style = FindResource("SubjectCertificate") as Style;
                    // Every card gets the same click handler, and the card's Subject child carries
                    // its StreamList entry.
                    gr.MouseDown += vedioPlayer_click;
                    // Left, right and top margins are set to 5, while the bottom keeps the value
                    // from the style.
                    Thickness m = gr.Margin;
                    m.Left = 5;
                    m.Right = 5;
                    m.Top = 5;
                    gr.Margin = m;
                    gr.Width = 149;
                    string title = "";
                    if (c.title != "")
                    {
                        title = c.title;
                    }
                    else
                    {
                        title = c.description;
                    }
                    // The match is by file_url. If streamItems is empty, indexing it throws, and
                    // the catch below logs the error, leaving the panel with only the cards added
                    // so far.
                    if (streamItems?[0].file_url== c.file_url)
                    {
                        // With no PDF viewer open, the ?. operator stores null as the remaining
                        // time.
                        c.remaining_time = activePDFviewer?.remaningtime;
                       
                        if (c.thumbnail_url == "")
                        {
                            // The last argument is true for titles longer than 12 characters.
                            // "Introduction" (12) gives false, while "Introductions" (13) gives
                            // true.
                            gr.Children.Add(new Subject("", c.title, c, c.title.Count()>12));
                        }
                        else
                        {
                            gr.Children.Add(new Subject(c.thumbnail_url, c.title, c, c.title.Count() > 12));
                        }
                        cardWrapPanel.Children.Add(gr);
                    }
                    else
                    {
                        
                        if (c.thumbnail_url == "")
                        {
                            gr.Children.Add(new Subject("", c.title, c, c.title.Count() > 12));
                        }
                        else
                        {
                            gr.Children.Add(new Subject(c.thumbnail_url, c.title, c, c.title.Count() > 12));
                        }
                        cardWrapPanel.Children.Add(gr);
                    }
                }
            }
            catch (Exception err)
            {
                // Failures are only logged: stack trace, a custom label, timestamp and message, in
                // that order.
                fileWriter.writeByStream(clsGlobal._otherLogger, string.Concat(new string[]
                {
                    err.StackTrace,
                    Environment.NewLine,
                    67117.GetCustomString(),
                    DateTime.Now.ToString(clsGlobal._DtFormat),
                    Environment.NewLine,
                    err.Message,
                    Environment.NewLine
                }));
            }
        }
        /// <summary>
        /// Video counterpart of PdfViewer_UpdateRemainingTime. It matches against the first
        /// playlist entry and takes the remaining time from videoPlayer.
        /// </summary>
        private void VideoPlayer_UpdateRemainingTime(object? sender, EventArgs e)
        {
            try
            {
                this.Topmost = clsGlobal._SignleLogin;
                cardWrapPanel.Children.Clear();
                foreach (StreamList c in playlist)
                {
                    Grid gr = new Grid();
                    gr.Style = FindResource("SubjectCertificate") as Style;
                    gr.MouseDown += vedioPlayer_click;
                    Thickness m = gr.Margin;
                    m.Left = 5;
                    m.Right = 5;
                    m.Top = 5;
                    gr.Margin = m;
                    gr.Width = 149;
                    string title = "";
                    if (c.title != "")
                    {
                        title = c.title;
                    }
                    else
                    {
                        title = c.description;
                    }
                    if (playlist?[0].file_url == c.file_url)
                    {
                        // There is no null guard here, so with no video player this throws, and
                        // the catch logs it after the cards before the match have been added.
                        c.remaining_time = videoPlayer.remaningtime;
                        if (c.thumbnail_url == "")
                        {
                            gr.Children.Add(new Subject("", c.title, c, c.title.Count() > 12));
                        }
                        else
                        {
                            gr.Children.Add(new Subject(c.thumbnail_url, c.title, c, c.title.Count() > 12));
                        }
                        cardWrapPanel.Children.Add(gr);
                    }
                    else
                    {
                        if (c.thumbnail_url == "")
                        {
                            gr.Children.Add(new Subject("", c.title, c, c.title.Count() > 12));
                        }
                        else
                        {
                            gr.Children.Add(new Subject(c.thumbnail_url, c.title, c, c.title.Count() > 12));
                        }
                        cardWrapPanel.Children.Add(gr);
                    }
                }
            }
            catch (Exception err)
            {
                fileWriter.writeByStream(clsGlobal._otherLogger, string.Concat(new string[]
                {
                    err.StackTrace,
                    Environment.NewLine,
                    49774.GetCustomString(),
                    DateTime.Now.ToString(clsGlobal._DtFormat),
                    Environment.NewLine,
                    err.Message,
                    Environment.NewLine
                }));
            }
        }
        /// <summary>
        /// Opens a chapter of a document in the PDF viewer. It disposes any players, creates the
        /// viewer if needed, then checks the status of the task returned by playnow.
        /// </summary>
        private async void PDFchapter_click(object sender, MouseButtonEventArgs e)
        {

            try
            {
                // The loop starts at index 1, so the first card keeps its current background while
                // the others are reset.
                for (int i = 1; i < cardWrapPanel.Children.Count; i++)
                {
                    (cardWrapPanel.Children[i] as Grid).Background = (Application.Current.Resources["Right_Element_GridBackground"] as System.Windows.Media.SolidColorBrush);
                }
                // The clicked card's Tag holds a file URL, which is used as the key to find the
                // chapter entries.
                string id = (string)(sender as Grid).Tag;
                // Every streamItems entry with that URL is kept. Since all of them share the same
                // key, the OrderBy leaves their relative order unchanged.
                List<StreamList> chaptergroup= streamItems.Where(x => x.file_url == id).OrderBy(m => m.file_url).ToList();
                // If nothing matches, this throws before the window is disabled, and the catch
                // shows the error while finally still re-enables the controls.
                StreamList streamLoad = chaptergroup[0];
                // Navigation and the window stay disabled while the document loads. They are
                // re-enabled once playnow returns, whatever it reports, or fails.
                this.IsEnabled = false;
                sp_Next.IsEnabled = false;
                sp_Priv.IsEnabled = false;
                light_dashboard.IsEnabled = false;
                if (videoPlayer != null)
                    videoPlayer.dispose();
                if (jwPlayerView != null)
                    jwPlayerView.dispose();
                Loader.Visibility = Visibility.Hidden;
                (sender as Grid).Background = (Application.Current.Resources["Feedback_Footer_Blue_Gradiant"] as System.Windows.Media.SolidColorBrush);
               
                // Every watermark label is hidden while the document loads.
                s_bunny.Visibility = Visibility.Hidden;
                s_email.Visibility = Visibility.Hidden;
                l_bunnytime.Visibility = Visibility.Hidden;
                s_STYtime.Visibility = Visibility.Hidden;
                s_contact.Visibility = Visibility.Hidden;
                Video_Player1.Visibility = Visibility.Visible;
                DefaultImageGrid.Visibility = Visibility.Hidden;
                // The handler yields to the dispatcher for 200 ms after the visibility changes,
                // before the viewer is created or reused.
                await Task.Delay(200);

                // A new viewer is created only on first use; after that the same instance is
                // reused. Both branches leave both comment grids visible and both
                // protected-content panels hidden.
                if (activePDFviewer == null)
                {
                    gr_Comment1.Visibility = Visibility.Visible;
                    ProtectedContentSa.Visibility = Visibility.Hidden;
                    gr_Comment2.Visibility = Visibility.Visible;
                    ProtectedContentS.Visibility = Visibility.Hidden;
                    activePDFviewer = new Modals.PDFviewer(true, Document_Protection.DelayTimeInMiliSec, 20);
                    // The watermark takes the email, otherwise the contact, otherwise an empty
                    // string. Because ?? replaces only null, an empty email stays empty and the
                    // contact is not used.
                    activePDFviewer.ipwatermark = (userData.User_Data.user_data.email ?? userData.User_Data.user_data.contact ?? "");
                }
                else
                {
                    gr_Comment1.Visibility = Visibility.Visible;
                    ProtectedContentS.Visibility = Visibility.Hidden;
                    gr_Comment2.Visibility = Visibility.Visible;
                    ProtectedContentSa.Visibility = Visibility.Hidden;
                }
                // playnow is not awaited, so the task status below is a snapshot taken right after
                // the call.
                var resp = activePDFviewer.playnow(streamItems, chaptergroup, streamLoad, userData, cardWrapPanel.Children,lectureid,chattingWindow);
                // When playnow returns false for Item1, no status is checked and nothing is
                // disposed.
                if (resp.Item1)
                {
                    
                    // On completion, a false status in the result is shown as a notification. The
                    // progress bar is reset and its timer stopped whenever a result exists.
                    if (resp.Item2.Status == TaskStatus.RanToCompletion)
                    {
                        APIServices.PdfViewerApi_responsedata _rs = resp.Item2.Result;
                        if (_rs != null)
                        {
                            if (!_rs.status)
                            {
                                Spotlight_bunny.CreateandAttachNotification(_rs.message);
                            }
                            studentprogressBar.Value = 0;

                            studentProgressTimer.Stop();
                        }
                    }
                    else if (resp.Item2.Status == TaskStatus.Canceled)
                    {
                        activePDFviewer.dispose();
                        Spotlight_bunny.CreateandAttachNotification("BadRequest");
                    }
                    else if (resp.Item2.Status == TaskStatus.Faulted)
                    {
                        activePDFviewer.dispose();
                        Spotlight_bunny.CreateandAttachNotification(ApiError.ConvertExceptionToApiErrorBrief(resp.Item2.Exception));
                    }
                    else
                    {
                        // Any other status, including a task still running at the moment of the
                        // check, disposes the viewer and reports that the server could not be
                        // reached.
                        activePDFviewer.dispose();
                        Spotlight_bunny.CreateandAttachNotification("Unable to reach server!");
                    }
                }

            }
            catch (Exception err)
            {
                // Errors are shown raw in a message box. The finally block below runs afterwards
                // either way.
                var result = MessageBox.Show("ERROR :" + err.ToString(), "", MessageBoxButton.OK);
            }
            finally
            {
                cardWrapPanel.IsEnabled = true;
                sp_Next.IsEnabled = true;
                sp_Priv.IsEnabled = true;
                light_dashboard.IsEnabled = true;
                this.IsEnabled = true;
            }
        }

     
        /// <summary>
        /// Opens a playlist document in the PDF viewer. Unlike PDFchapter_click, it looks the entry
        /// up in playlist and awaits playvideo before checking the result.
        /// </summary>
        private async void PDFViewer_click(object sender, MouseButtonEventArgs e)
        {
            try
            {
                for (int i = 1; i < cardWrapPanel.Children.Count; i++)
                {
                    (cardWrapPanel.Children[i] as Grid).Background = (Application.Current.Resources["Right_Element_GridBackground"] as System.Windows.Media.SolidColorBrush);
                }
                this.IsEnabled = false;
                sp_Next.IsEnabled = false;
                sp_Priv.IsEnabled = false;
                light_dashboard.IsEnabled = false;
                if (videoPlayer != null)
                    videoPlayer.dispose();
                if (jwPlayerView != null)
                    jwPlayerView.dispose();
                Loader.Visibility = Visibility.Hidden;
                Video_Player1.Visibility = Visibility.Visible;

                s_bunny.Visibility = Visibility.Hidden;
                s_email.Visibility = Visibility.Hidden;
                l_bunnytime.Visibility = Visibility.Hidden;
                s_STYtime.Visibility = Visibility.Hidden;
                s_contact.Visibility = Visibility.Hidden;



                string id = (string)(sender as Grid).Tag;
                // Find returns null when no entry has this URL, and that null is passed on to
                // playvideo unchanged.
                StreamList streamLoad = playlist.Find(item => item.file_url == id);

                DefaultImageGrid.Visibility = Visibility.Hidden;
                await Task.Delay(200);

                if (activePDFviewer == null)
                {
                    gr_Comment1.Visibility = Visibility.Visible;
                    ProtectedContentSa.Visibility = Visibility.Hidden;
                    gr_Comment2.Visibility = Visibility.Visible;
                    ProtectedContentS.Visibility = Visibility.Hidden;
                    activePDFviewer = new Modals.PDFviewer(true, Document_Protection.DelayTimeInMiliSec, 20);
                    // This watermark puts the configured IP watermark and two spaces in front of
                    // the email or contact.
                    activePDFviewer.ipwatermark = Document_Protection.IpWatermark.ToString() + "  " + (userData.User_Data.user_data.email ?? userData.User_Data.user_data.contact ?? "");
                }
                else
                {

                    gr_Comment1.Visibility = Visibility.Visible;
                    ProtectedContentS.Visibility = Visibility.Hidden;
                    gr_Comment2.Visibility = Visibility.Visible;
                    ProtectedContentSa.Visibility = Visibility.Hidden;
                }
                (sender as Grid).Background = (Application.Current.Resources["Feedback_Footer_Blue_Gradiant"] as System.Windows.Media.SolidColorBrush);
                // Because the call is awaited, the window stays disabled for the whole load, and
                // the controls come back only in finally.
                var resp = await activePDFviewer.playvideo(playlist, streamLoad, userData, cardWrapPanel.Children);
                if (resp.Item1)
                {
                    // When Item1 is true, the player availability state and the saved app metadata
                    // are refreshed before the status is checked, whatever that status turns out
                    // to be.
                    InitailizeAvalability_status_for_videoplayer();
                    get_current_save_apps_metadata(lectureid);
                    if (resp.Item2.Status == TaskStatus.RanToCompletion)
                    {
                        APIServices.PdfViewerApi_responsedata _rs = resp.Item2.Result;
                        if (_rs != null)
                        {
                            if (!_rs.status)
                            {
                                Spotlight_bunny.CreateandAttachNotification(_rs.message);
                            }
                            studentprogressBar.Value = 0;
                            studentProgressTimer.Stop();
                        }
                    }
                    else if (resp.Item2.Status == TaskStatus.Canceled)
                    {
                        activePDFviewer.dispose();
                        Spotlight_bunny.CreateandAttachNotification("BadRequest");
                    }
                    else if (resp.Item2.Status == TaskStatus.Faulted)
                    {
                        activePDFviewer.dispose();
                        Spotlight_bunny.CreateandAttachNotification(ApiError.ConvertExceptionToApiErrorBrief(resp.Item2.Exception));
                    }
                    else
                    {
                        activePDFviewer.dispose();
                        Spotlight_bunny.CreateandAttachNotification("Unable to reach server!");
                    }
                }
            }
            catch (Exception err)
            {
                var result = MessageBox.Show("ERROR:" + err.ToString(), "", MessageBoxButton.OK);
            }
            finally
            {
                cardWrapPanel.IsEnabled = true;
                sp_Next.IsEnabled = true;
                sp_Priv.IsEnabled = true;
                light_dashboard.IsEnabled = true;
                this.IsEnabled = true;
            }
        }
        #endregion

    }
}
