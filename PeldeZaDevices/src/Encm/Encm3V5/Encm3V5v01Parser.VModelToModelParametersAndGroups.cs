using System;
using System.Collections.Generic;
using System.Linq;
using PeldeZa.Devices.Encm.Encm3V5.Model;
using PeldeZa.Devices.Encm.Encm3V5.ViewModel;

namespace PeldeZa.Devices.Encm.Encm3V5
{
    /// <summary>
    /// Класс осуществляет сопоставление параметров из объектов модели и модели представления
    /// </summary>
    public partial class Encm3V5v01Parser : Encm3V5Parser
    {
        #region [Public methods]

        /// <summary>
        /// Преобразование полей модели представления в поля модели
        /// </summary>
        /// <param name="device">Устройство из модели представления</param>
        /// <param name="convert_table">Модель с адновременным опросом</param>
        public virtual void VModelToModelDeviceParametersAdditionalTsOprosa(Device device, Tconvert_table convert_table)
        {
            List<ParameterAddress> tsOprosaParameters = device.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.TsOprosa).Where(p => p.IsUse).ToList();//параметры ТС с одновременным опросом

            if (tsOprosaParameters.Count > 0)
            {
                // When DisableTsOprosa is false, the first used simultaneous-poll TS parameter is
                // skipped here and only the rest go into the table. When it is true, every used
                // one is added. For example, with three used parameters and the flag false, only
                // the second and third are converted.
                foreach (ParameterAddress parameter in tsOprosaParameters.Skip(device.DisableTsOprosa ? 0 : 1))
                {
                    VModelToModelDeviceParameter(parameter, convert_table);
                }
            }
        }

        /// <summary>
        /// Преобразование параметра главного адреса ТУ в модель
        /// </summary>
        /// <param name="device">Устройство из модели представления</param>
        /// <param name="parameter">Параметр из модели представления</param>
        /// <param name="convert_adress">Модель с таблицей преобразования ТУ</param>
        public virtual void VModelToModelDeviceParametersTuParameterMain(Device device, ParameterAddress parameter, List<Tconvert_adress_TU> convert_adress)
        {
            // 65535 marks an RTU address that is not assigned, so such a parameter leaves the TU
            // table untouched. Each parameter needs at least one entry in AddressesRtu, or the
            // indexing throws.
            if (parameter.AddressesRtu[0] == 65535)
            {
                return;
            }

            // An address past the end of the table is skipped without any error. The table holds
            // 2048 entries after initialisation, so valid addresses are 0 to 2047.
            if (parameter.AddressesRtu[0] >= convert_adress.Count)
            {
                return;
            }

            // The RTU address is used directly as the index into the table. The entry at that
            // index is changed in place, so if two parameters share an RTU address, the later one
            // wins.
            Tconvert_adress_TU item = convert_adress[parameter.AddressesRtu[0]];
            // DeviceIndex is cast to ushort, so values above 65535 wrap around. A result of 65535
            // cannot be told apart from the empty marker.
            item.lokal_adr = (ushort)device.DeviceIndex;
            item.adress_TU = parameter.Address;
        }

        /// <summary>
        /// Преобразование дополнителього параметра ТУ в модель
        /// </summary>
        /// <param name="device">Устройство из модели представления</param>
        /// <param name="parameter">Параметр из модели представления</param>
        /// <param name="convert_adress">Модель с таблицей преобразования ТУ</param>
        public virtual void VModelToModelDeviceParametersTuParameterAddressSecond(Device device, ParameterAddress parameter,
            List<Tconvert_adress_TU> convert_adress)
        {
            // Only a parameter with a second RTU address fills the table passed in here. From the
            // TU path, that is the reserve TU table. A list with a single address leaves it
            // unchanged.
            if (parameter.AddressesRtu.Count > 1)
            {
                // The second address follows the same rules as the main one: 65535 means not
                // assigned, and an out-of-range address is ignored.
                if (parameter.AddressesRtu[1] == 65535)
                {
                    return;
                }

                if (parameter.AddressesRtu[1] >= convert_adress.Count)
                {
                    return;
                }

                Tconvert_adress_TU item = convert_adress[parameter.AddressesRtu[1]];
                item.lokal_adr = (ushort)device.DeviceIndex;
                item.adress_TU = parameter.Address;
            }
        }

