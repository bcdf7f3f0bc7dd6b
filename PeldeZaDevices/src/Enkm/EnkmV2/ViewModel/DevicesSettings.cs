/*
 * Owns the list of polled devices and the commands that add, remove, restore, copy and paste them,
 * with the list capped at 32 entries. Commands that act on a selection read it from their sender
 * property as an IList, and SortSelectDevice puts it in list order. Removed devices are kept in
 * _removeDevices so CancelRemoveDevicesCommand can append them again. Copy only records references
 * in _copyDevices; paste later creates new devices of the same type and copies settings from them.
 * The add, remove, restore and paste paths end by refreshing parameter addressing and the
 * CanExecute state of the context-menu commands.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Forms;
using EnsCommon;

namespace PeldeZa.Devices.Enkm.EnkmV2.ViewModel
{
    #region Settings

    public class DevicesSettings : NotifyPropertyChanged
    {
        /// <summary>
        /// The cap is checked by CanAddDevice (which also gates every copy and paste command), by
        /// CheckPasteDevice and PasteDevice, and by the restore loop.
        /// </summary>
        private const byte MaxPollIeds = 32;

        public ObservableCollection<Device> ListDevices { get; set; }
        public ObservableCollection<ContextMenuItem> DevicesContextMenuItems { get; set; }

        private readonly EnkmV2ViewModel _enkmViewModel;

        public DelegateCommand AddDeviceDefault { get; set; }
        private bool CanAddDevice()
        {
            return ListDevices.Count < MaxPollIeds;
        }
        /// <summary>
        /// The new address is the highest address in the list plus one, counted across all ports.
        /// For example, addresses 3 and 7 give 8. On an empty list, the address the device already
        /// holds is incremented.
        /// </summary>
        private void AddNewDevice(Device device)
        {
            if (ListDevices.Count > 0)
            {
                device.DeviceAddress = ListDevices.Select(d => d.DeviceAddress).Max();
            }
            device.DeviceAddress++;
            ListDevices.Add(device);

            // Every device's name is refreshed after the list changes, not just the new one's.
            foreach (Device d in ListDevices)
            {
                d.RefreshName();
            }
            UpdateParametersAdressing();
            UpdateDeviceContextMenu();
        }

        public DelegateCommand RemoveDevicesCommand { get; set; }
        private bool CanRemoveDevices()
        {
            return ListDevices.Count >= 1;
        }

        /// <summary>
        /// The last confirmed removal batch, used by the restore command. It is set to null when
        /// the confirmation is cancelled and after a restore.
        /// </summary>
        private List<Device> _removeDevices;
        private void RemoveDevicesCommandFunction()
        {
            System.Collections.IList list = (System.Collections.IList)RemoveDevicesCommand.sender;
            if (list == null)
            {
                return;
            }
            // Cleared before the dialog, so a cancelled confirmation also discards the previous
            // restore batch.
            _removeDevices = null;

            var result = MessageBox.Show(string.Format(PeldeZa.Properties.Localization.RemoveIedsConfirmation), string.Format(PeldeZa.Properties.Localization.Warning), MessageBoxButtons.OKCancel);
            if (result != DialogResult.OK)
                return;

            // Removal follows list order, so a later restore appends the devices in the same
            // relative order they had.
            _removeDevices = SortSelectDevice(list.Cast<Device>().ToList());
            foreach (Device d in _removeDevices)
            {
                // A device with a negative index ends the command here. Devices already removed
                // stay out, and names and menus are not refreshed.
                if (d.DeviceIndex < 0)
                    return;
                ListDevices.Remove(d);
            }
            foreach (Device d in ListDevices)
            {
                d.RefreshName();
            }
            UpdateParametersAdressing();
            UpdateDeviceContextMenu();
        }

        /// <summary>
        /// Keeps only devices present in ListDevices, in ListDevices order. For example, selection
        /// [C,A] against list [A,B,C] gives [A,C].
        /// </summary>
        private List<Device> SortSelectDevice(List<Device> Devices)
        {
            return ListDevices.Where(d => Devices.Contains(d)).ToList();
        }

        public DelegateCommand CancelRemoveDevicesCommand { get; set; }
        private bool CanCancelRemoveDevices()
        {
            return _removeDevices?.Count >= 0;
        }

        /// <summary>
        /// Restored devices go to the end of the list, not back to their old positions, and get
        /// UpdateName rather than RefreshName. Once the cap is hit, the remaining devices are
        /// dropped because the batch is cleared afterwards.
        /// </summary>
        private void CancelRemoveDevicesCommandFunction()
        {
            foreach (Device d in _removeDevices)
            {
                if (ListDevices.Count >= MaxPollIeds)
                    break;
                ListDevices.Add(d);
                d.UpdateName();
            }
            _removeDevices = null;
            UpdateParametersAdressing();
            UpdateDeviceContextMenu();
        }

        public DelegateCommand CopyDevicesCommand { get; set; }
        /// <summary>
        /// A null selection leaves the previous copy buffer unchanged. Only references are stored,
        /// so a later paste copies the devices' state at paste time.
        /// </summary>
        private void CopyDevices(System.Collections.IList Devices)
        {
            if (Devices == null)
                return;
            _copyDevices = SortSelectDevice(Devices.Cast<Device>().ToList());
        }
        private void CopyDevicesCommandFunction()
        {
            CopyDevices((System.Collections.IList)CopyDevicesCommand.sender);
        }

        public DelegateCommand PasteDevicesCommand { get; set; }
        private void GetDescriptionAndIndexDevice(Device device, out string name, out int index)
        {
            name = string.Empty;
            index = 0;
        }

        /// <summary>
        /// When the list is full, a warning naming the limit is shown and false is returned, which
        /// stops the calling paste loop.
        /// </summary>
        private bool CheckPasteDevice(Device device)
        {
            if (ListDevices.Count < MaxPollIeds)
            {
                return true;
            }
            else
            {
                MessageBox.Show($"{PeldeZa.Properties.Localization.MaxPollIedsAttention} - {MaxPollIeds}", PeldeZa.Properties.Localization.Attention);
                return false;
            }
        }

        /// <summary>
        /// Returns null when the list is full or the source has a negative index. Otherwise it
        /// creates a device of the source's type, adds it to the list, and only then copies the
        /// source's settings into it.
        /// </summary>
        private Device PasteDevice(Device device)
        {
            if (ListDevices.Count >= MaxPollIeds)
                return null;
            if (device.DeviceIndex < 0)
                return null;
            Device newDevice = EnkmV2Features.CreateDevice(device.Type, _enkmViewModel);
            ListDevices.Add(newDevice);
            newDevice.Copy(device);

            return newDevice;
        }

        /// <summary>
        /// The loop stops at the first device that would exceed the cap, after a single warning.
        /// </summary>
        private void PasteDevices(List<Device> devices)
        {
            if (devices == null)
                return;
            foreach (Device d in devices)
            {
                if (!CheckPasteDevice(d))
                    break;
                PasteDevice(d);
            }
            UpdateDeviceContextMenu();
            UpdateParametersAdressing();
        }
        private void PasteDevicesCommandFunction()
        {
            PasteDevices(_copyDevices);
        }

        public DelegateCommand CopyPasteDevicesCommand { get; set; }
        private void CopyPasteDevicesCommandFunction()
        {
            CopyDevices((System.Collections.IList)CopyPasteDevicesCommand.sender);
            PasteDevicesCommandFunction();
        }

        public DelegateCommand CopyPasteDevicesWithIncrementAddressCommand { get; set; }
        /// <summary>
        /// The pasted device is already in the list, so its own copied address is part of the max.
        /// For example, if port addresses are 1, 2 and 5 and device 2 is pasted, the list holds 1,
        /// 2, 5 and 2, so the copy gets 6.
        /// </summary>
        private void PasteDeviceWithIncrementAddress(Device device)
        {
            Device newDevice = PasteDevice(device);
            if (newDevice == null)
                return;

            if (ListDevices.Count > 0)
            {
                List<ushort> deviceAddressList = ListDevices.Where(d => d.Port == newDevice.Port).Select(d => d.DeviceAddress).ToList();

                newDevice.DeviceAddress = (ushort)(deviceAddressList.Count > 0 ? deviceAddressList.Max() : 0);
                newDevice.DeviceAddress++;
            }
        }

        private void PasteDevicesWithIncrementAddress(List<Device> devices)
        {
            if (devices == null)
                return;
            foreach (Device d in devices)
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

        private void CopyPasteDevicesWithIncrementAddressCommandFunction()
        {
            CopyDevices((System.Collections.IList)CopyPasteDevicesWithIncrementAddressCommand.sender);
            PasteDevicesWithIncrementAddressCommandFunction();
        }

        /// <summary>
        /// Only these four commands are re-evaluated. The copy, paste and cancel-remove commands
        /// are not.
        /// </summary>
        public void UpdateDeviceContextMenu()
        {
            AddDeviceDefault.RaiseCanExecuteChanged();
            RemoveDevicesCommand.RaiseCanExecuteChanged();
            CopyPasteDevicesCommand.RaiseCanExecuteChanged();
            CopyPasteDevicesWithIncrementAddressCommand.RaiseCanExecuteChanged();
        }
        /// <summary>
        /// Null-conditional, so this does nothing while the view model or its ChannelsAdressing is
        /// absent.
        /// </summary>
        public void UpdateParametersAdressing()
        {
            _enkmViewModel?.ChannelsAdressing?.UpdateParameters();
        }

        private List<Device> _copyDevices;
        public void UpdateGroupList()
        {
            foreach (Device device in ListDevices)
            {
                device.UpdateGroups();
            }
        }

        /// <summary>
        /// Builds the commands before the menu items that reference them. Each copy and paste
        /// command is disabled at the cap through CanAddDevice.
        /// </summary>
        public DevicesSettings(EnkmV2ViewModel encsViewModel)
        {
            _enkmViewModel = encsViewModel;
            ListDevices = new ObservableCollection<Device>();

            AddDeviceDefault = new DelegateCommand((a) => { AddNewDevice(new Device(_enkmViewModel)); }, p => CanAddDevice());
            RemoveDevicesCommand = new DelegateCommand((a) => { RemoveDevicesCommandFunction(); }, p => CanRemoveDevices());
            CancelRemoveDevicesCommand = new DelegateCommand((a) => { CancelRemoveDevicesCommandFunction(); }, p => CanCancelRemoveDevices());
            CopyPasteDevicesCommand = new DelegateCommand((a) => { CopyPasteDevicesCommandFunction(); }, p => CanAddDevice());
            CopyPasteDevicesWithIncrementAddressCommand = new DelegateCommand((a) => { CopyPasteDevicesWithIncrementAddressCommandFunction(); }, p => CanAddDevice());
            CopyDevicesCommand = new DelegateCommand((a) => { CopyDevicesCommandFunction(); }, p => CanAddDevice());
            PasteDevicesCommand = new DelegateCommand((a) => { PasteDevicesCommandFunction(); }, p => CanAddDevice());

            ContextMenuItem AddDevice = new ContextMenuItem(PeldeZa.Properties.Localization.Add, AddDeviceDefault);
            List<PollingDeviceDescriptor> lpdd = EnkmV2Features.GetListPollingDevices(_enkmViewModel);
            // One submenu entry per descriptor. Each lambda captures its own per-iteration device,
            // so each entry creates its own type.
            foreach (PollingDeviceDescriptor device in lpdd)
            {
                DelegateCommand AddNewConcreteDevice = new DelegateCommand((a) => { AddNewDevice(EnkmV2Features.CreateDevice(device.Type, _enkmViewModel)); }, p => CanAddDevice());
                AddDevice.Items.Add(new ContextMenuItem(device.Description, AddNewConcreteDevice));
            }

            // Menu order is Add (with its type submenu), Copy, Copy with incrementing addresses,
            // Remove. Both copy entries copy the selection and paste it in one step.
            DevicesContextMenuItems = new ObservableCollection<ContextMenuItem>();
            DevicesContextMenuItems.Add(AddDevice);
            DevicesContextMenuItems.Add(new ContextMenuItem(PeldeZa.Properties.Localization.Copy, CopyPasteDevicesCommand));
            DevicesContextMenuItems.Add(new ContextMenuItem(PeldeZa.Properties.Localization.CopyWithIncrementingAddresses, CopyPasteDevicesWithIncrementAddressCommand));
            DevicesContextMenuItems.Add(new ContextMenuItem(PeldeZa.Properties.Localization.Remove, RemoveDevicesCommand));
        }

        /// <summary>
        /// Forwards the version change to every device in the list.
        /// </summary>
        public void UpdateVersion()
        {
            foreach (Device d in ListDevices)
            {
                d.UpdateVersion();
            }
        }
    }
    #endregion Settings
}
