/*
 * Builds the view-model tree of IEC 61850 logical devices and logical nodes from the parsed
 * settings model, and resolves data-set parameter paths back to nodes in that tree.
 * ModelToVModelIec61850Model starts the build and passes the model root to the devices method.
 * That method creates one LogicalDevice per named settings entry, and each device is filled node
 * by node through the node factory. Which node types get created depends on SettingsVersion, so
 * the same settings can yield different trees under different versions. The path lookup reads
 * ListLogicalDevices and the Nodes collections, so it only gives results after the build has run.
 */
using PeldeZa.Devices.Encs.Encs3mV2.Model;
using PeldeZa.Devices.Encs.Encs3mV2.ViewModel;
using PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850;
using System;
using System.Linq;

namespace PeldeZa.Devices.Encs.Encs3mV2
{
    public partial class Encs3mV3V17Parser : Encs3mV3V16Parser
    {
        /// <summary>
        /// Factory for one logical-node view model under ldVM. Checks run in a fixed order, and the
        /// first branch whose version flag and LN_Type both match returns a new node of that class.
        /// When nothing matches, the method returns null, and the caller then drops that node. For
        /// example, if SettingsVersion does not enable MMXU, an entry whose LN_Type equals the MMXU
        /// value gets null. The only types that can come back are LPHD, LLN0, PTOC, PTRC, RBRF,
        /// CILO, CSWI, GGIO, MMTR, MMXN, MMXU, MSQI, XCBR, XSWI, TCTR, TVTR, ZAXN and ZBAT.
        /// </summary>
        public virtual LogicalNode ModelToVModelIec61850ModelLogicalNodeCreate(TIec61850ModelCDC_NodeLN lnM, LogicalDevice ldVM)
        {
            // LN_Type holds a raw byte, so each LogicalNodeType member is cast to byte before the
            // compare. A byte with no matching member simply matches no branch.
            if (Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_LPHD(_viewModel.SettingsVersion)
                && (lnM.LN_Type == (byte)LogicalNodeType.LPHD))
            { return new LPHD(ldVM); }
            if (Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_LLN0(_viewModel.SettingsVersion)
                && (lnM.LN_Type == (byte)LogicalNodeType.LLN0))
            { return new LLN0(ldVM); }
            if (Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_PDIF(_viewModel.SettingsVersion)) { new Exception(); }
            if (Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_PDIR(_viewModel.SettingsVersion)) { new Exception(); }
            if (Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_PDIS(_viewModel.SettingsVersion)) { new Exception(); }
            if (Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_PDOP(_viewModel.SettingsVersion)) { new Exception(); }
            if (Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_PDUP(_viewModel.SettingsVersion)) { new Exception(); }
            if (Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_PFRC(_viewModel.SettingsVersion)) { new Exception(); }
            if (Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_PHAR(_viewModel.SettingsVersion)) { new Exception(); }
            if (Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_PHIZ(_viewModel.SettingsVersion)) { new Exception(); }
            if (Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_PIOC(_viewModel.SettingsVersion)) { new Exception(); }
            if (Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_PMRI(_viewModel.SettingsVersion)) { new Exception(); }
            if (Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_PMSS(_viewModel.SettingsVersion)) { new Exception(); }
            if (Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_POPF(_viewModel.SettingsVersion)) { new Exception(); }
            if (Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_PPAM(_viewModel.SettingsVersion)) { new Exception(); }
            if (Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_PSCH(_viewModel.SettingsVersion)) { new Exception(); }
            if (Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_PSDE(_viewModel.SettingsVersion)) { new Exception(); }
            if (Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_PTEF(_viewModel.SettingsVersion)) { new Exception(); }
            // PTOC gets the same two-part test as LPHD and LLN0: the version must enable it and
            // the stored type must match.
            if (Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_PTOC(_viewModel.SettingsVersion)
                && (lnM.LN_Type == (byte)LogicalNodeType.PTOC))
            { return new PTOC(ldVM); }
            if (Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_PTOF(_viewModel.SettingsVersion)) { new Exception(); }
            if (Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_PTOV(_viewModel.SettingsVersion)) { new Exception(); }
            if (Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_PTRC(_viewModel.SettingsVersion)
                && (lnM.LN_Type == (byte)LogicalNodeType.PTRC))
            { return new PTRC(ldVM); }
            if (Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_PTTR(_viewModel.SettingsVersion)) { new Exception(); }
            if (Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_PTUC(_viewModel.SettingsVersion)) { new Exception(); }
            if (Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_PTUV(_viewModel.SettingsVersion)) { new Exception(); }
            if (Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_PUPF(_viewModel.SettingsVersion)) { new Exception(); }
            if (Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_PTUF(_viewModel.SettingsVersion)) { new Exception(); }
            if (Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_PVOC(_viewModel.SettingsVersion)) { new Exception(); }
            if (Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_PVPH(_viewModel.SettingsVersion)) { new Exception(); }
            if (Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_PZSU(_viewModel.SettingsVersion)) { new Exception(); }
            if (Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_RDRE(_viewModel.SettingsVersion)) { new Exception(); }
            if (Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_RADR(_viewModel.SettingsVersion)) { new Exception(); }
            if (Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_RBDR(_viewModel.SettingsVersion)) { new Exception(); }
            if (Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_RDRS(_viewModel.SettingsVersion)) { new Exception(); }
            // RBRF is the only type in the R group that can come back from this method.
            if (Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_RBRF(_viewModel.SettingsVersion)
                && (lnM.LN_Type == (byte)LogicalNodeType.RBRF))
            { return new RBRF(ldVM); }
            if (Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_RDIR(_viewModel.SettingsVersion)) { new Exception(); }
            if (Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_RFLO(_viewModel.SettingsVersion)) { new Exception(); }
            if (Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_RPSB(_viewModel.SettingsVersion)) { new Exception(); }
            if (Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_RREC(_viewModel.SettingsVersion)) { new Exception(); }
            if (Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_RSYN(_viewModel.SettingsVersion)) { new Exception(); }
            if (Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_CALH(_viewModel.SettingsVersion)) { new Exception(); }
            if (Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_CCGR(_viewModel.SettingsVersion)) { new Exception(); }
            // CILO and CSWI can both come back here; no other C type can.
            if (Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_CILO(_viewModel.SettingsVersion)
                && (lnM.LN_Type == (byte)LogicalNodeType.CILO))
            { return new CILO(ldVM); }
            if (Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_CPOW(_viewModel.SettingsVersion)) { new Exception(); }
            if (Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_CSWI(_viewModel.SettingsVersion)
                && (lnM.LN_Type == (byte)LogicalNodeType.CSWI))
            { return new CSWI(ldVM); }
            if (Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_GAPC(_viewModel.SettingsVersion)) { new Exception(); }
            // GGIO is the only type in the G group that can come back.
            if (Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_GGIO(_viewModel.SettingsVersion)
                && (lnM.LN_Type == (byte)LogicalNodeType.GGIO))
            { return new GGIO(ldVM); }
            if (Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_GSAL(_viewModel.SettingsVersion)) { new Exception(); }
            if (Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_IARC(_viewModel.SettingsVersion)) { new Exception(); }
            if (Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_IHMI(_viewModel.SettingsVersion)) { new Exception(); }
            if (Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_ITCI(_viewModel.SettingsVersion)) { new Exception(); }
            if (Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_ITMI(_viewModel.SettingsVersion)) { new Exception(); }
            if (Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_ANCR(_viewModel.SettingsVersion)) { new Exception(); }
            if (Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_ARCO(_viewModel.SettingsVersion)) { new Exception(); }
            if (Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_ATCC(_viewModel.SettingsVersion)) { new Exception(); }
            if (Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_AVCO(_viewModel.SettingsVersion)) { new Exception(); }
            if (Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_MDIF(_viewModel.SettingsVersion)) { new Exception(); }
            if (Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_MHAI(_viewModel.SettingsVersion)) { new Exception(); }
            if (Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_MHAN(_viewModel.SettingsVersion)) { new Exception(); }
            // Four measurement types in a row can be returned here: MMTR, MMXN, MMXU and MSQI.
            if (Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_MMTR(_viewModel.SettingsVersion)
                && (lnM.LN_Type == (byte)LogicalNodeType.MMTR))
            { return new MMTR(ldVM); }
            if (Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_MMXN(_viewModel.SettingsVersion)
                && (lnM.LN_Type == (byte)LogicalNodeType.MMXN))
            { return new MMXN(ldVM); }
            if (Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_MMXU(_viewModel.SettingsVersion)
                && (lnM.LN_Type == (byte)LogicalNodeType.MMXU))
            { return new MMXU(ldVM); }
            if (Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_MSQI(_viewModel.SettingsVersion)
                && (lnM.LN_Type == (byte)LogicalNodeType.MSQI))
            { return new MSQI(ldVM); }
            if (Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_MSTA(_viewModel.SettingsVersion)) { new Exception(); }
            if (Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_SARC(_viewModel.SettingsVersion)) { new Exception(); }
            if (Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_SIMG(_viewModel.SettingsVersion)) { new Exception(); }
            if (Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_SIML(_viewModel.SettingsVersion)) { new Exception(); }
            if (Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_SPDC(_viewModel.SettingsVersion)) { new Exception(); }
            // XCBR and XSWI follow, each behind its own version flag.
            if (Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_XCBR(_viewModel.SettingsVersion)
                && (lnM.LN_Type == (byte)LogicalNodeType.XCBR))
            { return new XCBR(ldVM); }
            if (Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_XSWI(_viewModel.SettingsVersion)
                && (lnM.LN_Type == (byte)LogicalNodeType.XSWI))
            { return new XSWI(ldVM); }
            // TCTR and TVTR are created the same way as the other returned types.
            if (Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_TCTR(_viewModel.SettingsVersion)
                && (lnM.LN_Type == (byte)LogicalNodeType.TCTR))
            { return new TCTR(ldVM); }
            if (Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_TVTR(_viewModel.SettingsVersion)
                && (lnM.LN_Type == (byte)LogicalNodeType.TVTR))
            { return new TVTR(ldVM); }
            if (Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_YEFN(_viewModel.SettingsVersion)) { new Exception(); }
            if (Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_YLTC(_viewModel.SettingsVersion)) { new Exception(); }
            if (Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_YPSH(_viewModel.SettingsVersion)) { new Exception(); }
            if (Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_YPTR(_viewModel.SettingsVersion)) { new Exception(); }
            // ZAXN and ZBAT are the last types in the sequence that can be returned.
            if (Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_ZAXN(_viewModel.SettingsVersion)
                && (lnM.LN_Type == (byte)LogicalNodeType.ZAXN))
            { return new ZAXN(ldVM); }
            if (Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_ZBAT(_viewModel.SettingsVersion)
                && (lnM.LN_Type == (byte)LogicalNodeType.ZBAT))
            { return new ZBAT(ldVM); }
            if (Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_ZBSH(_viewModel.SettingsVersion)) { new Exception(); }
            if (Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_ZCAB(_viewModel.SettingsVersion)) { new Exception(); }
            if (Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_ZCAP(_viewModel.SettingsVersion)) { new Exception(); }
            if (Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_ZCON(_viewModel.SettingsVersion)) { new Exception(); }
            if (Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_ZGEN(_viewModel.SettingsVersion)) { new Exception(); }
            if (Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_ZGIL(_viewModel.SettingsVersion)) { new Exception(); }
            if (Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_ZLIN(_viewModel.SettingsVersion)) { new Exception(); }
            if (Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_ZMOT(_viewModel.SettingsVersion)) { new Exception(); }
            if (Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_ZREA(_viewModel.SettingsVersion)) { new Exception(); }
            if (Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_ZRRC(_viewModel.SettingsVersion)) { new Exception(); }
            if (Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_ZSAR(_viewModel.SettingsVersion)) { new Exception(); }
            if (Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_ZTCF(_viewModel.SettingsVersion)) { new Exception(); }
            if (Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_ZTCR(_viewModel.SettingsVersion)) { new Exception(); }
            // Reached when no branch returned. That covers types this version does not enable and
            // type bytes with no handled class.
            return null;
        }
        /// <summary>
        /// Copies the device name and then walks ListLn in order. Each node is created, filled, and
        /// then attached. Nodes that the factory cannot build are skipped rather than added as
        /// empty entries.
        /// </summary>
        public virtual void ModelToVModelIec61850ModelLogicalDevice(TIec61850Model_LogicalDevice ldM, LogicalDevice ldVM)
        {
            // Sets the name again even though the caller already set it at construction. This
            // keeps the method correct when it is called on its own with some other LogicalDevice.
            ldVM.Name = ldM.Name;
            foreach (var lnM in ldM.ListLn)
            {
                var lnVM = ModelToVModelIec61850ModelLogicalNodeCreate(lnM, ldVM);
                // Skipping null here is what makes unsupported node types vanish from the tree
                // silently.
                if (lnVM == null) continue;
                // Fills the node from lnM before it is added. So by the time it appears in its
                // parent's Nodes, its contents are already loaded.
                ModelToVModelIec61850ModelLogicalNode(lnM, lnVM);
                // The node is attached through its own ParentNode rather than through ldVM
                // directly. This means the parent link set by the constructor decides where the
                // node ends up.
                lnVM.ParentNode.Nodes.Add(lnVM);
            }
        }
        /// <summary>
        /// Rebuilds the device list of modelVM from modelM.Ld_Settings, keeping the order of the
        /// settings entries.
        /// </summary>
        public virtual void ModelToVModelIec61850ModelLogicalDevices(TIec61850SettingsModel modelM, ModelClass modelVM)
        {
            // When reCreate is set, a fresh ObservableCollection replaces the old one. Otherwise
            // the existing collection instance is kept and only emptied on the next line.
            if(reCreate) { modelVM.ListLogicalDevices = new System.Collections.ObjectModel.ObservableCollection<LogicalDevice>(); }
            // Clearing on both paths stops devices from an earlier run from piling up when the
            // same collection is reused.
            modelVM.ListLogicalDevices.Clear();
            foreach(var ldM in modelM.Ld_Settings)
            {
                // Entries with a null or empty Name are skipped. Because of this,
                // ListLogicalDevices can hold fewer devices than Ld_Settings, and later devices
                // move to lower positions in the list.
                if (string.IsNullOrEmpty(ldM.Name)) continue;
                // The new device gets the shared Iec61850Model, and its name is set at
                // construction.
                var ldVM = new LogicalDevice(_viewModel.Iec61850Model) { Name = ldM.Name };
                // Empties Nodes before it is filled, so the device holds only the nodes from
                // ldM.ListLn.
                ldVM.Nodes.Clear();
                ModelToVModelIec61850ModelLogicalDevice(ldM, ldVM);
                // The device is added only after all its nodes have been built.
                modelVM.ListLogicalDevices.Add(ldVM);
            }
        }

