using System.Collections.Generic;
using System.Linq;
using PeldeZa.Devices.Enmu.Model;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Enmu.ViewModel
{
    /// <summary>
    /// The common settings of the controller: description, password, time source, interrogation
    /// period, shift from UTC and the TS that starts the archive (from V02).
    /// </summary>
    public class Common : NotifyPropertyChanged
    {
        private readonly EnmuViewModel _viewModel;

        public Common(EnmuViewModel viewModel)
        {
            _viewModel = viewModel;
            _info = string.Empty;
            _password = string.Empty;
        }

        private string _info;
        public string Info
        {
            get { return _info; }
            set
            {
                _info = value ?? string.Empty;
                OnPropertyChanged(nameof(Info));
            }
        }

        private string _password;
        public string Password
        {
            get { return _password; }
            set
            {
                _password = value ?? string.Empty;
                OnPropertyChanged(nameof(Password));
            }
        }

        private TimeSourceEnum _timeSource;
        public TimeSourceEnum TimeSource
        {
            get { return _timeSource; }
            set
            {
                _timeSource = value;
                OnPropertyChanged(nameof(TimeSource));
            }
        }

        private ushort _commonAskTime;
        public ushort CommonAskTime
        {
            get { return _commonAskTime; }
            set
            {
                _commonAskTime = value;
                OnPropertyChanged(nameof(CommonAskTime));
            }
        }

        private sbyte _shiftFromUtc;
        public sbyte ShiftFromUtc
        {
            get { return _shiftFromUtc; }
            set
            {
                _shiftFromUtc = value;
                OnPropertyChanged(nameof(ShiftFromUtc));
            }
        }

        #region TS that starts the archive

        public string TsStartArchDescription => Localization.Ts;

        private Device _tsStartArchDevice;
        /// <summary>
        /// The device whose TS starts the archive; choosing it offers its TS.
        /// </summary>
        public Device TsStartArchDevice
        {
            get { return _tsStartArchDevice; }
            set
            {
                _tsStartArchDevice = value;
                OnPropertyChanged(nameof(TsStartArchDevice));
                OnPropertyChanged(nameof(ListTsStartArch));
                if (_tsStartArch != null && _tsStartArch.ParentDevice != value)
                    TsStartArch = ListTsStartArch.FirstOrDefault();
            }
        }

        public List<Device> ListTsStartArchDevice => _viewModel.Devices?.ListDevices.ToList() ?? new List<Device>();

        public List<ParameterAddress> ListTsStartArch => _viewModel.ChannelsAdressing?.ParametersAdressing
            .Where(p => p.ParameterType == ParameterTypeEnum.Ts && p.ParentDevice == TsStartArchDevice).ToList() ?? new List<ParameterAddress>();

        private ParameterAddress _tsStartArch;
        public ParameterAddress TsStartArch
        {
            get { return _tsStartArch; }
            set
            {
                _tsStartArch = value;
                OnPropertyChanged(nameof(TsStartArch));
            }
        }

        #endregion

        public void UpdateVersion()
        {
            OnPropertyChanged(nameof(TimeSource));
        }
    }
}
