/*
 * Converts between the device configuration model and its editing view model in both directions.
 * Parse(viewModel, model) stores both objects in the shared _model and _viewModel fields and runs
 * ModelToVModel, whose steps fill device info, groups, common settings, network, ports, IEC 104
 * and further sections. Parse(viewModel, initializer) starts from a fresh model built by the
 * initializer, stamps it and runs VModelToModel. Every step is a virtual method that works on the
 * shared fields, so both fields must be set before any step runs. The reCreate flag decides
 * whether section containers are replaced with new objects or cleared and refilled, and whether
 * the node tree is rebuilt.
 */
using Connection;
using PeldeZa.Devices.Encm.Encm3V5.Model;
using PeldeZa.Devices.Encm.Encm3V5.ViewModel;
using PeldeZa.Properties;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using static PeldeZa.Devices.Encm.Encm3V5.Model.Encm3V5Constants;

namespace PeldeZa.Devices.Encm.Encm3V5
{
    public partial class Encm3V5v01Parser : Encm3V5Parser
    {
        /// <summary>
        ///	Формирует viewmodel из model
        /// </summary>
        public override Encm3V5ViewModel Parse(Encm3V5ViewModel viewModel, Encm3V5Model model)
        {
            // Both fields are read by every step below, so they are set before ModelToVModel runs.
            // Hardware comes from the model's device information through null-conditional access,
            // so it is null when that information is missing.
            _model = model;
            _viewModel = viewModel;
            _viewModel.Hardware = (Encm3V5Hardware)_model?.deviceInformation?.hardware;
            _viewModel.Modification = _model.Modification;

            ModelToVModel(viewModel);
            // With reCreate set, the section steps have built new container objects, so the node
            // tree is rebuilt with CreateNodes. Otherwise the existing containers were cleared and
            // refilled in place, and only the channel settings are re-initialised.
            if (reCreate)
            {
                CreateNodes();
            }
            else
            {
                viewModel.ChannelsSettingView.InitChannels();
            }
            return _viewModel;
        }

        /// <summary>
        /// Формирует model из viewModel
        /// </summary>
        public override Encm3V5Model Parse(Encm3V5ViewModel viewModel, Encm3V5Initializer initializer)
        {
            _viewModel = viewModel;
            // The model is built fresh by the initializer, so any field that VModelToModel does
            // not write keeps the initializer's value. The save date is the local clock formatted
            // as day.month.four-digit year.
            _model = initializer.Init();
            _model.ConfiguratorVersion = AppServices.AppVersion;
            _model.Date = String.Format("{0:dd.MM.yyyy}", DateTime.Now);
            _model.deviceInformation = _viewModel.devInfo;
            _model.Modification = _viewModel.Modification;
            VModelToModel(viewModel);
            return _model;
        }

        /// <summary>
        ///	Формирует viewmodel из model
        /// </summary>
        public virtual void ModelToVModel(Encm3V5ViewModel viewModel)
        {
            // Order matters here: ModelToVModelInfo sets deviceInformation, and the group step
            // reads its firmware version to count the channel frame-type rows, so Info must run
            // before Groups.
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
            // ModelToVModelAvr takes the viewModel argument while the other steps use the
            // _viewModel field; on the Parse path both are the same object.
            ModelToVModelAvr(viewModel);
            ModelToVModelGprs();
        }

        /// <summary>
        ///	Формирует model из viewModel
        /// </summary>
        public virtual void VModelToModel(Encm3V5ViewModel viewModel)
        {
            // Each step reads _viewModel and writes one section of _model, which Parse has just
            // created from the initializer.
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
            VModelToModelCoeff();
            VModelToModelGprs();
        }

        #region ModelToVModel

