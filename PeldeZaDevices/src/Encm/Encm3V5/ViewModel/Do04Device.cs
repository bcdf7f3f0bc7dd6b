/*
 * Configures a Do04 device for the Encm3V5 view model. It reports the Do04 type and the Minimax
 * protocol, and it shows the TCP role setting. The constructor fills the parameter list and then
 * hands over to the base class Init.
 */
using System.Collections.ObjectModel;
using System.Windows;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    public class Do04Device : Device
    {
        public override TypePollingDeviceEnum Type
        {
            get => TypePollingDeviceEnum.Do04;
        }

        public override TypePollingProtocolEnum Protocol
        {
            get => TypePollingProtocolEnum.Minimax;
        }

        public override Visibility TcpRoleVisibility
        {
            get => Visibility.Visible;
        }

        public Do04Device(Encm3V5ViewModel viewModel)
            : base(viewModel)
        {
            // One TsOprosa state entry is followed by eight Ti entries with fixed English labels.
            // The list is assigned before Init is called, so Parameters already holds all nine
            // entries when Init runs.
            this.Parameters = new ObservableCollection<ParameterAddress>()
            {
                new ParameterAddress(Localization.TsState, ParameterTypeEnum.TsOprosa, this, viewModel),
                new ParameterAddress("status", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress("indication", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress("duration", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress("type", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress("water amount", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress("water intensity", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress("snow amount", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress("snow intensity", ParameterTypeEnum.Ti, this, viewModel),
            };

            this.Init();
        }
    }
}
