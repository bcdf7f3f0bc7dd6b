/*
 * Holds fixed size and count limits for the Encm3V5 model, plus static methods that turn an
 * Encm3V5Version into the limit for that firmware version. Each version method tests the version
 * with >= against named thresholds, newest first, so the first threshold it reaches picks the
 * value. Several limits are built from others: IEC61850_MAX_Clients reads max_support_device,
 * nearly every per-node LN maximum reads IEC61850_MAX_LN_COUNT, CILO and CSWI add the XCBR and
 * XSWI maxima, and the middle LN tier reads koeffCount. The class has no instances; its only
 * changeable state is the three public static int fields at the end.
 */
namespace PeldeZa.Devices.Encm.Encm3V5.Model
{
    /// <summary>
    /// Limits used across the Encm3V5 model. Constant fields hold fixed sizes. Methods that take an
    /// Encm3V5Version give limits that can vary by firmware version, though several return the same
    /// value for any version.
    /// </summary>
    public static class Encm3V5Constants
    {
        /// <summary>
        /// Коды типов устройств в записи устройства (type_device)
        /// </summary>
        public enum c_devicetype : byte
        {
            /// <summary>
            /// The codes are not contiguous. After IEC101 at 0 they jump to 16, 21, 23 and 26, then
            /// run with gaps up to OSDP at 36. Because byte is the underlying type, every code must
            /// stay within 0 to 255. A byte cast to c_devicetype keeps its value even when no
            /// member has that value, so a cast result can have no name.
            /// </summary>
            IEC101 = 0,
            GOOSE_SUBSCRIBE = 16,
            IEC103 = 21,
            IO_INTERNAL = 23,
            SUMINTERNAL = 26,
            CE6850M = 27,
            /// <summary>
            /// From LOGIC_DO at 30 through OSDP at 36 the codes run without a gap. Two members
            /// given the same code compile without error and then share one value, so a new member
            /// needs a code that no other member uses.
            /// </summary>
            LOGIC_DO = 30,
            IEC61850_CLIENT = 31,
            CE30X = 32,
            DEVICE_SNMP = 33,
            SPA_BUS = 34,
            TC_MODBUS_NEW = 35,
            OSDP = 36,
        }

        /// <summary>
        /// The counts and lengths declared as byte must stay within 0 to 255.
        /// </summary>
        public const byte port_number = 6;
        /// <summary>
        /// These are compile-time constants, so the compiler writes the literal value into each
        /// place that uses one. Code built against an old value keeps that value until it is
        /// rebuilt.
        /// </summary>
        public const byte XR_uart_number = 3;
        /// <summary>
        /// channelRS485_number at 2 and channelRS232_number at 1 are separate literals. Nothing
        /// here checks their sum against XR_uart_number or port_number.
        /// </summary>
        public const byte channelRS485_number = 2;

        /// <summary>
        /// Количество каналов линии RS232
        /// </summary>
        public const byte channelRS232_number = 1;
        /// <summary>
        /// Each value in this run is its own literal, and none is computed from another. IP_count,
        /// nb_name_lan_maxLength, channel_number and MaxUpChannelProtocol all equal 16 today, but
        /// each must be changed on its own.
        /// </summary>
        public const byte uart_rom_count = 5;
        public const byte MyIP_count = 1;
        public const byte IP_count = 16;
        /// <summary>
        /// password_maxLength at 31 is smaller than both values maxlength_password_string can
        /// return, 33 and 128. The two limits are kept apart, and nothing in this class checks one
        /// against the other.
        /// </summary>
        public const byte password_maxLength = 31;
        /// <summary>
        /// This is ushort because 256 does not fit a byte.
        /// </summary>
        public const ushort length_of_info = 256;
        public const byte nb_name_lan_maxLength = 16;
        public const byte channel_number = 16;
        public const byte MaxUpChannelProtocol = 16;
        public const byte port_udp_number = 1;
        public const byte NUM_NAT_record = 4;

        /// <summary>
        /// Индекс начального порта канала
        /// </summary>
        public const byte portChannelStartIndex = 16;

        /// <summary>
        /// Индекс начального порта устройства
        /// </summary>
        public const byte DeviceTcpPortStartIndex = 8;

        /// <summary>
        /// These limits are short, so each must stay at or below 32767. The largest here is 8192.
        /// </summary>
        public const short max_TI_parameters = 8192;
        /// <summary>
        /// The TI limit of 8192 is twice the TC limit of 4096, which in turn is four times
        /// max_TC_opr_parameters at 1024. These ratios come from the literals alone, not from a
        /// formula, so scaling one limit leaves the others as they are.
        /// </summary>
        public const short max_TC_parameters = 4096;
        public const short max_TC_opr_parameters = 1024;
        public const short max_TU_parameters = 2048;
        /// <summary>
        /// max_SP_parameters at 256 would not fit a byte, while the two Goose limits at 64 would.
        /// All three stay short like the rest of this group.
        /// </summary>
        public const short max_SP_parameters = 256;
        public const short max_Goose_TC_parameters = 64;
        public const short max_Goose_TI_parameters = 64;
        /// <summary>
        /// The type returns to byte here. A literal above 255 assigned to password_for_cet_max
        /// would fail to compile, so raising it that far also means changing its type.
        /// </summary>
        public const byte password_for_cet_max = 8;

        /// <summary>
        /// ТУ (телеуправления) устройства
        /// </summary>
        public const byte maxTC_for_device = 64;