        /// <summary>
        /// Builds the view model's device information. When the model carries none, a new object is
        /// made from the stored firmware version, with new hardware, the model's serial number and
        /// its device id. A zero device id is replaced by a fixed non-zero default. Otherwise the
        /// model's own object is assigned.
        /// </summary>
        public virtual void ModelToVModelDeviceInfo()
        {
            if (_model.deviceInformation == null)
            {
                _viewModel.deviceInformation = new Encm3V5Information(_model.deviceInfo.version);
                _viewModel.deviceInformation.hardware = new Encm3V5Hardware();
                _viewModel.deviceInformation.serialNumber = _model.SerialNumber;
                _viewModel.deviceInformation.deviceId = _model.deviceInfo.DeviceID;
                if(_viewModel.deviceInformation.deviceId == 0)
                {
                    _viewModel.deviceInformation.deviceId = 0xF427EC35;
                }
            }
            else
            {
                _viewModel.deviceInformation = _model.deviceInformation;
            }
        }

        //-----------------------------------------------------------------------
        // информация об устройстве настройки
        //-----------------------------------------------------------------------
        public virtual void ModelToVModelInfo()
        {
            // DeviceName is first the driver's type name for the firmware version. After the
            // device information is set, " (hw 5)" is appended. For example, firmware 1 gives
            // DeviceVersion "(v1)" and a DeviceName of the driver name followed by " (hw 5)".
            _viewModel.deviceInfo = _model.deviceInfo;
            _viewModel.DeviceName = Encm3V5Driver.GetDriver((Encm3V5Version)_model.deviceInfo.version.ver_proshivka).DeviceTypeName;
            _viewModel.DeviceVersion = string.Format("(v{0})", _model.deviceInfo.version.ver_proshivka);
            ModelToVModelDeviceInfo();
            _viewModel.DeviceName = string.Format("{0} (hw {1})", _viewModel.DeviceName, 5);
            _viewModel.UpdateDeviceVersion();
        }
        
        //------------------------------------------------------------------------
        // общие настройки устройства
        //------------------------------------------------------------------------
        // информационное поле
        public virtual void ModelToVModelCommonInfo()
        {
            _viewModel.Common.Info = _model.info_string;
        }

        // пароль
        public virtual void ModelToVModelCommonPassword()
        {
            _viewModel.Common.Password = _model.password;
        }

        // источник времени
        public virtual void ModelToVModelCommonTimeSource()
        {
            // The raw select_GPS_104 value is cast directly. C# enum casts do not check range, so
            // an unknown value passes through as an undefined TimeSourceEnum.
            _viewModel.Common.TimeSource = (TimeSourceEnum)_model.EnableDisable.select_GPS_104;
        }

        // общее время
        public virtual void ModelToVModelCommonCommonAskTime()
        {
            _viewModel.Common.CommonAskTime = _model.common_ask_time;
        }

        // общее
        public virtual void ModelToVModelCommon()
        {
            // With reCreate set, a new Common replaces the old one; otherwise the existing object
            // is updated in place.
            if (reCreate)
            {
                _viewModel.Common = new ViewModel.Common(_viewModel);
            }
            ModelToVModelCommonInfo();
            ModelToVModelCommonPassword();
            ModelToVModelCommonTimeSource();
            ModelToVModelCommonCommonAskTime();
        }
        #endregion

        #region Groups ModelToVModel

        // Группы Наименование группы
        public virtual void ModelToVModelGroupName(Group group, TGroup_descriptor group_descriptor)
        {
            group.Name = group_descriptor.string_group_descriptor;
        }

        // Группы Тип группы
        public virtual void ModelToVModelGroupType(Group group, TGroup_descriptor group_descriptor)
        {
            group.GroupType = Encm3V5Features.GetGroupType(_viewModel, group_descriptor);
        }

        // Группы Тип ТИ
        public virtual void ModelToVModelGroupTitType(Group group, TGroup_descriptor group_descriptor)
        {
            // The TI type applies only to ModTit groups, so this relies on ModelToVModelGroupType
            // having run first. For other group types, TitType keeps whatever the new Group set.
            if (group.GroupType.EnumIndex == (int)GroupTypeEnum.ModTit)
            {
                group.TitType = Encm3V5Features.GetGroupTitType(_viewModel, group_descriptor);
            }
        }

        // Группы Знак передачи
        public virtual void ModelToVModelGroupSign(Group group, TGroup_descriptor group_descriptor)
        {
            group.Sign = Convert.ToBoolean(group_descriptor.sign);
        }

        // Группы КТ
        public virtual void ModelToVModelGroupCoefTransformation(Group group, TGroup_descriptor group_descriptor)
        {
            group.CoefTransformation = group_descriptor.K;
        }

