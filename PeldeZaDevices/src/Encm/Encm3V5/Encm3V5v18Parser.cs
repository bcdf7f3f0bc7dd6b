/*
 * Extends the previous parser's two-way mapping between the editing view model and the device
 * configuration model, for the version that adds an SNMP community per network port, OSDP key
 * pools and a position-reached flag in IEC 61850 control settings. VModelToModel rebuilds the
 * configuration model by calling each section writer in turn. The ModelToVModel overrides read the
 * same fields back. Device-specific data is routed by device type in both directions, and OSDP
 * parameter identifiers are filled in only after the base parameter pass has created the
 * parameters. All methods work on the shared _model and _viewModel held by the base parser, and
 * the read side also depends on its reCreate flag.
 */
using PeldeZa.Devices.Encm.Encm3V5.Model;
using PeldeZa.Devices.Encm.Encm3V5.ViewModel;
using PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850;
using PeldeZa.Properties;
using Es.Devices.Common.Protocols.Iec61850.Scl2007;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using PeldeZa.Devices.Common;


namespace PeldeZa.Devices.Encm.Encm3V5
{
    /// <summary>
    /// Each override either adds new fields to a base step or replaces a dispatch so that new
    /// device types and fields are handled; the other members are inherited unchanged.
    /// </summary>
    public class Encm3V5v18Parser : Encm3V5v17Parser
    {
        /// <summary>
        /// Rebuilds every configuration section from the view model in a fixed order; the new
        /// UdpSnmp step runs right after the SNMP port section.
        /// </summary>
        public override void VModelToModel(Encm3V5ViewModel viewModel)
        {
            VModelToModelVersion();
            VModelToModelMyIP();
            VModelToModelGlobalEnableDisable();
            VModelToModelPassword();
            VModelToModelInfoString();
            VModelToModelEthernetDefine();
            VModelToModelRouting();
            VModelToModelNat();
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
            VModelToModelGprs();
            VModelToModelSnmpTraps();
            // The IEC 61850 section is written only when the feature check passes for this device
            // ID; otherwise that part of _model is not touched here.
            if (Encm3V5Features.Iec61850_IsSupport(_model.deviceInfo.DeviceID))
            {
                VModelToModelIec61850();
            }
        }

        /// <summary>
        /// After the base LAN mapping, reCreate decides whether a fresh SNMP settings object
        /// replaces the existing one; in both cases the community string is then copied from
        /// _model.udp_snmp, so that list must have an entry at index i.
        /// </summary>
        public override void ModelToVModelNetWorkLan(int i, NetWorkLan Lan)
        {
            base.ModelToVModelNetWorkLan(i, Lan);
            if (reCreate)
            {
                Lan.UdpSnmpSettings = new UdpSnmp(_viewModel);
            }
            Lan.UdpSnmpSettings.Community = _model.udp_snmp[i].Community;
        }

        /// <summary>
        /// Any non-zero checkTime byte reads as true.
        /// </summary>
        public virtual void ModelToVModelDevice_Bmrz_RequestTime(BmrzDevice device, Theading_device heading_device)
        {
            device.RequestTime = Convert.ToBoolean(heading_device.GooseSubscriber.checkTime);
        }

        public virtual void ModelToVModelDevice_Bmrz_SynchronizationFunction(BmrzDevice device, Theading_device heading_device)
        {
            device.SynchronizationFunction = heading_device.GooseSubscriber.checkTest;
        }

        /// <summary>
        /// Each BMRZ field is mapped by its own virtual method, so a derived parser can override
        /// one without the other.
        /// </summary>
        public override void ModelToVModelDeviceBmrz(BmrzDevice device, Model.Theading_device heading_device)
        {
            ModelToVModelDevice_Bmrz_RequestTime(device, heading_device);
            ModelToVModelDevice_Bmrz_SynchronizationFunction(device, heading_device);
        }

