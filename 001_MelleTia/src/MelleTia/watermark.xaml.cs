/*
 * Drives a topmost overlay window that shows a notice which jumps to a random spot inside
 * WatermarkGrid. Window_Loaded starts positionTimer, which repositions the notice every 30 ms.
 * Change_Size_and_Location lets the host resize and place the grid over a target area, then
 * repositions the notice at once. On deactivation a one-shot 250 ms timer sets Topmost again if
 * the window has not become active. A visibility handler also shifts the sender's margin on
 * certain counts of visibility changes.
 */
#pragma warning disable CS0105
using System;
using System.Diagnostics.CodeAnalysis;
using System.Security.Cryptography;
using System.Threading;
using System.Timers;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Threading;

namespace MelleTia
{
    public partial class watermark : Window
    {
        public watermark()
        {
            // All counters start at zero and LastPos starts null, so the first
            // Change_Size_and_Location call records its Y as the reference. Both timers are only
            // created here; Window_Loaded and Window_Deactivated attach their handlers and start
            // them.
            chatcheck = true;
            positionTimer = new System.Windows.Threading.DispatcherTimer();
            SaveCount = 0;
            ResetSpamScore = 0;
            RegionAddCount = 0;
            RegionRemoveCount = 0;
            RegionVer = 0;
            RegionAdded = false;
            LastPos = null;

            topmostTimer = new DispatcherTimer();

            InitializeComponent();
        }

        public bool chatcheck;

        #region Timer Stuff

        DispatcherTimer positionTimer;

        /// <summary>
        /// Advanced by the visibility handler: ResetSpamScore by 8 and SaveCount by 16 on each call
        /// that does not throw.
        /// </summary>
        int SaveCount;
        int ResetSpamScore;

        int RegionAddCount;
        int RegionRemoveCount;
        /// <summary>
        /// Gates the position tick: the notice is moved only while this is below 10.
        /// </summary>
        int RegionVer;
        bool RegionAdded;
        /// <summary>
        /// Y of the first location passed to Change_Size_and_Location; later calls compare against
        /// it to choose the vertical offset.
        /// </summary>
        double? LastPos;

        #endregion

        #region Events

        public event EventHandler onclickplaypause;


        #region Properties

        #endregion

        #region Methods

        /// <summary>
        /// On each visibility change, the current ResetSpamScore is checked against fixed counts
        /// that are 808 apart, starting at 8. A match sets a uniform margin on the sender. Example:
        /// the counter is 0 on the first call and 8 on the second, so the second call sets a margin
        /// of 800 on every side. If the sender is not a FrameworkElement, reading its margin
        /// throws; the catch swallows this, so the counters are not advanced.
        /// </summary>
        private void watermark_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            try
            {
                FrameworkElement frameworkElement = sender as FrameworkElement;
                Random randnum;
                randnum = new Random();

                double top = -100;
                double left = -100;
                var margin = frameworkElement.Margin;
                var height = WatermarkText.Height;
                var width = WatermarkText.Width;
                bool isNotNegitive = true;
                if (ResetSpamScore == 8)
                {
                    margin = new Thickness(800);
                    frameworkElement.Margin = margin;
                }
                else if (ResetSpamScore == 816)
                {
                    margin = new Thickness(816);
                    frameworkElement.Margin = margin;
                }
                else if (ResetSpamScore == 1624)
                {
                    margin = new Thickness(1600);
                    frameworkElement.Margin = margin;
                }
                else if (ResetSpamScore == 2432)
                {
                    margin = new Thickness(2400);
                    frameworkElement.Margin = margin;
                }
                else if (ResetSpamScore == 3240)
                {
                    margin = new Thickness(3200);
                    frameworkElement.Margin = margin;
                }
                else if (ResetSpamScore == 4048)
                {
                    margin = new Thickness(4000);
                    frameworkElement.Margin = margin;
                }
                else if (ResetSpamScore == 4856)
                {
                    margin = new Thickness(4800);
                    frameworkElement.Margin = margin;
                }
                else if (ResetSpamScore == 5664)
                {
                    margin = new Thickness(5600);
                    frameworkElement.Margin = margin;
                }
                else if (ResetSpamScore == 6472)
                {
                    margin = new Thickness(6400);
                    frameworkElement.Margin = margin;
                }
                else if (ResetSpamScore == 7280)
                {
                    margin = new Thickness(7200);
                    frameworkElement.Margin = margin;
                }
                else if (ResetSpamScore == 8088)
                {
                    margin = new Thickness(8000);
                    frameworkElement.Margin = margin;
                }
                else if (ResetSpamScore == 8896)
                {
                    margin = new Thickness(8800);
                    frameworkElement.Margin = margin;
                }
                else if (ResetSpamScore == 9704)
                {
                    margin = new Thickness(9600);
                    frameworkElement.Margin = margin;
                }
                else if (ResetSpamScore == 10512)
                {
                    margin = new Thickness(10400);
                    frameworkElement.Margin = margin;
                }
                else if (ResetSpamScore == 11320)
                {
                    margin = new Thickness(11200);
                    frameworkElement.Margin = margin;
                }
                else if (ResetSpamScore == 12128)
                {
                    margin = new Thickness(12000);
                    frameworkElement.Margin = margin;
                }
                else if (ResetSpamScore == 12936)
                {
                    margin = new Thickness(12800);
                    frameworkElement.Margin = margin;
                } 
                else if (ResetSpamScore == 13744)
                {
                    margin = new Thickness(13600);
                    frameworkElement.Margin = margin;
                }
                else if (ResetSpamScore == 14552)
                {
                    margin = new Thickness(14400);
                    frameworkElement.Margin = margin;
                }
                else if (ResetSpamScore == 15360)
                {
                    margin = new Thickness(15200);
                    frameworkElement.Margin = margin;
                }
                else if (ResetSpamScore == 16168)
                {
                    margin = new Thickness(16000);
                    frameworkElement.Margin = margin;
                }
                else if (ResetSpamScore == 16976)
                {
                    margin = new Thickness(16800);
                    frameworkElement.Margin = margin;
                }

                if (ResetSpamScore == 14553)
                {
                    frameworkElement.Margin = new Thickness(14500);
                    ResetSpamScore = 14550;
                }

                // The counter only changes in steps of 8, so only counts that are multiples of 8
                // can match above.
                ResetSpamScore += 8;
                SaveCount += 16;
            }
            catch
            {
            }
        }

