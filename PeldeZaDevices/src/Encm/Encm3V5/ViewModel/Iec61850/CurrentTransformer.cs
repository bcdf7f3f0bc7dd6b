/*
 * Defines the TCTR logical node. The constructor builds all its data objects, marks four as
 * corporate-profile objects supported from edition 2.0, and collects those four in
 * CorporateProfileCDC before calling Init. InitNodes lists objects by edition: edition 1 gets the
 * Amp value and five ASG settings. Other editions get name, health, operating time, sampled
 * values, the settings and the correction curve, plus the four corporate objects when
 * IsSupportCorporateProfile is true. UpdateSupport then runs on each listed node.
 */
using PeldeZa.Extensions;
using System.Collections.Generic;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850
{
    /// <summary>
    /// 변류기
    /// </summary>
    public class CurrentTransformer : COMMON
    {
        /// <inheritdoc/>
        public override LogicalNodeType LnType => LogicalNodeType.TCTR;

        /// <summary>
        /// 상전류 측정 값
        /// </summary>
        public SampledAnalogueValue Current { get; set; }

        /// <summary>
        /// 상전류 명판 1차 정격 전류
        /// </summary>
        public ASG RatedCurrent { get; set; }

        /// <summary>
        /// 정격 주파수
        /// </summary>
        public ASG RatedFrequency { get; set; }

        /// <summary>
        /// 상전류 명판 변류비
        /// </summary>
        public ASG Ratio { get; set; }

        /// <summary>
        /// 전류 명판 보정비
        /// </summary>
        public ASG Correction { get; set; }

        /// <summary>
        /// 전류 각도 보정값
        /// </summary>
        public ASG AngleCorrection { get; set; }

        /// <summary>
        /// 이름 - User defined name
        /// </summary>
        public DeviceNamePlate EEName_ed2_0 { get; set; }

        /// <summary>
        /// 외부 장치 상태 - External equipment health
        /// </summary>
        public EnumStatus EEHealth_ed2_0 { get; set; }

        /// <summary>
        /// 동작 시간 카운터 - Operating time
        /// </summary>
        public IntegerStatus OperatingHours { get; set; }

        /// <summary>
        /// 전류 샘플 값
        /// </summary>
        public SampledAnalogueValue CurrentSampledValues { get; set; }

        /// <summary>
        /// 보정 곡선
        /// </summary>
        public CSG CorrectionCurve { get; set; }

        public SinglePointStatus AlarmOperation { get; set; }

        /// <summary>
        /// 전류 정확도 클래스 - Accuracy class
        /// </summary>
        public VSD NameplateAccuracyRating { get; set; }

        /// <summary>
        /// 1차 정격전류 명판(최대값) - Nameplate ratings of the transformer
        /// </summary>
        public VSD NameplateRatedCurrent { get; set; }

        public VSD NamClipRtg { get; set; }

        //List<>타입은 전력 전용 규격으로 적용되므로 전용 규격의 사용 유무에 따라 노드에 추가된다.
        private List<CDC> CorporateProfileCDC { get; set; }

        /// <summary>
        /// Chains to the two-argument constructor with mandatory set to false.
        /// </summary>
        public CurrentTransformer(LogicalDevice parentNode) : this(parentNode, false)
        { }

        /// <summary>
        /// Gives the base an empty name and assigns every property before Init, since InitNodes
        /// adds them to Nodes.
        /// </summary>
        public CurrentTransformer(LogicalDevice parentNode, bool mandatory) : base(parentNode, string.Empty, mandatory)
        {
            // Named "Amp" and listed only for edition 1; other editions list the "AmpSv" object
            // instead.
            Current = new SampledAnalogueValue(this, "Amp", true);
            RatedCurrent = new ASG(this, "ARtg");
            RatedFrequency = new ASG(this, "HzRtg");
            Ratio = new ASG(this, "Rat");
            Correction = new ASG(this, "Cor");
            AngleCorrection = new ASG(this, "AngCor");
            EEName_ed2_0 = new DeviceNamePlate(this, nameof(EEName));
            EEHealth_ed2_0 = new EnumStatus(this, nameof(EEHealth));
            OperatingHours = new IntegerStatus(this, nameof(OpTmh));
            CurrentSampledValues = new SampledAnalogueValue(this, "AmpSv", true);
            CorrectionCurve = new CSG(this, "CorCrv");
            // The object initializers limit these four to EditionSince2_0 and flag them as
            // corporate profile. The IsExData loop in InitNodes reaches them only through
            // CorporateProfileCDC.
            AlarmOperation = new SinglePointStatus(this, "AlmOp") { EditionSupportList = EditionSince2_0, IsCorporateProfile = true };
            NameplateAccuracyRating = new VSD(this, "NamAccRtg") { EditionSupportList = EditionSince2_0, IsCorporateProfile = true };
            NameplateRatedCurrent = new VSD(this, "NamARtg") { EditionSupportList = EditionSince2_0, IsCorporateProfile = true };
            NamClipRtg = new VSD(this, nameof(NamClipRtg)) { EditionSupportList = EditionSince2_0, IsCorporateProfile = true };
            // This list only drives the IsExData update, while membership in Nodes is decided
            // separately in InitNodes. A new corporate object therefore has to be added in both
            // places.
            CorporateProfileCDC = new List<CDC>();
            CorporateProfileCDC.Add(AlarmOperation);
            CorporateProfileCDC.Add(NameplateAccuracyRating);
            CorporateProfileCDC.Add(NameplateRatedCurrent);
            CorporateProfileCDC.Add(NamClipRtg);
            Init();
        }

        /// <inheritdoc/>
        public override void InitNodes()
        {
            base.InitNodes();
            // Edition 1 lists no corporate object and does not touch their IsExData.
            if (Edition == EditionEnum.edition1)
            {
                Nodes.Add(Current);
                Nodes.Add(RatedCurrent);
                Nodes.Add(RatedFrequency);
                Nodes.Add(Ratio);
                Nodes.Add(Correction);
                Nodes.Add(AngleCorrection);
            }
            else
            {
                // Each corporate object's IsExData is set from IsCorporateProfileEnable before its
                // own InitNodes is called. This runs even when IsSupportCorporateProfile is false
                // and the objects are then left out of Nodes.
                foreach (var cdc in CorporateProfileCDC)
                {
                    cdc.IsExData = IsCorporateProfileEnable;
                    cdc.InitNodes();
                }
                Nodes.Add(EEName_ed2_0);
                Nodes.Add(EEHealth_ed2_0);
                Nodes.Add(OperatingHours);
                // IsSupportCorporateProfile decides whether the four objects appear at all.
                // IsCorporateProfileEnable only sets their IsExData; for example, support true
                // with enable false lists them with IsExData false.
                if (IsSupportCorporateProfile)
                {
                    Nodes.Add(AlarmOperation);
                    Nodes.Add(NameplateAccuracyRating);
                    Nodes.Add(NameplateRatedCurrent);
                    Nodes.Add(NamClipRtg);
                }
                // The rest follows the edition-1 settings order, with AmpSv in front and CorCrv
                // appended.
                Nodes.Add(CurrentSampledValues);
                Nodes.Add(RatedCurrent);
                Nodes.Add(RatedFrequency);
                Nodes.Add(Ratio);
                Nodes.Add(Correction);
                Nodes.Add(AngleCorrection);
                Nodes.Add(CorrectionCurve);
            }
            // Runs after either branch, so UpdateSupport reaches every listed node, including
            // anything base.InitNodes put in Nodes.
            Nodes.ForEach(x => x.UpdateSupport());
        }
    }
}
