/*
 * Describes a device polled over the FT3 protocol with one fixed list of parameters, built once in
 * the constructor and then initialised through the base Init. Two switches are stored as single
 * bytes of the base Password array, byte 0 and byte 2. The visibility of the second switch is
 * computed by a shared feature helper from the view model, and UpdateVersion re-raises it so
 * bindings re-query that result.
 */
using System;
using System.Windows;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
	public class EnipDevice : Device
	{
		public override TypePollingDeviceEnum Type => TypePollingDeviceEnum.Enip;
		public override TypePollingProtocolEnum Protocol => TypePollingProtocolEnum.FT3;
		public override Visibility FilterAmpVoltVisibility => Visibility.Visible;

		/// <summary>
		/// Byte 0 is read as true for any nonzero value and written back as 1 or 0, so a stored 5
		/// reads true and is saved as 1 after the next assignment.
		/// </summary>
		public bool FilterAmpVolt
		{
			get => Convert.ToBoolean(Password[0]);
			set
			{
				Password[0] = Convert.ToByte(value);
				this.OnPropertyChanged("FilterAmpVolt");
			}
		}

		/// <summary>
		/// Computed on each read from the view model and this device, so the UI sees a change only
		/// when UpdateVersion raises the notice.
		/// </summary>
		public override Visibility FreqTwoSignAfterDotVisibility =>
			Encs3mV2Features.FreqTwoSignAfterDotVisibility(_viewModel,this);

		/// <summary>
		/// Uses byte 2 with the same nonzero-means-true rule as FilterAmpVolt; byte 1 is not used
		/// by this class.
		/// </summary>
		public bool FreqTwoSignAfterDot
		{
			get => Convert.ToBoolean(Password[2]);
			set
			{
				Password[2] = Convert.ToByte(value);
				this.OnPropertyChanged("FreqTwoSignAfterDot");
			}
		}

		/// <summary>
		/// Forty-six entries in this order: one TsOprosa state, eight Ts inputs numbered 01-08,
		/// thirty-five Ti measurements and two Tu entries made by the feature helper. Entries here
		/// use the viewModel argument directly instead of the _viewModel field.
		/// </summary>
		public EnipDevice(Encs3mV2ViewModel viewModel) : base(viewModel)
		{
			Parameters = new System.Collections.ObjectModel.ObservableCollection<ParameterAddress>
			{
				new ParameterAddress(Localization.TsState, ParameterTypeEnum.TsOprosa, this,viewModel),
				new ParameterAddress(Localization.Ts + " 01", ParameterTypeEnum.Ts, this,viewModel),
				new ParameterAddress(Localization.Ts + " 02", ParameterTypeEnum.Ts, this,viewModel),
				new ParameterAddress(Localization.Ts + " 03", ParameterTypeEnum.Ts, this,viewModel),
				new ParameterAddress(Localization.Ts + " 04", ParameterTypeEnum.Ts, this,viewModel),
				new ParameterAddress(Localization.Ts + " 05", ParameterTypeEnum.Ts, this,viewModel),
				new ParameterAddress(Localization.Ts + " 06", ParameterTypeEnum.Ts, this,viewModel),
				new ParameterAddress(Localization.Ts + " 07", ParameterTypeEnum.Ts, this,viewModel),
				new ParameterAddress(Localization.Ts + " 08", ParameterTypeEnum.Ts, this,viewModel),
				new ParameterAddress(Localization.FrequencyWithUnitHz, ParameterTypeEnum.Ti, this,viewModel),
				new ParameterAddress("Ia, A", ParameterTypeEnum.Ti, this, viewModel),
				new ParameterAddress(Localization.VoltagePhaseAWithUnitV, ParameterTypeEnum.Ti, this,viewModel),
				new ParameterAddress(Localization.ActivePowerPhaseAWithUnitW, ParameterTypeEnum.Ti, this,viewModel),
				new ParameterAddress(Localization.ReactivePowerPhaseAWithUnitVar, ParameterTypeEnum.Ti, this,viewModel),
				new ParameterAddress("Ib, A", ParameterTypeEnum.Ti, this, viewModel),
				new ParameterAddress(Localization.ActivePowerTotalWithUnitW, ParameterTypeEnum.Ti, this,viewModel),
				new ParameterAddress(Localization.VoltagePhaseBWithUnitV, ParameterTypeEnum.Ti, this,viewModel),
				new ParameterAddress(Localization.ActivePowerPhaseBWithUnitW, ParameterTypeEnum.Ti, this,viewModel),
				new ParameterAddress(Localization.ReactivePowerPhaseBWithUnitVar, ParameterTypeEnum.Ti, this,viewModel),
				new ParameterAddress("Ic, A", ParameterTypeEnum.Ti, this, viewModel),
				new ParameterAddress(Localization.VoltagePhaseCWithUnitV, ParameterTypeEnum.Ti, this,viewModel),
				new ParameterAddress(Localization.ActivePowerPhaseCWithUnitW, ParameterTypeEnum.Ti, this,viewModel),
				new ParameterAddress(Localization.ReactivePowerPhaseCWithUnitVar, ParameterTypeEnum.Ti, this,viewModel),
				new ParameterAddress(Localization.ReactivePowerTotalWithUnitVar, ParameterTypeEnum.Ti, this,viewModel),
				new ParameterAddress(Localization.ActiveEnergyImportWithUnitVarH, ParameterTypeEnum.Ti, this,viewModel),
				new ParameterAddress(Localization.ActiveEnergyExportWithUnitVarH, ParameterTypeEnum.Ti, this,viewModel),
				new ParameterAddress(Localization.ReactiveEnergyImportWithUnitVarH, ParameterTypeEnum.Ti, this,viewModel),
				new ParameterAddress(Localization.ReactiveEnergyExportWithUnitVarH, ParameterTypeEnum.Ti, this,viewModel),
				new ParameterAddress(Localization.VoltageLineAverageWithUnitV, ParameterTypeEnum.Ti, this,viewModel),
				new ParameterAddress(Localization.VoltagePhaseAverageWithUnitV, ParameterTypeEnum.Ti, this,viewModel),
				new ParameterAddress(Localization.CurrentAverageWithUnitA,ParameterTypeEnum.Ti, this,viewModel),
				new ParameterAddress(Localization.VoltageLineABWithUnitV, ParameterTypeEnum.Ti, this,viewModel),
				new ParameterAddress(Localization.VoltageLineCAWithUnitV, ParameterTypeEnum.Ti, this,viewModel),
				new ParameterAddress(Localization.VoltageLineBCWithUnitV,ParameterTypeEnum.Ti, this,viewModel),
				new ParameterAddress("cos a",ParameterTypeEnum.Ti, this,viewModel),
				new ParameterAddress("cos b",ParameterTypeEnum.Ti, this,viewModel),
				new ParameterAddress("cos c",ParameterTypeEnum.Ti, this,viewModel),
				new ParameterAddress(Localization.CosinusAverage,ParameterTypeEnum.Ti, this,viewModel),
				new ParameterAddress(Localization.ApparentPowerPhaseAWithUnitVa,ParameterTypeEnum.Ti, this,viewModel),
				new ParameterAddress(Localization.ApparentPowerPhaseBWithUnitVa,ParameterTypeEnum.Ti, this,viewModel),
				new ParameterAddress(Localization.ApparentPowerPhaseCWithUnitVa, ParameterTypeEnum.Ti,this,viewModel),
				new ParameterAddress(Localization.ApparentPowerTotalWithUnitVa,ParameterTypeEnum.Ti, this,viewModel),
				new ParameterAddress(Localization.VoltageFirstHarmonicWithUnitV,ParameterTypeEnum.Ti, this,viewModel),
				new ParameterAddress("I1_, A",ParameterTypeEnum.Ti, this, viewModel),
				Encs3mV2Features.DeviceCreateParameterTu(viewModel, Localization.Tu + " 01",this),
				Encs3mV2Features.DeviceCreateParameterTu(viewModel,Localization.Tu + " 02",this),
			};
			// Init runs only after the full list exists, so it sees all forty-six entries.
			Init();
		}

		/// <summary>
		/// Raises a notice for the computed visibility, which depends on state outside this device.
		/// </summary>
		public override void UpdateVersion()
		{
			this.OnPropertyChanged("FreqTwoSignAfterDotVisibility");
		}

		/// <summary>
		/// The cast throws InvalidCastException for any other device type. Only byte 0 is copied;
		/// FreqTwoSignAfterDot in byte 2 keeps its current value.
		/// </summary>
		public override void CopySpecific(Device device)
		{
			EnipDevice enip = (EnipDevice)device;
			FilterAmpVolt = enip.FilterAmpVolt;
		}
	}
}