        /// <summary>
        /// Максимальное количество ТС (телесигнализация) устройства
        /// </summary>
        public const byte maxTI_for_device = 64;
        /// <summary>
        /// Both selection limits are 2, well below the per-device TC and TI limits of 64 just
        /// above. They are separate literals, and nothing ties them to those limits.
        /// </summary>
        public const byte max_select_TC_for_device = 2;
        public const byte max_select_TI_for_device = 2;
        /// <summary>
        /// maximum_group at 128 is half of the byte range. The next doubling, 256, would not
        /// compile as a byte constant.
        /// </summary>
        public const byte maximum_group = 128;
        public const byte adaptive_group_algoritm = 2;
        public const byte periodic_group_algoritm = 2;
        public const byte string_group_descriptor_max_length = 16;
        public const byte string_device_descriptor_max_length = 16;
        public const byte RS485_delay_max = 15;
        public const byte RxTRG_max = 64;
        /// <summary>
        /// This is int rather than byte because 256 is one past the byte range. The same value also
        /// serves as the LN limit for V7 through V17.
        /// </summary>
        public const int koeffCount = 256;
        /// <summary>
        /// MaxExternalDI equals maxTI_for_device and maxTC_for_device in value only; each is its
        /// own literal.
        /// </summary>
        public const byte MaxExternalDI = 64;
        /// <summary>
        /// Each Ti/Ts pair is fixed per device type. Ied101 and ModbusIed reach 64, the same value
        /// as maxTI_for_device and maxTC_for_device. Ms1201 has zero for both.
        /// </summary>
        public const byte Ied101_TiCount = 64;
        public const byte Ied101_TsCount = 64;
        /// <summary>
        /// Ipc3 and Ipc17 carry the same pair, 22 TI and 8 TS. They are separate constants, so
        /// changing one device type does not reach the other.
        /// </summary>
        public const byte Ipc3_TiCount = 22;
        public const byte Ipc3_TsCount = 8;
        public const byte Ipc17_TiCount = 22;
        public const byte Ipc17_TsCount = 8;
        /// <summary>
        /// The pairs split into four kinds. Ms1202 and Enmv have a TS count but zero TI. Mercury,
        /// Set, Aet, Ms1220, Ms1218 and Ms1210 have a TI count but zero TS. Ms1201 has zero for
        /// both, and the remaining types have nonzero values for both.
        /// </summary>
        public const byte Ms1202_TiCount = 0;
        public const byte Ms1202_TsCount = 8;
        /// <summary>
        /// Mercury and Set share the same pair, 19 TI and no TS, as two independent constants.
        /// </summary>
        public const byte Mercury_TiCount = 19;
        public const byte Mercury_TsCount = 0;
        public const byte Set_TiCount = 19;
        public const byte Set_TsCount = 0;
        /// <summary>
        /// Among the types with zero TS, Aet has the largest TI count, 27.
        /// </summary>
        public const byte Aet_TiCount = 27;
        public const byte Aet_TsCount = 0;
        public const byte Ms1220_TiCount = 1;
        public const byte Ms1220_TsCount = 0;
        public const byte Ms1218_TiCount = 4;
        public const byte Ms1218_TsCount = 0;
        public const byte Ms1210_TiCount = 1;
        public const byte Ms1210_TsCount = 0;
        public const byte Ms1201_TiCount = 0;
        public const byte Ms1201_TsCount = 0;
        /// <summary>
        /// Enip's 35 TI is the largest TI count below the 64 of Ied101 and ModbusIed.
        /// </summary>
        public const byte Enip_TiCount = 35;
        public const byte Enip_TsCount = 8;
        /// <summary>
        /// Enmv's 24 TS is the largest TS count below the 64 of Ied101 and ModbusIed.
        /// </summary>
        public const byte Enmv_TiCount = 0;
        public const byte Enmv_TsCount = 24;
        public const byte ModbusIed_TiCount = 64;
        public const byte ModbusIed_TsCount = 64;
        /// <summary>
        /// type14 has 0 TI and 3 TC, and type15 has 3 TI and 6 TC, so type15 has three more of
        /// each. All four are fixed literals.
        /// </summary>
        public const byte type14_parametersNumber_TI = 0;
        public const byte type14_parametersNumber_TC = 3;
        public const byte type15_parametersNumber_TI = 3;
        public const byte type15_parametersNumber_TC = 6;
        public const byte max_answer = 32;
        public const byte max_command = 20;
        public const byte max_message = 16;
        public const byte max_state_of_soket = 32;
        /// <summary>
        /// max_len_of_command at 57 is larger than max_len_of_answer at 50, yet max_answer at 32 is
        /// larger than max_command at 20. No value in this group is computed from another.
        /// </summary>
        public const byte max_len_of_answer = 50;
        public const byte max_len_of_command = 57;
        public const byte max_number_of_responses = 10;
        /// <summary>
        /// maxlength_string_of_location at 128 equals the pre-V20 user name and password limits.
        /// Unlike those limits, it is a fixed constant and does not change at V20.
        /// </summary>
        public const byte maxlength_string_of_location = 128;
        public const byte MAX_obj_in_snmp = 45;
        public const byte MAX_Trap_num = 7;
        public const byte max_part_of_trap = 3;

        /// <summary>
        /// The result is a byte with two tiers split at V14. Tracing V13: the V14 test fails and
        /// the method returns 1. V14, V20 or any later version returns 2.
        /// </summary>
        public static byte simCardCount(Encm3V5Version version)
        {
            // Versions from V14 on get two SIM cards; earlier versions get one.
            if (version >= Encm3V5Version.V14) return 2;
            else return 1;
        }

        /// <summary>
        /// 5396 is too large for a byte but fits the int return type.
        /// </summary>
        public static int gprs_settings_length(Encm3V5Version version)
        {
            // The version is not read; every version gets 5396.
            return 5396;
        }

        public static int max_support_device(Encm3V5Version version)
        {
            // The value is 64 for every version. IEC61850_MAX_Clients returns this same value.
            return 64;
        }

        /// <summary>
        /// The tiers are not evenly spaced. Most steps add 1, but V2 adds 2 (23 to 25), V4 adds 2
        /// (25 to 27), V19 adds 5 (36 to 41) and V20 adds 3 (41 to 44). Each value is a literal
        /// rather than a count taken from c_devicetype, so adding an enum member does not change
        /// the result. V21 and later fall into the V20 branch and get 44.
        /// </summary>
        public static int max_support_type(Encm3V5Version version)
        {
            // The branches run from the newest threshold down, and each returns at the first one
            // the version reaches. A new threshold must go above the one it follows, or an older
            // branch will catch it first. Versions between thresholds take the lower value: V13
            // matches the V12 branch and gets 31, V3 gets 25, and anything below V2 gets 23. The
            // >= tests compare the underlying values of Encm3V5Version, so they hold only while
            // those values rise with the version.
            if (version >= Encm3V5Version.V20)
                return 44;
            else if (version >= Encm3V5Version.V19)
                return 41;
            else if (version >= Encm3V5Version.V18)
                return 36;
            else if (version >= Encm3V5Version.V17)
                return 35;
            else if (version >= Encm3V5Version.V16)
                return 34;
            else if (version >= Encm3V5Version.V15)
                return 33;
            else if (version >= Encm3V5Version.V14)
                return 32;
            else if (version >= Encm3V5Version.V12)
                return 31;
            else if (version >= Encm3V5Version.V10)
                return 30;
            else if (version >= Encm3V5Version.V8)
                return 29;
            else if (version >= Encm3V5Version.V6)
                return 28;
            else if (version >= Encm3V5Version.V4)
                return 27;
            else if (version >= Encm3V5Version.V2)
                return 25;
            else
                return 23;
        }

        /// <summary>
        /// Like simCardCount and the three string limits, this method returns a byte, while most
        /// limit methods here return int.
        /// </summary>
        public static byte group_channel_TI_count(Encm3V5Version version)
        {
            // The value is 3 for every version.
            return 3;
        }

        /// <summary>
        /// 108 is a literal. It is not built from string_group_descriptor_max_length (16) or from
        /// any other constant in this class.
        /// </summary>
        public static int TGroup_descriptor_length(Encm3V5Version version)
        {
            // The value is 108 for every version.
            return 108;
        }