        /// <summary>
        /// Преобразование параметра ТУ в модель
        /// </summary>
        /// <param name="device">Устройство из модели представления</param>
        /// <param name="parameter">Параметр из модели представления</param>
        /// <param name="convert_adress">Модель с таблицей преобразования ТУ</param>
        /// <param name="reserve_convert_adress">Модель с резервной таблицей преобразования ТУ</param>
        public virtual void VModelToModelDeviceParametersTuParameter(Device device, ParameterAddress parameter,
            List<Tconvert_adress_TU> convert_adress, List<Tconvert_adress_TU> reserve_convert_adress)
        {
            // The first RTU address goes to the main TU table and the second to the reserve TU
            // table. The two are independent, so a parameter may appear in either table, in both,
            // or in neither.
            VModelToModelDeviceParametersTuParameterMain(device, parameter, convert_adress);
            VModelToModelDeviceParametersTuParameterAddressSecond(device, parameter, reserve_convert_adress);
        }

        /// <summary>
        /// Преобразование параметров с типом ТУ в модель
        /// </summary>
        /// <param name="device">Устройство из модели представления</param>
        public virtual void VModelToModelDeviceParametersTu(Device device)
        {
            //Получение всех ТУ параметров
            List<ParameterAddress> tuParameters = device.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Tu).ToList();

