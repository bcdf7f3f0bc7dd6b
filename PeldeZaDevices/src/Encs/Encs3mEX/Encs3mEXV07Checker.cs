/*
 * Declares no members, so V07 settings are validated exactly like V06 settings.
 */
using PeldeZa.Devices.Encs.Encs3mEX.Model;
using PeldeZa.Devices.Encs.Encs3mEX.ViewModel;
using PeldeZa.Properties;
using System.Net.Sockets;
using System.Windows.Controls;

namespace PeldeZa.Devices.Encs.Encs3mEX
{
    public class Encs3mEXV07Checker : Encs3mEXV06Checker
    {
    }
}