        /// <summary>
        /// The two heap methods agree only below V13, at 10240. From V13 through V20 this one gives
        /// 32768 against IEC61850_MAX_HEAP's 51200, and from V21 on it stays at 32768 while the
        /// other rises to 65536.
        /// </summary>
        public static ushort max_heap_length(Encm3V5Version version)
        {
            // The V13 threshold is the same one that opens the middle tier of IEC61850_MAX_HEAP.
            // 32768 still fits the ushort return type, whose maximum is 65535.
            if (version >= Encm3V5Version.V13)
            {
                // Новая куча
                return 32768;
            }
            else
            {
                // Старая куча
                return 10240;
            }
        }

        /// <summary>
        /// Tracing V19: the V20 test fails and the method returns 128, while V20 and later return
        /// 33. The literals are not shared with maxlength_password_string, so changing one leaves
        /// the other as it is.
        /// </summary>
        public static byte maxlength_user_name_string(Encm3V5Version version)
        {
            // Newer firmware gets the shorter limit: 33 from V20 on, 128 for earlier versions.
            // Both values fit the byte return type.
            if (version >= Encm3V5Version.V20)
                return 33;
            else
                return 128;
        }

        public static byte maxlength_password_string(Encm3V5Version version)
        {
            // The split matches the user name limit: 33 from V20 on, 128 before.
            if (version >= Encm3V5Version.V20)
                return 33;
            else
                return 128;
        }

        public static byte maxlength_APN_string(Encm3V5Version version)
        {
            // The value is 65 for every version.
            return 65;
        }

        /// <summary>
        /// The LD limit of 16 equals the below-V7 tier of IEC61850_MAX_LN_COUNT in value only. The
        /// two are separate literals.
        /// </summary>
        public static int IEC61850_MAX_LD_COUNT(Encm3V5Version version)
        {
            // The value is 16 for every version.
            return 16;
        }

        public static int IEC61850_MAX_LN_COUNT(Encm3V5Version version)
        {
            // This limit does not rise steadily with the version. Below V7 it is 16, V7 through
            // V17 take koeffCount (256), and V18 and later drop back to 128.
            if (version >= Encm3V5Version.V18)
            {
                // V18 and later land here. For V20 the first test passes and 128 is returned
                // before the koeffCount branch is reached.
                return 128;
            }
            else if (version >= Encm3V5Version.V7)
            {
                // This tier follows koeffCount. Changing that constant changes the LN limit for V7
                // through V17, and with it every per-node limit derived from it.
                return Encm3V5Constants.koeffCount;
            }
            else
            {
                // Only versions below V7, such as V6, reach this branch and get 16.
                return 16;
            }
        }

        public static int IEC61850_MAX_DATASET(Encm3V5Version version)
        {
            // V18 is the threshold shared with the LN, dataset parameter, report and GoCB limits.
            // At V18 the dataset limit doubles from 32 to 64.
            if (version >= Encm3V5Version.V18)
            {
                // For V18, V20 or any later version the test passes and the dataset limit is 64.
                return 64;
            }
            else
            {
                // V17 and below give 32, which for those versions equals
                // IEC61850_MAX_DATASET_PARAMETERS.
                return 32;
            }
        }

        public static int IEC61850_MAX_DATASET_PARAMETERS(Encm3V5Version version)
        {
            // At V18 this limit grows fourfold, from 32 to 128.
            if (version >= Encm3V5Version.V18)
            {
                // From V18 on, this limit of 128 is twice the dataset limit of 64.
                return 128;
            }
            else
            {
                // V17 and below get 32, the same as the dataset limit for those versions, so the
                // two stay equal until V18.
                return 32;
            }
        }

        public static int IEC61850_MAX_RCB(Encm3V5Version version)
        {
            // Unlike most limits here, this one does not grow with the version. From V18 on it is
            // 64; earlier versions allow 100.
            if (version >= Encm3V5Version.V18)
            {
                // From V18 on the report limit is 64, the same value IEC61850_MAX_DATASET gives
                // for those versions.
                return 64;
            }
            else
            {
                return 100;
            }
        }

        public static int IEC61850_MAX_GoCB(Encm3V5Version version)
        {
            // The GoCB limit follows the same pattern: 32 from V18 on and 100 for earlier
            // versions.
            if (version >= Encm3V5Version.V18)
            {
                // From V18 on, the GoCB limit of 32 is half the report limit of 64.
                return 32;
            }
            else
            {
                // Below V18, the GoCB and report limits are both 100.
                return 100;
            }
        }

        public static int IEC61850_MAX_Clients(Encm3V5Version version)
        {
            // This limit is tied to max_support_device, so changing the device limit changes the
            // client limit too. It is currently 64 for every version.
            return Encm3V5Constants.max_support_device(version);
        }

        public static int IEC61850_MAX_HEAP(Encm3V5Version version)
        {
            // There are three tiers: 65536 from V21, 51200 from V13, and 10240 before that. The
            // return type is int because 65536 is one past the ushort range used by
            // max_heap_length.
            if (version >= Encm3V5Version.V21)
            {
                return 65536;
            }
            else if (version >= Encm3V5Version.V13)
            {
                // V13 through V20 land here. For V20 the V21 test fails and the V13 test passes,
                // giving 51200.
                return 51200;
            }
            else
            {
                // V12, for example, fails both tests and gets 10240, the same as max_heap_length
                // gives for it.
                return 10240;
            }
        }

        /// <summary>
        /// 500 * 1000 is a constant expression, so it is computed at compile time. 500000 is well
        /// within int range.
        /// </summary>
        public static int IEC61850_MODEL_HEAP_COUNT(Encm3V5Version version)
        {
            // 500 × 1000 = 500000, the same for every version.
            return 500 * 1000;
        }

        public static int IEC61850_MODEL_CDC_CSD_MAX_POINTS(Encm3V5Version version)
        {
            // This limit and the three CDC limits after it all return 1 for every version.
            return 1;
        }

        public static int IEC61850_MODEL_CDC_HDEL_MAX_HARMONIC(Encm3V5Version version)
        {
            return 1;
        }

        public static int IEC61850_MODEL_CDC_HMV_MAX_HARMONIC(Encm3V5Version version)
        {
            return 1;
        }

        public static int IEC61850_MODEL_CDC_HWYE_MAX_HARMONIC(Encm3V5Version version)
        {
            return 1;
        }

        /// <summary>
        /// The support flags do not read the version. Exactly 18 nodes return true: LPHD, LLN0,
        /// PTOC, PTRC, RBRF, CILO, CSWI, GGIO, MMTR, MMXN, MMXU, MSQI, XCBR, XSWI, TCTR, TVTR, ZAXN
        /// and ZBAT. Every other flag returns false.
        /// </summary>
        public static bool IEC61850_MODEL_LN_SUPPORT_LPHD(Encm3V5Version version)
        {
            // None of the flags reads its argument, so a version with no enum name gets the same
            // answer as any other.
            return true;
        }

