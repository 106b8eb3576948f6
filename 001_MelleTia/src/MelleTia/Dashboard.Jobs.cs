using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using MelleTia.Modals;
using Support;

namespace MelleTia
{
    /// <summary>
    /// The Dashboard's members that its pieces call and none of them holds.
    /// </summary>
    public partial class Dashboard
    {
        /// <summary>
        /// The check timer of StartPlayerCheck (and StartProfileImageRefresh): it runs while a
        /// player is open.
        /// </summary>
        private DispatcherTimer playerCheckTimer = new DispatcherTimer();

        /// <summary>
        /// Where the local video viewer writes the position it stopped at (OpenVideo,
        /// LocalVideoViewer_Exited).
        /// </summary>
        private string StartTime_txt = Path.GetTempPath() + "MelleTia_StartTime.txt";

        /// <summary>
        /// The live player asks at each tick whether feedback is due. Its feedback window asks once
        /// a video, when the video has a feedback form and its feedback_time (minutes) has passed;
        /// the answers are sent as the chat's form sends them.
        /// </summary>
        private async void JwPlayer_Check_Feedback_Triger_Time_and_Show(object sender, EventArgs e)
        {
            if (feedbackData == null || jwFeedbackAsked) return;
            int minutes;
            if (int.TryParse(feedbackData.feedback_time, out minutes) && jwPlayerView.current < minutes * 60) return;
            jwFeedbackAsked = true;
            jwPlayerView.Pause();
            feedback_window window = new feedback_window(feedbackData);
            if (window.ShowDialog() == true && window.Answers != null)
            {
                try { await ApiClient.SubmitFeedback(userData.User_Data.user_data.id, "", selectedStream.id, subjectid, window.Rating.ToString(), window.Feedback, feedbackData.feedback_time, window.Answers, userData.User_Data.jwt); }
                catch { }
            }
            jwPlayerView.Play();
        }

        private bool jwFeedbackAsked;

        /// <summary>
        /// The note control that a finished download hands on; none is held, so the next queued
        /// note is taken (fileDownload).
        /// </summary>
        private static class NotesHolder
        {
            internal static Controls.Notes NotesControl => null;
        }

        /// <summary>
        /// The notes view's own level name: Back from its course cards builds the course cards
        /// again.
        /// </summary>
        private static class MyDownloads
        {
            internal const string Name_Of_Databse = "subjectlist";
        }

        /// <summary>
        /// The item a card was built for (the Controls.Subject inside the card's Grid).
        /// </summary>
        private static object CardData(object sender)
        {
            return ((sender as Grid).Children[0] as Controls.Subject).Data;
        }

        /// <summary>
        /// One card as Back builds them: a BlackGrid with a Controls.Subject tile for the item.
        /// </summary>
        private void AddCard(Panel panel, MouseButtonEventHandler click, string image, string title, object data)
        {
            Grid Result = new Grid();
            Result.Style = FindResource("BlackGrid") as Style;
            Result.MouseDown += click;
            Result.Margin = new Thickness(5, 5, 5, 0);
            Result.Width = 750;
            Result.Children.Add(new Controls.Subject(image, title, data, false));
            panel.Children.Add(Result);
        }

        /// <summary>
        /// A document (PDF) among a topic's items, as opposed to a video.
        /// </summary>
        internal static bool IsDocument(Modals.StreamList item)
        {
            return item.file_type == "pdf";
        }

        /// <summary>
        /// Sign out: an open player closes (its access check stops with it), the checks and timers
        /// of this window stop, and the login window comes back (told that it comes from the
        /// Dashboard) as this one closes.
        /// </summary>
        private void Grid_SignOut_MouseDown(object sender, MouseButtonEventArgs e)
        {
            videoPlayer?.Close();
            jwPlayerView?.Close();
            ResetNavigationPanels();
            signOutTab.Background = new SolidColorBrush(Color.FromRgb(120, 245, 200));
            internetCheckTimer.Stop();
            pdfDelayLoadTimer.Stop();
            playerCheckTimer.Stop();
            videoPlayerAccessTimer.Stop();
            jwPlayerAccessTimer.Stop();
            videoPlayerAccessTimer.Tick -= VideoPlayerAccessCheck_Tick;
            jwPlayerAccessTimer.Tick -= JwPlayerAccessCheck_Tick;
            securityMonitor.Screen_ShareNotice -= SecurityManager_SecurityNotice;
            loginWindow.Back_From_Dashboard = true;
            loginWindow.Show();
            Close();
        }