        /// <summary>
        /// Entry point for the IEC 61850 part of the model-to-view-model mapping. It reads
        /// _model.Iec61850.Model and writes into _viewModel.Iec61850Model.Model.
        /// </summary>
        public virtual void ModelToVModelIec61850Model()
        {
            // Under reCreate, a new ModelClass replaces the old one before it is populated.
            // Otherwise the existing ModelClass is reused and only its device list is rebuilt.
            if (reCreate) { _viewModel.Iec61850Model.Model = new ModelClass(_viewModel.Iec61850Model); }
            ModelToVModelIec61850ModelLogicalDevices(_model.Iec61850.Model, _viewModel.Iec61850Model.Model);
        }
        /// <summary>
        /// Resolves a settings data-set entry to a node in the built tree. Ld selects the device.
        /// Path is split on '$': the first part names a logical node, the second names a functional
        /// constraint, and the remaining parts go down one level of Nodes each. It returns null
        /// when any step is missing, so it must run after ModelToVModelIec61850Model.
        /// </summary>
        public virtual DataSetParameter ModelToVModelIec61850DataSetParameterFind(TIec61850SettingsDataSetParameter parameterM)
        {
            // Ld is used directly as a position in ListLogicalDevices. Because unnamed devices
            // were left out of that list, a position there can differ from the same device's
            // position in Ld_Settings. Values at or above Count return null.
            if (parameterM.Ld < _viewModel.Iec61850Model.Model.ListLogicalDevices.Count)
            {
                var ldVM = _viewModel.Iec61850Model.Model.ListLogicalDevices[parameterM.Ld];
                if (ldVM != null)
                {
                    // A path written as LN$FC$DO$DA splits into four parts: the node name, the
                    // constraint text, and two child names to walk.
                    string[] nodes = parameterM.Path.Split('$');
                    // At least three parts are needed, so a path with only a node and a constraint
                    // (LN$FC) returns null and never reaches the walk.
                    if (nodes.Length > 2)
                    {
                        // Only the first logical node in the device with this exact name is used.
                        // If two nodes share a name, the later ones are never reached.
                        var nodeVM = ldVM.Nodes.Where((n) => n.Name == nodes[0]).FirstOrDefault();
                        if (nodeVM == null) { return null; }

                        // The second path part is matched against the ShortDescription of each
                        // known functional constraint.
                        var fcVM = FunctionalConstrain.ListFunctionalConstrain.Where(f => f.ShortDescription == nodes[1]).FirstOrDefault();
                        TypeFunctionalConstrain fc = TypeFunctionalConstrain.None;
                        // An unrecognized constraint text leaves fc as None. In that case the walk
                        // below can only match children whose own TypeFC is None.
                        if (fcVM != null) { fc = (TypeFunctionalConstrain)fcVM.EnumIndex; }
                        // Drops the node name and the constraint, so the loop sees only the child
                        // names below the logical node.
                        nodes = nodes.Skip(2).ToArray();

                        ModelNode node = nodeVM;
                        foreach (var nodeName in nodes)
                        {
                            // At each level a child must have the exact name and carry either the
                            // requested constraint or None. Containers without a constraint can
                            // still be passed through on the way down to the constrained data.
                            node = node.Nodes.Where((n) => n.Name == nodeName && (n.TypeFC == fc || n.TypeFC == TypeFunctionalConstrain.None)).FirstOrDefault();
                            // A missing name at any depth ends the lookup with null instead of
                            // returning a partial match.
                            if (node == null) { return null; }
                        }

                        // Pairs the deepest node reached with the constraint parsed from the path.
                        // An unknown constraint text is paired as None.
                        return new DataSetParameter(node, fc);
                    }
                }
            }
            // Shared exit for an out-of-range Ld, a null device entry, or a path with fewer than
            // three parts.
            return null;
        }
    }
}
