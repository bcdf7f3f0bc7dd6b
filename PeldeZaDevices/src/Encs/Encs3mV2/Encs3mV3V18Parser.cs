/*
 * Converts one device's configuration between the stored model (Model.Theading_device) and the
 * editor's view-model objects, in both directions, on top of the V17 parser. The ModelToVModel
 * methods copy header fields, parameter counts and per-parameter settings of summing and LogicDO
 * devices. Stored RTU addresses are turned back into view-model parameter objects by searching
 * device parameter lists or ChannelsAdressing.ParametersAdressing. The VModelToModel methods write
 * these back, storing an unbound link as 0xffff and an inverted input as bit 15 of its address.
 * ModelToVModelDeviceParameters fixes the order: first it rebuilds addressing and fills
 * parameters, then it runs the address check, and only then does it resolve links between devices.
 */
using PeldeZa.Extensions;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls;

namespace PeldeZa.Devices.Encs.Encs3mV2
{
	public class Encs3mV3V18Parser : Encs3mV3V17Parser
	{
		/// <summary>
		/// Reads the poll delay from the model's port block. VModelToModelDeviceTimeBeforePoll
		/// writes the same field back.
		/// </summary>
		public virtual void ModelToVModelDeviceMainTimeBeforePoll(ViewModel.Device                              device,
																  Model.Theading_device                        heading_device)
		{
			device.TimeBeforePoll                   = heading_device.port.time_before_opros;
		}

		/// <summary>
		/// Runs the header steps in a fixed order, with the time-before-poll step placed just
		/// before the type-specific step. UpdateParameters is called only after every field,
		/// including the counts from ModelToVModelDeviceNumParameters, has been set.
		/// </summary>
		public override void ModelToVModelDeviceMain(ViewModel.Device                     device,
													 Model.Theading_device               heading_device)
		{
			ModelToVModelDeviceDescription                  (device, heading_device);
			ModelToVModelDevicePort                         (device, heading_device);
			ModelToVModelDeviceTimeoutAfterReceive          (device, heading_device);
			ModelToVModelDeviceDisablePoll                  (device, heading_device);
			ModelToVModelDeviceEnable101                    (device, heading_device);
			ModelToVModelDeviceSynch                        (device, heading_device);
			ModelToVModelDeviceFarDeviceMaskOr              (device, heading_device);
			ModelToVModelDeviceDisableTsOprosa              (device, heading_device);
			ModelToVModelDeviceIec101                       (device, heading_device);
			ModelToVModelDeviceReserve                      (device, heading_device);
			ModelToVModelDeviceNumParameters                (device, heading_device);
			ModelToVModelDeviceStartAdrParameters           (device, heading_device);
			ModelToVModelDevicePassword                     (device, heading_device);
			ModelToVModelDeviceIP                           (device, heading_device);
			ModelToVModelDeviceMainTimeBeforePoll           (device, heading_device);
			ModelToVModelDeviceSpecific                     (device, heading_device);
			device.UpdateParameters();
		}

		/// <summary>
		/// Each of the three counts comes from its own internal block of the LogicDO heading. A
		/// block that is null gives a count of 0. For example, a heading with no
		/// LogicDODeviceIntrnlTiFromTU but with num_TU_TC 4 in its TS block yields NumTiTs 0 and
		/// NumTuTs 4.
		/// </summary>
		public virtual void ModelToVModelDeviceLogicDONumParametersTuTs(ViewModel.LogicDODevice                 device,
																		Model.Theading_device                   heading_device)
		{
			device.NumTiTs                  = (UInt16)(heading_device.LogicDODeviceIntrnlTiFromTU != null ? heading_device.LogicDODeviceIntrnlTiFromTU.num_TI_TC : 0);
			device.NumTuTs                  = (UInt16)(heading_device.LogicDODeviceIntrnlTsFromTU  != null ? heading_device.LogicDODeviceIntrnlTsFromTU.num_TU_TC : 0);
			device.NumLogicTuTs             = (UInt16)(heading_device.LogicDODeviceIntrnlStarterTU != null ? heading_device.LogicDODeviceIntrnlStarterTU.num_summ_TC : 0);
		}

		/// <summary>
		/// The six listed types read their TS, TS polling, TI and TU counts. LogicDO reads its own
		/// three counts instead. Every other type keeps whatever counts it already had.
		/// </summary>
		public override void ModelToVModelDeviceNumParameters(ViewModel.Device                           device,
															  Model.Theading_device                     heading_device)
		{
			if(device.Type == ViewModel.TypePollingDeviceEnum.Ecs ||
				device.Type == ViewModel.TypePollingDeviceEnum.Iec103Ied ||
				device.Type == ViewModel.TypePollingDeviceEnum.Iec61850  ||
				device.Type == ViewModel.TypePollingDeviceEnum.ModbusIed ||
				device.Type == ViewModel.TypePollingDeviceEnum.Goose  ||
				device.Type == ViewModel.TypePollingDeviceEnum.SumInternal)
			{
				ModelToVModelDeviceNumParametersTs              (device, heading_device);
				ModelToVModelDeviceNumParametersTsOprosa        (device, heading_device);
				ModelToVModelDeviceNumParametersTi              (device, heading_device);
				ModelToVModelDeviceNumParametersTu              (device, heading_device);
			}
			else if(device.Type == ViewModel.TypePollingDeviceEnum.LogicDO)
			{
				// The cast relies on every device of type LogicDO being a ViewModel.LogicDODevice.
				ModelToVModelDeviceLogicDONumParametersTuTs     ((ViewModel.LogicDODevice) device, heading_device);
			}
		}

