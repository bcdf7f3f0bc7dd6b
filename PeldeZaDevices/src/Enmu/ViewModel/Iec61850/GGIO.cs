/*
 * Lets the user grow and shrink a general I/O logical node from its context menu. InitContextMenu
 * builds an Add submenu with one command per data-object kind. CanAddDO enables each command while
 * that kind is under its settings-version limit. The command runs AddDOFunction, which asks for a
 * count and calls AddDO up to the remaining capacity. AddDO creates the typed object, numbers it
 * after the last one of its kind, and inserts it into Nodes after the node named OpTmh, in kind
 * order. It also attaches a Remove command that deletes the object and renumbers the rest of its
 * kind.
 */
using PeldeZa.Devices.Common.View;
using PeldeZa.Devices.Enmu.Model;
using PeldeZa.Devices.Enmu.View;
using PeldeZa.Properties;
using EnsCommon;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace PeldeZa.Devices.Enmu.ViewModel.Iec61850
{
	public class GGIO : COMMON
	{
		public override LogicalNodeType LnType => LogicalNodeType.GGIO;

		/// <summary>
		/// Holds the Add submenu so InitContextMenu can take an earlier instance out of
		/// ContextMenuItems before adding a new one.
		/// </summary>
		public ContextMenuItem addContextMenuItem { get; set; }

		/// <summary>
		/// Логический узел General Process I/O Class
		/// </summary>
		public GGIO(LogicalDevice parentNode): this(parentNode, false) { }

		/// <summary>
		/// Логический узел General Process I/O Class
		/// </summary>
		public GGIO(LogicalDevice parentNode, bool mandatory) : base(parentNode, string.Empty, mandatory)
		{
			// InitNodes adds nothing, so further data objects appear only through AddDO.
			InitNodes();
			InitContextMenu();
		}

		private void InitNodes()
		{
		}

		/// <summary>
		/// Counts existing objects whose BaseName equals name and returns true only while that
		/// count is below the limit EnmuConstants gives for the parent device's settings version;
		/// unknown names return false. Each entry of Nodes is cast to Iec61850DataObject, so a node
		/// of any other type throws.
		/// </summary>
		private bool CanAddDO(string name)
		{
			switch (name)
			{
				case "AnIn":
					{
						// Example: with a limit of 4 and three AnIn present, 3 < 4 gives true;
						// with four present it falls through to false.
						if (Nodes.Where(n => ((Iec61850DataObject)n).BaseName == name).ToList().Count < EnmuConstants.IEC61850_MODEL_LN_GGIO_ANIN_MAX_COUNT(((LogicalDevice)ParentNode).Model.ViewModel.SettingsVersion))
							return true;
					} break;
				case "SPCSO":
					{
						if (Nodes.Where(n => ((Iec61850DataObject)n).BaseName == name).ToList().Count < EnmuConstants.IEC61850_MODEL_LN_GGIO_SPCSO_MAX_COUNT(((LogicalDevice)ParentNode).Model.ViewModel.SettingsVersion))
							return true;
					} break;
				case "DPCSO":
					{
						if (Nodes.Where(n => ((Iec61850DataObject)n).BaseName == name).ToList().Count < EnmuConstants.IEC61850_MODEL_LN_GGIO_DPCSO_MAX_COUNT(((LogicalDevice)ParentNode).Model.ViewModel.SettingsVersion))
							return true;
					}
					break;
				case "ISCSO":
					{
						if (Nodes.Where(n => ((Iec61850DataObject)n).BaseName == name).ToList().Count < EnmuConstants.IEC61850_MODEL_LN_GGIO_ISCSO_MAX_COUNT(((LogicalDevice)ParentNode).Model.ViewModel.SettingsVersion))
							return true;
					} break;
				case "IntIn":
					{
						if (Nodes.Where(n => ((Iec61850DataObject)n).BaseName == name).ToList().Count < EnmuConstants.IEC61850_MODEL_LN_GGIO_INTIN_MAX_COUNT(((LogicalDevice)ParentNode).Model.ViewModel.SettingsVersion))
							return true;
					} break;
				case "Alm":
					{
						if (Nodes.Where(n => ((Iec61850DataObject)n).BaseName == name).ToList().Count < EnmuConstants.IEC61850_MODEL_LN_GGIO_ALM_MAX_COUNT(((LogicalDevice)ParentNode).Model.ViewModel.SettingsVersion))
							return true;
					} break;
				case "Ind":
					{
						if (Nodes.Where(n => ((Iec61850DataObject)n).BaseName == name).ToList().Count < EnmuConstants.IEC61850_MODEL_LN_GGIO_IND_MAX_COUNT(((LogicalDevice)ParentNode).Model.ViewModel.SettingsVersion))
							return true;
					} break;
				default:
					return false;
			}
			return false;
		}

		public override void AddDO(string name)
		{
			List<ModelNode> nodes = Nodes.Where(n => ((Iec61850DataObject)n).BaseName == name).ToList();
			ModelNode lastNode = nodes.Count > 0 ? nodes.Last() : null;
			Iec61850DataObject dataObject = new Iec61850DataObject(null, string.Empty);
			// Numbers the new object one past the last of its kind, or 1 when none exist: after
			// AnIn1..AnIn3 it gets 4. RemoveDOFunction renumbers from 1, so the last index equals
			// the count.
			byte index = (byte)(lastNode == null ? 1 : ((Iec61850DataObject)lastNode).Index + 1);
			// Insertion is measured from OpTmh, which must be in Nodes or First throws. The kinds
			// are kept as consecutive blocks after it, in the order of the cases below.
			int edgeIndex = Nodes.IndexOf(Nodes.Where(n => n.Name == "OpTmh").First());

			switch (name)
			{
				case "AnIn": 
					{ 
						dataObject = new MV(this, name, true) { Index = index}; 
					} break;
				case "SPCSO":
					{ 
						dataObject = new SPC(this, name, true) { Index = index };
						// Each kind skips past the blocks of every kind listed before it.
						edgeIndex += Nodes.Where(n => ((Iec61850DataObject)n).BaseName == "AnIn").ToList().Count;
					} break;
				case "DPCSO":
					{
						dataObject = new DPC(this, name, true) { Index = index };
						edgeIndex += Nodes.Where(n => ((Iec61850DataObject)n).BaseName == "AnIn" || ((Iec61850DataObject)n).BaseName == "SPCSO").ToList().Count;
					} break;
				case "ISCSO":
					{ 
						dataObject = new INC(this, name, true) { Index = index };
						edgeIndex += Nodes.Where(n => ((Iec61850DataObject)n).BaseName == "AnIn" || ((Iec61850DataObject)n).BaseName == "SPCSO" || ((Iec61850DataObject)n).BaseName == "DPCSO").ToList().Count;
					} break;
				case "IntIn":
					{ 
						dataObject = new IntegerStatus(this, name, true) { Index = index };
						edgeIndex += Nodes.Where(n => ((Iec61850DataObject)n).BaseName == "AnIn" || ((Iec61850DataObject)n).BaseName == "SPCSO" || ((Iec61850DataObject)n).BaseName == "DPCSO" || ((Iec61850DataObject)n).BaseName == "ISCSO").ToList().Count;
					} break;
				case "Alm":
					{
						dataObject = new SinglePointStatus(this, name, true) { Index = index };
						edgeIndex += Nodes.Where(n => ((Iec61850DataObject)n).BaseName == "AnIn" || ((Iec61850DataObject)n).BaseName == "SPCSO" || ((Iec61850DataObject)n).BaseName == "DPCSO" || ((Iec61850DataObject)n).BaseName == "ISCSO" || ((Iec61850DataObject)n).BaseName == "IntIn").ToList().Count;
					} break;
				case "Ind":
					{
						dataObject = new SinglePointStatus(this, name, true) { Index = index };
						edgeIndex += Nodes.Where(n => ((Iec61850DataObject)n).BaseName == "AnIn" || ((Iec61850DataObject)n).BaseName == "SPCSO" || ((Iec61850DataObject)n).BaseName == "DPCSO" || ((Iec61850DataObject)n).BaseName == "ISCSO" || ((Iec61850DataObject)n).BaseName == "IntIn" || ((Iec61850DataObject)n).BaseName == "Alm").ToList().Count;
					} break;
			}
			// Adds the current block's own size so the object lands at its block's end. Example:
			// OpTmh at 5, AnIn at 6 and 7, one SPCSO at 8; adding a DPCSO gives 5 + 3 + 0 = 8 and
			// inserts at 9.
			edgeIndex += Nodes.Where(n => ((Iec61850DataObject)n).BaseName == name).ToList().Count;
			Nodes.Insert(edgeIndex + 1, dataObject);
			DataObjectContextMenuInit(dataObject);
			// Hands the new object to the device model's UpdateModelAttributesNode.
			_ld.Model.Model.UpdateModelAttributesNode(dataObject);
		}

		/// <summary>
		/// Shows CountWindow and, only when it returns true, adds up to the requested count without
		/// passing the kind's limit.
		/// </summary>
		public void AddDOFunction(string name)
		{
			CountWindow window = new CountWindow($"{Localization.Add} {name}");
			if (window.ShowDialog().GetValueOrDefault())
			{
				// maxCount is the remaining capacity, the limit minus the existing count; names
				// outside the seven kinds return without adding.
				int maxCount = 0;
				switch (name)
				{
					case "AnIn":
						{
							maxCount = EnmuConstants.IEC61850_MODEL_LN_GGIO_ANIN_MAX_COUNT(((LogicalDevice)ParentNode).Model.ViewModel.SettingsVersion) - Nodes.Where(n => ((Iec61850DataObject)n).BaseName == name).ToList().Count;
						}
						break;
					case "SPCSO":
						{
							maxCount = EnmuConstants.IEC61850_MODEL_LN_GGIO_SPCSO_MAX_COUNT(((LogicalDevice)ParentNode).Model.ViewModel.SettingsVersion) - Nodes.Where(n => ((Iec61850DataObject)n).BaseName == name).ToList().Count;
						}
						break;
					case "DPCSO":
						{
							maxCount = EnmuConstants.IEC61850_MODEL_LN_GGIO_DPCSO_MAX_COUNT(((LogicalDevice)ParentNode).Model.ViewModel.SettingsVersion) - Nodes.Where(n => ((Iec61850DataObject)n).BaseName == name).ToList().Count;
						}
						break;
					case "ISCSO":
						{
							maxCount = EnmuConstants.IEC61850_MODEL_LN_GGIO_ISCSO_MAX_COUNT(((LogicalDevice)ParentNode).Model.ViewModel.SettingsVersion) - Nodes.Where(n => ((Iec61850DataObject)n).BaseName == name).ToList().Count;
						}
						break;
					case "IntIn":
						{
							maxCount = EnmuConstants.IEC61850_MODEL_LN_GGIO_INTIN_MAX_COUNT(((LogicalDevice)ParentNode).Model.ViewModel.SettingsVersion) - Nodes.Where(n => ((Iec61850DataObject)n).BaseName == name).ToList().Count;
						}
						break;
					case "Alm":
						{
							maxCount = EnmuConstants.IEC61850_MODEL_LN_GGIO_ALM_MAX_COUNT(((LogicalDevice)ParentNode).Model.ViewModel.SettingsVersion) - Nodes.Where(n => ((Iec61850DataObject)n).BaseName == name).ToList().Count;
						}
						break;
					case "Ind":
						{
							maxCount = EnmuConstants.IEC61850_MODEL_LN_GGIO_IND_MAX_COUNT(((LogicalDevice)ParentNode).Model.ViewModel.SettingsVersion) - Nodes.Where(n => ((Iec61850DataObject)n).BaseName == name).ToList().Count;
						}
						break;
					default:
						return;
				}

				// Example: limit 8, five present and ten requested adds three; a capacity of zero
				// or less adds none.
				for (ulong i = 0; i < window.Count; i++)
				{
					if ((int)i >= maxCount)
						break;
					AddDO(name);
				}
			}
		}

		/// <summary>
		/// True while at least one object of the same kind is in Nodes, which holds as long as this
		/// object itself is still there.
		/// </summary>
		private bool CanRemoveDO(Iec61850DataObject dataObject)
		{
			List<ModelNode> nodes = Nodes.Where(n => ((Iec61850DataObject)n).BaseName == dataObject.BaseName).ToList();
			return nodes.Count > 0;
		}

		/// <summary>
		/// Deletes the object, then renumbers the rest of its kind from 1 in Nodes order and
		/// refreshes their names. Example: removing AnIn2 from AnIn1..AnIn3 leaves AnIn1, AnIn2.
		/// This keeps AddDO's last-index-plus-one numbering free of gaps.
		/// </summary>
		private void RemoveDOFunction(Iec61850DataObject dataObject)
		{
			Nodes.Remove(dataObject);

			byte i = 1;
			foreach (var node in Nodes.Where(n => ((Iec61850DataObject)n).BaseName == dataObject.BaseName))
			{
				((Iec61850DataObject)node).Index = i++;
				node.UpdateName();
			}
		}

		/// <summary>
		/// Each item pairs AddDOFunction with CanAddDO for one kind name. These names must match
		/// the cases in CanAddDO, AddDO and AddDOFunction.
		/// </summary>
		private void InitContextMenu()
		{
			ContextMenuItems.Remove(addContextMenuItem);
			addContextMenuItem = new ContextMenuItem(Localization.Add);
			addContextMenuItem.Items.Add(new ContextMenuItem("AnIn", new DelegateCommand(a => AddDOFunction("AnIn"), p => CanAddDO("AnIn"))));
			addContextMenuItem.Items.Add(new ContextMenuItem("SPCSO", new DelegateCommand(a => AddDOFunction("SPCSO"), p => CanAddDO("SPCSO"))));
			addContextMenuItem.Items.Add(new ContextMenuItem("DPCSO", new DelegateCommand(a => AddDOFunction("DPCSO"), p => CanAddDO("DPCSO"))));
			addContextMenuItem.Items.Add(new ContextMenuItem("ISCSO", new DelegateCommand(a => AddDOFunction("ISCSO"), p => CanAddDO("ISCSO"))));
			addContextMenuItem.Items.Add(new ContextMenuItem("IntIn", new DelegateCommand(a => AddDOFunction("IntIn"), p => CanAddDO("IntIn"))));
			addContextMenuItem.Items.Add(new ContextMenuItem("Alm", new DelegateCommand(a => AddDOFunction("Alm"), p => CanAddDO("Alm"))));
			addContextMenuItem.Items.Add(new ContextMenuItem("Ind", new DelegateCommand(a => AddDOFunction("Ind"), p => CanAddDO("Ind"))));

			ContextMenuItemsVisibility = Visibility.Visible;
			ContextMenuItems.Add(addContextMenuItem);
		}

		private void DataObjectContextMenuInit(Iec61850DataObject dataObject)
		{
			dataObject.ContextMenuItemsVisibility = Visibility.Visible;
			// Replaces any existing menu of the data object with a list holding only Remove, whose
			// lambdas capture this dataObject.
			dataObject.ContextMenuItems = new List<ContextMenuItem>();
			dataObject.ContextMenuItems.Add(new ContextMenuItem(Localization.Remove, new DelegateCommand(a => RemoveDOFunction(dataObject), p => CanRemoveDO(dataObject))));
		}
	}
}
