using System.Configuration;

namespace Window_Organiser.Properties {
    /// <summary>
    /// The stored preferences: the form's location and the options of the settings tab.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase {
        private static Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default {
            get { return defaultInstance; }
        }

        [UserScopedSetting, DefaultSettingValue("10")]
        public int LocationX {
            get { return (int)this["LocationX"]; }
            set { this["LocationX"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("10")]
        public int LocationY {
            get { return (int)this["LocationY"]; }
            set { this["LocationY"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool MiniAfter {
            get { return (bool)this["MiniAfter"]; }
            set { this["MiniAfter"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool BringToFront {
            get { return (bool)this["BringToFront"]; }
            set { this["BringToFront"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool ColourByApp {
            get { return (bool)this["ColourByApp"]; }
            set { this["ColourByApp"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool RestIfMini {
            get { return (bool)this["RestIfMini"]; }
            set { this["RestIfMini"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool ListIfMini {
            get { return (bool)this["ListIfMini"]; }
            set { this["ListIfMini"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool IncludeSelf {
            get { return (bool)this["IncludeSelf"]; }
            set { this["IncludeSelf"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool MaximiseOnIf1Win {
            get { return (bool)this["MaximiseOnIf1Win"]; }
            set { this["MaximiseOnIf1Win"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool ShowDisplay {
            get { return (bool)this["ShowDisplay"]; }
            set { this["ShowDisplay"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool StartMini {
            get { return (bool)this["StartMini"]; }
            set { this["StartMini"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("1")]
        public string CascadeNum {
            get { return (string)this["CascadeNum"]; }
            set { this["CascadeNum"] = value; }
        }
    }
}
