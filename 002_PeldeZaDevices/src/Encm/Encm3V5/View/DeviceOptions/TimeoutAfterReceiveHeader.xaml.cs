using System.Windows;
using System.Windows.Controls;
using PeldeZa.Devices.Common.ViewModel.BaseInterface;
using PeldeZa.CommonViewModel;
using PeldeZa.Devices.Encm.Encm3V5.ViewModel.DeviceOptions;

namespace PeldeZa.Devices.Encm.Encm3V5.View.DeviceOptions
{
    /// <summary>
    /// Логика взаимодействия для TimeoutAfterReceiveHeader.xaml
    /// </summary>
    public partial class TimeoutAfterReceiveHeader : UserControl
    {
        public TimeoutAfterReceiveHeader()
        {
            // Loads the column header from its XAML; without this call the control stays empty and
            // its named elements stay null.
            InitializeComponent();
        }
        
    }
}
