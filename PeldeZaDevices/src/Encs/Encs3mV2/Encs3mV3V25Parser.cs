/*
 * Copies a device configuration between the data model (_model) and its view model (_viewModel) in
 * both directions, overriding the inherited mapping for reserving flags, NAT tables, the Modbus
 * IED protocol type and IEC 61850 control references. VModelToModel writes every section through a
 * fixed sequence of section writers, and ModelToVModelNetWork reads the network sections. Both
 * directions use the shared _model and _viewModel fields; the reCreate flag decides whether the
 * NAT view objects are rebuilt or reused. On writing, NAT entries are split by IsTcp and IsUdp
 * into two tables of four slots each, with disabled filler records. On reading, the enabled
 * records from both tables are merged into one list. IEC 61850 controls are stored as the first
 * RTU address of the chosen parameter, with 0xFFFF meaning none. They are resolved back through
 * ModelToVModelIec61850ModelCDC_Node_GetControl.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace PeldeZa.Devices.Encs.Encs3mV2
{
    /// <summary>
    /// Класс передачи данных на девайс
    /// </summary>
    public class Encs3mV3V25Parser : Encs3mV3V24Parser
    {
        /// <summary>
        /// Writes each section in the order listed. The viewModel argument is not read in this
        /// body, so every writer works on the shared _viewModel and _model fields.
        /// </summary>
        public override void VModelToModel(ViewModel.Encs3mV2ViewModel viewModel)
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

        /// <summary>
        /// The model keeps "disable in slave" bytes while the view shows "enable" flags, so each
        /// slave flag is inverted. For example, Disable_eth1_in_Slave = 1 gives
        /// EnableSlaveReservingEthernet1 = false, and 0 gives true.
        /// </summary>
        public override void ModelToVModelCommonReserving()
        {
            _viewModel.Common.MainReserving = Convert.ToBoolean(_model.EnableDisable.MAIN);
            _viewModel.Common.EnableSlaveReservingEthernet1 = !Convert.ToBoolean(_model.EnableDisable.Disable_eth1_in_Slave);
            _viewModel.Common.EnableSlaveReservingEthernet2 = !Convert.ToBoolean(_model.EnableDisable.Disable_eth2_in_Slave);
            _viewModel.Common.EnableSlaveReservingGPRS = !Convert.ToBoolean(_model.EnableDisable.Disable_gprs_in_Slave);
            _viewModel.Common.HoldOverTimeout = _model.EnableDisable.Hold_Chanel_On;
        }

        /// <summary>
        /// A stored port index past the end of EthPortList falls back to the first port, or to null
        /// if the list is empty. For example, client_eth = 5 with three ports selects
        /// EthPortList[0]. Each address is copied through IPstring into a new IpAddress2, so the
        /// view item does not hold the model's address objects.
        /// </summary>
        public virtual void ModelToVModelNatItem(Model.TNAT_Table nat, ViewModel.NatItemSettings natVm)
        {
            natVm.EthClient = nat.client_eth < natVm.EthPortList.Count ? natVm.EthPortList[nat.client_eth] : natVm.EthPortList.FirstOrDefault();
            natVm.ClientIp = new IpAddress2
            {
                IPstring = nat.client_IP.IPstring
            };
            natVm.LocalPort = nat.LocalPort_for_client;

            natVm.EthServer = nat.server_eth < natVm.EthPortList.Count ? natVm.EthPortList[nat.server_eth] : natVm.EthPortList.FirstOrDefault();
            natVm.ServerIp = new IpAddress2
            {
                IPstring = nat.server_IP.IPstring
            };
            natVm.RemotePort = nat.RemotePort_to_server;
            natVm.LiveTime = nat.Live_Time;
        }

        /// <summary>
        /// With reCreate set, new NAT settings and a new list are created; otherwise the existing
        /// list is cleared and refilled. Records whose enable_record is 0 are skipped. TCP records
        /// come first, then UDP records, and only the UDP items get IsUdp = true.
        /// </summary>
        public virtual void ModelToVModelNat()
        {
            if (reCreate)
            {
                _viewModel.Nat = new ViewModel.NatSettings(_viewModel);
                _viewModel.Nat.NatList = new System.Collections.ObjectModel.ObservableCollection<ViewModel.NatItemSettings>();
            }

            _viewModel.Nat.NatList.Clear();
            for (int i = 0; i < _model.NAT_Table.Count; i++)
            {
                if (_model.NAT_Table[i].enable_record > 0)
                {
                    ViewModel.NatItemSettings nisItem = new ViewModel.NatItemSettings(_viewModel);
                    ModelToVModelNatItem(_model.NAT_Table[i], nisItem);
                    _viewModel.Nat.NatList.Add(nisItem);
                }
            }
            for (int i = 0; i < _model.NAT_UDP_Table.Count; i++)
            {
                if (_model.NAT_UDP_Table[i].enable_record > 0)
                {
                    ViewModel.NatItemSettings nisItem = new ViewModel.NatItemSettings(_viewModel) { IsUdp = true };
                    ModelToVModelNatItem(_model.NAT_UDP_Table[i], nisItem);
                    _viewModel.Nat.NatList.Add(nisItem);
                }
            }
        }

        /// <summary>
        /// Reads the network sections in this order: own IP, routing, NAT, RSTP, PTP.
        /// </summary>
        public override void ModelToVModelNetWork()
        {
            ModelToVModelMyIP();
            ModelToVModelRouting();
            ModelToVModelNat();
            ModelToVModelRstp();
            ModelToVModelPtp();
        }

        /// <summary>
        /// The Modbus IED protocol type is kept in the port's enableTestMode byte.
        /// </summary>
        public override void ModelToVModelDeviceModbusIed(ViewModel.ModbusDevice device, Model.Theading_device heading_device)
        {
            device.ProtocolType = heading_device.port.enableTestMode;
        }

        /// <summary>
        /// Finds the remote-control parameter whose first RTU address equals valueIndex, looking in
        /// slot `type` of each ListTu (0 for "on", 1 for "off"). It returns null when nothing
        /// matches or valueIndex is 2048 or above (0xFFFF for an unset reference), so callers use ?.
        /// to read ParentDevice. Every entry must have at least type+1 items in ListTu and a
        /// non-empty AddressesRtu, or the lookup throws.
        /// </summary>
        public virtual ViewModel.ParameterAddressTu ModelToVModelIec61850ModelCDC_Node_GetControl(int type, ushort valueIndex)
        {
            var parameterAddressTuDouble = _viewModel.ChannelsAdressing.ParametersTu.ToList();

            // ListTu[type] is read for every parameter before filtering, so a short ListTu throws
            // even when another entry would match. If several parameters share the address,
            // FirstOrDefault returns the first in ParametersTu order.
            var paramAdrTu = parameterAddressTuDouble.Select(x => x.ListTu[type])
                .Where(x => valueIndex < 2048 && x.AddressesRtu[0] == valueIndex)
                .FirstOrDefault();

            return paramAdrTu;
        }

        /// <summary>
        /// Each lookup runs twice, once for the device and once for the parameter. Both calls read
        /// the same list, so the device is always the parent of the returned parameter, or null
        /// with it. Slot 0 and ValueIndex give the "on" reference; slot 1 and Value2Index give the
        /// "off" reference.
        /// </summary>
        public override void ModelToVModelIec61850ModelCDC_Node_GGIO_SPCSO(Model.TIec61850ModelCDC_SPC_Settings nodeM, ViewModel.Iec61850.SPC nodeVM)
        {
            nodeVM.DeviceOnRef = ModelToVModelIec61850ModelCDC_Node_GetControl(0, nodeM.ValueIndex)?.ParentDevice;
            nodeVM.ValueOnRef = ModelToVModelIec61850ModelCDC_Node_GetControl(0, nodeM.ValueIndex);

            nodeVM.DeviceOffRef = ModelToVModelIec61850ModelCDC_Node_GetControl(1, nodeM.Value2Index)?.ParentDevice;
            nodeVM.ValueOffRef = ModelToVModelIec61850ModelCDC_Node_GetControl(1, nodeM.Value2Index);
        }

        public override void ModelToVModelIec61850ModelCDC_Node_GGIO_DPCSO(Model.TIec61850ModelCDC_DPC_Settings nodeM, ViewModel.Iec61850.DoublePointControl nodeVM)
        {
            nodeVM.DeviceOnRef = ModelToVModelIec61850ModelCDC_Node_GetControl(0, nodeM.ValueIndex)?.ParentDevice;
            nodeVM.ValueOnRef = ModelToVModelIec61850ModelCDC_Node_GetControl(0, nodeM.ValueIndex);
        
            nodeVM.DeviceOffRef = ModelToVModelIec61850ModelCDC_Node_GetControl(1, nodeM.Value2Index)?.ParentDevice;
            nodeVM.ValueOffRef = ModelToVModelIec61850ModelCDC_Node_GetControl(1, nodeM.Value2Index);
        }

        public override void ModelToVModelIec61850ModelCDC_Node_CSWI_Pos(Model.TIec61850ModelCDC_DPC_Settings nodeM, ViewModel.Iec61850.DoublePointControl nodeVM)
        {
            // CSWI nodes also carry the interlocking and switching logical node names, which are
            // read back as plain strings.
            nodeVM.InterlockingNodeName = nodeM.InterlockingLnName;
            nodeVM.SwitchingNodeName = nodeM.SwitchingLnName;

            nodeVM.DeviceOnRef = ModelToVModelIec61850ModelCDC_Node_GetControl(0, nodeM.ValueIndex)?.ParentDevice;
            nodeVM.ValueOnRef = ModelToVModelIec61850ModelCDC_Node_GetControl(0, nodeM.ValueIndex);

            nodeVM.DeviceOffRef = ModelToVModelIec61850ModelCDC_Node_GetControl(1, nodeM.Value2Index)?.ParentDevice;
            nodeVM.ValueOffRef = ModelToVModelIec61850ModelCDC_Node_GetControl(1, nodeM.Value2Index);
        }

        /// <summary>
        /// Inverse of ModelToVModelCommonReserving. Convert.ToByte turns true into 1 and false into
        /// 0, and the enable flags are negated back into "disable" bytes.
        /// </summary>
        public override void VModelToModelGlobalEnableDisableReserving()
        {
            _model.EnableDisable.MAIN = Convert.ToByte(_viewModel.Common.MainReserving);
            _model.EnableDisable.Disable_eth1_in_Slave = Convert.ToByte(!_viewModel.Common.EnableSlaveReservingEthernet1);
            _model.EnableDisable.Disable_eth2_in_Slave = Convert.ToByte(!_viewModel.Common.EnableSlaveReservingEthernet2);
            _model.EnableDisable.Disable_gprs_in_Slave = Convert.ToByte(!_viewModel.Common.EnableSlaveReservingGPRS);
            _model.EnableDisable.Hold_Chanel_On = _viewModel.Common.HoldOverTimeout;
        }

        /// <summary>
        /// Every written item is marked enabled. IndexOf returns -1 when the chosen port is null or
        /// not in the list, and that is stored as 0, the first port. This matches the fallback used
        /// when reading.
        /// </summary>
        public virtual void VModelToModelNatItem(Model.TNAT_Table nat, ViewModel.NatItemSettings natVm)
        {
            nat.enable_record = 1;
            var ethIndex = (short)natVm.EthPortList.IndexOf(natVm.EthClient);
            nat.client_eth = (ushort)(ethIndex >= 0 ? ethIndex : 0);
            nat.client_IP = new IpAddress2
            {
                IPstring = natVm.ClientIp.IPstring
            };
            nat.LocalPort_for_client = natVm.LocalPort;

            var ethIndex2 = (short)natVm.EthPortList.IndexOf(natVm.EthServer);
            nat.server_eth = (ushort)(ethIndex2 >= 0 ? ethIndex2 : 0);
            nat.server_IP = new IpAddress2
            {
                IPstring = natVm.ServerIp.IPstring
            };
            nat.RemotePort_to_server = natVm.RemotePort;
            nat.Live_Time = natVm.LiveTime;
        }

        /// <summary>
        /// Filler for unused slots. enable_record = 0 makes ModelToVModelNat skip the record, and
        /// the addresses are reset to empty IpAddress2 objects.
        /// </summary>
        public virtual void VModelToModelNatItemEmpty(Model.TNAT_Table nat)
        {
            nat.enable_record = 0;
            nat.client_IP = new IpAddress2();
            nat.server_IP = new IpAddress2();
        }

        /// <summary>
        /// Both tables are always replaced. If Nat or NatList is null, both stay empty rather than
        /// holding four filler records.
        /// </summary>
        public virtual void VModelToModelNat()
        {
            _model.NAT_Table = new List<Model.TNAT_Table>();
            _model.NAT_UDP_Table = new List<Model.TNAT_Table>();
            if (_viewModel.Nat?.NatList != null)
            {
                var natSourceList = _viewModel.Nat.NatList.Where(x => x.IsTcp).ToList();
                // Exactly four slots are written per table. With six TCP items, only the first
                // four are stored and the rest are dropped. With one UDP item, one enabled record
                // and three empty records are stored.
                for (int i = 0; i < 4; i++)
                {
                    Model.TNAT_Table nat = new Model.TNAT_Table();
                    if (i < natSourceList.Count)
                    {
                        VModelToModelNatItem(nat, natSourceList[i]);
                    }
                    else
                    {
                        VModelToModelNatItemEmpty(nat);
                    }
    
                    _model.NAT_Table.Add(nat);
                }

                // The UDP table is built the same way from the items whose IsUdp is set.
                var natSourceList2 = _viewModel.Nat.NatList.Where(x => x.IsUdp).ToList();
                for (int i = 0; i < 4; i++)
                {
                    Model.TNAT_Table nat = new Model.TNAT_Table();
                    if (i < natSourceList2.Count)
                    {
                        VModelToModelNatItem(nat, natSourceList2[i]);
                    }
                    else
                    {
                        VModelToModelNatItemEmpty(nat);
                    }

                    _model.NAT_UDP_Table.Add(nat);
                }
            }
        }

        public override void VModelToModelDeviceModbusIed(Model.Theading_device heading_device, ViewModel.ModbusDevice device)
        {
            // Inverse of ModelToVModelDeviceModbusIed: ProtocolType is converted to a byte and
            // stored in enableTestMode.
            heading_device.port.enableTestMode = Convert.ToByte(device.ProtocolType);
        }

        /// <summary>
        /// Stores only the first RTU address of each chosen parameter. An unset reference is
        /// written as 0xFFFF, which reading back leaves unset.
        /// </summary>
        public override void VModelToModelIec61850ModelCDC_Node_GGIO_SPCSO(Model.TIec61850ModelCDC_SPC_Settings nodeM, ViewModel.Iec61850.SPC nodeVM)
        {
            // The 0xFFFF fallback is at least 2048, so GetControl treats it as no match and the
            // reference stays null on reading.
            nodeM.ValueIndex = nodeVM.ValueOnRef?.AddressesRtu[0] ?? 0xFFFF;
            nodeM.Value2Index = nodeVM.ValueOffRef?.AddressesRtu[0] ?? 0xFFFF;
        }

        public override void VModelToModelIec61850ModelCDC_Node_GGIO_DPCSO(Model.TIec61850ModelCDC_DPC_Settings nodeM, ViewModel.Iec61850.DoublePointControl nodeVM)
        {
            // Same encoding as the SPC writer. A parameter with an empty AddressesRtu throws here.
            nodeM.ValueIndex = nodeVM.ValueOnRef?.AddressesRtu[0] ?? 0xFFFF;
            nodeM.Value2Index = nodeVM.ValueOffRef?.AddressesRtu[0] ?? 0xFFFF;
        }

        public override void VModelToModelIec61850ModelCDC_Node_CSWI_Pos(Model.TIec61850ModelCDC_DPC_Settings nodeM, ViewModel.Iec61850.DoublePointControl nodeVM)
        {
            // A null node is stored as a null name. Reading back fills InterlockingNodeName and
            // SwitchingNodeName with these paths, not node objects.
            nodeM.InterlockingLnName = nodeVM.InterlockingNode?.Path;
            nodeM.SwitchingLnName = nodeVM.SwitchingNode?.Path;

            // Uses the same on/off encoding as the GGIO writers, so GetControl resolves it with
            // slot 0 for "on" and slot 1 for "off".
            nodeM.ValueIndex = nodeVM.ValueOnRef?.AddressesRtu[0] ?? 0xFFFF;
            nodeM.Value2Index = nodeVM.ValueOffRef?.AddressesRtu[0] ?? 0xFFFF;
        }

    }
}
