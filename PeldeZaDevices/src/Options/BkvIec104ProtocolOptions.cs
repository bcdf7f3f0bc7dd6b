/*
 * Describes the IEC 104 connection entry for a Bkv104 device. It builds an Iec104ConnectionPanel
 * that gets this option and uses the device as its data context. When built with the longer
 * constructor, it also exposes a production panel and a diagnostic panel, and the two update
 * methods hand the stored device, cast to BkvController, to whichever of those panels was
 * supplied.
 */
using System.Windows.Controls;
using PeldeZa.Devices;
using PeldeZa.Devices.Bkv;
using PeldeZa.Devices.Bkv.Diagnostic.WpfUserControls;
using PeldeZa.Devices.WpfUserControls.Flasher;
using static PeldeZa.Devices.DevicesHelper;

namespace PeldeZa.Devices.Options
{
    public class BkvIec104ProtocolOptions : DeviceMainOption
    {
        #region Fields

        private BkvProductionPanel _productionPanel;
        private DiagnosticPanel _diagnosticPanel;

        #endregion


        #region Properties

        #endregion


        #region Constructors

        public BkvIec104ProtocolOptions(ConfiguratorModel configModel, Bkv104 device, string name)
            : base(configModel, device, name, "")
        {
            // Stored so UpdateProductionPanel and UpdateDiagnosticPanel can pass it to the panels
            // as a BkvController.
            _device = device;
            Panel = new Iec104ConnectionPanel(this);
            Panel.DataContext = device;
        }

        /// <summary>
        /// The BKV entry also shows the production panel (serial number, MAC, production settings)
        /// and the diagnostic panel; both get the controller when the option is updated.
        /// </summary>
        public BkvIec104ProtocolOptions(ConfiguratorModel configModel, Bkv104 device, string name,
            BkvProductionPanel productionPanel, DiagnosticPanel diagnosticPanel)
            : this(configModel, device, name)
        {
            _productionPanel = productionPanel;
            _diagnosticPanel = diagnosticPanel;
        }

        #endregion

        #region Public methods

        public override UserControl GetProductionPanel => _productionPanel;

        public override UserControl GetDiagnosticPanel => _diagnosticPanel;

        public override void UpdateProductionPanel()
        {
            // Does nothing when the option was built without panels, since the field is then null;
            // the cast throws InvalidCastException if the device is not a BkvController.
            _productionPanel?.SetDevice((BkvController)_device);
        }

        public override void UpdateDiagnosticPanel()
        {
            _diagnosticPanel?.SetDevice((BkvController)_device);
        }

        public override DeviceId GetDeviceId()
        {
            return DeviceId.BKV;
        }

        public Iec104ConnectionPanel GetPanel()
        {
            return (Iec104ConnectionPanel)Panel;
        }
        #endregion

    }
}
