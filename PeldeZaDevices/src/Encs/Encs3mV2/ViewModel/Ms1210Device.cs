/*
 * Describes the analog input module MS1210 as a device polled over FT3. Its parameter list is
 * fixed at two rows: the TS status entry and a single TI analog input.
 */
using System.Collections.ObjectModel;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
    /// <summary>
    /// Модуль ввода аналоговых сигналов
    /// </summary>
    public class Ms1210Device : Device
    {
        public override TypePollingDeviceEnum Type
        {
            get { return TypePollingDeviceEnum.Ms1210; }
        }

        public override TypePollingProtocolEnum Protocol
        {
            get { return TypePollingProtocolEnum.FT3; }
        }

        #region Конструктор

        public Ms1210Device(Encs3mV2ViewModel viewModel)
            : base(viewModel)
        {
            Parameters = new ObservableCollection<ParameterAddress>
            {
                new ParameterAddress( Localization.TsState, ParameterTypeEnum.TsOprosa, this, viewModel),
                new ParameterAddress(Localization.AnalogInput, ParameterTypeEnum.Ti, this, viewModel)
            };

            // Init runs once both rows are in place.
            Init();
        }

        #endregion Конструктор
    }
}
