/*
 * Builds the child list of one logical node, and the list depends on the selected edition. The
 * constructor creates every data object up front. Each object gets a back-reference to this node
 * and its data name, and the constructor then calls Init. InitNodes later chooses which objects go
 * into Nodes and sets their Mandatory flags from IsCorporateProfileEnable, then calls
 * UpdateSupport on each node.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using PeldeZa.Extensions;
using Belvovex.Common;
using PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850;
using Es.IO.Usb;
using PeldeZa.Devices.Common;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850
{
    [Serializable]
    public class LLN0 : COMMON
    {
        #region Properties

        /// <summary>
        /// Returns true whatever mandatory value the constructor passed to the base class, so this
        /// property always reports the node as required.
        /// </summary>
        public override bool Mandatory
        {
            get 
            { 
                return true; 
            }
        }

        public override LogicalNodeType LnType
        {
            get 
            {
                return LogicalNodeType.LLN0; 
            }
        }

        public override Visibility ContextMenuItemsVisibility
        {
            get 
            { 
                /*设置无法删除*/
                return Visibility.Collapsed; 
            }
        }

        public SinglePointControl Diag { get; set; }
        public SinglePointControl LEDRs { get; set; }
        public SinglePointStatus LocKey { get; set; }
        /// <summary>
        /// Created with the data name "Loc", not its property name, so anything that reads the data
        /// name sees "Loc".
        /// </summary>
        public SinglePointStatus Loc_ed2_0 { get; set; }
        public SinglePointControl LocSta { get; set; }
        public ORG GrRef { get; set; }
        public BooleanSetting MltLev { get; set; }

        #endregion

        #region Construction

        /// <summary>
        /// Delegates with mandatory false, though the Mandatory override still reports true.
        /// </summary>
        public LLN0(LogicalDevice parentNode): this(parentNode, false)
        { }

        public LLN0(LogicalDevice parentNode, bool mandatory)
            : base(parentNode, string.Empty, mandatory)
        {
            Diag = new SinglePointControl(this, "Diag");
            LEDRs = new SinglePointControl(this, "LEDRs");
            LocKey = new SinglePointStatus(this, "LocKey");
            Loc_ed2_0 = new SinglePointStatus(this, "Loc");
            LocSta = new SinglePointControl(this, "LocSta");
            GrRef = new ORG(this, "GrRef");
            MltLev = new BooleanSetting(this, "MltLev");
            
            // Runs only after all seven fields are assigned, so anything Init reaches that reads
            // them finds them set.
            Init();
        }

        #endregion

        #region Public Functions

        public override void InitNodes()
        {
            base.InitNodes();

            // Any edition other than edition1 takes the second branch. Edition 1 appends only Diag
            // and LEDRs (2 nodes). Later editions append seven, after whatever base.InitNodes
            // leaves in Nodes.
            if (Edition == EditionEnum.edition1)
            {
                Nodes.Add(Diag);
                Nodes.Add(LEDRs);
            }
            else
            {
                // In later editions these five are mandatory exactly when the corporate profile is
                // enabled. GrRef and MltLev keep the flag they were constructed with.
                LocKey.Mandatory = IsCorporateProfileEnable;
                Loc_ed2_0.Mandatory = IsCorporateProfileEnable;
                LocSta.Mandatory = IsCorporateProfileEnable;
                Diag.Mandatory = IsCorporateProfileEnable;
                LEDRs.Mandatory = IsCorporateProfileEnable;
                Nodes.Add(LocKey);
                Nodes.Add(Loc_ed2_0);
                Nodes.Add(LocSta);
                Nodes.Add(Diag);
                Nodes.Add(LEDRs);
                Nodes.Add(GrRef);
                Nodes.Add(MltLev);
            }

            // Runs once per node, only after the list and the flags above are complete.
            Nodes.ForEach(x => x.UpdateSupport());
        }
        #endregion
    }
}
