/*
 * Builds the attribute tree of the SPS data object, whose stVal and subVal are booleans. The
 * four-argument constructor creates every attribute with its parent, functional constraint and
 * name, and then Init runs InitNodes to fill Nodes. InitNodes chooses the listed attributes by
 * Edition: First edition lists 12 entries without blkEna, and other editions list 13.
 * UpdateEditionCurrentNode reruns InitNodes after an edition change, which also re-applies the
 * IsExCDC and IsExData settings to the unavailable flags of the EX attributes.
 */
using System;
using Es.Devices.Common.Protocols.Iec61850.Scl2007;
using System.Windows;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850
{
    /// <summary>
    /// Класс CDC.SPS
    /// </summary>
    public class SinglePointStatus : CDC
    {

        //Single Point Status. Состояние для сигнала с одним состоянием сигнала. 
        public override tCDCEnum cdc => tCDCEnum.SPS;

        /// <summary>
        /// Значение состояния
        /// </summary>
        public DA_BOOLEAN stVal { get; set; }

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
        /// subVal is DA_BOOLEAN like stVal, so a substituted value matches the real one. subVal and
        /// its three sub siblings carry FC SV.
        /// </summary>
        public DA_BOOLEAN subVal { get; set; }

        public DA_Quality subQ { get; set; }

        public DA_VISIBLE_STRING subID { get; set; }

        /// <summary>
        /// Блокировка значения на последнем значении
        /// </summary>
        public DA_BOOLEAN blkEna { get; set; }

        /// <summary>
        /// d and dU both carry FC DC, and dU is the Unicode counterpart of d.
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
        public SinglePointStatus(ModelNode parentNode, string name) : this(parentNode, name, false, false)
        {
        }

        public SinglePointStatus(ModelNode parentNode, string name, bool mandatory) : this(parentNode, name, mandatory, false)
        {
        }

        public SinglePointStatus(ModelNode parentNode, string name, bool mandatory, bool isExLN) : base(parentNode, name, mandatory)
        {
            // stVal gets dchg and q gets qchg, while t has no trigger flag. These three and dataNs
            // are the only attributes built with the extra true argument.
            stVal = new DA_BOOLEAN(this, TypeFunctionalConstrain.ST, "stVal", true) { dchg = true };
            q = new DA_Quality(this, TypeFunctionalConstrain.ST, "q", true) { qchg = true };
            t = new DA_TimeStamp(this, TypeFunctionalConstrain.ST, "t", true);
            subEna = new DA_BOOLEAN(this, TypeFunctionalConstrain.SV, "subEna");
            subVal = new DA_BOOLEAN(this, TypeFunctionalConstrain.SV, "subVal");
            subQ = new DA_Quality(this, TypeFunctionalConstrain.SV, "subQ");
            subID = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.SV, "subID");
            blkEna = new DA_BOOLEAN(this, TypeFunctionalConstrain.BL, "blkEna");
            d = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "d");
            dU = new DA_UNICODE_STRING(this, TypeFunctionalConstrain.DC, "dU");

            cdcNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcNs");
            cdcName = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcName");
            dataNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "dataNs", true);
            // Init has to run after all assignments, because InitNodes dereferences cdcNs, cdcName
            // and dataNs and would throw on null.
            Init();
        }

        public override void InitNodes()
        {
            // Clear keeps a second call through UpdateEditionCurrentNode from duplicating entries.
            Nodes.Clear();
            switch (Edition)
            {
                // First edition yields 12 entries, which are all attributes except blkEna, with
                // the three EX attributes last.
                case EditionEnum.edition1:
                    // cdcNs and cdcName follow IsExCDC, and dataNs follows IsExData. They remain
                    // in the list either way and are only marked unavailable.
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
                // Any edition other than First, including ones added later to EditionEnum, falls
                // here and gets blkEna.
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
            // Rebuilds the whole list, so switching back to First edition removes blkEna again.
            InitNodes();
        }
    }
}