        // Группа Передавать с плавающей запятой
        public virtual void ModelToVModelGroupConvertToFloat(Group group, TGroup_descriptor group_descriptor)
        {
            group.ConvertToFloat = Convert.ToBoolean(group_descriptor.use_float_to_transmit);
        }

        // Группа Не использовать алгоритм слияния
        public virtual void ModelToVModelGroupNotMergeAlgoritm(Group group, TGroup_descriptor group_descriptor)
        {
            group.NotMergeAlgoritm = Convert.ToBoolean(group_descriptor.not_copmress_algoritm);
        }

        // Группа Тип кадров
        private byte ChangeType(byte type)
        {
            // Remaps three raw Command100 frame-type codes before lookup: 34 becomes 0x09, 35
            // becomes 0x0B and 36 becomes 0x0D. Any other value is returned unchanged, for example
            // 0x09 stays 0x09.
            switch (type)
            {
                case 34:
                    {
                        return 0x09;
                    }
                case 35:
                    {
                        return 0x0B;
                    }
                case 36:
                    {
                        return 0x0D;
                    }
                default:
                    {
                        return type;
                    }
            }
        }

        /// <summary>
        /// Fills one frame-type row per channel, taking the row count from group_channel_TI_count
        /// for the firmware version in deviceInformation. Row 0 reads the group's own TI array, and
        /// each row i above 0 reads chanel_TI[i - 1]. With a count of 3, the rows use TI,
        /// chanel_TI[0] and chanel_TI[1]. Each TI array is indexed by AlgotitmSenderIndex, and only
        /// the Command100 entry goes through ChangeType. ChannelsKadrTypesList must already hold at
        /// least that many rows.
        /// </summary>
        public virtual void ModelToVModelGroupKadrTypes(Group group, TGroup_descriptor group_descriptor)
        {
            var TI = group_descriptor.TI;
            for (int i = 0; i < group_channel_TI_count((Encm3V5Version)_viewModel.deviceInformation.firmwareVersion.ver_proshivka); i++)
            {
                GroupChannelKadrType kadrType = group.ChannelsKadrTypesList[i];
                if (i > 0)
                {
                    TI = group_descriptor.chanel_TI[i - 1].TI;
                }
                kadrType.PeriodicKadrType = Encm3V5Features.GetKadrType(TI[(int)AlgotitmSenderIndex.PeriodicAlgorithm]);
                kadrType.BackgroundKadrType = Encm3V5Features.GetKadrType(TI[(int)AlgotitmSenderIndex.BackGroundAlgorithm]);
                kadrType.AdaptiveKadrType = Encm3V5Features.GetKadrType(TI[(int)AlgotitmSenderIndex.AdittitionalAlgorithm]);
                kadrType.Command100KadrType = Encm3V5Features.GetKadrType(
                    ChangeType(TI[(int)AlgotitmSenderIndex.Command100])
                );
                kadrType.Command101KadrType = Encm3V5Features.GetKadrType(TI[(int)AlgotitmSenderIndex.Command101]);
            }
        }

        // Группа Адаптивный алгоритм
        public virtual void ModelToVModelGroupAlgoritmAdaptiveDeltaAbsolut(Group group, GroupAlgoritmAdaptiveSettings adaptiveAlgoritm, Tadaptive_algoritm adaptive_algoritm)
        {
            // Float groups take the _f field and integer groups take the _l field.
            // Convert.ToUInt32 throws OverflowException when the integer value is negative or
            // outside the UInt32 range.
            if (group.IsFloat)
            {
                adaptiveAlgoritm.DeltaAbsolut = adaptive_algoritm.delta_absolut_f;
            }
            else
            {
                adaptiveAlgoritm.DeltaAbsolut = Convert.ToUInt32(adaptive_algoritm.delta_absolut_l);
            }
        }

