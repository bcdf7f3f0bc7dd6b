/*
 * Factory for version V02. It reports the version and its configuration length, and it creates the
 * V02 initializer, serializer, parser, default setting, checker and report objects.
 * EnkmV2V03Driver derives from it and overrides each of these members.
 */
using Connection;
using Belvovex.Common;
using System.Runtime.Serialization.Json;
using System.Windows.Controls;

namespace PeldeZa.Devices.Enkm.EnkmV2.Model
{
    public class EnkmV2V02Driver : EnkmV2Driver
    {
        public override EnkmV2Version Version { get { return EnkmV2Version.V02; } }
        /// <summary>
        /// Expected byte length of a configuration image for V02; EnkmV2V03Driver returns the same
        /// number.
        /// </summary>
        public override int ConfigurationLength { get { return 15356; } }
        /// <summary>
        /// Each Create method returns a new object on every call, so callers never share state such
        /// as an initializer's _model.
        /// </summary>
        public override EnkmV2Initializer CreateSettingsInitializer() { return new EnkmV2V02Initializer(); }
        public override EnkmV2BinarySerializer CreateSettingsSerializer() { return new EnkmV2V02Serializer(); }
        public override EnkmV2Parser CreateSettingsParser() { return new EnkmV2V02Parser(); }
        public override EnkmV2DefaultSetting CreateDefaultSetting() { return new EnkmV2V02DefaultSetting(); }
        public override EnkmV2Checker CreateSettingsChecker() { return new EnkmV2V02Checker(); }
        public override EnkmV2Report CreateSettingsReport() { return new EnkmV2V02Report(); }
    }
}
