using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850
{
    /// <summary>
    /// CDC ENS: enumerated status. The values of stVal follow the data object it stands for
    /// (Beh, Health, Mod, ...).
    /// </summary>
    public class ENS : CDC
    {
        public override tCDCEnum cdc => tCDCEnum.ENS;

        public DA_ENUMERATED stVal { get; set; }
        public DA_Quality q { get; set; }
        public DA_TimeStamp t { get; set; }
        public DA_BOOLEAN subEna { get; set; }
        public DA_ENUMERATED subVal { get; set; }
        public DA_Quality subQ { get; set; }
        public DA_VISIBLE_STRING subID { get; set; }
        public DA_BOOLEAN blkEna { get; set; }
        public DA_VISIBLE_STRING d { get; set; }
        public DA_UNICODE_STRING dU { get; set; }
        public DA_VISIBLE_STRING cdcNs { get; set; }
        public DA_VISIBLE_STRING cdcName { get; set; }
        public DA_VISIBLE_STRING dataNs { get; set; }

        public ENS(ModelNode parentNode, string name) : this(parentNode, name, false)
        {
        }

        public ENS(ModelNode parentNode, string name, bool mandatory) : base(parentNode, name, mandatory)
        {
            stVal = CreateEnumerated(TypeFunctionalConstrain.ST, "stVal", true);
            stVal.dchg = true;
            stVal.dupd = true;
            q = new DA_Quality(this, TypeFunctionalConstrain.ST, "q", true) { qchg = true };
            t = new DA_TimeStamp(this, TypeFunctionalConstrain.ST, "t", true);
            subEna = new DA_BOOLEAN(this, TypeFunctionalConstrain.SV, "subEna");
            subVal = CreateEnumerated(TypeFunctionalConstrain.SV, "subVal", false);
            subQ = new DA_Quality(this, TypeFunctionalConstrain.SV, "subQ");
            subID = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.SV, "subID");
            blkEna = new DA_BOOLEAN(this, TypeFunctionalConstrain.BL, "blkEna");
            d = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "d");
            dU = new DA_UNICODE_STRING(this, TypeFunctionalConstrain.DC, "dU");
            cdcNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcNs");
            cdcName = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcName");
            dataNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "dataNs", true);
            Init();
        }

        /// <summary>
        /// The enumeration of the data object: the health objects share Health's values.
        /// </summary>
        private DA_ENUMERATED CreateEnumerated(TypeFunctionalConstrain fc, string name, bool mandatory)
        {
            switch (Name)
            {
                case "AdjSt": return new DA_ENS_AdjSt(this, fc, name, mandatory);
                case "AutoRecSt": return new DA_ENS_AutoRecSt(this, fc, name, mandatory);
                case "Beh": return new DA_ENS_Beh(this, fc, name, mandatory);
                case "CBOpCap": return new DA_ENS_CBOpCap(this, fc, name, mandatory);
                case "EEHealth": return new DA_ENS_EEHealth(this, fc, name, mandatory);
                case "GnSt": return new DA_ENS_GnSt(this, fc, name, mandatory);
                case "Health":
                case "RAMHealth":
                case "ROMHealth":
                case "TmpHealth": return new DA_ENS_Health(this, fc, name, mandatory);
                case "Mod": return new DA_ENS_Mod(this, fc, name, mandatory);
                case "PhyHealth": return new DA_ENS_PhyHealth(this, fc, name, mandatory);
                case "POWCap": return new DA_ENS_POWCap(this, fc, name, mandatory);
                case "SwOpCap": return new DA_ENS_SwOpCap(this, fc, name, mandatory);
                case "SwTyp": return new DA_ENS_SwTyp(this, fc, name, mandatory);
                default: return new DA_ENUMERATED(this, fc, name, mandatory);
            }
        }

        /// <summary>
        /// The first edition has no blkEna.
        /// </summary>
        public override void InitNodes()
        {
            cdcNs.IsUnAvailable = !IsExCDC;
            cdcName.IsUnAvailable = !IsExCDC;
            dataNs.IsUnAvailable = !IsExData;
            Nodes.Clear();
            Nodes.Add(stVal);
            Nodes.Add(q);
            Nodes.Add(t);
            Nodes.Add(subEna);
            Nodes.Add(subVal);
            Nodes.Add(subQ);
            Nodes.Add(subID);
            if (Edition != EditionEnum.edition1)
                Nodes.Add(blkEna);
            Nodes.Add(d);
            Nodes.Add(dU);
            Nodes.Add(cdcNs);
            Nodes.Add(cdcName);
            Nodes.Add(dataNs);
        }
    }
}
