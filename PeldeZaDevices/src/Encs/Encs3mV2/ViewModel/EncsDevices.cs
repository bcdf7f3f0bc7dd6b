/*
 * Keeps the configured polled devices in two observable lists, main and reserve, and provides the
 * commands and context menus that add, remove, restore, copy and paste them. The constructor
 * creates every command and builds the grouped add menu from the descriptors returned for the
 * current view model. Every command that changes a list ends by calling UpdateParametersAdressing
 * and UpdateDeviceContextMenu, so channel addressing is recomputed and command availability is
 * queried again. One device limit from Encs3mV2Constants.max_support_device applies to the sum of
 * both lists. The _removeDevices field links a removal to a later cancel, and _copyDevices links a
 * copy to a later paste.
 */
namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows.Forms;
    using PeldeZa.Devices.Encs.Encs3mV2.Model;
    using PeldeZa.Extensions;
    using PeldeZa.Properties;

    using MessageBox = System.Windows.Forms.MessageBox;

    /// <summary>
    /// Класс содержит информацию о подключаемух устройствах.
    /// </summary>
    public class EncsDevices : NotifyPropertyChanged
    {
        /// <summary>
        /// Owning view model: it supplies the Version for the device limit, it is passed to every
        /// created device, and it provides ChannelsAdressing for the addressing refresh.
        /// </summary>
        private Encs3mV2ViewModel _encsViewModel;

        /// <summary>
        /// Devices taken by the last copy, in ListDevices order; both paste commands reuse this
        /// list, and it stays until the next copy replaces it.
        /// </summary>
        private List<EncsDevice> _copyDevices;

        /// <summary>
        /// Devices taken by the last confirmed removal, kept so CancelRemoveDevicesCommandFunction
        /// can put them back; null means there is nothing to restore.
        /// </summary>
        private List<EncsDevice> _removeDevices;

        private ObservableCollection<EncsDevice> _listDevices;

        /// <summary>                                                                         
        /// Список полевых устройств
        /// </summary>
        public ObservableCollection<EncsDevice> ListDevices
        {
            get => this._listDevices;

            set
            {
                this._listDevices = value;
                this.OnPropertyChanged("ListDevices");
            }
        }

        private ObservableCollection<EncsDevice> _listReserveDevices;

        /// <summary>
        /// Список резервных устройств
        /// </summary>
        public ObservableCollection<EncsDevice> ListReserveDevices
        {
            get => this._listReserveDevices;

            set
            {
                this._listReserveDevices = value;
                this.OnPropertyChanged("ListReserveDevices");
            }
        }

        public ObservableCollection<ContextMenuItem> DevicesContextMenuItems { get; set; }

        public ObservableCollection<ContextMenuItem> ReserveDevicesContextMenuItems { get; set; }

        /// <summary>
        /// Конструктор.
        /// </summary>
        public EncsDevices(Encs3mV2ViewModel encsViewModel)
        {
            this._encsViewModel = encsViewModel;

            this._listDevices = new ObservableCollection<EncsDevice>();
            this._listReserveDevices = new ObservableCollection<EncsDevice>();
     
            // The default add command always creates an EnipDevice, whatever type is picked in the
            // submenus.
            this.AddDeviceDefault = new DelegateCommand(a => this.AddNewDevice(new EnipDevice(this._encsViewModel)), p => this.CanAddDevice());
            this.RemoveDevicesCommand = new DelegateCommand(a => this.RemoveDevicesCommandFunction(), p => this.CanRemoveDevices());
            this.CancelRemoveDevicesCommand = new DelegateCommand(a => this.CancelRemoveDevicesCommandFunction(), p => this.CanCancelRemoveDevices());
            // All four copy and paste commands use the add limit as their CanExecute test, so they
            // are disabled once the lists are full.
            this.CopyPasteDevicesCommand = new DelegateCommand(a => this.CopyPasteDevicesCommandFunction(), p => this.CanAddDevice());
            this.CopyPasteDevicesWithIncrementAddressCommand = new DelegateCommand(a => this.CopyPasteDevicesWithIncrementAddressCommandFunction(), p => this.CanAddDevice());
            this.CopyDevicesCommand = new DelegateCommand(a => this.CopyDevicesCommandFunction(), p => this.CanAddDevice());
            this.PasteDevicesCommand = new DelegateCommand(a => this.PasteDevicesCommandFunction(), p => this.CanAddDevice());

            // Создание менюшки для добавления устройств
            ContextMenuItem menuAddDevice = new ContextMenuItem(Localization.Add, this.AddDeviceDefault);
            // Each descriptor becomes one menu item whose command creates that device type through
            // Encs3mV2Features.CreateDevice.
            List<PoolingDeviceDescriptor> supportDevices = Encs3mV2Features.GetListPoolingDevices(this._encsViewModel);

            ContextMenuItem menuInternalSignalsDevices = new ContextMenuItem(Localization.EncsInternalSignals);
            ContextMenuItem menuMeterDevices = new ContextMenuItem(Localization.Meters);
            ContextMenuItem menuRPADevices = new ContextMenuItem(Localization.RelayProtectionAndAutomation);
            ContextMenuItem menuOtherDevices = new ContextMenuItem(Localization.Other);
            ContextMenuItem menuFT3ChannelDevices = new ContextMenuItem("FT3");
            ContextMenuItem menuFCH = new ContextMenuItem(Localization.Pc6806);
            ContextMenuItem menuMS = new ContextMenuItem(Localization.Ms12XX);

            foreach (PoolingDeviceDescriptor device in supportDevices)
            {
                // The lambda captures the loop variable device; since C# 5 each foreach iteration
                // has its own variable, so each item creates its own type.
                DelegateCommand curDeviceCommand = new DelegateCommand(a => this.AddNewDevice(Encs3mV2Features.CreateDevice(device.Type, this._encsViewModel)), p => this.CanAddDevice());
                if(device.Type == EncsTypePoolingDevice.SumInternal)
                {
                    menuInternalSignalsDevices.Items.Add(new ContextMenuItem(device.Description, curDeviceCommand));
                }
                else if(device.Type == EncsTypePoolingDevice.Mercury ||
                        device.Type == EncsTypePoolingDevice.Set ||
                        device.Type == EncsTypePoolingDevice.A1800 ||
                        device.Type == EncsTypePoolingDevice.GrandElectro ||
                        device.Type == EncsTypePoolingDevice.Ce6850m)
                {
                    menuMeterDevices.Items.Add(new ContextMenuItem(device.Description, curDeviceCommand));
                }
                else if(device.Type == EncsTypePoolingDevice.Sirius ||
                        device.Type == EncsTypePoolingDevice.Bzp01 ||
                        device.Type == EncsTypePoolingDevice.Bzp0203 ||
                        device.Type == EncsTypePoolingDevice.Sepam ||
                        device.Type == EncsTypePoolingDevice.Bmrz)
                {
                    menuRPADevices.Items.Add(new ContextMenuItem(device.Description, curDeviceCommand));
                }
                else if(device.Type == EncsTypePoolingDevice.AbbEkip ||
                        device.Type == EncsTypePoolingDevice.Aet)
                {
                    menuOtherDevices.Items.Add(new ContextMenuItem(device.Description, curDeviceCommand));
                }     
                else if(device.Type == EncsTypePoolingDevice.Enip ||
                        device.Type == EncsTypePoolingDevice.Enmv)
                {
                    menuFT3ChannelDevices.Items.Add(new ContextMenuItem(device.Description, curDeviceCommand));
                }
                else if(device.Type == EncsTypePoolingDevice.Ipc3 ||
                        device.Type == EncsTypePoolingDevice.Ipc17)
                {
                    menuFCH.Items.Add(new ContextMenuItem(device.Description, curDeviceCommand));
                }
                else if(device.Type == EncsTypePoolingDevice.Ms1201 ||
                        device.Type == EncsTypePoolingDevice.Ms1202 ||
                        device.Type == EncsTypePoolingDevice.Ms1210 ||
                        device.Type == EncsTypePoolingDevice.Ms1218 ||
                        device.Type == EncsTypePoolingDevice.Ms1220)
                {
                    menuMS.Items.Add(new ContextMenuItem(device.Description, curDeviceCommand));
                }
                else
                {
                    // Types that belong to none of the groups go straight into the top add menu,
                    // ahead of the group submenus that are appended after the loop.
                    menuAddDevice.Items.Add(new ContextMenuItem(device.Description, curDeviceCommand));
                }
            }

            menuAddDevice.Items.Add(menuInternalSignalsDevices);
            menuAddDevice.Items.Add(menuMeterDevices);
            menuAddDevice.Items.Add(menuRPADevices);
            menuAddDevice.Items.Add(menuOtherDevices);
            menuAddDevice.Items.Add(menuFT3ChannelDevices);
            // The Pc6806 and Ms12XX submenus are nested under FT3 rather than placed beside the
            // other groups.
            menuFT3ChannelDevices.Items.Add(menuFCH);
            menuFT3ChannelDevices.Items.Add(menuMS);

            this.DevicesContextMenuItems = new ObservableCollection<ContextMenuItem>();
            this.DevicesContextMenuItems.Add(menuAddDevice);
            // The Copy entry runs CopyPasteDevicesCommand, which copies the selection and pastes
            // it at once; CopyDevicesCommand and PasteDevicesCommand are not placed in either menu
            // built here.
            this.DevicesContextMenuItems.Add(new ContextMenuItem(Localization.Copy, this.CopyPasteDevicesCommand));
            this.DevicesContextMenuItems.Add(new ContextMenuItem(Localization.CopyWithIncrementingAddresses, this.CopyPasteDevicesWithIncrementAddressCommand));
            this.DevicesContextMenuItems.Add(new ContextMenuItem(Localization.Remove, this.RemoveDevicesCommand));

            // Резервные приборы
            this.AddReserveDevice = new DelegateCommand(a => this.AddNewReserveDevice(), p => this.CanAddReserveDevice());
            this.RemoveReserveDevice = new DelegateCommand(a => this.RemoveCurrentReserveDevice(), p => this.CanRemoveCurrentReserveDevice());
            this.ReserveDevicesContextMenuItems = new ObservableCollection<ContextMenuItem>();
            this.ReserveDevicesContextMenuItems.Add(new ContextMenuItem(Localization.Add, this.AddReserveDevice));
            this.ReserveDevicesContextMenuItems.Add(new ContextMenuItem(Localization.Remove, this.RemoveReserveDevice));
        }

        #region Методы добавления устройств
        public DelegateCommand AddDeviceDefault { get; set; }

        private bool CanAddDevice()
        {
            // Main and reserve devices share one limit that depends on the view model's Version;
            // e.g. with a limit of 32, 30 main devices plus 2 reserve devices disable adding.
            if(this.ListDevices.Count + this.ListReserveDevices.Count >= Encs3mV2Constants.max_support_device(this._encsViewModel.Version))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Appends dev with an address one above the current highest; e.g. existing addresses 3 and
        /// 7 give the new device 8. With an empty list, the device keeps its own starting address
        /// and is only incremented.
        /// </summary>
        private void AddNewDevice(EncsDevice dev)
        {
            EncsDevice newDev = dev;

            if(this.ListDevices.Count > 0)
            {
                // The list is non-empty here, so Max has at least one address and does not throw.
                newDev.DeviceAddress = this.ListDevices.Select(d => d.DeviceAddress).Max();
            }

            newDev.DeviceAddress++;
            this.ListDevices.Add(newDev);
            
            foreach(EncsDevice item in this.ListDevices)
            {
                item.RefreshName();
            }

            this.UpdateParametersAdressing();
            this.UpdateDeviceContextMenu();
        }
        #endregion

        #region Методы добавления резервных приборов
        public DelegateCommand AddReserveDevice { get; set; }

        private bool CanAddReserveDevice()
        {
            // A reserve device can be added only while at least one main device exists and the
            // combined count is under the limit.
            if(this.ListDevices.Count + this.ListReserveDevices.Count >= Encs3mV2Constants.max_support_device(this._encsViewModel.Version) || this.ListDevices.Count <= 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Creates a plain EncsDevice flagged IsReserving; no main device is linked to it here.
        /// </summary>
        private void AddNewReserveDevice()
        {
            EncsDevice newDev = new EncsDevice(this._encsViewModel);
            newDev.IsReserving = true;
            this.ListReserveDevices.Add(newDev);

            this.UpdateParametersAdressing();
            this.UpdateDeviceContextMenu();
        }
        #endregion
        #region Методы удаления устройств

        public DelegateCommand RemoveDevicesCommand { get; set; }

        private bool CanRemoveDevices()
        {
            if(this.ListDevices.Count < 1)
            {
                return false;
            }

            return true;
        }

        private void RemoveDevicesCommandFunction()
        {
            // The command's sender is cast to IList, so a sender of another type throws
            // InvalidCastException; a null sender ends the method before any dialog appears.
            IList items = (IList)this.RemoveDevicesCommand.sender;

            if(items == null)
            {
                return;
            }

            // Cleared before the dialog, so declining the confirmation leaves nothing for cancel
            // to restore.
            this._removeDevices = null;

            DialogResult dialogResult = MessageBox.Show($"{Localization.RemoveIedsConfirmation}", $"{Localization.Warning}", MessageBoxButtons.OKCancel);

            if(dialogResult != DialogResult.OK)
            {
                return;
            }

            // SortSelectDevice drops selected items that are not in ListDevices and orders the
            // rest as they appear in the list.
            this._removeDevices = this.SortSelectDevice(items.Cast<EncsDevice>().ToList());

            foreach(EncsDevice device in this._removeDevices)
            {
                // A negative DeviceIndex ends the whole method, so later devices stay in the list
                // and names and addressing are not refreshed.
                if(device.DeviceIndex < 0)
                {
                    return;
                }

                // Сначала удалить параллельные приборы
                List<EncsDevice> reserveList = this.ListReserveDevices.Where(d => d.ReserveDevice == device).ToList();

                foreach(EncsDevice reserve in reserveList)
                {
                    this.ListReserveDevices.Remove(reserve);
                }
                // Удалить сам прибор
                this.ListDevices.Remove(device);
            }

            foreach(EncsDevice item in this.ListDevices)
            {
                item.RefreshName();
            }

            this.UpdateParametersAdressing();
            this.UpdateDeviceContextMenu();
        }
        #endregion
        #region Методы удаления резервных приборов
        public DelegateCommand RemoveReserveDevice { get; set; }

        private bool CanRemoveCurrentReserveDevice()
        {
            if(this.ListReserveDevices.Count < 1)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns the list items that are also in Devices, in list order; the cost grows with the
        /// product of both counts.
        /// </summary>
        private List<EncsDevice> SortSelectDevice(List<EncsDevice> Devices)
        {
            return this.ListDevices.Where(d => Devices.Contains(d)).ToList();
        }

        private List<EncsDevice> SortSelectReserveDevice(List<EncsDevice> Devices)
        {
            return this.ListReserveDevices.Where(d => Devices.Contains(d)).ToList();
        }

        private void RemoveCurrentReserveDevice()
        {
            IList items = (IList)this.RemoveReserveDevice.sender;

            if(items == null)
            {
                return;
            }

            // _removeDevices is shared with main-device removal. Whatever this method leaves here
            // is what CancelRemoveDevicesCommandFunction later restores.
            this._removeDevices = null;

            DialogResult dialogResult = MessageBox.Show($"{Localization.RemoveIedsConfirmation}", $"{Localization.Warning}", MessageBoxButtons.OKCancel);

            if(dialogResult != DialogResult.OK)
            {
                return;
            }

            this._removeDevices = this.SortSelectReserveDevice(items.Cast<EncsDevice>().ToList());

            foreach(EncsDevice device in this._removeDevices)
            {
                // Removal is by index, and addressing and the menu commands are refreshed after
                // each single removal rather than once at the end.
                int currentIndex = this.ListReserveDevices.IndexOf(device);

                if(currentIndex < 0)
                {
                    return;
                }

                // The TS, TI and TU counts are zeroed before removal, so a reserve device restored
                // by cancel comes back with these counts still at zero.
                device.NumTs = 0;
                device.NumTi = 0;
                device.NumTu = 0;

                this.ListReserveDevices.RemoveAt(currentIndex);
                this.UpdateParametersAdressing();
                this.UpdateDeviceContextMenu();
            }            
        }
        #endregion
        #region Методы отмены удаления устройств
        public DelegateCommand CancelRemoveDevicesCommand { get; set; }

        private bool CanCancelRemoveDevices()
        {
            // Because of the null-conditional, the test is true for any non-null list, including
            // an empty one, and false only when _removeDevices is null.
            if(this._removeDevices?.Count >= 0)
            {
                return true;
            }

            return false;
        }

        private void CancelRemoveDevicesCommandFunction()
        {
            // Restored devices are appended at the end of their list, not put back at their old
            // positions. Reserve devices go back to the reserve list, and the limit checked here
            // ignores reserve devices.
            foreach(EncsDevice device in this._removeDevices)
            {
                if(this.ListDevices.Count >= Encs3mV2Constants.max_support_device(this._encsViewModel.Version))
                {
                    break;
                }

                if(device.IsReserving)
                {
                    this.ListReserveDevices.Add(device);
                }
                else
                {
                    this.ListDevices.Add(device);
                }
                // Restored devices call UpdateName, while the add and remove paths call
                // RefreshName.
                device.UpdateName();
            }

            // Set to null afterwards, so the cancel command is disabled until the next confirmed
            // removal.
            this._removeDevices = null;

            this.UpdateParametersAdressing();
            this.UpdateDeviceContextMenu();
        }
        #endregion

        #region Методы копирования и вставки устройств        
        public DelegateCommand CopyPasteDevicesCommand { get; set; }

        public DelegateCommand CopyDevicesCommand { get; set; }

        /// <summary>
        /// Stores the selection for a later paste; a null list leaves the previous copy untouched.
        /// </summary>
        private void CopyDevices(IList devices)
        {
            if(devices == null)
            {
                return;
            }

            this._copyDevices = this.SortSelectDevice(devices.Cast<EncsDevice>().ToList());
        }

        private void CopyDevicesCommandFunction()
        {           
            this.CopyDevices((IList)this.CopyDevicesCommand.sender);
        }

        public DelegateCommand PasteDevicesCommand { get; set; }

        /// <summary>
        /// Splits a description such as Meter(3) into the base name Meter and the index 3. With
        /// several parentheses, the name joins the parts before the last '(' with only the '('
        /// removed, e.g. A(b)(4) gives Ab) and 4. With no '(' the whole description is the name and
        /// the index is 0.
        /// </summary>
        private void GetDescriptionAndIndexDevice(EncsDevice device, out string name, out int index)
        {
            name = string.Empty;
            index = 0;

            string str = string.Empty;

            string[] strTemp = device.Description.Split('(');

            if(strTemp.Length > 1)
            {
                str = strTemp.Last().Split(')')[0];

                for(int i = 0; i < strTemp.Length - 1; i++)
                {
                    name += strTemp[i];
                }

                // TryParse sets index to 0 on failure, so a non-numeric suffix such as Meter(x)
                // gives the whole description as the name and index 0.
                name = int.TryParse(str, out index) ? name : device.Description;

                return;
            }

            name = device.Description;
            return;
        }

        /// <summary>
        /// Gives the copy the base name plus an index one above the highest index among main
        /// devices with the same base name; e.g. with Meter and Meter(2) present, copying Meter
        /// yields Meter(3). If no index is found, the suffix is (2). An empty source description
        /// leaves the copy's description unchanged here.
        /// </summary>
        private void RenameCopyDevice(EncsDevice newDevice, EncsDevice device)
        {
            if(!string.IsNullOrEmpty(device.Description))
            {
                string name;
                
                int index = 0;

                this.GetDescriptionAndIndexDevice(device, out name, out index);

                // ListDevices already contains newDevice at this point, so it is scanned too.
                foreach(EncsDevice curDevice in this.ListDevices)
                {
                    string nameTemp;
                    int indexTemp;

                    this.GetDescriptionAndIndexDevice(curDevice, out nameTemp, out indexTemp);

                    if(nameTemp == name)
                    {
                        index = index > indexTemp ? index : indexTemp;
                    }
                }

                newDevice.Description = $"{name}({(index > 0 ? index + 1 : 2)})";
            }
        }

        /// <summary>
        /// Checks the combined device limit, then totals over main devices: TS at most 4096, TI at
        /// most 8192 and TU at most 2048, plus NumTsOprosa over main and reserve devices at most
        /// 1024. Each failure shows a message and returns false; e.g. 4000 TS plus a device with
        /// 100 TS fails.
        /// </summary>
        private bool CheckPasteDevice(EncsDevice device)
        {
            // Проверяем не привысили ли мы максимальное кол-во устройств
            if(this.ListDevices.Count + this.ListReserveDevices.Count >= Encs3mV2Constants.max_support_device(this._encsViewModel.Version))
            {
                MessageBox.Show($"{Localization.MaxPollIedsAttention} - {Encs3mV2Constants.max_support_device(this._encsViewModel.Version)}", Localization.Attention);
                return false;
            }
            int tsCount = 0;

            // The totals are read from the view model's Devices lists rather than from this
            // instance's fields.
            this._encsViewModel.Devices.ListDevices.ForEach(d => tsCount += d.NumTs);

            if(tsCount + device.NumTs > 4096)
            {
                MessageBox.Show($"{Localization.MaxTsCountAttention} - {4096}", Localization.Attention);
                return false;
            }

            int tiCount = 0;
            this._encsViewModel.Devices.ListDevices.ForEach(d => tiCount += d.NumTi);

            if(tiCount + device.NumTi > 8192)
            {
                MessageBox.Show($"{Localization.MaxTiCountAttention} - {8192}", Localization.Attention);
                return false;
            }

            int tuCount = 0;
            this._encsViewModel.Devices.ListDevices.ForEach(d => tuCount += d.NumTu);

            if(tuCount + device.NumTu > 2048)
            {
                MessageBox.Show($"{Localization.MaxTuCountAttention} - {2048}", Localization.Attention);
                return false;
            }

            int tsOprosaCount = 0;
            this._encsViewModel.Devices.ListDevices.ForEach(d => tsOprosaCount += d.NumTsOprosa);
            this._encsViewModel.Devices.ListReserveDevices.ForEach(d => tsOprosaCount += d.NumTsOprosa);

            if(tsOprosaCount + device.NumTsOprosa > 1024)
            {
                MessageBox.Show($"{Localization.MaxTsStatusCountAttention} - {1024}", Localization.Attention);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns null at the limit or for a negative DeviceIndex; otherwise it creates a device
        /// of the same Type, adds it to ListDevices, then copies the settings and renames it, so
        /// the device is already in the list when Copy runs.
        /// </summary>
        private EncsDevice PasteDevice(EncsDevice device)
        {
            if(this.ListDevices.Count + this.ListReserveDevices.Count >= Encs3mV2Constants.max_support_device(this._encsViewModel.Version))
            {
                return null;
            }
            
            if(device.DeviceIndex < 0)
            {
                return null;
            }

            EncsDevice newDevice = Encs3mV2Features.CreateDevice(device.Type, this._encsViewModel);
            // Вставляем копию прибора
            this.ListDevices.Add(newDevice);
            
            newDevice.Copy(device);
            this.RenameCopyDevice(newDevice, device);

            return newDevice;
        }

        private void PasteDevices(List<EncsDevice> devices)
        {
            if(devices == null)
            {
                return;
            }

            // The first device that fails a check stops the loop; devices already pasted stay in
            // the list, and the refresh still runs.
            foreach(EncsDevice device in devices)
            {
                if(!this.CheckPasteDevice(device))
                {
                    break;
                }

                this.PasteDevice(device);
            }

            this.UpdateDeviceContextMenu();
            this.UpdateParametersAdressing();
        }

        private void PasteDevicesCommandFunction()
        {
            this.PasteDevices(this._copyDevices);
        }

        /// <summary>
        /// Replaces _copyDevices with the current selection and then pastes it, so this also
        /// changes what a later separate paste would insert.
        /// </summary>
        private void CopyPasteDevicesCommandFunction()
        {
            this.CopyDevices((IList)this.CopyPasteDevicesCommand.sender);
            this.PasteDevicesCommandFunction();
        }
        #endregion

        #region Методы копирования и вставки устройств с инкрементированным адресом

        public DelegateCommand CopyPasteDevicesWithIncrementAddressCommand { get; set; }

        /// <summary>
        /// After the plain paste, the copy's address becomes one above the highest address on the
        /// same Port. The new device is already in the list, so its copied address counts too; e.g.
        /// port addresses 5 and 9, with a copy of the device at 5, give 10.
        /// </summary>
        private void PasteDeviceWithIncrementAddress(EncsDevice device)
        {
            EncsDevice newDevice = this.PasteDevice(device);

            if(newDevice == null)
            {
                return;
            }

            // Инкрементируем адрес всех приборов, кроме GOOSE
            if(newDevice.Type != EncsTypePoolingDevice.Goose)
            {
                if(this.ListDevices.Count > 0)
                {
                    // This list is never empty, because PasteDevice added newDevice and its Port
                    // matches itself.
                    var listAddressDev = this.ListDevices.Where(d => d.Port == newDevice.Port).Select(d => d.DeviceAddress).ToList();
                    newDevice.DeviceAddress = listAddressDev.Count > 0 ? listAddressDev.Max() : (ushort)0;
                }
                newDevice.DeviceAddress++;
            }
        }

        private void PasteDevicesWithIncrementAddress(List<EncsDevice> devices)
        {
            if(devices == null)
            {
                return;
            }

            foreach(EncsDevice device in devices)
            {
                if(!this.CheckPasteDevice(device))
                {
                    break;
                }

                this.PasteDeviceWithIncrementAddress(device);
            }

            this.UpdateDeviceContextMenu();
            this.UpdateParametersAdressing();
        }

        private void PasteDevicesWithIncrementAddressCommandFunction()
        {
            this.PasteDevicesWithIncrementAddress(this._copyDevices);
        }

        private void CopyPasteDevicesWithIncrementAddressCommandFunction()
        {
            this.CopyDevices((IList)this.CopyPasteDevicesWithIncrementAddressCommand.sender);
            this.PasteDevicesWithIncrementAddressCommandFunction();
        }
        #endregion
        #region Обновление

        /// <summary>
        /// Raises CanExecuteChanged for the add, remove, both copy-paste and both reserve commands,
        /// so bound menu items update after a list change.
        /// </summary>
        public void UpdateDeviceContextMenu()
        {
            this.AddDeviceDefault.RaiseCanExecuteChanged();
            this.RemoveDevicesCommand.RaiseCanExecuteChanged();
            this.CopyPasteDevicesCommand.RaiseCanExecuteChanged();
            this.CopyPasteDevicesWithIncrementAddressCommand.RaiseCanExecuteChanged();
            this.AddReserveDevice.RaiseCanExecuteChanged();
            this.RemoveReserveDevice.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Обновление графических параметров(имя приборов, адреса в программе).
        /// </summary>
        public void UpdateParametersAdressing()
        {
            // The null-conditional calls let this run while the view model or its
            // ChannelsAdressing is null; in that case only the device loop runs.
            this._encsViewModel?.ChannelsAdressing?.UpdateParameters();

            foreach(EncsDevice item in this.ListDevices)
            {
                // Only SumInternal devices get their parameters refreshed here.
                if(item.Type == EncsTypePoolingDevice.SumInternal)
                {
                    item.UpdateParameters();
                }             
            }
        }

        /// <summary>
        /// Обновление списка приборов из-за изменений в группах GOOSE.
        /// </summary>
        public void UpdateGroupList()
        {
            // Only main devices get UpdateGroups; reserve devices are not visited.
            foreach(EncsDevice item in this.ListDevices)
            {
                item.UpdateGroups();
            }
        }

        /// <summary>
        /// Both lists are visited, so every device follows a change of Version.
        /// </summary>
        public void UpdateVersion()
        {
            foreach(EncsDevice item in this.ListDevices)
            {                
                item.UpdateVersion();
            }

            foreach(EncsDevice item in this.ListReserveDevices)
            {
                item.UpdateVersion();
            }
        }
        #endregion
    }
}
