/*
 * Collects a user's profile in a WPF window and submits it to the server. On the window's first
 * activation a worker fetches the categories, states, colleges and qualifications and fills the
 * combo boxes. Choosing a state starts a second worker that fetches that state's cities.
 * Submit_Click checks the form, copies the choices into fields, disables the window and starts the
 * uploader worker. The uploader sends both picked images through S3Uploader, reads the form on the
 * UI thread and posts the profile update. Workers hand their responses to the completion handlers
 * through shared fields, and those handlers re-enable the window or close it with a DialogResult.
 */
using Microsoft.Win32;
using MelleTia.Modals;
using Support;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using RestSharp;
using System.Security.Cryptography.X509Certificates;
using static MelleTia.Modals.Update_Profile_Response;
using System.Data.SQLite;
using System.Windows.Input;
using System.Text.RegularExpressions;
using System.ComponentModel;

namespace MelleTia
{
    /// <summary>
    /// Interaction logic for frm_Fill_Profile.xaml
    /// </summary>
    public partial class frm_Fill_Profile : Window
    {

        /// <summary>
        /// One dialog serves both the signature and the ID-proof pickers, so the filter set in the
        /// constructor applies to both.
        /// </summary>
        OpenFileDialog signatureDialog = new OpenFileDialog();
        /// <summary>
        /// Both file fields start null, because FileInfoHolder.FileDetails yields null, and only
        /// the two pickers set them. Submit_Click refuses to start the upload while either is still
        /// null.
        /// </summary>
        FileInfo Sign_File = FileInfoHolder.FileDetails;
        FileInfo Id_Proof_File = FileInfoHolder.FileDetails;
        AllInOneUserData UserData = null;
        /// <summary>
        /// Each worker keeps its blocking network calls off the UI thread. The window is disabled
        /// while the uploader and the city worker run, and their completion handlers enable it
        /// again.
        /// </summary>
        BackgroundWorker uploader = new BackgroundWorker();
        BackgroundWorker requiredDataRetriver = new BackgroundWorker();
        BackgroundWorker cityDataRetriver = new BackgroundWorker();
        /// <summary>
        /// Each worker's DoWork writes these responses and the matching completion handler reads
        /// them, which happens only after DoWork has ended.
        /// </summary>
        State_Response state_Response;
        College_List_Response college_List_Response;
        City_Response city_Response;
        Qualification_Response qualification_Response;
        Update_Profile_Response update_Profile_Response;
        /// <summary>
        /// Submit_Click copies these from the combo boxes just before the uploader starts, and the
        /// uploader sends their ids.
        /// </summary>
        Category Selected_Category;
        State Current_state;
        City Current_City;
        Qualification Selected_Qualification;
        string Passing_Year = "";
        College Selected_College;

        /// <summary>
        /// Activated fires every time the window regains focus, so this flag limits the list
        /// download to the first activation.
        /// </summary>
        bool First_Activation = true;
        /// <summary>
        /// Carries the chosen state's id from State_Selector_SelectionChanged to the city worker,
        /// which reads it on its own thread.
        /// </summary>
        string City_Result_State = "";
        Point mouseCoordinate = new Point(0,0);

        public frm_Fill_Profile(AllInOneUserData UserData)
        {
            InitializeComponent();
            this.UserData = UserData;

            uploader.DoWork += Data_Uploader_DoWork;
            uploader.RunWorkerCompleted += Data_Uploader_RunWorkerCompleted;

            requiredDataRetriver.DoWork += Retrive_Required_Data_DoWork;
            requiredDataRetriver.RunWorkerCompleted += Retrive_Required_Data_RunWorkerCompleted;

            cityDataRetriver.DoWork += Retrive_City_List_DoWork;
            cityDataRetriver.RunWorkerCompleted += Retrive_City_List_RunWorkerCompleted;

            signatureDialog.Filter = "Image files (*.png, *.jpg, *.jpeg,*.bmp)| *.png; *.jpg; *.jpeg";

            // Enumerable.Range takes a start and a count, and the count of current year minus 1980
            // plus one makes the current year the last item. The next line selects that year.
            passingYearCombo.ItemsSource = Enumerable.Range(1980, DateTime.Now.Year - 1980 + 1).ToList();
            passingYearCombo.SelectedIndex = passingYearCombo.Items.IndexOf(DateTime.Now.Year);

        }

