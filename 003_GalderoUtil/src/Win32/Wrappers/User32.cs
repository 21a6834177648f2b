// Component ".Util\Win32\Wrappers\User32.cs"
using System;
using System.Runtime.InteropServices;

namespace Galdero.Util.Win32.Wrappers
{
    public class User32
    {
        // Use this function to determine whether a key is up or down at the time
        // the function is called, and whether the key was pressed after a previous call to GetAsyncKeyState.
        [DllImport("user32.dll")]
        public static extern short GetAsyncKeyState(int vKey );

        /// <summary>
        /// Posts WM_QUIT to the calling thread's queue, so only that thread's message loop ends.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern void PostQuitMessage(int nExitCode );

        [DllImport("user32.dll", EntryPoint = "PostMessage")]
        private static extern bool PostMessageNative(IntPtr hWnd, uint Msg, int wParam, int lParam);

        /// <summary>
        /// Takes a long so 64-bit handle values fit. new IntPtr(long) throws OverflowException in a
        /// 32-bit process when hWnd is outside the int range.
        /// </summary>
        public static bool PostMessage(long hWnd, uint Msg, int wParam, int lParam)
        {
            return PostMessageNative(new IntPtr(hWnd), Msg, wParam, lParam);
        }

        [DllImport("user32.dll")]
        public static extern void mouse_event(int dwFlags, int dx, int dy, int dwData, long dwExtraInfo);
    }
}
