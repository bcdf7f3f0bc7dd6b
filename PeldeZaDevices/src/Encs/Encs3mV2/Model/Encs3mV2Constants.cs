/*
 * Fixed sizes, counts and limits for the Encs3mV2 configuration model, plus a few sizes that
 * depend on the firmware version. The version-dependent methods compare the version against
 * thresholds from newest to oldest, so the first threshold that is met decides the result. The
 * initializer uses several of these constants, such as max_SP_parameters, max_TU_parameters and
 * the TI/TC counts, as loop bounds when it fills the model's tables, so changing one changes how
 * many entries a default model gets.
 */
using System;

namespace PeldeZa.Devices.Encs.Encs3mV2.Model
{
    public static class Encs3mV2Constants
    {
        /// <summary>
        /// Returns 240 for every version; the version argument does not affect the result.
        /// </summary>
        public static int max_support_device(Encs3mV2Version version)
        {
            return 240;
        }
        public static int max_support_type(Encs3mV2Version version)
        {
            // The chain compares enum underlying values, so it depends on the version enum growing
            // with each release. For example ver_15 fails the ver_17 and ver_16 tests and passes
            // the ver_14 test, giving 24; any version below ver_3 falls through to 14.
            return version >= Encs3mV2Version.Encs3mV2_ver_17 ? 28 : version >= Encs3mV2Version.Encs3mV2_ver_16 ? 26
               : version >= Encs3mV2Version.Encs3mV2_ver_14 ? 24 : version >= Encs3mV2Version.Encs3mV2_ver_13 ? 22
               : version >= Encs3mV2Version.Encs3mV2_ver_10 ? 20 : version >= Encs3mV2Version.Encs3mV2_ver_9 ? 19
               : version >= Encs3mV2Version.Encs3mV2_ver_6 ? 18 : version >= Encs3mV2Version.Encs3mV2_ver_4 ? 16
               : version >= Encs3mV2Version.Encs3mV2_ver_3 ? 15 : 14;
        }

        public const UInt16 length_of_info      = 256;
        public const Byte   MyIP_count          = 2;
        public const Byte   IP_count            = 16;
        public const Byte   password_maxLength  = 31;
        public const Byte   nb_name_lan_maxLength = 16;

        public const Byte   channel_number      = 16;
        public const Byte   port_udp_number     = 2;
        public const Byte   port_number         = 10;
        /// <summary>
        /// Defined as port_number, so the UART count and the port count (10) always stay equal.
        /// </summary>
        public const Byte   uart_number         = port_number;
        public const Byte   XR_uart_number      = 8;
        public const Byte   channelRS485_number = 6;
        public const Byte   channelRS232_number = 4;
        public const Byte   portChannelStartIndex = 16;
        public const Byte   DeviceTcpPortStartIndex = 14;

        /// <summary>
        /// These bound the address-conversion tables that the initializer builds entry by entry.
        /// Because they are Int16 constants, any value above 32767 would fail to compile.
        /// </summary>
        public const Int16  max_TI_parameters   = 8192;
        public const Int16  max_TC_parameters   = 4096;
        public const Int16  max_TC_opr_parameters   = 1024;
        public const Int16  max_TU_parameters   = 2048;
        public const Int16  max_SP_parameters   = 256;
        public const Int16  max_Goose_TC_parameters = 64;
        public const Int16  max_Goose_TI_parameters = 64;

        public const Byte password_for_cet_max =        8;
        public static  Byte group_channel_TI_count(Encs3mV2Version version)
        {
            // Versions from ver_5 on get 3 TI channel groups; earlier versions get 1.
            return version >= Encs3mV2Version.Encs3mV2_ver_5 ? (Byte)3 : (Byte)1;
        }
        public static int TGroup_descriptor_length(Encs3mV2Version version)
        {
            // Three size bands: ver_10 and later give 108, ver_5 up to ver_10 give 84, older
            // versions give 68. For example ver_7 passes only the ver_5 test and gets 84.
            return version >= Encs3mV2Version.Encs3mV2_ver_10 ? 108 : (version >= Encs3mV2Version.Encs3mV2_ver_5 ? 84 : 68);
        }
        public const Byte maxTC_for_device          = 64;
        public const Byte maxTI_for_device          = 64;

        public const Byte max_select_TC_for_device  = 2;
        public const Byte max_select_TI_for_device  = 2;

        public const Byte maximum_group             = 128;

        public const Byte adaptive_group_algoritm   = 2;
        public const Byte periodic_group_algoritm   = 2;

        public const Byte string_group_descriptor_max_length   = 16;
        public const Byte string_device_descriptor_max_length  = 16;

        public const Int32 koeffCount                            = 256;
        public const Int16  max_heap_length             = 10240;

        public const Byte MaxExternalDI = 64;

        /// <summary>
        /// Fixed TI and TS counts per device kind; a zero means that kind supplies no values of
        /// that sort, for example Ms1202 has no TI and 8 TS.
        /// </summary>
        public const Byte Ied101_TiCount   = 64;
        public const Byte Ied101_TsCount   = 64;

        public const Byte Ipc3_TiCount     = 22;
        public const Byte Ipc3_TsCount     = 8;

        public const Byte Ipc17_TiCount    = 22;
        public const Byte Ipc17_TsCount    = 8;

        public const Byte Ms1202_TiCount   = 0;
        public const Byte Ms1202_TsCount   = 8;

        public const Byte Mercury_TiCount  = 19;
        public const Byte Mercury_TsCount  = 0;

        public const Byte Set_TiCount      = 19;
        public const Byte Set_TsCount      = 0;

        public const Byte Aet_TiCount      = 27;
        public const Byte Aet_TsCount      = 0;

        public const Byte Ms1220_TiCount   = 1;
        public const Byte Ms1220_TsCount   = 0;

        public const Byte Ms1218_TiCount   = 4;
        public const Byte Ms1218_TsCount   = 0;

        public const Byte Ms1210_TiCount   = 1;
        public const Byte Ms1210_TsCount   = 0;

        public const Byte Ms1201_TiCount   = 0;
        public const Byte Ms1201_TsCount   = 0;

        public const Byte Enip_TiCount     = 35;
        public const Byte Enip_TsCount     = 8;

        public const Byte Enmv_TiCount     = 0;
        public const Byte Enmv_TsCount     = 24;

        public const Byte ModbusIed_TiCount = 64;
        public const Byte ModbusIed_TsCount = 64;

        public const Byte type14_parametersNumber_TI = 0;
        public const Byte type14_parametersNumber_TC = 3;
        public const Byte type15_parametersNumber_TI = 3;
        public const Byte type15_parametersNumber_TC = 6;
    }
}
