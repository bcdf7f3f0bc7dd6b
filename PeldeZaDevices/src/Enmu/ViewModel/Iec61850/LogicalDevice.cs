/*
 * Models one logical device in the IEC 61850 tree of the device view model. Its logical nodes are
 * held as children in Nodes, and a context menu lets the user add nodes to it or remove the
 * device. Construction sets the owning Iec61850Model, creates an LLN0 and an LPHD child, and only
 * then builds the menu, because the menu builder calls CanAddLn, which reads
 * Model.ViewModel.SettingsVersion and counts the current children. Each add entry carries a
 * DelegateCommand whose action is AddLnCommandFunction and whose can-execute check is CanAddLn for
 * the same type. After an insert, instance IDs are refreshed, every menu command re-raises
 * CanExecuteChanged through UpdateLnContextMenu, and the owning model updates its attributes node.
 */
using Connection;
using PeldeZa.Devices.Enmu.Model;
using PeldeZa.Properties;
using EnsCommon;
using System;
using System.Linq;

namespace PeldeZa.Devices.Enmu.ViewModel.Iec61850
{
    /// <summary>
    /// Tree node for one logical device. Every child in Nodes is expected to be a LogicalNode,
    /// because CanAddLn, AddLnCommandFunction and the ID refresh loop all cast each child to
    /// LogicalNode, and any other kind of child would make that cast throw InvalidCastException.
    /// </summary>
    public class LogicalDevice : ModelNode
    {
        /// <summary>
        /// Owning model, assigned once in the constructor. It is read through
        /// Model.ViewModel.SettingsVersion for every limit lookup, and through Model.Model for the
        /// device list and the post-add update. It must be non-null before InitContextMenu runs,
        /// since that method's CanAddLn calls dereference it immediately.
        /// </summary>
        public Iec61850Model Model;
        /// <summary>
        /// Upper bound, in characters, on the stored device name. The Name setter cuts anything
        /// longer after validation.
        /// </summary>
        private const int MaxLDName = 32;
        
        /// <summary>
        /// Backing store for Name. It holds the validated and possibly shortened value, so it can
        /// differ from the string a caller assigned.
        /// </summary>
        private string _name;

        /// <summary>
        /// Fixed kind tag for this tree level, so code that walks the tree can tell a logical
        /// device from the logical nodes beneath it.
        /// </summary>
        public override TypeNode Type => TypeNode.LogicalDevice;

        /// <summary>
        /// A logical device has no functional constraint of its own, so it reports None.
        /// </summary>
        public override TypeFunctionalConstrain TypeFC => TypeFunctionalConstrain.None;

        /// <summary>
        /// The device row has no check state of its own and reports false unconditionally.
        /// </summary>
        public override bool IsCheckable => false;

        /// <summary>
        /// Assigning runs three steps in order: validation, the length cut, then the name refresh.
        /// Reading returns whatever those steps stored.
        /// </summary>
        public override string Name
        {
            set
            {
                // The raw value first passes through the shared LD-name validation helper. The
                // length test below works on the string that helper returns, not on the caller's
                // input.
                _name = EnmuFeatures.Iec61850_Validation_LdName(value);
                // Example: a validated name of 40 characters exceeds 32, so Substring(0, 32) keeps
                // characters 0 through 31. A name of exactly 32 characters fails the strict
                // greater-than test and is kept whole.
                if (_name.Length > MaxLDName)
                {
                    _name = _name.Substring(0, MaxLDName);
                }
                // Runs after _name holds its final value, so the refresh sees the truncated name
                // rather than the raw input.
                UpdateName();
            }
            // Returns the stored value, which after a long assignment is the 32-character prefix
            // rather than the string that was assigned.
            get => _name;
        }

        /// <summary>
        /// Reports Visible unconditionally, so the Add and Remove menu built in InitContextMenu is
        /// offered on this row.
        /// </summary>
        public override System.Windows.Visibility ContextMenuItemsVisibility => System.Windows.Visibility.Visible;
        
        #region Constructors
        /// <summary>
        /// Order in this constructor matters. Model must be assigned before InitContextMenu,
        /// because its CanAddLn calls read Model.ViewModel.SettingsVersion. InitNodes must also run
        /// first, so the counts that decide which entries appear already include the default LLN0
        /// and LPHD.
        /// </summary>
        public LogicalDevice(Iec61850Model model)
            : base(null, "LogicalDevice", false)
        {
            Model = model;
            // A newly created device starts enabled.
            Enable = true;

            // Creates the default children before any menu check counts them.
            InitNodes();
            // Builds the menu last. It also creates removeLogicalDeviceCommand, so that property
            // is set once construction finishes.
            InitContextMenu();
        }

        /// <summary>
        /// Seeds the device with one LLN0 and then one LPHD, each given this device as its parent.
        /// These two count toward both the device-wide cap and their own per-type maxima in
        /// CanAddLn.
        /// </summary>
        private void InitNodes()
        {
            Nodes.Add(new LLN0(this));
            Nodes.Add(new LPHD(this));
        }

        /// <summary>
        /// Builds the Add menu, grouped by the first letter of the node type, plus a Remove entry,
        /// and then replaces ContextMenuItems with those two. Each leaf entry is created only if
        /// CanAddLn allows its type at build time. An entry skipped here does not appear later,
        /// even if the limits change. An entry that was created can still switch between enabled
        /// and disabled later through its can-execute predicate.
        /// </summary>
        private void InitContextMenu()
        {
            // Top-level Add entry. Its text comes from localized resources, while the group and
            // leaf labels below are fixed strings.
            ContextMenuItem AddMenuItem = new ContextMenuItem(Localization.Add);

            // L - System
            ContextMenuItem SystemMenuItem = new ContextMenuItem("L - System");

            // Evaluated at build time. InitNodes has already added one LPHD, so if the version
            // allows only one, the test is 1 > 1, which is false, and no LPHD entry is created.
            if (CanAddLn(LogicalNodeType.LPHD))
                SystemMenuItem.Items.Add(new ContextMenuItem("LPHD - Physical device information", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.LPHD), p => CanAddLn(LogicalNodeType.LPHD))));

