/*
 * Runs the admit card dialog, which has two modes that share a set of fields. In the upload mode
 * the user picks a scanned PDF or image of at most 2097152 bytes, enters a roll number and starts
 * a background upload; the returned address and the roll number are left in public fields. The
 * cancel handler can switch the window into a question mode, where the user must pick one of the
 * questions passed to the constructor before the dialog closes with true. The Question_Cancel flag
 * decides which mode the upload handler runs, and the reselect handler switches it back to the
 * upload mode. On each activation the window asks Windows to show its content only on a monitor,
 * keeping it out of screen captures.
 */
using System;
using System.ComponentModel;
using System.Dynamic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using Support;

namespace MelleTia
{
    /// <summary>
    /// Interaction logic for Admit_Card.xaml
    /// </summary>
    public partial class Admit_Card : Window
    {


        /// <summary>
        /// File_URL holds the chosen file's path, is set by both file pickers and is emptied by
        /// reselect; user_id and course_id only go into the upload key.
        /// </summary>
        private String File_URL = "", user_id = "", course_id = "";
        private string[] Question_Paper;
        /// <summary>
        /// The caller reads the public fields below after the dialog closes: the picked question,
        /// the upload address, the roll number and whether the user left through the question.
        /// </summary>
        public string Que_Answer = "";
        public string Uploaded_File_URL = "";
        public string User_Roll_No = "";
        bool Required = false;
        public bool Cancelled_After_Answering = false;
        /// <summary>
        /// When true, the upload handler takes the answer path instead of uploading.
        /// </summary>
        public bool Question_Cancel = false;
        bool Disable_Capture = false;
        bool Disable_Minimize = false;
        [DllImport("user32.dll")]
        public static extern uint SetWindowDisplayAffinity(IntPtr hWnd, uint dwAffinity);
        const uint WDA_NONE = 0x0;
        const uint WDA_MONITOR = 0x1;
        /// <summary>
        /// Each question becomes a radio button whose Tag keeps its text, followed by a 20-unit
        /// spacer Grid, so OptionsPanel has children exactly when at least one question was given.
        /// </summary>
        public Admit_Card(string user_id, string course_id, string Admit_card_message, bool Required, String[]Questions)
        {
           
            InitializeComponent();
            this.user_id = user_id;
            this.course_id = course_id;
            this.Required = Required;
            Question_Paper = Questions;
            MessageText.Text = Helper.StripTagsCharArray(Admit_card_message);
            if (Questions.Length > 0)
            {
                foreach (string a_Q in Questions)
                {
                    RadioButton btn_Question_Option = new RadioButton();
                    btn_Question_Option.Content = a_Q;
                    btn_Question_Option.Tag = a_Q;
                    btn_Question_Option.IsChecked = false;
                    btn_Question_Option.FontSize = 22;
                    btn_Question_Option.VerticalAlignment = VerticalAlignment.Center;
                    btn_Question_Option.FontWeight = StatusText.FontWeight;
                    btn_Question_Option.Checked += Question_Option_Checked;
                    OptionsPanel.Children.Add(btn_Question_Option);
                    Grid space_Holder = new Grid();
                    space_Holder.Height = 20;
                    OptionsPanel.Children.Add(space_Holder);
                }
            }
        }

        /// <summary>
        /// The radio buttons share OptionsPanel as parent, so WPF groups them and only one is
        /// checked at a time; Que_Answer keeps the text of the last one checked.
        /// </summary>
        private void Question_Option_Checked(object sender, RoutedEventArgs e)
        {
            RadioButton option = sender as RadioButton;
            Que_Answer = option.Tag as string;
        }

