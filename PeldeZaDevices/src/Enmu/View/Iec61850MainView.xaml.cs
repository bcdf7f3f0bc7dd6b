/*
 * A user control whose code only loads its XAML markup and adds no behavior.
 */
namespace PeldeZa.Devices.Enmu.View
{
    using System.Windows.Controls;

    public partial class Iec61850MainView : UserControl
    {
        /// <summary>
        /// Создает представление.
        /// </summary>
        public Iec61850MainView()
        {
            this.InitializeComponent();
        }
    }
}
