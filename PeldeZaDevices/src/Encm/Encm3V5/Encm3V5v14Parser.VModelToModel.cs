/*
 * Copies the edited view model back into the device model for settings version 14, replacing or
 * adding to the version 13 steps. Each composite method rebuilds its model part from scratch and
 * then runs small virtual steps in a fixed order, so a later version can override one step without
 * repeating the rest. Device conversion checks the device type and casts to the matching class.
 * IEC 61850 control nodes store each chosen control as that control's first RTU address.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using PeldeZa.Devices.Encm.Encm3V5.Model;
using PeldeZa.Devices.Encm.Encm3V5.ViewModel;

namespace PeldeZa.Devices.Encm.Encm3V5
{
    public partial class Encm3V5v14Parser : Encm3V5v13Parser
    {
        #region common

        /// <summary>
        /// Convert.ToByte turns the boolean into 1 or 0, so the model flag only ever holds one of
        /// those two values; the two methods below work the same way.
        /// </summary>
        public virtual void VModelToModelGlobalEnableDisableGprs()
        {
            _model.EnableDisable.select_Sim_at_power_Up = Convert.ToByte(_viewModel.Common.BaseSim);
        }
        public virtual void VModelToModelGlobalEnableDisableRs232()
        {
            _model.EnableDisable.SELECT_TC_or_232 = Convert.ToByte(_viewModel.Common.UseRs232asDI);
        }

        public virtual void VModelToModelGlobalEnableDisableIsSimulatedGps()
        {
            _model.EnableDisable.enable_SimulateGPS = Convert.ToByte(_viewModel.Common.IsSimulatedGps);
        }

        /// <summary>
        /// Starting from a new TGlobalEnableDisable means no flag from an earlier conversion
        /// survives. The first three steps fill the older fields, then the SIM, RS-232 and
        /// simulated GPS flags are added.
        /// </summary>
        public override void VModelToModelGlobalEnableDisable()
        {
            _model.EnableDisable = new TGlobalEnableDisable();
            VModelToModelGlobalEnableDisableTime();
            VModelToModelGlobalEnableDisableSynch();
            VModelToModelGlobalEnableDisableMain();
            VModelToModelGlobalEnableDisableGprs();
            VModelToModelGlobalEnableDisableRs232();
            VModelToModelGlobalEnableDisableIsSimulatedGps();
        }
        #endregion

        #region gprs

        public virtual void VModelToModelGprsInternetAttemptCount(TROM_gprs_settings mgprs, Gprs gprs)
        {
            mgprs.num_Init_to_next_sim = gprs.common.InternetAttemptCount;
        }
        public virtual void VModelToModelGprsInternetAttemptTimeout(TROM_gprs_settings mgprs, Gprs gprs)
        {
            mgprs.num_seconds_in_PPP_to_next_sim = gprs.common.InternetAttemptTimeout;
        }

        /// <summary>
        /// The list is rebuilt on every call and gets one entry per SIM slot, up to the count for
        /// the settings version, but only for slots the view model actually has. With 2 slots
        /// allowed and 1 view-model entry, the result has 1 entry.
        /// </summary>
        public override void VModelToModelGprs()
        {
            _model.gprs_settings_list = new List<TROM_gprs_settings>();
            for (int i = 0; i < Encm3V5Constants.simCardCount(_viewModel.SettingsVersion); i++)
            {
                if (i < _viewModel.GprsSettings.Count)
                {
                    Gprs g = _viewModel.GprsSettings[i];
                    // Each slot gets a fresh model record, so any field that no step writes keeps
                    // its default instead of a value from a previous conversion.
                    TROM_gprs_settings mGprs = new TROM_gprs_settings();

                    VModelToModelGprsResetTimeout(mGprs, g);
                    VModelToModelGprsCsdGprs(mGprs, g);
                    VModelToModelGprsInternetAttemptCount(mGprs, g);
                    VModelToModelGprsInfoString(mGprs, g);
                    VModelToModelGprsAuthorization(mGprs, g);
                    VModelToModelGprsInternetAttemptTimeout(mGprs, g);
                    VModelToModelGprsCommon(mGprs, g);
                    VModelToModelGprsPing(mGprs, g);
                    VModelToModelGprsWismo(mGprs, g);
                    VModelToModelGprsAnswers(mGprs, g);
                    VModelToModelGprsCommands(mGprs, g);
                    VModelToModelGprsMessages(mGprs, g);
                    _model.gprs_settings_list.Add(mGprs);

                }

            }
        }
        #endregion gprs

        #region devices

        public virtual void VModelToModelDeviceCe30x(Theading_device heading_device, Ce30xDevice device)
        {
            // A null or empty address is stored as an empty string, so the model never holds null
            // here.
            heading_device.addressAscii = String.IsNullOrEmpty(device.AddressASCII) ? String.Empty : device.AddressASCII;
            // Packs the enable flags into the password bytes, eight per byte, least significant
            // bit first: flags true, false, true give byte 0 = 1 + 4 = 5. The password array must
            // hold at least (count + 7) / 8 bytes, and bytes after the last one touched are left
            // as they were.
            for (int i = 0; i < device.ListRequestType.Count; i++)
            {
                int ByteIndex = i / 8;
                int BitIndex = i % 8;
                // Clearing the byte at its first bit drops its old contents before any bits are
                // added. Because each bit position is added only once, the += works like a bitwise
                // OR.
                if (BitIndex == 0)
                {
                    heading_device.password[ByteIndex] = 0x00;
                }
                heading_device.password[ByteIndex] += (byte)(Convert.ToByte(device.ListRequestType[i].IsEnable) << BitIndex);
            }
        }

        /// <summary>
        /// A type without a matching branch gets no type-specific step but still gets the shared
        /// parameter step at the end; Iec101 is the only type that skips that step.
        /// </summary>
        public override void VModelToModelDeviceSpecific(Theading_device heading_device, Device device)
        {
            if (device.Type == TypePollingDeviceEnum.Goose)
            {
                VModelToModelDeviceGooseSubscriber(heading_device, (GooseDevice)device);
                VModelToModelDeviceGooseSubscriberExternalParameters(heading_device, (GooseDevice)device);
            }
            else if (device.Type == TypePollingDeviceEnum.ModbusIed)
            {
                VModelToModelDeviceModbusIed(heading_device, (ModbusDevice)device);
            }
            else if (device.Type == TypePollingDeviceEnum.A1800)
            {
                VModelToModelDeviceA1800(heading_device, (A1800Device)device);
            }
            else if (device.Type == TypePollingDeviceEnum.Sirius)
            {
                VModelToModelDeviceSirius(heading_device, (SiriusDevice)device);
            }
            else if (device.Type == TypePollingDeviceEnum.Iec101)
            {
                VModelToModelDevice_Iec101(heading_device, (Iec101Device)device);
            }
            else if (device.Type == TypePollingDeviceEnum.Internal)
            {
                VModelToModelDeviceInternal(heading_device, (InternalDevice)device);
            }
            else if (device.Type == TypePollingDeviceEnum.Iec103Ied)
            {
                VModelToModelDeviceIec103(heading_device, (Iec103Device)device);
            }
            else if (device.Type == TypePollingDeviceEnum.SumInternal)
            {
                VModelToModelDeviceSumInternal(heading_device, (SumInternalDevice)device);
            }
            else if (device.Type == TypePollingDeviceEnum.Ce6850m)
            {
                VModelToModelDeviceCe6850m(heading_device, (Ce6850mDevice)device);
            }
            else if (device.Type == TypePollingDeviceEnum.Ce30x)
            {
                VModelToModelDeviceCe30x(heading_device, (Ce30xDevice)device);
            }
            else if (device.Type == TypePollingDeviceEnum.Mercury20x)
            {
                VModelToModelDeviceMercurySinglePhase(heading_device, (Mercury20xDevice)device);
            }
            else if (device.Type == TypePollingDeviceEnum.LogicDO)
            {
                VModelToModelDeviceLogicDO(heading_device, (LogicDODevice)device);
            }
            else if (device.Type == TypePollingDeviceEnum.Iec61850)
            {
                VModelToModelDeviceIec61850(heading_device, (Iec61850Device)device);
            }

            if (device.Type != TypePollingDeviceEnum.Iec101)
            {
                VModelToModelDeviceParameters(heading_device, device);
            }
        }
        #endregion devices

        #region iec61850Model

        public override void VModelToModelIec61850ModelCDC_Node_GGIO_SPCSO(TIec61850ModelCDC_SPC_Settings nodeM, ViewModel.Iec61850.SinglePointControl nodeVM)
        {
            // A missing On or Off reference is written as index 0. Otherwise the first RTU address
            // of the referenced control is used, so that control's address list must not be empty.
            nodeM.ValueIndex = nodeVM.ValueOnRef != null ? nodeVM.ValueOnRef.AddressesRtu[0] : (ushort)0;
            nodeM.Value2Index = nodeVM.ValueOffRef != null ? nodeVM.ValueOffRef.AddressesRtu[0] : (ushort)0;
        }

        public override void VModelToModelIec61850ModelCDC_Node_GGIO_DPCSO(TIec61850ModelCDC_DPC_Settings nodeM, ViewModel.Iec61850.DPC nodeVM)
        {
            nodeM.ValueIndex = nodeVM.ValueOnRef != null ? nodeVM.ValueOnRef.AddressesRtu[0] : (ushort)0;
            nodeM.Value2Index = nodeVM.ValueOffRef != null ? nodeVM.ValueOffRef.AddressesRtu[0] : (ushort)0;
        }

        public override void VModelToModelIec61850ModelCDC_Node_CSWI_Pos(TIec61850ModelCDC_DPC_Settings nodeM, ViewModel.Iec61850.DPC nodeVM)
        {
            // Node paths are copied as they are and become null when no interlocking or switching
            // node is chosen.
            nodeM.InterlockingLnName = nodeVM.InterlockingNode?.Path;
            nodeM.SwitchingLnName = nodeVM.SwitchingNode?.Path;
            nodeM.ValueIndex = nodeVM.ValueOnRef != null ? nodeVM.ValueOnRef.AddressesRtu[0] : (ushort)0;
            nodeM.Value2Index = nodeVM.ValueOffRef != null ? nodeVM.ValueOffRef.AddressesRtu[0] : (ushort)0;
        }

        #endregion iec61850Model
    }
}
