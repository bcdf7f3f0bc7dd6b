namespace SNMPDiagWPF.Properties
{
    /// <summary>
    /// The user settings that SettingSaveLoad keeps; the defaults are those of SNMPDiagWPF.Settings.
    /// </summary>
    internal sealed partial class Settings
    {
        [global::System.Configuration.UserScopedSetting]
        [global::System.Configuration.DefaultSettingValue("1000")]
        public int Delay
        {
            get { return (int)this["Delay"]; }
            set { this["Delay"] = value; }
        }

        [global::System.Configuration.UserScopedSetting]
        [global::System.Configuration.DefaultSettingValue("1000")]
        public int TimeOut
        {
            get { return (int)this["TimeOut"]; }
            set { this["TimeOut"] = value; }
        }

        [global::System.Configuration.UserScopedSetting]
        [global::System.Configuration.DefaultSettingValue("500")]
        public int RespTimeOut
        {
            get { return (int)this["RespTimeOut"]; }
            set { this["RespTimeOut"] = value; }
        }
    }
}
