/*
 * Holds the static lookup tables and firmware or hardware checks that the Encm3V5 view model uses
 * to fill drop-downs, resolve stored bytes to descriptors and decide which settings are shown.
 * Most methods read viewModel.deviceInfo.version and compare it either through IsVersionNewer or
 * on ver_proshivka alone, then filter one of the private static lists. The descriptor lists are
 * shared static state: several port helpers write Index, Description or ShortDescription into the
 * shared EnumDescriptor objects before returning them, so later callers see the last values
 * written. Channel settings use triples of helpers: a per-row availability test, a header test
 * that scans every channel, and a Visibility method that combines the two. The remaining helpers
 * pack Modbus options into bits of a byte, convert timeouts, and clean IEC 61850 names with
 * regular expressions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Media;
using PeldeZa.Devices.Encm.Encm3V5.Model;
using PeldeZa.Properties;
using PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    public static class Encm3V5Features
    {
        #region "Проверка совместимости версий"

        /// <summary>
        /// Compares the device version with a threshold passed as micro, subver, proshivka,
        /// although the comparison itself runs proshivka first, then micro, then subver, and an
        /// equal version counts as newer. Thresholds in this class are written as
        /// proshivka.micro.subver, so IsVersionNewer(v, 1, 24, 20) is 20.1.24. Traced: 20.1.24,
        /// 20.2.0 and 21.0.0 give true; 20.1.23 and 19.9.99 give false.
        /// </summary>
        public static bool IsVersionNewer(DeviceVersion version, uint ver_microprogramms, uint subver_microprogramms, uint ver_proshivka)
        {
            // Each clause fixes the higher components and tests the next one, so together the
            // three clauses form a lexicographic comparison over (proshivka, micro, subver). Only
            // the last clause uses >=, which is what lets the threshold version itself pass.
            if ((version.ver_proshivka > ver_proshivka) ||
                ((version.ver_proshivka == ver_proshivka) && (version.ver_microprogramms > ver_microprogramms)) ||
                ((version.ver_proshivka == ver_proshivka) && (version.ver_microprogramms == ver_microprogramms) && (version.subver_microprogramms >= subver_microprogramms)))
            {
                return true;
            }
            return false;
        }

        #endregion

        #region "Группа устройств (способы организации работы)"

        /// <summary>
        /// Master catalogue of pollable device kinds. The first argument, TypeIndex, equals the
        /// enum value of the second, Type, on every entry; GetListPollingDevices filters on
        /// TypeIndex and GetPollingDeviceDescription matches on Type. Declaration order is the
        /// display order, because every filter keeps it, so an entry may sit anywhere in the list
        /// as long as its enum value fits the firmware cap.
        /// </summary>
        private static List<PollingDeviceDescriptor> ListPollingDevices = new List<PollingDeviceDescriptor>
        {
            #region "Опрашиваемые"

            new PollingDeviceDescriptor((int)TypePollingDeviceEnum.Iec101Ied, TypePollingDeviceEnum.Iec101Ied, "IEC101/IEC104"),
            new PollingDeviceDescriptor((int)TypePollingDeviceEnum.Iec103Ied, TypePollingDeviceEnum.Iec103Ied, "IEC103"),
            new PollingDeviceDescriptor((int)TypePollingDeviceEnum.ModbusIed, TypePollingDeviceEnum.ModbusIed, Localization.ModbusLegacyDevice),
            new PollingDeviceDescriptor((int)TypePollingDeviceEnum.ModbusNew, TypePollingDeviceEnum.ModbusNew, "Modbus"),
            new PollingDeviceDescriptor((int)TypePollingDeviceEnum.Goose, TypePollingDeviceEnum.Goose, "IEC61850 GOOSE"),

            new PollingDeviceDescriptor((int)TypePollingDeviceEnum.Mercury, TypePollingDeviceEnum.Mercury, Localization.Mercury230),
            new PollingDeviceDescriptor((int)TypePollingDeviceEnum.Mercury20x, TypePollingDeviceEnum.Mercury20x, Localization.Mercury20X),
            new PollingDeviceDescriptor((int)TypePollingDeviceEnum.Set3, TypePollingDeviceEnum.Set3, "СЭТ-4ТМ.03"),
            new PollingDeviceDescriptor((int)TypePollingDeviceEnum.Set, TypePollingDeviceEnum.Set, Localization.Set4Tm03),
            new PollingDeviceDescriptor((int)TypePollingDeviceEnum.A1800, TypePollingDeviceEnum.A1800, "A1800"),

            new PollingDeviceDescriptor((int)TypePollingDeviceEnum.GrandElectro, TypePollingDeviceEnum.GrandElectro, "CC-301"),
            new PollingDeviceDescriptor((int)TypePollingDeviceEnum.Sirius, TypePollingDeviceEnum.Sirius, Localization.SiriusDevice),
            new PollingDeviceDescriptor((int)TypePollingDeviceEnum.Bzp01, TypePollingDeviceEnum.Bzp01, Localization.Bzp01),
            new PollingDeviceDescriptor((int)TypePollingDeviceEnum.Bzp0203, TypePollingDeviceEnum.Bzp0203, Localization.Bzp02_03),
            new PollingDeviceDescriptor((int)TypePollingDeviceEnum.Sepam, TypePollingDeviceEnum.Sepam, Localization.SEPAM),

            new PollingDeviceDescriptor((int)TypePollingDeviceEnum.Bmrz, TypePollingDeviceEnum.Bmrz, Localization.BMRZ),
            new PollingDeviceDescriptor((int)TypePollingDeviceEnum.SyredorDevice, TypePollingDeviceEnum.SyredorDevice, Localization.SYREDOR),
            new PollingDeviceDescriptor((int)TypePollingDeviceEnum.AbbEkip, TypePollingDeviceEnum.AbbEkip, "ABB Emax/Tmax"),
            new PollingDeviceDescriptor((int)TypePollingDeviceEnum.Aet, TypePollingDeviceEnum.Aet, Localization.Aet),
            new PollingDeviceDescriptor((int)TypePollingDeviceEnum.Internal, TypePollingDeviceEnum.Internal, Localization.OnboardInputOutput),
            
            new PollingDeviceDescriptor((int)TypePollingDeviceEnum.SumInternal, TypePollingDeviceEnum.SumInternal, Localization.SumInternal),
            new PollingDeviceDescriptor((int)TypePollingDeviceEnum.Enip, TypePollingDeviceEnum.Enip, Properties.OEM.Enip2 + " (FT3)"),
            new PollingDeviceDescriptor((int)TypePollingDeviceEnum.Enmv, TypePollingDeviceEnum.Enmv, Properties.OEM.Enmv1 + " (FT3)"),
            new PollingDeviceDescriptor((int)TypePollingDeviceEnum.Ipc3, TypePollingDeviceEnum.Ipc3, Localization.Pc6806_03),
            new PollingDeviceDescriptor((int)TypePollingDeviceEnum.Ipc17, TypePollingDeviceEnum.Ipc17, Localization.Pc6806_07),

            new PollingDeviceDescriptor((int)TypePollingDeviceEnum.Ms1201, TypePollingDeviceEnum.Ms1201, Localization.Ms1201),
            new PollingDeviceDescriptor((int)TypePollingDeviceEnum.Ms1202, TypePollingDeviceEnum.Ms1202, Localization.Ms1202),
            new PollingDeviceDescriptor((int)TypePollingDeviceEnum.Ms1210, TypePollingDeviceEnum.Ms1210, Localization.Ms1210),
            new PollingDeviceDescriptor((int)TypePollingDeviceEnum.Ms1218, TypePollingDeviceEnum.Ms1218, Localization.Ms1218),
            new PollingDeviceDescriptor((int)TypePollingDeviceEnum.Ms1220, TypePollingDeviceEnum.Ms1220, Localization.Ms1220),

            new PollingDeviceDescriptor((int)TypePollingDeviceEnum.Ce6850m, TypePollingDeviceEnum.Ce6850m, Localization.CE850M_Device),
            new PollingDeviceDescriptor((int)TypePollingDeviceEnum.LogicDO, TypePollingDeviceEnum.LogicDO, Localization.Device_AutoDO),
            new PollingDeviceDescriptor((int)TypePollingDeviceEnum.Iec61850, TypePollingDeviceEnum.Iec61850, "IEC61850 MMS"),
            new PollingDeviceDescriptor((int)TypePollingDeviceEnum.Ce30x, TypePollingDeviceEnum.Ce30x, "CE30x"),
            new PollingDeviceDescriptor((int)TypePollingDeviceEnum.Snmp, TypePollingDeviceEnum.Snmp, "SNMP"),

            new PollingDeviceDescriptor((int)TypePollingDeviceEnum.SpaBus, TypePollingDeviceEnum.SpaBus, "SPA-Bus"),
            new PollingDeviceDescriptor((int)TypePollingDeviceEnum.Osdp, TypePollingDeviceEnum.Osdp, "OSDP"),
            new PollingDeviceDescriptor((int)TypePollingDeviceEnum.InternalPD, TypePollingDeviceEnum.InternalPD, "Управление приводом"),
            new PollingDeviceDescriptor((int)TypePollingDeviceEnum.SnaiderNSX, TypePollingDeviceEnum.SnaiderNSX, "SE NSX"),
            new PollingDeviceDescriptor((int)TypePollingDeviceEnum.Spodes, TypePollingDeviceEnum.Spodes, "СПОДЭС"),

            new PollingDeviceDescriptor((int)TypePollingDeviceEnum.Orion_PT3_3, TypePollingDeviceEnum.Orion_PT3_3, Localization.Device_Orion_RTZ),
            new PollingDeviceDescriptor((int)TypePollingDeviceEnum.Inter, TypePollingDeviceEnum.Inter, Localization.Device_Inter),
            new PollingDeviceDescriptor((int)TypePollingDeviceEnum.Mirtek, TypePollingDeviceEnum.Mirtek, Localization.Device_Mirtek),
            new PollingDeviceDescriptor((int)TypePollingDeviceEnum.Do04, TypePollingDeviceEnum.Do04, "DO-04"),
            #endregion

        };

        /// <summary>
        /// Caps the offered device types at a TypePollingDeviceEnum value, so only the numeric
        /// order of that enum matters, not the order of ListPollingDevices. A newly supported
        /// device needs an enum value above every device allowed by older firmware, or it will leak
        /// into older lists. The branches must stay ordered newest-first, because the first
        /// matching threshold wins.
        /// </summary>
        public static List<PollingDeviceDescriptor> GetListPollingDevices(Encm3V5ViewModel viewModel)
        {
            var version = viewModel.deviceInfo.version;
            // IsVersionNewer(version, 1, 24, 20) means 20.1.24, so this newest branch serves
            // 20.1.24 and later. A device on 20.1.23 fails it and lands in the next branch, whose
            // cap is Do04.
            if(IsVersionNewer(version, 1, 24, 20))
            {
                // Where keeps every descriptor whose TypeIndex is at or below the cap, in list
                // order, and ToList gives the caller a new list, so adding or removing entries in
                // the result does not change ListPollingDevices.
                return ListPollingDevices.Where(d => d.TypeIndex <= (int)TypePollingDeviceEnum.Set3).ToList();
            }
            else if (IsVersionNewer(version, 1, 23, 20))
            {
                return ListPollingDevices.Where(d => d.TypeIndex <= (int)TypePollingDeviceEnum.Do04).ToList();
            }
            else if (IsVersionNewer(version, 1, 22, 20))
            {
                return ListPollingDevices.Where(d => d.TypeIndex <= (int)TypePollingDeviceEnum.Mirtek).ToList();
            }
            else if (IsVersionNewer(version, 1, 22, 19))
            {
                // The thresholds of this branch and the previous one share micro and subver (1.22)
                // and differ only in proshivka: 20.1.22 reaches Mirtek, 19.1.22 stops at Inter. A
                // device on 19.5.0 passes this test, because micro 5 is above 1, and gets the
                // Inter cap.
                return ListPollingDevices.Where(d => d.TypeIndex <= (int)TypePollingDeviceEnum.Inter).ToList();
            }
            else if (IsVersionNewer(version, 1, 21, 19))
            {
                return ListPollingDevices.Where(d => d.TypeIndex <= (int)TypePollingDeviceEnum.Orion_PT3_3).ToList();
            }
            else if (IsVersionNewer(version, 1, 18, 19))
            {
                return ListPollingDevices.Where(d => d.TypeIndex <= (int)TypePollingDeviceEnum.Spodes).ToList();
            }
            else if (IsVersionNewer(version, 1, 17, 18))
            {
                return ListPollingDevices.Where(d => d.TypeIndex <= (int)TypePollingDeviceEnum.Osdp).ToList();
            }
            else if (version.ver_proshivka >= 17)
            {
                return ListPollingDevices.Where(d => d.TypeIndex <= (int)TypePollingDeviceEnum.ModbusNew).ToList();
            }
            else if (version.ver_proshivka >= 16)
            {
                return ListPollingDevices.Where(d => d.TypeIndex <= (int)TypePollingDeviceEnum.SpaBus).ToList();
            }
            else if (version.ver_proshivka >= 15)
            {
                return ListPollingDevices.Where(d => d.TypeIndex <= (int)TypePollingDeviceEnum.Snmp).ToList();
            }
            else if (version.ver_proshivka >= 14)
            {
                return ListPollingDevices.Where(d => d.TypeIndex <= (int)TypePollingDeviceEnum.Ce30x).ToList();
            }
            else if (version.ver_proshivka >= 12)
            {
                return ListPollingDevices.Where(d => d.TypeIndex <= (int)TypePollingDeviceEnum.Iec61850).ToList();
            }
            else if (version.ver_proshivka >= 10)
            {
                return ListPollingDevices.Where(d => d.TypeIndex <= (int)TypePollingDeviceEnum.LogicDO).ToList();
            }
            else if (version.ver_proshivka >= 8)
            {
                return ListPollingDevices.Where(d => d.TypeIndex <= (int)TypePollingDeviceEnum.Mercury20x).ToList();
            }
            else if (version.ver_proshivka >= 6)
            {
                return ListPollingDevices.Where(d => d.TypeIndex <= (int)TypePollingDeviceEnum.SyredorDevice).ToList();
            }
            else if (version.ver_proshivka >= 4)
            {
                return ListPollingDevices.Where(d => d.TypeIndex <= (int)TypePollingDeviceEnum.Ce6850m).ToList();
            }
            else if (version.ver_proshivka >= 2)
            {
                return ListPollingDevices.Where(d => d.TypeIndex <= (int)TypePollingDeviceEnum.Bmrz).ToList();
            }
            // Firmware with ver_proshivka below 2 gets everything up to Internal.
            return ListPollingDevices.Where(d => d.TypeIndex <= (int)TypePollingDeviceEnum.Internal).ToList();
        }

        /// <summary>
        /// First() throws InvalidOperationException for a type with no entry in ListPollingDevices,
        /// for example a type that CreateDevice handles but the list does not describe.
        /// </summary>
        public static string GetPollingDeviceDescription(TypePollingDeviceEnum type)
        {
            // Matches on Type rather than TypeIndex. Each Type occurs once in ListPollingDevices,
            // so the result is that entry's Description, either a localized resource string or a
            // fixed label.
            return ListPollingDevices.Where((d) => d.Type == type).First().Description;
        }

        /// <summary>
        /// Maps a device type to its view-model class. Every type accepted here but absent from the
        /// switch becomes an Iec101Device through the default branch, not an error.
        /// </summary>
        public static Device CreateDevice(TypePollingDeviceEnum type, Encm3V5ViewModel viewModel)
        {
            // A plain switch with no lookup table. Each case builds one view-model class for one
            // enum value, and every constructor receives the same view model.
            switch (type)
            {
                case TypePollingDeviceEnum.Iec101Ied:
                    return new Iec101Device(viewModel);
                case TypePollingDeviceEnum.Ipc3:
                    return new Ipc3Device(viewModel);
                case TypePollingDeviceEnum.Ipc17:
                    return new Ipc17Device(viewModel);
                case TypePollingDeviceEnum.Ms1202:
                    return new Ms1202Device(viewModel);
                case TypePollingDeviceEnum.Mercury:
                    return new MercuryDevice(viewModel);
                case TypePollingDeviceEnum.Set:
                    return new SetDevice(viewModel);
                // This case and one further down pass a fixed model value as a second argument, so
                // every device of that type created here starts with that model.
                case TypePollingDeviceEnum.Aet:
                    return new AetDevice(viewModel, AetModel.AET400);
                case TypePollingDeviceEnum.Ms1220:
                    return new Ms1220Device(viewModel);
                case TypePollingDeviceEnum.Ms1218:
                    return new Ms1218Device(viewModel);
                case TypePollingDeviceEnum.Ms1210:
                    return new Ms1210Device(viewModel);
                case TypePollingDeviceEnum.Ms1201:
                    return new Ms1201Device(viewModel);
                case TypePollingDeviceEnum.Enip:
                    return new EnipDevice(viewModel);
                case TypePollingDeviceEnum.Enmv:
                    return new EnmvDevice(viewModel);
                case TypePollingDeviceEnum.ModbusIed:
                    return new ModbusDevice(viewModel);
                case TypePollingDeviceEnum.A1800:
                    return new A1800Device(viewModel);
                // Avr has a case here but no entry in ListPollingDevices, so it never appears in
                // the GetListPollingDevices results. The Avr checks further down look for it among
                // viewModel.Devices.ListDevices instead.
                case TypePollingDeviceEnum.Avr:
                    return new AvrDevice(viewModel);
                case TypePollingDeviceEnum.Goose:
                    return new GooseDevice(viewModel);
                case TypePollingDeviceEnum.Bzp0203:
                    return new Bzp0203Device(viewModel);
                case TypePollingDeviceEnum.Bzp01:
                    return new Bzp01Device(viewModel);
                case TypePollingDeviceEnum.AbbEkip:
                    return new AbbEkipDevice(viewModel, AbbEkipModel.EMAX2);
                case TypePollingDeviceEnum.GrandElectro:
                    return new GranElectroDevice(viewModel);
                case TypePollingDeviceEnum.Iec103Ied:
                    return new Iec103Device(viewModel);
                case TypePollingDeviceEnum.Sirius:
                    return new SiriusDevice(viewModel);
                case TypePollingDeviceEnum.Internal:
                    return new InternalDevice(viewModel);
                case TypePollingDeviceEnum.Sepam:
                    return new SepamDevice(viewModel);
                case TypePollingDeviceEnum.Bmrz:
                    return new BmrzDevice(viewModel);
                case TypePollingDeviceEnum.SumInternal:
                    return new SumInternalDevice(viewModel);
                case TypePollingDeviceEnum.Ce6850m:
                    return new Ce6850mDevice(viewModel);
                case TypePollingDeviceEnum.SyredorDevice:
                    return new SyredorDevice(viewModel);
                case TypePollingDeviceEnum.Mercury20x:
                    return new Mercury20xDevice(viewModel);
                case TypePollingDeviceEnum.LogicDO:
                    return new LogicDODevice(viewModel);
                case TypePollingDeviceEnum.Iec61850:
                    return new Iec61850Device(viewModel);
                case TypePollingDeviceEnum.Ce30x:
                    return new Ce30xDevice(viewModel);
                case TypePollingDeviceEnum.Snmp:
                    return new SnmpDevice(viewModel);
                case TypePollingDeviceEnum.SpaBus:
                    return new SpaBusDevice(viewModel);
                case TypePollingDeviceEnum.ModbusNew:
                    return new ModbusNewDevice(viewModel);
                case TypePollingDeviceEnum.Osdp:
                    return new OsdpDevice(viewModel);
                case TypePollingDeviceEnum.InternalPD:
                    return new InternalPdDevice(viewModel);
                case TypePollingDeviceEnum.SnaiderNSX:
                    return new SnaiderNsxDevice(viewModel);
                case TypePollingDeviceEnum.Spodes:
                    return new SpodesDevice(viewModel);
                case TypePollingDeviceEnum.Orion_PT3_3:
                    return new OrionDevice(viewModel);
                case TypePollingDeviceEnum.Inter:
                    return new InterDevice(viewModel);
                case TypePollingDeviceEnum.Mirtek:
                    return new MirtekDevice(viewModel);
                case TypePollingDeviceEnum.Do04:
                    return new Do04Device(viewModel);
                case TypePollingDeviceEnum.Set3:
                    return new Set3Device(viewModel);
                default: // unknown
                    return new Iec101Device(viewModel);
            }
        }
        #endregion

        #region "Типы элементов однотипных групп"

        /// <summary>
        /// Arguments are (SeqIndex, Index, EnumIndex, short, long). Index is the type code stored
        /// in a group, and two pairs of kinds share one; EnumIndex is distinct for each kind and is
        /// what GetGroupType(GroupTypeEnum) and GetGroupTypeIndex match on. Worked: DoubleTs has
        /// Index 0 and EnumIndex 1, Bitstring32 has Index 3 and EnumIndex 5.
        /// </summary>
        private static List<EnumDescriptor> ListGroupTypes = new List<EnumDescriptor>()
        {
            new EnumDescriptor((int)GroupTypeEnum.Ts, 0, 0, Localization.M_SP, Localization.SinglePointInformation),
            new EnumDescriptor((int)GroupTypeEnum.DoubleTs, 0, 1, Localization.M_DP, Localization.DoublePointInformation),
            new EnumDescriptor((int)GroupTypeEnum.DiscreteInformation, 1, 2, Localization.M_ST, Localization.StepPositionInformation),
            new EnumDescriptor((int)GroupTypeEnum.ScalableSumm, 2, 3, Localization.M_ME, Localization.M_ME_Description),
            new EnumDescriptor((int)GroupTypeEnum.IntegrSumm, 3, 4, Localization.M_IT, Localization.M_IT_Description),
            new EnumDescriptor((int)GroupTypeEnum.Bitstring32, 3, 5, Localization.M_BO, Localization.DiscreteInformationBitstring32)
        };

        /// <summary>
        /// Returns the static list itself, not a copy, so anything a caller adds, removes or edits
        /// is seen by every later lookup.
        /// </summary>
        public static List<EnumDescriptor> GetListGroupTypes()
        {
            return ListGroupTypes;
        }

        public static EnumDescriptor GetGroupType(GroupTypeEnum type)
        {
            // EnumIndex is unique in ListGroupTypes, so the filtered list holds zero or one
            // descriptor, and zero returns null.
            var list = GetListGroupTypes()?.Where((d) => d.EnumIndex == (int)type).ToList();
            if (list.Count > 0)
            {
                return list.First();
            }
            return null;
        }

        /// <summary>
        /// Matches on Index, the stored group.type value, unlike the EnumIndex lookup in the other
        /// overload. Several descriptors share an Index: Ts and DoubleTs share 0, and IntegrSumm
        /// and Bitstring32 share 3. A stored type 3 therefore resolves to IntegrSumm via
        /// list.First(), because it is declared first.
        /// </summary>
        public static EnumDescriptor GetGroupType(Encm3V5ViewModel viewModel, TGroup_descriptor group)
        {
            var version = viewModel.deviceInfo.version;
            // The candidates share the stored code: code 0 gives Ts and DoubleTs, code 3 gives
            // IntegrSumm and Bitstring32, and codes 1 or 2 give a single descriptor.
            var list = GetListGroupTypes()?.Where((d) => d.Index == group.type).ToList();
            if (list.Count > 0)
            {
                // Single and double point share stored type 0; use_2bit_TC decides which one is
                // shown. Any nonzero value means DoubleTs.
                if (group.type == (int)GroupTypeEnum.Ts)
                {
                    if (group.use_2bit_TC != 0)
                    {
                        return list.Where((g) => g.EnumIndex == (int)GroupTypeEnum.DoubleTs).First();
                    }
                    else
                    {
                        return list.Where((g) => g.EnumIndex == (int)GroupTypeEnum.Ts).First();
                    }
                }
                else if (group.type == (int)GroupTypeEnum.ScalableSumm)
                {
                    if (group.float_ == 1)
                    {
                        list = GetListGroupTypes()?.Where((g) => g.EnumIndex == (int)GroupTypeEnum.ScalableSumm).ToList();
                        return list.Where((g) => g.EnumIndex == (int)GroupTypeEnum.ScalableSumm).First();
                    }
                    else if (group.float_ == 0 && group.use_float_to_transmit == 1)
                    {
                        list = GetListGroupTypes()?.Where((g) => g.EnumIndex == (int)GroupTypeEnum.ScalableSumm).ToList();
                        return list.Where((g) => g.EnumIndex == (int)GroupTypeEnum.ScalableSumm).First();
                    }
                }
                // Falls back to the first descriptor with the matching Index; this is the
                // declaration order in ListGroupTypes.
                return list.First();
            }
            // Null for a stored type that matches no descriptor; callers must handle it.
            return null;
        }

        /// <summary>
        /// Throws NullReferenceException if the type has no descriptor, because GetGroupType then
        /// returns null.
        /// </summary>
        public static byte GetGroupTypeIndex(GroupTypeEnum type)
        {
            // Maps a kind back to the code stored in the group, so DoubleTs gives 0 and
            // Bitstring32 gives 3. The code alone cannot tell single from double points;
            // GetGroupType reads use_2bit_TC to make that distinction.
            return (byte)GetGroupType(type).Index;
        }

        #endregion

        #region "Типы формата обмена для групп парамтеров типа Ti"

        /// <summary>
        /// Exchange formats for measured-value groups, as (SeqIndex, Index, EnumIndex, short,
        /// long). Index is the stored group type each format maps to: short is 2, while long and
        /// float are both 3. Float is told apart from long by the group's float_ flag, not by
        /// Index, so GetGroupTitType selects or removes it before matching Index.
        /// </summary>
        private static List<EnumDescriptor> ListGroupTitTypes = new List<EnumDescriptor>()
        {
            new EnumDescriptor(0, 2, 0, "short", Localization.M_ME_ShortDesciption),
            new EnumDescriptor(1, 3, 1, "long", Localization.M_ME_LongDesciption),
            new EnumDescriptor(2, 3, 2, "float", Localization.M_ME_FloatDesciption)
        };

        public static List<EnumDescriptor> GetListGroupTitTypes()
        {
            // Returns the shared static list, not a copy.
            return ListGroupTitTypes;
        }

        public static EnumDescriptor GetGroupTitType(GroupTitTypeEnum type)
        {
            // EnumIndex values 0, 1 and 2 are unique, so at most one descriptor matches; any other
            // value returns null.
            var list = GetListGroupTitTypes()?.Where((d) => d.EnumIndex == (int)type).ToList();
            if (list.Count > 0)
            {
                return list.First();
            }
            return null;
        }

        /// <summary>
        /// For non-float groups, the short/long choice comes from matching group.type against Index
        /// (2 = short, 3 = long). A group whose type is neither leaves an empty list, and First()
        /// then throws.
        /// </summary>
        public static EnumDescriptor GetGroupTitType(Encm3V5ViewModel viewModel, TGroup_descriptor group)
        {
            var version = viewModel.deviceInfo.version;
            var list = GetListGroupTitTypes();
            // float_ == 1 overrides group.type completely and always yields the float descriptor.
            if (group.float_ == 1)
            {
                list = list?.Where((d) => d.EnumIndex == (int)GroupTitTypeEnum.Float).ToList();
            }
            else
            {
                // With float removed, the two remaining entries carry distinct Index values, 2 and
                // 3, so the Index match below finds exactly one entry for either of those codes.
                list = list?.Where((d) => d.EnumIndex != (int)GroupTitTypeEnum.Float).ToList();
            }

            if (list.Count > 0)
            {
                if (group.float_ == 1)
                {
                    return list.First();
                }
                else
                {
                    // Stored type 2 yields short and 3 yields long. For example, a group with
                    // float_ 0 and type 3 ends as the long descriptor.
                    list = list?.Where((d) => (d.Index == group.type)).ToList();
                }
                return list.First();
            }
            return null;
        }

        #endregion

        #region "Типы двоичных кадров"

        /// <summary>
        /// ShortDescription carries the IEC 60870-5 type identification (1, 3, 5 … 37) and
        /// GroupType ties each frame to the group kind it can carry. Four ScalableSumm entries and
        /// two IntegrSumm entries exist per time-tag variant, so the per-algorithm lists below
        /// narrow them down.
        /// </summary>
        private static List<KadrTypeDescriptor> ListKadrTypes = new List<KadrTypeDescriptor>()
        {
            new KadrTypeDescriptor(KadrTypeEnum.Kadr1, GroupTypeEnum.Ts, (int)IecTypeMD.M_SP_NA_TYPE_1, Localization.Iec104SinglePointInformation),
            new KadrTypeDescriptor(KadrTypeEnum.Kadr3, GroupTypeEnum.DoubleTs, (int)IecTypeMD.M_DP_NA_TYPE_3, Localization.Iec104DoublePointInformation),
            new KadrTypeDescriptor(KadrTypeEnum.Kadr5, GroupTypeEnum.DiscreteInformation, (int)IecTypeMD.M_ST_NA_TYPE_5, Localization.Iec104StepPositionInformation),
            new KadrTypeDescriptor(KadrTypeEnum.Kadr7, GroupTypeEnum.Bitstring32, (int)IecTypeMD.M_BO_NA_TYPE_7, Localization.Iec104BitstringOf32Bit),

            new KadrTypeDescriptor(KadrTypeEnum.Kadr9, GroupTypeEnum.ScalableSumm, (int)IecTypeMD.M_ME_NA_TYPE_9, Localization.Iec104MeasuredValueNormalizedValue),
            new KadrTypeDescriptor(KadrTypeEnum.Kadr11, GroupTypeEnum.ScalableSumm, (int)IecTypeMD.M_ME_NB_TYPE_11, Localization.Iec104MeasuredValueScaledValue),
            new KadrTypeDescriptor(KadrTypeEnum.Kadr13, GroupTypeEnum.ScalableSumm, (int)IecTypeMD.M_ME_NC_TYPE_13, Localization.Iec104MeasuredValueShortFloatingPointValue),
            new KadrTypeDescriptor(KadrTypeEnum.Kadr15, GroupTypeEnum.IntegrSumm, (int)IecTypeMD.M_IT_NA_TYPE_15, Localization.Iec104IntegratedTotals),

            new KadrTypeDescriptor(KadrTypeEnum.Kadr30, GroupTypeEnum.Ts, (int)IecTypeMD.M_SP_TB_TYPE_30, Localization.Iec104SinglePointInformationWithTimeTagCP56Time2a),
            new KadrTypeDescriptor(KadrTypeEnum.Kadr31, GroupTypeEnum.DoubleTs, (int)IecTypeMD.M_DP_TB_TYPE_31, Localization.Iec104DoublePointInformationWithTimeTagCP56Time2a),
            new KadrTypeDescriptor(KadrTypeEnum.Kadr32, GroupTypeEnum.DiscreteInformation, (int)IecTypeMD.M_ST_TB_TYPE_32, Localization.Iec104StepPositionInformationWithTimeTagCP56Time2a),
            new KadrTypeDescriptor(KadrTypeEnum.Kadr33, GroupTypeEnum.Bitstring32, (int)IecTypeMD.M_BO_TB_TYPE_33, Localization.Iec104BitstringOf32BitWithTimeTagCP56Time2a),

            new KadrTypeDescriptor(KadrTypeEnum.Kadr34, GroupTypeEnum.ScalableSumm, (int)IecTypeMD.M_ME_TD_TYPE_34, Localization.Iec104MeasuredValueNormalizedValueWithTimeTagCP56Time2a),
            new KadrTypeDescriptor(KadrTypeEnum.Kadr35, GroupTypeEnum.ScalableSumm, (int)IecTypeMD.M_ME_TE_TYPE_35, Localization.Iec104MeasuredValueScaledValueWithTimeTagCP56Time2a),
            new KadrTypeDescriptor(KadrTypeEnum.Kadr36, GroupTypeEnum.ScalableSumm, (int)IecTypeMD.M_ME_TF_TYPE_36, Localization.Iec104MeasuredValueShortFloatingPointValueWithTimeTagCP56Time2a),
            new KadrTypeDescriptor(KadrTypeEnum.Kadr37, GroupTypeEnum.IntegrSumm, (int)IecTypeMD.M_IT_TB_TYPE_37, Localization.Iec104IntegratedTotalsWithTimeTagCP56Time2a)
        };

        /// <summary>
        /// Returns the shared static frame list. The per-algorithm methods below build new filtered
        /// lists from it and never edit it.
        /// </summary>
        public static List<KadrTypeDescriptor> GetListKadrTypes()
        {
            return ListKadrTypes;
        }

        /// <summary>
        /// Adaptive transmission of single and double points is restricted to the CP56Time2a
        /// time-tagged types 30/31. Float measurements are restricted to 13/36. All other group
        /// kinds get every frame type of their GroupType.
        /// </summary>
        public static List<KadrTypeDescriptor> GetListKadrTypesAdaptive(Encm3V5ViewModel viewModel, Group group)
        {
            var version = viewModel.deviceInfo.version;
            if (group.GroupType.EnumIndex == (int)GroupTypeEnum.Ts)
            {
                return ListKadrTypes.Where((k) => k.Type == KadrTypeEnum.Kadr30).ToList();
            }
            else if (group.GroupType.EnumIndex == (int)GroupTypeEnum.DoubleTs)
            {
                return ListKadrTypes.Where((k) => k.Type == KadrTypeEnum.Kadr31).ToList();
            }
            else if (group.GroupType.EnumIndex == (int)GroupTypeEnum.ScalableSumm)
            {
                // Both float exchange formats narrow a measured-value group to types 13 and 36.
                // Any other format falls through, and the generic filter then returns all six
                // measured types: 9, 11, 13, 34, 35 and 36.
                if (group.TitType.EnumIndex == (int)GroupTitTypeEnum.ShortFloat || group.TitType.EnumIndex == (int)GroupTitTypeEnum.Float)
                {
                    // The result keeps ListKadrTypes order, so 13 always comes before 36, whatever
                    // order the predicate names them in.
                    return ListKadrTypes.Where((k) => k.Type == KadrTypeEnum.Kadr36 || k.Type == KadrTypeEnum.Kadr13).ToList();
                }
            }
            // Generic rule: frames whose GroupType, cast to int, equals the group's EnumIndex, in
            // ListKadrTypes order. For example, DiscreteInformation gets 5 and 32, Bitstring32
            // gets 7 and 33, and IntegrSumm gets 15 and 37.
            return ListKadrTypes.Where((k) => (int)k.GroupType == group.GroupType.EnumIndex).ToList();
        }

        /// <summary>
        /// Periodic transmission has no single or double point override, so single points get both
        /// 1 and 30 and double points both 3 and 31. Only float measured values are narrowed, to 13
        /// and 36.
        /// </summary>
        public static List<KadrTypeDescriptor> GetListKadrTypesPeriodic(Encm3V5ViewModel viewModel, Group group)
        {
            var version = viewModel.deviceInfo.version;
            if (group.GroupType.EnumIndex == (int)GroupTypeEnum.ScalableSumm)
            {
                if (group.TitType.EnumIndex == (int)GroupTitTypeEnum.ShortFloat || group.TitType.EnumIndex == (int)GroupTitTypeEnum.Float)
                {
                    return ListKadrTypes.Where((k) => k.Type == KadrTypeEnum.Kadr36 || k.Type == KadrTypeEnum.Kadr13).ToList();
                }
            }
            return ListKadrTypes.Where((k) => (int)k.GroupType == group.GroupType.EnumIndex).ToList();
        }

        /// <summary>
        /// Background transmission uses the untagged single and double point types 1/3 instead of
        /// 30/31.
        /// </summary>
        public static List<KadrTypeDescriptor> GetListKadrTypesBackGround(Encm3V5ViewModel viewModel, Group group)
        {
            var version = viewModel.deviceInfo.version;
            if (group.GroupType.EnumIndex == (int)GroupTypeEnum.Ts)
            {
                return ListKadrTypes.Where((k) => k.Type == KadrTypeEnum.Kadr1).ToList();
            }
            else if (group.GroupType.EnumIndex == (int)GroupTypeEnum.DoubleTs)
            {
                return ListKadrTypes.Where((k) => k.Type == KadrTypeEnum.Kadr3).ToList();
            }
            else if (group.GroupType.EnumIndex == (int)GroupTypeEnum.ScalableSumm)
            {
                // The float override matches the adaptive and periodic lists, so float
                // measurements in background transmission keep the time-tagged 36 next to 13, even
                // though single and double points here use their untagged types.
                if (group.TitType.EnumIndex == (int)GroupTitTypeEnum.ShortFloat || group.TitType.EnumIndex == (int)GroupTitTypeEnum.Float)
                {
                    return ListKadrTypes.Where((k) => k.Type == KadrTypeEnum.Kadr36 || k.Type == KadrTypeEnum.Kadr13).ToList();
                }
            }
            return ListKadrTypes.Where((k) => (int)k.GroupType == group.GroupType.EnumIndex).ToList();
        }

        /// <summary>
        /// Command 100 list. Single and double points use the untagged 1 and 3, as in background
        /// transmission. Float measured values still get 13 and 36, because that check returns
        /// before the exclusion of 34 to 36 at the end.
        /// </summary>
        public static List<KadrTypeDescriptor> GetListKadrTypesCommand100(Encm3V5ViewModel viewModel, Group group)
        {
            var version = viewModel.deviceInfo.version;
            if (group.GroupType.EnumIndex == (int)GroupTypeEnum.Ts)
            {
                return ListKadrTypes.Where((k) => k.Type == KadrTypeEnum.Kadr1).ToList();
            }
            else if (group.GroupType.EnumIndex == (int)GroupTypeEnum.DoubleTs)
            {
                return ListKadrTypes.Where((k) => k.Type == KadrTypeEnum.Kadr3).ToList();
            }
            else if (group.GroupType.EnumIndex == (int)GroupTypeEnum.ScalableSumm)
            {
                if (group.TitType.EnumIndex == (int)GroupTitTypeEnum.ShortFloat || group.TitType.EnumIndex == (int)GroupTitTypeEnum.Float)
                {
                    return ListKadrTypes.Where((k) => k.Type == KadrTypeEnum.Kadr36 || k.Type == KadrTypeEnum.Kadr13).ToList();
                }
            }
            // For command 100, the time-tagged measured types 34/35/36 are removed. Integrated
            // totals keep both 15 and 37.
            return ListKadrTypes.Where((k) => (int)k.GroupType == group.GroupType.EnumIndex &&
                                       k.Type != KadrTypeEnum.Kadr34 && k.Type != KadrTypeEnum.Kadr35 && k.Type != KadrTypeEnum.Kadr36).ToList();
        }

        /// <summary>
        /// Command 101 list, with the same outcome as GetListKadrTypesPeriodic. Only float measured
        /// values are narrowed; every other kind gets all frames of its GroupType, tagged and
        /// untagged.
        /// </summary>
        public static List<KadrTypeDescriptor> GetListKadrTypesCommand101(Encm3V5ViewModel viewModel, Group group)
        {
            var version = viewModel.deviceInfo.version;
            if (group.GroupType.EnumIndex == (int)GroupTypeEnum.ScalableSumm)
            {
                if (group.TitType.EnumIndex == (int)GroupTitTypeEnum.ShortFloat || group.TitType.EnumIndex == (int)GroupTitTypeEnum.Float)
                {
                    return ListKadrTypes.Where((k) => k.Type == KadrTypeEnum.Kadr36 || k.Type == KadrTypeEnum.Kadr13).ToList();
                }
            }
            return ListKadrTypes.Where((k) => (int)k.GroupType == group.GroupType.EnumIndex).ToList();
        }

        /// <summary>
        /// Looks up by IEC type identification. An unknown value falls back to the first entry
        /// (type 1, single point) instead of failing, so a bad stored byte silently reads back as
        /// Kadr1.
        /// </summary>
        public static KadrTypeDescriptor GetKadrType(byte type)
        {
            // ShortDescription holds the numeric IEC type identification and each value occurs
            // once, so the match yields zero or one frame. Worked: byte 36 gives Kadr36; byte 2
            // matches nothing and falls back to the first entry.
            var list = GetListKadrTypes().Where((k) => k.ShortDescription == type).ToList();
            if (list.Count > 0)
            {
                return list.First();
            }
            return GetListKadrTypes().First();
        }

        #endregion

        #region "Тип интерфейса канала связи"

        /// <summary>
        /// Index is the stored interface byte and EnumIndex the interface value used by the port
        /// and protocol filters. Both are 0 for TCP/IP and 1 for UART.
        /// </summary>
        private static List<EnumDescriptor> ListChannelInterface = new List<EnumDescriptor>()
        {
            new EnumDescriptor((int)ChannelInterfaceEnum.TcpIp, 0, 0, "TCP/IP", "TCP/IP"),
            new EnumDescriptor((int)ChannelInterfaceEnum.Uart, 1, 1, "UART", "UART"),
        };

        /// <summary>
        /// Returns the same shared list for every channel index and firmware version, so every
        /// channel can choose between TCP/IP and UART.
        /// </summary>
        public static List<EnumDescriptor> GetListChannelInterface(Encm3V5ViewModel viewModel, byte index)
        {
            var version = viewModel.deviceInfo.version;
            return ListChannelInterface;
        }

        public static EnumDescriptor GetChannelInterface(Encm3V5ViewModel viewModel, byte index, byte uartInterface)
        {
            // Matches the stored interface byte against Index, so 1 gives UART and 0 gives TCP/IP.
            var list = GetListChannelInterface(viewModel, index).Where((k) => k.Index == uartInterface).ToList();
            if (list.Count > 0)
            {
                return list.First();
            }
            // Unknown interface values fall back to TCP/IP, the first entry.
            return GetListChannelInterface(viewModel, index).First();
        }

        #endregion

        #region "Интерфейс обмена для каналов"

        /// <summary>
        /// The constructor order is (SeqIndex, Index, EnumIndex, short, long): Index is the stored
        /// port number and EnumIndex the ChannelInterfaceEnum. EnumIndex 2 here matches neither
        /// TCP/IP (0) nor UART (1), so the "-" entry is never removed by interface filters.
        /// </summary>
        private static List<EnumDescriptor> ListEmptyPort = new List<EnumDescriptor>()
        {
            new EnumDescriptor(0, 0, 2, "-", "-"),

        };

        /// <summary>
        /// SeqIndex 2 marks the cellular entry; GetListGprsEthernetPort selects it by that value.
        /// </summary>
        private static List<EnumDescriptor> ListEthernetPort = new List<EnumDescriptor>()
        {
            new EnumDescriptor(0, 0, 0, "LAN", "LAN"),
            new EnumDescriptor(2, 1, 0, "4G/3G/GSM", "4G/3G/GSM"),
        };

        /// <summary>
        /// The single GOOSE port. Its Index 7 is the same number LAN (UDP) gets, and
        /// GetDeviceSupportGooseInterfacePort writes 7 into it again; only GOOSE devices receive
        /// this list.
        /// </summary>
        private static List<EnumDescriptor> ListGoosePort = new List<EnumDescriptor>()
        {
            new EnumDescriptor(0, 7, 0, "LAN", "LAN"),
        };

        /// <summary>
        /// Accepted-socket ports. SeqIndex 0 and 2 are the values the device TCP visibility checks
        /// accept, and GetDeviceSupportTcpSocketInterfacePort overwrites Index with 8 and 9.
        /// </summary>
        private static List<EnumDescriptor> ListTcpPort = new List<EnumDescriptor>()
        {
            new EnumDescriptor(0, 0, 0, "LAN (TCP)", "LAN (TCP)"),
            new EnumDescriptor(2, 1, 0, "4G/3G/GSM (TCP)", "4G/3G/GSM (TCP)"),
        };

        /// <summary>
        /// UDP ports with SeqIndex 1 (LAN) and 3 (cellular), values the device TCP visibility
        /// checks do not accept. GetDeviceSupportUdpInterfacePort overwrites the declared Index:
        /// LAN gets 7, and for SNMP the cellular entry gets 8. The objects are shared, so the new
        /// values remain for every later reader, including GetListUdpEthernetPort.
        /// </summary>
        private static List<EnumDescriptor> ListUdpPort = new List<EnumDescriptor>()
        {
            new EnumDescriptor(1, 7, 0, "LAN (UDP)", "LAN (UDP)"),
            new EnumDescriptor(3, 1, 0, "4G/3G/GSM (UDP)", "4G/3G/GSM (UDP)"),
        };

        /// <summary>
        /// UART Index values 1..5 are one-based positions in AsyncPorts.ListAsyncPorts.
        /// ChannelIsEnabled treats 4 and 5 as non-configurable.
        /// </summary>
        private static List<EnumDescriptor> ListUartPort = new List<EnumDescriptor>()
        {
            new EnumDescriptor(1, 1, (int)ChannelInterfaceEnum.Uart, "RS-232-1", "RS-232-1"),
            new EnumDescriptor(2, 2, (int)ChannelInterfaceEnum.Uart, "RS-485-1", "RS-485-1"),
            new EnumDescriptor(3, 3, (int)ChannelInterfaceEnum.Uart, "RS-485-2", "RS-485-2"),
            new EnumDescriptor(4, 4, (int)ChannelInterfaceEnum.Uart, "USB", "USB"),
            new EnumDescriptor(5, 5, (int)ChannelInterfaceEnum.Uart, "RING", "RING"),
        };

        /// <summary>
        /// Same layout as ListUartPort, but the first port is labelled RS-485-3; it is chosen when
        /// Hardware.InterfaceType == 1.
        /// </summary>
        private static List<EnumDescriptor> ListUartPortA3E1 = new List<EnumDescriptor>()
        {
            new EnumDescriptor(1, 1, (int)ChannelInterfaceEnum.Uart, "RS-485-3", "RS-485-3"),
            new EnumDescriptor(2, 2, (int)ChannelInterfaceEnum.Uart, "RS-485-1", "RS-485-1"),
            new EnumDescriptor(3, 3, (int)ChannelInterfaceEnum.Uart, "RS-485-2", "RS-485-2"),
            new EnumDescriptor(4, 4, (int)ChannelInterfaceEnum.Uart, "USB", "USB"),
            new EnumDescriptor(5, 5, (int)ChannelInterfaceEnum.Uart, "RING", "RING"),
        };

        /// <summary>
        /// Channel ports are numbered 16..31. Device_Modbus_IsTcpTimeout and the pre-8 visibility
        /// checks rely on Index &gt;= 16 meaning "TCP channel". Only 16 entries exist, so at most
        /// 16 channels can be mapped.
        /// </summary>
        private static List<EnumDescriptor> ListChannelPort = new List<EnumDescriptor>()
        {
            new EnumDescriptor(0, 16, 0, Localization.Channel + "-01", Localization.Channel + "-01"),
            new EnumDescriptor(1, 17, 0, Localization.Channel + "-02", Localization.Channel + "-02"),
            new EnumDescriptor(2, 18, 0, Localization.Channel + "-03", Localization.Channel + "-03"),
            new EnumDescriptor(3, 19, 0, Localization.Channel + "-04", Localization.Channel + "-04"),
            new EnumDescriptor(4, 20, 0, Localization.Channel + "-05", Localization.Channel + "-05"),
            new EnumDescriptor(5, 21, 0, Localization.Channel + "-06", Localization.Channel + "-06"),
            new EnumDescriptor(6, 22, 0, Localization.Channel + "-07", Localization.Channel + "-07"),
            new EnumDescriptor(7, 23, 0, Localization.Channel + "-08", Localization.Channel + "-08"),
            new EnumDescriptor(8, 24, 0, Localization.Channel + "-09", Localization.Channel + "-09"),
            new EnumDescriptor(9, 25, 0, Localization.Channel + "-10", Localization.Channel + "-10"),
            new EnumDescriptor(10, 26, 0, Localization.Channel + "-11", Localization.Channel + "-11"),
            new EnumDescriptor(11, 27, 0, Localization.Channel + "-12", Localization.Channel + "-12"),
            new EnumDescriptor(12, 28, 0, Localization.Channel + "-13", Localization.Channel + "-13"),
            new EnumDescriptor(13, 29, 0, Localization.Channel + "-14", Localization.Channel + "-14"),
            new EnumDescriptor(14, 30, 0, Localization.Channel + "-15", Localization.Channel + "-15"),
            new EnumDescriptor(15, 31, 0, Localization.Channel + "-16", Localization.Channel + "-16"),
        };

        /// <summary>
        /// Returns the shared list itself: LAN with Index 0 and cellular with Index 1.
        /// </summary>
        public static List<EnumDescriptor> GetListEthernetPort(Encm3V5ViewModel viewModel)
        {
            var version = viewModel.deviceInfo.version;
            return ListEthernetPort;
        }

        /// <summary>
        /// Without hardware information the standard RS-232-1 layout is assumed.
        /// </summary>
        public static List<EnumDescriptor> GetListUartPort(Encm3V5ViewModel viewModel)
        {
            // The result is a new list but holds the same descriptor objects as ListUartPort or
            // ListUartPortA3E1. The renaming in GetDeviceSupportUartInterfacePort and
            // GetListChannelInterfacePort therefore writes into those static entries.
            var list = new List<EnumDescriptor>();
            if (viewModel.Hardware != null)
            {
                var hw = viewModel.Hardware.InterfaceType;
                // InterfaceType 1 selects the layout whose first port is RS-485-3; every other
                // value, such as 0 or 2, keeps the standard layout.
                if (hw == 1)
                {
                    list.AddRange(ListUartPortA3E1);
                }
                else
                {
                    list.AddRange(ListUartPort);
                }
            }
            else
            {
                list.AddRange(ListUartPort);
            }
            return list;
        }

        public static List<EnumDescriptor> GetListTcpEthernetPort(Encm3V5ViewModel viewModel)
        {
            var version = viewModel.deviceInfo.version;
            var list = new List<EnumDescriptor>();
            // Copies both Ethernet entries, LAN and cellular, into a new list, so callers can
            // change the list without touching ListEthernetPort.
            list.AddRange(ListEthernetPort);
            return list;
        }

        public static List<EnumDescriptor> GetListGprsEthernetPort(Encm3V5ViewModel viewModel)
        {
            var version = viewModel.deviceInfo.version;
            var list = new List<EnumDescriptor>();
            // SeqIndex 2 selects only the cellular entry, so the result holds one descriptor, with
            // Index 1 as declared.
            list.AddRange(ListEthernetPort.Where((x) => x.SeqIndex == 2).ToList());
            return list;
        }

        public static List<EnumDescriptor> GetListUdpEthernetPort(Encm3V5ViewModel viewModel)
        {
            var version = viewModel.deviceInfo.version;
            var list = new List<EnumDescriptor>();
            // Both UDP entries, carrying whatever Index they currently hold; ListUdpPort describes
            // how that value changes.
            list.AddRange(ListUdpPort);
            return list;
        }

        /// <summary>
        /// SeqIndex holds the ProtocolAdaptChannelEnum value and EnumIndex the channel interface,
        /// so one protocol value appears once per interface (IEC104 over TCP, IEC101 over UART).
        /// Index is the stored protocol number. It is reused across firmware generations: 3 is
        /// IEC61850 on newer firmware and IEC104 Master on older firmware, which is why the
        /// IEC61850 entry appears twice and is picked by Index.
        /// </summary>
        private static List<EnumDescriptor> ListChannelProtocol = new List<EnumDescriptor>()
        {
            new EnumDescriptor((int)ProtocolAdaptChannelEnum.Iec104, 0, (int)ChannelInterfaceEnum.TcpIp, "IEC104", "IEC104"),
            new EnumDescriptor((int)ProtocolAdaptChannelEnum.Modbus, 1, (int)ChannelInterfaceEnum.TcpIp, "Modbus TCP", "Modbus TCP"),
            new EnumDescriptor((int)ProtocolAdaptChannelEnum.AdaptTcpMode, 2, (int)ChannelInterfaceEnum.TcpIp, "RS-TCP", Localization.ThroughMode),
            new EnumDescriptor((int)ProtocolAdaptChannelEnum.Iec61850, 3, (int)ChannelInterfaceEnum.TcpIp, "IEC61850 (MMS)", "IEC61850 (MMS)"),

            new EnumDescriptor((int)ProtocolAdaptChannelEnum.Iec104Master, 3, (int)ChannelInterfaceEnum.TcpIp, "IEC104 Master", "IEC104 Master"),
            new EnumDescriptor((int)ProtocolAdaptChannelEnum.Sms, 4, (int)ChannelInterfaceEnum.TcpIp, "SMS", "SMS"),
            new EnumDescriptor((int)ProtocolAdaptChannelEnum.ModbusMaster, 4, (int)ChannelInterfaceEnum.TcpIp, "Modbus TCP Master", "Modbus TCP Master"),
            new EnumDescriptor((int)ProtocolAdaptChannelEnum.Iec61850, 5, (int)ChannelInterfaceEnum.TcpIp, "IEC61850 (MMS)", "IEC61850 (MMS)"),

            new EnumDescriptor((int)ProtocolAdaptChannelEnum.Iec104, 0, (int)ChannelInterfaceEnum.Uart, "IEC101", "IEC101"),
            new EnumDescriptor((int)ProtocolAdaptChannelEnum.Modbus, 1, (int)ChannelInterfaceEnum.Uart, "Modbus RTU", "Modbus RTU"),
        };

        /// <summary>
        /// Port Index is rewritten to its one-based position and the label is taken from AsyncPorts
        /// by position. ListAsyncPorts therefore needs at least as many entries as the UART list.
        /// The final filter drops ports whose PortAvailability is not true; it reads
        /// ListAsyncPorts[Index - 1], which relies on that same one-based numbering.
        /// </summary>
        public static List<EnumDescriptor> GetDeviceSupportUartInterfacePort(Encm3V5ViewModel viewModel, TypePollingProtocolEnum protocol)
        {
            var list = new List<EnumDescriptor>();
            var version = viewModel.deviceInfo.version;
            // Port numbers start at 1, so position i becomes Index i + 1. This matches the
            // declared 1..5 and the ListAsyncPorts[Index - 1] read in the final filter.
            byte index = 1;

            // Protocols outside these cases, such as GOOSE or SNMP, leave the list empty, so the
            // final filter returns nothing and such devices get no UART ports.
            switch (protocol)
            {
                case TypePollingProtocolEnum.IEC101:
                case TypePollingProtocolEnum.IEC103:
                case TypePollingProtocolEnum.FT3:
                case TypePollingProtocolEnum.MODBUS:
                case TypePollingProtocolEnum.A1800:
                case TypePollingProtocolEnum.CE850M:
                case TypePollingProtocolEnum.SPABus:
                case TypePollingProtocolEnum.OSDP:
                case TypePollingProtocolEnum.Spodes:
                case TypePollingProtocolEnum.Mirtek:
                case TypePollingProtocolEnum.Minimax:
                    list.AddRange(GetListUartPort(viewModel));
                    for (int i = 0; i < list.Count; i++)
                    {
                        list[i].Index = (byte)(index + i);
                        // The label is replaced by the name of the async port at the same
                        // position, and ShortDescription is set to match. This edits the shared
                        // static descriptor.
                        list[i].Description = viewModel.AsyncPorts.ListAsyncPorts[i].Name;
                        list[i].ShortDescription = list[i].Description;
                    }
                    break;
            }
            // PortAvailability must be exactly true. A null AsyncPorts turns the whole expression
            // into null, which is unequal to true, so the port is dropped. Worked: with
            // availability true, false, true, true, true, the result holds ports 1, 3, 4 and 5.
            return list.Where((u) => viewModel.AsyncPorts?.ListAsyncPorts[u.Index - 1].PortAvailability == true).ToList();
        }

        /// <summary>
        /// UDP ports start at 7. IEC101 gets only LAN (UDP) as 7; SNMP gets LAN as 7 and cellular
        /// as 8.
        /// </summary>
        public static List<EnumDescriptor> GetDeviceSupportUdpInterfacePort(Encm3V5ViewModel viewModel, TypePollingProtocolEnum protocol)
        {
            var version = viewModel.deviceInfo.version;
            var list = new List<EnumDescriptor>();
            byte index = 7;
            if (protocol == TypePollingProtocolEnum.IEC101)
            {
                index = 7;
                // SeqIndex 1 picks the LAN (UDP) entry alone, so the loop runs once and sets its
                // Index to 7.
                list.AddRange(ListUdpPort.Where((x) => x.SeqIndex == 1));
                for (int i = 0; i < list.Count; i++)
                {
                    list[i].Index = (byte)((index) + (i));
                }
            }
            if (protocol == TypePollingProtocolEnum.SNMP)
            {
                index = 7;
                // Take(2) takes both UDP entries in declaration order, LAN and then cellular, so
                // the loop numbers them 7 and 8.
                list.AddRange(ListUdpPort.Take(2));
                for (int i = 0; i < list.Count; i++)
                {
                    list[i].Index = (byte)((index) + (i));
                }
            }
            // Any other protocol gets an empty list and so adds no UDP ports to
            // GetListDeviceInterfacePort.
            return list;
        }

        public static List<EnumDescriptor> GetDeviceSupportGooseInterfacePort(Encm3V5ViewModel viewModel, TypePollingProtocolEnum protocol)
        {
            var version = viewModel.deviceInfo.version;
            var list = new List<EnumDescriptor>();
            byte index = 7;
            if (protocol == TypePollingProtocolEnum.GOOSE)
            {
                // One LAN entry, renumbered to 7; every other protocol receives an empty list.
                list.AddRange(ListGoosePort);
                for (int i = 0; i < list.Count; i++)
                {
                    list[i].Index = (byte)((index) + (i));
                }
            }
            return list;
        }

        /// <summary>
        /// Before firmware 8, TCP devices are reached through channels: each channel on TCP/IP
        /// whose protocol SeqIndex is 3 (IEC101) or 4 (Modbus) becomes a port numbered 16 + channel
        /// position and labelled with the channel name. From firmware 8 this list is empty and
        /// accepted sockets are used instead.
        /// </summary>
        public static List<EnumDescriptor> GetDeviceSupportChannelInterfacePort(Encm3V5ViewModel viewModel, TypePollingProtocolEnum protocol)
        {
            var version = viewModel.deviceInfo.version;
            var list = new List<EnumDescriptor>();
            if (version.ver_proshivka < 8)
            {
                byte index = 16;

                switch (protocol)
                {
                    case TypePollingProtocolEnum.IEC101:
                        // The loop bound is a lifted comparison. When ChannelsSetting is null the
                        // bound is null, the comparison is false and the loop does not run, so the
                        // list stays empty.
                        for (int i = 0; i < viewModel?.ChannelsSetting?.Channels.Count; i++)
                        {
                            var item = viewModel?.ChannelsSetting?.Channels[i];
                            // ListChannelPort[i] throws ArgumentOutOfRangeException for a channel
                            // position above 15.
                            var itemCopy = ListChannelPort[i];
                            if (item.Interface?.EnumIndex == (int)ChannelInterfaceEnum.TcpIp && item.Protocol?.SeqIndex == 3)
                            {
                                // Channel position i gives Index 16 + i, so the channel at
                                // position 2 becomes port 18. itemCopy is the shared
                                // ListChannelPort entry itself, so its labels are overwritten with
                                // the channel name in place.
                                itemCopy.Index = (byte)(index + i);
                                itemCopy.ShortDescription = item.Name;
                                itemCopy.Description = item.Name;
                                list.Add(itemCopy);
                            }
                        }
                        break;
                    case TypePollingProtocolEnum.MODBUS:
                        // The same walk as the IEC101 case, differing only in the protocol
                        // SeqIndex tested (4 instead of 3). A channel matching neither adds
                        // nothing.
                        for (int i = 0; i < viewModel?.ChannelsSetting?.Channels.Count; i++)
                        {
                            var item = viewModel?.ChannelsSetting?.Channels[i];
                            var itemCopy = ListChannelPort[i];
                            if (item.Interface?.EnumIndex == (int)ChannelInterfaceEnum.TcpIp && item.Protocol?.SeqIndex == 4)
                            {
                                itemCopy.Index = (byte)(index + i);
                                itemCopy.ShortDescription = item.Name;
                                itemCopy.Description = item.Name;
                                list.Add(itemCopy);
                            }
                        }
                        break;

                }
            }
            return list;
        }

        /// <summary>
        /// From firmware 8, the listed device kinds may use accepted TCP sockets, numbered from 8:
        /// LAN (TCP) = 8, 4G/3G/GSM (TCP) = 9.
        /// </summary>
        public static List<EnumDescriptor> GetDeviceSupportTcpSocketInterfacePort(Encm3V5ViewModel viewModel, Device device)
        {
            var version = viewModel.deviceInfo.version;
            var list = new List<EnumDescriptor>();
            if (version.ver_proshivka >= 8)
            {
                byte index = 8;

                // The is test also accepts subclasses of these types. Any other device gets an
                // empty list, even on firmware 8 or later.
                if (device is Iec101Device ||
                    device is ModbusDevice ||
                    device is ModbusNewDevice ||
                    device is Iec61850Device ||
                    device is SpodesDevice)
                {
                    list.AddRange(ListTcpPort);
                    for (int i = 0; i < list.Count; i++)
                    {
                        // Renumbers the shared ListTcpPort entries to 8 (LAN) and 9 (cellular) on
                        // every qualifying call.
                        list[i].Index = (byte)((index) + (i));
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Builds the port drop-down. The order of appends is the display order: "-", UART, UDP,
        /// GOOSE, TCP channels, accepted sockets.
        /// </summary>
        public static List<EnumDescriptor> GetListDeviceInterfacePort(Encm3V5ViewModel viewModel, Device device)
        {
            var version = viewModel.deviceInfo.version;
            var list = new List<EnumDescriptor>();
            //Empty
            list.AddRange(ListEmptyPort);

            // A reserving device offers the ports of the device it reserves, so both use the same
            // protocol filter.
            if (device.IsReserving)
            {
                // From here on, device refers to the reserved device: both its Protocol and the
                // type test in GetDeviceSupportTcpSocketInterfacePort use it, so ReserveDevice
                // must be set whenever IsReserving is true.
                device = device.ReserveDevice;
            }

            // Protocol 0 offers only "-".
            if (device.Protocol == 0)
            {
                return list;
            }

            //UART
            list.AddRange(GetDeviceSupportUartInterfacePort(viewModel, device.Protocol));

            //UDP
            list.AddRange(GetDeviceSupportUdpInterfacePort(viewModel, device.Protocol));

            //GOOSE
            list.AddRange(GetDeviceSupportGooseInterfacePort(viewModel, device.Protocol));

            //TCP-каналы
            list.AddRange(GetDeviceSupportChannelInterfacePort(viewModel, device.Protocol));

            //Accepted Socket
            list.AddRange(GetDeviceSupportTcpSocketInterfacePort(viewModel, device));

            // Worked: a ModbusDevice whose Protocol is MODBUS, on firmware 9, gets '-', its
            // available UART ports, then LAN (TCP) 8 and 4G/3G/GSM (TCP) 9. The UDP, GOOSE and
            // channel parts add nothing for it.
            return list;
        }

        public static List<EnumDescriptor> GetListChannelInterfacePort(Encm3V5ViewModel viewModel, EnumDescriptor uartInterface)
        {
            var version = viewModel.deviceInfo.version;
            var list = new List<EnumDescriptor>();
            //ETH
            list.AddRange(ListEthernetPort);

            //UART
            list.AddRange(GetListUartPort(viewModel));

            // UART entries are renamed by position from AsyncPorts, so ListAsyncPorts must have at
            // least as many entries as the UART list.
            var uartList = list.Where((u) => u.EnumIndex == 1).ToList();
            // Entries with EnumIndex 1 are renamed, while LAN and cellular carry 0 and keep their
            // labels. Position i takes the name of ListAsyncPorts[i], so the first UART port,
            // RS-232-1 or RS-485-3, takes the name of the first async port.
            for (int i = 0; i < uartList.Count; i++)
            {
                uartList[i].Description = viewModel.AsyncPorts.ListAsyncPorts[i].Name;
                uartList[i].ShortDescription = uartList[i].Description;
            }
            // Only ports of the channel's interface are returned; for example a UART channel never
            // sees LAN.
            return list.Where((u) => u.EnumIndex == uartInterface.EnumIndex).ToList();
        }

        public static EnumDescriptor GetChannelInterfacePort(Encm3V5ViewModel viewModel, byte index, EnumDescriptor uartInterface)
        {
            // Index values overlap between interfaces, since cellular and the first UART port both
            // have Index 1. The interface filter inside GetListChannelInterfacePort keeps a stored
            // 1 from matching the wrong kind of port.
            var list = GetListChannelInterfacePort(viewModel, uartInterface).Where((k) => k.Index == index).ToList();
            if (list.Count > 0)
            {
                return list.First();
            }
            // With no port of that Index, the first port of the interface is used; for TCP/IP that
            // is LAN.
            return GetListChannelInterfacePort(viewModel, uartInterface).First();
        }

        /// <summary>
        /// The final filter by channel interface means a UART channel is offered only IEC101 and
        /// Modbus RTU on every firmware. The version branches only change the TCP/IP choices.
        /// </summary>
        public static List<EnumDescriptor> GetListChannelProtocol(Encm3V5ViewModel viewModel, Channel channel)
        {
            var version = viewModel.deviceInfo.version;
            var list = new List<EnumDescriptor>();

            if (version.ver_proshivka >= 13)
            {
                // Filtering by SeqIndex picks up both interface variants of a protocol, for
                // example IEC104 over TCP and IEC101 over UART. The interface filter at the end
                // keeps only one of them.
                list.AddRange(ListChannelProtocol.Where((p) => p.SeqIndex == (int)ProtocolAdaptChannelEnum.Iec104));
                list.AddRange(ListChannelProtocol.Where((p) => p.SeqIndex == (int)ProtocolAdaptChannelEnum.Modbus));
                list.AddRange(ListChannelProtocol.Where((p) => p.SeqIndex == (int)ProtocolAdaptChannelEnum.AdaptTcpMode));
                // One specific deviceId is excluded from IEC61850; every other id is allowed.
                if (Iec61850_IsSupport(viewModel.deviceInformation.deviceId))
                {
                    // Index 3 selects the IEC61850 entry numbered for firmware 8 and later. The
                    // entry with Index 5 is used only in the pre-8 branch, where 3 belongs to
                    // IEC104 Master.
                    list.AddRange(ListChannelProtocol.Where((p) => p.SeqIndex == (int)ProtocolAdaptChannelEnum.Iec61850 && p.Index == 3));
                }
                // SMS is added only from firmware 13. It shares Index 4 with Modbus TCP Master,
                // which this branch does not offer.
                list.AddRange(ListChannelProtocol.Where((p) => p.SeqIndex == (int)ProtocolAdaptChannelEnum.Sms));

            }
            else if (version.ver_proshivka >= 8)
            {
                list.AddRange(ListChannelProtocol.Where((p) => p.SeqIndex == (int)ProtocolAdaptChannelEnum.Iec104));
                list.AddRange(ListChannelProtocol.Where((p) => p.SeqIndex == (int)ProtocolAdaptChannelEnum.Modbus));
                list.AddRange(ListChannelProtocol.Where((p) => p.SeqIndex == (int)ProtocolAdaptChannelEnum.AdaptTcpMode));
                if (Iec61850_IsSupport(viewModel.deviceInformation.deviceId))
                {
                    list.AddRange(ListChannelProtocol.Where((p) => p.SeqIndex == (int)ProtocolAdaptChannelEnum.Iec61850 && p.Index == 3));
                }
            }
            else
            {
                // Before firmware 8 the two master protocols are offered too, and IEC61850 moves
                // to Index 5, so stored 3 and 4 mean IEC104 Master and Modbus TCP Master.
                list.AddRange(ListChannelProtocol.Where((p) => p.SeqIndex == (int)ProtocolAdaptChannelEnum.Iec104));
                list.AddRange(ListChannelProtocol.Where((p) => p.SeqIndex == (int)ProtocolAdaptChannelEnum.Modbus));
                list.AddRange(ListChannelProtocol.Where((p) => p.SeqIndex == (int)ProtocolAdaptChannelEnum.AdaptTcpMode));
                list.AddRange(ListChannelProtocol.Where((p) => p.SeqIndex == (int)ProtocolAdaptChannelEnum.Iec104Master));
                list.AddRange(ListChannelProtocol.Where((p) => p.SeqIndex == (int)ProtocolAdaptChannelEnum.ModbusMaster));
                if (Iec61850_IsSupport(viewModel.deviceInformation.deviceId))
                {
                    list.AddRange(ListChannelProtocol.Where((p) => p.SeqIndex == (int)ProtocolAdaptChannelEnum.Iec61850 && p.Index == 5));
                }
            }
            // channel.Interface must be set. Worked: a TCP/IP channel on firmware 13 with IEC61850
            // allowed gets IEC104, Modbus TCP, RS-TCP, IEC61850 (MMS) and SMS, in that order; a
            // UART channel gets IEC101 and Modbus RTU.
            return list.Where((p) => p.EnumIndex == channel.Interface.EnumIndex).ToList();
        }

        public static EnumDescriptor GetChannelProtocol(Encm3V5ViewModel viewModel, byte index, Channel channel)
        {
            // A stored protocol byte is matched on Index within the current firmware's list, so
            // the same byte can resolve differently: 3 is IEC104 Master below firmware 8 and
            // IEC61850 from 8 when supported. A byte with no match falls back to the first
            // protocol, IEC104 on TCP/IP or IEC101 on UART.
            var list = GetListChannelProtocol(viewModel, channel).Where((k) => k.Index == index).ToList();
            if (list.Count > 0)
            {
                return list.First();
            }
            // First() throws if the channel interface yields no protocols.
            return GetListChannelProtocol(viewModel, channel).First();
        }

        #endregion

        #region "Параметры телесигналов GOOSE"

        /// <summary>
        /// Arguments are (SeqIndex, Index, EnumIndex, short, long), with Index and EnumIndex both
        /// running 0..4. EnumIndex is matched against the enum values in the DI and AI helpers and
        /// against a raw stored byte in GetGooseSubscriberIdExternalParameter.
        /// </summary>
        private static List<EnumDescriptor> ListGooseSubscriberIdExternalParameters = new List<EnumDescriptor>()
        {
            new EnumDescriptor((int)GooseSubscriberIdExternalParametersEnum.StValQT, 0, 0, "StVal,q,t", Localization.StValQTParametersIndexInDatSet),
            new EnumDescriptor((int)GooseSubscriberIdExternalParametersEnum.Spx, 1, 1, "SPS/SPC", Localization.SpsSpcParameterIndexInDatSet),
            new EnumDescriptor((int)GooseSubscriberIdExternalParametersEnum.Dpx, 2, 2, "DPS/DPC", Localization.DpsDpcParameterIndexInDatSet),
            new EnumDescriptor((int)GooseSubscriberIdExternalParametersEnum.FQT, 3, 3, "f,q,t", Localization.FQTParametersIndexInDatSet),
            new EnumDescriptor((int)GooseSubscriberIdExternalParametersEnum.IQT, 4, 4, "i,q,t", Localization.IQTParametersIndexInDatSet),
        };

        public static List<EnumDescriptor> GetListGooseSubscriberIdExternalParameters()
        {
            // Shared static list, returned as is.
            return ListGooseSubscriberIdExternalParameters;
        }

        public static List<EnumDescriptor> GetListGooseSubscriberIdExternalDI()
        {
            List<EnumDescriptor> list = new List<EnumDescriptor>();
            // The discrete-input subset is built in a fixed order, StValQT, then SPS/SPC, then
            // DPS/DPC, whatever the declaration order.
            list.AddRange(ListGooseSubscriberIdExternalParameters.Where((e) => e.EnumIndex == (int)GooseSubscriberIdExternalParametersEnum.StValQT));
            list.AddRange(ListGooseSubscriberIdExternalParameters.Where((e) => e.EnumIndex == (int)GooseSubscriberIdExternalParametersEnum.Spx));
            list.AddRange(ListGooseSubscriberIdExternalParameters.Where((e) => e.EnumIndex == (int)GooseSubscriberIdExternalParametersEnum.Dpx));
            return list;
        }
        public static List<EnumDescriptor> GetListGooseSubscriberIdExternalAI()
        {
            List<EnumDescriptor> list = new List<EnumDescriptor>();
            // The analogue subset holds the f,q,t and i,q,t entries, in that order.
            list.AddRange(ListGooseSubscriberIdExternalParameters.Where((e) => e.EnumIndex == (int)GooseSubscriberIdExternalParametersEnum.FQT));
            list.AddRange(ListGooseSubscriberIdExternalParameters.Where((e) => e.EnumIndex == (int)GooseSubscriberIdExternalParametersEnum.IQT));
            return list;
        }

        /// <summary>
        /// First() throws for a type byte with no descriptor.
        /// </summary>
        public static EnumDescriptor GetGooseSubscriberIdExternalParameter(byte type)
        {
            var k = GetListGooseSubscriberIdExternalParameters();
            // Worked: byte 2 gives the DPS/DPC descriptor, and a byte such as 9 throws.
            return k.Where((d) => d.EnumIndex == type).First();
        }


        #endregion

        #region "Параметры ТС"

        /// <summary>
        /// The 'All' pseudo-type. Its EnumIndex 5 lies above every real parameter kind, while
        /// GetListParameterType renumbers its Index to 0.
        /// </summary>
        private static List<EnumDescriptor> ListParameterTypeAll = new List<EnumDescriptor>()
        {
            new EnumDescriptor(0, 0, 5, Localization.All, Localization.AllParameters),

        };

        /// <summary>
        /// Real parameter kinds. EnumIndex does not follow declaration order: Ts 0, TsState 4, Ti
        /// 1, Tu 2, SP 3. After GetListParameterType their Index values are Ts 1, TsState 2, Ti 3,
        /// Tu 4, SP 5.
        /// </summary>
        private static List<EnumDescriptor> ListParameterType = new List<EnumDescriptor>()
        {
            new EnumDescriptor(0, 0, 0, Localization.Ts, Localization.Telesignal),
            new EnumDescriptor(1, 1, 4, Localization.TsState, Localization.PollTelesignal),
            new EnumDescriptor(2, 2, 1, Localization.Ti, Localization.Measurements),
            new EnumDescriptor(3, 3, 2, Localization.Tu, Localization.Telecontrol),
            new EnumDescriptor(4, 4, 3, "SP", Localization.SetPoint)
        };

        /// <summary>
        /// Index is renumbered on every call, so "All" is 0 and the rest follow in declaration
        /// order (1..5). The descriptor objects are the static ones, so the renumbering persists
        /// between calls.
        /// </summary>
        public static List<EnumDescriptor> GetListParameterType()
        {
            List<EnumDescriptor> list = new List<EnumDescriptor>();
            list.AddRange(ListParameterTypeAll);
            list.AddRange(ListParameterType);
            // A byte counter is enough: the combined list has six entries, so Index runs 0..5.
            byte index = 0;
            foreach (EnumDescriptor parameterType in list)
            {
                parameterType.Index = index++;
            }
            return list;
        }

        /// <summary>
        /// Matches EnumIndex, not the renumbered Index: "All" is 5, TsState 4 and SP 3. First()
        /// throws for other values.
        /// </summary>
        public static EnumDescriptor GetParameterType(byte type)
        {
            var k = GetListParameterType();
            // Every call renumbers first, so the returned descriptor carries its display Index.
            // For example, byte 2 gives Tu, whose Index is then 4.
            return k.Where((d) => d.EnumIndex == type).First();
        }

        #endregion

        #region "Режимы опроса"

        /// <summary>
        /// On/off choice: Index 0 is off and 1 is on. GetAlgoritmSetColor gives 0 the theme
        /// background and 1 green.
        /// </summary>
        private static List<EnumDescriptor> ListAlgoritmBaseSets = new List<EnumDescriptor>()
        {
            new EnumDescriptor(0, 0, 0, Localization.Dis, Localization.Disable),
            new EnumDescriptor(1, 1, 1, Localization.En, Localization.Enable),
        };

        /// <summary>
        /// Off plus two sets: Index 0 is off, 1 is set 1 and 2 is set 2. GetAlgoritmSetColor
        /// colours these background, green and yellow.
        /// </summary>
        private static List<EnumDescriptor> ListAlgoritmSets = new List<EnumDescriptor>()
        {
            new EnumDescriptor(0, 0, 0, Localization.Dis, Localization.Disable),
            new EnumDescriptor(1, 1, 1, Localization.Set+" 1", Localization.Set+" 1"),
            new EnumDescriptor(2, 2, 2, Localization.Set+" 2", Localization.Set+" 2"),
        };

        public static List<EnumDescriptor> GetListAlgoritmSets(Encm3V5ViewModel viewModel, GroupsTypeAlgoritmsEnum algoritm)
        {
            var version = viewModel.deviceInfo.version;
            // Disable and Periodic offer the two sets. Background, Command100, Command101 and any
            // value not listed get plain on/off. Both results are the shared static lists.
            switch (algoritm)
            {
                case GroupsTypeAlgoritmsEnum.Disable:
                    return ListAlgoritmSets;
                case GroupsTypeAlgoritmsEnum.Periodic:
                    return ListAlgoritmSets;
                case GroupsTypeAlgoritmsEnum.Background:
                    return ListAlgoritmBaseSets;
                case GroupsTypeAlgoritmsEnum.Command100:
                    return ListAlgoritmBaseSets;
                case GroupsTypeAlgoritmsEnum.Command101:
                    return ListAlgoritmBaseSets;
                default:
                    return ListAlgoritmBaseSets;
            }
        }

        /// <summary>
        /// A TS-oprosa group in the Disable state gets only on/off instead of sets 1/2.
        /// </summary>
        public static List<EnumDescriptor> GetListAlgoritmSets(Encm3V5ViewModel viewModel, GroupsTypeAlgoritmsEnum algoritm, Group group)
        {
            var version = viewModel.deviceInfo.version;
            switch (algoritm)
            {
                case GroupsTypeAlgoritmsEnum.Disable:
                    // Every algorithm other than Disable is handed to the overload above, so its
                    // rules apply unchanged.
                    if (group.IsTsOprosa)
                    {
                        return ListAlgoritmBaseSets;
                    }
                    return ListAlgoritmSets;
                default:
                    return GetListAlgoritmSets(viewModel, algoritm);
            }
        }

        /// <summary>
        /// Set 0 uses the theme background. An unknown set value gets white. The "as" cast yields
        /// null if the resource is missing or is not a SolidColorBrush.
        /// </summary>
        public static SolidColorBrush GetAlgoritmSetColor(byte set)
        {
            // Reads WPF application resources, so Application.Current must exist. The theme keys
            // return whatever the current resource dictionaries hold, while the white fallback is
            // a new brush on each call, not a theme resource.
            if (set == 0)
            {
                return Application.Current.Resources["Theme.BackGround"] as SolidColorBrush;
            }
            else if (set == 1)
            {
                return Application.Current.Resources["Theme.Color.Green"] as SolidColorBrush;
            }
            else if (set == 2)
            {
                return Application.Current.Resources["Theme.Color.Yellow"] as SolidColorBrush;
            }
            return new SolidColorBrush(Colors.White);
        }
        #endregion

        #region "Группы кадров"

        /// <summary>
        /// Frame sets are stored zero-based but labelled one-based: Index 0 shows as Set 1 and 2 as
        /// Set 3.
        /// </summary>
        private static List<EnumDescriptor> ListKadrTypeSets = new List<EnumDescriptor>()
        {
            new EnumDescriptor(0, 0, 0, Localization.Set+" 1", Localization.Set+" 1"),
            new EnumDescriptor(1, 1, 1, Localization.Set+" 2", Localization.Set+" 2"),
            new EnumDescriptor(2, 2, 2, Localization.Set+" 3", Localization.Set+" 3"),
        };

        public static List<EnumDescriptor> GetListKadrTypeSets(Encm3V5ViewModel viewModel)
        {
            var version = viewModel.deviceInfo.version;
            // The same three sets are offered on every firmware, as the shared static list.
            return ListKadrTypeSets;
        }

        public static SolidColorBrush GetKadrTypeSetColor(Encm3V5ViewModel viewModel, byte set)
        {
            var version = viewModel.deviceInfo.version;
            // Colours follow the labels rather than the stored values: stored 0 (Set 1) is green
            // and 1 (Set 2) is yellow, the same colours GetAlgoritmSetColor gives algorithm sets 1
            // and 2. Stored 2 is light pink and any other value light green, both as new brushes.
            if (set == 0)
            {
                return Application.Current.Resources["Theme.Color.Green"] as SolidColorBrush;
            }
            else if (set == 1)
            {
                return Application.Current.Resources["Theme.Color.Yellow"] as SolidColorBrush;
            }
            else if (set == 2)
            {
                return new SolidColorBrush(Colors.LightPink);
            }
            return new SolidColorBrush(Colors.LightGreen);
        }
        #endregion

        #region "Способ адресации - справочник адресации"

        /// <summary>
        /// Two fixed labels. As plain strings, the entries are identified only by their position in
        /// the list.
        /// </summary>
        private static List<string> ListAddressTable = new List<string>()
        {
            "Address RTU 1",
            "Address RTU 2",
        };

        public static List<string> GetListAddressTable(Encm3V5ViewModel viewModel)
        {
            var version = viewModel.deviceInfo.version;
            // The same shared list is returned for every firmware.
            return ListAddressTable;
        }
        #endregion

        #region "Способ адресации - тип адреса"

        /// <summary>
        /// Position 0 is general addressing and position 1 the four-byte Modbus variant.
        /// </summary>
        private static List<string> ListAddressType = new List<string>()
        {
            Localization.GeneralAddressing,
            Localization.Modbus_FourBytes,
        };

        public static List<string> GetListAddressType(Encm3V5ViewModel viewModel)
        {
            var version = viewModel.deviceInfo.version;
            return ListAddressType;
        }

        public static Visibility ListAddressTypeVisibility(Encm3V5ViewModel viewModel, ChannelsAdressing address)
        {
            // Any nonzero address type hides the element, so only position 0, general addressing,
            // shows it.
            if (address.CurrentAddressType > 0)
            {
                return Visibility.Collapsed;
            }
            else
            {
                return Visibility.Visible;
            }
        }
        #endregion

        #region "Интерфейс обмена - Используемый UART"

        /// <summary>
        /// Fixed order: "-", RS-485-1, RS-485-2, RS-232-1. Only IEC101 devices also get one UDP-n
        /// entry per configured UDP port.
        /// </summary>
        public static List<string> GetListUarts(Encm3V5ViewModel viewModel, Device device)
        {
            var version = viewModel.deviceInfo.version;
            var list = new List<string>();
            // Resulting positions: 0 '-', 1 RS-485-1, 2 RS-485-2, 3 RS-232-1, then UDP ports from
            // 4. This order differs from ListUartPort, where RS-232-1 comes first.
            list.Add("-");
            for (int i = 0; i < 2; i++)
            {
                list.Add(string.Format("RS-485-{0}", i + 1));
            }

            for (int i = 0; i < 1; i++)
            {
                list.Add(string.Format("RS-232-{0}", i + 1));
            }

            // Only IEC101 devices get UDP entries, one per configured UDP port, so two ports add
            // UDP-1 and UDP-2 at positions 4 and 5. viewModel.UdpPorts must be set for this step.
            if (device.Type == TypePollingDeviceEnum.Iec101Ied)
            {
                for (int i = 0; i < viewModel.UdpPorts.ListUdpPorts.Count; i++)
                {
                    list.Add(string.Format("UDP-{0}", i + 1));
                }
            }

            return list;
        }
        #endregion
        #region "Интерфейс обмена - Общие параметры"

        public static bool CommonEnlzAvailability(Encm3V5ViewModel viewModel)
        {
            var version = viewModel.deviceInfo.version;
            // Threshold 6.1.3: 6.1.2 gives false, while 6.1.3 and 7.0.0 give true.
            if (IsVersionNewer(version, 1, 3, 6))
            {
                return true;
            }
            return false;
        }
        public static Visibility CommonEnlzVisibility(Encm3V5ViewModel viewModel)
        {
            // Device-wide two-state visibility: Collapsed below 6.1.3 and Visible from it.
            if (!CommonEnlzAvailability(viewModel))
            {
                return Visibility.Collapsed;
            }
            return Visibility.Visible;
        }
        #endregion
        #region "Интерфейс обмена - Режимы работы UART"
        /// <summary>
        /// RS-485 delay and intersymbol time are mutually exclusive: the delay is shown before
        /// firmware 12 and the intersymbol time from firmware 12.
        /// </summary>
        public static bool UartRs485DelayAvailabilityForDevice(Encm3V5ViewModel viewModel)
        {
            var version = viewModel.deviceInfo.version;
            if (version.ver_proshivka < 12)
            {
                return true;
            }
            return false;
        }
        public static Visibility UartRs485DelayVisibility(Encm3V5ViewModel viewModel)
        {
            var version = viewModel.deviceInfo.version;
            if (!UartRs485DelayAvailabilityForDevice(viewModel))
            {
                return Visibility.Collapsed;
            }
            return Visibility.Visible;
        }

        public static bool UartStopBitsAvailability(Encm3V5ViewModel viewModel)
        {
            var version = viewModel.deviceInfo.version;
            // Stop bits are offered from firmware 10 whatever micro and subver are, so 10.0.0
            // qualifies.
            if (version.ver_proshivka >= 10)
            {
                return true;
            }
            return false;
        }

        public static Visibility UartStopBitsVisibility(Encm3V5ViewModel viewModel)
        {
            if (!UartStopBitsAvailability(viewModel))
            {
                return Visibility.Collapsed;
            }
            return Visibility.Visible;
        }

        public static bool UartIntersymbolTimeAvailabilityForDevice(Encm3V5ViewModel viewModel)
        {
            var version = viewModel.deviceInfo.version;
            // Firmware 12 and later is the exact complement of
            // UartRs485DelayAvailabilityForDevice, so for any version exactly one of the two
            // settings is available.
            if (version.ver_proshivka >= 12)
            {
                return true;
            }
            return false;
        }

        public static Visibility UartIntersymbolTimeVisibility(Encm3V5ViewModel viewModel)
        {
            if (!UartIntersymbolTimeAvailabilityForDevice(viewModel))
            {
                return Visibility.Collapsed;
            }
            return Visibility.Visible;
        }

        public static bool Uart_UseRs232asDI_IsSupportSettings(Encm3V5ViewModel viewModel)
        {
            var version = viewModel.deviceInfo.version;
            // Threshold 14.1.10, the same one the modem attempt settings use.
            if (IsVersionNewer(version, 1, 10, 14))
            {
                return true;
            }
            return false;
        }

        public static bool Uart_UseRs232asDIAvailable(Encm3V5ViewModel viewModel)
        {
            // Only the firmware check applies. Unlike the modem settings, this option has no
            // hardware check.
            if (!Uart_UseRs232asDI_IsSupportSettings(viewModel))
            {
                return false;
            }
            return true;
        }



        #endregion
        #region "Интерфейс обмена - Настройки каналов"

        /// <summary>
        /// USB (port 4) and RING (port 5) UART channels are shown disabled.
        /// </summary>
        public static bool ChannelIsEnabled(Encm3V5ViewModel viewModel, Channel channel)
        {
            var version = viewModel.deviceInfo.version;
            // TCP/IP channels are always enabled. For UART channels InterfacePort must be set, and
            // Index 4 and 5 are the USB and RING positions of the UART list.
            if (channel.Interface.EnumIndex == (int)ChannelInterfaceEnum.Uart)
            {
                if (channel.InterfacePort.Index == 4 || channel.InterfacePort.Index == 5)
                {
                    return false;
                }
            }
            return true;
        }

        public static bool ChannelAsduAvailabilityForChannel(Encm3V5ViewModel viewModel, EnumDescriptor protocol)
        {
            var version = viewModel.deviceInfo.version;
            if (protocol == null)
            {
                return false;
            }
            // The Iec104 SeqIndex is shared by IEC104 over TCP and IEC101 over UART, so both get
            // the ASDU field. IEC104 Master carries the Iec104Master SeqIndex instead and does not
            // qualify.
            if (protocol.SeqIndex == (int)ProtocolAdaptChannelEnum.Iec104)
            {
                return true;
            }
            return false;
        }

        public static bool ChannelAsduAvailabilityHeader(Encm3V5ViewModel viewModel)
        {
            var version = viewModel.deviceInfo.version;
            // Scans every channel and stops at the first that qualifies. An empty channel list
            // gives false, so the column collapses.
            foreach (var channel in viewModel.ChannelsSetting.Channels)
            {
                if (ChannelAsduAvailabilityForChannel(viewModel, channel.Protocol))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The three-state pattern used throughout: Collapsed removes the column when no channel
        /// uses the setting; Hidden keeps the space in rows where this channel's protocol lacks it,
        /// so the grid columns stay aligned.
        /// </summary>
        public static Visibility ChannelAsduVisibility(Encm3V5ViewModel viewModel, EnumDescriptor protocol)
        {
            var version = viewModel.deviceInfo.version;
            if (!ChannelAsduAvailabilityHeader(viewModel))
            {
                return Visibility.Collapsed;
            }
            if (ChannelAsduAvailabilityForChannel(viewModel, protocol))
            {
                return Visibility.Visible;
            }
            return Visibility.Hidden;
        }


        public static bool ChannelAddressAvailabilityForChannel(Encm3V5ViewModel viewModel, EnumDescriptor protocol, EnumDescriptor channelInterface)
        {
            var version = viewModel.deviceInfo.version;
            if (protocol == null || channelInterface == null)
            {
                return false;
            }
            // Only UART channels qualify, and only with IEC101 or Modbus RTU, the two protocols a
            // UART channel can have. TCP/IP channels never show the address field.
            if (channelInterface.EnumIndex == (int)ChannelInterfaceEnum.Uart)
            {
                if (protocol.SeqIndex == (int)ProtocolAdaptChannelEnum.Iec104)
                {
                    return true;
                }
                if (protocol.SeqIndex == (int)ProtocolAdaptChannelEnum.Modbus)
                {
                    return true;
                }
            }
            return false;
        }

        public static bool ChannelAddressAvailabilityHeader(Encm3V5ViewModel viewModel)
        {
            var version = viewModel.deviceInfo.version;
            // Header test for the address column: true as soon as one UART channel carries a
            // qualifying protocol.
            foreach (var channel in viewModel.ChannelsSetting.Channels)
            {
                if (ChannelAddressAvailabilityForChannel(viewModel, channel.Protocol, channel.Interface))
                {
                    return true;
                }
            }
            return false;
        }

        public static Visibility ChannelAddressVisibility(Encm3V5ViewModel viewModel, EnumDescriptor protocol, EnumDescriptor channelInterface)
        {
            var version = viewModel.deviceInfo.version;
            if (!ChannelAddressAvailabilityHeader(viewModel))
            {
                return Visibility.Collapsed;
            }
            if (ChannelAddressAvailabilityForChannel(viewModel, protocol, channelInterface))
            {
                return Visibility.Visible;
            }
            return Visibility.Hidden;
        }

        public static bool ChannelIec101AvailabilityForChannel(Encm3V5ViewModel viewModel, EnumDescriptor protocol, EnumDescriptor channelInterface)
        {
            var version = viewModel.deviceInfo.version;
            if (protocol == null || channelInterface == null)
            {
                return false;
            }
            // IEC101 is identified as the Iec104 SeqIndex on a UART interface, the pairing
            // ListChannelProtocol uses for it.
            if (protocol.SeqIndex == (int)ProtocolAdaptChannelEnum.Iec104 && channelInterface.EnumIndex == (int)ChannelInterfaceEnum.Uart)
            {
                return true;
            }
            return false;
        }

        public static bool ChannelIec101AvailabilityHeader(Encm3V5ViewModel viewModel)
        {
            var version = viewModel.deviceInfo.version;
            foreach (var channel in viewModel.ChannelsSetting.Channels)
            {
                if (ChannelIec101AvailabilityForChannel(viewModel, channel.Protocol, channel.Interface))
                {
                    return true;
                }
            }
            return false;
        }

        public static Visibility ChannelIec101Visibility(Encm3V5ViewModel viewModel, EnumDescriptor protocol, EnumDescriptor channelInterface)
        {
            var version = viewModel.deviceInfo.version;
            if (!ChannelIec101AvailabilityHeader(viewModel))
            {
                return Visibility.Collapsed;
            }
            if (ChannelIec101AvailabilityForChannel(viewModel, protocol, channelInterface))
            {
                return Visibility.Visible;
            }
            return Visibility.Hidden;
        }

        public static bool ChannelPortSettingsAvailabilityForChannel(Encm3V5ViewModel viewModel, AsyncPort port, EnumDescriptor protocol, EnumDescriptor channelInterface)
        {
            var version = viewModel.deviceInfo.version;
            if (protocol == null || channelInterface == null)
            {
                return false;
            }
            // For UART channels port is dereferenced, so a UART channel needs PortSettings set.
            // TCP/IP channels return false without reading port.
            if (channelInterface.EnumIndex == (int)ChannelInterfaceEnum.Uart)
            {
                // UART ports 3 and above have no editable port settings here, so only ports 1 and
                // 2 qualify.
                if (port.Index >= 3)
                {
                    return false;
                }
                if (protocol.SeqIndex == (int)ProtocolAdaptChannelEnum.Iec104 || protocol.SeqIndex == (int)ProtocolAdaptChannelEnum.Modbus)
                {
                    return true;
                }
            }
            return false;
        }

        public static bool ChannelPortSettingsAvailabilityHeader(Encm3V5ViewModel viewModel)
        {
            var version = viewModel.deviceInfo.version;
            foreach (var channel in viewModel.ChannelsSetting.Channels)
            {
                // The header passes each channel's own PortSettings as the port argument.
                if (ChannelPortSettingsAvailabilityForChannel(viewModel, channel.PortSettings, channel.Protocol, channel.Interface))
                {
                    return true;
                }
            }
            return false;
        }

        public static Visibility ChannelPortSettingsVisibility(Encm3V5ViewModel viewModel, AsyncPort port, EnumDescriptor protocol, EnumDescriptor channelInterface)
        {
            var version = viewModel.deviceInfo.version;
            if (!ChannelPortSettingsAvailabilityHeader(viewModel))
            {
                return Visibility.Collapsed;
            }
            if (ChannelPortSettingsAvailabilityForChannel(viewModel, port, protocol, channelInterface))

            {
                return Visibility.Visible;
            }
            return Visibility.Hidden;
        }

        public static bool ChannelIpAvailabilityForChannel(Encm3V5ViewModel viewModel, EnumDescriptor protocol, EnumDescriptor channelInterface)
        {
            var version = viewModel.deviceInfo.version;

            if (channelInterface == null)
            {
                return false;
            }
            // protocol may be null here. The lifted comparison is then false, so a TCP/IP channel
            // with no protocol still shows the IP field; only SMS is excluded.
            if ((protocol?.SeqIndex) == (int)ProtocolAdaptChannelEnum.Sms)
            {
                return false;
            }
            if (channelInterface.EnumIndex == (int)ChannelInterfaceEnum.TcpIp)
            {
                return true;
            }
            return false;
        }

        public static bool ChannelIpAvailabilityHeader(Encm3V5ViewModel viewModel)
        {
            var version = viewModel.deviceInfo.version;
            foreach (var channel in viewModel.ChannelsSetting.Channels)
            {
                if (ChannelIpAvailabilityForChannel(viewModel, channel.Protocol, channel.Interface))
                {
                    return true;
                }
            }
            return false;
        }

        public static Visibility ChannelIpVisibility(Encm3V5ViewModel viewModel, EnumDescriptor protocol, EnumDescriptor channelInterface)
        {
            var version = viewModel.deviceInfo.version;
            if (!ChannelIpAvailabilityHeader(viewModel))
            {
                return Visibility.Collapsed;
            }
            if (ChannelIpAvailabilityForChannel(viewModel, protocol, channelInterface))
            {
                return Visibility.Visible;
            }
            return Visibility.Hidden;
        }

        /// <summary>
        /// Keep-alive is also gated on firmware 11, before the per-channel interface check.
        /// </summary>
        public static bool ChannelKeepAliveAvailabilityForChannel(Encm3V5ViewModel viewModel, EnumDescriptor protocol, EnumDescriptor channelInterface)
        {
            var version = viewModel.deviceInfo.version;
            // This check runs first, so below firmware 11 no channel qualifies and the header scan
            // finds nothing.
            if (!ChannelKeepAliveForDevice(viewModel))
            {
                return false;
            }
            if (channelInterface == null)
            {
                return false;
            }
            if ((protocol?.SeqIndex) == (int)ProtocolAdaptChannelEnum.Sms)
            {
                return false;
            }
            if (channelInterface.EnumIndex == (int)ChannelInterfaceEnum.TcpIp)
            {
                return true;
            }
            return false;
        }

        public static bool ChannelKeepAliveAvailabilityHeader(Encm3V5ViewModel viewModel)
        {
            var version = viewModel.deviceInfo.version;
            foreach (var channel in viewModel.ChannelsSetting.Channels)
            {
                if (ChannelKeepAliveAvailabilityForChannel(viewModel, channel.Protocol, channel.Interface))
                {
                    return true;
                }
            }
            return false;
        }

        public static bool ChannelCommonSettingsAvailability(Encm3V5ViewModel viewModel, EnumDescriptor protocol)
        {
            var version = viewModel.deviceInfo.version;
            if (protocol == null)
            {
                return false;
            }
            // Every protocol except RS-TCP pass-through and SMS has the common settings, including
            // both IEC61850 entries and the master protocols.
            if (protocol.SeqIndex == (int)ProtocolAdaptChannelEnum.AdaptTcpMode)
            {
                return false;
            }
            if (protocol.SeqIndex == (int)ProtocolAdaptChannelEnum.Sms)
            {
                return false;
            }
            return true;
        }

        public static bool ChannelCommonSettingsAvailabilityHeader(Encm3V5ViewModel viewModel)
        {
            var version = viewModel.deviceInfo.version;
            foreach (var channel in viewModel.ChannelsSetting.Channels)
            {
                if (ChannelCommonSettingsAvailability(viewModel, channel.Protocol))
                {
                    return true;
                }
            }
            return false;
        }

        public static Visibility ChannelCommonSettingsVisibility(Encm3V5ViewModel viewModel, EnumDescriptor protocol)
        {
            var version = viewModel.deviceInfo.version;
            if (!ChannelCommonSettingsAvailabilityHeader(viewModel))
            {
                return Visibility.Collapsed;
            }
            if (ChannelCommonSettingsAvailability(viewModel, protocol))
            {
                return Visibility.Visible;
            }
            return Visibility.Hidden;
        }

        public static bool ChannelDisableBackgroundQualityAvailability(Encm3V5ViewModel viewModel, EnumDescriptor protocol)
        {
            var version = viewModel.deviceInfo.version;
            if (protocol == null)
            {
                return false;
            }
            // IEC104 over TCP and IEC101 over UART both qualify, because they share the Iec104
            // SeqIndex.
            if (protocol.SeqIndex == (int)ProtocolAdaptChannelEnum.Iec104)
            {
                return true;
            }
            return false;
        }

        public static bool ChannelDisableBackgroundQualityVisibilityHeader(Encm3V5ViewModel viewModel)
        {
            var version = viewModel.deviceInfo.version;
            foreach (var channel in viewModel.ChannelsSetting.Channels)
            {
                if (ChannelDisableBackgroundQualityAvailability(viewModel, channel.Protocol))
                {
                    return true;
                }
            }
            return false;
        }

        public static Visibility ChannelDisableBackgroundQualityVisibility(Encm3V5ViewModel viewModel, EnumDescriptor protocol)
        {
            if (!ChannelDisableBackgroundQualityVisibilityHeader(viewModel))
            {
                return Visibility.Collapsed;
            }
            if (ChannelDisableBackgroundQualityAvailability(viewModel, protocol))
            {
                return Visibility.Visible;
            }
            return Visibility.Hidden;
        }

        public static bool ChannelCutTimeAvailability(Encm3V5ViewModel viewModel, EnumDescriptor protocol)
        {
            var version = viewModel.deviceInfo.version;
            if (protocol == null)
            {
                return false;
            }
            if (protocol.SeqIndex == (int)ProtocolAdaptChannelEnum.Modbus)
            {
                return false;
            }
            if (protocol.SeqIndex == (int)ProtocolAdaptChannelEnum.AdaptTcpMode)
            {
                return false;
            }
            // The Iec61850 SeqIndex covers both IEC61850 entries, Index 3 and Index 5. Entries
            // with the Iec104Master or ModbusMaster SeqIndex are not in this exclusion set and
            // return true.
            if (protocol.SeqIndex == (int)ProtocolAdaptChannelEnum.Iec61850)
            {
                return false;
            }
            if (protocol.SeqIndex == (int)ProtocolAdaptChannelEnum.Sms)
            {
                return false;
            }
            return true;
        }

        public static bool ChannelCutTimeVisibilityHeader(Encm3V5ViewModel viewModel)
        {
            var version = viewModel.deviceInfo.version;
            foreach (var channel in viewModel.ChannelsSetting.Channels)
            {
                if (ChannelCutTimeAvailability(viewModel, channel.Protocol))
                {
                    return true;
                }
            }
            return false;
        }

        public static Visibility ChannelCutTimeVisibility(Encm3V5ViewModel viewModel, EnumDescriptor protocol)
        {
            if (!ChannelCutTimeVisibilityHeader(viewModel))
            {
                return Visibility.Collapsed;
            }
            if (ChannelCutTimeAvailability(viewModel, protocol))
            {
                return Visibility.Visible;
            }
            return Visibility.Hidden;
        }

        public static Visibility ChannelAddressTypeVisibility(Encm3V5ViewModel viewModel, byte SelectAdrOutTable)
        {
            // A nonzero SelectAdrOutTable hides the address type, the same rule as
            // ListAddressTypeVisibility.
            if (SelectAdrOutTable > 0)
            {
                return Visibility.Collapsed;
            }
            return Visibility.Visible;
        }

        public static bool ChannelEnableAvrAvailability(Encm3V5ViewModel viewModel)
        {
            var version = viewModel.deviceInfo.version;
            // Depends only on whether an Avr device exists, not on the channel.
            var devices = viewModel.Devices.ListDevices.Where((d) => d.Type == TypePollingDeviceEnum.Avr).ToList();
            if (devices.Count > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The loop yields the same answer for every channel, so the result is only false when
        /// there are no channels or no Avr device.
        /// </summary>
        public static bool ChannelEnableAvrVisibilityHeader(Encm3V5ViewModel viewModel)
        {
            var version = viewModel.deviceInfo.version;
            foreach (var channel in viewModel.ChannelsSetting.Channels)
            {
                if (ChannelEnableAvrAvailability(viewModel))
                {
                    return true;
                }
            }
            return false;
        }

        public static Visibility ChannelEnableAvrVisibility(Encm3V5ViewModel viewModel)
        {
            if (!ChannelEnableAvrVisibilityHeader(viewModel))
            {
                return Visibility.Collapsed;
            }
            if (ChannelEnableAvrAvailability(viewModel))
            {
                return Visibility.Visible;
            }
            return Visibility.Hidden;
        }

        public static bool ChannelModbusLongSendAvailability(Encm3V5ViewModel viewModel, EnumDescriptor protocol)
        {
            var version = viewModel.deviceInfo.version;
            if (protocol == null)
            {
                return false;
            }
            // The Modbus SeqIndex covers Modbus TCP and Modbus RTU, but not Modbus TCP Master,
            // which carries the ModbusMaster SeqIndex.
            if (protocol.SeqIndex == (int)ProtocolAdaptChannelEnum.Modbus)
            {
                return true;
            }
            return false;
        }

        public static bool ChannelModbusLongSendVisibilityHeader(Encm3V5ViewModel viewModel)
        {
            var version = viewModel.deviceInfo.version;
            foreach (var channel in viewModel.ChannelsSetting.Channels)
            {
                if (ChannelModbusLongSendAvailability(viewModel, channel.Protocol))
                {
                    return true;
                }
            }
            return false;
        }

        public static Visibility ChannelModbusLongSendVisibility(Encm3V5ViewModel viewModel, EnumDescriptor protocol)
        {
            if (!ChannelModbusLongSendVisibilityHeader(viewModel))
            {
                return Visibility.Collapsed;
            }
            if (ChannelModbusLongSendAvailability(viewModel, protocol))
            {
                return Visibility.Visible;
            }
            return Visibility.Hidden;
        }

        public static bool ChannelEnableSynhTimeAvailability(Encm3V5ViewModel viewModel, EnumDescriptor protocol)
        {
            var version = viewModel.deviceInfo.version;
            if (protocol == null)
            {
                return false;
            }
            // The same exclusion set as the cut-time setting: Modbus, RS-TCP, IEC61850 and SMS.
            if (protocol.SeqIndex == (int)ProtocolAdaptChannelEnum.Modbus)
            {
                return false;
            }
            if (protocol.SeqIndex == (int)ProtocolAdaptChannelEnum.AdaptTcpMode)
            {
                return false;
            }
            if (protocol.SeqIndex == (int)ProtocolAdaptChannelEnum.Iec61850)
            {
                return false;
            }
            if (protocol.SeqIndex == (int)ProtocolAdaptChannelEnum.Sms)
            {
                return false;
            }
            return true;
        }

        public static bool ChannelEnableSynhTimeVisibilityHeader(Encm3V5ViewModel viewModel)
        {
            var version = viewModel.deviceInfo.version;
            foreach (var channel in viewModel.ChannelsSetting.Channels)
            {
                if (ChannelEnableSynhTimeAvailability(viewModel, channel.Protocol))
                {
                    return true;
                }
            }
            return false;
        }

        public static Visibility ChannelEnableSynhTimeVisibility(Encm3V5ViewModel viewModel, EnumDescriptor protocol)
        {
            if (!ChannelEnableSynhTimeVisibilityHeader(viewModel))
            {
                return Visibility.Collapsed;
            }
            if (ChannelEnableSynhTimeAvailability(viewModel, protocol))
            {
                return Visibility.Visible;
            }
            return Visibility.Hidden;
        }

        public static bool ChannelEnableDirectTuAvailability(Encm3V5ViewModel viewModel, EnumDescriptor protocol)
        {
            var version = viewModel.deviceInfo.version;
            if (protocol == null)
            {
                return false;
            }
            // Only the Iec104 SeqIndex qualifies, that is IEC104 over TCP and IEC101 over UART;
            // IEC104 Master does not.
            if (protocol.SeqIndex == (int)ProtocolAdaptChannelEnum.Iec104)
            {
                return true;
            }

            return false;
        }

        public static bool ChannelEnableDirectTuVisibilityHeader(Encm3V5ViewModel viewModel)
        {
            var version = viewModel.deviceInfo.version;
            foreach (var channel in viewModel.ChannelsSetting.Channels)
            {
                if (ChannelEnableDirectTuAvailability(viewModel, channel.Protocol))
                {
                    return true;
                }
            }
            return false;
        }

        public static Visibility ChannelEnableDirectTuVisibility(Encm3V5ViewModel viewModel, EnumDescriptor protocol)
        {
            if (!ChannelEnableDirectTuVisibilityHeader(viewModel))
            {
                return Visibility.Collapsed;
            }
            if (ChannelEnableDirectTuAvailability(viewModel, protocol))
            {
                return Visibility.Visible;
            }
            return Visibility.Hidden;
        }

        public static bool ChannelEnableProgrammingAvailability(Encm3V5ViewModel viewModel, EnumDescriptor protocol)
        {
            var version = viewModel.deviceInfo.version;
            if (protocol == null)
            {
                return false;
            }
            // The same exclusion set as cut time and time synchronization, so IEC104, IEC101 and
            // the two master protocols reach true.
            if (protocol.SeqIndex == (int)ProtocolAdaptChannelEnum.Modbus)
            {
                return false;
            }
            if (protocol.SeqIndex == (int)ProtocolAdaptChannelEnum.AdaptTcpMode)
            {
                return false;
            }
            if (protocol.SeqIndex == (int)ProtocolAdaptChannelEnum.Iec61850)
            {
                return false;
            }
            if (protocol.SeqIndex == (int)ProtocolAdaptChannelEnum.Sms)
            {
                return false;
            }
            return true;
        }

        public static bool ChannelEnableProgrammingVisibilityHeader(Encm3V5ViewModel viewModel)
        {
            var version = viewModel.deviceInfo.version;
            foreach (var channel in viewModel.ChannelsSetting.Channels)
            {
                if (ChannelEnableProgrammingAvailability(viewModel, channel.Protocol))
                {
                    return true;
                }
            }
            return false;
        }

        public static Visibility ChannelEnableProgrammingVisibility(Encm3V5ViewModel viewModel, EnumDescriptor protocol)
        {
            if (!ChannelEnableProgrammingVisibilityHeader(viewModel))
            {
                return Visibility.Collapsed;
            }
            if (ChannelEnableProgrammingAvailability(viewModel, protocol))
            {
                return Visibility.Visible;
            }
            return Visibility.Hidden;
        }

        public static bool ChannelEnableSverhadaptiveAvailability(Encm3V5ViewModel viewModel, EnumDescriptor protocol)
        {
            var version = viewModel.deviceInfo.version;
            if (protocol == null)
            {
                return false;
            }
            // Another setting with the four-protocol exclusion set; a null protocol already
            // returned false above.
            if (protocol.SeqIndex == (int)ProtocolAdaptChannelEnum.Modbus)
            {
                return false;
            }
            if (protocol.SeqIndex == (int)ProtocolAdaptChannelEnum.AdaptTcpMode)
            {
                return false;
            }
            if ((protocol.SeqIndex == (int)ProtocolAdaptChannelEnum.Iec61850))
            {
                return false;
            }
            if (protocol.SeqIndex == (int)ProtocolAdaptChannelEnum.Sms)
            {
                return false;
            }
            return true;
        }

        public static bool ChannelEnableSverhadaptiveVisibilityHeader(Encm3V5ViewModel viewModel)
        {
            var version = viewModel.deviceInfo.version;
            foreach (var channel in viewModel.ChannelsSetting.Channels)
            {
                if (ChannelEnableSverhadaptiveAvailability(viewModel, channel.Protocol))
                {
                    return true;
                }
            }
            return false;
        }

        public static Visibility ChannelEnableSverhadaptiveVisibility(Encm3V5ViewModel viewModel, EnumDescriptor protocol)
        {
            if (!ChannelEnableSverhadaptiveVisibilityHeader(viewModel))
            {
                return Visibility.Collapsed;
            }
            if (ChannelEnableSverhadaptiveAvailability(viewModel, protocol))
            {
                return Visibility.Visible;
            }
            return Visibility.Hidden;
        }
        public static bool ChannelDisableBackgroundAvailability(Encm3V5ViewModel viewModel, EnumDescriptor protocol)
        {
            var version = viewModel.deviceInfo.version;
            if (protocol == null)
            {
                return false;
            }
            // The same four exclusions again, so Modbus TCP and Modbus RTU never show this
            // setting, while Modbus TCP Master does.
            if (protocol.SeqIndex == (int)ProtocolAdaptChannelEnum.Modbus)
            {
                return false;
            }
            if (protocol.SeqIndex == (int)ProtocolAdaptChannelEnum.AdaptTcpMode)
            {
                return false;
            }
            if ((protocol.SeqIndex == (int)ProtocolAdaptChannelEnum.Iec61850))
            {
                return false;
            }
            if (protocol.SeqIndex == (int)ProtocolAdaptChannelEnum.Sms)
            {
                return false;
            }
            return true;
        }

        public static bool ChannelDisableBackgroundVisibilityHeader(Encm3V5ViewModel viewModel)
        {
            var version = viewModel.deviceInfo.version;
            foreach (var channel in viewModel.ChannelsSetting.Channels)
            {
                if (ChannelDisableBackgroundAvailability(viewModel, channel.Protocol))
                {
                    return true;
                }
            }
            return false;
        }

        public static Visibility ChannelDisableBackgroundVisibility(Encm3V5ViewModel viewModel, EnumDescriptor protocol)
        {
            if (!ChannelDisableBackgroundVisibilityHeader(viewModel))
            {
                return Visibility.Collapsed;
            }
            if (ChannelDisableBackgroundAvailability(viewModel, protocol))
            {
                return Visibility.Visible;
            }
            return Visibility.Hidden;
        }

        public static bool ChannelEnableCompressTxAlgoritmAvailability(Encm3V5ViewModel viewModel, EnumDescriptor protocol)
        {
            var version = viewModel.deviceInfo.version;
            if (protocol == null)
            {
                return false;
            }
            // The same four exclusions; the header and per-row checks below use this one test.
            if (protocol.SeqIndex == (int)ProtocolAdaptChannelEnum.Modbus)
            {
                return false;
            }
            if (protocol.SeqIndex == (int)ProtocolAdaptChannelEnum.AdaptTcpMode)
            {
                return false;
            }
            if ((protocol.SeqIndex == (int)ProtocolAdaptChannelEnum.Iec61850))
            {
                return false;
            }
            if (protocol.SeqIndex == (int)ProtocolAdaptChannelEnum.Sms)
            {
                return false;
            }
            return true;
        }

        public static bool ChannelEnableCompressTxAlgoritmVisibilityHeader(Encm3V5ViewModel viewModel)
        {
            var version = viewModel.deviceInfo.version;
            foreach (var channel in viewModel.ChannelsSetting.Channels)
            {
                if (ChannelEnableCompressTxAlgoritmAvailability(viewModel, channel.Protocol))
                {
                    return true;
                }
            }
            return false;
        }

        public static Visibility ChannelEnableCompressTxAlgoritmVisibility(Encm3V5ViewModel viewModel, EnumDescriptor protocol)
        {
            if (!ChannelEnableCompressTxAlgoritmVisibilityHeader(viewModel))
            {
                return Visibility.Collapsed;
            }
            if (ChannelEnableCompressTxAlgoritmAvailability(viewModel, protocol))
            {
                return Visibility.Visible;
            }
            return Visibility.Hidden;
        }

        public static bool ChannelArchiveTiAvailability(Encm3V5ViewModel viewModel, EnumDescriptor protocol)
        {
            var version = viewModel.deviceInfo.version;
            if (protocol == null)
            {
                return false;
            }
            // Archive TI is tied to the Iec104 SeqIndex, like the ASDU, background quality and
            // direct TU settings.
            if (protocol.SeqIndex == (int)ProtocolAdaptChannelEnum.Iec104)
            {
                return true;
            }
            return false;
        }

        public static bool ChannelArchiveTiVisibilityHeader(Encm3V5ViewModel viewModel)
        {
            var version = viewModel.deviceInfo.version;
            foreach (var channel in viewModel.ChannelsSetting.Channels)
            {
                if (ChannelArchiveTiAvailability(viewModel, channel.Protocol))
                {
                    return true;
                }
            }
            return false;
        }

        public static Visibility ChannelArchiveTiVisibility(Encm3V5ViewModel viewModel, EnumDescriptor protocol)
        {
            if (!ChannelArchiveTiVisibilityHeader(viewModel))
            {
                return Visibility.Collapsed;
            }
            if (ChannelArchiveTiAvailability(viewModel, protocol))
            {
                return Visibility.Visible;
            }
            return Visibility.Hidden;
        }

        /// <summary>
        /// Compares protocol.EnumIndex with the interface; this works because protocol descriptors
        /// carry their channel interface in EnumIndex (see ListChannelProtocol).
        /// </summary>
        public static bool ChannelDisableFastIpAvailability(Encm3V5ViewModel viewModel, EnumDescriptor protocol)
        {
            var version = viewModel.deviceInfo.version;
            if (protocol == null)
            {
                return false;
            }
            // Worked: IEC101 carries the UART interface in EnumIndex and gives false, Modbus TCP
            // gives true, and SMS gives false even though it is a TCP/IP entry.
            if (protocol.SeqIndex == (int)ProtocolAdaptChannelEnum.Sms)
            {
                return false;
            }
            if (protocol.EnumIndex == (int)ChannelInterfaceEnum.TcpIp)
            {
                return true;
            }
            return false;
        }

        public static bool ChannelDisableFastIpVisibilityHeader(Encm3V5ViewModel viewModel)
        {
            var version = viewModel.deviceInfo.version;
            foreach (var channel in viewModel.ChannelsSetting.Channels)
            {
                if (ChannelDisableFastIpAvailability(viewModel, channel.Protocol))
                {
                    return true;
                }
            }
            return false;
        }

        public static Visibility ChannelDisableFastIpVisibility(Encm3V5ViewModel viewModel, EnumDescriptor protocol)
        {
            if (!ChannelDisableFastIpVisibilityHeader(viewModel))
            {
                return Visibility.Collapsed;
            }
            if (ChannelDisableFastIpAvailability(viewModel, protocol))
            {
                return Visibility.Visible;
            }
            return Visibility.Hidden;
        }

        public static bool ChannelSpAvailabilityForDevice(Encm3V5ViewModel viewModel)
        {
            var version = viewModel.deviceInfo.version;
            // This check is not the same as IsVersionNewer: for proshivka 2 it requires micro >= 1
            // and subver >= 1 independently, so 2.2.0 fails while 2.1.1 passes.
            if ((version.ver_proshivka > 2) || ((version.ver_proshivka == 2) && (version.ver_microprogramms >= 1) && (version.subver_microprogramms >= 1)))
            {
                return true;
            }
            return false;
        }

        public static Visibility ChannelAddressingSpVisibility(Encm3V5ViewModel viewModel)
        {
            // Two-state visibility: Visible when the 2.1.1 rule passes, Collapsed otherwise.
            if (ChannelSpAvailabilityForDevice(viewModel))
            {
                return Visibility.Visible;
            }
            return Visibility.Collapsed;
        }

        public static bool ChannelKeepAliveForDevice(Encm3V5ViewModel viewModel)
        {
            var version = viewModel.deviceInfo.version;
            // Keep-alive from firmware 11 for every channel kind; the per-channel check above adds
            // the interface and SMS conditions.
            if (version.ver_proshivka >= 11)
            {
                return true;
            }
            return false;
        }

        public static Visibility ChannelKeepAliveVisibility(Encm3V5ViewModel viewModel)
        {
            if (ChannelKeepAliveForDevice(viewModel))
            {
                return Visibility.Visible;
            }
            return Visibility.Collapsed;
        }

        public static bool ChannelTuEnableAliveForDevice(Encm3V5ViewModel viewModel)
        {
            var version = viewModel.deviceInfo.version;
            // Threshold 19.1.18, the same one that adds Spodes in GetListPollingDevices.
            if (IsVersionNewer(version, 1, 18, 19))
            {
                return true;
            }
            return false;
        }

        public static bool Channel_TransmitElementArchivesInSeparateFramesAvailability(Encm3V5ViewModel viewModel)
        {
            var version = viewModel.deviceInfo.version;
            // Firmware 16 or later, whatever micro and subver are.
            if (version.ver_proshivka >= 16)
            {
                return true;
            }
            return false;
        }

        public static bool Channel_TransmitElementArchivesInSeparateFramesAvailability_Header(Encm3V5ViewModel viewModel)
        {
            var version = viewModel.deviceInfo.version;
            // The loop body ignores the channel, so the result is true exactly when the firmware
            // test passes and at least one channel exists.
            foreach (var channel in viewModel.ChannelsSetting.Channels)
            {
                if (Channel_TransmitElementArchivesInSeparateFramesAvailability(viewModel))
                {
                    return true;
                }
            }
            return false;
        }

        #endregion

        #region "Устройства"

        /// <summary>
        /// A Modbus device counts as TCP when it uses an accepted socket or a channel port (Index
        /// &gt;= 16).
        /// </summary>
        public static bool Device_Modbus_IsTcpTimeout(Device device)
        {
            // Any protocol value other than MODBUS returns false, whatever the port.
            if ((int)device.Protocol == (int)TypePollingProtocolEnum.MODBUS)
            {
                // IsTcpPort is tested first. Otherwise a channel port, Index 16 or above, counts
                // as TCP, and a null Port makes the lifted comparison false, so a device without a
                // port counts as UART.
                if (device.IsTcpPort)
                {
                    return true;
                }
                else if (device.Port?.Index >= 16)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Converts the stored model value to the displayed timeout. For TCP, value * 200 + 100, so
        /// 3 gives 700. For UART, value * 2 masked to 8 bits, so 7 gives 14.
        /// </summary>
        public static ushort DeviceGetTimeoutAfterReceive(byte timeoutAfterReceiveModel, Device device)
        {
            if (Device_Modbus_IsTcpTimeout(device))
            {
                // The largest byte, 255, gives 255 * 200 + 100 = 51100, which still fits a ushort,
                // so the conversion never overflows here.
                return Convert.ToUInt16((timeoutAfterReceiveModel * 200) + 100);
            }
            // The mask keeps only the low byte of the doubled value, so stored values above 127
            // wrap: 130 gives 260 & 0xff = 4.
            return Convert.ToUInt16((timeoutAfterReceiveModel * 2) & 0xff);
        }

        /// <summary>
        /// Inverse of DeviceGetTimeoutAfterReceive. For TCP, (700 - 100) / 200 = 3, clamped to
        /// 0..15, so 50 gives 0 and 5000 gives 15; values in between round down. For UART, the low
        /// byte is halved, so 14 gives 7 and 15 also gives 7.
        /// </summary>
        public static byte DeviceSetTimeoutAfterReceive(ushort timeoutAfterReceive, Device device)
        {
            if (Device_Modbus_IsTcpTimeout(device))
            {
                // Integer division truncates, so 899 gives 3, just like 700. The two clamps then
                // bound the code to 0..15.
                int timeoutCode = (timeoutAfterReceive - 100) / 200;
                timeoutCode = timeoutCode < 0 ? 0 : timeoutCode;
                timeoutCode = timeoutCode > 15 ? 15 : timeoutCode;
                return Convert.ToByte(timeoutCode);
            }
            // Only the low byte of the input is used: 300 gives 44, then 22.
            return Convert.ToByte((timeoutAfterReceive & 0xff) / 2);
        }

        /// <summary>
        /// Clamps the stored value to 0..7.
        /// </summary>
        public static byte DeviceSetTimeoutAfterReceiveModel(byte timeoutAfterReceive)
        {
            if (timeoutAfterReceive <= 7)
            {
                return timeoutAfterReceive;
            }
            else
            {
                return 7;
            }
        }


        /// <summary>
        /// On firmware 8 and later, Ethernet ports never show ASDU length. Before 8 it shows only
        /// for Index &gt;= 15.
        /// </summary>
        public static Visibility DeviceAsduLenVisibility(Encm3V5ViewModel viewModel, Device device)
        {
            var version = viewModel.deviceInfo.version;

            // Without a port there is no ASDU length field on any firmware.
            if (device.Port == null)
            {
                return Visibility.Collapsed;
            }

            if (device.IsEthernetPort) //LAN || 3G || Auto
            {
                if (version.ver_proshivka >= 8)
                {
                    return Visibility.Collapsed;
                }
                else
                {
                    // Before firmware 8 the Ethernet threshold is 15, one below the first channel
                    // port 16, so channel ports show the field and LAN, Index 0, does not.
                    if (device.Port.Index >= 15)
                    {
                        return Visibility.Visible;
                    }
                    else
                    {
                        return Visibility.Collapsed;
                    }
                }
            }
            // Every port for which IsEthernetPort is false shows the field, on any firmware.
            return Visibility.Visible;
        }

        public static Visibility DeviceIpVisibility(Encm3V5ViewModel viewModel, Device device)
        {
            var version = viewModel.deviceInfo.version;
            if (device.Port == null)
            {
                return Visibility.Collapsed;
            }
            // GOOSE devices never show an IP address, whatever their port.
            if ((int)device.Type == (int)TypePollingDeviceEnum.Goose)
            {
                return Visibility.Collapsed;
            }
            if (device.Port.EnumIndex == (int)ChannelInterfaceEnum.TcpIp) //LAN || 3G || Auto
            {
                // From firmware 8 every port with the TCP/IP EnumIndex shows the IP field. The UDP
                // entries carry the same EnumIndex as LAN, so they pass this test too.
                if (version.ver_proshivka >= 8)
                {
                    return Visibility.Visible;
                }
                else
                {
                    // Before firmware 8, the IP field is shown only for direct Ethernet ports
                    // below 16, not for channel ports.
                    if (device.Port.Index < 16)
                    {
                        return Visibility.Visible;
                    }
                }
            }
            return Visibility.Collapsed;
        }

        public static Visibility DeviceTcpPortVisibility(Encm3V5ViewModel viewModel, Device device)
        {
            var version = viewModel.deviceInfo.version;
            if (device.Port == null)
            {
                return Visibility.Collapsed;
            }
            if ((int)device.Type == (int)TypePollingDeviceEnum.Goose)
            {
                return Visibility.Collapsed;
            }
            // Before firmware 8 the TCP port field is never shown, even for Ethernet ports.
            if (version.ver_proshivka >= 8)
            {
                if (device.Port.EnumIndex == (int)ChannelInterfaceEnum.TcpIp) //LAN || 3G || Auto
                {
                    // SeqIndex 0 (LAN) and 2 (cellular) are the TCP entries; UDP entries carry
                    // other SeqIndex values.
                    if (device.Port.SeqIndex == 0 || device.Port.SeqIndex == 2)
                    {
                        return Visibility.Visible;
                    }
                }
            }
            return Visibility.Collapsed;
        }

        public static Visibility DeviceTcpRoleVisibility(Encm3V5ViewModel viewModel, Device device)
        {
            var version = viewModel.deviceInfo.version;
            if (device.Port == null)
            {
                return Visibility.Collapsed;
            }
            if ((int)device.Type == (int)TypePollingDeviceEnum.Goose)
            {
                return Visibility.Collapsed;
            }
            // Same conditions as DeviceTcpPortVisibility: firmware 8 or later, a TCP/IP port, and
            // SeqIndex 0 or 2.
            if (version.ver_proshivka >= 8)
            {
                if (device.Port.EnumIndex == (int)ChannelInterfaceEnum.TcpIp) //LAN || 3G || Auto
                {
                    if (device.Port.SeqIndex == 0 || device.Port.SeqIndex == 2)
                    {
                        return Visibility.Visible;
                    }
                }
            }
            return Visibility.Collapsed;
        }

        public static Visibility DeviceTcpFastVisibility(Encm3V5ViewModel viewModel, Device device)
        {
            var version = viewModel.deviceInfo.version;
            if (device.Port == null)
            {
                return Visibility.Collapsed;
            }
            if ((int)device.Type == (int)TypePollingDeviceEnum.Goose)
            {
                return Visibility.Collapsed;
            }
            // Again the TCP-port conditions: firmware 8, the TCP/IP EnumIndex and a LAN or
            // cellular TCP SeqIndex.
            if (version.ver_proshivka >= 8)
            {
                if (device.Port.EnumIndex == (int)ChannelInterfaceEnum.TcpIp) //LAN || 3G || Auto
                {
                    if (device.Port.SeqIndex == 0 || device.Port.SeqIndex == 2)
                    {
                        return Visibility.Visible;
                    }
                }
            }
            return Visibility.Collapsed;
        }

        public static Visibility DeviceTcpKeepAliveVisibility(Encm3V5ViewModel viewModel, Device device)
        {
            var version = viewModel.deviceInfo.version;
            if (device.Port == null)
            {
                return Visibility.Collapsed;
            }
            if ((int)device.Type == (int)TypePollingDeviceEnum.Goose)
            {
                return Visibility.Collapsed;
            }
            // Like the other TCP fields but from firmware 11, the same threshold as channel
            // keep-alive.
            if (version.ver_proshivka >= 11)
            {
                if (device.Port.EnumIndex == (int)ChannelInterfaceEnum.TcpIp) //LAN || 3G || Auto
                {
                    if (device.Port.SeqIndex == 0 || device.Port.SeqIndex == 2)
                    {
                        return Visibility.Visible;
                    }
                }
            }
            return Visibility.Collapsed;
        }

        public static Visibility DeviceReservingVisibility(Encm3V5ViewModel viewModel, Device device)
        {
            var version = viewModel.deviceInfo.version;
            // Visible on every firmware and for every device.
            return Visibility.Visible;
        }

        public static Visibility DeviceDisableTsOprosaVisibility(Encm3V5ViewModel viewModel, Device device)
        {
            var version = viewModel.deviceInfo.version;
            return Visibility.Visible;
        }

        public static bool FreqTwoSignAfterDotAvailability(Device device)
        {
            // Three device types show the frequency with two decimals; every other type hides it.
            if (device.Type == TypePollingDeviceEnum.Enip || device.Type == TypePollingDeviceEnum.Ipc3 || device.Type == TypePollingDeviceEnum.Ipc17)
            {
                return true;
            }

            return false;
        }
        public static Visibility FreqTwoSignAfterDotVisibility(Device device)
        {
            if (!FreqTwoSignAfterDotAvailability(device))
            {
                return Visibility.Collapsed;
            }
            return Visibility.Visible;
        }

        public static List<string> GetModbusDeviceSendCommandTsList()
        {
            // The list position equals the two-bit value returned by GetModbusDeviceSendCommandTs,
            // so 0 selects function 01 and 3 selects function 04.
            return new List<string>
                    {
                        "01 " + Localization.FlagsRegisters, //Flag's registers
                        "02 " + Localization.DiscreteInput, //Discrete inputs
                        "03 " + Localization.ModbusHoldingRegisters, //Holding registers
                        "04 " + Localization.InputRegisters //Input registers
                    };
        }
        /// <summary>
        /// The command occupies bits 1..2 of the byte. For example, 0xFB gives (0xFB &gt;&gt; 1)
        /// &amp; 3 = 1.
        /// </summary>
        public static byte GetModbusDeviceSendCommandTs(byte src)
        {
            return (byte)((src >> 1) & 3);
        }

        /// <summary>
        /// Clears bits 1..2 and writes val into them, leaving the other bits unchanged. For
        /// example, src = 0xFF and val = 1 give 0xF9 + 2 = 0xFB. Only the low two bits of val are
        /// used.
        /// </summary>
        public static void SetModbusDeviceSendCommandTs(ref byte src, byte val)
        {
            src = (byte)((src & (0xff ^ (3 << 1))) + (((val) & 3) << 1));
        }

        /// <summary>
        /// EnumIndex is the third argument: 4-3-2-1 = 0, 2-1-4-3 = 1, 3-4-1-2 = 2, 1-2-3-4 = 3.
        /// </summary>
        private static List<EnumDescriptor> ModbusDeviceDoubleRegisterOrderTiList = new List<EnumDescriptor>()
        {
            new EnumDescriptor(0, 0, 0, "4-3-2-1","4-3-2-1"),
            new EnumDescriptor(1, 2, 2, "3-4-1-2", "3-4-1-2"),
            new EnumDescriptor(2, 1, 1, "2-1-4-3", "2-1-4-3"),
            new EnumDescriptor(3, 3, 3, "1-2-3-4", "1-2-3-4"),
        };

        public static List<EnumDescriptor> ModbusDeviceDoubleRegisterOrderTi_GetList(Encm3V5ViewModel viewModel)
        {
            var version = viewModel.deviceInfo.version;
            var list = new List<EnumDescriptor>();
            // The new firmware offers all four orders, displayed in the order EnumIndex 0, 2, 1,
            // 3; older firmware offers only 0 and 1.
            if ((version.ver_proshivka > 2) || ((version.ver_proshivka == 2) && (version.ver_microprogramms >= 1) && (version.subver_microprogramms >= 1)))
            {
                // This version test is the 2.1.1 rule of ChannelSpAvailabilityForDevice, not
                // IsVersionNewer, so 2.2.0 gets the two-entry list.
                list.AddRange(ModbusDeviceDoubleRegisterOrderTiList.Where((p) => p.EnumIndex == 0));
                list.AddRange(ModbusDeviceDoubleRegisterOrderTiList.Where((p) => p.EnumIndex == 2));
                list.AddRange(ModbusDeviceDoubleRegisterOrderTiList.Where((p) => p.EnumIndex == 1));
                list.AddRange(ModbusDeviceDoubleRegisterOrderTiList.Where((p) => p.EnumIndex == 3));
            }
            else
            {
                list.AddRange(ModbusDeviceDoubleRegisterOrderTiList.Where((p) => p.EnumIndex == 0));
                list.AddRange(ModbusDeviceDoubleRegisterOrderTiList.Where((p) => p.EnumIndex == 1));
            }

            return list;
        }

        /// <summary>
        /// On newer firmware the order is encoded in bits 4 and 5: only bit 4 gives
        /// ResorderSequenceA, only bit 5 gives ResorderSequenceB, both give ResorderSequenceC,
        /// neither gives DirectSequence. On older firmware only bit 4 is read.
        /// </summary>
        public static EnumDescriptor ModbusDeviceDoubleRegisterOrderTi_GetValue(Encm3V5ViewModel viewModel, byte source)
        {
            var version = viewModel.deviceInfo.version;
            
            // Same 2.1.1 rule as the list method, so the bits read here match the entries offered
            // there.
            if ((version.ver_proshivka > 2) || ((version.ver_proshivka == 2) && (version.ver_microprogramms >= 1) && (version.subver_microprogramms >= 1)))
            {
                // 01(на 4-м бите), 10(на 5-м бите), 11
                if (Convert.ToBoolean((source >> 4) & 1))
                {
                    if (Convert.ToBoolean((source >> 5) & 1))
                    {
                        return ModbusDeviceDoubleRegisterOrderTiList.Where((i) => i.EnumIndex == (int)ModbusDeviceDoublePointTsOrderEnum.ResorderSequenceC).First();
                    }
                    else
                    {
                        return ModbusDeviceDoubleRegisterOrderTiList.Where((i) => i.EnumIndex == (int)ModbusDeviceDoublePointTsOrderEnum.ResorderSequenceA).First();
                    }
                }
                else if (Convert.ToBoolean((source >> 5) & 1))
                {
                    return ModbusDeviceDoubleRegisterOrderTiList.Where((i) => i.EnumIndex == (int)ModbusDeviceDoublePointTsOrderEnum.ResorderSequenceB).First();
                }
                return ModbusDeviceDoubleRegisterOrderTiList.Where((i) => i.EnumIndex == (int)ModbusDeviceDoublePointTsOrderEnum.DirectSequence).First();
            }
            else
            {
                // Значение 1 бита 4(нет перестановки 4-3-2-1, есть перестановка 2-1-4-3).
                if (Convert.ToBoolean((source >> 4) & 1))
                {
                    return ModbusDeviceDoubleRegisterOrderTiList.Where((i) => i.EnumIndex == (int)ModbusDeviceDoublePointTsOrderEnum.ResorderSequenceA).First();
                }
                return ModbusDeviceDoubleRegisterOrderTiList.Where((i) => i.EnumIndex == (int)ModbusDeviceDoublePointTsOrderEnum.DirectSequence).First();
            }
        }

        /// <summary>
        /// Writes the inverse of ModbusDeviceDoubleRegisterOrderTi_GetValue, changing only bits 4
        /// and 5 (only bit 4 on older firmware). For example, source 0x00 with ResorderSequenceC
        /// gives 0x30.
        /// </summary>
        public static byte ModbusDeviceDoubleRegisterOrderTi_SetValue(Encm3V5ViewModel viewModel, byte source, EnumDescriptor valueDescriptor)
        {
            var version = viewModel.deviceInfo.version;
           
            if ((version.ver_proshivka > 2) || ((version.ver_proshivka == 2) && (version.ver_microprogramms >= 1) && (version.subver_microprogramms >= 1)))
            {
                // bit 4 == ResorderSequenceA || ResorderSequenceC

                byte val = 0;
                if (valueDescriptor.EnumIndex == (int)ModbusDeviceDoublePointTsOrderEnum.ResorderSequenceC || valueDescriptor.EnumIndex == (int)ModbusDeviceDoublePointTsOrderEnum.ResorderSequenceA)
                {
                    val = 1;
                }
                // Clears bit 4, then sets it again when needed. Worked: source 0xFF with
                // DirectSequence gives 0xEF here, and 0xCF once bit 5 is cleared below.
                source = (byte)((source & (0xff ^ (1 << 4))) + (((val) & 1) << 4));

                // bit 5 == ResorderSequenceB || ResorderSequenceC

                val = 0;
                if (valueDescriptor.EnumIndex == (int)ModbusDeviceDoublePointTsOrderEnum.ResorderSequenceC || valueDescriptor.EnumIndex == (int)ModbusDeviceDoublePointTsOrderEnum.ResorderSequenceB)
                {
                    val = 1;
                }
                source = (byte)((source & (0xff ^ (1 << 5))) + (((val) & 1) << 5));
            }
            else
            {
                // bit 4 == ResorderSequenceA 
                byte val = 0;
                if (valueDescriptor.EnumIndex == (int)ModbusDeviceDoublePointTsOrderEnum.ResorderSequenceA)
                {
                    val = 1;
                }
                // Older firmware touches only bit 4, so bit 5 keeps whatever value it had, as do
                // all other bits.
                source = (byte)((source & (0xff ^ (1 << 4))) + (((val) & 1) << 4));
            }

            return source;
        }

        public static bool ModbusDeviceRegisterOrderTiAvailabilityForDevice(Encm3V5ViewModel viewModel)
        {
            var version = viewModel.deviceInfo.version;
            // Same 2.1.1 rule as the double-register helpers.
            if ((version.ver_proshivka > 2) || ((version.ver_proshivka == 2) && (version.ver_microprogramms >= 1) && (version.subver_microprogramms >= 1)))
            {
                return true;
            }
            return false;
        }

        public static Visibility ModbusDeviceRegisterOrderTiVisibility(Encm3V5ViewModel viewModel)
        {
            var version = viewModel.deviceInfo.version;
            if (!ModbusDeviceRegisterOrderTiAvailabilityForDevice(viewModel))
            {
                return Visibility.Collapsed;
            }
            return Visibility.Visible;
        }

        /// <summary>
        /// Single-register orders as (SeqIndex, Index, EnumIndex, short, long): EnumIndex 0 is 2-1
        /// and 1 is 1-2.
        /// </summary>
        private static List<EnumDescriptor> ModbusDeviceRegisterOrderTiList = new List<EnumDescriptor>()
        {
            new EnumDescriptor(2, 0, 0, "2-1","2-1"),
            new EnumDescriptor(3, 1, 1, "1-2", "1-2"),
        };

        public static List<EnumDescriptor> ModbusDeviceRegisterOrderTi_GetList(Encm3V5ViewModel viewModel)
        {
            var version = viewModel.deviceInfo.version;
            var list = new List<EnumDescriptor>();
            // Fixed order, 2-1 then 1-2, on every firmware.
            list.AddRange(ModbusDeviceRegisterOrderTiList.Where((p) => p.EnumIndex == 0));
            list.AddRange(ModbusDeviceRegisterOrderTiList.Where((p) => p.EnumIndex == 1));
            return list;
        }

        /// <summary>
        /// Bit 5 alone selects the single-register order. Bit 5 is shared with the double-register
        /// order, so both settings read the same bit.
        /// </summary>
        public static EnumDescriptor ModbusDeviceRegisterOrderTi_GetValue(Encm3V5ViewModel viewModel, byte source)
        {
            var version = viewModel.deviceInfo.version;
            // Значение 1 бита 5(нет перестановки 1-2, есть перестановка 2-1).
            if (Convert.ToBoolean((source >> 5) & 1))
            {
                return ModbusDeviceRegisterOrderTiList.Where((i) => i.EnumIndex == (int)ModbusDeviceSinglePointTsOrderEnum.ResorderSequenceB).First();
            }
            return ModbusDeviceRegisterOrderTiList.Where((i) => i.EnumIndex == (int)ModbusDeviceSinglePointTsOrderEnum.DirectSequence).First();
        }

        /// <summary>
        /// Changes only bit 5. For example, 0x10 with ResorderSequenceB gives 0x30.
        /// </summary>
        public static byte ModbusDeviceRegisterOrderTi_SetValue(Encm3V5ViewModel viewModel, byte source, EnumDescriptor valueDescriptor)
        {
            var version = viewModel.deviceInfo.version;
            // bit 5 == ResorderSequenceB

            byte val = 0;
            val = 0;
            if (valueDescriptor.EnumIndex == (int)ModbusDeviceSinglePointTsOrderEnum.ResorderSequenceB)
            {
                val = 1;
            }
            // Worked: 0x30 with DirectSequence clears bit 5 and gives 0x10. Bit 4, used by the
            // double-register order, is left alone.
            source = (byte)((source & (0xff ^ (1 << 5))) + (((val) & 1) << 5));

            return source;
        }

        //Уставки синхронизации времени
        public static bool ModbusDeviceTuSettingsAvailabilityForDevice(Encm3V5ViewModel viewModel)
        {
            var version = viewModel.deviceInfo.version;
            // Inverse threshold: true only below 3.1.1. DeviceParameterTuIsDouble uses the same
            // threshold, so these settings are shown exactly when telecontrol parameters are
            // created as the single variant.
            if (IsVersionNewer(version, 1, 1, 3))
            {
                return false;
            }
            return true;
        }

        public static Visibility ModbusDeviceTuSettingsVisibility(Encm3V5ViewModel viewModel)
        {
            var version = viewModel.deviceInfo.version;
            if (!ModbusDeviceTuSettingsAvailabilityForDevice(viewModel))
            {
                return Visibility.Collapsed;
            }
            return Visibility.Visible;
        }

        public static bool Device_Modbus_ProtocolTypeIsSupport(Encm3V5ViewModel viewModel, ModbusDevice device)
        {
            // Needs 17.1.13 and a TCP port, so a device without a TCP port returns false on any
            // firmware.
            if (IsVersionNewer(viewModel.deviceInfo.version, 1, 13, 17))
            {
                if (device.IsTcpPort)
                {
                    return true;
                }
            }
            return false;
        }

        public static bool Device_ModbusNew_ProtocolTypeIsSupport(Encm3V5ViewModel viewModel, ModbusNewDevice device)
        {
            // The same rule for the newer Modbus device type.
            if (IsVersionNewer(viewModel.deviceInfo.version, 1, 13, 17))
            {
                if (device.IsTcpPort)
                {
                    return true;
                }
            }
            return false;
        }

        public static bool DeviceParameterTuIsDouble(Encm3V5ViewModel viewModel)
        {
            var version = viewModel.deviceInfo.version;
            if (IsVersionNewer(version, 1, 1, 3))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// From 3.1.1 telecontrol parameters are created as the double variant.
        /// </summary>
        public static ParameterAddress DeviceCreateParameterTu(Encm3V5ViewModel viewModel, string name, Device device)
        {
            // Uses the 3.1.1 threshold of DeviceParameterTuIsDouble. Below it, the single variant
            // is built with an empty string and null for its two extra constructor arguments.
            if (DeviceParameterTuIsDouble(viewModel))
            {
                return new ParameterAddressTuDouble(name, device, viewModel);
            }
            else
            {
                return new ParameterAddressTu(name, String.Empty, null, device, viewModel);
            }

        }


        public static bool Device_Iec101_ModeIsSupport(Encm3V5ViewModel viewModel)
        {
            // Threshold 17.1.13, shared with the IEC101 reset option and the IEC103 bit settings.
            if (IsVersionNewer(viewModel.deviceInfo.version, 1, 13, 17))
            {
                return true;
            }
            return false;
        }

        public static bool Device_Iec101_UserProcessResetIsSupport(Encm3V5ViewModel viewModel)
        {
            if (IsVersionNewer(viewModel.deviceInfo.version, 1, 13, 17))
            {
                return true;
            }
            return false;
        }

        public static bool Device_Iec101_DisableGiIsSupport(Encm3V5ViewModel viewModel)
        {
            // Threshold 19.1.19.
            if (IsVersionNewer(viewModel.deviceInfo.version, 1, 19, 19))
            {
                return true;
            }
            return false;
        }

        public static bool ModbusDeviceSpSettingsAvailabilityForDevice(Encm3V5ViewModel viewModel)
        {
            var version = viewModel.deviceInfo.version;
            // IsVersionNewer gives 2.1.1 here, which differs from the 2.1.1 rule in
            // ChannelSpAvailabilityForDevice: 2.2.0 passes this check but fails that one.
            if (IsVersionNewer(version, 1, 1, 2))
            {
                return true;
            }
            return false;
        }

        public static Visibility ModbusDeviceSpSettingsVisibility(Encm3V5ViewModel viewModel)
        {
            var version = viewModel.deviceInfo.version;
            if (!ModbusDeviceSpSettingsAvailabilityForDevice(viewModel))
            {
                return Visibility.Collapsed;
            }
            return Visibility.Visible;
        }

        public static bool Iec101DeviceIsHasGroups(Encm3V5ViewModel viewModel)
        {
            var version = viewModel.deviceInfo.version;
            // The same 2.1.1 threshold via IsVersionNewer.
            if (IsVersionNewer(version, 1, 1, 2))
            {
                return true;
            }
            return false;
        }

        public static bool Device_SumInternal_DI_IsSupportTimeOperation(Encm3V5ViewModel viewModel)
        {
            var version = viewModel.deviceInfo.version;
            // Firmware 9, the same threshold as DeviceInternalDIIsSupport.
            if (version.ver_proshivka >= 9)
            {
                return true;
            }
            return false;
        }

        public static bool Device_SumInternal_DI_IsSupportRsTrigger(Encm3V5ViewModel viewModel)
        {
            var version = viewModel.deviceInfo.version;
            // Firmware 10, whatever micro and subver are.
            if (version.ver_proshivka >= 10)
            {
                return true;
            }
            return false;
        }

        public static bool Device_SumInternal_DI_IsSupportTimeReleaseInput(Encm3V5ViewModel viewModel)
        {
            var version = viewModel.deviceInfo.version;
            // Threshold 13.1.7.
            if (IsVersionNewer(version, 1, 7, 13))
            {
                return true;
            }
            return false;
        }

        public static bool Device_SumInternal_DI_IsSupportDouble(Encm3V5ViewModel viewModel)
        {
            var version = viewModel.deviceInfo.version;
            // Threshold 16.1.11; Device_SumInternal_DI_IsSupportDoubleDi uses the same one.
            if (IsVersionNewer(version, 1, 11, 16))
            {
                return true;
            }
            return false;
        }

        public static bool Device_SumInternal_DI_IsSupportDoubleDi(Encm3V5ViewModel viewModel)
        {
            var version = viewModel.deviceInfo.version;
            if (IsVersionNewer(version, 1, 11, 16))
            {
                return true;
            }
            return false;
        }

        public static bool Device_SumInternalCoefficientBAvailability(Encm3V5ViewModel viewModel)
        {
            var version = viewModel.deviceInfo.version;
            // Threshold 13.1.9.
            if(IsVersionNewer(version, 1, 9, 13))
            {
                return true;
            }
            return false;
        }
        public static bool Device_SumInternal_OperationTypeIsAvailable(Encm3V5ViewModel viewModel)
        {
            var version = viewModel.deviceInfo.version;
            // Threshold 20.1.25.
            if (IsVersionNewer(version, 1, 25, 20))
            {
                return true;
            }
            return false;
        }

        public static bool DeviceInternalDIIsSupport(Encm3V5ViewModel viewModel)
        {
            var version = viewModel.deviceInfo.version;
            // Firmware 9. DeviceInternalTuTypeSupport is the exact complement, so for any version
            // exactly one of the two is true.
            if (version.ver_proshivka >= 9)
            {
                return true;
            }
            return false;
        }

        public static bool DeviceInternalTuTypeSupport(Encm3V5ViewModel viewModel)
        {
            var version = viewModel.deviceInfo.version;
            if (version.ver_proshivka < 9)
            {
                return true;
            }
            return false;
        }

        public static bool Device_InternalPdDevice_NewParameters_IsSupport(Encm3V5ViewModel viewModel)
        {
            var version = viewModel.deviceInfo.version;
            // Threshold 21.1.25, the same as Device_InternalPdDevice_DoCount, so the new
            // parameters and the second DO output appear together.
            if (IsVersionNewer(version, 1, 25, 21))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// New drive-control firmware (from 21.1.25) has two DO outputs, older firmware one.
        /// </summary>
        public static byte Device_InternalPdDevice_DoCount(Encm3V5ViewModel viewModel)
        {
            var version = viewModel.deviceInfo.version;
            if (IsVersionNewer(version, 1, 25, 21))
            {
                return 2;
            }
            return 1;
        }

        public static bool Device_TimeBeforePollAvailability(Encm3V5ViewModel viewModel, Device device)
        {
            var version = viewModel.deviceInfo.version;
            if (version.ver_proshivka >= 10)
            {
                // device.Port must be non-null here; the port is dereferenced without a check.
                if (device.Port.EnumIndex == (byte)ChannelInterfaceEnum.Uart)
                {
                    return true;
                }
            }
            return false;
        }

        public static bool Device_Iec103_Bits_IsSupportSettings(Encm3V5ViewModel viewModel)
        {
            var version = viewModel.deviceInfo.version;
            // Threshold 17.1.13.
            if (IsVersionNewer(version, 1, 13, 17))
            {
                return true;
            }
            return false;
        }

        public static bool Device_Iec103_Bits_Available(Encm3V5ViewModel viewModel)
        {
            // Only the firmware check applies.
            if (!Device_Iec103_Bits_IsSupportSettings(viewModel))
            {
                return false;
            }
            return true;
        }

        public static bool Device_GooseSubscriber_DstAddressMacIsFull(Encm3V5ViewModel viewModel)
        {
            var version = viewModel.deviceInfo.version;
            // Threshold 16.1.11.
            if (IsVersionNewer(version, 1, 11, 16))
            {
                return true;
            }
            return false;
        }


        public static int Device_Mms_ReportsMaxCount(Encm3V5ViewModel viewModel)
        {
            // Fixed at one report on every firmware.
            return 1;
        }

        public static bool Device_Bmrz_RequestTimeIsSupport(Encm3V5ViewModel viewModel, BmrzDevice device)
        {
            var version = viewModel.deviceInfo.version;
            // Needs 16.1.13 and a SynchronizationFunction of 0; any nonzero value hides the
            // request-time option.
            if (IsVersionNewer(version, 1, 13, 16) && device.SynchronizationFunction == 0)
            {
                return true;
            }
            return false;
        }

        public static bool Device_Bmrz_SynchronizationFunctionIsSupport(Encm3V5ViewModel viewModel)
        {
            var version = viewModel.deviceInfo.version;
            // Threshold 18.1.17.
            if (IsVersionNewer(version, 1, 17, 18))
            {
                return true;
            }
            return false;
        }

        public static bool Device_Sirius_Synch_IsSupportSettings(Encm3V5ViewModel viewModel)
        {
            var version = viewModel.deviceInfo.version;
            // Threshold 20.1.19, shared with the synchronization address check below.
            if (IsVersionNewer(version, 1, 20, 19))
            {
                return true;
            }
            return false;
        }

        public static bool Device_Sirius_SynchAddress_IsSupportSettings(Encm3V5ViewModel viewModel)
        {
            var version = viewModel.deviceInfo.version;
            if (IsVersionNewer(version, 1, 20, 19))
            {
                return true;
            }
            return false;
        }

        public static bool Device_SetDevice_TimeParameterAvailabilityForDevice(Encm3V5ViewModel viewModel)
        {
            var version = viewModel.deviceInfo.version;
            // Threshold 20.1.24, the same one that opens the newest device list in
            // GetListPollingDevices; the next method uses it too.
            if (IsVersionNewer(version, 1, 24, 20))
            {
                return true;
            }
            return false;
        }

        public static bool Device_MercuryDevice_TimeParameterAvailabilityForDevice(Encm3V5ViewModel viewModel)
        {
            var version = viewModel.deviceInfo.version;
            if (IsVersionNewer(version, 1, 24, 20))
            {
                return true;
            }
            return false;
        }
        #endregion

        #region "А1800"

        public static Visibility A1800SynchModeVisibility()
        {
            // Visible on every firmware.
            return Visibility.Visible;
        }

        #endregion
        #region "Опрашиваемые группы"

        public static bool GroupTitTypeAvailability(Group group)
        {
            // Only measured-value groups have an exchange format to choose.
            if (group.GroupType.EnumIndex == (int)GroupTypeEnum.ScalableSumm)
            {
                return true;
            }
            return false;
        }

        public static bool GroupTiCoefTransformationAvailability(Encm3V5ViewModel viewModel, Group group)
        {
            var version = viewModel.deviceInfo.version;
            // From 16.1.11 only bit-string groups lose the coefficient; before it, float and long
            // groups lose it too. Worked: a float group gives false on 16.1.10 and true on
            // 16.1.11.
            if (IsVersionNewer(version, 1, 11, 16))
            {
                if (group.IsBitStr)
                {
                    return false;
                }
            }
            else
            {
                if (group.IsBitStr)
                {
                    return false;
                }
                if (group.IsFloat)
                {
                    return false;
                }
                if (group.IsTitLong)
                {
                    return false;
                }
            }
            return true;
        }
        #endregion

        #region "Параметр (адрес) устройства"

        #region "Непрерывного таймаута в канале"
        public static bool TimeoutChannelEnabled(EnumDescriptor channelInterface, EnumDescriptor protocol, bool FarChanelMaskAnd, bool FarChanelMaskOr)
        {
            if (channelInterface == null)
            {
                return false;
            }
            // On UART either far-channel mask enables the timeout, even with no protocol. TCP/IP
            // needs the Modbus SeqIndex, so Modbus TCP qualifies and Modbus TCP Master does not.
            if (channelInterface.EnumIndex == (int)ChannelInterfaceEnum.Uart && (FarChanelMaskAnd || FarChanelMaskOr))
            {
                return true;
            }
            if (protocol == null)
            {
                return false;
            }
            if (channelInterface.EnumIndex == (int)ChannelInterfaceEnum.TcpIp && protocol.SeqIndex == (int)ProtocolAdaptChannelEnum.Modbus)
            {
                return true;
            }
            return false;
        }

        public static string TimeoutChannelToolTip(EnumDescriptor channelInterface, EnumDescriptor protocol)
        {
            if (channelInterface == null)
            {
                return Localization.ReservationCanTimeoutWithUnitSecToolTip;
            }
            // UART channels always get the UART tooltip, whether or not the masks enable the
            // field.
            if (channelInterface.EnumIndex == (int)ChannelInterfaceEnum.Uart)
            {
                return Localization.UartChannelTimeout;
            }
            if (protocol == null)
            {
                return Localization.ReservationCanTimeoutWithUnitSecToolTip;
            }
            if (channelInterface.EnumIndex == (int)ChannelInterfaceEnum.TcpIp && protocol.SeqIndex == (int)ProtocolAdaptChannelEnum.Modbus)
            {
                return Localization.TcpChannelTimeout;
            }
            return Localization.ReservationCanTimeoutWithUnitSecToolTip;
        }
        #endregion
        #endregion

        #region "Параметр"
        /// <summary>
        /// Only the first TS-oprosa parameter of the list depends on the device's DisableTsOprosa
        /// flag; later ones are always used. A parameter missing from the list (IndexOf -1) is
        /// treated like the first. Tu and Sp parameters, IEC101 and OSDP devices, and grouped
        /// parameters are always used; everything else is not.
        /// </summary>
        public static bool ParameterIsUse(ParameterAddress parameter, List<ParameterAddress> parametersList)
        {
            if (parameter.ParameterType == ParameterTypeEnum.TsOprosa)
            {
                var list = parametersList.Where((p) => p.ParameterType == ParameterTypeEnum.TsOprosa).ToList();
                if (list.IndexOf(parameter) > 0)
                {
                    return true;
                }
                else
                {
                    return !parameter.ParentDevice.DisableTsOprosa;
                }
            }
            else if (parameter.ParameterType == ParameterTypeEnum.Tu)
            {
                return true;
            }
            else if (parameter.ParameterType == ParameterTypeEnum.Sp)
            {
                return true;
            }
            else if (parameter.ParentDevice.Type == (int)TypePollingDeviceEnum.Iec101Ied)
            {
                return true;
            }
            else if (parameter.ParentDevice.Type == TypePollingDeviceEnum.Osdp)
            {
                return true;
            }
            else if (parameter.Group != null)
            {
                return true;
            }
            return false; // групповых парамтеров
        }

        public static bool ParameterCoeffAvailable(Encm3V5ViewModel viewModel, ParameterAddress Parameter)
        {
            // The checks run in order and the first failing one decides. Groups?.First() throws if
            // Groups is an empty list, while a null Groups gives null, which never equals the
            // non-null Group.
            if (Parameter.ParameterType != ParameterTypeEnum.Ti)
            {
                return false;
            }
            if (Parameter.Group == null)
            {
                return false;
            }
            // The first group in Groups gets no coefficient.
            if (Parameter.Group == Parameter.Groups?.First())
            {
                return false;
            }
            // The coefficient is offered only for float groups or groups converted to float.
            if (!Parameter.Group.IsFloat && !Parameter.Group.ConvertToFloat)
            {
                return false;
            }
            return true;
        }

        public static bool ParameterSpSettingsAvailable(Encm3V5ViewModel viewModel)
        {
            var version = viewModel.deviceInfo.version;
            // Firmware 10, whatever micro and subver are.
            if (version.ver_proshivka >= 10)
            {
                return true;
            }
            return false;
        }



        #endregion

        #region "ПЭ400"

        public static bool AvrAvailabilityForDevice(Encm3V5ViewModel viewModel)
        {
            // True when at least one device of type Avr exists; ChannelEnableAvrAvailability
            // applies the same test.
            if (viewModel.Devices.ListDevices.Where((d) => d.Type == TypePollingDeviceEnum.Avr).ToList().Count > 0)
            {
                return true;
            }
            return false;
        }

        public static Visibility AvrVisibility(Encm3V5ViewModel viewModel)
        {
            if (AvrAvailabilityForDevice(viewModel))
            {
                return Visibility.Visible;
            }
            return Visibility.Collapsed;
        }

        #endregion

        #region "Сетевые настройки"

        public static bool NetWork_Nat_IsSupport(Encm3V5ViewModel viewModel)
        {
            var version = viewModel.deviceInfo.version;
            // Threshold 15.1.11.
            if (IsVersionNewer(version, 1, 11, 15))
            {
                return true;
            }
            return false;
        }

        public static bool NetWork_UdpSnmp_IsSupport(Encm3V5ViewModel viewModel)
        {
            var version = viewModel.deviceInfo.version;
            // Threshold 18.1.16.
            if (IsVersionNewer(version, 1, 16, 18))
            {
                return true;
            }
            return false;
        }

        public static bool SocketStateEnabled(EnumDescriptor protocol)
        {
            // A null protocol leaves the socket state enabled; only RS-TCP pass-through disables
            // it.
            if (protocol != null)
            {
                if (protocol.SeqIndex == (int)ProtocolAdaptChannelEnum.AdaptTcpMode)
                {
                    return false;
                }
            }
            return true;
        }
        #endregion

        #region "SNMP"

        public static bool SnmpTrapsAvailabilityForDevice(Encm3V5ViewModel viewModel)
        {
            var version = viewModel.deviceInfo.version;
            // Firmware 5, whatever micro and subver are.
            if (version.ver_proshivka >= 5)
            {
                return true;
            }
            return false;
        }

        public static Visibility SnmpTrapsVisibility(Encm3V5ViewModel viewModel)
        {
            if (SnmpTrapsAvailabilityForDevice(viewModel))
            {
                return Visibility.Visible;
            }
            return Visibility.Collapsed;
        }

        #endregion

        #region "SMS"

        public static bool SmsAvailabilityForDevice(Encm3V5ViewModel viewModel)
        {
            var version = viewModel.deviceInfo.version;
            // Firmware 13, the same threshold at which GetListChannelProtocol starts offering SMS.
            if (version.ver_proshivka >= 13)
            {
                return true;
            }
            return false;
        }

        public static Visibility SmsVisibility(Encm3V5ViewModel viewModel)
        {
            if (SmsAvailabilityForDevice(viewModel))
            {
                return Visibility.Visible;
            }
            return Visibility.Collapsed;
        }

        public static bool SmsSettingIsAvailable(Encm3V5ViewModel viewModel)
        {
            // True when at least one channel uses SMS. A channel with no protocol is skipped,
            // because the lifted comparison is false for it.
            if (viewModel.ChannelsSetting.Channels.Count(x => x.Protocol?.SeqIndex == (int)ProtocolAdaptChannelEnum.Sms) >= 1)
            {
                return true;
            }
            return false;
        }
        #endregion

        #region "Сотовая связь"

        /// <summary>
        /// Dual SIM needs firmware from 14.1.10 and a GSM module in [5300, 6000) or &gt;= 6100, for
        /// example 5500 or 6200. Modules 6000..6099 and lower values give 1. With no hardware
        /// information, 2 is assumed.
        /// </summary>
        public static byte Modem_GetSimCount(Encm3V5ViewModel viewModel)
        {
            var version = viewModel.deviceInfo.version;
            // This three-clause test is the same as IsVersionNewer(version, 1, 10, 14), threshold
            // 14.1.10.
            if ((version.ver_proshivka > 14) ||
                ((version.ver_proshivka == 14) && (version.ver_microprogramms > 1)) ||
                ((version.ver_proshivka == 14) && (version.ver_microprogramms == 1) && (version.subver_microprogramms >= 10)))
            {
                // Hardware data comes from devInfo.hw, not from deviceInfo.
                if (viewModel.devInfo.hw == null)
                {
                    return 2;
                }
                // Worked boundaries: GsmHw 5300 and 5999 give 2, 6000 and 6099 give 1, 6100 gives
                // 2, and 5299 gives 1.
                if ((viewModel.devInfo.hw.GsmHw >= 5300) &&
                    (viewModel.devInfo.hw.GsmHw < 6000))
                {
                    return 2;
                }
                if (viewModel.devInfo.hw.GsmHw >= 6100)
                {
                    return 2;
                }
            }
            return 1;
        }


        public static bool Modem_BaseSim_IsSupportSettings(Encm3V5ViewModel viewModel)
        {
            var version = viewModel.deviceInfo.version;
            // The same 14.1.10 threshold as Modem_GetSimCount.
            if ((version.ver_proshivka > 14) ||
                ((version.ver_proshivka == 14) && (version.ver_microprogramms > 1)) ||
                ((version.ver_proshivka == 14) && (version.ver_microprogramms == 1) && (version.subver_microprogramms >= 10)))
            {
                return true;
            }
            return false;
        }

        public static bool Modem_BaseSim_IsSupportHw(Encm3V5ViewModel viewModel)
        {
            // Modem_GetSimCount contains the 14.1.10 test too, so below that firmware this
            // hardware check is also false.
            if (Modem_GetSimCount(viewModel) > 1)
            {
                return true;
            }
            return false;
        }

        public static bool Modem_BaseSimAvailable(Encm3V5ViewModel viewModel)
        {
            // Both the firmware test and the dual-SIM hardware test must pass.
            if (!Modem_BaseSim_IsSupportSettings(viewModel))
            {
                return false;
            }
            if (!Modem_BaseSim_IsSupportHw(viewModel))
            {
                return false;
            }
            return true;
        }

        public static bool Modem_InternetAttemptCount_IsSupportSettings(Encm3V5ViewModel viewModel)
        {
            var version = viewModel.deviceInfo.version;
            // Threshold 14.1.10 again, this time via IsVersionNewer.
            if (IsVersionNewer(version, 1, 10, 14))
            {
                return true;
            }
            return false;
        }

        public static bool Modem_InternetAttemptCount_IsSupportHw(Encm3V5ViewModel viewModel)
        {
            if (Modem_GetSimCount(viewModel) > 1)
            {
                return true;
            }
            return false;
        }

        public static bool Modem_InternetAttemptCountAvailable(Encm3V5ViewModel viewModel)
        {
            // Needs both firmware support and dual-SIM hardware; below 14.1.10 the first test
            // already fails.
            if (!Modem_InternetAttemptCount_IsSupportSettings(viewModel))
            {
                return false;
            }
            if (!Modem_InternetAttemptCount_IsSupportHw(viewModel))
            {
                return false;
            }
            return true;
        }


        public static bool Modem_InternetAttemptTimeout_IsSupportSettings(Encm3V5ViewModel viewModel)
        {
            var version = viewModel.deviceInfo.version;
            if (IsVersionNewer(version, 1, 10, 14))
            {
                return true;
            }
            return false;
        }

        public static bool Modem_InternetAttemptTimeout_IsSupportHw(Encm3V5ViewModel viewModel)
        {
            if (Modem_GetSimCount(viewModel) > 1)
            {
                return true;
            }
            return false;
        }

        public static bool Modem_InternetAttemptTimeoutAvailable(Encm3V5ViewModel viewModel)
        {
            // The same two-step rule as the attempt count: firmware 14.1.10 and a dual-SIM result
            // from Modem_GetSimCount.
            if (!Modem_InternetAttemptTimeout_IsSupportSettings(viewModel))
            {
                return false;
            }
            if (!Modem_InternetAttemptTimeout_IsSupportHw(viewModel))
            {
                return false;
            }
            return true;
        }

        public static bool Modem_TcpRetransmissionTimeout_IsSupport(Encm3V5ViewModel viewModel)
        {
            var version = viewModel.deviceInfo.version;
            // Threshold 16.1.12.
            if (IsVersionNewer(version, 1, 12, 16))
            {
                return true;
            }
            return false;
        }
        public static bool Modem_ApnAvailable(Encm3V5ViewModel viewModel)
        {
            var version = viewModel.deviceInfo.version;
            // Threshold 20.1.22.
            if (IsVersionNewer(version, 1, 22, 20))
            {
                return true;
            }


            return false;
        }

        #endregion

        #region "GPS"

        public static bool GPS_IsSimulatedGps_IsSettingsSupport(Encm3V5ViewModel viewModel)
        {
            // Reads firmwareVersion from deviceInformation, not deviceInfo.version like the other
            // checks.
            var version = viewModel.deviceInformation.firmwareVersion;
            // Threshold 14.1.11.
            if (IsVersionNewer(version, 1, 11, 14))
            {
                return true;
            }
            return false;
        }

        #endregion

        #region "Settings IEC61850"

        public static bool Iec61850_IsSupport(UInt32 deviceID)
        {
            if (deviceID == 0xF427EC35)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Arguments are (SeqIndex, Index, EnumIndex, short, long). SeqIndex and Index hold the
        /// EditionEnum value, and EnumIndex is 0 or 1. The filters compare EnumIndex with
        /// EditionEnum values, and Iec61850_CorporateProfile_IsAvailable casts EnumIndex back to
        /// EditionEnum.
        /// </summary>
        private static List<EnumDescriptor> EditionsList = new List<EnumDescriptor>()
        {
            new EnumDescriptor((int)EditionEnum.edition1_0, (int)EditionEnum.edition1_0, 0, "1", "edition 1"),
            new EnumDescriptor((int)EditionEnum.edition2_0, (int)EditionEnum.edition2_0, 1, "2.0", "edition 2.0"),

        };

        /// <summary>
        /// Edition 2.0 is listed from firmware 16; older firmware gets edition 1 only.
        /// </summary>
        public static List<EnumDescriptor> Iec61850_Editions_GetList(Encm3V5ViewModel viewModel)
        {
            var version = viewModel.deviceInfo.version;
            if (version.ver_proshivka >= 16)
            {
                return EditionsList.Where((d) => d.EnumIndex <= (int)EditionEnum.edition2_0).ToList();
            }
            else
            {
                return EditionsList.Where((d) => d.EnumIndex <= (int)EditionEnum.edition1_0).ToList();
            }
        }

        public static bool Iec61850_CorporateProfile_IsSupport(DeviceVersion version)
        {
            // Threshold 21.1.25. The method takes a DeviceVersion directly, so it can be called
            // without a view model.
            if (IsVersionNewer(version, 1, 25, 21))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The corporate profile needs both firmware from 21.1.25 and edition 2.0 selected.
        /// </summary>
        public static bool Iec61850_CorporateProfile_IsAvailable(Encm3V5ViewModel viewModel)
        {
            var version = viewModel.deviceInfo.version;
            // Casts the selected edition's EnumIndex back to EditionEnum;
            // Iec61850Model.Common.Edition must be set.
            var edition = (EditionEnum)viewModel.Iec61850Model.Common.Edition.EnumIndex;
            if (Iec61850_CorporateProfile_IsSupport(version) && edition == EditionEnum.edition2_0)
            {
                return true;
            }
            return false;
        }

        public static int Iec61850_ModelNode_ValueStringMax(Encm3V5ViewModel viewModel)
        {
            // A fixed maximum of 16 on every firmware.
            return 16;
        }

        /// <summary>
        /// The names are matched exactly and case-sensitively by
        /// Iec61850_ModelNode_IsNameUnAvailable. A null view model yields an empty list, so no node
        /// is excluded by name.
        /// </summary>
        public static List<string> Iec61850_ModelNode_NameUnAvailableList(Encm3V5ViewModel viewModel)
        {
            if (viewModel == null)
            {
                return new List<string>();
            }
            var version = viewModel.deviceInfo.version;
            // Built fresh on every call with the same names for every firmware, so a caller may
            // modify the result freely.
            var list = new List<string>
                {
                    "MltLev",
                    "blkEna",
                    "GrRef",
                    "TmAChr33",
                    "TmASt",
                    "CorCrv"
                };
            return list;
        }

        public static List<string> Iec61850_ModelNode_NameCommonUnAvailableList(Encm3V5ViewModel viewModel)
        {
            if (viewModel == null)
            {
                return new List<string>();
            }
            var version = viewModel.deviceInfo.version;
            // Names excluded for every model, checked before the other list in
            // Iec61850_ModelNode_IsNameUnAvailable.
            var list = new List<string>
                {
                    "Blk",
                    "CmdBlk",
                    "InRef1",
                    "BlkRef1",
                    "ClcExp",
                    "ClcStr",
                    "ClcMth",
                    "ClcMod",
                    "ClcIntvTyp",
                    "ClcIntvPer",
                    "NumSubIntv",
                    "ClcRfTyp",
                    "ClcRfPer",
                    "ClcSrc",
                    "ClcNxTmms",
                    "InSyn"
                };
            return list;
        }

        /// <summary>
        /// Nodes with functional constraint SG, SE or SV are never offered.
        /// </summary>
        public static bool Iec61850_ModelNode_IsFcUnAvailable(ModelNode node)
        {
            if (node.TypeFC == TypeFunctionalConstrain.SG ||
                node.TypeFC == TypeFunctionalConstrain.SE ||
                node.TypeFC == TypeFunctionalConstrain.SV)
            {
                return true;
            }
            return false;
        }

        public static bool Iec61850_ModelNode_IsNameUnAvailable(ModelNode node)
        {
            // Both lists are rebuilt on each call. If GetViewModel returns null, both are empty
            // and no node is excluded by name.
            var listCommon = Iec61850_ModelNode_NameCommonUnAvailableList(node.GetViewModel());
            if (listCommon.IndexOf(node.Name) >= 0)
            {
                return true;
            }
            var list = Iec61850_ModelNode_NameUnAvailableList(node.GetViewModel());
            if (list.IndexOf(node.Name) >= 0)
            {
                return true;
            }
            return false;
        }

        public static bool Iec61850_ModelNode_IsAvailable(ModelNode node)
        {
            // The functional-constraint test runs first, so SG, SE and SV nodes are rejected
            // without building the name lists.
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

        /// <summary>
        /// Keeps ASCII digits only; null becomes empty. For example, "a1-2" gives "12".
        /// </summary>
        public static string Iec61850_Validation_Digit(string s)
        {
            if (String.IsNullOrEmpty(s))
            {
                s = String.Empty;
            }
            // The + merges runs of non-digits into a single match, which gives the same result as
            // removing each character on its own.
            return Regex.Replace(s, "[^0-9]+", string.Empty);
        }


        /// <summary>
        /// Characters outside the allowed set, for example the tilde, the double quote and the
        /// backslash, are removed, so 'a~b' gives 'ab'. Null and empty input both become an empty
        /// string first.
        /// </summary>
        public static string Iec61850_Validation_VisibleString(string s)
        {
            if (String.IsNullOrEmpty(s))
            {
                s = String.Empty;
            }
            // Removes everything outside the listed set. Inside the class, ",-." is a range from
            // ',' to '.', and "\]" is a literal bracket. The set also includes the non-ASCII
            // characters ˋ and ‾ as written.
            return Regex.Replace(s, @"[^a-zA-Z0-9 !'#$%&'()*+,-./:;<=>?@[\]^_ˋ{|}‾]", string.Empty);
        }


        public static string Iec61850_Validation_NameVisibleString(string s)
        {
            if (String.IsNullOrEmpty(s))
            {
                s = String.Empty;
            }
            // Keeps letters, digits and underscore only. For example, "L D-1" gives "LD1".
            return Regex.Replace(s, @"[^a-zA-Z0-9_]", string.Empty);
        }

        public static string Iec61850_Validation_StartAlphaCharacter(string s)
        {
            if (String.IsNullOrEmpty(s))
            {
                s = String.Empty;
            }
            // Strips the leading run of non-letters. For example, "_12ab3" gives "ab3"; an
            // all-digit string becomes empty.
            return Regex.Replace(s, @"^[^a-zA-Z]+", string.Empty);
        }

        public static string Iec61850_Validation_StartUpperAlphaCharacter(string s)
        {
            if (String.IsNullOrEmpty(s))
            {
                s = String.Empty;
            }
            // Strips leading characters up to the first uppercase ASCII letter, so 'abC1' gives
            // 'C1', and a string with no uppercase letter becomes empty.
            return Regex.Replace(s, @"^[^A-Z]+", string.Empty);
        }

        public static string Iec61850_Validation_ApTitle(string s)
        {
            if (String.IsNullOrEmpty(s))
            {
                s = String.Empty;
            }
            // Keeps digits and commas. In .NET, \d also matches non-ASCII Unicode digits. For
            // example, "1, 3.9" gives "1,39".
            return Regex.Replace(s, "[^\\d,]", string.Empty);
        }

        public static string Iec61850_Validation_LdName(string s)
        {
            if (String.IsNullOrEmpty(s))
            {
                s = String.Empty;
            }
            // The order matters: characters are filtered first, so a leading letter that follows a
            // removed character is kept. For example, "-1 LD" gives "1LD", then "LD".
            s = Iec61850_Validation_NameVisibleString(s);
            return Iec61850_Validation_StartAlphaCharacter(s);
        }

        public static string Iec61850_Validation_LnPrefix(string s)
        {
            if (String.IsNullOrEmpty(s))
            {
                s = String.Empty;
            }
            // Same two steps as the logical-device name. Worked: '1_ab-c' gives '1_abc', then
            // 'abc'.
            s = Iec61850_Validation_NameVisibleString(s);
            return Iec61850_Validation_StartAlphaCharacter(s);
        }

        public static string Iec61850_Validation_DataObjectClassName(string s)
        {
            if (String.IsNullOrEmpty(s))
            {
                s = String.Empty;
            }
            s = Iec61850_Validation_NameVisibleString(s);
            // Data object class names must start with an uppercase letter. For example, "ab_Cd"
            // gives "Cd".
            return Iec61850_Validation_StartUpperAlphaCharacter(s);
        }

        public static string Iec61850_Validation_ObjectRefference(string s)
        {
            if (String.IsNullOrEmpty(s))
            {
                s = String.Empty;
            }
            // Object references also allow '$' and '/' as path separators.
            s = Regex.Replace(s, @"[^a-zA-Z0-9_$/]", string.Empty);
            // Then drops the leading non-letters. Worked: '1LD0/LLN0$ST.x' gives '1LD0/LLN0$STx',
            // then 'LD0/LLN0$STx'.
            return Iec61850_Validation_StartAlphaCharacter(s);
        }

        public static string Iec61850_Validation_DataInstanceID(string s)
        {
            if (String.IsNullOrEmpty(s))
            {
                s = String.Empty;
            }
            // Delegates to Iec61850_Validation_Digit, so only ASCII digits remain.
            return Iec61850_Validation_Digit(s);
        }

        public static string Iec61850_Validation_DataSetName(string s)
        {
            if (String.IsNullOrEmpty(s))
            {
                s = String.Empty;
            }
            // Data set names use the name pipeline: letters, digits and underscore only, starting
            // with a letter. For example, '2ds 1' gives 'ds1'.
            s = Iec61850_Validation_NameVisibleString(s);
            return Iec61850_Validation_StartAlphaCharacter(s);
        }

        public static string Iec61850_Validation_CBName(string s)
        {
            if (String.IsNullOrEmpty(s))
            {
                s = String.Empty;
            }
            // Control block names follow the same rule; for example, 'rcb 01' gives 'rcb01'.
            s = Iec61850_Validation_NameVisibleString(s);
            return Iec61850_Validation_StartAlphaCharacter(s);
        }

        public static string Iec61850_Validation_LogName(string s)
        {
            if (String.IsNullOrEmpty(s))
            {
                s = String.Empty;
            }
            // Log names follow it as well; for example, '_log' gives 'log'.
            s = Iec61850_Validation_NameVisibleString(s);
            return Iec61850_Validation_StartAlphaCharacter(s);
        }

        public static bool Iec61850_Report_IsBufferedIsAvailable(Encm3V5ViewModel viewModel)
        {
            var version = viewModel.deviceInfo.version;
            // Buffered reports from firmware 16, the same threshold as edition 2.0.
            if (version.ver_proshivka >= 16)
            {
                return true;
            }
            return false;
        }

        public static bool Iec61850_Client_ControlValueSettingsAvalability(Encm3V5ViewModel viewModel)
        {
            var version = viewModel.deviceInfo.version;
            // Threshold 16.1.11, shared with the time-confirmed control option.
            if (IsVersionNewer(version, 1, 11, 16))
            {
                return true;
            }
            return false;
        }

        public static bool Iec61850_Control_TimeConfirmedIsSupport(Encm3V5ViewModel viewModel)
        {
            var version = viewModel.deviceInfo.version;
            if (IsVersionNewer(version, 1, 11, 16))
            {
                return true;
            }
            return false;
        }

        public static bool Iec61850_Control_CheckPositionReachedIsSupport(Encm3V5ViewModel viewModel)
        {
            var version = viewModel.deviceInfo.version;
            // Threshold 18.1.17.
            if (IsVersionNewer(version, 1, 17, 18))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Internal nodes stay internal-only. Under MX/ST, the Mod, Beh, Sim and LocSta children
        /// are internal-only; other MX/ST nodes get Internal, Value and ValueRef. Nodes under other
        /// constraints never get ValueRef, and the listed NamPlt fields are internal-only.
        /// </summary>
        public static List<MappingValueTypeEnum> Iec61850_Mapping_Node_GetTypeList(Encm3V5ViewModel viewModel, MappingNode node)
        {
            var version = viewModel.deviceInfo.version;
            // An Internal node gets Internal only, whatever its functional constraint.
            if (node.DataType == (int)MappingValueTypeEnum.Internal)
            {
                return new List<MappingValueTypeEnum>() { MappingValueTypeEnum.Internal };
            }
            if (node.TypeFC == TypeFunctionalConstrain.MX || node.TypeFC == TypeFunctionalConstrain.ST)
            {
                // For a node without a parent each comparison is with null and fails, so the node
                // falls through to the full three-entry list.
                if ((node.ParentNode?.Name == "Mod") || (node.ParentNode?.Name == "Beh") ||
                    (node.ParentNode?.Name == "Sim") || (node.ParentNode?.Name == "LocSta"))
                {
                    return new List<MappingValueTypeEnum>() { MappingValueTypeEnum.Internal };
                }
            }
            else
            {
                // ParentNode is dereferenced without a null check in this branch, unlike the MX/ST
                // branch.
                if (node.ParentNode.Name == "NamPlt")
                {
                    if ( node.Name == "vendor" ||
                          node.Name == "swRev" ||
                          node.Name == "d" ||
                          node.Name == "configRev"||
                          node.Name == "ldNs")
                    {
                        return new List<MappingValueTypeEnum>() { MappingValueTypeEnum.Internal };
                    }
                   
                }
                // Nodes under other constraints, apart from the NamPlt exceptions, get Internal
                // and Value, never ValueRef.
                return new List<MappingValueTypeEnum>() { MappingValueTypeEnum.Internal, MappingValueTypeEnum.Value };
                
            }
           
            // MX and ST nodes outside Mod, Beh, Sim and LocSta reach this line and get all three
            // types.
            return new List<MappingValueTypeEnum>() { MappingValueTypeEnum.Internal, MappingValueTypeEnum.Value, MappingValueTypeEnum.ValueRef };
        }

        public static bool Iec61850_Mapping_Node_TsTypeIsSupport(Encm3V5ViewModel viewModel)
        {
            var version = viewModel.deviceInfo.version;
            // Threshold 18.1.17, the same one that adds the second TS entry in
            // Iec61850_Mapping_Node_GetTsTypeList.
            if (IsVersionNewer(version, 1, 17, 18))
            {
                return true;
            }
            return false;
        }

        public static List<string> Iec61850_Mapping_Node_GetTsTypeList(Encm3V5ViewModel viewModel, MappingNode node)
        {
            var version = viewModel.deviceInfo.version;
            // Single TS is always offered; double TS is added from firmware 18.1.17.
            var list = new List<string>() { "2 " + Localization.Ts };
            if (IsVersionNewer(version, 1, 17, 18))
            {
                list.Add("1 " + Localization.DoubleTs);
            }
            return list;
        }

        public static bool Iec61850_Mapping_Control_IsTwoDO(Encm3V5ViewModel viewModel)
        {
            var version = viewModel.deviceInfo.version;
            // Firmware 16, the same threshold as buffered reports and edition 2.0.
            if (version.ver_proshivka >= 16)
            {
                return true;
            }
            return false;
        }

        #endregion

    }

}
