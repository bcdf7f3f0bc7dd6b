/*
 * Inherits all V8 parser behaviour unchanged and serves as the base that the V10 parser extends.
 */
using PeldeZa.Devices.Encs.Encs3mV2.Model;
using PeldeZa.Devices.Encs.Encs3mV2.ViewModel;

namespace PeldeZa.Devices.Encs.Encs3mV2
{
    public class Encs3mV2V9Parser : Encs3mV2V8Parser
    {
        //----------------------------------------------------------------------------------------
    }
}
