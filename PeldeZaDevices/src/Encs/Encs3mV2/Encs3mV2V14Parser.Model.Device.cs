/*
 * Converts device parameter addressing between the stored configuration model and the editing view
 * model, adding a fifth address kind, SP, next to TS, TS-polling, TI and TU. Reading
 * (ModelToVModel…) resolves each SP parameter against a main SP table and a reserve SP table,
 * storing the slot index per table in AddressesRtu. Writing (VModelToModel…) first rebuilds both
 * tables as 256 unused slots and then fills the slot each parameter points at. The 65535 value
 * marks an unused slot in the tables and a missing slot in AddressesRtu. Parameter counters passed
 * by ref are shared across all devices of one conversion.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PeldeZa.Devices.Encs.Encs3mV2.Model;
using PeldeZa.Devices.Encs.Encs3mV2.ViewModel;
using PeldeZa.Extensions;

namespace PeldeZa.Devices.Encs.Encs3mV2
{
    public class Encs3mV2V14Parser : Encs3mV2V13Parser
    {
        public virtual void ModelToVModelDeviceNumParametersSp(Device device)
        {
            // Counts the main SP table entries whose lokal_adr equals this device's index; entries
            // anywhere in the table count, not only a contiguous run.
            device.NumSp = (ushort)_model.convert_table_SP.convert_adress_SP.Where(u => u.lokal_adr == device.DeviceIndex).ToList().Count;
        }
        public override void ModelToVModelChannelAddressing(Channel Channel, Thead_chanel head_chanel)
        {
            // Copies all five start addresses from the channel header, SP included, into the
            // channel.
            Channel.SetStartAdressTsWithioutUpdate(head_chanel.start_adress_TC);
            Channel.SetStartAdressTiWithioutUpdate(head_chanel.start_adress_TI);
            Channel.SetStartAdressTsOprosaWithioutUpdate(head_chanel.start_adress_TC_oprosa);
            Channel.SetStartAdressTuWithioutUpdate(head_chanel.start_adress_TU);
            Channel.SetStartAdressSpWithioutUpdate(head_chanel.start_adress_SP);
        }
        public override void VModelToModelDeviceDisableTsOprosa(Theading_device heading_device, Device device)
        {
            // Sepam and Bmrz devices always get TC_opr_disable = 1, whatever DisableTsOprosa
            // holds; other types take DisableTsOprosa through Convert.ToByte.
            if (device.Type == TypePollingDeviceEnum.Sepam || device.Type == TypePollingDeviceEnum.Bmrz)
            {
                heading_device.port.TC_opr_disable = 1;
            }
            else
            {
                heading_device.port.TC_opr_disable = Convert.ToByte(device.DisableTsOprosa);
            }
        }
        public override void ModelToVModelDeviceParameterIec101IedTi(List<ParameterAddress> Parameters, int j, int indexTI)
        {
            // IEC 101 IED TI parameters are resolved exactly like ordinary TI parameters.
            ModelToVModelDeviceParameterTi(Parameters, j, indexTI);
        }
        /// <summary>
        /// Picks the SP table entry for Parameters[j] from ListTu, which holds only this device's
        /// entries in table order. It returns null when nothing fits, and the caller records that
        /// as slot 65535.
        /// </summary>
        public virtual Tconvert_adress_SP ModelToVModelDeviceParameterSpSpecificFindSP(Device device, List<ParameterAddress> Parameters, int j, List<Tconvert_adress_SP> ListTu, byte table_index)
        {
            ParameterAddress parameter = Parameters[j];
            // Without settable TU addresses the match is by address only: the first entry whose
            // adress_TU equals the parameter's Address. Reassigning ListTu changes only the local
            // list, not the caller's.
            if (!device.CanSetTuAddress)
            {
                ListTu = ListTu.Where(p => p.adress_TU == parameter.Address).ToList();
                if (ListTu.Count > 0)
                {
                    return ListTu.First();
                }
            }
            else if (table_index > 0)
            {
                // Reserve table: parameters sharing one address take matching entries in order.
                // For example, two parameters at address 5 and entries [A, B] at address 5 give
                // the second parameter B. A third such parameter gets null.
                List<Tconvert_adress_SP> ListTemp = ListTu.Where(p => p.adress_TU == parameter.Address).ToList();
                if (ListTemp.Count > 0)
                {
                    List<ParameterAddress> ListParameter = Parameters.Where(p => p.Address == parameter.Address).ToList();
                    int foundIndex = ListParameter.IndexOf(parameter);
                    if (ListTemp.Count > foundIndex)
                    {
                        return ListTemp[foundIndex < 0 ? 0 : foundIndex];
                    }
                }
                else if (parameter.Address == 0)
                {
                    for (int i = 0; i < ListTu.Count; i++)
                        if (Parameters.Where(p => p.Address == ListTu[i].adress_TU).ToList().Count == 0)
                        {
                            return ListTu[i];
                        }
                }
            }
            else if (ListTu.Count > j)
            {
                return ListTu[j];
            }
            return null;
        }
        public virtual void ModelToVModelDeviceParameterSpAddress(ParameterAddress parameter, ushort tu_index, Tconvert_adress_SP tu, byte table_index)
        {
            // A missing entry stores 65535 as the slot. Only the main table (index 0) resets
            // Address to 0; a missing reserve entry leaves the main result alone.
            if (tu == null)
            {
                parameter.AddressesRtu[table_index] = 65535;
                if (table_index == 0)
                {
                    parameter.Address = 0;
                }
            }
            else
            {
                parameter.AddressesRtu[table_index] = tu_index;
                parameter.Address = tu.adress_TU;
            }
        }

        public virtual void ModelToVModelDeviceParameterSpSpecific(Device device, List<ParameterAddress> Parameters, int j, System.Collections.ObjectModel.ObservableCollection<Tconvert_adress_SP> convert_adress, byte table_index)
        {
            ParameterAddress parameter = Parameters[j];
            List<Tconvert_adress_SP> ListTu = convert_adress.Where(p => p.lokal_adr == device.DeviceIndex).ToList();
            Tconvert_adress_SP tu = ModelToVModelDeviceParameterSpSpecificFindSP(device, Parameters, j, ListTu, table_index);
            // When tu is null, IndexOf gives -1, which becomes 65535 as ushort. The value is
            // ignored, because the null branch writes 65535 itself.
            ushort tu_index = (ushort)convert_adress.IndexOf(tu);
            ModelToVModelDeviceParameterSpAddress(parameter, tu_index, tu, table_index);
            // Every channel address is enabled whether or not an entry was found.
            parameter.ChannelAddresses.ForEach(c => c.Enable = true);
        }
        public virtual void ModelToVModelDeviceParameterSp(Device device, List<ParameterAddress> Parameters, int j)
        {
            // The main table must run first: it sets parameter.Address, which the reserve lookup
            // then matches on. For example, a main entry with adress_TU 12 makes the reserve
            // search for 12. A failed main lookup sets 0, so the reserve takes the first unused
            // entry.
            ModelToVModelDeviceParameterSpSpecific(device, Parameters, j, _model.convert_table_SP.convert_adress_SP, 0);
            ModelToVModelDeviceParameterSpSpecific(device, Parameters, j, _model.convert_adress_table.reserv_convert_adress_SP.convert_adress_SP, 1);
        }
        public virtual void ModelToVModelDeviceParametersAnySp(Device device, ref int indexTC, ref int indexTI, ref int indexTU, ref int indexSP)
        {
            ModelToVModelDeviceNumParametersSp(device);
            List<ParameterAddress> Parameters = device.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Sp).ToList();
            for (int j = 0; j < Parameters.Count; j++)
            {
                // The SP counter is shared across devices through ref and checked before each
                // parameter. Once it passes 256, the remaining SP parameters of this and later
                // devices are not read. The other counters only pass through.
                if (indexSP > 256)
                {
                    break;
                }
                ModelToVModelDeviceParameterSp(device, Parameters, j);
                indexSP++;
            }
        }

        public override void ModelToVModelDeviceParametersAny(Device device, Theading_device heading_device, ref int indexTC, ref int indexTI, ref int indexTU, ref int indexSP)
        {
            // Types are read in the order TS, TI, TU, SP, all advancing the same shared counters.
            ModelToVModelDeviceParametersAnyTs(device, heading_device, ref indexTC, ref indexTI, ref indexTU, ref indexSP);
            ModelToVModelDeviceParametersAnyTi(device, heading_device, ref indexTC, ref indexTI, ref indexTU, ref indexSP);
            ModelToVModelDeviceParametersAnyTu(device, ref indexTC, ref indexTI, ref indexTU, ref indexSP);
            ModelToVModelDeviceParametersAnySp(device, ref indexTC, ref indexTI, ref indexTU, ref indexSP);
        }

        public override void ModelToVModelDeviceParametersMainAny(Device device, Theading_device heading_device, ref int indexTC, ref int indexTI, ref int indexTU, ref int indexSP)
        {
            // Devices flagged as unlimited take the IEC 101 IED path instead of the per-type path
            // that includes SP.
            if (device.IsUnLimitedParameters)
            {
                ModelToVModelDeviceParametersIec101Ied(device, ref indexTC, ref indexTI, ref indexTU, ref indexSP);
            }
            else
            {
                ModelToVModelDeviceParametersAny(device, heading_device, ref indexTC, ref indexTI, ref indexTU, ref indexSP);
            }
        }
        public override void ModelToVModelDeviceParameterGroup(ParameterAddress parameter, List<byte> groups)
        {
            ModelToVModelDeviceParameterGroupAny(parameter, groups);
        }
        public virtual void VModelToModelParametersInitBaseAddressingSp()
        {
            _model.convert_table_SP = new Tconvert_table_SP();
            _model.convert_table_SP.convert_adress_SP = new System.Collections.ObjectModel.ObservableCollection<Tconvert_adress_SP>();
            // The table is rebuilt from scratch with 256 slots, each holding 65535 in lokal_adr
            // and adress_TU. Slots not written later keep these values.
            for (int j = 0; j < 256; j++)
            {
                Tconvert_adress_SP Paramerter = new Tconvert_adress_SP();
                Paramerter.lokal_adr = 65535;
                Paramerter.adress_TU = 65535;
                _model.convert_table_SP.convert_adress_SP.Add(Paramerter);
            }
        }
        public override void VModelToModelParametersInitBaseAddressing()
        {
            VModelToModelParametersInitBaseAddressingTs();
            VModelToModelParametersInitBaseAddressingTsOprosa();
            VModelToModelParametersInitBaseAddressingTi();
            VModelToModelParametersInitBaseAddressingTu();
            VModelToModelParametersInitBaseAddressingSp();
        }
        public virtual void VModelToModelParametersInitAdditionalAddressingSp()
        {
            // Only the reserve SP table is replaced; an existing convert_adress_table keeps its
            // other contents.
            if (_model.convert_adress_table == null)
            {
                _model.convert_adress_table = new Tconvert_adress_table();
            }
            _model.convert_adress_table.reserv_convert_adress_SP = new Tconvert_table_SP();
            _model.convert_adress_table.reserv_convert_adress_SP.convert_adress_SP = new System.Collections.ObjectModel.ObservableCollection<Tconvert_adress_SP>();
            for (int j = 0; j < 256; j++)
            {
                Tconvert_adress_SP Paramerter = new Tconvert_adress_SP();
                Paramerter.lokal_adr = 65535;
                Paramerter.adress_TU = 65535;
                _model.convert_adress_table.reserv_convert_adress_SP.convert_adress_SP.Add(Paramerter);
            }
        }
        public override void VModelToModelParametersInitAdditionalAddressing()
        {
            VModelToModelParametersInitAdditionalAddressingTs();
            VModelToModelParametersInitAdditionalAddressingTsOprosa();
            VModelToModelParametersInitAdditionalAddressingTi();
            VModelToModelParametersInitAdditionalAddressingTu();
            VModelToModelParametersInitAdditionalAddressingSp();
        }
        public override void VModelToModelChannelAddressing(Thead_chanel head_chanel, Channel Channel)
        {
            // Mirrors ModelToVModelChannelAddressing, writing the five channel start addresses
            // back to the header.
            head_chanel.start_adress_TC = Channel.StartAdressTs;
            head_chanel.start_adress_TI = Channel.StartAdressTi;
            head_chanel.start_adress_TC_oprosa = Channel.StartAdressTsOprosa;
            head_chanel.start_adress_TU = Channel.StartAdressTu;
            head_chanel.start_adress_SP = Channel.StartAdressSp;
        }
        public virtual void VModelToModelDeviceParametersSpParameterMain(Device device, ParameterAddress parameter, System.Collections.ObjectModel.ObservableCollection<Tconvert_adress_SP> convert_adress)
        {
            // The main slot index comes from AddressesRtu[0]. 65535 or an index past the table end
            // writes nothing. Two parameters pointing at one slot leave the later one's values.
            if (parameter.AddressesRtu[0] == 65535)
            {
                return;
            }
            if (parameter.AddressesRtu[0] >= convert_adress.Count)
            {
                return;
            }
            Tconvert_adress_SP convert_adress_SP = convert_adress[parameter.AddressesRtu[0]];
            convert_adress_SP.lokal_adr = (ushort)device.DeviceIndex;
            convert_adress_SP.adress_TU = parameter.Address;
        }
        public virtual void VModelToModelDeviceParametersSpParameterAddressSecond(Device device, ParameterAddress parameter, System.Collections.ObjectModel.ObservableCollection<Tconvert_adress_SP> convert_adress)
        {
            // The reserve slot is written only when AddressesRtu has a second element, with the
            // same 65535 and range checks as the main slot.
            if (parameter.AddressesRtu.Count > 1)
            {
                if (parameter.AddressesRtu[1] == 65535)
                {
                    return;
                }
                if (parameter.AddressesRtu[1] >= convert_adress.Count)
                {
                    return;
                }
                Tconvert_adress_SP convert_adress_SP = convert_adress[parameter.AddressesRtu[1]];
                convert_adress_SP.lokal_adr = (ushort)device.DeviceIndex;
                convert_adress_SP.adress_TU = parameter.Address;
            }
        }
        public virtual void VModelToModelDeviceParametersSpParameter(Device device, ParameterAddress parameter, System.Collections.ObjectModel.ObservableCollection<Tconvert_adress_SP> convert_adress, System.Collections.ObjectModel.ObservableCollection<Tconvert_adress_SP> reserve_convert_adress)
        {
            VModelToModelDeviceParametersSpParameterMain(device, parameter, convert_adress);
            VModelToModelDeviceParametersSpParameterAddressSecond(device, parameter, reserve_convert_adress);
        }
        public virtual void VModelToModelDeviceParametersSp(Device device, Tconvert_table_SP convert_table)
        {
            // The main table comes from the argument, but the reserve table is always taken from
            // _model. This needs VModelToModelParametersInitAdditionalAddressingSp to have created
            // it beforehand.
            List<ParameterAddress> ParametersTu = device.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Sp).ToList();
            foreach (ParameterAddress parameter in ParametersTu)
            {
                VModelToModelDeviceParametersSpParameter(device, parameter, convert_table.convert_adress_SP, _model.convert_adress_table.reserv_convert_adress_SP.convert_adress_SP);
            }
        }
        public override void VModelToModelParametersMain()
        {
            foreach (Device device in _viewModel.Devices.ListDevices)
            {
                // Per device, SP is written after TU, into tables that the init methods must
                // already have reset. Groups are built only for TS and TI.
                VModelToModelDeviceParameters(device, ParameterTypeEnum.Ts, _model.convert_table_TC);
                VModelToModelDeviceParametersTsOprosa(device, _model.convert_table_TC_opr);
                VModelToModelDeviceParameters(device, ParameterTypeEnum.Ti, _model.convert_table_TI);
                VModelToModelDeviceParametersTu(device);
                VModelToModelDeviceParametersSp(device, _model.convert_table_SP);
                VModelToModelDeviceParameterGroup(device, ParameterTypeEnum.Ts, _model.groupTC_parameters);
                VModelToModelDeviceParameterGroup(device, ParameterTypeEnum.Ti, _model.groupTI_parameters);
            }
        }
        public override List<Device> VModelToModelCoeffGetListDevices()
        {
            // Returns a new list holding every device, so callers can change the list without
            // touching the view model's collection.
            return _viewModel.Devices.ListDevices.ToList();
        }
    }
}
