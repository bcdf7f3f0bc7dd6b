/*
 * Builds the data-object model of the ZAXN logical node on top of COMMON. The constructor creates
 * each data object with this node as parent and a fixed name, and gathers the edition-2
 * corporate-profile objects into a private list. InitNodes then rebuilds Nodes for the current
 * Edition. Edition 1 gets only Vol and Amp. Later editions get the name plate, health and
 * operating-time objects plus Vol and Amp, with the corporate-profile objects added only when
 * IsSupportCorporateProfile is set.
 */
using System.Collections.Generic;
using PeldeZa.Extensions;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850
{
    public class ZAXN : COMMON
    {
        public override LogicalNodeType LnType => LogicalNodeType.ZAXN;

        public MeasuredValue Vol { get; set; }
        public MeasuredValue Amp { get; set; }
        public DeviceNamePlate EEName_ed2_0 { get; set; }
        public EnumStatus EEHealth_ed2_0 { get; set; }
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
        public ASG VolHiVal { get; set; }
        public ASG VolLoVal { get; set; }
        public ASG PulsVal { get; set; }

        /// <summary>
        /// Holds the thirteen corporate-profile objects so that InitNodes can set IsExData and
        /// re-run InitNodes on each of them in one loop; it is private and is not the node list
        /// itself.
        /// </summary>
        private List<CDC> CorporateProfileCDC { get; set; }

        /// <summary>
        /// Delegates to the two-argument constructor with mandatory set to false.
        /// </summary>
        public ZAXN(LogicalDevice parentNode) : this(parentNode, false)
        {

        }

        public ZAXN(LogicalDevice parentNode, bool mandatory) : base(parentNode, string.Empty, mandatory)
        {
            Vol = new MeasuredValue(this, "Vol");
            Amp = new MeasuredValue(this, "Amp");
            // The property carries an _ed2_0 suffix, but the object gets the plain name EEName;
            // EEHealth_ed2_0 and OpTmh_ed2_0 follow the same pattern.
            EEName_ed2_0 = new DeviceNamePlate(this, "EEName");
            EEHealth_ed2_0 = new EnumStatus(this, "EEHealth");
            OpTmh_ed2_0 = new IntegerStatus(this, "OpTmh");
            // Each corporate-profile object is limited to EditionSince2_0 and flagged
            // IsCorporateProfile, which matches InitNodes adding them only outside edition 1.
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

            // This list must name the same ten statuses and three settings created above; an
            // object left out here would still be added to Nodes, but without its IsExData being
            // set.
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

            // Called last, so that every property and CorporateProfileCDC are already assigned by
            // the time it runs.
            Init();
        }

        /// <summary>
        /// Starts from base.InitNodes and then appends this node's objects in a fixed order. On
        /// edition 2 with IsSupportCorporateProfile false it appends five objects (EEName,
        /// EEHealth, OpTmh, Vol, Amp); with it true it appends eighteen (those five plus 10
        /// statuses and 3 settings).
        /// </summary>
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
                // Outside edition 1, Vol and Amp are mandatory exactly when
                // IsCorporateProfileEnable is true; edition 1 leaves their Mandatory value as it
                // was.
                Vol.Mandatory = IsCorporateProfileEnable;
                Amp.Mandatory = IsCorporateProfileEnable;

                // IsExData is set before each object's own InitNodes so that its rebuild sees the
                // new value. This loop runs even when IsSupportCorporateProfile is false, in which
                // case the objects are prepared but not added.
                foreach(var x in CorporateProfileCDC)
                {
                    x.IsExData = IsCorporateProfileEnable;
                    x.InitNodes();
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
                // Vol and Amp sit between the corporate statuses and the corporate settings; the
                // add order decides their position in Nodes.
                Nodes.Add(Vol);
                Nodes.Add(Amp);
                if (IsSupportCorporateProfile)
                {
                    Nodes.Add(VolHiVal);
                    Nodes.Add(VolLoVal);
                    Nodes.Add(PulsVal);
                }
            }

            // Runs over every entry in Nodes, including those added by base.InitNodes, once the
            // list is complete.
            Nodes.ForEach(x => x.UpdateSupport());
        }
    }
}
