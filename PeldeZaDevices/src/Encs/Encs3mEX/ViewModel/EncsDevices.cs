/*
 * Manages the main and reserve lists of polled devices for the Encs3mEX view model, and the
 * context-menu commands that edit those lists. The add and paste commands are enabled only while
 * the combined count of both lists is below Encs3mEXConstants.max_support_device for the current
 * Version, and adding a reserve device also needs at least one main device. After changing the
 * ObservableCollections, each handler calls UpdateParametersAdressing so that channel addressing
 * and any IEC 61850 model are recomputed, and UpdateDeviceContextMenu so that menu commands
 * re-query their availability. Confirmed removals of main devices are kept in _removeDevices for a
 * later cancel, and a copied selection is kept in _copyDevices for the paste commands.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using PeldeZa.Extensions;
using System.Windows.Forms;
using PeldeZa.Properties;
using System.Linq;
using System;
using PeldeZa.Devices.Encs.Encs3mEX.Model;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel
{
    /// <summary>
    /// Класс ЦСМ, содержащий ViewModel
    /// </summary>
    public class EncsDevices : NotifyPropertyChanged
    {
        /// <summary>
        /// Owning view model: its Version sets the device limit, and through it the channel
        /// addressing and IEC 61850 model are refreshed after every list change.
        /// </summary>
        Encs3mEXViewModel _encsViewModel;

        /// <summary>
        /// Main polled devices. The setter replaces the whole collection and raises ListDevices so
        /// that bindings pick up the new instance.
        /// </summary>
        ObservableCollection<EncsDevice> _listDevices;
        public ObservableCollection<EncsDevice> ListDevices
        {
            get { return _listDevices; }
            set 
            { 
                _listDevices = value;
                OnPropertyChanged("ListDevices");
            }
        }

        /// <summary>
        /// Reserve devices, counted together with ListDevices against the per-version limit.
        /// </summary>
        ObservableCollection<EncsDevice> _listReserveDevices;
        public ObservableCollection<EncsDevice> ListReserveDevices
        {
            get { return _listReserveDevices; }
            set
            {
                _listReserveDevices = value;
                OnPropertyChanged("ListReserveDevices");
            }
        }
        
        #region Свойства для ContextMenu списка устройств EncsDevices

        /// <summary>
        /// Menu tree built once in the constructor: Add with grouped device types, then copy, copy
        /// with incrementing addresses, and remove.
        /// </summary>
        public ObservableCollection<ContextMenuItem> DevicesContextMenuItems { get; set; }

        public ObservableCollection<ContextMenuItem> ReserveDevicesContextMenuItems { get; set; }



        public DelegateCommand AddDeviceDefault { get; set; }
        /// <summary>
        /// True while ListDevices.Count plus ListReserveDevices.Count is below the version limit.
        /// With a limit of 8, for example, 5 main and 3 reserve devices disable adding.
        /// </summary>
        private Boolean CanAddDevice()
        {
            if (ListDevices.Count + ListReserveDevices.Count >= Encs3mEXConstants.max_support_device(_encsViewModel.Version))
                return false;
            return true;
        }
        /// <summary>
        /// Adds the supplied instance itself to the main list after assigning it an address.
        /// </summary>
        private void AddNewDevice(EncsDevice dev)
        {
            EncsDevice model = dev;
            if (ListDevices.Count > 0)
            {
                // With addresses 1, 4 and 2 in the list, the new device first gets 4 and then 5
                // after the increment. On an empty list it keeps its own address and that is
                // incremented.
                model.DeviceAddress = ListDevices.Select(d => d.DeviceAddress).Max();
            }
            // DeviceAddress is a ushort, so in the default unchecked context 65535 wraps to 0
            // here.
            model.DeviceAddress++;
            ListDevices.Add(model);
            // Names of all main devices are refreshed, since a device's name may depend on the
            // list contents.
            foreach (EncsDevice d in ListDevices)
            {
                d.RefreshName();
            }

            // Addressing is updated before the menu, so the parameter lists already include the
            // new device when commands are re-queried.
            UpdateParametersAdressing();
            UpdateDeviceContextMenu();
        }



        public DelegateCommand AddReserveDevice { get; set; }
        /// <summary>
        /// Same limit as CanAddDevice, but a reserve device also needs at least one main device in
        /// ListDevices.
        /// </summary>
        private Boolean CanAddReserveDevice()
        {
            if (ListDevices.Count + ListReserveDevices.Count >= Encs3mEXConstants.max_support_device(_encsViewModel.Version) || ListDevices.Count <= 0)
                return false;
            return true;

        }
        /// <summary>
        /// Creates a plain EncsDevice flagged as reserving. The restore loop in
        /// CancelRemoveDevicesCommandFunction reads that flag to pick the list to return a device
        /// to.
        /// </summary>
        private void AddNewReserveDevice()
        {
            EncsDevice model = new EncsDevice(_encsViewModel);
            model.IsReserving = true;
            ListReserveDevices.Add(model);
            UpdateParametersAdressing();
            UpdateDeviceContextMenu();
        }



        public DelegateCommand RemoveDevicesCommand { get; set; }
        /// <summary>
        /// Removal is enabled by a non-empty main list, whatever the current selection.
        /// </summary>
        private Boolean CanRemoveDevices()
        {
            if (ListDevices.Count < 1)
                return false;
            return true;
        }
        /// <summary>
        /// Holds the last confirmed removal for CancelRemoveDevicesCommand. It is null when nothing
        /// can be restored.
        /// </summary>
        List<EncsDevice> _removeDevices = null;
        /// <summary>
        /// Reads the selected items from the command's sender, asks for confirmation, then removes
        /// each selected main device along with every reserve device whose ReserveDevice points to
        /// it.
        /// </summary>
        void RemoveDevicesCommandFunction()
        {
            IList Devices = (IList)RemoveDevicesCommand.sender;
            if (Devices == null) return;

            // The field is cleared before the dialog, so dismissing the dialog also leaves nothing
            // to cancel.
            _removeDevices = null;
            DialogResult res = MessageBox.Show(String.Format(Localization.RemoveIedsConfirmation), String.Format(Localization.Warning), MessageBoxButtons.OKCancel);

            if (res != DialogResult.OK) return;
            // Keeps only the selected items that are in ListDevices, ordered as in ListDevices
            // rather than in selection order.
            _removeDevices = SortSelectDevice(Devices.Cast<EncsDevice>().ToList());
            foreach (EncsDevice device in _removeDevices)
            {
                // A negative DeviceIndex ends the whole handler here, which skips the renaming and
                // update steps below.
                if (device.DeviceIndex < 0)
                    return;
                // Materialised with ToList so that removing from ListReserveDevices does not
                // change the sequence being enumerated. These reserve devices are not stored in
                // _removeDevices.
                List<EncsDevice> reserveDevice = ListReserveDevices.Where(d => d.ReserveDevice == device).ToList();
                foreach (EncsDevice rd in reserveDevice)
                    ListReserveDevices.Remove(rd);
                ListDevices.Remove(device);
            }
            foreach (EncsDevice d in ListDevices)
            {
                d.RefreshName();

            }
            UpdateParametersAdressing();
            UpdateDeviceContextMenu();
            
        }

        public DelegateCommand RemoveReserveDevice { get; set; }
        /// <summary>
        /// Enabled whenever the reserve list has at least one item.
        /// </summary>
        private Boolean CanRemoveCurrentReserveDevice()
        {
            if (ListReserveDevices.Count < 1)
                return false;
            return true;
        }
        /// <summary>
        /// Filters a selection to members of ListDevices, in list order. Items from other lists are
        /// dropped.
        /// </summary>
        private List<EncsDevice> SortSelectDevice(List<EncsDevice> Devices)
        {
            return ListDevices.Where(d => Devices.Contains(d)).ToList();
        }
        /// <summary>
        /// Same filtering and ordering as SortSelectDevice, applied to ListReserveDevices.
        /// </summary>
        private List<EncsDevice> SortSelectReserveDevice(List<EncsDevice> Devices)
        {
            return ListReserveDevices.Where(d => Devices.Contains(d)).ToList();
        }
        /// <summary>
        /// Confirms, then removes the selected reserve devices one at a time. Addressing and menu
        /// state are refreshed after each removal rather than once at the end.
        /// </summary>
        private void RemoveCurrentReserveDevice()
        {
            IList Devices = (IList)RemoveReserveDevice.sender;
            if (Devices == null) return;

            _removeDevices = null;
            DialogResult res = MessageBox.Show(String.Format(Localization.RemoveIedsConfirmation), String.Format(Localization.Warning), MessageBoxButtons.OKCancel);

            if (res != DialogResult.OK) return;

            _removeDevices = SortSelectReserveDevice(Devices.Cast<EncsDevice>().ToList());

            foreach (EncsDevice device in _removeDevices)
            {

            // An index below 0 stops the loop and the method. Devices already handled stay
            // removed.
            int _reserveDeviceIndex = ListReserveDevices.IndexOf(device);
            if (_reserveDeviceIndex < 0)
                return;
            // The signal counts of the removed reserve device are zeroed before it leaves the
            // list.
            device.NumTs = 0;
            device.NumTi = 0;
            device.NumTu = 0;
            ListReserveDevices.RemoveAt(_reserveDeviceIndex);
            UpdateParametersAdressing();
            UpdateDeviceContextMenu();
            }
        }



        
        public DelegateCommand CancelRemoveDevicesCommand { get; set; }
        /// <summary>
        /// `_removeDevices?.Count &gt;= 0` is false only when the field is null. A non-null list,
        /// even an empty one, enables the cancel.
        /// </summary>
        private Boolean CanCancelRemoveDevices()
        {
            if (!(_removeDevices?.Count >= 0))
                return false;
            return true;
        }
        void CancelRemoveDevicesCommandFunction()
        {
            // Restored devices are appended at the end of their list, not put back in place.
            // Reserve devices go back to the reserve list. Restoring stops once the main list
            // alone reaches the per-version limit.
            foreach (EncsDevice d in _removeDevices)
            {
                if (ListDevices.Count >= Encs3mEXConstants.max_support_device(_encsViewModel.Version)) break;
                if (d.IsReserving)
                    ListReserveDevices.Add(d);
                else
                    ListDevices.Add(d);
                // UpdateName is called on each restored device itself, not RefreshName over the
                // whole list as in the add and remove paths.
                d.UpdateName();

            }
            // After one cancel, CanCancelRemoveDevices returns false until the next confirmed
            // removal.
            _removeDevices = null;
        }



        public DelegateCommand CopyDevicesCommand { get; set; }
        /// <summary>
        /// Selection stored by the copy commands and read by both paste paths. It persists until
        /// the next copy.
        /// </summary>
        List<EncsDevice> _copyDevices = null;
        /// <summary>
        /// A null sender leaves the previous _copyDevices unchanged. Otherwise only main-list
        /// devices are kept, in list order.
        /// </summary>
        void CopyDevices(IList devices)
        {
            if (devices == null) return;
            
            _copyDevices = SortSelectDevice(devices.Cast<EncsDevice>().ToList());
        }
        void CopyDevicesCommandFunction()
        {
            CopyDevices((IList)CopyDevicesCommand.sender);
        }

        public DelegateCommand PasteDevicesCommand{ get; set; }
        /// <summary>
        /// Splits a description of the form name(number). For "Relay(3)" the parts are "Relay" and
        /// "3)", so name is "Relay" and index is 3. For "A(b)(5)" the parts before the last one are
        /// joined, giving name "Ab)" and index 5.
        /// </summary>
        void GetDescriptionAndIndexDevice(EncsDevice device, out string name, out int index)
        {
            name = string.Empty;
            index = 0;
            string param = string.Empty;
            var separateStrings = device.Description.Split('(');
            if (separateStrings.Length > 1)
            {
                param = separateStrings.Last().Split(')')[0];
                for (int i = 0; i < separateStrings.Length - 1; i++)
                {
                    name += separateStrings[i];
                }
                // When the last bracket does not hold an integer, for example "Relay(x)", the full
                // description is the name and TryParse leaves index at 0. A description with no
                // '(' also gives index 0.
                name = int.TryParse(param, out index) ? name : device.Description;
            }
            else
            {
                name = device.Description;
            }
        }
        /// <summary>
        /// Gives the copy the next free suffix for its base name. Copying "Relay" when the list
        /// holds "Relay" and "Relay(2)" yields "Relay(3)". An empty source description leaves the
        /// copy's description untouched.
        /// </summary>
        void RenameCopyDevice(EncsDevice newDevice, EncsDevice device)
        {
            if (!string.IsNullOrEmpty(device.Description))
            {
                string name;
                int index = 0;
                GetDescriptionAndIndexDevice(device, out name, out index);

                // The new device is already in ListDevices when this scan runs, so its current
                // description also takes part in the maximum.
                foreach (EncsDevice d in ListDevices)
                {
                    string name2;
                    int index2;
                    GetDescriptionAndIndexDevice(d, out name2, out index2);
                    if (name2 == name)
                        index = index > index2 ? index : index2;
                }

                // Index 0 means no numbered sibling was found, so numbering starts at 2.
                newDevice.Description = string.Format("{0}({1})", name, index > 0 ? index + 1 : 2);
            }
        }
        /// <summary>
        /// Checks one device before it is pasted. It stops at the first failing rule, shows a
        /// message and returns false. The rules are checked in order: device count, then the NumTs,
        /// NumTi and NumTu totals, then NumTsOprosa.
        /// </summary>
        bool CheckPasteDevice(EncsDevice device)
        {

            if (ListDevices.Count + ListReserveDevices.Count >= Encs3mEXConstants.max_support_device(_encsViewModel.Version))
            {
                MessageBox.Show(string.Format("{0} - {1}", Localization.MaxPollIedsAttention, Encs3mEXConstants.max_support_device(_encsViewModel.Version)), Localization.Attention);
                return false;
            }
            int tsCount = 0;
            // The NumTs, NumTi and NumTu totals are summed over the main list reached through
            // _encsViewModel.Devices. Each total, plus the pasted device's value, must not exceed
            // 4096, 8192 and 2048 respectively.
            _encsViewModel.Devices.ListDevices.ForEach(d => tsCount += d.NumTs);
            if (tsCount + device.NumTs > 4096)
            {
                MessageBox.Show(string.Format("{0} - {1}", Localization.MaxTsCountAttention, 4096), Localization.Attention);
                return false;
            }

            int tiCount = 0;
            _encsViewModel.Devices.ListDevices.ForEach(d => tiCount += d.NumTi);
            if (tiCount + device.NumTi > 8192)
            {
                MessageBox.Show(String.Format("{0} - {1}", Localization.MaxTiCountAttention, 8192), Localization.Attention);
                return false;
            }

            int tuCount = 0;
            _encsViewModel.Devices.ListDevices.ForEach(d => tuCount += d.NumTu);
            if (tuCount + device.NumTu > 2048)
            {
                MessageBox.Show(string.Format("{0} - {1}", Localization.MaxTuCountAttention, 2048), Localization.Attention);
                return false;
            }

            // This total adds both the main and the reserve lists and must stay at or below 1024.
            int tsOprosaCount = 0;
            _encsViewModel.Devices.ListDevices.ForEach(d => tsOprosaCount += d.NumTsOprosa);
            _encsViewModel.Devices.ListReserveDevices.ForEach(d => tsOprosaCount += d.NumTsOprosa);
            if (tsOprosaCount + device.NumTsOprosa > 1024)
            {
                MessageBox.Show(string.Format("{0} - {1}", Localization.MaxTsStatusCountAttention, 1024), Localization.Attention);
                return false;
            }

            return true;
        }
        /// <summary>
        /// Returns null without adding anything when the lists are full or the source has a
        /// negative DeviceIndex. Otherwise it returns the added copy.
        /// </summary>
        EncsDevice PasteDevice(EncsDevice device)
        {
            if ((ListDevices.Count+ListReserveDevices.Count) >= Encs3mEXConstants.max_support_device(_encsViewModel.Version))
                return null;
            if (device.DeviceIndex < 0)
                return null;
            // A fresh device of the same Type is created and added to the list before its settings
            // are copied from the source and it is renamed.
            EncsDevice newDevice = Encs3mEXFeatures.CreateDevice(device.Type, _encsViewModel);
            ListDevices.Add(newDevice);

            newDevice.Copy(device);

            RenameCopyDevice(newDevice,device);

            return newDevice;
        }
        /// <summary>
        /// Devices are pasted in order. The first one failing CheckPasteDevice ends the batch, and
        /// devices pasted before it remain.
        /// </summary>
        void PasteDevices(List<EncsDevice> devices)
        {
            if (devices == null)
                return;

            foreach (EncsDevice device in devices)
            {
                if (!CheckPasteDevice(device))
                    break;
                PasteDevice(device);
            }
            UpdateDeviceContextMenu();
            UpdateParametersAdressing();
        }
        void PasteDevicesCommandFunction()
        {
            PasteDevices(_copyDevices);
        }



        public DelegateCommand CopyPasteDevicesCommand { get; set; }
        /// <summary>
        /// Replaces _copyDevices with the current selection and pastes it at once, so an earlier
        /// copy is lost.
        /// </summary>
        void CopyPasteDevicesCommandFunction()
        {
            CopyDevices((IList)CopyPasteDevicesCommand.sender);
            PasteDevicesCommandFunction();
        }



        public DelegateCommand CopyPasteDevicesWithIncrementAddressCommand { get; set; }
        /// <summary>
        /// Pastes like PasteDevice, then moves non-Goose copies to one above the highest address on
        /// their Port. Goose devices keep the copied address.
        /// </summary>
        void PasteDeviceWithIncrementAddress(EncsDevice device)
        {
            EncsDevice newDevice = PasteDevice(device);
            if (newDevice == null)
                return;
            if (newDevice.Type!=EncsTypePoolingDevice.Goose)
            {
                if (ListDevices.Count > 0)
                {
                    // The copy is already in ListDevices, so the list is never empty. With
                    // addresses 3 and 7 on the same port, the copy gets 8.
                    List<ushort> portList = ListDevices.Where(d => d.Port == newDevice.Port).Select(d => d.DeviceAddress).ToList();
                    newDevice.DeviceAddress = (ushort)(portList.Count > 0 ? portList.Max() : 0);
                    newDevice.DeviceAddress++;
                }
            }
        }

        /// <summary>
        /// Same batch rules as PasteDevices, including stopping at the first device that fails
        /// CheckPasteDevice.
        /// </summary>
        void PasteDevicesWithIncrementAddress(List<EncsDevice> devices)
        {
            if (devices == null) return;
            foreach (EncsDevice device in devices)
            {
                if (!CheckPasteDevice(device))
                    break;
                PasteDeviceWithIncrementAddress(device);
            }
            UpdateDeviceContextMenu();
            UpdateParametersAdressing();
        }
        void PasteDevicesWithIncrementAddressCommandFunction()
        {
            PasteDevicesWithIncrementAddress(_copyDevices);
        }
        void CopyPasteDevicesWithIncrementAddressCommandFunction()
        {
            CopyDevices((IList)CopyPasteDevicesWithIncrementAddressCommand.sender);
            PasteDevicesWithIncrementAddressCommandFunction();

        }

        /// <summary>
        /// Обновляем доступность ContextMenu команд
        /// </summary>
        public void UpdateDeviceContextMenu()
        {
            // Raises CanExecuteChanged for the add, remove, both copy-paste and both reserve
            // commands, so that menus re-evaluate their availability.
            AddDeviceDefault.RaiseCanExecuteChanged();
            RemoveDevicesCommand.RaiseCanExecuteChanged();
            CopyPasteDevicesCommand.RaiseCanExecuteChanged();
            CopyPasteDevicesWithIncrementAddressCommand.RaiseCanExecuteChanged();
            AddReserveDevice.RaiseCanExecuteChanged();
            RemoveReserveDevice.RaiseCanExecuteChanged();
        }
        /// <summary>
        /// Does nothing when the view model or its parts are null. When an IEC 61850 model exists,
        /// its parameter lists are rebuilt before attribute value references are updated.
        /// </summary>
        public void UpdateParametersAdressing()
        {
            _encsViewModel?.ChannelsAdressing?.UpdateParameters();
            if (_encsViewModel?.Iec61850Model?.Model != null)
            { 
                _encsViewModel.Iec61850Model.Model.UpdateListParameters();
                _encsViewModel.Iec61850Model.Model.UpdateModelAttributesValueRef();
            }
        }

        /// <summary>
        /// Only main devices update their groups. Reserve devices are not visited.
        /// </summary>
        public void UpdateGroupList()
        {
            foreach(EncsDevice d in ListDevices)
            {
                d.UpdateGroups();
            }
        }
        #endregion

        /// <summary>
        /// Creates empty lists, wires each command to its handler and CanExecute check, then builds
        /// both context menus.
        /// </summary>
        public EncsDevices(Encs3mEXViewModel encsViewModel)
        {
            _encsViewModel = encsViewModel;

            _listDevices = new ObservableCollection<EncsDevice>();
            _listReserveDevices = new ObservableCollection<EncsDevice>();

            // The plain Add command always adds a new EnipDevice.
            AddDeviceDefault = new DelegateCommand(a => AddNewDevice(new EnipDevice(_encsViewModel)), p => CanAddDevice());
            RemoveDevicesCommand = new DelegateCommand(a => RemoveDevicesCommandFunction(), p => CanRemoveDevices());
            CancelRemoveDevicesCommand = new DelegateCommand(a => CancelRemoveDevicesCommandFunction(), p => CanCancelRemoveDevices());
            CopyPasteDevicesCommand = new DelegateCommand(a => CopyPasteDevicesCommandFunction(), p => CanAddDevice());
            CopyPasteDevicesWithIncrementAddressCommand = new DelegateCommand(a => CopyPasteDevicesWithIncrementAddressCommandFunction(), p => CanAddDevice());
            CopyDevicesCommand = new DelegateCommand(a => CopyDevicesCommandFunction(), p => CanAddDevice());
            PasteDevicesCommand = new DelegateCommand(a => PasteDevicesCommandFunction(), p => CanAddDevice());


            ContextMenuItem cmAddDeviceDefault = new ContextMenuItem(Localization.Add, AddDeviceDefault);
            // Device descriptors offered for the current view model. Each one gets its own add
            // command.
            List<PoolingDeviceDescriptor> listT = Encs3mEXFeatures.GetListPoolingDevices(_encsViewModel);

            #region Контекстное меню - добавление устройств
            ContextMenuItem cmAdd_Meters = new ContextMenuItem(Localization.Meters);
            ContextMenuItem cmAdd_Releys = new ContextMenuItem(Localization.RelayProtectionAndAutomation);
            ContextMenuItem cmAdd_other = new ContextMenuItem(Localization.Other);
            ContextMenuItem cmEnip = new ContextMenuItem("FT3");
            ContextMenuItem cmEnipPc6806 = new ContextMenuItem(Localization.Pc6806);
            ContextMenuItem cmEnipMs12XX = new ContextMenuItem(Localization.Ms12XX);


            // Each iteration captures its own device variable, so every menu item creates the type
            // it lists.
            foreach (var device in listT)
            {
                DelegateCommand cmDeviceCommand = new DelegateCommand(a => AddNewDevice(Encs3mEXFeatures.CreateDevice(device.Type, _encsViewModel)), p => CanAddDevice());

                if (device.Type == EncsTypePoolingDevice.Mercury ||
                    device.Type == EncsTypePoolingDevice.Set ||
                    device.Type == EncsTypePoolingDevice.A1800 ||
                    device.Type == EncsTypePoolingDevice.GrandElectro
                    )
                {
                    cmAdd_Meters.Items.Add(new ContextMenuItem(device.Description, cmDeviceCommand));
                }
                else if (device.Type == EncsTypePoolingDevice.Sirius ||
                    device.Type == EncsTypePoolingDevice.Bzp01 ||
                    device.Type == EncsTypePoolingDevice.Bzp0203 ||
                    device.Type == EncsTypePoolingDevice.Sepam ||
                    device.Type == EncsTypePoolingDevice.Bmrz
                    )
                {
                    cmAdd_Releys.Items.Add(new ContextMenuItem(device.Description, cmDeviceCommand));
                }
                else if (device.Type == EncsTypePoolingDevice.AbbEkip ||
                   device.Type == EncsTypePoolingDevice.Aet)
                {
                    cmAdd_other.Items.Add(new ContextMenuItem(device.Description, cmDeviceCommand));
                }
                else if (device.Type == EncsTypePoolingDevice.Enip ||
                   device.Type == EncsTypePoolingDevice.Enmv)
                {
                    cmEnip.Items.Add(new ContextMenuItem(device.Description, cmDeviceCommand));
                }
                else if (device.Type == EncsTypePoolingDevice.Ipc3 ||
                    device.Type == EncsTypePoolingDevice.Ipc17)
                {
                    cmEnipPc6806.Items.Add(new ContextMenuItem(device.Description, cmDeviceCommand));
                }
                else if (device.Type == EncsTypePoolingDevice.Ms1201 ||
                      device.Type == EncsTypePoolingDevice.Ms1202 ||
                      device.Type == EncsTypePoolingDevice.Ms1210 ||
                      device.Type == EncsTypePoolingDevice.Ms1218 ||
                      device.Type == EncsTypePoolingDevice.Ms1220)
                {
                    cmEnipMs12XX.Items.Add(new ContextMenuItem(device.Description, cmDeviceCommand));
                }
                else
                {
                    // Types not matched by any group appear directly under Add, ahead of the group
                    // submenus, which are appended after the loop.
                    cmAddDeviceDefault.Items.Add(new ContextMenuItem(device.Description, cmDeviceCommand));
                }
            }

            cmAddDeviceDefault.Items.Add(cmAdd_Meters);
            cmAddDeviceDefault.Items.Add(cmAdd_Releys);
            cmAddDeviceDefault.Items.Add(cmAdd_other);
            cmAddDeviceDefault.Items.Add(cmEnip);
            // The PC6806 and MS12XX submenus are nested inside FT3, after its own Enip and Enmv
            // items.
            cmEnip.Items.Add(cmEnipPc6806);
            cmEnip.Items.Add(cmEnipMs12XX);
            DevicesContextMenuItems = new ObservableCollection<ContextMenuItem>();
            DevicesContextMenuItems.Add(cmAddDeviceDefault);
            DevicesContextMenuItems.Add(new ContextMenuItem(Localization.Copy, CopyPasteDevicesCommand));
            DevicesContextMenuItems.Add(new ContextMenuItem(Localization.CopyWithIncrementingAddresses, CopyPasteDevicesWithIncrementAddressCommand));
            DevicesContextMenuItems.Add(new ContextMenuItem(Localization.Remove, RemoveDevicesCommand));
            #endregion

            #region Управление резервным
            // Reserve commands are created after the main menu has been built, and are listed by
            // ReserveDevicesContextMenuItems.
            AddReserveDevice = new DelegateCommand(a => AddNewReserveDevice(), p => CanAddReserveDevice());
            RemoveReserveDevice = new DelegateCommand(a => RemoveCurrentReserveDevice(), p => CanRemoveCurrentReserveDevice());
            ReserveDevicesContextMenuItems = new ObservableCollection<ContextMenuItem>();
            ReserveDevicesContextMenuItems.Add(new ContextMenuItem(Localization.Add, AddReserveDevice));
            ReserveDevicesContextMenuItems.Add(new ContextMenuItem(Localization.Remove, RemoveReserveDevice));
            #endregion
        }
        /// <summary>
        /// Passes a version change on to every device in both lists.
        /// </summary>
        public void UpdateVersion()
        {
            foreach (EncsDevice d in ListDevices)
            {
                d.UpdateVersion();
            }
            foreach (EncsDevice r in ListReserveDevices)
            {
                r.UpdateVersion();
            }
        }
    }
}
