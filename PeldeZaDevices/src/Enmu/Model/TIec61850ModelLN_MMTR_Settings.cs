/*
 * Models an IEC 61850 MMTR logical node whose data objects are all BCR. The constructor passes
 * version to the base, fills Common and appends seven BCR objects.
 */
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Enmu.Model
{
    [DataContract]
    public class TIec61850ModelLN_MMTR_Settings : TIec61850ModelCDC_NodeLN
    {
        public TIec61850ModelLN_MMTR_Settings( EnmuVersion version ) : base( version )
        {
            this.Common = new TIec61850ModelLN_Common_Settings() { Name = "Common" };
            // Each BCR constructor builds its own sixteen-node attribute list, including a units
            // child. This gives every one of the seven entries independent child nodes.
            this.Nodes.Add( new TIec61850ModelCDC_BCR_Settings() { Name = "TotVAh" } );
            this.Nodes.Add( new TIec61850ModelCDC_BCR_Settings() { Name = "TotWh" } );
            this.Nodes.Add( new TIec61850ModelCDC_BCR_Settings() { Name = "TotVArh" } );
            this.Nodes.Add( new TIec61850ModelCDC_BCR_Settings() { Name = "SupWh" } );
            this.Nodes.Add( new TIec61850ModelCDC_BCR_Settings() { Name = "SupVArh" } );
            this.Nodes.Add( new TIec61850ModelCDC_BCR_Settings() { Name = "DmdWh" } );
            this.Nodes.Add( new TIec61850ModelCDC_BCR_Settings() { Name = "DmdVArh" } );
        }
    }
}
