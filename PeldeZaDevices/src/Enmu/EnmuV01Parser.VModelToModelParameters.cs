/*
 * Fills the model's addressing tables and group descriptors from the view model's devices and
 * groups. VModelToModelParameters is the entry point. It first rebuilds the base and reserve
 * tables, filling the fixed-size ones with 255 or 65535. It then walks the primary devices, then
 * the reserve devices, then the primary devices again for an extra TsOprosa pass. The TU, Sp and
 * group-index writers take a row index from the parameter's AddressesRtu: slot 0 addresses the
 * base table and slot 1 the reserve table, and a slot of 65535 or past the table's end is skipped.
 * The group methods each copy one setting of a view-model group into a TGroup_descriptor or
 * Tadaptive_algoritm, choosing float or integer fields by the group's IsFloat.
 */
using Connection;
using PeldeZa.Devices.Enmu.Model;
using PeldeZa.Devices.Enmu.ViewModel;
using SModel = PeldeZa.Devices.Enmu.Model;
using SViewModel = PeldeZa.Devices.Enmu.ViewModel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Threading;

namespace PeldeZa.Devices.Enmu
{
    public partial class EnmuV01Parser : EnmuParser
    {
        /// <summary>
        /// Converts the in-use TsOprosa parameters of one device in their list order. Unless
        /// device.DisableTsOprosa is set, the first of them is passed over. For example, with three
        /// in-use parameters and the flag false, only the second and third reach
        /// VModelToModelDeviceParameter; with the flag true, all three do. It is called from
        /// VModelToModelParametersTsOprosa, after the main and reserve passes.
        /// </summary>
        public virtual void VModelToModelDeviceParametersAdditionalTsOprosa(SViewModel.Device device,
            Tconvert_table convert_table)
        {
            var tcParameters = device.Parameters.Where(p => p.ParameterType == SViewModel.ParameterTypeEnum.TsOprosa).Where(p => p.IsUse).ToList();

            if (tcParameters.Count > 0)
            {
                // Skip(1) drops exactly one leading entry, so a device with a single in-use
                // TsOprosa parameter contributes nothing here unless DisableTsOprosa is set.
                foreach (var parameter in tcParameters.Skip(device.DisableTsOprosa ? 0 : 1))
                {
                    VModelToModelDeviceParameter(parameter, convert_table);
                }
            }
            
        }

        /// <summary>
        /// Writes the device index and the parameter address into the base table row chosen by RTU
        /// slot 0. A slot of 65535 marks an unassigned address, and a slot at or past the table's
        /// end is ignored, so neither case changes the table. For example, slot 0 = 12 in a
        /// 2048-row table sets row 12's lokal_adr to the device index and adress_TU to
        /// parameter.Address. AddressesRtu must hold at least one element.
        /// </summary>
        public virtual void VModelToModelDeviceParametersTuParameterMain(SViewModel.Device device,
            SViewModel.ParameterAddress parameter, ObservableCollection<Tconvert_adress_TU> convert_adress)
        {
            if (parameter.AddressesRtu[0] == 65535)
                return;
            if (parameter.AddressesRtu[0] >= convert_adress.Count)
                    return;
            var tu_convert_adress = convert_adress[parameter.AddressesRtu[0]];
            tu_convert_adress.lokal_adr = (ushort)device.DeviceIndex;
            tu_convert_adress.adress_TU = parameter.Address;
        }

        /// <summary>
        /// Performs the same write as the main variant, but reads RTU slot 1 and targets the
        /// reserve table. A parameter with only one RTU slot leaves the reserve table unchanged.
        /// </summary>
        public virtual void VModelToModelDeviceParametersTuParameterAddressSecond(SViewModel.Device device,
            SViewModel.ParameterAddress parameter, ObservableCollection<Tconvert_adress_TU> convert_adress)
        {
            if (parameter.AddressesRtu.Count > 1)
            {
                if (parameter.AddressesRtu[1] == 65535)
                    return;
                if (parameter.AddressesRtu[1] >= convert_adress.Count)
                    return;
                var tu_convert_adress = convert_adress[parameter.AddressesRtu[1]];
                tu_convert_adress.lokal_adr = (ushort)device.DeviceIndex;
                tu_convert_adress.adress_TU = parameter.Address;
            }
            
        }

