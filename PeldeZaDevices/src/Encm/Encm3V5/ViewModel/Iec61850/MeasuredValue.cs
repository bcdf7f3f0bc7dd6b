using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850
{
    /// <summary>
    /// Измеренное значение 8.4.5.2.4.2 Атрибуты MV
    /// </summary>
    public class MeasuredValue : CDC
    {
        /// <summary>
        /// Identifies this data object as the measured value class (MV).
        /// </summary>
        public override tCDCEnum cdc => tCDCEnum.MV;

        #region Атрибуты

        /// <summary>
        /// Обеспечивает доступ к измеренному значению с меткой времени,
        /// которое получается непосредственно от источника для этого значения
        /// </summary>
        public AnalogueValue instMag { get; set; }

        /// <summary>
        /// Величина значения
        /// </summary>
        public AnalogueValue Magnitude { get; set; }

        /// <summary>
        /// Текущий диапазон измерений
        /// </summary>
        public DA_range range { get; set; }

        /// <summary>
        /// Атрибут обоствляет информацию о качестве значения
        /// </summary>
        public DA_Quality Quality { get; set; }

        /// <summary>
        /// Метка времени значения
        /// </summary>
        public DA_TimeStamp TimeStamp { get; set; }

        /// <summary>
        /// Разрешает внешнюю замену значения
        /// </summary>
        public DA_BOOLEAN subEna { get; set; }

        /// <summary>
        /// Обеспечивает внешнюю замену значения
        /// </summary>
        public AnalogueValue subMag { get; set; }

        /// <summary>
        /// Атрибут обоствляет информацию о качестве внешней замены
        /// </summary>
        public DA_Quality subQ { get; set; }

        /// <summary>
        /// Информация о источнике SV для атрибутов subEna, subMag и subQ
        /// </summary>
        public DA_VISIBLE_STRING subID { get; set; }

        /// <summary>
        /// Обеспечивает контроль блокировки обновления
        /// </summary>
        public DA_BOOLEAN BlockEnabled { get; set; }

        /// <summary>
        /// Единицы измерения
        /// </summary>
        public Unit units { get; set; }

        /// <summary>
        /// Мертвая зона для "magnitude" значения в unit
        /// </summary>
        public DA_INT32U Deadband { get; set; }

        /// <summary>
        /// Зона нечувствительности около нуля
        /// </summary>
        public DA_INT32U zeroDb { get; set; }

        /// <summary>
        /// Конфигурация масштабирования для измеренного значения.
        /// </summary>
        public ScaledValueConfig ScaleSettings { get; set; }

        /// <summary>
        /// Конфигурация диапазона для измеренного значения
        /// </summary>
        public RangeConfig rangeC { get; set; }

        /// <summary>
        /// Частота выборки измеряемого значения
        /// </summary>
        public DA_INT32U smpRate { get; set; }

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
        public MeasuredValue(ModelNode parentNode, string name)
          : this(parentNode, name, false, false)
        { }

        public MeasuredValue(ModelNode parentNode, string name, bool mandatory)
            : this(parentNode, name, mandatory, false)
        { }

        /// <summary>
        /// All attributes are created before Init, because InitNodes adds these properties by
        /// reference.
        /// </summary>
        public MeasuredValue(ModelNode parentNode, string name, bool mandatory, bool isExLN)
            : base(parentNode, name, mandatory)
        {
            instMag = new AnalogueValue(this, TypeFunctionalConstrain.MX, nameof(instMag));
            // mag reports both on a data change and on a data update, so a refreshed but unchanged
            // value is still reportable.
            Magnitude = new AnalogueValue(this, TypeFunctionalConstrain.MX, "mag", true) { dchg = true, dupd = true };
            range = new DA_range(this, TypeFunctionalConstrain.MX, nameof(range)) { dchg = true };
            // q reports on a quality change, which is separate from changes of the value itself.
            Quality = new DA_Quality(this, TypeFunctionalConstrain.MX, "q", true) { qchg = true };
            TimeStamp = new DA_TimeStamp(this, TypeFunctionalConstrain.MX, "t", true);
            // The substitution attributes use the SV constraint, so they are kept apart from the
            // measured MX values they replace.
            subEna = new DA_BOOLEAN(this, TypeFunctionalConstrain.SV, nameof(subEna));
            subMag = new AnalogueValue(this, TypeFunctionalConstrain.SV, nameof(subMag));
            subQ = new DA_Quality(this, TypeFunctionalConstrain.SV, nameof(subQ));
            subID = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.SV, nameof(subID));
            // The property is BlockEnabled, but the standard name is blkEna.
            BlockEnabled = new DA_BOOLEAN(this, TypeFunctionalConstrain.BL, "blkEna");
            units = new Unit(this, TypeFunctionalConstrain.CF, nameof(units)) { dchg = true };
            // The property is Deadband, but the standard name is db. sVC below follows the same
            // rule.
            Deadband = new DA_INT32U(this, TypeFunctionalConstrain.CF, "db") { dchg = true };
            zeroDb = new DA_INT32U(this, TypeFunctionalConstrain.CF, nameof(zeroDb)) { dchg = true };
            ScaleSettings = new ScaledValueConfig(this, TypeFunctionalConstrain.CF, "sVC") { dchg = true };
            rangeC = new RangeConfig(this, TypeFunctionalConstrain.CF, nameof(rangeC)) { dchg = true };
            smpRate = new DA_INT32U(this, TypeFunctionalConstrain.CF, nameof(smpRate)) { dchg = true };
            Description = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "d");
            UnicodeDescription = new DA_UNICODE_STRING(this, TypeFunctionalConstrain.DC, "dU");
            // Extension-only attributes. They are hidden in InitNodes unless the parent is
            // declared as an extension.
            CdcNamespace = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcNs");
            cdcName = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, nameof(cdcName));
            dataNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, nameof(dataNs), true);
            Init();
        }

        /// <summary>
        /// Rebuilds the list from empty. Repeated calls never duplicate entries.
        /// </summary>
        public override void InitNodes()
        {
            Nodes.Clear();
            switch (Edition)
            {
                case EditionEnum.edition2_0:
                    {
                        // Availability follows the current extension flags and is refreshed on
                        // each rebuild.
                        CdcNamespace.IsUnAvailable = !IsExCDC;
                        cdcName.IsUnAvailable = !IsExCDC;
                        dataNs.IsUnAvailable = !IsExData;
                        Nodes.Add(instMag);
                        Nodes.Add(Magnitude);
                        Nodes.Add(range);
                        Nodes.Add(Quality);
                        Nodes.Add(TimeStamp);
                        Nodes.Add(subEna);
                        Nodes.Add(subMag);
                        Nodes.Add(subQ);
                        Nodes.Add(subID);
                        Nodes.Add(units);
                        Nodes.Add(Deadband);
                        Nodes.Add(zeroDb);
                        Nodes.Add(ScaleSettings);
                        Nodes.Add(rangeC);
                        Nodes.Add(smpRate);
                        Nodes.Add(Description);
                        Nodes.Add(UnicodeDescription);
                        Nodes.Add(CdcNamespace);
                        Nodes.Add(cdcName);
                        Nodes.Add(dataNs);
                    }
                    break;

                // Every edition other than 2.1 uses this list.
                default:
                    {
                        CdcNamespace.IsUnAvailable = !IsExCDC;
                        cdcName.IsUnAvailable = !IsExCDC;
                        dataNs.IsUnAvailable = !IsExData;
                        Nodes.Add(instMag);
                        Nodes.Add(Magnitude);
                        Nodes.Add(range);
                        Nodes.Add(Quality);
                        Nodes.Add(TimeStamp);
                        Nodes.Add(subEna);
                        Nodes.Add(subMag);
                        Nodes.Add(subQ);
                        Nodes.Add(subID);
                        Nodes.Add(BlockEnabled);
                        Nodes.Add(units);
                        Nodes.Add(Deadband);
                        Nodes.Add(zeroDb);
                        Nodes.Add(ScaleSettings);
                        Nodes.Add(rangeC);
                        Nodes.Add(smpRate);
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
        /// Edition change: the list is rebuilt for the new edition.
        /// </summary>
        public override void UpdateEditionCurrentNode()
        {
            InitNodes();
        }
    }
}
