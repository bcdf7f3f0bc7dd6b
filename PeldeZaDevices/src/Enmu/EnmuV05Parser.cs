/*
 * Converts Enmu device configuration in both directions between the stored model (_model and its
 * Theading_device records) and the editable view model (_viewModel devices and parameters),
 * extending the EnmuV04Parser steps. Loading copies each heading record into its Device and
 * rebuilds channel addressing. It then resolves LogicDO links, which find TS, TI, TU and SP
 * parameters by their RTU addresses in that addressing. Saving rebuilds each heading record from a
 * Device and writes LogicDO tables of at most 64 entries. Both directions use ushort.MaxValue to
 * mark an unlinked address, so a null link saved out loads back as null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PeldeZa.Devices.Enmu.Model;
using PeldeZa.Devices.Enmu.ViewModel;
using PeldeZa.Extensions;

namespace PeldeZa.Devices.Enmu
{
    /// <summary>
    /// Overrides the V04 steps that differ and adds Ethernet IP and LogicDO handling; every new
    /// step is virtual so a later parser version can replace one step alone.
    /// </summary>
    public class EnmuV05Parser : EnmuV04Parser
    {

        /// <summary>
        /// Copies the IP only when the record has an Ethernet block with an IP and a non-null
        /// string; otherwise the device keeps whatever IP it already had.
        /// </summary>
        public virtual void ModelToVModelDeviceEthernet(Device device, Theading_device heading_device)
        {
            if (heading_device.EthernetDevice?.IP?.IPstring != null)
            {
                device.IP.IPstring = heading_device.EthernetDevice.IP.IPstring;
            }
        }

        /// <summary>
        /// A missing sub-structure counts as zero, so a LogicDO record with no TI-from-TU block
        /// gives NumTiTs = 0 rather than throwing.
        /// </summary>
        public virtual void ModelToVModelDeviceLogicDONumParametersTuTs(LogicDODevice device, Theading_device heading_device)
        {
            device.NumTiTs = (ushort)(heading_device.LogicDODeviceIntrnlTiFromTU != null ? heading_device.LogicDODeviceIntrnlTiFromTU.num_TI_TC : 0);
            device.NumTuTs = (ushort)(heading_device.LogicDODeviceIntrnlTsFromTU != null ? heading_device.LogicDODeviceIntrnlTsFromTU.num_TU_TC : 0);
            device.NumLogicTuTs = (ushort)(heading_device.LogicDODeviceIntrnlStarterTU != null ? heading_device.LogicDODeviceIntrnlStarterTU.num_summ_TC : 0);
        }

        /// <summary>
        /// Only the listed polling types get the TS, polled-TS, TI and TU counts, and LogicDO gets
        /// its own three counts; every other type leaves its counts untouched by this step.
        /// </summary>
        public override void ModelToVModelDeviceNumParameters(Device device, Theading_device heading_device)
        {
            if (device.Type == TypePollingDeviceEnum.Iec104 ||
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
            else if (device.Type == TypePollingDeviceEnum.LogicDO)
            {
                ModelToVModelDeviceLogicDONumParametersTuTs((LogicDODevice)device, heading_device);
            }
        }

        /// <summary>
        /// Fills the device's LogicTuTs parameters, in list order, from the starter-TU entries of
        /// the record. Each stored address is turned back into a reference to a live view-model
        /// parameter, so this must run after channel addressing has been rebuilt.
        /// </summary>
        public virtual void ModelToVModelDeviceLogicDOLogicTuTsSetting(LogicDODevice device, Theading_device heading_device)
        {
            // Pairing is by position: entry i of starterTU goes to the i-th LogicTuTs parameter,
            // so the device must already hold at least num_summ_TC of them.
            var VMparams = device.Parameters.Where(p => p is LogicDODeviceParameterAddressLogicTuTs).Select(p => (LogicDODeviceParameterAddressLogicTuTs)p).ToList();

            // With no starter block the null-conditional makes the comparison false and the loop
            // runs zero times.
            for (int index = 0; index < heading_device.LogicDODeviceIntrnlStarterTU?.num_summ_TC; index++)
            {
                var paramM = heading_device.LogicDODeviceIntrnlStarterTU.starterTU[index];
                var parameterVM = VMparams[index];

                // ushort.MaxValue means no TS is linked; both the signal and its owning device are
                // cleared.
                if (paramM.out_adr_TCdevice == ushort.MaxValue)
                {
                    parameterVM.TsDeviceDevice = null;
                    parameterVM.TsDevice = null;
                }
                else
                {
                    // TS links are matched on the main RTU table (slot 0) only; if no TS has that
                    // address, the link and its device both end up null.
                    parameterVM.TsDevice = _viewModel.ChannelsAdressing.ParametersAdressing
                        .Where(p => p.ParameterType == ParameterTypeEnum.Ts)
                        .Where(p => p.AddressesRtu[0] == paramM.out_adr_TCdevice).FirstOrDefault();
                    parameterVM.TsDeviceDevice = parameterVM.TsDevice?.ParentDevice;
                }
                parameterVM.InvertTsDevice = Convert.ToBoolean(paramM.invert_TCdevice);

                if (paramM.out_adr_TCmust_be == ushort.MaxValue)
                {
                    parameterVM.TsMustBeDevice = null;
                    parameterVM.TsMustBe = null;
                }
                else
                {
                    parameterVM.TsMustBe = _viewModel.ChannelsAdressing.ParametersAdressing
                        .Where(p => p.ParameterType == ParameterTypeEnum.Ts)
                        .Where(p => p.AddressesRtu[0] == paramM.out_adr_TCmust_be).FirstOrDefault();
                    parameterVM.TsMustBeDevice = parameterVM.TsMustBe?.ParentDevice;
                }
                parameterVM.InvertTsMustBe = Convert.ToBoolean(paramM.invert_TCmust_be);

                // The stored flag means ignore, so it is negated. For example, ignore_TUon = 1
                // gives UseTuOn = false.
                parameterVM.UseTuOn = !Convert.ToBoolean(paramM.ignore_TUon);

                parameterVM.TuOnOutTypeIndex = (byte)paramM.use_ustavka_when_TUon;
                // The ON table index is taken as stored, unlike the OFF table index below, which
                // is inverted.
                parameterVM.TuOnTableIndex = (byte)paramM.use_table_TUon_TABLEoff;
                parameterVM.TuOnAddressRtuTableIndex = (byte)paramM.use_reserv_table_TUon;
                if (paramM.adr_TU_on == ushort.MaxValue)
                {
                    parameterVM.TuOnDevice = null;
                    parameterVM.TuOn = null;
                }
                else 
                {
                    // Out type 0 links to one command of a double TU parameter; any other value
                    // links to an SP (setpoint) parameter from channel addressing.
                    if (parameterVM.TuOnOutTypeIndex == 0)
                    {
                        // All TU parameters of every device are gathered. The cast assumes each
                        // parameter of type Tu is a ParameterAddressTuDouble.
                        List<ParameterAddressTuDouble> listTuParameters = new List<ParameterAddressTuDouble>();
                        foreach (var d in _viewModel.Devices.ListDevices)
                        {
                            listTuParameters.AddRange(d.Parameters
                                .Where(p => p.ParameterType == ParameterTypeEnum.Tu)
                                .Select(p => (ParameterAddressTuDouble)p));
                        }

                        // Matches on the chosen ListTu entry at the chosen RTU table slot. For
                        // example, table 1 and slot 0 compare ListTu[1].AddressesRtu[0] with
                        // adr_TU_on, and the first match is kept.
                        parameterVM.TuOn = listTuParameters
                            .Where(t => t.ListTu[parameterVM.TuOnTableIndex].AddressesRtu[parameterVM.TuOnAddressRtuTableIndex] == paramM.adr_TU_on)
                            .Select(t => t.ListTu[parameterVM.TuOnTableIndex])                            
                            .ToList().FirstOrDefault();

                        parameterVM.TuOnDevice = parameterVM.TuOn?.ParentDevice;
                    }
                    else 
                    {
                        // SP links are matched on the RTU slot given by use_reserv_table_TUon
                        // instead of always slot 0.
                        parameterVM.TuOn = _viewModel.ChannelsAdressing.ParametersAdressing
                            .Where(p => p.ParameterType == ParameterTypeEnum.Sp)
                            .Where(p => p.AddressesRtu[parameterVM.TuOnAddressRtuTableIndex] == paramM.adr_TU_on).FirstOrDefault();
                        parameterVM.TuOnDevice = parameterVM.TuOn?.ParentDevice;
                    }

                }

                parameterVM.InvertTuOn = Convert.ToBoolean(paramM.invert_TUon);

                // Same negation as the ON side: ignore_TUoff = 0 gives UseTuOff = true.
                parameterVM.UseTuOff = !Convert.ToBoolean(paramM.ignore_TUoff);

                parameterVM.TuOffOutTypeIndex = (byte)paramM.use_ustavka_when_TUoff;
                // The OFF table flag is inverted. Any stored value above 0 selects ListTu[0] and 0
                // selects ListTu[1]. The save step applies the reverse mapping, so index 0 is
                // written back as 1 and index 1 as 0.
                parameterVM.TuOffTableIndex = (byte)(paramM.use_table_TUoff_TABLEon > 0 ? 0 : 1);
                parameterVM.TuOffAddressRtuTableIndex = (byte)paramM.use_reserv_table_TUoff;
                // The OFF side follows the same rules as the ON side: MaxValue clears the link,
                // out type 0 searches double TU commands, and anything else searches SP
                // parameters.
                if (paramM.adr_TU_off == ushort.MaxValue)
                {
                    parameterVM.TuOffDevice = null;
                    parameterVM.TuOff = null;
                }
                else if (parameterVM.TuOffOutTypeIndex == 0)
                {
                    List<ParameterAddressTuDouble> listTuParameters = new List<ParameterAddressTuDouble>();


                    foreach (var d in _viewModel.Devices.ListDevices)
                    {
                        listTuParameters.AddRange(d.Parameters
                            .Where(p => p.ParameterType == ParameterTypeEnum.Tu)
                            .Select(p => (ParameterAddressTuDouble)p));
                    }

                    // Matches the chosen OFF table and RTU slot against adr_TU_off and keeps the
                    // first TU command found, or null.
                    parameterVM.TuOff = listTuParameters
                            .Where(t => t.ListTu[parameterVM.TuOffTableIndex].AddressesRtu[parameterVM.TuOffAddressRtuTableIndex] == paramM.adr_TU_off)
                            .Select(t => t.ListTu[parameterVM.TuOffTableIndex])
                            .ToList().FirstOrDefault();

                    parameterVM.TuOffDevice = parameterVM.TuOff?.ParentDevice;
                }
                else
                {
                    parameterVM.TuOff = _viewModel.ChannelsAdressing.ParametersAdressing
                            .Where(p => p.ParameterType == ParameterTypeEnum.Sp)
                            .Where(p => p.AddressesRtu[parameterVM.TuOffAddressRtuTableIndex] == paramM.adr_TU_off).FirstOrDefault();
                    parameterVM.TuOffDevice = parameterVM.TuOff?.ParentDevice;
                }

                parameterVM.InvertTuOff = Convert.ToBoolean(paramM.invert_TUoff);
            }
        }

        /// <summary>
        /// Fills the device's TiTs parameters, by position, from the SPConfig entries of the
        /// TI-from-TU block. The TI link is resolved on RTU slot 0 and the threshold settings are
        /// copied as stored.
        /// </summary>
        public virtual void ModelToVModelDeviceLogicDOTiTsSetting(LogicDODevice device, Theading_device heading_device)
        {
            var VMparams = device.Parameters.Where(p => p is LogicDODeviceParameterAddressTiTs).Select(p => (LogicDODeviceParameterAddressTiTs)p).ToList();

            // Loops zero times when the block is missing. Otherwise the device must hold at least
            // num_TI_TC TiTs parameters, because they are indexed directly.
            for (int index = 0; index < heading_device.LogicDODeviceIntrnlTiFromTU?.num_TI_TC; index++)
            {
                var paramM = heading_device.LogicDODeviceIntrnlTiFromTU.SPConfig[index];
                var parameterVM = VMparams[index];


                if (paramM.out_adr == ushort.MaxValue)
                {
                    parameterVM.TiDevice = null;
                    parameterVM.Ti = null;
                }
                else
                {
                    // The first TI whose main RTU address equals out_adr becomes the link; if none
                    // has it, Ti and TiDevice are null.
                    parameterVM.Ti = _viewModel.ChannelsAdressing.ParametersAdressing
                                                .Where(p => p.ParameterType == ParameterTypeEnum.Ti)
                                                .Where(p => p.AddressesRtu[0] == paramM.out_adr).FirstOrDefault();
                    parameterVM.TiDevice = parameterVM.Ti?.ParentDevice;
                }
                
                // Any non-zero module byte becomes true.
                parameterVM.Module = Convert.ToBoolean(paramM.module);
                parameterVM.ValueTypeIndex = paramM.float_group;
                parameterVM.SignIndex = paramM.sign;
                parameterVM.ModeIndex = paramM.mode;
                parameterVM.ThersholdHi = paramM.thershold_hi;
                parameterVM.Thershold = paramM.thershold;
                parameterVM.Histeresis = paramM.histeresis;
            }
        }

        /// <summary>
        /// Copies each stored time_of_set_ts value into the TuTs parameter at the same position.
        /// The loop count comes from num_TU_TC, not from the list length.
        /// </summary>
        public virtual void ModelToVModelDeviceLogicDOTuTsSetting(LogicDODevice device, Theading_device heading_device)
        {
            var VMparams = device.Parameters.Where(p => p is LogicDODeviceParameterAddressTuTs).Select(p => (LogicDODeviceParameterAddressTuTs)p).ToList();

            for (int index = 0; index < heading_device.LogicDODeviceIntrnlTsFromTU?.num_TU_TC; index++)
            {
                var paramM = heading_device.LogicDODeviceIntrnlTsFromTU.time_of_set_ts[index];
                var parameterVM = VMparams[index];
                
                parameterVM.timeOfSet = paramM;
            }
        }

        /// <summary>
        /// Each step reads a separate sub-structure of the record, so the order here does not
        /// affect the result.
        /// </summary>
        public virtual void ModelToVModelDeviceLogicDO(LogicDODevice device, Theading_device heading_device)
        {
            ModelToVModelDeviceLogicDOLogicTuTsSetting(device, heading_device);
            ModelToVModelDeviceLogicDOTiTsSetting(device, heading_device);
            ModelToVModelDeviceLogicDOTuTsSetting(device, heading_device);
        }

        /// <summary>
        /// Pairs LogicDO records with LogicDO view devices by order of appearance: the n-th
        /// matching record goes to the n-th LogicDO device. Records beyond the number of devices
        /// are skipped, and devices beyond the number of records are left unchanged.
        /// </summary>
        public virtual void ModelToVModelDevicesLogicDO()
        {
            // Records are selected by the numeric type_device and name_device codes, not by the
            // view-model type.
            List<Theading_device> headingDevicesLogicDO = _model.heading_devices.Where(d => d.type_device == 28).Where(d => d.name_device == 0).ToList();
            List<Device> devicesLogicDO = _viewModel.Devices.ListDevices.Where(d => d.Type == TypePollingDeviceEnum.LogicDO).ToList();
            for (int indexDevice = 0; indexDevice < headingDevicesLogicDO.Count; indexDevice++)
            {
                if (indexDevice < devicesLogicDO.Count)
                {
                    ModelToVModelDeviceLogicDO((LogicDODevice)devicesLogicDO[indexDevice], headingDevicesLogicDO[indexDevice]);
                }
                
            }
        }

        /// <summary>
        /// Applies the type-specific load step after the common fields. Ethernet devices have their
        /// IP copied before the type dispatch.
        /// </summary>
        public virtual void ModelToVModelDeviceSpecific(Device device, Theading_device heading_device)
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
            else if (device.Type == TypePollingDeviceEnum.Iec104)
            {
                ModelToVModelDeviceIec101((Iec101Device)device, heading_device);
            }
            else if (device.Type == TypePollingDeviceEnum.Goose)
            {
                ModelToVModelDeviceGooseSubscriberExternalParameters((GooseDevice)device, heading_device);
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
        /// Copies the common fields in a fixed order and then the type-specific ones.
        /// UpdateParameters runs last, after the counts, start addresses and specific settings are
        /// all in place.
        /// </summary>
        public override void ModelToVModelDeviceMain(Device device, Theading_device heading_device)
        {
            if (device.IsEthernetPort)
            {
                ModelToVModelDeviceEthernet(device, heading_device);
            }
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
            ModelToVModelDeviceIP(device, heading_device);
            ModelToVModelDevicePassword(device, heading_device);
            ModelToVModelDeviceSpecific(device, heading_device);
            device.UpdateParameters();
        }

        /// <summary>
        /// Rebuilds the channel addressing from the loaded parameters and then resolves the links
        /// that depend on it. The index counters are shared through ref, so the reserve and
        /// polled-TS passes continue from the device index that the main pass reached.
        /// </summary>
        public override void ModelToVModelDeviceParameters()
        {
            int IndexDevice = 0; //индекс устройства для параметра
            int IndexTs = 0; //индекс сигнала ТС для параметра
            int IndexTi = 0; //индекс сигнала ТИ для параметра
            int IndexTu = 0; //индекс сигнала ТУ для параметра
            int IndexTuTs = 0;//индекс сигнала ТУ/ТС для параметра
            // With reCreate set, a fresh ChannelsAdressing replaces the old one; otherwise only
            // its parameter list is emptied and the same object is reused.
            if (reCreate)
            {
                _viewModel.ChannelsAdressing = new ChannelsAdressing(_viewModel);
            }
            else
            {
                _viewModel.ChannelsAdressing.ParametersAdressing.Clear();
            }
            _viewModel.ChannelsAdressing.ListChannelName.Clear();
            // The channel names are refilled from the current channel settings, so the addressing
            // lists only channels that exist now.
            _viewModel.ChannelsSetting.Channels.Select(c => c.Name).ForEach(n => _viewModel.ChannelsAdressing.ListChannelName.Add(n));          

            // Address checking stays off while parameters are added one by one, and a single full
            // check runs once the set is complete.
            _viewModel.ChannelsAdressing.NotCheckAddresses = true;
            ModelToVModelDeviceParametersMain(ref IndexTs, ref IndexTi, ref IndexTuTs, ref IndexTu, ref IndexDevice);
            ModelToVModelDeviceParametersReserve(ref IndexDevice);
            ModelToVModelDeviceParametersTsOprosa(ref IndexDevice);

            _viewModel.ChannelsAdressing.UpdateParameters();

            _viewModel.ChannelsAdressing.NotCheckAddresses = false;
            _viewModel.ChannelsAdressing.CheckAllAddressing();
            // These passes run after addressing is complete because the LogicDO pass looks up
            // parameters by RTU address in ParametersAdressing.
            ModelToVModelDevicesSumInternal();
            ModelToVModelDevicesInternalDI();
            ModelToVModelDevicesLogicDO();
        }

        /// <summary>
        /// Loads one RTU table slot of an SP parameter. The slot stores the row index in the
        /// conversion table, or MaxValue when there is no row.
        /// </summary>
        public override void ModelToVModelDeviceParameterSpAddress(ParameterAddress parameter, ushort tu_index, Tconvert_adress_SP tu, byte table_index)
        {
            // A missing row marks the slot unused, and only the main table (0) resets the device
            // address, so an empty reserve slot leaves Address unchanged.
            if (tu == null)
            {
                parameter.AddressesRtu[table_index] = ushort.MaxValue;
                if (table_index == 0)
                {
                    parameter.Address = 0;
                }
            }
            else
            {
                // Address and setpoint are overwritten on every non-null slot, so when both tables
                // have rows the slot loaded later decides the values.
                var spParam = (ParameterAddressSp)parameter;
                spParam.AddressesRtu[table_index] = tu_index;

                    spParam.Address = tu.adress_TU;
                    spParam.SetPointValue = tu.ustavka_to_device;
            }
        }

        
        /// <summary>
        /// The IP object is always replaced, never edited, and the Ethernet block is created when
        /// the record has none.
        /// </summary>
        public override void VModelToModelDeviceIP(Theading_device heading_device, Device device)
        {
            heading_device.EthernetDevice ??= new TEthernetDevice();
            heading_device.EthernetDevice.IP = new IpAddress2();
            heading_device.EthernetDevice.IP.IPstring = device.IP.IPstring;
        }

        /// <summary>
        /// Internal and logic device types have no physical interface and are stored with the fixed
        /// port value 6.
        /// </summary>
        public override void VModelToModelDevicePort(Theading_device heading_device, Device device)
        {
            if (device.Type == TypePollingDeviceEnum.SumInternal ||
                device.Type == TypePollingDeviceEnum.InternalDevice ||
                device.Type == TypePollingDeviceEnum.InternalDIDevice ||
                device.Type == TypePollingDeviceEnum.LogicDO)
            {
                heading_device.port.Port = 6;
            }
            else
            {                
                // The stored byte is the Index of the matching entry in the device's interface
                // port list. For example, if the list is [A, B, C] and the device uses B, entry
                // 1's Index is stored; a port not in the list stores 0.
                var listPorts = EnmuFeatures.GetListDeviceInterfacePort(_viewModel, device);
                int indexDescriptor = listPorts.IndexOf(device.Port);
                heading_device.port.Port = (byte)(indexDescriptor >= 0 ? listPorts[indexDescriptor].Index : 0);
            }            
        }

        /// <summary>
        /// Rebuilds the TI-from-TU table from scratch on each save, with one TSPConfig per TiTs
        /// parameter in device order.
        /// </summary>
        public virtual void VModelToModelDeviceLogicDOTiTsSetting(LogicDODevice device, Theading_device heading_device)
        {
            heading_device.LogicDODeviceIntrnlTiFromTU ??= new Tintrnl_TI_fromTU();
            var paramsVM = device.Parameters.Where(p => p is LogicDODeviceParameterAddressTiTs).Select(p => (LogicDODeviceParameterAddressTiTs)p).ToList();
            // The count is stored before the loop, and the loop writes at most 64 entries.
            heading_device.LogicDODeviceIntrnlTiFromTU.num_TI_TC = (byte)paramsVM.Count;
            heading_device.LogicDODeviceIntrnlTiFromTU.SPConfig = new List<TSPConfig>();
            for (int i = 0; i < paramsVM.Count; i++)
            {
                if (i >= 64)
                {
                    break;
                }

                var paramM = new TSPConfig();
                var paramVM = paramsVM[i];
                
                // An unlinked TI is saved as MaxValue, which loads back as null; a linked one
                // saves its main RTU address.
                paramM.out_adr = paramVM.Ti == null ? ushort.MaxValue : paramVM.Ti.AddressesRtu[0];
                paramM.module = Convert.ToByte(paramVM.Module);
                paramM.float_group = (byte)paramVM.ValueTypeIndex;
                paramM.sign = (byte)paramVM.SignIndex;
                paramM.mode = paramVM.ModeIndex;
                paramM.thershold_hi = paramVM.ThersholdHi;
                paramM.thershold = paramVM.Thershold;
                paramM.histeresis = paramVM.Histeresis;
                heading_device.LogicDODeviceIntrnlTiFromTU.SPConfig.Add(paramM);
            }
            // The same count is also written into the first password byte of the record.
            heading_device.password[0] = (byte)paramsVM.Count;
        }

        /// <summary>
        /// Rebuilds the starter-TU table, one TstarterTU per LogicTuTs parameter and at most 64.
        /// Every field mirrors the load step, so saving and reloading gives back the same links.
        /// </summary>
        public virtual void VModelToModelDeviceLogicDOLogicTuTsSetting(LogicDODevice device, Theading_device heading_device)
        {
            heading_device.LogicDODeviceIntrnlStarterTU ??= new Tintrnl_starterTU();

            var paramsVM = device.Parameters.Where(p => p is LogicDODeviceParameterAddressLogicTuTs).Select(p => (LogicDODeviceParameterAddressLogicTuTs)p).ToList();

            heading_device.LogicDODeviceIntrnlStarterTU.num_summ_TC = (byte)paramsVM.Count;
            heading_device.LogicDODeviceIntrnlStarterTU.starterTU = new List<TstarterTU>();

            for (int i = 0; i < paramsVM.Count; i++)
            {
                if (i >= 64)
                {
                    break;
                }

                var paramM = new TstarterTU();
                var paramVM = paramsVM[i];

                // TS links store their slot-0 RTU address, the same slot the load step searches.
                paramM.out_adr_TCdevice = paramVM.TsDevice == null ? ushort.MaxValue : paramVM.TsDevice.AddressesRtu[0];
                paramM.invert_TCdevice = Convert.ToByte(paramVM.InvertTsDevice);
                paramM.out_adr_TCmust_be = paramVM.TsMustBe == null ? ushort.MaxValue : paramVM.TsMustBe.AddressesRtu[0];
                paramM.invert_TCmust_be = Convert.ToByte(paramVM.InvertTsMustBe);
                // The TU link stores the address from the RTU slot recorded in
                // use_reserv_table_TUon, so the load step searches the same slot.
                paramM.adr_TU_on = paramVM.TuOn == null ? ushort.MaxValue : paramVM.TuOn.AddressesRtu[paramVM.TuOnAddressRtuTableIndex];
                // The stored flag is the inverse of the view option, so UseTuOn = true is saved as
                // 0.
                paramM.ignore_TUon = Convert.ToByte(!paramVM.UseTuOn);
                paramM.use_reserv_table_TUon = paramVM.TuOnAddressRtuTableIndex;
                paramM.use_table_TUon_TABLEoff = paramVM.TuOnTableIndex;
                paramM.invert_TUon = Convert.ToByte(paramVM.InvertTuOn);
                paramM.use_ustavka_when_TUon = Convert.ToByte(paramVM.TuOnOutTypeIndex);
                paramM.adr_TU_off = paramVM.TuOff == null ? ushort.MaxValue : paramVM.TuOff.AddressesRtu[paramVM.TuOffAddressRtuTableIndex];
                paramM.ignore_TUoff = Convert.ToByte(!paramVM.UseTuOff);
                paramM.use_reserv_table_TUoff = paramVM.TuOffAddressRtuTableIndex;
                // Inverse of the load mapping: table index 0 is saved as 1 and any other index as
                // 0.
                paramM.use_table_TUoff_TABLEon = (ushort)(paramVM.TuOffTableIndex > 0 ? 0 : 1);
                paramM.invert_TUoff = Convert.ToByte(paramVM.InvertTuOff);
                paramM.use_ustavka_when_TUoff = Convert.ToByte(paramVM.TuOffOutTypeIndex);

                heading_device.LogicDODeviceIntrnlStarterTU.starterTU.Add(paramM);
            }
        }

        /// <summary>
        /// Rebuilds the TS-from-TU timing list from the TuTs parameters in order, at most 64
        /// values.
        /// </summary>
        public virtual void VModelToModelDeviceLogicDOTuTsSetting(LogicDODevice device, Theading_device heading_device)
        {
            heading_device.LogicDODeviceIntrnlTsFromTU ??= new Tintrnl_TC_fromTU();

            var paramsVM = device.Parameters.Where(p => p is LogicDODeviceParameterAddressTuTs).Select(p => (LogicDODeviceParameterAddressTuTs)p).ToList();

            heading_device.LogicDODeviceIntrnlTsFromTU.num_TU_TC = (byte)paramsVM.Count;
            heading_device.LogicDODeviceIntrnlTsFromTU.time_of_set_ts = new List<ushort>();

            for (int i = 0; i < paramsVM.Count; i++)
            {
                if (i >= 64)
                {
                    break;
                }

                var paramVM = paramsVM[i];

                heading_device.LogicDODeviceIntrnlTsFromTU.time_of_set_ts.Add(paramVM.timeOfSet);
            }
        }

        /// <summary>
        /// Each save step creates its sub-structure if missing and replaces its list, so calling
        /// this again overwrites rather than appends.
        /// </summary>
        public virtual void VModelToModelDeviceLogicDO(Theading_device heading_device, LogicDODevice device)
        {
            VModelToModelDeviceLogicDOTiTsSetting(device, heading_device);
            VModelToModelDeviceLogicDOTuTsSetting(device, heading_device);
            VModelToModelDeviceLogicDOLogicTuTsSetting(device, heading_device);
        }

        /// <summary>
        /// Same as VModelToModelDeviceIP: the IP object is always replaced by a new one that takes
        /// the device's IP string.
        /// </summary>
        public virtual void VModelToModelDeviceEthernet(Theading_device heading_device, Device device)
        {
            heading_device.EthernetDevice ??= new TEthernetDevice();
            heading_device.EthernetDevice.IP = new IpAddress2();
            heading_device.EthernetDevice.IP.IPstring = device.IP.IPstring;
        }

        /// <summary>
        /// Saves the type-specific blocks and then the parameter tables. Iec104 devices are the
        /// only ones whose parameters are not saved here.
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
            else if (device.Type == TypePollingDeviceEnum.Iec104)
            {
                VModelToModelDevice_Iec101(heading_device, (Iec101Device)device);
            }
            else if (device.Type == TypePollingDeviceEnum.LogicDO)
            {
                VModelToModelDeviceLogicDO(heading_device, (LogicDODevice)device);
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
            else if (device.Type == TypePollingDeviceEnum.InternalDIDevice)
            {
                VModelToModelDeviceInternalDI(heading_device, (InternalDIDevice)device);
            }

            if (device.Type != TypePollingDeviceEnum.Iec104)
            {
                VModelToModelDeviceParameters(heading_device, device);
            }

        }

        /// <summary>
        /// A new TDevice port block is created first because the later steps, starting with the
        /// port step, write into heading_device.port.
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

            // vm_device refers to the same object as device; both are passed to steps that take
            // two arguments.
            var vm_device = device;
            VModelToModelDeviceReserve(heading_device, device, vm_device);
            VModelToModelDeviceStartAdrParameters(heading_device, device, vm_device);
            VModelToModelDeviceNumParameters(heading_device, device, vm_device);
            VModelToModelDeviceIP(heading_device, device);
            VModelToModelDevicePassword(heading_device, device);
            VModelToModelDeviceEthernet(heading_device, device);

            VModelToModelDeviceSpecific(heading_device, device);
        }

        /// <summary>
        /// Writes an SP parameter's main-table link back into its conversion row. Nothing is
        /// written when the slot is unused (MaxValue) or points past the end of the table.
        /// </summary>
        public override void VModelToModelDeviceParametersSpParameterMain(Device device, ParameterAddress parameter, System.Collections.ObjectModel.ObservableCollection<Tconvert_adress_SP> convert_adress)
        {
            if (parameter.AddressesRtu[0] == ushort.MaxValue)
            {
                return;
            }

            if (parameter.AddressesRtu[0] >= convert_adress.Count)
            {
                return;
            }

            var tu = convert_adress[parameter.AddressesRtu[0]];
            // The row records which device owns it through the device index, cast to a byte.
            tu.lokal_adr = (byte)device.DeviceIndex;
            tu.adress_TU = parameter.Address;
            tu.ustavka_to_device = ((ParameterAddressSp)parameter).SetPointValue;
        }

        /// <summary>
        /// Does the same for the reserve table (RTU slot 1), and only when the parameter has a
        /// second slot. An unused or out-of-range slot writes nothing.
        /// </summary>
        public override void VModelToModelDeviceParametersSpParameterAddressSecond(Device device, ParameterAddress parameter,
            System.Collections.ObjectModel.ObservableCollection<Tconvert_adress_SP> convert_adress)
        {
            if (parameter.AddressesRtu.Count > 1)
            {
                if (parameter.AddressesRtu[1] == ushort.MaxValue)
                {
                    return;
                }

                if (parameter.AddressesRtu[1] >= convert_adress.Count)
                {
                    return;
                }

                // Both slots copy the same device address and setpoint, so a parameter in both
                // tables fills two rows with identical values.
                var tu = convert_adress[parameter.AddressesRtu[1]];
                tu.lokal_adr = (byte)device.DeviceIndex;
                tu.adress_TU = parameter.Address;
                tu.ustavka_to_device = ((ParameterAddressSp)parameter).SetPointValue;
            }
        }

    }
}
