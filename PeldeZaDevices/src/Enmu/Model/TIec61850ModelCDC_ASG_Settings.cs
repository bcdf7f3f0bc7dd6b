/*
 * Builds the ASG settings node as a fixed ordered list of child nodes created in the constructor.
 * Eight children belong to the ASG data: analogue-value settings nodes, a unit node and a
 * scaled-value-config node. Five plain NodeDA children follow. Every instance therefore starts
 * with the same thirteen nodes in this order.
 */
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Enmu.Model
{

    [DataContract]
    //Класс CDC_ASG + CDC_NodeDA (d, cdcNs, cdcName, du, dataNs)
    public class TIec61850ModelCDC_ASG_Settings : TIec61850ModelCDC_NodeDO
    {
        /// <summary>
        /// The order of the Add calls sets the order of Nodes; anything that walks the children by
        /// position depends on it.
        /// </summary>
        public TIec61850ModelCDC_ASG_Settings()
        {
            Nodes.Add(new TIec61850ModelCDC_AnalogueValue_Settings { Name = "setMag" }); //CDC_ASG
            Nodes.Add(new TIec61850ModelCDC_AnalogueValue_Settings { Name = "setMag" }); //CDC_ASG
            Nodes.Add(new TIec61850ModelCDC_AnalogueValue_Settings { Name = "setMag" }); //CDC_ASG
            Nodes.Add(new TIec61850ModelCDC_Unit_Settings { Name = "units" }); //CDC_ASG
            Nodes.Add(new TIec61850ModelCDC_ScaledValueConfig_Settings { Name = "sVC" }); //CDC_ASG
            Nodes.Add(new TIec61850ModelCDC_AnalogueValue_Settings { Name = "minVal" }); //CDC_ASG
            Nodes.Add(new TIec61850ModelCDC_AnalogueValue_Settings { Name = "maxVal" }); //CDC_ASG
            Nodes.Add(new TIec61850ModelCDC_AnalogueValue_Settings { Name = "stepSize" }); //CDC_ASG
            //CDC_NodeDA
            Nodes.Add(new TIec61850ModelCDC_NodeDA { Name = "d" });
            Nodes.Add(new TIec61850ModelCDC_NodeDA { Name = "dU" });
            Nodes.Add(new TIec61850ModelCDC_NodeDA { Name = "cdcNs" });
            Nodes.Add(new TIec61850ModelCDC_NodeDA { Name = "cdcName" });
            Nodes.Add(new TIec61850ModelCDC_NodeDA { Name = "dataNs" });
        }
    }
}
