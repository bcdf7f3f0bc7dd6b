/*
 * Binds configuration version V28 to its 761384-byte image and to the V28 serializer, parser,
 * default settings, checker and report. Each factory creates a new object per call, and everything
 * not overridden comes from the V27 driver.
 */
namespace PeldeZa.Devices.Encs.Encs3mV2.Model;

/// <summary>
/// Subclasses such as V29 must override every factory, or they will hand out V28 objects.
/// </summary>
public class Encs3mV3V28Driver : Encs3mV3V27Driver
{
    /// <inheritdoc />
    public override Encs3mV2Version Version => Encs3mV2Version.V28;

    /// <inheritdoc />
    public override int ConfigurationLength => 761384;

    /// <inheritdoc />
    public override Encs3mV2BinarySerializer CreateSettingsSerializer()
    {
        return new Encs3mV3V28Serializer();
    }

    /// <inheritdoc />
    public override Encs3mV2Parser CreateSettingsParser()
    {
        return new Encs3mV3V28Parser();
    }

    /// <inheritdoc />
    public override Encs3mV2DefaultSetting CreateDefaultSetting()
    {
        return new Encs3mV3V28DefaultSetting();
    }

    /// <inheritdoc />
    public override Encs3mV2Checker CreateSettingsChecker()
    {
        return new Encs3mV3V28Checker();
    }

    /// <inheritdoc />
    public override Encs3mV2Report CreateSettingsReport()
    {
        return new Encs3mV3V28Report();
    }
}
