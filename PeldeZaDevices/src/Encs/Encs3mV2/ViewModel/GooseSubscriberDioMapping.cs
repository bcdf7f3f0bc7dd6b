/*
 * Maps one GOOSE data object to a DI parameter. It derives the external parameter type from the
 * data class and supplies stVal as the default value attribute, with an empty second value
 * attribute.
 */
using Bradalia.Common.Iec61850.Cid;
using PeldeZa.Devices.Encs.Encs3mV2.Model;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
    public class GooseSubscriberDioMapping : GooseSubscriberParameterMapping
    {
        /// <summary>
        ///  Тип выделенного параметра
        /// </summary>
        public IdExternalParameter Type { get; set; }

        /// <summary>
        /// SPS or SPC gives idExtDi_SPS, and DPS or DPC gives idExtDi_DPC; any other class, such as
        /// ACT, leaves Type as it was, but both change notifications are still raised.
        /// </summary>
        protected override void UpdateType()
        {
            if (DataUnit?.DataObjectTypeCdc?.Length >= 3 &&
                (DataUnit?.DataObjectTypeCdc == "SPS" || DataUnit?.DataObjectTypeCdc == "SPC"))
                Type = IdExternalParameter.idExtDi_SPS;
            else if (DataUnit?.DataObjectTypeCdc?.Length >= 3 &&
                     (DataUnit?.DataObjectTypeCdc == "DPS" || DataUnit?.DataObjectTypeCdc == "DPC"))
                Type = IdExternalParameter.idExtDi_DPC;
            OnPropertyChanged(nameof(Name));
            OnPropertyChanged(nameof(Type));
        }

        protected override string defaultValParameterName { get { return "stVal"; } }
        protected override string defaultVal2ParameterName { get { return ""; } }
    }
}
