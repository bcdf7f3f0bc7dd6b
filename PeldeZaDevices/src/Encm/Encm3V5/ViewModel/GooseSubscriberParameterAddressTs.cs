/*
 * Ts variant of the GOOSE subscriber address: it attaches a GooseSubscriberParameterAddressBase to
 * a ParameterAddressTs. Copy takes the group through SetGroupWithoutUpdate and then copies Base
 * from a source of this same type.
 */
using System.Windows;
using Connection;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    public class GooseSubscriberParameterAddressTs : ParameterAddressTs
    {
        public GooseSubscriberParameterAddressBase Base { get; set; }

        public GooseSubscriberParameterAddressTs(string name, Device device, Encm3V5ViewModel encmViewModel)
            : base(name, device, encmViewModel)
        {
            // ParameterType is the inherited value, already set because the base constructor runs
            // first.
            Base = new GooseSubscriberParameterAddressBase(ParameterType);
        }

        public override void Copy(ParameterAddress parameter)
        {
            SetGroupWithoutUpdate(parameter.Group);

            var changed = (GooseSubscriberParameterAddressTs)parameter;
            Base.Copy(changed.Base);
        }
    }
}
