using System;
using System.ComponentModel;
using Connection.Devices;
using Connection.Protocols;
using Connection.Protocols.IEC101;
using Connection.Protocols.ProtocolEventArgs;
using PeldeZa.Properties;

namespace PeldeZa.Devices
{
    /// <summary>
    /// A controller of one device family over one 001 protocol (IEC 101/104, NTP, Enkm): the
    /// operations of the toolbar and the events the flasher view listens to. Connect, Disconnect
    /// and the protocol come from 001's ConnectionDevice. The events are delegate fields, so the
    /// controllers raise them themselves.
    /// </summary>
    public abstract class DeviceConnection : ConnectionDevice, INotifyPropertyChanged
    {
        protected DeviceViewModel _viewModel;

        /// <summary>
        /// When true, finishing or stopping a command sequence leaves the link open.
        /// </summary>
        protected bool _keepConnection;

        public event PropertyChangedEventHandler PropertyChanged;

        public new EventHandler<LogEventArgs> LogEvent;
        public EventHandler<ObjectEventArgs> ReadSettingsEvent;
        public EventHandler<ObjectEventArgs> ReadSerialNumberEvent;
        public EventHandler<ObjectEventArgs> InitMinProgressBarEvent;
        public EventHandler<ObjectEventArgs> InitMaxProgressBarEvent;
        public EventHandler<ObjectEventArgs> RefreshProgressBarEvent;
        public EventHandler<ObjectEventArgs> ReadPacket;

        /// <summary>
        /// A controller started a new request; Object holds the commands it queued.
        /// </summary>
        public EventHandler<ObjectEventArgs> NewRequestEvent;

        /// <summary>
        /// The connection option that shows this controller; set by DeviceMainOption.
        /// </summary>
        public DeviceMainOption deviceMainOption { get; set; }

        public DeviceInformation deviceInformation { get; set; }

        protected DeviceConnection(Protocol protocol) : base(protocol)
        {
        }

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Operations a controller does not override are not supported by its device.
        /// </summary>
        private void NotSupported()
        {
            LogEvent?.Invoke(null, new LogEventArgs(GetType().Name, LogMessageStatus.BothLogAndStatus, LogMessageType.Error, Localization.CommandNotSupported));
        }

        public virtual void Identify() => NotSupported();

        public virtual void ReadSerialNumber() => NotSupported();

        public virtual void Continue() => NotSupported();

        public virtual void ReSend() => _protocol.ReSend();

        public virtual void ReadSettings() => NotSupported();

        public virtual void WriteSettings(DeviceViewModel viewModel) => NotSupported();

        /// <summary>
        /// Writes a ready settings image (the controllers that flash one take it as is).
        /// </summary>
        public virtual void WriteSettings(byte[] bytes) => NotSupported();

        public virtual void Activate(byte[] bytes) => NotSupported();

        public virtual void UpdateFirmware(MhxFormat.MhxFile file) => NotSupported();

        public virtual bool IsWriteSettingsCommand() => false;

        /// <summary>
        /// Empties what was read from the last unit; the hardware object stays, since the
        /// controllers parse into it right after.
        /// </summary>
        public void ClearDeviceInformation()
        {
            if (deviceInformation == null)
                return;

            deviceInformation.deviceId = 0;
            deviceInformation.serialNumber = 0;
            deviceInformation.firmwareVersion = new DeviceVersion();
            deviceInformation.settingsVersion = new DeviceVersion();
            deviceInformation.settingsTime = 0;
            deviceInformation.hardwareVersion = 0;
            deviceInformation.activateOptions = 0;
            deviceInformation.additionInformation = string.Empty;
            OnPropertyChanged("deviceInformation");
        }
    }

    public static class ProtocolExtensions
    {
        /// <summary>
        /// The controllers send ASDUs through their Protocol field; IEC 101 and IEC 104 take them.
        /// </summary>
        public static void SendAsdu(this Protocol protocol, Asdu asdu)
        {
            ((IAsduProtocol)protocol).SendAsdu(asdu);
        }
    }
}
