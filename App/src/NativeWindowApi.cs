/*
 * Declares the user32 ClientToScreen and MoveWindow calls. WindowPoint mirrors the Win32 POINT
 * layout and can be built from a WPF Point.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;

internal static class NativeWindowApi
{
    [DllImport("user32.dll", EntryPoint = "ClientToScreen")]
    internal static extern bool ClientToScreen(nint hwnd, ref WindowPoint point);

    [DllImport("user32.dll", EntryPoint = "MoveWindow")]
    internal static extern bool MoveWindow(nint hWnd, int X, int Y,
      int nWidth, int nHeight, bool bRepaint);

    public struct WindowPoint
    {
        public int X;

        public int Y;

        public WindowPoint(int x, int y)
        {
            X = x;
            Y = y;
        }

        public WindowPoint(Point point)
        {
            // Convert.ToInt32 rounds ties to even, so 2.5 gives 2 and 3.5 gives 4, and it throws
            // if the value is out of int range.
            X = Convert.ToInt32(point.X);
            Y = Convert.ToInt32(point.Y);
        }
    }
}