        /// <summary>
        /// The float delta is reduced modulo 65535 and then rounded by Convert.ToUInt16, so 70000
        /// gives 4465. The integer delta keeps only its low 16 bits, so 0x12345 gives 0x2345. A
        /// negative float delta makes Convert.ToUInt16 throw OverflowException.
        /// </summary>
        public virtual void ModelToVModelGroupAlgoritmAdaptiveDeltaRelative(Group group, GroupAlgoritmAdaptiveSettings adaptiveAlgoritm, Tadaptive_algoritm adaptive_algoritm)
        {
            if (group.IsFloat)
            {
                adaptiveAlgoritm.DeltaRelative = Convert.ToUInt16(adaptive_algoritm.delta_relative_f % 65535);
            }
            else
            {
                adaptiveAlgoritm.DeltaRelative = Convert.ToUInt16(adaptive_algoritm.delta_relative_l & 0xFFFF);
            }
        }

        /// <summary>
        /// Uses the same float/integer split as the absolute delta, and an integer bound outside
        /// the UInt32 range also throws OverflowException.
        /// </summary>
        public virtual void ModelToVModelGroupAlgoritmAdaptiveUpperBound(Group group, GroupAlgoritmAdaptiveSettings adaptiveAlgoritm, Tadaptive_algoritm adaptive_algoritm)
        {
            if (group.IsFloat)
            {
                adaptiveAlgoritm.UpperBound = adaptive_algoritm.upper_bound_f;
            }
            else
            {
                adaptiveAlgoritm.UpperBound = Convert.ToUInt32(adaptive_algoritm.upper_bound_l);
            }
        }

        public virtual void ModelToVModelGroupAlgoritmAdaptiveLowerBound(Group group, GroupAlgoritmAdaptiveSettings adaptiveAlgoritm, Tadaptive_algoritm adaptive_algoritm)
        {
            if (group.IsFloat)
            {
                adaptiveAlgoritm.LowerBound = adaptive_algoritm.lower_bound_f;
            }
            else
            {
                adaptiveAlgoritm.LowerBound = Convert.ToUInt32(adaptive_algoritm.lower_bound_l);
            }
        }

        /// <summary>
        /// Copies the adaptive set at index into the view model and names it from Localization.Set
        /// plus a one-based number, so index 0 becomes set 1. The three enable flags come straight
        /// from the descriptor. The four numeric values go through the helpers above, which choose
        /// float or integer fields by group.IsFloat.
        /// </summary>
        public virtual void ModelToVModelGroupAlgoritmAdaptive(Group group, int index, TGroup_descriptor group_descriptor)
        {
            GroupAlgoritmAdaptiveSettings adaptiveAlgoritm = group.AdaptiveAlgoritmSettings[index];
            Tadaptive_algoritm adaptive_algoritm = group_descriptor.adaptive_algoritm[index];
            adaptiveAlgoritm.Name = string.Format("{0} {1}", Localization.Set, index + 1);
            adaptiveAlgoritm.EnableAbsolutAlgoritm = Convert.ToBoolean(group_descriptor.adaptive_algoritm[index].absolut_adaptiv_algoritm);
            adaptiveAlgoritm.EnableRelativeAlgoritm = Convert.ToBoolean(group_descriptor.adaptive_algoritm[index].relative_adaptiv_algoritm);
            adaptiveAlgoritm.EnableLimitAlgoritm = Convert.ToBoolean(group_descriptor.adaptive_algoritm[index].limit_adaptiv_algoritm);
            ModelToVModelGroupAlgoritmAdaptiveDeltaAbsolut(group, adaptiveAlgoritm, adaptive_algoritm);
            ModelToVModelGroupAlgoritmAdaptiveDeltaRelative(group, adaptiveAlgoritm, adaptive_algoritm);
            ModelToVModelGroupAlgoritmAdaptiveUpperBound(group, adaptiveAlgoritm, adaptive_algoritm);
            ModelToVModelGroupAlgoritmAdaptiveLowerBound(group, adaptiveAlgoritm, adaptive_algoritm);
        }

        /// <summary>
        /// The loop bound is the descriptor's set count, so group.AdaptiveAlgoritmSettings must
        /// hold at least that many entries or the indexing throws.
        /// </summary>
        public virtual void ModelToVModelGroupAlgoritmAdaptiveSettings(Group group, TGroup_descriptor group_descriptor)
        {
            for (int i = 0; i < group_descriptor.adaptive_algoritm.Count; i++)
            {
                ModelToVModelGroupAlgoritmAdaptive(group, i, group_descriptor);
            }
        }

