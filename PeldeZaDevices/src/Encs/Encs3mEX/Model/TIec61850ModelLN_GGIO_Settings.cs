/*
 * Builds the settings tree for a GGIO logical node. The constructor creates one settings object
 * per data object and sizes the repeated groups from a per-firmware maximum. It then fills the
 * inherited Nodes list with a subset of those objects, and which ones it picks and their order
 * depend on the configured IEC 61850 edition. The uint counters marked DataMember belong to the
 * data contract, while the lists and single objects do not and are rebuilt from the model each
 * time an instance is constructed. Every child object receives the same model instance that was
 * passed to the constructor.
 */
using System.Runtime.Serialization;
using PeldeZa.Devices.Encs.Encs3mEX;
using System.Collections.Generic;
using System;

namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    [DataContract]
    public class TIec61850ModelLN_GGIO_Settings : TIec61850ModelCDC_NodeLN
    {
        /// <summary>
        /// Each uint member marked DataMember is serialized by a data contract serializer. The
        /// constructor never assigns any of them, so a newly built instance holds zero in each.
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
        /// The lists and single data objects have no DataMember attribute, so a data contract
        /// serializer skips them.
        /// </summary>
        public List<TIec61850ModelCDC_MV_Settings> AnIn { get; set; }

        public List<TIec61850ModelCDC_SPC_Settings> SPCSO { get; set; }

        public List<TIec61850ModelCDC_DPC_Settings> DPCSO { get; set; }

        public List<TIec61850ModelCDC_INC_Settings> ISCSO { get; set; }

        public List<TIec61850ModelCDC_INS_Settings> IntIn { get; set; }

        public List<TIec61850ModelCDC_SPS_Settings> Alm { get; set; }

        public List<TIec61850ModelCDC_SPS_Settings> Ind { get; set; }

        [DataMember]
        public uint WrnParameters { get; set; }

        [DataMember]
        public uint AnOutParameters { get; set; }

        [DataMember]
        public uint CntRsParameters { get; set; }

        /// <summary>
        /// LocKey, Wrn, AnOut, CntRs, LocSta and the _ed2_0 members are always created, but they
        /// reach Nodes only on the branch for editions other than 1.
        /// </summary>
        public TIec61850ModelCDC_DPL_Settings EEName_ed2_0 { get; set; }

        public TIec61850ModelCDC_ENS_Settings EEHealth_ed2_0 { get; set; }

        public TIec61850ModelCDC_SPS_Settings LocKey { get; set; }

        public TIec61850ModelCDC_SPS_Settings Loc_ed2_0 { get; set; }

        public List<TIec61850ModelCDC_SPS_Settings> Wrn { get; set; }

        public List<TIec61850ModelCDC_APC_Settings> AnOut { get; set; }

        public List<TIec61850ModelCDC_BCR_Settings> CntRs { get; set; }

        public TIec61850ModelCDC_INC_Settings OpCntRs_ed2_0 { get; set; }

        public TIec61850ModelCDC_SPC_Settings LocSta { get; set; }

        /// <summary>
        /// Model must be non-null with deviceInfo.version and Iec61850 filled in, because the
        /// constructor dereferences both. The base constructor has already run before this body
        /// starts.
        /// </summary>
        public TIec61850ModelLN_GGIO_Settings(Encs3mEXModel model) : base(model)
        {
            // Common is given a Name but no Index, and it is not added to Nodes here.
            Common = new TIec61850ModelLN_Common_Settings(model)
            {
                Name = "Common"
            };
            AnIn = new List<TIec61850ModelCDC_MV_Settings>();
            // The upper bound is recomputed on every iteration from the firmware version (cast to
            // Encs3mEXVersion) and the group name. If it returns zero or less, the list stays
            // empty and the later AddRange adds nothing for that group.
            for (int i = 0; i < Encs3mEXConstants.IEC61850_MODEL_LN_GGIO_DO_MAX_COUNT((Encs3mEXVersion)model.deviceInfo.version.ver_proshivka, "AnIn"); i++)
            {
                // Index is one-based: a maximum of 3 yields AnIn entries with Index 1, 2 and 3.
                // Each list below repeats this pattern and queries the maximum with its own name.
                AnIn.Add(new TIec61850ModelCDC_MV_Settings(model)
                {
                    Name = "AnIn",
                    Index = i + 1
                });
            }
            SPCSO = new List<TIec61850ModelCDC_SPC_Settings>();
            for (int i = 0; i < Encs3mEXConstants.IEC61850_MODEL_LN_GGIO_DO_MAX_COUNT((Encs3mEXVersion)model.deviceInfo.version.ver_proshivka, "SPCSO"); i++)
            {
                SPCSO.Add(new TIec61850ModelCDC_SPC_Settings(model)
                {
                    Name = "SPCSO",
                    Index = i + 1
                });
            }
            DPCSO = new List<TIec61850ModelCDC_DPC_Settings>();
            for (int i = 0; i < Encs3mEXConstants.IEC61850_MODEL_LN_GGIO_DO_MAX_COUNT((Encs3mEXVersion)model.deviceInfo.version.ver_proshivka, "DPCSO"); i++)
            {
                DPCSO.Add(new TIec61850ModelCDC_DPC_Settings(model)
                {
                    Name = "DPCSO",
                    Index = i + 1
                });
            }
            ISCSO = new List<TIec61850ModelCDC_INC_Settings>();
            for (int i = 0; i < Encs3mEXConstants.IEC61850_MODEL_LN_GGIO_DO_MAX_COUNT((Encs3mEXVersion)model.deviceInfo.version.ver_proshivka, "ISCSO"); i++)
            {
                ISCSO.Add(new TIec61850ModelCDC_INC_Settings(model)
                {
                    Name = "ISCSO",
                    Index = i + 1
                });
            }
            IntIn = new List<TIec61850ModelCDC_INS_Settings>();
            for (int i = 0; i < Encs3mEXConstants.IEC61850_MODEL_LN_GGIO_DO_MAX_COUNT((Encs3mEXVersion)model.deviceInfo.version.ver_proshivka, "IntIn"); i++)
            {
                IntIn.Add(new TIec61850ModelCDC_INS_Settings(model)
                {
                    Name = "IntIn",
                    Index = i + 1
                });
            }
            Alm = new List<TIec61850ModelCDC_SPS_Settings>();
            for (int i = 0; i < Encs3mEXConstants.IEC61850_MODEL_LN_GGIO_DO_MAX_COUNT((Encs3mEXVersion)model.deviceInfo.version.ver_proshivka, "Alm"); i++)
            {
                Alm.Add(new TIec61850ModelCDC_SPS_Settings(model)
                {
                    Name = "Alm",
                    Index = i + 1
                });
            }
            Ind = new List<TIec61850ModelCDC_SPS_Settings>();
            for (int i = 0; i < Encs3mEXConstants.IEC61850_MODEL_LN_GGIO_DO_MAX_COUNT((Encs3mEXVersion)model.deviceInfo.version.ver_proshivka, "Ind"); i++)
            {
                Ind.Add(new TIec61850ModelCDC_SPS_Settings(model)
                {
                    Name = "Ind",
                    Index = i + 1
                });
            }
            // Single data objects set only Name and leave Index at its default.
            EEName_ed2_0 = new TIec61850ModelCDC_DPL_Settings(model)
            {
                Name = "EEName"
            };
            EEHealth_ed2_0 = new TIec61850ModelCDC_ENS_Settings(model)
            {
                Name = "EEHealth"
            };
            LocKey = new TIec61850ModelCDC_SPS_Settings(model)
            {
                Name = "LocKey"
            };
            Loc_ed2_0 = new TIec61850ModelCDC_SPS_Settings(model)
            {
                Name = "Loc"
            };
            Wrn = new List<TIec61850ModelCDC_SPS_Settings>();
            for (int i = 0; i < Encs3mEXConstants.IEC61850_MODEL_LN_GGIO_DO_MAX_COUNT((Encs3mEXVersion)model.deviceInfo.version.ver_proshivka, "Wrn"); i++)
            {
                Wrn.Add(new TIec61850ModelCDC_SPS_Settings(model)
                {
                    Name = "Wrn",
                    Index = i + 1
                });
            }
            AnOut = new List<TIec61850ModelCDC_APC_Settings>();
            for (int i = 0; i < Encs3mEXConstants.IEC61850_MODEL_LN_GGIO_DO_MAX_COUNT((Encs3mEXVersion)model.deviceInfo.version.ver_proshivka, "AnOut"); i++)
            {
                AnOut.Add(new TIec61850ModelCDC_APC_Settings(model)
                {
                    Name = "AnOut",
                    Index = i + 1
                });
            }
            CntRs = new List<TIec61850ModelCDC_BCR_Settings>();
            for (int i = 0; i < Encs3mEXConstants.IEC61850_MODEL_LN_GGIO_DO_MAX_COUNT((Encs3mEXVersion)model.deviceInfo.version.ver_proshivka, "CntRs"); i++)
            {
                CntRs.Add(new TIec61850ModelCDC_BCR_Settings(model)
                {
                    Name = "CntRs",
                    Index = i + 1
                });
            }
            OpCntRs_ed2_0 = new TIec61850ModelCDC_INC_Settings(model)
            {
                Name = "OpCntRs"
            };
            LocSta = new TIec61850ModelCDC_SPC_Settings(model)
            {
                Name = "LocSta"
            };

            // Для уровня "None", учитывая на какую максимальную редакцию может быть настроен upper, выбираем DO
            if (model.Iec61850.Standart == null || model.Iec61850.Standart.Edition == Iec61850EditionEnum.Edition_1)
            {
                // A missing standard is treated the same as Edition_1. This branch exposes no
                // per-node parameters and lists only the seven indexed groups.
                ParametersCount = 0;
                // AddRange adds the same object references that the typed lists hold, so a change
                // made to AnIn[0] is also seen through Nodes.
                Nodes.AddRange(AnIn);
                Nodes.AddRange(SPCSO);
                Nodes.AddRange(DPCSO);
                Nodes.AddRange(ISCSO);
                Nodes.AddRange(IntIn);
                Nodes.AddRange(Alm);
                Nodes.AddRange(Ind);
            }
            // Для всех остальных уровней
            else
            {
                // On later editions the node carries one parameter, and Nodes gets sixteen groups
                // and single objects in this fixed order. The order differs from edition 1: here
                // IntIn, Alm and Ind come before AnIn.
                ParametersCount = 1; //  включено или выключено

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
                // OpCntRs_ed2_0 and LocSta close the list. Even if every indexed group is empty,
                // Nodes still holds six single objects on this branch.
                Nodes.Add(OpCntRs_ed2_0);
                Nodes.Add(LocSta);
            }
        }
    }
}
