/*
 * Reads and writes two kinds of internal devices: the TS rule lists of summing devices and the
 * DO/DI address list of internal devices. It also rebuilds the channel-addressing parameter list
 * when a model is loaded. Addresses are stored in the record as the first RTU address of a
 * parameter. When reading, each address is matched back to a used parameter of the right type, and
 * an address with no match is dropped or left null. ModelToVModelDeviceParameters fills the
 * addressing list first and links sum-internal and internal devices only at the end, because the
 * internal DI lookup searches that list.
 */
namespace PeldeZa.Devices.Encm.Encm3V5
{
	using System;
	using System.Linq;
	using System.Windows;
	using PeldeZa.Devices.Encm.Encm3V5.Model;
	using PeldeZa.Devices.Encm.Encm3V5.ViewModel;
	using PeldeZa.Extensions;

	public class Encm3V5v09Parser : Encm3V5v08Parser
	{
		#region Модель->вьюмодель
		// from Model to ViewModel
		public override void ModelToVModelDeviceSumInternalTsSetting(SumInternalDevice device, Theading_device heading_device)
		{
			// Three limits bound the loop: the stored rule count, the stored list length and
			// num_TC. When SumDevice is null the lifted comparisons are false, so no rules are
			// read.
			for (int i = 0; i < heading_device.SumDevice?.summ_TC.num_summ_TC && i < heading_device.SumDevice?.summ_TC.index_Sequence_internal_TC.Count && i < heading_device.num_TC; i++)
			{
				var parameter = heading_device.SumDevice?.summ_TC.index_Sequence_internal_TC[i];
				// Rule i is written into ParametersLogicDI[i], so the view list needs at least as
				// many entries as rules are read.
				var parameterVM = (SumInternalDeviceParameterAddressTs)device.ParametersLogicDI[i];
				parameterVM.Type = parameter.time_deistvie;
				parameterVM.LogicalType = parameter.deistvie;
				// LogicalType and DelayType both come from deistvie. Which of them is used depends
				// on Type.
				parameterVM.DelayType = parameter.deistvie;
				parameterVM.InversionParameters = Convert.ToBoolean(parameter.invert_input_TC);
				parameterVM.InversionResult = Convert.ToBoolean(parameter.invert_output_TC);
				parameterVM.SourceParameters = parameter.get_TC_from_TC_oprosa;
				bool flagDone = false;

				var elementIndex = -1;
				foreach (var element in parameter.Adr_element)
				{
					elementIndex++;
					// In a delay rule (time_deistvie 1), element 0 is the input address and
					// element 1 is the delay time, so the scan stops at the delay. The position is
					// taken from the loop counter elementIndex.
					if (parameter.time_deistvie == 1 && elementIndex == 1)
					{
						parameterVM.DelayTime = element;
						break;
					}

					flagDone = false;
					// Sources are looked up across main and reserve devices. Only used parameters
					// of the rule's source type are checked, and the first whose first RTU address
					// equals the element is added. An element with no match adds nothing.
					var listReserveDevices = _viewModel.Devices.ListDevices.Concat(_viewModel.Devices.ListReserveDevices).ToList();
					foreach (var dev in listReserveDevices)
					{
						foreach (var sourceParam in dev.Parameters.Where(p => p.ParameterType == parameterVM.SourceParametersType).Where(p => p.IsUse))
						{
							if (sourceParam.AddressesRtu[0] == element)
							{
								parameterVM.ListInputParameters.Add(
										new SumInternalDeviceInputParameter()
										{
											InputParameter = sourceParam,
										});
								flagDone = true;
								break;
							}
						}

						if (flagDone)
						{
							break;
						}
					}
				}
			}
		}

		public virtual void ModelToVModelDeviceInternalDI(InternalDevice device, Theading_device heading_device)
		{
			for (var i = 0; i < device.ListParametersDO_DI.Count; i++)
			{
				var parameters = _viewModel.ChannelsAdressing.ParametersAdressing.
					Where(p => p.ParameterType == ParameterTypeEnum.Ts).Where(p => p.IsUse).ToList();
				// Entries beyond the stored address count keep their current Parameter. An address
				// that matches no used Ts parameter sets it to null.
				if (i < heading_device.InternalDioDevice.sequence_internal_TU.Adr_element.Count)
				{
					device.ListParametersDO_DI[i].Parameter =
						parameters.Where(p => p.AddressesRtu[0] == heading_device.InternalDioDevice.sequence_internal_TU.Adr_element[i]).ToList().FirstOrDefault();
				}
			}
		}

