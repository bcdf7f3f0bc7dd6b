/*
 * Models an IEC 61850 CSWI logical node. It passes version to the base, assigns a new Common
 * block, and appends six data objects in a fixed order.
 */
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Enmu.Model
{
    [DataContract]
    public class TIec61850ModelLN_CSWI_Settings : TIec61850ModelCDC_NodeLN
    {
        public TIec61850ModelLN_CSWI_Settings( EnmuVersion version ) : base( version )
        {
            this.Common = new TIec61850ModelLN_Common_Settings() { Name = "Common" };
            this.Nodes.Add( new TIec61850ModelCDC_DPC_Settings() { Name = "Pos" } );
            this.Nodes.Add( new TIec61850ModelCDC_DPC_Settings() { Name = "PosA" } );
            this.Nodes.Add( new TIec61850ModelCDC_DPC_Settings() { Name = "PosB" } );
            this.Nodes.Add( new TIec61850ModelCDC_DPC_Settings() { Name = "PosC" } );
            // The four DPC objects Pos, PosA, PosB and PosC come first. The two ACT objects OpOpn
            // and OpCls follow, leaving six children in Nodes.
            this.Nodes.Add( new TIec61850ModelCDC_ACT_Settings() { Name = "OpOpn" } );
            this.Nodes.Add( new TIec61850ModelCDC_ACT_Settings() { Name = "OpCls" } );
        }
    }
}
