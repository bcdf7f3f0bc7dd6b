/*
 * Builds the fixed attribute list of an IEC 61850 BCR data object. The constructor appends sixteen
 * named child nodes to the inherited Nodes collection in a set order. units is the only child of
 * another type, TIec61850ModelCDC_Unit_Settings; every other child is a plain
 * TIec61850ModelCDC_NodeDA.
 */
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Enmu.Model
{
    [DataContract]
    public class TIec61850ModelCDC_BCR_Settings : TIec61850ModelCDC_NodeDO
    {
        /// <summary>
        /// If DataContractSerializer reads an instance back, this constructor does not run, so the
        /// list below is built only for instances created with new.
        /// </summary>
        public TIec61850ModelCDC_BCR_Settings()
        {
            this.Nodes.Add( new TIec61850ModelCDC_NodeDA() { Name = "actVal" } );
            this.Nodes.Add( new TIec61850ModelCDC_NodeDA() { Name = "frVal" } );
            this.Nodes.Add( new TIec61850ModelCDC_NodeDA() { Name = "frTm" } );
            this.Nodes.Add( new TIec61850ModelCDC_NodeDA() { Name = "q" } );
            this.Nodes.Add( new TIec61850ModelCDC_NodeDA() { Name = "t" } );
            this.Nodes.Add( new TIec61850ModelCDC_Unit_Settings() { Name = "units" } );
            this.Nodes.Add( new TIec61850ModelCDC_NodeDA() { Name = "pulsQty" } );
            this.Nodes.Add( new TIec61850ModelCDC_NodeDA() { Name = "frEna" } );
            this.Nodes.Add( new TIec61850ModelCDC_NodeDA() { Name = "strTm" } );
            this.Nodes.Add( new TIec61850ModelCDC_NodeDA() { Name = "frPd" } );
            this.Nodes.Add( new TIec61850ModelCDC_NodeDA() { Name = "frRs" } );
            this.Nodes.Add( new TIec61850ModelCDC_NodeDA() { Name = "d" } );
            this.Nodes.Add( new TIec61850ModelCDC_NodeDA() { Name = "dU" } );
            this.Nodes.Add( new TIec61850ModelCDC_NodeDA() { Name = "cdcNs" } );
            this.Nodes.Add( new TIec61850ModelCDC_NodeDA() { Name = "cdcName" } );
            this.Nodes.Add( new TIec61850ModelCDC_NodeDA() { Name = "dataNs" } );
        }
    }
}
