/*
 * Starts the Dashboard's external helper programs (an uploader for doubt sessions, a local video
 * viewer and a PDF viewer) and records what comes back from them. Each launcher builds a command
 * line, starts the process and blocks on WaitForExit, so the window stays unresponsive until that
 * program ends. The shared externalProcess field holds the last process started, and
 * LocalVideoViewer_Exited waits on it again before it reads the stop position the viewer wrote to
 * StartTime_txt. The player check and the profile image refresh share the one playerCheckTimer, so
 * stopping either stops both. Requests to ApiClient are started without awaiting their tasks.
 */
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Windows;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.IO;
using System.Windows.Threading;
using Newtonsoft.Json;
using MelleTia.Models;
using MelleTia.Modals;
using Support;

namespace MelleTia
{
    /// <summary>
    /// Interaction logic for Dashboard.xaml
    /// </summary>
    public partial class Dashboard : Window
    {
        private void CloseVideoPlayerApplication()
        {
            // Calls the player's close handler directly, with a null sender and null arguments,
            // since no UI event is involved here.
            videoPlayer.Close_Application(null, null);
        }

        private void GetStartTimePermission()
        {
            // The returned task is never awaited, so the request runs on its own and its result is
            // not read; the final tag selects the start permission.
            Task<BasicData_Course> result = ApiClient.GetStartTimePermission(userData.User_Data.user_data.id, userData.User_Data.jwt, courseid, subjectid, chatnode, "StartPermisson");
        }

        private void GetEndTimePermission()
        {
            // Uses the same ApiClient call as the start permission; only the final tag differs.
            Task<BasicData_Course> result = ApiClient.GetStartTimePermission(userData.User_Data.user_data.id, userData.User_Data.jwt, courseid, subjectid, chatnode, "EndPermisson");
        }

        private void StopProfileImageRefresh()
        {
            // Stops the same timer as StopPlayerCheck, so any player check that is running stops
            // as well.
            playerCheckTimer.Stop();
        }

        private void StopPlayerCheck()
        {
            playerCheckTimer.Stop();
        }

        private void StartProfileImageRefresh()
        {
            playerCheckTimer.Tick += new EventHandler(RefreshProfileImage_Tick);
            // 500 ms means the refresh handler runs about twice a second while the timer runs.
            playerCheckTimer.Interval = TimeSpan.FromMilliseconds(500);
            playerCheckTimer.Start();
        }

        private void StartPlayerCheck()
        {
            // One subscription however often a player opens.
            playerCheckTimer.Tick -= PlayerCheck_Tick;
            playerCheckTimer.Tick += new EventHandler(PlayerCheck_Tick);
            playerCheckTimer.Interval = TimeSpan.FromMilliseconds(500);
            playerCheckTimer.Start();
        }

        private void StartDoubtSession()
        {
            // When a proxy is detected the app shuts down after the message, and no session or
            // uploader starts.
            if (Helper.If_Proxy_Available())
            {
                DialogResult dialogResult = MessageBox.Show("Sorry you can't use the app with proxy turned on.\nPlease turn off proxy, close all apps and then open again.", "", MessageBoxButton.OK);
                App.Current.Shutdown();
            }
            else
            {
                string username = userData.User_Data.user_data.name;
                string doubtnode = "";
                string password = "";
                string profilepicture = userData.User_Data.user_data.profile_picture;

                doubtnode = chattingWindow.doubtManagement.doubt_node;
                password = chattingWindow.doubtManagement.doubt_password;
                string allowparticipantunmute = chattingWindow.doubtManagement.allow_participant_to_unmute;

                // Copies the current ids into the *1 fields, which the status update and the
                // uploader arguments then read.
                course_id1 = courseid;
                subject_id1 = subjectid;
                topic_id1 = topicid;
                video_id1 = Video_Id;

                // Marks the user online in chat for the current course, subject, topic and video
                // before the checks and the uploader run.
                chattingWindow.UpdateStatus(new UpdateChattingStatusMessage() { erp_token = ERP_Token, name = username, online = "true", profile_picture = "", type = "common", course_id = course_id1, subject_id = subject_id1, topic_id = topic_id1, video_id = video_id1 });

                string cd_uploader = AppDomain.CurrentDomain.BaseDirectory + "Uploader/Uploader.exe";
                string Ar = "";
                // Most values are wrapped in double quotes so that a value with spaces stays one
                // argument; for example, a name Ann Lee becomes "Ann Lee". The jwt and the unmute
                // flag are passed without quotes.
                Ar = "\"" + ERP_Token + "\"" + " " + "\"" + username + "\"" + " " + "\"" + course_id1 + "\"" + " " + "\"" + topic_id1 + "\"" + " " + "\"" + doubtnode + "\"" + " " + "\"" + chatnode + "\"" + " " + "\"" + password + "\"" + " " + "\"" + userData.User_Data.user_data.email + "\"" + " " + "\"" + subject_id1 + "\"" + " " + "\"" + video_id1 + "\"" + " " + "\"" + userData.User_Data.user_data.id + "\"" + " " + userData.User_Data.jwt + " " + allowparticipantunmute + " " + "\"" + profilepicture+ "\"";

                Startup_Form sf = new Startup_Form();
                // Only a true dialog result lets the session go on; false or null (the dialog
                // closed without a result) takes the else branch.
                bool? result = sf.ShowDialog();
                if (result == true)
                {
                    sf.Close();
                    //Nothing to do if all checks are passed
                }
                else
                {
                    sf.Close();
                    // On failed checks the chat control is unloaded and doubtcheck is set, and the
                    // method returns before any process starts.
                    chattingWindow.UserControl_Unloaded(null, null);
                    doubtcheck = true;
                    return;
                }
                externalProcess = new Process();
                externalProcess.StartInfo = new ProcessStartInfo(cd_uploader, Ar);
                // Topmost is cleared so the uploader's window can come above the dashboard;
                // WaitForExit then blocks this thread until the uploader ends.
                this.Topmost = false;
                externalProcess.Start();
                externalProcess.WaitForExit();
            }
        }

