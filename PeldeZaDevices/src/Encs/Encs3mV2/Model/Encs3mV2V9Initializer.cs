/*
 * Adds no behavior to the V8 initializer; its constructor only calls the base one.
 */
namespace PeldeZa.Devices.Encs.Encs3mV2.Model
{
    public class Encs3mV2V9Initializer : Encs3mV2V8Initializer
    {
        public Encs3mV2V9Initializer() : base()
        {
            
        }
    }
}
