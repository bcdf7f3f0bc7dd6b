/*
 * Converts parts of the Encs3mEX view model into the device model for IEC 61850. A factory maps a
 * view-model logical node to a new settings object, and three helpers handle data attributes: one
 * fills a node's mapping source and type, one encodes a constant value into bytes, and one
 * resolves a referenced parameter into RTU address indices. Support for each logical node type is
 * gated by a flag computed from the view model's SettingsVersion, so the same node can yield a
 * settings object under one version and null under another. Each settings object the factory
 * creates receives the parser's shared _model. The value-reference helper expects nodeM.Value and
 * nodeM.Settings to exist already, because it writes into both without creating them.
 */
using PeldeZa.Devices.Encs.Encs3mEX.Model;
using PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850;
using System.Collections.Generic;
using System;
using System.Linq;

#region using Model
using PeldeZa.Devices.Encs.Encs3mEX.ViewModel;
#endregion

namespace PeldeZa.Devices.Encs.Encs3mEX
{
    public partial class Encs3mEXV01Parser : Encs3mEXParser
    {
        /// <summary>
        /// Returns a new settings object for lnVM's logical node type, or null when none applies.
        /// Each type that yields an object passes a two-step test: the flag for that type must be
        /// set for the view model's SettingsVersion, and then LnType must equal that type. The
        /// first branch that passes both tests returns. Because every returning branch tests a
        /// different LnType, reordering the branches would not change the result. For example, a
        /// PTOC node under a SettingsVersion whose PTOC flag is off skips its branch, no other
        /// branch matches PTOC, and the call ends in null.
        /// </summary>
        public virtual TIec61850ModelCDC_NodeLN VModelToModelIec61850ModelLogicalNodeCreate(LogicalNode lnVM)
        {
            #region 02.LogicalNodes
            // The support flag is computed from SettingsVersion on every call and is not cached,
            // so changing the view model's version changes which types this method can produce.
            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_LPHD(this._viewModel.SettingsVersion))
            {
                // The type check is nested inside the flag test, so it only runs when the version
                // supports LPHD. If the version does not support LPHD, an LPHD node falls through
                // the remaining branches and ends in null.
                if (lnVM.LnType == LogicalNodeType.LPHD)
                {
                    return new TIec61850ModelLN_LPHD_Settings(this._model);
                }
            }

