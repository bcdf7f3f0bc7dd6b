using System.Collections.Generic;
using System.Linq;
using PeldeZa.Encs.Common;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
    /// <summary>
    /// Класс адреса параметра дискрентного сигнала Ти
    /// </summary>
    public class T54DeviceParameterAddressTi : ParameterAddress
    {
        #region Параметр
        /// <summary>
        /// Описание сигнала
        /// </summary>
        public string ParameterDescription => Localization.Parameter;

        /// <summary>
        /// Подсказка в таблице
        /// </summary>
        public string ParameterToolTip => ParameterDescription;

        /// <summary>
        /// Список параметров
        /// </summary>
        public virtual List<ParameterAddress> ListParameters =>
            _viewModel.ChannelsAdressing.ParametersAdressing
                .Where(p => p.ParameterType == ParameterTypeEnum.Ti && p.ParentDevice != ParentDevice).ToList();

        /// <summary>
        /// Параметр из которого берется значение
        /// </summary>
        public ParameterAddress Parameter { get; set; }
        #endregion

        #region Коэффициент
        /// <summary>
        /// Описание коэффициента
        /// </summary>
        public string CoefficientDescription => Localization.Coefficient;

        /// <summary>
        /// Подсказка в таблице
        /// </summary>
        public string CoefficientToolTip => CoefficientDescription;

        /// <summary>
        /// Коэффициент
        /// </summary>
        public float Coefficient { get; set; }

        /// <summary>
        /// Коэффициент в виде строки
        /// </summary>
        public string CoefficientString
        {
            get => $"{Coefficient}";
            set
            {
                Coefficient = InputValueValidator.ConvertToFloatValid(value, Coefficient);
                OnPropertyChanged(nameof(Coefficient));
            }
        }
        #endregion

        #region Тип значения
        /// <summary>
        /// Описание типа значения
        /// </summary>
        public string ValueTypeDescription => Localization.ValueType;

        /// <summary>
        /// Подсказка в таблице
        /// </summary>
        public string ValueTypeToolTip => ValueTypeDescription;

        /// <summary>
        /// Список вариантов выбора типов:
        /// 0 - целое
        /// 1 - с плавающей точкой
        /// </summary>
        public List<string> ListValueTypes { get; set; }

        /// <summary>
        /// Тип значения:
        /// 0 - целое
        /// 1 - с плавающей точкой
        /// </summary>
        public int ValueType { get; set; }
        #endregion

        #region Знак
        /// <summary>
        /// Описание знака
        /// </summary>
        public string ValueSignDescription => Localization.Sign;

        /// <summary>
        /// Подсказка в таблице
        /// </summary>
        public string ValueSignToolTip => ValueSignDescription;

        /// <summary>
        /// Список вариантов выбора знака значения:
        /// 0 - отрицательные значения воспринимаются как положительные
        /// 1 - знаковое
        /// </summary>
        public List<string> ListValueSign { get; set; }

        /// <summary>
        /// Знак значения:
        /// 0 - отрицательные значения воспринимаются как положительные
        /// 1 - знаковое
        /// </summary>
        public int ValueSign { get; set; }
        #endregion

        /// <summary>
        /// Raised so the interface reads ListParameters again; that list is computed on every read
        /// and is never cached.
        /// </summary>
        public void UpdateParameters()
        {
            OnPropertyChanged(nameof(ListParameters));
        }

        /// <summary>
        /// Конструктор класса адреса параметра дискрентного сигнала Ти
        /// </summary>
        public T54DeviceParameterAddressTi(string name, ParameterTypeEnum parameterType,
        Device device, Encs3mV2ViewModel viewModel) : base(name,
            parameterType, device, viewModel)
        {
            // The positions match ValueType: 0 is "long" and 1 is "float".
            ListValueTypes = new List<string> { "long", "float" };
            // The positions match ValueSign. The null fallback keeps position 1 present even when
            // the localized text is missing.
            ListValueSign = new List<string> { "-", Localization.SignedNumber ?? "" };
            // Starts at 1 rather than the float default of 0.
            Coefficient = 1;
        }

        #region Работа с параметром
        /// <summary>
        /// Копирование параметра
        /// </summary>
        public override void Copy(ParameterAddress parameter)
        {
            // The cast throws when the source is not a T54DeviceParameterAddressTi.
            var copyParameter = (T54DeviceParameterAddressTi)parameter;

            // Copies the reference only, so both parameters point at the same source object.
            Parameter = copyParameter.Parameter;
            Coefficient = copyParameter.Coefficient;
            ValueType = copyParameter.ValueType;
            ValueSign = copyParameter.ValueSign;

            // The base copy runs last, after the fields specific to this class.
            base.Copy(parameter);
        }
        #endregion
    }
}
