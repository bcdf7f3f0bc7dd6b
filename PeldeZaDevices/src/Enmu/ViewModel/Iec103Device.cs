/*
 * Holds the editable model of an IEC103 device whose Ts and Ti points are grouped into ASDU
 * blocks, kept in two observable lists. Add and remove commands, also offered through context
 * menus, change those lists. After each change, UpdateParameters rebuilds the flat Parameters
 * collection from the lists and renumbers block and point names by position. The Tu parameters and
 * the single TsOprosa parameter are carried across every rebuild, so the constructor seeds
 * Parameters with that TsOprosa entry before the first rebuild. Copying from another device clones
 * its blocks and its Tu count, then rebuilds once.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using PeldeZa.Properties;
using EnsCommon;

namespace PeldeZa.Devices.Enmu.ViewModel
{
    public class Iec103Device : Device
    {
        /// <summary>
        /// Holds the last set of Ts blocks chosen for removal, in ListAsduTs order, and is replaced
        /// on each remove.
        /// </summary>
        private List<Iec103AsduTs> _removeListAsduTs;
        private List<Iec103AsduTi> _removeListAsduTi;
        public override TypePollingDeviceEnum Type { get { return TypePollingDeviceEnum.Iec103Ied; } }
        public override TypePollingProtocolEnum Protocol { get { return TypePollingProtocolEnum.IEC103; } }
        public override Visibility AsduVisibility => Visibility.Visible;
        public override Visibility EnableSynchVisibility => Visibility.Visible;

        public override Visibility Iec103SettingsVisibility => Visibility.Visible;

        public override bool IsHasGroups => false;
        public override bool CanSetTuAddress => true;
        public override bool TuAddressCommentAvailable => true;
        /// <summary>
        /// Each block here contributes its ListTs points to Parameters on rebuild, and the add
        /// command stops accepting blocks at 64.
        /// </summary>
        public ObservableCollection<Iec103AsduTs> ListAsduTs { get; set; }

        public ObservableCollection<ContextMenuItem> AsduTsContextMenuItems { get; set; }

        public ObservableCollection<Iec103AsduTi> ListAsduTi { get; set; }

        public ObservableCollection<ContextMenuItem> AsduTiContextMenuItems { get; set; }
        public override Visibility NumTuVisibility => Visibility.Visible;

        /// <summary>
        /// Values above 2048 are clamped before storing, so setting 3000 stores 2048. The stored
        /// _numTU then drives UpdateDynamicParameters for Tu parameters, and both NumTu and
        /// NumTuString are announced to bindings.
        /// </summary>
        public override ushort NumTu
        {
            get
            {
                return _numTU;
            }
            set
            {
                if (value > 2048)
                {
                    value = 2048;
                }
                SetNumTuWithoutUpdate(value);
                UpdateDynamicParameters(_numTU, ParameterTypeEnum.Tu);

                OnPropertyChanged();
                OnPropertyChanged("NumTuString");
            }
        }
        public Iec103Device(EnmuViewModel viewModel)
            : base(viewModel)
        {
            ListAsduTs = new ObservableCollection<Iec103AsduTs>();
            ListAsduTi = new ObservableCollection<Iec103AsduTi>();

            AddAsduTsCommand = new DelegateCommand(
                (a) => AddAsduTsFunction(new Iec103AsduTs(this, viewModel)),
                p => CanAddAsduTs());
            RemoveAsduTsCommand = new DelegateCommand(
                (a) => RemoveAsduTsFunction(),
                p => CanRemoveAsduTsDevices());
            AsduTsContextMenuItems = new ObservableCollection<ContextMenuItem>();
            AsduTsContextMenuItems.Add(new ContextMenuItem(Localization.Add, AddAsduTsCommand));
            AsduTsContextMenuItems.Add(new ContextMenuItem(Localization.Remove, RemoveAsduTsCommand));

            AddAsduTiCommand = new DelegateCommand(
                (a) => AddAsduTiFunction(new Iec103AsduTi(this, viewModel)),
                p => CanAddAsduTi());
            RemoveAsduTiCommand = new DelegateCommand(
                (a) => RemoveAsduTiFunction(),
                p => CanRemoveAsduTiDevices());
            AsduTiContextMenuItems = new ObservableCollection<ContextMenuItem>();
            AsduTiContextMenuItems.Add(new ContextMenuItem(Localization.Add, AddAsduTiCommand));
            AsduTiContextMenuItems.Add(new ContextMenuItem(Localization.Remove, RemoveAsduTiCommand));

            // Parameters starts with only the TsOprosa entry because UpdateParameters looks it up
            // with First(), which throws when it is missing, and re-adds it at the end.
            Parameters = new ObservableCollection<ParameterAddress>()
            {
                new ParameterAddress(Localization.TsState, ParameterTypeEnum.TsOprosa, this, viewModel),
            };

            UpdateParameters();
            Init();
        }

        #region AsduTsCommands

        /// <summary>
        /// Re-raising CanExecuteChanged makes the UI re-query both predicates after the count
        /// changes, for example disabling Add once the 64th block exists.
        /// </summary>
        public void UpdateAsduTsContextMenu()
        {
            AddAsduTsCommand.RaiseCanExecuteChanged();
            RemoveAsduTsCommand.RaiseCanExecuteChanged();
        }
        public DelegateCommand AddAsduTsCommand { get; set; }

        bool CanAddAsduTs()
        {

            return ListAsduTs.Count < 64;
        }

        /// <summary>
        /// The new block is appended, Parameters is rebuilt so its points get names and positions,
        /// and then the command states are refreshed.
        /// </summary>
        void AddAsduTsFunction(Iec103AsduTs iec103AsduTs)
        {
            ListAsduTs.Add(iec103AsduTs);
            UpdateParameters();
            UpdateAsduTsContextMenu();
        }

        public void UpdateAsduTiContextMenu()
        {
            AddAsduTiCommand.RaiseCanExecuteChanged();
            RemoveAsduTiCommand.RaiseCanExecuteChanged();
        }
        public DelegateCommand AddAsduTiCommand { get; set; }

        bool CanAddAsduTi()
        {

            return ListAsduTi.Count < 64;
        }

        void AddAsduTiFunction(Iec103AsduTi iec103AsduTi)
        {
            ListAsduTi.Add(iec103AsduTi);
            UpdateParameters();
            UpdateAsduTiContextMenu();
        }

        public DelegateCommand RemoveAsduTsCommand { get; set; }

        /// <summary>
        /// Enabled whenever at least one block exists, whatever is selected; an empty selection
        /// simply removes nothing.
        /// </summary>
        private bool CanRemoveAsduTsDevices()
        {
            return ListAsduTs.Count >= 1;
        }

        /// <summary>
        /// Returns the selected blocks in their ListAsduTs order and drops any selected item not in
        /// that list, so a selection of [block3, block1] yields [block1, block3].
        /// </summary>
        List<Iec103AsduTs> SortSelectListAsduTs(List<Iec103AsduTs> listAsduTs)
        {
            return ListAsduTs.Where(d => listAsduTs.Contains(d)).ToList();
        }
        void RemoveAsduTsFunction()
        {
            // The command's sender must carry the selected items as an IList; anything else makes
            // the command do nothing, and Cast throws if an item is not an Iec103AsduTs.
            var senderList = RemoveAsduTsCommand.sender as System.Collections.IList;
            if (senderList == null)
            {
                return;
            }
            _removeListAsduTs = null;
            _removeListAsduTs = SortSelectListAsduTs(senderList.Cast<Iec103AsduTs>().ToList());

            // Removal walks the separately built list, so ListAsduTs is never changed while it is
            // being enumerated.
            foreach (Iec103AsduTs asdu in _removeListAsduTs)
            {
                ListAsduTs.Remove(asdu);
            }

            // Rebuilding renumbers the remaining blocks, so after removing block 2 of 3 the old
            // third block is named with index 2.
            UpdateParameters();
            UpdateAsduTsContextMenu();
        }

        #endregion

        #region AsduTiCommands

        public DelegateCommand RemoveAsduTiCommand { get; set; }

        private bool CanRemoveAsduTiDevices()
        {
            return ListAsduTi.Count >= 1;
        }

        List<Iec103AsduTi> SortSelectListAsduTi(List<Iec103AsduTi> listAsduTi)
        {
            return ListAsduTi.Where(d => listAsduTi.Contains(d)).ToList();
        }
        /// <summary>
        /// Follows the same steps as RemoveAsduTsFunction, applied to ListAsduTi and Iec103AsduTi
        /// items.
        /// </summary>
        void RemoveAsduTiFunction()
        {
            var senderList = RemoveAsduTiCommand.sender as System.Collections.IList;
            if (senderList == null)
            {
                return;
            }
            _removeListAsduTi = null;
            _removeListAsduTi = SortSelectListAsduTi(senderList.Cast<Iec103AsduTi>().ToList());

            foreach (Iec103AsduTi asdu in _removeListAsduTi)
            {
                ListAsduTi.Remove(asdu);
            }

            UpdateParameters();
            UpdateAsduTiContextMenu();
        }

        #endregion
        /// <summary>
        /// Raises change notifications so bindings re-read DisableTsOprosaCommentVisibility and
        /// NumTuVisibility.
        /// </summary>
        public override void UpdateVersion()
        {
            OnPropertyChanged("DisableTsOprosaCommentVisibility");
            OnPropertyChanged("NumTuVisibility");
        }

        /// <summary>
        /// Clones are appended to the current lists rather than replacing them, and the cast throws
        /// InvalidCastException if device is not an Iec103Device.
        /// </summary>
        public override void CopyNumParameters(Device device)
        {
            var iec103Device = (Iec103Device)device;
            

            foreach (var iec103AsduTs in iec103Device.ListAsduTs)
            {
                var clone = new Iec103AsduTs(this, _viewModel);
                clone.Copy(iec103AsduTs);
                ListAsduTs.Add(clone);
            }
            foreach (var iec103AsduTi in iec103Device.ListAsduTi)
            {
                var clone = new Iec103AsduTi(this, _viewModel);
                clone.Copy(iec103AsduTi);
                ListAsduTi.Add(clone);
                // Each cloned Ti block passes its own ListTi and copied NumTi to
                // UpdateDynamicParametersWithoutUpdate, so its points follow that count before the
                // final rebuild.
                clone.UpdateDynamicParametersWithoutUpdate(clone.ListTi, clone.NumTi,
                    ParameterTypeEnum.Ti);
            }
            // The Tu count is set without going through the NumTu setter, and the single
            // UpdateParameters call then rebuilds the list.
            SetNumTuWithoutUpdate(device.NumTu);
            UpdateParameters();
        }
        public override void CopySpecific(Device device)
        {
            var iec103Device = (Iec103Device)device;
        }

        /// <summary>
        /// The rebuilt list keeps this order: Ts points block by block, then Ti points, then the
        /// earlier Tu entries, then TsOprosa last. With two Ts blocks of 3 points and one Ti block
        /// of 4, that gives 6 Ts, 4 Ti, the Tu entries and TsOprosa.
        /// </summary>
        public override void UpdateParameters()
        {
            // Tu and TsOprosa entries are captured before Clear so they survive; only Ts and Ti
            // points are regenerated from the block lists.
            var parameterTsOprosa = Parameters.Where(p => p.ParameterType == ParameterTypeEnum.TsOprosa).First();
            var parametersTU = Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Tu).ToList();

            Parameters.Clear();

            foreach (var asduTs in ListAsduTs)
            {
                asduTs.Name = $"Asdu {Localization.Ts} {ListAsduTs.IndexOf(asduTs) + 1}";
                foreach (var ts in asduTs.ListTs)
                {
                    // Point names embed their 1-based index within the block and the block name,
                    // so the third point of the second block becomes "{Ts}3 (Asdu {Ts} 2)".
                    ts.Name = $"{Localization.Ts}{asduTs.ListTs.IndexOf(ts) + 1} ({asduTs.Name})";
                    Parameters.Add(ts);
                }
            }

            foreach (var asduTi in ListAsduTi)
            {
                asduTi.Name = $"Asdu {Localization.Ti} {ListAsduTi.IndexOf(asduTi) + 1}";
                foreach (var ti in asduTi.ListTi)
                {
                    ti.Name = $"{Localization.Ti}{asduTi.ListTi.IndexOf(ti) + 1} ({asduTi.Name})";
                    Parameters.Add(ti);
                }
            }

            foreach (var parameterTu in parametersTU)
            {
                Parameters.Add(parameterTu);
            }

            Parameters.Add(parameterTsOprosa);

            // Init runs after the list is rebuilt, and TiVisibility is announced because the set
            // of Ti points may have changed.
            Init();
            OnPropertyChanged("TiVisibility");
        }
    }
}
