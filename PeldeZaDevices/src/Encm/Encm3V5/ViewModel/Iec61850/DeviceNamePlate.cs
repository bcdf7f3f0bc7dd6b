using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850
{
    /// <summary>
    /// Класс DPL - ПАСПОРТНЫЕ ДАННЫЕ УСТРОЙСТВА
    /// </summary>
    public class DeviceNamePlate : CDC
    {
        #region Properties
        #region Additional properties

        /// <summary>
        /// Класс DPL - ПАСПОРТНЫЕ ДАННЫЕ УСТРОЙСТВА
        /// </summary>
        public override tCDCEnum cdc => tCDCEnum.DPL;
        #endregion
        #region DA
        /// <summary>
        /// vendor: DC: наименование изготовителя.
        /// </summary>
        public DA_VISIBLE_STRING vendor { get; set; }

        /// <summary>
        /// hwRev: DC: версия аппаратного средства.
        /// </summary>
        public DA_VISIBLE_STRING hwRev { get; set; }

        /// <summary>
        /// swRev: DC: версия программного средства.
        /// </summary>
        public DA_VISIBLE_STRING swRev { get; set; }

        /// <summary>
        /// serNum: DC: серийный номер.
        /// </summary>
        public DA_VISIBLE_STRING serNum { get; set; }

        /// <summary>
        /// model: DC: идентификатор модели.
        /// </summary>
        public DA_VISIBLE_STRING model { get; set; }

        /// <summary>
        /// location: DC: позиция устройства.
        /// </summary>
        public DA_VISIBLE_STRING location { get; set; }

        /// <summary>
        /// da_name: DC: custom device name, поименованоас da_name (name)
        /// </summary>
        public DA_VISIBLE_STRING da_name { get; set; }

        /// <summary>
        /// owner: DC: идентификатор владельца.
        /// </summary>
        public DA_VISIBLE_STRING owner { get; set; }

        /// <summary>
        /// ePSName: DC: имя электроэнергетической системы, где установлена защита.
        /// </summary>
        public DA_VISIBLE_STRING ePSName { get; set; }

        /// <summary>
        /// primeOper: DC: основной оперативный персонал.
        /// </summary>
        public DA_VISIBLE_STRING primeOper { get; set; }

        /// <summary>
        /// secondOper: DC: дополнительный оперативный персонал.
        /// </summary>
        public DA_VISIBLE_STRING secondOper { get; set; }

        /// <summary>
        /// latitude: DC: широта устройства по GPS.
        /// </summary>
        public DA_FLOAT32 latitude { get; set; }

        /// <summary>
        /// longitude: DC: долгота устройства по GPS.
        /// </summary>
        public DA_FLOAT32 longitude { get; set; }

        /// <summary>
        /// altitude: DC: высота устройства по GPS.
        /// </summary>
        public DA_FLOAT32 altitude { get; set; }

        /// <summary>
        /// mRID: DC:
        /// </summary>
        public DA_UNICODE_STRING mRID { get; set; }

        /// <summary>
        /// d: DC: описание данных.
        /// </summary>
        public DA_VISIBLE_STRING d { get; set; }

        /// <summary>
        /// dU: DC: описание данных кодированное в UNICODE.
        /// </summary>
        public DA_UNICODE_STRING dU { get; set; }

        /// <summary>
        /// cdcNs: EX: имя пространства имен стандартного класса данных.
        /// IsExCDC
        /// </summary>
        public DA_VISIBLE_STRING cdcNs { get; set; }

        /// <summary>
        /// cdcName: EX: имя стандартного класса данных.
        /// IsExCDC
        /// </summary>
        public DA_VISIBLE_STRING cdcName { get; set; }

        /// <summary>
        /// dataNs: EX: имя пространства имен дополнительных атрибутов.
        /// IsExData
        /// </summary>
        public DA_VISIBLE_STRING dataNs { get; set; }

        #endregion
        #endregion

        #region Constructor

        /// <summary>
        /// Shortest overload: the nameplate is optional, and both flags below default to false.
        /// </summary>
        public DeviceNamePlate(ModelNode parentNode, string name) : this(parentNode, name,
            false)
        {
        }

        public DeviceNamePlate(ModelNode parentNode, string name, bool mandatory) : this(parentNode, name, mandatory,
            false, false)
        {
        }

        public DeviceNamePlate(ModelNode parentNode, string name, bool mandatory,
            bool isLLN0) : this(parentNode, name, mandatory,
            isLLN0, false)
        {
        }

        /// <summary>
        /// isLLN0 and isExLN are not used by this class. They only keep the constructor shape
        /// shared with the other data classes.
        /// </summary>
        public DeviceNamePlate(ModelNode parentNode, string name, bool mandatory,
            bool isLLN0, bool isExLN) : base(parentNode, name, mandatory)
        {
            // Only vendor is mandatory. Every other nameplate attribute, including d, is optional
            // here. dataNs is the exception and is marked mandatory.
            vendor = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, nameof(vendor), true);
            hwRev = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, nameof(hwRev));
            swRev = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, nameof(swRev));
            serNum = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, nameof(serNum));
            model = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, nameof(model));
            location = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, nameof(location));
            // The C# property is called da_name, but the attribute name written to the model is
            // "name". Renaming the property does not change the model, and changing this literal
            // does.
            da_name = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "name");
            owner = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, nameof(owner));
            ePSName = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, nameof(ePSName));
            primeOper = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, nameof(primeOper));
            secondOper = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, nameof(secondOper));
            latitude = new DA_FLOAT32(this, TypeFunctionalConstrain.DC, nameof(latitude));
            longitude = new DA_FLOAT32(this, TypeFunctionalConstrain.DC, nameof(longitude));
            altitude = new DA_FLOAT32(this, TypeFunctionalConstrain.DC, nameof(altitude));
            mRID = new DA_UNICODE_STRING(this, TypeFunctionalConstrain.DC, nameof(mRID));
            d = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, nameof(d));
            dU = new DA_UNICODE_STRING(this, TypeFunctionalConstrain.DC, nameof(dU));
            cdcNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, nameof(cdcNs));
            cdcName = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, nameof(cdcName));
            dataNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, nameof(dataNs), true);
            // Init must come after all assignments, because InitNodes adds every field to Nodes.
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
            // Edition 1 stops at vendor to name and has no d or dU. Later editions add owner,
            // ePSName, the two operator fields, GPS latitude, longitude and altitude, mRID, d and
            // dU, giving 20 nodes against 10.
            if (Edition == EditionEnum.edition1)
            {
                // The extension attributes are always listed and only toggled unavailable by the
                // IsExCDC and IsExData flags. This keeps the node order the same whichever flags
                // are set.
                cdcNs.IsUnAvailable = !IsExCDC;
                cdcName.IsUnAvailable = !IsExCDC;
                dataNs.IsUnAvailable = !IsExData;

                Nodes.Add(vendor);
                Nodes.Add(hwRev);
                Nodes.Add(swRev);
                Nodes.Add(serNum);
                Nodes.Add(model);
                Nodes.Add(location);
                Nodes.Add(da_name);
                Nodes.Add(cdcNs);
                Nodes.Add(cdcName);
                Nodes.Add(dataNs);
            }
            else
            {
                cdcNs.IsUnAvailable = !IsExCDC;
                cdcName.IsUnAvailable = !IsExCDC;
                dataNs.IsUnAvailable = !IsExData;

                Nodes.Add(vendor);
                Nodes.Add(hwRev);
                Nodes.Add(swRev);
                Nodes.Add(serNum);
                Nodes.Add(model);
                Nodes.Add(location);
                Nodes.Add(da_name);
                Nodes.Add(owner);
                Nodes.Add(ePSName);
                Nodes.Add(primeOper);
                Nodes.Add(secondOper);
                Nodes.Add(latitude);
                Nodes.Add(longitude);
                Nodes.Add(altitude);
                Nodes.Add(mRID);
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
            // The attribute set depends only on Edition, so rebuilding the child list is enough to
            // follow an edition change.
            InitNodes();
        }

        #endregion
    }
}
