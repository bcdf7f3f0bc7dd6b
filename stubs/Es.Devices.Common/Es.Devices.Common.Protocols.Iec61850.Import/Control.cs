// Stand-in for the maker's Es.Devices.Common.Protocols.Iec61850.Import.Control: a controllable data
// object of an IED read from an SCL file (a data object whose type has Oper), with the MMS type of
// its control value and its control model.

namespace Es.Devices.Common.Protocols.Iec61850.Import
{
    public class Control
    {
        public string IedName { get; set; }

        /// <summary>The inst of the logical device.</summary>
        public string LogicDeviceName { get; set; }

        /// <summary>The data object within the logical device, as "LNName.DOName", for example "CSWI1.Pos".</summary>
        public string Path { get; set; }

        /// <summary>
        /// The MMS type of Oper.ctlVal: "BOOLEAN", "BIT-STRING" (Dbpos, Tcmd), "INTEGER",
        /// "UNSIGNED", "FLOATING-POINT", "VISIBLE-STRING", "STRUCTURE" and so on.
        /// </summary>
        public string ValueType { get; set; }

        /// <summary>
        /// The position of ctlModel: 0 status-only, 1 direct-with-normal-security,
        /// 2 sbo-with-normal-security, 3 direct-with-enhanced-security, 4 sbo-with-enhanced-security.
        /// </summary>
        public int ModelOrder { get; set; }
    }
}
