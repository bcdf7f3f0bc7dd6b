/*
 * Keeps the list of NAT entries and exposes three commands that add or remove entries, wired into
 * a three-item context menu. Adding is allowed while fewer than four entries of the matching kind
 * exist, and removal is allowed while the list has any entries. After each command runs, all three
 * commands raise CanExecuteChanged so the menu items enable and disable together. Removal takes
 * the entries to drop from the command's sender, which holds the selected items. UpdateVersion has
 * an empty body.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using PeldeZa.Properties;
using PeldeZa.Encs.Common;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
    public class NatSettings : NotifyPropertyChanged
    {
        #region Common
        protected Encs3mV2ViewModel _viewModel { get; set; }
        /// <summary>
        /// The constructor does not create this collection, so it must be assigned before any
        /// can-execute check runs, or the Where calls throw.
        /// </summary>
        public ObservableCollection<NatItemSettings> NatList { get; set; }
        public ObservableCollection<ContextMenuItem> ContextMenuItems { get; set; }
        #endregion

        #region Add Tcp NAT Command
        public EnsCommon.DelegateCommand AddTcpNatCommand { get; set; }
        /// <summary>
        /// Counts entries whose IsTcp is true: with 3 such entries this returns true, and with 4
        /// the add command is disabled.
        /// </summary>
        private bool IsCanAddTcpNat()
        {
            var TcpNatLeft = NatList.Where(x => x.IsTcp).ToList().Count;
            return TcpNatLeft < 4;
        }
        private void AddTcpNatFunction()
        {
            // The item is built before the limit check and is simply dropped when four IsTcp
            // entries already exist, so a call made at the cap adds nothing.
            var newItem = new NatItemSettings(_viewModel);
            var TcpNatLeft = NatList.Where(x => x.IsTcp).ToList().Count;
            if (TcpNatLeft < 4)
            {
                NatList.Add(newItem);
            }
            // An add changes the counts that every predicate reads, so all three commands refresh,
            // not just this one.
            AddTcpNatCommand.RaiseCanExecuteChanged();
            AddUdpNatCommand.RaiseCanExecuteChanged();
            RemoveNatCommand.RaiseCanExecuteChanged();
        }
        #endregion
        #region Add Udp NAT Command
        public EnsCommon.DelegateCommand AddUdpNatCommand { get; set; }
        private bool IsCanAddUdpNat()
        {
            var UdpNatLeft = NatList.Where(x => x.IsUdp).ToList().Count;
            return UdpNatLeft < 4;
        }
        private void AddUdpNatFunction()
        {
            // Init runs after the object initializer has set IsUdp.
            var newItem = new NatItemSettings(_viewModel) { IsUdp = true };
            newItem.Init();
            var UdpNatLeft = NatList.Where(x => x.IsUdp).ToList().Count;
            if (UdpNatLeft < 4)
            {
                NatList.Add(newItem);
            }
            AddTcpNatCommand.RaiseCanExecuteChanged();
            AddUdpNatCommand.RaiseCanExecuteChanged();
            RemoveNatCommand.RaiseCanExecuteChanged();
        }
        #endregion
        #region Remove NAT Command
        public EnsCommon.DelegateCommand RemoveNatCommand { get; set; }
        /// <summary>
        /// Removal is enabled whenever the list has at least one entry, regardless of what is
        /// selected.
        /// </summary>
        private bool IsCanRemoveNat()
        {
            return NatList.Count > 0;
        }
        private void RemoveNatFunction()
        {
            if (NatList.Count > 0)
            {
                // The sender is read as a non-generic IList of selected entries. When it is null
                // the method returns before the three refresh calls below.
                var ListSelected = (System.Collections.IList)RemoveNatCommand.sender;
                if (ListSelected == null)
                {
                    return;
                }
                // Cast throws if any selected element is not a NatItemSettings. ToList takes a
                // snapshot, so removing entries cannot change the sequence being iterated even if
                // the selection list updates during removal.
                var Collection = ListSelected.Cast<NatItemSettings>().ToList();
                foreach (var item in Collection)
                {
                    NatList.Remove(item);
                }
            }
            AddTcpNatCommand.RaiseCanExecuteChanged();
            AddUdpNatCommand.RaiseCanExecuteChanged();
            RemoveNatCommand.RaiseCanExecuteChanged();
        }
        #endregion

        public NatSettings(Encs3mV2ViewModel viewModel)
        {
            _viewModel = viewModel;
            // Each command ignores its parameter p and calls the matching private method.
            AddTcpNatCommand = new EnsCommon.DelegateCommand(
                (p) => AddTcpNatFunction(),
                (p) => IsCanAddTcpNat());
            AddUdpNatCommand = new EnsCommon.DelegateCommand(
                (p) => AddUdpNatFunction(),
                (p) => IsCanAddUdpNat());
            RemoveNatCommand = new EnsCommon.DelegateCommand(
                (p) => RemoveNatFunction(),
                (p) => IsCanRemoveNat());
            ContextMenuItems = new ObservableCollection<ContextMenuItem>();
            // Each label is the localized Add text plus a protocol suffix, for example Add
            // followed by " (UDP)".
            ContextMenuItems.Add(new ContextMenuItem(Localization.Add + " (TCP)", AddTcpNatCommand));
            ContextMenuItems.Add(new ContextMenuItem(Localization.Add + " (UDP)", AddUdpNatCommand));
            ContextMenuItems.Add(new ContextMenuItem(Localization.Remove, RemoveNatCommand));
        }
        public void UpdateVersion()
        {

        }
    }
}
