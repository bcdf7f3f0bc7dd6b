/*
 * DI row of the assignment page; it adds nothing to GooseSubscriberParameter.
 */
namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
    public class GooseSubscriberDio : GooseSubscriberParameter
    {
    }
}
