/*
 * Builds the view model for a PTRC logical node whose Nodes list follows Edition. edition1 lists
 * Tr, Op, Str, TrMod and TrPlsTmms, while any other edition replaces the integer TrMod with an
 * enum setting group of the same data name and adds OpCntRs.
 */
using PeldeZa.Extensions;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850
{
    public class PTRC :COMMON
    {

        public override LogicalNodeType LnType => LogicalNodeType.PTRC;

        /// <summary>
        /// 트립
        /// </summary>
        public ACT Tr { get; set; }

        /// <summary>
        /// 동작
        /// </summary>
        public ACT Op { get; set; }

        /// <summary>
        /// 일반 시작
        /// </summary>
        public DirectionalActivation Str { get; set; }

        /// <summary>
        /// 트립 모드
        /// </summary>
        public IntegerSetting TrMod { get; set; }

        /// <summary>
        /// 트립 펄스 작동 시간
        /// </summary>
        public IntegerSetting TrPlsTmms { get; set; }

        /// <summary>
        /// 트립 작동 횟수
        /// </summary>
        public INC OpCntRs_ed2_0 { get; set; }

        /// <summary>
        /// 트립 모드
        /// </summary>
        public EnumSettingGroup TrMod_ed2_0 { get; set; }

        /// <summary>
        /// Non-mandatory shortcut to the two-argument constructor.
        /// </summary>
        public PTRC(LogicalDevice parentNode) : this(parentNode, false)
        {
        }

        public PTRC(LogicalDevice parentNode, bool mandatory) : base(parentNode, string.Empty , mandatory)
        {
            Tr = new ACT(this, "Tr");
            Op = new ACT(this, "Op");
            Str = new DirectionalActivation(this, "Str");
            TrMod = new IntegerSetting(this, "TrMod");
            TrPlsTmms = new IntegerSetting(this, "TrPlsTmms");

            OpCntRs_ed2_0 = new INC(this,"OpCntRs");
            // Shares the data name "TrMod" with the IntegerSetting above; InitNodes only ever adds
            // one of the two.
            TrMod_ed2_0 = new EnumSettingGroup(this,"TrMod");

            // Called last, after both TrMod variants exist.
            Init();
        }

        public override void InitNodes()
        {
            base.InitNodes();

            switch (Edition)
            {
                case EditionEnum.edition1:
                    Nodes.Add(Tr);
                    Nodes.Add(Op);
                    Nodes.Add(Str);
                    Nodes.Add(TrMod);
                    Nodes.Add(TrPlsTmms);
                    break;
                default:

                    // Str and TrMod_ed2_0 become mandatory only when IsCorporateProfileEnable is
                    // true; the edition1 branch does not touch these flags.
                    Str.Mandatory = IsCorporateProfileEnable;
                    TrMod_ed2_0.Mandatory = IsCorporateProfileEnable;

                    Nodes.Add(Tr);
                    Nodes.Add(Op);
                    Nodes.Add(Str);
                    Nodes.Add(OpCntRs_ed2_0);
                    Nodes.Add(TrMod_ed2_0);
                    Nodes.Add(TrPlsTmms);
                    break;
            }

            // Runs after the edition branch so every listed node, base entries included, refreshes
            // its support state.
            Nodes.ForEach(x => x.UpdateSupport());
        }
    }
}
