/*
 * Converts between the stored configuration model of the device and the editing view model,
 * overriding parts of the V21 parser. The conversion handles remote-control (TU) address tables
 * with per-channel enable masks, internal summary telemetry-signal (TS) sequences, device
 * passwords, Ce30x request flags, per-device-type dispatch and channel settings. Each read method
 * (model to view model) has a write counterpart that uses the same encodings. An input address
 * keeps its inversion flag in bit 15. Unused slots hold 0xFF or 0xFFFF. Ce30x request types share
 * the password bytes as a bit set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PeldeZa.Properties;
using PeldeZa.Devices.Encs.Encs3mV2.ViewModel;
using PeldeZa.Devices.Encs.Encs3mV2.Model;

namespace PeldeZa.Devices.Encs.Encs3mV2
{
    /// <summary>
    /// Inherits the V21 parser and overrides only the conversions whose encoding differs here;
    /// every other step falls back to the base class.
    /// </summary>
    public class Encs3mV3V22Parser : Encs3mV3V21Parser
    {
        #region Model to VModel

        #region Device

        #region TS

        /// <summary>
        /// Rebuilds the view-model inputs of each internal summary TS from its stored sequence,
        /// resolving each stored address back to a live parameter object.
        /// </summary>
        public override void ModelToVModelDeviceSumInternalTsSetting(SumInternalDevice device, Theading_device heading_device)
        {
            // Stops at whichever is smaller, the stored sequence count or the device's num_TC, so
            // a stored count larger than the device size is truncated.
            for (int i = 0; i < heading_device.SumDevice.summ_TC.num_summ_TC; i++)
            {
                if (i >= heading_device.num_TC)
                {
                    break;
                }
                var parameterModel = heading_device.SumDevice.summ_TC.index_Sequence_internal_TC[i];
                // Sequence i maps onto ParametersDI[i], so the device's parameters must already
                // exist in the same order as the stored sequences.
                var parameterVM = (SumInternalDeviceParameterAddressTs)device.ParametersDI[i];
                parameterVM.Type = parameterModel.time_deistvie;
                parameterVM.LogicalType = parameterModel.deistvie;
                // DelayType starts as the raw action code and is only overridden below for the
                // init case.
                parameterVM.DelayType = parameterModel.deistvie;
                parameterVM.InversionParameters = Convert.ToBoolean(parameterModel.invert_input_TC);
                parameterVM.InversionResult = Convert.ToBoolean(parameterModel.invert_output_TC);
                parameterVM.SourceParameters = parameterModel.get_TC_from_TC_oprosa;

                bool isFoundParameter = false;
                int index = -1;
                // index counts positions in Adr_element so that element 0 and element 1 can be
                // treated specially.
                foreach (ushort parameterAddress in parameterModel.Adr_element)
                {
                    index += 1;
                    // For logical type 4, the write side stores at element 0 the parameter's own
                    // position among all type 4 parameters, not an input address, so that element
                    // is skipped here.
                    if (parameterModel.time_deistvie == 0 && parameterModel.deistvie == 4 && index == 0)
                    {

                    }
                    else
                    {
                        if (parameterModel.time_deistvie == 1)
                        {
                            // Delay type 4 is not stored directly: the write side encodes it as
                            // action 0 with init_TC = 1, and this decodes it back.
                            if (parameterModel.deistvie == 0 && parameterModel.init_TC == 1)
                            {
                                parameterVM.DelayType = 4;
                            }
                            // The test looks at the current index, so element 1 is always taken
                            // as the delay time.
                            if (index == 1)
                            {
                                parameterVM.DelayTime = parameterAddress;
                                break;
                            }
                        }
                        // Reset for each element so that a failed lookup for one address does not
                        // carry over from the previous element.
                        isFoundParameter = false;
                        // 0xFFFF marks an empty input slot, written by the write side when fewer
                        // inputs exist than slots.
                        if (parameterAddress != 0xFFFF)
                        {
                            // The low 15 bits are the RTU address and bit 15 is the inversion
                            // flag. For example, 0x8005 gives address 5, inverted.
                            int infoLink = parameterAddress & 0x7FFF;
                            bool isInvert = Convert.ToBoolean(parameterAddress >> 15);

                            // Searches both main and reserve devices, so an input may point at a
                            // parameter on either list.
                            var listDevice = _viewModel.Devices.ListDevices
                                .Concat(_viewModel.Devices.ListReserveDevices).ToList();
                            foreach (Device innerDevice in listDevice)
                            {
                                // Only used parameters of the kind the TS takes its inputs from
                                // are candidates. The first one whose first RTU address matches
                                // wins.
                                foreach (ParameterAddress innerParameterAddresses in innerDevice.Parameters
                                    .Where(p => p.ParameterType == parameterVM.SourceParametersType)
                                    .Where(p => p.IsUse))
                                {
                                    if (innerParameterAddresses.AddressesRtu[0] == infoLink)
                                    {
                                        parameterVM.ListInputParameters.Add(new SumInternalDeviceInputParameter()
                                        {
                                            InputParameter = innerParameterAddresses,
                                            IsInverse = isInvert
                                        });
                                        isFoundParameter = true;
                                        break;
                                    }
                                }
                                // Leaves the device loop after the first match, so duplicate
                                // addresses on other devices are never added.
                                if (isFoundParameter)
                                {
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }

        #endregion

        #region TU

        /// <summary>
        /// Copies the stored mask onto the parameter's channels, where a nonzero byte means
        /// enabled. Channels beyond the mask length keep their current Enable value.
        /// </summary>
        public virtual void ModelToVModelDeviceParameterTuChannelsEnable(ViewModel.ParameterAddress parameter, List<byte> mask)
        {
            for (int i = 0; i < _viewModel.ChannelsSetting.Channels.Count; i++)
            {
                if (i < mask.Count)
                {
                    parameter.ChannelAddresses[i].Enable = Convert.ToBoolean(mask[i]);
                }
            }
        }

        /// <summary>
        /// Fills the TU parameter from both the ON and OFF address tables, including the reserve
        /// tables. For double TU parameters, it then loads the channel enable mask of each half,
        /// indexed by that half's first RTU address.
        /// </summary>
        public override void ModelToVModelDeviceParameterTu(Device device, List<ParameterAddress> Parameters, int j)
        {
            ModelToVModelDeviceParameterTuAny(device, Parameters, j, 0, _model.convert_table_TU_ON.convert_adress_TU, _model.convert_adress_table.reserv_convert_adress_TU_ON.convert_adress_TU);
            ModelToVModelDeviceParameterTuAny(device, Parameters, j, 1, _model.convert_table_TU_OFF.convert_adress_TU, _model.convert_adress_table.reserv_convert_adress_TU_OFF.convert_adress_TU);
            if (Parameters[j] is ParameterAddressTuDouble || Parameters[j].GetType().IsSubclassOf(typeof(ParameterAddressTuDouble)))
            {
                ParameterAddressTuDouble parameterDouble = (ParameterAddressTuDouble)Parameters[j];
                // The bound check guards the mask list index. An address outside the 2048 mask
                // entries leaves that half's channel flags unchanged.
                if (parameterDouble.ListTu[0].AddressesRtu[0] < _model.TU_ON_chanels_mask.Count)
                {
                    ModelToVModelDeviceParameterTuChannelsEnable(parameterDouble.ListTu[0], _model.TU_ON_chanels_mask[parameterDouble.ListTu[0].AddressesRtu[0]]);
                }
                if (parameterDouble.ListTu[1].AddressesRtu[0] < _model.TU_OFF_chanels_mask.Count)
                {
                    ModelToVModelDeviceParameterTuChannelsEnable(parameterDouble.ListTu[1], _model.TU_OFF_chanels_mask[parameterDouble.ListTu[1].AddressesRtu[0]]);
                }
            }
            // Sorting runs after both tables have been applied, so ordering uses the fully
            // populated addresses.
            ModelToVModelDeviceParameterSort(device, Parameters);
        }

        #endregion

        #region Specific

        /// <summary>
        /// The password bytes double as a bit set for Ce30x request types: request i is bit i % 8
        /// of byte i / 8. For example, request 10 reads bit 2 of byte 1.
        /// </summary>
        public virtual void ModelToVModelDeviceCe30x(Ce30xDevice device, Theading_device heading_device)
        {
            device.AddressASCII = heading_device.addressAscii;
            for (int i = 0; i < device.ListRequestType.Count; i++)
            {
                int chunkInd = i / 8;
                int bitInd = i % 8;
                device.ListRequestType[i].IsEnable = Convert.ToBoolean((heading_device.password[chunkInd] >> bitInd) & 0x01);
            }
        }

        /// <summary>
        /// Ethernet settings are applied to any device with an Ethernet port, independently of the
        /// type chain. After that, at most one type-specific mapping runs. Types not listed get
        /// only the Ethernet step.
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
            else
                if (device.Type == TypePollingDeviceEnum.ModbusIed)
                {
                    ModelToVModelDeviceModbusIed((ModbusDevice)device, heading_device);
                }
                else
                    if (device.Type == TypePollingDeviceEnum.A1800)
                    {
                        ModelToVModelDeviceA1800((A1800Device)device, heading_device);
                    }
                    else
                        if (device.Type == TypePollingDeviceEnum.Sirius)
                        {
                            ModelToVModelDeviceSirius((SiriusDevice)device, heading_device);
                        }
                        else
                            if (device.Type == TypePollingDeviceEnum.Iec101)
                            {
                                ModelToVModelDeviceIec101((Iec101Device)device, heading_device);
                            }
                            else
                                if (device.Type == TypePollingDeviceEnum.Iec103Ied)
                                {
                                    ModelToVModelDeviceIec103((Iec103Device)device, heading_device);
                                }
                                else
                                    if (device.Type == TypePollingDeviceEnum.Ce6850m)
                                    {
                                        ModelToVModelDeviceCe6850m((Ce6850mDevice)device, heading_device);
                                    }
                                    else
                                        if (device.Type == TypePollingDeviceEnum.Ce30x)
                                        {
                                            ModelToVModelDeviceCe30x((Ce30xDevice)device, heading_device);
                                        }
                                        else
                                            if (device.Type == TypePollingDeviceEnum.Mercury20X)
                                            {
                                                ModelToVModelDeviceMercury20X((Mercury20XDevice)device, heading_device);
                                            }
                                            else
                                                if (device.Type == TypePollingDeviceEnum.Iec61850)
                                                {
                                                    ModelToVModelDeviceIec61850((Iec61850Device)device, heading_device);
                                                }
        }
        #endregion

        #endregion

        #region Channel
        /// <summary>
        /// Reads the channel's remote-control priority from the channel tuning block. The write
        /// side stores it back with the same byte conversion.
        /// </summary>
        public virtual void ModelToVModelChannelDoPriority(ViewModel.Channel Channel, Thead_chanel head_chanel)
        {
            Channel.DoPriority = Convert.ToByte(head_chanel.chanel_tuning.tuning.TU_chanel_Priority);
        }
        /// <summary>
        /// Runs every channel sub-mapping in a fixed order, each reading its own fields of
        /// head_chanel into Channel.
        /// </summary>
        public override void ModelToVModelChannelMain(ViewModel.Channel Channel, Thead_chanel head_chanel)
        {
            ModelToVModelChannelEthernet(Channel, head_chanel);
            ModelToVModelChannelIec101(Channel, head_chanel);
            ModelToVModelChannelAllow(Channel, head_chanel);
            ModelToVModelChannelInterface(Channel, head_chanel);
            ModelToVModelChannelProtocol(Channel, head_chanel);
            ModelToVModelChannelAlgoritms(Channel, head_chanel);
            ModelToVModelChannelAddressing(Channel, head_chanel);
            ModelToVModelChannelFar(Channel, head_chanel);
            ModelToVModelChannelModbus(Channel, head_chanel);
            ModelToVModelChannelCutTime(Channel, head_chanel);
            ModelToVModelChannelSelectAdrOutTable(Channel, head_chanel);
            ModelToVModelChannelArchiveTi(Channel, head_chanel);
            ModelToVModelChannelDisableFastIp(Channel, head_chanel);
            ModelToVModelChannelDoPriority(Channel, head_chanel);
            ModelToVModelChannelGroupAlgoritm(Channel, head_chanel);
            ModelToVModelChannelGroupKadrType(Channel, head_chanel);
        }
        #endregion
        #endregion
        #region VModel To Model
        #region Device

        #region TU

        /// <summary>
        /// Recreates both TU address tables with 2048 entries each, every field set to all-ones, so
        /// entries that no parameter writes keep those values. It also creates 2048 channel masks
        /// per table, each with 16 bytes set to 1, so channels default to enabled. This must run
        /// before parameters are written, because later steps index these lists by RTU address.
        /// </summary>
        public override void VModelToModelParametersInitBaseAddressingTu()
        {
            _model.convert_table_TU_ON = new Tconvert_table_TU_V2();
            _model.convert_table_TU_ON.convert_adress_TU = new System.Collections.ObjectModel.ObservableCollection<Tconvert_adress_TU_V2>();

            _model.convert_table_TU_OFF = new Tconvert_table_TU_V2();
            _model.convert_table_TU_OFF.convert_adress_TU = new System.Collections.ObjectModel.ObservableCollection<Tconvert_adress_TU_V2>();

            // init TU
            for (int j = 0; j < 2048; j++)
            {
                Tconvert_adress_TU_V2 TU_address = new Tconvert_adress_TU_V2();
                TU_address.lokal_adr = 0xFF;
                TU_address.time = 0xFF;
                TU_address.adress_TU = 0xFFFF;
                _model.convert_table_TU_ON.convert_adress_TU.Add(TU_address);
            }
            for (int j = 0; j < 2048; j++)
            {
                Tconvert_adress_TU_V2 TU_address = new Tconvert_adress_TU_V2();
                TU_address.lokal_adr = 0xFF;
                TU_address.time = 0xFF;
                TU_address.adress_TU = 0xFFFF;
                _model.convert_table_TU_OFF.convert_adress_TU.Add(TU_address);
            }

            _model.TU_ON_chanels_mask = new List<List<byte>>();
            _model.TU_OFF_chanels_mask = new List<List<byte>>();
            for (int i = 0; i < 2048; i++)
            {
                _model.TU_ON_chanels_mask.Add(new List<byte>());
                _model.TU_OFF_chanels_mask.Add(new List<byte>());
                for (int j = 0; j < 16; j++)
                {
                    _model.TU_ON_chanels_mask[i].Add(1);
                    _model.TU_OFF_chanels_mask[i].Add(1);
                }
            }
        }

        /// <summary>
        /// Rewrites the mask in place to exactly 16 bytes. Channels past the parameter's channel
        /// count are stored as 0 (disabled), and channels beyond 16 are dropped.
        /// </summary>
        public virtual void VModelToModelDeviceParameterTuChannelsEnable(ViewModel.ParameterAddress parameter, List<byte> mask)
        {
            mask.Clear();
            for (int i = 0; i < 16; i++)
            {
                if (i < parameter.ChannelAddresses.Count)
                {
                    mask.Add(Convert.ToByte(parameter.ChannelAddresses[i].Enable));
                }
                else
                {
                    mask.Add(0);
                }
            }
        }

        /// <summary>
        /// Writes every TU parameter of the device into the ON and OFF tables. A double parameter
        /// writes its first half to ON and its second to OFF. A single parameter writes itself to
        /// both.
        /// </summary>
        public override void VModelToModelDeviceParametersTu(Device device)
        {
            List<ParameterAddress> listParametersTU = device.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Tu).ToList();
            foreach (ParameterAddress parameter in listParametersTU)
            {
                if (parameter is ParameterAddressTuDouble || parameter.GetType().IsSubclassOf(typeof(ParameterAddressTuDouble)))
                {
                    ParameterAddressTuDouble parameterD = (ParameterAddressTuDouble)parameter;
                    // The null-conditional chain passes null as the reserve table when any link of
                    // the reserve path is missing.
                    VModelToModelDeviceParametersTuParameter(device, parameterD.ListTu[0], _model.convert_table_TU_ON.convert_adress_TU, _model?.convert_adress_table?.reserv_convert_adress_TU_ON?.convert_adress_TU);
                    VModelToModelDeviceParametersTuParameter(device, parameterD.ListTu[1], _model.convert_table_TU_OFF.convert_adress_TU, _model?.convert_adress_table?.reserv_convert_adress_TU_OFF?.convert_adress_TU);
                    // Masks are updated only for addresses below 2048, the size of the mask lists
                    // built at initialisation.
                    if (parameterD.ListTu[0].AddressesRtu[0] < 2048)
                    {
                        VModelToModelDeviceParameterTuChannelsEnable(parameterD.ListTu[0], _model.TU_ON_chanels_mask[parameterD.ListTu[0].AddressesRtu[0]]);
                    }
                    if (parameterD.ListTu[1].AddressesRtu[0] < 2048)
                    {
                        VModelToModelDeviceParameterTuChannelsEnable(parameterD.ListTu[1], _model.TU_OFF_chanels_mask[parameterD.ListTu[1].AddressesRtu[0]]);
                    }
                }
                else
                {
                    VModelToModelDeviceParametersTuParameter(device, (ParameterAddressTu)parameter, _model.convert_table_TU_ON.convert_adress_TU, _model?.convert_adress_table?.reserv_convert_adress_TU_ON?.convert_adress_TU);
                    VModelToModelDeviceParametersTuParameter(device, (ParameterAddressTu)parameter, _model.convert_table_TU_OFF.convert_adress_TU, _model?.convert_adress_table?.reserv_convert_adress_TU_OFF?.convert_adress_TU);
                }
            }
        }

        #endregion

        #region TS

        /// <summary>
        /// Encodes one internal summary TS into its stored sequence; the encoding depends on the
        /// view-model Type. Type 0 is logical: inputs go into Adr_element. Type 1 is a delay: one
        /// input followed by the delay time. For any other type, only the inversion flags and an
        /// empty address list are set.
        /// </summary>
        public override void VModelToModelDeviceSumInternalTsSettingInternalParameter(SumInternalDeviceParameterAddressTs parameterVM, TSequence_internal_TC parameterM)
        {
            // Cleared first so that only the delay-type-4 case below leaves init_TC at 1.
            parameterM.init_TC = 0;
            parameterM.invert_input_TC = Convert.ToByte(parameterVM.InversionParameters);
            parameterM.invert_output_TC = Convert.ToByte(parameterVM.InversionResult);


            parameterM.time_deistvie = Convert.ToByte(parameterVM.Type);
            parameterM.Adr_element = new List<ushort>();
            if (parameterM.time_deistvie == 0)
            {
                parameterM.deistvie = Convert.ToByte(parameterVM.LogicalType);
                // Logical type 4 always stores three elements: its index among all type 4
                // parameters of the main devices, then two input addresses, padded with 0xFFFF.
                // For example, the second such parameter with one plain input at address 12 stores
                // [1, 12, 0xFFFF].
                if (parameterM.deistvie == 4)
                {
                    List<ParameterAddress> listParameters = new List<ParameterAddress>();
                    foreach (Device device in _viewModel.Devices.ListDevices)
                    {
                        listParameters.AddRange(
                            device.Parameters
                            .Where(p => (p is SumInternalDeviceParameterAddressTs) && ((SumInternalDeviceParameterAddressTs)p).LogicalType == 4)
                            .ToList());
                    }
                    parameterM.num_internal_TC = 3;
                    parameterM.Adr_element.Add((byte)listParameters.IndexOf(parameterVM));
                    for (int i = 0; i < 2; i++)
                    {
                        if (i < parameterVM.ListInputParameters.Count)
                        {
                            ushort addr = parameterVM.ListInputParameters[i].InputParameter.AddressesRtu[0];
                            if (parameterVM.ListInputParameters[i].IsInverse)
                            {
                                // Adding 32768 sets bit 15, the inversion flag. Address 5 inverted
                                // becomes 0x8005, which the read side splits back with the 0x7FFF
                                // mask.
                                addr += 32768;
                            }
                            parameterM.Adr_element.Add(addr);
                        }
                        else
                        {
                            parameterM.Adr_element.Add(0xFFFF);
                        }
                    }
                }
                else
                {
                    parameterM.num_internal_TC = (byte)parameterVM.ListInputParameters.Count;
                    // The source flag comes from the first input only. It is 1 when that input is
                    // an oprosa TS and 0 otherwise, including when there are no inputs.
                    parameterM.get_TC_from_TC_oprosa = (byte)(parameterVM.ListInputParameters.FirstOrDefault()?.InputParameter?.ParameterType == (ParameterTypeEnum.TsOprosa) ? 1 : 0);
                    // Writes one address per input, but never more than the limit for the current
                    // settings version.
                    for (int i = 0; i < Encs3mV3Constants.max_support_device(_viewModel.SettingsVersion); i++)
                    {
                        if (i >= parameterVM.ListInputParameters.Count)
                        {
                            break;
                        }
                        ushort addr = parameterVM.ListInputParameters[i].InputParameter.AddressesRtu[0];
                        if (parameterVM.ListInputParameters[i].IsInverse)
                        {
                            addr += 32768;
                        }
                        parameterM.Adr_element.Add(addr);
                    }
                }
            }
            else
            {
                if (parameterM.time_deistvie == 1)
                {
                    // Delay sequences always hold two elements: the input address, or 0xFFFF when
                    // there is none, followed by the delay time, which the read side takes from
                    // element 1.
                    parameterM.num_internal_TC = 2;
                    // Delay type 4 has no action code of its own and is stored as action 0 with
                    // init_TC = 1.
                    if (parameterVM.DelayType == 4)
                    {
                        parameterM.init_TC = 1;
                        parameterM.deistvie = 0;
                    }
                    else
                    {
                        parameterM.deistvie = Convert.ToByte(parameterVM.DelayType);
                    }
                    parameterM.get_TC_from_TC_oprosa = 0;
                    if (parameterVM.ListInputParameters.Count > 0)
                    {
                        ushort addr = parameterVM.ListInputParameters[0].InputParameter.AddressesRtu[0];
                        if (parameterVM.ListInputParameters[0].IsInverse)
                        {
                            addr += 32768;
                        }
                        parameterM.Adr_element.Add(addr);
                    }
                    else
                    {
                        parameterM.Adr_element.Add(0xFFFF);
                    }
                    parameterM.Adr_element.Add(parameterVM.DelayTime);
                }
            }
        }

        #endregion

        #region Common

        /// <summary>
        /// The stored password is always exactly 8 bytes. Shorter passwords are padded with 0xFF,
        /// and bytes past the eighth are dropped.
        /// </summary>
        public override void VModelToModelDevicePassword(Theading_device heading_device, Device device)
        {
            heading_device.password.Clear();
            for (int i = 0; i < 8; i++)
            {
                if (i < device.Password.Count)
                {
                    heading_device.password.Add(device.Password[i]);
                }
                else
                {
                    heading_device.password.Add(0xFF);
                }
            }
        }
        #endregion

        #region Specific

        /// <summary>
        /// Packs the Ce30x request flags into the password bytes using the read side's layout. A
        /// null or empty ASCII address is stored as an empty string.
        /// </summary>
        public virtual void VModelToModelDeviceCe30x(Theading_device heading_device, Ce30xDevice device)
        {
            heading_device.addressAscii = string.IsNullOrEmpty(device.AddressASCII) ? string.Empty : device.AddressASCII;
            for (int i = 0; i < device.ListRequestType.Count; i++)
            {
                int chunkInd = i / 8;
                int bitInd = i % 8;
                // Each byte is cleared when its first bit is reached, so bits from the old
                // password are not kept. For example, ten requests with 0 and 9 enabled give byte
                // 0 = 1 and byte 1 = 2. Bytes past the last group of eight stay untouched.
                if (bitInd == 0)
                {
                    heading_device.password[chunkInd] = 0;
                }
                // Adding is equivalent to setting the bit here, because the byte was just cleared
                // and each bit position is added once.
                heading_device.password[chunkInd] += (byte)((Convert.ToInt32(device.ListRequestType[i].IsEnable)) << bitInd);
            }
        }

        /// <summary>
        /// Runs at most one type-specific writer. Afterwards, the common parameter writer runs for
        /// every type except Iec101.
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
            else if (device.Type == TypePollingDeviceEnum.Ce30x)
            {
                VModelToModelDeviceCe30x(heading_device, (Ce30xDevice)device);
            }
            else if (device.Type == TypePollingDeviceEnum.T54)
            {
                VModelToModelDeviceT54(heading_device, (T54Device)device);
            }
            else if (device.Type == TypePollingDeviceEnum.Mercury20X)
            {
                VModelToModelDeviceMercury20X(heading_device, (Mercury20XDevice)device);
            }
            else if (device.Type == TypePollingDeviceEnum.Iec61850)
            {
                VModelToModelDeviceIec61850(heading_device, (Iec61850Device)device);
            }
            else if (device.Type == TypePollingDeviceEnum.LogicDO)
            {
                VModelToModelDeviceLogicDO(heading_device, (LogicDODevice)device);
            }

            if (device.Type != TypePollingDeviceEnum.Iec101)
            {
                VModelToModelDeviceParameters(heading_device, device);
            }
        }
        #endregion

        #endregion
        #region Channel
        /// <summary>
        /// Stores the channel's remote-control priority as a byte in the channel tuning block,
        /// mirroring the read side.
        /// </summary>
        public virtual void VModelToModelChannelDoPriority(Thead_chanel head_chanel, ViewModel.Channel Channel)
        {
            head_chanel.chanel_tuning.tuning.TU_chanel_Priority = Convert.ToByte(Channel.DoPriority);
        }
        /// <summary>
        /// Writes the channel settings from Channel into head_chanel in a fixed order, one
        /// sub-writer per group of fields.
        /// </summary>
        public override void VModelToModelChannelMain(Thead_chanel head_chanel, ViewModel.Channel Channel)
        {
            VModelToModelChannelEthernet(head_chanel, Channel);
            VModelToModelChannelIec101(head_chanel, Channel);

            VModelToModelChannelAllow(head_chanel, Channel);
            VModelToModelChannelInterface(head_chanel, Channel);
            VModelToModelChannelProtocol(head_chanel, Channel);
            VModelToModelChannelAlgoritms(head_chanel, Channel);
            VModelToModelChannelAddressing(head_chanel, Channel);
            VModelToModelChannelFar(head_chanel, Channel);
            VModelToModelChannelModbus(head_chanel, Channel);
            VModelToModelChannelCutTime(head_chanel, Channel);
            VModelToModelChannelSelectAdrOutTable(head_chanel, Channel);
            VModelToModelChannelArchiveTi(head_chanel, Channel);
            VModelToModelChannelDisableFastIP(head_chanel, Channel);
            VModelToModelChannelDoPriority(head_chanel, Channel);
        }
        #endregion
        #endregion
    }
}
