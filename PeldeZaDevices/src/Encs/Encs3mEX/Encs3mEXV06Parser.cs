/*
 * Converts the network, UART and internal-parameter coefficient settings of Encs3mEX between the
 * stored model and the view model, and overrides steps of the V05 conversion. LAN mode and main
 * LAN travel through two fields of _model.EnableDisable. The per-LAN NetBIOS, DHCP and redundancy
 * flags sit in numbered EnableDisable fields that are mapped by LAN index in both directions. The
 * UART converters run fixed sequences of per-option steps, and the RSTP port writer forces edge
 * settings on some ports when more than one LAN is configured.
 */
using System;
using PeldeZa.Devices.Encs.Encs3mEX.Model;
using PeldeZa.Devices.Encs.Encs3mEX.ViewModel;

namespace PeldeZa.Devices.Encs.Encs3mEX
{
    public class Encs3mEXV06Parser : Encs3mEXV05Parser
    {

        /// <summary>
        /// These two fields are read here and written back by VModelToModelEthernetDefineMain, so
        /// both methods must map them the same way.
        /// </summary>
        public override void ModelToVModelNetWorkMain()
        {
            _viewModel.NetWorkLans.LanMode = (int)_model.EnableDisable.Lan2Channel;
            _viewModel.NetWorkLans.MainLan = (int)_model.EnableDisable.Port_Lan_configuration;
        }
        public override void ModelToVModelNetWorkLan(int i, NetWorkLan Lan)
        {
            // Index i reads both MyIP[i] and ethernet_define[i], and the calling loop in
            // ModelToVModelMyIP runs to MyIP.Count, so ethernet_define needs at least as many
            // entries as MyIP.
            Lan.MyIP = new IpAddress2();
            Lan.MyIP.IPstring = _model.MyIP[i].IPstring;
            Lan.Subnet = new IpAddress2();
            Lan.Subnet.IPstring = _model.ethernet_define[i].SubnetMask.IPstring;
            Lan.Gateway = new IpAddress2();
            Lan.Gateway.IPstring = _model.ethernet_define[i].GatewayIP.IPstring;
            Lan.NetBiosName = _model.ethernet_define[i].nb_name_lan;
            // Only indices 0 to 3 have enable flags, so a LAN at a higher index gets its addresses
            // and name but keeps the NetWorkLan defaults for the flags. Redundancy is read only
            // for the first two LANs.
            switch (i)
            {
                case 0:
                    Lan.EnableNetBiosName = Convert.ToBoolean(_model.EnableDisable.IP_ENABLE_NBNS1);
                    Lan.DefaultNetBiosName = Convert.ToBoolean(_model.EnableDisable.IP_DEFAULT_NAME1);
                    Lan.EnableDHCP = Convert.ToBoolean(_model.EnableDisable.IP_ENABLE_DHCP1);
                    if (Convert.ToBoolean(_model.EnableDisable.PRP_LAN1))
                    {
                        Lan.Reserving = Encs3mEXFeatures.NetWork_PrpEnable_Value(_viewModel, i);
                    }
                    // RSTP is checked after PRP, so when both flags are set for the first LAN,
                    // Reserving ends up with the RSTP value. When neither is set, Reserving is not
                    // assigned here.
                    if (Convert.ToBoolean(_model.EnableDisable.MYIP_ENABLE_RSTP))
                    {
                        Lan.Reserving = Encs3mEXFeatures.NetWork_RstpEnable_Value(_viewModel, i);
                    }

                    break;
                case 1:
                    Lan.EnableNetBiosName = Convert.ToBoolean(_model.EnableDisable.IP_ENABLE_NBNS2);
                    Lan.DefaultNetBiosName = Convert.ToBoolean(_model.EnableDisable.IP_DEFAULT_NAME2);
                    Lan.EnableDHCP = Convert.ToBoolean(_model.EnableDisable.IP_ENABLE_DHCP2);
                    if (Convert.ToBoolean(_model.EnableDisable.PRP_LAN2))
                    {
                        Lan.Reserving = Encs3mEXFeatures.NetWork_PrpEnable_Value(_viewModel, i);
                    }

                    break;
                case 2:
                    Lan.EnableNetBiosName = Convert.ToBoolean(_model.EnableDisable.IP_ENABLE_NBNS3);
                    Lan.DefaultNetBiosName = Convert.ToBoolean(_model.EnableDisable.IP_DEFAULT_NAME3);
                    Lan.EnableDHCP = Convert.ToBoolean(_model.EnableDisable.IP_ENABLE_DHCP3);
                    break;
                case 3:
                    Lan.EnableNetBiosName = Convert.ToBoolean(_model.EnableDisable.IP_ENABLE_NBNS4);
                    Lan.DefaultNetBiosName = Convert.ToBoolean(_model.EnableDisable.IP_DEFAULT_NAME4);
                    Lan.EnableDHCP = Convert.ToBoolean(_model.EnableDisable.IP_ENABLE_DHCP4);
                    break;
            }

            return;
        }

        public virtual void ModelToVModelUartStopBits(AsyncPort AsyncPort, TXR16L788_config uart_rom)
        {
            AsyncPort.StopBits = uart_rom.option.two_stop_bit;
        }