        /// <summary>
        /// This overload serves the Tconvert_adress_TU tables: slot 0 goes to the base table and
        /// slot 1 to the reserve one.
        /// </summary>
        public virtual void VModelToModelDeviceParametersTuParameter(SViewModel.Device device,
            SViewModel.ParameterAddress parameter,
            ObservableCollection<Tconvert_adress_TU> convert_adress,
            ObservableCollection<Tconvert_adress_TU> reserve_convert_adress)
        {
            VModelToModelDeviceParametersTuParameterMain(device, parameter, convert_adress);
            VModelToModelDeviceParametersTuParameterAddressSecond(device, parameter, reserve_convert_adress);
        }

        /// <summary>
        /// Shared worker for the Tconvert_adress_TU_V2 tables. table_index selects which
        /// AddressesRtu slot is read, and that slot's value is the row index in convert_adress.
        /// Besides the device index and address, it copies the parameter's Time and its Inverse
        /// value converted to a byte. A missing slot, the 65535 marker or a row past the end all
        /// return without writing. Example: AddressesRtu = {5, 65535} with table_index 1 hits the
        /// marker and leaves the reserve table alone, while table_index 0 fills row 5.
        /// </summary>
        public virtual void VModelToModelDeviceParametersTuParameterAny(SViewModel.Device device,
            SViewModel.ParameterAddressTu parameter,
            ObservableCollection<Tconvert_adress_TU_V2> convert_adress,
            byte table_index)
        {
            if (parameter.AddressesRtu.Count > table_index)
            {
                var rtu_index = parameter.AddressesRtu[table_index];
                if (rtu_index == 65535)
                    return;
                // This is the same bound as rtu_index >= Count. With an empty table, Count-1 is
                // -1, so every index is rejected.
                if (rtu_index > convert_adress.Count-1)
                    return;
                var tu_convert_adress = convert_adress[rtu_index];
                // The device index is narrowed to byte here, whereas the Tconvert_adress_TU path
                // uses ushort.
                tu_convert_adress.lokal_adr = (byte)device.DeviceIndex;
                tu_convert_adress.Time = parameter.Time;
                tu_convert_adress.Invert = Convert.ToByte(parameter.Inverse);
                tu_convert_adress.adress_TU = parameter.Address;
            }

        }

        /// <summary>
        /// This overload is chosen for the V2 TU tables built by the base and additional TU inits:
        /// index 0 writes the base table and index 1 the reserve table.
        /// </summary>
        public virtual void VModelToModelDeviceParametersTuParameter(SViewModel.Device device,
            SViewModel.ParameterAddressTu parameter,
            ObservableCollection<Tconvert_adress_TU_V2> convert_adress,
            ObservableCollection<Tconvert_adress_TU_V2> reserve_convert_adress)
        {
            VModelToModelDeviceParametersTuParameterAny(device, parameter, convert_adress,0);
            VModelToModelDeviceParametersTuParameterAny(device, parameter, reserve_convert_adress,1);
        }

        /// <summary>
        /// Maps every Tu parameter of the device, used or not, into the TU tables. Each one is
        /// treated as a ParameterAddressTuDouble whose ListTu holds two halves. ListTu[0] fills the
        /// ON base and reserve tables, and ListTu[1] fills the OFF ones. Every Tu parameter must
        /// therefore be of that type with at least two ListTu entries.
        /// </summary>
        public virtual void VModelToModelDeviceParametersTu(SViewModel.Device device)
        {
            var tuParameters = device.Parameters.Where(p => p.ParameterType == SViewModel.ParameterTypeEnum.Tu).ToList();
            foreach (var parameter in tuParameters)
            {
                // Resolves to the Tconvert_adress_TU_V2 overload, because the tables created in
                // VModelToModelParametersInitBaseAddressingTu hold that type.
                VModelToModelDeviceParametersTuParameter
                (
                    device,
                    ((SViewModel.ParameterAddressTuDouble)parameter).ListTu[0],
                    _model.convert_table_TU_ON.convert_adress_TU,
                    _model?.convert_adress_table?.reserv_convert_adress_TU_ON?.convert_adress_TU
                );
                VModelToModelDeviceParametersTuParameter
                (
                    device,
                    ((SViewModel.ParameterAddressTuDouble)parameter).ListTu[1],
                    _model.convert_table_TU_OFF.convert_adress_TU,
                    _model?.convert_adress_table?.reserv_convert_adress_TU_OFF?.convert_adress_TU
                );
            }
        }

