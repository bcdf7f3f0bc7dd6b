/*
 * A composite attribute with mag and ang children, both created with the functional constraint
 * passed in. mag gets true as its fourth argument, and ang uses the three-argument form. The
 * constructor then calls Init, which runs InitNodes to clear Nodes and add mag before ang.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850
{
    public class Vector : Iec61850DataObject
    {
        public AnalogueValue mag { get; set; }
        public AnalogueValue ang { get; set; }
        public Vector(ModelNode parentNode, TypeFunctionalConstrain fc, string name) :this(parentNode, fc, name, false)
        {

        }
        public Vector(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory) : base(parentNode, fc, name, mandatory)
        {
            this.mag = new AnalogueValue(this, fc, "mag", true);
            this.ang = new AnalogueValue(this, fc, "ang");
            this.Init();
        }
        public void InitNodes()
        {
            this.Nodes.Clear();
            this.Nodes.Add(mag);
            this.Nodes.Add(ang);
        }
        public void Init()
        {
            this.InitNodes();
        }

        /// <summary>
        /// The body is empty, so the mag and ang children stay the same under every edition.
        /// </summary>
        public override void UpdateEditionCurrentNode()
        {
            
        }
    }
}
