/*
 * Converts the view-model device list into the model's heading_devices records and related model
 * tables, using the _viewModel and _model fields shared by this partial class.
 * VModelToModelDevices makes one record per main device, then one per reserve device, keeping only
 * types that the settings version supports. VModelToModelDeviceMain fills the common fields, then
 * the type-specific fields, and then the parameter tables. A reserve device is built by running
 * the same path on the device it backs up, then overwriting its own port, addresses, IP and link
 * index. Several steps write model-wide state: the reserve address tables and TC_adj.
 */
using PeldeZa.Devices.Enmu.Model;
using PeldeZa.Devices.Enmu.ViewModel;
using System.Linq;

namespace PeldeZa.Devices.Enmu
{
    public partial class EnmuV01Parser : EnmuParser
    {

        /// <summary>
        /// Always builds a fixed 64-slot list. Slots below ListAsduTs.Count copy the ASDU id and
        /// address, and the rest stay default-constructed. For example, 3 items give num_ASDU12 = 3
        /// and 64 entries, of which entries 3..63 are empty.
        /// </summary>
        public virtual void VModelToModelDeviceIec103AsduTsSetting(Iec103Device device, Theading_device heading_device)
        {
            heading_device.asduTsSettings = new TASDU_103TC();
            heading_device.asduTsSettings.num_ASDU12 = (byte)device.ListAsduTs.Count;
            heading_device.asduTsSettings.ASDU103_1_2 = new System.Collections.Generic.List<TASDU_103_1_2>();
            for (int i = 0; i < 64; i++)
            {
                TASDU_103_1_2 asdu = new TASDU_103_1_2();
                if (i < device.ListAsduTs.Count)
                {
                    Iec103AsduTs item = device.ListAsduTs[i];
                    asdu.ASDU = item.AsduId;
                    asdu.Adr_element = item.Address;
                }
                heading_device.asduTsSettings.ASDU103_1_2.Add(asdu);
            }
        }

        /// <summary>
        /// Builds the same fixed 64-slot layout for TI ASDUs. Each filled slot also carries a
        /// 64-byte mask in which every TI of the item sets one byte.
        /// </summary>
        public virtual void VModelToModelDeviceIec103AsduTiSetting(Iec103Device device, Theading_device heading_device)
        {
            heading_device.asduTiSettings = new TASDU_103TI();
            heading_device.asduTiSettings.num_ASDU39 = (byte)device.ListAsduTi.Count;
            heading_device.asduTiSettings.ASDU103_3_9 = new System.Collections.Generic.List<TASDU_103_3_9>();
            for (int i = 0; i < 64; i++)
            {
                TASDU_103_3_9 asdu = new TASDU_103_3_9();
                if (i < device.ListAsduTi.Count)
                {
                    Iec103AsduTi item = device.ListAsduTi[i];
                    asdu.ASDU = item.AsduId;
                    asdu.num_TI = (byte)item.ListTi.Count;
                    asdu.Adr_element = item.Address;
                    asdu.mask = new System.Collections.Generic.List<byte>();
                    // The mask is zero-filled to its full 64 bytes first, so the 1-based Bit can
                    // index it directly.
                    for (int mask_index = 0; mask_index < 64; mask_index++)
                    {
                        asdu.mask.Add(0);
                    }
                    for (int ti_index = 0; ti_index < item.ListTi.Count; ti_index++)
                    {
                        // Bit is 1-based: Bit 1 sets mask[0] and Bit 64 sets mask[63]. A Bit
                        // outside 1..64 makes the list indexer throw.
                        asdu.mask[item.ListTi[ti_index].Bit - 1] = 1;
                    }
                }
                heading_device.asduTiSettings.ASDU103_3_9.Add(asdu);
            }
        }

        public virtual void VModelToModelDeviceIec103(Theading_device heading_device, Iec103Device device)
        {
            VModelToModelDeviceIec103AsduTsSetting(device, heading_device);
            VModelToModelDeviceIec103AsduTiSetting(device, heading_device);
        }

