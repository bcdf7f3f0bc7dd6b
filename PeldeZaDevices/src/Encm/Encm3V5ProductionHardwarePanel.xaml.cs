/*
 * Code-behind that binds the panel to a controller and forwards the read and write button clicks
 * to the controller's hardware methods.
 */
using System.Windows;
using System.Windows.Controls;

namespace PeldeZa.Devices.Encm;

/// <summary>
/// Панель просмотра и записи конфигурации аппаратной части
/// </summary>
public partial class Encm3V5ProductionHardwarePanel : UserControl
{
    private Encm3V5Controller _device;

    public Encm3V5ProductionHardwarePanel()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Присвоить отображаемое устройство
    /// </summary>
    public void SetDevice(Encm3V5Controller device)
    {
        // Must be called before either button is clicked, because the click handlers call _device
        // directly and it stays null until then.
        _device = device;

        // XAML bindings resolve against the controller.
        this.DataContext = _device;
    }

    private void ReadHardwareClick(object sender, RoutedEventArgs e)
    {
        _device.ReadHardware();
	}

    private void WriteHardwareClick(object sender, RoutedEventArgs e)
    {
		_device.WriteHardware();
	}
}
