/*
 * Copies a loaded device model into the view model: AVR signal and command lists, per-channel AVR
 * flags, and the IEC 61850 common, MMS and logical-node settings. Each method writes into the
 * shared _viewModel and builds new sub-objects only when reCreate is set; otherwise it overwrites
 * the existing objects in place. The IEC 61850 part walks a node tree recursively.
 * ModelToVModelIec61850ModelCDC_Node sends each node to a DA or DO handler. DO handlers use a
 * Parameters bitmask to enable, create or disable child nodes, and DA handlers choose a source and
 * then copy either a raw value or a reference to an addressed parameter.
 */
using System.Linq;
using PeldeZa.Devices.Encs.Encs3mEX.ViewModel;
using PeldeZa.Devices.Encs.Encs3mEX.Model;
using PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850;

namespace PeldeZa.Devices.Encs.Encs3mEX
{
    public partial class Encs3mEXV01Parser : Encs3mEXParser
    {
        /// <summary>
        /// The TS and TU lists are cleared and refilled on every call, so each list ends up with
        /// exactly five entries in this fixed order. Only a reCreate pass replaces the AvrSettings
        /// object itself. The viewModel argument is only passed on to the constructors and item
        /// builders, while the results are written to _viewModel.
        /// </summary>
        public virtual void ModelToVModelAvr(Encs3mEXViewModel viewModel)
        {
            if (reCreate)
            {
                _viewModel.AvrSettings = new AvrSettings(viewModel);
                _viewModel.AvrSettings.ListTsAvr = new System.Collections.ObjectModel.ObservableCollection<TsAvr>();
                _viewModel.AvrSettings.ListTuAvr = new System.Collections.ObjectModel.ObservableCollection<TuAvr>();
            }
            _viewModel.AvrSettings.ListTsAvr.Clear();
            _viewModel.AvrSettings.ListTsAvr.Add(ModelToVModelAvrTs(viewModel, _model.AVR_adj.TcSvnState, "TC СВН", "TC СВН (секционный выключатель)"));
            _viewModel.AvrSettings.ListTsAvr.Add(ModelToVModelAvrTs(viewModel, _model.AVR_adj.TcShvnChannelA, "TC ШВН А", "TC ШВН А (шинный выключатель)"));
            _viewModel.AvrSettings.ListTsAvr.Add(ModelToVModelAvrTs(viewModel, _model.AVR_adj.TcShvnChannelB, "TC ШВН Б", "TC ШВН Б (шинный выключатель)"));
            _viewModel.AvrSettings.ListTsAvr.Add(ModelToVModelAvrTs(viewModel, _model.AVR_adj.TC_avr_not_ready, "TC АВР не готов", "TC АВР не готов"));
            _viewModel.AvrSettings.ListTsAvr.Add(ModelToVModelAvrTs(viewModel, _model.AVR_adj.TcOvercurrent, "TC ОЦ", "TC ОЦ (оперативные цепи)"));
            _viewModel.AvrSettings.ListTuAvr.Clear();
            _viewModel.AvrSettings.ListTuAvr.Add(ModelToVModelAvrTu(viewModel, _model.AVR_adj.TuSvnDisable, "Отключить СВН", "Команда отключения СВН (секционный выключатель)"));
            _viewModel.AvrSettings.ListTuAvr.Add(ModelToVModelAvrTu(viewModel, _model.AVR_adj.TuShvnAEnable, "Включить ШВН А", "Команда включения ШВН А (шинный выключатель)"));
            _viewModel.AvrSettings.ListTuAvr.Add(ModelToVModelAvrTu(viewModel, _model.AVR_adj.TuShvnBEnable, "Включить ШВН Б", "Команда включения ШВН Б (шинный выключатель)"));
            _viewModel.AvrSettings.ListTuAvr.Add(ModelToVModelAvrTu(viewModel, _model.AVR_adj.TuOvercurrentEnable, "Включить ОЦ", "Команда включения ОЦ (оперативные цепи)"));
            _viewModel.AvrSettings.ListTuAvr.Add(ModelToVModelAvrTu(viewModel, _model.AVR_adj.TuOvercurrentDisable, "Отключить ОЦ", "Команда отключения ОЦ (оперативные цепи)"));
            // lInxActiveChannels counts only enabled channels, so mask bit i lands on the
            // compacted Channels index. For example, if channel 1 is disabled, Mask[2] is written
            // to Channels[1].
            byte lInxActiveChannels = 0;
            for (int i = 0; i < _model.AVR_adj.Mask.Count; i++)
            {
                // Mask entries with no matching head_chanels entry are skipped. Convert.ToBoolean
                // treats any nonzero disable_chanel as disabled.
                if (i < _model.head_chanels.Count && !System.Convert.ToBoolean(_model.head_chanels[i].enable.disable_chanel))
                {
                    _viewModel.ChannelsSetting.Channels[lInxActiveChannels].EnableAvr = System.Convert.ToBoolean(_model.AVR_adj.Mask[i]);
                    lInxActiveChannels++;
                }
            }
        }
        /// <summary>
        /// A stored mode index with no matching entry in ListModes falls back to the first mode. If
        /// ListModes is empty, Mode stays null.
        /// </summary>
        public virtual void ModelToVModelIec61850Common()
        {
            if (reCreate)
            {
                _viewModel.Iec61850Model.Common = new CommonClass(_viewModel);
            }
            _viewModel.Iec61850Model.Common.IedName = _model.Iec61850.Common.IedName;
            _viewModel.Iec61850Model.Common.ApName = _model.Iec61850.Common.ApName;
            _viewModel.Iec61850Model.Common.Mode = _viewModel.Iec61850Model.Common.ListModes.Where(x => x.Index == _model.Iec61850.Common.Mode).FirstOrDefault();
            if (_viewModel.Iec61850Model.Common.Mode == null)
            {
                _viewModel.Iec61850Model.Common.Mode = _viewModel.Iec61850Model.Common.ListModes.FirstOrDefault();
            }
        }
        /// <summary>
        /// The five MMS addressing fields are copied directly. A new MmsClass is created only on a
        /// reCreate pass.
        /// </summary>
        public virtual void ModelToVModelIec61850Mms()
        {
            if (reCreate)
            {
                _viewModel.Iec61850Model.Mms = new MmsClass();
            }
            _viewModel.Iec61850Model.Mms.P_Selector = _model.Iec61850.Mms.P_Selector;
            _viewModel.Iec61850Model.Mms.S_Selector = _model.Iec61850.Mms.S_Selector;
            _viewModel.Iec61850Model.Mms.T_Selector = _model.Iec61850.Mms.T_Selector;
            _viewModel.Iec61850Model.Mms.AP_Title = _model.Iec61850.Mms.AP_Title;
            _viewModel.Iec61850Model.Mms.AE_Qualifer = _model.Iec61850.Mms.AE_Qualifer;
        }
        /// <summary>
        /// Prefix is the only field copied at the logical-node level; data objects are handled by
        /// the CDC node methods.
        /// </summary>
        public virtual void ModelToVModelIec61850ModelLogicalNodeBase(TIec61850ModelCDC_NodeLN lnM, LogicalNode lnVM)
        {
            lnVM.Prefix = lnM.Prefix;
        }
        /// <summary>
        /// Source is chosen by matching EnumIndex to the stored setting, and the first entry is
        /// used when nothing matches. First() throws InvalidOperationException if ListSource is
        /// empty. The Source chosen here decides which branch
        /// ModelToVModelIec61850ModelCDC_MappingNode takes.
        /// </summary>
        public virtual void ModelToVModelIec61850ModelCDC_NodeBase(TIec61850Mapping_Node nodeM, MappingNode nodeVM)
        {
            nodeVM.Source = nodeVM.ListSource.Where(v => v.EnumIndex == nodeM.Settings.Source).FirstOrDefault();
            if (nodeVM.Source == null)
            {
                nodeVM.Source = nodeVM.ListSource.First();
            }
        }
        /// <summary>
        /// Each type check runs independently, and the matching one decodes the first four bytes of
        /// Value with BitConverter in machine byte order. A null Value yields 0.
        /// </summary>
        public virtual void ModelToVModelIec61850ModelCDC_NodeValue(TIec61850Mapping_NodeValue nodeM, MappingNode nodeVM)
        {
            if (nodeVM.IsValueInt())
            {
                nodeVM.IntValue = nodeM.Value == null ? 0 : System.BitConverter.ToInt32(nodeM.Value.ToArray(), 0);
            }
            if (nodeVM.IsValueUInt())
            {
                nodeVM.UIntValue = nodeM.Value == null ? 0 : System.BitConverter.ToUInt32(nodeM.Value.ToArray(), 0);
            }
            if (nodeVM.IsValueFloat())
            {
                nodeVM.FloatValue = nodeM.Value == null ? 0 : System.BitConverter.ToSingle(nodeM.Value.ToArray(), 0);
            }
        }
        /// <summary>
        /// The candidate addresses are those whose ParameterType equals the node's stored type.
        /// Among them, the one whose first RTU address equals Value.Index is chosen. If none
        /// matches, DeviceRef and ValueRef keep their previous values.
        /// </summary>
        public virtual void ModelToVModelIec61850ModelCDC_NodeValueRef(TIec61850Mapping_Node nodeM, MappingNode nodeVM)
        {
            var AllAddrByType = _viewModel.ChannelsAdressing.ParametersAdressing.Where(v => (byte)v.ParameterType == nodeM.Settings.Type).ToList();
            var selectAddr = AllAddrByType.Where(p => p.AddressesRtu[0] == nodeM.Value.Index).FirstOrDefault();
            if (selectAddr != null)
            {
                nodeVM.DeviceRef = selectAddr.ParentDevice;
                nodeVM.ValueRef = selectAddr;
                // Double-point stVal nodes carry a second reference looked up by Index2. Value2Ref
                // becomes null when no address matches.
                if ((nodeVM.ParentNode is DoublePointControl) || (nodeVM.ParentNode is DoublePointStatus))
                {
                    if (nodeVM.Name.StartsWith("stVal"))
                    {
                        selectAddr = AllAddrByType.Where(p => p.AddressesRtu[0] == nodeM.Value.Index2).FirstOrDefault();
                        nodeVM.Value2Ref = selectAddr;
                    }
                }
            }
        }
        /// <summary>
        /// Only the Value and ValueRef sources are handled; any other source leaves the node's
        /// value and references untouched.
        /// </summary>
        public virtual void ModelToVModelIec61850ModelCDC_MappingNode(TIec61850Mapping_Node nodeM, MappingNode nodeVM)
        {
            switch ((MappingValueTypeEnum)nodeVM.Source.EnumIndex)
            {
                case MappingValueTypeEnum.Value:
                    ModelToVModelIec61850ModelCDC_NodeValue(nodeM.Value, nodeVM);
                    break;
                case MappingValueTypeEnum.ValueRef:
                    ModelToVModelIec61850ModelCDC_NodeValueRef(nodeM, nodeVM);
                    break;
            }
        }
        /// <summary>
        /// The order matters: NodeBase must set Source before MappingNode switches on it.
        /// </summary>
        public virtual void ModelToVModelIec61850ModelCDC_NodeDA(TIec61850ModelCDC_NodeDA nodeM, Iec61850DataAttribute nodeVM)
        {
            ModelToVModelIec61850ModelCDC_NodeBase(nodeM, nodeVM);
            ModelToVModelIec61850ModelCDC_MappingNode(nodeM, nodeVM);
        }
        /// <summary>
        /// ValueIndex is a position in the ParametersTu sequence, not an address. An index past the
        /// end leaves DeviceRef and ValueRef unchanged.
        /// </summary>
        public virtual void ModelToVModelIec61850ModelCDC_Node_CSWI_Pos(TIec61850ModelCDC_DPC_Settings nodeM, DoublePointControl nodeVM)
        {
            nodeVM.InterlockingNodeName = nodeM.InterlockingLnName;
            nodeVM.SwitchingNodeName = nodeM.SwitchingLnName;
            var listVcom = _viewModel.ChannelsAdressing.ParametersTu.ToList();
            var selectVcom = nodeM.ValueIndex < listVcom.Count ? listVcom[nodeM.ValueIndex] : null;
            if (selectVcom != null)
            {
                nodeVM.DeviceRef = selectVcom.ParentDevice;
                nodeVM.ValueRef = selectVcom;
            }
        }
        /// <summary>
        /// Only the Pos data object under a SwitchController gets this extra handling. The casts
        /// require that node to be DPC settings on the model side and a DoublePointControl on the
        /// view side.
        /// </summary>
        public virtual void ModelToVModelIec61850ModelCDC_NodeDOSpecific(TIec61850ModelCDC_NodeDO nodeM, ModelNode nodeVM)
        {
            if ((nodeVM.ParentNode is SwitchController) && (nodeVM.Name.StartsWith("Pos")))
            {
                ModelToVModelIec61850ModelCDC_Node_CSWI_Pos((TIec61850ModelCDC_DPC_Settings)nodeM, (DoublePointControl)nodeVM);
            }
        }
        /// <summary>
        /// Bit i of Parameters controls model child i. When the bit is set, the view child is
        /// looked up by plain name, then by name plus Index for DO children, and finally added to a
        /// logical node and looked up again. For example, a DO named "Ind" with Index 3 is searched
        /// as "Ind3". A clear bit disables an existing match without recursing into it.
        /// </summary>
        public virtual void ModelToVModelIec61850ModelCDC_NodeDO(TIec61850ModelCDC_NodeDO nodeM, ModelNode nodeVM)
        {
            ModelToVModelIec61850ModelCDC_NodeDOSpecific(nodeM, nodeVM);
            for (int i = 0; i < nodeM.Nodes.Count; i++)
            {
                var subNodeVM = nodeVM.Nodes.Where(n => n.Name == nodeM.Nodes[i].Name).FirstOrDefault();
                if (System.Convert.ToBoolean((nodeM.Parameters >> i) & 0x01))
                {
                    if (subNodeVM != null)
                    {
                        ModelToVModelIec61850ModelCDC_Node(nodeM.Nodes[i], subNodeVM);
                    }
                    else if (nodeM.Nodes[i].Type == TIec61850ModelCDC_NodeTypeEnum.DO)
                    {
                        subNodeVM = nodeVM.Nodes.Where(n => n.Name == string.Format("{0}{1}", nodeM.Nodes[i].Name, nodeM.Nodes[i].Index)).FirstOrDefault();
                        if (subNodeVM != null)
                        {
                            ModelToVModelIec61850ModelCDC_Node(nodeM.Nodes[i], subNodeVM);
                        }
                        else if (nodeVM.Type == TypeNode.LogicalNode)
                        {
                            LogicalNode lnVM = (LogicalNode)nodeVM;
                            lnVM.AddDO(nodeM.Nodes[i].Name);
                            subNodeVM = nodeVM.Nodes.Where(n => n.Name == string.Format("{0}{1}", nodeM.Nodes[i].Name, nodeM.Nodes[i].Index)).FirstOrDefault();
                            if (subNodeVM != null)
                            {
                                ModelToVModelIec61850ModelCDC_Node(nodeM.Nodes[i], subNodeVM);
                            }
                        }
                    }
                    // Whichever lookup succeeded, the found child is enabled after its contents
                    // are filled. A child that could not be found or created is simply skipped.
                    if (subNodeVM != null)
                    {
                        subNodeVM.Enable = true;
                    }
                }
                else if (subNodeVM != null)
                {
                    subNodeVM.Enable = false;
                }
            }
        }

