/*
 * Builds a range configuration settings node from six analogue value limits and one INT32U
 * attribute, limDb. hhLim, hLim, lLim, llLim, min and max are always added in that order, each
 * with its own i and f children. limDb is created every time but added only when the model's
 * edition is non-default.
 */
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    [DataContract]
    public class TIec61850ModelCDC_RangeConfig_Settings : TIec61850ModelCDC_NodeDO
    {
        public TIec61850ModelCDC_AnalogueValue_Settings hhLim { get; set; }

        public TIec61850ModelCDC_AnalogueValue_Settings hLim { get; set; }

        public TIec61850ModelCDC_AnalogueValue_Settings lLim { get; set; }

        public TIec61850ModelCDC_AnalogueValue_Settings llLim { get; set; }

        public TIec61850ModelCDC_AnalogueValue_Settings min { get; set; }

        public TIec61850ModelCDC_AnalogueValue_Settings max { get; set; }

        public TIec61850ModelCDC_NodeDA limDb { get; set; }

        /// <summary>
        /// model and model.Iec61850 must be non-null, since the edition check dereferences both;
        /// only a null Standart is tolerated.
        /// </summary>
        public TIec61850ModelCDC_RangeConfig_Settings(Encs3mEXModel model)
        {            
            // Each limit is a separate AnalogueValue_Settings instance, and the model is forwarded
            // to each one's constructor.
            hhLim = new TIec61850ModelCDC_AnalogueValue_Settings(model) {Name = "hhLim",};

            hLim = new TIec61850ModelCDC_AnalogueValue_Settings(model) {Name = "hLim",};

            lLim = new TIec61850ModelCDC_AnalogueValue_Settings(model) {Name = "lLim",};

            llLim = new TIec61850ModelCDC_AnalogueValue_Settings(model) {Name = "llLim",};

            min = new TIec61850ModelCDC_AnalogueValue_Settings(model) {Name = "min",};

            max = new TIec61850ModelCDC_AnalogueValue_Settings(model) {Name = "max",};

            // limDb is the only direct data attribute here. It is unsigned 32-bit, unlike the
            // signed INT32 i inside each limit.
            limDb = new TIec61850ModelCDC_NodeDA
            {
                Name = "limDb",
                DataType = TIec61850ModelCDC_DataTypeEnum.INT32U,
            };

            // A missing Standart, or an Edition equal to default(Iec61850EditionEnum), gives six
            // children. Any other edition adds limDb as a seventh, last in order.
            if (model.Iec61850.Standart == null || model.Iec61850.Standart.Edition == default(Iec61850EditionEnum))
            {
              Nodes.Add(hhLim);
              Nodes.Add(hLim);
              Nodes.Add(lLim);
              Nodes.Add(llLim);
              Nodes.Add(min);
              Nodes.Add(max);
            }
            else
            {
              Nodes.Add(hhLim);
              Nodes.Add(hLim);
              Nodes.Add(lLim);
              Nodes.Add(llLim);
              Nodes.Add(min);
              Nodes.Add(max);
              Nodes.Add(limDb);
            }
        }
    }
}
