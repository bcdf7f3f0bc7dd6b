/*
 * Builds the attribute tree of a curve setting. The four-argument constructor, reached by the
 * shorter overloads with false for missing flags, appends the same seven attributes once under
 * each of the SP, SG and SE functional constraints. Each set is a mandatory setCharact and the
 * optional floats setParA to setParF. It then adds two description strings and, with isExLN, three
 * extension strings. Because names repeat across the three groups, a child is identified by
 * constraint and name together.
 */
namespace PeldeZa.Devices.Enmu.ViewModel.Iec61850
{
    using Es.Devices.Common.Protocols.Iec61850.Scl2007;

    /// <summary>
    /// CURVE: 曲线参数
    /// </summary>
    public class CURVE : CDC
    {
        /// <summary>
        /// CDC类型
        /// </summary>
        public override tCDCEnum cdc => tCDCEnum.CURVE;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="parentNode">父节点</param>
        public CURVE(ModelNode parentNode, string name)
            : this(parentNode, name, false, false)
        {
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="parentNode">父节点</param>
        /// <param name="mandatory">必选</param>
        public CURVE(ModelNode parentNode, string name, bool mandatory)
            : this(parentNode, name, mandatory, false)
        {
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="parentNode">父节点</param>
        /// <param name="mandatory">必选</param>
        /// <param name="isExLN">分散ln</param>
        public CURVE(ModelNode parentNode, string name, bool mandatory, bool isExLN)
            : base(parentNode, name, mandatory)
        {
            // SP group of seven attributes; the SG and SE groups below repeat the same names and
            // types in the same order.
            Nodes.Add(new DA_setCharact(this, TypeFunctionalConstrain.SP, "setCharact", true));
            Nodes.Add(new DA_FLOAT32(this, TypeFunctionalConstrain.SP, "setParA"));
            Nodes.Add(new DA_FLOAT32(this, TypeFunctionalConstrain.SP, "setParB"));
            Nodes.Add(new DA_FLOAT32(this, TypeFunctionalConstrain.SP, "setParC"));
            Nodes.Add(new DA_FLOAT32(this, TypeFunctionalConstrain.SP, "setParD"));
            Nodes.Add(new DA_FLOAT32(this, TypeFunctionalConstrain.SP, "setParE"));
            Nodes.Add(new DA_FLOAT32(this, TypeFunctionalConstrain.SP, "setParF"));

            // SG group: the same seven attributes as SP, told apart only by
            // TypeFunctionalConstrain.SG.
            Nodes.Add(new DA_setCharact(this, TypeFunctionalConstrain.SG, "setCharact", true));
            Nodes.Add(new DA_FLOAT32(this, TypeFunctionalConstrain.SG, "setParA"));
            Nodes.Add(new DA_FLOAT32(this, TypeFunctionalConstrain.SG, "setParB"));
            Nodes.Add(new DA_FLOAT32(this, TypeFunctionalConstrain.SG, "setParC"));
            Nodes.Add(new DA_FLOAT32(this, TypeFunctionalConstrain.SG, "setParD"));
            Nodes.Add(new DA_FLOAT32(this, TypeFunctionalConstrain.SG, "setParE"));
            Nodes.Add(new DA_FLOAT32(this, TypeFunctionalConstrain.SG, "setParF"));

            // SE group: a third copy of the seven attributes, under TypeFunctionalConstrain.SE.
            Nodes.Add(new DA_setCharact(this, TypeFunctionalConstrain.SE, "setCharact", true));
            Nodes.Add(new DA_FLOAT32(this, TypeFunctionalConstrain.SE, "setParA"));
            Nodes.Add(new DA_FLOAT32(this, TypeFunctionalConstrain.SE, "setParB"));
            Nodes.Add(new DA_FLOAT32(this, TypeFunctionalConstrain.SE, "setParC"));
            Nodes.Add(new DA_FLOAT32(this, TypeFunctionalConstrain.SE, "setParD"));
            Nodes.Add(new DA_FLOAT32(this, TypeFunctionalConstrain.SE, "setParE"));
            Nodes.Add(new DA_FLOAT32(this, TypeFunctionalConstrain.SE, "setParF"));

            // The description strings d and dU are added whatever the value of isExLN.
            Nodes.Add(new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "d"));
            Nodes.Add(new DA_UNICODE_STRING(this, TypeFunctionalConstrain.DC, "dU"));
            // Children added by this constructor: 3 × 7 + 2 = 23, or 26 when isExLN adds cdcNs,
            // cdcName and dataNs in that order through the three separate checks.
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
