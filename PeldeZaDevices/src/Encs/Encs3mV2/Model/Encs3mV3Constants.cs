/*
 * Supplies the fixed limits and version-dependent sizes that the device model works with. Plain
 * constants give port, channel, parameter and string-length limits. Static methods take an
 * Encs3mV2Version and compare it with named enum thresholds, so their results depend on the enum's
 * declaration order, and the first matching threshold wins. An IEC 61850 section gives model
 * limits, a per-logical-node enable flag, and a maximum count for each node class; nearly all of
 * those counts come from IEC61850_MAX_LN_COUNT, and the CILO and CSWI counts are built from the
 * XCBR and XSWI counts. Nothing needs calling in any order, and the only state that can change is
 * the handful of static int fields near the end.
 */
using System;

namespace PeldeZa.Devices.Encs.Encs3mV2.Model
{
    public static class Encs3mV3Constants
	{
		/// <summary>
		/// C# copies const values into each assembly that reads them when that assembly is
		/// compiled, so changing any const here only takes effect in callers after they are
		/// rebuilt. All byte constants must stay within 0..255.
		/// </summary>
		public const byte XR_uart_number = 8;
		/// <summary>
		/// The RS485 count 6 plus the RS232 count 4 gives 10, the same as real_port. Changing
		/// either count alone breaks that equality.
		/// </summary>
		public const byte channelRS485_number = 6;
		public const byte channelRS232_number = 4;
		/// <summary>
		/// virtual_port 6 plus real_port 10 gives 16, the value of channel_number, of
		/// portChannelStartIndex, and of uart_number for newer versions. Keep this in mind before
		/// changing any one of them.
		/// </summary>
		public const byte virtual_port = 6;
		public const byte real_port = 10;

		public const byte MyIP_count = 2;
		public const byte IP_count = 16;
		public const byte password_maxLength = 31;


		/// <summary>
		/// Declared as UInt16 rather than byte because 256 is one more than byte can hold (255), so
		/// a byte constant would not compile.
		/// </summary>
		public const UInt16 length_of_info = 256;

		public const byte nb_name_lan_maxLength = 16;

		/// <summary>
		/// port_number returns this value for versions at or above TcpHardwareMaxPortFromHeadNode,
		/// and real_port below that threshold.
		/// </summary>
		public const byte channel_number = 16;
		public const byte port_udp_number = 2;
		public const byte NUM_NAT_record = 4;
		/// <summary>
		/// This has the same value as channel_number (16) but is a separate constant, so the two
		/// can drift apart if only one is edited.
		/// </summary>
		public const byte portChannelStartIndex = 16;

		/// <summary>
		/// These limits are Int16, whose maximum is 32767. 8192 fits, but doubling it to 16384 and
		/// again to 32768 would overflow, so raising max_TI_parameters past 32767 needs a wider
		/// type.
		/// </summary>
		public const Int16 max_TI_parameters = 8192;        //меняем количество доступных ТС и ТИ  и далее всю схему работы с напряжениями и токами
		/// <summary>
		/// The other counts (4096, 1024, 2048, 256, 64, 64) are well under the Int16 limit. Each is
		/// independent of max_TI_parameters, and none is derived from another.
		/// </summary>
		public const Int16 max_TC_parameters = 4096;
        public const Int16 max_TC_opr_parameters = 1024;
		public const Int16 max_TU_parameters = 2048;
		public const Int16 max_SP_parameters = 256;
		public const Int16 max_Goose_TC_parameters = 64;
		public const Int16 max_Goose_TI_parameters = 64;

		/// <summary>
		/// The per-device limits here are bytes, so none of them can exceed 255.
		/// </summary>
		public const byte password_for_cet_max = 8;
		/// <summary>
		/// The TC and TI per-device limits are both 64, and so are MaxExternalDI and the Ied101
		/// counts further down. No expression links them, so each must be edited on its own.
		/// </summary>
		public const byte maxTC_for_device = 64;
		public const byte maxTI_for_device = 64;
		/// <summary>
		/// Both select limits are 2, far below the 64 per-device maximums above them.
		/// </summary>
		public const byte max_select_TC_for_device = 2;
		public const byte max_select_TI_for_device = 2;
		/// <summary>
		/// maximum_group is 128, which fits in a byte. Raising it to 256 would need a wider type.
		/// </summary>
		public const byte maximum_group = 128;
		/// <summary>
		/// adaptive_group_algoritm and periodic_group_algoritm have the same value, 2, but are
		/// separate constants.
		/// </summary>
		public const byte adaptive_group_algoritm = 2;