        /// <summary>
        /// Type selects the encoding. 0 means a logical combination of inputs and 1 means a delay
        /// applied to one input. Any other value leaves only the init and inversion bytes set and
        /// an empty address list.
        /// </summary>
        public virtual void VModelToModelDeviceSumInternalTsSettingInternalParameter(SumInternalDeviceParameterAddressTs parameterVM, TSequence_internal_TC parameterM)
        {
            parameterM.init_TC = 0;
            parameterM.invert_input_TC = System.Convert.ToByte(parameterVM.InversionParameters);
            parameterM.invert_output_TC = System.Convert.ToByte(parameterVM.InversionResult);
            parameterM.time_deistvie = System.Convert.ToByte(parameterVM.Type);
            parameterM.Adr_element = new System.Collections.Generic.List<ushort>();
            if (parameterM.time_deistvie == 0)
            {
                parameterM.deistvie = System.Convert.ToByte(parameterVM.LogicalType);
                // Only the low byte of the input count is kept, so 256 inputs would encode as 0.
                parameterM.num_internal_TC = (byte)(parameterVM.ListInputParameters.Count & 0xFF);
                // Set to 1 only when the first input refers to a TS-oprosa parameter. An empty
                // input list or a missing parameter yields 0.
                parameterM.get_TC_from_TC_oprosa = (byte)(parameterVM.ListInputParameters.FirstOrDefault()?.InputParameter?.ParameterType == ParameterTypeEnum.TsOprosa ? 1 : 0);

                // Writes at most max_support_device(version) addresses, and stops earlier when the
                // inputs run out.
                for (int j = 0; j < EnmuConstants.max_support_device(_viewModel.SettingsVersion); j++)
                {
                    if (j >= parameterVM.ListInputParameters.Count)
                    {
                        break;
                    }
                    ushort address = parameterVM.ListInputParameters[j].InputParameter.AddressesRtu[0];
                    if (parameterVM.ListInputParameters[j].IsInverse)
                    {
                        // An inverted input is marked by adding 0x8000 to its first RTU address.
                        // For example, 0x0012 becomes 0x8012.
                        address += 0x8000;
                    }
                    parameterM.Adr_element.Add(address);
                }
            }
            else if (parameterM.time_deistvie == 1)
            {
                // A delay entry always has two address slots: the input address, then the delay
                // time.
                parameterM.num_internal_TC = 2;
                parameterM.deistvie = System.Convert.ToByte(parameterVM.DelayType);
                parameterM.get_TC_from_TC_oprosa = 0;
                if (parameterVM.ListInputParameters.Count > 0)
                {
                    ushort address = parameterVM.ListInputParameters[0].InputParameter.AddressesRtu[0];
                    if (parameterVM.ListInputParameters[0].IsInverse)
                    {
                        address += 0x8000;
                    }
                    parameterM.Adr_element.Add(address);
                }
                else
                {
                    // 0xFFFF stands in for the input when none is configured, so the delay time
                    // still lands in the second slot.
                    parameterM.Adr_element.Add(0xFFFF);
                }
                parameterM.Adr_element.Add(parameterVM.DelayTime);
            }
        }

        public virtual void VModelToModelDeviceSumInternalTsSetting(SumInternalDevice device, Theading_device heading_device)
        {
            heading_device.summ_TC = new Tsumm_TC();
            // num_summ_TC counts only used parameters, and the list below holds only those, up to
            // 64, in order, so the reader reaches every used parameter.
            heading_device.summ_TC.num_summ_TC = (byte)(device.ParametersDI.Count(x => x.IsUse) & 0xFF);
            heading_device.summ_TC.index_Sequence_internal_TC = new System.Collections.Generic.List<TSequence_internal_TC>();
            var usedDI = device.ParametersDI.Where(x => x.IsUse).ToList();
            for (int parameter_index = 0; parameter_index < 64; parameter_index++)
            {
                if (parameter_index < usedDI.Count)
                {
                    TSequence_internal_TC tc = new TSequence_internal_TC();
                    // Every used DI parameter must be a SumInternalDeviceParameterAddressTs,
                    // otherwise this cast throws.
                    VModelToModelDeviceSumInternalTsSettingInternalParameter((SumInternalDeviceParameterAddressTs)usedDI[parameter_index], tc);
                    heading_device.summ_TC.index_Sequence_internal_TC.Add(tc);
                }
            }
        }

