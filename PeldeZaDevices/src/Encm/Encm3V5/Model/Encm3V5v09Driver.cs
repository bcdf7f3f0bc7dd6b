/*
 * Driver for version V09, derived from the V08 driver, with the configuration length still 691176.
 * It swaps in V09 classes for the serializer, parser, default setting, checker and report. The
 * initializer and error-code translator are inherited: the initializer is still
 * Encm3V5v06Initializer.
 */
namespace PeldeZa.Devices.Encm.Encm3V5.Model;

public class Encm3V5v09Driver : Encm3V5v08Driver
{
    public override Encm3V5Version Version => Encm3V5Version.V09;
    #region ConfigurationLength

    /// <inheritdoc />
    public override int ConfigurationLength => 691176;

    #endregion

    #region Methods

    public override Encm3V5BinarySerializer CreateSettingsSerializer()
    {
        return new Encm3V5v09Serializer();
    }

    public override Encm3V5Parser CreateSettingsParser()
    {
        return new Encm3V5v09Parser();
    }

    public override Encm3V5DefaultSetting CreateDefaultSetting()
    {
        return new Encm3V5v09DefaultSetting();
    }

    public override Encm3V5Checker CreateSettingsChecker()
    {
        return new Encm3V5v09Checker();
    }

    public override Encm3V5Report CreateSettingsReport()
    {
        return new Encm3V5v09Report();
    }

    #endregion

}