		public const byte periodic_group_algoritm = 2;

		/// <summary>
		/// The group and device descriptor string limits are both 16, the same as
		/// nb_name_lan_maxLength.
		/// </summary>
		public const byte string_group_descriptor_max_length = 16;
		public const byte string_device_descriptor_max_length = 16;

        /// <summary>
        /// Returns 14 below TcpHardwareMaxPortFromHeadNode and 20 at or above it. This method tests
        /// with &lt; while port_number and uart_number test with &gt;=, so the threshold version
        /// itself falls on the same side in all three: it gets 20 here, 16 ports and 16 UARTs.
        /// </summary>
        public static byte DeviceTcpPortStartIndex(Encs3mV2Version version)
        {
            // The conditional yields an int, so the cast to byte is needed to match the return
            // type. Both results, 14 and 20, fit a byte.
            return (byte)(version < Encs3mV2Version.TcpHardwareMaxPortFromHeadNode ? 14 : 20);
        }

        /// <summary>
        /// Example: a version below the threshold returns real_port, 10. The threshold version or
        /// any later one returns channel_number, 16.
        /// </summary>
        public static int port_number(Encs3mV2Version version)
        {
            return version >= Encs3mV2Version.TcpHardwareMaxPortFromHeadNode ? channel_number : real_port;
        }
        /// <summary>
        /// Returns literal numbers instead of channel_number and real_port, though the values are
        /// the same, 16 and 10. Editing those constants does not change this method.
        /// </summary>
        public static int uart_number(Encs3mV2Version version)
        {
            return version >= Encs3mV2Version.TcpHardwareMaxPortFromHeadNode ? 16 : 10;
        }

        /// <summary>
        /// Returns 240 for every version; the version argument is accepted but not read.
        /// IEC61850_MAX_Clients returns this same value.
        /// </summary>
        public static int max_support_device(Encs3mV2Version version)
        {
            return 240;
        }
        /// <summary>
        /// The checks run from newest threshold to oldest, and the first one that is met decides
        /// the result. For a version at or above v40 but below v43, the v45, v44 and v43 checks
        /// fail, the v40 check passes, and the result is 40. Moving a lower threshold above a
        /// higher one would make newer versions stop early with the smaller number.
        /// </summary>
        public static int max_support_type(Encs3mV2Version version)
        {
            if (version >= Encs3mV2Version.v45) return 45;
            if (version >= Encs3mV2Version.v44) return 44;
            if (version >= Encs3mV2Version.v43) return 43;
            if (version >= Encs3mV2Version.v40) return 40;
            if (version >= Encs3mV2Version.v38) return 38;
            if (version >= Encs3mV2Version.v37) return 37;
            if (version >= Encs3mV2Version.v34) return 34;
            if (version >= Encs3mV2Version.v33) return 33;
            if (version >= Encs3mV2Version.v32) return 32;
            if (version >= Encs3mV2Version.v26) return 26;
            if (version >= Encs3mV2Version.v24) return 24;
            if (version >= Encs3mV2Version.v22) return 22;
            if (version >= Encs3mV2Version.v20) return 20;
            // The test-named thresholds are compared like any other enum member, by underlying
            // value. Their results of 19, 18, 16 and 15 rely on these members being declared in
            // that ascending order.
            if (version >= Encs3mV2Version.v19test) return 19;
            if (version >= Encs3mV2Version.v18test) return 18;
            if (version >= Encs3mV2Version.v16test) return 16;
            if (version >= Encs3mV2Version.v15test) return 15;
            // Any version below v15test falls through every check and gets 14.
            return 14;
        }

        /// <summary>
        /// Returns 3 whatever the version; the version argument is not read.
        /// </summary>
        public static byte RS485_delay_max(Encs3mV2Version version)
        {
            return 3;
        }

