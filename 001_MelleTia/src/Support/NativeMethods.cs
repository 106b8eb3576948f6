/*
 * Declares Win32 calls from user32 and CfgMgr32. They read the primary screen size and move a
 * window to the top of the Z-order. They read and write window style words, and locate a device
 * node and re-enumerate it.
 */
using System;
using System.Runtime.InteropServices;

namespace Support
{
    internal class NativeMethods
    {
        public const int NoFlags = 0;
        public const int DefaultFlags = 0;
        public const int ZeroValue = 0;

        #region Find Screen Resolution
        [DllImport("user32.dll")]
        public static extern int GetSystemMetrics(int nIndex);
        [DllImport("user32.dll")]
        public static extern void SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter,
           int X, int Y, int cx, int cy, uint uFlags);

        private const int SM_CXSCREEN = 0;
        private const int SM_CYSCREEN = 1;
        static IntPtr HWND_TOP = IntPtr.Zero;
        const int SWP_SHOWWINDOW = 64; // 0x0040;

        /// <summary>
        /// GetSystemMetrics with index 0 returns the primary screen width in pixels. Index 1 gives
        /// the height.
        /// </summary>
        public static int ScreenWidth { get { return GetSystemMetrics(SM_CXSCREEN); } }
        public static int ScreenHeight { get { return GetSystemMetrics(SM_CYSCREEN); } }

        public static void SetWindowTopMost(IntPtr hwnd)
        {
            // Moves the window to the top of the Z-order at 0,0 and sizes it to the full primary
            // screen. HWND_TOP is zero. SWP_SHOWWINDOW also shows the window.
            SetWindowPos(hwnd, HWND_TOP, 0, 0, ScreenWidth, ScreenHeight, SWP_SHOWWINDOW);
        }
        #endregion

        #region Window Styles
        /// <summary>
        /// Win32 GWL_STYLE and GWL_EXSTYLE indexes for GetWindowLong and SetWindowLong.
        /// </summary>
        internal static readonly int NormalStyleIndex = -16;
        internal static readonly int ExtendedStyleIndex = -20;

        [DllImport("user32", EntryPoint = "GetWindowLong")]
        internal static extern int GetWindowLong(IntPtr hWnd, int nIndex);

        [DllImport("user32", EntryPoint = "SetWindowLong")]
        internal static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);
        #endregion

        #region Device Management

        [DllImport("CfgMgr32.dll", SetLastError = true)]
        public static extern int CM_Locate_DevNodeA(ref int pdnDevInst, string pDeviceID, int ulFlags);
        [DllImport("CfgMgr32.dll", SetLastError = true)]
        public static extern int CM_Reenumerate_DevNode(int dnDevInst, int ulFlags);

        #endregion
    }
}
