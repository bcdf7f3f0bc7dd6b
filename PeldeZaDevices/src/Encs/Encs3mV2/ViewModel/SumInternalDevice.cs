/*
 * Models an internal device with no address and no polling protocol, whose discrete inputs are
 * logic or double entries of type SumInternalDeviceParameterAddressTs. Count setters clamp
 * requests to 64 and insert or remove entries in Parameters. They then call UpdateParameters,
 * which refreshes the view model's channel addressing and every
 * SumInternalDeviceParameterAddressTi entry. The DI, AI and poll subsets are rebuilt from
 * Parameters on each read, and ListInternalParametesDI offers other devices' discrete signals as
 * sources. A command opens a LogicViewer for this device.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using PeldeZa.Encs.Common;
using PeldeZa.Properties;
using EnsCommon;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
    public class SumInternalDevice : Device
    {
        /// <summary>
        /// Holds the most recently opened LogicViewer; each command invocation replaces it.
        /// </summary>
        private LogicViewer _logicViewer;
        /// <summary>
        /// Requested logic and double DI counts, already clamped to 64; the matching getters report
        /// the actual counts in Parameters instead.
        /// </summary>
        private UInt16 _numLogicTs;
        private UInt16 _numDoubleTs;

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

        public override Visibility LogicVisibility
        {
            get { return Visibility.Visible; }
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
            get { return Visibility.Collapsed; }
        }

        public override UInt16 NumTs
        {
            set
            {
                // Requests above 64 are clamped, so 100 becomes 64.
                if (value > 64)
                    value = 64;
                SetNumTsWithoutUpdate(value);

                UpdateDynamicParameters(_numTC, ParameterTypeEnum.Ts);
                OnPropertyChanged("NumTs");
                OnPropertyChanged("NumTsString");
                OnPropertyChanged("TsVisibility");
            }
            // Counts all SumInternalDeviceParameterAddressTs entries, logic and double together,
            // rather than returning a stored value.
            get { return (UInt16)ParametersDI.Count; }
        }

        public UInt16 NumLogicTs
        {
            set
            {
                // The clamped target is stored for UpdateNumLogicTs, which does the actual
                // rebuild.
                _numLogicTs = value > 64 ? (UInt16) 64 : value;
                UpdateNumLogicTs();
            }
            get { return (UInt16) ParametersLogicDI.Count; }
        }

        public void UpdateNumLogicTs()
        {
            // New logic entries are inserted from index NumTs, the current total DI count;
            // shrinking removes the tail of the logic subset, so with 5 logic entries and a target
            // of 3 the 4th and 5th go.
            UpdateDynamicParametersDiWithoutUpdate(ParametersLogicDI, _numLogicTs, NumTs, false);
            UpdateParameters();
            OnPropertyChanged("NumLogicTs");
        }

        public override bool NumDoubleTsAvailable
        {
            get
            {
                // Depends on the view model's feature set, not on this instance.
                return Encs3mV2Features.Device_SumInternal_DI_IsSupportDouble(_viewModel);
            }
        }

        public UInt16 NumDoubleTs
        {
            set
            {
                _numDoubleTs = value > 64 ? (UInt16) 64 : value;
                UpdateNumDoubleTs();
            }
            // Counts the DI entries whose IsLogic is false.
            get { return (UInt16) ParametersDoubleDI.Count; }
        }

        public virtual string NumDoubleTsString
        {
            get { return NumDoubleTs.ToString(); }
            set
            {
                NumDoubleTs = InputValueValidator.ConvertToUint16Valid(value, NumDoubleTs);
            }
        }
        
        public void UpdateNumDoubleTs()
        {
            // The start index is the current number of double entries, so new ones are inserted
            // from that position in Parameters.
            UpdateDynamicParametersDiWithoutUpdate(ParametersDoubleDI, _numDoubleTs, ParametersDoubleDI.Count, true);
            UpdateParameters();
            OnPropertyChanged("NumDoubleTs");
            OnPropertyChanged("NumDoubleTsString");
        }

        /// <summary>
        /// Edits Parameters directly to bring the group in `parameters` to `num` entries; it
        /// neither calls UpdateParameters nor raises notifications, which the callers do
        /// afterwards.
        /// </summary>
        public void UpdateDynamicParametersDiWithoutUpdate(List<ParameterAddress> parameters, UInt16 num, int startIndex, bool isDoubleTS = false)
        {
            int curNum = parameters.Count;
            if (num > curNum)
            {
                for (int i = 0; i < num - curNum; i++)
                {
                    // Logic entries get a null name. Double entries are named from
                    // Localization.DoubleTs and a number taken from ParametersDoubleDI, which is
                    // queried again on every pass.
                    string name = null;
                    if (isDoubleTS)
                        name = string.Format("{0} {1}", Localization.DoubleTs, ParametersDoubleDI.Count + 1);
                    var newParam = new SumInternalDeviceParameterAddressTs(name, this, _viewModel);
                    if (isDoubleTS)
                        newParam.LogicalType = (byte) SumInternalParameterAddressTsLogicalTypeEnum.DoubleTs;
                    ParameterInit(newParam);
                    // Entries go to consecutive positions startIndex, startIndex+1 and onward; an
                    // index past the end of Parameters makes Insert throw
                    // ArgumentOutOfRangeException.
                    Parameters.Insert(startIndex + i, newParam);
                }
            }
            else if (num < curNum)
            {
                // `parameters` is a snapshot list, so its indexes stay fixed while entries are
                // removed from Parameters; with 5 entries and num 3, snapshot items 3 and 4 are
                // removed.
                for (int i = 0; i < curNum - num; i++)
                {
                    if (num + i < parameters.Count)
                        Parameters.Remove(parameters[num + i]);
                }
            }
        }



        public override bool IsNumericDevice
        {
            get { return true; }
        }

        public override Visibility NumTiVisibility
        {
            get { return Visibility.Visible; }
        }

        public override UInt16 NumTi
        {
            set
            {
                if (value > 64)
                    value = 64;
                SetNumTiWithoutUpdate(value);
                UpdateDynamicParameters(_numTI, ParameterTypeEnum.Ti);
                OnPropertyChanged("NumTi");
                OnPropertyChanged("NumTiString");
                OnPropertyChanged("TiVisibility");
            }
            // Returns the stored clamped count, whereas NumTs counts entries.
            get { return _numTI; }
        }

        public override void SetNumTiWithoutUpdateAndCheck(UInt16 numTi)
        {
            // Only clamps and stores the count; no entries are added or removed and nothing is
            // notified.
            _numTI = numTi > 64 ? (UInt16) 64 : numTi;
        }

        #region ParameterInternalLists

        /// <summary>
        /// Lists the Ts and TsOprosa parameters of every device in the view model's addressing
        /// except this one.
        /// </summary>
        public virtual List<ParameterAddress> ListInternalParametesDI
        {
            get
            {
                return
                    _viewModel.ChannelsAdressing.ParametersAdressing.Where(
                        p => ((p.ParameterType == ParameterTypeEnum.Ts || p.ParameterType == ParameterTypeEnum.TsOprosa)
                              && p.ParentDevice != this)).ToList();
            }
        }


        /// <summary>
        /// Each subset property builds a new list on every read, so changing a returned list does
        /// not change Parameters.
        /// </summary>
        public List<ParameterAddress> ParametersDI
        {
            get
            {
                return
                    Parameters.Where(
                        p =>
                            (p is SumInternalDeviceParameterAddressTs)).ToList();
            }
        }

        public List<ParameterAddress> ParametersLogicDI
        {
            get
            {
                // The cast holds because ParametersDI contains only
                // SumInternalDeviceParameterAddressTs entries.
                return
                    ParametersDI.Where(
                        p => ((SumInternalDeviceParameterAddressTs)p).IsLogic).ToList();
            }
        }

        public List<ParameterAddress> ParametersDoubleDI
        {
            get
            {
                return
                    ParametersDI.Where(
                        p => !((SumInternalDeviceParameterAddressTs)p).IsLogic).ToList();
            }
        }

        public List<ParameterAddress> ParametersAI
        {
            get
            {
                return
                    Parameters.Where(
                        p => (p.ParameterType == ParameterTypeEnum.Ti)).ToList();
            }
        }

        public List<ParameterAddress> ParametersDIPoll
        {
            get
            {
                return
                    Parameters.Where(
                        p => (p.ParameterType == ParameterTypeEnum.TsOprosa)).ToList();
            }
        }

        #endregion

        public bool IsSupportTimer()
        {
            return Encs3mV2Features.DeviceSumInternal_DI_IsSupportTimeOperation(_viewModel);

        }

        public bool IsSupportRsFf()
        {
            return Encs3mV2Features.Device_SumInternal_DI_IsSupportRsTrigger(_viewModel);
        }

        #region LogicViewerThings

        public string LogicViewerDescription
        {
            get { return "Logic Editor"; }
        }

        public DelegateCommand LogicViewer { get; set; }

        private void ShowLogicViewer()
        {
            // A new viewer is created on each call.
            _logicViewer = new LogicViewer(_viewModel, this);
            _logicViewer.Show();
        }

        #endregion

        public SumInternalDevice(Encs3mV2ViewModel viewModel) : base(viewModel)
        {
            Parameters = new System.Collections.ObjectModel.ObservableCollection<ParameterAddress>()
            {
                new ParameterAddress(Localization.TsState, ParameterTypeEnum.TsOprosa, this, viewModel),
            };

            // Runs before Init, while Parameters holds only the poll-state entry.
            UpdateParameters();
            Init();
            LogicViewer = new DelegateCommand(p =>
            {
                ShowLogicViewer();
            });
            DisableTsOprosa = true;
        }

        public override void UpdateParameters()
        {
            // Channel addressing is refreshed first, then each SumInternalDeviceParameterAddressTi
            // entry; other entries are skipped.
            _viewModel.ChannelsAdressing.UpdateParameters();
            foreach (var item in Parameters)
            {
                if (item is SumInternalDeviceParameterAddressTi)
                {
                    ((SumInternalDeviceParameterAddressTi) item).UpdateParameters();
                }
            }
        }

        public override void Copy(Device device)
        {
            // The double TS, logic TS and TI counts are set through their properties, which
            // rebuild Parameters to the source's layout, and then entries are copied by position.
            // `device` must be a SumInternalDevice.
            var source = (SumInternalDevice)device;
            // The TS count is stored without rebuilding; the double and logic setters that follow
            // insert or remove the entries.
            SetNumTsWithoutUpdate(device.NumTs);
            NumDoubleTs = source.NumDoubleTs;
            // Applied after the double count, so the NumTs start index it uses already includes
            // the copied double entries.
            NumLogicTs = source.NumLogicTs;
            NumTi = device.NumTi;
            // Copying stops at the shorter of the two lists, so surplus entries on either side are
            // left unchanged.
            for (int i = 0; i < Parameters.Count && i < device.Parameters.Count; i++)
            {
                Parameters[i].Copy(device.Parameters[i]);
            }
        }
    }

    

}
