/*
 * Manages the model's data sets and the catalogue of (node, TypeFunctionalConstrain) pairs that
 * can go into them. UpdateListDataSetParameters rebuilds the catalogue by walking the enabled
 * nodes under each logical device. A filtered copy keeps only the pairs matching AttributeFilter.
 * UpdateDataSetParameters then re-points each data set's entries at the fresh catalogue objects,
 * so it should run after the rebuild. The add and remove commands edit ListDataSets, and adding is
 * capped by a settings-version limit.
 */
using EnsCommon;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using PeldeZa.Devices.Encs.Encs3mV2.Model;
using PeldeZa.Properties;


namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850
{
    public class DataSetsClass: NotifyPropertyChanged
    {
        private Iec61850Model _model { get; set; }
        public ObservableCollection<DataSetParameter> ListDataSetParameters { get; set; }
        public ObservableCollection<DataSetParameter> ListFilterDataSetParameters { get; set; }

        private string _attributeFilter;

        /// <summary>
        /// The setter neither notifies nor rebuilds anything. A new filter only takes effect at the
        /// next UpdateListDataSetParameters.
        /// </summary>
        public string AttributeFilter
        {
            get => _attributeFilter;
            set => _attributeFilter = value;
        }

        public DataSet _selectedDataSet = null;
        public DataSet SelectedDataSet
        {
            get
            {
                // Until a set is assigned, this falls back to the first data set, or null when
                // there are none.
                if (_selectedDataSet != null) return _selectedDataSet;
                return ListDataSets.FirstOrDefault();
            }
            set { _selectedDataSet = value; }
        }
        public ObservableCollection<DataSet> ListDataSets { get; set; }

        public List<ContextMenuItem> ContextMenuItems { set; get; }

        public DelegateCommand AddDataSetCommand { get; set; }
        public DelegateCommand RemoveDataSetCommand { set; get; }

        public DataSetsClass(Iec61850Model model)
        {
            ListDataSetParameters = new ObservableCollection<DataSetParameter>();
            ListFilterDataSetParameters = new ObservableCollection<DataSetParameter>();
            ListDataSets = new ObservableCollection<DataSet>();
            _model = model;
            // Adding is enabled only while CanAddDataSet holds. UpdateModelContextMenu re-queries
            // it after the list changes.
            AddDataSetCommand = new DelegateCommand(a => { AddNewDataSet(); }, p => CanAddDataSet());
            RemoveDataSetCommand = new DelegateCommand(a => RemoveDataSets());
            ContextMenuItems = new List<ContextMenuItem>();
            ContextMenuItems.Add(new ContextMenuItem(Localization.Add, AddDataSetCommand));
        }

        public void UpdateModelContextMenu()
        {
            AddDataSetCommand.RaiseCanExecuteChanged();
        }

        bool CanAddDataSet()
        {
            // Example: with a limit of 4, three existing sets allow adding and four do not.
            return ListDataSets.Count < Encs3mV3Constants.IEC61850_MAX_DATASET(_model.ViewModel.SettingsVersion);
        }

        void AddNewDataSet()
        {
            // Every new set starts with the same name, whatever names already exist.
            ListDataSets.Add(new DataSet("dataSet", _model));
            UpdateModelContextMenu();
            // Announced so a binding relying on the first-item fallback re-reads it; the new set
            // is not selected.
            OnPropertyChanged("SelectedDataSet");
        }

        void RemoveDataSets()
        {
            // The command's sender is treated as the list of sets to remove, and null does
            // nothing. The items are copied first, so the removal loop does not walk the
            // collection being passed in.
            var removeList = (IList)RemoveDataSetCommand.sender;
            if (removeList == null) return;
            var listDataSets =  removeList.Cast<DataSet>().ToList();
            foreach (DataSet dataSet in listDataSets)
            {
                ListDataSets.Remove(dataSet);
            }
            UpdateModelContextMenu();
        }

        void AddNodeListDataSetParameter(ModelNode node, TypeFunctionalConstrain type)
        {
            // A pair is a duplicate only when it has the same node reference and the same
            // TypeFunctionalConstrain. The filtered list gets its own instance, and only for new
            // pairs. Matching is a case-sensitive substring test on FullPath with "None" replaced
            // by the type name. Example: filter "ST" with type ST matches any path containing
            // "None".
            List<DataSetParameter> listFind = ListDataSetParameters.Where(x => x.Node == node && x.TypeFC == type).ToList();
            if (listFind.Count > 0) return;

            ListDataSetParameters.Add(new DataSetParameter(node, type));

            if (!string.IsNullOrEmpty(AttributeFilter))
            {
                if (!node.FullPath.Replace("None", type.ToString()).Contains(AttributeFilter)) return;
            }
            ListFilterDataSetParameters.Add(new DataSetParameter(node, type));
        }



        /// <summary>
        /// Recursive walk that skips disabled nodes along with their subtrees. An attribute is
        /// added with its own type. A data object that has a type set is not added itself; only its
        /// children are walked. Other nodes are also walked without being added.
        /// </summary>
        void AddNodesListDataSetParameters(ModelNode modelNode)
        {
            foreach (ModelNode dataObject in modelNode.Nodes)
            {
                if (!dataObject.Enable) continue;
                if (dataObject.Type == TypeNode.Iec61850DataAttribute)
                {
                    AddNodeListDataSetParameter(dataObject, dataObject.TypeFC);
                }
                else if (dataObject.Type == TypeNode.Iec61850DataObject)
                {
                    if (dataObject.TypeFC == TypeFunctionalConstrain.None)
                    {
                        // Enabled children are grouped by type. The children of any None-typed
                        // child are appended, one level deep only, and then everything is
                        // regrouped so equal keys merge. Example: D(None) holds a(ST) and S(None),
                        // and S holds b(MX). The result adds (D,ST), (a,ST), (D,MX), (S,MX) and
                        // (b,MX). Nodes still typed None are skipped.
                        var filter = dataObject.Nodes.Where(n => n.Enable).GroupBy(n => n.TypeFC);
                        foreach (var listFc in filter)
                        {
                            if (listFc.Key == TypeFunctionalConstrain.None)
                            {
                                foreach (var t in listFc)
                                {
                                    var filter2 = t.Nodes.Where(_n => _n.Enable).GroupBy(n2 => n2.TypeFC);
                                    filter = filter.Concat(filter2);
                                }

                            }
                        }
                        filter = filter.SelectMany(fc => fc, (fc, n) => new { fc, n }).GroupBy(a => a.n.TypeFC, a => a.n);

                        foreach (var listFc in filter)
                        {
                            if (listFc.Key != TypeFunctionalConstrain.None)
                            {
                                foreach (var dataAttribute in listFc)
                                {
                                    // Collects the data-object ancestors up to dataObject,
                                    // outermost first, so each container is listed with the
                                    // group's type before the attribute.
                                    List<ModelNode> parents = new List<ModelNode>();
                                    for (var p = dataAttribute.ParentNode; p != null; p = p.ParentNode)
                                    {
                                        if (p.Type != TypeNode.Iec61850DataObject) break;
                                        parents.Insert(0, p);
                                        if (p == dataObject) break;
                                    }
                                    foreach (var p in parents)
                                    {
                                        AddNodeListDataSetParameter(p, listFc.Key);
                                    }
                                    AddNodeListDataSetParameter(dataAttribute, dataAttribute.TypeFC);
                                    AddNodesListDataSetParameters(dataAttribute, dataAttribute.TypeFC);
                                }
                            }
                        }
                    }
                    else AddNodesListDataSetParameters(dataObject);
                }
                else AddNodesListDataSetParameters(dataObject);
            }
        }

        /// <summary>
        /// Adds each enabled child with the given type rather than its own. Non-attribute children
        /// recurse through the other overload, where their attributes use their own types. Below an
        /// attribute, only one level is added.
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
            // The logical devices themselves are never added, only their descendants.
            ListDataSetParameters.Clear();
            ListFilterDataSetParameters.Clear();
            foreach (LogicalDevice ld in _model.Model.ListLogicalDevices)
            {
                AddNodesListDataSetParameters(ld);
            }
        }

        public void UpdateDataSetParameters()
        {
            // One scratch list is reused and cleared for each set. Entries keep their order and
            // are swapped for the catalogue object with the same node and type; entries with no
            // match are dropped. Example: a set of three entries, one of whose nodes is now
            // disabled, ends with two.
            List<DataSetParameter> lstParametrs = new List<DataSetParameter>();
            foreach (DataSet ds in ListDataSets)
            {
                lstParametrs.Clear();
                foreach (DataSetParameter parametr in ds.Nodes)
                {
                    foreach(DataSetParameter listPar in ListDataSetParameters)
                    {
                        if(parametr.Node == listPar.Node && parametr.TypeFC == listPar.TypeFC)
                        {
                            lstParametrs.Add(listPar);
                            break;
                        }
                    }
                }
                ds.Nodes.Clear();
                foreach(DataSetParameter p in lstParametrs)
                {
                    ds.Nodes.Add(p);
                }
            }
        }
    }
}
