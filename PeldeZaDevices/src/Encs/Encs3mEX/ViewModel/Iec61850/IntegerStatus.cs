/*
 * Builds the attribute tree of the INS data object. The four-argument constructor creates every
 * attribute with its parent, functional constraint and name, and then Init runs InitNodes to fill
 * Nodes. InitNodes branches on Edition: First edition lists 12 attributes and omits blkEna and
 * units, while any other edition lists all 14. UpdateEditionCurrentNode reruns InitNodes so the
 * list follows an edition change, and each rebuild also refreshes the unavailable flags of cdcNs,
 * cdcName and dataNs.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;
using System.Windows;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850
{
    /// <summary>
    /// Класс CDC.INS
    /// </summary>
    public class IntegerStatus : CDC
    {

        //Integer Status. Целое состояние
        public override tCDCEnum cdc => tCDCEnum.INS;

        /// <summary>
        /// Значение состояния
        /// </summary>
        public DA_INT32 stVal { get; set; }

        /// <summary>
        /// Доброкачественность
        /// </summary>
        public DA_Quality q { get; set; }

        /// <summary>
        /// Время последнего изменения значения
        /// </summary>
        public DA_TimeStamp t { get; set; }

        public DA_BOOLEAN subEna { get; set; }

        /// <summary>
        /// subVal is DA_INT32, matching stVal, so a substituted value keeps the type of the status
        /// value.
        /// </summary>
        public DA_INT32 subVal { get; set; }

        public DA_Quality subQ { get; set; }

        public DA_VISIBLE_STRING subID { get; set; }

        /// <summary>
        /// Блокировка значения на последнем значении
        /// </summary>
        public DA_BOOLEAN blkEna { get; set; }
        
        /// <summary>
        /// units carries FC CF, is created without any trigger flag, and is listed only for
        /// editions other than First.
        /// </summary>
        public Unit units { get; set; }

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

        /// <summary>
        /// Конструктор констурирует структуру реального сигнала
        /// </summary>
        /// <param name="parentNode"></param>
        /// <param name="name"></param>
        public IntegerStatus(ModelNode parentNode, string name) : this(parentNode, name, false, false)
        {
        }

        public IntegerStatus(ModelNode parentNode, string name, bool mandatory) : this(parentNode, name, mandatory, false)
        {
        }

        public IntegerStatus(ModelNode parentNode, string name, bool mandatory, bool isExLN) : base(parentNode, name, mandatory)
        {
            // stVal is the only attribute here with two trigger flags, dchg and dupd. q has qchg
            // and t has none, and all three are built with the extra true argument.
            stVal = new DA_INT32(this, TypeFunctionalConstrain.ST, "stVal", true) { dchg = true, dupd = true};
            q = new DA_Quality(this, TypeFunctionalConstrain.ST, "q", true) { qchg = true };
            t = new DA_TimeStamp(this, TypeFunctionalConstrain.ST, "t", true);
            subEna = new DA_BOOLEAN(this, TypeFunctionalConstrain.SV, "subEna");
            subVal = new DA_INT32(this, TypeFunctionalConstrain.SV, "subVal");
            subQ = new DA_Quality(this, TypeFunctionalConstrain.SV, "subQ");
            subID = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.SV, "subID");
            blkEna = new DA_BOOLEAN(this, TypeFunctionalConstrain.BL, "blkEna");
            units = new Unit(this, TypeFunctionalConstrain.CF, "units");
            d = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "d");
            dU = new DA_UNICODE_STRING(this, TypeFunctionalConstrain.DC, "dU");

            cdcNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcNs");
            cdcName = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcName");
            dataNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "dataNs", true);
            // Init stays last because InitNodes dereferences the EX attributes assigned just
            // above; an earlier call would throw.
            Init();
        }

        public override void InitNodes()
        {
            // Clear prevents duplicate entries when UpdateEditionCurrentNode calls InitNodes
            // again.
            Nodes.Clear();
            switch (Edition)
            {
                case EditionEnum.edition1:
                    // cdcNs and cdcName follow IsExCDC, and dataNs follows IsExData. These nodes
                    // are listed in both branches and only flagged as unavailable.
                    cdcNs.IsUnAvailable = !IsExCDC;
                    cdcName.IsUnAvailable = !IsExCDC;
                    dataNs.IsUnAvailable = !IsExData;
                    Nodes.Add(stVal);
                    Nodes.Add(q);
                    Nodes.Add(t);
                    Nodes.Add(subEna);
                    Nodes.Add(subVal);
                    Nodes.Add(subQ);
                    Nodes.Add(subID);
                    Nodes.Add(d);
                    Nodes.Add(dU);
                    Nodes.Add(cdcNs);
                    Nodes.Add(cdcName);
                    Nodes.Add(dataNs);
                    break;
                // Editions other than First insert blkEna and units after subID, which gives 14
                // entries in constructor order.
                default:
                    cdcNs.IsUnAvailable = !IsExCDC;
                    cdcName.IsUnAvailable = !IsExCDC;
                    dataNs.IsUnAvailable = !IsExData;
                    Nodes.Add(stVal);
                    Nodes.Add(q);
                    Nodes.Add(t);
                    Nodes.Add(subEna);
                    Nodes.Add(subVal);
                    Nodes.Add(subQ);
                    Nodes.Add(subID);
                    Nodes.Add(blkEna);
                    Nodes.Add(units);
                    Nodes.Add(d);
                    Nodes.Add(dU);
                    Nodes.Add(cdcNs);
                    Nodes.Add(cdcName);
                    Nodes.Add(dataNs);
                    break;
            }
        }

        public void Init()
        {
            InitNodes();
        }

        public override void UpdateEditionCurrentNode()
        {
            // Rebuilds from scratch, so moving back to First edition removes blkEna and units
            // again.
            InitNodes();
        }
    }
}
