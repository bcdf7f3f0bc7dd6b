/*
 * AI mapping whose Type is the float or integer identifier, chosen from its DataUnit's attribute
 * type. The default value names follow Type: "f" for the float identifier and "i" otherwise.
 */
using System;

namespace PeldeZa.Devices.Enmu.ViewModel
{
    public class GooseSubscriberAiMapping : GooseSubscriberParameterMapping
    {
        public Model.IdExternalParameter Type { get; set; }

        protected override void UpdateType()
        {
            // Any other attribute type, or a null DataUnit, keeps the previous Type.
            if (DataUnit?.DataAttributeType == "FLOAT32")
                Type = Model.IdExternalParameter.idExtAi_fqt;
            else if (DataUnit?.DataAttributeType == "INT32")
                  Type = Model.IdExternalParameter.idExtAi_iqt;

            // The value names are raised along with Type because their defaults read Type.
            OnPropertyChanged(nameof(Name));
            OnPropertyChanged(nameof(ValParameterName));
            OnPropertyChanged(nameof(Val2ParameterName));
            OnPropertyChanged(nameof(Type));
        }

        protected override string defaultValParameterName
        {
            get { return Type == Model.IdExternalParameter.idExtAi_fqt ? "f" : "i"; }
        }

        protected override string defaultVal2ParameterName
        {
            get { return Type == Model.IdExternalParameter.idExtAi_fqt ? "f" : "i"; }
        }
    }
}