        /// <summary>
        /// Ethernet settings are read first for any device on an Ethernet port, then the
        /// type-specific reader runs. OSDP devices have no branch here; their parameters are filled
        /// later by ModelToVModelDevicesParameters_Osdp.
        /// </summary>
        public override void ModelToVModelDeviceSpecific(PeldeZa.Devices.Encm.Encm3V5.ViewModel.Device device, Theading_device heading_device)
        {
            if (device.IsEthernetPort)
                ModelToVModelDeviceEthernet(device, heading_device);

            if (device.Type == TypePollingDeviceEnum.Goose)
            {
                ModelToVModelDeviceGooseSubscriber((GooseDevice)device, heading_device);
                ModelToVModelDeviceGooseSubscriberExternalParameters((GooseDevice)device, heading_device);
            }
            else if (device.Type == TypePollingDeviceEnum.ModbusIed)
                ModelToVModelDeviceModbusIed((ModbusDevice)device, heading_device);
            else if (device.Type == TypePollingDeviceEnum.ModbusNew)
                ModelToVModelDeviceModbusNew((ModbusNewDevice)device, heading_device);
            else if (device.Type == TypePollingDeviceEnum.A1800)
                ModelToVModelDeviceA1800((A1800Device)device, heading_device);
            else if (device.Type == TypePollingDeviceEnum.Sirius)
                ModelToVModelDeviceSirius((SiriusDevice)device, heading_device);
            else if (device.Type == TypePollingDeviceEnum.Iec101)
            {
                ModelToVModelDeviceIec101((Iec101Device)device, heading_device);
                // The extra IEC 101 fields are read only when the first two password bytes hold
                // these exact values; otherwise only the base IEC 101 fields are mapped. The write
                // side chooses by Mode instead.
                if (device.Type == TypePollingDeviceEnum.Iec101 && heading_device.password[0] == 0x74 && heading_device.password[1] == 0xB2)
                    ModelToVModelDevice_Iec101New((Iec101Device)device, heading_device);
            }
            else if (device.Type == TypePollingDeviceEnum.Internal)
                ModelToVModelDeviceInternal((InternalDevice)device, heading_device);
            else if (device.Type == TypePollingDeviceEnum.Iec103Ied)
                ModelToVModelDeviceIec103((Iec103Device)device, heading_device);
            else if (device.Type == TypePollingDeviceEnum.Ce6850m)
                ModelToVModelDeviceCe6850m((Ce6850mDevice)device, heading_device);
            else if (device.Type == TypePollingDeviceEnum.Ce30x)
                ModelToVModelDeviceCe30x((Ce30xDevice)device, heading_device);
            else if (device.Type == TypePollingDeviceEnum.Mercury20x)
                ModelToVModelDeviceMercurySinglePhase((Mercury20xDevice)device, heading_device);
            else if (device.Type == TypePollingDeviceEnum.Iec61850)
                ModelToVModelDeviceIec61850((Iec61850Device)device, heading_device);
            else if (device.Type == TypePollingDeviceEnum.Snmp)
                ModelToVModelDeviceSnmp((ViewModel.SnmpDevice)device, heading_device);
            else if (device.Type == TypePollingDeviceEnum.SpaBus)
                ModelToVModelDeviceSpaBus((ViewModel.SpaBusDevice)device, heading_device);
            else if (device.Type == TypePollingDeviceEnum.Bmrz)
                ModelToVModelDeviceBmrz((ViewModel.BmrzDevice)device, heading_device);
        }

        /// <summary>
        /// Devices with unlimited parameters use the IEC 101 style reader. The four indices are
        /// passed by ref, so numbering continues from one device to the next.
        /// </summary>
        public override void ModelToVModelDeviceParametersMainAny(PeldeZa.Devices.Encm.Encm3V5.ViewModel.Device device, Theading_device heading_device, ref int indexTC, ref int indexTI, ref int indexTU, ref int indexSP)
        {
            if (device.IsUnLimitedParameters)
                ModelToVModelDeviceParametersIec101Ied(device, ref indexTC, ref indexTI, ref indexTU, ref indexSP);
            else
                ModelToVModelDeviceParametersAny(device, heading_device, ref indexTC, ref indexTI, ref indexTU, ref indexSP);
        }

