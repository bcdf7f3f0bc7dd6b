/*
 * Links a separate horizontal scroll bar and the mouse wheel to the channel area's scroll viewers,
 * and hides the bar when nothing overflows. All three handlers are attached in the constructor.
 * Horizontal position comes from the bar, the wheel drives the header viewer vertically, and
 * resizing rechecks overflow.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace PeldeZa.Devices.Enkm.EnkmV2.View
{
    public partial class ChannelsMainView : UserControl
    {
        public ChannelsMainView()
        {
            InitializeComponent();
            this.SizeChanged += this.ResizeWindow;
            this.ChannelScrollBar.Scroll += this.ScrollBar_Scroll;
            this.ChannelScrollViewer.PreviewMouseWheel += this.ContentPanel_MouseWheel;
        }

        /// <summary>
        /// The bar's value acts as a fraction of the scrollable width. A value of 0.5 over 400
        /// scrollable pixels moves the content to offset 200.
        /// </summary>
        private void ScrollBar_Scroll(object sender, ScrollEventArgs e)
        {
            double offset = this.ChannelScrollViewer.ScrollableWidth * e.NewValue;
            this.ChannelScrollViewer.ScrollToHorizontalOffset(offset);
        }

        /// <summary>
        /// Wheel input previewed on the channel viewer scrolls the header viewer. Delta is positive
        /// when the wheel turns away from the user, so a delta of 120 lowers the offset by 120 and
        /// scrolls up.
        /// </summary>
        private void ContentPanel_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            var pos = this.HeaderViewScrollViewer.VerticalOffset - e.Delta;
            this.HeaderViewScrollViewer.ScrollToVerticalOffset(pos);
        }

        /// <summary>
        /// UpdateLayout is forced first so that ScrollableWidth reflects the new size before it is
        /// tested.
        /// </summary>
        private void ResizeWindow(object sender, EventArgs e)
        {
            this.ChannelScrollViewer.UpdateLayout();
            this.ChannelScrollBar.Visibility = this.ChannelScrollViewer.ScrollableWidth == 0 ?
                Visibility.Hidden : Visibility.Visible;
        }
    }
}
