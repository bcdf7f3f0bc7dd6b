using PeldeZa.Devices.Encs.Encs3mV2.Model;
using PeldeZa.Devices.Encs.Encs3mV2.ViewModel;
using System;
using System.Collections.Generic;

namespace PeldeZa.Devices.Encs.Encs3mV2
{
    /// <summary>
    /// Parser for version 7 configurations: adds the per-channel address table choice and reserve
    /// second-address tables for TS, TS oprosa, TI and TU on top of the version 5 and 6 behaviour.
    /// </summary>
    public class Encs3mV2V7Parser : Encs3mV2V6Parser
    {
        #region Чтение

        /// <summary>
        /// Осуществляет конвертацию из модели в вью модель.
        /// </summary>
        /// <param name="viewModel">вью модель для конвертации.</param>
        public override void ModelToVModel(Encs3mV2ViewModel viewModel)
        {
            // Info and groups are read before channels, devices and parameters, which the later
            // steps build on.
            ModelToVModelInfo();
            ModelToVModelGroups();
            ModelToVModelCommon();
            ModelToVModelNetWork();
            ModelToVModelUarts();
            ModelToVModelUdp();
            ModelToVModelNtp();
            ModelToVModelIec104();
            ModelToVModelChannels();
            ModelToVModelClients();
            ModelToVModelDevices();
            ModelToVModelDeviceParameters();
            ModelToVModelAvr(viewModel);
        }

        /// <summary>
        /// Конвертирует модель канала во вью модель если разрешен выбор таблицы адресов ТИ,ТС,ТУ.
        /// </summary>
        /// <param name="Channel">Вью модель канала.</param>
        /// <param name="head_chanel">Модель канала.</param>
        public virtual void ModelToVModelChannelSelectAdrOutTable(Channel Channel, Thead_chanel head_chanel)
        {
            // The cast to byte means only the low 8 bits of the stored value reach the view model.
            Channel.SetSelectAdrOutTableWithoutUpdate((byte)head_chanel.enable.select_adr_out_table);
        }
        /// <summary>
        /// Конвертирует модель канала в вью модель.
        /// </summary>
        /// <param name="Channel">Вью модель канала.</param>
        /// <param name="head_chanel">Модель канала.</param>
        public override void ModelToVModelChannelMain(Channel Channel, Thead_chanel head_chanel)
        {
            ModelToVModelChannelEthernet(Channel, head_chanel);
            ModelToVModelChannelIec101(Channel, head_chanel);
            ModelToVModelChannelAllow(Channel, head_chanel);
            ModelToVModelChannelInterface(Channel, head_chanel);
            ModelToVModelChannelProtocol(Channel, head_chanel);
            ModelToVModelChannelAlgoritms(Channel, head_chanel);
            ModelToVModelChannelAddressing(Channel, head_chanel);
            ModelToVModelChannelFar(Channel, head_chanel);
            ModelToVModelChannelModbus(Channel, head_chanel);
            ModelToVModelChannelCutTime(Channel, head_chanel);
            ModelToVModelChannelSelectAdrOutTable(Channel, head_chanel);
            ModelToVModelChannelGroupAlgoritm(Channel, head_chanel);
            ModelToVModelChannelGroupKadrType(Channel, head_chanel);
        }