        /// <summary>
        /// The key pool stores three bytes per OSDP parameter: one byte, then a two-byte big-endian
        /// address. Each is shown as the text "first,address". With no OSDP data in the heading,
        /// the parameters keep their current UIDs.
        /// </summary>
        public virtual void ModelToVModelDeviceParameters_OsdpParameters(OsdpDevice device, Theading_device heading_device)
        {
            if (heading_device.OsdpDevice == null)
                return;
            var osdpParameters = device.Parameters.Where(x => x is OsdpParameterAddressTs).Select(x => (OsdpParameterAddressTs)x).ToList();
            var keyPool = heading_device.OsdpDevice.key_pools.ToArray();
            // The loop stops at the first limit reached: num_TC, the number of OSDP parameters,
            // 255 entries, or the end of the key pool.
            for (var i = 0; i < heading_device.num_TC; i++)
            {
                if (i >= osdpParameters.Count) break;
                if (i >= 255) break;
                if (i * 3 >= keyPool.Length) break;
                // Example: pool bytes 5, 0x01, 0x02 give address bytes [0x01, 0x02]. Reversing
                // them lets BitConverter read 258 on a little-endian machine, so the UID becomes
                // "5,258".
                var addressBytes = keyPool.Skip(i * 3 + 1).Take(2).ToArray();
                Array.Reverse(addressBytes);
                osdpParameters[i].UID = string.Format("{0},{1}", keyPool[i * 3], BitConverter.ToUInt16(addressBytes, 0));
            }
        }
        public virtual void ModelToVModelDevicesParameters_Osdp()
        {
            // Model headings and view-model OSDP devices are paired by position: the i-th matching
            // heading fills the i-th OSDP device.
            var list_heading_device_m = _model.heading_devices
                .Where(d => d.type_device == 36)
                .Where(d => d.name_device == 0)
                .ToList();
            var list_device_vm = _viewModel.Devices.ListDevices
                .Where(d => d.Type == TypePollingDeviceEnum.Osdp)
                .ToList();
            for (var i = 0; i < list_heading_device_m.Count; i++)
            {
                // Extra model headings with no view-model device to receive them are ignored.
                if (i >= list_device_vm.Count) return;
                ModelToVModelDeviceParameters_OsdpParameters((OsdpDevice)list_device_vm[i], list_heading_device_m[i]);
            }
        }
        public override void ModelToVModelDeviceParameters()
        {
            // The base pass runs first because it creates the parameter objects whose UIDs the
            // OSDP step then sets.
            base.ModelToVModelDeviceParameters();
            ModelToVModelDevicesParameters_Osdp();
        }

        /// <summary>
        /// Looks for a parameter of the node's stored type whose first RTU address equals the
        /// stored index. If none matches, the view-model node is left unchanged.
        /// </summary>
        public override void ModelToVModelIec61850ModelCDC_NodeValueRef(TIec61850Mapping_Node nodeM, MappingNode nodeVM)
        {
            var v_parameters = _viewModel.ChannelsAdressing.ParametersAdressing.Where(v => (byte)v.ParameterType == nodeM.Settings.Type).ToList();
            var param = v_parameters.Where(p => p.AddressesRtu[0] == nodeM.Value.Index).FirstOrDefault();
            if (param != null)
            {
                nodeVM.UpdateListDeviceRef();
                nodeVM.DeviceRef = param.ParentDevice;
                nodeVM.ValueRef = param;
                // For CODEDENUM nodes, Index2 below 4096 names a second parameter (ValueType 0). A
                // value of 4096 or more means there is none (ValueType 1), which matches the 4096
                // the writer stores. If no parameter has that address, Value2Ref becomes null.
                if (nodeVM.bType == tBasicTypeEnum.CODEDENUM)
                {
                    if (nodeM.Value.Index2 < 4096)
                    {
                        param = v_parameters.Where(p => p.AddressesRtu[0] == nodeM.Value.Index2).FirstOrDefault();
                        nodeVM.Value2Ref = param;
                        nodeVM.ValueType = 0;
                    }
                    else { nodeVM.ValueType = 1; }
                }
            }
        }

