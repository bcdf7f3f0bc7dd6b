/*
 * Extends the V0 initializer. InitList calls the section steps in a fixed order that includes
 * InitPing, and InitInfo stamps version (26, 1, 1, 1). Every step writes into _model, so _model
 * must be assigned before InitList runs.
 */
using System;

namespace PeldeZa.Devices.Encs.EncsGT.Model
{
    public class EncsGTV1Initializer : EncsGTV0Initializer
    {
        public override void InitList()
        {
            InitInfo();
            InitCommon();
            InitPing();
            InitCsdGprs();
            InitInfoString();
            InitAutentification();
            InitWismo();
            InitAnswers();
            InitCommands();
            InitMessages();
        }

        public override void InitInfo()
        {
            // Replaces the version and date set by the EncsGTModel constructor, taking the date
            // from the current time.
            _model.deviceInfo = new DeviceInfo(new DeviceVersion(26, 1, 1, 1), new DeviceDate(DateTime.Now));
            _model.deviceInformation = new DeviceInformation(new DeviceVersion(26, 1, 1, 1));
        }

        /// <summary>
        /// Replaces any existing Ping object, discarding earlier values, and builds the address
        /// from a fixed four-byte array wrapped in IpAddress2.
        /// </summary>
        public virtual void InitPing()
        {
            _model.Ping = new TPing();
            _model.Ping.enable_PING = 1;
            _model.Ping.ping_time = 4;
            _model.Ping.ping_wait_time = 5;
            _model.Ping.unanswer_ping = 2;
            _model.Ping.progressive_reset = 1;
            _model.Ping.reset_time = 0;
            byte[] ip_buff = new byte[] { 192, 62, 205, 235 };
            _model.Ping.PING_adr = new IpAddress2(ip_buff);
        }
    }
}
