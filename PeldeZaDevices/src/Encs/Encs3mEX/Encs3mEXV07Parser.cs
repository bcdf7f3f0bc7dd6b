/*
 * Copies IEC 61850 settings between the stored model objects (the T-prefixed types) and the
 * view-model objects used for editing, in both directions. Each ModelToVModel method reads model
 * fields into view-model properties, and its VModelToModel partner writes them back, usually into
 * newly created model objects. Enabled children are stored as bits in uint lists, with bit i in
 * word i / 32. Both directions pair children by position, or by rank among siblings of the same
 * name, so the order of children in model and view model must agree. Shared state lives in the
 * inherited _model, _viewModel and reCreate members, and the view-model edition must be set before
 * GGIO parameters are mapped.
 */
using PeldeZa.Devices.Encs.Encs3mEX.Model;
using PeldeZa.Devices.Encs.Encs3mEX.ViewModel;
using PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850;
using PeldeZa.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace PeldeZa.Devices.Encs.Encs3mEX
{
    /// <summary>
    /// Overrides the inherited parser's mapping for the GOOSE subscriber, client control, common
    /// settings, node values, data objects and logical nodes, and adds the edition and
    /// parameter-bitmask steps.
    /// </summary>
    public class Encs3mEXV07Parser : Encs3mEXV06Parser
    {
        #region 'Publishers'

        /// <summary>
        /// Fills the view-model GOOSE device from the model's subscriber block; the VLAN word is
        /// split into a VLAN id and a priority here and rebuilt by
        /// VModelToModelDeviceGooseSubscriber.
        /// </summary>
        public override void ModelToVModelDeviceGooseSubscriber(GooseDevice device, Theading_device heading_device)
        {
            // Without a subscriber block the device keeps whatever values it already holds.
            if (heading_device.GooseSubscriber == null)
            {
                return;
            }
            device.Ied                      = heading_device.GooseSubscriber.IedName;
            device.Ld                       = heading_device.GooseSubscriber.LogicalDeviceName;
            device.GoCBName                 = heading_device.GooseSubscriber.Name;
            device.DataSet                  = heading_device.GooseSubscriber.DataSet;
            device.GoID                     = heading_device.GooseSubscriber.GooseId;
            device.ConfRev                  = heading_device.GooseSubscriber.ConfRev;
            // A missing destination MAC object gives a null MAC string instead of an exception.
            device.DstAddressAddr.MACstring = heading_device.GooseSubscriber.DstAddress.MAC?.MACstring;
            // The low 12 bits of the stored word are the VLAN id; for example 0xA005 & 0xFFF gives
            // 5.
            device.DstAddressVLAN           = (ushort)(heading_device.GooseSubscriber.DstAddress.VLAN & 0xfff);
            // Bits 13 to 15 hold the priority: (0xA005 & 0xE000) >> 13 gives 5. Bit 12 is read by
            // neither mask.
            device.DstAddressPriority       = (byte)((heading_device.GooseSubscriber.DstAddress.VLAN & (7 << 13)) >> 13);
            device.DstAddressAPPID          = heading_device.GooseSubscriber.DstAddress.APPID;
            // The stored flags are bytes, and any nonzero byte reads as true.
            device.IgnoreVlan               = Convert.ToBoolean(heading_device.GooseSubscriber.ignorVLAN);
            device.UseSrcAddr               = Convert.ToBoolean(heading_device.GooseSubscriber.useSrcAddr);
            device.SrcAddr.MACstring        = heading_device.GooseSubscriber.SrcAddr.MACstring;
            device.EnableTestMode           = Convert.ToBoolean(heading_device.GooseSubscriber.enableTestMode);
            device.CheckTime                = Convert.ToBoolean(heading_device.GooseSubscriber.checkTime);
            device.CheckTest                = Convert.ToBoolean(heading_device.GooseSubscriber.checkTest);
        }

        /// <summary>
        /// Always replaces the model's subscriber with a new one, so no field of the previous
        /// subscriber survives a save.
        /// </summary>
        public override void VModelToModelDeviceGooseSubscriber(Theading_device heading_device, GooseDevice device)
        {
            // The destination address and both MAC objects are created here as well, so the
            // assignments below never write into a shared or null object.
            heading_device.GooseSubscriber                              = new TGooseSubscriber();
            heading_device.GooseSubscriber.IedName                      = device.Ied                                        ;
            heading_device.GooseSubscriber.LogicalDeviceName            = device.Ld                                         ;
            heading_device.GooseSubscriber.Name                         = device.GoCBName                                   ;
            heading_device.GooseSubscriber.DataSet                      = device.DataSet                                    ;
            heading_device.GooseSubscriber.GooseId                      = device.GoID                                       ;
            heading_device.GooseSubscriber.ConfRev                      = device.ConfRev                                    ;
            heading_device.GooseSubscriber.DstAddress                   = new TDstAddress();
            heading_device.GooseSubscriber.DstAddress.MAC               = new MAC_adr();
            heading_device.GooseSubscriber.DstAddress.MAC.MACstring     = device.DstAddressAddr.MACstring;
            // The VLAN id goes in first and the priority is added in bits 13 to 15; priority 5 and
            // id 5 give 5 + (5 << 13) = 0xA005, which is what the load side splits apart.
            heading_device.GooseSubscriber.DstAddress.VLAN              = device.DstAddressVLAN;
            heading_device.GooseSubscriber.DstAddress.VLAN              += (ushort)(device.DstAddressPriority << 13);
            heading_device.GooseSubscriber.DstAddress.APPID             = device.DstAddressAPPID;
            // Booleans are stored as bytes 1 and 0, which the load side reads back through
            // Convert.ToBoolean.
            heading_device.GooseSubscriber.ignorVLAN                    = Convert.ToByte( device.IgnoreVlan                   );
            heading_device.GooseSubscriber.useSrcAddr                   = Convert.ToByte( device.UseSrcAddr                   );
            heading_device.GooseSubscriber.SrcAddr                      = new MAC_adr();
            heading_device.GooseSubscriber.SrcAddr.MACstring            = device.SrcAddr.MACstring                            ;
            heading_device.GooseSubscriber.enableTestMode               = Convert.ToByte( device.EnableTestMode               );
            heading_device.GooseSubscriber.checkTime                    = Convert.ToByte( device.CheckTime                    );
            heading_device.GooseSubscriber.checkTest                    = Convert.ToByte( device.CheckTest                    );
        }

        #endregion

        #region 'Control'

        /// <summary>
        /// Maps one client control entry into the view model, looking up list-backed properties by
        /// their stored index.
        /// </summary>
        public override void ModelToVModelIec61850Client_Control(
            TIec61850Settings_ClientControl controlM, 
            Iec61850ParameterAddressTuDouble controlVM)
        {
            // The control model is picked by matching Index; an index with no entry leaves
            // CtlModel null.
            controlVM.CtlModel              = controlVM   
                                                .ListCtlModels      
                                                    .Where  (c => c.Index == controlM.CtlModel)
                                                        .FirstOrDefault();
            controlVM.Ld                    = controlM             
                                                .Ld;             
            controlVM.Object                = controlM             
                                                .Name;          
            // The value type is matched on EnumIndex, and an unknown index gives null.
            controlVM.ControlValueType      = controlVM   
                                                .ControlValueTypesList
                                                    .Where  (x => x.EnumIndex == controlM.valueType)
                                                        .FirstOrDefault();         
            controlVM.ControlValuePadding   = controlM             
                                                .valuePadding;     
            controlVM.ControlValueOn        = controlM             
                                                .valueOn;          
            controlVM.ControlValueOff       = controlM             
                                                .valueOff;         
            controlVM.OrCat                 = controlM             
                                                .orCat;            
            controlVM.OrIdent               = controlM             
                                                .orIdent;          
            controlVM.CtlNum                = controlM             
                                                .ctlNum;           
            // The check block is read by the inherited helper, which receives the model's Check
            // object and the view-model entry.
            ModelToVModelIec61850Client_ControlCheck(
                                                controlM.Check,
                                                controlVM);
            // Test is copied after the check block, so nothing the check helper sets for it
            // survives.
            controlVM.Test                  = controlM             
                                                .Test;             
        }

        /// <summary>
        /// Writes one view-model control entry back into the model entry in place, without creating
        /// a new control object.
        /// </summary>
        public override void VModelToModelIec61850Client_Control(
            TIec61850Settings_ClientControl controlM,
            Iec61850ParameterAddressTuDouble controlVM)
        {
            // A null control model is stored as 0; for example, Index 3 is stored as byte 3.
            controlM.CtlModel                = (byte)(controlVM.CtlModel?.Index ?? 0);
            controlM.Ld                      = controlVM         
                                                .Ld;         
            controlM.Name                    = controlVM                  
                                                .Object;           
            // The value type reads EnumIndex without a null check, so ControlValueType must be set
            // before saving.
            controlM.valueType               = controlVM
                                                .ControlValueType.EnumIndex;
            controlM.valuePadding            = controlVM         
                                                .ControlValuePadding;
            controlM.valueOn                 = controlVM         
                                                .ControlValueOn;     
            controlM.valueOff                = controlVM         
                                                .ControlValueOff;    
            controlM.orCat                   = controlVM         
                                                .OrCat;              
            controlM.orIdent                 = controlVM         
                                                .OrIdent;            
            controlM.ctlNum                  = controlVM         
                                                .CtlNum;             
            // A new check object is created on each save, and only the synchrocheck and interlock
            // flags are written into it.
            controlM.Check                   = new Model.TIec61850Settings_ControlCheck();
            controlM.Check.synchrocheck      = controlVM         
                                                .Synchrocheck;       
            controlM.Check.interlock_check   = controlVM         
                                                .Interlockcheck;     
            controlM.Test                    = controlVM         
                                                .Test;               
        }

        #endregion

        #region 'Model'

        #region '8.1.7'

        /// <summary>
        /// Selects the view-model edition whose EnumIndex equals the model's edition taken as a
        /// byte.
        /// </summary>
        public virtual void ModelToVModelIec61850CommonStandart()
        {
            // If no entry matches, FirstOrDefault passes null to SetEdition.
            _viewModel.Iec61850Model.Common.SetEdition(_viewModel.Iec61850Model.Common.EditionsList.Where(x => x.EnumIndex == (byte)_model.Iec61850.Standart.Edition).FirstOrDefault());
        }
        /// <summary>
        /// Rebuilds or refreshes the common section of the view model from the model's common
        /// settings.
        /// </summary>
        public override void ModelToVModelIec61850Common()
        {
            // When reCreate is set, a new common object bound to _viewModel replaces the old one,
            // so the edition and names below are written into a fresh instance.
            if (reCreate)
            {
                _viewModel.Iec61850Model.Common  = new Encs3mEX.ViewModel.Iec61850.CommonClass(_viewModel);
            }

            // The edition is applied before the names and mode are assigned.
            ModelToVModelIec61850CommonStandart();

            _viewModel.Iec61850Model.Common.IedName         = _model.Iec61850.Common.IedName;    
            _viewModel.Iec61850Model.Common.ApName          = _model.Iec61850.Common.ApName;    
            // The mode is matched on Index against ListModes.
            _viewModel.Iec61850Model.Common.Mode            = _viewModel.Iec61850Model.Common
                                                                .ListModes
                                                                    .Where(x => x.Index == _model.Iec61850.Common.Mode)
                                                                        .FirstOrDefault();

            // An unknown mode index falls back to the first listed mode, and stays null only if
            // ListModes is empty.
            if (_viewModel.Iec61850Model.Common.Mode == null)
            {
                _viewModel.Iec61850Model.Common.Mode = 
                    _viewModel.Iec61850Model.Common.ListModes
                        .FirstOrDefault();
            }

        }
        /// <summary>
        /// Creates a new standard block and stores the edition's EnumIndex cast to the edition
        /// enum.
        /// </summary>
        public virtual void VModelToModelIec61850Standart()
        {
            _model.Iec61850.Standart = new TIec61850SettingsStandart();
            // Edition must not be null in the view model here, because EnumIndex is read from it
            // directly.
            _model.Iec61850.Standart.Edition = (Iec61850EditionEnum)_viewModel.Iec61850Model.Common.Edition.EnumIndex;
        }
        /// <summary>
        /// Rebuilds the whole IEC 61850 model section from the view model.
        /// </summary>
        public override void VModelToModelIec61850()
        {
            // Starting from a new settings object means that any part of the earlier settings not
            // written by the calls below is lost.
            _model.Iec61850 = new TIec61850Settings();

            // The standard block is written first, before the common, MMS, model, dataset, report
            // and GOOSE publisher sections.
            VModelToModelIec61850Standart();
            VModelToModelIec61850Common();
            VModelToModelIec61850Mms();
            VModelToModelIec61850Model();
            VModelToModelIec61850DataSets();
            VModelToModelIec61850Reports();
            VModelToModelIec61850GoosePublishers();
        }
        #endregion

        #region 'ModelNodes'

        /// <summary>
        /// Decodes a raw byte list into the typed value the view-model node expects; when Value is
        /// null, numbers become 0 and strings become empty.
        /// </summary>
        public override void ModelToVModelIec61850ModelCDC_NodeValue(TIec61850Mapping_NodeValue nodeM, MappingNode nodeVM)
        {
            // BitConverter reads the first four bytes in machine byte order; on a little-endian
            // host, {0x2A, 0, 0, 0} gives 42. Fewer than four bytes throw an ArgumentException.
            if (nodeVM.IsValueInt())
                nodeVM.IntValue = nodeM.Value == null ? 0 : BitConverter.ToInt32(nodeM.Value.ToArray(), 0);
            if (nodeVM.IsValueUInt())
                nodeVM.UIntValue = nodeM.Value == null ? 0 : BitConverter.ToUInt32(nodeM.Value.ToArray(), 0);
            // The same four bytes can also be read as an IEEE single; {0, 0, 0x80, 0x3F} gives 1.0
            // on a little-endian host.
            if (nodeVM.IsValueFloat())
                nodeVM.FloatValue = nodeM.Value == null ? 0 : BitConverter.ToSingle(nodeM.Value.ToArray(), 0);
            if (nodeVM.IsValueString())
            {
                // Visible strings are decoded as ASCII and Unicode strings as UTF-8. Any other
                // string data type leaves StringValue unchanged.
                if (nodeVM.DataType == MappingDataTypeEnum.VISIBLE_STRING)
                    nodeVM.StringValue = nodeM.Value == null ? string.Empty : Encoding.ASCII.GetString(nodeM.Value.ToArray());
                if (nodeVM.DataType == MappingDataTypeEnum.UNICODE_STRING)
                    nodeVM.StringValue = nodeM.Value == null ? string.Empty : Encoding.UTF8.GetString(nodeM.Value.ToArray());
            }
        }

        /// <summary>
        /// Encodes the view-model node's typed value into the model's byte list, the reverse of
        /// ModelToVModelIec61850ModelCDC_NodeValue.
        /// </summary>
        public override void VModelToModelIec61850ModelCDC_NodeValue(TIec61850Mapping_NodeValue nodeM, MappingNode nodeVM)
        {
            // Numbers always become four bytes in machine byte order; for example, IntValue 42
            // gives {0x2A, 0, 0, 0} on a little-endian host.
            if (nodeVM.IsValueInt())
                nodeM.Value = BitConverter.GetBytes(nodeVM.IntValue).ToList();
            if (nodeVM.IsValueUInt())
                nodeM.Value = BitConverter.GetBytes(nodeVM.UIntValue).ToList();
            if (nodeVM.IsValueFloat())
                nodeM.Value = BitConverter.GetBytes(nodeVM.FloatValue).ToList();
            // Array values carry no data of their own, and four zero bytes are stored in their
            // place.
            if (nodeVM.IsValueArray())
                nodeM.Value = new List<byte>() { 0, 0, 0, 0 };
            if (nodeVM.IsValueString())
            {
                // An empty or null string leaves Value as it was, and the check below turns a null
                // Value into an empty list.
                if (!string.IsNullOrEmpty(nodeVM.StringValue))
                {
                    if (nodeVM.DataType == MappingDataTypeEnum.VISIBLE_STRING)
                        nodeM.Value = Encoding.ASCII.GetBytes(nodeVM.StringValue).ToList();
                    if (nodeVM.DataType == MappingDataTypeEnum.UNICODE_STRING)
                        nodeM.Value = Encoding.UTF8.GetBytes(nodeVM.StringValue).ToList();
                    // Bytes are cut at the first zero byte, so "AB\0C" is stored as {0x41, 0x42}.
                    nodeM.Value = nodeM.Value.TakeWhile(x => x != 0).ToList();
                }

                if (nodeM.Value == null)
                    nodeM.Value = new List<byte>();
            }
        }

        /// <summary>
        /// Maps one data attribute, skipping the origin and control-number attributes.
        /// </summary>
        public override void ModelToVModelIec61850ModelCDC_NodeDA(TIec61850ModelCDC_NodeDA nodeM, Iec61850DataAttribute nodeVM)
        {
            // orCat, orIdent and ctlNum are also the fields carried by the client control mapping,
            // and they are left out of node mapping here and in
            // VModelToModelIec61850ModelCDC_NodeDA.
            if (nodeM.Name == "orCat" || nodeM.Name == "orIdent" || nodeM.Name == "ctlNum")
                return;
            // Base fields are mapped before the mapping-node fields.
            ModelToVModelIec61850ModelCDC_NodeBase(nodeM, nodeVM);
            ModelToVModelIec61850ModelCDC_MappingNode(nodeM, nodeVM);
        }

        /// <summary>
        /// Mirror of ModelToVModelIec61850ModelCDC_NodeDA: the same three names are skipped, and
        /// base fields are written before mapping-node fields.
        /// </summary>
        public override void VModelToModelIec61850ModelCDC_NodeDA(TIec61850ModelCDC_NodeDA nodeM, Iec61850DataAttribute nodeVM)
        {
            if (nodeM.Name == "orCat" || nodeM.Name == "orIdent" || nodeM.Name == "ctlNum")
                return;
            VModelToModelIec61850ModelCDC_NodeBase(nodeM, nodeVM);
            VModelToModelIec61850ModelCDC_MappingNode(nodeM, nodeVM);
        }

        #endregion

        #region 'ModelNodes DO'

        /// <summary>
        /// Finds the control output whose first RTU address equals valueIndex. type selects the
        /// entry in each ListTu, and the callers pass 0 for the on side and 1 for the off side.
        /// </summary>
        public ParameterAddressTu ModelToVModelIec61850ModelCDC_Node_GetControl(int type, ushort valueIndex)
        {
            var addrs = _viewModel.ChannelsAdressing.ParametersTu.ToList();
            // Each ListTu needs more than type entries, and each AddressesRtu needs at least one,
            // or the lookup throws; null is returned when nothing matches.
            return addrs.Select(x => x.ListTu[type]).Where(x => x.AddressesRtu[0] == valueIndex).FirstOrDefault();
        }

        /// <summary>
        /// Resolves the on and off control references of a GGIO single control from their stored
        /// indexes, and copies TimeConfirmed.
        /// </summary>
        public override void ModelToVModelIec61850ModelCDC_Node_GGIO_SPCSO(TIec61850ModelCDC_SPC_Settings nodeM, SPC nodeVM)
        {
            // Each device reference is the ParentDevice of the same lookup used on the next line,
            // and it is null when no output matches.
            nodeVM.DeviceOnRef = ModelToVModelIec61850ModelCDC_Node_GetControl(0, nodeM.ValueIndex)?.ParentDevice;
            nodeVM.ValueOnRef = ModelToVModelIec61850ModelCDC_Node_GetControl(0, nodeM.ValueIndex);
            nodeVM.DeviceOffRef = ModelToVModelIec61850ModelCDC_Node_GetControl(1, nodeM.Value2Index)?.ParentDevice;
            nodeVM.ValueOffRef = ModelToVModelIec61850ModelCDC_Node_GetControl(1, nodeM.Value2Index);
            nodeVM.TimeConfirmed = nodeM.TimeConfirmed;
        }

        /// <summary>
        /// Stores the first RTU address of each chosen output as its index, or 0 when no output is
        /// chosen.
        /// </summary>
        public override void VModelToModelIec61850ModelCDC_Node_GGIO_SPCSO(TIec61850ModelCDC_SPC_Settings nodeM, SPC nodeVM)
        {
            // For example, an on output whose AddressesRtu starts with 12 is saved as ValueIndex
            // 12 and found again by GetControl(0, 12) on load.
            nodeM.ValueIndex = nodeVM.ValueOnRef != null ? nodeVM.ValueOnRef.AddressesRtu[0] : (ushort)0;
            nodeM.Value2Index = nodeVM.ValueOffRef != null ? nodeVM.ValueOffRef.AddressesRtu[0] : (ushort)0;
            nodeM.TimeConfirmed = nodeVM.TimeConfirmed;
        }

        /// <summary>
        /// Same mapping as the single-control case, applied to a GGIO double control.
        /// </summary>
        public override void ModelToVModelIec61850ModelCDC_Node_GGIO_DPCSO(TIec61850ModelCDC_DPC_Settings nodeM, DoublePointControl nodeVM)
        {
            nodeVM.DeviceOnRef = ModelToVModelIec61850ModelCDC_Node_GetControl(0, nodeM.ValueIndex)?.ParentDevice;
            nodeVM.ValueOnRef = ModelToVModelIec61850ModelCDC_Node_GetControl(0, nodeM.ValueIndex);
            nodeVM.DeviceOffRef = ModelToVModelIec61850ModelCDC_Node_GetControl(1, nodeM.Value2Index)?.ParentDevice;
            nodeVM.ValueOffRef = ModelToVModelIec61850ModelCDC_Node_GetControl(1, nodeM.Value2Index);
            nodeVM.TimeConfirmed = nodeM.TimeConfirmed;
        }

        /// <summary>
        /// Same saving rule as for the single control: the first RTU address, or 0 when there is no
        /// reference.
        /// </summary>
        public override void VModelToModelIec61850ModelCDC_Node_GGIO_DPCSO(TIec61850ModelCDC_DPC_Settings nodeM, DoublePointControl nodeVM)
        {
            nodeM.ValueIndex = nodeVM.ValueOnRef != null ? nodeVM.ValueOnRef.AddressesRtu[0] : (ushort)0;
            nodeM.Value2Index = nodeVM.ValueOffRef != null ? nodeVM.ValueOffRef.AddressesRtu[0] : (ushort)0;
            nodeM.TimeConfirmed = nodeVM.TimeConfirmed;
        }

        /// <summary>
        /// Besides the on and off references, this copies the interlocking and switching
        /// logical-node names into the view model as strings.
        /// </summary>
        public override void ModelToVModelIec61850ModelCDC_Node_CSWI_Pos(TIec61850ModelCDC_DPC_Settings nodeM, DoublePointControl nodeVM)
        {
            nodeVM.InterlockingNodeName = nodeM.InterlockingLnName;
            nodeVM.SwitchingNodeName = nodeM.SwitchingLnName;
            nodeVM.DeviceOnRef = ModelToVModelIec61850ModelCDC_Node_GetControl(0, nodeM.ValueIndex)?.ParentDevice;
            nodeVM.ValueOnRef = ModelToVModelIec61850ModelCDC_Node_GetControl(0, nodeM.ValueIndex);
            nodeVM.DeviceOffRef = ModelToVModelIec61850ModelCDC_Node_GetControl(1, nodeM.Value2Index)?.ParentDevice;
            nodeVM.ValueOffRef = ModelToVModelIec61850ModelCDC_Node_GetControl(1, nodeM.Value2Index);
            nodeVM.TimeConfirmed = nodeM.TimeConfirmed;
        }

        /// <summary>
        /// Saves the paths of the selected interlocking and switching nodes, so the names read on
        /// load are these paths. A missing node is stored as null.
        /// </summary>
        public override void VModelToModelIec61850ModelCDC_Node_CSWI_Pos(TIec61850ModelCDC_DPC_Settings nodeM, DoublePointControl nodeVM)
        {
            nodeM.InterlockingLnName = nodeVM.InterlockingNode?.Path;
            nodeM.SwitchingLnName = nodeVM.SwitchingNode?.Path;
            nodeM.ValueIndex = nodeVM.ValueOnRef != null ? nodeVM.ValueOnRef.AddressesRtu[0] : (ushort)0;
            nodeM.Value2Index = nodeVM.ValueOffRef != null ? nodeVM.ValueOffRef.AddressesRtu[0] : (ushort)0;
            nodeM.TimeConfirmed = nodeVM.TimeConfirmed;
        }

        /// <summary>
        /// Maps a data object's children, using bit i of the parameter mask to decide whether model
        /// child i is enabled in the view model.
        /// </summary>
        public override void ModelToVModelIec61850ModelCDC_NodeDO(TIec61850ModelCDC_NodeDO nodeM, Encs3mEX.ViewModel.Iec61850.ModelNode nodeVM)
        {
            // The data-object-specific fields are mapped before any child.
            ModelToVModelIec61850ModelCDC_NodeDOSpecific(nodeM, nodeVM);

            for (int i = 0; i < nodeM.Nodes.Count; i++)
            {
                // The mask word is i / 32, and a shift of a uint only uses the low five bits of i,
                // so i = 33 tests bit 1 of word 1.
                if(System.Convert.ToBoolean((nodeM.ParametersList[i / 32] >> i) & 1))
                {
                    // The rank among same-named siblings pairs the children. With model children
                    // [stVal, q, stVal], child 2 has rank 1 and maps to the second view-model
                    // child named stVal.
                    int indexNodeM = nodeM.Nodes.Where(n => n.Name == nodeM.Nodes[i].Name).ToList().IndexOf(nodeM.Nodes[i]);
                    var vmNodes = nodeVM.Nodes.Where(n => n.Name == nodeM.Nodes[i].Name).ToList();
                    // A rank beyond the view model's same-named children gives no positional
                    // match, and the fallbacks below are tried.
                    Encs3mEX.ViewModel.Iec61850.ModelNode vmNode = indexNodeM < vmNodes.Count ? vmNodes[indexNodeM] : null;
                    if (vmNode != null)
                    {
                        ModelToVModelIec61850ModelCDC_Node(nodeM.Nodes[i], vmNode);
                    }
                    else if (nodeM.Nodes[i].Type == TIec61850ModelCDC_NodeTypeEnum.DA)
                    {
                        // A data attribute is then looked up by its name joined to its index, so a
                        // model child "Ind" with Index 3 matches a view-model child "Ind3".
                        vmNode = nodeVM.Nodes
                                   .Where(n => n.Name == $"{nodeM.Nodes[i].Name}{nodeM.Nodes[i].Index}").FirstOrDefault();
                        if (vmNode != null)
                        {
                            ModelToVModelIec61850ModelCDC_Node(nodeM.Nodes[i], vmNode);
                        }
                        else if (nodeVM.Type == ViewModel.Iec61850.TypeNode.LogicalNode)
                        {
                            // For a logical node, the missing data object is added by name and the
                            // same name-plus-index lookup is repeated, so it is mapped only if
                            // AddDO produced a node with that combined name.
                            var ln = (LogicalNode)nodeVM;
                            ln.AddDO(nodeM.Nodes[i].Name);
                            vmNode = nodeVM.Nodes
                                           .Where(n => n.Name == $"{nodeM.Nodes[i].Name}{nodeM.Nodes[i].Index}").FirstOrDefault();
                            if (vmNode != null)
                            {
                                ModelToVModelIec61850ModelCDC_Node(nodeM.Nodes[i], vmNode);
                            }
                        }
                    }
                    // Only a child that was found or created is enabled, and an enabled bit with
                    // no match changes nothing.
                    if (vmNode != null)
                        vmNode.Enable = true;
                }
                else if(i < nodeVM.Nodes.Count)
                {
                    // A cleared bit disables the view-model child at the same position i, not a
                    // child found by name, so this step depends on both child lists being in the
                    // same order.
                    nodeVM.Nodes[i].Enable = false;
                }
            }
        }

        /// <summary>
        /// Rebuilds the data object's enable mask from the view-model children and writes each
        /// enabled child back into its model counterpart.
        /// </summary>
        public override void VModelToModelIec61850ModelCDC_NodeDO(TIec61850ModelCDC_NodeDO nodeM, Encs3mEX.ViewModel.Iec61850.Iec61850DataObject nodeVM)
        {
            // The mask is always replaced by a new list, so bits from the previous save never
            // carry over.
            nodeM.ParametersList = new List<uint>();
            nodeM.ParametersList.AddRangeMask(nodeM.ParametersCount, 0u);

            for (int i = 0; i < nodeVM.Nodes.Count; i++)
            {
                if (nodeVM.Nodes[i].Enable)
                {
                    // The bit is at position i in word i / 32. Each i is visited once, so the
                    // addition sets a bit that was still zero; (uint)(1 << 31) gives 0x80000000.
                    nodeM.ParametersList[i / 32] += (uint)(1 << i);
                    // The object-specific fields are written once for every enabled child, and not
                    // at all when no child is enabled.
                    VModelToModelIec61850ModelCDC_NodeDOSpecific(nodeM, nodeVM);
                    // Matching mirrors the load side: rank among same-named view-model children is
                    // paired with the model child of the same name and rank.
                    int indexNodeVM = nodeVM.Nodes.Where(n => n.Name == nodeVM.Nodes[i].Name).ToList().IndexOf(nodeVM.Nodes[i]);
                    var modelNodes = nodeM.Nodes.Where(n => n.Name == nodeVM.Nodes[i].Name).ToList();
                    var modelNode = indexNodeVM < modelNodes.Count ? modelNodes[indexNodeVM] : null;
                    if (modelNode != null)
                    {
                        VModelToModelIec61850ModelCDC_Node(modelNode, nodeVM.Nodes[i]);
                    }
                    else
                    {
                        if (nodeM.Nodes.Any(n => n.Type == TIec61850ModelCDC_NodeTypeEnum.DA))
                        {
                            // The fallback by name plus index is used only for data attribute
                            // children, as on load.
                            modelNode = nodeM.Nodes
                                           .Where(n => n.Type == TIec61850ModelCDC_NodeTypeEnum.DA && $"{n.Name}{n.Index}" == nodeVM.Nodes[i].Name).FirstOrDefault();
                        }
                        // A child that matches neither by rank nor by name plus index is not
                        // written, but its enable bit stays set.
                        if (modelNode != null)
                        {
                            VModelToModelIec61850ModelCDC_Node(modelNode, nodeVM.Nodes[i]);
                        }
                    }
                }
            }
        }

        #endregion

        #region 'ModelLogicalNodeParameters'

        /// <summary>
        /// Enables and maps the index-0 data objects of a logical node, either from the common
        /// block or from the node's own list, according to isCommon.
        /// </summary>
        public virtual void ModelToVModelIec61850Model_LogicalNodeParameters(TIec61850ModelCDC_NodeLN lnM, LogicalNode lnVM, bool isCommon)
        {
            // Only children with Index 0 take part, which leaves the indexed GGIO groups to the
            // GGIO parameter methods.
            var nodesM = isCommon ? lnM.Common.Nodes : lnM.Nodes.Where(x => x.Index == 0).ToList();
            // Every view-model child must be an Iec61850DataObject, or the cast throws an
            // InvalidCastException.
            var nodesVM = lnVM.Nodes.Select(n => (Iec61850DataObject)n).Where(n => n.IsCommon == isCommon && n.Index == 0).ToList();
            // The mask comes from the same block as the nodes, so bit i always describes nodesM[i]
            // and nodesVM[i].
            var parameters = isCommon ? lnM.Common.ParametersList : lnM.ParametersList;

            for (int i = 0; i < nodesVM.Count; i++)
            {
                // Pairing is by position, so nodesM needs at least as many entries as nodesVM for
                // enabled bits. A cleared bit leaves the view-model child's Enable value as it is.
                if (Convert.ToBoolean((parameters[i / 32] >> i) & 1))
                {
                    nodesVM[i].Enable = true;
                    ModelToVModelIec61850ModelCDC_Node(nodesM[i], nodesVM[i]);
                }
            }
        }

        /// <summary>
        /// Save side of ModelToVModelIec61850Model_LogicalNodeParameters: the children are selected
        /// the same way and paired by position.
        /// </summary>
        public virtual void VModelToModelIec61850Model_LogicalNodeParameters(TIec61850ModelCDC_NodeLN lnM, LogicalNode lnVM, bool isCommon)
        {
            var nodesM = isCommon ? lnM.Common.Nodes : lnM.Nodes.Where(x => x.Index == 0).ToList();
            var nodesVM = lnVM.Nodes
                            .Select(n => (Iec61850DataObject)n)
                            .Where(n => 
                                        n.IsCommon == isCommon && 
                                        n.Index == 0)
                            .ToList();

            // The mask of the chosen block is replaced by a new one, sized from that block's
            // ParametersCount through AddRangeMask.
            if (isCommon)
            {
                lnM.Common.ParametersList = new List<uint>();
                lnM.Common.ParametersList.AddRangeMask(lnM.Common.ParametersCount, 0u);
            }
            else
            {
                lnM.ParametersList = new List<uint>();
                lnM.ParametersList.AddRangeMask(lnM.ParametersCount, 0u);
            }

            for (int i = 0; i < nodesVM.Count; i++)
            {
                if (nodesVM[i].Enable)
                {
                    // An enabled view-model child i sets bit i of word i / 32, and the model child
                    // at the same position receives its values.
                    if (isCommon)
                        lnM.Common.ParametersList[i / 32] += (uint)(1 << i);
                    else
                        lnM.ParametersList[i / 32] += (uint)(1 << i);
                    VModelToModelIec61850ModelCDC_Node(nodesM[i], nodesVM[i]);
                }
            }
        }

        /// <summary>
        /// Maps the GGIO data-object groups. The edition decides which groups exist: edition index
        /// 0 has seven groups, and the other editions add Wrn, AnOut and CntRs.
        /// </summary>
        public override void ModelToVModelIec61850ModelLogicalNodeGGIOParameters(TIec61850ModelLN_GGIO_Settings lnM, LogicalNode lnVM)
        {
            // Edition must already be set on the common view model, because its EnumIndex is read
            // without a null check.
            if (_viewModel.Iec61850Model.Common.Edition.EnumIndex == 0)
            {
                ModelToVModelIec61850ModelLogicalNodeGGIOParameters("AnIn", lnM.AnInParameters, lnM, lnVM);
                ModelToVModelIec61850ModelLogicalNodeGGIOParameters("SPCSO", lnM.SPCSOParameters, lnM, lnVM);
                ModelToVModelIec61850ModelLogicalNodeGGIOParameters("DPCSO", lnM.DPCSOParameters, lnM, lnVM);
                ModelToVModelIec61850ModelLogicalNodeGGIOParameters("ISCSO", lnM.ISCSOParameters, lnM, lnVM);
                ModelToVModelIec61850ModelLogicalNodeGGIOParameters("IntIn", lnM.IntInParameters, lnM, lnVM);
                ModelToVModelIec61850ModelLogicalNodeGGIOParameters("Alm", lnM.AlmParameters, lnM, lnVM);
                ModelToVModelIec61850ModelLogicalNodeGGIOParameters("Ind", lnM.IndParameters, lnM, lnVM);
            }
            else
            {
                // For the other editions the groups are processed in a different order, and Wrn,
                // AnOut and CntRs are included.
                ModelToVModelIec61850ModelLogicalNodeGGIOParameters("IntIn", lnM.IntInParameters, lnM, lnVM);
                ModelToVModelIec61850ModelLogicalNodeGGIOParameters("Alm", lnM.AlmParameters, lnM, lnVM);
                ModelToVModelIec61850ModelLogicalNodeGGIOParameters("Wrn", lnM.WrnParameters, lnM, lnVM);
                ModelToVModelIec61850ModelLogicalNodeGGIOParameters("Ind", lnM.IndParameters, lnM, lnVM);
                ModelToVModelIec61850ModelLogicalNodeGGIOParameters("AnIn", lnM.AnInParameters, lnM, lnVM);
                ModelToVModelIec61850ModelLogicalNodeGGIOParameters("AnOut", lnM.AnOutParameters, lnM, lnVM);
                ModelToVModelIec61850ModelLogicalNodeGGIOParameters("CntRs", lnM.CntRsParameters, lnM, lnVM);
                ModelToVModelIec61850ModelLogicalNodeGGIOParameters("SPCSO", lnM.SPCSOParameters, lnM, lnVM);
                ModelToVModelIec61850ModelLogicalNodeGGIOParameters("DPCSO", lnM.DPCSOParameters, lnM, lnVM);
                ModelToVModelIec61850ModelLogicalNodeGGIOParameters("ISCSO", lnM.ISCSOParameters, lnM, lnVM);
            }
        }

        /// <summary>
        /// Writes each GGIO group's parameters back, using the same edition split as the load side.
        /// </summary>
        public override void VModelToModelIec61850ModelLogicalNodeGGIOParameters(TIec61850ModelLN_GGIO_Settings lnM, LogicalNode lnVM)
        {
            // Model children are picked by Name and view-model children by BaseName, and the
            // helper returns the new parameter value for that group.
            if (_viewModel.Iec61850Model.Common.Edition.EnumIndex == 0)
            {
                lnM.AnInParameters = VModelToModelIec61850ModelLogicalNodeParameters(
                    lnM.AnInParameters,
                    lnM.Nodes.Where(n => n.Name == "AnIn").ToList(),
                    lnVM.Nodes.Select(n => (Iec61850DataObject)n).Where(n => n.BaseName == "AnIn").ToList());
                lnM.SPCSOParameters = VModelToModelIec61850ModelLogicalNodeParameters(
                    lnM.SPCSOParameters,
                    lnM.Nodes.Where(n => n.Name == "SPCSO").ToList(),
                    lnVM.Nodes.Select(n => (Iec61850DataObject)n).Where(n => n.BaseName == "SPCSO").ToList());
                lnM.DPCSOParameters = VModelToModelIec61850ModelLogicalNodeParameters(
                    lnM.DPCSOParameters,
                    lnM.Nodes.Where(n => n.Name == "DPCSO").ToList(),
                    lnVM.Nodes.Select(n => (Iec61850DataObject)n).Where(n => n.BaseName == "DPCSO").ToList());
                lnM.ISCSOParameters = VModelToModelIec61850ModelLogicalNodeParameters(
                    lnM.ISCSOParameters,
                    lnM.Nodes.Where(n => n.Name == "ISCSO").ToList(),
                    lnVM.Nodes.Select(n => (Iec61850DataObject)n).Where(n => n.BaseName == "ISCSO").ToList());
                lnM.IntInParameters = VModelToModelIec61850ModelLogicalNodeParameters(
                    lnM.IntInParameters,
                    lnM.Nodes.Where(n => n.Name == "IntIn").ToList(),
                    lnVM.Nodes.Select(n => (Iec61850DataObject)n).Where(n => n.BaseName == "IntIn").ToList());
                lnM.AlmParameters = VModelToModelIec61850ModelLogicalNodeParameters(
                    lnM.AlmParameters,
                    lnM.Nodes.Where(n => n.Name == "Alm").ToList(),
                    lnVM.Nodes.Select(n => (Iec61850DataObject)n).Where(n => n.BaseName == "Alm").ToList());
                lnM.IndParameters = VModelToModelIec61850ModelLogicalNodeParameters(
                    lnM.IndParameters,
                    lnM.Nodes.Where(n => n.Name == "Ind").ToList(),
                    lnVM.Nodes.Select(n => (Iec61850DataObject)n).Where(n => n.BaseName == "Ind").ToList());
            }
            else
            {
                // Groups that are absent for the current edition are not assigned, so their stored
                // parameters keep their previous values.
                lnM.IntInParameters = VModelToModelIec61850ModelLogicalNodeParameters(
                    lnM.IntInParameters,
                    lnM.Nodes.Where(n => n.Name == "IntIn").ToList(),
                    lnVM.Nodes.Select(n => (Iec61850DataObject)n).Where(n => n.BaseName == "IntIn").ToList());
                lnM.AlmParameters = VModelToModelIec61850ModelLogicalNodeParameters(
                    lnM.AlmParameters,
                    lnM.Nodes.Where(n => n.Name == "Alm").ToList(),
                    lnVM.Nodes.Select(n => (Iec61850DataObject)n).Where(n => n.BaseName == "Alm").ToList());
                lnM.WrnParameters = VModelToModelIec61850ModelLogicalNodeParameters(
                    lnM.WrnParameters,
                    lnM.Nodes.Where(n => n.Name == "Wrn").ToList(),
                    lnVM.Nodes.Select(n => (Iec61850DataObject)n).Where(n => n.BaseName == "Wrn").ToList());
                lnM.IndParameters = VModelToModelIec61850ModelLogicalNodeParameters(
                    lnM.IndParameters,
                    lnM.Nodes.Where(n => n.Name == "Ind").ToList(),
                    lnVM.Nodes.Select(n => (Iec61850DataObject)n).Where(n => n.BaseName == "Ind").ToList());
                lnM.AnInParameters = VModelToModelIec61850ModelLogicalNodeParameters(
                    lnM.AnInParameters,
                    lnM.Nodes.Where(n => n.Name == "AnIn").ToList(),
                    lnVM.Nodes.Select(n => (Iec61850DataObject)n).Where(n => n.BaseName == "AnIn").ToList());
                lnM.AnOutParameters = VModelToModelIec61850ModelLogicalNodeParameters(
                    lnM.AnOutParameters,
                    lnM.Nodes.Where(n => n.Name == "AnOut").ToList(),
                    lnVM.Nodes.Select(n => (Iec61850DataObject)n).Where(n => n.BaseName == "AnOut").ToList());
                lnM.CntRsParameters = VModelToModelIec61850ModelLogicalNodeParameters(
                    lnM.CntRsParameters,
                    lnM.Nodes.Where(n => n.Name == "CntRs").ToList(),
                    lnVM.Nodes.Select(n => (Iec61850DataObject)n).Where(n => n.BaseName == "CntRs").ToList());
                lnM.SPCSOParameters = VModelToModelIec61850ModelLogicalNodeParameters(
                    lnM.SPCSOParameters,
                    lnM.Nodes.Where(n => n.Name == "SPCSO").ToList(),
                    lnVM.Nodes.Select(n => (Iec61850DataObject)n).Where(n => n.BaseName == "SPCSO").ToList());
                lnM.DPCSOParameters = VModelToModelIec61850ModelLogicalNodeParameters(
                    lnM.DPCSOParameters,
                    lnM.Nodes.Where(n => n.Name == "DPCSO").ToList(),
                    lnVM.Nodes.Select(n => (Iec61850DataObject)n).Where(n => n.BaseName == "DPCSO").ToList());
                lnM.ISCSOParameters = VModelToModelIec61850ModelLogicalNodeParameters(
                    lnM.ISCSOParameters,
                    lnM.Nodes.Where(n => n.Name == "ISCSO").ToList(),
                    lnVM.Nodes.Select(n => (Iec61850DataObject)n).Where(n => n.BaseName == "ISCSO").ToList());
            }
        }

        /// <summary>
        /// Maps one logical node: base fields, then the common data objects, then its own index-0
        /// data objects, then the GGIO groups.
        /// </summary>
        public override void ModelToVModelIec61850ModelLogicalNode(TIec61850ModelCDC_NodeLN lnM, Encs3mEX.ViewModel.Iec61850.LogicalNode lnVM)
        {
            // A null view-model node is skipped without touching anything.
            if (lnVM == null)
                return;
            ModelToVModelIec61850ModelLogicalNodeBase(lnM, lnVM);
            // LPHD nodes have their common block skipped, and every other node type maps both
            // blocks.
            if (lnVM.LnType != ViewModel.Iec61850.LogicalNodeType.LPHD)
                ModelToVModelIec61850Model_LogicalNodeParameters(lnM, lnVM, true);
            ModelToVModelIec61850Model_LogicalNodeParameters(lnM, lnVM, false);

            if (lnVM.LnType == ViewModel.Iec61850.LogicalNodeType.GGIO)
            {
                // For GGIO nodes, lnM must be a TIec61850ModelLN_GGIO_Settings, or the cast throws
                // an InvalidCastException.
                ModelToVModelIec61850ModelLogicalNodeGGIOParameters(
                    (TIec61850ModelLN_GGIO_Settings)lnM,
                    lnVM);


            }
        }
        /// <summary>
        /// Saves one logical node in the same order as the load side. There is no null check here,
        /// so lnVM must be set.
        /// </summary>
        public override void VModelToModelIec61850ModelLogicalNode(TIec61850ModelCDC_NodeLN lnM, Encs3mEX.ViewModel.Iec61850.LogicalNode lnVM)
        {
            VModelToModelIec61850ModelLogicalNodeBase(lnM, lnVM);
            if (lnVM.LnType != ViewModel.Iec61850.LogicalNodeType.LPHD)
                VModelToModelIec61850Model_LogicalNodeParameters(lnM, lnVM, true);
            VModelToModelIec61850Model_LogicalNodeParameters(lnM, lnVM, false);

            if (lnVM.LnType == ViewModel.Iec61850.LogicalNodeType.GGIO)
            {
                // The GGIO cast here has the same requirement as the load side: the model node
                // must be a TIec61850ModelLN_GGIO_Settings.
                VModelToModelIec61850ModelLogicalNodeGGIOParameters(
                    (TIec61850ModelLN_GGIO_Settings)lnM,
                    lnVM);
            }
        }

        #endregion

        #endregion
    }
}
