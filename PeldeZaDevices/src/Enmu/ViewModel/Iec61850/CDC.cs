using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Enmu.ViewModel.Iec61850
{
    /// <summary>
    /// A data object of a common data class; subclasses create their attributes in the
    /// constructor and name their class in cdc.
    /// </summary>
    public abstract class CDC : Iec61850DataObject
    {
        public CDC(ModelNode parentNode, string name, bool mandatory) : base(parentNode, name, mandatory)
        {
        }

        public abstract tCDCEnum cdc { get; }
    }
}
