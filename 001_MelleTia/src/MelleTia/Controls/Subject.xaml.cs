/*
 * Shows a tile with a thumbnail, a name, an opaque Data payload and an optional live badge.
 * Setting Thumb_URL starts a thread that hands the load straight back to the UI dispatcher. A
 * blank URL, or one that fails to load, is replaced by a numbered image under the relative path
 * CDN/App.Name/production. IsLive drives a 500 ms DispatcherTimer that toggles the badge.
 */
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Windows.Threading;

namespace MelleTia.Controls
{
    /// <summary>
    /// Interaction logic for Subject.xaml
    /// </summary>
    public partial class Subject : UserControl
    {
        DispatcherTimer BlinkerTimer = new DispatcherTimer();
        public Subject()
        {
            this.InitializeComponent();
        }
        public Subject(string Thumb_URL, string Name, object Data = null, bool islive = false)
        {
            this.InitializeComponent();

            // The handler and interval are set before IsLive is assigned, because the IsLive
            // setter starts the timer.
            BlinkerTimer.Tick += BlinkerTimer_Tick;
            BlinkerTimer.Interval = System.TimeSpan.FromMilliseconds(500);

            this.Thumb_URL = Thumb_URL;
            this.IsLive = islive;
            this.Name = Name;

            this.Data = Data;
        }

        private string _thumbURL;
        public string Thumb_URL
        {
            get
            {
                return this._thumbURL;
            }
            set
            {
                // URL is a local copy, so the thread's lambda loads the value given to this set
                // even if Thumb_URL changes later.
                string URL = value;
                this._thumbURL = value;
                if (!string.IsNullOrWhiteSpace(URL))
                {
                    Thread thread = new Thread(() => this.Load_Thumbnail(URL));
                    thread.Start();
                }
                else
                {
                    try
                    {
                        // Next(1,27) picks 1 to 26 inclusive, so a blank URL shows one of 26 .jpg
                        // files, loaded synchronously here; any failure is reported in a message
                        // box.
                        int pictureNumber = new System.Random().Next(1,27);
                        this.thumbImage.Source = new BitmapImage(new System.Uri(@"CDN/" + App.Name + @"/production/" + pictureNumber + @".jpg", System.UriKind.Relative));
                    }
                    catch (System.Exception e)
                    {
                        MessageBox.Show(e.ToString(), "", MessageBoxButton.OK);
                    }
                }
            }
        }

        private string _name;
        /// <summary>
        /// This property hides the inherited FrameworkElement.Name, so it updates nameText and does
        /// not change the element's own WPF name.
        /// </summary>
        public string Name
        {
            get
            {
                return this._name;
            }
            set
            {
                this._name = value;
                this.nameText.Text = value;
            }
        }
        private object _data;
        public object Data
        {
            get
            {
                return this._data;
            }
            set
            {
                this._data = value;
            }
        }
        private bool _islive;
        public bool IsLive
        {
            get
            {
                return this._islive;
            }
            set
            {
                this._islive = value;
                if (value)
                {
                    this.liveBadge.Visibility = System.Windows.Visibility.Visible;
                    BlinkerTimer.Start();
                }
                else
                {
                    this.liveBadge.Visibility = System.Windows.Visibility.Hidden;
                    BlinkerTimer.Stop();
                }
            }
        }

        private void BlinkerTimer_Tick(object sender, System.EventArgs e)
        {
            // Flips between Visible and Hidden on each tick; Hidden keeps the badge's layout
            // space, so the tile does not reflow while blinking.
            this.liveBadge.Visibility = (this.liveBadge.Visibility != System.Windows.Visibility.Visible ? System.Windows.Visibility.Visible : System.Windows.Visibility.Hidden);
        }


        private void Load_Thumbnail(string URL)
        {
            // Invoke runs the whole load on the UI thread, which owns thumbImage, while the worker
            // thread only waits for it.
            this.Dispatcher.Invoke(() =>
            {
                try
                {
                    this.thumbImage.Source = new BitmapImage(new System.Uri(URL));
                }
                catch
                {
                    // Next(1,7) yields 1 to 6. For example, Thumb_URL "placeholder.png" is a
                    // relative string, so new Uri(URL) throws, the number is forced to 8 and the
                    // .png file is used instead of a .jpg.
                    int pictureNumber = new System.Random().Next(1,7);
                    if (Thumb_URL == "placeholder.png")
                    {
                        pictureNumber = 8;
                    }
                    BitmapImage fallbackImage = new BitmapImage();
                    fallbackImage.BeginInit();
                    if (pictureNumber != 8)
                    {
                        fallbackImage.UriSource = new System.Uri(@"CDN/" + App.Name + @"/production/" + pictureNumber + @".jpg", System.UriKind.Relative);
                    }
                    else fallbackImage.UriSource = new System.Uri(@"CDN/" + App.Name + @"/production/" + pictureNumber + @".png", System.UriKind.Relative);
                    fallbackImage.EndInit();
                    this.thumbImage.Source = fallbackImage;
                }
            });
            
        }
    }
}
