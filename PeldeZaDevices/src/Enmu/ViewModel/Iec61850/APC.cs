/*
 * Builds the child attribute tree of a controllable analogue point. Every constructor ends in the
 * four-argument one, which appends setting (SP), measured (MX), configuration (CF) and description
 * (DC) attributes to Nodes in a fixed order, then extension attributes only when isExLN is true.
 * The shorter overloads pass false for any flag they omit, so isExLN is off by default. Each child
 * receives this node as its parent and its own functional constraint, and the nested value types
 * pass that constraint on to their own children.
 */
namespace PeldeZa.Devices.Enmu.ViewModel.Iec61850
{
    using Es.Devices.Common.Protocols.Iec61850.Scl2007;

    /// <summary>
    /// 受控模拟量输出
    /// </summary>
    public class APC : CDC
    {
        /// <summary>
        /// CDC类型
        /// </summary>
        public override tCDCEnum cdc => tCDCEnum.APC;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="parentNode">父节点</param>
        public APC(ModelNode parentNode, string name)
            : this(parentNode, name, false, false)
        {
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="parentNode">父节点</param>
        /// <param name="mandatory">必选</param>
        public APC(ModelNode parentNode, string name, bool mandatory)
            : this(parentNode, name, mandatory, false)
        {
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="parentNode">父节点</param>
        /// <param name="mandatory">必选</param>
        /// <param name="isExLN">分散ln</param>
        public APC(ModelNode parentNode, string name, bool mandatory, bool isExLN)
            : base(parentNode, name, mandatory)
        {
            // The SP and MX groups both hold setMag and origin, so a child is told apart by its
            // functional constraint and name together, not by name alone.
            Nodes.Add(new AnalogueValue(this, TypeFunctionalConstrain.SP, "setMag", true));
            Nodes.Add(new Originator(this, TypeFunctionalConstrain.SP, "origin"));
            Nodes.Add(new DA_TimeStamp(this, TypeFunctionalConstrain.SP, "operTm"));
            
            Nodes.Add(new AnalogueValue(this, TypeFunctionalConstrain.MX, "setMag", true));
            Nodes.Add(new Originator(this, TypeFunctionalConstrain.MX, "origin"));
            Nodes.Add(new DA_Quality(this, TypeFunctionalConstrain.MX, "q", true));
            Nodes.Add(new DA_TimeStamp(this, TypeFunctionalConstrain.MX, "t", true));

            // Of the six configuration attributes, only ctlModel is passed true for mandatory;
            // units, sVC, minVal, maxVal and stepSize stay optional.
            Nodes.Add(new DA_CtlModels(this, TypeFunctionalConstrain.CF, "ctlModel", true));
            Nodes.Add(new Unit(this, TypeFunctionalConstrain.CF, "units"));
            Nodes.Add(new ScaledValueConfig(this, TypeFunctionalConstrain.CF, "sVC"));
            Nodes.Add(new AnalogueValue(this, TypeFunctionalConstrain.CF, "minVal"));
            Nodes.Add(new AnalogueValue(this, TypeFunctionalConstrain.CF, "maxVal"));
            Nodes.Add(new AnalogueValue(this, TypeFunctionalConstrain.CF, "stepSize"));

            Nodes.Add(new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "d"));
            Nodes.Add(new DA_UNICODE_STRING(this, TypeFunctionalConstrain.DC, "dU"));
            // With isExLN set, the three checks below add cdcNs, cdcName and dataNs in that order,
            // so this constructor adds 18 children instead of 15 (3 SP + 4 MX + 6 CF + 2 DC).
            if (isExLN)
            {
                Nodes.Add(new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcNs"));
            }

            if (isExLN)
            {
                Nodes.Add(new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcName"));
            }

            if (isExLN)
            {
                Nodes.Add(new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "dataNs"));
            }
        }
    }
}
