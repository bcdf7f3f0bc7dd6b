/*
 * Converts IEC 61850 and GOOSE subscriber settings between the stored device model (_model) and
 * the editable view model (_viewModel), in both directions, by overriding steps of
 * Encs3mV3V26Parser. The model-to-view methods copy fields and turn indices, byte flags and raw
 * value bytes into list items, booleans and typed values. The view-to-model methods build fresh
 * model objects and pack the values back. Enable flags of data objects and logical nodes are
 * stored as bit masks in lists of 32-bit words. Child nodes are paired by position or by name, so
 * both sides must list their children in matching order, and per-node copying is done by inherited
 * calls such as ModelToVModelIec61850ModelCDC_Node.
 */
using PeldeZa.Devices.Encs.Encs3mV2.Model;
using PeldeZa.Devices.Encs.Encs3mV2.ViewModel;
using PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850;
using PeldeZa.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace PeldeZa.Devices.Encs.Encs3mV2
{
    /// <summary>
    /// Inherits from Encs3mV3V26Parser and replaces only the conversion steps below; the _model,
    /// _viewModel and reCreate members it reads come from that base chain.
    /// </summary>
    public class Encs3mV3V27Parser : Encs3mV3V26Parser
    {


        #region model -> vmodel



        /// <summary>
        /// A missing subscriber returns early and leaves every field of device as it was. Otherwise
        /// each field is copied, byte flags become booleans and the packed VLAN word is split in
        /// two.
        /// </summary>
        public override void ModelToVModelDeviceGooseSubscriber(GooseDevice device, Theading_device heading_device)
        {
            if (heading_device.GooseSubscriber == null)
            {
                return;
            }

            device.Ied = heading_device.GooseSubscriber.Ied;
            device.Ld = heading_device.GooseSubscriber.LogicalDevice;
            device.GoCBName = heading_device.GooseSubscriber.Name;
            device.DataSet = heading_device.GooseSubscriber.DataSet;
            device.GoID = heading_device.GooseSubscriber.GooseId;
            device.ConfRev = heading_device.GooseSubscriber.ConfRev;
            // DstAddress itself is dereferenced here; only its MAC may be null, and a null MAC
            // gives a null MAC string.
            device.DstAddressAddr.MACstring = heading_device.GooseSubscriber.DstAddress.MAC?.MACstring;
            // Bits 0-11 hold the VLAN id and bits 13-15 the priority, and neither line reads bit
            // 12. Example: 0xA064 gives VLAN 0x064 (100) and priority 5.
            device.DstAddressVLAN = (ushort)(heading_device.GooseSubscriber.DstAddress.VLAN & 0xFFF); //Priority 3 bit + Vlan 12
            device.DstAddressPriority = (byte)((heading_device.GooseSubscriber.DstAddress.VLAN >> 13) & 7);
            device.DstAddressAPPID = heading_device.GooseSubscriber.DstAddress.APPID;
            // Convert.ToBoolean on a byte is true for any nonzero value, so a stored 2 loads as
            // true and is saved again as 1 by VModelToModelDeviceGooseSubscriber.
            device.IgnoreVlan = Convert.ToBoolean(heading_device.GooseSubscriber.ignorVLAN);
            device.UseSrcAddr = Convert.ToBoolean(heading_device.GooseSubscriber.useSrcAddr);
            device.SrcAddr.MACstring = heading_device.GooseSubscriber.SrcAddr.MACstring;
            device.EnableTestMode = Convert.ToBoolean(heading_device.GooseSubscriber.enableTestMode);
            device.CheckTime = Convert.ToBoolean(heading_device.GooseSubscriber.checkTime);
            device.CheckTest = Convert.ToBoolean(heading_device.GooseSubscriber.checkTest);
        }



        /// <summary>
        /// Enum-like settings are resolved by searching the view model's option lists. An index
        /// with no matching item leaves CtlModel or ControlValueType null instead of throwing.
        /// </summary>
        public override void ModelToVModelIec61850Client_Control(
            TIec61850Settings_ClientControl controlM,
            Iec61850ParameterAddressTuDouble controlVM)
        {
            controlVM.CtlModel = controlVM.ListCtlModels.Where(c => c.Index == controlM.CtlModel).FirstOrDefault();
            controlVM.Ld = controlM.Ld;
            controlVM.Object = controlM.Name;
            controlVM.ControlValueType = controlVM.ControlValueTypesList.Where(x => x.EnumIndex == controlM.valueType).FirstOrDefault();
            controlVM.ControlValuePadding = controlM.valuePadding;
            controlVM.ControlValueOn = controlM.valueOn;
            controlVM.ControlValueOff = controlM.valueOff;
            controlVM.OrCat = controlM.orCat;
            controlVM.OrIdent = controlM.orIdent;
            controlVM.CtlNum = controlM.ctlNum;
            // The check flags are handled by ModelToVModelIec61850Client_ControlCheck.
            // VModelToModelIec61850Client_Control writes Synchrocheck and Interlockcheck back into
            // a new Check object.
            ModelToVModelIec61850Client_ControlCheck(controlM.Check, controlVM);
            controlVM.Test = controlM.Test;
        }


        /// <summary>
        /// Picks the edition item whose EnumIndex equals the model's edition cast to byte and
        /// passes it to SetEdition; when nothing matches, SetEdition receives null.
        /// </summary>
        public virtual void ModelToVModelIec61850CommonStandart()
        {
            _viewModel.Iec61850Model.Common.SetEdition(_viewModel.Iec61850Model.Common.EditionsList.Where(x => x.EnumIndex == (byte)_model.Iec61850.Standart.Edition).FirstOrDefault());
        }


        /// <summary>
        /// When reCreate is set, Common is replaced by a new CommonClass before any field is
        /// filled, so nothing from the previous view survives; otherwise the existing object is
        /// updated in place. The edition is set first, before the names and the mode.
        /// </summary>
        public override void ModelToVModelIec61850Common()
        {
            if(reCreate)
            {
                _viewModel.Iec61850Model.Common = new ViewModel.Iec61850.CommonClass(_viewModel);
            }


            ModelToVModelIec61850CommonStandart();
            _viewModel.Iec61850Model.Common.IedName = _model.Iec61850.Common.IedName;
            _viewModel.Iec61850Model.Common.ApName = _model.Iec61850.Common.ApName;

            _viewModel.Iec61850Model.Common.Mode = _viewModel.Iec61850Model.Common.ListModes.Where(x => x.Index == _model.Iec61850.Common.Mode).FirstOrDefault();
            // Falls back to the first entry of ListModes; if that list is empty, Mode stays null.
            if (_viewModel.Iec61850Model.Common.Mode ==null)//value for converted devices
            {
                _viewModel.Iec61850Model.Common.Mode = _viewModel.Iec61850Model.Common.ListModes.FirstOrDefault() ;
            }
        }

       
        /// <summary>
        /// Decodes the raw byte list into whichever typed property the view node reports. A null
        /// byte list gives 0 or an empty string. Numbers are read from the first four bytes in the
        /// machine's byte order by BitConverter, which throws if fewer than four bytes are present
        /// and ignores any extra bytes. The type checks are separate ifs rather than else-ifs, so
        /// every check that is true runs.
        /// </summary>
        public override void ModelToVModelIec61850ModelCDC_NodeValue(
            TIec61850Mapping_NodeValue nodeM,
            MappingNode nodeVM)
        {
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
            if (nodeVM.IsValueString())
            {
                // String nodes whose data type is neither of these two keep their current
                // StringValue.
                if (nodeVM.DataType == MappingDataTypeEnum.VISIBLE_STRING)
                {
                    // ASCII decoding turns each byte above 0x7F into '?'.
                    nodeVM.StringValue = nodeM.Value == null ? string.Empty : Encoding.ASCII.GetString(nodeM.Value.ToArray()); ;
                }
                if (nodeVM.DataType == MappingDataTypeEnum.UNICODE_STRING)
                {
                    nodeVM.StringValue = nodeM.Value == null ? string.Empty : Encoding.UTF8.GetString(nodeM.Value.ToArray()); ;
                }
            }
        }

        /// <summary>
        /// Attributes named orCat, orIdent or ctlNum get neither step and keep whatever the view
        /// already holds. Every other attribute gets its base properties first and its mapping
        /// second.
        /// </summary>
        public override void ModelToVModelIec61850ModelCDC_NodeDA(
           TIec61850ModelCDC_NodeDA nodeM,
           Iec61850DataAttribute nodeVM)
        {
            //hardcode for send tase.2 command
            if (nodeM.Name == "orCat" || nodeM.Name == "orIdent" || nodeM.Name == "ctlNum")
            {
                return;
            }

            ModelToVModelIec61850ModelCDC_NodeBase(nodeM, nodeVM);
        
            ModelToVModelIec61850ModelCDC_MappingNode(nodeM, nodeVM);
        }

        /// <summary>
        /// The on reference is looked up with selector 0 and ValueIndex, the off reference with
        /// selector 1 and Value2Index. Each device reference is the ParentDevice of the same
        /// lookup, run a second time, or null when the lookup finds nothing.
        /// </summary>
        public override void ModelToVModelIec61850ModelCDC_Node_GGIO_SPCSO(
            TIec61850ModelCDC_SPC_Settings nodeM,
            SPC nodeVM)
        {
            nodeVM.DeviceOnRef = ModelToVModelIec61850ModelCDC_Node_GetControl(0, nodeM.ValueIndex)?.ParentDevice;
            nodeVM.ValueOnRef = ModelToVModelIec61850ModelCDC_Node_GetControl(0, nodeM.ValueIndex);
            nodeVM.DeviceOffRef = ModelToVModelIec61850ModelCDC_Node_GetControl(1, nodeM.Value2Index)?.ParentDevice;
            nodeVM.ValueOffRef = ModelToVModelIec61850ModelCDC_Node_GetControl(1, nodeM.Value2Index);
            nodeVM.TimeConfirmed = nodeM.TimeConfirmed;
        }

        /// <summary>
        /// Same mapping as the SPCSO case, applied to a double-point control.
        /// </summary>
        public override void ModelToVModelIec61850ModelCDC_Node_GGIO_DPCSO(
            TIec61850ModelCDC_DPC_Settings nodeM,
            DoublePointControl nodeVM)
        {
            nodeVM.DeviceOnRef = ModelToVModelIec61850ModelCDC_Node_GetControl(0, nodeM.ValueIndex)?.ParentDevice;
            nodeVM.ValueOnRef = ModelToVModelIec61850ModelCDC_Node_GetControl(0, nodeM.ValueIndex);
            nodeVM.DeviceOffRef = ModelToVModelIec61850ModelCDC_Node_GetControl(1, nodeM.Value2Index)?.ParentDevice;
            nodeVM.ValueOffRef = ModelToVModelIec61850ModelCDC_Node_GetControl(1, nodeM.Value2Index);
            nodeVM.TimeConfirmed = nodeM.TimeConfirmed;
        }

        /// <summary>
        /// Adds the interlocking and switching node names to the double-point mapping. They are
        /// stored here as plain names, while the reverse method takes them from the Path of the
        /// selected nodes.
        /// </summary>
        public override void ModelToVModelIec61850ModelCDC_Node_CSWI_Pos(
            TIec61850ModelCDC_DPC_Settings nodeM,
            DoublePointControl nodeVM)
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
        /// DO-specific settings are copied first, and then each model child i is handled according
        /// to bit i of the enable mask. An enabled child is matched to a view node by its name and
        /// its rank among children with the same name. A data attribute with no match is looked up
        /// as name plus Index, and inside a logical node a missing one is created with AddDO and
        /// searched for again. Any view node found is copied and enabled.
        /// </summary>
        public override void ModelToVModelIec61850ModelCDC_NodeDO(TIec61850ModelCDC_NodeDO nodeM, ModelNode nodeVM)
        {
            ModelToVModelIec61850ModelCDC_NodeDOSpecific(nodeM, nodeVM);

            // The loop runs over the model's children, so view children beyond that count are not
            // touched here.
            for (int i = 0; i < nodeM.Nodes.Count; i++)
            {
                // Word i / 32 holds the bit. C# masks a 32-bit shift count to its low five bits,
                // so >> i acts as >> (i % 32). Example: i = 37 reads bit 5 of word 1.
                if (Convert.ToBoolean((nodeM.ParametersList[i / 32] >> i) & 1))
                {
                    // Rank of this child among model children with the same name. Example: the
                    // second of three Ind children has rank 1 and maps to the second view node
                    // named Ind, or to none if the view has only one.
                    var sameNameIndex = nodeM.Nodes.Where(n => n.Name == nodeM.Nodes[i].Name).ToList().IndexOf(nodeM.Nodes[i]);
                    var sameNameNodes = nodeVM.Nodes.Where(n => n.Name == nodeM.Nodes[i].Name).ToList();         

                    ModelNode vNode = sameNameIndex < sameNameNodes.Count ? sameNameNodes[sameNameIndex] : null;
                    if (vNode != null)
                    {
                        ModelToVModelIec61850ModelCDC_Node(nodeM.Nodes[i], vNode);
                    }
                    else if (nodeM.Nodes[i].Type == TIec61850ModelCDC_NodeType.DataAttribute)
                    {
                        //папка sbo (onOf, offOf,config)
                        vNode = nodeVM.Nodes.Where(n => n.Name == $"{nodeM.Nodes[i].Name}{nodeM.Nodes[i].Index}").FirstOrDefault();
                        // The fallback name is the child name followed by its Index, so a data
                        // attribute onOf with Index 2 is looked for as onOf2.
                        if (vNode != null)
                        {
                            ModelToVModelIec61850ModelCDC_Node(nodeM.Nodes[i], vNode);
                        }
                        else
                        {
                            //вновую добавленная папка
                            if (nodeVM.Type == TypeNode.LogicalNode)
                            {
                                (nodeVM as LogicalNode).AddDO(nodeM.Nodes[i].Name);
                                // AddDO is given only the bare name, so this search again uses
                                // name plus Index. If no node with that combined name appears,
                                // vNode stays null and nothing is copied or enabled.
                                vNode = nodeVM.Nodes.Where(n => n.Name == $"{nodeM.Nodes[i].Name}{nodeM.Nodes[i].Index}").FirstOrDefault();
                                if (vNode != null)
                                {
                                    ModelToVModelIec61850ModelCDC_Node(nodeM.Nodes[i], vNode);
                                }
                            }
                        }
                    }
                    if (vNode != null)
                    {
                        vNode.Enable = true;
                    }
                }
                else
                {
                    // A disabled child is cleared by its raw position i in the view list, not by
                    // name matching, and only while i is inside that list.
                    if (i < nodeVM.Nodes.Count)
                    {
                        nodeVM.Nodes[i].Enable = false;
                    }
                }
            }
        }

        /// <summary>
        /// Edition index 0 processes seven GGIO groups; any other edition processes ten, adding
        /// Wrn, AnOut and CntRs. Each call passes the group name and its stored parameter list to
        /// the four-argument overload.
        /// </summary>
        public override void ModelToVModelIec61850ModelLogicalNodeGGIOParameters(
            TIec61850ModelLN_GGIO_Settings lnM,
            LogicalNode lnVM)
        {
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
        /// Handles one part of a logical node: its common block when isCommon is true, otherwise
        /// its own children whose Index is 0. Model and view nodes are paired only by position, so
        /// both filtered lists must keep the same order, and the model list must reach every
        /// enabled position. Only set bits enable and copy a node; clear bits leave Enable
        /// unchanged here.
        /// </summary>
        public virtual void ModelToVModelIec61850Model_LogicalNodeParameters(
        TIec61850ModelCDC_NodeLN lnM,
        LogicalNode lnVM,
        bool isCommon)
        {
            List<TIec61850ModelCDC_Node> nodesM = isCommon ? lnM.Common.Nodes : lnM.Nodes.Where(x => x.Index == 0).ToList();
            // Every view child is cast to Iec61850DataObject before filtering, so a child of any
            // other type throws InvalidCastException.
            List<Iec61850DataObject> nodesVm = lnVM.Nodes.Select(n => (Iec61850DataObject)n).Where(n => n.IsCommon == isCommon && n.Index == 0).ToList();
            List<uint> parametersList = isCommon ? lnM.Common.ParametersList : lnM.ParametersList;

            for (int i = 0; i < nodesVm.Count; i++)
            {
                // The mask needs one word for every 32 view nodes. Bit i sits in word i / 32, with
                // the shift reduced modulo 32.
                if (Convert.ToBoolean((parametersList[i / 32] >> i) & 1))
                {
                    nodesVm[i].Enable = true;
                    ModelToVModelIec61850ModelCDC_Node(nodesM[i], nodesVm[i]);
                }
            }
        }

        /// <summary>
        /// Copies the base LN fields, then the common block (skipped for LPHD), then the LN's own
        /// index-0 children, and last the GGIO groups. A GGIO node's model must be a
        /// TIec61850ModelLN_GGIO_Settings, or the cast throws.
        /// </summary>
        public override void ModelToVModelIec61850ModelLogicalNode(TIec61850ModelCDC_NodeLN lnM, LogicalNode lnVM)
        {
            if (lnVM == null)
            {
                return;// do nothing - in configuration there is no such LN
            }
            ModelToVModelIec61850ModelLogicalNodeBase(lnM, lnVM);
            if (lnVM.LnType != LogicalNodeType.LPHD)
            {
                ModelToVModelIec61850Model_LogicalNodeParameters(lnM, lnVM, true); //common parts of LN 
            }

            ModelToVModelIec61850Model_LogicalNodeParameters(lnM, lnVM, false);
             
            if (lnVM.LnType == LogicalNodeType.GGIO)
            {
                ModelToVModelIec61850ModelLogicalNodeGGIOParameters((TIec61850ModelLN_GGIO_Settings)lnM, lnVM);
            }
        }

        #endregion





        #region vmodel -> model




        /// <summary>
        /// New subscriber, destination address and MAC objects are built on every call and replace
        /// any previous subscriber in heading_device.
        /// </summary>
        public override void VModelToModelDeviceGooseSubscriber(Theading_device heading_device, GooseDevice device)
        {
            heading_device.GooseSubscriber = new TGooseSubscriber();
            heading_device.GooseSubscriber.Ied = device.Ied;
            heading_device.GooseSubscriber.LogicalDevice = device.Ld;
            heading_device.GooseSubscriber.Name = device.GoCBName;
            heading_device.GooseSubscriber.DataSet = device.DataSet;
            heading_device.GooseSubscriber.GooseId = device.GoID;
            heading_device.GooseSubscriber.ConfRev = device.ConfRev;

            heading_device.GooseSubscriber.DstAddress = new TDstAddress();
            heading_device.GooseSubscriber.DstAddress.MAC = new MAC_adr();
            heading_device.GooseSubscriber.DstAddress.MAC.MACstring = device.DstAddressAddr.MACstring;
            heading_device.GooseSubscriber.DstAddress.VLAN = device.DstAddressVLAN;
            // The priority goes into bits 13-15 by addition. Example: VLAN 100 with priority 5
            // gives 100 + 40960 = 41060 (0xA064), which ModelToVModelDeviceGooseSubscriber splits
            // back into the same two values; the round trip holds only while the VLAN id fits in
            // 12 bits.
            heading_device.GooseSubscriber.DstAddress.VLAN += (ushort)(device.DstAddressPriority << 13); //Priority 3 bit + Vlan 12
            heading_device.GooseSubscriber.DstAddress.APPID = device.DstAddressAPPID;
            // Booleans are stored as byte 1 or 0.
            heading_device.GooseSubscriber.ignorVLAN = Convert.ToByte(device.IgnoreVlan);
            heading_device.GooseSubscriber.useSrcAddr = Convert.ToByte(device.UseSrcAddr);

            heading_device.GooseSubscriber.SrcAddr = new MAC_adr();
            heading_device.GooseSubscriber.SrcAddr.MACstring = device.SrcAddr.MACstring;
            heading_device.GooseSubscriber.enableTestMode = Convert.ToByte(device.EnableTestMode);
            heading_device.GooseSubscriber.checkTime = Convert.ToByte(device.CheckTime);
            heading_device.GooseSubscriber.checkTest = Convert.ToByte(device.CheckTest);
        }


        /// <summary>
        /// A null CtlModel is saved as 0. ControlValueType is read directly, so it must be set. The
        /// check flags go into a new Check object on every call.
        /// </summary>
        public override void VModelToModelIec61850Client_Control(
            TIec61850Settings_ClientControl controlM, 
            Iec61850ParameterAddressTuDouble controlVM)
        {
            controlM.CtlModel = (byte)(controlVM.CtlModel?.Index ?? 0);
            controlM.Ld = controlVM.Ld;
            controlM.Name = controlVM.Object;
            controlM.valueType = controlVM.ControlValueType.EnumIndex;
            controlM.valuePadding = controlVM.ControlValuePadding;
            controlM.valueOn = controlVM.ControlValueOn;
            controlM.valueOff = controlVM.ControlValueOff;

            controlM.orCat = controlVM.OrCat;
            controlM.orIdent = controlVM.OrIdent;
            controlM.ctlNum = controlVM.CtlNum;

            controlM.Check = new TIec61850Settings_ControlCheck();
            controlM.Check.synchrocheck = controlVM.Synchrocheck;
            controlM.Check.interlock_check = controlVM.Interlockcheck;
            controlM.Test = controlVM.Test;
        }

        /// <summary>
        /// Replaces the edition block with one holding the view's edition index cast to
        /// Iec61850EditionEnum; the view's Edition must be non-null here.
        /// </summary>
        public virtual void VModelToModelIec61850Standart()
        {
            _model.Iec61850.Standart = new TIec61850SettingsStandart();
            _model.Iec61850.Standart.Edition = (Iec61850EditionEnum)_viewModel.Iec61850Model.Common.Edition.EnumIndex;
        }


        /// <summary>
        /// The whole IEC 61850 settings object is replaced first, because each step below writes
        /// into _model.Iec61850. The steps then fill the standard, common settings, MMS, model
        /// tree, data sets, reports and GOOSE publishers, in that order.
        /// </summary>
        public override void VModelToModelIec61850()
        {
            _model.Iec61850 = new TIec61850Settings();
            VModelToModelIec61850Standart();
            VModelToModelIec61850Common();
            VModelToModelIec61850Mms();
            VModelToModelIec61850Model();
            VModelToModelIec61850DataSets();
            VModelToModelIec61850Reports();
            VModelToModelIec61850GoosePublishers();
        }

        /// <summary>
        /// Encodes the typed view value back into bytes. Int, UInt and Float each give four bytes
        /// in the machine's byte order, and array types are stored as four zero bytes. A non-empty
        /// string is encoded as ASCII or UTF-8 and cut at its first zero byte. An empty or null
        /// string leaves the existing byte list in place, and only a null list is replaced by an
        /// empty one.
        /// </summary>
        public override void VModelToModelIec61850ModelCDC_NodeValue(
            TIec61850Mapping_NodeValue nodeM,
            MappingNode nodeVM)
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
                nodeM.Value = BitConverter.GetBytes(nodeVM.FloatValue).ToList();
            }
            if (nodeVM.IsValueArray())
            {
                nodeM.Value = new List<byte> { 0, 0, 0, 0 };
            }
            if (nodeVM.IsValueString())
            {
                if (!string.IsNullOrEmpty(nodeVM.StringValue))
                {
                    if (nodeVM.DataType == MappingDataTypeEnum.VISIBLE_STRING)
                    {
                        nodeM.Value = Encoding.ASCII.GetBytes(nodeVM.StringValue).ToList();
                    }
                    if (nodeVM.DataType == MappingDataTypeEnum.UNICODE_STRING)
                    {
                        nodeM.Value = Encoding.UTF8.GetBytes(nodeVM.StringValue).ToList();
                    }
                    // Example: "AB\0C" encodes to 41 42 00 43 and is stored as 41 42.
                    nodeM.Value = nodeM.Value.TakeWhile(x => x != 0).ToList();
                }
                if (nodeM.Value == null)
                {
                    nodeM.Value = new List<byte>();
                }
            }
        }

        /// <summary>
        /// Mirrors ModelToVModelIec61850ModelCDC_NodeDA: the same three names are skipped, and
        /// every other attribute gets its base fields and then its mapping.
        /// </summary>
        public override void VModelToModelIec61850ModelCDC_NodeDA(
           TIec61850ModelCDC_NodeDA nodeM,
           Iec61850DataAttribute nodeVM)
        {
            //hardcode for send tase.2 command
            if (nodeM.Name == "orCat" || nodeM.Name == "orIdent" || nodeM.Name == "ctlNum")
            {
                return;
            }

            VModelToModelIec61850ModelCDC_NodeBase(nodeM, nodeVM);

            VModelToModelIec61850ModelCDC_MappingNode(nodeM, nodeVM);
        }

     
        /// <summary>
        /// The enable mask is rebuilt on a new list, and a bit is added for each enabled view child
        /// at its position. Each enabled child is then paired with a model node by name and by rank
        /// among nodes with the same name. If that fails, the fallback is a data attribute whose
        /// name plus Index equals the view name.
        /// </summary>
        public override void VModelToModelIec61850ModelCDC_NodeDO(
            TIec61850ModelCDC_NodeDO nodeM, 
            Iec61850DataObject nodeVM)
        {

            //для того чтобы был пересчет адресов
            nodeM.ParametersList = new List<UInt32>();
            nodeM.ParametersList.AddRangeMask(nodeM.ParametersCount, 0);


            for (int i = 0; i < nodeVM.Nodes.Count; i++)
            {
                if (nodeVM.Nodes[i].Enable)
                {
                    // Adding the bit acts as setting it, because each position is visited once on
                    // a fresh mask. The shift count is masked to five bits, so i = 37 adds 1 << 5
                    // to word 1.
                    nodeM.ParametersList[i / 32] += (UInt32)1 << i;
                    // The DO-specific settings are written once for each enabled child, and not at
                    // all when no child is enabled.
                    VModelToModelIec61850ModelCDC_NodeDOSpecific(nodeM, nodeVM);

                    var sameNameIndex = nodeVM.Nodes.Where(n => n.Name == nodeVM.Nodes[i].Name).ToList().IndexOf(nodeVM.Nodes[i]);
                    var sameNameNodes = nodeM.Nodes.Where(n => n.Name == nodeVM.Nodes[i].Name).ToList();

                    TIec61850ModelCDC_Node mNode = sameNameIndex < sameNameNodes.Count ? sameNameNodes[sameNameIndex] : null;
                    if (mNode != null)
                    {
                        VModelToModelIec61850ModelCDC_Node(mNode, nodeVM.Nodes[i]);
                    }
                    else
                    {
                        if (nodeM.Nodes.Any(n => n.Type == TIec61850ModelCDC_NodeType.DataAttribute))
                        {
                            // Example: the view node onOf2 matches the model data attribute onOf
                            // with Index 2.
                            mNode = nodeM.Nodes.FirstOrDefault(n => n.Type == TIec61850ModelCDC_NodeType.DataAttribute && $"{n.Name}{n.Index}" == nodeVM.Nodes[i].Name);
                        }

                        if (mNode != null)
                        {
                            VModelToModelIec61850ModelCDC_Node(mNode, nodeVM.Nodes[i]);
                        }
                    }
                }
            }
        }



        /// <summary>
        /// Rebuilds the mask of the chosen part (the common block or the LN's own index-0 children)
        /// on a new list. Then, for each enabled view node, it sets that node's bit and copies it
        /// into the model node at the same position, so the view and model lists must line up one
        /// to one.
        /// </summary>
        public virtual void VModelToModelIec61850Model_LogicalNodeParameters(
        TIec61850ModelCDC_NodeLN lnM,
        LogicalNode lnVM,
        bool isCommon)
        {
            List<TIec61850ModelCDC_Node> nodesM = isCommon ? lnM.Common.Nodes : lnM.Nodes.Where(x=>x.Index == 0).ToList();
            List<Iec61850DataObject> nodesVm = lnVM.Nodes.Select(n => (Iec61850DataObject)n).Where(n => n.IsCommon == isCommon && n.Index ==0).ToList();

            if (isCommon)
            {
                lnM.Common.ParametersList = new List<uint>();
                lnM.Common.ParametersList.AddRangeMask(lnM.Common.ParametersCount, 0);
            }
            else
            {
                lnM.ParametersList = new List<uint>();
                lnM.ParametersList.AddRangeMask(lnM.ParametersCount, 0);
            }



            for (int i = 0; i < nodesVm.Count; i++)
            {
                if (nodesVm[i].Enable)
                {
                    if (isCommon)
                    {
                        lnM.Common.ParametersList[i / 32] += (UInt32)1 << i;
                    }
                    else
                    {
                        lnM.ParametersList[i / 32] += (UInt32)1 << i;
                    }
                    VModelToModelIec61850ModelCDC_Node(nodesM[i], nodesVm[i]);
                }
            }
        }

        /// <summary>
        /// Each reference is saved as its first RTU address cast to UInt16, or as 0 when the
        /// reference is unset.
        /// </summary>
        public override void VModelToModelIec61850ModelCDC_Node_GGIO_SPCSO(
            TIec61850ModelCDC_SPC_Settings nodeM,
            SPC nodeVM)
        {
            nodeM.ValueIndex = (UInt16)(nodeVM.ValueOnRef != null ? nodeVM.ValueOnRef.AddressesRtu[0] : 0);
            nodeM.Value2Index = (UInt16)(nodeVM.ValueOffRef != null ? nodeVM.ValueOffRef.AddressesRtu[0] : 0);
            nodeM.TimeConfirmed = nodeVM.TimeConfirmed;
        }

        /// <summary>
        /// Same saving rule as the SPCSO case.
        /// </summary>
        public override void VModelToModelIec61850ModelCDC_Node_GGIO_DPCSO(
            TIec61850ModelCDC_DPC_Settings nodeM,
            DoublePointControl nodeVM)
        {
            nodeM.ValueIndex = (UInt16)(nodeVM.ValueOnRef != null ? nodeVM.ValueOnRef.AddressesRtu[0] : 0);
            nodeM.Value2Index = (UInt16)(nodeVM.ValueOffRef != null ? nodeVM.ValueOffRef.AddressesRtu[0] : 0);
            nodeM.TimeConfirmed = nodeVM.TimeConfirmed;
        }
        /// <summary>
        /// The interlocking and switching names come from the Path of the selected nodes, and are
        /// null when no node is selected.
        /// </summary>
        public override void VModelToModelIec61850ModelCDC_Node_CSWI_Pos(
            TIec61850ModelCDC_DPC_Settings nodeM,
            DoublePointControl nodeVM)
        {
            nodeM.InterlockingLnName = nodeVM.InterlockingNode?.Path;
            nodeM.SwitchingLnName = nodeVM.SwitchingNode?.Path;
            nodeM.ValueIndex = (UInt16)(nodeVM.ValueOnRef != null ? nodeVM.ValueOnRef.AddressesRtu[0] : 0);
            nodeM.Value2Index = (UInt16)(nodeVM.ValueOffRef != null ? nodeVM.ValueOffRef.AddressesRtu[0] : 0);
            nodeM.TimeConfirmed = nodeVM.TimeConfirmed;
        }

        /// <summary>
        /// For each group, model children are selected by Name and view children by BaseName. The
        /// overload returns the group's new parameter list, which replaces the old one. Edition 0
        /// saves seven groups and any other edition saves ten, in the same order used when loading.
        /// </summary>
        public override void VModelToModelIec61850ModelLogicalNodeGGIOParameters(
            TIec61850ModelLN_GGIO_Settings lnM,
            LogicalNode lnVM)
        {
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
        /// Same order as ModelToVModelIec61850ModelLogicalNode: base fields, the common block
        /// except for LPHD, the LN's own children, then the GGIO groups. A GGIO model must be a
        /// TIec61850ModelLN_GGIO_Settings, or the cast throws.
        /// </summary>
        public override void VModelToModelIec61850ModelLogicalNode(TIec61850ModelCDC_NodeLN lnM, LogicalNode lnVM)
        {
            VModelToModelIec61850ModelLogicalNodeBase(lnM, lnVM);
            if (lnVM.LnType != LogicalNodeType.LPHD)
            {
                VModelToModelIec61850Model_LogicalNodeParameters(lnM, lnVM, true); //common parts of LN 
            }

            VModelToModelIec61850Model_LogicalNodeParameters(lnM, lnVM, false);

            if (lnVM.LnType == LogicalNodeType.GGIO)
            {
                VModelToModelIec61850ModelLogicalNodeGGIOParameters((TIec61850ModelLN_GGIO_Settings)lnM, lnVM);
            }
        }

        #endregion


    }
}
