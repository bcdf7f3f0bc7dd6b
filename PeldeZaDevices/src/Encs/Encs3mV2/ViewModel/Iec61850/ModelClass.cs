/*
 * Root of the IEC 61850 model view: it owns the logical devices and adds new ones through a
 * context-menu command that is disabled once the version-dependent maximum is reached. Two
 * recursive walks collect data attribute nodes that offer at least one source with a non-zero
 * EnumIndex, and one of them skips disabled branches. Their results feed the filtered attribute
 * list and the bulk refresh methods, while the parameter list is built from the view model's
 * addressed parameters. The filter properties only store text; the Update methods must be called
 * to apply them.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;
using PeldeZa.Devices.Encs.Encs3mV2.Model;
using PeldeZa.Properties;
using EnsCommon;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850 
{
    public class ModelClass
    {
        Iec61850Model _model { get; set; }

        /// <summary>
        /// Rebuilt by UpdateListModelAttributes; holds enabled attributes whose FullPath contains
        /// AttributeFilter.
        /// </summary>
        public ObservableCollection<MappingNode> ListModelAttributes { get; set; }

        public ObservableCollection<ParameterAddress> ListParameters { get; set; }

        private string _attributeFilter;
        public string AttributeFilter
        {
            get
            {
                return _attributeFilter;
            }
            set
            {
                // Storing a filter does not refresh the list; UpdateListModelAttributes or
                // UpdateMappingParameters applies it.
                _attributeFilter = value;
            }
        }

        private string _parameterFilter;
        public string ParameterFilter
        {
            get
            {
                return _parameterFilter;
            }
            set
            {
                // Applied only when UpdateListParameters runs.
                _parameterFilter = value;
            }
        }

        public ObservableCollection<LogicalDevice> ListLogicalDevices { get; set; }

        public List<ContextMenuItem> ContextMenuItems { get; set; }

        public ModelClass(Iec61850Model model) 
        {
            _model = model;
            ListModelAttributes = new ObservableCollection<MappingNode>();
            ListParameters = new ObservableCollection<ParameterAddress>();
            ListLogicalDevices = new ObservableCollection<LogicalDevice>();

            AddLogicalDeviceCommand = new DelegateCommand((a) => { AddNewLogicalDevice(); }, (a) => { return CanAddLogicalDevice(); });

            ContextMenuItems = new List<ContextMenuItem>();
            ContextMenuItems.Add(new ContextMenuItem(Localization.Add, AddLogicalDeviceCommand));
        }

        public void UpdateModelContextMenu()
        {
            // Lets the Add menu entry re-query CanAddLogicalDevice after the device count changes.
            AddLogicalDeviceCommand.RaiseCanExecuteChanged();
        }

        public DelegateCommand AddLogicalDeviceCommand
        {
            get; set;
        }

        private bool CanAddLogicalDevice()
        {
            // Strictly less than the maximum for the current settings version, so the add that
            // reaches the maximum disables the command.
            return ListLogicalDevices.Count < Encs3mV3Constants.IEC61850_MAX_LD_COUNT(_model.ViewModel.SettingsVersion);
        }

        private void AddNewLogicalDevice()
        {
            // The new device's attribute nodes are refreshed right after adding, so their device
            // and parameter lists are filled.
            ListLogicalDevices.Add(new LogicalDevice(_model));
            UpdateModelContextMenu();

            UpdateModelAttributesNode(ListLogicalDevices.Last());

        }

        public List<MappingNode> GetDataAttributeEnablesNodes(ModelNode node)
        {
            List<MappingNode> List = new List<MappingNode>();

            // Depth-first: a disabled node hides its whole subtree, and a data attribute ends the
            // descent without visiting its own children. An attribute is kept only if some entry
            // of its ListSource has a non-zero EnumIndex.
            foreach (ModelNode n in node.Nodes)
            {
                if (n.Enable == true)
                {
                    if(n.Type == TypeNode.Iec61850DataAttribute)
                    {
                        if ((n as MappingNode).ListSource.Where(s => s.EnumIndex != 0).ToList().Count != 0)
                        {
                            List.Add(n as MappingNode);
                        }
                    }
                    else
                    {
                        List.AddRange(GetDataAttributeEnablesNodes(n));
                    }
                }
            }

            return List;
        }

        public List<MappingNode> GetDataAttributeNodes(ModelNode node)
        {
            // Same walk as GetDataAttributeEnablesNodes but ignores Enable, so disabled branches
            // are included for the bulk refresh methods.
            List<MappingNode> List = new List<MappingNode>();

            foreach (ModelNode n in node.Nodes)
            {
                if (n.Type == TypeNode.Iec61850DataAttribute)
                {
                    if ((n as MappingNode).ListSource.Where(s => s.EnumIndex != 0).ToList().Count != 0)
                    {
                        List.Add(n as MappingNode);
                    }
                }
                else
                {
                    List.AddRange(GetDataAttributeNodes(n));
                }
            }

            return List;
        }

        public void UpdateListModelAttributes()
        {
            // The list is cleared and refilled. A null or empty filter keeps every enabled
            // attribute; otherwise FullPath must contain the filter as an ordinal, case-sensitive
            // substring.
            ListModelAttributes.Clear();

            foreach (LogicalDevice ld in ListLogicalDevices)
            {
                var list = GetDataAttributeEnablesNodes(ld);
                foreach (MappingNode node in list)
                {
                    if (string.IsNullOrEmpty(AttributeFilter) || node.FullPath.Contains(AttributeFilter))
                    {
                        ListModelAttributes.Add(node);
                    }
                }
            }
        }

        public void UpdateModelAttributesValueRef()
        {
            foreach (LogicalDevice ld in ListLogicalDevices)
            {
                var list = GetDataAttributeNodes(ld);
                foreach (MappingNode node in list)
                {
                    // Only reference-sourced attributes are notified, and their reference lists
                    // are not rebuilt.
                    if (node.Source.EnumIndex == (int)MappingValueTypeEnum.ValueRef)
                    {
                        node.UpdateValueRef();
                    }
                }
            }
        }


        public void UpdateModelAttributesNode(ModelNode node)
        {
            var list = GetDataAttributeNodes(node);
            foreach (MappingNode n in list)
            {
                // Runs each attribute's full Update, which rebuilds its device and parameter
                // lists.
                n.Update();
            }

        }

        public void UpdateModelAttributes()
        {
            foreach (LogicalDevice ld in ListLogicalDevices)
            {
                UpdateModelAttributesNode(ld);
            }
        }

        public void UpdateListParameters()
        {
            ListParameters.Clear();
            List<ParameterAddress> NewList = new List<ParameterAddress>();
            // Parameters with IsTsOprosa set are excluded before the name filter is applied.
            NewList.AddRange(_model.ViewModel.ChannelsAdressing.ParametersAdressing.Where(x => x.IsTsOprosa == false));
            foreach (ParameterAddress param in NewList)
            {
                if (string.IsNullOrEmpty(_parameterFilter) || param.FullName.Contains(_parameterFilter))
                {
                    ListParameters.Add(param);
                }
            }

        }

        public void UpdateMappingParameters()
        {
            UpdateListModelAttributes();
            UpdateListParameters();
        }


        public void UpdateEdition()
        {
            foreach (LogicalDevice ld in ListLogicalDevices)
            {
                // Delegates to each logical device.
                ld.UpdateEdition();
            }
        }
    }
}
