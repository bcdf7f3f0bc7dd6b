/*
 * Describes the tCDCEnum.DPS common data class as a fixed list of child nodes built once in the
 * constructor. The shorter overloads chain into the four-argument one with mandatory and isExLN
 * set to false. Each child is appended in the order written, so the order of Nodes follows the
 * source.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Enmu.ViewModel.Iec61850 {
    public class DoublePointStatus : CDC {
        public DoublePointStatus(ModelNode parentNode, string name) : this(parentNode, name, false, false) {
        }

        public DoublePointStatus(ModelNode parentNode, string name, bool mandatory) : this(parentNode, name, mandatory, false) {
        }

        /// <summary>
        /// Yields nine children, or twelve when isExLN is true.
        /// </summary>
        public DoublePointStatus(ModelNode parentNode, string name, bool mandatory, bool isExLN) : base(parentNode, name, mandatory) {
            // 状态
            this.Nodes.Add(new DA_CODED_ENUM(this, TypeFunctionalConstrain.ST, "stVal", true));
            this.Nodes.Add(new DA_Quality(this, TypeFunctionalConstrain.ST, "q", true));
            this.Nodes.Add(new DA_TimeStamp(this, TypeFunctionalConstrain.ST, "t", true));
            // 代用
            this.Nodes.Add(new DA_BOOLEAN(this, TypeFunctionalConstrain.SV, "subEna"));
            this.Nodes.Add(new DA_CODED_ENUM(this, TypeFunctionalConstrain.SV, "subVal"));
            this.Nodes.Add(new DA_Quality(this, TypeFunctionalConstrain.SV, "subQ"));
            this.Nodes.Add(new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.SV, "subID"));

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

        public override tCDCEnum cdc => tCDCEnum.DPS;
    }
}