        // Группа Периодический алгоритм
        public virtual void ModelToVModelGroupAlgoritmPeriodicSettings(Group group, TGroup_descriptor group_descriptor)
        {
            // As with the adaptive sets, group.PeriodicAlgoritmSettings must hold at least as many
            // entries as the descriptor's periodic_algoritm list.
            for (int i = 0; i < group_descriptor.periodic_algoritm.Count; i++)
            {
                GroupAlgoritmPeriodicSettings periodicAlgoritm = group.PeriodicAlgoritmSettings[i];
                periodicAlgoritm.Name = string.Format("{0} {1}", Localization.Set, i + 1);
                periodicAlgoritm.TimeTransmit = group_descriptor.periodic_algoritm[i].time_transmit;
            }
        }
        // Группы Алгоритмы
        public virtual void ModelToVModelGroupAlgoritms(Group group, TGroup_descriptor group_descriptor)
        {
            ModelToVModelGroupAlgoritmAdaptiveSettings(group, group_descriptor);
            ModelToVModelGroupAlgoritmPeriodicSettings(group, group_descriptor);
        }

        // Группа
        public virtual void ModelToVModelGroup(Group group, TGroup_descriptor group_descriptor)
        {
            // Name and type go first because ModelToVModelGroupTitType checks GroupType; the
            // remaining steps each copy one descriptor field.
            ModelToVModelGroupName(group, group_descriptor);
            ModelToVModelGroupType(group, group_descriptor);
            ModelToVModelGroupTitType(group, group_descriptor);
            ModelToVModelGroupSign(group, group_descriptor);
            ModelToVModelGroupCoefTransformation(group, group_descriptor);
            ModelToVModelGroupConvertToFloat(group, group_descriptor);
            ModelToVModelGroupNotMergeAlgoritm(group, group_descriptor);
            ModelToVModelGroupKadrTypes(group, group_descriptor);
            ModelToVModelGroupAlgoritms(group, group_descriptor);
        }

        // Группы группы
        public virtual void ModelToVModelGroups()
        {
            if (reCreate)
            {
                _viewModel.GroupsSettings = new GroupsSettings(_viewModel);
            }
            // The list is cleared even when it was just created, and then one Group is built per
            // descriptor in model order.
            _viewModel.GroupsSettings.Groups.Clear();
            for (int i = 0; i < _model.Group_descriptor.Count; i++)
            {
                TGroup_descriptor group_descriptor = _model.Group_descriptor[i];
                Group group = new Group(_viewModel, false);
                ModelToVModelGroup(group, group_descriptor);
                _viewModel.GroupsSettings.Groups.Add(group);
            }
            // Appends the synthetic TS polling group after the regular groups, so it always ends
            // the list.
            ModelToVModelGroupTsOprosa();
            // The set selectors are reset to the first set. The algorithm list is rebuilt with
            // five entries in a fixed order, and its first entry, the sporadic/adaptive one,
            // becomes current.
            _viewModel.GroupsSettings.CurrentAdaptiveAlgoritmSet = 0;
            _viewModel.GroupsSettings.CurrentPeriodicAlgoritmSet = 0;
            _viewModel.GroupsSettings.Algoritms = new ObservableCollection<EncsGroupsAlgoritm>
            {
                new EncsGroupsAlgoritm(Localization.SporadicAlgorithm, GroupsTypeAlgoritmsEnum.Adaptive),
                new EncsGroupsAlgoritm(Localization.PeriodicAlgorithm, GroupsTypeAlgoritmsEnum.Periodic),
                new EncsGroupsAlgoritm(Localization.BackgroundScan, GroupsTypeAlgoritmsEnum.Background),
                new EncsGroupsAlgoritm(Localization.Command100, GroupsTypeAlgoritmsEnum.Command100),
                new EncsGroupsAlgoritm(Localization.Command101, GroupsTypeAlgoritmsEnum.Command101)
            };
            _viewModel.GroupsSettings.CurrentAlgoritm = _viewModel.GroupsSettings.Algoritms.First();
            _viewModel.GroupsSettings.CurrentKadrTypeSet = 0;
        }
        // Группа ТС опроса
        public virtual void ModelToVModelGroupTsOprosa()
        {
            // Builds a group that has no descriptor of its own. It is flagged IsTsOprosa, named
            // from Localization.TsState, and takes exactly two periodic sets from
            // TC_opr_descriptor, which must therefore hold at least two. Only the name of adaptive
            // set 1 is filled; its values stay as the new Group set them.
            TTC_opr_descriptor TC_opr_descriptor = _model.TC_opr_descriptor;

            Group group = new Group(_viewModel, false);
            group.IsTsOprosa = true;
            group.Name = Localization.TsState;
            for (int i = 0; i < 2; i++)
            {
                GroupAlgoritmPeriodicSettings periodicAlgoritm = group.PeriodicAlgoritmSettings[i];
                periodicAlgoritm.Name = string.Format("{0} {1}", Localization.Set, i + 1);
                periodicAlgoritm.TimeTransmit = TC_opr_descriptor.periodic_algoritm[i].time_transmit;
            }
            GroupAlgoritmAdaptiveSettings adaptiveAlgoritm = group.AdaptiveAlgoritmSettings[0];
            adaptiveAlgoritm.Name = string.Format("{0} {1}", Localization.Set, 1);

            _viewModel.GroupsSettings.Groups.Add(group);
        }
        #endregion

