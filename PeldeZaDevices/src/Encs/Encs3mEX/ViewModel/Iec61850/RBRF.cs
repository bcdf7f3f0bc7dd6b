/*
 * Builds the view model for an RBRF logical node with start and operate data plus settings, laid
 * out per IEC 61850 edition. The constructor builds both integer-setting and enum-setting versions
 * of FailMod and ReTrMod, each pair sharing one data name. InitNodes picks the version that
 * matches Edition, so the Nodes list never holds both. Edition 2 and later also gain the OpCntRs
 * counter and mandatory flags driven by the corporate profile.
 */
using PeldeZa.Extensions;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850
{

    public class RBRF : COMMON
    {
        public override LogicalNodeType LnType => LogicalNodeType.RBRF;

        /// <summary>
        /// 일반 시작
        /// </summary>
        public DirectionalActivation Str { get; set; }

        /// <summary>
        /// 외부 트립 작동
        /// </summary>
        public ACT OpEx { get; set; }

        /// <summary>
        /// 내부 트립 작동
        /// </summary>
        public ACT OpIn { get; set; }

        /// <summary>
        /// 차단기 실패 검출 모드
        /// </summary>
        public IntegerSetting FailMod { get; set; }

        /// <summary>
        /// 차단기 실패 시간
        /// </summary>
        public IntegerSetting FailTmms { get; set; }

        /// <summary>
        /// 단상 트립 시간
        /// </summary>
        public IntegerSetting SPlTrTmms { get; set; }

        /// <summary>
        /// 전상 트립 시간
        /// </summary>
        public IntegerSetting TPTrTmms { get; set; }

        /// <summary>
        /// 전류 검출 설정
        /// </summary>
        public AnalogueSettingGroup DetValA { get; set; }

        /// <summary>
        /// 재 트립 모드
        /// </summary>
        public IntegerSetting ReTrMod { get; set; }

        /// <summary>
        /// 동작 횟수
        /// </summary>
        public INC OpCntRs_ed2_0 { get; set; }

        /// <summary>
        /// 차단기 실패 검출 모드
        /// </summary>
        public EnumSettingGroup FailMod_ed2_0 { get; set; }

        /// <summary>
        /// 재 트립 모드
        /// </summary>
        public EnumSettingGroup ReTrMod_ed2_0 { get; set; }

        /// <summary>
        /// Non-mandatory shortcut to the two-argument constructor.
        /// </summary>
        public RBRF(LogicalDevice parentNode) : this(parentNode, false)
        {
        }

        public RBRF(LogicalDevice parentNode, bool mandatory) : base(parentNode, string.Empty,mandatory)
        {
            Str = new DirectionalActivation(this, "Str");
            OpEx = new ACT(this, "OpEx");
            OpIn = new ACT(this, "OpIn");
            FailMod = new IntegerSetting(this, "FailMod");
            FailTmms = new IntegerSetting(this, "FailTmms");
            SPlTrTmms = new IntegerSetting(this, "SPlTrTmms");
            TPTrTmms = new IntegerSetting(this, "TPTrTmms");
            DetValA = new AnalogueSettingGroup(this, "DetValA");
            ReTrMod = new IntegerSetting(this, "ReTrMod");

            // These are the edition 2 variants. Their C# names carry _ed2_0, but their data names
            // match the edition 1 objects; for example, both FailMod and FailMod_ed2_0 are named
            // "FailMod".
            OpCntRs_ed2_0 = new INC(this, "OpCntRs");
            FailMod_ed2_0 = new EnumSettingGroup(this, "FailMod");
            ReTrMod_ed2_0 = new EnumSettingGroup(this, "ReTrMod");

            // Called after every data object from both editions is assigned.
            Init();
        }

        public override void InitNodes()
        {
            base.InitNodes();

            // edition1 takes the nine original objects in order; any other edition value goes to
            // default.
            switch (Edition)
            {
                case EditionEnum.edition1:
                    Nodes.Add(Str);
                    Nodes.Add(OpEx);
                    Nodes.Add(OpIn);
                    Nodes.Add(FailMod);
                    Nodes.Add(FailTmms);
                    Nodes.Add(SPlTrTmms);
                    Nodes.Add(TPTrTmms);
                    Nodes.Add(DetValA);
                    Nodes.Add(ReTrMod);
                    break;
                default:
                    // These three become mandatory exactly when IsCorporateProfileEnable is true;
                    // the flags are set before the objects are added and before UpdateSupport runs
                    // on them.
                    Str.Mandatory = IsCorporateProfileEnable;
                    FailMod_ed2_0.Mandatory = IsCorporateProfileEnable;
                    ReTrMod_ed2_0.Mandatory = IsCorporateProfileEnable;

                    Nodes.Add(Str);
                    Nodes.Add(OpEx);
                    Nodes.Add(OpIn);
                    Nodes.Add(OpCntRs_ed2_0);
                    // FailMod_ed2_0 takes the slot of the integer FailMod, and ReTrMod_ed2_0 below
                    // takes that of ReTrMod, so the order matches edition1 with OpCntRs inserted
                    // after OpIn.
                    Nodes.Add(FailMod_ed2_0);
                    Nodes.Add(FailTmms);
                    Nodes.Add(SPlTrTmms);
                    Nodes.Add(TPTrTmms);
                    Nodes.Add(DetValA);
                    Nodes.Add(ReTrMod_ed2_0);
                    break;
            }

            // Refreshes support state across the finished list.
            Nodes.ForEach(x => x.UpdateSupport());
        }
    }
}
