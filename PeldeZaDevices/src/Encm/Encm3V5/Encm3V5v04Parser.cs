/*
 * Converts device settings both ways between the stored configuration model (Theading_device
 * records) and the editing view model, extending Encm3V5v03Parser. Reading dispatches on device
 * type to per-type readers and rebuilds channel addressing. Sum-internal devices are filled only
 * after that, because their inputs are found by RTU address among parameters that must already
 * exist. Writing fills each heading record in a fixed order and ends with the type-specific part;
 * for sum-internal devices it builds TS and TI sum tables whose element lists hold the first RTU
 * address of each input. Both directions work on the inherited _model and _viewModel fields.
 */
using System.Collections.Generic;
using System.Linq;
using PeldeZa.Devices.Encm.Encm3V5.Model;
using PeldeZa.Devices.Encm.Encm3V5.ViewModel;
using PeldeZa.Extensions;
using Device = PeldeZa.Devices.Encm.Encm3V5.ViewModel.Device;
using SumInternalDevice = PeldeZa.Devices.Encm.Encm3V5.ViewModel.SumInternalDevice;

namespace PeldeZa.Devices.Encm.Encm3V5
{
    /// <summary>
    /// Overrides the type dispatch, parameter counts, parameter building, port and main-record
    /// steps, and adds Ce6850m and sum-internal handling; the remaining steps come from
    /// Encm3V5v03Parser.
    /// </summary>
    public class Encm3V5v04Parser : Encm3V5v03Parser
    {
        #region Model
        /// <summary>
        /// Copies the ASCII address as stored, with no null handling; the writer
        /// VModelToModelDeviceCe6850m turns null into an empty string on the way back.
        /// </summary>
        public virtual void ModelToVModelDeviceCe6850m(Ce6850mDevice device, Theading_device heading_device)
        {
            device.AddressASCII = heading_device.addressAscii;
        }

