/*
 * Driver for version V11, built on the V10 driver, with the configuration length held at 691176.
 * It provides V11 classes for the serializer, parser, default setting, checker and report. It
 * inherits the other factories, so the initializer is still Encm3V5v06Initializer and the
 * error-code translator is unchanged.
 */
namespace PeldeZa.Devices.Encm.Encm3V5.Model;

public class Encm3V5v11Driver : Encm3V5v10Driver
{
    public override Encm3V5Version Version => Encm3V5Version.V11;

    #region ConfigurationLength

    /// <inheritdoc />
    public override int ConfigurationLength => 691176;

    #endregion

    #region Methods

    public override Encm3V5BinarySerializer CreateSettingsSerializer()
    {
        return new Encm3V5v11Serializer();
    }

    public override Encm3V5Parser CreateSettingsParser()
    {
        return new Encm3V5v11Parser();
    }

    public override Encm3V5DefaultSetting CreateDefaultSetting()
    {
        return new Encm3V5v11DefaultSetting();
    }

    public override Encm3V5Checker CreateSettingsChecker()
    {
        return new Encm3V5v11Checker();
    }

    public override Encm3V5Report CreateSettingsReport()
    {
        return new Encm3V5v11Report();
    }

    #endregion
}
