namespace PeldeZa.Devices.Enmu.ViewModel
{
    /// <summary>
    /// A set point of a device: the value that is written to it.
    /// </summary>
    public class ParameterAddressSp : ParameterAddress
    {
        public ParameterAddressSp(string name, Device device, EnmuViewModel viewModel)
            : base(name, ParameterTypeEnum.Sp, device, viewModel)
        {
        }

        public override ParameterTypeEnum ParameterType => ParameterTypeEnum.Sp;

        private uint _setPointValue;
        public uint SetPointValue
        {
            get { return _setPointValue; }
            set
            {
                _setPointValue = value;
                OnPropertyChanged(nameof(SetPointValue));
            }
        }

        public override void CopySpecific(ParameterAddress parameter)
        {
            SetPointValue = ((ParameterAddressSp)parameter).SetPointValue;
        }
    }
}
