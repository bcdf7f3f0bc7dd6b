/*
 * Gathers the fixed sizes, counts and limits of the Enmu device model in one static class. Plain
 * limits are compile-time constants. Limits that may differ by device are static methods taking an
 * EnmuVersion, and of those only max_support_type and IEC61850_MAX_LN_COUNT test the version
 * directly. Most per-type logical node limits call IEC61850_MAX_LN_COUNT, which uses koeffCount
 * from V02 on, while the CILO and CSWI limits add the XCBR and XSWI limits, so a change at the
 * base spreads through all of them. The only values that can change at run time are three static
 * int fields of identifier lengths, and a nested byte enum lists logical node type codes.
 */
namespace PeldeZa.Devices.Enmu.Model
{
    /// <summary>
    /// All members are static and stateless. Methods that take an EnmuVersion let a limit vary by
    /// device version, even where the current body returns the same value for every version.
    /// Callers should go through those methods rather than copying a literal, so that a later
    /// version split stays in one place.
    /// </summary>
    public static class EnmuConstants
    {
        /// <summary>
        /// These byte counts are public constants, so their values are copied into any other
        /// assembly that uses them when that assembly is built. Changing one means rebuilding those
        /// callers as well, or they keep the old number.
        /// </summary>
        public const byte port_number = 6;
        /// <summary>
        /// Each count here is an independent literal and none is computed from another, so raising
        /// port_number from 6, for example, leaves XR_uart_number and port_count as they are.
        /// </summary>
        public const byte XR_uart_number = 5;
        public const byte channelRS485_number = 2;

        /// <summary>
        /// A value of 0 is a legal byte here: an array sized by it is empty, a loop bounded by it
        /// runs no times, and used as an index it selects the first slot.
        /// </summary>
        public const byte channelRS232_number = 0;
        public const byte usbPort_number = 1;
        /// <summary>
        /// uart_rom_count (2) and port_count (3) are declared apart from port_number (6). Which one
        /// bounds a given table depends on the code that sizes that table.
        /// </summary>
        public const byte uart_rom_count = 2;
        public const byte port_count = 3;
        public const byte MyIP_count = 3;
        public const byte RstpPort_count = 2;
        /// <summary>
        /// IP_count is 16, the same as channel_number, but the two are separate literals and do not
        /// change together.
        /// </summary>
        public const byte IP_count = 16;
        /// <summary>
        /// The maximum password length is 31.
        /// </summary>
        public const byte password_maxLength = 31;
        /// <summary>
        /// A ushort is needed because 256 does not fit in a byte.
        /// </summary>
        public const ushort length_of_info = 256;
        /// <summary>
        /// As a byte constant, any length here is capped at 255. nb_name_lan_maxLength is 16, the
        /// same as the two descriptor string limits further down, by value only.
        /// </summary>
        public const byte nb_name_lan_maxLength = 16;

        /// <summary>
        /// With 16 channels indexed from 0, ordinary channels take 0 to 15, which leaves 16 as the
        /// first free index that portChannelStartIndex uses.
        /// </summary>
        public const byte channel_number = 16;
        /// <summary>
        /// port_udp_number holds 3, as do port_count and MyIP_count, and each is its own literal.
        /// </summary>
        public const byte port_udp_number = 3;
        /// <summary>
        /// Set to 16, equal to channel_number, so port channels are indexed after the 16 ordinary
        /// channels. For example, the first port channel has index 16. If one of these values
        /// changes, the other must still agree with it.
        /// </summary>
        public const byte portChannelStartIndex = 16;

        /// <summary>
        /// The parameter limits are declared as short. The largest, 8192, fits well under the short
        /// maximum of 32767, but a raised value must stay within that range or the type must be
        /// widened.
        /// </summary>
        public const short max_TI_parameters = 8192;
        /// <summary>
        /// The limits step down by powers of two (8192, 4096, 2048, 1024, 256, 64), but each is
        /// written out, so changing one changes no other.
        /// </summary>
        public const short max_TC_parameters = 4096;
        public const short max_TC_opr_parameters = 1024;
        public const short max_TU_parameters = 2048;
        /// <summary>
        /// max_SP_parameters is 256, one more than a byte can hold, so short is needed even for
        /// this smaller limit.
        /// </summary>
        public const short max_SP_parameters = 256;
        /// <summary>
        /// The two Goose limits are both 64, the same as maxTC_for_device and maxTI_for_device, but
        /// nothing in the code links them.
        /// </summary>
        public const short max_Goose_TC_parameters = 64;
        public const short max_Goose_TI_parameters = 64;
        /// <summary>
        /// This holds the same value as IEC61850_MAX_HEAP, 10240. Any change here has to be
        /// mirrored there.
        /// </summary>
        public const short max_heap_length = 10240;

