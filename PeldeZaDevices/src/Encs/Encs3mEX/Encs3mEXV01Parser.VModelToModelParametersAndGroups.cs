/*
 * Converts the configuration held in _viewModel into the _model structures: signal address tables,
 * group descriptors, AVR settings and the start of the coefficient table. VModelToModelParameters
 * runs the parameter side in a fixed order. First it resets the base and reserve address tables.
 * Then it walks the main devices once for every parameter kind and group, walks the reserve
 * devices for polled TS, and walks the main devices again for extra polled TS entries.
 * VModelToModelGroups builds one TGroup_descriptor per group through a chain of small virtual
 * methods, each filling one field or list. Every method reads the shared _viewModel and writes the
 * shared _model, and a derived parser can override any single step.
 */
using System;
using System.Collections.Generic;
using System.Linq;



using Es.Devices.Common.Usb;

using Belvovex.Common;

using System.Windows;
using System.Windows.Threading;


using PeldeZa.Devices.Encs.Encs3mEX.Model;
using PeldeZa.Devices.Encs.Encs3mEX.ViewModel;

using System.Collections.ObjectModel;

namespace PeldeZa.Devices.Encs.Encs3mEX
{
    public partial class Encs3mEXV01Parser : Encs3mEXParser
    {

        #region Модель в байтовый поток

        #region Инициализация адресного пространства

        //---------------Инициализация дополнительного адресного пространства з\создание и заполнение таблиц конвертации адресов--------------



        //Дополнительные способы адресации ТС опроса
        public virtual void VModelToModelParametersInitAdditionalAddressingTsOprosa()
        {
            // The table itself is created only when missing, so its other contents survive this
            // call. Only reserv_adress_TC_opr is replaced here.
            if (_model.convert_adress_table == null)
            {
                _model.convert_adress_table = new Tconvert_adress_table();
            }

            
            // A new list is built on every call, so rerunning initialisation discards anything
            // written into the previous one. It gets max_TC_opr_parameters entries, each 0xFFFF,
            // so later code can index any slot below that count.
            _model.convert_adress_table.reserv_adress_TC_opr = new List<ushort>();
            for (int i = 0; i < Encs3mEXConstants.max_TC_opr_parameters; i++)
            {
                _model.convert_adress_table.reserv_adress_TC_opr.Add(0xFFFF);
            }

        }

        //Дополнительные способы адресации ТИ
        public virtual void VModelToModelParametersInitAdditionalAddressingTi()
        {
            if (_model.convert_adress_table == null)
            {
                _model.convert_adress_table = new Tconvert_adress_table();
            }

            
            // Same pattern as the polled TS table: a fresh list of max_TI_parameters slots, each
            // 0xFFFF.
            _model.convert_adress_table.reserv_adress_TI = new List<ushort>();
            for (int i = 0; i < Encs3mEXConstants.max_TI_parameters; i++)
            {
                _model.convert_adress_table.reserv_adress_TI.Add(0xFFFF);
            }

        }

        //Дополнительные способы адресации ТУ
        public virtual void VModelToModelParametersInitAdditionalAddressingTu()
        {
            if (_model.convert_adress_table == null)
            {
                _model.convert_adress_table = new Tconvert_adress_table();
            }

            

            // The ON and OFF tables are separate Tconvert_table_TU_V2 objects, each with its own
            // ObservableCollection, and both are rebuilt on every call.
            _model.convert_adress_table.reserv_convert_adress_TU_ON = new Tconvert_table_TU_V2();
            _model.convert_adress_table.reserv_convert_adress_TU_ON.convert_adress_TU = new ObservableCollection<Tconvert_adress_TU_V2>();

            _model.convert_adress_table.reserv_convert_adress_TU_OFF = new Tconvert_table_TU_V2();
            _model.convert_adress_table.reserv_convert_adress_TU_OFF.convert_adress_TU = new ObservableCollection<Tconvert_adress_TU_V2>();

            for (int i = 0; i < Encs3mEXConstants.max_TU_parameters; i++)
            {
                // A new entry is made for every slot, so the ON and OFF tables never share an
                // object and changing one slot leaves the others intact. lokal_adr and Time get
                // 0xFF and adress_TU gets 0xFFFF. Other fields keep what the constructor gives
                // them.
                Tconvert_adress_TU_V2 newON = new Tconvert_adress_TU_V2();
                newON.lokal_adr = 0xFF;
                newON.Time = 0xFF;
                newON.adress_TU = 0xFFFF;
                

                _model.convert_adress_table.reserv_convert_adress_TU_ON.convert_adress_TU.Add(newON);

            }

            // The OFF table is filled the same way and to the same length, max_TU_parameters, so
            // ON and OFF slots line up by position.
            for (int i = 0; i < Encs3mEXConstants.max_TU_parameters; i++)
            {
                Tconvert_adress_TU_V2 newOFF = new Tconvert_adress_TU_V2();

                newOFF.lokal_adr = 0xFF;
                newOFF.Time = 0xFF;
                newOFF.adress_TU = 0xFFFF;
                

                _model.convert_adress_table.reserv_convert_adress_TU_OFF.convert_adress_TU.Add(newOFF);


            }


        }

