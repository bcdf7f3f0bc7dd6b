using System.Windows.Controls;

namespace PeldeZa.Devices.Encs.Encs3mV2.View
{
    /// <summary>
    /// Логика взаимодействия для CommonView.xaml
    /// </summary>
    public partial class CommonView : UserControl
    {
        /// <summary>
        /// Holds no controls of its own; only the generated component tree is loaded.
        /// </summary>
        public CommonView()
        {
            InitializeComponent();
        }
    }
}
