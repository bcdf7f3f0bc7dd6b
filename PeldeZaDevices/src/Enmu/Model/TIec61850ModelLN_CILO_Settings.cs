/*
 * Models an IEC 61850 CILO logical node. The version goes to the base constructor, Common gets its
 * own new block, and two SPS objects, EnaOpn and EnaCls, are appended.
 */
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Enmu.Model
{
    [DataContract]
    public class TIec61850ModelLN_CILO_Settings : TIec61850ModelCDC_NodeLN
    {
        public TIec61850ModelLN_CILO_Settings( EnmuVersion version ) : base( version )
        {
            this.Common = new TIec61850ModelLN_Common_Settings() { Name = "Common" };
            this.Nodes.Add( new TIec61850ModelCDC_SPS_Settings() { Name = "EnaOpn" } );
            this.Nodes.Add( new TIec61850ModelCDC_SPS_Settings() { Name = "EnaCls" } );
        }
    }
}
