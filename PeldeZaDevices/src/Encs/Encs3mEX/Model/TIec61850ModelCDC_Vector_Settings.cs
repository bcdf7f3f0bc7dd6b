/*
 * Builds a vector node from two analogue value children, mag then ang, each with its own INT32 i
 * and FLOAT32 f, so the vector holds four data attributes in all.
 */
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    [DataContract]
    public class TIec61850ModelCDC_Vector_Settings : TIec61850ModelCDC_NodeDO
    {
        public TIec61850ModelCDC_AnalogueValue_Settings mag { get; set; }

        public TIec61850ModelCDC_AnalogueValue_Settings ang { get; set; }

        public TIec61850ModelCDC_Vector_Settings(Encs3mEXModel model)
        {
            mag = new TIec61850ModelCDC_AnalogueValue_Settings(model){Name = "mag",};

            ang = new TIec61850ModelCDC_AnalogueValue_Settings(model){Name = "ang",};

            Nodes.Add(mag);
            Nodes.Add(ang);
        }
    }
}
