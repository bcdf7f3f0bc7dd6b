/*
 * A window edits the address offsets and output-table settings of one or more channels. The
 * constructor copies the opened channel's values into its own fields, selects that channel in the
 * grid and binds the window to itself. Text entered for an offset goes through
 * InputValueValidator, and the numeric setter keeps only the low 24 bits. Each OK button copies
 * its group of values onto every channel selected in the grid. The title is rebuilt from the
 * selection each time it changes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using PeldeZa.Devices.Encs.Encs3mV2.ViewModel;
using PeldeZa.Encs.Common;

namespace PeldeZa.Devices.Encs.Encs3mV2.View
{
    /// <summary>
    /// Логика взаимодействия для EncsChannelEditWindow.xaml
    /// </summary>
    public partial class EncsChannelEditWindow
    {
        #region Fields

        /// <summary>
        /// Supplies the channel collection and is passed to Encs3mV2Features for every visibility
        /// and list lookup.
        /// </summary>
        Encs3mV2ViewModel _viewModel;
        /// <summary>
        /// The channel the window was opened for; only the constructor reads it, to seed the edited
        /// values.
        /// </summary>
        private EncsChannel _parentChannel;
        /// <summary>
        /// The offset fields hold values masked to 24 bits by their setters, but the constructor
        /// writes them directly, so the first values are not masked.
        /// </summary>
        private UInt32 _tsAddressOffset;
        private UInt32 _tiAddressOffset;
        private UInt32 _tsOprosaAddressOffset;
        private UInt32 _tuAddressOffset;

        private UInt32 _spAddressOffset;
        #endregion

        #region Properties
        /// <summary>
        /// Builds the title from the current selection: with channels of SeqNum 1, 4 and 7 selected
        /// it gives the plural localized word, a space, then "1,4,7". With nothing selected it is
        /// just the singular word and a trailing space.
        /// </summary>
        public string Header 
        {
            get
            {
                var result = string.Format("{0} ", ChannelsDataGrid.SelectedItems.Count > 1 ? PeldeZa.Properties.Localization.Channels : PeldeZa.Properties.Localization.Channel);
                foreach (var selItem in ChannelsDataGrid.SelectedItems)
                {
                    // A comma goes before every item except the first in the selection.
                    if (ChannelsDataGrid.SelectedItems.IndexOf(selItem) != 0)
                    {
                        result += ",";
                    }
                    // The cast requires every selected grid row to be an EncsChannel.
                    EncsChannel channel = (EncsChannel)selItem;
                    result += channel.SeqNum;
                }
            return result;
            }
        }

        public ObservableCollection<EncsChannel> Channels
        {
             // Returns the view model's collection itself.
             get {return _viewModel.ChannelsSetting.Channels; }
        }

        public UInt32 TsAddressOffset
        {
            get { return _tsAddressOffset; }
            // Keeps the low 24 bits, e.g. 0x01000005 becomes 0x000005; the other offset setters do
            // the same.
            set { _tsAddressOffset = value & 0xFFFFFF; }
        }

        public string TsAddressOffsetString
        {
            get { return TsAddressOffset.ToString(); }
            set 
            { 
                // The current offset is passed along with the typed text, and the converted result
                // then goes through the masking setter.
                TsAddressOffset = InputValueValidator.ConvertToUint32Valid(value, TsAddressOffset); 
            }
        }

        public UInt32 TiAddressOffset
        {
            get { return _tiAddressOffset; }
            set { _tiAddressOffset = value & 0xFFFFFF; }
        }

        public string TiAddressOffsetString
        {
            get { return TiAddressOffset.ToString(); }
            set
            {
                TiAddressOffset = InputValueValidator.ConvertToUint32Valid(value, TiAddressOffset);
            }
        }

        public UInt32 TsOprosaAddressOffset
        {
            get { return _tsOprosaAddressOffset; }
            set { _tsOprosaAddressOffset = value & 0xFFFFFF; }
        }

        public string TsOprosaAddressOffsetString
        {
            get { return TsOprosaAddressOffset.ToString(); }
            set
            {
                TsOprosaAddressOffset = InputValueValidator.ConvertToUint32Valid(value, TsOprosaAddressOffset);
            }
        }

        public UInt32 TuAddressOffset
        {
            get { return _tuAddressOffset; }
            set { _tuAddressOffset = value & 0xFFFFFF; }
        }

        public string TuAddressOffsetString
        {
            get { return TuAddressOffset.ToString(); }
            set
            {
                TuAddressOffset = InputValueValidator.ConvertToUint32Valid(value, TuAddressOffset);
            }
        }
        /// <summary>
        /// Whether the SP offset is shown is decided by Encs3mV2Features from the view model.
        /// </summary>
        public Visibility SpAddressOffsetVisibility
        {
            get { return Encs3mV2Features.ChannelAddressingSpVisibility(_viewModel); }
        }

        public UInt32 SpAddressOffset
        {
            get { return _spAddressOffset; }
            set { _spAddressOffset = value & 0xFFFFFF; }
        }

        public string SpAddressOffsetString
        {
            get { return SpAddressOffset.ToString(); }
            set
            {
                SpAddressOffset = InputValueValidator.ConvertToUint32Valid(value, SpAddressOffset);
            }
        }

        public Visibility SelectAdrOutTableVisibility
        {
            get { return Encs3mV2Features.ChannelSelectAdrOutTableVisibility(_viewModel); }
        }

        public List<String> ListAddressTable
        {
            get { return Encs3mV2Features.GetListAddressTable(_viewModel); }
        }

        /// <summary>
        /// AddressTypeVisibility reads this value each time it is queried.
        /// </summary>
        public byte SelectAdrOutTable { get; set; }


        public Visibility AddressTypeVisibility
        {
            get { return Encs3mV2Features.ChannelAddressTypeVisibility(_viewModel, SelectAdrOutTable); }
        }

        public List<String> ListAddressType
        {
            get { return Encs3mV2Features.GetListAddressType(_viewModel); }
        }

        public byte AddressType { get; set; }

        #endregion

        #region Constructros

        /// <summary>
        /// InitializeComponent must run first, because ChannelsDataGrid is used right after it.
        /// </summary>
        public EncsChannelEditWindow(EncsChannel channel, Encs3mV2ViewModel viewModel)
        {
           
            InitializeComponent();

            _viewModel = viewModel;
            _parentChannel = channel;
            // The opened channel is selected before Header is read, so the title names it.
            ChannelsDataGrid.SelectedItems.Add(channel);

            _tsAddressOffset = _parentChannel.StartAdressTs;
            _tiAddressOffset = _parentChannel.StartAdressTi;
            _tsOprosaAddressOffset = _parentChannel.StartAdressTsOprosa;
            _tuAddressOffset = _parentChannel.StartAdressTu;

            _spAddressOffset = _parentChannel.StartAdressSp;
            SelectAdrOutTable = _parentChannel.SelectAdrOutTable;
            AddressType = _parentChannel.SelectAdrType;

            // Set after the fields are seeded, so the bindings read the channel's values.
            this.DataContext = this;
            Title = this.Header;
        }
        #endregion

        #region EventProcessing

        /// <summary>
        /// Writes all five offsets to each selected channel. The output table and address type are
        /// left unchanged; they have their own button.
        /// </summary>
        private void OkAddressOffsetButtonClick(object sender, RoutedEventArgs e)
        {
            if (ChannelsDataGrid.SelectedItems == null)
            {
                return;
            }
            foreach (var selItem in ChannelsDataGrid.SelectedItems)
            {
                EncsChannel channel = (EncsChannel)selItem;
                channel.StartAdressTs = TsAddressOffset;
                channel.StartAdressTi = TiAddressOffset;
                channel.StartAdressTsOprosa = TsOprosaAddressOffset;
                channel.StartAdressTu = TuAddressOffset;
                channel.StartAdressSp = SpAddressOffset;
            }
            MessageBox.Show("Настройки успешно применены!");
        }

        /// <summary>
        /// Writes only the output table and address type to each selected channel, leaving the
        /// offsets as they are.
        /// </summary>
        private void OkAddressTableButtonClick(object sender, RoutedEventArgs e)
        {
            if (ChannelsDataGrid.SelectedItems == null)
            {
                return;
            }
            foreach (var selItem in ChannelsDataGrid.SelectedItems)
            {
                EncsChannel channel = (EncsChannel)selItem;
                channel.SelectAdrOutTable = SelectAdrOutTable;
                channel.SelectAdrType = AddressType;
            }
            MessageBox.Show("Настройки успешно применены!");
        }

        /// <summary>
        /// Keeps the title in step with the selected channels.
        /// </summary>
        private void ChannelsDataGrid_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            Title = Header;
        }
        #endregion
    }
}
