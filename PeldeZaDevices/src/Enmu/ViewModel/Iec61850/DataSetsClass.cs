/*
 * Keeps the list of data sets and the list of model nodes that can be placed in them, each node
 * paired with a functional constraint. UpdateListDataSetParameters walks every logical device of
 * the model and refills both the full list and a filtered list that honours AttributeFilter.
 * UpdateDataSetParameters then rewrites each data set's entries to the matching instances of the
 * full list and drops those with no match. Add and remove commands change the data set list, and
 * adding is capped by a limit taken from the settings version.
 */
using PeldeZa.Devices.Enmu.Model;
using EnsCommon;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;
using System.Linq;
using System.Collections;

namespace PeldeZa.Devices.Enmu.ViewModel.Iec61850
{
    public class DataSetsClass : NotifyPropertyChanged
    {
        /// <summary>
        /// Source of the logical devices walked here and of the settings version that sets the data
        /// set limit.
        /// </summary>
        Iec61850Model _model { get; set; }
        /// <summary>
        /// Every enabled node and constraint pair found by the walk, each pair at most once.
        /// </summary>
        public ObservableCollection<DataSetParameter> ListDataSetParameters { get; set; }
        /// <summary>
        /// Pairs from the full list whose path matches AttributeFilter, held as separate instances
        /// from those in the full list.
        /// </summary>
        public ObservableCollection<DataSetParameter> ListFilterDataSetParameters { get; set; }
        string _attributeFilter;
        /// <summary>
        /// Setting the filter raises no notification and does not refilter; it takes effect at the
        /// next UpdateListDataSetParameters.
        /// </summary>
        public string AttributeFilter { get { return _attributeFilter; } set { _attributeFilter = value; } }
        public DataSet _selectedDataSet;
        /// <summary>
        /// Falls back to the first data set when nothing is selected, and to null when the list is
        /// empty.
        /// </summary>
        public DataSet SelectedDataSet 
        { 
            get
            {
                if (_selectedDataSet != null)
                    return _selectedDataSet;
                return ListDataSets.FirstOrDefault<DataSet>();
            } 
            set
            {
                _selectedDataSet = value;
            }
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
                a => AddNewDataSet(),
                p => CanAddDataSet());
            // Removal has no can-execute check, while adding is gated by CanAddDataSet.
            RemoveDataSetCommand = new DelegateCommand(
                a => RemoveDataSets());
            ContextMenuItems = new List<ContextMenuItem>();
            // The context menu offers only Add.
            ContextMenuItems.Add(new ContextMenuItem(Properties.Localization.Add, AddDataSetCommand));
        }
        /// <summary>
        /// Call after any change to ListDataSets so the view asks again whether adding is allowed.
        /// </summary>
        public void UpdateModelContextMenu()
        {
            AddDataSetCommand.RaiseCanExecuteChanged();
        }
        private bool CanAddDataSet()
        {
            // Example: with a limit of 8, seven data sets allow one more, and eight disable Add.
            return ListDataSets.Count < EnmuConstants.IEC61850_MAX_DATASET(_model.ViewModel.SettingsVersion);
        }
        void AddNewDataSet()
        {
            // Every new data set gets the same name "dataSet".
            ListDataSets.Add(new DataSet("dataSet", _model));
            UpdateModelContextMenu();
            // Announced because the getter may now fall back to the new item when nothing was
            // selected.
            OnPropertyChanged(nameof(SelectedDataSet));
        }
        void RemoveDataSets()
        {
            // The command's sender holds the items to remove; a null sender removes nothing.
            var list = (IList)RemoveDataSetCommand.sender;
            if (list == null)
                return;
            // The items are copied first, so the loop does not enumerate a list that might change
            // as items leave ListDataSets; Cast throws if any item is not a DataSet.
            var removeCollection = list.Cast<DataSet>().ToList();
            foreach (var item in removeCollection)
                ListDataSets.Remove(item);
            UpdateModelContextMenu();
        }

