/*
 * Adds the Sp parameter kind to the inherited parser and converts it both ways between the model's
 * Sp address tables and the view model's devices. Model to view: for each Sp parameter it picks a
 * row from the main table and then from the reserve table, and stores each row's index in
 * AddressesRtu slot 0 or 1 and the row's adress_TU in Address. View to model: the init methods
 * first fill both tables with max_SP_parameters rows set to 0xFFFF. Then each parameter writes its
 * device index and Address into the rows its slots point to. Channel start addresses for Ts, Ti,
 * Ts polling, Tu and Sp are copied both ways.
 */
using PeldeZa.Devices.Encm.Encm3V5.Model;
using PeldeZa.Devices.Encm.Encm3V5.ViewModel;
using PeldeZa.Extensions;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace PeldeZa.Devices.Encm.Encm3V5
{
    public class Encm3V5v02Parser : Encm3V5v01Parser
    {
        #region Модел в VModel

        /// <summary>
        /// Only the main Sp table is counted: rows whose lokal_adr equals the device index. Rows in
        /// the reserve table do not add to NumSp.
        /// </summary>
        public virtual void ModelToVModelDeviceNumParametersSp(Device device)
        {
            var numTs = _model.convert_table_SP.convert_adress_SP.Where(u => u.lokal_adr == device.DeviceIndex).ToList();
            device.NumSp = (UInt16)numTs.Count;
        }

        public override void ModelToVModelChannelAddressing(Channel Channel, Thead_chanel head_chanel)
        {
            Channel.SetStartAdressTsWithioutUpdate(head_chanel.start_adress_TC);
            Channel.SetStartAdressTiWithioutUpdate(head_chanel.start_adress_TI);
            Channel.SetStartAdressTsOprosaWithioutUpdate(head_chanel.start_adress_TC_oprosa);
            Channel.SetStartAdressTuWithioutUpdate(head_chanel.start_adress_TU);
            Channel.SetStartAdressSpWithioutUpdate(head_chanel.start_adress_SP);
        }

        /// <summary>
        /// IEC 101 IED Ti parameters reuse the ordinary Ti conversion without any IED-specific
        /// handling.
        /// </summary>
        public override void ModelToVModelDeviceParameterIec101IedTi(List<ParameterAddress> Parameters, int j, int indexTI)
        {
            ModelToVModelDeviceParameterTi(Parameters, j, indexTI);
        }

        /// <summary>
        /// ListTu arrives already filtered to this device's rows, and reassigning it below changes
        /// only the local copy. If the device cannot set the command address, the first row whose
        /// adress_TU equals the parameter's Address is returned. Otherwise the main table
        /// (table_index 0) is matched purely by position: the j-th Sp parameter gets the device's
        /// j-th row, or null when the device has fewer rows.
        /// </summary>
        public virtual Tconvert_adress_SP ModelToVModelDeviceParameterSpSpecificFindSP(Device device, List<ParameterAddress> Parameters, int j, List<Tconvert_adress_SP> ListTu, byte table_index)
        {
            var parameter = Parameters[j];
            if (!device.CanSetTuAddress)
            {
                ListTu = ListTu.Where(p => p.adress_TU == parameter.Address).ToList();
                // Когда нельзя задать адрес упраляющей команды поиск просходит по адресу параметра
                if (ListTu.Count > 0)
                    return ListTu.First();
            }
            else
            {
                // Когда можно задать адрес упраляющей команды
                if (table_index > 0)
                {
                    // Для второй таблицы 
                    var val = ListTu.Where(p => p.adress_TU == parameter.Address).ToList();
                    // Parameters sharing one Address are matched to matching rows in order.
                    // Example: P0 and P1 both have Address 5 and the reserve list holds two rows
                    // with adress_TU 5. P1 is at index 1 among the Address-5 parameters, so it
                    // gets val[1]. A third such parameter would get null.
                    if (val.Count > 0)
                    {
                        // Если в таблице нашлись адреса с таким адресом то этот адрес привязывается к параметру
                        var listTu = Parameters.Where(p => p.Address == parameter.Address).ToList();
                        var listTuIndex = listTu.IndexOf(parameter);
                        if (val.Count > listTuIndex)
                            return val[listTuIndex < 0 ? 0 : listTuIndex];
                    }
                    else
                    {
                        // Address 0 appears when the main-table pass found no row (see
                        // ModelToVModelDeviceParameterSpAddress). In that case the first reserve
                        // row whose adress_TU is used by no Sp parameter of this device is
                        // returned.
                        if (parameter.Address == 0)
                        {
                            // Для управляющих команд по умолчанию
                            for (int i = 0; i < ListTu.Count; i++)
                            {
                                var list = Parameters.Where(p => p.Address == ListTu[i].adress_TU).ToList();
                                if (list.Count == 0)
                                    return ListTu[i];
                            }
                        }
                    }
                }
                else
                {
                    // Для первой таблицы
                    if (ListTu.Count > j)
                        return ListTu[j];
                }
            }

            return null;
        }

        /// <summary>
        /// A null row stores 65535 in the slot, which VModelToModel treats as "no binding". Only
        /// the main-table pass resets Address to 0, and that is what steers the following reserve
        /// pass into its default-command branch. A found row overwrites Address with the row's
        /// adress_TU.
        /// </summary>
        public virtual void ModelToVModelDeviceParameterSpAddress(ParameterAddress parameter, UInt16 tu_index, Tconvert_adress_SP tu, byte table_index)
        {
            // Если не нашлось адреса на странице то ставляется начение по умолчанию
            if (tu == null)
            {
                parameter.AddressesRtu[table_index] = 65535;
                if (table_index == 0)
                    parameter.Address = 0;
            }
            else
            {
                parameter.AddressesRtu[table_index] = tu_index;
                parameter.Address = tu.adress_TU;
            }
        }

        public virtual void ModelToVModelDeviceParameterSpSpecific(Device device, List<ParameterAddress> Parameters, int j, ObservableCollection<Tconvert_adress_SP> convert_adress, byte table_index)
        {
            var parameter = Parameters[j];
            var ListTu = convert_adress.Where(p => p.lokal_adr == device.DeviceIndex).ToList();
            var tu = ModelToVModelDeviceParameterSpSpecificFindSP(device, Parameters, j, ListTu, table_index);
            // The index is the row's position in the whole table, not in the device-filtered list,
            // because VModelToModel indexes the full table with it. When tu is null, the index is
            // not stored.
            var index = (UInt16)convert_adress.IndexOf(tu);
            ModelToVModelDeviceParameterSpAddress(parameter, index, tu, table_index);
            // Every channel address of the parameter is enabled, whether or not a row was found.
            parameter.ChannelAddresses.ForEach(c => { c.Enable = true; });
        }

        /// <summary>
        /// The main table must be processed before the reserve table, since the main pass may
        /// rewrite parameter.Address, which the reserve search then matches on.
        /// </summary>
        public virtual void ModelToVModelDeviceParameterSp(Device device, List<ParameterAddress> Parameters, int j)
        {
            ModelToVModelDeviceParameterSpSpecific(device, Parameters, j, _model.convert_table_SP.convert_adress_SP, 0);
            ModelToVModelDeviceParameterSpSpecific(device, Parameters, j, _model.convert_adress_table.reserv_convert_adress_SP.convert_adress_SP, 1);
        }

        /// <summary>
        /// indexSP is carried by ref across devices. Once the running count passes 256, the
        /// remaining Sp parameters of this and every later device are left unconverted. NumSp is
        /// still computed for each device.
        /// </summary>
        public virtual void ModelToVModelDeviceParametersAnySp(Device device, ref int indexTC, ref int indexTI, ref int indexTU, ref int indexSP)
        {
            ModelToVModelDeviceNumParametersSp(device);
            var Parameters = device.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Sp).ToList();
            for (int j = 0; j < Parameters.Count; j++)
            {
                if (indexSP > 256)
                    break;
                ModelToVModelDeviceParameterSp(device, Parameters, j);
                indexSP++;
            }
        }

        /// <summary>
        /// All four kinds share the same ref counters in this order, so each kind's limit check
        /// sees counts accumulated by earlier devices.
        /// </summary>
        public override void ModelToVModelDeviceParametersAny(Device device, Theading_device heading_device, ref int indexTC, ref int indexTI, ref int indexTU, ref int indexSP)
        {
            ModelToVModelDeviceParametersAnyTs(device, heading_device, ref indexTC, ref indexTI, ref indexTU, ref indexSP);
            ModelToVModelDeviceParametersAnyTi(device, heading_device, ref indexTC, ref indexTI, ref indexTU, ref indexSP);
            ModelToVModelDeviceParametersAnyTu(device, ref indexTC, ref indexTI, ref indexTU, ref indexSP);
            ModelToVModelDeviceParametersAnySp(device, ref indexTC, ref indexTI, ref indexTU, ref indexSP);
        }

        /// <summary>
        /// Devices with unlimited parameters go through the IEC 101 IED path, which does not
        /// include the Sp conversion shown here.
        /// </summary>
        public override void ModelToVModelDeviceParametersMainAny(Device device, Theading_device heading_device, ref int indexTC, ref int indexTI, ref int indexTU, ref int indexSP)
        {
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

        #endregion

        #region VModel в модель

        /// <summary>
        /// Each row starts with lokal_adr and adress_TU set to 0xFFFF. Only rows referenced by a
        /// parameter's AddressesRtu[0] are overwritten later. The table length set here bounds the
        /// range check in VModelToModelDeviceParametersSpParameterMain.
        /// </summary>
        public virtual void VModelToModelParametersInitBaseAddressingSp()
        {
            _model.convert_table_SP = new Tconvert_table_SP();
            _model.convert_table_SP.convert_adress_SP = new ObservableCollection<Tconvert_adress_SP>();
            for (int i = 0; i < Encm3V5Constants.max_SP_parameters; i++)
            {
                var head_adress_tu = new Tconvert_adress_SP();
                head_adress_tu.lokal_adr = 0xFFFF;
                head_adress_tu.adress_TU = 0xFFFF;
                _model.convert_table_SP.convert_adress_SP.Add(head_adress_tu);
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

        /// <summary>
        /// An existing convert_adress_table is kept, but its reserve Sp table is always replaced
        /// with a fresh one of max_SP_parameters 0xFFFF rows. VModelToModelDeviceParametersSp reads
        /// this reserve table, so this init must run before it.
        /// </summary>
        public virtual void VModelToModelParametersInitAdditionalAddressingSp()
        {
            if (_model.convert_adress_table == null)
                _model.convert_adress_table = new Tconvert_adress_table();
            _model.convert_adress_table.reserv_convert_adress_SP = new Tconvert_table_SP();
            _model.convert_adress_table.reserv_convert_adress_SP.convert_adress_SP = new ObservableCollection<Tconvert_adress_SP>();
            for (int i = 0; i < Encm3V5Constants.max_SP_parameters; i++)
            {
                var head_adress_tu = new Tconvert_adress_SP();
                head_adress_tu.lokal_adr = 0xFFFF;
                head_adress_tu.adress_TU = 0xFFFF;
                _model.convert_adress_table.reserv_convert_adress_SP.convert_adress_SP.Add(head_adress_tu);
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
            head_chanel.start_adress_TC = Channel.StartAdressTs;
            head_chanel.start_adress_TI = Channel.StartAdressTi;
            head_chanel.start_adress_TC_oprosa = Channel.StartAdressTsOprosa;
            head_chanel.start_adress_TU = Channel.StartAdressTu;
            head_chanel.start_adress_SP = Channel.StartAdressSp;
        }

        /// <summary>
        /// Sepam and Bmrz devices always get TC_opr_disable = 1, regardless of the device's
        /// DisableTsOprosa setting.
        /// </summary>
        public override void VModelToModelDeviceDisableTsOprosa(Theading_device heading_device, Device device)
        {
            if (device.Type == TypePollingDeviceEnum.Sepam || device.Type == TypePollingDeviceEnum.Bmrz)
                heading_device.port.TC_opr_disable = 1;
            else
                heading_device.port.TC_opr_disable = Convert.ToByte(device.DisableTsOprosa);
        }

        /// <summary>
        /// Slot 0 holds a row index into the main table. 65535 means unbound, and indexes at or
        /// beyond the table length are ignored. If two parameters point to the same row, the one
        /// processed later overwrites the earlier binding.
        /// </summary>
        public virtual void VModelToModelDeviceParametersSpParameterMain(Device device, ParameterAddress parameter, ObservableCollection<Tconvert_adress_SP> convert_adress)
        {
            // Если адрес не 0xFFFF (адреса в таблице по умолчанию не валидны)
            if (parameter.AddressesRtu[0] == 65535)
                return;
            // Проверка что бы адрес не выходил за разрешенную структуру
            if (parameter.AddressesRtu[0] >= convert_adress.Count)
                return;
            // Запись информации о привязки
            var adress = convert_adress[parameter.AddressesRtu[0]];
            adress.lokal_adr = (ushort)device.DeviceIndex;
            adress.adress_TU = parameter.Address;
        }

        /// <summary>
        /// The reserve binding is written only when the parameter has a second AddressesRtu slot.
        /// The same 65535 and range rules apply, but against the reserve table.
        /// </summary>
        public virtual void VModelToModelDeviceParametersSpParameterAddressSecond(Device device, ParameterAddress parameter, ObservableCollection<Tconvert_adress_SP> convert_adress)
        {
            if (parameter.AddressesRtu.Count > 1)
            {
                // Если адрес не 0xFFFF (адреса в таблице по умолчанию не валидны)
                if (parameter.AddressesRtu[1] == 65535)
                    return;
                // Проверка что бы адрес не выходил за разрешенную структуру
                if (parameter.AddressesRtu[1] >= convert_adress.Count)
                    return;
                // Запись информации о привязки
                var adress = convert_adress[parameter.AddressesRtu[1]];
                adress.lokal_adr = (ushort)device.DeviceIndex;
                adress.adress_TU = parameter.Address;
            }
        }

        public virtual void VModelToModelDeviceParametersSpParameter(Device device, ParameterAddress parameter, ObservableCollection<Tconvert_adress_SP> convert_adress, ObservableCollection<Tconvert_adress_SP> reserve_convert_adress)
        {
            VModelToModelDeviceParametersSpParameterMain(device, parameter, convert_adress);
            VModelToModelDeviceParametersSpParameterAddressSecond(device, parameter, reserve_convert_adress);
        }

        /// <summary>
        /// The main table comes from the argument, but the reserve table is always read from
        /// _model.convert_adress_table.
        /// </summary>
        public virtual void VModelToModelDeviceParametersSp(Device device, Tconvert_table_SP convert_table)
        {
            var Parameters = device.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Sp).ToList();
            foreach (var parameter in Parameters)
            {
                VModelToModelDeviceParametersSpParameter(device, parameter, convert_table.convert_adress_SP, _model.convert_adress_table.reserv_convert_adress_SP.convert_adress_SP);
            }
        }

        /// <summary>
        /// Before this runs, the base and additional addressing init must have recreated the
        /// tables, because Sp rows are written into whatever table instances exist at this point.
        /// </summary>
        public override void VModelToModelParametersMain()
        {
            foreach (Device device in _viewModel.Devices.ListDevices)
            {
                VModelToModelDeviceParameters(device, ParameterTypeEnum.Ts, _model.convert_table_TC);
                VModelToModelDeviceParametersTsOprosa(device, _model.convert_table_TC_opr);
                VModelToModelDeviceParameters(device, ParameterTypeEnum.Ti, _model.convert_table_TI);
                VModelToModelDeviceParametersTu(device);
                VModelToModelDeviceParametersSp(device, _model.convert_table_SP);
                VModelToModelDeviceParameterGroup(device, ParameterTypeEnum.Ts, _model.groupTC_parameters);
                VModelToModelDeviceParameterGroup(device, ParameterTypeEnum.Ti, _model.groupTI_parameters);
            }
        }
        #endregion

        #region Дополнительные методы
        /// <summary>
        /// Returns a new list holding every device in the view model, in their current order.
        /// </summary>
        public override List<Device> VModelToModelCoeffGetListDevices()
        {
            return _viewModel.Devices.ListDevices.ToList();
        }
        #endregion
    }
}
