using System;
using System.Windows.Forms;

/// <summary>
/// A box in the window list (Handle is the listed window's; ScreenIndex and ScreenName are its
/// screen's) or in the screen list (ScreenIndex is that screen's index).
/// </summary>
public class WindowCheckBox : CheckBox {
    public new IntPtr Handle { get; set; }
    public int ScreenIndex { get; set; }
    public string ScreenName { get; set; }
    public bool IsActive { get; set; }
    public int Order { get; set; }
}

/// <summary>
/// A move-to-screen button; Index is its one-based screen number.
/// </summary>
public class TaggedButton : Button {
    public int Index { get; set; }
}
