/*
 * Report for this revision; it inherits the v12 report layout unchanged.
 */
using PeldeZa.Devices.Encm.Encm3V5.ViewModel;

namespace PeldeZa.Devices.Encm.Encm3V5
{
    public class Encm3V5v13Report : Encm3V5v12Report
    {
    }
}
