/*
 * Defines the view model for a device polled over MODBUS with groups turned off. It has a
 * four-byte text password and a two-entry parameter list. PasswordString maps the first four bytes
 * of Password to code page 1251 text, padded with zeros. Unlike Set3Device, the constructor sets
 * no default password.
 */
namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Text;
    using System.Windows;
    using Properties;
    using Localization = PeldeZa.Properties.Localization;

    public class SnaiderNsxDevice : Device
    {
        public override TypePollingDeviceEnum Type => TypePollingDeviceEnum.SnaiderNSX;
        public override TypePollingProtocolEnum Protocol => TypePollingProtocolEnum.MODBUS;

        public override bool IsHasGroups => false;

        public override Visibility PasswordVisibility => Visibility.Visible;
        public override Visibility PasswordStringVisibility => Visibility.Visible;

        /// <summary>
        /// The getter reads at most four bytes and stops at the first zero. The setter keeps only
        /// the first four encoded bytes, so "12345" reads back as "1234". Positions past the end of
        /// shorter text are zeroed. Password must hold at least four bytes.
        /// </summary>
        public string PasswordString
        {
            get => Encoding.GetEncoding(1251).GetString(this.Password.Take(4).TakeWhile(x => x != 0).ToArray());
            set
            {
                var data = Encoding.GetEncoding(1251).GetBytes(value).ToList();
                for (var i = 0; i < 4; i++)
                {
                    if (i < data.Count)
                        this.Password[i] = data[i];
                    else
                        this.Password[i] = 0;
                }
                OnPropertyChanged(nameof(PasswordString));
            }
        }

        public SnaiderNsxDevice(Encs3mV2ViewModel viewModel) : base(viewModel)
        {
            // Index 0 is the poll-state entry. Index 1 is a single Tu parameter, built by
            // Encs3mV2Features.DeviceCreateParameterTu instead of the ParameterAddress
            // constructor.
            Parameters = new ObservableCollection<ParameterAddress>
            {
                new ParameterAddress(Localization.TsState, ParameterTypeEnum.TsOprosa, this, viewModel),

                Encs3mV2Features.DeviceCreateParameterTu(
                    viewModel, $"{Localization.Tu} 01", this),
            };
            Init();
        }

    }
}
