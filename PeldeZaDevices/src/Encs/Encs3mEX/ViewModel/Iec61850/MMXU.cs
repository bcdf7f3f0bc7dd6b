using System.Collections.Generic;
using PeldeZa.Extensions;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850
{
    /// <summary>
    /// Three-phase measurement logical node. Edition 1 lists totals, frequency and the per-phase
    /// wye and delta values. Later editions add PNV, per-phase average, maximum and minimum values,
    /// the ClcTotVA and PFSign settings, and three optional phase-to-phase impedance extensions.
    /// </summary>
    public class MMXU : COMMON
    {
        public override LogicalNodeType LnType => LogicalNodeType.MMXU;

        /// <summary>
        /// 총 유효 전력
        /// </summary>
        public MeasuredValue TotW { get; set; }

        /// <summary>
        /// 총 무효 전력
        /// </summary>
        public MeasuredValue TotVAr { get; set; }

        /// <summary>
        /// 총 피상 전력
        /// </summary>
        public MeasuredValue TotVA { get; set; }

        /// <summary>
        /// 전체 역률
        /// </summary>
        public MeasuredValue TotPF { get; set; }

        /// <summary>
        /// 주파수 측정
        /// </summary>
        public MeasuredValue Hz { get; set; }

        /// <summary>
        /// 상간 전압 측정
        /// </summary>
        public DEL PPV { get; set; }

        /// <summary>
        /// 상전압
        /// </summary>
        public WyeMeasurement PhV { get; set; }

        /// <summary>
        /// 상전류
        /// </summary>
        public WyeMeasurement A { get; set; }

        /// <summary>
        /// 상별 유효 전력
        /// </summary>
        public WyeMeasurement W { get; set; }

        /// <summary>
        /// 상별 무효 전력
        /// </summary>
        public WyeMeasurement VAr { get; set; }

        /// <summary>
        /// 상별 피상 전력
        /// </summary>
        public WyeMeasurement VA { get; set; }

        /// <summary>
        /// 상별 역률
        /// </summary>
        public WyeMeasurement PF { get; set; }

        /// <summary>
        /// 임피던스
        /// </summary>
        public WyeMeasurement Z { get; set; }

        /// <summary>
        /// 상-중성점 전압
        /// </summary>
        public WyeMeasurement PNV { get; set; }

        /// <summary>
        /// 상 전류 평균값
        /// </summary>
        public MeasuredValue AvAPhs { get; set; }

        /// <summary>
        /// 상간 전압 평균값
        /// </summary>
        public MeasuredValue AvPPVPhs { get; set; }

        /// <summary>
        /// 상전압 평균값
        /// </summary>
        public MeasuredValue AvPhVPhs { get; set; }

        /// <summary>
        /// 유효 전력 평균값
        /// </summary>
        public MeasuredValue AvWPhs { get; set; }

        /// <summary>
        /// 피상 전력의 평균값
        /// </summary>
        public MeasuredValue AvVAPhs { get; set; }

        /// <summary>
        /// 무효 전력 평균값
        /// </summary>
        public MeasuredValue AvVArPhs { get; set; }

        /// <summary>
        /// 측정 상 평균 역률
        /// </summary>
        public MeasuredValue AvPFPhs { get; set; }

        /// <summary>
        /// 임피던스 평균값
        /// </summary>
        public MeasuredValue AvZPhs { get; set; }

        /// <summary>
        /// 상 전류 최대값
        /// </summary>
        public MeasuredValue MaxAPhs { get; set; }

        /// <summary>
        /// 상간 전압 최대값
        /// </summary>
        public MeasuredValue MaxPPVPhs { get; set; }

        /// <summary>
        /// 상전압 최대값
        /// </summary>
        public MeasuredValue MaxPhVPhs { get; set; }

        /// <summary>
        /// 유효 전력 측정 상 최대값
        /// </summary>
        public MeasuredValue MaxWPhs { get; set; }

        /// <summary>
        /// 피상 전력 최대값
        /// </summary>
        public MeasuredValue MaxVAPhs { get; set; }

        /// <summary>
        /// 무효 전력 최대값
        /// </summary>
        public MeasuredValue MaxVArPhs { get; set; }

        /// <summary>
        /// 측정 상 최대 역률
        /// </summary>
        public MeasuredValue MaxPFPhs { get; set; }

        /// <summary>
        /// 임피던스 최대값
        /// </summary>
        public MeasuredValue MaxZPhs { get; set; }

        /// <summary>
        /// 상 전류 최소값
        /// </summary>
        public MeasuredValue MinAPhs { get; set; }

        /// <summary>
        /// 상간 전압 최소값
        /// </summary>
        public MeasuredValue MinPPVPhs { get; set; }

        /// <summary>
        /// 상전압 최소값
        /// </summary>
        public MeasuredValue MinPhVPhs { get; set; }

        /// <summary>
        /// 측정 상 유효 전력이 최소값
        /// </summary>
        public MeasuredValue MinWPhs { get; set; }

        /// <summary>
        /// 피상 전력 측정 상 최소값
        /// </summary>
        public MeasuredValue MinVAPhs { get; set; }

        /// <summary>
        /// 무효 전력 측정 상 최소값
        /// </summary>
        public MeasuredValue MinVArPhs { get; set; }

        /// <summary>
        /// 측정 상 최소 역률
        /// </summary>
        public MeasuredValue MinPFPhs { get; set; }

        /// <summary>
        /// 임피던스 최소값
        /// </summary>
        public MeasuredValue MinZPhs { get; set; }

        /// <summary>
        /// 피상 전력 계산 방법 지정
        /// </summary>
        public EnumSettingGroup ClcTotVA { get; set; }

        /// <summary>
        /// 역률 부호 지정
        /// </summary>
        public EnumSettingGroup PFSign { get; set; }

        /// <summary>
        /// Private list of ZPP, MaxPPZPhs and MinPPZPhs, walked in InitNodes to refresh IsExData.
        /// An object added here also needs its own gated Add in the edition 2 list; otherwise it is
        /// refreshed but never listed.
        /// </summary>
        List<CDC> CorporateProfileCDC { get; set; }

        /// <summary>
        /// 상간 임피던스 측정
        /// </summary>
        public DEL ZPP { get; set; }

        /// <summary>
        /// 측정 상 상간 임피던스 최대값
        /// </summary>
        public MeasuredValue MaxPPZPhs { get; set; }

        /// <summary>
        /// 측정 상 상간 최소 임피던스
        /// </summary>
        public MeasuredValue MinPPZPhs { get; set; }

        public MMXU(LogicalDevice parentNode) : this(parentNode, false)
        {
        }

        public MMXU(LogicalDevice parentNode, bool mandatory) : base(parentNode, string.Empty , mandatory)
        {
            // These edition 1 data objects are reused unchanged in later editions.
            TotW = new MeasuredValue(this, "TotW");
            TotVAr = new MeasuredValue(this, "TotVAr");
            TotVA = new MeasuredValue(this, "TotVA");
            TotPF = new MeasuredValue(this, "TotPF");
            Hz = new MeasuredValue(this, "Hz");
            PPV = new DEL(this, "PPV");
            PhV = new WyeMeasurement(this, "PhV");
            A = new WyeMeasurement(this, "A");
            W = new WyeMeasurement(this, "W");
            VAr = new WyeMeasurement(this, "VAr");
            VA = new WyeMeasurement(this, "VA");
            PF = new WyeMeasurement(this, "PF");
            Z = new WyeMeasurement(this, "Z");

            // From here on, objects are added only for editions after 1; edition 1 never lists
            // them.
            PNV = new WyeMeasurement(this, "PNV");
            AvAPhs = new MeasuredValue(this, "AvAPhs");
            AvPPVPhs = new MeasuredValue(this, "AvPPVPhs");
            AvPhVPhs = new MeasuredValue(this,"AvPhVPhs");
            AvWPhs = new MeasuredValue(this,"AvWPhs");
            AvVAPhs = new MeasuredValue(this,"AvVAPhs");
            AvVArPhs = new MeasuredValue(this, "AvVArPhs");
            AvPFPhs = new MeasuredValue(this, "AvPFPhs");
            AvZPhs = new MeasuredValue(this, "AvZPhs");
            MaxAPhs = new MeasuredValue(this, "MaxAPhs");
            MaxPPVPhs = new MeasuredValue(this, "MaxPPVPhs");
            MaxPhVPhs = new MeasuredValue(this, "MaxPhVPhs");
            MaxWPhs = new MeasuredValue(this, "MaxWPhs");
            MaxVAPhs = new MeasuredValue(this, "MaxVAPhs");
            MaxVArPhs = new MeasuredValue(this, "MaxVArPhs");
            MaxPFPhs = new MeasuredValue(this, "MaxPFPhs");
            MaxZPhs = new MeasuredValue(this, "MaxZPhs");
            MinAPhs = new MeasuredValue(this, "MinAPhs");
            MinPPVPhs = new MeasuredValue(this, "MinPPVPhs");
            MinPhVPhs = new MeasuredValue(this, "MinPhVPhs");
            MinWPhs = new MeasuredValue(this, "MinWPhs");
            MinVAPhs = new MeasuredValue(this, "MinVAPhs");
            MinVArPhs = new MeasuredValue(this, "MinVArPhs");
            MinPFPhs = new MeasuredValue(this, "MinPFPhs");
            MinZPhs = new MeasuredValue(this, "MinZPhs");
            // ClcTotVA and PFSign are settings, not measurements, and are listed last in edition
            // 2.
            ClcTotVA = new EnumSettingGroup(this, "ClcTotVA");
            PFSign = new EnumSettingGroup(this, "PFSign");

            // ZPP is a delta value like PPV, while its maximum and minimum are plain measured
            // values. All three are listed only when IsSupportCorporateProfile is true.
            ZPP = new DEL(this,"ZPP") { EditionSupportList = EditionSince2_0, IsCorporateProfile = true };
            MaxPPZPhs = new MeasuredValue(this,"MaxPPZPhs") { EditionSupportList = EditionSince2_0, IsCorporateProfile = true };
            MinPPZPhs = new MeasuredValue(this, "MinPPZPhs") { EditionSupportList = EditionSince2_0, IsCorporateProfile = true };

            CorporateProfileCDC = new List<CDC>();
            CorporateProfileCDC.Add(ZPP);
            CorporateProfileCDC.Add(MaxPPZPhs);
            CorporateProfileCDC.Add(MinPPZPhs);
            // Every object, including the extensions and their list, is assigned before this call.
            // InitNodes calls UpdateSupport on each entry it adds, so none may be null.
            Init();
        }

        public override void InitNodes()
        {
            base.InitNodes();

            // Edition1 has its own list; default handles edition 2 and any other Edition value.
            switch (Edition)
            {
                case EditionEnum.edition1:
                    Nodes.Add(TotW);
                    Nodes.Add(TotVAr);
                    Nodes.Add(TotVA);
                    Nodes.Add(TotPF);
                    Nodes.Add(Hz);
                    Nodes.Add(PPV);
                    Nodes.Add(PhV);
                    Nodes.Add(A);
                    Nodes.Add(W);
                    Nodes.Add(VAr);
                    Nodes.Add(VA);
                    Nodes.Add(PF);
                    Nodes.Add(Z);
                    break;
                default:
                    // Runs before the Add calls and regardless of IsSupportCorporateProfile, so
                    // all three extensions carry the current IsExData even when they are left out
                    // of Nodes.
                    foreach(CDC c in CorporateProfileCDC)
                    {
                        c.IsExData = IsCorporateProfileEnable;
                        c.InitNodes();
                    }
                    Nodes.Add(TotW);
                    Nodes.Add(TotVAr);
                    Nodes.Add(TotVA);
                    Nodes.Add(TotPF);
                    Nodes.Add(Hz);
                    Nodes.Add(PPV);
                    Nodes.Add(PNV);
                    Nodes.Add(PhV);
                    Nodes.Add(A);
                    Nodes.Add(W);
                    Nodes.Add(VAr);
                    Nodes.Add(VA);
                    Nodes.Add(PF);
                    Nodes.Add(Z);
                    // Each extension is added right after its own group: ZPP after Z, MaxPPZPhs
                    // after the maxima, MinPPZPhs after the minima. That is why the same flag is
                    // tested three times instead of once.
                    if(IsSupportCorporateProfile)
                    {
                        Nodes.Add(ZPP);
                    }
                    // The average, maximum and minimum groups share one order: current,
                    // phase-to-phase voltage, phase voltage, active, apparent and reactive power,
                    // power factor, impedance.
                    Nodes.Add(AvAPhs);
                    Nodes.Add(AvPPVPhs);
                    Nodes.Add(AvPhVPhs);
                    Nodes.Add(AvWPhs);
                    Nodes.Add(AvVAPhs);
                    Nodes.Add(AvVArPhs);
                    Nodes.Add(AvPFPhs);
                    Nodes.Add(AvZPhs);
                    Nodes.Add(MaxAPhs);
                    Nodes.Add(MaxPPVPhs);
                    Nodes.Add(MaxPhVPhs);
                    Nodes.Add(MaxWPhs);
                    Nodes.Add(MaxVAPhs);
                    Nodes.Add(MaxVArPhs);
                    Nodes.Add(MaxPFPhs);
                    Nodes.Add(MaxZPhs);
                    if (IsSupportCorporateProfile)
                    {
                        Nodes.Add(MaxPPZPhs);
                    }
                    Nodes.Add(MinAPhs);
                    Nodes.Add(MinPPVPhs);
                    Nodes.Add(MinPhVPhs);
                    Nodes.Add(MinWPhs);
                    Nodes.Add(MinVAPhs);
                    Nodes.Add(MinVArPhs);
                    Nodes.Add(MinPFPhs);
                    Nodes.Add(MinZPhs);
                    if (IsSupportCorporateProfile)
                    {
                        Nodes.Add(MinPPZPhs);
                    }

                    Nodes.Add(ClcTotVA);
                    Nodes.Add(PFSign);

                    break;
            }
            // Covers everything in Nodes, whichever branch ran and whatever base.InitNodes added.
            Nodes.ForEach(x => x.UpdateSupport());
        }
    }
}
