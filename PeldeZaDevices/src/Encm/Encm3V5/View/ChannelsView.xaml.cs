/*
 * Keeps the header scroll viewers in step with the main channel scroll viewer.
 */
using System.Windows.Controls;

namespace PeldeZa.Devices.Encm.Encm3V5.View
{
    /// <summary>
    /// Логика взаимодействия для ChannelsView.xaml
    /// </summary>
    public partial class ChannelsView : UserControl
    {
        public ChannelsView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Copies the main viewer's horizontal offset to the column header and its vertical offset
        /// to the row header. Each header also gets a 16-unit margin on its far edge whenever the
        /// other viewer has room to scroll.
        /// </summary>
        private void ChannelScrollViewer_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            HeaderColumnChannelScrollViewer.ScrollToHorizontalOffset(((ScrollViewer)sender).HorizontalOffset);
            HeaderColumnChannelScrollViewer.Margin = new System.Windows.Thickness(0, 0, HeaderRowViewScrollViewer.ScrollableHeight > 0 ? 16 : 0, 0);

            HeaderRowScrollViewer.ScrollToVerticalOffset(((ScrollViewer)sender).VerticalOffset);
            HeaderRowScrollViewer.Margin = new System.Windows.Thickness(0, 0, 0, HeaderColumnChannelScrollViewer.ScrollableWidth > 0 ? 16 : 0);
        }

        /// <summary>
        /// Passes the row header's vertical offset on to HeaderRowViewScrollViewer, so that viewer
        /// follows every vertical scroll of the row header.
        /// </summary>
        private void HeaderRowScrollViewer_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            HeaderRowViewScrollViewer.ScrollToVerticalOffset(((ScrollViewer)sender).VerticalOffset);
        }
    }
}
