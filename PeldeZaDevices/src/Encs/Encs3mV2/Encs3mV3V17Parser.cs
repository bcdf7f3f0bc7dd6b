/*
 * Converts between the device's configuration model and the editable view model for this version,
 * extending the V16 parser. ModelToVModel fills the view-model sections in a fixed order because
 * later steps read what earlier ones built. Device-parameter loading reads the device list and
 * channel names, and T54 devices and IEC 61850 references are then resolved against the parameter
 * addresses that step created. Several device fields are unpacked by byte offset from the heading
 * record's password list. The parser works on the _model and _viewModel fields, and the reCreate
 * flag chooses between building fresh view-model objects and clearing and refilling the existing
 * ones.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PeldeZa.Devices.Encs.Encs3mV2.Model;
using PeldeZa.Devices.Encs.Encs3mV2.ViewModel;
using PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850;
using PeldeZa.Extensions;

namespace PeldeZa.Devices.Encs.Encs3mV2
{
    public partial class Encs3mV3V17Parser : Encs3mV3V16Parser
    {
        /// <summary>
        /// Only the last two steps receive the viewModel argument; every earlier step writes
        /// through the _viewModel field.
        /// </summary>
        public override void ModelToVModel(Encs3mV2ViewModel viewModel)
        {
            ModelToVModelInfo();
            ModelToVModelGroups();       // обязательно ДО Devices, т.к, используются
            ModelToVModelCommon();
            ModelToVModelNetWork();
            ModelToVModelUarts();
            ModelToVModelUdp();
            ModelToVModelNtp();
            ModelToVModelIec104();
            ModelToVModelChannels();
            ModelToVModelClients();
            ModelToVModelDevices();
            ModelToVModelDeviceParameters();  //Обработка параметров обязательно ПОСЛЕ приборов!!!
            ModelToVModelAvr(viewModel);
            ModelToVModelIec61850(viewModel);
        }

        public override void VModelToModel(Encs3mV2ViewModel viewModel)    //из модели VM в модель данных M
        {
            // The write-back order differs from the read order: groups are read first in
            // ModelToVModel but are written near the end here, after devices and parameters.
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
            VModelToModelIec61850();
        }

        public override void ModelToVModelInfo()
        {
            _viewModel.deviceInfo = _model.deviceInfo;
            // The firmware version number is cast to Encs3mV2Version to pick the driver whose type
            // name labels the device.
            _viewModel.DeviceName = Encs3mV3Driver.GetDriver((Encs3mV2Version)_model.deviceInfo.version.ver_proshivka).DeviceTypeName;
            _viewModel.DeviceVersion = $"(v{_model.deviceInfo.version.ver_proshivka})";

            // When the model has no information block, one is built from the version, serial
            // number and device ID.
            if (_model.deviceInformation == null)
            {
                _viewModel.deviceInformation = new Encs3mV2Information(_model.deviceInfo.version);
                _viewModel.deviceInformation.serialNumber = _model.SerialNumber;
                _viewModel.deviceInformation.deviceId = _model.deviceInfo.DeviceID;
                // A zero ID is replaced by a fixed value, but only in this built block; an
                // existing block is used as is.
                if (_viewModel.deviceInformation.deviceId == 0)
                {
                    _viewModel.deviceInformation.deviceId = 854909756;  //Вот такой ID прибора!!!
                }
            }
            else
            {
                // The model's own object is assigned rather than copied, so the view model and the
                // model share this block.
                _viewModel.deviceInformation = _model.deviceInformation;
            }

            //Для отображения четвертой Енки, чтобы серию было видно
            _viewModel.DeviceName = _viewModel.DeviceName + " (hw 4)";

            // This runs last so that the version display sees the final name suffix and
            // information block.
            _viewModel.UpdateDeviceVersion();
        }

        public override void ModelToVModelCommonReserving()
        {
            // Each flag is numeric, and Convert.ToBoolean treats any non-zero value as true. The
            // three Disable flags are inverted, so a stored 0 means slave reserving is enabled on
            // that link.
            _viewModel.Common.MainReserving = Convert.ToBoolean(_model.EnableDisable.MAIN);
            _viewModel.Common.EnableSlaveReservingEthernet1 = !Convert.ToBoolean(_model.EnableDisable.Disable_eth1_in_Slave);
            _viewModel.Common.EnableSlaveReservingEthernet2 = !Convert.ToBoolean(_model.EnableDisable.Disable_eth2_in_Slave);
            _viewModel.Common.EnableSlaveReservingGPRS = !Convert.ToBoolean(_model.EnableDisable.Disable_gprs_in_Slave);
        }

        public virtual void ModelToVModelDeviceEthernet(Device device, Theading_device heading_device)
        {
            // The IP is copied only when every link in the chain is non-null; otherwise the device
            // keeps its current IP.
            if (heading_device.EthernetDevice?.IP?.IPstring != null)
            {
                device.IP.IPstring = heading_device.EthernetDevice.IP.IPstring;
            }

            // Bytes 6 and 7 of the password list hold the TCP port in machine byte order. For
            // example, bytes 0x02 and 0x19 on a little-endian machine give 0x1902, which is 6402.
            // A list shorter than eight bytes leaves TcpPort unchanged.
            if (heading_device.password.Count >= 8)
            {
                device.TcpPort = BitConverter.ToUInt16(heading_device.password.ToArray(), 6);
            }

            device.TcpRole = heading_device.port.server;
            device.TcpFast = Convert.ToBoolean(heading_device.port.enableFastIP);
        }

        public virtual void ModelToVModelDeviceT54(T54Device device, Theading_device heading_device)
        {
            T54DeviceParameterAddressTi parameter = device.Parameter;
            // The password list packs the T54 settings: bytes 0 to 3 hold a float coefficient,
            // bytes 4 and 5 the RTU address of the referenced TI parameter, and bytes 6 and 7 a
            // flag word.
            parameter.Coefficient = BitConverter.ToSingle(heading_device.password.ToArray(), 0);

            ushort address = BitConverter.ToUInt16(heading_device.password.ToArray(), 4);

            // Every device is scanned with no break, so when several devices have a used TI
            // parameter at this address, the last one in list order wins. If none matches,
            // Parameter keeps its previous value.
            foreach (Device d in _viewModel.Devices.ListDevices)
            {
                ParameterAddress pa = d.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Ti && p.IsUse).FirstOrDefault(p => p.AddressesRtu[0] == address);
                if (pa != null)
                {
                    parameter.Parameter = pa;
                }
            }

            ushort type = BitConverter.ToUInt16(heading_device.password.ToArray(), 6);
            // Bit 0 gives ValueType and bit 1 gives ValueSign. For example, 0x0003 gives 1 and 1,
            // while 0x0002 gives 0 and 1.
            parameter.ValueType = (ushort)(type & 0x0001);
            parameter.ValueSign = (ushort)((type >> 1) & 0x0001);
        }

        public virtual void ModelToVModelDeviceMercury20X(Mercury20XDevice device, Theading_device heading_device)
        {
            // The address is read from the heading record's GooseSubscriber.ConfRev field; no
            // separate field is used for it.
            device.Address = heading_device.GooseSubscriber.ConfRev;
        }

        public virtual void ModelToVModelDeviceIec61850(Iec61850Device device, Theading_device heading_device)
        {
            // An existing client is reused and refilled; a new one is created only when none is
            // attached.
            if (device.Client == null)
            {
                device.Client = new ClientClass(_viewModel);
            }
            ModelToVModelIec61850Client(heading_device.Iec61850Client, device);
        }

        public override void ModelToVModelDeviceSpecific(Device device, Theading_device heading_device)
        {
            // Ethernet settings are applied to any Ethernet-port device first. After that, at most
            // one type handler runs, because each branch returns. Types not listed get only the
            // Ethernet step, and T54 devices are filled later by ModelToVModelDevicesT54.
            if (device.IsEthernetPort)
            {
                ModelToVModelDeviceEthernet(device, heading_device);
            }
            if (device.Type == TypePollingDeviceEnum.Goose)
            {
                ModelToVModelDeviceGooseSubscriber((GooseDevice)device, heading_device);
                ModelToVModelDeviceGooseSubscriberExternalParameters((GooseDevice)device, heading_device);
                return;
            }
            if (device.Type == TypePollingDeviceEnum.ModbusIed)
            {
                ModelToVModelDeviceModbusIed((ModbusDevice)device, heading_device);
                return;
            }
            if (device.Type == TypePollingDeviceEnum.A1800)
            {
                ModelToVModelDeviceA1800((A1800Device)device, heading_device);
                return;
            }
            if (device.Type == TypePollingDeviceEnum.Sirius)
            {
                ModelToVModelDeviceSirius((SiriusDevice)device, heading_device);
                return;
            }
            if (device.Type == TypePollingDeviceEnum.Iec101)
            {
                ModelToVModelDeviceIec101((Iec101Device)device, heading_device);
                return;
            }
            if (device.Type == TypePollingDeviceEnum.Iec103Ied)
            {
                ModelToVModelDeviceIec103((Iec103Device)device, heading_device);
                return;
            }
            if (device.Type == TypePollingDeviceEnum.Ce6850m)
            {
                ModelToVModelDeviceCe6850m((Ce6850mDevice)device, heading_device);
                return;
            }
            if (device.Type == TypePollingDeviceEnum.Mercury20X)
            {
                ModelToVModelDeviceMercury20X((Mercury20XDevice)device, heading_device);
                return;
            }
            if (device.Type == TypePollingDeviceEnum.Iec61850)
            {
                ModelToVModelDeviceIec61850((Iec61850Device)device, heading_device);
                return;
            }
        }

        public virtual void ModelToVModelDevicesT54()
        {
            // Records are matched to devices by position: the i-th heading record with type_device
            // 28 and name_device 0 feeds the i-th T54 device in list order. With 3 records and 2
            // devices, only the first two records are used. Devices without a matching record stay
            // unchanged.
            List<Theading_device> t54unknown = _model.heading_devices.Where(d => d.type_device == 28)
                                                                     .Where(d => d.name_device == 0).ToList();

            List<Device> t54devices = _viewModel.Devices.ListDevices.Where(d => d.Type == TypePollingDeviceEnum.T54)
                                                                    .ToList();

            for (int i = 0; i < t54unknown.Count; i++)
            {
                if (i < t54devices.Count)
                {
                    ModelToVModelDeviceT54((T54Device)t54devices[i], t54unknown[i]);
                }
            }
        }

        public override void ModelToVModelDeviceParameters()
        {
            // These counters are passed by ref, so each loading step continues numbering where the
            // previous one stopped; j is shared by all three steps.
            int n = 0, m = 0, k = 0, l = 0, j = 0;

            // When reCreate is off, the existing list is cleared in place, so objects already
            // bound to ChannelsAdressing keep their reference.
            if (reCreate)
            {
                _viewModel.ChannelsAdressing = new ChannelsAdressing(_viewModel);
            }
            else
            {
                _viewModel.ChannelsAdressing.ParametersAdressing.Clear();
            }
            // The channel names are rebuilt from the current channel settings, so channels must be
            // loaded before this step runs.
            _viewModel.ChannelsAdressing.ListChannelName.Clear();
            _viewModel.ChannelsSetting.Channels.Select(c => c.Name).ForEach(name => _viewModel.ChannelsAdressing.ListChannelName.Add(name));
            // Address checking is switched off during bulk loading, then switched back on and run
            // once over the complete set in CheckAllAddressing.
            _viewModel.ChannelsAdressing.NotCheckAddresses = true;

            ModelToVModelDeviceParametersMain(ref m, ref n, ref l, ref k, ref j);

            ModelToVModelDeviceParametersReserve(ref j);

            ModelToVModelDeviceParametersTsOprosa(ref j);

            _viewModel.ChannelsAdressing.UpdateParameters();

            _viewModel.ChannelsAdressing.NotCheckAddresses = false;
            _viewModel.ChannelsAdressing.CheckAllAddressing();
            ModelToVModelDevicesSumInternal();
            // T54 resolution comes last because it searches the TI parameters created above.
            ModelToVModelDevicesT54();
        }

        public virtual void ModelToVModelIec61850Common()
        {
            if (reCreate)
            {
                _viewModel.Iec61850Model.Common = new CommonClass(_viewModel);
            }
            _viewModel.Iec61850Model.Common.IedName = _model.Iec61850.Common.IedName;
            _viewModel.Iec61850Model.Common.ApName = _model.Iec61850.Common.ApName;
            // Mode is matched by Index. An unknown index falls back to the first list entry, which
            // is null if the list is empty.
            _viewModel.Iec61850Model.Common.Mode = _viewModel.Iec61850Model.Common.ListModes.Where(x => x.Index == _model.Iec61850.Common.Mode).FirstOrDefault();
            if (_viewModel.Iec61850Model.Common.Mode == null)
            {
                _viewModel.Iec61850Model.Common.Mode = _viewModel.Iec61850Model.Common.ListModes.FirstOrDefault();
            }
        }

        public virtual void ModelToVModelIec61850Mms()
        {
            if (reCreate)
            {
                _viewModel.Iec61850Model.Mms = new MmsClass();
            }
            // Without reCreate, the existing Mms object is refilled field by field.
            _viewModel.Iec61850Model.Mms.P_Selector = _model.Iec61850.Mms.P_Selector;
            _viewModel.Iec61850Model.Mms.S_Selector = _model.Iec61850.Mms.S_Selector;
            _viewModel.Iec61850Model.Mms.T_Selector = _model.Iec61850.Mms.T_Selector;
            _viewModel.Iec61850Model.Mms.AP_Title = _model.Iec61850.Mms.AP_Title;
            _viewModel.Iec61850Model.Mms.AE_Qualifer = _model.Iec61850.Mms.AE_Qualifer;
        }

        public virtual void ModelToVModelIec61850ModelLogicalNodeBase(TIec61850ModelCDC_NodeLN lnM, ViewModel.Iec61850.LogicalNode lnVM)
        {
            lnVM.Prefix = lnM.Prefix;
        }

        public virtual void ModelToVModelIec61850ModelCDC_NodeBase(TIec61850Mapping_Node nodeM, MappingNode nodeVM)
        {
            // Source is matched by EnumIndex and falls back to the first entry. ListSource must
            // not be empty, because First() throws on an empty sequence.
            nodeVM.Source = nodeVM.ListSource.Where(v => v.EnumIndex == nodeM.Settings.Source).FirstOrDefault();
            if (nodeVM.Source == null)
            {
                nodeVM.Source = nodeVM.ListSource.First();
            }
        }

        public virtual void ModelToVModelIec61850ModelCDC_NodeValue(TIec61850Mapping_NodeValue nodeM, MappingNode nodeVM)
        {
            // The three type checks are independent, and each reads the first four bytes of Value
            // in its own format. A null Value gives 0.
            if (nodeVM.IsValueInt())
                nodeVM.IntValue = nodeM.Value == null ? 0 : BitConverter.ToInt32(nodeM.Value.ToArray(), 0);
            if (nodeVM.IsValueUInt())
                nodeVM.UIntValue = nodeM.Value == null ? 0 : BitConverter.ToUInt32(nodeM.Value.ToArray(), 0);
            if (nodeVM.IsValueFloat())
                nodeVM.FloatValue = nodeM.Value == null ? 0 : BitConverter.ToSingle(nodeM.Value.ToArray(), 0);
        }

        public virtual void ModelToVModelIec61850ModelCDC_NodeValueRef(TIec61850Mapping_Node nodeM, MappingNode nodeVM)
        {
            // Candidates are the addresses whose parameter type byte equals Settings.Type. Of
            // these, the one whose first RTU address equals Value.Index is chosen, and if none
            // matches, the references stay untouched.
            var parameterAddress = _viewModel.ChannelsAdressing.ParametersAdressing.Where(v => (byte)v.ParameterType == nodeM.Settings.Type).ToList();
            ParameterAddress parameterAddressRef;
            parameterAddressRef = parameterAddress.Where(p => p.AddressesRtu[0] == nodeM.Value.Index).FirstOrDefault();
            if (parameterAddressRef != null)
            {
                nodeVM.DeviceRef = parameterAddressRef.ParentDevice;
                nodeVM.ValueRef = parameterAddressRef;
                if (nodeVM.ParentNode is DoublePointControl || nodeVM.ParentNode is DPS)
                {
                    // Double-point stVal nodes need a second address, which is looked up by
                    // Index2; Value2Ref may end up null.
                    if (nodeVM.Name.Contains("stVal"))
                    {
                        parameterAddressRef = parameterAddress.Where(p => p.AddressesRtu[0] == nodeM.Value.Index2).FirstOrDefault();
                        nodeVM.Value2Ref = parameterAddressRef;
                    }
                }
            }
        }

        public virtual void ModelToVModelIec61850ModelCDC_MappingNode(TIec61850Mapping_Node nodeM, MappingNode nodeVM)
        {
            // Only the Value and ValueRef sources load data, and any other source leaves the node
            // as is. Source must already be set, which NodeDA ensures by calling NodeBase first.
            switch (nodeVM.Source.EnumIndex)
            {
                case (int)MappingValueTypeEnum.Value:
                    ModelToVModelIec61850ModelCDC_NodeValue(nodeM.Value, nodeVM);
                    break;
                case (int)MappingValueTypeEnum.ValueRef:
                    ModelToVModelIec61850ModelCDC_NodeValueRef(nodeM, nodeVM);
                    break;
            }
        }

        public virtual void ModelToVModelIec61850ModelCDC_NodeDA(TIec61850ModelCDC_NodeDA nodeM, Iec61850DataAttribute nodeVM)
        {
            ModelToVModelIec61850ModelCDC_NodeBase(nodeM, nodeVM);
            ModelToVModelIec61850ModelCDC_MappingNode(nodeM, nodeVM);
        }

        public virtual void ModelToVModelIec61850ModelCDC_Node_CSWI_Pos(TIec61850ModelCDC_DPC_Settings nodeM, DoublePointControl nodeVM)
        {
            nodeVM.InterlockingNodeName = nodeM.InterlockingLnName;
            nodeVM.SwitchingNodeName = nodeM.SwitchingLnName;
            var lp = _viewModel.ChannelsAdressing.ParametersTu.ToList();
            // A ValueIndex below 0x800 is matched against the first TU address of each double TU
            // parameter. At or above 0x800, no reference is set.
            ParameterAddressTuDouble parameterAddressRef = nodeM.ValueIndex < 0x800 ? lp.Where(p => p.ListTu[0].AddressRtu == nodeM.ValueIndex).FirstOrDefault() : null;
            if (parameterAddressRef != null)
            {
                nodeVM.DeviceRef = parameterAddressRef.ParentDevice;
                nodeVM.ValueRef = parameterAddressRef;
            }
        }

        public virtual void ModelToVModelIec61850ModelCDC_NodeDOSpecific(TIec61850ModelCDC_NodeDO nodeM, ModelNode nodeVM)
        {
            // Only Pos data objects under a CSWI node are cast to DPC settings; other data objects
            // get no specific handling here.
            if (nodeVM.ParentNode is CSWI && nodeVM.Name.Contains("Pos"))
            {
                ModelToVModelIec61850ModelCDC_Node_CSWI_Pos((TIec61850ModelCDC_DPC_Settings)nodeM, (DoublePointControl)nodeVM);
            }
        }
    }
}
