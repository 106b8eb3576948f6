/*
 * Shows a window that checks App.Geo_Status once per second until it reports Ready, then sets
 * Location_Found to true and closes itself. If the count of attempts runs out first, it shows an
 * error message, leaves Location_Found false and closes. Location_Found tells which of these
 * outcomes closed the window.
 */
using System;
using System.Timers;
using System.Windows;
using System.Windows.Threading;

namespace MelleTia
{
    public partial class LocationSearching : Window
    {
        System.Windows.Threading.DispatcherTimer searchTimer = new System.Windows.Threading.DispatcherTimer();
        /// <summary>
        /// This count is tested before it is reduced, and the test is for below zero. So the error
        /// first fires on the 122nd tick, about two minutes after the window opens.
        /// </summary>
        int remainingAttempts = 120;
        public bool Location_Found = false;
        public LocationSearching()
        {
            InitializeComponent();
            searchTimer.Interval = TimeSpan.FromSeconds(1);
            searchTimer.Tick += Searching_timer_Tick;
            // A window that the user closes first stops its search, so no later tick shows the
            // error or closes it again.
            Closed += (sender, e) => searchTimer.Stop();
            searchTimer.Start();
        }

        private void Searching_timer_Tick(object sender, EventArgs e)
        {

            if (App.Geo_Status == Windows.Devices.Geolocation.PositionStatus.Ready)
            {
                searchTimer.Stop();
                Dispatcher.Invoke(() =>
                {
                    Location_Found = true;
                    Close();
                });
            }

            if (remainingAttempts < 0)
            {
                searchTimer.Stop();
                Dispatcher.Invoke(() =>
                {
                    Location_Found = false;
                    System.Windows.MessageBox.Show("Can't find your device's location!", "Error", MessageBoxButton.OK);
                    Close();
                });
            }
            remainingAttempts = remainingAttempts - 1;
        }
    }
}
