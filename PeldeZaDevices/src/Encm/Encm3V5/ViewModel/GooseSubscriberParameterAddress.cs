/*
 * Wraps the GOOSE subscriber fields for a ParameterAddress. The constructor builds a
 * GooseSubscriberParameterAddressBase of the same parameter type. Copy takes the source's group
 * through SetGroupWithoutUpdate and then hands field copying to Base.
 */
using System.Windows;
using Connection;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    public class GooseSubscriberParameterAddress : ParameterAddress
    {
        public GooseSubscriberParameterAddressBase Base { get; set; }

        public GooseSubscriberParameterAddress(string name, ParameterTypeEnum parameterType, Device device, Encm3V5ViewModel encmViewModel)
            : base(name, parameterType, device, encmViewModel)
        {
            Base = new GooseSubscriberParameterAddressBase(parameterType);
        }

        public override void Copy(ParameterAddress parameter)
        {
            SetGroupWithoutUpdate(parameter.Group);

            // Throws InvalidCastException unless the source is also a
            // GooseSubscriberParameterAddress.
            var changed = (GooseSubscriberParameterAddress)parameter;
            Base.Copy(changed.Base);
        }
    }
}
