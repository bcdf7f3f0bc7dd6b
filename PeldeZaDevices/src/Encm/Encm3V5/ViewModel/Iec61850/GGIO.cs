/*
 * Builds the view model for a GGIO logical node in an IEC 61850 device model. It pre-creates lists
 * of indexed data objects (analog inputs, controls, statuses, counters), with as many per group as
 * the settings version allows. It then arranges them in Nodes in an order that depends on the
 * edition. The node's Add context menu and each added data object's Remove menu let the user grow
 * or shrink a group within that limit. AddDO works out where a new member goes from fixed anchor
 * nodes (OpTmh, Loc, LocSta) and the counts of the groups before it, so every group stays together
 * in its expected order.
 */
using Belvovex.Common.Extensions;
using PeldeZa.Devices.Common.View;
using PeldeZa.Devices.Encm.Encm3V5.Model;
using PeldeZa.Extensions;
using PeldeZa.Properties;
using EnsCommon;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Xml.Serialization;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850
{
	/// <summary>
	/// Every entry in Nodes is treated as an Iec61850DataObject through "as" casts, so a node of
	/// any other type would make the lambdas below throw a NullReferenceException.
	/// </summary>
	public class GGIO : COMMON
    {
        #region Public Preporties
        /// <summary>
        /// Reports this node as a GGIO logical node to the shared base logic.
        /// </summary>
        public override LogicalNodeType LnType => LogicalNodeType.GGIO;

        /// <summary>
        /// Parent "Add" menu entry; its child items are rebuilt per edition by InitContextMenu each
        /// time InitNodes runs.
        /// </summary>
        public ContextMenuItem addContextMenuItem { get; set; }

        /// <summary>
        /// Each group list below is filled in the constructor up to the settings-version limit for
        /// its base name, with zero-based indexes.
        /// </summary>
        public List<MeasuredValue> AnIn { get; set; }

        public List<SinglePointControl> SPCSO { get; set; }

        public List<DPC> DPCSO { get; set; }

        public List<INC> ISCSO { get; set; }

        public List<IntegerStatus> IntIn { get; set; }

        public List<SinglePointStatus> Alm { get; set; }

        public List<SinglePointStatus> Ind { get; set; }
        #endregion
        #region Edition 2
        public List<SinglePointStatus> Wrn { get; set; }

        /// <summary>
        /// These edition 2 single data objects are created in every case but are only appended to
        /// Nodes in the edition 2 branch of InitNodes.
        /// </summary>
        public DeviceNamePlate EEName_ed2_0 { get; set; }
        public EnumStatus EEHealth_ed2_0 { get; set; }

        public SinglePointStatus LocKey { get; set; }
        public SinglePointStatus Loc { get; set; }

        public List<APC> AnOut { get; set; }

        public List<BinaryCounter> CntRs { get; set; }

        public INC OpCntRs_ed2_0 { get; set; }

        public SinglePointControl LocSta { get; set; }
        #endregion

        /// <summary>
        /// Convenience overload that creates a non-mandatory node.
        /// </summary>
        public GGIO(LogicalDevice parentNode):this(parentNode, false)
        {
        }

        /// <summary>
        /// The node name passed to the base is empty; the base constructor has to run first,
        /// because ParentNode is read below to get the settings version.
        /// </summary>
        public GGIO(LogicalDevice parentNode, bool mandatory) : base(parentNode, string.Empty, mandatory)
        {
            AnIn = new List<MeasuredValue>();
            SPCSO = new List<SinglePointControl>();
            DPCSO = new List<DPC>();
            ISCSO = new List<INC>();
            IntIn = new List<IntegerStatus>();
            Alm = new List<SinglePointStatus>();
            Ind = new List<SinglePointStatus>();
            Wrn = new List<SinglePointStatus>();
            AnOut = new List<APC>();
            CntRs = new List<BinaryCounter>();
            // The loop bound of 32 caps every group at 32 members, even if
            // IEC61850_MODEL_LN_GGIO_DO_MAX_COUNT returns more. A group whose limit is 0 stays
            // empty. With a limit of 4, for example, indexes 0 to 3 are created.
            for (int index = 0; index < 32; ++index)
            {
                if (index < Encm3V5Constants.IEC61850_MODEL_LN_GGIO_DO_MAX_COUNT((base.ParentNode as LogicalDevice).Model.ViewModel.SettingsVersion, "AnIn"))
                    AnIn.Add(new MeasuredValue(this, "AnIn", true) { Index = (byte)index });
                if (index < Encm3V5Constants.IEC61850_MODEL_LN_GGIO_DO_MAX_COUNT((base.ParentNode as LogicalDevice).Model.ViewModel.SettingsVersion, "SPCSO"))
                    SPCSO.Add(new SinglePointControl(this, "SPCSO", true) { Index = (byte)index });
                if (index < Encm3V5Constants.IEC61850_MODEL_LN_GGIO_DO_MAX_COUNT((base.ParentNode as LogicalDevice).Model.ViewModel.SettingsVersion, "DPCSO"))
                    DPCSO.Add(new DPC(this, "DPCSO", true) { Index = (byte)index });
                if (index < Encm3V5Constants.IEC61850_MODEL_LN_GGIO_DO_MAX_COUNT((base.ParentNode as LogicalDevice).Model.ViewModel.SettingsVersion, "ISCSO"))
                    ISCSO.Add(new INC(this, "ISCSO", true) { Index = (byte)index });
                if (index < Encm3V5Constants.IEC61850_MODEL_LN_GGIO_DO_MAX_COUNT((base.ParentNode as LogicalDevice).Model.ViewModel.SettingsVersion, "IntIn"))
                    IntIn.Add(new IntegerStatus(this, "IntIn", true) { Index = (byte)index });
                if (index < Encm3V5Constants.IEC61850_MODEL_LN_GGIO_DO_MAX_COUNT((base.ParentNode as LogicalDevice).Model.ViewModel.SettingsVersion, "Alm"))
                    Alm.Add(new SinglePointStatus(this, "Alm", true) { Index = (byte)index });
                if (index < Encm3V5Constants.IEC61850_MODEL_LN_GGIO_DO_MAX_COUNT((base.ParentNode as LogicalDevice).Model.ViewModel.SettingsVersion, "Ind"))
                    Ind.Add(new SinglePointStatus(this, "Ind", true) { Index = (byte)index });
                if (index < Encm3V5Constants.IEC61850_MODEL_LN_GGIO_DO_MAX_COUNT((base.ParentNode as LogicalDevice).Model.ViewModel.SettingsVersion, "Wrn"))
                    Wrn.Add(new SinglePointStatus(this, "Wrn", true) { Index = (byte)index });
                if (index < Encm3V5Constants.IEC61850_MODEL_LN_GGIO_DO_MAX_COUNT((base.ParentNode as LogicalDevice).Model.ViewModel.SettingsVersion, "AnOut"))
                    AnOut.Add(new APC(this, "AnOut", true) { Index = (byte)index });
                if (index < Encm3V5Constants.IEC61850_MODEL_LN_GGIO_DO_MAX_COUNT((base.ParentNode as LogicalDevice).Model.ViewModel.SettingsVersion, "CntRs"))
                    CntRs.Add(new BinaryCounter(this, "CntRs", true) { Index = (byte)index });
            }
            EEName_ed2_0 = new DeviceNamePlate(this, "EEName");
            EEHealth_ed2_0 = new EnumStatus(this, "EEHealth");
            LocKey = new SinglePointStatus(this, "LocKey");
            Loc = new SinglePointStatus(this, "Loc");
            OpCntRs_ed2_0 = new INC(this, "OpCntRs");
            LocSta = new SinglePointControl(this, "LocSta");
            // The Add item is registered once here; InitContextMenu only replaces its children.
            addContextMenuItem = new ContextMenuItem(Localization.Add);
            ContextMenuItems.Add(addContextMenuItem);
            // Init is called last, after all lists, single data objects and the Add menu item
            // exist.
            Init();
        }

        #region Public Functions
        /// <summary>
        /// Rebuilds Nodes for the current edition. Group members are gathered first, then the base
        /// node set is built, then the members are appended back in edition-specific order and the
        /// Add menu is rebuilt.
        /// </summary>
        public override void InitNodes()
        {
            // Snapshots of the status/measurement groups and of the control groups, taken before
            // base.InitNodes runs and re-added after it.
            List < ModelNode > list = Nodes.Where(x => (x as Iec61850DataObject).BaseName == "IntIn" || (x as Iec61850DataObject).BaseName == "Alm" || (x as Iec61850DataObject).BaseName == "Wrn" || (x as Iec61850DataObject).BaseName == "Ind" || (x as Iec61850DataObject).BaseName == "AnIn" || (x as Iec61850DataObject).BaseName == "AnOut" || (x as Iec61850DataObject).BaseName == "CntRs").ToList();
            List<ModelNode> nodeList = Nodes.Where(x => (x as Iec61850DataObject).BaseName == "SPCSO" || (x as Iec61850DataObject).BaseName == "DPCSO" || (x as Iec61850DataObject).BaseName == "ISCSO").ToList();
            base.InitNodes();
            // Edition 1 re-adds every group, including Wrn, AnOut and CntRs, and none of the
            // edition 2 single data objects.
            if (Edition == EditionEnum.edition1)
            {
                // Edition 1 keeps AddDO's group order after OpTmh: AnIn, SPCSO, DPCSO, ISCSO,
                // IntIn, Alm, Ind; Wrn, AnOut and CntRs left from edition 2 follow.
                foreach (string name in new[] { "AnIn", "SPCSO", "DPCSO", "ISCSO", "IntIn", "Alm", "Ind", "Wrn", "AnOut", "CntRs" })
                    foreach (ModelNode modelNode in list.Concat(nodeList).Where(x => (x as Iec61850DataObject).BaseName == name))
                        Nodes.Add(modelNode);
            }
            else
            {
                // Edition 2 order: EEName, EEHealth, LocKey, Loc, then the status/measurement
                // groups, then OpCntRs and LocSta, then the control groups. AddDO relies on Loc
                // and LocSta as anchors for this layout.
                Nodes.Add(EEName_ed2_0);
                Nodes.Add(EEHealth_ed2_0);
                Nodes.Add(LocKey);
                Nodes.Add(Loc);
                // Within each group the members keep their snapshot order, so indexes stay
                // ascending.
                foreach (string name in new[] { "IntIn", "Alm", "Wrn", "Ind", "AnIn", "AnOut", "CntRs" })
                    foreach (ModelNode modelNode in list.Where(x => (x as Iec61850DataObject).BaseName == name))
                        Nodes.Add(modelNode);
                // OpCntRs and LocSta sit between the measurement groups and the control groups,
                // and LocSta is the anchor AddDO uses for SPCSO, DPCSO and ISCSO.
                Nodes.Add(OpCntRs_ed2_0);
                Nodes.Add(LocSta);
                foreach (ModelNode modelNode in nodeList)
                    Nodes.Add(modelNode);
            }
            // UpdateSupport runs on every node once the final order is in place.
            Nodes.ForEach(x => x.UpdateSupport());
            InitContextMenu();
        }

        /// <summary>
        /// Enables an Add menu item while the group's current member count is below the version
        /// limit for that base name. For example, 7 Alm nodes with a limit of 8 gives true.
        /// </summary>
        private bool CanAddDO(string name)
        {
            if (Nodes.Where(n => (n as Iec61850DataObject).BaseName == name).ToList().Count < Encm3V5Constants.IEC61850_MODEL_LN_GGIO_DO_MAX_COUNT((ParentNode as LogicalDevice).Model.ViewModel.SettingsVersion, name))
                return true;
            return false;
        }

        /// <summary>
        /// Creates one member of the named group and inserts it right after the group's last
        /// member, or at the group's slot when the group is empty, so that Nodes keeps the layout
        /// built by InitNodes.
        /// </summary>
        public override void AddDO(string name)
        {
            List<ModelNode> sameList = Nodes.Where(n => (n as Iec61850DataObject).BaseName == name).ToList();
            // The new index continues from the group's last member, or starts at 1 when the group
            // is empty.
            ModelNode lastNode = sameList.Count > 0 ? sameList.Last() : null;
            // Placeholder that the switches below replace for each group name they handle.
            Iec61850DataObject dataObject = new Iec61850DataObject(null, string.Empty);
            byte index = (byte)((lastNode == null) ? 1 : (lastNode as Iec61850DataObject).Index + 1);
            int insertIndex = 0;
            // The edition 1 anchor is OpTmh, and each case adds the counts of the groups that come
            // before it. First() throws InvalidOperationException if the anchor node is missing.
            if (Edition == EditionEnum.edition1)
            {
                insertIndex = Nodes.IndexOf(Nodes.Where(n => n.Name == "OpTmh").First());
                switch (name)
                {
                    case "AnIn":
                        dataObject = new MeasuredValue(this, "AnIn", true) { Index = index };
                        break;
                    case "SPCSO":
                        dataObject = new SinglePointControl(this, "SPCSO", true) { Index = index };
                        // SPCSO comes after all AnIn members, so their count is added to the
                        // anchor position.
                        insertIndex += Nodes.Where(n => (n as Iec61850DataObject).BaseName == "AnIn").ToList().Count;
                        break;
                    case "DPCSO":
                        dataObject = new DPC(this, "DPCSO", true) { Index = index };
                        // Each later case adds the counts of every group that comes before it,
                        // matching the order used in InitNodes.
                        insertIndex += Nodes.Where(n => (n as Iec61850DataObject).BaseName == "AnIn" || (n as Iec61850DataObject).BaseName == "SPCSO").ToList().Count;
                        break;
                    case "ISCSO":
                        dataObject = new INC(this, "ISCSO", true) { Index = index };
                        insertIndex += Nodes.Where(n => (n as Iec61850DataObject).BaseName == "AnIn" || (n as Iec61850DataObject).BaseName == "SPCSO" || (n as Iec61850DataObject).BaseName == "DPCSO").ToList().Count;
                        break;
                    case "IntIn":
                        dataObject = new IntegerStatus(this, "IntIn", true) { Index = index };
                        insertIndex += Nodes.Where(n => (n as Iec61850DataObject).BaseName == "AnIn" || (n as Iec61850DataObject).BaseName == "SPCSO" || (n as Iec61850DataObject).BaseName == "DPCSO" || (n as Iec61850DataObject).BaseName == "ISCSO").ToList().Count;
                        break;
                    case "Alm":
                        dataObject = new SinglePointStatus(this, "Alm", true) { Index = index };
                        insertIndex += Nodes.Where(n => (n as Iec61850DataObject).BaseName == "AnIn" || (n as Iec61850DataObject).BaseName == "SPCSO" || (n as Iec61850DataObject).BaseName == "DPCSO" || (n as Iec61850DataObject).BaseName == "ISCSO" || (n as Iec61850DataObject).BaseName == "IntIn").ToList().Count;
                        break;
                    case "Ind":
                        dataObject = new SinglePointStatus(this, "Ind", true) { Index = index };
                        insertIndex += Nodes.Where(n => (n as Iec61850DataObject).BaseName == "AnIn" || (n as Iec61850DataObject).BaseName == "SPCSO" || (n as Iec61850DataObject).BaseName == "DPCSO" || (n as Iec61850DataObject).BaseName == "ISCSO" || (n as Iec61850DataObject).BaseName == "IntIn" || (n as Iec61850DataObject).BaseName == "Alm").ToList().Count;
                        break;
                }
            }
            else
            {
                // The edition 2 status, measurement and counter groups are positioned relative to
                // Loc, in the order IntIn, Alm, Wrn, Ind, AnIn, AnOut, CntRs.
                switch (name)
                {
                    case "IntIn":
                        dataObject = new IntegerStatus(this, "IntIn", true) { Index = index };
                        insertIndex = Nodes.IndexOf(Nodes.Where(n => n.Name == "Loc").First());
                        break;
                    case "Alm":
                        dataObject = new SinglePointStatus(this, "Alm", true) { Index = index };
                        // For example, with Loc at 5 and 2 IntIn nodes, insertIndex is 7 before
                        // the existing Alm count is added.
                        insertIndex = Nodes.IndexOf(Nodes.Where(n => n.Name == "Loc").First()) + Nodes.Where(n => (n as Iec61850DataObject).BaseName == "IntIn").Count();
                        break;
                    case "Wrn":
                        dataObject = new SinglePointStatus(this, "Wrn", true) { Index = index };
                        insertIndex = Nodes.IndexOf(Nodes.Where(n => n.Name == "Loc").First()) + Nodes.Where(n => (n as Iec61850DataObject).BaseName == "IntIn" || (n as Iec61850DataObject).BaseName == "Alm").ToList().Count;
                        break;
                    case "Ind":
                        dataObject = new SinglePointStatus(this, "Ind", true) { Index = index };
                        insertIndex = Nodes.IndexOf(Nodes.Where(n => n.Name == "Loc").First()) + Nodes.Where(n => (n as Iec61850DataObject).BaseName == "IntIn" || (n as Iec61850DataObject).BaseName == "Alm" || (n as Iec61850DataObject).BaseName == "Wrn").ToList().Count;
                        break;
                    case "AnIn":
                        dataObject = new MeasuredValue(this, "AnIn", true) { Index = index };
                        insertIndex = Nodes.IndexOf(Nodes.Where(n => n.Name == "Loc").First()) + Nodes.Where(n => (n as Iec61850DataObject).BaseName == "IntIn" || (n as Iec61850DataObject).BaseName == "Alm" || (n as Iec61850DataObject).BaseName == "Wrn" || (n as Iec61850DataObject).BaseName == "Ind").ToList().Count;
                        break;
                    case "AnOut":
                        dataObject = new APC(this, "AnOut", true) { Index = index };
                        insertIndex = Nodes.IndexOf(Nodes.Where(n => n.Name == "Loc").First()) + Nodes.Where(n => (n as Iec61850DataObject).BaseName == "IntIn" || (n as Iec61850DataObject).BaseName == "Alm" || (n as Iec61850DataObject).BaseName == "Wrn" || (n as Iec61850DataObject).BaseName == "Ind" || (n as Iec61850DataObject).BaseName == "AnIn").ToList().Count;
                        break;
                    case "CntRs":
                        dataObject = new BinaryCounter(this, "CntRs", true) { Index = index };
                        insertIndex = Nodes.IndexOf(Nodes.Where(n => n.Name == "Loc").First()) + Nodes.Where(n => (n as Iec61850DataObject).BaseName == "IntIn" || (n as Iec61850DataObject).BaseName == "Alm" || (n as Iec61850DataObject).BaseName == "Wrn" || (n as Iec61850DataObject).BaseName == "Ind" || (n as Iec61850DataObject).BaseName == "AnIn" || (n as Iec61850DataObject).BaseName == "AnOut").ToList().Count;
                        break;
                }
                // The control groups are anchored at LocSta instead. Any name matches at most one
                // case across both switches, so the two never overwrite each other.
                switch (name)
                {
                    case "SPCSO":
                        dataObject = new SinglePointControl(this, "SPCSO", true) { Index = index };
                        insertIndex = Nodes.IndexOf(Nodes.Where(n => n.Name == "LocSta").First());
                        break;
                    case "DPCSO":
                        dataObject = new DPC(this, "DPCSO", true) { Index = index };
                        // DPCSO follows every SPCSO member, so the SPCSO count is added to the
                        // LocSta position.
                        insertIndex = Nodes.IndexOf(Nodes.Where(n => n.Name == "LocSta").First()) + Nodes.Where(n => (n as Iec61850DataObject).BaseName == "SPCSO").Count();
                        break;
                    case "ISCSO":
                        dataObject = new INC(this, "ISCSO", true) { Index = index };
                        insertIndex = Nodes.IndexOf(Nodes.Where(n => n.Name == "LocSta").First()) + Nodes.Where(n => (n as Iec61850DataObject).BaseName == "SPCSO" || (n as Iec61850DataObject).BaseName == "DPCSO").Count();
                        break;
                }
            }
            // Adding the existing members of the same group moves the slot past them. For example,
            // with Loc at 5, 2 IntIn and 1 Alm, adding an Alm gives 5+2+1=8, and the insert at 9
            // lands right after the existing Alm at 8.
            insertIndex += Nodes.Where(n => (n as Iec61850DataObject).BaseName == name).Count();
            // The +1 is needed because insertIndex points at the last node that should stay before
            // the new one, not at the free slot.
            Nodes.Insert(insertIndex + 1, dataObject);
            // Each added member gets its own Remove menu.
            DataObjectContextMenuInit(dataObject);
            // The model's attribute data is updated for the new data object after it has been
            // inserted.
            _logicalDevice.Model.Model.UpdateModelAttributesNode(dataObject);
        }
        #endregion

        #region Private Functions
        /// <summary>
        /// Asks the user how many members to add and then calls AddDO that many times, stopping at
        /// the version limit.
        /// </summary>
        public void AddDOFunction(string name)
        {
            CountWindow window = new CountWindow(string.Format("{0} {1}", Localization.Add, name));
            if (window.ShowDialog().GetValueOrDefault())
            {
                int howMuchCanAdd = 0;
                // Remaining capacity is measured once, before any adds. For example, a limit of 8
                // with 6 present leaves room for 2, so a request for 5 adds only 2.
                howMuchCanAdd = Encm3V5Constants.IEC61850_MODEL_LN_GGIO_DO_MAX_COUNT((ParentNode as LogicalDevice).Model.ViewModel.SettingsVersion, name) - Nodes.Where(n => (n as Iec61850DataObject).BaseName == name).ToList().Count;
                for (ulong index = 0; index < window.Count; ++index)
                {
                    // The loop counter is cast to int to compare it with the remaining capacity;
                    // the loop stops as soon as the capacity is used up.
                    if ((int)index >= howMuchCanAdd)
                        break;
                    AddDO(name);
                }
            }
        }

        /// <summary>
        /// Enables Remove while Nodes still holds members of the data object's group.
        /// </summary>
        private bool CanRemoveDO(Iec61850DataObject dataObject)
        {
            return Nodes.Where(n => (n as Iec61850DataObject).BaseName == dataObject.BaseName).ToList().Count > 0;
        }

        /// <summary>
        /// Removes the data object and renumbers the rest of its group from 1 in their current
        /// order, with UpdateName applied to each. For example, removing Ind2 of Ind1..Ind3 leaves
        /// Ind1 and a renumbered Ind2.
        /// </summary>
        private void RemoveDOFunction(Iec61850DataObject dataObject)
        {
            Nodes.Remove(dataObject);
            byte index = 1;
            foreach (var child in Nodes.Where(n => (n as Iec61850DataObject).BaseName == dataObject.BaseName))
            {
                (child as Iec61850DataObject).Index = index++;
                child.UpdateName();
            }
        }
        /// <summary>
        /// Clearing first keeps repeated InitNodes calls from piling up duplicate items. Each
        /// item's can-execute check is CanAddDO for that group, so an item turns inactive once its
        /// group reaches the limit.
        /// </summary>
        private void InitContextMenu()
        {
            addContextMenuItem.Items.Clear();
            // The edition 1 menu offers only the seven groups that edition 1 AddDO handles, in the
            // same order as its switch.
            if (Edition == EditionEnum.edition1)
            {
                addContextMenuItem.Items.Add(new ContextMenuItem("AnIn", new DelegateCommand(a => AddDOFunction("AnIn"), p => CanAddDO("AnIn"))));
                addContextMenuItem.Items.Add(new ContextMenuItem("SPCSO", new DelegateCommand(a => AddDOFunction("SPCSO"), p => CanAddDO("SPCSO"))));
                addContextMenuItem.Items.Add(new ContextMenuItem("DPCSO", new DelegateCommand(a => AddDOFunction("DPCSO"), p => CanAddDO("DPCSO"))));
                addContextMenuItem.Items.Add(new ContextMenuItem("ISCSO", new DelegateCommand(a => AddDOFunction("ISCSO"), p => CanAddDO("ISCSO"))));
                addContextMenuItem.Items.Add(new ContextMenuItem("IntIn", new DelegateCommand(a => AddDOFunction("IntIn"), p => CanAddDO("IntIn"))));
                addContextMenuItem.Items.Add(new ContextMenuItem("Alm", new DelegateCommand(a => AddDOFunction("Alm"), p => CanAddDO("Alm"))));
                addContextMenuItem.Items.Add(new ContextMenuItem("Ind", new DelegateCommand(a => AddDOFunction("Ind"), p => CanAddDO("Ind"))));
            }
            else
            {
                // The edition 2 menu follows the edition 2 node order: status and measurement
                // groups first, then the controls anchored at LocSta.
                addContextMenuItem.Items.Add(new ContextMenuItem("IntIn", new DelegateCommand(a => AddDOFunction("IntIn"), p => CanAddDO("IntIn"))));
                addContextMenuItem.Items.Add(new ContextMenuItem("Alm", new DelegateCommand(a => AddDOFunction("Alm"), p => CanAddDO("Alm"))));
                addContextMenuItem.Items.Add(new ContextMenuItem("Wrn", new DelegateCommand(a => AddDOFunction("Wrn"), p => CanAddDO("Wrn"))));
                addContextMenuItem.Items.Add(new ContextMenuItem("Ind", new DelegateCommand(a => AddDOFunction("Ind"), p => CanAddDO("Ind"))));
                addContextMenuItem.Items.Add(new ContextMenuItem("AnIn", new DelegateCommand(a => AddDOFunction("AnIn"), p => CanAddDO("AnIn"))));
                addContextMenuItem.Items.Add(new ContextMenuItem("AnOut", new DelegateCommand(a => AddDOFunction("AnOut"), p => CanAddDO("AnOut"))));
                addContextMenuItem.Items.Add(new ContextMenuItem("CntRs", new DelegateCommand(a => AddDOFunction("CntRs"), p => CanAddDO("CntRs"))));
                addContextMenuItem.Items.Add(new ContextMenuItem("SPCSO", new DelegateCommand(a => AddDOFunction("SPCSO"), p => CanAddDO("SPCSO"))));
                addContextMenuItem.Items.Add(new ContextMenuItem("DPCSO", new DelegateCommand(a => AddDOFunction("DPCSO"), p => CanAddDO("DPCSO"))));
                addContextMenuItem.Items.Add(new ContextMenuItem("ISCSO", new DelegateCommand(a => AddDOFunction("ISCSO"), p => CanAddDO("ISCSO"))));
            }
            // The node's own context menu is made visible once its items are built.
            ContextMenuItemsVisibility = System.Windows.Visibility.Visible;
        }
        /// <summary>
        /// Replaces the data object's menu with a new list holding only a Remove entry, bound to
        /// that specific instance.
        /// </summary>
        private void DataObjectContextMenuInit(Iec61850DataObject dataObject)
        {
            dataObject.ContextMenuItemsVisibility = System.Windows.Visibility.Visible;
            dataObject.ContextMenuItems = new List<ContextMenuItem>();
            dataObject.ContextMenuItems.Add(new ContextMenuItem(Localization.Remove, new DelegateCommand(a => RemoveDOFunction(dataObject), p => CanRemoveDO(dataObject))));
        }
        #endregion
    }
}
