/*
 * Holds the logical devices of an IEC 61850 model and derives two flat lists from them for
 * mapping: the data attributes that can be mapped and the device parameters, each narrowed by a
 * substring filter. Mapping attributes are found by recursive walks over the node tree. The Update
 * methods push refreshes down to each MappingNode after devices or parameters change. Adding a
 * logical device goes through a context-menu command capped by a per-settings-version maximum.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using EnsCommon;
using PeldeZa.Devices.Encm.Encm3V5.Model;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850
{
    public class ModelClass
    {
        #region Model
        /// <summary>
        /// Supplies the view model used for the device limit and the parameter list.
        /// </summary>
        private Iec61850Model _model { get; set; }
        #endregion

        #region Model Attributes
        public ObservableCollection<MappingNode> ListModelAttributes { get; set; }
        #endregion

        #region Parameters

        private string _attributeFilter;
        /// <summary>
        /// Setting the filter does not rebuild the list; UpdateListModelAttributes applies it as a
        /// case-sensitive substring match on FullPath.
        /// </summary>
        public string AttributeFilter
        {
            get
            {
                return _attributeFilter;
            }

            set
            {
                _attributeFilter = value;
            }
        }

        private string _parameterFilter;
        /// <summary>
        /// Applied by UpdateListParameters as a case-sensitive substring match on FullName; setting
        /// it alone changes nothing shown.
        /// </summary>
        public string ParameterFilter
        {
            get
            {
                return _parameterFilter;
            }

            set
            {
                _parameterFilter = value;
            }
        }

        public ObservableCollection<ParameterAddress> ListParameters { get; set; }
        #endregion

        public ObservableCollection<LogicalDevice> ListLogicalDevices { get; set; }

        public List<ContextMenuItem> ContextMenuItems { get; set; }

        public ModelClass(Iec61850Model model)
        {
            _model = model;
            ListModelAttributes = new ObservableCollection<MappingNode>();
            ListParameters = new ObservableCollection<ParameterAddress>();

            ListLogicalDevices = new ObservableCollection<LogicalDevice>();

            AddLogicalDeviceCommand = new DelegateCommand(a => AddNewLogicalDevice(), p => CanAddLogicalDevice());

            ContextMenuItems = new List<ContextMenuItem>();
            ContextMenuItems.Add(new ContextMenuItem(Localization.Add, AddLogicalDeviceCommand));
        }

        /// <summary>
        /// Makes the Add command re-query CanAddLogicalDevice; needed whenever the device count
        /// changes.
        /// </summary>
        public void UpdateModelContextMenu()
        {
            AddLogicalDeviceCommand.RaiseCanExecuteChanged();
        }

        #region RMB Update Model Context Menu

        public DelegateCommand AddLogicalDeviceCommand { get; set; }

        private bool CanAddLogicalDevice()
        {
            // With a maximum of 2 and two devices present, the Add item becomes disabled.
            return ListLogicalDevices.Count < Encm3V5Constants.IEC61850_MAX_LD_COUNT(_model.ViewModel.SettingsVersion);
        }


        private void AddNewLogicalDevice()
        {
            // The menu is refreshed right after adding so the limit takes effect at once; then the
            // new device's mapping nodes are initialised.
            this.ListLogicalDevices.Add(new LogicalDevice(this._model));
            UpdateModelContextMenu();
            UpdateModelAttributesNode(ListLogicalDevices.Last());
        }
        #endregion

        #region Get Data Attributes
        /// <summary>
        /// Depth-first walk that skips disabled nodes together with their whole subtree. Data
        /// attributes are treated as leaves and kept only when they offer some source other than
        /// internal. Every data-attribute node is cast to MappingNode.
        /// </summary>
        public List<MappingNode> GetDataAttributeEnablesNodes(ModelNode node)
        {
            List<MappingNode> dataNodes = new List<MappingNode>();

            foreach (ModelNode childNode in node.Nodes)
            {
                if (childNode.Enable)
                {
                    if (childNode.Type == TypeNode.Iec61850DataAttribute)
                    {
                        if (((MappingNode)childNode).ListSource.Where(s => s.EnumIndex != (byte)MappingValueTypeEnum.MAP_VALUE_TYPE_INTERNAL).ToList().Count != 0)
                        {
                            dataNodes.Add((MappingNode)childNode);
                        }
                    }
                    else
                    {
                        dataNodes.AddRange(GetDataAttributeEnablesNodes(childNode));
                    }
                }
            }

            return dataNodes;
        }

        /// <summary>
        /// Same walk as GetDataAttributeEnablesNodes, but ignoring Enable.
        /// </summary>
        public List<MappingNode> GetDataAttributeNodes(ModelNode node)
        {
            List<MappingNode> dataNodes = new List<MappingNode>();

            foreach (ModelNode childNode in node.Nodes)
            {
                if (childNode.Type == TypeNode.Iec61850DataAttribute)
                {
                    if (((MappingNode)childNode).ListSource.Where(s => s.EnumIndex != (byte)MappingValueTypeEnum.MAP_VALUE_TYPE_INTERNAL).ToList().Count != 0)
                    {
                        dataNodes.Add((MappingNode)childNode);
                    }
                }
                else
                {
                    dataNodes.AddRange(GetDataAttributeNodes(childNode));
                }
            }

            return dataNodes;
        }
        #endregion

        #region Update Model Attributes
        public void UpdateListModelAttributes()
        {
            // Rebuilt from scratch on each call, in device order.
            ListModelAttributes.Clear();

            foreach (LogicalDevice logicalDevice in ListLogicalDevices)
            {
                List<MappingNode> dataNodes = GetDataAttributeEnablesNodes(logicalDevice);

                foreach (MappingNode dataNode in dataNodes)
                {
                    if (String.IsNullOrEmpty(AttributeFilter) || dataNode.FullPath.Contains(AttributeFilter))
                        ListModelAttributes.Add(dataNode);
                }
            }
        }

        #region New Value Ref

        public void UpdateModelAttributesValueRef()
        {
            foreach (LogicalDevice logicalDevice in ListLogicalDevices)
            {
                // Nodes returned here allow some non-internal source; only those currently set to
                // value reference get their reference notifications raised.
                List<MappingNode> dataNodes = GetDataAttributeNodes(logicalDevice);

                foreach (MappingNode dataNode in dataNodes)
                {
                    if (dataNode.Source.EnumIndex == (byte)MappingValueTypeEnum.MAP_VALUE_TYPE_VALUE_REF)
                    {
                        dataNode.UpdateValueRef();
                    }
                }
            }
        }
        #endregion

        public void UpdateModelAttributesNode(ModelNode node)
        {
            List<MappingNode> dataNodes = GetDataAttributeNodes(node);

            foreach (MappingNode dataNode in dataNodes)
            {
                // Full refresh of device and parameter candidates plus source notifications.
                dataNode.Update();
            }
        }

        public void UpdateModelAttributes()
        {
            foreach (LogicalDevice logicalDevice in ListLogicalDevices)
            {
                UpdateModelAttributesNode(logicalDevice);
            }
        }
        #endregion

        #region Update Parameters
        public void UpdateListParameters()
        {
            ListParameters.Clear();

            List<ParameterAddress> parameters = new List<ParameterAddress>();

            // Parameters with IsTsOprosa set are excluded before the filter is applied.
            parameters.AddRange(_model.ViewModel.ChannelsAdressing.ParametersAdressing.Where(x => !x.IsTsOprosa));

            foreach (ParameterAddress parameter in parameters)
            {
                if (String.IsNullOrEmpty(_parameterFilter) || parameter.FullName.Contains(_parameterFilter))
                    ListParameters.Add(parameter);
            }
        }
        #endregion

        #region Update Model Attributes and Parameters
        /// <summary>
        /// Rebuilds both lists, each with its own filter.
        /// </summary>
        public void UpdateMappingParameters()
        {
            UpdateListModelAttributes();
            UpdateListParameters();
        }
        #endregion
        public void UpdateEdition()
        {
            // Delegates to each logical device in turn.
            foreach (LogicalDevice logicalDevices in ListLogicalDevices)
            {
                logicalDevices.UpdateEdition();
            }
        }
    }
}
