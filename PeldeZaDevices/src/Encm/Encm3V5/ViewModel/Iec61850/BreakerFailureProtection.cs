/*
 * Builds the RBRF logical node's data objects and chooses which of them go into Nodes for the
 * current edition. The constructor creates every object with this node as parent and its own name,
 * then calls Init. InitNodes lists an edition-1 set built on integer settings. Any other edition
 * gets a set that adds OpCntRs_ed2_0 and uses the enum-typed FailMod_ed2_0 and ReTrMod_ed2_0.
 * Objects that belong only to the other edition are still built but are not listed.
 */
using PeldeZa.Extensions;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850
{
    /// <summary>
    /// 차단기 동작불능 보호
    /// </summary>
    public class BreakerFailureProtection : COMMON
    {
        /// <inheritdoc/>
        public override LogicalNodeType LnType => LogicalNodeType.RBRF;

        /// <summary>
        /// 기동
        /// </summary>
        public DirectionalProtectionActivation Str { get; set; }

        /// <summary>
        /// 외부 동작
        /// </summary>
        public ACT OperateExternal { get; set; }

        /// <summary>
        /// 내부 동작
        /// </summary>
        public ACT OperateInternal { get; set; }

        /// <summary>
        /// 동작 모드
        /// </summary>
        public IntegerSetting FailMod { get; set; }

        /// <summary>
        /// 동작 시한
        /// </summary>
        public IntegerSetting FailTmms { get; set; }

        /// <summary>
        /// 단상 트립 시간
        /// </summary>
        public IntegerSetting SinglePoleTripTime { get; set; }

        /// <summary>
        /// 3상 트립 시간
        /// </summary>
        public IntegerSetting ThreePoleTripTime { get; set; }

        /// <summary>
        /// 전류설정 [A]
        /// </summary>
        public ASG DetValA { get; set; }

        /// <summary>
        /// 재동작 모드
        /// </summary>
        public IntegerSetting ReTrMod { get; set; }

        /// <summary>
        /// Created under the name nameof(OpCntRs) yields, "OpCntRs", and listed only outside
        /// edition 1.
        /// </summary>
        public INC OpCntRs_ed2_0 { get; set; }

        /// <summary>
        /// Has the same name, "FailMod", as FailMod, so each branch of InitNodes lists only one of
        /// the two.
        /// </summary>
        public EnumSetting FailMod_ed2_0 { get; set; }

        public EnumSetting ReTrMod_ed2_0 { get; set; }

        /// <summary>
        /// Chains to the two-argument constructor with mandatory set to false.
        /// </summary>
        public BreakerFailureProtection(LogicalDevice parentNode) : this(parentNode, false)
        { }

        /// <summary>
        /// Passes an empty name to the base and assigns every data object before Init, because
        /// InitNodes adds these properties to Nodes and needs them set first.
        /// </summary>
        public BreakerFailureProtection(LogicalDevice parentNode, bool mandatory) : base(parentNode, string.Empty, mandatory)
        {
            Str = new DirectionalProtectionActivation(this, nameof(Str));
            OperateExternal = new ACT(this, "OpEx");
            OperateInternal = new ACT(this, "OpIn");
            FailMod = new IntegerSetting(this, nameof(FailMod));
            FailTmms = new IntegerSetting(this, nameof(FailTmms));
            SinglePoleTripTime = new IntegerSetting(this, "SPlTrTmms");
            ThreePoleTripTime = new IntegerSetting(this, "TPTrTmms");
            DetValA = new ASG(this, nameof(DetValA));
            ReTrMod = new IntegerSetting(this, nameof(ReTrMod));
            OpCntRs_ed2_0 = new INC(this, nameof(OpCntRs));
            FailMod_ed2_0 = new EnumSetting(this, nameof(FailMod));
            ReTrMod_ed2_0 = new EnumSetting(this, nameof(ReTrMod));
            Init();
        }

        /// <inheritdoc/>
        public override void InitNodes()
        {
            base.InitNodes();
            // Any edition value other than edition1 takes the else branch.
            if (Edition == EditionEnum.edition1)
            {
                Nodes.Add(Str);
                Nodes.Add(OperateExternal);
                Nodes.Add(OperateInternal);
                Nodes.Add(FailMod);
                Nodes.Add(FailTmms);
                Nodes.Add(SinglePoleTripTime);
                Nodes.Add(ThreePoleTripTime);
                Nodes.Add(DetValA);
                Nodes.Add(ReTrMod);
            }
            else
            {
                // Keeps the edition-1 order, but inserts OpCntRs_ed2_0 after OperateInternal and
                // uses the enum settings in place of the integer FailMod and ReTrMod.
                Nodes.Add(Str);
                Nodes.Add(OperateExternal);
                Nodes.Add(OperateInternal);
                Nodes.Add(OpCntRs_ed2_0);
                Nodes.Add(FailMod_ed2_0);
                Nodes.Add(FailTmms);
                Nodes.Add(SinglePoleTripTime);
                Nodes.Add(ThreePoleTripTime);
                Nodes.Add(DetValA);
                Nodes.Add(ReTrMod_ed2_0);
            }
        }
    }
}
