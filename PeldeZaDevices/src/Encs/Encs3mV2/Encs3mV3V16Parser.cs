/*
 * Fills the view model's header data for hardware-4 devices and names the asynchronous ports.
 * ModelToVModelInfo picks the device name from the driver matched to the firmware version, then
 * builds or copies the device information. It then appends the hardware tag and refreshes the
 * version text. ModelToVModelUartName names ports by index and, for modifications 1 and 2,
 * replaces that name with a COM number.
 */
using PeldeZa.Devices.Encs.Encs3mV2.Model;
using PeldeZa.Devices.Encs.Encs3mV2.ViewModel;

namespace PeldeZa.Devices.Encs.Encs3mV2
{
    public class Encs3mV3V16Parser : Encs3mV2V16Parser
    {
        public override void ModelToVModelInfo()
        {
            _viewModel.deviceInfo = this._model.deviceInfo;
                // The firmware version number is cast to Encs3mV2Version to pick the driver whose
                // type name becomes the device name.
                _viewModel.DeviceName =
                    Encs3mV3Driver
                        .GetDriver(
                            (Encs3mV2Version) (int)
                            _model.deviceInfo.version.ver_proshivka).DeviceTypeName;
                _viewModel.DeviceVersion =
                    string.Format(
                        "(v{0})",
                        _model.deviceInfo.version.ver_proshivka);
                if (this._model.deviceInformation == null)
                {
                    _viewModel.deviceInformation = new Encs3mV2Information(
                        _model.deviceInfo.version);
                    _viewModel
                        .deviceInformation.serialNumber =
                        this._model.SerialNumber;
                    _viewModel.deviceInformation
                        .deviceId =
                        this._model.deviceInfo.DeviceID;
                    // A zero device ID is replaced by a fixed fallback value.
                    if (_viewModel.deviceInformation
                            .deviceId ==
                        0)
                        _viewModel.deviceInformation
                            .deviceId =
                            854909756;
                }
                else
                    _viewModel
                            .deviceInformation =
                        _model.deviceInformation;
                _viewModel.DeviceName += " (hw 4)";
                _viewModel.UpdateDeviceVersion();
        }

        public override void ModelToVModelUartName(AsyncPort AsyncPort, int index)
        {
            // Indexes 0 to 7 become RS-485-1 to RS-485-8; from index 8 up the count restarts at 1,
            // so index 9 becomes RS-232-2.
            var is485 = index < 8;
            if (is485)
                AsyncPort.Name = string.Format("RS-485-{0}",
                    index + 1);
            else
                AsyncPort.Name = string.Format("RS-232-{0}",
                    index - 8 + 1);

            // A null deviceInformation passes the cast as null and keeps the RS name. For
            // modifications 1 and 2 the name becomes COM-(10 - index), so index 0 is COM-10 and
            // index 3 is COM-7.
            var information = ((Encs3mV2Information) (object) _model.deviceInformation);
            if (information != null)
                if (information.modificationID == 1
                    ||
                    information.modificationID == 2)
                    AsyncPort.Name = string.Format(
                        "COM-{0}",
                        10 - index);
        }
    }
}
