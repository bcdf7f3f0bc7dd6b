/*
 * Models an integer step position controllable data object. Its constructors populate a CDC node
 * with a fixed attribute set. The four-argument constructor, reached from every shorter overload,
 * adds the status, substitution, configuration and description groups, then three
 * extended-definition strings when isExLN is true. The position is carried by ValWithTrans
 * attributes rather than a plain integer. The limits are 8-bit: minVal and maxVal are signed,
 * stepSize is unsigned.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Enmu.ViewModel.Iec61850
{
    public class ISC : CDC
    {
        public override tCDCEnum cdc { get { return tCDCEnum.ISC; } }


        /// <summary>
        /// The shorter overloads default mandatory and isExLN to false.
        /// </summary>
        public ISC(ModelNode parentNode, string name) : this(parentNode, name, false, false) { }

        public ISC(ModelNode parentNode, string name, bool mandatory) : this(parentNode, name, mandatory, false) { }

        public ISC(ModelNode parentNode, string name, bool mandatory, bool isExLN) : base(parentNode, name, mandatory)
        {
            Nodes.Add(new DA_INT8U(this, TypeFunctionalConstrain.ST, "ctlNum"));
            // The status value here is named valWTr, not stVal, and uses the same ValWithTrans
            // type as subVal.
            Nodes.Add(new ValWithTrans(this, TypeFunctionalConstrain.ST, "valWTr", true));
            Nodes.Add(new DA_Quality(this, TypeFunctionalConstrain.ST, "q", true));
            Nodes.Add(new DA_TimeStamp(this, TypeFunctionalConstrain.ST, "t", true));
            Nodes.Add(new DA_BOOLEAN(this, TypeFunctionalConstrain.ST, "stSeld"));

            Nodes.Add(new DA_BOOLEAN(this, TypeFunctionalConstrain.SV, "subEna"));
            Nodes.Add(new ValWithTrans(this, TypeFunctionalConstrain.SV, "subVal"));
            Nodes.Add(new DA_Quality(this, TypeFunctionalConstrain.SV, "subQ"));
            Nodes.Add(new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.SV, "subID"));

            Nodes.Add(new DA_CtlModels(this, TypeFunctionalConstrain.CF, "ctlModel", true));
            Nodes.Add(new DA_INT32U(this, TypeFunctionalConstrain.CF, "sboTimeout"));
            Nodes.Add(new DA_SboClasses(this, TypeFunctionalConstrain.CF, "sboClass"));
            Nodes.Add(new DA_INT8(this, TypeFunctionalConstrain.CF, "minVal"));
            Nodes.Add(new DA_INT8(this, TypeFunctionalConstrain.CF, "maxVal"));
            Nodes.Add(new DA_INT8U(this, TypeFunctionalConstrain.CF, "stepSize"));

            Nodes.Add(new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "d"));
            Nodes.Add(new DA_UNICODE_STRING(this, TypeFunctionalConstrain.DC, "dU"));

            // All three EX attributes depend on the same flag, so they appear together or not at
            // all.
            if (isExLN)
                Nodes.Add(new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcNs"));
            if (isExLN)
                Nodes.Add(new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcName"));
            if (isExLN)
                Nodes.Add(new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "dataNs"));
        }
    }
}
