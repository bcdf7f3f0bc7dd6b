/*
 * Copies the IEC 61850 settings edited in the view model into the device model that the parser
 * writes out. VModelToModelIec61850ModelLogicalNode is the entry point: it stores the logical
 * node's identity, then builds bit masks of enabled data objects, with separate masks for common
 * nodes, for each GGIO group and for the remaining nodes. Each enabled object is paired with its
 * model counterpart and passed to VModelToModelIec61850ModelCDC_Node, which sends data attributes
 * to value mapping and data objects back into a walk over their children. CSWI position objects
 * also read the TU parameter list of _viewModel.ChannelsAdressing to turn a reference into an
 * index.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using PeldeZa.Devices.Encs.Encs3mEX.Model;
using PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850;
using PeldeZa.Devices.Encs.Encs3mEX.ViewModel;

namespace PeldeZa.Devices.Encs.Encs3mEX
{
    public partial class Encs3mEXV01Parser : Encs3mEXParser
    {
        /// <summary>
        /// ViewModel To Model Iec61850 Model CDC Mapping Node
        /// </summary>
        /// <param name="nodeM"></param>
        /// <param name="nodeVM"></param>
        public virtual void VModelToModelIec61850ModelCDC_MappingNode(TIec61850Mapping_Node nodeM, MappingNode nodeVM)
        {
            // The value object is always replaced before the switch, so a source kind other than
            // Value or ValueRef leaves the node with a freshly constructed value.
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

        /// <summary>
        /// ViewModel To Model Iec61850 CDC New DA
        /// </summary>
        /// <param name="nodeM"></param>
        /// <param name="nodeVM"></param>
        public virtual void VModelToModelIec61850ModelCDC_NodeDA(TIec61850ModelCDC_NodeDA nodeM, Iec61850DataAttribute nodeVM)
        {
            // The shared node fields are filled before the mapping value, and the same pair is
            // then passed on as a mapping node.
            VModelToModelIec61850ModelCDC_NodeBase(nodeM, nodeVM);
            VModelToModelIec61850ModelCDC_MappingNode(nodeM, nodeVM);
        }

        /// <summary>
        /// VModel To Model Iec61850 Model CDC Node CSWI Pos
        /// </summary>
        /// <param name="nodeM"></param>
        /// <param name="nodeVM"></param>
        public virtual void VModelToModelIec61850ModelCDC_Node_CSWI_Pos(TIec61850ModelCDC_DPC_Settings nodeM, DoublePointControl nodeVM)
        {
            // With no interlocking or switching node chosen, the null-conditional stores null
            // names.
            nodeM.InterlockingLnName = nodeVM.InterlockingNode?.Path;
            nodeM.SwitchingLnName = nodeVM.SwitchingNode?.Path;
            if (nodeVM.ValueRef == null)
            {
                // Without a value reference the index is 0.
                nodeM.ValueIndex = 0;
                return;
            }
            List<ParameterAddressTuDouble> parameters = _viewModel.ChannelsAdressing.ParametersTu.ToList();
            // The index is the reference's position in the TU parameter list, so a reference to
            // the third entry gives ValueIndex 2.
            nodeM.ValueIndex = (UInt16)parameters.IndexOf(nodeVM.ValueRef);
        }

        /// <summary>
        /// ViewModel To Model Iec61850 Model CDC Node DO Special
        /// </summary>
        /// <param name="nodeM"></param>
        /// <param name="nodeVM"></param>
        public virtual void VModelToModelIec61850ModelCDC_NodeDOSpecific(TIec61850ModelCDC_NodeDO nodeM, Iec61850DataObject nodeVM) 
        {
            // Only data objects under a SwitchController whose name starts with "Pos" get these
            // settings. The casts require the model node to be DPC settings and the view node a
            // DoublePointControl, or an InvalidCastException is thrown.
            if ((nodeVM.ParentNode is SwitchController)
                && (nodeVM.Name.StartsWith("Pos"))) 
            {
                VModelToModelIec61850ModelCDC_Node_CSWI_Pos((TIec61850ModelCDC_DPC_Settings)nodeM, (DoublePointControl)nodeVM);
            }
        }

        /// <summary>
        /// ViewModel To Model Iec61850 Model CDC Node DO
        /// </summary>
        /// <param name="nodeM"></param>
        /// <param name="nodeVM"></param>
        public virtual void VModelToModelIec61850ModelCDC_NodeDO(TIec61850ModelCDC_NodeDO nodeM, Iec61850DataObject nodeVM) 
        {
            // Bit i1 of the mask stands for child i1 of the view-model object.
            for (int i1 = 0; i1 < nodeVM.Nodes.Count; i1++)
            {
                if (nodeVM.Nodes[i1].Enable == false) 
                {
                    continue;
                }

                // Each enabled child adds its bit, so enabled children 0 and 2 add 1 + 4 = 5.
                nodeM.Parameters = (nodeM.Parameters + (1u << i1));

                // This runs once for each enabled child, so a Pos object with no enabled children
                // never gets its switch settings written.
                VModelToModelIec61850ModelCDC_NodeDOSpecific(nodeM, nodeVM);

                // The first model child with exactly the same name wins.
                TIec61850ModelCDC_Node nodeMTmp = nodeM.Nodes.Where(n => n.Name == nodeVM.Nodes[i1].Name).FirstOrDefault();
                if (nodeMTmp != null)
                {
                    //proste èíslo
                    VModelToModelIec61850ModelCDC_Node(nodeMTmp, nodeVM.Nodes[i1]);
                }
                else if (nodeM.Type == TIec61850ModelCDC_NodeTypeEnum.DO) 
                {
                    //Hledáme podle názvu pole s indexem
                    nodeMTmp = nodeM.Nodes.Where(n => n.Name + n.Index == nodeVM.Nodes[i1].Name).FirstOrDefault();
                    // When neither the plain name nor name plus index matches (for example a model
                    // child "Ind" with index 3 matches "Ind3"), the child still sets its bit but
                    // nothing is copied into it.
                    if (nodeMTmp != null)
                    {
                        VModelToModelIec61850ModelCDC_Node(nodeMTmp, nodeVM.Nodes[i1]);
                    }
                }
            }
        }

        /// <summary>
        /// ViewModel To Model Iec61850 Model CDC Node 
        /// </summary>
        /// <param name="nodeM"></param>
        /// <param name="nodeVM"></param>
        public virtual void VModelToModelIec61850ModelCDC_Node(TIec61850ModelCDC_Node nodeM, ModelNode nodeVM) 
        {
            // Node types other than DA and DO are ignored, and each cast requires the view node to
            // be of the matching kind.
            if (nodeM.Type == TIec61850ModelCDC_NodeTypeEnum.DA)
            {
                VModelToModelIec61850ModelCDC_NodeDA((TIec61850ModelCDC_NodeDA)nodeM, (Iec61850DataAttribute)nodeVM);
            }
            else if (nodeM.Type == TIec61850ModelCDC_NodeTypeEnum.DO) 
            {
                VModelToModelIec61850ModelCDC_NodeDO((TIec61850ModelCDC_NodeDO)nodeM, (Iec61850DataObject)nodeVM);
            } 
        }

        /// <summary>
        /// ViewModel To Model Iec61850 Model Logical Node Base
        /// </summary>
        /// <param name="lnM"></param>
        /// <param name="lnVM"></param>
        public virtual void VModelToModelIec61850ModelLogicalNodeBase(TIec61850ModelCDC_NodeLN lnM, LogicalNode lnVM)
        {
            // Type and instance number are stored as bytes.
            lnM.LN_Type = (byte)lnVM.LnType;
            lnM.LN_Index = (byte)lnVM.InstanceID;
            lnM.Prefix = lnVM.Prefix;
        }

        /// <summary>
        /// ViewModel To Model Iec61850 Model Logical Node Parameters
        /// </summary>
        /// <param name="Parameters"></param>
        /// <param name="NodesM"></param>
        /// <param name="NodesVM"></param>
        public virtual uint VModelToModelIec61850ModelLogicalNodeParameters(UInt32 Parameters, List<TIec61850ModelCDC_Node> NodesM, List<Iec61850DataObject> NodesVM)
        {
            // View-model node i and model node i are paired by position, and bit i of the mask
            // stands for that pair.
            for (int i = 0; i < NodesVM.Count; i++)
            {
                // Disabled nodes are skipped before the count check, so they neither set a bit nor
                // end the loop.
                if (NodesVM[i].Enable == false)
                {
                    continue;
                }
                // The first enabled node with no model counterpart at its position ends the walk,
                // and no later node sets a bit or is mapped.
                if(i >= NodesM.Count)
                {
                    break;
                }

                // For example, enabled nodes 0 and 3 turn a mask of 0 into 1 + 8 = 9.
                Parameters = (Parameters + (1u << i));
                VModelToModelIec61850ModelCDC_Node(NodesM[i], NodesVM[i]);
            }
            // The caller must store the returned mask, because the UInt32 argument is a copy.
            return Parameters;
        }

        /// <summary>
        /// ViewModel To Model Iec61850 Model LN Settings
        /// </summary>
        /// <param name="lnM"></param>
        /// <param name="lnVM"></param>
        public virtual void VModelToModelIec61850ModelLogicalNodeGGIOParameters(TIec61850ModelLN_GGIO_Settings lnM, LogicalNode lnVM)
        {
            // Each GGIO group pairs model nodes named like the group with view objects of the same
            // base name, so bit positions count within the group: the third AnIn is bit 2 of
            // AnInParameters. Every view node is cast to Iec61850DataObject before filtering, so
            // any other kind throws.
            lnM.AnInParameters = VModelToModelIec61850ModelLogicalNodeParameters(lnM.AnInParameters, lnM.Nodes.Where(n => n.Name == "AnIn").ToList(), lnVM.Nodes.Select(n => (Iec61850DataObject)n).Where(n => n.BaseName == "AnIn").ToList());
            lnM.SPCSOParameters = VModelToModelIec61850ModelLogicalNodeParameters(lnM.SPCSOParameters, lnM.Nodes.Where(n => n.Name == "SPCSO").ToList(), lnVM.Nodes.Select(n => (Iec61850DataObject)n).Where(n => n.BaseName == "SPCSO").ToList());
            lnM.DPCSOParameters = VModelToModelIec61850ModelLogicalNodeParameters(lnM.DPCSOParameters, lnM.Nodes.Where(n => n.Name == "DPCSO").ToList(), lnVM.Nodes.Select(n => (Iec61850DataObject)n).Where(n => n.BaseName == "DPCSO").ToList());
            // Each group keeps its own mask, so the same bit number in two groups refers to
            // different objects.
            lnM.ISCSOParameters = VModelToModelIec61850ModelLogicalNodeParameters(lnM.ISCSOParameters, lnM.Nodes.Where(n => n.Name == "ISCSO").ToList(), lnVM.Nodes.Select(n => (Iec61850DataObject)n).Where(n => n.BaseName == "ISCSO").ToList());
            lnM.IntInParameters = VModelToModelIec61850ModelLogicalNodeParameters(lnM.IntInParameters, lnM.Nodes.Where(n => n.Name == "IntIn").ToList(), lnVM.Nodes.Select(n => (Iec61850DataObject)n).Where(n => n.BaseName == "IntIn").ToList());
            lnM.AlmParameters = VModelToModelIec61850ModelLogicalNodeParameters(lnM.AlmParameters, lnM.Nodes.Where(n => n.Name == "Alm").ToList(), lnVM.Nodes.Select(n => (Iec61850DataObject)n).Where(n => n.BaseName == "Alm").ToList());
            lnM.IndParameters = VModelToModelIec61850ModelLogicalNodeParameters(lnM.IndParameters, lnM.Nodes.Where(n => n.Name == "Ind").ToList(), lnVM.Nodes.Select(n => (Iec61850DataObject)n).Where(n => n.BaseName == "Ind").ToList());
        }

        /// <summary>
        /// ViewModel To Model Iec61850 Model Logical Node
        /// </summary>
        /// <param name="lnM"></param>
        /// <param name="lnVM"></param>
        public virtual void VModelToModelIec61850ModelLogicalNode(TIec61850ModelCDC_NodeLN lnM, LogicalNode lnVM)
        {
            //Identifikace LN
            VModelToModelIec61850ModelLogicalNodeBase(lnM, lnVM);

            //Parametry Common
            //není pro LPHD, pro LPHD jsou vše uzly common
            if (lnVM.LnType != LogicalNodeType.LPHD)
            {
                // Common view objects are paired by position with lnM.Common.Nodes. For LPHD this
                // step is skipped, and Common.Parameters keeps its previous value.
                lnM.Common.Parameters = VModelToModelIec61850ModelLogicalNodeParameters(
                    lnM.Common.Parameters, 
                    lnM.Common.Nodes, 
                    lnVM.Nodes.Select(n => (Iec61850DataObject)n).Where(n => n.IsCommon == true).ToList()
                    );
            }

            //Parametry non-common
            if (lnVM.LnType == LogicalNodeType.GGIO)
            {
                //Specificky GGIO
                VModelToModelIec61850ModelLogicalNodeGGIOParameters((TIec61850ModelLN_GGIO_Settings)lnM, lnVM);
                // Returning here keeps GGIO nodes out of the default path, so their lnM.Parameters
                // is not rewritten. Other types pair their non-common objects by position with
                // lnM.Nodes.
                return;
            }

            //Default
            lnM.Parameters = VModelToModelIec61850ModelLogicalNodeParameters(
                lnM.Parameters,
                lnM.Nodes,
                lnVM.Nodes.Select(n => (Iec61850DataObject)n).Where(n => n.IsCommon== false).ToList()
                );
        }
    }
}
