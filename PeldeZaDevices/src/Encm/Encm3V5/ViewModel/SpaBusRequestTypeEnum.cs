/*
 * Request kinds Ts 0, DoubleTs 1 and Ti 2.
 */
namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    public enum SpaBusRequestTypeEnum
    {
        Ts,
        DoubleTs,
        Ti    
    }
}
