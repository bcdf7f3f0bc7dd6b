/*
 * Converts device settings between the stored model (_model) and the editor's view model
 * (_viewModel), in both directions. ModelToVModel loads each settings section into the view and
 * VModelToModel writes each one back; the IEC 61850 part is handled only for device ids that pass
 * the feature check. IEC 61850 loading walks logical devices, logical nodes, data objects and
 * attributes, and uses per-node bit masks to decide which children are enabled. Data sets, reports
 * and GOOSE publishers are then resolved by list position. Saving rebuilds all of those model
 * objects from scratch, while the shared reCreate flag chooses between replacing view objects and
 * updating them in place on load.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PeldeZa.Devices.Encm.Encm3V5.Model;
using PeldeZa.Devices.Encm.Encm3V5.ViewModel;
using PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850;
using EL = PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850;

namespace PeldeZa.Devices.Encm.Encm3V5
{
    /// <summary>
    /// Extends Encm3V5v06Parser by overriding its full load and save passes and CreateNodes, and
    /// adds IEC 61850 conversion steps. Each step is virtual, so a subclass can replace a single
    /// step without copying the whole pass.
    /// </summary>
    public class Encm3V5v07Parser : Encm3V5v06Parser
    {
        /// <summary>
        /// Loads every settings section from _model into the view model in a fixed order, with the
        /// IEC 61850 step last. That step resolves value references against
        /// _viewModel.ChannelsAdressing, so the addressing must be in place before it runs. The
        /// feature check reads the device id from the viewModel argument's deviceInformation, while
        /// most loaders write through the _viewModel field.
        /// </summary>
        public override void ModelToVModel(Encm3V5ViewModel viewModel)
        {
            ModelToVModelInfo();
            ModelToVModelGroups();
            ModelToVModelCommon();
            ModelToVModelNetWork();
            ModelToVModelUarts();
            ModelToVModelUdp();
            ModelToVModelNtp();
            ModelToVModelIec104();
            ModelToVModelChannels();
            ModelToVModelClients();
            ModelToVModelDevices();
            ModelToVModelDeviceParameters();
            // Only the AVR and IEC 61850 steps receive the viewModel argument; the others work
            // through the _viewModel field.
            ModelToVModelAvr(viewModel);
            ModelToVModelGprs();
            ModelToVModelSnmpTraps();
            // IEC 61850 data is loaded only for device ids that support it; otherwise the view
            // model's IEC 61850 part is left as it was.
            if (Encm3V5Features.Iec61850_IsSupport(viewModel.deviceInformation.deviceId))
            {
                ModelToVModelIec61850(viewModel);
            }
        }

        /// <summary>
        /// Writes each view section back into _model. The IEC 61850 feature check here reads the
        /// device id from _model.deviceInfo rather than from the view, so it follows whatever the
        /// model holds at save time.
        /// </summary>
        public override void VModelToModel(Encm3V5ViewModel viewModel)
        {
            VModelToModelVersion();
            VModelToModelMyIP();
            VModelToModelGlobalEnableDisable();
            VModelToModelPassword();
            VModelToModelInfoString();
            VModelToModelEthernetDefine();
            VModelToModelRouting();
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
            VModelToModelGprs();
            VModelToModelSnmpTraps();
            if (Encm3V5Features.Iec61850_IsSupport(_model.deviceInfo.DeviceID))
            {
                VModelToModelIec61850();
            }
        }

        /// <summary>
        /// Builds the display name and version text from the firmware number in
        /// _model.deviceInfo.version. For example, ver_proshivka 7 gives DeviceVersion "(v7)", and
        /// the name comes from the driver looked up for that number cast to Encm3V5Version.
        /// </summary>
        public override void ModelToVModelInfo()
        {
            _viewModel.deviceInfo = _model.deviceInfo;
            _viewModel.DeviceName = Encm3V5Driver.GetDriver((Encm3V5Version)_model.deviceInfo.version.ver_proshivka).DeviceTypeName;
            _viewModel.DeviceVersion = string.Format("(v{0})", _model.deviceInfo.version.ver_proshivka);
            ModelToVModelDeviceInfo();
            // The switch runs after ModelToVModelDeviceInfo and reads deviceInformation.deviceId;
            // any other id keeps the driver's name unchanged. For example, a driver name "X"
            // becomes "X (hw 5)".
            switch (_viewModel.deviceInformation.deviceId)
            {
                // These two device ids get a hardware revision label (5 or 6) appended to the
                // device name.
                case 0xF427EC35:
                    _viewModel.DeviceName = string.Format("{0} (hw {1})", _viewModel.DeviceName, 5);
                    break;
                case 0xF427EC36:
                    _viewModel.DeviceName = string.Format("{0} (hw {1})", _viewModel.DeviceName, 6);
                    break;
            }
            // UpdateDeviceVersion runs last, after DeviceName has its final text.
            _viewModel.UpdateDeviceVersion();
        }

        /// <summary>
        /// When reCreate is true the view object is replaced; otherwise it is updated in place so
        /// existing bindings stay valid.
        /// </summary>
        public virtual void ModelToVModelIec61850Common()
        {
            if (reCreate)
            {
                _viewModel.Iec61850Model.Common = new CommonClass(_viewModel);
            }
            // IedName and ApName are copied as stored; Mode is matched by Index against the view's
            // ListModes.
            _viewModel.Iec61850Model.Common.IedName = _model.Iec61850.Common.IedName;
            _viewModel.Iec61850Model.Common.ApName = _model.Iec61850.Common.ApName;
            // An unknown stored mode falls back to the first listed mode, so Mode is never null
            // after loading a non-empty list.
            _viewModel.Iec61850Model.Common.Mode = _viewModel.Iec61850Model.Common.ListModes.Where(x => x.Index == _model.Iec61850.Common.Mode).FirstOrDefault();
            // If ListModes is empty, Mode stays null here, and on save that null is written as
            // byte 0.
            if (_viewModel.Iec61850Model.Common.Mode == null)
            {
                _viewModel.Iec61850Model.Common.Mode = _viewModel.Iec61850Model.Common.ListModes.FirstOrDefault();
            }
        }

        /// <summary>
        /// Copies the five MMS addressing fields one to one; VModelToModelIec61850Mms writes the
        /// same five back.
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
        /// Only Prefix is loaded here; the LN type comes from the view class chosen in
        /// ModelToVModelIec61850ModelLogicalNodeCreate.
        /// </summary>
        public virtual void ModelToVModelIec61850ModelLogicalNodeBase(TIec61850ModelCDC_NodeLN lnM, LogicalNode lnVM)
        {
            lnVM.Prefix = lnM.Prefix;
        }

        /// <summary>
        /// Selects the view source entry whose EnumIndex equals the stored Settings.Source.
        /// ModelToVModelIec61850ModelCDC_MappingNode switches on this Source, so this step must run
        /// first.
        /// </summary>
        public virtual void ModelToVModelIec61850ModelCDC_NodeBase(TIec61850Mapping_Node nodeM, MappingNode nodeVM)
        {
            nodeVM.Source = nodeVM.ListSource.Where(v => v.EnumIndex == nodeM.Settings.Source).FirstOrDefault();
            if (nodeVM.Source == null)
            {
                // An unknown source index falls back to the first listed source.
                nodeVM.Source = nodeVM.ListSource.First();
            }
        }

        /// <summary>
        /// Decodes the stored byte list into the typed editor field that the node's value kind
        /// selects. Each check is a separate if, so the node's own Is* methods decide which fields
        /// are written. The list needs at least four bytes for any of these reads.
        /// </summary>
        public virtual void ModelToVModelIec61850ModelCDC_NodeValue(TIec61850Mapping_NodeValue nodeM, MappingNode nodeVM)
        {
            if (nodeVM.IsValueInt())
            {
                // Values are stored as raw bytes read from offset 0 through BitConverter. A null
                // value loads as 0.
                nodeVM.IntValue = nodeM.Value == null ? 0 : BitConverter.ToInt32(nodeM.Value.ToArray(), 0);
            }
            // On a little-endian machine, bytes {1, 0, 0, 0} load as 1 here and in the int case.
            if (nodeVM.IsValueUInt())
            {
                nodeVM.UIntValue = nodeM.Value == null ? 0 : BitConverter.ToUInt32(nodeM.Value.ToArray(), 0);
            }
            if (nodeVM.IsValueFloat())
            {
                // A float is read from the same four-byte layout that
                // VModelToModelIec61850ModelCDC_NodeValue writes with BitConverter.GetBytes.
                nodeVM.FloatValue = nodeM.Value == null ? 0 : BitConverter.ToSingle(nodeM.Value.ToArray(), 0);
            }
        }

        /// <summary>
        /// Restores a reference to a channel parameter from the stored pair (Settings.Type,
        /// Value.Index). Parameters are first narrowed to those whose ParameterType byte equals
        /// Type, then the first one whose AddressesRtu[0] equals Index is taken. For example, Type
        /// 3 and Index 12 pick the first type-3 parameter whose first RTU address is 12. With no
        /// match, DeviceRef and ValueRef keep their earlier values.
        /// </summary>
        public virtual void ModelToVModelIec61850ModelCDC_NodeValueRef(TIec61850Mapping_Node nodeM, MappingNode nodeVM)
        {
            List<ParameterAddress> ListParams = _viewModel.ChannelsAdressing.ParametersAdressing.Where(v => (byte)v.ParameterType == nodeM.Settings.Type).ToList();
            // nodeM.Value is read without a null check, and every candidate parameter needs a
            // non-empty AddressesRtu.
            ParameterAddress ValueRef = ListParams.Where(p => p.AddressesRtu[0] == nodeM.Value.Index).FirstOrDefault();
            if (ValueRef != null)
            {
                nodeVM.DeviceRef = ValueRef.ParentDevice;
                nodeVM.ValueRef = ValueRef;
                // For double-point stVal a second address is kept in Index2 alongside Index.
                if ((nodeVM.ParentNode is DPC) || (nodeVM.ParentNode is DoublePointStatus))
                {
                    if (nodeVM.Name.Contains("stVal"))
                    {
                        // Index2 is searched in the same type-filtered list; with no match,
                        // Value2Ref becomes null.
                        ValueRef = ListParams.Where(p => p.AddressesRtu[0] == nodeM.Value.Index2).FirstOrDefault();
                        nodeVM.Value2Ref = ValueRef;
                    }
                }
            }
        }

        /// <summary>
        /// Dispatches on the Source chosen by ModelToVModelIec61850ModelCDC_NodeBase. A fixed value
        /// is decoded from bytes, and a reference is resolved against the channel parameters. Any
        /// other source kind loads nothing.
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
        /// Data attributes are the leaves of the tree: the source selection comes first, then the
        /// mapped value that depends on it.
        /// </summary>
        public virtual void ModelToVModelIec61850ModelCDC_NodeDA(TIec61850ModelCDC_NodeDA nodeM, Iec61850DataAttribute nodeVM)
        {
            ModelToVModelIec61850ModelCDC_NodeBase(nodeM, nodeVM);
            ModelToVModelIec61850ModelCDC_MappingNode(nodeM, nodeVM);
        }

        /// <summary>
        /// Copies the interlocking and switching LN names as stored strings and resolves the TU
        /// reference by position. For example, ValueIndex 2 with five entries in ParametersTu picks
        /// the third entry, and that entry's ParentDevice becomes DeviceRef.
        /// </summary>
        public virtual void ModelToVModelIec61850ModelCDC_Node_CSWI_Pos(TIec61850ModelCDC_DPC_Settings nodeM, DPC nodeVM)
        {
            nodeVM.InterlockingNodeName = nodeM.InterlockingLnName;
            nodeVM.SwitchingNodeName = nodeM.SwitchingLnName;

            List<ParameterAddressTuDouble> ListParams = _viewModel.ChannelsAdressing.ParametersTu.ToList();
            // ValueIndex is a position in the ParametersTu list. An out-of-range index leaves the
            // reference unset.
            ParameterAddressTuDouble ValueRef = nodeM.ValueIndex < ListParams.Count ? ListParams[nodeM.ValueIndex] : null;
            if (ValueRef != null)
            {
                nodeVM.DeviceRef = ValueRef.ParentDevice;
                nodeVM.ValueRef = ValueRef;
            }
        }

        /// <summary>
        /// The casts assume that a Pos DO under a SwitchController is a DPC in the view and DPC
        /// settings in the model. No other DO has extra settings here.
        /// </summary>
        public virtual void ModelToVModelIec61850ModelCDC_NodeDOSpecific(TIec61850ModelCDC_NodeDO nodeM, ModelNode nodeVM)
        {
            // Only the Pos DO of a CSWI carries interlocking, switching and TU settings.
            if ((nodeVM.ParentNode is SwitchController) && nodeVM.Name.Contains("Pos"))
            {
                ModelToVModelIec61850ModelCDC_Node_CSWI_Pos((TIec61850ModelCDC_DPC_Settings)nodeM, (DPC)nodeVM);
            }
        }

        /// <summary>
        /// Loads one data object: first its DO-specific settings, then each stored child whose bit
        /// in Parameters is set. A child is matched in the view by plain name, then for DO children
        /// by name plus Index, and finally by adding a new DO to a logical node and searching
        /// again. Enabled children are loaded recursively through
        /// ModelToVModelIec61850ModelCDC_Node and marked Enable.
        /// </summary>
        public virtual void ModelToVModelIec61850ModelCDC_NodeDO(TIec61850ModelCDC_NodeDO nodeM, ModelNode nodeVM)
        {
            ModelToVModelIec61850ModelCDC_NodeDOSpecific(nodeM, nodeVM);

            for (int i = 0; i < nodeM.Nodes.Count; i++)
            {
                ModelNode nodeVMNext = null;
                // The plain-name match covers attributes and DOs that have no index.
                nodeVMNext = nodeVM.Nodes.Where(n => n.Name == nodeM.Nodes[i].Name).FirstOrDefault();
                // Bit i of Parameters enables child i of this DO. For example, Parameters = 0x5
                // enables children 0 and 2 and disables the rest.
                if (Convert.ToBoolean((nodeM.Parameters >> i) & 0x00000001))
                {
                    if (nodeVMNext != null)
                    {
                        ModelToVModelIec61850ModelCDC_Node(nodeM.Nodes[i], nodeVMNext);
                    }
                    else if (nodeM.Nodes[i].Type == TIec61850ModelCDC_NodeTypeEnum.DO)
                    {
                        // An indexed DO appears in the view under its name with the index
                        // appended. For example, Name "Ind" with Index 3 is looked up as "Ind3".
                        nodeVMNext = nodeVM.Nodes.Where(n => n.Name == string.Format("{0}{1}", nodeM.Nodes[i].Name, nodeM.Nodes[i].Index)).FirstOrDefault();
                        if (nodeVMNext != null)
                        {
                            ModelToVModelIec61850ModelCDC_Node(nodeM.Nodes[i], nodeVMNext);
                        }
                        else if (nodeVM.Type == TypeNode.LogicalNode)
                        {
                            LogicalNode ln = (LogicalNode)nodeVM;
                            // The instance was not in the view yet, so AddDO creates it and the
                            // lookup runs again. If the new node still doesn't match the indexed
                            // name, the child is skipped.
                            ln.AddDO(nodeM.Nodes[i].Name);
                            nodeVMNext = nodeVM.Nodes.Where(n => n.Name == string.Format("{0}{1}", nodeM.Nodes[i].Name, nodeM.Nodes[i].Index)).FirstOrDefault();
                            if (nodeVMNext != null)
                            {
                                ModelToVModelIec61850ModelCDC_Node(nodeM.Nodes[i], nodeVMNext);
                            }
                        }
                    }
                    // Enable is set only after loading, and only on a view node that was found or
                    // created.
                    if (nodeVMNext != null)
                    {
                        nodeVMNext.Enable = true;
                    }
                }
                else
                {
                    // A cleared bit disables only a child found by its plain name; the indexed
                    // lookups run only in the enabled branch.
                    if (nodeVMNext != null)
                    {
                        nodeVMNext.Enable = false;
                    }
                }
            }
        }

        /// <summary>
        /// Routes a stored node by its Type. DA nodes go to the attribute loader and DO nodes to
        /// the DO loader, and the casts need the view node to be of the matching kind. Any other
        /// type loads nothing.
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
        /// Applies a bit mask to a list of view DOs by position: bit i enables NodesVM[i] and loads
        /// it from NodesM[i]. For example, Parameters 0x6 with three view DOs loads the second and
        /// third and leaves the first untouched. A cleared bit never sets Enable to false, and each
        /// set bit needs NodesM to have an entry at that index.
        /// </summary>
        public virtual void ModelToVModelIec61850ModelLogicalNodeParameters(uint Parameters, List<TIec61850ModelCDC_Node> NodesM, List<Iec61850DataObject> NodesVM)
        {
            for (int i = 0; i < NodesVM.Count; i++)
            {
                if (Convert.ToBoolean((Parameters >> i) & 0x00000001))
                {
                    NodesVM[i].Enable = true;
                    ModelToVModelIec61850ModelCDC_Node(NodesM[i], NodesVM[i]);
                }
            }
        }

        /// <summary>
        /// Loads one GGIO DO family, such as AnIn. Stored nodes are selected by Name and view nodes
        /// by BaseName, and both lists are indexed by the same bit position, so NodesM must hold an
        /// entry for every set bit.
        /// </summary>
        public virtual void ModelToVModelIec61850ModelLogicalNodeGGIOParameters(string attrName, uint Parameters, TIec61850ModelLN_GGIO_Settings lnM, LogicalNode lnVM)
        {
            List<TIec61850ModelCDC_Node> NodesM = lnM.Nodes.Where(n => (n.Name == attrName)).ToList();
            List<Iec61850DataObject> NodesVM = lnVM.Nodes.Select(n => (Iec61850DataObject)n).Where(n => (n.BaseName == attrName)).ToList();
            // GGIO masks are 32-bit, so every bit is scanned. For each set bit beyond the current
            // view instances, DOs are added until the index exists and the list is rebuilt before use.
            for (int i = 0; i < 32; i++)
            {
                if (Convert.ToBoolean((Parameters >> i) & 0x00000001))
                {
                    // For example, AnInParameters 0x9 with two AnIn instances in the view calls
                    // AddDO twice so that index 3 exists, then enables and loads instances 0 and
                    // 3.
                    while (i >= NodesVM.Count)
                    {
                        lnVM.AddDO(attrName);
                        NodesVM = lnVM.Nodes.Select(n => (Iec61850DataObject)n).Where(n => (n.BaseName == attrName)).ToList();
                    }
                    NodesVM[i].Enable = true;
                    ModelToVModelIec61850ModelCDC_Node(NodesM[i], NodesVM[i]);
                }
            }
        }

        /// <summary>
        /// Each of the seven GGIO DO families has its own mask field in the GGIO settings and is
        /// loaded by a separate call.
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

        /// <summary>
        /// Fills a logical node built by ModelToVModelIec61850ModelLogicalNodeCreate, which returns
        /// null for unsupported types; such a node is skipped. The view DOs are split by IsCommon:
        /// common DOs follow lnM.Common.Parameters and the rest follow the LN's own mask.
        /// </summary>
        public virtual void ModelToVModelIec61850ModelLogicalNode(TIec61850ModelCDC_NodeLN lnM, LogicalNode lnVM)
        {
            if (lnVM == null)
            {
                return;
            }
            ModelToVModelIec61850ModelLogicalNodeBase(lnM, lnVM);
            if (lnVM.LnType != LogicalNodeType.LPHD)
            {
                // LPHD has no common DO set, so its common mask is neither read nor written.
                ModelToVModelIec61850ModelLogicalNodeParameters(lnM.Common.Parameters, lnM.Common.Nodes, lnVM.Nodes.Select(n => (Iec61850DataObject)n).Where(n => n.IsCommon).ToList());
            }
            if (lnVM.LnType == LogicalNodeType.GGIO)
            {
                // GGIO keeps a separate mask for each DO family instead of a single Parameters
                // mask.
                ModelToVModelIec61850ModelLogicalNodeGGIOParameters((TIec61850ModelLN_GGIO_Settings)lnM, lnVM);
            }
            else
            {
                ModelToVModelIec61850ModelLogicalNodeParameters(lnM.Parameters, lnM.Nodes, lnVM.Nodes.Select(n => (Iec61850DataObject)n).Where(n => !n.IsCommon).ToList());
            }
        }

        /// <summary>
        /// Maps the stored LN_Type byte to a new view LN attached to ldVM. The checks run in order
        /// and the first match returns; each one compares a different type code, so at most one can
        /// match.
        /// </summary>
        public virtual LogicalNode ModelToVModelIec61850ModelLogicalNodeCreate(TIec61850ModelCDC_NodeLN lnM, LogicalDevice ldVM)
        {
            // A type is created only if SettingsVersion supports it. Any other LN gets null, which
            // the callers skip, so it is dropped on load.
            if (Encm3V5Constants.IEC61850_MODEL_LN_SUPPORT_LPHD(_viewModel.SettingsVersion) && (lnM.LN_Type == (byte)LogicalNodeType.LPHD))
            {
                return new EL.LPHD(ldVM);
            }
            if (Encm3V5Constants.IEC61850_MODEL_LN_SUPPORT_LLN0(_viewModel.SettingsVersion) && (lnM.LN_Type == (byte)LogicalNodeType.LLN0))
            {
                return new EL.LLN0(ldVM);
            }
            if (Encm3V5Constants.IEC61850_MODEL_LN_SUPPORT_PTOC(_viewModel.SettingsVersion) && (lnM.LN_Type == (byte)LogicalNodeType.PTOC))
            {
                return new EL.PTOC(ldVM);
            }
            if (Encm3V5Constants.IEC61850_MODEL_LN_SUPPORT_PTRC(_viewModel.SettingsVersion) && (lnM.LN_Type == (byte)LogicalNodeType.PTRC))
            {
                return new EL.TripConditioning(ldVM);
            }
            if (Encm3V5Constants.IEC61850_MODEL_LN_SUPPORT_RBRF(_viewModel.SettingsVersion) && (lnM.LN_Type == (byte)LogicalNodeType.RBRF))
            {
                return new EL.BreakerFailureProtection(ldVM);
            }
            if (Encm3V5Constants.IEC61850_MODEL_LN_SUPPORT_CILO(_viewModel.SettingsVersion) && (lnM.LN_Type == (byte)LogicalNodeType.CILO))
            {
                return new EL.CILO(ldVM);
            }
            if (Encm3V5Constants.IEC61850_MODEL_LN_SUPPORT_CSWI(_viewModel.SettingsVersion) && (lnM.LN_Type == (byte)LogicalNodeType.CSWI))
            {
                return new EL.SwitchController(ldVM);
            }
            if (Encm3V5Constants.IEC61850_MODEL_LN_SUPPORT_GGIO(_viewModel.SettingsVersion) && (lnM.LN_Type == (byte)LogicalNodeType.GGIO))
            {
                return new EL.GGIO(ldVM);
            }
            if (Encm3V5Constants.IEC61850_MODEL_LN_SUPPORT_MMTR(_viewModel.SettingsVersion) && (lnM.LN_Type == (byte)LogicalNodeType.MMTR))
            {
                return new EL.MMTR(ldVM);
            }
            if (Encm3V5Constants.IEC61850_MODEL_LN_SUPPORT_MMXN(_viewModel.SettingsVersion) && (lnM.LN_Type == (byte)LogicalNodeType.MMXN))
            {
                return new EL.MMXN(ldVM);
            }
            if (Encm3V5Constants.IEC61850_MODEL_LN_SUPPORT_MMXU(_viewModel.SettingsVersion) && (lnM.LN_Type == (byte)LogicalNodeType.MMXU))
            {
                return new EL.MMXU(ldVM);
            }
            if (Encm3V5Constants.IEC61850_MODEL_LN_SUPPORT_MSQI(_viewModel.SettingsVersion) && (lnM.LN_Type == (byte)LogicalNodeType.MSQI))
            {
                return new EL.MSQI(ldVM);
            }
            if (Encm3V5Constants.IEC61850_MODEL_LN_SUPPORT_XCBR(_viewModel.SettingsVersion) && (lnM.LN_Type == (byte)LogicalNodeType.XCBR))
            {
                return new EL.CircuitBreaker(ldVM);
            }
            if (Encm3V5Constants.IEC61850_MODEL_LN_SUPPORT_XSWI(_viewModel.SettingsVersion) && (lnM.LN_Type == (byte)LogicalNodeType.XSWI))
            {
                return new EL.Disconnector(ldVM);
            }
            if (Encm3V5Constants.IEC61850_MODEL_LN_SUPPORT_TCTR(_viewModel.SettingsVersion) && (lnM.LN_Type == (byte)LogicalNodeType.TCTR))
            {
                return new EL.CurrentTransformer(ldVM);
            }
            if (Encm3V5Constants.IEC61850_MODEL_LN_SUPPORT_TVTR(_viewModel.SettingsVersion) && (lnM.LN_Type == (byte)LogicalNodeType.TVTR))
            {
                return new EL.VoltageTransformer(ldVM);
            }
            if (Encm3V5Constants.IEC61850_MODEL_LN_SUPPORT_ZAXN(_viewModel.SettingsVersion) && (lnM.LN_Type == (byte)LogicalNodeType.ZAXN))
            {
                return new EL.ZAXN(ldVM);
            }
            if (Encm3V5Constants.IEC61850_MODEL_LN_SUPPORT_ZBAT(_viewModel.SettingsVersion) && (lnM.LN_Type == (byte)LogicalNodeType.ZBAT))
            {
                return new EL.ZBAT(ldVM);
            }
            return null;
        }

        /// <summary>
        /// Creates each stored LN in stored order, fills it, and then adds it through its
        /// ParentNode. An LN whose type isn't supported reaches
        /// ModelToVModelIec61850ModelLogicalNode as null and is not added.
        /// </summary>
        public virtual void ModelToVModelIec61850ModelLogicalDevice(TIec61850Model_LogicalDevice ldM, LogicalDevice ldVM)
        {
            ldVM.Name = ldM.Name;
            foreach (TIec61850ModelCDC_NodeLN lnM in ldM.ListLn)
            {
                LogicalNode lnVM = ModelToVModelIec61850ModelLogicalNodeCreate(lnM, ldVM);
                ModelToVModelIec61850ModelLogicalNode(lnM, lnVM);
                if (lnVM != null)
                {
                    lnVM.ParentNode.Nodes.Add(lnVM);
                }
            }
        }

        public virtual void ModelToVModelIec61850ModelLogicalDevices(TIec61850SettingsModel modelM, ModelClass modelVM)
        {
            if (reCreate)
            {
                modelVM.ListLogicalDevices = new System.Collections.ObjectModel.ObservableCollection<LogicalDevice>();
            }
            // Clearing rather than replacing keeps the existing collection instance when reCreate
            // is false, so views bound to it stay attached.
            modelVM.ListLogicalDevices.Clear();
            foreach (TIec61850Model_LogicalDevice ldM in modelM.Ld_Settings)
            {
                // Logical devices with an empty name are skipped. Ld indices used by data sets,
                // reports and GOOSE are positions in the list built here.
                if (!String.IsNullOrEmpty(ldM.Name))
                {
                    // Each LD is built fresh, filled from ldM and then added, so positions follow
                    // the order of named LDs in Ld_Settings. For example, stored LDs "A", "" and
                    // "B" load at positions 0 and 1.
                    LogicalDevice ldVM = new LogicalDevice(_viewModel.Iec61850Model);
                    ldVM.Name = ldM.Name;
                    // Clearing makes the LD hold only the LNs read from ldM.
                    ldVM.Nodes.Clear();
                    ModelToVModelIec61850ModelLogicalDevice(ldM, ldVM);
                    modelVM.ListLogicalDevices.Add(ldVM);
                }
            }
        }

        /// <summary>
        /// The logical device tree is loaded before data sets and reports, which look up LDs and
        /// nodes in it.
        /// </summary>
        public virtual void ModelToVModelIec61850Model()
        {
            if (reCreate)
            {
                _viewModel.Iec61850Model.Model = new ModelClass(_viewModel.Iec61850Model);
            }
            ModelToVModelIec61850ModelLogicalDevices(_model.Iec61850.Model, _viewModel.Iec61850Model.Model);
        }

        /// <summary>
        /// Resolves a stored data set entry to a view node. Ld selects the logical device by its
        /// position in ListLogicalDevices, and Path is walked from the LN downward. Returns null
        /// when Ld is out of range, the LN is missing or any step fails.
        /// </summary>
        public virtual DataSetParameter ModelToVModelIec61850DataSetParameterFind(TIec61850SettingsDataSetParameter parameterM)
        {
            if (parameterM.Ld < _viewModel.Iec61850Model.Model.ListLogicalDevices.Count)
            {
                LogicalDevice ldVM = _viewModel.Iec61850Model.Model.ListLogicalDevices[parameterM.Ld];
                if (ldVM != null)
                {
                    // Path is '$'-separated: LN name, functional constraint, then nested node
                    // names. For example "LLN0$ST$Mod$stVal". At least three parts are required,
                    // or no parameter is produced.
                    string[] spl = parameterM.Path.Split(new char[] { '$' });
                    if (spl.Length > 2)
                    {
                        ModelNode destNode = ldVM.Nodes.Where(n => n.Name == spl[0]).FirstOrDefault();
                        if (destNode != null)
                        {
                            // An FC abbreviation that isn't in ListFunctionalConstrain becomes
                            // None, and the walk then matches only nodes that have no FC.
                            EnumDescriptor fcDescriptorFind = FunctionalConstrain.ListFunctionalConstrain.Where(f => f.ShortDescription == spl[1]).FirstOrDefault();
                            TypeFunctionalConstrain fc = TypeFunctionalConstrain.None;
                            if (fcDescriptorFind != null)
                            {
                                fc = (TypeFunctionalConstrain)fcDescriptorFind.EnumIndex;
                            }
                            // After the LN name and the FC are consumed, the remaining parts are
                            // the nested node names; a path of exactly three parts takes a single
                            // step.
                            spl = spl.Skip(2).ToArray();
                            foreach (string s in spl)
                            {
                                // A node matches if its FC equals the path's FC or the node has no
                                // FC. Any missing step drops the whole parameter.
                                destNode = destNode.Nodes.Where(n => (n.Name == s) && (n.TypeFC == fc || n.TypeFC == TypeFunctionalConstrain.None)).FirstOrDefault();
                                if (destNode == null)
                                {
                                    return null;
                                }
                            }
                            // The resolved parameter is built from the deepest node reached and
                            // the path's FC.
                            DataSetParameter dataSetVM = new DataSetParameter(destNode, fc);
                            return dataSetVM;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Rebuilds the data set's entries from the stored parameters. Entries whose path no longer
        /// resolves are dropped, so the view may hold fewer entries than the model, and the next
        /// save writes only the entries that remain.
        /// </summary>
        public virtual void ModelToVModelIec61850DataSetParameters(TIec61850SettingsDataSet dataSetM, DataSet dataSetVM)
        {
            if (reCreate)
            {
                dataSetVM.Nodes = new System.Collections.ObjectModel.ObservableCollection<DataSetParameter>();
            }
            dataSetVM.Nodes.Clear();
            foreach (TIec61850SettingsDataSetParameter parameterM in dataSetM.Parameters)
            {
                DataSetParameter parameterVM = ModelToVModelIec61850DataSetParameterFind(parameterM);
                if (parameterVM != null)
                {
                    dataSetVM.Nodes.Add(parameterVM);
                }
            }
        }

        public virtual void ModelToVModelIec61850DataSet(TIec61850SettingsDataSet dataSetM, DataSet dataSetVM)
        {
            // The Ln lookup matches both type and instance. It gives null when no such node exists
            // in the list.
            dataSetVM.Ld = dataSetVM.ListLd[dataSetM.Ld];
            // dataSetM.Ld indexes ListLd without a bounds check, so it must be a valid position.
            dataSetVM.Ln = dataSetVM.ListLn.Select(l => (LogicalNode)l).Where(l => (l.LnType == (LogicalNodeType)dataSetM.Ln) && (l.InstanceID == dataSetM.Ln_i)).FirstOrDefault();
            dataSetVM.Name = dataSetM.Name;
            ModelToVModelIec61850DataSetParameters(dataSetM, dataSetVM);
        }

        /// <summary>
        /// Data sets load after the LD tree, because their parameters are resolved against it.
        /// </summary>
        public virtual void ModelToVModelIec61850DataSets()
        {
            if (reCreate)
            {
                _viewModel.Iec61850Model.DataSets = new DataSetsClass(_viewModel.Iec61850Model);
                _viewModel.Iec61850Model.DataSets.ListDataSets = new System.Collections.ObjectModel.ObservableCollection<DataSet>();
            }
            _viewModel.Iec61850Model.DataSets.ListDataSets.Clear();
            foreach (TIec61850SettingsDataSet dataSetM in _model.Iec61850.DataSets)
            {
                // Trailing data sets without parameters are not shown. Report and GOOSE DataSet indices are
                // positions in ListDataSets as built here.
                if (dataSetM.Parameters.Count == 0 && _model.Iec61850.DataSets.SkipWhile(d => d != dataSetM).Skip(1).All(d => d.Parameters.Count == 0)) 
                    continue;
                DataSet dataSetVM = new DataSet(dataSetM.Name, _viewModel.Iec61850Model);
                ModelToVModelIec61850DataSet(dataSetM, dataSetVM);
                _viewModel.Iec61850Model.DataSets.ListDataSets.Add(dataSetVM);
            }
        }

        /// <summary>
        /// Copies the nine optional report field flags one to one.
        /// </summary>
        public virtual void ModelToVModelIec61850ReportOptFlds(TIec61850SettingsOptFlds optFldsM, OptFlds optFldsVM)
        {
            optFldsVM.segmentation = optFldsM.segmentation;
            optFldsVM.conf_revision = optFldsM.conf_revision;
            optFldsVM.entryID = optFldsM.entryID;
            optFldsVM.buffer_overflow = optFldsM.buffer_overflow;
            optFldsVM.data_reference = optFldsM.data_reference;
            optFldsVM.data_set_name = optFldsM.data_set_name;
            optFldsVM.reason_for_inclusion = optFldsM.reason_for_inclusion;
            optFldsVM.report_time_stamp = optFldsM.report_time_stamp;
            optFldsVM.sequence_number = optFldsM.sequence_number;
        }

        /// <summary>
        /// Copies the five trigger option flags one to one.
        /// </summary>
        public virtual void ModelToVModelIec61850ReportTrgOps(TIec61850SettingsTrgOps trgOpsM, TrgOps trgOpsVM)
        {
            trgOpsVM.general_interrogation = trgOpsM.general_interrogation;
            trgOpsVM.integrity = trgOpsM.integrity;
            trgOpsVM.data_update = trgOpsM.data_update;
            trgOpsVM.quality_change = trgOpsM.quality_change;
            trgOpsVM.data_change = trgOpsM.data_change;
        }

        /// <summary>
        /// Loads one report control block. Ld indexes ListLd without a bounds check, the LN is
        /// matched by type and instance, and DataSet is a position in ListDataSets, so data sets
        /// must be loaded before reports. OptFlds and TrgOps are replaced only when reCreate is
        /// set; otherwise the existing objects are overwritten field by field.
        /// </summary>
        public virtual void ModelToVModelIec61850Report(TIec61850SettingsReport reportM, Report reportVM)
        {
            reportVM.Ld = reportVM.ListLd[reportM.Ld];
            reportVM.Ln = reportVM.ListLn.Select(l => (LogicalNode)l).Where(l => (l.LnType == (LogicalNodeType)reportM.Ln) && (l.InstanceID == reportM.Ln_i)).FirstOrDefault();
            reportVM.IsBuffered = reportM.IsBuffered;
            reportVM.Name = reportM.Name;
            reportVM.RptID = reportM.RptID;
            // An out-of-range index leaves the report's DataSet unassigned instead of throwing.
            if (reportM.DataSet < _viewModel.Iec61850Model.DataSets.ListDataSets.Count)
            {
                reportVM.DataSet = _viewModel.Iec61850Model.DataSets.ListDataSets[reportM.DataSet];
            }
            if (reCreate)
            {
                reportVM.OptFlds = new OptFlds();
            }
            ModelToVModelIec61850ReportOptFlds(reportM.OptFlds, reportVM.OptFlds);
            if (reCreate)
            {
                reportVM.TrgOps = new TrgOps();
            }
            ModelToVModelIec61850ReportTrgOps(reportM.TrgOps, reportVM.TrgOps);
            reportVM.ConfRev = reportM.ConfRev;
            reportVM.IntgPd = reportM.IntgPd;
        }

        /// <summary>
        /// Reports are rebuilt in stored order, so each report's position in ListReports equals its
        /// stored position.
        /// </summary>
        public virtual void ModelToVModelIec61850Reports()
        {
            if (reCreate)
            {
                _viewModel.Iec61850Model.Reports = new ReportClass(_viewModel.Iec61850Model);
                _viewModel.Iec61850Model.Reports.ListReports = new System.Collections.ObjectModel.ObservableCollection<Report>();
            }
            _viewModel.Iec61850Model.Reports.ListReports.Clear();
            foreach (TIec61850SettingsReport reportM in _model.Iec61850.Reports)
            {
                Report reportVM = new Report(_viewModel.Iec61850Model);
                ModelToVModelIec61850Report(reportM, reportVM);
                _viewModel.Iec61850Model.Reports.ListReports.Add(reportVM);
            }
        }

        /// <summary>
        /// Copies the VID, CFI and user priority of the VLAN tag.
        /// </summary>
        public virtual void ModelToVModelIec61850GooosePublisherDstAddressVLAN(TIec61850SettingsVlanTci vlanM, VLAN_TCI vlanVM)
        {
            vlanVM.VID = vlanM.VID;
            vlanVM.CFI = vlanM.CFI;
            vlanVM.User_priority = vlanM.User_priority;
        }

        public virtual void ModelToVModelIec61850GooosePublisherDstAddress(TIec61850SettingsDstAddress dstAddressM, DstAddress dstAddressVM)
        {
            // Only address octets 5 and 6 are stored. The rest of the destination address is not
            // kept in these settings.
            dstAddressVM.Octet5 = dstAddressM.Addr[0];
            // Addr needs at least two stored bytes; the VLAN tag and APPID follow.
            dstAddressVM.Octet6 = dstAddressM.Addr[1];
            if (reCreate)
            {
                dstAddressVM.VLAN = new VLAN_TCI();
            }
            ModelToVModelIec61850GooosePublisherDstAddressVLAN(dstAddressM.VLAN, dstAddressVM.VLAN);
            dstAddressVM.APPID = dstAddressM.APPID;
        }

        /// <summary>
        /// Loads one GOOSE publisher. Ld indexes ListLd without a bounds check, and a DataSet index
        /// out of range leaves the publisher's DataSet as it was, as with reports.
        /// </summary>
        public virtual void ModelToVModelIec61850GooosePublisher(TIec61850SettingsGooosePublisher gooseM, GoosePublisher gooseVM)
        {
            // EthPort is null when no listed port has this index; on save that becomes 0.
            gooseVM.EthPort = gooseVM.ListEthPorts.Where(p => p.Index == gooseM.EthIndex).FirstOrDefault();
            gooseVM.Ld = gooseVM.ListLd[gooseM.Ld];
            gooseVM.Enable = gooseM.Enable;
            gooseVM.Name = gooseM.Name;
            gooseVM.GoID = gooseM.GoID;
            if (gooseM.DataSet < _viewModel.Iec61850Model.DataSets.ListDataSets.Count)
            {
                gooseVM.DataSet = _viewModel.Iec61850Model.DataSets.ListDataSets[gooseM.DataSet];
            }
            gooseVM.ConfRev = gooseM.ConfRev;
            if (reCreate)
            {
                gooseVM.DstAddress = new DstAddress();
            }
            ModelToVModelIec61850GooosePublisherDstAddress(gooseM.DstAddress, gooseVM.DstAddress);
        }

        /// <summary>
        /// Timers T0 to T3 go to TimingSlot0 to TimingSlot3 even when no logical device exists, but
        /// the publisher list is then left empty.
        /// </summary>
        public virtual void ModelToVModelIec61850GoosePublishers()
        {
            if (reCreate)
            {
                _viewModel.Iec61850Model.GoosePublishers = new GoosePublisherClass(_viewModel.Iec61850Model);
                _viewModel.Iec61850Model.GoosePublishers.ListGoosePublishers = new System.Collections.ObjectModel.ObservableCollection<GoosePublisher>();
            }
            _viewModel.Iec61850Model.GoosePublishers.TimingSlot0 = _model.Iec61850.GoosePublishers.TimerT0;
            _viewModel.Iec61850Model.GoosePublishers.TimingSlot1 = _model.Iec61850.GoosePublishers.TimerT1;
            _viewModel.Iec61850Model.GoosePublishers.TimingSlot2 = _model.Iec61850.GoosePublishers.TimerT2;
            _viewModel.Iec61850Model.GoosePublishers.TimingSlot3 = _model.Iec61850.GoosePublishers.TimerT3;
            _viewModel.Iec61850Model.GoosePublishers.ListGoosePublishers.Clear();
            // GOOSE publishers are loaded only if at least one logical device exists, because each
            // one references an LD by index.
            if (_model.Iec61850.Model.Ld_Settings?.Count > 0)
            {
                foreach (TIec61850SettingsGooosePublisher goCb in _model.Iec61850.GoosePublishers.GoCBs)
                {
                    GoosePublisher gooseVM = new GoosePublisher(_viewModel.Iec61850Model);
                    ModelToVModelIec61850GooosePublisher(goCb, gooseVM);
                    _viewModel.Iec61850Model.GoosePublishers.ListGoosePublishers.Add(gooseVM);
                }
            }
        }

        /// <summary>
        /// Loads the IEC 61850 settings in dependency order: common and MMS fields, the LD tree,
        /// then data sets, reports that point to data sets, and GOOSE publishers that point to both
        /// LDs and data sets. When reCreate is set, a new Iec61850Model is built from the viewModel
        /// argument before anything is read.
        /// </summary>
        public virtual void ModelToVModelIec61850(Encm3V5ViewModel viewModel)
        {
            if (reCreate)
            {
                _viewModel.Iec61850Model = new Iec61850Model(viewModel);
            }
            // With no stored IEC 61850 settings, the view model keeps its fresh or previous state
            // and nothing is read.
            if(_model.Iec61850 == null)
                return;

            ModelToVModelIec61850Common();
            ModelToVModelIec61850Mms();
            ModelToVModelIec61850Model();

            // Data sets, reports and GOOSE all reference LDs by index. Without any LD they are
            // cleared instead of loaded.
            if (_model.Iec61850.Model.Ld_Settings?.Count > 0)
            {
                ModelToVModelIec61850DataSets();
                ModelToVModelIec61850Reports();
                ModelToVModelIec61850GoosePublishers();
            }
            else
            {
                // These three lists are cleared rather than created here, so they must already
                // exist on the view model.
                _viewModel.Iec61850Model.DataSets.ListDataSets.Clear();
                _viewModel.Iec61850Model.Reports.ListReports.Clear();
                _viewModel.Iec61850Model.GoosePublishers.ListGoosePublishers.Clear();
            }
        }

        /// <summary>
        /// Builds a fresh common settings object on each save. For example, a Mode whose Index is 2
        /// is written as byte 2.
        /// </summary>
        public virtual void VModelToModelIec61850Common()
        {
            _model.Iec61850.Common = new TIec61850SettingsCommon();
            _model.Iec61850.Common.IedName = _viewModel.Iec61850Model.Common.IedName;
            _model.Iec61850.Common.ApName = _viewModel.Iec61850Model.Common.ApName;
            // A null Mode reaches Convert.ToByte as a null object and is written as 0.
            _model.Iec61850.Common.Mode = Convert.ToByte(_viewModel.Iec61850Model.Common.Mode?.Index);
        }

        /// <summary>
        /// Writes the five MMS fields into a new settings object, replacing any earlier one.
        /// </summary>
        public virtual void VModelToModelIec61850Mms()
        {
            _model.Iec61850.Mms = new TIec61850SettingsMms();
            _model.Iec61850.Mms.P_Selector = _viewModel.Iec61850Model.Mms.P_Selector;
            _model.Iec61850.Mms.S_Selector = _viewModel.Iec61850Model.Mms.S_Selector;
            _model.Iec61850.Mms.T_Selector = _viewModel.Iec61850Model.Mms.T_Selector;
            _model.Iec61850.Mms.AP_Title = _viewModel.Iec61850Model.Mms.AP_Title;
            _model.Iec61850.Mms.AE_Qualifer = _viewModel.Iec61850Model.Mms.AE_Qualifer;
        }

        /// <summary>
        /// Maps each view LN type to a new model settings object bound to _model, using the same
        /// SettingsVersion gates as loading. An unsupported type gives null.
        /// </summary>
        public virtual TIec61850ModelCDC_NodeLN VModelToModelIec61850ModelLogicalNodeCreate(LogicalNode lnVM)
        {
            if (Encm3V5Constants.IEC61850_MODEL_LN_SUPPORT_LPHD(_viewModel.SettingsVersion) && (lnVM.LnType == LogicalNodeType.LPHD))
            {
                return new TIec61850ModelLN_LPHD_Settings(_model);
            }
            if (Encm3V5Constants.IEC61850_MODEL_LN_SUPPORT_LLN0(_viewModel.SettingsVersion) && (lnVM.LnType == LogicalNodeType.LLN0))
            {
                return new TIec61850ModelLN_LLN0_Settings(_model);
            }
            if (Encm3V5Constants.IEC61850_MODEL_LN_SUPPORT_PTOC(_viewModel.SettingsVersion) && (lnVM.LnType == LogicalNodeType.PTOC))
            {
                return new TIec61850ModelLN_PTOC_Settings(_model);
            }
            if (Encm3V5Constants.IEC61850_MODEL_LN_SUPPORT_PTRC(_viewModel.SettingsVersion) && (lnVM.LnType == LogicalNodeType.PTRC))
            {
                return new TIec61850ModelLN_PTRC_Settings(_model);
            }
            if (Encm3V5Constants.IEC61850_MODEL_LN_SUPPORT_RBRF(_viewModel.SettingsVersion) && (lnVM.LnType == LogicalNodeType.RBRF))
            {
                return new TIec61850ModelLN_RBRF_Settings(_model);
            }
            if (Encm3V5Constants.IEC61850_MODEL_LN_SUPPORT_CILO(_viewModel.SettingsVersion) && (lnVM.LnType == LogicalNodeType.CILO))
            {
                return new TIec61850ModelLN_CILO_Settings(_model);
            }
            if (Encm3V5Constants.IEC61850_MODEL_LN_SUPPORT_CSWI(_viewModel.SettingsVersion) && (lnVM.LnType == LogicalNodeType.CSWI))
            {
                return new TIec61850ModelLN_CSWI_Settings(_model);
            }
            if (Encm3V5Constants.IEC61850_MODEL_LN_SUPPORT_GGIO(_viewModel.SettingsVersion) && (lnVM.LnType == LogicalNodeType.GGIO))
            {
                return new TIec61850ModelLN_GGIO_Settings(_model);
            }
            if (Encm3V5Constants.IEC61850_MODEL_LN_SUPPORT_MMTR(_viewModel.SettingsVersion) && (lnVM.LnType == LogicalNodeType.MMTR))
            {
                return new TIec61850ModelLN_MMTR_Settings(_model);
            }
            if (Encm3V5Constants.IEC61850_MODEL_LN_SUPPORT_MMXN(_viewModel.SettingsVersion) && (lnVM.LnType == LogicalNodeType.MMXN))
            {
                return new TIec61850ModelLN_MMXN_Settings(_model);
            }
            if (Encm3V5Constants.IEC61850_MODEL_LN_SUPPORT_MMXU(_viewModel.SettingsVersion) && (lnVM.LnType == LogicalNodeType.MMXU))
            {
                return new TIec61850ModelLN_MMXU_Settings(_model);
            }
            if (Encm3V5Constants.IEC61850_MODEL_LN_SUPPORT_MSQI(_viewModel.SettingsVersion) && (lnVM.LnType == LogicalNodeType.MSQI))
            {
                return new TIec61850ModelLN_MSQI_Settings(_model);
            }
            if (Encm3V5Constants.IEC61850_MODEL_LN_SUPPORT_TCTR(_viewModel.SettingsVersion) && (lnVM.LnType == LogicalNodeType.TCTR))
            {
                return new TIec61850ModelLN_TCTR_Settings(_model);
            }
            if (Encm3V5Constants.IEC61850_MODEL_LN_SUPPORT_TVTR(_viewModel.SettingsVersion) && (lnVM.LnType == LogicalNodeType.TVTR))
            {
                return new TIec61850ModelLN_TVTR_Settings(_model);
            }
            if (Encm3V5Constants.IEC61850_MODEL_LN_SUPPORT_XCBR(_viewModel.SettingsVersion) && (lnVM.LnType == LogicalNodeType.XCBR))
            {
                return new TIec61850ModelLN_XCBR_Settings(_model);
            }
            if (Encm3V5Constants.IEC61850_MODEL_LN_SUPPORT_XSWI(_viewModel.SettingsVersion) && (lnVM.LnType == LogicalNodeType.XSWI))
            {
                return new TIec61850ModelLN_XSWI_Settings(_model);
            }
            if (Encm3V5Constants.IEC61850_MODEL_LN_SUPPORT_ZAXN(_viewModel.SettingsVersion) && (lnVM.LnType == LogicalNodeType.ZAXN))
            {
                return new TIec61850ModelLN_ZAXN_Settings(_model);
            }
            if (Encm3V5Constants.IEC61850_MODEL_LN_SUPPORT_ZBAT(_viewModel.SettingsVersion) && (lnVM.LnType == LogicalNodeType.ZBAT))
            {
                return new TIec61850ModelLN_ZBAT_Settings(_model);
            }
            return null;
        }

        /// <summary>
        /// Creates the attribute's base settings and records its source kind. Settings must exist
        /// before VModelToModelIec61850ModelCDC_NodeValueRef runs, because that method writes
        /// Settings.Type into it.
        /// </summary>
        public virtual void VModelToModelIec61850ModelCDC_NodeBase(TIec61850ModelCDC_NodeDA nodeM, ModelNode nodeVM)
        {
            nodeM.Settings = new TIec61850Mapping_NodeBase();
            nodeM.Settings.Source = Convert.ToByte(((Iec61850DataAttribute)nodeVM).Source.Index);
            // Only source 2 stores a parameter type. Every other source writes Type 0 and returns.
            if (nodeM.Settings.Source != 2)
            {
                nodeM.Settings.Type = 0;
                return;
            }
            // For source 2 with no ValueRef, Type keeps the default of the new settings object.
            if (((Iec61850DataAttribute)nodeVM).ValueRef != null)
            {
                nodeM.Settings.Type = (byte)((Iec61850DataAttribute)nodeVM).ValueRef?.ParameterType;
            }
        }

        /// <summary>
        /// Encodes the typed editor value into the bytes that
        /// ModelToVModelIec61850ModelCDC_NodeValue decodes. Int, uint and float each take four
        /// bytes from BitConverter.GetBytes; for example, IntValue 1 becomes {1, 0, 0, 0} on a
        /// little-endian machine. The checks are separate ifs, so a later matching branch replaces
        /// an earlier value.
        /// </summary>
        public virtual void VModelToModelIec61850ModelCDC_NodeValue(TIec61850Mapping_NodeValue nodeM, MappingNode nodeVM)
        {
            if (nodeVM.IsValueInt())
            {
                nodeM.Value = BitConverter.GetBytes(nodeVM.IntValue).ToList();
            }
            if (nodeVM.IsValueUInt())
            {
                nodeM.Value = BitConverter.GetBytes(nodeVM.UIntValue).ToList();
            }
            if (nodeVM.IsValueFloat())
            {
                nodeM.Value = BitConverter.GetBytes(nodeVM.FloatValue).ToList(); ;
            }
            if (nodeVM.IsValueArray())
            {
                // Array and string values have no editor value, so four zero bytes are written to
                // keep the value field the same size as the numeric cases.
                nodeM.Value = new List<byte>() { 0, 0, 0, 0 }; ;
            }
            if (nodeVM.IsValueString())
            {
                nodeM.Value = new List<byte>() { 0, 0, 0, 0 }; ;
            }
        }

        /// <summary>
        /// Writes a parameter reference as the pair the loader searches by: Value.Index is the
        /// first RTU address and Settings.Type is the parameter's type. For example, a type-3
        /// parameter whose first RTU address is 12 is stored as Type 3 and Index 12.
        /// </summary>
        public virtual void VModelToModelIec61850ModelCDC_NodeValueRef(TIec61850Mapping_Node nodeM, MappingNode nodeVM)
        {
            if (nodeVM.ValueRef == null)
            {
                // Without a reference, Index 0 is written and Settings.Type keeps what NodeBase
                // set.
                nodeM.Value.Index = 0;
                return;
            }

            List<ParameterAddress> ListParams = _viewModel.ChannelsAdressing.ParametersAdressing.Where(v => (byte)v.ParameterType == nodeM.Settings.Type).ToList();
            nodeM.Value.Index = nodeVM.ValueRef.AddressesRtu[0];
            if ((nodeVM.ParentNode is DPC) || (nodeVM.ParentNode is DoublePointStatus))
            {
                if (nodeVM.Name.Contains("stVal"))
                {
                    // Double-point stVal writes the second address to Index2, mirroring the load
                    // side.
                    if (nodeVM.Value2Ref != null)
                        nodeM.Value.Index2 = nodeVM.Value2Ref.AddressesRtu[0];
                }
            }
            // Type is written last, from the same ValueRef that gave Index, so the stored pair
            // describes a single parameter.
            nodeM.Settings.Type = (byte)nodeVM.ValueRef.ParameterType;
        }

        public virtual void VModelToModelIec61850ModelCDC_MappingNode(TIec61850Mapping_Node nodeM, MappingNode nodeVM)
        {
            // The value is always recreated, so nothing from an earlier save leaks into this node.
            nodeM.Value = new TIec61850Mapping_NodeValue();
            // Any other source kind leaves the new value at its defaults.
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
        /// Base settings are written before the mapped value, the same order as on load.
        /// </summary>
        public virtual void VModelToModelIec61850ModelCDC_NodeDA(TIec61850ModelCDC_NodeDA nodeM, Iec61850DataAttribute nodeVM)
        {
            VModelToModelIec61850ModelCDC_NodeBase(nodeM, nodeVM);
            VModelToModelIec61850ModelCDC_MappingNode(nodeM, nodeVM);
        }

        /// <summary>
        /// Saves the Pos DO settings of a CSWI. The TU reference is stored as its position in
        /// ParametersTu, which the loader uses to index the same list, and ValueIndex is 0 when
        /// there is no reference.
        /// </summary>
        public virtual void VModelToModelIec61850ModelCDC_Node_CSWI_Pos(TIec61850ModelCDC_DPC_Settings nodeM, DPC nodeVM)
        {
            // Interlocking and switching nodes are stored by path; a missing node is written as
            // null.
            nodeM.InterlockingLnName = nodeVM.InterlockingNode?.Path;
            nodeM.SwitchingLnName = nodeVM.SwitchingNode?.Path;
            if (nodeVM.ValueRef == null)
            {
                nodeM.ValueIndex = 0;
                return;
            }
            List<ParameterAddressTuDouble> ListParams = _viewModel.ChannelsAdressing.ParametersTu.ToList();
            nodeM.ValueIndex = (ushort)ListParams.IndexOf(nodeVM.ValueRef);
        }

        /// <summary>
        /// Uses the same Pos-under-SwitchController test as loading, with the same cast
        /// assumptions.
        /// </summary>
        public virtual void VModelToModelIec61850ModelCDC_NodeDOSpecific(TIec61850ModelCDC_NodeDO nodeM, Iec61850DataObject nodeVM)
        {
            if ((nodeVM.ParentNode is SwitchController) && nodeVM.Name.Contains("Pos"))
            {
                VModelToModelIec61850ModelCDC_Node_CSWI_Pos((TIec61850ModelCDC_DPC_Settings)nodeM, (DPC)nodeVM);
            }
        }

        /// <summary>
        /// Saves one data object by setting a bit for each enabled view child and recursing into
        /// the matching stored child. Bits are added to whatever Parameters already holds: starting
        /// from 0, children 0 and 2 enabled give 1 + 4 = 5, the mask the loader reads. Disabled
        /// children write nothing.
        /// </summary>
        public virtual void VModelToModelIec61850ModelCDC_NodeDO(TIec61850ModelCDC_NodeDO nodeM, Iec61850DataObject nodeVM)
        {
            for (int i = 0; i < nodeVM.Nodes.Count; i++)
            {
                if (nodeVM.Nodes[i].Enable)
                {
                    // Sets bit i for each enabled child, matching the bit layout read on load.
                    nodeM.Parameters += (Convert.ToUInt32(true) << i);
                    // The DO-specific settings are written from inside the enabled branch, so they
                    // are saved only when at least one child of the DO is enabled.
                    VModelToModelIec61850ModelCDC_NodeDOSpecific(nodeM, nodeVM);
                    TIec61850ModelCDC_Node nodeMNext = nodeM.Nodes.Where(n => n.Name == nodeVM.Nodes[i].Name).FirstOrDefault();
                    if (nodeMNext != null)
                    {
                        VModelToModelIec61850ModelCDC_Node(nodeMNext, nodeVM.Nodes[i]);
                    }
                    else
                    {
                        if (nodeM.Type == TIec61850ModelCDC_NodeTypeEnum.DO)
                        {
                            // Falls back to the indexed name form, such as "Ind3", that load used
                            // to find DO instances.
                            nodeMNext = nodeM.Nodes.Where(n => string.Format("{0}{1}", n.Name, n.Index) == nodeVM.Nodes[i].Name).FirstOrDefault();
                        }
                        if (nodeMNext != null)
                        {
                            VModelToModelIec61850ModelCDC_Node(nodeMNext, nodeVM.Nodes[i]);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Routes by the stored node's Type, as ModelToVModelIec61850ModelCDC_Node does on load;
        /// the return stops a DA from also reaching the DO check.
        /// </summary>
        public virtual void VModelToModelIec61850ModelCDC_Node(TIec61850ModelCDC_Node nodeM, ModelNode nodeVM)
        {
            if (nodeM.Type == TIec61850ModelCDC_NodeTypeEnum.DA)
            {
                VModelToModelIec61850ModelCDC_NodeDA((TIec61850ModelCDC_NodeDA)nodeM, (Iec61850DataAttribute)nodeVM);
                return;
            }
            if (nodeM.Type == TIec61850ModelCDC_NodeTypeEnum.DO)
            {
                VModelToModelIec61850ModelCDC_NodeDO((TIec61850ModelCDC_NodeDO)nodeM, (Iec61850DataObject)nodeVM);
            }
        }

        public virtual void VModelToModelIec61850ModelLogicalNodeBase(TIec61850ModelCDC_NodeLN lnM, LogicalNode lnVM)
        {
            // LN type and instance are written as bytes, matching how data sets and reports
            // identify an LN.
            lnM.LN_Type = (byte)lnVM.LnType;
            lnM.LN_Index = (byte)lnVM.InstanceID;
            lnM.Prefix = lnVM.Prefix;
        }

        /// <summary>
        /// Builds a mask from the Enable flags of the view DOs by position and saves each enabled
        /// DO into NodesM at the same index. The mask is added to the incoming Parameters instead
        /// of replacing it; starting from 0 with DOs 0 and 1 enabled, the result is 3.
        /// </summary>
        public virtual uint VModelToModelIec61850ModelLogicalNodeParameters(uint Parameters, List<TIec61850ModelCDC_Node> NodesM, List<Iec61850DataObject> NodesVM)
        {
            for (int i = 0; i < NodesVM.Count; i++)
            {
                if (NodesVM[i].Enable)
                {
                    // Enabled view nodes beyond the model's node list stop the scan. Their bits,
                    // and those of any later nodes, are not set.
                    if (i >= NodesM.Count)
                        break;
                    Parameters += (Convert.ToUInt32(true) << i);
                    VModelToModelIec61850ModelCDC_Node(NodesM[i], NodesVM[i]);
                }
            }
            return Parameters;
        }

        /// <summary>
        /// Writes each of the seven GGIO family masks, pairing stored nodes by Name with view nodes
        /// by BaseName, the same pairing the loader uses.
        /// </summary>
        public virtual void VModelToModelIec61850ModelLogicalNodeGGIOParameters(TIec61850ModelLN_GGIO_Settings lnM, LogicalNode lnVM)
        {
            lnM.AnInParameters = VModelToModelIec61850ModelLogicalNodeParameters(lnM.AnInParameters,
                lnM.Nodes.Where(n => (n.Name == "AnIn")).ToList(),
                lnVM.Nodes.Select(n => (Iec61850DataObject)n).Where(n => (n.BaseName == "AnIn")).ToList());
            lnM.SPCSOParameters = VModelToModelIec61850ModelLogicalNodeParameters(lnM.SPCSOParameters,
                lnM.Nodes.Where(n => (n.Name == "SPCSO")).ToList(),
                lnVM.Nodes.Select(n => (Iec61850DataObject)n).Where(n => (n.BaseName == "SPCSO")).ToList());
            lnM.DPCSOParameters = VModelToModelIec61850ModelLogicalNodeParameters(lnM.DPCSOParameters,
                lnM.Nodes.Where(n => (n.Name == "DPCSO")).ToList(),
                lnVM.Nodes.Select(n => (Iec61850DataObject)n).Where(n => (n.BaseName == "DPCSO")).ToList());
            lnM.ISCSOParameters = VModelToModelIec61850ModelLogicalNodeParameters(lnM.ISCSOParameters,
                lnM.Nodes.Where(n => (n.Name == "ISCSO")).ToList(),
                lnVM.Nodes.Select(n => (Iec61850DataObject)n).Where(n => (n.BaseName == "ISCSO")).ToList());
            lnM.IntInParameters = VModelToModelIec61850ModelLogicalNodeParameters(lnM.IntInParameters,
                lnM.Nodes.Where(n => (n.Name == "IntIn")).ToList(),
                lnVM.Nodes.Select(n => (Iec61850DataObject)n).Where(n => (n.BaseName == "IntIn")).ToList());
            lnM.AlmParameters = VModelToModelIec61850ModelLogicalNodeParameters(lnM.AlmParameters,
                lnM.Nodes.Where(n => (n.Name == "Alm")).ToList(),
                lnVM.Nodes.Select(n => (Iec61850DataObject)n).Where(n => (n.BaseName == "Alm")).ToList());
            lnM.IndParameters = VModelToModelIec61850ModelLogicalNodeParameters(lnM.IndParameters,
                lnM.Nodes.Where(n => (n.Name == "Ind")).ToList(),
                lnVM.Nodes.Select(n => (Iec61850DataObject)n).Where(n => (n.BaseName == "Ind")).ToList());
        }

        /// <summary>
        /// Follows the load steps in order: base fields, then the common mask except for LPHD, then
        /// either the GGIO family masks or the LN's own mask over the non-common DOs.
        /// </summary>
        public virtual void VModelToModelIec61850ModelLogicalNode(TIec61850ModelCDC_NodeLN lnM, LogicalNode lnVM)
        {
            VModelToModelIec61850ModelLogicalNodeBase(lnM, lnVM);

            if (lnVM.LnType != LogicalNodeType.LPHD)
            {
                lnM.Common.Parameters = VModelToModelIec61850ModelLogicalNodeParameters(lnM.Common.Parameters, lnM.Common.Nodes, lnVM.Nodes.Select(n => (Iec61850DataObject)n).Where(n => n.IsCommon).ToList());
            }
            if (lnVM.LnType == LogicalNodeType.GGIO)
            {
                VModelToModelIec61850ModelLogicalNodeGGIOParameters((TIec61850ModelLN_GGIO_Settings)lnM, lnVM);
            }
            else
            {
                lnM.Parameters = VModelToModelIec61850ModelLogicalNodeParameters(lnM.Parameters, lnM.Nodes, lnVM.Nodes.Select(n => (Iec61850DataObject)n).Where(n => !n.IsCommon).ToList());
            }
        }

        public virtual void VModelToModelIec61850ModelLogicalDevices(TIec61850SettingsModel modelM, ModelClass modelVM)
        {
            // The LD list is rebuilt from the view each time, so LDs removed in the editor
            // disappear from the stored settings.
            modelM.Ld_Settings = new List<TIec61850Model_LogicalDevice>();
            foreach (LogicalDevice ldVM in modelVM.ListLogicalDevices)
            {
                TIec61850Model_LogicalDevice ldM = new TIec61850Model_LogicalDevice();
                ldM.Name = ldVM.Name;
                ldM.ListLn = new List<TIec61850ModelCDC_NodeLN>();
                // Every child of an LD is treated as a LogicalNode. LNs are saved in view order,
                // which is the order the loader recreates them in.
                foreach (LogicalNode lnVM in ldVM.Nodes)
                {
                    TIec61850ModelCDC_NodeLN lnM = VModelToModelIec61850ModelLogicalNodeCreate(lnVM);
                    VModelToModelIec61850ModelLogicalNode(lnM, lnVM);
                    ldM.ListLn.Add(lnM);
                }
                modelM.Ld_Settings.Add(ldM);
            }
        }

        /// <summary>
        /// Replaces the whole stored model tree with one built from the view.
        /// </summary>
        public virtual void VModelToModelIec61850Model()
        {
            _model.Iec61850.Model = new TIec61850SettingsModel();
            VModelToModelIec61850ModelLogicalDevices(_model.Iec61850.Model, _viewModel.Iec61850Model.Model);
        }

        /// <summary>
        /// Saves the enabled entries of one data set. Path is the view entry's Name, the string the
        /// loader later splits on '$' to find the node again. Every entry's node needs a
        /// LogicalDevice ancestor, or the upward walk does not stop at an LD.
        /// </summary>
        public virtual void VModelToModelIec61850DataSetParameters(TIec61850SettingsDataSet dataSetM, DataSet dataSetVM)
        {
            dataSetM.Parameters = new List<TIec61850SettingsDataSetParameter>();
            foreach (DataSetParameter parameterVM in dataSetVM.Nodes)
            {
                // Disabled data set entries are not saved.
                if (parameterVM.Enable)
                {
                    TIec61850SettingsDataSetParameter parameterM = new TIec61850SettingsDataSetParameter();
                    ModelNode ldVM = parameterVM.Node.ParentNode;
                    // Walks up from the attribute to its logical device to find the Ld index.
                    while (ldVM.Type != TypeNode.LogicalDevice)
                    {
                        ldVM = ldVM.ParentNode;
                    }
                    int ld = dataSetVM.ListLd.IndexOf((LogicalDevice)ldVM);
                    // An LD not found in ListLd is stored as index 0.
                    parameterM.Ld = (byte)(ld < 0 ? 0 : ld);
                    parameterM.Path = parameterVM.Name;
                    dataSetM.Parameters.Add(parameterM);
                }
            }
        }

        public virtual void VModelToModelIec61850DataSet(TIec61850SettingsDataSet dataSetM, DataSet dataSetVM)
        {
            // Ld is saved as the selected LD's position in ListLd; an LD not found in the list is
            // saved as 0.
            int ld = dataSetVM.ListLd.IndexOf(dataSetVM.Ld);
            dataSetM.Ld = (byte)(ld < 0 ? 0 : ld);
            // With no LN selected, Ln and Ln_i keep their defaults.
            if (dataSetVM.Ln != null)
            {
                dataSetM.Ln = (byte)dataSetVM.Ln?.LnType;
                dataSetM.Ln_i = (byte)dataSetVM.Ln.InstanceID;
            }
            dataSetM.Name = dataSetVM.Name;
            VModelToModelIec61850DataSetParameters(dataSetM, dataSetVM);
        }

        /// <summary>
        /// Every view data set is saved, including empty ones; only trailing empty sets are skipped
        /// again on the next load.
        /// </summary>
        public virtual void VModelToModelIec61850DataSets()
        {
            _model.Iec61850.DataSets = new List<TIec61850SettingsDataSet>();
            foreach (DataSet dataSetVM in _viewModel.Iec61850Model.DataSets.ListDataSets)
            {
                TIec61850SettingsDataSet dataSetM = new TIec61850SettingsDataSet();
                VModelToModelIec61850DataSet(dataSetM, dataSetVM);
                _model.Iec61850.DataSets.Add(dataSetM);
            }
        }

        public virtual void VModelToModelIec61850ReportOptFlds(TIec61850SettingsOptFlds optFldsM, OptFlds optFldsVM)
        {
            optFldsM.segmentation = optFldsVM.segmentation;
            optFldsM.conf_revision = optFldsVM.conf_revision;
            optFldsM.entryID = optFldsVM.entryID;
            optFldsM.buffer_overflow = optFldsVM.buffer_overflow;
            optFldsM.data_reference = optFldsVM.data_reference;
            optFldsM.data_set_name = optFldsVM.data_set_name;
            optFldsM.reason_for_inclusion = optFldsVM.reason_for_inclusion;
            optFldsM.report_time_stamp = optFldsVM.report_time_stamp;
            optFldsM.sequence_number = optFldsVM.sequence_number;
        }

        public virtual void VModelToModelIec61850ReportTrgOps(TIec61850SettingsTrgOps trgOpsM, TrgOps trgOpsVM)
        {
            trgOpsM.general_interrogation = trgOpsVM.general_interrogation;
            trgOpsM.integrity = trgOpsVM.integrity;
            trgOpsM.data_update = trgOpsVM.data_update;
            trgOpsM.quality_change = trgOpsVM.quality_change;
            trgOpsM.data_change = trgOpsVM.data_change;
        }

        /// <summary>
        /// Saves one report control block. LD and data set selections become list positions, and
        /// OptFlds and TrgOps are rebuilt each time.
        /// </summary>
        public virtual void VModelToModelIec61850Report(TIec61850SettingsReport reportM, Report reportVM)
        {
            int ld = reportVM.ListLd.IndexOf(reportVM.Ld);
            reportM.Ld = (byte)(ld < 0 ? 0 : ld);
            if (reportVM.Ln != null)
            {
                reportM.Ln = (byte)reportVM.Ln?.LnType;
                reportM.Ln_i = (byte)reportVM.Ln.InstanceID;
            }
            reportM.IsBuffered = reportVM.IsBuffered;
            reportM.Name = reportVM.Name;
            reportM.RptID = reportVM.RptID;
            // A data set not found in the list is stored as index 0.
            reportM.DataSet = (byte)(_viewModel.Iec61850Model.DataSets.ListDataSets.IndexOf(reportVM.DataSet) < 0 ? 0 : _viewModel.Iec61850Model.DataSets.ListDataSets.IndexOf(reportVM.DataSet));
            reportM.OptFlds = new TIec61850SettingsOptFlds();
            VModelToModelIec61850ReportOptFlds(reportM.OptFlds, reportVM.OptFlds);
            // Unbuffered reports always clear entryID and buffer_overflow, whatever the editor
            // shows.
            if(!reportVM.IsBuffered)
            {
                reportM.OptFlds.entryID = false;
                reportM.OptFlds.buffer_overflow = false;
            }
            // Trigger options are copied without adjustment.
            reportM.TrgOps = new TIec61850SettingsTrgOps();
            VModelToModelIec61850ReportTrgOps(reportM.TrgOps, reportVM.TrgOps);
            reportM.ConfRev = reportVM.ConfRev;
            reportM.IntgPd = reportVM.IntgPd;
        }

        /// <summary>
        /// Reports are written into a new list in view order.
        /// </summary>
        public virtual void VModelToModelIec61850Reports()
        {
            _model.Iec61850.Reports = new List<TIec61850SettingsReport>();
            foreach (Report reportVM in _viewModel.Iec61850Model.Reports.ListReports)
            {
                TIec61850SettingsReport reportM = new TIec61850SettingsReport();
                VModelToModelIec61850Report(reportM, reportVM);
                _model.Iec61850.Reports.Add(reportM);
            }
        }

        public virtual void VModelToModelIec61850GooosePublisherDstAddressVLAN(TIec61850SettingsVlanTci vlanM, VLAN_TCI vlanVM)
        {
            vlanM.VID = vlanVM.VID;
            vlanM.CFI = vlanVM.CFI;
            vlanM.User_priority = vlanVM.User_priority;
        }

        /// <summary>
        /// Octet5 and Octet6 are written to Addr[0] and Addr[1], the positions the loader reads
        /// them from.
        /// </summary>
        public virtual void VModelToModelIec61850GooosePublisherDstAddress(TIec61850SettingsDstAddress dstAddressM, DstAddress dstAddressVM)
        {
            dstAddressM.Addr = new List<byte>();
            dstAddressM.Addr.Add(dstAddressVM.Octet5);
            dstAddressM.Addr.Add(dstAddressVM.Octet6);
            dstAddressM.VLAN = new TIec61850SettingsVlanTci();
            VModelToModelIec61850GooosePublisherDstAddressVLAN(dstAddressM.VLAN, dstAddressVM.VLAN);
            dstAddressM.APPID = dstAddressVM.APPID;
        }

        /// <summary>
        /// Saves one GOOSE control block with its LD and data set stored as list positions; a data
        /// set not found in ListDataSets is saved as 0.
        /// </summary>
        public virtual void VModelToModelIec61850GooosePublisher(TIec61850SettingsGooosePublisher gooseM, GoosePublisher gooseVM)
        {
            // With no port selected, EthIndex 0 is written.
            gooseM.EthIndex = (byte)(gooseVM.EthPort != null ? Convert.ToByte(gooseVM.EthPort.Index) : 0);
            int ld = gooseVM.ListLd.IndexOf(gooseVM.Ld);
            gooseM.Ld = (byte)(ld < 0 ? 0 : ld);
            // A GOOSE control block is always attached to LLN0 instance 0 of its LD.
            gooseM.Ln = (byte)LogicalNodeType.LLN0;
            gooseM.Ln_i = 0;
            gooseM.Enable = gooseVM.Enable;
            gooseM.Name = gooseVM.Name;
            gooseM.GoID = gooseVM.GoID;
            gooseM.DataSet = (byte)(_viewModel.Iec61850Model.DataSets.ListDataSets.IndexOf(gooseVM.DataSet) < 0 ? 0 : _viewModel.Iec61850Model.DataSets.ListDataSets.IndexOf(gooseVM.DataSet));
            gooseM.ConfRev = gooseVM.ConfRev;
            gooseM.DstAddress = new TIec61850SettingsDstAddress();
            VModelToModelIec61850GooosePublisherDstAddress(gooseM.DstAddress, gooseVM.DstAddress);
        }

        /// <summary>
        /// TimingSlot0 to TimingSlot3 go to TimerT0 to TimerT3, and then every view publisher is
        /// saved in order.
        /// </summary>
        public virtual void VModelToModelIec61850GoosePublishers()
        {
            _model.Iec61850.GoosePublishers = new TIec61850SettingsGooosePublishers();
            _model.Iec61850.GoosePublishers.TimerT0 = _viewModel.Iec61850Model.GoosePublishers.TimingSlot0;
            _model.Iec61850.GoosePublishers.TimerT1 = _viewModel.Iec61850Model.GoosePublishers.TimingSlot1;
            _model.Iec61850.GoosePublishers.TimerT2 = _viewModel.Iec61850Model.GoosePublishers.TimingSlot2;
            _model.Iec61850.GoosePublishers.TimerT3 = _viewModel.Iec61850Model.GoosePublishers.TimingSlot3;
            _model.Iec61850.GoosePublishers.GoCBs = new List<TIec61850SettingsGooosePublisher>();
            foreach (GoosePublisher gooseVM in _viewModel.Iec61850Model.GoosePublishers.ListGoosePublishers)
            {
                TIec61850SettingsGooosePublisher gooseM = new TIec61850SettingsGooosePublisher();
                VModelToModelIec61850GooosePublisher(gooseM, gooseVM);
                _model.Iec61850.GoosePublishers.GoCBs.Add(gooseM);
            }
        }

        public virtual void VModelToModelIec61850()
        {
            // All IEC 61850 settings are rebuilt from the view on each save.
            _model.Iec61850 = new TIec61850Settings();
            if (_viewModel.Iec61850Model == null)
            {
                // A missing view model is replaced with a default one, so every section below
                // reads default values instead of throwing.
                _viewModel.Iec61850Model = new Iec61850Model(_viewModel);
            }
            // Sections are written in the same order they are loaded: common, MMS, the LD tree,
            // data sets, reports and GOOSE publishers.
            VModelToModelIec61850Common();
            VModelToModelIec61850Mms();
            VModelToModelIec61850Model();
            VModelToModelIec61850DataSets();
            VModelToModelIec61850Reports();
            VModelToModelIec61850GoosePublishers();
        }

        /// <summary>
        /// Rebuilds the view model's settings tree branch by branch in a fixed order.
        /// </summary>
        public override void CreateNodes()
        {
            // Clearing first stops the tree from gaining duplicate branches on each rebuild.
            _viewModel.Nodes.Clear();
            _viewModel.CreateNodes_Common();
            _viewModel.CreateNodes_Network();
            _viewModel.CreateNodes_Gprs();
            _viewModel.CreateNodes_RS485();
            _viewModel.CreateNodes_Groups();
            _viewModel.CreateNodes_Devices();
            _viewModel.CreateNodes_Channels();
            if (Encm3V5Features.Iec61850_IsSupport(_viewModel.deviceInformation.deviceId))
            {
                // The IEC 61850 branch is added only for device ids that support it, the same
                // check used when loading and saving.
                _viewModel.CreateNodes_Iec61850();
            }
        }
    }
}
