namespace PeldeZa.Devices.Enmu.Model
{
    /// <summary>
    /// Version 5: its own serializer (IP, SP, sum and logic DO layout), parser, defaults, checker
    /// and report; the rest is inherited through V04.
    /// </summary>
    public class EnmuV05Driver : EnmuV04Driver
    {
        public override EnmuVersion Version => EnmuVersion.V05;

        public override int ConfigurationLength => 695924;

        public override EnmuSerializer CreateSettingsSerializer()
        {
            return new EnmuV05Serializer();
        }

        public override EnmuParser CreateSettingsParser()
        {
            return new EnmuV05Parser();
        }

        public override EnmuDefaultSetting CreateDefaultSetting()
        {
            return new EnmuV05DefaultSetting();
        }

        public override EnmuChecker CreateSettingsChecker()
        {
            return new EnmuV05Checker();
        }

        public override EnmuReport CreateSettingsReport()
        {
            return new EnmuV05Report();
        }
    }
}
