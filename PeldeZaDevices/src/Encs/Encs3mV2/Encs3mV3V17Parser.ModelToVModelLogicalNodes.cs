/*
 * Copies IEC 61850 logical-node settings from the device model into the view-model tree.
 * ModelToVModelIec61850ModelLogicalNode is the entry point: it copies base data, then applies
 * bitmasks in which bit i governs the i-th data object. ModelToVModelIec61850ModelCDC_Node
 * dispatches on node type, and the DO handler calls back into it for each child, so the walk
 * descends the tree and matches model nodes to view nodes by name. For GGIO nodes, each attribute
 * family has its own 32-bit mask, and view objects for that family are added when missing.
 */
using System;
using System.Linq;
using PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850;
using PeldeZa.Devices.Encs.Encs3mV2.Model;
using System.Collections.Generic;
using System.Windows;


namespace PeldeZa.Devices.Encs.Encs3mV2
{
    public partial class Encs3mV3V17Parser : Encs3mV3V16Parser
    {        
        #region ViewModelToModel


        #endregion
        
        #region ModelToViewModel

        /// <summary>
        /// Runs the specific hook first, then handles each child by bit i of nodeM.Parameters. A
        /// child is looked up by its plain name and, for a DO, by name plus Index, so "Ind" with
        /// Index 3 matches a view node named "Ind3". A clear bit disables an existing view node but
        /// never removes it.
        /// </summary>
        public virtual void ModelToVModelIec61850ModelCDC_NodeDO(TIec61850ModelCDC_NodeDO nodeM, ModelNode nodeVM)
        {
            ModelToVModelIec61850ModelCDC_NodeDOSpecific(nodeM, nodeVM);

            for (int i = 0; i < nodeM.Nodes.Count; i++)
            {
                var vmNode = nodeVM.Nodes.Where(n => n.Name == nodeM.Nodes[i].Name).FirstOrDefault();

                if (Convert.ToBoolean((nodeM.Parameters >> i) & 0x1))
                {
                    if (vmNode != null)
                    {
                        ModelToVModelIec61850ModelCDC_Node(nodeM.Nodes[i], vmNode);
                    }
                    else if (nodeM.Nodes[i].Type == TIec61850ModelCDC_NodeTypeEnum.DO)
                    {
                        vmNode = nodeVM.Nodes.Where(n => n.Name == $"{nodeM.Nodes[i].Name}{nodeM.Nodes[i].Index}")
                            .FirstOrDefault();
                        if (vmNode != null)
                        {
                            ModelToVModelIec61850ModelCDC_Node(nodeM.Nodes[i], vmNode);
                        }
                        else if (nodeVM.Type == TypeNode.LogicalNode)
                        {
                            var lnVm = (LogicalNode)nodeVM;
                            lnVm.AddDO(nodeM.Nodes[i].Name);
                            
                            // The new object is converted only if it carries the combined
                            // name-plus-Index name that this lookup expects.
                            vmNode = nodeVM.Nodes.Where(n => n.Name == $"{nodeM.Nodes[i].Name}{nodeM.Nodes[i].Index}")
                                .FirstOrDefault();
                            if (vmNode != null)
                            {
                                ModelToVModelIec61850ModelCDC_Node(nodeM.Nodes[i], vmNode);
                            }
                        }
                    }

                    if (vmNode != null)
                    {
                        vmNode.Enable = true;
                    }
                }
                else
                {
                    if (vmNode != null)
                    {
                        vmNode.Enable = false;
                    }
                }
            }
        }
        #pragma warning disable 108,114
        

        /// <summary>
        /// A type other than DA or DO does nothing. The casts throw if the view node is not the
        /// matching class.
        /// </summary>
        public virtual void ModelToVModelIec61850ModelCDC_Node(TIec61850ModelCDC_Node nodeM, ModelNode nodeVM)
        {
            if (nodeM.Type == TIec61850ModelCDC_NodeTypeEnum.DA)
            {
                ModelToVModelIec61850ModelCDC_NodeDA((TIec61850ModelCDC_NodeDA)nodeM, (Iec61850DataAttribute)nodeVM);
            }
            if (nodeM.Type == TIec61850ModelCDC_NodeTypeEnum.DO)
            {
                ModelToVModelIec61850ModelCDC_NodeDO((TIec61850ModelCDC_NodeDO)nodeM, nodeVM);
            }
            
        }
        