            // LLN0 is gated by its own flag, separate from LPHD's. A version can therefore produce
            // settings for one of these types and not the other.
            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_LLN0(this._viewModel.SettingsVersion))
            {
                if (lnVM.LnType == LogicalNodeType.LLN0)
                {
                    return new TIec61850ModelLN_LLN0_Settings(this._model);
                }
            }

            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_PDIF(this._viewModel.SettingsVersion))
            {
                new Exception();
            }

            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_PDIR(this._viewModel.SettingsVersion))
            {
                new Exception();
            }

            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_PDIS(this._viewModel.SettingsVersion))
            {
                new Exception();
            }

            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_PDOP(this._viewModel.SettingsVersion))
            {
                new Exception();
            }

            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_PDUP(this._viewModel.SettingsVersion))
            {
                new Exception();
            }

            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_PFRC(this._viewModel.SettingsVersion))
            {
                new Exception();
            }

            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_PHAR(this._viewModel.SettingsVersion))
            {
                new Exception();
            }

            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_PHIZ(this._viewModel.SettingsVersion))
            {
                new Exception();
            }

            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_PIOC(this._viewModel.SettingsVersion))
            {
                new Exception();
            }

            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_PMRI(this._viewModel.SettingsVersion))
            {
                new Exception();
            }

            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_PMSS(this._viewModel.SettingsVersion))
            {
                new Exception();
            }

            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_POPF(this._viewModel.SettingsVersion))
            {
                new Exception();
            }

            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_PPAM(this._viewModel.SettingsVersion))
            {
                new Exception();
            }

            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_PSCH(this._viewModel.SettingsVersion))
            {
                new Exception();
            }

            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_PSDE(this._viewModel.SettingsVersion))
            {
                new Exception();
            }

            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_PTEF(this._viewModel.SettingsVersion))
            {
                new Exception();
            }

            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_PTOC(this._viewModel.SettingsVersion))
            {
                if (lnVM.LnType == LogicalNodeType.PTOC)
                {
                    // The constructor receives the parser's shared _model, so this object belongs
                    // to the same device model as every other settings object this method creates.
                    return new TIec61850ModelLN_PTOC_Settings(this._model);
                }
            }

            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_PTOF(this._viewModel.SettingsVersion))
            {
                new Exception();
            }

            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_PTOV(this._viewModel.SettingsVersion))
            {
                new Exception();
            }

            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_PTRC(this._viewModel.SettingsVersion))
            {
                // PTRC is matched the same way as PTOC, under its own flag. Among the protection
                // types listed here, only these two return a settings object.
                if (lnVM.LnType == LogicalNodeType.PTRC)
                {
                    return new TIec61850ModelLN_PTRC_Settings(this._model);
                }
            }

            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_PTTR(this._viewModel.SettingsVersion))
            {
                new Exception();
            }

            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_PTUC(this._viewModel.SettingsVersion))
            {
                new Exception();
            }

            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_PTUV(this._viewModel.SettingsVersion))
            {
                new Exception();
            }

            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_PUPF(this._viewModel.SettingsVersion))
            {
                new Exception();
            }

            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_PTUF(this._viewModel.SettingsVersion))
            {
                new Exception();
            }

            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_PVOC(this._viewModel.SettingsVersion))
            {
                new Exception();
            }

            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_PVPH(this._viewModel.SettingsVersion))
            {
                new Exception();
            }

            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_PZSU(this._viewModel.SettingsVersion))
            {
                new Exception();
            }

            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_RDRE(this._viewModel.SettingsVersion))
            {
                new Exception();
            }

            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_RADR(this._viewModel.SettingsVersion))
            {
                new Exception();
            }

            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_RBDR(this._viewModel.SettingsVersion))
            {
                new Exception();
            }

            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_RDRS(this._viewModel.SettingsVersion))
            {
                new Exception();
            }

            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_RBRF(this._viewModel.SettingsVersion))
            {
                if (lnVM.LnType == LogicalNodeType.RBRF)
                {
                    // RBRF is the only type in this group of checks that returns a settings
                    // object. For every other type in the group, control continues to the next
                    // check.
                    return new TIec61850ModelLN_RBRF_Settings(this._model);
                }
            }

            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_RDIR(this._viewModel.SettingsVersion))
            {
                new Exception();
            }

            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_RFLO(this._viewModel.SettingsVersion))
            {
                new Exception();
            }

            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_RPSB(this._viewModel.SettingsVersion))
            {
                new Exception();
            }

            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_RREC(this._viewModel.SettingsVersion))
            {
                new Exception();
            }

            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_RSYN(this._viewModel.SettingsVersion))
            {
                new Exception();
            }

            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_CALH(this._viewModel.SettingsVersion))
            {
                new Exception();
            }

            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_CCGR(this._viewModel.SettingsVersion))
            {
                new Exception();
            }

            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_CILO(this._viewModel.SettingsVersion))
            {
                if (lnVM.LnType == LogicalNodeType.CILO)
                {
                    // Interlocking (CILO) and switch control (CSWI) are gated by separate flags. A
                    // version may therefore produce settings for either one independently of the
                    // other.
                    return new TIec61850ModelLN_CILO_Settings(this._model);
                }
            }

            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_CPOW(this._viewModel.SettingsVersion))
            {
                new Exception();
            }

            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_CSWI(this._viewModel.SettingsVersion))
            {
                if (lnVM.LnType == LogicalNodeType.CSWI)
                {
                    return new TIec61850ModelLN_CSWI_Settings(this._model);
                }
            }

            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_GAPC(this._viewModel.SettingsVersion))
            {
                new Exception();
            }

            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_GGIO(this._viewModel.SettingsVersion))
            {
                if (lnVM.LnType == LogicalNodeType.GGIO)
                {
                    // GGIO settings are created only when both the GGIO flag and the node type
                    // match. Otherwise GGIO ends in null like any type that has no settings class.
                    return new TIec61850ModelLN_GGIO_Settings(this._model);
                }
            }

            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_GSAL(this._viewModel.SettingsVersion))
            {
                new Exception();
            }

            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_IARC(this._viewModel.SettingsVersion))
            {
                new Exception();
            }

            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_IHMI(this._viewModel.SettingsVersion))
            {
                new Exception();
            }

            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_ITCI(this._viewModel.SettingsVersion))
            {
                new Exception();
            }

            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_ITMI(this._viewModel.SettingsVersion))
            {
                new Exception();
            }

            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_ANCR(this._viewModel.SettingsVersion))
            {
                new Exception();
            }

            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_ARCO(this._viewModel.SettingsVersion))
            {
                new Exception();
            }

            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_ATCC(this._viewModel.SettingsVersion))
            {
                new Exception();
            }

            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_AVCO(this._viewModel.SettingsVersion))
            {
                new Exception();
            }

            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_MDIF(this._viewModel.SettingsVersion))
            {
                new Exception();
            }

            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_MHAI(this._viewModel.SettingsVersion))
            {
                new Exception();
            }

            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_MHAN(this._viewModel.SettingsVersion))
            {
                new Exception();
            }

            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_MMTR(this._viewModel.SettingsVersion))
            {
                if (lnVM.LnType == LogicalNodeType.MMTR)
                {
                    // The four measurement types MMTR, MMXN, MMXU and MSQI each have their own
                    // flag and settings class, checked one after another. A node matches at most
                    // one of them.
                    return new TIec61850ModelLN_MMTR_Settings(this._model);
                }
            }

            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_MMXN(this._viewModel.SettingsVersion))
            {
                if (lnVM.LnType == LogicalNodeType.MMXN)
                {
                    return new TIec61850ModelLN_MMXN_Settings(this._model);
                }
            }

            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_MMXU(this._viewModel.SettingsVersion))
            {
                if (lnVM.LnType == LogicalNodeType.MMXU)
                {
                    return new TIec61850ModelLN_MMXU_Settings(this._model);
                }
            }

            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_MSQI(this._viewModel.SettingsVersion))
            {
                if (lnVM.LnType == LogicalNodeType.MSQI)
                {
                    return new TIec61850ModelLN_MSQI_Settings(this._model);
                }
            }

            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_MSTA(this._viewModel.SettingsVersion))
            {
                new Exception();
            }

            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_SARC(this._viewModel.SettingsVersion))
            {
                new Exception();
            }

            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_SIMG(this._viewModel.SettingsVersion))
            {
                new Exception();
            }

            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_SIML(this._viewModel.SettingsVersion))
            {
                new Exception();
            }

            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_SPDC(this._viewModel.SettingsVersion))
            {
                new Exception();
            }

            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_TCTR(this._viewModel.SettingsVersion))
            {
                if (lnVM.LnType == LogicalNodeType.TCTR)
                {
                    // The instrument transformer types TCTR and TVTR follow the same
                    // flag-then-type pattern. Each returns its own settings class bound to _model.
                    return new TIec61850ModelLN_TCTR_Settings(this._model);
                }
            }

            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_TVTR(this._viewModel.SettingsVersion))
            {
                if (lnVM.LnType == LogicalNodeType.TVTR)
                {
                    return new TIec61850ModelLN_TVTR_Settings(this._model);
                }
            }

            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_XCBR(this._viewModel.SettingsVersion))
            {
                if (lnVM.LnType == LogicalNodeType.XCBR)
                {
                    // Breaker (XCBR) and switch (XSWI) nodes map to distinct settings classes. A
                    // switch node never produces breaker settings, even when both flags are on.
                    return new TIec61850ModelLN_XCBR_Settings(this._model);
                }
            }

            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_XSWI(this._viewModel.SettingsVersion))
            {
                if (lnVM.LnType == LogicalNodeType.XSWI)
                {
                    return new TIec61850ModelLN_XSWI_Settings(this._model);
                }
            }

            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_YEFN(this._viewModel.SettingsVersion))
            {
                new Exception();
            }

            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_YLTC(this._viewModel.SettingsVersion))
            {
                new Exception();
            }

            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_YPSH(this._viewModel.SettingsVersion))
            {
                new Exception();
            }

            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_YPTR(this._viewModel.SettingsVersion))
            {
                new Exception();
            }

            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_ZAXN(this._viewModel.SettingsVersion))
            {
                if (lnVM.LnType == LogicalNodeType.ZAXN)
                {
                    // ZAXN and ZBAT are the last types that yield settings objects. Every check
                    // after ZBAT falls through to the final return.
                    return new TIec61850ModelLN_ZAXN_Settings(this._model);
                }
            }

            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_ZBAT(this._viewModel.SettingsVersion))
            {
                if (lnVM.LnType == LogicalNodeType.ZBAT)
                {
                    return new TIec61850ModelLN_ZBAT_Settings(this._model);
                }
            }

            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_ZBSH(this._viewModel.SettingsVersion))
            {
                new Exception();
            }

            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_ZCAB(this._viewModel.SettingsVersion))
            {
                new Exception();
            }

            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_ZCAP(this._viewModel.SettingsVersion))
            {
                new Exception();
            }

            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_ZCON(this._viewModel.SettingsVersion))
            {
                new Exception();
            }

            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_ZGEN(this._viewModel.SettingsVersion))
            {
                new Exception();
            }

            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_ZGIL(this._viewModel.SettingsVersion))
            {
                new Exception();
            }

            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_ZLIN(this._viewModel.SettingsVersion))
            {
                new Exception();
            }

            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_ZMOT(this._viewModel.SettingsVersion))
            {
                new Exception();
            }

            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_ZREA(this._viewModel.SettingsVersion))
            {
                new Exception();
            }

            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_ZRRC(this._viewModel.SettingsVersion))
            {
                new Exception();
            }

            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_ZSAR(this._viewModel.SettingsVersion))
            {
                new Exception();
            }

            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_ZTCF(this._viewModel.SettingsVersion))
            {
                new Exception();
            }

            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_ZTCR(this._viewModel.SettingsVersion))
            {
                new Exception();
            }
            #endregion

            // Reached when LnType is not one of the eighteen types that have a settings class, or
            // when that type's flag is off for the current SettingsVersion. Callers receive null
            // in both cases and must handle it.
            return null;
        }

        /// <summary>
        /// Replaces nodeM.Settings with a new mapping object and fills it from nodeVM. nodeVM must
        /// be an Iec61850DataAttribute: the explicit casts throw InvalidCastException for any other
        /// ModelNode, and a null nodeVM fails when Source is read.
        /// </summary>
        public virtual void VModelToModelIec61850ModelCDC_NodeBase(TIec61850ModelCDC_NodeDA nodeM, ModelNode nodeVM)
        {
            // Because this is a fresh object, any field not written below keeps the default value
            // of TIec61850Mapping_NodeBase, not a value left over from an earlier call.
            nodeM.Settings = new TIec61850Mapping_NodeBase();
            // Source is stored as the selected index converted to a byte. For a numeric index
            // outside 0 to 255, Convert.ToByte throws OverflowException instead of wrapping.
            nodeM.Settings.Source = Convert.ToByte(((Iec61850DataAttribute)nodeVM).Source.Index);
            // Only source index 2 takes its parameter type from the referenced value. With index 2
            // and a ValueRef, Type becomes the numeric value of the reference's ParameterType. Any
            // other index, such as 0, sets Type to 0.
            if (nodeM.Settings.Source == 2)
            {
                // When the source is 2 but there is no ValueRef, Type is never written. It keeps
                // the default value of the newly created settings object.
                if (((Iec61850DataAttribute)nodeVM).ValueRef != null)
                {
                    nodeM.Settings.Type = (byte)((Iec61850DataAttribute)nodeVM).ValueRef?.ParameterType;
                }
            }
            else
            {
                nodeM.Settings.Type = 0;
            }
        }

        /// <summary>
        /// Encodes nodeVM's constant into nodeM.Value as a byte list. The type tests are separate
        /// if statements, not an else-chain, so if more than one test reported true, the last
        /// matching assignment would win. When no test is true, nodeM.Value is left unchanged.
        /// </summary>
        public virtual void VModelToModelIec61850ModelCDC_NodeValue(TIec61850Mapping_NodeValue nodeM, MappingNode nodeVM)
        {
            if (nodeVM.IsValueInt())
            {
                // BitConverter follows the machine's byte order. On a little-endian host, if
                // IntValue is a 32-bit int, a value of 1 becomes 01 00 00 00 and -1 becomes FF FF
                // FF FF.
                nodeM.Value = BitConverter.GetBytes(nodeVM.IntValue).ToList();
            }

            if (nodeVM.IsValueUInt())
            {
                // For a 32-bit unsigned value on little-endian hardware, 258 (0x102) becomes 02 01
                // 00 00, least significant byte first.
                nodeM.Value = BitConverter.GetBytes(nodeVM.UIntValue).ToList();
            }

            if (nodeVM.IsValueFloat())
            {
                // The float is stored as its IEEE 754 bit pattern, not converted to an integer. A
                // single-precision 1.0 becomes 00 00 80 3F on little-endian hardware.
                nodeM.Value = BitConverter.GetBytes(nodeVM.FloatValue).ToList();
            }

            if (nodeVM.IsValueArray())
            {
                // Array contents are not encoded here. Four zero bytes are stored instead, which
                // keeps Value the same width as a 32-bit number.
                nodeM.Value = new List<byte>() { 0x00, 0x00, 0x00, 0x00 };
            }

            if (nodeVM.IsValueString())
            {
                // String values also get four zero bytes. This method does not encode their text.
                nodeM.Value = new List<byte>() { 0x00, 0x00, 0x00, 0x00 };
            }
        }

        /// <summary>
        /// Resolves nodeVM's referenced parameter into RTU address indices on nodeM and records
        /// that parameter's type. nodeM.Value and nodeM.Settings must already be set, because both
        /// are written through without null checks.
        /// </summary>
        public virtual void VModelToModelIec61850ModelCDC_NodeValueRef(TIec61850Mapping_Node nodeM, MappingNode nodeVM)
        {
            if (nodeVM.ValueRef == null)
            {
                // With no reference, the index becomes 0. Settings.Type and Index2 are not touched
                // in this case, so they keep whatever values they held before.
                nodeM.Value.Index = 0;
            }
            else
            {
                List<ParameterAddress> parametersAdressingFiltered = this._viewModel.ChannelsAdressing.ParametersAdressing.Where(v => (byte)v.ParameterType == nodeM.Settings.Type).ToList();

                // Only the first RTU address of the referenced parameter is used. For example,
                // addresses [17, 18] give an Index of 17. An empty AddressesRtu makes this
                // indexing throw.
                nodeM.Value.Index = nodeVM.ValueRef.AddressesRtu[0];

                // Only children of DoublePointControl or DoublePointStatus can receive a second
                // address index. For any other parent, Index2 is left as it was.
                if (nodeVM.ParentNode is DoublePointControl || nodeVM.ParentNode is DoublePointStatus)
                {
                    // Index2 is set only when the node's name begins with stVal and a second
                    // reference exists. It takes that reference's first RTU address, in the same
                    // way Index does. Otherwise Index2 keeps its previous value.
                    if (nodeVM.Name.StartsWith("stVal") && nodeVM.Value2Ref != null)
                    {
                        nodeM.Value.Index2 = nodeVM.Value2Ref.AddressesRtu[0];
                    }
                }

                // Runs after the indices are set and overwrites Type with the enum value of the
                // reference's ParameterType, replacing whatever Settings.Type held before.
                nodeM.Settings.Type = (byte)nodeVM.ValueRef.ParameterType;
            }
        }
    }
}
