/*
 * Describes the tCDCEnum.SPG common data class as child nodes built once in the constructor,
 * reached from the shorter overloads with mandatory and isExLN false. Children are appended in the
 * order written, so Nodes holds the setVal entries first, then the CF, DC and optional EX nodes.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Enmu.ViewModel.Iec61850 {
    public class SetpointGroup : CDC {
        public SetpointGroup(ModelNode parentNode, string name) : this(parentNode, name, false, false) {
        }

        public SetpointGroup(ModelNode parentNode, string name, bool mandatory) : this(parentNode, name, mandatory, false) {
        }

        /// <summary>
        /// Gives eight children, or eleven when isExLN is true.
        /// </summary>
        public SetpointGroup(ModelNode parentNode, string name, bool mandatory, bool isExLN) : base(parentNode, name, mandatory) {
            // 设定值
            this.Nodes.Add(new DA_BOOLEAN(this, TypeFunctionalConstrain.SP, "setVal"));
            this.Nodes.Add(new DA_BOOLEAN(this, TypeFunctionalConstrain.SG, "setVal"));
            this.Nodes.Add(new DA_BOOLEAN(this, TypeFunctionalConstrain.SE, "setVal"));

            // 配置
            this.Nodes.Add(new DA_INT32(this, TypeFunctionalConstrain.CF, "minVal"));
            this.Nodes.Add(new DA_INT32(this, TypeFunctionalConstrain.CF, "maxVal"));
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

        public override tCDCEnum cdc => tCDCEnum.SPG;
    }
}
