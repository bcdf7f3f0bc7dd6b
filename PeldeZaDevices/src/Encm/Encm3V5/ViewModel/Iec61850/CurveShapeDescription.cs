using PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850;
using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850
{
    /// <summary>
    /// Класс CSD - ОПИСАНИЕ ФОРМЫ КРИВОЙ
    /// </summary>
    public class CurveShapeDescription : CDC
    {
        #region Properties

        #region Additional properties
        /// <summary>
        /// Класс CSD - ОПИСАНИЕ ФОРМЫ КРИВОЙ
        /// </summary>
        public override tCDCEnum cdc => tCDCEnum.CSD;
        #endregion

        #region DA

        /// <summary>
        /// xUnit: DC: единицы измерения x-го значения
        /// </summary>
        public Unit xUnit { get; set; }

        /// <summary>
        /// xD: DC: имя х-го значения
        /// </summary>
        public DA_VISIBLE_STRING xD { get; set; }

        /// <summary>
        /// xDU: DC: описание х-го значения
        /// </summary>
        public DA_UNICODE_STRING xDU { get; set; }

        /// <summary>
        /// yUnit: DC: единицы измерения y-го значения
        /// </summary>
        public Unit yUnit { get; set; }

        /// <summary>
        /// yD: DC: имя y-го значения
        /// </summary>
        public DA_VISIBLE_STRING yD { get; set; }

        /// <summary>
        /// yDU: DC: описание y-го значения
        /// </summary>
        public DA_UNICODE_STRING yDU { get; set; }

        /// <summary>
        /// zUnit: DC: единицы измерения z-го значения
        /// </summary>
        public Unit zUnit { get; set; }

        /// <summary>
        /// zD: DC: имя z-го значения
        /// </summary>
        public DA_VISIBLE_STRING zD { get; set; }

        /// <summary>
        /// zDU: DC: описание z-го значения
        /// </summary>
        public DA_UNICODE_STRING zDU { get; set; }
        /// <summary>
        /// numPts: DC: количество точек
        /// </summary>
        public DA_INT16U numPts { get; set; }

        /// <summary>
        /// crvPts: DC: матрица точек
        /// </summary>
        public ARRAY crvPts { get; set; }

        /// <summary>
        /// d: DC: описание данных
        /// </summary>
        public DA_VISIBLE_STRING d { get; set; }

        /// <summary>
        /// dU: DC: описание данных кодированное в UNICODE
        /// </summary>
        public DA_UNICODE_STRING dU { get; set; }

        /// <summary>
        /// cdcNs: EX: имя пространства имен стандартного класса данных. IsExCDC
        /// </summary>
        public DA_VISIBLE_STRING cdcNs { get; set; }

        /// <summary>
        /// cdcName: EX: имя стандартного класса данных. IsExCDC
        /// </summary>
        public DA_VISIBLE_STRING cdcName { get; set; }

        /// <summary>
        /// dataNs: EX: имя пространства имен дополнительных атрибутов. IsExData
        /// </summary>
        public DA_VISIBLE_STRING dataNs { get; set; }

        #endregion

        #endregion

        #region Constructor

        /// <summary>
        /// Shortest overload: the node is optional. It passes mandatory = false, then both flags
        /// false through the chain below.
        /// </summary>
        public CurveShapeDescription(ModelNode parentNode, string name) : this(parentNode, name,
            false)
        {
        }

        public CurveShapeDescription(ModelNode parentNode, string name, bool mandatory) : this(parentNode, name, mandatory,
            false, false)
        {
        }

        public CurveShapeDescription(ModelNode parentNode, string name, bool mandatory,
            bool isLLN0) : this(parentNode, name, mandatory,
            isLLN0, false)
        {
        }

        /// <summary>
        /// isLLN0 and isExLN are accepted so the signature matches the other data classes, but this
        /// constructor never reads them. Every attribute is created once here. Which ones appear is
        /// decided later in InitNodes, so switching edition never recreates them or loses their
        /// values.
        /// </summary>
        public CurveShapeDescription(ModelNode parentNode, string name, bool mandatory,
            bool isLLN0, bool isExLN) : base(parentNode, name, mandatory)
        {
            // The trailing true marks an attribute as mandatory. The x, y and z units and names,
            // numPts, crvPts, d and dataNs are mandatory. The xDU/yDU/zDU and dU descriptions and
            // cdcNs and cdcName are optional.
            xUnit = new Unit(this, TypeFunctionalConstrain.DC, nameof(xUnit), true);
            xD = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, nameof(xD), true);
            xDU = new DA_UNICODE_STRING(this, TypeFunctionalConstrain.DC, nameof(xDU));
            yUnit = new Unit(this, TypeFunctionalConstrain.DC, nameof(yUnit), true);
            yD = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, nameof(yD), true);
            yDU = new DA_UNICODE_STRING(this, TypeFunctionalConstrain.DC, nameof(yDU));
            zUnit = new Unit(this, TypeFunctionalConstrain.DC, nameof(zUnit), true);
            zD = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, nameof(zD), true);
            zDU = new DA_UNICODE_STRING(this, TypeFunctionalConstrain.DC, nameof(zDU));
            numPts = new DA_INT16U(this, TypeFunctionalConstrain.DC, nameof(numPts), true);
            crvPts = new ARRAY(this, TypeFunctionalConstrain.DC, nameof(crvPts), true);
            d = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, nameof(d), true);
            dU = new DA_UNICODE_STRING(this, TypeFunctionalConstrain.DC, nameof(dU));
            cdcNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, nameof(cdcNs));
            cdcName = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, nameof(cdcName));
            dataNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, nameof(dataNs), true);
            // Init must run after every field above is assigned, because InitNodes reads all of
            // them. Calling it earlier would add null nodes.
            Init();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Инициализация узлов
        /// </summary>
        public override void InitNodes()
        {
            // Nodes is rebuilt from scratch on every call, so repeated edition switches never
            // duplicate children.
            Nodes.Clear();

            // Edition 1 shows only the x and y axes with no Unicode axis descriptions. Every other
            // edition adds xDU, yDU and the whole z axis, 16 nodes against 11.
            if (Edition == EditionEnum.edition1)
            {
                // The extension attributes stay in the list in both editions and are only flagged
                // unavailable. cdcNs and cdcName depend on IsExCDC, and dataNs depends on
                // IsExData.
                cdcNs.IsUnAvailable = !IsExCDC;
                cdcName.IsUnAvailable = !IsExCDC;
                dataNs.IsUnAvailable = !IsExData;

                Nodes.Add(xUnit);
                Nodes.Add(xD);
                Nodes.Add(yUnit);
                Nodes.Add(yD);
                Nodes.Add(numPts);
                Nodes.Add(crvPts);
                Nodes.Add(d);
                Nodes.Add(dU);
                Nodes.Add(cdcNs);
                Nodes.Add(cdcName);
                Nodes.Add(dataNs);
            }
            else
            {
                cdcNs.IsUnAvailable = !IsExCDC;
                cdcName.IsUnAvailable = !IsExCDC;
                dataNs.IsUnAvailable = !IsExData;

                Nodes.Add(xUnit);
                Nodes.Add(xD);
                Nodes.Add(xDU);
                Nodes.Add(yUnit);
                Nodes.Add(yD);
                Nodes.Add(yDU);
                Nodes.Add(zUnit);
                Nodes.Add(zD);
                Nodes.Add(zDU);
                Nodes.Add(numPts);
                Nodes.Add(crvPts);
                Nodes.Add(d);
                Nodes.Add(dU);
                Nodes.Add(cdcNs);
                Nodes.Add(cdcName);
                Nodes.Add(dataNs);
            }
        }

        /// <summary>
        /// Инициализация начальных значений
        /// </summary>
        public void Init()
        {
            InitNodes();
        }

        /// <summary>
        /// Метод обновления текущего узла
        /// </summary>
        public override void UpdateEditionCurrentNode()
        {
            // An edition change only needs the child list rebuilt, because the attribute objects
            // themselves do not depend on the edition.
            InitNodes();
        }
        #endregion
    }
}
