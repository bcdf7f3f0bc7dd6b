/*
 * Builds the view model for a PTOC logical node whose Nodes list depends on the IEC 61850 edition.
 * The constructor builds both the edition 1 objects and the edition 2 variants, and some variants
 * share a data name with their edition 1 counterpart but use a different type. InitNodes then adds
 * only the set that fits Edition. IsAllowEnable adds one rule for switching nodes on.
 */
using PeldeZa.Extensions;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850
{
    public class PTOC : COMMON
    {
        public override LogicalNodeType LnType => LogicalNodeType.PTOC;

        /// <summary>
        /// 일반 시작
        /// </summary>
        public DirectionalActivation Str { get; set; }

        /// <summary>
        /// 동작
        /// </summary>
        public ACT Op { get; set; }

        /// <summary>
        /// 동작 곡선 특성
        /// </summary>
        public CurveShapeDescription TmASt { get; set; }

        /// <summary>
        /// 동작 곡선 유형
        /// </summary>
        public CURVE TmACrv { get; set; }

        /// <summary>
        /// 시작 값을 설정
        /// </summary>
        public AnalogueSettingGroup StrVal { get; set; }

        /// <summary>
        /// 시간 배율 설정
        /// </summary>
        public AnalogueSettingGroup TmMult { get; set; }

        /// <summary>
        /// 최소 동작 시간
        /// </summary>
        public IntegerSetting MinOpTmms { get; set; }

        /// <summary>
        /// 최대 동작 시간
        /// </summary>
        public IntegerSetting MaxOpTmms { get; set; }

        /// <summary>
        /// 동작 지연 설정
        /// </summary>
        public IntegerSetting OpDlTmms { get; set; }

        /// <summary>
        /// 재설정 곡선 유형 설정
        /// </summary>
        public IntegerSetting TypRsCrv { get; set; }

        /// <summary>
        /// 재설정 지연 설정
        /// </summary>
        public IntegerSetting RsDlTmms { get; set; }

        /// <summary>
        /// 방향 모드 설정
        /// </summary>
        public IntegerSetting DirMod { get; set; }

        /// <summary>
        /// OC 운전 횟수
        /// </summary>
        public INC OpCntRs_ed2_0 { get; set; }

        /// <summary>
        /// OC 시간 특성 곡선 상수
        /// </summary>
        public CSG TmAChr33 { get; set; }

        /// <summary>
        /// 재설정 곡선 유형 설정
        /// </summary>
        public EnumSettingGroup TypRsCrv_ed2_0 { get; set; }

        /// <summary>
        /// 방향 모드 설정
        /// </summary>
        public EnumSettingGroup DirMod_ed2_0 { get; set; }

        /// <summary>
        /// Non-mandatory shortcut to the two-argument constructor.
        /// </summary>
        public PTOC(LogicalDevice parentNode) : this(parentNode, false)
        {
        }

        public PTOC(LogicalDevice parentNode, bool mandatory) : base(parentNode, string.Empty , mandatory)
        {
            Str = new DirectionalActivation(this, "Str",true);
            Op = new ACT(this, "Op",true);
            TmASt = new CurveShapeDescription(this, "TmASt");
            TmACrv = new CURVE(this, "TmACrv");
            StrVal = new AnalogueSettingGroup(this, "StrVal");
            TmMult = new AnalogueSettingGroup(this, "TmMult");
            MinOpTmms = new IntegerSetting(this, "MinOpTmms");
            MaxOpTmms = new IntegerSetting(this, "MaxOpTmms");
            OpDlTmms = new IntegerSetting(this, "OpDlTmms");
            TypRsCrv = new IntegerSetting(this, "TypRsCrv");
            RsDlTmms = new IntegerSetting(this, "RsDlTmms");
            DirMod = new IntegerSetting(this, "DirMod");

            OpCntRs_ed2_0 = new INC(this, "OpCntRs");
            TmAChr33 = new CSG(this, "TmAChr33");
            // TypRsCrv_ed2_0 and DirMod_ed2_0 reuse the data names "TypRsCrv" and "DirMod" of the
            // IntegerSetting objects above; InitNodes adds only one of each pair, so the node
            // never lists the same name twice.
            TypRsCrv_ed2_0 = new EnumSettingGroup(this, "TypRsCrv");
            DirMod_ed2_0 = new EnumSettingGroup(this, "DirMod");

            // Init runs after every data object exists, including both edition variants.
            Init();
        }

        public override void InitNodes()
        {
            base.InitNodes();

            // edition1 gets the original twelve objects. Every other edition value falls to
            // default, which swaps in the enum-setting variants and adds OpCntRs and TmAChr33.
            switch (Edition)
            {
                case EditionEnum.edition1:
                    Nodes.Add(Str);
                    Nodes.Add(Op);
                    Nodes.Add(TmASt);
                    Nodes.Add(TmACrv);
                    Nodes.Add(StrVal);
                    Nodes.Add(TmMult);
                    Nodes.Add(MinOpTmms);
                    Nodes.Add(MaxOpTmms);
                    Nodes.Add(OpDlTmms);
                    Nodes.Add(TypRsCrv);
                    Nodes.Add(RsDlTmms);
                    Nodes.Add(DirMod);
                    break;
                default:
                    // Mandatory is set only here, so StrVal and OpDlTmms are marked required
                    // exactly when IsCorporateProfileEnable is true for a non-edition-1 node; the
                    // edition1 branch leaves these flags as they are.
                    StrVal.Mandatory = IsCorporateProfileEnable;
                    OpDlTmms.Mandatory = IsCorporateProfileEnable;

                    Nodes.Add(Str);
                    Nodes.Add(Op);
                    Nodes.Add(OpCntRs_ed2_0);
                    Nodes.Add(TmACrv);
                    Nodes.Add(TmAChr33);
                    Nodes.Add(TmASt);
                    Nodes.Add(StrVal);
                    Nodes.Add(TmMult);
                    Nodes.Add(MinOpTmms);
                    Nodes.Add(MaxOpTmms);
                    Nodes.Add(OpDlTmms);
                    Nodes.Add(TypRsCrv_ed2_0);
                    Nodes.Add(RsDlTmms);
                    Nodes.Add(DirMod_ed2_0);
                    break;
            }

            // Refreshes support state once the list for the chosen edition is complete.
            Nodes.ForEach(x => x.UpdateSupport());
        }

        /// <summary>
        /// Vetoes only one change: turning TmASt on. For example, (TmASt, true) returns false,
        /// (TmASt, false) returns true, and (StrVal, true) returns true, so TmASt can be switched
        /// off but not on through this check. The match is on node.Name, so any node named TmASt is
        /// affected.
        /// </summary>
        public override bool IsAllowEnable(ModelNode node, bool value)
        {
            if(node.Name == "TmASt" && value)
            {
                return false;
            }

            return true;
        }
    }
}
