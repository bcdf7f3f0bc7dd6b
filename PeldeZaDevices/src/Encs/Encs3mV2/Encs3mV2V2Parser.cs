/*
 * Converts one controller configuration both ways between a flat stored model and the editable
 * view model. The stored model holds lists of headers, 16-entry per-channel masks and flat address
 * conversion tables. Loading enters through Parse(viewModel, model), which puts both objects in
 * the shared _model and _viewModel fields and runs ModelToVModel, whose steps read results left by
 * earlier steps. Saving enters through the other Parse overload, which builds a fresh model and
 * runs VModelToModel. Per-channel selections become masks indexed by channel position on save and
 * are decoded back on load. Parameter rows are appended in a fixed device order that the load side
 * walks with shared running indexes.
 */
using PeldeZa.Devices.Encs.Encs3mV2.Model;
using PeldeZa.Devices.Encs.Encs3mV2.ViewModel;
using PeldeZa.Extensions;
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace PeldeZa.Devices.Encs.Encs3mV2
{
    /// <summary>
    /// Converts between the stored controller model and the editing view model in both directions.
    /// Every step is a virtual method so a derived parser can override one field or section without
    /// rewriting the whole pass.
    /// </summary>
    public class Encs3mV2V2Parser : Encs3mV2Parser
    {

        /// <summary>
        /// Loads a stored model into an existing view model. When reCreate is set, the section
        /// objects and the navigation nodes are rebuilt. Otherwise the existing sections are
        /// cleared and refilled in place, and only the channel views are reinitialised.
        /// </summary>
        public override Encs3mV2ViewModel Parse(Encs3mV2ViewModel viewModel, Encs3mV2Model model)
        {
            // Most steps take their data from _model and _viewModel rather than from arguments, so
            // both fields are set before the pass starts. Both stay set after the call returns.
            _model = model;
            _viewModel = viewModel;
            // The viewModel argument and _viewModel are the same object here. The steps below
            // refill it in place instead of building a new view model.
            ModelToVModel(viewModel);
            // The same reCreate flag is read again inside many steps to decide whether a section
            // gets a new object. Nodes are built only after ModelToVModel, so every section that
            // CreateNodes lists already exists for this load.
            if (reCreate)
            {
                CreateNodes();
            }
            else
            {
                // In the refill path the ChannelsSetting object is kept, so its channel views are
                // reinitialised for the new channel list instead of rebuilding the navigation
                // nodes.
                viewModel.ChannelsSettingView.InitChannels();
            }
            // This returns the same instance that was passed in, now filled from the stored model.
            return _viewModel;
        }
        /// <summary>
        /// Builds a new model from the view model for saving. The configurator version and today's
        /// date (dd.MM.yyyy) are stamped first; everything else comes from the view model.
        /// </summary>
        public override Encs3mV2Model Parse(Encs3mV2ViewModel viewModel, Encs3mV2Initializer initializer)
        {
            _viewModel = viewModel;
            // A new model is created on every save. Nothing from a model loaded earlier reaches
            // the result except through the view model.
            _model = new Encs3mV2Model();
            _model.ConfiguratorVersion = AppServices.AppVersion;
            // In a custom format string the dots are literal, so the separator does not depend on
            // the current culture. Day and month are zero-padded to two digits and the year has
            // four.
            _model.Date = string.Format("{0:dd.MM.yyyy}", DateTime.Now);
            // The model's deviceInformation comes from devInfo. That is a separate member from the
            // deviceInformation that VModelToModelVersion later reads for the version, device ID
            // and serial number.
            _model.deviceInformation = _viewModel.devInfo;
            // VModelToModel fills every other section of _model in its own fixed order.
            VModelToModel(viewModel);
            return _model;
        }

        #region  ModelToVModel

        /**********************************    ModelToViewModel    **********************************/

        public virtual void ModelToVModel(Encs3mV2ViewModel viewModel)
        {
            // Order matters. Device info must come first because later steps read
            // deviceInformation.firmwareVersion. Groups must exist before channels, because each
            // channel looks up its per-group algorithm sets. Channels and devices must exist
            // before the parameter tables that index into both.
            ModelToVModelInfo();
            // Groups are built right after the device info, because group frame-type slots depend
            // on the firmware version set by the info step.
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
            // Parameter loading also copies every channel's name into the addressing view, so it
            // runs only once the final channel list exists.
            ModelToVModelDeviceParameters();
        }
        public virtual void ModelToVModelInfo()
        {
            // The raw device info record is assigned as is. The readable device name and the
            // version text below are derived from its version fields.
            _viewModel.deviceInfo = _model.deviceInfo;
            // Firmware with ver_microprogramms below 30 takes its name from the driver for its
            // ver_proshivka value. Anything from 30 upward shows the fixed OEM name.
            _viewModel.DeviceName = _model.deviceInfo.version.ver_microprogramms < 30 ?
                Encs3mV2Driver.GetDriver((Encs3mV2Version)_model.deviceInfo.version.ver_proshivka).DeviceName :
                Properties.OEM.Encs3m_v3;
            // For example, a ver_proshivka of 3 shows as "(v3)". The value goes straight into the
            // text without a lookup.
            _viewModel.DeviceVersion = string.Format("(v{0})", _model.deviceInfo.version.ver_proshivka);
            // Older stored models may carry no deviceInformation. In that case it is rebuilt from
            // the raw version, serial number and device ID.
            if (_model.deviceInformation == null)
            {
                // The information object is built from the raw version record. Its serial number
                // and device ID are then set from the stored model's own fields, because the
                // version record carries neither.
                _viewModel.deviceInformation = new Encs3mV2Information(_model.deviceInfo.version);
                _viewModel.deviceInformation.serialNumber = _model.SerialNumber;
                _viewModel.deviceInformation.deviceId = _model.deviceInfo.DeviceID;
                // A zero device ID is replaced with a fixed non-zero default, so the view never
                // holds an ID of zero.
                if (_viewModel.deviceInformation.deviceId == 0)
                {
                    _viewModel.deviceInformation.deviceId = 0x32F4E32B;
                }
            }
            else
            {
                // Stored information is used unchanged, so in this branch the device ID is not
                // checked for zero.
                _viewModel.deviceInformation = _model.deviceInformation;
            }

            // This runs after both branches, so it always sees the deviceInformation object chosen
            // above.
            _viewModel.UpdateDeviceVersion();
        }
        /// <summary>
        /// This is an empty hook that variants with reserving support override.
        /// </summary>
        public virtual void ModelToVModelCommonReserving()
        {
        }
        /// <summary>
        /// Common must be created before ModelToVModelNtp runs, because that step writes
        /// ShiftFromUtc into it.
        /// </summary>
        public virtual void ModelToVModelCommon()
        {
            // When reCreate is false, the existing Common object keeps its identity and only its
            // fields are overwritten. Anything in the view that already refers to it stays
            // attached.
            if (reCreate)
            {
                _viewModel.Common = new ViewModel.Common(_viewModel);
            }
            _viewModel.Common.Info = _model.info_string;
            _viewModel.Common.Password = _model.password;
            // The stored select_GPS_104 byte is cast straight to TimeSourceEnum.
            // VModelToModelGlobalEnableDisableTime casts it back to a byte, so the value
            // round-trips even if no named enum member matches it.
            _viewModel.Common.TimeSource = (TimeSourceEnum)_model.EnableDisable.select_GPS_104;
            _viewModel.Common.CommonAskTime = _model.common_ask_time;

            // The reserving hook runs after the common fields are set, so an override can read
            // them.
            ModelToVModelCommonReserving();
        }
        #region  ModelToVModelGroups

        public virtual void ModelToVModelGroupName(Group group, TGroup_descriptor group_descriptor)
        {
            group.Name = group_descriptor.string_group_descriptor;
        }
        public virtual void ModelToVModelGroupType(Group group, TGroup_descriptor group_descriptor)
        {
            // The group type is worked out by Encs3mV2Features from the whole descriptor. Saving
            // writes the type through GetGroupTypeIndex plus a separate use_2bit_TC flag.
            group.GroupType = Encs3mV2Features.GetGroupType(_viewModel, group_descriptor);
        }
        public virtual void ModelToVModelGroupSign(Group group, TGroup_descriptor group_descriptor)
        {
            // Convert.ToBoolean on a numeric byte is true for any non-zero value. A stored 2
            // therefore loads as true and is saved back as 1 by Convert.ToByte. The same holds for
            // every flag read this way in this class.
            group.Sign = Convert.ToBoolean(group_descriptor.sign);
        }
        public virtual void ModelToVModelGroupCoefTransformation(Group group, TGroup_descriptor group_descriptor)
        {
            group.CoefTransformation = group_descriptor.K;
        }
        public virtual void ModelToVModelGroupConvertToFloat(Group group, TGroup_descriptor group_descriptor)
        {
            group.ConvertToFloat = Convert.ToBoolean(group_descriptor.use_float_to_transmit);
        }
        public virtual void ModelToVModelGroupNotMergeAlgoritm(Group group, TGroup_descriptor group_descriptor)
        {
            group.NotMergeAlgoritm = Convert.ToBoolean(group_descriptor.not_copmress_algoritm);
        }

        /// <summary>
        /// Slot 0 reads the group's own TI list. Slot j &gt; 0 reads chanel_TI[j - 1], so chanel_TI
        /// holds one entry fewer than group_channel_TI_count. Each list must hold at least five
        /// entries, read in a fixed order: periodic, background, adaptive, command 100, command
        /// 101.
        /// </summary>
        public virtual void ModelToVModelGroupKadrTypes(Group group, TGroup_descriptor group_descriptor)
        {
            var modTiList = group_descriptor.TI;
            // The slot count depends on the firmware version in deviceInformation.
            // ModelToVModelInfo has set it by this point, and VModelToModelGroupKadrTypes uses the
            // same count when writing.
            for (int j = 0; j < Model.Encs3mV2Constants.group_channel_TI_count(
                (Encs3mV2Version)_viewModel.deviceInformation.firmwareVersion.ver_proshivka
                ); j++)
            {
                // The view list is read by index and never grown here, so it must already hold an
                // entry for every slot the firmware count gives.
                var kadrTypes = group.ChannelsKadrTypesList[j];
                if (j > 0)
                {
                    modTiList = group_descriptor.chanel_TI[j - 1].TiList;
                }
                // Each stored code byte becomes a frame-type object through GetKadrType. On save
                // the object's ShortDescription is written back in the same five positions.
                kadrTypes.PeriodicKadrType = Encs3mV2Features.GetKadrType(modTiList[0]);
                kadrTypes.BackgroundKadrType = Encs3mV2Features.GetKadrType(modTiList[1]);
                kadrTypes.AdaptiveKadrType = Encs3mV2Features.GetKadrType(modTiList[2]);
                kadrTypes.Command100KadrType = Encs3mV2Features.GetKadrType(modTiList[3]);
                kadrTypes.Command101KadrType = Encs3mV2Features.GetKadrType(modTiList[4]);

            }
        }

        /********ModelToVModelGroupAlgoritms********/
        public virtual void ModelToVModelGroupAlgoritmAdaptiveDeltaAbsolut(Group group, GroupAlgoritmAdaptiveSettings adaptiveAlgoritm,Tadaptive_algoritm adaptive_algoritm)
        {
            adaptiveAlgoritm.DeltaAbsolut = adaptive_algoritm.delta_absolut;
        }
        public virtual void ModelToVModelGroupAlgoritmAdaptiveDeltaRelative(Group group, GroupAlgoritmAdaptiveSettings adaptiveAlgoritm, Tadaptive_algoritm adaptive_algoritm)
        {
            adaptiveAlgoritm.DeltaRelative = adaptive_algoritm.delta_relative;
        }
        public virtual void ModelToVModelGroupAlgoritmAdaptiveUpperBound(Group group, GroupAlgoritmAdaptiveSettings adaptiveAlgoritm, Tadaptive_algoritm adaptive_algoritm)
        {
            adaptiveAlgoritm.UpperBound = adaptive_algoritm.upper_bound;
        }
        public virtual void ModelToVModelGroupAlgoritmAdaptiveLowerBound(Group group, GroupAlgoritmAdaptiveSettings adaptiveAlgoritm, Tadaptive_algoritm adaptive_algoritm)
        {
            adaptiveAlgoritm.LowerBound = adaptive_algoritm.lower_bound;
        }

        /// <summary>
        /// Copies one adaptive set. The displayed set number is one-based, so index 0 shows as "Set
        /// 1". Both the view list and the model list must contain this index.
        /// </summary>
        public virtual void ModelToVModelGroupAlgoritmAdaptive(Group group,int index,TGroup_descriptor group_descriptor)
        {
            var adaptive_algoritm = group.AdaptiveAlgoritmSettings[index];
            var modAdaptiveAlgoritm = group_descriptor.adaptive_algoritm[index];
            adaptive_algoritm.Name = string.Format("{0} {1}", Properties.Localization.Set, index + 1);
            // The three enable flags come straight from the descriptor. The four numeric values go
            // through separate virtual steps so that one can be overridden alone.
            adaptive_algoritm.EnableAbsolutAlgoritm = Convert.ToBoolean(group_descriptor.adaptive_algoritm[index].absolut_adaptiv_algoritm);
            adaptive_algoritm.EnableRelativeAlgoritm = Convert.ToBoolean(group_descriptor.adaptive_algoritm[index].relative_adaptiv_algoritm);
            adaptive_algoritm.EnableLimitAlgoritm = Convert.ToBoolean(group_descriptor.adaptive_algoritm[index].limit_adaptiv_algoritm);
            // Each numeric step receives both the view set and the model set for this index, so an
            // override can read either side.
            ModelToVModelGroupAlgoritmAdaptiveDeltaAbsolut(group, adaptive_algoritm, modAdaptiveAlgoritm);
            ModelToVModelGroupAlgoritmAdaptiveDeltaRelative(group, adaptive_algoritm, modAdaptiveAlgoritm);
            ModelToVModelGroupAlgoritmAdaptiveUpperBound(group, adaptive_algoritm, modAdaptiveAlgoritm);
            ModelToVModelGroupAlgoritmAdaptiveLowerBound(group, adaptive_algoritm, modAdaptiveAlgoritm);
        }

        /// <summary>
        /// The loop follows the model's count, so the group view must already hold at least that
        /// many adaptive settings.
        /// </summary>
        public virtual void ModelToVModelGroupAlgoritmAdaptiveSettings(Group group, TGroup_descriptor group_descriptor)
        {
            // An empty adaptive_algoritm list leaves the view's adaptive settings as the Group
            // constructor made them, without names.
            for (int i = 0; i < group_descriptor.adaptive_algoritm.Count; i++)
            {
                ModelToVModelGroupAlgoritmAdaptive(group, i, group_descriptor);
            }
        }

        public virtual void ModelToVModelGroupAlgoritmPeriodicSettings(Group group, TGroup_descriptor group_descriptor)
        {
            // Like the adaptive loop, this follows the model's count, so the view group must hold
            // at least that many periodic settings.
            for (int i = 0; i < group_descriptor.periodic_algoritm.Count; i++)
            {
                var periodicSettings = group.PeriodicAlgoritmSettings[i];
                var modPeriodicSettings = group_descriptor.periodic_algoritm[i];
                // Set names are one-based: index 1 is named with the localised set word followed
                // by 2.
                periodicSettings.Name = string.Format("{0} {1}", Properties.Localization.Set, i + 1);
                periodicSettings.TimeTransmit = modPeriodicSettings.time_transmit;
            }
        }

        public virtual void ModelToVModelGroupAlgoritms(Group group, TGroup_descriptor group_descriptor)
        {
            // Only the set values are copied here. Which set each channel uses is filled later by
            // ModelToVModelChannelGroupAlgoritm, once channels exist.
            ModelToVModelGroupAlgoritmAdaptiveSettings(group, group_descriptor);
            ModelToVModelGroupAlgoritmPeriodicSettings(group, group_descriptor);
        }

        public virtual void ModelToVModelGroup(Group group, TGroup_descriptor group_descriptor)
        {
            // Name, type and flags come before the frame types and algorithm sets, but none of
            // these group steps reads another's result.
            ModelToVModelGroupName(group, group_descriptor);
            ModelToVModelGroupType(group, group_descriptor);
            ModelToVModelGroupSign(group, group_descriptor);
            ModelToVModelGroupCoefTransformation(group, group_descriptor);
            ModelToVModelGroupConvertToFloat(group, group_descriptor);
            ModelToVModelGroupNotMergeAlgoritm(group, group_descriptor);
            ModelToVModelGroupKadrTypes(group, group_descriptor);
            ModelToVModelGroupAlgoritms(group, group_descriptor);
        }

        /// <summary>
        /// Builds one view group per stored descriptor, then appends the TS-polling group last.
        /// Later code depends on that position: Groups.Last() and the Take(Count - 1) used when
        /// saving both assume it is the final group.
        /// </summary>
        public virtual void ModelToVModelGroups()
        {
            if (reCreate)
            {
                _viewModel.GroupsSettings = new GroupsSettings(_viewModel);
            }
            // The clear runs in both modes. In the refill path it drops the groups of the previous
            // load before new ones are added.
            _viewModel.GroupsSettings.Groups.Clear();
            // Groups are created with false and filled from the descriptor; their per-channel sets
            // are only populated later, when channels are built.
            for (int i = 0; i < _model.Group_descriptor.Count; i++)
            {
                var modGr = _model.Group_descriptor[i];
                var group = new Group(_viewModel, false);
                ModelToVModelGroup(group, modGr);
                _viewModel.GroupsSettings.Groups.Add(group);
            }
            // The TS-polling group is appended after the loop, so it always lands after every
            // descriptor group.
            ModelToVModelGroupTsOprosa();
            // After every load the set selectors start at index 0, the first set.
            _viewModel.GroupsSettings.CurrentAdaptiveAlgoritmSet = 0;
            _viewModel.GroupsSettings.CurrentPeriodicAlgoritmSet = 0;
            // The order of this list is the order the algorithm selector shows, and the first
            // entry, the adaptive algorithm, is selected by default.
            _viewModel.GroupsSettings.Algoritms = new ObservableCollection<EncsGroupsAlgoritm>()
            {
                new EncsGroupsAlgoritm(Properties.Localization.SporadicAlgorithm,GroupsTypeAlgoritmsEnum.Adaptive),
                new EncsGroupsAlgoritm(Properties.Localization.PeriodicAlgorithm,GroupsTypeAlgoritmsEnum.Periodic),
                new EncsGroupsAlgoritm(Properties.Localization.BackgroundScan,GroupsTypeAlgoritmsEnum.Background),
                new EncsGroupsAlgoritm(Properties.Localization.Command100,GroupsTypeAlgoritmsEnum.Command100),
                new EncsGroupsAlgoritm(Properties.Localization.Command101,GroupsTypeAlgoritmsEnum.Command101)
            };

            // First() needs the list built just above to be non-empty, and it always holds five
            // entries here.
            _viewModel.GroupsSettings.CurrentAlgoritm = _viewModel.GroupsSettings.Algoritms.First();
            // Kadr type set 0 is the group's own TI list, matching slot 0 in
            // ModelToVModelGroupKadrTypes.
            _viewModel.GroupsSettings.CurrentKadrTypeSet = 0;
        }
        /// <summary>
        /// The TS-polling group has no descriptor of its own. It is built from TC_opr_descriptor,
        /// which always carries exactly two periodic sets and one adaptive set that is only named
        /// here.
        /// </summary>
        public virtual void ModelToVModelGroupTsOprosa()
        {
            TTC_opr_descriptor tc_opr_descriptor = _model.TC_opr_descriptor;
            Group group = new Group(_viewModel, false);
            group.IsTsOprosa = true;
            group.Name = Properties.Localization.TsState;
            // Both the new view group and TC_opr_descriptor.periodic_algoritm must hold at least
            // two periodic entries, since both are indexed directly.
            for (int i = 0; i < 2; i++)
            {
                var periodicSettings = group.PeriodicAlgoritmSettings[i];
                var modPeriodicSettings = tc_opr_descriptor.periodic_algoritm[i];
                periodicSettings.Name = string.Format("{0} {1}", Properties.Localization.Set, i + 1);
                periodicSettings.TimeTransmit = modPeriodicSettings.time_transmit;
            }

            // Adaptive set 0 is only named. Its values keep their defaults, and the save side
            // writes only the per-channel adaptive mask for this group, not any set values.
            var adaptive_algoritm = group.AdaptiveAlgoritmSettings[0];
            adaptive_algoritm.Name = string.Format("{0} {1}", Properties.Localization.Set, 1);

            // It is added directly to Groups, so no descriptor is ever built for it on the load
            // side.
            _viewModel.GroupsSettings.Groups.Add(group);
        }

        #endregion
        /// <summary>
        /// LAN i takes its flags from the ...1 fields when i is 0 and from the ...2 fields
        /// otherwise. Any LAN beyond the second would therefore reuse the second LAN's flags.
        /// </summary>
        public virtual void ModelToVModelMyIP()
        {
            if (reCreate)
            {
                _viewModel.NetWorkLans = new NetWorkLans(_viewModel);
            }
            _viewModel.NetWorkLans.ListNetWorkLans.Clear();
            // One LAN is created per stored MyIP entry. The save side always writes exactly two
            // addresses, so a round trip normalises the count to two.
            for (int i = 0; i < _model.MyIP.Count; i++)
            {
                NetWorkLan Lan = new NetWorkLan(_viewModel);
                // Names are one-based: index 0 gives "LAN-1".
                Lan.Name = string.Format("LAN-{0}",i + 1);
                // A new IpAddress2 holds only the copied string, so the view and the model keep
                // separate address objects.
                Lan.MyIP = new IpAddress2();
                Lan.MyIP.IPstring = _model.MyIP[i].IPstring;
                // nb_name_lan is indexed with the same i, so it must hold at least as many entries
                // as MyIP.
                Lan.NetBiosName = _model.nb_name_lan[i];
                Lan.EnableNetBiosName = Convert.ToBoolean(
                    i == 0 ? _model.EnableDisable.IP_ENABLE_NBNS1 : 
                    _model.EnableDisable.IP_ENABLE_NBNS2
                    );
                Lan.DefaultNetBiosName = Convert.ToBoolean(
                    i == 0 ? _model.EnableDisable.IP_DEFAULT_NAME1 :
                    _model.EnableDisable.IP_DEFAULT_NAME2
                    );
                Lan.EnableDHCP = Convert.ToBoolean(
                    i == 0 ? _model.EnableDisable.IP_ENABLE_DHCP1 :
                    _model.EnableDisable.IP_ENABLE_DHCP2
                    );
                _viewModel.NetWorkLans.ListNetWorkLans.Add(Lan);
            }
        }
        public virtual void ModelToVModelNetWork()
        {
            ModelToVModelMyIP();
        }
        public virtual void ModelToVModelUartBaudrate(AsyncPort AsyncPort, PeldeZa.Devices.Encs.Encs3mV2.Model.TXR16L788_config uart_rom)
        {
            // The stored baud rate is assigned without being checked against the BaudraeteArray
            // set for this port.
            AsyncPort.Baudrate = uart_rom.baudrate;
        }

        public virtual void ModelToVModelUartParity(AsyncPort AsyncPort, PeldeZa.Devices.Encs.Encs3mV2.Model.TXR16L788_config uart_rom)
        {
            // For example, parity_enable 1 with even_parity 0 gives Odd. parity_enable 0 gives
            // None whatever even_parity holds.
            AsyncPort.Parity = Convert.ToBoolean(uart_rom.option.parity_enable) ?
                (Convert.ToBoolean(uart_rom.option.even_parity) ? DeviceParityEnum.Even : DeviceParityEnum.Odd) :
                (DeviceParityEnum.None);
        }
        public virtual void ModelToVModelUartSynch(AsyncPort AsyncPort, PeldeZa.Devices.Encs.Encs3mV2.Model.TXR16L788_config uart_rom)
        {
            AsyncPort.Synch = Convert.ToBoolean(uart_rom.option.send_synh_on_port);
        }
        public virtual void ModelToVModelUartRs485Delay(AsyncPort AsyncPort, PeldeZa.Devices.Encs.Encs3mV2.Model.TXR16L788_config uart_rom)
        {
            AsyncPort.Rs485Delay = uart_rom.RS485_delay;
        }
        public virtual void ModelToVModelUartRxTrg(AsyncPort AsyncPort, PeldeZa.Devices.Encs.Encs3mV2.Model.TXR16L788_config uart_rom)
        {
            AsyncPort.RxTrg = uart_rom.RxTRG;
        }
        public virtual void ModelToVModelUart(AsyncPort AsyncPort, PeldeZa.Devices.Encs.Encs3mV2.Model.TXR16L788_config uart_rom)
        {
            ModelToVModelUartBaudrate(AsyncPort, uart_rom);
            ModelToVModelUartParity(AsyncPort, uart_rom);
            ModelToVModelUartSynch(AsyncPort, uart_rom);
            ModelToVModelUartRs485Delay(AsyncPort, uart_rom);
            ModelToVModelUartRxTrg(AsyncPort, uart_rom);
        }
        /// <summary>
        /// Indexes 0–5 are named RS-485-1..6 and indexes from 6 are named RS-232-1... For example,
        /// index 7 gives "RS-232-2".
        /// </summary>
        public virtual void ModelToVModelUartName(AsyncPort AsyncPort, int index)
        {
            bool rs485 = index < 6;
            if (rs485)
            {
                // Names are one-based within each kind, so index 0 gives "RS-485-1" and index 6
                // gives "RS-232-1".
                AsyncPort.Name = string.Format("RS-485-{0}", index + 1);
            }
            else
            {
                AsyncPort.Name = string.Format("RS-232-{0}", index - 6 + 1);
            }
        }
        /// <summary>
        /// The first eight UARTs get the full baud list and the RS-485 delay and RX trigger fields.
        /// The rest get the shorter list starting at 2400. This split at eight differs from the
        /// split at six used for naming, so ports 6 and 7 are named RS-232 but still flagged
        /// IsRs485.
        /// </summary>
        public virtual void ModelToVModelUarts()
        {
            if (reCreate)
            {
                _viewModel.AsyncPorts = new AsyncPorts(_viewModel);
            }
            _viewModel.AsyncPorts.ListAsyncPorts.Clear();
            for (int i = 0; i < _model.uart_roms.Count; i++)
            {
                var uart_rom = _model.uart_roms[i];
                var AsyncPort = new AsyncPort(_viewModel);
                if (i < 8)
                {
                    // The baud list is set before ModelToVModelUart runs, so the port already has
                    // its list when the stored rate is assigned.
                    VModelUartInitBaudrate(AsyncPort);
                    AsyncPort.RS485delayVisibly = System.Windows.Visibility.Visible;
                    AsyncPort.RxTRGVisibly = System.Windows.Visibility.Visible;
                    AsyncPort.IsRs485 = true;
                } else
                {
                    VModelUartInitBaudrateOther(AsyncPort);
                    AsyncPort.IsRs232 = true;
                }
                // Settings are read before the name is set. Neither step depends on the other, but
                // both must finish before the port is added to the list.
                ModelToVModelUart(AsyncPort, uart_rom);
                ModelToVModelUartName(AsyncPort, i);
                _viewModel.AsyncPorts.ListAsyncPorts.Add(AsyncPort);
            }
        }

        public virtual void VModelUartInitBaudrate(AsyncPort port)
        {
            // The full list has thirteen rates from 100 to 115200 and is used for the first eight
            // ports.
            port.BaudraeteArray = new uint[]
            {
              100,
              110,
              200,
              300,
              600,
              1200,
              2400,
              4800,
              9600,
              19200,
              38400,
              57600,
              115200,
            };
        }

        public virtual void VModelUartInitBaudrateOther(AsyncPort port)
        {
            // The short list has seven rates from 2400 to 115200. A stored rate below 2400 on
            // these ports is still assigned, although it is not in this list.
            port.BaudraeteArray = new uint[]
            {
              2400,
              4800,
              9600,
              19200,
              38400,
              57600,
              115200,
            };
        }

        /// <summary>
        /// The view list always holds exactly two entries, Ethernet at index 0 and GPRS/GT at index
        /// 1. VModelToModelIec104 reads them back by those positions.
        /// </summary>
        public virtual void ModelToVModelIec104()
        {
            // The collection itself is kept in both modes and is only cleared, so the two entries
            // are rebuilt on every load.
            _viewModel.Channels104Settings.Clear();
             Iec104Settings globall104Settings = new Iec104Settings();
            // The Ethernet entry has a fixed name and the GPRS/GT entry has a localised name. Only
            // the position, not the name, is used when saving.
            globall104Settings.Name = "Ethernet";
            // K, W and the three timeouts are copied one to one from global_104eth.
            // VModelToModelIec104 writes them back field by field.
            globall104Settings.K = _model.global_104eth.k;
            globall104Settings.W = _model.global_104eth.w;
            globall104Settings.T1 = _model.global_104eth.Timeout1;
            globall104Settings.T2 = _model.global_104eth.Timeout2;
            globall104Settings.T3 = _model.global_104eth.Timeout3;
            _viewModel.Channels104Settings.Add(globall104Settings);

            globall104Settings = new Iec104Settings();
            globall104Settings.Name = Properties.Localization.GprsGtModule;
            globall104Settings.K = _model.global_104gprs.k;
            globall104Settings.W = _model.global_104gprs.w;
            globall104Settings.T1 = _model.global_104gprs.Timeout1;
            globall104Settings.T2 = _model.global_104gprs.Timeout2;
            globall104Settings.T3 = _model.global_104gprs.Timeout3;
            _viewModel.Channels104Settings.Add(globall104Settings);
        }
        public virtual void ModelToVModelUdpPortMac(UdpPort udpPort, PeldeZa.Devices.Encs.Encs3mV2.Model.TPORT_udp udp)
        {
            // A new MAC object is created for each port, so the view never holds the model's MAC
            // object.
            udpPort.MAC_broadcast = new MAC_adr();
            udpPort.MAC_broadcast.MACstring = udp.MAC_broadcast.MACstring;
        }
        public virtual void ModelToVModelUdpPortVlan(UdpPort udpPort, PeldeZa.Devices.Encs.Encs3mV2.Model.TPORT_udp udp)
        {
            udpPort.UseVlan = Convert.ToBoolean(udp.use_vlan);
            udpPort.Vlan = udp.VLAN;
        }
        public virtual void ModelToVModelUdpPortIp(UdpPort udpPort, PeldeZa.Devices.Encs.Encs3mV2.Model.TPORT_udp udp)
        {
            udpPort.IP_broadcast = new IpAddress2();
            udpPort.IP_broadcast.IPstring = udp.IP_broadcast.IPstring;
        }
        public virtual void ModelToVModelUdpPortPortOpros(UdpPort udpPort, PeldeZa.Devices.Encs.Encs3mV2.Model.TPORT_udp udp)
        {
            // The remote and local polling ports are copied as stored.
            // VModelToModelUdpPortPortOpros writes them back to the same fields.
            udpPort.RemotePort = udp.udp_remote_port_opros;
            udpPort.LocalPort = udp.udp_local_port_opros;
        }
        public virtual void ModelToVModelUdpPortSynh(UdpPort udpPort, PeldeZa.Devices.Encs.Encs3mV2.Model.TPORT_udp udp)
        {
            udpPort.Synhronization=Convert.ToBoolean(udp.send_synh_on_port);
        }
        public virtual void ModelToVModelUdpPort(UdpPort udpPort, PeldeZa.Devices.Encs.Encs3mV2.Model.TPORT_udp udp)
        {
            ModelToVModelUdpPortMac(udpPort, udp);
            ModelToVModelUdpPortVlan(udpPort, udp);
            ModelToVModelUdpPortIp(udpPort, udp);
            ModelToVModelUdpPortPortOpros(udpPort, udp);
            ModelToVModelUdpPortSynh(udpPort, udp);
        }
        /// <summary>
        /// Exactly two UDP ports are read, so the model must hold at least two. When not
        /// recreating, existing port objects are reused to keep bindings. The list has already been
        /// cleared at that point, though, so the reuse check never finds an entry.
        /// </summary>
        public virtual void ModelToVModelUdp()
        {
            if (reCreate)
            {
                _viewModel.UdpPorts = new UdpPorts(_viewModel);
            }
            _viewModel.UdpPorts.ListUdpPorts.Clear();
            for (int i = 0; i < 2; i++)
            {
                // Port_udp is read at indexes 0 and 1 without a bound check, so the model must
                // hold both entries.
                var udp = _model.Port_udp[i];
                var udpPort = new UdpPort(_viewModel);
                if (!reCreate && i < _viewModel.UdpPorts.ListUdpPorts.Count)
                {
                    udpPort = _viewModel.UdpPorts.ListUdpPorts[i];
                }
                // These port names repeat the LAN numbering with a suffix, for example "LAN-1
                // (UDP)".
                udpPort.Name = string.Format("LAN-{0} (UDP)", i + 1);
                ModelToVModelUdpPort(udpPort, udp);
                _viewModel.UdpPorts.ListUdpPorts.Add(udpPort);
            }
        }
        public virtual void ModelToVModelNtp()
        {
            if (reCreate)
            {
                // The collection is replaced only on reCreate. In the refill path the existing
                // collection receives the entry added at the end of this method.
                _viewModel.NtpSettings = new ObservableCollection<Ntp>();
            }
            TNTP_adj ntp = _model.NTP_adj;
            // A new Ntp entry is made each time. Only when not recreating, and the collection
            // already has an entry, is that first entry used instead.
            Ntp sntpSet = new Ntp(_viewModel);
            if (!reCreate && 0 < _viewModel.NtpSettings.Count)
            {
                sntpSet = _viewModel.NtpSettings[0];
            }

            // string.Format without arguments returns the text unchanged, so the name is always
            // "SNTP Server-1".
            sntpSet.Name = string.Format("SNTP Server-1");
            /*Основной SNTP-сервер*/
            sntpSet.SendTimeRequest = Convert.ToBoolean(_model.NTP_adj.NTPEnableDisable.Send_time_request);
            sntpSet.ReceiveMulticastNtpTime = Convert.ToBoolean(_model.NTP_adj.NTPEnableDisable.Receive_multicast_NTP_time);
            // If no Ethernet port matches the stored index, EthPort becomes null. That null is
            // written back as 0 on save.
            sntpSet.EthPort = sntpSet.EthPortList.Where(x => (ulong)x.Index == ntp.NTPEnableDisable.eth1).FirstOrDefault();

            // The UTC shift belongs to the NTP record in the model but to Common in the view, so
            // Common must already exist here.
            _viewModel.Common.ShiftFromUtc = _model.NTP_adj.NTPEnableDisable.shift_from_UTC;

            sntpSet.IpMulticast = new IpAddress2();
            // The multicast address, MAC and NTP server are each put into new objects holding only
            // the copied string.
            sntpSet.IpMulticast.IPstring = _model.NTP_adj.NTP_multicast.IPstring;
            sntpSet.MacMulticast = new MAC_adr();
            sntpSet.MacMulticast.MACstring = _model.NTP_adj.MAC_multicast.MACstring;
            sntpSet.IntervalToSendTimeRequest = _model.NTP_adj.time_to_send_time_request;
            sntpSet.IpNtpServer = new IpAddress2();
            sntpSet.IpNtpServer.IPstring = _model.NTP_adj.NTP_server.IPstring;
            // The stored port is used only when the overwrite flag is 1; otherwise the standard
            // NTP port 123 is shown.
            sntpSet.NtpPort = (_model.NTP_adj.NTPEnableDisable.Overwrite_default_NTP_port == 1) ? _model.NTP_adj.Overwrite_NTP_port : (ushort)123;
            // Only one NTP entry is ever added per load. VModelToModelNtp reads NtpSettings[0]
            // alone.
            _viewModel.NtpSettings.Add(sntpSet);
        }
        #region ModelToVModelChannels
        /// <summary>
        /// Channel indexes 0–3 are named RS-232-1..4 and from 4 onward Socket-1..; for example,
        /// index 5 gives "Socket-2".
        /// </summary>
        public virtual void ModelToVModelChannelName(Channel Channel, PeldeZa.Devices.Encs.Encs3mV2.Model.Thead_chanel head_chanel, int index)
        {
            if (index < 4)
            {
                Channel.InterfaceName = string.Format("RS-232-{0}", index + 1);
            }
            else
            {
                Channel.InterfaceName = string.Format("Socket-{0}", index - 4 + 1);
            }
        }

        public virtual void ModelToVModelChannelEthernet(Channel Channel, PeldeZa.Devices.Encs.Encs3mV2.Model.Thead_chanel head_chanel)
        {
            Channel.IP = new IpAddress2();
            Channel.IP.IPstring = head_chanel.IP.IPstring;
            Channel.Port = head_chanel.port;
            // The active_socket byte is cast to SocketStateEnum, and VModelToModelChannelEthernet
            // casts it back to a byte unchanged.
            Channel.SocketState = (SocketStateEnum)head_chanel.enable.active_socket;
        }
        public virtual void ModelToVModelChannelIec101Len(Channel Channel, PeldeZa.Devices.Encs.Encs3mV2.Model.Thead_chanel head_chanel)
        {
            // Each length flag is a 0/1 byte shown as a checkbox. On save, the interface with
            // EnumIndex 0 has its ASDU, COT and element lengths forced to 1, whatever is loaded
            // here.
            Channel.LenChannelAddress = Convert.ToBoolean(head_chanel.chanel_tuning.Len_of_chanel_adress);
            Channel.LenAsduAddress = Convert.ToBoolean(head_chanel.chanel_tuning.Len_of_ASDU_adress);
            Channel.LenCOT = Convert.ToBoolean(head_chanel.chanel_tuning.Len_of_COT);
            Channel.LenElementAddress = Convert.ToBoolean(head_chanel.chanel_tuning.Len_of_element_adress);
        }
        public virtual void ModelToVModelChannelIec101(Channel Channel, PeldeZa.Devices.Encs.Encs3mV2.Model.Thead_chanel head_chanel)
        {
            // The channel's link address and ASDU address are copied directly. The length flags
            // that decide their width follow in a separate step.
            Channel.ChannelAddress = head_chanel.chanel_tuning.address_device;
            Channel.AsduAddress = head_chanel.chanel_tuning.ASDU_address;
            ModelToVModelChannelIec101Len(Channel, head_chanel);
        }
        /// <summary>
        /// This empty hook sits between the TU flag and the programming flag, so a derived parser
        /// can read an extra permission field at that point.
        /// </summary>
        public virtual void ModelToVModelChannelAllowDirectTu(Channel Channel, PeldeZa.Devices.Encs.Encs3mV2.Model.Thead_chanel head_chanel)
        {
           
        }
        public virtual void ModelToVModelChannelAllow(Channel Channel, PeldeZa.Devices.Encs.Encs3mV2.Model.Thead_chanel head_chanel)
        {
            // Each permission is a stored byte read as a boolean. VModelToModelChannelAllow writes
            // them back in the same order.
            Channel.EnableTU = Convert.ToBoolean(head_chanel.enable.enable_TU);
            ModelToVModelChannelAllowDirectTu(Channel, head_chanel);
            Channel.EnableProgramming = Convert.ToBoolean(head_chanel.enable.enable_programming);
            Channel.EnableSynhTime = Convert.ToBoolean(head_chanel.enable.enable_synh_time);
            Channel.EnableSverhadaptive = Convert.ToBoolean(head_chanel.enable.enable_sverhadaptive);
        }
        public virtual void ModelToVModelChannelInterface(Channel Channel, PeldeZa.Devices.Encs.Encs3mV2.Model.Thead_chanel head_chanel)
        {
            // An unknown stored port index falls back to the first interface rather than leaving
            // the field empty.
            var selectInterface = Channel.InterfacePortList.Where(i => (ulong)i.Index == head_chanel.enable.Select_port).ToList();
                // The fallback uses First(), so InterfacePortList must not be empty for any
                // channel.
                Channel.InterfacePort = selectInterface.Count>0? selectInterface.First() : Channel.InterfacePortList.First();
        }
        public virtual void ModelToVModelChannelProtocol(Channel Channel, PeldeZa.Devices.Encs.Encs3mV2.Model.Thead_chanel head_chanel)
        {
            var selectProtocol = Channel.ProtocolList.Where(i => (ulong)i.Index == head_chanel.enable.select_protocol).ToList();
            // With the same fallback, an unknown stored protocol index selects the first protocol.
            // The next save then writes that protocol's Index, so the unknown value is replaced.
            Channel.Protocol = selectProtocol.Count > 0 ? selectProtocol.First() : Channel.ProtocolList.First();
        }
        public virtual void ModelToVModelChannelAlgoritms(Channel Channel, PeldeZa.Devices.Encs.Encs3mV2.Model.Thead_chanel head_chanel)
        {
            // The view flag holds the opposite of the stored Disable_background bit, and
            // VModelToModelChannelAlgoritms negates it again, so a stored value survives a round
            // trip unchanged.
            Channel.DisableBackgroundTi = !Convert.ToBoolean(head_chanel.enable.Disable_background_TI);
            Channel.DisableBackgroundTs = !Convert.ToBoolean(head_chanel.enable.Disable_background_TC);
            // Compression and adaptive TS polling are read without negation, unlike the two
            // background flags above.
            Channel.EnableCompressTxAlgoritm = Convert.ToBoolean(head_chanel.enable.Enable_compress_tx_algoritm);
            Channel.EnableAdaptiveTsOprosa = Convert.ToBoolean(head_chanel.enable.enable_adaptive_tc_oprosa);
        }
        public virtual void ModelToVModelChannelAddressing(Channel Channel, PeldeZa.Devices.Encs.Encs3mV2.Model.Thead_chanel head_chanel)
        {
            // The WithioutUpdate setters avoid recomputing addressing for each field while the
            // channel is still being loaded.
            Channel.SetStartAdressTsWithioutUpdate(head_chanel.start_adress_TC);
            // All four start addresses go through the setters that skip updating.
            // UpdateNewChannels and UpdateChannels refresh them once after every channel is
            // loaded.
            Channel.SetStartAdressTiWithioutUpdate(head_chanel.start_adress_TI);
            Channel.SetStartAdressTsOprosaWithioutUpdate(head_chanel.start_adress_TC_oprosa);
            Channel.SetStartAdressTuWithioutUpdate(head_chanel.start_adress_TU);
        }
        /// <summary>
        /// Turns the per-channel masks back into one selection per channel. Each mask is a list of
        /// 0/1 flags indexed by channel position. For adaptive and periodic sets, the first of the
        /// two sets whose mask is 1 becomes Index j + 1, and 0 means none. Background, command 100
        /// and command 101 store the index value directly. The loop over non-TS groups pairs the
        /// i-th such group with Group_descriptor[i], so the group order must match the descriptor
        /// order.
        /// </summary>
        public virtual void ModelToVModelChannelGroupAlgoritm(Channel Channel, PeldeZa.Devices.Encs.Encs3mV2.Model.Thead_chanel head_chanel)
        {

            // The TS-polling group is filtered out. It is appended last, so position i in this
            // list matches Group_descriptor[i].
            var GroupsList = _viewModel.GroupsSettings.Groups.Where(g => !g.IsTsOprosa).ToList();
            
            for (int i = 0; i < GroupsList.Count; i++)
            {
                var group = GroupsList[i];
                // Each group must already hold an algorithm-set entry for this channel, or First()
                // throws.
                var adaptiveSet = group.AdaptiveAlgoritmSet.Where(g => g.Channel == Channel).First();
                adaptiveSet.Index = 0;
                for (byte j = 0; j < 2; j++)
                {
                    // IndexOf gives the channel's position in the view list, which is the mask
                    // position. Example: masks holding 0 for set 1 and 1 for set 2 at that
                    // position make the loop skip j = 0 and set Index 2.
                    if (_model.Group_descriptor[i].adaptive_algoritm[j].mask[_viewModel.ChannelsSetting.Channels.IndexOf(Channel)]==1)
                    {
                        adaptiveSet.Index = (byte)(j+1);
                        break;
                    }
                }
                var periodicSet = group.PeriodicAlgoritmSet.Where(g => g.Channel == Channel).First();
                periodicSet.Index = 0;
                for (byte j = 0; j < 2; j++)
                {
                    if (_model.Group_descriptor[i].periodic_algoritm[j].mask[_viewModel.ChannelsSetting.Channels.IndexOf(Channel)] == 1)
                    {
                        periodicSet.Index = (byte)(j + 1);
                        break;
                    }
                }
                var backgroundSet = group.BackgroundAlgoritmSet.Where(g => g.Channel == Channel).First();
                // The background selection is the raw byte from mask_background, not a 0/1 flag.
                // VModelToModelGroupAlgoritmBackgroundSettings writes the Index back unchanged.
                backgroundSet.Index = _model.Group_descriptor[i].mask_background[_viewModel.ChannelsSetting.Channels.IndexOf(Channel)];

                var command100Set = group.Command100AlgoritmSet.Where(g => g.Channel == Channel).First();
                command100Set.Index = _model.Group_descriptor[i].mask100[_viewModel.ChannelsSetting.Channels.IndexOf(Channel)];

                var command101Set = group.Command101AlgoritmSet.Where(g => g.Channel == Channel).First();
                command101Set.Index = _model.Group_descriptor[i].mask101[_viewModel.ChannelsSetting.Channels.IndexOf(Channel)];

            }

            // Only the first TS-polling group is used, because the return ends the loop after it.
            GroupsList = _viewModel.GroupsSettings.Groups.Where(g => g.IsTsOprosa).ToList();
            foreach (var group in GroupsList)
            {
                var periodicSet = group.PeriodicAlgoritmSet.Where(g => g.Channel == Channel).First();
                periodicSet.Index = 0;
                for (byte j = 0; j < 2; j++)
                {
                    // TS-polling periodic sets are decoded the same way as group periodic sets,
                    // but from TC_opr_descriptor's masks.
                    if (_model.TC_opr_descriptor.periodic_algoritm[j].mask[_viewModel.ChannelsSetting.Channels.IndexOf(Channel)] == 1)
                    {
                        periodicSet.Index = (byte)(j + 1);
                        break;
                    }
                }
                var adaptiveSet = group.AdaptiveAlgoritmSet.Where(g => g.Channel == Channel).First();
                // The save side writes this mask as Index > 0, so after a round trip this adaptive
                // Index is always 0 or 1.
                adaptiveSet.Index = _model.TC_opr_descriptor.mask_adaptive[_viewModel.ChannelsSetting.Channels.IndexOf(Channel)];

                var command100Set = group.Command100AlgoritmSet.Where(g => g.Channel == Channel).First();
                command100Set.Index = _model.TC_opr_descriptor.mask100[_viewModel.ChannelsSetting.Channels.IndexOf(Channel)];
                return;
            }

        }
        /// <summary>
        /// Group i here indexes the full Groups list, which relies on the non-TS groups coming
        /// first. Masks are read from chanel_TI, so a channel whose bit is set in chanel_TI[j]
        /// selects Index j + 1, and 0 means the group's own TI list.
        /// </summary>
        public virtual void ModelToVModelChannelGroupKadrType(Channel Channel, PeldeZa.Devices.Encs.Encs3mV2.Model.Thead_chanel head_chanel)
        {
            // The loop count is the number of non-TS groups, while the body indexes the full
            // Groups list with the same i.
            for (int i = 0; i < _viewModel.GroupsSettings.Groups.Where(g => !g.IsTsOprosa).ToList().Count; i++)
            {
                var kadrTypeSet = _viewModel.GroupsSettings.Groups[i].KadrTypeSet.Where(g => g.Channel == Channel).First();
                kadrTypeSet.Index = 0;
                // The loop runs to the slot count minus one, because slot 0 has no chanel_TI
                // entry. Example: a count of 3 checks chanel_TI[0] and [1], giving Index 1 or 2.
                for (byte j =0; j < Model.Encs3mV2Constants.group_channel_TI_count(
                (Encs3mV2Version)_viewModel.deviceInformation.firmwareVersion.ver_proshivka
                )-1; j++)
                {
                    if (_model.Group_descriptor[i].chanel_TI[j].mask[_viewModel.ChannelsSetting.Channels.IndexOf(Channel)] == 1)
                    {
                        kadrTypeSet.Index = (byte)(j + 1);
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Interface and protocol are chosen before the group lookups. Those lookups need the
        /// channel to be in the Channels list already, which ModelToVModelChannels ensures before
        /// calling this.
        /// </summary>
        public virtual void ModelToVModelChannelMain(Channel Channel, PeldeZa.Devices.Encs.Encs3mV2.Model.Thead_chanel head_chanel)
        {
            ModelToVModelChannelEthernet(Channel, head_chanel);
            ModelToVModelChannelIec101(Channel, head_chanel);
            ModelToVModelChannelAllow(Channel, head_chanel);
            ModelToVModelChannelInterface(Channel, head_chanel);
            ModelToVModelChannelProtocol(Channel, head_chanel);
            ModelToVModelChannelAlgoritms(Channel, head_chanel);
            ModelToVModelChannelAddressing(Channel, head_chanel);
            ModelToVModelChannelGroupAlgoritm(Channel, head_chanel);
            ModelToVModelChannelGroupKadrType(Channel, head_chanel);
        }
        /// <summary>
        /// Channel slots are capped at 16. A disabled channel is skipped entirely, so the view
        /// positions shift down. Because the later masks use the view position, this matches only
        /// when disabled channels are at the end.
        /// </summary>
        public virtual void ModelToVModelChannels()
        {
            if (reCreate)
            {
                _viewModel.ChannelsSetting = new ChannelsSetting(_viewModel);
            }
            else
            {
                _viewModel.ChannelsSetting.Channels.Clear();
            }
            // Channel slots are walked up to channel_number, so stored channel headers beyond it
            // are ignored.
            for (int i = 0; i < Model.Encs3mV2Constants.channel_number; i++)
            {
                if (i < _model.head_chanels.Count)
                {
                    var modChanel = _model.head_chanels[i];
                    // A channel object is created for every stored header, but only enabled ones
                    // are added to the list and filled.
                    var Channel = _viewModel.ChannelsSetting.CreateNewChannel();
                    if (!Convert.ToBoolean(modChanel.enable.disable_chanel))
                    {
                        // The channel is added before its name and settings are read, because the
                        // group-mask lookups find its position with IndexOf on this list.
                        _viewModel.ChannelsSetting.AddChannelWithoutUpdate(Channel);
                        ModelToVModelChannelName(Channel, modChanel, i);
                        ModelToVModelChannelMain(Channel, modChanel);
                    }
                }
            }
            // New and existing channels are refreshed once after all are added, instead of once
            // per channel.
            _viewModel.ChannelsSetting.UpdateNewChannels();
            // Both refreshes run once here, after every channel has been added without updates.
            _viewModel.ChannelsSetting.UpdateChannels();
        }

        #endregion
        public virtual void ModelToVModelClients()
        {
            if (reCreate)
            {
                // ClientsSettings is built without a view model reference, unlike the other
                // sections.
                _viewModel.ClientsSettings = new ClientsSettings();
            }
            _viewModel.ClientsSettings.EphemeralPortStart = _model.EPHEMERAL_PORT_START;
            _viewModel.ClientsSettings.EphemeralPortEnd = _model.EPHEMERAL_PORT_END;
        }

        #region ModelToViewModelDevice

        /// <summary>
        /// An unknown stored port leaves Port null. This matters later: the reserving IP step reads
        /// device.Port directly.
        /// </summary>
        public virtual void ModelToVModelDevicePort(Device device, PeldeZa.Devices.Encs.Encs3mV2.Model.Theading_device heading_device)
        {
            // The stored byte is matched against each port name's Index, not against its position
            // in PortNames.
            var portList = device.PortNames.Where(p => p.Index == heading_device.port.Port).ToList();
            device.Port = portList.Count > 0 ? portList.First() : null;
        }

        public virtual void ModelToVModelDeviceTimeoutAfterReceive(Device device, PeldeZa.Devices.Encs.Encs3mV2.Model.Theading_device heading_device)
        {
            device.TimeoutAfterReceiveModel = heading_device.port.timeout_after_receive;
        }

        public virtual void ModelToVModelDeviceDisablePoll(Device device, PeldeZa.Devices.Encs.Encs3mV2.Model.Theading_device heading_device)
        {
            device.DisablePoll = Convert.ToBoolean(heading_device.port.disable_opros);
        }

        public virtual void ModelToVModelDeviceEnable101(Device device, PeldeZa.Devices.Encs.Encs3mV2.Model.Theading_device heading_device)
        {
            device.Enable101 = Convert.ToBoolean(heading_device.port.enable101);
        }

        public virtual void ModelToVModelDeviceSynch(Device device, PeldeZa.Devices.Encs.Encs3mV2.Model.Theading_device heading_device)
        {
            // The stored field is a disable flag, so the view negates it. VModelToModelDeviceSynch
            // negates it again on save.
            device.EnableSynch = !Convert.ToBoolean(heading_device.port.disable_synh);
        }

        public virtual void ModelToVModelDeviceIec101(Device device, PeldeZa.Devices.Encs.Encs3mV2.Model.Theading_device heading_device)
        {
            device.DeviceAddress = heading_device.link_tuning.address_device;
        }

        /// <summary>
        /// name_device is a one-based index into the main devices, and 0 means no link. A value in
        /// range marks this device as a backup of that main device. Main devices must therefore be
        /// listed before the backups that refer to them.
        /// </summary>
        public virtual void ModelToVModelDeviceReserve(Device device, PeldeZa.Devices.Encs.Encs3mV2.Model.Theading_device heading_device)
        {
            // A link is accepted only if the target is already in ListDevices. Example:
            // name_device 2 while only one main device has been added gives no link.
            if (heading_device.name_device==0|| heading_device.name_device > _viewModel.Devices.ListDevices.Count)
            {
                device.ReserveDevice = null;
            }
            else
            {
                device.IsReserving = true;
                // The one-based stored value maps to a zero-based list index: name_device 1 gives
                // ListDevices[0].
                device.ReserveDevice = _viewModel.Devices.ListDevices[heading_device.name_device - 1];
            }
        }

        public virtual void ModelToVModelDeviceNumParametersTs(Device device, PeldeZa.Devices.Encs.Encs3mV2.Model.Theading_device heading_device)
        {
            device.NumTs = heading_device.num_TC;
        }
        public virtual void ModelToVModelDeviceNumParametersTsOprosa(Device device, PeldeZa.Devices.Encs.Encs3mV2.Model.Theading_device heading_device)
        {
            device.NumTsOprosa = heading_device.num_TCoprosa;
        }
        public virtual void ModelToVModelDeviceNumParametersTi(Device device, PeldeZa.Devices.Encs.Encs3mV2.Model.Theading_device heading_device)
        {
            device.NumTi = heading_device.num_TI;
        }
        public virtual void ModelToVModelDeviceNumParametersTu(Device device, PeldeZa.Devices.Encs.Encs3mV2.Model.Theading_device heading_device)
        {
            device.NumTu = heading_device.num_TU;
        }

        /// <summary>
        /// Stored counts are applied only to these device types; the others derive their counts
        /// from their own parameter lists.
        /// </summary>
        public virtual void ModelToVModelDeviceNumParameters(Device device, PeldeZa.Devices.Encs.Encs3mV2.Model.Theading_device heading_device)
        {
            // Counts are applied here only to the listed types. For all other types the stored
            // header counts are ignored.
            if (device.Type == TypePollingDeviceEnum.Iec101Ied ||
                device.Type == TypePollingDeviceEnum.Iec103Ied ||
                device.Type == TypePollingDeviceEnum.Iec61850 ||
                device.Type == TypePollingDeviceEnum.ModbusIed ||
                device.Type == TypePollingDeviceEnum.Goose ||
                device.Type == TypePollingDeviceEnum.SumInternal)
            {
                ModelToVModelDeviceNumParametersTs(device, heading_device);
                ModelToVModelDeviceNumParametersTsOprosa(device, heading_device);
                ModelToVModelDeviceNumParametersTi(device, heading_device);
                ModelToVModelDeviceNumParametersTu(device, heading_device);
            }
        }

        /// <summary>
        /// IEC 103 and internal summing devices always start TS and TI addressing at 0, whatever is
        /// stored.
        /// </summary>
        public virtual void ModelToVModelDeviceStartAdrTs(Device device, PeldeZa.Devices.Encs.Encs3mV2.Model.Theading_device heading_device)
        {
            // The check uses the runtime class rather than device.Type, so classes derived from
            // these two match as well.
            if (device is Iec103Device || device is SumInternalDevice)
            {
                device.StartAdrTs = 0;
            }
            else
            {
                device.StartAdrTs = heading_device.TC_start_adr;
            }
        }
        public virtual void ModelToVModelDeviceStartAdrTsOprosa(Device device, PeldeZa.Devices.Encs.Encs3mV2.Model.Theading_device heading_device)
        {
            device.StartAdrTsOprosa = heading_device.TCoprosa_start_adr;
        }
        public virtual void ModelToVModelDeviceStartAdrTi(Device device, PeldeZa.Devices.Encs.Encs3mV2.Model.Theading_device heading_device)
        {
            if (device is Iec103Device || device is SumInternalDevice)
            {
                device.StartAdrTi = 0;
            }
            else
            {
                device.StartAdrTi = heading_device.TI_start_adr;
            }
        }
        public virtual void ModelToVModelDeviceStartAdrTu(Device device, PeldeZa.Devices.Encs.Encs3mV2.Model.Theading_device heading_device)
        {
            device.StartAdrTu = heading_device.TU_start_adr;
        }

        public virtual void ModelToVModelDeviceStartAdrParameters(Device device, PeldeZa.Devices.Encs.Encs3mV2.Model.Theading_device heading_device)
        {
            ModelToVModelDeviceStartAdrTs(device, heading_device);
            ModelToVModelDeviceStartAdrTsOprosa(device, heading_device);
            ModelToVModelDeviceStartAdrTi(device, heading_device);
            ModelToVModelDeviceStartAdrTu(device, heading_device);
        }

        /// <summary>
        /// Older models keep the IP on heading_device.IP and newer ones on EthernetDevice.IP. If
        /// neither is present, the IP is left empty.
        /// </summary>
        public virtual void ModelToVModelDeviceIP(Device device, PeldeZa.Devices.Encs.Encs3mV2.Model.Theading_device heading_device)
        {
            // A new IpAddress2 is always created, so device.IP is never null after loading.
            // VModelToModelDeviceIP reads device.IP.IPstring directly.
            device.IP = new IpAddress2();
            if (heading_device.IP != null)
            {
                device.IP.IPstring = heading_device.IP.IPstring;
            }
            else
            {
                if (heading_device.EthernetDevice?.IP != null)
                {
                    device.IP.IPstring = heading_device.EthernetDevice?.IP.IPstring;
                }
            }
        }
        public virtual void ModelToVModelDevicePassword(Device device, PeldeZa.Devices.Encs.Encs3mV2.Model.Theading_device heading_device)
        {
            // The stored password list is assigned as is. VModelToModelDevicePassword later pads
            // or cuts it to exactly eight bytes.
            device.Password = heading_device.password;
        }

        public virtual void ModelToVModelDeviceMain(Device device, PeldeZa.Devices.Encs.Encs3mV2.Model.Theading_device heading_device)
        {
            ModelToVModelDevicePort(device, heading_device);
            ModelToVModelDeviceTimeoutAfterReceive(device, heading_device);
            ModelToVModelDeviceDisablePoll(device, heading_device);
            ModelToVModelDeviceEnable101(device, heading_device);
            ModelToVModelDeviceSynch(device, heading_device);
            ModelToVModelDeviceIec101(device, heading_device);
            ModelToVModelDeviceReserve(device, heading_device);
            if (device.Type == TypePollingDeviceEnum.Iec101Ied ||
                device.Type == TypePollingDeviceEnum.ModbusIed ||
                device.Type == TypePollingDeviceEnum.Iec61850)
            {
                // The stored counts are read before UpdateParameters rebuilds the parameter list,
                // and only for IEC 101, Modbus and IEC 61850 devices at this point.
                ModelToVModelDeviceNumParameters(device, heading_device);
            }
            ModelToVModelDeviceStartAdrParameters(device, heading_device);
            ModelToVModelDeviceIP(device, heading_device);
            ModelToVModelDevicePassword(device, heading_device);
            // Parameters are rebuilt after the counts and start addresses are set, because the
            // parameter list depends on them.
            device.UpdateParameters();
        }
        /// <summary>
        /// Backups go into ListReserveDevices and the rest into ListDevices, in stored order. A
        /// device is recognised as a backup only if its target was already added to ListDevices.
        /// </summary>
        public virtual void ModelToVModelDevices()
        {
            if (reCreate)
            {
                _viewModel.Devices = new ViewModel.Devices(_viewModel);
            }
            else
            {
                _viewModel.Devices.ListDevices.Clear();
                _viewModel.Devices.ListReserveDevices.Clear();
            }
            for (int i = 0; i < _model.heading_devices.Count; i++)
            {
                var heading_device = _model.heading_devices[i];
                // The stored type byte is cast straight to TypePollingDeviceEnum. Saving writes
                // the TypeIndex that the polling-device list gives for the type, or 15 for AVR.
                var device = Encs3mV2Features.CreateDevice((TypePollingDeviceEnum)_model.heading_devices[i].type_device, _viewModel);
                ModelToVModelDeviceMain(device, heading_device);
                // IsReserving has been set by ModelToVModelDeviceReserve inside
                // ModelToVModelDeviceMain, and only when a valid main device was found.
                if (device.IsReserving)
                {
                    _viewModel.Devices.ListReserveDevices.Add(device);
                }
                else
                {
                    _viewModel.Devices.ListDevices.Add(device);
                }
            }
            // The context menu is refreshed once, after both device lists are complete.
            _viewModel.Devices.UpdateDeviceContextMenu();
        }
        #endregion

        #region VModelTModel ViewModelDeviceParameter

        /// <summary>
        /// No TU match stores 65535 as the "no entry" marker. Only the first table then also resets
        /// the visible address to 0.
        /// </summary>
        public virtual void ModelToVModelDeviceParameterTuAddress(ParameterAddress parameter, ushort tu_index, PeldeZa.Devices.Encs.Encs3mV2.Model.Tconvert_adress_TU tu, byte table_index)
        {
            if (tu == null)
            {
                parameter.AddressesRtu[table_index] = 65535;
                if (table_index == 0) parameter.Address = 0;
            }
            else
            {
                parameter.AddressesRtu[table_index] = tu_index;
                parameter.Address = tu.adress_TU;
            }
        }

        /// <summary>
        /// Finds the TU conversion entry for parameter j among this device's entries. Devices with
        /// fixed TU addresses match by address. Later tables match the n-th entry with the same
        /// address to the n-th parameter sharing that address; a parameter with address 0 takes the
        /// first entry that no parameter claims. Otherwise entries pair with parameters by
        /// position. The method returns null when nothing fits.
        /// </summary>
        public virtual PeldeZa.Devices.Encs.Encs3mV2.Model.Tconvert_adress_TU ModelToVModelDeviceParameterTuSpecificFindTU(Device device, System.Collections.Generic.List<ParameterAddress> Parameters, int j, System.Collections.Generic.List<PeldeZa.Devices.Encs.Encs3mV2.Model.Tconvert_adress_TU> ListTu, byte table_index)
        {
            var parameter = Parameters[j];
            if (!device.CanSetTuAddress)
            {
                // The filter is applied to a local copy, so the list the caller passed in is
                // unchanged.
                ListTu = ListTu.Where(p => p.adress_TU == parameter.Address).ToList();
                if (ListTu.Count > 0)
                {
                    return ListTu.First();
                }
            }
            else if (table_index > 0)
            {
                var tus = ListTu.Where(p => p.adress_TU == parameter.Address).ToList();
                if (tus.Count > 0)
                {
                    var paramList = Parameters.Where(p => p.Address == parameter.Address).ToList();
                    // IndexOf gives the parameter's rank among parameters with the same address.
                    // Example: three parameters and two TU entries with address 5 give entries 0
                    // and 1 to the first two parameters, and the third gets none.
                    var index = paramList.IndexOf(parameter);

                    if (tus.Count > index)
                    {
                        return tus[index < 0 ? 0 : index];
                    }
                }
                else if (parameter.Address == 0)
                {
                    for (int i = 0; i < ListTu.Count; i++)
                    {
                        // An entry counts as unclaimed when no parameter of this device has its
                        // address.
                        var empTu = Parameters.Where(p => p.Address == ListTu[i].adress_TU).ToList();
                        if (empTu.Count == 0)
                        {
                            return ListTu[i];
                        }
                    }
                }
            }
            else
            {
                // In the first table with settable addresses, parameter j takes this device's j-th
                // TU entry.
                if (ListTu.Count > j) { return ListTu[j]; }
            }
            return null;
        }

        public virtual void ModelToVModelDeviceParameterTuSpecific(Device device, System.Collections.Generic.List<ParameterAddress> Parameters, int j, ObservableCollection<PeldeZa.Devices.Encs.Encs3mV2.Model.Tconvert_adress_TU> convert_adress, byte table_index)
        {
            var parameter = Parameters[j];
            // A device's TU entries are those whose lokal_adr equals its DeviceIndex, which is
            // what VModelToModelDeviceParametersTuParameterMain writes.
            var ListTu = convert_adress.Where(p => p.lokal_adr == device.DeviceIndex).ToList();
            var tu = ModelToVModelDeviceParameterTuSpecificFindTU(device, Parameters, j, ListTu, table_index);
            // When tu is null, IndexOf returns -1 and the cast gives 65535. The next call ignores
            // that value in the null case.
            ushort index = (ushort)convert_adress.IndexOf(tu);
            // The computed position is stored in AddressesRtu, which the save side uses to write
            // this entry back to the same slot.
            ModelToVModelDeviceParameterTuAddress(parameter, index, tu, table_index);
            // TU parameters are enabled on every channel after loading, whether or not an entry
            // was found.
            parameter.ChannelAddresses.ForEach(c => c.Enable = true);
        }
        public virtual void ModelToVModelDeviceParameterTu(Device device, System.Collections.Generic.List<ParameterAddress> Parameters, int j)
        {
            // Table index 0 selects the main TU conversion table and AddressesRtu slot 0.
            ModelToVModelDeviceParameterTuSpecific(device, Parameters, j, _model.convert_table_TU.convert_adress_TU, 0);
        }

        /// <summary>
        /// The order matters: group lookup reads AddressesRtu[0], so the address must be set first.
        /// </summary>
        public virtual void ModelToVModelDeviceParameter(ParameterAddress parameter, PeldeZa.Devices.Encs.Encs3mV2.Model.Tconvert_table convertTable, System.Collections.Generic.List<byte> groups, int index_sum)
        {
            ModelToVModelDeviceParameterAddress(parameter, convertTable, index_sum);
            ModelToVModelDeviceParameterGroup(parameter, groups);
            ModelToVModelDeviceParameterChannelsEnable(parameter, convertTable, index_sum);
        }

        public virtual void ModelToVModelDeviceParameterTi(System.Collections.Generic.List<ParameterAddress> Parameters, int parameterIndex, int indexTI)
        {
            ModelToVModelDeviceParameter(Parameters[parameterIndex], _model.convert_table_TI, _model.groupTI_parameters, indexTI);
        }
        public virtual void ModelToVModelDeviceParameterTsOprosa(ParameterAddress parameter, PeldeZa.Devices.Encs.Encs3mV2.Model.Tconvert_table convertTable, int index_sum)
        {
            ModelToVModelDeviceParameterAddress(parameter, convertTable, index_sum);
            // TS-polling parameters always get the last group, which is the TS-polling group,
            // instead of a lookup in a group table.
            parameter.SetGroupWithoutUpdate(_viewModel.GroupsSettings.Groups.Last());
            ModelToVModelDeviceParameterChannelsEnable(parameter, convertTable, index_sum);
        }

        public virtual void ModelToVModelDeviceParameterAddress(ParameterAddress parameter, PeldeZa.Devices.Encs.Encs3mV2.Model.Tconvert_table convertTable, int index_sum)
        {
            // Only RTU slot 0 is filled from the row. The row is indexed without a bound check, so
            // the table must hold index_sum rows.
            parameter.AddressesRtu[0] = convertTable.convert_adress_mask[index_sum].adress;
        }

        public virtual void ModelToVModelDeviceParameterGroupIed101(ParameterAddress parameter, System.Collections.Generic.List<byte> groups)
        {
            if (parameter.Group != null)
            {
                parameter.Group = null;
            }
        }

        /// <summary>
        /// groups[] holds a one-based group number for each RTU address, and 0 means no group. The
        /// bound Count - 1 excludes the trailing TS-polling group. For example, a stored value of 2
        /// selects Groups[1].
        /// </summary>
        public virtual void ModelToVModelDeviceParameterGroupAny(ParameterAddress parameter, System.Collections.Generic.List<byte> groups)
        {
            int groupIndex = (parameter.AddressesRtu[0] != 65535 && parameter.AddressesRtu[0] < groups.Count) ? groups[parameter.AddressesRtu[0]] : 0;
            Group group = (groupIndex == 0 || groupIndex > _viewModel.GroupsSettings.Groups.Count - 1) ? null : _viewModel.GroupsSettings.Groups[groupIndex - 1];
            parameter.SetGroupWithoutUpdate(group);
        }
        public virtual void ModelToVModelDeviceParameterGroup(ParameterAddress parameter, System.Collections.Generic.List<byte> groups)
        {
            // IEC 101 IED parameters never carry a group here.
            if (parameter.ParentDevice.Type == TypePollingDeviceEnum.Iec101Ied)
            {
                // The IEC 101 branch ignores the groups table and only clears a group that is
                // already set.
                ModelToVModelDeviceParameterGroupIed101(parameter, groups);
            }
            else
            {
                ModelToVModelDeviceParameterGroupAny(parameter, groups);
            }
        }

        /// <summary>
        /// A mask entry is needed for every current channel. When index_sum lies past the end of
        /// the table, the channels keep their current flags.
        /// </summary>
        public virtual void ModelToVModelDeviceParameterChannelsEnable(ParameterAddress parameter, PeldeZa.Devices.Encs.Encs3mV2.Model.Tconvert_table convertTable, int index_sum)
        {
            for (int i = 0; i < _viewModel.ChannelsSetting.Channels.Count; i++)
            {
                if (index_sum < convertTable.convert_adress_mask.Count)
                {
                    // The mask must hold an entry for every current channel. The save side always
                    // writes 16 entries per row.
                    parameter.ChannelAddresses[i].Enable = Convert.ToBoolean(convertTable.convert_adress_mask[index_sum].mask[i]);
                }
            }
        }

        /// <summary>
        /// Unlimited devices consume one table entry per counted parameter, stopping once the
        /// shared TC index passes 4096. The TI and TU variants stop past 8192 and 2048.
        /// </summary>
        public virtual void ModelToVModelDeviceParametersIec101IedTs(Device device, ref int indexTC, ref int indexTI, ref int indexTU, ref int indexSP)
        {
            // The list must hold at least NumTs TS parameters, because entries are read by j up to
            // that count.
            var Parameters = device.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Ts).ToList();
            for (int j = 0; j < device.NumTs; j++)
            {
                // The check runs before each read, so index 4096 is still read and the loop stops
                // only when the shared index reaches 4097.
                if (indexTC>4096) break;
                // Each TS row takes its group from groupTC_parameters at the row's own RTU
                // address.
                ModelToVModelDeviceParameter(Parameters[j], _model.convert_table_TC, _model.groupTC_parameters, indexTC);
                indexTC++;
            }
        }
        public virtual void ModelToVModelDeviceParameterIec101IedTi(System.Collections.Generic.List<ParameterAddress> Parameters, int j, int indexTI)
        {
            ModelToVModelDeviceParameter(Parameters[j], _model.convert_table_TI, _model.groupTI_parameters, indexTI);
        }

        public virtual void ModelToVModelDeviceParametersIec101IedTi(Device device, ref int indexTC, ref int indexTI, ref int indexTU, ref int indexSP)
        {
            var Parameters = device.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Ti).ToList();
            for (int j = 0; j < device.NumTi; j++)
            {
                if (indexTI>8192) break;
                ModelToVModelDeviceParameterIec101IedTi(Parameters, j, indexTI);
                indexTI++;
            }
        }


        public virtual void ModelToVModelDeviceParametersIec101IedTu(Device device, ref int indexTC, ref int indexTI, ref int indexTU, ref int indexSP)
        {
            var Parameters = device.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Tu).ToList();
            for (int j = 0; j < device.NumTu; j++)
            {
                if (indexTU>2048) break;
                // For TU the running index only caps the count. The entry itself is found by
                // device and address, not by indexTU.
                ModelToVModelDeviceParameterTu(device, Parameters, j);
                indexTU++;
            }
        }

        public virtual void ModelToVModelDeviceParametersIec101Ied(Device device, ref int indexTC, ref int indexTI, ref int indexTU, ref int indexSP)
        {
            // TS, TI and TU are read in that order, each advancing only its own shared counter.
            ModelToVModelDeviceParametersIec101IedTs(device, ref indexTC, ref indexTI, ref indexTU, ref indexSP);
            ModelToVModelDeviceParametersIec101IedTi(device, ref indexTC, ref indexTI, ref indexTU, ref indexSP);
            ModelToVModelDeviceParametersIec101IedTu(device, ref indexTC, ref indexTI, ref indexTU, ref indexSP);
        }

        /// <summary>
        /// Only parameters whose select_TC flag is 1 take a table row, so the running index
        /// advances only for selected ones. This matches the save side, which writes rows only for
        /// parameters in use.
        /// </summary>
        public virtual void ModelToVModelDeviceParametersAnyTs(Device device, PeldeZa.Devices.Encs.Encs3mV2.Model.Theading_device heading_device, ref int indexTC, ref int indexTI, ref int indexTU, ref int indexSP)
        {
            var Parameters = device.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Ts).ToList();
            for (int j = 0; j < Parameters.Count; j++)
            {
                // The loop also stops at the end of select_TC. Example: flags 1, 0, 1 give
                // parameters 0 and 2 the rows at indexTC and indexTC + 1.
                if ((indexTC > 4096) || j >= heading_device.select_TC.Count) break;
                if (heading_device.select_TC[j] == 1)
                {
                    ModelToVModelDeviceParameter(Parameters[j], _model.convert_table_TC, _model.groupTC_parameters, indexTC);
                    indexTC++;
                }
            }
        }

        public virtual void ModelToVModelDeviceParametersAnyTi(Device device, PeldeZa.Devices.Encs.Encs3mV2.Model.Theading_device heading_device, ref int indexTC, ref int indexTI, ref int indexTU, ref int indexSP)
        {
            var Parameters = device.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Ti).ToList();
            for (int j = 0; j < Parameters.Count; j++)
            {
                if ((indexTI > 8192) || j >= heading_device.select_TI.Count) break;
                if (heading_device.select_TI[j] == 1)
                {
                    ModelToVModelDeviceParameterTi(Parameters, j, indexTI);
                    indexTI++;
                }
            }
        }

        public virtual void ModelToVModelDeviceParametersAnyTu(Device device, ref int indexTC, ref int indexTI, ref int indexTU, ref int indexSP)
        {
            var Parameters = device.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Tu).ToList();
            for (int j = 0; j < Parameters.Count; j++)
            {
                if (indexTU>2048) break;
                ModelToVModelDeviceParameterTu(device, Parameters, j);
                indexTU++;
            }
        }


        public virtual void ModelToVModelDeviceParametersAny(Device device, PeldeZa.Devices.Encs.Encs3mV2.Model.Theading_device heading_device, ref int indexTC, ref int indexTI, ref int indexTU, ref int indexSP)
        {
            ModelToVModelDeviceParametersAnyTs(device, heading_device, ref indexTC, ref indexTI, ref indexTU, ref indexSP);
            ModelToVModelDeviceParametersAnyTi(device, heading_device, ref indexTC, ref indexTI, ref indexTU, ref indexSP);
            ModelToVModelDeviceParametersAnyTu(device, ref indexTC, ref indexTI, ref indexTU, ref indexSP);
        }

        public virtual void ModelToVModelDeviceParametersMainAny(Device device, PeldeZa.Devices.Encs.Encs3mV2.Model.Theading_device heading_device, ref int indexTC, ref int indexTI, ref int indexTU, ref int indexSP)
        {
            // Unlimited devices walk the counts stored in their header. The others walk their own
            // parameter lists filtered by the stored selection flags.
            if (device.IsUnLimitedParameters)
            {
                ModelToVModelDeviceParametersIec101Ied(device, ref indexTC, ref indexTI, ref indexTU, ref indexSP);
            }
            else
            {
                ModelToVModelDeviceParametersAny(device, heading_device, ref indexTC, ref indexTI, ref indexTU, ref indexSP);
            }

        }

        /// <summary>
        /// The indexes are shared across all devices, so each device's rows follow the previous
        /// device's rows in the flat tables. Because view devices exclude backups while
        /// heading_devices includes them, reserveCount skips stored backup entries to keep the i-th
        /// view device paired with its own header.
        /// </summary>
        public virtual void ModelToVModelDeviceParametersMain(ref int indexTC, ref int indexTI, ref int indexTU, ref int indexSP, ref int indexTC_opr)
        {
            byte reserveCount = 0;
            for (int i = 0; i < _viewModel.Devices.ListDevices.Count; i++)
            {
                var device = _viewModel.Devices.ListDevices[i];
                for (int j = i+reserveCount; j < _model.heading_devices.Count; j++)
                {
                    // Each header that reports reserving for its position is skipped by raising
                    // reserveCount. The first header that does not is paired with view device i.
                    if (_model.heading_devices[i + reserveCount].IsReserving(i + reserveCount))
                    {
                        reserveCount++;
                    }
                    else break;
                }
                // The paired header must exist, so heading_devices must hold at least i +
                // reserveCount + 1 entries.
                var heading_device = _model.heading_devices[i + reserveCount];
                ModelToVModelDeviceParametersMainAny(device, heading_device, ref indexTC, ref indexTI, ref indexTU, ref indexSP);
                // The first used TS-polling parameter takes one row in the TC_opr table per
                // device, unless TS polling is disabled. Main devices come first, then backups,
                // then extra IEC 101 rows, mirroring the save order.
                if (!device.DisableTsOprosa)
                {
                    // Only parameters in use are counted. The first one takes the device's own
                    // row, matching VModelToModelDeviceParametersTsOprosa.
                    var parameterTsOprosa = device.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.TsOprosa).Where(p => p.IsUse).ToList();
                    if (parameterTsOprosa.Count > 0)
                    {
                        ModelToVModelDeviceParameterTsOprosa(parameterTsOprosa[0], _model.convert_table_TC_opr, indexTC_opr);
                        indexTC_opr++;
                    }
                }
            }
        }

        public virtual void ModelToVModelDeviceParametersReserve(ref int indexTC_opr)
        {
            // Backups are read in ListReserveDevices order, the same order
            // VModelToModelParametersReserve writes them.
            for (int i = 0; i < _viewModel.Devices.ListReserveDevices.Count; i++)
            {
                var device = _viewModel.Devices.ListReserveDevices[i];
                if (!device.DisableTsOprosa)
                {
                    var parameterTsOprosa = device.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.TsOprosa).Where(p => p.IsUse).ToList();
                    if (parameterTsOprosa.Count > 0)
                    {
                        ModelToVModelDeviceParameterTsOprosa(parameterTsOprosa[0], _model.convert_table_TC_opr, indexTC_opr);
                        indexTC_opr++;
                    }
                }
            }
        }

        public virtual void ModelToVModelDeviceParametersTsOprosa(ref int indexTC_opr)
        {
            for (int i = 0; i < _viewModel.Devices.ListDevices.Count; i++)
            {
                // Extra TS-polling rows are read only for IEC 101 IED devices, with NumTsOprosa as
                // the count.
                if (_viewModel.Devices.ListDevices[i].Type == TypePollingDeviceEnum.Iec101Ied)
                {
                    var device = _viewModel.Devices.ListDevices[i];
                    var parameterTsOprosa = device.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.TsOprosa).Where(p => p.IsUse).ToList();
                    if (parameterTsOprosa.Count > 0)
                    {
                        // Example: NumTsOprosa 3 with the device's own row present reads
                        // parameters 1 to 3. Four used parameters on save give num_TCoprosa 3, so
                        // the counts match.
                        for (int j = 0; j < device.NumTsOprosa; j++)
                        {
                            // When the device's own TS-polling row was already read, the extra
                            // rows start at parameter 1 rather than 0.
                            ModelToVModelDeviceParameterTsOprosa(parameterTsOprosa[j + (byte)(!device.DisableTsOprosa ? 1 : 0)], _model.convert_table_TC_opr, indexTC_opr);
                            indexTC_opr++;
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Address checks are switched off while parameters load, because intermediate states would
        /// raise false conflicts. One full check runs at the end.
        /// </summary>
        public virtual void ModelToVModelDeviceParameters()
        {
            // Every counter starts at 0, so each flat table is walked once from its first row.
            int indexTC = 0;
            int indexTI = 0;
            int indexTU = 0;
            int indexSP = 0;
            int indexTC_opr = 0;
            if (reCreate)
            {
                _viewModel.ChannelsAdressing = new ChannelsAdressing(_viewModel);
            }
            else
            {
                _viewModel.ChannelsAdressing.ParametersAdressing.Clear();
            }
            _viewModel.ChannelsAdressing.ListChannelName.Clear();
            // Channel names are copied before parameters load, so the addressing columns follow
            // the final channel order.
            _viewModel.ChannelsSetting.Channels.Select(c => c.Name).ForEach(n => _viewModel.ChannelsAdressing.ListChannelName.Add(n));
            _viewModel.ChannelsAdressing.NotCheckAddresses = true;
            ModelToVModelDeviceParametersMain(ref indexTC, ref indexTI, ref indexTU, ref indexSP, ref indexTC_opr);
            ModelToVModelDeviceParametersReserve(ref indexTC_opr);
            ModelToVModelDeviceParametersTsOprosa(ref indexTC_opr);
            // Parameters are updated while NotCheckAddresses is still true, so only the single
            // check that follows runs.
            _viewModel.ChannelsAdressing.UpdateParameters();
            _viewModel.ChannelsAdressing.NotCheckAddresses = false;
            _viewModel.ChannelsAdressing.CheckAllAddressing();
        }
        #endregion

        #endregion

        #region VModelToModel

        /**********************************    ViewModelToModel    **********************************/

        public virtual void VModelToModel(Encs3mV2ViewModel viewModel)
        {
            // Devices must be written before parameters, since the TU table stores device indexes.
            // The TS-polling group is written separately from the ordinary groups.
            VModelToModelVersion();
            // The LAN addresses are written before the flags, but each section builds its own
            // records, so most of these steps do not depend on each other.
            VModelToModelMyIP();
            VModelToModelGlobalEnableDisable();
            VModelToModelPassword();
            VModelToModelInfoString();
            VModelToModelNetBios();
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
        }
        public virtual void VModelToModelVersion()
        {
            _model.deviceInfo = _viewModel.deviceInfo;
            // The raw deviceInfo record comes from the view, and its version and ID are then
            // overwritten, so values in deviceInformation win over the raw record.
            _model.deviceInfo.version = _viewModel.deviceInformation.firmwareVersion;
            _model.deviceInfo.DeviceID = _viewModel.deviceInformation.deviceId;
            _model.SerialNumber = _viewModel.deviceInformation.serialNumber;
        }
        public virtual void VModelToModelMyIP()
        {
            // Exactly two LAN addresses are always written. A missing LAN is written as an empty
            // address.
            _model.MyIP = new System.Collections.Generic.List<IpAddress2>();
            for (int i = 0; i < 2; i++)
            {
                var ip = new IpAddress2();
                // A LAN missing from the view leaves its address object with only the default
                // string.
                if (_viewModel.NetWorkLans.ListNetWorkLans.Count > i)
                {
                    ip.IPstring = _viewModel.NetWorkLans.ListNetWorkLans[i].MyIP.IPstring;
                }
                _model.MyIP.Add(ip);
            }
            
        }
        public virtual void VModelToModelGlobalEnableDisableTime()
        {

            // The enum is cast back to the byte that ModelToVModelCommon cast from.
            _model.EnableDisable.select_GPS_104 = (byte)_viewModel.Common.TimeSource;
        }
        public virtual void VModelToModelGlobalEnableDisableReserving()
        {
        }
        /// <summary>
        /// This requires at least two LAN entries in the view, since both are indexed directly.
        /// </summary>
        public virtual void VModelToModelGlobalEnableDisableMain()
        {
            // The loop writes the ...1 fields for the first LAN and the ...2 fields for the
            // second.
            for (int i = 0; i < 2; i++)
            {
                /*NetBios*/
                if (i == 0)
                {
                    _model.EnableDisable.IP_ENABLE_NBNS1 = Convert.ToByte(_viewModel.NetWorkLans.ListNetWorkLans[i].EnableNetBiosName);
                }
                else if (i == 1)
                {
                    _model.EnableDisable.IP_ENABLE_NBNS2 = Convert.ToByte(_viewModel.NetWorkLans.ListNetWorkLans[i].EnableNetBiosName);
                }
                /*DefaultName*/
                if (i == 0)
                {
                    _model.EnableDisable.IP_DEFAULT_NAME1 = Convert.ToByte(_viewModel.NetWorkLans.ListNetWorkLans[i].DefaultNetBiosName);
                }
                else if (i == 1)
                {
                    _model.EnableDisable.IP_DEFAULT_NAME2 = Convert.ToByte(_viewModel.NetWorkLans.ListNetWorkLans[i].DefaultNetBiosName);
                }
                /*Dhcp*/
                if (i == 0)
                {
                    _model.EnableDisable.IP_ENABLE_DHCP1 = Convert.ToByte(_viewModel.NetWorkLans.ListNetWorkLans[i].EnableDHCP);
                }
                else if (i == 1)
                {
                    _model.EnableDisable.IP_ENABLE_DHCP2 = Convert.ToByte(_viewModel.NetWorkLans.ListNetWorkLans[i].EnableDHCP);
                }
            }
        }

        public virtual void VModelToModelGlobalEnableDisable()
        {
            // A fresh EnableDisable record is built so no flags are carried over from a previously
            // loaded model.
            _model.EnableDisable = new TGlobalEnableDisable();
            VModelToModelGlobalEnableDisableTime();
            VModelToModelGlobalEnableDisableReserving();
            VModelToModelGlobalEnableDisableMain();
        }
        public virtual void VModelToModelPassword()
        {
            _model.password = _viewModel.Common.Password;
        }
        public virtual void VModelToModelInfoString()
        {
            _model.info_string = _viewModel.Common.Info;
        }
        public virtual void VModelToModelNetBios()
        {
            // Always two names are written, one per LAN slot, so the load side can index
            // nb_name_lan for both MyIP entries.
            _model.nb_name_lan = new System.Collections.Generic.List<string>();
            for (int i = 0; i < 2; i++)
            {
                if (i < _viewModel.NetWorkLans.ListNetWorkLans.Count)
                {
                    _model.nb_name_lan.Add(_viewModel.NetWorkLans.ListNetWorkLans[i].NetBiosName);
                }
                else
                {
                    // A missing LAN gets a default NetBIOS name with a zero-based suffix, for
                    // example ENCS3M_LAN1 for the second LAN.
                    _model.nb_name_lan.Add(String.Format("ENCS3M_LAN{0}",i));
                }
            }
        }
        /// <summary>
        /// Relies on the two fixed entries built by ModelToVModelIec104: Ethernet at 0 and GPRS at
        /// 1.
        /// </summary>
        public virtual void VModelToModelIec104()
        {
            _model.global_104eth = new Iec104GlobalSettings();
            // Both records are new objects, so only K, W and the three timeouts are carried into
            // the model.
            _model.global_104eth.k = _viewModel.Channels104Settings[0].K;
            _model.global_104eth.w = _viewModel.Channels104Settings[0].W;
            _model.global_104eth.Timeout1 = _viewModel.Channels104Settings[0].T1;
            _model.global_104eth.Timeout2 = _viewModel.Channels104Settings[0].T2;
            _model.global_104eth.Timeout3 = _viewModel.Channels104Settings[0].T3;
            _model.global_104gprs = new Iec104GlobalSettings();
            _model.global_104gprs.k = _viewModel.Channels104Settings[1].K;
            _model.global_104gprs.w = _viewModel.Channels104Settings[1].W;
            _model.global_104gprs.Timeout1 = _viewModel.Channels104Settings[1].T1;
            _model.global_104gprs.Timeout2 = _viewModel.Channels104Settings[1].T2;
            _model.global_104gprs.Timeout3 = _viewModel.Channels104Settings[1].T3;
        }

        public virtual void VModelToModelTuWaitRingModem()
        {
        }
        public virtual void VModelToModelEphemeralPort()
        {
            _model.EPHEMERAL_PORT_START = _viewModel.ClientsSettings.EphemeralPortStart;
            _model.EPHEMERAL_PORT_END = _viewModel.ClientsSettings.EphemeralPortEnd;
        }
        public virtual void VModelToModelChannelEthernet(PeldeZa.Devices.Encs.Encs3mV2.Model.Thead_chanel head_chanel, Channel Channel)
        {
            head_chanel.IP = new IpAddress2();
            // Channel.IP is read without a null check. The load side always creates it, and a
            // newly made channel must have it set too.
            head_chanel.IP.IPstring = Channel.IP.IPstring;
            head_chanel.port = Channel.Port;

            // The port override flag is always set, so the stored channel port is always used.
            head_chanel.enable.overwrite_default_port = 1;
            // The socket state enum is cast back to a byte, the inverse of the cast in
            // ModelToVModelChannelEthernet.
            head_chanel.enable.active_socket = (byte)Channel.SocketState;
        }

        public virtual void VModelToModelChannelIec101Len(PeldeZa.Devices.Encs.Encs3mV2.Model.Thead_chanel head_chanel, Channel Channel)
        {
            // A fresh tuning record replaces whatever the link tuning would otherwise hold, since
            // the whole link record was rebuilt just before.
            head_chanel.chanel_tuning.tuning = new Ttuning();
            head_chanel.chanel_tuning.Len_of_chanel_adress = Convert.ToByte(Channel.LenChannelAddress);

            // For the interface with EnumIndex 0, the ASDU, COT and element address lengths are
            // forced to 1. For other interfaces they come from the view.
            if (Channel.InterfacePort != null && Channel.InterfacePort.EnumIndex == 0)
            {
                
                // These three lengths are forced to 1 for the EnumIndex 0 interface whatever the
                // view flags show, so the view values are not saved for it.
                head_chanel.chanel_tuning.Len_of_ASDU_adress = 1;
                head_chanel.chanel_tuning.Len_of_COT = 1;
                head_chanel.chanel_tuning.Len_of_element_adress = 1;
            }
            else
            {
                head_chanel.chanel_tuning.Len_of_ASDU_adress = Convert.ToByte(Channel.LenAsduAddress);
                head_chanel.chanel_tuning.Len_of_COT = Convert.ToByte(Channel.LenCOT);
                head_chanel.chanel_tuning.Len_of_element_adress = Convert.ToByte(Channel.LenElementAddress);
            }
        }
        public virtual void VModelToModelChannelIec101(PeldeZa.Devices.Encs.Encs3mV2.Model.Thead_chanel head_chanel, Channel Channel)
        {
            // The link record is rebuilt on every save, so only the fields set in this step and in
            // VModelToModelChannelIec101Len are written.
            head_chanel.chanel_tuning = new Tlink_tuning();
            head_chanel.chanel_tuning.address_device = Channel.ChannelAddress;
            head_chanel.chanel_tuning.ASDU_address = Channel.AsduAddress;
            VModelToModelChannelIec101Len(head_chanel, Channel);
            head_chanel.enable.NT = Convert.ToByte(Channel.NT);
            head_chanel.enable.IV = Convert.ToByte(Channel.IV);
        }
        public virtual void VModelToModelChannelAllowDirectTu(PeldeZa.Devices.Encs.Encs3mV2.Model.Thead_chanel head_chanel, Channel Channel)
        {
            
        }
        public virtual void VModelToModelChannelAllow(PeldeZa.Devices.Encs.Encs3mV2.Model.Thead_chanel head_chanel, Channel Channel)
        {
            
            head_chanel.enable.enable_TU = Convert.ToByte(Channel.EnableTU);
            
            VModelToModelChannelAllowDirectTu(head_chanel, Channel);
            head_chanel.enable.enable_programming = Convert.ToByte(Channel.EnableProgramming);
            head_chanel.enable.enable_synh_time = Convert.ToByte(Channel.EnableSynhTime);
            head_chanel.enable.enable_sverhadaptive = Convert.ToByte(Channel.EnableSverhadaptive);
        }
        public virtual void VModelToModelChannelInterface(PeldeZa.Devices.Encs.Encs3mV2.Model.Thead_chanel head_chanel, Channel Channel)
        {

            // A port index is stored only for the interface with EnumIndex 0; every other
            // interface is stored as 0.
            head_chanel.enable.Select_port = (byte)((Channel.InterfacePort!=null) && Channel.InterfacePort.EnumIndex == 0 ? Channel.InterfacePort.Index : 0);
        }
        public virtual void VModelToModelChannelProtocol(PeldeZa.Devices.Encs.Encs3mV2.Model.Thead_chanel head_chanel, Channel Channel)
        {
            // A channel with no protocol is stored with protocol index 0.
            head_chanel.enable.select_protocol = (byte)((Channel.Protocol!=null)? Channel.Protocol.Index :0);
        }
        public virtual void VModelToModelChannelAlgoritms(PeldeZa.Devices.Encs.Encs3mV2.Model.Thead_chanel head_chanel, Channel Channel)
        {
            // The negation mirrors ModelToVModelChannelAlgoritms, so a view value of true writes
            // 0.
            head_chanel.enable.Disable_background_TI = Convert.ToByte(!Channel.DisableBackgroundTi);
            head_chanel.enable.Disable_background_TC = Convert.ToByte(!Channel.DisableBackgroundTs);
            head_chanel.enable.Enable_compress_tx_algoritm = Convert.ToByte(Channel.EnableCompressTxAlgoritm);
            head_chanel.enable.enable_adaptive_tc_oprosa = Convert.ToByte(Channel.EnableAdaptiveTsOprosa);
        }

        public virtual void VModelToModelChannelAddressing(PeldeZa.Devices.Encs.Encs3mV2.Model.Thead_chanel head_chanel, Channel Channel)
        {
            head_chanel.start_adress_TC = Channel.StartAdressTs;
            head_chanel.start_adress_TI = Channel.StartAdressTi;
            head_chanel.start_adress_TC_oprosa = Channel.StartAdressTsOprosa;
            head_chanel.start_adress_TU = Channel.StartAdressTu;
        }

        public virtual void VModelToModelChannelMain(PeldeZa.Devices.Encs.Encs3mV2.Model.Thead_chanel head_chanel, Channel Channel)
        {
            VModelToModelChannelEthernet(head_chanel, Channel);
            VModelToModelChannelIec101(head_chanel, Channel);
            VModelToModelChannelAllow(head_chanel, Channel);
            VModelToModelChannelInterface(head_chanel, Channel);
            VModelToModelChannelProtocol(head_chanel, Channel);
            VModelToModelChannelAlgoritms(head_chanel, Channel);
            VModelToModelChannelAddressing(head_chanel, Channel);
        }
        /// <summary>
        /// Only existing view channels are written, up to 16, and every written channel is marked
        /// enabled. Masks elsewhere are padded to 16 entries regardless.
        /// </summary>
        public virtual void VModelToModelChannels()
        {
            // Disabled channels never reach the view, so the saved list holds only enabled
            // channels, all marked enabled.
            _model.head_chanels = new System.Collections.Generic.List<Thead_chanel>();
            for (int i = 0; i < Model.Encs3mV2Constants.channel_number; i++)
            {
                if (i < _viewModel.ChannelsSetting.Channels.Count)
                {
                    // Entries are appended in order without gaps, so index i both adds and then
                    // finds the same header.
                    _model.head_chanels.Add(new Thead_chanel());
                    var Channel = _viewModel.ChannelsSetting.Channels[i];
                    var head_chanel = _model.head_chanels[i];
                    // The enable record is created before the main step, because every channel
                    // step writes its flags into it.
                    head_chanel.enable = new TEnableDisable();
                    VModelToModelChannelMain(head_chanel, Channel);
                    _model.head_chanels[i].enable.disable_chanel = 0;
                }
            }
        }
        public virtual void VModelToModelUartBaudrate(PeldeZa.Devices.Encs.Encs3mV2.Model.TXR16L788_config uart_rom, AsyncPort AsyncPort)
        {
            uart_rom.baudrate = AsyncPort.Baudrate;
        }

        public virtual void VModelToModelUartParity(PeldeZa.Devices.Encs.Encs3mV2.Model.TXR16L788_config uart_rom, AsyncPort AsyncPort)
        {
            // Example: Even gives parity_enable 1 and even_parity 1, Odd gives 1 and 0, and None
            // gives 0 and 0.
            uart_rom.option.parity_enable = Convert.ToByte(AsyncPort.Parity!= DeviceParityEnum.None);
            uart_rom.option.even_parity = Convert.ToByte(AsyncPort.Parity == DeviceParityEnum.Even);
        }

        public virtual void VModelToModelUartSynch(PeldeZa.Devices.Encs.Encs3mV2.Model.TXR16L788_config uart_rom, AsyncPort AsyncPort)
        {
            if (uart_rom.option == null)
            {
                uart_rom.option = new TXR16L788_config_option();
            }
            uart_rom.option.send_synh_on_port = Convert.ToByte(AsyncPort.Synch);
        }

        public virtual void VModelToModelUartRs485Delay(PeldeZa.Devices.Encs.Encs3mV2.Model.TXR16L788_config uart_rom, AsyncPort AsyncPort)
        {
            uart_rom.RS485_delay = AsyncPort.Rs485Delay;
        }

        public virtual void VModelToModelUartRxTrg(PeldeZa.Devices.Encs.Encs3mV2.Model.TXR16L788_config uart_rom, AsyncPort AsyncPort)
        {
            uart_rom.RxTRG = AsyncPort.RxTrg;
        }
        public virtual void VModelToModelUart(PeldeZa.Devices.Encs.Encs3mV2.Model.TXR16L788_config uart_rom, AsyncPort AsyncPort)
        {
            // A fresh option record is created before the parity and sync fields are written, so
            // the null check in the sync step never fires on this path.
            uart_rom.option = new PeldeZa.Devices.Encs.Encs3mV2.Model.TXR16L788_config_option();
            // Fields are written in the same order the load side reads them, starting with the
            // baud rate.
            VModelToModelUartBaudrate(uart_rom, AsyncPort);
            VModelToModelUartParity(uart_rom, AsyncPort);
            VModelToModelUartSynch(uart_rom, AsyncPort);
            VModelToModelUartRs485Delay(uart_rom, AsyncPort);
            VModelToModelUartRxTrg(uart_rom, AsyncPort);
        }
        public virtual void VModelToModelUarts()
        {
            _model.uart_roms = new System.Collections.Generic.List<PeldeZa.Devices.Encs.Encs3mV2.Model.TXR16L788_config>();
            // Ten UART records are always written. Records beyond the view's port count stay at
            // their defaults.
            for (int i = 0; i < Model.Encs3mV2Constants.uart_number; i++)
            {
                // Each record is added before the check, so ports missing from the view still
                // occupy their slots with default values.
                _model.uart_roms.Add(new PeldeZa.Devices.Encs.Encs3mV2.Model.TXR16L788_config());
                if (i < _viewModel.AsyncPorts.ListAsyncPorts.Count)
                {
                    VModelToModelUart(_model.uart_roms[i], _viewModel.AsyncPorts.ListAsyncPorts[i]);
                }
                    
            }
        }
        public virtual void VModelToModelUdpPortMac(PeldeZa.Devices.Encs.Encs3mV2.Model.TPORT_udp udp, UdpPort udpPort)
        {
            udp.MAC_broadcast = new MAC_adr();
            // A null MAC in the view is replaced with an empty object before reading, so this step
            // changes the view port as well.
            if (udpPort.MAC_broadcast == null) udpPort.MAC_broadcast = new MAC_adr();
            udp.MAC_broadcast.MACstring = udpPort.MAC_broadcast.MACstring;
        }
        public virtual void VModelToModelUdpPortVlan(PeldeZa.Devices.Encs.Encs3mV2.Model.TPORT_udp udp, UdpPort udpPort)
        {
            udp.use_vlan = Convert.ToByte(udpPort.UseVlan);
            udp.VLAN = udpPort.Vlan;
        }
        public virtual void VModelToModelUdpPortIp(PeldeZa.Devices.Encs.Encs3mV2.Model.TPORT_udp udp, UdpPort udpPort)
        {
            udp.IP_broadcast = new IpAddress2();
            if (udpPort.IP_broadcast == null) udpPort.IP_broadcast = new IpAddress2();
                udp.IP_broadcast.IPstring = udpPort.IP_broadcast.IPstring;
        }
        public virtual void VModelToModelUdpPortPortOpros(PeldeZa.Devices.Encs.Encs3mV2.Model.TPORT_udp udp, UdpPort udpPort)
        {
            udp.udp_remote_port_opros = udpPort.RemotePort;
            udp.udp_local_port_opros = udpPort.LocalPort;
        }
        public virtual void VModelToModelUdpPortSynh(PeldeZa.Devices.Encs.Encs3mV2.Model.TPORT_udp udp, UdpPort udpPort)
        {
            udp.send_synh_on_port = Convert.ToByte(udpPort.Synhronization);
        }
        public virtual void VModelToModelUdpPort(PeldeZa.Devices.Encs.Encs3mV2.Model.TPORT_udp udp, UdpPort udpPort)
        {
            VModelToModelUdpPortMac(udp, udpPort);
            VModelToModelUdpPortVlan(udp, udpPort);
            VModelToModelUdpPortIp(udp, udpPort);
            VModelToModelUdpPortPortOpros(udp, udpPort);
            VModelToModelUdpPortSynh(udp, udpPort);
        }

        public virtual void VModelToModelUdp()
        {
            // Port_udp is rebuilt on every save, so no earlier UDP record carries over.
            _model.Port_udp = new System.Collections.Generic.List<TPORT_udp>();
            // Two UDP records are always written; a missing view port leaves its record at
            // defaults.
            for (int i = 0; i < 2; i++)
            {
                // Each record is added before the check, so the model always holds both entries
                // that ModelToVModelUdp reads.
                _model.Port_udp.Add(new TPORT_udp());
                var udp = _model.Port_udp[i];
                if (i < _viewModel.UdpPorts.ListUdpPorts.Count)
                {
                    var udpPort = _viewModel.UdpPorts.ListUdpPorts[i];
                    VModelToModelUdpPort(udp, udpPort);
                }
            }
        }
        /*Интервал опроса статуса устройства*/
        public virtual void VModelToModelCommonAskTime()
        {
            _model.common_ask_time = _viewModel.Common.CommonAskTime;
        }

        #region  ModelToViewModelDevice
        public virtual void VModelToModelDevicePort(PeldeZa.Devices.Encs.Encs3mV2.Model.Theading_device heading_device, Device device)
        {
            // An unknown port is stored as 0.
            var portList = Encs3mV2Features.GetListDeviceInterfacePort(_viewModel, device);
            // IndexOf finds the device's selected Port in that list, and the stored byte is that
            // entry's Index, not its list position.
            var index = portList.IndexOf(device.Port);
            heading_device.port.Port = (byte)(index >= 0 ? portList[index].Index : 0);
        }
        public virtual void VModelToModelDeviceTimeoutAfterReceive(PeldeZa.Devices.Encs.Encs3mV2.Model.Theading_device heading_device, Device device)
        {
            heading_device.port.timeout_after_receive = device.TimeoutAfterReceiveModel;
        }

        public virtual void VModelToModelDeviceDisablePoll(PeldeZa.Devices.Encs.Encs3mV2.Model.Theading_device heading_device, Device device)
        {
            heading_device.port.disable_opros = Convert.ToByte(device.DisablePoll);
        }

        public virtual void VModelToModelDeviceEnable101(PeldeZa.Devices.Encs.Encs3mV2.Model.Theading_device heading_device, Device device)
        {
            heading_device.port.enable101 = Convert.ToByte(device.Enable101);
        }

        public virtual void VModelToModelDeviceType(PeldeZa.Devices.Encs.Encs3mV2.Model.Theading_device heading_device, Device device)
        {
            // The AVR type is always stored as type code 15. Other types are looked up in the
            // polling device list, which must contain the type or First() throws.
            if (device.Type == TypePollingDeviceEnum.Avr)
            {
                // Type code 15 is written for AVR without looking it up in the polling-device
                // list.
                heading_device.type_device = 15;
            }
            else
            {
                var pollingDeviceList = Encs3mV2Features.GetListPollingDevices(_viewModel);
                heading_device.type_device = pollingDeviceList.Where(x => x.Type == device.Type).First().TypeIndex;
            }

        }
        public virtual void VModelToModelDeviceSynch(PeldeZa.Devices.Encs.Encs3mV2.Model.Theading_device heading_device, Device device)
        {
            heading_device.port.disable_synh = Convert.ToByte(!device.EnableSynch);
        }

        public virtual void VModelToModelDeviceIec101Address(PeldeZa.Devices.Encs.Encs3mV2.Model.Theading_device heading_device, Device device)
        {
            if (device.Type == TypePollingDeviceEnum.Avr)
            {
                // AVR devices always store link address 0, whatever the view holds.
                heading_device.link_tuning.address_device = 0;
            }
            else
            {
                heading_device.link_tuning.address_device = device.DeviceAddress;
            }

        }
        public virtual void VModelToModelDeviceIec101(PeldeZa.Devices.Encs.Encs3mV2.Model.Theading_device heading_device, Device device)
        {
            heading_device.link_tuning = new PeldeZa.Devices.Encs.Encs3mV2.Model.Tlink_tuning();
           
           VModelToModelDeviceIec101Address(heading_device, device);
        }
        /// <summary>
        /// A reserve device is written with the start addresses and counts of the device it backs.
        /// </summary>
        public virtual void VModelToModelDeviceReserve(PeldeZa.Devices.Encs.Encs3mV2.Model.Theading_device heading_device, Device device, ref Device mainDevice)
        {
            // The backup's target must still be in ListDevices. Otherwise mainDevice stays the
            // device itself and its own addresses are written.
            if ((device.ReserveDevice != null) && _viewModel.Devices.ListDevices.IndexOf(device.ReserveDevice) >= 0)
            {
                // The ref parameter is switched to the main device, so the start-address and count
                // steps read the main device's values.
                mainDevice = device.ReserveDevice;
            }
        }


        public virtual void VModelToModelDeviceStartAdrTs(PeldeZa.Devices.Encs.Encs3mV2.Model.Theading_device heading_device, Device device, Device mainDevice)
        {
            heading_device.TC_start_adr = mainDevice.StartAdrTs;
        }
        public virtual void VModelToModelDeviceStartAdrTsOprosa(PeldeZa.Devices.Encs.Encs3mV2.Model.Theading_device heading_device, Device device, Device mainDevice)
        {
            heading_device.TCoprosa_start_adr = mainDevice.StartAdrTsOprosa;
        }
        public virtual void VModelToModelDeviceStartAdrTi(PeldeZa.Devices.Encs.Encs3mV2.Model.Theading_device heading_device, Device device, Device mainDevice)
        {
            heading_device.TI_start_adr = mainDevice.StartAdrTi;
        }
        public virtual void VModelToModelDeviceStartAdrTu(PeldeZa.Devices.Encs.Encs3mV2.Model.Theading_device heading_device, Device device, Device mainDevice)
        {
            heading_device.TU_start_adr = mainDevice.StartAdrTu;
        }
        public virtual void VModelToModelDeviceStartAdrParameters(PeldeZa.Devices.Encs.Encs3mV2.Model.Theading_device heading_device, Device device, Device mainDevice)
        {
            VModelToModelDeviceStartAdrTs(heading_device, device, mainDevice);
            VModelToModelDeviceStartAdrTsOprosa(heading_device, device, mainDevice);
            VModelToModelDeviceStartAdrTi(heading_device, device, mainDevice);
            VModelToModelDeviceStartAdrTu(heading_device, device, mainDevice);
        }
        public virtual void VModelToModelDeviceNumParameters(PeldeZa.Devices.Encs.Encs3mV2.Model.Theading_device heading_device, Device device, Device mainDevice)
        {
            // num_TCoprosa counts the used TS-polling parameters minus one, since the first is the
            // device's own row. For example, 4 parameters give 3, and 0 gives 0.
            heading_device.num_TC = (ushort)mainDevice.Parameters.Where(c => c.ParameterType == ParameterTypeEnum.Ts).Where(p => p.IsUse).ToList().Count;
            // Only used parameters are counted, and these counts are what the loader walks for
            // unlimited devices.
            var num_TCoprosa = (ushort)mainDevice.Parameters.Where(c => c.ParameterType == ParameterTypeEnum.TsOprosa).Where(p => p.IsUse).ToList().Count;
            heading_device.num_TCoprosa = (ushort)(num_TCoprosa == 0 ? 0 : num_TCoprosa - 1);
            heading_device.num_TI = (ushort)mainDevice.Parameters.Where(c => c.ParameterType == ParameterTypeEnum.Ti).Where(p => p.IsUse).ToList().Count;
            heading_device.num_TU = (ushort)mainDevice.Parameters.Where(c => c.ParameterType == ParameterTypeEnum.Tu).Where(p => p.IsUse).ToList().Count;
        }
        public virtual void VModelToModelDeviceIP(PeldeZa.Devices.Encs.Encs3mV2.Model.Theading_device heading_device, Device device)
        {
            // An existing EthernetDevice record is reused. This step writes only EthernetDevice.IP
            // and never heading_device.IP, which the loader reads first when present.
            if (heading_device.EthernetDevice == null)
            {
                heading_device.EthernetDevice = new Model.TEthernetDevice();
            }
            heading_device.EthernetDevice.IP = new IpAddress2();
            heading_device.EthernetDevice.IP.IPstring = device.IP.IPstring;
        }

        public virtual void VModelToModelDevicePassword(PeldeZa.Devices.Encs.Encs3mV2.Model.Theading_device heading_device, Device device)
        {
            // The password is always exactly 8 bytes: shorter input is padded with zeros, and
            // bytes beyond 8 are dropped.
            heading_device.password.Clear();
            for (int j = 0; j < 8; j++)
            {
                // Example: a three-byte password stores those three bytes followed by five zeros.
                if (j < device.Password.Count)
                {
                    heading_device.password.Add(device.Password[j]);
                }
                else
                {
                    heading_device.password.Add(0);
                }
            }
        }

        /// <summary>
        /// Writes one 0/1 flag per TS and TI parameter. This is the selection that
        /// ModelToVModelDeviceParametersAny reads back.
        /// </summary>
        public virtual void VModelToModelDeviceParameters(PeldeZa.Devices.Encs.Encs3mV2.Model.Theading_device heading_device, Device device)
        {
            var Parameters = device.Parameters.Where(c => c.ParameterType == ParameterTypeEnum.Ts).ToList();
            // Each flag's position equals the parameter's position in the device's TS list, which
            // is the j that ModelToVModelDeviceParametersAnyTs reads.
            heading_device.select_TC.Clear();
            for (int j = 0; j < Parameters.Count; j++)
            {
                if (Parameters[j].IsUse)
                {
                    heading_device.select_TC.Add(1);
                }
                else
                {
                    heading_device.select_TC.Add(0);
                }
            }

            var Parametersti = device.Parameters.Where(c => c.ParameterType == ParameterTypeEnum.Ti).ToList();
            heading_device.select_TI.Clear();
            for (int j = 0; j < Parametersti.Count; j++)
            {
                if (Parametersti[j].IsUse)
                {
                    heading_device.select_TI.Add(1);
                }
                else
                {
                    heading_device.select_TI.Add(0);
                }
            }
        }
        
        public virtual void VModelToModelDeviceSpecific(PeldeZa.Devices.Encs.Encs3mV2.Model.Theading_device heading_device, Device device)
        {
            // IEC 101 IED headers get no select lists from this step. The loader reads such
            // devices through their stored counts instead.
            if (device.Type != TypePollingDeviceEnum.Iec101Ied)
            {
                VModelToModelDeviceParameters(heading_device, device);
            }
        }
        public virtual void VModelToModelDeviceMain(PeldeZa.Devices.Encs.Encs3mV2.Model.Theading_device heading_device, Device device)
        {
            // The port record is rebuilt before any port field is written, so no earlier value
            // carries over.
            heading_device.port = new PeldeZa.Devices.Encs.Encs3mV2.Model.TDevice();

            VModelToModelDevicePort(heading_device, device);
            VModelToModelDeviceTimeoutAfterReceive(heading_device, device);
            VModelToModelDeviceDisablePoll(heading_device, device);
            VModelToModelDeviceEnable101(heading_device, device);
            VModelToModelDeviceSynch(heading_device, device);
            VModelToModelDeviceType(heading_device, device);
            VModelToModelDeviceIec101(heading_device, device);
            // mainDevice starts as the device itself and is switched only by the reserve step.
            var mainDevice = device;
            VModelToModelDeviceReserve(heading_device, device, ref mainDevice);
            VModelToModelDeviceStartAdrParameters(heading_device, device, mainDevice);
            VModelToModelDeviceNumParameters(heading_device, device, mainDevice);
            VModelToModelDeviceIP(heading_device, device);
            VModelToModelDevicePassword(heading_device, device);

            VModelToModelDeviceSpecific(heading_device, device);
        }

        /// <summary>
        /// A main device that some backup points to stores its own one-based position. Otherwise it
        /// stores 0.
        /// </summary>
        public virtual void VModelToModelDeviceReserved(PeldeZa.Devices.Encs.Encs3mV2.Model.Theading_device heading_device, Device device)
        {
            // The link is reset before the search, so a main device without backups always stores
            // 0.
            heading_device.name_device = 0;
            foreach (Device reserveDevice in _viewModel.Devices.ListReserveDevices)
            {
                if (reserveDevice.ReserveDevice == device)
                {
                    // Example: a main device at ListDevices[0] with at least one backup stores 1.
                    heading_device.name_device = (ushort)(_viewModel.Devices.ListDevices.IndexOf(device) + 1);
                    return;
                }
            }
        }

        public virtual void VModelToModelDeviceReservingDeviceIP(PeldeZa.Devices.Encs.Encs3mV2.Model.Theading_device heading_device, Device device)
        {
            // When Port is null the comparison is false, so no IP is written.
            if (device.Port?.EnumIndex == 0)
            {
                VModelToModelDeviceIP(heading_device, device);
            }
        }

        public virtual void VModelToModelDeviceReservingReserveDevice(PeldeZa.Devices.Encs.Encs3mV2.Model.Theading_device heading_device, Device device)
        {
            // Example: a target at ListDevices[2] stores 3. A target missing from the list gives
            // IndexOf -1 and stores 0, which the loader reads as no link.
            heading_device.name_device = (ushort)(_viewModel.Devices.ListDevices.IndexOf(device.ReserveDevice) + 1);
        }
        /// <summary>
        /// A backup is written as a copy of its main device's header. Port, address, IP (when Port
        /// has EnumIndex 0) and the link to the main device are then overridden. A backup without a
        /// main device leaves its header blank, but the header is still added.
        /// </summary>
        public virtual void VModelToModelDeviceReserving(PeldeZa.Devices.Encs.Encs3mV2.Model.Theading_device heading_device, Device device)
        {
            if (device.ReserveDevice == null)
            {
                return;
            }
            // The main device's full header is written first, including its counts, select lists
            // and IP. The backup's own fields then replace only some of them.
            VModelToModelDeviceMain(heading_device, device.ReserveDevice);
            VModelToModelDevicePort(heading_device, device);
            VModelToModelDeviceIec101Address(heading_device, device);
            VModelToModelDeviceReservingDeviceIP(heading_device, device);
            VModelToModelDeviceReservingReserveDevice(heading_device, device);
        }
        /// <summary>
        /// Main devices are written before backups, which is what the load-side reserve lookup
        /// expects. Device types above the supported maximum for this settings version are skipped.
        /// </summary>
        public virtual void VModelToModelDevices()
        {
            _model.heading_devices = new System.Collections.Generic.List<PeldeZa.Devices.Encs.Encs3mV2.Model.Theading_device>();
            foreach (var device in _viewModel.Devices.ListDevices)
            {

                // A device whose type is above the supported maximum gets no header, so every
                // later header moves up one position.
                if ((byte)device.Type <= Model.Encs3mV2Constants.max_support_type(_viewModel.SettingsVersion))
                {
                    var heading_device = new PeldeZa.Devices.Encs.Encs3mV2.Model.Theading_device();
                    VModelToModelDeviceMain(heading_device, device);
                    VModelToModelDeviceReserved(heading_device, device);
                    _model.heading_devices.Add(heading_device);
                }

            }
            foreach (var device in _viewModel.Devices.ListReserveDevices)
            {

                if ((byte)device.Type <= Model.Encs3mV2Constants.max_support_type(_viewModel.SettingsVersion))
                {
                    var heading_device = new PeldeZa.Devices.Encs.Encs3mV2.Model.Theading_device();
                    VModelToModelDeviceReserving(heading_device, device);
                    _model.heading_devices.Add(heading_device);
                }

            }
        }
        #endregion
        #region  VModelToModelGroups
        public virtual void VModelToModelGroupTsOprosa()
        {
            // The TS-polling group must be present, otherwise First() throws.
            var group = _viewModel.GroupsSettings.Groups.Where(g => g.IsTsOprosa).ToList().First();
            // The descriptor is rebuilt from scratch, so only its periodic sets and the two masks
            // below are written.
            _model.TC_opr_descriptor = new TTC_opr_descriptor();
            _model.TC_opr_descriptor.periodic_algoritm = new System.Collections.Generic.List<Tperiodic_algoritm>();
            for (int i = 0; i < 2; i++)
            {
                var saveHour = new Tperiodic_algoritm();
                if (i < group.PeriodicAlgoritmSettings.Count)
                {
                    saveHour.time_transmit = group.PeriodicAlgoritmSettings[i].TimeTransmit;
                    saveHour.mask = new System.Collections.Generic.List<byte>();
                    // Masks are always 16 entries long, and channels beyond the sixteenth are not
                    // written.
                    for (int j = 0; j < 16; j++)
                    {
                        if (j < group.PeriodicAlgoritmSet.Count)
                        {
                            // Each channel's selection j+1 becomes a 1 in mask j; any other
                            // selection writes 0.
                            saveHour.mask.Add(Convert.ToByte(group.PeriodicAlgoritmSet[j].Index == i + 1));
                        }
                        else saveHour.mask.Add(0);
                    }
                }
                _model.TC_opr_descriptor.periodic_algoritm.Add(saveHour);
            }
            _model.TC_opr_descriptor.mask_adaptive = new System.Collections.Generic.List<byte>();
            _model.TC_opr_descriptor.mask100 = new System.Collections.Generic.List<byte>();
            for (int j = 0; j < 16; j++)
            {
                if (j < group.AdaptiveAlgoritmSet.Count)
                {
                    // Only whether an adaptive set is chosen is stored, as 0 or 1.
                    _model.TC_opr_descriptor.mask_adaptive.Add(Convert.ToByte(group.AdaptiveAlgoritmSet[j].Index > 0));
                }
                else _model.TC_opr_descriptor.mask_adaptive.Add(0);
                if (j < group.Command100AlgoritmSet.Count)
                {
                    // The command 100 selection is written as its raw Index.
                    _model.TC_opr_descriptor.mask100.Add(group.Command100AlgoritmSet[j].Index);
                }
                else _model.TC_opr_descriptor.mask100.Add(0);
            }
        }
        public virtual void VModelToModelNtp()
        {
            // The NTP record and its flags are rebuilt on every save.
            _model.NTP_adj = new TNTP_adj();
            _model.NTP_adj.NTPEnableDisable = new TNTPEnableDisable();
            _model.NTP_adj.NTPEnableDisable.Send_time_request = Convert.ToByte(_viewModel.NtpSettings[0].SendTimeRequest);
            _model.NTP_adj.NTPEnableDisable.Receive_multicast_NTP_time = Convert.ToByte(_viewModel.NtpSettings[0].ReceiveMulticastNtpTime);
            // A null EthPort gives Convert.ToByte(null), which is 0.
            _model.NTP_adj.NTPEnableDisable.eth1 = Convert.ToByte(_viewModel.NtpSettings[0].EthPort?.Index);
            // The override flag is always 1, so the loader always takes the stored port, even when
            // it is the standard 123.
            _model.NTP_adj.NTPEnableDisable.Overwrite_default_NTP_port = 1;
            _model.NTP_adj.NTPEnableDisable.shift_from_UTC = _viewModel.Common.ShiftFromUtc;
            _model.NTP_adj.NTP_multicast = new IpAddress2();
            _model.NTP_adj.NTP_multicast.IPstring = _viewModel.NtpSettings[0].IpMulticast.IPstring;
            _model.NTP_adj.MAC_multicast = new MAC_adr();
            _model.NTP_adj.MAC_multicast.MACstring = _viewModel.NtpSettings[0].MacMulticast.MACstring;
            _model.NTP_adj.time_to_send_time_request = _viewModel.NtpSettings[0].IntervalToSendTimeRequest;
            _model.NTP_adj.NTP_server = new IpAddress2();
            _model.NTP_adj.NTP_server.IPstring = _viewModel.NtpSettings[0].IpNtpServer.IPstring;
            _model.NTP_adj.Overwrite_NTP_port = _viewModel.NtpSettings[0].NtpPort;

        }

        /// <summary>
        /// Appends one row: the RTU address plus 16 channel flags. A row enabled on no channel is
        /// stored with address 0xFFFF.
        /// </summary>
        public virtual void VModelToModelDeviceParameterMain(ParameterAddress parameter, PeldeZa.Devices.Encs.Encs3mV2.Model.Tconvert_table convert_table)
        {
            var convertAddressMask = new PeldeZa.Devices.Encs.Encs3mV2.Model.Tconvert_adress_mask();
            // The row's address is RTU slot 0, the same slot ModelToVModelDeviceParameterAddress
            // fills on load.
            convertAddressMask.adress = parameter.AddressesRtu[0];
            convertAddressMask.mask.Clear();
            for (int j = 0; j < Model.Encs3mV2Constants.channel_number; j++)
            {
                if (j < parameter.ChannelAddresses.Count)
                {
                    convertAddressMask.mask.Add(Convert.ToByte(parameter.ChannelAddresses[j].Enable));
                }
                else convertAddressMask.mask.Add(0);
            }
            // Example: a parameter enabled on no channel is written with address 0xFFFF instead of
            // its RTU address.
            if (convertAddressMask.mask.Where(a => a == 1).ToList().Count == 0)
            {
                convertAddressMask.adress = 0xFFFF;
            }
            convert_table.convert_adress_mask.Add(convertAddressMask);
        }
        public virtual void VModelToModelDeviceParameter(ParameterAddress parameter, PeldeZa.Devices.Encs.Encs3mV2.Model.Tconvert_table convert_table)
        {
            VModelToModelDeviceParameterMain(parameter, convert_table);
        }
        public virtual void VModelToModelDeviceParameters(Device device, ParameterTypeEnum type, PeldeZa.Devices.Encs.Encs3mV2.Model.Tconvert_table convert_table)
        {
            // Only parameters in use get rows, in the device's order. The loader advances its
            // shared index in the same way for selected parameters.
            var Parameters = device.Parameters.Where(p => p.ParameterType == type).Where(p => p.IsUse).ToList();
            foreach (var parameter in Parameters)
            {
                VModelToModelDeviceParameter(parameter, convert_table);
            }
        }
        public virtual void VModelToModelDeviceParametersTsOprosa(Device device, PeldeZa.Devices.Encs.Encs3mV2.Model.Tconvert_table convert_table)
        {
            // With TS polling disabled the device gets no own row, and all its used TS-polling
            // parameters are written later as extra rows.
            if (device.DisableTsOprosa) return;
            var Parameters = device.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.TsOprosa).Where(p => p.IsUse).ToList();
            if (Parameters.Count > 0)
            {
                VModelToModelDeviceParameter(Parameters[0], convert_table);
            }
        }

        public virtual void VModelToModelDeviceParametersAdditionalTsOprosa(Device device, PeldeZa.Devices.Encs.Encs3mV2.Model.Tconvert_table convert_table)
        {
            var Parameters = device.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.TsOprosa).Where(p => p.IsUse).ToList();
            if (Parameters.Count > 0)
            {
                // The first TS-polling parameter was already written as the device's own row
                // unless TS polling is disabled, so it is skipped here.
                foreach (var parameter in Parameters.Skip(device.DisableTsOprosa ? 0 : 1))
                {
                    // These extra rows are appended after every main device's and backup's own
                    // row.
                    VModelToModelDeviceParameter(parameter, convert_table);
                }
            }
        }

        /// <summary>
        /// Writes into the preallocated 2048-entry TU table at the parameter's RTU index.
        /// Parameters with 65535 or an out-of-range index are skipped.
        /// </summary>
        public virtual void VModelToModelDeviceParametersTuParameterMain(Device device, ParameterAddress parameter, ObservableCollection<PeldeZa.Devices.Encs.Encs3mV2.Model.Tconvert_adress_TU> convert_adress)
        {
            if (parameter.AddressesRtu[0] == 65535) { return; }
            if (parameter.AddressesRtu[0] >= convert_adress.Count) { return; }
            var tu = convert_adress[parameter.AddressesRtu[0]];
            // DeviceIndex is stored as lokal_adr, which is how the loader later finds this
            // device's TU entries.
            tu.lokal_adr = (ushort)device.DeviceIndex;
            tu.adress_TU = parameter.Address;
        }

        public virtual void VModelToModelDeviceParametersTuParameter(Device device, ParameterAddress parameter, ObservableCollection<PeldeZa.Devices.Encs.Encs3mV2.Model.Tconvert_adress_TU> convert_adress, ObservableCollection<PeldeZa.Devices.Encs.Encs3mV2.Model.Tconvert_adress_TU> reserve_convert_adress)
        {
            VModelToModelDeviceParametersTuParameterMain(device, parameter, convert_adress);
        }

        public virtual void VModelToModelDeviceParametersTu(Device device)
        {
            var Parameters = device.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Tu).ToList();
            foreach (var parameter in Parameters)
            {
                // The null-conditional chain passes null when no reserve table exists.
                VModelToModelDeviceParametersTuParameter(device, parameter, _model.convert_table_TU.convert_adress_TU, _model?.convert_adress_table?.reserv_convert_adress_TU?.convert_adress_TU) ;
            }
        }
        /// <summary>
        /// Writes each used parameter's one-based group number into the table at its RTU address. A
        /// parameter with no group stores IndexOf(-1) + 1, which is 0.
        /// </summary>
        public virtual void VModelToModelDeviceParameterGroup(Device device, ParameterTypeEnum type, System.Collections.Generic.List<byte> groups)
        {
            var Parameters = device.Parameters.Where(p => p.ParameterType == type).Where(p => p.IsUse).ToList();
            foreach (var parameter in Parameters)
            {
                if ((parameter.AddressesRtu[0] != 65535) && (parameter.AddressesRtu[0] < groups.Count))
                {
                    // Example: a parameter in Groups[2] at RTU address 10 stores 3 at groups[10],
                    // and loading 3 selects Groups[2].
                    groups[parameter.AddressesRtu[0]] = (byte)(_viewModel.GroupsSettings.Groups.IndexOf(parameter.Group) + 1);
                }
            }
        }
        public virtual void VModelToModelParametersInitBaseAddressingTs()
        {
            _model.convert_table_TC = new PeldeZa.Devices.Encs.Encs3mV2.Model.Tconvert_table();
            _model.convert_table_TC.convert_adress_mask = new System.Collections.Generic.List<PeldeZa.Devices.Encs.Encs3mV2.Model.Tconvert_adress_mask>();
            _model.groupTC_parameters = new System.Collections.Generic.List<byte>();
            // The TC group table is preset to 0xFF for all 4096 addresses, and the TI table to
            // 0xFF for all 8192. Only addresses that are in use are overwritten.
            for (int j = 0; j < Model.Encs3mV2Constants.max_TC_parameters; j++)
            {
                // On load a preset 0xFF gives group number 255, which exceeds the group count
                // unless 256 groups exist, so such addresses get no group.
                _model.groupTC_parameters.Add(0xFF);
            }
        }
        public virtual void VModelToModelParametersInitBaseAddressingTsOprosa()
        {
            _model.convert_table_TC_opr = new PeldeZa.Devices.Encs.Encs3mV2.Model.Tconvert_table();
            _model.convert_table_TC_opr.convert_adress_mask = new System.Collections.Generic.List<PeldeZa.Devices.Encs.Encs3mV2.Model.Tconvert_adress_mask>();
        }
        public virtual void VModelToModelParametersInitBaseAddressingTi()
        {
            _model.convert_table_TI = new PeldeZa.Devices.Encs.Encs3mV2.Model.Tconvert_table();
            _model.convert_table_TI.convert_adress_mask = new System.Collections.Generic.List<PeldeZa.Devices.Encs.Encs3mV2.Model.Tconvert_adress_mask>();
            _model.groupTI_parameters = new System.Collections.Generic.List<byte>();
            // The TI group table is preset to 0xFF for all TI addresses, the same way as the TC
            // table.
            for (int j = 0; j < Model.Encs3mV2Constants.max_TI_parameters; j++)
            {
                _model.groupTI_parameters.Add(0xFF);
            }
        }
        public virtual void VModelToModelParametersInitBaseAddressingTu()
        {
            _model.convert_table_TU = new Tconvert_table_TU();
            _model.convert_table_TU.convert_adress_TU = new ObservableCollection<PeldeZa.Devices.Encs.Encs3mV2.Model.Tconvert_adress_TU>();
            // All 2048 TU entries start as 0xFFFF/0xFFFF, so unused slots stay marked empty.
            for (int j = 0; j < Model.Encs3mV2Constants.max_TU_parameters; j++)
            {
                var convertTu = new Tconvert_adress_TU();
                // Both fields are set to 0xFFFF, so an unused slot matches no DeviceIndex on load
                // unless a device has that index.
                convertTu.lokal_adr = 0xFFFF;
                convertTu.adress_TU = 0xFFFF;
                _model.convert_table_TU.convert_adress_TU.Add(convertTu);

            }
        }
        public virtual void VModelToModelParametersInitBaseAddressing()
        {
            VModelToModelParametersInitBaseAddressingTs();
            VModelToModelParametersInitBaseAddressingTsOprosa();
            VModelToModelParametersInitBaseAddressingTi();
            VModelToModelParametersInitBaseAddressingTu();
        }
        public virtual void VModelToModelParametersInit()
        {
            VModelToModelParametersInitBaseAddressing();
        }
        public virtual void VModelToModelParametersMain()
        {
            // For each device, the order is its TS rows, its own TS-polling row, its TI rows, then
            // its TU entries, and finally its group numbers.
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
        public virtual void VModelToModelParametersReserve()
        {
            foreach (Device device in _viewModel.Devices.ListReserveDevices)
            {
                // Each backup adds at most one row, after all main devices' rows.
                VModelToModelDeviceParametersTsOprosa(device, _model.convert_table_TC_opr);
            }
        }
        public virtual void VModelToModelParametersTsOprosa()
        {
            foreach (Device device in _viewModel.Devices.ListDevices)
            {
                // Extra TS-polling rows are written for every main device here, after all backups.
                VModelToModelDeviceParametersAdditionalTsOprosa(device, _model.convert_table_TC_opr);
            }
        }
        /// <summary>
        /// Rows are appended per device, in the same order the loader reads them back: main
        /// devices, then backups, then extra TS-polling rows.
        /// </summary>
        public virtual void VModelToModelParameters()
        {
            VModelToModelParametersInit();
            VModelToModelParametersMain();
            VModelToModelParametersReserve();
            VModelToModelParametersTsOprosa();
        }

        /****ViewModelToModelGroups****/
        public virtual void VModelToModelGroupName(Group group, TGroup_descriptor group_descriptor)
        {
            group_descriptor.string_group_descriptor = group.Name;
        }
        public virtual void VModelToModelGroupType(Group group, TGroup_descriptor group_descriptor)
        {
            // The view type's EnumIndex is cast to GroupTypeEnum before the index lookup.
            group_descriptor.type = Encs3mV2Features.GetGroupTypeIndex((GroupTypeEnum)group.GroupType.EnumIndex);
        }
        public virtual void VModelToModelGroupSign(Group group, TGroup_descriptor group_descriptor)
        {
            group_descriptor.sign = Convert.ToByte(group.Sign);
        }
        public virtual void VModelToModelGroupCoefTransformation(Group group, TGroup_descriptor group_descriptor)
        {
            group_descriptor.K = group.CoefTransformation;
        }
        public virtual void VModelToModelGroupConvertToFloat(Group group, TGroup_descriptor group_descriptor)
        {
            group_descriptor.use_float_to_transmit = Convert.ToByte(group.ConvertToFloat);
        }
        public virtual void VModelToModelGroupNotMergeAlgoritm(Group group, TGroup_descriptor group_descriptor)
        {
            group_descriptor.not_copmress_algoritm = Convert.ToByte(group.NotMergeAlgoritm);
        }

        /// <summary>
        /// The use_2bit_TC flag is 1 only for the Posled2Bit group type.
        /// </summary>
        public virtual void VModelToModelGroupDoublePosTs(Group group, TGroup_descriptor group_descriptor)
        {
            /*Признак группы ТС больше 8 бит*/
            group_descriptor.use_2bit_TC = Convert.ToByte(group.GroupType.EnumIndex == (byte)GroupTypeEnum.Posled2Bit);
        }

        /// <summary>
        /// Slot 0 becomes the group's own TI list and slots from 1 become chanel_TI entries with
        /// 16-channel masks. A channel whose KadrTypeSet index equals k gets a 1 in slot k's mask.
        /// Missing frame types are written as 0.
        /// </summary>
        public virtual void VModelToModelGroupKadrTypes(Group group, TGroup_descriptor group_descriptor)
        {
            group_descriptor.chanel_TI = new System.Collections.Generic.List<Tchanel_TI>();
            for (int k = 0; k < Model.Encs3mV2Constants.group_channel_TI_count(
                (Encs3mV2Version)_viewModel.deviceInformation.firmwareVersion.ver_proshivka
                ); k++)
            {
                var kadrTypeCodes = new System.Collections.Generic.List<byte>();
                // When the view holds fewer slots than the firmware count, a new
                // GroupChannelKadrType fills the missing slot.
                var kadrTypes = new GroupChannelKadrType(group);
                if (k < group.ChannelsKadrTypesList.Count)
                {
                    kadrTypes = group.ChannelsKadrTypesList[k];
                }
                if (k == 0)
                {
                    group_descriptor.TI = new System.Collections.Generic.List<byte>();
                    // kadrTypeCodes refers to the new TI list, so the five codes added below go
                    // into descriptor.TI.
                    kadrTypeCodes = group_descriptor.TI;
                }
                else if (k > 0)
                {
                    var chanelTI = new Tchanel_TI();
                    chanelTI.TiList = new System.Collections.Generic.List<byte>();
                    kadrTypeCodes = chanelTI.TiList;
                    chanelTI.mask = new System.Collections.Generic.List<byte>();
                    for (int j = 0; j < 16; j++)
                    {
                        if (group.KadrTypeSet.Count <= j)
                        {
                            chanelTI.mask.Add(0);
                        }
                        else
                        {
                            // Example: a channel at position 2 whose KadrTypeSet Index is 1 gets a
                            // 1 at position 2 of slot 1's mask.
                            if (group.KadrTypeSet[j].Index == k)
                            {
                                chanelTI.mask.Add(1);
                            }
                            else chanelTI.mask.Add(0);
                        }
                    }
                    group_descriptor.chanel_TI.Add(chanelTI);
                }
                // The five codes are written in the same order the loader reads them at positions
                // 0 to 4.
                kadrTypeCodes.Add(kadrTypes.PeriodicKadrType != null ? kadrTypes.PeriodicKadrType.ShortDescription : (byte)0);
                kadrTypeCodes.Add(kadrTypes.BackgroundKadrType != null ? kadrTypes.BackgroundKadrType.ShortDescription : (byte)0);
                kadrTypeCodes.Add(kadrTypes.AdaptiveKadrType != null ? kadrTypes.AdaptiveKadrType.ShortDescription : (byte)0);
                kadrTypeCodes.Add(kadrTypes.Command100KadrType != null ? kadrTypes.Command100KadrType.ShortDescription : (byte)0);
                kadrTypeCodes.Add(kadrTypes.Command101KadrType != null ? kadrTypes.Command101KadrType.ShortDescription : (byte)0);
            }
        }
        /*********VModelToModelGroupAlgoritms*********/
        public virtual void VModelToModelGroupAdaptiveAlgoritmDeltaAbsolut(Group group, GroupAlgoritmAdaptiveSettings adaptiveSettings, Tadaptive_algoritm adaptive_algoritm)
        {
            // Three values go through their Ushort forms, while DeltaRelative is written as it is
            // held.
            adaptive_algoritm.delta_absolut = adaptiveSettings.DeltaAbsolutUshort;
        }
        public virtual void VModelToModelGroupAdaptiveAlgoritmDeltaRelative(Group group, GroupAlgoritmAdaptiveSettings adaptiveSettings, Tadaptive_algoritm adaptive_algoritm)
        {
            adaptive_algoritm.delta_relative = adaptiveSettings.DeltaRelative;
        }
        public virtual void VModelToModelGroupAdaptiveAlgoritmUpperBound(Group group, GroupAlgoritmAdaptiveSettings adaptiveSettings, Tadaptive_algoritm adaptive_algoritm)
        {
            adaptive_algoritm.upper_bound = adaptiveSettings.UpperBoundUshort;
        }
        public virtual void VModelToModelGroupAdaptiveAlgoritmLowerBound(Group group, GroupAlgoritmAdaptiveSettings adaptiveSettings, Tadaptive_algoritm adaptive_algoritm)
        {
            adaptive_algoritm.lower_bound = adaptiveSettings.LowerBoundUshort;
        }
        
        public virtual void VModelToModelGroupAdaptiveAlgoritm(Group group,int index,Tadaptive_algoritm adaptive_algoritm)
        {
            var adaptiveSettings = group.AdaptiveAlgoritmSettings[index];
            adaptive_algoritm.absolut_adaptiv_algoritm = Convert.ToByte(adaptiveSettings.EnableAbsolutAlgoritm);
            adaptive_algoritm.relative_adaptiv_algoritm = Convert.ToByte(adaptiveSettings.EnableRelativeAlgoritm);
            adaptive_algoritm.limit_adaptiv_algoritm = Convert.ToByte(adaptiveSettings.EnableLimitAlgoritm);
            VModelToModelGroupAdaptiveAlgoritmDeltaAbsolut(group, adaptiveSettings, adaptive_algoritm);
            VModelToModelGroupAdaptiveAlgoritmDeltaRelative(group, adaptiveSettings, adaptive_algoritm);
            VModelToModelGroupAdaptiveAlgoritmUpperBound(group, adaptiveSettings, adaptive_algoritm);
            VModelToModelGroupAdaptiveAlgoritmLowerBound(group, adaptiveSettings, adaptive_algoritm);
            adaptive_algoritm.mask = new System.Collections.Generic.List<byte>();
            // Masks are always 16 entries; channel j is set when its selection equals index + 1.
            for (int j = 0; j < 16; j++)
            {
                if (j < group.AdaptiveAlgoritmSet.Count)
                {
                    // Example: for set index 0, every channel whose selection is 1 gets a 1.
                    adaptive_algoritm.mask.Add(Convert.ToByte(group.AdaptiveAlgoritmSet[j].Index == index + 1));
                }
                else adaptive_algoritm.mask.Add(0);
            }
        }
        public virtual void VModelToModelGroupAdaptiveAlgoritmsSettings(Group group, TGroup_descriptor group_descriptor)
        {
            group_descriptor.adaptive_algoritm = new System.Collections.Generic.List<Tadaptive_algoritm>();
            // Two adaptive entries are always written. An entry beyond the view's settings is
            // added with default values.
            for (int i = 0; i < 2; i++)
            {
                var adaptive_algoritm = new Tadaptive_algoritm();
                if (i < group.AdaptiveAlgoritmSettings.Count)
                {
                    VModelToModelGroupAdaptiveAlgoritm(group, i, adaptive_algoritm);
                }
                group_descriptor.adaptive_algoritm.Add(adaptive_algoritm);
            }
            
        }

        public virtual void VModelToModelGroupPeriodicAlgoritmSettings(Group group, TGroup_descriptor group_descriptor)
        {
            group_descriptor.periodic_algoritm = new System.Collections.Generic.List<Tperiodic_algoritm>();
            // Two periodic entries are always written. Only those backed by view settings get a
            // time and a mask.
            for (int i = 0; i < 2; i++)
            {
                var periodic_algoritm = new Tperiodic_algoritm();
                if (i < group.PeriodicAlgoritmSettings.Count)
                {
                    var periodicSettings = group.PeriodicAlgoritmSettings[i];
                    periodic_algoritm.time_transmit = periodicSettings.TimeTransmit;
                    periodic_algoritm.mask = new System.Collections.Generic.List<byte>();
                    for (int j = 0; j < 16; j++)
                    {
                        if (j < group.PeriodicAlgoritmSet.Count)
                        {
                            periodic_algoritm.mask.Add(Convert.ToByte(group.PeriodicAlgoritmSet[j].Index == i + 1));
                        }
                        else periodic_algoritm.mask.Add(0);
                    }
                }
                group_descriptor.periodic_algoritm.Add(periodic_algoritm);
            }
        }

        public virtual void VModelToModelGroupAlgoritmBackgroundSettings(Group group, TGroup_descriptor group_descriptor)
        {
            group_descriptor.mask_background = new System.Collections.Generic.List<byte>();
            for (int i = 0; i < 16; i++)
            {
                if (i < group.BackgroundAlgoritmSet.Count)
                {
                    // The background selection is written as its raw Index, which the loader reads
                    // straight back.
                    group_descriptor.mask_background.Add(group.BackgroundAlgoritmSet[i].Index);
                }
                else group_descriptor.mask_background.Add(0);
            }
        }
        public virtual void VModelToModelGroupAlgoritmCommand100Settings(Group group, TGroup_descriptor group_descriptor)
        {
            group_descriptor.mask100 = new System.Collections.Generic.List<byte>();
            for (int i = 0; i < 16; i++)
            {
                if (i < group.Command100AlgoritmSet.Count)
                {
                    // The command 100 mask also holds raw selections, not 0/1 flags.
                    group_descriptor.mask100.Add(group.Command100AlgoritmSet[i].Index);
                }
                else group_descriptor.mask100.Add(0);
            }
        }
        public virtual void VModelToModelGroupAlgoritmCommand101Settings(Group group, TGroup_descriptor group_descriptor)
        {
            group_descriptor.mask101 = new System.Collections.Generic.List<byte>();
            for (int i = 0; i < 16; i++)
            {
                if (i < group.Command101AlgoritmSet.Count)
                {
                    group_descriptor.mask101.Add(group.Command101AlgoritmSet[i].Index);
                }
                else group_descriptor.mask101.Add(0);
            }
        }
        public virtual void VModelToModelGroupAlgoritms(Group group, TGroup_descriptor group_descriptor)
        {
            VModelToModelGroupAdaptiveAlgoritmsSettings(group, group_descriptor);
            VModelToModelGroupPeriodicAlgoritmSettings(group, group_descriptor);
            VModelToModelGroupAlgoritmBackgroundSettings(group, group_descriptor);
            VModelToModelGroupAlgoritmCommand100Settings(group, group_descriptor);
            VModelToModelGroupAlgoritmCommand101Settings(group, group_descriptor);
        }
        public virtual void VModelToModelGroup(Group group, TGroup_descriptor group_descriptor)
        {
            // Steps run in the same order as the load side, with the 2-bit TS flag added before
            // the frame types.
            VModelToModelGroupName(group, group_descriptor);
            VModelToModelGroupType(group, group_descriptor);
            VModelToModelGroupSign(group, group_descriptor);
            VModelToModelGroupCoefTransformation(group, group_descriptor);
            VModelToModelGroupConvertToFloat(group, group_descriptor);
            VModelToModelGroupNotMergeAlgoritm(group, group_descriptor);
            VModelToModelGroupDoublePosTs(group, group_descriptor);
            VModelToModelGroupKadrTypes(group, group_descriptor);
            VModelToModelGroupAlgoritms(group, group_descriptor);
        }
        public virtual void VModelToModelGroups()
        {
            _model.Group_descriptor = new System.Collections.Generic.List<TGroup_descriptor>();
            // The last group is the TS-polling group. It is written separately, so only the groups
            // before it become descriptors.
            foreach (var group in _viewModel.GroupsSettings.Groups.Take(_viewModel.GroupsSettings.Groups.Count - 1).ToList())
            {
                var group_descriptor = new TGroup_descriptor();
                VModelToModelGroup(group, group_descriptor);
                _model.Group_descriptor.Add(group_descriptor);
            }
        }
        #endregion

        #region CreateGideNodes

        /// <summary>
        /// The navigation tree order follows the call order here.
        /// </summary>
        public virtual void CreateNodes()
        {
            // The node list is cleared first, so rebuilding does not add duplicate nodes.
            _viewModel.Nodes.Clear();
            _viewModel.CreateNodes_Common();
            _viewModel.CreateNodes_Network();
            _viewModel.CreateNodes_RS485();
            _viewModel.CreateNodes_Groups();
            _viewModel.CreateNodes_Devices();
            _viewModel.CreateNodes_Channels();
            _viewModel.CreateNodes_GTModule();
        }

        
        #endregion

        #endregion
    }
}
