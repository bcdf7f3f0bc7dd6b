namespace PeldeZa.Devices.Enmu.View;

using System.Windows.Controls;

/// <summary>
/// Логика взаимодействия для Iec61850MmsView.xaml.
/// </summary>
public partial class Iec61850MmsView
{
    /// <summary>
    /// Конструктор класса <see cref="Iec61850MmsView"/>.
    /// </summary>
    public Iec61850MmsView() => InitializeComponent();
}
