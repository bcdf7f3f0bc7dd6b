/*
 * Extends the V02 conversion in two areas. For Ethernet channels it adds the keep-alive flag and
 * the socket state. For IEC 61850 data objects under a GGIO node, a name containing "SPCSO" or
 * "DPCSO" links the object to a TU parameter by its RTU address. On read, the stored ValueIndex
 * selects the parameter whose first TU entry has that AddressRtu. On write, that address is stored
 * back, or 0 when no parameter is linked.
 */
using PeldeZa.Devices.Enmu.Model;
using PeldeZa.Devices.Enmu.ViewModel;
using PeldeZa.Devices.Enmu.ViewModel.Iec61850;
using System;
using System.Linq;

namespace PeldeZa.Devices.Enmu
{
    public class EnmuV03Parser : EnmuV02Parser
    {
        #region ModelToVModel
        /// <summary>
        /// The IP is copied into a new IpAddress2 by its string form, so the channel does not share
        /// the header's object; the stored active_socket byte is cast straight to SocketStateEnum.
        /// </summary>
        public override void ModelToVModelChannelEthernet(Channel Channel, Thead_chanel head_chanel)
        {
            Channel.IP = new IpAddress2();
            Channel.IP.IPstring = head_chanel.IP.IPstring;
            Channel.Port = head_chanel.port;
            Channel.TimeoutChannel = head_chanel.timeout_chanel;
            Channel.KeepAlive = Convert.ToBoolean(head_chanel.enable.enable_keep_alive);
            Channel.SocketState = (SocketStateEnum)head_chanel.enable.active_socket;
        }

        #region iec61850
        public virtual void ModelToVModelIec61850ModelCDC_Node_GGIO_SPCSO(TIec61850ModelCDC_SPC_Settings nodeM, ViewModel.Iec61850.SPC nodeVM)
        {
            var parameters = _viewModel.ChannelsAdressing.ParametersTu.ToList();
            // Indices of 2048 or more are not looked up. If nothing matches, DeviceRef and
            // ValueRef keep whatever values they had.
            var parameterRef = nodeM.ValueIndex < 2048 ? parameters.Where(p => p.ListTu[0].AddressRtu == nodeM.ValueIndex).FirstOrDefault() : null;
            if (parameterRef != null)
            {
                nodeVM.DeviceRef = parameterRef.ParentDevice;
                nodeVM.ValueRef = parameterRef;
            }
        }
        public virtual void ModelToVModelIec61850ModelCDC_Node_GGIO_DPCSO(TIec61850ModelCDC_DPC_Settings nodeM, ViewModel.Iec61850.DPC nodeVM)
        {
            var parameters = _viewModel.ChannelsAdressing.ParametersTu.ToList();
            var parameterRef = nodeM.ValueIndex < 2048 ? parameters.Where(p => p.ListTu[0].AddressRtu == nodeM.ValueIndex).FirstOrDefault() : null;
            if (parameterRef != null)
            {
                nodeVM.DeviceRef = parameterRef.ParentDevice;
                nodeVM.ValueRef = parameterRef;
            }
        }
        /// <summary>
        /// The three checks are independent and all run. The casts assume the concrete node types
        /// that fit each name, and a mismatch throws InvalidCastException.
        /// </summary>
        public override void ModelToVModelIec61850ModelCDC_NodeDOSpecific(TIec61850ModelCDC_NodeDO nodeM, ViewModel.Iec61850.ModelNode nodeVM)
        {
            if (nodeVM.ParentNode is ViewModel.Iec61850.CSWI && nodeVM.Name.Contains(@"Pos"))
            {
                ModelToVModelIec61850ModelCDC_Node_CSWI_Pos((Model.TIec61850ModelCDC_DPC_Settings)nodeM, (ViewModel.Iec61850.DPC)nodeVM);
            }
            if (nodeVM.ParentNode is ViewModel.Iec61850.GGIO && nodeVM.Name.Contains(@"SPCSO"))
            {
                ModelToVModelIec61850ModelCDC_Node_GGIO_SPCSO((Model.TIec61850ModelCDC_SPC_Settings)nodeM, (ViewModel.Iec61850.SPC)nodeVM);
            }
            if (nodeVM.ParentNode is ViewModel.Iec61850.GGIO && nodeVM.Name.Contains(@"DPCSO"))
            {
                ModelToVModelIec61850ModelCDC_Node_GGIO_DPCSO((Model.TIec61850ModelCDC_DPC_Settings)nodeM, (ViewModel.Iec61850.DPC)nodeVM);
            }
        }
        #endregion
        #endregion

