using System.Windows;
using System.Windows.Controls;

namespace PeldeZa.Encs.Common
{
    /// <summary>
    /// Логика взаимодействия для Iec61850AssignPageView.xaml
    /// </summary>
    public partial class Iec61850AssignPageView : UserControl
    {
        private Iec61850AssignPage _assignPage;

        public Iec61850AssignPage assignPage
        {
            get { return _assignPage; }
            set
            {
                _assignPage = value;
                // Reassign the DataContext so bindings through assignPage pick up the new value.
                DataContext = null;
                DataContext = this;
            }
        }

        public Iec61850AssignPageView()
        {
            InitializeComponent();
            // The view is its own DataContext, so bindings in the XAML resolve against this class,
            // including assignPage.
            DataContext = this;
        }
    }
}
