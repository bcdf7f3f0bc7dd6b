/*
 * Groups the data objects that the logical node classes here place in their Common property. It is
 * itself a data object, but its children are other data object classes rather than leaf
 * attributes. Each logical node constructor that sets Common creates its own instance, so no two
 * logical nodes share these children.
 */
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Enmu.Model
{
    [DataContract]
    public class TIec61850ModelLN_Common_Settings : TIec61850ModelCDC_NodeDO
    {
        public TIec61850ModelLN_Common_Settings()
        {
            // Mod and OpCntRs are INC objects, Loc is SPS, NamPlt is LPL and EEName is DPL; the
            // remaining five entries are INS.
            this.Nodes.Add( new TIec61850ModelCDC_INC_Settings() { Name = "Mod" } );
            this.Nodes.Add( new TIec61850ModelCDC_INS_Settings() { Name = "Beh" } );
            this.Nodes.Add( new TIec61850ModelCDC_INS_Settings() { Name = "Health" } );
            this.Nodes.Add( new TIec61850ModelCDC_LPL_Settings() { Name = "NamPlt" } );
            this.Nodes.Add( new TIec61850ModelCDC_SPS_Settings() { Name = "Loc" } );
            this.Nodes.Add( new TIec61850ModelCDC_INS_Settings() { Name = "EEHealth" } );
            this.Nodes.Add( new TIec61850ModelCDC_DPL_Settings() { Name = "EEName" } );
            this.Nodes.Add( new TIec61850ModelCDC_INC_Settings() { Name = "OpCntRs" } );
            this.Nodes.Add( new TIec61850ModelCDC_INS_Settings() { Name = "OpCnt" } );
            this.Nodes.Add( new TIec61850ModelCDC_INS_Settings() { Name = "OpTmh" } );
        }

    }
}
