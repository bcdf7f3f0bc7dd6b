namespace PeldeZa.Devices.Encm.Encm3V5.View
{
    /// <summary>
    /// Interaction logic for ChannelHeaderView.xaml
    /// </summary>
    public partial class ChannelHeaderView
    {
        #region .ctor
        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="ChannelHeaderView"/> класса.
        /// </summary>
        public ChannelHeaderView()
        {
            // Loads the markup for the empty header layout.
            this.InitializeComponent();
        }
        #endregion
    }
}