		public virtual void ModelToVModelDevicesInternal()
		{
			// Model records and Internal view devices are paired by position. Any extra on either
			// side is skipped.
			var modelDevices = _model.heading_devices.Where(d => d.type_device == 23 && d.name_device == 0).ToList();
			var viewDevices = _viewModel.Devices.ListDevices.Where(d => d.Type == TypePollingDeviceEnum.Internal).ToList();

			for (int i = 0; i < modelDevices.Count; i++)
			{
				if (i < viewDevices.Count)
				{
					ModelToVModelDeviceInternalDI((InternalDevice)viewDevices[i], modelDevices[i]);
				}
			}
		}

		public override void ModelToVModelDeviceParameters()
		{
			int parameter, analog, counter, virtTU, counterEth;
			parameter = analog = counterEth = virtTU = counter = 0;
			if (reCreate)
			{
				// With reCreate a new ChannelsAdressing object is built. Otherwise only its
				// parameter list is emptied and the same object is kept.
				_viewModel.ChannelsAdressing = new ChannelsAdressing(_viewModel);
			}
			else
			{
				_viewModel.ChannelsAdressing.ParametersAdressing.Clear();
			}

			_viewModel.ChannelsAdressing.ListChannelName.Clear();
			_viewModel.ChannelsSetting.Channels.Select(c => c.Name).ForEach(n => _viewModel.ChannelsAdressing.ListChannelName.Add(n));
			// Address checks are off while the lists fill and run once through CheckAllAddressing
			// after UpdateParameters.
			_viewModel.ChannelsAdressing.NotCheckAddresses = true;
			// The counters start at zero and pass by ref through all three steps, so counterEth
			// carries on from the main devices into reserve and TsOprosa.
			ModelToVModelDeviceParametersMain(ref virtTU, ref parameter, ref counter, ref analog, ref counterEth);
			ModelToVModelDeviceParametersReserve(ref counterEth);
			ModelToVModelDeviceParametersTsOprosa(ref counterEth);

			_viewModel.ChannelsAdressing.UpdateParameters();
			_viewModel.ChannelsAdressing.NotCheckAddresses = false;
			_viewModel.ChannelsAdressing.CheckAllAddressing();
			ModelToVModelDevicesSumInternal();
			// The internal DI lookup searches ParametersAdressing, so it must follow the fill
			// above.
			ModelToVModelDevicesInternal();
		}
		#endregion Модель->вьюмодель

		#region Вью модель->модель
		public override void VModelToModelDeviceSumInternalTsSettingInternalParameter(SumInternalDeviceParameterAddressTs parameterVM, TSequence_internal_TC parameterM)
		{
			parameterM.init_TC = 0;
			parameterM.invert_input_TC = Convert.ToByte(parameterVM.InversionParameters);
			parameterM.invert_output_TC = Convert.ToByte(parameterVM.InversionResult);
			parameterM.time_deistvie = Convert.ToByte(parameterVM.Type);

			// For a logic rule (0), the input count is masked to a byte, and the TsOprosa flag is
			// taken from the first input only. For a delay rule (1), the count is fixed at 2. For
			// any other Type these three fields are not set.
			if (parameterM.time_deistvie == 0)
			{
				parameterM.num_internal_TC = (byte)(parameterVM.ListInputParameters.Count & 0xFF);
				parameterM.deistvie = Convert.ToByte(parameterVM.LogicalType);
				parameterM.get_TC_from_TC_oprosa =
					(byte)((parameterVM.ListInputParameters.FirstOrDefault()?.InputParameter?.ParameterType == ParameterTypeEnum.TsOprosa) ? 1 : 0);
			}
			else if (parameterM.time_deistvie == 1)
			{
				parameterM.num_internal_TC = 2;
				parameterM.deistvie = Convert.ToByte(parameterVM.DelayType);
				parameterM.get_TC_from_TC_oprosa = 0;
			}

			parameterM.Adr_element = new System.Collections.Generic.List<UInt16>();
			if (parameterM.time_deistvie == 0)
			{
				// Only the first max_support_device inputs get addresses. num_internal_TC still
				// holds the full input count, so it can exceed the list length.
				for (int i = 0; i < Encm3V5Constants.max_support_device(_viewModel.SettingsVersion); i++)
				{
					if (i < parameterVM.ListInputParameters.Count)
					{
						parameterM.Adr_element.Add(parameterVM.ListInputParameters[i].InputParameter.AddressesRtu[0]);
					}
				}
			}
			else if (parameterM.time_deistvie == 1)
			{
				// A delay rule stores the input address, or 0xFFFF when it has none, followed by
				// the delay. For example, input 17 with delay 500 gives [17, 500], the layout the
				// reader expects with the delay at element 1.
				if (parameterVM.ListInputParameters.Count > 0)
				{
					parameterM.Adr_element.Add(parameterVM.ListInputParameters[0].InputParameter.AddressesRtu[0]);
				}
				else
				{
					parameterM.Adr_element.Add(0xFFFF);
				}
				parameterM.Adr_element.Add(parameterVM.DelayTime);
			}
		}

