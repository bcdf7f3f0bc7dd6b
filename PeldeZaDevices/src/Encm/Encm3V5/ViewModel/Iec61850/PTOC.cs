/*
 * Defines the PTOC logical node and which of its data objects are exposed in each edition. The
 * constructor builds every object, including integer and enum forms of the reset-curve and
 * direction settings under shared names, then calls Init. For edition 1, InitNodes lists the
 * integer forms. For other editions it lists OpCntRs, the TmAChr33 curve setting and the enum
 * forms, and makes StrVal and OperateDelayTime mandatory exactly when the corporate profile is
 * enabled. IsAllowEnable keeps TmASt from being switched on.
 */
using PeldeZa.Extensions;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850
{
    /// <summary>
    /// 과전류 보호
    /// </summary>
    public class PTOC : COMMON
    {
        /// <inheritdoc/>
        public override LogicalNodeType LnType => LogicalNodeType.PTOC;

        /// <summary>
        /// 기동
        /// </summary>
        public DirectionalProtectionActivation Str { get; set; }

        /// <summary>
        /// 동작
        /// </summary>
        public ACT Operate { get; set; }

        /// <summary>
        /// Named "TmASt", which is the name IsAllowEnable refuses to enable.
        /// </summary>
        public CurveShapeDescription TimingStatus { get; set; }

        public CURVE TimeCurve { get; set; }

        /// <summary>
        /// 기동 전류 설정 [A]
        /// </summary>
        public ASG StrVal { get; set; }

        /// <summary>
        /// 시간 배율
        /// </summary>
        public ASG TmMult { get; set; }

        /// <summary>
        /// 최소 동작 시간
        /// </summary>
        public IntegerSetting MinOpTmms { get; set; }

        /// <summary>
        /// 최대 동작 시간
        /// </summary>
        public IntegerSetting MaxOpTmms { get; set; }

        /// <summary>
        /// 동작 지연 시간
        /// </summary>
        public IntegerSetting OperateDelayTime { get; set; }

        /// <summary>
        /// 복귀 곡선 형태
        /// </summary>
        public IntegerSetting ResetCurveType { get; set; }

        /// <summary>
        /// 복귀 지연 시간
        /// </summary>
        public IntegerSetting ResetDelayTime { get; set; }

        /// <summary>
        /// 동작방향
        /// </summary>
        public IntegerSetting DirMod { get; set; }

        public INC OpCntRs_ed2_0 { get; set; }

        public CSG TimeCharacteristic { get; set; }

        public EnumSetting ResetCurveEnum { get; set; }

        public EnumSetting DirMod_ed2_0 { get; set; }

        /// <summary>
        /// Chains to the two-argument constructor with mandatory set to false.
        /// </summary>
        public PTOC(LogicalDevice parentNode) : this(parentNode, false)
        { }

        /// <summary>
        /// Every property is assigned before Init, because InitNodes adds them to Nodes.
        /// </summary>
        public PTOC(LogicalDevice parentNode, bool mandatory) : base(parentNode, string.Empty, mandatory)
        {
            Str = new DirectionalProtectionActivation(this, nameof(Str), true);
            Operate = new ACT(this, "Op", true);
            TimingStatus = new CurveShapeDescription(this, "TmASt");
            TimeCurve = new CURVE(this, "TmACrv");
            StrVal = new ASG(this, nameof(StrVal));
            TmMult = new ASG(this, nameof(TmMult));
            MinOpTmms = new IntegerSetting(this, nameof(MinOpTmms));
            MaxOpTmms = new IntegerSetting(this, nameof(MaxOpTmms));
            OperateDelayTime = new IntegerSetting(this, "OpDlTmms");
            ResetCurveType = new IntegerSetting(this, "TypRsCrv");
            ResetDelayTime = new IntegerSetting(this, "RsDlTmms");
            DirMod = new IntegerSetting(this, nameof(DirMod));
            OpCntRs_ed2_0 = new INC(this, nameof(OpCntRs));
            // Built for every edition but listed only outside edition 1.
            TimeCharacteristic = new CSG(this, "TmAChr33");
            // Has the same name, "TypRsCrv", as ResetCurveType; each edition lists only one of the
            // pair, as with DirMod and DirMod_ed2_0.
            ResetCurveEnum = new EnumSetting(this, "TypRsCrv");
            DirMod_ed2_0 = new EnumSetting(this, nameof(DirMod));
            Init();
        }

        /// <inheritdoc/>
        public override void InitNodes()
        {
            base.InitNodes();
            // In this branch the Mandatory flags of StrVal and OperateDelayTime keep whatever
            // value they already had; only the other branch assigns them.
            if (Edition == EditionEnum.edition1)
            {
                Nodes.Add(Str);
                Nodes.Add(Operate);
                Nodes.Add(TimingStatus);
                Nodes.Add(TimeCurve);
                Nodes.Add(StrVal);
                Nodes.Add(TmMult);
                Nodes.Add(MinOpTmms);
                Nodes.Add(MaxOpTmms);
                Nodes.Add(OperateDelayTime);
                Nodes.Add(ResetCurveType);
                Nodes.Add(ResetDelayTime);
                Nodes.Add(DirMod);
            }
            else
            {
                // 기동 전류 설정이 특기규격 사용시 필수가 된다.
                StrVal.Mandatory = IsCorporateProfileEnable;

                // 동작 지연 시간이 특기규격 사용시 필수가 된다.
                OperateDelayTime.Mandatory = IsCorporateProfileEnable;
                // The edition-2 order differs from edition 1: OpCntRs follows Op, and TmACrv and
                // TmAChr33 come before TmASt.
                Nodes.Add(Str);
                Nodes.Add(Operate);
                Nodes.Add(OpCntRs_ed2_0);
                Nodes.Add(TimeCurve);
                Nodes.Add(TimeCharacteristic);
                Nodes.Add(TimingStatus);
                Nodes.Add(StrVal);
                Nodes.Add(TmMult);
                Nodes.Add(MinOpTmms);
                Nodes.Add(MaxOpTmms);
                Nodes.Add(OperateDelayTime);
                Nodes.Add(ResetCurveEnum);
                Nodes.Add(ResetDelayTime);
                Nodes.Add(DirMod_ed2_0);
            }
            // Runs on every listed node after the Mandatory assignments above.
            Nodes.ForEach(x => x.UpdateSupport());
        }

        /// <inheritdoc/>
        public override bool IsAllowEnable(ModelNode node, bool value)
        {
            // TmASt는 UI 설정에서 제외한다.
            if((node.Name == "TmASt" && value == true))
            {
                // Only the name "TmASt" paired with value true is refused. For example, ("TmASt",
                // false) or ("StrVal", true) falls through to true, so TmASt can still be turned
                // off.
                return false;
            }
            return true;
        }
    }
}
