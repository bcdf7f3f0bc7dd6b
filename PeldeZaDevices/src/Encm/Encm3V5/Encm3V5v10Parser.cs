/*
 * Converts an ENCM device configuration in both directions between the data model (heading_device
 * records, UART settings, SP conversion tables) and the editor's view-model objects, by overriding
 * steps of Encm3V5v09Parser. Model to view-model starts with ModelToVModelDeviceMain, which sets
 * each device's fields. ModelToVModelDeviceParameters then rebuilds channel addressing. After that
 * it resolves links for sum-internal, internal and LogicDO devices by matching RTU addresses
 * against parameters already in the view model, so those links must come last. View-model to model
 * rebuilds each record from fresh objects and dispatches the type-specific writing by device type.
 * In both directions the value 65535 in an address field means "no linked signal".
 */
#region using

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

using PeldeZa.Extensions;
using PeldeZa.Devices.Encm.Encm3V5.Model;
using PeldeZa.Devices.Encm.Encm3V5.ViewModel;

#endregion

namespace PeldeZa.Devices.Encm.Encm3V5
{
	/// <summary>
	/// Shares _model, _viewModel and reCreate with its base class, and relies on the base class for
	/// every step it does not override.
	/// </summary>
	public class Encm3V5v10Parser : Encm3V5v09Parser
	{
        #region Model to VModel

        #region Parameters

        /// <summary>
        /// Copies the poll delay from the port record; VModelToModelDeviceTimeBeforePoll writes the
        /// same field back.
        /// </summary>
        public virtual void ModelToVModelDeviceMainTimeBeforePoll(Device device, Theading_device heading_device)
        {
            device.TimeBeforePoll = heading_device.port.time_before_opros;
		}

        //Основной код конвертации модели устройства во VM устройства
        public override void ModelToVModelDeviceMain(Device device, Theading_device heading_device)
        {
            // Each step reads its own part of heading_device into device; the poll-delay step runs
            // just before the type-specific step.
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
            ModelToVModelDeviceMainTimeBeforePoll(device, heading_device);
            ModelToVModelDeviceSpecific(device, heading_device);

            // Called last so that it sees every field the steps above have set.
            device.UpdateParameters();
        }

        #endregion

        #region Port

        /// <summary>
        /// Copies two_stop_bit into StopBits unchanged; VModelToModelUartStopBits writes it back
        /// the same way.
        /// </summary>
        public virtual void ModelToVModelUartStopBits(AsyncPort AsyncPort, TXR16L788_config uart_rom)
        {
            AsyncPort.StopBits = uart_rom.option.two_stop_bit;
        }

        //Основной код конвертации модели UART во в VM UART
        public override void ModelToVModelUart(AsyncPort AsyncPort, TXR16L788_config uart_rom)
        {
            // Uses the same step order as VModelToModelUart, so each UART field is read and
            // written by a matching pair.
            ModelToVModelUartBaudrate(AsyncPort, uart_rom);
            ModelToVModelUartParity(AsyncPort, uart_rom);
            ModelToVModelUartEnableSendOnSlave(AsyncPort, uart_rom);
            ModelToVModelUartStopBits(AsyncPort, uart_rom);
            ModelToVModelUartRs485Delay(AsyncPort, uart_rom);
            ModelToVModelUartRxTrg(AsyncPort, uart_rom);
        }

        #endregion

        #region Devices

