/*
 * Builds the LLN0 logical node view model, which is always mandatory and has its context-menu
 * items hidden. The constructor creates seven data objects once. InitNodes then appends some of
 * them to whatever base.InitNodes puts in Nodes: Diag and LEDRs for edition 1, or all seven for
 * any other edition, with five of them made mandatory by IsCorporateProfileEnable.
 */
using PeldeZa.Extensions;
using System.Windows;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850
{
    public class LLN0 : COMMON
    {
        public override bool Mandatory => true;
        public override LogicalNodeType LnType => LogicalNodeType.LLN0;

        public override Visibility ContextMenuItemsVisibility => Visibility.Collapsed;

        public SPC Diag { get; set; }
            
        public SPC LEDRs { get; set; }
            
        public SinglePointStatus LocKey { get; set; }
            
        public SinglePointStatus Loc_ed2_0 { get; set; }
            
        public SPC LocSta { get; set; }
            
        public ORG GrRef { get; set; }
            
        public SetpointGroup MltLev { get; set; }
            
        public LLN0(LogicalDevice parentNode) : this(parentNode, false){}
        public LLN0(LogicalDevice parentNode, bool mandatory) : base(parentNode, string.Empty, mandatory)
        {
            this.Diag = new SPC(this, nameof(Diag));
            this.LEDRs = new SPC(this, nameof(LEDRs));
            this.LocKey = new SinglePointStatus(this, nameof(LocKey));
            // Named "Loc" rather than after the property, so this edition-2 object carries that
            // data object name.
            this.Loc_ed2_0 = new SinglePointStatus(this, "Loc");
            this.LocSta = new SPC(this, nameof(LocSta));
            this.GrRef = new ORG(this, nameof(GrRef));
            this.MltLev = new SetpointGroup(this, nameof(MltLev));

            // Called only after all seven objects are assigned, so nothing Init reaches finds a
            // null field.
            this.Init();
        }
            
        public override void InitNodes()
        {
            base.InitNodes();

            if (this.Edition == EditionEnum.edition1)
            {

                this.Nodes.Add(this.Diag);

                this.Nodes.Add(this.LEDRs);
            }
            else
            {
                // These five flags follow IsCorporateProfileEnable on every rebuild, while GrRef
                // and MltLev keep their constructed state.
                this.LocKey.Mandatory = this.IsCorporateProfileEnable;
                this.Loc_ed2_0.Mandatory = this.IsCorporateProfileEnable;
                this.LocSta.Mandatory = this.IsCorporateProfileEnable;
                this.Diag.Mandatory = this.IsCorporateProfileEnable;
                this.LEDRs.Mandatory = this.IsCorporateProfileEnable;

                this.Nodes.Add(this.LocKey);
                this.Nodes.Add(this.Loc_ed2_0);
                this.Nodes.Add(this.LocSta);
                this.Nodes.Add(this.Diag);
                this.Nodes.Add(this.LEDRs);
                this.Nodes.Add(this.GrRef);
                this.Nodes.Add(this.MltLev);
            }

            // Covers the whole Nodes list, including entries added by base.InitNodes, not only the
            // objects added here.
            this.Nodes.ForEach(x => x.UpdateSupport());
        }

    }
}
