/*
 * Converts the view model of an IEC 61850 device into model objects. A logical node gets a
 * settings object chosen by its type and by what the current settings version supports. A data
 * attribute is filled in two steps: first a base settings record (source and type), then a mapping
 * value holding either literal bytes or an RTU address reference. A CSWI Pos data object stores
 * its linked node paths and its position in the TU parameter list. Shared state is `_viewModel`,
 * for the settings version and channel addressing.
 */
using PeldeZa.Devices.Enmu.Model;
using PeldeZa.Devices.Enmu.ViewModel;
using PeldeZa.Devices.Enmu.ViewModel.Iec61850;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PeldeZa.Devices.Enmu
{
    public partial class EnmuV01Parser : EnmuParser
    {
        #region LN

        /// <summary>
        /// Each branch needs both the version support flag and a matching `LnType`, and returns a
        /// new settings object built with the current settings version. For example, a PTOC node
        /// under a version whose PTOC check is false skips every branch and gets null.
        /// </summary>
        public virtual TIec61850ModelCDC_NodeLN VModelToModelIec61850ModelLogicalNodeCreate(LogicalNode lnVM)
        {


            if (EnmuConstants.IEC61850_MODEL_LN_SUPPORT_LPHD(_viewModel.SettingsVersion) && lnVM.LnType == LogicalNodeType.LPHD)
            {
                return new TIec61850ModelLN_LPHD_Settings(_viewModel.SettingsVersion);
            }

            if (EnmuConstants.IEC61850_MODEL_LN_SUPPORT_LLN0(_viewModel.SettingsVersion) && lnVM.LnType == LogicalNodeType.LLN0)
            {
                return new TIec61850ModelLN_LLN0_Settings(_viewModel.SettingsVersion);
            }

            if (EnmuConstants.IEC61850_MODEL_LN_SUPPORT_PTOC(_viewModel.SettingsVersion) && lnVM.LnType == LogicalNodeType.PTOC)
            {
                return new TIec61850ModelLN_PTOC_Settings(_viewModel.SettingsVersion);
            }

            if (EnmuConstants.IEC61850_MODEL_LN_SUPPORT_PTRC(_viewModel.SettingsVersion) && lnVM.LnType == LogicalNodeType.PTRC)
            {
                return new TIec61850ModelLN_PTRC_Settings(_viewModel.SettingsVersion);
            }

            if (EnmuConstants.IEC61850_MODEL_LN_SUPPORT_RBRF(_viewModel.SettingsVersion) && lnVM.LnType == LogicalNodeType.RBRF)
            {
                return new TIec61850ModelLN_RBRF_Settings(_viewModel.SettingsVersion);
            }

            if (EnmuConstants.IEC61850_MODEL_LN_SUPPORT_CILO(_viewModel.SettingsVersion) && lnVM.LnType == LogicalNodeType.CILO)
            {
                return new TIec61850ModelLN_CILO_Settings(_viewModel.SettingsVersion);
            }

            if (EnmuConstants.IEC61850_MODEL_LN_SUPPORT_CSWI(_viewModel.SettingsVersion) && lnVM.LnType == LogicalNodeType.CSWI)
            {
                return new TIec61850ModelLN_CSWI_Settings(_viewModel.SettingsVersion);
            }

            if (EnmuConstants.IEC61850_MODEL_LN_SUPPORT_GGIO(_viewModel.SettingsVersion) && lnVM.LnType == LogicalNodeType.GGIO)
            {
                return new TIec61850ModelLN_GGIO_Settings(_viewModel.SettingsVersion);
            }

            if (EnmuConstants.IEC61850_MODEL_LN_SUPPORT_MMTR(_viewModel.SettingsVersion) && lnVM.LnType == LogicalNodeType.MMTR)
            {
                return new TIec61850ModelLN_MMTR_Settings(_viewModel.SettingsVersion);
            }

            if (EnmuConstants.IEC61850_MODEL_LN_SUPPORT_MMXN(_viewModel.SettingsVersion) && lnVM.LnType == LogicalNodeType.MMXN)
            {
                return new TIec61850ModelLN_MMXN_Settings(_viewModel.SettingsVersion);
            }

            if (EnmuConstants.IEC61850_MODEL_LN_SUPPORT_MMXU(_viewModel.SettingsVersion) && lnVM.LnType == LogicalNodeType.MMXU)
            {
                return new TIec61850ModelLN_MMXU_Settings(_viewModel.SettingsVersion);
            }

            if (EnmuConstants.IEC61850_MODEL_LN_SUPPORT_MSQI(_viewModel.SettingsVersion) && lnVM.LnType == LogicalNodeType.MSQI)
            {
                return new TIec61850ModelLN_MSQI_Settings(_viewModel.SettingsVersion);
            }

            if (EnmuConstants.IEC61850_MODEL_LN_SUPPORT_TCTR(_viewModel.SettingsVersion) && lnVM.LnType == LogicalNodeType.TCTR)
            {
                return new TIec61850ModelLN_TCTR_Settings(_viewModel.SettingsVersion);
            }

            if (EnmuConstants.IEC61850_MODEL_LN_SUPPORT_TVTR(_viewModel.SettingsVersion) && lnVM.LnType == LogicalNodeType.TVTR)
            {
                return new TIec61850ModelLN_TVTR_Settings(_viewModel.SettingsVersion);
            }

            if (EnmuConstants.IEC61850_MODEL_LN_SUPPORT_XCBR(_viewModel.SettingsVersion) && lnVM.LnType == LogicalNodeType.XCBR)
            {
                return new TIec61850ModelLN_XCBR_Settings(_viewModel.SettingsVersion);
            }

            if (EnmuConstants.IEC61850_MODEL_LN_SUPPORT_XSWI(_viewModel.SettingsVersion) && lnVM.LnType == LogicalNodeType.XSWI)
            {
                return new TIec61850ModelLN_XSWI_Settings(_viewModel.SettingsVersion);
            }

            if (EnmuConstants.IEC61850_MODEL_LN_SUPPORT_ZAXN(_viewModel.SettingsVersion) && lnVM.LnType == LogicalNodeType.ZAXN)
            {
                return new TIec61850ModelLN_ZAXN_Settings(_viewModel.SettingsVersion);
            }

            if (EnmuConstants.IEC61850_MODEL_LN_SUPPORT_ZBAT(_viewModel.SettingsVersion) && lnVM.LnType == LogicalNodeType.ZBAT)
            {
                return new TIec61850ModelLN_ZBAT_Settings(_viewModel.SettingsVersion);
            }

            // Reached for an unlisted type or a type the settings version does not support, so
            // callers must handle null.
            return null;
        }

        #endregion

        #region DA

        /// <summary>
        /// Парсинг по доменной логике
        /// </summary>
        public virtual void VModelToModelIec61850ModelCDC_NodeBase(TIec61850ModelCDC_NodeDA nodeM, ModelNode nodeVM)
        {
            // Replaces any earlier settings, so this must run before the mapping step, which
            // writes its type into this same object.
            nodeM.Settings = new TIec61850Mapping_NodeBase();
            // Convert.ToByte throws OverflowException for an integral index outside 0–255.
            nodeM.Settings.Source = Convert.ToByte(((Iec61850DataAttribute)nodeVM).Source.Index);

            // Only source 2 keeps a parameter type; every other source forces type 0 and skips the
            // reference lookup.
            if (nodeM.Settings.Source != 2)
            {
                nodeM.Settings.Type = 0;
                return;
            }

            // With source 2 but no reference, Type keeps whatever value the freshly created
            // settings object holds.
            if (((Iec61850DataAttribute)nodeVM).ValueRef != null)
                nodeM.Settings.Type = (byte)(int)((Iec61850DataAttribute)nodeVM).ValueRef?.ParameterType;
        }

        public virtual void VModelToModelIec61850ModelCDC_NodeValue(TIec61850Mapping_NodeValue nodeM, MappingNode nodeVM)
        {
            // These checks are independent ifs, not else-ifs, so when several are true the last
            // one wins; when none is true, Value is left unchanged.
            if (nodeVM.IsValueInt())
            {
                // BitConverter uses machine byte order, so if IntValue is an int, 1 becomes
                // {1,0,0,0} on a little-endian host.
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
                // Arrays and strings carry no inline value, only a four-byte zero placeholder of
                // the same width as the numeric forms.
                nodeM.Value = new List<byte> { 0, 0, 0, 0 };
            }

            if (nodeVM.IsValueString())
            {
                nodeM.Value = new List<byte> { 0, 0, 0, 0 };
            }
        }

        public virtual void VModelToModelIec61850ModelCDC_NodeValueRef(TIec61850Mapping_Node nodeM, MappingNode nodeVM)
        {
            // Without a reference, the index is 0 and Settings.Type keeps the value set by the
            // base step.
            if (nodeVM.ValueRef == null)
            {
                nodeM.Value.Index = 0;
                return;
            }

            // Only the first RTU address is used; an empty address list throws here.
            nodeM.Value.Index = nodeVM.ValueRef.AddressesRtu[0];

            // A double-point stVal takes a second address when Value2Ref is set.
            if (nodeVM.ParentNode is DPC || nodeVM.ParentNode is DoublePointStatus)
            {
                // Contains is a case-sensitive substring test, so any name that includes "stVal"
                // qualifies; otherwise Index2 is left untouched.
                if (nodeVM.Name.Contains("stVal") && nodeVM.Value2Ref != null)
                {
                    nodeM.Value.Index2 = nodeVM.Value2Ref.AddressesRtu[0];
                }
            }

            // Overwrites the type written earlier by the base step, which is why the base step has
            // to run first.
            nodeM.Settings.Type = (byte)(int)nodeVM.ValueRef.ParameterType;
        }

        public virtual void VModelToModelIec61850ModelCDC_MappingNode(TIec61850Mapping_Node nodeM, MappingNode nodeVM)
        {
            // A new value object is created on every call, so an unhandled source type leaves it
            // empty rather than stale.
            nodeM.Value = new TIec61850Mapping_NodeValue();

            // Source types other than Value and ValueRef fall through with no mapping data.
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
            VModelToModelIec61850ModelCDC_NodeBase(nodeM, nodeVM);
            VModelToModelIec61850ModelCDC_MappingNode(nodeM, nodeVM);
        }

        #endregion

        #region DO

        /// <summary>
        /// Stores the paths of the interlocking and switching nodes, or null when they are not
        /// linked.
        /// </summary>
        public virtual void VModelToModelIec61850ModelCDC_Node_CSWI_Pos(TIec61850ModelCDC_DPC_Settings nodeM, DPC nodeVM)
        {
            nodeM.InterlockingLnName = nodeVM.InterlockingNode?.Path;
            nodeM.SwitchingLnName = nodeVM.SwitchingNode?.Path;

            if (nodeVM.ValueRef == null)
            {
                nodeM.ValueIndex = 0;
                return;
            }

            // The list is rebuilt on each call, so the index reflects the current TU parameter
            // order.
            List<ParameterAddressTuDouble> tuParameters = _viewModel.ChannelsAdressing.ParametersTu.ToList();
            // IndexOf returns -1 when the reference is absent from the list, and the ushort cast
            // turns that into 65535.
            nodeM.ValueIndex = (ushort)tuParameters.IndexOf(nodeVM.ValueRef);
        }

        public virtual void VModelToModelIec61850ModelCDC_NodeDOSpecific(TIec61850ModelCDC_NodeDO nodeM, Iec61850DataObject nodeVM)
        {
            // Only CSWI children whose name contains "Pos" get this handling; the casts throw
            // InvalidCastException if the objects are not DPC types. Every other data object is
            // left as it is.
            if (nodeVM.ParentNode is CSWI && nodeVM.Name.Contains("Pos"))
            {
                VModelToModelIec61850ModelCDC_Node_CSWI_Pos((TIec61850ModelCDC_DPC_Settings)nodeM, (DPC)nodeVM);
            }
        }
        #endregion
    }
}
