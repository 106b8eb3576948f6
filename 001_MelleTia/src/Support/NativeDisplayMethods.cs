/*
 * Binds three Win32 display functions through P/Invoke: GetDC obtains a device context,
 * GetDeviceCaps reads a capability from it by index, and ReleaseDC returns it, so each GetDC call
 * must be paired with a ReleaseDC call.
 */
using System;

namespace Support
{
    internal static class NativeDisplayMethods
    {
        /// <summary>
        /// GetDeviceCaps index for the display's physical width in millimetres; VerticalSize is the
        /// matching index for its height.
        /// </summary>
        private const int HorizontalSize = 4;

        private const int VerticalSize = 6;

        [System.Runtime.InteropServices.DllImportAttribute("gdi32.dll", EntryPoint = "GetDeviceCaps")]
        private static extern int GetDeviceCaps(System.IntPtr deviceContext, int index);

        [System.Runtime.InteropServices.DllImportAttribute("user32.dll", EntryPoint = "GetDC")]
        private static extern System.IntPtr GetDC(System.IntPtr windowHandle);

        [System.Runtime.InteropServices.DllImportAttribute("user32.dll", EntryPoint = "ReleaseDC")]
        private static extern int ReleaseDC(System.IntPtr windowHandle, System.IntPtr deviceContext);
    }
}
