/*
 * Keeps a topmost text window over a WebView2 control and moves it to a random spot inside the
 * control's screen bounds. Show works out a first position and starts two WinForms timers. Every
 * 500 ms UpdatePosition picks a new spot, and every 600 ms ShowOverlay hides the window and shows
 * it again at the latest spot with the current Text. Both timers share overlayPosition, which
 * starts at (-1,-1) to mean no spot has been found yet. Dismiss hides the window and stops both
 * timers.
 */
using System;
using System.ComponentModel;
using System.Reflection.Emit;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Media.Animation;
namespace Support
{
    internal class OverlayPositioner
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string text;

        private Window ownerWindow;
        private Microsoft.Web.WebView2.Wpf.WebView2 webView;
        private System.Windows.Forms.Timer showTimer;
        private System.Windows.Forms.Timer moveTimer;
        private System.Random random;
        private System.Windows.Point overlayPosition;
        private System.ComponentModel.BackgroundWorker backgroundWorker;
        private MelleTia.frmVideoOverlay overlay;
        private const int ShowNoActivate = 4;
        private const int HwndTopmost = -1;
        private const uint SwpNoActivate = 0x0010;

        [DllImport("user32.dll", EntryPoint = "SetWindowPos")]
        private static extern bool SetWindowPos(int hWnd,
            int hWndInsertAfter, int x, int y,
            int width, int height, uint flags);

        [DllImport("user32.dll", EntryPoint = "ShowWindow")]
        private static extern bool ShowWindow(IntPtr hWnd,
            int command);

        /// <summary>
        /// The overlay window is created once here and reused by every Show and Dismiss.
        /// ShowActivated false keeps showing it from taking focus away from the owner window.
        /// </summary>
        public OverlayPositioner(Window ownerWindow, System.Windows.UIElement webView)
        {
            random = new Random();
            this.ownerWindow = ownerWindow;
            this.webView = webView as Microsoft.Web.WebView2.Wpf.WebView2;
            showTimer = new System.Windows.Forms.Timer();
            showTimer.Interval = 600;
            showTimer.Tick += ShowTimer_Tick;
            moveTimer = new System.Windows.Forms.Timer();
            moveTimer.Interval = 500;
            moveTimer.Tick += MoveTimer_Tick;
            overlay = new MelleTia.frmVideoOverlay();
            overlay.Topmost = true;
            overlay.ShowInTaskbar = false;
            overlay.ShowActivated = false;
            overlayPosition = new System.Windows.Point(-1, -1);
        }

        public string Text
        {
            get => text;
            set => text = value;
        }

        private void MoveTimer_Tick(object sender, EventArgs e)
        {
            UpdatePosition();
        }

        private void ShowTimer_Tick(object sender, EventArgs e)
        {
            ShowOverlay();
        }

        public void Show()
        {
            // With empty or whitespace Text, no timer starts and the overlay never appears.
            if (string.IsNullOrWhiteSpace(this.Text) == false)
            {
                UpdatePosition();
                moveTimer.Start();
                showTimer.Start();
            }
        }

        public void Dismiss()
        {
            overlay.Hide();
            moveTimer.Stop();
            showTimer.Stop();
        }

        private static void BringToTop(Window window)
        {
            var interopHelper = new System.Windows.Interop.WindowInteropHelper(window);
            IntPtr handle = interopHelper.Handle;
            // The value 4 is the Win32 show-without-activating command, -1 is the topmost band,
            // and 0x0010 tells SetWindowPos not to activate the window. No size or move flag is
            // set, so the window's current Left, Top, Width and Height are applied, cast to whole
            // numbers.
            bool shown = ShowWindow(handle, 4);
            SetWindowPos(handle.ToInt32(), -1, (int)window.Left,
                (int)window.Top, (int)window.Width, (int)window.Height, 0x0010U);
        }

        private void ShowOverlay()
        {
            // Hiding first means each tick shows the window again at the newest position and
            // places it on top once more.
            overlay.Hide();
            // (-1,-1) means UpdatePosition has not yet found room for the overlay, so a fixed spot
            // at (150,150) is used instead.
            if (overlayPosition.X == -1 && overlayPosition.Y == -1)
                overlayPosition = new Point(150, 150);

            // overlayPosition is a screen position; BringToTop moves the window to Left and Top.
            overlay.Left = overlayPosition.X;
            overlay.Top = overlayPosition.Y;

            overlay.OverlayText.Text = Text;

            // Shown without activation, so the window has a handle for BringToTop to place.
            overlay.Show();
            BringToTop(overlay);
        }

        private void UpdatePosition()
        {
            // Any exception, such as PointToScreen on a control that is not yet shown, leaves the
            // previous position in place.
            try
            {
                // Translating the origin to itself yields (0,0), and PointToScreen then gives the
                // screen position of the control's top-left corner, so the bounds below lie over
                // the control on screen.
                System.Windows.Point origin = webView.TranslatePoint(new System.Windows.Point(0.0, 0.0), webView);
                System.Windows.Point localOrigin = webView.PointToScreen(origin);
                double minX = localOrigin.X + 10.0;
                double minY = localOrigin.Y + 10.0;
                // The control is sized by its layout, so its actual size is used (Width and Height
                // stay unset).
                double maxX = localOrigin.X + webView.ActualWidth - (10.0 + overlay.Width);
                double maxY = localOrigin.Y + webView.ActualHeight - (10.0 + overlay.Height);
                // If the control is too small to hold the overlay plus a 10-unit margin on each
                // side, the previous position is kept. Example: a control at screen (100,200) with
                // ActualWidth 800 and an overlay Width of 300 gives minX 110 and maxX 590.
                if (!(minX < maxX && minY < maxY))
                    return;
                // Random.Next excludes its upper bound, so in the example above x falls in
                // 110..589.
                int x = random.Next((int)minX, (int)maxX);
                int y = random.Next((int)minY, (int)maxY);
                overlayPosition = new System.Windows.Point(x, y);
            }
            catch
            {
            }
        }
    }
}