        public virtual void ModelToVModelUartIntersymbolTime(AsyncPort AsyncPort, TXR16L788_config uart_rom)
        {
            // Any nonzero flag becomes true, and the two timing values are copied even when the
            // flag is off.
            AsyncPort.UseIntersymbolTime = Convert.ToBoolean(uart_rom.option.use_intersymbol_time);
            AsyncPort.IntersymbolTime = uart_rom.intersymbol_time;
            AsyncPort.WaitIntersymbolTime = uart_rom.wait_intersymbol_time;
        }

        public virtual void ModelToVModelUartDataBits(AsyncPort AsyncPort, TXR16L788_config uart_rom)
        {
            AsyncPort.DataBits = uart_rom.option.Seven_bit;
        }
        public override void ModelToVModelUartRs485Delay(AsyncPort AsyncPort, TXR16L788_config uart_rom)
        {
            AsyncPort.Rs485Delay = uart_rom.option.RS485_delay;
        }

        /// <summary>
        /// VModelToModelUart runs the matching writers in the same order, so a new option step has
        /// to be added on both sides.
        /// </summary>
        public override void ModelToVModelUart(AsyncPort AsyncPort, TXR16L788_config uart_rom)
        {
            ModelToVModelUartBaudrate(AsyncPort, uart_rom);
            ModelToVModelUartParity(AsyncPort, uart_rom);
            ModelToVModelUartEnableSendOnSlave(AsyncPort, uart_rom);
            ModelToVModelUartRxTrg(AsyncPort, uart_rom);
            ModelToVModelUartStopBits(AsyncPort, uart_rom);
            ModelToVModelUartIntersymbolTime(AsyncPort, uart_rom);
            ModelToVModelUartDataBits(AsyncPort, uart_rom);
            ModelToVModelUartRs485Delay(AsyncPort, uart_rom);
        }

        public override void ModelToVModelDeviceSumInternalTiSettingCoefficients(SumInternalDeviceParameterAddressTi parameterVM, TSequence_internal_parameters parameterM)
        {
            // The A and B coefficients are copied in both integer and float form, and
            // VModelToModelDeviceSumInternalTiSettingInternalParameterCoefficients copies the same
            // four fields back.
            parameterVM.CoefficientInt = parameterM.long_koeff;
            parameterVM.CoefficientFloat = parameterM.float_koeff;
            parameterVM.CoefficientBInt = parameterM.long_koeffB;
            parameterVM.CoefficientBFloat = parameterM.float_koeffB;
        }
        
        public override void VModelToModelGlobalEnableDisableMain()
        {
            // The loop runs up to the LAN count allowed for the settings version and skips indices
            // with no LAN in the list. View LANs beyond that count are not written, and flags for
            // missing LANs keep whatever earlier steps set.
            for (int i = 0; i < Encs3mEXConstants.Num_Ethernet(_viewModel.SettingsVersion); i++)
            {
                if (i < _viewModel.NetWorkLans.ListNetWorkLans.Count)
                {
                    NetWorkLan Lan = _viewModel.NetWorkLans.ListNetWorkLans[i];
                    if (i == 0)
                    {
                        _model.EnableDisable.IP_ENABLE_NBNS1 = Convert.ToByte(Lan.EnableNetBiosName);
                        _model.EnableDisable.IP_DEFAULT_NAME1 = Convert.ToByte(Lan.DefaultNetBiosName);
                        _model.EnableDisable.IP_ENABLE_DHCP1 = Convert.ToByte(Lan.EnableDHCP);
                        // PRP for the first LAN comes from the feature check on the whole view
                        // model, not from a field of Lan.
                        _model.EnableDisable.PRP_LAN1 = Convert.ToByte(Encs3mEXFeatures.NetWork_IsPrpEnable(_viewModel, i));
                    }
                    else if (i == 1)
                    {
                        _model.EnableDisable.IP_ENABLE_NBNS2 = Convert.ToByte(Lan.EnableNetBiosName);
                        _model.EnableDisable.IP_DEFAULT_NAME2 = Convert.ToByte(Lan.DefaultNetBiosName);
                        _model.EnableDisable.IP_ENABLE_DHCP2 = Convert.ToByte(Lan.EnableDHCP);
                        // With exactly three LANs, PRP is turned off for the second LAN whatever
                        // the feature check would give; with any other count, the check decides.
                        if (Encs3mEXFeatures.NetWork_Lan_Count(_viewModel) == 3)
                        {
                            _model.EnableDisable.PRP_LAN2 = 0;
                        }
                        else
                        {
                            _model.EnableDisable.PRP_LAN2 = Convert.ToByte(Encs3mEXFeatures.NetWork_IsPrpEnable(_viewModel, i));
                        }
                    }
                    else if (i == 2)
                    {
                        _model.EnableDisable.IP_ENABLE_NBNS3 = Convert.ToByte(Lan.EnableNetBiosName);
                        _model.EnableDisable.IP_DEFAULT_NAME3 = Convert.ToByte(Lan.DefaultNetBiosName);
                        _model.EnableDisable.IP_ENABLE_DHCP3 = Convert.ToByte(Lan.EnableDHCP);
                    }
                    else if (i == 3)
                    {
                        _model.EnableDisable.IP_ENABLE_NBNS4 = Convert.ToByte(Lan.EnableNetBiosName);
                        _model.EnableDisable.IP_DEFAULT_NAME4 = Convert.ToByte(Lan.DefaultNetBiosName);
                        _model.EnableDisable.IP_ENABLE_DHCP4 = Convert.ToByte(Lan.EnableDHCP);
                    }
                }
            }
        }

