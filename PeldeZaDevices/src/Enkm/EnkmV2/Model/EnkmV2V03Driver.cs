/*
 * Factory for version V03, derived from the V02 driver. It reports V03 and the same configuration
 * length as V02, and it creates the V03 initializer, serializer, parser, default setting, checker
 * and report objects.
 */
using Connection;
using Belvovex.Common;
using System.Runtime.Serialization.Json;
using System.Windows.Controls;

namespace PeldeZa.Devices.Enkm.EnkmV2.Model
{
    /// <summary>
    /// All eight members are overridden, so edits to those members in EnkmV2V02Driver do not carry
    /// over to V03.
    /// </summary>
    public class EnkmV2V03Driver : EnkmV2V02Driver
    {
        public override EnkmV2Version Version { get { return EnkmV2Version.V03; } }
        public override int ConfigurationLength { get { return 15356; } }
        public override EnkmV2Initializer CreateSettingsInitializer() { return new EnkmV2V03Initializer(); }
        public override EnkmV2BinarySerializer CreateSettingsSerializer() { return new EnkmV2V03Serializer(); }
        public override EnkmV2Parser CreateSettingsParser() { return new EnkmV2V03Parser(); }
        public override EnkmV2DefaultSetting CreateDefaultSetting() { return new EnkmV2V03DefaultSetting(); }
        public override EnkmV2Checker CreateSettingsChecker() { return new EnkmV2V03Checker(); }
        public override EnkmV2Report CreateSettingsReport() { return new EnkmV2V03Report(); }
    }
}
