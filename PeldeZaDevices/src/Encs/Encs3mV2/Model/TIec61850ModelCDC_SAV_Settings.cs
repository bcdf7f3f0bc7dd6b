/*
 * Builds a data object with a single fixed layout of twelve children, appended to the inherited
 * Nodes list in the order they are created. Five children are composite settings built with the
 * model: instMag, min and max as AnalogueValue settings, plus units and sVC. The rest are NodeDA
 * leaves. No edition check is made, so the layout is the same for every model.
 */
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encs.Encs3mV2.Model
{
    [DataContract]
    public class TIec61850ModelCDC_SAV_Settings : TIec61850ModelCDC_NodeDO
    {
        public TIec61850ModelCDC_AnalogueValue_Settings instMag { get; set; }
        public TIec61850ModelCDC_NodeDA q { get; set; }
        public TIec61850ModelCDC_NodeDA t { get; set; }
        public TIec61850ModelCDC_Unit_Settings units { get; set; }
        public TIec61850ModelCDC_ScaledValueConfig_Settings sVC { get; set; }
        /// <summary>
        /// min and max are built the same way as instMag, from
        /// TIec61850ModelCDC_AnalogueValue_Settings with the model, and differ only by Name.
        /// </summary>
        public TIec61850ModelCDC_AnalogueValue_Settings min { get; set; }
        public TIec61850ModelCDC_AnalogueValue_Settings max { get; set; }
        public TIec61850ModelCDC_NodeDA d { get; set; }
        public TIec61850ModelCDC_NodeDA dU { get; set; }
        public TIec61850ModelCDC_NodeDA cdcNs { get; set; }
        public TIec61850ModelCDC_NodeDA cdcName { get; set; }
        public TIec61850ModelCDC_NodeDA dataNs { get; set; }

        public TIec61850ModelCDC_SAV_Settings(Encs3mV2Model model) : base()
        {
            instMag = new TIec61850ModelCDC_AnalogueValue_Settings(model) { Name = "instMag" };
            // q and t are left without a DataType, so they keep the NodeDA default.
            q = new TIec61850ModelCDC_NodeDA() { Name = "q" };
            t = new TIec61850ModelCDC_NodeDA() { Name = "t" };
            units = new TIec61850ModelCDC_Unit_Settings(model) { Name = "units" };
            sVC = new TIec61850ModelCDC_ScaledValueConfig_Settings(model) { Name = "sVC" };
            min = new TIec61850ModelCDC_AnalogueValue_Settings(model) { Name = "min" };
            max = new TIec61850ModelCDC_AnalogueValue_Settings(model) { Name = "max" };
            d = new TIec61850ModelCDC_NodeDA() { Name = "d", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            dU = new TIec61850ModelCDC_NodeDA() { Name = "dU", DataType = TIec61850ModelCDC_DataTypeEnum.UNICODE_STRING };
            cdcNs = new TIec61850ModelCDC_NodeDA() { Name = "cdcNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            cdcName = new TIec61850ModelCDC_NodeDA() { Name = "cdcName", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            dataNs = new TIec61850ModelCDC_NodeDA() { Name = "dataNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };

            // Nodes order matches the creation order above. A new child must be added here as well
            // as declared, or it will not appear in Nodes.
            Nodes.Add(instMag);
            Nodes.Add(q);
            Nodes.Add(t);
            Nodes.Add(units);
            Nodes.Add(sVC);
            Nodes.Add(min);
            Nodes.Add(max);
            Nodes.Add(d);
            Nodes.Add(dU);
            Nodes.Add(cdcNs);
            Nodes.Add(cdcName);
            Nodes.Add(dataNs);
        }
    }
}
