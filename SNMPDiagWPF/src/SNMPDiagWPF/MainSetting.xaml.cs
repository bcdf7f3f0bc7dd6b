using System.Windows;

namespace SNMPDiagWPF
{
    /// <summary>
    /// Edits Settings and saves them (SettingSaveLoad). A value that is no number stays as it was.
    /// </summary>
    public partial class MainSetting : Window
    {
        public MainSetting()
        {
            InitializeComponent();
            DelayBox.Text = Settings.Delay.ToString();
            TimeOutBox.Text = Settings.TimeOut.ToString();
            RespTimeOutBox.Text = Settings.RespTimeOut.ToString();
        }

        private void Save_Click(object sender, RoutedEventArgs e)
        {
            int value;
            if (int.TryParse(DelayBox.Text, out value)) Settings.Delay = value;
            if (int.TryParse(TimeOutBox.Text, out value)) Settings.TimeOut = value;
            if (int.TryParse(RespTimeOutBox.Text, out value)) Settings.RespTimeOut = value;
            SettingSaveLoad.Save();
            Close();
        }
    }
}