		/// <summary>
		/// Rebuilds each summing TS of a SumInternal device from its model entry. The loop ends at
		/// whichever is smaller, num_summ_TC or num_TC. For example, num_summ_TC 10 with num_TC 6
		/// processes entries 0 to 5. Each ParametersDI entry at these positions must be a
		/// SumInternalDeviceParameterAddressTs, otherwise the cast throws.
		/// </summary>
		public override void ModelToVModelDeviceSumInternalTsSetting(ViewModel.SumInternalDevice             device,
																	 Model.Theading_device                   heading_device)
		{
			for(int index                           = 0; index < heading_device.SumDevice.summ_TC.num_summ_TC; index++)
			{
				if(index                            >= heading_device.num_TC)
				{
					break;
				}
				Model.TSequence_internal_TC parameterM = heading_device.SumDevice.summ_TC.index_Sequence_internal_TC[index];
				ViewModel.SumInternalDeviceParameterAddressTs parameterVM = (ViewModel.SumInternalDeviceParameterAddressTs)device.ParametersDI[index];
				// LogicalType and DelayType are both loaded from deistvie. Which of the two is
				// meaningful depends on time_deistvie, which writing uses to choose between them.
				parameterVM.Type                    = parameterM.time_deistvie;
				parameterVM.LogicalType             = parameterM.deistvie;
				parameterVM.DelayType               = parameterM.deistvie;
				parameterVM.InversionParameters     = Convert.ToBoolean(parameterM.invert_input_TC);
				parameterVM.InversionResult         = Convert.ToBoolean(parameterM.invert_output_TC);
				parameterVM.SourceParameters        = parameterM.get_TC_from_TC_oprosa;

				Boolean find = false;
				int index_TC = -1;
				foreach(ushort tc in parameterM.Adr_element)
				{
					index_TC++;
					// For logic type 4 with no delay, position 0 holds the parameter's own index
					// among all type-4 parameters, not an input address.
					// VModelToModelDeviceSumInternalTsSettingInternalParameter writes it that way,
					// so reading skips it.
					if(parameterM.time_deistvie        == 0 && parameterM.deistvie == 4 && index_TC == 0) { continue; }
					// With a delay (time_deistvie 1) the list is [input, delay time], so position
					// 1 is read as the delay in ms units of the device and ends the scan.
					if(parameterM.time_deistvie        == 1 && index_TC == 1)
					{
						parameterVM.DelayTime       = tc;
						break;
					}
					// find is reset for each element, so a match for an earlier element cannot
					// stop the device search for this one.
					find = false;
					// 0xffff marks an empty input slot and adds nothing to ListInputParameters.
					if (tc != 0xffff)
					{
						// The low 15 bits hold the RTU address and bit 15 the inversion flag. For
						// example, 0x8005 gives address 5 with inverse true, and 0x0005 gives
						// address 5 without inversion.
						int addr = tc & 0x7fff;
						bool inverse = Convert.ToBoolean(tc >> 15);
						// Main devices are searched before reserve devices. The first used
						// parameter of the source type whose first RTU address matches is taken.
						// If no parameter matches, the element adds no input. The combined list is
						// rebuilt for every element.
						List<ViewModel.Device> list_devices =_viewModel.Devices.ListDevices.Concat(_viewModel.Devices.ListReserveDevices).ToList();
						foreach (ViewModel.Device dev in list_devices )
						{
							foreach( ViewModel.ParameterAddress pp in dev.Parameters.Where( p => p.ParameterType == parameterVM.SourceParametersType).Where( p => p.IsUse))
							{
								if (pp.AddressesRtu[0] == addr)
								{
									parameterVM.ListInputParameters.Add(new ViewModel.SumInternalDeviceInputParameter() { InputParameter = pp, IsInverse = inverse });
									find = true;
									break;
								}
							}
							if (find) { break;}
						}
					}

				}
			}
		}