        /// <summary>
        /// Performs the same slot-0 write as the TU main variant, applied to the Sp table.
        /// lokal_adr receives the device index as ushort, and the address goes into the field named
        /// adress_TU.
        /// </summary>
        public virtual void VModelToModelDeviceParametersSpParameterMain(SViewModel.Device device,
            SViewModel.ParameterAddress parameter, ObservableCollection<Tconvert_adress_SP> convert_adress)
        {
            if (parameter.AddressesRtu[0] == 65535)
                return;
            if (parameter.AddressesRtu[0] >= convert_adress.Count)
                return;
            var sp_convert_adress = convert_adress[parameter.AddressesRtu[0]];
            sp_convert_adress.lokal_adr = (ushort)device.DeviceIndex;
            sp_convert_adress.adress_TU = parameter.Address;
        }

        /// <summary>
        /// Slot-1 variant for the Sp reserve table; without a second RTU slot, nothing is written.
        /// </summary>
        public virtual void VModelToModelDeviceParametersSpParameterAddressSecond(SViewModel.Device device,
            SViewModel.ParameterAddress parameter, ObservableCollection<Tconvert_adress_SP> convert_adress)
        {
            if (parameter.AddressesRtu.Count > 1)
            {
                if (parameter.AddressesRtu[1] == 65535)
                    return;
                if (parameter.AddressesRtu[1] >= convert_adress.Count)
                    return;
                var sp_convert_adress = convert_adress[parameter.AddressesRtu[1]];
                sp_convert_adress.lokal_adr = (ushort)device.DeviceIndex;
                sp_convert_adress.adress_TU = parameter.Address;
            }
            
        }

        public virtual void VModelToModelDeviceParametersSpParameter(SViewModel.Device device,
            SViewModel.ParameterAddress parameter,
            ObservableCollection<Tconvert_adress_SP> convert_adress,
            ObservableCollection<Tconvert_adress_SP> reserve_convert_adress)
        {
            VModelToModelDeviceParametersSpParameterMain(device, parameter, convert_adress);
            VModelToModelDeviceParametersSpParameterAddressSecond(device, parameter, reserve_convert_adress);
        }

        /// <summary>
        /// Maps every Sp parameter, regardless of IsUse, into the given base table and the reserve
        /// Sp table. The reserve table is read without a null check, so
        /// VModelToModelParametersInitAdditionalAddressingSp must have run first, as
        /// VModelToModelParametersInit ensures.
        /// </summary>
        public virtual void VModelToModelDeviceParametersSp(SViewModel.Device device, Tconvert_table_SP convert_table)
        {
            var spParameters = device.Parameters.Where(p => p.ParameterType == SViewModel.ParameterTypeEnum.Sp).ToList();
            foreach (var parameter in spParameters)
            {
                VModelToModelDeviceParametersSpParameter(device, parameter, convert_table.convert_adress_SP, _model.convert_adress_table.reserv_convert_adress_SP.convert_adress_SP);
            }
        }

        /// <summary>
        /// For each in-use parameter of the given type, records the 1-based position of its group
        /// in GroupsSettings.Groups, at the row given by RTU slot 0. Example: a parameter in the
        /// third group with slot 0 = 40 sets groups[40] = 3. A group missing from the list gives
        /// IndexOf -1 and so 0. Rows no parameter claims keep the 255 set by the base init, and a
        /// later parameter with the same slot overwrites an earlier one.
        /// </summary>
        public virtual void VModelToModelDeviceParameterGroup(SViewModel.Device device,
            SViewModel.ParameterTypeEnum type, List<byte> groups)
        {
            var tcParameters = device.Parameters
                .Where(p => p.ParameterType == type)
                .Where(p => p.IsUse)
                .ToList();
            foreach (var parameter in tcParameters)
            {
                // The marker and bound checks mirror the TU and Sp writers: slots of 65535, or
                // beyond the 4096 Ts rows or 8192 Ti rows, are skipped.
                if(parameter.AddressesRtu[0] != 65535 && parameter.AddressesRtu[0] < groups.Count)
                    groups[parameter.AddressesRtu[0]] = (byte)(_viewModel.GroupsSettings.Groups.IndexOf(parameter.Group)+1);
            }
        }

