using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Window_Organiser.Properties;
using Xunit;

public class ArrangeTests {
    private static readonly Rectangle Area = Screen.AllScreens[0].WorkingArea;

    private static Rectangle Bounds(IntPtr handle) {
        NativeMethods.PlacementInfo r = Desk.Rect(handle);
        return Rectangle.FromLTRB(r.Left, r.Top, r.Right, r.Bottom);
    }

    [Fact]
    public void CheckAll_ChecksEveryWindowAndUncheckingOneClearsOnlyIt() {
        using (Desk desk = new Desk()) {
            IntPtr a = desk.Term("A xterm"), b = desk.Term("B xterm");
            desk.Start();
            CheckBox checkAll = desk.Get<CheckBox>("checkAll");
            checkAll.Checked = true;
            Assert.All(desk.Boxes, box => Assert.True(box.Checked));
            Desk.Click(desk.Box(a));
            Assert.False(checkAll.Checked);
            Assert.False(desk.Box(a).Checked);
            Assert.True(desk.Box(b).Checked);
        }
    }

    [Fact]
    public void Screens_OneBoxAndButtonEachTheBoxesActingAsRadioButtons() {
        using (Desk desk = new Desk()) {
            desk.Start();
            GroupBox screens = desk.Get<GroupBox>("groupBox7");
            Assert.Equal(2, screens.Controls.Count);
            Assert.Equal(2, desk.Get<GroupBox>("groupBox3").Controls.Count);
            CheckBox first = (CheckBox)screens.Controls[0], second = (CheckBox)screens.Controls[1];
            Desk.Click(first);
            Desk.Click(second);
            Assert.False(first.Checked);
            Assert.True(second.Checked);
            Button oldButton = (Button)desk.Get<GroupBox>("groupBox3").Controls[0];
            desk.Raise("timer2_Tick");
            Assert.True(((CheckBox)screens.Controls[1]).Checked);
            // the rebuilt ones replace the old, which let their handles go
            Assert.True(first.IsDisposed && second.IsDisposed && oldButton.IsDisposed);
            Assert.StartsWith("Screens18697304662", desk.Get<Label>("screenLbl").Text);
        }
    }

    [Fact]
    public void ScreenChoice_TakesTheCheckedScreenElseTheFirstCheckedWindowsScreen() {
        using (Desk desk = new Desk()) {
            IntPtr a = desk.Term("Choice xterm");
            desk.Start();
            Assert.Equal(0, desk.Call("ScreenChoiceIdx"));
            desk.Box(a).Checked = true;
            desk.Box(a).ScreenIndex = 1;
            Assert.Equal(1, desk.Call("ScreenChoiceIdx"));
            WindowCheckBox firstScreen = (WindowCheckBox)desk.Get<GroupBox>("groupBox7").Controls[0];
            firstScreen.Checked = true;
            Assert.Equal(0, desk.Call("ScreenChoiceIdx"));
            firstScreen.ScreenIndex = 5;
            Assert.Equal(0, desk.Call("ScreenChoiceIdx"));
        }
    }

    [Fact]
    public void Stack_PutsTheCheckedActiveWindowsInFullWidthBands() {
        using (Desk desk = new Desk()) {
            IntPtr a = desk.Term("Stack A"), b = desk.Term("Stack B"), inactive = desk.Term("Stack C");
            desk.Start();
            Rectangle before = Bounds(inactive);
            desk.Box(a).Checked = desk.Box(b).Checked = desk.Box(inactive).Checked = true;
            desk.Box(inactive).IsActive = false;
            desk.Raise("bRigOfCur_Click");
            int height = Area.Height / 2;
            Assert.Equal(new[] { Area.Top, Area.Top + height }, new[] { Bounds(a).Top, Bounds(b).Top }.OrderBy(t => t));
            Assert.Equal(new Rectangle(Area.Left, Bounds(a).Top, Area.Width, height), Bounds(a));
            Assert.Equal(new Size(Area.Width, height), Bounds(b).Size);
            Assert.Equal(before, Bounds(inactive));
        }
    }

    [Fact]
    public void Stack_MaximisesALoneWindowWhenAsked() {
        using (Desk desk = new Desk()) {
            Settings.Default.MaximiseOnIf1Win = true;
            IntPtr a = desk.Term("Lone xterm");
            desk.Start();
            desk.Box(a).Checked = true;
            desk.Raise("bRigOfCur_Click");
            Assert.Equal(Screen.AllScreens[0].Bounds, Bounds(a));
        }
    }