        #region VModelToModel
        /// <summary>
        /// overwrite_default_port is always set to 1 on write, whatever the view model holds.
        /// </summary>
        public override void VModelToModelChannelEthernet(Thead_chanel head_chanel, Channel Channel)
        {
            head_chanel.IP = new IpAddress2();
            head_chanel.IP.IPstring = Channel.IP.IPstring;
            head_chanel.port = Channel.Port;
            head_chanel.timeout_chanel = Channel.TimeoutChannel;
            head_chanel.enable.overwrite_default_port = 1;
            head_chanel.enable.active_socket = (byte)Channel.SocketState;
            head_chanel.enable.enable_keep_alive = Convert.ToByte(Channel.KeepAlive);
        }

        #region iec61850
        /// <summary>
        /// With no linked parameter, 0 is stored; otherwise the first TU entry's RTU address, which
        /// ModelToVModelIec61850ModelCDC_Node_GGIO_SPCSO looks up again on read.
        /// </summary>
        public virtual void VModelToModelIec61850ModelCDC_Node_GGIO_SPCSO(TIec61850ModelCDC_SPC_Settings nodeM, ViewModel.Iec61850.SPC nodeVM)
        {
            if (nodeVM.ValueRef == null)
            {
                nodeM.ValueIndex = 0;
                return;
            }
            var parameters = _viewModel.ChannelsAdressing.ParametersTu.ToList();
            nodeM.ValueIndex = nodeVM.ValueRef.ListTu[0].AddressRtu;
        }
        public virtual void VModelToModelIec61850ModelCDC_Node_GGIO_DPCSO(TIec61850ModelCDC_DPC_Settings nodeM, ViewModel.Iec61850.DPC nodeVM)
        {
            if (nodeVM.ValueRef == null)
            {
                nodeM.ValueIndex = 0;
                return;
            }
            var parameters = _viewModel.ChannelsAdressing.ParametersTu.ToList();
            nodeM.ValueIndex = nodeVM.ValueRef.ListTu[0].AddressRtu;
        }
        /// <summary>
        /// Uses the same parent-type and name tests as the read direction, so each data object is
        /// written by the method that matches the one that read it.
        /// </summary>
        public override void VModelToModelIec61850ModelCDC_NodeDOSpecific(TIec61850ModelCDC_NodeDO nodeM, ViewModel.Iec61850.Iec61850DataObject nodeVM)
        {
            if (nodeVM.ParentNode is ViewModel.Iec61850.CSWI && nodeVM.Name.Contains(@"Pos"))
            {
                VModelToModelIec61850ModelCDC_Node_CSWI_Pos((Model.TIec61850ModelCDC_DPC_Settings)nodeM, (ViewModel.Iec61850.DPC)nodeVM);
            }
            if (nodeVM.ParentNode is ViewModel.Iec61850.GGIO && nodeVM.Name.Contains(@"SPCSO"))
            {
                VModelToModelIec61850ModelCDC_Node_GGIO_SPCSO((Model.TIec61850ModelCDC_SPC_Settings)nodeM, (ViewModel.Iec61850.SPC)nodeVM);
            }
            if (nodeVM.ParentNode is ViewModel.Iec61850.GGIO && nodeVM.Name.Contains(@"DPCSO"))
            {
                VModelToModelIec61850ModelCDC_Node_GGIO_DPCSO((Model.TIec61850ModelCDC_DPC_Settings)nodeM, (ViewModel.Iec61850.DPC)nodeVM);
            }
        }
        #endregion
        #endregion
    }
}
