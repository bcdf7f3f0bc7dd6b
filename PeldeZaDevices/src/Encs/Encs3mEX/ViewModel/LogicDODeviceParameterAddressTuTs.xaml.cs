/*
 * Holds the per-item settings of a virtual DO parameter, chiefly a time stored as a ushort count
 * of 32-unit steps and shown as that count times 32.
 */
using PeldeZa.Encs.Common;
using PeldeZa.Properties;
using System.Windows.Controls;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel
{
    public class LogicDODeviceParameterAddressTuTs : ParameterAddress
    {
        public override System.Windows.Visibility LogicalDOTuTsSettingsVisibility => System.Windows.Visibility.Visible;

        public string TimeOfSetDescription => Localization.TimeAllowedWithUnitMs;
        public string TimeOfSetToolTip => TimeOfSetDescription;
        public ushort timeOfSet;
        public uint TimeOfSet 
        {
            get => (uint)timeOfSet * 32;
            set
            {
                // Divides by 32 and caps at 62500, so 62500 × 32 = 2,000,000 is the largest stored
                // time. Any remainder rounds up one step, e.g. 100 gives 4 steps, read back as
                // 128. A quotient above 62500 sets the cap and returns without rounding.
                timeOfSet = (ushort)(value / 32 > 65535 ? 65535 : value / 32);
                if(timeOfSet > 62500)
                {
                    timeOfSet = 62500;
                    return;
                }

                if(value % 32 > 0)
                {
                    ++timeOfSet;
                }
            }
        }
        public string TimeOfSetString
        {
            get => TimeOfSet.ToString();
            set => TimeOfSet = InputValueValidator.ConvertToUint32Valid(value, TimeOfSet);
        }

        public LogicDODeviceParameterAddressTuTs(string name,ParameterTypeEnum parameterType,
            Device device, Encs3mEXViewModel viewModel) : base(name, parameterType,device, viewModel)
        {
        }

        public override void CopySpecific(ParameterAddress parameter)
        {
            LogicDODeviceParameterAddressTuTs param = parameter as LogicDODeviceParameterAddressTuTs;

            this.TimeOfSet = param.TimeOfSet;
        }
    }
}
