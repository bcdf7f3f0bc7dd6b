/*
 * Models an integer controllable status data object by filling a CDC node with its fixed attribute
 * set when it is constructed. All constructors end in the four-argument one. That constructor adds
 * the status, substitution, configuration and description attributes in turn, and three
 * extended-definition attributes only when isExLN is true. Both stVal and subVal are 32-bit
 * signed. The configuration group carries minVal, maxVal and stepSize instead of a pulse
 * configuration.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Enmu.ViewModel.Iec61850
{
    public class INC : CDC
    {
        public override tCDCEnum cdc { get { return tCDCEnum.INC; } }


        /// <summary>
        /// The shorter overloads default mandatory and isExLN to false.
        /// </summary>
        public INC(ModelNode parentNode, string name) : this(parentNode, name, false, false) { }

        public INC(ModelNode parentNode, string name, bool mandatory) : this(parentNode, name, mandatory, false) { }

        public INC(ModelNode parentNode, string name, bool mandatory, bool isExLN) : base(parentNode, name, mandatory)
        {
            Nodes.Add(new DA_INT8U(this, TypeFunctionalConstrain.ST, "ctlNum"));
            Nodes.Add(new DA_INT32(this, TypeFunctionalConstrain.ST, "stVal", true));
            Nodes.Add(new DA_Quality(this, TypeFunctionalConstrain.ST, "q", true));
            Nodes.Add(new DA_TimeStamp(this, TypeFunctionalConstrain.ST, "t", true));
            Nodes.Add(new DA_BOOLEAN(this, TypeFunctionalConstrain.ST, "stSeld"));

            Nodes.Add(new DA_BOOLEAN(this, TypeFunctionalConstrain.SV, "subEna"));
            Nodes.Add(new DA_INT32(this, TypeFunctionalConstrain.SV, "subVal"));
            Nodes.Add(new DA_Quality(this, TypeFunctionalConstrain.SV, "subQ"));
            Nodes.Add(new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.SV, "subID"));

            Nodes.Add(new DA_CtlModels(this, TypeFunctionalConstrain.CF, "ctlModel", true));
            Nodes.Add(new DA_INT32U(this, TypeFunctionalConstrain.CF, "sboTimeout"));
            Nodes.Add(new DA_SboClasses(this, TypeFunctionalConstrain.CF, "sboClass"));
            // The range limits share the 32-bit signed type of stVal, while stepSize is unsigned.
            Nodes.Add(new DA_INT32(this, TypeFunctionalConstrain.CF, "minVal"));
            Nodes.Add(new DA_INT32(this, TypeFunctionalConstrain.CF, "maxVal"));
            Nodes.Add(new DA_INT32U(this, TypeFunctionalConstrain.CF, "stepSize"));

            Nodes.Add(new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "d"));
            Nodes.Add(new DA_UNICODE_STRING(this, TypeFunctionalConstrain.DC, "dU"));

            // Each EX attribute is added under its own check of the same flag, so all three appear
            // or none do.
            if (isExLN)
                Nodes.Add(new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcNs"));
            if (isExLN)
                Nodes.Add(new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcName"));
            if (isExLN)
                Nodes.Add(new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "dataNs"));
        }
    }
}