        public static bool IEC61850_MODEL_LN_SUPPORT_LLN0(Encm3V5Version version)
        {
            return true;
        }

        public static bool IEC61850_MODEL_LN_SUPPORT_PDIF(Encm3V5Version version)
        {
            return false;
        }

        public static bool IEC61850_MODEL_LN_SUPPORT_PDIR(Encm3V5Version version)
        {
            return false;
        }

        public static bool IEC61850_MODEL_LN_SUPPORT_PDIS(Encm3V5Version version)
        {
            return false;
        }

        public static bool IEC61850_MODEL_LN_SUPPORT_PDOP(Encm3V5Version version)
        {
            return false;
        }

        public static bool IEC61850_MODEL_LN_SUPPORT_PDUP(Encm3V5Version version)
        {
            return false;
        }

        public static bool IEC61850_MODEL_LN_SUPPORT_PFRC(Encm3V5Version version)
        {
            return false;
        }

        public static bool IEC61850_MODEL_LN_SUPPORT_PHAR(Encm3V5Version version)
        {
            return false;
        }

        public static bool IEC61850_MODEL_LN_SUPPORT_PHIZ(Encm3V5Version version)
        {
            return false;
        }

        public static bool IEC61850_MODEL_LN_SUPPORT_PIOC(Encm3V5Version version)
        {
            return false;
        }

        public static bool IEC61850_MODEL_LN_SUPPORT_PMRI(Encm3V5Version version)
        {
            return false;
        }

        public static bool IEC61850_MODEL_LN_SUPPORT_PMSS(Encm3V5Version version)
        {
            return false;
        }

        public static bool IEC61850_MODEL_LN_SUPPORT_POPF(Encm3V5Version version)
        {
            return false;
        }

        public static bool IEC61850_MODEL_LN_SUPPORT_PPAM(Encm3V5Version version)
        {
            return false;
        }

        public static bool IEC61850_MODEL_LN_SUPPORT_PSCH(Encm3V5Version version)
        {
            return false;
        }

        public static bool IEC61850_MODEL_LN_SUPPORT_PSDE(Encm3V5Version version)
        {
            return false;
        }

        public static bool IEC61850_MODEL_LN_SUPPORT_PTEF(Encm3V5Version version)
        {
            return false;
        }

        public static bool IEC61850_MODEL_LN_SUPPORT_PTOC(Encm3V5Version version)
        {
            // PTOC and PTRC are the only nodes starting with P whose flag is true.
            return true;
        }

        public static bool IEC61850_MODEL_LN_SUPPORT_PTOF(Encm3V5Version version)
        {
            return false;
        }

        public static bool IEC61850_MODEL_LN_SUPPORT_PTOV(Encm3V5Version version)
        {
            return false;
        }

        public static bool IEC61850_MODEL_LN_SUPPORT_PTRC(Encm3V5Version version)
        {
            return true;
        }

        public static bool IEC61850_MODEL_LN_SUPPORT_PTTR(Encm3V5Version version)
        {
            return false;
        }

        public static bool IEC61850_MODEL_LN_SUPPORT_PTUC(Encm3V5Version version)
        {
            return false;
        }

        public static bool IEC61850_MODEL_LN_SUPPORT_PTUV(Encm3V5Version version)
        {
            return false;
        }

        public static bool IEC61850_MODEL_LN_SUPPORT_PUPF(Encm3V5Version version)
        {
            return false;
        }

        public static bool IEC61850_MODEL_LN_SUPPORT_PTUF(Encm3V5Version version)
        {
            return false;
        }

        public static bool IEC61850_MODEL_LN_SUPPORT_PVOC(Encm3V5Version version)
        {
            return false;
        }

        public static bool IEC61850_MODEL_LN_SUPPORT_PVPH(Encm3V5Version version)
        {
            return false;
        }

        public static bool IEC61850_MODEL_LN_SUPPORT_PZSU(Encm3V5Version version)
        {
            return false;
        }

        public static bool IEC61850_MODEL_LN_SUPPORT_RDRE(Encm3V5Version version)
        {
            return false;
        }

        public static bool IEC61850_MODEL_LN_SUPPORT_RADR(Encm3V5Version version)
        {
            return false;
        }

        public static bool IEC61850_MODEL_LN_SUPPORT_RBDR(Encm3V5Version version)
        {
            return false;
        }

        public static bool IEC61850_MODEL_LN_SUPPORT_RDRS(Encm3V5Version version)
        {
            return false;
        }

        public static bool IEC61850_MODEL_LN_SUPPORT_RBRF(Encm3V5Version version)
        {
            // RBRF is the only node starting with R whose flag is true.
            return true;
        }

        public static bool IEC61850_MODEL_LN_SUPPORT_RDIR(Encm3V5Version version)
        {
            return false;
        }

        public static bool IEC61850_MODEL_LN_SUPPORT_RFLO(Encm3V5Version version)
        {
            return false;
        }

        public static bool IEC61850_MODEL_LN_SUPPORT_RPSB(Encm3V5Version version)
        {
            return false;
        }

        public static bool IEC61850_MODEL_LN_SUPPORT_RREC(Encm3V5Version version)
        {
            return false;
        }

        public static bool IEC61850_MODEL_LN_SUPPORT_RSYN(Encm3V5Version version)
        {
            return false;
        }

        public static bool IEC61850_MODEL_LN_SUPPORT_CALH(Encm3V5Version version)
        {
            return false;
        }

        public static bool IEC61850_MODEL_LN_SUPPORT_CCGR(Encm3V5Version version)
        {
            return false;
        }

        public static bool IEC61850_MODEL_LN_SUPPORT_CILO(Encm3V5Version version)
        {
            // CILO and CSWI are the two true flags among the C nodes. They are also the only two
            // nodes whose max count is built from XCBR and XSWI rather than read from
            // IEC61850_MAX_LN_COUNT.
            return true;
        }

        public static bool IEC61850_MODEL_LN_SUPPORT_CPOW(Encm3V5Version version)
        {
            return false;
        }

        public static bool IEC61850_MODEL_LN_SUPPORT_CSWI(Encm3V5Version version)
        {
            return true;
        }

        public static bool IEC61850_MODEL_LN_SUPPORT_GAPC(Encm3V5Version version)
        {
            return false;
        }

        public static bool IEC61850_MODEL_LN_SUPPORT_GGIO(Encm3V5Version version)
        {
            // GGIO is the only G node that returns true, and the only node with a per-data-object
            // limit method in this class.
            return true;
        }

        public static bool IEC61850_MODEL_LN_SUPPORT_GSAL(Encm3V5Version version)
        {
            return false;
        }

        public static bool IEC61850_MODEL_LN_SUPPORT_IARC(Encm3V5Version version)
        {
            return false;
        }

