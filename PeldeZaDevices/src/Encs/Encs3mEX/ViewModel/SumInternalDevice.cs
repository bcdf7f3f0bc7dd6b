/*
 * Models an internal device that has no address or protocol and computes its own TS and TI
 * entries. Its Parameters collection starts with one TS-state entry and grows with logic TS,
 * two-position TS and TI entries. Their counts are set through properties capped at 64, and each
 * setter rebuilds Parameters and then calls UpdateParameters. That call refreshes the view model's
 * channel addressing and lets every TI entry drop sources that have vanished. The TS count getters
 * read the live collection, while the setters store their targets in fields.
 */
using PeldeZa.Devices.Encs.Encs3mEX.Model;
using PeldeZa.Encs.Common;
using PeldeZa.Properties;
using EnsCommon;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel
{
    public class SumInternalDevice : Device
    {
        public override TypePollingDeviceEnum Type
        {
            get { return TypePollingDeviceEnum.SumInternal; }
        }

        public override TypePollingProtocolEnum Protocol
        {
            get { return TypePollingProtocolEnum.None; }
        }

        public override Visibility SumInternalDeviceParameterVisibility
        {
            get { return Visibility.Visible; }
        }

        public override Visibility LogicVisibility { get { return Visibility.Visible; } }

        public override bool IsHasAddress { get { return false; } }
        public override bool IsHasGroups { get { return true; } }

        public override Visibility TimeoutAfterReceiveVisibility { get { return Visibility.Collapsed; } }

        #region Количество параметров

        /// <summary>
        /// Returns the number of TS-class entries in Parameters (logic and two-position together),
        /// not a stored target.
        /// </summary>
        public override UInt16 NumTs
        {
            get
            {
                return (ushort)ParametersDI.Count;
            }

            set
            {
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
        /// Логические ТС.
        /// </summary>
        private UInt16 _numLogicTs;
        /// <summary>
        /// The getter counts logic entries live, while the setter stores a target of at most 64 and
        /// rebuilds the collection from it.
        /// </summary>
        public UInt16 NumLogicTs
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

                _numLogicTs = value > 64 ? (UInt16)64 : value;

                UpdateNumLogicTs();
            }
        }

        public void UpdateNumLogicTs()
        {
            // New logic entries are inserted from index NumTs onward. For example, with Parameters
            // holding the state entry, two logic entries and one two-position entry, NumTs is 3. A
            // new logic entry then goes to index 3, just before the two-position one.
            UpdateDynamicParametersDiWithoutUpdate(ParametersLogicDI, _numLogicTs, NumTs);

            UpdateParameters();

            OnPropertyChanged("NumLogicTs");
        }

        public override bool NumDoubleTsAvailable
        {
            get
            {
                return Encs3mEXFeatures.Device_SumInternal_DI_IsSupportDouble(_viewModel);
            }
        }

        /// <summary>
        /// "Двухпозиционные ТС".
        /// </summary>
        private UInt16 _numDoubleTs;
        /// <summary>
        /// The getter counts two-position entries live, while the setter stores a target of at most
        /// 64 and rebuilds.
        /// </summary>
        public UInt16 NumDoubleTs
        {
            get
            {
                return (ushort)ParametersDoubleDI.Count;
            }

            set
            {
                _numDoubleTs = value > 64 ? (UInt16)64 : value;

                UpdateNumDoubleTs();
            }
        }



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
        /// Обновление параметров "Двухпозиционные ТС".
        /// </summary>
        public void UpdateNumDoubleTs()
        {
            // New two-position entries are inserted starting at the current number of two-position
            // entries, counted from the start of Parameters. With none present, the first two go
            // to indexes 0 and 1.
            UpdateDynamicParametersDiWithoutUpdate(ParametersDoubleDI, _numDoubleTs, ParametersDoubleDI.Count, isDoubleTS: true);

            UpdateParameters();

            OnPropertyChanged("NumDoubleTs");
            OnPropertyChanged("NumDoubleTsString");
        }

        /// <summary>
        /// Brings the entries of the given list to num. Growing inserts new TS entries into
        /// Parameters at startIndex, startIndex + 1 and so on. Shrinking removes the list's entries
        /// from position num onward; five entries and num 3 remove the fourth and fifth. The lists
        /// this class passes are fresh copies from ToList, so their indexes stay fixed while
        /// Parameters changes. UpdateParameters is left to the callers.
        /// </summary>
        public void UpdateDynamicParametersDiWithoutUpdate(List<ParameterAddress> parameters,
                                                        UInt16 num,
                                                        int startIndex,
                                                        bool isDoubleTS = false)
        {
            int countNow = parameters.Count;

            // если количество больше, добавляем необходимое кол-во в конец
            if (num > countNow)
            {
                for (int i = 0; i < num - countNow; i++)
                {
                    string name = null;
                    if (isDoubleTS)
                    {
                        // Numbered from the live count, which includes entries inserted earlier in
                        // this loop, so two entries added to two existing ones are named 3 and 4.
                        name = string.Format("{0} {1}", Localization.DoubleTs, ParametersDoubleDI.Count + 1);
                    }
                    SumInternalDeviceParameterAddressTs parameter = new SumInternalDeviceParameterAddressTs(name, this, _viewModel);
                    if (isDoubleTS)
                    {
                        // Setting 5 makes the entry two-position, which moves it out of
                        // ParametersLogicDI and also gives it two inputs through the LogicalType
                        // setter.
                        parameter.LogicalType = 5;
                    }
                    ParameterInit(parameter);
                    Parameters.Insert(startIndex + i, parameter);
                }
                return;
            }

            // если количество меньше, удаляем необходимое кол-во
            if (num < countNow)
            {
                for (int i = 0; i < countNow - num; i++)
                {
                    if (num + i < parameters.Count)
                    {
                        Parameters.Remove(parameters[num + i]);
                    }
                }
            }
        }
        #endregion

        #region Номера технологических параметров

        public override bool IsNumericDevice { get { return true; } }

        public override Visibility NumTiVisibility { get { return Visibility.Visible; } }

        public override UInt16 NumTi
        {
            get
            {
                // Unlike the TS counts, this returns the stored target rather than counting
                // entries.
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

        public override void SetNumTiWithoutUpdateAndCheck(UInt16 numTi)
        {
            // Caps the stored count at 64 without rebuilding Parameters.
            _numTI = numTi > 64 ? (UInt16)64 : numTi;
        }

        public virtual List<ParameterAddress> ListInternalParametesDI
        {
            get
            {
                // Candidate sources for TS inputs: the TS and TS-state parameters in the channel
                // addressing list, excluding those that belong to this device.
                var parameters = _viewModel.ChannelsAdressing.ParametersAdressing.Where(p => (p.ParameterType == ParameterTypeEnum.Ts || p.ParameterType == ParameterTypeEnum.TsOprosa) && p.ParentDevice != this).ToList();
                return parameters;
            }
        }


        /// <summary>
        /// Все параметры входов ДИ.
        /// </summary>
        public List<ParameterAddress> ParametersDI
        {
            get
            {
                return Parameters.Where(p => p is SumInternalDeviceParameterAddressTs).ToList();
            }
        }

        /// <summary>
        /// Логические параметры входов ДИ.
        /// </summary>
        public List<ParameterAddress> ParametersLogicDI
        {
            get
            {
                return ParametersDI.Where(p => ((SumInternalDeviceParameterAddressTs)p).IsLogic).ToList();
            }
        }

        /// <summary>
        /// Двухпозиционные параметры входов ДИ.
        /// </summary>
        public List<ParameterAddress> ParametersDoubleDI
        {
            get
            {
                // Complement of ParametersLogicDI: every TS entry lands in exactly one of the two
                // lists, decided by whether LogicalType is 5.
                return ParametersDI.Where(p => !((SumInternalDeviceParameterAddressTs)p).IsLogic).ToList();
            }
        }

        /// <summary>
        /// Параметры ТИ.
        /// </summary>
        public List<ParameterAddress> ParametersAI
        {
            get
            {
                return Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Ti).ToList();
            }
        }

        /// <summary>
        /// Все параметры по опросу ДИ.
        /// </summary>
        public List<ParameterAddress> ParametersDIPoll
        {
            get
            {
                return Parameters.Where(p => p.ParameterType == ParameterTypeEnum.TsOprosa).ToList();
            }
        }

        #endregion

        #region Просмотр логических схем
        public string LogicViewerDescription
        {
            get
            {
                return "Logic Editor";
            }
        }
        public DelegateCommand LogicViewer { get; set; }

        LogicViewer _logicViewer;
        /// <summary>
        /// Each call opens a new viewer for this device, and the field keeps only the latest one.
        /// </summary>
        void ShowLogicViewer()
        {
            _logicViewer = new LogicViewer(_viewModel, this);
            _logicViewer.Show();
        }
        #endregion


        public SumInternalDevice(Encs3mEXViewModel viewModel)
            : base(viewModel)
        {
            // The TS-state entry is created first, so it sits at index 0 before any other entry is
            // added.
            Parameters = new ObservableCollection<ParameterAddress>()
            {
                new ParameterAddress(Localization.TsState, ParameterTypeEnum.TsOprosa, this, viewModel),
            };

            UpdateParameters();

            Init();

            LogicViewer = new DelegateCommand((p => ShowLogicViewer()));

            DisableTsOprosa = true;
        }

        public override void UpdateParameters()
        {
            // The channel addressing list is refreshed first, because each TI entry then checks
            // its elements against it.
            this._viewModel.ChannelsAdressing.UpdateParameters();

            foreach (ParameterAddress parameter in Parameters)
            {
                if (parameter is SumInternalDeviceParameterAddressTi)
                {
                    ((SumInternalDeviceParameterAddressTi)parameter).UpdateParameters();
                }
            }
        }

        /// <summary>
        /// The double TS, logic TS and TI counts are set through their properties, which rebuild
        /// Parameters to the source's layout; the entries are then copied by position. The source
        /// must be a SumInternalDevice.
        /// </summary>
        public override void Copy(Device device)
        {
            // The cast requires the argument to be a SumInternalDevice.
            var source = (SumInternalDevice)device;
            SetNumTsWithoutUpdate(device.NumTs);
            NumDoubleTs = source.NumDoubleTs;
            NumLogicTs = source.NumLogicTs;
            NumTi = device.NumTi;

            // Copying stops at the shorter collection. If the source holds a different class at
            // some position, that entry's own Copy fails its cast.
            for (int i = 0; i < this.Parameters.Count && i < device.Parameters.Count; i++)
            {
                Parameters[i].Copy(device.Parameters[i]);
            }
        }
    }
}
