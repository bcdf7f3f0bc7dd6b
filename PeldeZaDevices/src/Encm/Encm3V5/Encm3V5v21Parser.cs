/*
 * Changes IEC 61850 edition mapping and internal PD device mapping for settings version 21. Some
 * PD options are kept in the device heading's port fields, not in the PD block. Specific-device
 * loading is reduced to sum, internal and logic DO devices, in that order.
 */
using System;
using System.Linq;
using PeldeZa.Devices.Encm.Encm3V5.Model;
using PeldeZa.Devices.Encm.Encm3V5.ViewModel;

namespace PeldeZa.Devices.Encm.Encm3V5
{
    public class Encm3V5v21Parser : Encm3V5v20Parser
    {
        public override void ModelToVModelIec61850CommonStandart()
        {
            // Finds the view-model edition whose EnumIndex equals the model edition byte.
            // FirstOrDefault passes null to SetEdition when none matches.
            _viewModel.Iec61850Model.Common.SetEdition(_viewModel.Iec61850Model.Common.EditionsList.Where(x => x.EnumIndex == (byte)_model.Iec61850.Standart.Edition).FirstOrDefault());
            _viewModel.Iec61850Model.Common.IsCorporateProfile = Convert.ToBoolean(_model.Iec61850.Standart.IsCorporateProfile);
        }

        public override void ModelToVModelDeviceInternalPD_Ts(
            InternalPdDevice device, TInternalPdDevice deviceM)
        {
            // Each TS position is paired with its own invert flag: Ts1 with Off, Ts2 with On, Gnd
            // with Gnd, and Block with the plain invert_TCdevice field.
            device.PosTsOffIndex = deviceM.adr_internal_TC_Off;
            device.InverseTs1 = Convert.ToBoolean(deviceM.invert_TCdevice_Off);
            device.PosTsOnIndex = deviceM.adr_internal_TC_On;
            device.InverseTs2 = Convert.ToBoolean(deviceM.invert_TCdevice_On);
            device.PosTsGndIndex = deviceM.adr_internal_TC_Gnd;
            device.InverseTsGnd = Convert.ToBoolean(deviceM.invert_TCdevice_Gnd);
            device.PosTsBlockIndex = deviceM.adr_internal_TC_Blk;
            device.InverseTsBlock = Convert.ToBoolean(deviceM.invert_TCdevice);
        }

        public override void ModelToVModelDeviceInternalPD_Other(
            InternalPdDevice device, Theading_device heading_device)
        {
            TInternalPdDevice deviceM = heading_device.InternalPdDevice;
            // SoftStart and Reverse are read from the port's enableTestMode and useSrcAddr bytes;
            // any nonzero value gives true. The save method writes them back to the same fields.
            device.SoftStart = Convert.ToBoolean(heading_device.port.enableTestMode);
            device.Reverse = Convert.ToBoolean(heading_device.port.useSrcAddr);

            device.MaxWorkTime = deviceM.ms500work;
            device.AttemptPause = deviceM.sec_pause;
            device.AttemptCount = deviceM.num;

            device.BatteryVoltageLow = deviceM.battareyVoltageOff;
            device.BatteryVoltageHigh = deviceM.battareyVoltageOn;
            device.BatteryVoltageLowTimeDelay = deviceM.battareyVoltageOffTimeDelay;

            device.TemperatureLow = deviceM.tTu1;
            device.TemperatureHigh = deviceM.tTu2;
        }

        public override void ModelToVModelDeviceParameters_SpesificDevices()
        {
            ModelToVModelDevicesSumInternal();
            ModelToVModelDevicesInternal();
            ModelToVModelDevicesLogicDO();
        }

        public override void VModelToModelIec61850Standart()
        {
            // UpdateEdition runs before Edition is read, so the value saved is whatever Edition
            // holds after that call.
            _viewModel.Iec61850Model.Common.UpdateEdition();

            // A new Standart object replaces the old one, so any field not set here is lost on
            // save.
            _model.Iec61850.Standart = new TIec61850SettingsStandart();
            _model.Iec61850.Standart.Edition = (Iec61850EditionEnum)_viewModel.Iec61850Model.Common.Edition.EnumIndex;
            _model.Iec61850.Standart.IsCorporateProfile = Convert.ToByte(_viewModel.Iec61850Model.Common.IsCorporateProfile);
        }

        public override void VModelToModelDeviceInternalPd(
            Theading_device heading_device, InternalPdDevice device)
        {
            // An existing PD block is reused and only created when missing, so fields not assigned
            // below keep their earlier values.
            if (heading_device.InternalPdDevice == null) heading_device.InternalPdDevice = new TInternalPdDevice();
            heading_device.InternalPdDevice.adr_internal_TC_Off = device.PosTsOffIndex;
            heading_device.InternalPdDevice.invert_TCdevice_Off = Convert.ToByte(device.InverseTs1);
            heading_device.InternalPdDevice.adr_internal_TC_On = device.PosTsOnIndex;
            heading_device.InternalPdDevice.invert_TCdevice_On = Convert.ToByte(device.InverseTs2);
            heading_device.InternalPdDevice.adr_internal_TC_Gnd = device.PosTsGndIndex;
            heading_device.InternalPdDevice.invert_TCdevice_Gnd = Convert.ToByte(device.InverseTsGnd);
            heading_device.InternalPdDevice.adr_internal_TC_Blk = device.PosTsBlockIndex;
            heading_device.InternalPdDevice.invert_TCdevice = Convert.ToByte(device.InverseTsBlock);

            heading_device.port.enableTestMode = Convert.ToByte(device.SoftStart);
            heading_device.port.useSrcAddr = Convert.ToByte(device.Reverse);
            heading_device.InternalPdDevice.ms500work = device.MaxWorkTime;
            heading_device.InternalPdDevice.sec_pause = device.AttemptPause;
            heading_device.InternalPdDevice.num = device.AttemptCount;

            heading_device.InternalPdDevice.battareyVoltageOff = device.BatteryVoltageLow;
            heading_device.InternalPdDevice.battareyVoltageOn = device.BatteryVoltageHigh;
            heading_device.InternalPdDevice.battareyVoltageOffTimeDelay = device.BatteryVoltageLowTimeDelay;
            
            heading_device.InternalPdDevice.tTu1 = device.TemperatureLow;
            heading_device.InternalPdDevice.tTu2 = device.TemperatureHigh;
        }
    }
}