        #region AsyncPorts ModelToVModel
        /// <summary>
        /// Fills one network interface: index 0 is named "LAN" and every other index "4G/3G/GSM".
        /// Addresses are copied through IPstring into new IpAddress2 objects. Mask, gateway and
        /// NetBIOS name are read only when ethernet_define has an entry at i. The NBNS,
        /// default-name and DHCP flags are read only for index 0, from the EnableDisable fields
        /// ending in 1.
        /// </summary>
        public virtual void ModelToVModelNetWorkLan(int i, NetWorkLan Lan)
        {
            Lan.Name = string.Format((i == 0) ? "LAN" : "4G/3G/GSM");
            Lan.MyIP = new IpAddress2();
            Lan.MyIP.IPstring = _model.MyIP[i].IPstring;
            if (i < _model.ethernet_define.Count)
            {
                Lan.Subnet = new IpAddress2();
                Lan.Subnet.IPstring = _model.ethernet_define[i].SubnetMask.IPstring;
                Lan.Gateway = new IpAddress2();
                Lan.Gateway.IPstring = _model.ethernet_define[i].GatewayIP.IPstring;
                Lan.NetBiosName = _model.ethernet_define[i].nb_name_lan;
                if (i == 0)
                {
                    Lan.EnableNetBiosName = Convert.ToBoolean(_model.EnableDisable.IP_ENABLE_NBNS1);
                    Lan.DefaultNetBiosName = Convert.ToBoolean(_model.EnableDisable.IP_DEFAULT_NAME1);
                    Lan.EnableDHCP = Convert.ToBoolean(_model.EnableDisable.IP_ENABLE_DHCP1);
                }
            }
        }

        /// <summary>
        /// An interface is built for every MyIP entry but added only when ethernet_define has the
        /// same index, so the list length is the smaller of the two counts. For example, two
        /// addresses with one definition give a single LAN entry.
        /// </summary>
        public virtual void ModelToVModelMyIP()
        {
            if (reCreate)
            {
                _viewModel.NetWorkLans = new NetWorkLans(_viewModel);
            }
            _viewModel.NetWorkLans.ListNetWorkLans.Clear();
            for (int i = 0; i < _model.MyIP.Count; i++)
            {
                NetWorkLan Lan = new NetWorkLan(_viewModel);
                ModelToVModelNetWorkLan(i, Lan);
                if (i < _model.ethernet_define.Count)
                {
                    _viewModel.NetWorkLans.ListNetWorkLans.Add(Lan);
                }
            }
        }