		/// <summary>
		/// Resolves each starter entry's four stored addresses (TS device, TS must-be, TU on, TU
		/// off) back to view-model parameters. View-model entries are paired with model entries by
		/// their position among LogicTuTs parameters, so the device must already hold at least
		/// num_summ_TC of them.
		/// </summary>
		public virtual void ModelToVModelDeviceLogicDOLogicTuTsSetting(ViewModel.LogicDODevice                   device,
																	   Model.Theading_device                     heading_device)
		{
			List<ViewModel.LogicDODeviceParameterAddressLogicTuTs> parametersVM = device.Parameters.Where(p => p is ViewModel.LogicDODeviceParameterAddressLogicTuTs).Select(p => (ViewModel.LogicDODeviceParameterAddressLogicTuTs) p).ToList();

			// When the starter block is null, the lifted comparison with null is false and the
			// loop does not run.
			for (int index = 0; index < heading_device.LogicDODeviceIntrnlStarterTU?.num_summ_TC; index++)
			{
				Model.TstarterTU            parameterM                          =  heading_device.LogicDODeviceIntrnlStarterTU.starterTU[index];
				ViewModel.LogicDODeviceParameterAddressLogicTuTs parameterVM    =  parametersVM[index];
				if(parameterM.out_adr_TCdevice      == 0xffff)
				{
					parameterVM.TsDeviceDevice      = null;
					parameterVM.TsDevice            = null;
				}
				else
				{
					// Only TS parameters whose first RTU address equals the stored one qualify. If
					// none match, TsDevice is null, and the null-conditional access leaves
					// TsDeviceDevice null as well.
					parameterVM.TsDevice            = _viewModel.ChannelsAdressing.ParametersAdressing.Where(p => p.ParameterType == ViewModel.ParameterTypeEnum.Ts).Where(p => p.AddressesRtu[0] == parameterM.out_adr_TCdevice).FirstOrDefault();
					parameterVM.TsDeviceDevice      = parameterVM.TsDevice?.ParentDevice;
				}
				parameterVM.InvertTsDevice          =  Convert.ToBoolean(parameterM.invert_TCdevice);
				if (parameterM.out_adr_TCmust_be    == 0xffff)
				{
					parameterVM.TsMustBeDevice      = null;
					parameterVM.TsMustBe            = null;
				}
				else
				{
					parameterVM.TsMustBe            = _viewModel.ChannelsAdressing.ParametersAdressing.Where(p => p.ParameterType == ViewModel.ParameterTypeEnum.Ts).Where(p => p.AddressesRtu[0] == parameterM.out_adr_TCmust_be).FirstOrDefault();
					parameterVM.TsMustBeDevice      = parameterVM.TsMustBe?.ParentDevice;
				}
				parameterVM.InvertTsMustBe          =  Convert.ToBoolean(parameterM.invert_TCmust_be);
				// The model stores an ignore flag, while the view model shows a use flag, so the
				// value is negated. Writing negates it back.
				parameterVM.UseTuOn                 = !Convert.ToBoolean(parameterM.ignore_TUon);
				parameterVM.TuOnOutTypeIndex        =  (byte)             parameterM.use_ustavka_when_TUon;
				parameterVM.TuOnTableIndex          =  (byte)             parameterM.use_table_TUon_TABLEoff;
				parameterVM.TuOnAddressRtuTableIndex=  (byte)             parameterM.use_reserv_table_TUon;
				if (parameterM.adr_TU_on            == 0xffff)
				{
					parameterVM.TuOnDevice          = null;
					parameterVM.TuOn                = null;
				}
				else if(parameterVM.TuOnOutTypeIndex== 0)
				{
					List<ViewModel.ParameterAddressTuDouble> list = new List<ViewModel.ParameterAddressTuDouble>();
					foreach(ViewModel.Device dev in _viewModel.Devices.ListDevices)
					{
						// Only ListDevices is searched here, not the reserve devices. The cast
						// throws if a TU parameter is not a ParameterAddressTuDouble.
						list.AddRange(dev.Parameters.Where(p => p.ParameterType == ViewModel.ParameterTypeEnum.Tu).Select(p => (ViewModel.ParameterAddressTuDouble) p));
					}
					parameterVM.TuOn                = list.ToList().Where(t => t.ListTu[ parameterVM.TuOnTableIndex ].AddressesRtu[ parameterVM.TuOnAddressRtuTableIndex ] == parameterM.adr_TU_on).Select(t => t.ListTu[ parameterVM.TuOnTableIndex ]).FirstOrDefault();
					parameterVM.TuOnDevice          = parameterVM.TuOn?.ParentDevice;
				}
				else
				{
					parameterVM.TuOn                =  _viewModel.ChannelsAdressing.ParametersAdressing.Where(p => p.ParameterType == ViewModel.ParameterTypeEnum.Sp).Where(p => p.AddressesRtu[parameterVM.TuOnAddressRtuTableIndex] == parameterM.adr_TU_on).FirstOrDefault();
					parameterVM.TuOnDevice          = parameterVM.TuOn?.ParentDevice;
				}
				parameterVM.InvertTuOn              =  Convert.ToBoolean(parameterM.invert_TUon);
				parameterVM.UseTuOff                = !Convert.ToBoolean(parameterM.ignore_TUoff);
				parameterVM.TuOffOutTypeIndex       =  (byte)             parameterM.use_ustavka_when_TUoff;
				// The stored TABLEon field is the reverse of TuOffTableIndex: a stored value of 0
				// or less gives 1, and a positive value gives 0. Writing applies the same mapping,
				// so the value round-trips: view 1 is stored as 0 and read back as 1, and view 0
				// is stored as 1 and read back as 0. The TU-on table index, by contrast, is stored
				// unchanged.
				parameterVM.TuOffTableIndex         =  (byte)            (parameterM.use_table_TUoff_TABLEon <= 0 ? 1 : 0);
				parameterVM.TuOffAddressRtuTableIndex= (byte)             parameterM.use_reserv_table_TUoff;
				if (parameterM.adr_TU_off           == 0xffff)
				{
					parameterVM.TuOffDevice         = null;
					parameterVM.TuOff               = null;
				}
				else if(parameterVM.TuOffOutTypeIndex== 0)
				{
					List<ViewModel.ParameterAddressTuDouble> list = new List<ViewModel.ParameterAddressTuDouble>();
					foreach(ViewModel.Device dev in _viewModel.Devices.ListDevices)
					{
						list.AddRange(dev.Parameters.Where(p => p.ParameterType == ViewModel.ParameterTypeEnum.Tu).Select(p => (ViewModel.ParameterAddressTuDouble) p));
					}
					parameterVM.TuOff               = list.ToList().Where(t => t.ListTu[ parameterVM.TuOffTableIndex ].AddressesRtu[ parameterVM.TuOffAddressRtuTableIndex ] == parameterM.adr_TU_off).Select(t => t.ListTu[ parameterVM.TuOffTableIndex ]).FirstOrDefault();
					parameterVM.TuOffDevice         = parameterVM.TuOff?.ParentDevice;
				}
				else
				{
					parameterVM.TuOff               = _viewModel.ChannelsAdressing.ParametersAdressing.Where(p => p.ParameterType == ViewModel.ParameterTypeEnum.Sp).Where(p => p.AddressesRtu[parameterVM.TuOffAddressRtuTableIndex] == parameterM.adr_TU_off).FirstOrDefault();
					parameterVM.TuOffDevice         = parameterVM.TuOff?.ParentDevice;
				}
				parameterVM.InvertTuOff             =  Convert.ToBoolean(parameterM.invert_TUoff);
			}
		}

