/*
 * Builds the tree of named data attributes for one controllable IEC 61850 data object whose stVal,
 * subVal, minVal and maxVal are INT32. The constructor first creates every child. Each plain
 * attribute gets a Name and usually a DataType, while origin and units are composite settings
 * objects that also receive the Encm3V5Model. It then reads the model's IEC 61850 edition and adds
 * either a shorter first-edition set or the full set to the inherited Nodes collection. Every
 * child stays reachable through its own property, whichever branch runs.
 */
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encm.Encm3V5.Model
{
    /// <summary>
    /// With DataContractSerializer, only members marked [DataMember] are written. None of the
    /// properties below carry it, so they are not serialized as members of this class.
    /// </summary>
    [DataContract]
    public class TIec61850ModelCDC_INC_Settings : TIec61850ModelCDC_NodeDO
    {
        /// <summary>
        /// A composite child rather than a plain attribute. It is built with the model and attached
        /// to Nodes only in the later-edition branch.
        /// </summary>
        public TIec61850ModelCDC_Originator_Settings origin { get; set; }
        public TIec61850ModelCDC_NodeDA ctlNum { get; set; }
        public TIec61850ModelCDC_NodeDA stVal { get; set; }
        public TIec61850ModelCDC_NodeDA q { get; set; }
        public TIec61850ModelCDC_NodeDA t { get; set; }
        public TIec61850ModelCDC_NodeDA stSeld { get; set; }
        public TIec61850ModelCDC_NodeDA opRcvd { get; set; }
        public TIec61850ModelCDC_NodeDA opOk { get; set; }
        public TIec61850ModelCDC_NodeDA tOpOk { get; set; }
        public TIec61850ModelCDC_NodeDA subEna { get; set; }
        public TIec61850ModelCDC_NodeDA subVal { get; set; }
        public TIec61850ModelCDC_NodeDA subQ { get; set; }
        public TIec61850ModelCDC_NodeDA subID { get; set; }
        public TIec61850ModelCDC_NodeDA blkEna { get; set; }
        public TIec61850ModelCDC_NodeDA ctlModel { get; set; }
        public TIec61850ModelCDC_NodeDA sboTimeout { get; set; }
        public TIec61850ModelCDC_NodeDA sboClass { get; set; }
        public TIec61850ModelCDC_NodeDA minVal { get; set; }
        public TIec61850ModelCDC_NodeDA maxVal { get; set; }
        public TIec61850ModelCDC_NodeDA stepSize { get; set; }
        public TIec61850ModelCDC_NodeDA operTimeout { get; set; }
        /// <summary>
        /// Also a composite built from the model. Like origin, it joins Nodes only when the edition
        /// is not Edition 1.
        /// </summary>
        public TIec61850ModelCDC_Unit_Settings units { get; set; }
        public TIec61850ModelCDC_NodeDA d { get; set; }
        public TIec61850ModelCDC_NodeDA dU { get; set; }
        public TIec61850ModelCDC_NodeDA cdcNs { get; set; }
        public TIec61850ModelCDC_NodeDA cdcName { get; set; }
        public TIec61850ModelCDC_NodeDA dataNs { get; set; }

        /// <summary>
        /// Reads model.Iec61850.Standart, so model and model.Iec61850 must be non-null or a
        /// NullReferenceException is thrown. Standart itself may be null, and that case is handled
        /// below.
        /// </summary>
        public TIec61850ModelCDC_INC_Settings(Encm3V5Model model)
        {
            // Composite children receive the model as well, and their own contents are set by
            // their own constructors. The plain attributes that follow need only a Name and a
            // DataType.
            origin = new TIec61850ModelCDC_Originator_Settings(model) { Name = "origin" };
            ctlNum = new TIec61850ModelCDC_NodeDA() { Name = "ctlNum", DataType = TIec61850ModelCDC_DataTypeEnum.INT8U };
            stVal = new TIec61850ModelCDC_NodeDA() { Name = "stVal", DataType = TIec61850ModelCDC_DataTypeEnum.INT32 };
            // q, t, subQ and tOpOk get no DataType here, so they keep whatever default
            // TIec61850ModelCDC_NodeDA gives them.
            q = new TIec61850ModelCDC_NodeDA() { Name = "q" };
            t = new TIec61850ModelCDC_NodeDA() { Name = "t" };
            stSeld = new TIec61850ModelCDC_NodeDA() { Name = "stSeld", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };
            subEna = new TIec61850ModelCDC_NodeDA() { Name = "subEna", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };
            subVal = new TIec61850ModelCDC_NodeDA() { Name = "subVal", DataType = TIec61850ModelCDC_DataTypeEnum.INT32 };
            subQ = new TIec61850ModelCDC_NodeDA() { Name = "subQ" };
            subID = new TIec61850ModelCDC_NodeDA() { Name = "subID", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            ctlModel = new TIec61850ModelCDC_NodeDA() { Name = "ctlModel", DataType = TIec61850ModelCDC_DataTypeEnum.ENUMERATED };
            sboTimeout = new TIec61850ModelCDC_NodeDA() { Name = "sboTimeout", DataType = TIec61850ModelCDC_DataTypeEnum.INT32U };
            sboClass = new TIec61850ModelCDC_NodeDA() { Name = "sboClass", DataType = TIec61850ModelCDC_DataTypeEnum.ENUMERATED };
            minVal = new TIec61850ModelCDC_NodeDA() { Name = "minVal", DataType = TIec61850ModelCDC_DataTypeEnum.INT32 };
            maxVal = new TIec61850ModelCDC_NodeDA() { Name = "maxVal", DataType = TIec61850ModelCDC_DataTypeEnum.INT32 };
            stepSize = new TIec61850ModelCDC_NodeDA() { Name = "stepSize", DataType = TIec61850ModelCDC_DataTypeEnum.INT32U };
            d = new TIec61850ModelCDC_NodeDA() { Name = "d", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            dU = new TIec61850ModelCDC_NodeDA() { Name = "dU", DataType = TIec61850ModelCDC_DataTypeEnum.UNICODE_STRING };
            cdcNs = new TIec61850ModelCDC_NodeDA() { Name = "cdcNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            cdcName = new TIec61850ModelCDC_NodeDA() { Name = "cdcName", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            dataNs = new TIec61850ModelCDC_NodeDA() { Name = "dataNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            opRcvd = new TIec61850ModelCDC_NodeDA() { Name = "opRcvd", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };
            opOk = new TIec61850ModelCDC_NodeDA() { Name = "opOk", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };
            tOpOk = new TIec61850ModelCDC_NodeDA() { Name = "tOpOk" };
            blkEna = new TIec61850ModelCDC_NodeDA() { Name = "blkEna", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };
            operTimeout = new TIec61850ModelCDC_NodeDA() { Name = "operTimeout", DataType = TIec61850ModelCDC_DataTypeEnum.INT32U };
            units = new TIec61850ModelCDC_Unit_Settings(model) { Name = "units" };

            // A null Standart is treated the same as Edition 1. Any other edition value takes the
            // else branch, so an added edition member gets the full attribute list with no change
            // here.
            if (model.Iec61850.Standart == null || model.Iec61850.Standart.Edition == Iec61850EditionEnum.Edition_1)
            {
                // First-edition set of 19 children. origin, opRcvd, opOk, tOpOk, blkEna, stepSize,
                // operTimeout and units are still constructed above but are not added to Nodes in
                // this branch.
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
            }
            else
            {
                // Later-edition set of 27 children, one per property. It starts with origin, puts
                // opRcvd, opOk and tOpOk after stSeld, and places blkEna before ctlModel. Moving
                // an Add changes the order in which the children are added.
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
                // stepSize and operTimeout follow maxVal and come before units. This branch is the
                // only place these three enter Nodes.
                Nodes.Add(stepSize);
                Nodes.Add(operTimeout);

                Nodes.Add(units);

                Nodes.Add(d);
                Nodes.Add(dU);
                Nodes.Add(cdcNs);
                Nodes.Add(cdcName);
                Nodes.Add(dataNs);
            }

        }
    }
}
