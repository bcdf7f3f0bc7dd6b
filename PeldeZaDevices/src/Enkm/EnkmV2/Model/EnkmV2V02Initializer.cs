using Connection;
using System;
using System.Collections.Generic;
using Belvovex.Common;
using System.Runtime.Serialization.Json;
using System.Windows.Controls;

namespace PeldeZa.Devices.Enkm.EnkmV2.Model
{
    /// <summary>
    /// V02 adds nothing to the base initialization and yields the same empty model.
    /// </summary>
    public class EnkmV2V02Initializer : EnkmV2Initializer
    {
        protected virtual EnkmV2Version Version => EnkmV2Version.V02;

        /// <summary>
        /// An empty configuration of this version: every section present, no polled devices,
        /// groups, channels or modem answers, commands and messages, all values zero. The
        /// serializer pads the fixed-size tables, so the image has the version's full length.
        /// </summary>
        public override EnkmV2Model Init()
        {
            base.Init();
            _model.deviceInfo = new DeviceInfo(new DeviceVersion(25, 2, 0, (uint)Version), new DeviceDate(DateTime.Now));
            _model.csd_gprs = new Tcsd_gprs();
            _model.BaudRate485 = new List<uint>();
            _model.Ping = new TPing { PING_adr = new IpAddress2() };
            _model.programming_Wismo = new Tprogramming_Wismo { command_doing = new List<byte>(new byte[32]) };
            _model.Answers = new List<TAnswer>();
            _model.Commands = new List<TCommand>();
            _model.Messages = new List<TMessage>();
            _model.MyIP_Eth = new IpAddress2();
            _model.time_refresh = new Ttime_refresh();
            _model.port_devices = new List<Theading_device>();
            _model.group_descriptors = new List<Tgroup_descriptor>();
            _model.head_chanels = new List<Thead_chanel>();
            _model.groups = new List<Tgroup>();
            _model.transmit_elements = new List<Tadj_tx_element>();
            return _model;
        }
    }
}
