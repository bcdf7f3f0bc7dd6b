/*
 * Code-behind for a control that only loads its XAML layout and adds no logic of its own.
 */
using System.Windows;
using System.Windows.Controls;
using PeldeZa.Devices.Encs.Encs3mV2.ViewModel;

namespace PeldeZa.Devices.Encs.Encs3mV2.View
{
    /// <summary>
    ///     Interaction logic for EncsView.xaml
    /// </summary>
    public partial class EncsView : UserControl
    {
        public EncsView()
        {
            InitializeComponent();
        }
    }
}