        private void VModule_Exited()
        {
            this.Topmost = false;
            // An error from the player is reported as a "chat_ended" video status only when the
            // message is non-empty; sign-out runs in both cases.
            if (videoPlayer.errormessagge != "")
            {
                Task<WholeCoursePositiveResponseFromServer> result3 = ApiClient.VideoStatus(userData.User_Data.user_data.id, userData.User_Data.jwt, lectureid, videoPlayer.errormessagge, "chat_ended");
            }

            Grid_SignOut_MouseDown(null, null);
        }

        private void MenuItem_Click_2()
        {
            // Shows the message and then shuts the whole application down.
            MessageBox.Show("Data associated with this License ID has been corrupted.\nPlease remove this course from your available courses by 'sync from server'.\n\nThen Re-download the course.", "", MessageBoxButton.OK);
            Application.Current.Shutdown();
            return;
        }

        private void ProcessContent()
        {
            if (pdfdownload)
            {
                statusText2.Visibility = Visibility.Visible;
                PdfLoadingLabel.Visibility = Visibility.Visible;
                // Shows the loading labels, then starts the background worker; RunWorkerAsync
                // throws if that worker is already busy.
                loaderWorker.RunWorkerAsync();
            }
        }

        private void LocalVideoViewer_Exited()
        {
            externalProcess.WaitForExit();

            // The viewer writes the position where playback stopped into this file; if it is
            // absent (the viewer ended without writing it) the old remaining value stays, so no
            // view time is counted.
            String end_time_string = File.Exists(StartTime_txt) ? File.ReadAllText(StartTime_txt) : currentVideo.remaining_time;
            // Deleting the file means the next viewer session cannot read a stale position;
            // File.Delete does not throw when the file is absent.
            File.Delete(StartTime_txt);
            // View time is the old remaining time minus the new one; for example, 600 minus 450
            // gives 150, and a missing file gives 0.
            viewHistory.view_time = (Int64.Parse(currentVideo.remaining_time) - (Int64.Parse(end_time_string))).ToString();
            currentVideo.remaining_time = end_time_string;
            viewHistory.end_time = DateTimeOffset.UtcNow.ToUnixTimeSeconds().ToString();
            viewHistory.remaining_time = end_time_string;
            RecordWatchProgress(currentVideo, viewHistory);
            // The cards are cleared and the view reset only after progress has been recorded.
            CardsPanel.Children.Clear();
            ResetView();
        }

        private void OpenVideo()
        {
            String path = Environment.CurrentDirectory + "/WatchingDataManager/WatchingDataManager.exe";
            string arguments = "";
            // The viewer gets the file, the resume position, and the path where it writes the stop
            // position; both paths are quoted so spaces survive.
            arguments = "\"" + currentVideo.local_file_url + "\"" + " " + currentVideo.remaining_time + " " + "\"" + StartTime_txt + "\"" + " " + "invalid";
            // Kept in externalProcess so LocalVideoViewer_Exited can wait on the same process.
            externalProcess = new Process();
            externalProcess.StartInfo = new ProcessStartInfo(path, arguments);
            externalProcess.Start();
            externalProcess.WaitForExit();
        }

        private void OpenPdf()
        {
            String path = Environment.CurrentDirectory + "/PDF/PDF.exe";
            // The PDF path is passed as a file URI in an argument list, so a path with spaces
            // stays one argument.
            string arguments = "file://" + PDF_File_Path;
            externalProcess = new Process();
            externalProcess.StartInfo = new ProcessStartInfo(path, new[] { arguments });
            externalProcess.Start();
            externalProcess.WaitForExit();
        }

        /// <summary>
        /// Pairs a serial number with a notes text; Notes starts as an empty string, not null.
        /// </summary>
        public class NotesAndNews
        {
            public int Serial { get; set; }

            public string Notes { get; set; } = string.Empty;
        }
    }
}
