/*
 * Describes the direct-connection analog input module MS1220 as a device polled over FT3. Its
 * parameter list is fixed at the TS status row plus one TI row named after the module.
 */
using System.Collections.ObjectModel;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
    /// <summary>
    /// Модуль ввода аналоговых сигналов прямого включения
    /// </summary>
    public class Ms1220Device : Device
    {
        public override TypePollingDeviceEnum Type
        {
            get { return TypePollingDeviceEnum.Ms1220; }
        }

        public override TypePollingProtocolEnum Protocol
        {
            get { return TypePollingProtocolEnum.FT3; }
        }

        #region Конструктор

        public Ms1220Device(Encs3mV2ViewModel viewModel)
            : base(viewModel)
        {
            Parameters = new ObservableCollection<ParameterAddress>
            {
                new ParameterAddress(Localization.TsState, ParameterTypeEnum.TsOprosa, this, viewModel),
                new ParameterAddress(Localization.Ms1220, ParameterTypeEnum.Ti, this, viewModel)
            };

            // Init runs after the two-row list is built.
            Init();
        }

        #endregion Конструктор
    }
}