        /// <summary>
        /// Channel 0 gives the ON control and channel 1 the OFF control. TimeConfirmed packs the
        /// time in its low 31 bits and the position-reached flag in bit 31. For example, 0x80000064
        /// reads as time 100 with the check on.
        /// </summary>
        public override void ModelToVModelIec61850ModelCDC_Node_GGIO_SPCSO(TIec61850ModelCDC_SPC_Settings nodeM, SinglePointControl nodeVM)
        {
            nodeVM.DeviceOnRef = ModelToVModelIec61850ModelCDC_Node_GetControl(0, nodeM.ValueIndex)?.ParentDevice;
            nodeVM.ValueOnRef = ModelToVModelIec61850ModelCDC_Node_GetControl(0, nodeM.ValueIndex);
            nodeVM.DeviceOffRef = ModelToVModelIec61850ModelCDC_Node_GetControl(1, nodeM.Value2Index)?.ParentDevice;
            nodeVM.ValueOffRef = ModelToVModelIec61850ModelCDC_Node_GetControl(1, nodeM.Value2Index);
            nodeVM.TimeConfirmed = nodeM.TimeConfirmed & 0x7FFFFFFFu;
            nodeVM.Check_PositionReached = Convert.ToBoolean((nodeM.TimeConfirmed >> 31) & 1);
        }

        public override void ModelToVModelIec61850ModelCDC_Node_GGIO_DPCSO(TIec61850ModelCDC_DPC_Settings nodeM, DPC nodeVM)
        {
            nodeVM.DeviceOnRef = ModelToVModelIec61850ModelCDC_Node_GetControl(0, nodeM.ValueIndex)?.ParentDevice;
            nodeVM.ValueOnRef = ModelToVModelIec61850ModelCDC_Node_GetControl(0, nodeM.ValueIndex);
            nodeVM.DeviceOffRef = ModelToVModelIec61850ModelCDC_Node_GetControl(1, nodeM.Value2Index)?.ParentDevice;
            nodeVM.ValueOffRef = ModelToVModelIec61850ModelCDC_Node_GetControl(1, nodeM.Value2Index);
            nodeVM.TimeConfirmed = nodeM.TimeConfirmed & 0x7FFFFFFFu;
            nodeVM.Check_PositionReached = Convert.ToBoolean((nodeM.TimeConfirmed >> 31) & 1);
        }

        /// <summary>
        /// Same unpacking as the DPCSO case, plus the interlocking and switching logical node names
        /// copied as stored.
        /// </summary>
        public override void ModelToVModelIec61850ModelCDC_Node_CSWI_Pos(TIec61850ModelCDC_DPC_Settings nodeM, DPC nodeVM)
        {
            nodeVM.InterlockingNodeName = nodeM.InterlockingLnName;
            nodeVM.SwitchingNodeName = nodeM.SwitchingLnName;
            nodeVM.DeviceOnRef = ModelToVModelIec61850ModelCDC_Node_GetControl(0, nodeM.ValueIndex)?.ParentDevice;
            nodeVM.ValueOnRef = ModelToVModelIec61850ModelCDC_Node_GetControl(0, nodeM.ValueIndex);
            nodeVM.DeviceOffRef = ModelToVModelIec61850ModelCDC_Node_GetControl(1, nodeM.Value2Index)?.ParentDevice;
            nodeVM.ValueOffRef = ModelToVModelIec61850ModelCDC_Node_GetControl(1, nodeM.Value2Index);
            nodeVM.TimeConfirmed = nodeM.TimeConfirmed & 0x7FFFFFFFu;
            nodeVM.Check_PositionReached = Convert.ToBoolean((nodeM.TimeConfirmed >> 31) & 1);
        }


        #region VModelToModel

