/*
 * Builds the ZBAT logical-node view model along the same lines as ZAXN. The constructor creates
 * every data object with this node as parent, marks six as corporate profile, collects those in
 * CorporateProfileCDC and calls Init. InitNodes adds the same nine core objects for Edition 1 and
 * for later editions, but in a different order. Later editions also get name, health and
 * operating-time objects and, when IsSupportCorporateProfile is true, six corporate-profile items.
 * UpdateSupport then runs on each node.
 */
using PeldeZa.Extensions;
using System.Collections.Generic;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850
{
    public class ZBAT : COMMON
    {
        public override LogicalNodeType LnType => LogicalNodeType.ZBAT;

        public MV Vol { get; set; }
        public MV VolChgRte { get; set; }
        public MV Amp { get; set; }
        public SPC BatTest { get; set; }
        public SinglePointStatus TestRsl { get; set; }
        public SinglePointStatus BatHi { get; set; }
        public SinglePointStatus BatLo { get; set; }
        public ASG LoBatVal { get; set; }
        public ASG HiBatVal { get; set; }
        //CorporateProfile
        public DPL EEName_ed2_0 { get; set; }
        public ENS EEHealth_ed2_0 { get; set; }
        public INS OpTmh_ed2_0 { get; set; }
        public SinglePointStatus BatFail { get; set; }
        public SinglePointStatus ChrgSupFail { get; set; }
        public SinglePointStatus ChrgFail { get; set; }
        public SinglePointStatus DevFail { get; set; }
        public MV BatChrgCur { get; set; }
        public MV ChrgCur { get; set; }

        /// <summary>
        /// Holds the four failure statuses and two charge-current measurements flagged as corporate
        /// profile, so InitNodes can update them together.
        /// </summary>
        List<CDC> CorporateProfileCDC { get; set; }
        public ZBAT(LogicalDevice parentNode) : this(parentNode, false) { }
        public ZBAT(LogicalDevice parentNode, bool mandatory) : base(parentNode, string.Empty, mandatory)
        {
            Vol = new MV(this, "Vol", true);
            VolChgRte = new MV(this, "VolChgRte");
            Amp = new MV(this, "Amp");
            BatTest = new SPC(this, "BatTest");
            TestRsl = new SinglePointStatus(this, "TestRsl");
            BatHi = new SinglePointStatus(this, "BatHi");
            BatLo = new SinglePointStatus(this, "BatLo");
            LoBatVal = new ASG(this, "LoBatVal");
            HiBatVal = new ASG(this, "HiBatVal");

            //CorporateProfile
            EEName_ed2_0 = new DPL(this, "EEName");
            EEHealth_ed2_0 = new ENS(this, "EEHealth");
            OpTmh_ed2_0 = new INS(this, "OpTmh");

            // Only these six get EditionSupportList = EditionSince2_0 and IsCorporateProfile =
            // true; the nine objects above and the three name, health and operating-time objects
            // get neither.
            BatFail = new SinglePointStatus(this, "BatFail") { EditionSupportList = EditionSince2_0, IsCorporateProfile = true };
            ChrgSupFail = new SinglePointStatus(this, "ChrgSupFail") { EditionSupportList = EditionSince2_0, IsCorporateProfile = true };
            ChrgFail = new SinglePointStatus(this, "ChrgFail") { EditionSupportList = EditionSince2_0, IsCorporateProfile = true };
            DevFail = new SinglePointStatus(this, "DevFail") { EditionSupportList = EditionSince2_0, IsCorporateProfile = true };
            BatChrgCur = new MV(this, "BatChrgCur") { EditionSupportList = EditionSince2_0, IsCorporateProfile = true };
            ChrgCur = new MV(this, "ChrgCur") { EditionSupportList = EditionSince2_0, IsCorporateProfile = true };

            CorporateProfileCDC = new List<CDC>();
            CorporateProfileCDC.Add(BatFail);
            CorporateProfileCDC.Add(ChrgSupFail);
            CorporateProfileCDC.Add(ChrgFail);
            CorporateProfileCDC.Add(DevFail);
            CorporateProfileCDC.Add(BatChrgCur);
            CorporateProfileCDC.Add(ChrgCur);

            Init();
        }

        public override void InitNodes()
        {
            base.InitNodes();
            // Edition 1 lists the nine core objects in declaration order, from Vol to HiBatVal.
            if (Edition == EditionType.Edition_1)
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
                // Unlike ZAXN, no Mandatory value is changed here; the loop still runs when
                // IsSupportCorporateProfile is false, so every flagged object gets IsExData and
                // its own InitNodes call.
                foreach (var cdc in CorporateProfileCDC)
                {
                    cdc.IsExData = IsCorporateProfileEnable;
                    cdc.InitNodes();
                }

                // Later editions reorder the same nine objects: statuses come before measurements,
                // and BatTest moves from fourth place to after the measurements, ahead of the two
                // settings.
                Nodes.Add(EEName_ed2_0);
                Nodes.Add(EEHealth_ed2_0);
                Nodes.Add(OpTmh_ed2_0);
                Nodes.Add(TestRsl);
                Nodes.Add(BatHi);
                Nodes.Add(BatLo);

                // Example: with IsSupportCorporateProfile false this branch appends 12 objects;
                // with it true it appends 18, adding the four failure statuses here and the two
                // charge-current measurements after Amp.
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

            // Called after the list is complete, on every node including any that base.InitNodes
            // added.
            Nodes.ForEach(x => x.UpdateSupport());
        }
    }
}
