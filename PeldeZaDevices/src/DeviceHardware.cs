/*
 * Base class for each device family's hardware description. The KnownType list lets the
 * data-contract serializer round-trip the listed subclasses through a property typed as
 * DeviceHardware.
 */
using System.Runtime.Serialization;
using PeldeZa.Devices.Bkv;
using PeldeZa.Devices.Encm.Encm3V5;
using PeldeZa.Devices.Encs.Encs3m;
using PeldeZa.Devices.Encs.Encs3mV2;
using EnsCommon;

namespace PeldeZa.Devices
{
    [KnownType(typeof(BkvHardware))]
    [KnownType(typeof(Encm3V5Hardware))]
    [KnownType(typeof(Encs3mHardware))]
    [KnownType(typeof(Encs3mV2Hardware))]
    [DataContract]
    public class DeviceHardware: NotifyPropertyChanged
    {
        #region ValueConverter

        /// <summary>
        /// Does nothing here, and GetValue returns an empty array; families override both to decode
        /// and encode their raw bytes.
        /// </summary>
        public virtual void Parse(byte[] hardware)
        { }

        public virtual byte[] GetValue()
        {
            return new byte[0];
        }
        #endregion
    }


}
