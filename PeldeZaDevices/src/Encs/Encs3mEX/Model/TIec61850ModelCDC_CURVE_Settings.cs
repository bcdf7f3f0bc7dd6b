/*
 * Builds the fixed child tree of a CURVE settings data object, made only of data attributes with
 * no composite children. The constructor creates three parallel groups of seven attributes, one
 * group for each of the SP, SG and SE prefixes. Each group is a setCharact of ENUMERATED type
 * followed by setParA to setParF of FLOAT32, and five string attributes come after the groups. All
 * twenty-six are added to the inherited Nodes collection, with the groups in SP, SG, SE order.
 * Unlike the Point and RangeConfig settings, the child set here is the same for every model.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    [DataContract]
    public class TIec61850ModelCDC_CURVE_Settings : TIec61850ModelCDC_NodeDO
    {
        /// <summary>
        /// The SP group is a characteristic selector plus six curve parameters. The same seven
        /// Names recur in the SG and SE groups, so Name alone does not identify a child; the
        /// property that holds it does.
        /// </summary>
        public TIec61850ModelCDC_NodeDA SP_setCharact { get; set; }
        public TIec61850ModelCDC_NodeDA SP_setParA { get; set; }
        public TIec61850ModelCDC_NodeDA SP_setParB { get; set; }
        public TIec61850ModelCDC_NodeDA SP_setParC { get; set; }
        public TIec61850ModelCDC_NodeDA SP_setParD { get; set; }  
        public TIec61850ModelCDC_NodeDA SP_setParE { get; set; }
        public TIec61850ModelCDC_NodeDA SP_setParF { get; set; }
        
        /// <summary>
        /// The SG group is built and added after the SP group, with the same Names and data types.
        /// </summary>
        public TIec61850ModelCDC_NodeDA SG_setCharact { get; set; }
        public TIec61850ModelCDC_NodeDA SG_setParA { get; set; }
        public TIec61850ModelCDC_NodeDA SG_setParB { get; set; }
        public TIec61850ModelCDC_NodeDA SG_setParC { get; set; }
        public TIec61850ModelCDC_NodeDA SG_setParD { get; set; }  
        public TIec61850ModelCDC_NodeDA SG_setParE { get; set; }
        public TIec61850ModelCDC_NodeDA SG_setParF { get; set; }
        
        /// <summary>
        /// The SE group is the third and last curve group. It is followed by the five descriptive
        /// string attributes d, dU, cdcNs, cdcName and dataNs.
        /// </summary>
        public TIec61850ModelCDC_NodeDA SE_setCharact { get; set; }
        public TIec61850ModelCDC_NodeDA SE_setParA { get; set; }
        public TIec61850ModelCDC_NodeDA SE_setParB { get; set; }
        public TIec61850ModelCDC_NodeDA SE_setParC { get; set; }
        public TIec61850ModelCDC_NodeDA SE_setParD { get; set; }  
        public TIec61850ModelCDC_NodeDA SE_setParE { get; set; }
        public TIec61850ModelCDC_NodeDA SE_setParF { get; set; }
        public TIec61850ModelCDC_NodeDA d { get; set; }
        public TIec61850ModelCDC_NodeDA dU { get; set; }
        public TIec61850ModelCDC_NodeDA cdcNs { get; set; }
        public TIec61850ModelCDC_NodeDA cdcName { get; set; }
        public TIec61850ModelCDC_NodeDA dataNs { get; set; }

        public TIec61850ModelCDC_CURVE_Settings(Encs3mEXModel model)
        {
            
            // Only the three setCharact attributes are ENUMERATED; every setPar attribute in all
            // groups is FLOAT32. Changing one parameter's type in one group alone would leave the
            // three groups with different shapes.
            SP_setCharact = new TIec61850ModelCDC_NodeDA
            {
                Name = "setCharact",
                DataType = TIec61850ModelCDC_DataTypeEnum.ENUMERATED,
            };
            SP_setParA = new TIec61850ModelCDC_NodeDA
            {
                Name = "setParA",
                DataType = TIec61850ModelCDC_DataTypeEnum.FLOAT32,
            };
            SP_setParB = new TIec61850ModelCDC_NodeDA
            {
                Name = "setParB",
                DataType = TIec61850ModelCDC_DataTypeEnum.FLOAT32,
            };
            SP_setParC = new TIec61850ModelCDC_NodeDA
            {
                Name = "setParC",
                DataType = TIec61850ModelCDC_DataTypeEnum.FLOAT32,
            };
            SP_setParD = new TIec61850ModelCDC_NodeDA
            {
                Name = "setParD",
                DataType = TIec61850ModelCDC_DataTypeEnum.FLOAT32,
            };
            SP_setParE = new TIec61850ModelCDC_NodeDA
            {
                Name = "setParE",
                DataType = TIec61850ModelCDC_DataTypeEnum.FLOAT32,
            };
            SP_setParF = new TIec61850ModelCDC_NodeDA
            {
                Name = "setParF",
                DataType = TIec61850ModelCDC_DataTypeEnum.FLOAT32,
            };
            // The SG attributes repeat the SP definitions one for one. Each is a new NodeDA
            // instance, so no attribute object is shared between groups.
            SG_setCharact = new TIec61850ModelCDC_NodeDA
            {
                Name = "setCharact",
                DataType = TIec61850ModelCDC_DataTypeEnum.ENUMERATED,
            };
            SG_setParA = new TIec61850ModelCDC_NodeDA
            {
                Name = "setParA",
                DataType = TIec61850ModelCDC_DataTypeEnum.FLOAT32,
            };
            SG_setParB = new TIec61850ModelCDC_NodeDA
            {
                Name = "setParB",
                DataType = TIec61850ModelCDC_DataTypeEnum.FLOAT32,
            };
            SG_setParC = new TIec61850ModelCDC_NodeDA
            {
                Name = "setParC",
                DataType = TIec61850ModelCDC_DataTypeEnum.FLOAT32,
            };
            SG_setParD = new TIec61850ModelCDC_NodeDA
            {
                Name = "setParD",
                DataType = TIec61850ModelCDC_DataTypeEnum.FLOAT32,
            };
            SG_setParE = new TIec61850ModelCDC_NodeDA
            {
                Name = "setParE",
                DataType = TIec61850ModelCDC_DataTypeEnum.FLOAT32,
            };
            SG_setParF = new TIec61850ModelCDC_NodeDA
            {
                Name = "setParF",
                DataType = TIec61850ModelCDC_DataTypeEnum.FLOAT32,
            };
            // The SE attributes are again new instances, with the same Names and types as SP and
            // SG.
            SE_setCharact = new TIec61850ModelCDC_NodeDA
            {
                Name = "setCharact",
                DataType = TIec61850ModelCDC_DataTypeEnum.ENUMERATED,
            };
            SE_setParA = new TIec61850ModelCDC_NodeDA
            {
                Name = "setParA",
                DataType = TIec61850ModelCDC_DataTypeEnum.FLOAT32,
            };
            SE_setParB = new TIec61850ModelCDC_NodeDA
            {
                Name = "setParB",
                DataType = TIec61850ModelCDC_DataTypeEnum.FLOAT32,
            };
            SE_setParC = new TIec61850ModelCDC_NodeDA
            {
                Name = "setParC",
                DataType = TIec61850ModelCDC_DataTypeEnum.FLOAT32,
            };
            SE_setParD = new TIec61850ModelCDC_NodeDA
            {
                Name = "setParD",
                DataType = TIec61850ModelCDC_DataTypeEnum.FLOAT32,
            };
            SE_setParE = new TIec61850ModelCDC_NodeDA
            {
                Name = "setParE",
                DataType = TIec61850ModelCDC_DataTypeEnum.FLOAT32,
            };
            SE_setParF = new TIec61850ModelCDC_NodeDA
            {
                Name = "setParF",
                DataType = TIec61850ModelCDC_DataTypeEnum.FLOAT32,
            };
            // These descriptive attributes match those of the ASG settings in form: dU is
            // UNICODE_STRING and the other four are VISIBLE_STRING.
            d = new TIec61850ModelCDC_NodeDA
            {
                Name = "d",
                DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING,
            };
            dU = new TIec61850ModelCDC_NodeDA
            {
                Name = "dU",
                DataType = TIec61850ModelCDC_DataTypeEnum.UNICODE_STRING,
            };
            cdcNs = new TIec61850ModelCDC_NodeDA
            {
                Name = "cdcNs",
                DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING,
            };
            cdcName = new TIec61850ModelCDC_NodeDA
            {
                Name = "cdcName",
                DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING,
            };
            dataNs = new TIec61850ModelCDC_NodeDA
            {
                Name = "dataNs",
                DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING,
            };

            // The add order fixes positions in Nodes. SP attributes come first, then SG, then SE,
            // each group as setCharact and then setParA to setParF, followed by the five string
            // attributes. Example, counting from the first child this constructor adds: index 0 is
            // SP setCharact, index 7 is SG setCharact, index 14 is SE setCharact, and indices 21
            // to 25 hold d, dU, cdcNs, cdcName and dataNs.
            Nodes.Add(SP_setCharact);
            Nodes.Add(SP_setParA);
            Nodes.Add(SP_setParB);
            Nodes.Add(SP_setParC);
            Nodes.Add(SP_setParD);
            Nodes.Add(SP_setParE);
            Nodes.Add(SP_setParF);
            // The SG block starts here at offset 7, right after SP setParF.
            Nodes.Add(SG_setCharact);
            Nodes.Add(SG_setParA);
            Nodes.Add(SG_setParB);
            Nodes.Add(SG_setParC);
            Nodes.Add(SG_setParD);
            Nodes.Add(SG_setParE);
            Nodes.Add(SG_setParF);            
            Nodes.Add(SE_setCharact);
            Nodes.Add(SE_setParA);
            Nodes.Add(SE_setParB);
            Nodes.Add(SE_setParC);
            Nodes.Add(SE_setParD);
            Nodes.Add(SE_setParE);
            Nodes.Add(SE_setParF);
            Nodes.Add(d);
            Nodes.Add(dU);
            Nodes.Add(cdcNs);
            Nodes.Add(cdcName);
            Nodes.Add(dataNs);  
        }
    }
}
