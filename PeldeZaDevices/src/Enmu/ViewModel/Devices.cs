/*
 * Keeps the main and reserve polling-device lists behind a set of menu commands for adding,
 * removing, undoing removal, copying and pasting devices. Each command pairs an action with a
 * CanExecute check, and most of those checks cap the combined size of both lists at the limit for
 * the current settings version. After a change to the lists, the action re-runs a refresh chain so
 * the dependent views stay in step: device names, channel addressing, channel visibility, IEC
 * 61850 attributes and command availability. Removal keeps the removed devices in fields, and for
 * reserve removal their zeroed signal counts, so a later cancel can put them back. Copy stores a
 * selection that paste clones under new descriptions.
 */
using PeldeZa.Properties;
using EnsCommon;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using PeldeZa.Devices.Enmu.Model;
using PeldeZa.Extensions;
using System.Windows;

namespace PeldeZa.Devices.Enmu.ViewModel
{
    /// <summary>
    /// Owned by one EnmuViewModel, which supplies the settings version for the device limit and the
    /// channel and IEC 61850 models refreshed after each change.
    /// </summary>
    public class Devices : NotifyPropertyChanged
    {
        private EnmuViewModel _viewModel;

        /// <summary>
        /// Main polled devices; SortSelectDevice returns selections in this list's order, so copies
        /// and removals follow it.
        /// </summary>
        private ObservableCollection<Device> _listDevices;
        public ObservableCollection<Device> ListDevices
        {
            get { return _listDevices; }
            set
            {
                _listDevices = value;
                OnPropertyChanged("ListDevices");
            }
        }

        /// <summary>
        /// Reserve devices count against the same device limit as the main list, and removing a
        /// main device also drops every reserve whose ReserveDevice points at it.
        /// </summary>
        private ObservableCollection<Device> _listReserveDevices;
        public ObservableCollection<Device> ListReserveDevices
        {
            get { return _listReserveDevices; }
            set
            {
                _listReserveDevices = value;
                OnPropertyChanged("ListReserveDevices");
            }
        }

        public ObservableCollection<ContextMenuItem> DevicesContextMenuItems { get; set; }
        public ObservableCollection<ContextMenuItem> ReserveDevicesContextMenuItems { get; set; }

        /// <summary>
        /// Allows at most one InternalDIDevice in the main list and always allows every other type;
        /// the reserve list is not checked.
        /// </summary>
        public bool IsCanAddDevice(Device device)
        {
            if (device.Type == TypePollingDeviceEnum.InternalDIDevice)
            {
                var devices = ListDevices.Where(d => { return (d.Type == TypePollingDeviceEnum.InternalDIDevice); }).ToList();
                if (devices.Count > 0)
                    return false;
            }
            return true;
        }

        public DelegateCommand AddDeviceDefault { get; set; }
        /// <summary>
        /// True while main plus reserve devices stay below the limit for the current settings
        /// version; e.g. 7 + 2 with a limit of 10 leaves room for one more.
        /// </summary>
        private bool CanAddDevice()
        {
            return (ListDevices.Count + ListReserveDevices.Count < EnmuConstants.max_support_device(_viewModel.SettingsVersion));
        }
        /// <summary>
        /// The new device gets the highest address in the main list plus one, e.g. existing
        /// addresses 1 and 4 give 5; with an empty list it keeps its own address plus one.
        /// RefreshName then runs for every main device, followed by the shared refresh chain.
        /// </summary>
        private void AddNewDevice(Device device)
        {
            // A second InternalDIDevice is ignored without any message.
            if (!IsCanAddDevice(device)) return;

            if (ListDevices.Count > 0)
            {
                device.DeviceAddress = ListDevices.Select(d => { return d.DeviceAddress; }).Max();
            }
            device.DeviceAddress += 1;
            device.SetLastVersion();
            ListDevices.Add(device);

            foreach (var dev in ListDevices)
                dev.RefreshName();
            UpdateParametersAdressing();
            UpdateChannelSettings();
            UpdateIec61850Settings();
            UpdateDeviceContextMenu();
        }

