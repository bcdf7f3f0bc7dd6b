using PeldeZa.Devices.WpfUserControls.Flasher;

namespace PeldeZa.Devices.Options
{
    public class NtpProtocolOptions : DeviceMainOption
    {
        #region Fields

        #endregion


        #region Properties

        #endregion


        #region Constructors

        public NtpProtocolOptions(ConfiguratorModel configModel, NtpController device, string name)
            : base(configModel, device, name, "")
        {
            _device = device;
            // The panel receives this option; the device is its binding source.
            Panel = new NtpConnectionPanel(this);
            Panel.DataContext = device;
        }

        #endregion


        #region Public methods

        /// <summary>
        /// Throws InvalidCastException if Panel has been set to another control type.
        /// </summary>
        public NtpConnectionPanel GetPanel()
        {
            return (NtpConnectionPanel)Panel;
        }
        #endregion
    }
}