        /// <summary>
        /// Creates a fresh TC table with an empty mask list. It also creates a 4096-row group-index
        /// list set to 255, the value VModelToModelDeviceParameterGroup leaves in rows it does not
        /// touch.
        /// </summary>
        public virtual void VModelToModelParametersInitBaseAddressingTs()
        {
            _model.convert_table_TC = new();
            _model.convert_table_TC.convert_adress_mask = new List<Tconvert_adress_mask>();
            _model.groupTC_parameters = new List<byte>();
            for (int i = 0; i < 4096; i++)
            {
                _model.groupTC_parameters.Add(255);
            }
        }

        /// <summary>
        /// Only the TC_opr table with an empty mask list is created; TsOprosa has no group-index
        /// list.
        /// </summary>
        public virtual void VModelToModelParametersInitBaseAddressingTsOprosa()
        {
            _model.convert_table_TC_opr = new();
            _model.convert_table_TC_opr.convert_adress_mask = new List<Tconvert_adress_mask>();
        }

        /// <summary>
        /// Mirrors the TC init for TI, with 8192 group-index rows.
        /// </summary>
        public virtual void VModelToModelParametersInitBaseAddressingTi()
        {
            _model.convert_table_TI = new();
            _model.convert_table_TI.convert_adress_mask = new List<Tconvert_adress_mask>();
            _model.groupTI_parameters = new List<byte>();
            for (int i = 0;i < 8192;i++)
            {
                _model.groupTI_parameters.Add(255);
            }
        }

        /// <summary>
        /// Builds the ON and OFF TU tables with 2048 rows each. Each row is a separate object with
        /// lokal_adr and Time at 255 and adress_TU at 65535. Rows keep these values unless a Tu
        /// parameter's RTU slot points at them, and the 2048 size is the bound checked before each
        /// write.
        /// </summary>
        public virtual void VModelToModelParametersInitBaseAddressingTu()
        {
            _model.convert_table_TU_ON = new();
            _model.convert_table_TU_ON.convert_adress_TU = new ObservableCollection<Tconvert_adress_TU_V2>();
            _model.convert_table_TU_OFF = new();
            _model.convert_table_TU_OFF.convert_adress_TU = new ObservableCollection<Tconvert_adress_TU_V2>();
            for (int i=0;i < 2048;i++)
            {
                var tu_convert_adress = new Tconvert_adress_TU_V2();
                tu_convert_adress.lokal_adr = 255;
                tu_convert_adress.Time = 255;
                tu_convert_adress.adress_TU = 65535;
                _model.convert_table_TU_ON.convert_adress_TU.Add(tu_convert_adress);
            }
            for(int i = 0; i < 2048; i++)
            {
                var tu_convert_adress = new Tconvert_adress_TU_V2();
                tu_convert_adress.lokal_adr = 255;
                tu_convert_adress.Time = 255;
                tu_convert_adress.adress_TU = 65535;
                _model.convert_table_TU_OFF.convert_adress_TU.Add(tu_convert_adress);
            }
        }

        /// <summary>
        /// Builds 256 Sp rows with both fields at 65535, so Sp RTU slots of 256 or more are dropped
        /// by the bound checks.
        /// </summary>
        public virtual void VModelToModelParametersInitBaseAddressingSp()
        {
            _model.convert_table_SP = new();
            _model.convert_table_SP.convert_adress_SP = new ObservableCollection<Tconvert_adress_SP>();
            for (int i = 0; i < 256; i++)
            {
                var tu_convert_adress = new Tconvert_adress_SP();
                tu_convert_adress.lokal_adr = 65535;
                tu_convert_adress.adress_TU = 65535;
                _model.convert_table_SP.convert_adress_SP.Add(tu_convert_adress);
            }
        }

        /// <summary>
        /// Each call replaces only its own fields of _model, so their order among themselves does
        /// not change the result.
        /// </summary>
        public virtual void VModelToModelParametersInitBaseAddressing()
        {
            VModelToModelParametersInitBaseAddressingTs();
            VModelToModelParametersInitBaseAddressingTsOprosa();
            VModelToModelParametersInitBaseAddressingTi();
            VModelToModelParametersInitBaseAddressingTu();
            VModelToModelParametersInitBaseAddressingSp();
        }

