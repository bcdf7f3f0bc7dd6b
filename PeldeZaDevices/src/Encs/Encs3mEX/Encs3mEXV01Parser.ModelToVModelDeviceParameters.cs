/*
 * Fills the view model's channel-addressing parameters from the device configuration model.
 * ModelToVModelDeviceParameters resets the addressing view and then walks three groups in turn:
 * main devices, reserve devices and extra polling-TS parameters. Running counters indexTC,
 * indexTI, indexTU, indexSP and indexTC_opr are passed by ref, so each mapped parameter takes the
 * next global slot across all devices. Within each device, parameters are split by ParameterType.
 * TS and TI are filtered by the heading's positional select flags, while TU and SP are mapped in
 * full, with SP matched against both the main and the reserve conversion tables. Address checking
 * runs once, after everything is filled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PeldeZa.Devices.Encs.Encs3mEX.Model;
using PeldeZa.Devices.Encs.Encs3mEX.ViewModel;
using PeldeZa.Extensions;

namespace PeldeZa.Devices.Encs.Encs3mEX
{
	public partial class Encs3mEXV01Parser : Encs3mEXParser
	{
		#region Парсинг конфигурации в модель отображения
		// Заполнение параметров вью модели из модели редактируемого типа данных
		// для типа параметров ТС
		// indexTC - глобальный порядковый номер параметра ТС
		public virtual void ModelToVModelDeviceParametersAnyTs(Device device, Theading_device heading_device, ref int indexTC, ref int indexTI, ref int indexTU, ref int indexSP)
		{
            // если параметры заданного устройства ТС
            List<ParameterAddress> deviceParameters = device.Parameters
                .Where(p => p.ParameterType == ParameterTypeEnum.Ts).ToList();

            // j indexes both the filtered TS list and heading_device.select_TC, so flag j applies
            // to the j-th TS parameter of this device.
            for (int j = 0; j < deviceParameters.Count; j++)
            {
                // если размер массива превышен, выход
                if (indexTC > 0x1000 || j >= heading_device.select_TC.Count) break; 

                if (heading_device.select_TC[j] == 1)
                {
                    // модель -> представление
                    ModelToVModelDeviceParameter(deviceParameters[j], _model.convert_table_TC, _model.groupTC_parameters, indexTC);
                    // The counter advances only for selected parameters, so unselected ones leave
                    // no gap in the global TC numbering.
                    ++indexTC;
                }
            }
		}

        // конфигурация -> представление (конечное)
        public virtual void ModelToVModelDeviceParametersAnyTi(Device device, Theading_device heading_device, ref int indexTC, ref int indexTI, ref int indexTU, ref int indexSP)
		{
            // если параметры заданного устройства ТИ
            List<ParameterAddress> deviceParameters = device.Parameters
                .Where(p => p.ParameterType == ParameterTypeEnum.Ti).ToList();

            for (int j = 0; j < deviceParameters.Count; j++)
            {
                // Same scheme as TS: the inclusive limit is 0x2000 and the flags come from
                // select_TI.
                if (indexTI > 0x2000 || j >= heading_device.select_TI.Count) break;

                if (heading_device.select_TI[j] == 1)
                {
                    //model --> view
                    ModelToVModelDeviceParameterTi(deviceParameters, j, indexTI);
                    ++indexTI;
                }
            }
		}
        /// <summary>
        /// TU parameters have no heading selection, so every TU parameter of the device is mapped
        /// and counted until indexTU exceeds 0x0800; the counter itself is not passed to
        /// ModelToVModelDeviceParameterTu.
        /// </summary>
        public virtual void ModelToVModelDeviceParametersAnyTu(Device device, ref int indexTC, ref int indexTI, ref int indexTU, ref int indexSP)
		{
            List<ParameterAddress> deviceParameters = device.Parameters
             .Where(p => p.ParameterType == ParameterTypeEnum.Tu).ToList();

            for (int j = 0; j < deviceParameters.Count; j++)
            {
                if (indexTU > 0x0800) break;

                ModelToVModelDeviceParameterTu(device, deviceParameters, j);
                ++indexTU;
            }
        }
        
        /// <summary>
        /// Picks the conversion entry for Parameters[j] from entries already narrowed to this
        /// device. If the TU address cannot be set, it takes the first entry with the same address;
        /// for a reserve table (table_index &gt; 0) it matches by address and rank; otherwise it is
        /// positional. Returns null when nothing fits.
        /// </summary>
        public virtual Tconvert_adress_SP ModelToVModelDeviceParameterSpSpecificFindSP(Device device, List<ParameterAddress> Parameters, int j, List<Tconvert_adress_SP> ListTu, byte table_index)
        {
            ParameterAddress parameter = Parameters[j];

            if (!device.CanSetTuAddress)
            {
                // Reassigning the parameter only rebinds the local reference; the caller's list is
                // not changed.
                ListTu = ListTu.Where(p => p.adress_TU == parameter.Address).ToList();

                if (ListTu.Count > 0)
                    return ListTu.First();
            }
            else if (table_index > 0)
            {
                var matchingTu = ListTu.Where(p => p.adress_TU == parameter.Address).ToList();  // выборка соответствия TУ с заданным адресом

                if (matchingTu.Count > 0)
                {

                    // The parameter's rank among parameters sharing its address selects among
                    // matching entries. Example: the second of two parameters with address 5 gets
                    // rank 1; with entries [A, B] it gets B, and with only [A] it falls through to
                    // null.
                    var parameterList = Parameters.Where(p => p.Address == parameter.Address).ToList();
                    int ListParameterIndex = parameterList.IndexOf(parameter);

                    if (matchingTu.Count > ListParameterIndex)
                    {
                        return matchingTu[ListParameterIndex < 0 ? 0 : ListParameterIndex];
                    }
                }
                else if (parameter.Address == 0)
                {
                    // A zero-address parameter takes the first entry of this device whose
                    // adress_TU is used by no parameter in the list; repeated calls with address 0
                    // return the same entry.
                    for (int i = 0; i < ListTu.Count; i++)
                        if (Parameters.Where(p => p.Address == ListTu[i].adress_TU).ToList().Count == 0)
                            return ListTu[i];
                }
            }
            else
            {
                // Main table with settable addresses: entry j of this device's entries, by
                // position only.
                if (ListTu.Count > j)
                {
                    return ListTu[j];
                }
            }
            return null;
        }

        /// <summary>
        /// Writes the match back. AddressesRtu[table_index] gets the entry's index in the full
        /// table, or 0xffff when there is none. A miss clears Address only for table 0, so a
        /// reserve-table miss keeps the address set by the main pass.
        /// </summary>
        public virtual void ModelToVModelDeviceParameterSpAddress(ParameterAddress parameter, ushort tu_index, Tconvert_adress_SP tu, byte table_index)
        {
            if (tu == null)
            {
                parameter.AddressesRtu[table_index] = 0xffff;
                if (table_index == 0)
                    parameter.Address = 0;
            }
            else
            {
                parameter.AddressesRtu[table_index] = tu_index;
                parameter.Address = tu.adress_TU;
            }
        }
        // конфигурация -> представление
        public virtual void ModelToVModelDeviceParameterSpSpecific(Device device, List<ParameterAddress> Parameters, int j, System.Collections.ObjectModel.ObservableCollection<Tconvert_adress_SP> convert_adress, byte table_index)
        {
            ParameterAddress parameter = Parameters[j];

            // создали список для одного устройства
            List<Tconvert_adress_SP> ListTu = convert_adress.Where(p => p.lokal_adr == device.DeviceIndex).ToList();  // array

            Tconvert_adress_SP tu = ModelToVModelDeviceParameterSpSpecificFindSP(device, Parameters, j, ListTu, table_index);

            // IndexOf searches the whole collection, not ListTu, so the stored index is global
            // across all devices. When tu is null, this value is ignored and 0xffff is written
            // instead.
            ushort tu_index = (ushort)convert_adress.IndexOf(tu);


            // Найденная ТУ по индексу заносим в параметры
            ModelToVModelDeviceParameterSpAddress(parameter, tu_index, tu, table_index);

            // Every channel address of the SP parameter is enabled whether or not an entry was
            // found.
            parameter.ChannelAddresses.ForEach(c => c.Enable = true);
        }

        // конфигурация -> представление
        public virtual void ModelToVModelDeviceParameterSp(Device device, List<ParameterAddress> Parameters, int j)
        {
            ModelToVModelDeviceParameterSpSpecific(device, Parameters, j, _model.convert_table_SP.convert_adress_SP, 0);

            // Runs after the main-table pass, so the reserve lookup by address sees
            // parameter.Address as already overwritten by the main match.
            ModelToVModelDeviceParameterSpSpecific(device, Parameters, j, _model.convert_adress_table.reserv_convert_adress_SP.convert_adress_SP, 1);
        }

        public virtual void ModelToVModelDeviceParametersAnySp(Device device, ref int indexTC, ref int indexTI, ref int indexTU, ref int indexSP)
        {
            // Runs before the SP list is built, so any change it makes to device.Parameters is
            // reflected in the filter below.
            ModelToVModelDeviceNumParametersSp(device);
            List<ParameterAddress> deviceParameters = device.Parameters
                         .Where(p => p.ParameterType == ParameterTypeEnum.Sp).ToList();

            for (int j = 0; j < deviceParameters.Count; j++)
            {
                // The inclusive limit is 0x100.
                if (indexSP > 0x100) break;
                ModelToVModelDeviceParameterSp(device, deviceParameters, j);
                ++indexSP;
            }
        }
        // конфигурация -> представление
        public virtual void ModelToVModelDeviceParametersAny(Device device, Theading_device heading_device, ref int indexTC, ref int indexTI, ref int indexTU, ref int indexSP)
		{
			// параметры ТС заданного типа
			ModelToVModelDeviceParametersAnyTs(device,heading_device, ref indexTC, ref indexTI, ref indexTU, ref indexSP);
			// The order is TS, TI, TU, SP; all four counters are passed, but each method advances
			// only its own.
			ModelToVModelDeviceParametersAnyTi(device,heading_device, ref indexTC, ref indexTI, ref indexTU, ref indexSP);
			ModelToVModelDeviceParametersAnyTu(device, ref indexTC, ref indexTI, ref indexTU, ref indexSP);
			ModelToVModelDeviceParametersAnySp(device,ref indexTC, ref indexTI, ref indexTU, ref indexSP);
		}
		// конфигурация -> представление
		public virtual void ModelToVModelDeviceParametersMainAny(Device device, Theading_device heading_device, ref int indexTC, ref int indexTI, ref int indexTU, ref int indexSP)
		{
			// Для IEC101 и IEC104 свои функции
			if (device.IsUnLimitedParameters)
			{
				// Devices with unlimited parameters bypass heading_device and its select flags
				// entirely.
				this.ModelToVModelDeviceParametersIec101Ied(device, ref indexTC, ref indexTI, ref indexTU, ref indexSP);
			}
			else
			{
				ModelToVModelDeviceParametersAny(device, heading_device, ref indexTC, ref indexTI, ref indexTU, ref indexSP);
			}
		}
        // конфигурация -> представление
        public virtual void ModelToVModelDeviceParametersMain(ref int indexTC, ref int indexTI, ref int indexTU, ref int indexSP, ref int indexTC_opr)
        {
            // shift counts heading entries skipped because they are reserving, which maps view
            // device i to heading i+shift. Example: headings [A, R, B] with R reserving gives
            // device 0 → A and device 1 → B (shift 1).
            byte shift = 0;
            for (int i = 0; i < _viewModel.Devices.ListDevices.Count; i++)
            {
                Device device = _viewModel.Devices.ListDevices[i];

                // j only bounds how many skips can happen; the test itself uses i+shift, which
                // grows with each skip.
                for (int j = i + shift; j < _model.heading_devices.Count; j++)
                    if (_model.heading_devices[i + shift].IsReserving(i + shift))
                        shift++;
                    else
                        break;

                Theading_device heading_device = _model.heading_devices[i + shift];

                ModelToVModelDeviceParametersMainAny(device, heading_device, ref indexTC, ref indexTI, ref indexTU, ref indexSP);

                // In the main pass, each device with polling enabled contributes only its first
                // used TsOprosa parameter; the remaining ones are mapped later by
                // ModelToVModelDeviceParametersTsOprosa.
                if (!device.DisableTsOprosa)
                {
                    var deviceParameters = device.Parameters
                        .Where(p => p.ParameterType == ParameterTypeEnum.TsOprosa).Where(p => p.IsUse).ToList();

                    if (deviceParameters.Count > 0)
                    {
                        ModelToVModelDeviceParameterTsOprosa(deviceParameters[0], _model.convert_table_TC_opr, indexTC_opr);
                        ++indexTC_opr;
                    }
                }
            }
        }

        // конфигурация -> представление
        public virtual void ModelToVModelDeviceParametersReserve(ref int indexTC_opr)
        {
            // Reserve devices take one indexTC_opr slot each, after all main devices.
            for (int i = 0; i < _viewModel.Devices.ListReserveDevices.Count; i++)
            {
                Device device = _viewModel.Devices.ListReserveDevices[i];

                if (!device.DisableTsOprosa)
                {
                    var deviceParameters = device.Parameters
                        .Where(p => p.ParameterType == ParameterTypeEnum.TsOprosa).Where(p => p.IsUse).ToList();

                    if (deviceParameters.Count > 0)
                    {
                        ModelToVModelDeviceParameterTsOprosa(deviceParameters[0], _model.convert_table_TC_opr, indexTC_opr);
                        ++indexTC_opr;
                    }
                }
            }
        }
        // конфигурация -> представление
        public virtual void ModelToVModelDeviceParametersTsOprosa(ref int indexTC_opr)
        {
            // Only devices with Type 0 get their extra polling parameters mapped here.
            for (int i = 0; i < _viewModel.Devices.ListDevices.Count; i++)
                if (_viewModel.Devices.ListDevices[i].Type == 0)
                {
                    Device device = _viewModel.Devices.ListDevices[i];

                    var deviceParameters = device.Parameters
                        .Where(p => p.ParameterType == ParameterTypeEnum.TsOprosa).Where(p => p.IsUse).ToList();

                    if (deviceParameters.Count > 0)
                    {
                        for (int j = 0; j < device.NumTsOprosa; j++)
                        {
                            // The offset skips the first used parameter when polling is enabled,
                            // because the main pass already mapped it. Example: NumTsOprosa 2 with
                            // DisableTsOprosa false maps list items 1 and 2.
                            ModelToVModelDeviceParameterTsOprosa(deviceParameters[j + (device.DisableTsOprosa ? 0 : 1)], _model.convert_table_TC_opr, indexTC_opr);
                            ++indexTC_opr;
                        }
                    }
                }
        }
		// конфигурация -> представление
		public virtual void ModelToVModelDeviceParameters()
		{
            int indexTC = 0;
            int indexTC_opr = 0;
            int indexTI = 0;
            int indexTU = 0;
            int indexSP = 0;

            // With reCreate a fresh ChannelsAdressing is built; otherwise the existing one is
            // reused with its parameters cleared.
            if (reCreate)
            {
                _viewModel.ChannelsAdressing = new ChannelsAdressing(_viewModel);
            }
            else _viewModel.ChannelsAdressing.ParametersAdressing.Clear();

            _viewModel.ChannelsAdressing.ListChannelName.Clear();
            // Channel names are reloaded in the order of ChannelsSetting.Channels.
            _viewModel.ChannelsSetting.Channels.Select(c => c.Name).ForEach(n => { _viewModel.ChannelsAdressing.ListChannelName.Add(n); });
			
            // The flag stays true for the whole fill and is cleared only after UpdateParameters,
            // right before the single CheckAllAddressing call.
            _viewModel.ChannelsAdressing.NotCheckAddresses = true;

            // This call order fixes the TC_opr layout: first polling parameter of each main
            // device, then reserve devices, then extra polling parameters.
            ModelToVModelDeviceParametersMain(ref indexTC, ref indexTI, ref indexTU, ref indexSP, ref indexTC_opr);
            ModelToVModelDeviceParametersReserve(ref indexTC_opr);
            ModelToVModelDeviceParametersTsOprosa(ref indexTC_opr);
			_viewModel.ChannelsAdressing.UpdateParameters();
			_viewModel.ChannelsAdressing.NotCheckAddresses = false;
			_viewModel.ChannelsAdressing.CheckAllAddressing();
		}
		// конфигурация -> представление
		public virtual TsAvr ModelToVModelAvrTs(Encs3mEXViewModel viewModel, AvrTcConfig TC_avr, string str, string desc)
		{
			var viewModelTsAvr = new TsAvr(viewModel)
			{
				Name = str,
				Description = desc
			};
			// lokal_adr_device indexes ListDevices; an out-of-range value leaves both DeviceRef
			// and Ts null.
			viewModelTsAvr.DeviceRef = TC_avr.lokal_adr_device >= this._viewModel.Devices.ListDevices.Count ?
				null : this._viewModel.Devices.ListDevices[TC_avr.lokal_adr_device];
			if (viewModelTsAvr.DeviceRef == null)
			{
				viewModelTsAvr.Ts = null;
			}
			else
			{
				var deviceParameters = viewModelTsAvr.DeviceRef.Parameters
					.Where(p => p.ParameterType == ParameterTypeEnum.Ts).ToList();
				// lokal_TC_of_device indexes all TS parameters of the device, not only those
				// selected in the heading.
				viewModelTsAvr.Ts = TC_avr.lokal_TC_of_device >= deviceParameters.Count ?
					null : deviceParameters[TC_avr.lokal_TC_of_device];
			}
			// Any nonzero flag value becomes true.
			viewModelTsAvr.LogicXor = Convert.ToBoolean(TC_avr.Xor);
			viewModelTsAvr.LogicAnd = Convert.ToBoolean(TC_avr.And);
			viewModelTsAvr.LogicOr  = Convert.ToBoolean(TC_avr.Or);
			viewModelTsAvr.LogicUse = Convert.ToBoolean(TC_avr.UseFlag);
			return viewModelTsAvr;
		}
		// конфигурация -> представление
		public virtual TuAvr ModelToVModelAvrTu(Encs3mEXViewModel viewModel, AvrTuConfig TU_avr, string str, string desc)
		{
			var viewModelTuAvr = new TuAvr(viewModel)
			{
				Name = str,
				Description = desc
			};
			// There is no break, so the last device with a matching TU parameter wins; with no
			// match, DeviceRef and Tu keep their defaults.
			foreach (var device in this._viewModel.Devices.ListDevices)
			{
				var deviceParameters = device.Parameters
					.Where(p => p.ParameterType == ParameterTypeEnum.Tu).ToList();
				if (deviceParameters.Count >= 1)
				{
					var parameters = deviceParameters
						.Where(p => p.AddressesRtu[0] == TU_avr.TU_out_adr).ToList();
					if (parameters.Count > 0)
					{
						viewModelTuAvr.DeviceRef = parameters[0].ParentDevice;
						viewModelTuAvr.Tu = parameters[0];
					}
				}
			}
			viewModelTuAvr.Type  = viewModelTuAvr.TypeList[TU_avr.command];
			// For command 0, DSC indexes StateList directly; otherwise the state is inverted: DSC
			// 1 gives 0 and any other value gives 1.
			viewModelTuAvr.State = viewModelTuAvr.StateList[TU_avr.command == 0 ? TU_avr.DSC : (TU_avr.DSC == 1 ? 0 : 1)];
			viewModelTuAvr.Time  = viewModelTuAvr.TimeList[TU_avr.Qualifier];
			viewModelTuAvr.Timeout = TU_avr.timeout;
			return viewModelTuAvr;
		}
		#endregion
	}
}
