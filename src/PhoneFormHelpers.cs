/*
 * Declares the user32 functions ReleaseCapture and SendMessage for P/Invoke by the rest of the
 * application.
 */
using System;

internal static class PhoneFormHelpers {
    [System.Runtime.InteropServices.DllImport("user32.dll")]
    public static extern bool ReleaseCapture();
    [System.Runtime.InteropServices.DllImport("user32.dll")]
    public static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);
}