        /// <summary>
        /// Adds one node and constraint pair to the full list, and also to the filtered list when
        /// it passes the filter; a pair already in the full list is skipped for both.
        /// </summary>
        void AddNodeListDataSetParameter(ModelNode node, TypeFunctionalConstrain type)
        {
            var existed = ListDataSetParameters.Where(x => x.Node == node && x.TypeFC == type).ToList().Count > 0;
            if (existed) return;
            ListDataSetParameters.Add(new DataSetParameter(node, type));
            // The path, with None replaced by the constraint name, must contain the filter text,
            // compared case-sensitively; so a filter of MX matches a path holding None when the
            // constraint is MX.
            if (!string.IsNullOrEmpty(AttributeFilter))
                if (!node.FullPath.Replace("None", type.ToString()).Contains(AttributeFilter))
                    return;
            ListFilterDataSetParameters.Add(new DataSetParameter(node, type));
        }
        /// <summary>
        /// Walks a node's enabled children by their own constraints: attributes are added directly,
        /// data objects are expanded by constraint, and any other node is descended into.
        /// </summary>
        void AddNodesListDataSetParameters(ModelNode modelNode)
        {
            foreach (var ld in modelNode.Nodes)
            {
                if (!ld.Enable)
                    continue;
                if (ld.Type == TypeNode.Iec61850DataAttribute)
                {
                    AddNodeListDataSetParameter(ld, ld.TypeFC);
                    continue;
                }
                if (ld.Type == TypeNode.Iec61850DataObject)
                {
                    // A data object that already has a constraint is walked like any other node.
                    if (ld.TypeFC != TypeFunctionalConstrain.None)
                    {
                        AddNodesListDataSetParameters(ld);
                        continue;
                    }
                    // For a data object without a constraint, its enabled children are grouped by
                    // constraint; children that have no constraint get their own enabled children
                    // grouped and appended, one level down only.
                    var enableNodes = ld.Nodes.Where(n => n.Enable);
                    var fcGroupedNodes = enableNodes.GroupBy(n => n.TypeFC);
                    foreach(var fcGroupNode in fcGroupedNodes)
                    {
                        if (fcGroupNode.Key == TypeFunctionalConstrain.None)
                        {
                            foreach (var node in fcGroupNode)
                            {
                                var _nodes = node.Nodes.Where(_n => _n.Enable);
                                var fcGroupedNodes2 = _nodes.GroupBy(n2 => n2.TypeFC);
                                // The foreach keeps enumerating the original grouping; only the
                                // variable receives the appended groups.
                                fcGroupedNodes = fcGroupedNodes.Concat(fcGroupedNodes2);
                            }
                        }
                    }
                    // Flattens all groups and regroups them by constraint, so same-constraint
                    // nodes from both levels form one group; example: mag (MX) under the object
                    // and cVal (MX) under a None child end up in one MX group.
                    fcGroupedNodes = fcGroupedNodes.SelectMany(
                                               (fc) => fc,
                                               (fc, n) => new { fc, n }
                                           )
                                           .GroupBy(
                                               (a) => a.n.TypeFC,
                                               (a) => a.n
                                           );
                    foreach (var fcGroupNode in fcGroupedNodes)
                    {
                        // Groups without a constraint are skipped, because their nodes only led to
                        // their children.
                        if (fcGroupNode.Key != TypeFunctionalConstrain.None)
                        {
                            foreach (var node in fcGroupNode)
                            {
                                // Collects the data object ancestors from the parent up to ld,
                                // inserting each at the front so the list runs from ld downward;
                                // the walk stops early at any ancestor that is not a data object.
                                var nodeList = new List<ModelNode>();
                                var tnode = node.ParentNode;
                                while (tnode != null)
                                {
                                    if (tnode.Type != TypeNode.Iec61850DataObject)
                                        break;
                                    nodeList.Insert(0, tnode);
                                    if (tnode == ld)
                                        break;
                                    tnode = tnode.ParentNode;
                                }
                                // Each ancestor is added under this group's constraint, and
                                // duplicates are skipped, so an object with mag and q both under
                                // MX is added once. The node itself follows, then its descendants
                                // under the same constraint.
                                foreach (var n in nodeList)
                                    AddNodeListDataSetParameter(n, fcGroupNode.Key);
                                AddNodeListDataSetParameter(node, node.TypeFC);
                                AddNodesListDataSetParameters(node, node.TypeFC);
                            }
                        }
                    }

                    continue;
                }
                AddNodesListDataSetParameters(ld);
            }
        }
        /// <summary>
        /// Adds every enabled child under the given constraint; children that are not attributes
        /// are then walked by their own constraints through the other overload.
        /// </summary>
        void AddNodesListDataSetParameters(ModelNode modelNode, TypeFunctionalConstrain fc)
        {
            foreach (var ld in modelNode.Nodes)
            {
                if (!ld.Enable)
                    continue;
                AddNodeListDataSetParameter(ld, fc);
                if (ld.Type != TypeNode.Iec61850DataAttribute)
                    AddNodesListDataSetParameters(ld);
            }
        }
        /// <summary>
        /// Rebuilds both lists from scratch from every logical device; run it before
        /// UpdateDataSetParameters, which matches against the full list.
        /// </summary>
        public void UpdateListDataSetParameters()
        {
            ListDataSetParameters.Clear();
            ListFilterDataSetParameters.Clear();
            foreach (var ld in _model.Model.ListLogicalDevices)
                AddNodesListDataSetParameters(ld);
        }
        public void UpdateDataSetParameters()
        {
            // Reused for each data set and cleared at the start of each.
            var matchedParameters = new List<DataSetParameter>();

            foreach (var ds in ListDataSets)
            {
                matchedParameters.Clear();
                foreach (var dsp in ds.Nodes)
                {
                    // Stops at the first match by node and constraint, so each entry maps to one
                    // instance of the full list; entries with no match are dropped.
                    foreach (var dsp2 in ListDataSetParameters)
                        if (dsp.Node == dsp2.Node && dsp.TypeFC == dsp2.TypeFC)
                        {
                            matchedParameters.Add(dsp2);
                            break;
                        }
                }
                // Matches are collected first because the data set's own entries are cleared
                // before refilling; their order is kept.
                ds.Nodes.Clear();
                foreach (var dsp in matchedParameters)
                    ds.Nodes.Add(dsp);
            }
        }
    }
}
