/*
 * Describes a DPC control object of the Encs3mV2 IEC 61850 model. Five [DataMember] properties
 * carry values that go through data-contract serialization, and the constructor builds the
 * attribute children. As in the APC and BSC settings types, every child is created up front, and
 * the model's standard edition decides which of them enter the inherited Nodes collection, in call
 * order. A missing standard is handled as Edition 1, which yields 18 children; Edition 2 yields
 * 24.
 */
using System;
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encs.Encs3mV2.Model
{
    [DataContract()]
    public class TIec61850ModelCDC_DPC_Settings : TIec61850ModelCDC_NodeDO
    {
        /// <summary>
        /// InterlockingLnName and SwitchingLnName are plain strings with no initializer, so they
        /// stay null until set. The constructor does not read them.
        /// </summary>
        [DataMember()]
        public string InterlockingLnName { get; set; }

        [DataMember()]
        public string SwitchingLnName { get; set; }

        /// <summary>
        /// ValueIndex and Value2Index are ushort, so each ranges from 0 to 65535 and starts at 0.
        /// Nothing in this class ties them to the child nodes.
        /// </summary>
        [DataMember()]
        public ushort ValueIndex { get; set; }

        [DataMember()]
        public ushort Value2Index { get; set; }

        /// <summary>
        /// TimeConfirmed is an unsigned 32-bit value (0 to 4294967295) that starts at 0. This class
        /// fixes no unit for it.
        /// </summary>
        [DataMember()]
        public UInt32 TimeConfirmed { get; set; }

        #region CDC Settings
        /// <summary>
        /// The child properties below carry no [DataMember], so unlike the five members above they
        /// are not serialized under their own names by a data-contract serializer.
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

        /// <summary>
        /// pulseConfig is one of two composite children here, the other being origin, and both take
        /// the model. pulseConfig is added in both layouts, just before ctlModel.
        /// </summary>
        public TIec61850ModelCDC_PulseConfig_Settings pulseConfig { get; set; }
        public TIec61850ModelCDC_NodeDA ctlModel { get; set; }

        public TIec61850ModelCDC_NodeDA sboTimeout { get; set; }

        public TIec61850ModelCDC_NodeDA sboClass { get; set; }

        public TIec61850ModelCDC_NodeDA operTimeout { get; set; }

        public TIec61850ModelCDC_NodeDA d { get; set; }

        public TIec61850ModelCDC_NodeDA dU { get; set; }

        public TIec61850ModelCDC_NodeDA cdcNs { get; set; }

        public TIec61850ModelCDC_NodeDA cdcName { get; set; }

        public TIec61850ModelCDC_NodeDA dataNs { get; set; }
        #endregion

        /// <summary>
        /// model and model.Iec61850 must be non-null, since the edition test dereferences both. All
        /// children are assigned before the branch, so each property is non-null afterwards.
        /// </summary>
        public TIec61850ModelCDC_DPC_Settings(Encs3mV2Model model)
        {
            origin = new TIec61850ModelCDC_Originator_Settings(model) { Name = "origin" };
            ctlNum = new TIec61850ModelCDC_NodeDA() { Name = "ctlNum", DataType = TIec61850ModelCDC_DataTypeEnum.INT8U };
            stVal = new TIec61850ModelCDC_NodeDA() { Name = "stVal" };
            q = new TIec61850ModelCDC_NodeDA() { Name = "q" };
            t = new TIec61850ModelCDC_NodeDA() { Name = "t" };
            stSeld = new TIec61850ModelCDC_NodeDA() { Name = "stSeld", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };

            subEna = new TIec61850ModelCDC_NodeDA() { Name = "subEna", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };
            // stVal and subVal are plain nodes with no DataType set here, so they keep the NodeDA
            // default.
            subVal = new TIec61850ModelCDC_NodeDA() { Name = "subVal" };
            subQ = new TIec61850ModelCDC_NodeDA() { Name = "subQ" };
            subID = new TIec61850ModelCDC_NodeDA() { Name = "subID" };

            pulseConfig = new TIec61850ModelCDC_PulseConfig_Settings(model) { Name = "pulseConfig" };
            ctlModel = new TIec61850ModelCDC_NodeDA() { Name = "ctlModel", DataType = TIec61850ModelCDC_DataTypeEnum.ENUMERATED };
            sboTimeout = new TIec61850ModelCDC_NodeDA() { Name = "sboTimeout", DataType = TIec61850ModelCDC_DataTypeEnum.INT32U };
            sboClass = new TIec61850ModelCDC_NodeDA() { Name = "sboClass", DataType = TIec61850ModelCDC_DataTypeEnum.ENUMERATED };

            d = new TIec61850ModelCDC_NodeDA() { Name = "d", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            dU = new TIec61850ModelCDC_NodeDA() { Name = "dU", DataType = TIec61850ModelCDC_DataTypeEnum.UNICODE_STRING };

            cdcNs = new TIec61850ModelCDC_NodeDA() { Name = "cdcNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };

            cdcName = new TIec61850ModelCDC_NodeDA() { Name = "cdcName", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };

            dataNs = new TIec61850ModelCDC_NodeDA() { Name = "dataNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };

            // Для Edition 2
            opRcvd = new TIec61850ModelCDC_NodeDA() { Name = "opRcvd", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };
            // These five, plus origin, enter Nodes only in the Edition 2 branch, though they are
            // constructed for every edition.
            opOk = new TIec61850ModelCDC_NodeDA() { Name = "opOk", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };
            tOpOk = new TIec61850ModelCDC_NodeDA() { Name = "tOpOk" };
            blkEna = new TIec61850ModelCDC_NodeDA() { Name = "blkEna", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };
            operTimeout = new TIec61850ModelCDC_NodeDA() { Name = "operTimeout", DataType = TIec61850ModelCDC_DataTypeEnum.INT32U };
            // A null Standart or Ed1 gives the 18-child layout, which has no origin, opRcvd, opOk,
            // tOpOk, blkEna or operTimeout.
            if (model.Iec61850.Standart == null || model.Iec61850.Standart.Edition == E61850EditionEnum.Ed1)
            {
                Nodes.Add(ctlNum);
                Nodes.Add(stVal);
                Nodes.Add(q);
                Nodes.Add(t);
                Nodes.Add(stSeld);
                Nodes.Add(subEna);
                Nodes.Add(subVal);
                Nodes.Add(subQ);
                Nodes.Add(subID);
                Nodes.Add(pulseConfig);
                Nodes.Add(ctlModel);
                Nodes.Add(sboTimeout);
                Nodes.Add(sboClass);
                Nodes.Add(d);
                Nodes.Add(dU);
                Nodes.Add(cdcNs);
                Nodes.Add(cdcName);
                Nodes.Add(dataNs);
            }
            else
            {
                // Edition 2 order: origin first, then the Ed1 sequence with opRcvd, opOk and tOpOk
                // after stSeld, blkEna after subID, and operTimeout after sboClass.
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
                Nodes.Add(pulseConfig);
                Nodes.Add(ctlModel);
                Nodes.Add(sboTimeout);
                Nodes.Add(sboClass);
                // operTimeout sits between sboClass and the descriptive strings, which end both
                // layouts in the same order.
                Nodes.Add(operTimeout);
                Nodes.Add(d);
                Nodes.Add(dU);
                Nodes.Add(cdcNs);
                Nodes.Add(cdcName);
                Nodes.Add(dataNs);
            }
        }
    }
}
