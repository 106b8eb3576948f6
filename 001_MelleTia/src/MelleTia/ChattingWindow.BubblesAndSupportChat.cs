/*
 * Shows and sends the messages of one chat in a WPF list. Text, image and PDF messages each get
 * their own bubble control, built on the UI thread and scrolled into view, with the local user's
 * messages on the right. Outgoing text comes from write_bar and outgoing PDFs from a file dialog
 * as Base64; both are wrapped in a MessageToSend with a Unix-seconds date string and passed to
 * SendMessageAsync. Incoming messages come from a Firebase subscription on the chat's node under
 * Server_Tags.liveconcharsa, are routed by message_type to a bubble builder and collected in
 * supportMessages, with images also saved to disk. A second subscription watches the chat's typing
 * node and raises handlerTyping.
 */
using Firebase.Database;
using Firebase.Database.Query;
using Microsoft.Win32;
using MelleTia.Modals;
using Newtonsoft.Json;
using System;
using System.Linq;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using System.Collections.ObjectModel;
using System.Reactive.Linq;


namespace MelleTia
{
    /// <summary>
    /// Interaction logic for ChattingWindow.xaml
    /// </summary>
    public partial class ChattingWindow : UserControl
    {
        /// <summary>
        /// Also serves as the savepdfile handler of every PDF bubble, so that event too opens the
        /// picker, shows the chosen file locally and sends it.
        /// </summary>
        private async void openpdffile(object sender, EventArgs e)
        {

            string tempfile = await OpenFileBase64();

            // A null result means the dialog was cancelled or the file could not be read, so
            // nothing is shown or sent.
            if (tempfile == null)
            {
                return;
            }

            // The local bubble is added before sending. UserID is userId, so it is right-aligned,
            // and Message holds the Base64 contents rather than a path.
            AddPdfBubble(new MessageDisplayerInfo()
            {
                Message = tempfile,
                type = Server_Tags.is_pdf,
                UserID = userId,
            });

            // The parameter named filepath receives the Base64 text, which becomes the message
            // body.
            savePdfFile(tempfile);

        }


        /// <summary>
        /// Only a true dialog result counts, since ShowDialog returns a nullable bool. No await is
        /// reached, so this runs to completion on the calling thread.
        /// </summary>
        private async Task<string> OpenFileBase64()
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.DefaultExt = ".pdf";
            dlg.Filter = "PDF Files (.pdf)|*.pdf";

            // Display OpenFileDialog by calling ShowDialog method 
            Nullable<bool> result = dlg.ShowDialog();


            if (result == true)
            {
                try
                {
                    // The whole file is read into memory, and Base64 adds about a third: a 3 MB
                    // PDF becomes a string of about 4 MB.
                    string prefile = Convert.ToBase64String(File.ReadAllBytes(dlg.FileName));

                    return prefile;
                }
                catch (Exception ex)
                {
                    // A file that is locked or unreadable is reported, and nothing is shown or sent.
                    System.Windows.MessageBox.Show(ex.Message);
                    return null;
                }

            }
            else
            {
                return null;
            }
        }


