/*
 * Holds one device's settings for the parent Encs3mViewModel and keeps that model's shared
 * ParametersAdressing list in step with them. Most numeric settings have a string twin for the
 * view, which parses the text through InputValueValidator and then goes through the numeric
 * setter, so clamps and notifications apply to typed input too. Setting num_TC, num_TI or num_TU
 * calls RefreshParameters, which inserts or removes this device's entries of the matching type at
 * the position of its block. The device's IED number and the placement of its entries both come
 * from its position in the parent's ListDevices, so they change whenever that list is reordered,
 * grown or shrunk.
 */
using System;
using System.Linq;
using System.Collections.ObjectModel;
using PeldeZa.Encs.Common;
using PeldeZa.Properties;
using PeldeZa.Extensions;
using PeldeZa.Devices.Encs.Encs3m.Model;

namespace PeldeZa.Devices.Encs.Encs3m.ViewModel
{
    public class EncsDevice : NotifyPropertyChanged
    {
        #region VariableDeclaration
        
        /// <summary>
        /// Source of the device lists, ports, channels and parameter-address list that the derived
        /// properties and RefreshParameters read on every access.
        /// </summary>
        Encs3mViewModel _parentViewModel;
        /// <summary>
        /// Explicit reserve target; ReserveDevice may return a fallback while this is null.
        /// </summary>
        EncsDevice _reserveDevice;

        #endregion
        #region ConstructorDeclaration
        /// <summary>
        /// Starts with its own IP_adr, so Copy can write IPstring into it, and wires the command
        /// that toggles disable_opros.
        /// </summary>
        public EncsDevice(Encs3mViewModel encsViewModel)
        {
            _parentViewModel = encsViewModel;
            IP = new IP_adr();

            DisableOprosChangeCommand = new DelegateCommand((a)=>{DisableOprosChange(); });
        }
        #endregion

        #region PropertyDeclaration
        #region SystemIndex
        public byte deviceIndex
        {
            get
            {
                // 1-based position in the parent's ListDevices, or 0 when the device is not in it,
                // as for devices held only among reserves; the third main device gives 3 and so
                // Name IED3.
                return (byte)(_parentViewModel.Devices.ListDevices.IndexOf(this) < 0 ? (byte)0 : _parentViewModel.Devices.ListDevices.IndexOf(this) + 1);
            }
        }

        public string Name
        {
            get { return string.Format("IED{0}",deviceIndex); }
        }
        #endregion

        #region ListPropertyDeclaration
        /// <summary>
        /// Built anew on every read: one RS-485-n entry per async port, then one UDP-n entry per
        /// UDP port, each numbered from 1, so Port indexes into this list; 2 async ports and 1 UDP
        /// port give RS-485-1, RS-485-2, UDP-1. A null UdpPorts makes the lifted comparison false,
        /// so no UDP entries are added.
        /// </summary>
        public ObservableCollection<string> PortNames
        {
            get
            {
                ObservableCollection<string> names = new ObservableCollection<string>();
                for (int i = 0; i < _parentViewModel.AsyncPorts.Count; i++)
                {
                    names.Add(string.Format("RS-485-{0}", (i + 1)));
                }
                for (int i = 0; i < _parentViewModel.UdpPorts?.Count; i++)
                {
                    names.Add(string.Format("UDP-{0}", (i + 1)));
                }

                return names;

            }
        }
        public ObservableCollection<ContextMenuItem> DevicesContextMenuItems { get; set; }
        #endregion
        #region ReservingProperty
        public bool IsReserving { get; set; }
        #endregion
        #region IPProperties
        public bool IsHasIp
        {
            // True only for Port values 6 and 7; the Port setter raises a change for this
            // property.
            get { return (Port == 6 || Port == 7) ? true : false; }
        }
        #endregion

        #region EntireDeviceChangeProperty

        public ObservableCollection<EncsDevice> ListDevices
        {
            get { return _parentViewModel.Devices.ListDevices; }
        }

        /// <summary>
        /// A reserving device with no explicit target falls back to the first main device, or null
        /// if there is none; a non-reserving device returns the stored field as is. The setter
        /// stores the value without raising a change notification.
        /// </summary>
        public EncsDevice ReserveDevice
        {
            get
            {
                if (IsReserving)
                {
                    if (_reserveDevice != null)
                    {
                        return _reserveDevice;
                    }
                    else if (_parentViewModel.Devices.ListDevices.Count > 0)
                    {
                        return _parentViewModel.Devices.ListDevices[0];
                    }
                    return null;

                }
                return _reserveDevice;
            }
            set { _reserveDevice = value; }
        }
        #endregion

