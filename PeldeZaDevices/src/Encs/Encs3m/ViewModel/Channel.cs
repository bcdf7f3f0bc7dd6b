/*
 * Holds the editable settings of one communication channel for a view model that owns the channel
 * list and the per-parameter channel addressing. Numeric values have paired string properties for
 * text binding: the string setter converts the input through InputValueValidator and assigns the
 * typed property, so both names are raised. Setting either start address pushes the change into
 * every matching parameter's channel address at this channel's position in the owner's Channels
 * list, then re-checks all addressing. The constructor builds a context-menu command that opens a
 * modal edit window centred on the clicked grid cell.
 */
using PeldeZa.Devices.Encs.Encs3m.View;
using PeldeZa.Encs.Common;
using PeldeZa.Extensions;
using EnsCommon;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace PeldeZa.Devices.Encs.Encs3m.ViewModel
{
    public class Channel : NotifyPropertyChanged
    {
        /// <summary>
        /// Owning view model, assigned in the constructor. It supplies Channels for the
        /// position-based properties and ChannelsAdressing for the address refresh.
        /// </summary>
        Encs3mViewModel _viewModel;

        private string _name;
        public string Name
        {
            get => _name;
            set
            {
                _name = value;
                OnPropertyChanged(nameof(Name));
                // FullName is computed from Name and InterfaceName, so it is raised here as well;
                // the InterfaceName setter does the same.
                OnPropertyChanged(nameof(FullName));
            }
        }

        private string _commonName;
        public string InterfaceName
        {
            get
            {
                return _commonName;
            }
            set
            {
                _commonName = value;
                OnPropertyChanged(nameof(InterfaceName));
                OnPropertyChanged(nameof(FullName));
            }
        }

        public string FullName
        {
            get
            {
                // Combines both names: Name "Ch1" and InterfaceName "RS485" give "Ch1 (RS485)". A
                // null part interpolates as empty text.
                return $"{Name} ({InterfaceName})";
            }
        }

        public bool ChannelEven
        {
            get
            {
                // Parity of this channel's position in the owner's list: index 0 gives true, 1
                // gives false and 2 gives true. A channel missing from the list gets -1 from
                // IndexOf, -1 % 2 is -1 in C#, and the result is true.
                return (_viewModel.Channels.IndexOf(this) % 2) <= 0;
            }
        }

        /// <summary>
        /// These visibility values are plain auto-properties, so changing them raises no
        /// PropertyChanged, unlike the backed properties below.
        /// </summary>
        public Visibility PortVisibility { get; set; }
        public AsyncPort PortSettings { get; set; }

        public Visibility IpVisibility { get; set; }
        private IpAddress2 _ip;
        public IpAddress2 IP
        {
            set
            {
                _ip = value;
                OnPropertyChanged(nameof(IP));
            }
            get { return _ip; }
        }

        public Visibility portVisibility { get; set; }
        private UInt16 _port;
        public UInt16 PortNumber
        {
            set
            {
                _port = value;
                OnPropertyChanged(nameof(PortNumber));
            }
            get { return _port; }
        }

        public string PortString
        {
            set
            {
                // The current PortNumber is passed along with the text, and the result is stored
                // through PortNumber, which raises its own name. PortString is then raised so the
                // box re-reads the formatted stored value.
                PortNumber = InputValueValidator.ConvertToUint16Valid(value, PortNumber);
                OnPropertyChanged(nameof(PortString));
            }
            get
            {
                return PortNumber.ToString();
            }
        }

        private UInt16 _address;
        public UInt16 Address
        {
            set
            {
                _address = value;
                OnPropertyChanged(nameof(Address));
            }
            get { return _address; }
        }

        public string AddressString
        {
            set
            {
                // Same conversion pattern as PortString, with Address passed as the current value.
                Address = InputValueValidator.ConvertToUint16Valid(value, Address);
                OnPropertyChanged(nameof(AddressString));
            }
            get
            {
                return Address.ToString();
            }
        }

        private bool _enableTU;
        public bool EnableTU
        {
            set
            {
                _enableTU = value;
                // This flag and the ones that follow raise their names as string literals, so
                // renaming a property means editing its literal too.
                OnPropertyChanged("EnableTU");
            }
            get { return _enableTU; }
        }

        private bool _enableProgramming;
        public bool EnableProgramming
        {
            set
            {
                _enableProgramming = value;
                OnPropertyChanged("EnableProgramming");
            }
            get { return _enableProgramming; }
        }

        private bool _enableSynhTime;
        public bool EnableSynhTime
        {
            set
            {
                _enableSynhTime = value;
                OnPropertyChanged("EnableSynhTime");
            }
            get { return _enableSynhTime; }
        }

        private bool _enableSverhadaptive;
        public bool EnableSverhadaptive
        {
            set
            {
                _enableSverhadaptive = value;
                OnPropertyChanged("EnableSverhadaptive");
            }
            get { return _enableSverhadaptive; }
        }

        private bool _overwriteDefaultPort;
        public bool OverwriteDefaultPort
        {
            set
            {
                _overwriteDefaultPort = value;
                OnPropertyChanged("OverwriteDefaultPort");
            }
            get { return _overwriteDefaultPort; }
        }

        private SocketStateEnum _socketState;
        public SocketStateEnum SocketState
        {
            set
            {
                _socketState = value;
                OnPropertyChanged("SocketState");
            }
            get { return _socketState; }
        }

        private bool _NT;
        public bool NetworkTimeEnabled
        {
            set
            {
                _NT = value;
                OnPropertyChanged("NetworkTimeEnabled");
            }
            get { return _NT; }
        }

        private bool _IV;
        public bool InvertValue
        {
            set
            {
                _IV = value;
                OnPropertyChanged("InvertValue");
            }
            get { return _IV; }
        }

        private EthernetPortEnum _selectEthPort;
        public EthernetPortEnum SelectEthPort
        {
            set
            {
                _selectEthPort = value;
                OnPropertyChanged("SelectEthPort");
            }
            get { return _selectEthPort; }
        }

        private bool _disableBackgroundTI;
        public bool DisableBackgroundTI
        {
            set
            {
                _disableBackgroundTI = value;
                OnPropertyChanged("DisableBackgroundTI");
            }
            get { return _disableBackgroundTI; }
        }

        private bool _disableBackgroundTC;
        public bool DisableBackgroundTC
        {
            set
            {
                _disableBackgroundTC = value;
                OnPropertyChanged("DisableBackgroundTC");
            }
            get { return _disableBackgroundTC; }
        }

        private bool _enableCompressTxAlgoritm;
        public bool EnableCompressTxAlgoritm
        {
            set
            {
                _enableCompressTxAlgoritm = value;
                OnPropertyChanged("EnableCompressTxAlgoritm");
            }
            get { return _enableCompressTxAlgoritm; }
        }

        public Visibility blockDataStructureVisibility { get; set; }
        private BlockDataStructure _blockDataStructure;
        public BlockDataStructure blockDataStructure
        {
            set
            {
                _blockDataStructure = value;
                OnPropertyChanged("blockDataStructure");
            }
            get { return _blockDataStructure; }
        }

        private uint _startAdressTI;
        public uint StartAdressTI
        {
            get
            {
                return _startAdressTI;
            }
            set
            {
                _startAdressTI = value;
                OnPropertyChanged(nameof(StartAdressTI));
                OnPropertyChanged(nameof(StartAdressTiString));
                // This needs the channel to be in the owner's Channels list and each parameter's
                // ChannelAddresses to hold an entry at that same index, because the index from
                // Channels is used directly on ChannelAddresses. Only Ti parameters are refreshed.
                // If ChannelsAdressing is null, this step and the check below are both skipped.
                _viewModel.ChannelsAdressing?.ParametersAdressing
                    .Where(c => c.ParameterType == ParameterTypeEnum.Ti)
                    .ForEach(c => c.ChannelAddresses[_viewModel.Channels.IndexOf(this)].UpdateAddressing());
                // Runs after the refresh so the check sees the channel addresses computed from the
                // new offset.
                _viewModel.ChannelsAdressing?.CheckAllAddressing();
            }
        }
        public string StartAdressTiString
        {
            get
            {
                return StartAdressTI.ToString();
            }
            set
            {
                // The converted value goes through StartAdressTI, so text input also triggers the
                // addressing refresh and check.
                StartAdressTI = InputValueValidator.ConvertToUint32Valid(value, StartAdressTI);
                OnPropertyChanged(nameof(StartAdressTiString));
            }
        }

        private uint _startAdressTC;
        public uint StartAdressTC
        {
            get
            {
                return _startAdressTC;
            }
            set
            {
                _startAdressTC = value;
                OnPropertyChanged(nameof(StartAdressTC));
                OnPropertyChanged(nameof(StartAdressTsString));
                // Mirrors StartAdressTI: the TC offset refreshes Ts parameters, and the
                // StartAdressTsString text is raised with it.
                _viewModel.ChannelsAdressing?.ParametersAdressing
                    .Where(c => c.ParameterType == ParameterTypeEnum.Ts)
                    .ForEach(c => c.ChannelAddresses[_viewModel.Channels.IndexOf(this)].UpdateAddressing());
                _viewModel.ChannelsAdressing?.CheckAllAddressing();
            }
        }
        public string StartAdressTsString
        {
            get
            {
                return StartAdressTC.ToString();
            }
            set
            {
                StartAdressTC = InputValueValidator.ConvertToUint32Valid(value, StartAdressTC);
                OnPropertyChanged(nameof(StartAdressTsString));
            }
        }

        public Color Color { get; set; }

        public ObservableCollection<ContextMenuItem> ChannelContextMenuItems { get; set; }

        #region CONTERCT MENU HANDLERS
        public DelegateCommand EditAddressOffset { get; set; }
        private bool CanEditAddressOffset()
        {
            return true;
        }
        private void EditAddressOffsetChannelsFunction()
        {
            // Expects the command's sender to be the DataGridCell the menu was opened on, because
            // that cell's screen position anchors the window.
            var sender_cell = EditAddressOffset.sender as System.Windows.Controls.DataGridCell;

            var channelEditWindow = new ChannelEditWindow(this);
            var senderLocation = sender_cell.PointToScreen(new System.Windows.Point(0, 0));
            // Centres the window on the cell's top-left corner. A cell at screen point (400, 300)
            // and a 200×100 window give Left 300 and Top 250.
            channelEditWindow.Left = senderLocation.X - (channelEditWindow.Width / 2);
            channelEditWindow.Top = senderLocation.Y - (channelEditWindow.Height / 2);
            channelEditWindow.Title = FullName;

            try
            {
                // The call is modal and returns when the window closes. An exception from showing
                // the window is logged and not rethrown.
                channelEditWindow.ShowDialog();
            }
            catch (Exception ex)
            {
                AppServices.Log.Write(ex);
            }
        }

        public DelegateCommand StartPolling { get; set; }
        private bool CanStartPolling()
        {
            return true;
        }
        private void StartPollingHandler()
        {
        }
        #endregion

        public Channel(Encs3mViewModel viewModel)
        {
            _viewModel = viewModel;
            // Hidden keeps the layout space of the IP and port fields while they are invisible,
            // and Collapsed removes the block-structure area from layout.
            IpVisibility = Visibility.Hidden;
            PortVisibility = Visibility.Hidden;
            blockDataStructureVisibility = Visibility.Collapsed;

            #region CONTERCT MENU DEFFINATIONS
            // EditAddressOffset's can-execute check always returns true.
            EditAddressOffset = new DelegateCommand(a => EditAddressOffsetChannelsFunction(), p => CanEditAddressOffset());
            StartPolling = new DelegateCommand(a => StartPollingHandler(), p => CanStartPolling());

            ChannelContextMenuItems = new ObservableCollection<ContextMenuItem>();
            // The label is built once from FullName as it is at this point. Name and InterfaceName
            // are still null here, so FullName gives " ()", and later name changes do not alter
            // the stored text.
            ChannelContextMenuItems.Add(new ContextMenuItem(
                $"{Properties.Localization.SetOffsetAddressesFor} {FullName}", EditAddressOffset)
            );

            #endregion
        }
    }
}
