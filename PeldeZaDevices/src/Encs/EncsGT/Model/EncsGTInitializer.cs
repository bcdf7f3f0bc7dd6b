/*
 * Base for settings initializers; Init returns null unless overridden, and subclasses share
 * _model.
 */
namespace PeldeZa.Devices.Encs.EncsGT.Model
{
    public class EncsGTInitializer
    {
        protected EncsGTModel _model;

        public virtual EncsGTModel Init() { return null; }
    }
}
