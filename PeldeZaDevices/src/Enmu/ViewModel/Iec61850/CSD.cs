/*
 * Defines the CSD common data class for the model tree. The cdc override reports tCDCEnum.CSD, and
 * the constructor adds the curve description attributes, all under DC apart from the optional EX
 * extras. Constructors with fewer arguments chain down to the five-argument one, defaulting isLLN0
 * and isExLN to false.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Enmu.ViewModel.Iec61850
{
    public class CSD : CDC
    {
        public override tCDCEnum cdc => tCDCEnum.CSD;

        public CSD(ModelNode parentNode, string name) :
           this(parentNode, name, false) { }

        public CSD(ModelNode parentNode, string name, bool mandatory) :
           this(parentNode, name, mandatory, false, false) { }

        public CSD(ModelNode parentNode, string name, bool mandatory, bool isLLN0) :
          this(parentNode, name, mandatory, isLLN0, false) { }
        /// <summary>
        /// Every child except dU gets a trailing true argument. When isExLN is true, cdcNs, cdcName
        /// and dataNs follow dU in that order.
        /// </summary>
        public CSD(ModelNode parentNode, string name, bool mandatory, bool isLLN0, bool isExLN) :
           base(parentNode, name, mandatory)
        {
            Nodes.Add(new Unit(this, TypeFunctionalConstrain.DC, "xUnit", true));
            Nodes.Add(new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "xD", true));
            Nodes.Add(new Unit(this, TypeFunctionalConstrain.DC, "yUnit", true));
            Nodes.Add(new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "yD", true));
            Nodes.Add(new DA_INT16U(this, TypeFunctionalConstrain.DC, "numPts", true));
            Nodes.Add(new ARRAY(this, TypeFunctionalConstrain.DC, "crvPts", true));
            Nodes.Add(new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "d", true));
            Nodes.Add(new DA_UNICODE_STRING(this, TypeFunctionalConstrain.DC, "dU"));
            if (isExLN) Nodes.Add(new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcNs"));
            if (isExLN) Nodes.Add(new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcName"));
            if (isExLN) Nodes.Add(new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "dataNs"));
        }
    }
}