        //Дополнительные способы адресации СП
        public virtual void VModelToModelParametersInitAdditionalAddressingSp()
        {
            if (_model.convert_adress_table == null)
            {
                _model.convert_adress_table = new Tconvert_adress_table();
            }

            // The SP table holds max_SP_parameters entries. Here lokal_adr is filled with 0xFFFF,
            // whereas the TU tables use 0xFF for that field.
            _model.convert_adress_table.reserv_convert_adress_SP = new Tconvert_table_SP();
            _model.convert_adress_table.reserv_convert_adress_SP.convert_adress_SP = new ObservableCollection<Tconvert_adress_SP>();

            for (int i = 0; i < Encs3mEXConstants.max_SP_parameters; i++)
            {
                Tconvert_adress_SP newSP = new Tconvert_adress_SP();
                newSP.lokal_adr = 0xFFFF;
                
                newSP.adress_TU = 0xFFFF;
                

                _model.convert_adress_table.reserv_convert_adress_SP.convert_adress_SP.Add(newSP);

            }
        }

        /// <summary>
        /// Дополнительные способы адресации
        /// </summary>
        public virtual void VModelToModelParametersInitAdditionalAddressing()
        {
            //Дополнительные способы адресации ТС
            VModelToModelParametersInitAdditionalAddressingTs();
            //Дополнительные способы адресации ТС опроса
            VModelToModelParametersInitAdditionalAddressingTsOprosa();
            //Дополнительные способы адресации ТИ
            VModelToModelParametersInitAdditionalAddressingTi();
            //Дополнительные способы адресации ТU
            VModelToModelParametersInitAdditionalAddressingTu();
            //Дополнительные способы адресации СП
            VModelToModelParametersInitAdditionalAddressingSp();
        }

        /// <summary>
        /// Модель в байтовый поток - параметры - Базовая адресация и дополнительные способы адресации
        /// </summary>
        public virtual void VModelToModelParametersInit()
        {
            //Базовая адресация
            VModelToModelParametersInitBaseAddressing();
            //Дополнительные способы адресации
            VModelToModelParametersInitAdditionalAddressing();

        }

        #endregion Инициализация адресного пространства

        /// <summary>
        /// Модель в байтовый поток - параметры - основная часть
        /// </summary>
        public virtual void VModelToModelParametersMain()
        {
           
            // Devices are handled in ListDevices order. Within a device the kinds run in this
            // fixed order: TS, polled TS, TI, TU, system parameters, then TS and TI groups. TS and
            // TI share VModelToModelDeviceParameters and differ only by ParameterTypeEnum and
            // target table.
            foreach (Device device in _viewModel.Devices.ListDevices)
            {
                //Логические сигналы
                VModelToModelDeviceParameters(device, ParameterTypeEnum.Ts, _model.convert_table_TC);
                //Логические сигналы опроса
                VModelToModelDeviceParametersTsOprosa(device, _model.convert_table_TC_opr);
                //Телеизмерения
                VModelToModelDeviceParameters(device, ParameterTypeEnum.Ti, _model.convert_table_TI);
                //Телеуправления
                VModelToModelDeviceParametersTu(device);
                
                //Системные параметры
                VModelToModelDeviceParametersSp(device, _model.convert_table_SP);
                
                //Группы параметров
                VModelToModelDeviceParameterGroup(device, ParameterTypeEnum.Ts, _model.groupTC_parameters);
                
                // TI groups use the same group method as TS groups, but with ParameterTypeEnum.Ti
                // and groupTI_parameters as target.
                VModelToModelDeviceParameterGroup(device, ParameterTypeEnum.Ti, _model.groupTI_parameters);

            }

        }

        /// <summary>
        /// Модель в байтовый поток - параметры - резервные параметры
        /// </summary>
        public virtual void VModelToModelParametersReserve()
        {
           
            //Резервные устройства
            //Параметры устройств
            foreach (Device device in _viewModel.Devices.ListReserveDevices)
            { 
                //Логические сигналы опроса
                VModelToModelDeviceParametersTsOprosa(device, _model.convert_table_TC_opr);
            }
        }

        /// <summary>
        /// Модель в байтовый поток - параметры - дополнительные параметры	таблица ТС опроса
        /// </summary>
        public virtual void VModelToModelParametersTsOprosa()
        {
           
            // In VModelToModelParameters this second pass over ListDevices follows the reserve
            // pass, and both write into the same convert_table_TC_opr. Moving it would change the
            // order in which the two passes reach that table.
            foreach (Device device in _viewModel.Devices.ListDevices)
            {
                //Логические сигналы опроса, доп. параметры c сигналом благоприятности
                VModelToModelDeviceParametersAdditionalTsOprosa(device, _model.convert_table_TC_opr);
            }
        }

