/*
 * Turns a bool into the localized En text for true or the Dis text for false.
 */
namespace PeldeZa.Devices.Bradalia.Common
{
	public static class TypeConverter
	{
        public static string BoolToString(bool val)
        {
            return string.Format("{0}", val ? Properties.Localization.En : Properties.Localization.Dis);
        }
    }
}