        /// <summary>
        /// The standard-community disable byte is 1 when a community is set and 0 when it is null
        /// or empty; the community text is stored as is.
        /// </summary>
        public virtual void VModelToModelUdpSnmpEth(Tudp_snmp udpM, UdpSnmp udp)
        {
            udpM.Disable_standart_community = Convert.ToByte(!string.IsNullOrEmpty(udp.Community));
            udpM.Community = udp.Community;
        }

        public virtual void VModelToModelUdpSnmp()
        {
            // The list is replaced on every call and always holds exactly one entry, taken from
            // the first network port.
            _model.udp_snmp = new List<Tudp_snmp>();
            for (var i = 0; i < 1; i++)
            {
                _model.udp_snmp.Add(new Tudp_snmp());
                var udpM = _model.udp_snmp[i];
                // If NetWorkLans is null, lanCount is null, so the comparison is false and the
                // entry keeps its defaults. A port with no SNMP settings is written from a fresh
                // UdpSnmp.
                var lanCount = _viewModel.NetWorkLans?.ListNetWorkLans.Count;
                if (i < lanCount)
                {
                    var udpVM = _viewModel.NetWorkLans.ListNetWorkLans[i].UdpSnmpSettings ?? new UdpSnmp(_viewModel);
                    VModelToModelUdpSnmpEth(udpM, udpVM);
                }
            }
        }

        /// <summary>
        /// Both BMRZ writers share the GooseSubscriber block; whichever runs first creates it.
        /// </summary>
        public virtual void VModelToModelDevice_Bmrz_RequestTime(Theading_device heading_device, BmrzDevice device)
        {
            if (heading_device.GooseSubscriber == null)
                heading_device.GooseSubscriber = new PeldeZa.Devices.Encm.Encm3V5.Model.TGooseSubscriber();
            heading_device.GooseSubscriber.checkTime = Convert.ToByte(device.RequestTime);
        }
        public virtual void VModelToModelDevice_Bmrz_SynchronizationFunction(Theading_device heading_device, BmrzDevice device)
        {
            if (heading_device.GooseSubscriber == null)
                heading_device.GooseSubscriber = new PeldeZa.Devices.Encm.Encm3V5.Model.TGooseSubscriber();
            heading_device.GooseSubscriber.checkTest = Convert.ToByte(device.SynchronizationFunction);
        }

        public override void VModelToModelDeviceBmrz(Theading_device heading_device, BmrzDevice device)
        {
            VModelToModelDevice_Bmrz_RequestTime(heading_device, device);
            VModelToModelDevice_Bmrz_SynchronizationFunction(heading_device, device);
        }

        /// <summary>
        /// Builds a new key pool on every call, three bytes per OSDP parameter, and the mirror of
        /// the reader. Example: UID "5,258" gives byte 5, then GetBytes(258) reversed to 0x01,
        /// 0x02.
        /// </summary>
        public virtual void VModelToModelDeviceOsdp(Theading_device heading_device, OsdpDevice device)
        {
            var osdpParameters = device.Parameters.Where(x => x is OsdpParameterAddressTs).Select(x => (OsdpParameterAddressTs)x).ToList();
            heading_device.OsdpDevice = new PeldeZa.Devices.Encm.Encm3V5.Model.TOSDP_adressing();
            ushort writtenCount = 0;
            heading_device.OsdpDevice.key_pools = new List<byte>();
            foreach (var osdpParameter in osdpParameters)
            {
                // At most 255 entries are written; any further parameters are skipped.
                if (writtenCount >= 255) continue;
                // The UID must read as "byte,ushort". Parse throws if a part is missing, malformed
                // or out of range.
                var uidParts = osdpParameter.UID.Split(',');
                var crlAdrByte = BitConverter.GetBytes(UInt16.Parse(uidParts[1]));
                Array.Reverse(crlAdrByte);
                heading_device.OsdpDevice.key_pools.Add(byte.Parse(uidParts[0]));
                heading_device.OsdpDevice.key_pools.AddRange(crlAdrByte);
                writtenCount++;
            }
        }

