/*
 * pos_neg_zero 0 and dir_quad_zero 1; the default value is pos_neg_zero.
 */
namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850
{
     public enum DA_seqT_Value_Enum { pos_neg_zero = 0, dir_quad_zero = 1 }
}