        /// <summary>
        /// Модель в байтовый поток - параметры
        /// </summary>
        public virtual void VModelToModelParameters()
        {
            //Параметры основные и доп способы адресации
            VModelToModelParametersInit();
            //Параметры - параметры - основная часть
            VModelToModelParametersMain();
            //Параметры - резервные параметры устройств
            VModelToModelParametersReserve();
            //Параметры - дополнительные параметры	таблица ТС опроса
            VModelToModelParametersTsOprosa();
        }

        /// <summary>
        /// Модель в байтовый поток - группы сигналов - Имя группы --------
        /// </summary>
        public virtual void VModelToModelGroupName(Group group, TGroup_descriptor group_descriptor)
        {

            group_descriptor.string_group_descriptor = group.Name;
        }


        /// <summary>
        /// Модель в байтовый поток - группы сигналов - Тип группы  --------
        /// </summary>
        public virtual void VModelToModelGroupType(Group group, TGroup_descriptor group_descriptor)
        {
            // The type byte first comes from the mapping of GroupType, with float_ cleared. With
            // GroupType index 3, TitType 1 gives IntegrSumm with float_ 0 and TitType 2 gives
            // IntegrSumm with float_ 1. Any other TitType keeps the mapped type and float_ 0.
            // Example: GroupType 3 with TitType 2 yields the IntegrSumm index and float_ 1.
            group_descriptor.type = Convert.ToByte(Encs3mEXFeatures.GetGroupTypeIndex((GroupTypeEnum)group.GroupType.EnumIndex));
            group_descriptor.float_ = 0;

            //Если тип группы Интегральные суммы, то выбор типа ТИ
            if (group.GroupType.EnumIndex == 3)
            {
                if (group.TitType.EnumIndex == 1)
                {
                    group_descriptor.type = Convert.ToByte(Encs3mEXFeatures.GetGroupTypeIndex(GroupTypeEnum.IntegrSumm));
                    group_descriptor.float_ = 0;
                }
                else if (group.TitType.EnumIndex == 2)
                {
                    group_descriptor.type = Convert.ToByte(Encs3mEXFeatures.GetGroupTypeIndex(GroupTypeEnum.IntegrSumm));
                    group_descriptor.float_ = 1;
                }
            }
        }
        
        /// <summary>
        /// Модель в байтовый поток - группы сигналов - Знак группы
        /// </summary>
        public virtual void VModelToModelGroupSign(Group group, TGroup_descriptor group_descriptor)
        {

            group_descriptor.sign = Convert.ToByte(group.Sign);
        }
        
        /// <summary>
        /// Модель в байтовый поток - группы сигналов - Коэффициент преобразования
        /// </summary>
        public virtual void VModelToModelGroupCoefTransformation(Group group, TGroup_descriptor group_descriptor)
        {

            group_descriptor.Coefficient = group.CoefTransformation;
        }

        /// <summary>
        /// Модель в байтовый поток - группы сигналов - Конвертировать в тип Float
        /// </summary>
        public virtual void VModelToModelGroupConvertToFloat(Group group, TGroup_descriptor group_descriptor)
        {

            group_descriptor.use_float_to_transmit = Convert.ToByte(group.ConvertToFloat);
        }

        /// <summary>
        /// Модель в байтовый поток - группы сигналов - Не применять алгоритм сжатия данных
        /// </summary>
        public virtual void VModelToModelGroupNotMergeAlgoritm(Group group, TGroup_descriptor group_descriptor)
        {

            group_descriptor.not_copmress_algoritm = Convert.ToByte(group.NotMergeAlgoritm);
        }

        /// <summary>
        /// Модель в байтовый поток - группы сигналов - Сжиматься как Double-POS/TS
        /// </summary>
        public virtual void VModelToModelGroupDoublePosTs(Group group, TGroup_descriptor group_descriptor)
        {
            // This flag has no setting of its own and is derived from the group type: it is 1 only
            // when the GroupType index is 1, otherwise 0.
            group_descriptor.use_2bit_TC = Convert.ToByte(group.GroupType.EnumIndex == 1);
        }

