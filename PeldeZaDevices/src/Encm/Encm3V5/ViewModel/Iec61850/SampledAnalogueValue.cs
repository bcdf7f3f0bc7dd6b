using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850
{
    /// <summary>
    /// Scaled sampled 8.4.5.4.2.2.14.1 Table 53 – SAV attributes
    /// </summary>
    public class SampledAnalogueValue : CDC
    {
        /// <summary>
        /// Identifies this data object as the sampled analogue value class (SAV).
        /// </summary>
        public override tCDCEnum cdc => tCDCEnum.SAV;

        #region Атрибуты

        /// <summary>
        /// Обеспечивает доступ к измеренному значению с меткой времени,
        /// которое получается непосредственно от источника для этого значения
        /// </summary>
        public AnalogueValue instMag { get; set; }

        /// <summary>
        /// Атрибут обоствляет информацию о качестве значения
        /// </summary>
        public DA_Quality Quality { get; set; }

        /// <summary>
        /// Метка времени значения
        /// </summary>
        public DA_TimeStamp TimeStamp { get; set; }

        /// <summary>
        /// Единицы измерения
        /// </summary>
        public Unit units { get; set; }

        /// <summary>
        /// Конфигурация масштабирования для измеренного значения
        /// </summary>
        public ScaledValueConfig ScaleSettings { get; set; }

        /// <summary>
        /// Минимальное значения для измеренного мгновенного значения
        /// </summary>
        public AnalogueValue min { get; set; }

        /// <summary>
        /// Максимальное значения для измеренного мгновенного значения
        /// </summary>
        public AnalogueValue max { get; set; }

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
        public SampledAnalogueValue(ModelNode parentNode, string name)
          : this(parentNode, name, false, false)
        { }

        public SampledAnalogueValue(ModelNode parentNode, string name, bool mandatory)
            : this(parentNode, name, mandatory, false)
        { }

        /// <summary>
        /// Creates all attributes before Init, which adds them to the tree.
        /// </summary>
        public SampledAnalogueValue(ModelNode parentNode, string name, bool mandatory, bool isExLN)
            : base(parentNode, name, mandatory)
        {
            // instMag is mandatory here, unlike in MV, where it is optional.
            instMag = new AnalogueValue(this, TypeFunctionalConstrain.MX, nameof(instMag), true);
            Quality = new DA_Quality(this, TypeFunctionalConstrain.MX, "q", true) { qchg = true };
            // Timestamp is optional in this class, unlike in the other classes in this group.
            TimeStamp = new DA_TimeStamp(this, TypeFunctionalConstrain.MX, "t");
            units = new Unit(this, TypeFunctionalConstrain.CF, nameof(units)) { dchg = true };
            ScaleSettings = new ScaledValueConfig(this, TypeFunctionalConstrain.CF, "sVC") { dchg = true };
            // min and max are configuration values that bound the instantaneous value, so they sit
            // under the CF constraint.
            min = new AnalogueValue(this, TypeFunctionalConstrain.CF, nameof(min)) { dchg = true };
            max = new AnalogueValue(this, TypeFunctionalConstrain.CF, nameof(max)) { dchg = true };
            Description = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "d");
            UnicodeDescription = new DA_UNICODE_STRING(this, TypeFunctionalConstrain.DC, "dU");
            CdcNamespace = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcNs");
            cdcName = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, nameof(cdcName));
            dataNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, nameof(dataNs), true);
            Init();
        }

        /// <summary>
        /// The same attribute list is used for every edition. Only the extension visibility depends
        /// on state, and it is set before the list is refilled.
        /// </summary>
        public override void InitNodes()
        {
            CdcNamespace.IsUnAvailable = !IsExCDC;
            cdcName.IsUnAvailable = !IsExCDC;
            dataNs.IsUnAvailable = !IsExData;
            // Clearing first keeps repeated calls from duplicating nodes.
            Nodes.Clear();
            Nodes.Add(instMag);
            Nodes.Add(Quality);
            Nodes.Add(TimeStamp);
            Nodes.Add(units);
            Nodes.Add(ScaleSettings);
            Nodes.Add(min);
            Nodes.Add(max);
            Nodes.Add(Description);
            Nodes.Add(UnicodeDescription);
            Nodes.Add(CdcNamespace);
            Nodes.Add(cdcName);
            Nodes.Add(dataNs);
        }

        public void Init()
        {
            InitNodes();
        }

        /// <summary>
        /// Makes no change, because the attribute list does not depend on the edition.
        /// </summary>
        public override void UpdateEditionCurrentNode()
        {
        }
    }
}
