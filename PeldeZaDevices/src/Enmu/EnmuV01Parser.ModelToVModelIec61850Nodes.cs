/*
 * Copies a stored IEC 61850 mapping model into the view-model tree.
 * ModelToVModelIec61850ModelLogicalNode is the entry point: it fills the base logical-node data,
 * then walks the common and type-specific data objects. Each data object whose bit is set in a
 * parameters mask is enabled and passed to ModelToVModelIec61850ModelCDC_Node, which sends data
 * objects to NodeDO and data attributes to NodeDA. A data attribute first picks its source from
 * the stored enum index, then either decodes a raw value or resolves a reference into the channel
 * addressing lists held in _viewModel. GGIO nodes use one mask per attribute group and add data
 * objects to the view model when a set bit has no matching entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Belvovex.Common;
using Belvovex.Common.ViewModel;
using PeldeZa.Devices.Enmu.Model;
using PeldeZa.Devices.Enmu.ViewModel;
using PeldeZa.Devices.Enmu.ViewModel.Iec61850;
using ESC = PeldeZa.Devices.Enmu.ViewModel.Iec61850;

namespace PeldeZa.Devices.Enmu
{
    public partial class EnmuV01Parser : EnmuParser
    {
        public virtual void ModelToVModelIec61850ModelCDC_NodeBase(TIec61850Mapping_Node nodeM, ESC.MappingNode nodeVM)
        {
            // The source is matched on the stored Settings.Source index; when nothing matches, the
            // first entry of ListSource is used, so ListSource must not be empty.
            nodeVM.Source = nodeVM.ListSource.Where(v => v.EnumIndex == nodeM.Settings.Source).FirstOrDefault();
            if (nodeVM.Source == null)
            {
                nodeVM.Source = nodeVM.ListSource.First();
            }
        }

        public virtual void ModelToVModelIec61850ModelCDC_NodeValue(TIec61850Mapping_NodeValue nodeM, ESC.MappingNode nodeVM)
        {
            // These checks are independent ifs, so every matching typed property is set. A null
            // Value yields 0; otherwise the first four bytes are read in machine byte order, so on
            // a little-endian machine the bytes 01 00 00 00 give 1.
            if (nodeVM.IsValueInt())
            {
                nodeVM.IntValue = nodeM.Value == null ? 0 : BitConverter.ToInt32(nodeM.Value.ToArray(), 0);
            }
            if (nodeVM.IsValueUInt())
            {
                nodeVM.UIntValue = nodeM.Value == null ? 0 : BitConverter.ToUInt32(nodeM.Value.ToArray(), 0);
            }
            if (nodeVM.IsValueFloat())
            {
                nodeVM.FloatValue = nodeM.Value == null ? 0 : BitConverter.ToSingle(nodeM.Value.ToArray(), 0);
            }
        }

        public virtual void ModelToVModelIec61850ModelCDC_NodeValueRef(TIec61850Mapping_Node nodeM, ESC.MappingNode nodeVM)
        {
            // Only parameters whose type byte equals Settings.Type are candidates; among them, the
            // first one whose first RTU address equals Value.Index becomes the reference.
            var pCashedList = _viewModel.ChannelsAdressing.ParametersAdressing.Where(v => (byte)v.ParameterType == nodeM.Settings.Type).ToList();
            ParameterAddress param = pCashedList.Where(p => p.AddressesRtu[0] == nodeM.Value.Index).FirstOrDefault();
            if (param != null)
            {
                nodeVM.DeviceRef = param.ParentDevice;
                nodeVM.ValueRef = param;
                // Under a DPC or DoublePointStatus parent, the stVal attribute carries a second
                // reference found through Index2. Reusing param does not change ValueRef, which is
                // already assigned, and Value2Ref becomes null when no address matches.
                if (nodeVM.ParentNode is ESC.DPC || nodeVM.ParentNode is ESC.DoublePointStatus)
                {
                    if (nodeVM.Name.Contains("stVal"))
                    {
                        param = pCashedList.Where(p => p.AddressesRtu[0] == nodeM.Value.Index2).FirstOrDefault();
                        nodeVM.Value2Ref = param;
                    }
                }
            }
        }

        public virtual void ModelToVModelIec61850ModelCDC_MappingNode(TIec61850Mapping_Node nodeM, ESC.MappingNode nodeVM)
        {
            // Source must already be set, which NodeBase does, so NodeDA calls the two methods in
            // that order. Enum values other than Value and ValueRef leave the node unchanged.
            switch ((ESC.MappingValueTypeEnum)nodeVM.Source.EnumIndex)
            {
                case ESC.MappingValueTypeEnum.Value:
                    ModelToVModelIec61850ModelCDC_NodeValue(nodeM.Value, nodeVM);
                    break;

                case ESC.MappingValueTypeEnum.ValueRef:
                    ModelToVModelIec61850ModelCDC_NodeValueRef(nodeM, nodeVM);
                    break;
            }
        }

        public virtual void ModelToVModelIec61850ModelCDC_NodeDA(TIec61850ModelCDC_NodeDA nodeM, ESC.Iec61850DataAttribute nodeVM)
        {
            ModelToVModelIec61850ModelCDC_NodeBase(nodeM, nodeVM);
            ModelToVModelIec61850ModelCDC_MappingNode(nodeM, nodeVM);
        }

        public virtual void ModelToVModelIec61850ModelCDC_Node_CSWI_Pos(TIec61850ModelCDC_DPC_Settings nodeM, ESC.DPC nodeVM)
        {
            nodeVM.InterlockingNodeName = nodeM.InterlockingLnName;
            nodeVM.SwitchingNodeName = nodeM.SwitchingLnName;

            // ValueIndex is a position in ParametersTu rather than an address; an index past the
            // end gives null and leaves DeviceRef and ValueRef as they were.
            List<ParameterAddressTuDouble> pCashedList = _viewModel.ChannelsAdressing.ParametersTu.ToList();
            ParameterAddressTuDouble param = nodeM.ValueIndex >= pCashedList.Count ? null : pCashedList[nodeM.ValueIndex];
            if (param != null)
            {
                nodeVM.DeviceRef = param.ParentDevice;
                nodeVM.ValueRef = param;
            }
        }

        public virtual void ModelToVModelIec61850ModelCDC_NodeDOSpecific(TIec61850ModelCDC_NodeDO nodeM, ESC.ModelNode nodeVM)
        {
            // Only the Pos data object under a CSWI logical node is treated specially. The cast
            // through object requires the stored node to really be DPC settings.
            if (nodeVM.ParentNode is ESC.CSWI && nodeVM.Name.Contains("Pos"))
            {
                ModelToVModelIec61850ModelCDC_Node_CSWI_Pos((TIec61850ModelCDC_DPC_Settings)(object)nodeM, (ESC.DPC)nodeVM);
            }
        }

        public virtual void ModelToVModelIec61850ModelCDC_NodeDO(TIec61850ModelCDC_NodeDO nodeM, ESC.ModelNode nodeVM)
        {
            ModelToVModelIec61850ModelCDC_NodeDOSpecific(nodeM, nodeVM);

            // Bit o of Parameters governs child o: Parameters = 5 (binary 101) maps and enables
            // children 0 and 2, and disables child 1 if it exists.
            for (int o = 0; o < nodeM.Nodes.Count; o++)
            {
                var nodeVm = nodeVM.Nodes.Where(n => n.Name == nodeM.Nodes[o].Name).FirstOrDefault();
                if (Convert.ToBoolean((nodeM.Parameters >> o) & 1))
                {
                    if (nodeVm != null)
                    {
                        ModelToVModelIec61850ModelCDC_Node(nodeM.Nodes[o], nodeVm);
                    }
                    else if (nodeM.Nodes[o].Type == TIec61850ModelCDC_NodeTypeEnum.DO)
                    {
                        nodeVm = nodeVM.Nodes.Where(n => n.Name == string.Format("{0}{1}", nodeM.Nodes[o].Name, nodeM.Nodes[o].Index)).FirstOrDefault();
                        if (nodeVm != null)
                        {
                            ModelToVModelIec61850ModelCDC_Node(nodeM.Nodes[o], nodeVm);
                        }
                        // try to use this feature to get missed DO's of VN
                        else if (nodeVM.Type == TypeNode.LogicalNode)
                        {
                            // As a last resort, a missing data object is added to the logical
                            // node; the second lookup relies on AddDO creating a node whose name
                            // carries that index.
                            var ln = (LogicalNode)nodeVM;
                            ln.AddDO(nodeM.Nodes[o].Name);
                            nodeVm = nodeVM.Nodes.Where(n => n.Name == string.Format("{0}{1}", nodeM.Nodes[o].Name, nodeM.Nodes[o].Index)).FirstOrDefault();
                            if (nodeVm != null)
                            {
                                ModelToVModelIec61850ModelCDC_Node(nodeM.Nodes[o], nodeVm);
                            }
                        }
                    }

                    // Enable is set after the mapping and also covers nodes that were found only
                    // after being added.
                    if (nodeVm != null)
                    {
                        nodeVm.Enable = true;
                    }
                }
                else if (nodeVm != null)
                {
                    nodeVm.Enable = false;
                }
            }
        }

        public virtual void ModelToVModelIec61850ModelCDC_Node(TIec61850ModelCDC_Node nodeM, ESC.ModelNode nodeVM)
        {
            // Only DA and DO nodes are handled; any other type is ignored. The DA cast requires
            // the view-model node to be an Iec61850DataAttribute.
            if (nodeM.Type == TIec61850ModelCDC_NodeTypeEnum.DA)
            {
                ModelToVModelIec61850ModelCDC_NodeDA((TIec61850ModelCDC_NodeDA)nodeM, (ESC.Iec61850DataAttribute)nodeVM);
            }
            if (nodeM.Type == TIec61850ModelCDC_NodeTypeEnum.DO)
            {
                ModelToVModelIec61850ModelCDC_NodeDO((TIec61850ModelCDC_NodeDO)nodeM, nodeVM);
            }
        }

        public virtual void ModelToVModelIec61850ModelLogicalNodeParameters(uint Parameters, List<TIec61850ModelCDC_Node> NodesM, List<ESC.Iec61850DataObject> NodesVM)
        {
            // Model and view-model lists are paired by position, so NodesM needs at least as many
            // entries as the set bits reach. Unlike NodeDO, a cleared bit leaves Enable unchanged;
            // for example, Parameters = 3 enables only the first two objects.
            for (int o = 0; o < NodesVM.Count; o++)
            {
                if (Convert.ToBoolean((Parameters >> o) & 1))
                {
                    NodesVM[o].Enable = true;
                    ModelToVModelIec61850ModelCDC_Node(NodesM[o], NodesVM[o]);
                }
            }
        }

        public virtual void ModelToVModelIec61850ModelLogicalNodeGGIOParameters(string attrName, uint Parameters,TIec61850ModelLN_GGIO_Settings lnM, LogicalNode lnVM)
        {
            // Both lists are filtered by the same base name, so index o addresses the o-th
            // instance of that attribute group in each list.
            List<TIec61850ModelCDC_Node> NodesM = lnM.Nodes.Where(n => n.Name == attrName).ToList();
            List<ESC.Iec61850DataObject> NodesVM = lnVM.Nodes.Select(n => (ESC.Iec61850DataObject)n).Where(n => n.BaseName == attrName).ToList();

            // All 32 mask bits are scanned, independent of how many view-model objects exist. With
            // mask 0b100 and one existing object, bit 2 adds two objects to reach a count of
            // three.
            for (int o = 0; o < 32; o++)
            {
                if (Convert.ToBoolean((Parameters >> o) & 1))
                {
                    // Earlier bits may be clear, so data objects are added until position o
                    // exists; the list is rebuilt after each one to pick up the added object.
                    while (o >= NodesVM.Count)
                    {
                        lnVM.AddDO(attrName);
                        NodesVM = lnVM.Nodes.Select(n => (ESC.Iec61850DataObject)n).Where(n => n.BaseName == attrName).ToList();
                    }
                    NodesVM[o].Enable = true;
                    ModelToVModelIec61850ModelCDC_Node(NodesM[o], NodesVM[o]);
                }
            }
        }

        public virtual void ModelToVModelIec61850ModelLogicalNodeGGIOParameters(TIec61850ModelLN_GGIO_Settings lnM, LogicalNode lnVM)
        {
            // Each attribute group has its own mask in the GGIO settings and is processed
            // separately, in this order.
            ModelToVModelIec61850ModelLogicalNodeGGIOParameters("AnIn", lnM.AnInParameters, lnM, lnVM);
            ModelToVModelIec61850ModelLogicalNodeGGIOParameters("SPCSO", lnM.SPCSOParameters, lnM, lnVM);
            ModelToVModelIec61850ModelLogicalNodeGGIOParameters("DPCSO", lnM.DPCSOParameters, lnM, lnVM);
            ModelToVModelIec61850ModelLogicalNodeGGIOParameters("ISCSO", lnM.ISCSOParameters, lnM, lnVM);
            ModelToVModelIec61850ModelLogicalNodeGGIOParameters("IntIn", lnM.IntInParameters, lnM, lnVM);
            ModelToVModelIec61850ModelLogicalNodeGGIOParameters("Alm", lnM.AlmParameters, lnM, lnVM);
            ModelToVModelIec61850ModelLogicalNodeGGIOParameters("Ind", lnM.IndParameters, lnM, lnVM);
        }

        public virtual void ModelToVModelIec61850ModelLogicalNode(TIec61850ModelCDC_NodeLN lnM, LogicalNode lnVM)
        {
            // A missing view-model logical node is skipped without error.
            if (lnVM == null)
            {
                return;
            }

            ModelToVModelIec61850ModelLogicalNodeBase(lnM, lnVM);

            // LPHD nodes skip the common data objects; every other type maps the IsCommon subset
            // with the common mask.
            if (lnVM.LnType != LogicalNodeType.LPHD)
            {
                ModelToVModelIec61850ModelLogicalNodeParameters(lnM.Common.Parameters, lnM.Common.Nodes, lnVM.Nodes.Select(n => (ESC.Iec61850DataObject)n).Where(n => n.IsCommon).ToList());
            }

            // GGIO replaces the single Parameters mask with per-group masks, and the cast requires
            // lnM to hold GGIO settings.
            if (lnVM.LnType == LogicalNodeType.GGIO)
            {
                ModelToVModelIec61850ModelLogicalNodeGGIOParameters((TIec61850ModelLN_GGIO_Settings)lnM, lnVM);
            }
            else
            {
                // Non-common data objects are paired by position with lnM.Nodes under
                // lnM.Parameters.
                ModelToVModelIec61850ModelLogicalNodeParameters(lnM.Parameters, lnM.Nodes, lnVM.Nodes.Select(n => (ESC.Iec61850DataObject)n).Where(n => n.IsCommon == false).ToList());
            }
        }
    }
}