        /// <summary>
        /// Модель в байтовый поток - группы сигналов - Типы кадров группы по каналам ТИ
        /// </summary>
        public virtual void VModelToModelGroupKadrTypes(Group group, TGroup_descriptor group_descriptor)
        {
            // chanel_TI is replaced on every call, so a descriptor never keeps channels from an
            // earlier pass.
            group_descriptor.chanel_TI = new List<Tchanel_TI>();

            // The channel count comes from the firmware version in deviceInformation, cast to
            // Encs3mEXVersion. Index 0 fills InformationIndices and each higher index adds one
            // Tchanel_TI. Example: a count of 3 gives InformationIndices plus two chanel_TI
            // entries.
            for (int index = 0; index < Encs3mEXConstants.group_channel_TI_count((Encs3mEXVersion)(int)_viewModel.deviceInformation.firmwareVersion.ver_proshivka); index++)
            {
                List<byte> currentGroupDescript = new List<byte>();
                // When the group lists fewer channels than the firmware count, a fresh
                // GroupChannelKadrType built from the group is used. Its kadr types then decide
                // the bytes for that channel.
                GroupChannelKadrType groupChannelKadrType = new GroupChannelKadrType(group);

                if (index < group.ChannelsKadrTypesList.Count)
                {
                    groupChannelKadrType = group.ChannelsKadrTypesList[index];
                }


                // currentGroupDescript is pointed at the list that must receive this channel's
                // five bytes. That lets the shared tail of the loop write into InformationIndices
                // for channel 0 and into TelemetryInfo for the others.
                if (index == 0)
                {
                    group_descriptor.InformationIndices = new List<byte>();
                    currentGroupDescript = group_descriptor.InformationIndices;
                }
                else if (index > 0)
                {
                    Tchanel_TI tchanel_TI = new Tchanel_TI();

                    tchanel_TI.TelemetryInfo = new List<byte>();
                    currentGroupDescript = tchanel_TI.TelemetryInfo;

                    tchanel_TI.Mask = new List<byte>();

                    // The 16-byte mask has 1 at position i when KadrTypeSet[i].Index equals this
                    // channel index, else 0, and positions past the end of KadrTypeSet are 0.
                    // Example: channel 2 with KadrTypeSet indices [1, 2, 2] gives 0,1,1 followed
                    // by thirteen zeros.
                    for (int i = 0; i < 16; i++)
                    {
                        if (group.KadrTypeSet.Count <= i)
                        {
                            tchanel_TI.Mask.Add(0);
                        }
                        else if (group.KadrTypeSet[i].Index == index)
                        {
                            tchanel_TI.Mask.Add(1);
                        }
                        else
                        {
                            tchanel_TI.Mask.Add(0);
                        }
                    }

                    group_descriptor.chanel_TI.Add(tchanel_TI);
                }


                // Five bytes are written in fixed order: periodic, background, adaptive, command
                // 100, command 101. A missing kadr type is written as 0, otherwise its
                // ShortDescription.
                currentGroupDescript.Add(groupChannelKadrType.PeriodicKadrType == null ? (byte)0 : groupChannelKadrType.PeriodicKadrType.ShortDescription);
                currentGroupDescript.Add(groupChannelKadrType.BackgroundKadrType == null ? (byte)0 : groupChannelKadrType.BackgroundKadrType.ShortDescription);
                currentGroupDescript.Add(groupChannelKadrType.AdaptiveKadrType == null ? (byte)0 : groupChannelKadrType.AdaptiveKadrType.ShortDescription);
                currentGroupDescript.Add(groupChannelKadrType.Command100KadrType == null ? (byte)0 : groupChannelKadrType.Command100KadrType.ShortDescription);
                currentGroupDescript.Add(groupChannelKadrType.Command101KadrType == null ? (byte)0 : groupChannelKadrType.Command101KadrType.ShortDescription);
            }
        }

