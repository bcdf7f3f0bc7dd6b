/*
 * A dialog for editing the address settings of one or more channels at once. The constructor
 * copies the given channel's five start addresses, output table and address type into the window's
 * own fields and selects that channel in the grid. Edits change only these fields until one of the
 * two OK buttons copies its group of values onto every channel selected in the grid. The window
 * title lists the selected channels' sequence numbers and is rebuilt whenever the selection
 * changes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using PeldeZa.Devices.Encm.Encm3V5.ViewModel;
using PeldeZa.Encs.Common;
using PeldeZa.Properties;
using MessageBox = System.Windows.MessageBox;

namespace PeldeZa.Devices.Encm.Encm3V5.View
{
    /// <summary>
    ///     Interaction logic for ChannelEditWindow.xaml
    /// </summary>
    public partial class ChannelEditWindow : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Only SelectAdrOutTable and AddressTypeVisibility are ever announced through here; the
        /// offset and AddressType setters raise nothing.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            // Reading the event into a local first means an unsubscribe between the null check and
            // the call cannot cause a null invocation.
            var handler = PropertyChanged;
            if (handler != null) { handler(this, new PropertyChangedEventArgs(propertyName)); }
        }
        private byte _selectAdrOutTable;
        private readonly Encm3V5ViewModel _viewModel;
        private readonly Channel _parentChannel;
        /// <summary>
        /// These offsets are working copies; the channels themselves are untouched until
        /// OkAddressOffsetButtonClick runs.
        /// </summary>
        private uint _tsAddressOffset;
        private uint _tiAddressOffset;
        private uint _tsOprosaAddressOffset;
        private uint _tuAddressOffset;
        private uint _spAddressOffset;
        public ChannelEditWindow(Channel channel, Encm3V5ViewModel viewModel)
        {
            InitializeComponent();
            _viewModel = viewModel;
            _parentChannel = channel;
            // The channel is selected before Title is set, so the first Header already contains it
            // and the OK buttons apply to it unless the user changes the selection.
            ChannelsDataGrid.SelectedItems.Add(channel);
            _tsAddressOffset = _parentChannel.StartAdressTs;
            _tiAddressOffset = _parentChannel.StartAdressTi;
            _tsOprosaAddressOffset = _parentChannel.StartAdressTsOprosa;
            _tuAddressOffset = _parentChannel.StartAdressTu;
            _spAddressOffset = _parentChannel.StartAdressSp;
            SelectAdrOutTable = _parentChannel.SelectAdrOutTable;
            AddressType = _parentChannel.SelectAdrType;
            // Binding to the window itself lets the XAML reach the string, list and visibility
            // properties declared here.
            DataContext = this;
            Title = Header;
        }

        public string Header
        {
            get
            {
                // With channels 3 and 5 selected, this yields the plural word, a space, then
                // "3,5"; separators are added by position via IndexOf, with no space after the
                // comma.
                string header = (ChannelsDataGrid.SelectedItems.Count>1)?Localization.Channels+" ":Localization.Channel+" ";
                foreach (var item in ChannelsDataGrid.SelectedItems)
                {
                    if (ChannelsDataGrid.SelectedItems.IndexOf(item) != 0) {header += ",";}
                    var parentChannel = (Channel) item;
                    header += parentChannel.SeqNum;
                }
                return header;
            }
        }
        public ObservableCollection<Channel> Channels
        {
            get { return _viewModel.ChannelsSetting.Channels; }
        }
        public uint TsAddressOffset
        {
            get { return _tsAddressOffset;}
            // The mask keeps only the low 24 bits, so 0x1234567 is stored as 0x234567; the same
            // rule applies to every offset setter.
            set { _tsAddressOffset = (value & 0xFFFFFF); }
        }
        public string TsAddressOffsetString
        {
            get { return TsAddressOffset.ToString(); }
            // The current offset is passed with the text, and whatever comes back still passes
            // through the 24-bit mask in TsAddressOffset.
            set { TsAddressOffset = InputValueValidator.ConvertToUint32Valid(value, TsAddressOffset); }
        }
        public uint TiAddressOffset
        {
            get { return _tiAddressOffset; }
            set { _tiAddressOffset = (value & 0xFFFFFF); }
        }
        public string TiAddressOffsetString
        {
            get { return TiAddressOffset.ToString(); }
            set { TiAddressOffset = InputValueValidator.ConvertToUint32Valid(value, TiAddressOffset); }
        }
        public uint TsOprosaAddressOffset
        {
            get { return _tsOprosaAddressOffset; }
            set { _tsOprosaAddressOffset = (value & 0xFFFFFF); }
        }
        public string TsOprosaAddressOffsetString
        {
            get { return TsOprosaAddressOffset.ToString(); }
            set { TsOprosaAddressOffset = InputValueValidator.ConvertToUint32Valid(value, TsOprosaAddressOffset); }
        }
        public uint TuAddressOffset
        {
            get { return _tuAddressOffset; }
            set { _tuAddressOffset = (value & 0xFFFFFF); }
        }
        public string TuAddressOffsetString
        {
            get { return TuAddressOffset.ToString(); }
            set { TuAddressOffset = InputValueValidator.ConvertToUint32Valid(value, TuAddressOffset); }
        }
        public Visibility SpAddressOffsetVisibility
        {
            // This only hides or shows the SP field; OkAddressOffsetButtonClick still writes
            // SpAddressOffset to the channels.
            get { return Encm3V5Features.ChannelAddressingSpVisibility(_viewModel); }
        }
        public uint SpAddressOffset
        {
            get { return _spAddressOffset; }
            set { _spAddressOffset = (value & 0xFFFFFF); }
        }
        public string SpAddressOffsetString
        {
            get { return SpAddressOffset.ToString(); }
            set { SpAddressOffset = InputValueValidator.ConvertToUint32Valid(value, SpAddressOffset); }
        }

        public List<string> ListAddressTable
        {
            get { return Encm3V5Features.GetListAddressTable(_viewModel); }
        }
        public byte SelectAdrOutTable
        {
            get { return _selectAdrOutTable; }
            set
            {
                // AddressTypeVisibility is announced too because its getter is computed from
                // SelectAdrOutTable.
                _selectAdrOutTable = value;
                OnPropertyChanged("SelectAdrOutTable");
                OnPropertyChanged("AddressTypeVisibility");
            }
        }
        public Visibility AddressTypeVisibility
        {
            get { return Encm3V5Features.ChannelAddressTypeVisibility(_viewModel, SelectAdrOutTable); }
        }
        public List<string> ListAddressType
        {
            get { return Encm3V5Features.GetListAddressType(_viewModel); }
        }
        /// <summary>
        /// Changes to this flag are not announced, so bindings only see it through their own
        /// updates.
        /// </summary>
        public bool AddressType { get; set; }

        private void OkAddressOffsetButtonClick(object sender, RoutedEventArgs e)
        {
            if (ChannelsDataGrid.SelectedItems == null) { return;}
            // Every selected channel receives the same five offsets, replacing whatever each one
            // held before.
            foreach (var item in ChannelsDataGrid.SelectedItems)
            {
                var parentChannel = (Channel) item;
                parentChannel.StartAdressTs = TsAddressOffset;
                parentChannel.StartAdressTi = TiAddressOffset;
                parentChannel.StartAdressTsOprosa = TsOprosaAddressOffset;
                parentChannel.StartAdressTu = TuAddressOffset;
                parentChannel.StartAdressSp = SpAddressOffset;
            }
            MessageBox.Show(Localization.SaveSettingsSuccess);
        }

        /// <summary>
        /// This button writes only the table and type, leaving the offsets as they are; the offset
        /// button likewise leaves the table and type alone.
        /// </summary>
        private void OkAddressTableButtonClick(object sender, RoutedEventArgs e)
        {
            if (ChannelsDataGrid.SelectedItems == null) { return; }
            foreach (var item in ChannelsDataGrid.SelectedItems)
            {
                var parentChannel = (Channel)item;
                parentChannel.SelectAdrOutTable = SelectAdrOutTable;
                parentChannel.SelectAdrType = AddressType;
            }
            MessageBox.Show(Localization.SaveSettingsSuccess);
        }

        private void ChannelsDataGrid_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // The title has no binding, so it is rebuilt here each time the grid selection
            // changes.
            Title = Header;
        }
    }
}
