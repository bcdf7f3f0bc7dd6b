using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using PeldeZa.Devices.Encm.Encm3V5.ViewModel;
using PeldeZa.Encs.Common;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encm.Encm3V5.View
{
    public partial class Encm3V5ChannelEditWindow
    {
        #region Private fields

        private readonly Encm3V5ViewModel _viewModel;
        private readonly Encm3V5Channel _parentChannel;
        private uint _tsAddressOffset;
        private uint _tiAddressOffset;
        private uint _tsOprosaAddressOffset;
        private uint _tuAddressOffset;
        private uint _spAddressOffset;

        #endregion

        #region ctor

        public Encm3V5ChannelEditWindow(Encm3V5Channel channel, Encm3V5ViewModel viewModel)
        {
            InitializeComponent();
            _viewModel = viewModel;
            _parentChannel = channel;
            // Adding the channel to the selection before Title is set makes the header start with
            // this channel's number; the selection can then grow or shrink, and every apply button
            // writes to all selected rows, not only this channel.
            ChannelsDataGrid.SelectedItems.Add(channel);
            // The fields are loaded from the opening channel only. Selecting more channels does
            // not reload them, so applying copies this channel's values to every selected channel.
            _tsAddressOffset = _parentChannel.StartAdressTs;
            _tiAddressOffset = _parentChannel.StartAdressTi;
            _tsOprosaAddressOffset = _parentChannel.StartAdressTsOprosa;
            _tuAddressOffset = _parentChannel.StartAdressTu;
            _spAddressOffset = _parentChannel.StartAdressSp;
            SelectAdrOutTable = _parentChannel.SelectAdrOutTable;
            AddressType = _parentChannel.SelectAdrType;
            // DataContext is set after the fields and combo indices are filled, so the first
            // binding pass reads the opening channel's values.
            DataContext = this;
            Title = Header;
        }

        #endregion

        #region Public properties

        public string Header
        {
            get
            {
                // Produces e.g. "Channels 3,5,7" for three selected rows, or "Channel 3" for one;
                // with no selection only the word and a trailing space remain.
                var ret = string.Format("{0} ", ChannelsDataGrid.SelectedItems.Count > 1 ? Localization.Channels : Localization.Channel);
                foreach (var o in ChannelsDataGrid.SelectedItems)
                {
                    // IndexOf is used to omit the comma before the first number; it scans the
                    // selection for each item, so the cost grows with the square of the selection
                    // size.
                    if (ChannelsDataGrid.SelectedItems.IndexOf(o) != 0)
                    {
                        ret += ",";
                    }
                    var channel = (Encm3V5Channel) o;
                    ret += channel.SeqNum;
                }
                return ret;
            }
        }

        /// <summary>
        /// Каналы
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<Encm3V5Channel> Channels
        {
            get { return _viewModel.ChannelsSetting.Channels; }
        }

        /// <summary>
        /// Стартовый адрес буфера ТС для канала
        /// </summary>
        public uint TsAddressOffset
        {
            get { return _tsAddressOffset; }
            // The mask keeps only the low 24 bits, so any address is reduced to 0..0xFFFFFF; for
            // example 0x01000010 is stored as 0x000010. The other four address setters apply the
            // same mask.
            set{ _tsAddressOffset = (value & 0xFFFFFF);}
        }

        /// <summary>
        /// Стартовый адрес буфера ТС для канала необходимый для конфигурации ус-ва
        /// Прямое представление адреса
        /// </summary>
        public string TsAddressOffsetString
        {
            get { return TsAddressOffset.ToString(); }
            // The current value is passed as the fallback, so text that fails conversion leaves
            // the address unchanged; the result is then masked to 24 bits by TsAddressOffset.
            set { TsAddressOffset = InputValueValidator.ConvertToUint32Valid(value, TsAddressOffset); }
        }

        /// <summary>
        /// Стартовый адрес буфера ТИ для канала
        /// </summary>
        public uint TiAddressOffset
        {
            get { return _tiAddressOffset; }
            set { _tiAddressOffset = (value & 0xFFFFFF); }
        }

        /// <summary>
        /// Стартовый адрес буфера ТИ для канала необходимый для конфигурации ус-ва
        /// Прямое представление адреса
        /// </summary>
        public string TiAddressOffsetString
        {
            get { return TiAddressOffset.ToString(); }
            set { TiAddressOffset = InputValueValidator.ConvertToUint32Valid(value, TiAddressOffset); }
        }

        /// <summary>
        /// Стартовый адрес буфера ТС Оброса для канала
        /// </summary>
        public uint TsOprosaAddressOffset
        {
            get { return _tsOprosaAddressOffset; }
            set { _tsOprosaAddressOffset = (value & 0xFFFFFF); }
        }

        /// <summary>
        /// Стартовый адрес буфера ТС оброса для канала необходимый для конфигурации ус-ва
        /// Прямое представление адреса
        /// </summary>
        public string TsOprosaAddressOffsetString
        {
            get { return TsOprosaAddressOffset.ToString(); }
            set { TsOprosaAddressOffset = InputValueValidator.ConvertToUint32Valid(value, TsOprosaAddressOffset); }
        }

        /// <summary>
        /// Стартовый адрес буфера ТУ для канала
        /// </summary>
        public uint TuAddressOffset
        {
            get { return _tuAddressOffset; }
            set { _tuAddressOffset = (value & 0xFFFFFF); }
        }

        /// <summary>
        /// Стартовый адрес буфера ТУ для канала необходимый для конфигурации ус-ва
        /// Прямое представление адреса
        /// </summary>
        public string TuAddressOffsetString
        {
            get { return TuAddressOffset.ToString(); }
            set { TuAddressOffset = InputValueValidator.ConvertToUint32Valid(value, TuAddressOffset); }
        }

        /// <summary>
        /// Видимость панели установки значений стартовых адресов для буфера СП
        /// </summary>
        public Visibility SpAddressOffsetVisibility
        {
            // Only the СП fields are hidden by this; the stored value is still written to every
            // selected channel on apply.
            get { return Encm3V5Features.ChannelAddressingSpVisibility(_viewModel);}
        }

        /// <summary>
        /// Стартовый адрес буфера СП для канала
        /// </summary>
        public uint SpAddressOffset
        {
            get { return _spAddressOffset; }
            set { _spAddressOffset = (value & 0xFFFFFF); }
        }

        /// <summary>
        /// Стартовый адрес буфера СП для канала необходимый для конфигурации ус-ва
        /// Прямое представление адреса
        /// </summary>
        public string SpAddressOffsetString
        {
            get { return SpAddressOffset.ToString(); }
            set { SpAddressOffset = InputValueValidator.ConvertToUint32Valid(value, SpAddressOffset); }
        }

        /// <summary>
        /// Выпадающий список
        /// </summary>
        public List<string> ListAddressTable
        {
            get { return Encm3V5Features.GetListAddressTable(_viewModel); }
        }

        /// <summary>
        /// Выбранный пункт выпадающего списка запроса входных/выходных данных
        /// </summary>
        public byte SelectAdrOutTable { get; set; }
        /// <summary>
        /// Видимость панели установки значений типа адресации входных/выходных данных на основании распиновки
        /// </summary>
        public Visibility AddressTypeVisibility
        {
            get { return Encm3V5Features.ChannelAddressTypeVisibility(_viewModel, SelectAdrOutTable); }
        }

        /// <summary>
        /// Список выбора типа адресации входных/выходных данных
        /// </summary>
        public List<string> ListAddressType
        {
            get { return Encm3V5Features.GetListAddressType(_viewModel); }
        }

        /// <summary>
        /// Also a SelectedIndex of ListAddressType, copied as-is into SelectAdrType of each
        /// selected channel.
        /// </summary>
        public byte AddressType { get; set; }
        #endregion

        #region Private methods

        /// <summary>
        /// Writes all five buffer addresses to each selected channel, including СП even when its
        /// panel is hidden. Text boxes commit on LostFocus, so an edit still in a focused box may
        /// not be in the fields yet when this runs.
        /// </summary>
        private void OkAddressOffsetButtonClick(object sender, RoutedEventArgs e)
        {
            if (ChannelsDataGrid.SelectedItems != null)
            {
                foreach (var o in ChannelsDataGrid.SelectedItems)
                {
                    var channel = (Encm3V5Channel) o;
                    channel.StartAdressTs = TsAddressOffset;
                    channel.StartAdressTi = TiAddressOffset;
                    channel.StartAdressTsOprosa = TsOprosaAddressOffset;
                    channel.StartAdressTu = TuAddressOffset;
                    channel.StartAdressSp = SpAddressOffset;
                }
                // The message is shown even when the selection is empty and nothing was written.
                MessageBox.Show(@"Настройки успешно применены!");
            }
        }
        /// <summary>
        /// Applies only the table and addressing type; buffer addresses are left as they are.
        /// </summary>
        private void OkAddressTableButtonClick(object sender, RoutedEventArgs e)
        {
            if (ChannelsDataGrid.SelectedItems != null)
            {
                foreach (var o in ChannelsDataGrid.SelectedItems)
                {
                    var channel = (Encm3V5Channel)o;
                    channel.SelectAdrOutTable = SelectAdrOutTable;
                    channel.SelectAdrType = AddressType;
                }
                MessageBox.Show(@"Настройки успешно применены!");
            }
        }
        private void ChannelsDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Title = Header;
        }

        #endregion

    }
}
