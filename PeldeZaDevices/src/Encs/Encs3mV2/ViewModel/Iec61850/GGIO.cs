/*
 * Builds and edits the GGIO logical node of the device's IEC 61850 model, whose data objects are
 * kept in one ordered Nodes collection. The constructor fills per-group lists of indexed data
 * objects, capped by a per-settings-version maximum. It also creates the fixed edition 2 objects
 * and the Add menu item, then calls Init. InitNodes lays Nodes out in an order that depends on the
 * edition and rebuilds the Add submenu, and AddDO relies on that same order to find where a new
 * object goes by counting preceding groups from an anchor node. The Add submenu runs
 * AddDOFunction, which asks for a count and calls AddDO up to the remaining capacity, and every
 * object added this way gets a Remove entry that deletes it and renumbers its group from 1.
 */
using PeldeZa.Devices.Common.View;
using PeldeZa.Devices.Encs.Encs3mV2.Model;
using PeldeZa.Extensions;
using PeldeZa.Properties;
using EnsCommon;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850
{
    /// <summary>
    /// Nodes, Edition, ParentNode, ContextMenuItems and ContextMenuItemsVisibility, used
    /// throughout, are inherited members rather than ones declared here.
    /// </summary>
    public class GGIO : COMMON
    {
        #region Properties

        public override LogicalNodeType LnType => LogicalNodeType.GGIO;
        /// <summary>
        /// Parent entry of the Add submenu. The constructor adds it once to ContextMenuItems, and
        /// InitContextMenu clears and refills its Items for the current edition.
        /// </summary>
        public ContextMenuItem addContextMenuItem { get; set; }
        
        /// <summary>
        /// The indexed groups hold the objects made in the constructor, indexes starting at 1.
        /// AddDO and RemoveDOFunction change Nodes only, not these lists.
        /// </summary>
        public List<MV> AnIn { get; set; }
        public List<SPC> SPCSO { get; set; }
        public List<DoublePointControl> DPCSO { get; set; }
        public List<INC> ISCSO { get; set; }
        public List<INS> IntIn { get; set; }
        public List<SinglePointStatus> Alm { get; set; }
        public List<SinglePointStatus> Ind { get; set; }


        /// <summary>
        /// These fixed objects, together with LocKey, LocalOperation, OpCntRs_ed2_0 and LocSta, are
        /// put into Nodes by InitNodes only when the edition is not Ed_1_0.
        /// </summary>
        public DPL EEName_ed2_0 { get; set; }
        public ENS EEHealth_ed2_0 { get; set; }
        public SinglePointStatus LocKey { get; set; }
        /// <summary>
        /// Its data object is named Loc. In edition 2, AddDO uses the node named Loc as the anchor
        /// for the status and analogue groups.
        /// </summary>
        public SinglePointStatus LocalOperation { get; set; }

        public List<SinglePointStatus> Wrn { get; set; }
        public List<ControllableAnalogueSetpoint> AnOut { get; set; }
        public List<BCR> CntRs { get; set; }

        public INC OpCntRs_ed2_0 { get; set; }
        /// <summary>
        /// Named LocSta. In edition 2, the command groups SPCSO, DPCSO and ISCSO are inserted right
        /// after it.
        /// </summary>
        public SPC LocSta { get; set; }


        #endregion
        #region Constructor

        /// <summary>
        /// Same as passing mandatory as false.
        /// </summary>
        public GGIO(LogicalDevice parentNode) : this(parentNode, false) { }
        /// <summary>
        /// Every list is created before the loop fills it, so none of them is null once
        /// construction ends.
        /// </summary>
        public GGIO(LogicalDevice parentNode, bool mandatory) : base(parentNode, string.Empty, mandatory)
        {
            AnIn = new List<MV>();
            SPCSO = new List<SPC>();
            DPCSO = new List<DoublePointControl>();
            ISCSO = new List<INC>();
            IntIn = new List<INS>();
            Alm = new List<SinglePointStatus>();
            Ind = new List<SinglePointStatus>();
            Wrn = new List<SinglePointStatus>();
            AnOut = new List<ControllableAnalogueSetpoint>();
            CntRs = new List<BCR>();

            // At most 32 objects of each group are created here, whatever the maximum is. Each
            // group gets min(32, max) objects, indexed from 1. Example: a maximum of 8 gives
            // indexes 1 to 8, and a maximum of 0 leaves the list empty.
            for (int i = 0; i < 32; i++)
            {
                // The maximum is looked up for the settings version held by ParentNode's model on
                // every pass. CanAddDO and AddDOFunction use the same lookup, so the constructor,
                // the menu check and the add dialog all share one cap per group.
                if (i < Encs3mV3Constants.IEC61850_MODEL_LN_GGIO_DO_MAX_COUNT(ParentNode.Model.ViewModel.SettingsVersion, "AnIn"))
                {
                    // The index (byte)(i + 1) runs from 1 to 32 because i stops at 31, so the cast
                    // cannot wrap here.
                    AnIn.Add(new MV(this, "AnIn", true) { Index = (byte)(i + 1) });
                }
                if (i < Encs3mV3Constants.IEC61850_MODEL_LN_GGIO_DO_MAX_COUNT(ParentNode.Model.ViewModel.SettingsVersion, "SPCSO"))
                {
                    SPCSO.Add(new SPC(this, "SPCSO", true) { Index = (byte)(i + 1) });
                }
                if (i < Encs3mV3Constants.IEC61850_MODEL_LN_GGIO_DO_MAX_COUNT(ParentNode.Model.ViewModel.SettingsVersion, "DPCSO"))
                {
                    DPCSO.Add(new DoublePointControl(this, "DPCSO", true) { Index = (byte)(i + 1) });
                }
                if (i < Encs3mV3Constants.IEC61850_MODEL_LN_GGIO_DO_MAX_COUNT(ParentNode.Model.ViewModel.SettingsVersion, "ISCSO"))
                {
                    ISCSO.Add(new INC(this, "ISCSO", true) { Index = (byte)(i + 1) });
                }
                if (i < Encs3mV3Constants.IEC61850_MODEL_LN_GGIO_DO_MAX_COUNT(ParentNode.Model.ViewModel.SettingsVersion, "IntIn"))
                {
                    IntIn.Add(new INS(this, "IntIn", true) { Index = (byte)(i + 1) });
                }
                if (i < Encs3mV3Constants.IEC61850_MODEL_LN_GGIO_DO_MAX_COUNT(ParentNode.Model.ViewModel.SettingsVersion, "Alm"))
                {
                    Alm.Add(new SinglePointStatus(this, "Alm", true) { Index = (byte)(i + 1) });
                }
                if (i < Encs3mV3Constants.IEC61850_MODEL_LN_GGIO_DO_MAX_COUNT(ParentNode.Model.ViewModel.SettingsVersion, "Ind"))
                {
                    Ind.Add(new SinglePointStatus(this, "Ind", true) { Index = (byte)(i + 1) });
                }
                if (i < Encs3mV3Constants.IEC61850_MODEL_LN_GGIO_DO_MAX_COUNT(ParentNode.Model.ViewModel.SettingsVersion, "Wrn"))
                {
                    Wrn.Add(new SinglePointStatus(this, "Wrn", true) { Index = (byte)(i + 1) });
                }
                if (i < Encs3mV3Constants.IEC61850_MODEL_LN_GGIO_DO_MAX_COUNT(ParentNode.Model.ViewModel.SettingsVersion, "AnOut"))
                {
                    AnOut.Add(new ControllableAnalogueSetpoint(this, "AnOut", true) { Index = (byte)(i + 1) });
                }
                if (i < Encs3mV3Constants.IEC61850_MODEL_LN_GGIO_DO_MAX_COUNT(ParentNode.Model.ViewModel.SettingsVersion, "CntRs"))
                {
                    CntRs.Add(new BCR(this, "CntRs", true) { Index = (byte)(i + 1)});
                }
            }

            // Unlike the indexed objects, these are built without the extra true argument.
            EEName_ed2_0 = new DPL(this, "EEName");
            EEHealth_ed2_0 = new ENS(this, "EEHealth");
            LocKey = new SinglePointStatus(this, "LocKey");
            LocalOperation = new SinglePointStatus(this, "Loc");

            OpCntRs_ed2_0 = new INC(this, "OpCntRs");
            LocSta = new SPC(this, "LocSta");


            // This item carries no command of its own. The children that InitContextMenu builds
            // under it carry the commands.
            addContextMenuItem = new ContextMenuItem(Localization.Add);
            ContextMenuItems.Add(addContextMenuItem);


            // Called last, once every list, fixed object and addContextMenuItem has been assigned.
            // InitNodes and InitContextMenu dereference all of them, so any call into those
            // methods has to come after these assignments.
            Init();
        }

        #endregion
        #region Methods

        /// <summary>
        /// Инициализирует модельку
        /// </summary>
        public override void InitNodes()
        {
            // This is taken before base.InitNodes(), so the indexed data objects present now,
            // including ones the user added, are appended again after the base entries, group by
            // group in the edition 2 order AddDO assumes (IntIn, Alm, Wrn, Ind, AnIn, AnOut, CntRs).
            // Every node is cast to Iec61850DataObject, so Nodes must hold only that type.
            var nodes = Nodes.Where(x => ((Iec61850DataObject)x).BaseName == "IntIn" || ((Iec61850DataObject)x).BaseName == "Alm" || ((Iec61850DataObject)x).BaseName == "Wrn" || ((Iec61850DataObject)x).BaseName == "Ind" || ((Iec61850DataObject)x).BaseName == "AnIn" || ((Iec61850DataObject)x).BaseName == "AnOut" || ((Iec61850DataObject)x).BaseName == "CntRs")
                .OrderBy(x => System.Array.IndexOf(new[] { "IntIn", "Alm", "Wrn", "Ind", "AnIn", "AnOut", "CntRs" }, ((Iec61850DataObject)x).BaseName)).ToList();
            // The command groups are kept separate: edition 1 places them after AnIn and before
            // IntIn, edition 2 after LocSta, as AddDO assumes.
            var cmd = Nodes.Where(x => ((Iec61850DataObject)x).BaseName == "SPCSO" || ((Iec61850DataObject)x).BaseName == "DPCSO" || ((Iec61850DataObject)x).BaseName == "ISCSO").ToList();
            // Runs after nodes and cmd are captured, so those lists keep the objects whatever the
            // base call does to Nodes. The code below appends them after whatever entries the base
            // leaves.
            base.InitNodes();
            // Edition 1 order is AnIn, then the command groups, then the other groups in the order
            // captured above. Example with 2 AnIn, 1 SPCSO and 3 IntIn held in index order: AnIn1,
            // AnIn2, SPCSO1, IntIn1, IntIn2, IntIn3.
            if (Edition == Iec61850EditionModel.Ed_1_0)
            {
                foreach (var node in nodes.Where(x => ((Iec61850DataObject)x).BaseName == "AnIn"))
                {
                    Nodes.Add(node);
                }

                foreach (var node in cmd)
                {
                    Nodes.Add(node);
                }

                foreach (var node in nodes.Where(x => ((Iec61850DataObject)x).BaseName != "AnIn"))
                {
                    Nodes.Add(node);
                }
            }
            else
            {
                // Edition 2 order is EEName, EEHealth, LocKey, Loc, the grouped objects, OpCntRs,
                // LocSta, then the commands. This places Loc and LocSta directly before the ranges
                // that AddDO counts from.
                Nodes.Add(EEName_ed2_0);
                Nodes.Add(EEHealth_ed2_0);
                Nodes.Add(LocKey);
                Nodes.Add(LocalOperation);

                foreach (var node in nodes)
                {
                    Nodes.Add(node);
                }

                Nodes.Add(OpCntRs_ed2_0);
                Nodes.Add(LocSta);

                foreach (var node in cmd)
                {
                    Nodes.Add(node);
                }
            }




            // Every node, the base entries included, gets UpdateSupport only after the final order
            // is set.
            Nodes.ForEach(x => x.UpdateSupport());
            // Rebuilds the Add submenu for the edition just laid out, so its entries offer only
            // names that AddDO can place.
            InitContextMenu();
        }

        // Checks if a certain type of Data Object can be added
         private bool CanAddDO(string name)
        {
            // Only the count matters. Matching is on BaseName, so every member of the group
            // counts, whatever its Index.
            var curCount = Nodes.Where(n => ((Iec61850DataObject)n).BaseName == name).ToList();
            // Example: with a maximum of 8 for Alm and 8 Alm nodes present, 8 < 8 fails and Add
            // Alm is disabled; with 7 present it is enabled. A maximum of 0 keeps the group
            // disabled.
            if (curCount.Count < Encs3mV3Constants.IEC61850_MODEL_LN_GGIO_DO_MAX_COUNT(ParentNode.Model.ViewModel.SettingsVersion, name))
            {
                return true;
            }
            return false;
        }

        // Adds a new Data Object of the specified name to the Nodes collection within the GGIO logical node
        public override void AddDO(string name)
        {
            // Retrieve a list of Data Objects with the specified name from the Nodes collection
            var list = Nodes.Where(n => ((Iec61850DataObject)n).BaseName == name).ToList();

            // Get the last Data Object in the list if the list is not empty
            var listNode = list.Count > 0 ? (Iec61850DataObject)list.Last() : null;

            // Create a new dummy Iec61850DataObject to store the new Data Object
            Iec61850DataObject newItemNode = new Iec61850DataObject(null, string.Empty);

            // Calculate the index of the new Data Object
            byte newIndex = (byte)(listNode == null ? 1 : listNode.Index + 1);

            // Initialize the index of the new Data Object in the Nodes collection
            int indexNew = 0;

            // If the edition is Ed_1_0, find the index of the OpTmh node in the Nodes collection,
            // create a new Data Object of the specified name, and add it to the Nodes collection
            if (Edition == Iec61850EditionModel.Ed_1_0)
            {
                // First throws InvalidOperationException when no node is named OpTmh. Edition 1
                // groups sit after it in the order AnIn, SPCSO, DPCSO, ISCSO, IntIn, Alm, Ind, and
                // each case below adds the sizes of the groups before its own.
                var node = Nodes.Where(n => n.Name == "OpTmh").First();
                indexNew = Nodes.IndexOf(node);

                // A name with no case here keeps the placeholder object and leaves indexNew at the
                // OpTmh position. InitContextMenu offers only names that have a case for the
                // current edition.
                switch (name)
                {
                    case "AnIn":
                        newItemNode = new MV(this, "AnIn", true) { Index = newIndex };
                        break;
                    case "SPCSO":
                        newItemNode = new SPC(this, "SPCSO", true) { Index = newIndex };
                        // Example: OpTmh at 10, with 2 AnIn and 3 SPCSO present, adding SPCSO.
                        // This gives 10 + 2, the same-name count below adds 3 to reach 15, and the
                        // insert at 16 lands just after SPCSO3, which is at 15.
                        indexNew += Nodes.Where(n => ((Iec61850DataObject)n).BaseName == "AnIn").ToList().Count;
                        break;
                    case "DPCSO":
                        newItemNode = new DoublePointControl(this, "DPCSO", true) { Index = newIndex };
                        indexNew += Nodes.Where(n => ((Iec61850DataObject)n).BaseName == "AnIn" || ((Iec61850DataObject)n).BaseName == "SPCSO").ToList().Count;
                        break;
                    case "ISCSO":
                        newItemNode = new INC(this, "ISCSO", true) { Index = newIndex };
                        indexNew += Nodes.Where(n => ((Iec61850DataObject)n).BaseName == "AnIn" || ((Iec61850DataObject)n).BaseName == "SPCSO" || ((Iec61850DataObject)n).BaseName == "DPCSO").ToList().Count;
                        break;
                    case "IntIn":
                        newItemNode = new INS(this, "IntIn", true) { Index = newIndex };
                        indexNew += Nodes.Where(n => ((Iec61850DataObject)n).BaseName == "AnIn" || ((Iec61850DataObject)n).BaseName == "SPCSO" || ((Iec61850DataObject)n).BaseName == "DPCSO" || ((Iec61850DataObject)n).BaseName == "ISCSO").ToList().Count;
                        break;
                    case "Alm":
                        newItemNode = new SinglePointStatus(this, "Alm", true) { Index = newIndex };
                        indexNew += Nodes.Where(n => ((Iec61850DataObject)n).BaseName == "AnIn" || ((Iec61850DataObject)n).BaseName == "SPCSO" || ((Iec61850DataObject)n).BaseName == "DPCSO" || ((Iec61850DataObject)n).BaseName == "ISCSO" || ((Iec61850DataObject)n).BaseName == "IntIn").ToList().Count;
                        break;
                    case "Ind":
                        newItemNode = new SinglePointStatus(this, "Ind", true) { Index = newIndex };
                        indexNew += Nodes.Where(n => ((Iec61850DataObject)n).BaseName == "AnIn" || ((Iec61850DataObject)n).BaseName == "SPCSO" || ((Iec61850DataObject)n).BaseName == "DPCSO" || ((Iec61850DataObject)n).BaseName == "ISCSO" || ((Iec61850DataObject)n).BaseName == "IntIn" || ((Iec61850DataObject)n).BaseName == "Alm").ToList().Count;
                        break;
                }
            }
            else
            {
                // Edition 2 counts from Loc for IntIn, Alm, Wrn, Ind, AnIn, AnOut and CntRs, in
                // that order. First throws when no node is named Loc.
                switch (name)
                {
                    case "IntIn":
                        newItemNode = new INS(this, "IntIn", true) { Index = newIndex };
                        indexNew = Nodes.IndexOf(Nodes.Where(n => n.Name == "Loc").First());
                        break;
                    case "Alm":
                        newItemNode = new SinglePointStatus(this, "Alm", true) { Index = newIndex };
                        // Example: Loc at 5, with 2 IntIn and 1 Alm present, adding Alm. This
                        // gives 5 + 2, the same-name count adds 1 to reach 8, and the new Alm is
                        // inserted at 9, right after Alm1 at 8.
                        indexNew = Nodes.IndexOf(Nodes.Where(n => n.Name == "Loc").First()) + Nodes.Where(n => ((Iec61850DataObject)n).BaseName == "IntIn").Count();
                        break;
                    case "Wrn":
                        newItemNode = new SinglePointStatus(this, "Wrn", true) { Index = newIndex };
                        indexNew = Nodes.IndexOf(Nodes.Where(n => n.Name == "Loc").First()) + Nodes.Where(n => ((Iec61850DataObject)n).BaseName == "IntIn" || ((Iec61850DataObject)n).BaseName == "Alm").ToList().Count;
                        break;
                    case "Ind":
                        newItemNode = new SinglePointStatus(this, "Ind", true) { Index = newIndex };
                        indexNew = Nodes.IndexOf(Nodes.Where(n => n.Name == "Loc").First()) + Nodes.Where(n => ((Iec61850DataObject)n).BaseName == "IntIn" || ((Iec61850DataObject)n).BaseName == "Alm" || ((Iec61850DataObject)n).BaseName == "Wrn").ToList().Count;
                        break;
                    case "AnIn":
                        newItemNode = new MV(this, "AnIn", true) { Index = newIndex };
                        indexNew = Nodes.IndexOf(Nodes.Where(n => n.Name == "Loc").First()) + Nodes.Where(n => ((Iec61850DataObject)n).BaseName == "IntIn" || ((Iec61850DataObject)n).BaseName == "Alm" || ((Iec61850DataObject)n).BaseName == "Wrn" || ((Iec61850DataObject)n).BaseName == "Ind").ToList().Count;
                        break;
                    case "AnOut":
                        newItemNode = new ControllableAnalogueSetpoint(this, "AnOut", true) { Index = newIndex };
                        indexNew = Nodes.IndexOf(Nodes.Where(n => n.Name == "Loc").First()) + Nodes.Where(n => ((Iec61850DataObject)n).BaseName == "IntIn" || ((Iec61850DataObject)n).BaseName == "Alm" || ((Iec61850DataObject)n).BaseName == "Wrn" || ((Iec61850DataObject)n).BaseName == "Ind" || ((Iec61850DataObject)n).BaseName == "AnIn").ToList().Count;
                        break;
                    case "CntRs":
                        newItemNode = new BCR(this, "CntRs", true) { Index = newIndex };
                        indexNew = Nodes.IndexOf(Nodes.Where(n => n.Name == "Loc").First()) + Nodes.Where(n => ((Iec61850DataObject)n).BaseName == "IntIn" || ((Iec61850DataObject)n).BaseName == "Alm" || ((Iec61850DataObject)n).BaseName == "Wrn" || ((Iec61850DataObject)n).BaseName == "Ind" || ((Iec61850DataObject)n).BaseName == "AnIn" || ((Iec61850DataObject)n).BaseName == "AnOut").ToList().Count;
                        break;
                }
                // This second switch shares no case with the first, so at most one of them
                // assigns. The command groups count from LocSta instead of Loc.
                switch(name)
                {
                    case "SPCSO":
                        newItemNode = new SPC(this, "SPCSO", true) { Index = newIndex };
                        indexNew = Nodes.IndexOf(Nodes.Where(n => n.Name == "LocSta").First());
                        break;
                    case "DPCSO":
                        newItemNode = new DoublePointControl(this, "DPCSO", true) { Index = newIndex };
                        // Example: LocSta at 20, with 2 SPCSO and 1 DPCSO present, adding DPCSO.
                        // This gives 20 + 2, plus 1 for DPCSO, which makes 23, so the insert goes
                        // to 24.
                        indexNew = Nodes.IndexOf(Nodes.Where(n => n.Name == "LocSta").First()) + Nodes.Where(n => ((Iec61850DataObject)n).BaseName == "SPCSO").ToList().Count;
                        break;
                    case "ISCSO":
                        newItemNode = new INC(this, "ISCSO", true) { Index = newIndex };
                        indexNew = Nodes.IndexOf(Nodes.Where(n => n.Name == "LocSta").First()) + Nodes.Where(n => ((Iec61850DataObject)n).BaseName == "SPCSO" || ((Iec61850DataObject)n).BaseName == "DPCSO").ToList().Count;
                        break;
                }
            }

            // Add the count of Nodes with the same name as the new Data Object to the index of the new Data Object in Nodes
            indexNew += Nodes.Where(n => ((Iec61850DataObject)n).BaseName == name).ToList().Count;

            // Insert the new Data Object into the Nodes collection at the calculated index
            Nodes.Insert(indexNew + 1, newItemNode);

            // Create a new context menu for the new Data Object
            DataObjectContextMenuInit(newItemNode);

            // Reached only after the new node is in Nodes and has its Remove entry.
            _ld.Model.Model.UpdateModelAttributesNode(newItemNode);
        }

        /// <summary>
        /// Handler of every Add submenu entry. It asks for a count and adds at most the remaining
        /// capacity of the group.
        /// </summary>
        public void AddDOFunction(string name)
        {
            // The dialog title joins the localized Add text and the group name.
            CountWindow countWindow = new CountWindow($"{Localization.Add} {name}");
            // A null result from ShowDialog is treated like false, so nothing is added.
            if (countWindow.ShowDialog() ?? false)
            {
                int curCount = 0;
                // Remaining capacity is taken once, before any AddDO call changes Nodes. Example:
                // a maximum of 8 with 5 present gives 3, so asking for 10 adds three objects with
                // indexes 6, 7 and 8 when the group is numbered 1 to 5.
                curCount = Encs3mV3Constants.IEC61850_MODEL_LN_GGIO_DO_MAX_COUNT(ParentNode.Model.ViewModel.SettingsVersion, name) - Nodes.Where(n => ((Iec61850DataObject)n).BaseName == name).ToList().Count;
                for (ulong i = 0; i < countWindow.Count; i++)
                {
                    // When the capacity is 0 or less, the loop exits on its first pass and nothing
                    // is added.
                    if ((int)i >= curCount)
                    {
                        break;
                    }
                    AddDO(name);
                }

            }
        }

        // Checks if the specified Data Object can be removed
        private bool CanRemoveDO(Iec61850DataObject dataObject)
        {
            // The object itself counts toward the total, so this is true as long as it or any
            // other member of its group is in Nodes.
            if (Nodes.Where(n => ((Iec61850DataObject)n).BaseName == dataObject.BaseName).ToList().Count > 0)
            {
                return true;
            }
            return false;
        }

        // Removes the specified Data Object and updates the indices of the remaining Data Objects
        private void RemoveDOFunction(Iec61850DataObject dataObject)
        {
            // Remove the specified Data Object from the Nodes collection
            Nodes.Remove(dataObject);

            // Initialize the index counter to 1
            byte index = 1;

            // Update the index of each remaining Data Object in the Nodes collection
            foreach (var node in Nodes.Where(n => ((Iec61850DataObject)n).BaseName == dataObject.BaseName))
            {
                // Renumbering in Nodes order keeps each group's indexes contiguous from 1. AddDO
                // needs this because it takes the last member's Index plus 1. Example: with Alm1
                // to Alm4, removing Alm2 turns the old Alm3 and Alm4 into Alm2 and Alm3.
                Iec61850DataObject iec61850DataObject = (Iec61850DataObject)node;
                iec61850DataObject.Index = index++;
                // Called after the new Index is set, so the name is rebuilt from the updated
                // value.
                node.UpdateName();
            }
        }
        #endregion

        private void InitContextMenu()
        {
            // Cleared first so that repeated InitNodes calls rebuild the entries instead of
            // duplicating them.
            addContextMenuItem.Items.Clear();

            // Entries follow the edition's layout order. Each entry runs AddDOFunction and is
            // enabled only while CanAddDO holds for its group, and edition 1 has no Wrn, AnOut or
            // CntRs entries.
            if(Edition == Iec61850EditionModel.Ed_1_0)
            {
                addContextMenuItem.Items.Add(new ContextMenuItem("AnIn", new DelegateCommand(a => AddDOFunction("AnIn"), p => CanAddDO("AnIn"))));
                addContextMenuItem.Items.Add(new ContextMenuItem("SPCSO", new DelegateCommand(a => AddDOFunction("SPCSO"), p => CanAddDO("SPCSO"))));
                addContextMenuItem.Items.Add(new ContextMenuItem("DPCSO", new DelegateCommand(a => AddDOFunction("DPCSO"), p => CanAddDO("DPCSO"))));
                addContextMenuItem.Items.Add(new ContextMenuItem("ISCSO", new DelegateCommand(a => AddDOFunction("ISCSO"), p => CanAddDO("ISCSO"))));
                addContextMenuItem.Items.Add(new ContextMenuItem("IntIn", new DelegateCommand(a => AddDOFunction("IntIn"), p => CanAddDO("IntIn"))));
                addContextMenuItem.Items.Add(new ContextMenuItem("Alm", new DelegateCommand(a => AddDOFunction("Alm"), p => CanAddDO("Alm"))));
                addContextMenuItem.Items.Add(new ContextMenuItem("Ind", new DelegateCommand(a => AddDOFunction("Ind"), p => CanAddDO("Ind"))));
            }else
            {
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

            // Makes the node's own context menu, which holds the Add item, visible.
            ContextMenuItemsVisibility = Visibility.Visible;
        }

        /// <summary>
        /// Replaces any context menu on the data object with a single Remove entry, whose action
        /// and enable check are both bound to that object.
        /// </summary>
        private void DataObjectContextMenuInit(Iec61850DataObject dataObject)
        {
            dataObject.ContextMenuItemsVisibility = Visibility.Visible;
            dataObject.ContextMenuItems = new List<ContextMenuItem>();
            // The lambdas capture dataObject, so each Remove entry acts on the object it was built
            // for, even after renumbering changes its name.
            dataObject.ContextMenuItems.Add(new ContextMenuItem(Localization.Remove, new DelegateCommand(a => RemoveDOFunction(dataObject), p => CanRemoveDO(dataObject))));
        }
    }
}
