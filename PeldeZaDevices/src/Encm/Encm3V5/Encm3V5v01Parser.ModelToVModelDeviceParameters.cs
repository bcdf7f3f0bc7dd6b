/*
 * Copies the device tables of the Encm3V5 model into the parameter addresses of the view model.
 * ModelToVModelDeviceParameters is the entry point. It resets the channel addressing and walks the
 * main devices, then the reserve devices, then the IEC 101 IED resend points. Running counters for
 * TS, TI, TU and TS-opros points are passed by ref through every level, so each point gets the
 * next slot in the matching convert table. This makes the order of devices and of calls part of
 * the result. Each point takes its main address, secondary address, group, channel enables and,
 * for TI, its coefficient from the table entry at its counter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PeldeZa.Extensions;

namespace PeldeZa.Devices.Encm.Encm3V5
{
    public partial class Encm3V5v01Parser : Encm3V5Parser
    {
        /// <summary>
        /// Обновить значение устройства по TU оборудования
        /// </summary>
        public virtual void ModelToVModelDeviceParameterTuSpecific(ViewModel.Device device, List<ViewModel.ParameterAddress> Parameters, int j, List<Model.Tconvert_adress_TU> convert_adress, byte table_index)
        {
            // The TU entry is found among the rows whose lokal_adr equals the device index, not by
            // a running counter. refIndex is its position in the full list. If tu is not in the
            // list, IndexOf gives -1, which the ushort cast turns into 65535 under default
            // unchecked arithmetic.
            var parameterAddress = Parameters[j];
            var mByDeviceIndex = convert_adress.Where(p => p.lokal_adr == device.DeviceIndex).ToList();
            var tu = ModelToVModelDeviceParameterTuSpecificFindTU(device, Parameters, j, mByDeviceIndex, table_index);
            var refIndex = (ushort)convert_adress.IndexOf(tu);
            ModelToVModelDeviceParameterTuAddress(parameterAddress, refIndex, tu, table_index);
            // Every channel of a TU point is enabled, whatever masks the tables hold.
            parameterAddress.ChannelAddresses.ForEach(c => c.Enable = true);
        }

        /// <summary>
        /// Обновить значение устройства по TU оборудования
        /// </summary>
        public virtual void ModelToVModelDeviceParameterTu(ViewModel.Device device, List<ViewModel.ParameterAddress> Parameters, int j)
        {
            // The main TU table is applied with table_index 0, then the reserve TU table with
            // table_index 1, both to the same parameter.
            ModelToVModelDeviceParameterTuSpecific(device, Parameters, j, _model.convert_table_TU.convert_adress_TU, 0);
            ModelToVModelDeviceParameterTuSpecific(device, Parameters, j, _model.convert_adress_table.reserv_convert_adress_TU.convert_adress_TU, 1);
        }

        /// <summary>
        /// Обновить значение устройства по второй таблице
        /// </summary>
        public virtual void ModelToVModelDeviceParameterAddressSecond(ViewModel.ParameterAddress parameter, List<ushort> reserveTable)
        {
            // ushort.MaxValue in the main address marks a point with no address, so no secondary
            // address is derived and AddressesRtu[1] keeps its old value.
            if (parameter.AddressesRtu[0] == ushort.MaxValue)
            {
                return;
            }

            // A main address past the end of the reserve table also leaves AddressesRtu[1]
            // unchanged.
            if (parameter.AddressesRtu[0] >= reserveTable.Count)
            {
                return;
            }

            // The main address is the index into the reserve table. Example: main address 5 with
            // reserveTable[5] = 120 gives AddressesRtu[1] = 120.
            parameter.AddressesRtu[1] = reserveTable[parameter.AddressesRtu[0]];
        }

        /// <summary>
        /// Обновить значение устройства по таблице адресов
        /// </summary>
        public virtual void ModelToVModelDeviceParameterAddress(ViewModel.ParameterAddress parameter, Model.Tconvert_table convertTable, int index_sum)
        {
            // If index_sum is past the table, AddressesRtu[0] keeps its previous value, and the
            // secondary lookup below still uses it.
            if (index_sum < convertTable.convert_adress_mask.Count)
            {
                parameter.AddressesRtu[0] = convertTable.convert_adress_mask[index_sum].adress;
            }

            // Only Ts, TsOprosa and Ti have a reserve address table here. Other parameter types
            // get no secondary address from this method.
            switch (parameter.ParameterType)
            {
                case ViewModel.ParameterTypeEnum.Ts:
                    ModelToVModelDeviceParameterAddressSecond(parameter, _model.convert_adress_table.reserv_adress_TC);
                    break;
                case ViewModel.ParameterTypeEnum.TsOprosa:
                    ModelToVModelDeviceParameterAddressSecond(parameter, _model.convert_adress_table.reserv_adress_TC_opr);
                    break;
                case ViewModel.ParameterTypeEnum.Ti:
                    ModelToVModelDeviceParameterAddressSecond(parameter, _model.convert_adress_table.reserv_adress_TI);
                    break;
            }
        }



        /// <summary>
        /// Обновить значение устройства по группе ТС IED101
        /// </summary>
        public virtual void ModelToVModelDeviceParameterGroupIed101(ViewModel.ParameterAddress parameter, List<byte> groups)
        {
            // Points of IEC 101 IED devices never get a group from the table. Any group they had
            // is cleared by direct assignment, not through SetGroupWithoutUpdate.
            if (parameter.Group != null)
            {
                parameter.Group = null;
            }
        }

        /// <summary>
        /// Обновить значение устройства по группе ТС любого устройства
        /// </summary>
        public virtual void ModelToVModelDeviceParameterGroupAny(ViewModel.ParameterAddress parameter, List<byte> groups)
        {
            // groupNumber is the group number stored for the point's main address. A value of 0, or an
            // address that is missing or out of range, means no group.
            var groupNumber = parameter.AddressesRtu[0] != ushort.MaxValue
                ? parameter.AddressesRtu[0] < groups.Count ? groups[parameter.AddressesRtu[0]] : 0
                : 0;
            // Group numbers are 1-based, so groupNumber maps to Groups[groupNumber - 1]. The test groupNumber > Count - 1
            // also rejects groupNumber == Count, so the last group is never picked here; it is the one given
            // to TsOprosa points. Example: with 4 groups, groupNumber 1 to 3 map to Groups[0..2], and groupNumber 4
            // gives null.
            var group =
                groupNumber == 0 || groupNumber > _viewModel.GroupsSettings.Groups.Count - 1
                    ? null
                    : _viewModel.GroupsSettings.Groups[groupNumber - 1];
            parameter.SetGroupWithoutUpdate(group);
        }


        /// <summary>
        /// Обновить значение устройства по группе ТС 
        /// </summary>
        public virtual void ModelToVModelDeviceParameterGroup(ViewModel.ParameterAddress parameter, List<byte> groups)
        {
            // The choice depends on the type of the device that owns the point, not on the point
            // itself.
            if (parameter.ParentDevice.Type == ViewModel.TypePollingDeviceEnum.Iec101Ied)
            {
                ModelToVModelDeviceParameterGroupIed101(parameter, groups);
                return;
            }

            ModelToVModelDeviceParameterGroupAny(parameter, groups);
        }

        /// <summary>
        /// Обновить значение устройства по разрешениям каналов
        /// </summary>
        public virtual void ModelToVModelDeviceParameterChannelsEnable(ViewModel.ParameterAddress parameter,
            Model.Tconvert_table convertTable, int index_sum)
        {
            // Channel i is enabled when mask[i] of the table entry is non-zero. Both mask and
            // ChannelAddresses must have at least as many items as there are configured channels.
            // If index_sum is out of range, every enable keeps its old value.
            for (var i = 0; i < _viewModel.ChannelsSetting.Channels.Count; i++)
            {
                if (index_sum < convertTable.convert_adress_mask.Count)
                {
                    parameter.ChannelAddresses[i].Enable =
                        Convert.ToBoolean(convertTable.convert_adress_mask[index_sum].mask[i]);
                }
            }
        }

        /// <summary>
        /// Обновить значение устройства любого параметра
        /// </summary>
        public virtual void ModelToVModelDeviceParameter(ViewModel.ParameterAddress parameter,
            Model.Tconvert_table convertTable, List<byte> groups, int index_sum)
        {
            // The address must be set first, because the group step reads AddressesRtu[0] to index
            // the group table.
            ModelToVModelDeviceParameterAddress(parameter, convertTable, index_sum);

            ModelToVModelDeviceParameterGroup(parameter, groups);

            // The channel enables come from the same table entry as the address.
            ModelToVModelDeviceParameterChannelsEnable(parameter, convertTable, index_sum);
        }

        /// <summary>
        /// Обновить значение устройства по коэффициенту
        /// </summary>
        public virtual void ModelToVModelDeviceParameterCoeff(List<ViewModel.ParameterAddress> Parameters,
            int parameterIndex, List<float> Coeff, List<byte> indexKoeff_TI_parameters)
        {
            var parameter = Parameters[parameterIndex];
            // A point without a valid main address, or one outside the TI group table, gets
            // coefficient 0.
            if (parameter.AddressesRtu[0] == ushort.MaxValue ||
                parameter.AddressesRtu[0] >= _model.groupTI_parameters.Count)
            {
                parameter.Coeff = 0;
                return;
            }

            // i is the 1-based group number of the point. Group 0 means no group, and the existing
            // coefficient is kept, not zeroed.
            var i = _model.groupTI_parameters[parameter.AddressesRtu[0]];
            if (i == 0)
            {
                return;
            }

            // A group number beyond the descriptor list also leaves the coefficient unchanged.
            if (i - 1 >= _model.Group_descriptor.Count)
            {
                return;
            }

            var descriptor = _model.Group_descriptor[i - 1];
            // A flag of 1 means each parameter in the group has its own coefficient. Otherwise the
            // group's single K is used. Example: main address 10, groupTI_parameters[10] = 2
            // selects Group_descriptor[1]. With the flag set and indexKoeff_TI_parameters[10] = 3,
            // Coeff becomes Coeff[3].
            if (descriptor.float_for_everyone_param == 1)
            {
                var index = parameter.AddressesRtu[0];
                if (index >= indexKoeff_TI_parameters.Count)
                {
                    parameter.Coeff = 0;
                    return;
                }

                // The per-parameter index must also fall inside the coefficient list, or the
                // coefficient is 0.
                if (indexKoeff_TI_parameters[index] >= Coeff.Count)
                {
                    parameter.Coeff = 0;
                    return;
                }

                parameter.Coeff = Coeff[indexKoeff_TI_parameters[index]];
                return;
            }

            parameter.Coeff = descriptor.K;
        }


        /// <summary>
        /// Обновить значение устройства по TI оборудования
        /// </summary>
        public virtual void ModelToVModelDeviceParameterTi(List<ViewModel.ParameterAddress> Parameters, int parameterIndex,
            int indexTI)
        {
            ModelToVModelDeviceParameter(Parameters[parameterIndex], _model.convert_table_TI, _model.groupTI_parameters,
                indexTI);

            // The coefficient is taken after the address is set, because it is looked up through
            // AddressesRtu[0].
            ModelToVModelDeviceParameterCoeff(Parameters, parameterIndex, _model.Koeff,
                _model.indexKoeff_TI_parameters);
        }

        /// <summary>
        /// Обновить значение устройства по TS опроса оборудования
        /// </summary>
        public virtual void ModelToVModelDeviceParameterTsOprosa(ViewModel.ParameterAddress parameter,
            Model.Tconvert_table convertTable, int index_sum)
        {
            ModelToVModelDeviceParameterAddress(parameter, convertTable, index_sum);
            // TS-opros points always take the last group. ModelToVModelDeviceParameterGroupAny
            // never assigns that group to ordinary TS points. Last throws if the group list is
            // empty.
            parameter.SetGroupWithoutUpdate(_viewModel.GroupsSettings.Groups.Last()); //последняя группа

            ModelToVModelDeviceParameterChannelsEnable(parameter, convertTable, index_sum);
        }

        /// <summary>
        /// IED devices set their point count with NumTs, not with a selection mask. The filtered TS
        /// list must hold at least NumTs items.
        /// </summary>
        public virtual void ModelToVModelDeviceParametersIec101IedTs(ViewModel.Device device, ref int indexTC,
            ref int indexTI, ref int indexTU, ref int indexSP)
        {
            var parameters = device.Parameters.Where(p => p.ParameterType == ViewModel.ParameterTypeEnum.Ts).ToList();
            for (var j = 0; j < device.NumTs; j++)
            {
                // The test is "> 4096", so slot 4096 is still filled and the loop stops only at
                // 4097. indexTC advances once per point, across all devices.
                if (indexTC > 4096)
                {
                    break;
                }

                ModelToVModelDeviceParameter(parameters[j], _model.convert_table_TC, _model.groupTC_parameters, indexTC);

                indexTC++;
            }

        }

        /// <summary>
        /// Unlike ModelToVModelDeviceParameterTi, IED TI points take their address, group and
        /// channels but no coefficient.
        /// </summary>
        public virtual void ModelToVModelDeviceParameterIec101IedTi(List<ViewModel.ParameterAddress> Parameters, int j,
            int indexTI)
        {
            ModelToVModelDeviceParameter(Parameters[j], _model.convert_table_TI, _model.groupTI_parameters, indexTI);
        }

        public virtual void ModelToVModelDeviceParametersIec101IedTi(ViewModel.Device device, ref int indexTC,
            ref int indexTI, ref int indexTU, ref int indexSP)
        {
            var parameters = device.Parameters.Where(p => p.ParameterType == ViewModel.ParameterTypeEnum.Ti).ToList();
            for (var j = 0; j < device.NumTi; j++)
            {
                // TI slots are capped the same way, and slot 8192 is still filled.
                if (indexTI > 8192)
                {
                    break;
                }

                ModelToVModelDeviceParameterIec101IedTi(parameters, j, indexTI);
                indexTI++;
            }
        }

        /// <summary>
        /// indexTU is not passed on, because TU rows are matched by device index. Here it only
        /// counts points toward the 2048 cap.
        /// </summary>
        public virtual void ModelToVModelDeviceParametersIec101IedTu(ViewModel.Device device, ref int indexTC,
            ref int indexTI, ref int indexTU, ref int indexSP)
        {
            var parameters = device.Parameters.Where(p => p.ParameterType == ViewModel.ParameterTypeEnum.Tu).ToList();
            for (var j = 0; j < device.NumTu; j++)
            {
                if (indexTU > 2048)
                {
                    break;
                }

                ModelToVModelDeviceParameterTu(device, parameters, j);

                indexTU++;
            }
        }

        /// <summary>
        /// Kinds are processed in the order TS, TI, TU. Only the TS and TI counters pick table
        /// slots.
        /// </summary>
        public virtual void ModelToVModelDeviceParametersIec101Ied(ViewModel.Device device, ref int indexTC,
            ref int indexTI, ref int indexTU, ref int indexSP)
        {
            ModelToVModelDeviceParametersIec101IedTs(device, ref indexTC, ref indexTI, ref indexTU, ref indexSP);
            ModelToVModelDeviceParametersIec101IedTi(device, ref indexTC, ref indexTI, ref indexTU, ref indexSP);
            ModelToVModelDeviceParametersIec101IedTu(device, ref indexTC, ref indexTI, ref indexTU, ref indexSP);
        }

        /// <summary>
        /// Only points marked 1 in select_TC are read and take a table slot. Unmarked points are
        /// left as they are and do not advance indexTC. Example: select_TC = [1,0,1] with indexTC 7
        /// gives point 0 slot 7, skips point 1, gives point 2 slot 8, and leaves indexTC at 9. The
        /// loop also stops at the end of the mask.
        /// </summary>
        public virtual void ModelToVModelDeviceParametersAnyTs(ViewModel.Device device,
            Model.Theading_device heading_device, ref int indexTC, ref int indexTI, ref int indexTU, ref int indexSP)
        {
            var parameters = device.Parameters.Where(p => p.ParameterType == ViewModel.ParameterTypeEnum.Ts).ToList();
            for (var j = 0; j < parameters.Count; j++)
            {
                if (indexTC > 4096 || j >= heading_device.select_TC.Count)
                {
                    break;
                }

                if (heading_device.select_TC[j] == 1)
                {
                    ModelToVModelDeviceParameter(parameters[j], _model.convert_table_TC, _model.groupTC_parameters,
                        indexTC);
                    indexTC++;
                }
            }
        }

        /// <summary>
        /// Same selection rule for TI, with the coefficient included through
        /// ModelToVModelDeviceParameterTi.
        /// </summary>
        public virtual void ModelToVModelDeviceParametersAnyTi(ViewModel.Device device,
            Model.Theading_device heading_device, ref int indexTC, ref int indexTI, ref int indexTU, ref int indexSP)
        {
            var parameters = device.Parameters.Where(p => p.ParameterType == ViewModel.ParameterTypeEnum.Ti).ToList();
            for (var j = 0; j < parameters.Count; j++)
            {
                if (indexTI > 8192 || j >= heading_device.select_TI.Count)
                {
                    break;
                }

                if (heading_device.select_TI[j] == 1)
                {
                    ModelToVModelDeviceParameterTi(parameters, j, indexTI);
                    indexTI++;
                }
            }
        }

        /// <summary>
        /// TU points have no selection mask here. Every TU point of the device is updated until the
        /// counter cap.
        /// </summary>
        public virtual void ModelToVModelDeviceParametersAnyTu(ViewModel.Device device, ref int indexTC, ref int indexTI,
            ref int indexTU, ref int indexSP)
        {
            var parameters = device.Parameters.Where(p => p.ParameterType == ViewModel.ParameterTypeEnum.Tu).ToList();
            for (var j = 0; j < parameters.Count; j++)
            {
                if (indexTU > 2048)
                {
                    break;
                }

                ModelToVModelDeviceParameterTu(device, parameters, j);

                indexTU++;
            }
        }

        public virtual void ModelToVModelDeviceParametersAny(ViewModel.Device device,
            Model.Theading_device heading_device, ref int indexTC, ref int indexTI, ref int indexTU, ref int indexSP)
        {
            //TS
            ModelToVModelDeviceParametersAnyTs(device, heading_device, ref indexTC, ref indexTI, ref indexTU, ref indexSP);

            //TI
            ModelToVModelDeviceParametersAnyTi(device, heading_device, ref indexTC, ref indexTI, ref indexTU, ref indexSP);

            //TU
            ModelToVModelDeviceParametersAnyTu(device, ref indexTC, ref indexTI, ref indexTU, ref indexSP);
        }

        public virtual void ModelToVModelDeviceParametersMainAny(ViewModel.Device device,
Model.Theading_device heading_device, ref int indexTC, ref int indexTI, ref int indexTU, ref int indexSP)
        {
            // Devices flagged IsUnLimitedParameters take their counts from the device, not from
            // the heading's selection masks.
            if (device.IsUnLimitedParameters)
            {
                ModelToVModelDeviceParametersIec101Ied(device, ref indexTC, ref indexTI, ref indexTU, ref indexSP);
                return;
            }

            ModelToVModelDeviceParametersAny(device, heading_device, ref indexTC, ref indexTI, ref indexTU, ref indexSP);
        }

        public virtual void ModelToVModelDeviceParametersMain(ref int indexTC, ref int indexTI, ref int indexTU,
            ref int indexSP, ref int indexTC_opr)
        {
            // zaglushki counts heading entries skipped so far because they are reserving. It
            // carries over between devices, so view-model device i pairs with heading entry i +
            // zaglushki.
            byte zaglushki = 0;
            for (var i = 0; i < _viewModel.Devices.ListDevices.Count; i++) //указатели на устройства
            {
                var device = _viewModel.Devices.ListDevices[i];
               
                // z moves in step with i + zaglushki, so the bound keeps the checked index inside
                // the list. Example: headings [A, R, B] with R reserving pair device 0 with A and
                // device 1 with B.
                for (int z = i + zaglushki; z < _model.heading_devices.Count; z++)
                {
                    if (_model.heading_devices[i + zaglushki].IsReserving(i + zaglushki))
                    {
                        zaglushki++;
                    } else
                    {
                        break;
                    }
                }
                var heading_device = _model.heading_devices[i + zaglushki];


                ModelToVModelDeviceParametersMainAny(device, heading_device, ref indexTC, ref indexTI, ref indexTU,
                    ref indexSP);

                //TS опроса оборудования
                if (device.DisableTsOprosa) continue;
                var parameters = device.Parameters.Where(p => p.ParameterType == ViewModel.ParameterTypeEnum.TsOprosa)
                    .Where(p => p.IsUse).ToList();
                if (parameters.Count > 0)
                {
                    ModelToVModelDeviceParameterTsOprosa(parameters[0], _model.convert_table_TC_opr, indexTC_opr);
                    indexTC_opr++;
                }
            }
        }

        /// <summary>
        /// Reserve devices contribute only their first used TS-opros point. It continues the
        /// TC-opros counter left by the main devices.
        /// </summary>
        public virtual void ModelToVModelDeviceParametersReserve(ref int indexTC_opr)
        {
            //устройства резервирования
            for (var i = 0; i < _viewModel.Devices.ListReserveDevices.Count; i++)
            {
                var device = _viewModel.Devices.ListReserveDevices[i];

                //TS опроса оборудования
                if (device.DisableTsOprosa) continue;
                var parameters = device.Parameters.Where(p => p.ParameterType == ViewModel.ParameterTypeEnum.TsOprosa)
                    .Where(p => p.IsUse).ToList();
                if (parameters.Count > 0)
                {
                    ModelToVModelDeviceParameterTsOprosa(parameters[0], _model.convert_table_TC_opr, indexTC_opr);
                    indexTC_opr++;
                }
            }
        }

        public virtual void ModelToVModelDeviceParametersTsOprosa(ref int indexTC_opr)
        {
            //resend устройства IED101
            for (var i = 0; i < _viewModel.Devices.ListDevices.Count; i++)
            {
                var device = _viewModel.Devices.ListDevices[i];
                if (device.Type != ViewModel.TypePollingDeviceEnum.Iec101Ied)
                {
                    continue;
                }

                var parameters = device.Parameters.Where(p => p.ParameterType == ViewModel.ParameterTypeEnum.TsOprosa)
                    .Where(p => p.IsUse).ToList();
                if (parameters.Count > 0)
                {
                    // When the device's own TS-opros point is enabled, parameters[0] was already
                    // filled by ModelToVModelDeviceParametersMain, so resend points start at index
                    // 1. When it is disabled, they start at 0. Example: NumTsOprosa 2 with
                    // TS-opros enabled fills parameters[1] and parameters[2].
                    for (byte j = 0; j < device.NumTsOprosa; j++)
                    {
                        ModelToVModelDeviceParameterTsOprosa(parameters[j + (byte)(device.DisableTsOprosa ? 0 : 1)],
                            _model.convert_table_TC_opr, indexTC_opr);
                        indexTC_opr++;
                    }
                }
            }
        }

        /// <summary>
        /// Обновить значения устройств
        /// </summary>
        public virtual void ModelToVModelDeviceParameters()
        {
            // All counters start at 0, so table slots are assigned again from the first entry on
            // every call.
            var indexTI = 0;
            var indexTC = 0;
            var indexTC_opr = 0;
            var indexTU = 0;
            var indexSP = 0;

            // reCreate decides whether a new ChannelsAdressing object replaces the old one or the
            // existing one only has its parameter list cleared.
            if (reCreate)
            {
                _viewModel.ChannelsAdressing = new ViewModel.ChannelsAdressing(_viewModel);
            }
            else
            {
                _viewModel.ChannelsAdressing.ParametersAdressing.Clear();
            }

            // Channel names are rebuilt from the current channel settings, in the same order as
            // the channels.
            _viewModel.ChannelsAdressing.ListChannelName.Clear();
            _viewModel.ChannelsSetting.Channels.Select(c => c.Name)
                .ForEach(n => _viewModel.ChannelsAdressing.ListChannelName.Add(n));
            // The flag stays raised for the whole fill and is lowered only after UpdateParameters.
            // CheckAllAddressing runs once, after it is lowered.
            _viewModel.ChannelsAdressing.NotCheckAddresses = true;

            ModelToVModelDeviceParametersMain(ref indexTC, ref indexTI, ref indexTU, ref indexSP, ref indexTC_opr);

            // Order matters: main devices, then reserve devices, then IED resend points share
            // indexTC_opr, and each takes the slots after the previous group.
            ModelToVModelDeviceParametersReserve(ref indexTC_opr);

            ModelToVModelDeviceParametersTsOprosa(ref indexTC_opr);

            _viewModel.ChannelsAdressing.UpdateParameters();
            _viewModel.ChannelsAdressing.NotCheckAddresses = false;
            _viewModel.ChannelsAdressing.CheckAllAddressing();
        }


        /// <summary>
        /// Получить ТС ТУ
        /// </summary>
        public virtual ViewModel.TsAvr ModelToVModelAvrTs(ViewModel.Encm3V5ViewModel viewModel, Model.TTC_avr TC_avr, string str, string desc)
        {
            // The TsAvr is built with the viewModel argument, but the device lookup below uses the
            // _viewModel field.
            var tsInput = new ViewModel.TsAvr(viewModel);
            tsInput.Name = str;
            tsInput.Description = desc;
            // A device index past the device list gives no device, and so no TS point.
            tsInput.DeviceRef = TC_avr.lokal_adr_device >= _viewModel.Devices.ListDevices.Count ? null : _viewModel.Devices.ListDevices[TC_avr.lokal_adr_device];

            if (tsInput.DeviceRef == null)
            {
                tsInput.Ts = null;
            }
            else
            {
                var parameters = tsInput.DeviceRef.Parameters.Where(p => p.ParameterType == ViewModel.ParameterTypeEnum.Ts).ToList();
                
                // lokal_TC_of_device counts only the TS points of the device, in their order in
                // Parameters. An index past them gives null.
                tsInput.Ts = TC_avr.lokal_TC_of_device >= parameters.Count ? null : parameters[TC_avr.lokal_TC_of_device];
            }

            // Each logic flag is true when the model byte is non-zero.
            tsInput.LogicXor = Convert.ToBoolean(TC_avr.xor);
            tsInput.LogicAnd = Convert.ToBoolean(TC_avr.and);
            tsInput.LogicOr = Convert.ToBoolean(TC_avr.or);
            tsInput.LogicUse = Convert.ToBoolean(TC_avr.use);     

            return tsInput;
        }
    }
}
