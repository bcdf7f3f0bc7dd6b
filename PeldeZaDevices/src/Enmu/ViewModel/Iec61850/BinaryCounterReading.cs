/*
 * Describes the tCDCEnum.BCR common data class and keeps its freeze-related children switched on
 * or off together. The constructor chain fills Nodes in one fixed order, and EnableDependentNodes
 * later finds six of those children again by Name. Renaming one of them in the constructor without
 * changing the name list in EnableDependentNodes would silently drop it from the cascade.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;
using System.Collections.Generic;
using System.Linq;

namespace PeldeZa.Devices.Enmu.ViewModel.Iec61850 {
    public class BinaryCounterReading : CDC {
        public BinaryCounterReading(ModelNode parentNode, string name) : this(parentNode, name, false, false) {
        }

        public BinaryCounterReading(ModelNode parentNode, string name, bool mandatory) : this(parentNode, name, mandatory, false) {
        }

        /// <summary>
        /// Appends thirteen children, or sixteen when isExLN is true; the shorter overloads pass
        /// false for both mandatory and isExLN.
        /// </summary>
        public BinaryCounterReading(ModelNode parentNode, string name, bool mandatory, bool isExLN) : base(parentNode, name, mandatory) {
            // 状态
            this.Nodes.Add(new DA_INT32(this, TypeFunctionalConstrain.ST, "actVal", true));
            this.Nodes.Add(new DA_INT32(this, TypeFunctionalConstrain.ST, "frVal"));
            this.Nodes.Add(new DA_TimeStamp(this, TypeFunctionalConstrain.ST, "frTm"));
            this.Nodes.Add(new DA_Quality(this, TypeFunctionalConstrain.ST, "q", true));
            this.Nodes.Add(new DA_TimeStamp(this, TypeFunctionalConstrain.ST, "t", true));

            // 配置
            this.Nodes.Add(new Unit(this, TypeFunctionalConstrain.CF, "units"));
            this.Nodes.Add(new DA_FLOAT32(this, TypeFunctionalConstrain.CF, "pulsQty", true));
            this.Nodes.Add(new DA_BOOLEAN(this, TypeFunctionalConstrain.CF, "frEna"));
            this.Nodes.Add(new DA_TimeStamp(this, TypeFunctionalConstrain.CF, "strTm"));
            this.Nodes.Add(new DA_INT32(this, TypeFunctionalConstrain.CF, "frPd"));
            this.Nodes.Add(new DA_BOOLEAN(this, TypeFunctionalConstrain.CF, "frRs"));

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

        public override tCDCEnum cdc => tCDCEnum.BCR;

        //级联
        public override void EnableDependentNodes(ModelNode node, bool value) {
            // Gathers the six freeze-related children by Name. When the given node carries one of
            // these names, every other member of the group whose Enable differs from value is set
            // to value, and the given node itself is left to the caller.
            List<ModelNode> frNodes = Nodes.Where(n => n.Name == "frVal" ||
                                     n.Name == "frTm" ||
                                     n.Name == "frEna" ||
                                     n.Name == "strTm" ||
                                     n.Name == "frPd" ||
                                     n.Name == "frRs").ToList();

            // Matching is by Name only, so any passed node with one of these names starts the
            // cascade, and any other name makes the call do nothing. For example, node frEna with
            // value false sets frVal, frTm, strTm, frPd and frRs to false.
            if(frNodes.Where(n => n.Name == node.Name).ToList().Count > 0 && frNodes.Count > 0) {
                frNodes.Where(n => n.Name != node.Name && n.Enable != value).ToList().ForEach(n => n.Enable = value);
            }
        }
    }
}
