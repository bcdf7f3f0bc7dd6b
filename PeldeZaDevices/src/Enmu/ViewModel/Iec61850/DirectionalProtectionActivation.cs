/*
 * Describes the tCDCEnum.ACD common data class, in which each phase flag has a matching direction
 * attribute, and keeps each such pair enabled or disabled together. The constructor fills Nodes
 * with twelve ST children, then the DC strings and the optional EX strings. EnableDependentNodes
 * finds the pairs again by Name, so the names used in both places must stay in step.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;
using System.Collections.Generic;
using System.Linq;

namespace PeldeZa.Devices.Enmu.ViewModel.Iec61850 {
    public class DirectionalProtectionActivation : CDC {
        //构造函数
        public DirectionalProtectionActivation(ModelNode parentNode, string name) : this(parentNode, name, false, false) {
        }

        public DirectionalProtectionActivation(ModelNode parentNode, string name, bool mandatory) : this(parentNode, name, mandatory, false) {
        }

        /// <summary>
        /// Children alternate between a flag and its direction node (phsA then dirPhsA, and so on),
        /// giving fourteen nodes, or seventeen with isExLN.
        /// </summary>
        public DirectionalProtectionActivation(ModelNode parentNode, string name, bool mandatory, bool isExLN) : base(parentNode, name, mandatory) {
            // 状态
            this.Nodes.Add(new DA_BOOLEAN(this, TypeFunctionalConstrain.ST, "general", true));
            this.Nodes.Add(new DA_dirGeneral(this, TypeFunctionalConstrain.ST, "dirGeneral", true));
            this.Nodes.Add(new DA_BOOLEAN(this, TypeFunctionalConstrain.ST, "phsA"));
            this.Nodes.Add(new DA_dirPhs(this, TypeFunctionalConstrain.ST, "dirPhsA"));
            this.Nodes.Add(new DA_BOOLEAN(this, TypeFunctionalConstrain.ST, "phsB"));
            this.Nodes.Add(new DA_dirPhs(this, TypeFunctionalConstrain.ST, "dirPhsB"));
            this.Nodes.Add(new DA_BOOLEAN(this, TypeFunctionalConstrain.ST, "phsC"));
            this.Nodes.Add(new DA_dirPhs(this, TypeFunctionalConstrain.ST, "dirPhsC"));
            this.Nodes.Add(new DA_BOOLEAN(this, TypeFunctionalConstrain.ST, "neut"));
            this.Nodes.Add(new DA_dirPhs(this, TypeFunctionalConstrain.ST, "dirNeut"));
            this.Nodes.Add(new DA_Quality(this, TypeFunctionalConstrain.ST, "q", true));
            this.Nodes.Add(new DA_TimeStamp(this, TypeFunctionalConstrain.ST, "t", true));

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

        public override tCDCEnum cdc => tCDCEnum.ACD;

        //级联
        public override void EnableDependentNodes(ModelNode node, bool value) {
            // Each group holds one flag and its direction node. general and dirGeneral belong to
            // no group, so a change to either of them cascades nothing.
            List<ModelNode> phsA = Nodes.Where(n => n.Name == "phsA" || n.Name == "dirPhsA").ToList();
            List<ModelNode> phsB = Nodes.Where(n => n.Name == "phsB" || n.Name == "dirPhsB").ToList();
            List<ModelNode> phsC = Nodes.Where(n => n.Name == "phsC" || n.Name == "dirPhsC").ToList();
            List<ModelNode> neut = Nodes.Where(n => n.Name == "neut" || n.Name == "dirNeut").ToList();

            // The list starts empty, so an unmatched name leaves it empty and the method does
            // nothing. The four groups share no names, so at most one of the checks below picks a
            // group.
            List<ModelNode> list = new List<ModelNode>();
            if(phsA.Where(n => n.Name == node.Name).ToList().Count > 0) {
                list = phsA;
            }
            if(phsB.Where(n => n.Name == node.Name).ToList().Count > 0) {
                list = phsB;
            }
            if(phsC.Where(n => n.Name == node.Name).ToList().Count > 0) {
                list = phsC;
            }
            if(neut.Where(n => n.Name == node.Name).ToList().Count > 0) {
                list = neut;
            }
            if(list.Count > 0) {
                // Only the partner node is updated, and only when its Enable differs. For example,
                // node dirPhsB with value true selects [phsB, dirPhsB] and sets phsB.Enable to
                // true.
                list.Where(n => n.Name != node.Name && n.Enable != value).ToList().ForEach(n => n.Enable = value);
            }
        }
    }
}
