/*
 * Shows one saved bookmark as a control. The constructor formats a time string into TimeLabel and
 * puts the bookmark text into InfoLabel. It also keeps the raw time, ID and media id in public
 * fields. Clicking delete or the grid raises On_Delete or On_Control_Click with this control as
 * sender, so the host can read those fields to act on the bookmark.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace MelleTia
{
    /// <summary>
    /// Interaction logic for BookmarkDisplayer.xaml
    /// </summary>
    public partial class BookmarkDisplayer : UserControl
    {
        
        public string  Bookmark_Time= "";
        public string ID = "";
        public BookmarkDisplayer(string TimeInSeconds, string BookmarkInfo,string ID,string mediaid)
        {
            InitializeComponent();
            this.ID = ID;
            media_id1 = mediaid;
            Bookmark_Time = TimeInSeconds;
            // When the text has no ':', the part before any '.' is used as whole seconds. A colon
            // form is split again below as hours, minutes and seconds.
            string[] timeParts = TimeInSeconds.Split('.');
            if (TimeInSeconds.Contains(":"))
            {
                timeParts = TimeInSeconds.Split(':');
                // Fields are compared with the literal "00", so only two-digit zero leaders are
                // dropped from the label.
                if (timeParts[0] != "00" )
                {
                    this.TimeLabel.Content = "Time: "+timeParts[0]+ " Minutes: "+ timeParts[1]+ " Seconds: "+ timeParts[2];
                }
                else if (timeParts[1] != "00")
                {
                    this.TimeLabel.Content = "Time: " + timeParts[1] + " Seconds: " + timeParts[2];
                }
                else
                {
                    this.TimeLabel.Content = "Time: " + timeParts[2] ;
                }
            }
            else
            {
                // int.Parse needs a whole number before the '.': "12.5" gives 12, while "abc"
                // throws.
                var time2 = int.Parse(timeParts[0]);
                this.TimeLabel.Content = "Time: " + convertTime(time2);
            }
            this.InfoLabel.Content = BookmarkInfo;

        }

        /// <summary>
        /// Builds h:m:s from whole seconds, leaving out zero hours or minutes and padding nothing;
        /// 3725 gives 1:2:5 and 65 gives 1:5.
        /// </summary>
        private string convertTime(int duration_seconds)
        {
            // Holds the actual timespan.
            string hoursMinsSecs = "";
            TimeSpan time = TimeSpan.FromSeconds(duration_seconds);
            if (time.Hours > 0)
            {
                hoursMinsSecs = hoursMinsSecs + time.Hours.ToString() + ":"; // Hours.
            }
            if (time.Minutes > 0)
            {
                hoursMinsSecs = hoursMinsSecs + time.Minutes.ToString() + ":"; // Minutes.
            }
            hoursMinsSecs = hoursMinsSecs + time.Seconds.ToString(); // Seconds.
            return hoursMinsSecs;
        }

        public event EventHandler On_Delete;
        public event EventHandler On_Delete1;

        public event EventHandler On_Control_Click;
        public event EventHandler On_Control_Click1;
        public string media_id1 = "";

        /// <summary>
        /// This control is passed as sender so the handler can read ID and media_id1.
        /// </summary>
        private void Delete_Click(object sender, RoutedEventArgs e)
        {
            this.On_Delete(this, new EventArgs());
        }

        private void Grid_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            this.On_Control_Click(this, new EventArgs());
        }
    }
}
