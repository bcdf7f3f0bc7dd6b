#region

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using PeldeZa.Devices.Encs.Encs3mV2.Model;
using PeldeZa.Extensions;
using PeldeZa.Devices.Encs.Encs3mV2.ViewModel;

#endregion

namespace PeldeZa.Devices.Encs.Encs3mV2
{
    /// <summary>
    /// Version 15 adds a reserve table next to each main ON/OFF command table. Every command
    /// parameter keeps one slot index per table in AddressesRtu, where index 0 is main and 1 is
    /// reserve.
    /// </summary>
    public class Encs3mV2V15Parser : Encs3mV2V14Parser
    {
        /// <summary>
        /// Modbus devices load nothing in this version.
        /// </summary>
        public override void ModelToVModelDeviceModbusIed(ModbusDevice device,
            Theading_device heading_device)
        {
        }

        /// <summary>
        ///     Поиск ТУ из конфигурации по алгоритму:<br />
        ///     Так как в хранится список ТУ, созданный из дерева кнопок, выполняем поиск по адресу ТУ,
        ///     а затем определяем требуемый ТУ в конфигурации по порядку следования в списке
        /// </summary>
        /// <param name="device">Модуль</param>
        /// <param name="Parameters">Список тс модуля устройства</param>
        /// <param name="j">Индекс тс в списке</param>
        /// <param name="tu_seq">Последовательность тс на устройстве</param>
        /// <param name="ListTu">Список ТУ из конфигурации</param>
        /// <returns>
        ///     Если находит ТУ то его, иначе null
        /// </returns>
        public virtual Tconvert_adress_TU_V2 ModelToVModelDeviceParameterTuSpecificFindTU(Device device,
            List<ParameterAddress> Parameters, int j, byte tu_seq, List<Tconvert_adress_TU_V2> ListTu, byte table_index)
        {
            // Из списка ТУ выбираем только те ТУ, которые есть в конфигурации
            var parameter = ((ParameterAddressTuDouble) Parameters[j]).ListTu[tu_seq];
            // Поиск ТУ по адресу и по последовательности их добавления в конфигурацию
            if (!device.CanSetTuAddress)
            {
                // When the device does not allow setting the command address, the first record
                // with the same address wins, regardless of position.
                ListTu = ListTu.Where(p => p.adress_TU == parameter.Address).ToList();
                if (ListTu.Count > 0) return ListTu.First();
            }
            else
            {
                // Only the reserve table (table_index above 0) is matched by address. The main
                // table is matched by plain position j among this device's records.
                if (table_index > 0)
                {
                    var tu = ListTu.Where(t => t.adress_TU == parameter.Address).ToList();
                    if (tu.Count > 0)
                    {
                        var list =
                            Parameters.OfType<ParameterAddressTuDouble>().Select(p => p.ListTu[tu_seq]).Where(p => p.Address == parameter.Address).ToList();
                        var idx =
                            list.IndexOf(parameter);
                        // The reserve-table search picks the record by the parameter's position
                        // among parameters with the same address. A negative index (parameter not
                        // found in that list) falls back to the first match. If there are fewer
                        // matching records than that position, the method falls through to null.
                        if (tu.Count > idx) return tu[idx < 0 ? 0 : idx];
                    }
                }
                else if (ListTu.Count > j)
                    return ListTu[j];
            }

            return null;
        }

