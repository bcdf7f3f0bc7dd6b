/*
 * Code-behind for the control block page view; it sets DataContext to itself so the XAML reaches
 * the page through Page.
 */
using System.Windows;
using System.Windows.Controls;

namespace PeldeZa.Encs.Common
{
    /// <summary>
    /// Логика взаимодействия для Iec61850SelectedControlBlockPageView.xaml
    /// </summary>
    public partial class Iec61850SelectedControlBlockPageView : UserControl
    {
        public Iec61850SelectedControlBlockPage Page { get; set; }

        public Iec61850SelectedControlBlockPageView()
        {
            InitializeComponent();
            DataContext = this;
        }
    }
}
