using System.Collections.Generic;
using System.Windows.Media;

namespace PeldeZa.Devices.Enkm.EnkmV2.ViewModel
{
    /// <summary>
    /// What a group does on one channel for one algorithm: the chosen entry (Index; 0 = off) of
    /// the set names offered.
    /// </summary>
    public class ChannelSet : NotifyPropertyChanged
    {
        public ChannelSet(Channel channel, List<string> sets)
        {
            Channel = channel;
            Sets = sets;
        }

        public Channel Channel { get; set; }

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

        public string Name => _index < Sets.Count ? Sets[_index] : _index.ToString();

        public SolidColorBrush Color => EnkmV2Features.GetAlgoritmSetColor(_index);
    }
}