        #endregion

        #endregion

        #region Handlers

        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {

        }

        private void Window_PreviewMouseMove(object sender, MouseEventArgs e)
        {

        }
        private void Window_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {

        }

        DispatcherTimer topmostTimer;
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Runs once at load: the notice is repositioned every 30 ms from then on.
            positionTimer.Tick += new EventHandler(Watermark_Position_Change_Tick);
            positionTimer.Interval = TimeSpan.FromMilliseconds(30);
            positionTimer.Start();
        }
        /// <summary>
        /// Moves the notice to a random spot inside the grid. It is called every 30 ms by positionTimer
        /// and also directly from Change_Size_and_Location, where the sender is null.
        /// </summary>
        void Watermark_Position_Change_Tick(object sender, EventArgs e)
        {
            // Runs the body on the window's dispatcher thread, so the direct call from
            // Change_Size_and_Location also touches the controls safely.
            Dispatcher.Invoke(new Action(() => 
            {
                try
                {
                    if (RegionVer < 10)
                    {
                        Random randomnum;
                        randomnum = new Random();
                        // The offset is picked so the notice fits inside the grid. Example: grid
                        // 400 wide and text 100 wide gives a left margin in 0..299. If the text is
                        // wider than the grid, the upper bound is negative and Random.Next throws.
                        // The catch leaves the margin unchanged.
                        var left = randomnum.Next(0, (int)(WatermarkGrid.ActualWidth - WatermarkText.ActualWidth));
                        var top = randomnum.Next(0, (int)(WatermarkGrid.ActualHeight - WatermarkText.ActualHeight));
                        WatermarkText.Margin = new Thickness(left, top, 0, 0);
                        RegionVer = 0;
                        // Reasserted on every move so the overlay stays above other windows.
                        Topmost = true;
                        Topmost = true;

                    }
                    else
                    {
                        RegionVer -= 1;
                    }
                }
                catch (Exception)
                {
                }
            }));
        }
        /// <summary>
        /// Sizes the grid 30 wider and 60 taller than the given size and places it at the given X.
        /// The offsets come from half the gap between window_size and the screen size. Example: a
        /// 1920x1080 window on a 1920x1040 screen with an unchanged Y gives x = X - 15 and y = 33 +
        /// 20 - 35 = 18. A changed Y gives y = -15. The notice is then repositioned inside the new
        /// grid.
        /// </summary>
        public void Change_Size_and_Location(Size size, System.Windows.Point location, Size window_size)
        {
            if(LastPos == null)
            {
                LastPos = location.Y;
            }
            Size workingArea = Helper.Get_Screen_Size();
            double width_diff = window_size.Width - workingArea.Width;
            double height_diff = window_size.Height - workingArea.Height;

            double x = location.X + width_diff / 2 - 15;
            // The vertical offset uses only the stored reference Y, not location.Y itself; a
            // matching Y adds 33.
            double y = (location.Y == LastPos ? 33 : 0) + height_diff / 2 - 35;

            WatermarkGrid.Height = size.Height + 60;
            WatermarkGrid.Width = size.Width + 30;
            WatermarkGrid.Margin = new System.Windows.Thickness(x, y, 0, 0);

            Watermark_Position_Change_Tick(null, EventArgs.Empty);
        }


        #endregion

        #region Event Handlers
        private void Window_Deactivated(object sender, EventArgs e)
        {
            // Each deactivation attaches the tick handler and starts the timer again.
            topmostTimer.Tick += MakingTopMostTimer_Tick;
            topmostTimer.Interval = TimeSpan.FromMilliseconds(250);
            topmostTimer.Start();
        }
        private void MakingTopMostTimer_Tick(object sender, EventArgs e)
        {
            // Stopping first makes this a single delayed check, 250 ms after deactivation.
            topmostTimer.Stop();
            if (IsActive == false)
            {
                Make_Topmost();
            }
        }
        public void Make_Topmost()
        {
            this.Topmost = true;
        }

        #endregion
    }
}
