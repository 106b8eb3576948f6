/*
 * A WPF window that overlays a watermark and shifts it to a new uniform margin each time the
 * watermarked element's visibility changes, stepping through a fixed sequence of 23 values. Two
 * one-second DispatcherTimers count down and then raise events so a listener can show or hide its
 * play controls. After the window is deactivated, a 200 ms timer keeps setting it topmost until it
 * becomes active again. Mouse presses clear Topmost, and callers place and size the watermark area
 * through Change_size_and_location.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace zoom_sdk_demo
{
    /// <summary>
    /// watermark.xaml 的交互逻辑
    /// </summary>
    public partial class watermark : System.Windows.Window
    {
        /// <summary>
        /// Decrements checkcount on each tick and, on reaching zero, raises visiableplaycontrol and
        /// stops itself.
        /// </summary>
        System.Windows.Threading.DispatcherTimer timer;
        /// <summary>
        /// Decrements checkhide on each tick and, on reaching zero, stops the show countdown,
        /// raises hideplaycontrol and stops itself.
        /// </summary>
        System.Windows.Threading.DispatcherTimer timerhide;
        public event EventHandler hideplaycontrol;
        public event EventHandler visiableplaycontrol;
        /// <summary>
        /// Grows by 20 on every visibility change alongside count.
        /// </summary>
        private int margin = 10;
        /// <summary>
        /// One-based step through the margin sequence; from the 24th visibility change on, no
        /// branch matches and the element keeps its last margin of 165.
        /// </summary>
        private int count = 1;
        /// <summary>
        /// Starting at 4, the first run of timer raises visiableplaycontrol on its fourth tick,
        /// about four seconds after it starts.
        /// </summary>
        private int checkcount = 4;
        /// <summary>
        /// The hide countdown fires on its fifth tick, about five seconds after timerhide starts.
        /// </summary>
        private int checkhide = 5;
        System.Windows.Threading.DispatcherTimer topmostTimer = new System.Windows.Threading.DispatcherTimer();
        public watermark()
        {
            InitializeComponent();
            timer = new System.Windows.Threading.DispatcherTimer();
            timerhide = new System.Windows.Threading.DispatcherTimer();
            timer.Tick += new EventHandler(dispatcherTimer_Tick);
            timerhide.Tick += new EventHandler(dispatcherTimerhide_Tick);
            timer.Interval = new TimeSpan(0, 0, 1);
            timerhide.Interval = new TimeSpan(0, 0, 1);
        }
        private void dispatcherTimer_Tick(object sender, EventArgs e)
        {
            checkcount = checkcount - 1;
            // The test is for exactly zero, so the event fires once, on the tick that reaches it.
            if (checkcount == 0)
            {
                if (visiableplaycontrol != null)
                    visiableplaycontrol(this, null);
                timer.Stop();
            }
        }
        private void dispatcherTimerhide_Tick(object sender, EventArgs e)
        {
            checkhide = checkhide - 1;
            if (checkhide == 0)
            {
                // Resetting to 3 makes a later run of timer raise visiableplaycontrol after three
                // ticks instead of the initial four.
                checkcount = 3;
                timer.Stop();
                if (hideplaycontrol != null)
                    hideplaycontrol(this, null);
                timerhide.Stop();
            }
        }
        /// <summary>
        /// Picks the sender's uniform margin from count, then advances count, so each show or hide
        /// moves the watermark to the next position.
        /// </summary>
        private void watermark_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            FrameworkElement frameworkElement = (FrameworkElement)sender;
            Random random = new Random();
            Thickness aa = frameworkElement.Margin;
            var height = watermarkname.Height;
            var width = watermarkname.Width;
            // Example: the first change sets Thickness(10) and count becomes 2; the second sets
            // Thickness(50) and count becomes 3.
            if (count == 1)
            {
                aa = new Thickness(10);
                frameworkElement.Margin = aa;
            }
            else if (count == 2)
            {
                aa = new Thickness(50);
                frameworkElement.Margin = aa;
            }
            else if (count == 3)
            {
                aa = new Thickness(100);
                frameworkElement.Margin = aa;
            }
            else if (count == 4)
            {
                aa = new Thickness(150);
                frameworkElement.Margin = aa;
            }
            else if (count == 5)
            {
                aa = new Thickness(200);
                frameworkElement.Margin = aa;
            }
            else if (count == 6)
            {
                aa = new Thickness(10);
                frameworkElement.Margin = aa;
            }
            else if (count == 7)
            {
                aa = new Thickness(60);
                frameworkElement.Margin = aa;
            }
            else if (count == 8)
            {
                aa = new Thickness(125);
                frameworkElement.Margin = aa;
            }
            else if (count == 9)
            {
                aa = new Thickness(250);
                frameworkElement.Margin = aa;
            }
            else if (count == 10)
            {
                aa = new Thickness(5);
                frameworkElement.Margin = aa;
            }
            else if (count == 11)
            {
                aa = new Thickness(185);
                frameworkElement.Margin = aa;
            }
            else if (count == 12)
            {
                aa = new Thickness(195);
                frameworkElement.Margin = aa;
            }
            else if (count == 13)
            {
                aa = new Thickness(210);
                frameworkElement.Margin = aa;
            }
            else if (count == 14)
            {
                aa = new Thickness(75);
                frameworkElement.Margin = aa;
            }
            else if (count == 15)
            {
                aa = new Thickness(55);
                frameworkElement.Margin = aa;
            }
            else if (count == 16)
            {
                aa = new Thickness(95);
                frameworkElement.Margin = aa;
            }
            else if (count == 17)
            {
                aa = new Thickness(250);
                frameworkElement.Margin = aa;
            }
            else if (count == 18)
            {
                aa = new Thickness(150);
                frameworkElement.Margin = aa;
            }
            else if (count == 19)
            {
                aa = new Thickness(60);
                frameworkElement.Margin = aa;
            }
            else if (count == 20)
            {
                aa = new Thickness(69);
                frameworkElement.Margin = aa;
            }
            else if (count == 21)
            {
                aa = new Thickness(211);
                frameworkElement.Margin = aa;
            }
            else if (count == 22)
            {
                aa = new Thickness(145);
                frameworkElement.Margin = aa;
            }
            else if (count == 23)
            {
                aa = new Thickness(165);
                frameworkElement.Margin = aa;
            }
            // Both counters advance even when no branch matched, so count keeps climbing past 23.
            margin = margin + 20;
            count = count + 1;
        }
        public void Change_size_and_location(Size size,Point location)
        {
            this.watermark_area.Height = size.Height;
            this.watermark_area.Width = size.Width;
            // Location gives the left and top offsets, while the right and bottom margins stay
            // fixed at 20.
            this.watermark_area.Margin = new Thickness(location.X, location.Y, 20, 20);
        }
        private void Window_Deactivated(object sender, EventArgs e)
        {
            // Each deactivation subscribes TopmostTimer_Tick again to the same timer, so after
            // several deactivations the handler runs that many times per tick.
            topmostTimer.Tick += TopmostTimer_Tick;
            topmostTimer.Interval = TimeSpan.FromMilliseconds(200);
            topmostTimer.Start();
        }

        /// <summary>
        /// A DispatcherTimer already ticks on the dispatcher thread, so the Invoke call here runs
        /// synchronously.
        /// </summary>
        private void TopmostTimer_Tick(object sender, EventArgs e)
        {
            this.Dispatcher.Invoke(delegate
            {
                // Polling stops only once the window is active again; until then each tick forces
                // it back to topmost.
                if (this.IsActive)
                {
                    topmostTimer.Stop();
                }
                else
                {
                    Topmost = true;
                }
            });
        }
        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Clearing Topmost on a click lets other windows come in front of this one until the
            // next deactivation restarts the topmost polling.
            this.Topmost = false;
        }
        private void Window_PreviewMouseMove(object sender, MouseEventArgs e)
        {
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
        }
        private void Window_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // The preview event fires before MouseDown, so Topmost is cleared even if a child
            // element handles the click.
            this.Topmost = false;
        }

        private void watermark_area_PreviewMouseMove(object sender, MouseEventArgs e)
        {
        }
    }
}