        /// <summary>
        /// Fills each logic TS parameter of a sum-internal device from its model rule. When
        /// SumDevice is null, the lifted comparison j &lt; null is false and the loop does not run.
        /// Rules are paired with device.ParametersLogicDI by position, so entry j of the model
        /// always sets entry j of the view model.
        /// </summary>
        public override void ModelToVModelDeviceSumInternalTsSetting(SumInternalDevice device, Theading_device heading_device)
        {
			for (int j = 0; j < heading_device.SumDevice?.summ_TC.num_summ_TC; j++)
			{
				// Caps the rules read at num_TC. For example, 10 model rules with num_TC of 8 fill
				// only entries 0 to 7.
				if (j >= heading_device.num_TC)
					break;

				// The loop only runs when SumDevice is non-null, so this null-conditional never
				// yields null here.
				var parameterM = heading_device.SumDevice?.summ_TC.index_Sequence_internal_TC[j];
                var parameterVM = (SumInternalDeviceParameterAddressTs)device.ParametersLogicDI[j];
                
				// LogicalType and DelayType both take deistvie. Type decides which one counts: on
				// write-back, a Type of 0 stores LogicalType and a Type of 1 stores DelayType.
				parameterVM.Type = parameterM.time_deistvie;
				parameterVM.LogicalType = parameterM.deistvie;
				parameterVM.DelayType = parameterM.deistvie;
				parameterVM.InversionParameters = Convert.ToBoolean(parameterM.invert_input_TC);
				parameterVM.InversionResult = Convert.ToBoolean(parameterM.invert_output_TC);
				// The source flag selects, through SourceParametersType, which parameter type the
				// input search below looks at.
				parameterVM.SourceParameters = parameterM.get_TC_from_TC_oprosa;

				//Список входных сигналов
				var inputFound = false;

				// Starts at -1 so that the first increment gives index 0 for the first element.
				var elementIndex = -1;
				foreach (var item in parameterM.Adr_element)
				{
					elementIndex++;
					// For a rule with logical type 4, element 0 is not an input address. The
					// writer stores this rule's position among all type-4 rules there, so it is
					// skipped here.
					if (parameterM.time_deistvie == 0 && parameterM.deistvie == 4 && elementIndex == 0)
						continue;

					// With a timed rule (time_deistvie 1), Adr_element holds the input at index 0
					// and the delay at index 1, so the second element is read as DelayTime and the
					// loop stops. The position is taken from the loop counter elementIndex.
					if (parameterM.time_deistvie == 1 && elementIndex == 1)
					{
						parameterVM.DelayTime = item;
						break;
					}

					// Reset for each element, so a match for one address does not end the device
					// search for the next.
					inputFound = false;
					// 65535 marks an empty slot; the writer pads missing inputs with 0xFFFF.
					if (item != 65535)
					{
						// The low 15 bits hold the RTU address and bit 15 holds the inversion
						// flag. For example, 0x8005 gives address 5 with IsInverse true, matching
						// the writer's addr += 0x8000.
						var value = item & 0x7FFF;
						var isInverse = Convert.ToBoolean(item >> 15);
                        // The search covers both main and reserve devices, so an input may come
                        // from either list.
                        var ListSets = _viewModel.Devices.ListDevices.Concat(_viewModel.Devices.ListReserveDevices).ToList();
						foreach (var viewModelDevice in ListSets)
						{
							// Only parameters that are in use and of the source type qualify, and
							// the first match on the column-0 RTU address wins. An address with no
							// match adds nothing, so the input list can end up shorter than
							// Adr_element.
							foreach (var viewModelParameter in viewModelDevice.Parameters.Where(p => p.ParameterType == parameterVM.SourceParametersType).Where(p => p.IsUse))
							{
								if (viewModelParameter.AddressesRtu[0] == value)
								{
									parameterVM.ListInputParameters.Add(new SumInternalDeviceInputParameter
									{
										InputParameter = viewModelParameter,
										IsInverse = isInverse
									});
									inputFound = true;
									break;
								}
							}

							// Once an input is found, the remaining devices are skipped.
							if (inputFound)
								break;
						}
					}
				}
			}
		}

        /// <summary>
        /// Takes each count from its own optional section and uses 0 when that section is null, so
        /// a LogicDO record with no sections gets three zero counts.
        /// </summary>
        public virtual void ModelToVModelDeviceLogicDONumParametersTuTs(LogicDODevice device, Theading_device heading_device)
        {
            device.NumTiTs = (ushort)(heading_device.LogicDODeviceIntrnlTiFromTU != null ? heading_device.LogicDODeviceIntrnlTiFromTU.num_TI_TC : 0);
            device.NumTuTs = (ushort)(heading_device.LogicDODeviceIntrnlTsFromTU != null ? heading_device.LogicDODeviceIntrnlTsFromTU.num_TU_TC : 0);
            device.NumLogicTuTs = (ushort)(heading_device.LogicDODeviceIntrnlStarterTU != null ? heading_device.LogicDODeviceIntrnlStarterTU.num_summ_TC : 0);
        }

        //Установка количества входных и выходных параметров устройств из модели устройства в VModel
        public override void ModelToVModelDeviceNumParameters(Device device, Theading_device heading_device)
        {
            // These types keep TS, polled-TS, TI and TU counts. LogicDO keeps its own three counts
            // instead, and any other type gets no counts set here.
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
            else if (device.Type == TypePollingDeviceEnum.LogicDO)
            {
                ModelToVModelDeviceLogicDONumParametersTuTs((LogicDODevice)device, heading_device);
            }
        }

