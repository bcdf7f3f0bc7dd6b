/*
 * Edits the address settings of one or more ENCS channels in a window that binds to itself. The
 * constructor selects the channel that opened the window and copies its five start addresses,
 * output table and address type into this window's fields and properties. The user edits those
 * pending values through the bindings, and nothing reaches a channel until one of the two buttons
 * copies them into every channel selected in the grid. The title lists the selected channels'
 * sequence numbers and is rebuilt whenever the selection changes.
 */
using System.Collections.Generic;
using System.Windows;
using System.Collections.ObjectModel;
using PeldeZa.Devices.Encs.Encs3mEX.ViewModel;
using PeldeZa.Encs.Common;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encs.Encs3mEX.View
{
    /// <summary>
    /// Логика взаимодействия для EncsChannelEditWindow.xaml
    /// </summary>
    public partial class EncsChannelEditWindow
    {
        #region Fields

        private readonly Encs3mEXViewModel _viewModel;
        /// <summary>
        /// The channel that opened the window; it supplies the initial values only, since the
        /// buttons write to whatever is selected.
        /// </summary>
        private readonly EncsChannel _parentChannel;
        /// <summary>
        /// Pending offsets shared by the properties and both buttons; their setters keep only the
        /// low 24 bits.
        /// </summary>
        private uint _tsAddressOffset;
        private uint _tiAddressOffset;
        private uint _tsOprosaAddressOffset;
        private uint _tuAddressOffset;
        private uint _spAddressOffset;

        #endregion Fields

        #region Properties

        public string Header
        {
            // Starts with the singular or plural localized word by selection size, then appends
            // each selected channel's SeqNum, with a comma before every item but the first; e.g.
            // channels 2 and 5 give "Channels 2,5".
            get
            {
                // берем все выделенные строки в конфигоратае каналов
                string header = string.Format("{0} ", ChannelsDataGrid.SelectedItems.Count > 1 ? Localization.Channels : Localization.Channel);
                foreach (var item in ChannelsDataGrid.SelectedItems)
                {
                    if (ChannelsDataGrid.SelectedItems.IndexOf(item) != 0)
                        header += ",";
                    // Cast assumes every grid row is an EncsChannel, as the grid is filled from
                    // Channels.
                    var channel = (EncsChannel) item;
                    header += channel.SeqNum;
                }
                return header;
            }
        }

        public ObservableCollection<EncsChannel> Channels { get { return _viewModel.ChannelsSetting.Channels; }  }

        public uint TsAddressOffset
        {
            get { return _tsAddressOffset; }
            // The mask drops the high byte, so 0x01000005 is stored as 0x000005 and the largest
            // kept value is 16777215.
            set { _tsAddressOffset = value & 0x00FFFFFF; }
        }

        public string TsAddressOffsetString
        {
            get { return TsAddressOffset.ToString(); }
            // The typed text is converted together with the current offset, and the result still
            // passes through the 24-bit mask of TsAddressOffset.
            set { TsAddressOffset = InputValueValidator.ConvertToUint32Valid(value, TsAddressOffset); }
        }

        public uint TiAddressOffset
        {
            get { return _tiAddressOffset; }
            set { _tiAddressOffset = value & 0x00FFFFFF; }
        }

        public string TiAddressOffsetString
        {
            get { return TiAddressOffset.ToString(); }
            set { TiAddressOffset = InputValueValidator.ConvertToUint32Valid(value, TiAddressOffset); }
        }

        public uint TsOprosaAddressOffset
        {
            get { return _tsOprosaAddressOffset; }
            set { _tsOprosaAddressOffset = value & 0x00FFFFFF; }
        }

        public string TsOprosaAddressOffsetString
        {
            get { return TsOprosaAddressOffset.ToString(); }
            set { TsOprosaAddressOffset = InputValueValidator.ConvertToUint32Valid(value, TsOprosaAddressOffset); }
        }

        public uint TuAddressOffset
        {
            get { return _tuAddressOffset; }
            set { _tuAddressOffset = value & 0x00FFFFFF; }
        }

        public string TuAddressOffsetString
        {
            get { return TuAddressOffset.ToString(); }
            set { TuAddressOffset = InputValueValidator.ConvertToUint32Valid(value, TuAddressOffset); }
        }

        public uint SpAddressOffset
        {
            get { return _spAddressOffset; }
            set { _spAddressOffset = value & 0x00FFFFFF; }
        }

        public string SpAddressOffsetString
        {
            get { return SpAddressOffset.ToString(); }
            set { SpAddressOffset = InputValueValidator.ConvertToUint32Valid(value, SpAddressOffset); }
        }

        public List<string> ListAddressTable
        {
            get
            {
                // Rebuilt from the view model on each read.
                return Encs3mEXFeatures.GetListAddressTable(_viewModel);
            }
        }

        public byte SelectAdrOutTable { get; set; }

        public Visibility AddressTypeVisibility
        {
            // Computed on each read from the view model and the current SelectAdrOutTable.
            get { return Encs3mEXFeatures.ChannelAddressTypeVisibility(_viewModel, SelectAdrOutTable); }
        }

        public List<string> ListAddressType
        {
            get
            {
                return Encs3mEXFeatures.GetListAddressType(_viewModel);
            }
        }

        public byte AddressType { get; set; }

        #endregion Properties

        #region Constructor

        public EncsChannelEditWindow(EncsChannel channel, Encs3mEXViewModel viewModel)
        {
            // Must run first so that ChannelsDataGrid exists before the opening channel is
            // selected in it.
            InitializeComponent();
            _viewModel = viewModel;
            _parentChannel = channel;
            // Выделяем канал, который вызвал данное окно
            ChannelsDataGrid.SelectedItems.Add(channel);


            // Assigned to the fields directly, so these initial values skip the 24-bit mask in the
            // setters.
            _tsAddressOffset = _parentChannel.StartAdressTs;
            _tiAddressOffset = _parentChannel.StartAdressTi;
            _tsOprosaAddressOffset = _parentChannel.StartAdressTsOprosa;
            _tuAddressOffset = _parentChannel.StartAdressTu;
            _spAddressOffset = _parentChannel.StartAdressSp;

            SelectAdrOutTable = _parentChannel.SelectAdrOutTable;
            AddressType = _parentChannel.SelectAdrType;

            // Lets the XAML bindings resolve against this window's properties.
            this.DataContext = this;

            // Set after the selection is made so the title names the opening channel.
            Title = Header;
        }

        #endregion

        #region Functions

        /// <summary>
        /// Overwrites all five start addresses of every selected channel with the same pending
        /// values, leaving table and type untouched, then confirms once after the loop.
        /// </summary>
        private void OkAddressOffsetButtonClick(object sender, RoutedEventArgs e)
        {
            if (ChannelsDataGrid.SelectedItems == null)
                return;
            foreach (var item in ChannelsDataGrid.SelectedItems)
            {
                var channel = (EncsChannel)item;
                channel.StartAdressTs = TsAddressOffset;
                channel.StartAdressTi = TiAddressOffset;
                channel.StartAdressTsOprosa = TsOprosaAddressOffset;
                channel.StartAdressTu = TuAddressOffset;
                channel.StartAdressSp = SpAddressOffset;
            }

            MessageBox.Show("Настройки успешно применены!");
        }

        /// <summary>
        /// Applies only the output table and address type to every selected channel, independently
        /// of the offset button.
        /// </summary>
        private void OkAddressTableButtonClick(object sender, RoutedEventArgs e)
        {
            if (ChannelsDataGrid.SelectedItems == null)
                return;
            foreach (var item in ChannelsDataGrid.SelectedItems)
            {
                var channel = (EncsChannel)item;
                channel.SelectAdrOutTable = SelectAdrOutTable;
                channel.SelectAdrType = AddressType;
            }
            MessageBox.Show("Настройки успешно применены!");
        }

        private void ChannelsDataGrid_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Keeps the title in step with the selection used by both buttons.
            Title = Header;
        }

        #endregion
    }
}