		/// <summary>
		/// Copies each TI-to-TS entry by position. It resolves out_adr to a TI parameter in
		/// ChannelsAdressing by first RTU address, with 0xffff or no match leaving both links null,
		/// and it copies the mode, sign and threshold fields as stored.
		/// </summary>
		public virtual void ModelToVModelDeviceLogicDOTiTsSetting(ViewModel.LogicDODevice                   device,
																  Model.Theading_device                     heading_device)
		{
			List<ViewModel.LogicDODeviceParameterAddressTiTs> parametersVM = device.Parameters.Where( p => p is ViewModel.LogicDODeviceParameterAddressTiTs ).Select( p => (ViewModel.LogicDODeviceParameterAddressTiTs) p).ToList();

			for (int index = 0; index < heading_device.LogicDODeviceIntrnlTiFromTU?.num_TI_TC; index++)
			{
				Model.TSPConfig             parameterM                          =  heading_device.LogicDODeviceIntrnlTiFromTU.SPConfig[index];
				ViewModel.LogicDODeviceParameterAddressTiTs parameterVM         =  parametersVM[index];
				if(parameterM.out_adr               == 0xffff)
				{
					parameterVM.TiDevice            = null;
					parameterVM.Ti                  = null;
				}
				else
				{
					parameterVM.Ti                   = _viewModel.ChannelsAdressing.ParametersAdressing.Where( p => p.ParameterType == ViewModel.ParameterTypeEnum.Ti).Where( p => p.AddressesRtu[0] == parameterM.out_adr).FirstOrDefault();
					parameterVM.TiDevice             = parameterVM.Ti?.ParentDevice;
				}
				parameterVM.Module                  =  Convert.ToBoolean(parameterM.module);
				parameterVM.ValueTypeIndex          =  parameterM.float_group;
				parameterVM.SignIndex               =  parameterM.sign;
				parameterVM.ModeIndex               =  parameterM.mode;
				parameterVM.ThersholdHi             =  parameterM.thershold_hi;
				parameterVM.Thershold               =  parameterM.thershold;
				parameterVM.Histeresis              =  parameterM.histeresis;
			}
		}

		/// <summary>
		/// Copies the set time of each TS by position. The device must hold at least num_TU_TC TuTs
		/// parameters, because parametersVM is indexed directly.
		/// </summary>
		public virtual void ModelToVModelDeviceLogicDOTuTsSetting(ViewModel.LogicDODevice                   device,
																  Model.Theading_device                     heading_device)
		{
			List<ViewModel.LogicDODeviceParameterAddressTuTs> parametersVM = device.Parameters.Where( p => p is ViewModel.LogicDODeviceParameterAddressTuTs ).Select( p => (ViewModel.LogicDODeviceParameterAddressTuTs) p).ToList();

			for (int index = 0; index < heading_device.LogicDODeviceIntrnlTsFromTU?.num_TU_TC; index++)
			{
				ViewModel.LogicDODeviceParameterAddressTuTs parameterVM         =  parametersVM[index];
				parameterVM.timeOfSet = heading_device.LogicDODeviceIntrnlTsFromTU.time_of_set_ts[index];
			}
		}

		/// <summary>
		/// Each of the three steps reads and writes its own block and parameter kind, so their
		/// order does not change the result.
		/// </summary>
		public virtual void ModelToVModelDeviceLogicDO(ViewModel.LogicDODevice                   device,
														 Model.Theading_device                   heading_device)
		{
			ModelToVModelDeviceLogicDOLogicTuTsSetting  (device, heading_device);
			ModelToVModelDeviceLogicDOTiTsSetting       (device, heading_device);
			ModelToVModelDeviceLogicDOTuTsSetting       (device, heading_device);
		}

		/// <summary>
		/// Pairs model headings with type_device 33 and name_device 0 with the view model's LogicDO
		/// devices in list order. Surplus headings are ignored and surplus devices are left
		/// untouched. For example, 3 headings and 2 devices fill devices 0 and 1 from headings 0
		/// and 1.
		/// </summary>
		public virtual void ModelToVModelDevicesLogicDO()
		{
			List<Model.Theading_device> listHeadingDevices = _model.heading_devices.Where( d => d.type_device == 33).Where( d => d.name_device == 0).ToList();
			List<ViewModel.Device> listDevices = _viewModel.Devices.ListDevices.Where( d => d.Type== ViewModel.TypePollingDeviceEnum.LogicDO).ToList();
			for(int index_device = 0; index_device < listHeadingDevices.Count; index_device++)
			{
				if(index_device < listDevices.Count) 
				{
					ModelToVModelDeviceLogicDO((ViewModel.LogicDODevice)listDevices[ index_device ], listHeadingDevices[ index_device ]);
				}
			}
		}

		/// <summary>
		/// The RTU indices start at 0 and are passed by ref, so each fill step continues numbering
		/// where the previous one stopped. fakeIndexOprosa is shared by all three steps.
		/// </summary>
		public override void ModelToVModelDeviceParameters()
		{
			int indexRTUSp = 0, indexRTUTs = 0, indexRTUTi = 0, indexRTUTu = 0, fakeIndexOprosa = 0;

			// With reCreate set, a new ChannelsAdressing replaces the old one. Otherwise the
			// existing object is kept and only its parameter list is emptied.
			if(reCreate)
			{
				_viewModel.ChannelsAdressing = new ViewModel.ChannelsAdressing(_viewModel);
			}
			else
			{
				_viewModel.ChannelsAdressing.ParametersAdressing.Clear();
			}
			// Channel names are reloaded from ChannelsSetting so the addressing list matches the
			// current channels.
			_viewModel.ChannelsAdressing.ListChannelName.Clear();
			_viewModel.ChannelsSetting.Channels.Select(c => c.Name).ForEach(n => { _viewModel.ChannelsAdressing.ListChannelName.Add(n); });

			// NotCheckAddresses stays true while the three fill steps run. It is cleared before
			// CheckAllAddressing, which then runs once over the complete set.
			_viewModel.ChannelsAdressing.NotCheckAddresses = true;
			ModelToVModelDeviceParametersMain           (ref indexRTUTs, ref indexRTUSp, ref indexRTUTi, ref indexRTUTu, ref fakeIndexOprosa);
			ModelToVModelDeviceParametersReserve        (ref fakeIndexOprosa);
			ModelToVModelDeviceParametersTsOprosa       (ref fakeIndexOprosa);
			_viewModel.ChannelsAdressing.UpdateParameters();
			_viewModel.ChannelsAdressing.NotCheckAddresses = false;
			_viewModel.ChannelsAdressing.CheckAllAddressing();
			// Links between devices are resolved last. The LogicDO lookups search
			// ChannelsAdressing.ParametersAdressing, which is only complete after UpdateParameters
			// above.
			ModelToVModelDevicesSumInternal();
			ModelToVModelDevicesT54();
			ModelToVModelDevicesLogicDO();
		}