        /// <summary>
        /// The response to a screen-share notice (Opcode): the players close and, once told, the
        /// program ends.
        /// </summary>
        private void CloseForScreenShare(object sender, EventArgs e)
        {
            if (videoPlayer != null)
                videoPlayer.Close();
            if (jwPlayerView != null)
                jwPlayerView.Close();
            MessageBox.Show("Screen sharing or a second display was detected.\nThe application will close.", "", MessageBoxButton.OK);
            Application.Current.Shutdown();
        }

        /// <summary>
        /// Starts the download of a note into the notes folder; one runs at a time, the others
        /// wait in notesList until the one before finishes (Pdf_Downloader_DownloadFileCompleted).
        /// </summary>
        private void fileDownload(Controls.Notes note)
        {
            if (note == null)
                note = notesList.FirstOrDefault();
            if (note == null || pdfDownloader.IsBusy)
                return;
            currentNote = note;
            note.State = 1;
            string File_Url = $"{App.Local_Application_Path}pdficons\\{note.ID}_{note.Name}_Icon.png";
            Directory.CreateDirectory(Path.GetDirectoryName(File_Url));
            pdfDownloader.DownloadFileAsync(new Uri(note.File_Url), File_Url);
        }

        /// <summary>
        /// The PDF listing load that pdfDelayLoadTimer starts: its state machine downloads pdfUrl to
        /// pdfTempPath.
        /// </summary>
        private Task LoadCourseListAsync()
        {
            PdfDownloadStateMachine stateMachine = new PdfDownloadStateMachine();
            stateMachine.Owner = this;
            stateMachine.Builder = AsyncTaskMethodBuilder.Create();
            stateMachine.State = -1;
            stateMachine.Builder.Start(ref stateMachine);
            return stateMachine.Builder.Task;
        }

        /// <summary>
        /// The downloaded PDF opens in the viewer through loaderWorker (ProcessContent).
        /// </summary>
        private void Client_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            ProcessContent();
        }

        /// <summary>
        /// loaderWorker's job: the viewer runs on the UI thread, since it sets the window's
        /// controls; a failure restores them and is reported.
        /// </summary>
        private void LoaderWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            LoaderWorkState launcher = new LoaderWorkState { Owner = this, Args = e };
            try
            {
                Dispatcher.Invoke(new Action(launcher.RunViewer));
            }
            catch (Exception exception)
            {
                Dispatcher.Invoke(new Action(new LoadErrorState { Error = exception, Launcher = launcher }.RestoreControls));
            }
        }

        /// <summary>
        /// On a window-state change the whole course is fetched again (GlobalWholeCourseIdUpdater).
        /// </summary>
        private void FetchCourseFallbackAsync()
        {
            GlobalWholeCourseIdUpdater(this, EventArgs.Empty);
        }

        /// <summary>
        /// The busy window closes once its work is done; a new one stands ready for the next Show.
        /// </summary>
        private void LoadingWorker_Closed(object sender, EventArgs e)
        {
            loadingWorker = new LoadingBackgroundWorker();
            loadingWorker.Closed += LoadingWorker_Closed;
        }

        /// <summary>
        /// The course's basic data decides whether an admit card is asked for before its subjects
        /// open.
        /// </summary>
        private async Task AskAdmitCard()
        {
            BasicData data = null;
            try
            {
                getBasicDetails = await ApiClient.GetBasicDataFromServer(userid, courseid, token);
                data = getBasicDetails.data;
            }
            catch
            {
                // Without the basic data nothing asks for the card.
            }
            if (data != null && data.is_admit_card == "1")
            {
                Admit_Card admitCard = new Admit_Card(userid, courseid, data.admit_card_message, data.is_admit_required == "1", data.questions);
                // The card is sent once it is uploaded, or the answer once the student declined.
                if (admitCard.ShowDialog() == true)
                {
                    try
                    {
                        if (admitCard.Cancelled_After_Answering)
                            await ApiClient.AdmitCard(userid, token, courseid, "", "", admitCard.Que_Answer);
                        else if (string.IsNullOrEmpty(admitCard.Uploaded_File_URL) == false)
                            await ApiClient.AdmitCard(userid, token, courseid, admitCard.Uploaded_File_URL, admitCard.User_Roll_No, "");
                    }
                    catch
                    {
                    }
                }
            }
        }
    }
}
