using PeldeZa.Devices;
using PeldeZa.Devices.WpfUserControls.Flasher;
using static PeldeZa.Devices.DevicesHelper;

namespace PeldeZa.Devices.Options
{
    public class BkvIec104ProtocolOptions : DeviceMainOption
    {
        #region Fields

        #endregion


        #region Properties

        #endregion


        #region Constructors

        /// <summary>
        /// The display name is passed in, so one class can serve several IEC 104 entries.
        /// </summary>
        public BkvIec104ProtocolOptions(ConfiguratorModel configModel, Bkv104 device, string name)
            : base(configModel, device, name, "")
        {
            _device = device;
            Panel = new Iec104ConnectionPanel(this);
            Panel.DataContext = device;
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Always reports BKV, whatever device was passed in.
        /// </summary>
        public override DeviceId GetDeviceId()
        {
            return DeviceId.BKV;
        }

        /// <summary>
        /// Throws InvalidCastException if Panel has been set to another control type.
        /// </summary>
        public Iec104ConnectionPanel GetPanel()
        {
            return (Iec104ConnectionPanel)Panel;
        }
        #endregion

    }
}
