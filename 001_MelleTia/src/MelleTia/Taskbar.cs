using System;
using System.Runtime.InteropServices;

namespace Site_Wrapper.Classes
{
    /// <summary>
    /// Hides the Windows taskbar while protected content is on screen and shows it again when that
    /// ends (the Dashboard and the live-class program call it). Windows only: user32 finds the
    /// taskbar window by its class name and shows or hides it.
    /// </summary>
    public static class Taskbar
    {
        [DllImport("user32.dll")]
        private static extern IntPtr FindWindow(string className, string windowText);

        [DllImport("user32.dll")]
        private static extern int ShowWindow(IntPtr hwnd, int command);

        private const int SW_HIDE = 0;

        private const int SW_SHOW = 1;

        public static void Show()
        {
            ShowWindow(FindWindow("Shell_TrayWnd", null), SW_SHOW);
        }

        public static void Hide()
        {
            ShowWindow(FindWindow("Shell_TrayWnd", null), SW_HIDE);
        }
    }
}
