/*
 * Originator categories coded 0 to 8; not_supported is 0, the default value.
 */
namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850
{
    public enum DA_Originator_orCat_Value_Enum { not_supported = 0, bay_control = 1, station_control = 2, remote_control = 3, automatic_bay = 4, automatic_station = 5, automatic_remote = 6, maintenance = 7, process = 8 }
}
