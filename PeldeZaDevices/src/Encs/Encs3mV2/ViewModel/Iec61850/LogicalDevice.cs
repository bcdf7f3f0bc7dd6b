/*
 * Builds one logical device node of an IEC 61850 model tree. It holds a length-limited name, a
 * list of child logical nodes, and a context menu for adding logical nodes or removing the device.
 * The constructor stores the owning Iec61850Model, seeds the children with one LLN0 and one LPHD,
 * then builds an Add menu grouped by the first letter of each node class. Every add entry is
 * guarded by CanAddLn. CanAddLn checks the total child count, then a per-type support flag, then a
 * per-type count limit, all looked up for the model's current settings version. Running an entry
 * inserts the new node next to others of its type and refreshes every child's instance id. It then
 * re-raises CanExecuteChanged across the menu and hands the new node to the model.
 */
using PeldeZa.Devices.Encs.Encs3mV2.Model;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

using EnsCommon;
using PeldeZa.Properties;
namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850
{
    /// <summary>
    /// A tree node whose Nodes collection holds LogicalNode children; the code here casts each
    /// child to LogicalNode, so only logical nodes may be placed in it. The overrides below fix its
    /// kind, derive edition and profile state from the model on each read, and wire the menu that
    /// adds children.
    /// </summary>
    public class LogicalDevice : ModelNode
    {
        /// <summary>
        /// Owning model, assigned once in the constructor before InitNodes and InitContextMenu run.
        /// CanAddLn reads the settings version through it, and the remove command reaches the
        /// device list through it. Those calls would fail if it were null at construction time.
        /// </summary>
        private Iec61850Model _model;

        /// <summary>
        /// Upper bound on the stored name length in characters. The Name setter applies it after
        /// validation, so the limit measures the cleaned value, not the raw input.
        /// </summary>
        private const int MaxLDName = 32;
        /// <summary>
        /// Backing field for Name, written only by the setter, so it always holds the validated and
        /// truncated string.
        /// </summary>
        private string _name;
        #region Properties
        /// <summary>
        /// Returns the model passed to the constructor. This class reaches the settings version,
        /// the corporate-profile flag, the common edition setting and the device list through it.
        /// </summary>
        public override Iec61850Model Model => _model;
        /// <summary>
        /// Edition is not stored on the device. It is read again on every access by casting the
        /// model's selected edition sequence index to EditionEnum. The value therefore follows any
        /// change to the common setting without notification code here, and an index maps to the
        /// enum member with that numeric value.
        /// </summary>
        public override EditionEnum Edition => (EditionEnum)this.Model.Common.Edition.SeqIndex;
        /// <summary>
        /// True only when both conditions hold: this node kind supports the corporate profile, and
        /// the model's common settings have the corporate profile switched on. If either is false
        /// the result is false, whatever the other holds.
        /// </summary>
        public override bool IsCorporateProfileEnable => IsSupportCorporateProfile && (Model.Common.IsCorporateProfile);
        /// <summary>
        /// Fixed identifiers for this node kind. It always reports itself as a logical device, has
        /// no functional constraint, and is never checkable, whatever the model contains.
        /// </summary>
        public override TypeNode Type => TypeNode.LogicalDevice;
        public override TypeFunctionalConstrain TypeFC => TypeFunctionalConstrain.None;
        public override bool IsCheckable => false;
        /// <summary>
        /// Setting the name is a three-step pipeline: validate, cut to MaxLDName characters, then
        /// call UpdateName. Callers never store raw input, and UpdateName always sees the final
        /// string.
        /// </summary>
        public override string Name
        {
            get => _name;
            set
            {
                // Validation runs before the length test. Characters it strips or replaces do not
                // count toward the 32-character limit.
                _name = Encs3mV2Features.Iec61850_Validation_LdName(value);
                // The test is strictly greater-than. A validated name of exactly 32 characters is
                // stored unchanged, while one of 40 characters keeps only its first 32.
                if (_name.Length > MaxLDName)
                {
                    _name = _name.Substring(0, MaxLDName);
                }

                // Runs on every assignment, including one that leaves the stored value unchanged,
                // so anything it refreshes is redone each time.
                UpdateName();
            }
        }
        /// <summary>
        /// Always visible. No condition in this class hides the Add/Remove menu for a logical
        /// device; only the enablement of individual entries changes.
        /// </summary>
        public override Visibility ContextMenuItemsVisibility => Visibility.Visible;

        #endregion

        #region c-tor
        /// <summary>
        /// Order matters here. The model is stored first because CanAddLn reads
        /// Model.ViewModel.SettingsVersion. InitNodes runs before InitContextMenu so the default
        /// LLN0 and LPHD already count toward the total and per-type limits checked while the menu
        /// is built.
        /// </summary>
        public LogicalDevice(Iec61850Model model) : base(null, "LogicalDevice", false)
        {
            this._model = model;
            // Every new logical device starts enabled; nothing in the constructor sets it back.
            this.Enable = true;
            InitNodes();
            InitContextMenu();
        }
        #endregion
        /// <summary>
        /// Seeds the children with exactly one LLN0 followed by one LPHD, in that order. Later
        /// additions are inserted relative to these positions or appended after them.
        /// </summary>
        private void InitNodes()
        {
            Nodes.Add(new LLN0(this));
            Nodes.Add(new LPHD(this));
        }
        /// <summary>
        /// Builds the menu once. A group receives an entry only when CanAddLn allows that type at
        /// this moment; an entry left out here is not added later. An entry that is added keeps
        /// CanAddLn as its CanExecute, so it can be greyed out or re-enabled when
        /// UpdateLnContextMenu raises CanExecuteChanged.
        /// </summary>
        private void InitContextMenu()
        {
            // Root Add item. It is built without a command and only parents the group submenus
            // attached near the end of this method, so the refresh methods just descend into it.
            ContextMenuItem contextMenuItemAdd = new ContextMenuItem(Localization.Add);

            #region L
            // System group for LPHD and LLN0. InitNodes has already placed one of each, so these
            // entries are created only if the version supports the type and its max count is above
            // one.
            ContextMenuItem contextMenuItemL = new ContextMenuItem("L - System");
            // With an LPHD max count of 1, the existing LPHD makes the check 1 > 1, which is
            // false, so no LPHD entry is created.
            if (CanAddLn(LogicalNodeType.LPHD))
            {
                // The execute lambda ignores its argument a and the CanExecute lambda ignores p.
                // Both act only on the captured enum value, so the command parameter bound in the
                // UI has no effect.
                contextMenuItemL.Items.Add(new ContextMenuItem("LPHD - Physical device information", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.LPHD), p => CanAddLn(LogicalNodeType.LPHD))));
            }
            if (CanAddLn(LogicalNodeType.LLN0))
            {
                contextMenuItemL.Items.Add(new ContextMenuItem("LLN0 - Physical device information", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.LLN0), p => CanAddLn(LogicalNodeType.LLN0))));
            }
            #endregion

            #region P
            // Protection group. Each lambda captures only the enum value, not a snapshot of the
            // children. Later CanExecute queries therefore count the children as they are at query
            // time.
            ContextMenuItem contextMenuItemP = new ContextMenuItem("P - Protection functions");
            if (CanAddLn(LogicalNodeType.PDIF))
            {
                // The visible label is built from the fixed text here, not from the enum name.
                // Renaming the enum member would not change what the user sees.
                contextMenuItemP.Items.Add(new ContextMenuItem("PDIF - Differential", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.PDIF), p => CanAddLn(LogicalNodeType.PDIF))));
            }
            if (CanAddLn(LogicalNodeType.PDIR))
            {
                contextMenuItemP.Items.Add(new ContextMenuItem("PDIR - Direction comparison", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.PDIR), p => CanAddLn(LogicalNodeType.PDIR))));
            }
            if (CanAddLn(LogicalNodeType.PDIS))
            {
                contextMenuItemP.Items.Add(new ContextMenuItem("PDIS - Distance", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.PDIS), p => CanAddLn(LogicalNodeType.PDIS))));
            }
            if (CanAddLn(LogicalNodeType.PDOP))
            {
                contextMenuItemP.Items.Add(new ContextMenuItem("PDOP - Directional overpower", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.PDOP), p => CanAddLn(LogicalNodeType.PDOP))));
            }
            if (CanAddLn(LogicalNodeType.PDUP))
            {
                contextMenuItemP.Items.Add(new ContextMenuItem("PDUP - Directional underpower", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.PDUP), p => CanAddLn(LogicalNodeType.PDUP))));
            }
            if (CanAddLn(LogicalNodeType.PFRC))
            {
                // PFRC follows the same pattern: created only if CanAddLn allows it now, and
                // afterwards enabled or disabled by the same check each time the menu is
                // refreshed.
                contextMenuItemP.Items.Add(new ContextMenuItem("PFRC - Rate of change of frequency", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.PFRC), p => CanAddLn(LogicalNodeType.PFRC))));
            }
            if (CanAddLn(LogicalNodeType.PHAR))
            {
                contextMenuItemP.Items.Add(new ContextMenuItem("PHAR - Harmonic restraint", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.PHAR), p => CanAddLn(LogicalNodeType.PHAR))));
            }
            if (CanAddLn(LogicalNodeType.PHIZ))
            {
                contextMenuItemP.Items.Add(new ContextMenuItem("PHIZ - Ground detector", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.PHIZ), p => CanAddLn(LogicalNodeType.PHIZ))));
            }
            if (CanAddLn(LogicalNodeType.PIOC))
            {
                contextMenuItemP.Items.Add(new ContextMenuItem("PIOC - Instantaneous overcurrent", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.PIOC), p => CanAddLn(LogicalNodeType.PIOC))));
            }
            if (CanAddLn(LogicalNodeType.PMRI))
            {
                contextMenuItemP.Items.Add(new ContextMenuItem("PMRI - Motor restart inhibition", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.PMRI), p => CanAddLn(LogicalNodeType.PMRI))));
            }
            if (CanAddLn(LogicalNodeType.PMSS))
            {
                contextMenuItemP.Items.Add(new ContextMenuItem("PMSS - Motor starting time supervision", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.PMSS), p => CanAddLn(LogicalNodeType.PMSS))));
            }
            if (CanAddLn(LogicalNodeType.POPF))
            {
                contextMenuItemP.Items.Add(new ContextMenuItem("POPF - Over power factor", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.POPF), p => CanAddLn(LogicalNodeType.POPF))));
            }
            if (CanAddLn(LogicalNodeType.PPAM))
            {
                contextMenuItemP.Items.Add(new ContextMenuItem("PPAM - Phase angle measuring", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.PPAM), p => CanAddLn(LogicalNodeType.PPAM))));
            }
            if (CanAddLn(LogicalNodeType.PSCH))
            {
                contextMenuItemP.Items.Add(new ContextMenuItem("PSCH - Protection scheme", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.PSCH), p => CanAddLn(LogicalNodeType.PSCH))));
            }
            if (CanAddLn(LogicalNodeType.PSDE))
            {
                contextMenuItemP.Items.Add(new ContextMenuItem("PSDE - Sensitive directional earthfault", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.PSDE), p => CanAddLn(LogicalNodeType.PSDE))));
            }
            if (CanAddLn(LogicalNodeType.PTEF))
            {
                contextMenuItemP.Items.Add(new ContextMenuItem("PTEF - Transient earth fault", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.PTEF), p => CanAddLn(LogicalNodeType.PTEF))));
            }
            // AddLnCommandFunction has a case that constructs a PTOC node for this entry. PTRC
            // below likewise has a case constructing a PTRC node.
            if (CanAddLn(LogicalNodeType.PTOC))
            {
                // Once the PTOC count for the current version reaches its maximum, the next
                // refresh turns this entry's CanExecute to false and the control bound to it
                // becomes disabled.
                contextMenuItemP.Items.Add(new ContextMenuItem("PTOC - Time overcurrent", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.PTOC), p => CanAddLn(LogicalNodeType.PTOC))));
            }
            if (CanAddLn(LogicalNodeType.PTOF))
            {
                contextMenuItemP.Items.Add(new ContextMenuItem("PTOF - Overfrequency", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.PTOF), p => CanAddLn(LogicalNodeType.PTOF))));
            }
            if (CanAddLn(LogicalNodeType.PTOV))
            {
                contextMenuItemP.Items.Add(new ContextMenuItem("PTOV - Overvoltage", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.PTOV), p => CanAddLn(LogicalNodeType.PTOV))));
            }
            if (CanAddLn(LogicalNodeType.PTRC))
            {
                // Adding a PTRC never affects the PTOC entry's limit and vice versa. CanAddLn
                // filters by the requested type, so only the shared total cap links them.
                contextMenuItemP.Items.Add(new ContextMenuItem("PTRC - Protection trip conditioning", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.PTRC), p => CanAddLn(LogicalNodeType.PTRC))));
            }
            if (CanAddLn(LogicalNodeType.PTTR))
            {
                contextMenuItemP.Items.Add(new ContextMenuItem("PTTR - Thermal overload", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.PTTR), p => CanAddLn(LogicalNodeType.PTTR))));
            }
            if (CanAddLn(LogicalNodeType.PTUC))
            {
                contextMenuItemP.Items.Add(new ContextMenuItem("PTUC - Undercurrent", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.PTUC), p => CanAddLn(LogicalNodeType.PTUC))));
            }
            if (CanAddLn(LogicalNodeType.PTUV))
            {
                contextMenuItemP.Items.Add(new ContextMenuItem("PTUV - Undervoltage", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.PTUV), p => CanAddLn(LogicalNodeType.PTUV))));
            }
            if (CanAddLn(LogicalNodeType.PUPF))
            {
                contextMenuItemP.Items.Add(new ContextMenuItem("PUPF - Underpower factor", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.PUPF), p => CanAddLn(LogicalNodeType.PUPF))));
            }
            if (CanAddLn(LogicalNodeType.PTUF))
            {
                contextMenuItemP.Items.Add(new ContextMenuItem("PTUF - Underfrequency", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.PTUF), p => CanAddLn(LogicalNodeType.PTUF))));
            }
            if (CanAddLn(LogicalNodeType.PVOC))
            {
                contextMenuItemP.Items.Add(new ContextMenuItem("PVOC - Voltage controlled time overcurrent", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.PVOC), p => CanAddLn(LogicalNodeType.PVOC))));
            }
            if (CanAddLn(LogicalNodeType.PVPH))
            {
                contextMenuItemP.Items.Add(new ContextMenuItem("PVPH - Volts per Hz", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.PVPH), p => CanAddLn(LogicalNodeType.PVPH))));
            }
            if (CanAddLn(LogicalNodeType.PZSU))
            {
                contextMenuItemP.Items.Add(new ContextMenuItem("PZSU - Zero speed or underspeed", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.PZSU), p => CanAddLn(LogicalNodeType.PZSU))));
            }
            #endregion
            #region R
            // Protection-related group. Like every group, it is attached to Add only if at least
            // one entry survived, so a version supporting none of these types shows no R submenu.
            ContextMenuItem contextMenuItemR = new ContextMenuItem("R - Protection related functions");
            if (CanAddLn(LogicalNodeType.RDRE))
            {
                // Each disturbance-recorder type (RDRE, RADR, RBDR, RDRS) is checked against its
                // own support flag and maximum. Having the maximum of one does not block the
                // others.
                contextMenuItemR.Items.Add(new ContextMenuItem("RDRE - Disturbance recorder function", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.RDRE), p => CanAddLn(LogicalNodeType.RDRE))));
            }
            if (CanAddLn(LogicalNodeType.RADR))
            {
                contextMenuItemR.Items.Add(new ContextMenuItem("RADR - Disturbance recorder channel analogue", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.RADR), p => CanAddLn(LogicalNodeType.RADR))));
            }
            if (CanAddLn(LogicalNodeType.RBDR))
            {
                contextMenuItemR.Items.Add(new ContextMenuItem("RBDR - Disturbance recorder channel binary", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.RBDR), p => CanAddLn(LogicalNodeType.RBDR))));
            }
            if (CanAddLn(LogicalNodeType.RDRS))
            {
                contextMenuItemR.Items.Add(new ContextMenuItem("RDRS - Disturbance record handling", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.RDRS), p => CanAddLn(LogicalNodeType.RDRS))));
            }
            if (CanAddLn(LogicalNodeType.RBRF))
            {
                // AddLnCommandFunction has a case for RBRF that constructs an RBRF node with this
                // device as parent.
                contextMenuItemR.Items.Add(new ContextMenuItem("RBRF - Breaker failure", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.RBRF), p => CanAddLn(LogicalNodeType.RBRF))));
            }
            if (CanAddLn(LogicalNodeType.RDIR))
            {
                contextMenuItemR.Items.Add(new ContextMenuItem("RDIR - Directional element", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.RDIR), p => CanAddLn(LogicalNodeType.RDIR))));
            }
            if (CanAddLn(LogicalNodeType.RFLO))
            {
                contextMenuItemR.Items.Add(new ContextMenuItem("RFLO - Fault locator", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.RFLO), p => CanAddLn(LogicalNodeType.RFLO))));
            }
            if (CanAddLn(LogicalNodeType.RPSB))
            {
                contextMenuItemR.Items.Add(new ContextMenuItem("RPSB - Power swing detection/blocking", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.RPSB), p => CanAddLn(LogicalNodeType.RPSB))));
            }
            if (CanAddLn(LogicalNodeType.RREC))
            {
                // The check runs twice for every entry here: once in the if when the menu is
                // built, and again whenever the command's CanExecute is queried.
                contextMenuItemR.Items.Add(new ContextMenuItem("RREC - Autoreclosing", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.RREC), p => CanAddLn(LogicalNodeType.RREC))));
            }
            if (CanAddLn(LogicalNodeType.RSYN))
            {
                contextMenuItemR.Items.Add(new ContextMenuItem("RSYN - Synchronism-check or synchronising", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.RSYN), p => CanAddLn(LogicalNodeType.RSYN))));
            }
            #endregion
            #region C
            // Control group. CILO and CSWI from this group have matching construction cases in
            // AddLnCommandFunction.
            ContextMenuItem contextMenuItemC = new ContextMenuItem("C - Control");
            if (CanAddLn(LogicalNodeType.CALH))
            {
                contextMenuItemC.Items.Add(new ContextMenuItem("CALH - Alarm handling", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.CALH), p => CanAddLn(LogicalNodeType.CALH))));
            }
            if (CanAddLn(LogicalNodeType.CCGR))
            {
                contextMenuItemC.Items.Add(new ContextMenuItem("CCGR - Cooling group control", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.CCGR), p => CanAddLn(LogicalNodeType.CCGR))));
            }
            if (CanAddLn(LogicalNodeType.CILO))
            {
                // If the CILO limit for the current version is, say, 3 and three CILO children
                // exist, the check is 3 > 3, which is false. The entry is then not created here,
                // or is disabled if it was created earlier.
                contextMenuItemC.Items.Add(new ContextMenuItem("CILO - Interlocking", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.CILO), p => CanAddLn(LogicalNodeType.CILO))));
            }
            if (CanAddLn(LogicalNodeType.CPOW))
            {
                contextMenuItemC.Items.Add(new ContextMenuItem("CPOW - Point-on-wave switching", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.CPOW), p => CanAddLn(LogicalNodeType.CPOW))));
            }
            if (CanAddLn(LogicalNodeType.CSWI))
            {
                // CSWI nodes are inserted after the last existing CSWI, so all switch controllers
                // stay adjacent in the child list.
                contextMenuItemC.Items.Add(new ContextMenuItem("CSWI - Switch controller", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.CSWI), p => CanAddLn(LogicalNodeType.CSWI))));
            }
            #endregion
            #region G
            // Generic group. GGIO from this group has a matching construction case in
            // AddLnCommandFunction.
            ContextMenuItem contextMenuItemG = new ContextMenuItem("G - Generic references");
            if (CanAddLn(LogicalNodeType.GAPC))
            {
                contextMenuItemG.Items.Add(new ContextMenuItem("GAPC - Generic automatic process control", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.GAPC), p => CanAddLn(LogicalNodeType.GAPC))));
            }
            if (CanAddLn(LogicalNodeType.GGIO))
            {
                // GGIO is checked against the same total child cap as every other type. Even when
                // its own maximum is not reached, it is refused once the device as a whole is
                // full.
                contextMenuItemG.Items.Add(new ContextMenuItem("GGIO - Generic process I/O", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.GGIO), p => CanAddLn(LogicalNodeType.GGIO))));
            }
            if (CanAddLn(LogicalNodeType.GSAL))
            {
                contextMenuItemG.Items.Add(new ContextMenuItem("GSAL - Generic security application", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.GSAL), p => CanAddLn(LogicalNodeType.GSAL))));
            }
            #endregion
            #region I
            // Interfacing and archiving group. Whether it appears depends entirely on the support
            // flags and counts looked up for the model's current settings version.
            ContextMenuItem contextMenuItemI = new ContextMenuItem("I - Interfacing and archiving");
            if (CanAddLn(LogicalNodeType.IARC))
            {
                contextMenuItemI.Items.Add(new ContextMenuItem("IARC - Archiving", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.IARC), p => CanAddLn(LogicalNodeType.IARC))));
            }
            if (CanAddLn(LogicalNodeType.IHMI))
            {
                contextMenuItemI.Items.Add(new ContextMenuItem("IHMI - Human machine interface", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.IHMI), p => CanAddLn(LogicalNodeType.IHMI))));
            }
            if (CanAddLn(LogicalNodeType.ITCI))
            {
                // The group header carries no command. Only leaf entries like this one get a
                // DelegateCommand whose CanExecute is refreshed.
                contextMenuItemI.Items.Add(new ContextMenuItem("ITCI - Telecontrol interface", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.ITCI), p => CanAddLn(LogicalNodeType.ITCI))));
            }
            if (CanAddLn(LogicalNodeType.ITMI))
            {
                contextMenuItemI.Items.Add(new ContextMenuItem("ITMI - Telemonitoring interface", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.ITMI), p => CanAddLn(LogicalNodeType.ITMI))));
            }
            #endregion
            #region A
            // Automatic control group, built with the same guard and command pattern as the
            // others.
            ContextMenuItem contextMenuItemA = new ContextMenuItem("A - Automatic control");
            if (CanAddLn(LogicalNodeType.ANCR))
            {
                contextMenuItemA.Items.Add(new ContextMenuItem("ANCR - Neutral current regulator", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.ANCR), p => CanAddLn(LogicalNodeType.ANCR))));
            }
            if (CanAddLn(LogicalNodeType.ARCO))
            {
                contextMenuItemA.Items.Add(new ContextMenuItem("ARCO - Reactive power control", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.ARCO), p => CanAddLn(LogicalNodeType.ARCO))));
            }
            if (CanAddLn(LogicalNodeType.ATCC))
            {
                // Each entry's guard is evaluated independently. The order of entries in the group
                // matches the order of the if statements, not enum values.
                contextMenuItemA.Items.Add(new ContextMenuItem("ATCC - Automatic tap changer controller", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.ATCC), p => CanAddLn(LogicalNodeType.ATCC))));
            }
            if (CanAddLn(LogicalNodeType.AVCO))
            {
                contextMenuItemA.Items.Add(new ContextMenuItem("AVCO - Voltage controlName", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.AVCO), p => CanAddLn(LogicalNodeType.AVCO))));
            }
            #endregion
            #region M
            // Measurement group. MMTR, MMXN, MMXU and MSQI from this group have matching
            // construction cases in AddLnCommandFunction.
            ContextMenuItem contextMenuItemM = new ContextMenuItem("M - Metering and measurement");
            if (CanAddLn(LogicalNodeType.MDIF))
            {
                contextMenuItemM.Items.Add(new ContextMenuItem("MDIF - Differential measurements", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.MDIF), p => CanAddLn(LogicalNodeType.MDIF))));
            }
            if (CanAddLn(LogicalNodeType.MHAI))
            {
                contextMenuItemM.Items.Add(new ContextMenuItem("MHAI - Harmonics or interharmonics", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.MHAI), p => CanAddLn(LogicalNodeType.MHAI))));
            }
            if (CanAddLn(LogicalNodeType.MHAN))
            {
                contextMenuItemM.Items.Add(new ContextMenuItem("MHAN - Non phase related harmonics or interharmonics", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.MHAN), p => CanAddLn(LogicalNodeType.MHAN))));
            }
            if (CanAddLn(LogicalNodeType.MMTR))
            {
                contextMenuItemM.Items.Add(new ContextMenuItem("MMTR - Metering", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.MMTR), p => CanAddLn(LogicalNodeType.MMTR))));
            }
            if (CanAddLn(LogicalNodeType.MMXN))
            {
                contextMenuItemM.Items.Add(new ContextMenuItem("MMXN - Non phase related Measurement", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.MMXN), p => CanAddLn(LogicalNodeType.MMXN))));
            }
            if (CanAddLn(LogicalNodeType.MMXU))
            {
                // Take an MMXU max count of 4 with two MMXU children present: the check is 4 > 2,
                // so the entry appears. It stays enabled through two more additions, then the
                // fourth makes 4 > 4 false.
                contextMenuItemM.Items.Add(new ContextMenuItem("MMXU - Measurement", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.MMXU), p => CanAddLn(LogicalNodeType.MMXU))));
            }
            if (CanAddLn(LogicalNodeType.MSQI))
            {
                contextMenuItemM.Items.Add(new ContextMenuItem("MSQI - Sequence and imbalance", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.MSQI), p => CanAddLn(LogicalNodeType.MSQI))));
            }
            if (CanAddLn(LogicalNodeType.MSTA))
            {
                contextMenuItemM.Items.Add(new ContextMenuItem("MSTA - Metering Statistics", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.MSTA), p => CanAddLn(LogicalNodeType.MSTA))));
            }
            #endregion
            #region S
            // Sensors and monitoring group, built with the same guard and command pattern as the
            // others.
            ContextMenuItem contextMenuItemS = new ContextMenuItem("S - Sensors and monitoring");
            if (CanAddLn(LogicalNodeType.SARC))
            {
                contextMenuItemS.Items.Add(new ContextMenuItem("SARC - Monitoring and diagnostics for arcs", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.SARC), p => CanAddLn(LogicalNodeType.SARC))));
            }
            if (CanAddLn(LogicalNodeType.SIMG))
            {
                // The label text and the enum member are written separately for each entry. A
                // change to one must be mirrored in the other by hand.
                contextMenuItemS.Items.Add(new ContextMenuItem("SIMG - Insulation medium supervision(gas)", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.SIMG), p => CanAddLn(LogicalNodeType.SIMG))));
            }
            if (CanAddLn(LogicalNodeType.SIML))
            {
                contextMenuItemS.Items.Add(new ContextMenuItem("SIML - Insulation medium supervision(liquid)", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.SIML), p => CanAddLn(LogicalNodeType.SIML))));
            }
            if (CanAddLn(LogicalNodeType.SPDC))
            {
                contextMenuItemS.Items.Add(new ContextMenuItem("SPDC - Monitoring and diagnostics for partial discharges", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.SPDC), p => CanAddLn(LogicalNodeType.SPDC))));
            }
            #endregion
            #region X
            // Switchgear group. XCBR and XSWI have matching construction cases in
            // AddLnCommandFunction.
            ContextMenuItem contextMenuItemX = new ContextMenuItem("X - Switchgear");
            if (CanAddLn(LogicalNodeType.XCBR))
            {
                // An added XCBR is placed right after the last existing XCBR. The first one goes
                // to the end of the child list.
                contextMenuItemX.Items.Add(new ContextMenuItem("XCBR - Circuit breaker", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.XCBR), p => CanAddLn(LogicalNodeType.XCBR))));
            }
            if (CanAddLn(LogicalNodeType.XSWI))
            {
                contextMenuItemX.Items.Add(new ContextMenuItem("XSWI - Circuit switch", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.XSWI), p => CanAddLn(LogicalNodeType.XSWI))));
            }
            #endregion
            #region T
            // Instrument transformer group. TCTR and TVTR have matching construction cases in
            // AddLnCommandFunction.
            ContextMenuItem contextMenuItemT = new ContextMenuItem("T - Instrument transformers");
            if (CanAddLn(LogicalNodeType.TCTR))
            {
                contextMenuItemT.Items.Add(new ContextMenuItem("TCTR - Current transformer", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.TCTR), p => CanAddLn(LogicalNodeType.TCTR))));
            }
            if (CanAddLn(LogicalNodeType.TVTR))
            {
                // Current and voltage transformers have separate limits. Filling up on TCTR nodes
                // does not disable TVTR, apart from the shared total cap.
                contextMenuItemT.Items.Add(new ContextMenuItem("TVTR - Voltage transformer", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.TVTR), p => CanAddLn(LogicalNodeType.TVTR))));
            }
            #endregion
            #region Y
            // Power transformer group, built with the same guard and command pattern as the
            // others.
            ContextMenuItem contextMenuItemY = new ContextMenuItem("Y - Power transformers");
            if (CanAddLn(LogicalNodeType.YEFN))
            {
                contextMenuItemY.Items.Add(new ContextMenuItem("YEFN - Earth fault neutralizer(Petersen coil)", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.YEFN), p => CanAddLn(LogicalNodeType.YEFN))));
            }
            if (CanAddLn(LogicalNodeType.YLTC))
            {
                // Because entries are only created when allowed at build time, a version that does
                // not support YLTC never shows it, even if the settings version changes later.
                contextMenuItemY.Items.Add(new ContextMenuItem("YLTC - Tap changer", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.YLTC), p => CanAddLn(LogicalNodeType.YLTC))));
            }
            if (CanAddLn(LogicalNodeType.YPSH))
            {
                contextMenuItemY.Items.Add(new ContextMenuItem("YPSH - Power shunt", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.YPSH), p => CanAddLn(LogicalNodeType.YPSH))));
            }
            if (CanAddLn(LogicalNodeType.YPTR))
            {
                contextMenuItemY.Items.Add(new ContextMenuItem("YPTR - Power transformer", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.YPTR), p => CanAddLn(LogicalNodeType.YPTR))));
            }
            #endregion
            #region Z
            // Further equipment group. ZAXN and ZBAT have matching construction cases in
            // AddLnCommandFunction.
            ContextMenuItem contextMenuItemZ = new ContextMenuItem("Z - Further power system equipment");
            if (CanAddLn(LogicalNodeType.ZAXN))
            {
                contextMenuItemZ.Items.Add(new ContextMenuItem("ZAXN - Auxiliary network", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.ZAXN), p => CanAddLn(LogicalNodeType.ZAXN))));
            }
            if (CanAddLn(LogicalNodeType.ZBAT))
            {
                // All entries in this group share the same total cap. Once the device reaches it,
                // every Z entry disables together on the next refresh.
                contextMenuItemZ.Items.Add(new ContextMenuItem("ZBAT - Battery", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.ZBAT), p => CanAddLn(LogicalNodeType.ZBAT))));
            }
            if (CanAddLn(LogicalNodeType.ZBSH))
            {
                contextMenuItemZ.Items.Add(new ContextMenuItem("ZBSH - Bushing", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.ZBSH), p => CanAddLn(LogicalNodeType.ZBSH))));
            }
            if (CanAddLn(LogicalNodeType.ZCAB))
            {
                contextMenuItemZ.Items.Add(new ContextMenuItem("ZCAB - Power cable", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.ZCAB), p => CanAddLn(LogicalNodeType.ZCAB))));
            }
            if (CanAddLn(LogicalNodeType.ZCAP))
            {
                contextMenuItemZ.Items.Add(new ContextMenuItem("ZCAP - Capacitor bank", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.ZCAP), p => CanAddLn(LogicalNodeType.ZCAP))));
            }
            if (CanAddLn(LogicalNodeType.ZCON))
            {
                contextMenuItemZ.Items.Add(new ContextMenuItem("ZCON - Converter", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.ZCON), p => CanAddLn(LogicalNodeType.ZCON))));
            }
            if (CanAddLn(LogicalNodeType.ZGEN))
            {
                contextMenuItemZ.Items.Add(new ContextMenuItem("ZGEN - Generator", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.ZGEN), p => CanAddLn(LogicalNodeType.ZGEN))));
            }
            if (CanAddLn(LogicalNodeType.ZGIL))
            {
                contextMenuItemZ.Items.Add(new ContextMenuItem("ZGIL - Gas insulated line", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.ZGIL), p => CanAddLn(LogicalNodeType.ZGIL))));
            }
            if (CanAddLn(LogicalNodeType.ZLIN))
            {
                contextMenuItemZ.Items.Add(new ContextMenuItem("ZLIN - Power overhead line", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.ZLIN), p => CanAddLn(LogicalNodeType.ZLIN))));
            }
            if (CanAddLn(LogicalNodeType.ZMOT))
            {
                contextMenuItemZ.Items.Add(new ContextMenuItem("ZMOT - Motor", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.ZMOT), p => CanAddLn(LogicalNodeType.ZMOT))));
            }
            if (CanAddLn(LogicalNodeType.ZREA))
            {
                contextMenuItemZ.Items.Add(new ContextMenuItem("ZREA - Reactor", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.ZREA), p => CanAddLn(LogicalNodeType.ZREA))));
            }
            if (CanAddLn(LogicalNodeType.ZRRC))
            {
                contextMenuItemZ.Items.Add(new ContextMenuItem("ZRRC - Rotating reactive component", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.ZRRC), p => CanAddLn(LogicalNodeType.ZRRC))));
            }
            if (CanAddLn(LogicalNodeType.ZSAR))
            {
                contextMenuItemZ.Items.Add(new ContextMenuItem("ZSAR - Surge arrestor", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.ZSAR), p => CanAddLn(LogicalNodeType.ZSAR))));
            }
            if (CanAddLn(LogicalNodeType.ZTCF))
            {
                // The last entry of the last group. After this, only the groups that received at
                // least one entry are attached to the root Add item.
                contextMenuItemZ.Items.Add(new ContextMenuItem("ZTCF - Thyristor controlled frequency converter", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.ZTCF), p => CanAddLn(LogicalNodeType.ZTCF))));
            }
            if (CanAddLn(LogicalNodeType.ZTCR))
            {
                contextMenuItemZ.Items.Add(new ContextMenuItem("ZTCR - Thyristor controlled reactive component", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.ZTCR), p => CanAddLn(LogicalNodeType.ZTCR))));
            }
            #endregion

            // Empty groups are skipped, so Add never shows a submenu with no entries. Groups are
            // attached in the order P, R, C, G, I, A, M, S, X, T, Y, Z, which fixes the order the
            // user sees.
            if (contextMenuItemP.Items.Count > 0) contextMenuItemAdd.Items.Add(contextMenuItemP);
            if (contextMenuItemR.Items.Count > 0) contextMenuItemAdd.Items.Add(contextMenuItemR);
            if (contextMenuItemC.Items.Count > 0) contextMenuItemAdd.Items.Add(contextMenuItemC);
            if (contextMenuItemG.Items.Count > 0) contextMenuItemAdd.Items.Add(contextMenuItemG);
            if (contextMenuItemI.Items.Count > 0) contextMenuItemAdd.Items.Add(contextMenuItemI);
            if (contextMenuItemA.Items.Count > 0) contextMenuItemAdd.Items.Add(contextMenuItemA);
            if (contextMenuItemM.Items.Count > 0) contextMenuItemAdd.Items.Add(contextMenuItemM);
            if (contextMenuItemS.Items.Count > 0) contextMenuItemAdd.Items.Add(contextMenuItemS);
            if (contextMenuItemX.Items.Count > 0) contextMenuItemAdd.Items.Add(contextMenuItemX);
            if (contextMenuItemT.Items.Count > 0) contextMenuItemAdd.Items.Add(contextMenuItemT);
            if (contextMenuItemY.Items.Count > 0) contextMenuItemAdd.Items.Add(contextMenuItemY);
            if (contextMenuItemZ.Items.Count > 0) contextMenuItemAdd.Items.Add(contextMenuItemZ);

            // Stored in a public property so the Remove item can be refreshed along with the rest.
            // UpdateLnContextMenu re-raises its CanExecuteChanged through the top-level item.
            removeLogicalDeviceCommand = new DelegateCommand(a => RemoveLogicalDeviceCommandFunction(), p => CanRemoveLogicalDevice());
            // The Remove item is bound to the stored command, so its enablement follows
            // CanRemoveLogicalDevice.
            ContextMenuItem contextMenuItemRemove = new ContextMenuItem(Localization.Remove, removeLogicalDeviceCommand);

            // Assigns a fresh list rather than appending. The menu ends up with exactly two
            // top-level items: Add first, then Remove.
            ContextMenuItems = new List<ContextMenuItem>();
            ContextMenuItems.Add(contextMenuItemAdd);
            ContextMenuItems.Add(contextMenuItemRemove);
        }
        /// <summary>
        /// Decides whether one more node of the given type may be added. Three gates apply in
        /// order: the total child count against the version's overall limit, the version's support
        /// flag for that type, and the existing count of that type against its per-type maximum.
        /// Each call walks the whole child list. It runs once per entry while the menu is built and
        /// again on every CanExecute query.
        /// </summary>
        private bool CanAddLn(LogicalNodeType ln)
        {
            // The global cap is checked first and does not depend on the type. If the version's
            // limit is 12 and 12 children exist, every type is refused, including LLN0 and LPHD.
            // The test is greater-or-equal, so reaching the limit already blocks.
            if (Nodes.Count >= Encs3mV3Constants.IEC61850_MAX_LN_COUNT(Model.ViewModel.SettingsVersion))
            {
                return false;
            }

            // Every case has the same shape. An unsupported type returns false at once. A
            // supported one returns true only while its max count is strictly greater than the
            // number of existing children of that type.
            switch (ln)
            {
                // The default LPHD placed by InitNodes is counted here like any added one.
                case LogicalNodeType.LPHD:
                    if(!Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_LPHD(this.Model.ViewModel.SettingsVersion))
                    {
                        return false;
                    }
                    // With a max count of 2 and one LPHD present, the check is 2 > 1, which is
                    // true; after a second LPHD it is 2 > 2, which is false. The cast to
                    // LogicalNode requires every child to be a LogicalNode, or the cast throws.
                    return Encs3mV3Constants.IEC61850_MODEL_LN_LPHD_MAX_COUNT(this.Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                // The default LLN0 from InitNodes also counts, so a maximum of 1 leaves no room
                // for another.
                case LogicalNodeType.LLN0:
                    if (!Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_LLN0(this.Model.ViewModel.SettingsVersion))
                    {
                        return false;
                    }
                    return Encs3mV3Constants.IEC61850_MODEL_LN_LLN0_MAX_COUNT(this.Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;

                // From here each type consults its own support flag and maximum for the settings
                // version. A supported type whose maximum is 0 is still refused, because 0 > 0 is
                // false.
                case LogicalNodeType.PDIF:
                    if (!Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_PDIF(this.Model.ViewModel.SettingsVersion))
                    {
                        return false;
                    }
                    return Encs3mV3Constants.IEC61850_MODEL_LN_PDIF_MAX_COUNT(this.Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.PDIR:
                    if (!Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_PDIR(this.Model.ViewModel.SettingsVersion))
                    {
                        return false;
                    }
                    return Encs3mV3Constants.IEC61850_MODEL_LN_PDIR_MAX_COUNT(this.Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.PDIS:
                    if (!Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_PDIS(this.Model.ViewModel.SettingsVersion))
                    {
                        return false;
                    }
                    return Encs3mV3Constants.IEC61850_MODEL_LN_PDIS_MAX_COUNT(this.Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.PDOP:
                    if (!Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_PDOP(this.Model.ViewModel.SettingsVersion))
                    {
                        return false;
                    }
                    return Encs3mV3Constants.IEC61850_MODEL_LN_PDOP_MAX_COUNT(this.Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.PDUP:
                    if (!Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_PDUP(this.Model.ViewModel.SettingsVersion))
                    {
                        return false;
                    }
                    return Encs3mV3Constants.IEC61850_MODEL_LN_PDUP_MAX_COUNT(this.Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.PFRC:
                    if (!Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_PFRC(this.Model.ViewModel.SettingsVersion))
                    {
                        return false;
                    }
                    return Encs3mV3Constants.IEC61850_MODEL_LN_PFRC_MAX_COUNT(this.Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.PHAR:
                    if (!Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_PHAR(this.Model.ViewModel.SettingsVersion))
                    {
                        return false;
                    }
                    return Encs3mV3Constants.IEC61850_MODEL_LN_PHAR_MAX_COUNT(this.Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.PHIZ:
                    if (!Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_PHIZ(this.Model.ViewModel.SettingsVersion))
                    {
                        return false;
                    }
                    return Encs3mV3Constants.IEC61850_MODEL_LN_PHIZ_MAX_COUNT(this.Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.PIOC:
                    if (!Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_PIOC(this.Model.ViewModel.SettingsVersion))
                    {
                        return false;
                    }
                    return Encs3mV3Constants.IEC61850_MODEL_LN_PIOC_MAX_COUNT(this.Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.PMRI:
                    if (!Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_PMRI(this.Model.ViewModel.SettingsVersion))
                    {
                        return false;
                    }
                    return Encs3mV3Constants.IEC61850_MODEL_LN_PMRI_MAX_COUNT(this.Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.PMSS:
                    if (!Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_PMSS(this.Model.ViewModel.SettingsVersion))
                    {
                        return false;
                    }
                    return Encs3mV3Constants.IEC61850_MODEL_LN_PMSS_MAX_COUNT(this.Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.POPF:
                    if (!Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_POPF(this.Model.ViewModel.SettingsVersion))
                    {
                        return false;
                    }
                    return Encs3mV3Constants.IEC61850_MODEL_LN_POPF_MAX_COUNT(this.Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.PPAM:
                    if (!Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_PPAM(this.Model.ViewModel.SettingsVersion))
                    {
                        return false;
                    }
                    return Encs3mV3Constants.IEC61850_MODEL_LN_PPAM_MAX_COUNT(this.Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.PSCH:
                    if (!Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_PSCH(this.Model.ViewModel.SettingsVersion))
                    {
                        return false;
                    }
                    return Encs3mV3Constants.IEC61850_MODEL_LN_PSCH_MAX_COUNT(this.Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.PSDE:
                    if (!Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_PSDE(this.Model.ViewModel.SettingsVersion))
                    {
                        return false;
                    }
                    return Encs3mV3Constants.IEC61850_MODEL_LN_PSDE_MAX_COUNT(this.Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.PTEF:
                    if (!Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_PTEF(this.Model.ViewModel.SettingsVersion))
                    {
                        return false;
                    }
                    return Encs3mV3Constants.IEC61850_MODEL_LN_PTEF_MAX_COUNT(this.Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                // The filter compares against the requested ln, so children of other types never
                // count against this limit. Three PTRC nodes, for example, leave the PTOC
                // allowance untouched.
                case LogicalNodeType.PTOC:
                    if (!Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_PTOC(this.Model.ViewModel.SettingsVersion))
                    {
                        return false;
                    }
                    return Encs3mV3Constants.IEC61850_MODEL_LN_PTOC_MAX_COUNT(this.Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.PTOF:
                    if (!Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_PTOF(this.Model.ViewModel.SettingsVersion))
                    {
                        return false;
                    }
                    return Encs3mV3Constants.IEC61850_MODEL_LN_PTOF_MAX_COUNT(this.Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.PTOV:
                    if (!Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_PTOV(this.Model.ViewModel.SettingsVersion))
                    {
                        return false;
                    }
                    return Encs3mV3Constants.IEC61850_MODEL_LN_PTOV_MAX_COUNT(this.Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.PTRC:
                    if (!Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_PTRC(this.Model.ViewModel.SettingsVersion))
                    {
                        return false;
                    }
                    return Encs3mV3Constants.IEC61850_MODEL_LN_PTRC_MAX_COUNT(this.Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.PTTR:
                    if (!Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_PTTR(this.Model.ViewModel.SettingsVersion))
                    {
                        return false;
                    }
                    return Encs3mV3Constants.IEC61850_MODEL_LN_PTTR_MAX_COUNT(this.Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.PTUC:
                    if (!Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_PTUC(this.Model.ViewModel.SettingsVersion))
                    {
                        return false;
                    }
                    return Encs3mV3Constants.IEC61850_MODEL_LN_PTUC_MAX_COUNT(this.Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.PTUV:
                    if (!Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_PTUV(this.Model.ViewModel.SettingsVersion))
                    {
                        return false;
                    }
                    return Encs3mV3Constants.IEC61850_MODEL_LN_PTUV_MAX_COUNT(this.Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.PUPF:
                    if (!Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_PUPF(this.Model.ViewModel.SettingsVersion))
                    {
                        return false;
                    }
                    return Encs3mV3Constants.IEC61850_MODEL_LN_PUPF_MAX_COUNT(this.Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.PTUF:
                    if (!Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_PTUF(this.Model.ViewModel.SettingsVersion))
                    {
                        return false;
                    }
                    return Encs3mV3Constants.IEC61850_MODEL_LN_PTUF_MAX_COUNT(this.Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.PVOC:
                    if (!Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_PVOC(this.Model.ViewModel.SettingsVersion))
                    {
                        return false;
                    }
                    return Encs3mV3Constants.IEC61850_MODEL_LN_PVOC_MAX_COUNT(this.Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.PVPH:
                    if (!Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_PVPH(this.Model.ViewModel.SettingsVersion))
                    {
                        return false;
                    }
                    return Encs3mV3Constants.IEC61850_MODEL_LN_PVPH_MAX_COUNT(this.Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.PZSU:
                    if (!Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_PZSU(this.Model.ViewModel.SettingsVersion))
                    {
                        return false;
                    }
                    return Encs3mV3Constants.IEC61850_MODEL_LN_PZSU_MAX_COUNT(this.Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                // The recorder types each read their own limit, so their allowances are
                // independent apart from the global cap checked above.
                case LogicalNodeType.RDRE:
                    if (!Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_RDRE(this.Model.ViewModel.SettingsVersion))
                    {
                        return false;
                    }
                    return Encs3mV3Constants.IEC61850_MODEL_LN_RDRE_MAX_COUNT(this.Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.RADR:
                    if (!Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_RADR(this.Model.ViewModel.SettingsVersion))
                    {
                        return false;
                    }
                    return Encs3mV3Constants.IEC61850_MODEL_LN_RADR_MAX_COUNT(this.Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.RBDR:
                    if (!Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_RBDR(this.Model.ViewModel.SettingsVersion))
                    {
                        return false;
                    }
                    return Encs3mV3Constants.IEC61850_MODEL_LN_RBDR_MAX_COUNT(this.Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.RDRS:
                    if (!Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_RDRS(this.Model.ViewModel.SettingsVersion))
                    {
                        return false;
                    }
                    return Encs3mV3Constants.IEC61850_MODEL_LN_RDRS_MAX_COUNT(this.Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.RBRF:
                    if (!Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_RBRF(this.Model.ViewModel.SettingsVersion))
                    {
                        return false;
                    }
                    return Encs3mV3Constants.IEC61850_MODEL_LN_RBRF_MAX_COUNT(this.Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.RDIR:
                    if (!Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_RDIR(this.Model.ViewModel.SettingsVersion))
                    {
                        return false;
                    }
                    return Encs3mV3Constants.IEC61850_MODEL_LN_RDIR_MAX_COUNT(this.Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.RFLO:
                    if (!Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_RFLO(this.Model.ViewModel.SettingsVersion))
                    {
                        return false;
                    }
                    return Encs3mV3Constants.IEC61850_MODEL_LN_RFLO_MAX_COUNT(this.Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.RPSB:
                    if (!Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_RPSB(this.Model.ViewModel.SettingsVersion))
                    {
                        return false;
                    }
                    return Encs3mV3Constants.IEC61850_MODEL_LN_RPSB_MAX_COUNT(this.Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.RREC:
                    if (!Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_RREC(this.Model.ViewModel.SettingsVersion))
                    {
                        return false;
                    }
                    return Encs3mV3Constants.IEC61850_MODEL_LN_RREC_MAX_COUNT(this.Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.RSYN:
                    if (!Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_RSYN(this.Model.ViewModel.SettingsVersion))
                    {
                        return false;
                    }
                    return Encs3mV3Constants.IEC61850_MODEL_LN_RSYN_MAX_COUNT(this.Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                // Control types follow the same two-step check. The order of cases in this switch
                // does not affect any result, since each case looks only at its own type.
                case LogicalNodeType.CALH:
                    if (!Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_CALH(this.Model.ViewModel.SettingsVersion))
                    {
                        return false;
                    }
                    return Encs3mV3Constants.IEC61850_MODEL_LN_CALH_MAX_COUNT(this.Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.CCGR:
                    if (!Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_CCGR(this.Model.ViewModel.SettingsVersion))
                    {
                        return false;
                    }
                    return Encs3mV3Constants.IEC61850_MODEL_LN_CCGR_MAX_COUNT(this.Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.CILO:
                    if (!Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_CILO(this.Model.ViewModel.SettingsVersion))
                    {
                        return false;
                    }
                    return Encs3mV3Constants.IEC61850_MODEL_LN_CILO_MAX_COUNT(this.Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.CPOW:
                    if (!Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_CPOW(this.Model.ViewModel.SettingsVersion))
                    {
                        return false;
                    }
                    return Encs3mV3Constants.IEC61850_MODEL_LN_CPOW_MAX_COUNT(this.Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.CSWI:
                    if (!Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_CSWI(this.Model.ViewModel.SettingsVersion))
                    {
                        return false;
                    }
                    return Encs3mV3Constants.IEC61850_MODEL_LN_CSWI_MAX_COUNT(this.Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.GAPC:
                    if (!Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_GAPC(this.Model.ViewModel.SettingsVersion))
                    {
                        return false;
                    }
                    return Encs3mV3Constants.IEC61850_MODEL_LN_GAPC_MAX_COUNT(this.Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                // GGIO is evaluated exactly like the others: support flag first, then a strict
                // comparison of its maximum with the current GGIO count.
                case LogicalNodeType.GGIO:
                    if (!Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_GGIO(this.Model.ViewModel.SettingsVersion))
                    {
                        return false;
                    }
                    return Encs3mV3Constants.IEC61850_MODEL_LN_GGIO_MAX_COUNT(this.Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.GSAL:
                    if (!Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_GSAL(this.Model.ViewModel.SettingsVersion))
                    {
                        return false;
                    }
                    return Encs3mV3Constants.IEC61850_MODEL_LN_GSAL_MAX_COUNT(this.Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.IARC:
                    if (!Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_IARC(this.Model.ViewModel.SettingsVersion))
                    {
                        return false;
                    }
                    return Encs3mV3Constants.IEC61850_MODEL_LN_IARC_MAX_COUNT(this.Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.IHMI:
                    if (!Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_IHMI(this.Model.ViewModel.SettingsVersion))
                    {
                        return false;
                    }
                    return Encs3mV3Constants.IEC61850_MODEL_LN_IHMI_MAX_COUNT(this.Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.ITCI:
                    if (!Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_ITCI(this.Model.ViewModel.SettingsVersion))
                    {
                        return false;
                    }
                    return Encs3mV3Constants.IEC61850_MODEL_LN_ITCI_MAX_COUNT(this.Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.ITMI:
                    if (!Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_ITMI(this.Model.ViewModel.SettingsVersion))
                    {
                        return false;
                    }
                    return Encs3mV3Constants.IEC61850_MODEL_LN_ITMI_MAX_COUNT(this.Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.ANCR:
                    if (!Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_ANCR(this.Model.ViewModel.SettingsVersion))
                    {
                        return false;
                    }
                    return Encs3mV3Constants.IEC61850_MODEL_LN_ANCR_MAX_COUNT(this.Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.ARCO:
                    if (!Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_ARCO(this.Model.ViewModel.SettingsVersion))
                    {
                        return false;
                    }
                    return Encs3mV3Constants.IEC61850_MODEL_LN_ARCO_MAX_COUNT(this.Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.ATCC:
                    if (!Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_ATCC(this.Model.ViewModel.SettingsVersion))
                    {
                        return false;
                    }
                    return Encs3mV3Constants.IEC61850_MODEL_LN_ATCC_MAX_COUNT(this.Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.AVCO:
                    if (!Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_AVCO(this.Model.ViewModel.SettingsVersion))
                    {
                        return false;
                    }
                    return Encs3mV3Constants.IEC61850_MODEL_LN_AVCO_MAX_COUNT(this.Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                // Measurement types start here; each reads a separate support flag and maximum, so
                // one measurement type can be allowed while another is refused.
                case LogicalNodeType.MDIF:
                    if (!Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_MDIF(this.Model.ViewModel.SettingsVersion))
                    {
                        return false;
                    }
                    return Encs3mV3Constants.IEC61850_MODEL_LN_MDIF_MAX_COUNT(this.Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.MHAI:
                    if (!Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_MHAI(this.Model.ViewModel.SettingsVersion))
                    {
                        return false;
                    }
                    return Encs3mV3Constants.IEC61850_MODEL_LN_MHAI_MAX_COUNT(this.Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.MHAN:
                    if (!Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_MHAN(this.Model.ViewModel.SettingsVersion))
                    {
                        return false;
                    }
                    return Encs3mV3Constants.IEC61850_MODEL_LN_MHAN_MAX_COUNT(this.Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.MMTR:
                    if (!Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_MMTR(this.Model.ViewModel.SettingsVersion))
                    {
                        return false;
                    }
                    return Encs3mV3Constants.IEC61850_MODEL_LN_MMTR_MAX_COUNT(this.Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.MMXN:
                    if (!Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_MMXN(this.Model.ViewModel.SettingsVersion))
                    {
                        return false;
                    }
                    return Encs3mV3Constants.IEC61850_MODEL_LN_MMXN_MAX_COUNT(this.Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.MMXU:
                    if (!Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_MMXU(this.Model.ViewModel.SettingsVersion))
                    {
                        return false;
                    }
                    return Encs3mV3Constants.IEC61850_MODEL_LN_MMXU_MAX_COUNT(this.Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.MSQI:
                    if (!Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_MSQI(this.Model.ViewModel.SettingsVersion))
                    {
                        return false;
                    }
                    return Encs3mV3Constants.IEC61850_MODEL_LN_MSQI_MAX_COUNT(this.Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.MSTA:
                    if (!Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_MSTA(this.Model.ViewModel.SettingsVersion))
                    {
                        return false;
                    }
                    return Encs3mV3Constants.IEC61850_MODEL_LN_MSTA_MAX_COUNT(this.Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.SARC:
                    if (!Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_SARC(this.Model.ViewModel.SettingsVersion))
                    {
                        return false;
                    }
                    return Encs3mV3Constants.IEC61850_MODEL_LN_SARC_MAX_COUNT(this.Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.SIMG:
                    if (!Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_SIMG(this.Model.ViewModel.SettingsVersion))
                    {
                        return false;
                    }
                    return Encs3mV3Constants.IEC61850_MODEL_LN_SIMG_MAX_COUNT(this.Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.SIML:
                    if (!Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_SIML(this.Model.ViewModel.SettingsVersion))
                    {
                        return false;
                    }
                    return Encs3mV3Constants.IEC61850_MODEL_LN_SIML_MAX_COUNT(this.Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.SPDC:
                    if (!Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_SPDC(this.Model.ViewModel.SettingsVersion))
                    {
                        return false;
                    }
                    return Encs3mV3Constants.IEC61850_MODEL_LN_SPDC_MAX_COUNT(this.Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                // Switchgear checks, each counting only existing children of the same type.
                case LogicalNodeType.XCBR:
                    if (!Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_XCBR(this.Model.ViewModel.SettingsVersion))
                    {
                        return false;
                    }
                    return Encs3mV3Constants.IEC61850_MODEL_LN_XCBR_MAX_COUNT(this.Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.XSWI:
                    if (!Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_XSWI(this.Model.ViewModel.SettingsVersion))
                    {
                        return false;
                    }
                    return Encs3mV3Constants.IEC61850_MODEL_LN_XSWI_MAX_COUNT(this.Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.TCTR:
                    if (!Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_TCTR(this.Model.ViewModel.SettingsVersion))
                    {
                        return false;
                    }
                    return Encs3mV3Constants.IEC61850_MODEL_LN_TCTR_MAX_COUNT(this.Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.TVTR:
                    if (!Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_TVTR(this.Model.ViewModel.SettingsVersion))
                    {
                        return false;
                    }
                    return Encs3mV3Constants.IEC61850_MODEL_LN_TVTR_MAX_COUNT(this.Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.YEFN:
                    if (!Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_YEFN(this.Model.ViewModel.SettingsVersion))
                    {
                        return false;
                    }
                    return Encs3mV3Constants.IEC61850_MODEL_LN_YEFN_MAX_COUNT(this.Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.YLTC:
                    if (!Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_YLTC(this.Model.ViewModel.SettingsVersion))
                    {
                        return false;
                    }
                    return Encs3mV3Constants.IEC61850_MODEL_LN_YLTC_MAX_COUNT(this.Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.YPSH:
                    if (!Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_YPSH(this.Model.ViewModel.SettingsVersion))
                    {
                        return false;
                    }
                    return Encs3mV3Constants.IEC61850_MODEL_LN_YPSH_MAX_COUNT(this.Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.YPTR:
                    if (!Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_YPTR(this.Model.ViewModel.SettingsVersion))
                    {
                        return false;
                    }
                    return Encs3mV3Constants.IEC61850_MODEL_LN_YPTR_MAX_COUNT(this.Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                // Further equipment types; as in every case, a false support flag short-circuits
                // before any counting is done.
                case LogicalNodeType.ZAXN:
                    if (!Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_ZAXN(this.Model.ViewModel.SettingsVersion))
                    {
                        return false;
                    }
                    return Encs3mV3Constants.IEC61850_MODEL_LN_ZAXN_MAX_COUNT(this.Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.ZBAT:
                    if (!Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_ZBAT(this.Model.ViewModel.SettingsVersion))
                    {
                        return false;
                    }
                    return Encs3mV3Constants.IEC61850_MODEL_LN_ZBAT_MAX_COUNT(this.Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.ZBSH:
                    if (!Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_ZBSH(this.Model.ViewModel.SettingsVersion))
                    {
                        return false;
                    }
                    return Encs3mV3Constants.IEC61850_MODEL_LN_ZBSH_MAX_COUNT(this.Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.ZCAB:
                    if (!Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_ZCAB(this.Model.ViewModel.SettingsVersion))
                    {
                        return false;
                    }
                    return Encs3mV3Constants.IEC61850_MODEL_LN_ZCAB_MAX_COUNT(this.Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.ZCAP:
                    if (!Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_ZCAP(this.Model.ViewModel.SettingsVersion))
                    {
                        return false;
                    }
                    return Encs3mV3Constants.IEC61850_MODEL_LN_ZCAP_MAX_COUNT(this.Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.ZCON:
                    if (!Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_ZCON(this.Model.ViewModel.SettingsVersion))
                    {
                        return false;
                    }
                    return Encs3mV3Constants.IEC61850_MODEL_LN_ZCON_MAX_COUNT(this.Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.ZGEN:
                    if (!Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_ZGEN(this.Model.ViewModel.SettingsVersion))
                    {
                        return false;
                    }
                    return Encs3mV3Constants.IEC61850_MODEL_LN_ZGEN_MAX_COUNT(this.Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.ZGIL:
                    if (!Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_ZGIL(this.Model.ViewModel.SettingsVersion))
                    {
                        return false;
                    }
                    return Encs3mV3Constants.IEC61850_MODEL_LN_ZGIL_MAX_COUNT(this.Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.ZLIN:
                    if (!Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_ZLIN(this.Model.ViewModel.SettingsVersion))
                    {
                        return false;
                    }
                    return Encs3mV3Constants.IEC61850_MODEL_LN_ZLIN_MAX_COUNT(this.Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.ZMOT:
                    if (!Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_ZMOT(this.Model.ViewModel.SettingsVersion))
                    {
                        return false;
                    }
                    return Encs3mV3Constants.IEC61850_MODEL_LN_ZMOT_MAX_COUNT(this.Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.ZREA:
                    if (!Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_ZREA(this.Model.ViewModel.SettingsVersion))
                    {
                        return false;
                    }
                    return Encs3mV3Constants.IEC61850_MODEL_LN_ZREA_MAX_COUNT(this.Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.ZRRC:
                    if (!Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_ZRRC(this.Model.ViewModel.SettingsVersion))
                    {
                        return false;
                    }
                    return Encs3mV3Constants.IEC61850_MODEL_LN_ZRRC_MAX_COUNT(this.Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.ZSAR:
                    if (!Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_ZSAR(this.Model.ViewModel.SettingsVersion))
                    {
                        return false;
                    }
                    return Encs3mV3Constants.IEC61850_MODEL_LN_ZSAR_MAX_COUNT(this.Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.ZTCF:
                    if (!Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_ZTCF(this.Model.ViewModel.SettingsVersion))
                    {
                        return false;
                    }
                    return Encs3mV3Constants.IEC61850_MODEL_LN_ZTCF_MAX_COUNT(this.Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.ZTCR:
                    if (!Encs3mV3Constants.IEC61850_MODEL_LN_SUPPORT_ZTCR(this.Model.ViewModel.SettingsVersion))
                    {
                        return false;
                    }
                    return Encs3mV3Constants.IEC61850_MODEL_LN_ZTCR_MAX_COUNT(this.Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;

                // None and any enum value without a case are never addable, so a command built for
                // such a value would stay disabled.
                case LogicalNodeType.None:
                default:
                    return false;
            }
        }

        /// <summary>
        /// Executes an add entry. It builds a node of the chosen type and places it after the last
        /// existing node of that type, or at the end if there is none. It then refreshes every
        /// child's instance id, re-raises command enablement and passes the new node to the model.
        /// It does not call CanAddLn itself; limits are enforced only through the command's
        /// CanExecute.
        /// </summary>
        private void AddLnCommandFunction(LogicalNodeType ln)
        {
            // Starts as an LLN0 so the variable is never null. The cases below replace it, and a
            // type without a case keeps this LLN0.
            LogicalNode logicalNodeNew = new LLN0(this);

            // Existing children of the requested type, in list order. Collected before the new
            // node exists, so only earlier nodes count.
            List<LogicalNode> equalsLnList = Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList();
            // With children [LLN0, LPHD, PTOC, XCBR], adding a PTOC finds the last PTOC at index
            // 2, giving insertIndex 3. The result is [LLN0, LPHD, PTOC, PTOC, XCBR]. Adding an
            // MMXU finds none, gives -1, and appends.
            int insertIndex = equalsLnList.Count == 0 ? -1 : (Nodes.IndexOf(equalsLnList.Last()) + 1);

            // Each case constructs the matching node class with this device as its parent,
            // replacing the placeholder created above.
            switch (ln)
            {
                #region L
                // Both default types can be created again here when their limits allow it; the new
                // one goes after the existing node of the same type.
                case LogicalNodeType.LPHD:
                    logicalNodeNew = new LPHD(this);
                    break;
                case LogicalNodeType.LLN0:
                    logicalNodeNew = new LLN0(this);
                    break;
                #endregion

                #region P
                // Protection nodes that have their own class here are PTOC and PTRC.
                case LogicalNodeType.PTOC:
                    logicalNodeNew = new PTOC(this);
                    break;
                case LogicalNodeType.PTRC:
                    logicalNodeNew = new PTRC(this);
                    break;
                #endregion
                #region R
                // RBRF is the protection-related node with its own construction case.
                case LogicalNodeType.RBRF:
                    logicalNodeNew = new RBRF(this);
                    break;
                #endregion
                #region C
                // The control nodes with construction cases are CILO and CSWI.
                case LogicalNodeType.CILO:
                    logicalNodeNew = new CILO(this);
                    break;
                case LogicalNodeType.CSWI:
                    logicalNodeNew = new CSWI(this);
                    break;
                #endregion
                #region G
                case LogicalNodeType.GGIO:
                    logicalNodeNew = new GGIO(this);
                    break;
                #endregion
                #region M
                // The measurement nodes with construction cases are MMTR, MMXN, MMXU and MSQI.
                case LogicalNodeType.MMTR:
                    logicalNodeNew = new MMTR(this);
                    break;
                case LogicalNodeType.MMXN:
                    logicalNodeNew = new MMXN(this);
                    break;
                case LogicalNodeType.MMXU:
                    logicalNodeNew = new MMXU(this);
                    break;
                case LogicalNodeType.MSQI:
                    logicalNodeNew = new MSQI(this);
                    break;
                #endregion
                #region X
                // Switchgear nodes XCBR and XSWI are each built as their own class.
                case LogicalNodeType.XCBR:
                    logicalNodeNew = new XCBR(this);
                    break;
                case LogicalNodeType.XSWI:
                    logicalNodeNew = new XSWI(this);
                    break;
                #endregion
                #region T
                // Instrument transformers TCTR and TVTR are each built as their own class.
                case LogicalNodeType.TCTR:
                    logicalNodeNew = new TCTR(this);
                    break;
                case LogicalNodeType.TVTR:
                    logicalNodeNew = new TVTR(this);
                    break;
                #endregion
                #region Z

                // ZAXN and ZBAT are the further-equipment nodes with construction cases.
                case LogicalNodeType.ZAXN:
                    logicalNodeNew = new ZAXN(this);
                    break;
                case LogicalNodeType.ZBAT:
                    logicalNodeNew = new ZBAT(this);
                    break;
                #endregion
                // Leaves the placeholder LLN0 in place; the position computed above still uses the
                // requested type.
                default:
                    break;
            }
            // -1 means no node of this type existed yet, so the new node is appended. Otherwise
            // Insert keeps same-type nodes adjacent.
            if (insertIndex < 0)
            {
                Nodes.Add(logicalNodeNew);
            }
            else
            {
                Nodes.Insert(insertIndex, logicalNodeNew);
            }
            // Every child is refreshed, not only the new one, so nodes whose neighbours or
            // positions changed after the insert can update their instance ids too.
            foreach (var item in Nodes)
            {
                ((LogicalNode)item).UpdateInstanceID();
            }
            // Refreshing after the insert lets entries whose type, or the device as a whole, has
            // now reached its limit switch to disabled.
            UpdateLnContextMenu();
            // The model is notified last, once the node is in place and every child's instance id
            // has been refreshed.
            Model.Model.UpdateModelAttributesNode(logicalNodeNew);
        }
        /// <summary>
        /// Command behind the Remove item, created in InitContextMenu. Public so the menu item and
        /// the refresh code reach the same instance.
        /// </summary>
        public DelegateCommand removeLogicalDeviceCommand { get; set; }
        /// <summary>
        /// True whenever the model's device list holds at least one entry, which is the case while
        /// this device is in it.
        /// </summary>
        private bool CanRemoveLogicalDevice() => Model.Model.ListLogicalDevices.Count >= 1;
        /// <summary>
        /// Removes this device from the model's list, then asks the model to update its context
        /// menu. The menu is updated after the list shrinks, so it sees the new device count.
        /// </summary>
        private void RemoveLogicalDeviceCommandFunction()
        {
            Model.Model.ListLogicalDevices.Remove(this);

            Model.Model.UpdateModelContextMenu();
        }

        /// <summary>
        /// Walks the menu tree depth-first and raises CanExecuteChanged on every item that has a
        /// command, so bound controls re-query CanAddLn or CanRemoveLogicalDevice. Items without a
        /// command, such as group headers, are only descended into. Every non-null command is cast
        /// to DelegateCommand, so any other command type in the menu would throw.
        /// </summary>
        public void UpdateSubContextMenu(ContextMenuItem contextMenuItem)
        {
            foreach (var item in contextMenuItem.Items)
            {
                if (item.Command != null)
                {
                    ((DelegateCommand)item.Command).RaiseCanExecuteChanged();
                }

                // Recursion stops at leaf entries, whose Items are empty. For the menu built here
                // the depth is Add, then group, then entry.
                UpdateSubContextMenu(item);
            }
        }

        /// <summary>
        /// Refreshes the whole menu. Each top-level item's own command, such as Remove, is raised
        /// here, and its children are handed to UpdateSubContextMenu. AddLnCommandFunction calls
        /// this after every insertion.
        /// </summary>
        public void UpdateLnContextMenu()
        {
            foreach (var item in ContextMenuItems)
            {
                if (item.Command != null)
                {
                    ((DelegateCommand)item.Command).RaiseCanExecuteChanged();
                }

                // Descends from each top-level item, so the Add group entries and their leaf
                // commands are all reached from here.
                UpdateSubContextMenu(item);
            }
        }
    }
}
