/*
 * Models one field device in the Encs3m view model: its port, timing, address and its counts of
 * Ts, Ti and Tu parameters, each exposed as a bindable value plus a string form for text input.
 * Setting num_TC, num_TI or num_TU checks the value against a limit and the other devices in
 * ListDevices. RefreshParameters then inserts or removes this device's rows in the shared
 * addressing table, at the spot that keeps the table grouped by type and then by device. Name
 * comes from the device's position in ListDevices, so a device outside that list, such as a
 * backup, is numbered 0.
 */
using PeldeZa.Devices.Encs.Encs3m.Model;
using PeldeZa.Encs.Common;
using PeldeZa.Extensions;
using EnsCommon;
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace PeldeZa.Devices.Encs.Encs3m.ViewModel
{
    public class Device : NotifyPropertyChanged
    {
        private Encs3mViewModel _viewModel;

        private Device _reserveDevice;

        /// <summary>
        /// One-based position in ListDevices, or 0 when the device is not in that list; the third
        /// device has index 2, returned as 3, so Name reads "IED3".
        /// </summary>
        public byte deviceIndex
        {
            get
            {
                var index = _viewModel.Devices.ListDevices.IndexOf(this);
                return (byte)(index < 0 ? 0 : index + 1);
            }
        }

        public string Name
        {
            get
            {
                return "IED" + deviceIndex;
            }
        }

        /// <summary>
        /// Rebuilt on each read: one RS-485 name per async port, then one UDP name per UDP port,
        /// numbered from 1 within each kind, and Port indexes into this list. With 2 async and 2
        /// UDP ports the list is RS-485-1, RS-485-2, UDP-1, UDP-2. When UdpPorts is null the lifted
        /// comparison is false, so no UDP names are added.
        /// </summary>
        public ObservableCollection<string> PortNames
        {
            get
            {
                ObservableCollection<string> names = new ObservableCollection<string>();

                for (int i = 0; i < _viewModel.AsyncPorts.Count; i++)
                {
                    names.Add("RS-485-" + (i + 1));
                }
                for (int i = 0; i < _viewModel.UdpPorts?.Count; i++)
                {
                    names.Add("UDP-" + (i + 1));
                }

                return names;
            }
        }

        public bool IsReserving { get; set; }

        /// <summary>
        /// True only for Port values 6 and 7, whatever the length of PortNames.
        /// </summary>
        public bool IsHasIp
        {
            get
            {
                if (Port != 6 && Port != 7) return false;
                return true;
            }
        }

        public ObservableCollection<Device> ListDevices { get { return _viewModel.Devices.ListDevices; } }

        /// <summary>
        /// A device that is not reserving returns the stored value, which may be null. A reserving
        /// device with no stored value falls back to the first device in ListDevices, or to null
        /// when that list is empty. The setter raises no change notice.
        /// </summary>
        public Device ReserveDevice
        {
            get
            {
                if (!IsReserving)
                {
                    return _reserveDevice;
                }
                if (_reserveDevice != null)
                {
                    return _reserveDevice;
                }
                if (_viewModel.Devices.ListDevices.Count <= 0)
                {
                    return null;
                }
                return _viewModel.Devices.ListDevices[0];
            }
            set
            {
                _reserveDevice = value;
            }
        }

        private byte _port;
        /// <summary>
        /// The setter also raises PortName and IsHasIp, both of which derive from Port.
        /// </summary>
        public byte Port
        {
            get { return _port; }
            set
            {
                _port = value;
                OnPropertyChanged("Port");
                OnPropertyChanged("PortName");
                OnPropertyChanged("IsHasIp");
            }
        }


        /// <summary>
        /// Port values past the end fall back to the last name, so with four names Port 9 shows the
        /// fourth. At least one name must exist, since an empty list gives index -1.
        /// </summary>
        public string PortName
        {
            get { return Port < PortNames.Count ? PortNames[Port] : PortNames[PortNames.Count - 1]; }
        }

        private byte _timeout_after_receive;
        /// <summary>
        /// The stored value is half the given one, capped at 0x0F, and the getter doubles it, so
        /// the readable values are the even numbers 0 to 30. Setting 7 stores 3 and reads 6;
        /// setting 40 gives 20, is capped to 15 and reads 30.
        /// </summary>
        public byte timeout_after_receive
        {
            get { return Convert.ToByte((_timeout_after_receive * 2) & 0xFF); }
            set
            {
                _timeout_after_receive = Convert.ToByte(value / 2);
                _timeout_after_receive = _timeout_after_receive > 0x0f ? (byte)0x0f : _timeout_after_receive;
                OnPropertyChanged("timeout_after_receive");
            }
        }

        /// <summary>
        /// Text goes through ConvertToByteValid and then the halving setter, so entering 7 displays
        /// 6. The numeric setter does not raise this name, so only changes made through this setter
        /// notify the string form.
        /// </summary>
        public string TimeoutAfterReceiveString
        {
            get
            {
                return timeout_after_receive.ToString();
            }
            set
            {



                timeout_after_receive = InputValueValidator.ConvertToByteValid(value, timeout_after_receive);



                OnPropertyChanged("TimeoutAfterReceiveString");
            }
        }

        private bool _disable_opros;

        public bool disable_opros
        {
            get { return _disable_opros; }
            set
            {
                _disable_opros = value;
                OnPropertyChanged("disable_opros");
            }
        }

        private bool _enable101;

        public bool enable101
        {
            get { return _enable101; }
            set
            {
                _enable101 = value;
                OnPropertyChanged("enable101");
            }
        }


        private BlockDataStructure _blockDataStructure;

        public BlockDataStructure blockDataStructure
        {
            get { return _blockDataStructure; }
            set
            {
                _blockDataStructure = value;
                OnPropertyChanged("blockDataStructure");
            }
        }

        private ushort _address_device = 0x1;

        /// <summary>
        /// Zero is replaced by 1, the same as the initial value, so the address is always at least
        /// 1.
        /// </summary>
        public ushort address_device
        {
            get { return _address_device; }
            set
            {

                _address_device = (ushort)(value <= 0 ? 0x1 : value);

                OnPropertyChanged("address_device");
                OnPropertyChanged("DeviceAddressString");
                OnPropertyChanged("DeviceAddressHexString");
            }
        }

        public string DeviceAddressString
        {
            get
            {
                return address_device.ToString();
            }
            set
            {

                address_device = InputValueValidator.ConvertToUint16Valid(value, address_device);

                OnPropertyChanged("DeviceAddressString");
            }
        }

        /// <summary>
        /// Upper-case hex padded to at least two digits: 10 shows "0A" and 300 shows "12C". Input
        /// is parsed by ConvertToUint16HexValid and stored through address_device.
        /// </summary>
        public string DeviceAddressHexString
        {
            get
            {
                return string.Format("{0:X}", address_device).PadLeft(2, '0');
            }
            set
            {
                address_device = InputValueValidator.ConvertToUint16HexValid(value, address_device);

                OnPropertyChanged("DeviceAddressHexString");
            }
        }

        private ushort _TC_start_adr;
        /// <summary>
        /// Ts rows depend on this start address. After the value is stored, each Ts row of this
        /// device in the addressing table rebuilds its name through UpdateName; this step is
        /// skipped while ChannelsAdressing is null. TI_start_adr and TU_start_adr do the same for
        /// Ti and Tu rows.
        /// </summary>
        public ushort TC_start_adr
        {
            get { return _TC_start_adr; }
            set
            {
                _TC_start_adr = value;

                if (_viewModel.ChannelsAdressing != null)
                {
                    _viewModel.ChannelsAdressing.ParametersAdressing.Where(c => c.ParentDevice == this).Where(c => c.ParameterType == ParameterTypeEnum.Ts).ToList().ForEach(c =>
                    {
                        c.UpdateName();
                    });
                }

                OnPropertyChanged("TC_start_adr");

            }
        }

        public string StartAdrTsString
        {
            get
            {
                return TC_start_adr.ToString();
            }
            set
            {
                TC_start_adr = InputValueValidator.ConvertToUint16Valid(value, TC_start_adr);

                OnPropertyChanged("StartAdrTsString");
            }
        }


        private ushort _TI_start_adr;
        public ushort TI_start_adr
        {
            get { return _TI_start_adr; }
            set
            {

                _TI_start_adr = value;

                if (_viewModel.ChannelsAdressing != null)
                {
                    _viewModel.ChannelsAdressing.ParametersAdressing.Where(c => c.ParentDevice == this).Where(c => c.ParameterType == ParameterTypeEnum.Ti).ToList().ForEach(c =>
                    {
                        c.UpdateName();
                    });
                }

                OnPropertyChanged("TI_start_adr");
            }
        }

        public string StartAdrTiString
        {
            get
            {
                return TI_start_adr.ToString();
            }
            set
            {
                TI_start_adr = InputValueValidator.ConvertToUint16Valid(value, TI_start_adr);

                OnPropertyChanged("StartAdrTiString");
            }
        }

        private ushort _TU_start_adr;
        public ushort TU_start_adr
        {
            get { return _TU_start_adr; }
            set
            {

                _TU_start_adr = value;
                if (_viewModel.ChannelsAdressing != null)
                {
                    _viewModel.ChannelsAdressing.ParametersAdressing.Where(c => c.ParentDevice == this).Where(c => c.ParameterType == ParameterTypeEnum.Tu).ToList().ForEach(c =>
                    {
                        c.UpdateName();
                    });
                }

                OnPropertyChanged("TU_start_adr");
            }
        }

        public string StartAdrTuString
        {
            get
            {
                return TU_start_adr.ToString();
            }
            set
            {
                TU_start_adr = InputValueValidator.ConvertToUint16Valid(value, TU_start_adr);

                OnPropertyChanged("StartAdrTuString");
            }
        }

        private ushort _numTC;

        /// <summary>
        /// These three set the backing fields directly, with no limit check, no RefreshParameters
        /// call and no change notice, so the addressing table keeps its rows and bindings keep
        /// showing the old values.
        /// </summary>
        public ushort num_TC_withoutEvent { get => _numTC; set => _numTC = value; }
        public ushort num_TI_withoutEvent { get => _numTI; set => _numTI = value; }
        public ushort num_TU_withoutEvent { get => _numTU; set => _numTU = value; }

        public ushort num_TC
        {
            get
            {
                return _numTC;
            }
            set
            {

                _numTC = value;

                ushort max = 0;

                // Sums the counts of the other devices; the sum is ushort and wraps on overflow.
                _viewModel.Devices.ListDevices.ForEach((d) => { if (d != this) max += d.num_TC; });
                // Remaining budget for this device: if the other devices hold 1000 and 2000 Ts,
                // max becomes 4096 - 3000 = 1096, and a sum of 4096 or more gives 0. Devices
                // outside ListDevices are never counted, and for such a device every listed device
                // counts as another device.
                max = (ushort)(max < 4096 ? 4096 - max : 0);

                // Values up to 4096 are kept as given and only larger ones are replaced by the
                // remaining budget (0 once the others use it up), so the total over all devices
                // is not bounded here.
                if (_numTC > 4096) _numTC = max;

                // Makes this device's number of Ts rows in the addressing table equal the stored
                // value, adding or removing rows as needed.
                RefreshParameters(_numTC, ParameterTypeEnum.Ts);

                OnPropertyChanged("num_TC");
                OnPropertyChanged("NumTsString");
            }
        }

        public string NumTsString
        {
            get
            {
                return num_TC.ToString();
            }
            set
            {
                num_TC = InputValueValidator.ConvertToUint16Valid(value, num_TC);
                OnPropertyChanged("NumTsString");
            }
        }

        private ushort _numTI;

        public ushort num_TI
        {
            get
            {
                return _numTI;
            }
            set
            {

                _numTI = value;

                ushort max = 0;

                _viewModel.Devices.ListDevices.ForEach((d) => { if (d != this) max += d.num_TI; });

                // Same rule as num_TC with a limit of 8192: if the others hold 8000, the budget is
                // 192, so 9000 becomes 192 while 500 is kept as given.
                max = (ushort)(max < 8192 ? 8192 - max : 0);

                if (_numTI > 8192) _numTI = max;

                RefreshParameters(_numTI, ParameterTypeEnum.Ti);

                OnPropertyChanged("num_TI");
                OnPropertyChanged("NumTiString");
            }
        }

        public string NumTiString
        {
            get
            {
                return num_TI.ToString();
            }
            set
            {
                num_TI = InputValueValidator.ConvertToUint16Valid(value, num_TI);
                OnPropertyChanged("NumTiString");
            }
        }

        private ushort _numTU;

        public ushort num_TU
        {
            get
            {
                return _numTU;
            }
            set
            {

                _numTU = value;

                ushort max = 0;

                _viewModel.Devices.ListDevices.ForEach((d) => { if (d != this) max += d.num_TU; });

                // Limit of 256: with 200 held by the others, 300 is cut to 56, while 100 is kept
                // and the total reaches 300.
                max = (ushort)(max < 256 ? 256 - max : 0);

                if (_numTU > 256) _numTU = max;

                RefreshParameters(_numTU, ParameterTypeEnum.Tu);

                OnPropertyChanged("num_TU");
                OnPropertyChanged("NumTuString");
            }
        }

        public string NumTuString
        {
            get
            {
                return num_TU.ToString();
            }
            set
            {
                num_TU = InputValueValidator.ConvertToUint16Valid(value, num_TU);
                OnPropertyChanged("NumTuString");
            }
        }

        private IpAddress2 _ip;

        /// <summary>
        /// Created in the constructor, so Copy can write IP.IPstring directly unless null has been
        /// assigned here.
        /// </summary>
        public IpAddress2 IP
        {
            get
            {

                return _ip;
            }
            set
            {
                _ip = value;
                OnPropertyChanged("IP");
            }
        }

        /// <summary>
        /// Copies settings from another device, leaving address_device, IsReserving and
        /// ReserveDevice as they are. The counts go through their setters, so this device gets rows
        /// of its own in the addressing table. Devices adds a new device to ListDevices before
        /// calling this, so those rows are placed at its position.
        /// </summary>
        public void Copy(Device device)
        {
            Port = device.Port;
            // The round trip is exact: a stored 5 reads as 10, and setting 10 stores 5 again.
            timeout_after_receive = device.timeout_after_receive;
            disable_opros = device.disable_opros;
            enable101 = device.enable101;
            blockDataStructure = device.blockDataStructure;

            TC_start_adr = device.TC_start_adr;
            TI_start_adr = device.TI_start_adr;
            TU_start_adr = device.TU_start_adr;

            num_TC = device.num_TC;
            num_TI = device.num_TI;
            num_TU = device.num_TU;

            // Writes the address text into this device's own IpAddress2 rather than sharing the
            // other device's object.
            IP.IPstring = device.IP.IPstring;

        }

        /// <summary>
        /// Renames every row of the addressing table, not only this device's rows. Unlike the
        /// start-address setters, this path needs ChannelsAdressing to be non-null.
        /// </summary>
        public void RefreshName()
        {
            OnPropertyChanged("Name");
            _viewModel.ChannelsAdressing.ParametersAdressing.ForEach(p =>
            {
                p.UpdateName();
            });
        }

        /// <summary>
        /// The rows are kept grouped: rows of other types first, then Ts, then Ti, then Tu, with each group
        /// ordered by device. This finds the end of this device's group of the given type and
        /// inserts or removes rows there.
        /// </summary>
        private void RefreshParameters(ushort num, ParameterTypeEnum type)
        {

            // Number of rows of this type that this device owns now; the method only changes the
            // table when num differs from it.
            int count = _viewModel.ChannelsAdressing.ParametersAdressing.Where(c => c.ParentDevice == this).Where(c => c.ParameterType == type).ToList().Count;

            if (num > count)
            {

                // Example: two rows of other types, then Ts rows for devices A, B and C numbering
                // 3, 2 and 1. Raising B's Ts count to 4 gives count 2 and rowsToAdd 2; groupEnd
                // becomes 2 + 3 + 2 = 7, so the new rows go to 7 and 8, after B's rows and before
                // C's.
                int rowsToAdd = num - count;

                int groupEnd = 0;

                // Starts from the count of rows that are not Ts, Ti or Tu, so Ts rows begin right
                // after them.
                groupEnd += _viewModel.ChannelsAdressing.ParametersAdressing.Where(c => c.ParameterType != ParameterTypeEnum.Ts && c.ParameterType != ParameterTypeEnum.Ti && c.ParameterType != ParameterTypeEnum.Tu).ToList().Count;


                if (type == ParameterTypeEnum.Ti)
                {
                    groupEnd += _viewModel.ChannelsAdressing.ParametersAdressing.Where(c => c.ParameterType == ParameterTypeEnum.Ts).ToList().Count;
                }
                if (type == ParameterTypeEnum.Tu)
                {
                    groupEnd += _viewModel.ChannelsAdressing.ParametersAdressing.Where(c => c.ParameterType == ParameterTypeEnum.Ts || c.ParameterType == ParameterTypeEnum.Ti).ToList().Count;
                }

                // Adds the rows of this type belonging to each device up to and including this
                // one, so groupEnd ends up just past this device's last row.
                foreach (Device device in _viewModel.Devices.ListDevices)
                {
                    groupEnd += _viewModel.ChannelsAdressing.ParametersAdressing.Where(c => c.ParentDevice == device).Where(c => c.ParameterType == type).ToList().Count;
                    // A device outside ListDevices never matches, so the loop runs to the end and
                    // groupEnd becomes the end of this type's group for all listed devices.
                    if (device == this)
                        break;
                }
                for (int i = 0; i < rowsToAdd; i++)
                {
                    // Each new row gets one ChannelAddress per entry in _viewModel.Channels, built
                    // with this type and true.
                    ParameterAddress parameterAddress = new ParameterAddress(_viewModel, this, type);
                    for (int j = 0; j < _viewModel.Channels.Count; j++)
                    {
                        parameterAddress.ChannelAddresses.Add(new ChannelAddress(parameterAddress, _viewModel.Channels[j], type, true));
                    }
                    // Inserting at groupEnd + i keeps the new rows in order one after another; an
                    // index at or past the end appends instead.
                    if (groupEnd + i < _viewModel.ChannelsAdressing.ParametersAdressing.Count)
                    {
                        _viewModel.ChannelsAdressing.ParametersAdressing.Insert(groupEnd + i, parameterAddress);
                        continue;
                    }
                    _viewModel.ChannelsAdressing.ParametersAdressing.Add(parameterAddress);
                }
            }
            else if (num < count)
            {
                // Example: two rows of other types, Ts rows for A, B and C numbering 3, 5 and 1,
                // and B's count set to 2. rowsToRemove is 3 and groupEnd is 2 + 3 + 5 = 10, so
                // index 7 is removed three times. Each removal shifts later rows down, so B's rows
                // at 7, 8 and 9 go, and C's row ends up at 7.
                int rowsToRemove = count - num;
                int groupEnd = 0;
                groupEnd += _viewModel.ChannelsAdressing.ParametersAdressing.Where(c => c.ParameterType != ParameterTypeEnum.Ts && c.ParameterType != ParameterTypeEnum.Ti && c.ParameterType != ParameterTypeEnum.Tu).ToList().Count;


                if (type == ParameterTypeEnum.Ti)
                {
                    groupEnd += _viewModel.ChannelsAdressing.ParametersAdressing.Where(c => c.ParameterType == ParameterTypeEnum.Ts).ToList().Count;
                }
                if (type == ParameterTypeEnum.Tu)
                {
                    groupEnd += _viewModel.ChannelsAdressing.ParametersAdressing.Where(c => c.ParameterType == ParameterTypeEnum.Ts || c.ParameterType == ParameterTypeEnum.Ti).ToList().Count;
                }

                foreach (Device device in _viewModel.Devices.ListDevices)
                {
                    groupEnd += _viewModel.ChannelsAdressing.ParametersAdressing.Where(c => c.ParentDevice == device).Where(c => c.ParameterType == type).ToList().Count;
                    if (device == this)
                        break;
                }

                for (int i = 0; i < rowsToRemove; i++)
                {
                    // Removes a row before groupEnd on each pass, repeating rowsToRemove times, to cut the excess
                    // from this device's rows; an index past the end removes the last row instead.
                    if (groupEnd - rowsToRemove < _viewModel.ChannelsAdressing.ParametersAdressing.Count)
                    {
                        _viewModel.ChannelsAdressing.ParametersAdressing.RemoveAt(groupEnd - rowsToRemove);
                        continue;
                    }
                    _viewModel.ChannelsAdressing.ParametersAdressing.RemoveAt(_viewModel.ChannelsAdressing.ParametersAdressing.Count - 1);

                }
            }
        }




        public Device(Encs3mViewModel encsViewModel)
        {
            _viewModel = encsViewModel;
            IP = new IpAddress2();

            DisableOprosChangeCommand = new DelegateCommand((a) => DisableOprosChange());
        }

        public ObservableCollection<ContextMenuItem> DevicesContextMenuItems { get; set; }

        public DelegateCommand DisableOprosChangeCommand { get; set; }


        private void DisableOprosChange()
        {
            disable_opros = !disable_opros;
            OnPropertyChanged("disable_opros");
        }
    }
}
