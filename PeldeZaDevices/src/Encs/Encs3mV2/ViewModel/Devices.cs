/*
 * Manages the polled-device and reserve-device lists of an Encs3mV2 configuration and the commands
 * that edit them. Adding, removing, pasting and undoing each change one of the two observable
 * collections and then call some or all of the update methods, so channel addressing, channel
 * visibility, the IEC 61850 model and command enablement follow the new lists. Copy and paste
 * share state through _copyDevices. Removal and its undo share _removeDevices and
 * _restoreRemovedCounts, which each removal command resets before asking for confirmation, so at
 * most the latest removal can be cancelled. Both lists together are capped by max_support_device
 * for the current settings version. The constructor builds the commands and a grouped add menu
 * from the polling-device descriptors.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using PeldeZa.Devices;
using PeldeZa.Devices.Encs.Encs3mV2.Model;
using PeldeZa.Extensions;
using PeldeZa.Properties;
using EnsCommon;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
    /// <summary>
    /// Devices
    /// </summary>
    public class Devices : NotifyPropertyChanged
    {
        /// <summary>
        /// Owning view model; supplies SettingsVersion for the device limit and the channel,
        /// addressing and IEC 61850 parts that are refreshed after each edit.
        /// </summary>
        private Encs3mV2ViewModel _viewModel;
        private ObservableCollection<Device> _listDevices;
        private ObservableCollection<Device> _listReserveDevices;
        /// <summary>
        /// Polled devices remembered by the last copy, in ListDevices order; pasting only reads it,
        /// so the same copy can be pasted again.
        /// </summary>
        private List<Device> _copyDevices;
        /// <summary>
        /// Devices taken out by the latest confirmed removal, kept so CancelRemoveDevicesCommand
        /// can put them back; null means there is nothing to cancel.
        /// </summary>
        private List<Device> _removeDevices;
        /// <summary>
        /// Multicast delegate that restores the TS, TI and TU counts zeroed when reserve devices
        /// were removed; one closure is appended per removed reserve device.
        /// </summary>
        private Action _restoreRemovedCounts;

        /// <summary>
        /// Список устройств
        /// </summary>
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
        /// Список устройств резервирования
        /// </summary>
        public ObservableCollection<Device> ListReserveDevices
        {
            get { return _listReserveDevices; }
            set
            {
                _listReserveDevices = value;
                OnPropertyChanged("ListReserveDevices");
            }
        }

        /// <summary>
        /// Item контекстного меню устройств
        /// </summary>
        public ObservableCollection<ContextMenuItem> DevicesContextMenuItems { get; set; }

        /// <summary>
        /// Item контекстного меню устройств резервирования
        /// </summary>
        public ObservableCollection<ContextMenuItem> ReserveDevicesContextMenuItems { get; set; }

        /// <summary>
        /// Добавить устройство по умолчанию
        /// </summary>
        public DelegateCommand AddDeviceDefault { get; set; }
        /// <summary>
        /// The limit counts polled and reserve devices together, e.g. with a limit of 64, 60 polled
        /// plus 4 reserve devices block any further add; the copy and paste commands use the same
        /// check.
        /// </summary>
        private bool CanAddDevice()
        {
            return ((ListDevices.Count + ListReserveDevices.Count) < Encs3mV2Constants.max_support_device(_viewModel.SettingsVersion));
        }
        
        /// <summary>
        /// A new polled device gets the address after the highest one in the list, e.g. existing
        /// addresses 3 and 7 give 8; with an empty list the device's own starting address is
        /// incremented instead.
        /// </summary>
        private void AddNewDevice(Device device)
        {
            if (ListDevices.Count > 0)
            {
                device.DeviceAddress = ListDevices.Select(d => d.DeviceAddress).Max();
            }

            device.DeviceAddress++;

            device.SetLastVersion();
            ListDevices.Add(device);
            // Names are refreshed for every polled device after the insert, not only for the new
            // one.
            foreach (var dev in ListDevices)
            {
                dev.RefreshName();
            }
            // Addressing, channel visibility and IEC 61850 attributes are rebuilt from the changed
            // list, and command enablement is refreshed last.
            UpdateParametersAdressing();
            UpdateChannelSettings();
            UpdateIec61850Settings();
            UpdateDeviceContextMenu();
        }

        /// <summary>
        /// Добавить устройство резервирования
        /// </summary>
        public DelegateCommand AddReserveDevice { get; set; }
        /// <summary>
        /// A reserve device also needs at least one polled device to exist, on top of the shared
        /// limit.
        /// </summary>
        private bool CanAddReserveDevice()
        {
            return ((ListDevices.Count + ListReserveDevices.Count) < Encs3mV2Constants.max_support_device(_viewModel.SettingsVersion)) && ListDevices.Count > 0;
        }
        /// <summary>
        /// Reserve devices are plain Device instances flagged IsReserving; which polled device they
        /// back is not set here, so ReserveDevice stays as the constructor left it.
        /// </summary>
        private void AddNewReserveDevice()
        {
            Device device = new Device(_viewModel);
            device.IsReserving = true;
            ListReserveDevices.Add(device);
            UpdateParametersAdressing();
            UpdateChannelSettings();
            UpdateIec61850Settings();
            UpdateDeviceContextMenu();
        }

        /// <summary>
        /// Удалить устройство
        /// </summary>
        public DelegateCommand RemoveDevicesCommand { get; set; }

        /// <summary>
        /// Enabled whenever any polled device exists; the devices actually removed come from the
        /// command's sender at run time.
        /// </summary>
        private bool CanRemoveDevices()
        {
            return ListDevices.Count >= 1;
        }

        /// <summary>
        /// Removes the selected polled devices together with every reserve device whose
        /// ReserveDevice is one of them, after an OK/Cancel confirmation.
        /// </summary>
        private void RemoveDevicesCommandFunction()
        {
            // sender carries the current selection as an IList; when it is null the command does
            // nothing and the undo state is left untouched.
            var obj = (IList)RemoveDevicesCommand.sender;
            if (obj == null)
            {
                return;
            }
            // Undo state is cleared before the dialog, so declining the confirmation also disables
            // CancelRemoveDevicesCommand.
            _removeDevices = null;
            _restoreRemovedCounts = null;
            var result = System.Windows.Forms.MessageBox.Show(string.Format(Localization.RemoveIedsConfirmation), string.Format(Localization.Warning), System.Windows.Forms.MessageBoxButtons.OKCancel);
            if (result != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }
            // SortSelectDevice keeps only selected items that are in ListDevices and orders them
            // as the list does, so removal order does not depend on selection order.
            _removeDevices = SortSelectDevice(obj.Cast<Device>().ToList());
            // The loop walks a snapshot because _removeDevices grows inside it, and appending to a
            // List while enumerating that same List would throw.
            foreach (var device in _removeDevices.ToList())
            {
                // A negative DeviceIndex ends the whole command here, leaving this and any later
                // devices in place and skipping the refresh calls below.
                if (device.DeviceIndex < 0)
                {
                    return;
                }

                // Reserve devices backing this device are removed too and appended after the
                // polled ones in _removeDevices, so undo brings them back as well.
                var reserveDevices = ListReserveDevices.Where(d => d.ReserveDevice == device).ToList();
                foreach (var reserveDevice in reserveDevices)
                {
                    ListReserveDevices.Remove(reserveDevice);
                }
                _removeDevices.AddRange(reserveDevices);
                
                ListDevices.Remove(device);
            }
            foreach (var device in ListDevices)
            {
                device.RefreshName();
            }

            UpdateParametersAdressing();
            UpdateChannelSettings();
            UpdateIec61850Settings();
            UpdateDeviceContextMenu();
        }

        /// <summary>
        /// Удалить устройство резервирования
        /// </summary>
        public DelegateCommand RemoveReserveDevice { get; set; }

        private bool CanRemoveCurrentReserveDevice()
        {
            return ListReserveDevices.Count >= 1;
        }

        /// <summary>
        /// Returns the selected devices that are in ListDevices, in list order; selected reserve
        /// devices drop out, and a device selected twice appears once.
        /// </summary>
        private List<Device> SortSelectDevice(List<Device> Devices)
        {
            return ListDevices.Where(d => Devices.Contains(d)).ToList();
        }

        /// <summary>
        /// Same filtering as SortSelectDevice, against ListReserveDevices.
        /// </summary>
        private List<Device> SortSelectReserveDevice(List<Device> Devices)
        {
            return ListReserveDevices.Where(d => Devices.Contains(d)).ToList();
        }

        /// <summary>
        /// Removes the selected reserve devices after confirmation, recording each device's counts
        /// so the removal can be cancelled.
        /// </summary>
        private void RemoveCurrentReserveDevice()
        {
            var obj = (IList)RemoveReserveDevice.sender;
            if (obj == null)
            {
                return;
            }
            _removeDevices = null;
            _restoreRemovedCounts = null;
            var result = System.Windows.Forms.MessageBox.Show(string.Format(Localization.RemoveIedsConfirmation), string.Format(Localization.Warning), System.Windows.Forms.MessageBoxButtons.OKCancel);
            if (result != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }
            _removeDevices = SortSelectReserveDevice(obj.Cast<Device>().ToList());
            foreach (var device in _removeDevices)
            {
                // The position is looked up so RemoveAt can be used; a device not found ends the
                // command like the negative-index case in the polled removal.
                var index = ListReserveDevices.IndexOf(device);
                if (index < 0)
                {
                    return;
                }

                // The counts are captured in locals before they are zeroed, and the closure writes
                // those captured values back on cancel, e.g. a device with 16 TS, 8 TI and 4 TU
                // gets 16, 8 and 4 back.
                var numTs = device.NumTs;
                var numTi = device.NumTi;
                var numTu = device.NumTu;
                _restoreRemovedCounts += () => { device.NumTs = numTs; device.NumTi = numTi; device.NumTu = numTu; };

                // Counts are zeroed on the removed object itself, which keeps zeros unless the
                // removal is cancelled.
                device.NumTs = 0;
                device.NumTi = 0;
                device.NumTu = 0;

                ListReserveDevices.RemoveAt(index);
                // Addressing and command state are refreshed after each single removal; channel
                // and IEC 61850 refreshes are not called by this command.
                UpdateParametersAdressing();
                UpdateDeviceContextMenu();
            }
        }

        /// <summary>
        /// Отмена удаления устройств
        /// </summary>
        public DelegateCommand CancelRemoveDevicesCommand { get; set; }

        private bool CanCancelRemoveDevices()
        {
            // With a null list, null?.Count gives a null int? and null >= 0 is false, while any
            // real Count >= 0 is true, so the command is enabled exactly when _removeDevices is
            // non-null.
            return _removeDevices?.Count >= 0;
        }

        private void CancelRemoveDevicesCommandFunction()
        {
            // Counts of removed reserve devices are restored before reinsertion, and the delegate
            // is cleared so it cannot be replayed by a later cancel.
            _restoreRemovedCounts?.Invoke();
            _restoreRemovedCounts = null;
            foreach (var device in _removeDevices)
            {
                // Restoring stops at the limit shared by polled and reserve devices. Restored devices are
                // appended at the end of the list rather than returned to their former positions.
                if (ListDevices.Count + ListReserveDevices.Count >= Encs3mV2Constants.max_support_device(_viewModel.SettingsVersion))
                {
                    break;
                }
                // IsReserving picks the target list, so reserve devices taken out with their owner
                // return to the reserve list; they come after the polled devices in _removeDevices
                // and are therefore the first left out when the limit is hit.
                if (device.IsReserving)
                    ListReserveDevices.Add(device);
                else
                    ListDevices.Add(device);
                device.UpdateName();
            }
            // Clearing the list disables the cancel command until the next confirmed removal.
            _removeDevices = null;

            foreach (var dev in ListDevices)
            {
                dev.RefreshName();
            }

            UpdateParametersAdressing();
            UpdateChannelSettings();
            UpdateIec61850Settings();
            UpdateDeviceContextMenu();
        }

        /// <summary>
        /// Копировать устройства
        /// </summary>
        public DelegateCommand CopyDevicesCommand { get; set; }

        /// <summary>
        /// A null selection keeps the previous copy; otherwise only the polled devices of the
        /// selection are stored, in list order.
        /// </summary>
        private void CopyDevices(IList devices)
        {
            if (devices == null)
            {
                return;
            }
            _copyDevices = SortSelectDevice(devices.Cast<Device>().ToList());
        }

        private void CopyDevicesCommandFunction()
        {
            CopyDevices(((IList)CopyDevicesCommand.sender));
        }

        /// <summary>
        /// Вставить устройства
        /// </summary>
        public DelegateCommand PasteDevicesCommand { get; set; }

        /// <summary>
        /// Splits a description such as "Meter(3)" into name "Meter" and index 3. The text is split
        /// on every '(' and the index is read from the last piece up to its first ')'; the earlier
        /// pieces are joined without their '(' characters. If that piece is not an integer, e.g.
        /// "Meter(a)", the whole description becomes the name and index is 0; with no '(' at all,
        /// the description is the name and index stays 0.
        /// </summary>
        private void GetDescriptionAndIndexDevice(Device device, out string name, out int index)
        {
            name = string.Empty;
            index = 0;
            var index1 = string.Empty;
            var name1 = device.Description.Split('(');
            if (name1.Length > 1)
            {
                index1 = name1.Last().Split(')')[0];
                for (int i = 0; i < name1.Length - 1; i++)
                {
                    name += name1[i];
                }

                name = int.TryParse(index1, out index) ? name : device.Description;
                return;
            }
            name = device.Description;
        }
        /// <summary>
        /// Gives the pasted device the next numbered name in its base-name family, e.g. with
        /// "Meter", "Meter(2)" and "Meter(4)" present, copying "Meter" yields "Meter(5)"; an empty
        /// source description leaves the name alone.
        /// </summary>
        private void RenameCopyDevice(Device newDevice, Device device)
        {
            if (!string.IsNullOrEmpty(device.Description))
            {
                GetDescriptionAndIndexDevice(device, out string name, out int index);
                // The scan also sees newDevice itself, because PasteDevice adds it to ListDevices
                // before renaming.
                foreach (var iedDev in ListDevices)
                {
                    GetDescriptionAndIndexDevice(iedDev, out string iedName, out int iedIndex);
                    if (iedName == name)
                    {
                        index = index > iedIndex ? index : iedIndex;
                    }
                }
                // A highest index of 0, meaning no numbered sibling, starts numbering at 2, so
                // copying a lone "Pump" gives "Pump(2)".
                newDevice.Description = string.Format("{0}({1})", name, index > 0 ? index + 1 : 2);
            }
        }

        /// <summary>
        /// Shows a message and refuses the paste when one more device would pass the combined
        /// device limit or a signal total would pass its cap.
        /// </summary>
        private bool CheckPasteDevice(Device device)
        {
            if ((ListDevices.Count + ListReserveDevices.Count) >= Encs3mV2Constants.max_support_device(_viewModel.SettingsVersion))
            {
                System.Windows.Forms.MessageBox.Show($"{Localization.MaxPollIedsAttention} - {Encs3mV2Constants.max_support_device(_viewModel.SettingsVersion)}", Localization.Attention);
                return false;
            }
            // TS, TI and TU totals are summed over polled devices only, plus the candidate's own
            // count, and a total equal to the cap passes, e.g. 4000 existing TS plus 96 is allowed
            // while plus 97 is refused.
            var tsCount = 0;
            _viewModel.Devices.ListDevices.ForEach(d => tsCount += d.NumTs);
            if ((tsCount + device.NumTs) > 4096)
            {
                System.Windows.Forms.MessageBox.Show($"{Localization.MaxTsCountAttention} - {4096}", Localization.Attention);
                return false;
            }
            var tiCount = 0;
            _viewModel.Devices.ListDevices.ForEach(d => tiCount += d.NumTi);
            if ((tiCount + device.NumTi) > 8192)
            {
                System.Windows.Forms.MessageBox.Show($"{Localization.MaxTiCountAttention} - {8192}", Localization.Attention);
                return false;
            }
            var tuCount = 0;
            _viewModel.Devices.ListDevices.ForEach(d => tuCount += d.NumTu);
            if ((tuCount + device.NumTu) > 2048)
            {
                System.Windows.Forms.MessageBox.Show($"{Localization.MaxTuCountAttention} - {2048}", Localization.Attention);
                return false;
            }
            // Unlike the three totals above, the NumTsOprosa total also counts reserve devices.
            var tsOprosaCount = 0;
            _viewModel.Devices.ListDevices.ForEach(d => tsOprosaCount += d.NumTsOprosa);
            _viewModel.Devices.ListReserveDevices.ForEach(d => tsOprosaCount += d.NumTsOprosa);
            if ((tsOprosaCount + device.NumTsOprosa) > 1024)
            {
                System.Windows.Forms.MessageBox.Show($"{Localization.MaxTsStatusCountAttention} - {1024}", Localization.Attention);
                return false;
            }
            return true;
        }
        
        /// <summary>
        /// Returns null with nothing changed at the device limit or for a negative DeviceIndex;
        /// otherwise a device of the same type is created, inserted into ListDevices, filled by
        /// Copy and then renamed.
        /// </summary>
        private Device PasteDevice(Device device)
        {
            if ((ListDevices.Count + ListReserveDevices.Count) >= Encs3mV2Constants.max_support_device(_viewModel.SettingsVersion))
            {
                return null;
            }
            if (device.DeviceIndex < 0)
            {
                return null;
            }
            var newDevice = Encs3mV2Features.CreateDevice(device.Type, _viewModel);
            ListDevices.Add(newDevice);
            newDevice.Copy(device);
            RenameCopyDevice(newDevice, device);
            return newDevice;
        }

        /// <summary>
        /// Pastes in order; the first device failing CheckPasteDevice stops the rest, but devices
        /// already pasted stay and the refresh calls still run. A null list returns before any
        /// refresh.
        /// </summary>
        private void PasteDevices(List<Device> devices)
        {
            if (devices == null)
            {
                return;
            }
            foreach (var device in devices)
            {
                if (!CheckPasteDevice(device))
                {
                    break;
                }
                PasteDevice(device);
            }
            UpdateDeviceContextMenu();
            UpdateChannelSettings();
            UpdateIec61850Settings();
            UpdateParametersAdressing();
        }

        /// <summary>
        /// Вставить все опрашиваемые устройства
        /// </summary>
        private void PasteDevicesCommandFunction()
        {
            // _copyDevices is not cleared, so repeated pastes keep adding copies, each renamed
            // against the list as it stands then.
            PasteDevices(_copyDevices);
        }

        /// <summary>
        /// Копировать\Вставить устройства
        /// </summary>
        public DelegateCommand CopyPasteDevicesCommand { get; set; }

        /// <summary>
        /// Копировать\Вставить все опрашиваемые устройства
        /// </summary>
        private void CopyPasteDevicesCommandFunction()
        {
            // Copies the current selection and pastes it at once, replacing any earlier copy.
            CopyDevices(((IList)CopyPasteDevicesCommand.sender));
            PasteDevicesCommandFunction();
        }

        /// <summary>
        /// Копировать\Вставить устройства с инкрементацией адреса
        /// </summary>
        public DelegateCommand CopyPasteDevicesWithIncrementAddressCommand { get; set; }

        /// <summary>
        /// After a normal paste, a non-Goose copy gets the highest address among ListDevices
        /// entries on the same port plus one; newDevice is itself in that group, e.g. port devices
        /// at 3, 5 (the source) and 9 give 10. Goose copies keep the copied address.
        /// </summary>
        private void PasteDeviceWithIncrementAddress(Device device)
        {
            var newDevice = PasteDevice(device);
            if (newDevice == null)
            {
                return;
            }
            if (newDevice.Type != TypePollingDeviceEnum.Goose && ListDevices.Count > 0)
            {
                var devices = ListDevices.Where(d => d.Port == newDevice.Port).ToList();
                var lastDevice = devices.Select(d => d.DeviceAddress).ToList();
                newDevice.DeviceAddress = lastDevice.Count <= 0 ? (ushort)0 : lastDevice.Max();
                newDevice.DeviceAddress++;
            }
        }

        /// <summary>
        /// Same stop rules as PasteDevices; each pasted device is already in ListDevices when the
        /// next is addressed, so copying two devices onto a port whose highest address is 6 gives 7
        /// and 8.
        /// </summary>
        private void PasteDevicesWithIncrementAddress(List<Device> devices)
        {
            if (devices == null)
            {
                return;
            }
            foreach (var device in devices)
            {
                if (!CheckPasteDevice(device))
                {
                    break;
                }
                PasteDeviceWithIncrementAddress(device);
            }
            UpdateDeviceContextMenu();
            UpdateChannelSettings();
            UpdateIec61850Settings();
            UpdateParametersAdressing();
        }

        /// <summary>
        /// Вставить все опрашиваемые устройства с инкрементацией адресов
        /// </summary>
        private void PasteDevicesWithIncrementAddressCommandFunction()
        {
            PasteDevicesWithIncrementAddress(_copyDevices);
        }

        /// <summary>
        /// Копировать\Вставить все опрашиваемые устройства c инкрементацией адресов
        /// </summary>
        private void CopyPasteDevicesWithIncrementAddressCommandFunction()
        {
            CopyDevices(((IList)CopyPasteDevicesWithIncrementAddressCommand.sender));
            PasteDevicesWithIncrementAddressCommandFunction();
        }

        /// <summary>
        /// Обновить Item контекстного меню
        /// </summary>
        public void UpdateDeviceContextMenu()
        {
            // Raises CanExecuteChanged on the six commands bound to the two context menus so their
            // items follow the current list counts.
            AddDeviceDefault.RaiseCanExecuteChanged();
            RemoveDevicesCommand.RaiseCanExecuteChanged();
            CopyPasteDevicesCommand.RaiseCanExecuteChanged();
            CopyPasteDevicesWithIncrementAddressCommand.RaiseCanExecuteChanged();
            AddReserveDevice.RaiseCanExecuteChanged();
            RemoveReserveDevice.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Обновить лист адресации
        /// </summary>
        public void UpdateParametersAdressing()
        {
            // Channel addressing is updated first, then the SumInternal and LogicDO devices
            // rebuild their parameters, then the IEC 61850 parameter list and value references;
            // missing view-model parts are skipped by the null-conditional calls.
            _viewModel?.ChannelsAdressing?.UpdateParameters();
            foreach (var device in ListDevices)
            {
                if (device.Type == TypePollingDeviceEnum.SumInternal || device.Type == TypePollingDeviceEnum.LogicDO)
                {
                    device.UpdateParameters();
                }
            }
            _viewModel?.Iec61850Model?.Model?.UpdateListParameters();
            _viewModel?.Iec61850Model?.Model?.UpdateModelAttributesValueRef();
        }

        /// <summary>
        /// Обновить лист настроек каналов
        /// </summary>
        public void UpdateChannelSettings()
        {
            // The channel-settings part first updates its overall visibility, then each channel
            // updates its own.
            _viewModel?.ChannelsSetting?.UpdateChannelsVisibility();
            foreach (var channel in _viewModel?.ChannelsSetting?.Channels)
            {
                channel.UpdateChannelVisibility();
            }
        }

        /// <summary>
        /// Обновить лист настроек МЭК61850
        /// </summary>
        public void UpdateIec61850Settings()
        {
            _viewModel?.Iec61850Model?.Model.UpdateModelAttributes();
        }

        /// <summary>
        /// Обновить Item списка групп
        /// </summary>
        public void UpdateGroupList()
        {
            // Only polled devices update their groups; reserve devices are not visited.
            foreach (var device in ListDevices)
            {
                device.UpdateGroups();
            }
        }

        /// <summary>
        /// Creates the empty lists, wires each command to its action and can-execute check, and
        /// builds both context menus; the reserve commands are created after the polled menu and
        /// are used only by the reserve menu.
        /// </summary>
        public Devices(Encs3mV2ViewModel viewModel)
        {
            _viewModel = viewModel;
            _listDevices = new ObservableCollection<Device>();
            _listReserveDevices = new ObservableCollection<Device>();

            // The top Add item itself adds an EnipDevice.
            AddDeviceDefault = new DelegateCommand(a =>
            {
                AddNewDevice(new EnipDevice(_viewModel));

            }, p => CanAddDevice());
            
            RemoveDevicesCommand = new DelegateCommand(a => RemoveDevicesCommandFunction(), p => CanRemoveDevices());
            CancelRemoveDevicesCommand = new DelegateCommand(a => CancelRemoveDevicesCommandFunction(),
                p => CanCancelRemoveDevices());

            CopyPasteDevicesCommand = new DelegateCommand(a => CopyPasteDevicesCommandFunction(), p => CanAddDevice());
            CopyPasteDevicesWithIncrementAddressCommand = new DelegateCommand(a => CopyPasteDevicesWithIncrementAddressCommandFunction(), p => CanAddDevice());
            CopyDevicesCommand = new DelegateCommand(a => CopyDevicesCommandFunction(), p => CanAddDevice());
            PasteDevicesCommand = new DelegateCommand(a => PasteDevicesCommandFunction(), p => CanAddDevice());

            // IEC 61850 device types are left out of the add menu unless the device info has IEC
            // 61850 activated.
            var devices = Encs3mV2Features.GetListPollingDevices(_viewModel);
            if (!_viewModel.devInfo.isActivateIec61850)
            {
                devices = devices.Where(x => x.Type != TypePollingDeviceEnum.Iec61850).ToList();
            }
            var addContextMenuItem = new ContextMenuItem(Localization.Add, AddDeviceDefault);
            //Internal
            var internalContextMenuItem = new ContextMenuItem(Localization.InternalSignals);
            //Счетчики
            var meterContextMenuItem = new ContextMenuItem(Localization.Meters);
            //РЗА
            var rzaContextMenuItem = new ContextMenuItem(Localization.RelayProtectionAndAutomation);
            //Остальные
            var otherContextMenuItem = new ContextMenuItem(Localization.Other);
            //FT3
            var ft3ContextMenuItem = new ContextMenuItem("FT3");
            //PC6806
            var pc6806 = new ContextMenuItem(Localization.Pc6806);
            //MS12XX
            var ms12xx = new ContextMenuItem(Localization.Ms12XX);
            //T54
            var t54ContextMenuItem = new ContextMenuItem(Localization.DataDisplay);

            // Each descriptor gets its own command; the foreach variable is a fresh variable on
            // every iteration, so each closure creates the type of its own descriptor. Types in
            // none of the groups below go directly under Add.
            foreach (PollingDeviceDescriptor device in devices)
            {
                var contextMenuItem = new DelegateCommand(a => AddNewDevice(Encs3mV2Features.CreateDevice(device.Type, _viewModel)), p => CanAddDevice());
                if (device.Type == TypePollingDeviceEnum.SumInternal || device.Type == TypePollingDeviceEnum.LogicDO || device.Type == TypePollingDeviceEnum.KeyDO)
                {
                    internalContextMenuItem.Items.Add(new ContextMenuItem(device.Description, contextMenuItem));
                    continue;
                }

                if (device.Type == TypePollingDeviceEnum.Mercury || device.Type == TypePollingDeviceEnum.Mercury20X || device.Type == TypePollingDeviceEnum.Set || device.Type == TypePollingDeviceEnum.Set3 ||
                    device.Type == TypePollingDeviceEnum.A1800 || device.Type == TypePollingDeviceEnum.GrandElectro || device.Type == TypePollingDeviceEnum.Ce6850m || device.Type == TypePollingDeviceEnum.Ce30x ||
                    device.Type == TypePollingDeviceEnum.Mirtek)
                {
                    meterContextMenuItem.Items.Add(new ContextMenuItem(device.Description, contextMenuItem));
                    continue;
                }

                if (device.Type == TypePollingDeviceEnum.Sirius || device.Type == TypePollingDeviceEnum.Bzp01 || device.Type == TypePollingDeviceEnum.Bzp0203 || device.Type == TypePollingDeviceEnum.Sepam ||
                    device.Type == TypePollingDeviceEnum.Bmrz || device.Type == TypePollingDeviceEnum.Orion_PT3_3 || device.Type == TypePollingDeviceEnum.Altey || device.Type == TypePollingDeviceEnum.SyredorDevice)
                {
                    rzaContextMenuItem.Items.Add(new ContextMenuItem(device.Description, contextMenuItem));
                    continue;
                }

                if (device.Type == TypePollingDeviceEnum.AbbEkip || device.Type == TypePollingDeviceEnum.Aet || device.Type == TypePollingDeviceEnum.Micom || device.Type == TypePollingDeviceEnum.Snmp ||
                    device.Type == TypePollingDeviceEnum.SpaBus || device.Type == TypePollingDeviceEnum.SnaiderNSX || device.Type == TypePollingDeviceEnum.Dnp3)
                {
                    otherContextMenuItem.Items.Add(new ContextMenuItem(device.Description, contextMenuItem));
                    continue;
                }

                if (device.Type == TypePollingDeviceEnum.Enip || device.Type == TypePollingDeviceEnum.Enmv)
                {
                    ft3ContextMenuItem.Items.Add(new ContextMenuItem(device.Description, contextMenuItem));
                    continue;
                }

                if (device.Type == TypePollingDeviceEnum.Ipc3 || device.Type == TypePollingDeviceEnum.Ipc17)
                {
                    pc6806.Items.Add(new ContextMenuItem(device.Description, contextMenuItem));
                    continue;
                }

                if (device.Type == TypePollingDeviceEnum.Ms1201 || device.Type == TypePollingDeviceEnum.Ms1202 || device.Type == TypePollingDeviceEnum.Ms1210 ||
                    device.Type == TypePollingDeviceEnum.Ms1218 || device.Type == TypePollingDeviceEnum.Ms1220)
                {
                    ms12xx.Items.Add(new ContextMenuItem(device.Description, contextMenuItem));
                    continue;
                }

                if (device.Type == TypePollingDeviceEnum.TCH54 || device.Type == TypePollingDeviceEnum.T54)
                {
                    t54ContextMenuItem.Items.Add(new ContextMenuItem(device.Description, contextMenuItem));
                    continue;
                }

                addContextMenuItem.Items.Add(new ContextMenuItem(device.Description, contextMenuItem));
            }

            // Groups are added only when non-empty, in the order internal, meters, relay
            // protection, other, FT3, data display.
            if (internalContextMenuItem.Items.Count > 0)
            {
                addContextMenuItem.Items.Add(internalContextMenuItem);
            }
            if (meterContextMenuItem.Items.Count > 0)
            {
                addContextMenuItem.Items.Add(meterContextMenuItem);
            }
            if (rzaContextMenuItem.Items.Count > 0)
            {
                addContextMenuItem.Items.Add(rzaContextMenuItem);
            }
            if (otherContextMenuItem.Items.Count > 0)
            {
                addContextMenuItem.Items.Add(otherContextMenuItem);
            }
            // The PC6806 and MS12XX submenus are nested under FT3 even when empty, so FT3 always
            // holds at least two items and the check below always adds it.
            ft3ContextMenuItem.Items.Add(pc6806);
            ft3ContextMenuItem.Items.Add(ms12xx);
            if (ft3ContextMenuItem.Items.Count > 0)
            {
                addContextMenuItem.Items.Add(ft3ContextMenuItem);
            }
            if (t54ContextMenuItem.Items.Count > 0)
            {
                addContextMenuItem.Items.Add(t54ContextMenuItem);
            }
            // Polled-device menu: the Add tree, Copy, which runs CopyPasteDevicesCommand and
            // duplicates at once, copy with incremented addresses, and Remove.
            DevicesContextMenuItems = new ObservableCollection<ContextMenuItem>();
            DevicesContextMenuItems.Add(addContextMenuItem);
            DevicesContextMenuItems.Add(new ContextMenuItem(Localization.Copy, CopyPasteDevicesCommand));
            DevicesContextMenuItems.Add(new ContextMenuItem(Localization.CopyWithIncrementingAddresses, CopyPasteDevicesWithIncrementAddressCommand));
            DevicesContextMenuItems.Add(new ContextMenuItem(Localization.Remove, RemoveDevicesCommand));

            AddReserveDevice = new DelegateCommand(a => AddNewReserveDevice(), p => CanAddReserveDevice());

            RemoveReserveDevice = new DelegateCommand(a => RemoveCurrentReserveDevice(), p => CanRemoveCurrentReserveDevice());


            // The reserve-device menu offers only add and remove.
            ReserveDevicesContextMenuItems = new ObservableCollection<ContextMenuItem>();
            ReserveDevicesContextMenuItems.Add(new ContextMenuItem(Localization.Add, AddReserveDevice));
            ReserveDevicesContextMenuItems.Add(new ContextMenuItem(Localization.Remove, RemoveReserveDevice));
        }

        /// <summary>
        /// Passes a version change on to every device in both lists.
        /// </summary>
        public void UpdateVersion()
        {
            foreach (var device in ListDevices)
            {
                device.UpdateVersion();
            }
            foreach (var device in ListReserveDevices)
            {
                device.UpdateVersion();
            }
        }

    }
}
