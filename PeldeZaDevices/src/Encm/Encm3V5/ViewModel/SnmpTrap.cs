/*
 * View-model settings for one SNMP trap: Ethernet and 3G target addresses, a broadcast flag,
 * community, special code, MIB ID and a list of timed sequences. Each setting is paired with a
 * fixed description string and a tooltip that returns that same description. Only the constructor
 * fills in defaults.
 */
using System.Collections.ObjectModel;
using EnsCommon;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    public class SnmpTrap : NotifyPropertyChanged
    {
        /// <summary>
        /// The index only shapes the display name, so index 2 gives "Trap 2".
        /// </summary>
        public SnmpTrap(int index)
        {
            Name = $"Trap {index}";
            IpEthernet = new IpAddress2();
            Ip3g = new IpAddress2();
            Community = "Public";
            MibId = "1.3.6.1.4.1.30140.1.6";
            ListSequences = new ObservableCollection<SnmpTrapSequence>();
            // Every new trap starts with these two sequences. Both counts are below 45, so the
            // Count setter keeps them as given.
            ListSequences.Add(new SnmpTrapSequence()
            {
                Count = 36,
                Seconds = 20
            });
            ListSequences.Add(new SnmpTrapSequence()
            {
                Count = 29,
                Seconds = 10
            });
        }
        public string Name { get; set; }

        public IpAddress2 IpEthernet { get; set; }
        public string IpEthernetDescription { get => "Ethernet"; }
        /// <summary>
        /// Tooltips return their description, so editing a description changes both texts.
        /// </summary>
        public string IpEthernetToolTip { get => IpEthernetDescription; }

        public IpAddress2 Ip3g { get; set; }
        public string Ip3gDescription { get => "3G"; }
        public string Ip3gToolTip { get => Ip3gDescription; }

        public bool Broadcast { get; set; }
        public string BroadcastDescription { get => "Ethernet broadcast"; }
        public string BroadcastToolTip { get => BroadcastDescription; }

        public string Community { get; set; }
        public string CommunityDescription { get => "Community"; }
        public string CommunityToolTip { get => CommunityDescription; }

        public uint SpecialCode { get; set; }
        public string SpecialCodeDescription { get => "Special Code"; }
        public string SpecialCodeToolTip { get => SpecialCodeDescription; }

        public string MibId { get; set; }
        public string MibIdDescription { get => "MIB ID"; }
        public string MibIdToolTip { get => MibIdDescription; }

        /// <summary>
        /// The list can be replaced as a whole, and nothing here limits how many sequences it
        /// holds.
        /// </summary>
        public ObservableCollection<SnmpTrapSequence> ListSequences { get; set; }
        public string SequencesDescription { get => "Sequences"; }
        public string SequencesToolTip { get => SequencesDescription; }
    }
}
