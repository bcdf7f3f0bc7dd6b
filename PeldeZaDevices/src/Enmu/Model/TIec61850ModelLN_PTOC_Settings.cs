/*
 * Models an IEC 61850 PTOC logical node with twelve data objects, appended after Common is filled.
 * The version passed in reaches both the base constructor and the TmASt object.
 */
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Enmu.Model
{
    [DataContract]
    public class TIec61850ModelLN_PTOC_Settings : TIec61850ModelCDC_NodeLN
    {
        public TIec61850ModelLN_PTOC_Settings( EnmuVersion version ) : base( version )
        {
            this.Common = new TIec61850ModelLN_Common_Settings() { Name = "Common" };
            this.Nodes.Add( new TIec61850ModelCDC_ACD_Settings() { Name = "Str" } );
            this.Nodes.Add( new TIec61850ModelCDC_ACT_Settings() { Name = "Op" } );
            // TmASt is the only child here whose constructor takes the version, so it is the only
            // one whose construction can depend on it.
            this.Nodes.Add( new TIec61850ModelCDC_CSD_Settings( version ) { Name = "TmASt" } );
            this.Nodes.Add( new TIec61850ModelCDC_CURVE_Settings() { Name = "TmACrv" } );
            this.Nodes.Add( new TIec61850ModelCDC_ASG_Settings() { Name = "StrVal" } );
            this.Nodes.Add( new TIec61850ModelCDC_ASG_Settings() { Name = "TmMult" } );
            // Six ING objects close the list, running from MinOpTmms to DirMod.
            this.Nodes.Add( new TIec61850ModelCDC_ING_Settings() { Name = "MinOpTmms" } );
            this.Nodes.Add( new TIec61850ModelCDC_ING_Settings() { Name = "MaxOpTmms" } );
            this.Nodes.Add( new TIec61850ModelCDC_ING_Settings() { Name = "OpDlTmms" } );
            this.Nodes.Add( new TIec61850ModelCDC_ING_Settings() { Name = "TypRsCrv" } );
            this.Nodes.Add( new TIec61850ModelCDC_ING_Settings() { Name = "RsDlTmms" } );
            this.Nodes.Add( new TIec61850ModelCDC_ING_Settings() { Name = "DirMod" } );
        }
    }
}
