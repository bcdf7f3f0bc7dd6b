/*
 * Builds the settings tree for an MSQI logical node. The constructor creates a Common settings
 * object and thirteen child settings objects, all bound to the same Encm3V5Model, and names each
 * child after the property that holds it. It then adds every child to the inherited Nodes
 * collection. Unlike the other node classes here, it has no edition check, so the same children
 * are registered in the same order whatever IEC 61850 edition the model declares.
 */
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encm.Encm3V5.Model
{
    [DataContract]
    public class TIec61850ModelLN_MSQI_Settings : TIec61850ModelCDC_NodeLN
    {
        #region Children
        /// <summary>
        /// Each property holds the same instance that is placed in Nodes. Code can reach a child
        /// directly by property or by walking Nodes generically, and both paths see one object.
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
        #endregion

        #region Constructor
        public TIec61850ModelLN_MSQI_Settings(Encm3V5Model model)
            : base(model)
        {
            // Common goes into its base property and is not added to Nodes by this constructor.
            // The object initializer sets Name only after the child's constructor has returned, so
            // that constructor cannot see the name.
            Common = new TIec61850ModelLN_Common_Settings(model) { Name = "Common" };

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

            // Children are added in declaration order, and all thirteen are added. Reordering
            // these calls changes the order of entries in Nodes.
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
        #endregion
    }
}
