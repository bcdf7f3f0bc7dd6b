using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Enmu.ViewModel.Iec61850
{
    /// <summary>
    /// Analogue setting (ASG): the set value, its units and scaling, limits and step, and the
    /// descriptions.
    /// </summary>
    public class ASG : CDC
    {
        public override tCDCEnum cdc => tCDCEnum.ASG;

        public ASG(ModelNode parentNode, string name) : this(parentNode, name, false, false) { }

        public ASG(ModelNode parentNode, string name, bool mandatory) : this(parentNode, name, mandatory, false) { }

        public ASG(ModelNode parentNode, string name, bool mandatory, bool isExLN) : base(parentNode, name, mandatory)
        {
            Nodes.Add(new AnalogueValue(this, TypeFunctionalConstrain.SP, "setMag", true));
            Nodes.Add(new Unit(this, TypeFunctionalConstrain.CF, "units"));
            Nodes.Add(new ScaledValueConfig(this, TypeFunctionalConstrain.CF, "sVC"));
            Nodes.Add(new AnalogueValue(this, TypeFunctionalConstrain.CF, "minVal"));
            Nodes.Add(new AnalogueValue(this, TypeFunctionalConstrain.CF, "maxVal"));
            Nodes.Add(new AnalogueValue(this, TypeFunctionalConstrain.CF, "stepSize"));
            Nodes.Add(new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "d"));
            Nodes.Add(new DA_UNICODE_STRING(this, TypeFunctionalConstrain.DC, "dU"));

            if (isExLN)
            {
                Nodes.Add(new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcNs"));
                Nodes.Add(new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcName"));
                Nodes.Add(new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "dataNs"));
            }
        }
    }
}
