/*
 * Exercises the window list with xUnit: each test opens titled terminal windows through Desk,
 * calls Start, and checks the WindowCheckBox that Box returns for a handle. Calling Tick after a
 * window opens or closes brings the list up to date. The first test clears the registry key first,
 * while the others switch list options through Settings.Default or named check boxes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;
using Window_Organiser.Properties;
using Xunit;

public class WindowListTests {
    [Fact]
    public void Start_ListsAWindowKeepsItCheckedAndDropsItOnceClosed() {
        // Passing false makes the delete quiet when the key is absent, so the first-start value is
        // written anew.
        Registry.CurrentUser.DeleteSubKeyTree(Desk.RegistryPath, false);
        using (Desk desk = new Desk()) {
            IntPtr handle = desk.Term("Listed xterm");
            desk.Start();
            Assert.Equal("Listed xterm", desk.Box(handle).Text);
            // the first start of this version is recorded, and the start goes on
            Assert.Equal("1869730926", Registry.CurrentUser.OpenSubKey(Desk.RegistryPath).GetValue("1869729906"));

            // A box the user checked must stay checked when Tick adds a later window.
            desk.Box(handle).Checked = true;
            IntPtr later = desk.Term("Later xterm");
            desk.Tick();
            Assert.True(desk.Box(handle).Checked);
            Assert.Equal("Later xterm", desk.Box(later).Text);

            // The box is held before the kill so its disposal can be checked once it leaves the
            // list.
            WindowCheckBox listed = desk.Box(handle);
            desk.Terms[0].Kill();
            Desk.Until(() => Desk.Find("Listed xterm") == IntPtr.Zero);
            desk.Tick();
            desk.Tick();
            Assert.DoesNotContain(desk.Boxes, b => b.Handle == handle);
            Assert.True(listed.IsDisposed);
        }
    }

    [Fact]
    public void List_CutsLongTitlesAndTakesMinimisedWindowsOnlyWhenAsked() {
        using (Desk desk = new Desk()) {
            // A 75-character title shows as its first 60 characters plus a suffix.
            IntPtr longOne = desk.Term(new string('t', 75));
            IntPtr minimised = desk.Term("Minimised xterm");
            // Minimised before Start, so this window stays off the list until checkBox5 is
            // checked.
            NativeMethods.ShowWindow(minimised, NativeMethods.ShowWindowCommand.Minimize);
            desk.Start();
            Assert.Equal(new string('t', 60) + "1869730383", desk.Box(longOne).Text);
            Assert.DoesNotContain(desk.Boxes, b => b.Handle == minimised);

            desk.Get<CheckBox>("checkBox5").Checked = true;
            Assert.Equal("Minimised xterm", desk.Box(minimised).Text);
            Assert.True(desk.Get<CheckBox>("checkBox6").Enabled);
        }
    }

    [Fact]
    public void List_ShowsTheDisplayAndColoursByApp() {
        using (Desk desk = new Desk()) {
            // Both settings are set before Start so the first list already uses them.
            Settings.Default.ShowDisplay = true;
            Settings.Default.ColourByApp = true;
            IntPtr first = desk.Term("One xterm"), second = desk.Term("Two xterm");
            desk.Start();
            desk.Tick();
            WindowCheckBox one = desk.Box(first), two = desk.Box(second);
            Assert.Equal("1869730321" + one.ScreenName + "1869730345One xterm", one.Text);
            Assert.Equal(one.ForeColor, two.ForeColor);
            Assert.NotEqual(SystemColors.ControlText.ToArgb(), one.ForeColor.ToArgb());
            // The first box that belongs to neither terminal must get a different colour from
            // theirs.
            WindowCheckBox self = desk.Boxes.Find(b => b.Handle != first && b.Handle != second);
            Assert.NotEqual(one.ForeColor, self.ForeColor);

            // Unchecking checkBox7 turns colouring by app off again.
            desk.Get<CheckBox>("checkBox7").Checked = false;
            Assert.Equal(SystemColors.ControlText.ToArgb(), desk.Box(first).ForeColor.ToArgb());
        }
    }
}
