/*
 * Models a curve shape description data object from the IEC 61850 common data classes as a tree of
 * child attributes. The longest constructor creates every attribute once with this object as
 * parent. It then calls Init, which calls InitNodes to clear Nodes and refill it with the
 * attributes that the current Edition shows. UpdateEditionCurrentNode runs the same rebuild when
 * the edition changes, so the attribute objects and their values survive an edition switch and
 * only their presence in Nodes changes.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850
{
	public class CurveShapeDescription : CDC
    {
        public override tCDCEnum cdc
        {
            // Reports the CSD common data class code, so callers can tell this node's kind without
            // checking its runtime type.
            get { return tCDCEnum.CSD; }
        }

        /// <summary>
        /// Единица измерения оси X
        /// </summary>
        public Unit xUnit { get; set; }

        /// <summary>
        /// Описание оси X
        /// </summary>
        public DA_VISIBLE_STRING XDescriptionText { get; set; }

        /// <summary>
        /// Unicode-описание оси X
        /// </summary>
        public DA_UNICODE_STRING XDescriptionUnicode { get; set; }

        /// <summary>
        /// Единица измерения оси Y
        /// </summary>
        public Unit yUnit { get; set; }

        /// <summary>
        /// Описание оси Y
        /// </summary>
        public DA_VISIBLE_STRING YDescriptionText { get; set; }

        /// <summary>
        /// Unicode-описание оси Y
        /// </summary>
        public DA_UNICODE_STRING YDescriptionUnicode { get; set; }

        /// <summary>
        /// Единица измерения оси Z
        /// </summary>
        public Unit zUnit { get; set; }

        /// <summary>
        /// Описание оси Z
        /// </summary>
        public DA_VISIBLE_STRING ZDescriptionText { get; set; }

        /// <summary>
        /// Unicode-описание оси Z
        /// </summary>
        public DA_UNICODE_STRING ZDescriptionUnicode { get; set; }

        /// <summary>
        /// Число точек кривой
        /// </summary>
        public DA_INT16U numPts { get; set; }

        /// <summary>
        /// Точки кривой
        /// </summary>
        public ARRAY crvPts { get; set; }

        /// <summary>
        /// Описание
        /// </summary>
        public DA_VISIBLE_STRING DescriptionText { get; set; }

        /// <summary>
        /// Unicode-описание
        /// </summary>
        public DA_UNICODE_STRING DescriptionUnicode { get; set; }

        /// <summary>
        /// Пространство имен СДЦ
        /// </summary>
        public DA_VISIBLE_STRING CdcNamespace { get; set; }

        /// <summary>
        /// Имя СДЦ
        /// </summary>
        public DA_VISIBLE_STRING cdcName { get; set; }

        /// <summary>
        /// Пространство имен данных
        /// </summary>
        public DA_VISIBLE_STRING dataNs { get; set; }

        #region constructor

        /// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="parentNode"></param>
		/// <param name="name"></param>
		public CurveShapeDescription(ModelNode parentNode, string name)
            : this(parentNode, name, false)
        {
        }

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="parentNode"></param>
        /// <param name="name"></param>
        /// <param name="mandatory"></param>
        public CurveShapeDescription(ModelNode parentNode, string name, bool mandatory)
            : this(parentNode, name, mandatory, false, false)
        {
        }

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="parentNode"></param>
        /// <param name="name"></param>
        /// <param name="mandatory"></param>
        /// <param name="isLLN0"></param>
		public CurveShapeDescription(ModelNode parentNode, string name, bool mandatory, bool isLLN0) : this(parentNode, name, mandatory, isLLN0, false)
        {
        }

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="parentNode"></param>
        /// <param name="name"></param>
        /// <param name="mandatory"></param>
        /// <param name="isLLN0"></param>
        /// <param name="isExLN"></param>
        public CurveShapeDescription(ModelNode parentNode, string name, bool mandatory, bool isLLN0, bool isExLN)
            : base(parentNode, name, mandatory)
        {
            // All sixteen attributes are built here no matter which edition is active; InitNodes
            // only decides which of them appear in Nodes. The string passed is the attribute's
            // model name, such as "xD" for XDescriptionText, and it does not match the property
            // name.
            xUnit = new Unit(this, TypeFunctionalConstrain.DC, "xUnit", true);
            XDescriptionText = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "xD", true);
            XDescriptionUnicode = new DA_UNICODE_STRING(this, TypeFunctionalConstrain.DC, "xDU");
            yUnit = new Unit(this, TypeFunctionalConstrain.DC, "yUnit", true);
            YDescriptionText = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "yD", true);
            YDescriptionUnicode = new DA_UNICODE_STRING(this, TypeFunctionalConstrain.DC, "yDU");
            zUnit = new Unit(this, TypeFunctionalConstrain.DC, "zUnit", true);
            ZDescriptionText = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "zD", true);
            ZDescriptionUnicode = new DA_UNICODE_STRING(this, TypeFunctionalConstrain.DC, "zDU");
            // numPts holds the point count and crvPts holds the points themselves; both sit under
            // the DC constraint like the axis descriptions.
            numPts = new DA_INT16U(this, TypeFunctionalConstrain.DC, "numPts", true);
            crvPts = new ARRAY(this, TypeFunctionalConstrain.DC, "crvPts", true);
            DescriptionText = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "d", true);
            DescriptionUnicode = new DA_UNICODE_STRING(this, TypeFunctionalConstrain.DC, "dU");
            // The three extension attributes (cdcNs, cdcName, dataNs) use the EX functional
            // constraint, and all the others use DC.
            CdcNamespace = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcNs");
            cdcName = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcName");
            dataNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "dataNs", true);
            // Init must run after every assignment above, because InitNodes adds these properties
            // to Nodes; calling it earlier would hand null references to Nodes.
            Init();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Инициализация нод
        /// </summary>
        public override void InitNodes()
        {
            // Clearing first lets InitNodes be called again through UpdateEditionCurrentNode
            // without adding each attribute a second time.
            Nodes.Clear();
            // Only edition1 gets the short list; any other Edition value falls through to the full
            // list.
            if (Edition == EditionEnum.edition1)
            {
                // Setting these flags does not remove the extension attributes from Nodes; they
                // are still added below and only marked unavailable. For example, when IsExCDC is
                // false, cdcNs and cdcName are listed but flagged as unavailable.
                CdcNamespace.IsUnAvailable = !IsExCDC;
                cdcName.IsUnAvailable = !IsExCDC;
                dataNs.IsUnAvailable = !IsExData;

                // The edition1 list has 11 entries: X and Y units and descriptions, numPts,
                // crvPts, d, dU and the three extension attributes. The z axis and the per-axis
                // Unicode descriptions are left out, but dU is kept.
                Nodes.Add(xUnit);
                Nodes.Add(XDescriptionText);
                Nodes.Add(yUnit);
                Nodes.Add(YDescriptionText);
                Nodes.Add(numPts);
                Nodes.Add(crvPts);
                Nodes.Add(DescriptionText);
                Nodes.Add(DescriptionUnicode);
                Nodes.Add(CdcNamespace);
                Nodes.Add(cdcName);
                Nodes.Add(dataNs);
            }
            else
            {
                // This sets the same flags as the edition1 branch, so availability depends only on
                // IsExCDC and IsExData and not on the edition.
                CdcNamespace.IsUnAvailable = !IsExCDC;
                cdcName.IsUnAvailable = !IsExCDC;
                dataNs.IsUnAvailable = !IsExData;

                // The full list has 16 entries: all three axes, each with unit, text and Unicode
                // description, then the points, both descriptions and the extension attributes, in
                // that order.
                Nodes.Add(xUnit);
                Nodes.Add(XDescriptionText);
                Nodes.Add(XDescriptionUnicode);
                Nodes.Add(yUnit);
                Nodes.Add(YDescriptionText);
                Nodes.Add(YDescriptionUnicode);
                Nodes.Add(zUnit);
                Nodes.Add(ZDescriptionText);
                Nodes.Add(ZDescriptionUnicode);
                Nodes.Add(numPts);
                Nodes.Add(crvPts);
                Nodes.Add(DescriptionText);
                Nodes.Add(DescriptionUnicode);
                Nodes.Add(CdcNamespace);
                Nodes.Add(cdcName);
                Nodes.Add(dataNs);
            }
        }

        /// <summary>
        /// Инициализация
        /// </summary>
        public void Init() { InitNodes();}

        /// <summary>
        /// Обновить узлы по редакции
        /// </summary>
        public override void UpdateEditionCurrentNode() { InitNodes(); }

        #endregion
    }
}
