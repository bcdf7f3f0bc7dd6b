/*
 * Adds nothing to Encm3V5v19Checker; its constructor only calls the base constructor.
 */
namespace PeldeZa.Devices.Encm.Encm3V5
{
    public class Encm3V5v20Checker : Encm3V5v19Checker
    {
        public Encm3V5v20Checker():base()
        { }
    }
}
