/*
 * Code-behind for a WPF user control whose constructor only loads its XAML-declared layout through
 * InitializeComponent.
 */
using System.Windows.Controls;

namespace PeldeZa.Devices.Enkm.EnkmV2.View.DeviceOptions
{
    /// <summary>
    /// Interaction logic for DisableSynch.xaml
    /// </summary>
    public partial class DisableSynch : UserControl
    {
        
        public DisableSynch()
        {
            InitializeComponent();
        }

    }
}
