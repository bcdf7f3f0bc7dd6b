/*
 * Provides a dialog that edits two start addresses of a Channel. The constructor copies the
 * channel's values into local fields and makes the window its own binding source. The UI works
 * through the string properties. OK writes both values back to the channel and closes the window,
 * while Cancel closes without writing anything.
 */
#region Usings

using System.Windows;
using PeldeZa.Encs.Common;
using PeldeZa.Devices.Encs.Encs3m.ViewModel;

#endregion

namespace PeldeZa.Devices.Encs.Encs3m.View
{
    /// <summary>
    /// Interaction logic for ChannelEditWindow.xaml
    /// </summary>
    public partial class ChannelEditWindow
    {
        #region Properties
        
        private Channel _parentChannel;

        private uint _tsAddressOffset;

        public uint TsAddressOffset
        {
            set { _tsAddressOffset = value; }
            get { return _tsAddressOffset; }
        }

        /// <summary>
        /// Text form of TsAddressOffset for binding. The setter passes the entered text and the
        /// current offset to the validator, and its result replaces TsAddressOffset.
        /// </summary>
        public string TsAddressOffsetString
        {
            set
            {
                TsAddressOffset = InputValueValidator.ConvertToUint32Valid(value, TsAddressOffset);
            }
            get { return TsAddressOffset.ToString(); }
        }
        
        private uint _tiAddressOffset;

        public uint TiAddressOffset
        {
            set { _tiAddressOffset = value; }
            get { return _tiAddressOffset; }
        }

        public string TiAddressOffsetString
        {
            set { TiAddressOffset = InputValueValidator.ConvertToUint32Valid(value, TiAddressOffset); }
            get { return TiAddressOffset.ToString(); }
        }

        #endregion

        #region Constructor

        public ChannelEditWindow(Channel channel)
        {
            InitializeComponent();

            _parentChannel = channel;

            // Only copies are edited here, so the channel stays unchanged until OK is pressed.
            _tsAddressOffset = _parentChannel.StartAdressTC;
            _tiAddressOffset = _parentChannel.StartAdressTI;

            // This is set after the fields are loaded, so the bindings read the channel's starting
            // values.
            DataContext = this;
        }

        #endregion

        #region Evnets

        private void OkButtonClick(object sender, RoutedEventArgs e)
        {
            _parentChannel.StartAdressTC = TsAddressOffset;
            _parentChannel.StartAdressTI = TiAddressOffset;
            Close();
        }

        private void CancelButtonClick(object sender, RoutedEventArgs e)
        {
            Close();
        }

        #endregion
    }
}
