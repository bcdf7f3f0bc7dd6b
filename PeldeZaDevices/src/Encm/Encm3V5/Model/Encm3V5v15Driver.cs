/*
 * Driver for version V15, built on the V14 driver, with the configuration length staying at
 * 760468. It returns new V15 objects for the serializer, parser, default setting, checker and
 * report. The initializer and error-code translator are inherited unchanged, so the initializer
 * remains Encm3V5v06Initializer.
 */
namespace PeldeZa.Devices.Encm.Encm3V5.Model;

public class Encm3V5v15Driver : Encm3V5v14Driver
{
    public override Encm3V5Version Version => Encm3V5Version.V15;
    
    #region ConfigurationLength

    /// <inheritdoc />
    public override int ConfigurationLength => 760468;

    #endregion

    #region Methods
    
    public override Encm3V5BinarySerializer CreateSettingsSerializer()
    {
        return new Encm3V5v15Serializer();
    }

    public override Encm3V5Parser CreateSettingsParser()
    {
        return new Encm3V5v15Parser();
    }

    public override Encm3V5DefaultSetting CreateDefaultSetting()
    {
        return new Encm3V5v15DefaultSetting();
    }

    public override Encm3V5Checker CreateSettingsChecker()
    {
        return new Encm3V5v15Checker();
    }

    public override Encm3V5Report CreateSettingsReport()
    {
        return new Encm3V5v15Report();
    }

    #endregion
}