        /// <summary>
        /// Reuses an existing convert_adress_table and replaces only its TC reserve list with 4096
        /// entries of 65535. Each additional init repeats the null check, so any of them can run
        /// first.
        /// </summary>
        public virtual void VModelToModelParametersInitAdditionalAddressingTs()
        {
            if(_model.convert_adress_table == null)
                _model.convert_adress_table = new Tconvert_adress_table();
            _model.convert_adress_table.reserv_adress_TC = new List<ushort>();
            for (int i = 0; i < 4096; i++)
            {
                _model.convert_adress_table.reserv_adress_TC.Add(65535);
            }
        }

        /// <summary>
        /// Replaces the TC_opr reserve list with 1024 entries of 65535.
        /// </summary>
        public virtual void VModelToModelParametersInitAdditionalAddressingTsOprosa()
        {
            if (_model.convert_adress_table == null)
                _model.convert_adress_table = new Tconvert_adress_table();
            _model.convert_adress_table.reserv_adress_TC_opr = new List<ushort>();
            for (int i = 0; i < 1024; i++)
            {
                _model.convert_adress_table.reserv_adress_TC_opr.Add(65535);
            }
        }

        /// <summary>
        /// Replaces the TI reserve list with 8192 entries of 65535.
        /// </summary>
        public virtual void VModelToModelParametersInitAdditionalAddressingTi()
        {
            if (_model.convert_adress_table == null)
                _model.convert_adress_table = new Tconvert_adress_table();
            _model.convert_adress_table.reserv_adress_TI = new List<ushort>();
            for (int i = 0; i < 8192; i++)
            {
                _model.convert_adress_table.reserv_adress_TI.Add(65535);
            }
        }

        /// <summary>
        /// Builds reserve counterparts of the TU ON and OFF tables, with the same 2048 rows and
        /// fill values as the base ones, so slot 1 of a Tu parameter indexes the same range as slot
        /// 0.
        /// </summary>
        public virtual void VModelToModelParametersInitAdditionalAddressingTu()
        {
            if (_model.convert_adress_table == null)
                _model.convert_adress_table = new Tconvert_adress_table();
            _model.convert_adress_table.reserv_convert_adress_TU_ON = new();
            _model.convert_adress_table.reserv_convert_adress_TU_ON.convert_adress_TU = new ObservableCollection<Tconvert_adress_TU_V2>();
            _model.convert_adress_table.reserv_convert_adress_TU_OFF = new();
            _model.convert_adress_table.reserv_convert_adress_TU_OFF.convert_adress_TU = new ObservableCollection<Tconvert_adress_TU_V2>();
            for (int i = 0; i < 2048; i++)
            {
                var tu_convert_adress = new Tconvert_adress_TU_V2();
                tu_convert_adress.lokal_adr = 255;
                tu_convert_adress.Time = 255;
                tu_convert_adress.adress_TU = 65535;
                _model.convert_adress_table.reserv_convert_adress_TU_ON.convert_adress_TU.Add(tu_convert_adress);
            }
            for (int i = 0; i < 2048; i++)
            {
                var tu_convert_adress = new Tconvert_adress_TU_V2();
                tu_convert_adress.lokal_adr = 255;
                tu_convert_adress.Time = 255;
                tu_convert_adress.adress_TU = 65535;
                _model.convert_adress_table.reserv_convert_adress_TU_OFF.convert_adress_TU.Add(tu_convert_adress);
            }
        }

        /// <summary>
        /// Builds 256 reserve Sp rows, each with both fields at 65535, matching the base Sp table.
        /// </summary>
        public virtual void VModelToModelParametersInitAdditionalAddressingSp()
        {
            if (_model.convert_adress_table == null)
                _model.convert_adress_table = new Tconvert_adress_table();
            _model.convert_adress_table.reserv_convert_adress_SP = new();
            _model.convert_adress_table.reserv_convert_adress_SP.convert_adress_SP = new ObservableCollection<Tconvert_adress_SP>();
            for (int i = 0; i < 256; i++)
            {
                var sp_convert_adress = new Tconvert_adress_SP();
                sp_convert_adress.lokal_adr = 65535;
                sp_convert_adress.adress_TU = 65535;
                _model.convert_adress_table.reserv_convert_adress_SP.convert_adress_SP.Add(sp_convert_adress);
            }
        }

