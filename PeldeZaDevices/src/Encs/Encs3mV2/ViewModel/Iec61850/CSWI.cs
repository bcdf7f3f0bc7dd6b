/*
 * Defines a logical node view model whose data objects are built once in the constructor and then
 * chosen and ordered by IEC 61850 edition in InitNodes. The objects include Pos, PosA, PosB and
 * PosC (double-point controls), OpOpn and OpCls (ACT objects), locality and selection status
 * points, an operation-counter reset and LocSta. Only Pos is created with its mandatory flag set.
 * For edition 1.0, InitNodes publishes six objects. For any other edition it publishes twelve,
 * making the locality and operation objects mandatory exactly when the corporate profile is
 * enabled. UpdateSupport runs on every published child last.
 */
using PeldeZa.Extensions;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850
{
    public class CSWI : COMMON
    {
        #region public override LogicalNodeType LnType { get; }
        public override LogicalNodeType LnType => LogicalNodeType.CSWI;
        #endregion

        #region public DoublePointControl Pos { get; set; }
        public DoublePointControl Pos { get; set; }
        #endregion

        #region public DoublePointControl PosA { get; set; }
        public DoublePointControl PosA { get; set; }
        #endregion

        #region public DoublePointControl PosB { get; set; }
        public DoublePointControl PosB { get; set; }
        #endregion

        #region public DoublePointControl PosC { get; set; }
        public DoublePointControl PosC { get; set; }
        #endregion

        #region public ACT OpOpn { get; set; }
        public ACT OpOpn { get; set; }
        #endregion

        #region public ACT OpCls { get; set; }
        public ACT OpCls { get; set; }
        #endregion

        #region public SinglePointStatus LocKey { get; set; }
        public SinglePointStatus LocKey { get; set; }
        #endregion

        #region public SinglePointStatus LocalControl { get; set; }
        public SinglePointStatus LocalControl { get; set; }
        #endregion

        #region public SinglePointStatus SelOpn { get; set; }
        public SinglePointStatus SelOpn { get; set; }
        #endregion

        #region public SinglePointStatus SelCls { get; set; }
        public SinglePointStatus SelCls { get; set; }
        #endregion

        #region public INC OpCntRs_ed2_0 { get; set; }
        public INC OpCntRs_ed2_0 { get; set; }
        #endregion

        #region public SPC LocSta { get; set; }
        public SPC LocSta { get; set; }
        #endregion

        #region constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="CSWI"/> class.
        /// </summary>
        /// <param name="parentNode">The parent node.</param>
        public CSWI(LogicalDevice parentNode) : this(parentNode, false)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="CSWI"/> class.
        /// </summary>
        /// <param name="parentNode">The parent node.</param>
        /// <param name="mandatory">if set to <c>true</c> [mandatory].</param>
        public CSWI(LogicalDevice parentNode, bool mandatory) : base(parentNode, string.Empty, mandatory)
        {
            // Pos is the only object built with the mandatory argument; PosA to PosC and the rest
            // use the constructor's default.
            Pos = new DoublePointControl(this, nameof(Pos), true);
            PosA = new DoublePointControl(this, nameof(PosA));
            PosB = new DoublePointControl(this, nameof(PosB));
            PosC = new DoublePointControl(this, nameof(PosC));

            OpOpn = new ACT(this, nameof(OpOpn));
            OpCls = new ACT(this, nameof(OpCls));
            LocKey = new SinglePointStatus(this, nameof(LocKey));
            // Published under the name "Loc", so the node name differs from the property name
            // LocalControl.
            LocalControl = new SinglePointStatus(this, "Loc");
            SelOpn = new SinglePointStatus(this, nameof(SelOpn));
            SelCls = new SinglePointStatus(this, nameof(SelCls));
            // The "_ed2_0" suffix exists only on the property; the node is named "OpCntRs" and is
            // added only in the non-1.0 branch.
            OpCntRs_ed2_0 = new INC(this, "OpCntRs");
            LocSta = new SPC(this, nameof(LocSta));

            Init();
        }
        #endregion

        #region public override void InitNodes()
        public override void InitNodes()
        {
            base.InitNodes();

            // Every edition value other than Edition_1_0 takes this branch, not just 2.0.
            if (Edition != Iec61850Edition.Edition_1_0)
            {

                // These flags are overwritten on each call, so disabling the corporate profile
                // clears them; SelOpn, SelCls and OpCntRs_ed2_0 keep their constructor settings.
                LocKey.Mandatory = IsCorporateProfileEnable;
                LocalControl.Mandatory = IsCorporateProfileEnable;
                OpOpn.Mandatory = IsCorporateProfileEnable;
                OpCls.Mandatory = IsCorporateProfileEnable;
                LocSta.Mandatory = IsCorporateProfileEnable;

                // The add order sets the order of Nodes: locality, operation and selection objects
                // come before the position controls here.
                Nodes.Add(LocKey);
                Nodes.Add(LocalControl);
                Nodes.Add(OpOpn);
                Nodes.Add(SelOpn);
                Nodes.Add(OpCls);
                Nodes.Add(SelCls);
                Nodes.Add(OpCntRs_ed2_0);
                Nodes.Add(LocSta);
                Nodes.Add(Pos);
                Nodes.Add(PosA);
                Nodes.Add(PosB);
                Nodes.Add(PosC);
            }
            else
            {
                // OpOpn and OpCls are not reassigned a Mandatory value in this branch, so they
                // keep whatever flag an earlier call gave them.
                Nodes.Add(Pos);
                Nodes.Add(PosA);
                Nodes.Add(PosB);
                Nodes.Add(PosC);
                Nodes.Add(OpOpn);
                Nodes.Add(OpCls);
            }

            // Applied after both branches so each published child refreshes its support for the
            // current edition.
            Nodes.ForEach(x => x.UpdateSupport());
        }
        #endregion
    }
}
