/*
 * Converts a version 16 device configuration in both directions between the binary-style settings
 * model and the editing view model. It extends the version 15 parser and reworks the device info,
 * the reserving flags, the per-device dispatch and the port mapping. It adds the Ce6850m ASCII
 * address and the internal summing device, which combines inputs from other devices. For each
 * summing slot, the read direction looks up the stored RTU addresses among the parameters already
 * loaded on the view model's devices. The write direction rebuilds the model's summing tables from
 * scratch on every call and then writes the device parameters.
 */
using System;
using System.Linq;
using PeldeZa.Devices.Encs.Encs3mV2.Model;
using PeldeZa.Devices.Encs.Encs3mV2.ViewModel;
using PeldeZa.Extensions;

namespace PeldeZa.Devices.Encs.Encs3mV2
{
    public class Encs3mV2V16Parser : Encs3mV2V15Parser
    {
        /// <summary>
        /// Fills the view model's device header from the model. The device type name comes from the
        /// driver chosen by the firmware version, and the hardware suffix is appended afterwards.
        /// When the model has no information block, a new one is built from the version, serial
        /// number and device ID; otherwise the model's own block is shared by reference.
        /// UpdateDeviceVersion runs last so it sees the final name and information.
        /// </summary>
        public override void ModelToVModelInfo()
        {


            _viewModel.deviceInfo = _model.deviceInfo;
            _viewModel.DeviceName = Encs3mV3Driver.GetDriver((Encs3mV2Version)_model.deviceInfo.version.ver_proshivka).DeviceTypeName;
            _viewModel.DeviceVersion = string.Format("(v{0})", _model.deviceInfo.version.ver_proshivka);
            if (_model.deviceInformation == null)
            {
                _viewModel.deviceInformation = new Encs3mV2Information(_model.deviceInfo.version);
                _viewModel.deviceInformation.serialNumber = _model.SerialNumber;
                _viewModel.deviceInformation.deviceId = _model.deviceInfo.DeviceID;
                // A zero ID is replaced with a fixed value, so a newly built information block
                // never keeps zero.
                if (_viewModel.deviceInformation.deviceId == 0)
                {
                    _viewModel.deviceInformation.deviceId = 854909739; //совместимость со старыми значениями
                }
            }
            else
            {
                _viewModel.deviceInformation = _model.deviceInformation;
            }
            _viewModel.DeviceName = _viewModel.DeviceName + " (hw 3.2)";
            _viewModel.UpdateDeviceVersion();

        }

        /// <summary>
        /// The model stores "disable in slave" bytes, while the view model shows "enable" flags, so
        /// each slave flag is negated on read. For example, a Disable_eth1_in_Slave byte of 1 gives
        /// EnableSlaveReservingEthernet1 = false. MAIN is copied without negation.
        /// </summary>
        public override void ModelToVModelCommonReserving()
        {
            _viewModel.Common.MainReserving = Convert.ToBoolean(_model.EnableDisable.MAIN);
            _viewModel.Common.EnableSlaveReservingEthernet1 = Convert.ToBoolean(_model.EnableDisable.Disable_eth1_in_Slave) == false;
            _viewModel.Common.EnableSlaveReservingEthernet2 = Convert.ToBoolean(_model.EnableDisable.Disable_eth2_in_Slave) == false;
            _viewModel.Common.EnableSlaveReservingGPRS = Convert.ToBoolean(_model.EnableDisable.Disable_gprs_in_Slave) == false;
        }

