namespace PeldeZa.Devices.Bkv.Diagnostic
{
    /// <summary>
    /// The fields of the last SNTP reply, as texts, for the NTP diagnostic panel.
    /// </summary>
    public class DiagnosticVIewModel : NotifyPropertyChanged
    {
        private string _li, _vn, _mode, _stratum, _pool, _precision, _rootDelay, _rootDispersion,
            _referenceIdentifier, _referenceTimestamp, _originateTimestamp, _receiveTimestamp, _transmitTimestamp;

        public string LI { get => _li; set { _li = value; OnPropertyChanged(); } }
        public string VN { get => _vn; set { _vn = value; OnPropertyChanged(); } }
        public string Mode { get => _mode; set { _mode = value; OnPropertyChanged(); } }
        public string Stratum { get => _stratum; set { _stratum = value; OnPropertyChanged(); } }
        public string Pool { get => _pool; set { _pool = value; OnPropertyChanged(); } }
        public string Precision { get => _precision; set { _precision = value; OnPropertyChanged(); } }
        public string RootDelay { get => _rootDelay; set { _rootDelay = value; OnPropertyChanged(); } }
        public string RootDispersion { get => _rootDispersion; set { _rootDispersion = value; OnPropertyChanged(); } }
        public string ReferenceIdentifier { get => _referenceIdentifier; set { _referenceIdentifier = value; OnPropertyChanged(); } }
        public string ReferenceTimestamp { get => _referenceTimestamp; set { _referenceTimestamp = value; OnPropertyChanged(); } }
        public string OriginateTimestamp { get => _originateTimestamp; set { _originateTimestamp = value; OnPropertyChanged(); } }
        public string ReceiveTimestamp { get => _receiveTimestamp; set { _receiveTimestamp = value; OnPropertyChanged(); } }
        public string TransmitTimestamp { get => _transmitTimestamp; set { _transmitTimestamp = value; OnPropertyChanged(); } }
    }
}
