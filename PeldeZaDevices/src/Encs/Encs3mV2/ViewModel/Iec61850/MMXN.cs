/*
 * Models the MMXN logical node with eight measurement data objects: seven MV and the CMV
 * impedance. Its entries in Nodes are the same for every edition, and no Mandatory flag is
 * changed. InitNodes appends the eight after the base entries and then refreshes support.
 */
using PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850;
using PeldeZa.Extensions;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850
{
	public class MMXN:COMMON
	{
        public override LogicalNodeType LnType => LogicalNodeType.MMXN;

        #region [Data Objects]
        public MV Amp { get; set; }             // Measured rms current. 
        public MV Vol { get; set; }             // Measured rms voltage. 
        public MV Watt { get; set; }            // Active power. 
        public MV VolAmpr { get; set; }         // Reactive power. 
        public MV VolAmp { get; set; }          // Apparent power. 
        public MV PwrFact { get; set; }         // Power factor. 
        public CMV Imp { get; set; }            // Impedance. 
        public MV Hz { get; set; }              // Frequency
        #endregion [Data Objects]

        #region [Standard Constructor]
        public MMXN(LogicalDevice parentNode) : this(parentNode, false)
        {

        }

        /// <summary>
        /// Every data object is created before Init, so nothing Init reaches finds an unassigned
        /// field.
        /// </summary>
        public MMXN(LogicalDevice parentNode, bool mandatory) : base(parentNode, string.Empty, mandatory)
        {
            Amp = new MV(this, "Amp");
            Vol = new MV(this, "Vol");
            Watt = new MV(this, "Watt");
            VolAmpr = new MV(this, "VolAmpr");
            VolAmp = new MV(this, "VolAmp");
            PwrFact = new MV(this, "PwrFact");
            Imp = new CMV(this, "Imp");
            Hz = new MV(this, "Hz");
            Init();
        }
        #endregion [Standard Constructor]

        #region [Custom Methods]

        public override void InitNodes()
        {
            // The entries below are appended after whatever the base call leaves in Nodes, in the
            // order shown.
            base.InitNodes();
            Nodes.Add(this.Amp);
            Nodes.Add(this.Vol);
            Nodes.Add(this.Watt);
            Nodes.Add(this.VolAmpr);
            Nodes.Add(this.VolAmp);
            Nodes.Add(this.PwrFact);
            Nodes.Add(this.Imp);
            Nodes.Add(this.Hz);

            // Refreshes support on every entry once the list is final.
            Nodes.ForEach(x => x.UpdateSupport());
        }
        #endregion [Custom Methods]
    }
}
