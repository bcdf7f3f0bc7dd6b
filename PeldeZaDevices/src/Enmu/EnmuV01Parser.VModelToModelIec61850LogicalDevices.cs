/*
 * Copies the IEC 61850 part of the editing view model into the device settings model: logical
 * devices with their logical nodes and data objects, then data sets, report optional fields and
 * trigger options. Logical devices are rebuilt from scratch, and each logical node is created and
 * then filled. Each enabled data object or attribute sets the bit at its position in its parent's
 * Parameters mask, and its own children are filled by recursion. That recursion passes between the
 * data object method and the node dispatcher. Data sets refer to logical devices by their index in
 * the data set's ListLd, and an index that is not found becomes 0.
 */
using System;
using System.Linq;
using System.Collections.Generic;

namespace PeldeZa.Devices.Enmu
{
    public partial class EnmuV01Parser : EnmuParser
    {

        /// <summary>
        /// Walks the view-model children by position, so child i maps to bit i of nodeM.Parameters;
        /// for example, enabled children at 0 and 2 add 1 and 4. Disabled children add no bit and
        /// are not descended into. The specific hook runs once for each enabled child, before that
        /// child is matched.
        /// </summary>
        public virtual void VModelToModelIec61850ModelCDC_NodeDO(Model.TIec61850ModelCDC_NodeDO nodeM, ViewModel.Iec61850.Iec61850DataObject nodeVM)
        {
            for (int i = 0; i < nodeVM.Nodes.Count; i++)
            {
                if (nodeVM.Nodes[i].Enable)
                {

                    nodeM.Parameters += ((uint)1 << i);
                    VModelToModelIec61850ModelCDC_NodeDOSpecific(nodeM, nodeVM);



                    // The model child is matched by name, not by position, so the two child lists
                    // may be in a different order.
                    Model.TIec61850ModelCDC_Node node = nodeM.Nodes.Where(n => (n.Name == nodeVM.Nodes[i].Name)).FirstOrDefault();
                    if (node != null)
                    {
                        VModelToModelIec61850ModelCDC_Node(node, nodeVM.Nodes[i]);
                    }
                    else
                    {
                        //For MX
                        if (nodeM.Type == Model.TIec61850ModelCDC_NodeTypeEnum.DO)
                        {
                            // Indexed children are also tried under their name followed by their
                            // index, so a view-model name such as "Ind3" matches a model node with
                            // Name "Ind" and Index 3.
                            node = nodeM.Nodes.Where(n => ($"{n.Name}{n.Index}" == nodeVM.Nodes[i].Name)).FirstOrDefault();
                        }

                        if (node != null)
                        {
                            VModelToModelIec61850ModelCDC_Node(node, nodeVM.Nodes[i]);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sends a node to the data attribute or data object mapper according to the model node's
        /// Type, and casts the view-model node to match; a node of any other type is left
        /// unchanged. A view-model node of a different kind than the model node makes the cast
        /// throw.
        /// </summary>
        public virtual void VModelToModelIec61850ModelCDC_Node(Model.TIec61850ModelCDC_Node nodeM, ViewModel.Iec61850.ModelNode nodeVM)
        {
            if (nodeM.Type == Model.TIec61850ModelCDC_NodeTypeEnum.DA)
            {
                VModelToModelIec61850ModelCDC_NodeDA((Model.TIec61850ModelCDC_NodeDA)nodeM, (ViewModel.Iec61850.Iec61850DataAttribute)nodeVM);
            }
            else if (nodeM.Type == Model.TIec61850ModelCDC_NodeTypeEnum.DO)
            {
                VModelToModelIec61850ModelCDC_NodeDO((Model.TIec61850ModelCDC_NodeDO)nodeM, (ViewModel.Iec61850.Iec61850DataObject)nodeVM);
            }
        }

        /// <summary>
        /// Copies the identity of the logical node (type, instance and prefix), narrowing the
        /// numbers to bytes.
        /// </summary>
        public virtual void VModelToModelIec61850ModelLogicalNodeBase(Model.TIec61850ModelCDC_NodeLN lnM, ViewModel.Iec61850.LogicalNode lnVM)
        {
            lnM.LN_Type = (byte)lnVM.LnType;
            lnM.LN_Index = (byte)lnVM.InstanceID;
            lnM.Prefix = lnVM.Prefix;
        }

        /// <summary>
        /// Pairs the two lists by position: for an enabled view-model entry at i, it adds bit i to
        /// the mask and fills NodesM[i]. For example, Enable flags true, false, true on a mask of 0
        /// return 5. The first enabled entry that has no model partner ends the loop, so it and any
        /// later entries are skipped. Disabled entries past the end of the model list are passed
        /// over.
        /// </summary>
        public virtual uint VModelToModelIec61850ModelLogicalNodeParameters(uint Parameters, List<Model.TIec61850ModelCDC_Node> NodesM, List<ViewModel.Iec61850.Iec61850DataObject> NodesVM)
        {
            for (int i = 0; i < NodesVM.Count; i++)
            {
                if (NodesVM[i].Enable)
                {
                    if (i >= NodesM.Count)
                    {
                        break;
                    }
                    Parameters += ((uint)1 << i);
                    VModelToModelIec61850ModelCDC_Node(NodesM[i], NodesVM[i]);
                }
            }
            return Parameters;
        }

        /// <summary>
        /// Each of the seven signal groups (AnIn, SPCSO, DPCSO, ISCSO, IntIn, Alm, Ind) keeps its
        /// own mask. Positions are counted within that group only, by matching model Name against
        /// view-model BaseName. Every view-model child is cast to a data object, so a child of
        /// another kind throws.
        /// </summary>
        public virtual void VModelToModelIec61850ModelLogicalNodeGGIOParameters(Model.TIec61850ModelLN_GGIO_Settings lnM, ViewModel.Iec61850.LogicalNode lnVM)
        {
            lnM.AnInParameters = VModelToModelIec61850ModelLogicalNodeParameters(lnM.AnInParameters,
                lnM.Nodes.Where(n => (n.Name == "AnIn")).ToList(),
                lnVM.Nodes.Select(n => (ViewModel.Iec61850.Iec61850DataObject)n).Where(n => (n.BaseName == "AnIn")).ToList());

            lnM.SPCSOParameters = VModelToModelIec61850ModelLogicalNodeParameters(lnM.SPCSOParameters,
                lnM.Nodes.Where(n => (n.Name == "SPCSO")).ToList(),
                lnVM.Nodes.Select(n => (ViewModel.Iec61850.Iec61850DataObject)n).Where(n => (n.BaseName == "SPCSO")).ToList());

            lnM.DPCSOParameters = VModelToModelIec61850ModelLogicalNodeParameters(lnM.DPCSOParameters,
                lnM.Nodes.Where(n => (n.Name == "DPCSO")).ToList(),
                lnVM.Nodes.Select(n => (ViewModel.Iec61850.Iec61850DataObject)n).Where(n => (n.BaseName == "DPCSO")).ToList());

            lnM.ISCSOParameters = VModelToModelIec61850ModelLogicalNodeParameters(lnM.ISCSOParameters,
                lnM.Nodes.Where(n => (n.Name == "ISCSO")).ToList(),
                lnVM.Nodes.Select(n => (ViewModel.Iec61850.Iec61850DataObject)n).Where(n => (n.BaseName == "ISCSO")).ToList());

            lnM.IntInParameters = VModelToModelIec61850ModelLogicalNodeParameters(lnM.IntInParameters,
                lnM.Nodes.Where(n => (n.Name == "IntIn")).ToList(),
                lnVM.Nodes.Select(n => (ViewModel.Iec61850.Iec61850DataObject)n).Where(n => (n.BaseName == "IntIn")).ToList());

            lnM.AlmParameters = VModelToModelIec61850ModelLogicalNodeParameters(lnM.AlmParameters,
                lnM.Nodes.Where(n => (n.Name == "Alm")).ToList(),
                lnVM.Nodes.Select(n => (ViewModel.Iec61850.Iec61850DataObject)n).Where(n => (n.BaseName == "Alm")).ToList());

            lnM.IndParameters = VModelToModelIec61850ModelLogicalNodeParameters(lnM.IndParameters,
                lnM.Nodes.Where(n => (n.Name == "Ind")).ToList(),
                lnVM.Nodes.Select(n => (ViewModel.Iec61850.Iec61850DataObject)n).Where(n => (n.BaseName == "Ind")).ToList());
        }

        public virtual void VModelToModelIec61850ModelLogicalNode(Model.TIec61850ModelCDC_NodeLN lnM, ViewModel.Iec61850.LogicalNode lnVM)
        {

            // Identity is written first, and then the masks are filled.
            VModelToModelIec61850ModelLogicalNodeBase(lnM, lnVM);

            // LPHD nodes skip the common data objects, so their Common.Parameters keeps the value
            // it had when the node was created.
            if (lnVM.LnType != ViewModel.Iec61850.LogicalNodeType.LPHD)
            {
                // The common data objects fill a mask separate from the node-specific ones, and
                // their bit positions are counted among the common entries only.
                lnM.Common.Parameters = VModelToModelIec61850ModelLogicalNodeParameters(lnM.Common.Parameters,
                  lnM.Common.Nodes, lnVM.Nodes.Select(n => (ViewModel.Iec61850.Iec61850DataObject)n).Where(n => (n.IsCommon)).ToList());
            }

            if (lnVM.LnType == ViewModel.Iec61850.LogicalNodeType.GGIO)
            {
                // For GGIO, the node created for it must be the GGIO settings type, or this cast
                // throws; its non-common objects go into the per-group masks instead of
                // lnM.Parameters.
                VModelToModelIec61850ModelLogicalNodeGGIOParameters((Model.TIec61850ModelLN_GGIO_Settings)lnM, lnVM);
            }
            else
            {
                lnM.Parameters = VModelToModelIec61850ModelLogicalNodeParameters(lnM.Parameters,
                    lnM.Nodes, lnVM.Nodes.Select(n => (ViewModel.Iec61850.Iec61850DataObject)n).Where(n =>  (!n.IsCommon)).ToList());
            }
        }

        /// <summary>
        /// Replaces any earlier Ld_Settings list, so the output holds only the current view-model
        /// devices, in their view-model order.
        /// </summary>
        public virtual void VModelToModelIec61850ModelLogicalDevices(Model.TIec61850SettingsModel modelM, ViewModel.Iec61850.ModelClass modelVM)
        {
            modelM.Ld_Settings = new List<Model.TIec61850Model_LogicalDevice>();
            foreach (ViewModel.Iec61850.LogicalDevice ldVM in modelVM.ListLogicalDevices)
            {
                Model.TIec61850Model_LogicalDevice ld = new Model.TIec61850Model_LogicalDevice();
                ld.Name = ldVM.Name;
                ld.ListLn = new List<Model.TIec61850ModelCDC_NodeLN>();
                foreach (var ln in ldVM.Nodes)
                {
                    // The node object comes from the creation method for its type and is filled
                    // afterwards. Every child of a logical device is treated as a logical node.
                    Model.TIec61850ModelCDC_NodeLN ldLn = VModelToModelIec61850ModelLogicalNodeCreate((ViewModel.Iec61850.LogicalNode)ln);
                    VModelToModelIec61850ModelLogicalNode(ldLn, (ViewModel.Iec61850.LogicalNode)ln);
                    ld.ListLn.Add(ldLn);
                }
                modelM.Ld_Settings.Add(ld);
            }
        }

        public virtual void VModelToModelIec61850Model()
        {
            // A new settings model is made on each call, so nothing from an earlier conversion
            // remains.
            _model.Iec61850.Model = new Model.TIec61850SettingsModel();
            VModelToModelIec61850ModelLogicalDevices(_model.Iec61850.Model, _viewModel.Iec61850Model.Model);

        }


        /// <summary>
        /// Rebuilds the parameter list, leaving out disabled entries. Each entry records the index
        /// of its logical device and its name as the path.
        /// </summary>
        public virtual void VModelToModelIec61850DataSetParameters(Model.TIec61850SettingsDataSet dataSetM, ViewModel.Iec61850.DataSet dataSetVM)
        {
            dataSetM.Parameters = new List<Model.TIec61850SettingsDataSetParameter>();
            foreach (var nodeVM in dataSetVM.Nodes)
            {
                if (nodeVM.Enable)
                {
                    Model.TIec61850SettingsDataSetParameter ldParam = new Model.TIec61850SettingsDataSetParameter();
                    ViewModel.Iec61850.ModelNode parent = nodeVM.Node.ParentNode;
                    

                    // Climbs the ParentNode chain from the referenced node until a LogicalDevice
                    // is reached. The loop assumes such an ancestor exists; a node without one
                    // ends with a null parent and throws.
                    while (parent.Type != ViewModel.Iec61850.TypeNode.LogicalDevice)
                    {
                        parent = parent.ParentNode;
                    }

                    int ldIndex = dataSetVM.ListLd.IndexOf((ViewModel.Iec61850.LogicalDevice)parent);
                    // A device not in ListLd gives -1, and that is stored as index 0.
                    ldIndex = ldIndex < 0 ? (0) : (ldIndex);

                    ldParam.Ld = (byte)ldIndex;
                    ldParam.Path = nodeVM.Name;
                    dataSetM.Parameters.Add(ldParam);
                }
            }
        }

        public virtual void VModelToModelIec61850DataSet(Model.TIec61850SettingsDataSet dataSetM, ViewModel.Iec61850.DataSet dataSetVM)
        {
            // Uses the same lookup rule as the parameters: the position of the chosen device in
            // ListLd, with not found becoming 0.
            int ldIndex = dataSetVM.ListLd.IndexOf(dataSetVM.Ld);
            ldIndex = ldIndex < 0 ? (0) : (ldIndex);
            dataSetM.Ld = (byte)ldIndex;

            // With no logical node selected, Ln and Ln_i keep their current values, which on a
            // fresh object are the defaults.
            if (dataSetVM.Ln != null)
            {
                dataSetM.Ln = (byte)(dataSetVM.Ln?.LnType);
                dataSetM.Ln_i = (byte)dataSetVM.Ln.InstanceID;
            }

            dataSetM.Name = dataSetVM.Name;
            VModelToModelIec61850DataSetParameters(dataSetM, dataSetVM);
        }

        public virtual void VModelToModelIec61850DataSets()
        {
            // Replaces the data set list with one new settings entry for each view-model data set,
            // in the same order.
            _model.Iec61850.DataSets = new List<Model.TIec61850SettingsDataSet>();
            foreach (var dataSetVM in _viewModel.Iec61850Model.DataSets.ListDataSets)
            {
                Model.TIec61850SettingsDataSet dataSetMST = new Model.TIec61850SettingsDataSet();
                VModelToModelIec61850DataSet(dataSetMST, dataSetVM);
                _model.Iec61850.DataSets.Add(dataSetMST);

            }
        }

        /// <summary>
        /// Copies each optional-field flag of a report one for one.
        /// </summary>
        public virtual void VModelToModelIec61850ReportOptFlds(Model.TIec61850SettingsOptFlds optFldsM, ViewModel.Iec61850.OptFlds optFldsVM)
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

        /// <summary>
        /// Copies each report trigger flag one for one.
        /// </summary>
        public virtual void VModelToModelIec61850ReportTrgOps(Model.TIec61850SettingsTrgOps trgOpsM, ViewModel.Iec61850.TrgOps trgOpsVM)
        {
            trgOpsM.general_interrogation = trgOpsVM.general_interrogation;
            trgOpsM.integrity = trgOpsVM.integrity;
            trgOpsM.data_update = trgOpsVM.data_update;
            trgOpsM.quality_change = trgOpsVM.quality_change;
            trgOpsM.data_change = trgOpsVM.data_change;
        }
    }
}
