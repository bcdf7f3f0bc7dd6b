/*
 * Builds the data-object model of the ZBAT logical node on top of COMMON. The constructor creates
 * every data object with this node as parent, flags six of them as edition-2 corporate-profile
 * objects and keeps those six in a private list. InitNodes rebuilds Nodes for the current Edition.
 * Edition 1 gets nine battery objects. Later editions prepend the name plate, health and
 * operating-time objects and add the corporate-profile objects only when IsSupportCorporateProfile
 * is set.
 */
using System.Collections.Generic;
using PeldeZa.Extensions;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850
{
    public class ZBAT : COMMON
    {
        public override LogicalNodeType LnType => LogicalNodeType.ZBAT;

        public MeasuredValue Vol { get; set; }
        public MeasuredValue VolChgRte { get; set; }
        public MeasuredValue Amp { get; set; }
        public SinglePointControl BatTest { get; set; }
        public SinglePointStatus TestRsl { get; set; }
        public SinglePointStatus BatHi { get; set; }
        public SinglePointStatus BatLo { get; set; }
        public ASG LoBatVal { get; set; }
        public ASG HiBatVal { get; set; }
        public DeviceNamePlate EEName_ed2_0 { get; set; }
        public EnumStatus EEHealth_ed2_0 { get; set; }
        public IntegerStatus OpTmh_ed2_0 { get; set; }
        public SinglePointStatus BatFail { get; set; }
        public SinglePointStatus ChrgSupFail { get; set; }
        public SinglePointStatus ChrgFail { get; set; }
        public SinglePointStatus DevFail { get; set; }
        public MeasuredValue BatChrgCur { get; set; }
        public MeasuredValue ChrgCur { get; set; }

        /// <summary>
        /// Groups the four corporate failure statuses and the two corporate currents so InitNodes
        /// can update IsExData on all six in one pass.
        /// </summary>
        private List<CDC> CorporateProfileCDC { get; set; }

        /// <summary>
        /// Delegates to the two-argument constructor with mandatory set to false.
        /// </summary>
        public ZBAT(LogicalDevice parentNode) : this(parentNode, false)
        {

        }

        public ZBAT(LogicalDevice parentNode, bool mandatory) : base(parentNode, string.Empty, mandatory)
        {
            // Only Vol receives the extra true argument; every other measured value here uses the
            // two-argument constructor.
            Vol = new MeasuredValue(this, "Vol", true);
            VolChgRte = new MeasuredValue(this, "VolChgRte");
            Amp = new MeasuredValue(this, "Amp");
            BatTest = new SinglePointControl(this, "BatTest");
            TestRsl = new SinglePointStatus(this, "TestRsl");
            BatHi = new SinglePointStatus(this, "BatHi");
            BatLo = new SinglePointStatus(this, "BatLo");
            LoBatVal = new ASG(this, "LoBatVal");
            HiBatVal = new ASG(this, "HiBatVal");
            EEName_ed2_0 = new DeviceNamePlate(this, "EEName");
            EEHealth_ed2_0 = new EnumStatus(this, "EEHealth");
            OpTmh_ed2_0 = new IntegerStatus(this, "OpTmh");
            BatFail = new SinglePointStatus(this, "BatFail") { EditionSupportList = EditionSince2_0, IsCorporateProfile = true };
            ChrgSupFail = new SinglePointStatus(this, "ChrgSupFail") { EditionSupportList = EditionSince2_0, IsCorporateProfile = true };
            ChrgFail = new SinglePointStatus(this, "ChrgFail") { EditionSupportList = EditionSince2_0, IsCorporateProfile = true };
            DevFail = new SinglePointStatus(this, "DevFail") { EditionSupportList = EditionSince2_0, IsCorporateProfile = true };
            BatChrgCur = new MeasuredValue(this, "BatChrgCur") { EditionSupportList = EditionSince2_0, IsCorporateProfile = true };
            ChrgCur = new MeasuredValue(this, "ChrgCur") { EditionSupportList = EditionSince2_0, IsCorporateProfile = true };

            // This list must cover the same six objects flagged IsCorporateProfile above, or the
            // left-out object would miss its IsExData update.
            CorporateProfileCDC = new List<CDC>();
            CorporateProfileCDC.Add(BatFail);
            CorporateProfileCDC.Add(ChrgSupFail);
            CorporateProfileCDC.Add(ChrgFail);
            CorporateProfileCDC.Add(DevFail);
            CorporateProfileCDC.Add(BatChrgCur);
            CorporateProfileCDC.Add(ChrgCur);

            // Called after all properties and the list are assigned.
            Init();
        }

        public override void InitNodes()
        {
            base.InitNodes();

            // Edition 1 adds nine objects and never adds the name plate, health, operating-time or
            // corporate-profile objects.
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
                // Unlike ZAXN, this branch leaves Vol's and Amp's Mandatory unchanged; it only
                // sets IsExData before re-running each corporate object's InitNodes.
                foreach(var x in CorporateProfileCDC)
                {
                    x.IsExData = IsCorporateProfileEnable;
                    x.InitNodes();
                }

                Nodes.Add(EEName_ed2_0);
                Nodes.Add(EEHealth_ed2_0);
                Nodes.Add(OpTmh_ed2_0);
                // On edition 2 the statuses come before the measured values, and BatTest and the
                // two settings are added last. This gives twelve objects without the corporate
                // profile and eighteen with it.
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
                    // The corporate currents are placed directly after Amp, not at the end of the
                    // list.
                    Nodes.Add(BatChrgCur);
                    Nodes.Add(ChrgCur);
                }
                Nodes.Add(BatTest);
                Nodes.Add(LoBatVal);
                Nodes.Add(HiBatVal);
            }

            // Refreshes support on every entry in Nodes after the whole list has been built,
            // including the entries added by the base.
            Nodes.ForEach(x => x.UpdateSupport());
        }
    }
}
