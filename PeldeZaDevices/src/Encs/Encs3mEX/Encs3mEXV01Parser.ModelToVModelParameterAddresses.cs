using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using PeldeZa.Devices.Encs.Encs3mEX.Model;
using PeldeZa.Devices.Encs.Encs3mEX.ViewModel;
using PeldeZa.Extensions;

namespace PeldeZa.Devices.Encs.Encs3mEX
{
    /// <summary>
    /// Класс для преобразования модели конфигурации в модель представления
    /// </summary>
    public partial class Encs3mEXV01Parser : Encs3mEXParser
    {
        /// <summary>
        /// Выбор подходящего ТУ из доступных, в зависимости от устройства и ТУ
        /// </summary>
        public virtual Model.Tconvert_adress_TU ModelToVModelDeviceParameterTuSpecificFindTU(Device device,
            List<ParameterAddress> Parameters, int j, List<Tconvert_adress_TU> ListTu, byte table_index)
        {
            // Для указанного устройства, и конфигурации ENCS, определяем,
            // для какого ТУ какой адрес мы можем указать

            ParameterAddress parameter = Parameters[j];

            // Если у нас фиксированный номер устройства, нам не нужно искать адреса для ТУ,
            // мы сразу же указываем первый
            if (!device.CanSetTuAddress)
            {
                // Для указанного устройства, выбираем конфигурации с указанным номером устройства
                ListTu = ListTu.Where(p => (p.adress_TU == parameter.Address)).ToList();

                // Если такая конфигурация нашлась, возвращаем первую
                if (ListTu.Count > 0)
                {
                    // With a fixed device number only the address decides, so every parameter with
                    // that address gets the first matching row.
                    return ListTu.First();
                }

                return null;
            }

            // Если у нас номер устройства задается пользователем
            // и это не резервная таблица, или мы не ищем адрес,
            // проверяем его по справочнику
            if (table_index > 0)
            {
                List<Tconvert_adress_TU> filter = ListTu.Where(t => t.adress_TU == parameter.Address).ToList();

                // Если мы нашли номер TУ в указанном диапазоне, мы возвращаем первый найденный TУ
                if (filter.Count > 0)
                {
                    List<ParameterAddress> filter_parameter = Parameters.Where(p => p.Address == parameter.Address).ToList();
                    int index = filter_parameter.IndexOf(parameter);

                    if (filter.Count > index)
                    {
                        // Several parameters may share one address. The parameter's position among
                        // those with the same address picks the matching table entry, so the
                        // second duplicate gets the second entry. With addresses [5, 5] and two
                        // table rows for 5, parameter j=1 gets filter[1]. A negative index is
                        // clamped to the first entry.
                        return (filter[index < 0 ? 0 : index]);
                    }
                }
                else
                {
                    // Мы не нашли номер указанного ТУ, этот случай произойдет
                    // при загрузке дефолтной конфигурации, значит
                    // нам нужно записать любой неиспользуемый адрес
                    if (parameter.Address == 0)
                    {
                        // Only parameters still at address 0 take a free row; any other address
                        // missing from the table falls through and yields null.
                        for (int i = 0; i < ListTu.Count; i++)
                        {
                            // Мы нашли неиспользуемый адрес,
                            // что бы мы не записывали туда первый попавшийся адрес            
                            if (Parameters.Where(p => p.Address == ListTu[i].adress_TU).ToList().Count == 0)
                            {
                                return ListTu[i];
                            }
                        }
                    }
                }
            }// Если мы ищем адрес ТУ, то есть это резервная таблица,
             // или используем дефолт
                else
            {
                // Table index 0 is matched by position, not by address. This relies on the table
                // rows for the device being in the same order as the parameters.
                if (ListTu.Count > j)
                {
                    // Просто записываем j-ый TУ для j-го параметра
                    return ListTu[j];
                }

                return null;
            }

            // Мы не нашли подходящий TУ по параметру, возвращаем null
            return null;
        }

