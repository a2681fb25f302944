using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Text;
using Microsoft.Win32;

public delegate bool WindowEnumCallback(IntPtr hWnd, int lParam);

/// <summary>
/// The Win32 calls that MainForm and WindowEventHub make, and the registry and process helpers.
/// </summary>
internal static class NativeMethods {
    [StructLayout(LayoutKind.Sequential)]
    public struct PlacementInfo {
        public int Left, Top, Right, Bottom;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct WindowInfo {
        public uint cbSize;
        public PlacementInfo rcWindow, rcClient;
        public uint dwStyle, dwExStyle, dwWindowStatus, cxWindowBorders, cyWindowBorders;
        public ushort atomWindowType, wCreatorVersion;
    }

    public enum ShowWindowCommand {
        ShowMaximized = 3,
        Minimize = 6,
        Restore = 9
    }

    [Flags]
    public enum SetWindowPosFlags : uint {
        FrameChanged = 0x20
    }

    /// <summary>SetWindowPos puts the window on top.</summary>
    public static readonly IntPtr HWND_TOP = IntPtr.Zero;

    /// <summary>The program's key under the current user, read-only; null when absent.</summary>
    public static RegistryKey OpenKey(string path) {
        return Registry.CurrentUser.OpenSubKey(path);
    }

    /// <summary>The same key opened, or created, for writing.</summary>
    public static RegistryKey CreateKey(string path) {
        return Registry.CurrentUser.CreateSubKey(path);
    }

    public static string GetValue(RegistryKey key, string name) {
        return key.GetValue(name) as string;
    }

    /// <summary>Writes a string value; nothing is written without a key.</summary>
    public static void SetValue(RegistryKey key, string name, string value) {
        if (key != null) {
            key.SetValue(name, value);
        }
    }

    /// <summary>Name of the process that owns the window; empty when it is not known.</summary>
    public static string GetProcessName(IntPtr hWnd) {
        uint processId;
        GetWindowThreadProcessId(hWnd, out processId);
        try {
            return Process.GetProcessById((int)processId).ProcessName;
        } catch (ArgumentException) {
            return string.Empty;
        }
    }

    /// <summary>Starts the program at that path.</summary>
    public static void StartProgram(string path) {
        Process.Start(path);
    }

    [DllImport("user32.dll")]
    public static extern bool EnumWindows(WindowEnumCallback proc, int lParam);

    [DllImport("user32.dll")]
    public static extern bool GetWindowInfo(IntPtr hWnd, ref WindowInfo info);

    [DllImport("user32.dll")]
    public static extern bool IsIconic(IntPtr hWnd);

    [DllImport("user32.dll")]
    public static extern bool GetWindowRect(IntPtr hWnd, out PlacementInfo rect);

    [DllImport("user32.dll")]
    public static extern bool SetWindowPos(IntPtr hWnd, IntPtr insertAfter, int x, int y, int width, int height, SetWindowPosFlags flags);

    [DllImport("user32.dll")]
    public static extern bool SetForegroundWindow(IntPtr hWnd);

    [DllImport("user32.dll")]
    public static extern bool ShowWindow(IntPtr hWnd, ShowWindowCommand command);

    [DllImport("user32.dll")]
    public static extern bool PostMessage(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam);

    [DllImport("user32.dll")]
    public static extern bool IsWindowVisible(IntPtr hWnd);

    [DllImport("user32.dll")]
    public static extern bool IsWindowEnabled(IntPtr hWnd);

    [DllImport("user32.dll", CharSet = CharSet.Ansi)]
    public static extern int GetWindowText(IntPtr hWnd, StringBuilder text, int maxCount);

    [DllImport("user32.dll")]
    public static extern uint GetWindowThreadProcessId(IntPtr hWnd, out uint processId);
}
