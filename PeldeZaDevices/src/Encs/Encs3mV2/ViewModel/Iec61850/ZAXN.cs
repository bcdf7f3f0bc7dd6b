/*
 * Builds the ZAXN logical-node view model and decides which of its measurement, status and setting
 * objects appear in Nodes. The constructor creates each object with this node as parent, flags the
 * corporate-profile ones and gathers them into CorporateProfileCDC before calling Init. InitNodes
 * keeps only Vol and Amp for Edition 1. For other editions it pushes IsCorporateProfileEnable into
 * the flagged objects and adds the edition-2 items in a fixed order, including the flagged ones
 * only when IsSupportCorporateProfile is true. Finally it calls UpdateSupport on each node.
 */
using System.Collections.Generic;
using PeldeZa.Extensions;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850
{
    public class ZAXN : COMMON
    {
        public override LogicalNodeType LnType => LogicalNodeType.ZAXN;

        public MV Vol { get; set; }
        public MV Amp { get; set; }
        //CorporateProfile
        public DPL EEName_ed2_0 { get; set; }
        public ENS EEHealth_ed2_0 { get; set; }
        public INS OpTmh_ed2_0 { get; set; }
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
        public ASG VolHiVal { get; set; }
        public ASG VolLoVal { get; set; }
        public ASG PulsVal { get; set; }

        /// <summary>
        /// Collects the thirteen objects flagged as corporate profile (ten statuses, three
        /// settings) so InitNodes can update them in one loop; Vol, Amp, EEName, EEHealth and OpTmh
        /// are not in it.
        /// </summary>
        List<CDC> CorporateProfileCDC { get; set; }

        /// <summary>
        /// Chains with mandatory set to false; the base also receives an empty string next to the
        /// parent device.
        /// </summary>
        public ZAXN(LogicalDevice parentNode) : this(parentNode, false) { }
        public ZAXN(LogicalDevice parentNode, bool mandatory) : base(parentNode, string.Empty, mandatory)
        {
            Vol = new MV(this, "Vol");
            Amp = new MV(this, "Amp");

            //CorporateProfile
            EEName_ed2_0 = new DPL(this, "EEName");
            EEHealth_ed2_0 = new ENS(this, "EEHealth");
            OpTmh_ed2_0 = new INS(this, "OpTmh");
            // From here on every status and setting gets EditionSupportList = EditionSince2_0 and
            // IsCorporateProfile = true; the three objects above get neither.
            VolLoss = new SinglePointStatus(this, "VolLoss") { EditionSupportList = EditionSince2_0, IsCorporateProfile = true };
            VolHi = new SinglePointStatus(this, "VolHi") { EditionSupportList = EditionSince2_0, IsCorporateProfile = true };
            VolLo = new SinglePointStatus(this, "VolLo") { EditionSupportList = EditionSince2_0, IsCorporateProfile = true };
            PulsHi = new SinglePointStatus(this, "PulsHi") { EditionSupportList = EditionSince2_0, IsCorporateProfile = true };
            InsWarn = new SinglePointStatus(this, "InsWarn") { EditionSupportList = EditionSince2_0, IsCorporateProfile = true };
            InsAlm = new SinglePointStatus(this, "InsAlm") { EditionSupportList = EditionSince2_0, IsCorporateProfile = true };
            InsSupFail = new SinglePointStatus(this, "InsSupFail") { EditionSupportList = EditionSince2_0, IsCorporateProfile = true };
            Alm = new SinglePointStatus(this, "Alm") { EditionSupportList = EditionSince2_0, IsCorporateProfile = true };
            DistAlm = new SinglePointStatus(this, "DistAlm") { EditionSupportList = EditionSince2_0, IsCorporateProfile = true };
            FedFail1 = new SinglePointStatus(this, "FedFail1") { EditionSupportList = EditionSince2_0, IsCorporateProfile = true };
            VolHiVal = new ASG(this, "VolHiVal") { EditionSupportList = EditionSince2_0, IsCorporateProfile = true };
            VolLoVal = new ASG(this, "VolLoVal") { EditionSupportList = EditionSince2_0, IsCorporateProfile = true };
            PulsVal = new ASG(this, "PulsVal") { EditionSupportList = EditionSince2_0, IsCorporateProfile = true };

            CorporateProfileCDC = new List<CDC>();
            CorporateProfileCDC.Add(VolLoss);
            CorporateProfileCDC.Add(VolHi);
            CorporateProfileCDC.Add(VolLo);
            CorporateProfileCDC.Add(PulsHi);
            CorporateProfileCDC.Add(InsWarn);
            CorporateProfileCDC.Add(InsAlm);
            CorporateProfileCDC.Add(InsSupFail);
            CorporateProfileCDC.Add(Alm);
            CorporateProfileCDC.Add(DistAlm);
            CorporateProfileCDC.Add(FedFail1);
            CorporateProfileCDC.Add(VolHiVal);
            CorporateProfileCDC.Add(VolLoVal);
            CorporateProfileCDC.Add(PulsVal);

            Init();
        }

        public override void InitNodes()
        {
            base.InitNodes();

            // Edition 1 lists only Vol and Amp; the edition-2 and corporate-profile objects are
            // built but never added.
            if (Edition == EditionType.Edition_1)
            {
                Nodes.Add(Vol);
                Nodes.Add(Amp);
            }
            else
            {
                // For every edition other than Edition 1, Vol and Amp become mandatory exactly
                // when IsCorporateProfileEnable is true.
                Vol.Mandatory = IsCorporateProfileEnable;
                Amp.Mandatory = IsCorporateProfileEnable;

                // Runs even when IsSupportCorporateProfile is false, so objects left out of Nodes
                // below still get IsExData set and their own InitNodes called.
                foreach (var cdc in CorporateProfileCDC)
                {
                    cdc.IsExData = IsCorporateProfileEnable;
                    cdc.InitNodes();
                }

                // Add order sets the order in Nodes: name, health and operating time, then the
                // statuses, then Vol and Amp, then the three settings.
                Nodes.Add(EEName_ed2_0);
                Nodes.Add(EEHealth_ed2_0);
                Nodes.Add(OpTmh_ed2_0);
                // Example: with IsSupportCorporateProfile false this branch appends 5 objects
                // (EEName, EEHealth, OpTmh, Vol, Amp); with it true it appends 18, adding 10
                // statuses here and 3 settings below.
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
