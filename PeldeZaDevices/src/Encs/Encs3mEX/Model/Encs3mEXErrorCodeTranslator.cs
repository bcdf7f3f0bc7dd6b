/*
 * Declares a member-less translator class and a subclass whose constructor only calls the base
 * constructor.
 */
namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    public class Encs3mEXErrorCodeTranslator
    {
        public Encs3mEXErrorCodeTranslator() { }
    }

    public class Encs3mEXV01ErrorCodeTranslator : Encs3mEXErrorCodeTranslator
    {
        public Encs3mEXV01ErrorCodeTranslator() : base() { }
    }
}
