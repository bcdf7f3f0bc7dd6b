using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850
{
    /// <summary>
    /// Класс LPL - СВЕДЕНИЯ О СИСТЕМНОМ УЗЛЕ
    /// </summary>
    public class LogicalNodeNamePlate : CDC
    {
        #region Properties

        #region Additional properties
        /// <summary>
        /// Класс LPL - СВЕДЕНИЯ О СИСТЕМНОМ УЗЛЕ
        /// </summary>
        public override tCDCEnum cdc => tCDCEnum.LPL;

        /// <summary>
        /// &gt;true - IsLLN0, &gt;false - LN.
        /// </summary>
        public bool IsLLN0 { get; set; }
        #endregion

        #region DA

        /// <summary>
        /// vendor: DC: идентификатор изготовителя.
        /// </summary>
        public DA_VISIBLE_STRING vendor { get; set; }

        /// <summary>
        /// swRev: DC: версия программного средства.
        /// </summary>
        public DA_VISIBLE_STRING swRev { get; set; }

        /// <summary>
        /// d: DC: описание данных.
        /// </summary>
        public DA_VISIBLE_STRING d { get; set; }

        /// <summary>
        /// dU: DC: описание данных кодированное в UNICODE.
        /// </summary>
        public DA_UNICODE_STRING dU { get; set; }

        /// <summary>
        /// configRev: DC: редакция конфигурации 1. TS: IEC TS 61850-7-4 2007 B - 14.12.11.1 LLN0.LPL.configRev (configuration revision)
        /// Configuration revision (configRev) is a 1 to 32 character string that
        /// is used to distinguish between subsequent versions of the configuration
        /// of an IED.
        /// </summary>
        public DA_VISIBLE_STRING configRev { get; set; }

        /// <summary>
        /// paramRev: ST: изменение параметра IED.
        /// 14.12.11.3 LNz#.LPL.paramRev и 14.12.11.4 LNz#.LPL.valRev (parameter revision and model state revision)
        /// Когда был изменен любой параметр в устройстве, значение LPL.paramRev должно быть
        /// Приращенный.
        /// </summary>
        public DA_INT32 paramRev { get; set; }

        /// <summary>
        /// valRev: ST: модель изменения состояния.
        /// 14.12.11.3 LNz#.LPL.paramRev и 14.12.11.4 LNz#.LPL.valRev (parameter revision and model state revision)
        /// </summary>
        public DA_INT32 valRev { get; set; }

        /// <summary>
        /// ldNs: EX: имя пространства имен для IED. IsLLN0
        /// 14.12.1 Эволюция информационной модели
        /// В некоторых случаях устройство уже включает атрибуты данных в
        /// выпуске 1 модели, доступной для сетевого клиента. В таких случаях
        /// Пространство имен атрибутов данных указывается в дополнительном атрибуте данных ldNs,
        /// который должен присутствовать в логическом устройстве или IED.
        /// </summary>
        public DA_VISIBLE_STRING ldNs { get; set; }

        /// <summary>
        /// lnNs: EX: имя пространства имен ln
        /// IsExLN
        /// 14.12.1 Эволюция информационной модели
        /// В некоторых случаях устройство уже включает атрибуты данных в
        /// Редакция информационной модели, доступной для сетевого клиента. В таких случаях
        /// Пространство имен атрибутов данных указывается в дополнительном атрибуте данных lnNs,
        /// который должен присутствовать в узле.
        /// </summary>
        public DA_VISIBLE_STRING lnNs { get; set; }

        /// <summary>
        /// cdcNs: EX: имя пространства имен стандартного класса данных. IsExCDC
        /// 14.12.3 Инклюзивные стандартные атрибуты
        /// В некоторых случаях устройство уже включает атрибуты данных в
        /// Редакция информационной модели, доступной для сетевого клиента. В таких случаях
        /// Пространство имен атрибутов данных указывается в дополнительном атрибуте данных cdcNs,
        /// который должен присутствовать в экземпляре соответствующего CDC.
        /// </summary>
        public DA_VISIBLE_STRING cdcNs { get; set; }

        /// <summary>
        /// cdcName: EX: имя стандартного класса данных. IsExCDC
        /// 14.12.3 Инклюзивные стандартные атрибуты
        /// В некоторых случаях устройство уже включает атрибуты данных в
        /// Редакция информационной модели, доступной для сетевого клиента. В таких случаях
        /// Дополнительный атрибут данных cdcName может быть включен в экземпляр CDC,
        /// для указания первоначального имени класса данных.
        /// </summary>
        public DA_VISIBLE_STRING cdcName { get; set; }

        /// <summary>
        /// dataNs: EX: имя пространства имен дополнительных атрибутов. IsExData
        /// 14.12.2 Расширение с помощью сторонней структуры
        /// В некоторых случаях устройство уже включает атрибуты данных в определенном версии информационной модели, доступной для сетевого клиента. В этом случае, например, клиент может обращаться к информационной модели версии 2.1, но устройство содержит расширения версии 2.2 информационной модели. В этом случае клиент распознает
        /// количество атрибутов данных в устройстве, которые не указаны в потребительском
        /// модели, но данных вне модели потребителя - нет
        /// может быть закодирован в полезную нагрузку. Th
        /// Пространство имен атрибутов данных может быть указано в дополнительном атрибуте данных lnNs, dataNs или ldNs.
        /// </summary>
        public DA_VISIBLE_STRING dataNs { get; set; }
        #endregion

        #endregion

        #region Constructor

        /// <summary>
        /// Shortest overload: the node is not mandatory, is not treated as LLN0 and is not an
        /// extended LN.
        /// </summary>
        public LogicalNodeNamePlate(ModelNode parentNode, string name) : this(parentNode, name,
            false)
        {
        }

        public LogicalNodeNamePlate(ModelNode parentNode, string name, bool mandatory) : this(parentNode, name, mandatory,
            false, false)
        {
        }

        public LogicalNodeNamePlate(ModelNode parentNode, string name, bool mandatory,
            bool isLLN0) : this(parentNode, name, mandatory,
            isLLN0, false)
        {
        }

        /// <summary>
        /// isLLN0 and isExLN are stored as IsLLN0 and IsExLN, which give the ldNs and lnNs
        /// availability.
        /// </summary>
        public LogicalNodeNamePlate(ModelNode parentNode, string name, bool mandatory,
            bool isLLN0, bool isExLN) : base(parentNode, name, mandatory)
        {
            // IsLLN0 and IsExLN must be set before Init runs, because InitNodes uses them to
            // decide whether ldNs and lnNs are available.
            IsLLN0 = isLLN0;
            IsExLN = isExLN;
            vendor = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, nameof(vendor), true);
            swRev = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, nameof(swRev), true);
            d = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, nameof(d), true);
            dU = new DA_UNICODE_STRING(this, TypeFunctionalConstrain.DC, nameof(dU));
            // configRev is mandatory only when this nameplate belongs to LLN0, and optional on any
            // other logical node.
            configRev = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, nameof(configRev), isLLN0);
            // paramRev and valRev are status (ST) counters raised on data change. They are created
            // in every edition but only listed from Edition 2 onward.
            paramRev = new DA_INT32(this, TypeFunctionalConstrain.ST, nameof(paramRev)) { dchg = true };
            valRev = new DA_INT32(this, TypeFunctionalConstrain.ST, nameof(valRev)) { dchg = true };
            // ldNs is flagged mandatory, yet InitNodes still marks it unavailable unless IsLLN0 is
            // set.
            ldNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, nameof(ldNs), true);
            lnNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, nameof(lnNs));
            cdcNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, nameof(cdcNs));
            cdcName = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, nameof(cdcName));
            dataNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, nameof(dataNs), true);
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

            // Both branches set the same availability flags. The only difference is that later
            // editions insert paramRev and valRev after configRev.
            if (Edition == EditionEnum.edition1)
            {
                // ldNs is offered only on LLN0, lnNs only on an extended LN, cdcNs and cdcName
                // only for an extended CDC, and dataNs only for extended data. The nodes stay in
                // the list either way.
                ldNs.IsUnAvailable = !IsLLN0;
                lnNs.IsUnAvailable = !IsExLN;
                cdcNs.IsUnAvailable = !IsExCDC;
                cdcName.IsUnAvailable = !IsExCDC;
                dataNs.IsUnAvailable = !IsExData;

                Nodes.Add(vendor);
                Nodes.Add(swRev);
                Nodes.Add(d);
                Nodes.Add(dU);
                Nodes.Add(configRev);
                Nodes.Add(ldNs);
                Nodes.Add(lnNs);
                Nodes.Add(cdcNs);
                Nodes.Add(cdcName);
                Nodes.Add(dataNs);
            }
            else
            {
                ldNs.IsUnAvailable = !IsLLN0;
                lnNs.IsUnAvailable = !IsExLN;
                cdcNs.IsUnAvailable = !IsExCDC;
                cdcName.IsUnAvailable = !IsExCDC;
                dataNs.IsUnAvailable = !IsExData;

                Nodes.Add(vendor);
                Nodes.Add(swRev);
                Nodes.Add(d);
                Nodes.Add(dU);
                Nodes.Add(configRev);
                Nodes.Add(paramRev);
                Nodes.Add(valRev);
                Nodes.Add(ldNs);
                Nodes.Add(lnNs);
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
            // Rebuilding the list is enough here, because the Edition check inside InitNodes
            // decides whether the two revision counters appear.
            InitNodes();
        }

        #endregion
    }
}
