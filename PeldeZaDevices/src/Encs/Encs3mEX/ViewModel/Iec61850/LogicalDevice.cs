/*
 * Models one IEC 61850 logical device as a tree node whose children are its logical nodes, and
 * gives it an Add/Remove context menu. Construction stores the model, adds LLN0 and LPHD children,
 * and only then builds the menu, because each Add item is kept only if CanAddLn allows it.
 * CanAddLn checks the existing children against the overall and per-type limits that
 * Encs3mEXConstants gives for the current settings version. Choosing an item runs
 * AddLnCommandFunction, which creates the node and inserts it beside its same-type siblings. It
 * then refreshes every child's instance ID, re-raises can-execute on all menu commands and hands
 * the node to the owning model.
 */
using PeldeZa.Devices.Encs.Encs3mEX.Model;
using PeldeZa.Properties;
using EnsCommon;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850
{
    /// <summary>
    /// Every entry in Nodes is treated as a LogicalNode. CanAddLn, AddLnCommandFunction and the
    /// instance-ID loop each cast every child to LogicalNode, so adding any other ModelNode subtype
    /// as a child would make those casts throw InvalidCastException. Model, Edition and the
    /// corporate-profile flag are read through the Iec61850Model given to the constructor, so this
    /// object only works while that model, its Common settings and its ViewModel are set.
    /// </summary>
    public class LogicalDevice : ModelNode
    {
        /// <summary>
        /// Set once in the constructor and never reassigned here. Model returns it to the base
        /// class and to every check that reads the settings version or the common settings.
        /// </summary>
        Iec61850Model _model;
        public override Iec61850Model Model => _model;

        /// <summary>
        /// The cast turns the edition selector's sequence index into an EditionEnum value. Index 0
        /// maps to the member whose numeric value is 0, index 1 to value 1, and so on, so the order
        /// of the edition choices must match the enum's numbering. The value is read on every
        /// access, so it follows later changes of the selection.
        /// </summary>
        public override EditionEnum Edition => (EditionEnum)Model.Common.Edition.SeqIndex;

        /// <summary>
        /// True only when both parts hold: the node supports the corporate profile, and the common
        /// settings currently have it switched on. For example, support true with the setting off
        /// gives false. It is worked out on every read and not cached.
        /// </summary>
        public override bool IsCorporateProfileEnable { get { return IsSupportCorporateProfile && Model.Common.IsCorporateProfile; } }

        /// <summary>
        /// Maximum name length in characters, applied by the Name setter after validation.
        /// </summary>
        const int MaxLDName = 32;

        public override TypeNode Type => TypeNode.LogicalDevice;

        /// <summary>
        /// A logical device has no functional constraint of its own, so it reports None to the
        /// shared node code.
        /// </summary>
        public override TypeFunctionalConstrain TypeFC => TypeFunctionalConstrain.None;

        /// <summary>
        /// Fixed at false, so this node is never offered as checkable, whatever its children
        /// report.
        /// </summary>
        public override bool IsCheckable => false;

        /// <summary>
        /// Backing store for Name. It is null until Name is first assigned, and afterwards holds
        /// only the validated and truncated text.
        /// </summary>
        string _name;
        /// <summary>
        /// Setting the name runs three steps in order. The value goes through the device-specific
        /// LD-name validator, the result is cut to at most MaxLDName characters, and UpdateName is
        /// called once the stored text is final.
        /// </summary>
        public override string Name
        {
            get
            {
                return _name;
            }
            set
            {
                // Validation runs before truncation so that the length cap applies to the text
                // that is actually stored. The validator must return a non-null string, because
                // its Length is read on the next line.
                _name = Encs3mEXFeatures.Iec61850_Validation_LdName(value);
                // Example: a validated name of 40 characters keeps characters 0 to 31 and drops
                // the last 8. A name of exactly 32 characters is left unchanged, because the test
                // is strictly greater than.
                if (_name.Length > MaxLDName)
                    _name = _name.Substring(0, MaxLDName);
                // Called only after _name holds its final value, so whatever UpdateName derives
                // from the name never sees the untruncated input.
                UpdateName();
            }
        }

        /// <summary>
        /// Always Visible, so the Add and Remove items built in InitContextMenu are offered for
        /// every logical device.
        /// </summary>
        public override Visibility ContextMenuItemsVisibility => Visibility.Visible;

        /// <summary>
        /// The order inside the body matters. _model must be set before InitContextMenu, because
        /// CanAddLn reads Model.ViewModel.SettingsVersion while the menu is built. InitNodes must
        /// run before the menu is built, so the two default children already count toward the LLN0,
        /// LPHD and overall logical-node limits when each Add item is kept or dropped.
        /// </summary>
        public LogicalDevice(Iec61850Model model) : base(null, "LogicalDevice")
        {
            _model = model;
            // New logical devices start enabled.
            Enable = true;
            InitNodes();
            InitContextMenu();
        }

        /// <summary>
        /// Adds the two default children: LLN0 at position 0 and LPHD at position 1. A later LLN0
        /// or LPHD is inserted right after the existing one of its type; for example, a second LPHD
        /// goes to position 2 and pushes everything after it down by one.
        /// </summary>
        void InitNodes()
        {
            Nodes.Add(new LLN0(this));
            Nodes.Add(new LPHD(this));
        }

        /// <summary>
        /// Builds the menu once per instance. An item is added only if CanAddLn is true at this
        /// moment, and its command's can-execute predicate runs CanAddLn again each time it is
        /// re-queried. A type that is unsupported or already at its limit when the device is built
        /// never gets an item. A type that reaches its limit later keeps its item, but its command
        /// reports that it cannot execute.
        /// </summary>
        void InitContextMenu()
        {
            //Add LN
            ContextMenuItem contextMenuItemAdd = new ContextMenuItem(Localization.Add);

            //Add Logical Node
            ContextMenuItem contextMenuLNSystem = new ContextMenuItem("L - System");
            if (CanAddLn(LogicalNodeType.LPHD))
                contextMenuLNSystem.Items.Add(new ContextMenuItem("LPHD - Physical device information", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.LPHD), p => CanAddLn(LogicalNodeType.LPHD))));
            if (CanAddLn(LogicalNodeType.LLN0))
                contextMenuLNSystem.Items.Add(new ContextMenuItem("LLN0 - Physical device information", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.LLN0), p => CanAddLn(LogicalNodeType.LLN0))));

            // Protection group with 28 candidate types, all starting with the group's letter P.
            // Items appear in the order they are added here, which is not strictly alphabetical;
            // for example, PUPF comes before PTUF. A new protection type belongs in this block and
            // needs a matching case in CanAddLn, or it is always refused.
            ContextMenuItem contextMenuLNProtection = new ContextMenuItem("P - Protection functions");
            // Each entry pairs a label with a DelegateCommand. Its execute action ignores its
            // argument and adds this exact type, and its can-execute predicate ignores its
            // parameter and re-checks the same type. The if test, the label, the action and the
            // predicate must therefore all name the same LogicalNodeType whenever a line is edited
            // or copied.
            if (CanAddLn(LogicalNodeType.PDIF))
                contextMenuLNProtection.Items.Add(new ContextMenuItem("PDIF - Differential", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.PDIF), p => CanAddLn(LogicalNodeType.PDIF))));
            if (CanAddLn(LogicalNodeType.PDIR))
                contextMenuLNProtection.Items.Add(new ContextMenuItem("PDIR - Direction comparison", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.PDIR), p => CanAddLn(LogicalNodeType.PDIR))));
            if (CanAddLn(LogicalNodeType.PDIS))
                contextMenuLNProtection.Items.Add(new ContextMenuItem("PDIS - Distance", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.PDIS), p => CanAddLn(LogicalNodeType.PDIS))));
            if (CanAddLn(LogicalNodeType.PDOP))
                contextMenuLNProtection.Items.Add(new ContextMenuItem("PDOP - Directional overpower", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.PDOP), p => CanAddLn(LogicalNodeType.PDOP))));
            if (CanAddLn(LogicalNodeType.PDUP))
                contextMenuLNProtection.Items.Add(new ContextMenuItem("PDUP - Directional underpower", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.PDUP), p => CanAddLn(LogicalNodeType.PDUP))));
            if (CanAddLn(LogicalNodeType.PFRC))
                contextMenuLNProtection.Items.Add(new ContextMenuItem("PFRC - Rate of change of frequency", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.PFRC), p => CanAddLn(LogicalNodeType.PFRC))));
            if (CanAddLn(LogicalNodeType.PHAR))
                contextMenuLNProtection.Items.Add(new ContextMenuItem("PHAR - Harmonic restraint", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.PHAR), p => CanAddLn(LogicalNodeType.PHAR))));
            if (CanAddLn(LogicalNodeType.PHIZ))
                contextMenuLNProtection.Items.Add(new ContextMenuItem("PHIZ - Ground detector", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.PHIZ), p => CanAddLn(LogicalNodeType.PHIZ))));
            if (CanAddLn(LogicalNodeType.PIOC))
                contextMenuLNProtection.Items.Add(new ContextMenuItem("PIOC - Instantaneous overcurrent", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.PIOC), p => CanAddLn(LogicalNodeType.PIOC))));
            if (CanAddLn(LogicalNodeType.PMRI))
                contextMenuLNProtection.Items.Add(new ContextMenuItem("PMRI - Motor restart inhibition", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.PMRI), p => CanAddLn(LogicalNodeType.PMRI))));
            if (CanAddLn(LogicalNodeType.PMSS))
                contextMenuLNProtection.Items.Add(new ContextMenuItem("PMSS - Motor starting time supervision", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.PMSS), p => CanAddLn(LogicalNodeType.PMSS))));
            if (CanAddLn(LogicalNodeType.POPF))
                contextMenuLNProtection.Items.Add(new ContextMenuItem("POPF - Over power factor", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.POPF), p => CanAddLn(LogicalNodeType.POPF))));
            if (CanAddLn(LogicalNodeType.PPAM))
                contextMenuLNProtection.Items.Add(new ContextMenuItem("PPAM - Phase angle measuring", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.PPAM), p => CanAddLn(LogicalNodeType.PPAM))));
            if (CanAddLn(LogicalNodeType.PSCH))
                contextMenuLNProtection.Items.Add(new ContextMenuItem("PSCH - Protection scheme", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.PSCH), p => CanAddLn(LogicalNodeType.PSCH))));
            if (CanAddLn(LogicalNodeType.PSDE))
                contextMenuLNProtection.Items.Add(new ContextMenuItem("PSDE - Sensitive directional earthfault", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.PSDE), p => CanAddLn(LogicalNodeType.PSDE))));
            if (CanAddLn(LogicalNodeType.PTEF))
                contextMenuLNProtection.Items.Add(new ContextMenuItem("PTEF - Transient earth fault", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.PTEF), p => CanAddLn(LogicalNodeType.PTEF))));
            if (CanAddLn(LogicalNodeType.PTOC))
                contextMenuLNProtection.Items.Add(new ContextMenuItem("PTOC - Time overcurrent", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.PTOC), p => CanAddLn(LogicalNodeType.PTOC))));
            if (CanAddLn(LogicalNodeType.PTOF))
                contextMenuLNProtection.Items.Add(new ContextMenuItem("PTOF - Overfrequency", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.PTOF), p => CanAddLn(LogicalNodeType.PTOF))));
            if (CanAddLn(LogicalNodeType.PTOV))
                contextMenuLNProtection.Items.Add(new ContextMenuItem("PTOV - Overvoltage", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.PTOV), p => CanAddLn(LogicalNodeType.PTOV))));
            if (CanAddLn(LogicalNodeType.PTRC))
                contextMenuLNProtection.Items.Add(new ContextMenuItem("PTRC - Protection trip conditioning", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.PTRC), p => CanAddLn(LogicalNodeType.PTRC))));
            if (CanAddLn(LogicalNodeType.PTTR))
                contextMenuLNProtection.Items.Add(new ContextMenuItem("PTTR - Thermal overload", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.PTTR), p => CanAddLn(LogicalNodeType.PTTR))));
            if (CanAddLn(LogicalNodeType.PTUC))
                contextMenuLNProtection.Items.Add(new ContextMenuItem("PTUC - Undercurrent", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.PTUC), p => CanAddLn(LogicalNodeType.PTUC))));
            if (CanAddLn(LogicalNodeType.PTUV))
                contextMenuLNProtection.Items.Add(new ContextMenuItem("PTUV - Undervoltage", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.PTUV), p => CanAddLn(LogicalNodeType.PTUV))));
            if (CanAddLn(LogicalNodeType.PUPF))
                contextMenuLNProtection.Items.Add(new ContextMenuItem("PUPF - Underpower factor", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.PUPF), p => CanAddLn(LogicalNodeType.PUPF))));
            if (CanAddLn(LogicalNodeType.PTUF))
                contextMenuLNProtection.Items.Add(new ContextMenuItem("PTUF - Underfrequency", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.PTUF), p => CanAddLn(LogicalNodeType.PTUF))));
            if (CanAddLn(LogicalNodeType.PVOC))
                contextMenuLNProtection.Items.Add(new ContextMenuItem("PVOC - Voltage controlled time overcurrent", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.PVOC), p => CanAddLn(LogicalNodeType.PVOC))));
            if (CanAddLn(LogicalNodeType.PVPH))
                contextMenuLNProtection.Items.Add(new ContextMenuItem("PVPH - Volts per Hz", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.PVPH), p => CanAddLn(LogicalNodeType.PVPH))));
            if (CanAddLn(LogicalNodeType.PZSU))
                contextMenuLNProtection.Items.Add(new ContextMenuItem("PZSU - Zero speed or underspeed", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.PZSU), p => CanAddLn(LogicalNodeType.PZSU))));

            // Protection-related group with 10 candidate types, all starting with R, each gated
            // the same way as the protection entries. In AddLnCommandFunction, RBRF is created
            // with its own RBRF class.
            ContextMenuItem contextMenuLNProtectionRelated = new ContextMenuItem("R - Protection related functions");
            if (CanAddLn(LogicalNodeType.RDRE))
                contextMenuLNProtectionRelated.Items.Add(new ContextMenuItem("RDRE - Disturbance recorder function", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.RDRE), p => CanAddLn(LogicalNodeType.RDRE))));
            if (CanAddLn(LogicalNodeType.RADR))
                contextMenuLNProtectionRelated.Items.Add(new ContextMenuItem("RADR - Disturbance recorder channel analogue", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.RADR), p => CanAddLn(LogicalNodeType.RADR))));
            if (CanAddLn(LogicalNodeType.RBDR))
                contextMenuLNProtectionRelated.Items.Add(new ContextMenuItem("RBDR - Disturbance recorder channel binary", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.RBDR), p => CanAddLn(LogicalNodeType.RBDR))));
            if (CanAddLn(LogicalNodeType.RDRS))
                contextMenuLNProtectionRelated.Items.Add(new ContextMenuItem("RDRS - Disturbance record handling", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.RDRS), p => CanAddLn(LogicalNodeType.RDRS))));
            if (CanAddLn(LogicalNodeType.RBRF))
                contextMenuLNProtectionRelated.Items.Add(new ContextMenuItem("RBRF - Breaker failure", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.RBRF), p => CanAddLn(LogicalNodeType.RBRF))));
            if (CanAddLn(LogicalNodeType.RDIR))
                contextMenuLNProtectionRelated.Items.Add(new ContextMenuItem("RDIR - Directional element", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.RDIR), p => CanAddLn(LogicalNodeType.RDIR))));
            if (CanAddLn(LogicalNodeType.RFLO))
                contextMenuLNProtectionRelated.Items.Add(new ContextMenuItem("RFLO - Fault locator", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.RFLO), p => CanAddLn(LogicalNodeType.RFLO))));
            if (CanAddLn(LogicalNodeType.RPSB))
                contextMenuLNProtectionRelated.Items.Add(new ContextMenuItem("RPSB - Power swing detection/blocking", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.RPSB), p => CanAddLn(LogicalNodeType.RPSB))));
            if (CanAddLn(LogicalNodeType.RREC))
                contextMenuLNProtectionRelated.Items.Add(new ContextMenuItem("RREC - Autoreclosing", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.RREC), p => CanAddLn(LogicalNodeType.RREC))));
            if (CanAddLn(LogicalNodeType.RSYN))
                contextMenuLNProtectionRelated.Items.Add(new ContextMenuItem("RSYN - Synchronism-check or synchronising", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.RSYN), p => CanAddLn(LogicalNodeType.RSYN))));

            // Control group with 5 candidate types starting with C. AddLnCommandFunction creates
            // CILO with the CILO class and CSWI with SwitchController.
            ContextMenuItem contextMenuLNControl = new ContextMenuItem("C - Control");
            if (CanAddLn(LogicalNodeType.CALH))
                contextMenuLNControl.Items.Add(new ContextMenuItem("CALH - Alarm handling", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.CALH), p => CanAddLn(LogicalNodeType.CALH))));
            if (CanAddLn(LogicalNodeType.CCGR))
                contextMenuLNControl.Items.Add(new ContextMenuItem("CCGR - Cooling group control", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.CCGR), p => CanAddLn(LogicalNodeType.CCGR))));
            if (CanAddLn(LogicalNodeType.CILO))
                contextMenuLNControl.Items.Add(new ContextMenuItem("CILO - Interlocking", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.CILO), p => CanAddLn(LogicalNodeType.CILO))));
            if (CanAddLn(LogicalNodeType.CPOW))
                contextMenuLNControl.Items.Add(new ContextMenuItem("CPOW - Point-on-wave switching", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.CPOW), p => CanAddLn(LogicalNodeType.CPOW))));
            if (CanAddLn(LogicalNodeType.CSWI))
                contextMenuLNControl.Items.Add(new ContextMenuItem("CSWI - Switch controller", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.CSWI), p => CanAddLn(LogicalNodeType.CSWI))));

            // Generic group with 3 candidate types starting with G. In AddLnCommandFunction, GGIO
            // has its own case and is created as a GGIO.
            ContextMenuItem contextMenuLNGeneric = new ContextMenuItem("G - Generic references");
            if (CanAddLn(LogicalNodeType.GAPC))
                contextMenuLNGeneric.Items.Add(new ContextMenuItem("GAPC - Generic automatic process control", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.GAPC), p => CanAddLn(LogicalNodeType.GAPC))));
            if (CanAddLn(LogicalNodeType.GGIO))
                contextMenuLNGeneric.Items.Add(new ContextMenuItem("GGIO - Generic process I/O", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.GGIO), p => CanAddLn(LogicalNodeType.GGIO))));
            if (CanAddLn(LogicalNodeType.GSAL))
                contextMenuLNGeneric.Items.Add(new ContextMenuItem("GSAL - Generic security application", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.GSAL), p => CanAddLn(LogicalNodeType.GSAL))));

            // Interfacing and archiving group with 4 candidate types starting with I. Each one is
            // shown only if its own support flag and per-type maximum allow it when the device is
            // built.
            ContextMenuItem contextMenuLNInterfacingAndArchiving = new ContextMenuItem("I - Interfacing and archiving");
            if (CanAddLn(LogicalNodeType.IARC))
                contextMenuLNInterfacingAndArchiving.Items.Add(new ContextMenuItem("IARC - Archiving", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.IARC), p => CanAddLn(LogicalNodeType.IARC))));
            if (CanAddLn(LogicalNodeType.IHMI))
                contextMenuLNInterfacingAndArchiving.Items.Add(new ContextMenuItem("IHMI - Human machine interface", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.IHMI), p => CanAddLn(LogicalNodeType.IHMI))));
            if (CanAddLn(LogicalNodeType.ITCI))
                contextMenuLNInterfacingAndArchiving.Items.Add(new ContextMenuItem("ITCI - Telecontrol interface", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.ITCI), p => CanAddLn(LogicalNodeType.ITCI))));
            if (CanAddLn(LogicalNodeType.ITMI))
                contextMenuLNInterfacingAndArchiving.Items.Add(new ContextMenuItem("ITMI - Telemonitoring interface", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.ITMI), p => CanAddLn(LogicalNodeType.ITMI))));

            // Automatic control group with 4 candidate types starting with A. The submenu is
            // dropped entirely if none of the four passes CanAddLn when the device is built.
            ContextMenuItem contextMenuLNAutomaticControl = new ContextMenuItem("A - Automatic control");
            if (CanAddLn(LogicalNodeType.ANCR))
                contextMenuLNAutomaticControl.Items.Add(new ContextMenuItem("ANCR - Neutral current regulator", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.ANCR), p => CanAddLn(LogicalNodeType.ANCR))));
            if (CanAddLn(LogicalNodeType.ARCO))
                contextMenuLNAutomaticControl.Items.Add(new ContextMenuItem("ARCO - Reactive power control", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.ARCO), p => CanAddLn(LogicalNodeType.ARCO))));
            if (CanAddLn(LogicalNodeType.ATCC))
                contextMenuLNAutomaticControl.Items.Add(new ContextMenuItem("ATCC - Automatic tap changer controller", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.ATCC), p => CanAddLn(LogicalNodeType.ATCC))));
            if (CanAddLn(LogicalNodeType.AVCO))
                contextMenuLNAutomaticControl.Items.Add(new ContextMenuItem("AVCO - Voltage controlName", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.AVCO), p => CanAddLn(LogicalNodeType.AVCO))));

            // Metering and measurement group with 8 candidate types starting with M.
            // AddLnCommandFunction creates MMTR as MeterLogic and MMXN, MMXU and MSQI with classes
            // of the same names.
            ContextMenuItem contextMenuLNMeteringAndMeasurement = new ContextMenuItem("M - Metering and measurement");
            if (CanAddLn(LogicalNodeType.MDIF))
                contextMenuLNMeteringAndMeasurement.Items.Add(new ContextMenuItem("MDIF - Differential measurements", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.MDIF), p => CanAddLn(LogicalNodeType.MDIF))));
            if (CanAddLn(LogicalNodeType.MHAI))
                contextMenuLNMeteringAndMeasurement.Items.Add(new ContextMenuItem("MHAI - Harmonics or interharmonics", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.MHAI), p => CanAddLn(LogicalNodeType.MHAI))));
            if (CanAddLn(LogicalNodeType.MHAN))
                contextMenuLNMeteringAndMeasurement.Items.Add(new ContextMenuItem("MHAN - Non phase related harmonics or interharmonics", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.MHAN), p => CanAddLn(LogicalNodeType.MHAN))));
            if (CanAddLn(LogicalNodeType.MMTR))
                contextMenuLNMeteringAndMeasurement.Items.Add(new ContextMenuItem("MMTR - Metering", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.MMTR), p => CanAddLn(LogicalNodeType.MMTR))));
            if (CanAddLn(LogicalNodeType.MMXN))
                contextMenuLNMeteringAndMeasurement.Items.Add(new ContextMenuItem("MMXN - Non phase related Measurement", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.MMXN), p => CanAddLn(LogicalNodeType.MMXN))));
            if (CanAddLn(LogicalNodeType.MMXU))
                contextMenuLNMeteringAndMeasurement.Items.Add(new ContextMenuItem("MMXU - Measurement", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.MMXU), p => CanAddLn(LogicalNodeType.MMXU))));
            if (CanAddLn(LogicalNodeType.MSQI))
                contextMenuLNMeteringAndMeasurement.Items.Add(new ContextMenuItem("MSQI - Sequence and imbalance", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.MSQI), p => CanAddLn(LogicalNodeType.MSQI))));
            if (CanAddLn(LogicalNodeType.MSTA))
                contextMenuLNMeteringAndMeasurement.Items.Add(new ContextMenuItem("MSTA - Metering Statistics", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.MSTA), p => CanAddLn(LogicalNodeType.MSTA))));

            // Sensors and monitoring group with 4 candidate types starting with S, gated per type
            // like the other groups.
            ContextMenuItem contextMenuLNSensorsAndMonitoring = new ContextMenuItem("S - Sensors and monitoring");
            if (CanAddLn(LogicalNodeType.SARC))
                contextMenuLNSensorsAndMonitoring.Items.Add(new ContextMenuItem("SARC - Monitoring and diagnostics for arcs", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.SARC), p => CanAddLn(LogicalNodeType.SARC))));
            if (CanAddLn(LogicalNodeType.SIMG))
                contextMenuLNSensorsAndMonitoring.Items.Add(new ContextMenuItem("SIMG - Insulation medium supervision(gas)", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.SIMG), p => CanAddLn(LogicalNodeType.SIMG))));
            if (CanAddLn(LogicalNodeType.SIML))
                contextMenuLNSensorsAndMonitoring.Items.Add(new ContextMenuItem("SIML - Insulation medium supervision(liquid)", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.SIML), p => CanAddLn(LogicalNodeType.SIML))));
            if (CanAddLn(LogicalNodeType.SPDC))
                contextMenuLNSensorsAndMonitoring.Items.Add(new ContextMenuItem("SPDC - Monitoring and diagnostics for partial discharges", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.SPDC), p => CanAddLn(LogicalNodeType.SPDC))));

            // Switchgear group with 2 candidate types. AddLnCommandFunction creates XCBR as
            // CircuitBreakerLogic and XSWI as CircuitSwitchLogic.
            ContextMenuItem contextMenuLNSwitchgear = new ContextMenuItem("X - Switchgear");
            if (CanAddLn(LogicalNodeType.XCBR))
                contextMenuLNSwitchgear.Items.Add(new ContextMenuItem("XCBR - Circuit breaker", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.XCBR), p => CanAddLn(LogicalNodeType.XCBR))));
            if (CanAddLn(LogicalNodeType.XSWI))
                contextMenuLNSwitchgear.Items.Add(new ContextMenuItem("XSWI - Circuit switch", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.XSWI), p => CanAddLn(LogicalNodeType.XSWI))));

            // Instrument transformer group with 2 candidate types. TCTR is created as TCTR and
            // TVTR as VoltageTransformerLogic.
            ContextMenuItem contextMenuLNInstrumentTransformers = new ContextMenuItem("T - Instrument transformers");
            if (CanAddLn(LogicalNodeType.TCTR))
                contextMenuLNInstrumentTransformers.Items.Add(new ContextMenuItem("TCTR - Current transformer", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.TCTR), p => CanAddLn(LogicalNodeType.TCTR))));
            if (CanAddLn(LogicalNodeType.TVTR))
                contextMenuLNInstrumentTransformers.Items.Add(new ContextMenuItem("TVTR - Voltage transformer", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.TVTR), p => CanAddLn(LogicalNodeType.TVTR))));

            // Power transformer group with 4 candidate types starting with Y. Each keeps its own
            // count, so YLTC children do not use up the YPTR limit.
            ContextMenuItem contextMenuLNPowerTransformers = new ContextMenuItem("Y - Power transformers");
            if (CanAddLn(LogicalNodeType.YEFN))
                contextMenuLNPowerTransformers.Items.Add(new ContextMenuItem("YEFN - Earth fault neutralizer(Petersen coil)", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.YEFN), p => CanAddLn(LogicalNodeType.YEFN))));
            if (CanAddLn(LogicalNodeType.YLTC))
                contextMenuLNPowerTransformers.Items.Add(new ContextMenuItem("YLTC - Tap changer", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.YLTC), p => CanAddLn(LogicalNodeType.YLTC))));
            if (CanAddLn(LogicalNodeType.YPSH))
                contextMenuLNPowerTransformers.Items.Add(new ContextMenuItem("YPSH - Power shunt", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.YPSH), p => CanAddLn(LogicalNodeType.YPSH))));
            if (CanAddLn(LogicalNodeType.YPTR))
                contextMenuLNPowerTransformers.Items.Add(new ContextMenuItem("YPTR - Power transformer", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.YPTR), p => CanAddLn(LogicalNodeType.YPTR))));

            // Further power system equipment group with 15 candidate types starting with Z, the
            // largest group after protection. AddLnCommandFunction creates ZAXN and ZBAT with
            // classes of the same names.
            ContextMenuItem contextMenuLNFurtherPowerSystemEquipment = new ContextMenuItem("Z - Further power system equipment");
            if (CanAddLn(LogicalNodeType.ZAXN))
                contextMenuLNFurtherPowerSystemEquipment.Items.Add(new ContextMenuItem("ZAXN - Auxiliary network", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.ZAXN), p => CanAddLn(LogicalNodeType.ZAXN))));
            if (CanAddLn(LogicalNodeType.ZBAT))
                contextMenuLNFurtherPowerSystemEquipment.Items.Add(new ContextMenuItem("ZBAT - Battery", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.ZBAT), p => CanAddLn(LogicalNodeType.ZBAT))));
            if (CanAddLn(LogicalNodeType.ZBSH))
                contextMenuLNFurtherPowerSystemEquipment.Items.Add(new ContextMenuItem("ZBSH - Bushing", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.ZBSH), p => CanAddLn(LogicalNodeType.ZBSH))));
            if (CanAddLn(LogicalNodeType.ZCAB))
                contextMenuLNFurtherPowerSystemEquipment.Items.Add(new ContextMenuItem("ZCAB - Power cable", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.ZCAB), p => CanAddLn(LogicalNodeType.ZCAB))));
            if (CanAddLn(LogicalNodeType.ZCAP))
                contextMenuLNFurtherPowerSystemEquipment.Items.Add(new ContextMenuItem("ZCAP - Capacitor bank", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.ZCAP), p => CanAddLn(LogicalNodeType.ZCAP))));
            if (CanAddLn(LogicalNodeType.ZCON))
                contextMenuLNFurtherPowerSystemEquipment.Items.Add(new ContextMenuItem("ZCON - Converter", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.ZCON), p => CanAddLn(LogicalNodeType.ZCON))));
            if (CanAddLn(LogicalNodeType.ZGEN))
                contextMenuLNFurtherPowerSystemEquipment.Items.Add(new ContextMenuItem("ZGEN - Generator", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.ZGEN), p => CanAddLn(LogicalNodeType.ZGEN))));
            if (CanAddLn(LogicalNodeType.ZGIL))
                contextMenuLNFurtherPowerSystemEquipment.Items.Add(new ContextMenuItem("ZGIL - Gas insulated line", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.ZGIL), p => CanAddLn(LogicalNodeType.ZGIL))));
            if (CanAddLn(LogicalNodeType.ZLIN))
                contextMenuLNFurtherPowerSystemEquipment.Items.Add(new ContextMenuItem("ZLIN - Power overhead line", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.ZLIN), p => CanAddLn(LogicalNodeType.ZLIN))));
            if (CanAddLn(LogicalNodeType.ZMOT))
                contextMenuLNFurtherPowerSystemEquipment.Items.Add(new ContextMenuItem("ZMOT - Motor", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.ZMOT), p => CanAddLn(LogicalNodeType.ZMOT))));
            if (CanAddLn(LogicalNodeType.ZREA))
                contextMenuLNFurtherPowerSystemEquipment.Items.Add(new ContextMenuItem("ZREA - Reactor", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.ZREA), p => CanAddLn(LogicalNodeType.ZREA))));
            if (CanAddLn(LogicalNodeType.ZRRC))
                contextMenuLNFurtherPowerSystemEquipment.Items.Add(new ContextMenuItem("ZRRC - Rotating reactive component", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.ZRRC), p => CanAddLn(LogicalNodeType.ZRRC))));
            if (CanAddLn(LogicalNodeType.ZSAR))
                contextMenuLNFurtherPowerSystemEquipment.Items.Add(new ContextMenuItem("ZSAR - Surge arrestor", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.ZSAR), p => CanAddLn(LogicalNodeType.ZSAR))));
            if (CanAddLn(LogicalNodeType.ZTCF))
                contextMenuLNFurtherPowerSystemEquipment.Items.Add(new ContextMenuItem("ZTCF - Thyristor controlled frequency converter", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.ZTCF), p => CanAddLn(LogicalNodeType.ZTCF))));
            if (CanAddLn(LogicalNodeType.ZTCR))
                contextMenuLNFurtherPowerSystemEquipment.Items.Add(new ContextMenuItem("ZTCR - Thyristor controlled reactive component", new DelegateCommand(a => AddLnCommandFunction(LogicalNodeType.ZTCR), p => CanAddLn(LogicalNodeType.ZTCR))));
            // Category submenus are attached in this fixed order, and only those holding at least
            // one item. A category whose types are all unsupported or at their limits when the
            // device is built is left out of the Add menu. This is decided once, so a dropped
            // category does not come back later even if its limits change.
            if (contextMenuLNProtection.Items.Count > 0)
                contextMenuItemAdd.Items.Add(contextMenuLNProtection);
            if (contextMenuLNProtectionRelated.Items.Count > 0)
                contextMenuItemAdd.Items.Add(contextMenuLNProtectionRelated);
            if (contextMenuLNControl.Items.Count > 0)
                contextMenuItemAdd.Items.Add(contextMenuLNControl);
            if (contextMenuLNGeneric.Items.Count > 0)
                contextMenuItemAdd.Items.Add(contextMenuLNGeneric);
            if (contextMenuLNInterfacingAndArchiving.Items.Count > 0)
                contextMenuItemAdd.Items.Add(contextMenuLNInterfacingAndArchiving);
            if (contextMenuLNAutomaticControl.Items.Count > 0)
                contextMenuItemAdd.Items.Add(contextMenuLNAutomaticControl);
            if (contextMenuLNMeteringAndMeasurement.Items.Count > 0)
                contextMenuItemAdd.Items.Add(contextMenuLNMeteringAndMeasurement);
            if (contextMenuLNSensorsAndMonitoring.Items.Count > 0)
                contextMenuItemAdd.Items.Add(contextMenuLNSensorsAndMonitoring);
            if (contextMenuLNSwitchgear.Items.Count > 0)
                contextMenuItemAdd.Items.Add(contextMenuLNSwitchgear);
            if (contextMenuLNInstrumentTransformers.Items.Count > 0)
                contextMenuItemAdd.Items.Add(contextMenuLNInstrumentTransformers);
            if (contextMenuLNPowerTransformers.Items.Count > 0)
                contextMenuItemAdd.Items.Add(contextMenuLNPowerTransformers);
            if (contextMenuLNFurtherPowerSystemEquipment.Items.Count > 0)
                contextMenuItemAdd.Items.Add(contextMenuLNFurtherPowerSystemEquipment);

            //Remove LD
            removeLogicalDeviceCommand = new DelegateCommand(a => RemoveLogicalDeviceCommandFunction(),
                                                  p => CanRemoveLogicalDevice());
            // The Remove item uses the command stored in removeLogicalDeviceCommand just above, so
            // whether it is enabled comes from CanRemoveLogicalDevice.
            ContextMenuItem contextMenuItemRemove = new ContextMenuItem(Localization.Remove, removeLogicalDeviceCommand);

            // Replaces ContextMenuItems with exactly two top-level entries: Add first and Remove
            // second. Add is included even when none of its category submenus was attached.
            // UpdateLnContextMenu later walks this same list.
            ContextMenuItems = new List<ContextMenuItem> { contextMenuItemAdd, contextMenuItemRemove };
        }

        #region LN
        /// <summary>
        /// Decides whether one more logical node of the given type may be added. It is used twice
        /// for each type: once while the menu is built, to decide whether the item exists, and
        /// afterwards as that item's can-execute predicate. All limits are looked up from
        /// Encs3mEXConstants with the current settings version on each call, so the answer follows
        /// a change of version.
        /// </summary>
        bool CanAddLn(LogicalNodeType ln)
        {
            // The overall cap is checked first. Once the number of children reaches the version's
            // maximum logical-node count, every type is refused, including LLN0 and LPHD. For
            // example, with a maximum of 10 and 10 children present, false is returned before the
            // switch is reached.
            if (Nodes.Count >= Encs3mEXConstants.IEC61850_MAX_LN_COUNT(Model.ViewModel.SettingsVersion)) return false;

            // Every case has the same shape: the type must be supported for this settings version,
            // and its per-type maximum must be strictly greater than the number of children
            // already of that type. The && short-circuits, so children are only counted for
            // supported types.
            switch (ln)
            {
                // Example: with an LPHD maximum of 2 and the one LPHD the constructor created, 2 >
                // 1 allows one more; after it is added, 2 > 2 is false. With a maximum of 1, the
                // default LPHD already takes the only slot.
                case LogicalNodeType.LPHD: return Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_LPHD(Model.ViewModel.SettingsVersion) && Encs3mEXConstants.IEC61850_MODEL_LN_LPHD_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                // The constructor's LLN0 is counted here as well, so another LLN0 can only be
                // added when the version's LLN0 maximum is at least 2.
                case LogicalNodeType.LLN0: return Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_LLN0(Model.ViewModel.SettingsVersion) && Encs3mEXConstants.IEC61850_MODEL_LN_LLN0_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                
                // Protection types. Each child is cast to LogicalNode and filtered by LnType, so
                // the count covers only children of exactly this type. Children of other types
                // count only toward the overall cap, not toward this type's maximum.
                case LogicalNodeType.PDIF: return Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_PDIF(Model.ViewModel.SettingsVersion) && Encs3mEXConstants.IEC61850_MODEL_LN_PDIF_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.PDIR: return Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_PDIR(Model.ViewModel.SettingsVersion) && Encs3mEXConstants.IEC61850_MODEL_LN_PDIR_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.PDIS: return Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_PDIS(Model.ViewModel.SettingsVersion) && Encs3mEXConstants.IEC61850_MODEL_LN_PDIS_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.PDOP: return Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_PDOP(Model.ViewModel.SettingsVersion) && Encs3mEXConstants.IEC61850_MODEL_LN_PDOP_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.PDUP: return Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_PDUP(Model.ViewModel.SettingsVersion) && Encs3mEXConstants.IEC61850_MODEL_LN_PDUP_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.PFRC: return Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_PFRC(Model.ViewModel.SettingsVersion) && Encs3mEXConstants.IEC61850_MODEL_LN_PFRC_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.PHAR: return Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_PHAR(Model.ViewModel.SettingsVersion) && Encs3mEXConstants.IEC61850_MODEL_LN_PHAR_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.PHIZ: return Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_PHIZ(Model.ViewModel.SettingsVersion) && Encs3mEXConstants.IEC61850_MODEL_LN_PHIZ_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.PIOC: return Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_PIOC(Model.ViewModel.SettingsVersion) && Encs3mEXConstants.IEC61850_MODEL_LN_PIOC_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.PMRI: return Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_PMRI(Model.ViewModel.SettingsVersion) && Encs3mEXConstants.IEC61850_MODEL_LN_PMRI_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.PMSS: return Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_PMSS(Model.ViewModel.SettingsVersion) && Encs3mEXConstants.IEC61850_MODEL_LN_PMSS_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.POPF: return Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_POPF(Model.ViewModel.SettingsVersion) && Encs3mEXConstants.IEC61850_MODEL_LN_POPF_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.PPAM: return Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_PPAM(Model.ViewModel.SettingsVersion) && Encs3mEXConstants.IEC61850_MODEL_LN_PPAM_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.PSCH: return Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_PSCH(Model.ViewModel.SettingsVersion) && Encs3mEXConstants.IEC61850_MODEL_LN_PSCH_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.PSDE: return Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_PSDE(Model.ViewModel.SettingsVersion) && Encs3mEXConstants.IEC61850_MODEL_LN_PSDE_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.PTEF: return Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_PTEF(Model.ViewModel.SettingsVersion) && Encs3mEXConstants.IEC61850_MODEL_LN_PTEF_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                // A version that reports PTOC as supported but gives it a maximum of 0 still
                // refuses it, because 0 > 0 is false. A zero maximum therefore behaves like no
                // support.
                case LogicalNodeType.PTOC: return Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_PTOC(Model.ViewModel.SettingsVersion) && Encs3mEXConstants.IEC61850_MODEL_LN_PTOC_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.PTOF: return Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_PTOF(Model.ViewModel.SettingsVersion) && Encs3mEXConstants.IEC61850_MODEL_LN_PTOF_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.PTOV: return Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_PTOV(Model.ViewModel.SettingsVersion) && Encs3mEXConstants.IEC61850_MODEL_LN_PTOV_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.PTRC: return Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_PTRC(Model.ViewModel.SettingsVersion) && Encs3mEXConstants.IEC61850_MODEL_LN_PTRC_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.PTTR: return Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_PTTR(Model.ViewModel.SettingsVersion) && Encs3mEXConstants.IEC61850_MODEL_LN_PTTR_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.PTUC: return Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_PTUC(Model.ViewModel.SettingsVersion) && Encs3mEXConstants.IEC61850_MODEL_LN_PTUC_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.PTUV: return Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_PTUV(Model.ViewModel.SettingsVersion) && Encs3mEXConstants.IEC61850_MODEL_LN_PTUV_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.PUPF: return Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_PUPF(Model.ViewModel.SettingsVersion) && Encs3mEXConstants.IEC61850_MODEL_LN_PUPF_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.PTUF: return Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_PTUF(Model.ViewModel.SettingsVersion) && Encs3mEXConstants.IEC61850_MODEL_LN_PTUF_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.PVOC: return Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_PVOC(Model.ViewModel.SettingsVersion) && Encs3mEXConstants.IEC61850_MODEL_LN_PVOC_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.PVPH: return Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_PVPH(Model.ViewModel.SettingsVersion) && Encs3mEXConstants.IEC61850_MODEL_LN_PVPH_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.PZSU: return Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_PZSU(Model.ViewModel.SettingsVersion) && Encs3mEXConstants.IEC61850_MODEL_LN_PZSU_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;

                // If the settings version changes after nodes were added and the new maximum is
                // below the present count, for example a maximum of 1 with 2 children of that
                // type, the check just returns false. Existing children are not touched here.
                case LogicalNodeType.RDRE: return Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_RDRE(Model.ViewModel.SettingsVersion) && Encs3mEXConstants.IEC61850_MODEL_LN_RDRE_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.RADR: return Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_RADR(Model.ViewModel.SettingsVersion) && Encs3mEXConstants.IEC61850_MODEL_LN_RADR_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.RBDR: return Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_RBDR(Model.ViewModel.SettingsVersion) && Encs3mEXConstants.IEC61850_MODEL_LN_RBDR_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.RDRS: return Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_RDRS(Model.ViewModel.SettingsVersion) && Encs3mEXConstants.IEC61850_MODEL_LN_RDRS_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.RBRF: return Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_RBRF(Model.ViewModel.SettingsVersion) && Encs3mEXConstants.IEC61850_MODEL_LN_RBRF_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.RDIR: return Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_RDIR(Model.ViewModel.SettingsVersion) && Encs3mEXConstants.IEC61850_MODEL_LN_RDIR_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.RFLO: return Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_RFLO(Model.ViewModel.SettingsVersion) && Encs3mEXConstants.IEC61850_MODEL_LN_RFLO_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.RPSB: return Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_RPSB(Model.ViewModel.SettingsVersion) && Encs3mEXConstants.IEC61850_MODEL_LN_RPSB_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.RREC: return Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_RREC(Model.ViewModel.SettingsVersion) && Encs3mEXConstants.IEC61850_MODEL_LN_RREC_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.RSYN: return Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_RSYN(Model.ViewModel.SettingsVersion) && Encs3mEXConstants.IEC61850_MODEL_LN_RSYN_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                
                // Control types. Each is looked up with its own pair of constants, so enabling one
                // type for a version has no effect on the others.
                case LogicalNodeType.CALH: return Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_CALH(Model.ViewModel.SettingsVersion) && Encs3mEXConstants.IEC61850_MODEL_LN_CALH_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.CCGR: return Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_CCGR(Model.ViewModel.SettingsVersion) && Encs3mEXConstants.IEC61850_MODEL_LN_CCGR_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.CILO: return Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_CILO(Model.ViewModel.SettingsVersion) && Encs3mEXConstants.IEC61850_MODEL_LN_CILO_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.CPOW: return Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_CPOW(Model.ViewModel.SettingsVersion) && Encs3mEXConstants.IEC61850_MODEL_LN_CPOW_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.CSWI: return Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_CSWI(Model.ViewModel.SettingsVersion) && Encs3mEXConstants.IEC61850_MODEL_LN_CSWI_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;

                // GAPC, GGIO and GSAL are counted separately; for example, three GGIO children can
                // use up GGIO's maximum while GAPC can still be added.
                case LogicalNodeType.GAPC: return Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_GAPC(Model.ViewModel.SettingsVersion) && Encs3mEXConstants.IEC61850_MODEL_LN_GAPC_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.GGIO: return Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_GGIO(Model.ViewModel.SettingsVersion) && Encs3mEXConstants.IEC61850_MODEL_LN_GGIO_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.GSAL: return Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_GSAL(Model.ViewModel.SettingsVersion) && Encs3mEXConstants.IEC61850_MODEL_LN_GSAL_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;

                case LogicalNodeType.IARC: return Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_IARC(Model.ViewModel.SettingsVersion) && Encs3mEXConstants.IEC61850_MODEL_LN_IARC_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.IHMI: return Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_IHMI(Model.ViewModel.SettingsVersion) && Encs3mEXConstants.IEC61850_MODEL_LN_IHMI_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.ITCI: return Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_ITCI(Model.ViewModel.SettingsVersion) && Encs3mEXConstants.IEC61850_MODEL_LN_ITCI_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.ITMI: return Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_ITMI(Model.ViewModel.SettingsVersion) && Encs3mEXConstants.IEC61850_MODEL_LN_ITMI_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;

                case LogicalNodeType.ANCR: return Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_ANCR(Model.ViewModel.SettingsVersion) && Encs3mEXConstants.IEC61850_MODEL_LN_ANCR_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.ARCO: return Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_ARCO(Model.ViewModel.SettingsVersion) && Encs3mEXConstants.IEC61850_MODEL_LN_ARCO_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.ATCC: return Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_ATCC(Model.ViewModel.SettingsVersion) && Encs3mEXConstants.IEC61850_MODEL_LN_ATCC_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.AVCO: return Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_AVCO(Model.ViewModel.SettingsVersion) && Encs3mEXConstants.IEC61850_MODEL_LN_AVCO_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;

                case LogicalNodeType.MDIF: return Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_MDIF(Model.ViewModel.SettingsVersion) && Encs3mEXConstants.IEC61850_MODEL_LN_MDIF_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.MHAI: return Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_MHAI(Model.ViewModel.SettingsVersion) && Encs3mEXConstants.IEC61850_MODEL_LN_MHAI_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.MHAN: return Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_MHAN(Model.ViewModel.SettingsVersion) && Encs3mEXConstants.IEC61850_MODEL_LN_MHAN_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.MMTR: return Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_MMTR(Model.ViewModel.SettingsVersion) && Encs3mEXConstants.IEC61850_MODEL_LN_MMTR_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.MMXN: return Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_MMXN(Model.ViewModel.SettingsVersion) && Encs3mEXConstants.IEC61850_MODEL_LN_MMXN_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.MMXU: return Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_MMXU(Model.ViewModel.SettingsVersion) && Encs3mEXConstants.IEC61850_MODEL_LN_MMXU_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.MSQI: return Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_MSQI(Model.ViewModel.SettingsVersion) && Encs3mEXConstants.IEC61850_MODEL_LN_MSQI_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.MSTA: return Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_MSTA(Model.ViewModel.SettingsVersion) && Encs3mEXConstants.IEC61850_MODEL_LN_MSTA_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;

                case LogicalNodeType.SARC: return Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_SARC(Model.ViewModel.SettingsVersion) && Encs3mEXConstants.IEC61850_MODEL_LN_SARC_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.SIMG: return Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_SIMG(Model.ViewModel.SettingsVersion) && Encs3mEXConstants.IEC61850_MODEL_LN_SIMG_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.SIML: return Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_SIML(Model.ViewModel.SettingsVersion) && Encs3mEXConstants.IEC61850_MODEL_LN_SIML_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.SPDC: return Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_SPDC(Model.ViewModel.SettingsVersion) && Encs3mEXConstants.IEC61850_MODEL_LN_SPDC_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;

                // XCBR and XSWI are counted separately by LnType, each against its own maximum.
                case LogicalNodeType.XCBR: return Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_XCBR(Model.ViewModel.SettingsVersion) && Encs3mEXConstants.IEC61850_MODEL_LN_XCBR_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.XSWI: return Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_XSWI(Model.ViewModel.SettingsVersion) && Encs3mEXConstants.IEC61850_MODEL_LN_XSWI_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;

                case LogicalNodeType.TCTR: return Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_TCTR(Model.ViewModel.SettingsVersion) && Encs3mEXConstants.IEC61850_MODEL_LN_TCTR_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.TVTR: return Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_TVTR(Model.ViewModel.SettingsVersion) && Encs3mEXConstants.IEC61850_MODEL_LN_TVTR_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;

                case LogicalNodeType.YEFN: return Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_YEFN(Model.ViewModel.SettingsVersion) && Encs3mEXConstants.IEC61850_MODEL_LN_YEFN_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.YLTC: return Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_YLTC(Model.ViewModel.SettingsVersion) && Encs3mEXConstants.IEC61850_MODEL_LN_YLTC_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.YPSH: return Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_YPSH(Model.ViewModel.SettingsVersion) && Encs3mEXConstants.IEC61850_MODEL_LN_YPSH_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.YPTR: return Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_YPTR(Model.ViewModel.SettingsVersion) && Encs3mEXConstants.IEC61850_MODEL_LN_YPTR_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;

                // Further-equipment types follow the same shape. The first operand only tells
                // whether the type is supported for the version, and the second only compares
                // counts.
                case LogicalNodeType.ZAXN: return Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_ZAXN(Model.ViewModel.SettingsVersion) && Encs3mEXConstants.IEC61850_MODEL_LN_ZAXN_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.ZBAT: return Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_ZBAT(Model.ViewModel.SettingsVersion) && Encs3mEXConstants.IEC61850_MODEL_LN_ZBAT_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.ZBSH: return Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_ZBSH(Model.ViewModel.SettingsVersion) && Encs3mEXConstants.IEC61850_MODEL_LN_ZBSH_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.ZCAB: return Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_ZCAB(Model.ViewModel.SettingsVersion) && Encs3mEXConstants.IEC61850_MODEL_LN_ZCAB_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.ZCAP: return Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_ZCAP(Model.ViewModel.SettingsVersion) && Encs3mEXConstants.IEC61850_MODEL_LN_ZCAP_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.ZCON: return Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_ZCON(Model.ViewModel.SettingsVersion) && Encs3mEXConstants.IEC61850_MODEL_LN_ZCON_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.ZGEN: return Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_ZGEN(Model.ViewModel.SettingsVersion) && Encs3mEXConstants.IEC61850_MODEL_LN_ZGEN_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.ZGIL: return Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_ZGIL(Model.ViewModel.SettingsVersion) && Encs3mEXConstants.IEC61850_MODEL_LN_ZGIL_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.ZLIN: return Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_ZLIN(Model.ViewModel.SettingsVersion) && Encs3mEXConstants.IEC61850_MODEL_LN_ZLIN_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.ZMOT: return Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_ZMOT(Model.ViewModel.SettingsVersion) && Encs3mEXConstants.IEC61850_MODEL_LN_ZMOT_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.ZREA: return Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_ZREA(Model.ViewModel.SettingsVersion) && Encs3mEXConstants.IEC61850_MODEL_LN_ZREA_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.ZRRC: return Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_ZRRC(Model.ViewModel.SettingsVersion) && Encs3mEXConstants.IEC61850_MODEL_LN_ZRRC_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.ZSAR: return Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_ZSAR(Model.ViewModel.SettingsVersion) && Encs3mEXConstants.IEC61850_MODEL_LN_ZSAR_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.ZTCF: return Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_ZTCF(Model.ViewModel.SettingsVersion) && Encs3mEXConstants.IEC61850_MODEL_LN_ZTCF_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;
                case LogicalNodeType.ZTCR: return Encs3mEXConstants.IEC61850_MODEL_LN_SUPPORT_ZTCR(Model.ViewModel.SettingsVersion) && Encs3mEXConstants.IEC61850_MODEL_LN_ZTCR_MAX_COUNT(Model.ViewModel.SettingsVersion) > Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList().Count;

                // Any LogicalNodeType without a case above is refused, including enum members
                // added later. Such a type needs a case here, a menu entry in InitContextMenu and
                // a case in AddLnCommandFunction before it can be added properly.
                default:
                    return false;
            }
        }

        /// <summary>
        /// Runs for every Add menu item. It creates the node for the requested type and places it
        /// among the children. It refreshes instance IDs on all children, refreshes the can-execute
        /// state of every menu command so the limits reflect the new counts, and finally passes the
        /// node to the owning model. Limits are checked by the command's can-execute predicate, not
        /// inside this method.
        /// </summary>
        void AddLnCommandFunction(LogicalNodeType ln)
        {
            LogicalNode node = new LLN0(this);
            // Collects the existing children of the requested type, in child order, to find where
            // the new node goes.
            List<LogicalNode> sameLns = Nodes.Select(n => (LogicalNode)n).Where(n => n.LnType == ln).ToList();
            // The insertion point is just after the last existing node of that type, or -1 if
            // there is none. Example: children [LLN0, LPHD, PTOC, MMXU]; adding PTOC finds the
            // PTOC at 2 and gives index 3, so the result is [LLN0, LPHD, PTOC, PTOC, MMXU]. Adding
            // XCBR with none present gives -1.
            int index = sameLns.Count == 0 ? -1 : Nodes.IndexOf(sameLns.Last()) + 1;

            // Picks the concrete class for the requested type, and each constructor receives this
            // device. Several types use classes with longer names: CSWI becomes SwitchController,
            // MMTR MeterLogic, XCBR CircuitBreakerLogic, XSWI CircuitSwitchLogic and TVTR
            // VoltageTransformerLogic.
            switch (ln)
            {
                case LogicalNodeType.LPHD: node = new LPHD(this); break;
                case LogicalNodeType.LLN0: node = new LLN0(this); break;
                case LogicalNodeType.PTOC: node = new PTOC(this); break;
                case LogicalNodeType.PTRC: node = new PTRC(this); break;
                case LogicalNodeType.RBRF: node = new RBRF(this); break;
                case LogicalNodeType.CILO: node = new CILO(this); break;
                case LogicalNodeType.CSWI: node = new SwitchController(this); break;
                case LogicalNodeType.GGIO: node = new GGIO(this); break;
                case LogicalNodeType.MMTR: node = new MeterLogic(this); break;
                case LogicalNodeType.MMXN: node = new MMXN(this); break;
                case LogicalNodeType.MMXU: node = new MMXU(this); break;
                case LogicalNodeType.MSQI: node = new MSQI(this); break;
                case LogicalNodeType.XCBR: node = new CircuitBreakerLogic(this); break;
                case LogicalNodeType.XSWI: node = new CircuitSwitchLogic(this); break;
                case LogicalNodeType.TCTR: node = new TCTR(this); break;
                case LogicalNodeType.TVTR: node = new VoltageTransformerLogic(this); break;
                case LogicalNodeType.ZAXN: node = new ZAXN(this); break;
                case LogicalNodeType.ZBAT: node = new ZBAT(this); break;
            }

            // With -1 the node is appended at the end, so the first instance of a type follows all
            // existing children. Otherwise it joins its type's group. As long as every child was
            // added through this method, nodes of one type stay next to each other.
            if (index < 0)
                Nodes.Add(node);
            else
                Nodes.Insert(index, node);

            // Every child is refreshed, not only the new one, because an insertion shifts the
            // positions of all nodes after it. The loop casts each child to LogicalNode.
            foreach (ModelNode n in Nodes)
            {
                ((LogicalNode)n).UpdateInstanceID();
            }

            // Re-raises can-execute on every menu command, so each Add item runs CanAddLn again
            // with the new counts. For example, a type that has just reached its maximum now
            // reports that it cannot execute.
            UpdateLnContextMenu();

            // Runs last, after the node is in Nodes and the IDs are refreshed, so the owning model
            // receives the node already in its final position.
            Model.Model.UpdateModelAttributesNode(node);
        }
        #endregion

        /// <summary>
        /// Command behind the Remove item. It is public and settable, and is created in
        /// InitContextMenu.
        /// </summary>
        public DelegateCommand removeLogicalDeviceCommand { get; set; }
        /// <summary>
        /// True whenever the owner's device list is not empty. With only this device in the list
        /// the count is 1, so removing the last device is allowed.
        /// </summary>
        bool CanRemoveLogicalDevice()
        {
            return Model.Model.ListLogicalDevices.Count >= 1;
        }
        /// <summary>
        /// Takes this device out of the owner's list first, then updates the model's context menu,
        /// so that update runs against the list without this device.
        /// </summary>
        void RemoveLogicalDeviceCommandFunction()
        {
            Model.Model.ListLogicalDevices.Remove(this);
            Model.Model.UpdateModelContextMenu();
        }

        /// <summary>
        /// Walks depth-first below one menu item. For each child that has a command it raises
        /// CanExecuteChanged, then recurses into that child's own items, so category submenus and
        /// their type entries are all reached. Every command found must be a DelegateCommand,
        /// because any other command type makes the as-cast give null and the call throw
        /// NullReferenceException. An item with no children ends the recursion.
        /// </summary>
        public void UpdateSubContextMenu(ContextMenuItem contextMenuItem)
        {
            foreach (ContextMenuItem item in contextMenuItem.Items)
            {
                if (item.Command != null)
                {
                    (item.Command as DelegateCommand).RaiseCanExecuteChanged();
                }
                UpdateSubContextMenu(item);
            }
        }

        /// <summary>
        /// Refreshes the whole menu: top-level items are handled here and their subtrees by
        /// UpdateSubContextMenu. For the Add item this reaches every type entry two levels down
        /// (Add, then category, then type). For Remove it re-evaluates CanRemoveLogicalDevice.
        /// </summary>
        public void UpdateLnContextMenu()
        {
            foreach (ContextMenuItem item in ContextMenuItems)
            {
                if (item.Command != null)
                {
                    (item.Command as DelegateCommand).RaiseCanExecuteChanged();
                }

                UpdateSubContextMenu(item);
            }
        }
    }
}