        /// <summary>
        /// Returns the same 240 for every version. The parameter is kept so a version-specific
        /// limit can be added without changing callers.
        /// </summary>
        public static int max_support_device(EnmuVersion version)
        {
            // The value fits in a byte, though it is returned as int, and the version argument is
            // not read.
            return 240;
        }
        /// <summary>
        /// Because the test is &gt;=, any value ordered at or above V05 gets 28, including one cast
        /// from an integer that names no member. Any value below V05 gets 27.
        /// </summary>
        public static int max_support_type(EnmuVersion version)
        {
            // V05 and later allow one more type than earlier versions, 28 (LogicDO) against 27. The
            // comparison relies on the ordering of EnmuVersion values, so new versions must be
            // declared in ascending order.
            return version >= EnmuVersion.V05 ? 28 : 27;
        }

        /// <summary>
        /// This is a separate limit of 8, independent of password_maxLength (31), so a buffer sized
        /// by one is not sized by the other.
        /// </summary>
        public const byte password_for_cet_max = 8;
        /// <summary>
        /// Both limits are 64, while the two max_select constants below are 2, and the code here
        /// does not tie either pair together.
        /// </summary>
        public const byte maxTC_for_device = 64;
        public const byte maxTI_for_device = 64;
        public const byte max_select_TC_for_device = 2;
        public const byte max_select_TI_for_device = 2;

        /// <summary>
        /// 128 groups, which fits in a byte.
        /// </summary>
        public const byte maximum_group = 128;
        public const byte adaptive_group_algoritm = 2;
        public const byte periodic_group_algoritm = 2;
        /// <summary>
        /// Both descriptor string limits are 16, the same as nb_name_lan_maxLength, and each is an
        /// independent byte literal.
        /// </summary>
        public const byte string_group_descriptor_max_length = 16;
        public const byte string_device_descriptor_max_length = 16;
        /// <summary>
        /// Returns 3 for every version.
        /// </summary>
        public static byte group_channel_TI_count(EnmuVersion version)
        {
            // The version is ignored. The byte return type lets the result be assigned to a byte
            // without a cast.
            return 3;
        }
        /// <summary>
        /// Returns 108 for every version. Where this is used as a fixed byte length of the
        /// descriptor record, it has to match the layout the device expects.
        /// </summary>
        public static int TGroup_descriptor_length(EnmuVersion version)
        {
            // The version is not read, so every version gets 108. A version split would go here as
            // a branch on version, as in max_support_type.
            return 108;
        }

        /// <summary>
        /// Besides sizing its own tables, this value also serves as the logical node limit from
        /// V02 on.
        /// </summary>
        public const int koeffCount = 256;

        /// <summary>
        /// PTP_adj_count (2) and TC_adj_count (16) are separate byte literals. The 16 matches
        /// channel_number only by value.
        /// </summary>
        public const byte PTP_adj_count = 2;
        public const byte TC_adj_count = 16;

        /// <summary>
        /// MaxExternalDI is 64, the same as maxTC_for_device, and nothing links the two.
        /// </summary>
        public const byte MaxExternalDI = 64;

        #region IEC и GOOSE

        /// <summary>
        /// These three are mutable static fields, not constants, so any code can reassign them at
        /// run time and the new value is seen everywhere.
        /// </summary>
        public static int IEC61850_OSI_OBJECT_IDENTIFIER_MAX_LENGTH = 32;
        /// <summary>
        /// Unlike the methods in this region, these fields take no version, so one value holds for
        /// every device version at once. A reassignment lasts until the field is set again.
        /// </summary>
        public static int IEC61850_MAX_IDENTIFIER = 64;
        /// <summary>
        /// This holds 129. Because these are fields rather than constants, each read loads the
        /// current value instead of a number fixed at build time, so a value set at run time
        /// reaches existing callers.
        /// </summary>
        public static int IEC61850_MAX_OBJ_REFERENCE = 129;