        /// <summary>
        /// Fills one summed TI entry. It copies the value type, divisor and both coefficients, then
        /// lists the first RTU address of each summed parameter, capped at
        /// max_support_device(version).
        /// </summary>
        public virtual void VModelToModelDeviceSumInternalTiSettingInternalParameter(SumInternalDeviceParameterAddressTi parameterVM, TSequence_internal_parameters parameterM)
        {
            // Only the low byte of the count is stored, as in the TS variant.
            parameterM.num_internal_parameters = (byte)(parameterVM.ListSumParameters.Count & 0xFF);
            parameterM.float_group = (byte)parameterVM.ValueType;
            parameterM.delitel = (byte)parameterVM.FactorType;
            parameterM.long_koeff = parameterVM.CoefficientInt;
            parameterM.float_koeff = parameterVM.CoefficientFloat;
            parameterM.Adr_element = new System.Collections.Generic.List<ushort>();
            for (int j = 0; j < EnmuConstants.max_support_device(_viewModel.SettingsVersion); j++)
            {
                if (j >= parameterVM.ListSumParameters.Count)
                {
                    break;
                }
                parameterM.Adr_element.Add(parameterVM.ListSumParameters[j].AddressesRtu[0]);
            }
        }


        public virtual void VModelToModelDeviceSumInternalTiSetting(SumInternalDevice device, Theading_device heading_device)
        {
            heading_device.summ_parameters = new Tsumm_parameters();
            // The count covers only parameters with IsUse set.
            heading_device.summ_parameters.num_summ_parameters = (byte)(device.ParametersAI.Count(x => x.IsUse) & 0xFF);
            heading_device.summ_parameters.index_Sequence_internal_parameters = new System.Collections.Generic.List<TSequence_internal_parameters>();
            for (int parameter_index = 0; parameter_index < 64; parameter_index++)
            {
                // Entries are taken from ParametersAI by position, up to 64. Each one is cast to
                // SumInternalDeviceParameterAddressTs, and that cast throws for any other type.
                if (parameter_index < device.ParametersAI.Count)
                {
                    TSequence_internal_parameters ti = new TSequence_internal_parameters();
                    VModelToModelDeviceSumInternalTiSettingInternalParameter((SumInternalDeviceParameterAddressTi)device.ParametersAI[parameter_index],ti);
                    heading_device.summ_parameters.index_Sequence_internal_parameters.Add(ti);
                }
            }
        }

        /// <summary>
        /// Builds the summed TS and TI blocks, which go into separate fields of the same record.
        /// </summary>
        public virtual void VModelToModelDeviceSumInternal(Theading_device heading_device, SumInternalDevice device)
        {
            VModelToModelDeviceSumInternalTsSetting(device, heading_device);
            VModelToModelDeviceSumInternalTiSetting(device, heading_device);
        }

        public virtual void VModelToModelDeviceCe6850m(Theading_device heading_device, Ce6850mDevice device)
        {
            // A null or empty ASCII address is stored as string.Empty, so the model never holds
            // null here.
            heading_device.addressAscii = string.IsNullOrEmpty(device.AddressASCII) ? string.Empty : device.AddressASCII;
        }

        /// <summary>
        /// Fills the internal TU sequence with one address per DO/DI entry, then rebuilds the
        /// model-wide TC_adj list from this device's TS parameters.
        /// </summary>
        public virtual void VModelToModelDeviceInternalDI(Theading_device heading_device, InternalDIDevice device)
        {
            heading_device.sequence_internal_TU = new TSequence_internal_TU();
            heading_device.sequence_internal_TU.num_internal_TU = 10;
            heading_device.sequence_internal_TU.Adr_element = new System.Collections.Generic.List<ushort>();

            var ListParametersTs = device.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Ts).ToList();
            // Takes the last N TS parameters, where N is the number of DO/DI entries. For example,
            // 12 TS parameters and 4 entries select TS[8..11]. If there are fewer TS parameters
            // than entries, the index below throws.
            var parametersDo_Di = ListParametersTs.Skip(ListParametersTs.Count - device.ListParametersDO_DI.Count).ToList();

