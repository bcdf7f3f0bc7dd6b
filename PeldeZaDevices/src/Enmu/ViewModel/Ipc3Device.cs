/*
 * Defines an FT3-polled Ipc3 device whose fixed parameter list is built once in the constructor.
 * Three boolean options are stored as 0/1 bytes in the first three cells of the inherited Password
 * byte store, so they travel with the rest of the device settings. Each option setter writes its
 * byte and then raises a change notification for its own name. The visibility of the two-decimal
 * frequency option is decided by EnmuFeatures from the view model, and UpdateVersion asks bindings
 * to reread it.
 */
namespace PeldeZa.Devices.Enmu.ViewModel
{
    using System;
    using System.Collections.ObjectModel;
    using System.Windows;
    using PeldeZa.Properties;
    using Localization = PeldeZa.Properties.Localization;

    public class Ipc3Device : Device
    {
        public override TypePollingDeviceEnum Type { get { return TypePollingDeviceEnum.Ipc3; } }

        public override TypePollingProtocolEnum Protocol { get { return TypePollingProtocolEnum.FT3; } }

        /// <summary>
        /// The filter option is always offered for this device, so there is no version or settings
        /// check here.
        /// </summary>
        public override Visibility FilterAmpVoltVisibility
        {
            get
            {
                return Visibility.Visible;
            }
        }

        /// <summary>
        /// Stored in Password[0]: any non-zero byte reads as true, and writing stores exactly 1 or
        /// 0.
        /// </summary>
        public bool FilterAmpVolt
        {
            get
            {
                return Convert.ToBoolean(Password[0]);
            }
            set
            {
                Password[0] = Convert.ToByte(value);
                OnPropertyChanged("FilterAmpVolt");
            }
        }

        public override Visibility FilterFreqVisibility
        {
            get
            {
                return Visibility.Visible;
            }
        }

        /// <summary>
        /// Stored in Password[1], with the same 0/1 encoding as FilterAmpVolt.
        /// </summary>
        public bool FilterFreq
        {
            get
            {
                return Convert.ToBoolean(Password[1]);
            }
            set
            {
                Password[1] = Convert.ToByte(value);
                OnPropertyChanged("FilterFreq");
            }
        }

        /// <summary>
        /// Unlike the two filter options, this visibility is not constant; it depends on the view
        /// model's state, so it must be re-raised when that state changes (see UpdateVersion).
        /// </summary>
        public override Visibility FreqTwoSignAfterDotVisibility
        {
            get
            {
                return EnmuFeatures.FreqTwoSignAfterDotVisibility(_viewModel, this);
            }
        }

        /// <summary>
        /// Stored in Password[2], with the same 0/1 encoding as the filter flags.
        /// </summary>
        public bool FreqTwoSignAfterDot
        {
            get
            {
                return Convert.ToBoolean(Password[2]);
            }
            set
            {
                Password[2] = Convert.ToByte(value);
                OnPropertyChanged("FreqTwoSignAfterDot");
            }
        }

