/*
 * Describes a connection entry for an NtpController under the given name. It builds an
 * NtpConnectionPanel that receives this option and is bound to the device. The four-argument
 * constructor also stores a diagnostic panel for GetDiagnosticPanel to return.
 */
using System.Windows.Controls;
using PeldeZa.Devices.WpfUserControls.Flasher;

namespace PeldeZa.Devices.Options
{
    public class NtpProtocolOptions : DeviceMainOption
    {
        #region Fields

        private UserControl _diagnosticPanel;

        #endregion


        #region Properties

        #endregion


        #region Constructors

        public NtpProtocolOptions(ConfiguratorModel configModel, NtpController device, string name)
            : base(configModel, device, name, "")
        {
            _device = device;
            Panel = new NtpConnectionPanel(this);
            Panel.DataContext = device;
        }

        /// <summary>
        /// The SNTP entry of a family that shows its diagnostic panel (the replies of the unit's
        /// SNTP server).
        /// </summary>
        public NtpProtocolOptions(ConfiguratorModel configModel, NtpController device, string name, UserControl diagnosticPanel)
            : this(configModel, device, name)
        {
            _diagnosticPanel = diagnosticPanel;
        }

        #endregion


        #region Public methods

        /// <summary>
        /// Null unless the four-argument constructor supplied a panel.
        /// </summary>
        public override UserControl GetDiagnosticPanel => _diagnosticPanel;


        public NtpConnectionPanel GetPanel()
        {
            return (NtpConnectionPanel)Panel;
        }
        #endregion
    }
}