        public static bool IEC61850_MODEL_LN_SUPPORT_IHMI(Encm3V5Version version)
        {
            return false;
        }

        public static bool IEC61850_MODEL_LN_SUPPORT_ITCI(Encm3V5Version version)
        {
            return false;
        }

        public static bool IEC61850_MODEL_LN_SUPPORT_ITMI(Encm3V5Version version)
        {
            return false;
        }

        public static bool IEC61850_MODEL_LN_SUPPORT_ANCR(Encm3V5Version version)
        {
            return false;
        }

        public static bool IEC61850_MODEL_LN_SUPPORT_ARCO(Encm3V5Version version)
        {
            return false;
        }

        public static bool IEC61850_MODEL_LN_SUPPORT_ATCC(Encm3V5Version version)
        {
            return false;
        }

        public static bool IEC61850_MODEL_LN_SUPPORT_AVCO(Encm3V5Version version)
        {
            return false;
        }

        public static bool IEC61850_MODEL_LN_SUPPORT_MDIF(Encm3V5Version version)
        {
            return false;
        }

        public static bool IEC61850_MODEL_LN_SUPPORT_MHAI(Encm3V5Version version)
        {
            return false;
        }

        public static bool IEC61850_MODEL_LN_SUPPORT_MHAN(Encm3V5Version version)
        {
            return false;
        }

        public static bool IEC61850_MODEL_LN_SUPPORT_MMTR(Encm3V5Version version)
        {
            // MMTR, MMXN, MMXU and MSQI return true, while MDIF, MHAI, MHAN and MSTA in the same
            // group return false.
            return true;
        }

        public static bool IEC61850_MODEL_LN_SUPPORT_MMXN(Encm3V5Version version)
        {
            return true;
        }

        public static bool IEC61850_MODEL_LN_SUPPORT_MMXU(Encm3V5Version version)
        {
            return true;
        }

        public static bool IEC61850_MODEL_LN_SUPPORT_MSQI(Encm3V5Version version)
        {
            return true;
        }

        public static bool IEC61850_MODEL_LN_SUPPORT_MSTA(Encm3V5Version version)
        {
            return false;
        }

        public static bool IEC61850_MODEL_LN_SUPPORT_SARC(Encm3V5Version version)
        {
            return false;
        }

        public static bool IEC61850_MODEL_LN_SUPPORT_SIMG(Encm3V5Version version)
        {
            return false;
        }

        public static bool IEC61850_MODEL_LN_SUPPORT_SIML(Encm3V5Version version)
        {
            return false;
        }

        public static bool IEC61850_MODEL_LN_SUPPORT_SPDC(Encm3V5Version version)
        {
            return false;
        }

        public static bool IEC61850_MODEL_LN_SUPPORT_XCBR(Encm3V5Version version)
        {
            // Both X nodes and both T nodes return true. XCBR and XSWI also feed the CILO and CSWI
            // maxima.
            return true;
        }

        public static bool IEC61850_MODEL_LN_SUPPORT_XSWI(Encm3V5Version version)
        {
            return true;
        }

        public static bool IEC61850_MODEL_LN_SUPPORT_TCTR(Encm3V5Version version)
        {
            return true;
        }

        public static bool IEC61850_MODEL_LN_SUPPORT_TVTR(Encm3V5Version version)
        {
            return true;
        }

        public static bool IEC61850_MODEL_LN_SUPPORT_YEFN(Encm3V5Version version)
        {
            return false;
        }

        public static bool IEC61850_MODEL_LN_SUPPORT_YLTC(Encm3V5Version version)
        {
            return false;
        }

        public static bool IEC61850_MODEL_LN_SUPPORT_YPSH(Encm3V5Version version)
        {
            return false;
        }

        public static bool IEC61850_MODEL_LN_SUPPORT_YPTR(Encm3V5Version version)
        {
            return false;
        }

        public static bool IEC61850_MODEL_LN_SUPPORT_ZAXN(Encm3V5Version version)
        {
            // ZAXN and ZBAT are the only Z nodes that return true.
            return true;
        }

        public static bool IEC61850_MODEL_LN_SUPPORT_ZBAT(Encm3V5Version version)
        {
            return true;
        }

        public static bool IEC61850_MODEL_LN_SUPPORT_ZBSH(Encm3V5Version version)
        {
            return false;
        }

        public static bool IEC61850_MODEL_LN_SUPPORT_ZCAB(Encm3V5Version version)
        {
            return false;
        }

        public static bool IEC61850_MODEL_LN_SUPPORT_ZCAP(Encm3V5Version version)
        {
            return false;
        }

        public static bool IEC61850_MODEL_LN_SUPPORT_ZCON(Encm3V5Version version)
        {
            return false;
        }

        public static bool IEC61850_MODEL_LN_SUPPORT_ZGEN(Encm3V5Version version)
        {
            return false;
        }

        public static bool IEC61850_MODEL_LN_SUPPORT_ZGIL(Encm3V5Version version)
        {
            return false;
        }

        public static bool IEC61850_MODEL_LN_SUPPORT_ZLIN(Encm3V5Version version)
        {
            return false;
        }

        public static bool IEC61850_MODEL_LN_SUPPORT_ZMOT(Encm3V5Version version)
        {
            return false;
        }

        public static bool IEC61850_MODEL_LN_SUPPORT_ZREA(Encm3V5Version version)
        {
            return false;
        }

        public static bool IEC61850_MODEL_LN_SUPPORT_ZRRC(Encm3V5Version version)
        {
            return false;
        }

        public static bool IEC61850_MODEL_LN_SUPPORT_ZSAR(Encm3V5Version version)
        {
            return false;
        }

        public static bool IEC61850_MODEL_LN_SUPPORT_ZTCF(Encm3V5Version version)
        {
            return false;
        }

        public static bool IEC61850_MODEL_LN_SUPPORT_ZTCR(Encm3V5Version version)
        {
            return false;
        }

        #region Max Count of LN's

        /// <summary>
        /// Every limit in this region except CILO and CSWI returns IEC61850_MAX_LN_COUNT for the
        /// version. That includes nodes whose support flag above is false, so each of these moves
        /// whenever that method changes.
        /// </summary>
        public static int IEC61850_MODEL_LN_LPHD_MAX_COUNT(Encm3V5Version version)
        {
            // This returns 16 for V6, 256 for V10 and 128 for V18, the three tiers of
            // IEC61850_MAX_LN_COUNT.
            return Encm3V5Constants.IEC61850_MAX_LN_COUNT(version);
        }

        public static int IEC61850_MODEL_LN_LLN0_MAX_COUNT(Encm3V5Version version)
        {
            return Encm3V5Constants.IEC61850_MAX_LN_COUNT(version);
        }

        public static int IEC61850_MODEL_LN_PDIF_MAX_COUNT(Encm3V5Version version)
        {
            return Encm3V5Constants.IEC61850_MAX_LN_COUNT(version);
        }

