/*
 * Configures a polled IEC 61850 device: fixed type, protocol and view visibilities, TCP with
 * keep-alive, and Ts, Ti and Tu counts whose setters resize the device's parameter list.
 * Parameters starts with a single TsOprosa entry, and the DI, AI and DO views filter the list by
 * type. The ImportScl command opens a modal wizard. Copying is split between CopyNumParameters,
 * which sets the counts without resizing, and CopySpecific, which copies the client and matches Ts
 * and Ti parameters by position.
 */
using PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850;
using PeldeZa.Encs.Common;
using PeldeZa.Properties;
using EnsCommon;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel
{
    public class Iec61850Device : Device
    {
        private Iec61850MmsReportWizard _subscriberWizard;

        public override TypePollingDeviceEnum Type => TypePollingDeviceEnum.Iec61850;

        public override TypePollingProtocolEnum Protocol => TypePollingProtocolEnum.IEC61850;

        public override bool IsTcpAvailable => true;

        public override Visibility Iec61850ClientVisibility => Visibility.Visible;

        public override System.Windows.Visibility TimeoutAfterReceiveVisibility => Visibility.Collapsed;

        public override Visibility IpVisibility => Encs3mEXFeatures.DeviceIpVisibility(_viewModel, this);
        
        public override Visibility NumTsVisibility => Visibility.Visible;

        public override Visibility NumTiVisibility => Visibility.Visible;

        public override Visibility NumTuVisibility => Visibility.Visible;

        public override bool IsHasAddress => false;

        public override bool IsHasGroups => true;

        public override bool IsNumericDevice => true;

        /// <summary>
        /// Stores the count first, then resizes the Ts parameters from the stored value, then
        /// notifies; NumTi and NumTu follow the same order.
        /// </summary>
        public override ushort NumTs
        {
            get => _numTC;
            set
            {
                SetNumTsWithoutUpdate(value);
                UpdateDynamicParameters(_numTC, ParameterTypeEnum.Ts);
                OnPropertyChanged(nameof(NumTs));
                OnPropertyChanged(nameof(NumTsString));
            }
        }

        public override ushort NumTi
        {
            get => _numTI;
            set
            {
                SetNumTiWithoutUpdate(value);
                UpdateDynamicParameters(_numTI, ParameterTypeEnum.Ti);
                OnPropertyChanged(nameof(NumTi));
                OnPropertyChanged(nameof(NumTiString));
                OnPropertyChanged("TiVisibility");
            }
        }

        public override ushort NumTu
        {
            get => _numTU;
            set
            {
                // Tu is capped at 2048 before it is stored; Ts and Ti are not capped here.
                if (value > 2048) value = 2048;
                SetNumTuWithoutUpdate(value);
                UpdateDynamicParameters(_numTU, ParameterTypeEnum.Tu);
                OnPropertyChanged(nameof(NumTu));
                OnPropertyChanged(nameof(NumTuString));
            }
        }

        public List<ParameterAddress> ParametersDI => Parameters
            .Where(p => p.ParameterType == ParameterTypeEnum.Ts)
            .ToList();

        public List<ParameterAddress> ParametersAI => Parameters
            .Where(p => p.ParameterType == ParameterTypeEnum.Ti)
            .ToList();

        public List<ParameterAddress> ParametersDO => Parameters
            .Where(p => p.ParameterType == ParameterTypeEnum.Tu)
            .ToList();

        public virtual ClientClass Client { get; set; }

        public DelegateCommand ImportScl { get; set; }

        public Iec61850Device(Encs3mEXViewModel viewModel) : base(viewModel)
        {
            // The status entry is a plain ParameterAddress of type TsOprosa, so the type filters
            // in CopySpecific keep it out of the Iec61850ParameterAddress casts.
            Parameters = new ObservableCollection<ParameterAddress>
            {
                new ParameterAddress(Localization.TsState, ParameterTypeEnum.TsOprosa, this, viewModel)
            };
            Client = new ClientClass(viewModel);

            ImportScl = new DelegateCommand(p =>
            {
                ImportSclFile();
            });

            // Keep-alive defaults are set before Init runs.
            TcpKeepAlive = true;
            TcpKeepAliveInterval = 60;

            Init();
        }

        private void ImportSclFile()
        {
            _subscriberWizard = new Iec61850MmsReportWizard(_viewModel, this);
            _subscriberWizard.ShowDialog();
        }

        public override void UpdateVersion()
        {
            UpdatePort();
        }

        /// <summary>
        /// Only the stored counts change here; the parameter lists are not resized.
        /// </summary>
        public override void CopyNumParameters(Device device)
        {
            SetNumTsWithoutUpdate(device.NumTs);
            SetNumTiWithoutUpdate(device.NumTi);
            SetNumTuWithoutUpdate(device.NumTu);
        }

        /// <summary>
        /// The cast throws if device is not an Iec61850Device. The Ts parameters, and then the Ti
        /// parameters, of both devices are paired by their order within each type, and each target
        /// copies its source. The source must have at least as many of each type, or the indexing
        /// throws. Tu parameters are not copied by this method.
        /// </summary>
        public override void CopySpecific(Device device)
        {
            Iec61850Device iec61850Device = (Iec61850Device)device;

            Client.Copy(iec61850Device.Client);

            List<Iec61850ParameterAddress> currentDI = Parameters.Where(x => x.ParameterType == ParameterTypeEnum.Ts).Select(x => (Iec61850ParameterAddress)x).ToList();
            List<Iec61850ParameterAddress> copyDI = iec61850Device.Parameters.Where(x => x.ParameterType == ParameterTypeEnum.Ts).Select(x => (Iec61850ParameterAddress)x).ToList();
            for (int i = 0; i < currentDI.Count; i++)
            {
                currentDI[i].Copy(copyDI[i]);
            }

            List<Iec61850ParameterAddress> currentAI = Parameters.Where(x => x.ParameterType == ParameterTypeEnum.Ti).Select(x => (Iec61850ParameterAddress)x).ToList();
            List<Iec61850ParameterAddress> copyAI = iec61850Device.Parameters.Where(x => x.ParameterType == ParameterTypeEnum.Ti).Select(x => (Iec61850ParameterAddress)x).ToList();
            for (int i = 0; i < currentAI.Count; i++)
            {
                currentAI[i].Copy(copyAI[i]);
            }
        }
    }
}
