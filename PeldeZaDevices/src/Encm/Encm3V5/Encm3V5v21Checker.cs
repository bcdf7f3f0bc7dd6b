/*
 * Inherits everything from Encm3V5v20Checker and adds only a constructor that calls the base.
 */
namespace PeldeZa.Devices.Encm.Encm3V5
{
    public class Encm3V5v21Checker : Encm3V5v20Checker
    {
        public Encm3V5v21Checker() : base()
        { }

    }
}
