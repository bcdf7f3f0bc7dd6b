/*
 * Decides, from the connected device's firmware version and the selected IEC 61850 edition, which
 * IEC 61850 settings, model nodes and mapping options the editor offers, and cleans user-typed
 * strings. Version gates read viewModel.deviceInfo.version and either compare ver_proshivka with a
 * threshold or pass three numbers to IsVersionNewer. A model node counts as available only when
 * both its functional-constraint check and two name blocklists let it through. Validators never
 * reject input: they strip disallowed characters with regular expressions, and several chain a
 * character filter with a leading-character trim, so a result may be empty.
 */
using PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850;
using PeldeZa.Properties;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
    public static partial class Encs3mV2Features
    {
        //----------------------------------------------------------------------
        //------------------------НАСТРОЙКИ IEC 61850-----------------------------
        //----------------------------------------------------------------------

        public static List<EnumDescriptor> Iec61850_Editions_GetList(Encs3mV2ViewModel viewModel)
        {
            DeviceVersion _deviceVersion = viewModel.deviceInfo.version;
            // Firmware 27 or later offers edition entries with EnumIndex up to 1; older firmware
            // offers only index 0. For example, ver_proshivka 26 yields just the EnumIndex 0
            // entry.
            if(_deviceVersion.ver_proshivka >= 27)
            {
                return (from d in EditionsList where (d.EnumIndex <= 1) select d).ToList();
            }
            return (from d in EditionsList where (d.EnumIndex <= 0) select d).ToList();
        }
        //----------------------------------------------------------------------
        //------------------------НАСТРОЙКИ CORPORATE PROFILE-------------------
        //----------------------------------------------------------------------

        public static bool Iec61850_CorporateProfile_IsSupport(DeviceVersion version)
        {
            // The answer depends only on IsVersionNewer with the arguments 30, 19, 30, passed
            // through unchanged.
            if (IsVersionNewer(version, 30, 19, 30)) { return true; }
            return false;
        }

        public static bool Iec61850_CorporateProfile_IsAvailable(Encs3mV2ViewModel viewModel)
        {
            // Both conditions must hold: firmware support and edition 2.0 selected. The edition
            // comes from casting Common.Edition.EnumIndex to EditionEnum, so the list indexes must
            // line up with the enum values.
            var deviceVersion = viewModel.deviceInfo.version;
            // Определим версию стандарта
            var edition = (EditionEnum)viewModel.Iec61850Model.Common.Edition.EnumIndex;
            // CorporateProfile доступен для 61850-8-1 2.0
            if (Iec61850_CorporateProfile_IsSupport(deviceVersion) && edition == EditionEnum.edition2_0) { return true; }
            return false;
        }
        //----------------------------------------------------------------------
        //------------------------НАСТРОЙКИ МОДЕЛИ------------------------------
        //----------------------------------------------------------------------

        public static int Iec61850_ModelNode_ValueStringMax(Encs3mV2ViewModel viewModel)
        {
            // A fixed limit of 16, independent of the view model and the device version.
            return 16;
        }

        public static List<string> Iec61850_ModelNode_NameUnAvailableList(Encs3mV2ViewModel viewModel)
        {
            // A null view model gives an empty list, so IsNameUnAvailable blocks no name for such
            // a node. Otherwise the list is fixed and does not vary with the version.
            if (viewModel == null)
            {
                return new List<string>() { };
            }
            DeviceVersion _deviceVersion = viewModel.deviceInfo.version;
            return new List<string>()
            {
                "MltLev", "blkEna", "GrRef", "TmAChr33", "TmASt", "CorCrv",
            };
        }
        
        public static List<string> Iec61850_ModelNode_NameCommonUnAvailableList(Encs3mV2ViewModel viewModel)
        {
            // Same null handling as the list above; a non-null view model always gets this fixed
            // set of common names.
            if (viewModel == null)
            {
                return new List<string>() { };
            }
            DeviceVersion _deviceVersion = viewModel.deviceInfo.version;
            return new List<string>()
            {
                "Blk", "CmdBlk", "InRef1", "BlkRef1", "ClcExp", "ClcStr", "ClcMth","ClcMod",
                "ClcIntvTyp", "ClcIntvPer", "NumSubIntv", "ClcRfTyp","ClcRfPer", "ClcSrc", "ClcNxTmms", "InSyn",
            };
        }

        public static bool Iec61850_ModelNode_IsFcUnAvailable(PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850.ModelNode node)
        {
            // Nodes under the SG, SE or SV constraints are hidden whatever their name.
            if (node.TypeFC == TypeFunctionalConstrain.SG || node.TypeFC == TypeFunctionalConstrain.SE || node.TypeFC == TypeFunctionalConstrain.SV)
            {
                return true;
            }
            return false;
        }

        public static bool Iec61850_ModelNode_IsNameUnAvailable(PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850.ModelNode node)
        {
            // Matching is exact and case-sensitive, so "blkEna" is blocked but "BlkEna" is not.
            // Checking the common list first only changes which lookup finds the name, not the
            // result.
            var nameCommonList = Iec61850_ModelNode_NameCommonUnAvailableList(node.GetViewModel());
            if (nameCommonList.IndexOf(node.Name) >= 0)
            {
                return true;
            }
            var nameList = Iec61850_ModelNode_NameUnAvailableList(node.GetViewModel());
            if (nameList.IndexOf(node.Name) >= 0)
            {
                return true;
            }
            return false;
        }


        public static bool Iec61850_ModelNode_IsAvailable(PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850.ModelNode node)
        {
            // The constraint check runs first, so the name lists are not built for SG, SE or SV
            // nodes.
            if (Iec61850_ModelNode_IsFcUnAvailable(node))
            {
                return false;
            }
            if (Iec61850_ModelNode_IsNameUnAvailable(node))
            {
                return false;
            }
            return true;
        }


        //----------------------------------------------------------------------
        //------------------------НАСТРОЙКИ IEC 61850---------------------------
        //----------------------------------------------------------------------


        public static string Iec61850_Validation_Digit(string s)
        {
            // Null is turned into an empty string because Regex.Replace throws on a null input.
            // Every validator below repeats this guard.
            if (string.IsNullOrEmpty(s))
            {
                s = string.Empty;
            }

            // Removes every non-digit, e.g. "12a-3" becomes "123".
            return Regex.Replace(s, @"[^0-9]+", "");
        }

        public static string Iec61850_Validation_VisibleString(string s)
        {
            if (string.IsNullOrEmpty(s))
            {
                s = string.Empty;
            }

            // Keeps ASCII letters, digits, space and the listed punctuation. Any other character,
            // such as Cyrillic letters or tabs, is dropped.
            return Regex.Replace(s, @"[^a-zA-Z0-9 !'#$%&'()*+,-./:;<=>?@[\]^_ˋ{|}‾]", "");
        }
        public static string Iec61850_Validation_NameVisibleString(string s)
        {
            if (string.IsNullOrEmpty(s))
            {
                s = string.Empty;
            }

            // Keeps only ASCII letters, digits and underscore, e.g. "Ld-1 a" becomes "Ld1a".
            return Regex.Replace(s, @"[^a-zA-Z0-9_]", "");
        }
        public static string Iec61850_Validation_StartAlphaCharacter(string s)
        {
            if (string.IsNullOrEmpty(s))
            {
                s = string.Empty;
            }

            // Removes only the leading run of non-letters, e.g. "_12ab3" becomes "ab3". Input with
            // no letter becomes empty.
            return Regex.Replace(s, @"^[^a-zA-Z]+", "");
        }

        public static string Iec61850_Validation_StartUpperAlphaCharacter(string s)
        {
            if (string.IsNullOrEmpty(s))
            {
                s = string.Empty;
            }

            // Like the trim above, but a leading lowercase letter is also removed, e.g. "abC1"
            // becomes "C1".
            return Regex.Replace(s, @"^[^A-Z]+", "");
        }

        public static string Iec61850_Validation_ApTitle(string s)
        {
            if (string.IsNullOrEmpty(s))
            {
                s = string.Empty;
            }

            // Keeps digits and commas only, e.g. "1, 3, 9" becomes "1,3,9".
            return Regex.Replace(s, @"[^\d,]", "");
        }

        public static string Iec61850_Validation_LdName(string s)
        {
            if (string.IsNullOrEmpty(s))
            {
                s = string.Empty;
            }
            // The result holds only name characters and starts with a letter, or is empty.
            // Example: "1ld-A2" is filtered to "1ldA2", then trimmed to "ldA2".
            s = Iec61850_Validation_NameVisibleString(s);
            return Iec61850_Validation_StartAlphaCharacter(s);
        }
        //LN/LNP	256	1	LN_PREFIX	str	1..12	4		Префикс функционального блока	#0	да
        public static string Iec61850_Validation_LnPrefix(string s)
        {
            if (string.IsNullOrEmpty(s))
            {
                s = string.Empty;
            }
            // Same two steps as the logical device name. Only characters are filtered here, and
            // the length stays as typed.
            s = Iec61850_Validation_NameVisibleString(s);
            return Iec61850_Validation_StartAlphaCharacter(s);
        }
        //ABSTRUCT   + IdInst Class	Name	String<65>
        public static string Iec61850_Validation_DataObjectClassName(string s)
        {
            if (string.IsNullOrEmpty(s))
            {
                s = string.Empty;
            }
            // The name must start with an uppercase letter, so leading lowercase letters are cut,
            // e.g. "ab_Xy" becomes "Xy".
            s = Iec61850_Validation_NameVisibleString(s);
            return Iec61850_Validation_StartUpperAlphaCharacter(s);
        }
        //ABSTRUCT     + IdInst Class	GoID GocbRef CbGocb MaxTimeSync ObjRef	ObjRefVarString<65>
        //GSEControl (GSE)	GocbRef – ссылка	ObjRef	ObjRefVarString<65>	ObjRef – содержит ссылку	GSE ссылка	Блок управления передачей объектов GOOSE (GSE)	GSE	ModeOn
        //SampleValueControl (SMV)	SmvCbRef – ссылка	ObjRef	ObjRefVarString<65>	ObjRef – содержит ссылку	SMV ссылка	Блок управления передачей измерений (SMV)	SMV	ModeOn
        //FileHandling	FileEntryRef – ссылка	SclRef	ObjRefVarString<65>	Ссылка	File ссылка	File handling данные – информация об SCL	File handling	ModeOn
        //ServiceTracking (SVT)	Объект класса ClgnRef – ссылка	ObjRef	ObjRefVarString<65>	-	-	Cлужебная функция для мониторинга времени выполнения команд	SVT	ModeOn
        //UserPriv	UserRef – ссылка	ObjRef	ObjRefVarString<65> 	Ссылка	UserPriv ссылка	Объект пользователя в CDC	UserPriv	ModeOn
        public static string Iec61850_Validation_ObjectRefference(string s)
        {
            if (string.IsNullOrEmpty(s))
            {
                s = string.Empty;
            }
            // Besides name characters it keeps $ and /, then trims to the first letter. Example:
            // "/LD0/LLN0$GO$gcb1" becomes "LD0/LLN0$GO$gcb1".
            s = Regex.Replace(s, @"[^a-zA-Z0-9_$/]", "");
            return Iec61850_Validation_StartAlphaCharacter(s);
        }

        //Data modifer	AccessPoint IdInst	Name	String<65>	Идентификатор	
        public static string Iec61850_Validation_DataInstanceID(string s)
        {
            if (string.IsNullOrEmpty(s))
            {
                s = string.Empty;
            }

            // The instance identifier is reduced to digits only, with no leading-character rule.
            return Iec61850_Validation_Digit(s);
        }

        // DataSet	Logical Device IdInst	Name	String<65>
        public static string Iec61850_Validation_DataSetName(string s)
        {
            if (string.IsNullOrEmpty(s))
            {
                s = string.Empty;
            }

            // Same filtering and trim as the logical device name.
            s = Iec61850_Validation_NameVisibleString(s);
            return Iec61850_Validation_StartAlphaCharacter(s);
        }
        // тоже самое, но для CB группы. Тоже самое для LOG
        public static string Iec61850_Validation_CBName(string s)
        {
            if (string.IsNullOrEmpty(s))
            {
                s = string.Empty;
            }
            // Same filtering and trim as the data set name.
            s = Iec61850_Validation_NameVisibleString(s);
            return Iec61850_Validation_StartAlphaCharacter(s);
        }
        public static string Iec61850_Validation_LogName(string s)
        {
            if (string.IsNullOrEmpty(s))
            {
                s = string.Empty;
            }
            // Same filtering and trim as the control block name.
            s = Iec61850_Validation_NameVisibleString(s);
            return Iec61850_Validation_StartAlphaCharacter(s);
        }

        public static bool Iec61850_Report_IsBufferedIsAvailable(Encs3mV2ViewModel viewModel)
        {
            DeviceVersion _deviceVersion = viewModel.deviceInfo.version;
            // Buffered reports are offered from firmware 27 on.
            if (_deviceVersion.ver_proshivka >= 27)
            {
                return true;
            }
            return false;
        }
        public static bool Iec61850_Client_ControlValueSettingsAvalability(Encs3mV2ViewModel viewModel)
        {
            DeviceVersion _deviceVersion = viewModel.deviceInfo.version;
            // Uses the same IsVersionNewer arguments as the time-confirmed check below, so both
            // settings switch on for the same devices.
            if (IsVersionNewer(_deviceVersion, 3, 13, 27))
            {
                return true;
            }
            return false;
        }
        public static bool Iec61850_Control_TimeConfirmedIsSupport(Encs3mV2ViewModel viewModel)
        {
            DeviceVersion _deviceVersion = viewModel.deviceInfo.version;
            if (IsVersionNewer(_deviceVersion, 3, 13, 27))
            {
                return true;
            }
            return false;
        }
        public static bool Iec61850_Control_CheckPositionReachedIsSupport(Encs3mV2ViewModel viewModel)
        {
            DeviceVersion _deviceVersion = viewModel.deviceInfo.version;
            // Shares its arguments (3, 5, 29) with the TS type support check and the double TS
            // entry, so these appear together.
            if (IsVersionNewer(_deviceVersion, 3, 5, 29))
            {
                return true;
            }
            return false;
        }

        public static List<MappingValueTypeEnum> Iec61850_Mapping_Node_GetTypeList(Encs3mV2ViewModel viewModel, MappingNode node)
        {
            DeviceVersion _deviceVersion = viewModel.deviceInfo.version;

            // Attributes can only take the Internal value source, whatever their constraint.
            if (node.DataType == MappingNodeTypeEnum.Atribute)
            {
                return new List<MappingValueTypeEnum>() { MappingValueTypeEnum.Internal }; ;
            }

            // MX and ST nodes whose parent is Mod, Beh, Sim or LocSta are limited to Internal.
            // Because of ?., a node with no parent never matches and falls through to the full
            // list at the end.
            if (node.TypeFC == TypeFunctionalConstrain.MX || node.TypeFC == TypeFunctionalConstrain.ST)
            {
                if(node.ParentNode?.Name == "Mod" ||
                    node.ParentNode?.Name == "Beh" ||
                    node.ParentNode?.Name == "Sim" ||
                    node.ParentNode?.Name == "LocSta")
                {
                    return new List<MappingValueTypeEnum>() { MappingValueTypeEnum.Internal }; ;
                }
            }
            else
            {
                // For every other constraint, the NamPlt identity fields listed below are Internal
                // only. Any other node gets Internal and Value but never ValueRef.
                if(node.ParentNode.Name == "NamPlt")
                {
                    if(node.Name == "vendor" || 
                        node.Name == "swRev" ||
                        node.Name == "d" ||
                        node.Name == "configRev" ||
                        node.Name == "ldNs")
                    {
                        return new List<MappingValueTypeEnum>() { MappingValueTypeEnum.Internal }; ;
                    }
                    
                }
                return new List<MappingValueTypeEnum>() { MappingValueTypeEnum.Internal,
                    MappingValueTypeEnum.Value };
            }

            // Only MX or ST nodes outside the four parents above reach this point, so this is the
            // only case that offers ValueRef.
            return new List<MappingValueTypeEnum>() { MappingValueTypeEnum.Internal, 
                MappingValueTypeEnum.Value, MappingValueTypeEnum.ValueRef };
        }
        public static bool Iec61850_Mapping_Node_TsTypeIsSupport(Encs3mV2ViewModel viewModel)
        {
            DeviceVersion _deviceVersion = viewModel.deviceInfo.version;
            if (IsVersionNewer(_deviceVersion, 3, 5, 29))
            {
                return true;
            }
            return false;
        }
        public static List<string> Iec61850_Mapping_Node_GetTsTypeList(Encs3mV2ViewModel viewModel, MappingNode node)
        {
            DeviceVersion _deviceVersion = viewModel.deviceInfo.version;
            // The "2" Ts entry is always present and first; newer firmware appends the "1"
            // DoubleTs entry after it. The leading digit is part of the displayed text.
            List<string> res = new List<string>() { "2 " + Localization.Ts };
            if (IsVersionNewer(_deviceVersion, 3, 5, 29))
            {
                res.Add("1 " + Localization.DoubleTs);
            }
            return res;
        }

        public static bool Iec61850_Mapping_Control_IsTwoDO(Encs3mV2ViewModel viewModel)
        {
            DeviceVersion _deviceVersion = viewModel.deviceInfo.version;
            // Firmware 25 or later reports true; there is no other condition.
            if (_deviceVersion.ver_proshivka >= 25)
            {
                return true;
            }
            return false;
        }
    }
}
