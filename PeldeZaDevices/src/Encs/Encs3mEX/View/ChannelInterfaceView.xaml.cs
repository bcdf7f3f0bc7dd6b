using PeldeZa.Devices.Encs.Encs3mEX.ViewModel;
using System.Windows;
using System.Windows.Controls;


namespace PeldeZa.Devices.Encs.Encs3mEX.View
{
    /// <summary> Логика взаимодействия для ChannelInterfaceView.xaml </summary>
    public partial class ChannelInterfaceView : UserControl
    {

#region Constructors

        /// <summary> Конструктор инициализирует новый экземпляр класса ChannelInterfaceView </summary>
        public ChannelInterfaceView()
        {
            // Channel interface view; its content and bindings are defined in the XAML.
            InitializeComponent();
        }

#endregion
    }
}
