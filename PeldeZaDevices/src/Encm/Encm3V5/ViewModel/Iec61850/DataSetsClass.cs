/*
 * Keeps the model's data sets together with a flat list of the node and functional-constraint
 * pairs that can go into them. UpdateListDataSetParameters walks every enabled node under each
 * logical device and fills ListDataSetParameters, plus a filtered copy. UpdateDataSetParameters
 * then rebinds each data set's entries to matching pairs in that list and drops entries with no
 * match, so it should follow a rebuild. Add is enabled only while the count stays below a limit
 * set by the settings version, and both add and remove re-evaluate it.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

using EnsCommon;
using PeldeZa.Devices.Encm.Encm3V5.Model;

#endregion

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850
{
    public class DataSetsClass : NotifyPropertyChanged
    {
        private Iec61850Model _model { get; set; }

        public ObservableCollection<DataSetParameter> ListDataSetParameters { get; set; }
        /// <summary>
        /// Holds the pairs whose path, with the None text replaced by the pair's constraint,
        /// contains AttributeFilter. Each entry is a new DataSetParameter, separate from the
        /// matching entry in ListDataSetParameters.
        /// </summary>
        public ObservableCollection<DataSetParameter> ListFilterDataSetParameters { get; set; }

        private string _attributeFilter;
        /// <summary>
        /// Read only while the lists are built; setting it raises no notice and does not refilter,
        /// so a new filter applies at the next UpdateListDataSetParameters.
        /// </summary>
        public string AttributeFilter
        {
            get { return _attributeFilter; }
            set { _attributeFilter = value; }
        }

        public DataSet _selectedDataSet;
        public DataSet SelectedDataSet
        {
            get
            {
                // Falls back to the first data set, or null when there are none.
                return _selectedDataSet ?? ListDataSets.FirstOrDefault();
            }
            set { _selectedDataSet = value; }
        }

        public ObservableCollection<DataSet> ListDataSets { get; set; }

        public List<ContextMenuItem> ContextMenuItems { get; set; }

        public DelegateCommand AddDataSetCommand { get; set; }
        public DelegateCommand RemoveDataSetCommand { get; set; }

        public DataSetsClass(Iec61850Model model)
        {
            ListDataSetParameters = new ObservableCollection<DataSetParameter>();
            ListFilterDataSetParameters = new ObservableCollection<DataSetParameter>();
            ListDataSets = new ObservableCollection<DataSet>();

            _model = model;

            AddDataSetCommand = new DelegateCommand(
                delegate (object p)
                {
                    AddNewDataSet();
                },
                delegate (object p)
                {
                    return CanAddDataSet();
                });
            // Has no can-execute check; RemoveDataSets reads the selected items from this
            // command's sender.
            RemoveDataSetCommand = new DelegateCommand((p) => { RemoveDataSets(); });

            ContextMenuItems = new List<ContextMenuItem>();
            // The menu entry shares AddDataSetCommand and so follows its enabled state.
            ContextMenuItems.Add(new ContextMenuItem(Properties.Localization.Add, AddDataSetCommand));
        }

        public void UpdateModelContextMenu()
        {
            AddDataSetCommand.RaiseCanExecuteChanged();
        }

        bool CanAddDataSet()
        {
            // The limit is looked up for the current settings version. With a limit of 10, counts
            // 0 to 9 allow Add, and adding the tenth data set disables it.
            return (ListDataSets.Count < Encm3V5Constants.IEC61850_MAX_DATASET(_model.ViewModel.SettingsVersion));
        }

        void AddNewDataSet()
        {
            ListDataSets.Add(new DataSet("dataSet", _model));
            // Re-raising can-execute disables Add once the limit is reached. SelectedDataSet is
            // re-raised so a view showing the fallback first item refreshes.
            UpdateModelContextMenu();
            OnPropertyChanged("SelectedDataSet");
        }

        void RemoveDataSets()
        {
            // When the sender is not an IList, nothing is removed.
            var selectedItems = RemoveDataSetCommand.sender as System.Collections.IList;
            if (selectedItems == null)
                return;
            // The selection is copied into its own list before the removals run, so the loop does
            // not enumerate the sender collection while items are taken away.
            var selectedPatterns = selectedItems.Cast<DataSet>().ToList();
            foreach (DataSet rs in selectedPatterns)
            {
                ListDataSets.Remove(rs);
            }
            // Re-raising can-execute enables Add again once the count drops below the limit.
            UpdateModelContextMenu();
        }
        /// <summary>
        /// Adds each node and constraint pair once; a pair already present is ignored, for example
        /// a data object reached both as an ancestor and directly.
        /// </summary>
        void AddNodeListDataSetParameter(ModelNode node, TypeFunctionalConstrain type)
        {
            if ((from x in ListDataSetParameters where x.Node == node && x.TypeFC == type select x).ToList().Count > 0)
                return;
            ListDataSetParameters.Add(new DataSetParameter(node, type));

            // The path for the test is FullPath with the text of TypeFunctionalConstrain.None
            // replaced by the pair's constraint, matched case-sensitively as a substring; a null
            // or empty filter lets every pair through.
            if (!string.IsNullOrEmpty(AttributeFilter) &&
                (!node.FullPath.Replace(TypeFunctionalConstrain.None.ToString(), type.ToString()).Contains(AttributeFilter)))
            {
                return;
            }
            ListFilterDataSetParameters.Add(new DataSetParameter(node, type));

        }
        /// <summary>
        /// Walks the children of one node recursively and decides, by node kind, what to add.
        /// </summary>
        void AddNodesListDataSetParameters(ModelNode modelNode)
        {
            foreach (ModelNode node in modelNode.Nodes)
            {
                // A disabled node is skipped together with its whole subtree.
                if (!node.Enable) continue;

                // A data attribute is added with its own constraint and is not descended into.
                if (node.Type == TypeNode.Iec61850DataAttribute)
                {
                    AddNodeListDataSetParameter(node, node.TypeFC);
                    continue;
                }

                if (node.Type == TypeNode.Iec61850DataObject)
                {
                    // A data object that carries its own constraint is not added itself; only its
                    // children are walked.
                    if (node.TypeFC != TypeFunctionalConstrain.None)
                    {
                        AddNodesListDataSetParameters(node);
                        continue;
                    }

                    // A data object without a constraint is expanded by constraint: its enabled
                    // children are grouped by TypeFC, and the enabled children of each
                    // constraint-less child are grouped and appended. The foreach keeps the
                    // sequence it started with, so reassigning q1 inside the loop merges one
                    // nested level only.
                    IEnumerable<IGrouping<TypeFunctionalConstrain, ModelNode>> q1 =
                        (from n in node.Nodes where n.Enable select n).GroupBy(n => n.TypeFC);

                    foreach (IGrouping<TypeFunctionalConstrain, ModelNode> a in q1)
                    {
                        if (a.Key != TypeFunctionalConstrain.None)
                            continue;
                        foreach (ModelNode n in a)
                        {
                            IEnumerable<IGrouping<TypeFunctionalConstrain, ModelNode>> q2 =
                                (from _n in n.Nodes where _n.Enable select _n).GroupBy(n2 => n2.TypeFC);
                            q1 = q1.Concat(q2);
                        }
                    }

                    // The appended groups can repeat a constraint, so they are flattened and
                    // regrouped to give one group per constraint.
                    q1 = q1.SelectMany(fc => fc, (fc, n) => new { fc, n }).GroupBy(a => a.n.TypeFC, a => a.n);

                    foreach (IGrouping<TypeFunctionalConstrain, ModelNode> a2 in q1)
                    {
                        // Constraint-less nodes are not added here; their children were merged
                        // into the groups above.
                        if (a2.Key == TypeFunctionalConstrain.None)
                            continue;
                        foreach (ModelNode n3 in a2)
                        {
                            // Collects the data-object ancestors of n3 from node downward,
                            // outermost first, stopping at node or at the first ancestor that is
                            // not a data object. For example, if data object A holds
                            // constraint-less B, which holds attribute C with MX, the chain is A
                            // then B, and both are added with MX before C.
                            List<ModelNode> listParentNodes = new List<ModelNode>();
                            for (ModelNode n4 = n3.ParentNode; n4 != null; n4 = n4.ParentNode)
                            {
                                if (n4.Type != TypeNode.Iec61850DataObject) break;
                                listParentNodes.Insert(0, n4);
                                if (n4 == node)
                                    break;
                            }
                            foreach (ModelNode n5 in listParentNodes)
                            {
                                // Each ancestor is added under the group's constraint, so a
                                // constraint-less data object appears once for every constraint
                                // found below it.
                                AddNodeListDataSetParameter(n5, a2.Key);
                            }
                            AddNodeListDataSetParameter(n3, n3.TypeFC);
                            // n3's subtree is then added under n3's own constraint.
                            AddNodesListDataSetParameters(n3, n3.TypeFC);
                        }
                    }
                    continue;
                }
                // Any other node kind is not added itself; only its children are walked.
                AddNodesListDataSetParameters(node);
            }
        }
        /// <summary>
        /// Adds each enabled child under the given constraint. A child that is not an attribute is
        /// then walked by the one-argument overload, where nodes use their own constraints again.
        /// </summary>
        void AddNodesListDataSetParameters(ModelNode modelNode, TypeFunctionalConstrain fc)
        {
            foreach (ModelNode node in modelNode.Nodes)
            {
                if (!node.Enable) continue;
                AddNodeListDataSetParameter(node, fc);
                if (node.Type != TypeNode.Iec61850DataAttribute)
                    AddNodesListDataSetParameters(node);
            }

        }

        public void UpdateListDataSetParameters()
        {
            // Both lists are cleared first, so a repeated call rebuilds them rather than
            // appending, and the duplicate check sees only this run's entries.
            ListDataSetParameters.Clear();
            ListFilterDataSetParameters.Clear();
            foreach (LogicalDevice ld in _model.Model.ListLogicalDevices)
            {
                AddNodesListDataSetParameters(ld);
            }
        }
        public void UpdateDataSetParameters()
        {
            // Reused for every data set and cleared at the start of each one.
            List<DataSetParameter> matchedParameters = new List<DataSetParameter>();
            foreach (var ds in ListDataSets)
            {
                matchedParameters.Clear();
                foreach (var dsp in ds.Nodes)
                {
                    foreach (var sel in ListDataSetParameters)
                    {
                        // Matches by node reference and constraint and keeps the first hit. An
                        // entry without a match is dropped; for example, a data set of three
                        // entries whose second node is no longer in the list keeps two.
                        if (sel.Node == dsp.Node && sel.TypeFC == dsp.TypeFC)
                        {
                            matchedParameters.Add(sel);
                            break;
                        }
                    }
                }
                // The data set then holds the instances from ListDataSetParameters instead of its
                // old entries, in its original order.
                ds.Nodes.Clear();
                foreach (var t in matchedParameters)
                    ds.Nodes.Add(t);
            }
        }
    }
}
