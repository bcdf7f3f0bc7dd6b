/*
 * Adds no behavior to the V9 initializer; its constructor only calls the base one.
 */
namespace PeldeZa.Devices.Encs.Encs3mV2.Model
{
    public class Encs3mV2V10Initializer : Encs3mV2V9Initializer
    {
        public Encs3mV2V10Initializer() : base()
        {

        }
    }
}
