/*
 * Defines the MV common data class. Under MX it holds the analogue values instMag and mag with
 * range, quality and time stamp; under SV, the substitution attributes; under CF, deadband,
 * scaling, range and sample-rate configuration; and under DC, descriptions. It follows the layout
 * of CMV but uses AnalogueValue instead of Vector. It also has a single sVC instead of magSVC and
 * angSVC, and no angRef.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Enmu.ViewModel.Iec61850
{
    public class MV : CDC
    {
        public override tCDCEnum cdc => tCDCEnum.MV;

        public MV(ModelNode parentNode, string name) :
           this(parentNode, name, false, false) { }

        public MV(ModelNode parentNode, string name, bool mandatory) :
           this(parentNode, name, mandatory, false) { }
        /// <summary>
        /// Seventeen children are always added, and three more EX strings when isExLN is true. mag,
        /// q and t are the only ones with the trailing true argument.
        /// </summary>
        public MV(ModelNode parentNode, string name, bool mandatory, bool isExLN) :
           base(parentNode, name, mandatory)
        {
            Nodes.Add(new AnalogueValue(this, TypeFunctionalConstrain.MX, "instMag"));
            Nodes.Add(new AnalogueValue(this, TypeFunctionalConstrain.MX, "mag", true));
            Nodes.Add(new DA_range(this, TypeFunctionalConstrain.MX, "range"));
            Nodes.Add(new DA_Quality(this, TypeFunctionalConstrain.MX, "q", true));
            Nodes.Add(new DA_TimeStamp(this, TypeFunctionalConstrain.MX, "t", true));
            // The SV group comes in the order subEna, subMag, subQ, subID, matching the subCVal
            // group in CMV.
            Nodes.Add(new DA_BOOLEAN(this, TypeFunctionalConstrain.SV, "subEna"));
            Nodes.Add(new AnalogueValue(this, TypeFunctionalConstrain.SV, "subMag"));
            Nodes.Add(new DA_Quality(this, TypeFunctionalConstrain.SV, "subQ"));
            Nodes.Add(new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.SV, "subID"));
            Nodes.Add(new Unit(this, TypeFunctionalConstrain.CF, "units"));
            Nodes.Add(new DA_INT32U(this, TypeFunctionalConstrain.CF, "db"));
            Nodes.Add(new DA_INT32U(this, TypeFunctionalConstrain.CF, "zeroDb"));
            Nodes.Add(new ScaledValueConfig(this, TypeFunctionalConstrain.CF, "sVC"));
            Nodes.Add(new RangeConfig(this, TypeFunctionalConstrain.CF, "rangeC"));
            Nodes.Add(new DA_INT32U(this, TypeFunctionalConstrain.CF, "smpRate"));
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
