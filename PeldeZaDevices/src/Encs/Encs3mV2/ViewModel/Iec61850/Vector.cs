/*
 * Represents an IEC 61850 vector as a magnitude and an angle, both AnalogueValue children created
 * under the functional constraint given by the owner. The constructor builds both, then Init fills
 * Nodes with mag followed by ang. UpdateEditionCurrentNode does nothing, so the pair is the same
 * in every edition.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850
{
    public class Vector : Iec61850DataObject
    {
        public AnalogueValue mag { get; set; }
        public AnalogueValue ang { get; set; }

        public Vector(ModelNode parentNode, TypeFunctionalConstrain fc, string name)
            : this(parentNode, fc, name, false)
        {

        }
        public Vector(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory)
            : base(parentNode, fc, name, mandatory)
        {

            mag = new AnalogueValue(this, fc, "mag", true);
            ang = new AnalogueValue(this, fc, "ang");

            Init();
        }

        public void InitNodes()
        {
            // Clearing first keeps a repeated call from listing mag and ang twice.
            Nodes.Clear();

            Nodes.Add(mag);
            Nodes.Add(ang);

        }

        public void Init()
        {

            InitNodes();
        }

        public override void UpdateEditionCurrentNode()
        {
        }
    }
}
