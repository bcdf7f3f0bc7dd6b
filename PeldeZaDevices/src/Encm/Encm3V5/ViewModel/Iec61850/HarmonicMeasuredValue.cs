/*
 * Builds the HMV common data class: the constructor creates every child attribute, and InitNodes
 * then chooses which of them appear in Nodes, and in what order, based on Edition. Each attribute
 * gets a functional constraint: MX for measured data, CF for configuration, DC for description
 * text and EX for extension names. Most CF attributes also set dchg. Attributes that InitNodes
 * leaves out still exist as properties; they are just not listed as children.
 * UpdateEditionCurrentNode and Init both rebuild the list through InitNodes, so one method holds
 * the layout for every edition.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850
{
    /// <summary>
    /// Гармоники для одного значения
    /// </summary>
    public class HarmonicMeasuredValue : CDC
    {
        /// <summary>
        /// Reports the HMV tag for this class, which sets it apart from the HWYE and HDEL harmonic
        /// classes.
        /// </summary>
        public override tCDCEnum cdc => tCDCEnum.HMV;

        #region Атибуты

        /// <summary>
        /// Атрибут обоствляет информацию о качестве значения
        /// </summary>
        public DA_Quality Quality { get; set; }

        /// <summary>
        /// Метка времени значения
        /// </summary>
        public DA_TimeStamp TimeStamp { get; set; }

        /// <summary>
        /// Измеренные данные о гармоники
        /// </summary>
        public ARRAY Harmonics { get; set; }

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

        public HarmonicMeasuredValue(ModelNode parentNode, string name)
          : this(parentNode, name, false, false)
        { }

        public HarmonicMeasuredValue(ModelNode parentNode, string name, bool mandatory)
            : this(parentNode, name, mandatory, false)
        { }

        /// <summary>
        /// The shorter constructors forward here, with mandatory and isExLN both false unless
        /// given. Every child is built with this object as its parent and with the short attribute
        /// name it is listed under, such as q, t, har or rmsCyc.
        /// </summary>
        public HarmonicMeasuredValue(ModelNode parentNode, string name, bool mandatory, bool isExLN)
            : base(parentNode, name, mandatory)
        {
            // The trailing true argument is passed only to q, t, har, numHar, numCyc, evalTm,
            // frequency and dataNs.
            Quality = new DA_Quality(this, TypeFunctionalConstrain.MX, "q", true);
            TimeStamp = new DA_TimeStamp(this, TypeFunctionalConstrain.MX, "t", true);
            Harmonics = new ARRAY(this, TypeFunctionalConstrain.MX, "har", true);
            numHar = new DA_INT16U(this, TypeFunctionalConstrain.CF, nameof(numHar), true) { dchg = true };
            numCyc = new DA_INT16U(this, TypeFunctionalConstrain.CF, nameof(numCyc), true) { dchg = true };
            evalTm = new DA_INT16U(this, TypeFunctionalConstrain.CF, nameof(evalTm), true) { dchg = true };
            // Unlike in the wye and delta harmonic classes, units here is also marked dchg.
            units = new Unit(this, TypeFunctionalConstrain.CF, nameof(units)) { dchg = true };
            smpRate = new DA_INT32U(this, TypeFunctionalConstrain.CF, nameof(smpRate)) { dchg = true };
            frequency = new DA_FLOAT32(this, TypeFunctionalConstrain.CF, nameof(frequency), true) { dchg = true };
            hvRef = new DA_hvRef(this, TypeFunctionalConstrain.CF, nameof(hvRef)) { dchg = true };
            RmsCycles = new DA_INT16U(this, TypeFunctionalConstrain.CF, "rmsCyc") { dchg = true };
            Description = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "d");
            UnicodeDescription = new DA_UNICODE_STRING(this, TypeFunctionalConstrain.DC, "dU");
            CdcNamespace = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcNs");
            cdcName = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, nameof(cdcName));
            dataNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, nameof(dataNs), true);
            // Must stay the last statement: InitNodes reads every attribute property, so calling
            // it earlier would meet unassigned (null) properties.
            Init();
        }

        public override void InitNodes()
        {
            // Clearing first makes the method safe to call again; without it, each rebuild would
            // append a second copy of every child.
            Nodes.Clear();
            switch (Edition)
            {
                // Edition 2.0 lists 16 children, including q, t and units. The default branch
                // lists 13, leaving out exactly those three.
                case EditionEnum.edition2_0:
                    {
                        // The three extension attributes are always added to Nodes, and only their
                        // IsUnAvailable flag changes. For example, with IsExCDC false and IsExData
                        // true, cdcNs and cdcName are flagged unavailable while dataNs stays
                        // available.
                        CdcNamespace.IsUnAvailable = !IsExCDC;
                        cdcName.IsUnAvailable = !IsExCDC;
                        dataNs.IsUnAvailable = !IsExData;
                        Nodes.Add(Quality);
                        Nodes.Add(TimeStamp);
                        Nodes.Add(Harmonics);
                        Nodes.Add(numHar);
                        Nodes.Add(numCyc);
                        Nodes.Add(evalTm);
                        Nodes.Add(units);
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

                // Covers every edition other than 2.0, so a newly added edition value gets this
                // reduced list until it is given its own case.
                default:
                    {
                        CdcNamespace.IsUnAvailable = !IsExCDC;
                        cdcName.IsUnAvailable = !IsExCDC;
                        dataNs.IsUnAvailable = !IsExData;
                        // The order of the Add calls sets the child order. Har comes first here
                        // because q and t are not present.
                        Nodes.Add(Harmonics);
                        Nodes.Add(numHar);
                        Nodes.Add(numCyc);
                        Nodes.Add(evalTm);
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

        /// <summary>
        /// Only forwards to InitNodes, so the constructor and later callers share the same rebuild
        /// path.
        /// </summary>
        public void Init()
        {
            InitNodes();
        }

        /// <summary>
        /// Re-runs the full rebuild so the child list and the extension availability flags follow
        /// the current Edition and IsEx values.
        /// </summary>
        public override void UpdateEditionCurrentNode()
        {
            InitNodes();
        }
    }
}
