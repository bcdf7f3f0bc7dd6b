/*
 * Represents a double Tu parameter as a pair of child Tu addresses, ON then OFF, each created with
 * this object as its parent. Its address comes from its type index, and Copy applies the base copy
 * and then copies each child in turn.
 */
using System.Collections.Generic;
using System.Windows;
using Connection;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    public class ParameterAddressTuDouble : ParameterAddress
    {
        public override ParameterTypeEnum ParameterType => ParameterTypeEnum.Tu;

        public virtual ParameterTuType TuType => ParameterTuType.Double;

        public List<ParameterAddressTu> ListTu { get; set; }

        public ParameterAddressTuDouble(
            string name, Device device, Encm3V5ViewModel viewModel)
            : base(name, ParameterTypeEnum.Tu, device, viewModel)
        {
            // Index 0 holds ON and index 1 holds OFF, and Copy pairs children by index.
            this.ListTu = new List<ParameterAddressTu>()
            {
                new ParameterAddressTu(name: name, nameState: "ON",
                    parent: this, device: device, viewModel: viewModel),
                new ParameterAddressTu(name: name, nameState: "OFF",
                    parent: this, device: device, viewModel: viewModel)
            };
        }

        public override bool ParameterVis => true;

        public override Visibility TuSettingsVisibility => Visibility.Visible;

        public override bool IsTu => true;

        public override ushort Address
        {
            // One-based, so a ParameterTypeIndex of 0 gives address 1.
            get => (ushort)(this.ParameterTypeIndex + 1);
        }

        public override void Copy(ParameterAddress parameter)
        {
            base.Copy(parameter);
            // A source that is not a ParameterAddressTuDouble throws InvalidCastException here.
            ParameterAddressTuDouble param = (ParameterAddressTuDouble)parameter;
            this.Address = param.Address;
            for (int index = 0; index < this.ListTu.Count; index++)
            {
                // When the source has fewer children, the extra target children keep their values.
                if (index < param.ListTu.Count)
                {
                    this.ListTu[index].Copy(param.ListTu[index]);
                }
            }
        }
    }
}
