using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850
{
    /// <summary>
    /// Гармоники для системы "треугольник"
    /// </summary>
    public class HDEL : CDC
    {
        /// <summary>
        /// Identifies this data object as the delta harmonics class; callers switch on this value,
        /// so it must stay HDEL.
        /// </summary>
        public override tCDCEnum cdc => tCDCEnum.HDEL;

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
        /// Массив измеренных величин гармоник фаз А-В
        /// </summary>
        public ARRAY PhaseABHarmonics { get; set; }

        /// <summary>
        /// Массив измеренных величин гармоник фаз В-С
        /// </summary>
        public ARRAY PhaseBCHarmonics { get; set; }

        /// <summary>
        /// Массив измеренных величин гармоник фаз С-А
        /// </summary>
        public ARRAY PhaseCAHarmonics { get; set; }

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
        public DA_DEL_angRef angRef { get; set; }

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
        /// Shortcut for an optional data object in a logical node that is not an extension one.
        /// </summary>
        public HDEL(ModelNode parentNode, string name)
          : this(parentNode, name, false, false)
        { }

        /// <summary>
        /// Lets the owner mark the whole data object as mandatory while keeping the extension flag
        /// off.
        /// </summary>
        public HDEL(ModelNode parentNode, string name, bool mandatory)
            : this(parentNode, name, mandatory, false)
        { }

        /// <summary>
        /// Builds every attribute once, then fills Nodes for the current edition. The attributes
        /// outlive edition changes, so values the user entered are kept when the tree is rebuilt.
        /// </summary>
        public HDEL(ModelNode parentNode, string name, bool mandatory, bool isExLN)
            : base(parentNode, name, mandatory)
        {
            // The string argument is the attribute name as it appears in the standard and the SCL
            // file, not the property name. The last flag marks the attribute as mandatory.
            Quality = new DA_Quality(this, TypeFunctionalConstrain.MX, "q", true);
            TimeStamp = new DA_TimeStamp(this, TypeFunctionalConstrain.MX, "t", true);
            PhaseABHarmonics = new ARRAY(this, TypeFunctionalConstrain.MX, "phsABHar", true);
            // Only the A-B harmonics array is mandatory. The B-C and C-A arrays stay optional so
            // that a device can report a single line-to-line pair.
            PhaseBCHarmonics = new ARRAY(this, TypeFunctionalConstrain.MX, "phsBCHar", false);
            PhaseCAHarmonics = new ARRAY(this, TypeFunctionalConstrain.MX, "phsCAHar", false);
            // Configuration attributes set dchg, so a change of the configured value is a
            // reportable data change.
            numHar = new DA_INT16U(this, TypeFunctionalConstrain.CF, nameof(numHar), true) { dchg = true };
            numCyc = new DA_INT16U(this, TypeFunctionalConstrain.CF, nameof(numCyc), true) { dchg = true };
            evalTm = new DA_INT16U(this, TypeFunctionalConstrain.CF, nameof(evalTm), true) { dchg = true };
            units = new Unit(this, TypeFunctionalConstrain.CF, nameof(units));
            angRef = new DA_DEL_angRef(this, TypeFunctionalConstrain.CF, nameof(angRef)) { dchg = true };
            smpRate = new DA_INT32U(this, TypeFunctionalConstrain.CF, nameof(smpRate)) { dchg = true };
            frequency = new DA_FLOAT32(this, TypeFunctionalConstrain.CF, nameof(frequency), true) { dchg = true };
            hvRef = new DA_hvRef(this, TypeFunctionalConstrain.CF, nameof(hvRef)) { dchg = true };
            // The property is called RmsCycles, but the standard name is rmsCyc, so the literal
            // must not be replaced with nameof.
            RmsCycles = new DA_INT16U(this, TypeFunctionalConstrain.CF, "rmsCyc") { dchg = true };
            Description = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "d");
            UnicodeDescription = new DA_UNICODE_STRING(this, TypeFunctionalConstrain.DC, "dU");
            // Extension attributes. They are shown only when the class or the data is declared as
            // an extension, as set in InitNodes.
            CdcNamespace = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcNs");
            cdcName = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, nameof(cdcName));
            dataNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, nameof(dataNs), true);
            // Must run last, because InitNodes adds the properties assigned above. Called earlier,
            // it would add null nodes.
            Init();
        }

        /// <summary>
        /// Rebuilds the child list from scratch on every call, so calling it repeatedly never
        /// duplicates nodes. The order of the Add calls is the order in which attributes appear in
        /// the tree.
        /// </summary>
        public override void InitNodes()
        {
            Nodes.Clear();
            switch (Edition)
            {
                case EditionEnum.edition2_0:
                    {
                        // Availability depends on the parent's extension flags, which can change
                        // after construction, so it is recomputed on every rebuild rather than
                        // once in the constructor.
                        CdcNamespace.IsUnAvailable = !IsExCDC;
                        cdcName.IsUnAvailable = !IsExCDC;
                        dataNs.IsUnAvailable = !IsExData;
                        Nodes.Add(Quality);
                        Nodes.Add(TimeStamp);
                        Nodes.Add(PhaseABHarmonics);
                        Nodes.Add(PhaseBCHarmonics);
                        Nodes.Add(PhaseCAHarmonics);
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

                // Used for every edition other than 2.1.
                default:
                    {
                        CdcNamespace.IsUnAvailable = !IsExCDC;
                        cdcName.IsUnAvailable = !IsExCDC;
                        dataNs.IsUnAvailable = !IsExData;
                        Nodes.Add(PhaseABHarmonics);
                        Nodes.Add(PhaseBCHarmonics);
                        Nodes.Add(PhaseCAHarmonics);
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

        /// <summary>
        /// Kept separate from InitNodes so the constructor has a non-virtual entry point.
        /// </summary>
        public void Init()
        {
            InitNodes();
        }

        /// <summary>
        /// Called when the selected edition changes. A full rebuild is the only way to switch
        /// between the edition lists.
        /// </summary>
        public override void UpdateEditionCurrentNode()
        {
            InitNodes();
        }
    }
}
