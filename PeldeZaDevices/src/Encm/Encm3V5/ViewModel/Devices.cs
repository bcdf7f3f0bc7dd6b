/*
 * Maintains the two device lists of the configuration: main polling devices and reserve devices.
 * Both lists share one device-count limit, which depends on the settings version. The class
 * exposes the commands for adding, removing, undoing a removal, copying and pasting devices. Most
 * of these operations finish by calling the update helpers, which refresh channel addressing,
 * channel visibility, the IEC 61850 model and command enablement. Removals store the removed
 * devices in _removeDevices, together with delegates that restore zeroed counts, so that
 * CancelRemoveDevicesCommand can put them back. The constructor builds all the commands and the
 * add-device context menu, grouped by device type.
 */
using EnsCommon;
using PeldeZa.Devices.Encm.Encm3V5.Model;
using PeldeZa.Properties;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Collections;
using PeldeZa.Extensions;
using System;
using System.Windows.Input;
using System.Windows.Forms;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    public class Devices : NotifyPropertyChanged
    {
        /// <summary>
        /// Supplies SettingsVersion for the device limit, the feature checks and the sub-models
        /// that the update helpers refresh.
        /// </summary>
        Encm3V5ViewModel _viewModel;

        private ObservableCollection<Device> _listDevices;
        /// <summary>
        /// Assigning this property replaces the whole collection and raises the notification.
        /// Adding or removing items only raises the collection's own change events.
        /// </summary>
        public ObservableCollection<Device> ListDevices
        {
            get => _listDevices;
            set
            {
                _listDevices = value;
                OnPropertyChanged("ListDevices");
            }
        }

        private ObservableCollection<Device> _listReserveDevices;
        public ObservableCollection<Device> ListReserveDevices
        {
            get => _listReserveDevices;
            set
            {
                _listReserveDevices = value;
                OnPropertyChanged("ListReserveDevices");
            }
        }

        public ObservableCollection<ContextMenuItem> DevicesContextMenuItems { get; set; }
        public ObservableCollection<ContextMenuItem> ReserveDevicesContextMenuItems { get; set; }

        /// <summary>
        /// Allows at most one Internal device in ListDevices. Any other type is always accepted
        /// here; the count limit is checked separately by CanAddDevice.
        /// </summary>
        public bool IsCanAddDevice(Device device)
        {
            if (device.Type == TypePollingDeviceEnum.Internal)
            { 
                if(ListDevices.Where(d => d.Type == TypePollingDeviceEnum.Internal).ToList().Count() > 0)
                {
                   return false;
                }
            }
            return true;
        }
        #region Add Device
        public DelegateCommand AddDeviceDefault { get; set; }
        /// <summary>
        /// Main and reserve devices count against the same limit. For example, with a limit of 32,
        /// 30 main devices plus 2 reserve devices disable adding.
        /// </summary>
        bool CanAddDevice()
        {
            return ListDevices.Count + ListReserveDevices.Count < Encm3V5Constants.max_support_device(_viewModel.SettingsVersion) ? true : false;
        }

        /// <summary>
        /// Rejected Internal duplicates return silently. Otherwise the new address is one above the
        /// highest existing address, so existing addresses 3, 7 and 5 give 8. On an empty list, the
        /// device's own initial address is incremented.
        /// </summary>
        void AddNewDevice(Device device)
        {
            if (!IsCanAddDevice(device))
            {
                return;
            }

            if (ListDevices.Count > 0)
            {
                device.DeviceAddress = ListDevices.Select(d => d.DeviceAddress).Max();
            }
            device.DeviceAddress++;
            device.SetLastVersion();
            ListDevices.Add(device);
            // Every device's name is refreshed, not only the new one, because naming can depend on
            // the device's position among the others.
            foreach (Device d in ListDevices)
            {
                d.RefreshName();
            }
            UpdateParametersAdressing();
            UpdateChannelSettings();
            UpdateIec61850Settings();
            UpdateDeviceContextMenu();
        }
        #endregion

        #region AddReserveDevice
        public DelegateCommand AddReserveDevice { get; set; }
        /// <summary>
        /// A reserve device needs at least one main device and free room under the shared limit.
        /// </summary>
        bool CanAddReserveDevice()
        {
            if (ListDevices.Count + ListReserveDevices.Count < Encm3V5Constants.max_support_device(_viewModel.SettingsVersion) && ListDevices.Count > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// A reserve is a plain Device flagged IsReserving, not a type-specific subclass.
        /// </summary>
        void AddNewReserveDevice()
        {
            Device device = new Device(_viewModel);
            device.IsReserving = true;
            ListReserveDevices.Add(device);
            UpdateParametersAdressing();
            UpdateChannelSettings();
            UpdateIec61850Settings();
            UpdateDeviceContextMenu();
        }
        #endregion
        #region Remove Device

        public DelegateCommand RemoveDevicesCommand { get; set; }

        /// <summary>
        /// Check if command can be executed
        /// </summary>
        bool CanRemoveDevices()
        {
            return ListDevices.Count >= 1 ? true : false;
        }

        /// <summary>
        /// Devices from the latest confirmed removal, kept for CancelRemoveDevicesCommand. It is
        /// null when there is nothing to restore.
        /// </summary>
        List<Device> _removeDevices;
        /// <summary>
        /// Multicast delegate. Each reserve removal appends one restorer for that device's NumTs,
        /// NumTi and NumTu.
        /// </summary>
        Action _restoreRemovedCounts;

        /// <summary>
        /// The command's sender carries the current UI selection as an IList. A sender that is not
        /// an IList does nothing.
        /// </summary>
        void RemoveDevicesCommandFunction()
        {
            var selectedItems = (RemoveDevicesCommand.sender as IList);
            if (selectedItems == null)
                return;

            // The undo state is cleared before the confirmation dialog, so answering Cancel also
            // discards the previous undo set.
            _removeDevices = null;
            _restoreRemovedCounts = null;

            DialogResult result = MessageBox.Show(string.Format(Localization.RemoveIedsConfirmation),
                string.Format(Localization.Warning), MessageBoxButtons.OKCancel
            );
            if (result != DialogResult.OK)
            {
                return;
            }

            // SortSelectDevice reorders the selection into ListDevices order and drops any item
            // not in that list.
            _removeDevices = SortSelectDevice(selectedItems.Cast<Device>().ToList());

            // A ToList snapshot is iterated because AddRange below grows _removeDevices.
            // Enumerating the list itself while it changes would throw InvalidOperationException.
            foreach (var item in _removeDevices.ToList())
            {
                if (item.DeviceIndex < 0)
                    return;
                // Reserve devices linked to the removed device through ReserveDevice are removed
                // with it and appended to the undo set.
                List<Device> RemoveReserve = ListReserveDevices.Where(d => d.ReserveDevice == item).ToList();
                foreach (var rd in RemoveReserve)
                {
                    ListReserveDevices.Remove(rd);
                }
                _removeDevices.AddRange(RemoveReserve);
                ListDevices.Remove(item);
            }
            foreach (Device d in ListDevices)
            {
                d.RefreshName();
            }
            UpdateParametersAdressing();
            UpdateChannelSettings();
            UpdateIec61850Settings();
            UpdateDeviceContextMenu();
        }
        #endregion
        #region Remove Reserve Device

        public DelegateCommand RemoveReserveDevice{ get; set; }

        /// <summary>
        /// Check if command can be executed
        /// </summary>
        bool CanRemoveCurrentReserveDevice()
        {
            return ListReserveDevices.Count >= 1 ? true : false;
        }
        /// <summary>
        /// Keeps ListDevices order rather than selection order, so paste and undo process devices
        /// as they appear in the list.
        /// </summary>
        private List<Device> SortSelectDevice(List<Device> Devices)
        {
            return ListDevices.Where(d => Devices.Contains(d)).ToList();
        }
        private List<Device> SortSelectReserveDevice(List<Device> Devices)
        {
            return ListReserveDevices.Where(d => Devices.Contains(d)).ToList();
        }
        /// <summary>
        /// Unlike main removal, this removes only the selected reserve devices. It zeroes their
        /// signal counts and records how to restore them.
        /// </summary>
        void RemoveCurrentReserveDevice()
        {
            var selectedItems = (RemoveReserveDevice.sender as IList);
            if (selectedItems == null)
                return;

            _removeDevices = null;
            _restoreRemovedCounts = null;

            DialogResult result = MessageBox.Show(string.Format(Localization.RemoveIedsConfirmation),
                string.Format(Localization.Warning), MessageBoxButtons.OKCancel
            );
            if (result != DialogResult.OK)
            {
                return;
            }

            _removeDevices = SortSelectReserveDevice(selectedItems.Cast<Device>().ToList());

            foreach (var item in _removeDevices)
            {
                // IndexOf is looked up again on each pass because every RemoveAt shifts the
                // positions that follow.
                int index = ListReserveDevices.IndexOf(item);
                if (index < 0)
                    return;
                // The counts are copied into locals so each restorer closure holds this device's
                // values rather than the zeros set next.
                var numTs = item.NumTs;
                var numTi = item.NumTi;
                var numTu = item.NumTu;
                _restoreRemovedCounts += () => { item.NumTs = numTs; item.NumTi = numTi; item.NumTu = numTu; };
                item.NumTs = 0;
                item.NumTi = 0;
                item.NumTu = 0;
                ListReserveDevices.RemoveAt(index);
                // Addressing and command enablement are refreshed after each individual removal,
                // not once at the end.
                UpdateParametersAdressing();
                UpdateDeviceContextMenu();
            }

        }
        #endregion

        #region "CancelRemoveDevices"

        public DelegateCommand CancelRemoveDevicesCommand { get; set; }

        /// <summary>
        ///  Check if RemoveCommand can be executed
        /// </summary>
        private bool CanCancelRemoveDevices()
        {
            // With no stored removal, _removeDevices?.Count is null and the lifted comparison is
            // false. A stored set, even an empty one, enables the command.
            return _removeDevices?.Count >= 0 ? true : false;
        }

        void CancelRemoveDevicesCommandFunction()
        {
            // Counts zeroed by reserve removal are restored before the devices re-enter the lists.
            _restoreRemovedCounts?.Invoke();
            _restoreRemovedCounts = null;
            foreach (var item in _removeDevices)
            {
                // Restoring stops at the device limit, which main and reserve devices share.
                if (ListDevices.Count + ListReserveDevices.Count >= Encm3V5Constants.max_support_device(_viewModel.SettingsVersion))
                    break;

                // Each device returns to the list matching its IsReserving flag.
                if (item.IsReserving)
                    ListReserveDevices.Add(item);
                else
                    ListDevices.Add(item);
                item.UpdateName();
            }
            // Only one level of undo exists; after restoring, the stored set is dropped.
            _removeDevices = null;

            foreach (Device d in ListDevices)
            {
                d.RefreshName();
            }
            UpdateParametersAdressing();
            UpdateChannelSettings();
            UpdateIec61850Settings();
            UpdateDeviceContextMenu();

        }

        #endregion

        #region Copy Device

        /// <summary>
        /// Devices captured by the last copy, in ListDevices order. They stay available for later
        /// pastes.
        /// </summary>
        List<Device> _copyDevices;

        public DelegateCommand CopyDevicesCommand { get; set; }
        public DelegateCommand PasteDevicesCommand { get; set; }

        void CopyDevices(IList devices)
        {
            if (devices == null)
                return;

            _copyDevices = SortSelectDevice(devices.Cast<Device>().ToList());
        }

        private void CopyDevicesCommandFunction()
        {
            CopyDevices(CopyDevicesCommand.sender as IList);
        }

        /// <summary>
        /// Splits a description of the form "name(n)". For example, "Feeder(3)" gives name "Feeder"
        /// and index 3, and "Pump" gives "Pump" and 0. Earlier parts are joined without their '('
        /// characters, so "A(b)(2)" gives "Ab)" and 2.
        /// </summary>
        void GetDescriptionAndIndexDevice(Device device, out string name, out int index)
        {
            name = String.Empty;
            index = 0;
            string checkedIndex = String.Empty;
            var descriptionParts = device.Description.Split('(');
            if (descriptionParts.Length > 1)  // Содержит индекс
            {
                checkedIndex = descriptionParts.Last().Split(')')[0];
                for (int i = 0; i < descriptionParts.Length - 1; i++)
                {
                    name = name + descriptionParts[i];
                }
                // When the bracket text is not numeric, TryParse leaves index at 0 and the whole
                // description is kept. For example, "Pump(x)" gives "Pump(x)" and 0.
                name = int.TryParse(checkedIndex, out index) ? name : device.Description;
            }
            else
            {
                name = device.Description;
            }
        }

        /// <summary>
        /// The copy gets the next free bracket index among devices sharing the base name. With a
        /// source "Feeder(3)" and an existing "Feeder(5)", the copy becomes "Feeder(6)". A source
        /// "Feeder" with no indexed siblings becomes "Feeder(2)". An empty description leaves the
        /// copied one unchanged.
        /// </summary>
        void RenameCopyDevice(Device newDevice, Device device)
        {
            if (!string.IsNullOrEmpty(device.Description))
            {
                string baseName = String.Empty;
                int maxIndex = 0;
                GetDescriptionAndIndexDevice(device, out baseName, out maxIndex);

                foreach (Device d in ListDevices)
                {
                    string currentBaseName;
                    int currentIndex;
                    GetDescriptionAndIndexDevice(d, out currentBaseName, out currentIndex);

                    if (currentBaseName == baseName)
                    {
                        maxIndex = maxIndex > currentIndex ? maxIndex : currentIndex;
                    }
                }
                newDevice.Description = string.Format("{0}({1})", baseName, maxIndex > 0 ? maxIndex + 1 : 2);
            }
        }

        /// <summary>
        /// Checks the limits for one more device and shows a message on the first limit exceeded.
        /// TS, TI and TU totals count only main devices, while the status (Oprosa) total also
        /// includes reserves.
        /// </summary>
        bool CheckPasteDevice(Device device)
        {
            if (ListDevices.Count + ListReserveDevices.Count >= Encm3V5Constants.max_support_device(_viewModel.SettingsVersion))
            {
                MessageBox.Show($"{Localization.MaxPollIedsAttention} - {Encm3V5Constants.max_support_device(_viewModel.SettingsVersion)}", Localization.Attention);
                return false;
            }
            int tsCount = 0;
            _viewModel.Devices.ListDevices.ForEach(d => tsCount += d.NumTs);
            // For example, main devices holding 4000 TS plus a pasted device with 100 gives 4100,
            // which exceeds 4096, so the paste is refused.
            if (tsCount + device.NumTs > 4096)
            {
                MessageBox.Show($"{Localization.MaxTsCountAttention} - {(short)4096}", Localization.Attention);
                return false;
            }
            int tiCount = 0;
            _viewModel.Devices.ListDevices.ForEach(d => tiCount += d.NumTi);
            if (tiCount + device.NumTi > 8192)
            {
                MessageBox.Show($"{Localization.MaxTiCountAttention} - {(short)8192}", Localization.Attention);
                return false;
            }
            int tuCount = 0;
            _viewModel.Devices.ListDevices.ForEach(d => tuCount += d.NumTu);
            if (tuCount + device.NumTu > 2048)
            {
                MessageBox.Show($"{Localization.MaxTuCountAttention} - {(short)2048}", Localization.Attention);
                return false;
            }
            int tsOprosaCount = 0;
            _viewModel.Devices.ListDevices.ForEach(d => tsOprosaCount += d.NumTsOprosa);
            _viewModel.Devices.ListReserveDevices.ForEach(d => tsOprosaCount += d.NumTsOprosa);
            if (tsOprosaCount + device.NumTsOprosa > 1024)
            {
                MessageBox.Show($"{Localization.MaxTsStatusCountAttention} - {(short)1024}", Localization.Attention);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns null when the list is full or the source has a negative DeviceIndex. Otherwise
        /// it returns the added copy.
        /// </summary>
        Device PasteDevice(Device device)
        {
            if (ListDevices.Count + ListReserveDevices.Count >= Encm3V5Constants.max_support_device(_viewModel.SettingsVersion))
            {
                return null;
            }

            if (device.DeviceIndex < 0)
                return null;

            // A fresh device of the same type is created and added first. Copy then fills it from
            // the source, and the rename runs last so that it overrides the copied description.
            var newDevice = Encm3V5Features.CreateDevice(device.Type, _viewModel);
            ListDevices.Add(newDevice);
            newDevice.Copy(device);

            RenameCopyDevice(newDevice, device);
            return (newDevice);
        }

        /// <summary>
        /// The first device that fails CheckPasteDevice stops the loop, so later devices in the
        /// batch are not pasted. The helpers run either way.
        /// </summary>
        void PasteDevices(List<Device> devices)
        {
            if (devices == null)
                return;
            foreach (var item in devices)
            {
                if (!CheckPasteDevice(item))
                {
                    break;
                }

                PasteDevice(item);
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
        /// Copies the current selection and immediately pastes it. The selection also stays in
        /// _copyDevices for later pastes.
        /// </summary>
        private void CopyPasteDevicesCommandFunction()
        {
            CopyDevices(CopyPasteDevicesCommand.sender as IList);
            PasteDevicesCommandFunction();
        }
        public DelegateCommand CopyPasteDevicesWithIncrementAddressCommand { get; set; }

        /// <summary>
        /// Non-Goose copies take the next address on their port. For example, if devices on port 1
        /// hold addresses 2 and 4 and the copy came from address 4, the copy gets 5. The copy is
        /// already in ListDevices, so it counts in the maximum itself.
        /// </summary>
        void PasteDeviceWithIncrementAddress(Device device)
        {
            var newDevice = PasteDevice(device);
            if (newDevice == null)
                return;

            // Goose devices keep the address copied from the source.
            if (newDevice.Type != TypePollingDeviceEnum.Goose)
            {
                if (ListDevices.Count > 0)
                {
                    var tempList = ListDevices.Where(d => d.Port == newDevice.Port).Select(d => d.DeviceAddress).ToList();
                    newDevice.DeviceAddress = (ushort)(tempList.Count > 0 ? tempList.Max() : 0);
                }
                newDevice.DeviceAddress++;

            }

        }

        void PasteDevicesWithIncrementAddress(List<Device> devices)
        {
            if (devices == null)                
                return;
            foreach (var item in devices)
            {
                if (!CheckPasteDevice(item))
                {
                    break;
                }

                PasteDeviceWithIncrementAddress(item);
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
            CopyDevices(CopyPasteDevicesWithIncrementAddressCommand.sender as IList);
            PasteDevicesWithIncrementAddressCommandFunction();
        }

        #endregion

        /// <summary>
        /// Re-evaluates CanExecute for the six commands bound to the main and reserve context
        /// menus. It must be called only after the constructor has created all of them.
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
        /// Refreshes channel addressing first. Then SumInternal and LogicDO devices rebuild their
        /// parameters, and finally the IEC 61850 model refreshes its parameter list and value
        /// references.
        /// </summary>
        public void UpdateParametersAdressing()
        {
            _viewModel?.ChannelsAdressing?.UpdateParameters();
            foreach (Device device in ListDevices)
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
        /// Refreshes channel-list visibility, then the visibility of each channel.
        /// </summary>
        public void UpdateChannelSettings()
        {
            _viewModel?.ChannelsSetting?.UpdateChannelsVisibility();
            foreach (Channel channel in _viewModel?.ChannelsSetting?.Channels)
            {
                channel.UpdateChannelVisibility();
            }
        }

        public void UpdateIec61850Settings()
        {
            _viewModel?.Iec61850Model?.Model.UpdateModelAttributes();
        }

        /// <summary>
        /// Lets every main device rebuild its groups; reserve devices are not included.
        /// </summary>
        public void UpdateGroupList()
        {
            foreach (Device device in ListDevices)
            {
                device.UpdateGroups();
            }
        }

        /// <summary>
        /// The collections are created before the commands because the CanExecute delegates read
        /// them. The default Add command creates an EnipDevice.
        /// </summary>
        public Devices(Encm3V5ViewModel viewModel)
        {
            _viewModel = viewModel;
            _listDevices = new ObservableCollection<Device>();
            _listReserveDevices = new ObservableCollection<Device>();
            AddDeviceDefault = new DelegateCommand(a => AddNewDevice(new EnipDevice(_viewModel)), p => CanAddDevice());
            RemoveDevicesCommand = new DelegateCommand(a => RemoveDevicesCommandFunction(), p => CanRemoveDevices());
            CancelRemoveDevicesCommand = new DelegateCommand(a => CancelRemoveDevicesCommandFunction(), p => CanCancelRemoveDevices());

            CopyPasteDevicesCommand = new DelegateCommand(a => CopyPasteDevicesCommandFunction(), p => CanAddDevice());
            CopyPasteDevicesWithIncrementAddressCommand = new DelegateCommand(a => CopyPasteDevicesWithIncrementAddressCommandFunction(), p => CanAddDevice());

            CopyDevicesCommand = new DelegateCommand(a => CopyDevicesCommandFunction(), p => CanAddDevice());
            PasteDevicesCommand = new DelegateCommand(a => PasteDevicesCommandFunction(), p => CanAddDevice());

            List<PollingDeviceDescriptor> devices = Encm3V5Features.GetListPollingDevices(_viewModel);
            // Without IEC 61850 activation, Iec61850 device types are left out of the add menu.
            if(!_viewModel.devInfo.isActivateIec61850)
            {
                devices = devices.Where(x => x.Type != TypePollingDeviceEnum.Iec61850).ToList();
            }

            // Root "Add" item. Types not matched by any group below are placed directly under it.
            var item = new ContextMenuItem(Localization.Add, AddDeviceDefault);
            ContextMenuItem internalSignal = new ContextMenuItem(Localization.InternalSignals);
            ContextMenuItem measurements = new ContextMenuItem(Localization.Meters);
            ContextMenuItem RelayProtActiomation = new ContextMenuItem(Localization.RelayProtectionAndAutomation);
            ContextMenuItem other = new ContextMenuItem(Localization.Other);

            ContextMenuItem Ft3 = new ContextMenuItem("FT3");
            ContextMenuItem PC6806items = new ContextMenuItem(Localization.Pc6806);
            ContextMenuItem Ms12XXitems = new ContextMenuItem(Localization.Ms12XX);

            foreach (var device in devices)
            {
                // Each menu entry creates a new device of its descriptor's type when executed. The
                // foreach variable is fresh per iteration, so each lambda keeps its own
                // descriptor.
                var ICommand = new DelegateCommand(a => AddNewDevice(Encm3V5Features.CreateDevice(device.Type, _viewModel)), p => CanAddDevice());
                if (device.Type == TypePollingDeviceEnum.Internal ||
                device.Type == TypePollingDeviceEnum.SumInternal ||
                device.Type == TypePollingDeviceEnum.LogicDO ||
                device.Type == TypePollingDeviceEnum.InternalPD
                )
                    internalSignal.Items.Add(new ContextMenuItem(device.Description, ICommand));
                else if (device.Type == TypePollingDeviceEnum.Mercury ||
                        device.Type == TypePollingDeviceEnum.Mercury20x ||
                        device.Type == TypePollingDeviceEnum.Set ||
                        device.Type == TypePollingDeviceEnum.Set3 ||
                        device.Type == TypePollingDeviceEnum.A1800 ||
                        device.Type == TypePollingDeviceEnum.GrandElectro ||
                        device.Type == TypePollingDeviceEnum.Ce6850m ||
                        device.Type == TypePollingDeviceEnum.Ce30x ||
                        device.Type == TypePollingDeviceEnum.Mirtek
                        )
                    measurements.Items.Add(new ContextMenuItem(device.Description, ICommand));
                else if (device.Type == TypePollingDeviceEnum.Sirius ||
                        device.Type == TypePollingDeviceEnum.Bzp01 ||
                        device.Type == TypePollingDeviceEnum.Bzp0203 ||
                        device.Type == TypePollingDeviceEnum.Sepam ||
                        device.Type == TypePollingDeviceEnum.Bmrz ||
                        device.Type == TypePollingDeviceEnum.SyredorDevice ||
                        device.Type == TypePollingDeviceEnum.Orion_PT3_3 ||
                        device.Type == TypePollingDeviceEnum.Inter
                        )
                    RelayProtActiomation.Items.Add(new ContextMenuItem(device.Description, ICommand));
                else if (device.Type == TypePollingDeviceEnum.AbbEkip ||
                        device.Type == TypePollingDeviceEnum.Aet ||
                        device.Type == TypePollingDeviceEnum.Snmp ||
                        device.Type == TypePollingDeviceEnum.SpaBus ||
                        device.Type == TypePollingDeviceEnum.Osdp ||
                        device.Type == TypePollingDeviceEnum.SnaiderNSX ||
                        device.Type == TypePollingDeviceEnum.Do04
                        )
                    other.Items.Add(new ContextMenuItem(device.Description, ICommand));
                else if (device.Type == TypePollingDeviceEnum.Enip ||
                        device.Type == TypePollingDeviceEnum.Enmv
                       )
                    Ft3.Items.Add(new ContextMenuItem(device.Description, ICommand));
                else if (device.Type == TypePollingDeviceEnum.Ipc3 ||
                 device.Type == TypePollingDeviceEnum.Ipc17
                )
                    PC6806items.Items.Add(new ContextMenuItem(device.Description, ICommand));
                else if (device.Type == TypePollingDeviceEnum.Ms1201 ||
                        device.Type == TypePollingDeviceEnum.Ms1202 ||
                        device.Type == TypePollingDeviceEnum.Ms1210 ||
                        device.Type == TypePollingDeviceEnum.Ms1218 ||
                         device.Type == TypePollingDeviceEnum.Ms1220
                      )
                    Ms12XXitems.Items.Add(new ContextMenuItem(device.Description, ICommand));
                else
                    item.Items.Add(new ContextMenuItem(device.Description, ICommand));
            }
            // Groups are attached only when they received at least one entry.
            if (internalSignal.Items.Count > 0)
            {
                item.Items.Add(internalSignal);
            }
            if (measurements.Items.Count > 0)
            {
                item.Items.Add(measurements);
            }
            if (RelayProtActiomation.Items.Count > 0)
            {
                item.Items.Add(RelayProtActiomation);
            }
            if (other.Items.Count > 0)
            {
                item.Items.Add(other);
            }

            {
                // The two subgroups are always placed inside FT3, even when empty. As a result,
                // FT3 always has items and is always attached.
                Ft3.Items.Add(PC6806items);
                Ft3.Items.Add(Ms12XXitems);
            }
            if (Ft3.Items.Count > 0)
            {
                item.Items.Add(Ft3);
            }


            DevicesContextMenuItems = new ObservableCollection<ContextMenuItem>();
            DevicesContextMenuItems.Add(item);
            DevicesContextMenuItems.Add(new ContextMenuItem(Localization.Copy, CopyPasteDevicesCommand));
            DevicesContextMenuItems.Add(new ContextMenuItem(Localization.CopyWithIncrementingAddresses, CopyPasteDevicesWithIncrementAddressCommand));
            DevicesContextMenuItems.Add(new ContextMenuItem(Localization.Remove, RemoveDevicesCommand));

            // The reserve commands are created last. Calling UpdateDeviceContextMenu before this
            // point would find them null.
            AddReserveDevice = new DelegateCommand(a => AddNewReserveDevice(), p => CanAddReserveDevice());
            RemoveReserveDevice = new DelegateCommand(a => RemoveCurrentReserveDevice(), p => CanRemoveCurrentReserveDevice());

            ReserveDevicesContextMenuItems = new ObservableCollection<ContextMenuItem>();
            ReserveDevicesContextMenuItems.Add(new ContextMenuItem(Localization.Add, AddReserveDevice));
            ReserveDevicesContextMenuItems.Add(new ContextMenuItem(Localization.Remove, RemoveReserveDevice));
        }

        /// <summary>
        /// Propagates a settings-version change to both main and reserve devices.
        /// </summary>
        public void UpdateVersion()
        {
            foreach (Device device in ListDevices)
            {
                device.UpdateVersion();
            }
            foreach (Device device in ListReserveDevices)
            {
                device.UpdateVersion();
            }
        }

    }
}