        /// <summary>
        ///     Заполнить настройки параметра ТУ
        /// </summary>
        /// <param name="parameter">Параметр модуля</param>
        /// <param name="tu_index">Последовательность ТУ</param>
        /// <param name="tu">ТУ из конфигурации</param>
        public virtual void ModelToVModelDeviceParameterTuAddress(ParameterAddressTu parameter,
            ushort tu_index, Tconvert_adress_TU_V2 tu, byte table_index)
        {
            if (tu == null)
            {
                // Если нет ТУ то требуемую запись изменяем интекс ТУ на недействительное значение 0xffff
                parameter.AddressesRtu[table_index] = 65535;
                // Only a miss in the main table clears address, time and inversion. A miss in the
                // reserve table just marks its slot, so values loaded from the main table stay.
                if (table_index == 0)
                {
                    parameter.Address = 0;
                    parameter.Time = 0;
                    parameter.Inverse = false;
                }
            }
            else
            {
                // Если известен порядок ТУ из конфигурации, то сохраняем его в параметре
                parameter.AddressesRtu[table_index] = tu_index;
                parameter.Address = tu.adress_TU;
                parameter.Time = tu.time;
                // Any non-zero inv byte loads as true.
                parameter.Inverse = Convert.ToBoolean(tu.inv);
            }
        }

        /// <summary>
        ///     Загрузить параметр модуля тс
        /// </summary>
        /// <param name="j">Индекс параметра в списке</param>
        /// <param name="Parameters">Список параметров модуля</param>
        /// <param name="tu_seq">Последовательность ТУ на устройстве</param>
        /// <param name="convert_adress">ТУ из конфигурации</param>
        public virtual void ModelToVModelDeviceParameterTuSpecific(Device device, List<ParameterAddress> Parameters,
            int j, byte tu_seq, ObservableCollection<Tconvert_adress_TU_V2> convert_adress, byte table_index)
        {
            // This path expects a two-command parameter. Any other type throws
            // InvalidCastException here.
            var parameter = (ParameterAddressTuDouble) Parameters[j];
            // Из списка ТУ выбираем только те ТУ, которые есть в конфигурации
            var TU_device = convert_adress.Where(p => p.lokal_adr == device.DeviceIndex).ToList();
            // Поиск ТУ из конфигурации по адресу ТУ и идентификатору блока и порядковому номеру ТУ в списке
            var tu = ModelToVModelDeviceParameterTuSpecificFindTU(device, Parameters, j, tu_seq, TU_device,
                table_index);
            // The index is taken in the whole table, not in the per-device subset, so it points
            // straight at the record that saving will overwrite. When tu is null and the table
            // holds no null item, IndexOf returns -1, and the cast turns it into 65535, the same
            // "no record" marker.
            var tu_index = (ushort) convert_adress.IndexOf(tu);
            // Заполняем параметр данными найденного ТУ
            ModelToVModelDeviceParameterTuAddress(parameter.ListTu[tu_seq], tu_index, tu, table_index);
            // В конфигурации ТУ не содержит информации об аппаратных каналах на которые выставлена ТУ (заполнено только в RSA)
            // поэтому все ТУ этого параметра включить
            parameter.ChannelAddresses.ForEach(c => { c.Enable = true; });
        }

        /// <summary>
        /// Loads one command of a parameter from the main table, then the reserve table.
        /// </summary>
        public virtual void ModelToVModelDeviceParameterTuAny(Device device, List<ParameterAddress> Parameters, int j, byte tu_seq, 
            ObservableCollection<Tconvert_adress_TU_V2> convert_adress, 
            ObservableCollection<Tconvert_adress_TU_V2> reserve_convert_adress)
        {
            // The main table must load before the reserve one. A reserve hit then overwrites
            // address, time and inversion with the reserve record's values.
            ModelToVModelDeviceParameterTuSpecific(device, Parameters, j, tu_seq, convert_adress, 0);
            ModelToVModelDeviceParameterTuSpecific(device, Parameters, j, tu_seq, reserve_convert_adress, 1);
        }

        public virtual void ModelToVModelDeviceParameterSort(Device device, List<ParameterAddress> Parameters)
        {
            var parameters = Parameters.Select(p => (ParameterAddressTuDouble)p).ToList();
            var parameters0 = parameters.Select(t => t.ListTu[0]).ToList();
            var parameters1 = parameters.Select(t => t.ListTu[1]).ToList();
        }