        public DelegateCommand AddReserveDevice { get; set; }
        /// <summary>
        /// Needs room under the shared limit and at least one main device in the list.
        /// </summary>
        private bool CanAddReserveDevice()
        {
            if ((ListDevices.Count + ListReserveDevices.Count >= EnmuConstants.max_support_device(_viewModel.SettingsVersion)) || ListDevices.Count <= 0)
                return false;
            return true;
        }
        /// <summary>
        /// Only IsReserving is set on the new reserve device here; it gets no address or
        /// ReserveDevice link, and names are not refreshed.
        /// </summary>
        private void AddNewReserveDevice()
        {
            Device _reserveDevice = new Device(_viewModel);
            _reserveDevice.IsReserving = true;
            ListReserveDevices.Add(_reserveDevice);
            UpdateParametersAdressing();
            UpdateChannelSettings();
            UpdateIec61850Settings();
            UpdateDeviceContextMenu();
        }

        public DelegateCommand RemoveDevicesCommand { get; set; }
        private bool CanRemoveDevices()
        {
            return(ListDevices.Count >= 1);
        }
        /// <summary>
        /// Takes the selected items from the command's sender, asks for confirmation, then removes
        /// each selected main device together with its reserve devices. The removed devices are
        /// kept in _removeDevices for CancelRemoveDevicesCommand: main ones in list order, each
        /// followed by its reserves.
        /// </summary>
        private void RemoveDevicesCommandFunction()
        {
            var _devices = (System.Collections.IList)RemoveDevicesCommand.sender;
            if (_devices == null) return;

            // Clearing both undo fields before the prompt means that even a cancelled prompt drops
            // the previous undo state.
            _removeDevices = null;
            _restoreRemovedCounts = null;
            var result = System.Windows.Forms.MessageBox.Show(String.Format(Localization.RemoveIedsConfirmation), String.Format(Localization.Warning), System.Windows.Forms.MessageBoxButtons.OKCancel);
            if (result != System.Windows.Forms.DialogResult.OK) return;

            // Keeps only selected devices that are in ListDevices, in that list's order; anything
            // else in the selection is ignored.
            _removeDevices = SortSelectDevice(_devices.Cast<Device>().ToList());
            // Iterates a copy because the loop appends reserve devices to _removeDevices.
            foreach (var device in _removeDevices.ToList())
            {
                if (device.DeviceIndex < 0) return;
                var _reserveDevicesForRemove = ListReserveDevices.Where(d => { return (d.ReserveDevice == device); }).ToList();
                foreach (var d in _reserveDevicesForRemove)
                    ListReserveDevices.Remove(d);
                _removeDevices.AddRange(_reserveDevicesForRemove);

                ListDevices.Remove(device);
            }
            foreach (var dev in ListDevices)
                dev.RefreshName();
            UpdateParametersAdressing();
            UpdateChannelSettings();
            UpdateIec61850Settings();
            UpdateDeviceContextMenu();
        }

        public DelegateCommand RemoveReserveDevice { get; set; }
        private bool CanRemoveCurrentReserveDevice()
        {
            return (ListReserveDevices.Count >= 1);
        }

        private List<Device> SortSelectDevice(List<Device> Devices)
        {
            var _devices = ListDevices.Where(device => { return Devices.Contains(device); }).ToList();
            return _devices;
        }

        private List<Device> SortSelectReserveDevice(List<Device> Devices)
        {
            var _devices = ListReserveDevices.Where(device => { return Devices.Contains(device); }).ToList();
            return _devices;
        }

        /// <summary>
        /// Removes the selected reserve devices after confirmation. Each device's NumTs, NumTi and
        /// NumTu are captured in _restoreRemovedCounts and then set to zero, so a cancel can
        /// restore the exact counts; e.g. a device with 16/8/4 is zeroed and later put back as
        /// 16/8/4.
        /// </summary>
        private void RemoveCurrentReserveDevice()
        {
            var _devices = (System.Collections.IList)RemoveReserveDevice.sender;
            if (_devices == null) return;

            _removeDevices = null;
            _restoreRemovedCounts = null;
            var result = System.Windows.Forms.MessageBox.Show(String.Format(Localization.RemoveIedsConfirmation), String.Format(Localization.Warning), System.Windows.Forms.MessageBoxButtons.OKCancel);
            if (result != System.Windows.Forms.DialogResult.OK) return;

            _removeDevices = SortSelectReserveDevice(_devices.Cast<Device>().ToList());
            foreach (var device in _removeDevices)
            {
                var index = ListReserveDevices.IndexOf(device);
                if (index < 0) return;

                var numTs = device.NumTs;
                var numTi = device.NumTi;
                var numTu = device.NumTu;
                // Values are copied into locals first so each closure restores its own device's
                // counts; the delegate gains one closure per removed device.
                _restoreRemovedCounts += () => { device.NumTs = numTs; device.NumTi = numTi; device.NumTu = numTu; };

                device.NumTs = 0;
                device.NumTi = 0;
                device.NumTu = 0;

                // Addressing and command state are refreshed after each device, not once at the
                // end, and channel settings are not refreshed here.
                ListReserveDevices.RemoveAt(index);
                UpdateParametersAdressing();
                UpdateDeviceContextMenu();
            }
        }