        public static int IEC61850_MODEL_LN_PDIR_MAX_COUNT(Encm3V5Version version)
        {
            return Encm3V5Constants.IEC61850_MAX_LN_COUNT(version);
        }

        public static int IEC61850_MODEL_LN_PDIS_MAX_COUNT(Encm3V5Version version)
        {
            return Encm3V5Constants.IEC61850_MAX_LN_COUNT(version);
        }

        public static int IEC61850_MODEL_LN_PDOP_MAX_COUNT(Encm3V5Version version)
        {
            return Encm3V5Constants.IEC61850_MAX_LN_COUNT(version);
        }

        public static int IEC61850_MODEL_LN_PDUP_MAX_COUNT(Encm3V5Version version)
        {
            return Encm3V5Constants.IEC61850_MAX_LN_COUNT(version);
        }

        public static int IEC61850_MODEL_LN_PFRC_MAX_COUNT(Encm3V5Version version)
        {
            return Encm3V5Constants.IEC61850_MAX_LN_COUNT(version);
        }

        public static int IEC61850_MODEL_LN_PHAR_MAX_COUNT(Encm3V5Version version)
        {
            return Encm3V5Constants.IEC61850_MAX_LN_COUNT(version);
        }

        public static int IEC61850_MODEL_LN_PHIZ_MAX_COUNT(Encm3V5Version version)
        {
            return Encm3V5Constants.IEC61850_MAX_LN_COUNT(version);
        }

        public static int IEC61850_MODEL_LN_PIOC_MAX_COUNT(Encm3V5Version version)
        {
            return Encm3V5Constants.IEC61850_MAX_LN_COUNT(version);
        }

        public static int IEC61850_MODEL_LN_PMRI_MAX_COUNT(Encm3V5Version version)
        {
            return Encm3V5Constants.IEC61850_MAX_LN_COUNT(version);
        }

        public static int IEC61850_MODEL_LN_PMSS_MAX_COUNT(Encm3V5Version version)
        {
            return Encm3V5Constants.IEC61850_MAX_LN_COUNT(version);
        }

        public static int IEC61850_MODEL_LN_POPF_MAX_COUNT(Encm3V5Version version)
        {
            return Encm3V5Constants.IEC61850_MAX_LN_COUNT(version);
        }

        public static int IEC61850_MODEL_LN_PPAM_MAX_COUNT(Encm3V5Version version)
        {
            return Encm3V5Constants.IEC61850_MAX_LN_COUNT(version);
        }

        public static int IEC61850_MODEL_LN_PSCH_MAX_COUNT(Encm3V5Version version)
        {
            return Encm3V5Constants.IEC61850_MAX_LN_COUNT(version);
        }

        public static int IEC61850_MODEL_LN_PSDE_MAX_COUNT(Encm3V5Version version)
        {
            return Encm3V5Constants.IEC61850_MAX_LN_COUNT(version);
        }

        public static int IEC61850_MODEL_LN_PTEF_MAX_COUNT(Encm3V5Version version)
        {
            return Encm3V5Constants.IEC61850_MAX_LN_COUNT(version);
        }

        public static int IEC61850_MODEL_LN_PTOC_MAX_COUNT(Encm3V5Version version)
        {
            return Encm3V5Constants.IEC61850_MAX_LN_COUNT(version);
        }

        public static int IEC61850_MODEL_LN_PTOF_MAX_COUNT(Encm3V5Version version)
        {
            return Encm3V5Constants.IEC61850_MAX_LN_COUNT(version);
        }

        public static int IEC61850_MODEL_LN_PTOV_MAX_COUNT(Encm3V5Version version)
        {
            return Encm3V5Constants.IEC61850_MAX_LN_COUNT(version);
        }

        public static int IEC61850_MODEL_LN_PTRC_MAX_COUNT(Encm3V5Version version)
        {
            return Encm3V5Constants.IEC61850_MAX_LN_COUNT(version);
        }

        public static int IEC61850_MODEL_LN_PTTR_MAX_COUNT(Encm3V5Version version)
        {
            return Encm3V5Constants.IEC61850_MAX_LN_COUNT(version);
        }

        public static int IEC61850_MODEL_LN_PTUC_MAX_COUNT(Encm3V5Version version)
        {
            return Encm3V5Constants.IEC61850_MAX_LN_COUNT(version);
        }

        public static int IEC61850_MODEL_LN_PTUV_MAX_COUNT(Encm3V5Version version)
        {
            return Encm3V5Constants.IEC61850_MAX_LN_COUNT(version);
        }

        public static int IEC61850_MODEL_LN_PUPF_MAX_COUNT(Encm3V5Version version)
        {
            return Encm3V5Constants.IEC61850_MAX_LN_COUNT(version);
        }

        public static int IEC61850_MODEL_LN_PTUF_MAX_COUNT(Encm3V5Version version)
        {
            return Encm3V5Constants.IEC61850_MAX_LN_COUNT(version);
        }

        public static int IEC61850_MODEL_LN_PVOC_MAX_COUNT(Encm3V5Version version)
        {
            return Encm3V5Constants.IEC61850_MAX_LN_COUNT(version);
        }

        public static int IEC61850_MODEL_LN_PVPH_MAX_COUNT(Encm3V5Version version)
        {
            return Encm3V5Constants.IEC61850_MAX_LN_COUNT(version);
        }

        public static int IEC61850_MODEL_LN_PZSU_MAX_COUNT(Encm3V5Version version)
        {
            return Encm3V5Constants.IEC61850_MAX_LN_COUNT(version);
        }

        public static int IEC61850_MODEL_LN_RDRE_MAX_COUNT(Encm3V5Version version)
        {
            return Encm3V5Constants.IEC61850_MAX_LN_COUNT(version);
        }

        public static int IEC61850_MODEL_LN_RADR_MAX_COUNT(Encm3V5Version version)
        {
            return Encm3V5Constants.IEC61850_MAX_LN_COUNT(version);
        }

        public static int IEC61850_MODEL_LN_RBDR_MAX_COUNT(Encm3V5Version version)
        {
            return Encm3V5Constants.IEC61850_MAX_LN_COUNT(version);
        }

        public static int IEC61850_MODEL_LN_RDRS_MAX_COUNT(Encm3V5Version version)
        {
            return Encm3V5Constants.IEC61850_MAX_LN_COUNT(version);
        }

        public static int IEC61850_MODEL_LN_RBRF_MAX_COUNT(Encm3V5Version version)
        {
            return Encm3V5Constants.IEC61850_MAX_LN_COUNT(version);
        }

        public static int IEC61850_MODEL_LN_RDIR_MAX_COUNT(Encm3V5Version version)
        {
            return Encm3V5Constants.IEC61850_MAX_LN_COUNT(version);
        }