        /// <summary>
        /// The limit is 16 logical devices for every version.
        /// </summary>
        public static int IEC61850_MAX_LD_COUNT(EnmuVersion version)
        {
            // Only 16 logical devices are allowed even when the per-type node limit is 256 from
            // V02 on, and the two limits are independent.
            return 16;
        }
        /// <summary>
        /// For example, a version ordered before V02 gives 16, while V02, V05 or any later value
        /// gives 256, taken from koeffCount.
        /// </summary>
        public static int IEC61850_MAX_LN_COUNT(EnmuVersion version)
        {
            // Before V02 each logical node type is capped at 16; from V02 on the
            // cap is koeffCount, so 256. Every per-type LN limit that delegates here moves with
            // it, so changing koeffCount also changes those limits for newer versions.
            return version >= EnmuVersion.V02 ? koeffCount : 16;
        }

        /// <summary>
        /// Returns the same count for every version. Unlike IEC61850_MAX_HEAP, it is not tied to
        /// max_heap_length.
        /// </summary>
        public static int IEC61850_MODEL_HEAP_COUNT(EnmuVersion version)
        {
            // 500000 fits in an int but not in a short or ushort, so the int return type must stay
            // while this value is kept.
            return 500000;
        }

        /// <summary>
        /// The CDC point and harmonic limits are all 1 for every version.
        /// </summary>
        public static int IEC61850_MODEL_CDC_CSD_MAX_POINTS(EnmuVersion version)
        {
            // With a limit of 1, an array sized by any of these four methods has a single slot, at
            // index 0.
            return 1;
        }
        public static int IEC61850_MODEL_CDC_HDEL_MAX_HARMONIC(EnmuVersion version)
        {
            // HDEL, HMV and HWYE share the same harmonic limit by value only, because each method
            // returns its own literal.
            return 1;
        }
        public static int IEC61850_MODEL_CDC_HMV_MAX_HARMONIC(EnmuVersion version)
        {
            return 1;
        }
        public static int IEC61850_MODEL_CDC_HWYE_MAX_HARMONIC(EnmuVersion version)
        {
            return 1;
        }

