using System;
using System.Windows.Forms;

/// <summary>
/// A box in the window list (Handle is the listed window's) or in the screen list (Level is the
/// screen index).
/// </summary>
public class WindowCheckBox : CheckBox {
    public new IntPtr Handle { get; set; }
    public int Level { get; set; }
    public string Title { get; set; }
    public bool IsActive { get; set; }
    public int Order { get; set; }
}

/// <summary>
/// A move-to-screen button; Index is its one-based screen number.
/// </summary>
public class TaggedButton : Button {
    public int Index { get; set; }
}
