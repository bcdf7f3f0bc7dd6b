/*
 * Code-behind for the shared matching view. It sets itself as DataContext, so XAML bindings reach
 * the page through the gooseDeviceParameterAssignPage property.
 */
using System.Windows.Controls;

namespace PeldeZa.Devices.Enmu.ViewModel
{
    /// <summary>
    /// Логика взаимодействия для GooseDeviceParameterAssignPageView.xaml
    /// </summary>
    public partial class GooseDeviceParameterAssignPageView : UserControl
    {
        public GooseDeviceParametersAssignPage gooseDeviceParameterAssignPage { get; set; }

        public GooseDeviceParameterAssignPageView()
        {
            this.InitializeComponent();
            this.DataContext = this;
        }
    }
}