        public override void VModelToModelEthernetDefineMain()
        {
            // These writes go into _model.EnableDisable, so this has to run after
            // VModelToModelGlobalEnableDisable replaces that object, or the two values are lost.
            _model.EnableDisable.Lan2Channel = (UInt64)_viewModel.NetWorkLans.LanMode;
            _model.EnableDisable.Port_Lan_configuration = (UInt64)_viewModel.NetWorkLans.MainLan;
        }
        public override void VModelToModelRstpPort(TRSTPPortConfig portCfg, RstpPort port)
        {
            portCfg.pathCost = port.PathCost;
            portCfg.autoCost = Convert.ToByte(port.AutoCost);
            portCfg.priority = port.Priority;
            portCfg.P2P = port.PointToPoint;
            // The port's position in RstpPorts picks the rule below; a port not found gives -1 and
            // takes the bit-decoding path.
            int i = _viewModel.RstpSettings.RstpPorts.IndexOf(port);
            // With more than one LAN, ports at positions 1 and 3 are stored as adminEdge 1 and
            // autoEdge 0 whatever Edge holds. For example, a port at position 1 with Edge 2 is
            // stored as 1 and 0, while the port at position 0 with Edge 2 is stored as adminEdge 0
            // and autoEdge 1.
            if (_viewModel.NetWorkLans.LanCount > 1)
            {
                if (i == 1 || i == 3)
                {
                    portCfg.autoEdge = 0;
                    portCfg.adminEdge = 1;
                    return;
                }

            }
            portCfg.adminEdge = Convert.ToByte(port.Edge & 0x01);           // admin_edge at 0 bit
            portCfg.autoEdge = Convert.ToByte((port.Edge >> 1) & 0x01);     // auto_edge at 1 bit 

        }
        
        public virtual void VModelToModelUartStopBits(TXR16L788_config uart_rom, AsyncPort AsyncPort)
        {
            uart_rom.option.two_stop_bit = AsyncPort.StopBits;
        }

        public virtual void VModelToModelUartIntersymbolTime(TXR16L788_config uart_rom, AsyncPort AsyncPort)
        {
            // The bool is stored as 1 or 0, and both timing values are written whether or not the
            // flag is set.
            uart_rom.option.use_intersymbol_time = Convert.ToByte(AsyncPort.UseIntersymbolTime);
            uart_rom.intersymbol_time = AsyncPort.IntersymbolTime;
            uart_rom.wait_intersymbol_time = AsyncPort.WaitIntersymbolTime;
        }

        public virtual void VModelToModelUartDataBits(TXR16L788_config uart_rom, AsyncPort AsyncPort)
        {
            uart_rom.option.Seven_bit = AsyncPort.DataBits;
        }
        public override void VModelToModelUartRs485Delay(TXR16L788_config uart_rom, AsyncPort AsyncPort)
        {
            uart_rom.option.RS485_delay = AsyncPort.Rs485Delay;
        }

        public override void VModelToModelUart(TXR16L788_config uart_rom, AsyncPort AsyncPort)
        {
            // A new option object is created before the steps run, so any option bit that no step
            // sets goes back to its default instead of keeping the previous uart_rom contents.
            uart_rom.option = new TXR16L788_config_option();
            VModelToModelUartBaudrate(uart_rom, AsyncPort);
            VModelToModelUartParity(uart_rom, AsyncPort);
            VModelToModelUartEnableSendOnSlave(uart_rom, AsyncPort);
            VModelToModelUartRxTrg(uart_rom, AsyncPort);
            VModelToModelUartStopBits(uart_rom, AsyncPort);
            VModelToModelUartIntersymbolTime(uart_rom, AsyncPort);
            VModelToModelUartDataBits(uart_rom, AsyncPort);
            VModelToModelUartRs485Delay(uart_rom, AsyncPort);
        }

        public override void VModelToModelDeviceSumInternalTiSettingInternalParameterCoefficients(SumInternalDeviceParameterAddressTi parameterVM, TSequence_internal_parameters parameterM)
        {
            // This is the inverse of ModelToVModelDeviceSumInternalTiSettingCoefficients: the
            // integer and float forms of each coefficient are stored separately, and neither is
            // derived from the other here.
            parameterM.long_koeff = parameterVM.CoefficientInt;
            parameterM.float_koeff = parameterVM.CoefficientFloat;
            parameterM.long_koeffB = parameterVM.CoefficientBInt;
            parameterM.float_koeffB = parameterVM.CoefficientBFloat;
        }

    }
}
