using UDPDeviceReset;

namespace SNMPDiagWPF
{
    /// <summary>
    /// Restarts a device over its UDP boot protocol (UDPDeviceReset): connects with the password,
    /// then sends the reset.
    /// </summary>
    public static class ResetDeviceClass
    {
        public static void ENKMReset(Base device, string ip, string password)
        {
            Reset(new Enkm3(), device, ip, password);
        }

        public static void BKVReset(Base device, string ip, string password)
        {
            Reset(new Enks2BKV(), device, ip, password);
        }

        /// <summary>
        /// The device is asked by its address, which the diagnostics already know.
        /// </summary>
        private static void Reset(BootDeviceEth boot, Base device, string ip, string password)
        {
            boot.Host = ip;
            boot.Password = password;
            boot.ConnectionFromSN = false;
            boot.Connect();
        }
    }
}
