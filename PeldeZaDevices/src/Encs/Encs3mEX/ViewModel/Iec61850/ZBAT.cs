using System.Collections.Generic;
using PeldeZa.Extensions;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850
{
    /// <summary>
    /// LN ZBAT (battery): the objects in the order of the settings (TIec61850ModelLN_ZBAT_Settings);
    /// the fault and charge objects belong to the corporate profile.
    /// </summary>
    public class ZBAT : COMMON
    {
        public override LogicalNodeType LnType => LogicalNodeType.ZBAT;

        public MeasuredValue Vol { get; set; }
        public MeasuredValue VolChgRte { get; set; }
        public MeasuredValue Amp { get; set; }
        public SPC BatTest { get; set; }
        public SinglePointStatus TestRsl { get; set; }
        public SinglePointStatus BatHi { get; set; }
        public SinglePointStatus BatLo { get; set; }
        public AnalogueSettingGroup LoBatVal { get; set; }
        public AnalogueSettingGroup HiBatVal { get; set; }
        public DeviceNameplate EEName_ed2_0 { get; set; }
        public ENS EEHealth_ed2_0 { get; set; }
        public IntegerStatus OpTmh_ed2_0 { get; set; }
        public SinglePointStatus BatFail { get; set; }
        public SinglePointStatus ChrgSupFail { get; set; }
        public SinglePointStatus ChrgFail { get; set; }
        public SinglePointStatus DevFail { get; set; }
        public MeasuredValue BatChrgCur { get; set; }
        public MeasuredValue ChrgCur { get; set; }

        private readonly List<CDC> _corporateProfileCDC;

        public ZBAT(LogicalDevice parentNode) : this(parentNode, false)
        {
        }

        public ZBAT(LogicalDevice parentNode, bool mandatory) : base(parentNode, string.Empty, mandatory)
        {
            Vol = new MeasuredValue(this, "Vol", true);
            VolChgRte = new MeasuredValue(this, "VolChgRte");
            Amp = new MeasuredValue(this, "Amp");
            BatTest = new SPC(this, "BatTest");
            TestRsl = new SinglePointStatus(this, "TestRsl");
            BatHi = new SinglePointStatus(this, "BatHi");
            BatLo = new SinglePointStatus(this, "BatLo");
            LoBatVal = new AnalogueSettingGroup(this, "LoBatVal");
            HiBatVal = new AnalogueSettingGroup(this, "HiBatVal");
            EEName_ed2_0 = new DeviceNameplate(this, "EEName");
            EEHealth_ed2_0 = new ENS(this, "EEHealth");
            OpTmh_ed2_0 = new IntegerStatus(this, "OpTmh");
            BatFail = new SinglePointStatus(this, "BatFail") { EditionSupportList = EditionSince2_0, IsCorporateProfile = true };
            ChrgSupFail = new SinglePointStatus(this, "ChrgSupFail") { EditionSupportList = EditionSince2_0, IsCorporateProfile = true };
            ChrgFail = new SinglePointStatus(this, "ChrgFail") { EditionSupportList = EditionSince2_0, IsCorporateProfile = true };
            DevFail = new SinglePointStatus(this, "DevFail") { EditionSupportList = EditionSince2_0, IsCorporateProfile = true };
            BatChrgCur = new MeasuredValue(this, "BatChrgCur") { EditionSupportList = EditionSince2_0, IsCorporateProfile = true };
            ChrgCur = new MeasuredValue(this, "ChrgCur") { EditionSupportList = EditionSince2_0, IsCorporateProfile = true };
            _corporateProfileCDC = new List<CDC> { BatFail, ChrgSupFail, ChrgFail, DevFail, BatChrgCur, ChrgCur };
            Init();
        }

        public override void InitNodes()
        {
            base.InitNodes();
            if (Edition == EditionEnum.edition1)
            {
                Nodes.Add(Vol);
                Nodes.Add(VolChgRte);
                Nodes.Add(Amp);
                Nodes.Add(BatTest);
                Nodes.Add(TestRsl);
                Nodes.Add(BatHi);
                Nodes.Add(BatLo);
                Nodes.Add(LoBatVal);
                Nodes.Add(HiBatVal);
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
                Nodes.Add(TestRsl);
                Nodes.Add(BatHi);
                Nodes.Add(BatLo);
                if (IsSupportCorporateProfile)
                {
                    Nodes.Add(BatFail);
                    Nodes.Add(ChrgSupFail);
                    Nodes.Add(ChrgFail);
                    Nodes.Add(DevFail);
                }
                Nodes.Add(Vol);
                Nodes.Add(VolChgRte);
                Nodes.Add(Amp);
                if (IsSupportCorporateProfile)
                {
                    Nodes.Add(BatChrgCur);
                    Nodes.Add(ChrgCur);
                }
                Nodes.Add(BatTest);
                Nodes.Add(LoBatVal);
                Nodes.Add(HiBatVal);
            }
            Nodes.ForEach(x => x.UpdateSupport());
        }
    }
}
