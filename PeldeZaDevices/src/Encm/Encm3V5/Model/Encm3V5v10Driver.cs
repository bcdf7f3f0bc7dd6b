/*
 * Driver for version V10, derived from the V09 driver, with a configuration length of 691176. Five
 * factories, serializer, parser, default setting, checker and report, return new V10 objects. The
 * initializer and error-code translator pass through unchanged from the V09 chain, so the
 * initializer remains Encm3V5v06Initializer.
 */
namespace PeldeZa.Devices.Encm.Encm3V5.Model;

public class Encm3V5v10Driver : Encm3V5v09Driver
{
    public override Encm3V5Version Version => Encm3V5Version.V10;

    #region ConfigurationLength

    /// <inheritdoc />
    public override int ConfigurationLength => 691176;

    #endregion

    #region Methods

    public override Encm3V5BinarySerializer CreateSettingsSerializer()
    {
        return new Encm3V5v10Serializer();
    }

    public override Encm3V5Parser CreateSettingsParser()
    {
        return new Encm3V5v10Parser();
    }

    public override Encm3V5DefaultSetting CreateDefaultSetting()
    {
        return new Encm3V5v10DefaultSetting();
    }

    public override Encm3V5Checker CreateSettingsChecker()
    {
        return new Encm3V5v10Checker();
    }

    public override Encm3V5Report CreateSettingsReport()
    {
        return new Encm3V5v10Report();
    }

    #endregion
}
