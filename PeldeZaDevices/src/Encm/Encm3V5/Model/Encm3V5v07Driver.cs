/*
 * Driver for version V07, derived from the V06 driver, which raises the configuration length to
 * 691176; V08 through V13 keep that value. It overrides only the serializer, parser, default
 * setting, checker and report. The initializer therefore stays Encm3V5v06Initializer, and the
 * error-code translator is whatever the V06 driver inherits.
 */
namespace PeldeZa.Devices.Encm.Encm3V5.Model;

public class Encm3V5v07Driver : Encm3V5v06Driver
{
    public override Encm3V5Version Version => Encm3V5Version.V07;

    #region ConfigurationLength

    /// <inheritdoc />
    public override int ConfigurationLength => 691176;

    #endregion

    #region Methods
    
    public override Encm3V5BinarySerializer CreateSettingsSerializer()
    {
        return new Encm3V5v07Serializer();
    }

    public override Encm3V5Parser CreateSettingsParser()
    {
        return new Encm3V5v07Parser();
    }

    public override Encm3V5DefaultSetting CreateDefaultSetting()
    {
        return new Encm3V5v07DefaultSetting();
    }

    public override Encm3V5Checker CreateSettingsChecker()
    {
        return new Encm3V5v07Checker();
    }

    public override Encm3V5Report CreateSettingsReport()
    {
        return new Encm3V5v07Report();
    }

    #endregion
    
}
