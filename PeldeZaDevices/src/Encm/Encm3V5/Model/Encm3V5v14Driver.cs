/*
 * Driver for version V14, derived from the V13 driver, which raises the configuration length from
 * 691176 to 760468; V15 and V16 keep that value. It swaps in V14 classes for the serializer,
 * parser, default setting, checker and report. The initializer is still Encm3V5v06Initializer.
 */
namespace PeldeZa.Devices.Encm.Encm3V5.Model;

public class Encm3V5v14Driver : Encm3V5v13Driver
{
    public override Encm3V5Version Version => Encm3V5Version.V14;
    
    #region ConfigurationLength

    /// <inheritdoc />
    public override int ConfigurationLength => 760468;

    #endregion

    #region Methods
    
    public override Encm3V5BinarySerializer CreateSettingsSerializer()
    {
        return new Encm3V5v14Serializer();
    }

    public override Encm3V5Parser CreateSettingsParser()
    {
        return new Encm3V5v14Parser();
    }

    public override Encm3V5DefaultSetting CreateDefaultSetting()
    {
        return new Encm3V5v14DefaultSetting();
    }

    public override Encm3V5Checker CreateSettingsChecker()
    {
        return new Encm3V5v14Checker();
    }

    public override Encm3V5Report CreateSettingsReport()
    {
        return new Encm3V5v14Report();
    }

    #endregion
}
