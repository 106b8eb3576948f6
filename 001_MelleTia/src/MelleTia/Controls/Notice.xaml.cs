/*
 * Displays one notice entry. Each property setter stores its value in a backing field and at once
 * writes it into the named XAML elements, so later changes also update the view. The four-argument
 * constructor calls InitializeComponent first because the setters touch dateRun, headingText,
 * bodyText and Background.
 */
using System.Windows.Controls;

namespace MelleTia.Controls
{
    /// <summary>
    /// Interaction logic for Notice.xaml
    /// </summary>
    public partial class Notice : UserControl
    {
        public Notice()
        {
            this.InitializeComponent();
        }
        public Notice(string Date, string Heading, string Body, bool Alter)
        {
            this.InitializeComponent();
            this.Date = Date;
            this.Heading = Heading;
            this.Body = Body;
            this.Alter = Alter;
        }

        private string _date;
        public string Date
        {
            get
            {
                return this._date;
            }
            set
            {
                this._date = value;
                try
                {
                    // Single-letter fields let unpadded values such as month 3 or hour 7 parse.
                    // dateRun gets the two-digit day, and timeRun gets the full month name, since
                    // more than four M's formats as the month name.
                    var date = System.DateTime.ParseExact(value, "yyyy-M-d H:m:s", System.Globalization.CultureInfo.CurrentCulture);
                    this.dateRun.Text = date.ToString("dd");
                    this.timeRun.Text = date.ToString("MMMMMMMMMMM");
                }
                catch
                {
                    // Any parse failure, including a null value, blanks both runs, while _date
                    // still keeps the raw string.
                    this.dateRun.Text = "";
                    this.timeRun.Text = "";
                }
            }
        }

        private string _header;
        public string Heading
        {
            get
            {
                return this._header;
            }
            set
            {
                this._header = value;
                this.headingText.Text = value;
            }
        }
        private string _body;
        public string Body
        {
            get
            {
                return this._body;
            }
            set
            {
                this._body = value;
                this.bodyText.Text = value;
            }
        }
        private bool _alter;
        public bool Alter
        {
            get
            {
                return this._alter;
            }
            set
            {
                this._alter = value;
                // True gives a nearly opaque light grey (alpha 247, each channel 245), false gives
                // a transparent background; a new brush is created on every set.
                if (!value)
                {
                    this.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Transparent);
                }
                else this.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(247, 245, 245, 245));
            }
        }
    }
}
