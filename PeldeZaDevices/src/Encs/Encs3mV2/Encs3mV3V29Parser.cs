/*
 * Converts Encs3mV2 device settings in both directions between the editor's view model
 * (_viewModel) and the stored model (_model), building on Encs3mV3V28Parser. VModelToModel drives
 * a fixed sequence of section writers. The overrides here cover the SNMP community per LAN,
 * Sirius, IEC 101 slave, Bmrz and SPODES device fields, and IEC 61850 mapping and control nodes;
 * each ModelToVModel method is mirrored by a VModelToModel method that writes the same stored
 * fields back. Some stored fields are reused: GooseSubscriber.checkTest and checkTime carry IEC
 * 101 and Bmrz flags, and port.ignorVLAN carries the Sirius register order. Control nodes pack a
 * 31-bit confirmation time and a flag in one uint.
 */
using System;
using System.Linq;
using PeldeZa.Devices.Encs.Encs3mV2.Model;
using PeldeZa.Devices.Encs.Encs3mV2.ViewModel;
using PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850;
using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Encs.Encs3mV2
{
    public class Encs3mV3V29Parser:Encs3mV3V28Parser
    {
        /// <summary>
        /// Runs the section writers in this fixed order against the shared _viewModel and _model.
        /// VModelToModelUdpSnmp, overridden below, rebuilds _model.udp_snmp from scratch.
        /// </summary>
        public override void VModelToModel(Encs3mV2ViewModel viewModel)
        {
            VModelToModelVersion();
            VModelToModelMyIP();
            VModelToModelGlobalEnableDisable();

            VModelToModelPassword();
            VModelToModelInfoString();
            VModelToModelEthernetDefine();
            VModelToModelRouting();
            VModelToModelNat();
            VModelToModelPtp();
            VModelToModelRstp();

            VModelToModelIec104();

            VModelToModelTuWaitRingModem();
            VModelToModelEphemeralPort();

            VModelToModelChannels();

            VModelToModelUarts();
            VModelToModelUdp();
            VModelToModelUdpSnmpPorts();
            VModelToModelUdpSnmp();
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
        #region Ethernet
        
        /// <summary>
        /// The base class fills the LAN first. Then, when reCreate is set, a fresh UdpSnmp replaces
        /// the settings object before the community is copied in. Index i must exist in
        /// _model.udp_snmp. The writer below always produces two entries.
        /// </summary>
        public override void ModelToVModelNetWorkLan(int i, NetWorkLan Lan)
        {
            base.ModelToVModelNetWorkLan(i, Lan);
            if (reCreate)
                Lan.UdpSnmpSettings = new UdpSnmp(_viewModel);
            Lan.UdpSnmpSettings.Community = _model.udp_snmp[i].Community;
        }
        #endregion

        #region Devices
        
        /// <summary>
        /// Replaces the base mapping without calling it. The register order is kept in the port's
        /// ignorVLAN field and the sync address in TI_start_adr; VModelToModelDeviceSirius writes
        /// the same two fields back.
        /// </summary>
        public override void ModelToVModelDeviceSirius(SiriusDevice device, Theading_device heading_device)
        {
            device.RegisterOrder = heading_device.port.ignorVLAN;
            device.SynchAddress = heading_device.TI_start_adr;
        }
        #endregion

        #region Devices->MEK->Iec101Sl


        /// <summary>
        /// Number100Group is stored zero-based, so a stored 0 appears as group 1. GI is stored
        /// inverted: checkTime 0 means EnableGI is true. Any nonzero checkTest means
        /// UserProcessReset.
        /// </summary>
        public override void ModelToVModelDeviceIec101(Iec101Device device, Theading_device heading_device)
        {
            device.Enable100Group = Convert.ToBoolean(heading_device.port.enable100_gr1);
            device.Number100Group = (byte)(heading_device.port.nomer100_gr + 1);
            device.UserProcessReset = heading_device.GooseSubscriber.checkTest != 0;
            device.EnableGI = heading_device.GooseSubscriber.checkTime == 0;
        }
        #endregion

        #region Bmrz



        /// <summary>
        /// Convert.ToBoolean treats any nonzero checkTime as true.
        /// </summary>
        public virtual void ModelToVModelDevice_Bmrz_RequestTime(BmrzDevice device, Theading_device heading_device)
        {
            device.RequestTime = Convert.ToBoolean(heading_device.GooseSubscriber.checkTime);
        }

        /// <summary>
        /// Copies checkTest unchanged, so the view model sees the raw stored byte.
        /// </summary>
        public virtual void ModelToVModelDevice_Bmrz_SynchronizationFunction(BmrzDevice device, Theading_device heading_device)
        {
            device.SynchronizationFunction = heading_device.GooseSubscriber.checkTest;
        }
        
        /// <summary>
        /// Each field has its own virtual method, so a derived parser can replace one without
        /// touching the other.
        /// </summary>
        public override void ModelToVModelDeviceBmrz(BmrzDevice device, Theading_device heading_device)
        {
            ModelToVModelDevice_Bmrz_RequestTime(device,heading_device);
            ModelToVModelDevice_Bmrz_SynchronizationFunction(device, heading_device);
        }
        #endregion

        #region Devices->SPODES

        /// <summary>
        /// If the heading has no SpodesDevice block, the device keeps whatever values it already
        /// had. Enumerated settings are matched by Index against the device's option lists. A
        /// stored index missing from a list yields null, which VModelToModelDeviceSpodes writes
        /// back as 0.
        /// </summary>
        public virtual void ModelToVModelDeviceSpodes(SpodesDevice device,Theading_device heading_device)
        {
            if (heading_device.SpodesDevice == null) return;

            device.SpodesAddressSn = heading_device.SpodesDevice.addressSN;
            device.SpodesAddressLn = heading_device.SpodesDevice.addressLN;
            device.SpodesWaitAnswerTime = heading_device.SpodesDevice.waitAnswerTime;
            device.SpodesVersion = device.SpodesVersionList.FirstOrDefault(x => x.Index == heading_device.SpodesDevice.version);
            device.SpodesAuthType = device.SpodesAuthTypeList.FirstOrDefault(x => x.Index == heading_device.SpodesDevice.authType);
            device.SpodesPriority = device.SpodesPriorityList.FirstOrDefault(x => x.Index == heading_device.SpodesDevice.priority);
            device.SpodesServiceClass = device.SpodesServiceClassList.FirstOrDefault(x => x.Index == heading_device.SpodesDevice.serviceClass);
            device.SpodesPassword = heading_device.SpodesDevice.password;
        }
        
        /// <summary>
        /// The base class maps the other device types. SPODES is added on top, and the as cast
        /// relies on Type matching the runtime class.
        /// </summary>
        public override void ModelToVModelDeviceSpecific(Device device, Theading_device heading_device)
        {
            base.ModelToVModelDeviceSpecific(device, heading_device);

            if (device.Type == TypePollingDeviceEnum.Spodes) ModelToVModelDeviceSpodes(device as SpodesDevice,heading_device);
        }
        #endregion

        #region [+] Iec61850
        #region Mapping
        /// <summary>
        /// Finds the bound parameter by filtering addressing entries to the node's stored parameter
        /// type, then matching the first RTU address against Value.Index. If nothing matches,
        /// nodeVM is left untouched. For double-point nodes, Index2 selects between a second
        /// parameter and a constant. For example, Index2 = 5 looks up the parameter at address 5
        /// (ValueType 0), while 0x1000 or above means ValueType 1.
        /// </summary>
        public override void ModelToVModelIec61850ModelCDC_NodeValueRef(TIec61850Mapping_Node nodeM, MappingNode nodeVM)
        {
            var viewModels = _viewModel.ChannelsAdressing.ParametersAdressing.Where(v => (byte)v.ParameterType == nodeM.Settings.Type).ToList();

            var vmValueRef = viewModels.Where(p => p.AddressesRtu[0] == nodeM.Value.Index).FirstOrDefault();
            if (vmValueRef != null)
            {
                // Refreshes the device list before DeviceRef is set, presumably so the chosen
                // parent device is among the selectable items.
                nodeVM.UpdateListDeviceRef();
                nodeVM.DeviceRef = vmValueRef.ParentDevice;
                nodeVM.ValueRef = vmValueRef;

                if (nodeVM.bType == tBasicTypeEnum.Dbpos)
                {//Double
                    if (nodeM.Value.Index2 < 0x1000)
                    {//parameter
                        // Reuses the same type-filtered list. If no entry has this address,
                        // Value2Ref becomes null while ValueType is still 0.
                        vmValueRef = viewModels.Where(p => p.AddressesRtu[0] == nodeM.Value.Index2).FirstOrDefault();

                        nodeVM.Value2Ref = vmValueRef;
                        nodeVM.ValueType = 0;
                    }
                    else
                    {//value
                        nodeVM.ValueType = 1;
                    }
                }
            }
        }
        #endregion



        #region Control
        /// <summary>
        /// Both references come from GetControl with slot 0 for the "on" index and slot 1 for the
        /// "off" index. ParentDevice is null when no control is found. TimeConfirmed packs a 31-bit
        /// time with the position-reached flag in bit 31. For example, a stored 0x80000064 gives
        /// TimeConfirmed 100 and Check_PositionReached true.
        /// </summary>
        public override void ModelToVModelIec61850ModelCDC_Node_GGIO_SPCSO(TIec61850ModelCDC_SPC_Settings nodeM, PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850.SPC nodeVM)
        {
            nodeVM.DeviceOnRef = ModelToVModelIec61850ModelCDC_Node_GetControl(0, nodeM.ValueIndex)?.ParentDevice;
            nodeVM.ValueOnRef = ModelToVModelIec61850ModelCDC_Node_GetControl(0, nodeM.ValueIndex);
            nodeVM.DeviceOffRef = ModelToVModelIec61850ModelCDC_Node_GetControl(1, nodeM.Value2Index)?.ParentDevice;
            nodeVM.ValueOffRef = ModelToVModelIec61850ModelCDC_Node_GetControl(1, nodeM.Value2Index);

            nodeVM.TimeConfirmed = nodeM.TimeConfirmed & 0x7F_FF_FF_FF;
            nodeVM.Check_PositionReached = Convert.ToBoolean((nodeM.TimeConfirmed >> 31) & 1);
        }
        /// <summary>
        /// Same on/off lookup and TimeConfirmed unpacking as the single-point version, applied to a
        /// double-point control.
        /// </summary>
        public override void ModelToVModelIec61850ModelCDC_Node_GGIO_DPCSO(TIec61850ModelCDC_DPC_Settings nodeM, PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850.DoublePointControl nodeVM)
        {
            nodeVM.DeviceOnRef = ModelToVModelIec61850ModelCDC_Node_GetControl(0, nodeM.ValueIndex)?.ParentDevice;
            nodeVM.ValueOnRef = ModelToVModelIec61850ModelCDC_Node_GetControl(0, nodeM.ValueIndex);
            nodeVM.DeviceOffRef = ModelToVModelIec61850ModelCDC_Node_GetControl(1, nodeM.Value2Index)?.ParentDevice;
            nodeVM.ValueOffRef = ModelToVModelIec61850ModelCDC_Node_GetControl(1, nodeM.Value2Index);

            nodeVM.TimeConfirmed = nodeM.TimeConfirmed & 0x7F_FF_FF_FF;
            nodeVM.Check_PositionReached = Convert.ToBoolean((nodeM.TimeConfirmed >> 31) & 1);
        }
        /// <summary>
        /// Also copies the stored interlocking and switching LN names as plain strings. The writer
        /// takes them from the selected nodes' Path instead.
        /// </summary>
        public override void ModelToVModelIec61850ModelCDC_Node_CSWI_Pos(
            TIec61850ModelCDC_DPC_Settings nodeM,
            PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850.DoublePointControl nodeVM)
        {
            nodeVM.InterlockingNodeName = nodeM.InterlockingLnName;
            nodeVM.SwitchingNodeName = nodeM.SwitchingLnName;
            nodeVM.DeviceOnRef = ModelToVModelIec61850ModelCDC_Node_GetControl(0, nodeM.ValueIndex)?.ParentDevice;
            nodeVM.ValueOnRef = ModelToVModelIec61850ModelCDC_Node_GetControl(0, nodeM.ValueIndex);
            nodeVM.DeviceOffRef = ModelToVModelIec61850ModelCDC_Node_GetControl(1, nodeM.Value2Index)?.ParentDevice;
            nodeVM.ValueOffRef = ModelToVModelIec61850ModelCDC_Node_GetControl(1, nodeM.Value2Index);

            nodeVM.TimeConfirmed = nodeM.TimeConfirmed & 0x7F_FF_FF_FF;
            nodeVM.Check_PositionReached = Convert.ToBoolean((nodeM.TimeConfirmed >> 31) & 1);
        }
        #endregion
        #endregion
        #region To Model

        #region Ethernet

        /// <summary>
        /// The flag byte is 1 whenever a community string is set and 0 when it is null or empty.
        /// The string itself is copied either way.
        /// </summary>
        public virtual void VModelToModelUdpSnmpEth(Tudp_snmp udpM, UdpSnmp udp)
        {
            udpM.Disable_standart_community = Convert.ToByte((String.IsNullOrEmpty(udp.Community)) ? false : true);
            udpM.Community = udp.Community;
        }

        /// <summary>
        /// Always builds exactly two entries, discarding any previous list. Slots beyond the number
        /// of LANs stay default-constructed. A LAN whose UdpSnmpSettings is null is converted from
        /// a new UdpSnmp instead.
        /// </summary>
        public virtual void VModelToModelUdpSnmp()
        {
            _model.udp_snmp = new System.Collections.Generic.List<Tudp_snmp>();
            for (int i = 0; i < 2; i++)
            {
                _model.udp_snmp.Add(new Tudp_snmp());
                // If NetWorkLans is null, the lifted comparison with a null Count is false and the
                // slot is left default.
                if (i < _viewModel.NetWorkLans?.ListNetWorkLans.Count)
                    VModelToModelUdpSnmpEth(_model.udp_snmp[i], _viewModel.NetWorkLans.ListNetWorkLans[i].UdpSnmpSettings ?? new UdpSnmp(_viewModel));
            }
        }

        #endregion

        #region Devices
        
        /// <summary>
        /// Inverse of the Sirius read above: the register order goes into port.ignorVLAN and the
        /// sync address into TI_start_adr.
        /// </summary>
        public override void VModelToModelDeviceSirius(Theading_device heading_device, SiriusDevice device)
        {
            heading_device.port.ignorVLAN = device.RegisterOrder;
            heading_device.TI_start_adr = device.SynchAddress;
        }
        #endregion

        #region Devices->MEK
        
        /// <summary>
        /// Stores the group number zero-based, so group 1 becomes 0. A group number of 0 would give
        /// -1, which Convert.ToByte rejects with OverflowException. A missing GooseSubscriber is
        /// created before the two flags are written. checkTime holds the negation of EnableGI,
        /// matching the read side.
        /// </summary>
        public override void VModelToModelDevice_Iec101(Theading_device heading_device, Iec101Device device)
        {
            heading_device.port.enable100_gr1 = Convert.ToByte(device.Enable100Group);
            heading_device.port.nomer100_gr = Convert.ToByte(device.Number100Group - 1);

            if (heading_device.GooseSubscriber == null)
                heading_device.GooseSubscriber = new TGooseSubscriber();

            heading_device.GooseSubscriber.checkTest = Convert.ToByte(device.UserProcessReset);
            heading_device.GooseSubscriber.checkTime = Convert.ToByte(!device.EnableGI);
        }
        #endregion

        #region Bmrz


        /// <summary>
        /// Creates the GooseSubscriber if needed, so this step and the synchronization step work in
        /// either order.
        /// </summary>
        public virtual void VModelToModelDevice_Bmrz_RequestTime(Theading_device heading_device, BmrzDevice device)
        {
            if (heading_device.GooseSubscriber == null)
                heading_device.GooseSubscriber = new TGooseSubscriber();

            heading_device.GooseSubscriber.checkTime = Convert.ToByte(device.RequestTime);
        }

        /// <summary>
        /// Writes SynchronizationFunction as a byte into checkTest, the field the IEC 101 mapping
        /// uses for UserProcessReset.
        /// </summary>
        public virtual void VModelToModelDevice_Bmrz_SynchronizationFunction(Theading_device heading_device, BmrzDevice device)
        {
            if (heading_device.GooseSubscriber == null)
                heading_device.GooseSubscriber = new TGooseSubscriber();

            heading_device.GooseSubscriber.checkTest = Convert.ToByte(device.SynchronizationFunction);
        }
        public override void VModelToModelDeviceBmrz(Theading_device heading_device, BmrzDevice device)
        {
            VModelToModelDevice_Bmrz_RequestTime(heading_device, device);
            VModelToModelDevice_Bmrz_SynchronizationFunction(heading_device, device);
            
        }
        #endregion
        #region Devices->SPODES

        /// <summary>
        /// Always replaces any existing SPODES block with a new TSPODES. Enumerated choices left
        /// unselected are stored as index 0.
        /// </summary>
        public virtual void VModelToModelDeviceSpodes(Theading_device heading_device, SpodesDevice device)
        {
            heading_device.SpodesDevice = new TSPODES();
            heading_device.SpodesDevice.addressSN = device.SpodesAddressSn;
            heading_device.SpodesDevice.addressLN = device.SpodesAddressLn;
            heading_device.SpodesDevice.waitAnswerTime = device.SpodesWaitAnswerTime;
            heading_device.SpodesDevice.version = (byte)(device.SpodesVersion?.Index ?? 0);
            heading_device.SpodesDevice.authType = (byte)(device.SpodesAuthType?.Index ?? 0);
            heading_device.SpodesDevice.priority = (byte)(device.SpodesPriority?.Index ?? 0);
            heading_device.SpodesDevice.serviceClass = (byte)(device.SpodesServiceClass?.Index ?? 0);
            heading_device.SpodesDevice.password = device.SpodesPassword;
        }
        
        /// <summary>
        /// Dispatches on device.Type to the type-specific writer, replacing the base method without
        /// calling it. Each branch casts with as, so Type must match the runtime class. IEC 101
        /// slaves first get the shared fields, then the Mode 1 layout or the other layout. Any type
        /// except None, including types with no branch here, then has its parameters written.
        /// </summary>
        public override void VModelToModelDeviceSpecific(Theading_device heading_device, Device device)
        {
            if (device.Type == TypePollingDeviceEnum.Goose)
            {
                VModelToModelDeviceGooseSubscriber(heading_device, device as GooseDevice);
                VModelToModelDeviceGooseSubscriberExternalParameters(heading_device, device as GooseDevice);
            }
            else if (device.Type == TypePollingDeviceEnum.ModbusIed)
            {
                VModelToModelDeviceModbusIed(heading_device, device as ModbusDevice);
            }
            else if (device.Type == TypePollingDeviceEnum.ModbusNew)
            {
                VModelToModelDeviceModbusNew(heading_device, device as ModbusNewDevice);
            }
            else if (device.Type == TypePollingDeviceEnum.A1800)
            {
                VModelToModelDeviceA1800(heading_device, device as A1800Device);
            }
            else if (device.Type == TypePollingDeviceEnum.Sirius)
            {
                VModelToModelDeviceSirius(heading_device, device as SiriusDevice);
            }
            else if (device.Type == TypePollingDeviceEnum.Iec101CtrlSLave)
            {
                VModelToModelDevice_Iec101(heading_device, device as Iec101Device);
                if((device as Iec101Device).Mode==1)
                    VModelToModelDevice_Iec101New(heading_device, device as Iec101Device);
                else
                    VModelToModelDevice_Iec101Old(heading_device, device as Iec101Device);
            }
            else if (device.Type == TypePollingDeviceEnum.Iec103Ied)
            {
                VModelToModelDeviceIec103(heading_device, device as Iec103Device);
            }
            else if (device.Type == TypePollingDeviceEnum.SumInternal)
            {
                VModelToModelDeviceSumInternal(heading_device, device as SumInternalDevice);
            }
            else if (device.Type == TypePollingDeviceEnum.Ce6850m)
            {
                VModelToModelDeviceCe6850m(heading_device, device as Ce6850mDevice);
            }
            else if (device.Type == TypePollingDeviceEnum.Ce30x)
            {
                VModelToModelDeviceCe30x(heading_device, device as Ce30xDevice);
            }
            else if (device.Type == TypePollingDeviceEnum.T54)
            {
                VModelToModelDeviceT54(heading_device, device as T54Device);
            }
            else if (device.Type == TypePollingDeviceEnum.Mercury20X)
            {
                VModelToModelDeviceMercury20X(heading_device, device as Mercury20XDevice);
            }
            else if (device.Type == TypePollingDeviceEnum.Iec61850)
            {
                VModelToModelDeviceIec61850(heading_device, device as Iec61850Device);
            }
            else if (device.Type == TypePollingDeviceEnum.LogicDO)
            {
                VModelToModelDeviceLogicDO(heading_device, device as LogicDODevice);
            }
            else if (device.Type == TypePollingDeviceEnum.Snmp)
            {
                VModelToModelDeviceSnmp(heading_device, device as SnmpDevice);
            }
            else if (device.Type == TypePollingDeviceEnum.SpaBus)
            {
                VModelToModelDeviceSpaBus(heading_device, device as SpaBusDevice);
            }
            else if (device.Type == TypePollingDeviceEnum.Bmrz)
            {
                VModelToModelDeviceBmrz(heading_device, device as BmrzDevice);
            }
            else if(device.Type==TypePollingDeviceEnum.Spodes)
            {
                VModelToModelDeviceSpodes(heading_device,device as SpodesDevice);
            }


            if (device.Type != TypePollingDeviceEnum.None)
                VModelToModelDeviceParameters(heading_device, device);
        }
        #endregion
        #region Iec61850

        #region Mapping
        /// <summary>
        /// Without a bound value the index is cleared to 0 and the method returns early. In that
        /// case Settings.Type and Index2 keep their previous contents.
        /// </summary>
        public override void VModelToModelIec61850ModelCDC_NodeValueRef(TIec61850Mapping_Node nodeM, MappingNode nodeVM)
        {
            if (nodeVM.ValueRef == null)
            {
                nodeM.Value.Index = 0;
                return;
            }

            var viewModels = _viewModel.ChannelsAdressing.ParametersAdressing.Where(v => (byte)v.ParameterType == nodeM.Settings.Type).ToList();
            

            // The node stores only the first RTU address of the bound parameter. The read side
            // finds the parameter again by that address.
            nodeM.Value.Index = nodeVM.ValueRef.AddressesRtu[0];
            if (nodeVM.bType == tBasicTypeEnum.Dbpos)
            {//Double
                // A constant value, or a parameter mode with no second reference, is stored as the
                // 0x1000 marker. The read side treats this as ValueType 1.
                if (nodeVM.ValueType == 0 && nodeVM.Value2Ref != null)
                {//parameter
                    nodeM.Value.Index2 = nodeVM.Value2Ref.AddressesRtu[0];
                }
                else
                {//value
                    nodeM.Value.Index2 = 0x1000;
                }
            }
            // Written last from the bound parameter's own type, so the read side filters
            // candidates by the same type.
            nodeM.Settings.Type = (byte)nodeVM.ValueRef.ParameterType;
        }
        #endregion

        #region Control
        /// <summary>
        /// Unbound on/off references are stored as index 0. Bit 31 of the time is cleared and then
        /// replaced by the flag. For example, time 100 with the flag set is stored as 0x80000064.
        /// (uint)(1 &lt;&lt; 31) yields 0x80000000.
        /// </summary>
        public override void VModelToModelIec61850ModelCDC_Node_GGIO_SPCSO(TIec61850ModelCDC_SPC_Settings nodeM, PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850.SPC nodeVM)
        {
            nodeM.ValueIndex = nodeVM.ValueOnRef?.AddressesRtu[0] ?? 0;
            nodeM.Value2Index = nodeVM.ValueOffRef?.AddressesRtu[0] ?? 0;

            nodeM.TimeConfirmed = nodeVM.TimeConfirmed & 0x7F_FF_FF_FF;
            nodeM.TimeConfirmed |= (uint)((nodeVM.Check_PositionReached) ? 1 << 31 : 0);
        }
        /// <summary>
        /// Same index and TimeConfirmed packing as the single-point writer, for a double-point
        /// control.
        /// </summary>
        public override void VModelToModelIec61850ModelCDC_Node_GGIO_DPCSO(TIec61850ModelCDC_DPC_Settings nodeM, PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850.DoublePointControl nodeVM)
        {
            nodeM.ValueIndex = nodeVM.ValueOnRef?.AddressesRtu[0] ?? 0;
            nodeM.Value2Index = nodeVM.ValueOffRef?.AddressesRtu[0] ?? 0;


            nodeM.TimeConfirmed = nodeVM.TimeConfirmed & 0x7F_FF_FF_FF;
            nodeM.TimeConfirmed |= (uint)((nodeVM.Check_PositionReached) ? 1 << 31 : 0);
        }
        public override void VModelToModelIec61850ModelCDC_Node_CSWI_Pos(TIec61850ModelCDC_DPC_Settings nodeM,
            PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850.DoublePointControl nodeVM)
        {
            // Each LN name is null when no node is selected. Otherwise it is the selected node's
            // Path.
            nodeM.InterlockingLnName = nodeVM.InterlockingNode?.Path;
            nodeM.SwitchingLnName = nodeVM.SwitchingNode?.Path;
            nodeM.ValueIndex = nodeVM.ValueOnRef?.AddressesRtu[0] ?? 0;
            nodeM.Value2Index = nodeVM.ValueOffRef?.AddressesRtu[0] ?? 0;


            nodeM.TimeConfirmed = nodeVM.TimeConfirmed & 0x7F_FF_FF_FF;
            nodeM.TimeConfirmed |= (uint)((nodeVM.Check_PositionReached) ? 1 << 31 : 0);
        }
        #endregion
        #endregion

        #endregion
    }
}