        /// <summary>
        /// Each device type is routed to its writer; unlike the read side, SumInternal, LogicDO and
        /// OSDP devices are handled here. IEC 101 devices pick the new or old layout by Mode, where
        /// 1 means new.
        /// </summary>
        public override void VModelToModelDeviceSpecific(Theading_device heading_device, PeldeZa.Devices.Encm.Encm3V5.ViewModel.Device device)
        {
            if (device.Type == TypePollingDeviceEnum.Goose)
            {
                VModelToModelDeviceGooseSubscriber(heading_device, (GooseDevice)device);
                VModelToModelDeviceGooseSubscriberExternalParameters(heading_device, (GooseDevice)device);
            }
            else if (device.Type == TypePollingDeviceEnum.ModbusIed)
                VModelToModelDeviceModbusIed(heading_device, (ModbusDevice)device);
            else if (device.Type == TypePollingDeviceEnum.ModbusNew)
                VModelToModelDeviceModbusNew(heading_device, (ModbusNewDevice)device);
            else if (device.Type == TypePollingDeviceEnum.A1800)
                VModelToModelDeviceA1800(heading_device, (A1800Device)device);
            else if (device.Type == TypePollingDeviceEnum.Sirius)
                VModelToModelDeviceSirius(heading_device, (SiriusDevice)device);
            else if (device.Type == TypePollingDeviceEnum.Iec101)
            {
                VModelToModelDevice_Iec101(heading_device, (Iec101Device)device);
                if (((Iec101Device)device).Mode == 1)
                    VModelToModelDevice_Iec101New(heading_device, (Iec101Device)device);
                else
                    VModelToModelDevice_Iec101Old(heading_device, (Iec101Device)device);
            }
            else if (device.Type == TypePollingDeviceEnum.Internal)
                VModelToModelDeviceInternal(heading_device, (InternalDevice)device);
            else if (device.Type == TypePollingDeviceEnum.Iec103Ied)
                VModelToModelDeviceIec103(heading_device, (Iec103Device)device);
            else if (device.Type == TypePollingDeviceEnum.SumInternal)
                VModelToModelDeviceSumInternal(heading_device, (SumInternalDevice)device);
            else if (device.Type == TypePollingDeviceEnum.Ce6850m)
                VModelToModelDeviceCe6850m(heading_device, (Ce6850mDevice)device);
            else if (device.Type == TypePollingDeviceEnum.Ce30x)
                VModelToModelDeviceCe30x(heading_device, (Ce30xDevice)device);
            else if (device.Type == TypePollingDeviceEnum.Mercury20x)
                VModelToModelDeviceMercurySinglePhase(heading_device, (Mercury20xDevice)device);
            else if (device.Type == TypePollingDeviceEnum.LogicDO)
                VModelToModelDeviceLogicDO(heading_device, (LogicDODevice)device);
            else if (device.Type == TypePollingDeviceEnum.Iec61850)
                VModelToModelDeviceIec61850(heading_device, (Iec61850Device)device);
            else if (device.Type == TypePollingDeviceEnum.Snmp)
                VModelToModelDeviceSnmp(heading_device, (SnmpDevice)device);
            else if (device.Type == TypePollingDeviceEnum.SpaBus)
                VModelToModelDeviceSpaBus(heading_device, (SpaBusDevice)device);
            else if (device.Type == TypePollingDeviceEnum.Bmrz)
                VModelToModelDeviceBmrz(heading_device, (BmrzDevice)device);
            else if (device.Type == TypePollingDeviceEnum.Osdp)
                VModelToModelDeviceOsdp(heading_device, (OsdpDevice)device);

            // Every type except IEC 101 then goes through the generic parameter writer.
            if (device.Type != TypePollingDeviceEnum.Iec101)
                VModelToModelDeviceParameters(heading_device, device);
        }

