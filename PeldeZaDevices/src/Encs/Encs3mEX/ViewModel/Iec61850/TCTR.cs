/*
 * Builds the view model for a TCTR logical node whose Nodes list depends on Edition and on
 * corporate-profile flags. The constructor builds the edition 1 objects, the edition 2 objects and
 * four corporate-profile data objects, which it also keeps in a private list. For edition 2 and
 * later, InitNodes first pushes IsCorporateProfileEnable into each of those four and re-runs their
 * own InitNodes, then adds them only when IsSupportCorporateProfile is true. The sampled current
 * listed in edition 2 and later is AmpSv in place of Amp.
 */
using System.Collections.Generic;
using PeldeZa.Extensions;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850
{
    public class TCTR : COMMON
    {
        public override LogicalNodeType LnType => LogicalNodeType.TCTR;

        /// <summary>
        /// 상 전류
        /// </summary>
        public SampledValue Amp { get; set; }

        /// <summary>
        /// 정격 전류
        /// </summary>
        public AnalogueSettingGroup ARtg { get; set; }

        /// <summary>
        /// 정격 주파수
        /// </summary>
        public AnalogueSettingGroup HzRtg { get; set; }

        /// <summary>
        /// 변류비
        /// </summary>
        public AnalogueSettingGroup Rat { get; set; }

        /// <summary>
        /// 변류비 보정
        /// </summary>
        public AnalogueSettingGroup Cor { get; set; }

        /// <summary>
        /// 위상각 보정
        /// </summary>
        public AnalogueSettingGroup AngCor { get; set; }

        /// <summary>
        /// 외부 장비 명판
        /// </summary>
        public DeviceNameplate EEName_ed2_0 { get; set; }

        /// <summary>
        /// 외부 장비 상태
        /// </summary>
        public IXSANIX EEHealth_ed2_0 { get; set; }

        /// <summary>
        /// 운전 시간
        /// </summary>
        public IntegerStatus OpTmh_ed2_0 { get; set; }

        /// <summary>
        /// 전류 순시값
        /// </summary>
        public SampledValue AmpSv { get; set; }

        /// <summary>
        /// 보정 곡선
        /// </summary>
        public CSG CorCrv { get; set; }

        /// <summary>
        /// 알람 동작
        /// </summary>
        public SinglePointStatus AlmOp { get; set; }

		/// <summary>
        /// CT 명판 정확도 등급
        /// </summary>
        public VSD NamAccRtg { get; set; }

        /// <summary>
        /// CT명판 정격 전류
        /// </summary>
        public VSD NamARtg { get; set; }

        /// <summary>
        /// CT 전류 포화 등급 (CL)
        /// </summary>
        public VSD NamClipRtg { get; set; }

        /// <summary>
        /// Holds AlmOp, NamAccRtg, NamARtg and NamClipRtg so InitNodes can update their IsExData
        /// flag in one loop; it is filled once in the constructor.
        /// </summary>
        List<CDC> CorporateProfileCDC { get; set; }

        /// <summary>
        /// Non-mandatory shortcut to the two-argument constructor.
        /// </summary>
        public TCTR(LogicalDevice parentNode) : this(parentNode, false)
        {
        }

        public TCTR(LogicalDevice parentNode, bool mandatory) : base(parentNode, string.Empty, mandatory)
        {
            // This is the edition 1 current; edition 2 and later list AmpSv instead, and the two
            // are never added together.
            Amp = new SampledValue(this, "Amp", true);
            ARtg = new AnalogueSettingGroup(this, "ARtg");
            HzRtg = new AnalogueSettingGroup(this, "HzRtg");
            Rat = new AnalogueSettingGroup(this, "Rat");
            Cor = new AnalogueSettingGroup(this, "Cor");
            AngCor = new AnalogueSettingGroup(this, "AngCor");

            EEName_ed2_0 = new DeviceNameplate(this, "EEName");
            EEHealth_ed2_0 = new IXSANIX(this, "EEHealth");
            OpTmh_ed2_0 = new IntegerStatus(this, "OpTmh");
            AmpSv = new SampledValue(this, "AmpSv", true);
            CorCrv = new CSG(this, "CorCrv");

            // Tagged for edition 2 onward and as corporate profile; InitNodes decides through
            // IsSupportCorporateProfile whether they appear in Nodes.
            AlmOp = new SinglePointStatus(this, "AlmOp") { EditionSupportList = EditionSince2_0, IsCorporateProfile = true };
            NamAccRtg = new VSD(this, "NamAccRtg") { EditionSupportList = EditionSince2_0, IsCorporateProfile = true };
            NamARtg = new VSD(this, "NamARtg") { EditionSupportList = EditionSince2_0, IsCorporateProfile = true };
            NamClipRtg = new VSD(this, "NamClipRtg") { EditionSupportList = EditionSince2_0, IsCorporateProfile = true };
            CorporateProfileCDC = new List<CDC>();
            CorporateProfileCDC.Add(AlmOp);
            CorporateProfileCDC.Add(NamAccRtg);
            CorporateProfileCDC.Add(NamARtg);
            CorporateProfileCDC.Add(NamClipRtg);
            // Called after the corporate-profile list is filled.
            Init();
        }

        public override void InitNodes()
        {
            base.InitNodes();

            switch (Edition)
            {
                case EditionEnum.edition1:
                    Nodes.Add(Amp);
                    Nodes.Add(ARtg);
                    Nodes.Add(HzRtg);
                    Nodes.Add(Rat);
                    Nodes.Add(Cor);
                    Nodes.Add(AngCor);
                    break;
                default:
                    // Runs even when IsSupportCorporateProfile is false, so the four objects
                    // always carry the current IsExData value whether or not they are listed. The
                    // flag is set before c.InitNodes is called, so that call runs with the new
                    // value in place.
                    foreach(CDC c in CorporateProfileCDC)
                    {
                        c.IsExData = IsCorporateProfileEnable;
                        c.InitNodes();
                    }

                    Nodes.Add(EEName_ed2_0);
                    Nodes.Add(EEHealth_ed2_0);
                    Nodes.Add(OpTmh_ed2_0);

                    // Example: with IsSupportCorporateProfile false, the default branch adds ten
                    // objects of its own: EEName, EEHealth, OpTmh, then the seven from AmpSv to
                    // CorCrv. With it true, four more follow OpTmh, for fourteen.
                    if (IsSupportCorporateProfile)
                    {
                        Nodes.Add(AlmOp);
                        Nodes.Add(NamAccRtg);
                        Nodes.Add(NamARtg);
                        Nodes.Add(NamClipRtg);
                    }

                    Nodes.Add(AmpSv);
                    Nodes.Add(ARtg);
                    Nodes.Add(HzRtg);
                    Nodes.Add(Rat);
                    Nodes.Add(Cor);
                    Nodes.Add(AngCor);
                    Nodes.Add(CorCrv);
                    break;
            }

            // Support state is refreshed only for listed nodes, so the four corporate-profile
            // objects are not refreshed here when they are left out.
            Nodes.ForEach(x => x.UpdateSupport());
        }
    }
}