		public override void VModelToModelDeviceSumInternalTsSetting(SumInternalDevice device, Theading_device heading_device)
		{
			if (heading_device.SumDevice == null)
			{
				heading_device.SumDevice = new TSumInternalDevice();
			}
			// summ_TC is always rebuilt, so rules left over from an earlier save are dropped.
			heading_device.SumDevice.summ_TC = new Tsumm_TC();
			// The count covers only used parameters, and the list below holds only the used
			// parameters up to 64. The count is reduced to a byte, so 256 used parameters would be
			// stored as 0.
			heading_device.SumDevice.summ_TC.num_summ_TC = (byte)(device.ParametersDI.Count(x => x.IsUse) & 0xFF);
			heading_device.SumDevice.summ_TC.index_Sequence_internal_TC = new System.Collections.Generic.List<TSequence_internal_TC>();

			var usedDI = device.ParametersDI.Where(x => x.IsUse).ToList();
			for (int i = 0; i < 64; i++)
			{
				if (i < usedDI.Count)
				{
					TSequence_internal_TC parameter = new TSequence_internal_TC();
					var parameterVM = (SumInternalDeviceParameterAddressTs)usedDI[i];
					VModelToModelDeviceSumInternalTsSettingInternalParameter(parameterVM, parameter);

					heading_device.SumDevice?.summ_TC.index_Sequence_internal_TC.Add(parameter);
				}
			}
		}

		// from ViewModel to Model
		public virtual void VModelToModelDeviceInternalDI(Theading_device heading_device, InternalDevice Device)
		{
			// The DIO block is recreated on every save. The count is cast to a byte, so 256
			// entries would be stored as 0.
			heading_device.InternalDioDevice = new TInternalDioDevice();
			heading_device.InternalDioDevice.sequence_internal_TU = new TSequence_internal_TU();
			heading_device.InternalDioDevice.sequence_internal_TU.num_internal_TU = (byte)Device.ListParametersDO_DI.Count;
			heading_device.InternalDioDevice.sequence_internal_TU.Adr_element = new System.Collections.Generic.List<ushort>();

			var parametersTsAll = Device.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Ts).ToList();
			// The fallback addresses are the device's last N Ts parameters, where N is the number
			// of DO/DI entries. With 10 Ts parameters and 4 entries these are Ts 6 to 9, so entry
			// 2 with no selection gets the address of Ts 8.
			var parametersTsEmpty = parametersTsAll.Skip(parametersTsAll.Count - Device.ListParametersDO_DI.Count).ToList();

			for (var i = 0; i < Device.ListParametersDO_DI.Count; i++)
			{
				var adress = Device.ListParametersDO_DI[i].Parameter == null ?
					parametersTsEmpty[i].AddressesRtu[0] : Device.ListParametersDO_DI[i].Parameter.AddressesRtu[0];
				heading_device.InternalDioDevice.sequence_internal_TU.Adr_element.Add(adress);
			}
		}

		public override void VModelToModelDeviceInternal(Theading_device heading_device, InternalDevice device)
		{
			// InternalTuType is stored in the ignorVLAN field of the port record. The port must
			// already exist, as VModelToModelDeviceMain creates it first.
			heading_device.port.ignorVLAN = device.InternalTuType;
			VModelToModelDeviceInternalDI(heading_device, device);
		}
		#endregion Вью модель->модель
	}
}
