using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850
{
    /// <summary>
    /// Гармоники для системы "звезда"
    /// </summary>
    public class HarmonicWye : CDC
    {
        /// <summary>
        /// Identifies this data object as the wye harmonics class (HWYE).
        /// </summary>
        public override tCDCEnum cdc => tCDCEnum.HWYE;

        #region Атрибуты

        /// <summary>
        /// Атрибут обоствляет информацию о качестве значения
        /// </summary>
        public DA_Quality Quality { get; set; }

        /// <summary>
        /// Метка времени значения
        /// </summary>
        public DA_TimeStamp TimeStamp { get; set; }

        /// <summary>
        /// Массив измеренных величин основной гармоники фазы А
        /// </summary>
        public ARRAY PhaseAHarmonics { get; set; }

        /// <summary>
        /// Массив измеренных величин основной гармоники фазы В
        /// </summary>
        public ARRAY PhaseBHarmonics { get; set; }

        /// <summary>
        /// Массив измеренных величин основной гармоники фазы С
        /// </summary>
        public ARRAY PhaseCHarmonics { get; set; }

        /// <summary>
        /// Массив измеренных величин основной гармоники нейтрали
        /// </summary>
        public ARRAY neutHar { get; set; }

        /// <summary>
        /// Массив измеренных величин основной гармоники сети
        /// </summary>
        public ARRAY netHar { get; set; }

        /// <summary>
        /// Массив измеренных величин основной гармоники нулевой последовательности
        /// </summary>
        public ARRAY resHar { get; set; }

        /// <summary>
        /// Количество гармоник, возвращенных в массиве
        /// </summary>
        public DA_INT16U numHar { get; set; }

        /// <summary>
        /// Количество циклов, выбранных для оценки каждой гармоники в массиве
        /// </summary>
        public DA_INT16U numCyc { get; set; }

        /// <summary>
        /// Время оценки в миллисекундах для каждой гармоничности в массиве
        /// </summary>
        public DA_INT16U evalTm { get; set; }

        /// <summary>
        /// Единицы измерения
        /// </summary>
        public Unit units { get; set; }

        /// <summary>
        /// Опорная величина для отсчета углов фазоров
        /// </summary>
        public DA_WYE_angRef angRef { get; set; }

        /// <summary>
        /// Частота, используемая для выборки основных гармоник
        /// </summary>
        public DA_INT32U smpRate { get; set; }

        /// <summary>
        /// Номинальная частота
        /// </summary>
        public DA_FLOAT32 frequency { get; set; }

        /// <summary>
        /// Эталонное значение для гармоник
        /// </summary>
        public DA_hvRef hvRef { get; set; }

        /// <summary>
        /// Окно усреднения для вычисления среднеквадратичного значения
        /// </summary>
        public DA_INT16U RmsCycles { get; set; }

        /// <summary>
        /// Текст, описывающий цель логического узла в контексте домена
        /// https://infostandart.by/iec-61850-definitions-cdcs-and-clause-1.html
        /// </summary>
        public DA_VISIBLE_STRING Description { get; set; }

        /// <summary>
        /// Текст, описывающий цель логического узла в контексте домена (Unicode)
        /// https://infostandart.by/iec-61850-definitions-cdcs-and-clause-1.html
        /// </summary>
        public DA_UNICODE_STRING UnicodeDescription { get; set; }

        /// <summary>
        /// Пространство имен класса общих данных
        /// </summary>
        public DA_VISIBLE_STRING CdcNamespace { get; set; }

        /// <summary>
        /// Имя класса общих данных
        /// </summary>
        public DA_VISIBLE_STRING cdcName { get; set; }

        /// <summary>
        /// Пространство имен данных
        /// </summary>
        public DA_VISIBLE_STRING dataNs { get; set; }

        #endregion

        /// <summary>
        /// Optional, non-extension data object.
        /// </summary>
        public HarmonicWye(ModelNode parentNode, string name)
          : this(parentNode, name, false, false)
        { }

        public HarmonicWye(ModelNode parentNode, string name, bool mandatory)
            : this(parentNode, name, mandatory, false)
        { }

        /// <summary>
        /// Creates every attribute before Init. InitNodes only adds existing objects and would add
        /// nulls if it were called first.
        /// </summary>
        public HarmonicWye(ModelNode parentNode, string name, bool mandatory, bool isExLN)
            : base(parentNode, name, mandatory)
        {
            Quality = new DA_Quality(this, TypeFunctionalConstrain.MX, "q", true);
            TimeStamp = new DA_TimeStamp(this, TypeFunctionalConstrain.MX, "t", true);
            // Only phase A is mandatory, so a single-phase device can still satisfy the class.
            // Phases B and C are optional.
            PhaseAHarmonics = new ARRAY(this, TypeFunctionalConstrain.MX, "phsAHar", true);
            PhaseBHarmonics = new ARRAY(this, TypeFunctionalConstrain.MX, "phsBHar", false);
            PhaseCHarmonics = new ARRAY(this, TypeFunctionalConstrain.MX, "phsCHar", false);
            // The neutral, net and residual arrays are created as optional attributes. They use
            // nameof because the property names match the standard names.
            neutHar = new ARRAY(this, TypeFunctionalConstrain.MX, nameof(neutHar), false);
            netHar = new ARRAY(this, TypeFunctionalConstrain.MX, nameof(netHar), false);
            resHar = new ARRAY(this, TypeFunctionalConstrain.MX, nameof(resHar), false);
            numHar = new DA_INT16U(this, TypeFunctionalConstrain.CF, nameof(numHar), true) { dchg = true };
            numCyc = new DA_INT16U(this, TypeFunctionalConstrain.CF, nameof(numCyc), true) { dchg = true };
            evalTm = new DA_INT16U(this, TypeFunctionalConstrain.CF, nameof(evalTm), true) { dchg = true };
            units = new Unit(this, TypeFunctionalConstrain.CF, nameof(units));
            // Wye uses its own angle reference type, because the reference choices differ from
            // those of the delta class.
            angRef = new DA_WYE_angRef(this, TypeFunctionalConstrain.CF, nameof(angRef)) { dchg = true };
            smpRate = new DA_INT32U(this, TypeFunctionalConstrain.CF, nameof(smpRate)) { dchg = true };
            frequency = new DA_FLOAT32(this, TypeFunctionalConstrain.CF, nameof(frequency), true) { dchg = true };
            hvRef = new DA_hvRef(this, TypeFunctionalConstrain.CF, nameof(hvRef)) { dchg = true };
            // The standard name rmsCyc differs from the property name, so it is given as a
            // literal.
            RmsCycles = new DA_INT16U(this, TypeFunctionalConstrain.CF, "rmsCyc") { dchg = true };
            Description = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "d");
            UnicodeDescription = new DA_UNICODE_STRING(this, TypeFunctionalConstrain.DC, "dU");
            // Extension-only attributes. Their visibility is set from the parent's flags in
            // InitNodes.
            CdcNamespace = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcNs");
            cdcName = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, nameof(cdcName));
            dataNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, nameof(dataNs), true);
            Init();
        }

        /// <summary>
        /// Refills Nodes from empty on every call. The Add order is the order of the attributes in
        /// the tree.
        /// </summary>
        public override void InitNodes()
        {
            Nodes.Clear();
            switch (Edition)
            { 
                case EditionEnum.edition2_0:
                    {
                        // Recomputed each time, because IsExCDC and IsExData can change after
                        // construction.
                        CdcNamespace.IsUnAvailable = !IsExCDC;
                        cdcName.IsUnAvailable = !IsExCDC;
                        dataNs.IsUnAvailable = !IsExData;
                        Nodes.Add(Quality);
                        Nodes.Add(TimeStamp);
                        Nodes.Add(PhaseAHarmonics);
                        Nodes.Add(PhaseBHarmonics);
                        Nodes.Add(PhaseCHarmonics);
                        Nodes.Add(numHar);
                        Nodes.Add(numCyc);
                        Nodes.Add(evalTm);
                        Nodes.Add(units);
                        Nodes.Add(angRef);
                        Nodes.Add(smpRate);
                        Nodes.Add(frequency);
                        Nodes.Add(hvRef);
                        Nodes.Add(RmsCycles);
                        Nodes.Add(Description);
                        Nodes.Add(UnicodeDescription);
                        Nodes.Add(CdcNamespace);
                        Nodes.Add(cdcName);
                        Nodes.Add(dataNs);
                    }
                    break;

                // Every edition other than 2.1 falls here.
                default:
                    {
                        CdcNamespace.IsUnAvailable = !IsExCDC;
                        cdcName.IsUnAvailable = !IsExCDC;
                        dataNs.IsUnAvailable = !IsExData;
                        Nodes.Add(PhaseAHarmonics);
                        Nodes.Add(PhaseBHarmonics);
                        Nodes.Add(PhaseCHarmonics);
                        Nodes.Add(numHar);
                        Nodes.Add(numCyc);
                        Nodes.Add(evalTm);
                        Nodes.Add(angRef);
                        Nodes.Add(smpRate);
                        Nodes.Add(frequency);
                        Nodes.Add(hvRef);
                        Nodes.Add(RmsCycles);
                        Nodes.Add(Description);
                        Nodes.Add(UnicodeDescription);
                        Nodes.Add(CdcNamespace);
                        Nodes.Add(cdcName);
                        Nodes.Add(dataNs);
                    }
                    break;
            }
        }

        public void Init()
        {
            InitNodes();
        }

        /// <summary>
        /// Called on an edition switch. A rebuild picks the list for the new edition.
        /// </summary>
        public override void UpdateEditionCurrentNode()
        {
            InitNodes();
        }
    }
}