        public DelegateCommand CancelRemoveDevicesCommand { get; set; }
        /// <summary>
        /// True exactly when an undo list exists: a non-null list always has Count &gt;= 0, while a
        /// null list yields a null count, which compares false.
        /// </summary>
        private bool CanCancelRemoveDevices()
        {
            return (_removeDevices?.Count >= 0) ? true : false;
        }
        /// <summary>
        /// Restores the removed devices, with their signal counts, to the end of their list (main
        /// or reserve) until main and reserve devices together reach the device limit.
        /// </summary>
        private void CancelRemoveDevicesCommandFunction()
        {
            // Counts go back first, before the devices are re-added and addressing is recomputed.
            _restoreRemovedCounts?.Invoke();
            _restoreRemovedCounts = null;
            foreach (var device in _removeDevices)
            {
                // The limit is checked before each add, so with a limit of 10 and 9 devices
                // present only the first stored device returns, and the rest are dropped when
                // _removeDevices is cleared.
                if (ListDevices.Count + ListReserveDevices.Count >= EnmuConstants.max_support_device(_viewModel.SettingsVersion)) break;
                if (device.IsReserving)
                    ListReserveDevices.Add(device);
                else
                    ListDevices.Add(device);
                device.UpdateName();
            }
            _removeDevices = null;

            foreach (var dev in ListDevices)
                dev.RefreshName();
            UpdateParametersAdressing();
            UpdateChannelSettings();
            UpdateIec61850Settings();
            UpdateDeviceContextMenu();
        }

        /// <summary>
        /// Last copied selection, in main-list order; paste reads it without clearing it, so the
        /// same selection can be pasted repeatedly.
        /// </summary>
        List<Device> _copyDevices;
        public DelegateCommand CopyDevicesCommand { get; set; }
        /// <summary>
        /// Only devices in ListDevices pass the filter, so reserve devices are never copied this
        /// way.
        /// </summary>
        private void CopyDevices(System.Collections.IList devices)
        {
            if (devices == null) return;
            _copyDevices = SortSelectDevice(devices.Cast<Device>().ToList());
        }
        private void CopyDevicesCommandFunction()
        {
            CopyDevices((System.Collections.IList)CopyDevicesCommand.sender);
        }