        private async void savePdfFile(string filepath)
        {
            try
            {


                // The date is the current UTC time plus 5 h 30 m, as Unix seconds, keeping the
                // first ten characters. For example, 1700000000 plus 19800 seconds gives
                // "1700019800".
                MessageToSend message_to_send = new MessageToSend()
                {
                    id =                userId,
                    message = filepath,
                    message_type = Server_Tags.is_pdf,
                    type = Server_Tags.is_private_i,
                    is_active = APIURL.concharsa,
                    name = userName,
                    date = DateTimeOffset.UtcNow.AddHours(5).AddMinutes(30).ToUnixTimeSeconds().ToString().Substring(0, 10),
                    profile_picture = profilePicture,
                    erp_token = erpToken
                };
                SendMessageAsync(message_to_send);

            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.ToString());
            }

        }

        /// <summary>
        /// Static, so one lock is shared by every ChattingWindow instance. It guards the additions
        /// to supportMessages.
        /// </summary>
        static object LockObject = new object();
        /// <summary>
        /// Dispatcher.Invoke blocks the caller until the bubble is built on the UI thread, so this
        /// can be called from the Firebase callback thread. Selecting the last item and scrolling
        /// to it keeps the newest message visible.
        /// </summary>
        private async void AddPdfBubble(MessageDisplayerInfo m)
        {
            try
            {
                Application.Current.Dispatcher.Invoke(DispatcherPriority.Background, new ThreadStart(delegate
                {
                    Document_Dispalyer msgdisplay = new Document_Dispalyer(m);

                    msgdisplay.Name = m.Name;
                    // Messages whose sender id matches userId are drawn on the right, as
                    // the local user's own messages; all others go on the left.
                    msgdisplay.HorizontalAlignment = m.UserID == userId ? HorizontalAlignment.Right : HorizontalAlignment.Left;

                    MessageList.Items.Add(msgdisplay);
                    msgdisplay.savepdfile += openpdffile;
                    // Closing a PDF bubble's view is passed on to savePdfCloseHandler.
                    msgdisplay.savepdfileclose += closepdffile;



                    MessageList.SelectedIndex = MessageList.Items.Count - 1;
                    MessageList.ScrollIntoView(MessageList.SelectedItem);
                }));


                // Set after Invoke returns, so lastMessage_Time follows the last bubble added,
                // whatever its kind.
                lastMessage_Time = m.Message_Time;

            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Message);
            }
        }


        /// <summary>
        /// Same pattern as AddPdfBubble, except it has no try/catch, so a failure inside Invoke
        /// reaches the caller. The two handlers open and close the large image view.
        /// </summary>
        private async void AddImageBubble(MessageDisplayerInfo m)
        {

            Application.Current.Dispatcher.Invoke(DispatcherPriority.Background, new ThreadStart(delegate
            {


                Image_Displayer msgdisplay = new Image_Displayer(m);

                msgdisplay.Name = m.Name;
                msgdisplay.HorizontalAlignment = m.UserID == userId ? HorizontalAlignment.Right : HorizontalAlignment.Left;


                MessageList.Items.Add( msgdisplay);

                msgdisplay.Display_Image_Bigopen += Image_Displayer_Display_Image_Big;
                msgdisplay.Display_Image_Bigclose += Image_Displayer_close_Image_Big;



                MessageList.SelectedIndex = MessageList.Items.Count - 1;
                MessageList.ScrollIntoView(MessageList.SelectedItem);
            }));


            lastMessage_Time = m.Message_Time;

        }



        /// <summary>
        /// Same pattern for plain text messages, with no extra event wiring.
        /// </summary>
        private async void AddTextBubble(MessageDisplayerInfo m)
        {

            Application.Current.Dispatcher.Invoke(DispatcherPriority.Background, new ThreadStart(delegate
            {


                chatmessage msgdisplay = new chatmessage(m);

                msgdisplay.Name = m.Name;
                msgdisplay.HorizontalAlignment = m.UserID == userId ? HorizontalAlignment.Right : HorizontalAlignment.Left;

                MessageList.Items.Add(msgdisplay);

                MessageList.SelectedIndex = MessageList.Items.Count - 1;
                MessageList.ScrollIntoView(MessageList.SelectedItem);

            }));


            lastMessage_Time = m.Message_Time;

        }

        // The recorded chat's redraw shows text, image and document messages with these.
        private void VOD_Message_Displayer_Start_Text(MessageDisplayerInfo message)
        {
            AddTextBubble(message);
        }

        private void VOD_Message_Displayer_Start_Image(MessageDisplayerInfo message)
        {
            AddImageBubble(message);
        }

        private void VOD_Message_Displayer_Start_Pdf(MessageDisplayerInfo message)
        {
            AddPdfBubble(message);
        }

        private void closepdffile(object sender, EventArgs e)
        {
            // Passes the bubble itself, not this control, on as sender.
            savePdfCloseHandler?.Invoke(sender, e);
        }

        /// <summary>Keeps the address of the image, opens it big and tells the dashboard.</summary>
        private void Image_Displayer_Display_Image_Big(object sender, EventArgs e)
        {
            // Senders that are not Image_Displayer skip the viewer but still raise
            // Display_Image_Big.
            if (sender is Image_Displayer image)
            {
                // new Uri throws if Message is not an absolute URI, and the viewer is then not
                // opened.
                Selected_Image_source = new Uri(image.MessageInfo.Message);
                // The big view is the image viewer window; closing it closes the big image.
                PDFViewer viewer = new PDFViewer(image.PreviewImage.Source as System.Windows.Media.Imaging.BitmapImage, image.MessageInfo.UserName);
                // Closing the viewer calls the bubble's closeimage, so the bubble learns its large
                // view is gone.
                viewer.Display_Image_close += image.closeimage;
                viewer.Show();
            }
            // Raised with this control as sender, not the image bubble.
            Display_Image_Big?.Invoke(this, e);
        }

        private void Image_Displayer_close_Image_Big(object sender, EventArgs e)
        {
            close_imageg_big?.Invoke(this, e);
        }

        private Task<string> UploadImageAsync(OpenFileDialog file_selector)
        {
            return UploadSelectedFileAsync(file_selector);
        }

        private Task<string> UploadDocumentAsync(OpenFileDialog file_selector)
        {
            return UploadAttachmentAsync(file_selector);
        }

        private Task LoadMessagesAsync()
        {
            return Add_Message_To_Current_Chat();
        }

        private void clear_write_bar()
        {
            // Cleared before the message is built, so the user can type again at once.
            write_bar.Text = "";
        }

        /// <summary>
        /// Writes the image at image_url to MelleTia_Files in the user's documents, in a folder
        /// named after the chat, under the message's date.
        /// </summary>
        private async void save_images_to_computer(string image_url, string folder_name, MessageToSend message, string extension)
        {
            try
            {
                // For example, Documents\MelleTia_Files\<folder_name>\1700019800.png.
                // CreateDirectory does nothing if the folder already exists.
                string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "MelleTia_Files", folder_name);
                Directory.CreateDirectory(folder);
                using (var client = new System.Net.Http.HttpClient())
                {
                    // The file is named only by the message's date string. Two images with the
                    // same date write to the same file, and the later one replaces the earlier.
                    File.WriteAllBytes(Path.Combine(folder, message.date + extension), await client.GetByteArrayAsync(image_url));
                }
            }
            catch (Exception)
            {
            }
        }

        private async Task SendMessage()
        {
            try
            {
                string untrimed = this.write_bar.Text;
                // IsNullOrWhiteSpace already covers null and empty input. Blank input returns here
                // and leaves write_bar as it is.
                if (String.IsNullOrEmpty(untrimed) || String.IsNullOrWhiteSpace(untrimed))
                {
                    return;
                }
                clear_write_bar();

                // Leading and trailing whitespace is trimmed, so "  hi \n" is sent as "hi".
                string text = untrimed.Trim();





                Modals.MessageToSend to_be_sent =
                    new Modals.MessageToSend()
                    {


                        id = userId,
                        message = text,
                        is_active = Modals.Server_Tags.active_message,
                        type = Modals.Server_Tags.is_private_i,
                        message_type = Modals.Server_Tags.is_text,

                        name = userName,
                        profile_picture = profilePicture,
                        erp_token = erpToken
                    };
                // Uses the same +5:30 Unix-seconds formula as savePdfFile, so both kinds of
                // message carry comparable dates.
                to_be_sent.date = DateTimeOffset.UtcNow.AddHours(5).AddMinutes(30).ToUnixTimeSeconds().ToString().Substring(0, 10);

                SendMessageAsync(to_be_sent);

            }
            catch (Exception es)
            {
                System.Windows.MessageBox.Show(es.ToString());
            }



        }

        /// <summary>
        /// Each incoming message is appended in arrival order, including messages sent from this
        /// window that come back through the subscription.
        /// </summary>
        ObservableCollection<MessageToSend> supportMessages =new ObservableCollection<MessageToSend>();

        /// <summary>
        /// Holds the live Firebase subscription; only derived classes can read it back.
        /// </summary>
        public IDisposable Add_Message_Updator { protected get; set; }

        private async Task Add_Message_To_Current_Chat()
        {
            try
            {

                // Streams events from the chat's node, and events whose Object is null are dropped
                // before the callback runs. The catch covers only setting up the subscription;
                // exceptions inside the callback are not caught here.
                Add_Message_Updator = firebaseClient
                    .Child(Server_Tags.liveconcharsa)
                    .Child(user_unique_doc_name)
                    .AsObservable<MessageToSend>().Where(f => f.Object != null)
                    .Where(f => f.Object != null).
                    Subscribe((y) =>
                    {

                        MessageToSend m = y.Object;


                        MessageDisplayerInfo m_req = new MessageDisplayerInfo()
                        {
                            Message_Time = Convert.ToDouble(m.date),
                            UserID = m.id,
                            Message = m.message,
                            type = m.message_type
                        };
                        // Any type other than PDF or image, including unknown types, is shown as
                        // text.
                        if (m.message_type != Server_Tags.is_pdf && m.message_type != Server_Tags.is_image)
                        {
                            AddTextBubble(m_req);
                        }
                        else
                        {

                            if (m.message_type == Server_Tags.is_pdf)

                            {

                                AddPdfBubble(m_req);

                            }
                            else
                            {

                                AddImageBubble(m_req);


                                // Only images are saved, always with the .png extension, and
                                // Message is used as the download URL.
                                save_images_to_computer(m_req.Message, user_unique_doc_name, m, ".png");

                            }
                        }


                        // The callback runs off the UI thread, so additions to supportMessages are serialized
                        // through LockObject.
                        lock (LockObject)
                        {
                            supportMessages.Add(m);
                        }

                    });
            }
            catch (Exception e)
            {
                System.Windows.Forms.DialogResult cb = System.Windows.Forms.MessageBox.Show(e.ToString());
            }
        }

        /// <summary>
        /// Lower-casing and trimming first means "  Write Here ...  " still matches the
        /// placeholder, so nothing is written for it. Any other text, e.g. "hi", writes an empty
        /// string to the chat's node under Server_Tags.is_writing.
        /// </summary>
        private async Task write_is_writing()
        {
            string untrimed = this.write_bar.Text;

            string trimed = untrimed.Trim().ToLower();
            string defaulttext = "write here ...";
            if (trimed != defaulttext)
            {
                await firebaseClient
                    .Child(Modals.Server_Tags.is_writing)
                    .Child(user_unique_doc_name)
                    .PutAsync("");
            }
        }

        private async Task is_writing_real_time()
        {

            // Only events for the child key "selfid" get through. The reference is kept in
            // Is_Writing_Update.
            Is_Writing_Update = firebaseClient.Child(Server_Tags.is_writing)
                    .Child(user_unique_doc_name).AsObservable<string>().Where(lop => lop.Key == "selfid").Subscribe((t) =>
                    {

                        // Matches "yes" in any case and with surrounding spaces. The
                        // null-conditional makes a null value compare unequal instead of throwing.
                        if (t.Object?.ToLower().Trim() == "yes")

                        {

                          sendLeaveOnUnload =  true;

                            // Raised on every matching event, not once, so handlers may run many
                            // times while the other side types.
                            handlerTyping?.Invoke(this, EventArgs.Empty);

                        }
                    });
        }

    }
}
