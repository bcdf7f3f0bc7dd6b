using PeldeZa.Encs.Common;
using PeldeZa.Properties;
using EnsCommon;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel
{
    /// <summary>
    /// Dnp3 device
    /// </summary>
    public class Dnp3Device : Device
    {
        #region Поля

        /// <summary>
        /// Тип TU
        /// </summary>
        private byte _dnp3ControlType;

        /// <summary>
        /// Список запросов на удаление
        /// </summary>
        private List<Dnp3Request> _removeRequestList;
        #endregion

        #region Свойства

        /// <summary>
        /// Тип устройства
        /// </summary>
        public override TypePollingDeviceEnum Type => TypePollingDeviceEnum.Dnp3;

        /// <summary>
        /// Тип протокола
        /// </summary>
        public override TypePollingProtocolEnum Protocol => TypePollingProtocolEnum.DNP3;

        /// <summary>
        /// доступность резервирования
        /// </summary>
        public override bool ReservingIsAvailable => false;

        /// <summary>
        /// Видимость тайм-аута после приёма
        /// </summary>
        public override System.Windows.Visibility TimeoutAfterReceiveVisibility => System.Windows.Visibility.Collapsed;

        /// <summary>
        /// Есть группы
        /// </summary>
        public override bool IsHasGroups => true;

        /// <summary>
        /// Можно установить начало TU
        /// </summary>
        public override bool CanSetTuAddress => true;

        /// <summary>
        /// Комментрарий к TU доступен
        /// </summary>
        public override bool TuAddressCommentAvailable => true;

        /// <summary>
        /// Доступность Dnp3 Settings
        /// </summary>
        public override bool IsDnp3SettingsAvailable => Encs3mEXFeatures.Device_Dnp3_IsSupportSettings(_viewModel);

        /// <summary>
        /// Подпись для адреса Dnp3
        /// </summary>
        public string SourceAddressDecription => "SourceAddress";

        /// <summary>
        /// Описание для адреса доступа к выбранному промежуточному устройству
        /// </summary>
        public string SourceAddressToolTip => SourceAddressDecription;

        /// <summary>
        /// Тип управляющего сообщения доступен
        /// </summary>
        public override bool Dnp3ControlType_IsAvailable => true;

        /// <summary>
        /// Описание для типа управляющего сообщения
        /// </summary>
        public string Dnp3ControlTypeDescription => Localization.TuType;

        /// <summary>
        /// Описание для типа управляющего сообщения
        /// </summary>
        public string Dnp3ControlTypeToolTip => Dnp3ControlTypeDescription;

        /// <summary>
        /// Список типов управляющих сообщений
        /// </summary>
        public List<string> Dnp3ControlTypeList { get; set; }

        /// <summary>
        /// Тип управляющего сообщения
        /// </summary>
        public byte Dnp3ControlType
        {
            get => _dnp3ControlType;
            set
            {
                _dnp3ControlType = value;
                OnPropertyChanged(nameof(Dnp3ControlType));
            }
        }

        /// <summary>
        /// Список запросов
        /// </summary>
        public ObservableCollection<Dnp3Request> RequestList { get; set; }

        /// <summary>
        /// Меню для запросов
        /// </summary>
        public ObservableCollection<ContextMenuItem> RequestContextMenuItems { get; set; }

        /// <summary>
        /// Видимость TU
        /// </summary>
        public override System.Windows.Visibility NumTuVisibility => System.Windows.Visibility.Visible;

        /// <summary>
        /// Количество TU
        /// </summary>
        public override ushort NumTu
        {
            // Status and measurement parameters come from the requests. Only the control-output
            // count is set directly here, capped at 2048.
            get => _numTU;
            set
            {
                var newVal = value;
                if (newVal > 2048)
                {
                    newVal = 2048;
                }

                // The clamped value may be limited further inside SetNumTuWithoutUpdate; the list
                // is then resized to whatever _numTU holds.
                SetNumTuWithoutUpdate(newVal);
                UpdateDynamicParameters(_numTU, ParameterTypeEnum.Tu);
                OnPropertyChanged(nameof(NumTu));
                OnPropertyChanged(nameof(NumTuString));
            }
        }
        #endregion

        #region Конструктор

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="viewModel">Модель представлений</param>
        public Dnp3Device(Encs3mEXViewModel viewModel) : base(viewModel)
        {
            // RequestList must exist before the commands are created, because their lambdas read
            // RequestList.Count to choose the new request's index.
            RequestList = new ObservableCollection<Dnp3Request>();
            AddRequestTsCommand = new DelegateCommand(
                a => AddRequestFunction(new Dnp3Request(RequestList.Count, Dnp3RequestTypeEnum.Ts, this, viewModel)),
                p => CanAddRequestTs());
            AddRequestTiCommand = new DelegateCommand(
                a => AddRequestFunction(new Dnp3Request(RequestList.Count, Dnp3RequestTypeEnum.Ti, this, viewModel)),
                p => CanAddRequestTi());
            RemoveRequestCommand = new DelegateCommand(
                a => RemoveRequestFunction(),
                p => CanRemoveRequestDevices());

            RequestContextMenuItems = new ObservableCollection<ContextMenuItem>();
            var requestAddDevice = new ContextMenuItem(Localization.Add);
            requestAddDevice.Items.Add(new ContextMenuItem(Localization.Ts, AddRequestTsCommand));
            requestAddDevice.Items.Add(new ContextMenuItem(Localization.Ti, AddRequestTiCommand));
            RequestContextMenuItems.Add(requestAddDevice);
            RequestContextMenuItems.Add(new ContextMenuItem(Localization.Remove, RemoveRequestCommand));

            Dnp3ControlTypeList = new List<string>
            {
                "Direct Operate",
                "Direct Operate No Ack",
                "Select/Operate",
            };

            // The device starts with a single polling-status parameter. UpdateParameters keeps it,
            // since it is neither Ts nor Ti.
            Parameters = new ObservableCollection<ParameterAddress>
            {
                new ParameterAddress(Localization.TsState, ParameterTypeEnum.TsOprosa, this, viewModel)
            };

            Init();
        }

        /// <summary>
        /// Обновляет представление для запросов 
        /// </summary>
        public void UpdateRequestContextMenu()
        {
            AddRequestTsCommand.RaiseCanExecuteChanged();
            AddRequestTiCommand.RaiseCanExecuteChanged();
            RemoveRequestCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Команда по добавлению запроса типа Ts
        /// </summary>
        public DelegateCommand AddRequestTsCommand { get; set; }

        /// <summary>
        /// Команда по добавлению запроса типа Ti
        /// </summary>
        public DelegateCommand AddRequestTiCommand { get; set; }

        /// <summary>
        /// Проверка возможности добавления запроса типа Ts
        /// </summary>
        /// <returns></returns>
        public bool CanAddRequestTs()
        {
            // Adding a request is allowed while the Ts total stays below 4096; a new request still
            // adds at least one parameter.
            var parameters = RequestList.Where(x=>x.Type == Dnp3RequestTypeEnum.Ts).SelectMany(x => x.ParametersList).ToList();

            return parameters.Count < 4096;
        }

        /// <summary>
        /// Проверка возможности добавления запроса типа Ti
        /// </summary>
        /// <returns></returns>
        public bool CanAddRequestTi()
        {
            var parameters = RequestList.Where(x => x.Type == Dnp3RequestTypeEnum.Ti).SelectMany(x => x.ParametersList).ToList();

            return parameters.Count < 8192;
        }

        /// <summary>
        /// Добавляет запрос
        /// </summary>
        /// <param name="request">Запрос</param>
        private void AddRequest(Dnp3Request request)
        {
            RequestList.Add(request);
            // Indices are recomputed from list position after every add, so they always stay
            // 0..Count-1.
            foreach (var r in RequestList) r.SetIndex(RequestList.IndexOf(r));
        }

        /// <summary>
        /// Добавляет запрос с обновлением
        /// </summary>
        /// <param name="request">Запрос</param>
        private void AddRequestFunction(Dnp3Request request)
        {
            AddRequest(request);
            // Only the new request's list is filled here. UpdateParametersCount already calls
            // UpdateParameters, so the next call repeats that work.
            request.UpdateParametersCount();
            UpdateParameters();
            UpdateRequestContextMenu();
        }

        /// <summary>
        /// Команда на удаление запроса
        /// </summary>
        public DelegateCommand RemoveRequestCommand { get; set; }

        /// <summary>
        /// Проверка наличия удаляемых запросов
        /// </summary>
        /// <returns>Можно ли удалить запросы</returns>
        private bool CanRemoveRequestDevices()
        {
            return RequestList.Count >= 1;
        }

        /// <summary>
        /// Сортировка выбранных запросов
        /// </summary>
        /// <param name="requestTsList">Список ТС запросов</param>
        /// <returns>Отсортированный список</returns>
        private List<Dnp3Request> SortSelectRequestList(List<Dnp3Request> requestTsList)
        {
            // Reorders the selection into RequestList order, whatever order the user selected in.
            return RequestList.Where(d => requestTsList.Contains(d)).ToList();
        }

        /// <summary>
        /// Удаляет запрос
        /// </summary>
        private void RemoveRequestFunction()
        {
            // The selected items come from the command's sender. With no selection, nothing is
            // removed.
            var selectedItems = (IList)RemoveRequestCommand.sender;
            if (selectedItems == null) return;

            _removeRequestList = SortSelectRequestList(selectedItems.Cast<Dnp3Request>().ToList());
            foreach (var device in _removeRequestList)
            {
                RequestList.Remove(device);
            }

            // Renumbers the remaining requests so the indices have no gaps.
            foreach (var r in RequestList) r.SetIndex(RequestList.IndexOf(r));

            UpdateParameters();
            UpdateRequestContextMenu();
        }

        /// <summary>
        /// Обновление свойств при смене версии
        /// </summary>
        public override void UpdateVersion()
        {
            OnPropertyChanged(nameof(EnableSynchVisibility));
            OnPropertyChanged(nameof(AsduVisibility));
            UpdatePort();
        }

        /// <summary>
        /// Копирование количества параметров
        /// </summary>
        /// <param name="device">Устройство</param>
        public override void CopyNumParameters(Device device)
        {
            SetNumTuWithoutUpdate(device.NumTu);
        }

        /// <summary>
        /// Копирует специфичные для устройства параметры
        /// </summary>
        /// <param name="device">Устройство</param>
        public override void CopySpecific(Device device)
        {
            // The source must be a Dnp3Device or the cast throws. Each request is recreated with
            // its own type, and the new one is placed after any requests this device already has.
            var iec101Device = (Dnp3Device)device;
            Dnp3ControlType = iec101Device.Dnp3ControlType;
            foreach (var request in iec101Device.RequestList)
            {
                if (request.IsDI)
                {
                    var newRequest = new Dnp3Request(RequestList.Count, Dnp3RequestTypeEnum.Ts, this, _viewModel);
                    // Copy runs before AddRequest, so this device's 64-parameter check does not
                    // yet count the new request.
                    newRequest.Copy(request);
                    AddRequest(newRequest);
                }

                if (request.IsAI)
                {
                    var newRequest = new Dnp3Request(RequestList.Count, Dnp3RequestTypeEnum.Ti, this, _viewModel);
                    newRequest.Copy(request);
                    AddRequest(newRequest);
                }
            }

            UpdateParameters();
            UpdateRequestContextMenu();
        }

        /// <summary>
        /// Обновляет параметры
        /// </summary>
        public override void UpdateParameters()
        {
            // Rebuilds Parameters in a fixed order: every Ts request's parameters, then every Ti
            // request's, then all other kinds (control outputs, polling status). The non-request
            // parameters are saved before Clear so they are not lost.
            var otherParameters = Parameters.Where(x => x.ParameterType != ParameterTypeEnum.Ts && x.ParameterType != ParameterTypeEnum.Ti).ToList();
            Parameters.Clear();
            var tsList = RequestList.Where(x=>x.Type==Dnp3RequestTypeEnum.Ts).SelectMany(x=>x.ParametersList).ToList();
            var tiList = RequestList.Where(x => x.Type == Dnp3RequestTypeEnum.Ti).SelectMany(x => x.ParametersList).ToList();
            foreach (var ts in tsList)
            {
                Parameters.Add(ts);
            }

            foreach (var ti in tiList)
            {
                Parameters.Add(ti);
            }

            foreach (var parameter in otherParameters)
            {
                Parameters.Add(parameter);
            }

            // Init is called on the rebuilt list before NumTs/NumTi are updated.
            Init();

            // These totals are derived from the request lists, so they must not be set on their
            // own.
            NumTs = (ushort)tsList.Count;
            NumTi = (ushort)tiList.Count;

            OnPropertyChanged(nameof(TsVisibility));
            OnPropertyChanged(nameof(TiVisibility));
        }

        #endregion
    }
}
