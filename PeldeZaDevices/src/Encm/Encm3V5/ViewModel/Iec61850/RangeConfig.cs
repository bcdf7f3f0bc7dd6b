using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850
{
    /// <summary>
    /// Range configuration: four limits (hhLim, hLim, lLim, llLim), plus min and max, all
    /// mandatory, and an optional limDb. Which members appear depends on the edition.
    /// </summary>
    public class RangeConfig : Iec61850DataObject
    {

        #region mag Members
        public AnalogueValue hhLim { get; set; }
        public AnalogueValue hLim { get; set; }
        public AnalogueValue lLim { get; set; }
        public AnalogueValue llLim { get; set; }
        public AnalogueValue min { get; set; }
        public AnalogueValue max { get; set; }
        public DA_INT32U limDb { get; set; }
        #endregion

        public RangeConfig(ModelNode parentNode, TypeFunctionalConstrain fc, string name) : this(parentNode, fc, name, false)
        {

        }
        public RangeConfig(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory) : base(parentNode, fc, name, mandatory)
        {
            hhLim = new AnalogueValue(this, fc, "hhLim", true);
            hLim = new AnalogueValue(this, fc, "hLim", true);
            lLim = new AnalogueValue(this, fc, "lLim", true);
            llLim = new AnalogueValue(this, fc, "llLim", true);
            min = new AnalogueValue(this, fc, "min", true);
            max = new AnalogueValue(this, fc, "max", true);
            // limDb is always built but only shown outside the first edition. Its value therefore
            // survives a switch from first edition and back.
            limDb = new DA_INT32U(this, fc, "limDb");
            Init();
        }

        #region Methods

        /// <summary>
        /// 트리에 아이템 넣기/지우기 이것만 사용.
        /// </summary>
        public void InitNodes()
        {
            Nodes.Clear();
            // The first edition shows the six analogue limits. Second edition, and any unlisted
            // edition through default, also shows limDb as the seventh child.
            switch (Edition)
            {
                case EditionEnum.edition1:
                    Nodes.Add(hhLim);
                    Nodes.Add(hLim);
                    Nodes.Add(lLim);
                    Nodes.Add(llLim);
                    Nodes.Add(min);
                    Nodes.Add(max);
                    break;
                case EditionEnum.edition2_0:
                default:
                    Nodes.Add(hhLim);
                    Nodes.Add(hLim);
                    Nodes.Add(lLim);
                    Nodes.Add(llLim);
                    Nodes.Add(min);
                    Nodes.Add(max);
                    Nodes.Add(limDb);
                    break;
            }
        }
        /// <summary>
        /// 생성자 간략화목적.
        /// </summary>
        public void Init()
        {
            InitNodes();
        }
        public override void UpdateEditionCurrentNode()
        {
            // Rebuilds the children so that limDb appears or disappears when the edition changes.
            InitNodes();
        }
        #endregion
    }
}
