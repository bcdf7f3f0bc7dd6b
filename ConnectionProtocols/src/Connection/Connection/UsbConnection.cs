/*
 * Holds a USB device path. The settings are valid whenever the path is non-empty, and ToString
 * returns the path alone.
 */
namespace Connection.Connection
{
    public class UsbConnection : IConnectionSettings
    {
        public string Path { get; set; }
        public ConnectionType ConnectionType => ConnectionType.Usb;

        public bool IsValid()
        {
            bool isValid = true;
            isValid &= !string.IsNullOrEmpty(Path);
            return isValid;
        }

        public override string ToString()
        {
            return string.Format("{0}", Path);
        }
    }
}
