/*
 * Builds the attribute tree of the INC data object. Besides the status attributes it holds control
 * bookkeeping (origin, ctlNum, stSeld), operate feedback with FC OR, and configuration with FC CF
 * such as ctlModel, sboTimeout, sboClass and the minVal, maxVal and stepSize settings. The
 * four-argument constructor creates all 27 attributes in one fixed order and then calls Init,
 * which runs InitNodes to fill Nodes. InitNodes picks the listed subset by Edition: First edition
 * lists 19 of them, and any other edition lists all 27. UpdateEditionCurrentNode reruns InitNodes
 * after an edition change, and every rebuild also refreshes the unavailable flags of the three EX
 * attributes.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;
using System.Windows;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850
{
    /// <summary>
    /// Класс CDC.INС
    /// </summary>
    public class INC : CDC
    {

        //Целое состояние клапана/выключателя
        public override tCDCEnum cdc => tCDCEnum.INC;

        /// <summary>
        /// origin is an Originator node with FC ST, and it is listed only for editions other than
        /// First.
        /// </summary>
        public Originator origin { get; set; }

        /// <summary>
        /// ctlNum is listed in every edition, and in First edition it heads the list because origin
        /// is left out there.
        /// </summary>
        public DA_INT8U ctlNum { get; set; }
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
        
        /// <summary>
        /// stSeld keeps FC ST, while opRcvd, opOk and tOpOk use FC OR. Of these four, every one
        /// except tOpOk is created with dchg set.
        /// </summary>
        public DA_BOOLEAN stSeld { get; set; }

        public DA_BOOLEAN opRcvd { get; set; }

        public DA_BOOLEAN opOk { get; set; }

        public DA_TimeStamp tOpOk { get; set; }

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
        /// Among the CF attributes, only ctlModel is built with the extra true argument. Every CF
        /// attribute, units included, is created with dchg set.
        /// </summary>
        public DA_CtlModels ctlModel { get; set; }

        public DA_INT32U sboTimeout { get; set; }

        public DA_SboClasses sboClass { get; set; }
        
        /// <summary>
        /// minVal and maxVal are signed INT32 like stVal, while stepSize, sboTimeout and
        /// operTimeout are unsigned INT32U.
        /// </summary>
        public DA_INT32 minVal { get; set; }
        
        public DA_INT32 maxVal { get; set; }
        
        public DA_INT32U stepSize { get; set; }
        
        public DA_INT32U operTimeout { get; set; }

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
        public INC(ModelNode parentNode, string name) : this(parentNode, name, false, false)
        {
        }

        public INC(ModelNode parentNode, string name, bool mandatory) : this(parentNode, name, mandatory, false)
        {
        }

        /// <summary>
        /// Attributes are created in exactly the order that the non-First branch of InitNodes lists
        /// them, from origin through dataNs.
        /// </summary>
        public INC(ModelNode parentNode, string name, bool mandatory, bool isExLN) : base(parentNode, name, mandatory)
        {
            origin = new Originator(this, TypeFunctionalConstrain.ST, "origin");
            ctlNum = new DA_INT8U(this, TypeFunctionalConstrain.ST, "ctlNum");
            // stVal gets dchg and q gets qchg. These two and t are built with the extra true
            // argument, while origin and ctlNum get neither a flag nor that argument.
            stVal = new DA_INT32(this, TypeFunctionalConstrain.ST, "stVal", true) { dchg = true };
            q = new DA_Quality(this, TypeFunctionalConstrain.ST, "q", true) { qchg = true };
            t = new DA_TimeStamp(this, TypeFunctionalConstrain.ST, "t", true);
            stSeld = new DA_BOOLEAN(this, TypeFunctionalConstrain.ST, "stSeld")
            {
                dchg = true
            };
            opRcvd = new DA_BOOLEAN(this, TypeFunctionalConstrain.OR, "opRcvd")
            {
                dchg = true
            };
            opOk = new DA_BOOLEAN(this, TypeFunctionalConstrain.OR, "opOk")
            {
                dchg = true
            };

            tOpOk = new DA_TimeStamp(this, TypeFunctionalConstrain.OR, "tOpOk");

            subEna = new DA_BOOLEAN(this, TypeFunctionalConstrain.SV, "subEna");
            subVal = new DA_INT32(this, TypeFunctionalConstrain.SV, "subVal");
            subQ = new DA_Quality(this, TypeFunctionalConstrain.SV, "subQ");
            subID = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.SV, "subID");
            blkEna = new DA_BOOLEAN(this, TypeFunctionalConstrain.BL, "blkEna");
            ctlModel =
                new DA_CtlModels(this, TypeFunctionalConstrain.CF, "ctlModel", true)
                {
                    dchg = true
                };

            sboTimeout = new DA_INT32U(this, TypeFunctionalConstrain.CF, "sboTimeout")
            {
                dchg = true
            };

            sboClass = new DA_SboClasses(this, TypeFunctionalConstrain.CF, "sboClass")
            {
                dchg = true
            };

            minVal = new DA_INT32(this, TypeFunctionalConstrain.CF, "minVal")
            {
                dchg = true
            };

            maxVal = new DA_INT32(this, TypeFunctionalConstrain.CF, "maxVal")
            {
                dchg = true
            };

            stepSize = new DA_INT32U(this, TypeFunctionalConstrain.CF, "stepSize")
            {
                dchg = true
            };

            operTimeout = new DA_INT32U(this, TypeFunctionalConstrain.CF, "operTimeout")
            {
                dchg = true
            };

            units = new Unit(this, TypeFunctionalConstrain.CF, "units")
            {
                dchg = true
            };

            d = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "d");
            dU = new DA_UNICODE_STRING(this, TypeFunctionalConstrain.DC, "dU");

            cdcNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcNs");
            cdcName = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcName");
            dataNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "dataNs", true);
            // Init is kept last because InitNodes dereferences cdcNs, cdcName and dataNs; an
            // earlier call would throw.
            Init();
        }

        public override void InitNodes()
        {
            // Clearing first means each call produces a fresh list instead of appending to the
            // previous one.
            Nodes.Clear();
            switch (Edition)
            {
                // First edition omits origin, opRcvd, opOk, tOpOk, blkEna, stepSize, operTimeout
                // and units, which leaves 19 entries starting at ctlNum.
                case EditionEnum.edition1:
                    // cdcNs and cdcName follow IsExCDC, and dataNs follows IsExData. All three
                    // stay listed and are only marked unavailable.
                    cdcNs.IsUnAvailable = !IsExCDC;
                    cdcName.IsUnAvailable = !IsExCDC;
                    dataNs.IsUnAvailable = !IsExData;
                    Nodes.Add(ctlNum);
                    Nodes.Add(stVal);
                    Nodes.Add(q);
                    Nodes.Add(t);
                    Nodes.Add(stSeld);
                    Nodes.Add(subEna);
                    Nodes.Add(subVal);
                    Nodes.Add(subQ);
                    Nodes.Add(subID);
                    Nodes.Add(ctlModel);
                    Nodes.Add(sboTimeout);
                    Nodes.Add(sboClass);
                    Nodes.Add(minVal);
                    Nodes.Add(maxVal);
                    Nodes.Add(d);
                    Nodes.Add(dU);
                    Nodes.Add(cdcNs);
                    Nodes.Add(cdcName);
                    Nodes.Add(dataNs);
                    break;
                // Any other edition lists all 27 attributes in constructor order, with origin
                // first.
                default:
                    cdcNs.IsUnAvailable = !IsExCDC;
                    cdcName.IsUnAvailable = !IsExCDC;
                    dataNs.IsUnAvailable = !IsExData;
                    Nodes.Add(origin);
                    Nodes.Add(ctlNum);
                    Nodes.Add(stVal);
                    Nodes.Add(q);
                    Nodes.Add(t);
                    Nodes.Add(stSeld);
                    Nodes.Add(opRcvd);
                    Nodes.Add(opOk);
                    Nodes.Add(tOpOk);
                    Nodes.Add(subEna);
                    Nodes.Add(subVal);
                    Nodes.Add(subQ);
                    Nodes.Add(subID);
                    Nodes.Add(blkEna);
                    Nodes.Add(ctlModel);
                    Nodes.Add(sboTimeout);
                    Nodes.Add(sboClass);
                    Nodes.Add(minVal);
                    Nodes.Add(maxVal);
                    Nodes.Add(stepSize);
                    Nodes.Add(operTimeout);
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

        /// <summary>
        /// Called after an edition change. Because InitNodes starts from Clear, switching back to
        /// First edition drops the eight extra entries again.
        /// </summary>
        public override void UpdateEditionCurrentNode()
        {
            InitNodes();
        }
    }
}
