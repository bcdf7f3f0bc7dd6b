/*
 * Logical-node layer of the model tree, derived from the data object node. It keeps a reference to
 * the device model so that subclasses can choose their children from it. Subclass constructors
 * read IsSupportCorporateProfile while they fill Nodes, so the model and its device version must
 * already be set when those constructors run.
 */
using PeldeZa.Devices.Encs.Encs3mEX.ViewModel;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    /// <summary>
    /// Names the logical-node settings classes that may appear in a serialized tree, so the data
    /// contract serializer can resolve them.
    /// </summary>
    [System.Runtime.Serialization.DataContract]
    [KnownType(typeof(TIec61850ModelLN_Common_Settings))]
    [KnownType(typeof(TIec61850ModelLN_CILO_Settings))]
    [KnownType(typeof(TIec61850ModelLN_CSWI_Settings))]
    [KnownType(typeof(TIec61850ModelLN_GGIO_Settings))]
    [KnownType(typeof(TIec61850ModelLN_LLN0_Settings))]
    [KnownType(typeof(TIec61850ModelLN_LPHD_Settings))]
    [KnownType(typeof(TIec61850ModelLN_MMTR_Settings))]
    [KnownType(typeof(TIec61850ModelLN_MMXN_Settings))]
    [KnownType(typeof(TIec61850ModelLN_MMXU_Settings))]
    [KnownType(typeof(TIec61850ModelLN_MSQI_Settings))]
    [KnownType(typeof(TIec61850ModelLN_PTOC_Settings))]
    [KnownType(typeof(TIec61850ModelLN_PTRC_Settings))]
    [KnownType(typeof(TIec61850ModelLN_RBRF_Settings))]
    [KnownType(typeof(TIec61850ModelLN_TCTR_Settings))]
    [KnownType(typeof(TIec61850ModelLN_TVTR_Settings))]
    [KnownType(typeof(TIec61850ModelLN_XCBR_Settings))]
    [KnownType(typeof(TIec61850ModelLN_XSWI_Settings))]
    [KnownType(typeof(TIec61850ModelLN_ZAXN_Settings))]
    [KnownType(typeof(TIec61850ModelLN_ZBAT_Settings))]
    public class TIec61850ModelCDC_NodeLN : TIec61850ModelCDC_NodeDO
    {
        /// <summary>
        /// Not a data member, so it is not serialized. It is set only by the constructor.
        /// </summary>
        protected Encs3mEXModel _model { set; get; }

        /// <summary>
        /// Recomputed from the model's device version on every read rather than cached. A null
        /// model makes each read throw NullReferenceException.
        /// </summary>
        protected bool IsSupportCorporateProfile
        {
            get
            {
                return Encs3mEXFeatures.Iec61850_CorporateProfile_IsSupport(_model.deviceInfo.version);
            }
        }

        [System.Runtime.Serialization.DataMember]
        public TIec61850ModelLN_Common_Settings Common { set; get; }

        [System.Runtime.Serialization.DataMember]
        public byte LN_Type { set; get; }

        [System.Runtime.Serialization.DataMember]
        public byte LN_Index { set; get; }

        [System.Runtime.Serialization.DataMember]
        public string Prefix { set; get; }
        /// <summary>
        /// The implicit base call runs first, so Nodes already exists when a subclass constructor
        /// starts adding to it.
        /// </summary>
        public TIec61850ModelCDC_NodeLN(Encs3mEXModel model) { _model = model; }
    }
}
