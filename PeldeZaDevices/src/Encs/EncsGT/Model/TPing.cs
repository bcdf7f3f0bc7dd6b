/*
 * Holds the ping settings: six byte fields and an IpAddress2 address, serialized as one nested
 * object under EncsGTModel.Ping. EncsGTV1Initializer.InitPing fills in the defaults. Created with
 * new, every byte is zero and PING_adr is null.
 */
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;

namespace PeldeZa.Devices.Encs.EncsGT.Model
{
    [DataContract()]
    public class TPing
    {
        [DataMember()]
        public byte enable_PING
        {
            get;
            set;
        }
        [DataMember()]
        public byte ping_time
        {
            get;
            set;
        }
        [DataMember()]
        public byte ping_wait_time
        {
            get;
            set;
        }
        [DataMember()]
        public byte unanswer_ping
        {
            get;
            set;
        }
        [DataMember()]
        public byte progressive_reset
        {
            get;
            set;
        }
        [DataMember()]
        public byte reset_time
        {
            get;
            set;
        }
        [DataMember()]
        public IpAddress2 PING_adr
        {
            get;
            set;
        }
    }
}
