/*
 * Driver for version V02. It derives from the V01 driver but overrides every factory that driver
 * defines, so no V01 component is ever built through it. The configuration length stays at 144412,
 * matching V01. The initializer, serializer, parser, default setting, checker, error-code
 * translator and report all switch to their V02 classes.
 */
namespace PeldeZa.Devices.Encm.Encm3V5.Model;

public class Encm3V5v02Driver : Encm3V5v01Driver
{
    public override Encm3V5Version Version => Encm3V5Version.V02;

    #region ConfigurationLength

    /// <inheritdoc />
    public override int ConfigurationLength => 144412;

    #endregion

    #region Methods

    #region Initializer

    public override Encm3V5Initializer CreateSettingsInitializer()
    {
        return new Encm3V5v02Initializer();
    }

    #endregion

    #region Serializer

    public override Encm3V5BinarySerializer CreateSettingsSerializer()
    {
        return new Encm3V5v02Serializer();
    }

    #endregion

    #region Parser

    public override Encm3V5Parser CreateSettingsParser()
    {
        return new Encm3V5v02Parser();
    }

    #endregion

    #region Default setting

    public override Encm3V5DefaultSetting CreateDefaultSetting()
    {
        return new Encm3V5v02DefaultSetting();
    }

    #endregion

    #region Checker

    /// <inheritdoc />
    public override Encm3V5Checker CreateSettingsChecker()
    {
        return new Encm3V5v02Checker();
    }

    #endregion

    #region ErrorCodeTranslator

    public override Encm3V5ErrorCodeTranslator CreateErrorCodeTranslator()
    {
        // The shown chain doesn't override this again until it reaches Encm3V5v05Driver, so
        // changes here reach later versions only through that class.
        return new Encm3V5v02ErrorCodeTranslator();
    }

    #endregion

    #region Report

    public override Encm3V5Report CreateSettingsReport()
    {
        // Replaces V01's BaseDeviceReport; Encm3V5v06Driver later returns its own version-named
        // report instead.
        return new StandardDeviceReport();
    }

    #endregion

    #endregion
}
