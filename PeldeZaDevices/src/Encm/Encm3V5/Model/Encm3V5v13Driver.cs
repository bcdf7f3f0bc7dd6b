/*
 * Driver for version V13, derived from the V12 driver. It overrides the serializer, parser,
 * default setting, checker and report with V13 classes.
 */
namespace PeldeZa.Devices.Encm.Encm3V5.Model;

/// <summary>
/// ConfigurationLength is not overridden, so it resolves to 691176 from Encm3V5v12Driver. The
/// initializer stays Encm3V5v06Initializer.
/// </summary>
public class Encm3V5v13Driver : Encm3V5v12Driver
{
    public override Encm3V5Version Version => Encm3V5Version.V13;

    public override Encm3V5BinarySerializer CreateSettingsSerializer()
    {
        return new Encm3V5v13Serializer();
    }

    public override Encm3V5Parser CreateSettingsParser()
    {
        return new Encm3V5v13Parser();
    }

    public override Encm3V5DefaultSetting CreateDefaultSetting()
    {
        return new Encm3V5v13DefaultSetting();
    }

    public override Encm3V5Checker CreateSettingsChecker()
    {
        return new Encm3V5v13Checker();
    }

    public override Encm3V5Report CreateSettingsReport()
    {
        return new Encm3V5v13Report();
    }
}