        public static int IEC61850_MODEL_LN_RFLO_MAX_COUNT(Encm3V5Version version)
        {
            return Encm3V5Constants.IEC61850_MAX_LN_COUNT(version);
        }

        public static int IEC61850_MODEL_LN_RPSB_MAX_COUNT(Encm3V5Version version)
        {
            return Encm3V5Constants.IEC61850_MAX_LN_COUNT(version);
        }

        public static int IEC61850_MODEL_LN_RREC_MAX_COUNT(Encm3V5Version version)
        {
            return Encm3V5Constants.IEC61850_MAX_LN_COUNT(version);
        }

        public static int IEC61850_MODEL_LN_RSYN_MAX_COUNT(Encm3V5Version version)
        {
            return Encm3V5Constants.IEC61850_MAX_LN_COUNT(version);
        }

        public static int IEC61850_MODEL_LN_CALH_MAX_COUNT(Encm3V5Version version)
        {
            return Encm3V5Constants.IEC61850_MAX_LN_COUNT(version);
        }

        public static int IEC61850_MODEL_LN_CCGR_MAX_COUNT(Encm3V5Version version)
        {
            return Encm3V5Constants.IEC61850_MAX_LN_COUNT(version);
        }

        public static int IEC61850_MODEL_LN_CILO_MAX_COUNT(Encm3V5Version version)
        {
            // CILO's limit is the XCBR limit plus the XSWI limit, and each of those equals
            // IEC61850_MAX_LN_COUNT, so it is twice the overall LN limit. That gives 2 × 16 = 32
            // below V7, 2 × 256 = 512 from V7 to V17, and 2 × 128 = 256 from V18 on. Changing
            // either of those two node limits changes this one as well.
            return Encm3V5Constants.IEC61850_MODEL_LN_XCBR_MAX_COUNT(version)
                + Encm3V5Constants.IEC61850_MODEL_LN_XSWI_MAX_COUNT(version);
        }

        public static int IEC61850_MODEL_LN_CPOW_MAX_COUNT(Encm3V5Version version)
        {
            return Encm3V5Constants.IEC61850_MAX_LN_COUNT(version);
        }

        public static int IEC61850_MODEL_LN_CSWI_MAX_COUNT(Encm3V5Version version)
        {
            // CSWI is sized the same way as CILO, from the XCBR and XSWI limits together. The
            // result is 32, 512 or 256 depending on the version.
            return Encm3V5Constants.IEC61850_MODEL_LN_XCBR_MAX_COUNT(version)
                + Encm3V5Constants.IEC61850_MODEL_LN_XSWI_MAX_COUNT(version);
        }

        public static int IEC61850_MODEL_LN_GAPC_MAX_COUNT(Encm3V5Version version)
        {
            return Encm3V5Constants.IEC61850_MAX_LN_COUNT(version);
        }

        public static int IEC61850_MODEL_LN_GGIO_MAX_COUNT(Encm3V5Version version)
        {
            // GGIO's node count is separate from the 32 per data object that
            // IEC61850_MODEL_LN_GGIO_DO_MAX_COUNT gives.
            return Encm3V5Constants.IEC61850_MAX_LN_COUNT(version);
        }

        public static int IEC61850_MODEL_LN_GSAL_MAX_COUNT(Encm3V5Version version)
        {
            return Encm3V5Constants.IEC61850_MAX_LN_COUNT(version);
        }

        public static int IEC61850_MODEL_LN_IARC_MAX_COUNT(Encm3V5Version version)
        {
            return Encm3V5Constants.IEC61850_MAX_LN_COUNT(version);
        }

        public static int IEC61850_MODEL_LN_IHMI_MAX_COUNT(Encm3V5Version version)
        {
            return Encm3V5Constants.IEC61850_MAX_LN_COUNT(version);
        }

        public static int IEC61850_MODEL_LN_ITCI_MAX_COUNT(Encm3V5Version version)
        {
            return Encm3V5Constants.IEC61850_MAX_LN_COUNT(version);
        }

        public static int IEC61850_MODEL_LN_ITMI_MAX_COUNT(Encm3V5Version version)
        {
            return Encm3V5Constants.IEC61850_MAX_LN_COUNT(version);
        }

        public static int IEC61850_MODEL_LN_ANCR_MAX_COUNT(Encm3V5Version version)
        {
            return Encm3V5Constants.IEC61850_MAX_LN_COUNT(version);
        }

        public static int IEC61850_MODEL_LN_ARCO_MAX_COUNT(Encm3V5Version version)
        {
            return Encm3V5Constants.IEC61850_MAX_LN_COUNT(version);
        }

        public static int IEC61850_MODEL_LN_ATCC_MAX_COUNT(Encm3V5Version version)
        {
            return Encm3V5Constants.IEC61850_MAX_LN_COUNT(version);
        }

        public static int IEC61850_MODEL_LN_AVCO_MAX_COUNT(Encm3V5Version version)
        {
            return Encm3V5Constants.IEC61850_MAX_LN_COUNT(version);
        }

        public static int IEC61850_MODEL_LN_MDIF_MAX_COUNT(Encm3V5Version version)
        {
            return Encm3V5Constants.IEC61850_MAX_LN_COUNT(version);
        }

        public static int IEC61850_MODEL_LN_MHAI_MAX_COUNT(Encm3V5Version version)
        {
            return Encm3V5Constants.IEC61850_MAX_LN_COUNT(version);
        }

        public static int IEC61850_MODEL_LN_MHAN_MAX_COUNT(Encm3V5Version version)
        {
            return Encm3V5Constants.IEC61850_MAX_LN_COUNT(version);
        }

        public static int IEC61850_MODEL_LN_MMTR_MAX_COUNT(Encm3V5Version version)
        {
            return Encm3V5Constants.IEC61850_MAX_LN_COUNT(version);
        }

        public static int IEC61850_MODEL_LN_MMXN_MAX_COUNT(Encm3V5Version version)
        {
            return Encm3V5Constants.IEC61850_MAX_LN_COUNT(version);
        }

        public static int IEC61850_MODEL_LN_MMXU_MAX_COUNT(Encm3V5Version version)
        {
            return Encm3V5Constants.IEC61850_MAX_LN_COUNT(version);
        }

        public static int IEC61850_MODEL_LN_MSQI_MAX_COUNT(Encm3V5Version version)
        {
            return Encm3V5Constants.IEC61850_MAX_LN_COUNT(version);
        }

        public static int IEC61850_MODEL_LN_MSTA_MAX_COUNT(Encm3V5Version version)
        {
            return Encm3V5Constants.IEC61850_MAX_LN_COUNT(version);
        }

        public static int IEC61850_MODEL_LN_SARC_MAX_COUNT(Encm3V5Version version)
        {
            return Encm3V5Constants.IEC61850_MAX_LN_COUNT(version);
        }

