/*
 * Models the MMTR logical node, which holds seven BCR energy counters for a logical device. The
 * constructor creates them and calls Init. InitNodes appends all seven to Nodes in one fixed order
 * for every edition and ties the Mandatory flags of the three totals to IsCorporateProfileEnable.
 */
using PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850;
using PeldeZa.Extensions;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850
{
    public class MMTR : COMMON
    {
        public override LogicalNodeType LnType => LogicalNodeType.MMTR;

        #region [Data Objects]
        public BCR TotVAh { get; set; }     // Accumulated total apparent energy.
        public BCR TotWh { get; set; }      // Accumulated total active energy(import, export, and net flow).
        public BCR TotVArh { get; set; }    // Accumulated total reactive energy(import, export, and net flow).
        public BCR SupWh { get; set; }      // Active energy supply.
        public BCR SupVArh { get; set; }    // Reactive energy supply.
        public BCR DmdWh { get; set; }      // Active energy demand.
        public BCR DmdVArh { get; set; }    // Reactive energy demand.

        #endregion [Data Objects]

        #region [Standard Constructor]
        public MMTR(LogicalDevice parentNode) : this(parentNode, false)
        {

        }

        /// <summary>
        /// The mandatory argument is passed to the base unchanged; the one-argument constructor
        /// supplies false.
        /// </summary>
        public MMTR(LogicalDevice parentNode, bool mandatory) : base(parentNode, string.Empty, mandatory)
        {
            TotVAh = new BCR(this, "TotVAh");
            TotWh = new BCR(this, "TotWh");
            TotVArh = new BCR(this, "TotVArh");
            SupWh = new BCR(this, "SupWh");
            SupVArh = new BCR(this, "SupVArh");
            DmdWh = new BCR(this, "DmdWh");
            DmdVArh = new BCR(this, "DmdVArh");
            Init();
        }
        #endregion [Standard Constructor]

        #region [Custom Methods]

        public override void InitNodes()
        {
            // base.InitNodes runs first, so these entries land after whatever it leaves in Nodes.
            base.InitNodes();
            // Only the three totals follow the corporate-profile switch; the supply and demand
            // counters keep their own Mandatory value.
            TotVAh.Mandatory = IsCorporateProfileEnable;
            TotWh.Mandatory = IsCorporateProfileEnable;
            TotVArh.Mandatory = IsCorporateProfileEnable;
            Nodes.Add(this.TotVAh);
            Nodes.Add(this.TotWh);
            Nodes.Add(this.TotVArh);
            Nodes.Add(this.SupWh);
            Nodes.Add(this.SupVArh);
            Nodes.Add(this.DmdWh);
            Nodes.Add(this.DmdVArh);

            // Runs once the list is complete, so each entry recomputes its support.
            Nodes.ForEach(x => x.UpdateSupport());
        }
        #endregion [Custom Methods]
    }
}
