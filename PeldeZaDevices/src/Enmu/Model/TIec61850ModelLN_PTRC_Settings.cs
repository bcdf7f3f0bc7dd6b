/*
 * Models an IEC 61850 PTRC logical node. The base gets version, Common is filled, and then five
 * objects are appended in this order: two ACT (Tr, Op), one ACD (Str) and two ING (TrMod,
 * TrPlsTmms).
 */
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Enmu.Model
{
    [DataContract]
    public class TIec61850ModelLN_PTRC_Settings : TIec61850ModelCDC_NodeLN
    {
        public TIec61850ModelLN_PTRC_Settings( EnmuVersion version ) : base( version )
        {
            this.Common = new TIec61850ModelLN_Common_Settings() { Name = "Common" };
            this.Nodes.Add( new TIec61850ModelCDC_ACT_Settings() { Name = "Tr" } );
            this.Nodes.Add( new TIec61850ModelCDC_ACT_Settings() { Name = "Op" } );
            this.Nodes.Add( new TIec61850ModelCDC_ACD_Settings() { Name = "Str" } );
            this.Nodes.Add( new TIec61850ModelCDC_ING_Settings() { Name = "TrMod" } );
            this.Nodes.Add( new TIec61850ModelCDC_ING_Settings() { Name = "TrPlsTmms" } );
        }
    }
}
