/*
 * Copies a logical node's settings from the view-model tree into the device model. A logical node
 * first gets its type, index and prefix. Each group of data objects is then paired with model
 * nodes and turned into a bitmask of enabled entries, with VModelToModelIec61850ModelCDC_Node
 * sending data objects and data attributes to their own handlers. Data objects match their
 * children by name, data attributes rebuild their mapping value, and a CSWI position object also
 * records its interlocking and switching paths and a value index. Every mask is OR-ed into the
 * value the model already holds, so bits are only ever added here.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using PeldeZa.Devices.Encs.Encs3mV2.Model;
using PeldeZa.Devices.Encs.Encs3mV2.ViewModel;
using PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850;

namespace PeldeZa.Devices.Encs.Encs3mV2
{
    public partial class Encs3mV3V17Parser : Encs3mV3V16Parser
    {
        /// <summary>
        /// Value is always replaced with a fresh object before the switch, so a source index
        /// outside the two handled cases leaves an empty value rather than the old one. The Value
        /// case fills nodeM.Value, while the ValueRef case receives the whole node.
        /// </summary>
        public virtual void VModelToModelIec61850ModelCDC_MappingNode(TIec61850Mapping_Node nodeM, MappingNode nodeVM)
        {
            nodeM.Value = new TIec61850Mapping_NodeValue();
            switch ((MappingValueTypeEnum)nodeVM.Source.EnumIndex)
            {
                case MappingValueTypeEnum.Value:
                    VModelToModelIec61850ModelCDC_NodeValue(nodeM.Value, nodeVM);
                    break;
                case MappingValueTypeEnum.ValueRef:
                    VModelToModelIec61850ModelCDC_NodeValueRef(nodeM, nodeVM);
                    break;
            }
        }

        public virtual void VModelToModelIec61850ModelCDC_NodeDA(TIec61850ModelCDC_NodeDA nodeM, Iec61850DataAttribute nodeVM)
        {
            // The base fields are copied before the mapping value is rebuilt.
            VModelToModelIec61850ModelCDC_NodeBase(nodeM, nodeVM);
            VModelToModelIec61850ModelCDC_MappingNode(nodeM, nodeVM);
        }


        public virtual void VModelToModelIec61850ModelCDC_Node_CSWI_Pos(TIec61850ModelCDC_DPC_Settings nodeM, DoublePointControl nodeVM)
        {
            nodeM.InterlockingLnName = nodeVM.InterlockingNode?.Path;
            nodeM.SwitchingLnName = nodeVM.SwitchingNode?.Path;
            if (nodeVM.ValueRef == null)
            {
                // With no value reference, index 0xFFFF is stored (loading looks up only indexes
                // below 0x800), and both path references are still written above.
                nodeM.ValueIndex = 0xFFFF;
                return;
            }
            // The index is taken from the first entry of ListTu only, so that list must hold at
            // least one entry whenever a value reference exists.
            nodeM.ValueIndex = nodeVM.ValueRef.ListTu[0].AddressRtu;
        }

        public virtual void VModelToModelIec61850ModelCDC_NodeDOSpecific(TIec61850ModelCDC_NodeDO nodeM, Iec61850DataObject nodeVM)
        {
            // Name is tested with Contains, so any object whose name holds "Pos" under a CSWI
            // parent takes this path.
            if (nodeVM.ParentNode is CSWI && nodeVM.Name.Contains("Pos"))
            {
                // Casting through object lets the compiler accept the conversion, but at run time
                // it throws InvalidCastException unless the objects really are of those types.
                VModelToModelIec61850ModelCDC_Node_CSWI_Pos((TIec61850ModelCDC_DPC_Settings)(object)nodeM, (DoublePointControl)(object)nodeVM);
            }
        }

        public virtual void VModelToModelIec61850ModelCDC_NodeDO(TIec61850ModelCDC_NodeDO nodeM, Iec61850DataObject nodeVM)
        {
            for (int i = 0; i < nodeVM.Nodes.Count; i++)
            {
                if (nodeVM.Nodes[i].Enable)
                {
                    // Each enabled child sets bit i, where i is its position in the view-model's
                    // list. The mask is OR-ed into, not reset, so enabling the children at positions
                    // 0 and 2 sets bits 0 and 2 in whatever value was already there.
                    nodeM.Parameters |= 1u << i;
                    // This runs once per enabled child rather than once per data object, so the
                    // CSWI handling repeats when several children are enabled.
                    VModelToModelIec61850ModelCDC_NodeDOSpecific(nodeM, nodeVM);
                    // Model children are matched by exact name first. A child with no match at all
                    // still keeps its bit set.
                    var stackM = nodeM.Nodes.Where(n => n.Name == nodeVM.Nodes[i].Name).FirstOrDefault();
                    if (stackM != null)
                    {
                        VModelToModelIec61850ModelCDC_Node(stackM, nodeVM.Nodes[i]);
                    }
                    else
                    {
                        switch (nodeM.Type)
                        {
                            case TIec61850ModelCDC_NodeTypeEnum.DO:
                                // For a DO parent, a second attempt joins name and index, so a
                                // model node named Ind with index 3 matches a view-model child
                                // named Ind3.
                                stackM = nodeM.Nodes.Where(n => $"{n.Name}{n.Index}" == nodeVM.Nodes[i].Name).FirstOrDefault();
                                break;
                        }
                        if (stackM != null)
                        {
                            VModelToModelIec61850ModelCDC_Node(stackM, nodeVM.Nodes[i]);
                        }
                    }

                }
            }
        }

        public virtual void VModelToModelIec61850ModelCDC_Node(TIec61850ModelCDC_Node nodeM, ModelNode nodeVM)
        {
            // Node types other than DA and DO are left untouched. The view-model node is cast to
            // the type that matches the model node's type.
            switch (nodeM.Type)
            {
                case TIec61850ModelCDC_NodeTypeEnum.DA:
                    VModelToModelIec61850ModelCDC_NodeDA((TIec61850ModelCDC_NodeDA)nodeM, (Iec61850DataAttribute)nodeVM);
                    break;
                case TIec61850ModelCDC_NodeTypeEnum.DO:
                    VModelToModelIec61850ModelCDC_NodeDO((TIec61850ModelCDC_NodeDO)nodeM, (Iec61850DataObject)nodeVM);
                    break;
            }
        }

        public virtual void VModelToModelIec61850ModelLogicalNodeBase(TIec61850ModelCDC_NodeLN lnM, LogicalNode lnVM)
        {
            // Values are narrowed to byte, so in the default unchecked context an instance ID of
            // 260 is stored as 4.
            lnM.LN_Type = (byte)lnVM.LnType;
            lnM.LN_Index = (byte)lnVM.InstanceID;
            lnM.Prefix= lnVM.Prefix;
        }

        public virtual uint VModelToModelIec61850ModelLogicalNodeParameters(uint Parameters, List<TIec61850ModelCDC_Node> NodesM, List<Iec61850DataObject> NodesVM)
        {
            // The lists are paired by position: view-model entry i fills model entry i and sets
            // bit i. The loop ends at the first enabled entry with no model counterpart, while
            // disabled entries past the end of the model list are just skipped. For example, with
            // three model nodes and enabled entries 0 and 4, bit 0 is set and the loop stops at 4.
            for (int i = 0; i < NodesVM.Count; i++)
            {
                if (NodesVM[i].Enable)
                {
                    if (i >= NodesM.Count)
                    {
                        break;
                    }
                    Parameters |= 1u << i;
                    VModelToModelIec61850ModelCDC_Node(NodesM[i], NodesVM[i]);
                }

            }
            return Parameters;
        }

        public virtual void VModelToModelIec61850ModelLogicalNodeGGIOParameters(TIec61850ModelLN_GGIO_Settings lnM, LogicalNode lnVM)
        {
            // Each GGIO group is handled on its own: model nodes are filtered by Name and
            // view-model objects by BaseName. Positions are therefore counted within the group,
            // and each group keeps its own mask. Every view-model node must be an
            // Iec61850DataObject, because ToList forces the cast on all of them.
            lnM.AnInParameters = VModelToModelIec61850ModelLogicalNodeParameters(
                lnM.AnInParameters,
                lnM.Nodes.Where(n => n.Name == "AnIn").ToList(),
                lnVM.Nodes.Select(n => (Iec61850DataObject)n).Where(n => n.BaseName == "AnIn").ToList()
            );
            lnM.SPCSOParameters = VModelToModelIec61850ModelLogicalNodeParameters(
                lnM.SPCSOParameters,
                lnM.Nodes.Where(n => n.Name == "SPCSO").ToList(),
                lnVM.Nodes.Select(n => (Iec61850DataObject)n).Where(n => n.BaseName == "SPCSO").ToList()
            );
            lnM.DPCSOParameters = VModelToModelIec61850ModelLogicalNodeParameters(
                lnM.DPCSOParameters,
                 lnM.Nodes.Where(n => n.Name == "DPCSO").ToList(),
                 lnVM.Nodes.Select(n => (Iec61850DataObject)n).Where(n => n.BaseName == "DPCSO").ToList()
            );
            lnM.ISCSOParameters = VModelToModelIec61850ModelLogicalNodeParameters(
                lnM.ISCSOParameters,
                 lnM.Nodes.Where(n => n.Name == "ISCSO").ToList(),
                 lnVM.Nodes.Select(n => (Iec61850DataObject)n).Where(n => n.BaseName == "ISCSO").ToList()
            );
            lnM.IntInParameters = VModelToModelIec61850ModelLogicalNodeParameters(
                lnM.IntInParameters,
                 lnM.Nodes.Where(n => n.Name == "IntIn").ToList(),
                 lnVM.Nodes.Select(n => (Iec61850DataObject)n).Where(n => n.BaseName == "IntIn").ToList()
            );
            lnM.AlmParameters = VModelToModelIec61850ModelLogicalNodeParameters(
                lnM.AlmParameters,
                 lnM.Nodes.Where(n => n.Name == "Alm").ToList(),
                 lnVM.Nodes.Select(n => (Iec61850DataObject)n).Where(n => n.BaseName == "Alm").ToList()
            );
            lnM.IndParameters = VModelToModelIec61850ModelLogicalNodeParameters(
                lnM.IndParameters,
                 lnM.Nodes.Where(n => n.Name == "Ind").ToList(),
                 lnVM.Nodes.Select(n => (Iec61850DataObject)n).Where(n => n.BaseName == "Ind").ToList()
            );
        }

        public virtual void VModelToModelIec61850ModelLogicalNode(TIec61850ModelCDC_NodeLN lnM, LogicalNode lnVM)
        {
            VModelToModelIec61850ModelLogicalNodeBase(lnM, lnVM);
            // LPHD logical nodes skip the common data objects and leave Common.Parameters as it
            // was.
            if (lnVM.LnType != LogicalNodeType.LPHD)
            {
                // Common objects are numbered among themselves, so bit i refers to the i-th
                // IsCommon object, not to its place in lnVM.Nodes.
                lnM.Common.Parameters = VModelToModelIec61850ModelLogicalNodeParameters(
                    lnM.Common.Parameters,
                    lnM.Common.Nodes,
                    lnVM.Nodes.Select(n => (Iec61850DataObject)n).Where(n => n.IsCommon).ToList()
                );
            }
            // GGIO returns here, so its general Parameters mask and Nodes list are never written;
            // only the per-group masks are.
            if (lnVM.LnType == LogicalNodeType.GGIO)
            {
                VModelToModelIec61850ModelLogicalNodeGGIOParameters((TIec61850ModelLN_GGIO_Settings)lnM, lnVM);
                return;
            }
            // Non-common objects are paired with lnM.Nodes by their order among the non-common
            // objects only.
            lnM.Parameters = VModelToModelIec61850ModelLogicalNodeParameters(
                lnM.Parameters,
                lnM.Nodes,
                lnVM.Nodes.Select(n => (Iec61850DataObject)n).Where(n => !n.IsCommon).ToList()
            );

        }
    }
}