        /// <summary>
        /// tu_seq 0 is the "on" command, bound to the ON tables. tu_seq 1 is the "off" command,
        /// bound to the OFF tables.
        /// </summary>
        public override void ModelToVModelDeviceParameterTu(Device device, List<ParameterAddress> Parameters, int j)
        {
            // Загрузить параметр ТУ
            ModelToVModelDeviceParameterTuAny(device, Parameters, j, 0, 
                _model.convert_table_TU_ON.convert_adress_TU, 
                _model.convert_adress_table.reserv_convert_adress_TU_ON.convert_adress_TU);
                
            ModelToVModelDeviceParameterTuAny(device, Parameters, j, 1, 
                _model.convert_table_TU_OFF.convert_adress_TU,
                _model.convert_adress_table.reserv_convert_adress_TU_OFF.convert_adress_TU);

            ModelToVModelDeviceParameterSort(device, Parameters);
        }

        /// <summary>
        /// Modbus devices save nothing in this version.
        /// </summary>
        public override void VModelToModelDeviceModbusIed(Theading_device heading_device, ModbusDevice Device)
        {
        }

        /// <summary>
        ///     Проинициализировать для новой конфигурации ТУ
        /// </summary>
        public override void VModelToModelParametersInitBaseAddressingTu()
        {
            _model.convert_table_TU_ON = new Tconvert_table_TU_V2();
            _model.convert_table_TU_ON.convert_adress_TU = new ObservableCollection<Tconvert_adress_TU_V2>();
            
            _model.convert_table_TU_OFF = new Tconvert_table_TU_V2();
            _model.convert_table_TU_OFF.convert_adress_TU = new ObservableCollection<Tconvert_adress_TU_V2>();
 
            // Each main table gets exactly 2048 records, 4096 in all. They are preset to all-ones
            // values so that slots never assigned keep a uniform filler.
            for (var i = 0; i < 2048; i++)
            {
                var tu = new Tconvert_adress_TU_V2();
                tu.lokal_adr = 0xff;
                tu.time = 0xff;
                tu.adress_TU = 0xffff;
                _model.convert_table_TU_ON.convert_adress_TU.Add(tu);
            }

            for (var i = 0; i < 2048; i++)
            {
                var tu = new Tconvert_adress_TU_V2();
                tu.lokal_adr = 0xff;
                tu.time = 0xff;
                tu.adress_TU = 0xffff;
                _model.convert_table_TU_OFF.convert_adress_TU.Add(tu);
            }
        }

        /// <summary>
        ///     Проинициализировать для новой конфигурации ТУ
        /// </summary>
        public override void VModelToModelParametersInitAdditionalAddressingTu()
        {
            // An existing address table container is reused. Only its reserve ON/OFF tables are
            // replaced.
            if (_model.convert_adress_table == null)
                _model.convert_adress_table = new Tconvert_adress_table();

            _model.convert_adress_table.reserv_convert_adress_TU_ON = new Tconvert_table_TU_V2();
            _model.convert_adress_table.reserv_convert_adress_TU_ON.convert_adress_TU = new ObservableCollection<Tconvert_adress_TU_V2>();
            _model.convert_adress_table.reserv_convert_adress_TU_OFF = new Tconvert_table_TU_V2();
            _model.convert_adress_table.reserv_convert_adress_TU_OFF.convert_adress_TU = new ObservableCollection<Tconvert_adress_TU_V2>();

            // The reserve tables get the same 2048-record layout as the main ones, so one index
            // fits either table.
            for (var i = 0; i < 2048; i++)
            {
                var tu = new Tconvert_adress_TU_V2();
                tu.lokal_adr = 0xff;
                tu.time = 0xff;
                tu.adress_TU = 0xffff;
                _model.convert_adress_table.reserv_convert_adress_TU_ON.convert_adress_TU.Add(tu);
            }

            for (var i = 0; i < 2048; i++)
            {
                var tu = new Tconvert_adress_TU_V2();
                tu.lokal_adr = 0xff;
                tu.time = 0xff;
                tu.adress_TU = 0xffff;
                _model.convert_adress_table.reserv_convert_adress_TU_OFF.convert_adress_TU.Add(tu);
            }
        }