		/// <summary>
		/// With no SP entry, the given RTU slot becomes 0xffff, and Address is reset to 0 only for
		/// slot 0. For example, table_index 1 with tu null sets AddressesRtu[1] to 0xffff and keeps
		/// Address. With an entry, the slot gets tu_index and the address and setpoint come from
		/// the entry.
		/// </summary>
		public override void ModelToVModelDeviceParameterSpAddress(ViewModel.ParameterAddress                       parameter,
															ushort                                    tu_index,
															Model.Tconvert_adress_SP                  tu,
															byte                                      table_index)
		{
			if (tu                                  == null)
			{
				parameter.AddressesRtu[table_index] = 0xffff;
				if (table_index                     == 0)
				{
					parameter.Address               = 0x0;
				}
			}
			else
			{
				ViewModel.ParameterAddressSp parameterVM = (ViewModel.ParameterAddressSp) parameter;
				parameterVM.AddressesRtu[table_index] = tu_index;
				parameterVM.Address                 = tu.adress_TU;
				parameterVM.SetPointValue           = tu.ustavka_to_device;
			}
		}

		/// <summary>
		/// Writes the poll delay into the port block; ModelToVModelDeviceMainTimeBeforePoll reads
		/// the same field.
		/// </summary>
		public virtual void VModelToModelDeviceTimeBeforePoll(Model.Theading_device                             heading_device,
														  ViewModel.Device                              device)
		{
			heading_device.port.time_before_opros   =  device.TimeBeforePoll;
		}

		/// <summary>
		/// Port is replaced by a new Model.TDevice before any step writes. This direction also
		/// writes the device type, which the reading direction does not touch.
		/// </summary>
		public override void VModelToModelDeviceMain(Model.Theading_device                    heading_device,
													 ViewModel.Device                         device)
		{
			heading_device.Port                     = new Model.TDevice();
			VModelToModelDeviceDescription                  (heading_device, device);
			VModelToModelDevicePort                         (heading_device, device);
			VModelToModelDeviceTimeoutAfterReceive          (heading_device, device);
			VModelToModelDeviceDisablePoll                  (heading_device, device);
			VModelToModelDeviceEnable101                    (heading_device, device);
			VModelToModelDeviceSynch                        (heading_device, device);
			VModelToModelDeviceFarDeviceMaskOr              (heading_device, device);
			VModelToModelDeviceDisableTsOprosa              (heading_device, device);
			VModelToModelDeviceType                         (heading_device, device);
			VModelToModelDeviceIec101                       (heading_device, device);
			// A reserve device reads its start addresses and counts from the device it backs.
			ViewModel.Device virtualDevice = device;
			VModelToModelDeviceReserve                      (heading_device, device, ref virtualDevice);
			// Start addresses and counts must follow VModelToModelDeviceReserve, because that call
			// may swap virtualDevice for the device being backed up, and these steps read from it.
			VModelToModelDeviceStartAdrParameters           (heading_device, device, virtualDevice);
			VModelToModelDeviceNumParameters                (heading_device, device, virtualDevice);
			VModelToModelDevicePassword                     (heading_device, device);
			VModelToModelDeviceTimeBeforePoll               (heading_device, device);
			VModelToModelDeviceEthernet                     (heading_device, device);
			VModelToModelDeviceSpecific                     (heading_device, device);
		}

		/// <summary>
		/// SumInternal, LogicDO and KeyDO get a fixed port number: port_number for the settings
		/// version plus 3. For example, a port_number of 4 stores 7. Other types store the Index of
		/// the descriptor equal to device.Port, or 0 when device.Port is not among the descriptors.
		/// </summary>
		public override void VModelToModelDevicePort(Model.Theading_device                      heading_device, 
													 ViewModel.Device                           device)
		{
			if(device.Type                          == ViewModel.TypePollingDeviceEnum.SumInternal ||
				device.Type                         == ViewModel.TypePollingDeviceEnum.LogicDO ||
				device.Type                         == ViewModel.TypePollingDeviceEnum.KeyDO)
			{
				heading_device.port.port            =  (byte) (Model.Encs3mV3Constants.port_number( _viewModel.SettingsVersion ) + 2 + 1);
				return;
			}

			List<ViewModel.EnumDescriptor> descriptors  = ViewModel.Encs3mV2Features.GetListDeviceInterfacePort(this._viewModel, device);

			int index_port                          = descriptors.IndexOf(device.Port);
			heading_device.port.port                = (byte) (index_port >= 0 ? descriptors[index_port].Index : 0);
		}

