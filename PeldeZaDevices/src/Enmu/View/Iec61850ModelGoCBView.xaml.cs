namespace PeldeZa.Devices.Enmu.View;

using System.Windows.Controls;

/// <summary>
/// Логика взаимодействия для Iec61850ModelGoCBView.xaml.
/// </summary>
public partial class Iec61850ModelGoCBView
{
    /// <summary>
    /// Конструктор класса <see cref="Iec61850ModelGoCBView"/>.
    /// </summary>
    public Iec61850ModelGoCBView() => InitializeComponent();
}