        /// <summary>
        /// Модель в байтовый поток - группы сигналов - Алгоритм адаптивный передачи самой группы Дельта абсолютная
        /// </summary>
        public virtual void VModelToModelGroupAdaptiveAlgoritmDeltaAbsolut(Group group, GroupAlgoritmAdaptiveSettings adaptiveSettings, Tadaptive_algoritm adaptive_algoritm)
        {
            // IsFloat picks the destination. Float groups take DeltaAbsolut into delta_absolut_f,
            // others take DeltaAbsolutUint into delta_absolut_l. The field for the other form is
            // left untouched.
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
        /// Модель в байтовый поток - группы сигналов - Алгоритм адаптивный передачи самой группы Дельта относительная
        /// </summary>
        public virtual void VModelToModelGroupAdaptiveAlgoritmDeltaRelative(Group group, GroupAlgoritmAdaptiveSettings adaptiveSettings, Tadaptive_algoritm adaptive_algoritm)
        {
            // Both branches read DeltaRelative; only the destination field changes with IsFloat.
            if (group.IsFloat)
            {
                adaptive_algoritm.delta_relative_f = adaptiveSettings.DeltaRelative;
            }
            else
            {
                adaptive_algoritm.delta_relative_l = adaptiveSettings.DeltaRelative;
            }
        }
        /// <summary>
        /// Модель в байтовый поток - группы сигналов - Алгоритм адаптивный передачи самой группы Верхняя граница значения
        /// </summary>
        public virtual void VModelToModelGroupAdaptiveAlgoritmUpperBound(Group group, GroupAlgoritmAdaptiveSettings adaptiveSettings, Tadaptive_algoritm adaptive_algoritm)
        {
            // Same IsFloat split as the deltas: UpperBound goes to upper_bound_f, UpperBoundUint
            // goes to upper_bound_l.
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
        /// Модель в байтовый поток - группы сигналов - Алгоритм адаптивный передачи самой группы Нижняя граница значения
        /// </summary>
        public virtual void VModelToModelGroupAdaptiveAlgoritmLowerBound(Group group, GroupAlgoritmAdaptiveSettings adaptiveSettings, Tadaptive_algoritm adaptive_algoritm)
        {
            // Same IsFloat split: LowerBound goes to lower_bound_f, LowerBoundUint goes to
            // lower_bound_l.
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
        /// Модель в байтовый поток - группы сигналов - Алгоритм адаптивный передачи самой группы
        /// </summary>
        public virtual void VModelToModelGroupAdaptiveAlgoritm(Group group, Int32 index, Tadaptive_algoritm adaptive_algoritm)
        {
            // index is the 0-based adaptive slot. VModelToModelGroupAdaptiveAlgoritmsSettings
            // passes only indices below AdaptiveAlgoritmSettings.Count, so this lookup stays in
            // range there.
            GroupAlgoritmAdaptiveSettings adaptiveSettings = group.AdaptiveAlgoritmSettings[index];

            adaptive_algoritm.absolut_adaptiv_algoritm = Convert.ToByte(adaptiveSettings.EnableAbsolutAlgoritm);
            adaptive_algoritm.relative_adaptiv_algoritm = Convert.ToByte(adaptiveSettings.EnableRelativeAlgoritm);
            adaptive_algoritm.limit_adaptiv_algoritm = Convert.ToByte(adaptiveSettings.EnableLimitAlgoritm);

            VModelToModelGroupAdaptiveAlgoritmDeltaAbsolut(group, adaptiveSettings, adaptive_algoritm);
            VModelToModelGroupAdaptiveAlgoritmDeltaRelative(group, adaptiveSettings, adaptive_algoritm);
            VModelToModelGroupAdaptiveAlgoritmUpperBound(group, adaptiveSettings, adaptive_algoritm);
            VModelToModelGroupAdaptiveAlgoritmLowerBound(group, adaptiveSettings, adaptive_algoritm);

            adaptive_algoritm.mask = new List<byte>();

            // Mask byte i is 1 when AdaptiveAlgoritmSet[i].Index equals index + 1, so set indices
            // count from 1. With the two slots written by the caller, an Index of 0 matches
            // neither slot. Example: slot 1 with set indices [2, 0, 2] gives 1,0,1, then zeros up
            // to 16 bytes.
            for (int i = 0; i < 16; i++)
            {
                if (i < group.AdaptiveAlgoritmSet.Count)
                {
                    adaptive_algoritm.mask.Add(Convert.ToByte(group.AdaptiveAlgoritmSet[i].Index == index + 1));
                }
                else
                {
                    adaptive_algoritm.mask.Add(0);
                }
            }
        }

        /// <summary>
        /// Модель в байтовый поток - группы сигналов - Алгоритмы адаптивные настройки
        /// </summary>
        public virtual void VModelToModelGroupAdaptiveAlgoritmsSettings(Group group, TGroup_descriptor group_descriptor)
        {
            // Exactly two slots are always added. A slot with no matching settings stays as the
            // Tadaptive_algoritm constructor left it, so a group with fewer than two settings
            // still yields two entries.
            group_descriptor.adaptive_algoritm = new List<Tadaptive_algoritm>();

            for (int index2chanel = 0; index2chanel < 2; index2chanel++)
            {
                Tadaptive_algoritm adaptive_algoritm = new Tadaptive_algoritm();
                


                if (index2chanel < group.AdaptiveAlgoritmSettings.Count)
                {
                    VModelToModelGroupAdaptiveAlgoritm(group, index2chanel, adaptive_algoritm);
                }

                group_descriptor.adaptive_algoritm.Add(adaptive_algoritm);
            }

        }

        /// <summary>
        /// Модель в байтовый поток - группы сигналов - Алгоритм периодический настройка алгоритмов
        /// </summary>
        public virtual void VModelToModelGroupPeriodicAlgoritmSettings(Group group, TGroup_descriptor group_descriptor)
        {
            // Same two-slot shape as the adaptive settings. A slot with settings gets
            // time_transmit and a 16-byte mask, where byte i is 1 when
            // PeriodicAlgoritmSet[i].Index equals the slot number plus 1. A slot without settings
            // gets neither field here.
            group_descriptor.periodic_algoritm = new List<Tperiodic_algoritm>();

            for (int indexPeriodic = 0; indexPeriodic < 2; indexPeriodic++)
            {
                Tperiodic_algoritm tperiodic_algoritm = new Tperiodic_algoritm();
                


                if (indexPeriodic < group.PeriodicAlgoritmSettings.Count)
                {
                    GroupAlgoritmPeriodicSettings periodicSettings = group.PeriodicAlgoritmSettings[indexPeriodic];

                    tperiodic_algoritm.time_transmit = periodicSettings.TimeTransmit;
                    tperiodic_algoritm.mask = new List<byte>();

                    for (int i = 0; i < 16; i++)
                    {
                        if (i < group.PeriodicAlgoritmSet.Count)
                        {
                            tperiodic_algoritm.mask.Add(Convert.ToByte(group.PeriodicAlgoritmSet[i].Index == indexPeriodic + 1));
                        }
                        else
                        {
                            tperiodic_algoritm.mask.Add(0);
                        }
                    }

                }

                group_descriptor.periodic_algoritm.Add(tperiodic_algoritm);
            }

        }

        /// <summary>
        /// Модель в байтовый поток - группы сигналов - Алгоритм по фону настройка алгоритмов
        /// </summary>
        public virtual void VModelToModelGroupAlgoritmBackgroundSettings(Group group, TGroup_descriptor group_descriptor)
        {
            // Unlike the adaptive and periodic masks, each byte here is the Index value itself,
            // not a 0 or 1 match. The list is padded with 0 to 16 bytes, and set entries beyond
            // the sixteenth are not written.
            group_descriptor.mask_background = new List<byte>();

            for (int i = 0; i < 16; i++)
            {
                if (i < group.BackgroundAlgoritmSet.Count)
                {
                    group_descriptor.mask_background.Add(group.BackgroundAlgoritmSet[i].Index);
                }
                else
                {
                    group_descriptor.mask_background.Add(0);
                }
            }

        }


        /// <summary>
        /// Модель в байтовый поток - группы сигналов - Алгоритм по запросу 100 настройка алгоритмов
        /// </summary>
        public virtual void VModelToModelGroupAlgoritmCommand100Settings(Group group, TGroup_descriptor group_descriptor)
        {
           // Same copy-and-pad rule as the background mask: the first 16 Index values of
           // Command100AlgoritmSet, then zeros.
           group_descriptor.mask100 = new List<byte>();

            for (int i = 0; i < 16; i++)
            {
                if (i < group.Command100AlgoritmSet.Count)
                {
                    group_descriptor.mask100.Add(group.Command100AlgoritmSet[i].Index);
                }
                else
                {
                    group_descriptor.mask100.Add(0);
                }
            }


        }


        /// <summary>
        /// Модель в байтовый поток - группы сигналов - Алгоритм по запросу 101 настройка алгоритмов
        /// </summary>
        public virtual void VModelToModelGroupAlgoritmCommand101Settings(Group group, TGroup_descriptor group_descriptor)
        {
            // Same copy-and-pad rule for Command101AlgoritmSet, giving exactly 16 bytes.
            group_descriptor.mask101 = new List<byte>();

            for (int i = 0; i < 16; i++)
            {
                if (i < group.Command101AlgoritmSet.Count)
                {
                    group_descriptor.mask101.Add(group.Command101AlgoritmSet[i].Index);
                }
                else
                {
                    group_descriptor.mask101.Add(0);
                }
            }

        }

        /// <summary>
        /// Модель в байтовый поток - группы сигналов - Алгоритмы передачи
        /// </summary>
        public virtual void VModelToModelGroupAlgoritms(Group group, TGroup_descriptor group_descriptor)
        {
            //Адаптивные алгоритмы настройки
            VModelToModelGroupAdaptiveAlgoritmsSettings(group, group_descriptor);
            //Алгоритм периодический настройка алгоритмов
            VModelToModelGroupPeriodicAlgoritmSettings(group, group_descriptor);
            //Алгоритм по фону настройки
            VModelToModelGroupAlgoritmBackgroundSettings(group, group_descriptor);
            //Алгоритм по запросу 100 настройки
            VModelToModelGroupAlgoritmCommand100Settings(group, group_descriptor);
            //Алгоритм по запросу 101 настройки
            VModelToModelGroupAlgoritmCommand101Settings(group, group_descriptor);
        }

        /// <summary>
        /// Модель в байтовый поток - группа сигналов
        /// </summary>
        public virtual void VModelToModelGroup(Group group, TGroup_descriptor group_descriptor)
        {
            //Имя группы
            VModelToModelGroupName(group, group_descriptor);
            //Тип группы
            VModelToModelGroupType(group, group_descriptor);
            //Знак группы
            VModelToModelGroupSign(group, group_descriptor);
            //Коэффициент преобразования
            VModelToModelGroupCoefTransformation(group, group_descriptor);
            //Конвертировать в тип Float
            VModelToModelGroupConvertToFloat(group, group_descriptor);
            //Не применять алгоритм сжатия данных
            VModelToModelGroupNotMergeAlgoritm(group, group_descriptor);
            //Сжиматься как Double-POS/TS
            VModelToModelGroupDoublePosTs(group, group_descriptor);
            //Типы кадров группы по каналам ТИ
            VModelToModelGroupKadrTypes(group, group_descriptor);
            //Алгоритмы передачи
            VModelToModelGroupAlgoritms(group, group_descriptor);
        }

        /// <summary>
        /// Модель в байтовый поток - группы сигналов
        /// </summary>
        public virtual void VModelToModelGroups()
        {
            // The descriptor list is replaced, so each call produces a complete new set instead of
            // adding to the old one.
            _model.Group_descriptor = new List<TGroup_descriptor>();

            // Take(Count - 1) leaves out the last entry of Groups, so three groups give two
            // descriptors. If Groups is empty the count is -1, and Take then returns nothing.
            // Descriptors keep the order of Groups.
            foreach (Group group in _viewModel.GroupsSettings.Groups.Take(_viewModel.GroupsSettings.Groups.Count - 1).ToList<Group>())
            {
                TGroup_descriptor group_descriptor = new TGroup_descriptor();

                VModelToModelGroup(group, group_descriptor);

                _model.Group_descriptor.Add(group_descriptor);
            }
        }

        /// <summary>
        /// Модель в байтовый поток - АВР - Переменный ТС
        /// </summary>
        public virtual void VModelToModelAvrTs(AvrTcConfig TC_avr, TsAvr tsAvr)
        {
            // The device index is written as a byte. It is 0 for a missing device or a negative
            // DeviceIndex.
            TC_avr.lokal_adr_device = (tsAvr.DeviceRef == null) ? (byte)0 : ((tsAvr.DeviceRef.DeviceIndex < 0) ? (byte)0 : (byte)tsAvr.DeviceRef.DeviceIndex);
            // The TS number is the position of tsAvr.Ts among the parent device's Ts-type
            // parameters only, not among all its parameters. Example: parameters [Ti, Ts, Ti, Ts]
            // with the second Ts selected give 1. A null Ts, or one not found there, gives 0, the
            // same value as the first Ts.
            TC_avr.lokal_TC_of_device = (tsAvr.Ts == null) ? (byte)0 : ((tsAvr.Ts.ParentDevice.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Ts).ToList().IndexOf(tsAvr.Ts) < 0) ? (byte)0 : (byte)tsAvr.Ts.ParentDevice.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Ts).ToList().IndexOf(tsAvr.Ts));

            TC_avr.Xor = Convert.ToByte(tsAvr.LogicXor);
            TC_avr.And = Convert.ToByte(tsAvr.LogicAnd);
            TC_avr.Or = Convert.ToByte(tsAvr.LogicOr);
            TC_avr.UseFlag = Convert.ToByte(tsAvr.LogicUse);
        }

        /// <summary>
        /// Модель в байтовый поток - АВР - Переменная ТУ
        /// </summary>
        public virtual void VModelToModelAvrTu(AvrTuConfig TU_avr, TuAvr tuAvr)
        {
            // Zero is written when either the device or the TU is unset, or the TU is no longer
            // among its parent's parameters. Otherwise only the first RTU address is used, and it
            // is written as a ushort.
            TU_avr.TU_out_adr = (ushort)((tuAvr.DeviceRef == null || tuAvr.Tu == null) ? 0 : ((tuAvr.Tu.ParentDevice.Parameters.IndexOf(tuAvr.Tu) < 0) ? 0 : tuAvr.Tu.AddressesRtu[0]));
            // command is the position of Type in TypeList, or 0 when Type is not in the list. The
            // DSC coding below depends on it.
            TU_avr.command = (byte)((tuAvr.TypeList.IndexOf(tuAvr.Type) < 0) ? 0 : tuAvr.TypeList.IndexOf(tuAvr.Type));

            // With command 0, DSC is the position of State in StateList, or 0 when State is
            // absent. With any other command, DSC is 1 for the first state or an absent one and 2
            // for any later state. Example: command 1 with State at position 3 gives DSC 2.
            Int32 index = tuAvr.StateList.IndexOf(tuAvr.State);
            if (TU_avr.command == 0)
            {
                TU_avr.DSC = (byte)((index < 0) ? 0 : index);
            }
            else
            {
                TU_avr.DSC = (byte)((index < 0) ? 1 : (index == 0) ? 1 : 2);
            }

            // Qualifier is the position of Time in TimeList, or 0 when Time is absent; timeout is
            // copied unchanged.
            TU_avr.Qualifier = (byte)((tuAvr.TimeList.IndexOf(tuAvr.Time) < 0) ? 0 : tuAvr.TimeList.IndexOf(tuAvr.Time));
            TU_avr.timeout = tuAvr.Timeout;
        }

        /// <summary>
        /// Модель в байтовый поток - АВР
        /// </summary>
        public virtual void VModelToModelAvr()
        {
            // Without AVR settings nothing is written, and AVR_adj keeps whatever it held before.
            if (_viewModel.AvrSettings != null)
            {
                // A new TAVR with fresh configs replaces the previous one on every run, so no
                // field carries over from an earlier conversion.
                _model.AVR_adj = new TAVR();
                _model.AVR_adj.TcSvnState = new AvrTcConfig();
                _model.AVR_adj.TcShvnChannelA = new AvrTcConfig();
                _model.AVR_adj.TcShvnChannelB = new AvrTcConfig();
                _model.AVR_adj.TC_avr_not_ready = new AvrTcConfig();
                _model.AVR_adj.TcOvercurrent = new AvrTcConfig();
                _model.AVR_adj.TuSvnDisable = new AvrTuConfig();
                _model.AVR_adj.TuShvnAEnable = new AvrTuConfig();
                _model.AVR_adj.TuShvnBEnable = new AvrTuConfig();
                _model.AVR_adj.TuOvercurrentEnable = new AvrTuConfig();
                _model.AVR_adj.TuOvercurrentDisable = new AvrTuConfig();
                
                // Slots are matched by position. ListTsAvr and ListTuAvr must each hold at least
                // five entries, in the order of the fields written here, or the indexing fails.
                VModelToModelAvrTs(_model.AVR_adj.TcSvnState, _viewModel.AvrSettings.ListTsAvr[0]);
                VModelToModelAvrTs(_model.AVR_adj.TcShvnChannelA, _viewModel.AvrSettings.ListTsAvr[1]);
                VModelToModelAvrTs(_model.AVR_adj.TcShvnChannelB, _viewModel.AvrSettings.ListTsAvr[2]);
                VModelToModelAvrTs(_model.AVR_adj.TC_avr_not_ready, _viewModel.AvrSettings.ListTsAvr[3]);
                VModelToModelAvrTs(_model.AVR_adj.TcOvercurrent, _viewModel.AvrSettings.ListTsAvr[4]);

                VModelToModelAvrTu(_model.AVR_adj.TuSvnDisable, _viewModel.AvrSettings.ListTuAvr[0]);
                VModelToModelAvrTu(_model.AVR_adj.TuShvnAEnable, _viewModel.AvrSettings.ListTuAvr[1]);
                VModelToModelAvrTu(_model.AVR_adj.TuShvnBEnable, _viewModel.AvrSettings.ListTuAvr[2]);
                VModelToModelAvrTu(_model.AVR_adj.TuOvercurrentEnable, _viewModel.AvrSettings.ListTuAvr[3]);
                VModelToModelAvrTu(_model.AVR_adj.TuOvercurrentDisable, _viewModel.AvrSettings.ListTuAvr[4]);

                _model.AVR_adj.Mask = new List<byte>();

                // The mask always has channel_number bytes. Configured channels give their
                // EnableAvr as a byte, and slots without a channel give 0. Channels beyond
                // channel_number are not written.
                for (int i = 0; i < Encs3mEXConstants.channel_number; i++)
                {
                    if (i < _viewModel.ChannelsSetting.Channels.Count)
                    {
                        _model.AVR_adj.Mask.Add(Convert.ToByte(_viewModel.ChannelsSetting.Channels[i].EnableAvr));
                    }
                    else
                    {
                        _model.AVR_adj.Mask.Add(0);
                    }
                }
            }
        }

        /// <summary>
        /// Модель в байтовый поток - таблица коэффициентов - инициализация
        /// </summary>
        public virtual void VModelToModelCoeffInit()
        {
            // Koeff starts empty. indexKoeff_TI_parameters gets one 0xFF byte for each of the
            // max_TI_parameters TI slots. Both lists are replaced on every call.
            _model.Koeff = new List<float>();

            _model.indexKoeff_TI_parameters = new List<byte>();

            for (Int32 i = 0; i < Encs3mEXConstants.max_TI_parameters; i++)
            {
                _model.indexKoeff_TI_parameters.Add(0xFF);
            }
            
        }

        /// <summary>
        /// Модель в байтовый поток - таблица коэффициентов - получение параметров устройств
        /// </summary>
        public virtual List<Device> VModelToModelCoeffGetListDevices()
        {
            // ToList returns a new list, so a caller can reorder or filter it without changing
            // ListDevices itself.
            return _viewModel.Devices.ListDevices.ToList<Device>();
        }

        #endregion Модель в байтовый поток

    }
}