        /// <summary>
        /// Распознаем адреса для ТУ
        /// </summary>
        public virtual void ModelToVModelDeviceParameterTuSpecific(Device device,
            List<ParameterAddress> Parameters, int j, ObservableCollection<Tconvert_adress_TU> convert_adress, byte table_index)
        {
            // Only the list of parameters with the same type should be passed, since j is a
            // position within that list.
            ParameterAddress parameter = Parameters[j];

            // Для указанного устройства, выбираем конфигурации с указанным номером устройства
            List<Tconvert_adress_TU> list_tu = convert_adress.Where(p => p.lokal_adr == device.DeviceIndex).ToList();

            var tu = ModelToVModelDeviceParameterTuSpecificFindTU(device, Parameters, j, list_tu, table_index);
            // IndexOf returns -1 when tu is null or absent, and the ushort cast turns that into
            // 65535, the same value used elsewhere to mean "no entry in this table".
            ushort tu_index = (ushort)convert_adress.IndexOf(tu);

            // Задаем адреса для ТУ
            ModelToVModelDeviceParameterTuAddress(parameter, tu_index, tu, table_index);

            // Активируем все каналы
            parameter.ChannelAddresses.ForEach(c => c.Enable = true);
        }

        // Новые алгоритмы

        /// <summary>
        /// Выбор подходящего ТУ из доступных, в зависимости от устройства и ТУ
        /// </summary>
        public virtual Model.Tconvert_adress_TU_V2 ModelToVModelDeviceParameterTuSpecificFindTU(Device device,
            List<ParameterAddress> Parameters, int j, byte tu_seq, List<Tconvert_adress_TU_V2> ListTu, byte table_index)
        {
            // Для указанного устройства, и конфигурации ENCS, определяем,
            // для какого ТУ какой адрес мы можем указать

            ParameterAddressTu parameter = ((ParameterAddressTuDouble)Parameters[j]).ListTu[tu_seq];

            // Если у нас фиксированный номер устройства, нам не нужно искать адреса для ТУ,
            // мы сразу же указываем первый
            if (!device.CanSetTuAddress)
            {
                // Для указанного устройства, выбираем конфигурации с указанным номером устройства
                ListTu = ListTu.Where(p => (p.adress_TU == parameter.Address)).ToList();

                // Duplicates are not spread here, unlike the user-set address path below.
                return ListTu.Count > 0 ? ListTu.First() : null;
            }

            // Если у нас номер устройства задается пользователем
            // и это не резервная таблица, или мы не ищем адрес,
            // проверяем его по справочнику
            if (table_index > 0)
            {
                List<Tconvert_adress_TU_V2> filter = ListTu.Where(t => t.adress_TU == parameter.Address).ToList();

                // Если мы нашли номер TУ в указанном диапазоне, мы возвращаем первый найденный TУ
                if (filter.Count > 0)
                {
                    List<ParameterAddressTu> filter_parameter = Parameters.Select(p => ((ParameterAddressTuDouble)p).ListTu[tu_seq]).Where(p => p.Address == parameter.Address).ToList();
                    int index = filter_parameter.IndexOf(parameter);

                    if (filter.Count > index)
                    {
                        // A parameter with no position among the same-address parameters falls
                        // back to the first matching entry. No entry is returned when there are
                        // fewer matching rows than that position.
                        return (filter[index < 0 ? 0 : index]);
                    }
                }
            }
            // Если мы ищем адрес ТУ, то есть это резервная таблица,
            // или используем дефолт
            else
            {
                // Same positional rule as the single-TU variant: the j-th row of this device's
                // rows goes to the j-th parameter.
                if (ListTu.Count > j)
                {
                    // Просто записываем j-ый TУ для j-го параметра
                    return ListTu[j];
                }

                return null;
            }

            // Мы не нашли подходящий TУ по параметру, возвращаем null
            return null;
        }

        /// <summary>
        /// Принять адрес ТУ
        /// </summary>
        /// <param name="parameter"></param>
        /// <param name="tu_index"></param>
        /// <param name="tu"></param>
        /// <param name="table_index"></param>
        public virtual void ModelToVModelDeviceParameterTuAddress(ParameterAddressTu parameter, ushort tu_index, Tconvert_adress_TU_V2 tu, byte table_index)
        {
            // Если мы не нашли подходящего номера ТУ в таблице
            if (tu == null)
            {
                // То, скажем, что ТУ из этой таблицы мы не предоставляем
                parameter.AddressesRtu[table_index] = 65535;

                // Если нам не задавали параметры, скажем, что ТУ нет
                if (table_index == 0)
                {
                    // Address, time and inversion are cleared only when the main table (index 0)
                    // has no entry. A missing reserve entry only marks its own slot, so the values
                    // taken from the main table survive the reserve pass.
                    parameter.Address = 0;
                    parameter.Time = 0;
                    parameter.Inverse = false;
                }

                return;
            }
            else
            {
                // Записываем адрес ТУ
                parameter.AddressesRtu[table_index] = tu_index;
                // These values are written from whichever table is read last. The main table is
                // read before the reserve table, so a found reserve entry overwrites them.
                parameter.Address = tu.adress_TU;
                parameter.Time = tu.Time;
                parameter.Inverse = Convert.ToBoolean(tu.Inverted);
            }
        }

