/*
 * Describes a MODBUS-polled device without groups that hides the reserving, polling-state disable
 * and after-receive timeout fields. It starts with an empty Parameters collection, so it has no
 * polling-state entry and no signals, and calls Init on that empty collection.
 */
using System.Collections.ObjectModel;
using System.Windows;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
    /// <summary>
    /// Класс устройства Бэмн
    /// </summary>
    public class SyredorDevice : Device
    {
        #region Тип, протокол
        /// <see cref="Device.Type"/>
        public override TypePollingDeviceEnum Type => TypePollingDeviceEnum.SyredorDevice;

        /// <see cref="Device.Protocol"/>
        public override TypePollingProtocolEnum Protocol => TypePollingProtocolEnum.MODBUS;
        #endregion

        #region Видимость полей интерфейса
        /// <see cref="Device.ReservingVisibility"/>
        public override Visibility ReservingVisibility => Visibility.Collapsed;

        /// <see cref="Device.DisableTsOprosaVisibility"/>
        public override Visibility DisableTsOprosaVisibility => Visibility.Collapsed;

        /// <see cref="Device.TimeoutAfterReceiveVisibility"/>
        public override Visibility TimeoutAfterReceiveVisibility => Visibility.Collapsed;
        #endregion

        #region Группы
        /// <summary>
        /// Возможность иметь группы
        /// </summary>
        public override bool IsHasGroups => false;
        #endregion

        /// <summary>
        /// Конструктор класса устройства Бэмн
        /// </summary>
        public SyredorDevice(Encs3mV2ViewModel viewModel) : base(viewModel)
        {
            // Параметры устройства
            Parameters = new ObservableCollection<ParameterAddress>();
            // Init runs with Parameters empty but not null, so anything that enumerates the
            // collection sees zero entries rather than failing on a missing list.
            Init();
        }
    }
}
