/*
 * Builds, in one constructor, the child tree of a data object with three phase-to-phase harmonic
 * arrays plus count, timing, reference and description attributes. Two full sets of the arrays are
 * created. One set has TIec61850ModelCDC_Vector_Settings elements and the other has
 * TIec61850ModelCDC_CMV_Settings elements, and both are sized by a harmonic limit looked up from
 * the model's device version. The model's IEC 61850 edition then decides whether the Edition 1 or
 * the Edition 2 layout is appended to the inherited Nodes list. The other set stays reachable
 * through its properties but is never added.
 */
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encm.Encm3V5.Model
{
    /// <summary>
    /// Every property is assigned in the constructor, so none is null afterwards. Only the members
    /// attached to Nodes form the tree, and that choice is made once, from the edition seen at
    /// construction.
    /// </summary>
    [DataContract]
    public class TIec61850ModelCDC_HDEL_Settings : TIec61850ModelCDC_NodeDO
    {

        #region Properties
        /// <summary>
        /// Quality and Timestamp are attached only in the Edition 1 layout. Under Edition 2 they
        /// still hold objects, so a non-null value does not mean they are in Nodes.
        /// </summary>
        public TIec61850ModelCDC_NodeDA Quality { get; set; }
        public TIec61850ModelCDC_NodeDA Timestamp { get; set; }
        public TIec61850ModelCDC_NodeDO phsABHar { get; set; }
        public TIec61850ModelCDC_NodeDO phsBCHar { get; set; }
        public TIec61850ModelCDC_NodeDO phsCAHar { get; set; }
        public TIec61850ModelCDC_NodeDA numHar { get; set; }
        public TIec61850ModelCDC_NodeDA numCyc { get; set; }
        public TIec61850ModelCDC_NodeDA evalTm { get; set; }
        public TIec61850ModelCDC_Unit_Settings units { get; set; }
        public TIec61850ModelCDC_NodeDA angRef { get; set; }
        public TIec61850ModelCDC_NodeDA smpRate { get; set; }
        public TIec61850ModelCDC_NodeDA frequency { get; set; }
        public TIec61850ModelCDC_NodeDA hvRef { get; set; }
        public TIec61850ModelCDC_NodeDA rmsCyc { get; set; }
        public TIec61850ModelCDC_NodeDA Description { get; set; }
        public TIec61850ModelCDC_NodeDA UnicodeDescription { get; set; }
        public TIec61850ModelCDC_NodeDA cdcNs { get; set; }
        public TIec61850ModelCDC_NodeDA cdcName { get; set; }
        public TIec61850ModelCDC_NodeDA dataNs { get; set; }
        /// <summary>
        /// Edition 2 counterparts of the three arrays above, holding CMV children. They carry the
        /// same names as the Edition 1 arrays, so the attached tree looks alike by name whichever
        /// set is chosen.
        /// </summary>
        public TIec61850ModelCDC_NodeDO phsABHar_ed2_0 { get; set; }
        public TIec61850ModelCDC_NodeDO phsBCHar_ed2_0 { get; set; }
        public TIec61850ModelCDC_NodeDO phsCAHar_ed2_0 { get; set; }

        #endregion

        /// <summary>
        /// model must be non-null and expose deviceInfo.version and Iec61850, since the loops and
        /// the edition check dereference them. It is also handed to every array element and to
        /// units.
        /// </summary>
        public TIec61850ModelCDC_HDEL_Settings(Encm3V5Model model)
        {
            // No DataType is given for q and t, while every other attribute created here sets one.
            Quality = new TIec61850ModelCDC_NodeDA
            {
                Name = "q"
            };
            Timestamp = new TIec61850ModelCDC_NodeDA
            {
                Name = "t"
            };
            phsABHar = new TIec61850ModelCDC_NodeDO
            {
                Name = "phsABHar"
            };
            phsBCHar = new TIec61850ModelCDC_NodeDO
            {
                Name = "phsBCHar"
            };
            phsCAHar = new TIec61850ModelCDC_NodeDO
            {
                Name = "phsCAHar"
            };
            // The limit is re-evaluated on each pass, keyed by ver_proshivka cast to
            // Encm3V5Version. A limit of 3 gives children [0], [1] and [2] in each array; a limit
            // of zero or below leaves all three empty.
            for (int i = 0; i < Encm3V5Constants.IEC61850_MODEL_CDC_HDEL_MAX_HARMONIC((Encm3V5Version)model.deviceInfo.version.ver_proshivka); i++)
            {
                phsABHar.Nodes.Add(new TIec61850ModelCDC_Vector_Settings(model)
                {
                    Name = string.Format("[{0}]", i)
                });
                phsBCHar.Nodes.Add(new TIec61850ModelCDC_Vector_Settings(model)
                {
                    Name = string.Format("[{0}]", i)
                });
                phsCAHar.Nodes.Add(new TIec61850ModelCDC_Vector_Settings(model)
                {
                    Name = string.Format("[{0}]", i)
                });
            }
            // numHar through dataNs are single instances shared by both layouts and added in
            // whichever branch runs.
            numHar = new TIec61850ModelCDC_NodeDA
            {
                Name = "numHar",
                DataType = TIec61850ModelCDC_DataTypeEnum.INT16U
            };
            numCyc = new TIec61850ModelCDC_NodeDA
            {
                Name = "numCyc",
                DataType = TIec61850ModelCDC_DataTypeEnum.INT16U
            };
            evalTm = new TIec61850ModelCDC_NodeDA
            {
                Name = "evalTm",
                DataType = TIec61850ModelCDC_DataTypeEnum.INT16U
            };
            units = new TIec61850ModelCDC_Unit_Settings(model)
            {
                Name = "units"
            };
            angRef = new TIec61850ModelCDC_NodeDA
            {
                Name = "angRef",
                DataType = TIec61850ModelCDC_DataTypeEnum.ENUMERATED
            };
            smpRate = new TIec61850ModelCDC_NodeDA
            {
                Name = "smpRate",
                DataType = TIec61850ModelCDC_DataTypeEnum.INT32U
            };
            frequency = new TIec61850ModelCDC_NodeDA
            {
                Name = "frequency",
                DataType = TIec61850ModelCDC_DataTypeEnum.FLOAT32
            };
            hvRef = new TIec61850ModelCDC_NodeDA
            {
                Name = "hvRef",
                DataType = TIec61850ModelCDC_DataTypeEnum.ENUMERATED
            };
            rmsCyc = new TIec61850ModelCDC_NodeDA
            {
                Name = "rmsCyc",
                DataType = TIec61850ModelCDC_DataTypeEnum.INT16U
            };
            Description = new TIec61850ModelCDC_NodeDA
            {
                Name = "d",
                DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING
            };
            UnicodeDescription = new TIec61850ModelCDC_NodeDA
            {
                Name = "dU",
                DataType = TIec61850ModelCDC_DataTypeEnum.UNICODE_STRING
            };
            cdcNs = new TIec61850ModelCDC_NodeDA
            {
                Name = "cdcNs",
                DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING
            };
            cdcName = new TIec61850ModelCDC_NodeDA
            {
                Name = "cdcName",
                DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING
            };
            dataNs = new TIec61850ModelCDC_NodeDA
            {
                Name = "dataNs",
                DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING
            };
            // These reuse the Edition 1 names, so adding both sets to Nodes would give two
            // children under each name.
            phsABHar_ed2_0 = new TIec61850ModelCDC_NodeDO
            {
                Name = "phsABHar"
            };
            phsBCHar_ed2_0 = new TIec61850ModelCDC_NodeDO
            {
                Name = "phsBCHar"
            };
            phsCAHar_ed2_0 = new TIec61850ModelCDC_NodeDO
            {
                Name = "phsCAHar"
            };
            // Uses the same lookup and version value as the Edition 1 loop, so both sets are fully
            // built even though only one is attached.
            for (int i = 0; i < Encm3V5Constants.IEC61850_MODEL_CDC_HDEL_MAX_HARMONIC((Encm3V5Version)model.deviceInfo.version.ver_proshivka); i++)
            {
                phsABHar_ed2_0.Nodes.Add(new TIec61850ModelCDC_CMV_Settings(model)
                {
                    Name = string.Format("[{0}]", i)
                });
                phsBCHar_ed2_0.Nodes.Add(new TIec61850ModelCDC_CMV_Settings(model)
                {
                    Name = string.Format("[{0}]", i)
                });
                phsCAHar_ed2_0.Nodes.Add(new TIec61850ModelCDC_CMV_Settings(model)
                {
                    Name = string.Format("[{0}]", i)
                });
            }
            // A null Standart counts as Edition 1. Any edition value other than Edition_1 takes
            // the Edition 2 branch.
            if ((model.Iec61850.Standart == null) || (model.Iec61850.Standart.Edition == Iec61850EditionEnum.Edition_1))
            {
                // Children are appended in the order of these calls, which fixes their order in
                // Nodes.
                Nodes.Add(Quality);
                Nodes.Add(Timestamp);
                Nodes.Add(phsABHar);
                Nodes.Add(phsBCHar);
                Nodes.Add(phsCAHar);
                Nodes.Add(numHar);
                Nodes.Add(numCyc);
                Nodes.Add(evalTm);
                Nodes.Add(units);
                Nodes.Add(angRef);
                Nodes.Add(smpRate);
                Nodes.Add(frequency);
                Nodes.Add(hvRef);
                Nodes.Add(rmsCyc);
                Nodes.Add(Description);
                Nodes.Add(UnicodeDescription);
                Nodes.Add(cdcNs);
                Nodes.Add(cdcName);
                Nodes.Add(dataNs);
            }
            else
            {
                // The Edition 2 layout omits q, t and units, and starts with the CMV-based arrays.
                Nodes.Add(phsABHar_ed2_0);
                Nodes.Add(phsBCHar_ed2_0);
                Nodes.Add(phsCAHar_ed2_0);
                Nodes.Add(numHar);
                Nodes.Add(numCyc);
                Nodes.Add(evalTm);
                Nodes.Add(angRef);
                Nodes.Add(smpRate);
                Nodes.Add(frequency);
                Nodes.Add(hvRef);
                Nodes.Add(rmsCyc);
                Nodes.Add(Description);
                Nodes.Add(UnicodeDescription);
                Nodes.Add(cdcNs);
                Nodes.Add(cdcName);
                Nodes.Add(dataNs);
            }
        }
    }
}