        /// <summary>
        /// Rebuilds each LogicDO start rule from starterTU by position: model rule j sets the j-th
        /// LogicTuTs parameter of the device. The device must already hold at least num_summ_TC
        /// such parameters for parametersVM[j] to exist.
        /// </summary>
        public virtual void ModelToVModelDeviceLogicDOLogicTuTsSetting(LogicDODevice device, Theading_device heading_device)
        {
            //Привязка параметров
            var parametersVM = device.Parameters.Where(p => p is LogicDODeviceParameterAddressLogicTuTs).Select(p => (LogicDODeviceParameterAddressLogicTuTs)p).ToList();
            // A null starter section makes the lifted comparison false, so no rules are read.
            for (var j = 0; j < heading_device.LogicDODeviceIntrnlStarterTU?.num_summ_TC; j++)
            {
                var parameterM = heading_device.LogicDODeviceIntrnlStarterTU.starterTU[j];
                var parameterVM = parametersVM[j];

                // 65535 clears both the signal and its device. Any other value is looked up among
                // TS entries in ParametersAdressing by the column-0 RTU address. With no match,
                // FirstOrDefault gives null and the ?. leaves the device null too.
                if (parameterM.out_adr_TCdevice == 65535)
                {
                    parameterVM.TsDeviceDevice = null;
                    parameterVM.TsDevice = null;
                }
                else
                {
                    parameterVM.TsDevice = _viewModel.ChannelsAdressing.ParametersAdressing.Where(p => p.ParameterType == ParameterTypeEnum.Ts).Where(p => p.AddressesRtu[0] == parameterM.out_adr_TCdevice).FirstOrDefault();
                    parameterVM.TsDeviceDevice = parameterVM.TsDevice?.ParentDevice;
                }
                parameterVM.InvertTsDevice = Convert.ToBoolean(parameterM.invert_TCdevice);

                // Resolved the same way as the TS device signal above, but from out_adr_TCmust_be.
                if (parameterM.out_adr_TCmust_be == 65535)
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

                // The model stores an ignore flag, so it is negated: ignore_TUon 1 gives UseTuOn
                // false.
                parameterVM.UseTuOn = !Convert.ToBoolean(parameterM.ignore_TUon);
                // TuOnOutTypeIndex chooses where the command is looked up: 0 searches TU
                // parameters of the device list, and any other value searches SP entries in
                // addressing. TuOnTableIndex picks the ListTu entry, and TuOnAddressRtuTableIndex
                // picks which RTU address column is compared.
                parameterVM.TuOnOutTypeIndex = (byte)parameterM.use_ustavka_when_TUon;
                parameterVM.TuOnTableIndex = (byte)parameterM.use_table_TUon_TABLEoff;
                parameterVM.TuOnAddressRtuTableIndex = (byte)parameterM.use_reserv_table_TUon;
                if (parameterM.adr_TU_on == 65535)
                {
                    parameterVM.TuOnDevice = null;
                    parameterVM.TuOn = null;
                }
                else if (parameterVM.TuOnOutTypeIndex == 0)
                {
                    // Collects Tu parameters from ListDevices only, not reserve devices, and casts
                    // each one to ParameterAddressTuDouble.
                    var parameters = new List<ParameterAddressTuDouble>();
                    foreach (var vmDevice in _viewModel.Devices.ListDevices)
                    {
                        parameters.AddRange(vmDevice.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Tu).Select((p => (ParameterAddressTuDouble)p)));
                    }
                    // Compares the chosen ListTu entry's address in the chosen column with
                    // adr_TU_on. The result is that ListTu entry, not the parameter that holds it.
                    parameterVM.TuOn = parameters.Where(t => t.ListTu[parameterVM.TuOnTableIndex].AddressesRtu[parameterVM.TuOnAddressRtuTableIndex] == parameterM.adr_TU_on).Select(t => t.ListTu[parameterVM.TuOnTableIndex]).ToList().FirstOrDefault();
                    parameterVM.TuOnDevice = parameterVM.TuOn?.ParentDevice;
                }
                else
                {
                    parameterVM.TuOn = _viewModel.ChannelsAdressing.ParametersAdressing.Where(p => p.ParameterType == ParameterTypeEnum.Sp).Where(p => p.AddressesRtu[parameterVM.TuOnAddressRtuTableIndex] == parameterM.adr_TU_on).FirstOrDefault();
                    parameterVM.TuOnDevice = parameterVM.TuOn?.ParentDevice;
                }
                parameterVM.InvertTuOn = Convert.ToBoolean(parameterM.invert_TUon);

                parameterVM.UseTuOff = !Convert.ToBoolean(parameterM.ignore_TUoff);
                parameterVM.TuOffOutTypeIndex = (byte)parameterM.use_ustavka_when_TUoff;
                // Unlike TuOnTableIndex, this index is inverted. use_table_TUoff_TABLEon of 1
                // gives 0 and 0 gives 1, and VModelToModelDeviceLogicDOLogicTuTsSetting inverts it
                // back.
                parameterVM.TuOffTableIndex = (byte)(parameterM.use_table_TUoff_TABLEon > 0 ? 0 : 1);
                parameterVM.TuOffAddressRtuTableIndex = (byte)parameterM.use_reserv_table_TUoff;
                // Resolved exactly as the TU-on command above, using the TU-off index, column and
                // address.
                if (parameterM.adr_TU_off == 65535)
                {
                    parameterVM.TuOffDevice = null;
                    parameterVM.TuOff = null;
                }
                else if (parameterVM.TuOffOutTypeIndex == 0)
                {
                    var parameters = new List<ParameterAddressTuDouble>();
                    foreach (var vmDevice in _viewModel.Devices.ListDevices)
                    {
                        parameters.AddRange(vmDevice.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Tu).Select((p => (ParameterAddressTuDouble)p)));
                    }
                    parameterVM.TuOff = parameters.Where(t => t.ListTu[parameterVM.TuOffTableIndex].AddressesRtu[parameterVM.TuOffAddressRtuTableIndex] == parameterM.adr_TU_off).Select(t => t.ListTu[parameterVM.TuOffTableIndex]).ToList().FirstOrDefault();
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
        /// Rebuilds TI threshold rules from SPConfig by position, using the same pairing and 65535
        /// convention as the start rules. A null section reads nothing.
        /// </summary>
        public virtual void ModelToVModelDeviceLogicDOTiTsSetting(LogicDODevice device, Theading_device heading_device)
        {
            var parametersVM = device.Parameters.Where(p => p is LogicDODeviceParameterAddressTiTs).Select(p => (LogicDODeviceParameterAddressTiTs)p).ToList();
            for (var j = 0; j < heading_device.LogicDODeviceIntrnlTiFromTU?.num_TI_TC; j++)
            {
                var parameterM = heading_device.LogicDODeviceIntrnlTiFromTU.SPConfig[j];
                var parameterVM = parametersVM[j];

                if (parameterM.out_adr == 65535)
                {
                    parameterVM.TiDevice = null;
                    parameterVM.Ti = null;
                }
                else
                {
                    // Looks up TI entries in addressing by the column-0 RTU address. No match
                    // leaves both Ti and TiDevice null.
                    parameterVM.Ti = _viewModel.ChannelsAdressing.ParametersAdressing.Where(p => p.ParameterType == ParameterTypeEnum.Ti).Where(p => p.AddressesRtu[0] == parameterM.out_adr).FirstOrDefault();
                    parameterVM.TiDevice = parameterVM.Ti?.ParentDevice;
                }

                // The remaining fields are copied one to one. The writer reverses them with
                // Convert.ToByte and byte casts.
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
        /// Copies time_of_set_ts[j] into the j-th TuTs parameter. A null section reads nothing.
        /// </summary>
        public virtual void ModelToVModelDeviceLogicDOTuTsSetting(LogicDODevice device, Theading_device heading_device)
        {
            var parametersVM = device.Parameters.Where(p => p is LogicDODeviceParameterAddressTuTs).Select(p => (LogicDODeviceParameterAddressTuTs)p).ToList();
            for (var j = 0; j < heading_device.LogicDODeviceIntrnlTsFromTU?.num_TU_TC; j++)
            {
                var parameterVM = parametersVM[j];

                parameterVM.timeOfSet = heading_device.LogicDODeviceIntrnlTsFromTU.time_of_set_ts[j];
            }
        }

        /// <summary>
        /// Each of the three steps fills its own kind of parameter, so they do not depend on one
        /// another's results.
        /// </summary>
        public virtual void ModelToVModelDeviceLogicDO(LogicDODevice device, Theading_device heading_device)
        {
            ModelToVModelDeviceLogicDOLogicTuTsSetting(device, heading_device);
            ModelToVModelDeviceLogicDOTiTsSetting(device, heading_device);
            ModelToVModelDeviceLogicDOTuTsSetting(device, heading_device);
        }

        /// <summary>
        /// Selects model records by the type_device and name_device values shown, and LogicDO
        /// view-model devices, then pairs them in order. Model records beyond the number of
        /// view-model LogicDO devices are skipped.
        /// </summary>
        public virtual void ModelToVModelDevicesLogicDO()
        {
            var devicesM = _model.heading_devices.Where(d => d.type_device == 30).Where(d => d.name_device == 0).ToList();
            var devicesVM = _viewModel.Devices.ListDevices.Where(d => d.Type == TypePollingDeviceEnum.LogicDO).ToList();
            for (var i = 0; i < devicesM.Count; i++)
            {
                if (i < devicesVM.Count)
                {
                    ModelToVModelDeviceLogicDO((LogicDODevice)devicesVM[i], devicesM[i]);
                }
            }
        }

        /// <summary>
        /// Runs after the addressing rebuild, because these steps resolve links through
        /// ParametersAdressing and the devices' parameter lists.
        /// </summary>
        public virtual void ModelToVModelDeviceParameters_SpesificDevices()
        {
            ModelToVModelDevicesSumInternal();
            ModelToVModelDevicesInternal();
            ModelToVModelDevicesLogicDO();
        }

        /// <summary>
        /// Rebuilds channel addressing from the model and then resolves the device-specific links.
        /// </summary>
        public override void ModelToVModelDeviceParameters()
        {
            var num_TU = 0;
            var num_TU_DOUBLE = 0;
            var num_TU_DIRECT = 0;
            var num_TS = 0;
            var num_TI = 0;
            // With reCreate set, a new ChannelsAdressing replaces the old one; otherwise the
            // existing object keeps its identity and only its parameter list is emptied.
            if (reCreate)
            {
                _viewModel.ChannelsAdressing = new ChannelsAdressing(_viewModel);
            }
            else
            {
                _viewModel.ChannelsAdressing.ParametersAdressing.Clear();
            }

            _viewModel.ChannelsAdressing.ListChannelName.Clear();
            // Reloads the channel names from the current channel settings so addressing shows the
            // same channels.
            _viewModel.ChannelsSetting.Channels.Select(c => c.Name).ForEach((string n) => _viewModel.ChannelsAdressing.ListChannelName.Add(n));
            // Address checks stay off while the main, reserve and polled-TS parameters are added,
            // and run once over the full set after the flag is cleared.
            _viewModel.ChannelsAdressing.NotCheckAddresses = true;

            // The counters are passed by ref, so these steps share the same running totals; num_TS
            // is shared by all three.
            ModelToVModelDeviceParametersMain(ref num_TU, ref num_TU_DIRECT, ref num_TU_DOUBLE, ref num_TI, ref num_TS);

            ModelToVModelDeviceParametersReserve(ref num_TS);
            
            ModelToVModelDeviceParametersTsOprosa(ref num_TS);
            _viewModel.ChannelsAdressing.UpdateParameters();
            _viewModel.ChannelsAdressing.NotCheckAddresses = false;
            _viewModel.ChannelsAdressing.CheckAllAddressing();

            ModelToVModelDeviceParameters_SpesificDevices();
        }

        /// <summary>
        /// With no conversion entry, the column gets 65535. Address is reset to 0 only for column
        /// 0, so a missing reserve entry does not clear the address taken from the main table.
        /// Otherwise the column gets tu_index, and Address and SetPointValue come from the entry,
        /// so a later column overwrites values set by an earlier one.
        /// </summary>
        public override void ModelToVModelDeviceParameterSpAddress(ParameterAddress parameter, ushort tu_index, Tconvert_adress_SP tu, byte table_index)
        {
            if (tu == null)
            {
                parameter.AddressesRtu[table_index] = 65535;
                if (table_index == 0)
                {
                    parameter.Address = 0;
                }
                return;
            }
            
            var param = (ParameterAddressSp)parameter;
            param.AddressesRtu[table_index] = tu_index;
            param.Address = tu.adress_TU;
            param.SetPointValue = tu.ustavka_to_device;
		}

        #endregion


        #endregion

        #region VModel to Model

        #region Parameters

        /// <summary>
        /// Writes the poll delay into the port record, which VModelToModelDeviceMain creates before
        /// this step runs.
        /// </summary>
        public virtual void VModelToModelDeviceTimeBeforePoll(Theading_device heading_device, Device device)
		{
            heading_device.port.time_before_opros = device.TimeBeforePoll;
		}

		//Конвертация основного класса параметров и устройств из VModel в Model
		public override void VModelToModelDeviceMain(Theading_device heading_device, Device device)
        {
            // A fresh port record is created first, so fields no step sets keep their defaults.
            // The steps after it, including the port and poll-delay steps, write into this object.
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
            VModelToModelDeviceReserve(heading_device, device, device);
            VModelToModelDeviceStartAdrParameters(heading_device, device, device);
            VModelToModelDeviceNumParameters(heading_device, device, device);
            VModelToModelDevicePassword(heading_device, device);
            VModelToModelDeviceTimeBeforePoll(heading_device, device);
            VModelToModelDeviceEthernet(heading_device, device);
            VModelToModelDeviceSpecific(heading_device, device);
        }

        #endregion

        #region Port

        /// <summary>
        /// Copies StopBits into the option record, which VModelToModelUart creates beforehand.
        /// </summary>
        public virtual void VModelToModelUartStopBits(TXR16L788_config uart_rom, AsyncPort AsyncPort)
        {
            uart_rom.option.two_stop_bit = AsyncPort.StopBits;
        }

        //Конвертация основного класса параметров портов из VM в модель
        public override void VModelToModelUart(TXR16L788_config uart_rom, AsyncPort AsyncPort)
        {
            // Recreated so that no option bit from an earlier configuration is left over before
            // the steps below set them.
            uart_rom.option = new TXR16L788_config_option();
            VModelToModelUartBaudrate(uart_rom, AsyncPort);
            VModelToModelUartParity(uart_rom, AsyncPort);
            VModelToModelUartEnableSendOnSlave(uart_rom, AsyncPort);
            VModelToModelUartStopBits(uart_rom, AsyncPort);
            VModelToModelUartRs485Delay(uart_rom, AsyncPort);
            VModelToModelUartRxTrg(uart_rom, AsyncPort);
        }

        #endregion

        #region Devices

        /// <summary>
        /// Internal, sum-internal and LogicDO devices all get the fixed port value 6 and skip the
        /// interface lookup.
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
            if (device.Type == TypePollingDeviceEnum.LogicDO)
            {
                heading_device.port.port = 6;
                return;
            }
			
			// Other devices store the Index property of the matching interface-port item, not its
			// list position. A port missing from the list is stored as 0.
			var list = Encm3V5Features.GetListDeviceInterfacePort(_viewModel, device);
			var index = list.IndexOf(device.Port);
			heading_device.port.port = index >= 0 ? (byte)list[index].Index : (byte)0;
        }

        /// <summary>
        /// Builds one sum-internal rule. Adr_element is always recreated, and its layout depends on
        /// time_deistvie, which the reader relies on.
        /// </summary>
        public override void VModelToModelDeviceSumInternalTsSettingInternalParameter(SumInternalDeviceParameterAddressTs parameterVM, TSequence_internal_TC parameterM)
        {
			parameterM.init_TC = 0;
			parameterM.invert_input_TC = Convert.ToByte(parameterVM.InversionParameters);
			parameterM.invert_output_TC = Convert.ToByte(parameterVM.InversionResult);
            parameterM.time_deistvie = Convert.ToByte(parameterVM.Type);
			parameterM.Adr_element = new List<ushort>();
			if (parameterM.time_deistvie == 0)
			{
				parameterM.deistvie = Convert.ToByte(parameterVM.LogicalType);
				if (parameterM.deistvie == 4)
				{

					// Collects every logic-type-4 sum-internal TS parameter in ListDevices, in
					// device and parameter order. Element 0 gets this parameter's position there;
					// for example, the third such parameter stores 2. A parameter not found there
					// gives -1, which the byte cast turns into 255.
					var oscParameters = new List<ParameterAddress>();
					foreach (var device in _viewModel.Devices.ListDevices)
						oscParameters.AddRange(device.Parameters.Where(p => p is SumInternalDeviceParameterAddressTs && ((SumInternalDeviceParameterAddressTs)p).LogicalType == 4).ToList());


					// This layout always has three elements: the position, then two inputs.
					// Missing inputs are padded with 0xFFFF and any inputs beyond two are dropped.
					parameterM.num_internal_TC = 3;
					parameterM.Adr_element.Add((byte)oscParameters.IndexOf(parameterVM));
					for (var j = 0; j < 2; j++)
					{
						if (j < parameterVM.ListInputParameters.Count)
						{
							var addr = parameterVM.ListInputParameters[j].InputParameter.AddressesRtu[0];
							if (parameterVM.ListInputParameters[j].IsInverse)
							{
								// Sets bit 15 for an inverted input; for example, address 5
								// becomes 0x8005, which the reader splits back into 5 and true.
								addr += 0x8000;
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
					// The polled-TS flag follows the first input's type. An empty input list gives
					// 0.
					parameterM.num_internal_TC = (byte)parameterVM.ListInputParameters.Count;
					parameterM.get_TC_from_TC_oprosa = (byte)(parameterVM.ListInputParameters.FirstOrDefault()?.InputParameter?.ParameterType == ParameterTypeEnum.TsOprosa ? 1 : 0);
					
					// Writes at most max_support_device addresses for the settings version and
					// stops at the end of the input list.
					for (var j = 0; j < Encm3V5Constants.max_support_device(_viewModel.SettingsVersion); j++)
					{
						if (j < parameterVM.ListInputParameters.Count)
						{
							var addr = parameterVM.ListInputParameters[j].InputParameter.AddressesRtu[0];
							if (parameterVM.ListInputParameters[j].IsInverse)
							{
								addr += 0x8000;
							}

							parameterM.Adr_element.Add(addr);
						}
						else
							break;
					}
				}
			}
			else if (parameterM.time_deistvie == 1)
			{
				// A timed rule always stores two elements, the input (or 0xFFFF) and then
				// DelayTime. The reader reads index 1 as the delay. Inputs after the first are not
				// stored.
				parameterM.num_internal_TC = 2;
				parameterM.deistvie = Convert.ToByte(parameterVM.DelayType);
				parameterM.get_TC_from_TC_oprosa = 0;
				if (parameterVM.ListInputParameters.Count > 0)
				{
					var addr = parameterVM.ListInputParameters[0].InputParameter.AddressesRtu[0];
					if (parameterVM.ListInputParameters[0].IsInverse)
					{
						addr += 0x8000;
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

        /// <summary>
        /// Writes TI threshold rules, creating the section if the record has none, and replaces
        /// SPConfig entirely.
        /// </summary>
        public virtual void VModelToModelDeviceLogicDOTiTsSetting(LogicDODevice device, Theading_device heading_device)
        {
            if (heading_device.LogicDODeviceIntrnlTiFromTU == null)
            {
                heading_device.LogicDODeviceIntrnlTiFromTU = new Tintrnl_TI_fromTU();
            }

            var parametersVM = device.Parameters.Where(p => p is LogicDODeviceParameterAddressTiTs).Select(p => (LogicDODeviceParameterAddressTiTs)p).ToList();
            heading_device.LogicDODeviceIntrnlTiFromTU.num_TI_TC = (byte)parametersVM.Count;
            heading_device.LogicDODeviceIntrnlTiFromTU.SPConfig = new List<TSPConfig>();
            for (var j = 0; j < parametersVM.Count; j++)
            {
                // At most 64 entries are written.
                if (j >= 64)
                {
                    break;
                }

                var parameterM = new TSPConfig();
                var parameterVM = parametersVM[j];

                // An unlinked signal is written as 65535, which reading treats as unlinked.
                parameterM.out_adr = parameterVM.Ti == null ? (ushort)65535 : parameterVM.Ti.AddressesRtu[0];

                parameterM.module = Convert.ToByte(parameterVM.Module);
                parameterM.float_group = (byte)parameterVM.ValueTypeIndex;
                parameterM.sign = (byte)parameterVM.SignIndex;
                parameterM.mode = parameterVM.ModeIndex;
                parameterM.thershold_hi = parameterVM.ThersholdHi;
                parameterM.thershold = parameterVM.Thershold;
                parameterM.histeresis = parameterVM.Histeresis;

                heading_device.LogicDODeviceIntrnlTiFromTU.SPConfig.Add(parameterM);
            }
            // The TiTs parameter count is also written into the first password byte.
            heading_device.password[0] = (byte)(parametersVM.Count);
        }
        /// <summary>
        /// Writes start rules, with the same 64-entry cap and 65535 for any missing signal. The TU
        /// addresses come from the column that TuOnAddressRtuTableIndex and
        /// TuOffAddressRtuTableIndex name, the same column the reader compares.
        /// </summary>
        public virtual void VModelToModelDeviceLogicDOLogicTuTsSetting(LogicDODevice device, Theading_device heading_device)
        {
            if (heading_device.LogicDODeviceIntrnlStarterTU == null)
            {
                heading_device.LogicDODeviceIntrnlStarterTU = new Tintrnl_starterTU();
            }

            var parametersVM = device.Parameters.Where(p => p is LogicDODeviceParameterAddressLogicTuTs).Select(p => (LogicDODeviceParameterAddressLogicTuTs)p).ToList();
            heading_device.LogicDODeviceIntrnlStarterTU.num_summ_TC = (byte)parametersVM.Count;
            heading_device.LogicDODeviceIntrnlStarterTU.starterTU = new List<TstarterTU>();
            for (var j = 0; j < parametersVM.Count; j++)
            {
                if (j >= 64)
                {
                    break;
                }

                var parameterM = new TstarterTU();
                var parameterVM = parametersVM[j];

                parameterM.out_adr_TCdevice = parameterVM.TsDevice == null ? (ushort)65535 : parameterVM.TsDevice.AddressesRtu[0];
                parameterM.invert_TCdevice = Convert.ToByte(parameterVM.InvertTsDevice);
                parameterM.out_adr_TCmust_be = parameterVM.TsMustBe == null ? (ushort)65535 : parameterVM.TsMustBe.AddressesRtu[0];
                parameterM.invert_TCmust_be = Convert.ToByte(parameterVM.InvertTsMustBe);
                
                // UseTuOn is negated into the ignore flag, matching the negation when reading.
                parameterM.adr_TU_on = parameterVM.TuOn == null ? (ushort)65535 : parameterVM.TuOn.AddressesRtu[parameterVM.TuOnAddressRtuTableIndex];
                parameterM.ignore_TUon = Convert.ToByte(!parameterVM.UseTuOn);
                parameterM.use_reserv_table_TUon = parameterVM.TuOnAddressRtuTableIndex;
                parameterM.use_table_TUon_TABLEoff = parameterVM.TuOnTableIndex;
                parameterM.invert_TUon = Convert.ToByte(parameterVM.InvertTuOn);
                parameterM.use_ustavka_when_TUon = Convert.ToByte(parameterVM.TuOnOutTypeIndex);
                
                parameterM.adr_TU_off = parameterVM.TuOff == null ? (ushort)65535 : parameterVM.TuOff.AddressesRtu[parameterVM.TuOffAddressRtuTableIndex];
                parameterM.ignore_TUoff = Convert.ToByte(!parameterVM.UseTuOff);
                parameterM.use_reserv_table_TUoff = parameterVM.TuOffAddressRtuTableIndex;
                // Inverts the table index back. For example, a view-model value of 0 is stored as
                // 1 and reads back as 0.
                parameterM.use_table_TUoff_TABLEon = (ushort)(parameterVM.TuOffTableIndex > 0 ? 0 : 1);
                parameterM.invert_TUoff = Convert.ToByte(parameterVM.InvertTuOff);
                parameterM.use_ustavka_when_TUoff = Convert.ToByte(parameterVM.TuOffOutTypeIndex);

                heading_device.LogicDODeviceIntrnlStarterTU.starterTU.Add(parameterM);
            }
        }
        /// <summary>
        /// Writes the TS set times, creating the section if missing, and writes at most 64 entries.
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
            for (var j = 0; j < parametersVM.Count; j++)
            {
                if (j >= 64)
                {
                    break;
                }

                var parameterVM = parametersVM[j];

                heading_device.LogicDODeviceIntrnlTsFromTU.time_of_set_ts.Add(parameterVM.timeOfSet);
            }
        }
        /// <summary>
        /// Each step fills its own section of heading_device, so their order only matters for which
        /// fields each one sets.
        /// </summary>
        public virtual void VModelToModelDeviceLogicDO(Theading_device heading_device, LogicDODevice device)
        {
            VModelToModelDeviceLogicDOTiTsSetting(device, heading_device);
            VModelToModelDeviceLogicDOTuTsSetting(device, heading_device);
            VModelToModelDeviceLogicDOLogicTuTsSetting(device, heading_device);
        }

        //Основной код конвертации VM устройства в модель устройства
        public override void VModelToModelDeviceSpecific(Theading_device heading_device, Device device)
        {
            // Dispatches type-specific writing by device type. Types not listed here get no
            // specific step.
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
            else if (device.Type == TypePollingDeviceEnum.Mercury20x)
            {
                VModelToModelDeviceMercurySinglePhase(heading_device, (Mercury20xDevice)device);
            }
            else if (device.Type == TypePollingDeviceEnum.LogicDO)
            {
                VModelToModelDeviceLogicDO(heading_device, (LogicDODevice)device);
            }


            // Parameter tables are written for every device type except Iec101.
            if (device.Type != TypePollingDeviceEnum.Iec101)
                VModelToModelDeviceParameters(heading_device, device);
        }

        #endregion

        #region Parameters

        //Вспомогательный метод по генерации параметров устройств для создания новой конфигурации
        public override void VModelToModelDeviceParametersSpParameterMain(Device device, ParameterAddress parameter, ObservableCollection<Tconvert_adress_SP> convert_adress)
        {
            // Skips a parameter whose column-0 address is 65535 or falls outside the conversion
            // table. Otherwise it fills the table entry at that index with the device index,
            // address and set-point value.
            if (parameter.AddressesRtu[0] == 65535)
                return;

            if (parameter.AddressesRtu[0] >= convert_adress.Count)
                return;

            var convert = convert_adress[parameter.AddressesRtu[0]];
            convert.lokal_adr = (ushort)device.DeviceIndex;
            convert.adress_TU = parameter.Address;
            convert.ustavka_to_device = ((ParameterAddressSp)parameter).SetPointValue;
        }

        //Вспомогательный метод по генерации параметров устройств для создания новой конфигурации
        public override void VModelToModelDeviceParametersSpParameterAddressSecond(Device device, ParameterAddress parameter, ObservableCollection<Tconvert_adress_SP> convert_adress)
        {
            // Handles the second address column the same way, and only when the parameter has one.
            if (parameter.AddressesRtu.Count > 1)
            {
                if (parameter.AddressesRtu[1] == 65535)
                    return;

                if (parameter.AddressesRtu[1] >= convert_adress.Count)
                    return;

                var convert = convert_adress[parameter.AddressesRtu[1]];
                convert.lokal_adr = (ushort)device.DeviceIndex;
                convert.adress_TU = parameter.Address;
                convert.ustavka_to_device = ((ParameterAddressSp)parameter).SetPointValue;
            }
        }

        #endregion


        #endregion
    }
}
