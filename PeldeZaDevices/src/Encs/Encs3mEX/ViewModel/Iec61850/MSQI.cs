using PeldeZa.Extensions;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850
{
    /// <summary>
    /// Sequence and imbalance logical node. There is no edition switch: the same thirteen data
    /// objects are listed for every edition.
    /// </summary>
    public class MSQI : COMMON
    {
        public override LogicalNodeType LnType => LogicalNodeType.MSQI;

        /// <summary>
        /// 전류 대칭 성분
        /// </summary>
        public SEQ SeqA { get; set; }

        /// <summary>
        /// 전압 대칭구성요소
        /// </summary>
        public SEQ SeqV { get; set; }

        /// <summary>
        /// DQ0 대칭 성분
        /// </summary>
        public SEQ DQ0Seq { get; set; }

        /// <summary>
        /// 전류불평형
        /// </summary>
        public WyeMeasurement ImbA { get; set; }

        /// <summary>
        /// 역상 전류 불평형
        /// </summary>
        public MeasuredValue ImbNgA { get; set; }

        /// <summary>
        /// 역상 전압 불평형
        /// </summary>
        public MeasuredValue ImbNgV { get; set; }

        /// <summary>
        /// 상간 전압 불평형
        /// </summary>
        public DEL ImbPPV { get; set; }

        /// <summary>
        /// 전압불평형
        /// </summary>
        public WyeMeasurement ImbV { get; set; }

        /// <summary>
        /// 불균형 영상 전류
        /// </summary>
        public MeasuredValue ImbZroA { get; set; }

        /// <summary>
        /// 불균형 영상 전압
        /// </summary>
        public MeasuredValue ImbZroV { get; set; }

        /// <summary>
        /// 최대 전류 불평형
        /// </summary>
        public MeasuredValue MaxImbA { get; set; }

        /// <summary>
        /// 최대 상간 전압 불평형
        /// </summary>
        public MeasuredValue MaxImbPPV { get; set; }

        /// <summary>
        /// 최대 전압 불평형
        /// </summary>
        public MeasuredValue MaxImbV { get; set; }

        public MSQI(LogicalDevice parentNode) : this(parentNode, false)
        {
        }

        public MSQI(LogicalDevice parentNode, bool mandatory) : base(parentNode, string.Empty , mandatory)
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

            Init();
        }

        public override void InitNodes()
        {
            base.InitNodes();

            // These are assigned on every InitNodes call, so turning IsCorporateProfileEnable off
            // makes the three optional again on a later call. Mandatory is not assigned here for
            // the other objects.
            SeqA.Mandatory = IsCorporateProfileEnable;
            SeqV.Mandatory = IsCorporateProfileEnable;
            ImbPPV.Mandatory = IsCorporateProfileEnable;

            // Symmetrical component objects come first, then the imbalance values in the order
            // they are declared.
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

            // Comes after the Mandatory assignments, so each UpdateSupport call runs with them
            // already in place.
            Nodes.ForEach(x => x.UpdateSupport());
        }
    }
}