        /// <summary>
        /// Конвертирует параметры устройства из модели в вью модель(Второй адрес).
        /// </summary>
        /// <param name="parameter">Вью модель параметра.</param>
        /// <param name="reserveTable">Резервная таблица для адреса.</param>
        public virtual void ModelToVModelDeviceParameterAddressSecond(ParameterAddress parameter, List<ushort> reserveTable)
        {

            // 65535 marks a parameter with no first address, so there is nothing to look up in the
            // reserve table.
            if (parameter.AddressesRtu[0] == 65535)
            {
                return;
            }
            // The first address is used as an index into the reserve table; out-of-range addresses
            // keep the second address as it was instead of throwing.
            if (parameter.AddressesRtu[0] >= reserveTable.Count)
            {
                return;
            }
            // Example: first address 10 with reserveTable[10] = 300 gives second address 300.
            parameter.AddressesRtu[1] = reserveTable[parameter.AddressesRtu[0]];
        }
        /// <summary>
        ///  Конвертирует параметры устройства из модели в вью модель(первый адрес).
        /// </summary>
        /// <param name="parameter">Вью модель параметра.</param>
        /// <param name="convertTable">Модель таблицы конвертации параметров.</param>
        /// <param name="index_sum">Текущий индекс в таблице конвертации.</param>
        public override void ModelToVModelDeviceParameterAddress(ParameterAddress parameter, Tconvert_table convertTable, int index_sum)
        {
            // When the index is past the end of the mask list, the first address stays as it was,
            // and the second-address lookup below still uses that value.
            if (index_sum < convertTable.convert_adress_mask.Count)
                parameter.AddressesRtu[0] = convertTable.convert_adress_mask[index_sum].adress;
            // Only TS, TS oprosa and TI have reserve tables; other types get no second address
            // here.
            switch (parameter.ParameterType)
            {
                case ParameterTypeEnum.Ts:
                    {
                        ModelToVModelDeviceParameterAddressSecond(parameter, _model.convert_adress_table.reserv_adress_TC);
                    }
                    break;
                case ParameterTypeEnum.TsOprosa:
                    {
                        ModelToVModelDeviceParameterAddressSecond(parameter, _model.convert_adress_table.reserv_adress_TC_opr);
                    }
                    break;
                case ParameterTypeEnum.Ti:
                    {
                        ModelToVModelDeviceParameterAddressSecond(parameter, _model.convert_adress_table.reserv_adress_TI);
                    }
                    break;
            }
        }
        /// <summary>
        /// Конвертирует параметры ТУ устройства из модели в вью модель.
        /// </summary>
        /// <param name="device">Вью модель устройства</param>
        /// <param name="Parameters">Список вью моделей параметров ТУ.</param>
        /// <param name="j">Индекс параметра ТУ.</param>
        public override void ModelToVModelDeviceParameterTu(Device device, List<ParameterAddress> Parameters, int j)
        {
            // Slot 0 is filled from the main TU table and slot 1 from the reserve TU table, so
            // both tables must exist before reading.
            ModelToVModelDeviceParameterTuSpecific(device, Parameters, j, _model.convert_table_TU.convert_adress_TU, 0);
            ModelToVModelDeviceParameterTuSpecific(device, Parameters, j, _model.convert_adress_table.reserv_convert_adress_TU.convert_adress_TU, 1);
        }

        #endregion

        #region Запись

        /// <summary>
        /// Осуществляет конвертацию из вью модели в модель.
        /// </summary>
        /// <param name="viewModel">вью модель для конвертации.</param>
        public override void VModelToModel(Encs3mV2ViewModel viewModel)
        {
            // Channels are written before devices and parameters, and the parameter step must run
            // after its tables are created in VModelToModelParametersInit.
            VModelToModelVersion();
            VModelToModelMyIP();
            VModelToModelGlobalEnableDisable();
            VModelToModelPassword();
            VModelToModelInfoString();
            VModelToModelEthernetDefine();
            VModelToModelRouting();
            VModelToModelIec104();
            VModelToModelTuWaitRingModem();
            VModelToModelEphemeralPort();
            VModelToModelChannels();
            VModelToModelUarts();
            VModelToModelUdp();
            VModelToModelCommonAskTime();
            VModelToModelDevices();
            VModelToModelGroupTsOprosa();
            VModelToModelNtp();
            VModelToModelParameters();
            VModelToModelGroups();
            VModelToModelAvr();
        }

