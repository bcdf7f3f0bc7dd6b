using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel
{
    /// <summary>
    /// Network address translation rules (at most four TCP and four UDP rules).
    /// </summary>
    public class NatSettings : NotifyPropertyChanged
    {
        private const int MaxRulesPerKind = 4;
        private readonly Encs3mEXViewModel _viewModel;

        public NatSettings(Encs3mEXViewModel viewModel)
        {
            _viewModel = viewModel;
            NatList = new ObservableCollection<NatItemSettings>();
            AddTcpNatCommand = new DelegateCommand(p => AddNat(false), p => NatList.Count(x => x.IsTcp) < MaxRulesPerKind);
            AddUdpNatCommand = new DelegateCommand(p => AddNat(true), p => NatList.Count(x => x.IsUdp) < MaxRulesPerKind);
            RemoveNatCommand = new DelegateCommand(p => RemoveNat(), p => NatList.Count > 0);
            ContextMenuItems = new ObservableCollection<ContextMenuItem>
            {
                new ContextMenuItem(Localization.Add + " (TCP)", AddTcpNatCommand),
                new ContextMenuItem(Localization.Add + " (UDP)", AddUdpNatCommand),
                new ContextMenuItem(Localization.Remove, RemoveNatCommand)
            };
        }

        public ObservableCollection<NatItemSettings> NatList { get; set; }

        public ObservableCollection<ContextMenuItem> ContextMenuItems { get; set; }

        public DelegateCommand AddTcpNatCommand { get; set; }
        public DelegateCommand AddUdpNatCommand { get; set; }
        public DelegateCommand RemoveNatCommand { get; set; }

        private void AddNat(bool isUdp)
        {
            if (NatList.Count(x => x.IsUdp == isUdp) < MaxRulesPerKind)
                NatList.Add(new NatItemSettings(_viewModel) { IsUdp = isUdp });
            UpdateCommands();
        }

        /// <summary>
        /// Removes the rules selected in the table (the command's sender).
        /// </summary>
        private void RemoveNat()
        {
            if (RemoveNatCommand.sender is System.Collections.IList selected)
            {
                foreach (var item in selected.Cast<NatItemSettings>().ToList())
                    NatList.Remove(item);
            }
            UpdateCommands();
        }

        private void UpdateCommands()
        {
            AddTcpNatCommand.RaiseCanExecuteChanged();
            AddUdpNatCommand.RaiseCanExecuteChanged();
            RemoveNatCommand.RaiseCanExecuteChanged();
        }

        public void UpdateVersion()
        {
            foreach (var item in NatList)
                item.UpdateVersion();
        }
    }

    /// <summary>
    /// A NAT rule: a client on one Ethernet port reaches a server on another through a local
    /// port; the entry lives LiveTime seconds.
    /// </summary>
    public class NatItemSettings : NotifyPropertyChanged
    {
        private readonly Encs3mEXViewModel _viewModel;

        public NatItemSettings(Encs3mEXViewModel viewModel)
        {
            _viewModel = viewModel;
            EthClient = EthPortList.FirstOrDefault();
            EthServer = EthPortList.FirstOrDefault();
            ClientIp = new IpAddress2();
            ServerIp = new IpAddress2();
        }

        public List<EnumDescriptor> EthPortList => Encs3mEXFeatures.GetListEthernetPort(_viewModel);

        private bool _isUdp;
        public bool IsUdp
        {
            get { return _isUdp; }
            set
            {
                _isUdp = value;
                OnPropertyChanged(nameof(IsUdp));
                OnPropertyChanged(nameof(IsTcp));
            }
        }

        public bool IsTcp => !IsUdp;

        public EnumDescriptor EthClient { get; set; }
        public EnumDescriptor EthServer { get; set; }
        public IpAddress2 ClientIp { get; set; }
        public IpAddress2 ServerIp { get; set; }
        public ushort LocalPort { get; set; }
        public ushort RemotePort { get; set; }
        public ushort LiveTime { get; set; }

        public void UpdateVersion()
        {
            OnPropertyChanged(nameof(EthPortList));
        }
    }
}
