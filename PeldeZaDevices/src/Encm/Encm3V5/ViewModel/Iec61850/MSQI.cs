/*
 * Lists thirteen data objects for one logical node: three SEQ, two WyeMeasurement, one DEL and
 * seven MeasuredValue. Every edition gets the same thirteen in the same order, after whatever
 * base.InitNodes leaves in Nodes. Only SeqA, SeqV and ImbPPV have a Mandatory flag tied to the
 * corporate profile setting.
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
    public class MSQI : COMMON
    {
        #region Properties

        public override LogicalNodeType LnType
        {
            get 
            {
                return LogicalNodeType.MSQI; 
            }
        }

        public SEQ SeqA { get; set; }
        public SEQ SeqV { get; set; }
        public SEQ DQ0Seq { get; set; }
        public WyeMeasurement ImbA { get; set; }
        public MeasuredValue ImbNgA { get; set; }
        public MeasuredValue ImbNgV { get; set; }
        public DEL ImbPPV { get; set; }
        public WyeMeasurement ImbV { get; set; }
        public MeasuredValue ImbZroA { get; set; }
        public MeasuredValue ImbZroV { get; set; }
        public MeasuredValue MaxImbA { get; set; }
        public MeasuredValue MaxImbPPV { get; set; }
        public MeasuredValue MaxImbV { get; set; }

        #endregion

        #region Construction

        /// <summary>
        /// Delegates with mandatory false.
        /// </summary>
        public MSQI(LogicalDevice parentNode): this(parentNode, false)
        { }

        public MSQI(LogicalDevice parentNode, bool mandatory)
            : base(parentNode, string.Empty, mandatory)
        {
            SeqA = new SEQ(this, "SeqA");
            SeqV = new SEQ(this, "SeqV");
            DQ0Seq = new SEQ(this, "DQ0Seq");
            ImbA = new WyeMeasurement(this, "ImbA");
            ImbNgA = new MeasuredValue(this, "ImbNgA");
            ImbNgV = new MeasuredValue(this, "ImbNgV");
            ImbPPV = new DEL(this, "ImbPPV");
            ImbV = new WyeMeasurement(this, "ImbV");
            ImbZroA = new MeasuredValue(this, "ImbZroA");
            ImbZroV = new MeasuredValue(this, "ImbZroV");
            MaxImbA = new MeasuredValue(this, "MaxImbA");
            MaxImbPPV = new MeasuredValue(this, "MaxImbPPV");
            MaxImbV = new MeasuredValue(this, "MaxImbV");
            // Called after all thirteen fields are assigned, so anything Init reaches finds them
            // set.
            Init();
        }
        #endregion

        #region Public Functions

        public override void InitNodes()
        {
            base.InitNodes();

            // SeqA, SeqV and ImbPPV are mandatory exactly when IsCorporateProfileEnable is true.
            // DQ0Seq, also a SEQ, keeps the flag it was constructed with, as do the other ten
            // objects.
            SeqA.Mandatory = IsCorporateProfileEnable;
            SeqV.Mandatory = IsCorporateProfileEnable;
            ImbPPV.Mandatory = IsCorporateProfileEnable;

            // The order of these calls fixes the order in Nodes. The three SEQ objects come first,
            // and ImbPPV, the only DEL, sits between ImbNgV and ImbV.
            Nodes.Add(SeqA);
            Nodes.Add(SeqV);
            Nodes.Add(DQ0Seq);
            Nodes.Add(ImbA);
            Nodes.Add(ImbNgA);
            Nodes.Add(ImbNgV);
            Nodes.Add(ImbPPV);
            Nodes.Add(ImbV);
            Nodes.Add(ImbZroA);
            Nodes.Add(ImbZroV);
            Nodes.Add(MaxImbA);
            Nodes.Add(MaxImbPPV);
            Nodes.Add(MaxImbV);

            // Runs once per node, only after all thirteen are in the list and the flags above are
            // set.
            Nodes.ForEach(x => x.UpdateSupport());
        }
        #endregion
    }
}
