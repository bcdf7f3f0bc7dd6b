/*
 * Models the LLN0 logical node of a logical device as a view-model tree entry that always reports
 * itself mandatory and hides its context-menu items. The constructor creates the seven data
 * objects once. InitNodes then picks which of them go into Nodes by edition and has each entry
 * refresh its support state.
 */
using PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850;
using PeldeZa.Extensions;
using System.Windows;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850
{
    public class LLN0 : COMMON
    {
        /// <summary>
        /// Overridden to a constant, so the mandatory constructor argument never changes what this
        /// property returns for LLN0.
        /// </summary>
        public override bool Mandatory => true;
        public override LogicalNodeType LnType => LogicalNodeType.LLN0;
        public override Visibility ContextMenuItemsVisibility => Visibility.Collapsed;

        #region [Data Objects]
        public SPC Diag { get; set; }
        public SPC LEDRs { get; set; }
        public SinglePointStatus LocKey { get; set; }
        /// <summary>
        /// Created with the data-object name "Loc"; the suffix exists only on the property.
        /// </summary>
        public SinglePointStatus Loc_ed2_0 { get; set; }
        public SPC LocSta { get; set; }
        public ORG GrRef { get; set; }
        public SinglePointSettingGroup MltLev { get; set; }
        #endregion [Data Objects]

        #region [Standard Constructor]
        public LLN0(LogicalDevice parentNode) : this(parentNode, false)
        {

        }

        public LLN0(LogicalDevice parentNode, bool mandatory)
           : base(parentNode, string.Empty, mandatory)
        {
            Diag = new SPC(this, "Diag");
            LEDRs = new SPC(this, "LEDRs");
            LocKey = new SinglePointStatus(this, "LocKey");
            Loc_ed2_0 = new SinglePointStatus(this, "Loc");
            LocSta = new SPC(this, "LocSta");
            GrRef = new ORG(this, "GrRef");
            MltLev = new SinglePointSettingGroup(this, "MltLev");
            // Init is called last, once every data object it may reach has been assigned.
            Init();
        }
        #endregion

        #region [Custom Methods]

        public override void InitNodes()
        {
            base.InitNodes();
            // Only Edition_1_0 gets the two-entry list; every other edition takes the seven-entry
            // branch.
            if (Edition == EditionType.Edition_1_0)
            {
                Nodes.Add(this.Diag);
                Nodes.Add(this.LEDRs);
            }
            else
            {
                // Five flags follow IsCorporateProfileEnable here, while GrRef and MltLev keep
                // their own Mandatory value.
                LocKey.Mandatory = IsCorporateProfileEnable;
                Loc_ed2_0.Mandatory = IsCorporateProfileEnable;
                LocSta.Mandatory = IsCorporateProfileEnable;
                Diag.Mandatory = IsCorporateProfileEnable;
                LEDRs.Mandatory = IsCorporateProfileEnable;

                Nodes.Add(this.LocKey);
                Nodes.Add(this.Loc_ed2_0);
                Nodes.Add(this.LocSta);
                Nodes.Add(this.Diag);
                Nodes.Add(this.LEDRs);
                Nodes.Add(this.GrRef);
                Nodes.Add(this.MltLev);
            }

            // Runs after the list is complete, so each entry recomputes its support, including any
            // entry the base call added.
            Nodes.ForEach(x => x.UpdateSupport());
        }
        #endregion
    }
}
