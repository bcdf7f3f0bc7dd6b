using PeldeZa.Devices.Encs.Encs3mEX.ViewModel;
using System.Windows;
using System.Windows.Controls;

namespace PeldeZa.Devices.Encs.Encs3mEX.View
{
    /// <summary> Логика взаимодействия для ChannelsView.xaml </summary>
    public partial class ChannelsView : UserControl
    {

#region Constructors

        /// <summary>Конструктор инициализирует новый экземпляр класса ChannelsView</summary>
        public ChannelsView()
        {
            InitializeComponent();
        }

#endregion


#region Event handlers

        /// <summary>Обработчик события - cкролл области  Details для выравнивания Header</summary>
        /// <param name="sender">Ссылка на объкт вызвавший событие</param>
        /// <param name="e">Параметры события</param>
        private void ChannelScrollViewer_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            // Keeps the column headers level with the detail area as it scrolls sideways.
            HeaderColumnChannelScrollViewer.ScrollToHorizontalOffset((sender as ScrollViewer).HorizontalOffset);
            // A 16-pixel right margin stands in for the vertical scrollbar width while the row
            // headers can scroll, so column headers stay lined up with the cells.
            HeaderColumnChannelScrollViewer.Margin = new Thickness(0, 0, (HeaderRowViewScrollViewer.ScrollableHeight > 0) ? 16 : 0, 0);

            // Keeps the row headers level with the detail area as it scrolls up and down.
            HeaderRowScrollViewer.ScrollToVerticalOffset((sender as ScrollViewer).VerticalOffset);
            // Likewise, a 16-pixel bottom margin allows for the horizontal scrollbar when the
            // headers are wider than the view.
            HeaderRowScrollViewer.Margin = new Thickness(0, 0, 0, (HeaderColumnChannelScrollViewer.ScrollableWidth > 0) ? 16 : 0);
        }


        /// <summary>Обработчик события - cкролл области  Details для выравнивания Header</summary>
        /// <param name="sender">Ссылка на объкт вызвавший событие</param>
        /// <param name="e">Параметры события</param>
         private void HeaderRowScrollViewer_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            // Passes the row headers' vertical offset on to their companion viewer so both header
            // columns scroll together.
            HeaderRowViewScrollViewer.ScrollToVerticalOffset((sender as ScrollViewer).VerticalOffset);
        }

#endregion
    }
}
