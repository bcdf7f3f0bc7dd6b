/*
 * Builds the child tree for an HWYE settings data object, whose per-phase harmonic containers are
 * sized from the device firmware version. The constructor builds two full sets of harmonic
 * containers. In the edition-1 set each entry is a Vector_Settings, and in the edition-2 set each
 * entry is a CMV_Settings; both sets share one group of scalar attributes. Only at the end does it
 * read model.Iec61850.Standart and attach one of the sets to Nodes; the other set stays reachable
 * through its properties but is not in the tree. So the model's firmware version and standard
 * edition must be set before this object is constructed.
 */
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Xml.Serialization;
namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    [DataContract()]
    public class TIec61850ModelCDC_HWYE_Settings : TIec61850ModelCDC_NodeDO
    {
        public TIec61850ModelCDC_NodeDA Quality { get; set; }
        public TIec61850ModelCDC_NodeDA Timestamp { get; set; }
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
        /// These edition-2 containers reuse the same Names as the edition-1 ones above; they never
        /// clash because the constructor adds only one of the two groups to Nodes.
        /// </summary>
        public TIec61850ModelCDC_NodeDO phsAHar_ed2_0 { get; set; }
        public TIec61850ModelCDC_NodeDO phsBHar_ed2_0 { get; set; }
        public TIec61850ModelCDC_NodeDO phsCHar_ed2_0 { get; set; }
        public TIec61850ModelCDC_NodeDO neutHar_ed2_0 { get; set; }
        public TIec61850ModelCDC_NodeDO netHar_ed2_0 { get; set; }
        public TIec61850ModelCDC_NodeDO resHar_ed2_0 { get; set; }

        /// <summary>
        /// Reads model.deviceInfo.version.ver_proshivka for the harmonic count and
        /// model.Iec61850.Standart for the layout. It also passes model into every Vector_Settings,
        /// CMV_Settings and Unit_Settings child it creates.
        /// </summary>
        public TIec61850ModelCDC_HWYE_Settings(Encs3mEXModel model)
        {
            /***********************Edition 1************************/
            Quality = new TIec61850ModelCDC_NodeDA() { Name = "q" };
            Timestamp = new TIec61850ModelCDC_NodeDA() { Name = "t" };

            // Each harmonic container starts as an empty NodeDO; its only children are the indexed
            // entries the loop below adds.
            phsAHar = new TIec61850ModelCDC_NodeDO() { Name = "phsAHar" };
            phsBHar = new TIec61850ModelCDC_NodeDO() { Name = "phsBHar" };
            phsCHar = new TIec61850ModelCDC_NodeDO() { Name = "phsCHar" };
            neutHar = new TIec61850ModelCDC_NodeDO() { Name = "neutHar" };
            netHar = new TIec61850ModelCDC_NodeDO() { Name = "netHar" };
            resHar = new TIec61850ModelCDC_NodeDO() { Name = "resHar" };

            //помняти скільки гармонік в моделі за версіями
            for (int i = 0; i < Encs3mEXConstants.IEC61850_MODEL_CDC_HWYE_MAX_HARMONIC((Encs3mEXVersion)model.deviceInfo.version.ver_proshivka); i++)
            {
                // The loop bound is the harmonic count returned for the firmware version cast to
                // Encs3mEXVersion, and it is recomputed on each pass. With a count of 3, each of
                // the six containers gets children named "[0]", "[1]" and "[2]"; with 0 they stay
                // empty.
                phsAHar.Nodes.Add(new TIec61850ModelCDC_Vector_Settings(model) { Name = string.Format("[{0}]", i) });
                phsBHar.Nodes.Add(new TIec61850ModelCDC_Vector_Settings(model) { Name = string.Format("[{0}]", i) });
                phsCHar.Nodes.Add(new TIec61850ModelCDC_Vector_Settings(model) { Name = string.Format("[{0}]", i) });
                neutHar.Nodes.Add(new TIec61850ModelCDC_Vector_Settings(model) { Name = string.Format("[{0}]", i) });
                netHar.Nodes.Add(new TIec61850ModelCDC_Vector_Settings(model) { Name = string.Format("[{0}]", i) });
                resHar.Nodes.Add(new TIec61850ModelCDC_Vector_Settings(model) { Name = string.Format("[{0}]", i) });
            }

            // These scalar attributes are the same objects in both layouts and are attached in
            // either branch; units is the exception and joins only the edition-1 tree.
            numHar = new TIec61850ModelCDC_NodeDA() { Name = "numHar", DataType = TIec61850ModelCDC_DataTypeEnum.INT16U };
            numCyc = new TIec61850ModelCDC_NodeDA() { Name = "numCyc", DataType = TIec61850ModelCDC_DataTypeEnum.INT16U };
            evalTm = new TIec61850ModelCDC_NodeDA() { Name = "evalTm", DataType = TIec61850ModelCDC_DataTypeEnum.INT16U };
            units = new TIec61850ModelCDC_Unit_Settings(model) { Name = "units" };
            angRef = new TIec61850ModelCDC_NodeDA() { Name = "angRef", DataType = TIec61850ModelCDC_DataTypeEnum.ENUMERATED };
            smpRate = new TIec61850ModelCDC_NodeDA() { Name = "smpRate", DataType = TIec61850ModelCDC_DataTypeEnum.INT32U };
            frequency = new TIec61850ModelCDC_NodeDA() { Name = "frequency", DataType = TIec61850ModelCDC_DataTypeEnum.FLOAT32 };
            hvRef = new TIec61850ModelCDC_NodeDA() { Name = "hvRef", DataType = TIec61850ModelCDC_DataTypeEnum.ENUMERATED };
            rmsCyc = new TIec61850ModelCDC_NodeDA() { Name = "rmsCyc", DataType = TIec61850ModelCDC_DataTypeEnum.INT16U };

            Description = new TIec61850ModelCDC_NodeDA() { Name = "d", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            UnicodeDescription = new TIec61850ModelCDC_NodeDA() { Name = "dU", DataType = TIec61850ModelCDC_DataTypeEnum.UNICODE_STRING };
            cdcNs = new TIec61850ModelCDC_NodeDA() { Name = "cdcNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            cdcName = new TIec61850ModelCDC_NodeDA() { Name = "cdcName", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            dataNs = new TIec61850ModelCDC_NodeDA() { Name = "dataNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };

            /***********************Edition 2************************/
            phsAHar_ed2_0 = new TIec61850ModelCDC_NodeDO() { Name = "phsAHar" };
            phsBHar_ed2_0 = new TIec61850ModelCDC_NodeDO() { Name = "phsBHar" };
            phsCHar_ed2_0 = new TIec61850ModelCDC_NodeDO() { Name = "phsCHar" };
            neutHar_ed2_0 = new TIec61850ModelCDC_NodeDO() { Name = "neutHar" };
            netHar_ed2_0 = new TIec61850ModelCDC_NodeDO() { Name = "netHar" };
            resHar_ed2_0 = new TIec61850ModelCDC_NodeDO() { Name = "resHar" };

            //помняти скільки гармонік в моделі за версіями
            for (int i = 0; i < Encs3mEXConstants.IEC61850_MODEL_CDC_HWYE_MAX_HARMONIC((Encs3mEXVersion)model.deviceInfo.version.ver_proshivka); i++)
            {
                // Uses the same count and naming as the edition-1 loop, but each entry is a
                // CMV_Settings, so the two trees differ in the type of every harmonic element.
                phsAHar_ed2_0.Nodes.Add(new TIec61850ModelCDC_CMV_Settings(model) { Name = string.Format("[{0}]", i) });
                phsBHar_ed2_0.Nodes.Add(new TIec61850ModelCDC_CMV_Settings(model) { Name = string.Format("[{0}]", i) });
                phsCHar_ed2_0.Nodes.Add(new TIec61850ModelCDC_CMV_Settings(model) { Name = string.Format("[{0}]", i) });
                neutHar_ed2_0.Nodes.Add(new TIec61850ModelCDC_CMV_Settings(model) { Name = string.Format("[{0}]", i) });
                netHar_ed2_0.Nodes.Add(new TIec61850ModelCDC_CMV_Settings(model) { Name = string.Format("[{0}]", i) });
                resHar_ed2_0.Nodes.Add(new TIec61850ModelCDC_CMV_Settings(model) { Name = string.Format("[{0}]", i) });
            }

            // A null Standart is treated as edition 1; any Edition value other than Edition_1
            // falls through to the edition-2 layout.
            if (model.Iec61850.Standart == null || model.Iec61850.Standart.Edition == Iec61850EditionEnum.Edition_1)
            {
                // Edition-1 order is q and t first, then the six harmonic containers, the
                // counters, units and the remaining attributes, ending with d, dU and the
                // namespace strings: 22 children in all.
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
                //редакція 2 без Q, T, units
                Nodes.Add(phsAHar_ed2_0);
                // Edition-2 order follows edition 1, with the edition-2 harmonic containers in
                // place of the edition-1 ones, leaving 19 children.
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