        /// <summary>
        /// Builds the list in a fixed order: one TS-status entry, eight TS inputs, 22 TI
        /// measurements, and one double-address TU, 32 entries in all. Init is called last, once
        /// Parameters holds the full list.
        /// </summary>
        public Ipc3Device(EnmuViewModel viewModel):base(viewModel)
        {            
            Parameters = new ObservableCollection<ParameterAddress>
            {              
              new ParameterAddress(Localization.TsState, ParameterTypeEnum.TsOprosa,this,viewModel),
              new ParameterAddress(Localization.Ts+" 01",ParameterTypeEnum.Ts,this,viewModel),
              new ParameterAddress(Localization.Ts+" 02",ParameterTypeEnum.Ts,this,viewModel),
              new ParameterAddress(Localization.Ts+" 03",ParameterTypeEnum.Ts,this,viewModel),
              new ParameterAddress(Localization.Ts+" 04",ParameterTypeEnum.Ts,this,viewModel),
              new ParameterAddress(Localization.Ts+" 05",ParameterTypeEnum.Ts,this,viewModel),
              new ParameterAddress(Localization.Ts+" 06",ParameterTypeEnum.Ts,this,viewModel),
              new ParameterAddress(Localization.Ts+" 07",ParameterTypeEnum.Ts,this,viewModel),
              new ParameterAddress(Localization.Ts+" 08",ParameterTypeEnum.Ts,this,viewModel),
              new ParameterAddress(Localization.FrequencyWithUnitHz, ParameterTypeEnum.Ti,this,viewModel),
              new ParameterAddress("Ia, A", ParameterTypeEnum.Ti,this,viewModel),
              new ParameterAddress(Localization.VoltagePhaseAWithUnitV, ParameterTypeEnum.Ti,this,viewModel),
              new ParameterAddress(Localization.ActivePowerPhaseAWithUnitW, ParameterTypeEnum.Ti,this,viewModel),
              new ParameterAddress(Localization.ReactivePowerPhaseAWithUnitVar, ParameterTypeEnum.Ti,this,viewModel),
              new ParameterAddress("Ib, A", ParameterTypeEnum.Ti,this,viewModel),
              new ParameterAddress(Localization.ActivePowerTotalWithUnitW, ParameterTypeEnum.Ti,this,viewModel),
              new ParameterAddress(Localization.VoltagePhaseBWithUnitV, ParameterTypeEnum.Ti,this,viewModel),
              new ParameterAddress(Localization.ActivePowerPhaseBWithUnitW, ParameterTypeEnum.Ti,this,viewModel),
              new ParameterAddress(Localization.ReactivePowerPhaseBWithUnitVar, ParameterTypeEnum.Ti,this,viewModel),
              new ParameterAddress("Ic, A", ParameterTypeEnum.Ti,this,viewModel),
              new ParameterAddress(Localization.VoltagePhaseCWithUnitV, ParameterTypeEnum.Ti,this,viewModel),
              new ParameterAddress(Localization.ActivePowerPhaseCWithUnitW,ParameterTypeEnum.Ti,this,viewModel),
              new ParameterAddress(Localization.ReactivePowerPhaseCWithUnitVar, ParameterTypeEnum.Ti,this,viewModel),
              new ParameterAddress(Localization.ReactivePowerTotalWithUnitVar, ParameterTypeEnum.Ti,this,viewModel),
              new ParameterAddress(Localization.ActiveEnergyImportWithUnitVarH, ParameterTypeEnum.Ti, this, viewModel),
              new ParameterAddress(Localization.ActiveEnergyExportWithUnitVarH, ParameterTypeEnum.Ti, this, viewModel),
              new ParameterAddress(Localization.ReactiveEnergyImportWithUnitVarH, ParameterTypeEnum.Ti, this, viewModel),
              new ParameterAddress(Localization.ReactiveEnergyExportWithUnitVarH, ParameterTypeEnum.Ti, this, viewModel),
              new ParameterAddress(Localization.VoltagePhaseAverageWithUnitV,ParameterTypeEnum.Ti,this,viewModel),
              new ParameterAddress(Localization.VoltageLineAverageWithUnitV, ParameterTypeEnum.Ti,this,viewModel),
              new ParameterAddress(Localization.CurrentAverageWithUnitA,     ParameterTypeEnum.Ti,this,viewModel),

              new ParameterAddressTuDouble(Localization.Tu+" 01", this, viewModel)
            };
            Init();
        }

        /// <summary>
        /// Only FreqTwoSignAfterDotVisibility depends on the view model here, so it is the only
        /// property re-raised.
        /// </summary>
        public override void UpdateVersion()
        {
            OnPropertyChanged("FreqTwoSignAfterDotVisibility");
        }

        /// <summary>
        /// The argument must be an Ipc3Device, otherwise the cast throws InvalidCastException. Only
        /// the two filter flags are copied, and each goes through its setter, so Password bytes 0
        /// and 1 are written and notifications fire.
        /// </summary>
        public override void CopySpecific(Device device)
        {
            Ipc3Device myDevice = (Ipc3Device) device;

            FilterAmpVolt = myDevice.FilterAmpVolt;
            FilterFreq = myDevice.FilterFreq;
        }
    }
}
