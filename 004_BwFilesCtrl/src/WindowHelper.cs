/*
 * Thin P/Invoke bindings to user32. They check a window handle, read its screen rectangle and move
 * it without resizing or activating it, plus the flag values those calls take.
 */
using System;
using System.Runtime.InteropServices;

namespace BwFilesCtrl
{
    /// <summary>The user32 window calls the preview tooltip uses to keep itself on screen (Windows only).</summary>
    public static class WindowHelper
    {
        [StructLayout(LayoutKind.Sequential)]
        public struct RECT
        {
            public int left;
            public int top;
            public int right;
            public int bottom;
        }

        public enum FlagsHwnd
        {
            /// <summary>
            /// Passed as hWndInsertAfter to SetWindowPos to place the window above all windows that
            /// are not topmost.
            /// </summary>
            HWND_TOPMOST = -1
        }

        [Flags]
        public enum FlagsSetWindowPos : uint
        {
            /// <summary>
            /// Combined, these flags keep the current size and stop the moved window from taking
            /// focus.
            /// </summary>
            SWP_NOSIZE = 0x0001,
            SWP_NOACTIVATE = 0x0010
        }

        [DllImport("user32.dll")]
        static extern bool IsWindow(IntPtr hWnd);

        [DllImport("user32.dll")]
        public static extern bool GetWindowRect(IntPtr hWnd, ref RECT lpRect);

        [DllImport("user32.dll")]
        public static extern bool SetWindowPos(IntPtr hWnd, int hWndInsertAfter, int X, int Y, int cx, int cy, uint uFlags);

        /// <summary>
        /// Public wrapper over the private IsWindow import; it is true only while the handle names
        /// an existing window.
        /// </summary>
        public static bool isWindow(IntPtr hWnd)
        {
            return IsWindow(hWnd);
        }
    }
}
