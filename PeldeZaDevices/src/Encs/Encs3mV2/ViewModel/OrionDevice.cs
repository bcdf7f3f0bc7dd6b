/*
 * Describes a MODBUS-polled device without groups whose parameters are just a polling-state entry
 * and one control entry labelled Tu 01. The factory result is added as returned, with no cast and
 * no command texts set, and Init runs after both entries are in place.
 */
using System.Collections.ObjectModel;
using PeldeZa.Encs.Common;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
    /// <summary>
    /// Класс устройства Орион PT3.3
    /// </summary>
    public class OrionDevice : Device
    {
        #region Тип, протокол
        /// <see cref="Device.Type"/>
        public override TypePollingDeviceEnum Type => TypePollingDeviceEnum.Orion_PT3_3;

        /// <see cref="Device.Protocol"/>
        public override TypePollingProtocolEnum Protocol => TypePollingProtocolEnum.MODBUS;
        #endregion

        #region Группы
        /// <summary>
        /// Возможность иметь группы
        /// </summary>
        public override bool IsHasGroups => false;
        #endregion


        /// <summary>
        /// Конструктор класса устройства Орион PT3.3
        /// </summary>
        public OrionDevice(Encs3mV2ViewModel viewModel) : base(viewModel)
        {
            // Параметры устройства
            Parameters = new ObservableCollection<ParameterAddress>
            {
                new(Localization.TsState,
                    ParameterTypeEnum.TsOprosa, this, viewModel),
            };

            // Unlike the multi-command setup elsewhere, the factory result is kept as its declared
            // type and added directly.
            var outOff1Tu = Encs3mV2Features.DeviceCreateParameterTu(viewModel, $@"{Localization.Tu} 01", this);

            Parameters.Add(outOff1Tu);

            Init();
        }
    }
}
