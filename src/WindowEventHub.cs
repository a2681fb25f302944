using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

/// <summary>
/// Turns the EnumWindows callbacks into WindowEventHandler calls, one per visible window that
/// has a title.
/// </summary>
public class WindowEventHub {
    public delegate void WindowEventHandler(string title, IntPtr handle, Screen screen, bool isActive, string processName);

    /// <summary>
    /// Kept here so the delegate lives while native code calls it.
    /// </summary>
    public static WindowEnumCallback WindowProc;

    private WindowEventHandler handlers;

    public void AddHandler(WindowEventHandler handler) {
        handlers += handler;
    }

    public bool OnWindowEnumerated(IntPtr hWnd, int lParam) {
        if (NativeMethods.IsWindowVisible(hWnd)) {
            StringBuilder title = new StringBuilder(512);
            if (NativeMethods.GetWindowText(hWnd, title, title.Capacity) > 0 && handlers != null) {
                NativeMethods.PlacementInfo rect;
                NativeMethods.GetWindowRect(hWnd, out rect);
                Screen screen = Screen.FromRectangle(Rectangle.FromLTRB(rect.Left, rect.Top, rect.Right, rect.Bottom));
                handlers(title.ToString(), hWnd, screen, NativeMethods.IsWindowEnabled(hWnd), NativeMethods.GetProcessName(hWnd));
            }
        }
        return true;
    }
}
