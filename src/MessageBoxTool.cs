/*
 * Exposes the Windows User32 MessageBox function to managed code through P/Invoke.
 */
using System.Runtime.InteropServices;

public class MessageBoxTool
{
    /// <summary>
    /// SetLastError lets callers read the Win32 error code after a failed call.
    /// </summary>
    [DllImport("User32.dll", CharSet = CharSet.Auto, SetLastError = true, ThrowOnUnmappableChar = true)]
    public static extern int MessageBox(System.IntPtr handle, string message, string title, int type);
}
