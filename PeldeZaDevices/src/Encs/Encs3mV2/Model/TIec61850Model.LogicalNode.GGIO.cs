/*
 * Builds the generic I/O logical node, whose data objects are mostly indexed lists. Each list's
 * length comes from a per-firmware count lookup. Every list and single object is created up front
 * from the shared device model. The IEC 61850 edition then picks which of them go into Nodes, in
 * what order, and sets ParametersCount to match. The uint *Parameters members are the only members
 * here marked DataMember, so under DataContract serialization they are written while the lists and
 * objects are not.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encs.Encs3mV2.Model
{
    [DataContract]
    public class TIec61850ModelLN_GGIO_Settings : TIec61850ModelCDC_NodeLN
    {
        /// <summary>
        /// Count-like configuration values kept per data-object group; the constructor does not
        /// assign them, so a new instance holds 0 in each until a caller sets them.
        /// </summary>
        [DataMember]
        public uint AnInParameters { get; set; }
        [DataMember]
        public uint SPCSOParameters { get; set; }
        [DataMember]
        public uint DPCSOParameters { get; set; }
        [DataMember]
        public uint ISCSOParameters { get; set; }
        [DataMember]
        public uint IntInParameters { get; set; }
        [DataMember]
        public uint AlmParameters { get; set; }
        [DataMember]
        public uint IndParameters { get; set; }
        /// <summary>
        /// Each list holds one settings object per numbered instance of a data object, all sharing
        /// the same Name and told apart by Index.
        /// </summary>
        public List<TIec61850ModelCDC_MV_Settings> AnIn { get; set; }
        public List<TIec61850ModelCDC_SPC_Settings> SPCSO { get; set; }
        public List<TIec61850ModelCDC_DPC_Settings> DPCSO { get; set; }
        public List<TIec61850ModelCDC_INC_Settings> ISCSO { get; set; }
        public List<TIec61850ModelCDC_INS_Settings> IntIn { get; set; }
        public List<TIec61850ModelCDC_SPS_Settings> Alm { get; set; }
        public List<TIec61850ModelCDC_SPS_Settings> Ind { get; set; }


        /// <summary>
        /// Further serialized counts for the groups used only in the edition 2 layout (Wrn, AnOut,
        /// CntRs); they are not assigned in the constructor either.
        /// </summary>
        [DataMember]
        public uint WrnParameters { get; set; }
        [DataMember]
        public uint AnOutParameters { get; set; }
        [DataMember]
        public uint CntRsParameters { get; set; }

        public TIec61850ModelCDC_DPL_Settings EEName_ed2_0 { get; set; }
        public TIec61850ModelCDC_ENS_Settings EEHealth_ed2_0 { get; set; }
        public TIec61850ModelCDC_SPS_Settings LocKey { get; set; }
        public TIec61850ModelCDC_SPS_Settings Loc_ed2_0 { get; set; }
        public List<TIec61850ModelCDC_SPS_Settings> Wrn { get; set; }
        public List<TIec61850ModelCDC_APC_Settings> AnOut { get; set; }
        public List<TIec61850ModelCDC_BCR_Settings> CntRs { get; set; }
        public TIec61850ModelCDC_INC_Settings OpCntRs_ed2_0 { get; set; }

        public TIec61850ModelCDC_SPC_Settings LocSta { get; set; }

        public TIec61850ModelLN_GGIO_Settings(Encs3mV2Model model) : base(model) 
        {
            Common = new TIec61850ModelLN_Common_Settings(model) { Name = "Common" };
            // The loop bound comes from IEC61850_MODEL_LN_GGIO_DO_MAX_COUNT, keyed by the device's
            // firmware version cast to Encs3mV2Version and by the data-object name. Indexes start
            // at 1: a count of 3 gives AnIn entries with Index 1, 2 and 3, and a count of 0 or
            // less leaves the list empty.
            AnIn = new List<TIec61850ModelCDC_MV_Settings>();
            for (int i = 0; i < Encs3mV3Constants.IEC61850_MODEL_LN_GGIO_DO_MAX_COUNT((Encs3mV2Version)model.deviceInfo.version.ver_proshivka, "AnIn"); i++) AnIn.Add(new TIec61850ModelCDC_MV_Settings(model) { Name = "AnIn", Index = i + 1 });
            SPCSO = new List<TIec61850ModelCDC_SPC_Settings>();
            for (int i = 0; i < Encs3mV3Constants.IEC61850_MODEL_LN_GGIO_DO_MAX_COUNT((Encs3mV2Version)model.deviceInfo.version.ver_proshivka, "SPCSO"); i++) SPCSO.Add(new TIec61850ModelCDC_SPC_Settings(model) { Name = "SPCSO", Index = i + 1 });
            DPCSO = new List<TIec61850ModelCDC_DPC_Settings>();
            for (int i = 0; i < Encs3mV3Constants.IEC61850_MODEL_LN_GGIO_DO_MAX_COUNT((Encs3mV2Version)model.deviceInfo.version.ver_proshivka, "DPCSO"); i++) DPCSO.Add(new TIec61850ModelCDC_DPC_Settings(model) { Name = "DPCSO", Index = i + 1 });
            ISCSO = new List<TIec61850ModelCDC_INC_Settings>();
            for (int i = 0; i < Encs3mV3Constants.IEC61850_MODEL_LN_GGIO_DO_MAX_COUNT((Encs3mV2Version)model.deviceInfo.version.ver_proshivka, "ISCSO"); i++) ISCSO.Add(new TIec61850ModelCDC_INC_Settings(model) { Name = "ISCSO", Index = i + 1 });
            IntIn = new List<TIec61850ModelCDC_INS_Settings>();
            for (int i = 0; i < Encs3mV3Constants.IEC61850_MODEL_LN_GGIO_DO_MAX_COUNT((Encs3mV2Version)model.deviceInfo.version.ver_proshivka, "IntIn"); i++) IntIn.Add(new TIec61850ModelCDC_INS_Settings(model) { Name = "IntIn", Index = i + 1 });
            Alm = new List<TIec61850ModelCDC_SPS_Settings>();
            for (int i = 0; i < Encs3mV3Constants.IEC61850_MODEL_LN_GGIO_DO_MAX_COUNT((Encs3mV2Version)model.deviceInfo.version.ver_proshivka, "Alm"); i++) Alm.Add(new TIec61850ModelCDC_SPS_Settings(model) { Name = "Alm", Index = i + 1 });
            Ind = new List<TIec61850ModelCDC_SPS_Settings>();
            for (int i = 0; i < Encs3mV3Constants.IEC61850_MODEL_LN_GGIO_DO_MAX_COUNT((Encs3mV2Version)model.deviceInfo.version.ver_proshivka, "Ind"); i++) Ind.Add(new TIec61850ModelCDC_SPS_Settings(model) { Name = "Ind", Index = i + 1 });

            // Edition 2 single objects reuse the plain names ("EEName", "EEHealth", "Loc",
            // "OpCntRs"); the _ed2_0 suffix lives only on the property names.
            EEName_ed2_0 = new TIec61850ModelCDC_DPL_Settings(model) { Name = "EEName" };
            EEHealth_ed2_0 = new TIec61850ModelCDC_ENS_Settings(model) { Name = "EEHealth" };
            LocKey = new TIec61850ModelCDC_SPS_Settings(model) { Name = "LocKey" };
            Loc_ed2_0 = new TIec61850ModelCDC_SPS_Settings(model) { Name = "Loc" };
            Wrn = new List<TIec61850ModelCDC_SPS_Settings>();
            for (int i = 0; i < Encs3mV3Constants.IEC61850_MODEL_LN_GGIO_DO_MAX_COUNT((Encs3mV2Version)model.deviceInfo.version.ver_proshivka, "Wrn"); i++) Wrn.Add(new TIec61850ModelCDC_SPS_Settings(model) { Name = "Wrn", Index = i + 1 });
            AnOut = new List<TIec61850ModelCDC_APC_Settings>();
            for (int i = 0; i < Encs3mV3Constants.IEC61850_MODEL_LN_GGIO_DO_MAX_COUNT((Encs3mV2Version)model.deviceInfo.version.ver_proshivka, "AnOut"); i++) AnOut.Add(new TIec61850ModelCDC_APC_Settings(model) { Name = "AnOut", Index = i + 1 });
            // CntRs holds counter-reading objects (BCR), unlike OpCntRs below, which is a single
            // integer control.
            CntRs = new List<TIec61850ModelCDC_BCR_Settings>(); 
            for (int i = 0; i < Encs3mV3Constants.IEC61850_MODEL_LN_GGIO_DO_MAX_COUNT((Encs3mV2Version)model.deviceInfo.version.ver_proshivka, "CntRs"); i++) CntRs.Add(new TIec61850ModelCDC_BCR_Settings(model) { Name = "CntRs", Index = i + 1 });
            OpCntRs_ed2_0 = new TIec61850ModelCDC_INC_Settings(model) { Name = "OpCntRs" };

            LocSta = new TIec61850ModelCDC_SPC_Settings(model) { Name = "LocSta" };

            // As in the other logical nodes, a null Standart or EDITION_1 selects the edition 1
            // layout, and everything else selects edition 2.
            if (model.Iec61850.Standart == null || model.Iec61850.Standart.Edition == en_Iec61850StandartEdition.EDITION_1)
            {
                // ParametersCount differs by edition, 0 here and 1 in the edition 2 branch; it is
                // inherited and its use is outside this class.
                ParametersCount = 0;
                // Edition 1 takes only the seven indexed groups, in this order; the edition 2
                // singles and the Wrn, AnOut and CntRs lists stay out of Nodes.
                Nodes.AddRange(AnIn);
                Nodes.AddRange(SPCSO);
                Nodes.AddRange(DPCSO);
                Nodes.AddRange(ISCSO);
                Nodes.AddRange(IntIn);
                Nodes.AddRange(Alm);
                Nodes.AddRange(Ind);
            }
            else
            {
                ParametersCount = 1;
                // Edition 2 starts with the four single status objects, then all ten indexed
                // groups in a different order from edition 1. Inputs and indications come first,
                // then analogue outputs and counters, then the controllable outputs, ending with
                // OpCntRs_ed2_0 and LocSta.
                Nodes.Add(EEName_ed2_0);
                Nodes.Add(EEHealth_ed2_0);
                Nodes.Add(LocKey);
                Nodes.Add(Loc_ed2_0);
                Nodes.AddRange(IntIn);
                Nodes.AddRange(Alm);
                Nodes.AddRange(Wrn);
                Nodes.AddRange(Ind);
                Nodes.AddRange(AnIn);
                Nodes.AddRange(AnOut);
                Nodes.AddRange(CntRs);
                Nodes.AddRange(SPCSO);
                Nodes.AddRange(DPCSO);
                Nodes.AddRange(ISCSO);
                Nodes.Add(OpCntRs_ed2_0);
                Nodes.Add(LocSta);
            }
        }
    }
}