        /// <summary>
        /// Распознаем адреса для ТУ
        /// </summary>
        public virtual void ModelToVModelDeviceParameterTuSpecific(Device device,
            List<ParameterAddress> Parameters, int j, byte tu_seq, ObservableCollection<Tconvert_adress_TU_V2> convert_adress, byte table_index)
        {
            // The cast assumes every TU parameter of this device is a double (on/off) TU;
            // ListTu[0] is switch-on and ListTu[1] is switch-off, matching tu_seq.
            ParameterAddressTuDouble parameter = (ParameterAddressTuDouble)Parameters[j];

            // Для указанного устройства, выбираем конфигурации с указанным номером устройства
            List<Tconvert_adress_TU_V2> list_tu = convert_adress.Where(p => p.lokal_adr == device.DeviceIndex).ToList();

            var tu = ModelToVModelDeviceParameterTuSpecificFindTU(device, Parameters, j, tu_seq, list_tu, table_index);
            // A null tu gives -1 here, which wraps to 65535 in the ushort cast; the address method
            // then writes 65535 on its own in that case.
            ushort tu_index = (ushort)convert_adress.IndexOf(tu);

            // Задаем адреса для ТУ
            ModelToVModelDeviceParameterTuAddress(parameter.ListTu[tu_seq], tu_index, tu, table_index);

            // Активируем все каналы
            parameter.ChannelAddresses.ForEach(c => c.Enable = true);
        }

        /// <summary>
        /// Распознавание ТУ включения и отключения
        /// </summary>
        public virtual void ModelToVModelDeviceParameterTuAny(Device device, List<ParameterAddress> Parameters,
            int j, byte tu_seq, ObservableCollection<Tconvert_adress_TU_V2> convert_adress, ObservableCollection<Tconvert_adress_TU_V2> reserve_convert_adress)
        {
            // Распознаем адреса для ТУ из основной таблицы
            ModelToVModelDeviceParameterTuSpecific(device, Parameters, j, tu_seq, convert_adress, 0);

            // Распознаем адреса для ТУ из резервной таблицы
            ModelToVModelDeviceParameterTuSpecific(device, Parameters, j, tu_seq, reserve_convert_adress, 1);
        }
        
        /// <summary>
        /// Сортировка групп параметров в списке
        /// </summary>
        /// <param name="device"></param>
        /// <param name="Parameters"></param>
        public virtual void ModelToVModelDeviceParameterSort(Device device, List<ParameterAddress> Parameters)
        {
            // The same cast applies to every parameter in the list; a parameter of another type
            // would throw InvalidCastException here.
            List<ParameterAddressTuDouble> list_double = Parameters.Select(p => (ParameterAddressTuDouble)p).ToList();

            List<ParameterAddressTu> tu_on = list_double.Select(t=>t.ListTu[0]).ToList();

            List<ParameterAddressTu> tu_off = list_double.Select(t => t.ListTu[1]).ToList();
        }

        /// <summary>
        /// Распознаем адреса для ТУ
        /// </summary>
        public virtual void ModelToVModelDeviceParameterTu(Device device, List<ParameterAddress> Parameters, int j)
        {
            // Распознаем адреса для ТУ включения
            ModelToVModelDeviceParameterTuAny(device, Parameters, j, 0, _model.convert_table_TU_ON.convert_adress_TU, _model.convert_adress_table.reserv_convert_adress_TU_ON.convert_adress_TU);

            // Распознаем адреса для ТУ отключения
            ModelToVModelDeviceParameterTuAny(device, Parameters, j, 1, _model.convert_table_TU_OFF.convert_adress_TU, _model.convert_adress_table.reserv_convert_adress_TU_OFF.convert_adress_TU);

            // Сортируем группы ТУ
            ModelToVModelDeviceParameterSort(device, Parameters);
        }

