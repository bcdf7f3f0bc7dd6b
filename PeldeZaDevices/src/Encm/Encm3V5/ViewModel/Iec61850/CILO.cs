/*
 * Models an interlocking logical node. Its node list holds the EnaOpn and EnaCls status objects,
 * plus the RelOp control when the corporate profile is supported. InitNodes builds on the base
 * list, flags corporate-profile objects as extra data when the profile is enabled, and then
 * refreshes each node's support state.
 */
using System.Collections.Generic;
using PeldeZa.Extensions;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850
{
    public class CILO : COMMON
    {
        public override LogicalNodeType LnType => LogicalNodeType.CILO;
        
        public SinglePointStatus EnableOpenSignal { get; set; }
        public SinglePointStatus EnableCloseSignal { get; set; }
        public SinglePointControl ReleaseOperation { get; set; }
        
        /// <summary>
        /// Corporate-profile data objects. InitNodes sets their IsExData flag and initializes them
        /// even when they are not added to Nodes.
        /// </summary>
        private List<CDC> CorporateProfileCDC { get; set; }

        public CILO(LogicalDevice parentNode) : this(parentNode, false)
        {

        }

        public CILO(LogicalDevice parentNode, bool mandatory) : base(parentNode, string.Empty, mandatory)
        {
            EnableOpenSignal = new SinglePointStatus(this, "EnaOpn", true);
            EnableCloseSignal = new SinglePointStatus(this, "EnaCls", true);

            // RelOp is marked as corporate profile, and its EditionSupportList is set to
            // EditionSince2_0.
            ReleaseOperation = new SinglePointControl(this, "RelOp", true)
            {
                EditionSupportList = EditionSince2_0,
                IsCorporateProfile = true
            };

            CorporateProfileCDC = new List<CDC>();
            CorporateProfileCDC.Add(ReleaseOperation);
            
            Init();
        }

        public override void InitNodes()
        {
            base.InitNodes();

            // Every corporate-profile object is initialized here. IsExData follows whether the
            // profile is enabled, not whether it is supported.
            foreach (CDC cdc in CorporateProfileCDC)
            {
                cdc.IsExData = IsCorporateProfileEnable;
                cdc.InitNodes();
            }
            
            Nodes.Add(EnableOpenSignal);
            Nodes.Add(EnableCloseSignal);

            // Only support decides whether RelOp joins Nodes. Enablement only sets IsExData above.
            if (IsSupportCorporateProfile)
            {
                Nodes.Add(ReleaseOperation);
            }
            
            // Runs after all additions, so RelOp's support state is also updated when it was
            // added.
            Nodes.ForEach(x => x.UpdateSupport());
        }
    }
}
