using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using Window_Organiser.Properties;
using Xunit;

public class TrayTests {
    [Fact]
    public void TrayIcon_DoubleClickTogglesPressRebuildsMenuHoverCounts() {
        using (Desk desk = new Desk()) {
            IntPtr a = desk.Term("Tray xterm");
            desk.Start();
            desk.Raise("notifyIcon1_DoubleClick");
            Assert.False(desk.Form.Visible);
            desk.Raise("notifyIcon1_DoubleClick");
            Assert.True(desk.Form.Visible);

            desk.Box(a).Checked = true;
            MouseEventArgs mouse = new MouseEventArgs(MouseButtons.Right, 1, 0, 0, 0);
            desk.Call("notifyIcon1_MouseDown", desk.Form, mouse);
            Assert.Equal(2, desk.TrayItem("Move to screen").MenuItems.Count);
            desk.Call("notifyIcon1_MouseMove", desk.Form, mouse);
            Assert.EndsWith("18697300821" + "1869730090" + "window checked", desk.Get<NotifyIcon>("notifyIcon1").Text);

            desk.TrayItem("Maximise").MenuItems[1].PerformClick();
            Assert.Equal(Screen.AllScreens[0].Bounds.Size, new Size(Desk.Rect(a).Right, Desk.Rect(a).Bottom));
            Assert.All(desk.Get<GroupBox>("groupBox7").Controls.Cast<CheckBox>(), box => Assert.False(box.Checked));
            desk.Raise("notifyIcon1_DoubleClick");
            desk.TrayItem("Settings").PerformClick();
            Assert.True(desk.Form.Visible);
            Assert.Same(desk.Get<TabPage>("settingsTab"), desk.Get<TabControl>("tabControl1").SelectedTab);
        }
    }

    [Fact]
    public void QuickMenu_TicksFlowBackToTheMainListAndItStaysInTheWorkingArea() {
        using (Desk desk = new Desk()) {
            IntPtr a = desk.Term("Quick xterm"), b = desk.Term("Other xterm");
            desk.Start();
            desk.TrayItem("Quick menu").PerformClick();
            QuickMenuForm quick = Application.OpenForms.OfType<QuickMenuForm>().Single();
            Assert.True(Screen.FromControl(quick).WorkingArea.Contains(quick.Bounds));
            Desk.Click(quick.Controls.OfType<WindowCheckBox>().Single(box => box.Handle == a));
            Assert.True(desk.Box(a).Checked);
            Assert.False(desk.Box(b).Checked);
            Desk.Click(quick.Controls.OfType<CheckBox>().First(box => !(box is WindowCheckBox)));
            Assert.True(desk.Get<CheckBox>("checkAll").Checked);
            Assert.True(desk.Box(b).Checked);
            typeof(Form).GetMethod("OnDeactivate", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(quick, new object[] { EventArgs.Empty });
            Assert.True(quick.IsDisposed);
        }
    }

    [Fact]
    public void Keys_DigitsToggleWindowsAndScreensMoveAndFunctionKeysPickTabs() {
        using (Desk desk = new Desk()) {
            IntPtr a = desk.Term("Key xterm");
            NativeMethods.SetWindowPos(a, NativeMethods.HWND_TOP, 150, 120, 1100, 900, NativeMethods.SetWindowPosFlags.FrameChanged);
            desk.Start();
            WindowCheckBox first = desk.Boxes.Single(box => box.Order == 1);
            desk.Key(Keys.D1);
            Assert.True(first.Checked);
            CheckBox[] screens = desk.Get<GroupBox>("groupBox7").Controls.Cast<CheckBox>().ToArray();
            desk.Key(Keys.Shift | Keys.D2);
            Assert.True(screens[1].Checked);
            desk.Key(Keys.Shift | Keys.D1);
            Assert.True(screens[0].Checked);
            Assert.False(screens[1].Checked);
            Assert.Equal(a, first.Handle);
            desk.Key(Keys.Control | Keys.D2);
            Assert.Equal(Screen.AllScreens[1].WorkingArea.Width, Desk.Rect(a).Right - Desk.Rect(a).Left);
            desk.Key(Keys.F4);
            Assert.All(desk.Boxes, box => Assert.True(box.Checked));

            TabControl tabs = desk.Get<TabControl>("tabControl1");
            desk.Key(Keys.F8);
            Assert.Same(desk.Get<TabPage>("displayTab"), tabs.SelectedTab);
            desk.Key(Keys.F10);
            Assert.Same(desk.Get<TabPage>("AboutTab"), tabs.SelectedTab);
            desk.Key(Keys.F10);
            Assert.Equal(0, tabs.SelectedIndex);
            desk.Key(Keys.Shift | Keys.F10);
            Assert.Same(desk.Get<TabPage>("AboutTab"), tabs.SelectedTab);

            desk.Key(Keys.F2);
            Assert.False(desk.Form.Visible);
            desk.Key(Keys.F3);
            Assert.True(desk.Form.IsDisposed);
        }
    }

    [Fact]
    public void RunTool_StartsTheToolInTheFolderThatTheRegistryNames() {
        string folder = Path.Combine(Path.GetTempPath(), "organiser-tool") + "/";
        Directory.CreateDirectory(folder);
        string tool = folder + "1869729901tool", ran = tool + ".ran";
        File.WriteAllText(tool, "#!/bin/sh\ntouch \"$0.ran\"\n");
        Process.Start("chmod", "+x " + tool).WaitForExit();
        File.Delete(ran);
        Registry.CurrentUser.CreateSubKey(Desk.RegistryPath).SetValue("1869729893", folder);
        using (Desk desk = new Desk()) {
            desk.Start();
            desk.Key(Keys.F1);
            Desk.Until(() => File.Exists(ran));
        }
    }

    [Fact]
    public void AboutAndDisplayTabs_ShowTheVersionAndThePosition() {
        using (Desk desk = new Desk()) {
            desk.Start();
            Assert.Equal("By1869730090" + Application.CompanyName, desk.Get<Label>("version").Text);
            Assert.Equal(Application.ProductName + "1869730082" + Application.ProductVersion + "1869730113", desk.Get<Label>("productLbl").Text);
            Assert.Equal("1869733100", desk.Get<LinkLabel>("webpage").Text);
            desk.Form.Location = new Point(40, 50);
            Assert.Equal("186973318040", desk.Get<Label>("leftLbl").Text);
            Assert.Equal("186973317550", desk.Get<Label>("topLbl").Text);
        }
    }

    [Fact]
    public void Closing_HidesToTheTrayAndSavesTheLocationInsideTheWorkingArea() {
        using (Desk desk = new Desk()) {
            Settings.Default.LocationX = 30;
            Settings.Default.LocationY = 40;
            desk.Start();
            Assert.Equal(new Point(30, 40), desk.Form.Location);
            Rectangle area = Screen.FromControl(desk.Form).WorkingArea;
            desk.Form.Location = new Point(-50, 5000);
            desk.Form.Close();
            Assert.False(desk.Form.Visible);
            Assert.False(desk.Form.IsDisposed);
            Settings.Default.Reload();
            Assert.Equal(0, Settings.Default.LocationX);
            Assert.Equal(area.Bottom - desk.Form.Height, Settings.Default.LocationY);
            bool trayIconGone = false;
            desk.Get<NotifyIcon>("notifyIcon1").Disposed += delegate { trayIconGone = true; };
            desk.Raise("exitBtn_Click");
            Assert.True(desk.Form.IsDisposed);
            Assert.True(trayIconGone);
        }
    }
}
