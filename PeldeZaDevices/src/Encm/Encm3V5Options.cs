/*
 * Registers three transport variants of the Encm3 device options: IEC 104 over Ethernet, IEC 101
 * over a serial port and IEC 101 over USB. Each variant is built from the shared configurator
 * model and its own device object.
 */
using PeldeZa.Devices.Encm.Encm3V5.Diagnostic.View;
using PeldeZa.Devices.Encs.Options;
using PeldeZa.Devices.Options;
using PeldeZa.Properties;


namespace PeldeZa.Devices.Encm;

public class Encm3V5Options : DeviceMultiOption
{
	private Encm3V5ProductionPanel _encmProductionPanel { get; set; }
	private Encm3V5DiagnosticPanel _encmDiagnosticPanel { get; set; }


	public Encm3V5Options(ConfiguratorModel configModel, Encm3V5101 encm101, Encm3V5104 encm104, Encm3V5101Usb encm101Usb)
		: base(OEM.Encm3, Localization.Interface)
	{
		// Both panels are created once, before the Options.Add calls, so all three variants
		// receive the same two panel instances.
		_encmProductionPanel = new Encm3V5ProductionPanel();
		_encmDiagnosticPanel = new Encm3V5DiagnosticPanel();

		Options.Add(new Encm3V5Iec104Options(configModel, encm104, "Ethernet", _encmDiagnosticPanel, _encmProductionPanel));
		Options.Add(new Encm3V5Iec101Options(configModel, encm101, "Serial Port", _encmDiagnosticPanel, _encmProductionPanel));
		Options.Add(new Encm3V5Iec101UsbOptions(configModel, encm101Usb, "USB", _encmDiagnosticPanel, _encmProductionPanel));
	}
}
