/*
 * Holds the logical devices of an IEC 61850 model and builds two filtered lists for mapping:
 * enabled data attributes and addressable parameters. A context-menu command adds a logical
 * device, up to a limit that depends on the settings version, and then refreshes the reference
 * lists of the new device's attributes. The filter strings take effect only when
 * UpdateListModelAttributes or UpdateListParameters runs; setting a filter does not rebuild
 * anything. The recursive walkers collect MappingNode attributes from a subtree and feed the
 * refresh methods.
 */
using PeldeZa.Devices.Enmu.Model;
using PeldeZa.Encs.Common;
using PeldeZa.Properties;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace PeldeZa.Devices.Enmu.ViewModel.Iec61850
{
	public class ModelClass
	{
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
				_parameterFilter = value;
			}
		}

		private Iec61850Model _model { get; set; }

		public ModelClass(Iec61850Model model)
		{
			_model = model;

			ListModelAttributes = new ObservableCollection<MappingNode>();
			ListParameters = new ObservableCollection<ParameterAddress>();

			ListLogicalDevices = new ObservableCollection<LogicalDevice>();

			AddLogicalDeviceCommand = new DelegateCommand(
				// Declaring the action
				a =>
				{
					AddNewLogicalDevice();
				},
				// Declaring the predicate
				p =>
				{
					return CanAddLogicalDevice();
				});

			ContextMenuItems = new List<ContextMenuItem>();
			ContextMenuItems.Add(new ContextMenuItem(Localization.Add, AddLogicalDeviceCommand));
		}

		public ObservableCollection<LogicalDevice> ListLogicalDevices { get; set; }
		public List<ContextMenuItem> ContextMenuItems { get; set; }

		public void UpdateModelContextMenu()
		{
			AddLogicalDeviceCommand.RaiseCanExecuteChanged();
		}

		#region Relay
		public DelegateCommand AddLogicalDeviceCommand { get; set; }

		private bool CanAddLogicalDevice()
		{
			// The command stays enabled only while the device count is below the limit;
			// UpdateModelContextMenu re-queries this check after each change.
			return ListLogicalDevices.Count < EnmuConstants.IEC61850_MAX_LD_COUNT(_model.ViewModel.SettingsVersion);
		}

		private void AddNewLogicalDevice()
		{
			// The menu state is refreshed before the new device's attributes fill their device and
			// parameter lists.
			ListLogicalDevices.Add(new LogicalDevice(_model));
			UpdateModelContextMenu();

			//Обновляем атрибуты новой ноды
			UpdateModelAttributesNode(ListLogicalDevices.Last());
		}
		#endregion

		public List<MappingNode> GetDataAttributeEnablesNodes(ModelNode node)
		{
			List<MappingNode> listNodes = new List<MappingNode>();
			foreach (var child in node.Nodes)
			{
				// This if has no braces, so it covers the whole if/else that follows: a disabled
				// child is skipped together with its entire subtree.
				if(child.Enable)

				if (child.Type == TypeNode.Iec61850DataAttribute)
				{
					// An attribute is collected only if its ListSource offers at least one source
					// other than INTERNAL. Every other kind of node is searched recursively.
					if (((MappingNode)child).ListSource.Where(s => s.EnumIndex != (int)ModelAttributeValueType.INTERNAL).ToList().Count != 0)
						listNodes.Add((MappingNode)child);
				}
				else
				{
					listNodes.AddRange(GetDataAttributeEnablesNodes(child));
				}
			}

			return listNodes;
		}

		/// <summary>
		/// Works like GetDataAttributeEnablesNodes but ignores Enable, so disabled branches are
		/// included.
		/// </summary>
		public List<MappingNode> GetDataAttributeNodes(ModelNode node)
		{
			List<MappingNode> listNodes = new List<MappingNode>();
			foreach (var child in node.Nodes)
			{
				if (child.Type == TypeNode.Iec61850DataAttribute)
				{
					if (((MappingNode)child).ListSource.Where(s => s.EnumIndex != (int)ModelAttributeValueType.INTERNAL).ToList().Count != 0)
						listNodes.Add((MappingNode)child);
				}
				else
				{
					listNodes.AddRange(GetDataAttributeNodes(child));
				}
			}

			return listNodes;
		}

		public void UpdateListModelAttributes()
		{
			ListModelAttributes.Clear();

			foreach (LogicalDevice ld in ListLogicalDevices)
			{
				List<MappingNode> attributeNodes = GetDataAttributeEnablesNodes(ld);
				foreach (MappingNode node in attributeNodes)
				{
					// The filter is a case-sensitive ordinal substring match on FullPath; a null
					// or empty filter keeps every attribute.
					if (string.IsNullOrEmpty(AttributeFilter) || node.FullPath.Contains(AttributeFilter))
						ListModelAttributes.Add(node);
				}
			}
		}

		public void UpdateModelAttributesValueRef()
		{
			foreach (LogicalDevice ld in ListLogicalDevices)
			{
				List<MappingNode> attributeNodes = GetDataAttributeNodes(ld);
				foreach (MappingNode node in attributeNodes)
				{
					// Only attributes whose source is VALUE_REF are refreshed, and this only
					// raises their notifications without rebuilding their lists.
					if (node.Source.EnumIndex == (int)ModelAttributeValueType.VALUE_REF)
						node.UpdateValueRef();
				}
			}
		}

		public void UpdateModelAttributesNode(ModelNode node)
		{
			List<MappingNode> attributeNodes = GetDataAttributeNodes(node);

			foreach (MappingNode n in attributeNodes)
			{
				n.Update();
			}
		}

		public void UpdateModelAttributes()
		{
			foreach (LogicalDevice node in ListLogicalDevices)
			{
				UpdateModelAttributesNode(node);
			}
		}

		public void UpdateListParameters()
		{
			ListParameters.Clear();

			List<ParameterAddress> mappableParameters = new List<ParameterAddress>();
			// Parameters with IsTsOprosa set are excluded before the name filter, which is a
			// case-sensitive substring match on FullName.
			mappableParameters.AddRange(_model.ViewModel.ChannelsAdressing.ParametersAdressing.Where(x => x.IsTsOprosa == false));
			foreach (ParameterAddress par in mappableParameters)
			{
				if (string.IsNullOrEmpty(_parameterFilter) || par.FullName.Contains(_parameterFilter))
					ListParameters.Add(par);
			}
		}

		/// <summary>
		/// Обновить содержимое коллекции допустимых атрибутов моделей LD, LN, DO...
		/// </summary>
		public void UpdateMappingParameters()
		{
			// The two lists are independent; each one is cleared and rebuilt with its current
			// filter.
			UpdateListModelAttributes();
			UpdateListParameters();
		}
	}
}
