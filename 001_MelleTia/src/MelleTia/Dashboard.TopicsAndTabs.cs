/*
 * Handles the dashboard's side navigation and the drill-down from subjects to topics to streams.
 * Every tab handler calls ResetNavigationPanels, which dims all tabs and hides all views, before
 * lighting its own tab and showing its own view. The subjects and notes tabs share the card
 * handlers. Ischeck, which those two tabs set, tells stream_Click whether a topic opens as video
 * and PDF cards in cardWrapPanel or as downloadable note rows in CoursesWrap. subjecttype and
 * pdftype record the level reached in each view. Background-worker handlers do their UI work
 * through the Dispatcher.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Firebase.Database.Query;
using Newtonsoft.Json;
using Formatting = Newtonsoft.Json.Formatting;
using System.ComponentModel;
using System.Net;
using Path = System.IO.Path;
using Forms = System.Windows.Forms;
using MelleTia.Models;
using System.Threading.Tasks;

namespace MelleTia
{
    public partial class Dashboard
    {
        private void PdfDelayLoadTimer_Tick(object sender, EventArgs e)
        {
            // The task returned by LoadCourseListAsync is kept but not awaited. The tick therefore
            // ends once that method reaches its first await, and any exception thrown after that
            // point stays inside the task.
            Task task = this.Dispatcher.Invoke<Task>(() => this.LoadCourseListAsync());
        }
        private void Client_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            this.Dispatcher.Invoke(() =>
            {
                this.PdfLoadingLabel.Visibility = Visibility.Visible;
                // The label shows the bare percentage, for example 57 becomes "57%".
                this.PdfLoadingLabel.Content = e.ProgressPercentage.ToString() + "%";
                this.CoursesWrap.IsEnabled = true;
                // Only a report of exactly 100 hides the label again. Every lower report leaves it
                // visible, and the course cards stay enabled throughout.
                if (e.ProgressPercentage != 100)
                {
                    return;
                }

                this.PdfLoadingLabel.Visibility = Visibility.Collapsed;
            });
        }

        private void Loader_DoWork(object sender, DoWorkEventArgs e)
        {

            try
            {

                // The whole body runs on the UI thread, so this worker thread only blocks until it
                // finishes. Dispatcher.Invoke rethrows an exception from the delegate here, where
                // the catch below reports it.
                Dispatcher.Invoke(() =>
                {
                    // The AWS object is built from the "Topic" mode, the dashboard's embedded
                    // frame, the eighth auth entry and the dashboard itself. It must exist before
                    // its loader is configured and started on the next lines.
                    aws_obj = new AWS("Topic", Dashboard.dashboardRef.embedded_frame, Dashboard.dashboardRef.auth[7], dashboardRef);
                    aws_obj.loader.WorkerSupportsCancellation = true;

                    aws_obj.loader.RunWorkerAsync();
                    Initialize();
                });



            }

            catch (Exception error)
            {
                MessageBox.Show(error.StackTrace + "\r\n\r\n" + error.Message, "", MessageBoxButton.OK);
                Dispatcher.Invoke(() =>
                {

                });


            }



        }
        void Initialize()
        {

        }
        private string DecodeTextWithKeyA(string encrString)
        {
            string encryptedValue = encrString;
            // The fixed string is passed first. The characters returned therefore come from that
            // string, picked by the digits in encrString.
            return UnscrambleByIndices("EKv@l//63=Y`79?}", encryptedValue);
        }
        private string DecodeTextWithKeyB(string encrString)
        {
            string encryptedValue = encrString;
            // This is the same lookup as DecodeTextWithKeyA, but over a second fixed string.
            return UnscrambleByIndices("Y`79?}EKv@l//63=", encryptedValue);
        }
        /// <summary>
        /// The result is built by index lookup. Only the last space-separated token of
        /// encryptionKey is used, and each of its characters must be one decimal digit. Each digit
        /// picks the character at that position of encrString, in order. For example, ("abcd", "z
        /// 20") gives "ca". A non-digit makes Convert.ToInt32 throw FormatException, and a digit
        /// past the end of encrString throws IndexOutOfRangeException.
        /// </summary>
        string UnscrambleByIndices(string encrString, string encryptionKey)
        {
            var ecnryptedShit = encrString;

            var encryptionChar = ecnryptedShit.ToCharArray();

            var indexArray = encryptionKey.Split(' ').Last();

            var IndexOf = indexArray.ToCharArray();

            List<char> returnChar = new List<char>();

            foreach (var item in IndexOf)
            {

                var charToInt = Convert.ToInt32(item.ToString());
                returnChar.Add(encryptionChar[charToInt]);
            }
            return new string(returnChar.ToArray());
        }
        /// <summary>
        /// A subject card of the subjects view: its topics become the cards, Back returns to the
        /// subjects.
        /// </summary>
        async private void Topic_Click(object sender, MouseButtonEventArgs e)
        {
            // The clicked card must carry a SubjectList. Any other type leaves subject null, and
            // the next line throws.
            Modals.SubjectList subject = CardData(sender) as Modals.SubjectList;
            subjectid = subject.id;
            subjectTopics = subject.topic_list;
            cardWrapPanel.Children.Clear();
            foreach (var x in subjectTopics)
            {
                // Live topics get the "liveclasses" marker in place of their image icon. Every
                // topic card routes its clicks to stream_Click.
                AddCard(cardWrapPanel, stream_Click, x.is_live == "liveclasses" ? "liveclasses" : x.image_icon, x.title, x);
            }
            subjecttype = "topiclist";
            // The topic cards are already on screen before this await. The Firebase query asks for
            // at most one entry of "history", the first by key.
            var historyItems = await Client.FirebaseDatabase.Child("history").OrderByKey().LimitToFirst(1).OnceAsync<KnowledgeHistory>();

            foreach (var item in historyItems)
            {
                // The whole Firebase result item, not only its Object, is serialized as JSON. It
                // is stored as the "KnowledgeHistory" application property. With LimitToFirst(1)
                // the loop runs at most once, so it leaves that single entry.
                Application.Current.Properties["KnowledgeHistory"] = JsonConvert.SerializeObject(item);
                Console.WriteLine(item.Object.contentId);
                Console.WriteLine(item.Object.expired);
                Console.WriteLine(item.Object.contentId);
                Console.WriteLine(item.Object.createdAt);
                Console.WriteLine(item.Object.Path);
                Console.WriteLine(item.Object.Content_TypeId);
                Console.WriteLine(item.Object.Grade);
                Console.WriteLine(item.Object.ApplicationId);
                Console.WriteLine(item.Object.Version);
                Console.WriteLine(item.Object.TotalSeconds);
                Console.WriteLine(item.Object.BrightCoveId);

            }
            e.Handled = true;
        }

        /// <summary>
        /// A topic card. In the subjects view its videos and PDFs become cards that open them; in
        /// the notes view (Ischeck "false") its PDFs become note rows that download and open.
        /// Back returns to the topics either way.
        /// </summary>
        async private void stream_Click(object sender, MouseButtonEventArgs e)
        {
            Modals.TopicList topic = CardData(sender) as Modals.TopicList;
            topicid = topic.id;
            if (Ischeck == "false")
            {
                // A locked PDF is not offered here; in the subjects view it asks for activation.
                pdfStreams = topic.stream_list.Where(x => IsDocument(x) && x.is_locked != "1").ToList();
                CoursesWrap.Children.Clear();
                foreach (var x in pdfStreams)
                {
                    // The cached icon path is built from id and title. For example, id 12 and
                    // title "Algebra" give
                    // "{App.Local_Application_Path}pdficons\12_Algebra_Icon.png".
                    string local = $"{App.Local_Application_Path}pdficons\\{x.id}_{x.title}_Icon.png";
                    bool saved = File.Exists(local);
                    // When that icon file exists, the row gets the local path and state 2.
                    // Otherwise it gets the remote file_url and state 0.
                    Controls.Notes note = new Controls.Notes(FileType.PDF, x.title, x.id, "", saved ? local : x.file_url, x.thumbnail_url, saved ? 2 : 0, x);
                    note.Click += Note_Click;
                    CoursesWrap.Children.Add(note);
                }
                pdftype = "topiclist";
            }
            else
            {
                playlist = topic.stream_list;
                // playlist and streamItems now refer to the same list instance.
                streamItems = playlist;
                cardWrapPanel.Children.Clear();
                foreach (var x in playlist)
                {
                    // A stream with an empty title is labelled with its description instead.
                    AddCard(cardWrapPanel, vedioPlayer_click, x.thumbnail_url, x.title == "" ? x.description : x.title, x);
                }
                subjecttype = "streamlist";
            }
            e.Handled = true;
        }
        /// <summary>
        /// A subject card of the notes view: its topics become the cards, Back returns to the
        /// subjects.
        /// </summary>
        async private void PDFTopic_Click(object sender, MouseButtonEventArgs e)
        {

            Modals.SubjectList subject = CardData(sender) as Modals.SubjectList;
            subjectid = subject.id;
            pdfTopics = subject.topic_list;
            CoursesWrap.Children.Clear();
            foreach (var x in pdfTopics)
            {
                // These topic cards go into CoursesWrap and reuse stream_Click. That handler sees
                // Ischeck "false" from the notes tab, so a topic opens as note rows rather than
                // video cards.
                AddCard(CoursesWrap, stream_Click, x.image_icon, x.title, x);
            }
            pdftype = "pdflist";

            e.Handled = true;
        }

        private void Video_Grid_MouseDown(object sender, MouseButtonEventArgs e)
        {

        }

        private void RecordWatchProgress(VideoList videolist, History history)
        {
            Dictionary<string, string> dict = new Dictionary<string, string>();
            dict.Add("TotalSeconds", videolist.remaining_time);
        }
        private void VideoPlayerWorker_RunWorkerComplete(object sender, RunWorkerCompletedEventArgs e)
        {
            // The worker completes only after OpenVideo has returned on the UI thread, so the
            // viewer's exit handling runs after the video call ends.
            Dispatcher.Invoke(() =>
            {
                LocalVideoViewer_Exited();

            });

        }

        private void VideoPlayerWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            Dispatcher.Invoke(() =>
            {
                // OpenVideo is marshalled to the UI thread, so this worker thread only waits
                // for it to finish.
                OpenVideo();
            });


        }


        /// <summary>
        /// Every tab gets the same colour at alpha 128, and every view is hidden. The chosen tab
        /// then repaints itself with the fully opaque colour. signOutTab has no view to hide.
        /// </summary>
        private void ResetNavigationPanels()
        {
            homeTab.Background = new SolidColorBrush(Color.FromArgb(128, 120, 245, 200));
            homeView.Visibility = Visibility.Hidden;
            profileTab.Background = new SolidColorBrush(Color.FromArgb(128, 120, 245, 200));
            profileView.Visibility = Visibility.Hidden;
            subjectsTab.Background = new SolidColorBrush(Color.FromArgb(128, 120, 245, 200));
            subjectsView.Visibility = Visibility.Hidden;
            notesTab.Background = new SolidColorBrush(Color.FromArgb(128, 120, 245, 200));
            notesView.Visibility = Visibility.Hidden;
            noticesTab.Background = new SolidColorBrush(Color.FromArgb(128, 120, 245, 200));
            noticesView.Visibility = Visibility.Hidden;
            supportTab.Background = new SolidColorBrush(Color.FromArgb(128, 120, 245, 200));
            supportView.Visibility = Visibility.Hidden;
            signOutTab.Background = new SolidColorBrush(Color.FromArgb(128, 120, 245, 200));

        }


        private void Grid_Home_MouseDown(object sender, MouseButtonEventArgs e)
        {
            ResetNavigationPanels();
            // Stopping the timer prevents a pending delayed tick from starting LoadCourseListAsync
            // after the user has left. pdfdownload is cleared alongside it.
            pdfDelayLoadTimer.Stop();
            pdfdownload = false;

            homeTab.Background = new SolidColorBrush(Color.FromRgb(120, 245, 200));
            homeView.Visibility = Visibility.Visible;
            backButton.Visibility = Visibility.Visible;
            backIcon.Visibility = Visibility.Visible;
            LoadingBar.Visibility = Visibility.Visible;
            statusText2.Visibility = Visibility.Visible;
            PdfLoadingLabel.Visibility = Visibility.Visible;



        }

        private void Grid_Profile_MouseDown(object sender, MouseButtonEventArgs e)
        {
            ResetNavigationPanels();
            pdfDelayLoadTimer.Stop();
            pdfdownload = false;
            profileTab.Background = new SolidColorBrush(Color.FromRgb(120, 245, 200));
            profileView.Visibility = Visibility.Visible;
            backButton.Visibility = Visibility.Visible;
            backIcon.Visibility = Visibility.Visible;
            LoadingBar.Visibility = Visibility.Visible;
            statusText2.Visibility = Visibility.Visible;
            PdfLoadingLabel.Visibility = Visibility.Visible;
        }

        private void Grid_Subjects_MouseDown(object sender, MouseButtonEventArgs e)
        {

            loadingWorker.Show();


            ResetNavigationPanels();

            cardWrapPanel.Children.Clear();
            subjectsView.Visibility = Visibility.Visible;

            // After the increment the test holds whenever the counter was zero or more. In that
            // case the subject cards are rebuilt on every visit into the panel that was just
            // cleared.
            subject_count = subject_count + 1;
            if (subject_count > 0)
            {
                ShowSubjectsCourses();

            }
            loadingWorker.Hide();



            subjectsTab.Background = new SolidColorBrush(Color.FromRgb(120, 245, 200));
            backButton.Visibility = Visibility.Visible;
            backIcon.Visibility = Visibility.Visible;
            // This is set after the cards are built. A later topic click in stream_Click then
            // takes the video-and-PDF-card branch.
            Ischeck = "true";


        }
        private void Grid_Notes_MouseDown(object sender, MouseButtonEventArgs e)
        {
            loadingWorker.Show();

            ResetNavigationPanels();

            notesTab.Background = new SolidColorBrush(Color.FromRgb(120, 245, 200));

            notesView.Visibility = Visibility.Visible;
            // Setting this to "false" makes stream_Click build note rows. It is set before
            // ShowNotesCourses runs.
            Ischeck = "false";
            pdf_count = pdf_count + 1;
            if (pdf_count > 0)
            {
                // CoursesWrap is cleared right before the rebuild, so repeated visits do not stack
                // duplicate cards.
                CoursesWrap.Children.Clear();

                ShowNotesCourses();


            }


            backButton.Visibility = Visibility.Visible;
            backIcon.Visibility = Visibility.Visible;
            loadingWorker.Hide();
        }
        private void Grid_Notices_MouseDown(object sender, MouseButtonEventArgs e)
        {
            ResetNavigationPanels();

            noticesLabel.Visibility = Visibility.Visible;
            noticesTab.Background = new SolidColorBrush(Color.FromRgb(120, 245, 200));
            // The password login brings no notices (only the OTP login reads them).
            if (notesData != null)
                ShowNotifications();
            noticesView.Visibility = Visibility.Visible;
            backButton.Visibility = Visibility.Visible;
            backIcon.Visibility = Visibility.Visible;
            LoadingBar.Visibility = Visibility.Visible;
            statusText2.Visibility = Visibility.Visible;
            PdfLoadingLabel.Visibility = Visibility.Visible;
        }

        private void Grid_Support_MouseDown(object sender, MouseButtonEventArgs e)
        {
            ResetNavigationPanels();

            supportTab.Background = new SolidColorBrush(Color.FromRgb(120, 245, 200));
            supportView.Visibility = Visibility.Visible;
            backButton.Visibility = Visibility.Visible;
            backIcon.Visibility = Visibility.Visible;
            LoadingBar.Visibility = Visibility.Visible;
            statusText2.Visibility = Visibility.Visible;
            PdfLoadingLabel.Visibility = Visibility.Visible;

        }
    }
}