        List<Device> _removeDevices;
        Action _restoreRemovedCounts;
        public DelegateCommand PasteDevicesCommand { get; set; }
        /// <summary>
        /// Splits a description such as "Pump(3)" into the base name "Pump" and the index 3, taking
        /// the text between the last '(' and the next ')'; the text before the last '(' is joined
        /// without its '(' characters. Without a '(', or when the index doesn't parse, the name is
        /// the whole description and the index is 0: "Pump" gives ("Pump", 0) and "Pump(x)" gives
        /// ("Pump(x)", 0).
        /// </summary>
        private void GetDescriptionAndIndexDevice(Device device, out string name, out int index)
        {
            name = String.Empty;
            index = 0;
            var strIndex = String.Empty;
            var splitDescription = device.Description.Split('(');
            if (splitDescription.Length > 1)
            {
                strIndex = splitDescription.Last().Split(')')[0];
                for (var i = 0; i < splitDescription.Length - 1; i++)
                    name += splitDescription[i];
                name = Int32.TryParse(strIndex, out index) ? name : device.Description;
            }
            else
                name = device.Description;
        }
        /// <summary>
        /// Names the copy with the next index for its base name: the largest index among the source
        /// and all main devices sharing that base name, plus one, or 2 when no index was found.
        /// Source "Pump" with "Pump(3)" in the list gives "Pump(4)"; "Pump" with no indexed
        /// namesakes gives "Pump(2)". The loop also sees newDevice, already added by PasteDevice.
        /// An empty source description leaves newDevice.Description untouched.
        /// </summary>
        private void RenameCopyDevice(Device newDevice, Device device)
        {
            if (!String.IsNullOrEmpty(device.Description))
            {
                string name;
                int idx = 0;
                GetDescriptionAndIndexDevice(device, out name, out idx);
                foreach (var d in ListDevices)
                {
                    string otherName;
                    int otherIndex;
                    GetDescriptionAndIndexDevice(d, out otherName, out otherIndex);
                    if (otherName == name)
                    {
                        idx = idx > otherIndex ? idx : otherIndex;
                    }
                }
                newDevice.Description = String.Format("{0}({1})", name, idx > 0 ? idx + 1 : 2);
            }
        }
        /// <summary>
        /// Checks one device before it is pasted and shows a message for the first limit hit, in
        /// this order: the shared device count, then totals over main devices of NumTs (4096),
        /// NumTi (8192) and NumTu (2048), then NumTsOprosa (1024). A total that exactly reaches a
        /// limit passes: 4000 existing NumTs plus 96 is allowed, plus 97 is not.
        /// </summary>
        private bool CheckPasteDevice(Device device)
        {
            if (ListDevices.Count + ListReserveDevices.Count >= EnmuConstants.max_support_device(_viewModel.SettingsVersion))
            {
                System.Windows.Forms.MessageBox.Show($"{Localization.MaxPollIedsAttention} - {EnmuConstants.max_support_device(_viewModel.SettingsVersion)}", Localization.Attention);
                return false;
            }
            int tsCount = 0;
            _viewModel.Devices.ListDevices.ForEach(d => { tsCount += d.NumTs; });
            if (tsCount + device.NumTs > 4096)
            {
                System.Windows.Forms.MessageBox.Show($"{Localization.MaxTsCountAttention} - 4096", Localization.Attention);
                return false;
            }
            int tiCount = 0;
            _viewModel.Devices.ListDevices.ForEach(d => { tiCount += d.NumTi; });
            if (tiCount + device.NumTi > 8192)
            {
                System.Windows.Forms.MessageBox.Show($"{Localization.MaxTiCountAttention} - 8192", Localization.Attention);
                return false;
            }
            int tuCount = 0;
            _viewModel.Devices.ListDevices.ForEach(d => { tuCount += d.NumTu; });
            if (tuCount + device.NumTu > 2048)
            {
                System.Windows.Forms.MessageBox.Show($"{Localization.MaxTuCountAttention} - 2048", Localization.Attention);
                return false;
            }
            // Unlike the three totals above, this one also includes reserve devices.
            int tsOprosaCount = 0;
            _viewModel.Devices.ListDevices.ForEach(d => { tsOprosaCount += d.NumTsOprosa; });
            _viewModel.Devices.ListReserveDevices.ForEach(d => { tsOprosaCount += d.NumTsOprosa; });
            if (tsOprosaCount + device.NumTsOprosa > 1024)
            {
                System.Windows.Forms.MessageBox.Show($"{Localization.MaxTsStatusCountAttention} - 1024", Localization.Attention);
                return false;
            }

            return true;
        }
        /// <summary>
        /// Returns null without a message when the limit is reached, when the source has a negative
        /// DeviceIndex, or when the source would be a second InternalDIDevice. The new device is
        /// added to ListDevices before Copy and RenameCopyDevice run.
        /// </summary>
        private Device PasteDevice(Device device)
        {
            if (ListDevices.Count + ListReserveDevices.Count >= EnmuConstants.max_support_device(_viewModel.SettingsVersion)) return null;
            if (device.DeviceIndex < 0) return null;

            if (!IsCanAddDevice(device)) return null;

            // A fresh device of the source's type is created and then filled from the source, so
            // the source instance itself is never placed in the list twice.
            var newDevice = EnmuFeatures.CreateDevice(device.Type, _viewModel);
            ListDevices.Add(newDevice);
            newDevice.Copy(device);
            RenameCopyDevice(newDevice, device);
            return newDevice;
        }

        /// <summary>
        /// Stops at the first device that fails CheckPasteDevice, so later devices in the selection
        /// are not pasted. A device that PasteDevice rejects is skipped without a message and the
        /// loop goes on. The refresh runs once, after the loop.
        /// </summary>
        private void PasteDevices(List<Device> devices)
        {
            if (devices == null) return;

            foreach (var device in devices)
            {
                if (!CheckPasteDevice(device)) break;
                PasteDevice(device);
            }
            UpdateDeviceContextMenu();
            UpdateChannelSettings();
            UpdateIec61850Settings();
            UpdateParametersAdressing();
        }

