using System.Windows;
using System.Windows.Controls;

namespace PeldeZa.Devices.Encs.Encs3mEX.View
{
    /// <summary> Логика взаимодействия для ChannelInterfaceHeaderView.xaml </summary>
    public partial class ChannelInterfaceHeaderView : UserControl
    {

#region Constructors

        /// <summary> Конструктор инициализирует новый экземпляр класса ChannelInterfaceHeaderView </summary>
        public ChannelInterfaceHeaderView()
        {
            // Fixed header layout with no code-behind logic; everything comes from the XAML.
            InitializeComponent();
        }

#endregion
    }
}
