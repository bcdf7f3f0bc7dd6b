/*
 * Builds the child-node trees for three harmonic data objects: one with phase-pair arrays AB, BC
 * and CA, one with a single "har" array, and one with phase A, B, C, neutral, net and residual
 * arrays. Each constructor builds two sets of child nodes. In the first set, each harmonic array
 * holds Vector_Settings elements. In the second, each array holds CMV_Settings elements. Array
 * length comes from a harmonic count looked up by the device firmware version. The constructor
 * then attaches only one set to its own Nodes, chosen by the IEC 61850 edition recorded on the
 * model. A null standard or Edition 1 selects the first set, which also carries q, t and units;
 * any other edition selects the second set, which omits them.
 */
using Connection;
using System.Runtime.Serialization;
using System.Windows.Markup;

namespace PeldeZa.Devices.Encs.Encs3mV2.Model
{
    /// <summary>
    /// Data object whose children are three per-phase-pair harmonic arrays plus scalar settings.
    /// Which children actually appear in Nodes is fixed once, in the constructor, by the model's
    /// edition.
    /// </summary>
    [DataContract]
    public class TIec61850ModelCDC_HDEL_Settings : TIec61850ModelCDC_NodeDO
    {
        /// <summary>
        /// Quality and Timestamp get only a Name and no DataType here. They are attached only in
        /// the Edition 1 branch.
        /// </summary>
        public TIec61850ModelCDC_NodeDA Quality { get; set; }
        public TIec61850ModelCDC_NodeDA Timestamp { get; set; }
        /// <summary>
        /// These three containers hold Vector_Settings elements and are attached only when the
        /// edition is null or Edition 1.
        /// </summary>
        public TIec61850ModelCDC_NodeDO PhaseABHarmonics { get; set; }
        public TIec61850ModelCDC_NodeDO PhaseBCHarmonics { get; set; }
        public TIec61850ModelCDC_NodeDO PhaseCAHarmonics { get; set; }
        /// <summary>
        /// The scalar attributes from numHar to dataNs are one instance each and are added to Nodes
        /// in both edition branches, so the same objects serve either layout.
        /// </summary>
        public TIec61850ModelCDC_NodeDA numHar { get; set; }
        public TIec61850ModelCDC_NodeDA numCyc { get; set; }
        public TIec61850ModelCDC_NodeDA evalTm { get; set; }
        public TIec61850ModelCDC_Unit_Settings units { get; set; }
        public TIec61850ModelCDC_NodeDA angRef { get; set; }
        public TIec61850ModelCDC_NodeDA smpRate { get; set; }
        public TIec61850ModelCDC_NodeDA frequency { get; set; }
        public TIec61850ModelCDC_NodeDA hvRef { get; set; }
        public TIec61850ModelCDC_NodeDA RmsCycles { get; set; }
        public TIec61850ModelCDC_NodeDA Description { get; set; }
        public TIec61850ModelCDC_NodeDA UnicodeDescription { get; set; }
        public TIec61850ModelCDC_NodeDA CdcNamespace { get; set; }
        public TIec61850ModelCDC_NodeDA cdcName { get; set; }
        public TIec61850ModelCDC_NodeDA dataNs { get; set; }
        /// <summary>
        /// These three containers hold CMV_Settings elements and use the same Names as the
        /// containers above. Whichever edition is chosen, the child is named phsABHar and so on.
        /// The unattached set still exists and is reachable through its property.
        /// </summary>
        public TIec61850ModelCDC_NodeDO PhaseABHarmonicsEd2 { get; set; }
        public TIec61850ModelCDC_NodeDO PhaseBCHarmonicsEd2 { get; set; }
        public TIec61850ModelCDC_NodeDO PhaseCAHarmonicsEd2 { get; set; }

