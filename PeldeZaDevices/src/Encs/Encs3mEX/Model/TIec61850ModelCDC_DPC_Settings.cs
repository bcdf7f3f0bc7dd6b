/*
 * Builds the child data-attribute tree for a DPC data object and also holds five plain
 * configuration values. Those five are the only members of the class marked DataMember, so they
 * are what DataContract serialization writes. The constructor never sets them, so they start as
 * null strings and zeros. The constructor builds all 24 node children. A null Standart or
 * Edition_1 adds 18 to Nodes; any other edition adds all 24, in an order that places origin first.
 */
namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    [System.Runtime.Serialization.DataContractAttribute()]
    public class TIec61850ModelCDC_DPC_Settings : TIec61850ModelCDC_NodeDO
    {
        /// <summary>
        /// These two strings are null until assigned, because the constructor does not touch them.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string InterlockingLnName { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SwitchingLnName { get; set; }

        /// <summary>
        /// ValueIndex and Value2Index are ushort, so they are limited to 0 through 65535. Like
        /// TimeConfirmed, they start at zero.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ushort ValueIndex { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public ushort Value2Index { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public uint TimeConfirmed { get; set; }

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

        /// <summary>
        /// model and model.Iec61850 must be non-null for the edition check. model is passed on to
        /// origin and pulseConfig.
        /// </summary>
        public TIec61850ModelCDC_DPC_Settings(Encs3mEXModel model)
        {
            origin = new TIec61850ModelCDC_Originator_Settings(model) { Name = "origin" };
            ctlNum = new TIec61850ModelCDC_NodeDA() { Name = "ctlNum", DataType = TIec61850ModelCDC_DataTypeEnum.INT8U };
            // stVal, subVal, subQ and subID get no DataType here, whereas subID is a
            // VISIBLE_STRING in the APC and BSC trees.
            stVal = new TIec61850ModelCDC_NodeDA() { Name = "stVal" };
            q = new TIec61850ModelCDC_NodeDA() { Name = "q" };
            t = new TIec61850ModelCDC_NodeDA() { Name = "t" };
            stSeld = new TIec61850ModelCDC_NodeDA() { Name = "stSeld", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };
            subEna = new TIec61850ModelCDC_NodeDA() { Name = "subEna", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };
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
            // opRcvd, opOk, tOpOk, blkEna and operTimeout, together with origin, are the six
            // children used only by the later-edition list.
            opRcvd = new TIec61850ModelCDC_NodeDA() { Name = "opRcvd", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };
            opOk = new TIec61850ModelCDC_NodeDA() { Name = "opOk", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };
            tOpOk = new TIec61850ModelCDC_NodeDA() { Name = "tOpOk" };
            blkEna = new TIec61850ModelCDC_NodeDA() { Name = "blkEna", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };
            operTimeout = new TIec61850ModelCDC_NodeDA() { Name = "operTimeout", DataType = TIec61850ModelCDC_DataTypeEnum.INT32U };

            // A null Standart falls into the Edition_1 layout. Any Edition value other than
            // Edition_1 goes to the else branch.
            if ((model.Iec61850.Standart == null) || (model.Iec61850.Standart.Edition == Iec61850EditionEnum.Edition_1))
            {
                // The Edition 1 layout is ctlNum, stVal, q and t, then select, substitution,
                // pulseConfig and control settings, then the five strings. origin and the
                // operation and blocking attributes are left out.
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
                // Every child is added here. Add order fixes each child's position in Nodes:
                // origin first, the three operation flags after stSeld, blkEna after subID, and
                // operTimeout after sboClass.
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
