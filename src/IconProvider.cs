using System.Drawing;

/// <summary>
/// The program's icon: the blank placeholder icon embedded as Blank.ico.
/// </summary>
internal static class IconProvider {
    public static Icon GetIcon() {
        return new Icon(typeof(IconProvider).Assembly.GetManifestResourceStream("Blank.ico"));
    }
}
