/*
 * Keeps the main and reserve device lists for an Encs3mViewModel and exposes the commands and
 * context menus that add, copy and remove devices. The add and copy checks compare both lists
 * together against Encs3mConstants.max_support_device for the model's Version, and each action
 * re-raises CanExecuteChanged so the menu items follow the list sizes. Remove and copy act on the
 * selection the command carries in its sender property, read as an IList of EncsDevice. A removed
 * device's counts are zeroed before it leaves its list, so its entries in the shared
 * parameter-address list are deleted first.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using PeldeZa.Properties;
using PeldeZa.Devices.Encs.Encs3m.Model;
using PeldeZa.Extensions;
using System.Collections.Generic;

namespace PeldeZa.Devices.Encs.Encs3m.ViewModel
{
    public class EncsDevices:NotifyPropertyChanged
    {
        #region Events
        #endregion
        #region PrivateVariableDeclaration
        /// <summary>
        /// Var to waorking with model
        /// </summary>
        private Encs3mViewModel _encsViewModel;

        /// <summary>
        /// Main devices; their order fixes each device's IED number and where its parameter entries
        /// sit.
        /// </summary>
        ObservableCollection<EncsDevice> _listDevices;
        /// <summary>
        /// Reserve devices, counted with the main ones against the device limit but not numbered by
        /// position.
        /// </summary>
        ObservableCollection<EncsDevice> _listReserveDevices;
        #endregion
        #region PropertyDeclaration

        public ObservableCollection<EncsDevice> ListDevices
        {
            get { return _listDevices; }
            set { _listDevices = value; OnPropertyChanged("ListDevices"); }
        }
        public ObservableCollection<EncsDevice> ListReserveDevices
        {
            get { return _listReserveDevices; }
            set { _listReserveDevices = value; OnPropertyChanged("ListReserveDevices");}
        }

        public ObservableCollection<ContextMenuItem> DevicesContextMenuItems { get; set; }
        public ObservableCollection<ContextMenuItem> ReserveDevicesContextMenuItems { get; set; }
        #endregion

        #region Commands
        public DelegateCommand AddDevice { get; set; }
        bool CanAddDevice()
        {
            if (ListDevices.Count + ListReserveDevices.Count >= Encs3mConstants.max_support_device(_encsViewModel.Version)) return false;
            return true;
        }
        /// <summary>
        /// The new address is one more than the largest in the list, so 3 and 7 give 8; with an
        /// empty list the default 1 is incremented and the first device gets 2. Every device is
        /// renamed afterwards because names follow list position.
        /// </summary>
        void AddNewDevice()
        {
            EncsDevice device = new EncsDevice(this._encsViewModel);
            if (ListDevices.Count > 0)
            {
                device.address_device = ListDevices.Select(d => d.address_device).Max();
            }
            device.address_device++;
            ListDevices.Add(device);
            foreach (EncsDevice d in ListDevices)
            {
                d.RefreshName();
            }
            AddDevice.RaiseCanExecuteChanged();
            RemoveDevice.RaiseCanExecuteChanged();
            CopyDevice.RaiseCanExecuteChanged();
        }
        public DelegateCommand AddReserveDevice { get; set; }
        bool CanAddReserveDevice()
        {
            // A reserve also needs at least one main device, which ReserveDevice falls back to.
            if (ListDevices.Count + ListReserveDevices.Count >= Encs3mConstants.max_support_device(_encsViewModel.Version) || ListDevices.Count <= 0) return false;
            return true;
        }
        void AddNewReserveDevice()
        {
            // Marked reserving so ReserveDevice falls back to the first main device until a target
            // is set; it is not added to ListDevices, so its Name reads IED0.
            EncsDevice reserve_device = new EncsDevice(this._encsViewModel);
            reserve_device.IsReserving = true;
            ListReserveDevices.Add(reserve_device);
            AddReserveDevice.RaiseCanExecuteChanged();
            RemoveReserveDevice.RaiseCanExecuteChanged();
        }

        public DelegateCommand RemoveDevice { get; set; }
        bool CanRemoveCurrentDevice()
        {
            // Disabled while one main device or fewer is left.
            if (ListDevices.Count <= 1) return false;
            return true;
        }
        void RemoveCurrentDevice()
        {
            // A null selection does nothing, and a selected device missing from ListDevices ends
            // the whole loop, leaving later selections in place.
            System.Collections.IList items = (System.Collections.IList)this.RemoveDevice.sender;
            if (items == null) return;
            List<EncsDevice> selectedItems = items.Cast<EncsDevice>().ToList();
            foreach(var device in selectedItems)
            {
                int index = ListDevices.IndexOf(device);
                if (index < 0) return;
                // Zeroing the counts deletes this device's parameter entries; RefreshParameters
                // locates them through ListDevices, so this must happen before RemoveAt.
                device.num_TC = 0;
                device.num_TI = 0;
                device.num_TU = 0;

                // Also matches reserves with no explicit target, whose ReserveDevice falls back to
                // the first main device; each match is zeroed and dropped along with it.
                List<EncsDevice> reserve_device = ListReserveDevices.Where(d=>d.ReserveDevice==device).ToList();
                foreach(var reserve in reserve_device)
                {
                    reserve.num_TC = 0;
                    reserve.num_TI = 0;
                    reserve.num_TU = 0;
                    ListReserveDevices.Remove(reserve);
                }
                ListDevices.RemoveAt(index);
                // Later devices move up one place, so their names and all parameter names are
                // refreshed.
                foreach (EncsDevice d in ListDevices)
                {
                    d.RefreshName();
                }
                AddDevice.RaiseCanExecuteChanged();
                RemoveDevice.RaiseCanExecuteChanged();
                CopyDevice.RaiseCanExecuteChanged();
            }
            
        }
        public DelegateCommand RemoveReserveDevice { get; set; }
        bool CanRemoveCurrentReserveDevice()
        {
            // The remove command is disabled once no reserve device is left.
            if (ListReserveDevices.Count <= 0) return false;
            return true;
        }
        void RemoveCurrentReserveDevice()
        {
            System.Collections.IList items = (System.Collections.IList)this.RemoveReserveDevice.sender;
            if (items == null) return;
            List<EncsDevice> selectedItems = items.Cast<EncsDevice>().ToList();
            foreach( var device in selectedItems)
            {
                int index = ListReserveDevices.IndexOf(device);
                if (index < 0) return;
                // Zeroed before removal so its parameter entries are taken out first.
                device.num_TC = 0;
                device.num_TI = 0;
                device.num_TU = 0;
                ListReserveDevices.RemoveAt(index);
                AddReserveDevice.RaiseCanExecuteChanged();
                RemoveReserveDevice.RaiseCanExecuteChanged();
            }
           
        }
        public DelegateCommand CopyDevice { get; set; }
        bool CanCopyCurrentDevice()
        {
            // Main and reserve devices together count against the limit here.
            if (ListDevices.Count + ListReserveDevices.Count >= Encs3mConstants.max_support_device(_encsViewModel.Version)) return false;
            return true;
        }
        void CopyCurrentDevice()
        {
            System.Collections.IList items = (System.Collections.IList)this.CopyDevice.sender;
            if (items == null) return;
            List<EncsDevice> selectedItems = items.Cast<EncsDevice>().ToList();
            foreach(var device in selectedItems)
            {
                int index = ListDevices.IndexOf(device);
                if (index < 0) return;
                EncsDevice copy_device = new EncsDevice(this._encsViewModel);
                if (ListDevices.Count > 0)
                {
                    // One more than the largest address among devices on the source's Port; the
                    // source is itself in that set, so Max always has a value. Addresses 4 and 9
                    // on that port give 10.
                    copy_device.address_device = ListDevices.Where(d => d.Port == device.Port).Select(d => d.address_device).Max();
                }
                copy_device.address_device++;
                // Added before Copy so the counts Copy sets run RefreshParameters with the copy
                // already in ListDevices; being last, its entries go at the end of each type
                // block. Copy leaves address_device alone, so the computed address stays.
                ListDevices.Add(copy_device);
                copy_device.Copy(device);
                AddDevice.RaiseCanExecuteChanged();
                RemoveDevice.RaiseCanExecuteChanged();
                CopyDevice.RaiseCanExecuteChanged();
            }
           
        }
        #endregion
        #region ConstructorDeclaration
        /// <summary>
        /// The lists are created before the commands whose checks read them; the menus hold Add,
        /// Copy, Remove for main devices and Add, Remove for reserves, in that order.
        /// </summary>
        public EncsDevices(Encs3mViewModel encsViewModel)
        {
            _encsViewModel = encsViewModel;
            _listDevices = new ObservableCollection<EncsDevice>();
            _listReserveDevices = new ObservableCollection<EncsDevice>();
            #region AddCommands Declaration
            AddDevice = new DelegateCommand((a) => AddNewDevice(), (p) => CanAddDevice());
            RemoveDevice = new DelegateCommand((a) => RemoveCurrentDevice(), (p) => CanRemoveCurrentDevice());
            CopyDevice = new DelegateCommand((a) => CopyCurrentDevice(), (p) => CanCopyCurrentDevice());

            
            DevicesContextMenuItems = new ObservableCollection<ContextMenuItem>();
            DevicesContextMenuItems.Add(new ContextMenuItem(Localization.Add, AddDevice));
            DevicesContextMenuItems.Add(new ContextMenuItem(Localization.Copy, CopyDevice));
            DevicesContextMenuItems.Add(new ContextMenuItem(Localization.Remove, RemoveDevice));
            #endregion
            AddReserveDevice=new DelegateCommand((a) => AddNewReserveDevice(), (p) => CanAddReserveDevice());
            RemoveReserveDevice = new DelegateCommand((a) => RemoveCurrentReserveDevice(), (p) => CanRemoveCurrentReserveDevice());
            ReserveDevicesContextMenuItems = new ObservableCollection<ContextMenuItem>();
            ReserveDevicesContextMenuItems.Add(new ContextMenuItem(Localization.Add, AddReserveDevice));
            ReserveDevicesContextMenuItems.Add(new ContextMenuItem(Localization.Remove, RemoveReserveDevice));

        }
        #endregion
    }
}
