/*
 * Shows one image message as a WPF user control: it fills in the sender's name and date, then
 * downloads the image from the message URL into a temp folder under My Documents unless a file of
 * that name is already there, and loads the preview from that file. A click on the image raises an
 * open event, and closeimage relays a close event, so a host can show and hide a larger view.
 */
using MelleTia.Modals;
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using static System.Environment;
using static System.Net.WebClient;

namespace MelleTia
{
    /// <summary>
    /// Interaction logic for Image_Displayer.xaml
    /// </summary>
    public partial class Image_Displayer : UserControl
    {
        public MessageDisplayerInfo MessageInfo;
        private string ImageTitle;
        public Image_Displayer(MessageDisplayerInfo MessageInfo) //4 Each Image Message
        {
            InitializeComponent();
            if (MessageInfo != null)
            {
                this.MessageInfo = MessageInfo;
                UserNameBox.Text = MessageInfo.UserName;
                // Keeps the text after the last backslash and before the first dot, so
                // "a\b\photo.v2.png" gives "photo".
                ImageTitle = MessageInfo.Message.Split('\\').Last().Split('.').First();

                if (!string.IsNullOrWhiteSpace(MessageInfo.date))
                {
                    DateBox.Text = MessageInfo.date;
                }
                else
                {
                    DateBox.Text = "";
                }

                // The download runs synchronously here, on the UI thread, while the control is
                // being built.
                PreviewImage.Source = GetImageFromURI(MessageInfo.Message);
            }
        }

        private string FileName
        {
            get
            {
                string folder = Path.GetFullPath(GetFolderPath(SpecialFolder.MyDocuments) + @"\orangefi\Temp\");
                string path = Path.GetFullPath(folder + Path.GetFileName(MessageInfo.Message.Split('/').Last()));
                // Rejects a path that leaves the temp folder or names nothing past it, such as an
                // empty name.
                if (!path.StartsWith(folder, StringComparison.OrdinalIgnoreCase) || path.Length == folder.Length)
                {
                    throw new InvalidOperationException("The image file name does not resolve to a file in the temporary folder.");
                }
                return path;
            }
        }

        private void Image_Downloader_Setter_DoWork(object sender, DoWorkEventArgs e)
        {

            // The whole download runs inside Invoke, so it blocks the UI thread rather than the
            // worker.
            Dispatcher.Invoke(() =>
            {
                PreviewImage.Source = GetImageFromURI(MessageInfo.Message);
            });
        }

        private BitmapImage GetImageFromURI(string URI)
        {
            try
            {

                using (WebClient Image_Downloader = new WebClient())
                {
                    // An existing file of the same name is reused and not downloaded again.
                    if (!File.Exists(FileName))
                    {
                        var File = new FileInfo(FileName);

                        if (!File.Directory.Exists)
                        {
                            File.Directory.Create();
                        }

                        Image_Downloader.DownloadFile(URI, FileName);
                    }

                    BitmapImage bitmapImage = new BitmapImage();
                    bitmapImage.BeginInit();
                    bitmapImage.UriSource = new Uri(FileName);
                    bitmapImage.EndInit();

                    return bitmapImage;
                }
            }
            catch (Exception)
            {
                // Any failure, including the exception thrown by FileName, returns null and leaves
                // the preview empty.
                return default;
            }
        }

        public event EventHandler Display_Image_Bigopen;

        public event EventHandler Display_Image_Bigclose;

        private void Image_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // The sender is this control, so the host can tell which message was clicked.
            Display_Image_Bigopen?.Invoke(this, EventArgs.Empty);
        }

        public async void closeimage(object sender, EventArgs e)
        {
            // Passes the original sender and arguments through unchanged.
            Display_Image_Bigclose?.Invoke(sender, e);
        }
    }
}
