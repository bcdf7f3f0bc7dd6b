/*
 * Keeps the list of main devices and the list of backup devices, together with the commands that
 * add, copy and remove entries. The limit from Encs3mConstants.max_support_device counts both
 * lists together. Removal sets a device's Ts, Ti and Tu counts to zero while it is still in
 * ListDevices, so its setters delete its rows from the addressing table at its position before the
 * device is taken out. Each command that changes a list raises CanExecuteChanged on its sibling
 * commands, so the menus check their limits again.
 */
using PeldeZa.Devices.Encs.Encs3m.Model;
using PeldeZa.Extensions;
using PeldeZa.Properties;
using EnsCommon;
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Linq;

namespace PeldeZa.Devices.Encs.Encs3m.ViewModel
{
    public class Devices : NotifyPropertyChanged
    {

        private Encs3mViewModel _encsViewModel;

        private ObservableCollection<Device> _listDevices;
        public ObservableCollection<Device> ListDevices
        {
            get
            {
                return _listDevices;
            }
            set
            {
                _listDevices = value;
                OnPropertyChanged("ListDevices");
            }
        }


        private ObservableCollection<Device> _listReserveDevices;
        public ObservableCollection<Device> ListReserveDevices
        {
            get
            {
                return _listReserveDevices;
            }
            set
            {
                _listReserveDevices = value;
                OnPropertyChanged("ListReserveDevices");
            }
        }

        public ObservableCollection<ContextMenuItem> DevicesContextMenuItems { get; set; }
        public ObservableCollection<ContextMenuItem> ReserveDevicesContextMenuItems { get; set; }

        public DelegateCommand AddDevice { get; set; }
        private bool CanAddDevice()
        {
            return ListDevices.Count + ListReserveDevices.Count < Encs3mConstants.max_support_device(_encsViewModel.SettingsVersion);
        }
        private void AddNewDevice()
        {

            Device device = new Device(_encsViewModel);
            if (ListDevices.Count > 0)
            {
                // The new address is one above the highest address in use: with 2, 5 and 3 in use
                // it gets 6, and the first device goes from the default 1 to 2. Incrementing 65535
                // wraps to 0, which the setter turns into 1.
                device.address_device = ListDevices.Select((d) => d.address_device).Max();
            }
            device.address_device++;

            ListDevices.Add(device);

            // Every device raises Name and renames rows, since names derive from positions in the
            // list.
            foreach (Device d in ListDevices)
            {
                d.RefreshName();
            }
            AddDevice.RaiseCanExecuteChanged();
            RemoveDevice.RaiseCanExecuteChanged();
            CopyDevice.RaiseCanExecuteChanged();
        }

        public DelegateCommand AddReserveDevice { get; set; }
        private bool CanAddReserveDevice()
        {
            if (ListDevices.Count + ListReserveDevices.Count >= Encs3mConstants.max_support_device(_encsViewModel.SettingsVersion)) return false;
            // A backup needs a main device, because a reserving device with no stored target falls
            // back to the first entry of ListDevices.
            if (ListDevices.Count <= 0) return false;
            return true;
        }
        private void AddNewReserveDevice()
        {

            Device device = new Device(_encsViewModel);
            device.IsReserving = true;

            // Backups go only into ListReserveDevices, so their deviceIndex is 0 and their counts
            // are left out of the main devices' budgets.
            ListReserveDevices.Add(device);

            AddReserveDevice.RaiseCanExecuteChanged();
            RemoveReserveDevice.RaiseCanExecuteChanged();
        }


        public DelegateCommand RemoveDevice { get; set; }
        private bool CanRemoveCurrentDevice()
        {
            return ListDevices.Count > 1;
        }
        private void RemoveCurrentDevice()
        {
            // The selected items arrive as an IList in the command's sender; a copy is taken so
            // the loop runs over a fixed list.
            IList devices = (IList)RemoveDevice.sender;
            if (devices is null)
            {
                return;
            }
            var selected = devices.Cast<Device>().ToList();


            foreach (Device device in selected)
            {
                var ind = ListDevices.IndexOf(device);
                // A selected item missing from ListDevices ends the whole loop, so any later
                // selected devices stay in the list.
                if (ind < 0)
                {
                    break;
                }

                device.num_TC = 0;
                device.num_TI = 0;
                device.num_TU = 0;


                // Backups whose ReserveDevice is this device are dropped with it. When this is the
                // first device, that includes backups with no stored target, since their getter
                // falls back to it. Their counts are zeroed through the setters before they leave
                // the list.
                var reserveDevices = ListReserveDevices.Where((d) => d.ReserveDevice == device).ToList();
                foreach (Device d in reserveDevices)
                {
                    d.num_TC = 0;
                    d.num_TI = 0;
                    d.num_TU = 0;
                    ListReserveDevices.Remove(d);
                }
                ListDevices.RemoveAt(ind);

                foreach (Device d in ListDevices)
                {
                    d.RefreshName();
                }
                AddDevice.RaiseCanExecuteChanged();
                RemoveDevice.RaiseCanExecuteChanged();
                CopyDevice.RaiseCanExecuteChanged();
            }



        }

