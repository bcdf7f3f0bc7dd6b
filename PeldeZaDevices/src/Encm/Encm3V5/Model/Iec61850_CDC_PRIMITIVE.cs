/*
 * Builds the settings-side attribute trees for several composite data classes. Each constructor
 * creates its named, typed children and appends them to the inherited Nodes collection, so the
 * order of the Add calls sets the child order. The point and range classes read the model's
 * standard edition to decide which children to attach. The range and vector classes nest
 * analogue-value settings built with the same model, so the nested parts follow the same edition
 * choice. The remaining classes accept the model but do not read it.
 */
using System.Runtime.Serialization;
namespace PeldeZa.Devices.Encm.Encm3V5.Model
{
    [DataContract]
    public class TIec61850ModelCDC_Point_Settings : TIec61850ModelCDC_NodeDO
    {
        /// <summary>
        /// Each of these properties gets an instance in the constructor, even when that child is
        /// not attached to Nodes.
        /// </summary>
        public TIec61850ModelCDC_NodeDA xVal { get; set; }
        public TIec61850ModelCDC_NodeDA yVal { get; set; }
        public TIec61850ModelCDC_NodeDA zVal { get; set; }
        public TIec61850ModelCDC_Point_Settings(Encm3V5Model model)
        {
            // All three coordinates are created before the edition check, so zVal is never null
            // even when it is left out of the tree.
            xVal = new TIec61850ModelCDC_NodeDA { Name = "xVal", DataType = TIec61850ModelCDC_DataTypeEnum.FLOAT32 };
            yVal = new TIec61850ModelCDC_NodeDA { Name = "yVal", DataType = TIec61850ModelCDC_DataTypeEnum.FLOAT32 };
            zVal = new TIec61850ModelCDC_NodeDA { Name = "zVal", DataType = TIec61850ModelCDC_DataTypeEnum.FLOAT32 };

            // A missing standard fails the first test and takes the else branch, so it is treated
            // like Edition 1. With Edition_1 or no standard, Nodes gets xVal and yVal (two
            // children). With any other edition it gets xVal, yVal and zVal (three children).
            if (model.Iec61850.Standart != null && model.Iec61850.Standart.Edition != Iec61850EditionEnum.Edition_1)
            {
                Nodes.Add(xVal);
                Nodes.Add(yVal);
                Nodes.Add(zVal);
            }
            else
            {
                Nodes.Add(xVal);
                Nodes.Add(yVal);
            }
        }
    }
    [DataContract]
    public class TIec61850ModelCDC_PulseConfig_Settings : TIec61850ModelCDC_NodeDO
    {
        /// <summary>
        /// The qualifier is an enumerated attribute; the two durations and the pulse count are
        /// unsigned 32-bit values.
        /// </summary>
        public TIec61850ModelCDC_NodeDA cmdQual { get; set; }
        public TIec61850ModelCDC_NodeDA onDur { get; set; }
        public TIec61850ModelCDC_NodeDA offDur { get; set; }
        public TIec61850ModelCDC_NodeDA numPls { get; set; }
        public TIec61850ModelCDC_PulseConfig_Settings(Encm3V5Model model)
        {
            cmdQual = new TIec61850ModelCDC_NodeDA { Name = "cmdQual", DataType = TIec61850ModelCDC_DataTypeEnum.ENUMERATED };
            onDur = new TIec61850ModelCDC_NodeDA { Name = "onDur", DataType = TIec61850ModelCDC_DataTypeEnum.INT32U };
            offDur = new TIec61850ModelCDC_NodeDA { Name = "offDur", DataType = TIec61850ModelCDC_DataTypeEnum.INT32U };
            numPls = new TIec61850ModelCDC_NodeDA { Name = "numPls", DataType = TIec61850ModelCDC_DataTypeEnum.INT32U };

            // Always four children in this fixed order; the model parameter plays no part here.
            Nodes.Add(cmdQual);
            Nodes.Add(onDur);
            Nodes.Add(offDur);
            Nodes.Add(numPls);
        }
    }
    [DataContract]
    public class TIec61850ModelCDC_RangeConfig_Settings : TIec61850ModelCDC_NodeDO
    {
        /// <summary>
        /// The limits and bounds are full analogue-value nodes rather than single attributes, so
        /// each carries its own child tree built from the same model.
        /// </summary>
        public TIec61850ModelCDC_AnalogueValue_Settings hhLim { get; set; }
        public TIec61850ModelCDC_AnalogueValue_Settings hLim { get; set; }
        public TIec61850ModelCDC_AnalogueValue_Settings lLim { get; set; }
        public TIec61850ModelCDC_AnalogueValue_Settings llLim { get; set; }
        public TIec61850ModelCDC_AnalogueValue_Settings min { get; set; }
        public TIec61850ModelCDC_AnalogueValue_Settings max { get; set; }
        public TIec61850ModelCDC_NodeDA limDb { get; set; }
        public TIec61850ModelCDC_RangeConfig_Settings(Encm3V5Model model)
        {
            // The object initializer sets Name after the nested constructor has finished, so the
            // constructor itself cannot rely on this name.
            hhLim = new TIec61850ModelCDC_AnalogueValue_Settings(model) { Name = "hhLim" };
            hLim = new TIec61850ModelCDC_AnalogueValue_Settings(model) { Name = "hLim" };
            lLim = new TIec61850ModelCDC_AnalogueValue_Settings(model) { Name = "lLim" };
            llLim = new TIec61850ModelCDC_AnalogueValue_Settings(model) { Name = "llLim" };
            min = new TIec61850ModelCDC_AnalogueValue_Settings(model) { Name = "min" };
            max = new TIec61850ModelCDC_AnalogueValue_Settings(model) { Name = "max" };
            limDb = new TIec61850ModelCDC_NodeDA { Name = "limDb", DataType = TIec61850ModelCDC_DataTypeEnum.INT32U };

            // This uses the same edition test as the point settings. The only difference between
            // the branches is limDb. With Edition 1 or no standard there are six children;
            // otherwise limDb is appended as a seventh, last in order.
            if (model.Iec61850.Standart != null && model.Iec61850.Standart.Edition != Iec61850EditionEnum.Edition_1)
            {
                Nodes.Add(hhLim);
                Nodes.Add(hLim);
                Nodes.Add(lLim);
                Nodes.Add(llLim);
                Nodes.Add(min);
                Nodes.Add(max);
                Nodes.Add(limDb);
            }
            else
            {
                Nodes.Add(hhLim);
                Nodes.Add(hLim);
                Nodes.Add(lLim);
                Nodes.Add(llLim);
                Nodes.Add(min);
                Nodes.Add(max);
            }
        }
    }
    [DataContract]
    public class TIec61850ModelCDC_ScaledValueConfig_Settings : TIec61850ModelCDC_NodeDO
    {
        public TIec61850ModelCDC_NodeDA scaleFactor { get; set; }
        public TIec61850ModelCDC_NodeDA offset { get; set; }
        public TIec61850ModelCDC_ScaledValueConfig_Settings(Encm3V5Model model)
        {
            // Both scaling parameters are FLOAT32 and are attached unconditionally, scaleFactor
            // first.
            scaleFactor = new TIec61850ModelCDC_NodeDA { Name = "scaleFactor", DataType = TIec61850ModelCDC_DataTypeEnum.FLOAT32 };
            offset = new TIec61850ModelCDC_NodeDA { Name = "offset", DataType = TIec61850ModelCDC_DataTypeEnum.FLOAT32 };

            Nodes.Add(scaleFactor);
            Nodes.Add(offset);
        }
    }
    [DataContract]
    public class TIec61850ModelCDC_Unit_Settings : TIec61850ModelCDC_NodeDO
    {
        public TIec61850ModelCDC_NodeDA SIUnit { get; set; }
        public TIec61850ModelCDC_NodeDA multiplier { get; set; }
        public TIec61850ModelCDC_Unit_Settings(Encm3V5Model model)
        {
            // Both unit attributes are enumerated, and their order in Nodes is SIUnit then
            // multiplier.
            SIUnit = new TIec61850ModelCDC_NodeDA { Name = "SIUnit", DataType = TIec61850ModelCDC_DataTypeEnum.ENUMERATED };
            multiplier = new TIec61850ModelCDC_NodeDA { Name = "multiplier", DataType = TIec61850ModelCDC_DataTypeEnum.ENUMERATED };
            Nodes.Add(SIUnit);
            Nodes.Add(multiplier);
        }
    }
    [DataContract]
    public class TIec61850ModelCDC_ValWithTrans_Settings : TIec61850ModelCDC_NodeDO
    {
        public TIec61850ModelCDC_NodeDA posVal { get; set; }
        public TIec61850ModelCDC_NodeDA transInd { get; set; }
        public TIec61850ModelCDC_ValWithTrans_Settings(Encm3V5Model model)
        {
            // posVal is a signed 8-bit value and transInd a boolean; both are attached whatever
            // the edition.
            posVal = new TIec61850ModelCDC_NodeDA { Name = "posVal", DataType = TIec61850ModelCDC_DataTypeEnum.INT8 };
            transInd = new TIec61850ModelCDC_NodeDA { Name = "transInd", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };
            Nodes.Add(posVal);
            Nodes.Add(transInd);
        }
    }
    [DataContract]
    public class TIec61850ModelCDC_Vector_Settings : TIec61850ModelCDC_NodeDO
    {
        public TIec61850ModelCDC_AnalogueValue_Settings mag { get; set; }
        public TIec61850ModelCDC_AnalogueValue_Settings ang { get; set; }
        public TIec61850ModelCDC_Vector_Settings(Encm3V5Model model)
        {
            // Magnitude and angle are nested analogue-value nodes that receive the model, so any
            // edition-dependent structure inside them follows the model's edition.
            mag = new TIec61850ModelCDC_AnalogueValue_Settings(model) { Name = "mag" };
            ang = new TIec61850ModelCDC_AnalogueValue_Settings(model) { Name = "ang" };
            Nodes.Add(mag);
            Nodes.Add(ang);
        }
    }
}
