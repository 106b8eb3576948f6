/*
 * Holds two helper classes and two upload methods of the chat window. ColorStateMachine carries a
 * panel color, status text and text color, and ApplyStyles pushes them onto the owner's
 * confirmation popup, turning it into a one-button notice. DocumentUploadResultHolder builds a
 * MessageToSend from the owner's user fields plus its own body and hands it to the owner's
 * SendMessageAsync. Both helpers need Owner set before their method runs. The upload methods pass
 * the selected file's path and vodNode to a new S3Uploader and return its string result.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Threading.Tasks;
using System.Windows.Media;
using Microsoft.Win32;
using MelleTia.Modals;
using Support;

namespace MelleTia
{
    /// <summary>
    /// Interaction logic for ChattingWindow.xaml
    /// </summary>
    public partial class ChattingWindow : UserControl
    {
        /// <summary>
        /// The caller sets the fields, and ApplyStyles reads them only once, so later changes need
        /// another call.
        /// </summary>
        private sealed class ColorStateMachine
        {
            public ChattingWindow Owner;
            public Color PanelColor;
            public string StatusText;
            public Color TextColor;

            internal void ApplyStyles()
            {
                // Hiding the No button leaves Yes as the only action, and its color, text and
                // tooltip are replaced.
                this.Owner.DoubtNoButton.Visibility = Visibility.Collapsed;
                this.Owner.DoubtYesButton.Background = new SolidColorBrush(Color.FromRgb(41, 72, 96));
                this.Owner.DoubtYesButton.Content = StringTable.GetString(24691);
                this.Owner.DoubtYesButton.Foreground = new SolidColorBrush(Color.FromRgb(250, 250, 250));
                this.Owner.DoubtYesButton.ToolTip = StringTable.GetString(24704);

                this.Owner.PopupGrid.Background = new SolidColorBrush(this.PanelColor);
                this.Owner.DoubtMessageRun.Text = this.StatusText;
                this.Owner.DoubtMessageRun.Foreground = new SolidColorBrush(this.TextColor);
            }
        }

        private sealed class DocumentUploadResultHolder
        {
            public ChattingWindow Owner;
            public string messageBody;

            internal void SendMessage()
            {
                try
                {
                    // The message carries the user's id (userId) and the body given to this
                    // holder. The other fields are filled from the owner's current state at send
                    // time.
                    var message = new MessageToSend() { id = this.Owner.userId, message = this.messageBody };
                    message.is_active = StringTable.GetString(3594);
                    message.name = this.Owner.userName;
                    message.type = StringTable.GetString(3027);
                    message.message_type = StringTable.GetString(3114);
                    // Adding 5 h 30 min shifts the Unix time by 19800 seconds. The string is cut
                    // to its first ten characters, and a string shorter than ten throws, which the
                    // catch below reports.
                    message.date = DateTimeOffset.UtcNow.AddHours(5).AddMinutes(30).ToUnixTimeSeconds().ToString().Substring(0, 10);
                    message.profile_picture = this.Owner.profilePicture;
                    message.erp_token = this.Owner.erpToken;

                    // Send the message !
                    this.Owner.SendMessageAsync(message);
                }
                catch (Exception e)
                {
                    // A failure while building the message is shown to the user in a box with an
                    // empty caption.
                    MessageBox.Show(e.ToString(), "", MessageBoxButton.OK);
                }
            }
        }

        async private Task<string> UploadSelectedFileAsync(OpenFileDialog file_selector)
        {
            var s3_uploader = new S3Uploader();
            // The upload is keyed by the file path and the VOD node, and the call returns
            // the link produced by the uploader.
            return await s3_uploader.UploadFileAsync(file_selector.FileName, this.vodNode);
        }

        /// <summary>
        /// Makes the same call as UploadSelectedFileAsync. A failure in the uploader surfaces when
        /// the caller awaits the task.
        /// </summary>
        async private Task<string> UploadAttachmentAsync(OpenFileDialog file_selector)
        {
            var s3_uploader = new S3Uploader();
            return await s3_uploader.UploadFileAsync(file_selector.FileName, this.vodNode);
        }
    }
}
