using System.Collections.Generic;

namespace PeldeZa.Devices.Enmu.ViewModel
{
    /// <summary>
    /// A TU command of a device as a pair: ListTu[0] switches on, ListTu[1] off.
    /// </summary>
    public class ParameterAddressTuDouble : ParameterAddress
    {
        public override ParameterTypeEnum ParameterType => ParameterTypeEnum.Tu;

        public override bool IsTu => true;

        public List<ParameterAddressTu> ListTu { get; set; }

        public ParameterAddressTuDouble(string name, Device device, EnmuViewModel viewModel)
            : base(name, ParameterTypeEnum.Tu, device, viewModel)
        {
            // The ON part always comes first and OFF second; Copy pairs the parts by position.
            ListTu = new List<ParameterAddressTu>()
            {
                new ParameterAddressTu(name, "ON", this, device, viewModel),
                new ParameterAddressTu(name, "OFF", this, device, viewModel)
            };
        }

        public override void UpdateName()
        {
            base.UpdateName();
            foreach (var tu in ListTu)
                tu.UpdateName();
        }

        public override void Copy(ParameterAddress parameter)
        {
            base.Copy(parameter);
            var pair = (ParameterAddressTuDouble)parameter;
            for (int i = 0; i < ListTu.Count && i < pair.ListTu.Count; i++)
                ListTu[i].Copy(pair.ListTu[i]);
        }
    }
}