		/// <summary>
		/// Encodes one summing TS. Each input becomes its first RTU address, plus 0x8000 when
		/// inverted. A time_deistvie value other than 0 or 1 leaves Adr_element empty and deistvie
		/// unchanged.
		/// </summary>
		public override void VModelToModelDeviceSumInternalTsSettingInternalParameter(ViewModel.SumInternalDeviceParameterAddressTs parameterVM,
																					  Model.TSequence_internal_TC parameterM)
		{
			parameterM.init_TC                      =  0;
			parameterM.invert_input_TC              =  Convert.ToByte(parameterVM.InversionParameters);
			parameterM.invert_output_TC             =  Convert.ToByte(parameterVM.InversionResult);
			parameterM.time_deistvie                =  Convert.ToByte(parameterVM.Type);
			parameterM.Adr_element                  = new List<ushort>();
			if (parameterM.time_deistvie            == 0)
			{
				parameterM.deistvie                 =  Convert.ToByte(parameterVM.LogicalType);
				if (parameterM.deistvie             == 4)
				{
					// The parameter's own index is its position among the type-4 summing
					// parameters of all main devices, in device order. Reading skips this first
					// element.
					List<ViewModel.ParameterAddress> parametersids = new List<ViewModel.ParameterAddress>();
					foreach(ViewModel.Device dev in _viewModel.Devices.ListDevices)
					{
						parametersids.AddRange(dev.Parameters.Where(p => p is ViewModel.SumInternalDeviceParameterAddressTs && ((ViewModel.SumInternalDeviceParameterAddressTs)p).LogicalType == 4).ToList());
					}

					// Type 4 always has three elements: own index, then two inputs. A missing
					// input is padded with 0xffff, so one input gives [index, input, 0xffff].
					parameterM.num_internal_TC          =  3;
					parameterM.Adr_element.Add((byte)parametersids.IndexOf(parameterVM));
					for(int index_son                   = 0; index_son < 2; index_son++)
					{
						if (index_son                   < parameterVM.ListInputParameters.Count)
						{
							ushort adr                  =  parameterVM.ListInputParameters[index_son].InputParameter.AddressesRtu[0];
							if (parameterVM.ListInputParameters[index_son].IsInverse)
							{
								// For example, input address 5 marked inverse is stored as 0x8005.
								// Reading splits it back at bit 15.
								adr                     += 0x8000;
							}
							parameterM.Adr_element.Add( adr );
						}
						else
						{
							parameterM.Adr_element.Add(0xffff);
						}
					}
				}
				else
				{
					// get_TC_from_TC_oprosa is 1 only when the first input is a TsOprosa
					// parameter. Inputs are written in list order until the list ends or
					// max_support_device for the settings version is reached.
					parameterM.num_internal_TC      =  (byte) (parameterVM.ListInputParameters?.Count);
					parameterM.get_TC_from_TC_oprosa=  (byte)(parameterVM.ListInputParameters?.FirstOrDefault()?.InputParameter?.ParameterType == ViewModel.ParameterTypeEnum.TsOprosa ? 1 : 0);
					for(int index                	=  0; index < Model.Encs3mV3Constants.max_support_device(_viewModel.SettingsVersion); index++)
					{
						if(index                    >= parameterVM.ListInputParameters.Count)
						{
							break;
						}
						ushort adr                  =  parameterVM.ListInputParameters[index].InputParameter.AddressesRtu[0];
						if(parameterVM.ListInputParameters[index].IsInverse)
						{
							adr                     += 0x8000;
						}
						parameterM.Adr_element.Add( adr );
					}
				}
			}
			else if(parameterM.time_deistvie        == 1)
			{
				// The delay form always has two elements: the single input, or 0xffff when there
				// is none, followed by DelayTime.
				parameterM.num_internal_TC          =  2;
				parameterM.deistvie                 =  Convert.ToByte(parameterVM.DelayType);
				parameterM.get_TC_from_TC_oprosa    =  0;
				if(parameterVM.ListInputParameters.Count > 0)
				{
					ushort adr                      =  parameterVM.ListInputParameters[0].InputParameter.AddressesRtu[0];
					if(parameterVM.ListInputParameters[0].IsInverse)
					{
						adr                         += 0x8000;
					}
					parameterM.Adr_element.Add( adr );
				}
				else
				{
					parameterM.Adr_element.Add(0xffff);
				}
				parameterM.Adr_element.Add(parameterVM.DelayTime);
			}
		}

		/// <summary>
		/// Creates the TI block if it is missing and rebuilds SPConfig from the device's TiTs
		/// parameters in order. num_TI_TC is the full parameter count, but only the first 64
		/// entries are added. password[0] is also set to that count.
		/// </summary>
		public virtual void VModelToModelDeviceLogicDOTiTsSetting(ViewModel.LogicDODevice                   device,
																  Model.Theading_device                     heading_device)
		{
			if(heading_device.LogicDODeviceIntrnlTiFromTU == null)
			{
				heading_device.LogicDODeviceIntrnlTiFromTU = new Model.Tintrnl_TI_fromTU();
			}
			List<ViewModel.LogicDODeviceParameterAddressTiTs> parametersVM = device.Parameters.Where( p => p is ViewModel.LogicDODeviceParameterAddressTiTs ).Select( p => (ViewModel.LogicDODeviceParameterAddressTiTs) p).ToList();
			heading_device.LogicDODeviceIntrnlTiFromTU.num_TI_TC = (byte) parametersVM.Count;
			heading_device.LogicDODeviceIntrnlTiFromTU.SPConfig   = new List<Model.TSPConfig>();
			for(int index                           = 0; index < parametersVM.Count; index++)
			{
				if(index                            < 64)
				{
					Model.TSPConfig             parameterM                          =  new Model.TSPConfig();
					ViewModel.LogicDODeviceParameterAddressTiTs parameterVM         =  parametersVM[index];
					// An unbound measurement is stored as address 0xffff, which reading treats as unbound.
					parameterM.out_adr                  =  (parameterVM.Ti == null ? (ushort)0xffff : parameterVM.Ti.AddressesRtu[0]);
					parameterM.module                   =  Convert.ToByte(parameterVM.Module);
					parameterM.float_group              =  (byte)                         parameterVM.ValueTypeIndex;
					parameterM.sign                     =  (byte)                         parameterVM.SignIndex;
					parameterM.mode                     =                                 parameterVM.ModeIndex;
					parameterM.thershold_hi             =                                 parameterVM.ThersholdHi;
					parameterM.thershold                =                                 parameterVM.Thershold;
					parameterM.histeresis               =                                 parameterVM.Histeresis;
					heading_device.LogicDODeviceIntrnlTiFromTU.SPConfig.Add(parameterM);
				}
			}
			heading_device.password[ 0 ]            =  (byte) parametersVM.Count;
		}

