/*
 * DI mapping whose Type is the single-point identifier for SPS or SPC and the double-point one for
 * DPS or DPC. Its value defaults to "stVal", and it has no second value.
 */
using System;

namespace PeldeZa.Devices.Enmu.ViewModel
{
    public class GooseSubscriberDioMapping : GooseSubscriberParameterMapping
    {
        public Model.IdExternalParameter Type { get; set; }

        protected override void UpdateType()
        {
            // Other classes such as ACT, or a missing DataUnit, leave Type as it was.
            if (DataUnit?.DataObjectTypeCdc?.Length >= 3 
                && (DataUnit?.DataObjectTypeCdc == "SPS" || DataUnit?.DataObjectTypeCdc == "SPC"))
                Type = Model.IdExternalParameter.idExtDi_SPS;
            else if (DataUnit?.DataObjectTypeCdc?.Length >= 3
                && (DataUnit?.DataObjectTypeCdc == "DPS" || DataUnit?.DataObjectTypeCdc == "DPC"))
                    Type = Model.IdExternalParameter.idExtDi_DPC;

            OnPropertyChanged(nameof(Name));
            OnPropertyChanged(nameof(Type));
        }

        protected override string defaultValParameterName
        {
            get { return "stVal"; }
        }

        protected override string defaultVal2ParameterName
        {
            get { return ""; }
        }
    }
}