    [Fact]
    public void MaximiseRestoreMinimise_ActOnTheCheckedActiveWindows() {
        using (Desk desk = new Desk()) {
            IntPtr a = desk.Term("Max xterm", 150, 120), inactive = desk.Term("Inactive xterm", 300, 300);
            desk.Start();
            Rectangle before = Bounds(a), inactiveBefore = Bounds(inactive);
            desk.Box(a).Checked = desk.Box(inactive).Checked = true;
            desk.Box(inactive).IsActive = false;
            desk.Raise("topBtn_Click");
            Assert.Equal(Screen.AllScreens[0].Bounds, Bounds(a));
            Assert.Equal(inactiveBefore, Bounds(inactive));
            desk.Raise("leftBtn_Click");
            Assert.Equal(before, Bounds(a));
            desk.Raise("middleBtn_Click");
            Assert.True(NativeMethods.IsIconic(a));
        }
    }

    [Fact]
    public void Close_AsksTheCheckedWindowsToClose() {
        using (Desk desk = new Desk()) {
            IntPtr a = desk.Term("Close xterm"), b = desk.Term("Kept xterm");
            desk.Start();
            desk.Box(a).Checked = true;
            desk.Raise("rightBtn_Click");
            Desk.Until(() => desk.Terms[0].HasExited);
            Assert.False(desk.Terms[1].HasExited);
        }
    }

    [Fact]
    public void MoveToScreen_KeepsTheOffsetCapsTheSizeThenAppliesTheChoice() {
        using (Desk desk = new Desk()) {
            IntPtr a = desk.Term("Move xterm");
            NativeMethods.SetWindowPos(a, NativeMethods.HWND_TOP, 150, 120, 1100, 900, NativeMethods.SetWindowPosFlags.FrameChanged);
            desk.Start();
            desk.Box(a).Checked = true;
            Control[] buttons = desk.Get<GroupBox>("groupBox3").Controls.Cast<Control>().ToArray();
            desk.Call("ScreenButton_Click", buttons[1], EventArgs.Empty);
            Rectangle second = Screen.AllScreens[1].WorkingArea;
            Assert.Equal(new Rectangle(second.Left + 150, second.Top + 120, second.Width, second.Height), Bounds(a));
            desk.Get<RadioButton>("radioButton3").Checked = true;
            desk.Call("ScreenButton_Click", buttons[0], EventArgs.Empty);
            Assert.True(NativeMethods.IsIconic(a));
        }
    }

    [Fact]
    public void Options_RestoreMinimisedFirstAndMinimiseSelfAfter() {
        using (Desk desk = new Desk()) {
            Settings.Default.ListIfMini = Settings.Default.RestIfMini = Settings.Default.MiniAfter = true;
            IntPtr a = desk.Term("Restored xterm");
            NativeMethods.ShowWindow(a, NativeMethods.ShowWindowCommand.Minimize);
            desk.Start();
            desk.Box(a).Checked = true;
            desk.Raise("bRigOfCur_Click");
            Assert.False(NativeMethods.IsIconic(a));
            Assert.False(desk.Form.Visible);
        }
    }

    [Fact]
    public void Options_BringToFrontBeforeAndSelfToFrontAfter() {
        using (Desk desk = new Desk()) {
            Settings.Default.BringToFront = true;
            IntPtr a = desk.Term("Front xterm");
            desk.Term("Above xterm");
            desk.Start();
            desk.Box(a).Checked = true;
            desk.Raise("leftBtn_Click");
            Assert.Equal(desk.Form.Text, TopTitles()[0]);
            Assert.Equal("Front xterm", TopTitles()[1]);
        }
    }

    private static string[] TopTitles() {
        System.Collections.Generic.List<string> titles = new System.Collections.Generic.List<string>();
        WindowEventHub hub = new WindowEventHub();
        hub.AddHandler((text, handle, screen, isActive, processName) => titles.Add(text));
        WindowEventHub.WindowProc = hub.OnWindowEnumerated;
        NativeMethods.EnumWindows(WindowEventHub.WindowProc, 0);
        return titles.ToArray();
    }
}
