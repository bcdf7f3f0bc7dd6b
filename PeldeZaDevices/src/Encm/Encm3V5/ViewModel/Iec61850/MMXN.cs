/*
 * Lists eight measurement data objects for one logical node: seven MeasuredValue and one
 * ComplexMeasuredValue. There is no edition, profile or Mandatory logic. InitNodes appends the
 * same eight in a fixed order after whatever base.InitNodes leaves in Nodes, then calls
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
    public class MMXN : COMMON
    {
        #region Properties

        public override LogicalNodeType LnType
        {
            get 
            {
                return LogicalNodeType.MMXN; 
            }
        }

        public MeasuredValue Amp { get; set; }
        public MeasuredValue Vol { get; set; }
        public MeasuredValue Watt { get; set; }
        public MeasuredValue VolAmpr { get; set; }
        public MeasuredValue VolAmp { get; set; }
        public MeasuredValue PwrFact { get; set; }
        public ComplexMeasuredValue Imp { get; set; }
        public MeasuredValue Hz { get; set; }

        #endregion

        #region Construction

        /// <summary>
        /// Delegates with mandatory false.
        /// </summary>
        public MMXN(LogicalDevice parentNode): this(parentNode, false)
        { }

        public MMXN(LogicalDevice parentNode, bool mandatory)
            : base(parentNode, string.Empty, mandatory)
        {
            Amp = new MeasuredValue(this, "Amp");
            Vol = new MeasuredValue(this, "Vol");
            Watt = new MeasuredValue(this, "Watt");
            VolAmpr = new MeasuredValue(this, "VolAmpr");
            VolAmp = new MeasuredValue(this, "VolAmp");
            PwrFact = new MeasuredValue(this, "PwrFact");
            // Imp is the only ComplexMeasuredValue here; every other field is a MeasuredValue.
            Imp = new ComplexMeasuredValue(this, "Imp");
            Hz = new MeasuredValue(this, "Hz");
            // Called after all eight fields are assigned, so anything Init reaches finds them set.
            Init();
        }
        #endregion

        #region Public Functions

        public override void InitNodes()
        {
            base.InitNodes();

            // The order of these calls fixes the order in Nodes: Amp first after the base nodes,
            // Hz eighth and last.
            Nodes.Add(Amp);
            Nodes.Add(Vol);
            Nodes.Add(Watt);
            Nodes.Add(VolAmpr);
            Nodes.Add(VolAmp);
            Nodes.Add(PwrFact);
            Nodes.Add(Imp);
            Nodes.Add(Hz);

            // Runs once per node, only after all eight are in the list.
            Nodes.ForEach(x => x.UpdateSupport());
        }
        #endregion
    }
}
