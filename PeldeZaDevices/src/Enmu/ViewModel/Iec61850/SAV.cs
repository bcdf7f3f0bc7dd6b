/*
 * Defines the SAV common data class. It holds instMag with quality and time stamp under MX, units,
 * sVC, min and max under CF, and DC descriptions, with EX extras when isExLN is true. Constructors
 * with fewer arguments chain to the four-argument one, passing false for the omitted flags.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Enmu.ViewModel.Iec61850
{
    public class SAV : CDC
    {
        public override tCDCEnum cdc => tCDCEnum.SAV;

        public SAV(ModelNode parentNode, string name) :
           this(parentNode, name, false, false) { }

        public SAV(ModelNode parentNode, string name, bool mandatory) :
           this(parentNode, name, mandatory, false) { }
        public SAV(ModelNode parentNode, string name, bool mandatory, bool isExLN) :
           base(parentNode, name, mandatory)
        {
            // Unlike MV, instMag here carries the trailing true argument and t does not; q carries
            // it in both.
            Nodes.Add(new AnalogueValue(this, TypeFunctionalConstrain.MX, "instMag", true));
            Nodes.Add(new DA_Quality(this, TypeFunctionalConstrain.MX, "q", true));
            Nodes.Add(new DA_TimeStamp(this, TypeFunctionalConstrain.MX, "t"));
            Nodes.Add(new Unit(this, TypeFunctionalConstrain.CF, "units"));
            Nodes.Add(new ScaledValueConfig(this, TypeFunctionalConstrain.CF, "sVC"));
            // min and max reuse AnalogueValue under CF, so they share the structure of instMag.
            Nodes.Add(new AnalogueValue(this, TypeFunctionalConstrain.CF, "min"));
            Nodes.Add(new AnalogueValue(this, TypeFunctionalConstrain.CF, "max"));
            Nodes.Add(new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "d"));
            Nodes.Add(new DA_UNICODE_STRING(this, TypeFunctionalConstrain.DC, "dU"));
            if (isExLN)
                Nodes.Add(new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcNs"));
            if (isExLN)
                Nodes.Add(new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcName"));
            if (isExLN)
                Nodes.Add(new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "dataNs"));
        }
    }
}
