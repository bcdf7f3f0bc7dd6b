/*
 * Models with fixed, non-contiguous codes 11, 15, 26 and 27; no member is 0.
 */
namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    public enum AetModel
    {
        AET100 = 11,
        AET200 = 15,
        AET300 = 26,
        AET400 = 27
    }
}
