using System.Windows.Controls;

namespace PeldeZa.Devices.Encs.EncsGT.View
{
    /// <summary>
    /// The GT module's own node: common modem settings and, where the version has them, the ping
    /// settings. EncsGTViewModel.CreateNodes_Common sets the view model as DataContext.
    /// </summary>
    public partial class EncsGTView : UserControl
    {
        public EncsGTView()
        {
            InitializeComponent();
        }
    }
}