        /// <summary>
        /// Each branch casts device to the class matching its Type, so a Type that disagrees with
        /// the concrete class throws InvalidCastException. SumInternal has no branch here;
        /// ModelToVModelDevicesSumInternal fills it after all parameters are built. Types not
        /// listed get no specific settings.
        /// </summary>
        public override void ModelToVModelDeviceSpecific(Device device, Theading_device heading_device)
        {
            if (device.Type == TypePollingDeviceEnum.Goose)
            {
                // Goose devices need two passes: the subscriber settings first, then the external
                // parameters.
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
        }

        /// <summary>
        /// Parameter counts are read only for these five types, in the order TS, TS-oprosa, TI, TU;
        /// every other type is skipped.
        /// </summary>
        public override void ModelToVModelDeviceNumParameters(Device device, Theading_device heading_device)
        {
            if (device.Type == TypePollingDeviceEnum.Iec101 || 
                device.Type == TypePollingDeviceEnum.Iec103Ied || 
                device.Type == TypePollingDeviceEnum.ModbusIed || 
                device.Type == TypePollingDeviceEnum.Goose ||
                device.Type == TypePollingDeviceEnum.SumInternal)
            {
                ModelToVModelDeviceNumParametersTs(device, heading_device);
                ModelToVModelDeviceNumParametersTsOprosa(device, heading_device);
                ModelToVModelDeviceNumParametersTi(device, heading_device);
                ModelToVModelDeviceNumParametersTu(device, heading_device);
            }
        }

        public virtual void ModelToVModelDeviceSumInternalTsSetting(SumInternalDevice device, Theading_device heading_device)
        {
            // If SumDevice is null, the lifted comparison i < null is false and the loop does not
            // run. Entries beyond num_TC are not read: with num_summ_TC 5 and num_TC 3, only
            // entries 0 to 2 are applied.
            for (int i = 0; i < heading_device.SumDevice?.summ_TC.num_summ_TC; i++)
            {
                if (i >= heading_device.num_TC) break;
                var tc = heading_device.SumDevice.summ_TC.index_Sequence_internal_TC[i];
                // Entry i maps to slot i, so ParametersLogicDI must have at least as many items
                // and each must be the TS sum type.
                var parameterVM = (SumInternalDeviceParameterAddressTs)device.ParametersLogicDI[i];
                parameterVM.LogicalType = tc.deistvie;
                // Convert.ToBoolean on the stored byte yields true for any nonzero value.
                parameterVM.InversionParameters = System.Convert.ToBoolean(tc.invert_input_TC);
                parameterVM.InversionResult = System.Convert.ToBoolean(tc.invert_output_TC);
                parameterVM.SourceParameters = tc.get_TC_from_TC_oprosa;
                bool isFind = false;
                // An address with no match is dropped, so ListInputParameters can end up shorter
                // than Adr_element. The first match wins: a parameter in an earlier device with
                // the same first RTU address hides any later one.
                foreach (ushort address in tc.Adr_element)
                {
                    isFind = false;
                    // The stored address is the first RTU address of a used parameter of the source
                    // type, searched across main devices and then reserve devices.
                    // The combined main-plus-reserve list is rebuilt for every address.
                    var devices = _viewModel.Devices.ListDevices.Concat(_viewModel.Devices.ListReserveDevices).ToList();
                    foreach (Device dev in devices)
                    {
                        foreach (var p in dev.Parameters
                            .Where(p => p.ParameterType == parameterVM.SourceParametersType)
                            .Where(p => p.IsUse))
                        {
                            // Only the first RTU address is compared, so each searched parameter
                            // needs at least one entry in AddressesRtu.
                            if (p.AddressesRtu[0] == address)
                            {
                                parameterVM.ListInputParameters.Add(new SumInternalDeviceInputParameter { InputParameter = p });
                                isFind = true;
                                break;
                            }
                        }
                        if (isFind) break;
                    }
                }
            }
        }

        /// <summary>
        /// A direct copy of the integer and float coefficients, mirrored by
        /// VModelToModelDeviceSumInternalTiSettingInternalParameterCoefficients.
        /// </summary>
        public virtual void ModelToVModelDeviceSumInternalTiSettingCoefficients(SumInternalDeviceParameterAddressTi parameterVM, TSequence_internal_parameters parameterM)
        {
            parameterVM.CoefficientInt = parameterM.long_koeff;
            parameterVM.CoefficientFloat = parameterM.float_koeff;
        }

        /// <summary>
        /// Resolves each stored address against used TI parameters of main devices only; unlike the
        /// TS reader, reserve devices are not searched. Each match is wrapped in a new element
        /// bound to _viewModel and appended in stored order; unmatched addresses are skipped.
        /// </summary>
        public virtual void ModelToVModelDeviceSumInternalTiSetting_AdrElement(SumInternalDeviceParameterAddressTi parameterVM, TSequence_internal_parameters parameterM)
        {
            bool isFind = false;
            foreach (ushort address in parameterM.Adr_element)
            {
                isFind = false;
                foreach (Device dev in _viewModel.Devices.ListDevices)
                {
                    foreach (var p in dev.Parameters
                        .Where(p => p.ParameterType == ParameterTypeEnum.Ti)
                        .Where(p => p.IsUse))
                    {
                        if (p.AddressesRtu[0] == address)
                        {
                            var newParameter = new SumInternalDeviceParameterAddressTiElement(_viewModel, p);
                            parameterVM.ListSumParameters.Add(newParameter);
                            isFind = true;
                            break;
                        }
                    }
                    if (isFind) break;
                }
            }
        }

        public virtual void ModelToVModelDeviceSumInternalTiSetting(SumInternalDevice device, Theading_device heading_device)
        {
            // A null SumDevice gives no iterations. Entry i maps to ParametersAI[i], so that list
            // must hold at least num_summ_parameters items of the TI sum type.
            for (int i = 0; i < heading_device.SumDevice?.summ_parameters.num_summ_parameters; i++)
            {
                var parameterM = heading_device.SumDevice.summ_parameters.index_Sequence_internal_parameters[i];
                var parameterVM = (SumInternalDeviceParameterAddressTi)device.ParametersAI[i];
                // float_group and delitel are read back into ValueType and FactorType, the reverse
                // of the byte casts used when writing.
                parameterVM.ValueType = parameterM.float_group;
                parameterVM.FactorType = parameterM.delitel;
                ModelToVModelDeviceSumInternalTiSettingCoefficients(parameterVM, parameterM);
                ModelToVModelDeviceSumInternalTiSetting_AdrElement(parameterVM, parameterM);
            }
        }

        /// <summary>
        /// The TS and TI halves are independent; each reads its own table from SumDevice.
        /// </summary>
        public virtual void ModelToVModelDeviceSumInternal(SumInternalDevice device, Theading_device heading_device)
        {
            ModelToVModelDeviceSumInternalTsSetting(device,heading_device);
            ModelToVModelDeviceSumInternalTiSetting(device, heading_device);
        }

        public virtual void ModelToVModelDevicesSumInternal()
        {
            // Heading records with type_device 26 and name_device 0 are paired by position with
            // the SumInternal view-model devices: record i goes to device i.
            var headingDevices = _model.heading_devices.Where(d => d.type_device == 26).Where(d => d.name_device == 0).ToList();
            var devices = _viewModel.Devices.ListDevices.Where(d => d.Type == TypePollingDeviceEnum.SumInternal).ToList();
            for (int i = 0; i < headingDevices.Count; i++)
            {
                // With 3 records and 2 devices, records 0 and 1 are applied and record 2 is
                // ignored; extra devices keep their current settings.
                if (i < devices.Count)
                    ModelToVModelDeviceSumInternal((SumInternalDevice)devices[i], headingDevices[i]);
            }
        }

        /// <summary>
        /// Start addresses are passed by ref so each block continues numbering where the previous
        /// one stopped; only the TS-oprosa counter is carried into the reserve and TS-oprosa steps.
        /// Sum-internal setup runs last because it looks up parameters these steps create.
        /// </summary>
        public override void ModelToVModelDeviceParameters()
        {
            int startAdrTs = 0;
            int startAdrTi = 0;
            int startAdrTc = 0;
            int startAdrTu = 0;
            int startAdrTsOprosa = 0;

            // With reCreate the whole addressing object is replaced; otherwise it is kept and only
            // its parameter list is emptied. Channel names are refilled in both cases, in
            // ChannelsSetting order.
            if (reCreate) _viewModel.ChannelsAdressing = new ChannelsAdressing(_viewModel);
            else _viewModel.ChannelsAdressing.ParametersAdressing.Clear();
            _viewModel.ChannelsAdressing.ListChannelName.Clear();
            _viewModel.ChannelsSetting.Channels.Select(c => c.Name).ForEach(n => _viewModel.ChannelsAdressing.ListChannelName.Add(n));
           
            // The flag stays raised during the bulk filling and is lowered before one
            // CheckAllAddressing over the finished state.
            _viewModel.ChannelsAdressing.NotCheckAddresses = true;
            ModelToVModelDeviceParametersMain(ref startAdrTs, ref startAdrTi, ref startAdrTu, ref startAdrTc, ref startAdrTsOprosa);
            ModelToVModelDeviceParametersReserve(ref startAdrTsOprosa); 
            ModelToVModelDeviceParametersTsOprosa(ref startAdrTsOprosa);
            _viewModel.ChannelsAdressing.UpdateParameters();
            _viewModel.ChannelsAdressing.NotCheckAddresses = false;
            _viewModel.ChannelsAdressing.CheckAllAddressing();

            // настраиваем SumInternalDevice если есть настройки для него в модели
            ModelToVModelDevicesSumInternal();
        }
        #endregion Model

        #region VModel
        /// <summary>
        /// Internal and SumInternal devices always get port value 6 without any interface lookup.
        /// Any other device stores the Index of its Port within the list from Encm3V5Features; if
        /// Port is not in that list, IndexOf returns -1 and 0 is stored.
        /// </summary>
        public override void VModelToModelDevicePort(Theading_device heading_device, Device device)
        {
            if (device.Type == TypePollingDeviceEnum.Internal)
            {
                heading_device.port.port = 6;
                return;
            }

            if (device.Type == TypePollingDeviceEnum.SumInternal)
            {
                heading_device.port.port = 6;
                return;
            }

            var listPort = Encm3V5Features.GetListDeviceInterfacePort(_viewModel, device);
            int indexBd = listPort.IndexOf(device.Port);
            heading_device.port.port = (byte)(indexBd >= 0 ? listPort[indexBd].Index : 0); 
        }

        /// <summary>
        /// Fills one TS sum entry. num_internal_TC keeps only the low byte of the input count, so
        /// 300 inputs store 44. init_TC is always written as 0.
        /// </summary>
        public virtual void VModelToModelDeviceSumInternalTsSettingInternalParameter(
            SumInternalDeviceParameterAddressTs parameterVM, TSequence_internal_TC parameterM)
        {
            parameterM.num_internal_TC = (byte)(parameterVM.ListInputParameters.Count & 0xFF);
            parameterM.init_TC = 0;
            parameterM.invert_input_TC = System.Convert.ToByte(parameterVM.InversionParameters);
            parameterM.invert_output_TC = System.Convert.ToByte(parameterVM.InversionResult);
            // LogicalType goes out as a byte in deistvie, which the reader assigns back to
            // LogicalType.
            parameterM.deistvie = System.Convert.ToByte(parameterVM.LogicalType);
            // Set to 1 only when the first input is a TsOprosa parameter; an empty list makes
            // FirstOrDefault null, the comparison false, and the value 0.
            parameterM.get_TC_from_TC_oprosa =
                (byte)(parameterVM.ListInputParameters.FirstOrDefault()?.InputParameter?.ParameterType ==
                       ParameterTypeEnum.TsOprosa ? 1 : 0);
            parameterM.Adr_element = new List<ushort>();
            // The address list is capped both by the input count and by max_support_device for the
            // current SettingsVersion, so num_internal_TC can exceed the number of stored
            // addresses.
            for (int i = 0; i < Encm3V5Constants.max_support_device(_viewModel.SettingsVersion); i++)
            {
                if (i >= parameterVM.ListInputParameters.Count) break;
                // The first RTU address is stored here. The reader for TS resolves Adr_element by
                // the same RTU address.
                parameterM.Adr_element.Add(parameterVM.ListInputParameters[i].InputParameter.AddressesRtu[0]);
            }
        }

        public virtual void VModelToModelDeviceSumInternalTsSetting(SumInternalDevice device,
            Theading_device heading_device)
        {
            // ??= keeps an existing SumDevice, so a TI table already written into it survives;
            // summ_TC itself is always replaced.
            heading_device.SumDevice ??= new TSumInternalDevice();
            heading_device.SumDevice.summ_TC = new Tsumm_TC();
            // zagolovok and identifikator are fixed values; the TI table uses the same zagolovok
            // with identifikator 6.
            heading_device.SumDevice.summ_TC.zagolovok = 25605;
            // The count includes only used entries, and the list below holds only the used entries
            // up to 64, in order, as num_TC counts only used TS. A reader that takes the first
            // num_summ_TC entries therefore reaches every used entry.
            heading_device.SumDevice.summ_TC.num_summ_TC =
                (byte)(device.ParametersLogicDI.Count(x => x.IsUse) & 0xFF);
            heading_device.SumDevice.summ_TC.identifikator = 8;
            heading_device.SumDevice.summ_TC.index_Sequence_internal_TC = new List<TSequence_internal_TC>();
            var usedLogicDI = device.ParametersLogicDI.Where(x => x.IsUse).ToList();
            for (int i = 0; i < 64; i++)             
            {
                if (i >= usedLogicDI.Count)  break;
                var parameterM = new TSequence_internal_TC();
                // Each used slot is cast to the TS sum type before it is written, so a used slot
                // of another class throws InvalidCastException.
                VModelToModelDeviceSumInternalTsSettingInternalParameter((SumInternalDeviceParameterAddressTs)usedLogicDI[i], parameterM);
                heading_device.SumDevice.summ_TC.index_Sequence_internal_TC.Add(parameterM);
            }            
        }

        /// <summary>
        /// A direct copy of both coefficients, mirrored by
        /// ModelToVModelDeviceSumInternalTiSettingCoefficients.
        /// </summary>
        public virtual void VModelToModelDeviceSumInternalTiSettingInternalParameterCoefficients(
            SumInternalDeviceParameterAddressTi parameterVM, TSequence_internal_parameters parameterM)
        {
            parameterM.long_koeff = parameterVM.CoefficientInt;
            parameterM.float_koeff = parameterVM.CoefficientFloat;
        }

        /// <summary>
        /// Fills one TI sum entry. num_internal_parameters keeps the low byte of the element count,
        /// and the address list is capped by max_support_device, as in the TS writer.
        /// </summary>
        public virtual void VModelToModelDeviceSumInternalTiSettingInternalParameter(
            SumInternalDeviceParameterAddressTi parameterVM, TSequence_internal_parameters parameterM)
        {
            parameterM.num_internal_parameters = (byte)(parameterVM.ListSumParameters.Count & 0xFF);
            parameterM.float_group = (byte)parameterVM.ValueType;
            parameterM.delitel = (byte)parameterVM.FactorType;

            VModelToModelDeviceSumInternalTiSettingInternalParameterCoefficients(parameterVM, parameterM);
            parameterM.Adr_element = new List<ushort>();
            for (int i = 0; i < Encm3V5Constants.max_support_device(_viewModel.SettingsVersion); i++)
            {
                if (i >= parameterVM.ListSumParameters.Count) break;
                // Each element contributes its parameter's first RTU address, which
                // ModelToVModelDeviceSumInternalTiSetting_AdrElement matches against main-device
                // TI parameters.
                parameterM.Adr_element.Add(parameterVM.ListSumParameters[i].Parameter.AddressesRtu[0]);
            }
        }

        public virtual void VModelToModelDeviceSumInternalTiSetting(SumInternalDevice device, Theading_device heading_device)
        {
            // Same effect as ??= in the TS writer: an existing SumDevice and its TS table are
            // kept.
            if (heading_device.SumDevice == null) heading_device.SumDevice = new TSumInternalDevice();
            heading_device.SumDevice.summ_parameters = new Tsumm_parameters();
            heading_device.SumDevice.summ_parameters.zagolovok = 25605;
            heading_device.SumDevice.summ_parameters.num_summ_parameters =
                (byte)(device.ParametersAI.Count(x => x.IsUse) & 0xFF);
            heading_device.SumDevice.summ_parameters.identifikator = 6;
            heading_device.SumDevice.summ_parameters.index_Sequence_internal_parameters =
                new List<TSequence_internal_parameters>();
            // Entries are written by position from ParametersAI, at most 64, so entry i
            // corresponds to ParametersAI[i], the same mapping the TI reader uses.
            for (int i = 0; i < 64; i++)
            {
                if (i >= device.ParametersAI.Count) break;
                var parameterM = new TSequence_internal_parameters();
                VModelToModelDeviceSumInternalTiSettingInternalParameter((SumInternalDeviceParameterAddressTi)device.ParametersAI[i], parameterM);
                heading_device.SumDevice.summ_parameters.index_Sequence_internal_parameters.Add(parameterM);
            }
        }

        /// <summary>
        /// Either half may run first, since both create SumDevice only when it is missing and then
        /// replace just their own table.
        /// </summary>
        public virtual void VModelToModelDeviceSumInternal(Theading_device heading_device, SumInternalDevice device)
        {
            VModelToModelDeviceSumInternalTsSetting(device, heading_device);
            VModelToModelDeviceSumInternalTiSetting(device, heading_device);
        }

        public virtual void VModelToModelDeviceCe6850m(Theading_device heading_device, Ce6850mDevice device)
        {
            // Null or empty both become string.Empty, so the model field never receives null.
            heading_device.addressAscii = string.IsNullOrEmpty(device.AddressASCII) ? string.Empty : device.AddressASCII;
        }

        /// <summary>
        /// Mirrors the reading dispatch, and here SumInternal is written inline as well. The casts
        /// need Type to match the concrete class.
        /// </summary>
        public virtual void VModelToModelDeviceSpecific(Theading_device heading_device, Device device)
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
            // Every type except Iec101 then gets the generic parameter write.
            if (device.Type != TypePollingDeviceEnum.Iec101) { VModelToModelDeviceParameters(heading_device, device); }
        }