        public virtual void VModelToModelParametersInitAdditionalAddressing()
        {
            VModelToModelParametersInitAdditionalAddressingTs();
            VModelToModelParametersInitAdditionalAddressingTsOprosa();
            VModelToModelParametersInitAdditionalAddressingTi();
            VModelToModelParametersInitAdditionalAddressingTu();
            VModelToModelParametersInitAdditionalAddressingSp();
        }

        /// <summary>
        /// The base tables and the reserve TU and Sp tables must exist before the parameter passes,
        /// because the Tu and Sp writers index into them directly.
        /// </summary>
        public virtual void VModelToModelParametersInit()
        {
            VModelToModelParametersInitBaseAddressing();
            VModelToModelParametersInitAdditionalAddressing();
        }

        /// <summary>
        /// Main pass over the primary devices. Ts and Ti go through VModelToModelDeviceParameters
        /// and TsOprosa through its own method; then the TU, Sp and group-index tables are filled.
        /// All devices share these tables, so a later device can overwrite a TU, Sp or group row
        /// set by an earlier one.
        /// </summary>
        public virtual void VModelToModelParametersMain()
        {
            foreach (var device in _viewModel.Devices.ListDevices)
            {
                VModelToModelDeviceParameters(device, SViewModel.ParameterTypeEnum.Ts, _model.convert_table_TC);
                VModelToModelDeviceParametersTsOprosa(device, _model.convert_table_TC_opr);
                VModelToModelDeviceParameters(device, SViewModel.ParameterTypeEnum.Ti, _model.convert_table_TI);

                VModelToModelDeviceParametersTu(device);
                
                VModelToModelDeviceParametersSp(device, _model.convert_table_SP);

                VModelToModelDeviceParameterGroup(device, SViewModel.ParameterTypeEnum.Ts, _model.groupTC_parameters);
                VModelToModelDeviceParameterGroup(device, SViewModel.ParameterTypeEnum.Ti, _model.groupTI_parameters);
            }
        }

        /// <summary>
        /// Reserve devices contribute only to the TC_opr table; their Ts, Ti, Tu and Sp parameters
        /// are not mapped here.
        /// </summary>
        public virtual void VModelToModelParametersReserve()
        {
            foreach (var device in _viewModel.Devices.ListReserveDevices)
            {
                VModelToModelDeviceParametersTsOprosa(device, _model.convert_table_TC_opr);
            }
        }

        /// <summary>
        /// Extra TsOprosa pass over the primary devices, run last, after the reserve pass.
        /// </summary>
        public virtual void VModelToModelParametersTsOprosa()
        {
            
            foreach (var device in _viewModel.Devices.ListDevices)
            {
                VModelToModelDeviceParametersAdditionalTsOprosa(device, _model.convert_table_TC_opr);
            }
        }

        /// <summary>
        /// The init step replaces every table first, so calling this again rebuilds them from the
        /// current view model instead of adding to earlier data.
        /// </summary>
        public virtual void VModelToModelParameters()
        {
            VModelToModelParametersInit();
            VModelToModelParametersMain();
            VModelToModelParametersReserve();
            VModelToModelParametersTsOprosa();
        }

        public virtual void VModelToModelGroupName(SViewModel.Group group, SModel.TGroup_descriptor group_descriptor)
        {
            group_descriptor.string_group_descriptor = group.Name;
        }

        /// <summary>
        /// Sets GroupType by mapping the group's type through EnmuFeatures.GetGroupTypeIndex, with
        /// FloatFlag 0. Only for type index 3 does TitType override it. Example: TitType 2 gives
        /// the IntegrSumm index and FloatFlag 1, and TitType 1 gives IntegrSumm with FloatFlag 0.
        /// Any other TitType keeps the directly mapped value.
        /// </summary>
        public virtual void VModelToModelGroupType(SViewModel.Group group, TGroup_descriptor group_descriptor)
        {
            group_descriptor.GroupType = Convert.ToByte(EnmuFeatures.GetGroupTypeIndex((GroupTypeEnum)group.GroupType.EnumIndex));
            group_descriptor.FloatFlag = 0;
            if (group.GroupType.EnumIndex == 3)
            {
                if (group.TitType.EnumIndex == 1)
                {
                    group_descriptor.GroupType = Convert.ToByte(EnmuFeatures.GetGroupTypeIndex(GroupTypeEnum.IntegrSumm));
                    group_descriptor.FloatFlag = 0;
                }
                else if (group.TitType.EnumIndex == 2)
                {
                    group_descriptor.GroupType = Convert.ToByte(EnmuFeatures.GetGroupTypeIndex(GroupTypeEnum.IntegrSumm));
                    group_descriptor.FloatFlag = 1;
                }
            }
        }

