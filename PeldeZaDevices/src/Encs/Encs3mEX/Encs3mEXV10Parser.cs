/*
 * Converts device settings in both directions between the editable view model (_viewModel) and the
 * stored model (_model), building on the version 09 parser it inherits from. VModelToModel runs a
 * fixed chain of section converters that fill _model, while the ModelToVModel overrides fill
 * view-model objects from model records, honouring the inherited reCreate flag. Each Ethernet port
 * gets an SNMP community, and IEC 101 group settings are packed into port and GooseSubscriber
 * bytes. IEC 61850 mapping and control references are stored as first RTU addresses, with bit 31
 * of TimeConfirmed carrying the position-reached flag.
 */
using PeldeZa.Devices.Encs.Encs3mEX.Model;
using PeldeZa.Devices.Encs.Encs3mEX.ViewModel;
using PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850;
using Es.Devices.Common.Protocols.Iec61850.Scl2007;
using System;
using System.Collections.Generic;
using System.Linq;
using Tudp_snmp = PeldeZa.Devices.Encs.Encs3mV2.Model.Tudp_snmp;

namespace PeldeZa.Devices.Encs.Encs3mEX
{
    /// <summary>
    /// Overrides only the parts whose layout differs in this settings version; all other
    /// conversions come from the base parser.
    /// </summary>
    public class Encs3mEXV10Parser : Encs3mEXV09Parser
    {
        #region ViewModelToModel
        /// <summary>
        /// Calls the section converters one after another; the chain includes VModelToModelUdpSnmp
        /// below, which rebuilds _model.udp_snmp from the LAN settings.
        /// </summary>
        public override void VModelToModel(Encs3mEXViewModel viewModel)
        {
            VModelToModelVersion();
            VModelToModelMyIP();
            VModelToModelGlobalEnableDisable();
            VModelToModelPassword();
            VModelToModelInfoString();
            VModelToModelEthernetDefine();
            VModelToModelRouting();
            VModelToModelNat();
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
        #endregion ViewModelToModel

        #region ModelToViewModel
        public override void ModelToVModelNetWorkLan(int i, NetWorkLan Lan)
        {
            base.ModelToVModelNetWorkLan(i, Lan);
            // With reCreate set, a fresh UdpSnmp replaces the settings object; otherwise the
            // existing object is updated in place.
            if(reCreate) Lan.UdpSnmpSettings = new UdpSnmp(_viewModel);
            // Indexes udp_snmp by the LAN number, so the model list needs at least i + 1 entries.
            Lan.UdpSnmpSettings.Community = this._model.udp_snmp[i].Community;
        }

        public override void ModelToVModelDeviceIec101(Iec101Device device, Theading_device heading_device)
        {
            device.Enable100Group = Convert.ToBoolean(heading_device.port.enable100_gr1);
            // The stored group number is zero-based, so a stored 2 shows as group 3.
            device.Number100Group = (byte)(heading_device.port.nomer100_gr + 1);   // 0 non, starts from 1
            // The GooseSubscriber bytes are reused here: a nonzero checkTest means user process
            // reset, and a zero checkTime means general interrogation is enabled (inverted).
            device.UserProcessReset = heading_device.GooseSubscriber.checkTest != 0;
            device.EnableGI = heading_device.GooseSubscriber.checkTime == 0;
        }

        public override void ModelToVModelIec61850ModelCDC_NodeValueRef(
            TIec61850Mapping_Node nodeM, MappingNode nodeVM)
        {
            // Narrows the candidates to parameters whose type byte equals the node's stored type;
            // the writer stores that same byte in Settings.Type.
            List<ParameterAddress> list =
                _viewModel.ChannelsAdressing.ParametersAdressing.Where(v => 
                    (byte)v.ParameterType == nodeM.Settings.Type).ToList();
            // Matches on the first RTU address only; when nothing matches, the view-model node is
            // left untouched.
            ParameterAddress parAdr = list.Where(p => p.AddressesRtu[0] == nodeM.Value.Index).FirstOrDefault();
            if (parAdr != null)
            {
                nodeVM.UpdateListDeviceRef();
                nodeVM.DeviceRef = parAdr.ParentDevice;
                nodeVM.ValueRef = parAdr;
                if (nodeVM.bType == tBasicTypeEnum.Dbpos)
                {
                    // Index2 below 4096 is the address of a second parameter (ValueType 0); 4096
                    // or more means none (ValueType 1), which is the value the writer stores.
                    if (nodeM.Value.Index2 < 4096)
                    {
                        // Searches the same type-filtered list, so Value2Ref becomes null when no
                        // parameter has that address.
                        parAdr = list.Where(p => p.AddressesRtu[0] == nodeM.Value.Index2).FirstOrDefault();
                        nodeVM.Value2Ref = parAdr;
                        nodeVM.ValueType = 0;
                    }
                    else nodeVM.ValueType = 1;
                }
            }
        }

        public override void ModelToVModelIec61850ModelCDC_Node_GGIO_SPCSO(TIec61850ModelCDC_SPC_Settings nodeM, SPC nodeVM)
        {
            // GetControl is given 0 for the on reference and 1 for the off reference; the device
            // comes from the same lookup's ParentDevice, or null.
            nodeVM.DeviceOnRef = ModelToVModelIec61850ModelCDC_Node_GetControl(0, nodeM.ValueIndex)?.ParentDevice;
            nodeVM.ValueOnRef = ModelToVModelIec61850ModelCDC_Node_GetControl(0, nodeM.ValueIndex);
            nodeVM.DeviceOffRef = ModelToVModelIec61850ModelCDC_Node_GetControl(1, nodeM.Value2Index)?.ParentDevice;
            nodeVM.ValueOffRef = ModelToVModelIec61850ModelCDC_Node_GetControl(1, nodeM.Value2Index);
            // Bit 31 holds the flag and the low 31 bits the time, e.g. a stored 0x80001388 gives
            // TimeConfirmed 5000 and Check_PositionReached true.
            nodeVM.TimeConfirmed = nodeM.TimeConfirmed & ~(1u << 31); // SPC.ctlNumT = TIM
            nodeVM.Check_PositionReached = Convert.ToBoolean((nodeM.TimeConfirmed >> 31) & 0x01); // SPC.ctlNumT
        }

        public override void ModelToVModelIec61850ModelCDC_Node_GGIO_DPCSO(TIec61850ModelCDC_DPC_Settings nodeM, DoublePointControl nodeVM)
        {
            nodeVM.DeviceOnRef = ModelToVModelIec61850ModelCDC_Node_GetControl(0, nodeM.ValueIndex)?.ParentDevice;
            nodeVM.ValueOnRef = ModelToVModelIec61850ModelCDC_Node_GetControl(0, nodeM.ValueIndex);
            nodeVM.DeviceOffRef = ModelToVModelIec61850ModelCDC_Node_GetControl(1, nodeM.Value2Index)?.ParentDevice;
            nodeVM.ValueOffRef = ModelToVModelIec61850ModelCDC_Node_GetControl(1, nodeM.Value2Index);
            // Same bit layout as the SPC case: bit 31 is the flag, the rest is the time.
            nodeVM.TimeConfirmed = nodeM.TimeConfirmed & ~(1u << 31); // SPC.ctlNumT = TIM
            nodeVM.Check_PositionReached = Convert.ToBoolean((nodeM.TimeConfirmed >> 31) & 0x01); // SPC.ctlNumT
        }

        public override void ModelToVModelIec61850ModelCDC_Node_CSWI_Pos(TIec61850ModelCDC_DPC_Settings nodeM, DoublePointControl nodeVM)
        {
            // The interlocking and switching node names are carried over as stored strings; the
            // writer stores the selected nodes' Path.
            nodeVM.InterlockingNodeName = nodeM.InterlockingLnName;
            nodeVM.SwitchingNodeName = nodeM.SwitchingLnName;
            nodeVM.DeviceOnRef = ModelToVModelIec61850ModelCDC_Node_GetControl(0, nodeM.ValueIndex)?.ParentDevice;
            nodeVM.ValueOnRef = ModelToVModelIec61850ModelCDC_Node_GetControl(0, nodeM.ValueIndex);
            nodeVM.DeviceOffRef = ModelToVModelIec61850ModelCDC_Node_GetControl(1, nodeM.Value2Index)?.ParentDevice;
            nodeVM.ValueOffRef = ModelToVModelIec61850ModelCDC_Node_GetControl(1, nodeM.Value2Index);
            nodeVM.TimeConfirmed = nodeM.TimeConfirmed & ~(1u << 31); // SPC.ctlNumT = TIM
            nodeVM.Check_PositionReached = Convert.ToBoolean((nodeM.TimeConfirmed >> 31) & 0x01); // SPC.ctlNumT
        }
        #endregion ModelToViewModel

        #region ViewModelToModel
        public virtual void VModelToModelUdpSnmpEth(Tudp_snmp udpM, UdpSnmp udp)
        {
            // The flag becomes 1 when a community is set, so a null or empty community keeps flag
            // 0.
            udpM.Disable_standart_community = Convert.ToByte(!String.IsNullOrEmpty(udp.Community));
            udpM.Community = udp.Community;
        }

        public virtual void VModelToModelUdpSnmp()
        {
            // Rebuilds the list with one entry per Ethernet port for the settings version; ports
            // without a matching view-model LAN keep a default Tudp_snmp.
            _model.udp_snmp = new List<Tudp_snmp>();
            for (int i = 0; i < Encs3mEXConstants.Num_Ethernet(_viewModel.SettingsVersion); i++)
            {
                _model.udp_snmp.Add(new Tudp_snmp());
                Tudp_snmp udp = _model.udp_snmp[i];
                // When NetWorkLans is null the lifted comparison is false, so every entry stays
                // default.
                if (i < _viewModel.NetWorkLans?.ListNetWorkLans.Count)
                {
                    UdpSnmp vUdp = _viewModel.NetWorkLans.ListNetWorkLans[i].UdpSnmpSettings;
                    // A missing UdpSnmpSettings is replaced by a new UdpSnmp, so the port still
                    // gets written.
                    VModelToModelUdpSnmpEth(udp, vUdp ?? new UdpSnmp(_viewModel));
                }
            }
        }

        public override void VModelToModelDevice_Iec101(Theading_device heading_device, Iec101Device device)
        {
            heading_device.port.enable100_gr1 = Convert.ToByte(device.Enable100Group);
            // Reverses the +1 from reading; a Number100Group of 0 gives -1, which Convert.ToByte
            // rejects with an OverflowException.
            heading_device.port.nomer100_gr = Convert.ToByte(device.Number100Group - 1);   // 0 non, starts from 1
            (heading_device.GooseSubscriber ??= new TGooseSubscriber())
                .checkTest = Convert.ToByte(device.UserProcessReset);
            // The ??= above creates GooseSubscriber when it is missing, so this write always has
            // an object; EnableGI is stored inverted.
            heading_device.GooseSubscriber.checkTime = Convert.ToByte(!device.EnableGI);
        }

        public override void VModelToModelIec61850ModelCDC_NodeValueRef(
            TIec61850Mapping_Node nodeM, MappingNode nodeVM)
        {
            // With no value reference, Index is written as 0 and the method returns early, so
            // Index2 and Settings.Type keep their previous values.
            if (nodeVM.ValueRef == null)
            {
                nodeM.Value.Index = 0;
                return; // symbol '\0'
            }
            nodeM.Value.Index = nodeVM.ValueRef.AddressesRtu[0];
            if (nodeVM.bType == tBasicTypeEnum.Dbpos)
            {
                // Index2 is written only for Dbpos nodes; 4096 marks that there is no second
                // reference and reads back as ValueType 1.
                if (nodeVM.ValueType == 0 && nodeVM.Value2Ref != null)
                    nodeM.Value.Index2 = nodeVM.Value2Ref.AddressesRtu[0];
                else 
                    nodeM.Value.Index2 = 4096;
            }
            // Stores the parameter's type byte, which the reader uses to filter candidates before
            // matching the address.
            nodeM.Settings.Type = (byte)nodeVM.ValueRef.ParameterType;
        }

        public override void VModelToModelIec61850ModelCDC_Node_GGIO_SPCSO(TIec61850ModelCDC_SPC_Settings nodeM, SPC nodeVM)
        {
            // A missing on or off reference is stored as address 0.
            nodeM.ValueIndex = nodeVM.ValueOnRef?.AddressesRtu[0] ?? 0;
            nodeM.Value2Index = nodeVM.ValueOffRef?.AddressesRtu[0] ?? 0;
            nodeM.TimeConfirmed = nodeVM.TimeConfirmed & ~(1u << 31); // SPC.ctlNumT = TIM
            // The flag is ORed into bit 31 after the time has been masked, e.g. time 5000 with the
            // flag set gives 0x80001388.
            nodeM.TimeConfirmed |= (UInt32)(nodeVM.Check_PositionReached ? (1 << 31) : 0); // SPC.ctlNumT
        }

        public override void VModelToModelIec61850ModelCDC_Node_GGIO_DPCSO(TIec61850ModelCDC_DPC_Settings nodeM, DoublePointControl nodeVM)
        {
            nodeM.ValueIndex = nodeVM.ValueOnRef?.AddressesRtu[0] ?? 0;
            nodeM.Value2Index = nodeVM.ValueOffRef?.AddressesRtu[0] ?? 0;
            // Same packing as the SPC writer: time in bits 0–30, flag in bit 31.
            nodeM.TimeConfirmed = nodeVM.TimeConfirmed & ~(1u << 31); // SPC.ctlNumT = TIM
            nodeM.TimeConfirmed |= (UInt32)(nodeVM.Check_PositionReached ? (1 << 31) : 0); // SPC.ctlNumT
        }

        public override void VModelToModelIec61850ModelCDC_Node_CSWI_Pos(TIec61850ModelCDC_DPC_Settings nodeM, DoublePointControl nodeVM)
        {
            // Stores the selected nodes' Path, or null when no node is chosen; the reader copies
            // these strings back as names.
            nodeM.InterlockingLnName = nodeVM.InterlockingNode?.Path;
            nodeM.SwitchingLnName = nodeVM.SwitchingNode?.Path;
            nodeM.ValueIndex = nodeVM.ValueOnRef?.AddressesRtu[0] ?? 0;
            nodeM.Value2Index = nodeVM.ValueOffRef?.AddressesRtu[0] ?? 0;
            nodeM.TimeConfirmed = nodeVM.TimeConfirmed & ~(1u << 31); // SPC.ctlNumT = TIM
            nodeM.TimeConfirmed |= (UInt32)(nodeVM.Check_PositionReached ? (1 << 31) : 0); // SPC.ctlNumT
        }
        #endregion ViewModelToModel
    }
}
