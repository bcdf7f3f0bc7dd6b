/*
 * Defines the TVTR logical node. The constructor builds all data objects, flags three VSD objects
 * as edition-2.0 corporate-profile objects and gathers them in CorporateProfileCDC, then calls
 * Init. For edition 1, InitNodes lists Vol, FuFail and five ASG settings. Other editions first set
 * each corporate object's IsExData, then list name, health, operating time, FuFail, the corporate
 * objects when supported, VolSv, the same settings and CorCrv. UpdateSupport then runs on each
 * listed node.
 */
using PeldeZa.Extensions;
using System.Collections.Generic;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850
{
    /// <summary>
    /// 전압 변성기
    /// </summary>
    public class VoltageTransformer : COMMON
    {
        /// <inheritdoc/>
        public override LogicalNodeType LnType => LogicalNodeType.TVTR;

        /// <summary>
        /// 상간 - 상전압
        /// </summary>
        public SampledAnalogueValue Voltage { get; set; }

        /// <summary>
        /// 퓨즈 고장
        /// </summary>
        public SinglePointStatus FuFail { get; set; }

        /// <summary>
        /// 1차측 정격 전압
        /// </summary>
        public ASG RatedVoltage { get; set; }

        /// <summary>
        /// 정격 주파수
        /// </summary>
        public ASG RatedFrequency { get; set; }

        /// <summary>
        /// 변압비 명판
        /// </summary>
        public ASG Ratio { get; set; }

        /// <summary>
        /// 전압 보정비
        /// </summary>
        public ASG Correction { get; set; }

        /// <summary>
        /// 전압 보정 각도
        /// </summary>
        public ASG AngleCorrection { get; set; }

        /// <summary>
        /// 이름
        /// </summary>
        public DeviceNamePlate EEName_ed2_0 { get; set; }

        /// <summary>
        /// 외부 장치 상태
        /// </summary>
        public EnumStatus EEHealth_ed2_0 { get; set; }

        /// <summary>
        /// 현재 계기 동작 시간
        /// </summary>
        public IntegerStatus OperatingHours { get; set; }

        /// <summary>
        /// 전압 샘플 값
        /// </summary>
        public SampledAnalogueValue VoltageSampledValues { get; set; }

        /// <summary>
        /// 보정 곡선
        /// </summary>
        public CSG CorrectionCurve { get; set; }

        /// <summary>
        /// 전압 정확도 클래스
        /// </summary>
        public VSD NameplateAccuracyRating { get; set; }

        /// <summary>
        /// 1차측 정격 전압(최대값)
        /// </summary>
        public VSD NameplateRatedVoltage { get; set; }

        public VSD NamClipRtg { get; set; }

        // List<>타입은 전력 전용 규격으로 적용되므로 전용 규격의 사용 유무에 따라 노드에 추가된다.
        private List<CDC> CorporateProfileCDC { get; set; }

        /// <summary>
        /// Chains to the two-argument constructor with mandatory set to false.
        /// </summary>
        public VoltageTransformer(LogicalDevice parentNode) : this(parentNode, false)
        { }

        /// <summary>
        /// Every property is assigned before Init, because InitNodes adds them to Nodes.
        /// </summary>
        public VoltageTransformer(LogicalDevice parentNode, bool mandatory) : base(parentNode, string.Empty, mandatory)
        {
            // Named "Vol" and listed only for edition 1; other editions list "VolSv" in its place.
            Voltage = new SampledAnalogueValue(this, "Vol", true);
            // Listed in both editions: second in edition 1, and after operating hours in edition
            // 2.
            FuFail = new SinglePointStatus(this, nameof(FuFail));
            RatedVoltage = new ASG(this, "VRtg");
            RatedFrequency = new ASG(this, "HzRtg");
            Ratio = new ASG(this, "Rat");
            Correction = new ASG(this, "Cor");
            AngleCorrection = new ASG(this, "AngCor");
            EEName_ed2_0 = new DeviceNamePlate(this, nameof(EEName));
            EEHealth_ed2_0 = new EnumStatus(this, nameof(EEHealth));
            OperatingHours = new IntegerStatus(this, nameof(OpTmh));
            VoltageSampledValues = new SampledAnalogueValue(this, "VolSv", true);
            CorrectionCurve = new CSG(this, "CorCrv");
            // The initializers limit these three VSD objects to EditionSince2_0 and flag them as
            // corporate profile.
            NameplateAccuracyRating = new VSD(this, "NamAccRtg") { EditionSupportList = EditionSince2_0, IsCorporateProfile = true };
            NameplateRatedVoltage = new VSD(this, "NamARtg") { EditionSupportList = EditionSince2_0, IsCorporateProfile = true };
            NamClipRtg = new VSD(this, nameof(NamClipRtg)) { EditionSupportList = EditionSince2_0, IsCorporateProfile = true };
            // This list only drives the IsExData loop, and IsSupportCorporateProfile separately
            // decides whether the objects appear in Nodes. A new corporate object must be added in
            // both places.
            CorporateProfileCDC = new List<CDC>();
            CorporateProfileCDC.Add(NameplateAccuracyRating);
            CorporateProfileCDC.Add(NameplateRatedVoltage);
            CorporateProfileCDC.Add(NamClipRtg);
            Init();
        }

        /// <inheritdoc/>
        public override void InitNodes()
        {
            base.InitNodes();
            // Edition 1 lists no corporate object and leaves their IsExData untouched.
            if (Edition == EditionEnum.edition1)
            {
                Nodes.Add(Voltage);
                Nodes.Add(FuFail);
                Nodes.Add(RatedVoltage);
                Nodes.Add(RatedFrequency);
                Nodes.Add(Ratio);
                Nodes.Add(Correction);
                Nodes.Add(AngleCorrection);
            }
            else
            {
                // IsExData is set before each object's own InitNodes runs. This happens even when
                // IsSupportCorporateProfile is false and the objects are then left out.
                foreach (var cdc in CorporateProfileCDC)
                {
                    cdc.IsExData = IsCorporateProfileEnable;
                    cdc.InitNodes();
                }

                Nodes.Add(EEName_ed2_0);
                Nodes.Add(EEHealth_ed2_0);
                Nodes.Add(OperatingHours);
                Nodes.Add(FuFail);
                // For example, support true with enable false lists the three objects with
                // IsExData false, while support false omits them whatever IsExData holds.
                if (IsSupportCorporateProfile)
                {
                    Nodes.Add(NameplateAccuracyRating);
                    Nodes.Add(NameplateRatedVoltage);
                    Nodes.Add(NamClipRtg);
                }

                // The remaining order matches edition 1's settings, with VolSv first and CorCrv
                // appended.
                Nodes.Add(VoltageSampledValues);
                Nodes.Add(RatedVoltage);
                Nodes.Add(RatedFrequency);
                Nodes.Add(Ratio);
                Nodes.Add(Correction);
                Nodes.Add(AngleCorrection);
                Nodes.Add(CorrectionCurve);
            }
            // Reaches every node listed by either branch, including whatever base.InitNodes put in
            // Nodes.
            Nodes.ForEach(x => x.UpdateSupport());
        }
    }
}
