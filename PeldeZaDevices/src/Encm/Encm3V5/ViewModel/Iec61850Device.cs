/*
 * Describes an IEC 61850 polled device. It has a fixed type and protocol, TCP available, the
 * client section and the Ts/Ti/Tu counts visible, no address, and groups enabled. Parameters
 * starts with one TsOprosa entry. The Ts, Ti and Tu count setters call UpdateDynamicParameters and
 * raise notifications, while CopyNumParameters only stores counts. ParametersDI, ParametersAI and
 * ParametersDO filter Parameters by type on every read. ImportScl opens an Iec61850MmsReportWizard
 * on this device, and CopySpecific copies the client and the Ts and Ti parameters position by
 * position.
 */
using PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    public class Iec61850Device : Device
    {
        /// <summary>
        /// Holds the most recently opened wizard, and each import replaces it.
        /// </summary>
        private Iec61850MmsReportWizard _subscriberWizard = null;

        public override TypePollingDeviceEnum Type
        {
            get
            {
                return TypePollingDeviceEnum.Iec61850;
            }
        }

        public override TypePollingProtocolEnum Protocol
        {
            get
            {
                return TypePollingProtocolEnum.IEC61850;
            }
        }

        public override bool IsTcpAvailable
        {
            get
            {
                return true;
            }
        }

        public override Visibility Iec61850ClientVisibility
        {
            get
            {
                return Visibility.Visible;
            }
        }

        public override Visibility TimeoutAfterReceiveVisibility
        {
            get
            {
                return Visibility.Collapsed;
            }
        }

        public override Visibility IpVisibility
        {
            get
            {
                // Decided by Encm3V5Features from the view model and this device.
                return Encm3V5Features.DeviceIpVisibility(_viewModel, this);
            }
        }

        public override Visibility NumTsVisibility
        {
            get
            {
                return Visibility.Visible;
            }
        }

        public override Visibility NumTiVisibility
        {
            get
            {
                return Visibility.Visible;
            }
        }

        public override Visibility NumTuVisibility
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
        public override bool IsNumericDevice
        {
            get { return true; }
        }

        public override ushort NumTs
        {
            get
            {
                return _numTC;
            }
            set
            {
                // The resize that follows reads _numTC as stored by this call, so it uses whatever
                // value the call kept rather than the raw argument.
                SetNumTsWithoutUpdate(value);
                UpdateDynamicParameters(_numTC, ParameterTypeEnum.Ts);
                OnPropertyChanged("NumTs");
                OnPropertyChanged("NumTsString");
            }
        }

        public override ushort NumTi
        {
            get
            {
                return _numTI;
            }
            set
            {
                SetNumTiWithoutUpdate(value);
                UpdateDynamicParameters(_numTI, ParameterTypeEnum.Ti);
                OnPropertyChanged("NumTi");
                OnPropertyChanged("NumTiString");
                // TiVisibility depends on the count, so it is re-raised along with it.
                OnPropertyChanged("TiVisibility");
            }
        }

        public override ushort NumTu
        {
            get
            {
                return _numTU;
            }
            set
            {
                // Values above 2048 are clamped before storing, so setting 3000 leaves NumTu at
                // 2048.
                if (value > 2048)
                {
                    value = 2048;
                }
                SetNumTuWithoutUpdate(value);
                UpdateDynamicParameters(_numTU, ParameterTypeEnum.Tu);
                OnPropertyChanged("NumTu");
                OnPropertyChanged("NumTuString");
            }
        }

        public List<ParameterAddressTs> ParametersDI
        {
            get
            {
                // Rebuilt on each read. The cast throws InvalidCastException if a Ts entry is not
                // a ParameterAddressTs, and ParametersDO casts Tu entries to
                // ParameterAddressTuDouble the same way.
                return Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Ts).Select(x => (ParameterAddressTs)x).ToList();
            }
        }
        public List<ParameterAddress> ParametersAI
        {
            get
            {
                return Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Ti).ToList();
            }
        }
        public List<ParameterAddressTuDouble> ParametersDO
        {
            get
            {
                return Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Tu).Select(x => (ParameterAddressTuDouble)x).ToList();
            }
        }
        public virtual ClientClass Client { get; set; }

        public EnsCommon.DelegateCommand ImportScl { get; set; }

        public Iec61850Device(Encm3V5ViewModel viewModel)
            : base(viewModel)
        {
            // Starts with a single TsOprosa parameter named with the localized TsState text.
            Parameters = new ObservableCollection<ParameterAddress>
            {
                new ParameterAddress(Properties.Localization.TsState, ParameterTypeEnum.TsOprosa, this, viewModel),
            };
            Client = new ClientClass(viewModel);

            // The command parameter is ignored. Each execution builds a new wizard for this device
            // and calls ShowDialog on it.
            ImportScl = new EnsCommon.DelegateCommand(p =>
            {
                ImportSclFile();
            });
            // TCP keep-alive is on by default with an interval of 60, and both are set before Init
            // runs.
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

        public override void CopyNumParameters(Device device)
        {
            // Unlike the NumTs, NumTi and NumTu setters, this stores the counts without calling
            // UpdateDynamicParameters or raising notifications.
            SetNumTsWithoutUpdate(device.NumTs);
            SetNumTiWithoutUpdate(device.NumTi);
            SetNumTuWithoutUpdate(device.NumTu);
        }
        public override void CopySpecific(Device device)
        {
            // Throws InvalidCastException unless the source is an Iec61850Device.
            var changed = (Iec61850Device)device;

            Client.Copy(changed.Client);

            // Ts and then Ti parameters are paired by position in Parameters order. The loop runs
            // over this device's count, so the source needs at least as many of each, or indexing
            // throws ArgumentOutOfRangeException, and extra source entries are ignored. Every Ts
            // entry on both sides must be an Iec61850ParameterAddressTs, and every Ti entry an
            // Iec61850ParameterAddress. Tu parameters are not copied here.
            var listTs = Parameters.Where(x => x.ParameterType == ParameterTypeEnum.Ts).Select(x => (Iec61850ParameterAddressTs)x).ToList();
            var newlistTs = device.Parameters.Where(x => x.ParameterType == ParameterTypeEnum.Ts).Select(x => (Iec61850ParameterAddressTs)x).ToList();
            for (int i = 0; i < listTs.Count; i++)
            {
                listTs[i].Copy(newlistTs[i]);
            }

            var listTi = Parameters.Where(x => x.ParameterType == ParameterTypeEnum.Ti).Select(x => (Iec61850ParameterAddress)x).ToList();
            var newlistTi = device.Parameters.Where(x => x.ParameterType == ParameterTypeEnum.Ti).Select(x => (Iec61850ParameterAddress)x).ToList();
            for (int i = 0; i < listTi.Count; i++)
            {
                listTi[i].Copy(newlistTi[i]);
            }
        }
    }
}
