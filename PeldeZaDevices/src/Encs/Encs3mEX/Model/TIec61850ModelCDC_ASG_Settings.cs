/*
 * Builds the fixed child tree of an ASG settings data object. The constructor creates thirteen
 * children and adds them to the inherited Nodes collection in a set order: three setMag analogue
 * values, units, sVC, minVal, maxVal and stepSize, then five string attributes. The composite
 * children come from the sibling settings classes. Each analogue value brings its own i and f
 * children, and units and sVC bring two children each. The model argument is used only to pass on
 * to those composite constructors.
 */
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    [DataContract]
    public class TIec61850ModelCDC_ASG_Settings : TIec61850ModelCDC_NodeDO
    {
        /// <summary>
        /// SP_setMag, SG_setMag and SE_setMag all get the Name "setMag". Among the children, only
        /// the property that holds each one and its position in Nodes tell them apart.
        /// </summary>
        public TIec61850ModelCDC_AnalogueValue_Settings SP_setMag { get; set; }                

        public TIec61850ModelCDC_AnalogueValue_Settings SG_setMag { get; set; }

        public TIec61850ModelCDC_AnalogueValue_Settings SE_setMag { get; set; }

        public TIec61850ModelCDC_Unit_Settings units { get; set; }

        public TIec61850ModelCDC_ScaledValueConfig_Settings sVC { get; set; }

        public TIec61850ModelCDC_AnalogueValue_Settings minVal { get; set; }

        public TIec61850ModelCDC_AnalogueValue_Settings maxVal { get; set; }

        public TIec61850ModelCDC_AnalogueValue_Settings stepSize { get; set; }

        public TIec61850ModelCDC_NodeDA d { get; set; }
        public TIec61850ModelCDC_NodeDA dU { get; set; }
        public TIec61850ModelCDC_NodeDA cdcNs { get; set; }
        public TIec61850ModelCDC_NodeDA cdcName { get; set; }
        public TIec61850ModelCDC_NodeDA dataNs { get; set; }

        public TIec61850ModelCDC_ASG_Settings(Encs3mEXModel model)
        {
            SP_setMag = new TIec61850ModelCDC_AnalogueValue_Settings(model){Name = "setMag",};

            SG_setMag = new TIec61850ModelCDC_AnalogueValue_Settings(model){Name = "setMag",};

            SE_setMag = new TIec61850ModelCDC_AnalogueValue_Settings(model){Name = "setMag",};

            units = new TIec61850ModelCDC_Unit_Settings(model){Name = "units",};

            sVC = new TIec61850ModelCDC_ScaledValueConfig_Settings(model){Name = "sVC",};

            minVal = new TIec61850ModelCDC_AnalogueValue_Settings(model){Name = "minVal",};

            maxVal = new TIec61850ModelCDC_AnalogueValue_Settings(model){Name = "maxVal",};

            stepSize = new TIec61850ModelCDC_AnalogueValue_Settings(model){Name = "stepSize",};

            // Of the five string attributes, only dU is UNICODE_STRING; d, cdcNs, cdcName and
            // dataNs are VISIBLE_STRING.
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

            // Children are added in declaration order, so the first three entries this constructor
            // adds to Nodes all carry the name setMag. Reordering these calls changes that
            // positional layout.
            Nodes.Add(SP_setMag);
            Nodes.Add(SG_setMag);
            Nodes.Add(SE_setMag);
            Nodes.Add(units);
            Nodes.Add(sVC);
            Nodes.Add(minVal);
            Nodes.Add(maxVal);
            Nodes.Add(stepSize);
            Nodes.Add(d);
            Nodes.Add(dU);
            Nodes.Add(cdcNs);
            Nodes.Add(cdcName);
            Nodes.Add(dataNs);
        }
    }
}
