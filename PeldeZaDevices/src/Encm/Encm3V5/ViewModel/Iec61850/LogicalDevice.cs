/*
 * Keeps one IEC 61850 logical device's child logical nodes and builds the context menu used to add
 * nodes to it or remove the device. The constructor stores the model, seeds Nodes with an LLN0 and
 * an LPHD, and then builds nested Add submenus. Each Add entry runs AddLnCommandFunction and is
 * gated by CanAddLn, which checks per-version support flags and count limits from Encm3V5Constants
 * against the nodes already present. After an insert, every child refreshes its instance ID and
 * UpdateLnContextMenu re-raises CanExecuteChanged through the whole menu tree, so every limit is
 * checked again. The Remove entry takes this device out of the model's ListLogicalDevices and asks
 * the model to rebuild its menu.
 */
using System.Collections.Generic;
using System.Linq;
using PeldeZa.Devices.Encm.Encm3V5.Model;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850
{
    /// <summary>
    /// Every child kept in Nodes is cast to LogicalNode in CanAddLn, AddLnCommandFunction and the
    /// instance-ID loop. Anything added to Nodes must therefore be a LogicalNode, or those casts
    /// throw InvalidCastException. Node types are offered in fixed groups. Whether each type can be
    /// added depends on Model.ViewModel.SettingsVersion and on how many nodes of that type already
    /// exist here.
    /// </summary>
    public class LogicalDevice : ModelNode
    {
        #region Variable        
        /// <summary>
        /// Assigned only in the constructor, and before InitNodes and InitContextMenu. Model,
        /// Edition, IsCorporateProfileEnable and every limit lookup in CanAddLn read through it, so
        /// it must be set before those calls or they hit a null reference.
        /// </summary>
        private Iec61850Model _model;
        /// <summary>
        /// Exposes the same instance the constructor received; there is no setter, so the device
        /// stays bound to one model for its whole life.
        /// </summary>
        public override Iec61850Model Model => _model;
        /// <summary>
        /// Computed on every read by casting the selected sequence index of Model.Common.Edition
        /// straight to EditionEnum. The enum's numeric values must line up with that index. For
        /// example, index 1 only means the second enum member if that member's value is 1.
        /// </summary>
        public override EditionEnum Edition => (EditionEnum)Model.Common.Edition.SeqIndex;
        /// <summary>
        /// Uses short-circuit &amp;&amp;, so when IsSupportCorporateProfile is false, Model.Common
        /// is never read and the result is false whatever the model setting says. Both must be true
        /// for true.
        /// </summary>
        public override bool IsCorporateProfileEnable => IsSupportCorporateProfile && Model.Common.IsCorporateProfile;
        /// <summary>
        /// Fixed node kind for every instance. It does not depend on the model or on the children.
        /// </summary>
        public override TypeNode Type => TypeNode.LogicalDevice;
        /// <summary>
        /// A logical device carries no functional constraint of its own, so this is always None.
        /// </summary>
        public override TypeFunctionalConstrain TypeFC => TypeFunctionalConstrain.None;
        public override bool IsCheckable => false;

        /// <summary>
        /// Upper bound on the stored name length in characters. The Name setter applies it after
        /// validation, not before.
        /// </summary>
        private const int MaxLDName = 32;
        private string _name;
        /// <summary>
        /// Writes go through validation, then truncation, then UpdateName. The stored value can
        /// therefore differ from what the caller assigned.
        /// </summary>
        public override string Name
        {
            get => _name;
            set
            {
                // The incoming value is first passed through
                // Encm3V5Features.Iec61850_Validation_LdName, and its result replaces it.
                // Everything below works on that returned string, not on the raw input.
                _name = Encm3V5Features.Iec61850_Validation_LdName(value);
                // The length test runs on the validated text. If validation changes the text's
                // length, the 32-character limit counts the result, not what was typed.
                if (_name.Length > MaxLDName)
                {
                    // Keeps the first MaxLDName characters. A 40-character validated name becomes
                    // its first 32 characters. A name of 32 or fewer is left as is.
                    _name = _name.Substring(0, MaxLDName);
                }
                // Called only after _name holds its final validated and truncated value, so
                // UpdateName sees exactly what the getter will return.
                UpdateName();
            }
        }
        
        /// <summary>
        /// The context menu is shown for every logical device regardless of state. Whether an entry
        /// can be used is left to each command's CanExecute predicate.
        /// </summary>
        public override System.Windows.Visibility ContextMenuItemsVisibility => System.Windows.Visibility.Visible;
        #endregion        

        #region Constructor
        /// <summary>
        /// The order of the steps matters. _model is set first because CanAddLn reads
        /// Model.ViewModel.SettingsVersion. InitNodes runs before InitContextMenu because the
        /// menu's inclusion tests count the nodes already in Nodes.
        /// </summary>
        public LogicalDevice(Iec61850Model model) : base(null, "LogicalDevice", false)
        {
            _model = model;
            // Set before any child exists, so the device starts enabled before its default nodes
            // are created and its menu is built.
            Enable = true;
            // The two default nodes are in Nodes before the menu is built. Take a version whose
            // LLN0 maximum is 1: the LLN0 test becomes 1 > 1, which is false, so no LLN0 entry is
            // created.
            InitNodes();
            // Builds the menu once, from the state right after the default nodes were added. Later
            // inserts only re-raise CanExecuteChanged on the existing items; nothing here rebuilds
            // the list.
            InitContextMenu();
        }        

        /// <summary>
        /// Seeds the device with LLN0 at index 0 and LPHD at index 1. Nodes of the same type added
        /// later are inserted after the last node of their type, so these two stay at the front
        /// unless more of the same type are added.
        /// </summary>
        private void InitNodes()
        {
            Nodes.Add(new LLN0(this));
            Nodes.Add(new LPHD(this));
        }
        /// <summary>
        /// Builds each group submenu by testing CanAddLn once per node type. A type that fails at
        /// this moment gets no item at all, and this method never adds it later. A type that passes
        /// gets an item whose command re-checks CanAddLn each time CanExecute is queried, so it can
        /// later turn disabled when its limit is reached.
        /// </summary>
        private void InitContextMenu()
        {
            // A header-only item with no command. Its children are the non-empty group submenus
            // attached further down in a fixed order.
            ContextMenuItem addLNItem = new ContextMenuItem(Properties.Localization.Add);

            ContextMenuItem systemMenu = new ContextMenuItem("L - System");
            // Each entry follows the same pattern. The outer if decides whether the item exists at
            // build time. The execute lambda calls AddLnCommandFunction with a fixed
            // LogicalNodeType. The predicate lambda runs CanAddLn with that same type whenever the
            // command's CanExecute is queried.
            if (CanAddLn(LogicalNodeType.LPHD)) systemMenu.Items.Add(new ContextMenuItem("LPHD - Physical device information", new EnsCommon.DelegateCommand(new System.Action<object>((a) => { AddLnCommandFunction(LogicalNodeType.LPHD); })
                , new System.Predicate<object>((p) => { return CanAddLn(LogicalNodeType.LPHD); }))));
            // Same pattern as the line above, for LLN0. Because InitNodes already added one LLN0,
            // this test compares the LLN0 limit against a count of at least 1.
            if (CanAddLn(LogicalNodeType.LLN0)) systemMenu.Items.Add(new ContextMenuItem("LLN0 - Physical device information", new EnsCommon.DelegateCommand(new System.Action<object>((a) => { AddLnCommandFunction(LogicalNodeType.LLN0); })
                , new System.Predicate<object>((p) => { return CanAddLn(LogicalNodeType.LLN0); }))));

            // Protection entries are added in the order written below, which is not strictly
            // alphabetical; for example PUPF comes before PTUF. An entry is left out when its type
            // is unsupported for the settings version or already at its limit.
            ContextMenuItem protectionFunctionalityMenu = new ContextMenuItem("P - Protection functions");
            // Take a version where the PDIF support flag is false. CanAddLn returns false at its
            // first check, so no PDIF item is created and the entry never appears for this device.
            if (CanAddLn(LogicalNodeType.PDIF)) protectionFunctionalityMenu.Items.Add(new ContextMenuItem("PDIF - Differential", new EnsCommon.DelegateCommand(new System.Action<object>((a) => { AddLnCommandFunction(LogicalNodeType.PDIF); })
                , new System.Predicate<object>((p) => { return CanAddLn(LogicalNodeType.PDIF); }))));
            if (CanAddLn(LogicalNodeType.PDIR)) protectionFunctionalityMenu.Items.Add(new ContextMenuItem("PDIR - Direction comparison", new EnsCommon.DelegateCommand(new System.Action<object>((a) => { AddLnCommandFunction(LogicalNodeType.PDIR); })
                , new System.Predicate<object>((p) => { return CanAddLn(LogicalNodeType.PDIR); }))));
            if (CanAddLn(LogicalNodeType.PDIS)) protectionFunctionalityMenu.Items.Add(new ContextMenuItem("PDIS - Distance", new EnsCommon.DelegateCommand(new System.Action<object>((a) => { AddLnCommandFunction(LogicalNodeType.PDIS); })
                , new System.Predicate<object>((p) => { return CanAddLn(LogicalNodeType.PDIS); }))));
            if (CanAddLn(LogicalNodeType.PDOP)) protectionFunctionalityMenu.Items.Add(new ContextMenuItem("PDOP - Directional overpower", new EnsCommon.DelegateCommand(new System.Action<object>((a) => { AddLnCommandFunction(LogicalNodeType.PDOP); })
                , new System.Predicate<object>((p) => { return CanAddLn(LogicalNodeType.PDOP); }))));
            if (CanAddLn(LogicalNodeType.PDUP)) protectionFunctionalityMenu.Items.Add(new ContextMenuItem("PDUP - Directional underpower", new EnsCommon.DelegateCommand(new System.Action<object>((a) => { AddLnCommandFunction(LogicalNodeType.PDUP); })
                , new System.Predicate<object>((p) => { return CanAddLn(LogicalNodeType.PDUP); }))));
            if (CanAddLn(LogicalNodeType.PFRC)) protectionFunctionalityMenu.Items.Add(new ContextMenuItem("PFRC - Rate of change of frequency", new EnsCommon.DelegateCommand(new System.Action<object>((a) => { AddLnCommandFunction(LogicalNodeType.PFRC); })
                , new System.Predicate<object>((p) => { return CanAddLn(LogicalNodeType.PFRC); }))));
            if (CanAddLn(LogicalNodeType.PHAR)) protectionFunctionalityMenu.Items.Add(new ContextMenuItem("PHAR - Harmonic restraint", new EnsCommon.DelegateCommand(new System.Action<object>((a) => { AddLnCommandFunction(LogicalNodeType.PHAR); })
                , new System.Predicate<object>((p) => { return CanAddLn(LogicalNodeType.PHAR); }))));
            if (CanAddLn(LogicalNodeType.PHIZ)) protectionFunctionalityMenu.Items.Add(new ContextMenuItem("PHIZ - Ground detector", new EnsCommon.DelegateCommand(new System.Action<object>((a) => { AddLnCommandFunction(LogicalNodeType.PHIZ); })
                , new System.Predicate<object>((p) => { return CanAddLn(LogicalNodeType.PHIZ); }))));
            if (CanAddLn(LogicalNodeType.PIOC)) protectionFunctionalityMenu.Items.Add(new ContextMenuItem("PIOC - Instantaneous overcurrent", new EnsCommon.DelegateCommand(new System.Action<object>((a) => { AddLnCommandFunction(LogicalNodeType.PIOC); })
                , new System.Predicate<object>((p) => { return CanAddLn(LogicalNodeType.PIOC); }))));
            if (CanAddLn(LogicalNodeType.PMRI)) protectionFunctionalityMenu.Items.Add(new ContextMenuItem("PMRI - Motor restart inhibition", new EnsCommon.DelegateCommand(new System.Action<object>((a) => { AddLnCommandFunction(LogicalNodeType.PMRI); })
                , new System.Predicate<object>((p) => { return CanAddLn(LogicalNodeType.PMRI); }))));
            if (CanAddLn(LogicalNodeType.PMSS)) protectionFunctionalityMenu.Items.Add(new ContextMenuItem("PMSS - Motor starting time supervision", new EnsCommon.DelegateCommand(new System.Action<object>((a) => { AddLnCommandFunction(LogicalNodeType.PMSS); })
                , new System.Predicate<object>((p) => { return CanAddLn(LogicalNodeType.PMSS); }))));
            if (CanAddLn(LogicalNodeType.POPF)) protectionFunctionalityMenu.Items.Add(new ContextMenuItem("POPF - Over power factor", new EnsCommon.DelegateCommand(new System.Action<object>((a) => { AddLnCommandFunction(LogicalNodeType.POPF); })
                , new System.Predicate<object>((p) => { return CanAddLn(LogicalNodeType.POPF); }))));
            if (CanAddLn(LogicalNodeType.PPAM)) protectionFunctionalityMenu.Items.Add(new ContextMenuItem("PPAM - Phase angle measuring", new EnsCommon.DelegateCommand(new System.Action<object>((a) => { AddLnCommandFunction(LogicalNodeType.PPAM); })
                , new System.Predicate<object>((p) => { return CanAddLn(LogicalNodeType.PPAM); }))));
            if (CanAddLn(LogicalNodeType.PSCH)) protectionFunctionalityMenu.Items.Add(new ContextMenuItem("PSCH - Protection scheme", new EnsCommon.DelegateCommand(new System.Action<object>((a) => { AddLnCommandFunction(LogicalNodeType.PSCH); })
                , new System.Predicate<object>((p) => { return CanAddLn(LogicalNodeType.PSCH); }))));
            if (CanAddLn(LogicalNodeType.PSDE)) protectionFunctionalityMenu.Items.Add(new ContextMenuItem("PSDE - Sensitive directional earthfault", new EnsCommon.DelegateCommand(new System.Action<object>((a) => { AddLnCommandFunction(LogicalNodeType.PSDE); })
                , new System.Predicate<object>((p) => { return CanAddLn(LogicalNodeType.PSDE); }))));
            if (CanAddLn(LogicalNodeType.PTEF)) protectionFunctionalityMenu.Items.Add(new ContextMenuItem("PTEF - Transient earth fault", new EnsCommon.DelegateCommand(new System.Action<object>((a) => { AddLnCommandFunction(LogicalNodeType.PTEF); })
                , new System.Predicate<object>((p) => { return CanAddLn(LogicalNodeType.PTEF); }))));
            // Selecting this entry goes to the PTOC case in AddLnCommandFunction. The new node is
            // placed after any PTOC nodes already in the list, or at the end if there are none.
            if (CanAddLn(LogicalNodeType.PTOC)) protectionFunctionalityMenu.Items.Add(new ContextMenuItem("PTOC - Time overcurrent", new EnsCommon.DelegateCommand(new System.Action<object>((a) => { AddLnCommandFunction(LogicalNodeType.PTOC); })
                , new System.Predicate<object>((p) => { return CanAddLn(LogicalNodeType.PTOC); }))));
            if (CanAddLn(LogicalNodeType.PTOF)) protectionFunctionalityMenu.Items.Add(new ContextMenuItem("PTOF - Overfrequency", new EnsCommon.DelegateCommand(new System.Action<object>((a) => { AddLnCommandFunction(LogicalNodeType.PTOF); })
                , new System.Predicate<object>((p) => { return CanAddLn(LogicalNodeType.PTOF); }))));
            if (CanAddLn(LogicalNodeType.PTOV)) protectionFunctionalityMenu.Items.Add(new ContextMenuItem("PTOV - Overvoltage", new EnsCommon.DelegateCommand(new System.Action<object>((a) => { AddLnCommandFunction(LogicalNodeType.PTOV); })
                , new System.Predicate<object>((p) => { return CanAddLn(LogicalNodeType.PTOV); }))));
            // AddLnCommandFunction builds a TripConditioning node for this type. In CanAddLn the
            // limit is still counted by LnType PTRC, so the count depends on that node reporting
            // PTRC as its LnType.
            if (CanAddLn(LogicalNodeType.PTRC)) protectionFunctionalityMenu.Items.Add(new ContextMenuItem("PTRC - Protection trip conditioning", new EnsCommon.DelegateCommand(new System.Action<object>((a) => { AddLnCommandFunction(LogicalNodeType.PTRC); })
                , new System.Predicate<object>((p) => { return CanAddLn(LogicalNodeType.PTRC); }))));
            if (CanAddLn(LogicalNodeType.PTTR)) protectionFunctionalityMenu.Items.Add(new ContextMenuItem("PTTR - Thermal overload", new EnsCommon.DelegateCommand(new System.Action<object>((a) => { AddLnCommandFunction(LogicalNodeType.PTTR); })
                , new System.Predicate<object>((p) => { return CanAddLn(LogicalNodeType.PTTR); }))));
            if (CanAddLn(LogicalNodeType.PTUC)) protectionFunctionalityMenu.Items.Add(new ContextMenuItem("PTUC - Undercurrent", new EnsCommon.DelegateCommand(new System.Action<object>((a) => { AddLnCommandFunction(LogicalNodeType.PTUC); })
                , new System.Predicate<object>((p) => { return CanAddLn(LogicalNodeType.PTUC); }))));
            if (CanAddLn(LogicalNodeType.PTUV)) protectionFunctionalityMenu.Items.Add(new ContextMenuItem("PTUV - Undervoltage", new EnsCommon.DelegateCommand(new System.Action<object>((a) => { AddLnCommandFunction(LogicalNodeType.PTUV); })
                , new System.Predicate<object>((p) => { return CanAddLn(LogicalNodeType.PTUV); }))));
            if (CanAddLn(LogicalNodeType.PUPF)) protectionFunctionalityMenu.Items.Add(new ContextMenuItem("PUPF - Underpower factor", new EnsCommon.DelegateCommand(new System.Action<object>((a) => { AddLnCommandFunction(LogicalNodeType.PUPF); })
                , new System.Predicate<object>((p) => { return CanAddLn(LogicalNodeType.PUPF); }))));
            if (CanAddLn(LogicalNodeType.PTUF)) protectionFunctionalityMenu.Items.Add(new ContextMenuItem("PTUF - Underfrequency", new EnsCommon.DelegateCommand(new System.Action<object>((a) => { AddLnCommandFunction(LogicalNodeType.PTUF); })
                , new System.Predicate<object>((p) => { return CanAddLn(LogicalNodeType.PTUF); }))));
            if (CanAddLn(LogicalNodeType.PVOC)) protectionFunctionalityMenu.Items.Add(new ContextMenuItem("PVOC - Voltage controlled time overcurrent", new EnsCommon.DelegateCommand(new System.Action<object>((a) => { AddLnCommandFunction(LogicalNodeType.PVOC); })
                , new System.Predicate<object>((p) => { return CanAddLn(LogicalNodeType.PVOC); }))));
            if (CanAddLn(LogicalNodeType.PVPH)) protectionFunctionalityMenu.Items.Add(new ContextMenuItem("PVPH - Volts per Hz", new EnsCommon.DelegateCommand(new System.Action<object>((a) => { AddLnCommandFunction(LogicalNodeType.PVPH); })
                , new System.Predicate<object>((p) => { return CanAddLn(LogicalNodeType.PVPH); }))));
            // Last protection entry. If every test in this group failed, the submenu has no items
            // and is not attached to the Add menu below.
            if (CanAddLn(LogicalNodeType.PZSU)) protectionFunctionalityMenu.Items.Add(new ContextMenuItem("PZSU - Zero speed or underspeed", new EnsCommon.DelegateCommand(new System.Action<object>((a) => { AddLnCommandFunction(LogicalNodeType.PZSU); })
                , new System.Predicate<object>((p) => { return CanAddLn(LogicalNodeType.PZSU); }))));

            // Protection-related entries follow the same build-time filter. Their position among
            // the other groups is set by the attach sequence near the end of this method, not by
            // where this block sits.
            ContextMenuItem protectionRelatedMenu = new ContextMenuItem("R - Protection related functions");
            if (CanAddLn(LogicalNodeType.RDRE)) protectionRelatedMenu.Items.Add(new ContextMenuItem("RDRE - Disturbance recorder function", new EnsCommon.DelegateCommand(new System.Action<object>((a) => { AddLnCommandFunction(LogicalNodeType.RDRE); })
                , new System.Predicate<object>((p) => { return CanAddLn(LogicalNodeType.RDRE); }))));
            if (CanAddLn(LogicalNodeType.RADR)) protectionRelatedMenu.Items.Add(new ContextMenuItem("RADR - Disturbance recorder channel analogue", new EnsCommon.DelegateCommand(new System.Action<object>((a) => { AddLnCommandFunction(LogicalNodeType.RADR); })
                , new System.Predicate<object>((p) => { return CanAddLn(LogicalNodeType.RADR); }))));
            if (CanAddLn(LogicalNodeType.RBDR)) protectionRelatedMenu.Items.Add(new ContextMenuItem("RBDR - Disturbance recorder channel binary", new EnsCommon.DelegateCommand(new System.Action<object>((a) => { AddLnCommandFunction(LogicalNodeType.RBDR); })
                , new System.Predicate<object>((p) => { return CanAddLn(LogicalNodeType.RBDR); }))));
            if (CanAddLn(LogicalNodeType.RDRS)) protectionRelatedMenu.Items.Add(new ContextMenuItem("RDRS - Disturbance record handling", new EnsCommon.DelegateCommand(new System.Action<object>((a) => { AddLnCommandFunction(LogicalNodeType.RDRS); })
                , new System.Predicate<object>((p) => { return CanAddLn(LogicalNodeType.RDRS); }))));
            // AddLnCommandFunction builds a BreakerFailureProtection node for this entry. Its
            // limit is counted by LnType RBRF, so that node's LnType must be RBRF for the count to
            // include it.
            if (CanAddLn(LogicalNodeType.RBRF)) protectionRelatedMenu.Items.Add(new ContextMenuItem("RBRF - Breaker failure", new EnsCommon.DelegateCommand(new System.Action<object>((a) => { AddLnCommandFunction(LogicalNodeType.RBRF); })
                , new System.Predicate<object>((p) => { return CanAddLn(LogicalNodeType.RBRF); }))));
            if (CanAddLn(LogicalNodeType.RDIR)) protectionRelatedMenu.Items.Add(new ContextMenuItem("RDIR - Directional element", new EnsCommon.DelegateCommand(new System.Action<object>((a) => { AddLnCommandFunction(LogicalNodeType.RDIR); })
                , new System.Predicate<object>((p) => { return CanAddLn(LogicalNodeType.RDIR); }))));
            if (CanAddLn(LogicalNodeType.RFLO)) protectionRelatedMenu.Items.Add(new ContextMenuItem("RFLO - Fault locator", new EnsCommon.DelegateCommand(new System.Action<object>((a) => { AddLnCommandFunction(LogicalNodeType.RFLO); })
                , new System.Predicate<object>((p) => { return CanAddLn(LogicalNodeType.RFLO); }))));
            if (CanAddLn(LogicalNodeType.RPSB)) protectionRelatedMenu.Items.Add(new ContextMenuItem("RPSB - Power swing detection/blocking", new EnsCommon.DelegateCommand(new System.Action<object>((a) => { AddLnCommandFunction(LogicalNodeType.RPSB); })
                , new System.Predicate<object>((p) => { return CanAddLn(LogicalNodeType.RPSB); }))));
            if (CanAddLn(LogicalNodeType.RREC)) protectionRelatedMenu.Items.Add(new ContextMenuItem("RREC - Autoreclosing", new EnsCommon.DelegateCommand(new System.Action<object>((a) => { AddLnCommandFunction(LogicalNodeType.RREC); })
                , new System.Predicate<object>((p) => { return CanAddLn(LogicalNodeType.RREC); }))));
            if (CanAddLn(LogicalNodeType.RSYN)) protectionRelatedMenu.Items.Add(new ContextMenuItem("RSYN - Synchronism-check or synchronising", new EnsCommon.DelegateCommand(new System.Action<object>((a) => { AddLnCommandFunction(LogicalNodeType.RSYN); })
                , new System.Predicate<object>((p) => { return CanAddLn(LogicalNodeType.RSYN); }))));

            // Control entries. CILO and CSWI have their own cases in AddLnCommandFunction, which
            // build CILO and SwitchController nodes.
            ContextMenuItem controlMenu = new ContextMenuItem("C - Control");
            if (CanAddLn(LogicalNodeType.CALH)) controlMenu.Items.Add(new ContextMenuItem("CALH - Alarm handling", new EnsCommon.DelegateCommand(new System.Action<object>((a) => { AddLnCommandFunction(LogicalNodeType.CALH); })
                , new System.Predicate<object>((p) => { return CanAddLn(LogicalNodeType.CALH); }))));
            if (CanAddLn(LogicalNodeType.CCGR)) controlMenu.Items.Add(new ContextMenuItem("CCGR - Cooling group control", new EnsCommon.DelegateCommand(new System.Action<object>((a) => { AddLnCommandFunction(LogicalNodeType.CCGR); })
                , new System.Predicate<object>((p) => { return CanAddLn(LogicalNodeType.CCGR); }))));
            if (CanAddLn(LogicalNodeType.CILO)) controlMenu.Items.Add(new ContextMenuItem("CILO - Interlocking", new EnsCommon.DelegateCommand(new System.Action<object>((a) => { AddLnCommandFunction(LogicalNodeType.CILO); })
                , new System.Predicate<object>((p) => { return CanAddLn(LogicalNodeType.CILO); }))));
            if (CanAddLn(LogicalNodeType.CPOW)) controlMenu.Items.Add(new ContextMenuItem("CPOW - Point-on-wave switching", new EnsCommon.DelegateCommand(new System.Action<object>((a) => { AddLnCommandFunction(LogicalNodeType.CPOW); })
                , new System.Predicate<object>((p) => { return CanAddLn(LogicalNodeType.CPOW); }))));
            // The inserted object is a SwitchController. Both the limit count and the insert
            // position look up existing nodes by LnType CSWI.
            if (CanAddLn(LogicalNodeType.CSWI)) controlMenu.Items.Add(new ContextMenuItem("CSWI - Switch controller", new EnsCommon.DelegateCommand(new System.Action<object>((a) => { AddLnCommandFunction(LogicalNodeType.CSWI); })
                , new System.Predicate<object>((p) => { return CanAddLn(LogicalNodeType.CSWI); }))));

            // Generic entries. Of these, GGIO has its own case in AddLnCommandFunction.
            ContextMenuItem genericMenu = new ContextMenuItem("G - Generic references");
            if (CanAddLn(LogicalNodeType.GAPC)) genericMenu.Items.Add(new ContextMenuItem("GAPC - Generic automatic process control", new EnsCommon.DelegateCommand(new System.Action<object>((a) => { AddLnCommandFunction(LogicalNodeType.GAPC); })
                , new System.Predicate<object>((p) => { return CanAddLn(LogicalNodeType.GAPC); }))));
            // Selecting GGIO builds a GGIO node. When one already exists, the new one is inserted
            // right after the last GGIO, which keeps same-type nodes next to each other in Nodes.
            if (CanAddLn(LogicalNodeType.GGIO)) genericMenu.Items.Add(new ContextMenuItem("GGIO - Generic process I/O", new EnsCommon.DelegateCommand(new System.Action<object>((a) => { AddLnCommandFunction(LogicalNodeType.GGIO); })
                , new System.Predicate<object>((p) => { return CanAddLn(LogicalNodeType.GGIO); }))));
            if (CanAddLn(LogicalNodeType.GSAL)) genericMenu.Items.Add(new ContextMenuItem("GSAL - Generic security application", new EnsCommon.DelegateCommand(new System.Action<object>((a) => { AddLnCommandFunction(LogicalNodeType.GSAL); })
                , new System.Predicate<object>((p) => { return CanAddLn(LogicalNodeType.GSAL); }))));

            // Interfacing and archiving entries. They are created only if the version supports
            // them and they are still under their limit.
            ContextMenuItem interfaceOrArchiveMenu = new ContextMenuItem("I - Interfacing and archiving");
            if (CanAddLn(LogicalNodeType.IARC)) interfaceOrArchiveMenu.Items.Add(new ContextMenuItem("IARC - Archiving", new EnsCommon.DelegateCommand(new System.Action<object>((a) => { AddLnCommandFunction(LogicalNodeType.IARC); })
                , new System.Predicate<object>((p) => { return CanAddLn(LogicalNodeType.IARC); }))));
            if (CanAddLn(LogicalNodeType.IHMI)) interfaceOrArchiveMenu.Items.Add(new ContextMenuItem("IHMI - Human machine interface", new EnsCommon.DelegateCommand(new System.Action<object>((a) => { AddLnCommandFunction(LogicalNodeType.IHMI); })
                , new System.Predicate<object>((p) => { return CanAddLn(LogicalNodeType.IHMI); }))));
            if (CanAddLn(LogicalNodeType.ITCI)) interfaceOrArchiveMenu.Items.Add(new ContextMenuItem("ITCI - Telecontrol interface", new EnsCommon.DelegateCommand(new System.Action<object>((a) => { AddLnCommandFunction(LogicalNodeType.ITCI); })
                , new System.Predicate<object>((p) => { return CanAddLn(LogicalNodeType.ITCI); }))));
            if (CanAddLn(LogicalNodeType.ITMI)) interfaceOrArchiveMenu.Items.Add(new ContextMenuItem("ITMI - Telemonitoring interface", new EnsCommon.DelegateCommand(new System.Action<object>((a) => { AddLnCommandFunction(LogicalNodeType.ITMI); })
                , new System.Predicate<object>((p) => { return CanAddLn(LogicalNodeType.ITMI); }))));

            // Automatic control entries, filtered the same way. An unsupported type leaves no
            // disabled placeholder behind; the item is simply absent.
            ContextMenuItem automaticControlMenu = new ContextMenuItem("A - Automatic control");
            if (CanAddLn(LogicalNodeType.ANCR)) automaticControlMenu.Items.Add(new ContextMenuItem("ANCR - Neutral current regulator", new EnsCommon.DelegateCommand(new System.Action<object>((a) => { AddLnCommandFunction(LogicalNodeType.ANCR); })
                , new System.Predicate<object>((p) => { return CanAddLn(LogicalNodeType.ANCR); }))));
            if (CanAddLn(LogicalNodeType.ARCO)) automaticControlMenu.Items.Add(new ContextMenuItem("ARCO - Reactive power control", new EnsCommon.DelegateCommand(new System.Action<object>((a) => { AddLnCommandFunction(LogicalNodeType.ARCO); })
                , new System.Predicate<object>((p) => { return CanAddLn(LogicalNodeType.ARCO); }))));
            if (CanAddLn(LogicalNodeType.ATCC)) automaticControlMenu.Items.Add(new ContextMenuItem("ATCC - Automatic tap changer controller", new EnsCommon.DelegateCommand(new System.Action<object>((a) => { AddLnCommandFunction(LogicalNodeType.ATCC); })
                , new System.Predicate<object>((p) => { return CanAddLn(LogicalNodeType.ATCC); }))));
            if (CanAddLn(LogicalNodeType.AVCO)) automaticControlMenu.Items.Add(new ContextMenuItem("AVCO - Voltage controlName", new EnsCommon.DelegateCommand(new System.Action<object>((a) => { AddLnCommandFunction(LogicalNodeType.AVCO); })
                , new System.Predicate<object>((p) => { return CanAddLn(LogicalNodeType.AVCO); }))));

            // Metering entries. MMTR, MMXN, MMXU and MSQI each have a case in AddLnCommandFunction
            // that builds the matching node class.
            ContextMenuItem meteringOrMeasurementMenu = new ContextMenuItem("M - Metering and measurement");
            if (CanAddLn(LogicalNodeType.MDIF)) meteringOrMeasurementMenu.Items.Add(new ContextMenuItem("MDIF - Differential measurements", new EnsCommon.DelegateCommand(new System.Action<object>((a) => { AddLnCommandFunction(LogicalNodeType.MDIF); })
                , new System.Predicate<object>((p) => { return CanAddLn(LogicalNodeType.MDIF); }))));
            if (CanAddLn(LogicalNodeType.MHAI)) meteringOrMeasurementMenu.Items.Add(new ContextMenuItem("MHAI - Harmonics or interharmonics", new EnsCommon.DelegateCommand(new System.Action<object>((a) => { AddLnCommandFunction(LogicalNodeType.MHAI); })
                , new System.Predicate<object>((p) => { return CanAddLn(LogicalNodeType.MHAI); }))));
            if (CanAddLn(LogicalNodeType.MHAN)) meteringOrMeasurementMenu.Items.Add(new ContextMenuItem("MHAN - Non phase related harmonics or interharmonics", new EnsCommon.DelegateCommand(new System.Action<object>((a) => { AddLnCommandFunction(LogicalNodeType.MHAN); })
                , new System.Predicate<object>((p) => { return CanAddLn(LogicalNodeType.MHAN); }))));
            if (CanAddLn(LogicalNodeType.MMTR)) meteringOrMeasurementMenu.Items.Add(new ContextMenuItem("MMTR - Metering", new EnsCommon.DelegateCommand(new System.Action<object>((a) => { AddLnCommandFunction(LogicalNodeType.MMTR); })
                , new System.Predicate<object>((p) => { return CanAddLn(LogicalNodeType.MMTR); }))));
            if (CanAddLn(LogicalNodeType.MMXN)) meteringOrMeasurementMenu.Items.Add(new ContextMenuItem("MMXN - Non phase related Measurement", new EnsCommon.DelegateCommand(new System.Action<object>((a) => { AddLnCommandFunction(LogicalNodeType.MMXN); })
                , new System.Predicate<object>((p) => { return CanAddLn(LogicalNodeType.MMXN); }))));
            // Take an MMXU maximum of 3 with two MMXU nodes present. The item exists and is
            // enabled. After a third is added, the re-raised predicate computes 3 > 3, which is
            // false, and the item turns disabled.
            if (CanAddLn(LogicalNodeType.MMXU)) meteringOrMeasurementMenu.Items.Add(new ContextMenuItem("MMXU - Measurement", new EnsCommon.DelegateCommand(new System.Action<object>((a) => { AddLnCommandFunction(LogicalNodeType.MMXU); })
                , new System.Predicate<object>((p) => { return CanAddLn(LogicalNodeType.MMXU); }))));
            if (CanAddLn(LogicalNodeType.MSQI)) meteringOrMeasurementMenu.Items.Add(new ContextMenuItem("MSQI - Sequence and imbalance", new EnsCommon.DelegateCommand(new System.Action<object>((a) => { AddLnCommandFunction(LogicalNodeType.MSQI); })
                , new System.Predicate<object>((p) => { return CanAddLn(LogicalNodeType.MSQI); }))));
            if (CanAddLn(LogicalNodeType.MSTA)) meteringOrMeasurementMenu.Items.Add(new ContextMenuItem("MSTA - Metering Statistics", new EnsCommon.DelegateCommand(new System.Action<object>((a) => { AddLnCommandFunction(LogicalNodeType.MSTA); })
                , new System.Predicate<object>((p) => { return CanAddLn(LogicalNodeType.MSTA); }))));

            // Sensor and monitoring entries, built with the same inclusion test as the other
            // groups.
            ContextMenuItem sensorMonitoringMenu = new ContextMenuItem("S - Sensors and monitoring");
            if (CanAddLn(LogicalNodeType.SARC)) sensorMonitoringMenu.Items.Add(new ContextMenuItem("SARC - Monitoring and diagnostics for arcs", new EnsCommon.DelegateCommand(new System.Action<object>((a) => { AddLnCommandFunction(LogicalNodeType.SARC); })
                , new System.Predicate<object>((p) => { return CanAddLn(LogicalNodeType.SARC); }))));
            if (CanAddLn(LogicalNodeType.SIMG)) sensorMonitoringMenu.Items.Add(new ContextMenuItem("SIMG - Insulation medium supervision(gas)", new EnsCommon.DelegateCommand(new System.Action<object>((a) => { AddLnCommandFunction(LogicalNodeType.SIMG); })
                , new System.Predicate<object>((p) => { return CanAddLn(LogicalNodeType.SIMG); }))));
            if (CanAddLn(LogicalNodeType.SIML)) sensorMonitoringMenu.Items.Add(new ContextMenuItem("SIML - Insulation medium supervision(liquid)", new EnsCommon.DelegateCommand(new System.Action<object>((a) => { AddLnCommandFunction(LogicalNodeType.SIML); })
                , new System.Predicate<object>((p) => { return CanAddLn(LogicalNodeType.SIML); }))));
            if (CanAddLn(LogicalNodeType.SPDC)) sensorMonitoringMenu.Items.Add(new ContextMenuItem("SPDC - Monitoring and diagnostics for partial discharges", new EnsCommon.DelegateCommand(new System.Action<object>((a) => { AddLnCommandFunction(LogicalNodeType.SPDC); })
                , new System.Predicate<object>((p) => { return CanAddLn(LogicalNodeType.SPDC); }))));

            // Switchgear entries. XCBR builds a CircuitBreaker and XSWI builds a Disconnector in
            // AddLnCommandFunction.
            ContextMenuItem switchgearMenu = new ContextMenuItem("X - Switchgear");
            if (CanAddLn(LogicalNodeType.XCBR)) switchgearMenu.Items.Add(new ContextMenuItem("XCBR - Circuit breaker", new EnsCommon.DelegateCommand(new System.Action<object>((a) => { AddLnCommandFunction(LogicalNodeType.XCBR); })
                , new System.Predicate<object>((p) => { return CanAddLn(LogicalNodeType.XCBR); }))));
            // The object inserted here is a Disconnector. It is placed after the last node whose
            // LnType is XSWI, or at the end of Nodes if there is none.
            if (CanAddLn(LogicalNodeType.XSWI)) switchgearMenu.Items.Add(new ContextMenuItem("XSWI - Circuit switch", new EnsCommon.DelegateCommand(new System.Action<object>((a) => { AddLnCommandFunction(LogicalNodeType.XSWI); })
                , new System.Predicate<object>((p) => { return CanAddLn(LogicalNodeType.XSWI); }))));

            // Instrument transformer entries. TCTR builds a CurrentTransformer and TVTR builds a
            // VoltageTransformer.
            ContextMenuItem instrumentTransfomerMenu = new ContextMenuItem("T - Instrument transformers");
            if (CanAddLn(LogicalNodeType.TCTR)) instrumentTransfomerMenu.Items.Add(new ContextMenuItem("TCTR - Current transformer", new EnsCommon.DelegateCommand(new System.Action<object>((a) => { AddLnCommandFunction(LogicalNodeType.TCTR); })
                , new System.Predicate<object>((p) => { return CanAddLn(LogicalNodeType.TCTR); }))));
            if (CanAddLn(LogicalNodeType.TVTR)) instrumentTransfomerMenu.Items.Add(new ContextMenuItem("TVTR - Voltage transformer", new EnsCommon.DelegateCommand(new System.Action<object>((a) => { AddLnCommandFunction(LogicalNodeType.TVTR); })
                , new System.Predicate<object>((p) => { return CanAddLn(LogicalNodeType.TVTR); }))));

            // Power transformer entries. An item is created only when its type passes both the
            // support check and the count check at build time.
            ContextMenuItem powerTransformerMenu = new ContextMenuItem("Y - Power transformers");
            if (CanAddLn(LogicalNodeType.YEFN)) powerTransformerMenu.Items.Add(new ContextMenuItem("YEFN - Earth fault neutralizer(Petersen coil)", new EnsCommon.DelegateCommand(new System.Action<object>((a) => { AddLnCommandFunction(LogicalNodeType.YEFN); })
                , new System.Predicate<object>((p) => { return CanAddLn(LogicalNodeType.YEFN); }))));
            if (CanAddLn(LogicalNodeType.YLTC)) powerTransformerMenu.Items.Add(new ContextMenuItem("YLTC - Tap changer", new EnsCommon.DelegateCommand(new System.Action<object>((a) => { AddLnCommandFunction(LogicalNodeType.YLTC); })
                , new System.Predicate<object>((p) => { return CanAddLn(LogicalNodeType.YLTC); }))));
            if (CanAddLn(LogicalNodeType.YPSH)) powerTransformerMenu.Items.Add(new ContextMenuItem("YPSH - Power shunt", new EnsCommon.DelegateCommand(new System.Action<object>((a) => { AddLnCommandFunction(LogicalNodeType.YPSH); })
                , new System.Predicate<object>((p) => { return CanAddLn(LogicalNodeType.YPSH); }))));
            if (CanAddLn(LogicalNodeType.YPTR)) powerTransformerMenu.Items.Add(new ContextMenuItem("YPTR - Power transformer", new EnsCommon.DelegateCommand(new System.Action<object>((a) => { AddLnCommandFunction(LogicalNodeType.YPTR); })
                , new System.Predicate<object>((p) => { return CanAddLn(LogicalNodeType.YPTR); }))));

            // Equipment entries. ZAXN and ZBAT have cases in AddLnCommandFunction that build ZAXN
            // and ZBAT nodes.
            ContextMenuItem equipmentMenu = new ContextMenuItem("Z - Further power system equipment");
            if (CanAddLn(LogicalNodeType.ZAXN)) equipmentMenu.Items.Add(new ContextMenuItem("ZAXN - Auxiliary network", new EnsCommon.DelegateCommand(new System.Action<object>((a) => { AddLnCommandFunction(LogicalNodeType.ZAXN); })
                , new System.Predicate<object>((p) => { return CanAddLn(LogicalNodeType.ZAXN); }))));
            if (CanAddLn(LogicalNodeType.ZBAT)) equipmentMenu.Items.Add(new ContextMenuItem("ZBAT - Battery", new EnsCommon.DelegateCommand(new System.Action<object>((a) => { AddLnCommandFunction(LogicalNodeType.ZBAT); })
                , new System.Predicate<object>((p) => { return CanAddLn(LogicalNodeType.ZBAT); }))));
            if (CanAddLn(LogicalNodeType.ZBSH)) equipmentMenu.Items.Add(new ContextMenuItem("ZBSH - Bushing", new EnsCommon.DelegateCommand(new System.Action<object>((a) => { AddLnCommandFunction(LogicalNodeType.ZBSH); })
                , new System.Predicate<object>((p) => { return CanAddLn(LogicalNodeType.ZBSH); }))));
            if (CanAddLn(LogicalNodeType.ZCAB)) equipmentMenu.Items.Add(new ContextMenuItem("ZCAB - Power cable", new EnsCommon.DelegateCommand(new System.Action<object>((a) => { AddLnCommandFunction(LogicalNodeType.ZCAB); })
                , new System.Predicate<object>((p) => { return CanAddLn(LogicalNodeType.ZCAB); }))));
            if (CanAddLn(LogicalNodeType.ZCAP)) equipmentMenu.Items.Add(new ContextMenuItem("ZCAP - Capacitor bank", new EnsCommon.DelegateCommand(new System.Action<object>((a) => { AddLnCommandFunction(LogicalNodeType.ZCAP); })
                , new System.Predicate<object>((p) => { return CanAddLn(LogicalNodeType.ZCAP); }))));
            if (CanAddLn(LogicalNodeType.ZCON)) equipmentMenu.Items.Add(new ContextMenuItem("ZCON - Converter", new EnsCommon.DelegateCommand(new System.Action<object>((a) => { AddLnCommandFunction(LogicalNodeType.ZCON); })
                , new System.Predicate<object>((p) => { return CanAddLn(LogicalNodeType.ZCON); }))));
            if (CanAddLn(LogicalNodeType.ZGEN)) equipmentMenu.Items.Add(new ContextMenuItem("ZGEN - Generator", new EnsCommon.DelegateCommand(new System.Action<object>((a) => { AddLnCommandFunction(LogicalNodeType.ZGEN); })
                , new System.Predicate<object>((p) => { return CanAddLn(LogicalNodeType.ZGEN); }))));
            if (CanAddLn(LogicalNodeType.ZGIL)) equipmentMenu.Items.Add(new ContextMenuItem("ZGIL - Gas insulated line", new EnsCommon.DelegateCommand(new System.Action<object>((a) => { AddLnCommandFunction(LogicalNodeType.ZGIL); })
                , new System.Predicate<object>((p) => { return CanAddLn(LogicalNodeType.ZGIL); }))));
            if (CanAddLn(LogicalNodeType.ZLIN)) equipmentMenu.Items.Add(new ContextMenuItem("ZLIN - Power overhead line", new EnsCommon.DelegateCommand(new System.Action<object>((a) => { AddLnCommandFunction(LogicalNodeType.ZLIN); })
                , new System.Predicate<object>((p) => { return CanAddLn(LogicalNodeType.ZLIN); }))));
            if (CanAddLn(LogicalNodeType.ZMOT)) equipmentMenu.Items.Add(new ContextMenuItem("ZMOT - Motor", new EnsCommon.DelegateCommand(new System.Action<object>((a) => { AddLnCommandFunction(LogicalNodeType.ZMOT); })
                , new System.Predicate<object>((p) => { return CanAddLn(LogicalNodeType.ZMOT); }))));
            if (CanAddLn(LogicalNodeType.ZREA)) equipmentMenu.Items.Add(new ContextMenuItem("ZREA - Reactor", new EnsCommon.DelegateCommand(new System.Action<object>((a) => { AddLnCommandFunction(LogicalNodeType.ZREA); })
                , new System.Predicate<object>((p) => { return CanAddLn(LogicalNodeType.ZREA); }))));
            if (CanAddLn(LogicalNodeType.ZRRC)) equipmentMenu.Items.Add(new ContextMenuItem("ZRRC - Rotating reactive component", new EnsCommon.DelegateCommand(new System.Action<object>((a) => { AddLnCommandFunction(LogicalNodeType.ZRRC); })
                , new System.Predicate<object>((p) => { return CanAddLn(LogicalNodeType.ZRRC); }))));
            if (CanAddLn(LogicalNodeType.ZSAR)) equipmentMenu.Items.Add(new ContextMenuItem("ZSAR - Surge arrestor", new EnsCommon.DelegateCommand(new System.Action<object>((a) => { AddLnCommandFunction(LogicalNodeType.ZSAR); })
                , new System.Predicate<object>((p) => { return CanAddLn(LogicalNodeType.ZSAR); }))));
            if (CanAddLn(LogicalNodeType.ZTCF)) equipmentMenu.Items.Add(new ContextMenuItem("ZTCF - Thyristor controlled frequency converter", new EnsCommon.DelegateCommand(new System.Action<object>((a) => { AddLnCommandFunction(LogicalNodeType.ZTCF); })
                , new System.Predicate<object>((p) => { return CanAddLn(LogicalNodeType.ZTCF); }))));
            if (CanAddLn(LogicalNodeType.ZTCR)) equipmentMenu.Items.Add(new ContextMenuItem("ZTCR - Thyristor controlled reactive component", new EnsCommon.DelegateCommand(new System.Action<object>((a) => { AddLnCommandFunction(LogicalNodeType.ZTCR); })
                , new System.Predicate<object>((p) => { return CanAddLn(LogicalNodeType.ZTCR); }))));

            // Group submenus are attached in this fixed order, and a group whose filtered list
            // came out empty is skipped. If a version allows only PTOC and XCBR, the Add menu gets
            // exactly two submenus: protection first, then switchgear.
            if (protectionFunctionalityMenu.Items.Count > 0) addLNItem.Items.Add(protectionFunctionalityMenu);
            if (protectionRelatedMenu.Items.Count > 0) addLNItem.Items.Add(protectionRelatedMenu);
            if (controlMenu.Items.Count > 0) addLNItem.Items.Add(controlMenu);
            if (genericMenu.Items.Count > 0) addLNItem.Items.Add(genericMenu);
            if (interfaceOrArchiveMenu.Items.Count > 0) addLNItem.Items.Add(interfaceOrArchiveMenu);
            if (automaticControlMenu.Items.Count > 0) addLNItem.Items.Add(automaticControlMenu);
            if (meteringOrMeasurementMenu.Items.Count > 0) addLNItem.Items.Add(meteringOrMeasurementMenu);
            if (sensorMonitoringMenu.Items.Count > 0) addLNItem.Items.Add(sensorMonitoringMenu);
            if (switchgearMenu.Items.Count > 0) addLNItem.Items.Add(switchgearMenu);
            if (instrumentTransfomerMenu.Items.Count > 0) addLNItem.Items.Add(instrumentTransfomerMenu);
            if (powerTransformerMenu.Items.Count > 0) addLNItem.Items.Add(powerTransformerMenu);
            if (equipmentMenu.Items.Count > 0) addLNItem.Items.Add(equipmentMenu);

            // Kept in a public property so it is the same command instance reachable from
            // removeLDItem. UpdateLnContextMenu re-raises its CanExecuteChanged with all the
            // others.
            removeLogicalDeviceCommand = new EnsCommon.DelegateCommand(new System.Action<object>((a) => { RemoveLogicalDeviceCommandFunction(); })
                , new System.Predicate<object>((p) => { return CanRemoveLogicalDevice(); }));
            // The Remove entry uses the stored command, so its enabled state follows
            // CanRemoveLogicalDevice.
            ContextMenuItem removeLDItem = new ContextMenuItem(Properties.Localization.Remove, removeLogicalDeviceCommand);
            // Replaces the whole top-level list with a new one. Exactly two items go in: the Add
            // tree first, then Remove. UpdateLnContextMenu walks this list.
            ContextMenuItems = new List<ContextMenuItem>();
            ContextMenuItems.Add(addLNItem);
            ContextMenuItems.Add(removeLDItem);
        }

        /// <summary>
        /// Decides whether one more node of the given type may be added. It checks in order: the
        /// total node count against the version's overall maximum, then the type's support flag for
        /// the settings version, then whether the type's per-type maximum is strictly greater than
        /// the number of existing nodes with that LnType. Types without a case fall through to
        /// false.
        /// </summary>
        private bool CanAddLn(LogicalNodeType ln)
        {
            // The overall cap comes before any per-type check and counts every child, including
            // the seeded LLN0 and LPHD. With an overall maximum of 10 and 10 nodes present, every
            // type returns false, even one with room left under its own limit.
            if (Nodes.Count >= Encm3V5Constants.IEC61850_MAX_LN_COUNT(Model.ViewModel.SettingsVersion)) return false;
            // Each case uses its own pair of version-dependent lookups, a support flag and a
            // maximum count, both taking Model.ViewModel.SettingsVersion. The cases differ only in
            // which pair is called.
            switch (ln)
            {
                // System
                case LogicalNodeType.LPHD:
                    // If the version does not support LPHD, the method returns before any
                    // counting, so its maximum count is never read.
                    if (!Encm3V5Constants.IEC61850_MODEL_LN_SUPPORT_LPHD(Model.ViewModel.SettingsVersion)) return false;
                    // The strict > allows one more node only while the count is below the maximum.
                    // With a maximum of 1 and the seeded LPHD present, 1 > 1 is false. With a
                    // maximum of 2, the answer is true once and then false after the second LPHD
                    // exists.
                    return Encm3V5Constants.IEC61850_MODEL_LN_LPHD_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => ((LogicalNode)n)).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.LLN0:
                    if (!Encm3V5Constants.IEC61850_MODEL_LN_SUPPORT_LLN0(Model.ViewModel.SettingsVersion)) return false;
                    // The count includes the LLN0 created in InitNodes. A maximum of 0 makes this
                    // false even with no LLN0 present, since 0 > 0 is false.
                    return Encm3V5Constants.IEC61850_MODEL_LN_LLN0_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => ((LogicalNode)n)).Where(n => n.LnType == ln).ToList().Count;

                // Protection functions
                case LogicalNodeType.PDIF:
                    // Protection cases start here and share the same two-step test. An unsupported
                    // type returns false whatever its count.
                    if (!Encm3V5Constants.IEC61850_MODEL_LN_SUPPORT_PDIF(Model.ViewModel.SettingsVersion)) return false;
                    // Counting filters Nodes by LnType equal to the argument, so only nodes of
                    // this exact type count toward the PDIF limit. With a maximum of 2, no PDIF
                    // gives 2 > 0 (true), one gives 2 > 1 (true), and two gives 2 > 2 (false).
                    return Encm3V5Constants.IEC61850_MODEL_LN_PDIF_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => ((LogicalNode)n)).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.PDIR:
                    if (!Encm3V5Constants.IEC61850_MODEL_LN_SUPPORT_PDIR(Model.ViewModel.SettingsVersion)) return false;
                    return Encm3V5Constants.IEC61850_MODEL_LN_PDIR_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => ((LogicalNode)n)).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.PDIS:
                    if (!Encm3V5Constants.IEC61850_MODEL_LN_SUPPORT_PDIS(Model.ViewModel.SettingsVersion)) return false;
                    return Encm3V5Constants.IEC61850_MODEL_LN_PDIS_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => ((LogicalNode)n)).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.PDOP:
                    if (!Encm3V5Constants.IEC61850_MODEL_LN_SUPPORT_PDOP(Model.ViewModel.SettingsVersion)) return false;
                    return Encm3V5Constants.IEC61850_MODEL_LN_PDOP_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => ((LogicalNode)n)).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.PDUP:
                    if (!Encm3V5Constants.IEC61850_MODEL_LN_SUPPORT_PDUP(Model.ViewModel.SettingsVersion)) return false;
                    return Encm3V5Constants.IEC61850_MODEL_LN_PDUP_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => ((LogicalNode)n)).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.PFRC:
                    if (!Encm3V5Constants.IEC61850_MODEL_LN_SUPPORT_PFRC(Model.ViewModel.SettingsVersion)) return false;
                    return Encm3V5Constants.IEC61850_MODEL_LN_PFRC_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => ((LogicalNode)n)).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.PHAR:
                    if (!Encm3V5Constants.IEC61850_MODEL_LN_SUPPORT_PHAR(Model.ViewModel.SettingsVersion)) return false;
                    return Encm3V5Constants.IEC61850_MODEL_LN_PHAR_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => ((LogicalNode)n)).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.PHIZ:
                    if (!Encm3V5Constants.IEC61850_MODEL_LN_SUPPORT_PHIZ(Model.ViewModel.SettingsVersion)) return false;
                    return Encm3V5Constants.IEC61850_MODEL_LN_PHIZ_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => ((LogicalNode)n)).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.PIOC:
                    if (!Encm3V5Constants.IEC61850_MODEL_LN_SUPPORT_PIOC(Model.ViewModel.SettingsVersion)) return false;
                    return Encm3V5Constants.IEC61850_MODEL_LN_PIOC_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => ((LogicalNode)n)).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.PMRI:
                    if (!Encm3V5Constants.IEC61850_MODEL_LN_SUPPORT_PMRI(Model.ViewModel.SettingsVersion)) return false;
                    return Encm3V5Constants.IEC61850_MODEL_LN_PMRI_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => ((LogicalNode)n)).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.PMSS:
                    if (!Encm3V5Constants.IEC61850_MODEL_LN_SUPPORT_PMSS(Model.ViewModel.SettingsVersion)) return false;
                    return Encm3V5Constants.IEC61850_MODEL_LN_PMSS_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => ((LogicalNode)n)).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.POPF:
                    if (!Encm3V5Constants.IEC61850_MODEL_LN_SUPPORT_POPF(Model.ViewModel.SettingsVersion)) return false;
                    return Encm3V5Constants.IEC61850_MODEL_LN_POPF_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => ((LogicalNode)n)).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.PPAM:
                    if (!Encm3V5Constants.IEC61850_MODEL_LN_SUPPORT_PPAM(Model.ViewModel.SettingsVersion)) return false;
                    return Encm3V5Constants.IEC61850_MODEL_LN_PPAM_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => ((LogicalNode)n)).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.PSCH:
                    if (!Encm3V5Constants.IEC61850_MODEL_LN_SUPPORT_PSCH(Model.ViewModel.SettingsVersion)) return false;
                    return Encm3V5Constants.IEC61850_MODEL_LN_PSCH_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => ((LogicalNode)n)).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.PSDE:
                    if (!Encm3V5Constants.IEC61850_MODEL_LN_SUPPORT_PSDE(Model.ViewModel.SettingsVersion)) return false;
                    return Encm3V5Constants.IEC61850_MODEL_LN_PSDE_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => ((LogicalNode)n)).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.PTEF:
                    if (!Encm3V5Constants.IEC61850_MODEL_LN_SUPPORT_PTEF(Model.ViewModel.SettingsVersion)) return false;
                    return Encm3V5Constants.IEC61850_MODEL_LN_PTEF_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => ((LogicalNode)n)).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.PTOC:
                    if (!Encm3V5Constants.IEC61850_MODEL_LN_SUPPORT_PTOC(Model.ViewModel.SettingsVersion)) return false;
                    // With a PTOC maximum of 4 and three PTOC nodes present, 4 > 3 is true. Once
                    // AddLnCommandFunction inserts a fourth, the re-raised predicate computes 4 >
                    // 4, which is false.
                    return Encm3V5Constants.IEC61850_MODEL_LN_PTOC_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => ((LogicalNode)n)).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.PTOF:
                    if (!Encm3V5Constants.IEC61850_MODEL_LN_SUPPORT_PTOF(Model.ViewModel.SettingsVersion)) return false;
                    return Encm3V5Constants.IEC61850_MODEL_LN_PTOF_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => ((LogicalNode)n)).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.PTOV:
                    if (!Encm3V5Constants.IEC61850_MODEL_LN_SUPPORT_PTOV(Model.ViewModel.SettingsVersion)) return false;
                    return Encm3V5Constants.IEC61850_MODEL_LN_PTOV_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => ((LogicalNode)n)).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.PTRC:
                    if (!Encm3V5Constants.IEC61850_MODEL_LN_SUPPORT_PTRC(Model.ViewModel.SettingsVersion)) return false;
                    // Counts nodes whose LnType is PTRC, whatever their class, so the limit covers
                    // every node reporting that type.
                    return Encm3V5Constants.IEC61850_MODEL_LN_PTRC_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => ((LogicalNode)n)).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.PTTR:
                    if (!Encm3V5Constants.IEC61850_MODEL_LN_SUPPORT_PTTR(Model.ViewModel.SettingsVersion)) return false;
                    return Encm3V5Constants.IEC61850_MODEL_LN_PTTR_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => ((LogicalNode)n)).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.PTUC:
                    if (!Encm3V5Constants.IEC61850_MODEL_LN_SUPPORT_PTUC(Model.ViewModel.SettingsVersion)) return false;
                    return Encm3V5Constants.IEC61850_MODEL_LN_PTUC_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => ((LogicalNode)n)).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.PTUV:
                    if (!Encm3V5Constants.IEC61850_MODEL_LN_SUPPORT_PTUV(Model.ViewModel.SettingsVersion)) return false;
                    return Encm3V5Constants.IEC61850_MODEL_LN_PTUV_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => ((LogicalNode)n)).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.PUPF:
                    if (!Encm3V5Constants.IEC61850_MODEL_LN_SUPPORT_PUPF(Model.ViewModel.SettingsVersion)) return false;
                    return Encm3V5Constants.IEC61850_MODEL_LN_PUPF_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => ((LogicalNode)n)).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.PTUF:
                    if (!Encm3V5Constants.IEC61850_MODEL_LN_SUPPORT_PTUF(Model.ViewModel.SettingsVersion)) return false;
                    return Encm3V5Constants.IEC61850_MODEL_LN_PTUF_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => ((LogicalNode)n)).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.PVOC:
                    if (!Encm3V5Constants.IEC61850_MODEL_LN_SUPPORT_PVOC(Model.ViewModel.SettingsVersion)) return false;
                    return Encm3V5Constants.IEC61850_MODEL_LN_PVOC_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => ((LogicalNode)n)).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.PVPH:
                    if (!Encm3V5Constants.IEC61850_MODEL_LN_SUPPORT_PVPH(Model.ViewModel.SettingsVersion)) return false;
                    return Encm3V5Constants.IEC61850_MODEL_LN_PVPH_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => ((LogicalNode)n)).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.PZSU:
                    if (!Encm3V5Constants.IEC61850_MODEL_LN_SUPPORT_PZSU(Model.ViewModel.SettingsVersion)) return false;
                    return Encm3V5Constants.IEC61850_MODEL_LN_PZSU_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => ((LogicalNode)n)).Where(n => n.LnType == ln).ToList().Count;

                // Protection related functions
                case LogicalNodeType.RDRE:
                    // Protection-related cases follow the same pattern. A zero maximum for a
                    // supported type still blocks it, because 0 > 0 is false.
                    if (!Encm3V5Constants.IEC61850_MODEL_LN_SUPPORT_RDRE(Model.ViewModel.SettingsVersion)) return false;
                    return Encm3V5Constants.IEC61850_MODEL_LN_RDRE_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => ((LogicalNode)n)).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.RADR:
                    if (!Encm3V5Constants.IEC61850_MODEL_LN_SUPPORT_RADR(Model.ViewModel.SettingsVersion)) return false;
                    return Encm3V5Constants.IEC61850_MODEL_LN_RADR_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => ((LogicalNode)n)).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.RBDR:
                    if (!Encm3V5Constants.IEC61850_MODEL_LN_SUPPORT_RBDR(Model.ViewModel.SettingsVersion)) return false;
                    return Encm3V5Constants.IEC61850_MODEL_LN_RBDR_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => ((LogicalNode)n)).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.RDRS:
                    if (!Encm3V5Constants.IEC61850_MODEL_LN_SUPPORT_RDRS(Model.ViewModel.SettingsVersion)) return false;
                    return Encm3V5Constants.IEC61850_MODEL_LN_RDRS_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => ((LogicalNode)n)).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.RBRF:
                    if (!Encm3V5Constants.IEC61850_MODEL_LN_SUPPORT_RBRF(Model.ViewModel.SettingsVersion)) return false;
                    // With an RBRF maximum of 1, the first breaker-failure node can be added;
                    // after it, 1 > 1 is false.
                    return Encm3V5Constants.IEC61850_MODEL_LN_RBRF_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => ((LogicalNode)n)).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.RDIR:
                    if (!Encm3V5Constants.IEC61850_MODEL_LN_SUPPORT_RDIR(Model.ViewModel.SettingsVersion)) return false;
                    return Encm3V5Constants.IEC61850_MODEL_LN_RDIR_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => ((LogicalNode)n)).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.RFLO:
                    if (!Encm3V5Constants.IEC61850_MODEL_LN_SUPPORT_RFLO(Model.ViewModel.SettingsVersion)) return false;
                    return Encm3V5Constants.IEC61850_MODEL_LN_RFLO_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => ((LogicalNode)n)).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.RPSB:
                    if (!Encm3V5Constants.IEC61850_MODEL_LN_SUPPORT_RPSB(Model.ViewModel.SettingsVersion)) return false;
                    return Encm3V5Constants.IEC61850_MODEL_LN_RPSB_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => ((LogicalNode)n)).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.RREC:
                    if (!Encm3V5Constants.IEC61850_MODEL_LN_SUPPORT_RREC(Model.ViewModel.SettingsVersion)) return false;
                    return Encm3V5Constants.IEC61850_MODEL_LN_RREC_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => ((LogicalNode)n)).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.RSYN:
                    if (!Encm3V5Constants.IEC61850_MODEL_LN_SUPPORT_RSYN(Model.ViewModel.SettingsVersion)) return false;
                    return Encm3V5Constants.IEC61850_MODEL_LN_RSYN_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => ((LogicalNode)n)).Where(n => n.LnType == ln).ToList().Count;

                // Control
                case LogicalNodeType.CALH:
                    // Control cases begin here. Each compares its maximum for the settings version
                    // with the current count of nodes of that type.
                    if (!Encm3V5Constants.IEC61850_MODEL_LN_SUPPORT_CALH(Model.ViewModel.SettingsVersion)) return false;
                    return Encm3V5Constants.IEC61850_MODEL_LN_CALH_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => ((LogicalNode)n)).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.CCGR:
                    if (!Encm3V5Constants.IEC61850_MODEL_LN_SUPPORT_CCGR(Model.ViewModel.SettingsVersion)) return false;
                    return Encm3V5Constants.IEC61850_MODEL_LN_CCGR_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => ((LogicalNode)n)).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.CILO:
                    if (!Encm3V5Constants.IEC61850_MODEL_LN_SUPPORT_CILO(Model.ViewModel.SettingsVersion)) return false;
                    return Encm3V5Constants.IEC61850_MODEL_LN_CILO_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => ((LogicalNode)n)).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.CPOW:
                    if (!Encm3V5Constants.IEC61850_MODEL_LN_SUPPORT_CPOW(Model.ViewModel.SettingsVersion)) return false;
                    return Encm3V5Constants.IEC61850_MODEL_LN_CPOW_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => ((LogicalNode)n)).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.CSWI:
                    if (!Encm3V5Constants.IEC61850_MODEL_LN_SUPPORT_CSWI(Model.ViewModel.SettingsVersion)) return false;
                    return Encm3V5Constants.IEC61850_MODEL_LN_CSWI_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => ((LogicalNode)n)).Where(n => n.LnType == ln).ToList().Count;


                // Generic references
                case LogicalNodeType.GAPC:
                    // Generic cases. The per-type count is recomputed from Nodes on every call
                    // rather than cached, so a removal or insertion elsewhere shows up the next
                    // time the predicate runs.
                    if (!Encm3V5Constants.IEC61850_MODEL_LN_SUPPORT_GAPC(Model.ViewModel.SettingsVersion)) return false;
                    return Encm3V5Constants.IEC61850_MODEL_LN_GAPC_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => ((LogicalNode)n)).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.GGIO:
                    if (!Encm3V5Constants.IEC61850_MODEL_LN_SUPPORT_GGIO(Model.ViewModel.SettingsVersion)) return false;
                    // With a GGIO maximum of 8 and eight GGIO nodes present, 8 > 8 is false. The
                    // item exists but stays disabled until the count drops.
                    return Encm3V5Constants.IEC61850_MODEL_LN_GGIO_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => ((LogicalNode)n)).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.GSAL:
                    if (!Encm3V5Constants.IEC61850_MODEL_LN_SUPPORT_GSAL(Model.ViewModel.SettingsVersion)) return false;
                    return Encm3V5Constants.IEC61850_MODEL_LN_GSAL_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => ((LogicalNode)n)).Where(n => n.LnType == ln).ToList().Count;

                // Interfacing and archiving
                case LogicalNodeType.IARC:
                    // Interfacing and archiving cases use the same support check, then the count
                    // check.
                    if (!Encm3V5Constants.IEC61850_MODEL_LN_SUPPORT_IARC(Model.ViewModel.SettingsVersion)) return false;
                    return Encm3V5Constants.IEC61850_MODEL_LN_IARC_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => ((LogicalNode)n)).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.IHMI:
                    if (!Encm3V5Constants.IEC61850_MODEL_LN_SUPPORT_IHMI(Model.ViewModel.SettingsVersion)) return false;
                    return Encm3V5Constants.IEC61850_MODEL_LN_IHMI_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => ((LogicalNode)n)).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.ITCI:
                    if (!Encm3V5Constants.IEC61850_MODEL_LN_SUPPORT_ITCI(Model.ViewModel.SettingsVersion)) return false;
                    return Encm3V5Constants.IEC61850_MODEL_LN_ITCI_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => ((LogicalNode)n)).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.ITMI:
                    if (!Encm3V5Constants.IEC61850_MODEL_LN_SUPPORT_ITMI(Model.ViewModel.SettingsVersion)) return false;
                    return Encm3V5Constants.IEC61850_MODEL_LN_ITMI_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => ((LogicalNode)n)).Where(n => n.LnType == ln).ToList().Count;

                // Automatic control
                case LogicalNodeType.ANCR:
                    // Automatic control cases. An unsupported type returns false without
                    // evaluating its maximum count.
                    if (!Encm3V5Constants.IEC61850_MODEL_LN_SUPPORT_ANCR(Model.ViewModel.SettingsVersion)) return false;
                    return Encm3V5Constants.IEC61850_MODEL_LN_ANCR_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => ((LogicalNode)n)).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.ARCO:
                    if (!Encm3V5Constants.IEC61850_MODEL_LN_SUPPORT_ARCO(Model.ViewModel.SettingsVersion)) return false;
                    return Encm3V5Constants.IEC61850_MODEL_LN_ARCO_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => ((LogicalNode)n)).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.ATCC:
                    if (!Encm3V5Constants.IEC61850_MODEL_LN_SUPPORT_ATCC(Model.ViewModel.SettingsVersion)) return false;
                    return Encm3V5Constants.IEC61850_MODEL_LN_ATCC_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => ((LogicalNode)n)).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.AVCO:
                    if (!Encm3V5Constants.IEC61850_MODEL_LN_SUPPORT_AVCO(Model.ViewModel.SettingsVersion)) return false;
                    return Encm3V5Constants.IEC61850_MODEL_LN_AVCO_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => ((LogicalNode)n)).Where(n => n.LnType == ln).ToList().Count;

                // Metering and measurement
                case LogicalNodeType.MDIF:
                    // Metering cases. MMTR, MMXN, MMXU and MSQI are counted separately, each
                    // against its own limit.
                    if (!Encm3V5Constants.IEC61850_MODEL_LN_SUPPORT_MDIF(Model.ViewModel.SettingsVersion)) return false;
                    return Encm3V5Constants.IEC61850_MODEL_LN_MDIF_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => ((LogicalNode)n)).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.MHAI:
                    if (!Encm3V5Constants.IEC61850_MODEL_LN_SUPPORT_MHAI(Model.ViewModel.SettingsVersion)) return false;
                    return Encm3V5Constants.IEC61850_MODEL_LN_MHAI_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => ((LogicalNode)n)).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.MHAN:
                    if (!Encm3V5Constants.IEC61850_MODEL_LN_SUPPORT_MHAN(Model.ViewModel.SettingsVersion)) return false;
                    return Encm3V5Constants.IEC61850_MODEL_LN_MHAN_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => ((LogicalNode)n)).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.MMTR:
                    if (!Encm3V5Constants.IEC61850_MODEL_LN_SUPPORT_MMTR(Model.ViewModel.SettingsVersion)) return false;
                    return Encm3V5Constants.IEC61850_MODEL_LN_MMTR_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => ((LogicalNode)n)).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.MMXN:
                    if (!Encm3V5Constants.IEC61850_MODEL_LN_SUPPORT_MMXN(Model.ViewModel.SettingsVersion)) return false;
                    return Encm3V5Constants.IEC61850_MODEL_LN_MMXN_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => ((LogicalNode)n)).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.MMXU:
                    if (!Encm3V5Constants.IEC61850_MODEL_LN_SUPPORT_MMXU(Model.ViewModel.SettingsVersion)) return false;
                    // Take an MMXU maximum of 3 with no MMXU present: 3 > 0 is true. The new node
                    // is appended, since there is no existing MMXU to insert after.
                    return Encm3V5Constants.IEC61850_MODEL_LN_MMXU_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => ((LogicalNode)n)).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.MSQI:
                    if (!Encm3V5Constants.IEC61850_MODEL_LN_SUPPORT_MSQI(Model.ViewModel.SettingsVersion)) return false;
                    return Encm3V5Constants.IEC61850_MODEL_LN_MSQI_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => ((LogicalNode)n)).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.MSTA:
                    if (!Encm3V5Constants.IEC61850_MODEL_LN_SUPPORT_MSTA(Model.ViewModel.SettingsVersion)) return false;
                    return Encm3V5Constants.IEC61850_MODEL_LN_MSTA_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => ((LogicalNode)n)).Where(n => n.LnType == ln).ToList().Count;

                // Sensors and monitoring
                case LogicalNodeType.SARC:
                    // Sensor and monitoring cases follow the same two-step test.
                    if (!Encm3V5Constants.IEC61850_MODEL_LN_SUPPORT_SARC(Model.ViewModel.SettingsVersion)) return false;
                    return Encm3V5Constants.IEC61850_MODEL_LN_SARC_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => ((LogicalNode)n)).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.SIMG:
                    if (!Encm3V5Constants.IEC61850_MODEL_LN_SUPPORT_SIMG(Model.ViewModel.SettingsVersion)) return false;
                    return Encm3V5Constants.IEC61850_MODEL_LN_SIMG_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => ((LogicalNode)n)).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.SIML:
                    if (!Encm3V5Constants.IEC61850_MODEL_LN_SUPPORT_SIML(Model.ViewModel.SettingsVersion)) return false;
                    return Encm3V5Constants.IEC61850_MODEL_LN_SIML_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => ((LogicalNode)n)).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.SPDC:
                    if (!Encm3V5Constants.IEC61850_MODEL_LN_SUPPORT_SPDC(Model.ViewModel.SettingsVersion)) return false;
                    return Encm3V5Constants.IEC61850_MODEL_LN_SPDC_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => ((LogicalNode)n)).Where(n => n.LnType == ln).ToList().Count;

                // Switchgear
                case LogicalNodeType.XCBR:
                    // Switchgear cases. XCBR and XSWI have independent limits: reaching the XCBR
                    // maximum does not block XSWI unless the overall cap is also reached.
                    if (!Encm3V5Constants.IEC61850_MODEL_LN_SUPPORT_XCBR(Model.ViewModel.SettingsVersion)) return false;
                    return Encm3V5Constants.IEC61850_MODEL_LN_XCBR_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => ((LogicalNode)n)).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.XSWI:
                    if (!Encm3V5Constants.IEC61850_MODEL_LN_SUPPORT_XSWI(Model.ViewModel.SettingsVersion)) return false;
                    return Encm3V5Constants.IEC61850_MODEL_LN_XSWI_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => ((LogicalNode)n)).Where(n => n.LnType == ln).ToList().Count;

                // Instrument transformers
                case LogicalNodeType.TCTR:
                    // Instrument transformer cases. TCTR and TVTR are counted separately by
                    // LnType.
                    if (!Encm3V5Constants.IEC61850_MODEL_LN_SUPPORT_TCTR(Model.ViewModel.SettingsVersion)) return false;
                    return Encm3V5Constants.IEC61850_MODEL_LN_TCTR_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => ((LogicalNode)n)).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.TVTR:
                    if (!Encm3V5Constants.IEC61850_MODEL_LN_SUPPORT_TVTR(Model.ViewModel.SettingsVersion)) return false;
                    return Encm3V5Constants.IEC61850_MODEL_LN_TVTR_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => ((LogicalNode)n)).Where(n => n.LnType == ln).ToList().Count;

                // Power transformers
                case LogicalNodeType.YEFN:
                    // Power transformer cases, with the same support check and strict count
                    // comparison.
                    if (!Encm3V5Constants.IEC61850_MODEL_LN_SUPPORT_YEFN(Model.ViewModel.SettingsVersion)) return false;
                    return Encm3V5Constants.IEC61850_MODEL_LN_YEFN_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => ((LogicalNode)n)).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.YLTC:
                    if (!Encm3V5Constants.IEC61850_MODEL_LN_SUPPORT_YLTC(Model.ViewModel.SettingsVersion)) return false;
                    return Encm3V5Constants.IEC61850_MODEL_LN_YLTC_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => ((LogicalNode)n)).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.YPSH:
                    if (!Encm3V5Constants.IEC61850_MODEL_LN_SUPPORT_YPSH(Model.ViewModel.SettingsVersion)) return false;
                    return Encm3V5Constants.IEC61850_MODEL_LN_YPSH_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => ((LogicalNode)n)).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.YPTR:
                    if (!Encm3V5Constants.IEC61850_MODEL_LN_SUPPORT_YPTR(Model.ViewModel.SettingsVersion)) return false;
                    return Encm3V5Constants.IEC61850_MODEL_LN_YPTR_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => ((LogicalNode)n)).Where(n => n.LnType == ln).ToList().Count;

                // Further power system equipment
                case LogicalNodeType.ZAXN:
                    // Equipment cases. Each type is checked against its own version-dependent
                    // maximum.
                    if (!Encm3V5Constants.IEC61850_MODEL_LN_SUPPORT_ZAXN(Model.ViewModel.SettingsVersion)) return false;
                    return Encm3V5Constants.IEC61850_MODEL_LN_ZAXN_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => ((LogicalNode)n)).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.ZBAT:
                    if (!Encm3V5Constants.IEC61850_MODEL_LN_SUPPORT_ZBAT(Model.ViewModel.SettingsVersion)) return false;
                    return Encm3V5Constants.IEC61850_MODEL_LN_ZBAT_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => ((LogicalNode)n)).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.ZBSH:
                    if (!Encm3V5Constants.IEC61850_MODEL_LN_SUPPORT_ZBSH(Model.ViewModel.SettingsVersion)) return false;
                    return Encm3V5Constants.IEC61850_MODEL_LN_ZBSH_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => ((LogicalNode)n)).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.ZCAB:
                    if (!Encm3V5Constants.IEC61850_MODEL_LN_SUPPORT_ZCAB(Model.ViewModel.SettingsVersion)) return false;
                    return Encm3V5Constants.IEC61850_MODEL_LN_ZCAB_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => ((LogicalNode)n)).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.ZCAP:
                    if (!Encm3V5Constants.IEC61850_MODEL_LN_SUPPORT_ZCAP(Model.ViewModel.SettingsVersion)) return false;
                    return Encm3V5Constants.IEC61850_MODEL_LN_ZCAP_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => ((LogicalNode)n)).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.ZCON:
                    if (!Encm3V5Constants.IEC61850_MODEL_LN_SUPPORT_ZCON(Model.ViewModel.SettingsVersion)) return false;
                    return Encm3V5Constants.IEC61850_MODEL_LN_ZCON_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => ((LogicalNode)n)).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.ZGEN:
                    if (!Encm3V5Constants.IEC61850_MODEL_LN_SUPPORT_ZGEN(Model.ViewModel.SettingsVersion)) return false;
                    return Encm3V5Constants.IEC61850_MODEL_LN_ZGEN_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => ((LogicalNode)n)).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.ZGIL:
                    if (!Encm3V5Constants.IEC61850_MODEL_LN_SUPPORT_ZGIL(Model.ViewModel.SettingsVersion)) return false;
                    return Encm3V5Constants.IEC61850_MODEL_LN_ZGIL_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => ((LogicalNode)n)).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.ZLIN:
                    if (!Encm3V5Constants.IEC61850_MODEL_LN_SUPPORT_ZLIN(Model.ViewModel.SettingsVersion)) return false;
                    return Encm3V5Constants.IEC61850_MODEL_LN_ZLIN_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => ((LogicalNode)n)).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.ZMOT:
                    if (!Encm3V5Constants.IEC61850_MODEL_LN_SUPPORT_ZMOT(Model.ViewModel.SettingsVersion)) return false;
                    return Encm3V5Constants.IEC61850_MODEL_LN_ZMOT_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => ((LogicalNode)n)).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.ZREA:
                    if (!Encm3V5Constants.IEC61850_MODEL_LN_SUPPORT_ZREA(Model.ViewModel.SettingsVersion)) return false;
                    return Encm3V5Constants.IEC61850_MODEL_LN_ZREA_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => ((LogicalNode)n)).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.ZRRC:
                    if (!Encm3V5Constants.IEC61850_MODEL_LN_SUPPORT_ZRRC(Model.ViewModel.SettingsVersion)) return false;
                    return Encm3V5Constants.IEC61850_MODEL_LN_ZRRC_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => ((LogicalNode)n)).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.ZSAR:
                    if (!Encm3V5Constants.IEC61850_MODEL_LN_SUPPORT_ZSAR(Model.ViewModel.SettingsVersion)) return false;
                    return Encm3V5Constants.IEC61850_MODEL_LN_ZSAR_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => ((LogicalNode)n)).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.ZTCF:
                    if (!Encm3V5Constants.IEC61850_MODEL_LN_SUPPORT_ZTCF(Model.ViewModel.SettingsVersion)) return false;
                    return Encm3V5Constants.IEC61850_MODEL_LN_ZTCF_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => ((LogicalNode)n)).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.ZTCR:
                    if (!Encm3V5Constants.IEC61850_MODEL_LN_SUPPORT_ZTCR(Model.ViewModel.SettingsVersion)) return false;
                    return Encm3V5Constants.IEC61850_MODEL_LN_ZTCR_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => ((LogicalNode)n)).Where(n => n.LnType == ln).ToList().Count;
            }
            // Reached only for a type with no case above, including an enum value outside the
            // listed ones. Such a type is never addable.
            return false;
        }

        /// <summary>
        /// Inserts one node of the requested type. It does not call CanAddLn itself; it relies on
        /// the menu command's predicate to keep it from running past a limit. The new node goes
        /// right after the last existing node of the same LnType, or at the end of Nodes when there
        /// is none. Then every child's instance ID is refreshed, the menu's CanExecute state is
        /// re-raised, and the model is told about the new node.
        /// </summary>
        private void AddLnCommandFunction(LogicalNodeType ln)
        {
            // Starting value for the node to insert. A type with no case in the switch below keeps
            // this LLN0 and inserts it.
            LogicalNode logicalNode = new LLN0(this);
            // Collects the existing nodes whose LnType equals the requested type, in their order
            // in Nodes, so the last element is the one nearest the end of the list.
            List<LogicalNode> addedNodes = Nodes.Select(n => ((LogicalNode)n)).Where(n => n.LnType == ln).ToList();
            // Gives the index just after the last same-type node, or -1 when there is none. With
            // Nodes = [LLN0, LPHD, PTOC, PTOC, MMXU], adding PTOC finds the last PTOC at index 3
            // and inserts at 4, before MMXU. Adding XCBR finds none, gets -1, and appends.
            int findIndex = addedNodes.Count == 0 ? -1 : Nodes.IndexOf(addedNodes.Last()) + 1;
            // Maps the requested type to the node class constructed for it. Several types use
            // classes with other names, and every class receives this device as its constructor
            // argument.
            switch (ln)
            {
                case LogicalNodeType.LPHD: logicalNode = new LPHD(this); break;
                case LogicalNodeType.LLN0: logicalNode = new LLN0(this); break;
                case LogicalNodeType.PTOC: logicalNode = new PTOC(this); break;
                // A PTRC request builds a TripConditioning node. Its insert position still comes
                // from the PTRC nodes found above.
                case LogicalNodeType.PTRC: logicalNode = new TripConditioning(this); break;
                case LogicalNodeType.RBRF: logicalNode = new BreakerFailureProtection(this); break;
                case LogicalNodeType.CILO: logicalNode = new CILO(this); break;
                case LogicalNodeType.CSWI: logicalNode = new SwitchController(this); break;
                case LogicalNodeType.GGIO: logicalNode = new GGIO(this); break;
                case LogicalNodeType.MMTR: logicalNode = new MMTR(this); break;
                case LogicalNodeType.MMXN: logicalNode = new MMXN(this); break;
                case LogicalNodeType.MMXU: logicalNode = new MMXU(this); break;
                case LogicalNodeType.MSQI: logicalNode = new MSQI(this); break;
                case LogicalNodeType.XCBR: logicalNode = new CircuitBreaker(this); break;
                case LogicalNodeType.XSWI: logicalNode = new Disconnector(this); break;
                case LogicalNodeType.TCTR: logicalNode = new CurrentTransformer(this); break;
                case LogicalNodeType.TVTR: logicalNode = new VoltageTransformer(this); break;
                case LogicalNodeType.ZAXN: logicalNode = new ZAXN(this); break;
                case LogicalNodeType.ZBAT: logicalNode = new ZBAT(this); break;
            }
            // Appending when there is no same-type node, and inserting otherwise, keeps nodes of
            // one type together in the order they were added.
            if (findIndex < 0) Nodes.Add(logicalNode);
            else Nodes.Insert(findIndex, logicalNode);
            // Runs after the insertion and over every child, not just the new one. Each node's
            // UpdateInstanceID therefore runs against the updated list, including nodes that
            // shifted position because of the insert.
            foreach (ModelNode child in Nodes)
            {
                ((LogicalNode)child).UpdateInstanceID();
            }
            // Must follow the insertion. It re-raises CanExecuteChanged so each Add item's
            // predicate calls CanAddLn again with the new counts, and items that just reached
            // their limit become disabled.
            UpdateLnContextMenu();
            // Runs last and receives only the newly inserted node, after its instance ID has been
            // refreshed.
            Model.Model.UpdateModelAttributesNode(logicalNode);
        }

        #endregion

        #region Menu Item
        /// <summary>
        /// Public and settable. It is created in InitContextMenu and shared with the Remove menu
        /// item, so replacing it here would not change the command held by that item.
        /// </summary>
        public EnsCommon.DelegateCommand removeLogicalDeviceCommand { get; set; }
        /// <summary>
        /// True whenever the model's ListLogicalDevices holds at least one entry. With a single
        /// device in the list the count is 1, so removal is allowed.
        /// </summary>
        private bool CanRemoveLogicalDevice()
        {
            return Model.Model.ListLogicalDevices.Count >= 1;
        }

        /// <summary>
        /// Removes this instance from the model's list of logical devices, then asks the model to
        /// update its context menu so the menu reflects the shorter list.
        /// </summary>
        private void RemoveLogicalDeviceCommandFunction()
        {
            Model.Model.ListLogicalDevices.Remove(this);
            // Runs after the removal, so the model's menu update sees the list without this
            // device.
            Model.Model.UpdateModelContextMenu();
        }

        #endregion

        #region Menu Item
        /// <summary>
        /// Walks the item tree depth first, raising CanExecuteChanged on every item that has a
        /// command, then recursing into its children. The recursion ends at leaf items, whose Items
        /// collection is empty.
        /// </summary>
        public void UpdateSubContextMenu(ContextMenuItem contextMenuItem)
        {
            foreach (ContextMenuItem item in contextMenuItem.Items)
            {
                // Items with no command, such as the group headers, are skipped. Any non-null
                // command must be an EnsCommon.DelegateCommand, or this cast throws
                // InvalidCastException.
                if (item.Command != null) ((EnsCommon.DelegateCommand)item.Command).RaiseCanExecuteChanged();
                // Recurses even when the item itself had no command, so headers like addLNItem and
                // the group submenus still pass the refresh down to their entries.
                UpdateSubContextMenu(item);
            }
        }
        /// <summary>
        /// Refreshes the whole menu starting from the two top-level items: the Add tree and the
        /// Remove item. Every Add entry's predicate and the Remove predicate are re-evaluated
        /// through their CanExecuteChanged events.
        /// </summary>
        public void UpdateLnContextMenu()
        {
            foreach (ContextMenuItem item in ContextMenuItems)
            {
                // The Remove item's command is raised here directly. The Add header has no
                // command, so for it only the recursive call below does any work.
                if (item.Command != null) ((EnsCommon.DelegateCommand)item.Command).RaiseCanExecuteChanged();
                UpdateSubContextMenu(item);
            }
        }        
        #endregion

    }
}
