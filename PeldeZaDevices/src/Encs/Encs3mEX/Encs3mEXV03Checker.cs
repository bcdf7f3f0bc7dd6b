/*
 * Declares no members, so V03 settings are checked exactly like V02.
 */
using PeldeZa.Devices.Encs.Encs3mEX.Model;
using PeldeZa.Devices.Encs.Encs3mEX.ViewModel;
using PeldeZa.Properties;
using System.Windows.Controls;

namespace PeldeZa.Devices.Encs.Encs3mEX
{
    public class Encs3mEXV03Checker : Encs3mEXV02Checker
    {
    }
}
