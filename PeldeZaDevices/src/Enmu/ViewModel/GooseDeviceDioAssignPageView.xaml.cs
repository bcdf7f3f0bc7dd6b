/*
 * Code-behind for the DI matching view. It sets itself as DataContext, so XAML bindings reach the
 * page through the gooseDeviceDioAssignPage property.
 */
using System.Windows.Controls;

namespace PeldeZa.Devices.Enmu.ViewModel
{
    /// <summary>
    /// Логика взаимодействия для GooseDeviceDioAssignPageView.xaml
    /// </summary>
    public partial class GooseDeviceDioAssignPageView : UserControl
    {
        public GooseDeviceDioAssignPage gooseDeviceDioAssignPage { get; set; }

        public GooseDeviceDioAssignPageView()
        {
            this.InitializeComponent();
            this.DataContext = this;
        }
    }
}