        /// <summary>
        /// The model must be non-null and have non-null deviceInfo.version and Iec61850, since all
        /// three are dereferenced. Both sets are built in full before the edition check, so the
        /// cost does not depend on the edition.
        /// </summary>
        public TIec61850ModelCDC_HDEL_Settings(Encs3mV2Model model) : base()
        {

            Quality = new TIec61850ModelCDC_NodeDA()
            {
                Name = "q"
            };
            Timestamp = new TIec61850ModelCDC_NodeDA()
            {
                Name = "t"
            };
            // The Edition 1 phase-pair containers start empty and are filled by the loop below.
            PhaseABHarmonics = new TIec61850ModelCDC_NodeDO()
            {
                Name = "phsABHar"
            };
            PhaseBCHarmonics = new TIec61850ModelCDC_NodeDO()
            {
                Name = "phsBCHar"
            };
            PhaseCAHarmonics = new TIec61850ModelCDC_NodeDO()
            {
                Name = "phsCAHar"
            };

            // The harmonic count comes from the firmware version field cast to Encs3mV2Version. It
            // is re-evaluated on every pass of the loop condition. A count of zero or less leaves
            // all three arrays empty.
            for (int i = 0; i < Encs3mV3Constants.IEC61850_MODEL_CDC_HDEL_MAX_HARMONIC((Encs3mV2Version)model.deviceInfo.version.ver_proshivka); i++)
            {
                // Each element is named by its zero-based index in brackets. For example, with a
                // count of 3, each container gets children "[0]", "[1]" and "[2]". The three
                // containers are filled in lockstep, so they always have equal length.
                PhaseABHarmonics.Nodes.Add(new TIec61850ModelCDC_Vector_Settings(model)
                {
                    Name = $"[{i}]"
                });
                PhaseBCHarmonics.Nodes.Add(new TIec61850ModelCDC_Vector_Settings(model)
                {
                    Name = $"[{i}]"
                });
                PhaseCAHarmonics.Nodes.Add(new TIec61850ModelCDC_Vector_Settings(model)
                {
                    Name = $"[{i}]"
                });
            }
            // numHar, numCyc and evalTm are typed INT16U, and smpRate below is INT32U. Only the
            // type is fixed here; no value is set.
            numHar = new TIec61850ModelCDC_NodeDA()
            {
                Name = "numHar",
                DataType = TIec61850ModelCDC_DataTypeEnum.INT16U
            };
            numCyc = new TIec61850ModelCDC_NodeDA()
            {
                Name = "numCyc",
                DataType = TIec61850ModelCDC_DataTypeEnum.INT16U
            };
            evalTm = new TIec61850ModelCDC_NodeDA()
            {
                Name = "evalTm",
                DataType = TIec61850ModelCDC_DataTypeEnum.INT16U
            };
            // units is a Unit_Settings subtree built from the model. It is attached only in the
            // Edition 1 branch.
            units = new TIec61850ModelCDC_Unit_Settings(model)
            {
                Name = "units"
            };
            angRef = new TIec61850ModelCDC_NodeDA()
            {
                Name = "angRef",
                DataType = TIec61850ModelCDC_DataTypeEnum.ENUMERATED
            };
            smpRate = new TIec61850ModelCDC_NodeDA()
            {
                Name = "smpRate",
                DataType = TIec61850ModelCDC_DataTypeEnum.INT32U
            };
            frequency = new TIec61850ModelCDC_NodeDA()
            {
                Name = "frequency",
                DataType = TIec61850ModelCDC_DataTypeEnum.FLOAT32
            };
            hvRef = new TIec61850ModelCDC_NodeDA()
            {
                Name = "hvRef",
                DataType = TIec61850ModelCDC_DataTypeEnum.ENUMERATED
            };
            RmsCycles = new TIec61850ModelCDC_NodeDA()
            {
                Name = "rmsCyc",
                DataType = TIec61850ModelCDC_DataTypeEnum.INT16U
            };
            Description = new TIec61850ModelCDC_NodeDA()
            {
                Name = "d",
                DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING
            };
            UnicodeDescription = new TIec61850ModelCDC_NodeDA()
            {
                Name = "dU",
                DataType = TIec61850ModelCDC_DataTypeEnum.UNICODE_STRING
            };
            CdcNamespace = new TIec61850ModelCDC_NodeDA()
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
            // The second set of phase-pair containers is created separately from the first, so the
            // two sets share no child nodes even though their Names match.
            PhaseABHarmonicsEd2 = new TIec61850ModelCDC_NodeDO()
            {
                Name = "phsABHar"
            };
            PhaseBCHarmonicsEd2 = new TIec61850ModelCDC_NodeDO()
            {
                Name = "phsBCHar"
            };
            PhaseCAHarmonicsEd2 = new TIec61850ModelCDC_NodeDO()
            {
                Name = "phsCAHar"
            };

            // This uses the same count lookup as the first loop, so both sets get the same array
            // length for a given firmware version.
            for (int i = 0; i < Encs3mV3Constants.IEC61850_MODEL_CDC_HDEL_MAX_HARMONIC((Encs3mV2Version)model.deviceInfo.version.ver_proshivka); i++)
            {
                // The elements here are CMV_Settings built from the model, and they are indexed
                // and named the same way as the Vector_Settings elements above.
                PhaseABHarmonicsEd2.Nodes.Add(new TIec61850ModelCDC_CMV_Settings(model)
                {
                    Name = $"[{i}]"
                });
                PhaseBCHarmonicsEd2.Nodes.Add(new TIec61850ModelCDC_CMV_Settings(model)
                {
                    Name = $"[{i}]"
                });
                PhaseCAHarmonicsEd2.Nodes.Add(new TIec61850ModelCDC_CMV_Settings(model)
                {
                    Name = $"[{i}]"
                });
            }
            // A model with no standard set is treated as Edition 1. Every other edition value
            // falls to the else branch.
            if (model.Iec61850.Standart == null || model.Iec61850.Standart.Edition == TIec61850Edition.EDITION_1)
            {
                // The order of these Add calls is the order the children take in Nodes.
                Nodes.Add(Quality);
                Nodes.Add(Timestamp);
                Nodes.Add(PhaseABHarmonics);
                Nodes.Add(PhaseBCHarmonics);
                Nodes.Add(PhaseCAHarmonics);
                Nodes.Add(numHar);
                Nodes.Add(numCyc);
                Nodes.Add(evalTm);
                Nodes.Add(units);
                Nodes.Add(angRef);
                Nodes.Add(smpRate);
                Nodes.Add(frequency);
                Nodes.Add(hvRef);
                Nodes.Add(RmsCycles);
                Nodes.Add(Description);
                Nodes.Add(UnicodeDescription);
                Nodes.Add(CdcNamespace);
                Nodes.Add(cdcName);
                Nodes.Add(dataNs);
            }
            else
            {
                // The second-edition layout starts directly with the CMV-based arrays. It has no
                // q, t or units entry.
                Nodes.Add(PhaseABHarmonicsEd2);
                Nodes.Add(PhaseBCHarmonicsEd2);
                Nodes.Add(PhaseCAHarmonicsEd2);
                // The same scalar instances added in the first branch are added here. This list
                // differs from the first branch only by omitting units.
                Nodes.Add(numHar);
                Nodes.Add(numCyc);
                Nodes.Add(evalTm);
                Nodes.Add(angRef);
                Nodes.Add(smpRate);
                Nodes.Add(frequency);
                Nodes.Add(hvRef);
                Nodes.Add(RmsCycles);
                Nodes.Add(Description);
                Nodes.Add(UnicodeDescription);
                Nodes.Add(CdcNamespace);
                Nodes.Add(cdcName);
                Nodes.Add(dataNs);
            }
        }
    }

