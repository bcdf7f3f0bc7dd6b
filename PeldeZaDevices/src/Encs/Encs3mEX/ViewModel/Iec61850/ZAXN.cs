using System.Collections.Generic;
using PeldeZa.Extensions;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850
{
    /// <summary>
    /// LN ZAXN (auxiliary network): the objects in the order of the settings
    /// (TIec61850ModelLN_ZAXN_Settings); the alarms and limits belong to the corporate profile.
    /// </summary>
    public class ZAXN : COMMON
    {
        public override LogicalNodeType LnType => LogicalNodeType.ZAXN;

        public MeasuredValue Vol { get; set; }
        public MeasuredValue Amp { get; set; }
        public DeviceNameplate EEName_ed2_0 { get; set; }
        public ENS EEHealth_ed2_0 { get; set; }
        public IntegerStatus OpTmh_ed2_0 { get; set; }
        public SinglePointStatus VolLoss { get; set; }
        public SinglePointStatus VolHi { get; set; }
        public SinglePointStatus VolLo { get; set; }
        public SinglePointStatus PulsHi { get; set; }
        public SinglePointStatus InsWarn { get; set; }
        public SinglePointStatus InsAlm { get; set; }
        public SinglePointStatus InsSupFail { get; set; }
        public SinglePointStatus Alm { get; set; }
        public SinglePointStatus DistAlm { get; set; }
        public SinglePointStatus FedFail1 { get; set; }
        public AnalogueSettingGroup VolHiVal { get; set; }
        public AnalogueSettingGroup VolLoVal { get; set; }
        public AnalogueSettingGroup PulsVal { get; set; }

        private readonly List<CDC> _corporateProfileCDC;

        public ZAXN(LogicalDevice parentNode) : this(parentNode, false)
        {
        }

        public ZAXN(LogicalDevice parentNode, bool mandatory) : base(parentNode, string.Empty, mandatory)
        {
            Vol = new MeasuredValue(this, "Vol");
            Amp = new MeasuredValue(this, "Amp");
            EEName_ed2_0 = new DeviceNameplate(this, "EEName");
            EEHealth_ed2_0 = new ENS(this, "EEHealth");
            OpTmh_ed2_0 = new IntegerStatus(this, "OpTmh");
            VolLoss = CorporateProfileStatus("VolLoss");
            VolHi = CorporateProfileStatus("VolHi");
            VolLo = CorporateProfileStatus("VolLo");
            PulsHi = CorporateProfileStatus("PulsHi");
            InsWarn = CorporateProfileStatus("InsWarn");
            InsAlm = CorporateProfileStatus("InsAlm");
            InsSupFail = CorporateProfileStatus("InsSupFail");
            Alm = CorporateProfileStatus("Alm");
            DistAlm = CorporateProfileStatus("DistAlm");
            FedFail1 = CorporateProfileStatus("FedFail1");
            VolHiVal = new AnalogueSettingGroup(this, "VolHiVal") { EditionSupportList = EditionSince2_0, IsCorporateProfile = true };
            VolLoVal = new AnalogueSettingGroup(this, "VolLoVal") { EditionSupportList = EditionSince2_0, IsCorporateProfile = true };
            PulsVal = new AnalogueSettingGroup(this, "PulsVal") { EditionSupportList = EditionSince2_0, IsCorporateProfile = true };
            _corporateProfileCDC = new List<CDC> { VolLoss, VolHi, VolLo, PulsHi, InsWarn, InsAlm, InsSupFail, Alm, DistAlm, FedFail1, VolHiVal, VolLoVal, PulsVal };
            Init();
        }

        private SinglePointStatus CorporateProfileStatus(string name)
        {
            return new SinglePointStatus(this, name) { EditionSupportList = EditionSince2_0, IsCorporateProfile = true };
        }

        public override void InitNodes()
        {
            base.InitNodes();
            if (Edition == EditionEnum.edition1)
            {
                Nodes.Add(Vol);
                Nodes.Add(Amp);
            }
            else
            {
                foreach (var cdc in _corporateProfileCDC)
                {
                    cdc.IsExData = IsCorporateProfileEnable;
                    cdc.InitNodes();
                }
                Nodes.Add(EEName_ed2_0);
                Nodes.Add(EEHealth_ed2_0);
                Nodes.Add(OpTmh_ed2_0);
                if (IsSupportCorporateProfile)
                {
                    Nodes.Add(VolLoss);
                    Nodes.Add(VolHi);
                    Nodes.Add(VolLo);
                    Nodes.Add(PulsHi);
                    Nodes.Add(InsWarn);
                    Nodes.Add(InsAlm);
                    Nodes.Add(InsSupFail);
                    Nodes.Add(Alm);
                    Nodes.Add(DistAlm);
                    Nodes.Add(FedFail1);
                }
                Nodes.Add(Vol);
                Nodes.Add(Amp);
                if (IsSupportCorporateProfile)
                {
                    Nodes.Add(VolHiVal);
                    Nodes.Add(VolLoVal);
                    Nodes.Add(PulsVal);
                }
            }
            Nodes.ForEach(x => x.UpdateSupport());
        }
    }
}