        /// <summary>
        /// The model and view lists are paired by position, so they must be in the same order. A
        /// clear bit leaves Enable as it was, and bits at or past NodesVM.Count are ignored. For
        /// example, Parameters 0b101 with three view objects enables objects 0 and 2.
        /// </summary>
        public virtual void ModelToVModelIec61850ModelLogicalNodeParameters(uint Parameters, List<TIec61850ModelCDC_Node> NodesM, List<Iec61850DataObject> NodesVM)
        {
            for (int i = 0; i < NodesVM.Count; i++)
            {
                if (Convert.ToBoolean((Parameters >> i) & 0x1))
                {
                    NodesVM[i].Enable = true;
                    ModelToVModelIec61850ModelCDC_Node(NodesM[i], NodesVM[i]);
                }
                
            }
        }
        
        public virtual void ModelToVModelIec61850ModelLogicalNodeGGIOParameters(string attrName, uint Parameters, TIec61850ModelLN_GGIO_Settings lnM, LogicalNode lnVM)
        {
            // Filtering both sides by the family name makes position i in each list correspond to
            // bit i of Parameters.
            List<TIec61850ModelCDC_Node> NodesM = lnM.Nodes.Where(n => n.Name == attrName).ToList();
            List<Iec61850DataObject> NodesVM = lnVM.Nodes.Select(n => (Iec61850DataObject)n).Where(n => n.BaseName == attrName).ToList();
            

            for (int i = 0; i < 32; i++)
            {
                if (Convert.ToBoolean((Parameters >> i) & 0x1))
                {
                    // A set bit past the shown objects adds data objects until index i exists,
                    // rebuilding the list after each one, since earlier bits may be clear.
                    while (i >= NodesVM.Count)
                    {
                       lnVM.AddDO(attrName);
                       NodesVM = lnVM.Nodes.Select(n => (Iec61850DataObject)n).Where(n => n.BaseName == attrName).ToList();
                    }
                    // With Parameters 0x5 and two existing objects, bit 0 enables index 0, and bit
                    // 2 adds one object so that index 2 exists. NodesM must hold an entry at every
                    // set bit's index, or the indexer throws.
                    NodesVM[i].Enable = true;
                    ModelToVModelIec61850ModelCDC_Node(NodesM[i], NodesVM[i]);
                }
                
            }
        }
        
        /// <summary>
        /// Each family's mask is applied on its own, in this fixed order.
        /// </summary>
        public virtual void ModelToVModelIec61850ModelLogicalNodeGGIOParameters(TIec61850ModelLN_GGIO_Settings lnM, LogicalNode lnVM)
        {
            ModelToVModelIec61850ModelLogicalNodeGGIOParameters("AnIn",                              lnM.AnInParameters,    lnM, lnVM);
            ModelToVModelIec61850ModelLogicalNodeGGIOParameters("SPCSO",                             lnM.SPCSOParameters,     lnM, lnVM);
            ModelToVModelIec61850ModelLogicalNodeGGIOParameters("DPCSO",                             lnM.DPCSOParameters,     lnM, lnVM);
            ModelToVModelIec61850ModelLogicalNodeGGIOParameters("ISCSO",                             lnM.ISCSOParameters,     lnM, lnVM);   
            ModelToVModelIec61850ModelLogicalNodeGGIOParameters("IntIn",                             lnM.IntInParameters,     lnM, lnVM);      
            ModelToVModelIec61850ModelLogicalNodeGGIOParameters("Alm",                               lnM.AlmParameters,       lnM, lnVM);        
            ModelToVModelIec61850ModelLogicalNodeGGIOParameters("Ind",                               lnM.IndParameters,       lnM, lnVM);
        }

        public virtual void ModelToVModelIec61850ModelLogicalNode(TIec61850ModelCDC_NodeLN lnM, LogicalNode lnVM)
        {
            // A missing view node leaves nothing to fill.
            if (lnVM == null)
            {
                return;
            }
            ModelToVModelIec61850ModelLogicalNodeBase(lnM, lnVM);
            // LPHD logical nodes skip the common data objects.
            if (lnVM.LnType != LogicalNodeType.LPHD)
            {
                // Every view child must be an Iec61850DataObject, or the cast in Select throws.
                ModelToVModelIec61850ModelLogicalNodeParameters(lnM.Common.Parameters, lnM.Common.Nodes, lnVM.Nodes.Select(n => (Iec61850DataObject)n).Where(n => n.IsCommon).ToList());
            }
            // GGIO takes per-family masks and needs lnM to be GGIO settings. Every other type uses
            // its single mask over the non-common objects.
            if (lnVM.LnType == LogicalNodeType.GGIO)
            {
                ModelToVModelIec61850ModelLogicalNodeGGIOParameters((TIec61850ModelLN_GGIO_Settings)lnM, lnVM);
            }
            else
            {
                ModelToVModelIec61850ModelLogicalNodeParameters(lnM.Parameters, lnM.Nodes, lnVM.Nodes.Select(n => (Iec61850DataObject)n).Where(n => !n.IsCommon).ToList());
            }
        }
        


        #endregion
    }
}
