/*
 * View for choosing a GOOSE. Its list and selection pass straight through to the page's importer,
 * so the chosen GOOSE is the one the later pages read.
 */
using System.Collections.ObjectModel;
using System.Windows.Controls;
using Bradalia.Common.Iec61850.Cid;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
    public partial class GooseSubscriberSelectedGoosePageView : UserControl
    {
        public GooseSubscriberSelectedGoosePage gooseSubscriberSelectedGoosePage { get; set; }
        /// <summary>
        /// The page and its Importer must be set before bindings read these properties.
        /// </summary>
        public ObservableCollection<Enip2MCidGoose> Gooses => gooseSubscriberSelectedGoosePage.Importer.Gooses;
        public Enip2MCidGoose SelectedGoose { get => gooseSubscriberSelectedGoosePage.Importer.SelectedGoose; set => gooseSubscriberSelectedGoosePage.Importer.SelectedGoose = value; }
        public GooseSubscriberSelectedGoosePageView()
        {
            InitializeComponent();
            DataContext = this;
        }
    }
}
