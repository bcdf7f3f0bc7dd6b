/*
 * Describes the tCDCEnum.ACT common data class as a fixed list of child attribute nodes. The
 * shorter constructors chain into the four-argument one with mandatory and isExLN defaulting to
 * false. That constructor appends every child to Nodes in the order written, so the order of Nodes
 * matches the insertion order.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Enmu.ViewModel.Iec61850 {
    public class ACT : CDC {
        public ACT(ModelNode parentNode, string name) : this(parentNode, name, false, false) {
        }

        public ACT(ModelNode parentNode, string name, bool mandatory) : this(parentNode, name, mandatory, false) {
        }

        /// <summary>
        /// Each child gets this instance as its parent, which gives ten children, or thirteen when
        /// isExLN is true.
        /// </summary>
        public ACT(ModelNode parentNode, string name, bool mandatory, bool isExLN) : base(parentNode, name, mandatory) {
            // 状态
            this.Nodes.Add(new DA_BOOLEAN(this, TypeFunctionalConstrain.ST, "general", true));
            this.Nodes.Add(new DA_BOOLEAN(this, TypeFunctionalConstrain.ST, "phsA"));
            this.Nodes.Add(new DA_BOOLEAN(this, TypeFunctionalConstrain.ST, "phsB"));
            this.Nodes.Add(new DA_BOOLEAN(this, TypeFunctionalConstrain.ST, "phsC"));
            this.Nodes.Add(new DA_BOOLEAN(this, TypeFunctionalConstrain.ST, "neut"));
            this.Nodes.Add(new DA_Quality(this, TypeFunctionalConstrain.ST, "q", true));
            this.Nodes.Add(new DA_TimeStamp(this, TypeFunctionalConstrain.ST, "t", true));

            // 配置
            this.Nodes.Add(new DA_TimeStamp(this, TypeFunctionalConstrain.CF, "operTm"));

            //描述
            this.Nodes.Add(new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "d"));
            this.Nodes.Add(new DA_UNICODE_STRING(this, TypeFunctionalConstrain.DC, "dU"));

            //扩展
            if(isExLN) {
                // The three EX strings appear only through this overload with isExLN true, and
                // always in the order cdcNs, cdcName, dataNs.
                this.Nodes.Add(new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcNs"));
            }

            if(isExLN) {
                this.Nodes.Add(new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcName"));
            }

            if(isExLN) {
                this.Nodes.Add(new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "dataNs"));
            }
        }

        public override tCDCEnum cdc => tCDCEnum.ACT;
    }
}