        /// <summary>
        /// Принять базовые параметры
        /// </summary>
        /// <param name="parameter"></param>
        /// <param name="convertTable"></param>
        /// <param name="index_sum"></param>
        public virtual void ModelToVModelDeviceParameter(ParameterAddress parameter, Tconvert_table convertTable, List<byte> groups, int index_sum)
        {
            // 1. Распознавание адреса
            ModelToVModelDeviceParameterAddress(parameter, convertTable, index_sum);

            // 2. Распознавание группы
            ModelToVModelDeviceParameterGroup(parameter, groups);

            // 3. Распознавание доступных каналов
            ModelToVModelDeviceParameterChannelsEnable(parameter, convertTable, index_sum);
        }

        /// <summary>
        /// Конвертация коэффициента пропорциональности из дефолтной таблицы
        /// </summary>
        public virtual void ModelToVModelDeviceParameterCoeff(List<ParameterAddress> Parameters, int parameterIndex, List<float> Coeff, List<byte> indexKoeff_TI_parameters)
        {
            // Устанавливаем коэффициент пропорциональности
            ParameterAddress parameter = Parameters[parameterIndex];

            // Если наш адрес 65535, коэффициент равен 0
            // Мы не знаем какой это адрес можно ставить
            if (parameter.AddressesRtu[0] == 65535 || parameter.AddressesRtu[0] >= _model.groupTI_parameters.Count)
            {
                // 65535 or an address beyond the group table leaves no group to read a coefficient
                // from, so the coefficient is set to 0.
                parameter.Coeff = 0;
                return;
            }

            // Узнаваем, к какой группе относится адрес
            int group = _model.groupTI_parameters[parameter.AddressesRtu[0]];

            // Если мы не нашли его группу, расчет невозможен
            if (group == 0)
            {
                // Group 0 means no group. The coefficient is left unchanged rather than zeroed.
                return;
            }

            // Group numbers in the table are 1-based, so group g uses descriptor g-1; a number
            // past the descriptor list is skipped.
            if (group - 1 >= _model.Group_descriptor.Count) return;

            // Получаем дескриптор группы
            TGroup_descriptor group_descr = _model.Group_descriptor[group - 1];

            // Если в группе все параметры с плавающим коэффициентом
            if (group_descr.float_for_everyone_param == 1)
            {
                // Выделяем адрес параметра
                int index_address = parameter.AddressesRtu[0];

                // Если у нас слишком большой адрес
                if (index_address >= indexKoeff_TI_parameters.Count)
                {
                    parameter.Coeff = 0;
                    return;
                }

                // Если у нас слишком большой адрес, что бы быть в коллекции коэффициентов
                if (indexKoeff_TI_parameters[index_address] >= Coeff.Count)
                {
                    parameter.Coeff = 0;
                    return;
                }

                // Выдаем коэффициент
                parameter.Coeff = Coeff[indexKoeff_TI_parameters[index_address]];
            }
            else
            {
                // Иначе используем шаблонный коэффициент
                parameter.Coeff = group_descr.Coefficient;
            }
        }

        /// <summary>
        /// Распознавание ТИ
        /// </summary>
        public virtual void ModelToVModelDeviceParameterTi(List<ParameterAddress> Parameters, int parameterIndex, int indexTI)
        {
            // The address and group must be set first, because the coefficient lookup reads
            // AddressesRtu[0].
            ModelToVModelDeviceParameter(Parameters[parameterIndex], _model.convert_table_TI, _model.groupTI_parameters, indexTI);

            // Runs after the base parameters so that AddressesRtu[0] is already filled.
            ModelToVModelDeviceParameterCoeff(Parameters, parameterIndex, _model.Koeff, _model.indexKoeff_TI_parameters);
        }

        /// <summary>
        /// Распознавание переключения ТС при начале опроса
        /// </summary>
        /// <param name="parameter"></param>
        /// <param name="convertTable"></param>
        /// <param name="index_sum"></param>
        public virtual void ModelToVModelDeviceParameterTsOprosa(ParameterAddress parameter, Tconvert_table convertTable, int index_sum)
        {
            // Распознаем адрес
            ModelToVModelDeviceParameterAddress(parameter, convertTable, index_sum);

            // Назначаем для опроса тревожную группу
            parameter.SetGroupWithoutUpdate(_viewModel.GroupsSettings.Groups.Last());

            // Распознаем доступные каналы
            ModelToVModelDeviceParameterChannelsEnable(parameter, convertTable, index_sum);
        }
        
