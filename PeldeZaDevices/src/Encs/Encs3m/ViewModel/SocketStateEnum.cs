/*
 * Socket roles Server 0 and Client 1, with Localization keys of the same names.
 */
using PeldeZa.Properties;
using EnsCommon;

namespace PeldeZa.Devices.Encs.Encs3m.ViewModel
{
    public enum SocketStateEnum
    {
        [LocalizableDescription("Server", typeof(Localization))]
        Server = 0,
        [LocalizableDescription("Client", typeof(Localization))]
        Client = 1,
    }
}
