using Connection;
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
    }
}