            for (int i = 0; i < device.ListParametersDO_DI.Count; i++)
            {
                // An explicitly chosen parameter wins. Otherwise entry i falls back to the i-th of
                // those trailing TS parameters, so with the example above, entry 2 uses TS[10].
                ushort address = device.ListParametersDO_DI[i].Parameter == null ? parametersDo_Di[i].AddressesRtu[0] : device.ListParametersDO_DI[i].Parameter.AddressesRtu[0];
                heading_device.sequence_internal_TU.Adr_element.Add(address);
            }

            // TC_adj belongs to the whole model, so each InternalDI device processed replaces the
            // list. The last one converted decides its contents.
            _model.TC_adj = new System.Collections.Generic.List<TcParameters>();
            var TC_adjVm = device.Parameters.Where(p => p is InternalDIDeviceParameterAddressTs).ToList();
            for (int j = 0; j < TC_adjVm.Count; j++)
            {
                var parameterVm = (InternalDIDeviceParameterAddressTs)TC_adjVm[j];
                var tc = new TcParameters();
                tc.TC_OFF_Voltage = parameterVm.VoltageOFF;
                tc.TC_ON_Voltage = parameterVm.VoltageON;
                tc.Inrush_re_arm_Voltage = parameterVm.InrushReArmVoltage;
                tc.Inrush_current_Voltage = parameterVm.InrushCurrentVoltage;
                tc.duty_cycle_inrush_current = System.Convert.ToByte(parameterVm.DutyCycleInrushCurrent);
                tc.Inrush_current_time = System.Convert.ToByte(parameterVm.InrushCurrentTime);
                tc.Inrush_current = System.Convert.ToByte(parameterVm.InrushCurrent);
                tc.Bias_current = System.Convert.ToByte(parameterVm.BiasCurrent);
                tc.enable_FAST_mode = System.Convert.ToByte(parameterVm.EnableFASTmode);
                _model.TC_adj.Add(tc);
            }

        }

        /// <summary>
        /// Order matters here. The fresh port object exists before the common setters run, the
        /// type-specific setters follow them, and the parameter tables come last.
        /// </summary>
        public virtual void VModelToModelDeviceMain(Theading_device heading_device, Device device)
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

            // Each type-specific branch casts to the matching subclass, so a device's Type must
            // agree with its runtime class.
            if (device.Type == TypePollingDeviceEnum.Goose)
            {
                VModelToModelDeviceGooseSubscriber(heading_device, (GooseDevice)device);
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
            else if (device.Type == TypePollingDeviceEnum.Iec101Ied)
            {
                VModelToModelDevice_Iec101(heading_device, (Iec101Device)device);
            }


            // The same device is passed both as the device and as its default. The three calls
            // below therefore take both arguments from one object.
            Device defaultDevice = device;

            VModelToModelDeviceReserve(heading_device, device, defaultDevice);

            VModelToModelDeviceStartAdrParameters(heading_device, device, defaultDevice);

            VModelToModelDeviceNumParameters(heading_device, device, defaultDevice);

            VModelToModelDeviceIP(heading_device, device);

            VModelToModelDevicePassword(heading_device, device);

            #region Parameters
            // Iec101Ied devices get no generic parameter table from this path.
            if (device.Type != TypePollingDeviceEnum.Iec101Ied)
            {
                VModelToModelDeviceParameters(heading_device, device);
            }
            #endregion Parameters

            #region IedGoose
            if (device.Type == TypePollingDeviceEnum.Goose)
            {
                VModelToModelDeviceGooseSubscriberExternalParameters(heading_device, (GooseDevice)device);
            }
            #endregion


            #region Iec103Device
            if (device.Type == TypePollingDeviceEnum.Iec103Ied)
            {
                VModelToModelDeviceIec103(heading_device, (Iec103Device)device);
            }
            #endregion

            #region SumInternal
            if (device.Type == TypePollingDeviceEnum.SumInternal)
            {
                VModelToModelDeviceSumInternal(heading_device, (SumInternalDevice)device);
            }
            #endregion

            #region Ce6850m
            if (device.Type == TypePollingDeviceEnum.Ce6850m)
            {
                VModelToModelDeviceCe6850m(heading_device, (Ce6850mDevice)device);
            }
            #endregion

            #region InternalDI
            if (device.Type == TypePollingDeviceEnum.InternalDIDevice)
            {
                VModelToModelDeviceInternalDI(heading_device, (InternalDIDevice)device);
            }
            #endregion
        }