        /// <summary>
        /// Rebuilds the routing list from Routing_Table, copying each address through IPstring into
        /// new objects. interface_ is used as an index into the item's InterfaceList, so it must
        /// lie within that list's range.
        /// </summary>
        public virtual void ModelToVModelRouting()
        {
            if (reCreate)
            {
                _viewModel.RoutingSettings = new RoutingSettings();
            }
            _viewModel.RoutingSettings.ListRoutingItems.Clear();
            for (int i = 0; i < _model.Routing_Table.Count; i++)
            {
                RoutingItem routingItem = new RoutingItem(_viewModel.RoutingSettings);
                routingItem.DstNet = new IpAddress2();
                routingItem.DstNet.IPstring = _model.Routing_Table[i].Dst_net.IPstring;
                routingItem.NetMask = new IpAddress2();
                routingItem.NetMask.IPstring = _model.Routing_Table[i].net_mask.IPstring;
                routingItem.Gateway = new IpAddress2();
                routingItem.Gateway.IPstring = _model.Routing_Table[i].GatewayIP.IPstring;
                routingItem.Use = Convert.ToBoolean(_model.Routing_Table[i].use);
                routingItem.Interface = routingItem.InterfaceList[_model.Routing_Table[i].interface_];
                _viewModel.RoutingSettings.ListRoutingItems.Add(routingItem);
            }
        }

        public virtual void ModelToVModelNetWork()
        {
            ModelToVModelMyIP();
            ModelToVModelRouting();
        }
        #endregion

        #region Uarts ModelToVModel
        // Порт ОД Скорость обмена
        public virtual void ModelToVModelUartBaudrate(AsyncPort AsyncPort, TXR16L788_config uart_rom)
        {
            AsyncPort.Baudrate = uart_rom.baudrate;
        }
        // Порт ОД Контроль четности
        public virtual void ModelToVModelUartParity(AsyncPort AsyncPort, TXR16L788_config uart_rom)
        {
            // Maps two option bits to DeviceParityEnum values: parity disabled gives 0, enabled
            // with even_parity gives 1, and enabled without it gives 2.
            AsyncPort.Parity = (DeviceParityEnum)((Convert.ToBoolean(uart_rom.option.parity_enable)) ?
                ((Convert.ToBoolean(uart_rom.option.even_parity)) ? 1 : 2) : 0);
        }
        // Порт ОД Отправка на ведомом
        public virtual void ModelToVModelUartEnableSendOnSlave(AsyncPort AsyncPort, TXR16L788_config uart_rom)
        {
            AsyncPort.EnableSendOnSlave = Convert.ToBoolean(uart_rom.option.enable_send_on_slave);
        }
        // Порт ОД RS485 delay
        public virtual void ModelToVModelUartRs485Delay(AsyncPort AsyncPort, TXR16L788_config uart_rom)
        {
            AsyncPort.Rs485Delay = uart_rom.RS485_delay;
        }
        // Порт ОД RxTRG
        public virtual void ModelToVModelUartRxTrg(AsyncPort AsyncPort, TXR16L788_config uart_rom)
        {
            AsyncPort.RxTrg = uart_rom.RxTRG;
        }
        // Порт
        public virtual void ModelToVModelUart(AsyncPort AsyncPort, TXR16L788_config uart_rom)
        {
            ModelToVModelUartBaudrate(AsyncPort, uart_rom);
            ModelToVModelUartParity(AsyncPort, uart_rom);
            ModelToVModelUartEnableSendOnSlave(AsyncPort, uart_rom);
            ModelToVModelUartRs485Delay(AsyncPort, uart_rom);
            ModelToVModelUartRxTrg(AsyncPort, uart_rom);

        }

