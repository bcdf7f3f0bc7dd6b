namespace PeldeZa.Devices.Enmu.Model
{
    /// <summary>
    /// Version 6: the V05 byte layout (no serializer of its own) with its own parser, defaults,
    /// checker and report.
    /// </summary>
    public class EnmuV06Driver : EnmuV05Driver
    {
        public override EnmuVersion Version => EnmuVersion.V06;

        public override int ConfigurationLength => 695924;

        public override EnmuParser CreateSettingsParser()
        {
            return new EnmuV06Parser();
        }

        public override EnmuDefaultSetting CreateDefaultSetting()
        {
            return new EnmuV06DefaultSetting();
        }

        public override EnmuChecker CreateSettingsChecker()
        {
            return new EnmuV06Checker();
        }

        public override EnmuReport CreateSettingsReport()
        {
            return new EnmuV06Report();
        }
    }
}