        /// <summary>
        /// The window closes after either message, whether the update succeeded or not, and tells the
        /// login window which through its DialogResult. A null response counts as a failure.
        /// </summary>
        private void Data_Uploader_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            this.IsEnabled = true;
            if (update_Profile_Response?.status == "success")
            {
                MessageBox.Show("Profile Information Updated Successfully", "", MessageBoxButton.OK);
                this.DialogResult = true;
            }
            else
            {
                MessageBox.Show("SERVER ERROR: Failed to fill profile", "", MessageBoxButton.OK);
                this.DialogResult = false;
            }

        }
      

        private void Data_Uploader_DoWork(object sender, DoWorkEventArgs e)
        {
            
            // Both uploads block this worker thread on Result. The key is the user id, an
            // underscore, the current Unix time in milliseconds and ".png", whatever format the
            // picked image has.
            S3Uploader digitalOcean = new S3Uploader();
            // This local Sign_File hides the field of the same name, so the picked file has to be
            // read as this.Sign_File.
            string Sign_File = digitalOcean.UploadFileWithKeyAsync(this.Sign_File.FullName, UserData.User_Data.user_data.id + "_" + DateTimeOffset.UtcNow.ToUnixTimeMilliseconds().ToString() + ".png").Result;
            string Id_File = digitalOcean.UploadFileWithKeyAsync(this.Id_Proof_File.FullName, UserData.User_Data.user_data.id + "_" + DateTimeOffset.UtcNow.ToUnixTimeMilliseconds().ToString() + ".png").Result;

            Profile_Request_Parameters data = new Profile_Request_Parameters();
            data.user_id = UserData.User_Data.user_data.id;


            // WPF controls can only be read on the thread that owns them. Invoke waits until the
            // delegate has run, so data is complete before the update request below.
            this.Dispatcher.Invoke(() =>
            {
                // Any state other than a checked male radio, including neither radio being
                // checked, sends "F".
                if (maleRadio.IsChecked == true)
                {
                    data.gender = "M";
                }
                else
                {
                    data.gender = "F";
                }
                data.category = Selected_Category.id;
                // Submit_Click has already checked that SelectedDate is set. The cast to
                // DateTimeOffset gives a date that is not marked UTC the machine's local offset
                // before it is turned into Unix milliseconds.
                data.dob = ((DateTimeOffset)dobPicker.SelectedDate.Value).ToUnixTimeMilliseconds().ToString();
                data.father_name = fatherNameTextBox.Text;
                data.state = Current_state.id;
                data.city = Current_City.id;
                data.address = addressTextBox.Text;
                data.pincode = pinCodeTextBox.Text;
                data.signature = Sign_File;
                data.id_proof = Id_File;
                data.city_of_college = "";
                // When the other-college box is checked, the typed name is sent in place of a
                // college id, and Selected_College, which may then be null, is not read.
                data.name_of_college = otherCollegeCheckBox.IsChecked == true ? otherCollegeTextBox.Text : Selected_College.id;
                data.qualification = Selected_Qualification.id;
                data.stream_id = UserData.User_Data.user_data.stream_id;
                data.passing_year = Passing_Year;
                data.marks_percentage = marksTextBox.Text;
                data.stream = "";
                data.course = "";
                data.exam = "";
                data.batch_type = "";
                data.batch_details = "";
            });
            
            // The response is stored in a field that Data_Uploader_RunWorkerCompleted reads once
            // this worker ends; a failed upload (no address) sends no update and leaves it null.
            update_Profile_Response = Sign_File == null || Id_File == null ? null : ApiClient.UpdateProfile(data, UserData.User_Data.user_data.id, UserData.User_Data.jwt).Result;

        }

