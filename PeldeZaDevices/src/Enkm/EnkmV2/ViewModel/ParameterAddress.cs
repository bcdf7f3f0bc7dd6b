using System.Collections.ObjectModel;
using System.Linq;
using PeldeZa.Extensions;

namespace PeldeZa.Devices.Enkm.EnkmV2.ViewModel
{
    /// <summary>
    /// One parameter (Ts, Ti or Tu) of a polled device: the group it is sent in, its numbers
    /// within that group and straight through the configuration, and its address on each channel.
    /// </summary>
    public class ParameterAddress : NotifyPropertyChanged
    {
        private readonly string _name;
        private readonly Device _device;
        private readonly EnkmV2ViewModel _viewModel;
        private Group _group;
        private bool _iedEven;

        public ParameterAddress(string name, ParameterTypeEnum parameterType, Device device, EnkmV2ViewModel viewModel)
        {
            _name = name;
            ParameterType = parameterType;
            _device = device;
            _viewModel = viewModel;
            ChannelsAddresses = new ObservableCollection<ChannelAddress>();
        }

        public ParameterTypeEnum ParameterType { get; }

        public bool IsTu => ParameterType == ParameterTypeEnum.Tu;

        public Device Device => _device;

        public string DeviceName => _device.Name;

        /// <summary>
        /// Position among the device's parameters of the same type, from 0.
        /// </summary>
        private int IndexInType => _device.Parameters.Where(p => p.ParameterType == ParameterType).ToList().IndexOf(this);

        /// <summary>
        /// The name given by the device; a Modbus device leaves its Ts and Ti unnamed, and they are
        /// named by their register: the device's start address plus their position.
        /// </summary>
        public string Name
        {
            get
            {
                if (!string.IsNullOrEmpty(_name))
                    return _name;
                var modbus = _device as ModbusDevice;
                if (modbus == null)
                    return string.Empty;
                var start = ParameterType == ParameterTypeEnum.Ti ? modbus.StartAdrTi : modbus.StartAdrTs;
                return string.Format("{0} {1}", ParameterType, start + IndexInType);
            }
        }

        /// <summary>
        /// A Tu has no group; it is numbered straight through the Tu of all devices, from 1.
        /// </summary>
        public uint AddressRtu
        {
            get
            {
                if (!IsTu)
                    return (uint)(ParameterThroughIndex + 1);
                var tus = _viewModel.Devices?.ListDevices.SelectMany(d => d.Parameters).Where(p => p.IsTu).ToList();
                return (uint)((tus?.IndexOf(this) ?? IndexInType) + 1);
            }
        }

        public Group Group
        {
            get { return _group; }
            set
            {
                if (_group == value)
                    return;
                _group = value;
                OnPropertyChanged(nameof(Group));
                OnPropertyChanged(nameof(IsUse));
                // An edit renumbers the addressing; while a configuration loads, the device is not
                // listed yet and the parser renumbers once at the end.
                if (_viewModel.Devices?.ListDevices.Contains(_device) == true)
                    _viewModel.ChannelsAdressing?.UpdateParameters();
            }
        }

        /// <summary>
        /// The groups a parameter of this type may be sent in.
        /// </summary>
        public ObservableCollection<Group> Groups => ParameterType == ParameterTypeEnum.Ti ? _device.GroupsTi : _device.GroupsTs;

        public int GroupIndex => _viewModel.Groups.ListGroups.IndexOf(_group);

        /// <summary>
        /// Sent to the centre: a Ts or Ti that is in a group, and every Tu.
        /// </summary>
        public bool IsUse => IsTu || _group != null;

        public int ParameterIndexInGroup { get; set; }

        public int ParameterThroughIndex { get; set; }

        public bool IedEven
        {
            get { return _iedEven; }
            set
            {
                _iedEven = value;
                OnPropertyChanged(nameof(IedEven));
                ChannelsAddresses.ForEach(c => c.UpdateIedEven());
            }
        }

        public ObservableCollection<ChannelAddress> ChannelsAddresses { get; set; }

        /// <summary>
        /// One address per channel of the configuration, in channel order.
        /// </summary>
        public void InitChannels()
        {
            ChannelsAddresses.Clear();
            if (_viewModel.Channels == null)
                return;
            foreach (var channel in _viewModel.Channels.ListChannels)
                ChannelsAddresses.Add(new ChannelAddress(this, channel, ParameterType, true));
        }

        public void UpdateName()
        {
            OnPropertyChanged(nameof(Name));
        }

        public void UpdateDeviceName()
        {
            OnPropertyChanged(nameof(DeviceName));
        }

        public void UpdateAddressName()
        {
            UpdateName();
            OnPropertyChanged(nameof(AddressRtu));
            ChannelsAddresses.ForEach(c => c.UpdateAddressing());
        }

        public void UpdateGroups()
        {
            OnPropertyChanged(nameof(Groups));
            OnPropertyChanged(nameof(Group));
        }

        public void UpdateVersion()
        {
            UpdateName();
            ChannelsAddresses.ForEach(c => c.UpdateAddressing());
        }

        public void Copy(ParameterAddress parameter)
        {
            Group = parameter.Group;
        }
    }
}
