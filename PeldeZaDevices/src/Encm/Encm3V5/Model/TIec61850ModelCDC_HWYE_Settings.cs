/*
 * Builds the child tree of a data object with six harmonic arrays (three phases, neutral, net and
 * residual) and shared count, timing, reference and description attributes. The constructor
 * creates every array twice. The Edition 1 copies hold TIec61850ModelCDC_Vector_Settings elements
 * and the Edition 2 copies hold TIec61850ModelCDC_CMV_Settings elements, each sized by a harmonic
 * limit looked up from the model's device version. Once all objects exist, the model's IEC 61850
 * edition selects which copies, and whether q, t and units, are appended to the inherited Nodes
 * list. Objects from the unselected layout are kept only in their properties.
 */
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encm.Encm3V5.Model
{
    /// <summary>
    /// Every property is populated on construction. Nodes alone reflects the edition chosen at that
    /// moment, and nothing here rebuilds it if the edition changes later.
    /// </summary>
    [DataContract]
    public class TIec61850ModelCDC_HWYE_Settings : TIec61850ModelCDC_NodeDO
    {

        #region Properties
        /// <summary>
        /// Attached only in Edition 1. Under Edition 2 these remain non-null but sit outside Nodes.
        /// </summary>
        public TIec61850ModelCDC_NodeDA Quality { get; set; }
        public TIec61850ModelCDC_NodeDA Timestamp { get; set; }
        /// <summary>
        /// Edition 1 arrays, one per phase plus neutral, net and residual, each filled with vector
        /// elements named by index.
        /// </summary>
        public TIec61850ModelCDC_NodeDO phsAHar { get; set; }
        public TIec61850ModelCDC_NodeDO phsBHar { get; set; }
        public TIec61850ModelCDC_NodeDO phsCHar { get; set; }
        public TIec61850ModelCDC_NodeDO neutHar { get; set; }
        public TIec61850ModelCDC_NodeDO netHar { get; set; }
        public TIec61850ModelCDC_NodeDO resHar { get; set; }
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
        /// Edition 2 counterparts with CMV elements. Each reuses the name of its Edition 1 twin, so
        /// attaching both layouts would produce duplicate child names.
        /// </summary>
        public TIec61850ModelCDC_NodeDO phsAHar_ed2_0 { get; set; }
        public TIec61850ModelCDC_NodeDO phsBHar_ed2_0 { get; set; }
        public TIec61850ModelCDC_NodeDO phsCHar_ed2_0 { get; set; }
        public TIec61850ModelCDC_NodeDO neutHar_ed2_0 { get; set; }
        public TIec61850ModelCDC_NodeDO netHar_ed2_0 { get; set; }
        public TIec61850ModelCDC_NodeDO resHar_ed2_0 { get; set; }

        #endregion

        /// <summary>
        /// model must be non-null with deviceInfo.version and Iec61850 available, since the sizing
        /// loops and the edition check read them. It is also passed into every element and into
        /// units.
        /// </summary>
        public TIec61850ModelCDC_HWYE_Settings(Encm3V5Model model)
        {
            // Quality and Timestamp get no DataType, unlike the typed attributes built further
            // down.
            Quality = new TIec61850ModelCDC_NodeDA
            {
                Name = "q"
            };
            Timestamp = new TIec61850ModelCDC_NodeDA
            {
                Name = "t"
            };
            phsAHar = new TIec61850ModelCDC_NodeDO
            {
                Name = "phsAHar"
            };
            phsBHar = new TIec61850ModelCDC_NodeDO
            {
                Name = "phsBHar"
            };
            phsCHar = new TIec61850ModelCDC_NodeDO
            {
                Name = "phsCHar"
            };
            neutHar = new TIec61850ModelCDC_NodeDO
            {
                Name = "neutHar"
            };
            netHar = new TIec61850ModelCDC_NodeDO
            {
                Name = "netHar"
            };
            resHar = new TIec61850ModelCDC_NodeDO
            {
                Name = "resHar"
            };
            // The harmonic bound is re-read on each pass, keyed by ver_proshivka cast to
            // Encm3V5Version. A bound of 2 adds "[0]" and "[1]" to each of the six arrays, twelve
            // children in all; a bound of zero or less leaves all six empty.
            for (int i = 0; i < Encm3V5Constants.IEC61850_MODEL_CDC_HWYE_MAX_HARMONIC((Encm3V5Version)model.deviceInfo.version.ver_proshivka); i++)
            {
                // Each pass adds the same index name to all six arrays, keeping positions aligned
                // across phases, neutral, net and residual.
                phsAHar.Nodes.Add(new TIec61850ModelCDC_Vector_Settings(model)
                {
                    Name = string.Format("[{0}]", i)
                });
                phsBHar.Nodes.Add(new TIec61850ModelCDC_Vector_Settings(model)
                {
                    Name = string.Format("[{0}]", i)
                });
                phsCHar.Nodes.Add(new TIec61850ModelCDC_Vector_Settings(model)
                {
                    Name = string.Format("[{0}]", i)
                });
                neutHar.Nodes.Add(new TIec61850ModelCDC_Vector_Settings(model)
                {
                    Name = string.Format("[{0}]", i)
                });
                netHar.Nodes.Add(new TIec61850ModelCDC_Vector_Settings(model)
                {
                    Name = string.Format("[{0}]", i)
                });
                resHar.Nodes.Add(new TIec61850ModelCDC_Vector_Settings(model)
                {
                    Name = string.Format("[{0}]", i)
                });
            }
            // numHar through dataNs are created once and added to Nodes in either layout; angRef
            // is present in both.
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
            // Built from the model, but attached only in the Edition 1 layout.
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
            phsAHar_ed2_0 = new TIec61850ModelCDC_NodeDO
            {
                Name = "phsAHar"
            };
            phsBHar_ed2_0 = new TIec61850ModelCDC_NodeDO
            {
                Name = "phsBHar"
            };
            phsCHar_ed2_0 = new TIec61850ModelCDC_NodeDO
            {
                Name = "phsCHar"
            };
            neutHar_ed2_0 = new TIec61850ModelCDC_NodeDO
            {
                Name = "neutHar"
            };
            netHar_ed2_0 = new TIec61850ModelCDC_NodeDO
            {
                Name = "netHar"
            };
            resHar_ed2_0 = new TIec61850ModelCDC_NodeDO
            {
                Name = "resHar"
            };
            // Uses the same bound as the Edition 1 loop, so each Edition 2 array matches its
            // Edition 1 twin in length.
            for (int i = 0; i < Encm3V5Constants.IEC61850_MODEL_CDC_HWYE_MAX_HARMONIC((Encm3V5Version)model.deviceInfo.version.ver_proshivka); i++)
            {
                phsAHar_ed2_0.Nodes.Add(new TIec61850ModelCDC_CMV_Settings(model)
                {
                    Name = string.Format("[{0}]", i)
                });
                phsBHar_ed2_0.Nodes.Add(new TIec61850ModelCDC_CMV_Settings(model)
                {
                    Name = string.Format("[{0}]", i)
                });
                phsCHar_ed2_0.Nodes.Add(new TIec61850ModelCDC_CMV_Settings(model)
                {
                    Name = string.Format("[{0}]", i)
                });
                neutHar_ed2_0.Nodes.Add(new TIec61850ModelCDC_CMV_Settings(model)
                {
                    Name = string.Format("[{0}]", i)
                });
                netHar_ed2_0.Nodes.Add(new TIec61850ModelCDC_CMV_Settings(model)
                {
                    Name = string.Format("[{0}]", i)
                });
                resHar_ed2_0.Nodes.Add(new TIec61850ModelCDC_CMV_Settings(model)
                {
                    Name = string.Format("[{0}]", i)
                });
            }
            // A null Standart falls into the Edition 1 layout; any edition other than Edition_1
            // selects the Edition 2 layout.
            if ((model.Iec61850.Standart == null) || (model.Iec61850.Standart.Edition == Iec61850EditionEnum.Edition_1))
            {
                // The sequence of these calls sets the order of children in Nodes; reordering them
                // changes that order.
                Nodes.Add(Quality);
                Nodes.Add(Timestamp);
                Nodes.Add(phsAHar);
                Nodes.Add(phsBHar);
                Nodes.Add(phsCHar);
                Nodes.Add(neutHar);
                Nodes.Add(netHar);
                Nodes.Add(resHar);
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
                // Edition 2 drops q, t and units and begins with the six CMV-based arrays,
                // followed by the shared attributes.
                Nodes.Add(phsAHar_ed2_0);
                Nodes.Add(phsBHar_ed2_0);
                Nodes.Add(phsCHar_ed2_0);
                Nodes.Add(neutHar_ed2_0);
                Nodes.Add(netHar_ed2_0);
                Nodes.Add(resHar_ed2_0);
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
