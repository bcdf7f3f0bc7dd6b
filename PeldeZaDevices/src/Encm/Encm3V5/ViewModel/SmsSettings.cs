using System.Collections.ObjectModel;
using System.Linq;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    /// <summary>
    /// Параметры ТС, которые могут передаваться по SMS (группа и условие у каждого ТС)
    /// </summary>
    public class SmsSettings : NotifyPropertyChanged
    {
        private readonly Encm3V5ViewModel _viewModel;

        public ObservableCollection<ParameterAddressTs> ListParameters { get; set; }

        public SmsSettings(Encm3V5ViewModel viewModel)
        {
            _viewModel = viewModel;
            ListParameters = new ObservableCollection<ParameterAddressTs>();
        }

        /// <summary>
        /// Собрать ТС всех устройств
        /// </summary>
        public void UpdateParameters()
        {
            ListParameters.Clear();
            var devices = _viewModel?.Devices?.ListDevices;
            if (devices == null) return;
            foreach (var parameter in devices.SelectMany(d => d.Parameters).OfType<ParameterAddressTs>())
                ListParameters.Add(parameter);
            OnPropertyChanged(nameof(ListParameters));
        }
    }
}
