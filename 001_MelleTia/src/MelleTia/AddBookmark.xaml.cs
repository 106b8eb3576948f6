/*
 * A dialog that shows a bookmark's time and takes a note for it: the constructor turns a seconds
 * string into an hours, minutes and seconds label, and OK or Enter keeps the trimmed note and
 * closes with true, while Cancel closes with false.
 */
using System;
using System.Windows;
using System.Windows.Input;

namespace MelleTia
{
    public partial class AddBookmark : Window
    {
        public string BookmarkInfo = "";
        public string Time = "";
        public AddBookmark(string Bookmark_Time)
        {
            {
                InitializeComponent();

                // An empty time leaves Time empty and the label unchanged.
                if (Bookmark_Time == "")
                    return;

                Time = Bookmark_Time;
                // The players give seconds such as "123.45"; the part before the first '.' is the
                // whole seconds shown.
                string[] parts = Time.Split('.');
                var tme = int.Parse(parts[0]);
                this.TimeLabel.Content = timesec(tme);
            }
        }

        /// <summary>
        /// Counts the digits of the integer part, so 123.4 gives 3 and anything below 1 gives 0.
        /// </summary>
        private static int GetOrderOfMagnitude(decimal input)
        {
            decimal posit = Math.Abs(input);
            return posit < 1 ? 0 : (int)(Math.Log10(decimal.ToDouble(posit)) + 1);
        }

        private string timesec(int time_)
        {
            string output = "";

            TimeSpan interval = TimeSpan.FromSeconds(time_);

            // Parts aren't padded and zero ones are dropped, so 3725 gives "1:2:5 sec" and 3605
            // gives "1:5 sec"; Hours leaves out whole days.
            if (interval.Hours > 0)
            {
                output += interval.Hours.ToString() + ":";
            }

            if (interval.Minutes > 0)
            {
                output += interval.Minutes.ToString() + ":";
            }

            output += interval.Seconds.ToString() + " sec";

            return output;

        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        private void OK_Click(object sender, RoutedEventArgs e)
        {
            var text = InfoTextBox.Text;

            // Whitespace-only text becomes empty; other text loses only trailing whitespace.
            BookmarkInfo = !string.IsNullOrWhiteSpace(text) ? text.TrimEnd() : "";
            DialogResult = true;


        }

        private void Info_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {

        }

        private void Info_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                // OK_Click uses neither argument, so passing nulls is enough.
                OK_Click(null, null);
            }
        }
    }
}
