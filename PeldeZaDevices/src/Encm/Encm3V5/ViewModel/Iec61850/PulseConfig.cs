using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850
{
    /// <summary>
    /// Pulse configuration: command qualifier, on duration, off duration and number of pulses. All
    /// four are mandatory and all take the caller's functional constraint.
    /// </summary>
    public class PulseConfig : Iec61850DataObject
    {
        #region  mag Members
        public DA_PulseConfig_cmdQual cmdQual { get; set; }

        public DA_INT32U onDur { get; set; }
        public DA_INT32U offDur { get; set; }
        public DA_INT32U numPls { get; set; }
        #endregion

        #region Excution Class
        public PulseConfig(ModelNode parentNode, TypeFunctionalConstrain fc, string name) : this(parentNode, fc, name, false)
        {

        }

        public PulseConfig(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory) : base(parentNode, fc, name, mandatory)
        {
            // Children are added in this same order (cmdQual, onDur, offDur, numPls), which is the
            // order shown in the tree.
            cmdQual = new DA_PulseConfig_cmdQual(this, fc, "cmdQual", true);
            onDur = new DA_INT32U(this, fc, "onDur", true);
            offDur = new DA_INT32U(this, fc, "offDur", true);
            numPls = new DA_INT32U(this, fc, "numPls", true);
            // Must come after all four assignments, because InitNodes reads each of them.
            Init();
        }
        #endregion

        #region Methods

        /// <summary>
        /// 트리에 아이템 넣기/지우기 이것만 사용.
        /// </summary>
        public void InitNodes()
        {
            Nodes.Clear();

            Nodes.Add(cmdQual);
            Nodes.Add(onDur);
            Nodes.Add(offDur);
            Nodes.Add(numPls);
        }
        /// <summary>
        /// 생성자 간략화목적.
        /// </summary>
        public void Init()
        {
            InitNodes();
        }
        /// <summary>
        /// The member set does not vary by edition, so there is nothing to refresh.
        /// </summary>
        public override void UpdateEditionCurrentNode()
        {
        }
        #endregion
    }
}
