using System;
using System.Collections.Generic;

namespace PeldeZa.Devices.Encs.Encs3mV2.Model
{
    /// <summary>
    /// Serializer for version 15: the sections of version 14 in the same order, in an image that
    /// the firmware makes longer (ConfigurationLength of the version's driver). The bytes after
    /// the sections are written erased (0xFF) and skipped when reading.
    /// </summary>
    public class Encs3mV2V15Serializer : Encs3mV2V14Serializer
    {
        protected override Encs3mV2Version Version => Encs3mV2Version.V15;

        /// <summary>
        /// Length of the whole image of this version.
        /// </summary>
        protected virtual int ConfigurationLength => Encs3mV2Driver.GetDriver(Version)?.ConfigurationLength ?? 0;

        public override void SerializeList()
        {
            base.SerializeList();
            PadToConfigurationLength();
        }

        protected void PadToConfigurationLength()
        {
            int length = ConfigurationLength;
            if (_bytes.Count < length)
            {
                _bytes.AddRange(new List<byte>(System.Linq.Enumerable.Repeat((byte)0xFF, length - _bytes.Count)));
            }
        }
    }

    /// <summary>
    /// Serializer for version 16: the layout of version 15.
    /// </summary>
    public class Encs3mV2V16Serializer : Encs3mV2V15Serializer
    {
        protected override Encs3mV2Version Version => Encs3mV2Version.V16;
    }

    /// <summary>
    /// Serializer for version 17: the layout of version 16.
    /// </summary>
    public class Encs3mV2V17Serializer : Encs3mV2V16Serializer
    {
        protected override Encs3mV2Version Version => Encs3mV2Version.V17;
    }
}