            foreach (ParameterAddress parameter in tuParameters)
            { 
                    VModelToModelDeviceParametersTuParameter(device, parameter, _model.convert_table_TU.convert_adress_TU,
                        _model.convert_adress_table.reserv_convert_adress_TU.convert_adress_TU);
            }
        }

        /// <summary>
        /// Преобразование групп параметров всех параметров с указанным типом в модель
        /// </summary>
        /// <param name="device">Устройство из модели представления</param>
        /// <param name="type">Тип параметров из модели представления</param>
        /// <param name="groups">Группы из модели</param>
        public virtual void VModelToModelDeviceParameterGroup(Device device, ParameterTypeEnum type, List<byte> groups)
        {
            // Only parameters that are in use get a group. The table passed in must already be
            // sized, because slots are assigned by index and never appended.
            List<ParameterAddress> parameters = device.Parameters.Where(p => p.ParameterType == type).Where(p => p.IsUse).ToList();
            foreach (ParameterAddress parameter in parameters)
            {
                // Parameters without an RTU address, or with one beyond the group table, are
                // ignored here. Their slots keep the value 255.
                if (parameter.AddressesRtu[0] != 65535)
                {
                    if (parameter.AddressesRtu[0] < groups.Count)
                    {
                        // The group number is 1-based. A parameter in the third group of
                        // GroupsSettings.Groups writes 3. If parameter.Group is not in that list,
                        // IndexOf returns -1 and the byte becomes 0. Slots no parameter reaches
                        // keep the 255 set at initialisation.
                        groups[parameter.AddressesRtu[0]] = (byte)(_viewModel.GroupsSettings.Groups.IndexOf(parameter.Group) + 1);
                    }
                }
            }
        }

        /*Инициализация таблиц соответствия*/

        /// <summary>
        /// Инициализация таблицы базовой адресации ТС
        /// </summary>
        public virtual void VModelToModelParametersInitBaseAddressingTs()
        {
            _model.convert_table_TC = new Tconvert_table();
            _model.convert_table_TC.convert_adress_mask = new List<Tconvert_adress_mask>();

            _model.groupTC_parameters = new List<byte>();
            // There are 4096 TS group slots, each set to 255, which means no group. Group numbers
            // written later start at 1.
            for (int i = 0; i < Encm3V5Constants.max_TC_parameters; i++)
            {
                _model.groupTC_parameters.Add(255);
            }
        }

        /// <summary>
        /// Инициализация таблицы базовой адресации ТС с одновременным опросом
        /// </summary>
        public virtual void VModelToModelParametersInitBaseAddressingTsOprosa()
        {
            _model.convert_table_TC_opr = new Tconvert_table();
            _model.convert_table_TC_opr.convert_adress_mask = new List<Tconvert_adress_mask>();
        }

        /// <summary>
        /// Инициализация таблицы базовой адресации ТИ
        /// </summary>
        public virtual void VModelToModelParametersInitBaseAddressingTi()
        {
            _model.convert_table_TI = new Tconvert_table();
            _model.convert_table_TI.convert_adress_mask = new List<Tconvert_adress_mask>();

            _model.groupTI_parameters = new List<byte>();
            // There are 8192 TI group slots, each set to 255 until a parameter assigns a group.
            for (int i = 0; i < Encm3V5Constants.max_TI_parameters; i++)
            {
                _model.groupTI_parameters.Add(255);
            }
        }

        /// <summary>
        /// Инициализация таблицы базовой адресации ТУ
        /// </summary>
        public virtual void VModelToModelParametersInitBaseAddressingTu()
        {
            _model.convert_table_TU = new Tconvert_table_TU();
            _model.convert_table_TU.convert_adress_TU = new List<Tconvert_adress_TU>();
            // There are 2048 TU entries. Both fields are set to 65535 so that unused entries stay
            // marked as empty.
            for (int i = 0; i < Encm3V5Constants.max_TU_parameters; i++)
            {
                Tconvert_adress_TU convert_adress = new Tconvert_adress_TU();
                convert_adress.lokal_adr = 65535;
                convert_adress.adress_TU = 65535;
                _model.convert_table_TU.convert_adress_TU.Add(convert_adress);
            }
        }

        /// <summary>
        /// Инициализация таблиц базовой адресации
        /// </summary>
        public virtual void VModelToModelParametersInitBaseAddressing()
        {
            VModelToModelParametersInitBaseAddressingTs();
            VModelToModelParametersInitBaseAddressingTsOprosa();
            VModelToModelParametersInitBaseAddressingTi();
            VModelToModelParametersInitBaseAddressingTu();
        }

        /// <summary>
        /// Инициализация таблицы дополнительной адресации ТС
        /// </summary>
        public virtual void VModelToModelParametersInitAdditionalAddressingTs()
        {
            // The shared container is created only if it is missing. The four
            // additional-addressing initialisers can therefore run in any order, and each one
            // replaces only its own list.
            if (_model.convert_adress_table == null)
            {
                _model.convert_adress_table = new Tconvert_adress_table();
            }

            _model.convert_adress_table.reserv_adress_TC = new List<ushort>();
            for (int i = 0; i < Encm3V5Constants.max_TC_parameters; i++)
            {
                _model.convert_adress_table.reserv_adress_TC.Add(65535);
            }
        }

        /// <summary>
        /// Инициализация таблицы дополнительной адресации ТС с одновременным опросом
        /// </summary>
        public virtual void VModelToModelParametersInitAdditionalAddressingTsOprosa()
        {
            if (_model.convert_adress_table == null)
            {
                _model.convert_adress_table = new Tconvert_adress_table();
            }

            _model.convert_adress_table.reserv_adress_TC_opr = new List<ushort>();
            // The simultaneous-poll reserve table holds 1024 entries, each set to 65535.
            for (int i = 0; i < Encm3V5Constants.max_TC_opr_parameters; i++)
            {
                _model.convert_adress_table.reserv_adress_TC_opr.Add(65535);
            }
        }

        /// <summary>
        /// Инициализация таблицы дополнительной адресации ТИ
        /// </summary>
        public virtual void VModelToModelParametersInitAdditionalAddressingTi()
        {
            if (_model.convert_adress_table == null)
            {
                _model.convert_adress_table = new Tconvert_adress_table();
            }

            _model.convert_adress_table.reserv_adress_TI = new List<ushort>();
            for (int i = 0; i < Encm3V5Constants.max_TI_parameters; i++)
            {
                _model.convert_adress_table.reserv_adress_TI.Add(65535);
            }
        }

        /// <summary>
        /// Инициализация таблицы дополнительной адресации ТУ
        /// </summary>
        public virtual void VModelToModelParametersInitAdditionalAddressingTu()
        {
            if (_model.convert_adress_table == null)
            {
                _model.convert_adress_table = new Tconvert_adress_table();
            }

            // The reserve TU table mirrors the main one: 2048 entries with both fields set to
            // 65535.
            _model.convert_adress_table.reserv_convert_adress_TU = new Tconvert_table_TU();
            _model.convert_adress_table.reserv_convert_adress_TU.convert_adress_TU = new List<Tconvert_adress_TU>();
            for (int i = 0; i < Encm3V5Constants.max_TU_parameters; i++)
            {
                Tconvert_adress_TU convert_adress = new Tconvert_adress_TU();
                convert_adress.lokal_adr = 65535;
                convert_adress.adress_TU = 65535;
                _model.convert_adress_table.reserv_convert_adress_TU.convert_adress_TU.Add(convert_adress);
            }
        }

        /// <summary>
        /// Инициализация таблицы дополнительной адресации
        /// </summary>
        public virtual void VModelToModelParametersInitAdditionalAddressing()
        {
            VModelToModelParametersInitAdditionalAddressingTs();
            VModelToModelParametersInitAdditionalAddressingTsOprosa();
            VModelToModelParametersInitAdditionalAddressingTi();
            VModelToModelParametersInitAdditionalAddressingTu();
        }

        /// <summary>
        /// Инициализация таблицы всех параметров
        /// </summary>
        public virtual void VModelToModelParametersInit()
        {
            VModelToModelParametersInitBaseAddressing();
            VModelToModelParametersInitAdditionalAddressing();
        }

        /*Преобразует параметры ТС и ТИ*/
        /// <summary>
        /// Инициализация таблиц и преобразование параметров устройств
        /// </summary>
        public virtual void VModelToModelParametersMain()
        {
            // Every table is rebuilt from scratch first, so nothing from a previous conversion is
            // left over.
            VModelToModelParametersInit();
            foreach (Device device in _viewModel.Devices.ListDevices)
            {
                VModelToModelDeviceParameters(device, ParameterTypeEnum.Ts, _model.convert_table_TC);
                VModelToModelDeviceParametersTsOprosa(device, _model.convert_table_TC_opr);
                VModelToModelDeviceParameters(device, ParameterTypeEnum.Ti, _model.convert_table_TI);
                VModelToModelDeviceParametersTu(device);
                VModelToModelDeviceParameterGroup(device, ParameterTypeEnum.Ts, _model.groupTC_parameters);
                VModelToModelDeviceParameterGroup(device, ParameterTypeEnum.Ti, _model.groupTI_parameters);
            }
        }

        /// <summary>
        /// Преобразование резервных таблиц ТС с одновременным опросом
        /// </summary>
        public virtual void VModelToModelParametersReserve()
        {
            foreach (Device device in _viewModel.Devices.ListReserveDevices)
            {
                VModelToModelDeviceParametersTsOprosa(device, _model.convert_table_TC_opr);
            }
        }

        /// <summary>
        /// Преобразование таблиц ТС с одновременным опросом
        /// </summary>
        public virtual void VModelToModelParametersTsOprosa()
        {
            foreach (Device device in _viewModel.Devices.ListDevices)
            {
                VModelToModelDeviceParametersAdditionalTsOprosa(device, _model.convert_table_TC_opr);
            }
        }

        /// <summary>
        /// Преобразование таблиц всех параметров
        /// </summary>
        public virtual void VModelToModelParameters()
        {
            VModelToModelParametersInit();
            VModelToModelParametersMain();
            VModelToModelParametersReserve();
            VModelToModelParametersTsOprosa();
        }
        #endregion

        #region [Преобразование группы]
        /// <summary>
        /// Преобразование имени группы
        /// </summary>
        /// <param name="group">Объект модели представления группы</param>
        /// <param name="group_descriptor">Объект модели</param>
        public virtual void VModelToModelGroupName(Group group, TGroup_descriptor group_descriptor)
        {
            group_descriptor.string_group_descriptor = group.Name;
        }

        /// <summary>
        /// Преобразование типа группы
        /// </summary>
        /// <param name="group">Объект модели представления группы</param>
        /// <param name="group_descriptor">Объект модели</param>
        public virtual void VModelToModelGroupType(Group group, TGroup_descriptor group_descriptor)
        {
            // The type is first taken directly from the group type, with the float flag cleared.
            // It is then overridden only for Condition groups.
            group_descriptor.type = Encm3V5Features.GetGroupTypeIndex((GroupTypeEnum)group.GroupType.EnumIndex);
            group_descriptor.float_ = 0;

            // A Condition group whose TI type is TiWord or TiFloat is written as IntegrSumm. The
            // float flag is 1 only for TiFloat. For any other TI type, a Condition group keeps its
            // own type index.
            if (group.GroupType.EnumIndex == (ushort)GroupTypeEnum.Condition)
            {
                if (group.TitType.EnumIndex == (ushort)TIType.TiWord)
                {
                    group_descriptor.type = Encm3V5Features.GetGroupTypeIndex(GroupTypeEnum.IntegrSumm);
                    group_descriptor.float_ = 0;
                }
                else if (group.TitType.EnumIndex == (ushort)TIType.TiFloat)
                {
                    group_descriptor.type = Encm3V5Features.GetGroupTypeIndex(GroupTypeEnum.IntegrSumm);
                    group_descriptor.float_ = 1;
                }
            }
        }

        /// <summary>
        /// Преобразование знака группы
        /// </summary>
        /// <param name="group">Объект модели представления группы</param>
        /// <param name="group_descriptor">Объект модели</param>
        public virtual void VModelToModelGroupSign(Group group, TGroup_descriptor group_descriptor)
        {
            group_descriptor.sign = System.Convert.ToByte(group.Sign);
        }

        /// <summary>
        /// Преобразование коэффициента группы
        /// </summary>
        /// <param name="group">Объект модели представления группы</param>
        /// <param name="group_descriptor">Объект модели</param>
        public virtual void VModelToModelGroupCoefTransformation(Group group, TGroup_descriptor group_descriptor)
        {
            group_descriptor.K = group.CoefTransformation;
        }

        /// <summary>
        /// Преобразование флага перобразования значения в float группы
        /// </summary>
        /// <param name="group">Объект модели представления группы</param>
        /// <param name="group_descriptor">Объект модели</param>
        public virtual void VModelToModelGroupConvertToFloat(Group group, TGroup_descriptor group_descriptor)
        {
            group_descriptor.use_float_to_transmit = System.Convert.ToByte(group.ConvertToFloat);
        }

        /// <summary>
        /// Преобразование флага 'не объединять' группы
        /// </summary>
        /// <param name="group">Объект модели представления группы</param>
        /// <param name="group_descriptor">Объект модели</param>
        public virtual void VModelToModelGroupNotMergeAlgoritm(Group group, TGroup_descriptor group_descriptor)
        {
            group_descriptor.not_copmress_algoritm = System.Convert.ToByte(group.NotMergeAlgoritm);
        }

        /// <summary>
        /// Преобразование флага использования двух битов телесигналов
        /// </summary>
        /// <param name="group">Объект модели представления группы</param>
        /// <param name="group_descriptor">Объект модели</param>
        public virtual void VModelToModelGroupDoublePosTs(Group group, TGroup_descriptor group_descriptor)
        {
            // This flag is 1 only for groups of type DoublePos, and 0 for all others.
            group_descriptor.use_2bit_TC = System.Convert.ToByte(group.GroupType.EnumIndex == (ushort)GroupTypeEnum.DoublePos);
        }

        /// <summary>
        /// Преобразование параметров типов кадров группы в модель
        /// </summary>
        /// <param name="group">Объект модели представления группы</param>
        /// <param name="group_descriptor">Объект модели</param>
        public virtual void VModelToModelGroupKadrTypes(Group group, TGroup_descriptor group_descriptor)
        {
            group_descriptor.chanel_TI = new List<Tchanel_TI>();
            // The number of channels depends on the firmware version. For example, with a count of
            // 3, channel 0 goes into the descriptor's TI list, and channels 1 and 2 become two
            // entries in chanel_TI.
            for (int i = 0; i < Encm3V5Constants.group_channel_TI_count((Encm3V5Version)_viewModel.deviceInformation.firmwareVersion.ver_proshivka); i++)
            {
                List<byte> kadr_types = new List<byte>();
                // A group with fewer channel settings than the firmware expects gets a default
                // entry for each missing channel. Every channel is therefore still written.
                GroupChannelKadrType kadr_type = new GroupChannelKadrType(group);
                if (i < group.ChannelsKadrTypesList.Count)
                {
                    kadr_type = group.ChannelsKadrTypesList[i];
                }
                if (i == 0)
                {
                    group_descriptor.TI = new List<byte>();
                    // kadr_types refers to the descriptor's own list, so the bytes added below
                    // land directly in group_descriptor.TI.
                    kadr_types = group_descriptor.TI;
                }
                else if (i > 0)
                {
                    Tchanel_TI group_TI = new Tchanel_TI();
                    group_TI.TI = new List<byte>();
                    kadr_types = group_TI.TI;
                    group_TI.mask = new List<byte>();
                    // Each extra channel gets exactly 16 mask bytes. Position j is 1 when
                    // KadrTypeSet[j] selects this channel number. Positions beyond the set's
                    // length are 0.
                    for (int j = 0; j < 16; j++)
                    {
                        if (group.KadrTypeSet.Count <= j)
                        {
                            group_TI.mask.Add(0);
                            continue;
                        }

                        if (group.KadrTypeSet[j].Index == i)
                        {
                            group_TI.mask.Add(1);
                        }
                        else
                        {
                            group_TI.mask.Add(0);
                        }
                    }
                    group_descriptor.chanel_TI.Add(group_TI);
                }

                // Each channel holds five bytes in this fixed order: periodic, background,
                // adaptive, command 100 and command 101. A frame type that is not set is written
                // as 0.
                kadr_types.Add(kadr_type.PeriodicKadrType != null ? kadr_type.PeriodicKadrType.ShortDescription : (byte)0x00);
                kadr_types.Add(kadr_type.BackgroundKadrType != null ? kadr_type.BackgroundKadrType.ShortDescription : (byte)0x00);
                kadr_types.Add(kadr_type.AdaptiveKadrType != null ? kadr_type.AdaptiveKadrType.ShortDescription : (byte)0x00);
                kadr_types.Add(kadr_type.Command100KadrType != null ? kadr_type.Command100KadrType.ShortDescription : (byte)0x00);
                kadr_types.Add(kadr_type.Command101KadrType != null ? kadr_type.Command101KadrType.ShortDescription : (byte)0x00);
            }
        }

        /// <summary>
        /// Преобразование абсолютного значения адаптивного алгоритма группы
        /// </summary>
        /// <param name="group">Объект модели представления группы</param>
        /// <param name="adaptiveSettings">Объект модели представления адаптивного алгоритма группы</param>
        /// <param name="adaptive_algoritm">Объект модели</param>
        public virtual void VModelToModelGroupAdaptiveAlgoritmDeltaAbsolut(Group group, GroupAlgoritmAdaptiveSettings adaptiveSettings, Tadaptive_algoritm adaptive_algoritm)
        {
            // Only one of the pair is written: the _f field for float groups, the _l field
            // otherwise. The other field keeps its default value.
            if (group.IsFloat)
            {
                adaptive_algoritm.delta_absolut_f = adaptiveSettings.DeltaAbsolut;
            }
            else
            {
                adaptive_algoritm.delta_absolut_l = adaptiveSettings.DeltaAbsolutUint;
            }
        }

        /// <summary>
        /// Преобразование относительного значения адаптивного алгоритма группы
        /// </summary>
        /// <param name="group">Объект модели представления группы</param>
        /// <param name="adaptiveSettings">Объект модели представления адаптивного алгоритма группы</param>
        /// <param name="adaptive_algoritm">Объект модели</param>
        public virtual void VModelToModelGroupAdaptiveAlgoritmDeltaRelative(Group group, GroupAlgoritmAdaptiveSettings adaptiveSettings, Tadaptive_algoritm adaptive_algoritm)
        {
            if (group.IsFloat)
            {
                adaptive_algoritm.delta_relative_f = adaptiveSettings.DeltaRelative;
            }
            else
            {
                // The same DeltaRelative value is used for both float and integer groups. Only the
                // destination field differs.
                adaptive_algoritm.delta_relative_l = adaptiveSettings.DeltaRelative;
            }
        }

        /// <summary>
        /// Преобразование верхней границы адаптивного алгоритма группы
        /// </summary>
        /// <param name="group">Объект модели представления группы</param>
        /// <param name="adaptiveSettings">Объект модели представления адаптивного алгоритма группы</param>
        /// <param name="adaptive_algoritm">Объект модели</param>
        public virtual void VModelToModelGroupAdaptiveAlgoritmUpperBound(Group group, GroupAlgoritmAdaptiveSettings adaptiveSettings, Tadaptive_algoritm adaptive_algoritm)
        {
            if (group.IsFloat)
            {
                adaptive_algoritm.upper_bound_f = adaptiveSettings.UpperBound;
            }
            else
            {
                adaptive_algoritm.upper_bound_l = adaptiveSettings.UpperBoundUint;
            }
        }

        /// <summary>
        /// Преобразование нижней границы адаптивного алгоритма группы
        /// </summary>
        /// <param name="group">Объект модели представления группы</param>
        /// <param name="adaptiveSettings">Объект модели представления адаптивного алгоритма группы</param>
        /// <param name="adaptive_algoritm">Объект модели</param>
        public virtual void VModelToModelGroupAdaptiveAlgoritmLowerBound(Group group, GroupAlgoritmAdaptiveSettings adaptiveSettings, Tadaptive_algoritm adaptive_algoritm)
        {
            if (group.IsFloat)
            {
                adaptive_algoritm.lower_bound_f = adaptiveSettings.LowerBound;
            }
            else
            {
                adaptive_algoritm.lower_bound_l = adaptiveSettings.LowerBoundUint;
            }
        }

        /// <summary>
        /// This fills one adaptive algorithm slot from the group settings at the given index. The
        /// index must be within AdaptiveAlgoritmSettings.
        /// </summary>
        public virtual void VModelToModelGroupAdaptiveAlgoritm(Group group, int index, Tadaptive_algoritm adaptive_algoritm)
        {
            GroupAlgoritmAdaptiveSettings model = group.AdaptiveAlgoritmSettings[index];

            adaptive_algoritm.absolut_adaptiv_algoritm = System.Convert.ToByte(model.EnableAbsolutAlgoritm);
            adaptive_algoritm.relative_adaptiv_algoritm = System.Convert.ToByte(model.EnableRelativeAlgoritm);
            adaptive_algoritm.limit_adaptiv_algoritm = System.Convert.ToByte(model.EnableLimitAlgoritm);

            VModelToModelGroupAdaptiveAlgoritmDeltaAbsolut(group, model, adaptive_algoritm);
            VModelToModelGroupAdaptiveAlgoritmDeltaRelative(group, model, adaptive_algoritm);
            VModelToModelGroupAdaptiveAlgoritmUpperBound(group, model, adaptive_algoritm);
            VModelToModelGroupAdaptiveAlgoritmLowerBound(group, model, adaptive_algoritm);

            adaptive_algoritm.mask = new List<byte>();
            // The mask is always 16 bytes. Algorithm numbers in AdaptiveAlgoritmSet start at 1, so
            // for slot index 0, the positions whose Index is 1 get the value 1. Positions past the
            // set's length are 0.
            for (int i = 0; i < 16; i++)
            {
                if (i < group.AdaptiveAlgoritmSet.Count)
                {
                    adaptive_algoritm.mask.Add(System.Convert.ToByte(group.AdaptiveAlgoritmSet[i].Index == (index + 1)));
                }
                else
                {
                    adaptive_algoritm.mask.Add(0);
                }
            }
        }

        /// <summary>
        /// Преобразование срабатывания спорадических алгоритмов
        /// </summary>
        /// <param name="group">Объект модели представления группы</param>
        /// <param name="group_descriptor">Объект модели</param>
        public virtual void VModelToModelGroupAdaptiveAlgoritmsSettings(Group group, TGroup_descriptor group_descriptor)
        {
            group_descriptor.adaptive_algoritm = new List<Tadaptive_algoritm>();
            // There are always exactly two adaptive slots. A slot without matching settings is
            // added as a new, unfilled object, so the list length stays fixed.
            for (int i = 0; i < 2; i++)
            {
                Tadaptive_algoritm adaptive_algoritm = new Tadaptive_algoritm();
                if (i < group.AdaptiveAlgoritmSettings.Count)
                {
                    VModelToModelGroupAdaptiveAlgoritm(group, i, adaptive_algoritm);
                }
                group_descriptor.adaptive_algoritm.Add(adaptive_algoritm);
            }
        }

        /// <summary>
        /// Преобразование срабатывания и периода перемодулционных алгоритмов
        /// </summary>
        /// <param name="group">Объект модели представления группы</param>
        /// <param name="group_descriptor">Объект модели</param>

        public virtual void VModelToModelGroupPeriodicAlgoritmSettings(Group group, TGroup_descriptor group_descriptor)
        {
            group_descriptor.periodic_algoritm = new List<Tperiodic_algoritm>();
            // There are always exactly two periodic slots. For a slot without settings, neither
            // time_transmit nor the mask is filled here.
            for (int i = 0; i < 2; i++)
            {
                Tperiodic_algoritm periodic_agoritm = new Tperiodic_algoritm();
                if (i < group.PeriodicAlgoritmSettings.Count)
                {
                    GroupAlgoritmPeriodicSettings model = group.PeriodicAlgoritmSettings[i];
                    periodic_agoritm.time_transmit = model.TimeTransmit;
                    periodic_agoritm.mask = new List<byte>();
                    for (int j = 0; j < 16; j++)
                    {
                        if (j < group.PeriodicAlgoritmSet.Count)
                        {
                            // As with adaptive algorithms, algorithm numbers start at 1. Slot i
                            // marks the positions whose Index equals i + 1.
                            periodic_agoritm.mask.Add(System.Convert.ToByte(group.PeriodicAlgoritmSet[j].Index == (i + 1)));
                        }
                        else
                        {
                            periodic_agoritm.mask.Add(0);
                        }
                    }
                }
                group_descriptor.periodic_algoritm.Add(periodic_agoritm);
            }
        }

        /// <summary>
        /// Преобразование срабатывания фонового алгоритма
        /// </summary>
        /// <param name="group">Объект модели представления группы</param>
        /// <param name="group_descriptor">Объект модели</param>
        public virtual void VModelToModelGroupAlgoritmBackgroundSettings(Group group, TGroup_descriptor group_descriptor)
        {
            group_descriptor.mask_background = new List<byte>();
            for (int i = 0; i < 16; i++)
            {
                if (i < group.BackgroundAlgoritmSet.Count)
                {
                    // This stores the Index value itself rather than a 0 or 1 match flag. The list
                    // is padded with 0 up to 16 bytes.
                    group_descriptor.mask_background.Add(group.BackgroundAlgoritmSet[i].Index);
                }
                else
                {
                    group_descriptor.mask_background.Add(0);
                }
            }
        }

        /// <summary>
        /// Преобразование срабатывания алгоритма команды 100 группы
        /// </summary>
        /// <param name="group">Объект модели представления группы</param>
        /// <param name="group_descriptor">Объект модели</param>
        public virtual void VModelToModelGroupAlgoritmCommand100Settings(Group group, TGroup_descriptor group_descriptor)
        {
            group_descriptor.mask100 = new List<byte>();
            for (int i = 0; i < 16; i++)
            {
                if (i < group.Command100AlgoritmSet.Count)
                {
                    // As for the background algorithm, the raw Index values are stored, padded
                    // with 0 up to 16 bytes.
                    group_descriptor.mask100.Add(group.Command100AlgoritmSet[i].Index);
                }
                else
                {
                    group_descriptor.mask100.Add(0);
                }
            }
        }

        /// <summary>
        /// Преобразование срабатывания алгоритма команды 101 группы
        /// </summary>
        /// <param name="group">Объект модели представления группы</param>
        /// <param name="group_descriptor">Объект модели</param>
        public virtual void VModelToModelGroupAlgoritmCommand101Settings(Group group, TGroup_descriptor group_descriptor)
        {
            group_descriptor.mask101 = new List<byte>();
            for (int i = 0; i < 16; i++)
            {
                if (i < group.Command101AlgoritmSet.Count)
                {
                    // The raw Index values are stored here too, padded with 0 up to 16 bytes.
                    group_descriptor.mask101.Add(group.Command101AlgoritmSet[i].Index);
                }
                else
                {
                    group_descriptor.mask101.Add(0);
                }
            }
        }

        /// <summary>
        /// Преобразование параметров алгоритмов группы в модель
        /// </summary>
        /// <param name="group">Объект модели представления группы</param>
        /// <param name="group_descriptor">Объект модели</param>
        public virtual void VModelToModelGroupAlgoritms(Group group, TGroup_descriptor group_descriptor)
        {
            VModelToModelGroupAdaptiveAlgoritmsSettings(group, group_descriptor);
            VModelToModelGroupPeriodicAlgoritmSettings(group, group_descriptor);
            VModelToModelGroupAlgoritmBackgroundSettings(group, group_descriptor);
            VModelToModelGroupAlgoritmCommand100Settings(group, group_descriptor);
            VModelToModelGroupAlgoritmCommand101Settings(group, group_descriptor);
        }

        /// <summary>
        /// Преобразование параметров группы в модель
        /// </summary>
        /// <param name="group">Объект модели представления группы</param>
        /// <param name="group_descriptor">Объект модели</param>
        public virtual void VModelToModelGroup(Group group, TGroup_descriptor group_descriptor)
        {
            VModelToModelGroupName(group, group_descriptor);
            // The type is set after the name and before the flags. The frame-type and algorithm
            // lists are rebuilt on every call, so repeated conversion of the same descriptor does
            // not accumulate entries.
            VModelToModelGroupType(group, group_descriptor);
            VModelToModelGroupSign(group, group_descriptor);
            VModelToModelGroupCoefTransformation(group, group_descriptor);
            VModelToModelGroupConvertToFloat(group, group_descriptor);
            VModelToModelGroupNotMergeAlgoritm(group, group_descriptor);
            VModelToModelGroupDoublePosTs(group, group_descriptor);
            VModelToModelGroupKadrTypes(group, group_descriptor);
            VModelToModelGroupAlgoritms(group, group_descriptor);
        }
        #endregion
    }
}
