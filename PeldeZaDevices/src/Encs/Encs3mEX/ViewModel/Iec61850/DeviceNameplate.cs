/*
 * Models a device nameplate data object from the IEC 61850 common data classes, made of text,
 * coordinate and identifier attributes. The longest constructor creates all twenty attributes with
 * this object as parent and then calls Init. Init calls InitNodes, which clears Nodes and adds
 * either a short edition1 subset or the full set. UpdateEditionCurrentNode repeats that rebuild,
 * so switching the edition keeps the same attribute objects and only changes which of them Nodes
 * lists. The extension attributes stay listed in both editions, with their availability flags
 * taken from IsExCDC and IsExData.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850
{
    /// <summary>
    /// Класс представления паспортной таблички устройства
    /// </summary>
    public class DeviceNameplate : CDC
    {
        /// <summary>
        /// Сдц
        /// </summary>
        public override tCDCEnum cdc
        {
            // Reports the DPL common data class code, so callers can identify this node's kind
            // from its class code.
            get { return tCDCEnum.DPL; }
        }

        /// <summary>
        /// Производитель
        /// </summary>
        public DA_VISIBLE_STRING vendor { get; set; }

        /// <summary>
        /// Версия аппаратного обеспечения
        /// </summary>
        public DA_VISIBLE_STRING hwRev { get; set; }

        /// <summary>
        /// Версия ПО
        /// </summary>
        public DA_VISIBLE_STRING swRev { get; set; }

        /// <summary>
        /// Серийный номер
        /// </summary>
        public DA_VISIBLE_STRING serNum { get; set; }

        /// <summary>
        /// Модель
        /// </summary>
        public DA_VISIBLE_STRING model { get; set; }

        /// <summary>
        /// Положение
        /// </summary>
        public DA_VISIBLE_STRING location { get; set; }

        /// <summary>
        /// Имя
        /// </summary>
        public DA_VISIBLE_STRING da_name { get; set; }

        /// <summary>
        /// Владелец
        /// </summary>
        public DA_VISIBLE_STRING owner { get; set; }

        /// <summary>
        /// ePSName
        /// </summary>
        public DA_VISIBLE_STRING ePSName { get; set; }

        /// <summary>
        /// primeOper
        /// </summary>
        public DA_VISIBLE_STRING primeOper { get; set; }

        /// <summary>
        /// Второстепенный оператор
        /// </summary>
        public DA_VISIBLE_STRING secondOper { get; set; }

        /// <summary>
        /// Широта
        /// </summary>
        public DA_FLOAT32 latitude { get; set; }

        /// <summary>
        /// Долгота
        /// </summary>
        public DA_FLOAT32 longitude { get; set; }

        /// <summary>
        /// Высота
        /// </summary>
        public DA_FLOAT32 altitude { get; set; }

        /// <summary>
        /// MRID
        /// </summary>
        public DA_UNICODE_STRING mRID { get; set; }

        /// <summary>
        /// Описание
        /// </summary>
        public DA_VISIBLE_STRING DescriptionText { get; set; }

        /// <summary>
        /// Unicode-описание
        /// </summary>
        public DA_UNICODE_STRING DescriptionUnicode { get; set; }

        /// <summary>
        /// Пространство имен СДЦ
        /// </summary>
        public DA_VISIBLE_STRING CdcNamespace { get; set; }

        /// <summary>
        /// Имя СДЦ
        /// </summary>
        public DA_VISIBLE_STRING cdcName { get; set; }

        /// <summary>
        /// Пространство имен данных
        /// </summary>
        public DA_VISIBLE_STRING dataNs { get; set; }

        #region constructor

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="parentNode"></param>
        /// <param name="name"></param>
        public DeviceNameplate(ModelNode parentNode, string name)
            : this(parentNode, name, false)
        {
        }

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="parentNode"></param>
        /// <param name="name"></param>
        /// <param name="mandatory"></param>
        public DeviceNameplate(ModelNode parentNode, string name, bool mandatory)
            : this(parentNode, name, mandatory, false, false)
        {
        }

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="parentNode"></param>
        /// <param name="name"></param>
        /// <param name="mandatory"></param>
        /// <param name="isLLN0"></param>
		public DeviceNameplate(ModelNode parentNode, string name, bool mandatory, bool isLLN0) : this(parentNode, name, mandatory, isLLN0, false)
        {
        }

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="parentNode"></param>
        /// <param name="name"></param>
        /// <param name="mandatory"></param>
        /// <param name="isLLN0"></param>
        /// <param name="isExLN"></param>
        public DeviceNameplate(ModelNode parentNode, string name, bool mandatory, bool isLLN0, bool isExLN)
            : base(parentNode, name, mandatory)
        {
            // vendor and dataNs are the only attributes given the extra true argument; every other
            // attribute uses the shorter constructor.
            vendor = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "vendor", true);
            hwRev = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "hwRev");
            swRev = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "swRev");
            serNum = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "serNum");
            model = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "model");
            location = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "location");
            // The property is da_name but the model name given is "name", so lookups by model name
            // must use "name".
            da_name = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "name");
            owner = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "owner");
            ePSName = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "ePSName");
            primeOper = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "primeOper");
            secondOper = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "secondOper");
            // The three coordinates use the 32-bit float attribute type, while every other
            // attribute here is a string type.
            latitude = new DA_FLOAT32(this, TypeFunctionalConstrain.DC, "latitude");
            longitude = new DA_FLOAT32(this, TypeFunctionalConstrain.DC, "longitude");
            altitude = new DA_FLOAT32(this, TypeFunctionalConstrain.DC, "altitude");
            // mRID is the only identifier stored as a Unicode string; the other identifying fields
            // are visible strings.
            mRID = new DA_UNICODE_STRING(this, TypeFunctionalConstrain.DC, "mRID");
            DescriptionText = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "d");
            DescriptionUnicode = new DA_UNICODE_STRING(this, TypeFunctionalConstrain.DC, "dU");
            // Only these three attributes use the EX constraint; all the nameplate data above them
            // uses DC.
            CdcNamespace = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcNs");
            cdcName = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcName");
            dataNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "dataNs", true);
            // Init has to follow all assignments because InitNodes reads every property; running
            // it before them would give Nodes null entries.
            Init();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Инициализация нод
        /// </summary>
        public override void InitNodes()
        {
            // Clearing Nodes first stops repeated rebuilds from UpdateEditionCurrentNode from
            // adding the same attributes twice.
            Nodes.Clear();
            // Only edition1 gets the reduced list; any other Edition value takes the full branch.
            if (Edition == EditionEnum.edition1)
            {
                // The extension attributes are marked unavailable rather than left out. For
                // example, when IsExData is false, dataNs is still added to Nodes but is flagged
                // as unavailable.
                CdcNamespace.IsUnAvailable = !IsExCDC;
                cdcName.IsUnAvailable = !IsExCDC;
                dataNs.IsUnAvailable = !IsExData;

                // The edition1 list has 10 entries: vendor through name, then the three extension
                // attributes. Unlike the curve shape class, d and dU are left out of edition1
                // entirely.
                Nodes.Add(vendor);
                Nodes.Add(hwRev);
                Nodes.Add(swRev);
                Nodes.Add(serNum);
                Nodes.Add(model);
                Nodes.Add(location);
                Nodes.Add(da_name);
                Nodes.Add(CdcNamespace);
                Nodes.Add(cdcName);
                Nodes.Add(dataNs);
            }
            else
            {
                // This repeats the same flag logic as edition1, so the edition changes only list
                // membership and never availability.
                CdcNamespace.IsUnAvailable = !IsExCDC;
                cdcName.IsUnAvailable = !IsExCDC;
                dataNs.IsUnAvailable = !IsExData;

                // The full list has 20 entries: the seven edition1 fields, then owner, ePSName,
                // the two operators, the three coordinates, mRID, d, dU and the extension
                // attributes, in that order.
                Nodes.Add(vendor);
                Nodes.Add(hwRev);
                Nodes.Add(swRev);
                Nodes.Add(serNum);
                Nodes.Add(model);
                Nodes.Add(location);
                Nodes.Add(da_name);
                // These fields and everything after them up to dU exist only outside edition1;
                // under edition1 they are still built but not listed.
                Nodes.Add(owner);
                Nodes.Add(ePSName);
                Nodes.Add(primeOper);
                Nodes.Add(secondOper);
                Nodes.Add(latitude);
                Nodes.Add(longitude);
                Nodes.Add(altitude);
                Nodes.Add(mRID);
                Nodes.Add(DescriptionText);
                Nodes.Add(DescriptionUnicode);
                Nodes.Add(CdcNamespace);
                Nodes.Add(cdcName);
                Nodes.Add(dataNs);
            }
        }

        /// <summary>
        /// Инициализация
        /// </summary>
        public void Init() { InitNodes(); }

        /// <summary>
        /// Обновить узлы по редакции
        /// </summary>
        public override void UpdateEditionCurrentNode() { InitNodes(); }

        #endregion
    }
}