    /// <summary>
    /// Data object with a single harmonic array named "har" plus scalar settings. Its edition
    /// choice and its two-set construction work the same way as in the phase-pair class above.
    /// </summary>
    [DataContract]
    public class TIec61850ModelCDC_HMV_Settings : TIec61850ModelCDC_NodeDO
    {
        public TIec61850ModelCDC_NodeDA Quality { get; set; }
        public TIec61850ModelCDC_NodeDA Timestamp { get; set; }
        /// <summary>
        /// Harmonics holds Vector_Settings elements for the first layout, and HarmonicsEd2 holds
        /// CMV_Settings elements for the second. Both are named "har".
        /// </summary>
        public TIec61850ModelCDC_NodeDO Harmonics { get; set; }
        /// <summary>
        /// This class has no angRef attribute. Its scalar list otherwise matches the phase-pair
        /// class.
        /// </summary>
        public TIec61850ModelCDC_NodeDA numHar { get; set; }
        public TIec61850ModelCDC_NodeDA numCyc { get; set; }
        public TIec61850ModelCDC_NodeDA evalTm { get; set; }
        public TIec61850ModelCDC_Unit_Settings units { get; set; }
        public TIec61850ModelCDC_NodeDA smpRate { get; set; }
        public TIec61850ModelCDC_NodeDA frequency { get; set; }
        public TIec61850ModelCDC_NodeDA hvRef { get; set; }
        public TIec61850ModelCDC_NodeDA RmsCycles { get; set; }
        public TIec61850ModelCDC_NodeDA Description { get; set; }
        public TIec61850ModelCDC_NodeDA UnicodeDescription { get; set; }
        public TIec61850ModelCDC_NodeDA CdcNamespace { get; set; }
        public TIec61850ModelCDC_NodeDA cdcName { get; set; }
        public TIec61850ModelCDC_NodeDA dataNs { get; set; }
        public TIec61850ModelCDC_NodeDO HarmonicsEd2 { get; set; }

