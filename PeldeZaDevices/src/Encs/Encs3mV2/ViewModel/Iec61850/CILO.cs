/*
 * Defines a logical node view model with two single-point status objects, EnaOpn and EnaCls, and
 * one controllable object, RelOp, that belongs to a corporate profile. The constructor creates all
 * three with their mandatory flag set and records RelOp in a private corporate-profile list before
 * calling Init. InitNodes runs the base setup and applies the current corporate-profile setting to
 * every object in that list. It then builds the child node list, adding RelOp only when the
 * profile is supported, and finally asks each child to refresh its support state.
 */
using System.Collections.Generic;
using PeldeZa.Extensions;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850
{
    public class CILO : COMMON
    {
        #region public override LogicalNodeType LnType { get; }
        public override LogicalNodeType LnType => LogicalNodeType.CILO;
        #endregion

        #region public SinglePointStatus EnaOpn { get; set; }
        public SinglePointStatus EnaOpn { get; set; }
        #endregion

        #region public SinglePointStatus EnaCls { get; set; }
        public SinglePointStatus EnaCls { get; set; }
        #endregion

        #region public SPC RelOp { get; set; }
        public SPC RelOp { get; set; }
        #endregion

        #region private List<CDC> CorporateProfileCDC { get; set; }
        /// <summary>
        /// Holds the data objects governed by the corporate-profile switch; InitNodes loops over
        /// it, so any object added here also gets IsExData set and its own InitNodes call.
        /// </summary>
        private List<CDC> CorporateProfileCDC { get; set; }
        #endregion

        #region constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="CILO"/> class.
        /// </summary>
        /// <param name="parentNode">The parent node.</param>
        public CILO(LogicalDevice parentNode) : this(parentNode, false)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="CILO"/> class.
        /// </summary>
        /// <param name="parentNode">The parent node.</param>
        /// <param name="mandatory">if set to <c>true</c> [mandatory].</param>
        public CILO(LogicalDevice parentNode, bool mandatory) : base(parentNode, string.Empty, mandatory)
        {
            EnaOpn = new SinglePointStatus(this, nameof(EnaOpn), true);
            EnaCls = new SinglePointStatus(this, nameof(EnaCls), true);

            // RelOp is flagged mandatory but is tied to the corporate profile and, through
            // EditionSince2_0, is listed as supported only from edition 2.0.
            RelOp = new SPC(this, nameof(RelOp), true)
            {
                EditionSupportList = EditionSince2_0,
                IsCorporateProfile = true
            };

            // The list must be filled before Init runs, because InitNodes iterates it and would
            // throw on a null list if reached during initialisation.
            CorporateProfileCDC = new List<CDC>();
            CorporateProfileCDC.Add(RelOp);
            Init();
        }
        #endregion

        #region public override void InitNodes()
        public override void InitNodes()
        {
            base.InitNodes();

            // The flag is set before the child's InitNodes call so the child initialises with the
            // current profile state.
            foreach (var cpCdc in CorporateProfileCDC)
            {
                cpCdc.IsExData = IsCorporateProfileEnable;
                cpCdc.InitNodes();
            }

            Nodes.Add(EnaOpn);
            Nodes.Add(EnaCls);

            // RelOp still receives IsExData above even when it is left out of Nodes here.
            if (IsSupportCorporateProfile)
            {
                Nodes.Add(RelOp);
            }

            // Runs after the node list is complete so every added child, including RelOp,
            // re-evaluates its support.
            Nodes.ForEach(x => x.UpdateSupport());
        }
        #endregion
    }
}
