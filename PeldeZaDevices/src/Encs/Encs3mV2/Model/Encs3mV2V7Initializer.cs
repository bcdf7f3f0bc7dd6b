using System.Collections.ObjectModel;
using System.Collections.Generic;
using System;

namespace PeldeZa.Devices.Encs.Encs3mV2.Model
{
    public class Encs3mV2V7Initializer : Encs3mV2V6Initializer
    {
        public enum Encs3mV2V7SubType : int
        {
            V0 = 0,
            Last = V0,
        }

        /// <summary>
        /// Calls InitInfo first and InitAvr last; V8 repeats this whole list instead of calling it,
        /// so a step added here must also be added there.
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
            InitReserveAddressing();
            InitGroupTiParameters();
            InitGroupTsParameters();
            InitGroups();
            InitAvr();
        }

        /// <summary>
        /// The date comes from DateTime.Now, so each call stamps the current local time while the
        /// version stays fixed.
        /// </summary>
        public override void InitInfo()
        {
            _model.deviceInfo = new DeviceInfo(new DeviceVersion(3, 11, 0, 7), new DeviceDate(DateTime.Now));
            _model.deviceInformation = new DeviceInformation(new DeviceVersion(3, 11, 0, 7));
        }

        /// <summary>
        /// Works when called on its own: it creates convert_adress_table only if it is missing,
        /// then always replaces reserv_convert_adress_TU with 2048 entries, each with lokal_adr 0
        /// and adress_TU 0xFFFF.
        /// </summary>
        public virtual void InitReserveAddressingTu()
        {
            if (_model.convert_adress_table == null)
            {
                _model.convert_adress_table = new Tconvert_adress_table();
            }
            _model.convert_adress_table.reserv_convert_adress_TU = new Tconvert_table_TU();
            _model.convert_adress_table.reserv_convert_adress_TU.convert_adress_TU = new ObservableCollection<Tconvert_adress_TU>();
            const int countTuMaxV4 = 2048;
            for (int k = 0; k < countTuMaxV4; k++)
            {
                Tconvert_adress_TU tconvert_adress_TU = new Tconvert_adress_TU();
                tconvert_adress_TU.lokal_adr = 0;
                tconvert_adress_TU.adress_TU = 0xFFFF;
                _model.convert_adress_table.reserv_convert_adress_TU.convert_adress_TU.Add(tconvert_adress_TU);
            }
        }

        public virtual void InitReserveAddressing()
        {
            // Replaces any existing table outright, so whatever was stored in convert_adress_table
            // before this call is dropped.
            _model.convert_adress_table = new Tconvert_adress_table();
            _model.convert_adress_table.reserv_adress_TC = new List<ushort>();
            _model.convert_adress_table.reserv_adress_TI = new List<ushort>();
            _model.convert_adress_table.reserv_adress_TC_opr = new List<ushort>();
            for (int i = 0; i < Encs3mV2Constants.max_TC_parameters; i++)
            {
                _model.convert_adress_table.reserv_adress_TC.Add(0);
            }
            for (int i = 0; i < Encs3mV2Constants.max_TI_parameters; i++)
            {
                _model.convert_adress_table.reserv_adress_TI.Add(0);
            }
            // TC and TI reserve entries start at 0, but TC operation entries start at 0xffff.
            for (int i = 0; i < Encs3mV2Constants.max_TC_opr_parameters; i++)
            {
                _model.convert_adress_table.reserv_adress_TC_opr.Add(0xffff);
            }

            // Must come after the table is created above, so the TU reserve is added to this new
            // table instead of a separate one.
            InitReserveAddressingTu();
        }
    }
}