            // Same build-time test for LLN0, which also already has one instance from InitNodes,
            // so its maximum must exceed 1 for this entry to exist.
            if (CanAddLn(LogicalNodeType.LLN0))
                SystemMenuItem.Items.Add(new ContextMenuItem("LLN0 - Physical device information", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.LLN0), p => CanAddLn(LogicalNodeType.LLN0))));

            // P - Protection functions
            ContextMenuItem ProtectMenuItem = new ContextMenuItem("P - Protection functions");

            // First protection entry, and every leaf below follows the same pattern. The outer if
            // decides once whether the entry exists. The first lambda adds a node of that type.
            // The second lambda re-runs CanAddLn for the same type whenever the command's
            // can-execute state is re-queried.
            if (CanAddLn(LogicalNodeType.PDIF))
                ProtectMenuItem.Items.Add(new ContextMenuItem("PDIF - Differential", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.PDIF), p => CanAddLn(LogicalNodeType.PDIF))));

            // The label is only display text. Behaviour comes from the LogicalNodeType passed to
            // the two lambdas, so those two arguments must name the same type as each other.
            if (CanAddLn(LogicalNodeType.PDIR))
                ProtectMenuItem.Items.Add(new ContextMenuItem("PDIR - Direction comparison", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.PDIR), p => CanAddLn(LogicalNodeType.PDIR))));

            // Each lambda captures an enum constant rather than a loop variable, so every command
            // stays bound to its own type after construction.
            if (CanAddLn(LogicalNodeType.PDIS))
                ProtectMenuItem.Items.Add(new ContextMenuItem("PDIS - Distance", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.PDIS), p => CanAddLn(LogicalNodeType.PDIS))));

            if (CanAddLn(LogicalNodeType.PDOP))
                ProtectMenuItem.Items.Add(new ContextMenuItem("PDOP - Directional overpower", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.PDOP), p => CanAddLn(LogicalNodeType.PDOP))));

            if (CanAddLn(LogicalNodeType.PDUP))
                ProtectMenuItem.Items.Add(new ContextMenuItem("PDUP - Directional underpower", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.PDUP), p => CanAddLn(LogicalNodeType.PDUP))));

            if (CanAddLn(LogicalNodeType.PFRC))
                ProtectMenuItem.Items.Add(new ContextMenuItem("PFRC - Rate of change of frequency", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.PFRC), p => CanAddLn(LogicalNodeType.PFRC))));

            if (CanAddLn(LogicalNodeType.PHAR))
                ProtectMenuItem.Items.Add(new ContextMenuItem("PHAR - Harmonic restraint", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.PHAR), p => CanAddLn(LogicalNodeType.PHAR))));

            if (CanAddLn(LogicalNodeType.PHIZ))
                ProtectMenuItem.Items.Add(new ContextMenuItem("PHIZ - Ground detector", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.PHIZ), p => CanAddLn(LogicalNodeType.PHIZ))));

            if (CanAddLn(LogicalNodeType.PIOC))
                ProtectMenuItem.Items.Add(new ContextMenuItem("PIOC - Instantaneous overcurrent", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.PIOC), p => CanAddLn(LogicalNodeType.PIOC))));

            if (CanAddLn(LogicalNodeType.PMRI))
                ProtectMenuItem.Items.Add(new ContextMenuItem("PMRI - Motor restart inhibition", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.PMRI), p => CanAddLn(LogicalNodeType.PMRI))));

            if (CanAddLn(LogicalNodeType.PMSS))
                ProtectMenuItem.Items.Add(new ContextMenuItem("PMSS - Motor starting time supervision", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.PMSS), p => CanAddLn(LogicalNodeType.PMSS))));

            if (CanAddLn(LogicalNodeType.POPF))
                ProtectMenuItem.Items.Add(new ContextMenuItem("POPF - Over power factor", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.POPF), p => CanAddLn(LogicalNodeType.POPF))));

            if (CanAddLn(LogicalNodeType.PPAM))
                ProtectMenuItem.Items.Add(new ContextMenuItem("PPAM - Phase angle measuring", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.PPAM), p => CanAddLn(LogicalNodeType.PPAM))));

            if (CanAddLn(LogicalNodeType.PSCH))
                ProtectMenuItem.Items.Add(new ContextMenuItem("PSCH - Protection scheme", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.PSCH), p => CanAddLn(LogicalNodeType.PSCH))));

            if (CanAddLn(LogicalNodeType.PSDE))
                ProtectMenuItem.Items.Add(new ContextMenuItem("PSDE - Sensitive directional earthfault", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.PSDE), p => CanAddLn(LogicalNodeType.PSDE))));

            if (CanAddLn(LogicalNodeType.PTEF))
                ProtectMenuItem.Items.Add(new ContextMenuItem("PTEF - Transient earth fault", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.PTEF), p => CanAddLn(LogicalNodeType.PTEF))));

            // PTOC is one of the types AddLnCommandFunction builds with a dedicated class.
            if (CanAddLn(LogicalNodeType.PTOC))
                ProtectMenuItem.Items.Add(new ContextMenuItem("PTOC - Time overcurrent", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.PTOC), p => CanAddLn(LogicalNodeType.PTOC))));

            if (CanAddLn(LogicalNodeType.PTOF))
                ProtectMenuItem.Items.Add(new ContextMenuItem("PTOF - Overfrequency", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.PTOF), p => CanAddLn(LogicalNodeType.PTOF))));

            if (CanAddLn(LogicalNodeType.PTOV))
                ProtectMenuItem.Items.Add(new ContextMenuItem("PTOV - Overvoltage", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.PTOV), p => CanAddLn(LogicalNodeType.PTOV))));

            // PTRC also has a dedicated class in AddLnCommandFunction.
            if (CanAddLn(LogicalNodeType.PTRC))
                ProtectMenuItem.Items.Add(new ContextMenuItem("PTRC - Protection trip conditioning", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.PTRC), p => CanAddLn(LogicalNodeType.PTRC))));

            if (CanAddLn(LogicalNodeType.PTTR))
                ProtectMenuItem.Items.Add(new ContextMenuItem("PTTR - Thermal overload", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.PTTR), p => CanAddLn(LogicalNodeType.PTTR))));

            if (CanAddLn(LogicalNodeType.PTUC))
                ProtectMenuItem.Items.Add(new ContextMenuItem("PTUC - Undercurrent", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.PTUC), p => CanAddLn(LogicalNodeType.PTUC))));

            if (CanAddLn(LogicalNodeType.PTUV))
                ProtectMenuItem.Items.Add(new ContextMenuItem("PTUV - Undervoltage", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.PTUV), p => CanAddLn(LogicalNodeType.PTUV))));

            if (CanAddLn(LogicalNodeType.PUPF))
                ProtectMenuItem.Items.Add(new ContextMenuItem("PUPF - Underpower factor", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.PUPF), p => CanAddLn(LogicalNodeType.PUPF))));

            if (CanAddLn(LogicalNodeType.PTUF))
                ProtectMenuItem.Items.Add(new ContextMenuItem("PTUF - Underfrequency", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.PTUF), p => CanAddLn(LogicalNodeType.PTUF))));

            if (CanAddLn(LogicalNodeType.PVOC))
                ProtectMenuItem.Items.Add(new ContextMenuItem("PVOC - Voltage controlled time overcurrent", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.PVOC), p => CanAddLn(LogicalNodeType.PVOC))));

            if (CanAddLn(LogicalNodeType.PVPH))
                ProtectMenuItem.Items.Add(new ContextMenuItem("PVPH - Volts per Hz", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.PVPH), p => CanAddLn(LogicalNodeType.PVPH))));

            // Last protection entry. The protection group is attached under Add further down, but
            // only if at least one of its entries passed its check.
            if (CanAddLn(LogicalNodeType.PZSU))
                ProtectMenuItem.Items.Add(new ContextMenuItem("PZSU - Zero speed or underspeed", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.PZSU), p => CanAddLn(LogicalNodeType.PZSU))));


            // R - Protection related functions
            ContextMenuItem RelatedMenuItem = new ContextMenuItem("R - Protection related functions");

            // The R group is filled the same way. The order of the statements here sets the order
            // users see in the submenu, while the order of cases in CanAddLn has no effect on any
            // result.
            if (CanAddLn(LogicalNodeType.RDRE))
                RelatedMenuItem.Items.Add(new ContextMenuItem("RDRE - Disturbance recorder function", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.RDRE), p => CanAddLn(LogicalNodeType.RDRE))));

            if (CanAddLn(LogicalNodeType.RADR))
                RelatedMenuItem.Items.Add(new ContextMenuItem("RADR - Disturbance recorder channel analogue", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.RADR), p => CanAddLn(LogicalNodeType.RADR))));

            if (CanAddLn(LogicalNodeType.RBDR))
                RelatedMenuItem.Items.Add(new ContextMenuItem("RBDR - Disturbance recorder channel binary", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.RBDR), p => CanAddLn(LogicalNodeType.RBDR))));

            if (CanAddLn(LogicalNodeType.RDRS))
                RelatedMenuItem.Items.Add(new ContextMenuItem("RDRS - Disturbance record handling", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.RDRS), p => CanAddLn(LogicalNodeType.RDRS))));

            // RBRF has a dedicated class in AddLnCommandFunction.
            if (CanAddLn(LogicalNodeType.RBRF))
                RelatedMenuItem.Items.Add(new ContextMenuItem("RBRF - Breaker failure", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.RBRF), p => CanAddLn(LogicalNodeType.RBRF))));

            if (CanAddLn(LogicalNodeType.RDIR))
                RelatedMenuItem.Items.Add(new ContextMenuItem("RDIR - Directional element", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.RDIR), p => CanAddLn(LogicalNodeType.RDIR))));

            if (CanAddLn(LogicalNodeType.RFLO))
                RelatedMenuItem.Items.Add(new ContextMenuItem("RFLO - Fault locator", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.RFLO), p => CanAddLn(LogicalNodeType.RFLO))));

            if (CanAddLn(LogicalNodeType.RPSB))
                RelatedMenuItem.Items.Add(new ContextMenuItem("RPSB - Power swing detection/blocking", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.RPSB), p => CanAddLn(LogicalNodeType.RPSB))));

            if (CanAddLn(LogicalNodeType.RREC))
                RelatedMenuItem.Items.Add(new ContextMenuItem("RREC - Autoreclosing", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.RREC), p => CanAddLn(LogicalNodeType.RREC))));

            if (CanAddLn(LogicalNodeType.RSYN))
                RelatedMenuItem.Items.Add(new ContextMenuItem("RSYN - Synchronism-check or synchronising", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.RSYN), p => CanAddLn(LogicalNodeType.RSYN))));


            // Control group header, created empty. It is attached under Add only if at least one
            // of the entries below passes its check.
            ContextMenuItem ControlMenuItem = new ContextMenuItem("C - Control");

            // CALH gets an entry only if the settings version both flags it as supported and gives
            // it a maximum above the current count of CALH children.
            if (CanAddLn(LogicalNodeType.CALH))
                ControlMenuItem.Items.Add(new ContextMenuItem("CALH - Alarm handling", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.CALH), p => CanAddLn(LogicalNodeType.CALH))));
            
            if (CanAddLn(LogicalNodeType.CCGR))
                ControlMenuItem.Items.Add(new ContextMenuItem("CCGR - Cooling group control", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.CCGR), p => CanAddLn(LogicalNodeType.CCGR))));
            
            // CILO is built with its own class when added.
            if (CanAddLn(LogicalNodeType.CILO))
                ControlMenuItem.Items.Add(new ContextMenuItem("CILO - Interlocking", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.CILO), p => CanAddLn(LogicalNodeType.CILO))));
            
            if (CanAddLn(LogicalNodeType.CPOW))
                ControlMenuItem.Items.Add(new ContextMenuItem("CPOW - Point-on-wave switching", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.CPOW), p => CanAddLn(LogicalNodeType.CPOW))));

            // CSWI is built with its own class when added.
            if (CanAddLn(LogicalNodeType.CSWI))
                ControlMenuItem.Items.Add(new ContextMenuItem("CSWI - Switch controller", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.CSWI), p => CanAddLn(LogicalNodeType.CSWI))));


            // Generic group header, filled only with the types that pass their build-time check.
            ContextMenuItem GenericMenuItem = new ContextMenuItem("G - Generic references");

            if (CanAddLn(LogicalNodeType.GAPC))
                GenericMenuItem.Items.Add(new ContextMenuItem("GAPC - Generic automatic process control", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.GAPC), p => CanAddLn(LogicalNodeType.GAPC))));
            
            // GGIO is built with its own class when added.
            if (CanAddLn(LogicalNodeType.GGIO))
                GenericMenuItem.Items.Add(new ContextMenuItem("GGIO - Generic process I/O", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.GGIO), p => CanAddLn(LogicalNodeType.GGIO))));

            if (CanAddLn(LogicalNodeType.GSAL))
                GenericMenuItem.Items.Add(new ContextMenuItem("GSAL - Generic security application", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.GSAL), p => CanAddLn(LogicalNodeType.GSAL))));


            // Interfacing group header. Like every group, it ends up hidden when none of its
            // entries is created.
            ContextMenuItem InterfaceMenuItem = new ContextMenuItem("I - Interfacing and archiving");

            if (CanAddLn(LogicalNodeType.IARC))
                InterfaceMenuItem.Items.Add(new ContextMenuItem("IARC - Archiving", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.IARC), p => CanAddLn(LogicalNodeType.IARC))));

            if (CanAddLn(LogicalNodeType.IHMI))
                InterfaceMenuItem.Items.Add(new ContextMenuItem("IHMI - Human machine interface", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.IHMI), p => CanAddLn(LogicalNodeType.IHMI))));

            if (CanAddLn(LogicalNodeType.ITCI))
                InterfaceMenuItem.Items.Add(new ContextMenuItem("ITCI - Telecontrol interface", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.ITCI), p => CanAddLn(LogicalNodeType.ITCI))));

            if (CanAddLn(LogicalNodeType.ITMI))
                InterfaceMenuItem.Items.Add(new ContextMenuItem("ITMI - Telemonitoring interface", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.ITMI), p => CanAddLn(LogicalNodeType.ITMI))));


            // Automatic control group header, filled under the same rules.
            ContextMenuItem AutomaticMenuItem = new ContextMenuItem("A - Automatic control");

            if (CanAddLn(LogicalNodeType.ANCR))
                AutomaticMenuItem.Items.Add(new ContextMenuItem("ANCR - Neutral current regulator", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.ANCR), p => CanAddLn(LogicalNodeType.ANCR))));

            if (CanAddLn(LogicalNodeType.ARCO))
                AutomaticMenuItem.Items.Add(new ContextMenuItem("ARCO - Reactive power control", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.ARCO), p => CanAddLn(LogicalNodeType.ARCO))));

            if (CanAddLn(LogicalNodeType.ATCC))
                AutomaticMenuItem.Items.Add(new ContextMenuItem("ATCC - Automatic tap changer controller", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.ATCC), p => CanAddLn(LogicalNodeType.ATCC))));

            if (CanAddLn(LogicalNodeType.AVCO))
                AutomaticMenuItem.Items.Add(new ContextMenuItem("AVCO - Voltage controlName", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.AVCO), p => CanAddLn(LogicalNodeType.AVCO))));


            // Metering group header. MMTR, MMXN, MMXU and MSQI are the types from this group that
            // AddLnCommandFunction builds with their own classes.
            ContextMenuItem MeteringMenuItem = new ContextMenuItem("M - Metering and measurement");

            if (CanAddLn(LogicalNodeType.MDIF))
                MeteringMenuItem.Items.Add(new ContextMenuItem("MDIF - Differential measurements", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.MDIF), p => CanAddLn(LogicalNodeType.MDIF))));

            if (CanAddLn(LogicalNodeType.MHAI))
                MeteringMenuItem.Items.Add(new ContextMenuItem("MHAI - Harmonics or interharmonics", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.MHAI), p => CanAddLn(LogicalNodeType.MHAI))));

            if (CanAddLn(LogicalNodeType.MHAN))
                MeteringMenuItem.Items.Add(new ContextMenuItem("MHAN - Non phase related harmonics or interharmonics", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.MHAN), p => CanAddLn(LogicalNodeType.MHAN))));

            if (CanAddLn(LogicalNodeType.MMTR))
                MeteringMenuItem.Items.Add(new ContextMenuItem("MMTR - Metering", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.MMTR), p => CanAddLn(LogicalNodeType.MMTR))));

            if (CanAddLn(LogicalNodeType.MMXN))
                MeteringMenuItem.Items.Add(new ContextMenuItem("MMXN - Non phase related Measurement", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.MMXN), p => CanAddLn(LogicalNodeType.MMXN))));

            if (CanAddLn(LogicalNodeType.MMXU))
                MeteringMenuItem.Items.Add(new ContextMenuItem("MMXU - Measurement", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.MMXU), p => CanAddLn(LogicalNodeType.MMXU))));

            if (CanAddLn(LogicalNodeType.MSQI))
                MeteringMenuItem.Items.Add(new ContextMenuItem("MSQI - Sequence and imbalance", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.MSQI), p => CanAddLn(LogicalNodeType.MSQI))));

            if (CanAddLn(LogicalNodeType.MSTA))
                MeteringMenuItem.Items.Add(new ContextMenuItem("MSTA - Metering Statistics", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.MSTA), p => CanAddLn(LogicalNodeType.MSTA))));


            // Sensors group header, filled under the same rules as the others.
            ContextMenuItem SensorMenuItem = new ContextMenuItem("S - Sensors and monitoring");

            if (CanAddLn(LogicalNodeType.SARC))
                SensorMenuItem.Items.Add(new ContextMenuItem("SARC - Monitoring and diagnostics for arcs", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.SARC), p => CanAddLn(LogicalNodeType.SARC))));

            if (CanAddLn(LogicalNodeType.SIMG))
                SensorMenuItem.Items.Add(new ContextMenuItem("SIMG - Insulation medium supervision(gas)", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.SIMG), p => CanAddLn(LogicalNodeType.SIMG))));

            if (CanAddLn(LogicalNodeType.SIML))
                SensorMenuItem.Items.Add(new ContextMenuItem("SIML - Insulation medium supervision(liquid)", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.SIML), p => CanAddLn(LogicalNodeType.SIML))));

            if (CanAddLn(LogicalNodeType.SPDC))
                SensorMenuItem.Items.Add(new ContextMenuItem("SPDC - Monitoring and diagnostics for partial discharges", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.SPDC), p => CanAddLn(LogicalNodeType.SPDC))));


            // Switchgear group header. Both of its types have dedicated classes in
            // AddLnCommandFunction.
            ContextMenuItem SwitchgearMenuItem = new ContextMenuItem("X - Switchgear");

            if (CanAddLn(LogicalNodeType.XCBR))
                SwitchgearMenuItem.Items.Add(new ContextMenuItem("XCBR - Circuit breaker", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.XCBR), p => CanAddLn(LogicalNodeType.XCBR))));

            if (CanAddLn(LogicalNodeType.XSWI))
                SwitchgearMenuItem.Items.Add(new ContextMenuItem("XSWI - Circuit switch", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.XSWI), p => CanAddLn(LogicalNodeType.XSWI))));


            // Instrument transformer group header. TCTR and TVTR both have dedicated classes in
            // AddLnCommandFunction.
            ContextMenuItem ITransformersMenuItem = new ContextMenuItem("T - Instrument transformers");

            if (CanAddLn(LogicalNodeType.TCTR))
                ITransformersMenuItem.Items.Add(new ContextMenuItem("TCTR - Current transformer", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.TCTR), p => CanAddLn(LogicalNodeType.TCTR))));

            if (CanAddLn(LogicalNodeType.TVTR))
                ITransformersMenuItem.Items.Add(new ContextMenuItem("TVTR - Voltage transformer", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.TVTR), p => CanAddLn(LogicalNodeType.TVTR))));


            // Power transformer group header, filled under the same rules.
            ContextMenuItem PTransformersMenuItem = new ContextMenuItem("Y - Power transformers");

            if (CanAddLn(LogicalNodeType.YEFN))
                PTransformersMenuItem.Items.Add(new ContextMenuItem("YEFN - Earth fault neutralizer(Petersen coil)", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.YEFN), p => CanAddLn(LogicalNodeType.YEFN))));

            if (CanAddLn(LogicalNodeType.YLTC))
                PTransformersMenuItem.Items.Add(new ContextMenuItem("YLTC - Tap changer", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.YLTC), p => CanAddLn(LogicalNodeType.YLTC))));

            if (CanAddLn(LogicalNodeType.YPSH))
                PTransformersMenuItem.Items.Add(new ContextMenuItem("YPSH - Power shunt", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.YPSH), p => CanAddLn(LogicalNodeType.YPSH))));

            if (CanAddLn(LogicalNodeType.YPTR))
                PTransformersMenuItem.Items.Add(new ContextMenuItem("YPTR - Power transformer", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.YPTR), p => CanAddLn(LogicalNodeType.YPTR))));

            // Further-equipment group header. ZAXN and ZBAT are the types from this group that
            // AddLnCommandFunction builds with their own classes.
            ContextMenuItem FurtherMenuItem = new ContextMenuItem("Z - Further power system equipment");

            if (CanAddLn(LogicalNodeType.ZAXN))
                FurtherMenuItem.Items.Add(new ContextMenuItem("ZAXN - Auxiliary network", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.ZAXN), p => CanAddLn(LogicalNodeType.ZAXN))));

            // ZBAT entry. Its add command inserts a ZBAT after any existing ZBAT children.
            if (CanAddLn(LogicalNodeType.ZBAT))
                FurtherMenuItem.Items.Add(new ContextMenuItem("ZBAT - Battery", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.ZBAT), p => CanAddLn(LogicalNodeType.ZBAT))));

            if (CanAddLn(LogicalNodeType.ZBSH))
                FurtherMenuItem.Items.Add(new ContextMenuItem("ZBSH - Bushing", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.ZBSH), p => CanAddLn(LogicalNodeType.ZBSH))));

            if (CanAddLn(LogicalNodeType.ZCAB))
                FurtherMenuItem.Items.Add(new ContextMenuItem("ZCAB - Power cable", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.ZCAB), p => CanAddLn(LogicalNodeType.ZCAB))));

            if (CanAddLn(LogicalNodeType.ZCAP))
                FurtherMenuItem.Items.Add(new ContextMenuItem("ZCAP - Capacitor bank", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.ZCAP), p => CanAddLn(LogicalNodeType.ZCAP))));

            if (CanAddLn(LogicalNodeType.ZCON))
                FurtherMenuItem.Items.Add(new ContextMenuItem("ZCON - Converter", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.ZCON), p => CanAddLn(LogicalNodeType.ZCON))));

            if (CanAddLn(LogicalNodeType.ZGEN))
                FurtherMenuItem.Items.Add(new ContextMenuItem("ZGEN - Generator", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.ZGEN), p => CanAddLn(LogicalNodeType.ZGEN))));

            if (CanAddLn(LogicalNodeType.ZGIL))
                FurtherMenuItem.Items.Add(new ContextMenuItem("ZGIL - Gas insulated line", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.ZGIL), p => CanAddLn(LogicalNodeType.ZGIL))));

            if (CanAddLn(LogicalNodeType.ZLIN))
                FurtherMenuItem.Items.Add(new ContextMenuItem("ZLIN - Power overhead line", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.ZLIN), p => CanAddLn(LogicalNodeType.ZLIN))));

            if (CanAddLn(LogicalNodeType.ZMOT))
                FurtherMenuItem.Items.Add(new ContextMenuItem("ZMOT - Motor", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.ZMOT), p => CanAddLn(LogicalNodeType.ZMOT))));

            if (CanAddLn(LogicalNodeType.ZREA))
                FurtherMenuItem.Items.Add(new ContextMenuItem("ZREA - Reactor", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.ZREA), p => CanAddLn(LogicalNodeType.ZREA))));

            if (CanAddLn(LogicalNodeType.ZRRC))
                FurtherMenuItem.Items.Add(new ContextMenuItem("ZRRC - Rotating reactive component", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.ZRRC), p => CanAddLn(LogicalNodeType.ZRRC))));

            if (CanAddLn(LogicalNodeType.ZSAR))
                FurtherMenuItem.Items.Add(new ContextMenuItem("ZSAR - Surge arrestor", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.ZSAR), p => CanAddLn(LogicalNodeType.ZSAR))));

            if (CanAddLn(LogicalNodeType.ZTCF))
                FurtherMenuItem.Items.Add(new ContextMenuItem("ZTCF - Thyristor controlled frequency converter", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.ZTCF), p => CanAddLn(LogicalNodeType.ZTCF))));

            // Last leaf entry. All groups are now filled and only need to be attached.
            if (CanAddLn(LogicalNodeType.ZTCR))
                FurtherMenuItem.Items.Add(new ContextMenuItem("ZTCR - Thyristor controlled reactive component", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.ZTCR), p => CanAddLn(LogicalNodeType.ZTCR))));


            // Groups are attached in a fixed order and only when they are non-empty. A settings
            // version that supports no type of a group therefore shows no empty header for that
            // group.
            if (ProtectMenuItem.Items.Count > 0)
                AddMenuItem.Items.Add(ProtectMenuItem);

            if (RelatedMenuItem.Items.Count > 0)
                AddMenuItem.Items.Add(RelatedMenuItem);

            if (ControlMenuItem.Items.Count > 0)
                AddMenuItem.Items.Add(ControlMenuItem);
            
            if (GenericMenuItem.Items.Count > 0)
                AddMenuItem.Items.Add(GenericMenuItem);

            if (InterfaceMenuItem.Items.Count > 0)
                AddMenuItem.Items.Add(InterfaceMenuItem);

            // The automatic control group comes after interfacing in the Add menu, independent of
            // where its entries were built above.
            if (AutomaticMenuItem.Items.Count > 0)
                AddMenuItem.Items.Add(AutomaticMenuItem);

            if (MeteringMenuItem.Items.Count > 0)
                AddMenuItem.Items.Add(MeteringMenuItem);

            if (SensorMenuItem.Items.Count > 0)
                AddMenuItem.Items.Add(SensorMenuItem);

            // The switchgear group is placed after sensors.
            if (SwitchgearMenuItem.Items.Count > 0)
                AddMenuItem.Items.Add(SwitchgearMenuItem);

            if (ITransformersMenuItem.Items.Count > 0)
                AddMenuItem.Items.Add(ITransformersMenuItem);

            if (PTransformersMenuItem.Items.Count > 0)
                AddMenuItem.Items.Add(PTransformersMenuItem);

            // Last attached group. After this, Add holds only the non-empty groups, in the order
            // protection, related, control, generic, interfacing, automatic, metering, sensors,
            // switchgear, instrument transformers, power transformers, further equipment.
            if (FurtherMenuItem.Items.Count > 0)
                AddMenuItem.Items.Add(FurtherMenuItem);

            // Stored in the public property so it stays reachable after the menu is built. Its
            // can-execute predicate is CanRemoveLogicalDevice.
            removeLogicalDeviceCommand = new DelegateCommand(a => RemoveLogicalDeviceCommandFunction(), p => CanRemoveLogicalDevice());
            // The Remove label also comes from localized resources.
            ContextMenuItem DeleteMenuItem = new ContextMenuItem(Localization.Remove, removeLogicalDeviceCommand);

            // Replaces any earlier list with a fresh one holding exactly Add and then Remove.
            // UpdateLnContextMenu walks this list.
            ContextMenuItems = new System.Collections.Generic.List<ContextMenuItem>();
            ContextMenuItems.Add(AddMenuItem);
            ContextMenuItems.Add(DeleteMenuItem);
        }

        /// <summary>
        /// Decides whether one more node of the given type may be added under the current settings
        /// version. It applies a device-wide cap on the number of children first. For the specific
        /// type, it then requires a support flag and a per-type maximum greater than the number of
        /// existing children of that type. The result is computed fresh from Nodes on each call, so
        /// it reflects any insertions made since the previous check.
        /// </summary>
        private bool CanAddLn(LogicalNodeType ln)
        {
            // The device-wide cap is checked first. If the version's cap were 10 and the device
            // held 10 children, every type would be refused, even one with per-type room left.
            if (Nodes.Count >= EnmuConstants.IEC61850_MAX_LN_COUNT(Model.ViewModel.SettingsVersion))
            {
                return false;
            }

            // Every case below has the same shape. A type the version does not support is refused
            // before its children are counted.
            switch (ln)
            {
                case LogicalNodeType.LPHD:
                    if (!EnmuConstants.IEC61850_MODEL_LN_SUPPORT_LPHD(Model.ViewModel.SettingsVersion)) return false;
                    // Counts the existing LPHD children by casting each child to LogicalNode. With
                    // a hypothetical maximum of 2 and one LPHD present, 2 > 1 gives true. After a
                    // second LPHD is added, 2 > 2 gives false.
                    return EnmuConstants.IEC61850_MODEL_LN_LPHD_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;

                case LogicalNodeType.LLN0:
                    if (!EnmuConstants.IEC61850_MODEL_LN_SUPPORT_LLN0(Model.ViewModel.SettingsVersion)) return false;
                    // The LLN0 count includes the default node from InitNodes, so a second LLN0 is
                    // allowed only if the version's maximum exceeds 1.
                    return EnmuConstants.IEC61850_MODEL_LN_LLN0_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;

                case LogicalNodeType.PDIF:
                    if (!EnmuConstants.IEC61850_MODEL_LN_SUPPORT_PDIF(Model.ViewModel.SettingsVersion)) return false;
                    return EnmuConstants.IEC61850_MODEL_LN_PDIF_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;

                case LogicalNodeType.PDIR:
                    if (!EnmuConstants.IEC61850_MODEL_LN_SUPPORT_PDIR(Model.ViewModel.SettingsVersion)) return false;
                    return EnmuConstants.IEC61850_MODEL_LN_PDIR_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;

                case LogicalNodeType.PDIS:
                    if (!EnmuConstants.IEC61850_MODEL_LN_SUPPORT_PDIS(Model.ViewModel.SettingsVersion)) return false;
                    // The support flag and the maximum are separate lookups, so the version
                    // controls them independently.
                    return EnmuConstants.IEC61850_MODEL_LN_PDIS_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;

                case LogicalNodeType.PDOP:
                    if (!EnmuConstants.IEC61850_MODEL_LN_SUPPORT_PDOP(Model.ViewModel.SettingsVersion)) return false;
                    return EnmuConstants.IEC61850_MODEL_LN_PDOP_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;

                case LogicalNodeType.PDUP:
                    if (!EnmuConstants.IEC61850_MODEL_LN_SUPPORT_PDUP(Model.ViewModel.SettingsVersion)) return false;
                    return EnmuConstants.IEC61850_MODEL_LN_PDUP_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;

                case LogicalNodeType.PFRC:
                    if (!EnmuConstants.IEC61850_MODEL_LN_SUPPORT_PFRC(Model.ViewModel.SettingsVersion)) return false;
                    return EnmuConstants.IEC61850_MODEL_LN_PFRC_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;

                case LogicalNodeType.PHAR:
                    if (!EnmuConstants.IEC61850_MODEL_LN_SUPPORT_PHAR(Model.ViewModel.SettingsVersion)) return false;
                    return EnmuConstants.IEC61850_MODEL_LN_PHAR_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;

                case LogicalNodeType.PHIZ:
                    if (!EnmuConstants.IEC61850_MODEL_LN_SUPPORT_PHIZ(Model.ViewModel.SettingsVersion)) return false;
                    return EnmuConstants.IEC61850_MODEL_LN_PHIZ_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;

                case LogicalNodeType.PIOC:
                    if (!EnmuConstants.IEC61850_MODEL_LN_SUPPORT_PIOC(Model.ViewModel.SettingsVersion)) return false;
                    return EnmuConstants.IEC61850_MODEL_LN_PIOC_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;

                case LogicalNodeType.PMRI:
                    if (!EnmuConstants.IEC61850_MODEL_LN_SUPPORT_PMRI(Model.ViewModel.SettingsVersion)) return false;
                    return EnmuConstants.IEC61850_MODEL_LN_PMRI_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;

                case LogicalNodeType.PMSS:
                    if (!EnmuConstants.IEC61850_MODEL_LN_SUPPORT_PMSS(Model.ViewModel.SettingsVersion)) return false;
                    return EnmuConstants.IEC61850_MODEL_LN_PMSS_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;

                case LogicalNodeType.POPF:
                    if (!EnmuConstants.IEC61850_MODEL_LN_SUPPORT_POPF(Model.ViewModel.SettingsVersion)) return false;
                    return EnmuConstants.IEC61850_MODEL_LN_POPF_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;

                case LogicalNodeType.PPAM:
                    if (!EnmuConstants.IEC61850_MODEL_LN_SUPPORT_PPAM(Model.ViewModel.SettingsVersion)) return false;
                    return EnmuConstants.IEC61850_MODEL_LN_PPAM_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;

                case LogicalNodeType.PSCH:
                    if (!EnmuConstants.IEC61850_MODEL_LN_SUPPORT_PSCH(Model.ViewModel.SettingsVersion)) return false;
                    return EnmuConstants.IEC61850_MODEL_LN_PSCH_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;

                case LogicalNodeType.PSDE:
                    if (!EnmuConstants.IEC61850_MODEL_LN_SUPPORT_PSDE(Model.ViewModel.SettingsVersion)) return false;
                    return EnmuConstants.IEC61850_MODEL_LN_PSDE_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;

                case LogicalNodeType.PTEF:
                    if (!EnmuConstants.IEC61850_MODEL_LN_SUPPORT_PTEF(Model.ViewModel.SettingsVersion)) return false;
                    return EnmuConstants.IEC61850_MODEL_LN_PTEF_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;

                case LogicalNodeType.PTOC:
                    if (!EnmuConstants.IEC61850_MODEL_LN_SUPPORT_PTOC(Model.ViewModel.SettingsVersion)) return false;
                    // The comparison is a strict greater-than, so a maximum of 0 blocks PTOC even
                    // when its support flag is true.
                    return EnmuConstants.IEC61850_MODEL_LN_PTOC_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;

                case LogicalNodeType.PTOF:
                    if (!EnmuConstants.IEC61850_MODEL_LN_SUPPORT_PTOF(Model.ViewModel.SettingsVersion)) return false;
                    return EnmuConstants.IEC61850_MODEL_LN_PTOF_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;

                case LogicalNodeType.PTOV:
                    if (!EnmuConstants.IEC61850_MODEL_LN_SUPPORT_PTOV(Model.ViewModel.SettingsVersion)) return false;
                    return EnmuConstants.IEC61850_MODEL_LN_PTOV_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;

                case LogicalNodeType.PTRC:
                    if (!EnmuConstants.IEC61850_MODEL_LN_SUPPORT_PTRC(Model.ViewModel.SettingsVersion)) return false;
                    return EnmuConstants.IEC61850_MODEL_LN_PTRC_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;

                case LogicalNodeType.PTTR:
                    if (!EnmuConstants.IEC61850_MODEL_LN_SUPPORT_PTTR(Model.ViewModel.SettingsVersion)) return false;
                    return EnmuConstants.IEC61850_MODEL_LN_PTTR_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;

                case LogicalNodeType.PTUC:
                    if (!EnmuConstants.IEC61850_MODEL_LN_SUPPORT_PTUC(Model.ViewModel.SettingsVersion)) return false;
                    return EnmuConstants.IEC61850_MODEL_LN_PTUC_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;

                case LogicalNodeType.PTUV:
                    if (!EnmuConstants.IEC61850_MODEL_LN_SUPPORT_PTUV(Model.ViewModel.SettingsVersion)) return false;
                    return EnmuConstants.IEC61850_MODEL_LN_PTUV_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;

                case LogicalNodeType.PUPF:
                    if (!EnmuConstants.IEC61850_MODEL_LN_SUPPORT_PUPF(Model.ViewModel.SettingsVersion)) return false;
                    return EnmuConstants.IEC61850_MODEL_LN_PUPF_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;

                case LogicalNodeType.PTUF:
                    if (!EnmuConstants.IEC61850_MODEL_LN_SUPPORT_PTUF(Model.ViewModel.SettingsVersion)) return false;
                    return EnmuConstants.IEC61850_MODEL_LN_PTUF_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;

                case LogicalNodeType.PVOC:
                    if (!EnmuConstants.IEC61850_MODEL_LN_SUPPORT_PVOC(Model.ViewModel.SettingsVersion)) return false;
                    return EnmuConstants.IEC61850_MODEL_LN_PVOC_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;

                case LogicalNodeType.PVPH:
                    if (!EnmuConstants.IEC61850_MODEL_LN_SUPPORT_PVPH(Model.ViewModel.SettingsVersion)) return false;
                    return EnmuConstants.IEC61850_MODEL_LN_PVPH_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;

                case LogicalNodeType.PZSU:
                    if (!EnmuConstants.IEC61850_MODEL_LN_SUPPORT_PZSU(Model.ViewModel.SettingsVersion)) return false;
                    return EnmuConstants.IEC61850_MODEL_LN_PZSU_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;

                // The R cases start here. Their order mirrors the menu, but the result depends
                // only on the matched case.
                case LogicalNodeType.RDRE:
                    if (!EnmuConstants.IEC61850_MODEL_LN_SUPPORT_RDRE(Model.ViewModel.SettingsVersion)) return false;
                    return EnmuConstants.IEC61850_MODEL_LN_RDRE_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;

                case LogicalNodeType.RADR:
                    if (!EnmuConstants.IEC61850_MODEL_LN_SUPPORT_RADR(Model.ViewModel.SettingsVersion)) return false;
                    return EnmuConstants.IEC61850_MODEL_LN_RADR_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;

                case LogicalNodeType.RBDR:
                    if (!EnmuConstants.IEC61850_MODEL_LN_SUPPORT_RBDR(Model.ViewModel.SettingsVersion)) return false;
                    return EnmuConstants.IEC61850_MODEL_LN_RBDR_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;

                case LogicalNodeType.RDRS:
                    if (!EnmuConstants.IEC61850_MODEL_LN_SUPPORT_RDRS(Model.ViewModel.SettingsVersion)) return false;
                    return EnmuConstants.IEC61850_MODEL_LN_RDRS_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;

                case LogicalNodeType.RBRF:
                    if (!EnmuConstants.IEC61850_MODEL_LN_SUPPORT_RBRF(Model.ViewModel.SettingsVersion)) return false;
                    return EnmuConstants.IEC61850_MODEL_LN_RBRF_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;

                case LogicalNodeType.RDIR:
                    if (!EnmuConstants.IEC61850_MODEL_LN_SUPPORT_RDIR(Model.ViewModel.SettingsVersion)) return false;
                    return EnmuConstants.IEC61850_MODEL_LN_RDIR_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;

                case LogicalNodeType.RFLO:
                    if (!EnmuConstants.IEC61850_MODEL_LN_SUPPORT_RFLO(Model.ViewModel.SettingsVersion)) return false;
                    return EnmuConstants.IEC61850_MODEL_LN_RFLO_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;

                case LogicalNodeType.RPSB:
                    if (!EnmuConstants.IEC61850_MODEL_LN_SUPPORT_RPSB(Model.ViewModel.SettingsVersion)) return false;
                    return EnmuConstants.IEC61850_MODEL_LN_RPSB_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;

                case LogicalNodeType.RREC:
                    if (!EnmuConstants.IEC61850_MODEL_LN_SUPPORT_RREC(Model.ViewModel.SettingsVersion)) return false;
                    return EnmuConstants.IEC61850_MODEL_LN_RREC_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;

                case LogicalNodeType.RSYN:
                    if (!EnmuConstants.IEC61850_MODEL_LN_SUPPORT_RSYN(Model.ViewModel.SettingsVersion)) return false;
                    return EnmuConstants.IEC61850_MODEL_LN_RSYN_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;

                // The C cases use the same two lookups, keyed on the CALH, CCGR, CILO, CPOW and
                // CSWI constants.
                case LogicalNodeType.CALH:
                    if (!EnmuConstants.IEC61850_MODEL_LN_SUPPORT_CALH(Model.ViewModel.SettingsVersion)) return false;
                    return EnmuConstants.IEC61850_MODEL_LN_CALH_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;

                case LogicalNodeType.CCGR:
                    if (!EnmuConstants.IEC61850_MODEL_LN_SUPPORT_CCGR(Model.ViewModel.SettingsVersion)) return false;
                    return EnmuConstants.IEC61850_MODEL_LN_CCGR_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;

                case LogicalNodeType.CILO:
                    if (!EnmuConstants.IEC61850_MODEL_LN_SUPPORT_CILO(Model.ViewModel.SettingsVersion)) return false;
                    return EnmuConstants.IEC61850_MODEL_LN_CILO_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;

                case LogicalNodeType.CPOW:
                    if (!EnmuConstants.IEC61850_MODEL_LN_SUPPORT_CPOW(Model.ViewModel.SettingsVersion)) return false;
                    return EnmuConstants.IEC61850_MODEL_LN_CPOW_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;

                case LogicalNodeType.CSWI:
                    if (!EnmuConstants.IEC61850_MODEL_LN_SUPPORT_CSWI(Model.ViewModel.SettingsVersion)) return false;
                    return EnmuConstants.IEC61850_MODEL_LN_CSWI_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;

                case LogicalNodeType.GAPC:
                    if (!EnmuConstants.IEC61850_MODEL_LN_SUPPORT_GAPC(Model.ViewModel.SettingsVersion)) return false;
                    return EnmuConstants.IEC61850_MODEL_LN_GAPC_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;

                // The GGIO count only looks at children whose LnType is GGIO, so other types do
                // not use up its allowance, although they still count toward the device-wide cap.
                case LogicalNodeType.GGIO:
                    if (!EnmuConstants.IEC61850_MODEL_LN_SUPPORT_GGIO(Model.ViewModel.SettingsVersion)) return false;
                    return EnmuConstants.IEC61850_MODEL_LN_GGIO_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;

                case LogicalNodeType.GSAL:
                    if (!EnmuConstants.IEC61850_MODEL_LN_SUPPORT_GSAL(Model.ViewModel.SettingsVersion)) return false;
                    return EnmuConstants.IEC61850_MODEL_LN_GSAL_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;

                case LogicalNodeType.IARC:
                    if (!EnmuConstants.IEC61850_MODEL_LN_SUPPORT_IARC(Model.ViewModel.SettingsVersion)) return false;
                    return EnmuConstants.IEC61850_MODEL_LN_IARC_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;

                case LogicalNodeType.IHMI:
                    if (!EnmuConstants.IEC61850_MODEL_LN_SUPPORT_IHMI(Model.ViewModel.SettingsVersion)) return false;
                    return EnmuConstants.IEC61850_MODEL_LN_IHMI_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;

                case LogicalNodeType.ITCI:
                    if (!EnmuConstants.IEC61850_MODEL_LN_SUPPORT_ITCI(Model.ViewModel.SettingsVersion)) return false;
                    return EnmuConstants.IEC61850_MODEL_LN_ITCI_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;

                case LogicalNodeType.ITMI:
                    if (!EnmuConstants.IEC61850_MODEL_LN_SUPPORT_ITMI(Model.ViewModel.SettingsVersion)) return false;
                    return EnmuConstants.IEC61850_MODEL_LN_ITMI_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;

                case LogicalNodeType.ANCR:
                    if (!EnmuConstants.IEC61850_MODEL_LN_SUPPORT_ANCR(Model.ViewModel.SettingsVersion)) return false;
                    return EnmuConstants.IEC61850_MODEL_LN_ANCR_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;

                case LogicalNodeType.ARCO:
                    if (!EnmuConstants.IEC61850_MODEL_LN_SUPPORT_ARCO(Model.ViewModel.SettingsVersion)) return false;
                    return EnmuConstants.IEC61850_MODEL_LN_ARCO_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;

                case LogicalNodeType.ATCC:
                    if (!EnmuConstants.IEC61850_MODEL_LN_SUPPORT_ATCC(Model.ViewModel.SettingsVersion)) return false;
                    return EnmuConstants.IEC61850_MODEL_LN_ATCC_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;

                case LogicalNodeType.AVCO:
                    if (!EnmuConstants.IEC61850_MODEL_LN_SUPPORT_AVCO(Model.ViewModel.SettingsVersion)) return false;
                    return EnmuConstants.IEC61850_MODEL_LN_AVCO_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;

                case LogicalNodeType.MDIF:
                    if (!EnmuConstants.IEC61850_MODEL_LN_SUPPORT_MDIF(Model.ViewModel.SettingsVersion)) return false;
                    return EnmuConstants.IEC61850_MODEL_LN_MDIF_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;

                case LogicalNodeType.MHAI:
                    if (!EnmuConstants.IEC61850_MODEL_LN_SUPPORT_MHAI(Model.ViewModel.SettingsVersion)) return false;
                    return EnmuConstants.IEC61850_MODEL_LN_MHAI_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;

                case LogicalNodeType.MHAN:
                    if (!EnmuConstants.IEC61850_MODEL_LN_SUPPORT_MHAN(Model.ViewModel.SettingsVersion)) return false;
                    return EnmuConstants.IEC61850_MODEL_LN_MHAN_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;

                case LogicalNodeType.MMTR:
                    if (!EnmuConstants.IEC61850_MODEL_LN_SUPPORT_MMTR(Model.ViewModel.SettingsVersion)) return false;
                    return EnmuConstants.IEC61850_MODEL_LN_MMTR_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;

                case LogicalNodeType.MMXN:
                    if (!EnmuConstants.IEC61850_MODEL_LN_SUPPORT_MMXN(Model.ViewModel.SettingsVersion)) return false;
                    return EnmuConstants.IEC61850_MODEL_LN_MMXN_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;

                // With a hypothetical MMXU maximum of 3 and three MMXU children, 3 > 3 is false
                // and the MMXU entry becomes disabled the next time its predicate is re-queried.
                case LogicalNodeType.MMXU:
                    if (!EnmuConstants.IEC61850_MODEL_LN_SUPPORT_MMXU(Model.ViewModel.SettingsVersion)) return false;
                    return EnmuConstants.IEC61850_MODEL_LN_MMXU_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;

                case LogicalNodeType.MSQI:
                    if (!EnmuConstants.IEC61850_MODEL_LN_SUPPORT_MSQI(Model.ViewModel.SettingsVersion)) return false;
                    return EnmuConstants.IEC61850_MODEL_LN_MSQI_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;

                case LogicalNodeType.MSTA:
                    if (!EnmuConstants.IEC61850_MODEL_LN_SUPPORT_MSTA(Model.ViewModel.SettingsVersion)) return false;
                    return EnmuConstants.IEC61850_MODEL_LN_MSTA_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;

                case LogicalNodeType.SARC:
                    if (!EnmuConstants.IEC61850_MODEL_LN_SUPPORT_SARC(Model.ViewModel.SettingsVersion)) return false;
                    return EnmuConstants.IEC61850_MODEL_LN_SARC_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;

                case LogicalNodeType.SIMG:
                    if (!EnmuConstants.IEC61850_MODEL_LN_SUPPORT_SIMG(Model.ViewModel.SettingsVersion)) return false;
                    return EnmuConstants.IEC61850_MODEL_LN_SIMG_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;

                case LogicalNodeType.SIML:
                    if (!EnmuConstants.IEC61850_MODEL_LN_SUPPORT_SIML(Model.ViewModel.SettingsVersion)) return false;
                    return EnmuConstants.IEC61850_MODEL_LN_SIML_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;

                case LogicalNodeType.SPDC:
                    if (!EnmuConstants.IEC61850_MODEL_LN_SUPPORT_SPDC(Model.ViewModel.SettingsVersion)) return false;
                    return EnmuConstants.IEC61850_MODEL_LN_SPDC_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;

                // The switchgear types are checked with the same pattern as every other type.
                case LogicalNodeType.XCBR:
                    if (!EnmuConstants.IEC61850_MODEL_LN_SUPPORT_XCBR(Model.ViewModel.SettingsVersion)) return false;
                    return EnmuConstants.IEC61850_MODEL_LN_XCBR_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;

                case LogicalNodeType.XSWI:
                    if (!EnmuConstants.IEC61850_MODEL_LN_SUPPORT_XSWI(Model.ViewModel.SettingsVersion)) return false;
                    return EnmuConstants.IEC61850_MODEL_LN_XSWI_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;

                case LogicalNodeType.TCTR:
                    if (!EnmuConstants.IEC61850_MODEL_LN_SUPPORT_TCTR(Model.ViewModel.SettingsVersion)) return false;
                    return EnmuConstants.IEC61850_MODEL_LN_TCTR_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;

                case LogicalNodeType.TVTR:
                    if (!EnmuConstants.IEC61850_MODEL_LN_SUPPORT_TVTR(Model.ViewModel.SettingsVersion)) return false;
                    return EnmuConstants.IEC61850_MODEL_LN_TVTR_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;

                case LogicalNodeType.YEFN:
                    if (!EnmuConstants.IEC61850_MODEL_LN_SUPPORT_YEFN(Model.ViewModel.SettingsVersion)) return false;
                    return EnmuConstants.IEC61850_MODEL_LN_YEFN_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;

                case LogicalNodeType.YLTC:
                    if (!EnmuConstants.IEC61850_MODEL_LN_SUPPORT_YLTC(Model.ViewModel.SettingsVersion)) return false;
                    return EnmuConstants.IEC61850_MODEL_LN_YLTC_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;

                case LogicalNodeType.YPSH:
                    if (!EnmuConstants.IEC61850_MODEL_LN_SUPPORT_YPSH(Model.ViewModel.SettingsVersion)) return false;
                    return EnmuConstants.IEC61850_MODEL_LN_YPSH_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;

                case LogicalNodeType.YPTR:
                    if (!EnmuConstants.IEC61850_MODEL_LN_SUPPORT_YPTR(Model.ViewModel.SettingsVersion)) return false;
                    return EnmuConstants.IEC61850_MODEL_LN_YPTR_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;

                // The Z cases close the switch and use the same lookups as every other type.
                case LogicalNodeType.ZAXN:
                    if (!EnmuConstants.IEC61850_MODEL_LN_SUPPORT_ZAXN(Model.ViewModel.SettingsVersion)) return false;
                    return EnmuConstants.IEC61850_MODEL_LN_ZAXN_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;

                case LogicalNodeType.ZBAT:
                    if (!EnmuConstants.IEC61850_MODEL_LN_SUPPORT_ZBAT(Model.ViewModel.SettingsVersion)) return false;
                    return EnmuConstants.IEC61850_MODEL_LN_ZBAT_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;

                case LogicalNodeType.ZBSH:
                    if (!EnmuConstants.IEC61850_MODEL_LN_SUPPORT_ZBSH(Model.ViewModel.SettingsVersion)) return false;
                    return EnmuConstants.IEC61850_MODEL_LN_ZBSH_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;

                case LogicalNodeType.ZCAB:
                    if (!EnmuConstants.IEC61850_MODEL_LN_SUPPORT_ZCAB(Model.ViewModel.SettingsVersion)) return false;
                    return EnmuConstants.IEC61850_MODEL_LN_ZCAB_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;

                case LogicalNodeType.ZCAP:
                    if (!EnmuConstants.IEC61850_MODEL_LN_SUPPORT_ZCAP(Model.ViewModel.SettingsVersion)) return false;
                    return EnmuConstants.IEC61850_MODEL_LN_ZCAP_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;

                case LogicalNodeType.ZCON:
                    if (!EnmuConstants.IEC61850_MODEL_LN_SUPPORT_ZCON(Model.ViewModel.SettingsVersion)) return false;
                    return EnmuConstants.IEC61850_MODEL_LN_ZCON_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;

                case LogicalNodeType.ZGEN:
                    if (!EnmuConstants.IEC61850_MODEL_LN_SUPPORT_ZGEN(Model.ViewModel.SettingsVersion)) return false;
                    return EnmuConstants.IEC61850_MODEL_LN_ZGEN_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;

                case LogicalNodeType.ZGIL:
                    if (!EnmuConstants.IEC61850_MODEL_LN_SUPPORT_ZGIL(Model.ViewModel.SettingsVersion)) return false;
                    return EnmuConstants.IEC61850_MODEL_LN_ZGIL_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;

                case LogicalNodeType.ZLIN:
                    if (!EnmuConstants.IEC61850_MODEL_LN_SUPPORT_ZLIN(Model.ViewModel.SettingsVersion)) return false;
                    return EnmuConstants.IEC61850_MODEL_LN_ZLIN_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;

                case LogicalNodeType.ZMOT:
                    if (!EnmuConstants.IEC61850_MODEL_LN_SUPPORT_ZMOT(Model.ViewModel.SettingsVersion)) return false;
                    return EnmuConstants.IEC61850_MODEL_LN_ZMOT_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;

                case LogicalNodeType.ZREA:
                    if (!EnmuConstants.IEC61850_MODEL_LN_SUPPORT_ZREA(Model.ViewModel.SettingsVersion)) return false;
                    return EnmuConstants.IEC61850_MODEL_LN_ZREA_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;

                case LogicalNodeType.ZRRC:
                    if (!EnmuConstants.IEC61850_MODEL_LN_SUPPORT_ZRRC(Model.ViewModel.SettingsVersion)) return false;
                    return EnmuConstants.IEC61850_MODEL_LN_ZRRC_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;

                case LogicalNodeType.ZSAR:
                    if (!EnmuConstants.IEC61850_MODEL_LN_SUPPORT_ZSAR(Model.ViewModel.SettingsVersion)) return false;
                    return EnmuConstants.IEC61850_MODEL_LN_ZSAR_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;

                case LogicalNodeType.ZTCF:
                    if (!EnmuConstants.IEC61850_MODEL_LN_SUPPORT_ZTCF(Model.ViewModel.SettingsVersion)) return false;
                    return EnmuConstants.IEC61850_MODEL_LN_ZTCF_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;

                case LogicalNodeType.ZTCR:
                    if (!EnmuConstants.IEC61850_MODEL_LN_SUPPORT_ZTCR(Model.ViewModel.SettingsVersion)) return false;
                    return EnmuConstants.IEC61850_MODEL_LN_ZTCR_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
            }

            // Any type with no case above ends here and is refused.
            return false;
        }

        /// <summary>
        /// Creates a node of the requested type and inserts it directly after the last existing
        /// node of that type, or appends it if there is none. It then refreshes instance IDs, menu
        /// states and the model's attributes node. This method applies no limit of its own, so
        /// callers are expected to have passed CanAddLn first.
        /// </summary>
        private void AddLnCommandFunction(LogicalNodeType ln)
        {
            // Initial value, so that node is definitely assigned on every path through the switch
            // below.
            LogicalNode node = new LLN0(this);

            // Existing children of the same type, in tree order. Each child is cast, so all of
            // them must be LogicalNode.
            var list = Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList();
            // Worked example: with children [LLN0, LPHD, PTOC], adding a PTOC finds the existing
            // PTOC at index 2 and yields 3, which equals Count, so the new node lands at the end.
            // Adding an LPHD instead finds index 1 and yields 2, which places the new LPHD before
            // the PTOC. With no child of that type, the value is -1, which means append.
            int lastIndex = list.Count == 0 ? -1 : Nodes.IndexOf(list.Last()) + 1;

            // Maps the requested type to its class. Each new node receives this device as its
            // parent.
            switch (ln)
            {
                case LogicalNodeType.LPHD: node = new LPHD(this); break;
                case LogicalNodeType.LLN0: node = new LLN0(this); break;

                case LogicalNodeType.PTOC: node = new PTOC(this); break;
                case LogicalNodeType.PTRC: node = new PTRC(this); break;

                case LogicalNodeType.RBRF: node = new RBRF(this); break;
                case LogicalNodeType.CILO: node = new CILO(this); break;
                case LogicalNodeType.CSWI: node = new CSWI(this); break;
                case LogicalNodeType.GGIO: node = new GGIO(this); break;
                case LogicalNodeType.MMTR: node = new MMTR(this); break;
                case LogicalNodeType.MMXN: node = new MMXN(this); break;
                case LogicalNodeType.MMXU: node = new MMXU(this); break;
                case LogicalNodeType.MSQI: node = new MSQI(this); break;
                case LogicalNodeType.XCBR: node = new XCBR(this); break;
                case LogicalNodeType.XSWI: node = new XSWI(this); break;
                case LogicalNodeType.TCTR: node = new TCTR(this); break;
                case LogicalNodeType.TVTR: node = new TVTR(this); break;
                case LogicalNodeType.ZAXN: node = new ZAXN(this); break;
                case LogicalNodeType.ZBAT: node = new ZBAT(this); break;

                default:
                    break;
            }

            // No node of this type exists yet, so the new one goes at the end of the list.
            if (lastIndex < 0)
            {
                Nodes.Add(node);
            }
            else
            {
                // Inserting at lastIndex keeps nodes of one type next to each other. lastIndex can
                // equal Count, and Insert accepts that as an append.
                Nodes.Insert(lastIndex, node);
            }

            // Instance IDs are refreshed on every child, not only the new one, because an insert
            // in the middle moves every node that follows it.
            foreach (var modelNode in Nodes)
            {
                ((LogicalNode)modelNode).UpdateInstanceID();
            }

            // Re-raises CanExecuteChanged on every menu command so the predicates see the new
            // counts. An entry whose type has just reached its maximum becomes disabled here.
            UpdateLnContextMenu();
            // The owning model is notified last, after the new node already sits in Nodes with its
            // refreshed ID.
            Model.Model.UpdateModelAttributesNode(node);
        }
        /// <summary>
        /// Command behind the Remove entry, assigned by InitContextMenu during construction.
        /// </summary>
        public DelegateCommand removeLogicalDeviceCommand { get; set; }

        /// <summary>
        /// Returns true whenever the owning model lists one or more logical devices.
        /// </summary>
        private bool CanRemoveLogicalDevice()
        {
            return Model.Model.ListLogicalDevices.Count >= 1;
        }

        /// <summary>
        /// Removes this device from the model's list first, so the model's context menu update that
        /// follows already sees the list without it.
        /// </summary>
        private void RemoveLogicalDeviceCommandFunction()
        {
            Model.Model.ListLogicalDevices.Remove(this);
            Model.Model.UpdateModelContextMenu();
        }

        #endregion        

        /// <summary>
        /// Depth-first walk over the descendants of one menu item. Each item that holds a command
        /// re-raises CanExecuteChanged, and the walk then descends into that item's own children.
        /// The recursion stops at items that have no children.
        /// </summary>
        public void UpdateSubContextMenu(ContextMenuItem contextMenuItem)
        {
            foreach (ContextMenuItem subMenu in contextMenuItem.Items)
            {
                // Group headers are created without a command, so they are skipped here but still
                // descended into. Any command found must be a DelegateCommand, or the cast throws.
                if (subMenu.Command != null)
                {
                    ((DelegateCommand)subMenu.Command).RaiseCanExecuteChanged();
                }
                // Descends after raising, so an item that has both a command and children has both
                // handled.
                UpdateSubContextMenu(subMenu);
            }
        }

        /// <summary>
        /// Refreshes the enabled state across the whole menu. Each top-level entry (Add, then
        /// Remove) re-raises its own command if it has one, and then its subtree is walked.
        /// AddLnCommandFunction calls this after every insert.
        /// </summary>
        public void UpdateLnContextMenu()
        {
            foreach (ContextMenuItem contextMenuItem in ContextMenuItems)
            {
                // The Add entry is created without a command argument. Its leaves are reached
                // through the recursive walk rather than at this level.
                if (contextMenuItem.Command != null)
                {
                    ((DelegateCommand)contextMenuItem.Command).RaiseCanExecuteChanged();
                }
                // Walks the subtree under each top-level entry, which is how the leaf add commands
                // under Add get refreshed.
                UpdateSubContextMenu(contextMenuItem);
            }
        }
    }
}
