using System;
using System.ComponentModel;
using System.Net;
using System.Linq;
using System.Net.NetworkInformation;
using System.Windows;
using System.Windows.Controls;
namespace MelleTia
{
    public partial class Document_Dispalyer : UserControl
    {
        #region Variables

        /// <summary>
        /// Holds the MessageDisplayerInfo object.
        /// </summary>
        Modals.MessageDisplayerInfo CurrentInfo;

        private bool savepdfilecloseonclick = true;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the Document_Dispalyer class
        /// </summary>
        /// <param name="MessageInfo">The MessageDisplayerInfo object of the message for which to create this document control</param>
        public Document_Dispalyer(Modals.MessageDisplayerInfo MessageInfo)
        {
            InitializeComponent();
            this.CurrentInfo = MessageInfo;
            userNameBox.Text = MessageInfo.UserName;
            // The message is shown whole, colons included.
            messageBox.Text = MessageInfo.Message;
            // A missing or blank date leaves the date box empty instead of showing whitespace.
            if (string.IsNullOrWhiteSpace(MessageInfo.date) == false)
            {
                dateBox.Text = MessageInfo.date;
            }
            else
            {
                dateBox.Text = "";
            }
            // The PDF icon is the message picture that the user clicks.
            previewImage.Source = Helper.GetImageFromResource("Resources/Icons/Resource_PDF.png");
        }

        #endregion

        #region Events

        /// <summary>
        /// Event fires when the user wants to save a file. 
        /// </summary>
        public event EventHandler savepdfile;

        /// <summary>
        /// Event fires when the user wants to close the current instance of the Document_Dispalyer.cs usercontrol.
        /// </summary>
        public event EventHandler savepdfileclose;

        /// <summary>
        /// A click on the message picture raises savepdfile, then savepdfileclose while
        /// savepdfilecloseonclick is set.
        /// </summary>
        private void Border_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            savepdfile?.Invoke(this, EventArgs.Empty);
            if (savepdfilecloseonclick)
            {
                savepdfileclose?.Invoke(this, EventArgs.Empty);
            }
        }

        private void Client_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            messageBox.Text = "Download Complete. To open/view/play/Listen Please click on the MESSAGE Picture!";
        }

        void Client_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            // Progress events may arrive off the UI thread, so the progress bar update is
            // marshalled through the Dispatcher.
            Dispatcher.Invoke(() => { downloadProgress.Value = e.ProgressPercentage; });
        }

        #endregion
    }
}
