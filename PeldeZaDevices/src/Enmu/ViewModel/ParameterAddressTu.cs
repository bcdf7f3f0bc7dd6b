using System.Linq;

namespace PeldeZa.Devices.Enmu.ViewModel
{
    /// <summary>
    /// One half (ON or OFF) of a TU command pair (ParameterAddressTuDouble): its address at the
    /// device, pulse time and inversion.
    /// </summary>
    public class ParameterAddressTu : ParameterAddress
    {
        private readonly ParameterAddressTuDouble _parentParameter;

        public ParameterAddressTu(string name, string description, ParameterAddressTuDouble parentParameter, Device device, EnmuViewModel viewModel)
            : base(name, ParameterTypeEnum.Tu, device, viewModel)
        {
            Description = description;
            _parentParameter = parentParameter;
        }

        public override ParameterTypeEnum ParameterType => ParameterTypeEnum.Tu;

        /// <summary>
        /// "ON" or "OFF".
        /// </summary>
        public string Description { get; set; }

        public override string AddressName
        {
            get { return $"{base.AddressName} {Description}"; }
            set { base.AddressName = value; }
        }

        /// <summary>
        /// 0 for ON, 1 for OFF.
        /// </summary>
        public int TuIndex => _parentParameter?.ListTu.IndexOf(this) ?? 0;

        /// <summary>
        /// Pulse time of the command.
        /// </summary>
        public byte Time { get; set; }

        public bool Inverse { get; set; }

        /// <summary>
        /// Both halves of a pair take the position of the pair.
        /// </summary>
        public override int ParameterTypeIndex
        {
            get
            {
                var list = ParentDevice?.Parameters.Where(p => p.ParameterType == ParameterType).ToList();
                return list == null ? 0 : list.IndexOf(_parentParameter != null ? _parentParameter : this);
            }
        }

        public override void CopySpecific(ParameterAddress parameter)
        {
            var tu = (ParameterAddressTu)parameter;
            Time = tu.Time;
            Inverse = tu.Inverse;
        }
    }
}