        private void PasteDevicesCommandFunction()
        {
            PasteDevices(_copyDevices);
        }

        public DelegateCommand CopyPasteDevicesCommand { get; set; }
        /// <summary>
        /// Copies and pastes in one step, replacing the stored selection with the current one.
        /// </summary>
        private void CopyPasteDevicesCommandFunction()
        {
            CopyDevices((System.Collections.IList)CopyPasteDevicesCommand.sender);
            PasteDevicesCommandFunction();
        }

        public DelegateCommand CopyPasteDevicesWithIncrementAddressCommand { get; set; }
        /// <summary>
        /// Except for Goose devices, the pasted copy gets the highest address among main devices on
        /// its port plus one. The copy is already in the list, so its own address counts; e.g.
        /// same-port addresses 3 and 5 give 6. Goose copies keep the address PasteDevice left them.
        /// </summary>
        private void PasteDeviceWithIncrementAddress(Device device)
        {
            var newDevice = PasteDevice(device);
            if(newDevice == null) return;

            if (newDevice.Type != TypePollingDeviceEnum.Goose)
            {
                // если добавляем ГУС, то адрес не меняем
                if (ListDevices.Count > 0)
                {
                    var samePortDevicesAddress = ListDevices.Where(d => { return d.Port == newDevice.Port; }).Select(d => { return d.DeviceAddress; }).ToList();
                    newDevice.DeviceAddress = (ushort)((samePortDevicesAddress.Count > 0) ? samePortDevicesAddress.Max() : 0);
                }
                newDevice.DeviceAddress += 1;
            }
        }

        /// <summary>
        /// Uses the same stop-at-first-failure loop as PasteDevices, but readdresses each copy.
        /// </summary>
        private void PasteDevicesWithIncrementAddress(List<Device> devices)
        {
            if (devices == null) return;

            foreach (var device in devices)
            {
                if (!CheckPasteDevice(device)) break;
                PasteDeviceWithIncrementAddress(device);
            }
            UpdateDeviceContextMenu();
            UpdateChannelSettings();
            UpdateIec61850Settings();
            UpdateParametersAdressing();
        }

        private void PasteDevicesWithIncrementAddressCommandFunction()
        {
            PasteDevicesWithIncrementAddress(_copyDevices);
        }

        private void CopyPasteDevicesWithIncrementAddressCommandFunction()
        {
            CopyDevices((System.Collections.IList)CopyPasteDevicesWithIncrementAddressCommand.sender);
            PasteDevicesWithIncrementAddressCommandFunction();
        }

