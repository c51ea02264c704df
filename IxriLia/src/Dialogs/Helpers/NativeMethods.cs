using System;
using System.Runtime.InteropServices;

namespace IxriLia.Dialogs.Helpers
{
    /// <summary>
    /// Вызовы Win32 API. Outside Windows (Mono on Linux) there is no user32, and the messages are
    /// only cosmetic, so they are skipped there.
    /// </summary>
    internal static class NativeMethods
    {
        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        private static extern IntPtr SendMessageWin32(IntPtr hWnd, int Msg, int wParam, IntPtr lParam);

        public static IntPtr SendMessage(IntPtr hWnd, int Msg, int wParam, IntPtr lParam)
        {
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
                return IntPtr.Zero;

            return SendMessageWin32(hWnd, Msg, wParam, lParam);
        }
    }
}
