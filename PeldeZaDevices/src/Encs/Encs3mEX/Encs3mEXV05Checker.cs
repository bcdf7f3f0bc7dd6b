/*
 * Declares no members, so V05 settings reuse the V04 checker's rules unchanged.
 */
using PeldeZa.Devices.Encs.Encs3mEX.Model;
using PeldeZa.Devices.Encs.Encs3mEX.ViewModel;
using PeldeZa.Properties;
using System.Windows.Controls;

namespace PeldeZa.Devices.Encs.Encs3mEX
{
    public class Encs3mEXV05Checker : Encs3mEXV04Checker
    {
        
    }
}
