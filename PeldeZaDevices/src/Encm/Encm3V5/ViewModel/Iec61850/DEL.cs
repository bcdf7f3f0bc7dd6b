using System.Linq;
using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850
{
    /// <summary>
    /// Класс DEL - СПИСОК ЛИНЕЙНО-ЛИНЕЙНЫХ ЗНАЧЕНИЙ
    /// </summary>
    public class DEL : CDC
    {
        #region Properties
        #region Additional properties

        /// <summary>
        /// Класс DEL - СПИСОК ЛИНЕЙНО-ЛИНЕЙНЫХ ЗНАЧЕНИЙ
        /// </summary>
        public override tCDCEnum cdc => tCDCEnum.DEL;
        #endregion

        #region DA

        /// <summary>
        /// phsAB: CMV: линейное-линейное «измеренное» значение между фазами A и B. Power System Resource - Данные входят в ...
        /// </summary>
        public ComplexMeasuredValue phsAB { get; set; }

        /// <summary>
        /// phsBC: CMV: линейное-линейное «измеренное» значение между фазами B и C. Power System Resource - Данные входят в ...
        /// </summary>
        public ComplexMeasuredValue phsBC { get; set; }

        /// <summary>
        /// phsCA: CMV: линейное-линейное «измеренное» значение между C и фазами A. Power System Resource - Данные входят в ...
        /// </summary>
        public ComplexMeasuredValue phsCA { get; set; }

        /// <summary>
        /// angRef: CF: фазовый метод выбора ссылки на угол для фаз.
        /// </summary>
        public DA_DEL_angRef angRef { get; set; }

        /// <summary>
        /// d: DC: описание данных.
        /// </summary>
        public DA_VISIBLE_STRING d { get; set; }

        /// <summary>
        /// dU: DC: описание данных кодированное в UNICODE.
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
        /// Shortest overload: a non-mandatory DEL with isExLN = false.
        /// </summary>
        public DEL(ModelNode parentNode, string name) : this(parentNode, name,
            false, false)
        {
        }

        public DEL(ModelNode parentNode, string name, bool mandatory) : this(parentNode, name, mandatory,
            false)
        {
        }

        /// <summary>
        /// isExLN is not read here. The three phase members are built through the two-argument CMV
        /// constructor, so each of them is non-mandatory.
        /// </summary>
        public DEL(ModelNode parentNode, string name, bool mandatory,
            bool isExLN) : base(parentNode, name, mandatory)
        {
            // phsAB starts enabled so that at least one phase value is active from the start.
            // IsAllowEnable then keeps at least one phase enabled.
            phsAB = new ComplexMeasuredValue(this, nameof(phsAB)) { Enable = true };
            phsBC = new ComplexMeasuredValue(this, nameof(phsBC));
            phsCA = new ComplexMeasuredValue(this, nameof(phsCA));
            angRef = new DA_DEL_angRef(this, TypeFunctionalConstrain.CF, nameof(angRef)) { dchg = true };
            d = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, nameof(d));
            dU = new DA_UNICODE_STRING(this, TypeFunctionalConstrain.DC, nameof(dU));
            cdcNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, nameof(cdcNs));
            cdcName = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, nameof(cdcName));
            dataNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, nameof(dataNs), true);
            // Init must follow construction of all members, because InitNodes adds each of them to
            // Nodes.
            Init();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Инициализация узлов
        /// </summary>
        public override void InitNodes()
        {
            // Unlike the other classes, the availability flags here are set before Nodes is
            // cleared. The order makes no difference, because only flags on existing objects
            // change.
            cdcNs.IsUnAvailable = !IsExCDC;
            cdcName.IsUnAvailable = !IsExCDC;
            dataNs.IsUnAvailable = !IsExData;
            
            Nodes.Clear();

            // The list is the same for every edition. The CMV children handle edition differences
            // themselves.
            Nodes.Add(phsAB);
            Nodes.Add(phsBC);
            Nodes.Add(phsCA);
            Nodes.Add(angRef);
            Nodes.Add(d);
            Nodes.Add(dU);
            Nodes.Add(cdcNs);
            Nodes.Add(cdcName);
            Nodes.Add(dataNs);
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
        }
        #endregion

        #region Methods

        /// <summary>
        /// Called when a child's Enable is about to change to value. It returns false to refuse the
        /// change.
        /// </summary>
        public override bool IsAllowEnable(ModelNode node, bool value)
        {
            // Only children with TypeFC None are counted, which among these nodes are the three
            // CMV phase members. Attribute nodes with a functional constraint are ignored.
            var enableNodesList = Nodes.Where(n => n.Enable && n.TypeFC == TypeFunctionalConstrain.None).ToList();

            //Если активен только один элемент в списке точек и это тот элемент, который уже поже не должен быть активен, следует запретить снятие галочки Вкл

            if (enableNodesList.Count == 1 && enableNodesList.IndexOf(node) >= 0)
            {
                // The refusal applies only to unticking the last enabled phase. For example, with
                // only phsBC enabled, disabling phsBC returns false, while enabling any phase or
                // disabling one of two enabled phases returns true.
                if (value == false)
                {
                    return false;
                }
            }
            return true;
        }

        #endregion
    }
}
