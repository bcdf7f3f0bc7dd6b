/*
 * Report for this revision; it reuses the v10 report layout unchanged.
 */
using PeldeZa.Devices.Encm.Encm3V5.ViewModel;

namespace PeldeZa.Devices.Encm.Encm3V5
{
    public class Encm3V5v11Report : Encm3V5v10Report
    {
    }
}
