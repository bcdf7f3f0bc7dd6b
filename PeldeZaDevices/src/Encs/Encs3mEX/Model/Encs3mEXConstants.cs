/*
 * Gathers the fixed limits, sizes and feature switches of the Encs3mEX device model into one
 * static class. Fixed values are const fields. Values that vary by firmware are expression-bodied
 * methods that compare an Encs3mEXVersion with thresholds and return the first branch that
 * matches. Several methods are built from others: deviceInternalPort from port_number and
 * Num_Ethernet, IEC61850_MAX_Clients from max_support_device, and the per-node instance limits
 * from IEC61850_MAX_LN_COUNT, with CILO and CSWI adding the XCBR and XSWI limits. The methods keep
 * no state between calls, so they can be called in any order.
 */
using System;

namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    public static class Encs3mEXConstants
    {
        #region external_specification

        /// <summary>
        /// The fields in this region are const, so the C# compiler copies their values into every
        /// assembly that uses them at build time. After changing one, rebuild the callers, or they
        /// keep the old value. A Byte constant cannot exceed 255.
        /// </summary>
        public const Byte XR_uart_number = 8;
        public const Byte channelRS485_number = 8;
        public const Byte channelRS232_number = 2;
        public const Byte virtual_port = 4;
        public const Byte real_port = 10;
        public const Byte usb_port = 1;
        public const Byte Eth_port = 4;
        public const Byte IP_count = 16;
        public const Byte password_maxLength = 31;
        /// <summary>
        /// Declared UInt16 rather than Byte because 256 is one past the largest Byte value, 255,
        /// and would not compile as a Byte constant.
        /// </summary>
        public const UInt16 length_of_info = 256;
        public const byte nb_name_lan_maxLength = 16;             //длина UTF-8 имени для LAN адаптера
        public const byte channel_number = 16;                    //см max_Channel_In_OK() в ks_conf.c
        public const byte NUM_NAT_record = 4;                     //количество записей NAT-таблицы
        /// <summary>
        /// Holds the same value, 16, as channel_number but is declared on its own, so editing one
        /// leaves the other unchanged.
        /// </summary>
        public const byte portChannelStartIndex = 16;             //количество внешних параметров

        #endregion

        #region internal_implementation

        /// <summary>
        /// These limits are short (Int16), whose range ends at 32767. max_TI_parameters, at 8192,
        /// is the largest of them. A constant above 32767 would be rejected at compile time.
        /// </summary>
        public const short max_TI_parameters = 8192;
        public const short max_TC_parameters = 4096;
        public const short max_TC_opr_parameters = 1024;
        public const short max_TU_parameters = 2048;
        public const short max_SP_parameters = 256;	    //максимум количество входных коэффициентов
        public const short max_Goose_TC_parameters = 64;	//максимум гусевых сигналов к отправке
        public const short max_Goose_TI_parameters = 64;	//максимум гусевых сигналов в прием

        /// <summary>
        /// A separate length limit from password_maxLength (31); neither value is derived from the
        /// other.
        /// </summary>
        public const Byte password_for_cet_max = 8;		//длина пароля для конфигуратора PeldeZa
        //количество точек, можно проверить через count_valueTC_Goose(), count_valueTI_Goose()
        public const Byte maxTC_for_device = 64;	    //максимум можно отправить сигналов 
        /// <summary>
        /// Both per-device point limits are 64, the same as max_Goose_TC_parameters and
        /// max_Goose_TI_parameters, but each is its own constant and must be edited on its own.
        /// </summary>
        public const Byte maxTI_for_device = 64;	    //максимум можно прием сигналов	
                                                        //количество логик, можно проверить через get_Menu_Item_Count()
        public const Byte max_select_TC_for_device = 2;	//максимум логик ТУ
        public const Byte max_select_TI_for_device = 2; //максимум логик ТС

        public const Byte maximum_group = 128;

        //в случае если количество точек отличается, нужно нудно умножить на счетчики
        public const Byte adaptive_group_algoritm = 2;
        public const Byte periodic_group_algoritm = 2;
        /// <summary>
        /// Both descriptor string limits are 16, the same as nb_name_lan_maxLength; again these are
        /// three independent constants.
        /// </summary>
        public const Byte string_group_descriptor_max_length = 16;
        public const Byte string_device_descriptor_max_length = 16;
        /// <summary>
        /// Declared int, unlike its Byte neighbours, because 256 does not fit in a Byte.
        /// IEC61850_MAX_LN_COUNT returns this value for versions that pass its v36_180720 test but
        /// not its v72_190528_kl02_DCB test. Changing it therefore also changes every per-node
        /// instance limit derived from that method for those versions.
        /// </summary>
        public const int koeffCount = 256;
        public const byte MaxExternalDI = 64;

        /// <summary>
        /// Input counts per device type, one TI and one TS value each. A zero means that type has
        /// no points of that kind; Ms1201 has zero of both. Enmv_TiCount is written 00, which C#
        /// reads as decimal 0 because the language has no octal literals.
        /// </summary>
        public const byte Ied101_TiCount        = 64;
        public const byte Ied101_TsCount        = 64;
        public const byte Ipc3_TiCount          = 22;
        public const byte Ipc3_TsCount          = 8;
        public const byte Ipc17_TiCount         = 22;
        public const byte Ipc17_TsCount         = 8;
        public const byte Ms1202_TiCount        = 0;
        public const byte Ms1202_TsCount        = 8;
        public const byte Mercury_TiCount       = 19;
        public const byte Mercury_TsCount       = 0;
        public const byte Set_TiCount           = 19;
        public const byte Set_TsCount           = 0;
        public const byte Aet_TiCount           = 27;
        public const byte Aet_TsCount           = 0;
        public const byte Ms1220_TiCount        = 1;
        public const byte Ms1220_TsCount        = 0;
        public const byte Ms1218_TiCount        = 4;
        public const byte Ms1218_TsCount        = 0;
        public const byte Ms1210_TiCount        = 1;
        public const byte Ms1210_TsCount        = 0;
        public const byte Ms1201_TiCount        = 0;
        public const byte Ms1201_TsCount        = 0;
        public const byte Enip_TiCount          = 35;
        public const byte Enip_TsCount          = 8;
        public const byte Enmv_TiCount          = 00;
        public const byte Enmv_TsCount          = 24;
        public const byte ModbusIed_TiCount     = 64;
        public const byte ModbusIed_TsCount     = 64;

        /// <summary>
        /// Adding each pair gives the total signals of one logic: 0 + 3 = 3 for type 14 and 3 + 6 =
        /// 9 for type 15.
        /// </summary>
        public const Byte type14_parametersNumber_TI = 0;  //количество входных сигналов в логике в общем потоке
        public const Byte type14_parametersNumber_TC = 3;  //количество выходных сигналов в логике в общем потоке

        public const Byte type15_parametersNumber_TI = 3;  //количество входных сигналов в логике в общем потоке
        public const Byte type15_parametersNumber_TC = 6;  //количество выходных сигналов в логике в общем потоке


        /// <summary>
        /// Tests the higher threshold first. A version at or above v101_tz01_190906_s05 gets 18;
        /// otherwise one at or above v64_190311 gets 14; any other gets 13. The (byte) casts give
        /// each branch the return type, since the literals are int. On an enum, &gt;= compares the
        /// underlying numbers, so the result follows the numeric order in Encs3mEXVersion, not how
        /// the names read.
        /// </summary>
        public static byte DeviceTcpPortStartIndex(Encs3mEXVersion version) => version >= Encs3mEXVersion.v101_tz01_190906_s05 ? (byte)18 : version >= Encs3mEXVersion.v64_190311 ? (byte)14 : (byte)13;

        #endregion
               

        #region platform dependent
        
        /// <summary>
        /// Uses the same threshold as uart_number and as the first branch of
        /// DeviceTcpPortStartIndex: at or above v101_tz01_190906_s05 it is 14, otherwise 10.
        /// </summary>
        public static int port_number(Encs3mEXVersion version) => version >= Encs3mEXVersion.v101_tz01_190906_s05 ? 14 : 10;
        /// <summary>
        /// For every version this is one more than port_number: 15 against 14, or 11 against 10.
        /// </summary>
        public static int uart_number(Encs3mEXVersion version) => version >= Encs3mEXVersion.v101_tz01_190906_s05 ? 15 : 11;
        /// <summary>
        /// Has its own threshold, v59_180613, separate from port_number's. The adapter count (3, or
        /// 2 below it) can therefore change at a different version than the port count.
        /// </summary>
        public static int Num_Ethernet(Encs3mEXVersion version) => version >= Encs3mEXVersion.v59_180613? 3 : 2;      // количество самостоятельных LAN
        /// <summary>
        /// Computed as ports plus two per Ethernet adapter plus one. With port_number 14 and
        /// Num_Ethernet 3 it is 14 + 3 * 2 + 1 = 21; with 10 and 2 it is 10 + 4 + 1 = 15; with 10
        /// and 3 it is 17. Changing either method it calls moves this value too.
        /// </summary>
        public static int deviceInternalPort(Encs3mEXVersion version) => port_number(version) + (Num_Ethernet(version) * 2) + 1;

        /// <summary>
        /// Returns 240 whatever the version. IEC61850_MAX_Clients forwards here, so the client
        /// limit changes whenever this one does.
        /// </summary>
        public static int max_support_device(Encs3mEXVersion version) => 
             240;
        /// <summary>
        /// A chain of conditionals read left to right: the first threshold the version reaches
        /// decides the result, and later tests are not evaluated. The results are 36, 35, 34, 33,
        /// 29, 28, 27, else 24. For example, a version below v101_tz01_190906_s05_2_gb_93_ but at
        /// or above v101_tz01_190906_s05_2_gb_95_ yields 35. Because &gt;= compares underlying enum
        /// numbers, whether a branch can be reached depends on the numeric order of these members.
        /// A new threshold must be placed to match that order.
        /// </summary>
        public static int max_support_type(Encs3mEXVersion version) => version >= Encs3mEXVersion.v101_tz01_190906_s05_2_gb_93_ ? 36 : version >= Encs3mEXVersion.v101_tz01_190906_s05_2_gb_95_ ? 35 : version >= Encs3mEXVersion.v101_tz01_190906_s05_2_gb_98_ ? 34 : version >= Encs3mEXVersion.v88_tz_05_p27_ ? 33 :version >= Encs3mEXVersion.v64_190311_gb_s04jz0118_f06_2019__00_s01 ? 29 : version >= Encs3mEXVersion.v61_s01_190305_s01 ? 28 : version >= Encs3mEXVersion.v29_S01_180507_s01 ? 27 : 24;	       //количество поддерживаемых типов устройств


        /// <summary>
        /// Returns 3 for every version; the parameter does not affect the result.
        /// </summary>
        public static byte group_channel_TI_count(Encs3mEXVersion version) => 3;

        //описание заголовка 108 байт
        public static int TGroup_descriptor_length(Encs3mEXVersion version) => version < Encs3mEXVersion.v100_eure_190815 ? 108 : 116;       // длина описания группы
        /// <summary>
        /// Computed in int and cast to UInt16: 10 * 1024 = 10240 before v72_190528_kl02_DCB and 32
        /// * 1024 = 32768 from it on, both under the UInt16 ceiling of 65535. The test is &lt;, so
        /// v72_190528_kl02_DCB itself gets the larger size. Because the operands are constants, a
        /// product above 65535, such as 64 * 1024, would be a compile error on this cast rather
        /// than a silent wrap.
        /// </summary>
        public static UInt16 max_heap_length(Encs3mEXVersion version) => version < Encs3mEXVersion.v72_190528_kl02_DCB ? (UInt16)(10 * 1024) : (UInt16)(32 * 1024);       //наследственный в ks_conf.с

        #endregion

        #region IEC61850_PROTOCOL

        /// <summary>
        /// Unlike the const fields above, this field, IEC61850_MAX_OBJ_REFERENCE and
        /// IEC61850_OSI_OBJECT_IDENTIFIER_MAX_LENGTH are ordinary static int fields. Callers read
        /// them at run time rather than compiling in a copy, and any code can reassign them, after
        /// which every reader sees the new value.
        /// </summary>
        public static int IEC61850_MAX_IDENTIFIER = 64;  //Number of characters is limited to 64
        /** Number of characters in object / object reference string until first dictionary representation */
        public static int IEC61850_MAX_OBJ_REFERENCE = 129;


        /// <summary>
        /// Returns 16 for every version.
        /// </summary>
        public static int IEC61850_MAX_LD_COUNT(Encs3mEXVersion version) => 16;
				
		// количество сущестующих LN в модели в основном тех, что не меняются
        // также максимальное количество RCB, количество который можно добавить регистрами
        public static int IEC61850_MAX_LN_COUNT(Encs3mEXVersion version) => version >= Encs3mEXVersion.v72_190528_kl02_DCB ? 128 :
            version >= Encs3mEXVersion.v36_180720 ? koeffCount : 16;

        /// <summary>
        /// Uses the same two thresholds, in the same order, as IEC61850_MAX_DATASET_PARAMETERS. At
        /// or above v72_190528_kl02_DCB it is 64 datasets, with a parameter limit of 128.
        /// Otherwise, at or above v93_97_005_150623, it is 100 with a limit of 100. Any other
        /// version gets 32 and 32.
        /// </summary>
        public static int IEC61850_MAX_DATASET(Encs3mEXVersion version) => version >= Encs3mEXVersion.v72_190528_kl02_DCB ? 64 : version >= Encs3mEXVersion.v93_97_005_150623 ? 100 : 32;
        public static int IEC61850_MAX_DATASET_PARAMETERS(Encs3mEXVersion version) => version >= Encs3mEXVersion.v72_190528_kl02_DCB ? 128 : version >= Encs3mEXVersion.v93_97_005_150623 ? 100 : 32;
        /// <summary>
        /// Only the v72_190528_kl02_DCB threshold matters for RCB and GoCB. At or above it the
        /// limits are 64 and 32; any version below gets 100 for both.
        /// </summary>
        public static int IEC61850_MAX_RCB(Encs3mEXVersion version) => version >= Encs3mEXVersion.v72_190528_kl02_DCB ? 64 : 100;
        public static int IEC61850_MAX_GoCB(Encs3mEXVersion version) => version >= Encs3mEXVersion.v72_190528_kl02_DCB ? 32 : 100;

        /// <summary>
        /// No separate client limit is kept; the value is whatever max_support_device returns for
        /// the version.
        /// </summary>
        public static int IEC61850_MAX_Clients(Encs3mEXVersion version) => max_support_device(version);
        /// <summary>
        /// The comment gives the unit as kilobytes. The values are 65536 from v88_tz_05_p27_150_
        /// (after V17), 51200 from v38_180730, and 10240 below that. Unlike max_heap_length, the result is an
        /// int, so it is not limited to 16 bits.
        /// </summary>
        public static int IEC61850_MAX_HEAP(Encs3mEXVersion version) => version >= Encs3mEXVersion.v88_tz_05_p27_150_ ? (1024 * 64) :
            version >= Encs3mEXVersion.v38_180730 ? 1024 * 50 : 1024 * 10; // в кб
        /// <summary>
        /// 500 * 1000 = 500000, a decimal product, unlike the 1024-based sizes of
        /// IEC61850_MAX_HEAP; the version is ignored.
        /// </summary>
        public static int IEC61850_MODEL_HEAP_COUNT(Encs3mEXVersion version) => 500 * 1000;

        // дополнительные размеры для узлов высоких и точных измеряний
        public static int IEC61850_MODEL_CDC_CSD_MAX_POINTS(Encs3mEXVersion version) => 1;
        /// <summary>
        /// These three and IEC61850_MODEL_CDC_CSD_MAX_POINTS each return 1 for every version.
        /// </summary>
        public static int IEC61850_MODEL_CDC_HDEL_MAX_HARMONIC(Encs3mEXVersion version) => 1;
        public static int IEC61850_MODEL_CDC_HMV_MAX_HARMONIC(Encs3mEXVersion version) => 1;
        public static int IEC61850_MODEL_CDC_HWYE_MAX_HARMONIC(Encs3mEXVersion version) => 1;



        /* Описание LLN0 узлов */
        public static bool IEC61850_MODEL_LN_SUPPORT_LPHD(Encs3mEXVersion version) => true;
        /// <summary>
        /// Each support flag in this section returns a fixed bool and ignores the version. Besides
        /// LPHD and LLN0, true is returned only for PTOC, PTRC, RBRF, CILO, CSWI, GGIO, MMTR, MMXN,
        /// MMXU, MSQI, XCBR, XSWI, TCTR, TVTR, ZAXN and ZBAT, 18 nodes in all; every other flag is
        /// false.
        /// </summary>
        public static bool IEC61850_MODEL_LN_SUPPORT_LLN0(Encs3mEXVersion version) => true;

        /* Поддержка описания PROTECTION */
        public static bool IEC61850_MODEL_LN_SUPPORT_PDIF(Encs3mEXVersion version) => false;
        public static bool IEC61850_MODEL_LN_SUPPORT_PDIR(Encs3mEXVersion version) => false;
        public static bool IEC61850_MODEL_LN_SUPPORT_PDIS(Encs3mEXVersion version) => false;
        public static bool IEC61850_MODEL_LN_SUPPORT_PDOP(Encs3mEXVersion version) => false;
        public static bool IEC61850_MODEL_LN_SUPPORT_PDUP(Encs3mEXVersion version) => false;
        public static bool IEC61850_MODEL_LN_SUPPORT_PFRC(Encs3mEXVersion version) => false;
        public static bool IEC61850_MODEL_LN_SUPPORT_PHAR(Encs3mEXVersion version) => false;
        public static bool IEC61850_MODEL_LN_SUPPORT_PHIZ(Encs3mEXVersion version) => false;
        public static bool IEC61850_MODEL_LN_SUPPORT_PIOC(Encs3mEXVersion version) => false;
        public static bool IEC61850_MODEL_LN_SUPPORT_PMRI(Encs3mEXVersion version) => false;
        public static bool IEC61850_MODEL_LN_SUPPORT_PMSS(Encs3mEXVersion version) => false;
        public static bool IEC61850_MODEL_LN_SUPPORT_POPF(Encs3mEXVersion version) => false;
        public static bool IEC61850_MODEL_LN_SUPPORT_PPAM(Encs3mEXVersion version) => false;
        public static bool IEC61850_MODEL_LN_SUPPORT_PSCH(Encs3mEXVersion version) => false;
        public static bool IEC61850_MODEL_LN_SUPPORT_PSDE(Encs3mEXVersion version) => false;
        public static bool IEC61850_MODEL_LN_SUPPORT_PTEF(Encs3mEXVersion version) => false;
        /// <summary>
        /// One of the two protection nodes that report true, the other being PTRC; every other flag
        /// in this protection group is false.
        /// </summary>
        public static bool IEC61850_MODEL_LN_SUPPORT_PTOC(Encs3mEXVersion version) => true;
        public static bool IEC61850_MODEL_LN_SUPPORT_PTOF(Encs3mEXVersion version) => false;
        public static bool IEC61850_MODEL_LN_SUPPORT_PTOV(Encs3mEXVersion version) => false;
        public static bool IEC61850_MODEL_LN_SUPPORT_PTRC(Encs3mEXVersion version) => true;
        public static bool IEC61850_MODEL_LN_SUPPORT_PTTR(Encs3mEXVersion version) => false;
        public static bool IEC61850_MODEL_LN_SUPPORT_PTUC(Encs3mEXVersion version) => false;
        public static bool IEC61850_MODEL_LN_SUPPORT_PTUV(Encs3mEXVersion version) => false;
        public static bool IEC61850_MODEL_LN_SUPPORT_PUPF(Encs3mEXVersion version) => false;
        public static bool IEC61850_MODEL_LN_SUPPORT_PTUF(Encs3mEXVersion version) => false;
        public static bool IEC61850_MODEL_LN_SUPPORT_PVOC(Encs3mEXVersion version) => false;
        public static bool IEC61850_MODEL_LN_SUPPORT_PVPH(Encs3mEXVersion version) => false;
        public static bool IEC61850_MODEL_LN_SUPPORT_PZSU(Encs3mEXVersion version) => false;
        /* Поддержка описания RECLOSER */
        public static bool IEC61850_MODEL_LN_SUPPORT_RDRE(Encs3mEXVersion version) => false;
        public static bool IEC61850_MODEL_LN_SUPPORT_RADR(Encs3mEXVersion version) => false;
        public static bool IEC61850_MODEL_LN_SUPPORT_RBDR(Encs3mEXVersion version) => false;
        public static bool IEC61850_MODEL_LN_SUPPORT_RDRS(Encs3mEXVersion version) => false;
        /// <summary>
        /// The only node in the recloser group that reports true.
        /// </summary>
        public static bool IEC61850_MODEL_LN_SUPPORT_RBRF(Encs3mEXVersion version) => true;
        public static bool IEC61850_MODEL_LN_SUPPORT_RDIR(Encs3mEXVersion version) => false;
        public static bool IEC61850_MODEL_LN_SUPPORT_RFLO(Encs3mEXVersion version) => false;
        public static bool IEC61850_MODEL_LN_SUPPORT_RPSB(Encs3mEXVersion version) => false;
        public static bool IEC61850_MODEL_LN_SUPPORT_RREC(Encs3mEXVersion version) => false;
        public static bool IEC61850_MODEL_LN_SUPPORT_RSYN(Encs3mEXVersion version) => false;
        /* Поддержка описания CONTROL */
        public static bool IEC61850_MODEL_LN_SUPPORT_CALH(Encs3mEXVersion version) => false;
        public static bool IEC61850_MODEL_LN_SUPPORT_CCGR(Encs3mEXVersion version) => false;
        /// <summary>
        /// CILO and CSWI are the two control nodes that report true. Their instance limits further
        /// down come from the XCBR and XSWI limits, not straight from IEC61850_MAX_LN_COUNT.
        /// </summary>
        public static bool IEC61850_MODEL_LN_SUPPORT_CILO(Encs3mEXVersion version) => true;
        public static bool IEC61850_MODEL_LN_SUPPORT_CPOW(Encs3mEXVersion version) => false;
        public static bool IEC61850_MODEL_LN_SUPPORT_CSWI(Encs3mEXVersion version) => true;
        /* Поддержка описания GENERIC */
        public static bool IEC61850_MODEL_LN_SUPPORT_GAPC(Encs3mEXVersion version) => false;
        /// <summary>
        /// The only generic node that reports true. It is also the only node with a separate
        /// per-data-object limit, IEC61850_MODEL_LN_GGIO_DO_MAX_COUNT.
        /// </summary>
        public static bool IEC61850_MODEL_LN_SUPPORT_GGIO(Encs3mEXVersion version) => true;
        public static bool IEC61850_MODEL_LN_SUPPORT_GSAL(Encs3mEXVersion version) => false;
        /* Поддержка описания INTERFACING и ARCHIVING */
        public static bool IEC61850_MODEL_LN_SUPPORT_IARC(Encs3mEXVersion version) => false;
        /// <summary>
        /// Every node in this interfacing and archiving group, ANCR to AVCO included, reports
        /// false.
        /// </summary>
        public static bool IEC61850_MODEL_LN_SUPPORT_IHMI(Encs3mEXVersion version) => false;
        public static bool IEC61850_MODEL_LN_SUPPORT_ITCI(Encs3mEXVersion version) => false;
        public static bool IEC61850_MODEL_LN_SUPPORT_ITMI(Encs3mEXVersion version) => false;
        public static bool IEC61850_MODEL_LN_SUPPORT_ANCR(Encs3mEXVersion version) => false;
        public static bool IEC61850_MODEL_LN_SUPPORT_ARCO(Encs3mEXVersion version) => false;
        public static bool IEC61850_MODEL_LN_SUPPORT_ATCC(Encs3mEXVersion version) => false;
        public static bool IEC61850_MODEL_LN_SUPPORT_AVCO(Encs3mEXVersion version) => false;
        /* Поддержка описания METERING AND MEASUREMENT */
        public static bool IEC61850_MODEL_LN_SUPPORT_MDIF(Encs3mEXVersion version) => false;
        public static bool IEC61850_MODEL_LN_SUPPORT_MHAI(Encs3mEXVersion version) => false;
        public static bool IEC61850_MODEL_LN_SUPPORT_MHAN(Encs3mEXVersion version) => false;
        /// <summary>
        /// Four of the eight metering nodes report true: MMTR, MMXN, MMXU and MSQI; MDIF, MHAI,
        /// MHAN and MSTA are false.
        /// </summary>
        public static bool IEC61850_MODEL_LN_SUPPORT_MMTR(Encs3mEXVersion version) => true;
        public static bool IEC61850_MODEL_LN_SUPPORT_MMXN(Encs3mEXVersion version) => true;
        public static bool IEC61850_MODEL_LN_SUPPORT_MMXU(Encs3mEXVersion version) => true;
        public static bool IEC61850_MODEL_LN_SUPPORT_MSQI(Encs3mEXVersion version) => true;
        public static bool IEC61850_MODEL_LN_SUPPORT_MSTA(Encs3mEXVersion version) => false;
        /* Поддержка описания SENSORS and ACCURACY */
        public static bool IEC61850_MODEL_LN_SUPPORT_SARC(Encs3mEXVersion version) => false;
        public static bool IEC61850_MODEL_LN_SUPPORT_SIMG(Encs3mEXVersion version) => false;
        public static bool IEC61850_MODEL_LN_SUPPORT_SIML(Encs3mEXVersion version) => false;
        public static bool IEC61850_MODEL_LN_SUPPORT_SPDC(Encs3mEXVersion version) => false;
        /* Поддержка описания SWITCHGEAR */
        public static bool IEC61850_MODEL_LN_SUPPORT_XCBR(Encs3mEXVersion version) => true;
        public static bool IEC61850_MODEL_LN_SUPPORT_XSWI(Encs3mEXVersion version) => true;
        /* Поддержка описания INSTRUMENT TRANSFORMER */
        public static bool IEC61850_MODEL_LN_SUPPORT_TCTR(Encs3mEXVersion version) => true;
        public static bool IEC61850_MODEL_LN_SUPPORT_TVTR(Encs3mEXVersion version) => true;

        /* Поддержка описания POWER TRANSFORMERS - EXTENSIONS FOR CONDITION MONITORING */
        public static bool IEC61850_MODEL_LN_SUPPORT_YEFN(Encs3mEXVersion version) => false;
        /// <summary>
        /// Every node in this power transformer group reports false.
        /// </summary>
        public static bool IEC61850_MODEL_LN_SUPPORT_YLTC(Encs3mEXVersion version) => false;
        public static bool IEC61850_MODEL_LN_SUPPORT_YPSH(Encs3mEXVersion version) => false;
        public static bool IEC61850_MODEL_LN_SUPPORT_YPTR(Encs3mEXVersion version) => false;
        /* Поддержка описания EQUIPMENT */
        public static bool IEC61850_MODEL_LN_SUPPORT_ZAXN(Encs3mEXVersion version) => true;
        /// <summary>
        /// ZAXN and ZBAT are the only equipment nodes that report true.
        /// </summary>
        public static bool IEC61850_MODEL_LN_SUPPORT_ZBAT(Encs3mEXVersion version) => true;
        public static bool IEC61850_MODEL_LN_SUPPORT_ZBSH(Encs3mEXVersion version) => false;
        public static bool IEC61850_MODEL_LN_SUPPORT_ZCAB(Encs3mEXVersion version) => false;
        public static bool IEC61850_MODEL_LN_SUPPORT_ZCAP(Encs3mEXVersion version) => false;
        public static bool IEC61850_MODEL_LN_SUPPORT_ZCON(Encs3mEXVersion version) => false;
        public static bool IEC61850_MODEL_LN_SUPPORT_ZGEN(Encs3mEXVersion version) => false;
        public static bool IEC61850_MODEL_LN_SUPPORT_ZGIL(Encs3mEXVersion version) => false;
        public static bool IEC61850_MODEL_LN_SUPPORT_ZLIN(Encs3mEXVersion version) => false;
        public static bool IEC61850_MODEL_LN_SUPPORT_ZMOT(Encs3mEXVersion version) => false;
        public static bool IEC61850_MODEL_LN_SUPPORT_ZREA(Encs3mEXVersion version) => false;
        public static bool IEC61850_MODEL_LN_SUPPORT_ZRRC(Encs3mEXVersion version) => false;
        public static bool IEC61850_MODEL_LN_SUPPORT_ZSAR(Encs3mEXVersion version) => false;
        public static bool IEC61850_MODEL_LN_SUPPORT_ZTCF(Encs3mEXVersion version) => false;
        public static bool IEC61850_MODEL_LN_SUPPORT_ZTCR(Encs3mEXVersion version) => false;

        /* Максимальное число экземпляров узлов LLN0 на Устройство прибор.*/
        public static int IEC61850_MODEL_LN_LPHD_MAX_COUNT(Encs3mEXVersion version) => IEC61850_MAX_LN_COUNT(version);
        /// <summary>
        /// Every _MAX_COUNT method from here to ZTCR, except CILO and CSWI, forwards to
        /// IEC61850_MAX_LN_COUNT, so all of them follow its thresholds. That gives 128 at or above
        /// v72_190528_kl02_DCB, koeffCount (256) at or above v36_180720, and 16 for any other
        /// version.
        /// </summary>
        public static int IEC61850_MODEL_LN_LLN0_MAX_COUNT(Encs3mEXVersion version) => IEC61850_MAX_LN_COUNT(version);

        /* Максимальное число экземпляров узлов в PROTECTION */
        public static int IEC61850_MODEL_LN_PDIF_MAX_COUNT(Encs3mEXVersion version) => IEC61850_MAX_LN_COUNT(version);
        /// <summary>
        /// These limits do not read the support flags above, and the flags do not read the limits.
        /// PDIR, for example, reports false yet still gets the full IEC61850_MAX_LN_COUNT limit.
        /// </summary>
        public static int IEC61850_MODEL_LN_PDIR_MAX_COUNT(Encs3mEXVersion version) => IEC61850_MAX_LN_COUNT(version);
        public static int IEC61850_MODEL_LN_PDIS_MAX_COUNT(Encs3mEXVersion version) => IEC61850_MAX_LN_COUNT(version);
        public static int IEC61850_MODEL_LN_PDOP_MAX_COUNT(Encs3mEXVersion version) => IEC61850_MAX_LN_COUNT(version);
        public static int IEC61850_MODEL_LN_PDUP_MAX_COUNT(Encs3mEXVersion version) => IEC61850_MAX_LN_COUNT(version);
        public static int IEC61850_MODEL_LN_PFRC_MAX_COUNT(Encs3mEXVersion version) => IEC61850_MAX_LN_COUNT(version);
        public static int IEC61850_MODEL_LN_PHAR_MAX_COUNT(Encs3mEXVersion version) => IEC61850_MAX_LN_COUNT(version);
        public static int IEC61850_MODEL_LN_PHIZ_MAX_COUNT(Encs3mEXVersion version) => IEC61850_MAX_LN_COUNT(version);
        public static int IEC61850_MODEL_LN_PIOC_MAX_COUNT(Encs3mEXVersion version) => IEC61850_MAX_LN_COUNT(version);
        public static int IEC61850_MODEL_LN_PMRI_MAX_COUNT(Encs3mEXVersion version) => IEC61850_MAX_LN_COUNT(version);
        public static int IEC61850_MODEL_LN_PMSS_MAX_COUNT(Encs3mEXVersion version) => IEC61850_MAX_LN_COUNT(version);
        public static int IEC61850_MODEL_LN_POPF_MAX_COUNT(Encs3mEXVersion version) => IEC61850_MAX_LN_COUNT(version);
        public static int IEC61850_MODEL_LN_PPAM_MAX_COUNT(Encs3mEXVersion version) => IEC61850_MAX_LN_COUNT(version);
        public static int IEC61850_MODEL_LN_PSCH_MAX_COUNT(Encs3mEXVersion version) => IEC61850_MAX_LN_COUNT(version);
        public static int IEC61850_MODEL_LN_PSDE_MAX_COUNT(Encs3mEXVersion version) => IEC61850_MAX_LN_COUNT(version);
        public static int IEC61850_MODEL_LN_PTEF_MAX_COUNT(Encs3mEXVersion version) => IEC61850_MAX_LN_COUNT(version);
        public static int IEC61850_MODEL_LN_PTOC_MAX_COUNT(Encs3mEXVersion version) => IEC61850_MAX_LN_COUNT(version);
        public static int IEC61850_MODEL_LN_PTOF_MAX_COUNT(Encs3mEXVersion version) => IEC61850_MAX_LN_COUNT(version);
        public static int IEC61850_MODEL_LN_PTOV_MAX_COUNT(Encs3mEXVersion version) => IEC61850_MAX_LN_COUNT(version);
        public static int IEC61850_MODEL_LN_PTRC_MAX_COUNT(Encs3mEXVersion version) => IEC61850_MAX_LN_COUNT(version);
        public static int IEC61850_MODEL_LN_PTTR_MAX_COUNT(Encs3mEXVersion version) => IEC61850_MAX_LN_COUNT(version);
        public static int IEC61850_MODEL_LN_PTUC_MAX_COUNT(Encs3mEXVersion version) => IEC61850_MAX_LN_COUNT(version);
        public static int IEC61850_MODEL_LN_PTUV_MAX_COUNT(Encs3mEXVersion version) => IEC61850_MAX_LN_COUNT(version);
        public static int IEC61850_MODEL_LN_PUPF_MAX_COUNT(Encs3mEXVersion version) => IEC61850_MAX_LN_COUNT(version);
        public static int IEC61850_MODEL_LN_PTUF_MAX_COUNT(Encs3mEXVersion version) => IEC61850_MAX_LN_COUNT(version);
        public static int IEC61850_MODEL_LN_PVOC_MAX_COUNT(Encs3mEXVersion version) => IEC61850_MAX_LN_COUNT(version);
        public static int IEC61850_MODEL_LN_PVPH_MAX_COUNT(Encs3mEXVersion version) => IEC61850_MAX_LN_COUNT(version);
        public static int IEC61850_MODEL_LN_PZSU_MAX_COUNT(Encs3mEXVersion version) => IEC61850_MAX_LN_COUNT(version);
        /* Поддержка описания RECLOSER */
        public static int IEC61850_MODEL_LN_RDRE_MAX_COUNT(Encs3mEXVersion version) => IEC61850_MAX_LN_COUNT(version);
        public static int IEC61850_MODEL_LN_RADR_MAX_COUNT(Encs3mEXVersion version) => IEC61850_MAX_LN_COUNT(version);
        public static int IEC61850_MODEL_LN_RBDR_MAX_COUNT(Encs3mEXVersion version) => IEC61850_MAX_LN_COUNT(version);
        public static int IEC61850_MODEL_LN_RDRS_MAX_COUNT(Encs3mEXVersion version) => IEC61850_MAX_LN_COUNT(version);
        public static int IEC61850_MODEL_LN_RBRF_MAX_COUNT(Encs3mEXVersion version) => IEC61850_MAX_LN_COUNT(version);
        public static int IEC61850_MODEL_LN_RDIR_MAX_COUNT(Encs3mEXVersion version) => IEC61850_MAX_LN_COUNT(version);
        public static int IEC61850_MODEL_LN_RFLO_MAX_COUNT(Encs3mEXVersion version) => IEC61850_MAX_LN_COUNT(version);
        public static int IEC61850_MODEL_LN_RPSB_MAX_COUNT(Encs3mEXVersion version) => IEC61850_MAX_LN_COUNT(version);
        public static int IEC61850_MODEL_LN_RREC_MAX_COUNT(Encs3mEXVersion version) => IEC61850_MAX_LN_COUNT(version);
        public static int IEC61850_MODEL_LN_RSYN_MAX_COUNT(Encs3mEXVersion version) => IEC61850_MAX_LN_COUNT(version);
        /* Поддержка описания CONTROL */
        public static int IEC61850_MODEL_LN_CALH_MAX_COUNT(Encs3mEXVersion version) => IEC61850_MAX_LN_COUNT(version);
        public static int IEC61850_MODEL_LN_CCGR_MAX_COUNT(Encs3mEXVersion version) => IEC61850_MAX_LN_COUNT(version);
        /// <summary>
        /// Adds the XCBR and XSWI limits, both equal to IEC61850_MAX_LN_COUNT, so the result is
        /// twice that count. That is 2 * 128 = 256 at or above v72_190528_kl02_DCB, 2 * 256 = 512
        /// at or above v36_180720, and 2 * 16 = 32 otherwise.
        /// </summary>
        public static int IEC61850_MODEL_LN_CILO_MAX_COUNT(Encs3mEXVersion version) => IEC61850_MODEL_LN_XCBR_MAX_COUNT(version) + IEC61850_MODEL_LN_XSWI_MAX_COUNT(version);
        public static int IEC61850_MODEL_LN_CPOW_MAX_COUNT(Encs3mEXVersion version) => IEC61850_MAX_LN_COUNT(version);
        /// <summary>
        /// Computed by the same sum as the CILO limit, so the two limits are equal for every
        /// version.
        /// </summary>
        public static int IEC61850_MODEL_LN_CSWI_MAX_COUNT(Encs3mEXVersion version) => IEC61850_MODEL_LN_XCBR_MAX_COUNT(version) + IEC61850_MODEL_LN_XSWI_MAX_COUNT(version);
        /* Поддержка описания GENERIC */
        public static int IEC61850_MODEL_LN_GAPC_MAX_COUNT(Encs3mEXVersion version) => IEC61850_MAX_LN_COUNT(version);
        public static int IEC61850_MODEL_LN_GGIO_MAX_COUNT(Encs3mEXVersion version) => IEC61850_MAX_LN_COUNT(version);
        public static int IEC61850_MODEL_LN_GSAL_MAX_COUNT(Encs3mEXVersion version) => IEC61850_MAX_LN_COUNT(version);
        /* Поддержка описания INTERFACING и ARCHIVING */
        public static int IEC61850_MODEL_LN_IARC_MAX_COUNT(Encs3mEXVersion version) => IEC61850_MAX_LN_COUNT(version);
        public static int IEC61850_MODEL_LN_IHMI_MAX_COUNT(Encs3mEXVersion version) => IEC61850_MAX_LN_COUNT(version);
        public static int IEC61850_MODEL_LN_ITCI_MAX_COUNT(Encs3mEXVersion version) => IEC61850_MAX_LN_COUNT(version);
        public static int IEC61850_MODEL_LN_ITMI_MAX_COUNT(Encs3mEXVersion version) => IEC61850_MAX_LN_COUNT(version);
        public static int IEC61850_MODEL_LN_ANCR_MAX_COUNT(Encs3mEXVersion version) => IEC61850_MAX_LN_COUNT(version);
        public static int IEC61850_MODEL_LN_ARCO_MAX_COUNT(Encs3mEXVersion version) => IEC61850_MAX_LN_COUNT(version);
        public static int IEC61850_MODEL_LN_ATCC_MAX_COUNT(Encs3mEXVersion version) => IEC61850_MAX_LN_COUNT(version);
        public static int IEC61850_MODEL_LN_AVCO_MAX_COUNT(Encs3mEXVersion version) => IEC61850_MAX_LN_COUNT(version);
        /* Поддержка описания METERING AND MEASUREMENT */
        public static int IEC61850_MODEL_LN_MDIF_MAX_COUNT(Encs3mEXVersion version) => IEC61850_MAX_LN_COUNT(version);
        public static int IEC61850_MODEL_LN_MHAI_MAX_COUNT(Encs3mEXVersion version) => IEC61850_MAX_LN_COUNT(version);
        public static int IEC61850_MODEL_LN_MHAN_MAX_COUNT(Encs3mEXVersion version) => IEC61850_MAX_LN_COUNT(version);
        public static int IEC61850_MODEL_LN_MMTR_MAX_COUNT(Encs3mEXVersion version) => IEC61850_MAX_LN_COUNT(version);
        public static int IEC61850_MODEL_LN_MMXN_MAX_COUNT(Encs3mEXVersion version) => IEC61850_MAX_LN_COUNT(version);
        public static int IEC61850_MODEL_LN_MMXU_MAX_COUNT(Encs3mEXVersion version) => IEC61850_MAX_LN_COUNT(version);
        public static int IEC61850_MODEL_LN_MSQI_MAX_COUNT(Encs3mEXVersion version) => IEC61850_MAX_LN_COUNT(version);
        public static int IEC61850_MODEL_LN_MSTA_MAX_COUNT(Encs3mEXVersion version) => IEC61850_MAX_LN_COUNT(version);
        /* Поддержка описания SENSORS and ACCURACY */
        public static int IEC61850_MODEL_LN_SARC_MAX_COUNT(Encs3mEXVersion version) => IEC61850_MAX_LN_COUNT(version);
        public static int IEC61850_MODEL_LN_SIMG_MAX_COUNT(Encs3mEXVersion version) => IEC61850_MAX_LN_COUNT(version);
        public static int IEC61850_MODEL_LN_SIML_MAX_COUNT(Encs3mEXVersion version) => IEC61850_MAX_LN_COUNT(version);
        public static int IEC61850_MODEL_LN_SPDC_MAX_COUNT(Encs3mEXVersion version) => IEC61850_MAX_LN_COUNT(version);
        /* Поддержка описания SWITCHGEAR */
        public static int IEC61850_MODEL_LN_XCBR_MAX_COUNT(Encs3mEXVersion version) => IEC61850_MAX_LN_COUNT(version);
        public static int IEC61850_MODEL_LN_XSWI_MAX_COUNT(Encs3mEXVersion version) => IEC61850_MAX_LN_COUNT(version);
        /* Поддержка описания INSTRUMENT TRANSFORMER */
        public static int IEC61850_MODEL_LN_TCTR_MAX_COUNT(Encs3mEXVersion version) => IEC61850_MAX_LN_COUNT(version);
        public static int IEC61850_MODEL_LN_TVTR_MAX_COUNT(Encs3mEXVersion version) => IEC61850_MAX_LN_COUNT(version);
        /* Поддержка описания POWER TRANSFORMERS - EXTENSIONS FOR CONDITION MONITORING */
        public static int IEC61850_MODEL_LN_YEFN_MAX_COUNT(Encs3mEXVersion version) => IEC61850_MAX_LN_COUNT(version);
        public static int IEC61850_MODEL_LN_YLTC_MAX_COUNT(Encs3mEXVersion version) => IEC61850_MAX_LN_COUNT(version);
        public static int IEC61850_MODEL_LN_YPSH_MAX_COUNT(Encs3mEXVersion version) => IEC61850_MAX_LN_COUNT(version);
        public static int IEC61850_MODEL_LN_YPTR_MAX_COUNT(Encs3mEXVersion version) => IEC61850_MAX_LN_COUNT(version);
        /* Поддержка описания EQUIPMENT */
        public static int IEC61850_MODEL_LN_ZAXN_MAX_COUNT(Encs3mEXVersion version) => IEC61850_MAX_LN_COUNT(version);
        public static int IEC61850_MODEL_LN_ZBAT_MAX_COUNT(Encs3mEXVersion version) => IEC61850_MAX_LN_COUNT(version);
        public static int IEC61850_MODEL_LN_ZBSH_MAX_COUNT(Encs3mEXVersion version) => IEC61850_MAX_LN_COUNT(version);
        public static int IEC61850_MODEL_LN_ZCAB_MAX_COUNT(Encs3mEXVersion version) => IEC61850_MAX_LN_COUNT(version);
        public static int IEC61850_MODEL_LN_ZCAP_MAX_COUNT(Encs3mEXVersion version) => IEC61850_MAX_LN_COUNT(version);
        public static int IEC61850_MODEL_LN_ZCON_MAX_COUNT(Encs3mEXVersion version) => IEC61850_MAX_LN_COUNT(version);
        public static int IEC61850_MODEL_LN_ZGEN_MAX_COUNT(Encs3mEXVersion version) => IEC61850_MAX_LN_COUNT(version);
        public static int IEC61850_MODEL_LN_ZGIL_MAX_COUNT(Encs3mEXVersion version) => IEC61850_MAX_LN_COUNT(version);
        public static int IEC61850_MODEL_LN_ZLIN_MAX_COUNT(Encs3mEXVersion version) => IEC61850_MAX_LN_COUNT(version);
        public static int IEC61850_MODEL_LN_ZMOT_MAX_COUNT(Encs3mEXVersion version) => IEC61850_MAX_LN_COUNT(version);
        public static int IEC61850_MODEL_LN_ZREA_MAX_COUNT(Encs3mEXVersion version) => IEC61850_MAX_LN_COUNT(version);
        public static int IEC61850_MODEL_LN_ZRRC_MAX_COUNT(Encs3mEXVersion version) => IEC61850_MAX_LN_COUNT(version);
        public static int IEC61850_MODEL_LN_ZSAR_MAX_COUNT(Encs3mEXVersion version) => IEC61850_MAX_LN_COUNT(version);
        public static int IEC61850_MODEL_LN_ZTCF_MAX_COUNT(Encs3mEXVersion version) => IEC61850_MAX_LN_COUNT(version);
        public static int IEC61850_MODEL_LN_ZTCR_MAX_COUNT(Encs3mEXVersion version) => IEC61850_MAX_LN_COUNT(version);


        /// <summary>
        /// Returns 32 regardless of the version and of the DO string. The DO argument is never
        /// read, so a null or empty name also gives 32.
        /// </summary>
        public static int IEC61850_MODEL_LN_GGIO_DO_MAX_COUNT(Encs3mEXVersion version, string DO) => 32;


        /* OSI максимальная длина в байтах, равна реальному числу*2 + 2*/
        public static int IEC61850_OSI_OBJECT_IDENTIFIER_MAX_LENGTH = 32;

        #endregion
    } 
}
