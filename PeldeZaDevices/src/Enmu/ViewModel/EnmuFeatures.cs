/*
 * Decides, from the connected controller's firmware version in viewModel.deviceInfo.version and
 * from the current settings in EnmuViewModel, which device types, group and frame types, ports,
 * protocols and settings the configuration UI offers and shows. Much of it is static descriptor
 * tables plus lookup methods that filter them and fall back to null, a default or the first entry
 * when nothing matches. Several port lookups write Index, ShortDescription or Description back
 * onto shared descriptor objects, so the values a caller sees depend on the last such call.
 * Channel column helpers come in threes: a per-channel test, a header test that asks whether any
 * channel passes, and a Visibility result that combines both. The remaining helpers convert packed
 * settings bytes and timeouts to and from their UI values, and strip characters from IEC 61850
 * names.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Media;
using PeldeZa.Devices.Enmu.ViewModel.Iec61850;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Enmu.ViewModel
{
    ///<summary>Список особенностей на основе версии контроллера</summary>
    public static class EnmuFeatures
    {
        /// <summary>
        /// Returns true when the controller version is at or above a threshold passed as
        /// (ver_microprogramms, subver_microprogramms, ver_proshivka). The parameter order puts
        /// ver_proshivka last, although it is compared first. Because &amp;&amp; binds tighter than
        /// ||, the condition is three ORed cases: a higher ver_proshivka; an equal ver_proshivka
        /// with a higher ver_microprogramms; or both equal with subver_microprogramms at least the
        /// threshold. Example with threshold (1, 6, 6), written as
        /// ver_proshivka.ver_microprogramms.subver: 6.1.6 passes on the third case, 6.1.5 fails,
        /// 6.2.0 passes on the second and 7.0.0 passes on the first.
        /// </summary>
        private static bool IsVersionNewer(DeviceVersion version, UInt32 ver_microprogramms, UInt32 subver_microprogramms, UInt32 ver_proshivka)
        {
            if ((version.ver_proshivka > ver_proshivka) ||
                (version.ver_proshivka == ver_proshivka) && (version.ver_microprogramms > ver_microprogramms) ||
                (version.ver_proshivka == ver_proshivka) && (version.ver_microprogramms == ver_microprogramms) && (version.subver_microprogramms >= subver_microprogramms))
            {
                return true;
            }
            return false;
        }

        ///<summary>Список объектов - типов устройств, доступных для связи с коммуникатором Энком.</summary>
        private static List<PollingDeviceDescriptor> ListPollingDevices = new List<PollingDeviceDescriptor>()
        {
            new PollingDeviceDescriptor(iTypeIndex:  0, eType:  TypePollingDeviceEnum.Iec101Ied,     sDescription: "IEC101/IEC104"),
            new PollingDeviceDescriptor(iTypeIndex: 20, eType:  TypePollingDeviceEnum.Iec103Ied,     sDescription: "IEC103"),
            new PollingDeviceDescriptor(iTypeIndex: 13, eType:  TypePollingDeviceEnum.ModbusIed,     sDescription: "Modbus"),
            new PollingDeviceDescriptor(iTypeIndex: 15, eType:  TypePollingDeviceEnum.Goose,         sDescription: "GOOSE IEC61850"),
            new PollingDeviceDescriptor(iTypeIndex:  4, eType:  TypePollingDeviceEnum.Mercury,       sDescription: Localization.Mercury230),
            new PollingDeviceDescriptor(iTypeIndex:  5, eType:  TypePollingDeviceEnum.Set,           sDescription: Localization.Set4Tm03),
            new PollingDeviceDescriptor(iTypeIndex: 14, eType:  TypePollingDeviceEnum.A1800,         sDescription: "A1800"),
            new PollingDeviceDescriptor(iTypeIndex: 19, eType:  TypePollingDeviceEnum.GrandElectro,  sDescription: "CC-301"),
            new PollingDeviceDescriptor(iTypeIndex: 21, eType:  TypePollingDeviceEnum.Sirius,        sDescription: Localization.SiriusDevice),
            new PollingDeviceDescriptor(iTypeIndex: 17, eType:  TypePollingDeviceEnum.Bzp01,         sDescription: Localization.Bzp01),
            new PollingDeviceDescriptor(iTypeIndex: 16, eType:  TypePollingDeviceEnum.Bzp0203,       sDescription: Localization.Bzp02_03),
            new PollingDeviceDescriptor(iTypeIndex: 22, eType:  TypePollingDeviceEnum.Sepam,         sDescription: Localization.SEPAM),
            new PollingDeviceDescriptor(iTypeIndex: 23, eType:  TypePollingDeviceEnum.Bmrz,          sDescription: Localization.BMRZ),
            new PollingDeviceDescriptor(iTypeIndex: 18, eType:  TypePollingDeviceEnum.AbbEkip,       sDescription: "ABB Emax/Tmax"),
            new PollingDeviceDescriptor(iTypeIndex:  6, eType:  TypePollingDeviceEnum.Aet,           sDescription: Localization.Aet),
            new PollingDeviceDescriptor(iTypeIndex: 11, eType:  TypePollingDeviceEnum.Enip,          sDescription: OEM.Enip2 + " (FT3)"),
            new PollingDeviceDescriptor(iTypeIndex: 12, eType:  TypePollingDeviceEnum.Enmv,          sDescription: OEM.Enmv1 + " (FT3)"),
            new PollingDeviceDescriptor(iTypeIndex:  1, eType:  TypePollingDeviceEnum.Ipc3,          sDescription: Localization.Pc6806_03),
            new PollingDeviceDescriptor(iTypeIndex:  2, eType:  TypePollingDeviceEnum.Ipc17,         sDescription: Localization.Pc6806_07),
            new PollingDeviceDescriptor(iTypeIndex: 10, eType:  TypePollingDeviceEnum.Ms1201,        sDescription: Localization.Ms1201),
            new PollingDeviceDescriptor(iTypeIndex:  3, eType:  TypePollingDeviceEnum.Ms1202,        sDescription: Localization.Ms1202),
            new PollingDeviceDescriptor(iTypeIndex:  8, eType:  TypePollingDeviceEnum.Ms1210,        sDescription: Localization.Ms1210),
            new PollingDeviceDescriptor(iTypeIndex:  7, eType:  TypePollingDeviceEnum.Ms1218,        sDescription: Localization.Ms1218),
            new PollingDeviceDescriptor(iTypeIndex:  9, eType:  TypePollingDeviceEnum.Ms1220,        sDescription: Localization.Ms1220),
            new PollingDeviceDescriptor(iTypeIndex: 24, eType:  TypePollingDeviceEnum.SumInternal,   sDescription: Localization.SumInternal),
            new PollingDeviceDescriptor(iTypeIndex: 25, eType:  TypePollingDeviceEnum.Ce6850m,        sDescription: Localization.CE850M_Device),
            new PollingDeviceDescriptor(iTypeIndex: 26, eType:  TypePollingDeviceEnum.InternalDevice, sDescription: "Onboard IO"),
            new PollingDeviceDescriptor(iTypeIndex: 27, eType:  TypePollingDeviceEnum.InternalDIDevice, sDescription: "Onboard DIO"),
            new PollingDeviceDescriptor(iTypeIndex: 28, eType:  TypePollingDeviceEnum.LogicDO, sDescription: Localization.Device_AutoDO),
        };

        ///<summary>Получение списка объектов - типов устройств, доступных для связи с коммуникатором Энком.</summary>
        public static List<PollingDeviceDescriptor> GetListPollingDevices(EnmuViewModel viewModel)
        {
            // The table is filtered by TypeIndex, not by position. Rows are kept in display order
            // while their TypeIndex values run from 0 to 28 out of order, so the result keeps the
            // display order of ListPollingDevices.
            DeviceVersion version = viewModel.deviceInfo.version;
            // From ver_proshivka 5 the cut-off 28 admits every row, LogicDO included. Older
            // versions use 27, which drops LogicDO, the only row with TypeIndex 28. A new device
            // type given a TypeIndex above 28 would be left out on every version until these
            // limits change.
            if (version.ver_proshivka >= 5)
            {
                // ToList returns a new list on each call, but its elements are the shared
                // descriptor objects of the static table.
                return ListPollingDevices.Where(d => d.TypeIndex <= 28).ToList();
            }
            else
            {
                return ListPollingDevices.Where(d => d.TypeIndex <= 27).ToList();
            }
        }

        ///<summary>Получение описания типа устройства, доступного для связи с коммуникатором Энком.</summary>
        public static String GetPollingDeviceDescription(TypePollingDeviceEnum type)
        {
            // First throws InvalidOperationException when the type has no row in
            // ListPollingDevices, so every enum value passed here needs a row in that table. If a
            // type had two rows, the earlier row's description would win.
            return ListPollingDevices.Where(d => d.Type == type).First().Description;
        }

        ///<summary>Создание устройства с заданным типом.</summary>
        public static Device CreateDevice(TypePollingDeviceEnum type, EnmuViewModel viewModel)
        {
            // Maps each polling device type to its device class, each built with the same
            // EnmuViewModel. Aet and AbbEkip also receive a fixed model argument, AET400 and
            // EMAX2. A value without a case, such as a newly added enum member, reaches default
            // and yields an Iec101Device rather than an error. A new device type therefore needs
            // both a case here and a row in ListPollingDevices.
            switch (type)
            {
                case TypePollingDeviceEnum.Iec101Ied:
                    {
                        return new Iec101Device(viewModel);
                    }
                case TypePollingDeviceEnum.Ipc3:
                    {
                        return new Ipc3Device(viewModel);
                    }
                case TypePollingDeviceEnum.Ipc17:
                    {
                        return new Ipc17Device(viewModel);
                    }
                case TypePollingDeviceEnum.Ms1202:
                    {
                        return new Ms1202Device(viewModel);
                    }
                case TypePollingDeviceEnum.Mercury:
                    {
                        return new MercuryDevice(viewModel);
                    }
                case TypePollingDeviceEnum.Set:
                    {
                        return new SetDevice(viewModel);
                    }
                case TypePollingDeviceEnum.Aet:
                    {
                        return new AetDevice(viewModel, AetModel.AET400);
                    }
                case TypePollingDeviceEnum.Ms1220:
                    {
                        return new Ms1220Device(viewModel);
                    }
                case TypePollingDeviceEnum.Ms1218:
                    {
                        return new Ms1218Device(viewModel);
                    }
                case TypePollingDeviceEnum.Ms1210:
                    {
                        return new Ms1210Device(viewModel);
                    }
                case TypePollingDeviceEnum.Ms1201:
                    {
                        return new Ms1201Device(viewModel);
                    }
                case TypePollingDeviceEnum.Enip:
                    {
                        return new EnipDevice(viewModel);
                    }
                case TypePollingDeviceEnum.Enmv:
                    {
                        return new EnmvDevice(viewModel);
                    }
                case TypePollingDeviceEnum.ModbusIed:
                    {
                        return new ModbusDevice(viewModel);
                    }
                case TypePollingDeviceEnum.A1800:
                    {
                        return new A1800Device(viewModel);
                    }
                case TypePollingDeviceEnum.Goose:
                    {
                        return new GooseDevice(viewModel);
                    }
                case TypePollingDeviceEnum.Bzp0203:
                    {
                        return new Bzp0203Device(viewModel);
                    }
                case TypePollingDeviceEnum.Bzp01:
                    {
                        return new Bzp01Device(viewModel);
                    }
                case TypePollingDeviceEnum.AbbEkip:
                    {
                        return new AbbEkipDevice(viewModel, AbbEkipModel.EMAX2);
                    }
                case TypePollingDeviceEnum.GrandElectro:
                    {
                        return new GranElectroDevice(viewModel);
                    }
                case TypePollingDeviceEnum.Iec103Ied:
                    {
                        return new Iec103Device(viewModel);
                    }
                case TypePollingDeviceEnum.Sirius:
                    {
                        return new SiriusDevice(viewModel);
                    }
                case TypePollingDeviceEnum.Sepam:
                    {
                        return new SepamDevice(viewModel);
                    }
                case TypePollingDeviceEnum.Bmrz:
                    {
                        return new BmrzDevice(viewModel);
                    }
                case TypePollingDeviceEnum.SumInternal:
                    {
                        return new SumInternalDevice(viewModel);
                    }
                case TypePollingDeviceEnum.Ce6850m:
                    {
                        return new Ce6850mDevice(viewModel);
                    }
                case TypePollingDeviceEnum.InternalDevice:
                    {
                        return new InternalDevice(viewModel);
                    }
                case TypePollingDeviceEnum.InternalDIDevice:
                    {
                        return new InternalDIDevice(viewModel);
                    }
                case TypePollingDeviceEnum.LogicDO:
                    {
                        return new LogicDODevice(viewModel);
                    }
                default:
                    {
                        // Fallback for any type not listed above: the caller gets an IEC101 device
                        // without any signal that the type was unknown.
                        return new Iec101Device(viewModel);
                    }
            }
        }

        ///<summary>Список объектов - типов группы точек процесса.</summary>
        private static List<EnumDescriptor> ListGroupTypes = new List<EnumDescriptor>()
        {
            new EnumDescriptor(iEnumIndex:0, iIndex:0, eCode:0, sShortDescription:Localization.M_SP,       sDescription:Localization.SinglePointInformation),
            new EnumDescriptor(iEnumIndex:1, iIndex:0, eCode:1, sShortDescription:Localization.M_DP,       sDescription:Localization.DoublePointInformation),
            new EnumDescriptor(iEnumIndex:2, iIndex:1, eCode:2, sShortDescription:Localization.M_ST,       sDescription:Localization.StepPositionInformation),
            new EnumDescriptor(iEnumIndex:3, iIndex:2, eCode:3, sShortDescription:Localization.M_ME,       sDescription:Localization.M_ME_Description),
            new EnumDescriptor(iEnumIndex:4, iIndex:3, eCode:4, sShortDescription:Localization.M_IT,       sDescription:Localization.M_IT_Description),
            new EnumDescriptor(iEnumIndex:5, iIndex:3, eCode:5, sShortDescription:Localization.M_BO,       sDescription:Localization.DiscreteInformationBitstring32)
        };

        ///<summary>Получение списка объектов - типов группы точек процесса.</summary>
        public static List<EnumDescriptor> GetListGroupTypes()
        {
            // Returns the shared static list itself, not a copy. Adding, removing or editing rows
            // through the result changes what every later lookup in this class sees.
            return ListGroupTypes;
        }

        ///<summary>Получение типов группы точек процесса для заданного типа группы точек процесса.</summary>
        public static EnumDescriptor GetGroupType(GroupTypeEnum type)
        {
            // Looks rows up by EnumIndex, which in this table equals the row's position and the
            // enum's numeric value. Index is shared by pairs of rows (EnumIndex 0 and 1 both have
            // Index 0, and 4 and 5 both have Index 3), but EnumIndex values are distinct, so at
            // most one row matches here.
            List<EnumDescriptor> list = GetListGroupTypes()?.Where(d => d.EnumIndex == (byte)type).ToList();
            if (list.Count > 0)
            {
                return list.First();
            }
            // No row has this EnumIndex, so null is returned. GetGroupTypeIndex reads .Index from
            // the result without a check, so there this case becomes a NullReferenceException.
            return null;
        }

        ///<summary>Получение типов группы точек процесса для варианта группы точек процесса.</summary>
        public static EnumDescriptor GetGroupType(EnmuViewModel viewModel, PeldeZa.Devices.Enmu.Model.TGroup_descriptor group)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            // Here the group's stored GroupType is matched against Index, the code shared by
            // paired rows, so the list can hold two candidates and the branches below pick one of
            // them. Example: GroupType 0 yields the rows with EnumIndex 0 and 1.
            List<EnumDescriptor> list = GetListGroupTypes()?.Where(d => d.Index == group.GroupType).ToList();
            if (list.Count > 0)
            {
                // For the Ts group type the pair that shares the Index is split by use_2bit_TC:
                // any nonzero value selects the row with EnumIndex 1, and zero selects EnumIndex
                // 0. First throws if the filtered list lacks the chosen row.
                if (group.GroupType == (int)GroupTypeEnum.Ts)
                {
                    if (group.use_2bit_TC != 0)
                    {
                        return list.Where(g => g.EnumIndex == 1).First();
                    }
                    else
                    {
                        return list.Where(g => g.EnumIndex == 0).First();
                    }
                }
                else if (group.GroupType == (int)GroupTypeEnum.ScalableSumm)
                {
                    // For ScalableSumm the result is the EnumIndex 3 row whenever values are
                    // floats, either because FloatFlag is 1 or because FloatFlag is 0 and
                    // use_float_to_transmit is 1. That row is searched in the full table, not in
                    // the Index-filtered list, so it is found even when group.GroupType differs
                    // from its Index. Any other FloatFlag value, such as 2, falls through to the
                    // first filtered row.
                    if (group.FloatFlag == 1)
                    {
                        list = GetListGroupTypes()?.Where(g => g.EnumIndex == 3).ToList();
                        return list.Where(g => g.EnumIndex == 3).First();
                    }
                    else if ((group.FloatFlag == 0) && (group.use_float_to_transmit == 1))
                    {
                        list = GetListGroupTypes()?.Where(g => g.EnumIndex == 3).ToList();
                        return list.Where(g => g.EnumIndex == 3).First();
                    }
                }
                // All other group types, and ScalableSumm groups without floats, take the first
                // row that shares the Index, which is the one declared earlier in ListGroupTypes.
                return list.First();
            }
            // No row carries this Index, so the group type is unknown and the caller gets null.
            return null;
        }

        ///<summary>Получение индекса типа группы для заданного типа группы.</summary>
        public static int GetGroupTypeIndex(GroupTypeEnum type)
        {
            // Converts an enum value into the Index code stored in group descriptors. Example: the
            // enum value whose row has EnumIndex 4 returns Index 3, the same Index as EnumIndex 5.
            // Throws NullReferenceException when GetGroupType finds no row.
            return GetGroupType(type).Index;
        }

        ///<summary>Список объектов - типов точек процесса масштабируемой сумматики.</summary>
        private static List<EnumDescriptor> ListGroupTitTypes = new List<EnumDescriptor>()
        {
            new EnumDescriptor(iEnumIndex:0, iIndex:2, eCode:0, sShortDescription:"short",       sDescription:Localization.M_ME_ShortDesciption),
            new EnumDescriptor(iEnumIndex:1, iIndex:3, eCode:1, sShortDescription:"long",       sDescription:Localization.M_ME_LongDesciption),
            new EnumDescriptor(iEnumIndex:2, iIndex:3, eCode:2, sShortDescription:"float",       sDescription:Localization.M_ME_FloatDesciption)
        };

        ///<summary>Получение списка объектов - типов точек процесса масштабируемой сумматики.</summary>
        public static List<EnumDescriptor> GetListGroupTitTypes()
        {
            // Shared static list, returned without copying.
            return ListGroupTitTypes;
        }

        ///<summary>Получение типов точек процесса по заданному типу группы точек процесса.</summary>
        public static EnumDescriptor GetGroupTitType(GroupTitTypeEnum type)
        {
            // Matches by EnumIndex, which in this table is 0, 1 or 2; any other value returns
            // null.
            List<EnumDescriptor> list = GetListGroupTitTypes()?.Where(d => d.EnumIndex == (byte)type).ToList();
            if (list.Count > 0)
            {
                return list.First();
            }
            return null;
        }

        ///<summary>Получение типов точек процесса для варианта группы точек процесса.</summary>
        public static EnumDescriptor GetGroupTitType(EnmuViewModel viewModel, PeldeZa.Devices.Enmu.Model.TGroup_descriptor group)
        {
            DeviceVersion version = viewModel.deviceInfo.version;

            // The filters below build new lists with ToList, so the shared table itself is not
            // changed by this method.
            List<EnumDescriptor> list = GetListGroupTitTypes();
            // FloatFlag 1 narrows the candidates to the float row (EnumIndex 2). Every other
            // FloatFlag value, 0 and 2 included, keeps the short and long rows (EnumIndex 0 and
            // 1).
            if (group.FloatFlag == 1)
            {
                list = list?.Where(d => d.EnumIndex == 2).ToList();
            }
            else
            {
                list = list?.Where(d => d.EnumIndex != 2).ToList();
            }
            if (list.Count > 0)
            {
                // A float group takes the float row directly; its GroupType is not looked at.
                if (group.FloatFlag == 1)
                {
                    return list.First();
                }
                // Otherwise GroupType selects by Index: 2 gives the short row and 3 the long row.
                // Example: FloatFlag 0 with GroupType 3 returns the long row. Any other GroupType
                // leaves the list empty, and First then throws InvalidOperationException.
                list = list?.Where(d => d.Index == group.GroupType).ToList();
                return list.First();
            }
            // With the table as declared, the filtered list is not empty, so null is returned only
            // if the shared table has lost its rows.
            return null;
        }

        ///<summary>Список объектов - типов кадров IEC104/IEC101.</summary>
        private static List<KadrTypeDescriptor> ListKadrTypes = new List<KadrTypeDescriptor>()
        {
            new KadrTypeDescriptor(iType: KadrType.Kadr1, gType: GroupTypeEnum.Ts, iCode: 1, sDescription: Localization.Iec104SinglePointInformation),
            new KadrTypeDescriptor(iType: KadrType.Kadr3, gType: GroupTypeEnum.DoubleTs, iCode: 3, sDescription: Localization.Iec104DoublePointInformation),
            new KadrTypeDescriptor(iType: KadrType.Kadr5, gType: GroupTypeEnum.DiscreteInformation, iCode: 5, sDescription: Localization.Iec104StepPositionInformation),
            new KadrTypeDescriptor(iType: KadrType.Kadr7, gType: GroupTypeEnum.Bitstring32, iCode: 7,  sDescription: Localization.Iec104BitstringOf32Bit),
            new KadrTypeDescriptor(iType: KadrType.Kadr9, gType: GroupTypeEnum.ScalableSumm, iCode: 9,  sDescription: Localization.Iec104MeasuredValueNormalizedValue),
            new KadrTypeDescriptor(iType: KadrType.Kadr11, gType: GroupTypeEnum.ScalableSumm, iCode: 11, sDescription: Localization.Iec104MeasuredValueScaledValue),
            new KadrTypeDescriptor(iType: KadrType.Kadr13, gType: GroupTypeEnum.ScalableSumm, iCode: 13, sDescription: Localization.Iec104MeasuredValueShortFloatingPointValue),
            new KadrTypeDescriptor(iType: KadrType.Kadr15, gType: GroupTypeEnum.IntegrSumm, iCode: 15, sDescription: Localization.Iec104IntegratedTotals),
            new KadrTypeDescriptor(iType: KadrType.Kadr30, gType: GroupTypeEnum.Ts, iCode: 30, sDescription: Localization.Iec104SinglePointInformationWithTimeTagCP56Time2a),
            new KadrTypeDescriptor(iType: KadrType.Kadr31, gType: GroupTypeEnum.DoubleTs, iCode: 31, sDescription: Localization.Iec104DoublePointInformationWithTimeTagCP56Time2a),
            new KadrTypeDescriptor(iType: KadrType.Kadr32, gType: GroupTypeEnum.DiscreteInformation, iCode: 32, sDescription: Localization.Iec104StepPositionInformationWithTimeTagCP56Time2a),
            new KadrTypeDescriptor(iType: KadrType.Kadr33, gType: GroupTypeEnum.Bitstring32, iCode: 33, sDescription: Localization.Iec104BitstringOf32BitWithTimeTagCP56Time2a),
            new KadrTypeDescriptor(iType: KadrType.Kadr34, gType: GroupTypeEnum.ScalableSumm, iCode: 34, sDescription: Localization.Iec104MeasuredValueNormalizedValueWithTimeTagCP56Time2a),
            new KadrTypeDescriptor(iType: KadrType.Kadr35, gType: GroupTypeEnum.ScalableSumm, iCode: 35, sDescription: Localization.Iec104MeasuredValueScaledValueWithTimeTagCP56Time2a),
            new KadrTypeDescriptor(iType: KadrType.Kadr36, gType: GroupTypeEnum.ScalableSumm, iCode: 36, sDescription: Localization.Iec104MeasuredValueShortFloatingPointValueWithTimeTagCP56Time2a),
            new KadrTypeDescriptor(iType: KadrType.Kadr37, gType: GroupTypeEnum.IntegrSumm, iCode: 37, sDescription: Localization.Iec104IntegratedTotalsWithTimeTagCP56Time2a)
        };

        ///<summary>Получение списка объектов - типов кадров IEC104/IEC101.</summary>
        public static List<KadrTypeDescriptor> GetListKadrTypes()
        {
            // Returns the shared static list, not a copy.
            return ListKadrTypes;
        }

        ///<summary>Получение списка объектов - типов кадров IEC104/IEC101 для заданного типа группы.</summary>
        public static List<KadrTypeDescriptor> GetListKadrTypesAdaptive(EnmuViewModel viewModel, Group group)
        {
            DeviceVersion version = viewModel.deviceInfo.version;

            // For the adaptive algorithm, Ts and DoubleTs groups are limited to the frame types
            // whose description keys name a CP56Time2a time tag, Kadr30 and Kadr31. The background
            // and Command100 lists give the untagged Kadr1 and Kadr3 instead.
            if (group.GroupType.EnumIndex == (int)GroupTypeEnum.Ts)
            {
                return ListKadrTypes.Where(k => k.Type == KadrType.Kadr30).ToList();
            }
            if (group.GroupType.EnumIndex == (int)GroupTypeEnum.DoubleTs)
            {
                return ListKadrTypes.Where(k => k.Type == KadrType.Kadr31).ToList();
            }
            if (group.GroupType.EnumIndex == (int)GroupTypeEnum.ScalableSumm)
            {
                // TitType EnumIndex 1 and 2 are the long and float rows of ListGroupTitTypes. Both
                // are offered only Kadr13 and Kadr36, whose description keys name short
                // floating-point values. The short row (EnumIndex 0) falls through to every
                // ScalableSumm frame.
                if ((group.TitType.EnumIndex == 2) || (group.TitType.EnumIndex == 1))
                {
                    return ListKadrTypes.Where(k => (k.Type == KadrType.Kadr13) || (k.Type == KadrType.Kadr36)).ToList();
                }
            }
            // General case: every frame whose GroupType equals the group's EnumIndex, in table
            // order. Example: a short ScalableSumm group gets Kadr9, 11, 13, 34, 35 and 36. A
            // group type with no frame rows gets an empty list.
            return ListKadrTypes.Where(k => (int)k.GroupType == group.GroupType.EnumIndex).ToList();
        }

        ///<summary>Получение списка объектов - типов кадров IEC104/IEC101 периодического опроса для заданного типа группы.</summary>
        public static List<KadrTypeDescriptor> GetListKadrTypesPeriodic(EnmuViewModel viewModel, Group group)
        {
            DeviceVersion version = viewModel.deviceInfo.version;

            // Same rule as the adaptive list except that Ts and DoubleTs are not narrowed, so a Ts
            // group gets both Kadr1 and Kadr30 from the general filter below.
            if (group.GroupType.EnumIndex == (int)GroupTypeEnum.ScalableSumm)
            {
                if ((group.TitType.EnumIndex == 2) || (group.TitType.EnumIndex == 1))
                {
                    return ListKadrTypes.Where(k => (k.Type == KadrType.Kadr13) || (k.Type == KadrType.Kadr36)).ToList();
                }
            }
            return ListKadrTypes.Where(k => (int)k.GroupType == group.GroupType.EnumIndex).ToList();
        }

        /// <summary>
        /// Frame choices for the background algorithm. Ts and DoubleTs are narrowed to the untagged
        /// Kadr1 and Kadr3; the ScalableSumm and general rules match the other frame lists.
        /// </summary>
        public static List<KadrTypeDescriptor> GetListKadrTypesBackGround(EnmuViewModel viewModel, Group group)
        {
            DeviceVersion version = viewModel.deviceInfo.version;

            if (group.GroupType.EnumIndex == (int)GroupTypeEnum.Ts)
            {
                return ListKadrTypes.Where(k => k.Type == KadrType.Kadr1).ToList();
            }
            if (group.GroupType.EnumIndex == (int)GroupTypeEnum.DoubleTs)
            {
                return ListKadrTypes.Where(k => k.Type == KadrType.Kadr3).ToList();
            }
            if (group.GroupType.EnumIndex == (int)GroupTypeEnum.ScalableSumm)
            {
                if ((group.TitType.EnumIndex == 2) || (group.TitType.EnumIndex == 1))
                {
                    return ListKadrTypes.Where(k => (k.Type == KadrType.Kadr13) || (k.Type == KadrType.Kadr36)).ToList();
                }
            }
            return ListKadrTypes.Where(k => (int)k.GroupType == group.GroupType.EnumIndex).ToList();
        }

        ///<summary>Получение списка объектов - типов кадров IEC104/IEC101 общего и группового общего опроса для заданного типа группы.</summary>
        public static List<KadrTypeDescriptor> GetListKadrTypesCommand100(EnmuViewModel viewModel, Group group)
        {
            DeviceVersion version = viewModel.deviceInfo.version;

            // Same rules as GetListKadrTypesBackGround: Ts gets Kadr1, DoubleTs gets Kadr3, long
            // or float ScalableSumm gets Kadr13 and Kadr36, and every other group type is filtered
            // by GroupType.
            if (group.GroupType.EnumIndex == (int)GroupTypeEnum.Ts)
            {
                return ListKadrTypes.Where(k => k.Type == KadrType.Kadr1).ToList();
            }
            if (group.GroupType.EnumIndex == (int)GroupTypeEnum.DoubleTs)
            {
                return ListKadrTypes.Where(k => k.Type == KadrType.Kadr3).ToList();
            }
            if (group.GroupType.EnumIndex == (int)GroupTypeEnum.ScalableSumm)
            {
                if ((group.TitType.EnumIndex == 2) || (group.TitType.EnumIndex == 1))
                {
                    return ListKadrTypes.Where(k => (k.Type == KadrType.Kadr13) || (k.Type == KadrType.Kadr36)).ToList();
                }
            }
            return ListKadrTypes.Where(k => (int)k.GroupType == group.GroupType.EnumIndex).ToList();
        }

        ///<summary>Получение списка объектов - типов кадров IEC104/IEC101 общего и группового общего опроса для заданного типа группы.</summary>
        public static List<KadrTypeDescriptor> GetListKadrTypesCommand101(EnmuViewModel viewModel, Group group)
        {
            DeviceVersion version = viewModel.deviceInfo.version;

            // Same rules as GetListKadrTypesPeriodic. Only long or float ScalableSumm groups are
            // narrowed, so Ts and DoubleTs get both their untagged and their time-tagged frames.
            if (group.GroupType.EnumIndex == (int)GroupTypeEnum.ScalableSumm)
            {
                if ((group.TitType.EnumIndex == 2) || (group.TitType.EnumIndex == 1))
                {
                    return ListKadrTypes.Where(k => (k.Type == KadrType.Kadr13) || (k.Type == KadrType.Kadr36)).ToList();
                }
            }
            return ListKadrTypes.Where(k => (int)k.GroupType == group.GroupType.EnumIndex).ToList();
        }

        ///<summary>Получение типа кадра IEC104/IEC101 для заданного типа кадра.</summary>
        public static KadrTypeDescriptor GetKadrType(byte type)
        {
            // Matches the byte code against each descriptor's ShortDescription. The first matching
            // row wins.
            List<KadrTypeDescriptor> list = GetListKadrTypes().Where(k => k.ShortDescription == type).ToList();
            if (list.Count > 0)
            {
                return list.First();
            }
            // Fallback for unknown codes is the first table row, Kadr1, so a stored code missing
            // from ListKadrTypes is shown as Kadr1 rather than raising an error.
            return GetListKadrTypes().First();
        }

        ///<summary>Список объектов - типов интерфейсов.</summary>
        private static List<EnumDescriptor> ListChannelInterface = new List<EnumDescriptor>()
        {
            new EnumDescriptor(iEnumIndex: 0, iIndex: 0, eCode: 0, sShortDescription: "TCP/IP",       sDescription: "TCP/IP"),
            new EnumDescriptor(iEnumIndex: 1, iIndex: 1, eCode: 1, sShortDescription: "UART",        sDescription: "UART")
        };

        ///<summary>Получение списка объектов - типов интерфейсов, которые доступны для устройства.</summary>
        public static List<EnumDescriptor> GetListChannelInterface(EnmuViewModel viewModel, byte index)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            // Both declared rows have Index 0 or 1, so as declared the filter keeps both TCP/IP
            // and UART. Each call returns a new list holding the shared rows.
            return ListChannelInterface.Where(u => (u.Index == 0) || (u.Index == 1)).ToList();
        }

        ///<summary>Получение типа интерфейса для заданного типа интерфейса.</summary>
        public static EnumDescriptor GetChannelInterface(EnmuViewModel viewModel, byte index, byte uartInterface)
        {
            // Matches the stored interface code against Index. A code other than 0 or 1 falls back
            // to the first row, TCP/IP, instead of failing.
            List<EnumDescriptor> list = GetListChannelInterface(viewModel, index).Where(k => k.Index == uartInterface).ToList();
            if (list.Count > 0)
            {
                return list.First();
            }
            return GetListChannelInterface(viewModel, index).First();
        }

        ///<summary>Список объектов - типов пустого порта.</summary>
        private static List<EnumDescriptor> ListEmptyPort = new List<EnumDescriptor>()
        {
            new EnumDescriptor(iEnumIndex:0, iIndex:0, eCode:2, sShortDescription:"-",       sDescription:"-")
        };

        ///<summary>Список объектов - типов портов Ethernet.</summary>
        public static List<EnumDescriptor> GetListEthernetPort(EnmuViewModel viewModel)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            List<EnumDescriptor> ListEthernetPort = new List<EnumDescriptor>();
            // With two LANs (LanMode 0, see NetWork_Lan_Count) the result takes entries 0 and 2 of
            // the view model's Ethernet port list and skips entry 1; with three LANs it takes the
            // first three. Entry 0 and 2 indexing throws ArgumentOutOfRangeException when the view
            // model list has fewer than three entries, and Take then simply yields fewer ports.
            // The UDP and GOOSE lists below use the same skip.
            if (NetWork_Lan_Count(viewModel) == 2)
            {
                ListEthernetPort.Add(viewModel.NetWorkLans.ListEthernetPort[0]);
                ListEthernetPort.Add(viewModel.NetWorkLans.ListEthernetPort[2]);
            }
            else
            {
                ListEthernetPort.AddRange(viewModel.NetWorkLans.ListEthernetPort.Take(NetWork_Lan_Count(viewModel)));
            }
            return ListEthernetPort;
        }

        ///<summary>Список объектов - типов портов UART.</summary>
        private static List<EnumDescriptor> ListUartPort = new List<EnumDescriptor>()
        {
            new EnumDescriptor(iEnumIndex:0, iIndex:1, eCode:1, sShortDescription:"RS-485-1", sDescription:"RS-485-1"),
            new EnumDescriptor(iEnumIndex:1, iIndex:2, eCode:1, sShortDescription:"RS-485-2", sDescription:"RS-485-2")
        };

        ///<summary>Список объектов - типов портов USB.</summary>
        private static List<EnumDescriptor> ListUsbPort = new List<EnumDescriptor>()
        {
            new EnumDescriptor(iEnumIndex:0, iIndex:11, eCode:1, sShortDescription:"USB", sDescription:"USB")
        };

        ///<summary>Список объектов - типов портов канала связи.</summary>
        private static List<EnumDescriptor> ListChannelPort = new List<EnumDescriptor>()
        {
            new EnumDescriptor(iEnumIndex:0, iIndex:16, eCode:0, sShortDescription:Localization.Channel+"-01", sDescription:Localization.Channel+"-01"),
            new EnumDescriptor(iEnumIndex:1, iIndex:17, eCode:0, sShortDescription:Localization.Channel+"-02", sDescription:Localization.Channel+"-02"),
            new EnumDescriptor(iEnumIndex:2, iIndex:18, eCode:0, sShortDescription:Localization.Channel+"-03", sDescription:Localization.Channel+"-03"),
            new EnumDescriptor(iEnumIndex:3, iIndex:19, eCode:0, sShortDescription:Localization.Channel+"-04", sDescription:Localization.Channel+"-04"),
            new EnumDescriptor(iEnumIndex:4, iIndex:20, eCode:0, sShortDescription:Localization.Channel+"-05", sDescription:Localization.Channel+"-05"),
            new EnumDescriptor(iEnumIndex:5, iIndex:21, eCode:0, sShortDescription:Localization.Channel+"-06", sDescription:Localization.Channel+"-06"),
            new EnumDescriptor(iEnumIndex:6, iIndex:22, eCode:0, sShortDescription:Localization.Channel+"-07", sDescription:Localization.Channel+"-07"),
            new EnumDescriptor(iEnumIndex:7, iIndex:23, eCode:0, sShortDescription:Localization.Channel+"-08", sDescription:Localization.Channel+"-08"),
            new EnumDescriptor(iEnumIndex:8, iIndex:24, eCode:0, sShortDescription:Localization.Channel+"-09", sDescription:Localization.Channel+"-09"),
            new EnumDescriptor(iEnumIndex:9, iIndex:25, eCode:0, sShortDescription:Localization.Channel+"-10", sDescription:Localization.Channel+"-10"),
            new EnumDescriptor(iEnumIndex:10, iIndex:26, eCode:0, sShortDescription:Localization.Channel+"-11", sDescription:Localization.Channel+"-11"),
            new EnumDescriptor(iEnumIndex:11, iIndex:27, eCode:0, sShortDescription:Localization.Channel+"-12", sDescription:Localization.Channel+"-12"),
            new EnumDescriptor(iEnumIndex:12, iIndex:28, eCode:0, sShortDescription:Localization.Channel+"-13", sDescription:Localization.Channel+"-13"),
            new EnumDescriptor(iEnumIndex:13, iIndex:29, eCode:0, sShortDescription:Localization.Channel+"-14", sDescription:Localization.Channel+"-14"),
            new EnumDescriptor(iEnumIndex:14, iIndex:30, eCode:0, sShortDescription:Localization.Channel+"-15", sDescription:Localization.Channel+"-15"),
            new EnumDescriptor(iEnumIndex:15, iIndex:31, eCode:0, sShortDescription:Localization.Channel+"-16", sDescription:Localization.Channel+"-16")
        };

        ///<summary>Получение списка доступных для устройства портов UART</summary>
        public static List<EnumDescriptor> GetDeviceSupportUartInterfacePort(EnmuViewModel viewModel, TypePollingProtocolEnum protocol)
        {
            List<EnumDescriptor> list = new List<EnumDescriptor>();
            DeviceVersion version = viewModel.deviceInfo.version;
            // UART ports are numbered from 1, so RS-485-1 gets Index 1 and RS-485-2 gets Index 2.
            // These Index values are also the 1-based slots in viewModel.AsyncPorts.ListAsyncPorts
            // that are checked at the end.
            byte uartPortIndex = 1;
            switch (protocol)
            {
                // Only these protocols get UART ports. Every other protocol, GOOSE included, gets
                // an empty list.
                case TypePollingProtocolEnum.IEC101:
                case TypePollingProtocolEnum.IEC103:
                case TypePollingProtocolEnum.FT3:
                case TypePollingProtocolEnum.MODBUS:
                case TypePollingProtocolEnum.A1800:
                    {
                        // Take(10) takes at most ten rows, and ListUartPort has two, so both
                        // RS-485 ports are added.
                        list.AddRange(ListUartPort.Take(10));
                        for (int i = 0; i < list.Count; i++)
                        {
                            // The new Index is written onto the shared descriptor objects of
                            // ListUartPort, because the list holds references, not copies. With
                            // base 1 it writes the same values the rows were declared with.
                            list[i].Index = (byte)(uartPortIndex + i);
                        }
                        break;
                    }
                default:
                    {
                        break;
                    }
            }
            // Keeps a port only when the async port at slot Index - 1 reports PortAvailability.
            // When AsyncPorts is null the whole ?. chain yields null, and ?? false drops every
            // port. Example: RS-485-2 has Index 2 and is checked at ListAsyncPorts[1], so that
            // list needs at least two entries or the indexer throws.
            return list.Where(u => viewModel.AsyncPorts?.ListAsyncPorts[u.Index - 1].PortAvailability ?? false).ToList();
        }

        ///<summary>Получение списка доступных для устройства портов UDP</summary>
        public static List<EnumDescriptor> GetDeviceSupportUdpInterfacePort(EnmuViewModel viewModel, TypePollingProtocolEnum protocol)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            List<EnumDescriptor> list = new List<EnumDescriptor>();
            // UDP ports use Index values from 7 up, which keeps them apart from UART ports (1 and
            // 2) and channel ports (16 and above) in the combined list built by
            // GetListDeviceInterfacePort.
            byte udpPortIndex = 7;
            switch (protocol)
            {
                case TypePollingProtocolEnum.IEC101:
                    {
                        // Mirrors GetListEthernetPort: with two LANs the middle port is skipped,
                        // yet the third still gets Index 9, so a port's Index stays 7 plus its
                        // position in ListUdpPort whichever LanMode is active. With three LANs the
                        // ports get 7, 8 and 9.
                        if (NetWork_Lan_Count(viewModel) == 2)
                        {
                            list.Add(viewModel.NetWorkLans.ListUdpPort[0]);
                            // Setting Index on list.Last() edits the descriptor owned by
                            // viewModel.NetWorkLans.ListUdpPort, not a copy.
                            list.Last().Index = udpPortIndex;
                            list.Add(viewModel.NetWorkLans.ListUdpPort[2]);
                            list.Last().Index = (byte)(udpPortIndex + 2);
                        }
                        else
                        {
                            list.AddRange(viewModel.NetWorkLans.ListUdpPort.Take(NetWork_Lan_Count(viewModel)));
                            for (int i = 0; i < list.Count; i++)
                            {
                                list[i].Index = (byte)(udpPortIndex + i);
                            }
                        }
                        break;
                    }
                default:
                    {
                        break;
                    }
            }
            return list;
        }

        ///<summary>Получение списка доступных для устройства портов GOOSE</summary>
        public static List<EnumDescriptor> GetDeviceSupportGooseInterfacePort(EnmuViewModel viewModel, TypePollingProtocolEnum protocol)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            List<EnumDescriptor> list = new List<EnumDescriptor>();
            byte udpPortIndex = 7;
            switch (protocol)
            {
                // GOOSE ports follow the same 7-based numbering and two-LAN skip as UDP ports, but
                // only for the GOOSE protocol. Since the UDP list answers only IEC101, at most one
                // of the two lists adds ports for any one device.
                case TypePollingProtocolEnum.GOOSE:
                    {
                        if (NetWork_Lan_Count(viewModel) == 2)
                        {
                            list.Add(viewModel.NetWorkLans.ListGoosePort[0]);
                            list.Last().Index = udpPortIndex;
                            list.Add(viewModel.NetWorkLans.ListGoosePort[2]);
                            list.Last().Index = (byte)(udpPortIndex + 2);
                        }
                        else
                        {
                            list.AddRange(viewModel.NetWorkLans.ListGoosePort.Take(NetWork_Lan_Count(viewModel)));
                            for (int i = 0; i < list.Count; i++)
                            {
                                list[i].Index = (byte)(udpPortIndex + i);
                            }
                        }
                        break;
                    }
                default:
                    {
                        break;
                    }
            }
            return list;
        }

        ///<summary>Получение списка доступных для устройства портов каналов</summary>
        public static List<EnumDescriptor> GetDeviceSupportChannelInterfacePort(EnmuViewModel viewModel, Device device)
        {
            DeviceVersion version = viewModel.deviceInfo.version;

            List<EnumDescriptor> list = new List<EnumDescriptor>();
            // Channel ports start at Index 16. Device_Modbus_IsTcpTimeout relies on an Index of 16
            // or more meaning a channel port.
            byte channelPortIndex = 16;

            // Iec101 devices can attach to TCP/IP channels (Interface EnumIndex 0) that run the
            // protocol with SeqIndex 3; Modbus devices, below, to those running SeqIndex 4. Any
            // other device type gets no channel ports. The is test also matches subclasses of
            // these device classes.
            if (device is Iec101Device)
            {
                // When viewModel or ChannelsSetting is null, the lifted comparison i < null is
                // false, so the loop runs zero times. Channel position i maps to
                // ListChannelPort[i], so more than 16 channels would throw
                // ArgumentOutOfRangeException.
                for (int i = 0; i < viewModel?.ChannelsSetting?.Channels.Count; i++)
                {
                    Channel channel = viewModel?.ChannelsSetting?.Channels[i];
                    // portDescriptor is a shared static row. Its Index and texts are overwritten
                    // with this channel's name and keep that value for every later reader of
                    // ListChannelPort. Rows of channels that do not qualify keep whatever text an
                    // earlier call left.
                    EnumDescriptor portDescriptor = ListChannelPort[i];
                    if (channel.Interface?.EnumIndex == 0)
                    {
                        if (channel.Protocol?.SeqIndex == 3)
                        {
                            // Example: the third channel (i = 2) becomes Index 18 and is labelled
                            // with that channel's name.
                            portDescriptor.Index = (byte)(channelPortIndex + i);
                            portDescriptor.ShortDescription = channel.Name;
                            portDescriptor.Description = channel.Name;
                            list.Add(portDescriptor);
                        }
                    }
                }
            }
            else if (device is ModbusDevice)
            {
                for (int i = 0; i < viewModel?.ChannelsSetting?.Channels.Count; i++)
                {
                    Channel channel = viewModel?.ChannelsSetting?.Channels[i];
                    EnumDescriptor portDescriptor = ListChannelPort[i];
                    if (channel.Interface?.EnumIndex == 0)
                    {
                        if (channel.Protocol?.SeqIndex == 4)
                        {
                            portDescriptor.Index = (byte)(channelPortIndex + i);
                            portDescriptor.ShortDescription = channel.Name;
                            portDescriptor.Description = channel.Name;
                            list.Add(portDescriptor);
                        }
                    }
                }
            }
            return list;
        }

        ///<summary>Получение списка доступных для устройства портов</summary>
        public static List<EnumDescriptor> GetListDeviceInterfacePort(EnmuViewModel viewModel, Device device)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            List<EnumDescriptor> list = new List<EnumDescriptor>();
            // The '-' row comes first, so a 'no port' choice is present in every result, also when
            // the protocol is None.
            list.AddRange(ListEmptyPort);
            // A reserving device offers the ports of its ReserveDevice; from here on the reserve's
            // protocol and type decide the result.
            if (device.IsReserving == true)
            {
                device = device.ReserveDevice;
            }
            if (device.Protocol == TypePollingProtocolEnum.None)
            {
                return list;
            }
            // Results are appended in a fixed order: UART (Index 1 and 2), UDP or GOOSE (7 to 9),
            // then channel ports (16 to 31). Each source uses its own Index range, so Index values
            // do not collide with each other or with the '-' row at 0.
            list.AddRange(GetDeviceSupportUartInterfacePort(viewModel, device.Protocol));
            list.AddRange(GetDeviceSupportUdpInterfacePort(viewModel, device.Protocol));
            list.AddRange(GetDeviceSupportGooseInterfacePort(viewModel, device.Protocol));
            list.AddRange(GetDeviceSupportChannelInterfacePort(viewModel, device));
            return list;
        }

        ///<summary>Получение списка объектов - типов портов, которые доступны для заданного типа интерфейса.</summary>
        public static List<EnumDescriptor> GetListChannelInterfacePort(EnmuViewModel viewModel, byte index, EnumDescriptor uartInterface)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            List<EnumDescriptor> ListPort = new List<EnumDescriptor>();

            // Gathers the Ethernet, UART and USB rows and keeps those whose EnumIndex equals the
            // selected interface's EnumIndex. Rows from different sources can pass the filter
            // together.
            ListPort.AddRange(GetListEthernetPort(viewModel));
            ListPort.AddRange(ListUartPort);
            ListPort.AddRange(ListUsbPort);
            return ListPort.Where(u => u.EnumIndex == uartInterface.EnumIndex).ToList();
        }

        ///<summary>Получение типа порта для заданного типа порта.</summary>
        public static EnumDescriptor GetChannelInterfacePort(EnmuViewModel viewModel, byte index, EnumDescriptor uartInterface)
        {
            // Picks the port whose Index equals the stored value; if none matches, the first port
            // for that interface is used. When no port has the interface's EnumIndex at all, First
            // throws InvalidOperationException.
            List<EnumDescriptor> list = GetListChannelInterfacePort(viewModel, index, uartInterface).Where(k => k.Index == index).ToList();
            if (list.Count > 0)
            {
                return list.First();
            }
            return GetListChannelInterfacePort(viewModel, index, uartInterface).First();
        }

        ///<summary>Список объектов - типов протоколов для каналов связи</summary>
        private static List<EnumDescriptor> ListChannelProtocol = new List<EnumDescriptor>()
        {
            new EnumDescriptor(iEnumIndex:0, iIndex:0, eCode:0, sShortDescription:"IEC104", sDescription:"IEC104"),
            new EnumDescriptor(iEnumIndex:1, iIndex:1, eCode:0, sShortDescription:"Modbus TCP", sDescription:"Modbus TCP"),
            new EnumDescriptor(iEnumIndex:2, iIndex:2, eCode:0, sShortDescription:"RS-TCP", sDescription:Localization.ThroughMode),
            new EnumDescriptor(iEnumIndex:3, iIndex:3, eCode:0, sShortDescription:"IEC104 Master", sDescription:"IEC104 Master"),
            new EnumDescriptor(iEnumIndex:4, iIndex:4, eCode:0, sShortDescription:"Modbus TCP Master", sDescription:"Modbus TCP Master"),
            new EnumDescriptor(iEnumIndex:5, iIndex:5, eCode:0, sShortDescription:"IEC61850 (MMS)", sDescription:"IEC61850 (MMS)"),
            new EnumDescriptor(iEnumIndex:0, iIndex:0, eCode:1, sShortDescription:"IEC101", sDescription:"IEC101"),
            new EnumDescriptor(iEnumIndex:1, iIndex:1, eCode:1, sShortDescription:"Modbus RTU", sDescription:"Modbus RTU")
        };

        ///<summary>Получение списка объектов - типов протоколов, которые доступны для заданного типа интерфейса.</summary>
        public static List<EnumDescriptor> GetListChannelProtocol(EnmuViewModel viewModel, EnumDescriptor channelInterface)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            List<EnumDescriptor> ListProtocol = new List<EnumDescriptor>();
            // Builds the list grouped by SeqIndex 0 through 5, so every row with SeqIndex 0 comes
            // first, then those with 1, and so on; a row with SeqIndex outside 0 to 5 would be
            // left out. The final filter keeps only the rows whose EnumIndex matches the channel
            // interface, which gives the protocol choices for that interface in this order.
            ListProtocol.AddRange(ListChannelProtocol.Where(p => p.SeqIndex == 0));
            ListProtocol.AddRange(ListChannelProtocol.Where(p => p.SeqIndex == 1));
            ListProtocol.AddRange(ListChannelProtocol.Where(p => p.SeqIndex == 2));
            ListProtocol.AddRange(ListChannelProtocol.Where(p => p.SeqIndex == 3));
            ListProtocol.AddRange(ListChannelProtocol.Where(p => p.SeqIndex == 4));
            ListProtocol.AddRange(ListChannelProtocol.Where(p => p.SeqIndex == 5));

            return ListProtocol.Where(p => p.EnumIndex == channelInterface.EnumIndex).ToList();
        }

        ///<summary>Получение типа протокола для заданного типа протокола.</summary>
        public static EnumDescriptor GetChannelProtocol(EnmuViewModel viewModel, byte index, EnumDescriptor channelInterface)
        {
            // Matches the stored protocol code against Index within the choices for this
            // interface. An unknown code falls back to the first choice, and an interface with no
            // protocols makes First throw.
            List<EnumDescriptor> list = GetListChannelProtocol(viewModel, channelInterface).Where(k => k.Index == index).ToList();
            if (list.Count > 0)
            {
                return list.First();
            }
            return GetListChannelProtocol(viewModel, channelInterface).First();
        }

        ///<summary>Список объектов - типов полей субскрайвера</summary>
        private static List<EnumDescriptor> ListGooseSubscriberIdExternalParameters = new List<EnumDescriptor>()
        {
            new EnumDescriptor(iEnumIndex:0, iIndex:0, eCode:0, sShortDescription:"StVal,q,t", sDescription:Localization.StValQTParametersIndexInDatSet),
            new EnumDescriptor(iEnumIndex:1, iIndex:1, eCode:1, sShortDescription:"SPS/SPC", sDescription:Localization.SpsSpcParameterIndexInDatSet),
            new EnumDescriptor(iEnumIndex:2, iIndex:2, eCode:2, sShortDescription:"DPS/DPC", sDescription:Localization.DpsDpcParameterIndexInDatSet),
            new EnumDescriptor(iEnumIndex:3, iIndex:3, eCode:3, sShortDescription:"f,q,t", sDescription:Localization.FQTParametersIndexInDatSet),
            new EnumDescriptor(iEnumIndex:4, iIndex:4, eCode:4, sShortDescription:"i,q,t", sDescription:Localization.IQTParametersIndexInDatSet),
        };

        ///<summary>Получение списка объектов - типов полей субскрайвера</summary>
        public static List<EnumDescriptor> GetListGooseSubscriberIdExternalParameters()
        {
            // Shared static list, returned without copying.
            return ListGooseSubscriberIdExternalParameters;
        }

        ///<summary>Получение списка объектов - типов полей субскрайвера для ТС/ТУ по типу поля</summary>
        public static List<EnumDescriptor> GetListGooseSubscriberIdExternalDI()
        {
            // Choices for discrete signals: the rows with EnumIndex 0, 1 and 2, in that order.
            // Each call builds a new list of the shared rows.
            List<EnumDescriptor> list = new List<EnumDescriptor>();
            list.AddRange(ListGooseSubscriberIdExternalParameters.Where(e => e.EnumIndex == 0));
            list.AddRange(ListGooseSubscriberIdExternalParameters.Where(e => e.EnumIndex == 1));
            list.AddRange(ListGooseSubscriberIdExternalParameters.Where(e => e.EnumIndex == 2));
            return list;
        }

        ///<summary>Получение списка объектов - типов полей субскрайвера для ТИ по типу поля</summary>
        public static List<EnumDescriptor> GetListGooseSubscriberIdExternalAI()
        {
            // Choices for analogue values: the rows with EnumIndex 3 and 4, in that order.
            List<EnumDescriptor> list = new List<EnumDescriptor>();
            list.AddRange(ListGooseSubscriberIdExternalParameters.Where(e => e.EnumIndex == 3));
            list.AddRange(ListGooseSubscriberIdExternalParameters.Where(e => e.EnumIndex == 4));
            return list;
        }

        ///<summary>Получение типа поля субскрайвера по заданному типу</summary>
        public static EnumDescriptor GetGooseSubscriberIdExternalParameter(byte type)
        {
            // Throws InvalidOperationException for any type other than 0 to 4.
            return GetListGooseSubscriberIdExternalParameters().Where(d => d.EnumIndex == type).First();
        }

        ///<summary>Список объектов - типов групп параметров</summary>
        private static List<EnumDescriptor> ListParameterTypeAll = new List<EnumDescriptor>()
        {
            new EnumDescriptor(iEnumIndex:0, iIndex:0, eCode:5, sShortDescription:Localization.All, sDescription:Localization.AllParameters),
        };

        ///<summary>Список объектов - типов параметров</summary>
        private static List<EnumDescriptor> ListParameterType = new List<EnumDescriptor>()
        {
            new EnumDescriptor(iEnumIndex:0, iIndex:0, eCode:0, sShortDescription:Localization.Ts, sDescription:Localization.Telesignal),
            new EnumDescriptor(iEnumIndex:1, iIndex:1, eCode:4, sShortDescription:Localization.TsState, sDescription:Localization.PollTelesignal),
            new EnumDescriptor(iEnumIndex:2, iIndex:2, eCode:1, sShortDescription:Localization.Ti, sDescription:Localization.Measurements),
            new EnumDescriptor(iEnumIndex:3, iIndex:3, eCode:2, sShortDescription:Localization.Tu, sDescription:Localization.Telecontrol),
            new EnumDescriptor(iEnumIndex:4, iIndex:4, eCode:3, sShortDescription:"SP", sDescription:Localization.SetPoint),
        };

        ///<summary>Получение списка объектов - типов групп параметров</summary>
        public static List<EnumDescriptor> GetListParameterType()
        {
            // Puts the 'all' row first, then the parameter types, and renumbers Index by position:
            // the 'all' row gets 0 and the rest 1 to 5 in declaration order. The renumbering
            // writes to the shared static rows on every call. Since the order here is fixed, it
            // writes the same values each time.
            List<EnumDescriptor> list = new List<EnumDescriptor>();
            list.AddRange(ListParameterTypeAll);
            list.AddRange(ListParameterType);
            byte paramTypeIndex = 0;
            foreach (var item in list)
            {
                item.Index = paramTypeIndex++;
            }
            return list;
        }

        ///<summary>Получение типа параметров по заданному типу.</summary>
        public static EnumDescriptor GetParameterType(byte type)
        {
            // Builds the full list on each call and returns the first row with a matching
            // EnumIndex. Because the 'all' row comes first, it wins over any later row with the
            // same EnumIndex. Throws InvalidOperationException when nothing matches.
            return GetListParameterType().Where(d => d.EnumIndex == type).First();
        }

        ///<summary>Список объектов - доступные уставки для основных настроек устройства.</summary>
        private static List<EnumDescriptor> ListAlgoritmBaseSets = new List<EnumDescriptor>()
        {
            new EnumDescriptor(iEnumIndex:0, iIndex:0, eCode:0, sShortDescription:Localization.Dis, sDescription:Localization.Disable),
            new EnumDescriptor(iEnumIndex:1, iIndex:1, eCode:1, sShortDescription:Localization.En, sDescription:Localization.Enable)
        };

        ///<summary>Список объектов - доступные уставки для основных настроек устройства.</summary>
        private static List<EnumDescriptor> ListAlgoritmSets = new List<EnumDescriptor>()
        {
            new EnumDescriptor(iEnumIndex:0, iIndex:0, eCode:0, sShortDescription:Localization.Dis, sDescription:Localization.Disable),
            new EnumDescriptor(iEnumIndex:1, iIndex:1, eCode:1, sShortDescription:$"{Localization.Set} 1", sDescription:$"{Localization.Set} 1"),
            new EnumDescriptor(iEnumIndex:2, iIndex:2, eCode:2, sShortDescription:$"{Localization.Set} 2", sDescription:$"{Localization.Set} 2")
        };

        ///<summary>Получение списка объектов - доступные уставки для основных настроек устройства.</summary>
        public static List<EnumDescriptor> GetListAlgoritmSets(EnmuViewModel viewModel, GroupsTypeAlgoritms algoritm)
        {
            DeviceVersion version = viewModel.deviceInfo.version;

            // Adaptive and Periodic algorithms offer Disable, Set 1 and Set 2. Background,
            // Command100 and any other value offer only Disable and Enable. Both results are the
            // shared static lists, not copies.
            if (algoritm == GroupsTypeAlgoritms.Adaptive) //Опрос: выбор
            {
                return ListAlgoritmSets;
            }
            else if (algoritm == GroupsTypeAlgoritms.Periodic) //Опрос: периодический
            {
                return ListAlgoritmSets;
            }
            else if (algoritm == GroupsTypeAlgoritms.Background) //Опрос: фоновый
            {
                return ListAlgoritmBaseSets;
            }
            else if (algoritm == GroupsTypeAlgoritms.Command100) //Опрос: общий
            {
                return ListAlgoritmBaseSets;
            }
            else
            {
                return ListAlgoritmBaseSets;
            }
        }

        ///<summary>Получение списка объектов - доступные уставки для основных настроек устройства.</summary>
        public static List<EnumDescriptor> GetListAlgoritmSets(EnmuViewModel viewModel, GroupsTypeAlgoritms algoritm, Group group)
        {
            DeviceVersion version = viewModel.deviceInfo.version;

            // This overload differs from the one above only for Adaptive: a group flagged
            // IsTsOprosa gets the two-choice Disable/Enable list. Every other algorithm defers to
            // the overload above, which does not look at the group.
            if (algoritm == GroupsTypeAlgoritms.Adaptive)
            {
                if (!group.IsTsOprosa)
                {
                    return ListAlgoritmSets;
                }
                else
                {
                    return ListAlgoritmBaseSets;
                }
            }
            else
            {
                return GetListAlgoritmSets(viewModel, algoritm);
            }
        }

        ///<summary>Получение цвета алгоритма по заданному типу.</summary>
        public static SolidColorBrush GetAlgoritmSetColor(byte set)
        {
            // Colours by set value: 0 is the theme background, 1 the theme green, 2 the theme
            // yellow, and anything else plain white. Theme brushes come from
            // Application.Current.Resources. The as cast yields null when a resource is not a
            // SolidColorBrush, and a null Application.Current makes the access throw. Values above
            // 2 get a new brush on each call.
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
            else
            {
                return new SolidColorBrush(Colors.White);
            }
        }

        ///<summary>Список объектов - доступные уставки для типа кадра IEC 104/101.</summary>
        private static List<EnumDescriptor> ListKadrTypeSets = new List<EnumDescriptor>()
        {
            new EnumDescriptor(iEnumIndex:0, iIndex:0, eCode:0, sShortDescription:$"{Localization.Set} 1", sDescription:$"{Localization.Set} 1"),
            new EnumDescriptor(iEnumIndex:1, iIndex:1, eCode:1, sShortDescription:$"{Localization.Set} 2", sDescription:$"{Localization.Set} 2"),
            new EnumDescriptor(iEnumIndex:2, iIndex:2, eCode:2, sShortDescription:$"{Localization.Set} 3", sDescription:$"{Localization.Set} 3")
        };

        ///<summary>Получение списка доступных уставок для типов кадров IEC 104/101.</summary>
        public static List<EnumDescriptor> GetListKadrTypeSets(EnmuViewModel viewModel)
        {
            // Every version gets the same three sets, returned as the shared static list.
            DeviceVersion version = viewModel.deviceInfo.version;
            return ListKadrTypeSets;
        }

        ///<summary>Получение цвета кадра по заданному типу.</summary>
        public static SolidColorBrush GetKadrTypeSetColor(EnmuViewModel viewModel, byte set)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            // Frame set 0 uses the theme green, 1 the theme yellow and 2 light pink. Any other
            // value gets light green, a fixed colour separate from set 0's theme green.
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
            else
            {
                return new SolidColorBrush(Colors.LightGreen);
            }
        }

        ///<summary>Список типов адресации групп точек процесса на устройстве.</summary>
        private static List<string> ListAddressTable = new List<string>()
        {
            "Address RTU 1",
            "Address RTU 2"
        };

        ///<summary>Признак доступности функции адресации групп точек процесса для устройства.</summary>
        public static bool ListAddressTableAvailabilityForDevice(EnmuViewModel viewModel)
        {
            // Returns true unconditionally, so the address table and address type lists below are
            // always returned in full. Their visibility helpers return Visible unless another
            // condition hides them.
            return true;
        }

        ///<summary>Получение списка типов адресации групп точек процесса на устройстве.</summary>
        public static List<string> GetListAddressTable(EnmuViewModel viewModel)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            // When the feature is unavailable, only the first entry is offered.
            if (ListAddressTableAvailabilityForDevice(viewModel))
            {
                return ListAddressTable;
            }
            else
            {
                return ListAddressTable.Take(1).ToList();
            }
        }

        ///<summary>Признак доступности функции для отображения списка типов адресации групп точек процесса.</summary>
        public static Visibility ListAddressTableVisibility(EnmuViewModel viewModel)
        {
            if (!ListAddressTableAvailabilityForDevice(viewModel))
            {
                return Visibility.Collapsed;
            }
            return Visibility.Visible;
        }

        ///<summary>Список типов адресации.</summary>
        private static List<string> ListAddressType = new List<string>()
        {
            Localization.GeneralAddressing,
            Localization.Modbus_FourBytes
        };

        ///<summary>Получение списка доступных типов адресации.</summary>
        public static List<string> GetListAddressType(EnmuViewModel viewModel)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            // Same gate as GetListAddressTable: without it only the first address type would be
            // offered.
            if (ListAddressTableAvailabilityForDevice(viewModel))
            {
                return ListAddressType;
            }
            else
            {
                return ListAddressType.Take(1).ToList();
            }
        }

        ///<summary>Признак доступности функции для отображения списка типов адресации.</summary>
        public static Visibility ListAddressTypeVisibility(EnmuViewModel viewModel, ChannelsAdressing address)
        {
            if (!ListAddressTableAvailabilityForDevice(viewModel))
            {
                return Visibility.Collapsed;
            }
            // A nonzero CurrentAddressType also hides the selector, so it is shown only while the
            // first type, index 0, is selected.
            if (address.CurrentAddressType > 0)
            {
                return Visibility.Collapsed;
            }
            return Visibility.Visible;
        }

        ///<summary>Получение списка UART для устройства.</summary>
        public static List<string> GetListUarts(EnmuViewModel viewModel, Device device)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            List<string> list = new List<string>();
            // Entry 0 is '-', and entries 1 and 2 are RS-485-1 and RS-485-2, matching UART port
            // Index 1 and 2. For Iec101Ied devices one 'UDP-n' entry follows per configured UDP
            // port, numbered from 1. Example: with two UDP ports the list is '-', RS-485-1,
            // RS-485-2, UDP-1, UDP-2.
            list.Add("-");
            for (int i = 0; i < 2; i++)
            {
                list.Add(string.Format("RS-485-{0}", (i + 1)));
            }
            if (device.Type == TypePollingDeviceEnum.Iec101Ied)
            {
                for (int i = 0; i < viewModel.UdpPorts.ListUdpPorts.Count; i++)
                {
                    list.Add(string.Format("UDP-{0}", i + 1));
                }
            }
            return list;
        }

        public static int NetWork_Lan_Count(EnmuViewModel viewModel)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            int NetWork_Lan_Count = 2;
            // LanMode 0 means two LAN ports and any other mode means three. GetListEthernetPort,
            // the UDP and GOOSE port lists and NetWork_Reserving_IsAvailable all branch on this
            // count.
            if (viewModel.NetWorkLans.LanMode != 0)
            {
                NetWork_Lan_Count = 3;
            }
            return NetWork_Lan_Count;
        }

        public static int NetWork_Lan_MaxCount(EnmuViewModel viewModel)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            int NetWork_Lan_Count = 2;
            // Three LANs are possible from ver_proshivka 2 with ver_microprogramms 1 or higher.
            // The third clause only admits versions the second already admits, so
            // subver_microprogramms does not affect the result. Example: 2.0.9 gives 2, 2.1.0
            // gives 3 and 3.0.0 gives 3.
            if (version.ver_proshivka > 2 ||
                (version.ver_proshivka == 2 && version.ver_microprogramms >= 1) ||
                (version.ver_proshivka == 2 && version.ver_microprogramms == 1 && version.subver_microprogramms >= 2))
            {
                NetWork_Lan_Count = 3;
            }
            return NetWork_Lan_Count;
        }

        public static List<string> NetWork_Lan_Names(EnmuViewModel viewModel)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            List<string> NetWork_Names = new List<string>();
			// Names are indexed by LAN position. Typical mode repeats 'LAN-A2/B2' for positions 0
			// and 1, Division gives those two positions separate names, and both modes give
			// 'LAN-2' for position 2. Any other LanMode yields a single 'Unknown LAN' entry.
			if (viewModel.NetWorkLans.LanMode == (byte)LanMode.Typical)
			{
				NetWork_Names.Add("LAN-A2/B2");
				NetWork_Names.Add("LAN-A2/B2");
				NetWork_Names.Add("LAN-2");
			}
			else if (viewModel.NetWorkLans.LanMode == (byte)LanMode.Division)
            {
                NetWork_Names.Add("LAN-A2");
                NetWork_Names.Add("LAN-B2");
                NetWork_Names.Add("LAN-2");
			}
            else
            {
                NetWork_Names.Add("Unknown LAN");
            }
            return NetWork_Names;
        }

        public static string NetWork_Lan_Name(EnmuViewModel viewModel,int index)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            List<string> NetWork_Names = NetWork_Lan_Names(viewModel);
            // An index past the end falls back to the first name instead of throwing, so for an
            // unknown LanMode every index returns 'Unknown LAN'. A negative index is not caught
            // here and makes the indexer throw.
            if (index >= NetWork_Names.Count)
            {
                return NetWork_Names.FirstOrDefault();
            }
            return NetWork_Names[index]; 
        }

        public static string NetWork_Lan_RstpName(EnmuViewModel viewModel, int index)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            // RSTP names are fixed by position and do not depend on LanMode: 0 is LAN-A2, 1 is
            // LAN-B2 and anything else is 'LAN'.
            if (index == 0)
            {
                return "LAN-A2";
            }
            if (index == 1)
            {
                return "LAN-B2";
            }
            return "LAN";
        }

        public static bool NetWork_Reserving_IsAvailable(EnmuViewModel viewModel, int index)
        {
            // Reservation is offered only on the first LAN, and only while there are two LANs
            // (LanMode 0).
            if (NetWork_Lan_Count(viewModel) == 2 &&
                index == 0)
            {
                return true;
            }
            return false;
        }

        public static bool NetWork_Rstp_IsSupport(EnmuViewModel viewModel)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            // RSTP needs ver_proshivka 4 or later; the other version parts are not examined.
            if (version.ver_proshivka < 4)
            {
                return false;
            }
            return true;
        }

        public static bool NetWork_IsRstpAvailable(EnmuViewModel viewModel)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            if (!NetWork_Rstp_IsSupport(viewModel))
            {
                return false;
            }
			// RSTP is also ruled out in any LanMode other than 0, so it needs both version support
			// and the two-LAN layout.
			if (viewModel.NetWorkLans.LanMode > 0)
			{
				return false;
			}
			return true;
        }

        public static List<string> NetWork_Reserving_List(EnmuViewModel viewModel, int index)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            // A list position equals the stored Reserving code: 0 is 'False', 1 'PRP' and 2
            // 'RSTP', matching NetWork_PrpEnable_Value and NetWork_RstpEnable_Value. RSTP is
            // offered only on LAN 0 when NetWork_IsRstpAvailable holds; every other case gets only
            // the first two choices.
            if (index == 0 && NetWork_IsRstpAvailable(viewModel))
            {
                return new List<string>() { "False", "PRP", "RSTP" };
            }
            return new List<string>() { "False", "PRP" };
        }

        public static bool NetWork_IsPrpEnable(EnmuViewModel viewModel, int index)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            // PRP is on when the LAN's Reserving code is 1. The index must lie within
            // ListNetWorkLans, or the indexer throws.
            return Convert.ToBoolean(viewModel.NetWorkLans.ListNetWorkLans[index].Reserving == 1);
        }

        public static byte NetWork_PrpEnable_Value(EnmuViewModel viewModel, int index)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            // Code written to Reserving to select PRP. It must equal the 'PRP' position in
            // NetWork_Reserving_List and the value NetWork_IsPrpEnable tests.
            return 1;
        }

        public static bool NetWork_IsRstpEnable(EnmuViewModel viewModel)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            // RSTP state is read from LAN 0 only, since only that LAN is offered RSTP in
            // NetWork_Reserving_List.
            return viewModel.NetWorkLans.ListNetWorkLans[0].Reserving == 2;
        }

        public static byte NetWork_RstpEnable_Value(EnmuViewModel viewModel, int index)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            // Code 2 selects RSTP and matches the 'RSTP' position in NetWork_Reserving_List.
            return 2;
        }

        public static bool Common_TsStartArch_VersionVisibility(EnmuViewModel viewModel)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            // Available from ver_proshivka 2; the other version parts are not examined.
            if (version.ver_proshivka >= 2)
            {
                return true;
            }
            return false;
        }

        public static Visibility Common_TsStartArch_Visibility(EnmuViewModel viewModel)
        {
            if (Common_TsStartArch_VersionVisibility(viewModel))
            {
                return Visibility.Visible;
            }
            return Visibility.Collapsed;
        }

        /// <summary>
        /// Per-channel test: only the protocol with SeqIndex 0 (IEC104) has ASDU settings. A null
        /// protocol, MODBUS TCP, RS-TCP and every other SeqIndex return false.
        /// </summary>
        public static Boolean ChannelAsduAvailabilityForChannel(EnmuViewModel viewModel, EnumDescriptor protocol)
        {
            DeviceVersion version = viewModel.deviceInfo.version;

            if (protocol is null)
            {
                return false;
            }
            else if (protocol.SeqIndex == 0) // IEC104
            {
                return true;
            }
            else if ((protocol.SeqIndex == 1) || //MODBUS TCP
                (protocol.SeqIndex == 2)) // RS-TCP
            {
                return false;
            }
            return false;
        }

        public static Boolean ChannelAsduAvailabilityHeader(EnmuViewModel viewModel)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            // Header test: true as soon as any channel passes, and false when there are no
            // channels. It scans all channels on every call, so each Visibility call below repeats
            // that scan.
            foreach (var channel in viewModel.ChannelsSetting.Channels)
            {
                if (ChannelAsduAvailabilityForChannel(viewModel, channel.Protocol))
                {
                    return true;
                }
            }
            return false;
        }

        public static Visibility ChannelAsduVisibility(EnmuViewModel viewModel, EnumDescriptor protocol)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            // Three-way result shared by the channel column helpers in this class. Collapsed when
            // no channel has the feature, so the column takes no space; Hidden when some other
            // channel has it but this one does not, so the cell keeps its width and the grid stays
            // aligned; Visible when this channel has it.
            if(!ChannelAsduAvailabilityHeader(viewModel))
            {
                return Visibility.Collapsed;
            }
            if (ChannelAsduAvailabilityForChannel(viewModel, protocol))
            {
                return Visibility.Visible;
            }
            return Visibility.Hidden;
        }

        public static Boolean ChannelAddressAvailabilityForChannel(EnmuViewModel viewModel, EnumDescriptor protocol, EnumDescriptor channelInterface)
        {
            DeviceVersion version = viewModel.deviceInfo.version;

            // Address settings apply only to UART channels (interface EnumIndex 1) that use
            // SeqIndex 0 or 1, IEC101 or MODBUS RTU. A TCP/IP channel, or a null protocol or
            // interface, gives false.
            if ((protocol is null) || (channelInterface is null))
            {
                return false;
            }
            else if (channelInterface.EnumIndex == 1) //UART
            {
                if (protocol.SeqIndex == 0) //IEC101
                {
                    return true;
                }
                else if (protocol.SeqIndex == 1) //MODBUS RTU
                {
                    return true;
                }
            }
            return false;
        }

        public static Boolean ChannelAddressAvailabilityHeader(EnmuViewModel viewModel)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            // Same any-channel scan as ChannelAsduAvailabilityHeader, passing each channel's own
            // protocol and interface.
            foreach (var channel in viewModel.ChannelsSetting.Channels)
            {
                if (ChannelAddressAvailabilityForChannel(viewModel, channel.Protocol, channel.Interface))
                {
                    return true;
                }
            }
            return false;
        }

        public static Visibility ChannelAddressVisibility(EnmuViewModel viewModel, EnumDescriptor protocol, EnumDescriptor channelInterface)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            // Same Collapsed, Hidden and Visible scheme as ChannelAsduVisibility.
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

        public static Boolean ChannelIec101AvailabilityForChannel(EnmuViewModel viewModel, EnumDescriptor protocol, EnumDescriptor channelInterface)
        {
            DeviceVersion version = viewModel.deviceInfo.version;

            if ((protocol is null) || (channelInterface is null))
            {
                return false;
            }
            else
            {
                // IEC101 settings need both SeqIndex 0 and the UART interface. SeqIndex 0 on
                // TCP/IP gives false.
                if ((protocol.SeqIndex == 0) && (channelInterface.EnumIndex == 1))
                {
                    return true;
                }
            }
            return false;
        }

        public static Boolean ChannelIec101AvailabilityHeader(EnmuViewModel viewModel)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            foreach (var channel in viewModel.ChannelsSetting.Channels)
            {
                if (ChannelIec101AvailabilityForChannel(viewModel, channel.Protocol, channel.Interface))
                {
                    return true;
                }
            }
            return false;
        }

        public static Visibility ChannelIec101Visibility(EnmuViewModel viewModel, EnumDescriptor protocol, EnumDescriptor channelInterface)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            // Same Collapsed, Hidden and Visible scheme as ChannelAsduVisibility, applied to the
            // IEC101 settings.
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

        public static Boolean ChannelPortSettingsAvailabilityForChannel(EnmuViewModel viewModel, EnumDescriptor protocol, EnumDescriptor channelInterface)
        {
            DeviceVersion version = viewModel.deviceInfo.version;

            if ((protocol is null) || (channelInterface is null))
            {
                return false;
            }
            else if ((protocol.SeqIndex == 1) || (protocol.SeqIndex == 0))
            {
                if (channelInterface.EnumIndex == 1)
                {
                    return true;
                }
            }
            return false;
        }

        public static Boolean ChannelPortSettingsAvailabilityHeader(EnmuViewModel viewModel)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            foreach (var channel in viewModel.ChannelsSetting.Channels)
            {
                if (ChannelPortSettingsAvailabilityForChannel(viewModel, channel.Protocol, channel.Interface))
                {
                    return true;
                }
            }
            return false;
        }

        public static Visibility ChannelPortSettingsVisibility(EnmuViewModel viewModel, EnumDescriptor protocol, EnumDescriptor channelInterface)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            if (!ChannelPortSettingsAvailabilityHeader(viewModel))
            {
                return Visibility.Collapsed;
            }
            if (ChannelPortSettingsAvailabilityForChannel(viewModel, protocol, channelInterface))
            {
                return Visibility.Visible;
            }
            return Visibility.Hidden;
        }

        public static Boolean ChannelIpAvailabilityForChannel(EnmuViewModel viewModel, EnumDescriptor protocol, EnumDescriptor channelInterface)
        {
            DeviceVersion version = viewModel.deviceInfo.version;

            // Only the interface matters here: any TCP/IP channel (EnumIndex 0) gets IP settings,
            // even with a null protocol.
            if (channelInterface is null)
            {
                return false;
            }
            else if (channelInterface.EnumIndex == 0) //TCP/IP
            {
                return true;
            }
            return false;
        }

        public static Boolean ChannelIpAvailabilityHeader(EnmuViewModel viewModel)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            foreach (var channel in viewModel.ChannelsSetting.Channels)
            {
                if (ChannelIpAvailabilityForChannel(viewModel, channel.Protocol, channel.Interface))
                {
                    return true;
                }
            }
            return false;
        }

        public static Visibility ChannelIpVisibility(EnmuViewModel viewModel, EnumDescriptor protocol, EnumDescriptor channelInterface)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            // Collapsed when no channel is on TCP/IP, Hidden for a UART channel beside TCP/IP
            // ones, Visible for a TCP/IP channel.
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

        public static Boolean ChannelKeepAliveAvailabilityForChannel(EnmuViewModel viewModel, EnumDescriptor protocol, EnumDescriptor channelInterface)
        {
            DeviceVersion version = viewModel.deviceInfo.version;

            // The controller version gate comes first, so on firmware without keep-alive no
            // channel passes and the header test below is false.
            if (!ChannelKeepAliveForDevice(viewModel))
            {
                return false;
            }
            
            if (channelInterface is null)
            {
                return false;
            }
            else if (channelInterface.EnumIndex == 0) //TCP/IP
            {
                return true;
            }
            return false;
        }

        public static Boolean ChannelKeepAliveAvailabilityHeader(EnmuViewModel viewModel)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            foreach (var channel in viewModel.ChannelsSetting.Channels)
            {
                if (ChannelKeepAliveAvailabilityForChannel(viewModel, channel.Protocol, channel.Interface))
                {
                    return true;
                }
            }
            return false;
        }

        public static Boolean ChannelCommonSettingsAvailability(EnmuViewModel viewModel, EnumDescriptor protocol)
        {
            DeviceVersion version = viewModel.deviceInfo.version;

            if (protocol is null)
            {
                return false;
            }
            else if (protocol.SeqIndex != 2) //RS-TCP
            {
                return true;
            }
            return false;
        }

        public static Boolean ChannelCommonSettingsAvailabilityHeader(EnmuViewModel viewModel)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            foreach (var channel in viewModel.ChannelsSetting.Channels)
            {
                if (ChannelCommonSettingsAvailability(viewModel, channel.Protocol))
                {
                    return true;
                }
            }
            return false;
        }

        public static Visibility ChannelCommonSettingsVisibility(EnmuViewModel viewModel, EnumDescriptor protocol)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            // Same three-way scheme; the column collapses only when every channel is RS-TCP or has
            // no protocol.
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

        public static Boolean ChannelDisableBackgroundQualityAvailability(EnmuViewModel viewModel, EnumDescriptor protocol)
        {
            DeviceVersion version = viewModel.deviceInfo.version;

            if (protocol is null)
            {
                return false;
            }
            else if ((protocol.SeqIndex == 0)) //IEC104
            {
                return true;
            }
            else if ((protocol.SeqIndex == 1) || //MODBUS TCP
                (protocol.SeqIndex == 2)) //RS-TCP
            {
                return false;
            }
            return false;
        }

        public static Boolean ChannelDisableBackgroundQualityVisibilityHeader(EnmuViewModel viewModel)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            foreach (var channel in viewModel.ChannelsSetting.Channels)
            {
                if (ChannelDisableBackgroundQualityAvailability(viewModel, channel.Protocol))
                {
                    return true;
                }
            }
            return false;
        }

        public static Visibility ChannelDisableBackgroundQualityVisibility(EnmuViewModel viewModel, EnumDescriptor protocol)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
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

        public static Boolean ChannelCutTimeAvailability(EnmuViewModel viewModel, EnumDescriptor protocol)
        {
            DeviceVersion version = viewModel.deviceInfo.version;

            // Cut time applies to every protocol except MODBUS TCP (1), RS-TCP (2) and IEC 61850
            // (5). SeqIndex 0, 3 and 4, and any other value, give true; a null protocol gives
            // false.
            if (protocol is null)
            {
                return false;
            }
            else if ((protocol.SeqIndex == 1)) //MODBUS TCP
            {
                return false;
            }
            else if ((protocol.SeqIndex == 2)) //RS-TCP
            {
                return false;
            }
            else if ((protocol.SeqIndex == 5)) //IEC 61850
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        public static Boolean ChannelCutTimeVisibilityHeader(EnmuViewModel viewModel)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            foreach (var channel in viewModel.ChannelsSetting.Channels)
            {
                if (ChannelCutTimeAvailability(viewModel, channel.Protocol))
                {
                    return true;
                }
            }
            return false;
        }

        public static Visibility ChannelCutTimeVisibility(EnmuViewModel viewModel, EnumDescriptor protocol)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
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

        /// <summary>
        /// Same rule as ListAddressTypeVisibility but takes the channel's SelectAdrOutTable byte:
        /// any nonzero table selection hides the address-type selector.
        /// </summary>
        public static Visibility ChannelAddressTypeVisibility(EnmuViewModel viewModel, byte SelectAdrOutTable)
        {
            if (!ListAddressTableAvailabilityForDevice(viewModel))
            {
                return Visibility.Collapsed;
            }
            if (SelectAdrOutTable > 0)
            {
                return Visibility.Collapsed;
            }
            return Visibility.Visible;
        }

        public static Boolean ChannelEnableAvrAvailability(EnmuViewModel viewModel)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            // Returns false for every version, so ChannelEnableAvrVisibilityHeader is false and
            // ChannelEnableAvrVisibility collapses the column.
            return false;
        }

        public static Boolean ChannelEnableAvrVisibilityHeader(EnmuViewModel viewModel)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            // Returns true only when at least one channel exists and the device-wide
            // ChannelEnableAvrAvailability is true.
            foreach (var channel in viewModel.ChannelsSetting.Channels)
            {
                if (ChannelEnableAvrAvailability(viewModel))
                {
                    return true;
                }
            }
            return false;
        }

        public static Visibility ChannelEnableAvrVisibility(EnmuViewModel viewModel)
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

        ///<summary>Признак доступности функции режим "Передачи длинных запросов" для заданного протокола.</summary>
        public static Boolean ChannelModbusLongSendAvailability(EnmuViewModel viewModel, EnumDescriptor protocol)
        {
            DeviceVersion version = viewModel.deviceInfo.version;

            if (protocol is null)
            {
                return false;
            }
            else if ((protocol.SeqIndex == 1)) //MODBUS TCP
            {
                return true;
            }
            else if ((protocol.SeqIndex == 2)) //RS-TCP
            {
                return false;
            }
            else
            {
                return false;
            }
        }


        ///<summary>Признак доступности отображения режима "Передачи длинных запросов" для протокола.</summary>
        public static Boolean ChannelModbusLongSendVisibilityHeader(EnmuViewModel viewModel)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            foreach (var channel in viewModel.ChannelsSetting.Channels)
            {
                if (ChannelModbusLongSendAvailability(viewModel, channel.Protocol))
                {
                    return true;
                }
            }
            return false;
        }

        ///<summary>Признак доступности отображения режима "Передачи длинных запросов" для заданного протокола.</summary>
        public static Visibility ChannelModbusLongSendVisibility(EnmuViewModel viewModel, EnumDescriptor protocol)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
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

        ///<summary>Признак доступности функции режим "Синхронизации времени" для заданного протокола.</summary>
        public static Boolean ChannelEnableSynhTimeAvailability(EnmuViewModel viewModel, EnumDescriptor protocol)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            if (protocol is null)
            {
                return false;
            }
            else if ((protocol.SeqIndex == 1)) //MODBUS TCP
            {
                return false;
            }
            else if ((protocol.SeqIndex == 2)) //RS-TCP
            {
                return false;
            }
            else if ((protocol.SeqIndex == 5)) //IEC 61850
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        ///<summary>Признак доступности отображения режима "Синхронизации времени" для протокола.</summary>
        public static Boolean ChannelEnableSynhTimeVisibilityHeader(EnmuViewModel viewModel)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            foreach (var channel in viewModel.ChannelsSetting.Channels)
            {
                if (ChannelEnableSynhTimeAvailability(viewModel, channel.Protocol))
                {
                    return true;
                }
            }
            return false;
        }

        ///<summary>Признак доступности отображения режима "Синхронизации времени" для заданного протокола.</summary>
        public static Visibility ChannelEnableSynhTimeVisibility(EnmuViewModel viewModel, EnumDescriptor protocol)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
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

        ///<summary>Признак доступности функции режим "Формирование прямых ТУ" для заданного протокола.</summary>
        public static Boolean ChannelEnableDirectTuAvailability(EnmuViewModel viewModel, EnumDescriptor protocol)
        {
            DeviceVersion version = viewModel.deviceInfo.version;

            if (protocol is null)
            {
                return false;
            }
            else if ((protocol.SeqIndex == 0)) //IEC104
            {
                return true;
            }
            else if ((protocol.SeqIndex == 1)) //MODBUS TCP
            {
                return false;
            }
            else if ((protocol.SeqIndex == 2)) //RS-TCP
            {
                return false;
            }
            else
            {
                return false;
            }
        }

        ///<summary>Признак доступности отображения режима "Формирование прямых ТУ" для протокола.</summary>
        public static Boolean ChannelEnableDirectTuVisibilityHeader(EnmuViewModel viewModel)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            foreach (var channel in viewModel.ChannelsSetting.Channels)
            {
                if (ChannelEnableDirectTuAvailability(viewModel, channel.Protocol))
                {
                    return true;
                }
            }
            return false;
        }

        ///<summary>Признак доступности отображения режима "Формирование прямых ТУ" для заданного протокола.</summary>
        public static Visibility ChannelEnableDirectTuVisibility(EnmuViewModel viewModel, EnumDescriptor protocol)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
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

        ///<summary>Признак доступности функции режим "Передача программирования" для заданного протокола.</summary>
        public static Boolean ChannelEnableProgrammingAvailability(EnmuViewModel viewModel, EnumDescriptor protocol)
        {
            DeviceVersion version = viewModel.deviceInfo.version;

            if (protocol is null)
            {
                return false;
            }
            else if ((protocol.SeqIndex == 1)) //MODBUS TCP
            {
                return false;
            }
            else if ((protocol.SeqIndex == 2)) //RS-TCP
            {
                return false;
            }
            else if ((protocol.SeqIndex == 5)) //IEC 61850
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        ///<summary>Признак доступности отображения режима "Передача программирования" для протокола.</summary>
        public static Boolean ChannelEnableProgrammingVisibilityHeader(EnmuViewModel viewModel)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            foreach (var channel in viewModel.ChannelsSetting.Channels)
            {
                if (ChannelEnableProgrammingAvailability(viewModel, channel.Protocol))
                {
                    return true;
                }
            }
            return false;
        }

        ///<summary>Признак доступности отображения режима "Передача программирования" для заданного протокола.</summary>
        public static Visibility ChannelEnableProgrammingVisibility(EnmuViewModel viewModel, EnumDescriptor protocol)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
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

        ///<summary>Признак доступности функции режим "Сверхадаптивное чтение" для заданного протокола.</summary>
        public static Boolean ChannelEnableSverhadaptiveAvailability(EnmuViewModel viewModel, EnumDescriptor protocol)
        {
            DeviceVersion version = viewModel.deviceInfo.version;

            if (protocol is null)
            {
                return false;
            }
            else if ((protocol.SeqIndex == 1)) //MODBUS TCP
            {
                return false;
            }
            else if ((protocol.SeqIndex == 2)) //RS-TCP
            {
                return false;
            }
            else if ((protocol.SeqIndex == 5)) //IEC 61850
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        ///<summary>Признак доступности отображения режима "Сверхадаптивное чтение" для протокола.</summary>
        public static Boolean ChannelEnableSverhadaptiveVisibilityHeader(EnmuViewModel viewModel)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            foreach (var channel in viewModel.ChannelsSetting.Channels)
            {
                if (ChannelEnableSverhadaptiveAvailability(viewModel, channel.Protocol))
                {
                    return true;
                }
            }
            return false;
        }

        ///<summary>Признак доступности отображения режима "Сверхадаптивное чтение" для заданного протокола.</summary>
        public static Visibility ChannelEnableSverhadaptiveVisibility(EnmuViewModel viewModel, EnumDescriptor protocol)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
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

        ///<summary>Признак доступности функции режим "Фоновый общий опрос" для заданного протокола.</summary>
        public static Boolean ChannelDisableBackgroundAvailability(EnmuViewModel viewModel, EnumDescriptor protocol)
        {
            DeviceVersion version = viewModel.deviceInfo.version;

            if (protocol is null)
            {
                return false;
            }
            else if ((protocol.SeqIndex == 1)) //MODBUS TCP
            {
                return false;
            }
            else if ((protocol.SeqIndex == 2)) //RS-TCP
            {
                return false;
            }
            else if ((protocol.SeqIndex == 5)) //IEC 61850
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        ///<summary>Признак доступности отображения режима "Фоновый общий опрос" для протокола.</summary>
        public static Boolean ChannelDisableBackgroundVisibilityHeader(EnmuViewModel viewModel)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            foreach (var channel in viewModel.ChannelsSetting.Channels)
            {
                if (ChannelDisableBackgroundAvailability(viewModel, channel.Protocol))
                {
                    return true;
                }
            }
            return false;
        }

        ///<summary>Признак доступности отображения режима "Фоновый общий опрос" для заданного протокола.</summary>
        public static Visibility ChannelDisableBackgroundVisibility(EnmuViewModel viewModel, EnumDescriptor protocol)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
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

        ///<summary>Признак доступности функции "Сжатие ТУ/ТС " для заданного протокола.</summary>
        public static Boolean ChannelEnableCompressTxAlgoritmAvailability(EnmuViewModel viewModel, EnumDescriptor protocol)
        {
            DeviceVersion version = viewModel.deviceInfo.version;

            if (protocol is null)
            {
                return false;
            }
            else if ((protocol.SeqIndex == 1)) //MODBUS TCP
            {
                return false;
            }
            else if ((protocol.SeqIndex == 2)) //RS-TCP
            {
                return false;
            }
            else if ((protocol.SeqIndex == 5)) //IEC 61850
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        ///<summary>Признак доступности отображения режима "Сжатие ТУ/ТС" для протокола.</summary>
        public static Boolean ChannelEnableCompressTxAlgoritmVisibilityHeader(EnmuViewModel viewModel)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            foreach (var channel in viewModel.ChannelsSetting.Channels)
            {
                if (ChannelEnableCompressTxAlgoritmAvailability(viewModel, channel.Protocol))
                {
                    return true;
                }
            }
            return false;
        }

        ///<summary>Признак доступности отображения режима "Сжатие ТУ/ТС" для заданного протокола.</summary>
        public static Visibility ChannelEnableCompressTxAlgoritmVisibility(EnmuViewModel viewModel, EnumDescriptor protocol)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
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

        ///<summary>Признак доступности функции "Архив с меткой ТИ" для заданного протокола.</summary>
        public static Boolean ChannelArchiveTiAvailability(EnmuViewModel viewModel, EnumDescriptor protocol)
        {
            DeviceVersion version = viewModel.deviceInfo.version;

            if (protocol is null)
            {
                return false;
            }
            else if ((protocol.SeqIndex == 0)) //IEC104
            {
                return true;
            }
            else if ((protocol.SeqIndex == 1)) //MODBUS TCP
            {
                return false;
            }
            else if ((protocol.SeqIndex == 2)) //RS-TCP
            {
                return false;
            }
            else
            {
                return false;
            }
        }

        ///<summary>Признак доступности отображения режима "Архив с меткой ТИ" для протокола.</summary>
        public static Boolean ChannelArchiveTiVisibilityHeader(EnmuViewModel viewModel)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            foreach (var channel in viewModel.ChannelsSetting.Channels)
            {
                if (ChannelArchiveTiAvailability(viewModel, channel.Protocol))
                {
                    return true;
                }
            }
            return false;
        }

        ///<summary>Признак доступности отображения режима "Архив с меткой ТИ" для заданного протокола.</summary>
        public static Visibility ChannelArchiveTiVisibility(EnmuViewModel viewModel, EnumDescriptor protocol)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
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

        ///<summary>Признак доступности функции "Выключение быстрого опроса" для заданного протокола.</summary>
        public static Boolean ChannelDisableFastIpAvailability(EnmuViewModel viewModel, EnumDescriptor protocol)
        {
            DeviceVersion version = viewModel.deviceInfo.version;

            if (protocol is null)
            {
                return false;
            }
            else if ((protocol.EnumIndex == 0)) //TCP/IP
            {
                return true;
            }
            return false;
        }

        ///<summary>Признак доступности отображения режима "Выключение быстрого опроса" для интерфейса.</summary>
        public static Boolean ChannelDisableFastIpVisibilityHeader(EnmuViewModel viewModel)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            foreach (var channel in viewModel.ChannelsSetting.Channels)
            {
                if (ChannelDisableFastIpAvailability(viewModel, channel.Protocol))
                {
                    return true;
                }
            }
            return false;
        }

        ///<summary>Признак доступности отображения режима "Выключение быстрого опроса" для заданного интерфейса.</summary>
        public static Visibility ChannelDisableFastIpVisibility(EnmuViewModel viewModel, EnumDescriptor protocol)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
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

        ///<summary>Признак доступности функции "Listen Keep Alive 1/2" для устройства.</summary>
        public static Boolean ChannelKeepAliveForDevice(EnmuViewModel viewModel)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            // Keep-alive needs ver_proshivka above 3, or exactly 3 with subver_microprogramms 6 or
            // more; ver_microprogramms is not examined. Example in
            // ver_proshivka.ver_microprogramms.subver order: 3.0.6 and 3.4.6 pass, 3.9.5 fails and
            // 4.0.0 passes.
            if ((version.ver_proshivka == 3 && version.subver_microprogramms >= 6) ||
                (version.ver_proshivka > 3))
            {
                return true;
            }
            return false;
        }

        ///<summary>Признак доступности отображения функции "Listen Keep Alive 1/2" для устройства.</summary>
        public static Visibility ChannelKeepAliveVisibility(EnmuViewModel viewModel)
        {
            if (ChannelKeepAliveForDevice(viewModel))
            {
                return Visibility.Visible;
            }
            return Visibility.Collapsed;
        }

        /// <summary>
        /// A Modbus device uses the TCP timeout scale when its port is TCP or is one of the channel
        /// ports, which GetDeviceSupportChannelInterfacePort numbers from 16. A null Port makes
        /// Port?.Index null, and null &gt;= 16 is false. Every non-MODBUS protocol returns false.
        /// </summary>
        public static bool Device_Modbus_IsTcpTimeout(Device device)
        {
            if (device.Protocol == TypePollingProtocolEnum.MODBUS)
            {
                if (device.IsTcpPort)
                {
                    return true;
                }
                if (device.Port?.Index >= 16)
                {
                    return true;
                }
            }
            return false;
        }

        public static UInt16 DeviceGetTimeoutAfterReceive(EnmuViewModel viewModel, byte timeoutAfterReceiveModel, Device device)
        {
            if (Device_Modbus_IsTcpTimeout(device))
            {
                // TCP scale: each model step is 200 and the base is 100, so model 0 gives 100, 2
                // gives 500 and 15 gives 3100. Even a model of 255 gives 51100, which fits UInt16,
                // so Convert cannot overflow here.
                return Convert.ToUInt16(timeoutAfterReceiveModel * 200 + 100);
            }
            else
            {
                // Serial scale: two units per step, masked to 8 bits. Model 100 gives 200, but
                // model 200 gives 400 & 0xff = 144, so only models up to 127 keep their value.
                return Convert.ToUInt16((timeoutAfterReceiveModel * 2) & 0xff);
            }
        }

        public static byte DeviceSetTimeoutAfterReceive(EnmuViewModel viewModel, UInt16 timeoutAfterReceive, Device device)
        {
            if (Device_Modbus_IsTcpTimeout(device))
            {
                // Inverse of the TCP scale. Integer division truncates toward zero, so 550 gives
                // 2, which reads back as 500. An input below 100 gives a quotient of zero or less,
                // for example 50 gives -50 / 200 = 0, and the clamp below keeps the result within
                // 0 to 15, so 5000 stores 15.
                int TimeoutAfterReceiveModel = (timeoutAfterReceive - 100) / 200;
                TimeoutAfterReceiveModel = TimeoutAfterReceiveModel < 0 ? 0 : TimeoutAfterReceiveModel;
                TimeoutAfterReceiveModel = TimeoutAfterReceiveModel > 15 ? 15 : TimeoutAfterReceiveModel;
                return Convert.ToByte(TimeoutAfterReceiveModel);
            }
            else
            {
                // The serial inverse keeps only the low 8 bits, then halves: 300 becomes 44 and
                // stores 22. Odd values round down, so 7 stores 3.
                return Convert.ToByte((timeoutAfterReceive & 0xff) / 2);
            }
        }

        public static byte DeviceSetTimeoutAfterReceiveModel(EnmuViewModel viewModel, byte timeoutAfterReceive)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            // Clamps the model value to at most 7; a byte cannot be negative, so only the upper
            // bound is checked.
            if (timeoutAfterReceive <= 7)
            {
                return timeoutAfterReceive;
            }
            return 7;
        }

        public static Visibility DeviceAsduLenVisibility(EnmuViewModel viewModel, Device device)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            // ASDU length applies only to a device bound to a non-Ethernet port; no port or an
            // Ethernet port collapses the field.
            if (device.Port == null)
            {
                return Visibility.Collapsed;
            }
            if (device.IsEthernetPort)
            {
                return Visibility.Collapsed;
            }
            return Visibility.Visible;
        }

        public static Visibility DeviceIpVisibility(EnmuViewModel viewModel, EnumDescriptor Port)
        {
            DeviceVersion version = viewModel.deviceInfo.version;

            if (Port == null)
            {
                return Visibility.Collapsed;
            }
            // Only a port whose EnumIndex is 0 shows the IP field; a null port collapses it.
            if (Port.EnumIndex == 0)
            {
                return Visibility.Visible;
            }
            return Visibility.Collapsed;
        }

        public static bool FreqTwoSignAfterDotAvailability(EnmuViewModel viewModel, Device device)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            // Two-decimal frequency display is offered only for Enip, Ipc3 and Ipc17 devices,
            // whatever the version.
            if ((device.Type == TypePollingDeviceEnum.Enip) ||
                (device.Type == TypePollingDeviceEnum.Ipc3) ||
                (device.Type == TypePollingDeviceEnum.Ipc17))
            {
                return true;
            }
            return false;
        }

        public static Visibility FreqTwoSignAfterDotVisibility(EnmuViewModel viewModel, Device device)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            if (!FreqTwoSignAfterDotAvailability(viewModel,device))
            {
                return Visibility.Collapsed;
            }
            return Visibility.Visible;
        }

        public static List<string> GetModbusDeviceSendCommandTsList(EnmuViewModel viewModel)
        {
            // A new list is built on each call. Each entry's position, 0 to 3, is the value stored
            // by SetModbusDeviceSendCommandTs, and its text starts with the matching Modbus read
            // function code 01 to 04.
            List<string> ModbusSendCommandTsList = new List<string>()
            {
                "01 " + Localization.FlagsRegisters,
                "02 " + Localization.DiscreteInput,
                "03 " + Localization.ModbusHoldingRegisters,
                "04 " + Localization.InputRegisters
            };
            return ModbusSendCommandTsList;
        }

        public static byte GetModbusDeviceSendCommandTs(EnmuViewModel viewModel, byte src)
        {
            // Reads bits 1 and 2 of the settings byte as a value from 0 to 3. Example: src 0x05
            // (binary 0101) shifted right once is 0x02, and masked with 3 gives 2, the third
            // entry, '03 ...'.
            return (byte)(((src >> 1) & 3));
        }

        public static void SetModbusDeviceSendCommandTs(EnmuViewModel viewModel, ref byte src, byte val)
        {
            // Mask 0xF9 clears bits 1 and 2, then the new value, cut to two bits, is shifted into
            // place. Addition works as OR because those bits are already zero. Example: src 0xFF
            // with val 1 gives 0xF9 + 0x02 = 0xFB. A val above 3 keeps only its low two bits, so 5
            // stores 1.
            src = (byte)((src & 0xF9) + (((val) & 3) << 1));
            return;
        }

        /// <summary>
        /// Choices for the order of the four parts of a double-register value. The text of each row
        /// gives the order, and the pair of bits 4 and 5 in the settings byte selects one row
        /// through its EnumIndex.
        /// </summary>
        private static List<EnumDescriptor> ModbusDeviceDoubleRegisterOrderTiList = new List<EnumDescriptor>()
        {
            new EnumDescriptor(iEnumIndex:0, iIndex:0, eCode:0, sShortDescription:"4-3-2-1",       sDescription:"4-3-2-1"),
            new EnumDescriptor(iEnumIndex:1, iIndex:2, eCode:2, sShortDescription:"3-4-1-2",       sDescription:"3-4-1-2"),
            new EnumDescriptor(iEnumIndex:2, iIndex:1, eCode:1, sShortDescription:"2-1-4-3",       sDescription:"2-1-4-3"),
            new EnumDescriptor(iEnumIndex:3, iIndex:3, eCode:3, sShortDescription:"1-2-3-4",       sDescription:"1-2-3-4")
        };

        public static List<EnumDescriptor> ModbusDeviceDoubleRegisterOrderTi_GetList(EnmuViewModel viewModel)
        {
            // Each call returns a new list holding the shared rows, so callers can reorder or trim
            // it without changing the table.
            DeviceVersion version = viewModel.deviceInfo.version;

            List<EnumDescriptor> ModbusDeviceRegisterOrderTiList = new List<EnumDescriptor>();
            // The display order is built by EnumIndex 0, 2, 1, 3, which is the declaration order:
            // the list declares its eCode (EnumIndex) values as 0, 2, 1, 3.
            ModbusDeviceRegisterOrderTiList.AddRange(EnmuFeatures.ModbusDeviceDoubleRegisterOrderTiList.Where(p => p.EnumIndex == 0));
            ModbusDeviceRegisterOrderTiList.AddRange(EnmuFeatures.ModbusDeviceDoubleRegisterOrderTiList.Where(p => p.EnumIndex == 2));
            ModbusDeviceRegisterOrderTiList.AddRange(EnmuFeatures.ModbusDeviceDoubleRegisterOrderTiList.Where(p => p.EnumIndex == 1));
            ModbusDeviceRegisterOrderTiList.AddRange(EnmuFeatures.ModbusDeviceDoubleRegisterOrderTiList.Where(p => p.EnumIndex == 3));
            return ModbusDeviceRegisterOrderTiList;
        }

        public static EnumDescriptor ModbusDeviceDoubleRegisterOrderTi_GetValue(EnmuViewModel viewModel, byte source)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            // Bit 4 and bit 5 together pick one of four word orders. Both set gives "1-2-3-4",
            // only bit 4 gives "2-1-4-3", only bit 5 gives "3-4-1-2", and neither gives "4-3-2-1".
            if (Convert.ToBoolean((source >> 4) & 0x1))
            {
                // Example: source 0x30 has both bits set and returns the row with EnumIndex 3;
                // source 0x20 has only bit 5 and returns EnumIndex 2. All other bits of source are
                // ignored.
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

        public static byte ModbusDeviceDoubleRegisterOrderTi_SetValue(EnmuViewModel viewModel, byte source, EnumDescriptor valueDescriptor)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            byte val = 0;
            // Bit 4 is set for "1-2-3-4" and "2-1-4-3". This must mirror the getter exactly, or a
            // saved value reads back as a different order.
            if (valueDescriptor.EnumIndex == 3 || valueDescriptor.EnumIndex == 1)
            {
                val = 1;
            }
            // Addition acts as OR here, because mask 0xEF has already cleared bit 4. For example,
            // source 0x00 with "2-1-4-3" becomes 0x10.
            source = (byte)((source & 0xEF) + ((val & 1) << 4));
            // val is reset before the second bit is worked out, so bit 4's result does not carry
            // over into bit 5.
            val = 0;
            // Bit 5 is set for "1-2-3-4" and "3-4-1-2".
            if (valueDescriptor.EnumIndex == 3 || valueDescriptor.EnumIndex == 2)
            {
                val = 1;
            }
            // Mask 0xDF clears only bit 5, and every other bit of source is kept. Example: source
            // 0x10 with '1-2-3-4' gains bit 5 and becomes 0x30.
            source = (byte)((source & 0xDF) + ((val & 1) << 5));
            return source;
        }

        /// <summary>
        /// Two-register order choices keyed by bit 5 alone. Bit 5 is also one of the two bits read
        /// by ModbusDeviceDoubleRegisterOrderTi_GetValue, so applied to the same byte the two
        /// settings share it.
        /// </summary>
        private static List<EnumDescriptor> ModbusDeviceRegisterOrderTiList = new List<EnumDescriptor>()
        {
            new EnumDescriptor(iEnumIndex:2, iIndex:0, eCode:0, sShortDescription:"2-1",       sDescription:"2-1"),
            new EnumDescriptor(iEnumIndex:3, iIndex:1, eCode:1, sShortDescription:"1-2",       sDescription:"1-2")
        };

        public static List<EnumDescriptor> ModbusDeviceRegisterOrderTi_GetList(EnmuViewModel viewModel)
        {
            DeviceVersion version = viewModel.deviceInfo.version;

            List<EnumDescriptor> ModbusDeviceRegisterOrderTiList = new List<EnumDescriptor>();
            // Rows are taken by EnumIndex, 0 then 1, not in declaration order.
            ModbusDeviceRegisterOrderTiList.AddRange(EnmuFeatures.ModbusDeviceRegisterOrderTiList.Where(p => p.EnumIndex == 0));
            ModbusDeviceRegisterOrderTiList.AddRange(EnmuFeatures.ModbusDeviceRegisterOrderTiList.Where(p => p.EnumIndex == 1));
            return ModbusDeviceRegisterOrderTiList;
        }

        public static EnumDescriptor ModbusDeviceRegisterOrderTi_GetValue(EnmuViewModel viewModel, byte source)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            // Bit 5 set selects the row with EnumIndex 1, and clear selects EnumIndex 0. Example:
            // 0x20 gives EnumIndex 1 and 0xDF gives EnumIndex 0.
            if (Convert.ToBoolean((source >> 5) & 0x1))
            {
                return ModbusDeviceRegisterOrderTiList.Where(i => i.EnumIndex == 1).First();
            }
            return ModbusDeviceRegisterOrderTiList.Where(i => i.EnumIndex == 0).First();
        }

        public static byte ModbusDeviceRegisterOrderTi_SetValue(EnmuViewModel viewModel, byte source, EnumDescriptor valueDescriptor)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            byte val = 0;
            val = 0;
            // Only the row with EnumIndex 1 sets bit 5; every other row clears it.
            if (valueDescriptor.EnumIndex == 1)
            {
                val = 1;
            }
            // Clears bit 5 with 0xDF and adds the new bit; every other bit, bit 4 included, is
            // kept. Example: 0x10 with the EnumIndex 1 row gives 0x30.
            source = (byte)((source & 0xDF) + ((val & 1) << 5));
            return source;
        }

        public static bool Device_InternalDevice_IsSupportLineVoltage(EnmuViewModel viewModel)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            // Arguments are (ver_microprogramms, subver_microprogramms, ver_proshivka), so line
            // voltage needs 6.1.6 or later in ver_proshivka.ver_microprogramms.subver order.
            // Example: 6.1.5 fails, while 6.2.0 and 7.0.0 pass.
            if (IsVersionNewer(version, 1, 6, 6))
            {
                return true;
            }
            return false;
        }

        public static bool Device_InternalDevice_IsSupportTs(EnmuViewModel viewModel)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            // Needs 6.1.7 or later in the same order, so 6.1.6, which already passes the
            // line-voltage check, fails here.
            if (IsVersionNewer(version, 1, 7, 6))
            {
                return true;
            }
            return false;
        }

        public static bool Device_InternalDevice_IsSupportTu(EnmuViewModel viewModel)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            // Same 6.1.7 threshold as Device_InternalDevice_IsSupportTs.
            if (IsVersionNewer(version, 1, 7, 6))
            {
                return true;
            }
            return false;
        }

        public static bool Device_InternalDevice_TuTypeSupport(EnmuViewModel viewModel)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            // Same 6.1.7 threshold as Device_InternalDevice_IsSupportTs.
            if (IsVersionNewer(version, 1, 7, 6))
            {
                return true;
            }
            return false;
        }

        public static bool Device_InternalDIDevice_SdCardParametersAvailabilityForDevice(EnmuViewModel viewModel)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            // Needs ver_proshivka 2 or later; the other version parts are not examined.
            if (version.ver_proshivka >= 2)
            {
                return true;
            }
            return false;
        }

        public static bool GroupTitTypeAvailability(EnmuViewModel viewModel, Group group)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            // Only ScalableSumm groups have a TitType to choose, matching the ScalableSumm checks
            // on TitType in the frame lists above.
            if (group.GroupType.EnumIndex != (int)GroupTypeEnum.ScalableSumm)
            {
                return false;
            }
            return true;
        }

        public static bool TimeoutChannelEnabled(EnmuViewModel viewModel, EnumDescriptor channelInterface, EnumDescriptor protocol, bool FarChanelMaskAnd, bool FarChanelMaskOr)
        {
            // A null interface disables the timeout. On UART (EnumIndex 1) it is enabled when
            // either far-channel mask flag is set, whatever the protocol. Otherwise it needs a
            // non-null protocol on TCP/IP with SeqIndex 1. A UART channel with both flags clear
            // reaches the else branch and returns false, because its interface is not 0.
            if (channelInterface is null)
            {
                return false;
            }
            else if ((channelInterface.EnumIndex == 1) && ((FarChanelMaskAnd || FarChanelMaskOr)))
            {
                return true;
            }
            else
            {
                if (protocol is null)
                {
                    return false;
                }
                if ((channelInterface.EnumIndex == 0) && (protocol.SeqIndex == 1))
                {
                    return true;
                }
            }
            return false;
        }

        public static String TimeoutChannelToolTip(EnmuViewModel viewModel, EnumDescriptor channelInterface, EnumDescriptor protocol)
        {
            // Follows the same cases as TimeoutChannelEnabled but ignores the mask flags. Any UART
            // channel gets the UART text, TCP/IP with SeqIndex 1 gets the TCP text, and everything
            // else, null input included, gets the reservation timeout text.
            if (channelInterface == null)
            {
                return Localization.ReservationCanTimeoutWithUnitSecToolTip;
            }
            else if (channelInterface.EnumIndex == 1)
            {
                return Localization.UartChannelTimeout;
            }
            else
            {
                if (protocol == null)
                {
                    return Localization.ReservationCanTimeoutWithUnitSecToolTip;
                }
                if (channelInterface.EnumIndex == 0 && protocol.SeqIndex == 1)
                {
                    return Localization.TcpChannelTimeout;
                }
            }
            return Localization.ReservationCanTimeoutWithUnitSecToolTip;
        }

        public static bool ParameterIsUse(EnmuViewModel viewModel, ParameterAddress parameter, List<ParameterAddress> parametersList)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            // For TsOprosa parameters, any one after the first of that type in parametersList
            // counts as used. The first one, or one not in the list at all (IndexOf gives -1),
            // depends on the parent device's DisableTsOprosa. IndexOf compares with Equals, so a
            // duplicate resolves to its first position.
            if (parameter.ParameterType == ParameterTypeEnum.TsOprosa)
            {
                var tsOproxa = parametersList.Where(p => p.ParameterType == ParameterTypeEnum.TsOprosa).ToList();
                if (tsOproxa.IndexOf(parameter) > 0)
                {
                    return true;
                }
                if (parameter.ParentDevice.DisableTsOprosa)
                {
                    return false;
                }
                return true;
            }
            // Tu and Sp parameters count as used in every case. Other types count as used when the
            // parent device is an Iec101Ied or when the parameter belongs to a group.
            if (parameter.ParameterType == ParameterTypeEnum.Tu)
            {
                return true;
            }
            if (parameter.ParameterType == ParameterTypeEnum.Sp)
            {
                return true;
            }
            if (parameter.ParentDevice.Type == TypePollingDeviceEnum.Iec101Ied)
            {
                return true;
            }
            if (parameter.Group != null)
            {
                return true;
            }
            return false;
        }

        public static bool ParameterCoeffAvailable(EnmuViewModel viewModel, ParameterAddress Parameter)
        {
            // The coefficient applies only to Ti parameters in a group that is not the first of
            // Parameter.Groups and has ConvertToFloat set. If Groups is null, ?. gives null and
            // the comparison is false, so the check moves on; an empty Groups makes First throw.
            if (Parameter.ParameterType != ParameterTypeEnum.Ti)
            {
                return false;
            }
            if (Parameter.Group == null)
            {
                return false;
            }
            if (Parameter.Group == Parameter.Groups?.First())
            {
                return false;
            }
            if (!Parameter.Group.ConvertToFloat)
            {
                return false;
            }
            return true;
        }

        public static bool ParameterSpSettingsAvailable(EnmuViewModel viewModel)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            // Needs ver_proshivka 5, the same level at which GetListPollingDevices adds LogicDO.
            if (version.ver_proshivka >= 5)
            {
                return true;
            }
            return false;
        }

        public static bool AvrAvailabilityForDevice(EnmuViewModel viewModel)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            // Returns false for every version, so AvrVisibility collapses.
            return false;
        }

        public static Visibility AvrVisibility(EnmuViewModel viewModel)
        {
            if (AvrAvailabilityForDevice(viewModel))
            {
                return Visibility.Visible;
            }
            return Visibility.Collapsed;
        }

        public static bool SocketStateEnabled(EnmuViewModel viewModel, EnumDescriptor protocol)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            // Only RS-TCP (SeqIndex 2) disables socket state; a null protocol leaves it enabled.
            if ((protocol != null) && (protocol.SeqIndex == 2))
            {
                return false;
            }
            return true;
        }

        public static bool DeviceSumInternal_DI_IsSupportTimeReleaseInput(EnmuViewModel viewModel)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            // Needs ver_proshivka above 2, or exactly 2 with subver_microprogramms 5 or more;
            // ver_microprogramms is not examined. Example: 2.0.5 passes and 2.3.4 fails.
            if ((version.ver_proshivka == 2 && version.subver_microprogramms >= 5) ||
                (version.ver_proshivka > 2))
            {
                return true;
            }
            return false;
        }

        public static bool Iec61850ModelNode_IsAvailable(Iec61850.ModelNode node)
        {
            // Nodes with the SG or SE functional constraint are excluded; every other functional
            // constraint is available.
            if (node.TypeFC == TypeFunctionalConstrain.SG || node.TypeFC == TypeFunctionalConstrain.SE)
            {
                return false;
            }
            return true;
        }

        public static string Iec61850_Validation_Digit(String s)
        {
            // Null or empty input is turned into an empty string first, because Regex.Replace
            // throws ArgumentNullException on null. The validators below guard their input the
            // same way.
            if (String.IsNullOrEmpty(s))
            {
                s = string.Empty;
            }
            // Deletes every run of non-digit characters: 'a1-b2' becomes '12'.
            return Regex.Replace(s, @"[^0-9]+", @"");
        }

        public static string Iec61850_Validation_VisibleString(String s)
        {
            if (String.IsNullOrEmpty(s))
            {
                s = string.Empty;
            }
            // Deletes each character outside the bracketed set of ASCII letters, digits, space and
            // the listed punctuation. Characters are removed, never replaced.
            return Regex.Replace(s, @"[^a-zA-Z0-9 !'#$%&'()*+,-./:;<=>?@[\]^_ˋ{|}‾]", "");
        }

        //<summary>alphanum (alpha/number/underscore) 32 characters.</summary>
        public static string Iec61850_Validation_NameVisibleString(String s)
        {
            if (String.IsNullOrEmpty(s))
            {
                s = string.Empty;
            }
            // Keeps ASCII letters, digits and underscore only: 'Ld-1 x' becomes 'Ld1x'.
            return Regex.Replace(s, @"[^a-zA-Z0-9_]", "");
        }

		public static string Iec61850_Validation_StartAlphaCharacter(String s)
		{
			if (String.IsNullOrEmpty(s))
			{
				s = string.Empty;
			}
			// Removes only the leading run of characters that are not ASCII letters; later digits
			// and underscores stay. Example: '12_ab3' becomes 'ab3', and '123' becomes empty.
			return Regex.Replace(s, @"^[^a-zA-Z]+", "");
        }

        public static string Iec61850_Validation_StartUpperAlphaCharacter(String s)
        {
            if (String.IsNullOrEmpty(s))
            {
                s = string.Empty;
            }
            // Like the method above, but the first kept character must be an uppercase ASCII
            // letter, so leading lowercase letters are removed too: 'xPos1' becomes 'Pos1'.
            return Regex.Replace(s, @"^[^A-Z]+", "");
        }

        public static string Iec61850_Validation_ApTitle(String s)
        {
            if (String.IsNullOrEmpty(s))
            {
                s = string.Empty;
            }
            // Keeps digits and commas only: '1, 3.5' becomes '1,35'. Here \d is used, which in
            // .NET also matches non-ASCII decimal digits, unlike the [0-9] class in
            // Iec61850_Validation_Digit.
            return Regex.Replace(s, @"[^\d,]", "");
        }

        //<summary>alphanum (alpha/number/underscore) 3.32 characters. Starts with letter.</summary>
        public static string Iec61850_Validation_LdName(String s)
		{
            if (String.IsNullOrEmpty(s))
            {
                s = string.Empty;
            }
            // The character filter runs before the leading-letter trim, so characters it removes
            // do not hide a leading digit. Example: '9_Ld 1' becomes '9_Ld1', then 'Ld1'.
            s = Iec61850_Validation_NameVisibleString(s);
            return Iec61850_Validation_StartAlphaCharacter(s);
        }

        //<summary>alphanum (alpha/number/underscore) 3.32 characters. Starts with letter.</summary>
        public static string Iec61850_Validation_LnPrefix(String s)
		{
            if (String.IsNullOrEmpty(s))
            {
                s = string.Empty;
            }
            // Same two steps as the logical device name: character filter, then removal of leading
            // non-letters.
            s = Iec61850_Validation_NameVisibleString(s);
            return Iec61850_Validation_StartAlphaCharacter(s);
        }

        //<summary>alphanum (alpha/number/underscore) 3.64 characters. Starts with uppercase letter.</summary>
        public static string Iec61850_Validation_DataObjectClassName(String s)
		{
            if (String.IsNullOrEmpty(s))
            {
                s = string.Empty;
            }
            // Name filter, then trim up to the first uppercase letter: 'my_Pos' becomes 'Pos',
            // while 'pos1' has no uppercase letter and becomes empty.
            s = Iec61850_Validation_NameVisibleString(s);
            return Iec61850_Validation_StartUpperAlphaCharacter(s);
        }

        //<summary>alphanum (alpha/number/underscore) 3.129 characters. Starts with letter.</summary>
        public static string Iec61850_Validation_ObjectRefference(String s)
        {
            if (String.IsNullOrEmpty(s))
            {
                s = string.Empty;
            }
            // Object references also keep '$' and '/' as separators: 'LD0/LLN0$ST' is unchanged,
            // while '/LD0' loses its leading '/'.
            s = Regex.Replace(s, @"[^a-zA-Z0-9_$/]", "");
            return Iec61850_Validation_StartAlphaCharacter(s);
        }

		//<summary>1.64 characters. Only digit.</summary>
		public static string Iec61850_Validation_DataInstanceID(String s)
		{
            if (String.IsNullOrEmpty(s))
            {
                s = string.Empty;
            }
            // Same filter as Iec61850_Validation_Digit: every non-digit is removed.
            return Iec61850_Validation_Digit(s);
        }

        //<summary>alphanum (alpha/number/underscore) 32 characters. Starts with letter.</summary>
        public static string Iec61850_Validation_DataSetName(String s)
		{
            if (String.IsNullOrEmpty(s))
            {
                s = string.Empty;
            }
            // Same name rule as the logical device name: character filter, then removal of leading
            // non-letters.
            s = Iec61850_Validation_NameVisibleString(s);
            return Iec61850_Validation_StartAlphaCharacter(s);
        }

        //<summary>alphanum (alpha/number/underscore) 32 characters. Starts with letter.</summary>
        public static string Iec61850_Validation_CBName(String s)
        {
            if (String.IsNullOrEmpty(s))
            {
                s = string.Empty;
            }
            // Same name rule as the logical device name: character filter, then removal of leading
            // non-letters.
            s = Iec61850_Validation_NameVisibleString(s);
            return Iec61850_Validation_StartAlphaCharacter(s);
        }

        //<summary>alphanum (alpha/number/underscore) 32 characters. Starts with letter.</summary>
        public static string Iec61850_Validation_LogName(String s)
		{
            if (String.IsNullOrEmpty(s))
            {
                s = string.Empty;
            }
            // Same name rule as the logical device name: character filter, then removal of leading
            // non-letters.
            s = Iec61850_Validation_NameVisibleString(s);
            return Iec61850_Validation_StartAlphaCharacter(s);
        }

        public static bool Iec61850_Mapping_Control_IsTwoDO(EnmuViewModel viewModel)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            // Needs ver_proshivka 4 or later; the other version parts are not examined.
            if (version.ver_proshivka >= 4)
            {
                return true;
            }
            return false;
        }
    }
}