        /// <summary>
        /// name_device stays 0 unless some reserve device backs this one. In that case it is this
        /// device's 1-based position in ListDevices; for example, index 2 gives 3.
        /// </summary>
        public virtual void VModelToModelDeviceReserved(Theading_device heading_device, Device device)
        {
            heading_device.name_device = 0;
            foreach (Device reserveVM in _viewModel.Devices.ListReserveDevices)
            {
                if (reserveVM.ReserveDevice == device)
                {
                    heading_device.name_device = (ushort)(_viewModel.Devices.ListDevices.IndexOf(device) + 1);
                    return;
                }
            }
        }

        public virtual void VModelToModelDeviceReservingDeviceIP(Theading_device heading_device, Device device)
        {
            // The IP is written only when the port's EnumIndex is 0. A null Port compares unequal
            // to 0, so no IP is written.
            if (device.Port?.EnumIndex == 0)
            {
                VModelToModelDeviceIP(heading_device, device);
            }
        }

        public virtual void VModelToModelDeviceReservingReserveDevice(Theading_device heading_device, Device device)
        {
            // Links the reserve record to its main device by 1-based position in ListDevices. A
            // main device missing from the list yields IndexOf -1, so the stored value is 0.
            heading_device.name_device = (ushort)(_viewModel.Devices.ListDevices.IndexOf(device.ReserveDevice) + 1);
        }

        /// <summary>
        /// Without a ReserveDevice the record is left untouched, but the caller still adds it.
        /// </summary>
        public virtual void VModelToModelDeviceReserving(Theading_device heading_device, Device device)
        {
            if (device.ReserveDevice == null)
            {
                return;
            }
            // The backed-up device's full record serves as the template. Every call after this
            // overrides a field with the reserve device's own value, so moving them before this
            // line would let the template overwrite them.
            VModelToModelDeviceMain(heading_device, device.ReserveDevice);
            VModelToModelDevicePort(heading_device, device);

            VModelToModelDeviceIec101Address(heading_device, device);

            VModelToModelDeviceDisableTsOprosa(heading_device, device);

            VModelToModelDeviceReservingDeviceIP(heading_device, device);

            VModelToModelDeviceReservingReserveDevice(heading_device, device);
        }

        /// <summary>
        /// Rebuilds heading_devices from scratch. Main devices come first, in list order, followed
        /// by reserve devices.
        /// </summary>
        public virtual void VModelToModelDevices()
        {
            _model.heading_devices = new System.Collections.Generic.List<Theading_device>();
            foreach (Device device in _viewModel.Devices.ListDevices)
            {
                // Только устройства разрешенные для определенной версии
                if ((byte)device.Type <= EnmuConstants.max_support_type(_viewModel.SettingsVersion))
                {
                    // Each record starts new, so no field carries over from another device.
                    Theading_device theading_device = new Theading_device();
                    VModelToModelDeviceMain(theading_device, device);

                    VModelToModelDeviceReserved(theading_device, device);

                    _model.heading_devices.Add(theading_device);
                }
            }
            foreach (Device reserveDevice in _viewModel.Devices.ListReserveDevices)
            {
                // Только устройства разрешенные для определенной версии
                if ((byte)reserveDevice.Type <= EnmuConstants.max_support_type(_viewModel.SettingsVersion))
                {
                    Theading_device theading_device = new Theading_device();
                    VModelToModelDeviceReserving(theading_device, reserveDevice);
                    _model.heading_devices.Add(theading_device);
                }
            }
        }