        public static int IEC61850_MODEL_LN_SIMG_MAX_COUNT(Encm3V5Version version)
        {
            return Encm3V5Constants.IEC61850_MAX_LN_COUNT(version);
        }

        public static int IEC61850_MODEL_LN_SIML_MAX_COUNT(Encm3V5Version version)
        {
            return Encm3V5Constants.IEC61850_MAX_LN_COUNT(version);
        }

        public static int IEC61850_MODEL_LN_SPDC_MAX_COUNT(Encm3V5Version version)
        {
            return Encm3V5Constants.IEC61850_MAX_LN_COUNT(version);
        }

        public static int IEC61850_MODEL_LN_XCBR_MAX_COUNT(Encm3V5Version version)
        {
            // XCBR's max count is one of the two terms in the CILO and CSWI sums. Giving it a tier
            // of its own would change both of those results.
            return Encm3V5Constants.IEC61850_MAX_LN_COUNT(version);
        }

        public static int IEC61850_MODEL_LN_XSWI_MAX_COUNT(Encm3V5Version version)
        {
            // XSWI is the second term of those sums. For V18 it gives 128, which with XCBR's 128
            // makes CILO and CSWI 256.
            return Encm3V5Constants.IEC61850_MAX_LN_COUNT(version);
        }

        public static int IEC61850_MODEL_LN_TCTR_MAX_COUNT(Encm3V5Version version)
        {
            return Encm3V5Constants.IEC61850_MAX_LN_COUNT(version);
        }

        public static int IEC61850_MODEL_LN_TVTR_MAX_COUNT(Encm3V5Version version)
        {
            return Encm3V5Constants.IEC61850_MAX_LN_COUNT(version);
        }

        public static int IEC61850_MODEL_LN_YEFN_MAX_COUNT(Encm3V5Version version)
        {
            return Encm3V5Constants.IEC61850_MAX_LN_COUNT(version);
        }

        public static int IEC61850_MODEL_LN_YLTC_MAX_COUNT(Encm3V5Version version)
        {
            return Encm3V5Constants.IEC61850_MAX_LN_COUNT(version);
        }

        public static int IEC61850_MODEL_LN_YPSH_MAX_COUNT(Encm3V5Version version)
        {
            return Encm3V5Constants.IEC61850_MAX_LN_COUNT(version);
        }

        public static int IEC61850_MODEL_LN_YPTR_MAX_COUNT(Encm3V5Version version)
        {
            return Encm3V5Constants.IEC61850_MAX_LN_COUNT(version);
        }

        public static int IEC61850_MODEL_LN_ZAXN_MAX_COUNT(Encm3V5Version version)
        {
            return Encm3V5Constants.IEC61850_MAX_LN_COUNT(version);
        }

        public static int IEC61850_MODEL_LN_ZBAT_MAX_COUNT(Encm3V5Version version)
        {
            return Encm3V5Constants.IEC61850_MAX_LN_COUNT(version);
        }

        public static int IEC61850_MODEL_LN_ZBSH_MAX_COUNT(Encm3V5Version version)
        {
            return Encm3V5Constants.IEC61850_MAX_LN_COUNT(version);
        }

        public static int IEC61850_MODEL_LN_ZCAB_MAX_COUNT(Encm3V5Version version)
        {
            return Encm3V5Constants.IEC61850_MAX_LN_COUNT(version);
        }

        public static int IEC61850_MODEL_LN_ZCAP_MAX_COUNT(Encm3V5Version version)
        {
            return Encm3V5Constants.IEC61850_MAX_LN_COUNT(version);
        }

        public static int IEC61850_MODEL_LN_ZCON_MAX_COUNT(Encm3V5Version version)
        {
            return Encm3V5Constants.IEC61850_MAX_LN_COUNT(version);
        }

        public static int IEC61850_MODEL_LN_ZGEN_MAX_COUNT(Encm3V5Version version)
        {
            return Encm3V5Constants.IEC61850_MAX_LN_COUNT(version);
        }

        public static int IEC61850_MODEL_LN_ZGIL_MAX_COUNT(Encm3V5Version version)
        {
            return Encm3V5Constants.IEC61850_MAX_LN_COUNT(version);
        }

        public static int IEC61850_MODEL_LN_ZLIN_MAX_COUNT(Encm3V5Version version)
        {
            return Encm3V5Constants.IEC61850_MAX_LN_COUNT(version);
        }

        public static int IEC61850_MODEL_LN_ZMOT_MAX_COUNT(Encm3V5Version version)
        {
            return Encm3V5Constants.IEC61850_MAX_LN_COUNT(version);
        }

        public static int IEC61850_MODEL_LN_ZREA_MAX_COUNT(Encm3V5Version version)
        {
            return Encm3V5Constants.IEC61850_MAX_LN_COUNT(version);
        }

        public static int IEC61850_MODEL_LN_ZRRC_MAX_COUNT(Encm3V5Version version)
        {
            return Encm3V5Constants.IEC61850_MAX_LN_COUNT(version);
        }

        public static int IEC61850_MODEL_LN_ZSAR_MAX_COUNT(Encm3V5Version version)
        {
            return Encm3V5Constants.IEC61850_MAX_LN_COUNT(version);
        }

        public static int IEC61850_MODEL_LN_ZTCF_MAX_COUNT(Encm3V5Version version)
        {
            return Encm3V5Constants.IEC61850_MAX_LN_COUNT(version);
        }

        public static int IEC61850_MODEL_LN_ZTCR_MAX_COUNT(Encm3V5Version version)
        {
            // Like every Z node, ZTCR follows the shared LN limit whether or not its flag is true.
            return Encm3V5Constants.IEC61850_MAX_LN_COUNT(version);
        }

        #endregion Max Count of LN's

        #region Max Count of DO's

        /// <summary>
        /// Neither the version nor the DO name is read, so every data object of GGIO gets 32.
        /// </summary>
        public static int IEC61850_MODEL_LN_GGIO_DO_MAX_COUNT(Encm3V5Version version, string DO)
        {
            // A null or empty DO string still gets 32, because the argument is never read.
            return 32;
        }

        #endregion Max Count of DO's

        /// <summary>
        /// Unlike the constants above, these three are static fields, so callers read them at run
        /// time and code can reassign them. This value works out to 32 × 2 = 64.
        /// </summary>
        public static int IEC61850_MAX_IDENTIFIER = 32 * 2;

        /// <summary>
        /// This works out to 64 × 2 + 1 = 129.
        /// </summary>
        public static int IEC61850_MAX_OBJ_REFERENCE = 64 * 2 + 1;

        /// <summary>
        /// These three fields get their values when the type is first initialized. Any later
        /// assignment changes what every reader in the process sees. The value 32 is half of
        /// IEC61850_MAX_IDENTIFIER, but the two are separate literals and do not move together.
        /// </summary>
        public static int IEC61850_OSI_OBJECT_IDENTIFIER_MAX_LENGTH = 32;
    }
}
