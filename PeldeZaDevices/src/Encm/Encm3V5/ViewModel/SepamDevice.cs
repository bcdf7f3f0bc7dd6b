using System;
using System.Collections.ObjectModel;
using System.Windows;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    /// <summary>
    /// Устройство типа "Sepam"
    /// </summary>
    public class SepamDevice : Device
    {
        /// <summary>
        /// Тип устройства, возвращает в качестве результата <see cref="TypePollingDeviceEnum.Sepam"/>
        /// </summary>
        public override TypePollingDeviceEnum Type
        {
            get
            {
                return TypePollingDeviceEnum.Sepam;
            }
        }

        /// <summary>
        /// Протокол устройства, возвращает в качестве результата <see cref="TypePollingProtocolEnum.MODBUS"/>
        /// </summary>
        public override TypePollingProtocolEnum Protocol
        {
            get
            {
                return TypePollingProtocolEnum.MODBUS;
            }
        }

        /// <summary>
        /// Возвращает всегда <see cref="Visibility.Collapsed"/>, тк для Sepam резервирование не поддерживается
        /// </summary>
        public override Visibility ReservingVisibility
        {
            get
            {
                return Visibility.Collapsed;
            }
        }
        
        /// <summary>
        /// Возвращает всегда <see cref="Visibility.Collapsed"/>, тк параметр DisableTsOprosa у Sepam нет
        /// </summary>
        public override Visibility DisableTsOprosaVisibility
        {
            get
            {
                return Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Возвращает всегда <see cref="Visibility.Collapsed"/>, тк параметра TimeoutAfterReceive у Sepam нет
        /// </summary>
        public override Visibility TimeoutAfterReceiveVisibility
        {
            get
            {
                return Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Возвращает всегда <b>false</b>, тк для Sepam поддержка дополнительных параметров не реализована
        /// </summary>
        public override bool IsHasGroups
        {
            get
            {
                return false;
            }
        }
        
        /// <summary>
        /// Конструктор. Создание устройства типа Sepam на основе модели данных <paramref name="viewModel" />
        /// </summary>
        /// <param name="viewModel">Модель данных</param>
        public SepamDevice(Encm3V5ViewModel viewModel)
            : base(viewModel)
        {
            //заглушка, тк для Sepam неизвестен тип ТС, как и максимальное возможное количество по каждому типу ТС
            Parameters = new ObservableCollection<ParameterAddress>();
            // Init runs on an empty list, so a Sepam device starts with no points, not even TS
            // state.
            Init();
        }
    }
}
