/*
 * Lists seven counter data objects for one logical node, with no branch on edition. Every edition
 * gets the same seven in the same order, appended after whatever base.InitNodes leaves in Nodes.
 * Only the Mandatory flag of the first three follows the corporate profile setting.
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
    public class MMTR : COMMON
    {
        #region Properties

        public override LogicalNodeType LnType
        {
            get 
            {
                return LogicalNodeType.MMTR; 
            }
        }

        public BinaryCounter TotVAh { get; set; }
        public BinaryCounter TotWh { get; set; }
        public BinaryCounter TotVArh { get; set; }
        public BinaryCounter SupWh { get; set; }
        public BinaryCounter SupVArh { get; set; }
        public BinaryCounter DmdWh { get; set; }
        public BinaryCounter DmdVArh { get; set; }
        #endregion

        #region Construction

        /// <summary>
        /// Delegates with mandatory false.
        /// </summary>
        public MMTR(LogicalDevice parentNode): this(parentNode, false)
        { }

        public MMTR(LogicalDevice parentNode, bool mandatory)
            : base(parentNode, string.Empty, mandatory)
        {
            TotVAh = new BinaryCounter(this, "TotVAh");
            TotWh = new BinaryCounter(this, "TotWh");
            TotVArh = new BinaryCounter(this, "TotVArh");
            SupWh = new BinaryCounter(this, "SupWh");
            SupVArh = new BinaryCounter(this, "SupVArh");
            DmdWh = new BinaryCounter(this, "DmdWh");
            DmdVArh = new BinaryCounter(this, "DmdVArh");
            // Called after all seven counters are assigned, so anything Init reaches finds them
            // set.
            Init();
        }
        #endregion

        #region Public Functions

        public override void InitNodes()
        {
            base.InitNodes();

            // TotVAh, TotWh and TotVArh are mandatory exactly when IsCorporateProfileEnable is
            // true. SupWh, SupVArh, DmdWh and DmdVArh keep the flag they were constructed with.
            TotVAh.Mandatory = IsCorporateProfileEnable;
            TotWh.Mandatory = IsCorporateProfileEnable;
            TotVArh.Mandatory = IsCorporateProfileEnable;

            // The order of these calls fixes the order in Nodes: TotVAh first after the base
            // nodes, DmdVArh last.
            Nodes.Add(TotVAh);
            Nodes.Add(TotWh);
            Nodes.Add(TotVArh);
            Nodes.Add(SupWh);
            Nodes.Add(SupVArh);
            Nodes.Add(DmdWh);
            Nodes.Add(DmdVArh);

            // Runs once per node after the list is built and the flags above are set.
            Nodes.ForEach(x => x.UpdateSupport());
        }
        #endregion
    }
}
