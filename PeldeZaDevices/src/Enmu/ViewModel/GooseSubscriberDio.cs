/*
 * Row type for DI matching; it adds nothing to GooseSubscriberParameter.
 */
namespace PeldeZa.Devices.Enmu.ViewModel
{
    public class GooseSubscriberDio : GooseSubscriberParameter
    {

    }
}
