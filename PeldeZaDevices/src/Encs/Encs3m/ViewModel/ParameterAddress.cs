/*
 * Represents one addressable parameter of a device (type Tu, Ts or Ti) together with its
 * per-channel addresses, for a grid that groups rows by device. Labels and numbers are derived
 * from positions: the device's index in the owner's device list, and this entry's index among the
 * same device's same-type entries in ChannelsAdressing.ParametersAdressing. Reordering either list
 * changes them, so the Update methods must be called to refresh bindings. Setting the RTU address
 * recalculates every channel address and re-checks all addressing through the owner.
 */
using PeldeZa.Encs.Common;
using PeldeZa.Extensions;
using EnsCommon;
using System.Collections.ObjectModel;
using System.Linq;

namespace PeldeZa.Devices.Encs.Encs3m.ViewModel
{
    public class ParameterAddress : NotifyPropertyChanged
    {
        private Encs3mViewModel _viewModel;
        public Device ParentDevice { get; set; }
        public ParameterTypeEnum ParameterType { get; set; }

        public bool IedEven
        {
            get
            {
                // Index 0 gives true. A device missing from the list gives -1, and -1 % 2 is -1,
                // so the result is false.
                return (DeviceIndex % 2) == 0;
            }
        }

        public string Name
        {
            get
            {
                // The number is the device's start address for this type plus this entry's
                // position in its group, padded to two digits. Start 5 and position 2 give "07",
                // and device index 0 gives "IED 01".
                return $"IED {(_viewModel.Devices.ListDevices.IndexOf(ParentDevice) + 1).ToString().PadLeft(2, '0')}  {ParameterType.GetDescription()} {((StartAddress + _viewModel.ChannelsAdressing.ParametersAdressing.Where(x => x.ParentDevice == ParentDevice).Where(x => x.ParameterType == ParameterType).ToList().IndexOf(this))).ToString().PadLeft(2, '0')}  ";
            }
        }

        public int DeviceIndex
        {
            get
            {
                return _viewModel.Devices.ListDevices.IndexOf(ParentDevice);
            }
        }

        public string DeviceName
        {
            get
            {
                // Only the first entry of each device-and-type group shows the device label; the
                // rest return empty text, so the grid shows the label once per group.
                if(_viewModel.ChannelsAdressing.ParametersAdressing.Where(p => p.ParentDevice == ParentDevice).Where(p => p.ParameterType == ParameterType).First() != this)
                {
                    return "";
                }

                return $"IED {(DeviceIndex + 1).ToString().PadLeft(2, '0')}";
            }
        }

        public string AddressName
        {
            get
            {
                return $"{ParameterType.GetDescription()} {(StartAddress + _viewModel.ChannelsAdressing.ParametersAdressing.Where(x => x.ParentDevice == ParentDevice).Where(x => x.ParameterType == ParameterType).ToList().IndexOf(this)).ToString().PadLeft(2, '0')}";
            }
        }

        private ushort StartAddress
        {
            get
            {
                // Each type reads its own start field from the device, with Ts mapped to
                // TC_start_adr; any other type starts at 0.
                if (ParameterType == ParameterTypeEnum.Tu) return ParentDevice.TU_start_adr;
                if (ParameterType == ParameterTypeEnum.Ts) return ParentDevice.TC_start_adr;
                if (ParameterType == ParameterTypeEnum.Ti) return ParentDevice.TI_start_adr;
                return 0;
            }
        }

        public bool UncorrectingAddress
        {
            get
            {
                return ChannelAddresses.Where(c => c.UncorrectingAddress).ToList().Count() > 0;
            }
        }


        private ushort _addressRtu;
        public ushort AddressRtu
        {
            get
            {
                // For Tu the address is recomputed on every read and overwrites the stored value:
                // the high byte is the device index + 1 and the low byte is the position in the
                // group. Device index 1 and position 3 give (2 << 8) + 3 = 515. Other types return
                // the last value set.
                if (ParameterType == ParameterTypeEnum.Tu)
                {
                    _addressRtu = (ushort)(((_viewModel.Devices.ListDevices.IndexOf(ParentDevice) + 1) << 8) +
                        _viewModel.ChannelsAdressing.ParametersAdressing.Where(c => c.ParentDevice == ParentDevice).Where(c => c.ParameterType == ParameterType).ToList().IndexOf(this));
                };
                return _addressRtu;
            }

            set
            {
                _addressRtu = value;
                // Only the string name is raised here; the AddressRtu name itself is raised by
                // UpdateAddress.
                OnPropertyChanged("AddressRtuString");
                // Each channel address recalculates from the new value before the global check
                // runs.
                foreach(var channelAdress in ChannelAddresses)
                {
                    channelAdress.UpdateAddressing();
                }
                CheckAllAddressing();
            }
        }

        public string AddressRtuString
        {
            get
            {
                // Reads the stored field directly, so 0xFFFF shows as "-". For Tu it shows the
                // value from the last getter call.
                if(_addressRtu != 0xffff)
                {
                    return _addressRtu.ToString();
                }

                return "-";
            }
            set
            {
                // The current value comes from the getter, which for Tu recomputes it first.
                AddressRtu = InputValueValidator.ConvertToUint16Valid(value, AddressRtu);
                OnPropertyChanged("AddressRtuString");
            }
        }

        public bool Enable
        {
            get
            {
                // True when at least one channel address is enabled; an empty collection gives
                // false. UncorrectingAddress uses the same any-match rule.
                return ChannelAddresses.Where(c => c.Enable).ToList().Count() > 0;
            }
        }

        public void UpdateIedEven()
        {
            OnPropertyChanged("IedEven");
            ChannelAddresses.ForEach(c => c.UpdateIedEven());
        }

        public void UpdateName()
        {
            OnPropertyChanged("Name");
            OnPropertyChanged("DeviceName");
            OnPropertyChanged("AddressName");
            // Name changes follow device reordering, which also changes parity, so parity is
            // refreshed here too, down to each channel address.
            UpdateIedEven();
        }

        public void UpdateAddress()
        {
            OnPropertyChanged("AddressRtu");
            OnPropertyChanged("AddressRtuString");

        }

        public void UpdateUncorrectingAddress()
        {
            OnPropertyChanged("UncorrectingAddress");
        }

        public void UpdateEnable()
        {
            OnPropertyChanged("Enable");
        }


        public ObservableCollection<ChannelAddress> ChannelAddresses { get; set; }

        public ParameterAddress(Encs3mViewModel encs3mViewModel, Device device, ParameterTypeEnum parameterType) 
        {
            _viewModel = encs3mViewModel;
            ParentDevice = device;
            ParameterType = parameterType;

            // Created before AddressRtu is assigned below, because that setter iterates this
            // collection.
            ChannelAddresses = new ObservableCollection<ChannelAddress>();

            if (parameterType == ParameterTypeEnum.Tu)
            {
                // Counts the same device's same-type entries already present, so with none the low
                // byte is 0. This needs the device list and ChannelsAdressing to exist, and it
                // also runs the setter's global addressing check.
                AddressRtu = (ushort)(((_viewModel.Devices.ListDevices.IndexOf(device) + 1) << 8) + _viewModel.ChannelsAdressing.ParametersAdressing.Where(c => c.ParentDevice == device).Where(c => c.ParameterType == parameterType).Count());
            }
        }

        public void CheckAllAddressing()
        {
            _viewModel.ChannelsAdressing.CheckAllAddressing();
        }
    }
}
