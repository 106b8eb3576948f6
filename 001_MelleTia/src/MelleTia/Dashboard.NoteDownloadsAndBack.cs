/*
 * Handles three user actions on the dashboard: clicking a note, finishing or progressing a PDF
 * download, and pressing back through the cached lists. A click on a waiting note adds it to
 * notesList and passes it to fileDownload. The completion handler then marks the note downloaded
 * or resets it, drops it from notesList and calls fileDownload again. Both download handlers act
 * on the shared currentNote field. Opening a downloaded note sets PDF_File_Path before the loading
 * dialog's DoWork runs OpenPdf on the window's thread. The back button uses the string fields
 * pdftype and subjecttype to remember the level, and rebuilds the previous level of one of two
 * list stacks from collections already in memory.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Net;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using MelleTia.Modals;
using System.Net.Http;
using System.Windows.Threading;
using Newtonsoft.Json;
using System.Runtime.InteropServices;
using System.Net.Http.Headers;
using System.Net.NetworkInformation;
using Support;

namespace MelleTia
{
    public partial class Dashboard 
    {
        /// <summary>
        /// Opens a note: a note in State 0 (WAITING) is queued for download, and any other state
        /// opens its file in the viewer behind a modal loading dialog.
        /// </summary>
        private void Note_Click(object sender, EventArgs e)
        {
            // sender must be a Controls.Notes; any other sender gives null here, and reading State
            // on the next line throws NullReferenceException.
            var current_Note = sender as Controls.Notes;
            // State 0 is the only state that starts a download; the download shows State 1 and
            // the completion handler moves the note to State 2, so a click after that opens the
            // viewer.
            if (current_Note.State == 0)
            {
                // The note goes into notesList before fileDownload is called, and the completion
                // handler removes it again whether the download succeeded or failed.
                notesList.Add(current_Note);
                fileDownload(current_Note);
                return;
            }

            // A new worker is created for each click, so its DoWork and RunWorkerComplete
            // subscriptions belong to this click only.
            LoadingBackgroundWorker PDF_Viewer_Loader = new LoadingBackgroundWorker();
            PDF_Viewer_Loader.DoWork += PDF_Viewer_Loader_DoWork;
            PDF_Viewer_Loader.RunWorkerComplete += PDF_Viewer_Loader_RunWorkerComplete;
            // The path is stored in a field because the worker's DoWork handler takes no argument
            // and OpenPdf reads it from there.
            PDF_File_Path = current_Note.File_Url;
            // The window stays disabled for as long as ShowDialog runs and is enabled again once
            // it returns, so the dashboard takes no input while the viewer is loading.
            this.IsEnabled = false;
            PDF_Viewer_Loader.ShowDialog();
            this.IsEnabled = true;
        }
        private void PDF_Viewer_Loader_RunWorkerComplete(object sender, RunWorkerCompletedEventArgs e)
        {
        }
        private void PDF_Viewer_Loader_DoWork(object sender, DoWorkEventArgs e)
        {
            // Dispatcher.Invoke runs OpenPdf on the thread that owns this window and blocks the
            // caller until OpenPdf returns, so DoWork ends only after OpenPdf has finished.
            this.Dispatcher.Invoke(new Action(OpenPdf));
        }

        /// <summary>
        /// Both this handler and the progress handler act on the currentNote field rather than on
        /// sender, so currentNote has to be the note whose download raised the event.
        /// </summary>
        private void Pdf_Downloader_DownloadFileCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            // State 2 makes the next Note_Click open the viewer instead of downloading again. A
            // failed or cancelled download goes back to State 0 with its web address and no partial
            // file, so the next click downloads it again.
            bool downloaded = e.Error == null && !e.Cancelled;
            currentNote.State = downloaded ? 2 : 0;
            Dictionary<string, string> Claim = new Dictionary<string, string>();
            // Example: with ID 12 and Name Algebra, the path is Local_Application_Path followed by
            // pdficons\12_Algebra_Icon.png. This one path is stored on success and deleted on
            // failure; File.Delete raises no error when the file itself does not exist.
            var File_Url = $"{App.Local_Application_Path}pdficons\\{ currentNote.ID}_{currentNote.Name}_Icon.png";
            Claim.Add("file_for", File_Url);
            if (downloaded) currentNote.File_Url = File_Url; else System.IO.File.Delete(File_Url);
            // The finished note leaves notesList first, and only then is fileDownload called
            // again, here with NotesHolder.NotesControl.
            var notesListresult = notesList.Remove(currentNote);
            isFeatureOneEnabled = false;
            fileDownload(NotesHolder.NotesControl);
        }

        private void Pdf_Downloader_DownloadProgressChanged(object sender, System.Net.DownloadProgressChangedEventArgs e)
        {
            // ProgressPercentage is a whole percentage from 0 to 100 and is copied straight onto
            // currentNote.
            currentNote.Progress = e.ProgressPercentage;
        }

        /// <summary>
        /// Rebuilds the previous list level from lists already cached in memory. Two independent
        /// stacks exist: Ischeck "false" (the notes view) uses pdftype over CoursesWrap, and any
        /// other value uses subjecttype over cardWrapPanel.
        /// </summary>
        private void backbutton_click(object sender, RoutedEventArgs e)
        {
            // isGoingBack stays true until a branch has rebuilt its list; every return path, the
            // final reset and the catch all set it back to false.
            isGoingBack = true;
            try
            {
                loadingWorker.Show();
                // Stopping pdfDelayLoadTimer here keeps it from firing while the list is being
                // replaced, and this method never restarts it.
                pdfDelayLoadTimer.Stop();
                CourseScroll.Visibility = Visibility.Visible;
                LoadingBar.Visibility = Visibility.Visible;
                statusText2.Visibility = Visibility.Visible;
                PdfLoadingLabel.Visibility = Visibility.Visible;
                CoursesWrap.IsHitTestVisible = true;
                SharedState.debugging = false;
                pdfdownload = false;
                // Ischeck is compared as text: only the exact string "false" selects the notes
                // stack, and any other value, null included, selects the subject stack.
                if (Ischeck == "false")
                {

                    // Each pdftype branch shows one cached list and moves pdftype one level up.
                    // Starting from streamlist, repeated presses show pdfStreams, then pdfTopics,
                    // then pdflist, then the course list, while pdftype becomes topiclist, pdflist
                    // and subjectlist in turn.
                    CoursesWrap.Children.Clear();
                    if (pdftype == "pdflist")
                    {
                        backButton.Visibility = Visibility.Visible;
                        foreach (var x in pdflist)
                        {
                            // Each card is a Grid styled BlackGrid, 750 wide, with a margin of 5
                            // on the left, right and top and 0 at the bottom, holding one Subject
                            // control; every branch builds its cards this way.
                            Grid Result = new Grid();
                            // FindResource throws if BlackGrid cannot be found, and the as cast
                            // yields a null Style if the resource is not a Style.
                            Result.Style = FindResource("BlackGrid") as Style;
                            Result.MouseDown += PDFTopic_Click;
                            var objThickness = new Thickness();
                            objThickness.Left = 5;
                            objThickness.Right = 5;
                            objThickness.Top = 5;
                            Result.Margin = objThickness;
                            Result.Width = 750;
                            // A null image_icon is not equal to the empty string, so it takes the
                            // else arm and reaches Subject as null.
                            if (x.image_icon == "")
                            {
                                Result.Children.Add(new MelleTia.Controls.Subject("", x.title, x, false));
                            }
                            else
                            {
                                Result.Children.Add(new MelleTia.Controls.Subject(x.image_icon, x.title, x, false));
                            }
                            CoursesWrap.Children.Add(Result);
                        }
                        pdftype = "subjectlist";
                        loadingWorker.Hide();
                        isGoingBack = false;
                        // Each branch must return: the pdflist branch sets pdftype to subjectlist,
                        // which is tested further down, so without the return the same press would
                        // also rebuild the course list.
                        return;
                    }
                    if (pdftype == "topiclist")
                    {
                        backButton.Visibility = Visibility.Visible;
                        foreach (var x in pdfTopics)
                        {
                            Grid Result = new Grid();
                            Result.Style = FindResource("BlackGrid") as Style;
                            Result.MouseDown += stream_Click;
                            var objThickness = new Thickness();
                            objThickness.Left = 5;
                            objThickness.Right = 5;
                            objThickness.Top = 5;
                            Result.Margin = objThickness;
                            Result.Width = 750;
                            if (x.image_icon == "")
                            {
                                Result.Children.Add(new MelleTia.Controls.Subject("", x.title, x, false));
                            }
                            else
                            {
                                Result.Children.Add(new MelleTia.Controls.Subject(x.image_icon, x.title, x, false));
                            }
                            CoursesWrap.Children.Add(Result);
                            // pdftype is set inside the loop, so an empty pdfTopics leaves it at
                            // topiclist, and the next press shows the same empty level again.
                            pdftype = "pdflist";
                        }
                        loadingWorker.Hide();
                        isGoingBack = false;
                        return;
                    }

                    if (pdftype == "streamlist")
                    {
                        backButton.Visibility = Visibility.Visible;
                        foreach (var x in pdfStreams)
                        {
                            Grid Result = new Grid();
                            Result.Style = FindResource("BlackGrid") as Style;
                            Result.MouseDown += PDFViewer_click;
                            var objThickness = new Thickness();
                            objThickness.Left = 5;
                            objThickness.Right = 5;
                            objThickness.Top = 5;
                            Result.Margin = objThickness;
                            Result.Width = 750;
                            if (x.thumbnail_url == "")
                            {
                                Result.Children.Add(new MelleTia.Controls.Subject("", x.title, x, false));
                            }
                            else
                            {
                                Result.Children.Add(new MelleTia.Controls.Subject(x.thumbnail_url, x.title, x, false));
                            }
                            CoursesWrap.Children.Add(Result);
                            // This value is also set per item, so with no pdfStreams the level
                            // stays at streamlist.
                            pdftype = "topiclist";

                        }
                        loadingWorker.Hide();
                        isGoingBack = false;
                        return;
                    }

                    if (pdftype == "subjectlist")
                    {
                        backButton.Visibility = Visibility.Visible;
                        // The course list is the top level, so backIcon is hidden and pdftype
                        // keeps its value; further presses rebuild the same course list. Only this
                        // level passes true as the last Subject argument.
                        backIcon.Visibility = Visibility.Hidden;
                        foreach (var x in userData.Course_List.course_list)
                        {
                            Grid Result = new Grid();
                            Result.Style = FindResource("BlackGrid") as Style;
                            Result.MouseDown += PDFSubject_Click;
                            var objThickness = new Thickness();
                            objThickness.Left = 5;
                            objThickness.Right = 5;
                            objThickness.Top = 5;
                            Result.Margin = objThickness;
                            Result.Width = 750;
                            if (x.cover_image == "")
                            {
                                Result.Children.Add(new MelleTia.Controls.Subject("", x.title, x, true));
                            }
                            else
                            {
                                Result.Children.Add(new MelleTia.Controls.Subject(x.cover_image, x.title, x, true));
                            }
                            CoursesWrap.Children.Add(Result);
                        }
                        loadingWorker.Hide();
                        isGoingBack = false;
                        return;
                    }
                }
                else
                {
                    // Starting from streamlist, presses set subjecttype to topiclist, then
                    // subjectlist, then topiclist again. This stack therefore alternates between
                    // showing subjectlist and calling ShowSubjectsCourses instead of stopping at a
                    // top level.
                    cardWrapPanel.Children.Clear();

                    if (subjecttype == "subjectlist")
                    {
                        ShowSubjectsCourses();
                        subjecttype = "topiclist";
                        loadingWorker.Hide();
                        isGoingBack = false;
                        return;
                    }

                    if (subjecttype == "streamlist")
                    {
                        foreach (var x in subjectTopics)
                        {
                            Grid Result = new Grid();
                            Result.Style = FindResource("BlackGrid") as Style;
                            Result.MouseDown += stream_Click;
                            var objThickness = new Thickness();
                            objThickness.Left = 5;
                            objThickness.Right = 5;
                            objThickness.Top = 5;
                            Result.Margin = objThickness;
                            Result.Width = 750;
                            // When is_live is exactly liveclasses, the literal text liveclasses is
                            // passed to Subject in place of the item's icon.
                            if (x.is_live == "liveclasses")
                            {
                                Result.Children.Add(new MelleTia.Controls.Subject("liveclasses", x.title, x, false));
                            }
                            else
                            {
                                if (x.image_icon == "")
                                {
                                    Result.Children.Add(new MelleTia.Controls.Subject("", x.title, x, false));
                                }
                                else
                                {
                                    Result.Children.Add(new MelleTia.Controls.Subject(x.image_icon, x.title, x, false));
                                }
                            }
                            cardWrapPanel.Children.Add(Result);
                        }

                        loadingWorker.Hide();
                        isGoingBack = false;
                        // Here subjecttype is set after the loop, so it changes even when
                        // subjectTopics is empty. This branch has no return and continues to the
                        // reset after the if/else.
                        subjecttype = "topiclist";

                    }
                    else
                    {
                        // islive is set for a live item and cleared right after use, so it only
                        // affects the item that set it.
                        bool islive = false;
                        foreach (var x in subjectlist)
                        {
                            Grid Result = new Grid();
                            Result.Style = FindResource("BlackGrid") as Style;
                            Result.MouseDown += Topic_Click;
                            var objThickness = new Thickness();
                            objThickness.Left = 5;
                            objThickness.Right = 5;
                            objThickness.Top = 5;
                            Result.Margin = objThickness;
                            Result.Width = 750;
                            if (x.is_live == "liveclasses")
                            {
                                islive = true;
                            }
                            if (islive)
                            {
                                Result.Children.Add(new MelleTia.Controls.Subject("liveclasses", x.title, x, false));
                                islive = false;
                            }
                            else
                            {
                                if (x.image_icon == "")
                                {
                                    Result.Children.Add(new MelleTia.Controls.Subject("", x.title, x, false));
                                }
                                else
                                {
                                    Result.Children.Add(new MelleTia.Controls.Subject(x.image_icon, x.title, x, false));
                                }
                            }
                            cardWrapPanel.Children.Add(Result);
                            // This is set inside the loop, so an empty subjectlist leaves
                            // subjecttype unchanged.
                            subjecttype = "subjectlist";
                        }
                        loadingWorker.Hide();
                        isGoingBack = false;
                        return;

                    }
                }
                // Reached only from the subjecttype streamlist branch, or when pdftype matches
                // none of its four values and CoursesWrap is left empty; every other branch has
                // already returned.
                isGoingBack = false;
            }
            catch (Exception)
            {
                // The loading dialog is hidden and isGoingBack is cleared before the exception is
                // rethrown. A bare throw keeps the original stack trace, and a failed rebuild does
                // not leave the screen marked as going back.
                loadingWorker.Hide();
                isGoingBack = false;
                throw;
            }
        }
    }

}
