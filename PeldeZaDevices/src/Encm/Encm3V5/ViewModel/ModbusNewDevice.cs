/*
 * Holds the settings of a Modbus polling device whose polled signals come from a user-built list
 * of requests. Each request is either Ts or Ti and carries its own ParametersList. Adding,
 * removing or copying requests renumbers them by position and rebuilds the device's Parameters
 * from those lists, keeping the parameters of other types. Context-menu commands add Ts or Ti
 * requests only while that kind holds fewer than 64 parameters in total, and remove the requests
 * selected in the view. Changing the TU type, inversion or protocol settings raises change
 * notifications and tells every TU parameter to refresh its address name.
 */
using PeldeZa.Extensions;
using PeldeZa.Properties;
using EnsCommon;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    public class ModbusNewDevice : Device
    {
        #region Переменные

        /// <summary>
        /// Filled by RemoveRequestFunction with the selected requests in RequestList order, so the
        /// removal loop walks a separate list rather than the collection it removes from.
        /// </summary>
        private List<ModbusNewRequest> _removeRequestList;
        #endregion

        #region Main

        /// <summary>
        /// Fixed identity of this device kind, reported to the shared Device logic.
        /// </summary>
        public override TypePollingDeviceEnum Type { get { return TypePollingDeviceEnum.ModbusNew; } }
        public override TypePollingProtocolEnum Protocol { get { return TypePollingProtocolEnum.MODBUS; } }
        public override bool ModbusNewSettingsAvailable { get { return true; } }
        #region Вкладка "Опрашиваемые параметры"
        /// <summary>
        /// Capability flags read by the base view: no parameter groups, TCP allowed, and TU and Sp
        /// addresses plus TU address comments are editable.
        /// </summary>
        public override bool IsHasGroups { get { return false; } }
        public override bool IsTcpAvailable { get { return true; } }
        public override bool CanSetTuAddress { get { return true; } }
        public override bool CanSetSpAddress { get { return true; } }
        public override bool TuAddressCommentAvailable { get { return true; } }
        /// <summary>
        /// Доступные запросы
        /// </summary>
        public ObservableCollection<ModbusNewRequest> RequestList { get; set; }
        /// <summary>
        /// Меню запросов(новый тип устройства)
        /// </summary>
        public ObservableCollection<ContextMenuItem> RequestContextMenuItems { get; set; }
        /// <summary>
        /// Количество Ту
        /// </summary>
        public override Visibility NumTuVisibility { get { return Visibility.Visible; } }
        /// <summary>
        /// Settable TU count. Setting it resizes the dynamic TU parameters and notifies both the
        /// number and its string form.
        /// </summary>
        public override ushort NumTu
        {
            get { return _numTU; }
            set
            {
                // Clamps the count to 2048; for example 3000 is stored as 2048 before anything
                // else runs.
                if (value > 2048)
                {
                    value = 2048;
                }

                // The backing field is set first because UpdateDynamicParameters reads _numTU to
                // decide how many TU parameters to keep.
                SetNumTuWithoutUpdate(value);
                UpdateDynamicParameters(_numTU, ParameterTypeEnum.Tu);
                OnPropertyChanged("NumTu");
                OnPropertyChanged("NumTuString");
            }
        }
        public override string SpDescription { get { return Localization.WriteToRegister; } }
        /// <summary>
        /// Видимость поля ввода количества ТС
        /// </summary>
        public override Visibility NumSpVisibility { get { return Encm3V5Features.ModbusDeviceSpSettingsVisibility(_viewModel); } }
        /// <summary>
        /// Количество ТС
        /// </summary>
        public override ushort NumSp
        {
            get { return _numSp; }
            set
            {
                // Sp count is capped at 256; for example 300 becomes 256. After that it follows
                // the same store, resize and notify order as NumTu.
                if (value > 256)
                {
                    value = 256;
                }

                SetNumSpWithoutUpdate(value);
                UpdateDynamicParameters(_numSp, ParameterTypeEnum.Sp);
                OnPropertyChanged("NumSp");
                OnPropertyChanged("NumSpString");
            }
        }

        /// <summary>
        /// Видимость настроек ТУ
        /// </summary>
        public Visibility ModbusTuSettingsVisibility { get { return Encm3V5Features.ModbusDeviceTuSettingsVisibility(_viewModel); } }
        /// <summary>
        /// Список режимов ТУ
        /// </summary>
        public ObservableCollection<string> TuTypeList { get; set; }
        /// <summary>
        /// Режим ТУ
        /// </summary>
        private byte _tuType;
        /// <summary>
        /// Setting the TU type reruns UpdateTuType, which changes the mode and inversion
        /// visibilities and refreshes the TU address names.
        /// </summary>
        public byte TuType
        {
            get { return _tuType; }
            set
            {
                _tuType = value;
                UpdateTuType();
            }
        }
        public string TuTypeDescription { get { return Localization.ModbusTuTypePropertyDescription; } }
        public string TuTypeToolTip { get { return TuTypeDescription; } }
        /// <summary>
        /// Обновление типа ТУ
        /// </summary>
        private void UpdateTuType()
        {
            // Both visibility properties depend on TuType equalling 1, so they are re-raised
            // together with TuType itself.
            OnPropertyChanged("TuType");
            OnPropertyChanged("ModbusTuModeVisibility");
            OnPropertyChanged("ModbusTuInverseVisibility");
            // Each TU parameter is told to update its address name after the TU type changes.
            Parameters
                .Where(p => p.IsTu)
                .ForEach(p =>
                {
                    p.UpdateAddressName();
                });            
        }
        /// <summary>
        /// Видимоть параметров ТУ с возвратом
        /// </summary>
        public Visibility ModbusTuModeVisibility { get { return TuType == 1 ? Visibility.Visible : Visibility.Collapsed; } }
        /// <summary>
        /// Режим ТУ с возвратом
        /// </summary>
        private bool _tuMode;
        /// <summary>
        /// Only raises its own notification; it does not touch the parameters.
        /// </summary>
        public bool TuMode
        {
            get { return _tuMode; }
            set
            {
                _tuMode = value;
                OnPropertyChanged("TuMode");
            }
        }
        public string TuModeDescription { get { return Localization.WithReturnState; } }
        public string TuModeToolTip { get { return TuModeDescription; } }
        /// <summary>
        /// Видимость параметров инверсии ТУ
        /// </summary>
        public Visibility ModbusTuInverseVisibility { get { return TuType == 1 ? Visibility.Visible : Visibility.Collapsed; } }
        /// <summary>
        /// Список режимов обработки ТУ
        /// </summary>
        public ObservableCollection<string> TuInverseList { get; set; }
        /// <summary>
        /// Обработка ТУ
        /// </summary>
        private byte _tuInverse;
        /// <summary>
        /// Setting the inversion reruns UpdateTuInverse, so the TU address names are refreshed.
        /// </summary>
        public byte TuInverse
        {
            get { return _tuInverse; }
            set
            {
                _tuInverse = value;
                UpdateTuInverse();
            }
        }
        public string TuInverseDescription { get { return Localization.AddressingOrder; } }
        public string TuInverseToolTip { get { return TuInverseDescription; } }
        /// <summary>
        /// Обновления типа обработки ТУ
        /// </summary>
        private void UpdateTuInverse()
        {
            OnPropertyChanged("TuInverse");
            // Same refresh as in UpdateTuType, limited to parameters whose IsTu is true.
            Parameters
               .Where(p => p.IsTu)
               .ForEach(p =>
               {
                   p.UpdateAddressName();
               });
        }
        #endregion
        #region Вкладка "Настройки протоколов"
        /// <summary>
        /// Видимоть    протокола
        /// </summary>
        public override bool ModbusProtocolTypeAvailable { get { return Encm3V5Features.Device_ModbusNew_ProtocolTypeIsSupport(_viewModel, this); } }
        /// <summary>
        /// Доступные типы вида параметров записи телеизмерений по Modbus 
        /// </summary>
        public List<string> ProtocolTypeList { get; set; }
        /// <summary>
        /// Вид параметров записи телеизмерений по Modbus
        /// </summary>
        private byte _protocolType;
        /// <summary>
        /// The setter stores the value and then calls UpdateTuInverse. That raises the TuInverse
        /// notification and refreshes the TU parameters' address names.
        /// </summary>
        public byte ProtocolType
        {
            get { return _protocolType; }
            set
            {
                _protocolType = value;
                UpdateTuInverse();
            }
        }
        public string ProtocolTypeDescription { get { return Localization.Protocol; } }
        public string ProtocolTypeToolTip { get { return ProtocolTypeDescription; } }
        /// <summary>
        /// Обновление вида протокола
        /// </summary>
        private void UpdateProtocolType()
        {
            OnPropertyChanged("ProtocolType");
        }
        #endregion
        #region Новые методы
        /// <summary>
        /// After the base port update, protocol-type availability is re-raised, because the feature
        /// check receives this device and may give a different answer once the port changes.
        /// </summary>
        public override void UpdatePort()
        {
            base.UpdatePort();
            OnPropertyChanged("ModbusProtocolTypeAvailable");
        }
        #endregion

        #endregion

        #region Constructors

        /// <summary>
        /// The initialisation order matters here. RequestList must exist before the commands, whose
        /// can-execute checks read it. Parameters must be seeded before Init, and ProtocolType is
        /// set last so that its setter can walk an initialised Parameters list.
        /// </summary>
        public ModbusNewDevice(Encm3V5ViewModel viewModel) : base(viewModel)
        {
            RequestList = new ObservableCollection<ModbusNewRequest>();
            // New requests take RequestList.Count as their index, which is their position once
            // they are appended.
            AddRequestTsCommand = new DelegateCommand(a =>
            {
                AddRequestFunction(new ModbusNewRequest(RequestList.Count, ModbusNewRequestTypeEnum.Ts, this, viewModel));
            }, p => { return CanAddRequestTs(); });
            AddRequestTiCommand = new DelegateCommand(a =>
            {
                AddRequestFunction(new ModbusNewRequest(RequestList.Count, ModbusNewRequestTypeEnum.Ti, this, viewModel));
            }, p => { return CanAddRequestTi(); });
            RemoveRequestCommand = new DelegateCommand(a =>
            {
                RemoveRequestFunction();
            }, p => { return CanRemoveRequestDevices(); });
            // Builds a two-level menu: an Add entry with Ts and Ti children, then a Remove entry,
            // each bound to the matching command.
            RequestContextMenuItems = new ObservableCollection<ContextMenuItem>();
            var addItem = new ContextMenuItem(Localization.Add);
            addItem.Items.Add(new ContextMenuItem(Localization.Ts, AddRequestTsCommand));
            addItem.Items.Add(new ContextMenuItem(Localization.Ti, AddRequestTiCommand));
            RequestContextMenuItems.Add(addItem);
            RequestContextMenuItems.Add(new ContextMenuItem(Localization.Remove, RemoveRequestCommand));
            TuTypeList = new ObservableCollection<string>();
            TuTypeList.Add(Localization.AtOneAddress);
            TuTypeList.Add(Localization.AtTwoAddress);
            TuInverseList = new ObservableCollection<string>();
            TuInverseList.Add("OFF/ON");
            TuInverseList.Add("ON/OFF");
            ProtocolTypeList = new List<string>();
            ProtocolTypeList.Add("Modbus RTU");
            ProtocolTypeList.Add("Modbus TCP");
            // The device starts with a single TsOprosa parameter. UpdateParameters later keeps it
            // after the request parameters because its type is neither Ts nor Ti.
            Parameters = new ObservableCollection<ParameterAddress>() { new ParameterAddress(Localization.TsState, ParameterTypeEnum.TsOprosa, this, viewModel) };
            Init();
            //Типовые настройки
            ProtocolType = 1;
        }
        /// <summary>
        /// Makes the three commands re-query their can-execute state after the request list or the
        /// parameter counts have changed.
        /// </summary>
        public void UpdateRequestContextMenu()
        {
            AddRequestTsCommand.RaiseCanExecuteChanged();
            AddRequestTiCommand.RaiseCanExecuteChanged();
            RemoveRequestCommand.RaiseCanExecuteChanged();
        }

        #endregion

        #region Запросы
        /// <summary>
        /// Команда добавления запроса телесигналов
        /// </summary>
        public DelegateCommand AddRequestTsCommand { get; set; }
        /// <summary>
        /// Команда добавления запроса телеизмерений
        /// </summary>
        public DelegateCommand AddRequestTiCommand { get; set; }
        /// <summary>
        /// Возможность добавить телесигналы
        /// </summary>
        /// <returns></returns>
        public bool CanAddRequestTs()
        {
            // Counts the parameters of every Ts request combined, not the number of requests. For
            // example, Ts requests with 40 and 24 parameters total 64, which disables further Ts
            // additions.
            return RequestList.Where(x => x.Type == ModbusNewRequestTypeEnum.Ts).SelectMany(x => x.ParametersList).ToList().Count < 64;
        }
        /// <summary>
        /// Возможность добавить телеизмерения
        /// </summary>
        /// <returns></returns>
        public bool CanAddRequestTi()
        {
            // The same 64-parameter limit, counted over the Ti requests.
            return RequestList.Where(x => x.Type == ModbusNewRequestTypeEnum.Ti).SelectMany(x => x.ParametersList).ToList().Count < 64;
        }
        /// <summary>
        /// Действия связанные с добавлением
        /// </summary>
        /// <param name="request"></param>
        private void AddRequestFunction(ModbusNewRequest request)
        {
            // Appends the request, renumbers every request by its list position, rebuilds
            // Parameters and refreshes the commands' enabled state.
            RequestList.Add(request);
            foreach (var item in RequestList)
            {
                item.SetIndex(RequestList.IndexOf(item));
            }
            UpdateParameters();
            UpdateRequestContextMenu();
        }
        /// <summary>
        /// Команда удаления запроса
        /// </summary>
        public DelegateCommand RemoveRequestCommand { get; set; }
        /// <summary>
        /// Возможность удалить запрос
        /// </summary>
        /// <returns></returns>
        private bool CanRemoveRequestDevices()
        {
            // Removal is enabled as soon as at least one request exists; the selection itself is
            // only checked when the command runs.
            return RequestList.Count >= 1;
        }
        /// <summary>
        /// Сортировка отфильтрованого списка запросов
        /// </summary>
        /// <param name="requestTsList"></param>
        /// <returns></returns>
        private List<ModbusNewRequest> SortSelectRequestList(List<ModbusNewRequest> requestTsList)
        {
            // Keeps the requests of RequestList that appear in the selection, in RequestList
            // order. Selected items that are not in RequestList are dropped.
            return RequestList.Where(d => requestTsList.Contains(d)).ToList();
        }
        /// <summary>
        /// Действия связанные с удалением
        /// </summary>
        private void RemoveRequestFunction()
        {
            // The command's sender is treated as the list of selected items; with no selection the
            // method returns without changing anything.
            var vs = ((System.Collections.IList)RemoveRequestCommand.sender);
            if (vs == null)
            {
                return;
            }
            _removeRequestList = SortSelectRequestList(vs.Cast<ModbusNewRequest>().ToList());
            foreach (var item in _removeRequestList)
            {
                RequestList.Remove(item);
            }
            // Closes the gaps left by removal. For example, removing the middle of three requests
            // renumbers the last one from 2 to 1, so its Index shows 2.
            foreach (var item in RequestList)
            {
                item.SetIndex(RequestList.IndexOf(item));
            }
            UpdateParameters();
            UpdateRequestContextMenu();
        }
        #endregion

        #region Команды


        #endregion

        #region Events

        /// <summary>
        /// Only raises notifications for the version-dependent visibilities so the view re-reads
        /// them.
        /// </summary>
        public override void UpdateVersion()
        {
            OnPropertyChanged("StartAdrTuVisibility");
            OnPropertyChanged("DisableTsOprosaCommentVisibility");
            OnPropertyChanged("NumTuVisibility");
            OnPropertyChanged("ModbusSendCommandTsVisibility");
            OnPropertyChanged("ModbusTuSettingsVisibility");
        }

        /// <summary>
        /// Copies the TU and Sp counts through the WithoutUpdate setters. This bypasses the
        /// property setters, so neither the clamp nor UpdateDynamicParameters runs here.
        /// </summary>
        public override void CopyNumParameters(Device device)
        {
            SetNumTuWithoutUpdate(device.NumTu);
            SetNumSpWithoutUpdate(device.NumSp);
        }

        public override void CopySpecific(Device device)
        {
            // The source device must be a ModbusNewDevice, otherwise the cast throws an
            // InvalidCastException.
            var newModbusDevice = (ModbusNewDevice)device;
            foreach (var request in newModbusDevice.RequestList)
            {
                // A source request flagged IsDI is recreated here as a Ts request, and one flagged
                // IsAI as a Ti request. A request with neither flag is not copied. Each copy goes
                // through AddRequestFunction, so indices and Parameters are rebuilt after every
                // addition.
                if (request.IsDI)
                {
                    var requestCopy = new ModbusNewRequest(RequestList.Count, ModbusNewRequestTypeEnum.Ts, this, _viewModel);
                    requestCopy.Copy(request);
                    AddRequestFunction(requestCopy);
                }
                if (request.IsAI)
                {
                    var requestCopy = new ModbusNewRequest(RequestList.Count, ModbusNewRequestTypeEnum.Ti, this, _viewModel);
                    requestCopy.Copy(request);
                    AddRequestFunction(requestCopy);
                }
            }
            // The scalar settings are copied through their setters, so their notifications and
            // address-name refreshes run.
            TuType = newModbusDevice.TuType;
            TuMode = newModbusDevice.TuMode;
            TuInverse = newModbusDevice.TuInverse;
            ProtocolType = newModbusDevice.ProtocolType;
        }
        /// <summary>
        /// Обновление параметрров
        /// </summary>
        public override void UpdateParameters()
        {
            // Parameters that are neither Ts nor Ti, such as the seeded TsOprosa parameter, are
            // captured before Clear so they can be put back.
            var countParam = Parameters.Where(x => (x.ParameterType != ParameterTypeEnum.Ts) &&
                                                (x.ParameterType != ParameterTypeEnum.Ti)).ToList();
            Parameters.Clear();
            // Rebuild order: all Ts parameters of the requests in request order, then all Ti
            // parameters, then the kept parameters. For example, one Ts request with 2 parameters
            // and one Ti request with 1 gives Ts1, Ts2, Ti1, then TsOprosa.
            var ts = RequestList.Where(x => x.Type == ModbusNewRequestTypeEnum.Ts).SelectMany(x => x.ParametersList).ToList();
            var ti = RequestList.Where(x => x.Type == ModbusNewRequestTypeEnum.Ti).SelectMany(x => x.ParametersList).ToList();
            foreach (var param in ts)
            {
                Parameters.Add(param);
            }
            foreach (var param in ti)
            {
                Parameters.Add(param);
            }
            foreach (var param in countParam)
            {
                Parameters.Add(param);
            }

            // Init runs again over the rebuilt collection, and then the visibilities that depend
            // on which parameter types exist are re-raised.
            Init();

            OnPropertyChanged("TsVisibility");
            OnPropertyChanged("TiVisibility");
            OnPropertyChanged("DisableTsOprosaCommentVisibility");
            NotifyUpdateParameters();
        }
        #endregion

    }
}
