/*
 * Builds the editor's IEC 61850 view model from the stored settings model, working from the model
 * down through its logical devices to their logical nodes. ModelToVModelIec61850Model is the entry
 * point and hands the settings model to ModelToVModelIec61850ModelLogicalDevices, which rebuilds
 * the device list and fills each device through ModelToVModelIec61850ModelLogicalDevice. For each
 * stored node, that method first calls the factory ModelToVModelIec61850ModelLogicalNodeCreate to
 * pick a view-model class from the node's LN_Type byte and the settings version, then copies
 * parameters with ModelToVModelIec61850ModelLogicalNode, and only then attaches the node. All four
 * levels read the class fields _model and _viewModel, and the reCreate flag decides whether
 * containers are replaced or reused.
 */
using PeldeZa.Devices.Encs.Encs3mEX.Model;
using PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850;
using System;
using System.Linq;

namespace PeldeZa.Devices.Encs.Encs3mEX
{
    public partial class Encs3mEXV01Parser : Encs3mEXParser
    {
        /// <summary>
        /// Fills an already created view-model node from its stored counterpart. It copies the base
        /// fields, then the common data objects, then the type-specific ones. A null lnVM, which
        /// the factory returns for unsupported types, makes the method a no-op, so callers can pass
        /// the factory result straight in.
        /// </summary>
        public virtual void ModelToVModelIec61850ModelLogicalNode(TIec61850ModelCDC_NodeLN lnM, LogicalNode lnVM)
        {
            // This guard is what lets ModelToVModelIec61850ModelLogicalDevice call this method
            // before it checks the factory result for null.
            if (lnVM == null)
                return;
            // The base fields are copied before any parameter pass, so the parameter passes work
            // on a node whose base state is already set.
            ModelToVModelIec61850ModelLogicalNodeBase(lnM, lnVM);

            // LPHD nodes skip the common pass entirely, so for LPHD only the type-specific pass
            // further down runs.
            if (lnVM.LnType != LogicalNodeType.LPHD)
            {
                // Every child in lnVM.Nodes is cast to Iec61850DataObject, and a child of any
                // other type throws InvalidCastException. ToList takes a snapshot, so the list
                // passed in is fixed before mapping starts. Example: a node with three data
                // objects, two flagged IsCommon, sends those two here with lnM.Common's parameters
                // and node records, and the third goes to the non-common pass.
                ModelToVModelIec61850ModelLogicalNodeParameters(lnM.Common.Parameters, lnM.Common.Nodes, lnVM.Nodes.Select(n => (Iec61850DataObject)n).Where(n => n.IsCommon).ToList());
            }
            // GGIO gets its own mapping method in place of the generic non-common pass in the else
            // branch. Every other type, LPHD included, maps lnM.Parameters and lnM.Nodes onto the
            // data objects whose IsCommon is false.
            if (lnVM.LnType == LogicalNodeType.GGIO)
            {
                // This is a direct cast, so a GGIO-typed view node whose stored record is not a
                // TIec61850ModelLN_GGIO_Settings throws InvalidCastException here.
                TIec61850ModelLN_GGIO_Settings lnGGIO = (TIec61850ModelLN_GGIO_Settings)lnM;
                ModelToVModelIec61850ModelLogicalNodeGGIOParameters(lnGGIO, lnVM);
            }
            else ModelToVModelIec61850ModelLogicalNodeParameters(lnM.Parameters, lnM.Nodes, lnVM.Nodes.Select(n => (Iec61850DataObject)n).Where(n => !n.IsCommon).ToList());
        }

