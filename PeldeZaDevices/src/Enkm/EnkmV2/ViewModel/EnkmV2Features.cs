/*
 * Supplies the lookup tables and rules that the device's configuration screens use to fill
 * selection lists, create polling-device objects and decide which per-channel options and
 * firmware-dependent settings are shown. The static descriptor lists are built once, when the
 * class is first initialized, and the getter methods hand them out, most by returning the shared
 * list itself. Numeric keys link the tables: a group's EnumIndex selects the frames whose
 * GroupType matches, and a polling device type selects both its description and the device object
 * built for it. Each channel option follows a chain of three steps: an availability test on a
 * protocol descriptor, a header test across all channels, and a per-cell visibility that combines
 * the two. Firmware-dependent behaviour goes through a single version comparison against a fixed
 * threshold.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using PeldeZa.Devices.Enkm.EnkmV2.Model;

namespace PeldeZa.Devices.Enkm.EnkmV2.ViewModel
{
    /// <summary>
    /// Структура для описания поддержки функций новыми версиями микропрограмм
    /// </summary>
    public static class EnkmV2Features
    {
        /// <summary>
        /// Compares the device version with a threshold in priority order: ver_proshivka first,
        /// then ver_microprogramms, then subver_microprogramms. The last step uses &gt;=, so an
        /// exactly equal version counts as new enough. The parameters are in a different order from
        /// the comparison, so the call (version, 2, 3, 3) means microprogram 2, subversion 3,
        /// firmware 3. Against that threshold, firmware 4 gives true whatever the rest is. Firmware
        /// 3, micro 2, sub 3 gives true. Firmware 3, micro 2, sub 2 gives false, and firmware 2
        /// gives false.
        /// </summary>
        private static bool IsVersionNewer(DeviceVersion version, uint ver_microprogramms, uint subver_microprogramms, uint ver_proshivka)
        {
            if (version.ver_proshivka > ver_proshivka
                || (version.ver_proshivka == ver_proshivka && version.ver_microprogramms > ver_microprogramms)
                || (version.ver_proshivka == ver_proshivka && version.ver_microprogramms == ver_microprogramms && version.subver_microprogramms >= subver_microprogramms))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Polling device table in display order. TypeIndex is a separate numeric code and not the
        /// list position: Modbus is listed first but carries 14. The descriptions are built from
        /// the resource properties once, when the static fields are initialized, so they keep the
        /// text those properties returned at that moment.
        /// </summary>
        private static List<PollingDeviceDescriptor> ListPollingDevices = new List<PollingDeviceDescriptor>()
        {
            new PollingDeviceDescriptor(14, TypePollingDeviceEnum.ModbusIed, "Modbus"),
            new PollingDeviceDescriptor(11, TypePollingDeviceEnum.Enip, Properties.OEM.Enip2 + " (FT3)"),
            new PollingDeviceDescriptor(12, TypePollingDeviceEnum.Enmv, Properties.OEM.Enmv1 + " (FT3)"),
            new PollingDeviceDescriptor(4, TypePollingDeviceEnum.Mercury, Properties.Localization.Mercury230),
            new PollingDeviceDescriptor(5, TypePollingDeviceEnum.Set, Properties.Localization.Set4Tm03),
            new PollingDeviceDescriptor(17, TypePollingDeviceEnum.A1800, "A1800"),
            new PollingDeviceDescriptor(6, TypePollingDeviceEnum.Aet, Properties.Localization.Aet),
            new PollingDeviceDescriptor(1, TypePollingDeviceEnum.Ipc3, Properties.Localization.Pc6806_03),
            new PollingDeviceDescriptor(2, TypePollingDeviceEnum.Ipc17, Properties.Localization.Pc6806_07),
            new PollingDeviceDescriptor(10, TypePollingDeviceEnum.Ms1201, Properties.Localization.Ms1201),
            new PollingDeviceDescriptor(3, TypePollingDeviceEnum.Ms1202, Properties.Localization.Ms1202),
            new PollingDeviceDescriptor(9, TypePollingDeviceEnum.Ms1210, Properties.Localization.Ms1210),
            new PollingDeviceDescriptor(8, TypePollingDeviceEnum.Ms1218, Properties.Localization.Ms1218),
            new PollingDeviceDescriptor(7, TypePollingDeviceEnum.Ms1220, Properties.Localization.Ms1220),
            new PollingDeviceDescriptor(15, TypePollingDeviceEnum.Enkm, Properties.OEM.Encm),
            new PollingDeviceDescriptor(13, TypePollingDeviceEnum.MR300, "MR-300"),
            new PollingDeviceDescriptor(16, TypePollingDeviceEnum.TuOrionRTZ, Properties.Localization.TuOrionRtz),
        };

        public static List<PollingDeviceDescriptor> GetListPollingDevices(EnkmV2ViewModel viewModel)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            // Returns a new list on each call that holds the shared descriptor objects. Every
            // entry in the table has a TypeIndex of 17 or less, so this filter keeps all seventeen
            // devices in table order.
            var result = ListPollingDevices.Where(d => d.TypeIndex <= 17).ToList();
            return result;
        }

        public static string GetPollingDeviceDescription(TypePollingDeviceEnum type)
        {
            // Returns the description of the first descriptor whose Type matches. First throws
            // InvalidOperationException when the type is not in the table, so only the seventeen
            // listed types are valid input.
            return ListPollingDevices.Where(d => d.Type == type).First().Description;
        }

        public static Device CreateDevice(TypePollingDeviceEnum type, EnkmV2ViewModel viewModel)
        {
            // Builds the device object for the chosen polling type and passes the view model on to
            // it.
            switch (type)
            {
                // The default label shares the ModbusIed case, so any enum value without its own
                // case produces a ModbusDevice instead of throwing.
                default:
                case TypePollingDeviceEnum.ModbusIed:
                    return new ModbusDevice(viewModel);

                case TypePollingDeviceEnum.Enip:
                    return new EnipDevice(viewModel);

                case TypePollingDeviceEnum.Enmv:
                    return new EnmvDevice(viewModel);

                case TypePollingDeviceEnum.Mercury:
                    return new MercuryDevice(viewModel);

                case TypePollingDeviceEnum.Set:
                    return new SetDevice(viewModel);

                case TypePollingDeviceEnum.A1800:
                    return new A1800Device(viewModel);

                case TypePollingDeviceEnum.Aet:
                    // The AET type always builds the AET400 model, and the polling device table
                    // offers no other AET entry.
                    return new AetDevice(viewModel, AetModel.AET400);

                case TypePollingDeviceEnum.Ipc3:
                    return new Ipc3Device(viewModel);

                case TypePollingDeviceEnum.Ipc17:
                    return new Ipc17Device(viewModel);

                case TypePollingDeviceEnum.Ms1201:
                    return new Ms1201Device(viewModel);

                case TypePollingDeviceEnum.Ms1202:
                    return new Ms1202Device(viewModel);

                case TypePollingDeviceEnum.Ms1210:
                    return new Ms1210Device(viewModel);

                case TypePollingDeviceEnum.Ms1218:
                    return new Ms1218Device(viewModel);

                case TypePollingDeviceEnum.Ms1220:
                    return new Ms1220Device(viewModel);

                case TypePollingDeviceEnum.Enkm:
                    return new EnkmDevice(viewModel);

                case TypePollingDeviceEnum.MR300:
                    return new Mr300Device(viewModel);

                case TypePollingDeviceEnum.TuOrionRTZ:
                    return new TuOrionRtzDevice(viewModel);
            }
        }

        /// <summary>
        /// Group types. Index, SeqIndex and EnumIndex are equal in each entry (0 to 3), so a lookup
        /// by stored index and a lookup by enum value reach the same entry.
        /// </summary>
        private static List<EnumDescriptor> ListGroupTypes = new List<EnumDescriptor>()
        {
            new EnumDescriptor(0, 0, 0, Properties.Localization.M_SP, Properties.Localization.SinglePointInformation),
            new EnumDescriptor(1, 1, 1, Properties.Localization.M_ST, Properties.Localization.StepPositionInformation),
            new EnumDescriptor(2, 2, 2, Properties.Localization.M_ME, Properties.Localization.M_ME_Description),
            new EnumDescriptor(3, 3, 3, Properties.Localization.M_IT, Properties.Localization.M_IT_Description),
        };

        public static List<EnumDescriptor> GetListGroupTypes()
        {
            // Returns the shared static list itself and not a copy. If a caller adds or removes
            // entries, every later caller sees the change. The other getters that return a static
            // field directly behave the same way.
            return ListGroupTypes;
        }

        public static EnumDescriptor GetGroupType(Tgroup_descriptor group)
        {
            var types = GetListGroupTypes();
            // Matches the group's stored common_descriptor.type against Index. Because of the ?.
            // guards, a null result and an empty result both end in null.
            var selectedTypes = types?.Where(d => d.Index == group.common_descriptor.type).ToList();
            if (selectedTypes?.Count > 0)
            {
                return selectedTypes.First();
            }
            // A stored type outside 0 to 3 reaches this point, so callers must be ready for null.
            return null;
        }

        public static EnumDescriptor GetGroupType(GroupTypeEnum type)
        {
            var types = GetListGroupTypes();
            // Casts the enum value to byte and compares it with EnumIndex. It returns null when no
            // entry has that EnumIndex.
            var selectedTypes = types?.Where(d => d.EnumIndex == (byte)type).ToList();
            if (selectedTypes?.Count > 0)
            {
                return selectedTypes.First();
            }
            return null;
        }

        public static byte GetGroupTypeIndex(GroupTypeEnum type)
        {
            // Uses the lookup result directly, so an enum value with no table entry raises
            // NullReferenceException rather than returning a default index.
            return GetGroupType(type).Index;
        }

        /// <summary>
        /// Algorithm choices in display order. Each one pairs a resource caption with its
        /// GroupsTypeAlgoritmsEnum value.
        /// </summary>
        private static List<EnkmV2GroupsAlgoritm> ListAlgoritms = new List<EnkmV2GroupsAlgoritm>()
        {
            new EnkmV2GroupsAlgoritm(Properties.Localization.AbsoluteSporadicAlgorithm, GroupsTypeAlgoritmsEnum.AbsoluteAdaptive),
            new EnkmV2GroupsAlgoritm(Properties.Localization.RelativeSporadicAlgorithm, GroupsTypeAlgoritmsEnum.RelativeAdaptive),
            new EnkmV2GroupsAlgoritm(Properties.Localization.LimitSporadicAlgorithm, GroupsTypeAlgoritmsEnum.LimitAdaptive),
            new EnkmV2GroupsAlgoritm(Properties.Localization.PeriodicAlgorithm, GroupsTypeAlgoritmsEnum.Periodic),
            new EnkmV2GroupsAlgoritm(Properties.Localization.BackgroundScan, GroupsTypeAlgoritmsEnum.Background),
            new EnkmV2GroupsAlgoritm(Properties.Localization.Command100, GroupsTypeAlgoritmsEnum.Command100),
            new EnkmV2GroupsAlgoritm(Properties.Localization.Command101, GroupsTypeAlgoritmsEnum.Command101),
        };

        public static List<EnkmV2GroupsAlgoritm> GetListAlgoritms()
        {
            return ListAlgoritms;
        }

        /// <summary>
        /// Groups for the Command100 algorithm. Index 0 is general interrogation, and indexes 1 to
        /// 16 are groups whose label number equals the index, for example index 5 shows Group 5.
        /// </summary>
        private static List<EnumDescriptor> ListAlgoritmCommand100Groups = new List<EnumDescriptor>()
        {
            new EnumDescriptor(0, 0, 0, Properties.Localization.GeneralInterrogation, Properties.Localization.GeneralInterrogation),
            new EnumDescriptor(1, 1, 1, Properties.Localization.Group + " 1", Properties.Localization.Group + " 1"),
            new EnumDescriptor(2, 2, 2, Properties.Localization.Group + " 2", Properties.Localization.Group + " 2"),
            new EnumDescriptor(3, 3, 3, Properties.Localization.Group + " 3", Properties.Localization.Group + " 3"),
            new EnumDescriptor(4, 4, 4, Properties.Localization.Group + " 4", Properties.Localization.Group + " 4"),
            new EnumDescriptor(5, 5, 5, Properties.Localization.Group + " 5", Properties.Localization.Group + " 5"),
            new EnumDescriptor(6, 6, 6, Properties.Localization.Group + " 6", Properties.Localization.Group + " 6"),
            new EnumDescriptor(7, 7, 7, Properties.Localization.Group + " 7", Properties.Localization.Group + " 7"),
            new EnumDescriptor(8, 8, 8, Properties.Localization.Group + " 8", Properties.Localization.Group + " 8"),
            new EnumDescriptor(9, 9, 9, Properties.Localization.Group + " 9", Properties.Localization.Group + " 9"),
            new EnumDescriptor(10, 10, 10, Properties.Localization.Group + " 10", Properties.Localization.Group + " 10"),
            new EnumDescriptor(11, 11, 11, Properties.Localization.Group + " 11", Properties.Localization.Group + " 11"),
            new EnumDescriptor(12, 12, 12, Properties.Localization.Group + " 12", Properties.Localization.Group + " 12"),
            new EnumDescriptor(13, 13, 13, Properties.Localization.Group + " 13", Properties.Localization.Group + " 13"),
            new EnumDescriptor(14, 14, 14, Properties.Localization.Group + " 14", Properties.Localization.Group + " 14"),
            new EnumDescriptor(15, 15, 15, Properties.Localization.Group + " 15", Properties.Localization.Group + " 15"),
            new EnumDescriptor(16, 16, 16, Properties.Localization.Group + " 16", Properties.Localization.Group + " 16"),
        };

        /// <summary>
        /// Groups for the Command101 algorithm are numbered with a shift of one. Index 0 is labeled
        /// Group 1, so index 2 shows Group 3 and the last index, 4, shows Group 5.
        /// </summary>
        private static List<EnumDescriptor> ListAlgoritmCommand101Groups = new List<EnumDescriptor>()
        {
            new EnumDescriptor(0, 0, 0, Properties.Localization.Group + " 1", Properties.Localization.Group + " 1"),
            new EnumDescriptor(1, 1, 1, Properties.Localization.Group + " 2", Properties.Localization.Group + " 2"),
            new EnumDescriptor(2, 2, 2, Properties.Localization.Group + " 3", Properties.Localization.Group + " 3"),
            new EnumDescriptor(3, 3, 3, Properties.Localization.Group + " 4", Properties.Localization.Group + " 4"),
            new EnumDescriptor(4, 4, 4, Properties.Localization.Group + " 5", Properties.Localization.Group + " 5"),
        };

        public static List<EnumDescriptor> GetListAlgoritmCommand100Groups()
        {
            return ListAlgoritmCommand100Groups;
        }

        public static List<EnumDescriptor> GetListAlgoritmCommand101Groups()
        {
            return ListAlgoritmCommand101Groups;
        }

        /// <summary>
        /// Frame types, each tied to one group type. ShortDescription holds the same number as the
        /// frame's enum name, for example Kadr30 carries 30, and GetKadrType looks frames up by
        /// that byte. Each of the four group types has three entries: by their resource names, a
        /// plain frame, one with a time tag and one with a CP56Time2a time tag.
        /// </summary>
        private static List<KadrTypeDescriptor> ListKadrTypes = new List<KadrTypeDescriptor>()
        {
            new KadrTypeDescriptor(KadrTypeEnum.Kadr1, GroupTypeEnum.Ts, 1, Properties.Localization.Iec104SinglePointInformation),
            new KadrTypeDescriptor(KadrTypeEnum.Kadr2, GroupTypeEnum.Ts, 2, Properties.Localization.Iec104SinglePointInformationWithTimeTag),
            
            new KadrTypeDescriptor(KadrTypeEnum.Kadr5, GroupTypeEnum.DiscreteInformation, 5, Properties.Localization.Iec104StepPositionInformation),
            new KadrTypeDescriptor(KadrTypeEnum.Kadr6, GroupTypeEnum.DiscreteInformation, 6, Properties.Localization.Iec104StepPositionInformationWithTimeTag),
            
            new KadrTypeDescriptor(KadrTypeEnum.Kadr11, GroupTypeEnum.ScalableSumm, 11, Properties.Localization.Iec104MeasuredValueScaledValue),
            new KadrTypeDescriptor(KadrTypeEnum.Kadr12, GroupTypeEnum.ScalableSumm, 12, Properties.Localization.Iec104MeasuredValueScaledValueWithTimeTag),

            new KadrTypeDescriptor(KadrTypeEnum.Kadr15, GroupTypeEnum.IntegrSumm, 15, Properties.Localization.Iec104IntegratedTotals),
            new KadrTypeDescriptor(KadrTypeEnum.Kadr16, GroupTypeEnum.IntegrSumm, 16, Properties.Localization.Iec104IntegratedTotalsWithTimeTag),

            new KadrTypeDescriptor(KadrTypeEnum.Kadr30, GroupTypeEnum.Ts, 30, Properties.Localization.Iec104SinglePointInformationWithTimeTagCP56Time2a),
            new KadrTypeDescriptor(KadrTypeEnum.Kadr32, GroupTypeEnum.DiscreteInformation, 32, Properties.Localization.Iec104StepPositionInformationWithTimeTagCP56Time2a),
            new KadrTypeDescriptor(KadrTypeEnum.Kadr35, GroupTypeEnum.ScalableSumm, 35, Properties.Localization.Iec104MeasuredValueScaledValueWithTimeTagCP56Time2a),
            new KadrTypeDescriptor(KadrTypeEnum.Kadr37, GroupTypeEnum.IntegrSumm, 37, Properties.Localization.Iec104IntegratedTotalsWithTimeTagCP56Time2a),
        };

        public static List<KadrTypeDescriptor> GetListKadrTypes()
        {
            return ListKadrTypes;
        }

        public static List<KadrTypeDescriptor> GetListKadrTypesSpecific(EnkmV2ViewModel viewModel, Group group)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            // Keeps the frames whose GroupType, cast to int, equals the group type's EnumIndex, in
            // table order. If that EnumIndex equals (int)GroupTypeEnum.Ts, the result is Kadr1,
            // Kadr2 and Kadr30. The result is a new list, and an EnumIndex that matches no
            // GroupType gives an empty list.
            return ListKadrTypes.Where(k => (int)k.GroupType == group.Type.EnumIndex).ToList();
        }

        public static List<KadrTypeDescriptor> GetListKadrTypesAdaptive(EnkmV2ViewModel viewModel, Group group)
        {
            // The adaptive, periodic, background, Command100 and Command101 variants all delegate
            // to GetListKadrTypesSpecific. Each algorithm therefore offers exactly the same frames
            // for a given group.
            return GetListKadrTypesSpecific(viewModel, group);
        }

        public static List<KadrTypeDescriptor> GetListKadrTypesPeriodic(EnkmV2ViewModel viewModel, Group group)
        {
            return GetListKadrTypesSpecific(viewModel, group);
        }

        public static List<KadrTypeDescriptor> GetListKadrTypesBackGround(EnkmV2ViewModel viewModel, Group group)
        {
            return GetListKadrTypesSpecific(viewModel, group);
        }

        public static List<KadrTypeDescriptor> GetListKadrTypesCommand100(EnkmV2ViewModel viewModel, Group group)
        {
            return GetListKadrTypesSpecific(viewModel, group);
        }

        public static List<KadrTypeDescriptor> GetListKadrTypesCommand101(EnkmV2ViewModel viewModel, Group group)
        {
            return GetListKadrTypesSpecific(viewModel, group);
        }

        public static KadrTypeDescriptor GetKadrType(byte type)
        {
            // Looks a frame up by its numeric code. A code that matches nothing falls back to the
            // first table entry instead of null, so 16 gives Kadr16 while 3 gives Kadr1.
            var selectedTypes = GetListKadrTypes().Where(k => k.ShortDescription == type).ToList();
            if (selectedTypes.Count <= 0)
            {
                return GetListKadrTypes().First();
            }
            return selectedTypes.First();
        }

        /// <summary>
        /// Channel interface ports. Both entries carry EnumIndex 0, so only SeqIndex and Index tell
        /// them apart: 0 for 3G/GPRS and 1 for LAN.
        /// </summary>
        private static List<EnumDescriptor> ListEthernetPort = new List<EnumDescriptor>()
        {
            new EnumDescriptor(0, 0, 0, "3G/GPRS (TCP)", "3G/GPRS (TCP)"),
            new EnumDescriptor(1, 1, 0, "LAN (TCP)", "LAN (TCP)"),
        };

        public static List<EnumDescriptor> GetListChannelInterfacePort(EnkmV2ViewModel viewModel, byte index)
        {
            DeviceVersion version = viewModel.deviceInfo.version;

            // Copies the Ethernet port entries into a fresh list on each call. Callers may add to
            // or remove from the result without changing the static table, but the descriptor
            // objects inside it are shared.
            var list = new List<EnumDescriptor>();
            {
                list.AddRange(ListEthernetPort);
            }
            return list;
        }

        /// <summary>
        /// Channel protocols. The through-mode entry is built with SeqIndex 2, Index 1 and
        /// EnumIndex 0. The channel feature checks below identify it by SeqIndex 2, so the values
        /// here and those checks must change together.
        /// </summary>
        private static List<EnumDescriptor> ListChannelProtocol = new List<EnumDescriptor>()
        {
            new EnumDescriptor(0, 0, 0, "IEC104", "IEC104"),
            new EnumDescriptor(2, 1, 0, "RS-TCP", Properties.Localization.ThroughMode),
        };

        public static List<EnumDescriptor> GetListChannelProtocol(EnkmV2ViewModel viewModel)
        {
            DeviceVersion version = viewModel.deviceInfo.version;

            // Returns the shared protocol list itself, so both protocols are offered whatever the
            // device version.
            return ListChannelProtocol;
        }

        /// <summary>
        /// Enable/disable choice kept as a byte, with 0 for disabled and 1 for enabled.
        /// </summary>
        private static List<EnumDescriptor> ListAlgoritmBaseSets = new List<EnumDescriptor>()
        {
            new EnumDescriptor(0, 0, 0, Properties.Localization.Dis, Properties.Localization.Disable),
            new EnumDescriptor(1, 1, 1, Properties.Localization.En, Properties.Localization.Enable),
        };

        public static List<EnumDescriptor> GetListAlgoritmSets()
        {
            return ListAlgoritmBaseSets;
        }

        public static SolidColorBrush GetAlgoritmSetColor(byte set)
        {
            // Chooses a theme brush by setting value: 0 gives Theme.BackGround, 1 gives
            // Theme.Color.Green, 2 gives Theme.Color.Yellow, and any other value gives a new white
            // brush. The as cast yields null when the resource is not a SolidColorBrush. It reads
            // Application.Current, so it needs a running WPF application.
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

        /// <summary>
        /// Доступно ли использование расширенного режима обмена Синхронизация времени
        /// </summary>
        /// <param name="viewModel"></param>
        /// <param name="protocol"></param>
        /// <returns></returns>
        public static bool ChannelEnableSynhTimeAvailability(EnkmV2ViewModel viewModel, EnumDescriptor protocol)
        {
            DeviceVersion version = viewModel.deviceInfo.version;

            // A null protocol descriptor makes the option unavailable, so the channel offers
            // nothing until a protocol is set.
            if (protocol == null)
            {
                return false;
            }
            // SeqIndex 2 is the through-mode (RS-TCP) entry in the protocol list. Time
            // synchronization is offered for every other protocol, which with the current table
            // means IEC104 only.
            if (protocol.SeqIndex == 2)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Определяет видимость заголовка столбца "Разрешить синхронизацию времени" в таблице каналов связи
        /// </summary>
        /// <param name="viewModel"></param>
        /// <returns></returns>
        public static bool ChannelEnableSynhTimeVisibilityHeader(EnkmV2ViewModel viewModel)
        {
            DeviceVersion version = viewModel.deviceInfo.version;

            // Returns true as soon as one channel qualifies. The header stays hidden when the
            // channel list is empty or when every channel is in through mode or has no protocol.
            foreach (var channel in viewModel.Channels.ListChannels)
            {
                if (ChannelEnableSynhTimeAvailability(viewModel, channel.Protocol))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Определяет видимость флага "Разрешить синхронизацию времени" для какждого отдельного канала связи
        /// </summary>
        /// <param name="viewModel"></param>
        /// <param name="protocol"></param>
        /// <returns></returns>
        public static Visibility ChannelEnableSynhTimeVisibility(EnkmV2ViewModel viewModel, EnumDescriptor protocol)
        {
            // Collapsed removes the cell from layout when no channel needs the column. Hidden,
            // below, keeps the cell's space so rows stay aligned when the column is shown for
            // other channels. Each call rescans every channel through the header test.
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



        /// <summary>
        /// Доступно ли использование функции Online-программирование
        /// </summary>
        /// <param name="viewModel"></param>
        /// <param name="protocol"></param>
        /// <returns></returns>
        public static bool ChannelEnableProgrammingAvailability(EnkmV2ViewModel viewModel, EnumDescriptor protocol)
        {
            DeviceVersion version = viewModel.deviceInfo.version;

            // Same rule as for time synchronization: with no protocol, online programming is
            // unavailable.
            if (protocol == null)
            {
                return false;
            }
            // Through mode (SeqIndex 2) excludes online programming, and any other protocol allows
            // it.
            if (protocol.SeqIndex == 2)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Определяет видимость заголовка столбца "Разрешить Online-программирование" в таблице каналов связи
        /// </summary>
        /// <param name="viewModel"></param>
        /// <returns></returns>
        public static bool ChannelEnableProgrammingVisibilityHeader(EnkmV2ViewModel viewModel)
        {
            DeviceVersion version = viewModel.deviceInfo.version;

            // The column header shows if at least one channel allows online programming, and an
            // empty channel list hides it.
            foreach (var channel in viewModel.Channels.ListChannels)
            {
                if (ChannelEnableProgrammingAvailability(viewModel, channel.Protocol))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Определяет видимость флага "Разрешить Online-программирование" для какждого отдельного канала связи
        /// </summary>
        /// <param name="viewModel"></param>
        /// <param name="protocol"></param>
        /// <returns></returns>
        public static Visibility ChannelEnableProgrammingVisibility(EnkmV2ViewModel viewModel, EnumDescriptor protocol)
        {
            // Collapsed when no channel qualifies. Otherwise this cell is Visible or Hidden, so it
            // keeps its width next to the visible column.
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



        /// <summary>
        /// Доступно ли использование функции Сверхадаптирующий режим обмена данными с панелью оператора
        /// </summary>
        /// <param name="viewModel"></param>
        /// <param name="protocol"></param>
        /// <returns></returns>
        public static bool ChannelEnableSverhadaptiveAvailability(EnkmV2ViewModel viewModel, EnumDescriptor protocol)
        {
            DeviceVersion version = viewModel.deviceInfo.version;

            // Like the two options above, a null protocol gives false.
            if (protocol == null)
            {
                return false;
            }
            // The over-adaptive exchange mode is refused only for the through-mode entry, SeqIndex
            // 2.
            if (protocol.SeqIndex == 2)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Определяет видимость заголовка столбца "Включить Сверхадаптирующий режим обмена" в таблице каналов связи
        /// </summary>
        /// <param name="viewModel"></param>
        /// <returns></returns>
        public static bool ChannelEnableSverhadaptiveVisibilityHeader(EnkmV2ViewModel viewModel)
        {
            DeviceVersion version = viewModel.deviceInfo.version;

            // Scans the channels and stops at the first whose protocol allows the over-adaptive
            // mode.
            foreach (var channel in viewModel.Channels.ListChannels)
            {
                if (ChannelEnableSverhadaptiveAvailability(viewModel, channel.Protocol))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Определяет видимость флага "Включить Сверхадаптирующий режим обмена" для какждого отдельного канала связи
        /// </summary>
        /// <param name="viewModel"></param>
        /// <param name="protocol"></param>
        /// <returns></returns>
        public static Visibility ChannelEnableSverhadaptiveVisibility(EnkmV2ViewModel viewModel, EnumDescriptor protocol)
        {
            // The same three-way result as the other options: Collapsed for the whole column,
            // Hidden for a channel that does not qualify, Visible otherwise.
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



        /// <summary>
        /// Доступно ли использование функции Закрывать сессию при отсутствии обмена в течении 10-ти минут
        /// </summary>
        /// <param name="viewModel"></param>
        /// <param name="protocol"></param>
        /// <returns></returns>
        public static bool ChannelCloseSessionAfte10MinOfSilenceeAvailability(EnkmV2ViewModel viewModel, EnumDescriptor protocol)
        {
            DeviceVersion version = viewModel.deviceInfo.version;

            // A channel with no protocol cannot use the session-close option.
            if (protocol == null)
            {
                return false;
            }
            // The reverse of the first three features: only the through-mode entry (SeqIndex 2)
            // qualifies, and IEC104 channels return false.
            if (protocol.SeqIndex != 2)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Определяет видимость заголовка столбца "Закрывать сессию при отсутствии обмена в течении 10-ти минут" в таблице каналов связи
        /// </summary>
        /// <param name="viewModel"></param>
        /// <returns></returns>
        public static bool ChannelCloseSessionAfte10MinOfSilenceeVisibilityHeader(EnkmV2ViewModel viewModel)
        {
            DeviceVersion version = viewModel.deviceInfo.version;

            // The header appears only when at least one channel is set to through mode.
            foreach (var channel in viewModel.Channels.ListChannels)
            {
                if (ChannelCloseSessionAfte10MinOfSilenceeAvailability(viewModel, channel.Protocol))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Определяет видимость флага "Закрывать сессию при отсутствии обмена в течении 10-ти минут" для какждого отдельного канала связи
        /// </summary>
        /// <param name="viewModel"></param>
        /// <param name="protocol"></param>
        /// <returns></returns>
        public static Visibility ChannelCloseSessionAfte10MinOfSilenceeVisibility(EnkmV2ViewModel viewModel, EnumDescriptor protocol)
        {
            // With only IEC104 channels the whole column collapses. In a mixed list, the IEC104
            // rows are Hidden and the through-mode rows are Visible.
            if (!ChannelCloseSessionAfte10MinOfSilenceeVisibilityHeader(viewModel))
            {
                return Visibility.Collapsed;
            }
            if (ChannelCloseSessionAfte10MinOfSilenceeAvailability(viewModel, protocol))
            {
                return Visibility.Visible;
            }
            return Visibility.Hidden;
        }



        /// <summary>
        /// Доступно ли использование функции Отправлять сообщения о занятости по протоколу 104
        /// </summary>
        /// <param name="viewModel"></param>
        /// <param name="protocol"></param>
        /// <returns></returns>
        public static bool ChannelSendBusyAvailability(EnkmV2ViewModel viewModel, EnumDescriptor protocol)
        {
            DeviceVersion version = viewModel.deviceInfo.version;

            // Null protocol means unavailable, as in every availability check here.
            if (protocol == null)
            {
                return false;
            }
            // Like the session-close option, this is available only for SeqIndex 2, the
            // through-mode entry.
            if (protocol.SeqIndex != 2)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Определяет видимость заголовка столбца "Отправлять сообщения о занятости по протоколу 104" в таблице каналов связи
        /// </summary>
        /// <param name="viewModel"></param>
        /// <returns></returns>
        public static bool ChannelSendBusyVisibilityHeader(EnkmV2ViewModel viewModel)
        {
            DeviceVersion version = viewModel.deviceInfo.version;

            // The header is shown if any channel's protocol has SeqIndex 2.
            foreach (var channel in viewModel.Channels.ListChannels)
            {
                if (ChannelSendBusyAvailability(viewModel, channel.Protocol))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Определяет видимость флага "Отправлять сообщения о занятости по протоколу 104" для какждого отдельного канала связи
        /// </summary>
        /// <param name="viewModel"></param>
        /// <param name="protocol"></param>
        /// <returns></returns>
        public static Visibility ChannelSendBusyVisibility(EnkmV2ViewModel viewModel, EnumDescriptor protocol)
        {
            // The header test runs first, so a column with no qualifying channel collapses instead
            // of leaving empty hidden cells.
            if (!ChannelSendBusyVisibilityHeader(viewModel))
            {
                return Visibility.Collapsed;
            }
            if (ChannelSendBusyAvailability(viewModel, protocol))
            {
                return Visibility.Visible;
            }
            return Visibility.Hidden;
        }



        /// <summary>
        /// Метод определяет какие адреса списка адресов - НАЧАЛЬНЫЙ АДРЕС ТС и НАЧАЛЬНЫЙ АДРЕС ТИ списка групп. Большие или меньние
        /// </summary>
        /// <param name="viewModel"></param>
        /// <returns></returns>
        public static bool DeviceModbusIedIsBigEndianStartAddressTsAndTi(EnkmV2ViewModel viewModel)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            // Firmware at or above the threshold of microprogram 2, subversion 3, firmware 3, as
            // compared by IsVersionNewer, returns false, and older firmware returns true. For
            // example, firmware 3, micro 2, sub 2 gives true, and firmware 3, micro 2, sub 3 gives
            // false.
            if (IsVersionNewer(version, 2, 3, 3))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Метод определяет доступна функция настроек Телеуправлений
        /// </summary>
        /// <param name="viewModel"></param>
        /// <returns></returns>
        public static bool DeviceModbusIedTuSettingsSupport(EnkmV2ViewModel viewModel)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            // The inverse of DeviceModbusIedIsBigEndianStartAddressTsAndTi at the same threshold.
            // A version that reports true there reports false here.
            if (IsVersionNewer(version, 2, 3, 3))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Метод определяет видимость Телеуправлений
        /// </summary>
        /// <param name="viewModel"></param>
        /// <returns></returns>
        public static Visibility DeviceModbusIedTuSettingsVisibility(EnkmV2ViewModel viewModel)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            // Collapsed rather than Hidden, so on older firmware the telecontrol settings take no
            // layout space.
            if (!DeviceModbusIedTuSettingsSupport(viewModel))
            {
                return Visibility.Collapsed;
            }
            return Visibility.Visible;
        }
    }

    /// <summary>
    /// Generic selection-list entry with three separate byte keys. EnkmV2Features uses SeqIndex for
    /// the protocol feature checks, Index for a group lookup by stored value, and EnumIndex for a
    /// lookup by enum value and for matching frames to a group.
    /// </summary>
    public class EnumDescriptor
    {
        /// <summary>
        /// The key the channel feature checks test. In the protocol table it differs from Index:
        /// through mode is SeqIndex 2 but Index 1.
        /// </summary>
        public byte SeqIndex { get; set; }

        /// <summary>
        /// Индекс в списке
        /// </summary>
        public byte Index { get; set; }

        /// <summary>
        /// Индекс энум
        /// </summary>
        public byte EnumIndex { get; set; }

        /// <summary>
        /// Короткое опсание
        /// </summary>
        public string ShortDescription { get; set; }

        /// <summary>
        /// Описание
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Takes its arguments in the order SeqIndex, Index, EnumIndex, which is how every table in
        /// EnkmV2Features lists them, for example (2, 1, 0) for through mode.
        /// </summary>
        public EnumDescriptor(byte _seqIndex, byte _index, byte _enumIndex, string _shortDescription, string _description)
        {
            this.SeqIndex = _seqIndex;
            this.EnumIndex = _enumIndex;
            this.Index = _index;
            this.ShortDescription = _shortDescription;
            this.Description = _description;
        }

    }

    /// <summary>
    /// Pairs a polling device enum value with its numeric code and display text.
    /// GetPollingDeviceDescription and CreateDevice key on Type, and GetListPollingDevices filters
    /// on TypeIndex.
    /// </summary>
    public class PollingDeviceDescriptor
    {
        /// <summary>
        /// Индекс
        /// </summary>
        public byte TypeIndex { get; set; }

        /// <summary>
        /// Тип
        /// </summary>
        public TypePollingDeviceEnum Type { get; set; }

        /// <summary>
        /// Описание
        /// </summary>
        public string Description { get; set; }

        public PollingDeviceDescriptor(byte typeIndex, TypePollingDeviceEnum type, string description)
        {
            this.TypeIndex = typeIndex;
            this.Type = type;
            this.Description = description;
        }
    }

    /// <summary>
    /// Describes a frame type and the group type it belongs to. ShortDescription is a byte code and
    /// not text: GetKadrType matches on it, while GetListKadrTypesSpecific matches on GroupType.
    /// </summary>
    public class KadrTypeDescriptor
    {
        /// <summary>
        /// Тип Кадра
        /// </summary>
        public KadrTypeEnum Type { get; set; }

        /// <summary>
        /// Тип Группы к которой приндалежит Кадра
        /// </summary>
        public GroupTypeEnum GroupType { get; set; }

        /// <summary>
        /// Короткое опсание
        /// </summary>
        public byte ShortDescription { get; set; }

        /// <summary>
        /// Описание
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Takes the frame type, its group type, its numeric code and its display text, in the same
        /// order as the entries of the frame table.
        /// </summary>
        public KadrTypeDescriptor(KadrTypeEnum _type, GroupTypeEnum _groupType, byte _shortDescription, string _description)
        {
            this.Type = _type;
            this.GroupType = _groupType;
            this.ShortDescription = _shortDescription;
            this.Description = _description;
        }
    }
}
