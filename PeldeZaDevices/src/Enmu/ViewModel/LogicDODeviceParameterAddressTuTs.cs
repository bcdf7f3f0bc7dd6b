/*
 * Adds a settable time to a parameter address. The time is stored in timeOfSet as a count of
 * 32-unit steps, exposed in full units through TimeOfSet and as text through TimeOfSetString, and
 * CopySpecific copies it from another parameter of the same type.
 */
using System;
using PeldeZa.Encs.Common;
using PeldeZa.Properties;
using System.Windows;
namespace PeldeZa.Devices.Enmu.ViewModel
{
    public class LogicDODeviceParameterAddressTuTs : ParameterAddress
    {
        public LogicDODeviceParameterAddressTuTs(string name, ParameterTypeEnum parameterType, Device device, EnmuViewModel viewModel)
            :
            base(name, parameterType, device, viewModel)
        { }

        public ushort timeOfSet;
        
        public override Visibility LogicalDOTuTsSettingsVisibility
        {
            get
            {
                return Visibility.Visible;
            }
        }

        public string TimeOfSetDescription
        {
            get { return Localization.TimeAllowedWithUnitMs; }
            
        }

        public string TimeOfSetToolTip
        {
            get { return TimeOfSetDescription; }
        }


        public UInt32 TimeOfSet
        {
            get
            {
                return timeOfSet * 32u;
            }
            // Rounds up to the next step and caps the count at 62500. For example, 100 gives 3
            // steps plus one for the remainder, so TimeOfSet reads back 128. A value of 3000000
            // first clamps to 65535 and then to 62500, reading back 2000000.
            set
            {
                timeOfSet = (UInt16)((value / 32) > 65535 ? 65535 : value / 32);
                if (timeOfSet > 62500)
                {
                    timeOfSet = 62500;
                }
                else
                {
                    if ((value % 32) > 0)
                    {
                        timeOfSet++;
                    }
                }
            }
        }

        
        public string TimeOfSetString
        {
            get
            {

                return TimeOfSet.ToString();
            }
            set
            {
                TimeOfSet = InputValueValidator.ConvertToUint32Valid(value, TimeOfSet);
            }
        }

        public override void CopySpecific(ParameterAddress parameter)
        {
            // The parameter must be a LogicDODeviceParameterAddressTuTs. Going through the setter
            // leaves the copied value unchanged, because the getter always yields a multiple of
            // 32.
            LogicDODeviceParameterAddressTuTs copyParam = parameter as LogicDODeviceParameterAddressTuTs;
            TimeOfSet = copyParam.TimeOfSet;
        }
    }
}