        /// <summary>
        /// A request that failed leaves its response, or the response's data, missing: the user is
        /// told and the window closes as failed, as after a failed update.
        /// </summary>
        private void Retrive_Required_Data_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // If a request threw in DoWork, the fields it and any later requests would have set
            // were never assigned and stay null, so that failure also lands here.
            if (state_Response?.data == null || college_List_Response?.data == null || qualification_Response?.data == null)
            {
                MessageBox.Show("SERVER ERROR: Failed to load the profile lists", "", MessageBoxButton.OK);
                this.DialogResult = false;
                return;
            }
            this.Dispatcher.Invoke(() =>
            {
                this.IsEnabled = true;

                // The categories and the states both come from the states response.
                categoryCombo.ItemsSource = state_Response.data.category.ToList();
                stateCombo.ItemsSource = state_Response.data.states.ToList();
                collegeCombo.ItemsSource = college_List_Response.data.ToList();
                qualificationCombo.ItemsSource = qualification_Response.data.ToList();

                

            });
        }

        /// <summary>
        /// The three requests run on this worker, so the UI thread stays free while they wait.
        /// </summary>
        private void Retrive_Required_Data_DoWork(object sender, DoWorkEventArgs e)
        {
            // The three calls run one after another, each waiting for the one before it.
            state_Response = ApiClient.GetStates().Result;
            college_List_Response = ApiClient.GetColleges(UserData.User_Data.user_data.id, UserData.User_Data.jwt).Result;
            qualification_Response = ApiClient.GetQualifications(UserData.User_Data.user_data.id, UserData.User_Data.jwt).Result;
        }

        /// <summary>
        /// A failed city request empties the city list, so no city of the state chosen before
        /// stays on offer for the new state.
        /// </summary>
        private void Retrive_City_List_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                this.Dispatcher.Invoke(() =>
                {
                    this.IsEnabled = true;
                    cityCombo.ItemsSource = city_Response?.data?.ToList();
                });
            }
            catch
            {

            }

        }

        /// <summary>
        /// A failed city request is swallowed and leaves no response.
        /// </summary>
        private void Retrive_City_List_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                city_Response = ApiClient.GetCities(City_Result_State).Result;
            }
            catch
            {
                city_Response = null;

            }
        }

        private void Window_Activated(object sender, EventArgs e)
        {
            if (First_Activation)
            {
                // Clearing the flag first means later activations never call RunWorkerAsync again,
                // which would throw while the worker is still busy.
                First_Activation = false;
                this.IsEnabled = true;
                requiredDataRetriver.RunWorkerAsync();
            }

        }

        private void Category_Selector_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }

        /// <summary>
        /// Keeps the choices in the fields that the uploader reads and starts it. Every choice, the
        /// date of birth and both files are needed, since the uploader reads them all.
        /// </summary>
        private void Submit_Click(object sender, RoutedEventArgs e)
        {
            // The college rule depends on the checkbox. When it is checked the typed name must not
            // be blank; otherwise a college must be chosen in the combo.
            if (categoryCombo.SelectedItem == null || stateCombo.SelectedItem == null || cityCombo.SelectedItem == null
                || qualificationCombo.SelectedItem == null || passingYearCombo.SelectedItem == null || dobPicker.SelectedDate == null
                || (otherCollegeCheckBox.IsChecked == true ? String.IsNullOrWhiteSpace(otherCollegeTextBox.Text) : collegeCombo.SelectedItem == null)
                || Sign_File == null || Id_Proof_File == null)
            {
                MessageBox.Show("Please fill in every field and upload the signature and the ID proof.", "", MessageBoxButton.OK);
                return;
            }

            Selected_Category = categoryCombo.SelectedItem as Category;
            Current_state = stateCombo.SelectedItem as State;
            Current_City = cityCombo.SelectedItem as City;
            Selected_Qualification = qualificationCombo.SelectedItem as Qualification;
            // The as cast yields null when the other-college path is used and no college is
            // chosen, and the uploader then sends the typed name instead.
            Selected_College = collegeCombo.SelectedItem as College;
            // SelectedItem holds an int from the constructor's year range, so ToString gives the
            // plain digits of the year.
            Passing_Year = passingYearCombo.SelectedItem.ToString();

            // Disabling the window blocks edits and a second Submit while the worker runs;
            // Data_Uploader_RunWorkerCompleted enables it again.
            this.IsEnabled = false;
            uploader.RunWorkerAsync();
        }

        private void Sign_Upload_Click(object sender, RoutedEventArgs e)
        {
            try
            {

                // ShowDialog returns true only when the user confirms a file. Cancelling leaves
                // the earlier file and its preview unchanged.
                if (signatureDialog.ShowDialog() == true)
                {
                    Sign_File = new FileInfo(signatureDialog.FileName);
                    Uri tmpUri = new Uri(@signatureDialog.FileName);
                    signaturePreview.Source = new BitmapImage(tmpUri);
                }
            }
            catch (Exception)
            {

                throw;
            }

        }

        private void ID_Proof_Upload_Click(object sender, RoutedEventArgs e)
        {
            try
            {

                // The signature's dialog is reused here, so the ID proof gets the same image
                // filter.
                if (signatureDialog.ShowDialog() == true)
                {
                    Id_Proof_File = new FileInfo(signatureDialog.FileName);
                    Uri tmpUri = new Uri(@signatureDialog.FileName);
                    idProofPreview.Source = new BitmapImage(tmpUri);
                }
            }
            catch (Exception)
            {

                throw;
            }
        }

        private void State_Selector_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectedIndex is -1 when nothing is selected, and then no city request is made.
            if (stateCombo.SelectedIndex >= 0)
            {

                State State = stateCombo.SelectedItem as State;
                // The id goes through a field because RunWorkerAsync is called here without an
                // argument.
                City_Result_State = State.id;
                // The window stays disabled until the city list arrives, so a city of the
                // previously chosen state cannot be picked in the meantime.
                IsEnabled = false;
                cityDataRetriver.RunWorkerAsync();
            }
        }

        private void Other_College_Selector_Unchecked(object sender, RoutedEventArgs e)
        {
            otherCollegeTextBox.Visibility = Visibility.Collapsed;
            collegeCombo.Visibility = Visibility.Visible;
        }

        private void Other_College_Selector_Checked(object sender, RoutedEventArgs e)
        {
            otherCollegeTextBox.Visibility = Visibility.Visible;
            // Hidden keeps the combo's layout space, whereas the text box is Collapsed and gives
            // its space up when unchecked.
            collegeCombo.Visibility = Visibility.Hidden;
        }

        private void Pin_Code_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // The pattern matches any non-digit character. Typed "7" passes, while "a" or "-" is
            // marked handled and never reaches the box.
            Regex regex = new Regex("[^0-9]+");
            e.Handled = regex.IsMatch(e.Text);
        }

        private void Passing_Marks_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Marks follow the same digits-only rule, so the decimal point of a value such as 85.5
            // cannot be typed.
            Regex regex = new Regex("[^0-9]+");
            e.Handled = regex.IsMatch(e.Text);
        }

        private void Father_Name_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Only ASCII letters and spaces pass, so a hyphen, an apostrophe or an accented letter
            // is blocked.
            if (Regex.IsMatch(e.Text, "[^a-zA-Z ]") == true)
            {
                e.Handled = true;

            }
         
        }

        private void Father_Name_TextChanged(object sender, TextChangedEventArgs e)
        {

        }
    }

    /// <summary>
    /// The file of an upload that the user has not picked yet: none.
    /// </summary>
    internal static class FileInfoHolder
    {
        /// <summary>
        /// This is an expression-bodied property, so every read yields null and no file is shared
        /// between the two fields.
        /// </summary>
        internal static FileInfo FileDetails => null;
    }
}
