/*
 * Builds the default contents of an Encs3mV2Model through a chain of versioned initializer
 * classes, where each class overrides only the steps that differ for its version. The V14 InitList
 * fixes the order of the steps, and V15 replaces the TU steps with separate ON and OFF tables.
 * Every step writes into the shared protected _model field without checking it for null, so _model
 * must hold a model before InitList runs. Primary tables get defaults such as identity SP
 * mappings, while the reserve tables get placeholder entries with local address 0 and address
 * 0xFFFF.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace PeldeZa.Devices.Encs.Encs3mV2.Model
{
    public class Encs3mV2Initializer
    {
        /// <summary>
        /// V5 takes the numeric value of Encs3mV2_ver_5, and Last is an alias for V5, so V5 is the
        /// newest subtype listed.
        /// </summary>
        public enum Encs3mSubType
        {
            V5 = Encs3mV2Version.Encs3mV2_ver_5,

            Last = V5
        }

        /// <summary>
        /// Shared target of every Init step; none of the steps shown checks it for null before use.
        /// </summary>
        protected Encs3mV2Model _model;

        /// <summary>
        /// Returns a new empty model without storing it in _model.
        /// </summary>
        public virtual Encs3mV2Model Init()
        {
            return new Encs3mV2Model();
        }
    }

    /// <summary>
    /// V11 to V13 add nothing and inherit all their behaviour from V10.
    /// </summary>
    public class Encs3mV2V11Initializer : Encs3mV2V10Initializer
    {
    }

    public class Encs3mV2V12Initializer : Encs3mV2V11Initializer
    {
    }

    public class Encs3mV2V13Initializer : Encs3mV2V12Initializer
    {
    }

    public class Encs3mV2V14Initializer : Encs3mV2V13Initializer
    {
        /// <summary>
        /// The steps run in a fixed order. InitReserveAddressing creates convert_adress_table anew,
        /// which discards anything an earlier step put in that table.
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

        public virtual void InitAddressingSp()
        {
            // Creates max_SP_parameters (256) entries that map each index to itself, so entry 5
            // has lokal_adr 5 and adress_TU 5. The UInt16 casts cannot overflow because the index
            // stays below 256.
            _model.convert_table_SP = new Tconvert_table_SP();
            _model.convert_table_SP.convert_adress_SP = new ObservableCollection<Tconvert_adress_SP>();
            for (int index = 0; index < Encs3mV2Constants.max_SP_parameters; ++index)
            {
                Tconvert_adress_SP tconvert_SP = new Tconvert_adress_SP();
                tconvert_SP.lokal_adr = (UInt16)index;
                tconvert_SP.adress_TU = (UInt16)index;

                _model.convert_table_SP.convert_adress_SP.Add(tconvert_SP);
            }
        }

        public virtual void InitReserveAddressingSP()
        {
            // The null check lets this method run on its own. When InitReserveAddressing calls it,
            // the table already exists and is kept.
            if (_model.convert_adress_table == null)
            { _model.convert_adress_table = new Tconvert_adress_table(); }

            _model.convert_adress_table.reserv_convert_adress_SP = new Tconvert_table_SP();
            _model.convert_adress_table.reserv_convert_adress_SP.convert_adress_SP = new ObservableCollection<Tconvert_adress_SP>();
            for (int index = 0; index < Encs3mV2Constants.max_SP_parameters; ++index)
            {
                Tconvert_adress_SP tconvert = new Tconvert_adress_SP();
                // Reserve SP entries start with local address 0 and address 0xFFFF, unlike the
                // identity mapping of the primary SP table.
                tconvert.lokal_adr = 0;
                tconvert.adress_TU = 0xFFFF;
                _model.convert_adress_table.reserv_convert_adress_SP.convert_adress_SP.Add(tconvert);
            }
        }

        public override void InitReserveAddressing()
        {
            // Replaces any existing address table, so the TU and SP reserve calls further down
            // must come after this line to land in the new table.
            _model.convert_adress_table = new Tconvert_adress_table();

            _model.convert_adress_table.reserv_adress_TC = new List<UInt16>();
            _model.convert_adress_table.reserv_adress_TI = new List<UInt16>();
            _model.convert_adress_table.reserv_adress_TC_opr = new List<UInt16>();
            // The reserve TC list gets 4096 zeros and the reserve TI list 8192 zeros, while the
            // reserve TC_opr list gets 1024 entries of 0xFFFF.
            for (int index = 0; index < Encs3mV2Constants.max_TC_parameters; ++index)
                _model.convert_adress_table.reserv_adress_TC.Add(0);
            for (int index = 0; index < Encs3mV2Constants.max_TI_parameters; ++index)
                _model.convert_adress_table.reserv_adress_TI.Add(0);
            for (int index = 0; index < Encs3mV2Constants.max_TC_opr_parameters; ++index)
                _model.convert_adress_table.reserv_adress_TC_opr.Add(0xFFFF);

            // Both calls find convert_adress_table already set, so their null checks keep the
            // table built above.
            InitReserveAddressingTu();
            InitReserveAddressingSP();
        }
    }

    public class Encs3mV2V15Initializer : Encs3mV2V14Initializer
    {
        /// <summary>
        /// V15 replaces the single TU table with two tables, ON and OFF, each filled with
        /// max_TU_parameters (2048) default entries.
        /// </summary>
        public override void InitAddressingTu()
        {
            _model.convert_table_TU_ON = new Tconvert_table_TU_V2();
            _model.convert_table_TU_ON.convert_adress_TU = new ObservableCollection<Tconvert_adress_TU_V2>();

            _model.convert_table_TU_OFF = new Tconvert_table_TU_V2();
            _model.convert_table_TU_OFF.convert_adress_TU = new ObservableCollection<Tconvert_adress_TU_V2>();

            for (int index = 0; index < Encs3mV2Constants.max_TU_parameters; ++index)
            {
                _model.convert_table_TU_ON.convert_adress_TU.Add(new Tconvert_adress_TU_V2());
                _model.convert_table_TU_OFF.convert_adress_TU.Add(new Tconvert_adress_TU_V2());
            }
        }

        public override void InitReserveAddressingTu()
        {
            if (_model.convert_adress_table == null)
            { _model.convert_adress_table = new Tconvert_adress_table(); }

            _model.convert_adress_table.reserv_convert_adress_TU_ON = new Tconvert_table_TU_V2();
            _model.convert_adress_table.reserv_convert_adress_TU_ON.convert_adress_TU = new ObservableCollection<Tconvert_adress_TU_V2>();
            _model.convert_adress_table.reserv_convert_adress_TU_OFF = new Tconvert_table_TU_V2();
            _model.convert_adress_table.reserv_convert_adress_TU_OFF.convert_adress_TU = new ObservableCollection<Tconvert_adress_TU_V2>();

            for (int i = 0; i < Encs3mV2Constants.max_TU_parameters; i++)
            {
                // A fresh object is created for each list, so the ON and OFF reserve entries never
                // share an instance; reusing one object would make an edit to one list show up in
                // the other.
                Tconvert_adress_TU_V2 convert = new Tconvert_adress_TU_V2();
                convert.lokal_adr = 0;
                convert.time = 0;
                convert.adress_TU = 0xFFFF;
                _model.convert_adress_table.reserv_convert_adress_TU_ON.convert_adress_TU.Add(convert);
                convert = new Tconvert_adress_TU_V2();
                convert.lokal_adr = 0;
                convert.time = 0;
                convert.adress_TU = 0xFFFF;
                _model.convert_adress_table.reserv_convert_adress_TU_OFF.convert_adress_TU.Add(convert);
            }
        }
    }

    public class Encs3mV2V16Initializer : Encs3mV2V15Initializer
    {
    }
}
