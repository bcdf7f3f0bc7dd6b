/*
 * Describes the tCDCEnum.SEC common data class as child nodes built once in the constructor, with
 * the shorter overloads passing false for mandatory and isExLN. Children go into Nodes in the
 * order written: five ST nodes, two DC strings, then three EX strings only when isExLN is true.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Enmu.ViewModel.Iec61850 {
    public class SEC : CDC {
        public SEC(ModelNode parentNode, string name) : this(parentNode, name, false, false) {
        }

        public SEC(ModelNode parentNode, string name, bool mandatory) : this(parentNode, name, mandatory, false) {
        }

        /// <summary>
        /// Yields seven children, or ten with isExLN. Unlike the status classes alongside it, this
        /// class has no SV or CF nodes.
        /// </summary>
        public SEC(ModelNode parentNode, string name, bool mandatory, bool isExLN) : base(parentNode, name, mandatory) {
            // 状态
            this.Nodes.Add(new DA_INT32U(this, TypeFunctionalConstrain.ST, "cnt", true));
            this.Nodes.Add(new DA_sev(this, TypeFunctionalConstrain.ST, "sev", true));
            this.Nodes.Add(new DA_TimeStamp(this, TypeFunctionalConstrain.ST, "t", true));
            this.Nodes.Add(new DA_OCTET_STRING(this, TypeFunctionalConstrain.ST, "addr"));
            this.Nodes.Add(new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.ST, "addInfo"));

            //描述
            this.Nodes.Add(new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "d"));
            this.Nodes.Add(new DA_UNICODE_STRING(this, TypeFunctionalConstrain.DC, "dU"));

            //扩展
            if(isExLN) {
                this.Nodes.Add(new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcNs"));
            }

            if(isExLN) {
                this.Nodes.Add(new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcName"));
            }

            if(isExLN) {
                this.Nodes.Add(new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "dataNs"));
            }
        }

        public override tCDCEnum cdc => tCDCEnum.SEC;
    }
}
