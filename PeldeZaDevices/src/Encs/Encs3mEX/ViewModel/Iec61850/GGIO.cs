/*
 * Builds and edits the GGIO logical node of the device's IEC 61850 model, whose data objects are
 * grouped by base name and sized by a per-settings-version limit. The constructor pre-fills one
 * list per group and creates the edition 2 single objects. InitNodes lays those groups out in
 * Nodes in the order of the active edition and rebuilds the Add submenu. AddDO inserts a new
 * object at the end of its group, using a fixed anchor node and the sizes of the groups ahead of
 * it. The layout InitNodes produces is therefore what AddDO depends on, while RemoveDOFunction
 * renumbers the rest of a group after a deletion.
 */
using PeldeZa.Devices.Encs.Encs3mEX.Model;
using PeldeZa.Extensions;
using EnsCommon;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850
{
    /// <summary>
    /// Logical node whose groups of data objects the user can grow up to a per-name limit and
    /// shrink again through context menus.
    /// </summary>
    public class GGIO : COMMON
    {
        /// <summary>
        /// Reports the GGIO logical node type to the shared base class.
        /// </summary>
        public override LogicalNodeType LnType => LogicalNodeType.GGIO;

        /// <summary>
        /// Parent "Add" menu entry, created once and added to ContextMenuItems in the constructor,
        /// so rebuilding its Items later never duplicates the entry itself.
        /// </summary>
        public ContextMenuItem addContextMenuItem { get; set; }

        /// <summary>
        /// Per-group lists filled by the constructor. AddDO and RemoveDOFunction work on Nodes, not
        /// on these lists.
        /// </summary>
        public List<MeasuredValue> AnIn { get; set; }

        public List<SPC> SPCSO { get; set; }
        public List<DoublePointControl> DPCSO { get; set; }
        public List<INC> ISCSO { get; set; }
        public List<IntegerStatus> IntIn { get; set; }
        public List<SinglePointStatus> Alm { get; set; }
        public List<SinglePointStatus> Ind { get; set; }
        // Edition 2.0
        public DeviceNameplate EEName_ed2_0 { get; set; }
        /// <summary>
        /// Single objects created for edition 2 and placed by InitNodes only when the edition is
        /// not edition 1.
        /// </summary>
        public ENS EEHealth_ed2_0 { get; set; }
        public SinglePointStatus LocKey { get; set; }
        /// <summary>
        /// Created with the name "Loc", which is the node AddDO in edition 2 looks up as the anchor
        /// for the status and analogue groups.
        /// </summary>
        public SinglePointStatus LocalMode { get; set; }
        public List<SinglePointStatus> Wrn { get; set; }
        public List<ControllableAnalogueSetPoint> AnOut { get; set; }
        public List<BinaryCounterReading> CntRs { get; set; }
        public INC OpCntRs_ed2_0 { get; set; }
        /// <summary>
        /// Created as "LocSta", the anchor AddDO in edition 2 uses to place SPCSO, DPCSO and ISCSO.
        /// </summary>
        public SPC LocSta { get; set; }

        /// <summary>
        /// Shorthand for a GGIO that is not mandatory.
        /// </summary>
        public GGIO(LogicalDevice parentNode) : this(parentNode, false)
        {

        }

        /// <summary>
        /// The base class gets an empty name and the mandatory flag, and the group limits are read
        /// from the parent device's settings version.
        /// </summary>
        public GGIO(LogicalDevice parentNode, bool mandatory) : base(parentNode, string.Empty, mandatory)
        {
            // Each list is created before the loop below fills it.
            AnIn = new List<MeasuredValue>();
            SPCSO = new List<SPC>();
            DPCSO = new List<DoublePointControl>();
            ISCSO = new List<INC>();
            IntIn = new List<IntegerStatus>();
            Alm = new List<SinglePointStatus>();
            Ind = new List<SinglePointStatus>();
            // Edition 2.0
            Wrn = new List<SinglePointStatus>();
            AnOut = new List<ControllableAnalogueSetPoint>();
            CntRs = new List<BinaryCounterReading>();

            // Each list gets as many objects as the settings-version limit allows, capped by the
            // loop at 32. The objects are indexed from 1.
            for (int i = 0; i < 32; i++)
            {
                // A limit of 0 for a name leaves that list empty. Example: a limit of 8 for AnIn
                // gives AnIn1 to AnIn8, with Index running from 1 to 8.
                if (i < Encs3mEXConstants.IEC61850_MODEL_LN_GGIO_DO_MAX_COUNT(ParentNode.Model.ViewModel.SettingsVersion, "AnIn"))
                {
                    AnIn.Add(new MeasuredValue(this, "AnIn", true) { Index = (byte)(i + 1) });
                }

                if (i < Encs3mEXConstants.IEC61850_MODEL_LN_GGIO_DO_MAX_COUNT(ParentNode.Model.ViewModel.SettingsVersion, "SPCSO"))
                {
                    SPCSO.Add(new SPC(this, "SPCSO", true) { Index = (byte)(i + 1) });
                }

                if (i < Encs3mEXConstants.IEC61850_MODEL_LN_GGIO_DO_MAX_COUNT(ParentNode.Model.ViewModel.SettingsVersion, "DPCSO"))
                {
                    DPCSO.Add(new DoublePointControl(this, "DPCSO", true) { Index = (byte)(i + 1) });
                }

                if (i < Encs3mEXConstants.IEC61850_MODEL_LN_GGIO_DO_MAX_COUNT(ParentNode.Model.ViewModel.SettingsVersion, "ISCSO"))
                {
                    ISCSO.Add(new INC(this, "ISCSO", true) { Index = (byte)(i + 1) });
                }

                if (i < Encs3mEXConstants.IEC61850_MODEL_LN_GGIO_DO_MAX_COUNT(ParentNode.Model.ViewModel.SettingsVersion, "IntIn"))
                {
                    IntIn.Add(new IntegerStatus(this, "IntIn", true) { Index = (byte)(i + 1) });
                }

                if (i < Encs3mEXConstants.IEC61850_MODEL_LN_GGIO_DO_MAX_COUNT(ParentNode.Model.ViewModel.SettingsVersion, "Alm"))
                {
                    Alm.Add(new SinglePointStatus(this, "Alm", true) { Index = (byte)(i + 1) });
                }

                if (i < Encs3mEXConstants.IEC61850_MODEL_LN_GGIO_DO_MAX_COUNT(ParentNode.Model.ViewModel.SettingsVersion, "Ind"))
                {
                    Ind.Add(new SinglePointStatus(this, "Ind", true) { Index = (byte)(i + 1) });
                }

                // Edition 2.0
                if (i < Encs3mEXConstants.IEC61850_MODEL_LN_GGIO_DO_MAX_COUNT(ParentNode.Model.ViewModel.SettingsVersion, "Wrn"))
                {
                    Wrn.Add(new SinglePointStatus(this, "Wrn", true) { Index = (byte)(i + 1) });
                }

                if (i < Encs3mEXConstants.IEC61850_MODEL_LN_GGIO_DO_MAX_COUNT(ParentNode.Model.ViewModel.SettingsVersion, "AnOut"))
                {
                    AnOut.Add(new ControllableAnalogueSetPoint(this, "AnOut", true) { Index = (byte)(i + 1) });
                }

                if (i < Encs3mEXConstants.IEC61850_MODEL_LN_GGIO_DO_MAX_COUNT(ParentNode.Model.ViewModel.SettingsVersion, "CntRs"))
                {
                    CntRs.Add(new BinaryCounterReading(this, "CntRs", true) { Index = (byte)(i + 1) });
                }
            }

            // Edition 2
            EEName_ed2_0 = new DeviceNameplate(this, "EEName");
            // These objects exist in both editions but only enter Nodes through the edition 2
            // branch of InitNodes.
            EEHealth_ed2_0 = new ENS(this, "EEHealth");
            LocKey = new SinglePointStatus(this, "LocKey");
            LocalMode = new SinglePointStatus(this, "Loc");
            OpCntRs_ed2_0 = new INC(this, "OpCntRs");
            LocSta = new SPC(this, "LocSta");

            // The submenu of this entry stays empty until InitContextMenu fills it for the active
            // edition.
            addContextMenuItem = new ContextMenuItem(Properties.Localization.Add);

            ContextMenuItems.Add(addContextMenuItem);
            // Init comes after every list and single object is set, since it runs with the full
            // object in place.
            Init();
        }

        /// <summary>
        /// Rebuilds Nodes for the current edition and, every time it runs, refreshes each node's
        /// support state and the Add submenu.
        /// </summary>
        public override void InitNodes()
        {
            // Both groups are captured before base.InitNodes() and appended again after it, the
            // first group by group in the edition 2 order AddDO assumes (IntIn, Alm, Wrn, Ind, AnIn,
            // AnOut, CntRs). Items keep their order within a group. Every node must be an
            // Iec61850DataObject, or the cast throws.
            var intIn_Alm_Wrn_Ind_AnIn_AnOut_CntRs_Nodes = Nodes.Where(x => ((Iec61850DataObject)x).BaseName == "IntIn" || ((Iec61850DataObject)x).BaseName == "Alm" || ((Iec61850DataObject)x).BaseName == "Wrn" || ((Iec61850DataObject)x).BaseName == "Ind" || ((Iec61850DataObject)x).BaseName == "AnIn" || ((Iec61850DataObject)x).BaseName == "AnOut" || ((Iec61850DataObject)x).BaseName == "CntRs")
                .OrderBy(x => System.Array.IndexOf(new[] { "IntIn", "Alm", "Wrn", "Ind", "AnIn", "AnOut", "CntRs" }, ((Iec61850DataObject)x).BaseName)).ToList();
            // Controls keep their existing order. They go after AnIn in edition 1 and after LocSta
            // in edition 2.
            var spcsO_dpcsO_iscsO_Nodes = Nodes.Where(x => ((Iec61850DataObject)x).BaseName == "SPCSO" || ((Iec61850DataObject)x).BaseName == "DPCSO" || ((Iec61850DataObject)x).BaseName == "ISCSO").ToList();
            // The captured nodes are appended after whatever base.InitNodes() leaves in Nodes.
            base.InitNodes();
            // Edition 1 result: AnIn, then SPCSO, DPCSO and ISCSO, then IntIn, Alm, Wrn, Ind,
            // AnOut and CntRs. Groups that are empty add nothing.
            if (Edition == EditionEnum.edition1)
            {
                // AddDO places the controls after AnIn and before IntIn in edition 1.
                foreach (var item in intIn_Alm_Wrn_Ind_AnIn_AnOut_CntRs_Nodes.Where(x => ((Iec61850DataObject)x).BaseName == "AnIn"))
                {
                    this.Nodes.Add(item);
                }

                foreach (var item in spcsO_dpcsO_iscsO_Nodes)
                {
                    this.Nodes.Add(item);
                }

                // The captured order is kept here, so the rest go in as IntIn, Alm, Wrn, Ind,
                // AnOut, CntRs.
                foreach (var item in intIn_Alm_Wrn_Ind_AnIn_AnOut_CntRs_Nodes.Where(x => ((Iec61850DataObject)x).BaseName != "AnIn"))
                {
                    this.Nodes.Add(item);
                }
            }
            else
            {
                //edition 2
                this.Nodes.Add(EEName_ed2_0);
                // Edition 2 result: EEName, EEHealth, LocKey, Loc, the seven status and analogue
                // groups, OpCntRs, LocSta, then the controls. This places "Loc" and "LocSta" where
                // AddDO expects them.
                this.Nodes.Add(EEHealth_ed2_0);
                this.Nodes.Add(LocKey);
                this.Nodes.Add(LocalMode);
                foreach (var item in intIn_Alm_Wrn_Ind_AnIn_AnOut_CntRs_Nodes)
                {
                    this.Nodes.Add(item);
                }
                this.Nodes.Add(OpCntRs_ed2_0);
                this.Nodes.Add(LocSta);
                foreach (var item in spcsO_dpcsO_iscsO_Nodes)
                {
                    this.Nodes.Add(item);
                }
            }

            // Support is refreshed only after the whole list is rebuilt, so each node sees the
            // final layout.
            Nodes.ForEach(x => x.UpdateSupport());
            // The submenu is rebuilt last so its entries match the edition just applied.
            InitContextMenu();
        }

        /// <summary>
        /// CanExecute check for each Add entry: true while the group holds fewer nodes than the
        /// settings-version limit for that name.
        /// </summary>
        private bool CanAddDO(string name)
        {
            if (Nodes.Where(n => ((Iec61850DataObject)n).BaseName == name).ToList().Count < Encs3mEXConstants.IEC61850_MODEL_LN_GGIO_DO_MAX_COUNT(ParentNode.Model.ViewModel.SettingsVersion, name))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Inserts one new object at the end of its group. In edition 1 the position is counted
        /// from the "OpTmh" node, and in edition 2 from "Loc" or "LocSta". The count adds the sizes
        /// of the groups laid out before this one and then the size of this group. A missing anchor
        /// node makes First() throw.
        /// </summary>
        public override void AddDO(string name)
        {
            // Same-named nodes are found by BaseName, so the numbered names of the members do not
            // matter.
            var nodes = Nodes.Where(n => ((Iec61850DataObject)n).BaseName == name).ToList();
            var lastNode = nodes.Count > 0 ? nodes.Last() : null;
            // dataObject keeps this empty object when name matches none of the cases below.
            Iec61850DataObject dataObject = new Iec61850DataObject(null, string.Empty);
            // A new object's Index is the last same-named node's Index plus one, or 1 when none
            // exists yet. The constructor numbers its objects from 1, so a list built there and
            // then extended continues from its highest index.
            byte index = (byte)(lastNode == null ? 1 : ((Iec61850DataObject)lastNode).Index + 1);
            // Holds the position of the last node before the insertion point. Insert uses this
            // value plus one.
            int indexInList = 0;
            if (Edition == EditionEnum.edition1)
            {
                // Edition 1 order after OpTmh: AnIn, SPCSO, DPCSO, ISCSO, IntIn, Alm, Ind. Each
                // case adds the sizes of the groups ahead of its own.
                indexInList = Nodes.IndexOf(Nodes.Where(n => n.Name == "OpTmh").First());
                switch (name)
                {
                    case "AnIn":
                        dataObject = new MeasuredValue(this, "AnIn", true) { Index = index };
                        break;
                    case "SPCSO":
                        dataObject = new SPC(this, "SPCSO", true) { Index = index };
                        // Example: OpTmh at 5 and 2 AnIn give 7 here. With 3 SPCSO already
                        // present, the final step gives 10, and the insert at 11 follows SPCSO at
                        // 8 to 10.
                        indexInList += Nodes.Where(n => ((Iec61850DataObject)n).BaseName == "AnIn").ToList().Count;
                        break;
                    case "DPCSO":
                        dataObject = new DoublePointControl(this, "DPCSO", true) { Index = index };
                        indexInList += Nodes.Where(n => ((Iec61850DataObject)n).BaseName == "AnIn" || ((Iec61850DataObject)n).BaseName == "SPCSO").ToList().Count;
                        break;
                    case "ISCSO":
                        dataObject = new INC(this, "ISCSO", true) { Index = index };
                        indexInList += Nodes.Where(n => ((Iec61850DataObject)n).BaseName == "AnIn" || ((Iec61850DataObject)n).BaseName == "SPCSO" || ((Iec61850DataObject)n).BaseName == "DPCSO").ToList().Count;
                        break;
                    case "IntIn":
                        dataObject = new IntegerStatus(this, "IntIn", true) { Index = index };
                        indexInList += Nodes.Where(n => ((Iec61850DataObject)n).BaseName == "AnIn" || ((Iec61850DataObject)n).BaseName == "SPCSO" || ((Iec61850DataObject)n).BaseName == "DPCSO" || ((Iec61850DataObject)n).BaseName == "ISCSO").ToList().Count;
                        break;
                    case "Alm":
                        dataObject = new SinglePointStatus(this, "Alm", true) { Index = index };
                        indexInList += Nodes.Where(n => ((Iec61850DataObject)n).BaseName == "AnIn" || ((Iec61850DataObject)n).BaseName == "SPCSO" || ((Iec61850DataObject)n).BaseName == "DPCSO" || ((Iec61850DataObject)n).BaseName == "ISCSO" || ((Iec61850DataObject)n).BaseName == "IntIn").ToList().Count;
                        break;
                    case "Ind":
                        dataObject = new SinglePointStatus(this, "Ind", true) { Index = index };
                        indexInList += Nodes.Where(n => ((Iec61850DataObject)n).BaseName == "AnIn" || ((Iec61850DataObject)n).BaseName == "SPCSO" || ((Iec61850DataObject)n).BaseName == "DPCSO" || ((Iec61850DataObject)n).BaseName == "ISCSO" || ((Iec61850DataObject)n).BaseName == "IntIn" || ((Iec61850DataObject)n).BaseName == "Alm").ToList().Count;
                        break;
                }
            }
            else
            {
                // This switch handles the status and analogue names and the next one handles the
                // controls. A name matches at most one of them.
                switch (name)
                {
                    case "IntIn":
                        dataObject = new IntegerStatus(this, "IntIn", true) { Index = index };
                        // IntIn opens the block that comes straight after the "Loc" node.
                        indexInList = Nodes.IndexOf(Nodes.Where(n => n.Name == "Loc").First());
                        break;
                    case "Alm":
                        dataObject = new SinglePointStatus(this, "Alm", true) { Index = index };
                        // Example: Loc at 3 and 2 IntIn give 5. With 1 Alm already present, the
                        // final step gives 6, and the insert at 7 follows Alm at 6.
                        indexInList = Nodes.IndexOf(Nodes.Where(n => n.Name == "Loc").First()) + Nodes.Count(n => ((Iec61850DataObject)n).BaseName == "IntIn");
                        break;
                    case "Wrn":
                        dataObject = new SinglePointStatus(this, "Wrn", true) { Index = index };
                        indexInList = Nodes.IndexOf(Nodes.Where(n => n.Name == "Loc").First()) + Nodes.Where(n => ((Iec61850DataObject)n).BaseName == "IntIn" || ((Iec61850DataObject)n).BaseName == "Alm").ToList().Count;
                        break;
                    case "Ind":
                        dataObject = new SinglePointStatus(this, "Ind", true) { Index = index };
                        indexInList = Nodes.IndexOf(Nodes.Where(n => n.Name == "Loc").First()) + Nodes.Where(n => ((Iec61850DataObject)n).BaseName == "IntIn" || ((Iec61850DataObject)n).BaseName == "Alm" || ((Iec61850DataObject)n).BaseName == "Wrn").ToList().Count;
                        break;
                    case "AnIn":
                        dataObject = new MeasuredValue(this, "AnIn", true) { Index = index };
                        indexInList = Nodes.IndexOf(Nodes.Where(n => n.Name == "Loc").First()) + Nodes.Where(n => ((Iec61850DataObject)n).BaseName == "IntIn" || ((Iec61850DataObject)n).BaseName == "Alm" || ((Iec61850DataObject)n).BaseName == "Wrn" || ((Iec61850DataObject)n).BaseName == "Ind").ToList().Count;
                        break;
                    case "AnOut":
                        dataObject = new ControllableAnalogueSetPoint(this, "AnOut", true) { Index = index };
                        indexInList = Nodes.IndexOf(Nodes.Where(n => n.Name == "Loc").First()) + Nodes.Where(n => ((Iec61850DataObject)n).BaseName == "IntIn" || ((Iec61850DataObject)n).BaseName == "Alm" || ((Iec61850DataObject)n).BaseName == "Wrn" || ((Iec61850DataObject)n).BaseName == "Ind" || ((Iec61850DataObject)n).BaseName == "AnIn").ToList().Count;
                        break;
                    case "CntRs":
                        dataObject = new BinaryCounterReading(this, "CntRs", true) { Index = index };
                        indexInList = Nodes.IndexOf(Nodes.Where(n => n.Name == "Loc").First()) + Nodes.Where(n => ((Iec61850DataObject)n).BaseName == "IntIn" || ((Iec61850DataObject)n).BaseName == "Alm" || ((Iec61850DataObject)n).BaseName == "Wrn" || ((Iec61850DataObject)n).BaseName == "Ind" || ((Iec61850DataObject)n).BaseName == "AnIn" || ((Iec61850DataObject)n).BaseName == "AnOut").ToList().Count;
                        break;
                }
                // The controls are counted from LocSta, because InitNodes puts them after it in
                // edition 2.
                switch (name)
                {
                    case "SPCSO":
                        dataObject = new SPC(this, "SPCSO", true) { Index = index };
                        indexInList = Nodes.IndexOf(Nodes.Where(n => n.Name == "LocSta").First());
                        break;
                    case "DPCSO":
                        dataObject = new DoublePointControl(this, "DPCSO", true) { Index = index };
                        indexInList = Nodes.IndexOf(Nodes.Where(n => n.Name == "LocSta").First()) + Nodes.Where(n => ((Iec61850DataObject)n).BaseName == "SPCSO").ToList().Count;
                        break;
                    case "ISCSO":
                        dataObject = new INC(this, "ISCSO", true) { Index = index };
                        indexInList = Nodes.IndexOf(Nodes.Where(n => n.Name == "LocSta").First()) + Nodes.Where(n => ((Iec61850DataObject)n).BaseName == "SPCSO" || ((Iec61850DataObject)n).BaseName == "DPCSO").ToList().Count;
                        break;
                }
            }

            // Adding the group's own size moves the position past its last member. With an empty
            // group the insert lands right after the preceding group or the anchor.
            indexInList += Nodes.Where(n => ((Iec61850DataObject)n).BaseName == name).ToList().Count;
            // Insert goes one after the computed position, since that position points at the last
            // node before the insertion point.
            Nodes.Insert(indexInList + 1, dataObject);
            // Only objects added here get the Remove menu.
            DataObjectContextMenuInit(dataObject);
            // The model attributes are updated after the insert, once the object is in Nodes.
            this._ld.Model.Model.UpdateModelAttributesNode(dataObject);
        }

        /// <summary>
        /// Runs the Add entry: asks for a count and adds up to that many objects, never beyond the
        /// free space left under the limit.
        /// </summary>
        public void AddDOFunction(string name)
        {
            global::PeldeZa.Devices.Common.View.CountWindow countWindow = new global::PeldeZa.Devices.Common.View.CountWindow($"{Properties.Localization.Add} {name}");
            // Anything but true, such as a cancelled dialog, adds nothing.
            if (countWindow.ShowDialog() == true)
            {
                int freeCount = 0;
                // Free space is read once before the loop. Example: a limit of 32 with 30 present
                // gives 2, so a request for 5 adds 2.
                freeCount = Encs3mEXConstants.IEC61850_MODEL_LN_GGIO_DO_MAX_COUNT(ParentNode.Model.ViewModel.SettingsVersion, name) - Nodes.Where(n => ((Iec61850DataObject)n).BaseName == name).ToList().Count;
                for (ulong i = 0; i < countWindow.Count; i++)
                {
                    // A free count of zero or less ends the loop before any add.
                    if ((int)i >= freeCount)
                    {
                        break;
                    }
                    AddDO(name);
                }
            }
        }

        /// <summary>
        /// CanExecute for Remove: true while at least one node with this object's BaseName is still
        /// in Nodes.
        /// </summary>
        private bool CanRemoveDO(Iec61850DataObject dataObject)
        {
            if (Nodes.Where(n => ((Iec61850DataObject)n).BaseName == dataObject.BaseName).ToList().Count > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Deletes one object and renumbers the rest of its group so that their indexes run from 1
        /// with no gaps.
        /// </summary>
        private void RemoveDOFunction(Iec61850DataObject dataObject)
        {
            // The node is removed before renumbering so that it is not counted.
            Nodes.Remove(dataObject);
            byte index = 1;
            // Renumbering follows the order of Nodes. Example: removing Ind2 from Ind1 to Ind4
            // leaves the old Ind1, Ind3 and Ind4 as Index 1, 2 and 3.
            foreach (var node in Nodes.Where(n => ((Iec61850DataObject)n).BaseName == dataObject.BaseName))
            {
                var currObject = ((Iec61850DataObject)node);
                {
                    currObject.Index = index;
                    index++;
                    // UpdateName is called after each new Index so the shown name follows it.
                    node.UpdateName();
                }
            }
        }

        /// <summary>
        /// Fills the Add submenu with one entry per name valid for the current edition, in the same
        /// order InitNodes lays the groups out.
        /// </summary>
        void InitContextMenu()
        {
            // Clearing first keeps repeated InitNodes calls from stacking duplicate entries.
            addContextMenuItem.Items.Clear();
            // Edition 1 offers only the seven names its AddDO branch handles. Wrn, AnOut and CntRs
            // appear only in edition 2.
            if (Edition == EditionEnum.edition1)
            {
                addContextMenuItem.Items.Add(new ContextMenuItem("AnIn", new DelegateCommand((object a) => AddDOFunction("AnIn"), (object p) => CanAddDO("AnIn"))));
                addContextMenuItem.Items.Add(new ContextMenuItem("SPCSO", new DelegateCommand((object a) => AddDOFunction("SPCSO"), (object p) => CanAddDO("SPCSO"))));
                addContextMenuItem.Items.Add(new ContextMenuItem("DPCSO", new DelegateCommand((object a) => AddDOFunction("DPCSO"), (object p) => CanAddDO("DPCSO"))));
                addContextMenuItem.Items.Add(new ContextMenuItem("ISCSO", new DelegateCommand((object a) => AddDOFunction("ISCSO"), (object p) => CanAddDO("ISCSO"))));
                addContextMenuItem.Items.Add(new ContextMenuItem("IntIn", new DelegateCommand((object a) => AddDOFunction("IntIn"), (object p) => CanAddDO("IntIn"))));
                addContextMenuItem.Items.Add(new ContextMenuItem("Alm", new DelegateCommand((object a) => AddDOFunction("Alm"), (object p) => CanAddDO("Alm"))));
                addContextMenuItem.Items.Add(new ContextMenuItem("Ind", new DelegateCommand((object a) => AddDOFunction("Ind"), (object p) => CanAddDO("Ind"))));
            }
            else
            {
                addContextMenuItem.Items.Add(new ContextMenuItem("IntIn", new DelegateCommand((object a) => AddDOFunction("IntIn"), (object p) => CanAddDO("IntIn"))));
                addContextMenuItem.Items.Add(new ContextMenuItem("Alm", new DelegateCommand((object a) => AddDOFunction("Alm"), (object p) => CanAddDO("Alm"))));
                addContextMenuItem.Items.Add(new ContextMenuItem("Wrn", new DelegateCommand((object a) => AddDOFunction("Wrn"), (object p) => CanAddDO("Wrn"))));
                addContextMenuItem.Items.Add(new ContextMenuItem("Ind", new DelegateCommand((object a) => AddDOFunction("Ind"), (object p) => CanAddDO("Ind"))));
                addContextMenuItem.Items.Add(new ContextMenuItem("AnIn", new DelegateCommand((object a) => AddDOFunction("AnIn"), (object p) => CanAddDO("AnIn"))));
                addContextMenuItem.Items.Add(new ContextMenuItem("AnOut", new DelegateCommand((object a) => AddDOFunction("AnOut"), (object p) => CanAddDO("AnOut"))));
                addContextMenuItem.Items.Add(new ContextMenuItem("CntRs", new DelegateCommand((object a) => AddDOFunction("CntRs"), (object p) => CanAddDO("CntRs"))));
                addContextMenuItem.Items.Add(new ContextMenuItem("SPCSO", new DelegateCommand((object a) => AddDOFunction("SPCSO"), (object p) => CanAddDO("SPCSO"))));
                addContextMenuItem.Items.Add(new ContextMenuItem("DPCSO", new DelegateCommand((object a) => AddDOFunction("DPCSO"), (object p) => CanAddDO("DPCSO"))));
                addContextMenuItem.Items.Add(new ContextMenuItem("ISCSO", new DelegateCommand((object a) => AddDOFunction("ISCSO"), (object p) => CanAddDO("ISCSO"))));
            }
            // The node's own menu is shown once the submenu is filled.
            ContextMenuItemsVisibility = Visibility.Visible;
        }

        /// <summary>
        /// Gives an added object a context menu holding a single Remove entry.
        /// </summary>
        private void DataObjectContextMenuInit(Iec61850DataObject dataObject)
        {
            dataObject.ContextMenuItemsVisibility = Visibility.Visible;
            // Any earlier menu on the object is replaced, not extended.
            dataObject.ContextMenuItems = new List<ContextMenuItem>();
            // The lambdas capture this exact object, so Remove always deletes the node it was
            // opened on.
            dataObject.ContextMenuItems.Add(new ContextMenuItem(Properties.Localization.Remove, new DelegateCommand((object a) => RemoveDOFunction(dataObject), (object p) => CanRemoveDO(dataObject))));
        }
    }
}
