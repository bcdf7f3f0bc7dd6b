/*
 * Hosts a WPF report window whose ReportPanel does the work: Create and Init only forward to that
 * panel, and Init also keeps the view model.
 */
using System.Windows;
using PeldeZa.Devices.Encs.Encs3m.ViewModel;

namespace PeldeZa.Devices.Encs.Encs3m.Report
{
    public partial class Encs3mReportWindow : Window
    {
        private Encs3mViewModel _viewModel;

        public Encs3mReportWindow()
        {
            // InitializeComponent must run first, because it builds the XAML content that sets
            // ReportPanel before Create or Init use it.
            InitializeComponent();
        }

        public void Create()
        {
            ReportPanel.Create();
        }

        public void Init(Encs3mViewModel viewModel)
        {
            _viewModel = viewModel;
            ReportPanel.Init(viewModel);
        }
    }
}
