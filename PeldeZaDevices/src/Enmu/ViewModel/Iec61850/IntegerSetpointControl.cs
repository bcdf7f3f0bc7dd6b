/*
 * Describes the tCDCEnum.ING common data class as child nodes built once in the constructor, which
 * the shorter overloads reach with mandatory and isExLN false. Children are appended in the order
 * written: three setVal entries, the CF range and step, the DC strings and, only with isExLN,
 * three EX strings.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Enmu.ViewModel.Iec61850 {
    public class IntegerSetpointControl : CDC {
        public IntegerSetpointControl(ModelNode parentNode, string name) : this(parentNode, name, false, false) {
        }

        public IntegerSetpointControl(ModelNode parentNode, string name, bool mandatory) : this(parentNode, name, mandatory, false) {
        }

        public IntegerSetpointControl(ModelNode parentNode, string name, bool mandatory, bool isExLN) : base(parentNode, name, mandatory) {
            // 设定值
            this.Nodes.Add(new DA_INT32(this, TypeFunctionalConstrain.SP, "setVal"));
            this.Nodes.Add(new DA_INT32(this, TypeFunctionalConstrain.SG, "setVal"));
            this.Nodes.Add(new DA_INT32(this, TypeFunctionalConstrain.SE, "setVal"));

            // 配置
            this.Nodes.Add(new DA_INT32(this, TypeFunctionalConstrain.CF, "minVal"));
            this.Nodes.Add(new DA_INT32(this, TypeFunctionalConstrain.CF, "maxVal"));
            // stepSize is unsigned (DA_INT32U), while minVal and maxVal are signed DA_INT32.
            this.Nodes.Add(new DA_INT32U(this, TypeFunctionalConstrain.CF, "stepSize"));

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

        public override tCDCEnum cdc => tCDCEnum.ING;
    }
}
