/*
 * Runs the V02 initialization unchanged, but with V03 as the last part of DeviceVersion.
 */
using Connection;
using Belvovex.Common;
using System.Runtime.Serialization.Json;
using System.Windows.Controls;

namespace PeldeZa.Devices.Enkm.EnkmV2.Model
{
    public class EnkmV2V03Initializer : EnkmV2V02Initializer
    {
        protected override EnkmV2Version Version => EnkmV2Version.V03;
    }
}
