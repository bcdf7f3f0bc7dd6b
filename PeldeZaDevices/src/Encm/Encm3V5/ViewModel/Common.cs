namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    /// <summary>
    /// Общие настройки: описание, пароль, источник времени, период общего опроса, выбор SIM,
    /// имитация GPS, сдвиг от UTC, синхронизация ЭНЛЗ и RS-232 как вход ТС.
    /// </summary>
    public class Common : NotifyPropertyChanged
    {
        private readonly Encm3V5ViewModel _viewModel;

        public Common(Encm3V5ViewModel viewModel)
        {
            _viewModel = viewModel;
        }

        private string _info;
        public string Info
        {
            get => _info;
            set
            {
                _info = value;
                OnPropertyChanged(nameof(Info));
                _viewModel?.RefreshName();
            }
        }

        public string Password { get; set; }

        public TimeSourceEnum TimeSource { get; set; }

        public ushort CommonAskTime { get; set; }

        /// <summary>
        /// SIM, выбираемая при включении
        /// </summary>
        public bool BaseSim { get; set; }

        public string BaseSimDescription => BaseSim ? "SIM 2" : "SIM 1";

        public bool IsSimulatedGps { get; set; }

        public sbyte ShiftFromUtc { get; set; }

        public bool SyncENLZ { get; set; }

        public bool UseRs232asDI { get; set; }
    }
}