        /// <summary>
        /// The preconditions match the phase-pair constructor: the model, its deviceInfo.version
        /// and its Iec61850 must be non-null.
        /// </summary>
        public TIec61850ModelCDC_HMV_Settings(Encs3mV2Model model) : base()
        {
            Quality = new TIec61850ModelCDC_NodeDA()
            {
                Name = "q"
            };
            Timestamp = new TIec61850ModelCDC_NodeDA()
            {
                Name = "t"
            };
            Harmonics = new TIec61850ModelCDC_NodeDO()
            {
                Name = "har"
            };
            // The count here comes from the HMV lookup, which may differ from the phase-pair and
            // wye counts for the same firmware version. A count of 5 gives children "[0]" through
            // "[4]".
            for (int i = 0; i < Encs3mV3Constants.IEC61850_MODEL_CDC_HMV_MAX_HARMONIC((Encs3mV2Version)model.deviceInfo.version.ver_proshivka); i++)
            {
                Harmonics.Nodes.Add(new TIec61850ModelCDC_Vector_Settings(model)
                {
                    Name = $"[{i}]"
                });
            }
            numHar = new TIec61850ModelCDC_NodeDA()
            {
                Name = "numHar",
                DataType = TIec61850ModelCDC_DataTypeEnum.INT16U
            };
            numCyc = new TIec61850ModelCDC_NodeDA()
            {
                Name = "numCyc",
                DataType = TIec61850ModelCDC_DataTypeEnum.INT16U
            };
            evalTm = new TIec61850ModelCDC_NodeDA()
            {
                Name = "evalTm",
                DataType = TIec61850ModelCDC_DataTypeEnum.INT16U
            };
            // units is built here for both layouts but attached only when the edition is null or
            // Edition 1.
            units = new TIec61850ModelCDC_Unit_Settings(model)
            {
                Name = "units"
            };
            smpRate = new TIec61850ModelCDC_NodeDA()
            {
                Name = "smpRate",
                DataType = TIec61850ModelCDC_DataTypeEnum.INT32U
            };
            frequency = new TIec61850ModelCDC_NodeDA()
            {
                Name = "frequency",
                DataType = TIec61850ModelCDC_DataTypeEnum.FLOAT32
            };
            hvRef = new TIec61850ModelCDC_NodeDA()
            {
                Name = "hvRef",
                DataType = TIec61850ModelCDC_DataTypeEnum.ENUMERATED
            };
            RmsCycles = new TIec61850ModelCDC_NodeDA()
            {
                Name = "rmsCyc",
                DataType = TIec61850ModelCDC_DataTypeEnum.INT16U
            };
            Description = new TIec61850ModelCDC_NodeDA()
            {
                Name = "d",
                DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING
            };
            UnicodeDescription = new TIec61850ModelCDC_NodeDA()
            {
                Name = "dU",
                DataType = TIec61850ModelCDC_DataTypeEnum.UNICODE_STRING
            };
            CdcNamespace = new TIec61850ModelCDC_NodeDA()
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
            // HarmonicsEd2 is a separate container from Harmonics, filled by its own loop with
            // CMV_Settings elements.
            HarmonicsEd2 = new TIec61850ModelCDC_NodeDO()
            {
                Name = "har"
            };
            // This loop repeats the HMV count lookup. The result must match the first loop for the
            // two layouts to have the same array length.
            for (int i = 0; i < Encs3mV3Constants.IEC61850_MODEL_CDC_HMV_MAX_HARMONIC((Encs3mV2Version)model.deviceInfo.version.ver_proshivka); i++)
            {
                HarmonicsEd2.Nodes.Add(new TIec61850ModelCDC_CMV_Settings(model)
                {
                    Name = $"[{i}]"
                });
            }
            // This is the same edition test as in the other two classes. A null standard selects
            // the first layout.
            if (model.Iec61850.Standart == null || model.Iec61850.Standart.Edition == TIec61850Edition.EDITION_1)
            {
                // In the first layout, q and t precede the harmonic array, and units follows
                // evalTm.
                Nodes.Add(Quality);
                Nodes.Add(Timestamp);
                Nodes.Add(Harmonics);
                Nodes.Add(numHar);
                Nodes.Add(numCyc);
                Nodes.Add(evalTm);
                Nodes.Add(units);
                Nodes.Add(smpRate);
                Nodes.Add(frequency);
                Nodes.Add(hvRef);
                Nodes.Add(RmsCycles);
                Nodes.Add(Description);
                Nodes.Add(UnicodeDescription);
                Nodes.Add(CdcNamespace);
                Nodes.Add(cdcName);
                Nodes.Add(dataNs);
            }
            else
            {
                // The second layout opens with the CMV-based array and drops q, t and units. The
                // remaining scalars keep their relative order.
                Nodes.Add(HarmonicsEd2);
                Nodes.Add(numHar);
                Nodes.Add(numCyc);
                Nodes.Add(evalTm);
                Nodes.Add(smpRate);
                Nodes.Add(frequency);
                Nodes.Add(hvRef);
                Nodes.Add(RmsCycles);
                Nodes.Add(Description);
                Nodes.Add(UnicodeDescription);
                Nodes.Add(CdcNamespace);
                Nodes.Add(cdcName);
                Nodes.Add(dataNs);
            }
        }
    }

