/*
 * Builds the attribute tree of the SEC data object: a counter cnt, sev, the time stamp t, addr and
 * addInfo, all with FC ST, plus the d and dU description strings and the three EX attributes. The
 * constructor creates all ten attributes and then calls Init, which runs InitNodes. Unlike the
 * status classes next to it, InitNodes here ignores Edition and always lists the same ten nodes,
 * so UpdateEditionCurrentNode has nothing to rebuild.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850
{
    /// <summary>
    /// Состояние в системе - используется для квитирования сообщений и тревог
    /// </summary>
    public class SEC : CDC
    {
        public override tCDCEnum cdc => tCDCEnum.SEC;

        /// <summary>
        /// Номер тревоги
        /// </summary>
        public DA_INT32U cnt { get; set; }

        /// <summary>
        /// Тип тревоги или сообщения
        /// </summary>
        public DA_sev sev { get; set; }

        /// <summary>
        /// Время формирования тревоги или сообщения
        /// </summary>
        public DA_TimeStamp t { get; set; }

        /// <summary>
        /// Адрес объекта ЭЭС, который указывает на тревогу или событие
        /// </summary>
        public DA_OCTET_STRING addr { get; set; }

        public DA_VISIBLE_STRING addInfo { get; set; }

        public DA_VISIBLE_STRING d { get; set; }

        public DA_UNICODE_STRING dU { get; set; }

        #region DataObject EX

        public DA_VISIBLE_STRING cdcNs { get; set; }

        public DA_VISIBLE_STRING cdcName { get; set; }

        /// <summary>
        /// Пространство имен описывающих атрибуты
        /// </summary>
        public DA_VISIBLE_STRING dataNs { get; set; }
        #endregion
        
        public SEC(ModelNode parentNode, string name) : this(parentNode, name, false, false)
        {
        }

        public SEC(ModelNode parentNode, string name, bool mandatory) : this(parentNode, name, mandatory, false)
        {
        }

        public SEC(ModelNode parentNode, string name, bool mandatory, bool isExLN) : base(parentNode, name, mandatory)
        {
            // Of the ST attributes, only cnt has dchg set. cnt, sev and t take the extra true
            // argument, while addr and addInfo do not.
            cnt = new DA_INT32U(this, TypeFunctionalConstrain.ST, "cnt", true) { dchg = true };
            sev = new DA_sev(this, TypeFunctionalConstrain.ST, "sev", true);
            t = new DA_TimeStamp(this, TypeFunctionalConstrain.ST, "t", true);
            addr = new DA_OCTET_STRING(this, TypeFunctionalConstrain.ST, "addr");
            addInfo = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.ST, "addInfo");
            d = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "d");
            dU = new DA_UNICODE_STRING(this, TypeFunctionalConstrain.DC, "dU");
            cdcNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcNs");
            cdcName = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcName");
            dataNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "dataNs", true);
            // Init must follow the assignments above, because InitNodes reads cdcNs, cdcName and
            // dataNs.
            Init();
        }

        public override void InitNodes()
        {
            // cdcNs and cdcName follow IsExCDC, and dataNs follows IsExData. They are still added
            // below and only flagged unavailable; because the flag lives on the node object,
            // setting it before Clear has the same effect.
            cdcNs.IsUnAvailable = !IsExCDC;
            cdcName.IsUnAvailable = !IsExCDC;
            dataNs.IsUnAvailable = !IsExData;

            // Clearing first makes repeated calls yield the same ten entries instead of appending
            // to the old list.
            Nodes.Clear();
            Nodes.Add(cnt);
            Nodes.Add(sev);
            Nodes.Add(t);
            Nodes.Add(addr);
            Nodes.Add(addInfo);
            Nodes.Add(d);
            Nodes.Add(dU);
            Nodes.Add(cdcNs);
            Nodes.Add(cdcName);
            Nodes.Add(dataNs);
        }

        public void Init()
        {
            InitNodes();
        }

        /// <summary>
        /// Left empty because the node list does not depend on Edition. The EX flags are refreshed
        /// only when Init or InitNodes runs.
        /// </summary>
        public override void UpdateEditionCurrentNode()
        {
        }
    }
}
