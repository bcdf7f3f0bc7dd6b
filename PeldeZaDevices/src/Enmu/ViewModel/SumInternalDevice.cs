/*
 * Describes an internal device with no polling protocol or address, whose TS and TI parameters are
 * grouped and numerically counted. Setting NumTs or NumTi caps the count at 64, stores it through
 * the base setter, rebuilds the matching dynamic parameters, and then notifies the count, its text
 * and its visibility. The device offers filtered views of its own parameters and of other devices'
 * discrete inputs. It refreshes the view model's addressing together with its own TI entries, and
 * opens a logic editor from a command.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using PeldeZa.Properties;
using EnsCommon;
using System.Windows;

namespace PeldeZa.Devices.Enmu.ViewModel
{
    public class SumInternalDevice : Device
    {
        public override TypePollingDeviceEnum Type => TypePollingDeviceEnum.SumInternal;
        public override TypePollingProtocolEnum Protocol => TypePollingProtocolEnum.None;
        public override Visibility SumInternalDeviceParameterVisibility => Visibility.Visible;
        public override Visibility LogicVisibility => Visibility.Visible;
        public override bool IsHasAddress => false;
        public override bool IsHasGroups  => true;
        public override Visibility TimeoutAfterReceiveVisibility => Visibility.Collapsed;
        public override bool IsNumericDevice => true;
        public override ushort NumTs
        {
            get => _numTC;
            set
            {
                // Counts above 64 are cut to 64 before storing, so NumTs = 100 stores 64;
                // SetNumTsWithoutUpdateAndCheck applies the same cap.
                if (value > 64)
                {
                    value = 64;
                }
                SetNumTsWithoutUpdate(value);
                // Passes the stored field rather than value, so the rebuild uses whatever the base
                // setter kept.
                UpdateDynamicParameters(_numTC, ParameterTypeEnum.Ts);
                OnPropertyChanged("NumTs");
                OnPropertyChanged("NumTsString");
                OnPropertyChanged("TsVisibility");
            }
        }
        public override void SetNumTsWithoutUpdateAndCheck(ushort numTs)
        {
            // Stores the count without rebuilding parameters or notifying, but still applies the
            // 64 cap.
            _numTC = (numTs > 64) ? (ushort)64 : numTs;
        }
        public override Visibility NumTiVisibility => Visibility.Visible;
        public override ushort NumTi
        {
            get => _numTI;
            set
            {
                if (value > 64)
                {
                    value = 64;
                }
                SetNumTiWithoutUpdate(value);
                // Uses the same clamp, rebuild and notify order as NumTs, here for TI parameters.
                UpdateDynamicParameters(_numTI, ParameterTypeEnum.Ti);
                OnPropertyChanged("NumTi");
                OnPropertyChanged("NumTiString");
                OnPropertyChanged("TiVisibility");
            }
        }
        public override void SetNumTiWithoutUpdateAndCheck(ushort numTi)
        {
            _numTI = (numTi > 64) ? (ushort)64 : numTi;
        }

        public SumInternalDevice(EnmuViewModel viewModel) : base(viewModel)
        {
            Parameters = new ObservableCollection<ParameterAddress>
            {
                new ParameterAddress(Localization.TsState, ParameterTypeEnum.TsOprosa, this, viewModel)
            };
            // Refreshes the addressing before Init, while Parameters holds only the poll-state
            // entry.
            UpdateParameters();
            Init();
            LogicViewer = new DelegateCommand(p => { ShowLogicViewer(); });
            // Poll state starts disabled for this device.
            DisableTsOprosa = true;
        }
        /// <summary>
        /// Lists TS and poll-state parameters from every addressed device except this one, so none
        /// of this device's own parameters appear. The list is rebuilt on each read.
        /// </summary>
        public virtual List<ParameterAddress> ListInternalParametesDI => _viewModel.ChannelsAdressing.ParametersAdressing.Where(p => (p.ParameterType == ParameterTypeEnum.Ts || p.ParameterType == ParameterTypeEnum.TsOprosa) && (p.ParentDevice != this)).ToList();         
        public List<ParameterAddress> ParametersDI => Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Ts).ToList();
        public List<ParameterAddress> ParametersAI => Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Ti).ToList();
        public List<ParameterAddress> ParametersDIPoll => Parameters.Where(p => p.ParameterType == ParameterTypeEnum.TsOprosa).ToList();
        public bool IsSupportRsFf()
        {
            return false;
        }
        /// <summary>
        /// Refreshes the shared addressing first, then lets each
        /// SumInternalDeviceParameterAddressTi entry refresh its own state; other entries are
        /// skipped.
        /// </summary>
        public override void UpdateParameters()
        {
            _viewModel.ChannelsAdressing.UpdateParameters();
            foreach (var parameter in Parameters)
            {
                if (parameter is SumInternalDeviceParameterAddressTi)
                {
                    ((SumInternalDeviceParameterAddressTi)parameter).UpdateParameters();
                }
            }
        }

        public string LogicViewerDescription => "Logic Editor";
        public DelegateCommand LogicViewer { get; set; }
        LogicViewer _logicViewer;
        /// <summary>
        /// Each call creates and shows a new editor bound to the view model and this device,
        /// replacing the previous reference.
        /// </summary>
        void ShowLogicViewer()
        {
            _logicViewer = new LogicViewer(_viewModel, this);
            _logicViewer.Show();
        }

        /// <summary>
        /// The device must be a SumInternalDevice, or the cast throws InvalidCastException. The TS
        /// and TI counts are set through their properties, which rebuild Parameters to the
        /// source's counts, then parameters are copied pairwise by index.
        /// </summary>
        public override void Copy(Device device)
        {
            var sumInternalDevice = (SumInternalDevice)device;
            NumTs = device.NumTs;
            NumTi = device.NumTi;
            // If the counts still differ, the loop stops at the shorter list.
            for (int i = 0; i < Parameters.Count && i < device.Parameters.Count; i++)
            {
                Parameters[i].Copy(device.Parameters[i]);
            }
        }
    }
}