        public DelegateCommand RemoveReserveDevice { get; set; }
        private bool CanRemoveCurrentReserveDevice()
        {
            // Backup devices are optional, so any of them can be removed.
            return ListReserveDevices.Count > 0;
        }
        private void RemoveCurrentReserveDevice()
        {
            IList devices = (IList)RemoveReserveDevice.sender;
            if (devices is null)
            {
                return;
            }
            var selected = devices.Cast<Device>().ToList();

            foreach (Device device in selected)
            {
                var ind = ListReserveDevices.IndexOf(device);

                if (ind < 0)
                {
                    break;
                }

                // Zeroed through the setters before removal, so RefreshParameters runs for each
                // type.
                device.num_TC = 0;
                device.num_TI = 0;
                device.num_TU = 0;

                ListReserveDevices.RemoveAt(ind);
                AddReserveDevice.RaiseCanExecuteChanged();
                RemoveReserveDevice.RaiseCanExecuteChanged();
            }

        }


        public DelegateCommand CopyDevice { get; set; }
        private bool CanCopyCurrentDevice()
        {
            // Like adding, this limit counts both main and backup devices.
            return ListDevices.Count + ListReserveDevices.Count < Encs3mConstants.max_support_device(_encsViewModel.SettingsVersion);
        }
        private void CopyCurrentDevice()
        {

            IList devices = (IList)CopyDevice.sender;
            if (devices is null)
            {
                return;
            }
            var selected = devices.Cast<Device>().ToList();


            foreach (Device device in selected)
            {
                var ind = ListDevices.IndexOf(device);
                if (ind < 0)
                {
                    break;
                }

                Device newDevice = new Device(_encsViewModel);
                if (ListDevices.Count > 0)
                {
                    // The new address is one above the highest address among devices on the same
                    // port; the source device is itself on that port, so the set is never empty.
                    // With addresses 4 and 7 on the source's port, the copy gets 8.
                    newDevice.address_device = ListDevices.Where(d => d.Port == device.Port).Select((d) => d.address_device).Max();
                }
                newDevice.address_device++;

                // The device is added before Copy, so the count setters inside Copy find it in
                // ListDevices and place its rows after those of every earlier device.
                ListDevices.Add(newDevice);

                newDevice.Copy(device);

                AddDevice.RaiseCanExecuteChanged();
                RemoveDevice.RaiseCanExecuteChanged();
                CopyDevice.RaiseCanExecuteChanged();
            }

        }

        public Devices(Encs3mViewModel encsViewModel)
        {

            _encsViewModel = encsViewModel;

            _listDevices = new ObservableCollection<Device>();
            _listReserveDevices = new ObservableCollection<Device>();

            // Each command pairs an action with its can-execute check; the context menus list Add,
            // Copy and Remove in that order.
            AddDevice = new DelegateCommand((a) => AddNewDevice(), (p) => CanAddDevice());
            RemoveDevice = new DelegateCommand((a) => RemoveCurrentDevice(), (p) => CanRemoveCurrentDevice());
            CopyDevice = new DelegateCommand((a) => CopyCurrentDevice(), (p) => CanCopyCurrentDevice());

            DevicesContextMenuItems = new ObservableCollection<ContextMenuItem>();
            DevicesContextMenuItems.Add(new ContextMenuItem(Localization.Add, AddDevice));
            DevicesContextMenuItems.Add(new ContextMenuItem(Localization.Copy, CopyDevice));
            DevicesContextMenuItems.Add(new ContextMenuItem(Localization.Remove, RemoveDevice));


            AddReserveDevice = new DelegateCommand((a) => AddNewReserveDevice(), (p) => CanAddReserveDevice());
            RemoveReserveDevice = new DelegateCommand((a) => RemoveCurrentReserveDevice(), (p) => CanRemoveCurrentReserveDevice());

            ReserveDevicesContextMenuItems = new ObservableCollection<ContextMenuItem>();
            ReserveDevicesContextMenuItems.Add(new ContextMenuItem(Localization.Add, AddReserveDevice));
            ReserveDevicesContextMenuItems.Add(new ContextMenuItem(Localization.Remove, RemoveReserveDevice));
        }
    }
}
