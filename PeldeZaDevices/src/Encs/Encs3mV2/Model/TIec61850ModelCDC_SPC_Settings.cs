/*
 * Builds the settings tree for a data object with a boolean state: stVal and subVal are BOOLEAN,
 * and a nested pulseConfig sub-object takes the place of numeric limits. Alongside the tree it
 * holds three plain serialized values: two signal-table row indexes and a delay. The constructor
 * creates all descriptors, then picks an edition from the model's IEC 61850 settings. It appends
 * either the edition 1 selection or the later-edition selection to the inherited Nodes collection.
 */
namespace PeldeZa.Devices.Encs.Encs3mV2.Model
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Of the properties declared here, only ValueIndex, Value2Index and TimeConfirmed carry
    /// [DataMember], so DataContractSerializer writes those three and none of the descriptor
    /// properties. The constructor does not set them, so they start at 0. The indexes are ushort,
    /// giving 0 to 65535. TimeConfirmed is uint milliseconds, capping it at 4,294,967,295 ms, about
    /// 49.7 days.
    /// </summary>
    [DataContract]
    public class TIec61850ModelCDC_SPC_Settings : TIec61850ModelCDC_NodeDO
    {
        /// <summary> Индекс строки таблицы сигналов </summary>
        [DataMember]
        public ushort ValueIndex { get; set; }

        /// <summary> Индекс строки таблицы сигналов </summary>
        [DataMember]
        public ushort Value2Index { get; set; }

        /// <summary> Задержка сигнала по времени, мс </summary>
        [DataMember]
        public uint TimeConfirmed { get; set; }

        /// <summary>
        /// Originator sub-object built from the model. It is appended only in the later-edition
        /// branch, where it heads the list.
        /// </summary>
        public TIec61850ModelCDC_Originator_Settings origin { get; set; }

        public TIec61850ModelCDC_NodeDA ctlNum { get; set; }

        /// <summary>
        /// Typed BOOLEAN, and subVal uses the same type, so a substituted value matches the state
        /// it replaces.
        /// </summary>
        public TIec61850ModelCDC_NodeDA stVal { get; set; }

        /// <summary>
        /// Named q and left without a DataType, as are t, subQ and tOpOk.
        /// </summary>
        public TIec61850ModelCDC_NodeDA Quality { get; set; }

        public TIec61850ModelCDC_NodeDA Timestamp { get; set; }

        public TIec61850ModelCDC_NodeDA stSeld { get; set; }

        public TIec61850ModelCDC_NodeDA OperationReceived { get; set; }

        public TIec61850ModelCDC_NodeDA OperationOk { get; set; }

        public TIec61850ModelCDC_NodeDA OperationOkTimestamp { get; set; }

        public TIec61850ModelCDC_NodeDA subEna { get; set; }

        public TIec61850ModelCDC_NodeDA subVal { get; set; }

        public TIec61850ModelCDC_NodeDA subQ { get; set; }

        public TIec61850ModelCDC_NodeDA subID { get; set; }

        public TIec61850ModelCDC_NodeDA BlockEnabled { get; set; }

        /// <summary>
        /// pulseConfig sub-object built from the model. Unlike origin, it is appended for every
        /// edition: after subID in Ed1 and after blkEna otherwise.
        /// </summary>
        public TIec61850ModelCDC_PulseConfig_Settings pulseConfig { get; set; }

        public TIec61850ModelCDC_NodeDA ctlModel { get; set; }

        public TIec61850ModelCDC_NodeDA sboTimeout { get; set; }

        public TIec61850ModelCDC_NodeDA sboClass { get; set; }

        public TIec61850ModelCDC_NodeDA operTimeout { get; set; }

        public TIec61850ModelCDC_NodeDA Description { get; set; }

        public TIec61850ModelCDC_NodeDA DescriptionUnicode { get; set; }

        public TIec61850ModelCDC_NodeDA CdcNamespace { get; set; }

        public TIec61850ModelCDC_NodeDA cdcName { get; set; }

        public TIec61850ModelCDC_NodeDA dataNs { get; set; }

        /// <summary>
        /// Every descriptor property is built unconditionally, so all of them are non-null under
        /// every edition. Only membership in Nodes depends on the edition.
        /// </summary>
        public TIec61850ModelCDC_SPC_Settings(Encs3mV2Model model)
        {
            origin = new TIec61850ModelCDC_Originator_Settings(model) { Name = "origin" };

            ctlNum = new TIec61850ModelCDC_NodeDA() { Name = "ctlNum", DataType = TIec61850ModelCDC_DataTypeEnum.INT8U };

            stVal = new TIec61850ModelCDC_NodeDA() { Name = "stVal", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };

            Quality = new TIec61850ModelCDC_NodeDA() { Name = "q" };
            
            Timestamp = new TIec61850ModelCDC_NodeDA() { Name = "t" };

            stSeld = new TIec61850ModelCDC_NodeDA() { Name = "stSeld", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };

            subEna = new TIec61850ModelCDC_NodeDA() { Name = "subEna", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };

            subVal = new TIec61850ModelCDC_NodeDA() { Name = "subVal", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };

            subQ = new TIec61850ModelCDC_NodeDA() { Name = "subQ" };

            subID = new TIec61850ModelCDC_NodeDA() { Name = "subID", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };

            pulseConfig = new TIec61850ModelCDC_PulseConfig_Settings(model) { Name = "pulseConfig" };

            ctlModel = new TIec61850ModelCDC_NodeDA() { Name = "ctlModel", DataType = TIec61850ModelCDC_DataTypeEnum.ENUMERATED };

            sboTimeout = new TIec61850ModelCDC_NodeDA() { Name = "sboTimeout", DataType = TIec61850ModelCDC_DataTypeEnum.INT32U };

            sboClass = new TIec61850ModelCDC_NodeDA() { Name = "sboClass", DataType = TIec61850ModelCDC_DataTypeEnum.ENUMERATED };

            Description = new TIec61850ModelCDC_NodeDA() { Name = "d", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };

            DescriptionUnicode = new TIec61850ModelCDC_NodeDA() { Name = "dU", DataType = TIec61850ModelCDC_DataTypeEnum.UNICODE_STRING };

            CdcNamespace = new TIec61850ModelCDC_NodeDA() { Name = "cdcNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };

            cdcName = new TIec61850ModelCDC_NodeDA() { Name = "cdcName", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };

            dataNs = new TIec61850ModelCDC_NodeDA() { Name = "dataNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };

            OperationReceived = new TIec61850ModelCDC_NodeDA() { Name = "opRcvd", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };

            OperationOk = new TIec61850ModelCDC_NodeDA() { Name = "opOk", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };

            OperationOkTimestamp = new TIec61850ModelCDC_NodeDA() { Name = "tOpOk" };

            BlockEnabled = new TIec61850ModelCDC_NodeDA() { Name = "blkEna", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };

            operTimeout = new TIec61850ModelCDC_NodeDA() { Name = "operTimeout", DataType = TIec61850ModelCDC_DataTypeEnum.INT32U };

            // A null Standart is handled as Ed1, and model.Iec61850 must exist because it is
            // dereferenced here. Ed1 gives 18 children and any other edition gives 24. The extra
            // six are origin, opRcvd, opOk, tOpOk, blkEna and operTimeout.
            if (model.Iec61850.Standart == null || model.Iec61850.Standart.Edition == TIec61850ModelCDC_Edition.Ed1)
            {
                Nodes.Add(ctlNum);
                Nodes.Add(stVal);
                Nodes.Add(Quality);
                Nodes.Add(Timestamp);
                Nodes.Add(stSeld);
                Nodes.Add(subEna);
                Nodes.Add(subVal);
                Nodes.Add(subQ);
                Nodes.Add(subID);
                Nodes.Add(pulseConfig);
                Nodes.Add(ctlModel);
                Nodes.Add(sboTimeout);
                Nodes.Add(sboClass);
                Nodes.Add(Description);
                Nodes.Add(DescriptionUnicode);
                Nodes.Add(CdcNamespace);
                Nodes.Add(cdcName);
                Nodes.Add(dataNs);
            }
            else
            {
                // In the later-edition order, origin comes first and the three operation
                // attributes sit right after stSeld. blkEna comes before pulseConfig, and
                // operTimeout comes before d.
                Nodes.Add(origin);
                Nodes.Add(ctlNum);
                Nodes.Add(stVal);
                Nodes.Add(Quality);
                Nodes.Add(Timestamp);
                Nodes.Add(stSeld);
                Nodes.Add(OperationReceived);
                Nodes.Add(OperationOk);
                Nodes.Add(OperationOkTimestamp);
                Nodes.Add(subEna);
                Nodes.Add(subVal);
                Nodes.Add(subQ);
                Nodes.Add(subID);
                Nodes.Add(BlockEnabled);
                Nodes.Add(pulseConfig);
                Nodes.Add(ctlModel);
                Nodes.Add(sboTimeout);
                Nodes.Add(sboClass);
                Nodes.Add(operTimeout);
                Nodes.Add(Description);
                Nodes.Add(DescriptionUnicode);
                Nodes.Add(CdcNamespace);
                Nodes.Add(cdcName);
                Nodes.Add(dataNs);
            }
        }
    }
}
