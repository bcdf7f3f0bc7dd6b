using System.Collections.ObjectModel;
using PeldeZa.Devices.Encs.Encs3m.Model;
using PeldeZa.Devices.Encs.Encs3m.ViewModel;

namespace PeldeZa.Devices.Encs.Encs3m
{
    /// <summary>
    /// Firmware V1: the V0 settings plus the two UDP ports (Port_udp) that devices can be polled on.
    /// </summary>
    public class Encs3mV1Parser : Encs3mV0Parser
    {
        /// <summary>
        /// The UDP ports load before the devices, whose port list names them.
        /// </summary>
        public override void ModelToVModel(Encs3mViewModel viewModel)
        {
            ModelToVModelInfo();
            ModelToVModelCommon();
            ModelToVModelNetWork();
            ModelToVModelUarts();
            ModelToVModelUdpPorts();
            ModelToVModelIec104();
            ModelToVModelChannels();
            ModelToVModelClients();
            ModelToVModelDevices();
            ModelToVModelAddressing();
        }

        public override void VModelToModel(Encs3mViewModel viewModel)
        {
            base.VModelToModel(viewModel);
            VModelToModelUdpPorts();
        }

        public virtual void ModelToVModelUdpPorts()
        {
            if (reCreate || _viewModel.UdpPorts == null)
                _viewModel.UdpPorts = new ObservableCollection<UdpPort>();

            // Without reCreate an existing port is updated in place; a port the view lacks is added.
            for (var i = 0; i < _model.Port_udp.Count; i++)
            {
                var modelPort = _model.Port_udp[i];
                var port = i < _viewModel.UdpPorts.Count ? _viewModel.UdpPorts[i] : new UdpPort();

                port.Name = string.Format("UDP-{0}", i + 1);
                port.MAC_broadcast = modelPort.MAC_broadcast;
                port.IP_broadcast = modelPort.IP_broadcast;
                port.Vlan = modelPort.VLAN;
                port.UseVlan = modelPort.use_vlan != 0;
                port.RemotePort = modelPort.udp_remote_port_opros;
                port.LocalPort = modelPort.udp_local_port_opros;
                port.Synhronization = modelPort.send_synh_on_port != 0;

                if (i >= _viewModel.UdpPorts.Count)
                    _viewModel.UdpPorts.Add(port);
            }
        }

        /// <summary>
        /// The initializer's ports are overwritten by those of the view, in order; ports the view
        /// lacks keep their initial values.
        /// </summary>
        public virtual void VModelToModelUdpPorts()
        {
            if (_viewModel.UdpPorts == null)
                return;

            for (var i = 0; i < _model.Port_udp.Count && i < _viewModel.UdpPorts.Count; i++)
            {
                var port = _viewModel.UdpPorts[i];
                var modelPort = _model.Port_udp[i];

                modelPort.MAC_broadcast = port.MAC_broadcast;
                modelPort.IP_broadcast = port.IP_broadcast;
                modelPort.VLAN = port.Vlan;
                modelPort.use_vlan = (byte)(port.UseVlan ? 1 : 0);
                modelPort.udp_remote_port_opros = port.RemotePort;
                modelPort.udp_local_port_opros = port.LocalPort;
                modelPort.send_synh_on_port = (byte)(port.Synhronization ? 1 : 0);
            }
        }
    }
}
