/*
 * Binds version V29 to a 761420-byte image, 36 bytes larger than V28, and to the V29 serializer,
 * parser, default settings, checker and report, creating a new object on every factory call.
 */
namespace PeldeZa.Devices.Encs.Encs3mV2.Model;

/// <summary>
/// Only the version, the length and the factories change; all other driver behaviour is inherited
/// from the V28 driver.
/// </summary>
public class Encs3mV3V29Driver : Encs3mV3V28Driver
{
    /// <inheritdoc />
    public override Encs3mV2Version Version => Encs3mV2Version.V29;

    /// <inheritdoc />
    public override int ConfigurationLength => 761420;

    /// <inheritdoc />
    public override Encs3mV2BinarySerializer CreateSettingsSerializer()
    {
        return new Encs3mV3V29Serializer();
    }

    /// <inheritdoc />
    public override Encs3mV2Parser CreateSettingsParser()
    {
        return new Encs3mV3V29Parser();
    }

    /// <inheritdoc />
    public override Encs3mV2DefaultSetting CreateDefaultSetting()
    {
        return new Encs3mV3V29DefaultSetting();
    }

    /// <inheritdoc />
    public override Encs3mV2Checker CreateSettingsChecker()
    {
        return new Encs3mV3V29Checker();
    }

    /// <inheritdoc />
    public override Encs3mV2Report CreateSettingsReport()
    {
        return new Encs3mV3V29Report();
    }
}