        /// <summary>
        /// Both branches are cast to byte because the conditional's literals would otherwise be
        /// int. Example: a version at v5 or later returns 3, and an earlier version returns 1.
        /// </summary>
        public static byte group_channel_TI_count(Encs3mV2Version version)
        {
            return version >= Encs3mV2Version.v5 ? (byte)3 : (byte)1;
        }
        /// <summary>
        /// Picks from four sizes by threshold, newest first: v23 and later get 116, v10test up to
        /// v23 gets 108, v5 up to v10test gets 84, and anything older gets 68. Each step up adds
        /// 16, 24 and then 8. The order of checks assumes v23 &gt; v10test &gt; v5 in the enum.
        /// </summary>
        public static int TGroup_descriptor_length(Encs3mV2Version version)
        {
            if (version >= Encs3mV2Version.v23) return 116;
            if (version >= Encs3mV2Version.v10test) return 108;
            if (version >= Encs3mV2Version.v5) return 84;
            return 68;
        }

        /// <summary>
        /// Gives 10240 below v23 and 32768 from v23 on. Both fit UInt16 (maximum 65535). Any value
        /// above 65535 would silently wrap in this unchecked cast rather than fail.
        /// </summary>
        public static UInt16 max_heap_length(Encs3mV2Version version)
        {
            return (UInt16)(version<Encs3mV2Version.v23?10240:32768);        // не менять это число когда все заработает, иначе ложиться по up_link
        }

        /// <summary>
        /// Returns 16 for every version.
        /// </summary>
        public static int IEC61850_MAX_LD_COUNT(Encs3mV2Version version)
        {
            return 16;
        }
        /// <summary>
        /// From v29 on the limit is 128; before v29 it is koeffCount, 256. Most of the per-class
        /// maximum counts below return this value, so changing it changes all of them together.
        /// </summary>
        public static int IEC61850_MAX_LN_COUNT(Encs3mV2Version version)
        {
            if (version >= Encs3mV2Version.v29) return 128;
            return koeffCount;
        }
        /// <summary>
        /// The dataset count is 64 from v29 and 32 before, and IEC61850_MAX_DATASET_PARAMETERS
        /// follows the same v29 threshold.
        /// </summary>
        public static int IEC61850_MAX_DATASET(Encs3mV2Version version)
        {
            if (version >= Encs3mV2Version.v29) return 64;
            return 32;
        }
        /// <summary>
        /// Parameters per dataset: 128 from v29, 32 before. Example: at v29 the dataset count (64)
        /// times this (128) allows up to 8192 dataset entries, versus 32 × 32 = 1024 before v29.
        /// </summary>
        public static int IEC61850_MAX_DATASET_PARAMETERS(Encs3mV2Version version)
        {
            if (version >= Encs3mV2Version.v29) return 128;
            return 32;
        }
        /// <summary>
        /// Unlike the dataset limits, the RCB limit is lower from v29 on (64) than before it (100).
        /// </summary>
        public static int IEC61850_MAX_RCB(Encs3mV2Version version)
        {
            if (version >= Encs3mV2Version.v29) return 64;
            return 100;
        }
        /// <summary>
        /// The GoCB limit also drops at v29, from 100 to 32.
        /// </summary>
        public static int IEC61850_MAX_GoCB(Encs3mV2Version version)
        {
            if (version >= Encs3mV2Version.v29) return 32;
            return 100;
        }
        /// <summary>
        /// Equals max_support_device, 240 for every version, so changing that method changes this
        /// one too.
        /// </summary>
        public static int IEC61850_MAX_Clients(Encs3mV2Version version)
        { 
            return max_support_device(version);
        }
        /// <summary>
        /// Three tiers by threshold: 65536 from v30, 51200 from v23 up to v30, and 10240 before
        /// v23. The oldest tier equals the pre-v23 value of max_heap_length, but the two methods
        /// have no shared source.
        /// </summary>
        public static int IEC61850_MAX_HEAP(Encs3mV2Version version) // This is heap for R buffers, actually
        {
            if (version >= Encs3mV2Version.v30) return 65536;
            if (version >= Encs3mV2Version.v23) return 51200;
            return 10240;
        }