        #region SeparateChangeProperty
        byte _port;
        /// <summary>
        /// Setting Port also raises PortName and IsHasIp, which are both derived from it.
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

        public string PortName
        {
            // A Port past the end of PortNames shows the last name instead; Port 5 with three
            // names shows the third.
            get { return Port < PortNames.Count ? PortNames[Port] : PortNames[PortNames.Count - 1]; }

        }
        byte _timeout_after_receive;
        /// <summary>
        /// Stored halved and capped at 0x0F, so reads return even values from 0 to 30: writing 7
        /// stores 3 and reads back 6, while writing 40 stores 20, is capped to 15 and reads back
        /// 30.
        /// </summary>
        public byte timeout_after_receive
        {
            get { return Convert.ToByte((_timeout_after_receive * 2) & 0xFF); }
            set
            {
                _timeout_after_receive = Convert.ToByte(value / 2);
                _timeout_after_receive = _timeout_after_receive > 0x0F ? (byte)0x0F : _timeout_after_receive;
                OnPropertyChanged("timeout_after_receive");
            }
        }
        public string TimeoutAfterReceiveString
        {
            get { return timeout_after_receive.ToString(); }
            set
            {
                // Passes the current value along to the validator, then assigns through the
                // numeric setter so halving and the cap apply to typed text.
                timeout_after_receive = InputValueValidator.ConvertToByteValid(value,timeout_after_receive);
                OnPropertyChanged("TimeoutAfterReceiveString");
            }
        }


        bool _disable_opros;
        public bool disable_opros
        {
            get { return _disable_opros; }
            set
            {
                _disable_opros = value;
                OnPropertyChanged("disable_opros");
            }
        }
        public DelegateCommand DisableOprosChangeCommand { get; set; }
        /// <summary>
        /// Target of DisableOprosChangeCommand; inverts the flag through its own setter, which
        /// already raises the change.
        /// </summary>
        void DisableOprosChange()
        {
            disable_opros = !disable_opros;
            OnPropertyChanged("disable_opros");
        }
        bool _enable101;
        public bool enable101
        {
            get { return _enable101; }
            set
            {
                _enable101 = value;
                OnPropertyChanged("enable101");
            }
        }
        BlockDataStructure _blockDataStructure;
        public BlockDataStructure blockDataStructure
        {
            get { return _blockDataStructure; }
            set
            {
                _blockDataStructure = value;
                OnPropertyChanged("blockDataStructure");
            }
        }
        ushort _address_device = 1;
        public ushort address_device
        {
            get { return _address_device; }
            set
            {
                // Zero is replaced by 1, so the address is never 0; both string forms are raised
                // because they derive from this value.
                _address_device = (ushort)(value > 0 ? value : 1);
                OnPropertyChanged("address_device");
                OnPropertyChanged("DeviceAddressString");
                OnPropertyChanged("DeviceAddressHexString");
            }
        }
        public string DeviceAddressString
        {
            get { return address_device.ToString(); }
            set
            {
                address_device = InputValueValidator.ConvertToUint16Valid(value, address_device);
                OnPropertyChanged("DeviceAddressString");
            }
        }
        public string DeviceAddressHexString
        {
            // Uppercase hex padded to at least two digits: 10 gives 0A, 300 gives 12C.
            get { return string.Format("{0:X}", address_device).PadLeft(2, '0'); }
            set
            {
                // The parsed result goes through address_device, so the zero rule still applies.
                address_device = InputValueValidator.ConvertToUint16HexValid(value, address_device);
                OnPropertyChanged("DeviceAddressHexString");
            }
        }
        ushort _TC_start_adr;
        public ushort TC_start_adr
        {
            get { return _TC_start_adr; }
            set
            {
                _TC_start_adr = value;
                // After storing, calls UpdateName on each Ts entry owned by this device so those
                // entries are renamed after the change; the null check skips this while
                // ChannelsAdressing is not set.
                if (_parentViewModel.ChannelsAdressing != null)
                {
                    _parentViewModel.ChannelsAdressing.ParametersAdressing.Where((c) => c.ParentDevice == this).Where((c) => c.ParameterType == EncsParameterType.Ts).ToList().ForEach(c => c.UpdateName());
                }

                OnPropertyChanged("TC_start_adr");
            }
        }
        public string StartAdrTsString
        {
            get { return TC_start_adr.ToString(); }
            set
            {
                TC_start_adr = InputValueValidator.ConvertToUint16Valid(value, TC_start_adr);
                OnPropertyChanged("StartAdrTsString");
            }
        }
        ushort _TI_start_adr;
        public ushort TI_start_adr
        {
            get { return _TI_start_adr; }
            set
            {
                _TI_start_adr = value;
                if (_parentViewModel.ChannelsAdressing != null)
                {
                    // Same as TC_start_adr, but for this device's Ti entries.
                    _parentViewModel.ChannelsAdressing.ParametersAdressing.Where((c) => c.ParentDevice == this).Where((c) => c.ParameterType == EncsParameterType.Ti).ToList().ForEach(c => c.UpdateName());
                }
                OnPropertyChanged("TI_start_adr");
            }
        }
        public string StartAdrTiString
        {
            get { return TI_start_adr.ToString(); }
            set
            {
                TI_start_adr = InputValueValidator.ConvertToUint16Valid(value, TI_start_adr);
                OnPropertyChanged("StartAdrTiString");
            }
        }
        ushort _TU_start_adr;
        public ushort TU_start_adr
        {
            get { return _TU_start_adr; }
            set
            {
                _TU_start_adr = value;
                if (_parentViewModel.ChannelsAdressing != null)
                {
                    // Same as TC_start_adr, but for this device's Tu entries.
                    _parentViewModel.ChannelsAdressing.ParametersAdressing.Where((c) => c.ParentDevice == this).Where((c) => c.ParameterType == EncsParameterType.Tu).ToList().ForEach(c => c.UpdateName());
                }
                OnPropertyChanged("TU_start_adr");
            }
        }
        public string StartAdrTuString
        {
            get { return TU_start_adr.ToString(); }
            set
            {
                TU_start_adr = InputValueValidator.ConvertToUint16Valid(value, TU_start_adr);
                OnPropertyChanged("StartAdrTuString");
            }
        }
        ushort _numTC;
        /// <summary>
        /// Writes the same field as num_TC but skips the clamp, RefreshParameters and all
        /// notifications, so the parameter list is left untouched.
        /// </summary>
        public ushort num_TC_withoutEvent
        {
            get { return _numTC; }
            set
            {
                _numTC = value;
                
            }
        }

