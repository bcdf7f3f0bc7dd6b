/*
 * Row type for one DI address; it adds nothing to GooseSubscriberParameter.
 */
namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel
{
    public class GooseSubscriberDio : GooseSubscriberParameter
    {
    }
}
