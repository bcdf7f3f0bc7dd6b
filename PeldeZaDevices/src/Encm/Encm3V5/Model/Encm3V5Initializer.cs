/*
 * Fills an Encm3V5Model with default configuration, one revision per subclass, from v02 up to v06,
 * where each subclass derives from the previous revision. A subclass changes only the steps it
 * overrides and inherits the rest. The v02 InitList runs all steps in a fixed order, and virtual
 * dispatch sends each call to the most derived override. For example, a v03 or later initializer
 * builds ON/OFF TU tables where earlier logic would not. Every step writes through the shared
 * _model field. Inside InitReserveAddressing, the reserve TU and SP tables are attached only after
 * convert_adress_table has been recreated.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace PeldeZa.Devices.Encm.Encm3V5.Model
{
    public class Encm3V5Initializer
    {
        /// <summary>
        /// Model that every Init step writes into; it must reference a model before any step runs,
        /// since none of the steps shown check it for null.
        /// </summary>
        protected Encm3V5Model _model;
        public enum Encm3V5SubType:int
        {
            V1=1,
            /// <summary>
            /// Last aliases the highest defined subtype, so it currently equals V1, which is 1.
            /// </summary>
            Last=V1
        }

        /// <summary>
        /// The base returns null; a populated model has to come from an override.
        /// </summary>
        public virtual Encm3V5Model Init()
        {
            return null;
        }
    }
    public class Encm3V5v03Initializer : Encm3V5v02Initializer 
    {
        /// <summary>
        /// Replaces any earlier TU tables with separate ON and OFF tables, each holding 2048
        /// default-constructed entries.
        /// </summary>
        public override void InitAddressingTu()
        {
            _model.convert_table_TU_ON = new Tconvert_table_TU_V2();
            _model.convert_table_TU_ON.convert_adress_TU = new List<Tconvert_adress_TU_V2>();
            _model.convert_table_TU_OFF = new Tconvert_table_TU_V2();
            _model.convert_table_TU_OFF.convert_adress_TU = new List<Tconvert_adress_TU_V2>();

            for (int i=0;i<2048;i++)
            {
                _model.convert_table_TU_ON.convert_adress_TU.Add(new Tconvert_adress_TU_V2());
                _model.convert_table_TU_OFF.convert_adress_TU.Add(new Tconvert_adress_TU_V2());
            }
        }

        public override void InitReserveAddressingTu()
        {
            // The container is created only when it is missing. This lets the method run on its
            // own, or after InitReserveAddressing, without discarding the TC and TI reserve lists
            // already placed in it.
            if (_model.convert_adress_table == null)
            {
                _model.convert_adress_table = new Tconvert_adress_table();
            }
            
            _model.convert_adress_table.reserv_convert_adress_TU_ON = new Tconvert_table_TU_V2();
            _model.convert_adress_table.reserv_convert_adress_TU_ON.convert_adress_TU = new List<Tconvert_adress_TU_V2>();
            _model.convert_adress_table.reserv_convert_adress_TU_OFF = new Tconvert_table_TU_V2();
            _model.convert_adress_table.reserv_convert_adress_TU_OFF.convert_adress_TU = new List<Tconvert_adress_TU_V2>();

            for (int i = 0; i < 2048; i++)
            {
                // Unlike InitAddressingTu, each reserve entry is set explicitly: local address 0,
                // time 0 and TU address 0xFFFF.
                Tconvert_adress_TU_V2 tTU = new Tconvert_adress_TU_V2();
                tTU.lokal_adr=0;
                tTU.time = 0;
                tTU.adress_TU = 0xFFFF;
                _model.convert_adress_table.reserv_convert_adress_TU_ON.convert_adress_TU.Add(tTU);
                // A new object is made for the OFF list so the ON and OFF lists never share an
                // entry.
                tTU = new Tconvert_adress_TU_V2();
                tTU.lokal_adr = 0;
                tTU.time = 0;
                tTU.adress_TU = 0xFFFF;
                _model.convert_adress_table.reserv_convert_adress_TU_OFF.convert_adress_TU.Add(tTU);
            }
        }
    }
    public class Encm3V5v02Initializer : Encm3V5v01Initializer
    {
        /// <summary>
        /// The order matters. InitReserveAddressing replaces convert_adress_table, so it must come
        /// before any step that expects that table to persist, and InitAddressingTu resolves to the
        /// v03 override on v03 and later initializers.
        /// </summary>
        public override void InitList()
        {
            InitInfo();
            InitMyIP();
            InitGlobalEnableDisable();
            InitPassword();
            InitInfoString();
            InitEthernet();
            InitRoutingTable();
            InitGlobal104();           
            InitTuWaitRingModem();
            InitEphemeralPorts();
            InitChannels();
            InitUarts();
            InitUdpPort();
            InitCommonAskTime();
            InitDevices();
            InitTsOprosDescripter();
            InitNtp();
            InitAddressingTi();
            InitAddressingTs();
            InitAddressingTsOprosa();
            InitAddressingTu();
            InitAddressingSp();
            InitReserveAddressing();
            InitGroupTiParameters();
            InitGroupTsParameters();
            InitGroups();
            InitAvr();
            InitKoeff();
        }

        /// <summary>
        /// Builds an identity map of 256 entries: entry i gets local address i and TU address i, so
        /// entry 5 maps 5 to 5. Any earlier SP table is replaced.
        /// </summary>
        public virtual void InitAddressingSp()
        {
            _model.convert_table_SP = new Tconvert_table_SP();
            _model.convert_table_SP.convert_adress_SP = new ObservableCollection<Tconvert_adress_SP>();
            for (int i = 0; i < 256; i++)
            {
                Tconvert_adress_SP tc = new Tconvert_adress_SP();
                tc.lokal_adr = (ushort)i;
                tc.adress_TU = (ushort)i;
                _model.convert_table_SP.convert_adress_SP.Add(tc);
            }
        }

        /// <summary>
        /// Reserve SP entries start at local address 0 and TU address 0xffff, unlike the identity
        /// map built by InitAddressingSp.
        /// </summary>
        public virtual void InitReserveAddressingSP()
        {
            if (_model.convert_adress_table == null)
            {
                _model.convert_adress_table = new Tconvert_adress_table();
            }
            _model.convert_adress_table.reserv_convert_adress_SP = new Tconvert_table_SP();
            _model.convert_adress_table.reserv_convert_adress_SP.convert_adress_SP = new ObservableCollection<Tconvert_adress_SP>();
            for (int i = 0; i < 256; i++)
            {
                Tconvert_adress_SP tsp = new Tconvert_adress_SP();
                tsp.lokal_adr = 0;
                tsp.adress_TU = 0xffff;               
                _model.convert_adress_table.reserv_convert_adress_SP.convert_adress_SP.Add(tsp);
            }
        }

        public override void InitReserveAddressing()
        {          
            // The whole table object is replaced unconditionally, so any reserve data that was on
            // the model is discarded here.
            _model.convert_adress_table = new Tconvert_adress_table();
            _model.convert_adress_table.reserv_adress_TC = new List<ushort>();
            _model.convert_adress_table.reserv_adress_TI = new List<ushort>();
            _model.convert_adress_table.reserv_adress_TC_opr = new List<ushort>();
            
            // Sizes are fixed: 4096 TC entries and 8192 TI entries, both zero, then 1024 TC_opr
            // entries set to 0xffff.
            for (int i=0;i<4096;i++)
            {
                _model.convert_adress_table.reserv_adress_TC.Add(0);
            }
            for (int i = 0; i < 8192; i++)
            {
                _model.convert_adress_table.reserv_adress_TI.Add(0);
            }
            for (int i = 0; i < 1024; i++)
            {
                _model.convert_adress_table.reserv_adress_TC_opr.Add(0xffff);
            }
            
            // These run after the table exists, so their null checks pass and they attach the TU
            // and SP reserve tables to this same instance.
            InitReserveAddressingTu();
            InitReserveAddressingSP();
        }
    }

    public class Encm3V5v06Initializer:Encm3V5v05Initializer
    {
        /// <summary>
        /// Replaces EnableDisable with a new instance and assigns only these five flags. Every
        /// other field keeps whatever value the new instance starts with.
        /// </summary>
        public override void InitGlobalEnableDisable()
        {
            _model.EnableDisable = new TGlobalEnableDisable();
            _model.EnableDisable.select_GPS_104 = 0;
            _model.EnableDisable.IP_ENABLE_DHCP1 = 1;
            _model.EnableDisable.IP_ENABLE_NBNS1 = 1;
            _model.EnableDisable.IP_DEFAULT_NAME1 = 1;
            _model.EnableDisable.ENABLE_Synh_ENLZ = 1;
            
        }

    }
    public class Encm3V5v05Initializer: Encm3V5v04Initializer
    {

    }
    public class Encm3V5v04Initializer: Encm3V5v03Initializer
    {

    }
}