        ushort _numTI;
        /// <summary>
        /// Same as num_TC_withoutEvent, for the field behind num_TI.
        /// </summary>
        public ushort num_TI_withoutEvent
        {
            get { return _numTI; }
            set
            {
                _numTI = value;
            }
        }
        ushort _numTU;
        /// <summary>
        /// Same as num_TC_withoutEvent, for the field behind num_TU.
        /// </summary>
        public ushort num_TU_withoutEvent
        {
            get { return _numTU; }
            set
            {
                _numTU = value;
            }
        }
        public ushort num_TC
        {
            get { return _numTC; }
            set
            {
                // Stored before the sum is taken; the sum reads num_TC of every other device in
                // ListDevices and excludes this one.
                _numTC = value;
                ushort max = 0;
                _parentViewModel.Devices.ListDevices.ForEach((d) => { if (d != this) max += d.num_TC; });
                max = (ushort)(max < 4096 ? 4096 - max : 0);
                // Values up to 4096 are kept as given. A larger value is replaced by 4096 minus
                // the sum of num_TC over the other devices in ListDevices, or 0 if that sum
                // reaches 4096.
                if (_numTC > 4096)
                    _numTC = max;
                // Runs after any clamp, so the number of this device's Ts entries matches the
                // stored count.
                RefreshParameters(_numTC, EncsParameterType.Ts);
                OnPropertyChanged("num_TC");
                OnPropertyChanged("NumTsString");
            }
        }
        public string NumTsString
        {
            get { return num_TC.ToString(); }
            set
            {
                num_TC = InputValueValidator.ConvertToUint16Valid(value, num_TC);
                OnPropertyChanged("NumTsString");
            }
        }
        public ushort num_TI
        {
            get { return _numTI; }
            set
            {
                // Same scheme with a limit of 8192: if the other devices hold 8000 and 9000 is
                // entered, the value is over the limit and becomes 8192 - 8000 = 192; entering
                // 5000 is kept even though the total then reaches 13000.
                _numTI = value;
                ushort max = 0;
                _parentViewModel.Devices.ListDevices.ForEach((d) => { if (d != this) max += d.num_TI; });
                max = (ushort)(max < 8192 ? 8192 - max : 0);
                if (_numTI > 8192)
                    _numTI = max;
                RefreshParameters(_numTI, EncsParameterType.Ti);
                OnPropertyChanged("num_TI");
                OnPropertyChanged("NumTiString");
            }
        }
        public string NumTiString
        {
            get { return num_TI.ToString(); }
            set
            {
                num_TI = InputValueValidator.ConvertToUint16Valid(value, num_TI);
                OnPropertyChanged("NumTiString");
            }
        }
        public ushort num_TU
        {
            get { return _numTU; }
            set
            {
                // Same scheme with a limit of 256, applied to Tu entries.
                _numTU = value;
                ushort max = 0;
                _parentViewModel.Devices.ListDevices.ForEach((d) => { if (d != this) max += d.num_TU; });
                max = (ushort)(max < 256 ? 256 - max : 0);
                if (_numTU > 256)
                    _numTU = max;
                RefreshParameters(_numTU, EncsParameterType.Tu);
                OnPropertyChanged("num_TU");
                OnPropertyChanged("NumTuString");
            }
        }
        public string NumTuString
        {
            get { return num_TU.ToString(); }
            set
            {
                num_TU = InputValueValidator.ConvertToUint16Valid(value, num_TU);
                OnPropertyChanged("NumTuString");
            }
        }
        IP_adr _ip;
        public IP_adr IP
        {
            get { return _ip; }
            set { _ip = value; OnPropertyChanged("IP");}
        }
        #endregion
        #endregion
        #region MethodDeclaration
        /// <summary>
        /// Copies every setting except address_device, IsReserving and ReserveDevice. The counts go
        /// through their setters, so the clamps apply and RefreshParameters creates this device's
        /// own parameter entries; the IP is written as a string into this device's own IP_adr
        /// object.
        /// </summary>
        public void Copy(EncsDevice device)
        {
            Port = device.Port;
            timeout_after_receive = device.timeout_after_receive;
            disable_opros = device.disable_opros;
            enable101 = device.enable101;
            blockDataStructure = device.blockDataStructure;
            TC_start_adr = device.TC_start_adr;
            TI_start_adr= device.TI_start_adr;
            TU_start_adr = device.TU_start_adr;
            num_TC = device.num_TC;
            num_TI = device.num_TI;
            num_TU = device.num_TU;
            IP.IPstring = device.IP.IPstring;
        }
        /// <summary>
        /// Called on each device after the device list changes, since deviceIndex and Name shift
        /// with position.
        /// </summary>
        public void RefreshName()
        {
            OnPropertyChanged("Name");
            // Renames every entry in ParametersAdressing, not only this device's.
            _parentViewModel.ChannelsAdressing.ParametersAdressing.ForEach(p=>p.UpdateName());
        }
        /// <summary>
        /// Makes this device own exactly num entries of the given type, adding new ones or deleting
        /// its last ones at the position of its block in ParametersAdressing.
        /// </summary>
        void RefreshParameters(ushort num,EncsParameterType type)
        {
            // temp is how many entries of this type this device currently owns.
            int temp = _parentViewModel.ChannelsAdressing.ParametersAdressing.Where((c) => c.ParentDevice == this).Where((c) => c.ParameterType == type).ToList().Count;
            if (num > temp)//(1) добавление недостающих каналов
            {
                int add=num - temp;
                
                ////////////////////////////////////////////////////////////////////////////////
                //index обозначает индекс до параметров других устройств
                int index = 0;

                // Starts index after the entries that precede the block for this type: for Tu,
                // those of types other than Tu, Ts, Ti and AnalogIn; for Ts, additionally the Tu
                // entries; for Ti, additionally all Ts entries; for AnalogIn, all Ts and Ti
                // entries.
                index += _parentViewModel.ChannelsAdressing.ParametersAdressing.Where((c) => c.ParameterType != type &&
                                                                                             c.ParameterType != EncsParameterType.Ts &&
                                                                                             c.ParameterType != EncsParameterType.Ti &&
                                                                                             c.ParameterType != EncsParameterType.AnalogIn).ToList().Count;
                if(type==EncsParameterType.Ti)
                    index+= _parentViewModel.ChannelsAdressing.ParametersAdressing.Where((c) => c.ParameterType == EncsParameterType.Ts && c.ParameterType != EncsParameterType.Ti).ToList().Count;
                if (type == EncsParameterType.AnalogIn)
                    index += _parentViewModel.ChannelsAdressing.ParametersAdressing.Where((c) => c.ParameterType == EncsParameterType.Ts || 
                                                                                                    c.ParameterType == EncsParameterType.Ti).ToList().Count;

                // Adds each device's entries of this type up to and including this one, so index
                // lands just past this device's last entry; a device absent from ListDevices never
                // breaks out and index reaches the end of the whole block. With 2 entries of other
                // types, 10 Ts, devices A (3 Ti), B (2 Ti), C (4 Ti), raising B's count to 5 gives
                // index 2+10+3+2 = 17.
                foreach (EncsDevice device in _parentViewModel.Devices.ListDevices)
                {
                    index += _parentViewModel.ChannelsAdressing.ParametersAdressing.Where((c) => c.ParentDevice == device).Where((c) => c.ParameterType == type).ToList().Count;
                    if (device == this) break;
                }
                ////////////////////////////////////////////////////////////////////////////////
                for (int i = 0; i < add; i++)
                {
                    EncsParameterAddress parameter = new EncsParameterAddress(_parentViewModel, this, type);
                    // Each new entry gets one EncsChannelAddress per channel in the parent's
                    // Channels, in channel order.
                    for (int j = 0; j < _parentViewModel.Channels.Count; j++)
                    {
                        parameter.EncsChannelAddresses.Add(new EncsChannelAddress(parameter, _parentViewModel.Channels[j], type, true));
                    }
                    // Inserting at index + i keeps the new entries contiguous and in order after
                    // the device's existing ones; beyond the end of the list they are appended.
                    if (index + i < _parentViewModel.ChannelsAdressing.ParametersAdressing.Count)
                        _parentViewModel.ChannelsAdressing.ParametersAdressing.Insert(index + i, parameter);
                    else
                        _parentViewModel.ChannelsAdressing.ParametersAdressing.Add(parameter);
                }
            }
            else if (num < temp)//(2) удаление каналов
            {
                
                int erase=temp - num;
                
                ////////////////////////////////////////////////////////////////////////////////
                //index - обозначает индекс первого устройства, которое этот прибор может удалить
                int index = 0;
                // Same index as in the adding branch: just past this device's last entry of the
                // type.
                index += _parentViewModel.ChannelsAdressing.ParametersAdressing.Where((c) => c.ParameterType != type &&
                                                                                             c.ParameterType != EncsParameterType.Ts &&
                                                                                             c.ParameterType != EncsParameterType.Ti &&
                                                                                             c.ParameterType != EncsParameterType.AnalogIn).ToList().Count;
                if (type == EncsParameterType.Ti)
                    index += _parentViewModel.ChannelsAdressing.ParametersAdressing.Where((c) => c.ParameterType == EncsParameterType.Ts && c.ParameterType != EncsParameterType.Ti).ToList().Count;
                if (type == EncsParameterType.AnalogIn)
                    index += _parentViewModel.ChannelsAdressing.ParametersAdressing.Where((c) => c.ParameterType == EncsParameterType.Ts ||
                                                                                                    c.ParameterType == EncsParameterType.Ti).ToList().Count;
                foreach (EncsDevice device in _parentViewModel.Devices.ListDevices)
                {
                    index += _parentViewModel.ChannelsAdressing.ParametersAdressing.Where((c) => c.ParentDevice == device).Where((c) => c.ParameterType == type).ToList().Count;
                    if (device == this) break;
                }
               ////////////////////////////////////////////////////////////////////////////////
                for (int i = 0; i < erase; i++)
                {

                    // Removing at index - erase each time lets later entries shift down, so erase
                    // removals take away the device's last erase entries; with 5 Ti entries at 15
                    // to 19 and a new count of 2, index is 20 and three removals at 17 delete what
                    // was at 17, 18 and 19.
                    if (index - erase < _parentViewModel.ChannelsAdressing.ParametersAdressing.Count)
                        _parentViewModel.ChannelsAdressing.ParametersAdressing.RemoveAt(index - erase);
                    else
                        _parentViewModel.ChannelsAdressing.ParametersAdressing.RemoveAt(_parentViewModel.ChannelsAdressing.ParametersAdressing.Count - 1);
                }
            }
        }

        #endregion
    }
}
