using System.Linq;
using System.Windows.Controls;

namespace PeldeZa.Devices
{
    /// <summary>
    /// A way to reach a device family: one controller (DeviceConnection) with its connection
    /// panel, and the family's production and diagnostic panels. The toolbar's operations go to
    /// the controller through it.
    /// </summary>
    public class DeviceMainOption : DeviceOption
    {
        protected ConfiguratorModel _configModel;
        protected DeviceConnection _device;
        private DeviceDriver _driver;
        private bool _deviceAccess;

        /// <summary>
        /// Whether the link can be used now (for USB: whether a device is plugged in).
        /// </summary>
        public bool DeviceAccess
        {
            get => _deviceAccess;
            private set
            {
                _deviceAccess = value;
                OnPropertyChanged();
            }
        }

        public DeviceMainOption(ConfiguratorModel configModel, DeviceConnection device, string name, string text)
            : base(name, text)
        {
            _configModel = configModel;
            _device = device;
            if (_device != null)
                _device.deviceMainOption = this;
        }

        public override DeviceMainOption GetDeviceMainOption()
        {
            return this;
        }

        public DeviceConnection GetDevice()
        {
            return _device;
        }

        /// <summary>
        /// Called when the option becomes the chosen one.
        /// </summary>
        public virtual void Init()
        {
            if (_device != null)
                _device.deviceMainOption = this;
        }

        public virtual bool GetDeviceAccess()
        {
            return _device != null;
        }

        public void SetDeviceAccess()
        {
            DeviceAccess = GetDeviceAccess();
        }

        /// <summary>
        /// Refreshes the panels of the option after it was chosen.
        /// </summary>
        public virtual void Update()
        {
            UpdateProductionPanel();
            UpdateDiagnosticPanel();
        }

        /// <summary>
        /// Hands what the connection panel holds to the controller before it connects; the panels
        /// here write into the controller directly, so there is nothing more to hand on.
        /// </summary>
        public virtual void SetConnection()
        {
        }

        public virtual void Connect()
        {
            SetConnection();
            _device?.Connect();
        }

        public virtual void Disconnect()
        {
            _device?.Disconnect();
        }

        /// <summary>
        /// The short code of the device this connection reaches: the unit its controller
        /// identified last, else the driver taken for it, else none (0).
        /// </summary>
        public virtual DevicesHelper.DeviceId GetDeviceId()
        {
            var identified = _device?.deviceInformation?.firmwareVersion?.id_device ?? 0;
            if (identified != 0)
                return (DevicesHelper.DeviceId)identified;
            return GetDeviceDriver()?.DeviceType ?? default(DevicesHelper.DeviceId);
        }

        /// <summary>
        /// The driver of the unit last identified through this option.
        /// </summary>
        public DeviceDriver GetDeviceDriver()
        {
            return _driver;
        }

        /// <summary>
        /// Takes the driver from what the controller knows of its unit, else from the device
        /// selected in the tree.
        /// </summary>
        public void SetDriver()
        {
            var info = _device?.deviceInformation;
            if (info != null && info.firmwareVersion != null && info.firmwareVersion.id_device != 0)
                _driver = DevicesHelper.InitDriver(new DeviceInfo(info.firmwareVersion, info.deviceId));
            else if (_configModel?.SelectedDeviceViewModel?.deviceInfo != null)
                _driver = DevicesHelper.InitDriver(_configModel.SelectedDeviceViewModel.deviceInfo);
        }

        /// <summary>
        /// Whether a unit or settings of this version belong to this option: the same short
        /// device code.
        /// </summary>
        public bool DeviceEquals(DeviceVersion version)
        {
            return version != null && version.id_device == (uint)GetDeviceId();
        }

        /// <summary>
        /// The link opens on the first write, so the panel's settings are handed on first.
        /// </summary>
        public void ReadSerialNumber()
        {
            SetConnection();
            _device.ReadSerialNumber();
        }

        public void ReadSettings()
        {
            SetConnection();
            _device.ReadSettings();
        }

        public void WriteSettings(DeviceViewModel viewModel)
        {
            SetConnection();
            _device.WriteSettings(viewModel);
        }

        public bool IsWriteSettingsCommand() => _device.IsWriteSettingsCommand();

        public void Continue() => _device.Continue();

        public virtual UserControl GetProductionPanel => null;

        public virtual UserControl GetDiagnosticPanel => null;

        public virtual void UpdateProductionPanel()
        {
        }

        public virtual void UpdateDiagnosticPanel()
        {
        }
    }
}
