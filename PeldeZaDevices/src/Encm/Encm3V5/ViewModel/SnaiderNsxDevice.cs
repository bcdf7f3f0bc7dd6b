/*
 * Sets up a SnaiderNSX device polled over MODBUS without groups, with the password controls shown.
 * Its parameters are the TS state entry and one control output, and Init runs after the list is
 * assigned. The device's password is handled as text over the first four bytes of the base
 * Password array.
 */
using PeldeZa.Properties;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Windows;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    public class SnaiderNsxDevice : Device
    {
        public override TypePollingDeviceEnum Type
        {
            get => TypePollingDeviceEnum.SnaiderNSX;
        }

        public override TypePollingProtocolEnum Protocol
        {
            get => TypePollingProtocolEnum.MODBUS;
        }

        public override bool IsHasGroups
        {
            get => false;
        }

        public override Visibility PasswordVisibility
        {
            get => Visibility.Visible;
        }
        public override Visibility PasswordStringVisibility
        {
            get => Visibility.Visible;
        }

        /// <summary>
        /// Same scheme as a six-byte password but over Password[0..3] only. Writing "12345" stores
        /// just the bytes for "1234", and writing "12" stores those two bytes and then two zeros.
        /// Reading stops at the first zero byte, so "12" reads back as "12".
        /// </summary>
        public string PasswordString
        {
            get => System.Text.Encoding.GetEncoding(1251).GetString(Password.Take(4).TakeWhile(x => x != 0).ToArray());
            set
            {
                var enc = System.Text.Encoding.GetEncoding(1251).GetBytes(value).ToList();
                for (int i = 0; i < 4; i++)
                {
                    if (i < enc.Count)
                    {
                        Password[i] = enc[i];
                    }
                    else
                    {
                        Password[i] = 0;
                    }
                }
                OnPropertyChanged("PasswordString");
            }
        }

        public SnaiderNsxDevice(Encm3V5ViewModel viewModel) 
            : base(viewModel)
        {
            this.Parameters = new ObservableCollection<ParameterAddress>()
            {
                new ParameterAddress(Localization.TsState, ParameterTypeEnum.TsOprosa, this, viewModel),
                Encm3V5Features.DeviceCreateParameterTu(viewModel, String.Format("{0} {1}", Localization.Tu, "01"), this),

            };

            this.Init();
        }
    }
}
