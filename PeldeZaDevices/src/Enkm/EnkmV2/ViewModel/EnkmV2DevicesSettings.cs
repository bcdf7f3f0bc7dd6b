/*
 * Manages the editable list of up to 32 polled devices. It adds a default or typed device, removes
 * a selection after confirmation with a one-step undo, and copies selections to paste either as-is
 * or with addresses incremented per port. Adding, removing and undoing end by refreshing every
 * device's name, which depends on its list position; these and the pastes also ask the channel
 * addressing view to rebuild its parameters. Copied and removed selections are kept as device
 * references between commands. The constructor pairs each command with a CanExecute check and
 * builds the context menu, with one Add sub-item per pooling device descriptor.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Forms;
using Bradalia.Common;
using PeldeZa.Encs.Common;
using PeldeZa.Extensions;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Enkm.EnkmV2.ViewModel
{
    public class EnkmV2DevicesSettings : NotifyPropertyChanged
    {
        /// <summary>
        /// Upper limit on the list size, checked by CanAddDevice, by the paste checks and by the
        /// undo.
        /// </summary>
        private const byte DeviceMax = 32;

        private readonly EnkmV2ViewModel _enkmViewModel;

        /// <summary>
        /// Devices captured by the last copy, in list order; they are references, so a paste reads
        /// their current state.
        /// </summary>
        private List<EnkmV2Device> _copyDevices;

        /// <summary>
        /// Devices taken out by the last confirmed removal, kept for CancelRemoveDevicesCommand;
        /// null when there is nothing to restore.
        /// </summary>
        private List<EnkmV2Device> _removeDevices;

        #region Properties
        public ObservableCollection<EnkmV2Device> ListDevices { get; set; }

        public ObservableCollection<ContextMenuItem> DevicesContextMenuItems { get; set; }

        public DelegateCommand AddDeviceDefault { get; set; }
        /// <summary>
        /// CanExecute for adding, copying and pasting: false once the list holds DeviceMax devices.
        /// </summary>
        private bool CanAddDevice()
        {
            if (ListDevices.Count >= DeviceMax)
                return false;

            return true;
        }

        /// <summary>
        /// Gives the new device the highest address in the list plus one, then appends it. With an
        /// empty list, the device's own default of 1 is incremented, so the first device gets 2;
        /// with addresses 3 and 7 present, it gets 8. At 65535 the ushort increment wraps to 0,
        /// which the address setter turns into 1.
        /// </summary>
        private void AddNewDevice(EnkmV2Device dev)
        {
            var newDevice = dev;
            if (ListDevices.Count > 0)
            {
                newDevice.DeviceAddress = ListDevices.Select(d => d.DeviceAddress).Max();
            }
            newDevice.DeviceAddress++;

            ListDevices.Add(newDevice);
            // Names are refreshed for every device because each name is derived from its list
            // index.
            foreach (var device in ListDevices)
            {
                device.RefreshName();
            }

            UpdateParametersAdressing();
            UpdateDeviceContextMenu();
        }

        public DelegateCommand RemoveDevicesCommand { get; set; }

        private bool CanRemoveDevices()
        {
            if (ListDevices.Count < 1)
                return false;

            return true;
        }

        private void RemoveDevicesCommandFunction()
        {

            // The selection arrives through the command's sender as a non-generic list of devices.
            var selectedDevices = (IList)RemoveDevicesCommand.sender;
            if (selectedDevices == null)
                return;

            // Cleared before the dialog, so a cancelled removal leaves no old undo set behind.
            _removeDevices = null;

            var result = MessageBox.Show($"{Localization.RemoveIedsConfirmation}", $"{Localization.Warning}", MessageBoxButtons.OKCancel);
            if (result != DialogResult.OK)
                return;

            // The selection is put into list order, and entries not in the list are dropped.
            _removeDevices = SortSelectDevice(((IEnumerable)selectedDevices).Cast<EnkmV2Device>().ToList());

            foreach (var dev in _removeDevices)
            {
                if (dev.DeviceIndex < 0)
                    return;
                ListDevices.Remove(dev);
            }
            foreach (var device in ListDevices)
            {
                device.RefreshName();
            }

            UpdateParametersAdressing();
            UpdateDeviceContextMenu();
        }

        /// <summary>
        /// Returns the devices of ListDevices that also appear in the given list, in ListDevices
        /// order: selecting IED05 and then IED02 yields IED02, IED05.
        /// </summary>
        private List<EnkmV2Device> SortSelectDevice(List<EnkmV2Device> Devices)
        {
            return ListDevices.Where(d => Devices.Contains(d)).ToList();
        }

        public DelegateCommand CancelRemoveDevicesCommand { get; set; }

        /// <summary>
        /// Enabled whenever _removeDevices is not null, even when it is empty.
        /// </summary>
        private bool CanCancelRemoveDevices()
        {
            if (_removeDevices?.Count >= 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Appends the removed devices at the end of the list, stopping once DeviceMax is reached,
        /// so they can come back with new indices and names. The undo set is then dropped, so a
        /// removal can be undone only once.
        /// </summary>
        private void CancelRemoveDevicesCommandFunction()
        {
            foreach (var dev in _removeDevices)
            {
                if (ListDevices.Count >= DeviceMax)
                    break;

                ListDevices.Add(dev);
                dev.UpdateName();
            }

            _removeDevices = null;

            foreach (var device in ListDevices)
            {
                device.RefreshName();
            }

            UpdateParametersAdressing();
            UpdateDeviceContextMenu();
        }

        public DelegateCommand CopyDevicesCommand { get; set; }

        /// <summary>
        /// Stores the selection in list order; a null selection keeps the previous copy.
        /// </summary>
        void CopyDevices(IList devices)
        {
            if (devices == null)
                return;

            _copyDevices = SortSelectDevice(((IEnumerable)devices).Cast<EnkmV2Device>().ToList());
        }

        void CopyDevicesCommandFunction()
        {
            CopyDevices((IList)CopyDevicesCommand.sender);
        }

        public DelegateCommand PasteDevicesCommand { get; set; }

        private void GetDescriptionAndIndexDevice(EnkmV2Device device, out string name, out int index)
        {
            name = string.Empty;
            index = 0;
        }

        /// <summary>
        /// Once the list is full, shows the limit warning and tells the caller to stop pasting.
        /// </summary>
        bool CheckPasteDevice(EnkmV2Device device)
        {
            if (ListDevices.Count >= DeviceMax)
            {
                System.Windows.Forms.MessageBox.Show($"{Localization.MaxPollIedsAttention} - {DeviceMax}", Localization.Attention);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Creates a new device of the source's type through the factory, appends it, then copies
        /// into it what Copy transfers: parameters, password bytes and type-specific settings.
        /// Returns null and pastes nothing when the list is full or the source has left the list
        /// since it was copied.
        /// </summary>
        private EnkmV2Device PasteDevice(EnkmV2Device device)
        {
            if (ListDevices.Count >= DeviceMax)
            {
                return null;
            }

            if (device.DeviceIndex < 0)
                return null;

            var newDevice = EnkmV2Features.CreateDevice(device.Type, _enkmViewModel);
            ListDevices.Add(newDevice);
            newDevice.Copy(device);
            return newDevice;
        }

        /// <summary>
        /// Pastes in copy order and stops at the first device that would exceed DeviceMax.
        /// </summary>
        private void PasteDevices(List<EnkmV2Device> devices)
        {
            if (devices == null)
                return;

            foreach (var d in devices)
            {
                if (!CheckPasteDevice(d))
                    break;
                PasteDevice(d);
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
        /// Copies and pastes in one step, so the menu item duplicates the current selection at
        /// once.
        /// </summary>
        void CopyPasteDevicesCommandFunction()
        {
            CopyDevices((IList)CopyPasteDevicesCommand.sender);
            PasteDevicesCommandFunction();
        }

        public DelegateCommand CopyPasteDevicesWithIncrementAddressCommand { get; set; }

        /// <summary>
        /// Sets the pasted device's address to the highest address among devices on the same Port,
        /// the new one included, plus one. With addresses 4 and 9 on that port the copy gets 10;
        /// devices on other ports are ignored.
        /// </summary>
        private void PasteDeviceWithIncrementAddress(EnkmV2Device device)
        {
            var newDevice = PasteDevice(device);
            if (newDevice == null)
                return;

            if (ListDevices.Count > 0)
            {
                var addresses = ListDevices.Where(d => d.Port == newDevice.Port).Select(d => d.DeviceAddress).ToList();
                newDevice.DeviceAddress = (ushort)(addresses.Count > 0 ? addresses.Max() : 0);
                newDevice.DeviceAddress++;
            }
        }

        /// <summary>
        /// Same loop as PasteDevices, but each copy gets the next free address on its port.
        /// </summary>
        private void PasteDevicesWithIncrementAddress(List<EnkmV2Device> devices)
        {
            if (devices == null)
                return;

            foreach (var d in devices)
            {
                if (!CheckPasteDevice(d))
                    break;
                PasteDeviceWithIncrementAddress(d);
            }

            UpdateDeviceContextMenu();
            UpdateParametersAdressing();
        }

        private void PasteDevicesWithIncrementAddressCommandFunction()
        {
            PasteDevicesWithIncrementAddress(_copyDevices);
        }

        void CopyPasteDevicesWithIncrementAddressCommandFunction()
        {
            CopyDevices((IList)CopyPasteDevicesWithIncrementAddressCommand.sender);
            PasteDevicesWithIncrementAddressCommandFunction();
        }
        #endregion

        /// <summary>
        /// Re-evaluates CanExecute for the menu commands, so Add and the copy items disable at
        /// DeviceMax and Remove disables at zero devices.
        /// </summary>
        public void UpdateDeviceContextMenu()
        {
            AddDeviceDefault.RaiseCanExecuteChanged();
            RemoveDevicesCommand.RaiseCanExecuteChanged();
            CopyPasteDevicesCommand.RaiseCanExecuteChanged();
            CopyPasteDevicesWithIncrementAddressCommand.RaiseCanExecuteChanged();
        }

        public void UpdateParametersAdressing()
        {
            // Nothing is updated when the view model or its addressing view is null.
            _enkmViewModel?.ChannelsAdressing?.UpdateParameters();
        }

        public void UpdateGroupList()
        {
            foreach (var device in ListDevices)
            {
                device.UpdateGroups();
            }

        }

        public EnkmV2DevicesSettings(EnkmV2ViewModel encsViewModel)
        {
            _enkmViewModel = encsViewModel;
            ListDevices = new ObservableCollection<EnkmV2Device>();
            // The default Add creates a base EnkmV2Device, not one of the typed devices.
            AddDeviceDefault = new DelegateCommand(a => AddNewDevice(new EnkmV2Device(_enkmViewModel)), p => CanAddDevice());
            RemoveDevicesCommand = new DelegateCommand(a => RemoveDevicesCommandFunction(), p => CanRemoveDevices());
            CancelRemoveDevicesCommand = new DelegateCommand(a => CancelRemoveDevicesCommandFunction(), p => CanCancelRemoveDevices());
            CopyPasteDevicesCommand = new DelegateCommand(a => CopyPasteDevicesCommandFunction(), p => CanAddDevice());
            CopyPasteDevicesWithIncrementAddressCommand = new DelegateCommand(a => CopyPasteDevicesWithIncrementAddressCommandFunction(), p => CanAddDevice());
            CopyDevicesCommand = new DelegateCommand(a => CopyDevicesCommandFunction(), p => CanAddDevice());
            PasteDevicesCommand = new DelegateCommand(a => PasteDevicesCommandFunction(), p => CanAddDevice());

            var newDeviceItem = new ContextMenuItem(Localization.Add, AddDeviceDefault);
            
            var devices = EnkmV2Features.GetListPoolingDevices(_enkmViewModel);
            foreach (var device in devices)
            {
                // Each lambda captures its own descriptor from the loop, so each sub-item creates
                // that descriptor's type.
                DelegateCommand dc = new DelegateCommand(a => AddNewDevice(EnkmV2Features.CreateDevice(device.Type, _enkmViewModel)), p => CanAddDevice());
                newDeviceItem.Items.Add(new ContextMenuItem(device.Description, dc));
            }

            DevicesContextMenuItems = new ObservableCollection<ContextMenuItem>();
            DevicesContextMenuItems.Add(newDeviceItem);
            DevicesContextMenuItems.Add(new ContextMenuItem(Localization.Copy, CopyPasteDevicesCommand));
            DevicesContextMenuItems.Add(new ContextMenuItem(Localization.CopyWithIncrementingAddresses, CopyPasteDevicesWithIncrementAddressCommand));
            DevicesContextMenuItems.Add(new ContextMenuItem(Localization.Remove, RemoveDevicesCommand));
        }

        /// <summary>
        /// Forwards a version change to each device; the base device does nothing with it.
        /// </summary>
        public void UpdateVersion()
        {
            foreach (var device in ListDevices)
            {
                device.UpdateVersion();
            }
        }
    }
}
