using System.Globalization;

/// <summary>
/// Stand-in for the program's hidden strings: no text is decoded. Each id comes back as its
/// digits, which keeps every control name and resource key distinct; the three ids that the
/// constructor turns into a CultureInfo come back empty (the invariant culture).
/// </summary>
internal static class ResourceStrings {
    public static string DecodeString(int id) {
        if (id == 1869729825 || id == 1869729845 || id == 1869729865) {
            return string.Empty;
        }
        return id.ToString(CultureInfo.InvariantCulture);
    }
}