        /// <summary>
        /// This and the next three setters each copy one group setting into the descriptor. Sign,
        /// ConvertToFloat and NotMergeAlgoritm pass through Convert.ToByte, and the coefficient is
        /// copied as is.
        /// </summary>
        public virtual void VModelToModelGroupSign(SViewModel.Group group, TGroup_descriptor group_descriptor)
        {
            group_descriptor.Sign = Convert.ToByte(group.Sign);
        }
        public virtual void VModelToModelGroupCoefTransformation(SViewModel.Group group, TGroup_descriptor group_descriptor)
        {
            group_descriptor.ScaleFactor = group.CoefTransformation;
        }
        public virtual void VModelToModelGroupConvertToFloat(SViewModel.Group group, TGroup_descriptor group_descriptor)
        {
            group_descriptor.use_float_to_transmit = Convert.ToByte(group.ConvertToFloat);
        }
        public virtual void VModelToModelGroupNotMergeAlgoritm(SViewModel.Group group, TGroup_descriptor group_descriptor)
        {
            group_descriptor.not_copmress_algoritm = Convert.ToByte(group.NotMergeAlgoritm);
        }

        /// <summary>
        /// use_2bit_TC is 1 only for groups whose type index is 1, and 0 for all others.
        /// </summary>
        public virtual void VModelToModelGroupDoublePosTs(SViewModel.Group group, TGroup_descriptor group_descriptor)
        {
            group_descriptor.use_2bit_TC = Convert.ToByte(group.GroupType.EnumIndex == 1);
        }

        /// <summary>
        /// Builds the per-channel kadr type data, with the channel count taken from EnmuConstants
        /// for the firmware version in deviceInformation. Channel 0 writes its five bytes into the
        /// descriptor's own Indications. Each later channel becomes a Tchanel_TI with a 16-byte
        /// mask and its own five bytes, appended to chanel_TI. A count of 3 therefore gives
        /// Indications plus two chanel_TI entries. Channels beyond ChannelsKadrTypesList use a new
        /// GroupChannelKadrType built from the group.
        /// </summary>
        public virtual void VModelToModelGroupKadrTypes(SViewModel.Group group, TGroup_descriptor group_descriptor)
        {
            group_descriptor.chanel_TI = new List<Tchanel_TI>();
            for(int  i = 0; i < EnmuConstants.group_channel_TI_count((EnmuVersion)_viewModel.deviceInformation.firmwareVersion.ver_proshivka); i++)
            {
                var channel = new List<byte>();
                var groupChannelKadrType = new GroupChannelKadrType(group);
                if(i < group.ChannelsKadrTypesList.Count)
                {
                    groupChannelKadrType = group.ChannelsKadrTypesList[i];
                }
                if (i == 0)
                {
                    group_descriptor.Indications = new List<byte>();
                    // channel refers to the same list object, so the Add calls at the end of the
                    // loop fill the descriptor's Indications directly.
                    channel = group_descriptor.Indications;
                }
                else if (i > 0)
                {
                    var groupChannelKadrsTypesMask = new Tchanel_TI();
                    groupChannelKadrsTypesMask.Indications = new List<byte>();
                    channel = groupChannelKadrsTypesMask.Indications;
                    // генерируем битовую маску для набора типов других ТИ,
                    // которые должны быть обновлены при поступлении этого ТИ
                    groupChannelKadrsTypesMask.Mask = new List<byte>();
                    // Only the first 16 entries of KadrTypeSet are examined. Example: entries with
                    // Index 1, 2, 1 give channel 1 the mask 1,0,1 followed by thirteen zeros, and
                    // channel 2 the mask 0,1,0 followed by thirteen zeros.
                    for (int j = 0; j < 16; j++)
                    {
                        // добавляем false в маску, если элементов мньше чем 16
                        if (group.KadrTypeSet.Count <= j)
                        {
                            groupChannelKadrsTypesMask.Mask.Add(0);
                            continue;
                        }
                        // устанавливаем true в маску для тех индексов из набора, которые входят в канал текущего типа ТИ
                        if (group.KadrTypeSet[j].Index == i)
                        {
                            groupChannelKadrsTypesMask.Mask.Add(1);
                        }
                        else
                        {
                            groupChannelKadrsTypesMask.Mask.Add(0);
                        }
                    }
                    group_descriptor.chanel_TI.Add(groupChannelKadrsTypesMask);
                }
                // Each channel gets five bytes in a fixed order: periodic, background, adaptive,
                // command 100 and command 101 kadr types. Each byte is the type's
                // ShortDescription, or 0 when that type is unset.
                channel.Add((groupChannelKadrType.PeriodicKadrType != null) ? groupChannelKadrType.PeriodicKadrType.ShortDescription : (byte)0);
                channel.Add((groupChannelKadrType.BackgroundKadrType != null) ? groupChannelKadrType.BackgroundKadrType.ShortDescription : (byte)0);
                channel.Add((groupChannelKadrType.AdaptiveKadrType != null) ? groupChannelKadrType.AdaptiveKadrType.ShortDescription : (byte)0);
                channel.Add((groupChannelKadrType.Command100KadrType != null) ? groupChannelKadrType.Command100KadrType.ShortDescription : (byte)0);
                channel.Add((groupChannelKadrType.Command101KadrType != null) ? groupChannelKadrType.Command101KadrType.ShortDescription : (byte)0);
            }
        }

