/*
 * Builds the attribute tree of the DPS data object. The four-argument constructor creates every
 * attribute once, each bound to this object as parent with its functional constraint and name, and
 * then Init calls InitNodes to fill Nodes. InitNodes alone decides which attributes are listed and
 * in what order, and it branches on Edition: First edition gets 12 entries without blkEna, and any
 * other edition gets all 13. UpdateEditionCurrentNode reruns InitNodes so the list follows an
 * edition change, and each rebuild also refreshes the IsUnAvailable flags of the three EX
 * attributes from IsExCDC and IsExData.
 */
using System;
using Es.Devices.Common.Protocols.Iec61850.Scl2007;
using System.Windows;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850
{
    /// <summary>
    /// Класс CDC.DPS
    /// </summary>
    public class DoublePointStatus : CDC
    {

        //Double Point Status. Состояние для сигнала с двумя состояниями. 
        public override tCDCEnum cdc => tCDCEnum.DPS;

        /// <summary>
        /// Значение состояния
        /// </summary>
        public DA_Dbpos stVal { get; set; }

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
        /// subVal is typed DA_Dbpos like stVal, so a substituted value has the same form as the
        /// real one. subVal and the other three sub attributes all carry FC SV.
        /// </summary>
        public DA_Dbpos subVal { get; set; }

        public DA_Quality subQ { get; set; }

        public DA_VISIBLE_STRING subID { get; set; }

        /// <summary>
        /// Блокировка значения на последнем значении
        /// </summary>
        public DA_BOOLEAN blkEna { get; set; }

        /// <summary>
        /// Both description strings carry FC DC, and dU is the Unicode counterpart of d.
        /// </summary>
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
        public DoublePointStatus(ModelNode parentNode, string name) : this(parentNode, name, false, false)
        {
        }

        public DoublePointStatus(ModelNode parentNode, string name, bool mandatory) : this(parentNode, name, mandatory, false)
        {
        }

        public DoublePointStatus(ModelNode parentNode, string name, bool mandatory, bool isExLN) : base(parentNode, name, mandatory)
        {
            // Only stVal, q, t and dataNs are built with the extra true argument. Among the ST
            // attributes, stVal alone gets dchg, q alone gets qchg, and t gets no trigger flag.
            stVal = new DA_Dbpos(this, TypeFunctionalConstrain.ST, "stVal", true) { dchg = true };
            q = new DA_Quality(this, TypeFunctionalConstrain.ST, "q", true) { qchg = true };
            t = new DA_TimeStamp(this, TypeFunctionalConstrain.ST, "t", true);
            subEna = new DA_BOOLEAN(this, TypeFunctionalConstrain.SV, "subEna");
            subVal = new DA_Dbpos(this, TypeFunctionalConstrain.SV, "subVal");
            subQ = new DA_Quality(this, TypeFunctionalConstrain.SV, "subQ");
            subID = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.SV, "subID");
            blkEna = new DA_BOOLEAN(this, TypeFunctionalConstrain.BL, "blkEna");
            d = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "d");
            dU = new DA_UNICODE_STRING(this, TypeFunctionalConstrain.DC, "dU");

            cdcNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcNs");
            cdcName = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcName");
            dataNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "dataNs", true);
            // Init must stay last, because InitNodes dereferences cdcNs, cdcName and dataNs;
            // calling it before they are assigned would throw a NullReferenceException.
            Init();
        }

        public override void InitNodes()
        {
            // Clearing first keeps a repeated rebuild from UpdateEditionCurrentNode from adding
            // each attribute a second time.
            Nodes.Clear();
            switch (Edition)
            {
                case EditionEnum.edition1:
                    // cdcNs and cdcName follow IsExCDC, and dataNs follows IsExData. These nodes
                    // stay in the list either way and are only flagged as unavailable.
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
                // Same order as First edition, with blkEna inserted after subID, for 13 entries.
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
            // Rebuilds the whole list instead of patching it, so the edition-dependent blkEna
            // entry appears or disappears together with the refreshed EX flags.
            InitNodes();
        }
    }
}