        /// <summary>
        /// Конвертирует каналы из вью модели в модель если разрешен выбор таблицы адресов ТИ,ТС,ТУ.
        /// </summary>
        /// <param name="head_chanel">Модель канала.</param>
        /// <param name="Channel">Вью модель канала.</param>
        public virtual void VModelToModelChannelSelectAdrOutTable(Thead_chanel head_chanel, Channel Channel)
        {
            // Direct copy of the table choice back into the channel header; the reading side casts
            // it to byte.
            head_chanel.enable.select_adr_out_table = Channel.SelectAdrOutTable;
        }
        /// <summary>
        /// Конвертирует каналы из вью модели в модель.
        /// </summary>
        /// <param name="head_chanel">Модель канала.</param>
        /// <param name="Channel">Вью модель канала.</param>
        public override void VModelToModelChannelMain(Thead_chanel head_chanel, Channel Channel)
        {
            VModelToModelChannelEthernet(head_chanel, Channel);
            VModelToModelChannelIec101(head_chanel, Channel);
            VModelToModelChannelAllow(head_chanel, Channel);
            VModelToModelChannelInterface(head_chanel, Channel);
            VModelToModelChannelProtocol(head_chanel, Channel);
            VModelToModelChannelAlgoritms(head_chanel, Channel);
            VModelToModelChannelAddressing(head_chanel, Channel);
            VModelToModelChannelFar(head_chanel, Channel);
            VModelToModelChannelModbus(head_chanel, Channel);
            VModelToModelChannelCutTime(head_chanel, Channel);
            // Unlike ModelToVModelChannelMain, group algorithm and kadr type are not written here.
            VModelToModelChannelSelectAdrOutTable(head_chanel, Channel);
        }
        /// <summary>
        /// Конвертирует параметры устройства из вью модели в модель(Дополнительные адреса).
        /// </summary>
        public virtual void VModelToModelParametersInitAdditionalAddressingTs()
        {
            // The reserve tables may be filled before any stored configuration created this
            // container, so it is created on demand.
            if (_model.convert_adress_table == null)
            {
                _model.convert_adress_table = new Tconvert_adress_table();               
            }
            // A new list drops any previous reserve addresses; every entry starts as 65535,
            // meaning no second address.
            _model.convert_adress_table.reserv_adress_TC = new List<ushort>();
            // Size 4096 limits TS first addresses that can carry a second address to 0..4095.
            for (var i = 0; i < 4096; i++)
                _model.convert_adress_table.reserv_adress_TC.Add(65535);
        }
        /// <summary>
        /// Конвертирует параметры устройства из вью модели в модель(Дополнительные адреса).
        /// </summary>
        public virtual void VModelToModelParametersInitAdditionalAddressingTsOprosa()
        {
            if (_model.convert_adress_table == null)
            {
                _model.convert_adress_table = new Tconvert_adress_table();
            }
            _model.convert_adress_table.reserv_adress_TC_opr = new List<ushort>();
            // Size 1024 limits TS oprosa first addresses to 0..1023.
            for (var i = 0; i < 1024; i++)
                _model.convert_adress_table.reserv_adress_TC_opr.Add(65535);
        }
        /// <summary>
        /// Конвертирует параметры устройства из вью модели в модель(Дополнительные адреса).
        /// </summary>
        public virtual void VModelToModelParametersInitAdditionalAddressingTi()
        {
            if (_model.convert_adress_table == null)
            {
                _model.convert_adress_table = new Tconvert_adress_table();
            }
            _model.convert_adress_table.reserv_adress_TI = new List<ushort>();
            // Size 8192 limits TI first addresses to 0..8191.
            for (var i = 0; i < 8192; i++)
                _model.convert_adress_table.reserv_adress_TI.Add(65535);
        }
        /// <summary>
        /// Конвертирует параметры устройства из вью модели в модель(Дополнительные адреса).
        /// </summary>
        public virtual void VModelToModelParametersInitAdditionalAddressingTu()
        {
            if (_model.convert_adress_table == null)
            {
                _model.convert_adress_table = new Tconvert_adress_table();
            }
            _model.convert_adress_table.reserv_convert_adress_TU = new Tconvert_table_TU();
            _model.convert_adress_table.reserv_convert_adress_TU.convert_adress_TU = new System.Collections.ObjectModel.ObservableCollection<Tconvert_adress_TU>();
            // 2048 entries, each with both fields set to 65535 so unused TU slots stay marked as
            // empty.
            for (var i = 0; i < 2048; i++)
            {
                var convertAdressTu = new Tconvert_adress_TU();
                convertAdressTu.lokal_adr = 65535;
                convertAdressTu.adress_TU = 65535;
                _model.convert_adress_table.reserv_convert_adress_TU.convert_adress_TU.Add(convertAdressTu);
            }
        }
        /// <summary>
        /// Конвертирует параметры устройства из вью модели в модель(Дополнительные адреса).
        /// </summary>
        public virtual void VModelToModelParametersInitAdditionalAddressing()
        {
            VModelToModelParametersInitAdditionalAddressingTs();
            VModelToModelParametersInitAdditionalAddressingTsOprosa();
            VModelToModelParametersInitAdditionalAddressingTi();
            VModelToModelParametersInitAdditionalAddressingTu();
        }
        /// <summary>
        /// Инициализация необходимых в приборе таблиц для конвертации из вью модели в модель.
        /// </summary>
        public override void VModelToModelParametersInit()
        {
            // Base tables are set up before the additional ones; both must exist before parameters
            // are written into them.
            VModelToModelParametersInitBaseAddressing();
            VModelToModelParametersInitAdditionalAddressing();
        }

