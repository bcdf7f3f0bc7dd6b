/*
 * Fills the view model from a device model read for settings version 14, the reverse of the
 * view-to-model steps in the other half of this parser. The reCreate flag decides whether
 * view-model objects are replaced or updated in place, and GPRS entries that already exist are
 * reused by position. Each composite method calls small virtual steps in a fixed order, and device
 * conversion checks the device type. IEC 61850 control references are restored by looking up each
 * stored RTU address among the ParametersTu entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using PeldeZa.Devices.Encm.Encm3V5.Model;
using PeldeZa.Devices.Encm.Encm3V5.ViewModel;

namespace PeldeZa.Devices.Encm.Encm3V5
{
    public partial class Encm3V5v14Parser : Encm3V5v13Parser
    {
        #region common

        /// <summary>
        /// Convert.ToBoolean maps any nonzero byte to true, so a stored 2 reads back as true and is
        /// written back as 1.
        /// </summary>
        public virtual void ModelToVModelCommonBaseSim()
        {
            _viewModel.Common.BaseSim = Convert.ToBoolean(_model.EnableDisable.select_Sim_at_power_Up);
        }
        public virtual void ModelToVModelCommonUseRs232asDI()
        {
            _viewModel.Common.UseRs232asDI = Convert.ToBoolean(_model.EnableDisable.SELECT_TC_or_232);
        }

        public virtual void ModelToVModelCommonIsSimulatedGps()
        {
            _viewModel.Common.IsSimulatedGps = Convert.ToBoolean(_model.EnableDisable.enable_SimulateGPS);
        }

        /// <summary>
        /// Without reCreate, the existing Common object is updated in place, so any of its
        /// properties these steps do not set keep their current values. The three version 14 flags
        /// are read last.
        /// </summary>
        public override void ModelToVModelCommon()
        {
            if (reCreate)
            {
                _viewModel.Common = new ViewModel.Common(_viewModel);
            }
            ModelToVModelCommonInfo();
            ModelToVModelCommonPassword();
            ModelToVModelCommonTimeSource();
            ModelToVModelCommonCommonAskTime();
            ModelToVModelCommonSyncENLZ();
            ModelToVModelCommonBaseSim();
            ModelToVModelCommonUseRs232asDI();
            ModelToVModelCommonIsSimulatedGps();
        }
        #endregion

        #region gprs
        public virtual void ModelToVModelGprsCommonStringOfLocation(TROM_gprs_settings mgprs, Gprs gprs)
        {
            gprs.common.StringOfLocation = mgprs.string_of_location;
        }

        public virtual void ModelToVModelGprsCommonPassword(TROM_gprs_settings mgprs, Gprs gprs)
        {
            gprs.common.PasswordString = mgprs.password_string;
        }
        public virtual void ModelToVModelGprsCommonUserName(TROM_gprs_settings mgprs, Gprs gprs)
        {
            gprs.common.UserNameString = mgprs.user_name_string;
        }
        public virtual void ModelToVModelGprsCommonShiftFromUTC(TROM_gprs_settings mgprs, Gprs gprs)
        {
            gprs.common.ShiftFromUTC = mgprs.shift_from_UTC;
        }
        public virtual void ModelToVModelGprsCommonTcpWithoutReceiveTimeout(TROM_gprs_settings mgprs, Gprs gprs)
        {
            gprs.common.TcpWithoutReceiveTimeout = mgprs.TCP_without_receive_Timeout;
        }
        public virtual void ModelToVModelGprsCommonInternetAttemptCount(TROM_gprs_settings mgprs, Gprs gprs)
        {
            gprs.common.InternetAttemptCount = mgprs.num_Init_to_next_sim;
        }
        public virtual void ModelToVModelGprsCommonInternetAttemptTimeout(TROM_gprs_settings mgprs, Gprs gprs)
        {
            gprs.common.InternetAttemptTimeout = mgprs.num_seconds_in_PPP_to_next_sim;
        }

        /// <summary>
        /// A new GprsCommon is also created when none exists yet, which covers a Gprs whose common
        /// part was never set.
        /// </summary>
        public override void ModelToVModelGprsCommon(TROM_gprs_settings mgprs, Gprs gprs)
        {
            if (reCreate || gprs.common == null)
            {
                gprs.common = new ViewModel.GprsCommon(_viewModel, gprs);
            }
            ModelToVModelGprsCommonStringOfLocation(mgprs, gprs);
            ModelToVModelGprsCommonPassword(mgprs, gprs);
            ModelToVModelGprsCommonUserName(mgprs, gprs);
            ModelToVModelGprsCommonShiftFromUTC(mgprs, gprs);
            ModelToVModelGprsCommonTcpWithoutReceiveTimeout(mgprs, gprs);
            ModelToVModelGprsCommonInternetAttemptCount(mgprs, gprs);
            ModelToVModelGprsCommonInternetAttemptTimeout(mgprs, gprs);
        }

        public override void ModelToVModelGprsMain(TROM_gprs_settings mgprs, Gprs gprs)
        {
            ModelToVModelGprsCommon(mgprs, gprs);
            ModelToVModelGprsPing(mgprs, gprs);
            ModelToVModelGprsCommandSettings(mgprs, gprs);
            ModelToVModelGprsModemSettings(mgprs, gprs);
            ModelToVModelGprsStates(mgprs, gprs);
        }
        /// <summary>
        /// With reCreate the collection is replaced; otherwise existing entries are reused and
        /// overwritten by position. The number of slots is limited both by the SIM count for the
        /// settings version and by the length of the model list. Without reCreate, entries beyond
        /// that limit stay in the collection unchanged.
        /// </summary>
        public override void ModelToVModelGprs()
        {
            if (reCreate)
            {
                _viewModel.GprsSettings = new System.Collections.ObjectModel.ObservableCollection<Gprs>();
            }
            for (int i = 0; i < Encm3V5Constants.simCardCount(_viewModel.SettingsVersion); i++)
            {
                if (i < _model.gprs_settings_list.Count)
                {
                    // This new Gprs is kept only when the collection has no entry at this position
                    // yet.
                    Gprs g = new Gprs();
                    if (_viewModel.GprsSettings.Count > i)
                    {
                        g = _viewModel.GprsSettings[i];
                    }
                    ModelToVModelGprsMain(_model.gprs_settings_list[i], g);
                    // Slots are visited in order, so a missing entry always belongs at the end of
                    // the collection, and the new Gprs is added only after it has been filled. For
                    // example, with 1 existing entry and 2 model records, slot 0 is updated and
                    // slot 1 is appended.
                    if ((_viewModel.GprsSettings.Count == i))
                    {
                        _viewModel.GprsSettings.Add(g);
                    }
                }
            }
        }
        #endregion gprs

        #region devices

        /// <summary>
        /// Unpacks the request-type flags from the password bytes by reading bit i % 8 of byte i /
        /// 8: byte 0 = 5 gives true, false, true, then false for the rest of that byte. The flag
        /// list is not rebuilt, so its current length decides how many bits are read, and the
        /// password array must cover them.
        /// </summary>
        public virtual void ModelToVModelDeviceCe30x(Ce30xDevice device, Theading_device heading_device)
        {
            // The address is copied directly, so a null in the model becomes null here.
            device.AddressASCII = heading_device.addressAscii;
            for (int i = 0; i < device.ListRequestType.Count; i++)
            {
                int ByteIndex = i / 8;
                int BitIndex = i % 8;
                device.ListRequestType[i].IsEnable = Convert.ToBoolean((heading_device.password[ByteIndex] >> BitIndex) & 1);
            }
        }

        /// <summary>
        /// Ethernet settings are read first for any device on an Ethernet port, whatever its type.
        /// A type without a branch below gets no further conversion here.
        /// </summary>
        public override void ModelToVModelDeviceSpecific(Device device, Theading_device heading_device)
        {
            if (device.IsEthernetPort)
            {
                ModelToVModelDeviceEthernet(device, heading_device);
            }
            if (device.Type == TypePollingDeviceEnum.Goose)
            {
                ModelToVModelDeviceGooseSubscriber((GooseDevice)device, heading_device);
                ModelToVModelDeviceGooseSubscriberExternalParameters((GooseDevice)device, heading_device);
            }
            else if (device.Type == TypePollingDeviceEnum.ModbusIed)
            {
                ModelToVModelDeviceModbusIed((ModbusDevice)device, heading_device);
            }
            else if (device.Type == TypePollingDeviceEnum.A1800)
            {
                ModelToVModelDeviceA1800((A1800Device)device, heading_device);
            }
            else if (device.Type == TypePollingDeviceEnum.Sirius)
            {
                ModelToVModelDeviceSirius((SiriusDevice)device, heading_device);
            }
            else if (device.Type == TypePollingDeviceEnum.Iec101)
            {
                ModelToVModelDeviceIec101((Iec101Device)device, heading_device);
            }
            else if (device.Type == TypePollingDeviceEnum.Internal)
            {
                ModelToVModelDeviceInternal((InternalDevice)device, heading_device);
            }
            else if (device.Type == TypePollingDeviceEnum.Iec103Ied)
            {
                ModelToVModelDeviceIec103((Iec103Device)device, heading_device);
            }
            else if (device.Type == TypePollingDeviceEnum.Ce6850m)
            {
                ModelToVModelDeviceCe6850m((Ce6850mDevice)device, heading_device);
            }
            else if (device.Type == TypePollingDeviceEnum.Ce30x)
            {
                ModelToVModelDeviceCe30x((Ce30xDevice)device, heading_device);
            }
            else if (device.Type == TypePollingDeviceEnum.Mercury20x)
            {
                ModelToVModelDeviceMercurySinglePhase((Mercury20xDevice)device, heading_device);
            }
            else if (device.Type == TypePollingDeviceEnum.Iec61850)
            {
                ModelToVModelDeviceIec61850((Iec61850Device)device, heading_device);
            }
        }
        #endregion devices

        #region iec61850Model

        /// <summary>
        /// Takes element type of each ParametersTu entry's ListTu and returns the first one whose
        /// first RTU address equals valueIndex, or null when none matches. Every ListTu must have
        /// an element at that position, and each control must have at least one RTU address.
        /// Callers pass 0 for the On control and 1 for the Off control. A stored 0 is looked up
        /// like any other index and matches a control whose first address is 0, if one exists.
        /// </summary>
        public ParameterAddressTu ModelToVModelIec61850ModelCDC_Node_GetControl(int type, ushort valueIndex)
        {
            List<ParameterAddressTuDouble> TuList = _viewModel.ChannelsAdressing.ParametersTu.ToList();
            return TuList.Select(x => x.ListTu[type])
                                                .Where(x => x.AddressesRtu[0] == valueIndex)
                                                .FirstOrDefault();
        }

        public override void ModelToVModelIec61850ModelCDC_Node_GGIO_SPCSO(TIec61850ModelCDC_SPC_Settings nodeM, ViewModel.Iec61850.SinglePointControl nodeVM)
        {
            // The device reference is the ParentDevice of the matched control and stays null when
            // the lookup finds nothing.
            nodeVM.DeviceOnRef = ModelToVModelIec61850ModelCDC_Node_GetControl(0, nodeM.ValueIndex)?.ParentDevice;
            nodeVM.ValueOnRef = ModelToVModelIec61850ModelCDC_Node_GetControl(0, nodeM.ValueIndex);
            nodeVM.DeviceOffRef = ModelToVModelIec61850ModelCDC_Node_GetControl(1, nodeM.Value2Index)?.ParentDevice;
            nodeVM.ValueOffRef = ModelToVModelIec61850ModelCDC_Node_GetControl(1, nodeM.Value2Index);
        }

        public override void ModelToVModelIec61850ModelCDC_Node_GGIO_DPCSO(TIec61850ModelCDC_DPC_Settings nodeM, ViewModel.Iec61850.DPC nodeVM)
        {
            nodeVM.DeviceOnRef = ModelToVModelIec61850ModelCDC_Node_GetControl(0, nodeM.ValueIndex)?.ParentDevice;
            nodeVM.ValueOnRef = ModelToVModelIec61850ModelCDC_Node_GetControl(0, nodeM.ValueIndex);
            nodeVM.DeviceOffRef = ModelToVModelIec61850ModelCDC_Node_GetControl(1, nodeM.Value2Index)?.ParentDevice;
            nodeVM.ValueOffRef = ModelToVModelIec61850ModelCDC_Node_GetControl(1, nodeM.Value2Index);
        }

        public override void ModelToVModelIec61850ModelCDC_Node_CSWI_Pos(TIec61850ModelCDC_DPC_Settings nodeM, ViewModel.Iec61850.DPC nodeVM)
        {
            // Node names are copied as plain strings, so the view model gets names rather than the
            // node objects whose paths the reverse conversion reads.
            nodeVM.InterlockingNodeName = nodeM.InterlockingLnName;
            nodeVM.SwitchingNodeName = nodeM.SwitchingLnName;
            nodeVM.DeviceOnRef = ModelToVModelIec61850ModelCDC_Node_GetControl(0, nodeM.ValueIndex)?.ParentDevice;
            nodeVM.ValueOnRef = ModelToVModelIec61850ModelCDC_Node_GetControl(0, nodeM.ValueIndex);
            nodeVM.DeviceOffRef = ModelToVModelIec61850ModelCDC_Node_GetControl(1, nodeM.Value2Index)?.ParentDevice;
            nodeVM.ValueOffRef = ModelToVModelIec61850ModelCDC_Node_GetControl(1, nodeM.Value2Index);
        }
        #endregion iec61850Model
    }
}
