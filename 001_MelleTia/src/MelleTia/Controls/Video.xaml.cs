/*
 * Displays one video entry with its name, four time values and a background. Each property setter
 * stores the value and also writes it into a named XAML element, so setting a property later
 * refreshes the display too. Time values are turned into text by Helper.GetTimeFromSeconds, and
 * Alter switches the row background.
 */
using MelleTia.Classess;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace MelleTia.Controls
{
    /// <summary>
    /// Interaction logic for Video.xaml
    /// </summary>
    public partial class Video : UserControl
    {
        public Video()
        {
            InitializeComponent();
        }
        /// <summary>
        /// InitializeComponent must run before the assignments, because each setter writes into an
        /// element it creates. Data defaults to null.
        /// </summary>
        public Video(string Name, long Duration, long Played, long Remaining, long Total, bool Alter, object Data = null)
        {
            InitializeComponent();

            this.Name = Name;
            this.Duration = Duration;
            this.Played = Played;
            this.Remaining = Remaining;
            this.Total = Total;
            this.Alter = Alter;
            this.Data = Data;
        }


        private string _Name;
        /// <summary>
        /// The new modifier hides the inherited FrameworkElement.Name, so code holding a base-type
        /// reference reads and writes the base Name, not this value.
        /// </summary>
        public new string Name
        { 
            get
            {
                return _Name;
            }
            set
            {
                _Name = value;
                nameText.Text = value;
            }
        }


        private long _Duration;
        public long Duration
        {
            get
            {
                return _Duration;
            }
            set
            {
                _Duration = value;
                // The stored long is passed to Helper.GetTimeFromSeconds as seconds. Played,
                // Remaining and Total use the same conversion.
                durationText.Text = Helper.GetTimeFromSeconds(value);
            }
        }

        private long _Played;
        public long Played
        {
            get
            {
                return _Played;
            }
            set
            {
                _Played = value;
                playedText.Text = Helper.GetTimeFromSeconds(value);
            }
        }

        private long _Remaining;
        public long Remaining
        {
            get
            {
                return _Remaining;
            }
            set
            {
                _Remaining = value;
                remainingText.Text = Helper.GetTimeFromSeconds(value);
            }
        }


        private long _Total;
        public long Total
        {
            get
            {
                return _Total;
            }
            set
            {
                _Total = value;
                totalText.Text = Helper.GetTimeFromSeconds(value);
            }
        }




        private bool _Alter;
        public bool Alter
        {
            get
            {
                return _Alter;
            }
            set
            {
                _Alter = value;
                // True gives an opaque light grey brush (ARGB 255, 238, 238, 238) and false gives
                // a transparent one. A new brush is created on every set.
                backgroundGrid.Background = new SolidColorBrush(value == true ? Color.FromArgb(255, 238, 238, 238) : Colors.Transparent);
            }
        }



        private object _Data;
        public object Data
        {
            get
            {
                return _Data;
            }
            set
            {
                // The setter only stores the object, and nothing shown on screen reads it.
                _Data = value;
            }
        }


    }
}
