using System.Linq;
using PeldeZa.Encs.Common;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel
{
    /// <summary>
    /// One half (ON or OFF) of a TU command pair (ParameterAddressTuDouble): its address in the
    /// device, its pulse time and inversion, and its places in the RTU tables.
    /// </summary>
    public class ParameterAddressTu : ParameterAddress
    {
        private readonly ParameterAddressTuDouble _parentParameter;

        public ParameterAddressTu(string name, string description, ParameterAddressTuDouble parentParameter, Device device, Encs3mEXViewModel viewModel)
            : base(name, ParameterTypeEnum.Tu, device, viewModel)
        {
            Description = description;
            _parentParameter = parentParameter;
        }

        public override ParameterTypeEnum ParameterType => ParameterTypeEnum.Tu;

        public virtual ParameterTuType TuType => ParameterTuType.Single;

        /// <summary>
        /// "ON" or "OFF".
        /// </summary>
        public string Description { get; set; }

        public override bool IsTu => true;

        public virtual bool CanSetTuAddress => ParentDevice != null && ParentDevice.CanSetTuAddress;

        /// <summary>
        /// 0 for ON, 1 for OFF.
        /// </summary>
        public int TuIndex => _parentParameter?.ListTu.IndexOf(this) ?? 0;

        /// <summary>
        /// Pulse time code (0xFF: not set).
        /// </summary>
        public byte Time { get; set; }

        public bool Inverse { get; set; }

        public override bool IedEven
        {
            get { return _parentParameter != null ? _parentParameter.IedEven : base.IedEven; }
            set { base.IedEven = value; }
        }

        /// <summary>
        /// Both halves of a pair take the position of the pair.
        /// </summary>
        public override int ParameterTypeIndex
        {
            get
            {
                var list = ParentDevice == null ? null : ParentDevice.Parameters.Where(p => p.ParameterType == ParameterType).ToList();
                return list == null ? 0 : list.IndexOf(_parentParameter != null ? _parentParameter : this);
            }
        }

        /// <summary>
        /// Devices that address their commands freely keep the address set here; the others
        /// use the position of the pair.
        /// </summary>
        public override ushort Address
        {
            get { return (ushort)(CanSetTuAddress ? _address : ParameterTypeIndex); }
            set
            {
                _address = value;
                UpdateAddress();
            }
        }

        public override bool AddressNameIsReadOnly => false;

        public override string AddressName
        {
            get
            {
                if (_parentParameter == null)
                    return base.AddressName;
                return string.Format("{0} {1} {2} - {3}", Name, _parentParameter.AddressString, Description, AddressString);
            }
            set { base.AddressName = value; }
        }

        public override void Copy(ParameterAddress parameter)
        {
            base.Copy(parameter);
            if (parameter is ParameterAddressTu tu)
            {
                Time = tu.Time;
                Inverse = tu.Inverse;
                AddressesRtu[0] = tu.AddressesRtu[0];
                AddressesRtu[1] = tu.AddressesRtu[1];
            }
        }
    }
}
