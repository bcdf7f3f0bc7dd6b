#region Using directives

using PeldeZa.Devices.Encm.Encm3V5.ViewModel;
using System.Windows.Controls;

#endregion

namespace PeldeZa.Devices.Encm.Encm3V5.View
{
    /// <summary>
    /// Interaction logic for ChannelView.xaml
    /// </summary>
    public partial class ChannelView
    {
        #region .ctor

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="ChannelView"/> класса.
        /// </summary>
        public ChannelView()
        {
            // Loads the markup for the empty channel layout. No view model is attached here.
            this.InitializeComponent();
        }

        #endregion
    }
}
