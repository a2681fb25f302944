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
        public int jw, jx, jy, jz;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct WindowInfo {
        public uint kt;
        public PlacementInfo ku, kv;
        public uint kw, kx, ky, kz, la;
        public ushort lb, lc;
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

    /// <summary>HWND_TOP: SetWindowPos puts the window on top.</summary>
    public static readonly IntPtr bh = IntPtr.Zero;

    /// <summary>The program's key under the current user, read-only; null when absent.</summary>
    public static RegistryKey bk(string path) {
        return Registry.CurrentUser.OpenSubKey(path);
    }

    /// <summary>The same key opened, or created, for writing.</summary>
    public static RegistryKey ld(string path) {
        return Registry.CurrentUser.CreateSubKey(path);
    }

    public static string bj(RegistryKey key, string name) {
        return key.GetValue(name) as string;
    }

    /// <summary>Writes a string value; nothing is written without a key.</summary>
    public static void bj(RegistryKey key, string name, string value) {
        if (key != null) {
            key.SetValue(name, value);
        }
    }

    /// <summary>Name of the process that owns the window; empty when it is not known.</summary>
    public static string bj(IntPtr hWnd) {
        uint processId;
        GetWindowThreadProcessId(hWnd, out processId);
        try {
            return Process.GetProcessById((int)processId).ProcessName;
        } catch (ArgumentException) {
            return string.Empty;
        }
    }

    /// <summary>Starts the program at that path.</summary>
    public static void bj(string path) {
        Process.Start(path);
    }

    [DllImport("user32.dll", EntryPoint = "EnumWindows")]
    public static extern bool bj(WindowEnumCallback proc, int lParam);

    [DllImport("user32.dll", EntryPoint = "GetWindowInfo")]
    public static extern bool bj(IntPtr hWnd, ref WindowInfo info);

    [DllImport("user32.dll", EntryPoint = "IsIconic")]
    public static extern bool bl(IntPtr hWnd);

    [DllImport("user32.dll", EntryPoint = "GetWindowRect")]
    public static extern bool bj(IntPtr hWnd, out PlacementInfo rect);

    [DllImport("user32.dll", EntryPoint = "SetWindowPos")]
    public static extern bool bj(IntPtr hWnd, IntPtr insertAfter, int x, int y, int width, int height, SetWindowPosFlags flags);

    [DllImport("user32.dll", EntryPoint = "SetForegroundWindow")]
    public static extern bool bk(IntPtr hWnd);

    [DllImport("user32.dll", EntryPoint = "ShowWindow")]
    public static extern bool bj(IntPtr hWnd, ShowWindowCommand command);

    [DllImport("user32.dll", EntryPoint = "PostMessage")]
    public static extern bool bj(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam);

    [DllImport("user32.dll")]
    public static extern bool IsWindowVisible(IntPtr hWnd);

    [DllImport("user32.dll")]
    public static extern bool IsWindowEnabled(IntPtr hWnd);

    [DllImport("user32.dll", CharSet = CharSet.Ansi)]
    public static extern int GetWindowText(IntPtr hWnd, StringBuilder text, int maxCount);

    [DllImport("user32.dll")]
    public static extern uint GetWindowThreadProcessId(IntPtr hWnd, out uint processId);
}
