/*
 * Converts IEC 61850 items of the view model into model objects for the parser. One method picks a
 * concrete logical-node settings object, and three methods fill the mapping data of a single node.
 * Node creation depends on two inputs, the node's LnType and _viewModel.SettingsVersion, and
 * passes the shared _model into the constructor of whichever settings object it returns. The
 * mapping methods write into the model node they receive: NodeBase replaces its Settings with a
 * fresh object holding a source byte and a type byte, NodeValue encodes the typed value as a byte
 * list, and NodeValueRef turns the referenced parameter into RTU address indices and sets the type
 * byte from it. All four methods are virtual, so a derived parser can replace any single step.
 */
using PeldeZa.Devices.Encs.Encs3mV2.Model;
using PeldeZa.Devices.Encs.Encs3mV2.ViewModel;
using PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PeldeZa.Devices.Encs.Encs3mV2
{
    public partial class Encs3mV3V17Parser : Encs3mV3V16Parser
    {
        /// <summary>
        /// Chooses the model settings object for one view-model logical node by walking the known
        /// node types in a fixed sequence. Each branch that builds an object needs two things at
        /// once: the version predicate in Encs3mV3Constants must accept _viewModel.SettingsVersion,
        /// and lnVM.LnType must equal that branch's type. The first such branch returns a new
        /// settings object bound to _model. A node type with no returning branch, or one whose
        /// predicate rejects the current version, runs through every check and ends at the final
        /// return null, so callers must expect null.
        /// </summary>
        public virtual TIec61850ModelCDC_NodeLN VModelToModelIec61850ModelLogicalNodeCreate(LogicalNode lnVM)
        {
            #region IEC61850model LLN0
            // The && short-circuits, so the LnType comparison runs only after the version
            // predicate accepts. Because LnType holds a single enum value, at most one type
            // comparison in this method can be true, and the order of the branches never changes
            // which object comes back.
            if ((Model.Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_LLN0(_viewModel.SettingsVersion)) && (lnVM.LnType == LogicalNodeType.LLN0))
            {
                // The new LLN0 settings object receives the parser's shared _model in its
                // constructor, as does every other object this method returns.
                return new TIec61850ModelLN_LLN0_Settings(_model);
            }
            #endregion
            #region IEC61850model LPHD
            // Traced example: a node with LnType LPHD fails the LLN0 type test, then returns here
            // when the LPHD predicate accepts the version. If that predicate rejects the version,
            // no later branch tests for LPHD, so the call ends with null.
            if ((Model.Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_LPHD(_viewModel.SettingsVersion)) && (lnVM.LnType == LogicalNodeType.LPHD))
            {
                return new TIec61850ModelLN_LPHD_Settings(_model);
            }
            #endregion
            #region IEC61850model PDIF
            if (Model.Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_PDIF(_viewModel.SettingsVersion))
            {
                Exception _ex = new Exception();
            }
            #endregion
            #region IEC61850model PDIR
            if (Model.Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_PDIR(_viewModel.SettingsVersion))
            {
                Exception _ex = new Exception();
            }
            #endregion
            #region IEC61850model PDIS
            if (Model.Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_PDIS(_viewModel.SettingsVersion))
            {
                Exception _ex = new Exception();
            }
            #endregion
            #region IEC61850model PDOP
            if (Model.Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_PDOP(_viewModel.SettingsVersion))
            {
                Exception _ex = new Exception();
            }
            #endregion
            #region IEC61850model PDUP
            if (Model.Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_PDUP(_viewModel.SettingsVersion))
            {
                Exception _ex = new Exception();
            }
            #endregion
            #region IEC61850model PFRC
            if (Model.Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_PFRC(_viewModel.SettingsVersion))
            {
                Exception _ex = new Exception();
            }
            #endregion
            #region IEC61850model PHAR
            if (Model.Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_PHAR(_viewModel.SettingsVersion))
            {
                Exception _ex = new Exception();
            }
            #endregion
            #region IEC61850model PHIZ
            if (Model.Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_PHIZ(_viewModel.SettingsVersion))
            {
                Exception _ex = new Exception();
            }
            #endregion
            #region IEC61850model PIOC
            if (Model.Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_PIOC(_viewModel.SettingsVersion))
            {
                Exception _ex = new Exception();
            }
            #endregion
            #region IEC61850model PMRI
            if (Model.Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_PMRI(_viewModel.SettingsVersion))
            {
                Exception _ex = new Exception();
            }
            #endregion
            #region IEC61850model PMSS
            if (Model.Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_PMSS(_viewModel.SettingsVersion))
            {
                Exception _ex = new Exception();
            }
            #endregion
            #region IEC61850model POPF
            if (Model.Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_POPF(_viewModel.SettingsVersion))
            {
                Exception _ex = new Exception();
            }
            #endregion
            #region IEC61850model PPAM
            if (Model.Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_PPAM(_viewModel.SettingsVersion))
            {
                Exception _ex = new Exception();
            }
            #endregion
            #region IEC61850model PSCH
            if (Model.Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_PSCH(_viewModel.SettingsVersion))
            {
                Exception _ex = new Exception();
            }
            #endregion
            #region IEC61850model PSDE
            if (Model.Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_PSDE(_viewModel.SettingsVersion))
            {
                Exception _ex = new Exception();
            }
            #endregion
            #region IEC61850model PTEF
            if (Model.Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_PTEF(_viewModel.SettingsVersion))
            {
                Exception _ex = new Exception();
            }
            #endregion
            #region IEC61850model PTOC
            // The checks between the LPHD branch and this one return nothing, so for a PTOC node
            // the method reaches this test whatever the version predicates above returned.
            if ((Model.Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_PTOC(_viewModel.SettingsVersion)) && (lnVM.LnType == LogicalNodeType.PTOC))
            {
                return new TIec61850ModelLN_PTOC_Settings(_model);
            }
            #endregion
            #region IEC61850model PTOF
            if (Model.Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_PTOF(_viewModel.SettingsVersion))
            {
                Exception _ex = new Exception();
            }
            #endregion
            #region IEC61850model PTOV
            if (Model.Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_PTOV(_viewModel.SettingsVersion))
            {
                Exception _ex = new Exception();
            }
            #endregion
            #region IEC61850model PTRC
            // Returns the PTRC settings object only for PTRC nodes on a version whose PTRC
            // predicate holds; other node types pass through unchanged.
            if ((Model.Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_PTRC(_viewModel.SettingsVersion)) && (lnVM.LnType == LogicalNodeType.PTRC))
            {
                return new TIec61850ModelLN_PTRC_Settings(_model);
            }
            #endregion
            #region IEC61850model PTTR
            if (Model.Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_PTTR(_viewModel.SettingsVersion))
            {
                Exception _ex = new Exception();
            }
            #endregion
            #region IEC61850model PTUC
            if (Model.Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_PTUC(_viewModel.SettingsVersion))
            {
                Exception _ex = new Exception();
            }
            #endregion
            #region IEC61850model PTUV
            if (Model.Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_PTUV(_viewModel.SettingsVersion))
            {
                Exception _ex = new Exception();
            }
            #endregion
            #region IEC61850model PUPF
            if (Model.Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_PUPF(_viewModel.SettingsVersion))
            {
                Exception _ex = new Exception();
            }
            #endregion
            #region IEC61850model PTUF
            if (Model.Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_PTUF(_viewModel.SettingsVersion))
            {
                Exception _ex = new Exception();
            }
            #endregion
            #region IEC61850model PVOC
            if (Model.Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_PVOC(_viewModel.SettingsVersion))
            {
                Exception _ex = new Exception();
            }
            #endregion
            #region IEC61850model PVPH
            if (Model.Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_PVPH(_viewModel.SettingsVersion))
            {
                Exception _ex = new Exception();
            }
            #endregion
            #region IEC61850model PZSU
            if (Model.Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_PZSU(_viewModel.SettingsVersion))
            {
                Exception _ex = new Exception();
            }
            #endregion
            #region IEC61850model RDRE
            if (Model.Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_RDRE(_viewModel.SettingsVersion))
            {
                Exception _ex = new Exception();
            }
            #endregion
            #region IEC61850model RADR
            if (Model.Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_RADR(_viewModel.SettingsVersion))
            {
                Exception _ex = new Exception();
            }
            #endregion
            #region IEC61850model RBDR
            if (Model.Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_RBDR(_viewModel.SettingsVersion))
            {
                Exception _ex = new Exception();
            }
            #endregion
            #region IEC61850model RDRS
            if (Model.Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_RDRS(_viewModel.SettingsVersion))
            {
                Exception _ex = new Exception();
            }
            #endregion
            #region IEC61850model RBRF
            // RBRF is the only type in this part of the sequence that yields an object; every
            // other check near it returns nothing, whatever the node type.
            if ((Model.Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_RBRF(_viewModel.SettingsVersion)) && (lnVM.LnType == LogicalNodeType.RBRF))
            {
                return new TIec61850ModelLN_RBRF_Settings(_model);
            }
            #endregion
            #region IEC61850model RDIR
            if (Model.Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_RDIR(_viewModel.SettingsVersion))
            {
                Exception _ex = new Exception();
            }
            #endregion
            #region IEC61850model RFLO
            if (Model.Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_RFLO(_viewModel.SettingsVersion))
            {
                Exception _ex = new Exception();
            }
            #endregion
            #region IEC61850model RPSB
            if (Model.Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_RPSB(_viewModel.SettingsVersion))
            {
                Exception _ex = new Exception();
            }
            #endregion
            #region IEC61850model RREC
            if (Model.Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_RREC(_viewModel.SettingsVersion))
            {
                Exception _ex = new Exception();
            }
            #endregion
            #region IEC61850model RSYN
            if (Model.Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_RSYN(_viewModel.SettingsVersion))
            {
                Exception _ex = new Exception();
            }
            #endregion
            #region IEC61850model CALH
            if (Model.Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_CALH(_viewModel.SettingsVersion))
            {
                Exception _ex = new Exception();
            }
            #endregion
            #region IEC61850model CCGR
            if (Model.Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_CCGR(_viewModel.SettingsVersion))
            {
                Exception _ex = new Exception();
            }
            #endregion
            #region IEC61850model CILO
            // Returns the CILO settings object when both the CILO version predicate and the node
            // type match; a CILO node on a rejecting version ends at null.
            if ((Model.Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_CILO(_viewModel.SettingsVersion)) && (lnVM.LnType == LogicalNodeType.CILO))
            {
                return new TIec61850ModelLN_CILO_Settings(_model);
            }
            #endregion
            #region IEC61850model CPOW
            if (Model.Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_CPOW(_viewModel.SettingsVersion))
            {
                Exception _ex = new Exception();
            }
            #endregion
            #region IEC61850model CSWI
            // A CSWI node returns here; because no other branch compares against CSWI, a false
            // version predicate leaves null as the only possible result for that node.
            if ((Model.Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_CSWI(_viewModel.SettingsVersion)) && (lnVM.LnType == LogicalNodeType.CSWI))
            {
                return new TIec61850ModelLN_CSWI_Settings(_model);
            }
            #endregion
            #region IEC61850model GAPC
            if (Model.Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_GAPC(_viewModel.SettingsVersion))
            {
                Exception _ex = new Exception();
            }
            #endregion
            #region IEC61850model GGIO
            // GGIO nodes get their own settings object here when the version supports GGIO.
            if ((Model.Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_GGIO(_viewModel.SettingsVersion)) && (lnVM.LnType == LogicalNodeType.GGIO))
            {
                return new TIec61850ModelLN_GGIO_Settings(_model);
            }
            #endregion
            #region IEC61850model GSAL
            if (Model.Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_GSAL(_viewModel.SettingsVersion))
            {
                Exception _ex = new Exception();
            }
            #endregion
            #region IEC61850model IARC
            if (Model.Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_IARC(_viewModel.SettingsVersion))
            {
                Exception _ex = new Exception();
            }
            #endregion
            #region IEC61850model IHMI
            if (Model.Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_IHMI(_viewModel.SettingsVersion))
            {
                Exception _ex = new Exception();
            }
            #endregion
            #region IEC61850model ITCI
            if (Model.Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_ITCI(_viewModel.SettingsVersion))
            {
                Exception _ex = new Exception();
            }
            #endregion
            #region IEC61850model ITMI
            if (Model.Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_ITMI(_viewModel.SettingsVersion))
            {
                Exception _ex = new Exception();
            }
            #endregion
            #region IEC61850model ANCR
            if (Model.Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_ANCR(_viewModel.SettingsVersion))
            {
                Exception _ex = new Exception();
            }
            #endregion
            #region IEC61850model ARCO
            if (Model.Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_ARCO(_viewModel.SettingsVersion))
            {
                Exception _ex = new Exception();
            }
            #endregion
            #region IEC61850model ATCC
            if (Model.Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_ATCC(_viewModel.SettingsVersion))
            {
                Exception _ex = new Exception();
            }
            #endregion
            #region IEC61850model AVCO
            if (Model.Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_AVCO(_viewModel.SettingsVersion))
            {
                Exception _ex = new Exception();
            }
            #endregion
            #region IEC61850model MDIF
            if (Model.Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_MDIF(_viewModel.SettingsVersion))
            {
                Exception _ex = new Exception();
            }
            #endregion
            #region IEC61850model MHAI
            if (Model.Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_MHAI(_viewModel.SettingsVersion))
            {
                Exception _ex = new Exception();
            }
            #endregion
            #region IEC61850model MHAN
            if (Model.Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_MHAN(_viewModel.SettingsVersion))
            {
                Exception _ex = new Exception();
            }
            #endregion
            #region IEC61850model MMTR
            if ((Model.Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_MMTR(_viewModel.SettingsVersion)) && (lnVM.LnType == LogicalNodeType.MMTR))
            {
                // The metering group MMTR, MMXN, MMXU and MSQI is tested in turn, and each of the
                // four returns its own settings type, so a node of any of them stops at its own
                // branch.
                return new TIec61850ModelLN_MMTR_Settings(_model);
            }
            #endregion
            #region IEC61850model MMXN
            if ((Model.Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_MMXN(_viewModel.SettingsVersion)) && (lnVM.LnType == LogicalNodeType.MMXN))
            {
                return new TIec61850ModelLN_MMXN_Settings(_model);
            }
            #endregion
            #region IEC61850model MMXU
            if ((Model.Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_MMXU(_viewModel.SettingsVersion)) && (lnVM.LnType == LogicalNodeType.MMXU))
            {
                return new TIec61850ModelLN_MMXU_Settings(_model);
            }
            #endregion
            #region IEC61850model MSQI
            if ((Model.Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_MSQI(_viewModel.SettingsVersion)) && (lnVM.LnType == LogicalNodeType.MSQI))
            {
                return new TIec61850ModelLN_MSQI_Settings(_model);
            }
            #endregion
            #region IEC61850model MSTA
            if (Model.Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_MSTA(_viewModel.SettingsVersion))
            {
                Exception _ex = new Exception();
            }
            #endregion
            #region IEC61850model SARC
            if (Model.Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_SARC(_viewModel.SettingsVersion))
            {
                Exception _ex = new Exception();
            }
            #endregion
            #region IEC61850model SIMG
            if (Model.Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_SIMG(_viewModel.SettingsVersion))
            {
                Exception _ex = new Exception();
            }
            #endregion
            #region IEC61850model SIML
            if (Model.Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_SIML(_viewModel.SettingsVersion))
            {
                Exception _ex = new Exception();
            }
            #endregion
            #region IEC61850model SPDC
            if (Model.Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_SPDC(_viewModel.SettingsVersion))
            {
                Exception _ex = new Exception();
            }
            #endregion
            #region IEC61850model XCBR
            // Each of the next four branches pairs a version predicate and an LnType comparison
            // for the same node type, and builds the settings class of that type; the region label
            // above a branch does not affect which object is returned.
            if ((Model.Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_TCTR(_viewModel.SettingsVersion)) && (lnVM.LnType == LogicalNodeType.TCTR))
            {
                return new TIec61850ModelLN_TCTR_Settings(_model);
            }
            #endregion
            #region IEC61850model XSWI
            if ((Model.Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_TVTR(_viewModel.SettingsVersion)) && (lnVM.LnType == LogicalNodeType.TVTR))
            {
                return new TIec61850ModelLN_TVTR_Settings(_model);
            }
            #endregion
            #region IEC61850model TCTR
            if ((Model.Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_XCBR(_viewModel.SettingsVersion)) && (lnVM.LnType == LogicalNodeType.XCBR))
            {
                return new TIec61850ModelLN_XCBR_Settings(_model);
            }
            #endregion
            #region IEC61850model TVTR
            if ((Model.Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_XSWI(_viewModel.SettingsVersion)) && (lnVM.LnType == LogicalNodeType.XSWI))
            {
                return new TIec61850ModelLN_XSWI_Settings(_model);
            }
            #endregion
            #region IEC61850model YEFN
            if (Model.Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_YEFN(_viewModel.SettingsVersion))
            {
                Exception _ex = new Exception();
            }
            #endregion
            #region IEC61850model YLTC
            if (Model.Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_YLTC(_viewModel.SettingsVersion))
            {
                Exception _ex = new Exception();
            }
            #endregion
            #region IEC61850model YPSH
            if (Model.Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_YPSH(_viewModel.SettingsVersion))
            {
                Exception _ex = new Exception();
            }
            #endregion
            #region IEC61850model YPTR
            if (Model.Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_YPTR(_viewModel.SettingsVersion))
            {
                Exception _ex = new Exception();
            }
            #endregion
            #region IEC61850model ZAXN
            // ZAXN and ZBAT are the last types in the sequence that produce an object; every check
            // after them returns nothing.
            if ((Model.Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_ZAXN(_viewModel.SettingsVersion)) && (lnVM.LnType == LogicalNodeType.ZAXN))
            {
                return new TIec61850ModelLN_ZAXN_Settings(_model);
            }
            #endregion
            #region IEC61850model ZBAT
            if ((Model.Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_ZBAT(_viewModel.SettingsVersion)) && (lnVM.LnType == LogicalNodeType.ZBAT))
            {
                return new TIec61850ModelLN_ZBAT_Settings(_model);
            }
            #endregion
            #region IEC61850model ZBSH
            if (Model.Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_ZBSH(_viewModel.SettingsVersion))
            {
                Exception _ex = new Exception();
            }
            #endregion
            #region IEC61850model ZCAB
            if (Model.Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_ZCAB(_viewModel.SettingsVersion))
            {
                Exception _ex = new Exception();
            }
            #endregion
            #region IEC61850model ZCAP
            if (Model.Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_ZCAP(_viewModel.SettingsVersion))
            {
                Exception _ex = new Exception();
            }
            #endregion
            #region IEC61850model ZCON
            if (Model.Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_ZCON(_viewModel.SettingsVersion))
            {
                Exception _ex = new Exception();
            }
            #endregion
            #region IEC61850model ZGEN
            if (Model.Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_ZGEN(_viewModel.SettingsVersion))
            {
                Exception _ex = new Exception();
            }
            #endregion
            #region IEC61850model ZGIL
            if (Model.Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_ZGIL(_viewModel.SettingsVersion))
            {
                Exception _ex = new Exception();
            }
            #endregion
            #region IEC61850model ZLIN
            if (Model.Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_ZLIN(_viewModel.SettingsVersion))
            {
                Exception _ex = new Exception();
            }
            #endregion
            #region IEC61850model ZMOT
            if (Model.Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_ZMOT(_viewModel.SettingsVersion))
            {
                Exception _ex = new Exception();
            }
            #endregion
            #region IEC61850model ZREA
            if (Model.Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_ZREA(_viewModel.SettingsVersion))
            {
                Exception _ex = new Exception();
            }
            #endregion
            #region IEC61850model ZRRC
            if (Model.Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_ZRRC(_viewModel.SettingsVersion))
            {
                Exception _ex = new Exception();
            }
            #endregion
            #region IEC61850model ZSAR
            if (Model.Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_ZSAR(_viewModel.SettingsVersion))
            {
                Exception _ex = new Exception();
            }
            #endregion
            #region IEC61850model ZTCF
            if (Model.Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_ZTCF(_viewModel.SettingsVersion))
            {
                Exception _ex = new Exception();
            }
            #endregion
            #region IEC61850model ZTCR
            if (Model.Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_ZTCR(_viewModel.SettingsVersion))
            {
                Exception _ex = new Exception();
            }
            #endregion
            // Reached when no branch returned: the node type has no settings object here, or its
            // version predicate rejected _viewModel.SettingsVersion.
            return null;
        }
        /// <summary>
        /// Rebuilds nodeM.Settings from a view-model data attribute. nodeVM must be an
        /// Iec61850DataAttribute: the as cast yields null for any other ModelNode, and the Source
        /// access that follows then throws NullReferenceException. Any Settings object nodeM held
        /// before the call is discarded.
        /// </summary>
        public virtual void VModelToModelIec61850ModelCDC_NodeBase(TIec61850ModelCDC_NodeDA nodeM, ModelNode nodeVM)
        {
            // A fresh object is assigned first, so Source and Type never keep values from an
            // earlier conversion of the same node.
            nodeM.Settings = new TIec61850Mapping_NodeBase();

            // Convert.ToByte checks its range, so a numeric index below 0 or above 255 throws
            // OverflowException rather than wrapping into a byte.
            nodeM.Settings.Source = Convert.ToByte((nodeVM as Iec61850DataAttribute).Source.Index);

            // Any source other than 2 gets Type 0 and returns at once; for example, Source.Index 1
            // stores Source 1 and Type 0, and ValueRef is never read.
            if (nodeM.Settings.Source != 2)
            {
                nodeM.Settings.Type = 0;
                return;
            }
            else
            {
                // With source 2 and no ValueRef, Type keeps the value the freshly built Settings
                // object was constructed with.
                if ((nodeVM as Iec61850DataAttribute).ValueRef != null)
                {
                    // The null check above guarantees the nullable ParameterType has a value, so
                    // the cast to byte cannot fail on null; the enum value is narrowed to a single
                    // byte.
                    nodeM.Settings.Type = (byte)((nodeVM as Iec61850DataAttribute).ValueRef?.ParameterType);

                }
            }
        }
        /// <summary>
        /// Encodes the typed value of a mapping node into nodeM.Value. The checks are separate if
        /// statements, not else-if, so if more than one predicate were true the last matching one,
        /// in the order int, uint, float, array, string, would win. When none is true, nodeM.Value
        /// is left unchanged.
        /// </summary>
        public virtual void VModelToModelIec61850ModelCDC_NodeValue(TIec61850Mapping_NodeValue nodeM, MappingNode nodeVM)
        {
            if (nodeVM.IsValueInt())
            {// int 4
                // BitConverter writes bytes in the machine's byte order; on a little-endian
                // machine IntValue 1 becomes [1, 0, 0, 0] and -1 becomes [255, 255, 255, 255].
                nodeM.Value = BitConverter.GetBytes(nodeVM.IntValue).ToList();
            }
            if (nodeVM.IsValueUInt())
            {// uint 4
                // Each branch builds a new list with ToList, so nodeM.Value is replaced, not
                // appended to.
                nodeM.Value = BitConverter.GetBytes(nodeVM.UIntValue).ToList();
            }
            if (nodeVM.IsValueFloat())
            {// float 4
                // The float is stored as its four IEEE 754 bytes, not converted to an integer
                // first; 1.0f gives [0, 0, 128, 63] on a little-endian machine.
                nodeM.Value = BitConverter.GetBytes(nodeVM.FloatValue).ToList();
            }
            if (nodeVM.IsValueArray())
            {
                // Array values are written as four zero bytes, keeping the same length as the
                // numeric encodings.
                nodeM.Value = new List<byte>() { 0, 0, 0, 0 };
            }
            if (nodeVM.IsValueString())
            {
                // String values are written as four zero bytes as well, so no text content reaches
                // nodeM.Value.
                nodeM.Value = new List<byte>() { 0, 0, 0, 0 };
            }
        }
        /// <summary>
        /// Resolves the parameter a mapping node refers to into RTU address indices in nodeM.Value
        /// and sets the type byte. Without a ValueRef, Index becomes 0 and the method returns,
        /// leaving Index2 and Settings.Type as they were. Otherwise Index takes the first RTU
        /// address, Index2 is filled only for stVal attributes under double-point parents that have
        /// a second reference, and Settings.Type is taken from the reference's parameter type.
        /// </summary>
        public virtual void VModelToModelIec61850ModelCDC_NodeValueRef(TIec61850Mapping_Node nodeM, MappingNode nodeVM)
        {
            // Returning here keeps Settings.Type unchanged, so a type set earlier on this node
            // survives a node that has no reference.
            if (nodeVM.ValueRef is null)
            {
                nodeM.Value.Index = 0;
                return;
            }

            List<ParameterAddress> parameterAddresses = _viewModel.ChannelsAdressing.ParametersAdressing.Where(v => (byte)v.ParameterType == nodeM.Settings.Type).ToList();

            // Only the first RTU address is used; for example, AddressesRtu [12, 13] sets Index
            // 12. An empty AddressesRtu throws on the [0] access.
            nodeM.Value.Index = nodeVM.ValueRef.AddressesRtu[0];

            // Index2 is written only in the two parent cases below; for any other parent it keeps
            // its previous value.
            if (nodeVM.ParentNode is DoublePointControl dPC)
            {
                // This is a substring match, so any attribute name that contains stVal also takes
                // the second address when Value2Ref is set.
                if (nodeVM.Name.Contains("stVal") && nodeVM.Value2Ref != null) // second parameter
                {
                    nodeM.Value.Index2 = nodeVM.Value2Ref.AddressesRtu[0];
                }
            }

            // DPS parents follow the same rule as DoublePointControl: an stVal name with a
            // Value2Ref sets Index2 to the first RTU address of that second reference.
            if (nodeVM.ParentNode is DPS dPS)
            {
                if (nodeVM.Name.Contains("stVal") && nodeVM.Value2Ref != null) // second parameter
                {
                    nodeM.Value.Index2 = nodeVM.Value2Ref.AddressesRtu[0];
                }
            }

            // Set last, so after this call Settings.Type always reflects ValueRef.ParameterType
            // narrowed to a byte, replacing any type written earlier, for example by
            // VModelToModelIec61850ModelCDC_NodeBase.
            nodeM.Settings.Type = (byte)nodeVM.ValueRef.ParameterType;
        }
    }
}
