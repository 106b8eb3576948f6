/*
 * Drives a two-step subject activation dialog. A button click runs Subject_Activator_DoWork on a
 * LoadingBackgroundWorker, which sends the subject id and, while CodeNeedToSent is true, the typed
 * code to Api_Manager.Activate_Subject. Subject_Activator_RunWorkerComplete then reads the
 * Global_Responce. A successful first request reveals the code box, starts the resend countdown
 * and sets CodeNeedToSent, so the next click submits the code. A successful code submission marks
 * the subject in the local database and closes the dialog with a true result.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using Support;

namespace MelleTia
{
    public partial class Subject_Activator : Window
    {
        /// <summary>
        /// Id is set once in the constructor; FinalCode is refreshed on each button press and read
        /// by the worker.
        /// </summary>
        private string Id = "", FinalCode = "";

        DispatcherTimer myDispatcherTimer = new DispatcherTimer();

        /// <summary>
        /// Ticks left on the resend countdown; Resend_Timer_Tick decrements it and, on reaching
        /// zero, sets it to 60 for the next run.
        /// </summary>
        int Time = EmbeddedData.ReadInt32(7816);
        /// <summary>
        /// True when the next request carries a typed code; RunWorkerComplete sets it after a
        /// successful first request and TextBlock_MouseDown clears it.
        /// </summary>
        bool CodeNeedToSent = EmbeddedData.ReadInt32(7820) != 0;

        public Subject_Activator(Modals.SubjectList Subject)
        {
            InitializeComponent();

            titleText.Text = Subject.title;

            Id = Subject.id;

            myDispatcherTimer.Tick += new EventHandler(Resend_Timer_Tick);
            // Time counts ticks, and the length of a tick is read from embedded data.
            myDispatcherTimer.Interval = TimeSpan.FromSeconds(EmbeddedData.ReadDouble(7824));

            try
            {
                // If there is no icon, or its Uri or BitmapImage throws, a random bundled image is
                // used instead; a failure there too leaves the icon unset.
                if (string.IsNullOrWhiteSpace(Subject.image_icon) == false)
                {

                    iconImage.Source = new BitmapImage(new Uri(Subject.image_icon));
                }
                else
                {
                    try
                    {
                        // Next(0, 4) yields 0 to 3, so y = 2 picks Subjects\2.jpg under the base
                        // path and App.Name.
                        int y = new Random().Next(0, 4);
                        iconImage.Source = new BitmapImage(new Uri(StringTable.GetString(8942) + App.Name + @"\" + @"Subjects\" + y.ToString() + ".jpg"));
                    }
                    catch
                    {
                    }
                }
            }
            catch
            {
                try
                {
                    int y = new Random().Next(0, 4);
                    iconImage.Source = new BitmapImage(new Uri(StringTable.GetString(8942) + App.Name + @"\" + @"Subjects\" + y.ToString() + ".jpg"));
                }
                catch
                {
                }
            }

        }

        private void Resend_Timer_Tick(object sender, EventArgs e)
        {
            // At zero the timer stops, which makes IsEnabled false and lets TextBlock_MouseDown
            // treat a click as a resend.
            if (Time == 0)
            {
                myDispatcherTimer.Stop();
                Time = 60;
               resendText.Text = StringTable.GetString(18272);
                resendText.Cursor = System.Windows.Input.Cursors.Hand;
            }
            else
            {
                Time = Time - 1;

                // Shows the remaining count before a suffix, so a Time of 59 gives "59" followed
                // by that text.
                resendText.Text = Time + StringTable.GetString(18293);
            }
        }

        private void Button_Right_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Outside the code step an empty code is sent, so that request asks the server to send
            // a code.
            FinalCode = CodeNeedToSent == false ? "" : inputBox.Text;

            // The code is required only when one is being checked and the button shows the submit
            // label, which is set after a code was sent.
            if (CodeNeedToSent && submitButton.Text == StringTable.GetString(18300))
            {
                if (string.IsNullOrWhiteSpace(FinalCode))
                {
                    inputBox.Error = StringTable.GetString(18323);
                    return;
                }
            }

            // The request runs in DoWork, and its result arrives in RunWorkerComplete.
            LoadingBackgroundWorker backgroundWorker = new LoadingBackgroundWorker();

            backgroundWorker.DoWork += Subject_Activator_DoWork;

            backgroundWorker.RunWorkerComplete += Subject_Activator_RunWorkerComplete;

            backgroundWorker.Show();
        }

        private void Subject_Activator_RunWorkerComplete(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                Models.Global_Responce responce = e.Result as Models.Global_Responce;
                // In the first step a success switches to the code step and returns before any
                // message is shown; a failure falls through to the message box.
                if (CodeNeedToSent == false)
                {
                    if (responce.status)
                    {
                        inputBox.Visibility = System.Windows.Visibility.Visible;
                        CodeNeedToSent = true;
                        resendText.Visibility = System.Windows.Visibility.Visible;
                        resendText.Cursor = System.Windows.Input.Cursors.Arrow;
                        resendText.Text = StringTable.GetString(18356);
                        resendText.MouseDown += Blank;
                        myDispatcherTimer.Start();
                        submitButton.Text = StringTable.GetString(18300);
                        return;
                    }
                }
                else
                {
                    if (responce.status)
                    {
                       // Runs on the UI thread to mark the subject in the local database and close
                       // the dialog with a true result.
                       this.Dispatcher.Invoke(() =>
                        {
                            Dictionary<string, string> Cache = new Dictionary<string, string>();

                            Cache.Add(StringTable.GetString(13976), StringTable.GetString(3594));

                            LocalDatabase.Update_Subjects(Cache, Id);

                            DialogResult = true;

                            Close();
                        });
                    }
                }

                // Also reached after the code step succeeds, because only the first step returns
                // early.
                Report.Set(responce.message);

                MelleTia.DialogResult S = MessageBox.Show(responce.message, StringTable.GetString(686), MessageBoxButton.OK);
            }
            catch (Exception s)
            {
                Report.Set(s.ToString());
                MessageBox.Show(s.Message, StringTable.GetString(686), MessageBoxButton.OK);
            }
        }

        private void Subject_Activator_DoWork(object sender, DoWorkEventArgs e)
        {
            string Id = "", Code = "";

          // The fields are read through the dispatcher, which gives the worker the values set on
          // the UI thread at click time.
          this.Dispatcher.Invoke(() =>
            {
                Id =this.Id;
                Code =this.FinalCode;
            });

            // Three of the arguments are user values read from the local database by key.
            e.Result = Api_Manager.Activate_Subject(LocalDatabase.Get_From_Users(StringTable.GetString(18367)), LocalDatabase.Get_From_Users(StringTable.GetString(3045)), Id, LocalDatabase.Get_From_Users(StringTable.GetString(925)), Code);
        }

        private void TextBlock_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Once the countdown has ended, a click asks the server for a new code: with
            // CodeNeedToSent false, Button_Right_MouseDown sends no typed code.
            if (myDispatcherTimer.IsEnabled == false) { CodeNeedToSent = false; FinalCode = ""; Button_Right_MouseDown(null, null); }
        }

        /// <summary>
        /// No-op handler that RunWorkerComplete attaches to the resend text's MouseDown.
        /// </summary>
        private void Blank(object sender, EventArgs e)
        {
        }
    }
}
