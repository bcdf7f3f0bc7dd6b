/*
 * Builds the metering node's settings. The constructor creates a Common object and seven BCR
 * counter settings bound to the given model, then adds all seven counters to Nodes in declaration
 * order. There is no edition or profile check and ParametersCount is not set, so every model gets
 * the same seven children.
 */
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encs.Encs3mV2.Model
{
    [DataContract]
    public class TIec61850ModelLN_MMTR_Settings : TIec61850ModelCDC_NodeLN
    {
        public TIec61850ModelCDC_BCR_Settings TotVAh { get; set; }
        public TIec61850ModelCDC_BCR_Settings TotWh { get; set; }
        public TIec61850ModelCDC_BCR_Settings TotVArh { get; set; }
        public TIec61850ModelCDC_BCR_Settings SupWh { get; set; }
        public TIec61850ModelCDC_BCR_Settings SupVArh { get; set; }
        public TIec61850ModelCDC_BCR_Settings DmdWh { get; set; }
        public TIec61850ModelCDC_BCR_Settings DmdVArh { get; set; }

        public TIec61850ModelLN_MMTR_Settings(Encs3mV2Model model) : base(model)
        {
            // Common is assigned to the inherited property, but this constructor does not add it
            // to Nodes, so it is not one of the seven children.
            Common = new TIec61850ModelLN_Common_Settings(model) { Name = "Common" };
            TotVAh = new TIec61850ModelCDC_BCR_Settings(model) { Name = "TotVAh" };
            TotWh = new TIec61850ModelCDC_BCR_Settings(model) { Name = "TotWh" };
            TotVArh = new TIec61850ModelCDC_BCR_Settings(model) { Name = "TotVArh" };
            SupWh = new TIec61850ModelCDC_BCR_Settings(model) { Name = "SupWh" };
            SupVArh = new TIec61850ModelCDC_BCR_Settings(model) { Name = "SupVArh" };
            DmdWh = new TIec61850ModelCDC_BCR_Settings(model) { Name = "DmdWh" };
            DmdVArh = new TIec61850ModelCDC_BCR_Settings(model) { Name = "DmdVArh" };

            Nodes.Add(TotVAh);
            Nodes.Add(TotWh);
            Nodes.Add(TotVArh);
            Nodes.Add(SupWh);
            Nodes.Add(SupVArh);
            Nodes.Add(DmdWh);
            Nodes.Add(DmdVArh);
        }
    }
}