        /// <summary>
        /// Each SUPPORT method reports whether a logical node type is available for the given
        /// version. At present the answer does not depend on the version. Only LPHD, LLN0, PTOC,
        /// PTRC, RBRF, CILO, CSWI, GGIO, MMTR, MMXN, MMXU, MSQI, XCBR, XSWI, TCTR and TVTR return
        /// true.
        /// </summary>
        public static bool IEC61850_MODEL_LN_SUPPORT_LPHD(EnmuVersion version)
        {
            // LPHD and LLN0 are reported as supported for every version, and their node limits
            // further down still follow IEC61850_MAX_LN_COUNT.
            return true;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_LLN0(EnmuVersion version)
        {
            return true;
        }
        /// <summary>
        /// The version is ignored, so a false answer here cannot be switched on for one version
        /// alone without adding a branch like the one in max_support_type.
        /// </summary>
        public static bool IEC61850_MODEL_LN_SUPPORT_PDIF(EnmuVersion version)
        {
            return false;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_PDIR(EnmuVersion version)
        {
            return false;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_PDIS(EnmuVersion version)
        {
            return false;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_PDOP(EnmuVersion version)
        {
            return false;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_PDUP(EnmuVersion version)
        {
            return false;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_PFRC(EnmuVersion version)
        {
            return false;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_PHAR(EnmuVersion version)
        {
            return false;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_PHIZ(EnmuVersion version)
        {
            return false;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_PIOC(EnmuVersion version)
        {
            return false;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_PMRI(EnmuVersion version)
        {
            return false;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_PMSS(EnmuVersion version)
        {
            return false;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_POPF(EnmuVersion version)
        {
            return false;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_PPAM(EnmuVersion version)
        {
            return false;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_PSCH(EnmuVersion version)
        {
            return false;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_PSDE(EnmuVersion version)
        {
            return false;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_PTEF(EnmuVersion version)
        {
            return false;
        }
        /// <summary>
        /// PTOC is reported as supported and also has code 19 in CTypeLN_V02.
        /// </summary>
        public static bool IEC61850_MODEL_LN_SUPPORT_PTOC(EnmuVersion version)
        {
            return true;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_PTOF(EnmuVersion version)
        {
            return false;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_PTOV(EnmuVersion version)
        {
            return false;
        }
        /// <summary>
        /// PTRC is reported as supported and has code 22 in CTypeLN_V02.
        /// </summary>
        public static bool IEC61850_MODEL_LN_SUPPORT_PTRC(EnmuVersion version)
        {
            return true;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_PTTR(EnmuVersion version)
        {
            return false;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_PTUC(EnmuVersion version)
        {
            return false;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_PTUV(EnmuVersion version)
        {
            return false;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_PUPF(EnmuVersion version)
        {
            return false;
        }
        /// <summary>
        /// PTUF is declared after PUPF, out of alphabetical order, both here and among the
        /// MAX_COUNT methods, so find a type by its name rather than by its place in the list.
        /// </summary>
        public static bool IEC61850_MODEL_LN_SUPPORT_PTUF(EnmuVersion version)
        {
            return false;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_PVOC(EnmuVersion version)
        {
            return false;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_PVPH(EnmuVersion version)
        {
            return false;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_PZSU(EnmuVersion version)
        {
            return false;
        }

        /// <summary>
        /// The R-prefixed group starts here, and RBRF, with code 35, is the only one of them that
        /// has an entry in CTypeLN_V02.
        /// </summary>
        public static bool IEC61850_MODEL_LN_SUPPORT_RDRE(EnmuVersion version)
        {
            return false;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_RADR(EnmuVersion version)
        {
            return false;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_RBDR(EnmuVersion version)
        {
            return false;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_RDRS(EnmuVersion version)
        {
            return false;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_RBRF(EnmuVersion version)
        {
            return true;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_RDIR(EnmuVersion version)
        {
            return false;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_RFLO(EnmuVersion version)
        {
            return false;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_RPSB(EnmuVersion version)
        {
            return false;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_RREC(EnmuVersion version)
        {
            return false;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_RSYN(EnmuVersion version)
        {
            return false;
        }

        /// <summary>
        /// In the C group, CILO and CSWI are supported, and their MAX_COUNT limits are the sum of
        /// the XCBR and XSWI limits rather than the plain node limit.
        /// </summary>
        public static bool IEC61850_MODEL_LN_SUPPORT_CALH(EnmuVersion version)
        {
            return false;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_CCGR(EnmuVersion version)
        {
            return false;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_CILO(EnmuVersion version)
        {
            return true;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_CPOW(EnmuVersion version)
        {
            return false;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_CSWI(EnmuVersion version)
        {
            return true;
        }

        /// <summary>
        /// GGIO is the one supported G type, and it alone has data-object limits further down, 32
        /// each.
        /// </summary>
        public static bool IEC61850_MODEL_LN_SUPPORT_GAPC(EnmuVersion version)
        {
            return false;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_GGIO(EnmuVersion version)
        {
            return true;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_GSAL(EnmuVersion version)
        {
            return false;
        }

        /// <summary>
        /// None of the I-prefixed or A-prefixed types is supported, and none of them appears in
        /// CTypeLN_V02.
        /// </summary>
        public static bool IEC61850_MODEL_LN_SUPPORT_IARC(EnmuVersion version)
        {
            return false;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_IHMI(EnmuVersion version)
        {
            return false;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_ITCI(EnmuVersion version)
        {
            return false;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_ITMI(EnmuVersion version)
        {
            return false;
        }

        public static bool IEC61850_MODEL_LN_SUPPORT_ANCR(EnmuVersion version)
        {
            return false;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_ARCO(EnmuVersion version)
        {
            return false;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_ATCC(EnmuVersion version)
        {
            return false;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_AVCO(EnmuVersion version)
        {
            return false;
        }

        /// <summary>
        /// Of the M and S types, the supported MMTR, MMXN, MMXU and MSQI hold the consecutive codes
        /// 60 to 63 in CTypeLN_V02.
        /// </summary>
        public static bool IEC61850_MODEL_LN_SUPPORT_MDIF(EnmuVersion version)
        {
            return false;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_MHAI(EnmuVersion version)
        {
            return false;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_MHAN(EnmuVersion version)
        {
            return false;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_MMTR(EnmuVersion version)
        {
            return true;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_MMXN(EnmuVersion version)
        {
            return true;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_MMXU(EnmuVersion version)
        {
            return true;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_MSQI(EnmuVersion version)
        {
            return true;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_MSTA(EnmuVersion version)
        {
            return false;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_SARC(EnmuVersion version)
        {
            return false;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_SIMG(EnmuVersion version)
        {
            return false;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_SIML(EnmuVersion version)
        {
            return false;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_SPDC(EnmuVersion version)
        {
            return false;
        }

        /// <summary>
        /// XCBR and XSWI are both supported, and their limits also set the CILO and CSWI limits.
        /// </summary>
        public static bool IEC61850_MODEL_LN_SUPPORT_XCBR(EnmuVersion version)
        {
            return true;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_XSWI(EnmuVersion version)
        {
            return true;
        }

        /// <summary>
        /// TCTR and TVTR are supported, with codes 71 and 72.
        /// </summary>
        public static bool IEC61850_MODEL_LN_SUPPORT_TCTR(EnmuVersion version)
        {
            return true;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_TVTR(EnmuVersion version)
        {
            return true;
        }

        /// <summary>
        /// None of the Y types is supported or has a code in CTypeLN_V02.
        /// </summary>
        public static bool IEC61850_MODEL_LN_SUPPORT_YEFN(EnmuVersion version)
        {
            return false;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_YLTC(EnmuVersion version)
        {
            return false;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_YPSH(EnmuVersion version)
        {
            return false;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_YPTR(EnmuVersion version)
        {
            return false;
        }

        /// <summary>
        /// ZAXN and ZBAT return false here even though CTypeLN_V02 gives them codes 77 and 78, so
        /// having a code in that enum does not mean support is reported.
        /// </summary>
        public static bool IEC61850_MODEL_LN_SUPPORT_ZAXN(EnmuVersion version)
        {
            return false;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_ZBAT(EnmuVersion version)
        {
            return false;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_ZBSH(EnmuVersion version)
        {
            return false;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_ZCAB(EnmuVersion version)
        {
            return false;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_ZCAP(EnmuVersion version)
        {
            return false;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_ZCON(EnmuVersion version)
        {
            return false;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_ZGEN(EnmuVersion version)
        {
            return false;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_ZGIL(EnmuVersion version)
        {
            return false;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_ZLIN(EnmuVersion version)
        {
            return false;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_ZMOT(EnmuVersion version)
        {
            return false;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_ZREA(EnmuVersion version)
        {
            return false;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_ZRRC(EnmuVersion version)
        {
            return false;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_ZSAR(EnmuVersion version)
        {
            return false;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_ZTCF(EnmuVersion version)
        {
            return false;
        }
        public static bool IEC61850_MODEL_LN_SUPPORT_ZTCR(EnmuVersion version)
        {
            return false;
        }

        /// <summary>
        /// Each MAX_COUNT method gives the per-type logical node limit. It exists even for types
        /// whose SUPPORT method returns false, so a count limit does not imply that the type is
        /// supported. All of them delegate to IEC61850_MAX_LN_COUNT except CILO and CSWI.
        /// </summary>
        public static int IEC61850_MODEL_LN_LPHD_MAX_COUNT(EnmuVersion version)
        {
            // Each delegating MAX_COUNT method gives 16 for a version before V02 and 256 for V02
            // or later, and none adds an offset of its own.
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_LLN0_MAX_COUNT(EnmuVersion version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }

        /// <summary>
        /// The P types get the full node limit even though their SUPPORT methods return false.
        /// </summary>
        public static int IEC61850_MODEL_LN_PDIF_MAX_COUNT(EnmuVersion version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_PDIR_MAX_COUNT(EnmuVersion version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_PDIS_MAX_COUNT(EnmuVersion version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_PDOP_MAX_COUNT(EnmuVersion version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_PDUP_MAX_COUNT(EnmuVersion version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_PFRC_MAX_COUNT(EnmuVersion version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_PHAR_MAX_COUNT(EnmuVersion version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_PHIZ_MAX_COUNT(EnmuVersion version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_PIOC_MAX_COUNT(EnmuVersion version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_PMRI_MAX_COUNT(EnmuVersion version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_PMSS_MAX_COUNT(EnmuVersion version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_POPF_MAX_COUNT(EnmuVersion version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_PPAM_MAX_COUNT(EnmuVersion version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_PSCH_MAX_COUNT(EnmuVersion version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_PSDE_MAX_COUNT(EnmuVersion version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_PTEF_MAX_COUNT(EnmuVersion version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_PTOC_MAX_COUNT(EnmuVersion version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_PTOF_MAX_COUNT(EnmuVersion version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_PTOV_MAX_COUNT(EnmuVersion version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_PTRC_MAX_COUNT(EnmuVersion version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_PTTR_MAX_COUNT(EnmuVersion version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_PTUC_MAX_COUNT(EnmuVersion version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_PTUV_MAX_COUNT(EnmuVersion version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_PUPF_MAX_COUNT(EnmuVersion version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_PTUF_MAX_COUNT(EnmuVersion version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_PVOC_MAX_COUNT(EnmuVersion version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_PVPH_MAX_COUNT(EnmuVersion version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_PZSU_MAX_COUNT(EnmuVersion version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }

        /// <summary>
        /// The R types use the same delegation, so RBRF's limit is 256 from V02 on, like the rest.
        /// </summary>
        public static int IEC61850_MODEL_LN_RDRE_MAX_COUNT(EnmuVersion version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_RADR_MAX_COUNT(EnmuVersion version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_RBDR_MAX_COUNT(EnmuVersion version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_RDRS_MAX_COUNT(EnmuVersion version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_RBRF_MAX_COUNT(EnmuVersion version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_RDIR_MAX_COUNT(EnmuVersion version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_RFLO_MAX_COUNT(EnmuVersion version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_RPSB_MAX_COUNT(EnmuVersion version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_RREC_MAX_COUNT(EnmuVersion version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_RSYN_MAX_COUNT(EnmuVersion version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }

        /// <summary>
        /// CALH and CCGR keep the plain limit. Only CILO and CSWI in this group use the XCBR plus
        /// XSWI sum.
        /// </summary>
        public static int IEC61850_MODEL_LN_CALH_MAX_COUNT(EnmuVersion version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_CCGR_MAX_COUNT(EnmuVersion version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_CILO_MAX_COUNT(EnmuVersion version)
        {
            // The cap is the XCBR limit plus the XSWI limit. Both currently delegate to
            // IEC61850_MAX_LN_COUNT, so this gives 2 × 256 = 512 from V02 on and 2 × 16 =
            // 32 before it, which can exceed the general per-type limit.
            return IEC61850_MODEL_LN_XCBR_MAX_COUNT(version) + IEC61850_MODEL_LN_XSWI_MAX_COUNT(version);
        }
        /// <summary>
        /// CPOW, declared between CILO and CSWI, uses the plain limit, not their summed one.
        /// </summary>
        public static int IEC61850_MODEL_LN_CPOW_MAX_COUNT(EnmuVersion version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_CSWI_MAX_COUNT(EnmuVersion version)
        {
            // Same sum as the CILO limit: XCBR plus XSWI, so 512 from V02 on and 32 before
            // it. Changing either switching-device limit changes this one too.
            return IEC61850_MODEL_LN_XCBR_MAX_COUNT(version) + IEC61850_MODEL_LN_XSWI_MAX_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_GAPC_MAX_COUNT(EnmuVersion version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        /// <summary>
        /// GGIO nodes follow the plain limit, while each node's data-object limits below stay at
        /// 32. From V02 this allows up to 256 GGIO nodes with 32 ANIN each, 8192 ANIN in total.
        /// </summary>
        public static int IEC61850_MODEL_LN_GGIO_MAX_COUNT(EnmuVersion version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_GSAL_MAX_COUNT(EnmuVersion version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }

        public static int IEC61850_MODEL_LN_IARC_MAX_COUNT(EnmuVersion version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_IHMI_MAX_COUNT(EnmuVersion version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_ITCI_MAX_COUNT(EnmuVersion version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_ITMI_MAX_COUNT(EnmuVersion version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }

        public static int IEC61850_MODEL_LN_ANCR_MAX_COUNT(EnmuVersion version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_ARCO_MAX_COUNT(EnmuVersion version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_ATCC_MAX_COUNT(EnmuVersion version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_AVCO_MAX_COUNT(EnmuVersion version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }

        /// <summary>
        /// The M and S limits delegate unchanged, including those of the four supported M types.
        /// </summary>
        public static int IEC61850_MODEL_LN_MDIF_MAX_COUNT(EnmuVersion version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_MHAI_MAX_COUNT(EnmuVersion version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_MHAN_MAX_COUNT(EnmuVersion version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_MMTR_MAX_COUNT(EnmuVersion version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_MMXN_MAX_COUNT(EnmuVersion version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_MMXU_MAX_COUNT(EnmuVersion version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_MSQI_MAX_COUNT(EnmuVersion version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_MSTA_MAX_COUNT(EnmuVersion version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_SARC_MAX_COUNT(EnmuVersion version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_SIMG_MAX_COUNT(EnmuVersion version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_SIML_MAX_COUNT(EnmuVersion version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_SPDC_MAX_COUNT(EnmuVersion version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }

        /// <summary>
        /// Both the CILO and CSWI limits are built from this limit and the XSWI limit. Changing
        /// either of these two changes both of those.
        /// </summary>
        public static int IEC61850_MODEL_LN_XCBR_MAX_COUNT(EnmuVersion version)
        {
            // XCBR takes the plain node limit. If this alone were raised to 300 for V02, the CILO
            // and CSWI limits would become 300 + 256 = 556.
            return IEC61850_MAX_LN_COUNT(version);
        }
        /// <summary>
        /// XSWI is the second addend of the CILO and CSWI sums, and its value reaches them on each
        /// call rather than through a stored copy.
        /// </summary>
        public static int IEC61850_MODEL_LN_XSWI_MAX_COUNT(EnmuVersion version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }

        /// <summary>
        /// TCTR and TVTR follow the plain limit like the unsupported types around them.
        /// </summary>
        public static int IEC61850_MODEL_LN_TCTR_MAX_COUNT(EnmuVersion version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_TVTR_MAX_COUNT(EnmuVersion version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }

        public static int IEC61850_MODEL_LN_YEFN_MAX_COUNT(EnmuVersion version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_YLTC_MAX_COUNT(EnmuVersion version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_YPSH_MAX_COUNT(EnmuVersion version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_YPTR_MAX_COUNT(EnmuVersion version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }

        /// <summary>
        /// ZAXN and ZBAT, though listed in CTypeLN_V02, get the same plain limit as every other Z
        /// type.
        /// </summary>
        public static int IEC61850_MODEL_LN_ZAXN_MAX_COUNT(EnmuVersion version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_ZBAT_MAX_COUNT(EnmuVersion version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_ZBSH_MAX_COUNT(EnmuVersion version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_ZCAB_MAX_COUNT(EnmuVersion version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_ZCAP_MAX_COUNT(EnmuVersion version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_ZCON_MAX_COUNT(EnmuVersion version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_ZGEN_MAX_COUNT(EnmuVersion version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_ZGIL_MAX_COUNT(EnmuVersion version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_ZLIN_MAX_COUNT(EnmuVersion version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_ZMOT_MAX_COUNT(EnmuVersion version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_ZREA_MAX_COUNT(EnmuVersion version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_ZRRC_MAX_COUNT(EnmuVersion version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_ZSAR_MAX_COUNT(EnmuVersion version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_ZTCF_MAX_COUNT(EnmuVersion version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }
        public static int IEC61850_MODEL_LN_ZTCR_MAX_COUNT(EnmuVersion version)
        {
            return IEC61850_MAX_LN_COUNT(version);
        }

        /// <summary>
        /// The GGIO data object limits are each 32 per node, for every version, and do not follow
        /// the logical node limit.
        /// </summary>
        public static int IEC61850_MODEL_LN_GGIO_ANIN_MAX_COUNT(EnmuVersion version)
        {
            // Each of the seven GGIO limits returns its own literal 32, so changing one, such as
            // ANIN, leaves SPCSO, DPCSO and the rest at 32.
            return 32;
        }
        public static int IEC61850_MODEL_LN_GGIO_SPCSO_MAX_COUNT(EnmuVersion version)
        {
            return 32;
        }
        public static int IEC61850_MODEL_LN_GGIO_DPCSO_MAX_COUNT(EnmuVersion version)
        {
            return 32;
        }
        public static int IEC61850_MODEL_LN_GGIO_ISCSO_MAX_COUNT(EnmuVersion version)
        {
            return 32;
        }
        public static int IEC61850_MODEL_LN_GGIO_INTIN_MAX_COUNT(EnmuVersion version)
        {
            return 32;
        }
        public static int IEC61850_MODEL_LN_GGIO_ALM_MAX_COUNT(EnmuVersion version)
        {
            return 32;
        }
        /// <summary>
        /// IND is the last of these GGIO limits, and like the others it ignores the version.
        /// </summary>
        public static int IEC61850_MODEL_LN_GGIO_IND_MAX_COUNT(EnmuVersion version)
        {
            return 32;
        }

        /// <summary>
        /// These are version-independent limits of 32 datasets, each holding up to 32 parameters.
        /// </summary>
        public static int IEC61850_MAX_DATASET(EnmuVersion version)
        {
            // Together with IEC61850_MAX_DATASET_PARAMETERS, this allows at most 32 × 32 = 1024
            // dataset parameters in all.
            return 32;
        }
        public static int IEC61850_MAX_DATASET_PARAMETERS(EnmuVersion version)
        {
            return 32;
        }
        /// <summary>
        /// The RCB and GoCB limits are both 100 for every version.
        /// </summary>
        public static int IEC61850_MAX_RCB(EnmuVersion version)
        {
            // The RCB and GoCB limits are separate literals, so raising one leaves the other at
            // 100.
            return 100;
        }
        public static int IEC61850_MAX_GoCB(EnmuVersion version)
        {
            return 100;
        }
        /// <summary>
        /// Has the same value as max_heap_length. The two are separate, so a change to either one
        /// must be copied to the other.
        /// </summary>
        public static int IEC61850_MAX_HEAP(EnmuVersion version)
        {
            // 10240 is returned as int while max_heap_length is a short. The value fits both, but
            // a value above 32767 would fit only here.
            return 10240;
        }

        #endregion

        /// <summary>
        /// LN type codes of the model heap (TIec61850ModelCDC_NodeLN.LN_Type). The parser writes
        /// (byte)LogicalNode.LnType, so each code is the LogicalNodeType value of its LN.
        /// </summary>
        public enum CTypeLN_V02 : byte
        {
            /// <summary>
            /// The codes are bytes, so each must lie from 0 to 255. They rise in declaration order
            /// with gaps. Casting a byte that names no member, such as 3, gives an unnamed
            /// CTypeLN_V02 value without error, and Enum.IsDefined tells the two cases apart.
            /// </summary>
            LPHD = 1,
            LLN0 = 2,
            /// <summary>
            /// PTOC and PTRC have codes 19 and 22. This nested enum is reached from outside as
            /// EnmuConstants.CTypeLN_V02.
            /// </summary>
            PTOC = 19,
            PTRC = 22,
            RBRF = 35,
            /// <summary>
            /// CILO (43) and CSWI (45) are two apart, so the codes are not consecutive in general.
            /// </summary>
            CILO = 43,
            CSWI = 45,
            GGIO = 47,
            /// <summary>
            /// MMTR to MSQI take the consecutive codes 60 to 63.
            /// </summary>
            MMTR = 60,
            MMXN = 61,
            MMXU = 62,
            MSQI = 63,
            /// <summary>
            /// XCBR and XSWI hold 69 and 70, and they are the two types whose limits are summed to
            /// give the CILO and CSWI limits.
            /// </summary>
            XCBR = 69,
            XSWI = 70,
            TCTR = 71,
            TVTR = 72,
            /// <summary>
            /// ZAXN and ZBAT are the only members of this enum whose SUPPORT methods return false.
            /// </summary>
            ZAXN = 77,
            ZBAT = 78,
        }


    }
}
