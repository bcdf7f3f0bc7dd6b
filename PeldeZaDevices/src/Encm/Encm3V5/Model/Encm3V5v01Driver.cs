/*
 * Ties version V01 of the Encm3V5 family to its own set of components: each Create method builds a
 * new initializer, serializer, parser, default setting, checker, error-code translator or report,
 * so every call hands back an object the caller owns alone. The configuration length is 144412.
 * Encm3V5v02Driver derives from this class and overrides each of these factories.
 */
namespace PeldeZa.Devices.Encm.Encm3V5.Model;

public class Encm3V5v01Driver : Encm3V5Driver
{
    /// <summary>
    /// Every derived driver shown overrides this, so V01 is reported only by an instance of this
    /// exact class.
    /// </summary>
    public override Encm3V5Version Version => Encm3V5Version.V01;

    #region ConfigurationLength

    /// <inheritdoc />
    public override int ConfigurationLength => 144412;

    #endregion

    #region Methods

    #region Initializer

    public override Encm3V5Initializer CreateSettingsInitializer()
    {
        return new Encm3V5v01Initializer();
    }
    
    #endregion

    #region Serializer
    
    public override Encm3V5BinarySerializer CreateSettingsSerializer()
    {
        return new Encm3V5v01Serializer();
    }

    #endregion

    #region Parser

    public override Encm3V5Parser CreateSettingsParser()
    {
        return new Encm3V5v01Parser();
    }

    #endregion

    #region Default setting

    public override Encm3V5DefaultSetting CreateDefaultSetting()
    {
        return new Encm3V5v01DefaultSetting();
    }

    #endregion

    #region Checker

    public override Encm3V5Checker CreateSettingsChecker()
    {
        return new Encm3V5v01Checker();
    }

    #endregion

    #region ErrorTranslator

    public override Encm3V5ErrorCodeTranslator CreateErrorCodeTranslator()
    {
        return new Encm3V5v01ErrorCodeTranslator();
    }

    #endregion

    #region Report

    public override Encm3V5Report CreateSettingsReport()
    {
        // The report is the only component here that is not named for a version; Encm3V5v02Driver
        // swaps it for StandardDeviceReport.
        return new BaseDeviceReport();
    }
    
    #endregion

    #endregion

    
}
