using PeldeZa.Encs.Common;
using PeldeZa.Properties;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    /// <summary>
    /// Internal summing device with no protocol and no address. Its TS entries are
    /// SumInternalDeviceParameterAddressTs items, split into logic entries (IsLogic) and double
    /// entries (!IsLogic). TI entries sit in the same Parameters collection.
    /// </summary>
    public class SumInternalDevice : Device
    {
        #region для окна с логикой ДИ

        private LogicViewer _logicViewer;

        #endregion

        #region переменные

        /// <summary>
        /// количество логических / расчётных ТС во внутреннем устройстве
        /// </summary>
        private ushort _numLogicTs;

        /// <summary>
        /// количество двойных ТС во внутреннем устройстве
        /// </summary>
        private ushort _numDoubleTs;

        #endregion

        #region свойства

        public override TypePollingDeviceEnum Type
        {
            get { return TypePollingDeviceEnum.SumInternal; }
        }

        public override TypePollingProtocolEnum Protocol
        {
            get { return TypePollingProtocolEnum.None; }
        }

        /// <summary>
        /// вернёт Visible если во внутреннем устройстве можно настраивать количество параметров
        /// </summary>
        public override Visibility SumInternalDeviceParameterVisibility
        {
            get
            {
                return Visibility.Visible;
            }
        }

        /// <summary>
        /// вернёт Visible если в данном устройстве возможно настроить количество логических/расчётных ТС
        /// </summary>
        public override Visibility LogicVisibility
        {
            get
            {
                return Visibility.Visible;
            }
        }

        public override bool IsHasAddress
        {
            get { return false; }
        }

        public override bool IsHasGroups
        {
            get { return true; }
        }

        public override Visibility TimeoutAfterReceiveVisibility
        {
            get
            {
                return Visibility.Collapsed;
            }
        }

        #region кол-во ТС

        /// <summary>
        /// NumTs counts all SumInternalDeviceParameterAddressTs entries, logic and double together.
        /// The TS state entry is not counted.
        /// </summary>
        public override ushort NumTs
        {
            get
            {
                return (ushort)ParametersDI.Count;
            }

            set
            {
                // Capped at 64, so an entry of 100 becomes 64 before the parameters are rebuilt.
                if (value > 64)
                {
                    value = 64;
                }

                SetNumTsWithoutUpdate(value);

                UpdateDynamicParameters(_numTC, ParameterTypeEnum.Ts);

                OnPropertyChanged("NumTs");
                OnPropertyChanged("NumTsString");
                OnPropertyChanged("TsVisibility");
            }
        }

        /// <summary>
        /// количество логических/расчётных ТС
        /// </summary>
        public ushort NumLogicTs
        {
            get
            {
                return (ushort)ParametersLogicDI.Count;
            }
            set
            {
                if (value > 64)
                {
                    value = 64;
                }

                _numLogicTs = value > 64 ? (ushort)64 : value;

                // _numLogicTs is the requested count. The getter returns the actual number of
                // logic entries present in Parameters.
                UpdateNumLogicTs();
            }
        }

        /// <summary>
        /// обновляет количество логических/расчётных ТС
        /// </summary>
        public void UpdateNumLogicTs()
        {
            // NumTs is passed as startIndex, so new logic entries go into Parameters starting at
            // position NumTs.
            UpdateDynamicParametersDiWithoutUpdate(ParametersLogicDI, _numLogicTs, NumTs);
            UpdateParameters();
            OnPropertyChanged("NumLogicTs");
        }

        /// <summary>
        /// вернёт true если доступна настройка кол-ва двойных ТС
        /// </summary>
        public override bool NumDoubleTsAvailable
        {
            get
            {
                return Encm3V5Features.Device_SumInternal_DI_IsSupportDouble(_viewModel);
            }
        }

        /// <summary>
        /// количество двойных ТС
        /// </summary>
        public ushort NumDoubleTs
        {
            get
            {
                return (ushort)ParametersDoubleDI.Count;
            }
            set
            {
                // Capped at 64, the same as the logic and TI counts.
                _numDoubleTs = value > 64 ? (ushort)64 : value;
                UpdateNumDoubleTs();
            }
        }

        /// <summary>
        /// строковое представление количества двойных ТС
        /// </summary>
        public virtual string NumDoubleTsString
        {
            get
            {
                return NumDoubleTs.ToString();
            }
            set
            {
                NumDoubleTs = InputValueValidator.ConvertToUint16Valid(value, NumDoubleTs);
            }
        }

        /// <summary>
        /// обновляет количество двойных ТС
        /// </summary>
        public void UpdateNumDoubleTs()
        {
            // isDoubleTS marks each new entry as TSDouble and gives it a numbered label. The label
            // uses the current double count plus one, so with two double entries present, the
            // first new one is numbered 3.
            UpdateDynamicParametersDiWithoutUpdate(ParametersDoubleDI, _numDoubleTs, ParametersDoubleDI.Count, true);
            UpdateParameters();
            OnPropertyChanged("NumDoubleTs");
            OnPropertyChanged("NumDoubleTsString");
        }

        /// <summary>
        /// обновляет параметры с учётом введённого пользователем количества и типа параметра
        /// </summary>
        /// <param name="parameters">коллекция параметров, по которой будет осуществленять обновление</param>
        /// <param name="num">количество параметров в коллекции</param>
        /// <param name="startIndex">индекс для всатвки</param>
        /// <param name="isDoubleTS">является ли параметр двойным ТС</param>
        public void UpdateDynamicParametersDiWithoutUpdate(List<ParameterAddress> parameters, ushort num, int startIndex, bool isDoubleTS = false)
        {
            // Brings the given subset to num entries by inserting into or removing from
            // Parameters. parameters is a snapshot taken before any change. No notifications are
            // raised here; the callers run UpdateParameters and raise them.
            int currentNum = parameters.Count;

            if (num > currentNum) // пользователь ввёл количество параметров больше,чем есть в коллекции - создаём
            {
                // Growing from 2 to 5 creates 3 entries and inserts them at startIndex, startIndex
                // + 1 and startIndex + 2. Each entry goes through ParameterInit before it is
                // inserted.
                for (int i = 0; i < num - currentNum; i++)
                {
                    string desc = null;
                    if (isDoubleTS)
                    {
                        desc = string.Format("{0} {1}", Localization.DoubleTs, ParametersDoubleDI.Count + 1);
                    }

                    SumInternalDeviceParameterAddressTs param = new SumInternalDeviceParameterAddressTs(desc, this, _viewModel);

                    if (isDoubleTS)
                    {
                        param.LogicalType = (int)SumInternalDeviceParameterAddressLogicalType.DoubleDi;
                    }

                    ParameterInit(param);

                    Parameters.Insert(startIndex + i, param);
                }

            }
            else if (num < currentNum) // пользователь ввёл количество параметров меньше, чем есть в коллекции - удаляем
            {
                // Shrinking removes the tail of the snapshot, from position num up to currentNum -
                // 1. Going from 5 to 2 removes the 3rd to 5th entries of the subset.
                for (int i = 0; i < currentNum - num; i++)
                {
                    if (num + i < parameters.Count)
                    {
                        Parameters.Remove(parameters[num + i]);
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// вернёт true если устройство является "числовым"
        /// </summary>
        public override bool IsNumericDevice
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// вернёт текущую видимость для количества ТИ
        /// </summary>
        public override Visibility NumTiVisibility
        {
            get
            {
                return Visibility.Visible;
            }
        }

        #region кол-во ТИ

        public override ushort NumTi
        {
            get
            {
                return _numTI;
            }

            set
            {
                if (value > 64)
                {
                    value = 64;
                }

                SetNumTiWithoutUpdate(value);

                UpdateDynamicParameters(_numTI, ParameterTypeEnum.Ti);

                OnPropertyChanged("NumTi");
                OnPropertyChanged("NumTiString");
                OnPropertyChanged("TiVisibility");
            }
        }

        /// <summary>
        /// устанавливает количество ТИ в устройстве, без обновления и без проверки на правильность
        /// </summary>
        public override void SetNumTiWithoutUpdateAndCheck(ushort numTi)
        {
            // Even on this path the count is capped at 64, so 70 is stored as 64.
            _numTI = numTi > 64 ? (ushort)64 : numTi;
        }

        #endregion

        /// <summary>
        /// Вернёт цепочку параметров, которые можно использовать в логике ДИ
        /// </summary>
        public virtual List<ParameterAddress> ListInternalParametesDI
        {
            get
            {
                // Collects TS and TS-poll parameters from every device in the channel addressing.
                // This device's own parameters are left out, so the logic cannot refer to its own
                // outputs.
                return _viewModel.ChannelsAdressing.ParametersAdressing.Where(p =>
                       (p.ParameterType == ParameterTypeEnum.Ts || p.ParameterType == ParameterTypeEnum.TsOprosa)
                       && p.ParentDevice != this).ToList();
            }
        }

        /// <summary>
        /// вернёт текущую коллекцю параметров с типом "Sum_internal_di_ts"
        /// </summary>
        public List<ParameterAddress> ParametersDI
        {
            get
            {
                // Each of these properties builds a new list on every read. Adding to or removing
                // from the result does not change Parameters.
                return Parameters.Where(p => p is SumInternalDeviceParameterAddressTs).ToList();
            }
        }

        /// <summary>
        /// вернёт текущую коллекцю параметров с типом "Logic" ("Sum_internal_di_ts")
        /// </summary>
        public List<ParameterAddress> ParametersLogicDI
        {
            get
            {
                // выбираем только "Logic" среди списка параметров с типом "Sum_internal_di_ts"
                return ParametersDI.Where(p => ((SumInternalDeviceParameterAddressTs)p).IsLogic).ToList();
            }
        }

        /// <summary>
        /// вернёт текущую коллекцю параметров с типом "Double" ("Sum_internal_di_ts")
        /// </summary>
        public List<ParameterAddress> ParametersDoubleDI
        {
            get
            {
                // выбираем только "Double" среди списка параметров с типом "Sum_internal_di_ts"
                return ParametersDI.Where(p => !((SumInternalDeviceParameterAddressTs)p).IsLogic).ToList();
            }
        }

        /// <summary>
        /// вернёт текущую коллекцю AI параметров
        /// </summary>
        public List<ParameterAddress> ParametersAI
        {
            get
            {
                return Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Ti).ToList();
            }
        }

        /// <summary>
        /// вернёт текущую коллекцю параметров ТС опроса
        /// </summary>
        public List<ParameterAddress> ParametersDIPoll
        {
            get
            {
                return Parameters.Where(p => p.ParameterType == ParameterTypeEnum.TsOprosa).ToList();
            }
        }

        public bool IsSupportRsFf()
        {
            return Encm3V5Features.Device_SumInternal_DI_IsSupportRsTrigger(_viewModel);
        }

        public string LogicViewerDescription
        {
            get
            {
                return "Logic Editor";
            }
        }
        public DelegateCommand LogicViewer { get; set; }

        private void ShowLogicViewer()
        {
            // Each run of the command opens a new window. The field keeps only the latest one, and
            // earlier windows are not closed.
            _logicViewer = new LogicViewer(_viewModel, this);
            _logicViewer.Show();
        }

        #endregion

        public SumInternalDevice(Encm3V5ViewModel viewModel)
            : base(viewModel)
        {
            #region коллекция параметров

            Parameters = new ObservableCollection<ParameterAddress>
                {
                    new ParameterAddress(Localization.TsState, ParameterTypeEnum.TsOprosa, this, viewModel)
                };

            // UpdateParameters runs here, before Init and before the command is created.
            UpdateParameters(); // добавим здесь синхрОпрос для КТС, чтобы при загрузке не было кучи перерисовки

            #endregion

            Init(); // тут вычисляется размер пароля, его ДОЛЖНА вызывать каждая модель!  

            #region команды

            LogicViewer = new DelegateCommand(p =>
                {
                    ShowLogicViewer();
                });

            #endregion

            #region начальные значения

            // без опроса ТС
            // останется TsEnableSynchOprosa = "0"
            // но поле TSOprosa должно вывестись
            DisableTsOprosa = true;

            #endregion
        }

        public override void UpdateParameters()
        {
            // The shared channel addressing is refreshed first, and only then are the TI entries
            // updated.
            _viewModel.ChannelsAdressing.UpdateParameters();

            foreach (ParameterAddress param in Parameters)
            {
                if (param is SumInternalDeviceParameterAddressTi)
                {
                    ((SumInternalDeviceParameterAddressTi)param).UpdateParameters();
                }
            }
        }

        /// <summary>
        /// копирует данные с переданного устройства
        /// </summary>
        /// <param name="device"></param>
        public override void Copy(Device device)
        {
            // The double TS, logic TS and TI counts are set through their properties, which
            // rebuild Parameters to the source's layout before the entries are copied; the source
            // must be a SumInternalDevice.
            var source = (SumInternalDevice)device;
            SetNumTsWithoutUpdate(device.NumTs);
            NumDoubleTs = source.NumDoubleTs;
            NumLogicTs = source.NumLogicTs;
            NumTi = device.NumTi;

            for (int i = 0; i < Parameters.Count && i < device.Parameters.Count; i++)
            {
                // Entries are paired by position, so both devices must list their parameters in
                // the same order.
                Parameters[i].Copy(device.Parameters[i]);
            }
        }
    }
}
