/*
 * Defines the DPL common data class. The cdc override reports tCDCEnum.DPL, and the constructor
 * adds six DC visible-string attributes, vendor through location, then the EX extras when isExLN
 * is true.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Enmu.ViewModel.Iec61850
{
    public class DPL : CDC
    {
        public override tCDCEnum cdc => tCDCEnum.DPL;

        public DPL(ModelNode parentNode, string name) :
           this(parentNode, name, false) { }

        public DPL(ModelNode parentNode, string name, bool mandatory) :
           this(parentNode, name, mandatory, false, false) { }

        public DPL(ModelNode parentNode, string name, bool mandatory, bool isLLN0) :
          this(parentNode, name, mandatory, isLLN0, false) { }
        /// <summary>
        /// Only vendor is built with the trailing true argument. With isExLN the list grows from
        /// six to nine children.
        /// </summary>
        public DPL(ModelNode parentNode, string name, bool mandatory, bool isLLN0, bool isExLN) :
           base(parentNode, name, mandatory)
        {
            Nodes.Add(new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "vendor", true));
            Nodes.Add(new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "hwRev"));
            Nodes.Add(new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "swRev"));
            Nodes.Add(new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "serNum"));
            Nodes.Add(new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "model"));
            Nodes.Add(new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "location"));
            if (isExLN) Nodes.Add(new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcNs"));
            if (isExLN) Nodes.Add(new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcName"));
            if (isExLN) Nodes.Add(new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "dataNs"));
        }
    }
}