        /// <summary>
        ///     Загрузить в одно или двоичное ТУ
        /// </summary>
        /// <param name="device">Модуль устройства</param>
        /// <param name="parameter">Параметр модуля с ТУ</param>
        public virtual void VModelToModelDeviceParametersTuParameterAny(Device device, 
            ParameterAddressTu parameter, ObservableCollection<Tconvert_adress_TU_V2> convert_adress, byte table_index)
        {
            // Если установлен адрес ТУ
            if (parameter.AddressesRtu.Count > table_index)
            {
                // Выбор соответствующей записи конфигурации ТУ
                var index = parameter.AddressesRtu[table_index];
                
                // 65535 means this parameter has no record in this table, so nothing is written.
                if (index == ushort.MaxValue)
                    return;
                // Контроль индекса ТУ длине таблицы ТУ
                if (index > convert_adress.Count-1)
                    return;
                var tu = convert_adress[index];
               
                // Заполнение записи таблицы ТУ
                tu.lokal_adr = (byte)device.DeviceIndex;
                tu.time = parameter.Time;
                tu.inv = Convert.ToByte(parameter.Inverse);
                tu.adress_TU = parameter.Address;
            }
        }

        /// <summary>
        /// Saves one command into the main table (slot 0), then the reserve table (slot 1).
        /// </summary>
        public virtual void VModelToModelDeviceParametersTuParameter(Device device, 
            ParameterAddressTu parameter, 
            ObservableCollection<Tconvert_adress_TU_V2> convert_adress,
            ObservableCollection<Tconvert_adress_TU_V2> reserve_convert_adress)
        {
            VModelToModelDeviceParametersTuParameterAny(device, parameter, convert_adress, 0 );
            VModelToModelDeviceParametersTuParameterAny(device, parameter, reserve_convert_adress, 1);
        }
   
        /// <summary>
        ///     Запись конфигурации ТУ
        /// </summary>
        /// <param name="device">Модуль с ТУ</param>
        public override void VModelToModelDeviceParametersTu(Device device)
        {
            // Only parameters of type Tu are written. Other parameters leave the tables untouched.
            var parameters = device.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Tu).ToList();
            foreach (var parameter in parameters)
            {
                // A two-command parameter writes ListTu[0] to the ON tables and ListTu[1] to the
                // OFF tables. Any other command parameter writes the same settings into both ON
                // and OFF tables.
                if (parameter is ParameterAddressTuDouble || parameter.GetType().IsSubclassOf(typeof(ParameterAddressTuDouble)))
                {
                    VModelToModelDeviceParametersTuParameter(device, 
                        ((ParameterAddressTuDouble) parameter).ListTu[0], 
                        _model.convert_table_TU_ON.convert_adress_TU, 
                        _model?.convert_adress_table?.reserv_convert_adress_TU_ON?.convert_adress_TU);
                    VModelToModelDeviceParametersTuParameter(device, 
                        ((ParameterAddressTuDouble) parameter).ListTu[1], 
                        _model.convert_table_TU_OFF.convert_adress_TU,
                        _model?.convert_adress_table?.reserv_convert_adress_TU_OFF?.convert_adress_TU);
                }
                else
                {
                    VModelToModelDeviceParametersTuParameter(device, 
                        (ParameterAddressTu) parameter, 
                        _model.convert_table_TU_ON.convert_adress_TU,
                        _model?.convert_adress_table?.reserv_convert_adress_TU_ON?.convert_adress_TU);
                    VModelToModelDeviceParametersTuParameter(device, 
                        (ParameterAddressTu) parameter, 
                        _model.convert_table_TU_OFF.convert_adress_TU,
                        _model?.convert_adress_table?.reserv_convert_adress_TU_OFF?.convert_adress_TU);
                }
            }
        }
    }
}
