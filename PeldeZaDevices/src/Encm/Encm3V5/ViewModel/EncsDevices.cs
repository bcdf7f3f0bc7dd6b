/*
 * Keeps two observable lists of polled devices for the Encm3V5 view model: main devices and
 * reserve devices, within a shared count limit that depends on the view model's Version. Each user
 * action is a DelegateCommand whose execute lambda calls a private worker and whose CanExecute
 * lambda checks list sizes. The workers edit the lists, then call UpdateParametersAdressing and
 * UpdateDeviceContextMenu to refresh dependent parameters and command states. Copy and remove keep
 * their selections in fields, so paste and cancel-remove work on whatever the last copy or
 * confirmed removal left there. The constructor builds both context menus, sorting device types
 * into submenus.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections;
using System.Linq;
using System.Windows.Forms;
using PeldeZa.Devices.Encm.Encm3V5.Model;
using PeldeZa.Extensions;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    /// <summary>
    /// Raises OnPropertyChanged only when a whole list is replaced; item changes reach bindings
    /// through the ObservableCollection events.
    /// </summary>
    public class EncsDevices : NotifyPropertyChanged
    {
        #region [Private fields]
        /// <summary>
        /// Source of Version for every capacity check, and of ChannelsAdressing and Devices, which
        /// are used in parameter updates and paste limits.
        /// </summary>
        private Encm3V5ViewModel _viewModel;
        private ObservableCollection<EncsDevice> _listDevices;
        private ObservableCollection<EncsDevice> _listReserveDevices;
        /// <summary>
        /// Acts as a clipboard: it holds the last copied selection in ListDevices order and stays
        /// set after a paste, so the same devices can be pasted again.
        /// </summary>
        private List<EncsDevice> _copyDevices;
        /// <summary>
        /// Holds the last confirmed removal batch for CancelRemoveDevicesCommand, and is shared by
        /// main-device and reserve-device removal. It is null when there is nothing to restore, and
        /// is also set to null while a removal dialog is open.
        /// </summary>
        private List<EncsDevice> _removeDevices;
        #endregion

        #region [Public properties]
        public ObservableCollection<EncsDevice> ListDevices
        {
            get { return _listDevices; }
            set
            {
                _listDevices = value; OnPropertyChanged("ListDevices");
            }
        }
        public ObservableCollection<EncsDevice> ListReserveDevices
        {
            get { return _listReserveDevices; }
            set { _listReserveDevices = value; OnPropertyChanged("ListReserveDevices"); }
        }
        /// <summary>
        /// Filled once in the constructor. The menu items keep references to the command objects,
        /// so command state changes reach them through RaiseCanExecuteChanged.
        /// </summary>
        public ObservableCollection<ContextMenuItem> DevicesContextMenuItems { get; set; }
        public ObservableCollection<ContextMenuItem> ReserveDevicesContextMenuItems { get; set; }
        #endregion

        #region [Commands] 
        #region [AddDevice]
        public DelegateCommand AddDeviceDefault { get; set; }
        /// <summary>
        /// Main and reserve devices share one limit. For example, if max_support_device returns 32
        /// and there are 30 main and 2 reserve devices, adding is disabled.
        /// </summary>
        private bool CanAddDevice()
        {
            if (ListDevices.Count + ListReserveDevices.Count >= Encm3V5Constants.max_support_device(_viewModel.Version))
                return false;
            return true;
        }
        /// <summary>
        /// Does not check capacity itself and relies on CanAddDevice gating the command. The new
        /// address is one above the highest address among all main devices, whatever their port.
        /// For example, addresses 1 and 4 give 5. With an empty list, the device's own address is
        /// incremented.
        /// </summary>
        private void AddNewDevice(EncsDevice dev)
        {
            var newDevice = dev;
            if (newDevice.Type == EncsTypePoolingDevice.Internal)
            {
                // Only one Internal device is allowed; a second request returns silently without
                // changing anything.
                if (ListDevices.Where(d => d.Type == EncsTypePoolingDevice.Internal).ToList().Count > 0)
                    return;
            }
            if (ListDevices.Count > 0)
                newDevice.DeviceAddress = ListDevices.Select(d => d.DeviceAddress).Max();
            newDevice.DeviceAddress++;
            ListDevices.Add(newDevice);
            // Every device's name is refreshed, not only the new one's, because a name may depend
            // on the device's place in the list.
            foreach (var device in ListDevices)
            {
                device.RefreshName();
            }
            UpdateParametersAdressing();
            UpdateDeviceContextMenu();
        }

        #endregion

        #region [AddReserveDevice]
        public DelegateCommand AddReserveDevice { get; set; }
        /// <summary>
        /// Unlike CanAddDevice, this also needs at least one main device, so a reserve entry can
        /// never exist without a main list.
        /// </summary>
        private bool CanAddReserveDevice()
        {
            if (ListDevices.Count + ListReserveDevices.Count >= Encm3V5Constants.max_support_device(_viewModel.Version) || ListDevices.Count <= 0)
                return false;
            return true;
        }
        /// <summary>
        /// A plain EncsDevice is created with IsReserving set. Cancel-remove later uses that flag
        /// to decide which list a restored device goes back to.
        /// </summary>
        private void AddNewReserveDevice()
        {
            var newDevice = new EncsDevice(_viewModel);
            newDevice.IsReserving = true;
            ListReserveDevices.Add(newDevice);
            UpdateParametersAdressing();
            UpdateDeviceContextMenu();
        }
        #endregion

        #region [RemoveDevices]
        public DelegateCommand RemoveDevicesCommand { get; set; }
        private bool CanRemoveDevices()
        {
            if (ListDevices.Count < 1)
                return false;
            return true;
        }
        /// <summary>
        /// The command's sender holds the grid's selected items as an IList. The user confirms the
        /// removal, and the removed devices are kept in _removeDevices so the removal can be
        /// undone.
        /// </summary>
        private void RemoveDevicesCommandFunction()
        {
            var selectedDevices = (IList)RemoveDevicesCommand.sender;
            if (selectedDevices == null)
                return;

            // Clears the previous undo batch before the dialog. If the user cancels, nothing from
            // an older removal can be restored by mistake.
            _removeDevices = null;

            var diagResult =
                MessageBox.Show(
                    string.Format(Properties.Localization.RemoveIedsConfirmation),
                    string.Format(Properties.Localization.Warning),
                    MessageBoxButtons.OKCancel);
            if (diagResult != DialogResult.OK)
                return;

            // SortSelectDevice puts the selection into ListDevices order and drops anything that
            // is not a main device, so the removal order matches the list order.
            _removeDevices = SortSelectDevice(selectedDevices.Cast<EncsDevice>().ToList());

            foreach (var device in _removeDevices)
            {
                if (device.DeviceIndex < 0)
                    return;

                // Reserve devices whose ReserveDevice points at the removed device are removed
                // with it. They are not added to _removeDevices, so cancel-remove does not bring
                // them back.
                var reserveDevices = ListReserveDevices.Where(d => d.ReserveDevice == device).ToList();
                foreach (var reserveDevice in reserveDevices)
                {
                   ListReserveDevices.Remove(reserveDevice);
                }

                ListDevices.Remove(device);
            }

            // Names of the remaining devices are refreshed, since removal shifts their positions.
            foreach (var device in ListDevices)
            {
                device.RefreshName();
            }
            UpdateParametersAdressing();
            UpdateDeviceContextMenu();
        }
        #endregion

        #region [RemoveReserveDevice]
        public DelegateCommand RemoveReserveDevice { get; set; }
        private bool CanRemoveCurrentReserveDevice()
        {
            if (ListReserveDevices.Count < 1)
                return false;
            return true;
        }
        /// <summary>
        /// Filters ListDevices rather than mapping the selection. The result follows list order,
        /// not click order, and ignores items that are not in the list.
        /// </summary>
        private List<EncsDevice> SortSelectDevice(List<EncsDevice> Devices)
        {
            return ListDevices.Where(d => Devices.Contains(d)).ToList();
        }
        /// <summary>
        /// Same ordering and filtering as SortSelectDevice, applied to the reserve list.
        /// </summary>
        private List<EncsDevice> SortSelectReserveDevice(List<EncsDevice> Devices)
        {
            return ListReserveDevices.Where(d => Devices.Contains(d)).ToList();
        }
        /// <summary>
        /// Same confirm-then-remove flow as main removal, for reserve devices. It reuses
        /// _removeDevices, which replaces any pending main-device batch.
        /// </summary>
        private void RemoveCurrentReserveDevice()
        {
            var selectedDevices = (IList)RemoveReserveDevice.sender;
            if (selectedDevices == null)
                return;

            _removeDevices = null;

            var diagResult =
                MessageBox.Show(
                    string.Format(Properties.Localization.RemoveIedsConfirmation),
                    string.Format(Properties.Localization.Warning),
                    MessageBoxButtons.OKCancel);
            if (diagResult != DialogResult.OK)
                return;

            _removeDevices = SortSelectReserveDevice(selectedDevices.Cast<EncsDevice>().ToList());

            foreach (var device in _removeDevices)
            {
                var index = ListReserveDevices.IndexOf(device);
                if (index < 0)
                    return;

                // Counts are zeroed on the device object itself. If cancel-remove re-adds it, it
                // comes back with zero NumTs, NumTi and NumTu.
                device.NumTs = 0;
                device.NumTi = 0;
                device.NumTu = 0;

                ListReserveDevices.RemoveAt(index);
                // Parameters and command states are refreshed after each single removal, not once
                // after the loop.
                UpdateParametersAdressing();

                UpdateDeviceContextMenu();
            }
        }
        #endregion

        #region [CancelRemoveDevices]
        public DelegateCommand CancelRemoveDevicesCommand { get; set; }
        /// <summary>
        /// `_removeDevices?.Count &gt;= 0` is false only when the field is null. Because a count is
        /// never negative, an empty but non-null batch still enables the command.
        /// </summary>
        private bool CanCancelRemoveDevices()
        {
            if (!(_removeDevices?.Count >= 0))
                return false;
            return true;
        }
        /// <summary>
        /// Re-adds the saved objects themselves, in removal order, choosing the list by
        /// IsReserving. Clearing the field afterwards means only one undo is possible per removal.
        /// </summary>
        private void CancelRemoveDevicesCommandFunction()
        {
            foreach (var device in _removeDevices)
            {
                // Only the main-list count is compared with the limit, and the loop stops at the
                // first device that hits it. Devices after that point are dropped when the field
                // is cleared.
                if (ListDevices.Count >= Encm3V5Constants.max_support_device(_viewModel.Version))
                    break;
                if (device.IsReserving)
                    ListReserveDevices.Add(device);
                else
                    ListDevices.Add(device);
                device.UpdateName();
            }
            _removeDevices = null;
        }
        #endregion

        #region [CopyDevices]
        public DelegateCommand CopyDevicesCommand { get; set; }

        /// <summary>
        /// A null selection leaves the earlier clipboard untouched instead of clearing it.
        /// </summary>
        private void CopyDevices(IList devices)
        {
            if (devices == null)
                return;
            _copyDevices = SortSelectDevice(devices.Cast<EncsDevice>().ToList());
        }
        private void CopyDevicesCommandFunction()
        {
            CopyDevices((IList)CopyDevicesCommand.sender);
        }
        #endregion

        #region [PasteDevices]
        public DelegateCommand PasteDevicesCommand { get; set; }

        /// <summary>
        /// Splits a description into a base name and a trailing number in parentheses. For example,
        /// "Meter(3)" gives "Meter" and 3, and "Meter" gives "Meter" and 0. If the text in the last
        /// parentheses is not an integer, as in "Meter(x)", the whole description is the name and
        /// the index is 0.
        /// </summary>
        private void GetDescriptionAndIndexDevice(EncsDevice device, out string name, out int index)
        {
            name = string.Empty;
            index = 0;
            var sIndex = string.Empty;
            var deviceNameSplit = device.Description.Split('(');
            if (deviceNameSplit.Length > 1)
            {
                // Only the text before the first ')' of the last '(' piece is taken as the index.
                // Earlier pieces are joined back without their '(' characters, so "A(b)(2)" gives
                // the name "Ab)" and the index 2.
                sIndex = deviceNameSplit.Last().Split(')')[0];
                for (int i = 0; i < deviceNameSplit.Length - 1; i++)
                {
                    name += deviceNameSplit[i];
                }
                // TryParse sets index to 0 when it fails, so a failed parse keeps the "no index"
                // value as well as the full description.
                name = int.TryParse(sIndex, out index) ? name : device.Description;
            }
            else
            {
                name = device.Description;
            }
        }

        /// <summary>
        /// Finds the highest numeric suffix among main devices with the same base name, then
        /// numbers the copy one above it. For example, copying "Meter" while "Meter(2)" exists
        /// gives "Meter(3)". If no suffix is found, the copy becomes "Meter(2)". An empty
        /// description is left as it is.
        /// </summary>
        private void RenameCopyDevice(EncsDevice newDevice, EncsDevice device)
        {
            if (!string.IsNullOrEmpty(device.Description))
            {
                string deviceName;
                int deviceIndex = 0;
                GetDescriptionAndIndexDevice(device, out deviceName, out deviceIndex);

                // PasteDevice has already added and copied the new device, so it is in ListDevices
                // with the source's description and takes part in this maximum with the same index
                // as the source.
                foreach (var deviceItem in ListDevices)
                {
                    string _deviceName;
                    int _deviceIndex = 0;
                    GetDescriptionAndIndexDevice(deviceItem, out _deviceName, out _deviceIndex);
                    if (_deviceName == deviceName)
                    {
                        deviceIndex = deviceIndex > _deviceIndex ? deviceIndex : _deviceIndex;
                    }
                }

                newDevice.Description = $"{deviceName}({(deviceIndex > 0 ? deviceIndex + 1 : 2).ToString()})";
            }
        }

        /// <summary>
        /// Checks one device against the shared limits and shows a message on the first one it
        /// breaks. The device-count check uses both lists. The NumTs, NumTi and NumTu totals count
        /// only main devices, while the NumTsOprosa total counts both lists.
        /// </summary>
        private bool CheckPasteDevice(EncsDevice device)
        {
            if (this.ListDevices.Count + this.ListReserveDevices.Count >= Encm3V5Constants.max_support_device(_viewModel.Version))
            {
                MessageBox.Show(string.Format("{0} - {1}", Properties.Localization.MaxPollIedsAttention, Encm3V5Constants.max_support_device(_viewModel.Version)),
                       Properties.Localization.Attention);
                return false;
            }

            var tsCount = 0;
            // Each running total is built from the devices already present and then compared with
            // the sum including the candidate. For example, 4000 existing plus 100 gives 4100,
            // which is over 4096, so the paste is refused.
            _viewModel.Devices.ListDevices.ForEach(d => tsCount += d.NumTs);
            if (tsCount + device.NumTs > 4096)
            {
                MessageBox.Show(string.Format("{0} - {1}", Properties.Localization.MaxTsCountAttention,
                    (short)4096), Properties.Localization.Attention);
                return false;
            }

            var tiCount = 0;
            _viewModel.Devices.ListDevices.ForEach(d => tiCount += d.NumTi);
            if (tiCount + device.NumTi > 8192)
            {
                MessageBox.Show(string.Format("{0} - {1}", Properties.Localization.MaxTiCountAttention, (short)8192),
                    Properties.Localization.Attention);
                return false;
            }

            var tuCount = 0;
            _viewModel.Devices.ListDevices.ForEach(d => tuCount += d.NumTu);
            if (tuCount + device.NumTu > 2048)
            {
                MessageBox.Show(string.Format("{0} - {1}", Properties.Localization.MaxTuCountAttention,
                    (short)2048), Properties.Localization.Attention);
                return false;
            }

            var tsOprosaCount = 0;
            _viewModel.Devices.ListDevices.ForEach(d => tsOprosaCount += d.NumTsOprosa);
            _viewModel.Devices.ListReserveDevices.ForEach(d => tsOprosaCount += d.NumTsOprosa);
            if (tsOprosaCount + device.NumTsOprosa > 1024)
            {
                MessageBox.Show(string.Format("{0} - {1}",
                    Properties.Localization.MaxTsStatusCountAttention,
                    (short)1024), Properties.Localization.Attention);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns null without adding anything when the lists are full or the source has a
        /// negative DeviceIndex. Otherwise the new device is added to ListDevices before Copy and
        /// RenameCopyDevice run.
        /// </summary>
        private EncsDevice PasteDevice(EncsDevice device)
        {
            if (ListDevices.Count + ListReserveDevices.Count >= Encm3V5Constants.max_support_device(_viewModel.Version))
                return null;
            if (device.DeviceIndex < 0)
                return null;
            // The new device is built by type through Encm3V5Features, so it is of the same kind
            // as the source; its state is then taken from the source by Copy.
            var newDevice = Encm3V5Features.CreateDevice(device.Type, _viewModel);
            ListDevices.Add(newDevice);
            newDevice.Copy(device);
            RenameCopyDevice(newDevice, device);
            return newDevice;
        }

        /// <summary>
        /// Stops at the first device that fails CheckPasteDevice. Devices pasted before it stay in
        /// place, and the refresh calls still run.
        /// </summary>
        private void PasteDevices(List<EncsDevice> devices)
        {
            if (devices == null)
                return;
            foreach (var device in devices)
            {
                if (!CheckPasteDevice(device))
                    break;
                PasteDevice(device);
            }
            UpdateDeviceContextMenu();
            UpdateParametersAdressing();
        }

        private void PasteDevicesCommandFunction()
        {
            PasteDevices(_copyDevices);
        }
        #endregion

        #region [CopyPasteDevices]
        public DelegateCommand CopyPasteDevicesCommand { get; set; }
        /// <summary>
        /// Copies the current selection into the clipboard field and pastes it straight away, so
        /// the context-menu "Copy" acts as a duplicate.
        /// </summary>
        private void CopyPasteDevicesCommandFunction()
        {
            CopyDevices((IList)CopyPasteDevicesCommand.sender);
            PasteDevicesCommandFunction();
        }
        #endregion

        #region [CopyPasteDevicesWithIncrementAddress]
        public DelegateCommand CopyPasteDevicesWithIncrementAddressCommand { get; set; }
        /// <summary>
        /// Pastes a copy and, except for Goose devices, sets its address to one above the highest
        /// address on the same port. For example, addresses 3 and 5 on that port give 6.
        /// </summary>
        private void PasteDeviceWithIncrementAddress(EncsDevice device)
        {
            var newDevice = PasteDevice(device);
            if (newDevice == null)
                return;
            if (newDevice.Type != EncsTypePoolingDevice.Goose)
            {
                if (ListDevices.Count > 0)
                {
                    // The new device is already in ListDevices, so this list always includes its
                    // own current address and is never empty here.
                    var deviceAddress =
                        ListDevices.Where(d => d.Port == newDevice.Port).Select(d => d.DeviceAddress).ToList();
                    // The cast to ushort means a maximum of 65535 wraps to 0 after the increment
                    // below.
                    newDevice.DeviceAddress = (ushort)(deviceAddress.Count > 0 ? deviceAddress.Max() : 0);
                }
                newDevice.DeviceAddress++;   // ForNextAddress     
            }
        }
        
        /// <summary>
        /// Same stop-at-first-failure loop as PasteDevices, but each device gets a per-port
        /// incremented address.
        /// </summary>
        private void PasteDevicesWithIncrementAddress(List<EncsDevice> devices)
        {
            if (devices == null)
                return;
            foreach (var device in devices)
            {
                if (!CheckPasteDevice(device))
                    break;
                PasteDeviceWithIncrementAddress(device);
            }
            UpdateDeviceContextMenu();
            UpdateParametersAdressing();
        }
        private void PasteDevicesWithIncrementAddressCommandFunction()
        {
            PasteDevicesWithIncrementAddress(_copyDevices);
        }
        private void CopyPasteDevicesWithIncrementAddressCommandFunction()
        {
            CopyDevices((IList)CopyPasteDevicesWithIncrementAddressCommand.sender);
            PasteDevicesWithIncrementAddressCommandFunction();
        }
        #endregion

        #endregion

        #region [Public methods]
        /// <summary>
        /// Re-evaluates CanExecute for the six commands shown in the context menus. Every command
        /// must already be built, so this cannot run before the constructor has finished.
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
        /// ChannelsAdressing is refreshed first, then each SumInternal device recalculates its
        /// parameters. Any change to device counts or lists should be followed by this call.
        /// </summary>
        public void UpdateParametersAdressing()
        {
            _viewModel?.ChannelsAdressing?.UpdateParameters();

            foreach (var item in ListDevices)
            {
                if(item.Type == EncsTypePoolingDevice.SumInternal)
                    item.UpdateParameters();
            } 
        }
        /// <summary>
        /// Only main devices are updated; reserve devices are skipped.
        /// </summary>
        public void UpdateGroupList()
        {
            foreach (EncsDevice dev in ListDevices)
            {
                dev.UpdateGroups();
            }
        }
        #endregion

        #region [Ctor's]
        /// <summary>
        /// Creates both lists empty, builds every command, and then builds both context menus from
        /// those commands. AddReserveDevice and RemoveReserveDevice are created last, just before
        /// the reserve menu.
        /// </summary>
        public EncsDevices(Encm3V5ViewModel viewModel)
        {
            _viewModel = viewModel;
            _listDevices = new ObservableCollection<EncsDevice>();
            _listReserveDevices = new ObservableCollection<EncsDevice>();

            // The top-level "Add" item adds an EnipDevice by default; the typed entries below add
            // other kinds.
            AddDeviceDefault = new DelegateCommand(a => AddNewDevice(new EnipDevice(_viewModel)),
                  p => CanAddDevice());

            RemoveDevicesCommand = new DelegateCommand(a => RemoveDevicesCommandFunction(),
                   p => CanRemoveDevices());

            CancelRemoveDevicesCommand = new DelegateCommand(a => CancelRemoveDevicesCommandFunction(),
                    p => CanCancelRemoveDevices());

            CopyPasteDevicesCommand = new DelegateCommand(a => CopyPasteDevicesCommandFunction(),
                    p => CanAddDevice());

            CopyPasteDevicesWithIncrementAddressCommand = new DelegateCommand(a => CopyPasteDevicesWithIncrementAddressCommandFunction(),
                    p => CanAddDevice());

            CopyDevicesCommand = new DelegateCommand(a => CopyDevicesCommandFunction(),
                    p => CanAddDevice());

            PasteDevicesCommand = new DelegateCommand(a => PasteDevicesCommandFunction(),
                    p => CanAddDevice());

            //Devices context menu
            var addNewDeviceMenuItem = new ContextMenuItem(Properties.Localization.Add, AddDeviceDefault);
            var addNewDeviceMenuItems = Encm3V5Features.GetListPoolingDevices(_viewModel);
            var encmInternalSignalsMenu = new ContextMenuItem(Properties.Localization.EncmInternalSignals);
            var metersDevices = new ContextMenuItem(Properties.Localization.Meters);
            var relayProtectionAndAutomationDevices = new ContextMenuItem(Properties.Localization.RelayProtectionAndAutomation);
            var otherDevices = new ContextMenuItem(Properties.Localization.Other);
            var ft3Devices = new ContextMenuItem("FT3");
            var pc6806Devices = new ContextMenuItem(Properties.Localization.Pc6806);
            var mS12XXDevices = new ContextMenuItem(Properties.Localization.Ms12XX);

            foreach (var device in addNewDeviceMenuItems)
            {
                // The loop variable is copied into a local so that each command's lambda creates
                // the device type of its own menu entry.
                var currentDevice = device;
                var addNewDevice = new DelegateCommand(a => AddNewDevice(Encm3V5Features.CreateDevice(currentDevice.Type, _viewModel)), p => CanAddDevice());

                // Each type is placed in exactly one submenu by checking the branches in order.
                // Types not listed in any branch go directly under "Add", ahead of the submenus
                // that are appended after the loop.
                if (currentDevice.Type == EncsTypePoolingDevice.Internal || currentDevice.Type == EncsTypePoolingDevice.SumInternal)
                {
                    encmInternalSignalsMenu.Items.Add(new ContextMenuItem(currentDevice.Description, addNewDevice));
                }
                else if (currentDevice.Type == EncsTypePoolingDevice.Mercury || currentDevice.Type == EncsTypePoolingDevice.Set ||
                    currentDevice.Type == EncsTypePoolingDevice.A1800 ||
                    currentDevice.Type == EncsTypePoolingDevice.GrandElectro || currentDevice.Type == EncsTypePoolingDevice.Ce6850m)
                {
                    metersDevices.Items.Add(new ContextMenuItem(currentDevice.Description, addNewDevice));
                }
                else if (currentDevice.Type == EncsTypePoolingDevice.Sirius || currentDevice.Type == EncsTypePoolingDevice.Bzp01 ||
                                currentDevice.Type == EncsTypePoolingDevice.Bzp0203 || currentDevice.Type == EncsTypePoolingDevice.Sepam ||
                                currentDevice.Type == EncsTypePoolingDevice.Bmrz)
                {
                    relayProtectionAndAutomationDevices.Items.Add(new ContextMenuItem(currentDevice.Description, addNewDevice));
                }
                else if (currentDevice.Type == EncsTypePoolingDevice.AbbEkip || currentDevice.Type == EncsTypePoolingDevice.Aet)
                {
                    otherDevices.Items.Add(new ContextMenuItem(currentDevice.Description, addNewDevice));
                }
                else if (currentDevice.Type == EncsTypePoolingDevice.Enip || currentDevice.Type == EncsTypePoolingDevice.Enmv)
                {
                    ft3Devices.Items.Add(new ContextMenuItem(currentDevice.Description, addNewDevice));
                }
                else if (currentDevice.Type == EncsTypePoolingDevice.Ipc3 || currentDevice.Type == EncsTypePoolingDevice.Ipc17)
                {
                    pc6806Devices.Items.Add(new ContextMenuItem(currentDevice.Description, addNewDevice));
                }
                else if (currentDevice.Type == EncsTypePoolingDevice.Ms1201 || currentDevice.Type == EncsTypePoolingDevice.Ms1202 || currentDevice.Type == EncsTypePoolingDevice.Ms1210 ||
                    currentDevice.Type == EncsTypePoolingDevice.Ms1218 || currentDevice.Type == EncsTypePoolingDevice.Ms1220)
                {
                    mS12XXDevices.Items.Add(new ContextMenuItem(currentDevice.Description, addNewDevice));
                }
                else
                {
                    addNewDeviceMenuItem.Items.Add(new ContextMenuItem(currentDevice.Description, addNewDevice));
                }
            }
            addNewDeviceMenuItem.Items.Add(encmInternalSignalsMenu);
            addNewDeviceMenuItem.Items.Add(metersDevices);
            addNewDeviceMenuItem.Items.Add(relayProtectionAndAutomationDevices);
            addNewDeviceMenuItem.Items.Add(otherDevices);
            addNewDeviceMenuItem.Items.Add(ft3Devices);
            // The Pc6806 and MS12XX submenus are nested inside the FT3 submenu rather than placed
            // under "Add".
            ft3Devices.Items.Add(pc6806Devices);
            ft3Devices.Items.Add(mS12XXDevices);


            // The main-device menu offers add, duplicate, duplicate with incremented addresses,
            // and remove. Copy, Paste and CancelRemove are commands that this menu does not
            // include.
            DevicesContextMenuItems = new ObservableCollection<ContextMenuItem>();
            DevicesContextMenuItems.Add(addNewDeviceMenuItem);
            DevicesContextMenuItems.Add(new ContextMenuItem(Properties.Localization.Copy, CopyPasteDevicesCommand));
            DevicesContextMenuItems.Add(new ContextMenuItem(Properties.Localization.CopyWithIncrementingAddresses, CopyPasteDevicesWithIncrementAddressCommand));
            DevicesContextMenuItems.Add(new ContextMenuItem(Properties.Localization.Remove, RemoveDevicesCommand));



            //Reserve Devices context menu
            AddReserveDevice = new DelegateCommand(a => AddNewReserveDevice(),
                  p => CanAddReserveDevice());

            // Enabled only while the reserve list is not empty.
            RemoveReserveDevice = new DelegateCommand(a => RemoveCurrentReserveDevice(),
                   p => CanRemoveCurrentReserveDevice());

            ReserveDevicesContextMenuItems = new ObservableCollection<ContextMenuItem>();

            ReserveDevicesContextMenuItems.Add(new ContextMenuItem(Properties.Localization.Add, AddReserveDevice));
            ReserveDevicesContextMenuItems.Add(new ContextMenuItem(Properties.Localization.Remove, RemoveReserveDevice));

        }
        #endregion

        /// <summary>
        /// Passes a version change on to every main and reserve device, so each one can update its
        /// own version-dependent state.
        /// </summary>
        public void UpdateVersion()
        {
            foreach (var device in ListDevices)
            {
                device.UpdateVersion();
            }

            
            foreach (var reserveDevice in ListReserveDevices)
            {
                reserveDevice.UpdateVersion();
            }
        }
    }
}
