using System.Collections.ObjectModel;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel
{
    /// <summary>
    /// Common settings of the device: description, password, time source and synchronisation,
    /// and reserving of two devices (main/backup over a LAN).
    /// </summary>
    public class Common : NotifyPropertyChanged
    {
        private readonly Encs3mEXViewModel _viewModel;

        public Common(Encs3mEXViewModel viewModel)
        {
            _viewModel = viewModel;
            ListReservingLan = new ObservableCollection<string>();
            ReservingIp = new IpAddress2();
        }

        private string _info;
        public string Info
        {
            get { return _info; }
            set
            {
                _info = value;
                OnPropertyChanged(nameof(Info));
            }
        }

        public string Password { get; set; }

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

        public ushort CommonAskTime { get; set; }

        /// <summary>
        /// Shift of local time from UTC, in hours.
        /// </summary>
        public sbyte ShiftFromUtc { get; set; }

        /// <summary>
        /// Time synchronisation is held this long after the IEC 101 / SNTP source is lost.
        /// </summary>
        public uint HoldoverDurationIec101 { get; set; }
        public uint HoldoverDurationSntp { get; set; }

        #region Reserving

        private bool _enableReserving;
        public bool EnableReserving
        {
            get { return _enableReserving; }
            set
            {
                _enableReserving = value;
                OnPropertyChanged(nameof(EnableReserving));
            }
        }

        /// <summary>
        /// This device is the main one of the pair.
        /// </summary>
        public bool MainReserving { get; set; }

        /// <summary>
        /// The LAN the pair talks over.
        /// </summary>
        private byte _reservingLan;
        public byte ReservingLan
        {
            get { return _reservingLan; }
            set
            {
                _reservingLan = value;
                OnPropertyChanged(nameof(ReservingLan));
            }
        }

        public ObservableCollection<string> ListReservingLan { get; set; }

        /// <summary>
        /// Address of the partner device.
        /// </summary>
        public IpAddress2 ReservingIp { get; set; }

        /// <summary>
        /// Seconds the channels stay on after switching over.
        /// </summary>
        public byte HoldOverTimeout { get; set; }

        public bool EnableSlaveReservingEthernet1 { get; set; }
        public bool EnableSlaveReservingEthernet2 { get; set; }
        public bool EnableSlaveReservingEthernet3 { get; set; }

        #endregion

        public void UpdateVersion()
        {
            OnPropertyChanged(nameof(ListReservingLan));
            OnPropertyChanged(nameof(ReservingLan));
        }
    }
}
