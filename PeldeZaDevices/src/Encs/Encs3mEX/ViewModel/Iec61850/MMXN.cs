/*
 * Builds the view model for an MMXN logical node, which holds eight measured data objects: seven
 * MeasuredValue objects and one ComplexMeasuredValue (Imp). The constructor creates them, and
 * InitNodes then registers them in the inherited Nodes list. Unlike the edition-aware nodes, this
 * node list does not vary with Edition.
 */
using PeldeZa.Extensions;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850
{
    public class MMXN : COMMON
    {
        public override LogicalNodeType LnType => LogicalNodeType.MMXN;

        /// <summary>
        /// 전류
        /// </summary>
        public MeasuredValue Amp { get; set; }

        /// <summary>
        /// 전압
        /// </summary>
        public MeasuredValue Vol { get; set; }

        /// <summary>
        /// 유효 전력
        /// </summary>
        public MeasuredValue Watt { get; set; }

        /// <summary>
        /// 무효 전력
        /// </summary>
        public MeasuredValue VolAmpr { get; set; }

        /// <summary>
        /// 피상 전력
        /// </summary>
        public MeasuredValue VolAmp { get; set; }

        /// <summary>
        /// 역률
        /// </summary>
        public MeasuredValue PwrFact { get; set; }

        /// <summary>
        /// 전기적 임피던스
        /// </summary>
        public ComplexMeasuredValue Imp { get; set; }

        /// <summary>
        /// 시스템 주파수
        /// </summary>
        public MeasuredValue Hz { get; set; }

        /// <summary>
        /// Shortcut for a non-mandatory node; it forwards to the two-argument constructor with
        /// mandatory set to false.
        /// </summary>
        public MMXN(LogicalDevice parentNode) : this(parentNode, false)
        {
        }

        public MMXN(LogicalDevice parentNode, bool mandatory) : base(parentNode, string.Empty , mandatory)
        {
            Amp = new MeasuredValue(this, "Amp");
            Vol = new MeasuredValue(this, "Vol");
            Watt = new MeasuredValue(this, "Watt");
            VolAmpr = new MeasuredValue(this, "VolAmpr");
            VolAmp = new MeasuredValue(this, "VolAmp");
            PwrFact = new MeasuredValue(this, "PwrFact");
            Imp = new ComplexMeasuredValue(this, "Imp");
            Hz = new MeasuredValue(this, "Hz");

            // Called only after all eight properties are assigned, so anything it triggers that
            // reads them finds no null.
            Init();
        }

        public override void InitNodes()
        {
            base.InitNodes();

            Nodes.Add(Amp);
            Nodes.Add(Vol);
            Nodes.Add(Watt);
            Nodes.Add(VolAmpr);
            Nodes.Add(VolAmp);
            Nodes.Add(PwrFact);
            Nodes.Add(Imp);
            Nodes.Add(Hz);

            // Runs over the whole list, including entries added by base.InitNodes, so each node
            // refreshes its support state once the list is complete.
            Nodes.ForEach(x => x.UpdateSupport());
        }
    }
}
