/*
 * Builds a fixed tree of IEC 61850 model nodes for one data object. The constructor creates each
 * attribute and sub-object, gives it a name and, for plain attributes, a data type, then appends
 * all of them to the inherited Nodes list in a set order. The SP, SG and SE groups each get the
 * same three children: a FLOAT32 pointZ, an INT16U numPts and a crvPts object holding a single
 * point entry. Point and unit children are built from the model passed in. The plain attributes
 * are created without it. Only names and types are set here; no attribute receives a value.
 */
using PeldeZa.Devices.Encs.Encs3mEX.Model;
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    /// <summary>
    /// The properties and Nodes refer to the same instances only as the constructor leaves them.
    /// Reassigning a public property later does not touch Nodes, which keeps the object added at
    /// construction, so code walking Nodes and code reading the properties can then see different
    /// objects.
    /// </summary>
    [DataContract]
    public class TIec61850ModelCDC_CSG_Settings : TIec61850ModelCDC_NodeDO
    {
        public TIec61850ModelCDC_NodeDA SP_pointZ { get; set; }
        public TIec61850ModelCDC_NodeDA SP_numPts { get; set; }

        public TIec61850ModelCDC_NodeDO SP_crvPts { get; set; }

        public TIec61850ModelCDC_NodeDA SG_pointZ { get; set; }

        public TIec61850ModelCDC_NodeDA SG_numPts { get; set; }

        public TIec61850ModelCDC_NodeDO SG_crvPts { get; set; }

        public TIec61850ModelCDC_NodeDA SE_pointZ { get; set; }

        public TIec61850ModelCDC_NodeDA SE_numPts { get; set; }

        public TIec61850ModelCDC_NodeDO SE_crvPts { get; set; }

        public TIec61850ModelCDC_Unit_Settings xUnits { get; set; }

        public TIec61850ModelCDC_Unit_Settings yUnits { get; set; }

        public TIec61850ModelCDC_Unit_Settings zUnits { get; set; }

        public TIec61850ModelCDC_NodeDA maxPts { get; set; }

        public TIec61850ModelCDC_NodeDA xd { get; set; }

        public TIec61850ModelCDC_NodeDA xdU { get; set; }

        public TIec61850ModelCDC_NodeDA yd { get; set; }

        public TIec61850ModelCDC_NodeDA ydU { get; set; }

        public TIec61850ModelCDC_NodeDA zd { get; set; }

        public TIec61850ModelCDC_NodeDA zdU { get; set; }

        public TIec61850ModelCDC_NodeDA d { get; set; }

        public TIec61850ModelCDC_NodeDA dU { get; set; }

        public TIec61850ModelCDC_NodeDA cdcNs { get; set; }

        public TIec61850ModelCDC_NodeDA cdcName { get; set; }

        public TIec61850ModelCDC_NodeDA dataNs { get; set; }

        /// <summary>
        /// The model argument is only handed on to the Point_Settings and Unit_Settings
        /// constructors. No member of the model is read in this body.
        /// </summary>
        public TIec61850ModelCDC_CSG_Settings(Encs3mEXModel model)
        {
            // The SP, SG and SE blocks reuse the same Name values, pointZ, numPts and crvPts.
            // Inside Nodes, these children are therefore told apart by their position and by which
            // property holds them, not by Name.
            SP_pointZ = new TIec61850ModelCDC_NodeDA()
            {
                Name = "pointZ",
                DataType = TIec61850ModelCDC_DataTypeEnum.FLOAT32
            };
            SP_numPts = new TIec61850ModelCDC_NodeDA()
            {
                Name = "numPts",
                DataType = TIec61850ModelCDC_DataTypeEnum.INT16U
            };
            SP_crvPts = new TIec61850ModelCDC_NodeDO()
            {
                Name = "crvPts"
            };
            // A bound of 1 makes exactly one pass, adding a single Point_Settings child whose Name
            // is string.Format("[{0}]", 0), that is "[0]". A bound of n would add children named
            // "[0]" through "[n-1]" in that order.
            for (int i = 0; i < 1; ++i)
            {
                SP_crvPts.Nodes.Add(new TIec61850ModelCDC_Point_Settings(model)
                {
                    Name = string.Format("[{0}]", i)
                });
            }
            SG_pointZ = new TIec61850ModelCDC_NodeDA()
            {
                Name = "pointZ",
                DataType = TIec61850ModelCDC_DataTypeEnum.FLOAT32
            };
            SG_numPts = new TIec61850ModelCDC_NodeDA()
            {
                Name = "numPts",
                DataType = TIec61850ModelCDC_DataTypeEnum.INT16U
            };
            SG_crvPts = new TIec61850ModelCDC_NodeDO()
            {
                Name = "crvPts"
            };
            // This is the same single pass as for SP, so SG_crvPts ends with one child named
            // "[0]".
            for (int i = 0; i < 1; ++i)
            {
                SG_crvPts.Nodes.Add(new TIec61850ModelCDC_Point_Settings(model)
                {
                    Name = string.Format("[{0}]", i)
                });
            }
            SE_pointZ = new TIec61850ModelCDC_NodeDA()
            {
                Name = "pointZ",
                DataType = TIec61850ModelCDC_DataTypeEnum.FLOAT32
            };
            SE_numPts = new TIec61850ModelCDC_NodeDA()
            {
                Name = "numPts",
                DataType = TIec61850ModelCDC_DataTypeEnum.INT16U
            };
            SE_crvPts = new TIec61850ModelCDC_NodeDO()
            {
                Name = "crvPts"
            };
            // This is again a single pass, so SE_crvPts also holds exactly one child named "[0]".
            for (int i = 0; i < 1; ++i)
            {
                SE_crvPts.Nodes.Add(new TIec61850ModelCDC_Point_Settings(model)
                {
                    Name = string.Format("[{0}]", i)
                });
            }
            // Each Unit_Settings receives the model and its own distinct Name, unlike the repeated
            // names in the three curve groups.
            xUnits = new TIec61850ModelCDC_Unit_Settings(model)
            {
                Name = "xUnits"
            };
            yUnits = new TIec61850ModelCDC_Unit_Settings(model)
            {
                Name = "yUnits"
            };
            zUnits = new TIec61850ModelCDC_Unit_Settings(model)
            {
                Name = "zUnits"
            };
            maxPts = new TIec61850ModelCDC_NodeDA()
            {
                Name = "maxPts",
                DataType = TIec61850ModelCDC_DataTypeEnum.INT16U
            };
            // The text attributes come in pairs: the bare name typed VISIBLE_STRING and the same
            // name with a U suffix typed UNICODE_STRING. xd/xdU, yd/ydU, zd/zdU and d/dU all
            // follow this pattern.
            xd = new TIec61850ModelCDC_NodeDA()
            {
                Name = "xd",
                DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING
            };
            xdU = new TIec61850ModelCDC_NodeDA()
            {
                Name = "xdU",
                DataType = TIec61850ModelCDC_DataTypeEnum.UNICODE_STRING
            };
            yd = new TIec61850ModelCDC_NodeDA()
            {
                Name = "yd",
                DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING
            };
            ydU = new TIec61850ModelCDC_NodeDA()
            {
                Name = "ydU",
                DataType = TIec61850ModelCDC_DataTypeEnum.UNICODE_STRING
            };
            zd = new TIec61850ModelCDC_NodeDA()
            {
                Name = "zd",
                DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING
            };
            zdU = new TIec61850ModelCDC_NodeDA()
            {
                Name = "zdU",
                DataType = TIec61850ModelCDC_DataTypeEnum.UNICODE_STRING
            };
            d = new TIec61850ModelCDC_NodeDA()
            {
                Name = "d",
                DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING
            };
            dU = new TIec61850ModelCDC_NodeDA()
            {
                Name = "dU",
                DataType = TIec61850ModelCDC_DataTypeEnum.UNICODE_STRING
            };
            // cdcNs, cdcName and dataNs are all VISIBLE_STRING and have no UNICODE_STRING partner.
            cdcNs = new TIec61850ModelCDC_NodeDA()
            {
                Name = "cdcNs",
                DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING
            };
            cdcName = new TIec61850ModelCDC_NodeDA()
            {
                Name = "cdcName",
                DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING
            };
            dataNs = new TIec61850ModelCDC_NodeDA()
            {
                Name = "dataNs",
                DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING
            };

            // These calls fix the child order, not the creation order above. The SP, SG and SE
            // triples come first, then the three unit objects, maxPts, the four text pairs, and
            // cdcNs, cdcName and dataNs. That adds 24 children in all: 9 + 3 + 1 + 8 + 3.
            this.Nodes.Add(SP_pointZ);
            this.Nodes.Add(SP_numPts);
            this.Nodes.Add(SP_crvPts);
            this.Nodes.Add(SG_pointZ);
            this.Nodes.Add(SG_numPts);
            this.Nodes.Add(SG_crvPts);
            this.Nodes.Add(SE_pointZ);
            this.Nodes.Add(SE_numPts);
            this.Nodes.Add(SE_crvPts);
            this.Nodes.Add(xUnits);
            this.Nodes.Add(yUnits);
            this.Nodes.Add(zUnits);
            this.Nodes.Add(maxPts);
            this.Nodes.Add(xd);
            this.Nodes.Add(xdU);
            this.Nodes.Add(yd);
            this.Nodes.Add(ydU);
            this.Nodes.Add(zd);
            this.Nodes.Add(zdU);
            this.Nodes.Add(d);
            this.Nodes.Add(dU);
            this.Nodes.Add(cdcNs);
            this.Nodes.Add(cdcName);
            this.Nodes.Add(dataNs);
        }
    }
}
