/*
 * Converts device settings in both directions between view-model Device objects and the port block
 * of a Theading_device. Each direction runs the shared port, poll-disable, synch, address,
 * password and parameter steps, and fills type-specific fields in between: A1800 synch mode and
 * ModbusIed telecontrol settings. Booleans are stored in the port as bytes, with 1 for true and 0
 * for false. Only the model-to-view-model direction leaves out the device-type step.
 */
using System;
using PeldeZa.Devices.Enkm.EnkmV2.Model;
using PeldeZa.Devices.Enkm.EnkmV2.ViewModel;

namespace PeldeZa.Devices.Enkm.EnkmV2
{
    public class EnkmV2V03Parser : EnkmV2V02Parser
    {
        #region Model <=> VModel

        /// <summary>
        /// The caller must ensure the device is a ModbusDevice, because the cast throws
        /// InvalidCastException otherwise; ModelToVModelDeviceMain calls this only for ModbusIed
        /// devices.
        /// </summary>
        public virtual void ModelToVModelDeviceModbusIed(Device device, Theading_device heading_device)
        {
            var modbusDevice = (ModbusDevice) device;
            modbusDevice.TuType = heading_device.port.TUmodbAdr;
            // Any nonzero stored byte reads as true. For example, 2 becomes true, but writing it
            // back stores 1.
            modbusDevice.TuMode = Convert.ToBoolean(heading_device.port.TUmodbVklOtkl);
            modbusDevice.TuInverse = heading_device.port.TUmodbInverse;
        }

        public override void ModelToVModelDeviceMain(Device device, Theading_device heading_device)
        {
            ModelToVModelDevicePort(device, heading_device);

            // The A1800 synch mode is kept in the port's commercial_synh byte and is read only for
            // that device type.
            if (device.Type == TypePollingDeviceEnum.A1800)
            {
                ((A1800Device) device).A1800SynchMode = Convert.ToBoolean(heading_device.port.commercial_synh);
            }

            if (device.Type == TypePollingDeviceEnum.ModbusIed)
            {
                ModelToVModelDeviceModbusIed(device, heading_device);
            }

            ModelToVModelDeviceDisablePoll(device, heading_device);
            ModelToVModelDeviceSynch(device, heading_device);
            ModelToVModelDeviceAddress(device, heading_device);
            ModelToVModelDevicePassword(device, heading_device);
            ModelToVModelDeviceParameters(device, heading_device);
        }

        /// <summary>
        /// Same cast precondition as the reading direction. TuMode is written as byte 1 or 0.
        /// </summary>
        public virtual void VModelToModelDeviceModbusIed(Theading_device heading_device, Device device)
        {
            heading_device.port.TUmodbAdr = Convert.ToByte(((ModbusDevice) device).TuType);
            heading_device.port.TUmodbVklOtkl = Convert.ToByte(((ModbusDevice) device).TuMode);
            heading_device.port.TUmodbInverse = Convert.ToByte(((ModbusDevice) device).TuInverse);
        }

        public override void VModelToModelDevice(Theading_device heading_device, Device device)
        {
            // A fresh TDevice replaces any existing port, so port fields not set by the steps
            // below keep their defaults. It must come first because every later step writes into
            // heading_device.port.
            heading_device.port = new TDevice();
            VModelToModelDevicePort(heading_device, device);

            if (device.Type == TypePollingDeviceEnum.A1800)
            {
                heading_device.port.commercial_synh = Convert.ToByte(((A1800Device) device).A1800SynchMode);
            }

            if (device.Type == TypePollingDeviceEnum.ModbusIed)
            {
                VModelToModelDeviceModbusIed(heading_device, device);
            }

            VModelToModelDeviceDisablePoll(heading_device, device);
            VModelToModelDeviceSynch(heading_device, device);
            VModelToModelDeviceType(heading_device, device);
            VModelToModelDeviceAddress(heading_device, device);
            VModelToModelDevicePassword(heading_device, device);
            VModelToModelDeviceParameters(heading_device, device);
        }

        #endregion Model <=> VModel
    }
}