        // Порты
        public virtual void ModelToVModelUarts()
        {
            if (reCreate)
            {
                _viewModel.AsyncPorts = new AsyncPorts(_viewModel);
            }
            _viewModel.AsyncPorts.ListAsyncPorts.Clear();
            // The port list follows GetListUartPort, not uart_roms. A listed port with no matching
            // rom still gets an entry, but its settings are marked unavailable and no values are
            // copied. With four listed ports and three roms, for example, the fourth is such a
            // placeholder.
            List<EnumDescriptor> listPort = Encm3V5Features.GetListUartPort(_viewModel);
            for (int i = 0; i < listPort.Count; i++)
            {
                AsyncPort port;
                if (i < _model.uart_roms.Count)
                {
                    TXR16L788_config uart_rom = _model.uart_roms[i];
                    port = new AsyncPort(_viewModel);
                    port.UartSettingsAvailability = true;

                    // Indices 1 and 2, the second and third ports, show the RS485 delay and RxTRG
                    // fields. The baud-rate choices are set before ModelToVModelUart copies the
                    // stored values.
                    if (i >= 1 && i < 3)
                    {
                        VModelUartInitBaudrate(port);
                        port.RS485delayVisibly = Visibility.Visible;
                        port.RxTRGVisibly = Visibility.Visible;
                    }
                    else
                    {
                        VModelUartInitBaudrateOther(port);
                    }
                    ModelToVModelUart(port, uart_rom);
                }
                else
                {
                    port = new AsyncPort(_viewModel);
                    port.UartSettingsAvailability = false;
                }
                // The name "COM-n", with n one-based, is used only for ports that have a rom while
                // devInfo.isUartCom is set; every other port takes the feature list's short
                // description.
                if (_viewModel.devInfo.isUartCom && i < _model.uart_roms.Count)
                {
                    port.Name = string.Format("COM-{0}", (i + 1));
                }
                else
                {
                    port.Name = listPort[i].ShortDescription;
                }
                _viewModel.AsyncPorts.ListAsyncPorts.Add(port);
            }
        }

        // Порт ОД Скорость обмена - Заполняем массив значений
        public virtual void VModelUartInitBaudrate(AsyncPort port)
        {
            // Both baud-rate initialisers currently give the same seven rates, from 2400 to
            // 115200. ModelToVModelUarts uses this one for indices 1 and 2 and the other one for
            // the remaining ports with a rom.
            port.BaudraeteArray = new uint[] { 2400, 4800, 9600, 19200, 38400, 57600, 115200 };
        }

        // Порт ОД Скорость обмена - Заполняем массив значений
        public virtual void VModelUartInitBaudrateOther(AsyncPort port)
        {
            port.BaudraeteArray = new uint[] { 2400, 4800, 9600, 19200, 38400, 57600, 115200 };
        }

        /// <summary>
        /// Always clears and refills Channels104Settings, whatever reCreate is, with exactly two
        /// entries: Ethernet from global_104eth first, then 4G/3G/GSM from global_104gprs.
        /// </summary>
        public virtual void ModelToVModelIec104()
        {
            _viewModel.Channels104Settings.Clear();
            Iec104Settings Iec104Settings = new Iec104Settings();
            Iec104Settings.Name = "Ethernet";
            Iec104Settings.K = _model.global_104eth.k;
            Iec104Settings.W = _model.global_104eth.w;
            Iec104Settings.T1 = _model.global_104eth.T1;
            Iec104Settings.T2 = _model.global_104eth.T2;
            Iec104Settings.T3 = _model.global_104eth.T3;
            _viewModel.Channels104Settings.Add(Iec104Settings);

            Iec104Settings = new Iec104Settings();
            Iec104Settings.Name = "4G/3G/GSM";
            Iec104Settings.K = _model.global_104gprs.k;
            Iec104Settings.W = _model.global_104gprs.w;
            Iec104Settings.T1 = _model.global_104gprs.T1;
            Iec104Settings.T2 = _model.global_104gprs.T2;
            Iec104Settings.T3 = _model.global_104gprs.T3;
            _viewModel.Channels104Settings.Add(Iec104Settings);
        }
        #endregion

        #region VlanUdpPorts ModelToVModel
        // UDP порт Дополнительные настройки - VLAN
        public virtual void ModelToVModelUdpPortVlan(UdpPort udpPort, TPORT_udp udp)
        {
            // The VLAN flag and id are copied as a pair, and the id is copied even when use_vlan
            // is off.
            udpPort.UseVlan = Convert.ToBoolean(udp.use_vlan);
            udpPort.Vlan = udp.VLAN;
        }

        // UDP порт Порты опроса
        public virtual void ModelToVModelUdpPortPortOpros(UdpPort udpPort, TPORT_udp udp)
        { 
            udpPort.RemotePort = udp.udp_remote_port_opros;
            udpPort.LocalPort = udp.udp_local_port_opros;
        }
        #endregion
    }
}