        /// <summary>
        /// Restores the discrete (Ts) summing slots of one device. The loop runs to the stored slot
        /// count but stops early at num_TC. When SumDevice is null, the lifted comparison with null
        /// is false, so nothing is read.
        /// </summary>
        public virtual void ModelToVModelDeviceSumInternalTsSetting(SumInternalDevice device, Theading_device heading_device)
        {
            for (int indexSource = 0; indexSource < heading_device.SumDevice?.summ_TC.num_summ_TC; indexSource++)
            {
                if (indexSource >= heading_device.num_TC)
                {
                    break;
                }
                TSequence_internal_TC sourceDevice = heading_device.SumDevice.summ_TC.index_Sequence_internal_TC[indexSource];
                // Assumes that the view model already holds a Ts summing parameter at each index
                // being restored.
                var parameterVM = (SumInternalDeviceParameterAddressTs)device.ParametersDI[indexSource];
                parameterVM.LogicalType = sourceDevice.deistvie;
                parameterVM.InversionParameters = Convert.ToBoolean(sourceDevice.invert_input_TC);
                parameterVM.InversionResult = Convert.ToBoolean(sourceDevice.invert_output_TC);
                parameterVM.SourceParameters = sourceDevice.get_TC_from_TC_oprosa;
                var find = false;
                // Each stored address is resolved against the used parameters of the source type,
                // across both main and reserve devices, by matching AddressesRtu[0]. Only the
                // first match is added, and an address with no match is dropped without an entry.
                foreach (var adr_element in sourceDevice.Adr_element)
                {
                    find = false;
                    // The combined device list is rebuilt for every address element, so it
                    // reflects the current main and reserve lists.
                    var allDevices = _viewModel.Devices.ListDevices.Concat(_viewModel.Devices.ListReserveDevices).ToList();
                    foreach (var subDevice in allDevices)
                    {
                        foreach (var subDeviceParameter in subDevice.Parameters.Where(p => p.ParameterType == parameterVM.SourceParametersType).Where(p => p.IsUse))
                        {
                            if (subDeviceParameter.AddressesRtu[0] == adr_element)
                            {
                                parameterVM.ListInputParameters.Add(new SumInternalDeviceInputParameter()
                                {
                                    InputParameter = subDeviceParameter
                                });
                                find = true;
                                break;
                            }
                        }
                        if (find)
                        {
                            break;
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Kept as its own virtual step so a derived parser can change only how the coefficients
        /// are read.
        /// </summary>
        public virtual void ModelToVModelDeviceSumInternalTiSettingCoefficients(SumInternalDeviceParameterAddressTi parameterVM, TSequence_internal_parameters parameterM)
        {
            parameterVM.CoefficientInt = parameterM.long_koeff;
            parameterVM.CoefficientFloat = parameterM.float_koeff;
        }

        /// <summary>
        /// Resolves each stored address of an analog (Ti) summing slot to a used Ti parameter by
        /// its first RTU address and appends a wrapper for it. Unlike the Ts path, only main
        /// devices are searched, not reserve devices, and unmatched addresses are skipped.
        /// </summary>
        public virtual void ModelToVModelDeviceSumInternalTiSetting_AdrElement(SumInternalDeviceParameterAddressTi parameterVM, TSequence_internal_parameters parameterM)
        {
            var find = false;
            foreach (var adr_element in parameterM.Adr_element)
            {
                find = false;
                foreach (var subDevice in _viewModel.Devices.ListDevices)
                {

                    foreach (var subDeviceParameter in subDevice.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Ti).Where(p => p.IsUse))
                    {
                        if (subDeviceParameter.AddressesRtu[0] == adr_element)
                        {
                            var newParameter = new SumInternalDeviceParameterAddressTiElement(_viewModel, subDeviceParameter);
                            parameterVM.ListSumParameters.Add(newParameter);
                            find = true;
                            break;
                        }
                    }
                    if (find)
                    {
                        break;
                    }

                }
            }
        }

        /// <summary>
        /// Restores the analog summing slots, up to the stored count. As in the Ts path, a null
        /// SumDevice makes the comparison false and skips the loop. Each slot gets its value type
        /// and divider first, then the coefficients and then the resolved input list.
        /// </summary>
        public virtual void ModelToVModelDeviceSumInternalTiSetting(SumInternalDevice device, Theading_device heading_device)
        {
            for (int indexSource = 0; indexSource < heading_device.SumDevice?.summ_parameters.num_summ_parameters; indexSource++)
            {
                TSequence_internal_parameters sourceDevice = heading_device.SumDevice.summ_parameters.index_Sequence_internal_parameters[indexSource];
                var parameterVM = (SumInternalDeviceParameterAddressTi)device.ParametersAI[indexSource];
                parameterVM.ValueType = sourceDevice.float_group;
                parameterVM.FactorType = sourceDevice.delitel;
                ModelToVModelDeviceSumInternalTiSettingCoefficients(parameterVM, sourceDevice);
                ModelToVModelDeviceSumInternalTiSetting_AdrElement(parameterVM, sourceDevice);
            }
        }

        public virtual void ModelToVModelDeviceSumInternal(SumInternalDevice device, Theading_device heading_device)
        {

            ModelToVModelDeviceSumInternalTsSetting(device, heading_device);
            ModelToVModelDeviceSumInternalTiSetting(device, heading_device);
        }

        /// <summary>
        /// Pairs the model headers that pass both filters with the view model's SumInternal devices
        /// by position: the first header goes with the first device, and so on. If one list is
        /// longer, its extra entries are ignored; for example, 3 headers and 2 devices restore only
        /// the first two.
        /// </summary>
        public virtual void ModelToVModelDevicesSumInternal()
        {
            var list_model = _model.heading_devices.Where(d => d.type_device == 25).Where(d => d.name_device == 0).ToList();
            var list_vmodel = _viewModel.Devices.ListDevices.Where(d => d.Type == TypePollingDeviceEnum.SumInternal).ToList();
            for (int i = 0; i < list_model.Count; i++)
            {
                if (i < list_vmodel.Count)
                {
                    ModelToVModelDeviceSumInternal((SumInternalDevice)list_vmodel[i], list_model[i]);
                }
            }
        }

        /// <summary>
        /// Rebuilds the channel addressing from the model. The addressing object is recreated when
        /// reCreate is set; otherwise its parameter list is cleared and reused. The channel names
        /// are then copied again from the channel settings. The counters are passed by reference
        /// through the main, reserve and Ts-oprosa steps, so each step continues numbering where
        /// the previous one stopped.
        /// </summary>
        public override void ModelToVModelDeviceParameters()
        {
            int counterMain = 0;
            int counter = 0;
            int counterTsOprosa = 0;
            int counterTsReservingOprosa = 0;
            int counterTiReservingOprosa = 0;
            if (reCreate)
            {
                _viewModel.ChannelsAdressing = new ChannelsAdressing(_viewModel);
            }
            else
            {
                _viewModel.ChannelsAdressing.ParametersAdressing.Clear();
            }
            _viewModel.ChannelsAdressing.ListChannelName.Clear();
            _viewModel.ChannelsSetting.Channels.Select(c => c.Name).ForEach(n => { _viewModel.ChannelsAdressing.ListChannelName.Add(n); });
            // The flag stays raised while the three steps add parameters and is lowered just
            // before the single CheckAllAddressing call over the whole table.
            _viewModel.ChannelsAdressing.NotCheckAddresses = true;
            ModelToVModelDeviceParametersMain(ref counterMain, ref counter, ref counterTsOprosa, ref counterTiReservingOprosa, ref counterTsReservingOprosa);
            ModelToVModelDeviceParametersReserve(ref counterTsReservingOprosa);
            ModelToVModelDeviceParametersTsOprosa(ref counterTsReservingOprosa);
            _viewModel.ChannelsAdressing.UpdateParameters();
            _viewModel.ChannelsAdressing.NotCheckAddresses = false;
            _viewModel.ChannelsAdressing.CheckAllAddressing();
            // Summing devices are restored last because they resolve their inputs against
            // parameters that the steps above have loaded.
            ModelToVModelDevicesSumInternal();
        }

        public virtual void ModelToVModelDeviceCe6850m(Ce6850mDevice device, Theading_device heading_device)
        {
            device.AddressASCII = heading_device.addressAscii;
        }

        /// <summary>
        /// Dispatches the type-specific reading by device type. Each branch casts to the matching
        /// device class, so a device whose Type disagrees with its class would fail the cast. Types
        /// not listed here get no specific reading.
        /// </summary>
        public virtual void ModelToVModelDeviceSpecific(Device device, Theading_device heading_device)
        {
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
            else if (device.Type == TypePollingDeviceEnum.Iec103Ied)
            {
                ModelToVModelDeviceIec103((Iec103Device)device, heading_device);
            }
            else if (device.Type == TypePollingDeviceEnum.Ce6850m)
            {
                ModelToVModelDeviceCe6850m((Ce6850mDevice)device, heading_device);
            }
        }

        /// <summary>
        /// The order matters only at the end: the type-specific data is read before
        /// UpdateParameters refreshes the device from all of the fields set above.
        /// </summary>
        public override void ModelToVModelDeviceMain(Device device, Theading_device heading_device)
        {
            ModelToVModelDeviceDescription(device, heading_device);
            ModelToVModelDevicePort(device, heading_device);
            ModelToVModelDeviceTimeoutAfterReceive(device, heading_device);
            ModelToVModelDeviceDisablePoll(device, heading_device);
            ModelToVModelDeviceEnable101(device, heading_device);
            ModelToVModelDeviceSynch(device, heading_device);
            ModelToVModelDeviceFarDeviceMaskOr(device, heading_device);
            ModelToVModelDeviceDisableTsOprosa(device, heading_device);
            ModelToVModelDeviceIec101(device, heading_device);
            ModelToVModelDeviceReserve(device, heading_device);
            ModelToVModelDeviceNumParameters(device, heading_device);
            ModelToVModelDeviceStartAdrParameters(device, heading_device);
            ModelToVModelDevicePassword(device, heading_device);
            ModelToVModelDeviceIP(device, heading_device);
            ModelToVModelDeviceSpecific(device, heading_device);
            device.UpdateParameters();
        }

        /// <summary>
        /// The inverse of ModelToVModelCommonReserving: each "enable" flag is negated into a
        /// "disable" byte. For example, EnableSlaveReservingGPRS = true writes
        /// Disable_gprs_in_Slave = 0.
        /// </summary>
        public override void VModelToModelGlobalEnableDisableReserving()
        {
            _model.EnableDisable.MAIN = Convert.ToByte(_viewModel.Common.MainReserving);
            _model.EnableDisable.Disable_eth1_in_Slave = Convert.ToByte(_viewModel.Common.EnableSlaveReservingEthernet1 == false);
            _model.EnableDisable.Disable_eth2_in_Slave = Convert.ToByte(_viewModel.Common.EnableSlaveReservingEthernet2 == false);
            _model.EnableDisable.Disable_gprs_in_Slave = Convert.ToByte(_viewModel.Common.EnableSlaveReservingGPRS == false);
        }


        /// <summary>
        /// Summing devices always get a fixed port value and skip the lookup. For other devices,
        /// the port is looked up in the interface list for that device and its list Index is
        /// stored. If the port is not in the list, 0 is written; for example, a port at list
        /// position 2 writes list[2].Index.
        /// </summary>
        public override void VModelToModelDevicePort(Theading_device heading_device, Device device)
        {
            if (device.Type == TypePollingDeviceEnum.SumInternal)
            {
                heading_device.port.Port = 13;
                return;
            }
            var list = Encs3mV2Features.GetListDeviceInterfacePort(_viewModel, device);
            var index = list.IndexOf(device.Port);
            heading_device.port.Port = (byte)(index >= 0 ? list[index].Index : 0);
        }

        /// <summary>
        /// Writes one Ts summing slot. The count comes from the full input list and is masked to a
        /// byte, so 300 inputs would store 44. The address list is rebuilt and holds at most
        /// max_support_device entries for the settings version, in input order.
        /// </summary>
        public virtual void VModelToModelDeviceSumInternalTsSettingInternalParameter(SumInternalDeviceParameterAddressTs parameterVM, TSequence_internal_TC parameterM)
        {
            parameterM.num_internal_TC = (byte)(parameterVM.ListInputParameters.Count & 0xFF);
            parameterM.init_TC = 0;
            parameterM.invert_input_TC = Convert.ToByte(parameterVM.InversionParameters);
            parameterM.invert_output_TC = Convert.ToByte(parameterVM.InversionResult);
            parameterM.deistvie = Convert.ToByte(parameterVM.LogicalType);
            // The source flag follows only the first input's type. An empty input list, or a first
            // input with no parameter, gives 0.
            parameterM.get_TC_from_TC_oprosa = (byte)(parameterVM.ListInputParameters.FirstOrDefault()?.InputParameter?.ParameterType == ParameterTypeEnum.TsOprosa ? 1 : 0);
            parameterM.Adr_element = new System.Collections.Generic.List<ushort>();
            for (int i = 0; i < Encs3mV2Constants.max_support_device(_viewModel.SettingsVersion); i++)
            {
                if (i < parameterVM.ListInputParameters.Count)
                {
                    parameterM.Adr_element.Add(parameterVM.ListInputParameters[i].InputParameter.AddressesRtu[0]);
                }
            }
        }

        /// <summary>
        /// Must run before the Ti step, because it is the one that creates SumDevice when the
        /// header has none. The Ts table is always replaced with a new one, so older entries are
        /// discarded.
        /// </summary>
        public virtual void VModelToModelDeviceSumInternalTsSetting(SumInternalDevice device, Theading_device heading_device)
        {
            heading_device.SumDevice = heading_device.SumDevice ?? new TSumInternalDevice();
            heading_device.SumDevice.summ_TC = new Tsumm_TC();
            // The header count holds only parameters in use, and the entry list below holds only
            // those, up to 64, in order, so the reader reaches every used parameter.
            heading_device.SumDevice.summ_TC.num_summ_TC = (byte)(device.ParametersDI.Count(x => x.IsUse) & 0xFF);
            heading_device.SumDevice.summ_TC.index_Sequence_internal_TC = new System.Collections.Generic.List<TSequence_internal_TC>();
            var usedDI = device.ParametersDI.Where(x => x.IsUse).ToList();
            for (int i = 0; i < 64; i++)
            {
                if (i < usedDI.Count)
                {
                    var index_Sequence_internal_TC = new TSequence_internal_TC();
                    VModelToModelDeviceSumInternalTsSettingInternalParameter((SumInternalDeviceParameterAddressTs)usedDI[i], index_Sequence_internal_TC);
                    heading_device.SumDevice.summ_TC.index_Sequence_internal_TC.Add(index_Sequence_internal_TC);
                }
            }

        }

        /// <summary>
        /// Kept as its own virtual step so a derived parser can change only how the coefficients
        /// are written.
        /// </summary>
        public virtual void VModelToModelDeviceSumInternalTiSettingInternalParameterCoefficients(SumInternalDeviceParameterAddressTi parameterVM, TSequence_internal_parameters parameterM)
        {
            parameterM.long_koeff = parameterVM.CoefficientInt;
            parameterM.float_koeff = parameterVM.CoefficientFloat;
        }

        /// <summary>
        /// Writes one Ti summing slot: the count, the value type, the divider, the coefficients and
        /// the first RTU address of each summed parameter. At most max_support_device addresses are
        /// written; the loop breaks as soon as the list runs out.
        /// </summary>
        public virtual void VModelToModelDeviceSumInternalTiSettingInternalParameter(SumInternalDeviceParameterAddressTi parameterVM, TSequence_internal_parameters parameterM)
        {
            parameterM.num_internal_parameters = (byte)(parameterVM.ListSumParameters.Count & 0xFF);
            parameterM.float_group = (byte)parameterVM.ValueType;
            parameterM.delitel = (byte)parameterVM.FactorType;
            VModelToModelDeviceSumInternalTiSettingInternalParameterCoefficients(parameterVM, parameterM);
            parameterM.Adr_element = new System.Collections.Generic.List<ushort>();
            for (int i = 0; i < Encs3mV2Constants.max_support_device(_viewModel.SettingsVersion); i++)
            {
                if (i >= parameterVM.ListSumParameters.Count)
                {
                    break;
                }
                parameterM.Adr_element.Add(parameterVM.ListSumParameters[i].Parameter.AddressesRtu[0]);
            }
        }

        /// <summary>
        /// Relies on SumDevice having been set by the Ts step; called on its own, it would throw on
        /// a header without one. The stored count covers only used AI parameters, while entries are
        /// written for each AI parameter in list order, up to 64.
        /// </summary>
        public virtual void VModelToModelDeviceSumInternalTiSetting(SumInternalDevice device, Theading_device heading_device)
        {
            heading_device.SumDevice.summ_parameters = new Tsumm_parameters();
            heading_device.SumDevice.summ_parameters.num_summ_parameters = (byte)(device.ParametersAI.Count(x => x.IsUse) & 0xFF);
            heading_device.SumDevice.summ_parameters.index_Sequence_internal_parameters = new System.Collections.Generic.List<TSequence_internal_parameters>();
            for (int i = 0; i < 64; i++)
            {
                if (i < device.ParametersAI.Count)
                {
                    var index_Sequence_internal_parameters = new TSequence_internal_parameters();
                    VModelToModelDeviceSumInternalTiSettingInternalParameter((SumInternalDeviceParameterAddressTi)device.ParametersAI[i], index_Sequence_internal_parameters);
                    heading_device.SumDevice.summ_parameters.index_Sequence_internal_parameters.Add(index_Sequence_internal_parameters);
                }
            }

        }

        /// <summary>
        /// Ts first, then Ti: the Ti step depends on the SumDevice that the Ts step guarantees.
        /// </summary>
        public virtual void VModelToModelDeviceSumInternal(Theading_device heading_device, SumInternalDevice device)
        {
            VModelToModelDeviceSumInternalTsSetting(device, heading_device);
            VModelToModelDeviceSumInternalTiSetting(device, heading_device);
        }

        public virtual void VModelToModelDeviceCe6850m(Theading_device heading_device, Ce6850mDevice device)
        {
            // A null or empty address is stored as an empty string, so the model never receives
            // null.
            heading_device.addressAscii = String.IsNullOrEmpty(device.AddressASCII) ? String.Empty : device.AddressASCII;
        }

        /// <summary>
        /// Dispatches the type-specific writing, including summing devices, which the read-side
        /// dispatch handles separately. The device parameters are then written for every type
        /// except Iec101.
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
            if (device.Type != TypePollingDeviceEnum.Iec101)
            {
                VModelToModelDeviceParameters(heading_device, device);
            }
        }
    }
}
