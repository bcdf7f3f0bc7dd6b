/*
 * Describes one channel: a name, an Ethernet interface picked from a list built from the owning
 * BkvViewModel, an IP address, a port and an address. The numeric fields also have string forms
 * for text entry. The view model given to the constructor is kept only so the interface list can
 * be rebuilt on each read of InterfacePortList. NameForLog joins Name with the selected
 * interface's short description.
 */
using PeldeZa.Encs.Common;
using EnsCommon;
using System.Collections.Generic;

namespace PeldeZa.Devices.Bkv.ViewModel
{
    public class BkvChannel:NotifyPropertyChanged
    {
        private BkvViewModel _viewModel;

        public string Name { get; set; }
        /// <summary>
        /// With Name "Ch1" and no interface selected, InterfacePortString is empty and this yields
        /// "Ch1 ()".
        /// </summary>
        public string NameForLog { get { return Name + " (" + InterfacePortString + ")"; } }
        public bool DisableSocket { get; set; }
        /// <summary>
        /// A new list is requested from BkvFeatures on every get, so it follows the view model's
        /// current state rather than a snapshot.
        /// </summary>
        public List<EnumDescriptor> InterfacePortList { get { return BkvFeatures.GetListEthernetPort(_viewModel); } }
        private EnumDescriptor _interfacePort;
        public EnumDescriptor InterfacePort
        {
            get { return _interfacePort; }
            set
            {
                // Assigning a descriptor equal by == to the current one returns early without
                // raising a notification.
                if (_interfacePort == value) 
                    return;

                _interfacePort = value;
                OnPropertyChanged("InterfacePort");
            }
        }
        public string InterfacePortString { get { return ((InterfacePort == null) ? string.Empty : InterfacePort.ShortDescription); } }
        public IpAddress2 IP { get; set; }
        private ushort _port;
        public ushort Port
        {
            get { return _port; }
            set
            {
                _port = value;
                OnPropertyChanged("Port");
                OnPropertyChanged("PortString");
            }
        }
        public string PortString
        {
            get { return Port.ToString(); }
            set
            {
                // Typed text flows through Port's setter, which raises both Port and PortString
                // before this line raises PortString again.
                Port = InputValueValidator.ConvertToUint16Valid(value, Port);
                OnPropertyChanged("PortString");
            }
        }


        private ushort _address;
        public ushort Address
        {
            get { return _address; }
            set
            {
                _address = value;
                OnPropertyChanged("Address");
                OnPropertyChanged("AddressString");
            }
        }
        public string AddressString
        {
            get { return Address.ToString(); }
            set
            {
                Address = InputValueValidator.ConvertToUint16Valid(value, Address);
                OnPropertyChanged("AddressString");
            }
        }


        public BkvChannel(BkvViewModel viewModel)
        {
            _viewModel = viewModel;
            // IP starts as a fresh IpAddress2 rather than null, so code reading its members works
            // before anything is assigned.
            IP = new IpAddress2();
        }     
    }

}
