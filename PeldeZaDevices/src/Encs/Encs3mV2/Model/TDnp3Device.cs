/*
 * Data-contract model with two DNP3 addressing blocks, DI and AI; the empty constructor leaves
 * both null.
 */
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encs.Encs3mV2.Model
{
    [DataContract]
    public class TDnp3Device
    {
        #region Encs3mV2 Properties
        [DataMember]
        public TDnp3_adressing DI { get; set; }

        [DataMember]
        public TDnp3_adressing AI { get; set; }
        #endregion

        #region Constructor
        public TDnp3Device()
        {
        }
        #endregion
    }
}
