using System.Collections.Generic;
using System.Windows.Media;

namespace PeldeZa.Devices.Enmu.ViewModel
{
    /// <summary>
    /// The choice a group makes for one channel: which set (Index into Sets) of an algorithm or
    /// which frame type table the channel uses.
    /// </summary>
    public class ChannelSet : NotifyPropertyChanged
    {
        public ChannelSet(Channel channel, List<string> sets)
        {
            Channel = channel;
            Sets = sets;
        }

        public Channel Channel { get; }

        public List<string> Sets { get; set; }

        private byte _index;
        public byte Index
        {
            get { return _index; }
            set
            {
                _index = value;
                OnPropertyChanged(nameof(Index));
                OnPropertyChanged(nameof(Name));
                OnPropertyChanged(nameof(Color));
            }
        }

        public string Name => Sets != null && Index < Sets.Count ? Sets[Index] : Index.ToString();

        /// <summary>
        /// A channel that takes part (any set but the first) is shown in green.
        /// </summary>
        public Brush Color => Index > 0 ? Brushes.LightGreen : Brushes.Transparent;
    }
}
