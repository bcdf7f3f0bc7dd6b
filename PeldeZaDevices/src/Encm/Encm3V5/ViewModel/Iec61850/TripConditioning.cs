/*
 * Defines the PTRC logical node. The constructor builds Tr, Op, Str and both integer and enum
 * forms of TrMod, then calls Init. InitNodes lists the integer TrMod for edition 1. For other
 * editions it adds OpCntRs and the enum TrMod, and makes Str and the enum TrMod mandatory exactly
 * when the corporate profile is enabled.
 */
using PeldeZa.Extensions;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850
{
    /// <summary>
    /// 보호 트립 조건
    /// </summary>
    public class TripConditioning : COMMON
    {
        /// <inheritdoc/>
        public override LogicalNodeType LnType => LogicalNodeType.PTRC;

        /// <summary>
        /// 트립
        /// </summary>
        public ACT Trip { get; set; }

        public ACT Operate { get; set; }

        /// <summary>
        /// 기동
        /// </summary>
        public DirectionalProtectionActivation Str { get; set; }

        /// <summary>
        /// 트립 모드
        /// </summary>
        public IntegerSetting TrMod { get; set; }

        /// <summary>
        /// 펄스길이
        /// </summary>
        public IntegerSetting TripPulseTime { get; set; }

        public INC OpCntRs_ed2_0 { get; set; }

        public EnumSetting TrMod_ed2_0 { get; set; }

        /// <summary>
        /// Chains to the two-argument constructor with mandatory set to false.
        /// </summary>
        public TripConditioning(LogicalDevice parentNode) : this(parentNode, false)
        { }

        public TripConditioning(LogicalDevice parentNode, bool mandatory) : base(parentNode, string.Empty, mandatory)
        {
            Trip = new ACT(this, "Tr");
            Operate = new ACT(this, "Op");
            Str = new DirectionalProtectionActivation(this, nameof(Str));
            TrMod = new IntegerSetting(this, nameof(TrMod));
            TripPulseTime = new IntegerSetting(this, "TrPlsTmms");
            OpCntRs_ed2_0 = new INC(this, nameof(OpCntRs));
            // Has the same name, "TrMod", as TrMod, so only one of the pair is listed per edition.
            TrMod_ed2_0 = new EnumSetting(this, nameof(TrMod));
            Init();
        }

        /// <inheritdoc/>
        public override void InitNodes()
        {
            base.InitNodes();
            // Str's Mandatory flag is assigned only in the other branch, so edition 1 keeps
            // whatever value it already had.
            if (Edition == EditionEnum.edition1)
            {
                Nodes.Add(Trip);
                Nodes.Add(Operate);
                Nodes.Add(Str);
                Nodes.Add(TrMod);
                Nodes.Add(TripPulseTime);
            }
            else
            {
                // 기동 여부가 특기규격 사용시 필수가 된다.
                Str.Mandatory = IsCorporateProfileEnable;

                // 트립 모드가 특기규격 사용시 필수가 된다.
                TrMod_ed2_0.Mandatory = IsCorporateProfileEnable;
                Nodes.Add(Trip);
                Nodes.Add(Operate);
                Nodes.Add(Str);
                Nodes.Add(OpCntRs_ed2_0);
                Nodes.Add(TrMod_ed2_0);
                Nodes.Add(TripPulseTime);
            }
            // Runs for every node listed by either branch.
            Nodes.ForEach(x => x.UpdateSupport());
        }
    }
}
