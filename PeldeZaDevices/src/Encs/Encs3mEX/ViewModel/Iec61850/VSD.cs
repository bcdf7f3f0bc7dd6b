using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850
{
    /// <summary>
    /// CDC VSD: visible string status (a name-plate text such as a rating).
    /// </summary>
    public class VSD : CDC
    {
        public override tCDCEnum cdc => tCDCEnum.VSD;

        public DA_VISIBLE_STRING val { get; set; }
        public DA_VISIBLE_STRING d { get; set; }
        public DA_UNICODE_STRING dU { get; set; }
        public DA_VISIBLE_STRING cdcNs { get; set; }
        public DA_VISIBLE_STRING cdcName { get; set; }
        public DA_VISIBLE_STRING dataNs { get; set; }

        public VSD(ModelNode parentNode, string name) : this(parentNode, name, false)
        {
        }

        public VSD(ModelNode parentNode, string name, bool mandatory) : base(parentNode, name, mandatory)
        {
            val = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "val", true);
            d = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "d");
            dU = new DA_UNICODE_STRING(this, TypeFunctionalConstrain.DC, "dU");
            cdcNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcNs");
            cdcName = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcName");
            dataNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "dataNs", true);
            Init();
        }

        public override void InitNodes()
        {
            cdcNs.IsUnAvailable = !IsExCDC;
            cdcName.IsUnAvailable = !IsExCDC;
            dataNs.IsUnAvailable = !IsExData;
            Nodes.Clear();
            Nodes.Add(val);
            Nodes.Add(d);
            Nodes.Add(dU);
            Nodes.Add(cdcNs);
            Nodes.Add(cdcName);
            Nodes.Add(dataNs);
        }
    }
}