        /// <summary>
        /// For float groups only the _f field is written; otherwise only the _l field is, and the
        /// unwritten field keeps whatever the Tadaptive_algoritm already held. The integer field
        /// takes the separate DeltaAbsolutUint value.
        /// </summary>
        public virtual void VModelToModelGroupAdaptiveAlgoritmDeltaAbsolut(SViewModel.Group group, SViewModel.GroupAlgoritmAdaptiveSettings adaptiveSettings, Tadaptive_algoritm adaptive_algoritm)
        {
            if (group.IsFloat)
            {
                adaptive_algoritm.delta_absolut_f = adaptiveSettings.DeltaAbsolut;
                return;
            }
            adaptive_algoritm.delta_absolut_l = adaptiveSettings.DeltaAbsolutUint;
        }

        /// <summary>
        /// Unlike the other three adaptive setters, both branches read DeltaRelative; there is no
        /// separate integer source for the _l field.
        /// </summary>
        public virtual void VModelToModelGroupAdaptiveAlgoritmDeltaRelative(SViewModel.Group group, SViewModel.GroupAlgoritmAdaptiveSettings adaptiveSettings, Tadaptive_algoritm adaptive_algoritm)
        {
            if (group.IsFloat)
            {
                adaptive_algoritm.delta_relative_f = adaptiveSettings.DeltaRelative;
                return;
            }
            adaptive_algoritm.delta_relative_l = adaptiveSettings.DeltaRelative;
        }

        /// <summary>
        /// Float groups take UpperBound; integer groups take UpperBoundUint.
        /// </summary>
        public virtual void VModelToModelGroupAdaptiveAlgoritmUpperBound(SViewModel.Group group, SViewModel.GroupAlgoritmAdaptiveSettings adaptiveSettings, Tadaptive_algoritm adaptive_algoritm)
        {
            if (group.IsFloat)
            {
                adaptive_algoritm.upper_bound_f = adaptiveSettings.UpperBound;
                return;
            }
            adaptive_algoritm.upper_bound_l = adaptiveSettings.UpperBoundUint;
        }

        /// <summary>
        /// Float groups take LowerBound; integer groups take LowerBoundUint.
        /// </summary>
        public virtual void VModelToModelGroupAdaptiveAlgoritmLowerBound(SViewModel.Group group, SViewModel.GroupAlgoritmAdaptiveSettings adaptiveSettings, Tadaptive_algoritm adaptive_algoritm)
        {
            if (group.IsFloat)
            {
                adaptive_algoritm.lower_bound_f = adaptiveSettings.LowerBound;
                return;
            }
            adaptive_algoritm.lower_bound_l = adaptiveSettings.LowerBoundUint;
        }

    }
}