        /// <summary>
        /// Returns 500000 whatever the version. The version argument is not read.
        /// </summary>
        public static int IEC61850_MODEL_HEAP_COUNT(Encs3mV2Version version) // heap pool fo ieCdevice
        {
            return 500000;
        }

        /// <summary>
        /// The CSD point limit and the three harmonic limits that follow all return 1 for every
        /// version.
        /// </summary>
        public static int IEC61850_MODEL_CDC_CSD_MAX_POINTS(Encs3mV2Version version)
        {
            return 1;
        }
        public static int IEC61850_MODEL_CDC_HDEL_MAX_HARMONIC(Encs3mV2Version version)
        {
            return 1;
        }
        public static int IEC61850_MODEL_CDC_HMV_MAX_HARMONIC(Encs3mV2Version version)
        {
            return 1;
        }
        public static int IEC61850_MODEL_CDC_HWYE_MAX_HARMONIC(Encs3mV2Version version)
        {
            return 1;
        }
        /// <summary>
        /// Each LN_SUPPORT method returns a fixed true or false, and none reads its version
        /// argument. True is returned for LPHD, LLN0, PTOC, PTRC, RBRF, CILO, CSWI, GGIO, MMTR,
        /// MMXN, MMXU, MSQI, XCBR, XSWI, TCTR, TVTR, ZAXN and ZBAT; every other class returns
        /// false.
        /// </summary>
        public static bool IEC61850_MODEL_LN_SUPPORT_LPHD(Encs3mV2Version version)
        {
            return true;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_LLN0(Encs3mV2Version version)
        {
            return true;
        }
        /// <summary>
        /// PDIF is disabled here, yet IEC61850_MODEL_LN_PDIF_MAX_COUNT still returns the full LN
        /// count. A nonzero maximum count therefore does not show that a class is enabled; that
        /// comes only from the matching flag.
        /// </summary>
        public static bool IEC61850_MODEL_LN_SUPPORT_PDIF(Encs3mV2Version version)
        {
            return false;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_PDIR(Encs3mV2Version version)
        {
            return false;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_PDIS(Encs3mV2Version version)
        {
            return false;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_PDOP(Encs3mV2Version version)
        {
            return false;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_PDUP(Encs3mV2Version version)
        {
            return false;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_PFRC(Encs3mV2Version version)
        {
            return false;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_PHAR(Encs3mV2Version version)
        {
            return false;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_PHIZ(Encs3mV2Version version)
        {
            return false;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_PIOC(Encs3mV2Version version)
        {
            return false;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_PMRI(Encs3mV2Version version)
        {
            return false;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_PMSS(Encs3mV2Version version)
        {
            return false;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_POPF(Encs3mV2Version version)
        {
            return false;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_PPAM(Encs3mV2Version version)
        {
            return false;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_PSCH(Encs3mV2Version version)
        {
            return false;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_PSDE(Encs3mV2Version version)
        {
            return false;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_PTEF(Encs3mV2Version version)
        {
            return false;
        }
        /// <summary>
        /// PTOC and PTRC are the only protection classes (names starting with P) that return true.
        /// </summary>
        public static bool IEC61850_MODEL_LN_SUPPORT_PTOC(Encs3mV2Version version)
        {
            return true;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_PTOF(Encs3mV2Version version)
        {
            return false;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_PTOV(Encs3mV2Version version)
        {
            return false;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_PTRC(Encs3mV2Version version)
        {
            return true;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_PTTR(Encs3mV2Version version)
        {
            return false;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_PTUC(Encs3mV2Version version)
        {
            return false;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_PTUV(Encs3mV2Version version)
        {
            return false;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_PUPF(Encs3mV2Version version)
        {
            return false;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_PTUF(Encs3mV2Version version)
        {
            return false;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_PVOC(Encs3mV2Version version)
        {
            return false;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_PVPH(Encs3mV2Version version)
        {
            return false;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_PZSU(Encs3mV2Version version)
        {
            return false;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_RDRE(Encs3mV2Version version)
        {
            return false;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_RADR(Encs3mV2Version version)
        {
            return false;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_RBDR(Encs3mV2Version version)
        {
            return false;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_RDRS(Encs3mV2Version version)
        {
            return false;
        }
        /// <summary>
        /// Among the classes whose names start with R, only RBRF is enabled.
        /// </summary>
        public static bool IEC61850_MODEL_LN_SUPPORT_RBRF(Encs3mV2Version version)
        {
            return true;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_RDIR(Encs3mV2Version version)
        {
            return false;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_RFLO(Encs3mV2Version version)
        {
            return false;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_RPSB(Encs3mV2Version version)
        {
            return false;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_RREC(Encs3mV2Version version)
        {
            return false;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_RSYN(Encs3mV2Version version)
        {
            return false;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_CALH(Encs3mV2Version version)
        {
            return false;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_CCGR(Encs3mV2Version version)
        {
            return false;
        }
        /// <summary>
        /// CILO and CSWI are enabled here, and their maximum counts are the XCBR count plus the
        /// XSWI count, both of which are enabled as well.
        /// </summary>
        public static bool IEC61850_MODEL_LN_SUPPORT_CILO(Encs3mV2Version version)
        {
            return true;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_CPOW(Encs3mV2Version version)
        {
            return false;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_CSWI(Encs3mV2Version version)
        {
            return true;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_GAPC(Encs3mV2Version version)
        {
            return false;
        }
        /// <summary>
        /// GGIO is enabled, and its data object limit comes from
        /// IEC61850_MODEL_LN_GGIO_DO_MAX_COUNT rather than from these flags.
        /// </summary>
        public static bool IEC61850_MODEL_LN_SUPPORT_GGIO(Encs3mV2Version version)
        {
            return true;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_GSAL(Encs3mV2Version version)
        {
            return false;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_IARC(Encs3mV2Version version)
        {
            return false;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_IHMI(Encs3mV2Version version)
        {
            return false;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_ITCI(Encs3mV2Version version)
        {
            return false;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_ITMI(Encs3mV2Version version)
        {
            return false;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_ANCR(Encs3mV2Version version)
        {
            return false;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_ARCO(Encs3mV2Version version)
        {
            return false;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_ATCC(Encs3mV2Version version)
        {
            return false;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_AVCO(Encs3mV2Version version)
        {
            return false;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_MDIF(Encs3mV2Version version)
        {
            return false;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_MHAI(Encs3mV2Version version)
        {
            return false;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_MHAN(Encs3mV2Version version)
        {
            return false;
        }
        /// <summary>
        /// MMTR, MMXN, MMXU and MSQI are enabled, while MDIF, MHAI, MHAN and MSTA are not.
        /// </summary>
        public static bool IEC61850_MODEL_LN_SUPPORT_MMTR(Encs3mV2Version version)
        {
            return true;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_MMXN(Encs3mV2Version version)
        {
            return true;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_MMXU(Encs3mV2Version version)
        {
            return true;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_MSQI(Encs3mV2Version version)
        {
            return true;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_MSTA(Encs3mV2Version version)
        {
            return false;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_SARC(Encs3mV2Version version)
        {
            return false;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_SIMG(Encs3mV2Version version)
        {
            return false;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_SIML(Encs3mV2Version version)
        {
            return false;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_SPDC(Encs3mV2Version version)
        {
            return false;
        }
        /// <summary>
        /// XCBR and XSWI are enabled. Their counts feed the CILO and CSWI maximums, so disabling
        /// them here does not change those sums.
        /// </summary>
        public static bool IEC61850_MODEL_LN_SUPPORT_XCBR(Encs3mV2Version version)
        {
            return true;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_XSWI(Encs3mV2Version version)
        {
            return true;
        }
        /// <summary>
        /// TCTR and TVTR return true, while the Y-prefixed classes that follow return false.
        /// </summary>
        public static bool IEC61850_MODEL_LN_SUPPORT_TCTR(Encs3mV2Version version)
        {
            return true;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_TVTR(Encs3mV2Version version)
        {
            return true;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_YEFN(Encs3mV2Version version)
        {
            return false;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_YLTC(Encs3mV2Version version)
        {
            return false;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_YPSH(Encs3mV2Version version)
        {
            return false;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_YPTR(Encs3mV2Version version)
        {
            return false;
        }
        /// <summary>
        /// ZAXN and ZBAT are the only classes whose names start with Z that return true.
        /// </summary>
        public static bool IEC61850_MODEL_LN_SUPPORT_ZAXN(Encs3mV2Version version)
        {
            return true;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_ZBAT(Encs3mV2Version version)
        {
            return true;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_ZBSH(Encs3mV2Version version)
        {
            return false;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_ZCAB(Encs3mV2Version version)
        {
            return false;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_ZCAP(Encs3mV2Version version)
        {
            return false;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_ZCON(Encs3mV2Version version)
        {
            return false;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_ZGEN(Encs3mV2Version version)
        {
            return false;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_ZGIL(Encs3mV2Version version)
        {
            return false;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_ZLIN(Encs3mV2Version version)
        {
            return false;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_ZMOT(Encs3mV2Version version)
        {
            return false;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_ZREA(Encs3mV2Version version)
        {
            return false;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_ZRRC(Encs3mV2Version version)
        {
            return false;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_ZSAR(Encs3mV2Version version)
        {
            return false;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_ZTCF(Encs3mV2Version version)
        {
            return false;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_ZTCR(Encs3mV2Version version)
        {
            return false;
        }
        /// <summary>
        /// From here on, each class gets a maximum count equal to IEC61850_MAX_LN_COUNT. The
        /// exceptions are CILO and CSWI, which return the sum of two counts. Example: at v29 or
        /// later each of these returns 128, and before v29 each returns 256.
        /// </summary>
        public static int IEC61850_MODEL_LN_LPHD_MAX_COUNT(Encs3mV2Version version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_LLN0_MAX_COUNT(Encs3mV2Version version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_PDIF_MAX_COUNT(Encs3mV2Version version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_PDIR_MAX_COUNT(Encs3mV2Version version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_PDIS_MAX_COUNT(Encs3mV2Version version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_PDOP_MAX_COUNT(Encs3mV2Version version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_PDUP_MAX_COUNT(Encs3mV2Version version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_PFRC_MAX_COUNT(Encs3mV2Version version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_PHAR_MAX_COUNT(Encs3mV2Version version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_PHIZ_MAX_COUNT(Encs3mV2Version version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_PIOC_MAX_COUNT(Encs3mV2Version version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_PMRI_MAX_COUNT(Encs3mV2Version version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_PMSS_MAX_COUNT(Encs3mV2Version version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_POPF_MAX_COUNT(Encs3mV2Version version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_PPAM_MAX_COUNT(Encs3mV2Version version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_PSCH_MAX_COUNT(Encs3mV2Version version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_PSDE_MAX_COUNT(Encs3mV2Version version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_PTEF_MAX_COUNT(Encs3mV2Version version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_PTOC_MAX_COUNT(Encs3mV2Version version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_PTOF_MAX_COUNT(Encs3mV2Version version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_PTOV_MAX_COUNT(Encs3mV2Version version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_PTRC_MAX_COUNT(Encs3mV2Version version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_PTTR_MAX_COUNT(Encs3mV2Version version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_PTUC_MAX_COUNT(Encs3mV2Version version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_PTUV_MAX_COUNT(Encs3mV2Version version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_PUPF_MAX_COUNT(Encs3mV2Version version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_PTUF_MAX_COUNT(Encs3mV2Version version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_PVOC_MAX_COUNT(Encs3mV2Version version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_PVPH_MAX_COUNT(Encs3mV2Version version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_PZSU_MAX_COUNT(Encs3mV2Version version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_RDRE_MAX_COUNT(Encs3mV2Version version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_RADR_MAX_COUNT(Encs3mV2Version version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_RBDR_MAX_COUNT(Encs3mV2Version version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_RDRS_MAX_COUNT(Encs3mV2Version version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_RBRF_MAX_COUNT(Encs3mV2Version version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_RDIR_MAX_COUNT(Encs3mV2Version version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_RFLO_MAX_COUNT(Encs3mV2Version version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_RPSB_MAX_COUNT(Encs3mV2Version version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_RREC_MAX_COUNT(Encs3mV2Version version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_RSYN_MAX_COUNT(Encs3mV2Version version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_CALH_MAX_COUNT(Encs3mV2Version version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_CCGR_MAX_COUNT(Encs3mV2Version version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        /// <summary>
        /// The XCBR and XSWI counts added together. Both return IEC61850_MAX_LN_COUNT, so this is
        /// 128 + 128 = 256 from v29 and 256 + 256 = 512 before. That is twice the limit any other
        /// single class gets.
        /// </summary>
        public static int IEC61850_MODEL_LN_CILO_MAX_COUNT(Encs3mV2Version version)
        {
            return IEC61850_MODEL_LN_XCBR_MAX_COUNT(version) + IEC61850_MODEL_LN_XSWI_MAX_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_CPOW_MAX_COUNT(Encs3mV2Version version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        /// <summary>
        /// Uses the same sum as the CILO count, so the CSWI and CILO maximums always match for a
        /// given version.
        /// </summary>
        public static int IEC61850_MODEL_LN_CSWI_MAX_COUNT(Encs3mV2Version version)
        {
            return IEC61850_MODEL_LN_XCBR_MAX_COUNT(version) + IEC61850_MODEL_LN_XSWI_MAX_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_GAPC_MAX_COUNT(Encs3mV2Version version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_GGIO_MAX_COUNT(Encs3mV2Version version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_GSAL_MAX_COUNT(Encs3mV2Version version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_IARC_MAX_COUNT(Encs3mV2Version version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_IHMI_MAX_COUNT(Encs3mV2Version version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_ITCI_MAX_COUNT(Encs3mV2Version version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_ITMI_MAX_COUNT(Encs3mV2Version version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_ANCR_MAX_COUNT(Encs3mV2Version version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_ARCO_MAX_COUNT(Encs3mV2Version version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_ATCC_MAX_COUNT(Encs3mV2Version version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_AVCO_MAX_COUNT(Encs3mV2Version version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_MDIF_MAX_COUNT(Encs3mV2Version version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_MHAI_MAX_COUNT(Encs3mV2Version version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_MHAN_MAX_COUNT(Encs3mV2Version version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_MMTR_MAX_COUNT(Encs3mV2Version version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_MMXN_MAX_COUNT(Encs3mV2Version version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_MMXU_MAX_COUNT(Encs3mV2Version version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_MSQI_MAX_COUNT(Encs3mV2Version version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_MSTA_MAX_COUNT(Encs3mV2Version version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_SARC_MAX_COUNT(Encs3mV2Version version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_SIMG_MAX_COUNT(Encs3mV2Version version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_SIML_MAX_COUNT(Encs3mV2Version version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_SPDC_MAX_COUNT(Encs3mV2Version version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        /// <summary>
        /// The XSWI count below is the other input to the CILO and CSWI sums. Giving XCBR or XSWI
        /// its own limit here would change those two counts as well.
        /// </summary>
        public static int IEC61850_MODEL_LN_XCBR_MAX_COUNT(Encs3mV2Version version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_XSWI_MAX_COUNT(Encs3mV2Version version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_TCTR_MAX_COUNT(Encs3mV2Version version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_TVTR_MAX_COUNT(Encs3mV2Version version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_YEFN_MAX_COUNT(Encs3mV2Version version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_YLTC_MAX_COUNT(Encs3mV2Version version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_YPSH_MAX_COUNT(Encs3mV2Version version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_YPTR_MAX_COUNT(Encs3mV2Version version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_ZAXN_MAX_COUNT(Encs3mV2Version version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_ZBAT_MAX_COUNT(Encs3mV2Version version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_ZBSH_MAX_COUNT(Encs3mV2Version version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_ZCAB_MAX_COUNT(Encs3mV2Version version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_ZCAP_MAX_COUNT(Encs3mV2Version version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_ZCON_MAX_COUNT(Encs3mV2Version version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_ZGEN_MAX_COUNT(Encs3mV2Version version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_ZGIL_MAX_COUNT(Encs3mV2Version version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_ZLIN_MAX_COUNT(Encs3mV2Version version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_ZMOT_MAX_COUNT(Encs3mV2Version version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_ZREA_MAX_COUNT(Encs3mV2Version version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_ZRRC_MAX_COUNT(Encs3mV2Version version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_ZSAR_MAX_COUNT(Encs3mV2Version version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_ZTCF_MAX_COUNT(Encs3mV2Version version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_ZTCR_MAX_COUNT(Encs3mV2Version version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        /// <summary>
        /// Returns 32 for any version and any DO string, null included, because neither argument is
        /// read.
        /// </summary>
        public static int IEC61850_MODEL_LN_GGIO_DO_MAX_COUNT(Encs3mV2Version version, string DO)
        {
            return 32;
        }

        /// <summary>
        /// Unlike the const members, these three are mutable static int fields. They are read when
        /// the program runs, so any code that assigns them changes the value for every later reader
        /// in the process.
        /// </summary>
        public static int IEC61850_MAX_IDENTIFIER = 64;
        public static int IEC61850_MAX_OBJ_REFERENCE = 129;

        public static int IEC61850_OSI_OBJECT_IDENTIFIER_MAX_LENGTH = 32;

        /// <summary>
        /// A const, so it can be used by IEC61850_MAX_LN_COUNT even though it is declared further
        /// down. Its value, 256, is the pre-v29 LN limit, and through that it sets most per-class
        /// maximum counts for older versions.
        /// </summary>
        public const int koeffCount = 256;
        public const byte MaxExternalDI = 64;  // для разнесения на разные устройства
        /// <summary>
        /// Each device kind below has a pair of constants, a TI count and a TS count, both
        /// byte-typed, so neither can exceed 255.
        /// </summary>
        public const byte Ied101_TiCount = 64;   //101
        public const byte Ied101_TsCount = 64;   //101

        public const byte Ipc3_TiCount = 22; //103
        public const byte Ipc3_TsCount = 8;  //103 

        public const byte Ipc17_TiCount = 22; //104
        public const byte Ipc17_TsCount = 8;  //104

        /// <summary>
        /// Zero is a valid value in these pairs: Ms1202 has no TI entries, Mercury, Set, Aet,
        /// Ms1220, Ms1218 and Ms1210 have no TS entries, and Ms1201 has none of either.
        /// </summary>
        public const byte Ms1202_TiCount = 0;  //212
        public const byte Ms1202_TsCount = 8;  //212

        public const byte Mercury_TiCount = 19; //213
        public const byte Mercury_TsCount = 0;  //213

        public const byte Set_TiCount = 19; //215
        public const byte Set_TsCount = 0;  //215

        public const byte Aet_TiCount = 27; //216
        public const byte Aet_TsCount = 0;  //216

        public const byte Ms1220_TiCount = 1;  //220
        public const byte Ms1220_TsCount = 0;  //220

        public const byte Ms1218_TiCount = 4;  //218
        public const byte Ms1218_TsCount = 0;  //218

        public const byte Ms1210_TiCount = 1;  //210
        public const byte Ms1210_TsCount = 0;  //210

        public const byte Ms1201_TiCount = 0;  //201
        public const byte Ms1201_TsCount = 0;  //201

        public const byte Enip_TiCount = 35; //57
        public const byte Enip_TsCount = 8;  //57 != 10

        /// <summary>
        /// Enmv has a TI count of 0 and a TS count of 24, which is the largest TS count in this
        /// table after the Ied101 and ModbusIed value of 64.
        /// </summary>
        public const byte Enmv_TiCount = 0;  //53 замена на модбус
        public const byte Enmv_TsCount = 24; //53

        /// <summary>
        /// Both ModbusIed counts are defined from the Ied101 constants, so they are 64 now and
        /// follow any change made to Ied101_TiCount or Ied101_TsCount.
        /// </summary>
        public const byte ModbusIed_TiCount = Ied101_TiCount;   //33
        public const byte ModbusIed_TsCount = Ied101_TsCount;   //33

        /// <summary>
        /// type14 has 0 TI and 3 TC parameters, and type15 has 3 TI and 6 TC. Each value is a
        /// separate byte constant, unrelated to max_support_type.
        /// </summary>
        public const byte type14_parametersNumber_TI = 0;
        public const byte type14_parametersNumber_TC = 3;

        public const byte type15_parametersNumber_TI = 3;
        public const byte type15_parametersNumber_TC = 6;
    }
}
