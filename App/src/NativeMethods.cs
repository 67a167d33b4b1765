/*
 * Win32 P/Invoke declarations for registering and unregistering global hotkeys and for adding and
 * deleting global atoms.
 */
using System;
using System.Runtime.InteropServices;

public sealed class NativeMethods
{
	/// <summary>
	/// SetLastError lets a caller read Marshal.GetLastWin32Error after a false return.
	/// </summary>
	[DllImport("user32.dll", EntryPoint = "RegisterHotKey", SetLastError = true)]
	public static extern bool RegisterHotKey(IntPtr hWnd, int id, int modifiers, int virtualKey);

	[DllImport("user32.dll", EntryPoint = "UnregisterHotKey", SetLastError = true)]
	public static extern bool UnregisterHotKey(IntPtr hWnd, int id);

	[DllImport("kernel32", EntryPoint = "GlobalAddAtom", SetLastError = true)]
	public static extern short GlobalAddAtom(string atomName);

	[DllImport("kernel32", EntryPoint = "GlobalDeleteAtom", SetLastError = true)]
	public static extern short GlobalDeleteAtom(short atom);

	/// <summary>
	/// Bit flags that are combined with OR for the modifiers argument; for example, Ctrl | Shift is
	/// 2 | 4 = 6.
	/// </summary>
	[Flags]
	public enum KeyModifiers
	{
		None = 0,
		Alt = 1,
		Ctrl = 2,
		Shift = 4,
		WindowsKey = 8
	}
}
