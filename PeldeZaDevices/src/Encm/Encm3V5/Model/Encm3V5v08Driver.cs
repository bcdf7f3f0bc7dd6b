/*
 * Driver for version V08 on top of the V07 driver, with the configuration length unchanged at
 * 691176. The serializer, parser, default setting, checker and report move to V08 classes. The
 * initializer remains Encm3V5v06Initializer, reached through V07, and the error-code translator
 * comes from further up the chain.
 */
namespace PeldeZa.Devices.Encm.Encm3V5.Model;

public class Encm3V5v08Driver : Encm3V5v07Driver
{
    public override Encm3V5Version Version => Encm3V5Version.V08;

    #region ConfigurationLength

    /// <inheritdoc />
    public override int ConfigurationLength => 691176;

    #endregion

    #region Methods

    public override Encm3V5BinarySerializer CreateSettingsSerializer()
    {
        return new Encm3V5v08Serializer();
    }

    public override Encm3V5Parser CreateSettingsParser()
    {
        return new Encm3V5v08Parser();
    }

    public override Encm3V5DefaultSetting CreateDefaultSetting()
    {
        return new Encm3V5v08DefaultSetting();
    }

    public override Encm3V5Checker CreateSettingsChecker()
    {
        return new Encm3V5v08Checker();
    }

    public override Encm3V5Report CreateSettingsReport()
    {
        return new Encm3V5v08Report();
    }

    #endregion

}