		/// <summary>
		/// Creates the starter block if it is missing and rebuilds one TstarterTU per LogicTuTs
		/// parameter, keeping at most 64 entries while num_summ_TC holds the full count.
		/// </summary>
		public virtual void VModelToModelDeviceLogicDOLogicTuTsSetting(ViewModel.LogicDODevice                   device,
																	   Model.Theading_device                     heading_device)
		{
			if(heading_device.LogicDODeviceIntrnlStarterTU == null)
			{
				heading_device.LogicDODeviceIntrnlStarterTU = new Model.Tintrnl_starterTU();
			}
			List<ViewModel.LogicDODeviceParameterAddressLogicTuTs> parametersVM = device.Parameters.Where( p => p is ViewModel.LogicDODeviceParameterAddressLogicTuTs ).Select( p => (ViewModel.LogicDODeviceParameterAddressLogicTuTs) p).ToList();
			heading_device.LogicDODeviceIntrnlStarterTU.num_summ_TC = (byte) parametersVM.Count;
			heading_device.LogicDODeviceIntrnlStarterTU.starterTU   = new List<Model.TstarterTU>();
			for(int index                           =  0; index < parametersVM.Count; index++)
			{
				if(index                            < 64)
				{
					Model.TstarterTU            parameterM                          =  new Model.TstarterTU();
					ViewModel.LogicDODeviceParameterAddressLogicTuTs parameterVM    =  parametersVM[index];
					// Unbound links are stored as 0xffff. Bound ones use the RTU address from the table
					// slot chosen in the view model.
					parameterM.out_adr_TCdevice         =  parameterVM.TsDevice == null    ? (ushort)0xffff : parameterVM.TsDevice.AddressesRtu[ 0 ];
					parameterM.invert_TCdevice          =  Convert.ToByte(parameterVM.InvertTsDevice);
					parameterM.out_adr_TCmust_be        =  parameterVM.TsMustBe == null    ? (ushort)0xffff : parameterVM.TsMustBe.AddressesRtu[ 0 ];
					parameterM.invert_TCmust_be         =  Convert.ToByte(parameterVM.InvertTsMustBe);
					// Reading picks its search slot from use_reserv_table_TUon, stored just below.
					// Taking the address from the same slot lets the lookup find the parameter
					// again.
					parameterM.adr_TU_on                =  parameterVM.TuOn == null        ? (ushort)0xffff : parameterVM.TuOn.AddressesRtu[ parameterVM.TuOnAddressRtuTableIndex ];
					parameterM.ignore_TUon              =  Convert.ToByte(!parameterVM.UseTuOn);
					parameterM.use_reserv_table_TUon    =  parameterVM.TuOnAddressRtuTableIndex;
					parameterM.use_table_TUon_TABLEoff  =  parameterVM.TuOnTableIndex;
					parameterM.invert_TUon              =  Convert.ToByte(parameterVM.InvertTuOn);
					parameterM.use_ustavka_when_TUon    =  Convert.ToByte(parameterVM.TuOnOutTypeIndex);
					parameterM.adr_TU_off               =  parameterVM.TuOff == null       ? (ushort)0xffff : parameterVM.TuOff.AddressesRtu[ parameterVM.TuOffAddressRtuTableIndex ];
					parameterM.ignore_TUoff             =  Convert.ToByte(!parameterVM.UseTuOff);
					parameterM.use_reserv_table_TUoff   =  parameterVM.TuOffAddressRtuTableIndex;
					// This is the reverse mapping read back at the matching line of
					// ModelToVModelDeviceLogicDOLogicTuTsSetting: view table 0 is stored as 1, and
					// view table 1 is stored as 0.
					parameterM.use_table_TUoff_TABLEon  =  (ushort) (parameterVM.TuOffTableIndex <= 0 ? 1 : 0);
					parameterM.invert_TUoff             =  Convert.ToByte(parameterVM.InvertTuOff);
					parameterM.use_ustavka_when_TUoff   =  Convert.ToByte(parameterVM.TuOffOutTypeIndex);
					heading_device.LogicDODeviceIntrnlStarterTU.starterTU.Add(parameterM); 
				}
			}
		}

		/// <summary>
		/// Creates the TS block if it is missing and stores each TuTs parameter's set time in
		/// order, at most 64, while num_TU_TC holds the full count.
		/// </summary>
		public virtual void VModelToModelDeviceLogicDOTuTsSetting(ViewModel.LogicDODevice                   device,
																  Model.Theading_device                     heading_device)
		{
			if(heading_device.LogicDODeviceIntrnlTsFromTU == null)
			{
				heading_device.LogicDODeviceIntrnlTsFromTU = new Model.Tintrnl_TC_fromTU();
			}
			List<ViewModel.LogicDODeviceParameterAddressTuTs> parametersVM = device.Parameters.Where( p => p is ViewModel.LogicDODeviceParameterAddressTuTs ).Select( p => (ViewModel.LogicDODeviceParameterAddressTuTs) p).ToList();
			heading_device.LogicDODeviceIntrnlTsFromTU.num_TU_TC    = (byte) parametersVM.Count;
			heading_device.LogicDODeviceIntrnlTsFromTU.time_of_set_ts = new List<ushort>();
			for(int index                           = 0; index < parametersVM.Count; index++)
			{
				if(index                            < 64)
				{
					heading_device.LogicDODeviceIntrnlTsFromTU.time_of_set_ts.Add(parametersVM[index].timeOfSet);
				}
			}
		}

