/*
 * Five models coded 1 to 5; the default value 0 names no member.
 */
namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    public enum AbbEkipModel
    {
        EMAX2 = 1,
        EMAX2_2_withControl,
        EMAX2_2,
        TMAX_XT,
        TMAX_T5
    }
}
