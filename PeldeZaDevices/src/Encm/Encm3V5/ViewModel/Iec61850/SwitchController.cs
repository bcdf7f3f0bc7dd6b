/*
 * Models a switch controller logical node with position, operation, local-control and selection
 * data objects. The constructor creates every object whatever the edition, and InitNodes chooses
 * which ones go into Nodes. Edition 1 lists only the four positions and the two operations. Any
 * other edition lists the local, selection, counter-reset and LocSta objects first, then the
 * positions, and makes several of them mandatory when the corporate profile is enabled.
 */
using PeldeZa.Extensions;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850
{
    public class SwitchController : COMMON
    {
        public override LogicalNodeType LnType => LogicalNodeType.CSWI;
        
        //Monitoring
        public DPC Pos { get; set; }
        public DPC PosA { get; set; }
        public DPC PosB { get; set; }
        public DPC PosC { get; set; }
        
        //Control
        public ACT OpenOperation { get; set; }
        public ACT CloseOperation { get; set; }

        //Setting
        public SinglePointStatus LocKey { get; set; } //only ed2
        public SinglePointStatus LocalControl { get; set; } //only ed2
        public SinglePointStatus SelectOpen { get; set; } //only ed2
        public SinglePointStatus SelectClose { get; set; } //only ed2
        public INC OpCntRs_ed2_0 { get; set; } //only ed2
        
        public SinglePointControl LocalStatus { get; set; }

        
        public SwitchController(LogicalDevice parentNode) : this(parentNode, false)
        {

        }

        public SwitchController(LogicalDevice parentNode, bool mandatory) : base(parentNode, string.Empty, mandatory)
        {
            // Only Pos is created with the third argument true. PosA to PosC and all later objects
            // use the two-argument constructor.
            Pos = new DPC(this, "Pos", true);
            PosA = new DPC(this, "PosA");
            PosB = new DPC(this, "PosB");
            PosC = new DPC(this, "PosC");
            
            OpenOperation = new ACT(this, "OpOpn");
            CloseOperation = new ACT(this, "OpCls");

            LocKey = new SinglePointStatus(this, "LocKey");
            LocalControl = new SinglePointStatus(this, "Loc");
            SelectOpen = new SinglePointStatus(this, "SelOpn");
            SelectClose = new SinglePointStatus(this, "SelCls");
            OpCntRs_ed2_0 = new INC(this, "OpCntRs");
            
            LocalStatus = new SinglePointControl(this, "LocSta");
            
            Init();
        }

        public override void InitNodes()
        {
            base.InitNodes();

            // Every edition value other than edition1 takes the else branch.
            if (Edition == EditionEnum.edition1)
            {
                Nodes.Add(Pos);
                Nodes.Add(PosA);
                Nodes.Add(PosB);
                Nodes.Add(PosC);
                Nodes.Add(OpenOperation);
                Nodes.Add(CloseOperation);
            }
            else
            {
                // These flags are rewritten from IsCorporateProfileEnable on each InitNodes call,
                // so disabling the profile clears them again. In edition 1 they are left as they
                // were.
                LocKey.Mandatory = IsCorporateProfileEnable;
                LocalControl.Mandatory = IsCorporateProfileEnable;
                OpenOperation.Mandatory = IsCorporateProfileEnable;
                CloseOperation.Mandatory = IsCorporateProfileEnable;
                LocalStatus.Mandatory = IsCorporateProfileEnable;
                
                Nodes.Add(LocKey);
                Nodes.Add(LocalControl);
                Nodes.Add(OpenOperation);
                Nodes.Add(SelectOpen);
                Nodes.Add(CloseOperation);
                Nodes.Add(SelectClose);
                Nodes.Add(OpCntRs_ed2_0);
                Nodes.Add(LocalStatus);
                
                // In this branch the positions come after the control and setting objects, so
                // Nodes is ordered differently from edition 1.
                Nodes.Add(Pos);
                Nodes.Add(PosA);
                Nodes.Add(PosB);
                Nodes.Add(PosC);
            }
            
            // Runs once the list is complete, so it also covers any nodes that base.InitNodes
            // added.
            Nodes.ForEach(x => x.UpdateSupport());
        }
    }
}