        /// <summary>
        /// Распознаем адрес из резервной таблицы
        /// </summary>
        public virtual void ModelToVModelDeviceParameterAddressSecond(ParameterAddress parameter, List<ushort> reserveTable)
        {
            // Если мы не нашли адрес RTU в справочнике, то не конвертим
            // для программного устройства
            if (parameter.AddressesRtu[0] == 65535) return;
            // The main address is used as an index into the reserve table, so the reserve address
            // is taken only when the main one was found and lies within that table.
            if (parameter.AddressesRtu[0] >= reserveTable.Count) return;

            parameter.AddressesRtu[1] = reserveTable[parameter.AddressesRtu[0]];
        }
       
        /// <summary>
        /// Распознаем адрес с основной таблицы справочника
        /// </summary>
        public virtual void ModelToVModelDeviceParameterAddress(ParameterAddress parameter, Tconvert_table convertTable, int index_sum)
        {
            // Нам нужно проверять, не обращаемся ли мы
            // к дефолтному элементу справочника
            if (index_sum < convertTable.convert_adress_mask.Count)
            {
                // Присваиваем первый адрес
                parameter.AddressesRtu[0] = convertTable.convert_adress_mask[index_sum].adress;
            }

            // А далее зависит от типа параметра
            switch (parameter.ParameterType)
            {
                // Only Ts, TsOprosa and Ti get a reserve address here; other parameter types keep
                // whatever AddressesRtu[1] already holds.
                case ParameterTypeEnum.Ts:
                    // Присваиваем второй адрес из резервной таблицы
                    // для телесигнализаций
                    ModelToVModelDeviceParameterAddressSecond(parameter, _model.convert_adress_table.reserv_adress_TC);
                    break;
                case ParameterTypeEnum.TsOprosa:
                    // Присваиваем адреса из резервной таблицы
                    // для параметров, об опросе телесигнализации
                    ModelToVModelDeviceParameterAddressSecond(parameter, _model.convert_adress_table.reserv_adress_TC_opr);
                    break;
                case ParameterTypeEnum.Ti:
                    // Присваиваем второй адрес из резервной таблицы для телеизмерений
                    ModelToVModelDeviceParameterAddressSecond(parameter, _model.convert_adress_table.reserv_adress_TI);
                    break;
            }
        }
        
        /// <summary>
        /// Распознаем группу для любого параметра
        /// </summary>
        /// <param name="parameter">Обрабатываемый параметр</param>
        /// <param name="groups">Таблица групп</param>
        public virtual void ModelToVModelDeviceParameterGroupAny(ParameterAddress parameter, List<byte> groups)
        {
            // A table value of 0, a missing address (65535) or an address outside the group table
            // all yield no group.
            int index = (parameter.AddressesRtu[0] != 65535 && parameter.AddressesRtu[0] < groups.Count) ? groups[parameter.AddressesRtu[0]] : 0;
            // Table group numbers are 1-based. A number equal to the group count is not mapped, so
            // the last group is not assigned here; the poll path assigns it separately. For
            // example, with 4 groups, values 1 to 3 map to Groups[0..2], and 4 gives null.
            Group group = (index == 0 || index > _viewModel.GroupsSettings.Groups.Count - 1) ? null : _viewModel.GroupsSettings.Groups[index - 1];
            parameter.SetGroupWithoutUpdate(group);
        }
        
        /// <summary>
        /// Распознаем группу для параметра
        /// </summary>
        public virtual void ModelToVModelDeviceParameterGroup(ParameterAddress parameter, List<byte> groups)
        {
            ModelToVModelDeviceParameterGroupAny(parameter, groups);
        }

        /// <summary>
        /// Распознаем доступные каналы
        /// </summary>
        public virtual void ModelToVModelDeviceParameterChannelsEnable(ParameterAddress parameter, Tconvert_table convertTable, int index_sum)
        {
            // Проходимся по всем каналам
            for (int i = 0; i < _viewModel.ChannelsSetting.Channels.Count; i++)
            {
                // When index_sum lies beyond the mask table, the channel flags are left as they
                // were. The mask is indexed by channel number, so it is expected to have at least
                // as many entries as there are channels.
                if (index_sum < convertTable.convert_adress_mask.Count)
                {
                    // Преобразуем битовую маску. Если бит равен 1 -
                    // Значит мы можем управлять значением этого параметра по этому каналу
                    parameter.ChannelAddresses[i].Enable = Convert.ToBoolean(convertTable.convert_adress_mask[index_sum].Mask[i]);
                }
            }
        }

