/*
 * Builds the settings tree for a measurement logical node. The constructor creates a common block
 * and eight measurement objects bound to the same device model, then appends the eight objects to
 * the inherited Nodes list. No branch checks the edition, firmware version or profile flags, and
 * ParametersCount is left at the base class value.
 */
using System.Runtime.Serialization;
using PeldeZa.Devices.Encs.Encs3mEX;

namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    /// <summary>
    /// Measurement node with one fixed set of eight data objects, the same for every edition.
    /// </summary>
    [DataContract]
    public class TIec61850ModelLN_MMXN_Settings : TIec61850ModelCDC_NodeLN
    {
        /// <summary>
        /// None of these object properties is marked [DataMember], so a data contract serializer
        /// skips them; they are filled only by the constructor.
        /// </summary>
        public TIec61850ModelCDC_MV_Settings Amp { get; set; }

        public TIec61850ModelCDC_MV_Settings Vol { get; set; }

        public TIec61850ModelCDC_MV_Settings Watt { get; set; }

        public TIec61850ModelCDC_MV_Settings VolAmpr { get; set; }

        public TIec61850ModelCDC_MV_Settings VolAmp { get; set; }

        public TIec61850ModelCDC_MV_Settings PwrFact { get; set; }       

        public TIec61850ModelCDC_CMV_Settings Imp { get; set; }

        public TIec61850ModelCDC_MV_Settings Hz { get; set; }

        public TIec61850ModelLN_MMXN_Settings(Encs3mEXModel model) : base(model)
        {
            // Common is built first but is not among the objects added to Nodes.
            Common = new TIec61850ModelLN_Common_Settings(model)
            {
                Name = "Common"
            };
            // Each Name string equals its property name, and no Index is set because each object
            // occurs once.
            Amp = new TIec61850ModelCDC_MV_Settings(model)
            {
                Name = "Amp"
            };
            Vol = new TIec61850ModelCDC_MV_Settings(model)
            {
                Name = "Vol"
            };
            Watt = new TIec61850ModelCDC_MV_Settings(model)
            {
                Name = "Watt"
            };
            VolAmpr = new TIec61850ModelCDC_MV_Settings(model)
            {
                Name = "VolAmpr"
            };
            VolAmp = new TIec61850ModelCDC_MV_Settings(model)
            {
                Name = "VolAmp"
            };
            PwrFact = new TIec61850ModelCDC_MV_Settings(model)
            {
                Name = "PwrFact"
            };
            Imp = new TIec61850ModelCDC_CMV_Settings(model)
            {
                Name = "Imp"
            };
            Hz = new TIec61850ModelCDC_MV_Settings(model)
            {
                Name = "Hz"
            };
            // The Nodes order fixes where each object appears; Imp is the only CMV object among
            // otherwise MV ones.
            Nodes.Add(Amp);
            Nodes.Add(Vol);
            Nodes.Add(Watt);
            Nodes.Add(VolAmpr);
            Nodes.Add(VolAmp);
            Nodes.Add(PwrFact);
            Nodes.Add(Imp);
            Nodes.Add(Hz);
        }
    }
}