        private void PDF_Upload_Click(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.OpenFileDialog openFileDialog = new Microsoft.Win32.OpenFileDialog();
            openFileDialog.Multiselect = false;
            openFileDialog.Filter = "Admit card Scanned(.pdf) |*.PDF";

            // Open the file dialog
            if (openFileDialog.ShowDialog() == true)
            {
                FileInfo finfo = new FileInfo(openFileDialog.FileName);
                // 2097152 is 2 × 1024 × 1024 bytes, so a file of exactly that size is still
                // accepted.
                if (finfo.Length > 2097152)
                {
                    MessageBox.Show("Size of selected file is too large. Allowed size is 2mb", "Invalid File", MessageBoxButton.OK);
                    return;
                }
                // A zero-height row is hidden and a star row takes the remaining space, so this
                // swaps the picker rows for the preview row.
                RowFileSelect.Height = new GridLength(0.0D);
                RowUpload.Height = new GridLength(0.0D);
                RowPreview.Height = new GridLength(1.0D, GridUnitType.Star);
                PdfUploadButton.Visibility = Visibility.Hidden;
                PreviewImage.Visibility = Visibility.Visible;
                // A PDF has no bitmap preview, so a fixed icon is shown instead.
                PreviewImage.Source = Helper.GetImageFromResource("Assets/pdf.png");
                ReselectButton.Visibility = Visibility.Visible;

                File_URL = openFileDialog.FileName;
            }
        }

        private void Upload_Image_Click(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.OpenFileDialog openFileDialog = new Microsoft.Win32.OpenFileDialog();
            openFileDialog.Multiselect = false;
            openFileDialog.Filter = "Admit card Scanned(.jpg; *.png; *.jpeg ) |*.jpg; *.png; *.jpeg";

            // Open the file dialog
            if (openFileDialog.ShowDialog() == true)
            {
                FileInfo finfo = new FileInfo(openFileDialog.FileName);
                if (finfo.Length > 2097152)
                {
                    MessageBox.Show("Size of selected file is too large. Allowed size is 2mb", "Invalid File", MessageBoxButton.OK);
                    return;
                }
                RowFileSelect.Height = new GridLength(0.0D);
                RowUpload.Height = new GridLength(0.0D);
                RowPreview.Height = new GridLength(1.0D, GridUnitType.Star);

                PdfUploadButton.Visibility = Visibility.Hidden;
                PreviewImage.Visibility = Visibility.Visible;
                // The image itself is loaded from the chosen path as its preview.
                PreviewImage.Source = new BitmapImage(new Uri(openFileDialog.FileName));
                ReselectButton.Visibility = Visibility.Visible;
                File_URL = openFileDialog.FileName;
            }
        }

        /// <summary>
        /// With no questions, this closes with DialogResult false at once. With questions, it
        /// closes only if the dialog is not required, there is exactly one question and question
        /// mode is not yet set; otherwise it shows the questions and sets question mode.
        /// </summary>
        private void btn_Cancel_Click(object sender, RoutedEventArgs e)
        {
            if (OptionsPanel.Children.Count > 0)
            {
                // Count() > 1 means two or more questions; with one question and Required false,
                // the window closes.
                if (Question_Cancel || Required || Question_Paper.Count() > 1)
                {
                    RowFileSelect.Height = new GridLength(1.0D, GridUnitType.Star);
                    RowPreview.Height = new GridLength(0.0D);
                    RowUpload.Height = new GridLength(0.0D);
                    RowInstructions.Height = new GridLength(0.0D);
                    OptionsPanel.Visibility = Visibility.Visible;
                    MessageText.Visibility = Visibility.Visible;
                    UploadImageButton.Visibility = Visibility.Visible;
                    ConfirmGrid.Visibility = Visibility.Visible;
                    StatusText.Text = "Please answer this question before downloading admit card";
                    // The two buttons' labels are swapped while question mode is on.
                    SubmitButton.Content = "Cancel";
                    CancelButton.Content = "Upload";
                    Question_Cancel = true;
                }
                else
                {
                    this.DialogResult = false;
                    this.Close();
                }
            }
            else
            {
                this.DialogResult = false;
                this.Close();
            }
        }

        /// <summary>
        /// Empties the chosen path and clears question mode, so the next upload click must pick a
        /// file again.
        /// </summary>
        private void Reselect_file_Click(object sender, RoutedEventArgs e)
        {
            RowFileSelect.Height = new GridLength(1.0D, GridUnitType.Star);
            RowPreview.Height = new GridLength(0.0D);
            RowUpload.Height = new GridLength(0.0D);
            OptionsPanel.Visibility = Visibility.Visible;
            PreviewImage.Visibility = Visibility.Hidden;
            MessageText.Visibility = Visibility.Visible;
            UploadImageButton.Visibility = Visibility.Visible;
            PdfUploadButton.Visibility = Visibility.Visible;
            StatusText.Text = "Please answer this question before downloading admit card";
            SubmitButton.Content = "Upload";
            File_URL = "";
            Question_Cancel = false;
            ReselectButton.Visibility = Visibility.Hidden;
        }