        /// <summary>
        /// Makes the bound menu items re-query their CanExecute checks after the lists change.
        /// </summary>
        public void UpdateDeviceContextMenu()
        {
            AddDeviceDefault.RaiseCanExecuteChanged();
            RemoveDevicesCommand.RaiseCanExecuteChanged();
            CopyPasteDevicesCommand.RaiseCanExecuteChanged();
            CopyPasteDevicesWithIncrementAddressCommand.RaiseCanExecuteChanged();
            AddReserveDevice.RaiseCanExecuteChanged();
            RemoveReserveDevice.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Recomputes addressing in this order: channel addressing, then the parameters of
        /// SumInternal and LogicDO main devices, then the IEC 61850 parameter list and its value
        /// references. Missing view-model parts along the ?. chains are skipped.
        /// </summary>
        public void UpdateParametersAdressing()
        {
            _viewModel?.ChannelsAdressing?.UpdateParameters();
            foreach (var device in ListDevices)
            {
                if (device.Type == TypePollingDeviceEnum.SumInternal || device.Type == TypePollingDeviceEnum.LogicDO)
                    device.UpdateParameters();
            }

            _viewModel?.Iec61850Model?.Model?.UpdateListParameters();
            _viewModel?.Iec61850Model?.Model?.UpdateModelAttributesValueRef();
        }

        /// <summary>
        /// Refreshes the visibility of the channel list as a whole, then that of each channel.
        /// </summary>
        public void UpdateChannelSettings()
        {
            _viewModel?.ChannelsSetting?.UpdateChannelsVisibility();
            foreach (var channel in (_viewModel?.ChannelsSetting?.Channels))
            {
                channel.UpdateChannelVisibility();
            }
        }

        public void UpdateIec61850Settings()
        {
            _viewModel?.Iec61850Model?.Model.UpdateModelAttributes();
        }

        /// <summary>
        /// Refreshes groups for main devices only; reserve devices are not touched.
        /// </summary>
        public void UpdateGroupList()
        {
            foreach (var device in ListDevices)
            {
                device.UpdateGroups();
            }
        }

        /// <summary>
        /// Builds every command and both context menus. The main Add menu sorts the types from
        /// GetListPollingDevices into category submenus and adds types with no category directly.
        /// The reserve commands are created last, so UpdateDeviceContextMenu works only after the
        /// constructor has finished.
        /// </summary>
        public Devices(EnmuViewModel viewModel)
        {
            _viewModel = viewModel;

            _listDevices = new ObservableCollection<Device>();
            _listReserveDevices = new ObservableCollection<Device>();

            // The plain Add item creates an EnipDevice, and each per-type item below is limited by
            // the same CanAddDevice check.
            AddDeviceDefault = new DelegateCommand(a => { AddNewDevice(new EnipDevice(_viewModel)); }, p => CanAddDevice());
            RemoveDevicesCommand = new DelegateCommand(a => { RemoveDevicesCommandFunction(); }, p => CanRemoveDevices());
            CancelRemoveDevicesCommand = new DelegateCommand(a => { CancelRemoveDevicesCommandFunction(); }, p => CanCancelRemoveDevices());
            CopyPasteDevicesCommand = new DelegateCommand(a => { CopyPasteDevicesCommandFunction(); }, p => CanAddDevice());
            CopyPasteDevicesWithIncrementAddressCommand = new DelegateCommand(a => { CopyPasteDevicesWithIncrementAddressCommandFunction(); }, p => CanAddDevice());
            CopyDevicesCommand = new DelegateCommand(a => { CopyDevicesCommandFunction(); }, p => CanAddDevice());
            PasteDevicesCommand = new DelegateCommand(a => { PasteDevicesCommandFunction(); }, p => CanAddDevice());


            var _devicesDescriptor = EnmuFeatures.GetListPollingDevices(_viewModel);
            var _contextMenuItems = new ContextMenuItem(Localization.Add, AddDeviceDefault);
            var _contextMenuItemInternal = new ContextMenuItem(Localization.InternalSignals);
            var _contextMenuItemMeters = new ContextMenuItem(Localization.Meters);
            var _contextMenuItemRelayProtectionAndAutomation = new ContextMenuItem(Localization.RelayProtectionAndAutomation);
            var _contextMenuItemOther = new ContextMenuItem(Localization.Other);
            var _contextMenuItemFT3 = new ContextMenuItem("FT3");
            var _contextMenuItemPc6806 = new ContextMenuItem(Localization.Pc6806);
            var _contextMenuItemMs12xx = new ContextMenuItem(Localization.Ms12XX);
            foreach (var device in _devicesDescriptor)
            {
                // Each command creates its device only when run; foreach gives every pass its own
                // variable, so each closure keeps its own descriptor.
                var addDeviceCommand = new DelegateCommand(a => { AddNewDevice(EnmuFeatures.CreateDevice(device.Type, _viewModel)); }, p => CanAddDevice());
                if (device.Type == TypePollingDeviceEnum.InternalDevice ||
                    device.Type == TypePollingDeviceEnum.InternalDIDevice ||
                    device.Type == TypePollingDeviceEnum.SumInternal ||
                    device.Type == TypePollingDeviceEnum.LogicDO)
                    _contextMenuItemInternal.Items.Add(new ContextMenuItem(device.Description, addDeviceCommand));
                else if (device.Type == TypePollingDeviceEnum.Mercury ||
                    device.Type == TypePollingDeviceEnum.Set ||
                    device.Type == TypePollingDeviceEnum.A1800 ||
                    device.Type == TypePollingDeviceEnum.GrandElectro ||
                    device.Type == TypePollingDeviceEnum.Ce6850m)
                    _contextMenuItemMeters.Items.Add(new ContextMenuItem(device.Description, addDeviceCommand));
                else if (device.Type == TypePollingDeviceEnum.Sirius ||
                    device.Type == TypePollingDeviceEnum.Bzp01 ||
                    device.Type == TypePollingDeviceEnum.Bzp0203 ||
                    device.Type == TypePollingDeviceEnum.Sepam ||
                    device.Type == TypePollingDeviceEnum.Bmrz)
                    _contextMenuItemRelayProtectionAndAutomation.Items.Add(new ContextMenuItem(device.Description, addDeviceCommand));
                else if (device.Type == TypePollingDeviceEnum.AbbEkip ||
                    device.Type == TypePollingDeviceEnum.Aet)
                    _contextMenuItemOther.Items.Add(new ContextMenuItem(device.Description, addDeviceCommand));
                else if (device.Type == TypePollingDeviceEnum.Enip ||
                    device.Type == TypePollingDeviceEnum.Enmv)
                    _contextMenuItemFT3.Items.Add(new ContextMenuItem(device.Description, addDeviceCommand));
                else if (device.Type == TypePollingDeviceEnum.Ipc3 ||
                    device.Type == TypePollingDeviceEnum.Ipc17)
                    _contextMenuItemPc6806.Items.Add(new ContextMenuItem(device.Description, addDeviceCommand));
                else if (device.Type == TypePollingDeviceEnum.Ms1201 ||
                    device.Type == TypePollingDeviceEnum.Ms1202 ||
                    device.Type == TypePollingDeviceEnum.Ms1210 ||
                    device.Type == TypePollingDeviceEnum.Ms1218 ||
                    device.Type == TypePollingDeviceEnum.Ms1220)
                    _contextMenuItemMs12xx.Items.Add(new ContextMenuItem(device.Description, addDeviceCommand));
                else
                    _contextMenuItems.Items.Add(new ContextMenuItem(device.Description, addDeviceCommand));
            }
            // A category submenu is attached only if at least one type landed in it.
            if (_contextMenuItemInternal.Items.Count > 0)
                _contextMenuItems.Items.Add(_contextMenuItemInternal);
            if (_contextMenuItemMeters.Items.Count > 0)
                _contextMenuItems.Items.Add(_contextMenuItemMeters);
            if (_contextMenuItemRelayProtectionAndAutomation.Items.Count > 0)
                _contextMenuItems.Items.Add(_contextMenuItemRelayProtectionAndAutomation);
            if (_contextMenuItemOther.Items.Count > 0)
                _contextMenuItems.Items.Add(_contextMenuItemOther);
            // The Pc6806 and Ms12xx submenus are always nested under FT3, even when empty, so FT3
            // always has at least two items and is always attached.
            _contextMenuItemFT3.Items.Add(_contextMenuItemPc6806);
            _contextMenuItemFT3.Items.Add(_contextMenuItemMs12xx);
            if (_contextMenuItemFT3.Items.Count > 0)
                _contextMenuItems.Items.Add(_contextMenuItemFT3);

            // The main-list menu holds the Add tree, copy, copy with new addresses and remove.
            DevicesContextMenuItems = new ObservableCollection<ContextMenuItem>();
            DevicesContextMenuItems.Add(_contextMenuItems);
            DevicesContextMenuItems.Add(new ContextMenuItem(Localization.Copy, CopyPasteDevicesCommand));
            DevicesContextMenuItems.Add(new ContextMenuItem(Localization.CopyWithIncrementingAddresses, CopyPasteDevicesWithIncrementAddressCommand));
            DevicesContextMenuItems.Add(new ContextMenuItem(Localization.Remove, RemoveDevicesCommand));            

            AddReserveDevice = new DelegateCommand(a => { AddNewReserveDevice(); }, p => CanAddReserveDevice());
            RemoveReserveDevice = new DelegateCommand(a => { RemoveCurrentReserveDevice(); }, p => CanRemoveCurrentReserveDevice());
            // The reserve-list menu holds only add and remove.
            ReserveDevicesContextMenuItems = new ObservableCollection<ContextMenuItem>();
            ReserveDevicesContextMenuItems.Add(new ContextMenuItem(Localization.Add, AddReserveDevice));
            ReserveDevicesContextMenuItems.Add(new ContextMenuItem(Localization.Remove, RemoveReserveDevice));            
        }

        /// <summary>
        /// Passes a settings-version change on to every device in both lists.
        /// </summary>
        public void UpdateVersion()
        {
            foreach (var dev in ListDevices)
            {
                dev.UpdateVersion();
            }
            foreach (var dev in ListReserveDevices)
            {
                dev.UpdateVersion();
            }
        }
    }
}
