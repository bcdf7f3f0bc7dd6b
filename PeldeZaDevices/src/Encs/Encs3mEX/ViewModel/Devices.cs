/*
 * Keeps the polled and reserve device lists of the configuration view model and provides the
 * commands behind their context menus: add, remove with cancel, copy, paste, and paste with
 * incremented addresses. Every command that changes a list ends with the same refresh chain
 * (parameter addressing, channel settings, IEC 61850 model, command enablement), so the dependent
 * views see the new set. Polled and reserve devices together are capped by one limit that depends
 * on the settings version, and pasting also checks per-type signal totals. Removal keeps the
 * removed devices, and for reserve devices a delegate that restores their zeroed signal counts, so
 * the cancel command can replay both.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Forms;
using PeldeZa.Devices.Encs.Encs3mEX.Model;
using PeldeZa.Extensions;
using PeldeZa.Properties;
using EnsCommon;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel
{
    public class Devices : NotifyPropertyChanged
    {
        #region Fields

        private Encs3mEXViewModel _viewModel;
        private ObservableCollection<Device> _listDevices;
        private ObservableCollection<Device> _listReserveDevices;
        /// <summary>
        /// Devices captured by the last copy, in ListDevices order. Every paste reuses them until
        /// the next copy replaces them.
        /// </summary>
        private List<Device> _copyDevices;
        /// <summary>
        /// Batch from the last removal, including reserve devices dropped along with their polled
        /// device. The cancel command re-adds them and then clears this field. It is reset to null
        /// at the start of each removal attempt, even when the user declines the prompt.
        /// </summary>
        private List<Device> _removeDevices;
        /// <summary>
        /// Multicast delegate built only by reserve-device removal. Each added part restores one
        /// device's NumTs, NumTi and NumTu to their values from before they were zeroed.
        /// </summary>
        private Action _restoreRemovedCounts;

        #endregion


        public ObservableCollection<Device> ListDevices
        {
            set
            {
                _listDevices = value;
                OnPropertyChanged("ListDevices");
            }
            get => _listDevices;
        }


        public ObservableCollection<Device> ListReserveDevices
        {
            set
            {
                _listReserveDevices = value;
                OnPropertyChanged("ListReserveDevices");
            }
            get => _listReserveDevices;
        }


        public ObservableCollection<ContextMenuItem> DevicesContextMenuItems { set; get; }
        public ObservableCollection<ContextMenuItem> ReserveDevicesContextMenuItems { set; get; }
        public DelegateCommand AddDeviceDefault { get; set; }

        private bool CanAddDevice()
        {
            // Polled and reserve devices share one limit that depends on the settings version. The
            // copy and paste commands use this same check for enablement.
            return (ListDevices.Count + ListReserveDevices.Count < Encs3mEXConstants.max_support_device(_viewModel.SettingsVersion));
        }

        private void AddNewDevice(Device device)
        {
            // With devices present, the new address is the highest used address plus one:
            // addresses 3 and 7 give 8. With an empty list, the device's own starting address is
            // incremented.
            if (ListDevices.Count > 0)
            {
                device.DeviceAddress = ListDevices.Select(d => d.DeviceAddress).Max();
            }

            device.DeviceAddress++;
            device.SetLastVersion();
            ListDevices.Add(device);
            // Every device's name is refreshed, not only the new one's, and then the shared
            // refresh chain runs.
            foreach (var d in ListDevices)
            {
                d.RefreshName();
            }

            UpdateParametersAdressing();
            UpdateChannelSettings();
            UpdateIec61850Settings();
            UpdateDeviceContextMenu();
        }

        public DelegateCommand AddReserveDevice { get; set; }

        private bool CanAddReserveDevice()
        {
            // Adding a reserve device needs at least one polled device, as well as room under the
            // shared limit.
            if ((ListDevices.Count + ListReserveDevices.Count >= Encs3mEXConstants.max_support_device(_viewModel.SettingsVersion)) || (ListDevices.Count <= 0)) 
                return false;

            return true;
        }

        private void AddNewReserveDevice()
        {
            // A plain Device rather than a typed one from the factory, flagged as reserving.
            // Unlike polled adds, it is given no address or version setup here.
            var device = new Device(_viewModel);
            
            device.IsReserving = true;
            ListReserveDevices.Add(device);

            UpdateParametersAdressing();
            UpdateChannelSettings();
            UpdateIec61850Settings();
            UpdateDeviceContextMenu();
        }

        public DelegateCommand RemoveDevicesCommand { get; set; }

        private bool CanRemoveDevices()
        {
            return ListDevices.Count >= 1;
        }

        private void RemoveDevicesCommandFunction()
        {
            // The command's sender carries the selection. Anything that is not an IList ends the
            // command silently.
            var devices = RemoveDevicesCommand.sender as IList; // SelectedItems

            if (devices == null) return;

            // Cleared before the prompt, so a declined prompt leaves cancel with nothing to
            // restore and CanCancelRemoveDevices false.
            _removeDevices = null;
            _restoreRemovedCounts = null;

            var result = MessageBox.Show(string.Format(Localization.RemoveIedsConfirmation),
                string.Format(Localization.Warning), MessageBoxButtons.OKCancel);
            
            if (result != DialogResult.OK) return;

            // Keeps only the selected items that are in ListDevices, in that list's order.
            _removeDevices = SortSelectDevice(devices.Cast<Device>().ToList());

            // Iterates a snapshot because reserve devices are appended to _removeDevices inside
            // the loop.
            foreach (var device in _removeDevices.ToList())
            {
                // A negative DeviceIndex ends the whole command at that device. Earlier devices
                // stay removed, and the refresh steps below are skipped.
                if (device.DeviceIndex < 0)
                {
                    return;
                }

                // Reserve devices whose ReserveDevice is this device are removed with it and
                // recorded, so cancel can bring them back. Their signal counts are left unchanged.
                var reserveDevices = ListReserveDevices.Where(d => d.ReserveDevice == device).ToList();

                foreach (var reserveDevice in reserveDevices)
                {
                    ListReserveDevices.Remove(reserveDevice);
                }
                _removeDevices.AddRange(reserveDevices);

                ListDevices.Remove(device);
            }

            foreach (var dev in ListDevices)
            {
                dev.RefreshName();
            }

            UpdateParametersAdressing();
            UpdateChannelSettings();
            UpdateIec61850Settings();
            UpdateDeviceContextMenu();
        }

        public DelegateCommand RemoveReserveDevice { get; set; }

        private bool CanRemoveCurrentReserveDevice()
        {
            return ListReserveDevices.Count >= 1;
        }

        List<Device> SortSelectDevice(List<Device> Devices)
        {
            // Returns the selection in ListDevices order and drops items not in that list.
            // SortSelectReserveDevice does the same against ListReserveDevices.
            return  ListDevices.Where(d => Devices.Contains(d)).ToList();
        }

        List<Device> SortSelectReserveDevice(List<Device> Devices)
        {
            return ListReserveDevices.Where(d => Devices.Contains(d)).ToList();
        }

        private void RemoveCurrentReserveDevice()
        {
            var devices = RemoveReserveDevice.sender as IList; // SelectedItems

            if (devices == null)
                return;

            _removeDevices = null;
            _restoreRemovedCounts = null;

            var result = MessageBox.Show(string.Format(Localization.RemoveIedsConfirmation),
                string.Format(Localization.Warning), MessageBoxButtons.OKCancel);
            
            if (result != DialogResult.OK) 
                return;

            _removeDevices = SortSelectReserveDevice(devices.Cast<Device>().ToList());

            foreach (var device in _removeDevices)
            {
                 // A device not found in the reserve list ends the command. Earlier devices in the
                 // batch stay removed.
                 int index = ListReserveDevices.IndexOf(device);

                if (index < 0)
                {
                    return;
                }

                // The current counts are captured in locals and a restore action is appended
                // before zeroing, so cancel can put them back. For example, NumTs 16 becomes 0
                // here and returns to 16 on cancel.
                var numTs = device.NumTs;
                var numTi = device.NumTi;
                var numTu = device.NumTu;
                _restoreRemovedCounts += () => { device.NumTs = numTs; device.NumTi = numTi; device.NumTu = numTu; };

                device.NumTs = 0;
                device.NumTi = 0;
                device.NumTu = 0;

                ListReserveDevices.RemoveAt(index);

                // Addressing and command enablement refresh after each removal rather than once at
                // the end. Channel and IEC 61850 settings are not refreshed on this path.
                UpdateParametersAdressing();
                UpdateDeviceContextMenu();
            }

        }


        public DelegateCommand CancelRemoveDevicesCommand { get; set; }

        private bool CanCancelRemoveDevices()
        {
            // A null list compares false, so cancel is enabled only while a removal batch is held.
            // Any held list, even an empty one, satisfies Count >= 0.
            return _removeDevices?.Count >= 0;
        }

        private void CancelRemoveDevicesCommandFunction()
        {
            // Counts are restored before the devices are re-added, and the delegate is cleared so
            // it cannot run twice.
            _restoreRemovedCounts?.Invoke();
            _restoreRemovedCounts = null;
            foreach (var device in _removeDevices)
            {
                // Restored devices are added back only while polled and reserve devices together
                // stay under the limit. Any devices that do not fit are dropped.
                if (ListDevices.Count + ListReserveDevices.Count >= Encs3mEXConstants.max_support_device(_viewModel.SettingsVersion))
                {
                    break;
                }
                // Each device returns to the list chosen by its IsReserving flag. It is appended
                // at the end, not put back at its old position.
                if (device.IsReserving)
                    ListReserveDevices.Add(device);
                else
                    ListDevices.Add(device);
                device.UpdateName();
            }
            // Dropping the batch disables cancel until the next removal.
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

        public DelegateCommand CopyDevicesCommand { get; set; }

        /// <summary>
        /// Stores the selection, in ListDevices order, as the clipboard. A null selection leaves
        /// the previous clipboard in place.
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
            CopyDevices(CopyDevicesCommand.sender as IList); // SelectedItems
        }

        public DelegateCommand PasteDevicesCommand { get; set; }

        /// <summary>
        /// Splits a description like "Feeder(3)" into root "Feeder" and index 3. The text after the
        /// last '(' up to ')' must parse as an int. Otherwise, as with "Feeder(x)" or no
        /// parenthesis at all, the root is the whole description and the index is 0. Earlier
        /// segments are joined without their '(' characters.
        /// </summary>
        void GetDescriptionAndIndexDevice(Device device, out string name, out int index)
        {
            name = string.Empty;
            index = 0;
            string oldindex = string.Empty;
            var splitParams = device.Description.Split('(');

            if (splitParams.Length > 1)
            {
                oldindex = splitParams.Last().Split(')')[0];

                for (int i = 0; i < (splitParams.Length - 1); i++)
                {
                    name += splitParams[i];
                }

                name = int.TryParse(oldindex, out index) ? 
                    name : device.Description;
            }
            else
            {
                name = device.Description;
            }
        }

        /// <summary>
        /// Gives the copy the next index for its root. That index is the highest of the source's
        /// index and those of listed devices with the same root, plus one, or 2 when none has an
        /// index. For example, source "Feeder" with "Feeder(2)" listed gives "Feeder(3)". An empty
        /// source description leaves the copy's description untouched by this method.
        /// </summary>
        void RenameCopyDevice(Device newDevice, Device device)
        {
            if (!string.IsNullOrEmpty(device.Description))
            {
                int index = 0;
                string rootname;
                GetDescriptionAndIndexDevice(device, out rootname, out index);

                
                foreach (Device d in ListDevices)
                {
                    int i; string name; 
                    GetDescriptionAndIndexDevice(d,out name,out i);
                    if(name == rootname ) index = index > i ? index : i;
                }

                newDevice.Description = $"{rootname}({(index > 0 ? index + 1 : 2)})";
            }
        }

        /// <summary>
        /// Rejects a paste, with a message, when the shared device limit is reached or the device
        /// would push a total past its cap. The caps are 4096 NumTs, 8192 NumTi and 2048 NumTu,
        /// summed over polled devices, and 1024 NumTsOprosa, summed over polled and reserve
        /// devices. For example, polled NumTs totalling 4090 rejects a device with NumTs 8.
        /// </summary>
        bool CheckPasteDevice(Device device)
        {
            if (ListDevices.Count + ListReserveDevices.Count >= Encs3mEXConstants.max_support_device(_viewModel.SettingsVersion))
            {
                MessageBox.Show($"{Localization.MaxPollIedsAttention} - {Encs3mEXConstants.max_support_device(_viewModel.SettingsVersion)}", Localization.Attention);
                return false;
            }

            int tsCount = 0; int tiCount = 0; int tuCount = 0; int tsOprosaCount = 0;

            _viewModel.Devices.ListDevices.ForEach(d => tsCount += d.NumTs);
            if (tsCount + device.NumTs > 4096)
            {
                MessageBox.Show($"{Localization.MaxTsCountAttention} - {4096}", Localization.Attention);
                return false;
            }


            _viewModel.Devices.ListDevices.ForEach(d => tiCount += d.NumTi);
            if (tiCount + device.NumTi > 8192)
            {
                MessageBox.Show($"{Localization.MaxTiCountAttention} - {8192}", Localization.Attention);
                return false;
            }

            _viewModel.Devices.ListDevices.ForEach(d => tuCount += d.NumTu);
            if (tuCount + device.NumTu > 2048)
            {
                MessageBox.Show($"{Localization.MaxTuCountAttention} - {2048}", Localization.Attention);
                return false;
            }

            _viewModel.Devices.ListDevices.ForEach(d => tsOprosaCount += d.NumTsOprosa);
            _viewModel.Devices.ListReserveDevices.ForEach(d => tsOprosaCount += d.NumTsOprosa);
            if (tsOprosaCount + device.NumTsOprosa > 1024)
            {
                MessageBox.Show($"{Localization.MaxTsStatusCountAttention} - {1024}", Localization.Attention);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns null and adds nothing at the device limit, or when the source has a negative
        /// DeviceIndex. Otherwise the factory creates a device of the source's type, which is added
        /// to ListDevices, filled from the source and renamed. Because it is already listed, the
        /// rename scan also sees it.
        /// </summary>
        Device PasteDevice(Device device)
        {
            if (ListDevices.Count + ListReserveDevices.Count >= Encs3mEXConstants.max_support_device(_viewModel.SettingsVersion))
            {
                return null;
            }

            if (device.DeviceIndex < 0)
            {
                return null;
            }
            Device newDevice = Encs3mEXFeatures.CreateDevice(device.Type, _viewModel);
            ListDevices.Add(newDevice);
            newDevice.Copy(device);
            RenameCopyDevice(newDevice, device);
            return newDevice;
        }


        void PasteDevices(List<Device> devices)
        {
            if (devices == null)
            {
                return;
            }

            // The first device that fails the checks stops the loop, and devices pasted before it
            // stay. A null result from PasteDevice is ignored, and the refresh chain runs even
            // when nothing was pasted.
            foreach (Device d in devices)
            {
                if (!CheckPasteDevice(d))break;
                PasteDevice(d);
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
        /// Copies the selection and pastes it at once, replacing the clipboard. The Copy menu item
        /// is bound to this command.
        /// </summary>
        private void CopyPasteDevicesCommandFunction()
        {
            CopyDevices(CopyPasteDevicesCommand.sender as IList); // SelectedItems
            PasteDevicesCommandFunction();
        }

        public DelegateCommand CopyPasteDevicesWithIncrementAddressCommand { get; set; }

        void PasteDeviceWithIncrementAddress(Device device)
        {
            Device newDevice = PasteDevice(device);
            if (newDevice == null)
            {
                return;
            }

            // Goose devices keep the copied address. Others take the highest address on the same
            // Port plus one. The new device is already listed, so its copied address counts: port
            // addresses 1 and 4 with a copy of 4 give 5.
            if ((newDevice.Type != TypePollingDeviceEnum.Goose) && (ListDevices.Count > 0))
            {
                var usedAdress = ListDevices.Where(d => d.Port == newDevice.Port).Select(d => d.DeviceAddress).ToList();

                newDevice.DeviceAddress = (ushort)(usedAdress.Count > 0 ? usedAdress.Max() : 0);

                newDevice.DeviceAddress++;
            }
        }

        void PasteDevicesWithIncrementAddress(List<Device> devices)
        {
            if (devices == null)
            {
                return;
            }

            foreach (Device d in devices)
            {
                if (!CheckPasteDevice(d))break;
                PasteDeviceWithIncrementAddress(d);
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
            CopyDevices(CopyPasteDevicesWithIncrementAddressCommand.sender as IList); // SelectedItems
            PasteDevicesWithIncrementAddressCommandFunction();
        }

        /// <summary>
        /// Re-queries enablement only for the menu-bound commands. CopyDevicesCommand,
        /// PasteDevicesCommand and CancelRemoveDevicesCommand are not included.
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

        public void UpdateParametersAdressing()
        {
            // Channel addressing is updated first, then SumInternal and LogicDO devices rebuild
            // their parameters, and last the IEC 61850 parameter list and attribute value
            // references are updated.
            _viewModel?.ChannelsAdressing?.UpdateParameters();

            foreach (var device in ListDevices)
            {
                if (device.Type == TypePollingDeviceEnum.SumInternal || 
                    device.Type == TypePollingDeviceEnum.LogicDO)
                {
                    device.UpdateParameters();
                }
            }

            _viewModel?.Iec61850Model?.Model?.UpdateListParameters();
            _viewModel?.Iec61850Model?.Model?.UpdateModelAttributesValueRef();
        }

        public void UpdateChannelSettings()
        {
            _viewModel?.ChannelsSetting?.UpdateChannelsVisibility();
            foreach (var group in _viewModel?.ChannelsSetting?.Channels)
            {
                group.UpdateChannelVisibility();
            }
        }

        public void UpdateIec61850Settings()
        {
            _viewModel?.Iec61850Model?.Model.UpdateModelAttributes();
        }

        public void UpdateGroupList()
        {
            foreach (var device in ListDevices)
            {
                device.UpdateGroups();
            }
        }

        public Devices(Encs3mEXViewModel viewModel)
        {
            _viewModel = viewModel;
            _listDevices = new ObservableCollection<Device>();
            _listReserveDevices = new ObservableCollection<Device>();


            // The plain Add item creates an EnipDevice. Typed devices come from the submenu
            // commands built below.
            AddDeviceDefault = new DelegateCommand((a) => AddNewDevice(new EnipDevice(_viewModel)),
                (p) => CanAddDevice());

            RemoveDevicesCommand = new DelegateCommand((a) => RemoveDevicesCommandFunction(),
                (p) => CanRemoveDevices());

            CancelRemoveDevicesCommand = new DelegateCommand((a) => CancelRemoveDevicesCommandFunction(),
                (p) => CanCancelRemoveDevices());

            CopyPasteDevicesCommand = new DelegateCommand((a) => CopyPasteDevicesCommandFunction(),
                (p) => CanAddDevice());

            CopyPasteDevicesWithIncrementAddressCommand = new DelegateCommand(
                (a) => CopyPasteDevicesWithIncrementAddressCommandFunction(),
                (p) => CanAddDevice());

            CopyDevicesCommand = new DelegateCommand((a) => CopyDevicesCommandFunction(),
                (p) => CanAddDevice());

            PasteDevicesCommand = new DelegateCommand((a) => PasteDevicesCommandFunction(),
                (p) => CanAddDevice());



            List<PollingDeviceDescriptor> listPollingDevices = Encs3mEXFeatures.GetListPollingDevices(_viewModel);
            // IEC 61850 device types are offered only when the device info activates them.
            if (!_viewModel.devInfo.isActivateIec61850)
            {
                listPollingDevices =
                    listPollingDevices.Where(x => !(x.Type == TypePollingDeviceEnum.Iec61850)).ToList();
            }

            ContextMenuItem menuItem =
                new ContextMenuItem(Localization.Add, AddDeviceDefault);
            ContextMenuItem internalSignalsItems = new ContextMenuItem(Localization.InternalSignals);
            ContextMenuItem metersItems = new ContextMenuItem(Localization.Meters);
            ContextMenuItem protAutoItems =
                new ContextMenuItem(Localization.RelayProtectionAndAutomation);
            ContextMenuItem anotherItems = new ContextMenuItem(Localization.Other);
            ContextMenuItem enipItems = new ContextMenuItem("FT3");
            ContextMenuItem ipc3Items =
                new ContextMenuItem(Localization.Pc6806);
            ContextMenuItem ms12XXItems =
                new ContextMenuItem(Localization.Ms12XX);
            // Each polling device type gets its own add command and is sorted into a submenu by
            // type. Unmatched types go directly under Add.
            foreach (var device in listPollingDevices)
            {
                DelegateCommand deviceCommand = new DelegateCommand((a) =>
                        AddNewDevice(Encs3mEXFeatures.CreateDevice(device.Type, _viewModel)),
                    (p) => CanAddDevice());

                if (device.Type == TypePollingDeviceEnum.SumInternal || device.Type == TypePollingDeviceEnum.LogicDO ||
                    device.Type == TypePollingDeviceEnum.KeyDO)
                {
                    internalSignalsItems.Items.Add(new ContextMenuItem(device.Description, deviceCommand));
                }
                else if (device.Type == TypePollingDeviceEnum.Mercury || device.Type == TypePollingDeviceEnum.Set ||
                         device.Type == TypePollingDeviceEnum.Set3 || device.Type == TypePollingDeviceEnum.A1800 || device.Type == TypePollingDeviceEnum.GrandElectro ||
                         device.Type == TypePollingDeviceEnum.Mirtek)
                {
                    metersItems.Items.Add(new ContextMenuItem(device.Description, deviceCommand));
                }
                else if (device.Type == TypePollingDeviceEnum.Sirius || device.Type == TypePollingDeviceEnum.Bzp01 ||
                         device.Type == TypePollingDeviceEnum.Bzp0203 || device.Type == TypePollingDeviceEnum.Sepam ||
                         device.Type == TypePollingDeviceEnum.Bmrz)
                {
                    protAutoItems.Items.Add(new ContextMenuItem(device.Description, deviceCommand));
                }
                else if (device.Type == TypePollingDeviceEnum.AbbEkip || device.Type == TypePollingDeviceEnum.Aet ||
                         device.Type == TypePollingDeviceEnum.Snmp || device.Type == TypePollingDeviceEnum.SpaBus ||
                         device.Type == TypePollingDeviceEnum.BuuCheaz || device.Type == TypePollingDeviceEnum.Dnp3)
                {
                    anotherItems.Items.Add(new ContextMenuItem(device.Description, deviceCommand));
                }
                else if ((device.Type == TypePollingDeviceEnum.Enip) || (device.Type == TypePollingDeviceEnum.Enmv))
                {
                    enipItems.Items.Add(new ContextMenuItem(device.Description, deviceCommand));
                }
                else if (device.Type == TypePollingDeviceEnum.Ipc3 || device.Type == TypePollingDeviceEnum.Ipc17)
                {
                    ipc3Items.Items.Add(new ContextMenuItem(device.Description, deviceCommand));
                }
                else if (device.Type == TypePollingDeviceEnum.Ms1201
                         || device.Type == TypePollingDeviceEnum.Ms1202
                         || device.Type == TypePollingDeviceEnum.Ms1210
                         || device.Type == TypePollingDeviceEnum.Ms1218
                         || device.Type == TypePollingDeviceEnum.Ms1220)
                {
                    ms12XXItems.Items.Add(new ContextMenuItem(device.Description, deviceCommand));
                }
                else
                {
                    menuItem.Items.Add(new ContextMenuItem(device.Description, deviceCommand));
                }
            }

            if (internalSignalsItems.Items.Count > 0)
            {
                menuItem.Items.Add(internalSignalsItems);
            }

            if (metersItems.Items.Count > 0)
            {
                menuItem.Items.Add(metersItems);
            }

            if (protAutoItems.Items.Count > 0)
            {
                menuItem.Items.Add(protAutoItems);
            }

            if (anotherItems.Items.Count > 0)
            {
                menuItem.Items.Add(anotherItems);
            }

            // The PC and MS12XX submenus are nested in FT3 even when they are empty, so FT3 always
            // has items and is always added.
            enipItems.Items.Add(ipc3Items);

            enipItems.Items.Add(ms12XXItems);

            if (enipItems.Items.Count > 0)
                menuItem.Items.Add(enipItems);

            DevicesContextMenuItems = new ObservableCollection<ContextMenuItem>();

            DevicesContextMenuItems.Add(menuItem);
            DevicesContextMenuItems.Add(new ContextMenuItem(Localization.Copy, CopyPasteDevicesCommand));
            DevicesContextMenuItems.Add(new ContextMenuItem(Localization.CopyWithIncrementingAddresses,
                CopyPasteDevicesWithIncrementAddressCommand));
            DevicesContextMenuItems.Add(new ContextMenuItem(Localization.Remove, RemoveDevicesCommand));


            AddReserveDevice = new DelegateCommand((a) => AddNewReserveDevice(),
                (p) => CanAddReserveDevice());

            RemoveReserveDevice = new DelegateCommand((a) => RemoveCurrentReserveDevice(),
                (p) => CanRemoveCurrentReserveDevice());

            ReserveDevicesContextMenuItems = new ObservableCollection<ContextMenuItem>();

            // The reserve list's menu holds only add and remove. Copy, paste and cancel are not
            // offered there.
            ReserveDevicesContextMenuItems.Add(new ContextMenuItem(Localization.Add, AddReserveDevice));
            ReserveDevicesContextMenuItems.Add(new ContextMenuItem(Localization.Remove, RemoveReserveDevice));
        }

        public void UpdateVersion()
        {
            // Passes a settings version change on to every polled and reserve device.
            foreach (Device d in ListDevices)
            {
                d.UpdateVersion();
            }

            foreach (Device d in ListReserveDevices)
            {
                d.UpdateVersion();
            }
        }
    }
}
