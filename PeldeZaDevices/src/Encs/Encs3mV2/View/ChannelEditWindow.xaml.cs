/*
 * A WPF dialog that edits the addressing settings of one or more channels at once. The constructor
 * copies the five start-address offsets and the table and address-type choice from the given
 * channel, selects that channel in the grid and binds the window to itself. The user may select
 * more channels in the grid. Each OK handler then copies its group of edited values into every
 * selected channel: one writes the offsets, the other the table and address type. Which controls
 * are visible and which list options appear are taken from Encs3mV2Features, based on the view
 * model.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using PeldeZa.Devices.Encs.Encs3mV2.ViewModel;
using PeldeZa.Encs.Common;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encs.Encs3mV2.View
{
    public partial class ChannelEditWindow : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Copying the handler into a local first means a subscriber removed between the null check
        /// and the call cannot cause a null invocation. Only SelectAdrOutTable and
        /// AddressTypeVisibility are announced; the other properties never raise this event.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null) { handler(this, new PropertyChangedEventArgs(propertyName)); }
        }
        private byte _selectAdrOutTable;
        private Encs3mV2ViewModel _viewModel;

        private Channel _parentChannel;

        private uint _tsAddressOffset;
        private uint _tiAddressOffset;
        private uint _tsOprosaAddressOffset;
        private uint _tuAddressOffset;
        private uint _spAddressOffset;
        
        public string Header
        {
            get
            {
                // The title is the localized plural word when more than one channel is selected,
                // followed by their SeqNum values. For example, with channels 3 and 5 selected it
                // is the plural word, a space, then "3,5", with no space after the comma.
                var header =
                    string.Format("{0} ",
                        ChannelsDataGrid.SelectedItems.Count > 1 ? Localization.Channels : Localization.Channel);

                foreach (var item in ChannelsDataGrid.SelectedItems)
                {
                    // IndexOf looks up the item's position, so a comma goes before every item
                    // except the first one.
                    if (ChannelsDataGrid.SelectedItems.IndexOf(item) != 0)
                    {
                        header += ",";
                    }

                    var channel = (Channel)item;
                    header += channel.SeqNum;
                }

                return header;
            }
        }

        public ObservableCollection<Channel> Channels
        {
            get { return _viewModel.ChannelsSetting.Channels; }
        }
        
        #region Адреса смещения
        public uint TsAddressOffset
        {
            get { return _tsAddressOffset; }
            // Keeps only the low 24 bits, so 0x01000005 is stored as 0x000005. The constructor
            // writes the field directly and so skips this mask.
            set { _tsAddressOffset = value & 0xFFFFFF; }
        }

        public string TsAddressOffsetString
        {
            get { return TsAddressOffset.ToString(); }
            // The validator's result is assigned through TsAddressOffset, so it is masked to 24
            // bits as well. The current offset is passed to the validator as its second argument.
            set { TsAddressOffset = InputValueValidator.ConvertToUint32Valid(value, TsAddressOffset); }
        }

        public uint TiAddressOffset
        {
            get { return _tiAddressOffset; }
            set { _tiAddressOffset = value & 0xFFFFFF; }
        }

        public string TiAddressOffsetString
        {
            get { return TiAddressOffset.ToString(); }
            set { TiAddressOffset = InputValueValidator.ConvertToUint32Valid(value, TiAddressOffset); }
        }

        public uint TsOprosaAddressOffset
        {
            get { return _tsOprosaAddressOffset; }
            set { _tsOprosaAddressOffset = value & 0xFFFFFF; }
        }

        public string TsOprosaAddressOffsetString
        {
            get { return TsOprosaAddressOffset.ToString(); }
            set { TsOprosaAddressOffset = InputValueValidator.ConvertToUint32Valid(value, TsOprosaAddressOffset); }
        }

        public uint TuAddressOffset
        {
            get { return _tuAddressOffset; }
            set { _tuAddressOffset = value & 0xFFFFFF; }
        }

        public string TuAddressOffsetString
        {
            get { return TuAddressOffset.ToString(); }
            set { TuAddressOffset = InputValueValidator.ConvertToUint32Valid(value, TuAddressOffset); }
        }
        
        public Visibility SpAddressOffsetVisibility
        {
            get { return Encs3mV2Features.ChannelAddressingSpVisibility(_viewModel); }
        }

        public uint SpAddressOffset
        {
            get { return _spAddressOffset; }
            set { _spAddressOffset = value & 0xFFFFFF; }
        }

        public string SpAddressOffsetString
        {
            get { return SpAddressOffset.ToString(); }
            set { SpAddressOffset = InputValueValidator.ConvertToUint32Valid(value, SpAddressOffset); }
        }

        #endregion
        #region Таблица адресации
        
        public Visibility SelectAdrOutTableVisibility
        {
            get { return Encs3mV2Features.ChannelSelectAdrOutTableVisibility(_viewModel); }
        }

        public List<string> ListAddressTable
        {
            get { return Encs3mV2Features.GetListAddressTable(_viewModel); }
        }
        
        public byte SelectAdrOutTable
        {
            get { return _selectAdrOutTable; }
            set
            {
                // AddressTypeVisibility is also announced here because its getter reads the
                // selected table.
                _selectAdrOutTable = value;
                OnPropertyChanged("SelectAdrOutTable");
                OnPropertyChanged("AddressTypeVisibility");
            }
        }
        
        public Visibility AddressTypeVisibility
        {
            // Computed from the chosen table; SelectAdrOutTable announces it when the table changes.
            get { return Encs3mV2Features.ChannelAddressTypeVisibility(_viewModel, SelectAdrOutTable); }
        }

        public List<string> ListAddressType
        {
            get { return Encs3mV2Features.GetListAddressType(_viewModel); }
        }
        
        /// <summary>
        /// Has no change notification; the bound value is only read when the table OK button is
        /// clicked.
        /// </summary>
        public bool AddressType { get; set; }
        
        #endregion

        public ChannelEditWindow(Channel channel, Encs3mV2ViewModel viewModel)
        {
            // InitializeComponent must run first so that ChannelsDataGrid exists before the
            // channel is added to its selection.
            InitializeComponent();

            _viewModel = viewModel;

            _parentChannel = channel;
            // Adding the channel before Title is set makes the initial title show this channel's
            // number.
            ChannelsDataGrid.SelectedItems.Add(channel);

            _tsAddressOffset = _parentChannel.StartAdressTs;
            _tiAddressOffset = _parentChannel.StartAdressTi;
            _tsOprosaAddressOffset = _parentChannel.StartAdressTsOprosa;
            _tuAddressOffset = _parentChannel.StartAdressTu;
            _spAddressOffset = _parentChannel.StartAdressSp;

            // This goes through the property setter, but no binding is listening yet because
            // DataContext is assigned later.
            SelectAdrOutTable = _parentChannel.SelectAdrOutTable;
            AddressType = _parentChannel.SelectAdrType;

            // DataContext is set after every value is seeded, so the XAML bindings read the
            // channel's values from the start.
            DataContext = this;

            Title = Header;
        }

        /// <summary> записать адреса смещения во все выбранные каналы </summary>
        private void OkAddressOffsetButtonClick(object sender, RoutedEventArgs e)
        {
            // Each selected item is cast to Channel, so the grid must contain only Channel
            // objects. This button writes only the offsets and leaves the table settings of the
            // channels unchanged.
            if (ChannelsDataGrid.SelectedItems == null) return; 

            foreach (var item in ChannelsDataGrid.SelectedItems)
            {
                var channel = (Channel)item;

                channel.StartAdressTs = TsAddressOffset;
                channel.StartAdressTi = TiAddressOffset;
                channel.StartAdressTsOprosa = TsOprosaAddressOffset;
                channel.StartAdressTu = TuAddressOffset;
                channel.StartAdressSp = SpAddressOffset;
            }

            MessageBox.Show(Localization.SaveSettingsSuccess);
        }

        /// <summary> записать таблицу и тип адресации во все выбранные каналы </summary>
        private void OkAddressTableButtonClick(object sender, RoutedEventArgs e)
        {
            // This button writes only the table and address type and leaves the offsets of the
            // selected channels unchanged.
            if (ChannelsDataGrid.SelectedItems == null) return;

            foreach (var item in ChannelsDataGrid.SelectedItems)
            {
                var channel = (Channel)item;

                channel.SelectAdrOutTable = SelectAdrOutTable;
                channel.SelectAdrType = AddressType;
            }

            MessageBox.Show(Localization.SaveSettingsSuccess);
        }

        private void ChannelsDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Header raises no change notification, so the title is set again by hand each time
            // the selection changes.
            Title = Header;
        }
    }
}
