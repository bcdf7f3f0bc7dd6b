/*
 * Models an IEC 61850 LPHD logical node by appending twelve data objects of the DPL, INS, SPS and
 * SPC classes to the inherited Nodes list.
 */
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Enmu.Model
{
    [DataContract]
    public class TIec61850ModelLN_LPHD_Settings : TIec61850ModelCDC_NodeLN
    {
        public TIec61850ModelLN_LPHD_Settings( EnmuVersion version ) : base( version )
        {
            // This is the only logical node constructor here that leaves Common unassigned. Its
            // list starts directly with PhyNam, a DPL object, and PhyHealth, an INS object.
            this.Nodes.Add( new TIec61850ModelCDC_DPL_Settings() { Name = "PhyNam" } );
            this.Nodes.Add( new TIec61850ModelCDC_INS_Settings() { Name = "PhyHealth" } );
            this.Nodes.Add( new TIec61850ModelCDC_SPS_Settings() { Name = "OutOv" } );
            this.Nodes.Add( new TIec61850ModelCDC_SPS_Settings() { Name = "Proxy" } );
            this.Nodes.Add( new TIec61850ModelCDC_SPS_Settings() { Name = "InOv" } );
            // NumPwrUp, WrmStr and WacTrg are INS objects. RsStat, the last entry, is the only
            // SPC.
            this.Nodes.Add( new TIec61850ModelCDC_INS_Settings() { Name = "NumPwrUp" } );
            this.Nodes.Add( new TIec61850ModelCDC_INS_Settings() { Name = "WrmStr" } );
            this.Nodes.Add( new TIec61850ModelCDC_INS_Settings() { Name = "WacTrg" } );
            this.Nodes.Add( new TIec61850ModelCDC_SPS_Settings() { Name = "PwrUp" } );
            this.Nodes.Add( new TIec61850ModelCDC_SPS_Settings() { Name = "PwrDn" } );
            this.Nodes.Add( new TIec61850ModelCDC_SPS_Settings() { Name = "PwrSupAlm" } );
            this.Nodes.Add( new TIec61850ModelCDC_SPC_Settings() { Name = "RsStat" } );
        }
    }
}