        private void btn_Upload_Click(object sender, RoutedEventArgs e)
        {
            // In upload mode both a file and a roll number are needed before work starts; the
            // status row replaces the progress row while the upload runs.
            if (Question_Cancel == false)
            {
                if (string.IsNullOrWhiteSpace(File_URL))
                {
                    MessageBox.Show("Please select file", "Failed", MessageBoxButton.OK);
                    return;
                }
                if (string.IsNullOrWhiteSpace(RollNumberTextBox.Text))
                {
                    MessageBox.Show("Please enter Roll No! as an input to file name", "Failed", MessageBoxButton.OK);
                    return;
                }
                RowProgress.Height = new GridLength(0.0D);
                RowStatus.Height = new GridLength(1.0D, GridUnitType.Star);

                var backgroundworker = new BackgroundWorker();
                backgroundworker.DoWork += Document_Uploader_DoWorkAsync;
                backgroundworker.RunWorkerCompleted += Document_Uploader_RunWorkerCompleted;
                backgroundworker.RunWorkerAsync();
            }
            else
            {
                // In question mode no file is needed; the dialog closes with true only once an
                // option has been checked.
                if (string.IsNullOrWhiteSpace(Que_Answer))
                {
                    MessageBox.Show("Please select only one option!", "Important!", MessageBoxButton.OK);
                    return;
                }
                Cancelled_After_Answering = true;
                this.DialogResult = true;
                this.Close();
            }
        }

        /// <summary>
        /// The key is the file name up to its first dot, then the user and course ids:
        /// "C:\scans\card.front.png" with user "u1" and course "c9" gives "card_u1_c9".
        /// </summary>
        private async Task<string> Upload_and_Return_Url(string File_name)
        {
            S3Uploader uploader = new S3Uploader();
            string file_key = string.Concat(File_name.Split('\\').Last().Split('.').FirstOrDefault(), "_", this.user_id, "_", this.course_id);
            return await uploader.UploadFileAsync(File_name, file_key);
        }

        /// <summary>
        /// Closes with DialogResult true once the upload has returned its address; a failed upload
        /// (an error, or no address) is told to the user and the dialog stays open to try again. The
        /// roll number is read here on the UI thread, after the upload has finished.
        /// </summary>
        void Document_Uploader_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null || e.Result == null)
            {
                RowProgress.Height = GridLength.Auto;
                RowStatus.Height = new GridLength(0.0D);
                MessageBox.Show("Upload failed, please try again", "Failed", MessageBoxButton.OK);
                return;
            }
            this.Uploaded_File_URL = e.Result as string;
            this.User_Roll_No = RollNumberTextBox.Text;
            this.DialogResult = true;
            this.Close();
        }


        /// <summary>
        /// Runs on the worker thread and blocks it on .Result until the upload finishes; an
        /// exception thrown by the upload reaches the completed handler as e.Error, and the
        /// returned address becomes e.Result.
        /// </summary>
        void Document_Uploader_DoWorkAsync(object sender, DoWorkEventArgs e)
        {
            e.Result = Task.Run(() => Upload_and_Return_Url(File_URL)).Result;
        }

        /// <summary>
        /// Runs on every activation and sets WDA_MONITOR, so the window's content is shown only on
        /// a monitor and is left out of screen captures.
        /// </summary>
        private void Window_Activated(object sender, EventArgs e)
        {
            var helper = new System.Windows.Interop.WindowInteropHelper(this);
            SetWindowDisplayAffinity(helper.Handle, WDA_MONITOR);
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {

        }
        /// <summary>
        /// The reselect button is hidden while the pointer is over the preview and shown again when
        /// it leaves.
        /// </summary>
        private void Image_Visualizer_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            ReselectButton.Visibility = Visibility.Hidden;
        }

        private void Image_Visualizer_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            ReselectButton.Visibility = Visibility.Visible;
        }
    }
}
