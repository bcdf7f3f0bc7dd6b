namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    /// <summary>
    /// Одно состояние команды ТУ (ВКЛ или ОТКЛ двухпозиционной команды): свой адрес в таблицах TU_ON
    /// / TU_OFF, время действия и инверсия. TuIndex is 0 for ON and 1 for OFF, its place in the
    /// parent's ListTu; a state without a parent counts as ON.
    /// </summary>
    public class ParameterAddressTu : ParameterAddress
    {
        public ParameterAddressTu(string name, string nameState, ParameterAddressTuDouble parent, Device device, Encm3V5ViewModel viewModel)
            : base(string.IsNullOrEmpty(nameState) ? name : $"{name} {nameState}", ParameterTypeEnum.Tu, device, viewModel)
        {
            NameState = nameState;
            Parent = parent;
        }

        public override ParameterTypeEnum ParameterType => ParameterTypeEnum.Tu;

        public override bool ParameterVis => false;

        public override bool IsTu => true;

        /// <summary>
        /// Состояние (ON/OFF)
        /// </summary>
        public string NameState { get; }

        public ParameterAddressTuDouble Parent { get; }

        public int TuIndex => Parent == null ? 0 : Parent.ListTu.IndexOf(this);

        /// <summary>
        /// Время действия команды
        /// </summary>
        public byte Time { get; set; }

        public bool Inverse { get; set; }

        public override void Copy(ParameterAddress parameter)
        {
            base.Copy(parameter);
            if (parameter is ParameterAddressTu tu)
            {
                Time = tu.Time;
                Inverse = tu.Inverse;
            }
        }
    }
}