        /// <summary>
        /// Nodes that are neither DA nor DO are ignored. The casts require the view node's class to
        /// correspond to the model node's type.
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
        /// NodesM and NodesVM are paired by position, and the loop runs over NodesVM's count. Set
        /// bits enable and fill a node, but clear bits never disable one.
        /// </summary>
        public virtual void ModelToVModelIec61850ModelLogicalNodeParameters(uint Parameters, System.Collections.Generic.List<TIec61850ModelCDC_Node> NodesM, System.Collections.Generic.List<Iec61850DataObject> NodesVM)
        {
            for (int i = 0; i < NodesVM.Count; i++)
            {
                if (System.Convert.ToBoolean((Parameters >> i) & 0x01))
                {
                    NodesVM[i].Enable = true;
                    ModelToVModelIec61850ModelCDC_Node(NodesM[i], NodesVM[i]);
                }
            }
        }
        /// <summary>
        /// Model and view data objects sharing attrName are paired by position among the objects
        /// with that name. Up to 32 bits are examined. For example, Parameters 0b101 fills indexes
        /// 0 and 2. If only one such view object exists at bit 2, AddDO runs twice so that index 2
        /// exists.
        /// </summary>
        public virtual void ModelToVModelIec61850ModelLogicalNodeGGIOParameters(string attrName, uint Parameters, TIec61850ModelLN_GGIO_Settings lnM, LogicalNode lnVM)
        {
            var nodesM = lnM.Nodes.Where(n => n.Name == attrName).ToList();
            var nodesVM = lnVM.Nodes.Select(n => (Iec61850DataObject)n).Where(n => n.BaseName == attrName).ToList();
            for (int i = 0; i < 32; i++)
            {
                if (System.Convert.ToBoolean((Parameters >> i) & 0x01))
                {
                    // Each time bit i is set past the end of the current list, data objects are
                    // added and the list is re-queried until it reaches i; this keeps nodesVM[i]
                    // valid without assuming the earlier bits were set.
                    while (i >= nodesVM.Count)
                    {
                        lnVM.AddDO(attrName);
                        nodesVM = lnVM.Nodes.Select(n => (Iec61850DataObject)n).Where(n => n.BaseName == attrName).ToList();
                    }
                    nodesVM[i].Enable = true;
                    // nodesM[i] requires the model to hold at least i+1 nodes named attrName for
                    // every set bit.
                    ModelToVModelIec61850ModelCDC_Node(nodesM[i], nodesVM[i]);
                }
            }
        }
        /// <summary>
        /// Each of the seven GGIO data object groups is processed with its own bitmask. Enabled
        /// objects are added to the logical node as needed.
        /// </summary>
        public virtual void ModelToVModelIec61850ModelLogicalNodeGGIOParameters(TIec61850ModelLN_GGIO_Settings lnM, LogicalNode lnVM)
        {
            ModelToVModelIec61850ModelLogicalNodeGGIOParameters("AnIn", lnM.AnInParameters, lnM, lnVM);
            ModelToVModelIec61850ModelLogicalNodeGGIOParameters("SPCSO", lnM.SPCSOParameters, lnM, lnVM);
            ModelToVModelIec61850ModelLogicalNodeGGIOParameters("DPCSO", lnM.DPCSOParameters, lnM, lnVM);
            ModelToVModelIec61850ModelLogicalNodeGGIOParameters("ISCSO", lnM.ISCSOParameters, lnM, lnVM);
            ModelToVModelIec61850ModelLogicalNodeGGIOParameters("IntIn", lnM.IntInParameters, lnM, lnVM);
            ModelToVModelIec61850ModelLogicalNodeGGIOParameters("Alm", lnM.AlmParameters, lnM, lnVM);
            ModelToVModelIec61850ModelLogicalNodeGGIOParameters("Ind", lnM.IndParameters, lnM, lnVM);
        }
    }
}
