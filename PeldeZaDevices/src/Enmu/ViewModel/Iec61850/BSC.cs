/*
 * Builds the attribute tree of a controllable point whose status value is a ValWithTrans. The
 * four-argument constructor is reached from every overload, with false for omitted flags. It
 * appends status (ST), SV, configuration (CF) and description (DC) attributes to Nodes in a fixed
 * order. Only when isExLN is true does it add three extension strings. Each child takes this node
 * as parent and is given its group's functional constraint.
 */
namespace PeldeZa.Devices.Enmu.ViewModel.Iec61850
{
    using Es.Devices.Common.Protocols.Iec61850.Scl2007;

    /// <summary>
    /// 二态可控状态设定
    /// </summary>
    public class BSC : CDC
    {
        /// <summary>
        /// CDC类型
        /// </summary>
        public override tCDCEnum cdc => tCDCEnum.BSC;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="parentNode">父节点</param>
        public BSC(ModelNode parentNode, string name)
            : this(parentNode, name, false, false)
        {
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="parentNode">父节点</param>
        /// <param name="mandatory">必选</param>
        public BSC(ModelNode parentNode, string name, bool mandatory)
            : this(parentNode, name, mandatory, false)
        {
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="parentNode">父节点</param>
        /// <param name="mandatory">必选</param>        
        /// <param name="isExLN">分散ln</param>
        public BSC(ModelNode parentNode, string name, bool mandatory, bool isExLN)
            : base(parentNode, name, mandatory)
        {
            // Status group: valWTr, q and t are passed true for mandatory, while ctlNum and stSeld
            // stay optional.
            Nodes.Add(new DA_INT8U(this, TypeFunctionalConstrain.ST, "ctlNum"));
            Nodes.Add(new ValWithTrans(this, TypeFunctionalConstrain.ST, "valWTr", true));
            Nodes.Add(new DA_Quality(this, TypeFunctionalConstrain.ST, "q", true));
            Nodes.Add(new DA_TimeStamp(this, TypeFunctionalConstrain.ST, "t", true));
            Nodes.Add(new DA_BOOLEAN(this, TypeFunctionalConstrain.ST, "stSeld"));

            // The SV group pairs subVal and subQ with the same ValWithTrans and DA_Quality types
            // used for valWTr and q, and adds subEna and subID. None of the four is mandatory.
            Nodes.Add(new DA_BOOLEAN(this, TypeFunctionalConstrain.SV, "subEna"));
            Nodes.Add(new ValWithTrans(this, TypeFunctionalConstrain.SV, "subVal"));
            Nodes.Add(new DA_Quality(this, TypeFunctionalConstrain.SV, "subQ"));
            Nodes.Add(new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.SV, "subID"));

            // Configuration group: persistent and ctlModel are mandatory. sboTimeout is an
            // unsigned 32-bit value and sboClass has its own DA_SboClasses type.
            Nodes.Add(new DA_BOOLEAN(this, TypeFunctionalConstrain.CF, "persistent", true));
            Nodes.Add(new DA_CtlModels(this, TypeFunctionalConstrain.CF, "ctlModel", true));
            Nodes.Add(new DA_INT32U(this, TypeFunctionalConstrain.CF, "sboTimeout"));
            Nodes.Add(new DA_SboClasses(this, TypeFunctionalConstrain.CF, "sboClass"));
            // minVal and maxVal are signed 8-bit values, while stepSize is an unsigned 8-bit
            // value, so the two kinds of range setting differ in sign.
            Nodes.Add(new DA_INT8(this, TypeFunctionalConstrain.CF, "minVal"));
            Nodes.Add(new DA_INT8(this, TypeFunctionalConstrain.CF, "maxVal"));
            // stepSize is the last of the seven CF attributes, so configuration children end here
            // before the description strings.
            Nodes.Add(new DA_INT8U(this, TypeFunctionalConstrain.CF, "stepSize"));

            Nodes.Add(new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "d"));
            Nodes.Add(new DA_UNICODE_STRING(this, TypeFunctionalConstrain.DC, "dU"));
            // Children added by this constructor: 5 ST + 4 SV + 7 CF + 2 DC = 18, or 21 when
            // isExLN adds cdcNs, cdcName and dataNs in that order.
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
