/*
 * Driver for version V06, built on Encm3V5v05Driver, with a configuration length of 170656. It
 * supplies V06 classes for the initializer, serializer, parser, default setting, checker and
 * report.
 */
namespace PeldeZa.Devices.Encm.Encm3V5.Model;

/// <summary>
/// There is no CreateErrorCodeTranslator override here, so that component comes from
/// Encm3V5v05Driver.
/// </summary>
public class Encm3V5v06Driver : Encm3V5v05Driver
{
    public override Encm3V5Version Version => Encm3V5Version.V06;

    #region ConfigurationLength

    /// <inheritdoc />
    public override int ConfigurationLength => 170656;

    #endregion

    #region Methods
    
    /// <summary>
    /// No later driver overrides this, so Encm3V5v07Driver through Encm3V5v16Driver all return
    /// Encm3V5v06Initializer.
    /// </summary>
    public override Encm3V5Initializer CreateSettingsInitializer()
    {
        return new Encm3V5v06Initializer();
    }
    
    #region Serializer
    
    public override Encm3V5BinarySerializer CreateSettingsSerializer()
    {
        return new Encm3V5v06Serializer();
    }

    #endregion

    #region Parser

    public override Encm3V5Parser CreateSettingsParser()
    {
        return new Encm3V5v06Parser();
    }

    #endregion

    #region Default setting

    public override Encm3V5DefaultSetting CreateDefaultSetting()
    {
        return new Encm3V5v06DefaultSetting();
    }

    #endregion

    #region Checker

    public override Encm3V5Checker CreateSettingsChecker()
    {
        return new Encm3V5v06Checker();
    }

    #endregion

    #region Report

    public override Encm3V5Report CreateSettingsReport()
    {
        return new Encm3V5v06Report();
    }

    #endregion

    #endregion
}
