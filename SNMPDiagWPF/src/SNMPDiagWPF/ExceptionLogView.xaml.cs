using System.Windows;

namespace SNMPDiagWPF
{
    /// <summary>
    /// Shows the exception journal (Log), newest first, and saves it to Log/Exceptions.txt.
    /// </summary>
    public partial class ExceptionLogView : Window
    {
        public ExceptionLogView()
        {
            InitializeComponent();
            LogGrid.ItemsSource = Log.ReadExceptionLog();
        }

        private void Save_Click(object sender, RoutedEventArgs e)
        {
            Log.Save();
            LogGrid.ItemsSource = Log.ReadExceptionLog();
        }
    }
}
