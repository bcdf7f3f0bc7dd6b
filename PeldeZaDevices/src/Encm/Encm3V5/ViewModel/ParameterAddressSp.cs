using System.Windows;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    /// <summary>
    /// Уставка: адрес в таблице уставок и значение, передаваемое устройству
    /// </summary>
    public class ParameterAddressSp : ParameterAddress
    {
        public ParameterAddressSp(string name, Device device, Encm3V5ViewModel viewModel)
            : base(name, ParameterTypeEnum.Sp, device, viewModel)
        {
        }

        public override ParameterTypeEnum ParameterType => ParameterTypeEnum.Sp;

        public override bool ParameterVis => true;

        public string Description { get; set; }

        private uint _setPointValue;
        /// <summary>
        /// Значение уставки для устройства
        /// </summary>
        public uint SetPointValue
        {
            get => _setPointValue;
            set
            {
                _setPointValue = value;
                OnPropertyChanged(nameof(SetPointValue));
            }
        }

        public override void Copy(ParameterAddress parameter)
        {
            base.Copy(parameter);
            if (parameter is ParameterAddressSp sp)
                SetPointValue = sp.SetPointValue;
        }
    }
}
