/*
 * Builds a vector subtree of two AnalogueValue children: the mandatory mag and the optional ang,
 * both sharing the parent's functional constraint. Init lists them through InitNodes, and the
 * layout does not depend on Edition.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850
{
    /// <summary>
    /// mag
    /// ang
    /// </summary>
    public class Vector : Iec61850DataObject
    {
        public AnalogueValue mag { get; set; }
        public AnalogueValue ang { get; set; }


        public Vector(ModelNode parentNode, TypeFunctionalConstrain fc, string name) : this(parentNode, fc, name, false)
        {
        }
        public Vector(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory) : base(parentNode, fc, name, mandatory)
        {
            // Only mag is mandatory; ang is optional but is still always listed.
            mag = new AnalogueValue(this, fc, "mag", true);
            ang = new AnalogueValue(this, fc, "ang");
            Init();
        }

        #region Methods

        /// <summary>
        /// 트리에 아이템 넣기/지우기 이것만 사용.
        /// </summary>
        public void InitNodes()
        {
            // Clearing first keeps the list at exactly two children on every call.
            Nodes.Clear();
            Nodes.Add(mag);
            Nodes.Add(ang);
        }
        /// <summary>
        /// 생성자 간략화목적.
        /// </summary>
        public void Init()
        {
            InitNodes();
        }
        /// <summary>
        /// The layout is fixed, so this does nothing.
        /// </summary>
        public override void UpdateEditionCurrentNode()
        {
        }
        #endregion
    }
}
