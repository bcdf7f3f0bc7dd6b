/*
 * Keeps header scroll viewers aligned with the main channel viewer as it scrolls.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace PeldeZa.Devices.Enmu.View
{
    public partial class ChannelsView : UserControl
    {
        public ChannelsView()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Horizontal offset drives the column header and vertical offset drives the row header.
        /// Each header gets a 16 margin only while the other direction can scroll, otherwise 0.
        /// </summary>
        private void ChannelScrollViewer_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            HeaderColumnChannelScrollViewer.ScrollToHorizontalOffset(((ScrollViewer)sender).HorizontalOffset);
            HeaderColumnChannelScrollViewer.Margin = new Thickness(0, 0, HeaderRowViewScrollViewer.ScrollableHeight > 0 ? 16 : 0, 0);

            HeaderRowScrollViewer.ScrollToVerticalOffset(((ScrollViewer)sender).VerticalOffset);
            HeaderRowScrollViewer.Margin = new Thickness(0, 0, 0, HeaderColumnChannelScrollViewer.ScrollableWidth > 0 ? 16 : 0);
        }

        /// <summary>
        /// Chains the row header's vertical offset on to HeaderRowViewScrollViewer, so both follow
        /// the main viewer.
        /// </summary>
        private void HeaderRowScrollViewer_ScrollChanged(object sender, ScrollChangedEventArgs e) => HeaderRowViewScrollViewer.ScrollToVerticalOffset(((ScrollViewer)sender).VerticalOffset);
    }
}
