/*
 * Describes the tCDCEnum.WYE common data class, whose children are six nested CMV nodes plus
 * attribute nodes. It also refuses to disable the last enabled child whose TypeFC is None. The
 * constructor appends children in the order written, and IsAllowEnable later scans them by Enable
 * and TypeFC.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PeldeZa.Devices.Enmu.ViewModel.Iec61850 {
    public class WyeMeasurement : CDC {
        //构造函数
        public WyeMeasurement(ModelNode parentNode, string name) : this(parentNode, name, false, false) {
        }

        public WyeMeasurement(ModelNode parentNode, string name, bool mandatory) : this(parentNode, name, mandatory, false) {
        }

        public WyeMeasurement(ModelNode parentNode, string name, bool mandatory, bool isExLN) : base(parentNode, name, mandatory) {
            //分量
            this.Nodes.Add(new CMV(this, "phsA"));
            this.Nodes.Add(new CMV(this, "phsB"));
            this.Nodes.Add(new CMV(this, "phsC"));
            this.Nodes.Add(new CMV(this, "neut"));
            this.Nodes.Add(new CMV(this, "net"));
            this.Nodes.Add(new CMV(this, "res"));

            //配置
            this.Nodes.Add(new DA_WYE_angRef(this, TypeFunctionalConstrain.CF, "angRef"));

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

        //枚举
        public override tCDCEnum cdc => tCDCEnum.WYE;

        //绑定
        public override bool IsAllowEnable(ModelNode node, bool value) {
            // 分量 > 1 时 一个分量可以进行删除
            List<ModelNode> list = Nodes.Where(n => n.Enable == true && n.TypeFC == TypeFunctionalConstrain.None).ToList<ModelNode>();
            // Refuses only when exactly one enabled child with TypeFC None remains, that child is
            // the node passed in (found by IndexOf), and value is false; every other request
            // returns true. For example, if phsA is the only such enabled child, disabling phsA
            // returns false, while enabling any node returns true.
            if(list.Count == 1 && list.IndexOf(node) >= 0 && value == false) {
                return false;
            }

            return true;
        }
    }
}
