/*
 * Extends the V7 initializer with per-TI coefficient storage and reports version 3.11.0.8.
 * InitList repeats the V7 sequence step for step and adds InitKoeff at the end. InitKoeff rebuilds
 * the index and coefficient lists on _model.
 */
using System.Collections.Generic;
using System;

namespace PeldeZa.Devices.Encs.Encs3mV2.Model
{
    public class Encs3mV2V8Initializer : Encs3mV2V7Initializer
    {
        public enum Encs3mV2V8SubType : int
        {
            V0 = 0,
            Last = V0,
        }

        /// <summary>
        /// Same order as V7's InitList; InitKoeff runs last, after all addressing and group steps.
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
            InitKoeff();
        }

        /// <summary>
        /// Same as V7's InitInfo except that the last version number is 8.
        /// </summary>
        public override void InitInfo()
        {
            _model.deviceInfo = new DeviceInfo(new DeviceVersion(3, 11, 0, 8), new DeviceDate(DateTime.Now));
            _model.deviceInformation = new DeviceInformation(new DeviceVersion(3, 11, 0, 8));
        }

        /// <summary>
        /// Koeff starts with no entries, while each of the max_TI_parameters TI slots gets index
        /// byte 255. Both lists are rebuilt on every call.
        /// </summary>
        public virtual void InitKoeff()
        {
            _model.indexKoeff_TI_parameters = new List<byte>();
            _model.Koeff = new List<float>();
            for (int i = 0; i < Encs3mV2Constants.max_TI_parameters; i++)
            {
                _model.indexKoeff_TI_parameters.Add(255);
            }
        }
    }
}
