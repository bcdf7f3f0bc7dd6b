/*
 * Builds the logical-node-zero settings: the common block plus seven data objects bound to the
 * shared device model. Every child is created regardless of edition. The edition in
 * model.Iec61850.Standart then chooses which children enter Nodes and in what order.
 */
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encs.Encs3mV2.Model
{
    [DataContract]
    public class TIec61850ModelLN_LLN0_Settings : TIec61850ModelCDC_NodeLN
    {
        public TIec61850ModelCDC_SPC_Settings Diag { get; set; }
        public TIec61850ModelCDC_SPC_Settings LEDRs { get; set; }
        public TIec61850ModelCDC_SPS_Settings LocKey { get; set; }
        public TIec61850ModelCDC_SPS_Settings Loc { get; set; }
       
        public TIec61850ModelCDC_SPC_Settings LocSta { get; set; }
        public TIec61850ModelCDC_ORG_Settings GrRef { get; set; }
        public TIec61850ModelCDC_SPG_Settings MltLev { get; set; }

        public TIec61850ModelLN_LLN0_Settings(Encs3mV2Model model) : base(model) 
        {
            Common = new TIec61850ModelLN_Common_Settings(model) { Name = "Common" };
            Diag = new TIec61850ModelCDC_SPC_Settings(model) { Name = "Diag" };
            LEDRs = new TIec61850ModelCDC_SPC_Settings(model) { Name = "LEDRs" };
            LocKey = new TIec61850ModelCDC_SPS_Settings(model) { Name = "LocKey" };
            Loc = new TIec61850ModelCDC_SPS_Settings(model) { Name = "Loc" };
            
            LocSta = new TIec61850ModelCDC_SPC_Settings(model) { Name = "LocSta" };
            GrRef = new TIec61850ModelCDC_ORG_Settings(model) { Name = "GrRef" };
            MltLev = new TIec61850ModelCDC_SPG_Settings(model) { Name = "MltLev" };

            // A null Standart or EDITION_1 lists only Diag and LEDRs. Any other edition adds the
            // local-control trio (LocKey, Loc, LocSta) first. It then appends Diag and LEDRs,
            // followed by GrRef and MltLev, for seven entries.
            if (model.Iec61850.Standart == null || model.Iec61850.Standart.Edition == en_Iec61850StandartEdition.EDITION_1)
            {
                Nodes.Add(Diag);
                Nodes.Add(LEDRs);
            }
            else
            {
                Nodes.Add(LocKey);
                Nodes.Add(Loc);
                Nodes.Add(LocSta);

                Nodes.Add(Diag);
                Nodes.Add(LEDRs);
                Nodes.Add(GrRef);
                Nodes.Add(MltLev);
            }
        }
    }
}
