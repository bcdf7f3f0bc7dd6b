/*
 * Init returns null in this base class; subclasses can override it and use the protected model
 * field.
 */
namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    public class Encs3mEXInitializer
    {
        protected Encs3mEXModel _model;
        public virtual Encs3mEXModel Init()
        {
            return null;
        }
    }
}