        public virtual void VModelToModelShiftTimeFromUtc()
        {
            // Copies the UTC shift as is, with no conversion.
            _model.shift_from_UTC = _viewModel.Common.ShiftFromUtc;
        }

        public virtual void VModelToModelGroupTsOprosa()
        {
            // Uses the first group flagged IsTsOprosa. First throws when no such group exists.
            Group tsOproc = _viewModel.GroupsSettings.Groups.Where(g => g.IsTsOprosa).ToList().First();
            _model.TC_opr_descriptor = new TTC_opr_descriptor();

            _model.TC_opr_descriptor.periodic_algoritm = new System.Collections.Generic.List<Tperiodic_algoritm>();
            // Always emits exactly two periodic-algorithm entries. An entry without a matching
            // setting keeps only its constructor defaults.
            for (int i = 0; i < 2; i++)
            {
                Tperiodic_algoritm periodic_algoritm = new Tperiodic_algoritm();
                if (i < tsOproc.PeriodicAlgoritmSettings.Count)
                {
                    periodic_algoritm.time_transmit = tsOproc.PeriodicAlgoritmSettings[i].TimeTransmit;

                    periodic_algoritm.Mask = new System.Collections.Generic.List<byte>();
                    for (int j = 0; j < 16; j++)
                    {
                        if (j < tsOproc.PeriodicAlgoritmSet.Count)
                        {
                            // Byte j is 1 when slot j is assigned to algorithm i+1. For example,
                            // slot Index values 1,2,0,1 give a first mask of 1,0,0,1 and a second
                            // mask of 0,1,0,0, each padded with zeros to 16 bytes.
                            periodic_algoritm.Mask.Add(System.Convert.ToByte(tsOproc.PeriodicAlgoritmSet[j].Index == (i + 1)));
                        }
                        else
                        {
                            periodic_algoritm.Mask.Add(0);
                        }
                    }
                }
                _model.TC_opr_descriptor.periodic_algoritm.Add(periodic_algoritm);
            }

            // Both masks are cleared before refilling, so repeated conversion does not append to
            // old contents.
            _model.TC_opr_descriptor.mask_adaptive.Clear();
            _model.TC_opr_descriptor.mask100.Clear();
            for (int i = 0; i < 16; i++)
            {
                if (i < tsOproc.AdaptiveAlgoritmSet.Count)
                {
                    // Any positive Index marks the slot as adaptive (1). mask100, by contrast,
                    // stores the Index value itself.
                    _model.TC_opr_descriptor.mask_adaptive.Add(tsOproc.AdaptiveAlgoritmSet[i].Index > 0 ? (byte)1 : (byte)0);
                }
                else
                {
                    _model.TC_opr_descriptor.mask_adaptive.Add(0);
                }
                if (i < tsOproc.Command100AlgoritmSet.Count)
                {
                    _model.TC_opr_descriptor.mask100.Add(tsOproc.Command100AlgoritmSet[i].Index);
                }
                else
                {
                    _model.TC_opr_descriptor.mask100.Add(0);
                }
            }
        }

