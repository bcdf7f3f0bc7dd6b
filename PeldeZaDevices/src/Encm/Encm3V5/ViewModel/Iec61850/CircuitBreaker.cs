using PeldeZa.Extensions;
using System.Collections.Generic;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850
{
    /// <summary>
    /// 차단기
    /// </summary>
    public class CircuitBreaker : COMMON
    {
        /// <inheritdoc/>
        public override LogicalNodeType LnType => LogicalNodeType.XCBR;

        /// <summary>
        /// 차단기 위치 및 상태
        /// </summary>
        public DPC Pos { get; set; }

        /// <summary>
        /// 차단기 OPEN 동작 차단
        /// </summary>
        public SinglePointControl BlockOpening { get; set; }

        /// <summary>
        /// 차단기 CLOSE 동작 차단
        /// </summary>
        public SinglePointControl BlockClosing { get; set; }

        /// <summary>
        /// 차단기 충전 모터 동작 가능 상태
        /// </summary>
        public SinglePointControl ChargeMotorEnable { get; set; }

        /// <summary>
        /// 누적 차단 전류
        /// </summary>
        public BinaryCounter SumSwARs { get; set; }

        /// <summary>
        /// 차단기 동작 기능 - 차단 동작 용량
        /// </summary>
        public IntegerStatus CBOpCap { get; set; }

        /// <summary>
        /// 차단기 동작 기능 - 위상 제어 개폐 기능
        /// </summary>
        public IntegerStatus POWCap { get; set; }

        /// <summary>
        /// 차단기 동작 기능 - 최대 투입 용량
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
        /// 차단기 동작 기능 열거형
        /// </summary>
        public EnumStatus CBOpCap_ed2_0 { get; set; }

        /// <summary>
        /// 차단기 동작 기능 열거형
        /// </summary>
        public EnumStatus POWCap_ed2_0 { get; set; }

        /// <summary>
        /// 차단기 불일치
        /// </summary>
        public SinglePointStatus Discrepancy { get; set; }

        /// <summary>
        /// 차단기 주제어 상태
        /// </summary>
        public SinglePointControl LocalStatus { get; set; }

        /// <summary>
        /// 주개폐장치 동작시간
        /// </summary>
        public IntegerSetting BreakerTime { get; set; }

        /// <summary>
        /// 비상 트립
        /// </summary>
        public SinglePointStatus EmergencyTrip { get; set; }

        /// <summary>
        /// RepMod is a corporate profile object from edition 2.0 on, added only when the profile is
        /// supported.
        /// </summary>
        public SinglePointControl RepMod { get; set; }

        //List<>타입은 전력 전용 규격으로 적용되므로 전용 규격의 사용 유무에 따라 노드에 추가된다.
        private List<CDC> CorporateProfileCDC { get; set; }

        /// <summary>
        /// Delegates with mandatory set to false.
        /// </summary>
        public CircuitBreaker(LogicalDevice parentNode) : this(parentNode, false)
        { }

        public CircuitBreaker(LogicalDevice parentNode, bool mandatory) : base(parentNode, string.Empty, mandatory)
        {
            Pos = new DPC(this, nameof(Pos), true);
            BlockOpening = new SinglePointControl(this, "BlkOpn", true);
            BlockClosing = new SinglePointControl(this, "BlkCls", true);
            ChargeMotorEnable = new SinglePointControl(this, "ChaMotEna");
            SumSwARs = new BinaryCounter(this, nameof(SumSwARs));
            // CBOpCap and POWCap are integer statuses in ed1_1. In later editions, enum statuses
            // with the same names replace them. MaxOpCap stays an integer status in both editions.
            CBOpCap = new IntegerStatus(this, nameof(CBOpCap), true);
            POWCap = new IntegerStatus(this, nameof(POWCap));
            MaxOpCap = new IntegerStatus(this, nameof(MaxOpCap));
            EEName_ed2_0 = new DeviceNamePlate(this, nameof(EEName));
            EEHealth_ed2_0 = new EnumStatus(this, nameof(EEHealth));
            LocKey = new SinglePointStatus(this, nameof(LocKey));
            // Local carries the name of the inherited Loc member. ed1_1 flags the inherited Loc as
            // mandatory and never adds Local.
            Local = new SinglePointStatus(this, nameof(Loc), true);
            // OpCnt_ed2_0 likewise shares the inherited OpCnt name, so it is added only in later
            // editions.
            OpCnt_ed2_0 = new IntegerStatus(this, nameof(OpCnt), true);
            CBOpCap_ed2_0 = new EnumStatus(this, nameof(CBOpCap));
            POWCap_ed2_0 = new EnumStatus(this, nameof(POWCap));
            Discrepancy = new SinglePointStatus(this, "Dsc");
            LocalStatus = new SinglePointControl(this, "LocSta");
            BreakerTime = new IntegerSetting(this, "CBTmms");
            // EmergencyTrip and RepMod are the only profile objects here, and both must also
            // appear in CorporateProfileCDC.
            EmergencyTrip = new SinglePointStatus(this, "EmgTr", true) { EditionSupportList = EditionSince2_0, IsCorporateProfile = true };
            RepMod = new SinglePointControl(this, nameof(RepMod)) { EditionSupportList = EditionSince2_0, IsCorporateProfile = true };
            CorporateProfileCDC = new List<CDC>();
            CorporateProfileCDC.Add(EmergencyTrip);
            CorporateProfileCDC.Add(RepMod);
            Init();
        }

        /// <inheritdoc/>
        public override void InitNodes()
        {
            base.InitNodes();
            if (Edition == EditionEnum.edition1)
            {
                // The inherited members are flagged here in place of the ed1_1 additions of Local
                // and OpCnt_ed2_0.
                Loc.Mandatory = true;
                OpCnt.Mandatory = true;
                Nodes.Add(Pos);
                Nodes.Add(BlockOpening);
                Nodes.Add(BlockClosing);
                Nodes.Add(ChargeMotorEnable);
                Nodes.Add(SumSwARs);
                Nodes.Add(CBOpCap);
                Nodes.Add(POWCap);
                Nodes.Add(MaxOpCap);
            }
            else
            {
                // 로컬 키 상태가 특기규격 사용시 필수가 된다.
                LocKey.Mandatory = IsCorporateProfileEnable;

                // 주제어 상태 연결이 특기규격 사용시 필수가 된다.
                LocalStatus.Mandatory = IsCorporateProfileEnable;

                // IsExData is refreshed before the objects are conditionally added, so the flag is
                // already current when they enter Nodes.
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
                Nodes.Add(CBOpCap_ed2_0);
                Nodes.Add(POWCap_ed2_0);
                Nodes.Add(MaxOpCap);
                Nodes.Add(Discrepancy);
                // There are two separate checks so EmergencyTrip sits before SumSwARs and RepMod
                // after it, keeping each in its place in the sequence.
                if (IsSupportCorporateProfile)
                {
                    Nodes.Add(EmergencyTrip);
                }
                Nodes.Add(SumSwARs);
                if (IsSupportCorporateProfile)
                {
                    Nodes.Add(RepMod);
                }
                Nodes.Add(LocalStatus);
                Nodes.Add(Pos);
                Nodes.Add(BlockOpening);
                Nodes.Add(BlockClosing);
                Nodes.Add(ChargeMotorEnable);
                // BreakerTime is added only in later editions.
                Nodes.Add(BreakerTime);
            }
            // This runs after LocKey and LocalStatus have been flagged for the current profile.
            Nodes.ForEach(x => x.UpdateSupport());
        }
    }
}