        /// <summary>
        /// Factory that picks the view-model class for one stored logical node. A type is created
        /// only when two things both hold: the settings version in _viewModel.SettingsVersion
        /// supports that type, and lnM.LN_Type equals the type's enum value cast to byte. The new
        /// node gets ldVM as its parent, but the factory does not add it to any collection. Each
        /// returning branch tests a different LN_Type value, so at most one can match and the order
        /// of the checks does not change the result.
        /// </summary>
        public virtual LogicalNode ModelToVModelIec61850ModelLogicalNodeCreate(TIec61850ModelCDC_NodeLN lnM, LogicalDevice ldVM)
        {
            // Example: a record whose LN_Type equals (byte)LogicalNodeType.LPHD gives a new LPHD
            // only if IEC61850_MODEL_LN_SUPPORT_LPHD is true for the current settings version.
            // Otherwise it falls through, and unless a later branch matches, the method returns
            // null.
            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_LPHD(_viewModel.SettingsVersion) && lnM.LN_Type == (byte)LogicalNodeType.LPHD)
            {
                return new ViewModel.Iec61850.LPHD(ldVM);
            }
            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_LLN0(_viewModel.SettingsVersion) && lnM.LN_Type == (byte)LogicalNodeType.LLN0)
            {
                return new ViewModel.Iec61850.LLN0(ldVM);
            }
            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_PDIF(_viewModel.SettingsVersion))
            {
                Exception exc = new Exception();
            }
            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_PDIR(_viewModel.SettingsVersion))
            {
                Exception exc = new Exception();
            }
            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_PDIS(_viewModel.SettingsVersion))
            {
                Exception exc = new Exception();
            }
            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_PDOP(_viewModel.SettingsVersion))
            {
                Exception exc = new Exception();
            }
            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_PDUP(_viewModel.SettingsVersion))
            {
                Exception exc = new Exception();
            }
            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_PFRC(_viewModel.SettingsVersion))
            {
                Exception exc = new Exception();
            }
            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_PHAR(_viewModel.SettingsVersion))
            {
                Exception exc = new Exception();
            }
            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_PHIZ(_viewModel.SettingsVersion))
            {
                Exception exc = new Exception();
            }
            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_PIOC(_viewModel.SettingsVersion))
            {
                Exception exc = new Exception();
            }
            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_PMRI(_viewModel.SettingsVersion))
            {
                Exception exc = new Exception();
            }
            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_PMSS(_viewModel.SettingsVersion))
            {
                Exception exc = new Exception();
            }
            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_POPF(_viewModel.SettingsVersion))
            {
                Exception exc = new Exception();
            }
            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_PPAM(_viewModel.SettingsVersion))
            {
                Exception exc = new Exception();
            }
            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_PSCH(_viewModel.SettingsVersion))
            {
                Exception exc = new Exception();
            }
            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_PSDE(_viewModel.SettingsVersion))
            {
                Exception exc = new Exception();
            }
            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_PTEF(_viewModel.SettingsVersion))
            {
                Exception exc = new Exception();
            }
            // Some classes returned here are named after the type code, such as PTOC, PTRC and
            // RBRF below. Others use descriptive class names, such as SwitchController for CSWI,
            // MeterLogic for MMTR and CircuitBreakerLogic for XCBR, so search by the
            // LogicalNodeType value rather than by class name.
            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_PTOC(_viewModel.SettingsVersion) && lnM.LN_Type == (byte)LogicalNodeType.PTOC)
            {
                return new ViewModel.Iec61850.PTOC(ldVM);
            }
            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_PTOF(_viewModel.SettingsVersion))
            {
                Exception exc = new Exception();
            }
            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_PTOV(_viewModel.SettingsVersion))
            {
                Exception exc = new Exception();
            }
            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_PTRC(_viewModel.SettingsVersion) && lnM.LN_Type == (byte)LogicalNodeType.PTRC)
            {
                return new ViewModel.Iec61850.PTRC(ldVM);
            }
            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_PTTR(_viewModel.SettingsVersion))
            {
                Exception exc = new Exception();
            }
            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_PTUC(_viewModel.SettingsVersion))
            {
                Exception exc = new Exception();
            }
            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_PTUV(_viewModel.SettingsVersion))
            {
                Exception exc = new Exception();
            }
            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_PUPF(_viewModel.SettingsVersion))
            {
                Exception exc = new Exception();
            }
            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_PTUF(_viewModel.SettingsVersion))
            {
                Exception exc = new Exception();
            }
            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_PVOC(_viewModel.SettingsVersion))
            {
                Exception exc = new Exception();
            }
            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_PVPH(_viewModel.SettingsVersion))
            {
                Exception exc = new Exception();
            }
            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_PZSU(_viewModel.SettingsVersion))
            {
                Exception exc = new Exception();
            }
            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_RDRE(_viewModel.SettingsVersion))
            {
                Exception exc = new Exception();
            }
            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_RADR(_viewModel.SettingsVersion))
            {
                Exception exc = new Exception();
            }
            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_RBDR(_viewModel.SettingsVersion))
            {
                Exception exc = new Exception();
            }
            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_RDRS(_viewModel.SettingsVersion))
            {
                Exception exc = new Exception();
            }
            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_RBRF(_viewModel.SettingsVersion) && lnM.LN_Type == (byte)LogicalNodeType.RBRF)
            {
                return new ViewModel.Iec61850.RBRF(ldVM);
            }
            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_RDIR(_viewModel.SettingsVersion))
            {
                Exception exc = new Exception();
            }
            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_RFLO(_viewModel.SettingsVersion))
            {
                Exception exc = new Exception();
            }
            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_RPSB(_viewModel.SettingsVersion))
            {
                Exception exc = new Exception();
            }
            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_RREC(_viewModel.SettingsVersion))
            {
                Exception exc = new Exception();
            }
            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_RSYN(_viewModel.SettingsVersion))
            {
                Exception exc = new Exception();
            }
            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_CALH(_viewModel.SettingsVersion))
            {
                Exception exc = new Exception();
            }
            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_CCGR(_viewModel.SettingsVersion))
            {
                Exception exc = new Exception();
            }
            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_CILO(_viewModel.SettingsVersion) && lnM.LN_Type == (byte)LogicalNodeType.CILO)
            {
                return new ViewModel.Iec61850.CILO(ldVM);
            }
            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_CPOW(_viewModel.SettingsVersion))
            {
                Exception exc = new Exception();
            }
            // CSWI records become SwitchController instances, not a class named CSWI.
            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_CSWI(_viewModel.SettingsVersion) && lnM.LN_Type == (byte)LogicalNodeType.CSWI)
            {
                return new ViewModel.Iec61850.SwitchController(ldVM);
            }
            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_GAPC(_viewModel.SettingsVersion))
            {
                Exception exc = new Exception();
            }
            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_GGIO(_viewModel.SettingsVersion) && lnM.LN_Type == (byte)LogicalNodeType.GGIO)
            {
                return new ViewModel.Iec61850.GGIO(ldVM);
            }
            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_GSAL(_viewModel.SettingsVersion))
            {
                Exception exc = new Exception();
            }
            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_IARC(_viewModel.SettingsVersion))
            {
                Exception exc = new Exception();
            }
            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_IHMI(_viewModel.SettingsVersion))
            {
                Exception exc = new Exception();
            }
            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_ITCI(_viewModel.SettingsVersion))
            {
                Exception exc = new Exception();
            }
            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_ITMI(_viewModel.SettingsVersion))
            {
                Exception exc = new Exception();
            }
            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_ANCR(_viewModel.SettingsVersion))
            {
                Exception exc = new Exception();
            }
            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_ARCO(_viewModel.SettingsVersion))
            {
                Exception exc = new Exception();
            }
            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_ATCC(_viewModel.SettingsVersion))
            {
                Exception exc = new Exception();
            }
            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_AVCO(_viewModel.SettingsVersion))
            {
                Exception exc = new Exception();
            }
            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_MDIF(_viewModel.SettingsVersion))
            {
                Exception exc = new Exception();
            }
            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_MHAI(_viewModel.SettingsVersion))
            {
                Exception exc = new Exception();
            }
            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_MHAN(_viewModel.SettingsVersion))
            {
                Exception exc = new Exception();
            }
            // MMTR maps to MeterLogic, while MMXN, MMXU and MSQI below map to classes with their
            // own type names.
            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_MMTR(_viewModel.SettingsVersion) && lnM.LN_Type == (byte)LogicalNodeType.MMTR)
            {
                return new ViewModel.Iec61850.MeterLogic(ldVM);
            }
            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_MMXN(_viewModel.SettingsVersion) && lnM.LN_Type == (byte)LogicalNodeType.MMXN)
            {
                return new ViewModel.Iec61850.MMXN(ldVM);
            }
            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_MMXU(_viewModel.SettingsVersion) && lnM.LN_Type == (byte)LogicalNodeType.MMXU)
            {
                return new ViewModel.Iec61850.MMXU(ldVM);
            }
            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_MSQI(_viewModel.SettingsVersion) && lnM.LN_Type == (byte)LogicalNodeType.MSQI)
            {
                return new ViewModel.Iec61850.MSQI(ldVM);
            }
            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_MSTA(_viewModel.SettingsVersion))
            {
                Exception exc = new Exception();
            }
            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_SARC(_viewModel.SettingsVersion))
            {
                Exception exc = new Exception();
            }
            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_SIMG(_viewModel.SettingsVersion))
            {
                Exception exc = new Exception();
            }
            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_SIML(_viewModel.SettingsVersion))
            {
                Exception exc = new Exception();
            }
            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_SPDC(_viewModel.SettingsVersion))
            {
                Exception exc = new Exception();
            }
            // The XCBR, XSWI and TVTR branches return CircuitBreakerLogic, CircuitSwitchLogic and
            // VoltageTransformerLogic, while TCTR keeps its own type name.
            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_XCBR(_viewModel.SettingsVersion) && lnM.LN_Type == (byte)LogicalNodeType.XCBR)
            {
                return new ViewModel.Iec61850.CircuitBreakerLogic(ldVM);
            }
            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_XSWI(_viewModel.SettingsVersion) && lnM.LN_Type == (byte)LogicalNodeType.XSWI)
            {
                return new ViewModel.Iec61850.CircuitSwitchLogic(ldVM);
            }
            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_TCTR(_viewModel.SettingsVersion) && lnM.LN_Type == (byte)LogicalNodeType.TCTR)
            {
                return new ViewModel.Iec61850.TCTR(ldVM);
            }
            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_TVTR(_viewModel.SettingsVersion) && lnM.LN_Type == (byte)LogicalNodeType.TVTR)
            {
                return new ViewModel.Iec61850.VoltageTransformerLogic(ldVM);
            }
            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_YEFN(_viewModel.SettingsVersion))
            {
                Exception exc = new Exception();
            }
            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_YLTC(_viewModel.SettingsVersion))
            {
                Exception exc = new Exception();
            }
            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_YPSH(_viewModel.SettingsVersion))
            {
                Exception exc = new Exception();
            }
            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_YPTR(_viewModel.SettingsVersion))
            {
                Exception exc = new Exception();
            }
            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_ZAXN(_viewModel.SettingsVersion) && lnM.LN_Type == (byte)LogicalNodeType.ZAXN)
            {
                return new ViewModel.Iec61850.ZAXN(ldVM);
            }
            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_ZBAT(_viewModel.SettingsVersion) && lnM.LN_Type == (byte)LogicalNodeType.ZBAT)
            {
                return new ViewModel.Iec61850.ZBAT(ldVM);
            }
            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_ZBSH(_viewModel.SettingsVersion))
            {
                Exception exc = new Exception();
            }
            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_ZCAB(_viewModel.SettingsVersion))
            {
                Exception exc = new Exception();
            }
            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_ZCAP(_viewModel.SettingsVersion))
            {
                Exception exc = new Exception();
            }
            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_ZCON(_viewModel.SettingsVersion))
            {
                Exception exc = new Exception();
            }
            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_ZGEN(_viewModel.SettingsVersion))
            {
                Exception exc = new Exception();
            }
            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_ZGIL(_viewModel.SettingsVersion))
            {
                Exception exc = new Exception();
            }
            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_ZLIN(_viewModel.SettingsVersion))
            {
                Exception exc = new Exception();
            }
            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_ZMOT(_viewModel.SettingsVersion))
            {
                Exception exc = new Exception();
            }
            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_ZREA(_viewModel.SettingsVersion))
            {
                Exception exc = new Exception();
            }
            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_ZRRC(_viewModel.SettingsVersion))
            {
                Exception exc = new Exception();
            }
            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_ZSAR(_viewModel.SettingsVersion))
            {
                Exception exc = new Exception();
            }
            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_ZTCF(_viewModel.SettingsVersion))
            {
                Exception exc = new Exception();
            }
            if (Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_ZTCR(_viewModel.SettingsVersion))
            {
                Exception exc = new Exception();
            }

            // Reached when no supported type matches the record's LN_Type. Callers read null as
            // "skip this node": the mapping method returns at once and the device does not attach
            // it.
            return null;
        }

        /// <summary>
        /// Fills one view-model logical device from its stored record. The per-node order is
        /// create, then map parameters, then attach, so nodes are only added to a collection once
        /// they are fully populated.
        /// </summary>
        public virtual void ModelToVModelIec61850ModelLogicalDevice(TIec61850Model_LogicalDevice ldM, LogicalDevice  ldVM)
        {
            // The name is set here even though ModelToVModelIec61850ModelLogicalDevices also sets
            // it in the object initializer. That keeps this method correct when it is called
            // directly on some other LogicalDevice.
            ldVM.Name = ldM.Name;
            // Nodes are attached in the same order as ldM.ListLn, so the view keeps the stored
            // order, minus any records the factory rejects.
            foreach (TIec61850ModelCDC_NodeLN lnM in ldM.ListLn)
            {
                // ldVM is passed only as the constructor parent here, and the node is not yet in
                // ldVM.Nodes after this call.
                LogicalNode lnVM = ModelToVModelIec61850ModelLogicalNodeCreate(lnM, ldVM);
                // Safe to call with a null lnVM because the mapping method returns at once in that
                // case.
                ModelToVModelIec61850ModelLogicalNode(lnM, lnVM);
                // A node is added through its own ParentNode rather than through ldVM directly,
                // and only when the factory produced one. Example: a list of four records where
                // one type is unsupported in this settings version yields three nodes.
                if (lnVM != null)
                    lnVM.ParentNode.Nodes.Add(lnVM);
            }
        }

        /// <summary>
        /// Rebuilds the view-model list of logical devices from modelM.Ld_Settings. Each device is
        /// constructed, filled with its nodes, and only then added to the list.
        /// </summary>
        public virtual void ModelToVModelIec61850ModelLogicalDevices(TIec61850SettingsModel modelM, ModelClass modelVM)
        {
            // When reCreate is set, the list gets a fresh ObservableCollection, so anything bound
            // to the old instance stops seeing changes. Without reCreate, the existing instance is
            // kept and emptied on the next line, and bindings see the removal and the re-adds.
            if (reCreate)
                modelVM.ListLogicalDevices = new System.Collections.ObjectModel.ObservableCollection<LogicalDevice>();
            // Clear runs in both cases. On a fresh collection it does nothing, and on a reused one
            // it stops devices from a previous load being duplicated.
            modelVM.ListLogicalDevices.Clear();
            // Devices are added in the order of Ld_Settings, minus the unnamed ones.
            foreach (TIec61850Model_LogicalDevice mLD in modelM.Ld_Settings)
            {
                // Records whose Name is null or empty are skipped entirely, and none of their
                // nodes are read. Example: with three records of which two have no name, the list
                // ends with one device.
                if (!String.IsNullOrEmpty(mLD.Name))
                {
                    // Each device is tied to _viewModel.Iec61850Model, the same object that
                    // ModelToVModelIec61850Model replaces the Model of when reCreate is set.
                    LogicalDevice ldVM = new LogicalDevice(_viewModel.Iec61850Model) { Name = mLD.Name };
                    // Empties whatever nodes the LogicalDevice constructor may have added, so the
                    // device's nodes come only from ldM.ListLn.
                    ldVM.Nodes.Clear();
                    // The device is filled before it is added to the list below, so list observers
                    // never see a partly built device.
                    ModelToVModelIec61850ModelLogicalDevice(mLD, ldVM);
                    modelVM.ListLogicalDevices.Add(ldVM);
                }
            }
        }

        /// <summary>
        /// Entry point for converting the stored IEC 61850 settings into the view model. It depends
        /// on _model.Iec61850.Model and _viewModel.Iec61850Model being set before it is called.
        /// </summary>
        public virtual void ModelToVModelIec61850Model()
        {
            // With reCreate set, a new ModelClass replaces the old one before mapping. Otherwise
            // the existing ModelClass is refilled in place, and only its device list is emptied
            // and rebuilt.
            if (reCreate)
                _viewModel.Iec61850Model.Model = new ModelClass(_viewModel.Iec61850Model);
            // The reCreate value read here is read again inside
            // ModelToVModelIec61850ModelLogicalDevices. With reCreate set, both the ModelClass and
            // its device collection are new objects after the call.
            ModelToVModelIec61850ModelLogicalDevices(_model.Iec61850.Model, _viewModel.Iec61850Model.Model);
        }
}
}
