/*
 * Builds the settings tree for an MSQI logical node of an Encs3mV2 model. The constructor creates
 * a Common block and thirteen named data-object settings, each given the same model instance, then
 * appends the thirteen to the inherited Nodes collection. There is no check on the standard
 * edition here, so every edition gets the same list in the same order.
 */
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encs.Encs3mV2.Model
{
	[DataContract]
	public class TIec61850ModelLN_MSQI_Settings : TIec61850ModelCDC_NodeLN
	{
        /// <summary>
        /// SeqA, SeqV and DQ0Seq use the SEQ settings type, while the Imb and MaxImb properties use
        /// WYE, DEL or MV as declared; every property is non-null once the constructor returns.
        /// </summary>
        public TIec61850ModelCDC_SEQ_Settings SeqA { get; set; }
        public TIec61850ModelCDC_SEQ_Settings SeqV { get; set; }
        public TIec61850ModelCDC_SEQ_Settings DQ0Seq { get; set; }
        public TIec61850ModelCDC_WYE_Settings ImbA { get; set; }
        public TIec61850ModelCDC_MV_Settings ImbNgA { get; set; }
        public TIec61850ModelCDC_MV_Settings ImbNgV { get; set; }
        public TIec61850ModelCDC_DEL_Settings ImbPPV { get; set; }
        public TIec61850ModelCDC_WYE_Settings ImbV { get; set; }
        public TIec61850ModelCDC_MV_Settings ImbZroA { get; set; }
        public TIec61850ModelCDC_MV_Settings ImbZroV { get; set; }
        public TIec61850ModelCDC_MV_Settings MaxImbA { get; set; }
        public TIec61850ModelCDC_MV_Settings MaxImbPPV { get; set; }
        public TIec61850ModelCDC_MV_Settings MaxImbV { get; set; }

        public TIec61850ModelLN_MSQI_Settings(Encs3mV2Model model)
            : base(model)
        {
            // Common is assigned but not appended to Nodes, so it stays outside the thirteen-entry
            // list.
            Common = new TIec61850ModelLN_Common_Settings(model) { Name = "Common" };

            // Each Name string matches its property name, and that string is the identifier the
            // child carries inside Nodes.
            SeqA = new TIec61850ModelCDC_SEQ_Settings(model) { Name = "SeqA" };
            SeqV = new TIec61850ModelCDC_SEQ_Settings(model) { Name = "SeqV" };
            DQ0Seq = new TIec61850ModelCDC_SEQ_Settings(model) { Name = "DQ0Seq" };
            ImbA = new TIec61850ModelCDC_WYE_Settings(model) { Name = "ImbA" };
            ImbNgA = new TIec61850ModelCDC_MV_Settings(model) { Name = "ImbNgA" };
            ImbNgV = new TIec61850ModelCDC_MV_Settings(model) { Name = "ImbNgV" };
            ImbPPV = new TIec61850ModelCDC_DEL_Settings(model) { Name = "ImbPPV" };
            ImbV = new TIec61850ModelCDC_WYE_Settings(model) { Name = "ImbV" };
            ImbZroA = new TIec61850ModelCDC_MV_Settings(model) { Name = "ImbZroA" };
            ImbZroV = new TIec61850ModelCDC_MV_Settings(model) { Name = "ImbZroV" };
            MaxImbA = new TIec61850ModelCDC_MV_Settings(model) { Name = "MaxImbA" };
            MaxImbPPV = new TIec61850ModelCDC_MV_Settings(model) { Name = "MaxImbPPV" };
            MaxImbV = new TIec61850ModelCDC_MV_Settings(model) { Name = "MaxImbV" };

            // Insertion order follows the property declarations, so Nodes runs from SeqA to
            // MaxImbV.
            Nodes.Add(SeqA);
            Nodes.Add(SeqV);
            Nodes.Add(DQ0Seq);
            Nodes.Add(ImbA);
            Nodes.Add(ImbNgA);
            Nodes.Add(ImbNgV);
            Nodes.Add(ImbPPV);
            Nodes.Add(ImbV);
            Nodes.Add(ImbZroA);
            Nodes.Add(ImbZroV);
            Nodes.Add(MaxImbA);
            Nodes.Add(MaxImbPPV);
            Nodes.Add(MaxImbV);
		}
	}
}
