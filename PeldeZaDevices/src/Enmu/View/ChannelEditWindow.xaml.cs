/*
 * Code-behind for a WPF dialog that applies address offsets and metrological table settings to one
 * or more channels picked in a grid. The constructor adds the given channel to the grid selection
 * and copies its offsets, table and type into this window's properties. It then makes the window
 * its own DataContext so the XAML binds to them. Each OK button writes the current values onto
 * every selected channel. The title is rebuilt from the selection whenever it changes.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using PeldeZa.Devices.Enmu.ViewModel;
using PeldeZa.Encs.Common;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Enmu.View
{
    public partial class ChannelEditWindow
	{
		#region Fields

		/// <summary>
		/// View model that supplies the channel collection and the address table and type lists.
		/// </summary>
		private readonly EnmuViewModel _viewModel;
		private Channel _parentChannel;
    	
    	#endregion

	    #region Property

	    #region EditMode => Common

	    public string Header
	    {
		    get
		    {
			    // For example, selecting channels with SeqNum 3 and 7 gives the plural localized
			    // label followed by "3,7"; a single selection uses the singular label.
			    var title = ChannelsDataGrid.SelectedItems.Count > 1
				    ? $"{Localization.Channels} "
				    : $"{Localization.Channel} ";

			    foreach (var selectedItem in ChannelsDataGrid.SelectedItems)
			    {
				    // A comma goes before every item except the one at index 0 of the selection.
				    if (ChannelsDataGrid.SelectedItems.IndexOf(selectedItem) != 0)
					    title += ",";

				    var ch = (Channel)selectedItem;
				    title += $"{ch.SeqNum}" ;
			    }
			    
			    return title;

		    }
	    } 

	    /// <summary>
	    /// Exposes the view model's own collection, so the grid shows the same Channel objects that
	    /// the buttons modify.
	    /// </summary>
	    public ObservableCollection<Channel> Channels => _viewModel.ChannelsSetting.Channels;

	    #endregion
	    #region EditMode => Offset

	    private uint _tsAddressOffset;
    	public uint TsAddressOffset
    	{
    		get => _tsAddressOffset;
    		// Keeps only the low 24 bits, so 0x1234567 is stored as 0x234567; larger values wrap
    		// instead of being rejected.
    		set { _tsAddressOffset = (value & 0xFFFFFF); }
    	}

        public string TsAddressOffsetString
        {
            get => TsAddressOffset.ToString();
            // The converted text goes through the numeric setter, so it is also limited to 24
            // bits.
            set { TsAddressOffset = InputValueValidator.ConvertToUint32Valid(value, TsAddressOffset); }
        }

        private uint _tiAddressOffset;
        public uint TiAddressOffset
        {
            get => _tiAddressOffset;
            set { _tiAddressOffset = (value & 0xFFFFFF); }
        }

        public string TiAddressOffsetString
        {
            get => TiAddressOffset.ToString();
            set { TiAddressOffset = InputValueValidator.ConvertToUint32Valid(value, TiAddressOffset); }
        }

        private uint _tsOprosaAddressOffset;
        public uint TsOprosaAddressOffset
        {
            get => _tsOprosaAddressOffset;
            set { _tsOprosaAddressOffset = (value & 0xFFFFFF); }
        }

        public string TsOprosaAddressOffsetString
        {
            get => TsOprosaAddressOffset.ToString();
            set { TsOprosaAddressOffset = InputValueValidator.ConvertToUint32Valid(value, TsOprosaAddressOffset); }
        }

        private uint _tuAddressOffset;
        public uint TuAddressOffset
        {
            get => _tuAddressOffset;
            set { _tuAddressOffset = (value & 0xFFFFFF); }
        }

        public string TuAddressOffsetString
        {
            get => TuAddressOffset.ToString();
            set { TuAddressOffset = InputValueValidator.ConvertToUint32Valid(value, TuAddressOffset); }
        }


        private uint _spAddressOffset;
        public uint SpAddressOffset
        {
            get => _spAddressOffset;
            set { _spAddressOffset = (value & 0xFFFFFF); }
        }

        public string SpAddressOffsetString
        {
            get => SpAddressOffset.ToString();
            set { SpAddressOffset = InputValueValidator.ConvertToUint32Valid(value, SpAddressOffset); }
        }
        #endregion
		#region EditMode => Address
		
		public List<string> ListAddressTable => EnmuFeatures.GetListAddressTable(_viewModel);

		public byte SelectAdrOutTable { get; set; }

		/// <summary>
		/// Computed on every read from the view model and the currently chosen table.
		/// </summary>
		public Visibility AddressTypeVisibility =>
			EnmuFeatures.ChannelAddressTypeVisibility(_viewModel, SelectAdrOutTable);

		public List<string> ListAddressType => EnmuFeatures.GetListAddressType(_viewModel);

		public bool AddressType { get; set; }

		#endregion

		#endregion

		#region Constructor ChannelEditWindow

		public ChannelEditWindow(Channel channel,  EnmuViewModel viewModel)
		{
			InitializeComponent();

			_viewModel = viewModel;
			_parentChannel = channel;

			// Seeds the selection so the title and both buttons act on the passed channel from the
			// start.
			ChannelsDataGrid.SelectedItems.Add(channel);
			
			// задание смещения адреса канала
			_tsAddressOffset        = _parentChannel.StartAdressTs;
			// Writes the backing fields directly and so skips the 24-bit mask; a stored value
			// above 0xFFFFFF is shown unmasked until it is edited.
			_tiAddressOffset        = _parentChannel.StartAdressTi;
			_tsOprosaAddressOffset  = _parentChannel.StartAdressTsOprosa;
			_tuAddressOffset        = _parentChannel.StartAdressTu;
			_spAddressOffset        = _parentChannel.StartAdressSp;

			// выбор таблицы метрологических параметров
			SelectAdrOutTable = _parentChannel.SelectAdrOutTable;

			// выбор типа метрологического параметра
			AddressType = _parentChannel.SelectAdrType;
		 
			// Set after all values are copied, so the bindings read the channel's settings rather
			// than defaults.
			DataContext = this;

			// Runs after the selection is seeded, so the title already names the passed channel.
			Title = Header;
		}

		#endregion

		#region Closed 
		// нажатие на кнопку подтверждения изменения смещения адреса
		private void OkAddressOffsetButtonClick(object sender, RoutedEventArgs e)
        {
	        // присваивание адреса смещения канала
	        if (ChannelsDataGrid.SelectedItems == null)
		        return;

	        // All selected channels receive the same five offsets; with an empty selection nothing
	        // changes but the success message still appears.
	        foreach (var channelToEdit in ChannelsDataGrid.SelectedItems)
	        {
		        var channel = (Channel)channelToEdit;
		        channel.StartAdressTs       = TsAddressOffset;
		        channel.StartAdressTi       = TiAddressOffset;
		        channel.StartAdressTsOprosa = TsOprosaAddressOffset;
		        channel.StartAdressTu       = TuAddressOffset; 
		        channel.StartAdressSp       = SpAddressOffset;
	        }

	        MessageBox.Show(Localization.SaveSettingsSuccess);
        }

		private void OkAddressTableButtonClick(object sender, RoutedEventArgs e)
        {
	        // присваивание параметра по таблице
	        if (ChannelsDataGrid.SelectedItems == null)
		        return;

	        // Copies only the table and type choice; address offsets on the channels stay as they
	        // are.
	        foreach (var t in ChannelsDataGrid.SelectedItems)
	        {
		        var channel = (Channel)t;
		        channel.SelectAdrOutTable = SelectAdrOutTable;
		        channel.SelectAdrType = AddressType;
	        }

	        MessageBox.Show(Localization.SaveSettingsSuccess);
        }
		#endregion

		/// <summary>
		/// Keeps the window title in step with the grid selection.
		/// </summary>
		private void ChannelsDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e) => 
			Title = Header;
	}
}
