/*
 * Mapping for discrete inputs. The CDC of DataUnit selects Type: SPS or SPC give idExtDi_SPS, and
 * DPS or DPC give idExtDi_DPC. Other CDCs, such as ACT, keep the previous Type. The value defaults
 * to "stVal", with no second value.
 */
using PeldeZa.Devices.Encs.Encs3mEX.Model;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel
{
    public class GooseSubscriberDioMapping : GooseSubscriberParameterMapping
    {
        public IdExternalParameter Type { get; set; }

        protected override void UpdateType()
        {
            if (DataUnit?.DataObjectTypeCdc?.Length >= 3 && (DataUnit?.DataObjectTypeCdc == "SPS" || DataUnit?.DataObjectTypeCdc == "SPC")) Type = IdExternalParameter.idExtDi_SPS;
            else if (DataUnit?.DataObjectTypeCdc?.Length >= 3 && (DataUnit?.DataObjectTypeCdc == "DPS" || DataUnit?.DataObjectTypeCdc == "DPC")) Type = IdExternalParameter.idExtDi_DPC;
            OnPropertyChanged(nameof(Name));
            OnPropertyChanged(nameof(Type));
        }
        protected override string defaultValParameterName => "stVal";
        protected override string defaultVal2ParameterName => "";
    }
}
