namespace SNMPDiagWPF
{
    /// <summary>
    /// Keeps Settings in the user settings of the application (Properties.Settings).
    /// </summary>
    public static class SettingSaveLoad
    {
        public static void Load()
        {
            var saved = Properties.Settings.Default;
            saved.Reload();
            Settings.Delay = saved.Delay;
            Settings.TimeOut = saved.TimeOut;
            Settings.RespTimeOut = saved.RespTimeOut;
        }

        public static void Save()
        {
            var saved = Properties.Settings.Default;
            saved.Delay = Settings.Delay;
            saved.TimeOut = Settings.TimeOut;
            saved.RespTimeOut = Settings.RespTimeOut;
            saved.Save();
        }
    }
}