        /// <summary>
        /// Конвертирует адреса параметров устройств из вью модели в модель(Определённое устройство таблица - второй адрес).
        /// </summary>
        /// <param name="parameter">Вью модель параметра устройства.</param>
        /// <param name="reserveTable">Таблица для второго адреса.</param>
        public virtual void VModelToModelDeviceParameterAddressSecondSpecific(ParameterAddress parameter , List<ushort> reserveTable)
        {
            // Parameters with no first address leave the reserve table untouched.
            if (parameter.AddressesRtu[0] == 65535)
            {
                return;
            }
            if (parameter.AddressesRtu[0] >=reserveTable.Count)
            {
                return;
            }
            // The entry at the first address gets the second address, or 65535 when the parameter
            // has only one address. Example: addresses [10, 300] set reserveTable[10] = 300.
            reserveTable[parameter.AddressesRtu[0]]=(parameter.AddressesRtu.Count <= 1) ?  (ushort)65535 : parameter.AddressesRtu[1];
        }
        /// <summary>
        /// Конвертирует адреса параметров устройств из вью модели в модель(Второй адрес).
        /// </summary>
        /// <param name="parameter">Вью модель параметра устройства.</param>
        public virtual void VModelToModelDeviceParameterAddressSecond(ParameterAddress parameter)
        {
            // TU parameters and other types are skipped here; TU second addresses are written
            // through VModelToModelDeviceParametersTuParameterAddressSecond.
            switch (parameter.ParameterType)
            {
                case ParameterTypeEnum.Ts:
                    {
                        VModelToModelDeviceParameterAddressSecondSpecific(parameter, _model.convert_adress_table.reserv_adress_TC);
                    }
                    break;
                case ParameterTypeEnum.TsOprosa:
                    {                       
                        VModelToModelDeviceParameterAddressSecondSpecific(parameter, _model.convert_adress_table.reserv_adress_TC_opr);
                    }
                    break;
                case ParameterTypeEnum.Ti:
                    {
                        VModelToModelDeviceParameterAddressSecondSpecific(parameter, _model.convert_adress_table.reserv_adress_TI);
                    }
                    break;
            }
        }
        /// <summary>
        /// Конвертирует параметры устройства из вью модели в модель.
        /// </summary>
        /// <param name="parameter">Вью модель параметра устройства.</param>
        /// <param name="convert_table">Модель таблицы содержащий параметры устройства.</param>
        public override void VModelToModelDeviceParameter(ParameterAddress parameter, Tconvert_table convert_table)
        {
            // The main table is written first, and the second address is then stored under the
            // same first address.
            VModelToModelDeviceParameterMain(parameter, convert_table);
            VModelToModelDeviceParameterAddressSecond(parameter);
        }

        /// <summary>
        /// Конвертирует параметры устройств ТУ из вью модели в модель(Второй адрес).
        /// </summary>
        /// <param name="device">Вью модель устройства.</param>
        /// <param name="parameter">Вью модель параметра.</param>
        /// <param name="convert_adress">Таблица конвертации адресов ТУ.</param>
        public virtual void VModelToModelDeviceParametersTuParameterAddressSecond(Device device, ParameterAddress parameter, System.Collections.ObjectModel.ObservableCollection<Tconvert_adress_TU> convert_adress)
        {
            // For TU the second address is the index into the reserve table, unlike TS and TI,
            // where the first address is the index.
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
                 // The entry is changed in place, so the reserve collection holds the device index
                 // and TU address at that slot.
                 var convertAdressTU = convert_adress[parameter.AddressesRtu[1]];
                // The device index is cast to ushort, so it must fit in 0..65535 to be stored
                // unchanged.
                convertAdressTU.lokal_adr = (ushort)device.DeviceIndex;
                convertAdressTU.adress_TU = parameter.Address;
            }
        }
        /// <summary>
        /// Конвертирует параметры устройств ТУ из вью модели в модель(Второй адрес).
        /// </summary>
        /// <param name="device">Вью модель устройства.</param>
        /// <param name="parameter">Вью модель параметра.</param>
        /// <param name="convert_adress">Таблица конвертации адресов ТУ для первого адреса.</param>
        /// <param name="reserve_convert_adress">Таблица конвертации адресов ТУ для второго адреса.</param>
        public override void VModelToModelDeviceParametersTuParameter(Device device, ParameterAddress parameter, System.Collections.ObjectModel.ObservableCollection<Tconvert_adress_TU> convert_adress, System.Collections.ObjectModel.ObservableCollection<Tconvert_adress_TU> reserve_convert_adress)
        {
            // The main table is written first, then the reserve table, each from a different
            // address slot of the parameter.
            VModelToModelDeviceParametersTuParameterMain(device, parameter, convert_adress);
            VModelToModelDeviceParametersTuParameterAddressSecond(device, parameter, reserve_convert_adress);
        }

        #endregion
    }
}
