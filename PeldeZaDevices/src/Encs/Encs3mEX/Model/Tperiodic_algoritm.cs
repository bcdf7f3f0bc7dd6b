using System.Collections.Generic;
using System.Runtime.Serialization;
using PeldeZa.Extensions;

namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    /// <summary>
    /// Periodic transmit setting: a period and the mask of what it applies to.
    /// </summary>
    [DataContract]
    public class Tperiodic_algoritm
    {
        /// <summary>Эпизодически через 0 - 655 с п.п. ~47 суток для каждой группы иногда/always циклически (независимо от компрессии (моргание))</summary>
        [DataMember]
        public ushort time_transmit { get; set; } = 0; //as periodic, and byte in control bit (as well) 

        /// <summary>up to 301 blocks x 32 bit маска значимости с бита  byte.ToList()</summary>
        [DataMember]
        public List<byte> mask { get; set; } //up to 301 blocks x 32 bit     //don't add in gabrarite region!!!!
    }

}
