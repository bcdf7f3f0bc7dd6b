/*
 * Converts a controller configuration between its stored model (`_model`, with its
 * `heading_devices` and IEC 61850 settings) and the editing view model (`_viewModel`), in both
 * directions. Loading starts in `ModelToVModelDeviceParameters`: it rebuilds the addressing table,
 * fills the main, reserve and polled parameters, and only then resolves summing and logic devices,
 * which look their inputs up by RTU address in the finished table. Saving goes through
 * `VModelToModelDeviceSpecific` for each device, which dispatches by device type to writers that
 * replace the header's sub-records. The `reCreate` flag decides, on load, whether view sub-objects
 * are replaced or updated in place. Each reader mirrors its writer's encodings: `UInt16.MaxValue`
 * for an unset address, bit 15 for an inverted input, deistvie 0 with init_TC 1 for delay type 4,
 * and an inverted table flag for the TU-off half.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PeldeZa.Devices.Encs.Encs3mEX.ViewModel;
using System.Collections.ObjectModel;
using PeldeZa.Devices.Encs.Encs3mEX.Model;
using PeldeZa.Extensions;
using System.Windows;
using PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850;

namespace PeldeZa.Devices.Encs.Encs3mEX
{
    /// <summary>
    /// Parser for this controller's saved configuration. It extends the previous parser with
    /// internal summing devices, logic devices, setpoint addresses and IEC 61850 client settings.
    /// Each direction of conversion is split into small virtual steps so that a derived parser can
    /// override one step without copying the rest.
    /// </summary>
    public class Encs3mEXV04Parser : Encs3mEXV03Parser
    {
        #region ModelToVModel        

        #region Device

        #region ModelToVModelDeviceIec61850

        /// <summary>
        /// Loads one IEC 61850 device from its header. It makes sure `device.Client` exists, then
        /// hands the header's client settings to `ModelToVModelIec61850Client`, which fills MMS,
        /// reports with their mapping, and controls.
        /// </summary>
        public virtual void ModelToVModelDeviceIec61850(Iec61850Device device, Theading_device heading_device)
        {
            if (device.Client == null)
            {
                // A client object is created when missing, so that the MMS and report steps always
                // have a target.
                device.Client = new Encs3mEX.ViewModel.Iec61850.ClientClass(_viewModel);
            }

            // This is the device's 1-based position among the IEC 61850 devices. It is computed
            // but not used below.
            int client_index = _viewModel.Devices.ListDevices.Where(d => d is Iec61850Device).ToList().IndexOf(device) + 1;

            // The header's `Iec61850Client` is dereferenced by the client steps (for example
            // `clientM.Mms`), so a header of this device type must carry client settings.
            ModelToVModelIec61850Client(heading_device.Iec61850Client, device);
        }

        #endregion

        #region ModelToVModelDeviceSpecific

        /// <summary>
        /// Reads the type-specific part of one device header. Summing and logic devices have no
        /// branch here; their settings are filled by `ModelToVModelDevicesSumInternal` and
        /// `ModelToVModelDevicesLogicDO`, which `ModelToVModelDeviceParameters` calls once the
        /// addressing table is complete.
        /// </summary>
        public override void ModelToVModelDeviceSpecific(Device device, Theading_device heading_device)
        {
            // The Ethernet settings are read for any device that has an Ethernet port, whatever
            // its type, and independently of the type branch below.
            if (device.IsEthernetPort)
            {
                ModelToVModelDeviceEthernet(device, heading_device);
            }

            // A GOOSE subscriber takes two steps from the same header: first its subscriber
            // settings, then its external parameters. The casts require that a device of this type
            // is a `GooseDevice`.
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

            else if (device.Type == TypePollingDeviceEnum.Iec101Ied)
            {
                ModelToVModelDeviceIec101((Iec101Device)device, heading_device);
            }
            else if (device.Type == TypePollingDeviceEnum.Iec103Ied)
            {
                ModelToVModelDeviceIec103((Iec103Device)device, heading_device);
            }
            else if (device.Type == TypePollingDeviceEnum.Iec61850)
            {
                ModelToVModelDeviceIec61850((Iec61850Device)device, heading_device);
            }
        }

        #endregion

        #region ModelToVModelDeviceLogicDO

        /// <summary>
        /// Reads the sizes of a logic device's three groups from the header: the TI comparators,
        /// the TU-to-TS timers and the logic TU starters. The three records are read independently,
        /// so one can be present while another is absent.
        /// </summary>
        public virtual void ModelToVModelDeviceLogicDONumParametersTuTs(LogicDODevice device, Theading_device heading_device)
        {
            // A group that is missing gives a count of 0.
            device.NumTiTs = (ushort)(heading_device.LogicDODeviceIntrnlTiFromTU != null ? heading_device.LogicDODeviceIntrnlTiFromTU.num_TI_TC : 0);
            device.NumTuTs = (ushort)(heading_device.LogicDODeviceIntrnlTsFromTU != null ? heading_device.LogicDODeviceIntrnlTsFromTU.num_TU_TC : 0);
            device.NumLogicTuTs = (ushort)(heading_device.LogicDODeviceIntrnlStarterTU != null ? heading_device.LogicDODeviceIntrnlStarterTU.num_summ_TC : 0);
        }

        #endregion

        #region ModelToVModelDeviceNumParameters

        /// <summary>
        /// Types that match neither test, for example A1800 or Sirius, get no counts from this
        /// override.
        /// </summary>
        public override void ModelToVModelDeviceNumParameters(Device device, Theading_device heading_device)
        {
            // These types share the common TS, polled-TS, TI and TU counting. Logic devices count
            // their three parameter groups on their own.
            if (device.Type == TypePollingDeviceEnum.Iec101Ied ||
                device.Type == TypePollingDeviceEnum.Iec103Ied ||
                device.Type == TypePollingDeviceEnum.ModbusIed ||
                device.Type == TypePollingDeviceEnum.Goose ||
                device.Type == TypePollingDeviceEnum.Iec61850 ||
                device.Type == TypePollingDeviceEnum.SumInternal)
            {
                ModelToVModelDeviceNumParametersTs(device, heading_device);
                ModelToVModelDeviceNumParametersTsOprosa(device, heading_device);
                ModelToVModelDeviceNumParametersTi(device, heading_device);
                ModelToVModelDeviceNumParametersTu(device, heading_device);
            }
            else if (device.Type == PeldeZa.Devices.Encs.Encs3mEX.ViewModel.TypePollingDeviceEnum.LogicDO)
            {
                ModelToVModelDeviceLogicDONumParametersTuTs((LogicDODevice)device, heading_device);
            }
        }

        #endregion

        #region ModelToVModelDeviceSumInternal

        /// <summary>
        /// Loads each summing TS entry from `summ_TC`. It first copies the operation codes, the
        /// inversion flags and the source flag, then turns every stored input address back into a
        /// reference to a view parameter. Entries are paired with `device.ParametersDI` by
        /// position.
        /// </summary>
        public virtual void ModelToVModelDeviceSumInternalTsSetting(SumInternalDevice device, Theading_device heading_device)
        {
            // When SumDevice is null, the lifted comparison is false and the loop does not run.
            // The loop also stops at num_TC, so it never indexes past the view's DI list.
            for (int tc_index = 0; tc_index < heading_device.SumDevice?.summ_TC.num_summ_TC; tc_index++)
            {
                if (tc_index >= heading_device.num_TC)
                {
                    break;
                }

                TSequence_internal_TC internal_TC = heading_device.SumDevice.summ_TC.index_Sequence_internal_TC[tc_index];

                // The cast requires every `ParametersDI` entry of a summing device to be a
                // `SumInternalDeviceParameterAddressTs`.
                SumInternalDeviceParameterAddressTs parameterVM = (SumInternalDeviceParameterAddressTs)device.ParametersDI[tc_index];

                // `LogicalType` and `DelayType` both start from deistvie. The writer stores the
                // logic code in that byte for a logic entry (`time_deistvie` 0) and the delay code
                // for a delay entry (`time_deistvie` 1). The delay-type-4 case is corrected below.
                parameterVM.Type = internal_TC.time_deistvie;
                parameterVM.LogicalType = internal_TC.deistvie;
                parameterVM.DelayType = internal_TC.deistvie;
                parameterVM.InversionParameters = Convert.ToBoolean(internal_TC.invert_input_TC);
                parameterVM.InversionResult = Convert.ToBoolean(internal_TC.invert_output_TC);
                parameterVM.SourceParameters = internal_TC.get_TC_from_TC_oprosa;

                // `find` lets the device loop stop as soon as the inner parameter loop has matched
                // this address.
                bool find = false;

                // The index starts at -1 so that the increment at the top of each pass gives 0 for
                // the first element. It stays correct even when a pass ends early with `continue`.
                int index_adr_element = -1;

                foreach (ushort addr in internal_TC.Adr_element)
                {
                    index_adr_element++;

                    // When time_deistvie is 0 and deistvie is 4, the first element holds this
                    // parameter's position among all such parameters, not an input address. The
                    // writer stores it that way, so it is skipped here.
                    if ((internal_TC.time_deistvie == 0 &&
                        internal_TC.deistvie == 4 &&
                        index_adr_element == 0)
                        == true)
                    {
                        continue;
                    }

                    // In a delay entry, element 0 is the input address and falls through to the
                    // lookup below. Element 1 is the delay time and ends the loop.
                    if (internal_TC.time_deistvie == 1)
                    {
                        // For a delay entry, deistvie 0 together with init_TC 1 is how the writer
                        // encodes delay type 4. The view type is restored here.
                        if (internal_TC.deistvie == 0 && internal_TC.init_TC == 1)
                        {
                            parameterVM.DelayType = 4;
                        }

                        // Element 1 is the delay time.
                        if (index_adr_element == 1)
                        {
                            parameterVM.DelayTime = addr;
                            break;
                        }
                    }

                    find = false;

                    // `UInt16.MaxValue` marks an input that is not set; the writer uses it for a
                    // missing second input of a logic-type-4 entry and for a delay with no input.
                    // Nothing is added for it, so `ListInputParameters` holds only resolved
                    // inputs.
                    if (addr != UInt16.MaxValue)
                    {
                        // The low 15 bits hold the RTU address and the top bit is the inversion
                        // flag. This mirrors the writer, which adds 32768 for an inverted input.
                        // For example, 32773 means address 5, inverted.
                        int adr = addr & 32767;

                        // Shifting right by 15 leaves 0 or 1, and `Convert.ToBoolean` turns that
                        // into the inversion flag.
                        bool invert = Convert.ToBoolean(addr >> 15);

                        // Reserve devices are searched as well, so inputs taken from reserve
                        // devices are resolved too.
                        var devs = _viewModel.Devices.ListDevices.Concat(_viewModel.Devices.ListReserveDevices).ToList();

                        // An address that matches nothing in any device is dropped without a
                        // placeholder, so a loaded entry can have fewer inputs than were stored.
                        foreach (Device dev in devs)
                        {
                            // Only parameters in use, whose type matches the source selected for
                            // this entry, are searched. The first one whose primary RTU address
                            // matches wins.
                            foreach (ParameterAddress parameter in dev.Parameters
                                .Where(p => p.ParameterType == parameterVM.SourceParametersType)
                                .Where(p => p.IsUse))
                            {
                                // Only `AddressesRtu[0]` is compared, the same slot the writer
                                // stores for each input.
                                if (parameter.AddressesRtu[0] == adr)
                                {
                                    // Each resolved input carries its own inversion flag, so
                                    // inverted and plain inputs can be mixed within one entry.
                                    parameterVM.ListInputParameters.Add(new SumInternalDeviceInputParameter { InputParameter = parameter, IsInverse = invert });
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
        }

        /// <summary>
        /// Copies the integer and float coefficients as stored. The writer's counterpart is
        /// `VModelToModelDeviceSumInternalTiSettingInternalParameterCoefficients`.
        /// </summary>
        public virtual void ModelToVModelDeviceSumInternalTiSettingCoefficients(SumInternalDeviceParameterAddressTi parameterVM, TSequence_internal_parameters parameterM)
        {
            parameterVM.CoefficientInt = parameterM.long_koeff;
            parameterVM.CoefficientFloat = parameterM.float_koeff;
        }

        /// <summary>
        /// Rebuilds the list of summed TI sources for one summing TI entry. Each resolved source is
        /// wrapped in a new `SumInternalDeviceParameterAddressTiElement` and appended, so
        /// `ListSumParameters` keeps the order of the stored addresses.
        /// </summary>
        public virtual void ModelToVModelDeviceSumInternalTiSetting_AdrElement(SumInternalDeviceParameterAddressTi parameterVM, TSequence_internal_parameters parameterM)
        {
            bool find = false;

            // Each stored address is matched against the primary RTU address of in-use TI
            // parameters on main devices only. An address with no match is skipped without notice.
            foreach (ushort addr in parameterM.Adr_element)
            {
                find = false;

                foreach (Device dev in _viewModel.Devices.ListDevices)
                {
                    foreach (ParameterAddress par in dev.Parameters
                        .Where(p => p.ParameterType == ParameterTypeEnum.Ti)
                        .Where(p => p.IsUse))
                    {
                        // If two TI parameters share a primary RTU address, the one found first in
                        // `ListDevices` order and parameter order wins.
                        if (par.AddressesRtu[0] == addr)
                        {
                            SumInternalDeviceParameterAddressTiElement element =
                                new SumInternalDeviceParameterAddressTiElement(_viewModel, par);

                            parameterVM.ListSumParameters.Add(element);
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
        /// Loads each summing TI entry by position. It sets the value type and factor type first,
        /// then the coefficients, then the summed sources. The cast requires every `ParametersAI`
        /// entry to be a `SumInternalDeviceParameterAddressTi`.
        /// </summary>
        public virtual void ModelToVModelDeviceSumInternalTiSetting(SumInternalDevice device, Theading_device heading_device)
        {
            // A null SumDevice stops the loop through the lifted comparison. The loop has no bound
            // against ParametersAI, so that list must hold at least num_summ_parameters entries.
            for (int parameter_index = 0; parameter_index < heading_device.SumDevice?.summ_parameters.num_summ_parameters; parameter_index++)
            {
                var parameterM = heading_device.SumDevice.summ_parameters.index_Sequence_internal_parameters[parameter_index];

                var parameterVM = (SumInternalDeviceParameterAddressTi)device.ParametersAI[parameter_index];

                // float_group and delitel are read back into `ValueType` and `FactorType`; the
                // writer casts those two back to byte.
                parameterVM.ValueType = parameterM.float_group;
                parameterVM.FactorType = parameterM.delitel;
                
                ModelToVModelDeviceSumInternalTiSettingCoefficients(parameterVM, parameterM);
                ModelToVModelDeviceSumInternalTiSetting_AdrElement(parameterVM, parameterM);
            }
        }

        /// <summary>
        /// Loads one summing device: the TS logic entries, then the TI sums. Each step reads its
        /// own sub-record of `heading_device.SumDevice`, `summ_TC` and `summ_parameters`
        /// respectively.
        /// </summary>
        public virtual void ModelToVModelDeviceSumInternal(SumInternalDevice device, Theading_device heading_device)
        {
            ModelToVModelDeviceSumInternalTsSetting(device, heading_device);
            ModelToVModelDeviceSumInternalTiSetting(device, heading_device);
        }

        public virtual void ModelToVModelDevicesSumInternal()
        {
            // Summing devices are matched to their headers by position. The N-th header of type 25
            // with name_device 0 pairs with the N-th SumInternal device. Headers beyond the number
            // of view devices are ignored.
            var sumHeads = _model.heading_devices.Where(d => d.type_device == 25).Where(d => d.name_device == 0).ToList();
            // Filtering keeps the view devices in `ListDevices` order. That order must follow the
            // header order for the positional pairing below to join the right device to the right
            // header.
            var sumDevices = _viewModel.Devices.ListDevices.Where(d => d.Type == TypePollingDeviceEnum.SumInternal).ToList();

            for (int index = 0; index < sumHeads.Count; index++)
            {
                if (index < sumDevices.Count)
                {
                    ModelToVModelDeviceSumInternal((SumInternalDevice)sumDevices[index], sumHeads[index]);
                }
            }
        }

        #endregion

        #region ModelToVModelDeviceLogicDO

        /// <summary>
        /// Loads the TU-to-TS group. Only `time_of_set_ts` is stored per entry, and it is copied
        /// into `timeOfSet` of the matching `LogicDODeviceParameterAddressTuTs`, taken in
        /// `device.Parameters` order.
        /// </summary>
        public virtual void ModelToVModelDeviceLogicDOTuTsSetting(LogicDODevice device, Theading_device heading_device)
        {
            var parametersVM = device.Parameters.Where(p => p is LogicDODeviceParameterAddressTuTs).Select(p => (LogicDODeviceParameterAddressTuTs)p).ToList();

            // This reads LogicDODeviceIntrnlTsFromTU without a null check, unlike the TI settings
            // loop. The view list must hold at least num_TU_TC entries.
            for (int index = 0; index < heading_device.LogicDODeviceIntrnlTsFromTU.num_TU_TC; index++)
            {
                var parameterVM = parametersVM[index];

                parameterVM.timeOfSet = heading_device.LogicDODeviceIntrnlTsFromTU.time_of_set_ts[index];
            }
        }

        /// <summary>
        /// Loads the TI comparators from SPConfig. Each entry names an output TI by its primary RTU
        /// address and carries its comparison settings: module flag, value type, sign, mode, upper
        /// threshold, threshold and hysteresis.
        /// </summary>
        public virtual void ModelToVModelDeviceLogicDOTiTsSetting(LogicDODevice device, Theading_device heading_device)
        {
            var parametersVM = device.Parameters.Where(p => p is LogicDODeviceParameterAddressTiTs).Select(p => (LogicDODeviceParameterAddressTiTs)p).ToList();

            for (int index = 0; index < heading_device.LogicDODeviceIntrnlTiFromTU?.num_TI_TC; index++)
            {
                var parameterM = heading_device.LogicDODeviceIntrnlTiFromTU.SPConfig[index];

                var parameterVM = parametersVM[index];

                // UInt16.MaxValue means the output is not assigned. When the address is not found,
                // Ti is set to null by FirstOrDefault.
                if (parameterM.out_adr == UInt16.MaxValue)
                {
                    // The parameter and its device are cleared together, so no device stays
                    // selected without a parameter.
                    parameterVM.TiDevice = null;
                    parameterVM.Ti = null;
                }
                else
                {
                    // The lookup goes through the addressing table, so it depends on
                    // `ModelToVModelDeviceParameters` having filled `ParametersAdressing` before
                    // logic devices are loaded.
                    parameterVM.Ti = _viewModel.ChannelsAdressing.ParametersAdressing.Where(p => p.ParameterType == ParameterTypeEnum.Ti).Where(p => p.AddressesRtu[0] == parameterM.out_adr).FirstOrDefault();
                    parameterVM.TiDevice = parameterVM.Ti?.ParentDevice;
                }

                // Module is stored as a byte; `Convert.ToBoolean` maps any non-zero value to true.
                parameterVM.Module = Convert.ToBoolean(parameterM.module);
                parameterVM.ValueTypeIndex = parameterM.float_group;
                parameterVM.SignIndex = parameterM.sign;
                parameterVM.ModeIndex = parameterM.mode;
                parameterVM.ThersholdHi = parameterM.thershold_hi;
                parameterVM.Thershold = parameterM.thershold;
                parameterVM.Histeresis = parameterM.histeresis;
            }
        }

        /// <summary>
        /// Loads the logic TU starters. Each entry has a TS from a device and a must-be TS, each
        /// with an invert flag. It also has an on half and an off half, each with a use flag, an
        /// output type, a table index, an RTU table index, a target address and an invert flag.
        /// Both halves decode the same way, except for the inverted table flag of the off half.
        /// </summary>
        public virtual void ModelToVModelDeviceLogicDOLogicTuTsSetting(LogicDODevice device, Theading_device heading_device)
        {
            var parametersVM = device.Parameters.Where(p => p is LogicDODeviceParameterAddressLogicTuTs).Select(p => (LogicDODeviceParameterAddressLogicTuTs)p).ToList();

            // This record must be present on a logic device header, because the loop reads it
            // without a null check.
            for (int index = 0; index < heading_device.LogicDODeviceIntrnlStarterTU.num_summ_TC; index++)
            {
                var parameterM = heading_device.LogicDODeviceIntrnlStarterTU.starterTU[index];

                // Entries are paired with the starter parameters by position, so the device must
                // hold at least num_summ_TC of them.
                var parameterVM = parametersVM[index];

                // Each address field uses `UInt16.MaxValue` to mean "not set". This is the value
                // the writer stores for a null selection.
                if (parameterM.out_adr_TCdevice == UInt16.MaxValue)
                {
                    parameterVM.TsDeviceDevice = null;
                    parameterVM.TsDevice = null;
                }
                else
                {
                    parameterVM.TsDevice = _viewModel.ChannelsAdressing.ParametersAdressing.Where(p => p.ParameterType == ParameterTypeEnum.Ts).Where(p => p.AddressesRtu[0] == parameterM.out_adr_TCdevice).FirstOrDefault();
                    // Both the TS device and the must-be TS are looked up by primary RTU address
                    // among the TS entries in the addressing table.
                    parameterVM.TsDeviceDevice = parameterVM?.TsDevice?.ParentDevice;
                }

                parameterVM.InvertTsDevice = Convert.ToBoolean(parameterM.invert_TCdevice);

                if (parameterM.out_adr_TCmust_be == UInt16.MaxValue)
                {
                    parameterVM.TsMustBeDevice = null;
                    parameterVM.TsMustBe = null;
                }
                else
                {
                    parameterVM.TsMustBe = _viewModel.ChannelsAdressing.ParametersAdressing.Where(p => p.ParameterType == ParameterTypeEnum.Ts).Where(p => p.AddressesRtu[0] == parameterM.out_adr_TCmust_be).FirstOrDefault();
                    parameterVM.TsMustBeDevice = parameterVM.TsMustBe?.ParentDevice;
                }

                parameterVM.InvertTsMustBe = Convert.ToBoolean(parameterM.invert_TCmust_be);

                // The stored byte is an ignore flag, so it is negated: 0 means `UseTuOn` is true.
                parameterVM.UseTuOn = !Convert.ToBoolean(parameterM.ignore_TUon);
                // `TuOnOutTypeIndex` picks the kind of target. 0 means a control (a half of a
                // double TU) and any other value means a setpoint, as the branches below show.
                parameterVM.TuOnOutTypeIndex = (byte)parameterM.use_ustavka_when_TUon;
                parameterVM.TuOnTableIndex = (byte)parameterM.use_table_TUon_TABLEoff;
                parameterVM.TuOnAddressRtuTableIndex = (byte)parameterM.use_reserv_table_TUon;
                if (parameterM.adr_TU_on == UInt16.MaxValue)
                {
                    parameterVM.TuOnDevice = null;
                    parameterVM.TuOn = null;
                }
                else if (parameterVM.TuOnOutTypeIndex == 0)
                {
                    // The candidate list is rebuilt for every entry and for each half, from main
                    // devices only. Every TU-type parameter on those devices must be a
                    // `ParameterAddressTuDouble`, or the cast throws.
                    List<ParameterAddressTuDouble> parametersDouble = new List<ParameterAddressTuDouble>();

                    foreach (var dev in _viewModel.Devices.ListDevices)
                    {
                        parametersDouble.AddRange(dev.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Tu).Select(p => (ParameterAddressTuDouble)p).ToList());
                    }

                    // Output type 0 targets a control. The table index chooses the on or off half
                    // of the double control, and the RTU table index chooses the main or reserve
                    // address. For any other output type, the target is looked up among setpoint
                    // addresses.
                    parameterVM.TuOn = parametersDouble.Where(p => p.ListTu[parameterVM.TuOnTableIndex].AddressesRtu[parameterVM.TuOnAddressRtuTableIndex] == parameterM.adr_TU_on).Select(p => p.ListTu[parameterVM.TuOnTableIndex]).ToList().FirstOrDefault();
                    // For example, `TuOnTableIndex` 1 with `TuOnAddressRtuTableIndex` 0 matches
                    // `p.ListTu[1].AddressesRtu[0]` against `adr_TU_on`. `TuOn` then refers to
                    // that half, `ListTu[1]`, not to the double parameter that holds it.
                    parameterVM.TuOnDevice = parameterVM.TuOn?.ParentDevice;
                }
                else
                {
                    // Setpoint targets are matched on the RTU table slot this entry selects. Every
                    // setpoint in the addressing table must have that slot in `AddressesRtu`.
                    parameterVM.TuOn = _viewModel.ChannelsAdressing.ParametersAdressing.Where(p => p.ParameterType == ParameterTypeEnum.Sp).Where(p => p.AddressesRtu[parameterVM.TuOnAddressRtuTableIndex] == parameterM.adr_TU_on).FirstOrDefault();
                    parameterVM.TuOnDevice = parameterVM.TuOn?.ParentDevice;
                }

                parameterVM.InvertTuOn = Convert.ToBoolean(parameterM.invert_TUon);

                parameterVM.UseTuOff = !Convert.ToBoolean(parameterM.ignore_TUoff);
                parameterVM.TuOffOutTypeIndex = (byte)parameterM.use_ustavka_when_TUoff;
                // The stored flag is the inverse of the table index: 0 means table 1. The writer
                // applies the same inversion.
                parameterVM.TuOffTableIndex = (byte)(parameterM.use_table_TUoff_TABLEon == 0 ? 1 : 0);
                parameterVM.TuOffAddressRtuTableIndex = (byte)parameterM.use_reserv_table_TUoff;
                if (parameterM.adr_TU_off == UInt16.MaxValue)
                {
                    parameterVM.TuOffDevice = null;
                    parameterVM.TuOff = null;
                }
                else if (parameterVM.TuOffOutTypeIndex == 0)
                {
                    // Same candidate list as for the on half. `TuOffTableIndex` has already been
                    // un-inverted above, so it selects the half directly.
                    List<ParameterAddressTuDouble> parametersDouble = new List<ParameterAddressTuDouble>();

                    foreach (var dev in _viewModel.Devices.ListDevices)
                    {
                        parametersDouble.AddRange(dev.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Tu).Select(p => (ParameterAddressTuDouble)p).ToList());
                    }

                    parameterVM.TuOff = parametersDouble.Where(p => p.ListTu[parameterVM.TuOffTableIndex].AddressesRtu[parameterVM.TuOffAddressRtuTableIndex] == parameterM.adr_TU_off).Select(p => p.ListTu[parameterVM.TuOffTableIndex]).ToList().FirstOrDefault();
                    parameterVM.TuOffDevice = parameterVM.TuOff?.ParentDevice;
                }
                else
                {
                    parameterVM.TuOff = _viewModel.ChannelsAdressing.ParametersAdressing.Where(p => p.ParameterType == ParameterTypeEnum.Sp).Where(p => p.AddressesRtu[parameterVM.TuOffAddressRtuTableIndex] == parameterM.adr_TU_off).FirstOrDefault();
                    parameterVM.TuOffDevice = parameterVM.TuOff?.ParentDevice;
                }
                parameterVM.InvertTuOff = Convert.ToBoolean(parameterM.invert_TUoff);
            }
        }

        /// <summary>
        /// Loads one logic device: the starters, then the comparators, then the TU-to-TS timers.
        /// Each step fills the parameters of one view type only, selected by type from
        /// `device.Parameters`.
        /// </summary>
        public virtual void ModelToVModelDeviceLogicDO(LogicDODevice device, Theading_device heading_device)
        {
            ModelToVModelDeviceLogicDOLogicTuTsSetting(device, heading_device);
            ModelToVModelDeviceLogicDOTiTsSetting(device, heading_device);
            ModelToVModelDeviceLogicDOTuTsSetting(device, heading_device);
        }

        public virtual void ModelToVModelDevicesLogicDO()
        {
            // Logic devices are paired by position in the same way, using headers of type 26.
            var logicHeads = _model.heading_devices.Where(d => d.type_device == 26).Where(d => d.name_device == 0).ToList();
            var logicDevices = _viewModel.Devices.ListDevices.Where(d => d.Type == TypePollingDeviceEnum.LogicDO).ToList();

            for (int index = 0; index < logicHeads.Count; index++)
            {
                if (index < logicDevices.Count)
                {
                    ModelToVModelDeviceLogicDO((LogicDODevice)logicDevices[index], logicHeads[index]);
                }
            }
        }

        #endregion

        #region ModelToVModelDeviceParameters

        /// <summary>
        /// Rebuilds the view's addressing table and all device parameters from the model, then
        /// loads summing and logic devices.
        /// </summary>
        public override void ModelToVModelDeviceParameters()
        {
            // One running index for each parameter kind. They are passed by ref into the steps
            // below, so each step continues from where the previous one stopped instead of
            // starting again at 0.
            int Ts_index = 0;
            int TsOprosa_index = 0;
            int Ti_index = 0;
            int Tu_index = 0;
            int Sp_index = 0;

            if (reCreate)
            {
                // With reCreate, a new addressing object replaces the old one. Otherwise the
                // existing one is cleared in place, so that bindings to it are kept.
                _viewModel.ChannelsAdressing = new Encs3mEX.ViewModel.ChannelsAdressing(_viewModel);
            }
            else
            {
                _viewModel.ChannelsAdressing.ParametersAdressing.Clear();
            }
            // The channel name list is cleared in both branches and refilled from the channel
            // settings, so its order follows `ChannelsSetting.Channels`.
            _viewModel.ChannelsAdressing.ListChannelName.Clear();

            _viewModel.ChannelsSetting.Channels.Select(c => c.Name).ForEach(n => _viewModel.ChannelsAdressing.ListChannelName.Add(n));
            // Address checks are suspended while the parameters are filled in bulk. They are run
            // once after UpdateParameters.
            _viewModel.ChannelsAdressing.NotCheckAddresses = true;

            // Main devices go first and receive all five counters. Reserve devices and the polling
            // step then receive only the polled-TS counter.
            ModelToVModelDeviceParametersMain(
                ref Ti_index,
                ref Ts_index,
                ref Tu_index,
                ref Sp_index,
                ref TsOprosa_index);
            // The order of these steps matters. The TS-polling index is passed on through main,
            // then reserve, then the polling step, so that the indexes continue across the three.
            ModelToVModelDeviceParametersReserve(
              ref TsOprosa_index);
            ModelToVModelDeviceParametersTsOprosa(
                ref TsOprosa_index);
            _viewModel.ChannelsAdressing.UpdateParameters();

            _viewModel.ChannelsAdressing.NotCheckAddresses = false;
            _viewModel.ChannelsAdressing.CheckAllAddressing();

            // Summing and logic devices are resolved last. They look inputs up by RTU address, so
            // they need the addressing table and all device parameters to be complete first.
            ModelToVModelDevicesSumInternal();
            ModelToVModelDevicesLogicDO();
        }

        #endregion

        #region ModelToVModelDeviceParameterSpAddress

        /// <summary>
        /// Fills one RTU table slot of a setpoint parameter from a conversion entry. `tu_index` is
        /// the entry's position in the conversion table and is kept as the RTU address; the writer
        /// uses that address as the index into `convert_adress`.
        /// </summary>
        public override void ModelToVModelDeviceParameterSpAddress(ParameterAddress parameter, ushort tu_index, Tconvert_adress_SP tu, byte table_index)
        {
            if (tu == null)
            {
                // A setpoint with no entry gets UInt16.MaxValue for that table. Only the main
                // table, index 0, also resets the device address.
                parameter.AddressesRtu[table_index] = UInt16.MaxValue;
                if (table_index == 0)
                {
                    // A null entry for table 1 leaves `Address` as it was after table 0, so only a
                    // missing main entry clears the device address.
                    parameter.Address = 0;
                }
            }
            else
            {
                // The cast allows only `ParameterAddressSp` parameters to reach this branch.
                ParameterAddressSp parameterSp = (ParameterAddressSp)parameter;
                parameterSp.AddressesRtu[table_index] = tu_index;
                parameterSp.Address = tu.adress_TU;
                parameterSp.SetPointValue = tu.ustavka_to_device;
            }
        }

        #endregion

        #endregion

        #region ModelToVModelIec61850ModelCDC

        /// <summary>
        /// Binds a GGIO single-point control node to the TU double parameter whose first half has
        /// the RTU address `ValueIndex`. When no parameter matches, `DeviceRef` and `ValueRef` keep
        /// whatever they held before; they are not cleared.
        /// </summary>
        public virtual void ModelToVModelIec61850ModelCDC_Node_GGIO_SPCSO(TIec61850ModelCDC_SPC_Settings nodeM, ViewModel.Iec61850.SPC nodeVM)
        {
            var addresses = _viewModel.ChannelsAdressing.ParametersTu.ToList();
            // Indexes of 2048 and above are not looked up. The node is then left unbound.
            ParameterAddressTuDouble tu_parameter = nodeM.ValueIndex < 2048 ? addresses.Where(p => p.ListTu[0].AddressRtu == nodeM.ValueIndex)?.FirstOrDefault() : null;
            if (tu_parameter != null)
            {
                nodeVM.DeviceRef = tu_parameter.ParentDevice;
                nodeVM.ValueRef = tu_parameter;
            }
        }
        /// <summary>
        /// Same binding for a double-point control. The lookup compares `ListTu[0].AddressRtu`, the
        /// first half's address, which is also what the writer stores as `ValueIndex`.
        /// </summary>
        public virtual void ModelToVModelIec61850ModelCDC_Node_GGIO_DPCSO(TIec61850ModelCDC_DPC_Settings nodeM, ViewModel.Iec61850.DoublePointControl nodeVM)
        {
            var addresses = _viewModel.ChannelsAdressing.ParametersTu.ToList();
            ParameterAddressTuDouble tu_parameter = nodeM.ValueIndex < 2048 ? addresses.Where(p => p.ListTu[0].AddressRtu == nodeM.ValueIndex)?.FirstOrDefault() : null;
            if (tu_parameter != null)
            {
                nodeVM.DeviceRef = tu_parameter.ParentDevice;
                nodeVM.ValueRef = tu_parameter;
            }
        }
        public override void ModelToVModelIec61850ModelCDC_NodeDOSpecific(TIec61850ModelCDC_NodeDO nodeM, ViewModel.Iec61850.ModelNode nodeVM)
        {
            // A node can meet more than one of these prefix tests; each one that matches runs its
            // own handler.
            if (nodeVM.ParentNode is PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850.SwitchController && nodeVM.Name.StartsWith("Pos"))
            {
                // The casts fix the node types by parent and name: a Pos node under a
                // `SwitchController` must be a double-point control on both sides.
                ModelToVModelIec61850ModelCDC_Node_CSWI_Pos((TIec61850ModelCDC_DPC_Settings)nodeM, (ViewModel.Iec61850.DoublePointControl)nodeVM);
            }
            if(nodeVM.ParentNode is PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850.GGIO && nodeVM.Name.StartsWith("SPCSO"))
            {
                ModelToVModelIec61850ModelCDC_Node_GGIO_SPCSO((TIec61850ModelCDC_SPC_Settings)nodeM, (ViewModel.Iec61850.SPC)nodeVM);
            }
            if(nodeVM.ParentNode is PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850.GGIO && nodeVM.Name.StartsWith("DPCSO"))
            {
                ModelToVModelIec61850ModelCDC_Node_GGIO_DPCSO((TIec61850ModelCDC_DPC_Settings)nodeM, (ViewModel.Iec61850.DoublePointControl)nodeVM);
            }
        }
        #endregion

        #region ModelToVModelIec61850Client

        /// <summary>
        /// With `reCreate`, a new `MmsClass` replaces the old one. Otherwise the existing object is
        /// updated in place, so `clientVM.Mms` must already exist.
        /// </summary>
        public virtual void ModelToVModelIec61850Client_Mms(TIec61850Settings_Client clientM, Encs3mEX.ViewModel.Iec61850.ClientClass clientVM)
        {
            if (reCreate)
            {
                clientVM.Mms = new Encs3mEX.ViewModel.Iec61850.MmsClass();
            }

            clientVM.Mms.P_Selector = clientM.Mms.P_Selector;
            clientVM.Mms.S_Selector = clientM.Mms.S_Selector;
            clientVM.Mms.T_Selector = clientM.Mms.T_Selector;
            clientVM.Mms.AP_Title = clientM.Mms.AP_Title;
            clientVM.Mms.AE_Qualifer = clientM.Mms.AE_Qualifer;
        }

        /// <summary>
        /// Copies the nine flag fields one to one; `VModelToModelIec61850Client_ReportOptFlds`
        /// copies them back the same way.
        /// </summary>
        public virtual void ModelToVModelIec61850Client_ReportOptFlds(TIec61850SettingsReport_OptFlds optFldsM, Encs3mEX.ViewModel.Iec61850.OptFlds optFldsVM)
        {
            optFldsVM.segmentation = optFldsM.segmentation;
            optFldsVM.conf_revision = optFldsM.conf_revision;
            optFldsVM.entryID = optFldsM.entryID;
            optFldsVM.buffer_overflow = optFldsM.buffer_overflow;
            optFldsVM.data_reference = optFldsM.data_reference;
            optFldsVM.data_set_name = optFldsM.data_set_name;
            optFldsVM.reason_for_inclusion = optFldsM.reason_for_inclusion;
            optFldsVM.report_time_stamp = optFldsM.report_time_stamp;
            optFldsVM.sequence_number = optFldsM.sequence_number;
        }

        /// <summary>
        /// Copies the five trigger fields one to one, mirroring
        /// `VModelToModelIec61850Client_ReportTrgOps`.
        /// </summary>
        public virtual void ModelToVModelIec61850Client_ReportTrgOps(TIec61850SettingsReport_TrgOps trgOpsM, Encs3mEX.ViewModel.Iec61850.TrgOps trgOpsVM)
        {
            trgOpsVM.general_interrogation = trgOpsM.general_interrogation;
            trgOpsVM.integrity = trgOpsM.integrity;
            trgOpsVM.data_update = trgOpsM.data_update;
            trgOpsVM.quality_change = trgOpsM.quality_change;
            trgOpsVM.data_change = trgOpsM.data_change;
        }

        /// <summary>
        /// ReportId is read into `RptID`; the other names match. The OptFlds and TrgOps copied here
        /// are fields of the write parameters, separate from the OptFlds and TrgOps objects filled
        /// by the two methods above.
        /// </summary>
        public virtual void ModelToVModelIec61850Client_ReportWriteParameters(TIec61850SettingsReport_WriteParameters parametersM, Encs3mEX.ViewModel.Iec61850.ClientWriteParametersClass parametersVM)
        {
            parametersVM.RptID = parametersM.ReportId;
            parametersVM.DatSet = parametersM.DatSet;
            parametersVM.OptFlds = parametersM.OptFlds;
            parametersVM.BufTm = parametersM.BufTm;
            parametersVM.TrgOps = parametersM.TrgOps;
            parametersVM.IntgPd = parametersM.IntgPd;
        }

        /// <summary>
        /// Copies one mapping entry: the report index and the value type, then, for each of value,
        /// quality and time, a path, a nesting level and as many nesting indexes as that level.
        /// </summary>
        public virtual void ModelToVModelIec61850Client_ReportMappingParameter(TIec61850SettingsClient_ReportMappingParameter parameterM, Iec61850ParameterAddress parameterVM)
        {
            parameterVM.ReportIndex = parameterM.Index;
            parameterVM.ValueType = parameterM.ValueType;
            parameterVM.ValuePath = parameterM.ValuePath;
            parameterVM.ValueNestingLevel = parameterM.ValueNestingLevel;
            // The nesting level controls how many indexes are copied. The view's index lists must
            // already hold at least that many slots.
            for (int i = 0; i < parameterVM.ValueNestingLevel; i++)
            {
                // For example, `ValueNestingLevel` 2 copies `ValueNestingIndexes[0]` and `[1]`.
                // The stored list must hold at least that many entries too.
                parameterVM.ValueNestingIndexes[i].Value = parameterM.ValueNestingIndexes[i];
            }
            parameterVM.QualityPath = parameterM.QualityPath;
            parameterVM.QualityNestingLevel = parameterM.QualityNestingLevel;
            for (int i = 0; i < parameterVM.QualityNestingLevel; i++)
            {
                parameterVM.QualityNestingIndexes[i].Value = parameterM.QualityNestingIndexes[i];
            }
            parameterVM.TimePath = parameterM.TimePath;
            parameterVM.TimeNestingLevel = parameterM.TimeNestingLevel;
            for (int i = 0; i < parameterVM.TimeNestingLevel; i++)
            {
                parameterVM.TimeNestingIndexes[i].Value = parameterM.TimeNestingIndexes[i];
            }
        }

        public virtual void ModelToVModelIec61850Client_ReportMapping(TIec61850Settings_Client clientM, Iec61850Device device)
        {
            var addr_DIs = device.Parameters.Where(p => p is Iec61850ParameterAddress).Where(p => p.ParameterType == ParameterTypeEnum.Ts).ToList();
            // Report mapping entries are matched to the device's TS and TI parameters by position,
            // in the order of the parameter list. Extra entries on either side are ignored.
            for (int index = 0; index < addr_DIs.Count; index++)
            {
                if (index >= clientM.Report.Mapping.ParametersDI.Count)
                {
                    break;
                }
                var parameterM = clientM.Report.Mapping.ParametersDI[index];
                var parameterVM = (Iec61850ParameterAddress)addr_DIs[index];

                ModelToVModelIec61850Client_ReportMappingParameter(parameterM, parameterVM);
            }

            var addr_AIs = device.Parameters.Where(p => p is Iec61850ParameterAddress).Where(p => p.ParameterType == ParameterTypeEnum.Ti).ToList();
            for (int index = 0; index < addr_AIs.Count; index++)
            {
                if (index >= clientM.Report.Mapping.ParametersAI.Count)
                {
                    break;
                }
                var parameterM = clientM.Report.Mapping.ParametersAI[index];
                var parameterVM = (Iec61850ParameterAddress)addr_AIs[index];

                ModelToVModelIec61850Client_ReportMappingParameter(parameterM, parameterVM);
            }
        }

        /// <summary>
        /// Fills a report view from the stored report. With `reCreate`, each of the three
        /// sub-objects is replaced before it is filled. Otherwise the existing objects are updated
        /// and must already exist.
        /// </summary>
        public virtual void ModelToVModelIec61850Client_Report(Encs3mEX.ViewModel.Iec61850.ClientReportClass reportVM, TIec61850SettingsClient_Report reportM)
        {
            reportVM.Ld = reportM.LogicalDeviceName;
            reportVM.Name = reportM.Name;
            reportVM.RptID = reportM.ReportId;
            reportVM.DataSet = reportM.DataSet;

            if (reCreate)
            {
                reportVM.OptFlds = new ViewModel.Iec61850.OptFlds();
            }
            ModelToVModelIec61850Client_ReportOptFlds(reportM.OptFlds, reportVM.OptFlds);

            if (reCreate)
            {
                reportVM.TrgOps = new ViewModel.Iec61850.TrgOps();
            }
            ModelToVModelIec61850Client_ReportTrgOps(reportM.TrgOps, reportVM.TrgOps);

            if (reCreate)
            {
                reportVM.WriteParameters = new ViewModel.Iec61850.ClientWriteParametersClass();
            }
            ModelToVModelIec61850Client_ReportWriteParameters(reportM.Parameters, reportVM.WriteParameters);

            reportVM.ConfRev = reportM.ConfRev;
            reportVM.IntgPd = reportM.IntgPd;
            reportVM.BufTm = reportM.BufTm;
        }

        public virtual void ModelToVModelIec61850Client_Reports(TIec61850Settings_Client clientM, Iec61850Device device)
        {
            // Reports are always rebuilt. At most one report is loaded, and only when it is
            // enabled. The mapping is loaded only in that case.
            device.Client.Reports = new ObservableCollection<Encs3mEX.ViewModel.Iec61850.ClientReportClass>();
            if (clientM.Report.IsEnabled)
            {
                var reportVM = new Encs3mEX.ViewModel.Iec61850.ClientReportClass(_viewModel);
                ModelToVModelIec61850Client_Report(reportVM, clientM.Report);
                // The mapping is written onto the device's parameters, not onto `reportVM`. That
                // is why it is loaded here, next to the report, only when a report is enabled.
                ModelToVModelIec61850Client_ReportMapping(clientM, device);

                device.Client.Reports.Add(reportVM);
            }
        }

        public virtual void ModelToVModelIec61850Client_ControlCheck(TIec61850Settings_ControlCheck checkM, Iec61850ParameterAddressTuDouble controlVM)
        {
            controlVM.Synchrocheck = checkM.synchrocheck;
            controlVM.Interlockcheck = checkM.interlock_check;
        }

        /// <summary>
        /// Loads one stored control into a double-control parameter: control model, names, origin
        /// settings, counter, check flags and test flag.
        /// </summary>
        public virtual void ModelToVModelIec61850Client_Control(TIec61850Settings_ClientControl controlM, Iec61850ParameterAddressTuDouble controlVM)
        {
            // If no control model has the stored index, CtlModel is set to null.
            controlVM.CtlModel = controlVM.ListCtlModels.Where(c => c.Index == controlM.CtlModel).FirstOrDefault();
            controlVM.Ld = controlM.Ld;
            controlVM.Object = controlM.Name;
            controlVM.OrCat = controlM.orCat;
            controlVM.OrIdent = controlM.orIdent;
            controlVM.CtlNum = controlM.ctlNum;
            ModelToVModelIec61850Client_ControlCheck(controlM.Check,controlVM);
            controlVM.Test = controlM.Test;
        }

        public virtual void ModelToVModelIec61850Client_Controls(TIec61850Settings_Client clientM, Iec61850Device device)
        {
            var parametersVM = device.Parameters.Where(p => p is Iec61850ParameterAddressTuDouble).Select(p => (Iec61850ParameterAddressTuDouble)p).ToList();

            // Controls are matched to the device's double-control parameters by position.
            for (int index = 0; index < parametersVM.Count; index++)
            {
                if (index < clientM.Controls.Count)
                {
                    var controlM = clientM.Controls[index];
                    var controlVM = parametersVM[index];

                    ModelToVModelIec61850Client_Control(controlM, controlVM);
                }
            }
        }

        /// <summary>
        /// Loads MMS, then reports with their mapping, then controls. `device.Client` must be set
        /// first, which `ModelToVModelDeviceIec61850` ensures.
        /// </summary>
        public virtual void ModelToVModelIec61850Client(TIec61850Settings_Client clientM, Iec61850Device device)
        {
            ModelToVModelIec61850Client_Mms(clientM, device.Client);
            ModelToVModelIec61850Client_Reports(clientM, device);
            ModelToVModelIec61850Client_Controls(clientM, device);
        }
        #endregion

        #endregion

        #region VModelToModel

        #region Device

        /// <summary>
        /// Chooses the port byte written into a device header. Internal device types get a fixed
        /// value; other devices get the index of their selected port.
        /// </summary>
        public override void VModelToModelDevicePort(Theading_device heading_device, Device device)
        {
            if (device.Type == TypePollingDeviceEnum.SumInternal ||
                device.Type == TypePollingDeviceEnum.LogicDO ||
                device.Type == TypePollingDeviceEnum.KeyDO)
            {
                // Internal devices do not use a physical port. They get the internal port number
                // defined for the settings version.
                heading_device.port.port = (Byte)Encs3mEXConstants.deviceInternalPort(_viewModel.SettingsVersion);
            }
            else
            {
                var device_interface_ports = Encs3mEXFeatures.GetListDeviceInterfacePort(_viewModel, device);
                // `IndexOf` returns -1 when `device.Port` is not among the interface ports that
                // `GetListDeviceInterfacePort` offers for this device.
                var device_interface_index = device_interface_ports.IndexOf(device.Port);
                // If the selected port is not in the device's list of interface ports, 0 is
                // written.
                heading_device.port.port = (Byte)(device_interface_index >= 0 ? device.Port.Index : 0);
            }
        }

        #region VModelToModelDeviceSumInternal

        /// <summary>
        /// Encodes one summing TS entry into a fresh `TSequence_internal_TC`. `time_deistvie` 0 is
        /// a logic entry and 1 a delay entry. `init_TC` is reset to 0 here and becomes 1 only for
        /// delay type 4.
        /// </summary>
        public virtual void VModelToModelDeviceSumInternalTsSettingInternalParameter(SumInternalDeviceParameterAddressTs parameterVM, TSequence_internal_TC parameterM)
        {
            parameterM.init_TC = 0;
            parameterM.invert_input_TC = Convert.ToByte(parameterVM.InversionParameters);
            parameterM.invert_output_TC = Convert.ToByte(parameterVM.InversionResult);
            parameterM.time_deistvie = Convert.ToByte(parameterVM.Type);
            // `Adr_element` is replaced every time, so elements from an earlier save never remain.
            parameterM.Adr_element = new List<ushort>();
            if (parameterM.time_deistvie == 0)
            {
                parameterM.deistvie = Convert.ToByte(parameterVM.LogicalType);
                if (parameterM.deistvie == 4)
                {
                    List<ParameterAddress> TsOurInput = new List<ParameterAddress>();
                    foreach (var dev in _viewModel.Devices.ListDevices)
                    {
                        // The search covers main devices only and follows device and parameter
                        // order. That order defines the position stored as the first element
                        // below.
                        TsOurInput.AddRange(dev.Parameters.Where(p => p is SumInternalDeviceParameterAddressTs && ((SumInternalDeviceParameterAddressTs)p).LogicalType == 4).ToList());
                    }
                    // Layout for this logic type is fixed at three elements: this parameter's
                    // position among all logic-type-4 parameters, then two inputs. An input that
                    // is not set is written as UInt16.MaxValue.
                    parameterM.num_internal_TC = 3;
                    // The position is taken across every device. If the order of devices or
                    // parameters changes between save and load, the stored position changes too.
                    // When the parameter is not found, IndexOf returns -1, and the cast to byte
                    // turns that into 255.
                    parameterM.Adr_element.Add((Byte)TsOurInput.IndexOf(parameterVM));

                    for (int addIndex = 0; addIndex < 2; addIndex++)
                    {
                        if (addIndex < parameterVM.ListInputParameters.Count)
                        {
                            // For example, an input with primary RTU address 12 that is inverted
                            // is stored as 12 + 32768 = 32780. The reader recovers 12 with `&
                            // 32767` and the flag with `>> 15`.
                            ushort index = parameterVM.ListInputParameters[addIndex].InputParameter.AddressesRtu[0];

                            if (parameterVM.ListInputParameters[addIndex].IsInverse)
                            {
                                // Bit 15 marks an inverted input. The address must stay below
                                // 32768, or it will collide with this flag.
                                index += 32768;
                            }

                            parameterM.Adr_element.Add(index);
                        }
                        else
                        {
                            parameterM.Adr_element.Add(UInt16.MaxValue);
                        }
                    }
                }
                else
                {
                    // Only the low byte of the count is kept. The element list below is also
                    // capped at max_support_device for this settings version, so the count can be
                    // larger than the number of elements actually written.
                    parameterM.num_internal_TC = (Byte)(parameterVM.ListInputParameters.Count & 255);
                    // Only the first input decides whether the sources are polled signals. All
                    // inputs are expected to be of the same kind.
                    parameterM.get_TC_from_TC_oprosa = (Byte)(parameterVM.ListInputParameters.FirstOrDefault()?.InputParameter?.ParameterType == ParameterTypeEnum.TsOprosa ? 1 : 0);

                    // `max_support_device` gives the cap on stored inputs for the settings
                    // version. The loop breaks at the first missing input, so no filler values are
                    // written, unlike the fixed three-element layout above.
                    for (int addIndex = 0; addIndex < Encs3mEXConstants.max_support_device(_viewModel.SettingsVersion); addIndex++)
                    {
                        if (addIndex < parameterVM.ListInputParameters.Count)
                        {
                            ushort index = parameterVM.ListInputParameters[addIndex].InputParameter.AddressesRtu[0];

                            if (parameterVM.ListInputParameters[addIndex].IsInverse)
                            {
                                index += 32768;
                            }

                            parameterM.Adr_element.Add(index);
                        }
                        else
                        {
                            break;
                        }
                    }
                }
            }

            else if (parameterM.time_deistvie == 1)
            {
                // A delay entry always has two elements: the input address, then the delay time.
                // The reader takes the element at position 1 as DelayTime.
                parameterM.num_internal_TC = 2;
                // Delay type 4 has no deistvie code of its own. It is stored as deistvie 0 with
                // init_TC 1, and the reader decodes it the same way.
                if (parameterVM.DelayType == 4)
                {
                    parameterM.init_TC = 1;
                    parameterM.deistvie = 0;
                }
                else
                {
                    parameterM.deistvie = Convert.ToByte(parameterVM.DelayType);
                }
                // `get_TC_from_TC_oprosa` is written as 0 for every delay entry, whatever the type
                // of its input.
                parameterM.get_TC_from_TC_oprosa = 0;

                if (parameterVM.ListInputParameters.Count > 0)
                {
                    ushort index = parameterVM.ListInputParameters[0].InputParameter.AddressesRtu[0];

                    if (parameterVM.ListInputParameters[0].IsInverse)
                    {
                        index += 32768;
                    }

                    parameterM.Adr_element.Add(index);
                }
                else
                {
                    parameterM.Adr_element.Add(UInt16.MaxValue);
                }
                // For example, a delay of 100 with an input at address 9 writes the elements [9,
                // 100]. The reader's element-1 rule restores `DelayTime` 100.
                parameterM.Adr_element.Add(parameterVM.DelayTime);
            }
        }

        /// <summary>
        /// Rebuilds `summ_TC` from the summing TS parameters that are in use. `SumDevice` is
        /// created here when absent. The TI step reads it without creating it, so this step must
        /// run first.
        /// </summary>
        public virtual void VModelToModelDeviceSumInternalTsSetting(SumInternalDevice device, Theading_device heading_device)
        {
            if (heading_device.SumDevice == null)
            {
                heading_device.SumDevice = new TSumInternalDevice();
            }

            heading_device.SumDevice.summ_TC = new Tsumm_TC();
            // The count includes only the parameters in use, and only those, up to 64, are
            // serialized below, in order, so the reader reaches every used parameter.
            heading_device.SumDevice.summ_TC.num_summ_TC = (byte)(device.ParametersDI.Count(x => x.IsUse) & 255);
            heading_device.SumDevice.summ_TC.index_Sequence_internal_TC = new List<TSequence_internal_TC>();
            // At most 64 entries are written. Parameters past index 63 are dropped.
            var usedDI = device.ParametersDI.Where(x => x.IsUse).ToList();
            for (int index = 0; index < 64; index++)
            {
                if (index < usedDI.Count)
                {
                    TSequence_internal_TC parameterTsM = new TSequence_internal_TC();
                    VModelToModelDeviceSumInternalTsSettingInternalParameter((SumInternalDeviceParameterAddressTs)usedDI[index], parameterTsM);
                    heading_device.SumDevice.summ_TC.index_Sequence_internal_TC.Add(parameterTsM);
                }
            }
        }

        /// <summary>
        /// Writes both coefficients back unchanged, the mirror of
        /// `ModelToVModelDeviceSumInternalTiSettingCoefficients`.
        /// </summary>
        public virtual void VModelToModelDeviceSumInternalTiSettingInternalParameterCoefficients(SumInternalDeviceParameterAddressTi parameterVM, TSequence_internal_parameters parameterM)
        {
            parameterM.long_koeff = parameterVM.CoefficientInt;
            parameterM.float_koeff = parameterVM.CoefficientFloat;
        }

        /// <summary>
        /// Encodes one summing TI entry. The count is the low byte of the source count. The
        /// addresses are capped at `max_support_device`, so the count can exceed the list length.
        /// Each source is stored by its primary RTU address, which the reader matches against
        /// in-use TI parameters.
        /// </summary>
        public virtual void VModelToModelDeviceSumInternalTiSettingInternalParameter(SumInternalDeviceParameterAddressTi parameterVM, TSequence_internal_parameters parameterM)
        {
            parameterM.num_internal_parameters = (byte)(parameterVM.ListSumParameters.Count & 255);
            parameterM.float_group = (byte)parameterVM.ValueType;
            parameterM.delitel = (byte)parameterVM.FactorType;
            VModelToModelDeviceSumInternalTiSettingInternalParameterCoefficients(parameterVM, parameterM);

            parameterM.Adr_element = new List<ushort>();

            for (int index = 0; index < Encs3mEXConstants.max_support_device(_viewModel.SettingsVersion); index++)
            {
                if (index < parameterVM.ListSumParameters.Count)
                {
                    parameterM.Adr_element.Add(parameterVM.ListSumParameters[index].Parameter.AddressesRtu[0]);
                }
                else
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Rebuilds `summ_parameters` on the `SumDevice` that the TS step created, as
        /// `VModelToModelDeviceSumInternal` runs that step first. At most 64 entries are written,
        /// in `ParametersAI` order.
        /// </summary>
        public virtual void VModelToModelDeviceSumInternalTiSetting(SumInternalDevice device, Theading_device heading_device)
        {
            heading_device.SumDevice.summ_parameters = new Tsumm_parameters();
            heading_device.SumDevice.summ_parameters.num_summ_parameters = (byte)(device.ParametersAI.Count(x => x.IsUse) & 255);
            heading_device.SumDevice.summ_parameters.index_Sequence_internal_parameters = new List<TSequence_internal_parameters>();
            for (int index = 0; index < 64; index++)
            {
                if (index < device.ParametersAI.Count)
                {
                    TSequence_internal_parameters parameterTiM = new TSequence_internal_parameters();
                    VModelToModelDeviceSumInternalTiSettingInternalParameter((SumInternalDeviceParameterAddressTi)device.ParametersAI[index], parameterTiM);
                    heading_device.SumDevice.summ_parameters.index_Sequence_internal_parameters.Add(parameterTiM);
                }
            }
        }

        public virtual void VModelToModelDeviceSumInternal(Theading_device heading_device, SumInternalDevice device)
        {
            VModelToModelDeviceSumInternalTsSetting(device, heading_device);
            VModelToModelDeviceSumInternalTiSetting(device, heading_device);
        }

        #endregion

        #region VModelToModelDeviceLogicDO

        /// <summary>
        /// Writes the TI comparators. The record is created when missing and its list is always
        /// replaced. Each written entry stores the chosen TI's primary RTU address and its
        /// comparison settings, the mirror of `ModelToVModelDeviceLogicDOTiTsSetting`.
        /// </summary>
        public virtual void VModelToModelDeviceLogicDOTiTsSetting(LogicDODevice device, Theading_device heading_device)
        {
            if (heading_device.LogicDODeviceIntrnlTiFromTU == null)
            {
                heading_device.LogicDODeviceIntrnlTiFromTU = new Tintrnl_TI_fromTU();
            }

            var parametersVM = device.Parameters.Where(p => p is LogicDODeviceParameterAddressTiTs).Select(p => (LogicDODeviceParameterAddressTiTs)p).ToList();

            // The byte cast keeps only the low 8 bits; for example, 300 comparators would be
            // stored as 44.
            heading_device.LogicDODeviceIntrnlTiFromTU.num_TI_TC = (byte)parametersVM.Count;
            heading_device.LogicDODeviceIntrnlTiFromTU.SPConfig = new List<TSPConfig>();
            for (int index = 0; index < parametersVM.Count; index++)
            {
                // Entries past 64 are dropped, but num_TI_TC above still records the full count,
                // cast to byte.
                if (index < 64)
                {
                    TSPConfig parameterM = new TSPConfig();
                    var parameterVM = parametersVM[index];

                    // A target that is not set is written as UInt16.MaxValue, which the reader
                    // treats as "not set".
                    parameterM.out_adr = parameterVM.Ti == null ? UInt16.MaxValue : parameterVM.Ti.AddressesRtu[0];
                    parameterM.module = Convert.ToByte(parameterVM.Module);
                    parameterM.float_group = (byte)parameterVM.ValueTypeIndex;
                    parameterM.sign = (byte)parameterVM.SignIndex;
                    parameterM.mode = parameterVM.ModeIndex;
                    parameterM.thershold_hi = parameterVM.ThersholdHi;
                    parameterM.thershold = parameterVM.Thershold;
                    parameterM.histeresis = parameterVM.Histeresis;

                    heading_device.LogicDODeviceIntrnlTiFromTU.SPConfig.Add(parameterM);
                }
            }

            // The first byte of the password field also carries the TI count, so changing the
            // count affects that field.
            heading_device.password[0] = (byte)parametersVM.Count;
        }

        /// <summary>
        /// Writes one `time_of_set_ts` value per TU-to-TS parameter, in `device.Parameters` order,
        /// up to 64. The count records all of them, cast to byte.
        /// </summary>
        public virtual void VModelToModelDeviceLogicDOTuTsSetting(LogicDODevice device, Theading_device heading_device)
        {
            if (heading_device.LogicDODeviceIntrnlTsFromTU == null)
            {
                heading_device.LogicDODeviceIntrnlTsFromTU = new Tintrnl_TC_fromTU();
            }

            var parametersVM = device.Parameters.Where(p => p is LogicDODeviceParameterAddressTuTs).Select(p => (LogicDODeviceParameterAddressTuTs)p).ToList();

            heading_device.LogicDODeviceIntrnlTsFromTU.num_TU_TC = (byte)parametersVM.Count;
            heading_device.LogicDODeviceIntrnlTsFromTU.time_of_set_ts = new List<ushort>();
            for (int index = 0; index < parametersVM.Count; index++)
            {
                if (index < 64)
                {
                    var parameterVM = parametersVM[index];

                    heading_device.LogicDODeviceIntrnlTsFromTU.time_of_set_ts.Add(parameterVM.timeOfSet);
                }
            }
        }

        /// <summary>
        /// Writes the logic TU starters, the mirror of
        /// `ModelToVModelDeviceLogicDOLogicTuTsSetting`. An unset TS, must-be TS, on target or off
        /// target is each written as `UInt16.MaxValue`.
        /// </summary>
        public virtual void VModelToModelDeviceLogicDOLogicTuTsSetting(LogicDODevice device, Theading_device heading_device)
        {
            if (heading_device.LogicDODeviceIntrnlStarterTU == null)
            {
                heading_device.LogicDODeviceIntrnlStarterTU = new Tintrnl_starterTU();
            }

            var parametersVM = device.Parameters.Where(p => p is LogicDODeviceParameterAddressLogicTuTs).Select(p => (LogicDODeviceParameterAddressLogicTuTs)p).ToList();

            // The count records every starter, cast to byte, while the loop writes only the first
            // 64.
            heading_device.LogicDODeviceIntrnlStarterTU.num_summ_TC = (byte)parametersVM.Count;
            heading_device.LogicDODeviceIntrnlStarterTU.starterTU = new List<TstarterTU>();
            for (int index = 0; index < parametersVM.Count; index++)
            {
                if (index < 64)
                {
                    TstarterTU parameterM = new TstarterTU();
                    var parameterVM = parametersVM[index];

                    // The TS and the must-be TS are always stored by `AddressesRtu[0]`, which the
                    // reader matches among the TS entries of the addressing table.
                    parameterM.out_adr_TCdevice = parameterVM.TsDevice == null ? UInt16.MaxValue : parameterVM.TsDevice.AddressesRtu[0];
                    parameterM.invert_TCdevice = Convert.ToByte(parameterVM.InvertTsDevice);
                    parameterM.out_adr_TCmust_be = parameterVM.TsMustBe == null ? UInt16.MaxValue : parameterVM.TsMustBe.AddressesRtu[0];
                    parameterM.invert_TCmust_be = Convert.ToByte(parameterVM.InvertTsMustBe);
                    // The address is taken from the RTU table, main or reserve, that this entry
                    // selects. The reader uses the same index.
                    parameterM.adr_TU_on = parameterVM.TuOn == null ? UInt16.MaxValue : parameterVM.TuOn.AddressesRtu[parameterVM.TuOnAddressRtuTableIndex];
                    // The use flags are stored negated as ignore flags: `UseTuOn` true gives 0.
                    parameterM.ignore_TUon = Convert.ToByte(!parameterVM.UseTuOn);
                    parameterM.use_reserv_table_TUon = parameterVM.TuOnAddressRtuTableIndex;
                    parameterM.use_table_TUon_TABLEoff = parameterVM.TuOnTableIndex;
                    parameterM.invert_TUon = Convert.ToByte(parameterVM.InvertTuOn);
                    parameterM.use_ustavka_when_TUon = Convert.ToByte(parameterVM.TuOnOutTypeIndex);
                    parameterM.adr_TU_off = parameterVM.TuOff == null ? UInt16.MaxValue : parameterVM.TuOff.AddressesRtu[parameterVM.TuOffAddressRtuTableIndex];
                    parameterM.ignore_TUoff = Convert.ToByte(!parameterVM.UseTuOff);
                    parameterM.use_reserv_table_TUoff = parameterVM.TuOffAddressRtuTableIndex;
                    // Inverted on write, as on read: table index 0 is stored as 1.
                    parameterM.use_table_TUoff_TABLEon = (ushort)(parameterVM.TuOffTableIndex == 0 ? 1 : 0);
                    parameterM.invert_TUoff = Convert.ToByte(parameterVM.InvertTuOff);
                    parameterM.use_ustavka_when_TUoff = Convert.ToByte(parameterVM.TuOffOutTypeIndex);

                    heading_device.LogicDODeviceIntrnlStarterTU.starterTU.Add(parameterM);
                }
            }
        }

        /// <summary>
        /// Writes the comparators, then the TU-to-TS timers, then the starters. Each step creates
        /// its own header record when missing.
        /// </summary>
        public virtual void VModelToModelDeviceLogicDO(Theading_device heading_device, LogicDODevice device)
        {
            VModelToModelDeviceLogicDOTiTsSetting(device, heading_device);
            VModelToModelDeviceLogicDOTuTsSetting(device, heading_device);
            VModelToModelDeviceLogicDOLogicTuTsSetting(device, heading_device);
        }

        #endregion

        #region VModelToModelDeviceIec61850

        public virtual void VModelToModelDeviceIec61850(Theading_device heading_device, Iec61850Device device)
        {
            // The client settings are stored on the device header. The global Iec61850 containers
            // are only created here if missing; nothing is added to them in this method.
            heading_device.Iec61850Client = new TIec61850Settings_Client();

            int client_index = _viewModel.Devices.ListDevices.Where(d => d is Iec61850Device).ToList().IndexOf(device);

            if (_model.Iec61850 == null)
            {
                _model.Iec61850 = new TIec61850Settings();
            }

            if (_model.Iec61850.Clients == null)
            {
                _model.Iec61850.Clients = new List<TIec61850Settings_Client>();
            }

            // The client is written into the header's own object, created fresh above, so no
            // settings from an earlier save are merged in.
            VModelToModelIec61850Client(heading_device.Iec61850Client, device);
        }

        #endregion

        #region VModelToModelDeviceSpecific

        /// <summary>
        /// Writes the type-specific part of a device header. GOOSE is tested on its own, and then
        /// at most one branch of the chain runs; a GOOSE device matches none of the chain's types.
        /// </summary>
        public override void VModelToModelDeviceSpecific(Theading_device heading_device, Device device)
        {
            if (device.Type == TypePollingDeviceEnum.Goose)
            {
                VModelToModelDeviceGooseSubscriber(heading_device, (GooseDevice)device);
                VModelToModelDeviceGooseSubscriberExternalParameters(heading_device, (GooseDevice)device);
            }

            if (device.Type == TypePollingDeviceEnum.ModbusIed)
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
            else if (device.Type == TypePollingDeviceEnum.Iec103Ied)
            {
                VModelToModelDeviceIec103(heading_device, (Iec103Device)device);
            }
            else if (device.Type == TypePollingDeviceEnum.SumInternal)
            {
                VModelToModelDeviceSumInternal(heading_device, (SumInternalDevice)device);
            }
            else if (device.Type == TypePollingDeviceEnum.LogicDO)
            {
                VModelToModelDeviceLogicDO(heading_device, (LogicDODevice)device);
            }
            else if (device.Type == TypePollingDeviceEnum.Iec61850)
            {
                VModelToModelDeviceIec61850(heading_device, (Iec61850Device)device);
            }

            // Parameters are serialized for every type except IEC 101.
            if (device.Type != TypePollingDeviceEnum.Iec101Ied)
            {
                VModelToModelDeviceParameters(heading_device, device);
            }
        }

        #endregion

        #region VModelToModelDeviceParameters

        /// <summary>
        /// Writes a setpoint's main table entry. The conversion entry at the parameter's
        /// `AddressesRtu[0]` gets `lokal_adr` from `DeviceIndex`, plus the device address and the
        /// setpoint value.
        /// </summary>
        public override void VModelToModelDeviceParametersSpParameterMain(Device device, ParameterAddress parameter, ObservableCollection<Tconvert_adress_SP> convert_adress)
        {
            // UInt16.MaxValue means not assigned. Indexes beyond the conversion table are skipped
            // instead of throwing.
            if (parameter.AddressesRtu[0] == UInt16.MaxValue)
            {
                return;
            }

            // For example, `AddressesRtu[0]` of 7 with 5 conversion entries is skipped, because
            // the valid indexes are 0 to 4.
            if (parameter.AddressesRtu[0] >= convert_adress.Count)
            {
                return;
            }

            var convert = convert_adress[parameter.AddressesRtu[0]];
            // The Byte cast keeps only the low byte of `DeviceIndex`.
            convert.lokal_adr = (Byte)device.DeviceIndex;
            convert.adress_TU = parameter.Address;
            convert.ustavka_to_device = ((ParameterAddressSp)parameter).SetPointValue;
        }

        /// <summary>
        /// Same as the main entry, but at `AddressesRtu[1]`. Both conversion entries receive the
        /// same device address and setpoint value.
        /// </summary>
        public override void VModelToModelDeviceParametersSpParameterAddressSecond(Device device, ParameterAddress parameter, ObservableCollection<Tconvert_adress_SP> convert_adress)
        {
            // The reserve address is written only when the parameter has a second RTU table.
            if (parameter.AddressesRtu.Count > 1)
            {
                if (parameter.AddressesRtu[1] == UInt16.MaxValue)
                {
                    return;
                }

                if (parameter.AddressesRtu[1] >= convert_adress.Count)
                {
                    return;
                }

                var convert = convert_adress[parameter.AddressesRtu[1]];
                convert.lokal_adr = (Byte)device.DeviceIndex;
                convert.adress_TU = parameter.Address;
                convert.ustavka_to_device = ((ParameterAddressSp)parameter).SetPointValue;
            }
        }

        #endregion

        #region VModelToModelIec61850ModelCDC

        /// <summary>
        /// Stores, as the node's index, the RTU address of the first half of the bound TU double
        /// parameter.
        /// </summary>
        public virtual void VModelToModelIec61850ModelCDC_Node_GGIO_SPCSO(TIec61850ModelCDC_SPC_Settings nodeM, ViewModel.Iec61850.SPC nodeVM)
        {
            if (nodeVM.ValueRef == null)
            {
                // A node that is not bound is written as index 0xFFFF, which loading (below 2048
                // only) leaves unbound.
                nodeM.ValueIndex = 0xFFFF;
                return;
            }
            var addresses = _viewModel.ChannelsAdressing.ParametersTu.ToList();
            nodeM.ValueIndex = nodeVM.ValueRef.ListTu[0].AddressRtu;
        }
        /// <summary>
        /// Same as the single-point writer, for double-point controls, and read back by
        /// `ModelToVModelIec61850ModelCDC_Node_GGIO_DPCSO`.
        /// </summary>
        public virtual void VModelToModelIec61850ModelCDC_Node_GGIO_DPCSO(TIec61850ModelCDC_DPC_Settings nodeM, ViewModel.Iec61850.DoublePointControl nodeVM)
        {
            if (nodeVM.ValueRef == null)
            {
                nodeM.ValueIndex = 0xFFFF;
                return;
            }
            var addresses = _viewModel.ChannelsAdressing.ParametersTu.ToList();
            nodeM.ValueIndex = nodeVM.ValueRef.ListTu[0].AddressRtu;
        }
        /// <summary>
        /// Uses the same parent-type and name-prefix tests as the loader, so each node is written
        /// by the counterpart of the handler that read it.
        /// </summary>
        public override void VModelToModelIec61850ModelCDC_NodeDOSpecific(TIec61850ModelCDC_NodeDO nodeM, ViewModel.Iec61850.Iec61850DataObject nodeVM)
        {
            if (nodeVM.ParentNode is PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850.SwitchController && nodeVM.Name.StartsWith("Pos"))
            {
                VModelToModelIec61850ModelCDC_Node_CSWI_Pos((TIec61850ModelCDC_DPC_Settings)nodeM, (ViewModel.Iec61850.DoublePointControl)nodeVM);
            }
            if (nodeVM.ParentNode is PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850.GGIO && nodeVM.Name.StartsWith("SPCSO"))
            {
                VModelToModelIec61850ModelCDC_Node_GGIO_SPCSO((TIec61850ModelCDC_SPC_Settings)nodeM, (ViewModel.Iec61850.SPC)nodeVM);
            }
            if (nodeVM.ParentNode is PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850.GGIO && nodeVM.Name.StartsWith("DPCSO"))
            {
                VModelToModelIec61850ModelCDC_Node_GGIO_DPCSO((TIec61850ModelCDC_DPC_Settings)nodeM, (ViewModel.Iec61850.DoublePointControl)nodeVM);
            }
        }
        #endregion

        #region VModelToModelIec61850Client

        public virtual void VModelToModelIec61850Client_Mms(TIec61850Settings_Client clientM, Encs3mEX.ViewModel.Iec61850.ClientClass clientVM)
        {
            // The MMS settings are replaced with a new object each time, so no earlier values
            // carry over.
            clientM.Mms = new TIec61850SettingsMms();

            clientM.Mms.P_Selector = clientVM.Mms.P_Selector;
            clientM.Mms.S_Selector = clientVM.Mms.S_Selector;
            clientM.Mms.T_Selector = clientVM.Mms.T_Selector;
            clientM.Mms.AP_Title = clientVM.Mms.AP_Title;
            clientM.Mms.AE_Qualifer = clientVM.Mms.AE_Qualifer;
        }

        /// <summary>
        /// Copies the nine flag fields into the model object, which the caller creates fresh for
        /// each save.
        /// </summary>
        public virtual void VModelToModelIec61850Client_ReportOptFlds(TIec61850SettingsReport_OptFlds optFldsM, Encs3mEX.ViewModel.Iec61850.OptFlds optFldsVM)
        {
            optFldsM.segmentation = optFldsVM.segmentation;
            optFldsM.conf_revision = optFldsVM.conf_revision;
            optFldsM.entryID = optFldsVM.entryID;
            optFldsM.buffer_overflow = optFldsVM.buffer_overflow;
            optFldsM.data_reference = optFldsVM.data_reference;
            optFldsM.data_set_name = optFldsVM.data_set_name;
            optFldsM.reason_for_inclusion = optFldsVM.reason_for_inclusion;
            optFldsM.report_time_stamp = optFldsVM.report_time_stamp;
            optFldsM.sequence_number = optFldsVM.sequence_number;
        }

        public virtual void VModelToModelIec61850Client_ReportTrgOps(TIec61850SettingsReport_TrgOps trgOpsM, Encs3mEX.ViewModel.Iec61850.TrgOps trgOpsVM)
        {
            trgOpsM.general_interrogation = trgOpsVM.general_interrogation;
            trgOpsM.integrity = trgOpsVM.integrity;
            trgOpsM.data_update = trgOpsVM.data_update;
            trgOpsM.quality_change = trgOpsVM.quality_change;
            trgOpsM.data_change = trgOpsVM.data_change;
        }

        /// <summary>
        /// `RptID` is written back as ReportId; the other fields keep their names.
        /// </summary>
        public virtual void VModelToModelIec61850Client_ReportWriteParameters(TIec61850SettingsReport_WriteParameters parametersM, Encs3mEX.ViewModel.Iec61850.ClientWriteParametersClass parametersVM)
        {
            parametersM.ReportId = parametersVM.RptID;
            parametersM.DatSet = parametersVM.DatSet;
            parametersM.OptFlds = parametersVM.OptFlds;
            parametersM.BufTm = parametersVM.BufTm;
            parametersM.TrgOps = parametersVM.TrgOps;
            parametersM.IntgPd = parametersVM.IntgPd;
        }

        /// <summary>
        /// Unlike the loader, this writes every nesting index the view holds, not only as many as
        /// the level. The stored lists can therefore be longer than their levels, and the loader
        /// reads only the first level-many entries.
        /// </summary>
        public virtual void VModelToModelIec61850Client_ReportMappingParameter(TIec61850SettingsClient_ReportMappingParameter parameterM, Iec61850ParameterAddress parameterVM)
        {
            parameterM.Index = parameterVM.ReportIndex;
            parameterM.ValueType = parameterVM.ValueType;
            parameterM.ValuePath = parameterVM.ValuePath;
            parameterM.ValueNestingLevel = parameterVM.ValueNestingLevel;
            parameterM.QualityPath = parameterVM.QualityPath;
            parameterM.QualityNestingLevel = parameterVM.QualityNestingLevel;
            parameterM.TimePath = parameterVM.TimePath;
            parameterM.TimeNestingLevel = parameterVM.TimeNestingLevel;

            parameterM.ValueNestingIndexes = new List<byte>();
            for (int i = 0; i < parameterVM.ValueNestingIndexes.Count; i++)
            {
                parameterM.ValueNestingIndexes.Add(parameterVM.ValueNestingIndexes[i].Value);
            }

            parameterM.QualityNestingIndexes = new List<byte>();
            for (int i = 0; i < parameterVM.QualityNestingIndexes.Count; i++)
            {
                parameterM.QualityNestingIndexes.Add(parameterVM.QualityNestingIndexes[i].Value);
            }

            parameterM.TimeNestingIndexes = new List<byte>();
            for (int i = 0; i < parameterVM.TimeNestingIndexes.Count; i++)
            {
                parameterM.TimeNestingIndexes.Add(parameterVM.TimeNestingIndexes[i].Value);
            }
        }

        /// <summary>
        /// Writes one mapping entry for every IEC 61850 TS parameter and every IEC 61850 TI
        /// parameter of the device, in parameter order. The loader pairs them back by that same
        /// order.
        /// </summary>
        public virtual void VModelToModelIec61850Client_ReportMapping(TIec61850Settings_Client clientM, Iec61850Device device)
        {
            clientM.Report.Mapping = new TIec61850SettingsClient_ReportMapping();
            clientM.Report.Mapping.ParametersDI = new List<TIec61850SettingsClient_ReportMappingParameter>();
            var addr_DIs = device.Parameters.Where(p => p is Iec61850ParameterAddress).Where(p => p.ParameterType == ParameterTypeEnum.Ts).ToList();
            foreach (var addr_DI in addr_DIs)
            {
                var parameterM = new TIec61850SettingsClient_ReportMappingParameter();
                var parameterVM = (Iec61850ParameterAddress)addr_DI;

                VModelToModelIec61850Client_ReportMappingParameter(parameterM, parameterVM);

                clientM.Report.Mapping.ParametersDI.Add(parameterM);
            }

            clientM.Report.Mapping.ParametersAI = new List<TIec61850SettingsClient_ReportMappingParameter>();
            var addr_AIs = device.Parameters.Where(p => p is Iec61850ParameterAddress).Where(p => p.ParameterType == ParameterTypeEnum.Ti).ToList();
            foreach (var addr_AI in addr_AIs)
            {
                var parameterM = new TIec61850SettingsClient_ReportMappingParameter();
                var parameterVM = (Iec61850ParameterAddress)addr_AI;

                VModelToModelIec61850Client_ReportMappingParameter(parameterM, parameterVM);

                clientM.Report.Mapping.ParametersAI.Add(parameterM);
            }
        }

        /// <summary>
        /// Each sub-object is created fresh before it is filled, so the report model never shares
        /// objects with an earlier save.
        /// </summary>
        public virtual void VModelToModelIec61850Client_Report(TIec61850SettingsClient_Report reportM, Encs3mEX.ViewModel.Iec61850.ClientReportClass reportVM)
        {
            reportM.LogicalDeviceName = reportVM.Ld;
            reportM.Name = reportVM.Name;
            reportM.ReportId = reportVM.RptID;
            reportM.DataSet = reportVM.DataSet;

            reportM.OptFlds = new TIec61850SettingsReport_OptFlds();
            VModelToModelIec61850Client_ReportOptFlds(reportM.OptFlds, reportVM.OptFlds);

            reportM.TrgOps = new TIec61850SettingsReport_TrgOps();
            VModelToModelIec61850Client_ReportTrgOps(reportM.TrgOps, reportVM.TrgOps);

            reportM.Parameters = new TIec61850SettingsReport_WriteParameters();
            VModelToModelIec61850Client_ReportWriteParameters(reportM.Parameters, reportVM.WriteParameters);

            reportM.ConfRev = reportVM.ConfRev;
            reportM.BufTm = reportVM.BufTm;
            reportM.IntgPd = reportVM.IntgPd;
        }

        public virtual void VModelToModelIec61850Client_Reports(TIec61850Settings_Client clientM, Iec61850Device device)
        {
            clientM.Report = new TIec61850SettingsClient_Report();
            // `IsEnabled` depends only on whether the view holds at least one report.
            clientM.Report.IsEnabled = device.Client.Reports.Count > 0;
            if (clientM.Report.IsEnabled)
            {
                // Only the first report is saved, because the settings hold a single report.
                VModelToModelIec61850Client_Report(clientM.Report, device.Client.Reports.First());
            }
            else
            {
                // A disabled report is still written in full, using the defaults of a new view
                // object. The mapping is always written.
                VModelToModelIec61850Client_Report(clientM.Report, new ViewModel.Iec61850.ClientReportClass(_viewModel));
            }
            VModelToModelIec61850Client_ReportMapping(clientM, device);
        }

        public virtual void VModelToModelIec61850Client_Control(TIec61850Settings_ClientControl controlM, Iec61850ParameterAddressTuDouble controlVM)
        {
            // A null selection is written as model index 0.
            controlM.CtlModel = (Byte)(controlVM.CtlModel?.Index ?? 0);
            controlM.Ld = controlVM.Ld;
            controlM.Name = controlVM.Object;
            controlM.orCat = controlVM.OrCat;
            controlM.orIdent = controlVM.OrIdent;
            controlM.ctlNum = controlVM.CtlNum;
            controlM.Check = new TIec61850Settings_ControlCheck();
            controlM.Check.synchrocheck = controlVM.Synchrocheck;
            controlM.Check.interlock_check = controlVM.Interlockcheck;
            controlM.Test = controlVM.Test;
        }

        /// <summary>
        /// Writes one control per double-control parameter, in parameter order. The list is
        /// replaced, and the loader reads the controls back by position.
        /// </summary>
        public virtual void VModelToModelIec61850Client_Controls(TIec61850Settings_Client clientM, Iec61850Device device)
        {
            clientM.Controls = new List<TIec61850Settings_ClientControl>();
            var parametersVM = device.Parameters.Where(p => p is Iec61850ParameterAddressTuDouble).Select(p => (Iec61850ParameterAddressTuDouble)p).ToList();

            foreach (var controlVM in parametersVM)
            {
                var controlM = new TIec61850Settings_ClientControl();
                VModelToModelIec61850Client_Control(controlM, controlVM);
                clientM.Controls.Add(controlM);
            }
        }

        /// <summary>
        /// Writes MMS, then reports with the mapping, then controls into `clientM`. `device.Client`
        /// and its `Reports` collection must exist, because the report step reads `Reports.Count`.
        /// </summary>
        public virtual void VModelToModelIec61850Client(TIec61850Settings_Client clientM, Iec61850Device device)
        {
            VModelToModelIec61850Client_Mms(clientM, device.Client);
            VModelToModelIec61850Client_Reports(clientM, device);
            VModelToModelIec61850Client_Controls(clientM, device);
        }

        #endregion

        #endregion

        #endregion
    }
}
