/*
 * Driver for version V16, the most derived class in this chain, built on the V15 driver with a
 * configuration length of 760468. Its serializer, parser, default setting, checker and report are
 * V16 classes. The initializer is still Encm3V5v06Initializer, inherited through V15.
 */
namespace PeldeZa.Devices.Encm.Encm3V5.Model;

public class Encm3V5v16Driver : Encm3V5v15Driver
{
    public override Encm3V5Version Version => Encm3V5Version.V16;
    
    #region ConfigurationLength

    /// <inheritdoc />
    public override int ConfigurationLength => 760468;

    #endregion

    #region Methods

    public override Encm3V5BinarySerializer CreateSettingsSerializer()
    {
        return new Encm3V5v16Serializer();
    }

    public override Encm3V5Parser CreateSettingsParser()
    {
        return new Encm3V5v16Parser();
    }

    public override Encm3V5DefaultSetting CreateDefaultSetting()
    {
        return new Encm3V5v16DefaultSetting();
    }

    public override Encm3V5Checker CreateSettingsChecker()
    {
        return new Encm3V5v16Checker();
    }

    public override Encm3V5Report CreateSettingsReport()
    {
        return new Encm3V5v16Report();
    }

    #endregion
}