		/// <summary>
		/// Each step fills its own block, so this order differs from reading without changing the
		/// result.
		/// </summary>
		public virtual void VModelToModelDeviceLogicDO(Model.Theading_device                    heading_device,
													   ViewModel.LogicDODevice                  device)
		{
			VModelToModelDeviceLogicDOTiTsSetting       (device, heading_device);
			VModelToModelDeviceLogicDOTuTsSetting       (device, heading_device);
			VModelToModelDeviceLogicDOLogicTuTsSetting  (device, heading_device);
		}

		/// <summary>
		/// Picks the writer for the device's type, and each cast relies on the type matching the
		/// view-model class. Types with no branch here write nothing specific.
		/// </summary>
		public override void VModelToModelDeviceSpecific(Model.Theading_device                  heading_device,
														 ViewModel.Device                       device)
		{
			if(device.Type                                        == ViewModel.TypePollingDeviceEnum.Goose)
			{
				VModelToModelDeviceGooseSubscriber              (heading_device, (ViewModel.GooseDevice) device);
				VModelToModelDeviceGooseSubscriberExternalParameters(heading_device, (ViewModel.GooseDevice) device);
			}
			else if(device.Type                               == ViewModel.TypePollingDeviceEnum.ModbusIed)
			{
				VModelToModelDeviceModbusIed                    (heading_device, (ViewModel.ModbusDevice) device);
			}
			else if(device.Type == ViewModel.TypePollingDeviceEnum.A1800)
			{
				VModelToModelDeviceA1800				        (heading_device, (ViewModel.A1800Device) device);
			}
			else if(device.Type == ViewModel.TypePollingDeviceEnum.Sirius)
			{
				VModelToModelDeviceSirius				        (heading_device, (ViewModel.SiriusDevice) device);
			}
			else if(device.Type                               == ViewModel.TypePollingDeviceEnum.Ecs)
			{
				this.VModelToModelDevice_Iec101                 (heading_device, (ViewModel.Iec101Device) device);
			}
			else if(device.Type                               == ViewModel.TypePollingDeviceEnum.Iec103Ied)
			{
				VModelToModelDeviceIec103                       (heading_device, (ViewModel.Iec103Device) device);
			}
			else if(device.Type == ViewModel.TypePollingDeviceEnum.SumInternal)
			{
				VModelToModelDeviceSumInternal                  (heading_device, (ViewModel.SumInternalDevice) device);
			}
			else if(device.Type == ViewModel.TypePollingDeviceEnum.Ce6850m)
			{
				VModelToModelDeviceCe6850m                      (heading_device, (ViewModel.Ce6850mDevice) device);
			}
			else if(device.Type == ViewModel.TypePollingDeviceEnum.T54)
			{
				VModelToModelDeviceT54                          (heading_device, (ViewModel.T54Device) device);
			}
			else if(device.Type == ViewModel.TypePollingDeviceEnum.Mercury20X)
			{
				VModelToModelDeviceMercury20X                   (heading_device, (ViewModel.Mercury20XDevice) device);
			}
			else if(device.Type                               == ViewModel.TypePollingDeviceEnum.Iec61850)
			{
				VModelToModelDeviceIec61850                     (heading_device, (ViewModel.Iec61850Device) device);
			}
			else if(device.Type                               == ViewModel.TypePollingDeviceEnum.LogicDO)
			{
				VModelToModelDeviceLogicDO                      (heading_device, (ViewModel.LogicDODevice) device);
			}
		    // Ecs is the only type that skips the general parameter writer. Every other type,
		    // including those with no branch above, runs it.
		    if(device.Type                                    != ViewModel.TypePollingDeviceEnum.Ecs)
			{
				VModelToModelDeviceParameters                   (heading_device, device);
			}
		}

		/// <summary>
		/// Writes an SP parameter into the table entry indexed by its first RTU address. The value
		/// 65535 means unbound, and an index beyond the table is skipped, so neither case writes
		/// anything. lokal_adr receives the device index cast to byte.
		/// </summary>
		public override void VModelToModelDeviceParametersSpParameterMain(ViewModel.Device                            device,
																   ViewModel.ParameterAddress              parameter,
															ObservableCollection<Model.Tconvert_adress_SP> convert_adress)
		{
			if (parameter.AddressesRtu[0]           == 65535)
			{
				return;
			}

			if (parameter.AddressesRtu[0]           >= convert_adress.Count)
			{
				return;
			}

			Model.Tconvert_adress_SP tu             = convert_adress[parameter.AddressesRtu[0]];
			tu.lokal_adr                            = (byte)device.DeviceIndex;
			tu.adress_TU                            = parameter.Address;
			tu.ustavka_to_device                    = ((ViewModel.ParameterAddressSp)parameter).SetPointValue;
		}

		/// <summary>
		/// Writes the same data through the second RTU address, but only when the parameter has
		/// more than one. A parameter bound in both slots thus fills two table entries with
		/// identical contents.
		/// </summary>
		public override void VModelToModelDeviceParametersSpParameterAddressSecond(ViewModel.Device                            device,
															ViewModel.ParameterAddress              parameter,
															ObservableCollection<Model.Tconvert_adress_SP> convert_adress)
		{
			if (parameter.AddressesRtu.Count        > 1)
			{
					if (parameter.AddressesRtu[1]   == 65535)
					{
						return;
					}

					if (parameter.AddressesRtu[1]   >= convert_adress.Count)
					{
						return;
					}

					Model.Tconvert_adress_SP tu     = convert_adress[parameter.AddressesRtu[1]];
					tu.lokal_adr                    = (byte)device.DeviceIndex;
					tu.adress_TU                    = parameter.Address;
					tu.ustavka_to_device            = ((ViewModel.ParameterAddressSp)parameter).SetPointValue;
			}
		}
    }
}
