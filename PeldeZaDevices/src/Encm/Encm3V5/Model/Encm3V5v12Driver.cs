/*
 * Driver for version V12, derived from the V11 driver, with a configuration length of 691176.
 * Encm3V5v13Driver inherits this length because it doesn't override it. V12 classes are used for
 * the serializer, parser, default setting, checker and report. The initializer stays
 * Encm3V5v06Initializer.
 */
namespace PeldeZa.Devices.Encm.Encm3V5.Model;

public class Encm3V5v12Driver : Encm3V5v11Driver
{
    public override Encm3V5Version Version => Encm3V5Version.V12;

    #region ConfigurationLength

    /// <inheritdoc />
    public override int ConfigurationLength => 691176;

    #endregion

    #region Methods

    public override Encm3V5BinarySerializer CreateSettingsSerializer()
    {
        return new Encm3V5v12Serializer();
    }

    public override Encm3V5Parser CreateSettingsParser()
    {
        return new Encm3V5v12Parser();
    }

    public override Encm3V5DefaultSetting CreateDefaultSetting()
    {
        return new Encm3V5v12DefaultSetting();
    }

    public override Encm3V5Checker CreateSettingsChecker()
    {
        return new Encm3V5v12Checker();
    }

    public override Encm3V5Report CreateSettingsReport()
    {
        return new Encm3V5v12Report();
    }

    #endregion

}
