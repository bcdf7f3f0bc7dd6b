using PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850;
using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850
{
    /// <summary>
    /// Класс CMV-комплексное измеренное значение
    /// «Измерения» (более новая версия) или «Расширенные измерения» (более старая версия)
    /// </summary>
    public class ComplexMeasuredValue : CDC
    {
        #region Properties
        #region Additional properties

        /// <summary>
        /// Класс CMV - комплексное измеренное значение
        /// </summary>
        public override tCDCEnum cdc => tCDCEnum.CMV;
        #endregion

        #region DA
        /// <summary>
        /// instCVal: MX: мгновенное комплексное измеренное значение (т. е. необработанное).
        /// </summary>
        public Vector instCVal { get; set; }

        /// <summary>
        /// cVal: MX: обработанное комплексное измеренное значение (например, интегрированные или усредненные значения)
        /// Отображаемое значение
        /// </summary>
        public Vector cVal { get; set; }

        /// <summary>
        /// range: MX: часть f «нормального диапазона» cVal.
        /// </summary>
        public DA_range range { get; set; }

        /// <summary>
        /// rangeAng: MX: часть f «нормального диапазона» (угол) cVal.
        /// </summary>
        public DA_range rangeAng { get; set; }

        /// <summary>
        /// q: MX: качество cVal.
        /// </summary>
        public DA_Quality q { get; set; }

        /// <summary>
        /// t: MX: метка времени cVal.
        /// </summary>
        public DA_TimeStamp t { get; set; }

        /// <summary>
        /// subEna: SV: Подписка: &gt;true: будет выполняться замещение.
        /// </summary>
        public DA_BOOLEAN subEna { get; set; }

        /// <summary>
        /// subCVal: SV:Подписка: заместитель для cVal.
        /// </summary>
        public Vector subCVal { get; set; }

        /// <summary>
        /// subQ: SV: Подписка: заместитель для качества cVal.
        /// </summary>
        public DA_Quality subQ { get; set; }

        /// <summary>
        /// subID: SV: Подписка: идентификатор источника заменяющего значения (например, источник, выбранный для замещения).
        /// </summary>
        public DA_VISIBLE_STRING subID { get; set; }

        /// <summary>
        /// blkEna: BL: &gt;true: блокировка cVal.
        /// </summary>
        public DA_BOOLEAN blkEna { get; set; }

        /// <summary>
        /// units: CF: единицы измерения для инженерных и структурированных представлений, а также min, max и step.
        /// </summary>
        public Unit units { get; set; }

        /// <summary>
        /// db: CF: часть e «зоны отклонения» для measandMX Компонентов. /n
        /// Диапазон нечувствительности в% номинальной амплитуды важен при оценке того, может ли измерение быть отправлен или не.
        /// </summary>
        public DA_INT32U db { get; set; }

        /// <summary>
        /// dbAng: CF: часть e «зоны отклонения» для measandMX Компонентов. /n
        /// Диапазон нечувствительности в% номинальной амплитуды важен при оценке того, может ли измерение быть
        /// отправлен или не.
        /// </summary>
        public DA_INT32U dbAng { get; set; }

        /// <summary>
        /// zeroDb: CF: измеренное значение отображается как 0, если его модуль ниже базового уровня (в% от общей базы) (CMV, DEL, SEQ).
        /// </summary>
        public DA_INT32U zeroDb { get; set; }

        /// <summary>
        /// rangeC: CF: Диапазон и спецификации границ для analog signal - представления мгновенного значения.
        /// </summary>
        public RangeConfig rangeC { get; set; }

        /// <summary>
        /// rangeAngC: CF: Диапазон и спецификации границ для analog signal - угловое представление мгновенного значения.
        /// </summary>
        public RangeConfig rangeAngC { get; set; }

        /// <summary>
        /// magSVC: Scaled value configuration for cVal magnitude part.
        /// </summary>
        public ScaledValueConfig magSVC{ get; set; }
        
        /// <summary>
        /// angSVC: Scaled value configuration for cVal angle part.
        /// </summary>
        public ScaledValueConfig angSVC{ get; set; }

        /// <summary>
        /// angRef: CF: Ссылка на угол.
        /// </summary>
        public DA_CMV_angRef angRef { get; set; }

        /// <summary>
        /// smpRate: CF: Оценочная скорость для Контейнера выборочного вывода значений (SMV).
        /// </summary>
        public DA_INT32U smpRate { get; set; }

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
        /// This two-argument form is the one DEL uses for its phase members. It gives a
        /// non-mandatory CMV that is not an extended LN.
        /// </summary>
        public ComplexMeasuredValue(ModelNode parentNode, string name) : this(parentNode, name,
            false, false)
        {
        }

        public ComplexMeasuredValue(ModelNode parentNode, string name, bool mandatory) : this(parentNode, name, mandatory,
            false)
        {
        }

        /// <summary>
        /// isExLN is accepted for signature parity but never read in this class.
        /// </summary>
        public ComplexMeasuredValue(ModelNode parentNode, string name, bool mandatory,
            bool isExLN) : base(parentNode, name, mandatory)
        {
            instCVal = new Vector(this, TypeFunctionalConstrain.MX, nameof(instCVal));
            // cVal is the only mandatory value attribute, together with q and t. It raises both
            // data-change and data-update triggers, while instCVal raises none.
            cVal = new Vector(this, TypeFunctionalConstrain.MX, nameof(cVal), true) { dchg = true, dupd = true };
            range = new DA_range(this, TypeFunctionalConstrain.MX, nameof(range)) { dchg = true };
            rangeAng = new DA_range(this, TypeFunctionalConstrain.MX, nameof(rangeAng)) { dchg = true };
            // The quality attribute uses the quality-change trigger (qchg) rather than dchg. t has
            // no trigger at all.
            q = new DA_Quality(this, TypeFunctionalConstrain.MX, nameof(q), true) { qchg = true };
            t = new DA_TimeStamp(this, TypeFunctionalConstrain.MX, nameof(t), true);
            // Substitution attributes (SV) carry no trigger options, because they are written by a
            // client rather than reported.
            subEna = new DA_BOOLEAN(this, TypeFunctionalConstrain.SV, nameof(subEna));
            subCVal = new Vector(this, TypeFunctionalConstrain.SV, nameof(subCVal));
            subQ = new DA_Quality(this, TypeFunctionalConstrain.SV, nameof(subQ));
            subID = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.SV, nameof(subID));
            blkEna = new DA_BOOLEAN(this, TypeFunctionalConstrain.BL, nameof(blkEna));
            // Every configuration (CF) attribute raises dchg, so editing a setting such as a
            // deadband or a range limit can be reported.
            units = new Unit(this, TypeFunctionalConstrain.CF, nameof(units)) { dchg = true };
            db = new DA_INT32U(this, TypeFunctionalConstrain.CF, nameof(db)) { dchg = true };
            dbAng = new DA_INT32U(this, TypeFunctionalConstrain.CF, nameof(dbAng)) { dchg = true };
            zeroDb = new DA_INT32U(this, TypeFunctionalConstrain.CF, nameof(zeroDb)) { dchg = true };
            rangeC = new RangeConfig(this, TypeFunctionalConstrain.CF, nameof(rangeC)) { dchg = true };
            rangeAngC = new RangeConfig(this, TypeFunctionalConstrain.CF, nameof(rangeAngC)) { dchg = true };
            magSVC = new ScaledValueConfig(this, TypeFunctionalConstrain.CF, nameof(magSVC)) { dchg = true };
            angSVC = new ScaledValueConfig(this, TypeFunctionalConstrain.CF, nameof(angSVC)) { dchg = true };
            angRef = new DA_CMV_angRef(this, TypeFunctionalConstrain.CF, nameof(angRef)) { dchg = true };
            smpRate = new DA_INT32U(this, TypeFunctionalConstrain.CF, nameof(smpRate)) { dchg = true };
            d = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, nameof(d));
            dU = new DA_UNICODE_STRING(this, TypeFunctionalConstrain.DC, nameof(dU));
            cdcNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, nameof(cdcNs));
            cdcName = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, nameof(cdcName));
            dataNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, nameof(dataNs), true);
            // Init needs every attribute constructed first. InitNodes adds all of them and would
            // otherwise put nulls into Nodes.
            Init();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Инициализация узлов
        /// </summary>
        public override void InitNodes()
        {
            Nodes.Clear();
            // Edition 1 leaves out the angle-specific parts (rangeAng, dbAng, rangeAngC) and
            // blkEna, giving 22 nodes. Later editions include them, giving 26. magSVC, angSVC and
            // angRef appear in both editions.
            if (Edition == EditionEnum.edition1)
            {
                // The extension attributes are always listed. Only their availability follows
                // IsExCDC and IsExData.
                cdcNs.IsUnAvailable = !IsExCDC;
                cdcName.IsUnAvailable = !IsExCDC;
                dataNs.IsUnAvailable = !IsExData;

                // The order of additions is the order the attributes appear under the node.
                // cVal-related values come first and the extension namespaces come last.
                Nodes.Add(instCVal);
                Nodes.Add(cVal);
                Nodes.Add(range);
                Nodes.Add(q);
                Nodes.Add(t);
                Nodes.Add(subEna);
                Nodes.Add(subCVal);
                Nodes.Add(subQ);
                Nodes.Add(subID);
                Nodes.Add(units);
                Nodes.Add(db);
                Nodes.Add(zeroDb);
                Nodes.Add(rangeC);
                Nodes.Add(magSVC);
                Nodes.Add(angSVC);
                Nodes.Add(angRef);
                Nodes.Add(smpRate);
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

                Nodes.Add(instCVal);
                Nodes.Add(cVal);
                Nodes.Add(range);
                Nodes.Add(rangeAng);
                Nodes.Add(q);
                Nodes.Add(t);
                Nodes.Add(subEna);
                Nodes.Add(subCVal);
                Nodes.Add(subQ);
                Nodes.Add(subID);
                Nodes.Add(blkEna);
                Nodes.Add(units);
                Nodes.Add(db);
                Nodes.Add(dbAng);
                Nodes.Add(zeroDb);
                Nodes.Add(rangeC);
                Nodes.Add(rangeAngC);
                Nodes.Add(magSVC);
                Nodes.Add(angSVC);
                Nodes.Add(angRef);
                Nodes.Add(smpRate);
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
            // The CMV attribute set depends only on Edition, so refreshing the child list follows
            // an edition change.
            InitNodes();
        }
        #endregion
    }
}
