/*
 * Declares the User32 GetCursorPos call, which fills a CursorPoint with screen coordinates.
 * ReadCursorPos forwards to it and discards the bool result.
 */
using System.Runtime.InteropServices;

public sealed class CursorApi
{
    [DllImport("User32", EntryPoint = "GetCursorPos")]
    public static extern bool GetCursorPos(out CursorApi.CursorPoint point);

    public void ReadCursorPos(out CursorPoint point)
    {
        GetCursorPos(out point);
    }

    /// <summary>
    /// Two sequential ints, matching the Win32 POINT layout that the call fills.
    /// </summary>
    public struct CursorPoint
    {
        public int X;

        public int Y;

        public CursorPoint(int x, int y)
        {
            X = x;
            Y = y;
        }
    }
}
