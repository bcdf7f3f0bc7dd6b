/*
 * Models the MSQI logical node: thirteen sequence and unbalance data objects of the SEQ, WYE, DEL
 * and MV types. The constructor creates them and calls Init. For every edition, InitNodes lists
 * all thirteen after the base entries and then refreshes each entry's support. Only SeqA, SeqV and
 * ImbPPV have their Mandatory flag tied to IsCorporateProfileEnable.
 */
using PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850;
using PeldeZa.Extensions;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850
{
	public class MSQI : COMMON
	{
        public override LogicalNodeType LnType => LogicalNodeType.MSQI;

        #region [Data Objects]
        public SEQ SeqA { get; set; }       // Current sequence components
        public SEQ SeqV { get; set; }       // Voltage sequence components
        public SEQ DQ0Seq { get; set; }     // DQ0 component sequence of a three phase system.
        public WYE ImbA { get; set; }       // Current unbalance
        public MV ImbNgA { get; set; }      // Negative sequence current unbalance
        public MV ImbNgV { get; set; }      // Negative sequence voltage unbalance
        public DEL ImbPPV { get; set; }     // Phase-to-phase voltage unbalance
        public WYE ImbV { get; set; }       // Phase-to-ground voltage unbalance
        public MV ImbZroA { get; set; }     // Zero sequence current unbalance
        public MV ImbZroV { get; set; }     // Zero sequence voltage unbalance
        public MV MaxImbA { get; set; }     // maximum unbalance current
        public MV MaxImbPPV { get; set; }   // maximum unbalance of phase-to-phase voltages
        public MV MaxImbV { get; set; }     // maximum unbalance of phase-to-ground voltages
        #endregion [Data Objects]

        #region [Standard Constructor]
        public MSQI(LogicalDevice parentNode) : this(parentNode, false)
        {

        }

        /// <summary>
        /// The one-argument constructor delegates here with mandatory set to false, and the flag
        /// goes to the base unchanged.
        /// </summary>
        public MSQI(LogicalDevice parentNode, bool mandatory) : base(parentNode, string.Empty, mandatory)
        {
            SeqA = new SEQ(this, "SeqA");
            SeqV = new SEQ(this, "SeqV");
            DQ0Seq = new SEQ(this, "DQ0Seq");
            ImbA = new WYE(this, "ImbA");
            ImbNgA = new MV(this, "ImbNgA");
            ImbNgV = new MV(this, "ImbNgV");
            ImbPPV = new DEL(this, "ImbPPV");
            ImbV = new WYE(this, "ImbV");
            ImbZroA = new MV(this, "ImbZroA");
            ImbZroV = new MV(this, "ImbZroV");
            MaxImbA = new MV(this, "MaxImbA");
            MaxImbPPV = new MV(this, "MaxImbPPV");
            MaxImbV = new MV(this, "MaxImbV");
            // Called after all thirteen fields are assigned.
            Init();
        }
        #endregion [Standard Constructor]

        #region [Custom Methods]

        public override void InitNodes()
        {
            // The base call comes first, so the thirteen objects below follow whatever it puts in
            // Nodes.
            base.InitNodes();
            // Set before the objects are listed. The other ten objects keep their own Mandatory
            // value, so DQ0Seq and the unbalance values never follow the switch.
            SeqA.Mandatory = IsCorporateProfileEnable;
            SeqV.Mandatory = IsCorporateProfileEnable;
            ImbPPV.Mandatory = IsCorporateProfileEnable;

            // The order here is the order in Nodes and matches the property order.
            Nodes.Add(this.SeqA);
            Nodes.Add(this.SeqV);
            Nodes.Add(this.DQ0Seq);
            Nodes.Add(this.ImbA);
            Nodes.Add(this.ImbNgA);
            Nodes.Add(this.ImbNgV);
            Nodes.Add(this.ImbPPV);
            Nodes.Add(this.ImbV);
            Nodes.Add(this.ImbZroA);
            Nodes.Add(this.ImbZroV);
            Nodes.Add(this.MaxImbA);
            Nodes.Add(this.MaxImbPPV);
            Nodes.Add(this.MaxImbV);

            // Runs last, so each listed object refreshes its support state, including any that the
            // base call added.
            Nodes.ForEach(x => x.UpdateSupport());
        }
        #endregion [Custom Methods]
    }
}
