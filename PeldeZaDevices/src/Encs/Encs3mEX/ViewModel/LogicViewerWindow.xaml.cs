/*
 * WPF window code-behind that only loads its XAML-defined layout.
 */
using System.Windows;
using System.Windows.Controls;
using Es.Devices.Common.Forms;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel
{
    public partial class LogicViewerWindow : Window
    {
        public LogicViewerWindow()
        {
            // Must run before any named XAML element is used.
            InitializeComponent();
        }
    }
}
