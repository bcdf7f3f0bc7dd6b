/*
 * Describes the temperature input module MS1218 as a device polled over FT3. Its fixed list has
 * five rows: the TS status entry and four TI temperature channels numbered 1 to 4.
 */
using System.Collections.ObjectModel;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
    /// <summary>
    /// Модуль ввода температуры
    /// </summary>
    public class Ms1218Device : Device
    {
        public override TypePollingDeviceEnum Type
        {
            get { return TypePollingDeviceEnum.Ms1218; }
        }

        public override TypePollingProtocolEnum Protocol
        {
            get { return TypePollingProtocolEnum.FT3; }
        }

        #region Конструктор

        public Ms1218Device(Encs3mV2ViewModel viewModel)
            : base(viewModel)
        {
            // The channels are added in order after the status row, so temperature N sits at index
            // N of the list.
            Parameters = new ObservableCollection<ParameterAddress>
            {
                new ParameterAddress(Localization.TsState, ParameterTypeEnum.TsOprosa, this, viewModel),
                new ParameterAddress(Localization.Temperature + " 1", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.Temperature + " 2", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.Temperature + " 3", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.Temperature + " 4", ParameterTypeEnum.Ti, this, viewModel)
            };

            // Init runs after all five rows exist.
            Init();
        }

        #endregion Конструктор
    }
}
