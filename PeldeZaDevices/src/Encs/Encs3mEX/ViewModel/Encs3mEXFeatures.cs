/*
 * Supplies the Encs3mEX view model with option lists, lookups and yes/no or Visibility answers
 * that depend on the connected device's version, its LAN mode, its configured channels and its
 * polling devices. Most methods read viewModel.deviceInfo.version and test it with IsVersionNewer
 * or a plain ver_proshivka threshold. They then filter one of the private static descriptor
 * tables, or return a bool or a WPF Visibility. Port lists for polling devices are assembled by
 * GetListDeviceInterfacePort from separate UART, UDP, GOOSE, channel and TCP builders, several of
 * which overwrite the Index of the descriptors they collect. Nothing is cached, so every call
 * recomputes from the current view model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Media;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel
{
    /// <summary>
    /// All members are static and the descriptor tables are shared by every caller. An Index or
    /// description written onto a table entry by one method stays on that entry for every later
    /// lookup on the same table.
    /// </summary>
    public static class Encs3mEXFeatures
    {
        #region Основное

        /// <summary>
        /// Проверить что данная версия устройства новее списка заданной версии
        /// </summary>
        public static bool IsVersionNewer(DeviceVersion version, uint ver_microprogramms, uint subver_microprogramms, uint ver_proshivka)
        {
            // Compares ver_proshivka first and looks at the micro-program pair only when it is
            // equal, so the argument order (micro, sub, proshivka) is the reverse of the
            // comparison order; thresholds in the comments below are written in argument order.
            // Equality counts as newer. Example with (1, 9, 15): 16 with micro 0.0 passes at once,
            // 15 with 2.0 passes on ver_microprogramms, 15 with 1.9 passes on the >= test, and 15
            // with 1.8 or 14 with 9.9 fail.
            if (version.ver_proshivka > ver_proshivka)
                return true;
            // Only an equal ver_proshivka reaches the micro-program comparison; a lower one falls
            // through to false.
            if (version.ver_proshivka == ver_proshivka)
            {
                if (version.ver_microprogramms > ver_microprogramms)
                    return true;
                if (version.ver_microprogramms == ver_microprogramms && version.subver_microprogramms >= subver_microprogramms)
                    return true;
            }
            return false;
        }
        #endregion

        #region Для Device
        /// <summary>
        /// Список опросных устройств
        /// </summary>
        private static List<PollingDeviceDescriptor> ListPollingDevices = new List<PollingDeviceDescriptor>()
        {
            new PollingDeviceDescriptor(0, TypePollingDeviceEnum.Iec101Ied, "IEC101/IEC104"),
            new PollingDeviceDescriptor(21, TypePollingDeviceEnum.Iec103Ied, "IEC103"),
            new PollingDeviceDescriptor(13, TypePollingDeviceEnum.ModbusIed, Properties.Localization.ModbusLegacyDevice),
            new PollingDeviceDescriptor(28, TypePollingDeviceEnum.ModbusNew, "Modbus"),
            new PollingDeviceDescriptor(16, TypePollingDeviceEnum.Goose, "IEC61850 GOOSE"),
            new PollingDeviceDescriptor(4, TypePollingDeviceEnum.Mercury, Properties.Localization.Mercury230),
            new PollingDeviceDescriptor(35, TypePollingDeviceEnum.Set3, "СЭТ-4ТМ.03"),
            new PollingDeviceDescriptor(5, TypePollingDeviceEnum.Set, Properties.Localization.Set4Tm03),
            new PollingDeviceDescriptor(14, TypePollingDeviceEnum.A1800, "A1800"),
            new PollingDeviceDescriptor(20, TypePollingDeviceEnum.GrandElectro, "CC-301"),
            new PollingDeviceDescriptor(22, TypePollingDeviceEnum.Sirius, Properties.Localization.SiriusDevice),
            new PollingDeviceDescriptor(18, TypePollingDeviceEnum.Bzp01, Properties.Localization.Bzp01),
            new PollingDeviceDescriptor(17, TypePollingDeviceEnum.Bzp0203, Properties.Localization.Bzp02_03),
            new PollingDeviceDescriptor(23, TypePollingDeviceEnum.Sepam, Properties.Localization.SEPAM),
            new PollingDeviceDescriptor(24, TypePollingDeviceEnum.Bmrz, Properties.Localization.BMRZ),
            new PollingDeviceDescriptor(19, TypePollingDeviceEnum.AbbEkip, "ABB Emax/Tmax"),
            new PollingDeviceDescriptor(6, TypePollingDeviceEnum.Aet, Properties.Localization.Aet),
            new PollingDeviceDescriptor(11, TypePollingDeviceEnum.Enip, $"{Properties.OEM.Enip2} (FT3)"),
            new PollingDeviceDescriptor(12, TypePollingDeviceEnum.Enmv, $"{Properties.OEM.Enmv1} (FT3)"),
            new PollingDeviceDescriptor(1, TypePollingDeviceEnum.Ipc3, Properties.Localization.Pc6806_03),
            new PollingDeviceDescriptor(2, TypePollingDeviceEnum.Ipc17, Properties.Localization.Pc6806_07),
            new PollingDeviceDescriptor(10, TypePollingDeviceEnum.Ms1201, Properties.Localization.Ms1201),
            new PollingDeviceDescriptor(3, TypePollingDeviceEnum.Ms1202, Properties.Localization.Ms1202),
            new PollingDeviceDescriptor(8, TypePollingDeviceEnum.Ms1210, Properties.Localization.Ms1210),
            new PollingDeviceDescriptor(7, TypePollingDeviceEnum.Ms1218, Properties.Localization.Ms1218),
            new PollingDeviceDescriptor(9, TypePollingDeviceEnum.Ms1220, Properties.Localization.Ms1220),
            new PollingDeviceDescriptor(25, TypePollingDeviceEnum.SumInternal, Properties.Localization.SumInternal),
            new PollingDeviceDescriptor(26, TypePollingDeviceEnum.LogicDO, Properties.Localization.Device_AutoDO),
            new PollingDeviceDescriptor(27, TypePollingDeviceEnum.Iec61850, "IEC61850 MMS"),
            new PollingDeviceDescriptor(29, TypePollingDeviceEnum.Snmp, "SNMP"),
            new PollingDeviceDescriptor(30, TypePollingDeviceEnum.Spodes, "СПОДЭС"),
            new PollingDeviceDescriptor(31, TypePollingDeviceEnum.BuuCheaz, Properties.Localization.BuuCheaz),
            new PollingDeviceDescriptor(32, TypePollingDeviceEnum.SpaBus, "SPA-Bus"),
            new PollingDeviceDescriptor(33, TypePollingDeviceEnum.Mirtek, Properties.Localization.Device_Mirtek),
            new PollingDeviceDescriptor(34, TypePollingDeviceEnum.KeyDO, Properties.Localization.Device_KeyDO),
            new PollingDeviceDescriptor(36, TypePollingDeviceEnum.Dnp3, "DNP3"),
        };

        /// <summary>
        /// Tests from the newest threshold down and returns on the first match, so branch order
        /// matters: an older check placed above a newer one would cap newer devices at the older
        /// list. Each branch keeps the entries whose leading number (TypeIndex) is at or below a
        /// cap, in table order rather than numeric order. Example: ver_proshivka 11 with micro 1.7
        /// fails (1, 8, 11) and lands on the &gt;= 11 branch, so entries up to 31 appear and
        /// SPA-Bus (32) does not.
        /// </summary>
        public static List<PollingDeviceDescriptor> GetListPollingDevices(Encs3mEXViewModel viewModel)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            // Entries up to 36 include DNP3; the same (1, 9, 15) threshold enables
            // Device_Dnp3_IsSupportSettings.
            if (IsVersionNewer(version, 1, 9, 15))
                return ListPollingDevices.Where(d => d.TypeIndex <= 36).ToList();
            if (IsVersionNewer(version, 1, 9, 14))
                return ListPollingDevices.Where(d => d.TypeIndex <= 35).ToList();
            if (IsVersionNewer(version, 1, 9, 13))
                return ListPollingDevices.Where(d => d.TypeIndex <= 34).ToList();
            // Entry 33 is Mirtek; entries 34 (KeyDO) and 35 (СЭТ-4ТМ.03) need the two newer
            // thresholds above.
            if (IsVersionNewer(version, 1, 9, 11))
                return ListPollingDevices.Where(d => d.TypeIndex <= 33).ToList();
            if (IsVersionNewer(version, 1, 8, 11))
                return ListPollingDevices.Where(d => d.TypeIndex <= 32).ToList();
            // From here down only ver_proshivka is checked, so micro-program numbers play no part
            // below the (1, 8, 11) threshold.
            if (version.ver_proshivka >= 11)
                return ListPollingDevices.Where(d => d.TypeIndex <= 31).ToList();
            if (version.ver_proshivka >= 9)
                return ListPollingDevices.Where(d => d.TypeIndex <= 29).ToList();
            if (version.ver_proshivka >= 8)
                return ListPollingDevices.Where(d => d.TypeIndex <= 28).ToList();
            if (version.ver_proshivka >= 4)
                return ListPollingDevices.Where(d => d.TypeIndex <= 27).ToList();
            // Anything below ver_proshivka 4, including 0, gets entries up to 24, the last of
            // which is BMRZ.
            return ListPollingDevices.Where(d => d.TypeIndex <= 24).ToList();
        }

        /// <summary>
        /// Looks the description up by enum value. First throws InvalidOperationException for a
        /// type with no table entry, such as Avr, which CreateDevice handles but the table does not
        /// list.
        /// </summary>
        public static string GetPollingDeviceDescription(TypePollingDeviceEnum type)
        {
            return ListPollingDevices.Where(d => d.Type == type).First().Description;
        }

        /// <summary>
        /// Maps each polling type to a new Device subclass bound to the view model; every call
        /// builds a fresh instance. Aet and AbbEkip are created with a fixed model, AET400 and
        /// EMAX2. Avr is handled here although GetListPollingDevices never offers it.
        /// </summary>
        public static Device CreateDevice(TypePollingDeviceEnum type, Encs3mEXViewModel viewModel)
        {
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
                case TypePollingDeviceEnum.Sepam:
                    return new SepamDevice(viewModel);
                case TypePollingDeviceEnum.Bmrz:
                    return new BmrzDevice(viewModel);
                case TypePollingDeviceEnum.SumInternal:
                    return new SumInternalDevice(viewModel);
                case TypePollingDeviceEnum.LogicDO:
                    return new LogicDODevice(viewModel);
                case TypePollingDeviceEnum.Iec61850:
                    return new Iec61850Device(viewModel);
                case TypePollingDeviceEnum.ModbusNew:
                    return new ModbusNewDevice(viewModel);
                case TypePollingDeviceEnum.Snmp:
                    return new SnmpDevice(viewModel);
                case TypePollingDeviceEnum.Spodes:
                    return new SpodesDevice(viewModel);
                case TypePollingDeviceEnum.BuuCheaz:
                    return new BuuCheazDevice(viewModel);
                case TypePollingDeviceEnum.SpaBus:
                    return new SpaBusDevice(viewModel);
                case TypePollingDeviceEnum.Mirtek:
                    return new MirtekDevice(viewModel);
                case TypePollingDeviceEnum.KeyDO:
                    return new KeyDODevice(viewModel);
                case TypePollingDeviceEnum.Set3:
                    return new Set3Device(viewModel);
                case TypePollingDeviceEnum.Dnp3:
                    return new Dnp3Device(viewModel);
                // Any enum value not listed above, including an out-of-range cast, becomes an
                // IEC101 device instead of raising an error.
                default:
                    return new Iec101Device(viewModel);
            }
        }
        #endregion

        #region Для ПараметроАдреса
        /// <summary>
        /// Список видов типов кадров
        /// </summary>
        private static List<EnumDescriptor> ListGroupTypes = new List<EnumDescriptor>() {
                new EnumDescriptor(0, 0, 0, Properties.Localization.M_SP, Properties.Localization.SinglePointInformation),
                new EnumDescriptor(1, 0, 1, Properties.Localization.M_DP, Properties.Localization.DoublePointInformation),
                new EnumDescriptor(2, 1, 2, Properties.Localization.M_ST, Properties.Localization.StepPositionInformation),
                new EnumDescriptor(3, 2, 3, Properties.Localization.M_ME, Properties.Localization.M_ME_Description),
                new EnumDescriptor(4, 3, 4, Properties.Localization.M_IT, Properties.Localization.M_IT_Description),
                new EnumDescriptor(5, 3, 5, Properties.Localization.M_BO, Properties.Localization.DiscreteInformationBitstring32),
        };

        /// <summary>
        /// Returns the shared table itself, so a caller that adds to or edits the result changes it
        /// for every later lookup.
        /// </summary>
        public static List<EnumDescriptor> GetListGroupTypes()
        {
            return ListGroupTypes;
        }

        /// <summary>
        /// Matches on EnumIndex, which is unique in the table (0 to 5), and returns null when
        /// nothing matches.
        /// </summary>
        public static EnumDescriptor GetGroupType(GroupTypeEnum type)
        {
            List<EnumDescriptor> desciptors = GetListGroupTypes()?.Where(d => d.EnumIndex == (byte)type).ToList();
            if (desciptors.Count <= 0)
                return null;
            return desciptors.First();
        }

        /// <summary>
        /// Resolves a raw group descriptor by Index, where some entries share an Index: Index 0
        /// covers M_SP and M_DP, Index 3 covers M_IT and M_BO. For Ts the use_2bit_TC flag picks
        /// between the two Index 0 entries. Otherwise the first matching entry in table order wins,
        /// so Index 3 yields M_IT. Returns null when no entry has that Index.
        /// </summary>
        public static EnumDescriptor GetGroupType(Encs3mEXViewModel viewModel, Model.TGroup_descriptor group)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            List<EnumDescriptor> desciptors = GetListGroupTypes()?.Where(d => d.Index == group.type).ToList();
            if (desciptors.Count > 0)
            {
                // Example: group.type 0 with use_2bit_TC 1 returns the EnumIndex 1 entry, M_DP;
                // with 0 it returns M_SP.
                if (group.type == (byte)GroupTypeEnum.Ts)
                {
                    if (group.use_2bit_TC != 0)
                        return desciptors.Where(g => g.EnumIndex == 1).First();
                    return desciptors.Where(g => g.EnumIndex == 0).First();
                }
                // A group that stores or transmits floats is forced to the EnumIndex 3 entry,
                // M_ME, whatever entry the Index lookup found.
                if (group.type == (byte)GroupTypeEnum.ScalableSumm)
                {
                    if (group.float_ == 1)
                    {
                        desciptors = GetListGroupTypes()?.Where(d => d.EnumIndex == 3).ToList();
                        return desciptors.Where(g => g.EnumIndex == 3).First();
                    }
                    // float_ 0 together with use_float_to_transmit 1 gives the same M_ME result as
                    // float_ 1. float_ 0 without it falls through to the plain Index match.
                    if (group.float_ == 0 && group.use_float_to_transmit == 1)
                    {
                        desciptors = GetListGroupTypes()?.Where(d => d.EnumIndex == 3).ToList();
                        return desciptors.Where(g => g.EnumIndex == 3).First();
                    }
                }
                return desciptors.First();
            }
            return null;
        }

        /// <summary>
        /// Converts an enum value to its table Index; for example, the EnumIndex 3 entry gives
        /// Index 2. The lookup result is dereferenced directly, so a value with no entry throws
        /// NullReferenceException.
        /// </summary>
        public static int GetGroupTypeIndex(GroupTypeEnum type)
        {
            return GetGroupType(type).Index;
        }

        /// <summary>
        /// Список видов типов кадров
        /// </summary>
        private static List<EnumDescriptor> ListGroupTitTypes = new List<EnumDescriptor>() {
                new EnumDescriptor(0, 2, 0, "short", Properties.Localization.M_ME_ShortDesciption),
                new EnumDescriptor(1, 3, 1, "long", Properties.Localization.M_ME_LongDesciption),
                new EnumDescriptor(2, 3, 2, "float", Properties.Localization.M_ME_FloatDesciption),
        };

        /// <summary>
        /// Returns the shared short/long/float table itself.
        /// </summary>
        public static List<EnumDescriptor> GetListGroupTitTypes()
        {
            return ListGroupTitTypes;
        }

        /// <summary>
        /// EnumIndex 0 is short, 1 long and 2 float. Any other value gives null.
        /// </summary>
        public static EnumDescriptor GetGroupTitType(GroupTitTypeEnum type)
        {
            List<EnumDescriptor> desciptors = GetListGroupTitTypes()?.Where(d => d.EnumIndex == (byte)type).ToList();
            if (desciptors.Count <= 0)
                return null;
            return desciptors.First();
        }

        /// <summary>
        /// float_ alone decides the float case: 1 returns the float entry regardless of group.type.
        /// Otherwise the float entry is removed and the rest are matched by Index against
        /// group.type, where short has Index 2 and long Index 3. A non-float group whose type is
        /// neither 2 nor 3 leaves an empty list, and First throws InvalidOperationException.
        /// </summary>
        public static EnumDescriptor GetGroupTitType(Encs3mEXViewModel viewModel, Model.TGroup_descriptor group)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            List<EnumDescriptor> desciptors = GetListGroupTitTypes();
            if(group.float_ == 1)
                desciptors = desciptors?.Where(d => d.EnumIndex == 2).ToList();
            else
                desciptors = desciptors?.Where(d => d.EnumIndex != 2).ToList();
            if (desciptors.Count > 0)
            {
                if (group.float_ == 1)
                    return desciptors.First();
                desciptors = desciptors?.Where(d => d.Index == group.type).ToList();
                return desciptors.First();
            }
            return null;
        }
        #endregion

        #region KadrType
        /// <summary>
        /// Список видов типов кадров
        /// </summary>
        private static List<KadrTypeDescriptor> ListKadrTypes = new List<KadrTypeDescriptor>() {
                new KadrTypeDescriptor(KadrTypeEnum.Kadr1,  GroupTypeEnum.Ts, 1, Properties.Localization.Iec104SinglePointInformation),
                new KadrTypeDescriptor(KadrTypeEnum.Kadr3,  GroupTypeEnum.DoubleTs, 3, Properties.Localization.Iec104DoublePointInformation),
                new KadrTypeDescriptor(KadrTypeEnum.Kadr5,  GroupTypeEnum.DiscreteInformation, 5, Properties.Localization.Iec104StepPositionInformation),
                new KadrTypeDescriptor(KadrTypeEnum.Kadr7,  GroupTypeEnum.Bitstring32, 7, Properties.Localization.Iec104BitstringOf32Bit),
                new KadrTypeDescriptor(KadrTypeEnum.Kadr9,  GroupTypeEnum.ScalableSumm, 9, Properties.Localization.Iec104MeasuredValueNormalizedValue),
                new KadrTypeDescriptor(KadrTypeEnum.Kadr11, GroupTypeEnum.ScalableSumm, 11, Properties.Localization.Iec104MeasuredValueScaledValue),
                new KadrTypeDescriptor(KadrTypeEnum.Kadr13, GroupTypeEnum.ScalableSumm, 13, Properties.Localization.Iec104MeasuredValueShortFloatingPointValue),
                new KadrTypeDescriptor(KadrTypeEnum.Kadr15, GroupTypeEnum.IntegrSumm, 15, Properties.Localization.Iec104IntegratedTotals),
                new KadrTypeDescriptor(KadrTypeEnum.Kadr30, GroupTypeEnum.Ts, 30, Properties.Localization.Iec104SinglePointInformationWithTimeTagCP56Time2a),
                new KadrTypeDescriptor(KadrTypeEnum.Kadr31, GroupTypeEnum.DoubleTs, 31, Properties.Localization.Iec104DoublePointInformationWithTimeTagCP56Time2a),
                new KadrTypeDescriptor(KadrTypeEnum.Kadr32, GroupTypeEnum.DiscreteInformation, 32, Properties.Localization.Iec104StepPositionInformationWithTimeTagCP56Time2a),
                new KadrTypeDescriptor(KadrTypeEnum.Kadr33, GroupTypeEnum.Bitstring32, 33, Properties.Localization.Iec104BitstringOf32BitWithTimeTagCP56Time2a),
                new KadrTypeDescriptor(KadrTypeEnum.Kadr34, GroupTypeEnum.ScalableSumm, 34, Properties.Localization.Iec104MeasuredValueNormalizedValueWithTimeTagCP56Time2a),
                new KadrTypeDescriptor(KadrTypeEnum.Kadr35, GroupTypeEnum.ScalableSumm, 35, Properties.Localization.Iec104MeasuredValueScaledValueWithTimeTagCP56Time2a),
                new KadrTypeDescriptor(KadrTypeEnum.Kadr36, GroupTypeEnum.ScalableSumm, 36, Properties.Localization.Iec104MeasuredValueShortFloatingPointValueWithTimeTagCP56Time2a),
                new KadrTypeDescriptor(KadrTypeEnum.Kadr37, GroupTypeEnum.IntegrSumm, 37, Properties.Localization.Iec104IntegratedTotalsWithTimeTagCP56Time2a),
        };

        /// <summary>
        /// Returns the shared frame-type table itself.
        /// </summary>
        public static List<KadrTypeDescriptor> GetListKadrTypes()
        {
            return ListKadrTypes;
        }

        /// <summary>
        /// Frame types offered to the adaptive algorithm. Ts groups get only the time-tagged
        /// single-point frame Kadr30, and DoubleTs only Kadr31. ScalableSumm groups with long or
        /// float TitType get only the short floating-point pair, Kadr13 and Kadr36. Any other group
        /// gets every frame whose GroupType equals its EnumIndex, so a ScalableSumm group with
        /// short TitType gets 9, 11, 13, 34, 35 and 36.
        /// </summary>
        public static List<KadrTypeDescriptor> GetListKadrTypesAdaptive(Encs3mEXViewModel viewModel, Group group)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            if(group.GroupType.EnumIndex == (int)GroupTypeEnum.Ts)
                return ListKadrTypes.Where(k => k.Type == KadrTypeEnum.Kadr30).ToList();
            if(group.GroupType.EnumIndex == (int)GroupTypeEnum.DoubleTs)
                return ListKadrTypes.Where(k => k.Type == KadrTypeEnum.Kadr31).ToList();
            if (group.GroupType.EnumIndex == (int)GroupTypeEnum.ScalableSumm)
            {
                if(group.TitType.EnumIndex == (int)GroupTitTypeEnum.tit_long || group.TitType.EnumIndex == (int)GroupTitTypeEnum.tit_float)
                    return ListKadrTypes.Where(k => k.Type == KadrTypeEnum.Kadr13 || k.Type == KadrTypeEnum.Kadr36).ToList();
            }
            // The fallback compares the enum value of each frame's GroupType with the group's
            // EnumIndex, so the two numberings have to stay aligned.
            return ListKadrTypes.Where(k => (int)k.GroupType == group.GroupType.EnumIndex).ToList();
        }

        /// <summary>
        /// Same as the adaptive choice minus the Ts and DoubleTs overrides. A Ts group here gets
        /// both Kadr1 and Kadr30, and a DoubleTs group both Kadr3 and Kadr31.
        /// </summary>
        public static List<KadrTypeDescriptor> GetListKadrTypesPeriodic(Encs3mEXViewModel viewModel, Group group)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            if (group.GroupType.EnumIndex == (int)GroupTypeEnum.ScalableSumm)
            {
                if (group.TitType.EnumIndex == (int)GroupTitTypeEnum.tit_long || group.TitType.EnumIndex == (int)GroupTitTypeEnum.tit_float)
                    return ListKadrTypes.Where(k => k.Type == KadrTypeEnum.Kadr13 || k.Type == KadrTypeEnum.Kadr36).ToList();
            }
            return ListKadrTypes.Where(k => (int)k.GroupType == group.GroupType.EnumIndex).ToList();
        }

        /// <summary>
        /// Single- and double-point groups are limited to the frames without time tag, Kadr1 and
        /// Kadr3, the opposite of the adaptive choice. The ScalableSumm rule and the GroupType
        /// fallback are as in the other frame-list methods.
        /// </summary>
        public static List<KadrTypeDescriptor> GetListKadrTypesBackGround(Encs3mEXViewModel viewModel, Group group)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            if (group.GroupType.EnumIndex == (int)GroupTypeEnum.Ts)
                return ListKadrTypes.Where(k => k.Type == KadrTypeEnum.Kadr1).ToList();
            if (group.GroupType.EnumIndex == (int)GroupTypeEnum.DoubleTs)
                return ListKadrTypes.Where(k => k.Type == KadrTypeEnum.Kadr3).ToList();
            if (group.GroupType.EnumIndex == (int)GroupTypeEnum.ScalableSumm)
            {
                if (group.TitType.EnumIndex == (int)GroupTitTypeEnum.tit_long || group.TitType.EnumIndex == (int)GroupTitTypeEnum.tit_float)
                    return ListKadrTypes.Where(k => k.Type == KadrTypeEnum.Kadr13 || k.Type == KadrTypeEnum.Kadr36).ToList();
            }
            return ListKadrTypes.Where(k => (int)k.GroupType == group.GroupType.EnumIndex).ToList();
        }

        /// <summary>
        /// Gives exactly the same result as GetListKadrTypesBackGround for every group type.
        /// </summary>
        public static List<KadrTypeDescriptor> GetListKadrTypesCommand100(Encs3mEXViewModel viewModel, Group group)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            if (group.GroupType.EnumIndex == (int)GroupTypeEnum.Ts)
                return ListKadrTypes.Where(k => k.Type == KadrTypeEnum.Kadr1).ToList();
            if (group.GroupType.EnumIndex == (int)GroupTypeEnum.DoubleTs)
                return ListKadrTypes.Where(k => k.Type == KadrTypeEnum.Kadr3).ToList();
            if (group.GroupType.EnumIndex == (int)GroupTypeEnum.ScalableSumm)
            {
                if (group.TitType.EnumIndex == (int)GroupTitTypeEnum.tit_long || group.TitType.EnumIndex == (int)GroupTitTypeEnum.tit_float)
                    return ListKadrTypes.Where(k => k.Type == KadrTypeEnum.Kadr13 || k.Type == KadrTypeEnum.Kadr36).ToList();
            }
            return ListKadrTypes.Where(k => (int)k.GroupType == group.GroupType.EnumIndex).ToList();
        }

        /// <summary>
        /// Gives exactly the same result as GetListKadrTypesPeriodic for every group type.
        /// </summary>
        public static List<KadrTypeDescriptor> GetListKadrTypesCommand101(Encs3mEXViewModel viewModel, Group group)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            if (group.GroupType.EnumIndex == (int)GroupTypeEnum.ScalableSumm)
            {
                if (group.TitType.EnumIndex == (int)GroupTitTypeEnum.tit_long || group.TitType.EnumIndex == (int)GroupTitTypeEnum.tit_float)
                    return ListKadrTypes.Where(k => k.Type == KadrTypeEnum.Kadr13 || k.Type == KadrTypeEnum.Kadr36).ToList();
            }
            return ListKadrTypes.Where(k => (int)k.GroupType == group.GroupType.EnumIndex).ToList();
        }

        /// <summary>
        /// Matches the byte against each entry's numeric type ID held in ShortDescription, such as
        /// 13 or 36. An unknown ID such as 2 returns the first table entry, Kadr1, instead of null,
        /// so callers always receive a descriptor.
        /// </summary>
        public static KadrTypeDescriptor GetKadrType(byte type)
        {
            List<KadrTypeDescriptor> desciptors = GetListKadrTypes().Where(k => k.ShortDescription == type).ToList();
            if (desciptors.Count <= 0)
                return GetListKadrTypes().First();
            return desciptors.First();
        }
        #endregion

        #region Channel

        /// <summary>
        /// Список видов интерфейсов каналов
        /// </summary>
        private static List<EnumDescriptor> ListChannelInterface = new List<EnumDescriptor>() {
                new EnumDescriptor(0, 0, 0, "TCP/IP", "TCP/IP"),
                new EnumDescriptor(1, 1, 1, "UART", "UART"),
        };

        /// <summary>
        /// Порт не выбран
        /// </summary>
        private static List<EnumDescriptor> ListEmptyPort = new List<EnumDescriptor>() {
                new EnumDescriptor(0, 0, 2, "-", "-"),
        };

        /// <summary>
        /// Returns a new list holding the TCP/IP (Index 0) and UART (Index 1) entries. Editing the
        /// list leaves the table alone, but the entries themselves are the shared objects.
        /// </summary>
        public static List<EnumDescriptor> GetListChannelInterface(Encs3mEXViewModel viewModel, byte index)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            return ListChannelInterface.Where(u =>  u.Index == 0
                                                 || u.Index == 1).ToList();
        }

        /// <summary>
        /// Resolves a stored interface code to its entry. Codes other than 0 and 1 fall back to the
        /// first entry, TCP/IP; for example, 1 gives UART and 7 gives TCP/IP.
        /// </summary>
        public static EnumDescriptor GetChannelInterface(Encs3mEXViewModel viewModel, byte index, byte uartInterface)
        {
            List<EnumDescriptor> descriptors = GetListChannelInterface(viewModel, index).Where(k => k.Index == uartInterface).ToList();
            if (descriptors.Count <= 0)
                return GetListChannelInterface(viewModel, index).First();
            return descriptors.First();
        }

        /// <summary>
        /// Takes the first NetWork_Lan_Count entries of the view model's Ethernet ports, so the
        /// choice follows the LAN mode. LanMode 2 on ver_proshivka 6 or later gives three ports;
        /// ver_proshivka 1 gives one.
        /// </summary>
        public static List<EnumDescriptor> GetListEthernetPort(Encs3mEXViewModel viewModel)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            List<EnumDescriptor> descriptor = new List<EnumDescriptor>();
            descriptor.AddRange(viewModel.NetWorkLans.ListEthernetPort.Take(NetWork_Lan_Count(viewModel)));
            return descriptor;
        }

        /// <summary>
        /// Builds the same selection as GetListEthernetPort from the same ListEthernetPort source.
        /// </summary>
        public static List<EnumDescriptor> GetListTcpEthernetPort(Encs3mEXViewModel viewModel)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            List<EnumDescriptor> descriptor = new List<EnumDescriptor>();
            descriptor.AddRange(viewModel.NetWorkLans?.ListEthernetPort.Take(NetWork_Lan_Count(viewModel)));
            return descriptor;
        }

        /// <summary>
        /// Takes as many UDP port descriptors as there are active LANs.
        /// </summary>
        public static List<EnumDescriptor> GetListUdpEthernetPort(Encs3mEXViewModel viewModel)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            List<EnumDescriptor> descriptor = new List<EnumDescriptor>();
            descriptor.AddRange(viewModel.NetWorkLans?.ListUdpPort.Take(NetWork_Lan_Count(viewModel)));
            return descriptor;
        }

        /// <summary>
        /// Список видов UART интерфейсов
        /// </summary>
        private static List<EnumDescriptor> ListUartPort = new List<EnumDescriptor>(){
           new EnumDescriptor(00, 0 + 1, 1, "COM-1", "COM-1"),
           new EnumDescriptor(01, 1 + 1, 1, "COM-2", "COM-2"),
           new EnumDescriptor(02, 2 + 1, 1, "COM-3", "COM-3"),
           new EnumDescriptor(03, 3 + 1, 1, "COM-4", "COM-4"),
           new EnumDescriptor(04, 4 + 1, 1, "COM-5", "COM-5"),
           new EnumDescriptor(05, 5 + 1, 1, "COM-6", "COM-6"),
           new EnumDescriptor(08, 6 + 1, 1, "COM-7", "COM-7"),
           new EnumDescriptor(09, 7 + 1, 1, "COM-8", "COM-8"),
           new EnumDescriptor(06, 8 + 1, 1, "COM-9", "COM-9"),
           new EnumDescriptor(07, 9 + 1, 1, "COM-10", "COM-10"),
           new EnumDescriptor(0xA, 10 + 1, 1, $"TCP port-1", $"TCP port-1"),
           new EnumDescriptor(0xB, 11 + 1, 1, $"TCP port-2", $"TCP port-2"),
           new EnumDescriptor(0xC, 12 + 1, 1, $"TCP port-3", $"TCP port-3"),
           new EnumDescriptor(0xD, 13 + 1, 1, $"TCP port-4", $"TCP port-4"),
        };

        /// <summary>
        /// Список видов USB интерфейсов
        /// </summary>
        private static List<EnumDescriptor> ListUsbPort = new List<EnumDescriptor>(){
           new EnumDescriptor(0, 11, 1, "USB", "USB"),
        };

        /// <summary>
        /// From (1, 10, 16) the list grows from 10 entries (COM-1 to COM-10, Index 1 to 10) to 14
        /// by adding the four TCP port entries (Index 11 to 14). The same threshold moves the first
        /// UDP, GOOSE and USB index from 11 to 15 below, right after the last UART Index.
        /// </summary>
        public static List<EnumDescriptor> GetSupportUart(Encs3mEXViewModel viewModel)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            if (IsVersionNewer(version, 1, 10, 16))
                return ListUartPort.Take(14).ToList();
            return ListUartPort.Take(10).ToList();
        }

        /// <summary>
        /// Offers serial ports only for the protocols listed; any other protocol gets an empty
        /// list. Each candidate is then kept only if the view model has a matching async port that
        /// is available or virtual. With no AsyncPorts object every candidate is dropped.
        /// </summary>
        public static List<EnumDescriptor> GetDeviceSupportUartInterfacePort(Encs3mEXViewModel viewModel, TypePollingProtocolEnum protocol)
        {
            List<EnumDescriptor> descriptor = new List<EnumDescriptor>();
            DeviceVersion version = viewModel.deviceInfo.version;
            // только подходящий протокол
            if (protocol == TypePollingProtocolEnum.IEC101 ||
                protocol == TypePollingProtocolEnum.IEC103 ||
                protocol == TypePollingProtocolEnum.FT3 ||
                protocol == TypePollingProtocolEnum.MODBUS ||
                protocol == TypePollingProtocolEnum.A1800 ||
                protocol == TypePollingProtocolEnum.Spodes ||
                protocol == TypePollingProtocolEnum.SPABus ||
                protocol == TypePollingProtocolEnum.Mirtek ||
                protocol == TypePollingProtocolEnum.DNP3)
            {
                descriptor.AddRange(GetSupportUart(viewModel));
            }

            return descriptor.Where(u =>
            {
                if (viewModel.AsyncPorts == null)
                    return false;
                // The async port is looked up one below the descriptor Index, so COM-3 (Index 3)
                // pairs with async port 2 and COM-1 with port 0.
                return viewModel.AsyncPorts.ListAsyncPorts.Where(x => x.Index == u.Index - 1 && (x.PortAvailability || x.IsVirtual)).Count() > 0;
            }).ToList();
        }

        /// <summary>
        /// Only IEC101 and SNMP devices get UDP ports. The descriptors taken from ListUdpPort are
        /// renumbered in place to follow the UART range. With two active LANs they become 11 and 12
        /// before (1, 10, 16), or 15 and 16 from it. The objects belong to NetWorkLans, so they
        /// keep the new Index after the call.
        /// </summary>
        public static List<EnumDescriptor> GetDeviceSupportUdpInterfacePort(Encs3mEXViewModel viewModel, TypePollingProtocolEnum protocol)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            List<EnumDescriptor> descriptor = new List<EnumDescriptor>();
            int startId = 11;
            // только подходящий протокол
            if (protocol == TypePollingProtocolEnum.IEC101 || protocol == TypePollingProtocolEnum.SNMP)
            {
                if (IsVersionNewer(version, 1, 10, 16))
                    startId = 15;
                descriptor.AddRange(viewModel.NetWorkLans.ListUdpPort.Take(NetWork_Lan_Count(viewModel)));
                for (int i = 0; i < descriptor.Count; i++)
                {
                    descriptor[i].Index = (byte)(startId+i);
                }
            }
            return descriptor;
        }

        /// <summary>
        /// Only GOOSE devices get ports here. ver_proshivka 2 and later offers one per active LAN,
        /// older versions only the first GOOSE port. As with UDP, the shared descriptors are
        /// renumbered in place from 11, or from 15 at (1, 10, 16). The GOOSE and UDP lists can
        /// carry the same Index values, but GetListDeviceInterfacePort never combines them because
        /// each is tied to a different protocol.
        /// </summary>
        public static List<EnumDescriptor> GetDeviceSupportGooseInterfacePort(Encs3mEXViewModel viewModel, TypePollingProtocolEnum protocol)
        {
            List<EnumDescriptor> descriptor = new List<EnumDescriptor>();
            DeviceVersion version = viewModel.deviceInfo.version;
            byte index = 11;
            if (IsVersionNewer(version, 1, 10, 16))
                index = 15;
            // только подходящий протокол
            if (protocol == TypePollingProtocolEnum.GOOSE)
            {
                if (version.ver_proshivka >= 2)
                {
                    descriptor.AddRange(viewModel.NetWorkLans?.ListGoosePort.Take(NetWork_Lan_Count(viewModel)));
                }
                else
                {
                    descriptor.AddRange(viewModel.NetWorkLans?.ListGoosePort.Take(1));
                }

                for (int i = 0; i < descriptor.Count; i++)
                {
                    descriptor[i].Index = (byte)(index + i);
                }
            }
            return descriptor;
        }

        /// <summary>
        /// Only below ver_proshivka 2 can a device poll through a configured TCP channel. IEC101
        /// devices see TCP channels (Interface.EnumIndex 0) with protocol SeqIndex 3, which is
        /// IEC104 Master in the channel protocol table. MODBUS devices see SeqIndex 4, Modbus TCP
        /// Master. Newer versions get an empty list.
        /// </summary>
        public static List<EnumDescriptor> GetDeviceSupportChannelInterfacePort(Encs3mEXViewModel viewModel, TypePollingProtocolEnum protocol)
        {
            List<EnumDescriptor> descriptor = new List<EnumDescriptor>();
            DeviceVersion version = viewModel.deviceInfo.version;
            if (version.ver_proshivka < 2)
            {
                byte index = 16;
                // проход по всем каналам
                if (protocol == TypePollingProtocolEnum.IEC101)
                {
                    // Channel i is paired with ListChannelPort[i], so more than 16 channels would
                    // make the indexer throw ArgumentOutOfRangeException. The table entry is
                    // rewritten in place: Index becomes 16 + i and both descriptions become the
                    // channel name, so the third channel gives Index 18. The static entry keeps
                    // that name afterwards.
                    for (int i = 0; i < viewModel?.ChannelsSetting?.Channels.Count; i++)
                    {
                        Channel channel = viewModel?.ChannelsSetting?.Channels[i];
                        EnumDescriptor descriptie = ListChannelPort[i];
                        if (channel.Interface?.EnumIndex == 0 && channel.Protocol?.SeqIndex == 3)
                        {
                            descriptie.Index = (byte)(index + i);
                            descriptie.ShortDescription = channel.Name;
                            descriptie.Description = channel.Name;
                            descriptor.Add(descriptie);
                        }
                    }
                }
                else if (protocol == TypePollingProtocolEnum.MODBUS)
                {
                    // проход по всем каналам
                    for (int i = 0; i < viewModel?.ChannelsSetting?.Channels.Count; i++)
                    {
                        // Same pairing and in-place rewrite as the IEC101 branch; only the
                        // protocol SeqIndex tested differs.
                        Channel channel = viewModel?.ChannelsSetting?.Channels[i];
                        EnumDescriptor descriptie = ListChannelPort[i];
                        if (channel.Interface?.EnumIndex == 0 && channel.Protocol?.SeqIndex == 4)
                        {
                            descriptie.Index = (byte)(index + i);
                            descriptie.ShortDescription = channel.Name;
                            descriptie.Description = channel.Name;
                            descriptor.Add(descriptie);
                        }
                    }
                }
            }
            return descriptor;
        }

        /// <summary>
        /// Offers TCP socket ports only to IEC101, Modbus, new Modbus, IEC61850 and SPODES devices,
        /// one per active LAN. The class test uses whatever device the caller passes, which
        /// GetListDeviceInterfacePort has already swapped for the reserve device when reserving.
        /// The first Index comes from Encs3mEXConstants for the device's ver_proshivka, and the
        /// shared descriptors are renumbered upward from it in place.
        /// </summary>
        public static List<EnumDescriptor> GetDeviceSupportTcpSocketInterfacePort(Encs3mEXViewModel viewModel, Device device)
        {
            List<EnumDescriptor> descriptor = new List<EnumDescriptor>();
            DeviceVersion version = viewModel.deviceInfo.version;
            if (device is Iec101Device || device is ModbusDevice || device is ModbusNewDevice || device is Iec61850Device || device is SpodesDevice)
            {
                byte startId = Model.Encs3mEXConstants.DeviceTcpPortStartIndex((Model.Encs3mEXVersion)version.ver_proshivka);
                descriptor.AddRange(viewModel.NetWorkLans?.ListTcpPort.Take(NetWork_Lan_Count(viewModel)));
                for (int i = 0; i < descriptor.Count; i++)
                {
                    descriptor[i].Index = (byte)(startId + i);
                }
            }
            return descriptor;
        }

        /// <summary>
        /// Builds the full port choice for a polling device. The "-" entry (Index 0, EnumIndex 2)
        /// always comes first, then UART, UDP, GOOSE, channel and TCP ports in that order. Each
        /// builder returns nothing for protocols it does not serve. IEC101 can draw on UART, UDP,
        /// channel and TCP builders, so the order sets where each group appears.
        /// </summary>
        public static List<EnumDescriptor> GetListDeviceInterfacePort(Encs3mEXViewModel viewModel, Device device)
        {
            List<EnumDescriptor> descriptor = new List<EnumDescriptor>();
            DeviceVersion version = viewModel.deviceInfo.version;
            // порт не выбран
            descriptor.AddRange(ListEmptyPort);
            // When IsReserving is set, every check that follows, including the class test in the
            // TCP builder, uses device.ReserveDevice instead.
            if (device.IsReserving)
                device = device.ReserveDevice;
            // Protocol 0 yields only the "-" entry.
            if (device.Protocol == 0)
                return descriptor;
            descriptor.AddRange(GetDeviceSupportUartInterfacePort(viewModel, device.Protocol));
            descriptor.AddRange(GetDeviceSupportUdpInterfacePort(viewModel, device.Protocol));
            descriptor.AddRange(GetDeviceSupportGooseInterfacePort(viewModel, device.Protocol));
            descriptor.AddRange(GetDeviceSupportChannelInterfacePort(viewModel, device.Protocol));
            descriptor.AddRange(GetDeviceSupportTcpSocketInterfacePort(viewModel, device));
            return descriptor;
        }

        /// <summary>
        /// Returns the single USB entry, rewritten in place to Index 11, or 15 from (1, 10, 16).
        /// ChannelIsEnabled tests this same index to disable a channel.
        /// </summary>
        public static List<EnumDescriptor> GetListChannelUsbInterfacePort(Encs3mEXViewModel viewModel)
        {
            List<EnumDescriptor> descriptor = new List<EnumDescriptor>();
            DeviceVersion version = viewModel.deviceInfo.version;
            byte index = 11;
            if (IsVersionNewer(version, 1, 10, 16))
                index = 15;
            descriptor.AddRange(ListUsbPort);
            for (int i = 0; i < descriptor.Count; i++)
            {
                descriptor[i].Index = (byte)(index + i);
            }
            return descriptor;
        }

        /// <summary>
        /// Список видов каналов
        /// </summary>
        private static List<EnumDescriptor> ListChannelPort = new List<EnumDescriptor>() {
           new EnumDescriptor(00, 16, 0, $"{Properties.Localization.Channel}-01", $"{Properties.Localization.Channel}-01"),
           new EnumDescriptor(01, 17, 0, $"{Properties.Localization.Channel}-02", $"{Properties.Localization.Channel}-02"),
           new EnumDescriptor(02, 18, 0, $"{Properties.Localization.Channel}-03", $"{Properties.Localization.Channel}-03"),
           new EnumDescriptor(03, 19, 0, $"{Properties.Localization.Channel}-04", $"{Properties.Localization.Channel}-04"),
           new EnumDescriptor(04, 20, 0, $"{Properties.Localization.Channel}-05", $"{Properties.Localization.Channel}-05"),
           new EnumDescriptor(05, 21, 0, $"{Properties.Localization.Channel}-06", $"{Properties.Localization.Channel}-06"),
           new EnumDescriptor(06, 22, 0, $"{Properties.Localization.Channel}-07", $"{Properties.Localization.Channel}-07"),
           new EnumDescriptor(07, 23, 0, $"{Properties.Localization.Channel}-08", $"{Properties.Localization.Channel}-08"),
           new EnumDescriptor(08, 24, 0, $"{Properties.Localization.Channel}-09", $"{Properties.Localization.Channel}-09"),
           new EnumDescriptor(09, 25, 0, $"{Properties.Localization.Channel}-10", $"{Properties.Localization.Channel}-10"),
           new EnumDescriptor(10, 26, 0, $"{Properties.Localization.Channel}-11", $"{Properties.Localization.Channel}-11"),
           new EnumDescriptor(11, 27, 0, $"{Properties.Localization.Channel}-12", $"{Properties.Localization.Channel}-12"),
           new EnumDescriptor(12, 28, 0, $"{Properties.Localization.Channel}-13", $"{Properties.Localization.Channel}-13"),
           new EnumDescriptor(13, 29, 0, $"{Properties.Localization.Channel}-14", $"{Properties.Localization.Channel}-14"),
           new EnumDescriptor(14, 30, 0, $"{Properties.Localization.Channel}-15", $"{Properties.Localization.Channel}-15"),
           new EnumDescriptor(15, 31, 0, $"{Properties.Localization.Channel}-16", $"{Properties.Localization.Channel}-16"),
        };

        /// <summary>
        /// Collects every port a channel could use and keeps those whose EnumIndex matches the
        /// interface. The candidates are the Ethernet ports per active LAN, the ten COM entries
        /// whose SeqIndex is below 10, then USB. A UART interface (EnumIndex 1) therefore gets
        /// COM-1 to COM-10 and USB. The four TCP port entries are never offered to channels because
        /// their SeqIndex is 10 to 13. The USB step also rewrites that entry's Index.
        /// </summary>
        public static List<EnumDescriptor> GetListChannelInterfacePort(Encs3mEXViewModel viewModel, byte index, EnumDescriptor uartInterface)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            List<EnumDescriptor> descriptor = new List<EnumDescriptor>();
            descriptor.AddRange(GetListEthernetPort(viewModel));
            descriptor.AddRange(ListUartPort.Where(x => x.SeqIndex < 10));
            descriptor.AddRange(GetListChannelUsbInterfacePort(viewModel));
            return descriptor.Where(u => u.EnumIndex == uartInterface.EnumIndex).ToList();
        }

        /// <summary>
        /// Finds the port with the stored Index in that list, else returns the list's first entry.
        /// If the interface matches no port at all, First throws InvalidOperationException.
        /// </summary>
        public static EnumDescriptor GetChannelInterfacePort(Encs3mEXViewModel viewModel, byte index, EnumDescriptor uartInterface)
        {
            List<EnumDescriptor> descriptors = GetListChannelInterfacePort(viewModel, index, uartInterface).Where(k => k.Index == index).ToList();
            if (descriptors.Count <= 0)
                return GetListChannelInterfacePort(viewModel, index, uartInterface).First();
            return descriptors.First();
        }

        /// <summary>
        /// Список видов протоколов
        /// </summary>
        private static List<EnumDescriptor> ListChannelProtocol = new List<EnumDescriptor>() {
           new EnumDescriptor(00, 0 * 10 + 0, 0, "IEC104", "IEC104"),
           new EnumDescriptor(01, 0 * 10 + 1, 0, "Modbus TCP", "Modbus TCP"),
           new EnumDescriptor(02, 0 * 10 + 2, 0, "RS-TCP", Properties.Localization.ThroughMode),
           new EnumDescriptor(05, 0 * 10 + 3, 0, "IEC61850 (MMS)", "IEC61850 (MMS)"),
           new EnumDescriptor(03, 0 * 10 + 3, 0, "IEC104 Master", "IEC104 Master"),
           new EnumDescriptor(06, 0 * 10 + 4, 0, "RS-TCP Modbus", "RS-TCP Modbus"),
           new EnumDescriptor(04, 0 * 10 + 4, 0, "Modbus TCP Master", "Modbus TCP Master"),
           new EnumDescriptor(05, 0 * 10 + 5, 0, "IEC61850 (MMS)", "IEC61850 (MMS)"),
           new EnumDescriptor(00, 0, 1, "IEC101", "IEC101"),
           new EnumDescriptor(01, 1, 1, "Modbus RTU", "Modbus RTU"),
        };

        /// <summary>
        /// Builds the protocol choice by SeqIndex, then keeps those whose EnumIndex equals the
        /// interface's, because a SeqIndex can hold both a TCP and a UART variant (SeqIndex 0 holds
        /// IEC104 and IEC101). From (1, 9, 15), TCP gets IEC104, Modbus TCP, RS-TCP, RS-TCP Modbus
        /// and IEC61850 (MMS), and UART gets IEC101 and Modbus RTU. ver_proshivka 2 onward drops
        /// RS-TCP Modbus. Below 2, IEC104 Master and Modbus TCP Master are added.
        /// </summary>
        public static List<EnumDescriptor> GetListChannelProtocol(Encs3mEXViewModel viewModel, EnumDescriptor channelInterface)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            List<EnumDescriptor> descriptor = new List<EnumDescriptor>();
            if (IsVersionNewer(version, 1, 9, 15))
            {
                descriptor.AddRange(ListChannelProtocol.Where(p => p.SeqIndex == 0));
                descriptor.AddRange(ListChannelProtocol.Where(p => p.SeqIndex == 1));
                descriptor.AddRange(ListChannelProtocol.Where(p => p.SeqIndex == 2));
                descriptor.AddRange(ListChannelProtocol.Where(p => p.SeqIndex == 6));
                // SeqIndex 5 holds two IEC61850 (MMS) entries, with Index 3 and Index 5. The Index
                // filter picks the code the device version stores: 3 for ver_proshivka 2 onward, 5
                // below it.
                descriptor.AddRange(ListChannelProtocol.Where(p => p.SeqIndex == 5 && p.Index == 3));
            }
            else if (version.ver_proshivka >= 2)
            {
                descriptor.AddRange(ListChannelProtocol.Where(p => p.SeqIndex == 0));
                descriptor.AddRange(ListChannelProtocol.Where(p => p.SeqIndex == 1));
                descriptor.AddRange(ListChannelProtocol.Where(p => p.SeqIndex == 2));
                descriptor.AddRange(ListChannelProtocol.Where(p => p.SeqIndex == 5 && p.Index == 3));
            }
            else
            {
                descriptor.AddRange(ListChannelProtocol.Where(p => p.SeqIndex == 0));
                descriptor.AddRange(ListChannelProtocol.Where(p => p.SeqIndex == 1));
                descriptor.AddRange(ListChannelProtocol.Where(p => p.SeqIndex == 2));
                descriptor.AddRange(ListChannelProtocol.Where(p => p.SeqIndex == 3));
                descriptor.AddRange(ListChannelProtocol.Where(p => p.SeqIndex == 4));
                descriptor.AddRange(ListChannelProtocol.Where(p => p.SeqIndex == 5 && p.Index == 5));
            }
            return descriptor.Where(p => p.EnumIndex == channelInterface.EnumIndex).ToList();
        }

        /// <summary>
        /// Resolves a stored protocol code by Index within the interface's list. An unknown code
        /// returns the first entry, IEC104 for TCP or IEC101 for UART. Example: on old versions TCP
        /// code 5 is IEC61850 (MMS), but on (1, 9, 15) code 5 is absent and resolves to IEC104.
        /// </summary>
        public static EnumDescriptor GetChannelProtocol(Encs3mEXViewModel viewModel, byte index, EnumDescriptor channelInterface)
        {
            List<EnumDescriptor> channelProtocols = GetListChannelProtocol(viewModel, channelInterface).Where(k => k.Index == index).ToList();
            if (channelProtocols.Count <= 0)
                return GetListChannelProtocol(viewModel, channelInterface).First();
            return channelProtocols.First();
        }
        #endregion

        #region GooseSubscriber

        /// <summary>
        /// Список видов вычисляемых параметров получателя GOOSE сообщений
        /// </summary>
        private static List<EnumDescriptor> ListGooseSubscriberIdExternalParameters = new List<EnumDescriptor>() {
           new EnumDescriptor(0, 0, 0, "StVal,q,t", Properties.Localization.StValQTParametersIndexInDatSet),
           new EnumDescriptor(1, 1, 1, "SPS/SPC", Properties.Localization.SpsSpcParameterIndexInDatSet),
           new EnumDescriptor(2, 2, 2, "DPS/DPC", Properties.Localization.DpsDpcParameterIndexInDatSet),
           new EnumDescriptor(3, 3, 3, "f,q,t", Properties.Localization.FQTParametersIndexInDatSet),
           new EnumDescriptor(4, 4, 4, "i,q,t", Properties.Localization.IQTParametersIndexInDatSet),
        };

        /// <summary>
        /// Returns the shared table of five subscriber parameter layouts.
        /// </summary>
        public static List<EnumDescriptor> GetListGooseSubscriberIdExternalParameters()
        {
            return ListGooseSubscriberIdExternalParameters;
        }

        /// <summary>
        /// The three layouts used for discrete inputs, EnumIndex 0 to 2.
        /// GetListGooseSubscriberIdExternalAI returns the other two.
        /// </summary>
        public static List<EnumDescriptor> GetListGooseSubscriberIdExternalDI()
        {
            List<EnumDescriptor> descriptors = new List<EnumDescriptor>();
            descriptors.AddRange(ListGooseSubscriberIdExternalParameters.Where(e => e.EnumIndex == 0));
            descriptors.AddRange(ListGooseSubscriberIdExternalParameters.Where(e => e.EnumIndex == 1));
            descriptors.AddRange(ListGooseSubscriberIdExternalParameters.Where(e => e.EnumIndex == 2));
            return descriptors;
        }

        /// <summary>
        /// EnumIndex 3 and 4, the f,q,t and i,q,t layouts.
        /// </summary>
        public static List<EnumDescriptor> GetListGooseSubscriberIdExternalAI()
        {
            List<EnumDescriptor> descriptors = new List<EnumDescriptor>();
            descriptors.AddRange(ListGooseSubscriberIdExternalParameters.Where(e => e.EnumIndex == 3));
            descriptors.AddRange(ListGooseSubscriberIdExternalParameters.Where(e => e.EnumIndex == 4));
            return descriptors;
        }

        public static EnumDescriptor GetGooseSubscriberIdExternalParameter(byte type)
        {
            // First throws InvalidOperationException for a type above 4, since no entry carries
            // that EnumIndex.
            return GetListGooseSubscriberIdExternalParameters().Where(d => d.EnumIndex == type).First();
        }
        #endregion

        #region PararemeterTypes

        /// <summary>
        /// Список видов параметров
        /// </summary>
        private static List<EnumDescriptor> ListParameterTypeAll = new List<EnumDescriptor>() {
           new EnumDescriptor(0, 0, 5, Properties.Localization.All, Properties.Localization.AllParameters),
        };

        /// <summary>
        /// Список видов параметров
        /// </summary>
        private static List<EnumDescriptor> ListParameterType = new List<EnumDescriptor>() {
           new EnumDescriptor(0, 0, 0, Properties.Localization.Ts, Properties.Localization.Telesignal),
           new EnumDescriptor(1, 1, 4, Properties.Localization.TsState, Properties.Localization.PollTelesignal),
           new EnumDescriptor(2, 2, 1, Properties.Localization.Ti, Properties.Localization.Measurements),
           new EnumDescriptor(3, 3, 2, Properties.Localization.Tu, Properties.Localization.Telecontrol),
           new EnumDescriptor(4, 4, 3, "SP", Properties.Localization.SetPoint),
        };

        /// <summary>
        /// Puts the "All" entry in front of the five parameter types and renumbers Index 0 to 5 in
        /// that order on the shared descriptor objects, so the table entries keep the new Index
        /// after the call. The result is All 0, Ts 1, TsState 2, Ti 3, Tu 4 and SP 5. EnumIndex is
        /// left alone, and GetParameterType matches on it.
        /// </summary>
        public static List<EnumDescriptor> GetListParameterType()
        {
            List<EnumDescriptor> descriptors = new List<EnumDescriptor>();
            descriptors.AddRange(ListParameterTypeAll);
            descriptors.AddRange(ListParameterType);
            byte i = 0;
            foreach(EnumDescriptor desciptor in descriptors)
            {
                desciptor.Index = i++;
            }
            return descriptors;
        }

        /// <summary>
        /// Looks up by EnumIndex; for example, 1 gives Ti and 5 gives All. Each call rebuilds and
        /// renumbers the list first. Values above 5 make First throw InvalidOperationException.
        /// </summary>
        public static EnumDescriptor GetParameterType(byte type)
        {
            return GetListParameterType().Where(d => d.EnumIndex == type).First();
        }
        #endregion

        #region Groups

        /// <summary>
        /// Список вариантов уставок алгоритма
        /// </summary>
        private static List<EnumDescriptor> ListAlgoritmBaseSets = new List<EnumDescriptor>() {
                new EnumDescriptor(0, 0, 0, Properties.Localization.Dis, Properties.Localization.Disable),
                new EnumDescriptor(1, 1, 1, Properties.Localization.En, Properties.Localization.Enable),
        };

        /// <summary>
        /// Список вариантов уставок алгоритма
        /// </summary>
        private static List<EnumDescriptor> ListAlgoritmSets = new List<EnumDescriptor>() {
                new EnumDescriptor(0, 0, 0, Properties.Localization.Dis, Properties.Localization.Disable),
                new EnumDescriptor(1, 1, 1, $"{Properties.Localization.Set} 1", $"{Properties.Localization.Set} 1"),
                new EnumDescriptor(2, 2, 2, $"{Properties.Localization.Set} 2", $"{Properties.Localization.Set} 2"),
        };

        /// <summary>
        /// Algorithm value 0 and Periodic get the three-option list: disabled, set 1 and set 2.
        /// Background, Command100 and every other algorithm get only disabled and enabled. Both are
        /// the shared tables, not copies.
        /// </summary>
        public static List<EnumDescriptor> GetListAlgoritmSets(Encs3mEXViewModel viewModel, GroupsTypeAlgoritmsEnum algoritm)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            if (algoritm == 0)
                return ListAlgoritmSets;
            if (algoritm == GroupsTypeAlgoritmsEnum.Periodic)
                return ListAlgoritmSets;
            if (algoritm == GroupsTypeAlgoritmsEnum.Background)
                return ListAlgoritmBaseSets;
            if (algoritm == GroupsTypeAlgoritmsEnum.Command100)
                return ListAlgoritmBaseSets;
            return ListAlgoritmBaseSets;
        }

        /// <summary>
        /// Adds one rule for algorithm 0: a group with IsTsOprosa gets only disabled and enabled.
        /// Every other case defers to the two-argument overload.
        /// </summary>
        public static List<EnumDescriptor> GetListAlgoritmSets(Encs3mEXViewModel viewModel, GroupsTypeAlgoritmsEnum algoritm, Group group)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            if(algoritm == 0)
            {
                if (group.IsTsOprosa)
                    return ListAlgoritmBaseSets;
                return ListAlgoritmSets;
            }
            return GetListAlgoritmSets(viewModel, algoritm);
        }

        /// <summary>
        /// Maps a set number to a theme brush from the application resources. The as-cast yields
        /// null unless the resource is a SolidColorBrush. Values above 2 get a new white brush.
        /// </summary>
        public static SolidColorBrush GetAlgoritmSetColor(byte set)
        {
            if(set == 0)
                return System.Windows.Application.Current.Resources["Theme.BackGround"] as SolidColorBrush;
            if(set == 1)
                return System.Windows.Application.Current.Resources["Theme.Color.Green"] as SolidColorBrush;
            if (set == 2)
                return System.Windows.Application.Current.Resources["Theme.Color.Yellow"] as SolidColorBrush;
            return new SolidColorBrush(System.Windows.Media.Colors.White);
        }

        /// <summary>
        /// Список вариантов уставок алгоритма
        /// </summary>
        private static List<EnumDescriptor> ListKadrTypeSets = new List<EnumDescriptor>() {
                new EnumDescriptor(0, 0, 0, $"{Properties.Localization.Set} 1", $"{Properties.Localization.Set} 1"),
                new EnumDescriptor(1, 1, 1, $"{Properties.Localization.Set} 2", $"{Properties.Localization.Set} 2"),
                new EnumDescriptor(2, 2, 2, $"{Properties.Localization.Set} 3", $"{Properties.Localization.Set} 3"),
        };

        /// <summary>
        /// Returns the shared table of three frame sets, labelled Set 1 to Set 3 but numbered 0 to
        /// 2.
        /// </summary>
        public static List<EnumDescriptor> GetListKadrTypeSets(Encs3mEXViewModel viewModel)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            return ListKadrTypeSets;
        }

        /// <summary>
        /// Colours frame sets 0, 1 and 2 green, yellow and light pink; the first two come from
        /// theme resources, and any other value gets light green. Because frame sets are numbered
        /// from 0, set 0 here gets the green that GetAlgoritmSetColor uses for algorithm set 1.
        /// </summary>
        public static SolidColorBrush GetKadrTypeSetColor(Encs3mEXViewModel viewModel, byte set)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            if (set == 0)
                return System.Windows.Application.Current.Resources["Theme.Color.Green"] as SolidColorBrush;
            if (set == 1)
                return System.Windows.Application.Current.Resources["Theme.Color.Yellow"] as SolidColorBrush;
            if (set == 2)
                return new SolidColorBrush(Colors.LightPink);
            return new SolidColorBrush(Colors.LightGreen);
        }
        #endregion

        #region AddressTable
        /// <summary>
        /// Список видов таблиц адреса
        /// </summary>
        private static List<String> ListAddressTable = new List<String>() {
           "Address RTU 1",
           "Address RTU 2",
        };

        /// <summary>
        /// Returns true for every view model. The address lists below are therefore returned in
        /// full, and the address visibility checks turn only on their other conditions.
        /// </summary>
        public static bool ListAddressTableAvailabilityForDevice(Encs3mEXViewModel viewModel)
        {
            return true;
        }

        public static List<String> GetListAddressTable(Encs3mEXViewModel viewModel)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            // Returns the shared two-entry table while availability holds, otherwise a new list
            // with only the first entry.
            if (ListAddressTableAvailabilityForDevice(viewModel))
                return ListAddressTable;
            return ListAddressTable.Take(1).ToList();
        }

        /// <summary>
        /// Visible while address tables are available for the device, collapsed otherwise.
        /// </summary>
        public static Visibility ListAddressTableVisibility(Encs3mEXViewModel viewModel)
        {
            if(!ListAddressTableAvailabilityForDevice(viewModel))
                return Visibility.Collapsed;
            return Visibility.Visible;
        }

        /// <summary>
        /// Список видов таблиц адреса
        /// </summary>
        private static List<String> ListAddressType = new List<String>() {
           Properties.Localization.GeneralAddressing,
           Properties.Localization.Modbus_FourBytes,
        };

        public static List<String> GetListAddressType(Encs3mEXViewModel viewModel)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            // Same availability rule as GetListAddressTable, applied to the addressing-type list.
            if (ListAddressTableAvailabilityForDevice(viewModel))
                return ListAddressType;
            return ListAddressType.Take(1).ToList();
        }

        /// <summary>
        /// Collapses the addressing-type choice once CurrentAddressType is above 0, i.e. when any
        /// entry after the first is selected.
        /// </summary>
        public static Visibility ListAddressTypeVisibility(Encs3mEXViewModel viewModel, ChannelsAdressing address)
        {
            if (!ListAddressTableAvailabilityForDevice(viewModel))
                return Visibility.Collapsed;
            if (address.CurrentAddressType > 0)
                return Visibility.Collapsed;
            return Visibility.Visible;
        }
        #endregion

        #region Uarts
        /// <summary>
        /// Список имен последовательных портов устройства
        /// </summary>
        public static List<String> GetListUarts(Encs3mEXViewModel viewModel, Device device)
        {
            // Position 0 is the "-" placeholder, then RS-485-1 to RS-485-8 at positions 1 to 8 and
            // RS-232-1 and RS-232-2 at 9 and 10.
            DeviceVersion version = viewModel.deviceInfo.version;
            List<String> uarts = new List<String>();
            uarts.Add("-");
            for (int i = 0; i < 8; i++)
            {
                uarts.Add($"RS-485-{i + 1}");
            }
            for (int i = 0; i < 2; i++)
            {
                uarts.Add($"RS-232-{i + 1}");
            }
            // Only a device whose Type is the enum's zero value also gets one UDP-n name per entry
            // in viewModel.UdpPorts, so two UDP ports make 13 names.
            if (device.Type == 0)
            {
                for (int i = 0; i < viewModel.UdpPorts.ListUdpPorts.Count; i++)
                {
                    uarts.Add($"UDP-{i + 1}");
                }
            }
            return uarts;
        }
        #endregion

        #region ModbusTcpDescriptors

        /// <summary>
        /// Список видов порядка перед регистрами Modbus TCP
        /// </summary>
        private static List<EnumDescriptor> ModbusDeviceDoubleRegisterOrderTiList = new List<EnumDescriptor>() {
                new EnumDescriptor(0, 0, 0, "4-3-2-1", "4-3-2-1"),
                new EnumDescriptor(1, 2, 2, "3-4-1-2", "3-4-1-2"),
                new EnumDescriptor(2, 1, 1, "2-1-4-3", "2-1-4-3"),
                new EnumDescriptor(3, 3, 3, "1-2-3-4", "1-2-3-4")
        };

        /// <summary>
        /// Список видов порядка перед регистрами Modbus TCP
        /// </summary>
        private static List<EnumDescriptor> ModbusDeviceRegisterOrderTiList = new List<EnumDescriptor>() {
                new EnumDescriptor(2, 0, 0, "2-1", "2-1"),
                new EnumDescriptor(3, 1, 1, "1-2", "1-2")
        };
        #endregion

        #region Iec101
        /// <summary>
        /// True when ver_proshivka is above 8, or equal to 8 with micro-program 1.5 or later. The
        /// next two IEC101 checks apply the same rule with their own thresholds.
        /// </summary>
        public static bool Device_Iec101_ModeIsSupport(Encs3mEXViewModel viewModel)
        {
            if (IsVersionNewer(viewModel.deviceInfo.version, 1, 5, 8))
                return true;
            return false;
        }

        /// <summary>
        /// Same (1, 5, 8) threshold as the IEC101 mode setting.
        /// </summary>
        public static bool Device_Iec101_UserProcessResetIsSupport(Encs3mEXViewModel viewModel)
        {
            if (IsVersionNewer(viewModel.deviceInfo.version, 1, 5, 8))
                return true;
            return false;
        }

        /// <summary>
        /// (1, 6, 10) threshold: ver_proshivka 10 with micro 1.5 fails, while 11 with micro 1.0
        /// passes.
        /// </summary>
        public static bool Device_Iec101_DisableGiIsSupport(Encs3mEXViewModel viewModel)
        {
            if (IsVersionNewer(viewModel.deviceInfo.version, 1, 6, 10))
                return true;
            return false;
        }
        #endregion

        #region SumInternal
        /// <summary>
        /// Both double-point checks for the internal sum device use the (1, 5, 8) threshold.
        /// </summary>
        public static bool Device_SumInternal_DI_IsSupportDouble(Encs3mEXViewModel viewModel)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            if (IsVersionNewer(version, 1, 5, 8))
                return true;
            return false;
        }

        /// <summary>
        /// Same (1, 5, 8) threshold as Device_SumInternal_DI_IsSupportDouble.
        /// </summary>
        public static bool Device_SumInternal_DI_IsSupportDoubleDi(Encs3mEXViewModel viewModel)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            if (IsVersionNewer(version, 1, 5, 8))
                return true;
            return false;
        }

        /// <summary>
        /// (1, 4, 6) threshold, the same one that widens GroupTiCoefTransformationAvailability and
        /// enables the UART stop-bit, data-bit and inter-symbol options.
        /// </summary>
        public static bool Device_SumInternalCoefficientBAvailability(Encs3mEXViewModel viewModel)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            if (IsVersionNewer(version, 1, 4, 6))
                return true;
            return false;
        }

        /// <summary>
        /// (1, 10, 15) threshold.
        /// </summary>
        public static bool Device_SumInternal_OperationTypeIsAvailable(Encs3mEXViewModel viewModel)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            if (IsVersionNewer(version, 1, 10, 15))
                return true;
            return false;
        }
        #endregion

        #region Group
        public static bool GroupTitTypeAvailability(Encs3mEXViewModel viewModel, Group group)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            // Only ScalableSumm groups have a TitType choice.
            if (group.GroupType.EnumIndex != (int)GroupTypeEnum.ScalableSumm)
                return false;
            return true;
        }

        /// <summary>
        /// From (1, 4, 6) only bitstring groups lose the transformation coefficient; older versions
        /// also exclude float and long groups. Example: a float group on ver_proshivka 5 gives
        /// false, and on ver_proshivka 7 it gives true.
        /// </summary>
        public static bool GroupTiCoefTransformationAvailability(Encs3mEXViewModel viewModel, Group group)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            if (IsVersionNewer(version, 1, 4, 6))
            {
                if (group.IsBitStr)
                    return false;
            }
            else
            {
                if (group.IsBitStr)
                    return false;
                if (group.IsFloat)
                    return false;
                if (group.IsTitLong)
                    return false;
            }
            return true;
        }

        public static bool GroupThresholdAvailability(Encs3mEXViewModel viewModel)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            // (1, 9, 12) threshold.
            if (IsVersionNewer(version, 1, 9, 12))
                return true;
            return false;
        }
        #endregion

        #region NetWork

        /// <summary>
        /// Синхронизация и Holdover поддерживается
        /// </summary>
        public static bool Synchronization_HoldoverIsSupport(Encs3mEXViewModel viewModel)
        {
            // (1, 10, 16), the same threshold that extends the UART list and moves the UDP, GOOSE
            // and USB indexes to 15.
            DeviceVersion version = viewModel.deviceInfo.version;
            if (IsVersionNewer(version, 1, 10, 16))
                return true;
            return false;
        }

        /// <summary>
        /// Резервироание настройка доступна
        /// </summary>
        public static bool Reserving_SettingAvailability(Encs3mEXViewModel viewModel)
        {
            // (1, 9, 15), the same threshold as ChannelReservingIsSupport.
            DeviceVersion version = viewModel.deviceInfo.version;
            if (IsVersionNewer(version, 1, 9, 15))
                return true;
            return false;
        }

        /// <summary>
        /// Резервироание описание таймаута ведомствнной станции
        /// </summary>
        public static bool TimeoutChannelEnabled(Encs3mEXViewModel viewModel, EnumDescriptor channelInterface, EnumDescriptor protocol, bool FarChanelMaskAnd, bool FarChanelMaskOr)
        {
            // A UART channel (EnumIndex 1) enables the timeout only when either far channel mask
            // flag is set. A TCP channel (EnumIndex 0) enables it only for protocol SeqIndex 1,
            // which is Modbus TCP in the channel protocol table. A null interface gives false, and
            // so does a null protocol on a channel not already accepted.
            if (channelInterface == null)
                return false;
            if (channelInterface.EnumIndex == 1 && (FarChanelMaskAnd || FarChanelMaskOr))
                return true;
            if (protocol == null)
                return false;
            if (channelInterface.EnumIndex == 0 && protocol.SeqIndex == 1)
                return true;
            return false;
        }

        /// <summary>
        /// Резервироание описание таймаута ведомствнной станции описание
        /// </summary>
        public static string TimeoutChannelToolTip(Encs3mEXViewModel viewModel, EnumDescriptor channelInterface, EnumDescriptor protocol)
        {
            // Chooses the tooltip to match TimeoutChannelEnabled's cases, with one difference: a
            // UART channel gets the UART text whether or not a mask flag is set. Every other case
            // gets the generic reservation timeout text.
            if (channelInterface == null)
                return Properties.Localization.ReservationTimeoutWithUnitSecToolTip;
            if (channelInterface.EnumIndex == 1)
                return Properties.Localization.UartChannelTimeout;
            if (protocol == null)
                return Properties.Localization.ReservationTimeoutWithUnitSecToolTip;
            if (channelInterface.EnumIndex == 0 && protocol.SeqIndex == 1)
                return Properties.Localization.TcpChannelTimeout;
            return Properties.Localization.ReservationTimeoutWithUnitSecToolTip;
        }

        /// <summary>
        /// Доступность сетевых интерфейсов TCP. PRP, RSTP согласно режиму
        /// </summary>
        public static bool NetWork_LanMode_AvailabilityByVersion(Encs3mEXViewModel viewModel)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            // LAN mode settings appear from ver_proshivka 2.
            if (version.ver_proshivka >= 2)
                return true;
            return false;
        }

        public static Visibility NetWork_LanModeVisibility(Encs3mEXViewModel viewModel)
        {
            // Visible exactly when NetWork_LanMode_AvailabilityByVersion is true.
            if (NetWork_LanMode_AvailabilityByVersion(viewModel))
                return Visibility.Visible;
            return Visibility.Collapsed;
        }

        /// <summary>
        /// The number of active LANs is LanMode + 1, capped by what the version supports: 3 from
        /// ver_proshivka 6, 2 from 2, and 1 below that. Example: LanMode 2 gives 3 on version 6 but
        /// 2 on version 4. The Ethernet, UDP, GOOSE and TCP port lists are cut to this count.
        /// </summary>
        public static int NetWork_Lan_Count(Encs3mEXViewModel viewModel)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            if (version.ver_proshivka >= 6)
            {
                if (viewModel.NetWorkLans.LanMode <= 2)
                    return (viewModel.NetWorkLans.LanMode + 1);
                else
                    return (3);
            }
            if (version.ver_proshivka >= 2)
            {
                if (viewModel.NetWorkLans.LanMode <= 1)
                    return (viewModel.NetWorkLans.LanMode + 1);
                else
                    return (2);
            }
            return 1;
        }

        /// <summary>
        /// Returns the cap alone, without LanMode: the same 3, 2 or 1 that NetWork_Lan_Count limits
        /// itself to.
        /// </summary>
        public static int NetWork_Lan_MaxCount(Encs3mEXViewModel viewModel)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            if (version.ver_proshivka >= 6)
            {
                    return (3);
            }
            if (version.ver_proshivka >= 2)
            {
                    return (2);
            }
            return 1;
        }

        public static bool NetWork_MainLan_AvailabilityByVersion(Encs3mEXViewModel viewModel)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            // Choosing a main LAN is possible from ver_proshivka 6, the level that allows three
            // active LANs.
            if (version.ver_proshivka >= 6)
                return true;
            return false;
        }

        public static Visibility NetWork_MainLanVisibility(Encs3mEXViewModel viewModel)
        {
            if (NetWork_MainLan_AvailabilityByVersion(viewModel))
                return Visibility.Visible;
            return Visibility.Collapsed;
        }

        /// <summary>
        /// Сырец главных интерфейсов TCP в зависимости от версии прошивки и режима работы
        /// </summary>
        public static List<string> NetWork_Lan_MainLans(Encs3mEXViewModel viewModel)
        {
            // Lists the main LAN choices. Position k of the four-entry list is the pair that
            // NetWork_Lan_Names puts first for MainLan k. LanMode 1 and 2 offer the same four
            // pairs, LanMode 0 the single "LAN", and any other mode "Unknown LAN".
            DeviceVersion version = viewModel.deviceInfo.version;
            if (viewModel.NetWorkLans.LanMode == 0)
            {
                return new List<string>()
                {
                    "LAN",
                };
            }
            else if (viewModel.NetWorkLans.LanMode == 1)
            {
                return new List<string>()
                {
                    $"LAN-1/3",
                    $"LAN-1/2",
                    $"LAN-3/4",
                    $"LAN-2/4",
                };
            }
            else if (viewModel.NetWorkLans.LanMode == 2)
            {
                return new List<string>()
                {
                    $"LAN-1/3",
                    $"LAN-1/2",
                    $"LAN-3/4",
                    $"LAN-2/4",
                };
            }
            return new List<string>()
            {
                $"Unknown LAN",
            };
        }

        /// <summary>
        /// Сырец имен интерфейсов TCP в зависимости от версии прошивки и режима работы
        /// </summary>
        public static List<String> NetWork_Lan_Names(Encs3mEXViewModel viewModel)
        {
            // Names each active LAN, main one first. In LanMode 1 the four ports form two pairs,
            // the chosen pair and its complement; MainLan 1 gives LAN-1/2 and LAN-3/4. In LanMode
            // 2 the chosen pair is followed by the two remaining single ports; MainLan 2 gives
            // LAN-3/4, LAN-1 and LAN-2. The counts 1, 2 and 3 match NetWork_Lan_Count for modes 0
            // to 2 on ver_proshivka 6 and later.
            DeviceVersion version = viewModel.deviceInfo.version;
            if (viewModel.NetWorkLans.LanMode == 0)
            {
                return new List<string>()
                {
                    "LAN",
                };
            }
            else if(viewModel.NetWorkLans.LanMode == 1)
            {
                // A MainLan outside 0 to 3 leaves the switch without a return and falls through to
                // "Unknown LAN".
                switch (viewModel.NetWorkLans.MainLan)
                {
                    case 0:
                        return new List<string>()
                        {
                            "LAN-1/3",
                            "LAN-2/4",
                        };
                    case 1:
                        return new List<string>()
                        {
                            "LAN-1/2",
                            "LAN-3/4",
                        };
                    case 2:
                        return new List<string>()
                        {
                            "LAN-3/4",
                            "LAN-1/2",
                        };
                    case 3:
                        return new List<string>()
                        {
                            "LAN-2/4",
                            "LAN-1/3",
                        };
                }
            }
            else if (viewModel.NetWorkLans.LanMode == 2)
            {
                switch (viewModel.NetWorkLans.MainLan)
                {
                    case 0:
                        return new List<string>()
                        {
                            "LAN-1/3",
                            "LAN-2",
                            "LAN-4",
                        };
                    case 1:
                        return new List<string>()
                        {
                            "LAN-1/2",
                            "LAN-4",
                            "LAN-3",
                        };
                    case 2:
                        return new List<string>()
                        {
                            "LAN-3/4",
                            "LAN-1",
                            "LAN-2",
                        };
                    case 3:
                        return new List<string>()
                        {
                            "LAN-2/4",
                            "LAN-3",
                            "LAN-1",
                        };
                }
            }
            return new List<string>()
            {
                $"Unknown LAN",
            };
        }

        /// <summary>
        /// Имена интерфейсов TCP в зависимости от версии прошивки и режима работы
        /// </summary>
        public static String NetWork_Lan_Name(Encs3mEXViewModel viewModel, int index)
        {
            // An index past the end returns the first, main name instead of throwing; index 2 in
            // LanMode 1 gives the main pair.
            DeviceVersion version = viewModel.deviceInfo.version;
            List<String> names = NetWork_Lan_Names(viewModel);
            if (index >= names.Count)
                return names.FirstOrDefault();
            return names[index];
        }

        /// <summary>
        /// Сырец имен интерфейсов RSTP в зависимости от версии прошивки и режима работы
        /// </summary>
        public static List<String> NetWork_Lan_RstpNames(Encs3mEXViewModel viewModel)
        {
            // Orders all four ports by MainLan alone, whatever the LanMode, with the chosen port
            // first; MainLan 2 gives LAN-3, LAN-1, LAN-4, LAN-2. Other MainLan values give
            // "Unknown LAN".
            DeviceVersion version = viewModel.deviceInfo.version;
            switch (viewModel.NetWorkLans.MainLan)
            {
                case 0:
                    return new List<string>()
                        {
                            "LAN-1",
                            "LAN-2",
                            "LAN-3",
                            "LAN-4",
                        };
                case 1:
                    return new List<string>()
                        {
                            "LAN-2",
                            "LAN-4",
                            "LAN-1",
                            "LAN-3",
                        };
                case 2:
                    return new List<string>()
                        {
                            "LAN-3",
                            "LAN-1",
                            "LAN-4",
                            "LAN-2",
                        };
                case 3:
                    return new List<string>()
                        {
                            "LAN-4",
                            "LAN-3",
                            "LAN-2",
                            "LAN-1",
                        };
            }
            return new List<string>()
                {
                    $"Unknown LAN",
                };
        }

        /// <summary>
        /// Имена интерфейсов RSTP в зависимости от версии прошивки и режима работы
        /// </summary>
        public static String NetWork_Lan_RstpName(Encs3mEXViewModel viewModel, int index)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            // Same past-the-end fallback to the first name as NetWork_Lan_Name.
            List<String> names = NetWork_Lan_RstpNames(viewModel);
            if (index >= names.Count)
                return names.FirstOrDefault();
            return names[index];
        }

        /// <summary>
        /// Доступность функция резервироваания
        /// </summary>
        public static bool NetWork_Reserving_AvailabilityByVersion(Encs3mEXViewModel viewModel)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            // Reserving settings appear from ver_proshivka 2.
            if (version.ver_proshivka >= 2)
                return true;
            return false;
        }

        /// <summary>
        /// Collapsed before ver_proshivka 2. With three active LANs only the first row shows the
        /// reserving choice. The other rows use Hidden rather than Collapsed, so in WPF they keep
        /// their layout space and rows stay aligned.
        /// </summary>
        public static Visibility NetWork_Reserving_Visibility(Encs3mEXViewModel viewModel, int index)
        {
            if (!NetWork_Reserving_AvailabilityByVersion(viewModel))
                return Visibility.Collapsed;
            if (NetWork_Lan_Count(viewModel) == 3 && index > 0)
                return Visibility.Hidden;
            return Visibility.Visible;
        }

        /// <summary>
        /// Доступность функция RSTP резервироваания
        /// </summary>
        public static bool NetWork_IsRstpAvailable(Encs3mEXViewModel viewModel)
        {
            // From ver_proshivka 6 RSTP is offered in every mode; older versions offer it only in
            // LanMode 0.
            DeviceVersion version = viewModel.deviceInfo.version;
            if (version.ver_proshivka >= 6)
                return true;
            if (viewModel.NetWorkLans.LanMode > 0)
                return false;
            return true;
        }

        /// <summary>
        /// Position in the list is the stored Reserving value: 0 False, 1 PRP, 2 RSTP, matching the
        /// 1 and 2 returned by NetWork_PrpEnable_Value and NetWork_RstpEnable_Value. RSTP is
        /// offered only on the first LAN (index 0), and only when NetWork_IsRstpAvailable allows
        /// it.
        /// </summary>
        public static List<String> NetWork_Reserving_List(Encs3mEXViewModel viewModel, int index)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            if (index == 0 && NetWork_IsRstpAvailable(viewModel))
            {
                return new List<string>()
                    {
                       "False", "PRP", "RSTP",
                    };
            }
            else
            {
                return new List<string>()
                    {
                        "False", "PRP",
                    };
            }
        }

        public static bool NetWork_IsPrpEnable(Encs3mEXViewModel viewModel, int index)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            // PRP is on for the LAN at index when its Reserving value is 1, the PRP position in
            // NetWork_Reserving_List.
            return Convert.ToBoolean(viewModel.NetWorkLans.ListNetWorkLans[index].Reserving == 1);
        }

        public static byte NetWork_PrpEnable_Value(Encs3mEXViewModel viewModel, int index)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            // The value stored to select PRP, equal to its position in NetWork_Reserving_List.
            return 1;
        }

        public static bool NetWork_IsRstpEnable(Encs3mEXViewModel viewModel)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            // RSTP is read from the first LAN only, the only LAN whose reserving list offers it.
            return viewModel.NetWorkLans.ListNetWorkLans[0].Reserving == 2;
        }

        public static byte NetWork_RstpEnable_Value(Encs3mEXViewModel viewModel, int index)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            // The value stored to select RSTP, equal to its position in NetWork_Reserving_List.
            return 2;
        }

        /// <summary>
        /// Настройка NAT доступна
        /// </summary>
        public static bool NetWork_Nat_IsSupport(Encs3mEXViewModel viewModel)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            // (1, 4, 8) threshold.
            if (IsVersionNewer(version, 1, 4, 8))
                return true;
            return false;
        }

        /// <summary>
        /// Настройка UdpSnmp доступна
        /// </summary>
        public static bool NetWork_UdpSnmp_IsSupport(Encs3mEXViewModel viewModel)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            // (1, 5, 10) threshold.
            if (IsVersionNewer(version, 1, 5, 10))
                return true;
            return false;
        }

        #endregion

        #region TCPChannel
        /// <summary>
        /// A UART channel whose port Index equals the USB index is reported disabled; that index is
        /// 11, or 15 from (1, 10, 16), as assigned in GetListChannelUsbInterfacePort. Every TCP
        /// channel and every other UART port is enabled.
        /// </summary>
        public static bool ChannelIsEnabled(Encs3mEXViewModel viewModel, Channel channel)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            if (channel.Interface.EnumIndex == 1)
            {
                byte index = 11;
                if (IsVersionNewer(version, 1, 10, 16))
                    index = 15;
                if (channel.InterfacePort.Index == index)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Доступность проверки время адекватности для каждого канала отдельно
        /// </summary>
        public static bool ChannelAsduAvailabilityForChannel(Encs3mEXViewModel viewModel, EnumDescriptor protocol)
        {
            // True only for protocol SeqIndex 0, the IEC104/IEC101 row of the channel protocol
            // table, on either interface. A null protocol gives false.
            DeviceVersion version = viewModel.deviceInfo.version;
            if(protocol == null)
                return false;
            if (protocol.SeqIndex == 0)
                return true;
            return false;
        }

        /// <summary>
        /// Доступность проверки время адекватности для всех каналов
        /// </summary>
        public static bool ChannelAsduAvailabilityHeader(Encs3mEXViewModel viewModel)
        {
            // True as soon as any configured channel qualifies, and false with no channels. Every
            // *Header method below uses this loop, and each *Visibility method combines the two.
            // The result is Collapsed when no channel qualifies, Visible for a qualifying channel,
            // and Hidden otherwise, so in WPF the cell keeps its space and grid columns stay
            // aligned.
            DeviceVersion version = viewModel.deviceInfo.version;
            foreach (Channel channel in viewModel.ChannelsSetting.Channels)
            {
                if (ChannelAsduAvailabilityForChannel(viewModel, channel.Protocol))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Видимость проверки время адекватности для каждого канала отдельно
        /// </summary>
        public static Visibility ChannelAsduVisibility(Encs3mEXViewModel viewModel, EnumDescriptor protocol)
        {
            // Each call rescans every channel through the header check before testing the given
            // protocol.
            DeviceVersion version = viewModel.deviceInfo.version;
            if (!ChannelAsduAvailabilityHeader(viewModel))
                return Visibility.Collapsed;
            if (ChannelAsduAvailabilityForChannel(viewModel, protocol))
                return Visibility.Visible;
            return Visibility.Hidden;
        }

        /// <summary>
        /// Видимость функций адресации и протоколов для каждого канала отдельно
        /// </summary>
        public static bool ChannelAddressAvailabilityForChannel(Encs3mEXViewModel viewModel, EnumDescriptor protocol, EnumDescriptor channelInterface)
        {
            // True only for UART channels running SeqIndex 0 (IEC101) or 1 (Modbus RTU); every TCP
            // channel gives false.
            DeviceVersion version = viewModel.deviceInfo.version;
            if (protocol == null || channelInterface == null)
                return false;
            if (channelInterface.EnumIndex == 1)
            {
                if (protocol.SeqIndex == 0)
                    return true;
                if (protocol.SeqIndex == 1)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Видимость функций адресации и протоколов для всех каналов
        /// </summary>
        public static bool ChannelAddressAvailabilityHeader(Encs3mEXViewModel viewModel)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            foreach (Channel channel in viewModel.ChannelsSetting.Channels)
            {
                if (ChannelAddressAvailabilityForChannel(viewModel, channel.Protocol, channel.Interface))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Видимость функций адресации и протоколов для каждого канала отдельно
        /// </summary>
        public static Visibility ChannelAddressVisibility(Encs3mEXViewModel viewModel, EnumDescriptor protocol, EnumDescriptor channelInterface)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            if (!ChannelAddressAvailabilityHeader(viewModel))
                return Visibility.Collapsed;
            if (ChannelAddressAvailabilityForChannel(viewModel, protocol, channelInterface))
                return Visibility.Visible;
            return Visibility.Hidden;
        }

        /// <summary>
        /// Видимость функций
        /// Время адекватности
        /// Задержка обновления состояния
        /// Разрешить передачу сообщений ТС без метки времени
        /// для каждого канала отдельно
        /// </summary>
        public static bool ChannelIec101AvailabilityForChannel(Encs3mEXViewModel viewModel, EnumDescriptor protocol, EnumDescriptor channelInterface)
        {
            // True only for IEC101, that is SeqIndex 0 on a UART interface. IEC104 shares SeqIndex
            // 0 but runs on TCP and is excluded by the interface test.
            DeviceVersion version = viewModel.deviceInfo.version;
            if (protocol == null || channelInterface == null)
                return false;
            if (protocol.SeqIndex == 0 && channelInterface.EnumIndex == 1)
                return true;
            return false;
        }

        /// <summary>
        /// Видимость функций
        /// Время адекватности
        /// Задержка обновления состояния
        /// Разрешить передачу сообщений ТС без метки времени
        /// для всех каналов
        /// </summary>
        public static bool ChannelIec101AvailabilityHeader(Encs3mEXViewModel viewModel)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            foreach (Channel channel in viewModel.ChannelsSetting.Channels)
            {
                if (ChannelIec101AvailabilityForChannel(viewModel, channel.Protocol, channel.Interface))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Видимость функций
        /// Время адекватности
        /// Задержка обновления состояния
        /// Разрешить передачу сообщений ТС без метки времени
        /// для каждого канала отдельно
        /// </summary>
        public static Visibility ChannelIec101Visibility(Encs3mEXViewModel viewModel, EnumDescriptor protocol, EnumDescriptor channelInterface)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            if (!ChannelIec101AvailabilityHeader(viewModel))
                return Visibility.Collapsed;
            if (ChannelIec101AvailabilityForChannel(viewModel, protocol, channelInterface))
                return Visibility.Visible;
            return Visibility.Hidden;
        }

        /// <summary>
        /// Видимость функций    
        /// Параметры порта 
        /// для каждого канала отдельно
        /// </summary>
        public static bool ChannelPortSettingsAvailabilityForChannel(Encs3mEXViewModel viewModel, EnumDescriptor protocol, EnumDescriptor channelInterface)
        {
            // Accepts the same pairs as ChannelAddressAvailabilityForChannel: a UART interface
            // with SeqIndex 0 or 1.
            DeviceVersion version = viewModel.deviceInfo.version;
            if (protocol == null || channelInterface == null)
                return false;
            if (protocol.SeqIndex == 1 || protocol.SeqIndex == 0)
            {
                if (channelInterface.EnumIndex == 1)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Видимость функций    
        /// Параметры порта 
        /// для всех каналов
        /// </summary>
        public static bool ChannelPortSettingsAvailabilityHeader(Encs3mEXViewModel viewModel)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            foreach (Channel channel in viewModel.ChannelsSetting.Channels)
            {
                if (ChannelPortSettingsAvailabilityForChannel(viewModel, channel.Protocol, channel.Interface))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Видимость функций    
        /// Параметры порта 
        /// для каждого канала отдельно
        /// </summary>
        public static Visibility ChannelPortSettingsVisibility(Encs3mEXViewModel viewModel, EnumDescriptor protocol, EnumDescriptor channelInterface)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            if (!ChannelPortSettingsAvailabilityHeader(viewModel))
                return Visibility.Collapsed;
            if (ChannelPortSettingsAvailabilityForChannel(viewModel, protocol, channelInterface))
                return Visibility.Visible;
            return Visibility.Hidden;
        }

        /// <summary>
        /// Видимость функции 
        /// IP адрес
        /// для каждого канала отдельно
        /// </summary>
        public static bool ChannelIpAvailabilityForChannel(Encs3mEXViewModel viewModel, EnumDescriptor protocol, EnumDescriptor channelInterface)
        {
            // Depends on the interface alone: every TCP channel (EnumIndex 0) shows the IP field,
            // whatever its protocol.
            DeviceVersion version = viewModel.deviceInfo.version;
            if (channelInterface == null)
                return false;
            if (channelInterface.EnumIndex == 0)
                return true;
            return false;
        }

        /// <summary>
        /// Видимость функции 
        /// IP адрес
        /// для всех каналов
        /// </summary>
        public static bool ChannelIpAvailabilityHeader(Encs3mEXViewModel viewModel)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            foreach (Channel channel in viewModel.ChannelsSetting.Channels)
            {
                if (ChannelIpAvailabilityForChannel(viewModel, channel.Protocol, channel.Interface))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Видимость функции    
        /// IP адрес
        /// для каждого канала отдельно
        /// </summary>
        public static Visibility ChannelIpVisibility(Encs3mEXViewModel viewModel, EnumDescriptor protocol, EnumDescriptor channelInterface)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            if (!ChannelIpAvailabilityHeader(viewModel))
                return Visibility.Collapsed;
            if (ChannelIpAvailabilityForChannel(viewModel, protocol, channelInterface))
                return Visibility.Visible;
            return Visibility.Hidden;
        }

        /// <summary>
        /// Видимость функции 
        /// Проверка активности TCP-соединения	
        /// для каждого канала отдельно
        /// </summary>
        public static bool ChannelKeepAliveAvailabilityForChannel(Encs3mEXViewModel viewModel, EnumDescriptor protocol, EnumDescriptor channelInterface)
        {
            // Adds the ver_proshivka 3 gate from ChannelKeepAliveForDevice to the TCP-interface
            // test, so on older versions no channel qualifies.
            DeviceVersion version = viewModel.deviceInfo.version;
            if (!ChannelKeepAliveForDevice(viewModel))
                return false;
            if (channelInterface == null)
                return false;
            if (channelInterface.EnumIndex == 0)
                return true;
            return false;
        }

        /// <summary>
        /// Видимость функции 
        /// Проверка активности TCP-соединения	
        /// для всех каналов
        /// </summary>
        public static bool ChannelKeepAliveAvailabilityHeader(Encs3mEXViewModel viewModel)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            foreach (Channel channel in viewModel.ChannelsSetting.Channels)
            {
                if (ChannelKeepAliveAvailabilityForChannel(viewModel, channel.Protocol, channel.Interface))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Видимость функции 
        /// Общие настройки
        /// для каждого канала отдельно
        /// </summary>
        public static bool ChannelCommonSettingsAvailability(Encs3mEXViewModel viewModel, EnumDescriptor protocol)
        {
            // False for SeqIndex 2 (RS-TCP) and 6 (RS-TCP Modbus); every other protocol, including
            // IEC61850 (MMS), shows the common settings. A null protocol gives false.
            DeviceVersion version = viewModel.deviceInfo.version;
            if (protocol == null)
                return false;
            if (protocol.SeqIndex != 2 && protocol.SeqIndex != 6)
                return true;
            return false;
        }

        /// <summary>
        /// Видимость функции 
        /// Общие настройки
        /// для всех каналов
        /// </summary>
        public static bool ChannelCommonSettingsAvailabilityHeader(Encs3mEXViewModel viewModel)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            foreach (Channel channel in viewModel.ChannelsSetting.Channels)
            {
                if (ChannelCommonSettingsAvailability(viewModel, channel.Protocol))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Видимость функции    
        /// Общие настройки
        /// для каждого канала отдельно
        /// </summary>
        public static Visibility ChannelCommonSettingsVisibility(Encs3mEXViewModel viewModel, EnumDescriptor protocol)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            if (!ChannelCommonSettingsAvailabilityHeader(viewModel))
                return Visibility.Collapsed;
            if (ChannelCommonSettingsAvailability(viewModel, protocol))
                return Visibility.Visible;
            return Visibility.Hidden;
        }

        /// <summary>
        /// Видимость функции    
        /// Запретить передавать данные из фоновой области
        /// </summary>
        public static bool ChannelDisableBackgroundQualityAvailability(Encs3mEXViewModel viewModel, EnumDescriptor protocol)
        {
            // SeqIndex 0 only, the same rule as ChannelAsduAvailabilityForChannel.
            DeviceVersion version = viewModel.deviceInfo.version;
            if (protocol == null)
                return false;
            if (protocol.SeqIndex == 0)
                return true;
            return false;
        }

        /// <summary>
        /// Видимость функции    
        /// Запретить передавать данные из фоновой области
        /// </summary>
        public static bool ChannelDisableBackgroundQualityVisibilityHeader(Encs3mEXViewModel viewModel)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            foreach (Channel channel in viewModel.ChannelsSetting.Channels)
            {
                if (ChannelDisableBackgroundQualityAvailability(viewModel, channel.Protocol))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Видимость функции    
        /// Запретить передавать данные из фоновой области
        /// </summary>
        public static Visibility ChannelDisableBackgroundQualityVisibility(Encs3mEXViewModel viewModel, EnumDescriptor protocol)
        {
            if (!ChannelDisableBackgroundQualityVisibilityHeader(viewModel))
                return Visibility.Collapsed;
            if (ChannelDisableBackgroundQualityAvailability(viewModel, protocol))
                return Visibility.Visible;
            return Visibility.Hidden;
        }

        /// <summary>
        /// Видимость функции    
        /// Резервирование
        /// </summary>
        public static bool ChannelReservingIsSupport(Encs3mEXViewModel viewModel)
        {
            // (1, 9, 15) threshold, shared with Reserving_SettingAvailability.
            DeviceVersion version = viewModel.deviceInfo.version;
            if (IsVersionNewer(version, 1, 9, 15))
                return true;
            return false;
        }

        /// <summary>
        /// Uses the same Collapsed, Visible and Hidden pattern as the other channel visibility
        /// methods, with the tests defined just below.
        /// </summary>
        public static Visibility ChannelCutTimeVisibility(Encs3mEXViewModel viewModel, EnumDescriptor protocol)
        {
            if (!ChannelCutTimeVisibilityHeader(viewModel))
                return Visibility.Collapsed;
            if (ChannelCutTimeAvailability(viewModel, protocol))
                return Visibility.Visible;
            return Visibility.Hidden;
        }

        /// <summary>
        /// Rejects SeqIndex 1, 2, 5 and 6 and a null protocol. That leaves SeqIndex 0 and, on
        /// versions below ver_proshivka 2, the master protocols 3 and 4.
        /// ChannelEnableSynhTimeAvailability, ChannelEnableProgrammingAvailability,
        /// ChannelEnableSverhadaptiveAvailability, ChannelDisableBackgroundAvailability and
        /// ChannelEnableCompressTxAlgoritmAvailability apply exactly the same rule.
        /// </summary>
        public static bool ChannelCutTimeAvailability(Encs3mEXViewModel viewModel, EnumDescriptor protocol)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            if (protocol == null)
                return false;
            if(protocol.SeqIndex == 1)
                return false;
            if(protocol.SeqIndex == 2)
                return false;
            if(protocol.SeqIndex == 6)
                return false;
            if(protocol.SeqIndex == 5)
                return false;
            return true;
        }

        public static bool ChannelCutTimeVisibilityHeader(Encs3mEXViewModel viewModel)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            foreach (Channel channel in viewModel.ChannelsSetting.Channels)
            {
                if (ChannelCutTimeAvailability(viewModel, channel.Protocol))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Видимость функции    
        /// Таблица адреса
        /// </summary>
        public static Visibility ChannelAddressTypeVisibility(Encs3mEXViewModel viewModel, byte SelectAdrOutTable)
        {
            // Same rule as ListAddressTypeVisibility, but takes the selected table number
            // directly: any table after the first collapses the choice.
            if (!ListAddressTableAvailabilityForDevice(viewModel))
                return Visibility.Collapsed;
            if (SelectAdrOutTable > 0)
                return Visibility.Collapsed;
            return Visibility.Visible;
        }

        /// <summary>
        /// Видимость функции    
        /// Включить интеграцию с АВР	
        /// </summary>
        public static bool ChannelEnableAvrAvailability(Encs3mEXViewModel viewModel)
        {
            // Depends on the device list alone: true when any polling device has type Avr. No
            // channel is passed in, so every channel gets the same answer.
            DeviceVersion version = viewModel.deviceInfo.version;
            List<Device> devicesAvr = viewModel.Devices.ListDevices.Where(d => d.Type == TypePollingDeviceEnum.Avr).ToList();
            if(devicesAvr.Count > 0)
                return true;
            return false;
        }

        /// <summary>
        /// Видимость функции    
        /// Включить интеграцию с АВР для всех каналов
        /// </summary>
        public static bool ChannelEnableAvrVisibilityHeader(Encs3mEXViewModel viewModel)
        {
            // Repeats the device check once per channel, so it is true only when there is at least
            // one channel and an Avr device. With no channels it is false even when an Avr device
            // exists.
            DeviceVersion version = viewModel.deviceInfo.version;
            foreach (Channel channel in viewModel.ChannelsSetting.Channels)
            {
                if (ChannelEnableAvrAvailability(viewModel))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Видимость функции    
        /// Включить интеграцию с АВР	
        /// </summary>
        public static Visibility ChannelEnableAvrVisibility(Encs3mEXViewModel viewModel)
        {
            // The per-channel test equals the device test, so this gives Visible or Collapsed and
            // never Hidden.
            if (!ChannelEnableAvrVisibilityHeader(viewModel))
                return Visibility.Collapsed;
            if (ChannelEnableAvrAvailability(viewModel))
                return Visibility.Visible;
            return Visibility.Hidden;
        }

        /// <summary>
        /// Видимость функции    
        /// Длинная передача для каждого канала отдельно
        /// </summary>
        public static bool ChannelModbusLongSendAvailability(Encs3mEXViewModel viewModel, EnumDescriptor protocol)
        {
            // SeqIndex 1, which is Modbus TCP on TCP and Modbus RTU on UART.
            DeviceVersion version = viewModel.deviceInfo.version;
            if (protocol == null)
                return false;
            if (protocol.SeqIndex == 1)
                return true;
            return false;
        }

        /// <summary>
        /// Видимость функции    
        /// Длинная передача для всех каналов
        /// </summary>
        public static bool ChannelModbusLongSendVisibilityHeader(Encs3mEXViewModel viewModel)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            foreach (Channel channel in viewModel.ChannelsSetting.Channels)
            {
                if (ChannelModbusLongSendAvailability(viewModel, channel.Protocol))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Видимость функции    
        /// Длинная передача для каждого канала отдельно
        /// </summary>
        public static Visibility ChannelModbusLongSendVisibility(Encs3mEXViewModel viewModel, EnumDescriptor protocol)
        {
            if (!ChannelModbusLongSendVisibilityHeader(viewModel))
                return Visibility.Collapsed;
            if (ChannelModbusLongSendAvailability(viewModel, protocol))
                return Visibility.Visible;
            return Visibility.Hidden;
        }

        /// <summary>
        /// Видимость функции    
        /// Источник синхронизации на ведомый сервер	
        /// </summary>
        public static bool ChannelEnableSynhTimeAvailability(Encs3mEXViewModel viewModel, EnumDescriptor protocol)
        {
            // Same accept rule as ChannelCutTimeAvailability: everything except SeqIndex 1, 2, 5,
            // 6 and null.
            DeviceVersion version = viewModel.deviceInfo.version;
            if (protocol == null)
                return false;
            if (protocol.SeqIndex == 1)
                return false;
            if (protocol.SeqIndex == 2)
                return false;
            if (protocol.SeqIndex == 6)
                return false;
            if (protocol.SeqIndex == 5)
                return false;
            return true;
        }

        /// <summary>
        /// Видимость функции    
        /// Источник синхронизации на ведомый сервер	
        /// </summary>
        public static bool ChannelEnableSynhTimeVisibilityHeader(Encs3mEXViewModel viewModel)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            foreach (Channel channel in viewModel.ChannelsSetting.Channels)
            {
                if (ChannelEnableSynhTimeAvailability(viewModel, channel.Protocol))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Видимость функции    
        /// Источник синхронизации на ведомый сервер	
        /// </summary>
        public static Visibility ChannelEnableSynhTimeVisibility(Encs3mEXViewModel viewModel, EnumDescriptor protocol)
        {
            if (!ChannelEnableSynhTimeVisibilityHeader(viewModel))
                return Visibility.Collapsed;
            if (ChannelEnableSynhTimeAvailability(viewModel, protocol))
                return Visibility.Visible;
            return Visibility.Hidden;
        }

        /// <summary>
        /// Видимость функции    
        /// Разрешить прямое ТУ только от ключа DO	
        /// </summary>
        public static bool ChannelEnableDirectTuAvailability(Encs3mEXViewModel viewModel, EnumDescriptor protocol)
        {
            // SeqIndex 0 only.
            DeviceVersion version = viewModel.deviceInfo.version;
            if (protocol == null)
                return false;
            if (protocol.SeqIndex == 0)
                return true;
            return false;
        }

        /// <summary>
        /// Видимость функции    
        /// Разрешить прямое ТУ только от ключа DO	
        /// </summary>
        public static bool ChannelEnableDirectTuVisibilityHeader(Encs3mEXViewModel viewModel)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            foreach (Channel channel in viewModel.ChannelsSetting.Channels)
            {
                if (ChannelEnableDirectTuAvailability(viewModel, channel.Protocol))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Видимость функции    
        /// Разрешить прямое ТУ только от ключа DO	
        /// </summary>
        public static Visibility ChannelEnableDirectTuVisibility(Encs3mEXViewModel viewModel, EnumDescriptor protocol)
        {
            if (!ChannelEnableDirectTuVisibilityHeader(viewModel))
                return Visibility.Collapsed;
            if (ChannelEnableDirectTuAvailability(viewModel, protocol))
                return Visibility.Visible;
            return Visibility.Hidden;
        }


        /// <summary>
        /// Видимость функции    
        /// Перепрограммирование	
        /// </summary>
        public static bool ChannelEnableProgrammingAvailability(Encs3mEXViewModel viewModel, EnumDescriptor protocol)
        {
            // Same accept rule as ChannelCutTimeAvailability.
            DeviceVersion version = viewModel.deviceInfo.version;
            if (protocol == null)
                return false;
            if (protocol.SeqIndex == 1)
                return false;
            if (protocol.SeqIndex == 2)
                return false;
            if (protocol.SeqIndex == 6)
                return false;
            if (protocol.SeqIndex == 5)
                return false;
            return true;
        }

        /// <summary>
        /// Видимость функции    
        /// Перепрограммирование	
        /// </summary>
        public static bool ChannelEnableProgrammingVisibilityHeader(Encs3mEXViewModel viewModel)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            foreach (Channel channel in viewModel.ChannelsSetting.Channels)
            {
                if (ChannelEnableProgrammingAvailability(viewModel, channel.Protocol))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Видимость функции    
        /// Перепрограммирование	
        /// </summary>
        public static Visibility ChannelEnableProgrammingVisibility(Encs3mEXViewModel viewModel, EnumDescriptor protocol)
        {
            if (!ChannelEnableProgrammingVisibilityHeader(viewModel))
                return Visibility.Collapsed;
            if (ChannelEnableProgrammingAvailability(viewModel, protocol))
                return Visibility.Visible;
            return Visibility.Hidden;
        }

        /// <summary>
        /// Видимость функции    
        /// П/П параметров по сверхадаптивному алгоритму
        /// </summary>
        public static bool ChannelEnableSverhadaptiveAvailability(Encs3mEXViewModel viewModel, EnumDescriptor protocol)
        {
            // Same accept rule as ChannelCutTimeAvailability.
            DeviceVersion version = viewModel.deviceInfo.version;
            if (protocol == null)
                return false;
            if (protocol.SeqIndex == 1)
                return false;
            if (protocol.SeqIndex == 2)
                return false;
            if (protocol.SeqIndex == 6)
                return false;
            if (protocol.SeqIndex == 5)
                return false;
            return true;
        }

        /// <summary>
        /// Видимость функции    
        /// П/П параметров по сверхадаптивному алгоритму
        /// </summary>
        public static bool ChannelEnableSverhadaptiveVisibilityHeader(Encs3mEXViewModel viewModel)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            foreach (Channel channel in viewModel.ChannelsSetting.Channels)
            {
                if (ChannelEnableSverhadaptiveAvailability(viewModel, channel.Protocol))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Видимость функции    
        /// П/П параметров по сверхадаптивному алгоритму
        /// </summary>
        public static Visibility ChannelEnableSverhadaptiveVisibility(Encs3mEXViewModel viewModel, EnumDescriptor protocol)
        {
            if (!ChannelEnableSverhadaptiveVisibilityHeader(viewModel))
                return Visibility.Collapsed;
            if (ChannelEnableSverhadaptiveAvailability(viewModel, protocol))
                return Visibility.Visible;
            return Visibility.Hidden;
        }

        /// <summary>
        /// Видимость функции    
        /// Запретить передавать данные из фоновой области
        /// </summary>
        public static bool ChannelDisableBackgroundAvailability(Encs3mEXViewModel viewModel, EnumDescriptor protocol)
        {
            // Same accept rule as ChannelCutTimeAvailability. It is broader than
            // ChannelDisableBackgroundQualityAvailability, which accepts SeqIndex 0 only.
            DeviceVersion version = viewModel.deviceInfo.version;
            if (protocol == null)
                return false;
            if (protocol.SeqIndex == 1)
                return false;
            if (protocol.SeqIndex == 2)
                return false;
            if (protocol.SeqIndex == 6)
                return false;
            if (protocol.SeqIndex == 5)
                return false;
            return true;
        }

        /// <summary>
        /// Видимость функции    
        /// Запретить передавать данные из фоновой области
        /// </summary>
        public static bool ChannelDisableBackgroundVisibilityHeader(Encs3mEXViewModel viewModel)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            foreach (Channel channel in viewModel.ChannelsSetting.Channels)
            {
                if (ChannelDisableBackgroundAvailability(viewModel, channel.Protocol))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Видимость функции    
        /// Запретить передавать данные из фоновой области
        /// </summary>
        public static Visibility ChannelDisableBackgroundVisibility(Encs3mEXViewModel viewModel, EnumDescriptor protocol)
        {
            if (!ChannelDisableBackgroundVisibilityHeader(viewModel))
                return Visibility.Collapsed;
            if (ChannelDisableBackgroundAvailability(viewModel, protocol))
                return Visibility.Visible;
            return Visibility.Hidden;
        }

        /// <summary>
        /// Видимость функции    
        /// Разрешение сжатия передаваемых сообщений для ведомой станции
        /// </summary>
        public static bool ChannelEnableCompressTxAlgoritmAvailability(Encs3mEXViewModel viewModel, EnumDescriptor protocol)
        {
            // Same accept rule as ChannelCutTimeAvailability.
            DeviceVersion version = viewModel.deviceInfo.version;
            if (protocol == null)
                return false;
            if (protocol.SeqIndex == 1)
                return false;
            if (protocol.SeqIndex == 2)
                return false;
            if (protocol.SeqIndex == 6)
                return false;
            if (protocol.SeqIndex == 5)
                return false;
            return true;
        }

        /// <summary>
        /// Видимость функции    
        /// Разрешение сжатия передаваемых сообщений для ведомой станции
        /// </summary>
        public static bool ChannelEnableCompressTxAlgoritmVisibilityHeader(Encs3mEXViewModel viewModel)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            foreach (Channel channel in viewModel.ChannelsSetting.Channels)
            {
                if (ChannelEnableCompressTxAlgoritmAvailability(viewModel, channel.Protocol))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Видимость функции    
        /// Разрешение сжатия передаваемых сообщений для ведомой станции
        /// </summary>
        public static Visibility ChannelEnableCompressTxAlgoritmVisibility(Encs3mEXViewModel viewModel, EnumDescriptor protocol)
        {
            if (!ChannelEnableCompressTxAlgoritmVisibilityHeader(viewModel))
                return Visibility.Collapsed;
            if (ChannelEnableCompressTxAlgoritmAvailability(viewModel, protocol))
                return Visibility.Visible;
            return Visibility.Hidden;
        }

        /// <summary>
        /// Видимость функции    
        /// Архивные метки времени.
        /// </summary>
        public static bool ChannelArchiveTiAvailability(Encs3mEXViewModel viewModel, EnumDescriptor protocol)
        {
            // SeqIndex 0 only.
            DeviceVersion version = viewModel.deviceInfo.version;
            if (protocol == null)
                return false;
            if (protocol.SeqIndex == 0)
                return true;
            return false;
        }

        /// <summary>
        /// Видимость функции    
        /// Архивные метки времени.
        /// </summary>
        public static bool ChannelArchiveTiVisibilityHeader(Encs3mEXViewModel viewModel)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            foreach (Channel channel in viewModel.ChannelsSetting.Channels)
            {
                if (ChannelArchiveTiAvailability(viewModel, channel.Protocol))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Видимость функции    
        /// Архивные метки времени.
        /// </summary>
        public static Visibility ChannelArchiveTiVisibility(Encs3mEXViewModel viewModel, EnumDescriptor protocol)
        {
            if (!ChannelArchiveTiVisibilityHeader(viewModel))
                return Visibility.Collapsed;
            if (ChannelArchiveTiAvailability(viewModel, protocol))
                return Visibility.Visible;
            return Visibility.Hidden;
        }


        /// <summary>
        /// Видимость функции    
        /// Разрешить быструю передачу IP-адреса и маски
        /// </summary>
        public static bool ChannelDisableFastIpAvailability(Encs3mEXViewModel viewModel, EnumDescriptor protocol)
        {
            // Tests the protocol descriptor's EnumIndex, not its SeqIndex. Any protocol from the
            // TCP side of the table (EnumIndex 0) qualifies, while IEC101 and Modbus RTU do not.
            DeviceVersion version = viewModel.deviceInfo.version;
            if (protocol == null)
                return false;
            if (protocol.EnumIndex == 0)
                return true;
            return false;
        }

        /// <summary>
        /// Видимость функции    
        /// Разрешить быструю передачу IP-адреса и маски
        /// </summary>
        public static bool ChannelDisableFastIpVisibilityHeader(Encs3mEXViewModel viewModel)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            foreach (Channel channel in viewModel.ChannelsSetting.Channels)
            {
                if (ChannelDisableFastIpAvailability(viewModel, channel.Protocol))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Видимость функции    
        /// Разрешить быструю передачу IP-адреса и маски
        /// </summary>
        public static Visibility ChannelDisableFastIpVisibility(Encs3mEXViewModel viewModel, EnumDescriptor protocol)
        {
            if (!ChannelDisableFastIpVisibilityHeader(viewModel))
                return Visibility.Collapsed;
            if (ChannelDisableFastIpAvailability(viewModel, protocol))
                return Visibility.Visible;
            return Visibility.Hidden;
        }

        /// <summary>
        /// Функция доступна
        /// </summary>
        public static bool ChannelKeepAliveForDevice(Encs3mEXViewModel viewModel)
        {
            // ver_proshivka 3 or later; ChannelKeepAliveAvailabilityForChannel relies on this gate
            // too.
            DeviceVersion version = viewModel.deviceInfo.version;
            if (version.ver_proshivka >= 3)
                return true;
            return false;
        }

        /// <summary>
        /// Функция доступна
        /// </summary>
        public static Visibility ChannelKeepAliveVisibility(Encs3mEXViewModel viewModel)
        {
            // Device-level visibility driven only by ChannelKeepAliveForDevice; there is no Hidden
            // state here.
            if (ChannelKeepAliveForDevice(viewModel))
                return Visibility.Visible;
            return Visibility.Collapsed;
        }

        /// <summary>
        /// Функция доступна
        /// </summary>
        public static bool ChannelTuEnableAliveForDevice(Encs3mEXViewModel viewModel)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            // (1, 9, 13) threshold.
            if (IsVersionNewer(viewModel.deviceInfo.version, 1, 9, 13))
                return true;
            return false;
        }

        /// <summary>
        /// Функция доступна
        /// </summary>
        public static bool ChannelDoPriorityAvailableForDevice(Encs3mEXViewModel viewModel)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            // (1, 9, 13) threshold.
            if (IsVersionNewer(viewModel.deviceInfo.version, 1, 9, 13))
                return true;
            return false;
        }

        /// <summary>
        /// Функция доступна
        /// </summary>
        public static bool ChannelDoPriorityAvailable(Encs3mEXViewModel viewModel)
        {
            // Needs both the (1, 9, 13) version and at least one KeyDO polling device. KeyDO
            // itself (entry 34) is offered by GetListPollingDevices from that same threshold.
            DeviceVersion version = viewModel.deviceInfo.version;
            if (!ChannelDoPriorityAvailableForDevice(viewModel))
                return false;
            if (viewModel.Devices.ListDevices.Where(x => x.Type == TypePollingDeviceEnum.KeyDO).ToList().Count > 0)
                return true;
            return false;
        }
        #endregion

        #region Device

        /// <summary>
        /// Доступность параметров общих для протоколов Таймаут приема каждого байта(Timeb), Таймаут приема пакета (Tss).
        /// </summary>
        public static bool Device_Modbus_IsTcpTimeout(Encs3mEXViewModel viewModel, Device device)
        {
            // Decides which timeout encoding a Modbus device uses: true on a TCP port, or on a
            // channel port, whose Index starts at 16 in the channel port table. A null Port makes
            // the lifted comparison false rather than throwing. Every non-Modbus protocol gets
            // false and so uses the byte encoding.
            if (device.Protocol == TypePollingProtocolEnum.MODBUS)
            {
                if (device.IsTcpPort)
                    return true;
                if (device.Port?.Index >= 16)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Turns the stored model byte into the displayed value. In the TCP encoding it is model *
        /// 200 + 100, so 3 gives 700. Otherwise it is model * 2 cut to the low 8 bits, so 100 gives
        /// 200 but 130 gives 260 &amp; 0xFF = 4.
        /// </summary>
        public static UInt16 DeviceGetTimeoutAfterReceive(Encs3mEXViewModel viewModel, byte timeoutAfterReceiveModel, Device device)
        {
            if (Device_Modbus_IsTcpTimeout(viewModel, device))
                return Convert.ToUInt16(timeoutAfterReceiveModel*200+100);
            return Convert.ToUInt16((timeoutAfterReceiveModel * 2)&0xFF);
        }

        /// <summary>
        /// Inverse of DeviceGetTimeoutAfterReceive. In the TCP encoding it is (value - 100) / 200
        /// with integer division, clamped to 0..15: 700 and 750 both give 3, 50 gives 0, and 5000
        /// gives 15. Otherwise the low byte is halved: 200 gives 100, and 300 gives 44 / 2 = 22.
        /// </summary>
        public static byte DeviceSetTimeoutAfterReceive(Encs3mEXViewModel viewModel, UInt16 timeoutAfterReceive, Device device)
        {
            if (Device_Modbus_IsTcpTimeout(viewModel, device))
            {
                int modelValue = (timeoutAfterReceive - 100) / 200;
                modelValue = modelValue < 0 ? 0 : modelValue;
                modelValue = modelValue > 15 ? 15 : modelValue;
                return Convert.ToByte(modelValue);
            }
            return Convert.ToByte((timeoutAfterReceive& 0xFF) / 2);
        }

        /// <summary>
        /// Clamps to at most 7, so 9 gives 7. That is narrower than the 0..15 range
        /// DeviceSetTimeoutAfterReceive produces.
        /// </summary>
        public static byte DeviceSetTimeoutAfterReceiveModel(Encs3mEXViewModel viewModel, byte timeoutAfterReceive)
        {
            if (timeoutAfterReceive > 7)
                return 7;
            return timeoutAfterReceive;
        }

        /// <summary>
        /// Доступность параметров Размер ASDU, Источник метки времени для протоколов.
        /// </summary>
        public static Visibility DeviceAsduLenVisibility(Encs3mEXViewModel viewModel, Device device)
        {
            // Shown for any port that is not Ethernet. For Ethernet ports it is collapsed from
            // ver_proshivka 2; older versions show it only when the port Index is 15 or more. A
            // null port collapses it.
            DeviceVersion version = viewModel.deviceInfo.version;
            if (device.Port == null)
                return Visibility.Collapsed;
            if (device.IsEthernetPort)
            {
                if (version.ver_proshivka >= 2)
                    return Visibility.Collapsed;
                else
                {
                    if (device.Port.Index >= 15)
                        return Visibility.Visible;
                    return Visibility.Collapsed;
                }
            }
            return Visibility.Visible;
        }

        /// <summary>
        /// Доступность параметров IP-адрес для протоколов.
        /// </summary>
        public static Visibility DeviceIpVisibility(Encs3mEXViewModel viewModel, Device device)
        {
            // GOOSE devices never show an IP. For a port with EnumIndex 0, ver_proshivka 2 and
            // later always shows it. Older versions show it only for Index below 16, which
            // excludes the channel ports numbered from 16.
            DeviceVersion version = viewModel.deviceInfo.version;
            if (device.Port == null)
                return Visibility.Collapsed;
            if (device.Type == TypePollingDeviceEnum.Goose)
                return Visibility.Collapsed;
            if (device.Port.EnumIndex == 0)
            {
                if (version.ver_proshivka >= 2)
                {
                    return Visibility.Visible;
                }
                else
                {
                    if (device.Port.Index < 16)
                        return Visibility.Visible;
                }
            }
            return Visibility.Collapsed;
        }

        /// <summary>
        /// Доступность параметров порта TCP для протоколов.
        /// </summary>
        public static Visibility DeviceTcpPortVisibility(Encs3mEXViewModel viewModel, Device device)
        {
            // Needs ver_proshivka 2 or later and a port with EnumIndex 0 and SeqIndex 0; GOOSE
            // devices and a null port are excluded. The role and fast-restart fields use the
            // identical test, and keepalive uses it from ver_proshivka 3.
            DeviceVersion version = viewModel.deviceInfo.version;
            if (device.Port == null)
                return Visibility.Collapsed;
            if (device.Type == TypePollingDeviceEnum.Goose)
                return Visibility.Collapsed;
            if (version.ver_proshivka >= 2)
            {
                if (device.Port.EnumIndex == 0 && device.Port.SeqIndex == 0)
                    return Visibility.Visible;
            }
            return Visibility.Collapsed;
        }

        /// <summary>
        /// Доступность параметров Роль TCP для протоколов.
        /// </summary>
        public static Visibility DeviceTcpRoleVisibility(Encs3mEXViewModel viewModel, Device device)
        {
            // Identical test to DeviceTcpPortVisibility.
            DeviceVersion version = viewModel.deviceInfo.version;
            if (device.Port == null)
                return Visibility.Collapsed;
            if (device.Type == TypePollingDeviceEnum.Goose)
                return Visibility.Collapsed;
            if (version.ver_proshivka >= 2)
            {
                if (device.Port.EnumIndex == 0 && device.Port.SeqIndex == 0)
                    return Visibility.Visible;
            }
            return Visibility.Collapsed;
        }

        /// <summary>
        /// Доступность параметров Быстрый перезапуск Tcp для протоколов.
        /// </summary>
        public static Visibility DeviceTcpFastVisibility(Encs3mEXViewModel viewModel, Device device)
        {
            // Identical test to DeviceTcpPortVisibility.
            DeviceVersion version = viewModel.deviceInfo.version;
            if (device.Port == null)
                return Visibility.Collapsed;
            if (device.Type == TypePollingDeviceEnum.Goose)
                return Visibility.Collapsed;
            if (version.ver_proshivka >= 2)
            {
                if (device.Port.EnumIndex == 0 && device.Port.SeqIndex == 0)
                    return Visibility.Visible;
            }
            return Visibility.Collapsed;
        }

        /// <summary>
        /// Доступность параметров TCP keepalive для протоколов.
        /// </summary>
        public static Visibility DeviceTcpKeepAliveVisibility(Encs3mEXViewModel viewModel, Device device)
        {
            // Same port test as DeviceTcpPortVisibility with the version floor raised to
            // ver_proshivka 3, matching ChannelKeepAliveForDevice.
            DeviceVersion version = viewModel.deviceInfo.version;
            if (device.Port == null)
                return Visibility.Collapsed;
            if (device.Type == TypePollingDeviceEnum.Goose)
                return Visibility.Collapsed;
            if (version.ver_proshivka >= 3)
            {
                if (device.Port.EnumIndex == 0 && device.Port.SeqIndex == 0)
                    return Visibility.Visible;
            }
            return Visibility.Collapsed;
        }

        /// <summary>
        /// Доступность параметров транслировать значения с разрешением 0.01 Гц
        /// </summary>
        public static bool FreqTwoSignAfterDotAvailability(Encs3mEXViewModel viewModel, Device device)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            // Only Enip, Ipc3 and Ipc17 devices offer the 0.01 Hz option.
            if (device.Type == TypePollingDeviceEnum.Enip)
                return true;
            if (device.Type == TypePollingDeviceEnum.Ipc3)
                return true;
            if (device.Type == TypePollingDeviceEnum.Ipc17)
                return true;
            return false;
        }

        /// <summary>
        /// Доступность параметров транслировать значения с разрешением 0.01 Гц
        /// </summary>
        public static Visibility FreqTwoSignAfterDotVisibility(Encs3mEXViewModel viewModel, Device device)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            if (!FreqTwoSignAfterDotAvailability(viewModel, device))
                return Visibility.Collapsed;
            return Visibility.Visible;
        }

        /// <summary>
        /// Вернуть список доступных комманд для ModbusDevice для выбранного номера комманды
        /// </summary>
        public static List<String> GetModbusDeviceSendCommandTsList(Encs3mEXViewModel viewModel)
        {
            // List position is the value from GetModbusDeviceSendCommandTs, and the leading number
            // is that position plus one; position 2 is command 03.
            return new List<String>()
                {
                    $"01 {Properties.Localization.FlagsRegisters}",
                    $"02 {Properties.Localization.DiscreteInput}",
                    $"03 {Properties.Localization.ModbusHoldingRegisters}",
                    $"04 {Properties.Localization.InputRegisters}",
                };
        }

        /// <summary>
        /// Вернуть выбранные номера комманды для ModbusDevice
        /// </summary>
        public static byte GetModbusDeviceSendCommandTs(Encs3mEXViewModel viewModel, byte src)
        {
            // Reads bits 1 and 2 of the settings byte. Example: 0b0000_0101 gives (5 >> 1) & 3 =
            // 2, which is the 03 entry of GetModbusDeviceSendCommandTsList.
            return Convert.ToByte((src >> 1) & 0x3);
        }

        /// <summary>
        /// Установить выбранные номера комманды для ModbusDevice
        /// </summary>
        public static void SetModbusDeviceSendCommandTs(Encs3mEXViewModel viewModel, ref byte src, byte val)
        {
            // Clears bits 1 and 2, then adds the low two bits of val shifted into place, keeping
            // every other bit; a val above 3 wraps. Example: src 0xFF with val 1 gives 0xFF & ~6 =
            // 0xF9, plus 2 = 0xFB. Adding acts like OR because the target bits were just cleared.
            src = Convert.ToByte((src & (~0b0000_0110)) + ((val & 0x3) << 1));
        }

        /// <summary>
        /// Lists the orders by EnumIndex 0, 2, 1, 3, which is the table order 4-3-2-1, 3-4-1-2,
        /// 2-1-4-3, 1-2-3-4.
        /// </summary>
        public static List<EnumDescriptor> ModbusDeviceDoubleRegisterOrderTi_GetList(Encs3mEXViewModel viewModel)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            List<EnumDescriptor> descriptor = new List<EnumDescriptor>();
            descriptor.AddRange(ModbusDeviceDoubleRegisterOrderTiList.Where(p => p.EnumIndex == 0));
            descriptor.AddRange(ModbusDeviceDoubleRegisterOrderTiList.Where(p => p.EnumIndex == 2));
            descriptor.AddRange(ModbusDeviceDoubleRegisterOrderTiList.Where(p => p.EnumIndex == 1));
            descriptor.AddRange(ModbusDeviceDoubleRegisterOrderTiList.Where(p => p.EnumIndex == 3));
            return descriptor;
        }

        /// <summary>
        /// Bits 4 and 5 select the order. Neither set gives 4-3-2-1 (EnumIndex 0), bit 4 alone
        /// 2-1-4-3 (1), bit 5 alone 3-4-1-2 (2), and both 1-2-3-4 (3).
        /// </summary>
        public static EnumDescriptor ModbusDeviceDoubleRegisterOrderTi_GetValue(Encs3mEXViewModel viewModel, byte source)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            if (Convert.ToBoolean((source >> 4) & 0x1))
            {
                if (Convert.ToBoolean((source >> 5) & 0x1))
                {
                    return ModbusDeviceDoubleRegisterOrderTiList.Where(i => i.EnumIndex == 3).First();
                }
                else
                {
                    return ModbusDeviceDoubleRegisterOrderTiList.Where(i => i.EnumIndex == 1).First();
                }
            }
            else
            {
                if (Convert.ToBoolean((source >> 5) & 0x1))
                {
                    return ModbusDeviceDoubleRegisterOrderTiList.Where(i => i.EnumIndex == 2).First();
                }
                else
                {
                    return ModbusDeviceDoubleRegisterOrderTiList.Where(i => i.EnumIndex == 0).First();
                }
            }
        }

        /// <summary>
        /// Writes the same two bits back and leaves all other bits: bit 4 for EnumIndex 1 or 3, bit
        /// 5 for 2 or 3. Example: source 0x01 with 3-4-1-2 (EnumIndex 2) gives 0x21. Passing the
        /// result through ModbusDeviceDoubleRegisterOrderTi_GetValue returns the same entry.
        /// </summary>
        public static byte ModbusDeviceDoubleRegisterOrderTi_SetValue(Encs3mEXViewModel viewModel, byte source, EnumDescriptor valueDescriptor)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            byte val = 0;
            if (valueDescriptor.EnumIndex == 3 || valueDescriptor.EnumIndex == 1)
                val = 1;
            source = Convert.ToByte((source & (~(0b00010000))) + ((val & 0x1) << 4));
            val = 0;
            if (valueDescriptor.EnumIndex == 3 || valueDescriptor.EnumIndex == 2)
                val = 1;
            source = Convert.ToByte((source & (~(0b00100000))) + ((val & 0x1) << 5));
            return source;
        }

        public static List<EnumDescriptor> ModbusDeviceRegisterOrderTi_GetList(Encs3mEXViewModel viewModel)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            List<EnumDescriptor> descriptor = new List<EnumDescriptor>();
            // Returns 2-1 then 1-2, i.e. EnumIndex 0 then 1.
            descriptor.AddRange(ModbusDeviceRegisterOrderTiList.Where(p => p.EnumIndex == 0));
            descriptor.AddRange(ModbusDeviceRegisterOrderTiList.Where(p => p.EnumIndex == 1));
            return descriptor;
        }

        /// <summary>
        /// Uses only bit 5: set means 1-2 (EnumIndex 1), clear means 2-1. This is the same bit
        /// position that the double-register order uses for its EnumIndex 2 and 3 cases.
        /// </summary>
        public static EnumDescriptor ModbusDeviceRegisterOrderTi_GetValue(Encs3mEXViewModel viewModel, byte source)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            if (Convert.ToBoolean((source >> 5) & 0x1))
            {
                return ModbusDeviceRegisterOrderTiList.Where(i => i.EnumIndex == 1).First();
            }
            else
            {
                return ModbusDeviceRegisterOrderTiList.Where(i => i.EnumIndex == 0).First();
            }
        }

        /// <summary>
        /// Clears bit 5 and sets it again for EnumIndex 1; 0xFF with 2-1 gives 0xDF.
        /// </summary>
        public static byte ModbusDeviceRegisterOrderTi_SetValue(Encs3mEXViewModel viewModel, byte source, EnumDescriptor valueDescriptor)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            byte val = 0;
            val = 0;
            if (valueDescriptor.EnumIndex == 1)
                val = 1;
            source = Convert.ToByte((source & (~(0b00100000))) + ((val & 0x1) << 5));
            return source;
        }

        /// <summary>
        /// Доступность ТУ для протоколов.
        /// </summary>
        public static bool ModbusDeviceTuSettingsAvailabilityForDevice(Encs3mEXViewModel viewModel)
        {
            // The reverse of most gates here: available only below ver_proshivka 3.
            DeviceVersion version = viewModel.deviceInfo.version;
            if (version.ver_proshivka < 3)
                return true;
            return false;
        }

        public static Visibility ModbusDeviceTuSettingsVisibility(Encs3mEXViewModel viewModel)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            // Collapsed exactly when ModbusDeviceTuSettingsAvailabilityForDevice is false.
            if (!ModbusDeviceTuSettingsAvailabilityForDevice(viewModel))
                return Visibility.Collapsed;
            return Visibility.Visible;
        }

        /// <summary>
        /// тип протокола
        /// </summary>
        public static bool Device_Modbus_ProtocolTypeIsSupport(Encs3mEXViewModel viewModel, ModbusDevice device)
        {
            // Needs (1, 5, 8) and a TCP port; the new Modbus variant below applies the same test.
            if (IsVersionNewer(viewModel.deviceInfo.version, 1, 5, 8))
                if (device.IsTcpPort)
                    return true;
            return false;
        }

        /// <summary>
        /// тип протокола
        /// </summary>
        public static bool Device_ModbusNew_ProtocolTypeIsSupport(Encs3mEXViewModel viewModel, ModbusNewDevice device)
        {
            // Same (1, 5, 8) and TCP port test as Device_Modbus_ProtocolTypeIsSupport.
            if (IsVersionNewer(viewModel.deviceInfo.version, 1, 5, 8))
                if (device.IsTcpPort)
                    return true;
            return false;
        }

        /// <summary>
        /// Задержка перед следующим опросом на опрошенном устройстве.
        /// </summary>
        public static bool Device_TimeBeforePollAvailability(Encs3mEXViewModel viewModel, Device device)
        {
            // Needs (1, 5, 8) and a port with EnumIndex 1, the UART side.
            DeviceVersion version = viewModel.deviceInfo.version;
            if (IsVersionNewer(version, 1, 5, 8))
                if (device.Port.EnumIndex == 1)
                    return true;
            return false;
        }

        /// <summary>
        /// Настройки кодов МЭК 60870-5-103: Отказ функции = 91, Отказ комманды = 89
        /// </summary>
        public static bool Device_Iec103_Bits_IsSupportSettings(Encs3mEXViewModel viewModel)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            // (1, 5, 8) threshold.
            if (IsVersionNewer(version, 1, 5, 8))
                return true;
            return false;
        }

        /// <summary>
        /// Доступность функций Iec103
        /// </summary>
        public static bool Device_Iec103_Bits_Available(Encs3mEXViewModel viewModel)
        {
            // Returns exactly what Device_Iec103_Bits_IsSupportSettings returns.
            if (!Device_Iec103_Bits_IsSupportSettings(viewModel))
                return false;
            return true;
        }

        public static bool Device_GooseSubscriber_DstAddressMacIsFull(Encs3mEXViewModel viewModel)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            // (1, 4, 7) threshold.
            if (IsVersionNewer(version, 1, 4, 7))
                return true;
            return false;
        }

        public static int Device_Mms_ReportsMaxCount(Encs3mEXViewModel viewModel)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            // Allows 4 reports from (1, 10, 17), otherwise 1.
            if (IsVersionNewer(version, 1, 10, 17))
                return 4;
            return 1;
        }

        public static bool Device_Sirius_Synch_IsSupportSettings(Encs3mEXViewModel viewModel)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            // (1, 7, 11), the same threshold as the Sirius synchronisation address check below.
            if (IsVersionNewer(version, 1, 7, 11))
                return true;
            return false;
        }

        public static bool Device_Sirius_SynchAddress_IsSupportSettings(Encs3mEXViewModel viewModel)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            // (1, 7, 11) threshold.
            if (IsVersionNewer(version, 1, 7, 11))
                return true;
            return false;
        }

        public static bool Device_Sirius_DO2_IsSupportSettings(Encs3mEXViewModel viewModel)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            // (1, 9, 14) threshold.
            if (IsVersionNewer(version, 1, 9, 14))
                return true;
            return false;
        }

        public static bool Device_Bzp_Synchrohization_IsSupportSettings(Encs3mEXViewModel viewModel)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            // (1, 9, 14) threshold.
            if (IsVersionNewer(version, 1, 9, 14))
                return true;
            return false;
        }

        public static bool Device_Dnp3_IsSupportSettings(Encs3mEXViewModel viewModel)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            // (1, 9, 15), the threshold at which GetListPollingDevices starts offering DNP3.
            if (IsVersionNewer(version, 1, 9, 15))
                return true;
            return false;
        }
        #endregion

        #region Set3Device
        public static bool DeviceSetDevice_TimeParameterAvailabilityForDevice(Encs3mEXViewModel viewModel)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            // (1, 9, 15) threshold.
            if (IsVersionNewer(version, 1, 9, 15))
                return true;
            return false;
        }
        #endregion

        #region MercuryDevice
        public static bool Device_MercuryDevice_TimeParameterAvailabilityForDevice(Encs3mEXViewModel viewModel)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            // (1, 9, 15) threshold.
            if (IsVersionNewer(version, 1, 9, 15))
                return true;
            return false;
        }
        #endregion

        #region UartParameters

        public static byte UartRs485DelayMaxValue(Encs3mEXViewModel viewModel)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            // The upper limit shrinks on newer versions: 3 from (1, 4, 6), 15 before.
            if (IsVersionNewer(version, 1, 4, 6))
                return 3;
            return 15; 
        }

        /// <summary>
        /// Выбор количества стоп бит
        /// </summary>
        public static bool UartStopBitsAvailability(Encs3mEXViewModel viewModel)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            // (1, 4, 6) threshold.
            if (IsVersionNewer(version, 1, 4, 6))
                return true;
            return false;
        }

        /// <summary>
        /// Выбор количества стоп бит
        /// </summary>
        public static Visibility UartStopBitsVisibility(Encs3mEXViewModel viewModel)
        {
            // Collapsed exactly when UartStopBitsAvailability is false.
            if (!UartStopBitsAvailability(viewModel))
                return Visibility.Collapsed;
            return Visibility.Visible;
        }

        /// <summary>
        /// Интервал между посылками
        /// </summary>
        public static bool UartIntersymbolTimeAvailabilityForDevice(Encs3mEXViewModel viewModel)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            // (1, 4, 6) threshold.
            if (IsVersionNewer(version, 1, 4, 6))
                return true;
            return false;
        }

        /// <summary>
        /// Интервал между посылками
        /// </summary>
        public static Visibility UartIntersymbolTimeVisibility(Encs3mEXViewModel viewModel)
        {
            // Collapsed exactly when UartIntersymbolTimeAvailabilityForDevice is false.
            if (!UartIntersymbolTimeAvailabilityForDevice(viewModel))
                return Visibility.Collapsed;
            return Visibility.Visible;
        }

        /// <summary>
        /// Выбор количества бит данных
        /// </summary>
        public static bool UartDataBitsAvailability(Encs3mEXViewModel viewModel)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            // (1, 4, 6) threshold.
            if (IsVersionNewer(version, 1, 4, 6))
                return true;
            return false;
        }

        /// <summary>
        /// Выбор количества бит данных
        /// </summary>
        public static Visibility UartDataBitsVisibility(Encs3mEXViewModel viewModel)
        {
            // Gated by UartStopBitsAvailability, which uses the same (1, 4, 6) threshold as
            // UartDataBitsAvailability, so the outcome is the same.
            if (!UartStopBitsAvailability(viewModel))
                return Visibility.Collapsed;
            return Visibility.Visible;
        }

        /// <summary>
        /// УАРТ в ПОО
        /// </summary>
        public static bool VirtualUarts_IsSupport(Encs3mEXViewModel viewModel)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            // (1, 10, 16), the threshold that also adds TCP port-1 to TCP port-4 to
            // GetSupportUart.
            if (IsVersionNewer(version, 1, 10, 16))
                return true;
            return false;
        }
        #endregion

        #region Parameters

        /// <summary>
        /// Параметр используется
        /// </summary>
        public static bool ParameterIsUse(Encs3mEXViewModel viewModel, ParameterAddress parameter, List<ParameterAddress> parametersList)
        {
            // A TsOprosa parameter is judged by its position among the TsOprosa entries of
            // parametersList. Any entry after the first counts as used. The first entry, or one
            // missing from the list (IndexOf -1), is used only if its device does not disable
            // TsOprosa. Tu and Sp are always used. Other types are used when the device's Type is
            // the enum's zero value or when the parameter belongs to a group.
            DeviceVersion version = viewModel.deviceInfo.version;
            if (parameter.ParameterType == ParameterTypeEnum.TsOprosa)
            {
                List<ParameterAddress> tsOprosa = parametersList.Where(p => p.ParameterType == ParameterTypeEnum.TsOprosa).ToList();
                if (tsOprosa.IndexOf(parameter) > 0)
                    return true;
                return !parameter.ParentDevice.DisableTsOprosa;
            }
            if (parameter.ParameterType == ParameterTypeEnum.Tu)
                return true;
            if (parameter.ParameterType == ParameterTypeEnum.Sp)
                return true;
            if (parameter.ParentDevice.Type == 0)
                return true;
            if (parameter.Group != null)
                return true;
            return false;
        }

        /// <summary>
        /// Доступность коэффициента параметра
        /// </summary>
        public static bool ParameterCoeffAvailable(Encs3mEXViewModel viewModel, ParameterAddress Parameter)
        {
            // A coefficient applies only to a grouped Ti parameter outside the first group of
            // Parameter.Groups, and only when that group is float or converts to float. Example: a
            // Ti in a float group that is second in Groups gives true; the same parameter in the
            // first group gives false.
            if (Parameter.ParameterType != ParameterTypeEnum.Ti)
                return false;
            if (Parameter.Group == null)
                return false;
            if (Parameter.Group == Parameter.Groups?.First())
                return false;
            if (!Parameter.Group.IsFloat && !Parameter.Group.ConvertToFloat)
                return false;
            return true;
        }

        public static bool ParameterSpSettingsAvailable(Encs3mEXViewModel viewModel)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            // Set-point settings appear from ver_proshivka 4.
            if (version.ver_proshivka >= 4)
                return true;
            return false;
        }
        #endregion

        #region Avr
        public static bool AvrAvailabilityForDevice(Encs3mEXViewModel viewModel)
        {
            // True when any polling device has type Avr; ChannelEnableAvrAvailability applies the
            // same test.
            DeviceVersion version = viewModel.deviceInfo.version;
            return viewModel.Devices.ListDevices.Where(d => d.Type == TypePollingDeviceEnum.Avr).ToList().Count > 0;
        }

        public static Visibility AvrVisibility(Encs3mEXViewModel viewModel)
        {
            // Visible exactly when at least one Avr device exists.
            if (AvrAvailabilityForDevice(viewModel))
                return Visibility.Visible;
            return Visibility.Collapsed;
        }
        #endregion

        #region Socket
        /// <summary>
        /// Disabled only for SeqIndex 2 and 6. A null protocol counts as enabled, unlike most
        /// channel checks, where null gives false.
        /// </summary>
        public static bool SocketStateEnabled(Encs3mEXViewModel viewModel, EnumDescriptor protocol)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            if (protocol != null)
            {
                if (protocol.SeqIndex == 2)
                    return false;
                if (protocol.SeqIndex == 6)
                    return false;
            }
            return true;
        }
        #endregion

        #region Iec61850

        /// <summary>
        /// Список редакций МЭК 61850
        /// </summary>
        private static List<EnumDescriptor> EditionsList = new List<EnumDescriptor>() {
                new EnumDescriptor(0, 0, 0, "1", "edition 1"),
                new EnumDescriptor(1, 1, 1, "2.0", "edition 2.0"),
        };

        public static List<EnumDescriptor> Iec61850_Editions_GetList(Encs3mEXViewModel viewModel)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            // Edition 2.0 is offered from ver_proshivka 7; older versions get edition 1 only.
            if (version.ver_proshivka >= 7)
                return EditionsList.Where(d => d.EnumIndex <= 1).ToList();
            return EditionsList.Where(d => d.EnumIndex <= 0).ToList();
        }

        public static bool Iec61850_CorporateProfile_IsSupport(DeviceVersion version)
        {
            // Takes the version directly rather than a view model; (1, 9, 14) threshold.
            if (IsVersionNewer(version, 1, 9, 14))
                return true;
            return false;
        }

        public static bool Iec61850_CorporateProfile_IsAvailable(Encs3mEXViewModel viewModel)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            // The model's selected edition is read from its EnumIndex and cast to EditionEnum, so
            // the available option also requires edition 2.0.
            Iec61850.EditionEnum edition = (Iec61850.EditionEnum)viewModel.Iec61850Model.Common.Edition.EnumIndex;
            if (Iec61850_CorporateProfile_IsSupport(version) && edition == Iec61850.EditionEnum.edition2_0)
                return true;
            return false;
        }

        public static int Iec61850_ModelNode_ValueStringMax(Encs3mEXViewModel viewModel)
        {
            // A fixed maximum of 16 for every view model.
            return 16;
        }

        public static List<string> Iec61850_ModelNode_NameUnAvailableList(Encs3mEXViewModel viewModel)
        {
            // A null view model yields an empty list, so Iec61850_ModelNode_IsNameUnAvailable
            // rejects no name by this list.
            if (viewModel == null)
                return new List<string>();
            DeviceVersion version = viewModel.deviceInfo.version;
            return new List<string>()
                {
                    "MltLev", "blkEna", "GrRef", "TmAChr33", "TmASt", "CorCrv",
                };
        }

        public static List<string> Iec61850_ModelNode_NameCommonUnAvailableList(Encs3mEXViewModel viewModel)
        {
            // Names blocked for every node; Iec61850_ModelNode_IsNameUnAvailable checks this list
            // before the one above.
            if (viewModel == null)
                return new List<string>();
            DeviceVersion version = viewModel.deviceInfo.version;
            return new List<string>()
                {
                    "Blk", "CmdBlk", "InRef1", "BlkRef1", "ClcExp", "ClcStr", "ClcMth", "ClcMod",
                    "ClcIntvTyp", "ClcIntvPer", "NumSubIntv", "ClcRfTyp", "ClcRfPer", "ClcSrc", "ClcNxTmms", "InSyn",
                };
        }

        public static bool Iec61850_ModelNode_IsFcUnAvailable(Iec61850.ModelNode node)
        {
            // Nodes with functional constraint SG, SE or SV are unavailable.
            if (node.TypeFC == Iec61850.TypeFunctionalConstrain.SG || node.TypeFC == Iec61850.TypeFunctionalConstrain.SE || node.TypeFC == Iec61850.TypeFunctionalConstrain.SV)
                return true;
            return false;
        }

        public static bool Iec61850_ModelNode_IsNameUnAvailable(Iec61850.ModelNode node)
        {
            // Matches node.Name exactly and case-sensitively against both lists. A node whose
            // GetViewModel returns null matches neither list.
            List<string> commonNames = Iec61850_ModelNode_NameCommonUnAvailableList(node.GetViewModel());
            if (commonNames.IndexOf(node.Name) >= 0)
                return true;
            List<string> names = Iec61850_ModelNode_NameUnAvailableList(node.GetViewModel());
            if (names.IndexOf(node.Name) >= 0)
                return true;
            return false;
        }

        public static bool Iec61850_ModelNode_IsAvailable(Iec61850.ModelNode node)
        {
            // Combines both tests; the name test runs only for nodes that pass the constraint
            // test.
            if (Iec61850_ModelNode_IsFcUnAvailable(node))
                return false;
            if (Iec61850_ModelNode_IsNameUnAvailable(node))
                return false;
            return true;
        }

        public static string Iec61850_Validation_Digit(string s)
        {
            // Null or empty becomes an empty string first, since Regex.Replace throws
            // ArgumentNullException on null. Then every run of non-digits is removed, so "a1b22"
            // gives "122".
            if (string.IsNullOrEmpty(s))
                s = string.Empty;
            return Regex.Replace(s, "[^0-9]+", "", RegexOptions.None);
        }

        public static string Iec61850_Validation_VisibleString(string s)
        {
            if (string.IsNullOrEmpty(s))
                s = string.Empty;
            // Removes any character outside the class: Latin letters, digits, space and the listed
            // punctuation. Cyrillic letters, tabs and the double quote are stripped. Inside the
            // class ",-." is a range from comma to full stop, so the hyphen is kept.
            return Regex.Replace(s, "[^a-zA-Z0-9 !'#$%&'()*+,-./:;<=>?@[\\]^_ˋ{|}‾]", "", RegexOptions.None);
        }

        public static string Iec61850_Validation_NameVisibleString(string s)
        {
            if (string.IsNullOrEmpty(s))
                s = string.Empty;
            // Keeps only Latin letters, digits and underscore, so "LD-1 x" gives "LD1x".
            return Regex.Replace(s, "[^a-zA-Z0-9_]", "", RegexOptions.None);
        }

        public static string Iec61850_Validation_StartAlphaCharacter(string s)
        {
            if (string.IsNullOrEmpty(s))
                s = string.Empty;
            // Removes the leading run of non-letters, so "12_ab3" gives "ab3" and "123" gives an
            // empty string. Characters after the first letter are untouched.
            return Regex.Replace(s, "^[^a-zA-Z]+", "", RegexOptions.None);
        }

        public static string Iec61850_Validation_StartUpperAlphaCharacter(string s)
        {
            if (string.IsNullOrEmpty(s))
                s = string.Empty;
            // Removes everything before the first upper-case Latin letter, lower-case letters
            // included, so "xyAb" gives "Ab". A string with no upper-case letter becomes empty.
            return Regex.Replace(s, "^[^A-Z]+", "", RegexOptions.None);
        }

        public static string Iec61850_Validation_ApTitle(string s)
        {
            if (string.IsNullOrEmpty(s))
                s = string.Empty;
            // Keeps digits and commas, so "1, 3, 9999" gives "1,3,9999".
            return Regex.Replace(s, "[^\\d,]", "", RegexOptions.None);
        }

        public static string Iec61850_Validation_LdName(string s)
        {
            if (string.IsNullOrEmpty(s))
                s = string.Empty;
            // Filters to name characters first and then trims the front, so "1-LD_x" becomes
            // "1LD_x" and then "LD_x". The prefix, data set, control block and log name validators
            // below use the same two steps.
            s = Iec61850_Validation_NameVisibleString(s);
            return Iec61850_Validation_StartAlphaCharacter(s);
        }

        public static string Iec61850_Validation_LnPrefix(string s)
        {
            if (string.IsNullOrEmpty(s))
                s = string.Empty;
            // Same two steps as Iec61850_Validation_LdName.
            s = Iec61850_Validation_NameVisibleString(s);
            return Iec61850_Validation_StartAlphaCharacter(s);
        }

        public static string Iec61850_Validation_DataObjectClassName(string s)
        {
            if (string.IsNullOrEmpty(s))
                s = string.Empty;
            // Like the name validators but must start upper-case: "my_Obj" survives filtering
            // unchanged and then becomes "Obj".
            s = Iec61850_Validation_NameVisibleString(s);
            return Iec61850_Validation_StartUpperAlphaCharacter(s);
        }

        public static string Iec61850_Validation_ObjectRefference(string s)
        {
            if (string.IsNullOrEmpty(s))
                s = string.Empty;
            // Also keeps "$" and "/", the separators used in object references, so "1LD/LLN0$ST"
            // gives "LD/LLN0$ST".
            s = Regex.Replace(s, "[^a-zA-Z0-9_$/]", "", RegexOptions.None);
            return Iec61850_Validation_StartAlphaCharacter(s);
        }

        public static string Iec61850_Validation_DataInstanceID(string s)
        {
            if (string.IsNullOrEmpty(s))
                s = string.Empty;
            // Digits only, via Iec61850_Validation_Digit.
            return Iec61850_Validation_Digit(s);
        }

        public static string Iec61850_Validation_DataSetName(string s)
        {
            if (string.IsNullOrEmpty(s))
                s = string.Empty;
            // Same two steps as Iec61850_Validation_LdName.
            s = Iec61850_Validation_NameVisibleString(s);
            return Iec61850_Validation_StartAlphaCharacter(s);
        }

        public static string Iec61850_Validation_CBName(string s)
        {
            if (string.IsNullOrEmpty(s))
                s = string.Empty;
            // Same two steps as Iec61850_Validation_LdName.
            s = Iec61850_Validation_NameVisibleString(s);
            return Iec61850_Validation_StartAlphaCharacter(s);
        }

        public static string Iec61850_Validation_LogName(string s)
        {
            if (string.IsNullOrEmpty(s))
                s = string.Empty;
            // Same two steps as Iec61850_Validation_LdName.
            s = Iec61850_Validation_NameVisibleString(s);
            return Iec61850_Validation_StartAlphaCharacter(s);
        }

        public static bool Iec61850_Report_IsBufferedIsAvailable(Encs3mEXViewModel viewModel)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            // ver_proshivka 7 or later, the same level that offers edition 2.0.
            if (version.ver_proshivka >= 7)
                return true;
            return false;
        }

        public static bool Iec61850_Goose_ListEthernetPortsIsAvailable(Encs3mEXViewModel viewModel)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            // ver_proshivka 2 or later, matching the GOOSE port list that offers one port per LAN
            // from that version.
            if (version.ver_proshivka >= 2)
                return true;
            return false;
        }

        public static bool Iec61850_Client_ControlValueSettingsAvalability(Encs3mEXViewModel viewModel)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            // (1, 4, 7) threshold.
            if (IsVersionNewer(version, 1, 4, 7))
                return true;
            return false;
        }

        public static bool Iec61850_Control_TimeConfirmedIsSupport(Encs3mEXViewModel viewModel)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            // (1, 4, 7) threshold.
            if (IsVersionNewer(version, 1, 4, 7))
                return true;
            return false;
        }

        public static bool Iec61850_Control_CheckPositionReachedIsSupport(Encs3mEXViewModel viewModel)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            // (1, 5, 10) threshold.
            if (IsVersionNewer(version, 1, 5, 10))
                return true;
            return false;
        }

        /// <summary>
        /// Decides which value sources a mapping node may use. DataType 0 allows Internal only. MX
        /// and ST nodes under Mod, Beh, Sim or LocSta also allow only Internal, while other MX and
        /// ST nodes get Internal, Value and ValueRef. No other functional constraint ever gets
        /// ValueRef. They receive Internal plus Value, except the listed NamPlt attributes, which
        /// are Internal only. Example: a CF node gives Internal and Value.
        /// </summary>
        public static List<Iec61850.MappingValueTypeEnum> Iec61850_Mapping_Node_GetTypeList(Encs3mEXViewModel viewModel, Iec61850.MappingNode node)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            if (node.DataType == 0)
            {
                return new List<Iec61850.MappingValueTypeEnum>()
                    {
                        Iec61850.MappingValueTypeEnum.Internal,
                    };
            }
            if (node.TypeFC == Iec61850.TypeFunctionalConstrain.MX || node.TypeFC == Iec61850.TypeFunctionalConstrain.ST)
            {
                // The null-conditional keeps an MX or ST node without a parent from throwing; such
                // a node reaches the final return and gets all three sources.
                if (node.ParentNode?.Name == "Mod" || node.ParentNode?.Name == "Beh" || node.ParentNode?.Name == "Sim" || node.ParentNode?.Name == "LocSta")
                {
                    return new List<Iec61850.MappingValueTypeEnum>()
                        {
                            Iec61850.MappingValueTypeEnum.Internal,
                        };
                }
            }
            else
            {
                if (node.ParentNode.Name == "NamPlt")
                {
                    if (node.Name == "vendor" || node.Name == "swRev" || node.Name == "d" || node.Name == "configRev" || node.Name == "ldNs")
                    {
                        return new List<Iec61850.MappingValueTypeEnum>()
                            {
                                Iec61850.MappingValueTypeEnum.Internal,
                            };
                    }
                }
                return new List<Iec61850.MappingValueTypeEnum>()
                    {
                        Iec61850.MappingValueTypeEnum.Internal,
                        Iec61850.MappingValueTypeEnum.Value,
                    };
            }
            return new List<Iec61850.MappingValueTypeEnum>()
                {
                    Iec61850.MappingValueTypeEnum.Internal,
                    Iec61850.MappingValueTypeEnum.Value,
                    Iec61850.MappingValueTypeEnum.ValueRef,
                };
        }

        public static bool Iec61850_Mapping_Node_TsTypeIsSupport(Encs3mEXViewModel viewModel)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            // (1, 5, 10) threshold.
            if (IsVersionNewer(version, 1, 5, 10))
                return true;
            return false;
        }

        public static List<string> Iec61850_Mapping_Node_GetTsTypeList(Encs3mEXViewModel viewModel, Iec61850.MappingNode node)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            List<string> types = new List<string>()
                {
                    $"2 {Properties.Localization.Ts}",
                };
            // The Ts entry is always offered; the DoubleTs entry is added from (1, 5, 10), the
            // same gate as Iec61850_Mapping_Node_TsTypeIsSupport.
            if (IsVersionNewer(version, 1, 5, 10))
                types.Add($"1 {Properties.Localization.DoubleTs}");
            return types;
        }

        public static bool Iec61850_Mapping_Control_IsTwoDO(Encs3mEXViewModel viewModel)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            // ver_proshivka 7 or later.
            if (version.ver_proshivka >= 7)
                return true;
            return false;
        }
        #endregion

    }
}