        /// <summary>
        /// Adds one conversion entry: the primary RTU address plus a 16-byte mask of enabled
        /// channels, padded with zeros.
        /// </summary>
        public virtual void VModelToModelDeviceParameterMain(ParameterAddress parameter, Tconvert_table convert_table)
        {
            Tconvert_adress_mask convert_adress_mask = new Tconvert_adress_mask();
            convert_adress_mask.adress = parameter.AddressesRtu[0];
            convert_adress_mask.Mask.Clear();
            for (int k = 0; k < 16; k++)
            {
                if (k < parameter.ChannelAddresses.Count)
                {
                    convert_adress_mask.Mask.Add(System.Convert.ToByte(parameter.ChannelAddresses[k].Enable));
                }
                else
                {
                    convert_adress_mask.Mask.Add(0);
                }
            }
            // When no channel is enabled, the address is replaced by 0xFFFF.
            if (convert_adress_mask.Mask.Where(a => a == 1).ToList().Count == 0)
            {
                convert_adress_mask.adress = 0xFFFF;
            }
            convert_table.convert_adress_mask.Add(convert_adress_mask);
        }

        /// <summary>
        /// The reserve table is indexed by the primary address and holds the secondary one. For
        /// example, addresses [5, 40] set reserveTable[5] = 40, and a single address stores 0xFFFF.
        /// </summary>
        public virtual void VModelToModelDeviceParameterAddressSecondSpecific(ParameterAddress parameter, System.Collections.Generic.List<ushort> reserveTable)
        {
            // A primary of 0xFFFF is skipped, as is any primary beyond the table's length, so the
            // indexer below cannot go out of range.
            if (parameter.AddressesRtu[0] == 0xFFFF)
            {
                return;
            }
            if (parameter.AddressesRtu[0] >= reserveTable.Count)
            {
                return;
            }
            reserveTable[parameter.AddressesRtu[0]] = (ushort)(parameter.AddressesRtu.Count <= 1 ? 0xFFFF : parameter.AddressesRtu[1]);
        }

        /// <summary>
        /// Chooses the reserve table by parameter type. TU, SP and any unlisted type write no
        /// reserve entry.
        /// </summary>
        public virtual void VModelToModelDeviceParameterAddressSecond(ParameterAddress parameter)
        {
            switch (parameter.ParameterType)
            {
                case ParameterTypeEnum.Ts:

                    VModelToModelDeviceParameterAddressSecondSpecific(parameter, _model.convert_adress_table.reserv_adress_TC);
                    break;

                case ParameterTypeEnum.TsOprosa:

                    VModelToModelDeviceParameterAddressSecondSpecific(parameter, _model.convert_adress_table.reserv_adress_TC_opr);
                    break;

                case ParameterTypeEnum.Ti:

                    VModelToModelDeviceParameterAddressSecondSpecific(parameter, _model.convert_adress_table.reserv_adress_TI);
                    break;

                case ParameterTypeEnum.Tu:
                case ParameterTypeEnum.Sp:
                    break;
            }
        }

        /// <summary>
        /// Each parameter adds its conversion-table entry first and then its reserve-address entry.
        /// </summary>
        public virtual void VModelToModelDeviceParameter(ParameterAddress parameter, Tconvert_table convert_table)
        {
            VModelToModelDeviceParameterMain(parameter, convert_table);
            VModelToModelDeviceParameterAddressSecond(parameter);
        }

        /// <summary>
        /// Converts only used parameters of the given type, in the device's own order.
        /// </summary>
        public virtual void VModelToModelDeviceParameters(Device device, ParameterTypeEnum type, Tconvert_table convert_table)
        {
            var parameters = device.Parameters
            .Where(p => p.ParameterType == type)
            .Where(p => p.IsUse)
            .ToList();

            foreach (var parameter in parameters)
            {
                VModelToModelDeviceParameter(parameter, convert_table);
            }
        }


        /// <summary>
        /// Nothing is added when TS oprosa is disabled. Otherwise only the first used TS-oprosa
        /// parameter gets an entry, and any further ones are ignored.
        /// </summary>
        public virtual void VModelToModelDeviceParametersTsOprosa(Device device, Tconvert_table convert_table)
        {
            if (device.DisableTsOprosa)
            {
                return;
            }

            var parameters = device.Parameters
            .Where(p => p.ParameterType == ParameterTypeEnum.TsOprosa)
            .Where(p => p.IsUse)
            .ToList();
            if (parameters.Count > 0)
            {
                VModelToModelDeviceParameter(parameters[0], convert_table);
            }
        }
    }
}
