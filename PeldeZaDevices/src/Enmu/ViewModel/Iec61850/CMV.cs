/*
 * Defines the CMV common data class as a node in the device model tree. The cdc override reports
 * tCDCEnum.CMV, and the constructor fills Nodes with the class's data attributes, grouped by
 * functional constraint: MX, SV, CF and DC. The shorter constructors chain into the four-argument
 * one, passing false for each omitted flag. Every instance therefore gets the same fixed children,
 * and only isExLN changes the set.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Enmu.ViewModel.Iec61850
{
    public class CMV : CDC
    {
        public override tCDCEnum cdc => tCDCEnum.CMV;

        public CMV(ModelNode parentNode, string name) :
           this(parentNode, name, false, false) { }

        public CMV(ModelNode parentNode, string name, bool mandatory) :
           this(parentNode, name, mandatory, false) { }

        /// <summary>
        /// Children are appended in this order, so their order in Nodes follows it, and each is
        /// given this node as parent. Passing isExLN as true appends three EX strings after dU,
        /// giving 22 children instead of 19.
        /// </summary>
        public CMV(ModelNode parentNode, string name, bool mandatory, bool isExLN) :
           base(parentNode, name, mandatory)
        {
            Nodes.Add(new Vector(this, TypeFunctionalConstrain.MX, "instCVal"));
            // cVal, q and t are the only children here built with a trailing true argument;
            // instCVal and the SV substitution values are not.
            Nodes.Add(new Vector(this, TypeFunctionalConstrain.MX, "cVal", true));
            Nodes.Add(new DA_range(this, TypeFunctionalConstrain.MX, "range"));
            Nodes.Add(new DA_Quality(this, TypeFunctionalConstrain.MX, "q", true));
            Nodes.Add(new DA_TimeStamp(this, TypeFunctionalConstrain.MX, "t", true));
            Nodes.Add(new DA_BOOLEAN(this, TypeFunctionalConstrain.SV, "subEna"));
            Nodes.Add(new Vector(this, TypeFunctionalConstrain.SV, "subCVal"));
            Nodes.Add(new DA_Quality(this, TypeFunctionalConstrain.SV, "subQ"));
            Nodes.Add(new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.SV, "subID"));
            Nodes.Add(new Unit(this, TypeFunctionalConstrain.CF, "units"));
            Nodes.Add(new DA_INT32U(this, TypeFunctionalConstrain.CF, "db"));
            Nodes.Add(new DA_INT32U(this, TypeFunctionalConstrain.CF, "zeroDb"));
            Nodes.Add(new RangeConfig(this, TypeFunctionalConstrain.CF, "rangeC"));
            Nodes.Add(new ScaledValueConfig(this, TypeFunctionalConstrain.CF, "magSVC"));
            Nodes.Add(new ScaledValueConfig(this, TypeFunctionalConstrain.CF, "angSVC"));
            Nodes.Add(new DA_CMV_angRef(this, TypeFunctionalConstrain.CF, "angRef"));
            Nodes.Add(new DA_INT32U(this, TypeFunctionalConstrain.CF, "smpRate"));
            Nodes.Add(new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "d"));
            Nodes.Add(new DA_UNICODE_STRING(this, TypeFunctionalConstrain.DC, "dU"));
            // The three EX attributes come from separate checks of the same flag, so they are
            // always added together and in the order cdcNs, cdcName, dataNs.
            if (isExLN)
                Nodes.Add(new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcNs"));
            if (isExLN)
                Nodes.Add(new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcName"));
            if (isExLN)
                Nodes.Add(new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "dataNs"));
        }
    }
}
