using System.Windows.Forms;
using Window_Organiser.Properties;
using Xunit;

public class SettingsTests {
    [Fact]
    public void Options_AreStoredOnCloseAndLoadedAtTheNextStart() {
        using (Desk desk = new Desk()) {
            desk.Start();
            desk.Get<CheckBox>("checkBox1").Checked = true;
            desk.Get<CheckBox>("checkBox7").Checked = true;
            desk.Get<TextBox>("CascadeNumTxt").Text = "4";
            desk.Form.Close();
            Settings.Default.Reload();
            Assert.True(Settings.Default.StartMini);
            Assert.True(Settings.Default.ColourByApp);
            Assert.False(Settings.Default.ShowDisplay);
            Assert.Equal("4", Settings.Default.CascadeNum);
        }
        using (Desk desk = new Desk()) {
            Settings.Default.StartMini = true;
            desk.Start();
            Assert.True(desk.Get<CheckBox>("checkBox1").Checked);
            Assert.False(desk.Form.Visible);
        }
    }
}