        /// <summary>
        /// A fresh TDevice is created first, so port fields from an earlier write do not carry
        /// over. The steps run in this fixed order, with the type-specific part last.
        /// </summary>
        public override void VModelToModelDeviceMain(Theading_device heading_device, Device device)
        {
            heading_device.port = new TDevice();
            VModelToModelDeviceDescription(heading_device, device);
            VModelToModelDevicePort(heading_device, device);
            VModelToModelDeviceTimeoutAfterReceive(heading_device, device);
            VModelToModelDeviceDisablePoll(heading_device, device);
            VModelToModelDeviceEnable101(heading_device, device);
            VModelToModelDeviceSynch(heading_device, device);
            VModelToModelDeviceFarDeviceMaskOr(heading_device, device);
            VModelToModelDeviceDisableTsOprosa(heading_device, device);
            VModelToModelDeviceType(heading_device, device);
            VModelToModelDeviceIec101(heading_device, device);
            // reserveDevice is the same object as device, so the reserve, start-address and count
            // steps receive it in both arguments.
            Device reserveDevice = device;
            VModelToModelDeviceReserve(heading_device, device, reserveDevice);
            VModelToModelDeviceStartAdrParameters(heading_device, device, reserveDevice);  
            VModelToModelDeviceNumParameters(heading_device, device, reserveDevice);
            VModelToModelDeviceIP(heading_device, device);
            VModelToModelDevicePassword(heading_device, device);
            VModelToModelDeviceSpecific(heading_device, device);
        }
        #endregion VModel
    }
}
