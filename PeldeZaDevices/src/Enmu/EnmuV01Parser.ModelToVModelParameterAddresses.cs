/*
 * Fills view-model parameter objects of one device from the model's conversion tables. The
 * per-device walkers take the Ts, Ti and Tu parameters by type and advance running indices passed
 * by ref, so numbering carries on across devices until a cap is passed. Each Ts or Ti parameter
 * gets its main RTU address from the mask table at its running index, then a reserve address, a
 * group and channel enables; Ti parameters also get a coefficient. Tu parameters have ON and OFF
 * commands, each looked up first in a main table and then in a reserve table. The Sp helpers do
 * the same lookup for single commands, and 0xFFFF marks a slot with no entry.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using PeldeZa.Devices.Enmu.Model;
using PeldeZa.Devices.Enmu.ViewModel;
using PeldeZa.Extensions;

namespace PeldeZa.Devices.Enmu
{
    public partial class EnmuV01Parser : EnmuParser
    {


        /// <summary>
        /// Picks the table entry for command tu_seq of parameter j from entries already filtered to
        /// this device. If the device cannot set TU addresses, the first entry whose adress_TU
        /// equals the command's Address is used. Otherwise the main table (table_index 0) is
        /// matched by position, entry j. The reserve table is matched by address and rank: if three
        /// commands share address 5 and this is the second, it gets the second reserve entry with
        /// address 5, or null if there is only one. Returns null when nothing matches.
        /// </summary>
        public virtual Tconvert_adress_TU_V2 ModelToVModelDeviceParameterTuSpecificFindTU(Device device, List<ParameterAddress> Parameters, int j, byte tu_seq, List<Tconvert_adress_TU_V2> ListTu, byte table_index)
        {
            ParameterAddressTu parameter = ((ParameterAddressTuDouble)Parameters[j]).ListTu[tu_seq];
            if (!device.CanSetTuAddress)
            {
                // Reassigning the parameter only replaces the local reference; the caller's list
                // is not changed.
                ListTu = ListTu.Where(p => p.adress_TU == parameter.Address).ToList();
                if (ListTu.Count > 0) return ListTu.First();
            }
            else
            {
                if (table_index > 0)
                {
                    var tuReserv = ListTu.Where(t => t.adress_TU == parameter.Address).ToList();
                    if (tuReserv.Count > 0)
                    {
                        List<ParameterAddressTu> sameAddressCommands = Parameters.OfType<ParameterAddressTuDouble>().Select(p => p.ListTu[tu_seq]).Where(p => p.Address == parameter.Address).ToList();
                        // The list holds the same command (tu_seq) of each double parameter; a
                        // result of -1 falls back to the first match.
                        int index = sameAddressCommands.IndexOf(parameter);
                        if (tuReserv.Count > index)
                            return tuReserv[index < 0 ? 0 : index];
                    }
                }
                else
                {
                    if (((ListTu.Count > j)) )
                        return ListTu[j];
                }
            }
            return null;
        }
        
        /// <summary>
        /// Writes a found entry into the command: AddressesRtu[table_index] gets the entry's
        /// position in the full table, and Address, Time and Inverse come from the entry.
        /// </summary>
        public virtual void ModelToVModelDeviceParameterTuAddress(ParameterAddressTu parameter, ushort tu_index, Tconvert_adress_TU_V2 tu, byte table_index )
        {
              
            if (tu == null)
            { 
                // No entry: the slot is marked empty. Only a main-table miss also clears Address,
                // Time and Inverse; a reserve miss leaves the values from the main pass.
                parameter.AddressesRtu[table_index] = 0xFFFF;
                if (table_index == 0)
                {
                    parameter.Address = 0;
                    parameter.Time = 0;
                    parameter.Inverse = false;
                }
                
                return;
            }

            parameter.AddressesRtu[table_index] = tu_index;
            parameter.Address = tu.adress_TU;
            parameter.Time = tu.Time;
            parameter.Inverse = Convert.ToBoolean(tu.Invert);
        }
        
        /// <summary>
        /// Looks up one command in one table and writes the result into it.
        /// </summary>
        public virtual void ModelToVModelDeviceParameterTuSpecific(Device device, List<ParameterAddress> Parameters, int j, byte tu_seq, ObservableCollection<Tconvert_adress_TU_V2> convert_adress, byte table_index)
        {
            var parameter = (ParameterAddressTuDouble) Parameters[j];
            // Only entries whose lokal_adr equals this device's index are candidates, so
            // positional matching in the finder counts within this device's entries.
            List<Tconvert_adress_TU_V2> ListTu = convert_adress.Where(p => p.lokal_adr == device.DeviceIndex).ToList();
            var tu = ModelToVModelDeviceParameterTuSpecificFindTU(device, Parameters, j, tu_seq, ListTu, table_index);
            // The index is taken in the whole collection, not the filtered list, so AddressesRtu
            // stores the position in the full table. When tu is null this value is not used,
            // because the null branch writes 0xFFFF.
            ushort tu_index = (ushort) convert_adress.IndexOf(tu);
            ModelToVModelDeviceParameterTuAddress(parameter.ListTu[tu_seq], tu_index,tu,table_index );
            // Every channel of the parameter is enabled whether or not an entry was found.
            parameter.ChannelAddresses.ForEach(c => { c.Enable = true; } );
        }

        
        public virtual void ModelToVModelDeviceParameterTuAny(Device device, List<ParameterAddress> Parameters, int j, byte tu_seq, ObservableCollection<Tconvert_adress_TU_V2> convert_adress, ObservableCollection<Tconvert_adress_TU_V2> reserve_convert_adress)
        {
            // The main table must run before the reserve table. The reserve lookup matches on the
            // command's Address, which the main pass has just set or cleared.
            ModelToVModelDeviceParameterTuSpecific(device, Parameters, j, tu_seq, convert_adress,0);
            ModelToVModelDeviceParameterTuSpecific(device, Parameters, j, tu_seq, reserve_convert_adress,1);
        }

        public virtual void ModelToVModelDeviceParameterSort(Device device, List<ParameterAddress> Parameters)
        {
            var ListTc = Parameters.Select(p => (ParameterAddressTuDouble) p).ToList();
            var On = ListTc.Select(t => t.ListTu[0]).ToList();
            var Off = ListTc.Select(t => t.ListTu[1]).ToList();
        }


        /// <summary>
        /// Command 0 is resolved against the ON tables and command 1 against the OFF tables, each
        /// as main then reserve.
        /// </summary>
        public virtual void ModelToVModelDeviceParameterTu(Device device, List<ParameterAddress> Parameters, int j)
        {
            ModelToVModelDeviceParameterTuAny(device, Parameters, j, 0, _model.convert_table_TU_ON.convert_adress_TU, _model.convert_adress_table.reserv_convert_adress_TU_ON.convert_adress_TU);
            ModelToVModelDeviceParameterTuAny(device, Parameters, j, 1, _model.convert_table_TU_OFF.convert_adress_TU, _model.convert_adress_table.reserv_convert_adress_TU_OFF.convert_adress_TU);
            ModelToVModelDeviceParameterSort(device, Parameters);
        }

        /// <summary>
        /// Order matters: the group and channel steps read AddressesRtu[0] and the mask entry that
        /// the address step relies on.
        /// </summary>
        public virtual void ModelToVModelDeviceParameter(ParameterAddress parameter, Tconvert_table convertTable, List<byte> groups, int index_sum)
        {
            ModelToVModelDeviceParameterAddress(parameter, convertTable, index_sum);
            ModelToVModelDeviceParameterGroup(parameter, groups);
            ModelToVModelDeviceParameterChannelsEnable(parameter, convertTable, index_sum);
        }
        /// <summary>
        /// Sets the coefficient of a Ti parameter. AddressesRtu[0] indexes groupTI_parameters,
        /// which holds 1-based group numbers. Example: an address of 3 with groupTI_parameters[3] =
        /// 2 selects Group_descriptor[1]. If that descriptor's float_for_everyone_param is 1, then
        /// indexKoeff_TI_parameters[3] = 7 gives Coeff[7]. Otherwise the group's ScaleFactor is
        /// used.
        /// </summary>
        public virtual void ModelToVModelDeviceParameterCoeff(List<ParameterAddress> Parameters, int parameterIndex, List<float> Coeff,List<byte> indexKoeff_TI_parameters)
        {
            var parameter = Parameters[parameterIndex];
            // An empty or out-of-range address gives a coefficient of 0.
            if (parameter.AddressesRtu[0] == 0xFFFF || parameter.AddressesRtu[0] >= _model.groupTI_parameters.Count)
            {
                parameter.Coeff = 0;
                return;
            }
            int group = _model.groupTI_parameters[parameter.AddressesRtu[0]];
            // Group 0 or an unknown group returns early and leaves Coeff unchanged, unlike the
            // branches that set it to 0.
            if (group == 0) return;
            if (group - 1 >= _model.Group_descriptor.Count) return;
            TGroup_descriptor groupDescriptor = _model.Group_descriptor[group - 1];
            if (groupDescriptor.float_for_everyone_param == 1)
            {
                int index = parameter.AddressesRtu[0];
                if (index >= indexKoeff_TI_parameters.Count)
                {
                    parameter.Coeff = 0;
                    return;
                }
                if (indexKoeff_TI_parameters[index] >= Coeff.Count)
                {
                    parameter.Coeff = 0;
                    return;
                }
                parameter.Coeff = Coeff[indexKoeff_TI_parameters[index]];
            }
            else
            {
                parameter.Coeff = groupDescriptor.ScaleFactor;
            }
        }
        public virtual void ModelToVModelDeviceParameterTi(List<ParameterAddress> Parameters, int parameterIndex, int indexTI)
        {
            
            // The coefficient step runs second because it reads AddressesRtu[0], which the address
            // step writes.
            ModelToVModelDeviceParameter(Parameters[parameterIndex], _model.convert_table_TI, _model.groupTI_parameters, indexTI);
            ModelToVModelDeviceParameterCoeff(Parameters, parameterIndex, _model.Koeff,_model.indexKoeff_TI_parameters);
        }

        /// <summary>
        /// Like ModelToVModelDeviceParameter, except the group is always the last view-model group.
        /// At least one group is needed, since Last throws on an empty sequence.
        /// </summary>
        public virtual void ModelToVModelDeviceParameterTsOprosa(ParameterAddress parameter, Tconvert_table convertTable, int index_sum)
        {
            ModelToVModelDeviceParameterAddress(parameter, convertTable, index_sum);
            parameter.SetGroupWithoutUpdate(_viewModel.GroupsSettings.Groups.Last());
            ModelToVModelDeviceParameterChannelsEnable(parameter, convertTable, index_sum);
        }

        /// <summary>
        /// The reserve table is indexed by the main address. If the main slot is empty or outside
        /// the table, AddressesRtu[1] keeps its previous value.
        /// </summary>
        public virtual void ModelToVModelDeviceParameterAddressSecond(ParameterAddress parameter, List<ushort> reserveTable)
        {
            if (parameter.AddressesRtu[0] == 0xFFFF) return;
            if (parameter.AddressesRtu[0] >= reserveTable.Count()) return;
            ushort second_address = reserveTable[parameter.AddressesRtu[0]];
            parameter.AddressesRtu[1] = second_address;
        }

        public virtual void ModelToVModelDeviceParameterAddress(ParameterAddress parameter, Tconvert_table convertTable, int index_sum)
        {
            // An index_sum past the mask table leaves AddressesRtu[0] as it was.
            if (index_sum < convertTable.convert_adress_mask.Count)
                parameter.AddressesRtu[0] = convertTable.convert_adress_mask[index_sum].adress;

            switch (parameter.ParameterType)
            {
                case ParameterTypeEnum.Ts:
                    ModelToVModelDeviceParameterAddressSecond(parameter, _model.convert_adress_table.reserv_adress_TC);
                    break;
                case ParameterTypeEnum.TsOprosa:
                    ModelToVModelDeviceParameterAddressSecond(parameter, _model.convert_adress_table.reserv_adress_TC_opr);
                    break;
                case ParameterTypeEnum.Ti:
                    ModelToVModelDeviceParameterAddressSecond(parameter, _model.convert_adress_table.reserv_adress_TI);
                    break;
                // Tu and Sp get no reserve address here; their reserve slots are filled by the TU
                // and SP lookups.
                case ParameterTypeEnum.Tu:
                case ParameterTypeEnum.Sp:
                    break;
            }

        }
        public virtual void ModelToVModelDeviceParameterGroupAny(ParameterAddress parameter, List<byte> groups)
        {
            // Group numbers are 1-based, and 0 means no group; an empty or out-of-range address
            // also gives 0.
            int group_num = parameter.AddressesRtu[0]!=0xFFFF&&parameter.AddressesRtu[0] < groups.Count
                ? groups[parameter.AddressesRtu[0]]
                : 0;
            // With five groups, numbers 1 to 4 map to Groups[0] to Groups[3], while 0 and anything
            // from 5 up give null. The last group is only assigned through the TsOprosa path.
            Group group = group_num == 0 || group_num > _viewModel.GroupsSettings.Groups.Count - 1 ? null : _viewModel.GroupsSettings.Groups[group_num - 1];
            parameter.SetGroupWithoutUpdate(group);

        }
        public virtual void ModelToVModelDeviceParameterGroup(ParameterAddress parameter, List<byte> groups)
        {
            ModelToVModelDeviceParameterGroupAny(parameter, groups);
        }
        public virtual void ModelToVModelDeviceParameterChannelsEnable(ParameterAddress parameter, Tconvert_table convertTable, int index_sum)
        {
            // Mask element i sets channel i's Enable. The mask and ChannelAddresses need at least
            // as many entries as the view model has channels. If index_sum is past the table, no
            // channel is changed.
            for (int i = 0; i < _viewModel.ChannelsSetting.Channels.Count; ++i)
                if (index_sum < convertTable.convert_adress_mask.Count)
                parameter.ChannelAddresses[i].Enable = Convert.ToBoolean(convertTable.convert_adress_mask[index_sum].mask[i]);
        }

        public virtual void ModelToVModelDeviceParametersIec101IedTs(Device device, ref int indexTC,
            ref int indexTI, ref int indexTU, ref int indexSP)
        {
            // The loop runs to device.NumTs rather than the filtered count, so the device needs at
            // least NumTs Ts parameters.
            var tcs = device.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Ts).ToList();
            for (int j = 0; j < device.NumTs; ++j)
            {
                // Stops once the running index has passed 4096. Index 4096 itself is still
                // processed.
                if(indexTC>4096) break;
                ModelToVModelDeviceParameter(tcs[j], _model.convert_table_TC, _model.groupTC_parameters, indexTC);
                indexTC++;

            }

        }

        public virtual void ModelToVModelDeviceParameterIec101IedTi(List<ParameterAddress> Parameters, int j, int indexTI)
        {
            ModelToVModelDeviceParameterTi(Parameters, j, indexTI);
        }

        public virtual void ModelToVModelDeviceParametersIec101IedTi(Device device, ref int indexTC,
            ref int indexTI, ref int indexTU, ref int indexSP)
        {
            var tis = device.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Ti).ToList();
            for (int j = 0; j < device.NumTi; ++j)
            {
                // Same pattern as the Ts walker, with a cap of 8192. The loop runs to
                // device.NumTi.
                if(indexTI>8192) break;
                ModelToVModelDeviceParameterIec101IedTi(tis, j, indexTI);
                indexTI++;

            }

        }

        public virtual void ModelToVModelDeviceParametersIec101IedTu(Device device, ref int indexTC,
            ref int indexTI, ref int indexTU, ref int indexSP)
        {
            var tus = device.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Tu).ToList();
            for (int j = 0; j < device.NumTu; ++j)
            {
                // indexTU only caps and advances here; the TU lookups match by position j and by
                // address, not by this index.
                if(indexTU>2048) break;
                ModelToVModelDeviceParameterTu(device, tus, j);
                indexTU++;

            }

        }

        public virtual void ModelToVModelDeviceParametersIec101Ied(Device device, ref int indexTC,
            ref int indexTI, ref int indexTU, ref int indexSP)
        {
            // Ts, Ti and Tu are walked in that order. Each walker advances only its own counter.
            ModelToVModelDeviceParametersIec101IedTs(device,ref indexTC,ref indexTI,ref indexTU,ref indexSP);
            ModelToVModelDeviceParametersIec101IedTi(device,ref indexTC,ref indexTI,ref indexTU,ref indexSP);
            ModelToVModelDeviceParametersIec101IedTu(device,ref indexTC,ref indexTI,ref indexTU,ref indexSP);

        }



        public virtual void ModelToVModelDeviceParametersAnyTs(Device device, Theading_device heading_device, ref int indexTC,
            ref int indexTI, ref int indexTU, ref int indexSP)
        {
            var tcs = device.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Ts).ToList();
            // Only parameters flagged 1 in select_TC are loaded, and they get consecutive indices.
            // Example: with select_TC = [1,0,1] and indexTC = 10, tcs[0] gets 10 and tcs[2] gets
            // 11, while tcs[1] is left untouched. The loop also stops at the end of select_TC.
            for (int j = 0; j < tcs.Count; ++j)
            {
                if (indexTC > 4096 || j >= heading_device.select_TC.Count) break;
                if (heading_device.select_TC[j] == 1)
                {
                    ModelToVModelDeviceParameter(tcs[j], _model.convert_table_TC, _model.groupTC_parameters, indexTC);
                    indexTC++;
                }
            }
        }

        public virtual void ModelToVModelDeviceParametersAnyTi(Device device, Theading_device heading_device, ref int indexTC,
            ref int indexTI, ref int indexTU, ref int indexSP)
        {
            var tis = device.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Ti).ToList();
            for (int j = 0; j < tis.Count; ++j)
            {
                // Same selection rule as the Ts walker, using select_TI, with a cap of 8192.
                if (indexTI > 8192 || j >= heading_device.select_TI.Count) break;
                if(heading_device.select_TI[j] == 1)
                {
                    ModelToVModelDeviceParameterTi(tis, j, indexTI);
                    indexTI++;
                }
            }
        }

        public virtual void ModelToVModelDeviceParametersAnyTu(Device device, ref int indexTC,
            ref int indexTI, ref int indexTU, ref int indexSP)
        {
            var tus = device.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Tu).ToList();
            // No selection list is used: every Tu parameter of the device is loaded until the cap
            // is passed.
            for (int j = 0; j < tus.Count; ++j)
            {
                if (indexTU > 2048) break;
                ModelToVModelDeviceParameterTu(device, tus, j);
                indexTU++;
            }
        }






        /// <summary>
        /// Same as the TU finder, but for single-command parameters, and the rank among equal
        /// addresses is counted over all parameters in the list.
        /// </summary>
        public virtual Tconvert_adress_SP ModelToVModelDeviceParameterSpSpecificFindSP(Device device, List<ParameterAddress> Parameters, int j, List<Tconvert_adress_SP> ListTu, byte table_index)
        {
            var parameter = Parameters[j];
            if (!device.CanSetTuAddress)
            {
                ListTu = ListTu.Where(p => p.adress_TU == parameter.Address).ToList();
                if (ListTu.Count > 0) return ListTu.First();
            }
            else
            {
                if (table_index > 0)
                {
                    var tuReserv = ListTu.Where(t => t.adress_TU == parameter.Address).ToList();
                    if (tuReserv.Count > 0)
                    {
                        List<ParameterAddress> sameAddressParameters = Parameters.Where(p => p.Address == parameter.Address).ToList();
                        int index = sameAddressParameters.IndexOf(parameter);
                        if (tuReserv.Count > index)
                            return tuReserv[index < 0 ? 0 : index];
                    }
                    else
                    {
                        // A reserve miss with Address 0 means the main pass found nothing. In that
                        // case the first reserve entry whose address no parameter in the list uses
                        // is returned. Example: reserve addresses [4, 9] with 4 already used give
                        // the entry for 9.
                        if (parameter.Address == 0)
                        {
                            for (int i = 0; i < ListTu.Count; ++i)
                            {
                                var parametersAtAddress = Parameters.Where(p => p.Address == ListTu[i].adress_TU).ToList();
                                if (parametersAtAddress.Count == 0)
                                    return ListTu[i];
                            }

                        }
                    }
                }
                else
                {
                    if (ListTu.Count > j)
                        return ListTu[j];
                }
            }
            return null;
        }
        
        /// <summary>
        /// Same as the TU writer, except it carries only the address, without Time or Inverse.
        /// </summary>
        public virtual void ModelToVModelDeviceParameterSpAddress(ParameterAddress parameter, ushort tu_index, Tconvert_adress_SP tu, byte table_index)
        {
            if (tu == null)
            {
                parameter.AddressesRtu[table_index] = 0xFFFF;
                if (table_index == 0)
                {
                    parameter.Address = 0;
                }
                return;
            }

            parameter.AddressesRtu[table_index] = tu_index;
            parameter.Address = tu.adress_TU;
        }

    }
}
