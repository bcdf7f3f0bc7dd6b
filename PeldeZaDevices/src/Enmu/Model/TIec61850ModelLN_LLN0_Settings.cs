/*
 * Models an IEC 61850 LLN0 logical node. After the base constructor takes the version, Common is
 * filled and two SPC objects, Diag and LEDRs, are appended.
 */
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Enmu.Model
{
    [DataContract]
    public class TIec61850ModelLN_LLN0_Settings : TIec61850ModelCDC_NodeLN
    {
        public TIec61850ModelLN_LLN0_Settings( EnmuVersion version ) : base( version )
        {
            this.Common = new TIec61850ModelLN_Common_Settings() { Name = "Common" };
            this.Nodes.Add( new TIec61850ModelCDC_SPC_Settings() { Name = "Diag" } );
            this.Nodes.Add( new TIec61850ModelCDC_SPC_Settings() { Name = "LEDRs" } );
        }
    }
}