    /// <summary>
    /// Data object with six harmonic arrays: phases A, B and C, neutral, net and residual, plus
    /// scalar settings. Its two-set construction and edition choice work the same way as in the
    /// other two classes.
    /// </summary>
    [DataContract]
    public class TIec61850ModelCDC_HWYE_Settings : TIec61850ModelCDC_NodeDO
    {
        public TIec61850ModelCDC_NodeDA Quality { get; set; }
        public TIec61850ModelCDC_NodeDA Timestamp { get; set; }
        public TIec61850ModelCDC_NodeDO PhaseAHarmonics { get; set; }
        public TIec61850ModelCDC_NodeDO PhaseBHarmonics { get; set; }
        public TIec61850ModelCDC_NodeDO PhaseCHarmonics { get; set; }
        /// <summary>
        /// neutHar, netHar and resHar are filled in the same loop as the phase arrays, so all six
        /// first-layout arrays have equal length.
        /// </summary>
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
        public TIec61850ModelCDC_NodeDA RmsCycles { get; set; }
        public TIec61850ModelCDC_NodeDA Description { get; set; }
        public TIec61850ModelCDC_NodeDA UnicodeDescription { get; set; }
        public TIec61850ModelCDC_NodeDA CdcNamespace { get; set; }
        public TIec61850ModelCDC_NodeDA cdcName { get; set; }
        public TIec61850ModelCDC_NodeDA dataNs { get; set; }
        /// <summary>
        /// These second-layout containers reuse the Names of the first-layout containers. The
        /// neutral, net and residual ones are held in the properties with the _ed2_0 suffix.
        /// </summary>
        public TIec61850ModelCDC_NodeDO PhaseAHarmonicsEd2 { get; set; }
        public TIec61850ModelCDC_NodeDO PhaseBHarmonicsEd2 { get; set; }
        public TIec61850ModelCDC_NodeDO PhaseCHarmonicsEd2 { get; set; }
        public TIec61850ModelCDC_NodeDO neutHar_ed2_0 { get; set; }
        public TIec61850ModelCDC_NodeDO netHar_ed2_0 { get; set; }
        public TIec61850ModelCDC_NodeDO resHar_ed2_0 { get; set; }

