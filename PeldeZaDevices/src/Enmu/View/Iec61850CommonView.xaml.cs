namespace PeldeZa.Devices.Enmu.View;

using System.Windows.Controls;

/// <summary>
/// Логика взаимодействия для Iec61850CommonView.xaml.
/// </summary>
public partial class Iec61850CommonView
{
    /// <summary>
    /// Конструктор класса <see cref="Iec61850CommonView"/>.
    /// </summary>
    public Iec61850CommonView() => this.InitializeComponent();
}