        /// <summary>
        /// Распознавание параметров телесигнализаций
        /// </summary>
        /// <param name="device"></param>
        /// <param name="indexTC"></param>
        /// <param name="indexTI"></param>
        /// <param name="indexTU"></param>
        /// <param name="indexSP"></param>
        public virtual void ModelToVModelDeviceParametersIec101IedTs(Device device, ref int indexTC, ref int indexTI, ref int indexTU, ref int indexSP)
        {
            // The loop runs NumTs times over this filtered list, so the device must hold at least
            // NumTs Ts parameters, or indexing throws.
            List<ParameterAddress> device_ts = device.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Ts).ToList();

            for (int i = 0; i < device.NumTs; i++)
            {
                // The counter is shared across devices through ref. Once it passes the limit, no
                // further Ts parameters of any later device are read, and the counter stops
                // advancing.
                if (indexTC > Encs3mEXConstants.max_TC_parameters)
                {
                    break;
                }

                // indexTC is the running position in the global TC table, not the position within
                // this device.
                ModelToVModelDeviceParameter(device_ts[i], _model.convert_table_TC, _model.groupTC_parameters, indexTC);

                indexTC++;
            }
        }

        /// <summary>
        /// Конвертирование ТИ
        /// </summary>
        public virtual void ModelToVModelDeviceParameterIec101IedTi(List<ParameterAddress> Parameters, int j, int indexTI)
        {
            ModelToVModelDeviceParameterTi(Parameters, j, indexTI);
        }

        /// <summary>
        /// Распознавание параметров телеизмерений
        /// </summary>
        /// <param name="device"></param>
        /// <param name="indexTC"></param>
        /// <param name="indexTI"></param>
        /// <param name="indexTU"></param>
        /// <param name="indexSP"></param>
        public virtual void ModelToVModelDeviceParametersIec101IedTi(Device device, ref int indexTC, ref int indexTI, ref int indexTU, ref int indexSP)
        {
            List<ParameterAddress> device_ti = device.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Ti).ToList();

            // Same rule as Ts: NumTi must not exceed the number of Ti parameters, and the shared
            // counter stops at its limit.
            for (int i = 0; i < device.NumTi; i++)
            {
                if (indexTI > Encs3mEXConstants.max_TI_parameters)
                {
                    break;
                }

                ModelToVModelDeviceParameterIec101IedTi(device_ti, i, indexTI);

                indexTI++;
            }
        }


        /// <summary>
        /// Распознавание параметров телеуправлений
        /// </summary>
        /// <param name="device"></param>
        /// <param name="indexTC"></param>
        /// <param name="indexTI"></param>
        /// <param name="indexTU"></param>
        /// <param name="indexSP"></param>
        public virtual void ModelToVModelDeviceParametersIec101IedTu(Device device, ref int indexTC, ref int indexTI, ref int indexTU, ref int indexSP)
        {
            List<ParameterAddress> device_tu = device.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Tu).ToList();

            // Same rule for TU. indexTU only counts TU parameters; TU rows are matched by device
            // and address, not by this counter.
            for (int i = 0; i < device.NumTu; i++)
            {
                if (indexTU > Encs3mEXConstants.max_TU_parameters)
                {
                    break;
                }

                ModelToVModelDeviceParameterTu(device, device_tu, i);

                indexTU++;
            }
        }

        /// <summary>
        /// Распознаем параметры IEC101 IED
        /// </summary>
        public virtual void ModelToVModelDeviceParametersIec101Ied(Device device, ref int indexTC, ref int indexTI,
            ref int indexTU, ref int indexSP)
        {
            // The order Ts, Ti, Tu keeps each counter advancing consistently across devices; each
            // counter belongs to its own table, so reordering the types does not shift the others.
            ModelToVModelDeviceParametersIec101IedTs(device, ref indexTC, ref indexTI, ref indexTU, ref indexSP);

            ModelToVModelDeviceParametersIec101IedTi(device, ref indexTC, ref indexTI, ref indexTU, ref indexSP);

            ModelToVModelDeviceParametersIec101IedTu(device, ref indexTC, ref indexTI, ref indexTU, ref indexSP);
        }
    }
}
