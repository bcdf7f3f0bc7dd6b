/*
 * Builds the child tree of a data object with a single harmonic array "har" and the usual count,
 * timing and description attributes. The constructor prepares an Edition 1 array of
 * TIec61850ModelCDC_Vector_Settings and an Edition 2 array of TIec61850ModelCDC_CMV_Settings, both
 * sized from the model's device version. It then attaches one layout to Nodes according to the
 * model's IEC 61850 edition. Unlike the phase-to-phase and wye variants, there is no angRef
 * attribute here.
 */
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encm.Encm3V5.Model
{
    /// <summary>
    /// All properties are set during construction whatever the edition, but only the subset added
    /// to Nodes belongs to the tree.
    /// </summary>
    [DataContract]
    public class TIec61850ModelCDC_HMV_Settings : TIec61850ModelCDC_NodeDO
    {

        #region Properties
        public TIec61850ModelCDC_NodeDA Quality { get; set; }
        public TIec61850ModelCDC_NodeDA Timestamp { get; set; }
        /// <summary>
        /// Edition 1 array, filled with vector elements named by index.
        /// </summary>
        public TIec61850ModelCDC_NodeDO har { get; set; }
        public TIec61850ModelCDC_NodeDA numHar { get; set; }
        public TIec61850ModelCDC_NodeDA numCyc { get; set; }
        public TIec61850ModelCDC_NodeDA evalTm { get; set; }
        public TIec61850ModelCDC_Unit_Settings units { get; set; }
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
        /// Edition 2 array with CMV elements. It shares the name "har" with the Edition 1 array, so
        /// exactly one of the two is meant to appear among the children.
        /// </summary>
        public TIec61850ModelCDC_NodeDO har_ed2_0 { get; set; }
        #endregion

        /// <summary>
        /// Needs a non-null model with deviceInfo.version and Iec61850 set, because both sizing
        /// loops and the edition test read them.
        /// </summary>
        public TIec61850ModelCDC_HMV_Settings(Encm3V5Model model)
        {
            Quality = new TIec61850ModelCDC_NodeDA
            {
                Name = "q"
            };
            Timestamp = new TIec61850ModelCDC_NodeDA
            {
                Name = "t"
            };
            har = new TIec61850ModelCDC_NodeDO
            {
                Name = "har"
            };
            // The bound is recomputed before every pass from ver_proshivka cast to Encm3V5Version.
            // With a bound of 2, har gets "[0]" and "[1]"; with zero it stays empty but is still
            // attached in Edition 1.
            for (int i = 0; i < Encm3V5Constants.IEC61850_MODEL_CDC_HMV_MAX_HARMONIC((Encm3V5Version)model.deviceInfo.version.ver_proshivka); i++)
            {
                har.Nodes.Add(new TIec61850ModelCDC_Vector_Settings(model)
                {
                    Name = string.Format("[{0}]", i)
                });
            }
            // numHar and the attributes after it are one set of instances, used by whichever
            // layout is chosen.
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
            har_ed2_0 = new TIec61850ModelCDC_NodeDO
            {
                Name = "har"
            };
            // Same lookup as the Edition 1 loop, so both arrays are built to the same bound.
            for (int i = 0; i < Encm3V5Constants.IEC61850_MODEL_CDC_HMV_MAX_HARMONIC((Encm3V5Version)model.deviceInfo.version.ver_proshivka); i++)
            {
                har_ed2_0.Nodes.Add(new TIec61850ModelCDC_CMV_Settings(model)
                {
                    Name = string.Format("[{0}]", i)
                });
            }
            // A null Standart is treated like Edition 1; every other edition value selects the
            // second layout.
            if ((model.Iec61850.Standart == null) || (model.Iec61850.Standart.Edition == Iec61850EditionEnum.Edition_1))
            {
                Nodes.Add(Quality);
                Nodes.Add(Timestamp);
                Nodes.Add(har);
                Nodes.Add(numHar);
                Nodes.Add(numCyc);
                Nodes.Add(evalTm);
                Nodes.Add(units);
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
                // Edition 2 leaves out q, t and units; the remaining shared attributes keep their
                // Edition 1 relative order.
                Nodes.Add(har_ed2_0);
                Nodes.Add(numHar);
                Nodes.Add(numCyc);
                Nodes.Add(evalTm);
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
