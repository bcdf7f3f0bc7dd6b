/*
 * Wraps the list of address pools used for DNP3 DI and AI addressing; address_pools stays null
 * until assigned, since the constructor sets nothing.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using PeldeZa.Devices.Encs.Encs3mV2.ViewModel;

namespace PeldeZa.Devices.Encs.Encs3mV2.Model
{
    [DataContract]
    public class TDnp3_adressing
    {
        #region Encs3mV2 Properties
        [DataMember]
        public List<TDnp3_address_pool> address_pools { get; set; }
        #endregion

        #region Constructors
        public TDnp3_adressing()
        {
        }
        #endregion
    }
}
