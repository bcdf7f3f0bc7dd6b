/*
 * Mapping for analog inputs. UpdateType sets Type to the float variant for FLOAT32 and the integer
 * variant for INT32; any other attribute type leaves Type unchanged. It then notifies the names
 * and Type, since the default value names follow Type.
 */
using PeldeZa.Devices.Encs.Encs3mEX.Model;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel
{
    public class GooseSubscriberAiMapping : GooseSubscriberParameterMapping
    {
        public IdExternalParameter Type { get; set; }

        protected override void UpdateType()
        {
            if (DataUnit?.DataAttributeType == "FLOAT32") Type = IdExternalParameter.idExtAi_fqt;
            else if (DataUnit?.DataAttributeType == "INT32") Type = IdExternalParameter.idExtAi_iqt;
            OnPropertyChanged(nameof(Name));
            OnPropertyChanged(nameof(ValParameterName));
            OnPropertyChanged(nameof(Val2ParameterName));
            OnPropertyChanged(nameof(Type));
        }
        /// <summary>
        /// Any Type other than idExtAi_fqt, including its default, yields "i".
        /// </summary>
        protected override string defaultValParameterName => Type == IdExternalParameter.idExtAi_fqt ? "f" : "i";
        protected override string defaultVal2ParameterName => Type == IdExternalParameter.idExtAi_fqt ? "f" : "i";
    }
}
