using System.Windows.Controls;

namespace PeldeZa.Devices.Encs.EncsGT.View
{
    /// <summary>
    /// The GT module's Modem node: serial speed to the modem, timeouts, repeats and the CSD/GPRS
    /// switches. EncsGTViewModel.CreateNodes_Modem sets the view model as DataContext.
    /// </summary>
    public partial class ModemSettingsView : UserControl
    {
        public ModemSettingsView()
        {
            InitializeComponent();
        }
    }
}
