/*
 * Device information that appends a last-write error code to the device's extra text and adds
 * nothing while that code is zero.
 */
using System.Runtime.Serialization;
using PeldeZa.Devices.Common;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Enkm.EnkmV2
{
    [DataContract]
    public class EncmV2Information : DeviceInformation
    {
        public uint ErrorCode
        {
            get;
            set;
        }

        /// <summary>
        /// An ErrorCode of 5 gives "(&lt;localized label&gt; - 5)", and zero gives an empty string.
        /// </summary>
        public override string GetAdditionInformation()
        {
            if (ErrorCode != 0)
            {
                return string.Format("({0} - {1})", Localization.LastWriteErrorCode, this.ErrorCode);
            }

            return string.Empty;
        }
    }
}
