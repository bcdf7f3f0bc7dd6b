/*
 * View-model for a double telecontrol (Tu) parameter made of two child entries, ON and OFF, that
 * share this object as their parent. It is always visible with Tu settings shown. Its address is
 * not stored but worked out from its index among parameters of its type.
 */
using System.Collections.Generic;
using System.Windows;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel
{
    public class ParameterAddressTuDouble : ParameterAddress
    {
        public override ParameterTypeEnum ParameterType => ParameterTypeEnum.Tu;
        public virtual ParameterTuType TuType =>
            ParameterTuType.Double;
        public override bool ParameterVis => true;

        public override Visibility TuSettingsVisibility => Visibility.Visible;

        public override bool IsTu => true;

        /// <summary>
        /// One-based position, so ParameterTypeIndex 0 gives address 1.
        /// </summary>
        public override ushort Address =>
            (ushort)(ParameterTypeIndex + 1);

        public List<ParameterAddressTu> ListTu { get; set; }

        public ParameterAddressTuDouble(string name, Device device, Encs3mEXViewModel viewModel)
            : base(name, ParameterTypeEnum.Tu, device, viewModel)
        {
            ListTu = new List<ParameterAddressTu>()
            {
                new ParameterAddressTu(name, "ON", this, device, viewModel),
                new ParameterAddressTu(name, "OFF", this, device, viewModel)
            };
        }

        /// <summary>
        /// Child entries are copied pairwise by index, only as far as the shorter list reaches; the
        /// source must be a ParameterAddressTuDouble.
        /// </summary>
        public override void Copy(ParameterAddress parameter)
        {
            base.Copy(parameter);
            ParameterAddressTuDouble parameter2 = (ParameterAddressTuDouble)parameter;
            Address = parameter2.Address;
            for (int i = 0; i < ListTu.Count; i++)
            {
                if (i < parameter2.ListTu.Count)
                {
                    ListTu[i].Copy(parameter2.ListTu[i]);
                }
            }
        }
    }
}
