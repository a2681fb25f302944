using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Window_Organiser.Properties;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A test's desktop: the xterm windows it opens and MainForm built as Program builds it. Every
/// option starts off, and the xterms and the form go at the end.
/// </summary>
internal sealed class Desk : IDisposable {
    public static readonly string RegistryPath = "1869729885" + Application.CompanyName + "1869729901" + Application.ProductName + "1869729901";
    public readonly List<Process> Terms = new List<Process>();
    public MainForm Form;

    public Desk() {
        Settings s = Settings.Default;
        s.MiniAfter = s.BringToFront = s.ColourByApp = s.RestIfMini = s.ListIfMini = false;
        s.IncludeSelf = s.MaximiseOnIf1Win = s.ShowDisplay = s.StartMini = false;
        s.LocationX = s.LocationY = 10;
    }

    public IntPtr Term(string title, int x = 100, int y = 100) {
        ProcessStartInfo info = new ProcessStartInfo("xterm", "-T \"" + title + "\" -geometry 60x10+" + x + "+" + y);
        info.UseShellExecute = false;
        Terms.Add(Process.Start(info));
        IntPtr handle = IntPtr.Zero;
        Until(() => (handle = Find(title)) != IntPtr.Zero);
        return handle;
    }

    public MainForm Start() {
        Form = new MainForm(new string[0]);
        Form.Show();
        return Form;
    }

    /// <summary>The first listed window with this title, through the program's own hub.</summary>
    public static IntPtr Find(string title) {
        IntPtr found = IntPtr.Zero;
        WindowEventHub hub = new WindowEventHub();
        hub.AddHandler((text, handle, screen, isActive, processName) => {
            if (text == title && found == IntPtr.Zero) {
                found = handle;
            }
        });
        WindowEventHub.WindowProc = hub.OnWindowEnumerated;
        NativeMethods.EnumWindows(WindowEventHub.WindowProc, 0);
        return found;
    }

    public static void Until(Func<bool> condition) {
        for (int i = 0; i < 100 && !condition(); i++) {
            Thread.Sleep(50);
        }
        Assert.True(condition());
    }

    public T Get<T>(string field) {
        return (T)typeof(MainForm).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Form);
    }

    public object Call(string method, params object[] args) {
        return typeof(MainForm).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Form, args);
    }

    /// <summary>Raises a form handler as its control does.</summary>
    public void Raise(string handler) {
        Call(handler, Form, EventArgs.Empty);
    }

    /// <summary>The 500 ms refresh of the window list.</summary>
    public void Tick() {
        Raise("timer1_Tick");
    }

    public void Key(Keys keys) {
        Call("MainForm_KeyDown", Form, new KeyEventArgs(keys));
    }

    /// <summary>A user's click on a box: it toggles, then its Click handlers run.</summary>
    public static void Click(CheckBox box) {
        typeof(CheckBox).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(box, new object[] { EventArgs.Empty });
    }

    public List<WindowCheckBox> Boxes {
        get { return Get<GroupBox>("groupBox1").Controls.Cast<WindowCheckBox>().ToList(); }
    }

    public WindowCheckBox Box(IntPtr handle) {
        return Boxes.Single(b => b.Handle == handle);
    }

    public MenuItem TrayItem(string text) {
        return Get<NotifyIcon>("notifyIcon1").ContextMenu.MenuItems.Cast<MenuItem>().First(m => m.Text == text);
    }

    public static NativeMethods.PlacementInfo Rect(IntPtr handle) {
        NativeMethods.PlacementInfo rect;
        NativeMethods.GetWindowRect(handle, out rect);
        return rect;
    }

    public void Dispose() {
        foreach (Process term in Terms) {
            if (!term.HasExited) {
                term.Kill();
            }
            term.WaitForExit();
        }
        if (Form != null) {
            Form.Dispose();
        }
    }
}