        /// <summary>
        /// The same non-null preconditions on the model, its deviceInfo.version and its Iec61850
        /// apply here. Each iteration of each loop creates six element subtrees.
        /// </summary>
        public TIec61850ModelCDC_HWYE_Settings(Encs3mV2Model model) : base()
        {
            Quality = new TIec61850ModelCDC_NodeDA()
            {
                Name = "q"
            };
            Timestamp = new TIec61850ModelCDC_NodeDA()
            {
                Name = "t"
            };
            PhaseAHarmonics = new TIec61850ModelCDC_NodeDO()
            {
                Name = "phsAHar"
            };
            PhaseBHarmonics = new TIec61850ModelCDC_NodeDO()
            {
                Name = "phsBHar"
            };
            PhaseCHarmonics = new TIec61850ModelCDC_NodeDO()
            {
                Name = "phsCHar"
            };
            neutHar = new TIec61850ModelCDC_NodeDO()
            {
                Name = "neutHar"
            };
            netHar = new TIec61850ModelCDC_NodeDO()
            {
                Name = "netHar"
            };
            resHar = new TIec61850ModelCDC_NodeDO()
            {
                Name = "resHar"
            };

            // The count comes from the HWYE lookup on the firmware version. A count of zero or
            // less leaves all six first-layout arrays empty.
            for (int i = 0; i < Encs3mV3Constants.IEC61850_MODEL_CDC_HWYE_MAX_HARMONIC((Encs3mV2Version)model.deviceInfo.version.ver_proshivka); i++)
            {
                // All six containers receive an element with the same "[i]" name on each pass. For
                // example, with a count of 2, each one ends with "[0]" and "[1]".
                PhaseAHarmonics.Nodes.Add(new TIec61850ModelCDC_Vector_Settings(model)
                {
                    Name = $"[{i}]"
                });
                PhaseBHarmonics.Nodes.Add(new TIec61850ModelCDC_Vector_Settings(model)
                {
                    Name = $"[{i}]"
                });
                PhaseCHarmonics.Nodes.Add(new TIec61850ModelCDC_Vector_Settings(model)
                {
                    Name = $"[{i}]"
                });
                neutHar.Nodes.Add(new TIec61850ModelCDC_Vector_Settings(model)
                {
                    Name = $"[{i}]"
                });
                netHar.Nodes.Add(new TIec61850ModelCDC_Vector_Settings(model)
                {
                    Name = $"[{i}]"
                });
                resHar.Nodes.Add(new TIec61850ModelCDC_Vector_Settings(model)
                {
                    Name = $"[{i}]"
                });
            }
            numHar = new TIec61850ModelCDC_NodeDA()
            {
                Name = "numHar",
                DataType = TIec61850ModelCDC_DataTypeEnum.INT16U
            };
            numCyc = new TIec61850ModelCDC_NodeDA()
            {
                Name = "numCyc",
                DataType = TIec61850ModelCDC_DataTypeEnum.INT16U
            };
            evalTm = new TIec61850ModelCDC_NodeDA()
            {
                Name = "evalTm",
                DataType = TIec61850ModelCDC_DataTypeEnum.INT16U
            };
            units = new TIec61850ModelCDC_Unit_Settings(model)
            {
                Name = "units"
            };
            angRef = new TIec61850ModelCDC_NodeDA()
            {
                Name = "angRef",
                DataType = TIec61850ModelCDC_DataTypeEnum.ENUMERATED
            };
            smpRate = new TIec61850ModelCDC_NodeDA()
            {
                Name = "smpRate",
                DataType = TIec61850ModelCDC_DataTypeEnum.INT32U
            };
            frequency = new TIec61850ModelCDC_NodeDA()
            {
                Name = "frequency",
                DataType = TIec61850ModelCDC_DataTypeEnum.FLOAT32
            };
            hvRef = new TIec61850ModelCDC_NodeDA()
            {
                Name = "hvRef",
                DataType = TIec61850ModelCDC_DataTypeEnum.ENUMERATED
            };
            RmsCycles = new TIec61850ModelCDC_NodeDA()
            {
                Name = "rmsCyc",
                DataType = TIec61850ModelCDC_DataTypeEnum.INT16U
            };
            Description = new TIec61850ModelCDC_NodeDA()
            {
                Name = "d",
                DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING
            };
            UnicodeDescription = new TIec61850ModelCDC_NodeDA()
            {
                Name = "dU",
                DataType = TIec61850ModelCDC_DataTypeEnum.UNICODE_STRING
            };
            CdcNamespace = new TIec61850ModelCDC_NodeDA()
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
            // The second-layout containers are created empty and filled by the CMV loop below.
            // They share no children with the first-layout containers.
            PhaseAHarmonicsEd2 = new TIec61850ModelCDC_NodeDO()
            {
                Name = "phsAHar"
            };
            PhaseBHarmonicsEd2 = new TIec61850ModelCDC_NodeDO()
            {
                Name = "phsBHar"
            };
            PhaseCHarmonicsEd2 = new TIec61850ModelCDC_NodeDO()
            {
                Name = "phsCHar"
            };
            neutHar_ed2_0 = new TIec61850ModelCDC_NodeDO()
            {
                Name = "neutHar"
            };
            netHar_ed2_0 = new TIec61850ModelCDC_NodeDO()
            {
                Name = "netHar"
            };
            resHar_ed2_0 = new TIec61850ModelCDC_NodeDO()
            {
                Name = "resHar"
            };

            // This repeats the HWYE count lookup, so for a given firmware version both layouts get
            // the same array length.
            for (int i = 0; i < Encs3mV3Constants.IEC61850_MODEL_CDC_HWYE_MAX_HARMONIC((Encs3mV2Version)model.deviceInfo.version.ver_proshivka); i++)
            {
                // Each pass adds one CMV_Settings element per container, built from the model and
                // named by its bracketed index.
                PhaseAHarmonicsEd2.Nodes.Add(new TIec61850ModelCDC_CMV_Settings(model)
                {
                    Name = $"[{i}]"
                });
                PhaseBHarmonicsEd2.Nodes.Add(new TIec61850ModelCDC_CMV_Settings(model)
                {
                    Name = $"[{i}]"
                });
                PhaseCHarmonicsEd2.Nodes.Add(new TIec61850ModelCDC_CMV_Settings(model)
                {
                    Name = $"[{i}]"
                });
                neutHar_ed2_0.Nodes.Add(new TIec61850ModelCDC_CMV_Settings(model)
                {
                    Name = $"[{i}]"
                });
                netHar_ed2_0.Nodes.Add(new TIec61850ModelCDC_CMV_Settings(model)
                {
                    Name = $"[{i}]"
                });
                resHar_ed2_0.Nodes.Add(new TIec61850ModelCDC_CMV_Settings(model)
                {
                    Name = $"[{i}]"
                });
            }
            // A null standard or Edition 1 attaches the Vector-based arrays together with q, t and
            // units. Any other edition attaches the CMV-based arrays without them.
            if (model.Iec61850.Standart == null || model.Iec61850.Standart.Edition == TIec61850Edition.EDITION_1)
            {
                Nodes.Add(Quality);
                Nodes.Add(Timestamp);
                Nodes.Add(PhaseAHarmonics);
                Nodes.Add(PhaseBHarmonics);
                Nodes.Add(PhaseCHarmonics);
                // In this layout, the neutral, net and residual arrays follow the three phase
                // arrays and come before numHar.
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
                Nodes.Add(RmsCycles);
                Nodes.Add(Description);
                Nodes.Add(UnicodeDescription);
                Nodes.Add(CdcNamespace);
                Nodes.Add(cdcName);
                Nodes.Add(dataNs);
            }
            else
            {
                // The second layout keeps the same six-array order: phases A, B, C, then neutral,
                // net and residual.
                Nodes.Add(PhaseAHarmonicsEd2);
                Nodes.Add(PhaseBHarmonicsEd2);
                Nodes.Add(PhaseCHarmonicsEd2);
                Nodes.Add(neutHar_ed2_0);
                Nodes.Add(netHar_ed2_0);
                Nodes.Add(resHar_ed2_0);
                // This is the same scalar sequence as the first layout, minus units. angRef stays
                // between evalTm and smpRate.
                Nodes.Add(numHar);
                Nodes.Add(numCyc);
                Nodes.Add(evalTm);
                Nodes.Add(angRef);
                Nodes.Add(smpRate);
                Nodes.Add(frequency);
                Nodes.Add(hvRef);
                Nodes.Add(RmsCycles);
                Nodes.Add(Description);
                Nodes.Add(UnicodeDescription);
                Nodes.Add(CdcNamespace);
                Nodes.Add(cdcName);
                Nodes.Add(dataNs);
            }
        }
    }
}
