using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace PeldeZa.Devices.Encs.Encs3m.ViewModel
{
    /// <summary>
    /// The addressing table: every parameter of every polled device (Ts, then Ti, then Tu, as the
    /// conversion tables hold them) with its address on each channel, and the channel captions.
    /// </summary>
    public class ChannelsAdressing : NotifyPropertyChanged
    {
        public ObservableCollection<ParameterAddress> ParametersAdressing { get; } = new ObservableCollection<ParameterAddress>();

        public ObservableCollection<string> ListChannelName { get; } = new ObservableCollection<string>();

        public ObservableCollection<string> ListChannelInterfaceName { get; } = new ObservableCollection<string>();

        /// <summary>
        /// Set while the table is being filled; CheckAllAddressing then does nothing.
        /// </summary>
        public bool NotCheckAddresses { get; set; }

        /// <summary>
        /// Marks every enabled, assigned address that another parameter of the same type uses on
        /// the same channel; all other addresses are cleared of the mark.
        /// </summary>
        public void CheckAllAddressing()
        {
            if (NotCheckAddresses)
                return;

            var channelAddresses = ParametersAdressing.SelectMany(p => p.ChannelAddresses).ToList();
            var duplicates = new HashSet<ChannelAddress>(channelAddresses
                .Where(c => c.Enable && !c.IsAddressDisable)
                .GroupBy(c => new { c.ParentChannel, c.ParameterType, c.Address })
                .Where(g => g.Count() > 1)
                .SelectMany(g => g));

            foreach (var channelAddress in channelAddresses)
                channelAddress.UncorrectingAddress = duplicates.Contains(channelAddress);
        }
    }
}
