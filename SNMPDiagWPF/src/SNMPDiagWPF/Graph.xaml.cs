using System.Windows;
using System.Windows.Controls;

namespace SNMPDiagWPF
{
    /// <summary>
    /// Interaction logic for Graph.xaml
    /// </summary>
    public partial class Graph : UserControl
    {
        public Graph()
        {
            // Loads Graph.xaml and sets PLOT; PLOT is null before this.
            InitializeComponent();
        }
    }
}
