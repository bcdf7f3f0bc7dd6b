/*
 * Dialog that asks for an unsigned count, starting at 1 and bound to itself through DataContext.
 * Typed text goes through CountString, and OK closes the dialog with DialogResult true.
 */
using System.Windows;
using System.Windows.Controls;
using PeldeZa.Encs.Common;

namespace PeldeZa.Devices.Common.View
{
    /// <summary>
    /// Interaction logic for CountWindow.xaml
    /// </summary>
    public partial class CountWindow : Window
    {
        public ulong Count { get; set; }

        public string CountString
        {
            get { return Count.ToString(); }
            // Passes the current Count along with the typed text to the validator.
            set { Count = InputValueValidator.ConvertToUint64Valid(value, Count); }
        }

        public CountWindow(string title)
        {
            InitializeComponent();
            Title = title;
            Count = 1;
            DataContext = this;
        }
        private void OK_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }
    }
}
