using PeldeZa.Extensions;
using System.Collections.Generic;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850
{
    /// <summary>
    /// Disconnector switch node. Its objects are chosen by model edition and by the corporate
    /// profile, like the circuit breaker's without the breaker-only capacity and timing objects.
    /// </summary>
    public class Disconnector : COMMON
    {
        public override LogicalNodeType LnType => LogicalNodeType.XSWI;

        /// <summary>
        /// 개폐기 위치 및 상태
        /// </summary>
        public DPC Pos { get; set; }

        /// <summary>
        /// 개폐기 OPEN 동작 차단
        /// </summary>
        public SinglePointControl BlockOpening { get; set; }

        /// <summary>
        /// 개폐기 CLOSE 동작 차단
        /// </summary>
        public SinglePointControl BlockClosing { get; set; }

        /// <summary>
        /// 개폐기 충전 모터 동작 가능 상태
        /// </summary>
        public SinglePointControl ChargeMotorEnable { get; set; }

        /// <summary>
        /// 개폐기 유형
        /// </summary>
        public IntegerStatus SwitchType { get; set; }

        /// <summary>
        /// 개폐 동작 기능
        /// </summary>
        public IntegerStatus SwOpCap { get; set; }

        /// <summary>
        /// 최대 동작 용량
        /// </summary>
        public IntegerStatus MaxOpCap { get; set; }

        /// <summary>
        /// 이름
        /// </summary>
        public DeviceNamePlate EEName_ed2_0 { get; set; }

        /// <summary>
        /// 외부 장치 상태
        /// </summary>
        public EnumStatus EEHealth_ed2_0 { get; set; }

        /// <summary>
        /// 로컬 키 상태
        /// </summary>
        public SinglePointStatus LocKey { get; set; }

        /// <summary>
        /// 로컬 제어
        /// </summary>
        public SinglePointStatus Local { get; set; }

        /// <summary>
        /// 조작 횟수 계산기
        /// </summary>
        public IntegerStatus OpCnt_ed2_0 { get; set; }

        /// <summary>
        /// 개폐기 유형 열거형
        /// </summary>
        public EnumStatus SwitchTypeEnum { get; set; }

        /// <summary>
        /// 개폐 동작 기능 열거형
        /// </summary>
        public EnumStatus SwOpCap_ed2_0 { get; set; }

        /// <summary>
        /// 개폐기 불일치
        /// </summary>
        public SinglePointStatus Discrepancy { get; set; }

        /// <summary>
        /// 개폐기 주제어 상태
        /// </summary>
        public SinglePointControl LocalStatus { get; set; }

        public SinglePointControl RepMod { get; set; }

        //List<>타입은 전력 전용 규격으로 적용되므로 전용 규격의 사용 유무에 따라 노드에 추가된다.
        private List<CDC> CorporateProfileCDC { get; set; }

        /// <summary>
        /// Delegates with mandatory set to false.
        /// </summary>
        public Disconnector(LogicalDevice parentNode) : this(parentNode, false)
        { }

        public Disconnector(LogicalDevice parentNode, bool mandatory) : base(parentNode, string.Empty, mandatory)
        {
            Pos = new DPC(this, nameof(Pos), true);
            BlockOpening = new SinglePointControl(this, "BlkOpn", true);
            BlockClosing = new SinglePointControl(this, "BlkCls", true);
            ChargeMotorEnable = new SinglePointControl(this, "ChaMotEna");
            // SwitchType and SwitchTypeEnum both use "SwTyp". ed1_1 adds the integer status and
            // later editions add the enum status, so the name appears once.
            SwitchType = new IntegerStatus(this, "SwTyp", true);
            SwOpCap = new IntegerStatus(this, nameof(SwOpCap), true);
            MaxOpCap = new IntegerStatus(this, nameof(MaxOpCap));
            EEName_ed2_0 = new DeviceNamePlate(this, nameof(EEName));
            EEHealth_ed2_0 = new EnumStatus(this, nameof(EEHealth));
            LocKey = new SinglePointStatus(this, nameof(LocKey));
            // Local carries the inherited Loc name and is added only in later editions. ed1_1
            // flags the inherited Loc instead.
            Local = new SinglePointStatus(this, nameof(Loc), true);
            OpCnt_ed2_0 = new IntegerStatus(this, nameof(OpCnt), true);
            SwitchTypeEnum = new EnumStatus(this, "SwTyp", true);
            // SwOpCap_ed2_0 replaces the integer SwOpCap under the same name in later editions.
            SwOpCap_ed2_0 = new EnumStatus(this, nameof(SwOpCap));
            Discrepancy = new SinglePointStatus(this, "Dsc");
            LocalStatus = new SinglePointControl(this, "LocSta");
            RepMod = new SinglePointControl(this, nameof(RepMod)) { EditionSupportList = EditionSince2_0, IsCorporateProfile = true };
            // RepMod is the only profile object here. The list must stay in step with the
            // IsSupportCorporateProfile block.
            CorporateProfileCDC = new List<CDC>();
            CorporateProfileCDC.Add(RepMod);
            Init();
        }

        public override void InitNodes()
        {
            base.InitNodes();
            if (Edition == EditionEnum.edition1)
            {
                // The inherited Loc and OpCnt are made mandatory in ed1_1 only. Later editions add
                // their own objects with those names.
                Loc.Mandatory = true;
                OpCnt.Mandatory = true;
                Nodes.Add(Pos);
                Nodes.Add(BlockOpening);
                Nodes.Add(BlockClosing);
                Nodes.Add(ChargeMotorEnable);
                Nodes.Add(SwitchType);
                Nodes.Add(SwOpCap);
                Nodes.Add(MaxOpCap);
            }
            else
            {
                // 로컬 키 상태가 특기규격 사용시 필수가 된다.
                LocKey.Mandatory = IsCorporateProfileEnable;

                // 주제어 상태 연결이 특기규격 사용시 필수가 된다.
                LocalStatus.Mandatory = IsCorporateProfileEnable;

                // IsExData is refreshed on every call, even when RepMod is left out of Nodes.
                foreach (var cdc in CorporateProfileCDC)
                {
                    cdc.IsExData = IsCorporateProfileEnable;
                    cdc.InitNodes();
                }
                Nodes.Add(EEName_ed2_0);
                Nodes.Add(EEHealth_ed2_0);
                Nodes.Add(LocKey);
                Nodes.Add(Local);
                Nodes.Add(OpCnt_ed2_0);
                Nodes.Add(SwitchTypeEnum);
                Nodes.Add(SwOpCap_ed2_0);
                Nodes.Add(MaxOpCap);
                Nodes.Add(Discrepancy);
                // RepMod goes between Dsc and LocSta. Insertion order is kept.
                if (IsSupportCorporateProfile)
                {
                    Nodes.Add(RepMod);
                }
                Nodes.Add(LocalStatus);
                Nodes.Add(Pos);
                Nodes.Add(BlockOpening);
                Nodes.Add(BlockClosing);
                Nodes.Add(ChargeMotorEnable);
            }
            // This runs after the Mandatory assignments above, so support reflects the current
            // edition and profile.
            Nodes.ForEach(x => x.UpdateSupport());
        }
    }
}