        /// <summary>
        /// A node with no value reference gets index 0, and its type and Index2 are left as they
        /// were. Otherwise the index is the parameter's first RTU address.
        /// </summary>
        public override void VModelToModelIec61850ModelCDC_NodeValueRef(TIec61850Mapping_Node nodeM, MappingNode nodeVM)
        {
            if (nodeVM.ValueRef == null)
            {
                nodeM.Value.Index = 0;
                return;
            }
            var v_parameters = _viewModel.ChannelsAdressing.ParametersAdressing.Where(v => (byte)v.ParameterType == nodeM.Settings.Type).ToList();
            nodeM.Value.Index = nodeVM.ValueRef.AddressesRtu[0];
            // For CODEDENUM, 4096 is stored in Index2 when there is no second reference or
            // ValueType is not 0, which the reader treats as "none".
            if (nodeVM.bType == tBasicTypeEnum.CODEDENUM)
            {
                if (nodeVM.ValueType == 0 && nodeVM.Value2Ref != null)
                    nodeM.Value.Index2 = nodeVM.Value2Ref.AddressesRtu[0];
                else
                    nodeM.Value.Index2 = 4096;
            }
            // The stored type is taken from the referenced parameter, so the reader later searches
            // the right parameter group.
            nodeM.Settings.Type = (byte)nodeVM.ValueRef.ParameterType;
        }

        /// <summary>
        /// A missing ON or OFF reference is written as 0. The time is cut to 31 bits and the flag
        /// is set in bit 31. For example, time 100 with the check on gives 0x80000064.
        /// </summary>
        public override void VModelToModelIec61850ModelCDC_Node_GGIO_SPCSO(TIec61850ModelCDC_SPC_Settings nodeM, SinglePointControl nodeVM)
        {
            nodeM.ValueIndex = (UInt16)(nodeVM.ValueOnRef != null ? nodeVM.ValueOnRef.AddressesRtu[0] : 0);
            nodeM.Value2Index = (UInt16)(nodeVM.ValueOffRef != null ? nodeVM.ValueOffRef.AddressesRtu[0] : 0);
            nodeM.TimeConfirmed = nodeVM.TimeConfirmed & 0x7FFFFFFFu;
            nodeM.TimeConfirmed |= nodeVM.Check_PositionReached ? 0x80000000 : 0;
        }

        public override void VModelToModelIec61850ModelCDC_Node_GGIO_DPCSO(TIec61850ModelCDC_DPC_Settings nodeM, DPC nodeVM)
        {
            nodeM.ValueIndex = (UInt16)(nodeVM.ValueOnRef != null ? nodeVM.ValueOnRef.AddressesRtu[0] : 0);
            nodeM.Value2Index = (UInt16)(nodeVM.ValueOffRef != null ? nodeVM.ValueOffRef.AddressesRtu[0] : 0);
            nodeM.TimeConfirmed = nodeVM.TimeConfirmed & 0x7FFFFFFFu;
            nodeM.TimeConfirmed |= nodeVM.Check_PositionReached ? 0x80000000 : 0;
        }

        /// <summary>
        /// A missing interlocking or switching node stores a null name; the rest packs exactly as
        /// in the DPCSO writer.
        /// </summary>
        public override void VModelToModelIec61850ModelCDC_Node_CSWI_Pos(TIec61850ModelCDC_DPC_Settings nodeM, DPC nodeVM)
        {
            nodeM.InterlockingLnName = nodeVM.InterlockingNode?.Path;
            nodeM.SwitchingLnName = nodeVM.SwitchingNode?.Path;
            nodeM.ValueIndex = (UInt16)(nodeVM.ValueOnRef != null ? nodeVM.ValueOnRef.AddressesRtu[0] : 0);
            nodeM.Value2Index = (UInt16)(nodeVM.ValueOffRef != null ? nodeVM.ValueOffRef.AddressesRtu[0] : 0);
            nodeM.TimeConfirmed = nodeVM.TimeConfirmed & 0x7FFFFFFFu;
            nodeM.TimeConfirmed |= nodeVM.Check_PositionReached ? 0x80000000 : 0;
        }

        #endregion
    }
}
