/*
 * Models a measuring device polled over MODBUS whose settings are packed into the base class's
 * Password byte array rather than kept in fields of their own. Each typed property reads and
 * writes fixed bytes of that array, so copying or saving Password carries the whole configuration.
 * Choosing a model rebuilds the list of polled parameters, re-initialises it through the base
 * Init, tells bindings that Parameters changed and asks the view model's channel addressing to
 * refresh. The constructor selects the model, so a new device starts with a complete parameter
 * list.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using PeldeZa.Encs.Common;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
	/// <summary>
	/// Layout of Password as used here: byte 0 is the model, byte 1 the type code, bytes 2-3 the
	/// first key and bytes 4-5 the second key, so Password must hold at least six bytes before
	/// these properties are used.
	/// </summary>
	public class AetDevice : Device
	{
		/// <summary>
		/// Both values are constants for every instance; the chosen model changes only the
		/// parameter list, never the device kind or the protocol.
		/// </summary>
		public override TypePollingDeviceEnum Type => TypePollingDeviceEnum.Aet;
		public override TypePollingProtocolEnum Protocol => TypePollingProtocolEnum.MODBUS;

		/// <summary>
		/// Overrides the base visibility so that this device type reports Visible.
		/// </summary>
		public override Visibility AetVisibility => Visibility.Visible;

		/// <summary>
		/// Decodes bytes 2-3 with BitConverter, which uses the host's byte order. On a
		/// little-endian host the value 4660 (0x1234) is stored as Password[2] = 0x34 and
		/// Password[3] = 0x12. Reading and writing use the same converter, so a value written
		/// always reads back unchanged on the same machine.
		/// </summary>
		public ushort AetK1
		{
			get => System.BitConverter.ToUInt16(Password.Skip(2).Take(2).ToArray(), 0);
			set
			{
				Password[2] = System.BitConverter.GetBytes(value)[0];
				Password[3] = System.BitConverter.GetBytes(value)[1];
				// The string property is derived from this one, so both names are raised to keep
				// text bindings in step with numeric changes.
				this.OnPropertyChanged("AetK1");
				this.OnPropertyChanged("AetK1String");
			}
		}

		/// <summary>
		/// Text view of AetK1 for editing: the getter formats the value as decimal, and the setter
		/// runs the input through the validator, passing the current key as the second argument,
		/// before storing it through AetK1.
		/// </summary>
		public string AetK1String
		{
			get => AetK1.ToString();
			set
			{
				AetK1 = InputValueValidator.ConvertToUint16Valid(value, AetK1);
				this.OnPropertyChanged("AetK1String");
			}
		}

		/// <summary>
		/// Same scheme as AetK1 but over bytes 4-5. On a little-endian host, 300 (0x012C) becomes
		/// Password[4] = 0x2C and Password[5] = 0x01.
		/// </summary>
		public ushort AetK2
		{
			get => System.BitConverter.ToUInt16(Password.Skip(4).Take(2).ToArray(), 0);
			set
			{
				Password[4] = System.BitConverter.GetBytes(value)[0];
				Password[5] = System.BitConverter.GetBytes(value)[1];
				this.OnPropertyChanged("AetK2");
				// Raising the string name here keeps an edit box bound to AetK2String in step when
				// AetK2 is set directly, for example from CopySpecific.
				this.OnPropertyChanged("AetK2String");
			}
		}

		/// <summary>
		/// Editable decimal text for AetK2, converted by the same validator call as AetK1String.
		/// </summary>
		public string AetK2String
		{
			get => AetK2.ToString();
			set
			{
				AetK2 = InputValueValidator.ConvertToUint16Valid(value, AetK2);
				this.OnPropertyChanged("AetK2String");
			}
		}

		/// <summary>
		/// Raw type code in byte 1. Unlike the key properties, assigning it raises no
		/// property-change notice.
		/// </summary>
		public byte AetType
		{
			get => Password[1];
			set => Password[1] = value;
		}

		/// <summary>
		/// Type codes offered for AetType; the constructor fills it with eight values, the
		/// two-digit codes 11-14 and 21-24.
		/// </summary>
		public List<byte> AetTypes { get; set; }

		/// <summary>
		/// Casts byte 0 straight to the enum, so a byte matching no named model still converts and
		/// then falls to the default branch of UpdateParameters.
		/// </summary>
		public AetModel AetModel
		{
			get => (AetModel)Password[0];
			set
			{
				Password[0] = (byte)value;

				// Every assignment, including one that repeats the current model, replaces the
				// whole parameter list.
				this.UpdateParameters();
			}
		}

		/// <summary>
		/// Models offered for selection; the constructor fills it with four entries.
		/// </summary>
		public List<AetModel> AetModels { get; set; }

		/// <summary>
		/// The models list is filled before AetModel is assigned, and assigning AetModel runs
		/// UpdateParameters immediately. The base constructor must therefore already have set up
		/// Password and _viewModel, or the write to Password[0] and the ParameterAddress
		/// constructors would fail.
		/// </summary>
		public AetDevice(Encs3mV2ViewModel viewModel, AetModel type) : base(viewModel)
		{
			AetModels = new List<AetModel>
			{
				AetModel.AET100,
				AetModel.AET200,
				AetModel.AET300,
				AetModel.AET400,
			};
			AetModel = type;
			// Assigned after the model, which works only because UpdateParameters never reads
			// AetTypes.
			AetTypes = new List<byte>()
			{
				11,
				12,
				13,
				14,
				21,
				22,
				23,
				24
			};
		}

		/// <summary>
		/// The cast throws InvalidCastException if the source is not an AetDevice. Only bytes 1-5
		/// are copied, through the properties; the model in byte 0 and the current parameter list
		/// stay as they are.
		/// </summary>
		public override void CopySpecific(Device device)
		{
			AetDevice aet = (AetDevice) device;
			AetK1 = aet.AetK1;
			AetK2 = aet.AetK2;
			AetType = aet.AetType;
		}

		/// <summary>
		/// Builds a new collection for the current model, each entry bound to this device and the
		/// view model. Every list starts with one TsOprosa state entry followed only by Ti entries,
		/// and each larger model repeats the smaller model's entries in the same order before
		/// adding its own.
		/// </summary>
		public override void UpdateParameters()
		{
			switch (AetModel)
			{
				// Twelve entries: the state, four phase voltages, four currents and three line
				// voltages.
				case AetModel.AET100:
					Parameters = new System.Collections.ObjectModel.ObservableCollection<ParameterAddress>
						{
							new ParameterAddress(Localization.TsState, ParameterTypeEnum.TsOprosa, this, _viewModel),
							new ParameterAddress(Localization.VoltagePhaseAWithUnitV, ParameterTypeEnum.Ti, this,_viewModel),
							new ParameterAddress(Localization.VoltagePhaseBWithUnitV, ParameterTypeEnum.Ti, this,_viewModel),
							new ParameterAddress(Localization.VoltagePhaseCWithUnitV, ParameterTypeEnum.Ti, this,_viewModel),
							new ParameterAddress(Localization.VoltagePhase0WithUnitV, ParameterTypeEnum.Ti, this,_viewModel),
							new ParameterAddress("Ia, A", ParameterTypeEnum.Ti, this, _viewModel),
							new ParameterAddress("Ib, A", ParameterTypeEnum.Ti, this, _viewModel),
							new ParameterAddress("Ic, A", ParameterTypeEnum.Ti, this, _viewModel),
							new ParameterAddress("I0, A", ParameterTypeEnum.Ti, this,_viewModel),
							new ParameterAddress(Localization.VoltageLineABWithUnitV, ParameterTypeEnum.Ti, this, _viewModel),
							new ParameterAddress(Localization.VoltageLineBCWithUnitV, ParameterTypeEnum.Ti, this, _viewModel),
							new ParameterAddress(Localization.VoltageLineCA, ParameterTypeEnum.Ti, this, _viewModel)
						};
					break;
				// Sixteen entries: the twelve of AET100 plus three phase active powers and their
				// total.
				case AetModel.AET200:
					Parameters = new System.Collections.ObjectModel.ObservableCollection<ParameterAddress>
					{
						new ParameterAddress(Localization.TsState, ParameterTypeEnum.TsOprosa, this,_viewModel),
						new ParameterAddress(Localization.VoltagePhaseAWithUnitV, ParameterTypeEnum.Ti, this,_viewModel),
						new ParameterAddress(Localization.VoltagePhaseBWithUnitV, ParameterTypeEnum.Ti, this,_viewModel),
						new ParameterAddress(Localization.VoltagePhaseCWithUnitV, ParameterTypeEnum.Ti, this,_viewModel),
						new ParameterAddress(Localization.VoltagePhase0WithUnitV, ParameterTypeEnum.Ti, this,_viewModel),
						new ParameterAddress("Ia, A", ParameterTypeEnum.Ti, this, _viewModel),
						new ParameterAddress("Ib, A", ParameterTypeEnum.Ti, this, _viewModel),
						new ParameterAddress("Ic, A", ParameterTypeEnum.Ti, this, _viewModel),
						new ParameterAddress("I0, A", ParameterTypeEnum.Ti, this,_viewModel),
						new ParameterAddress(Localization.VoltageLineABWithUnitV, ParameterTypeEnum.Ti, this, _viewModel),
						new ParameterAddress(Localization.VoltageLineBCWithUnitV, ParameterTypeEnum.Ti, this, _viewModel),
						new ParameterAddress(Localization.VoltageLineCAWithUnitV, ParameterTypeEnum.Ti, this, _viewModel),
						new ParameterAddress(Localization.ActivePowerPhaseAWithUnitW, ParameterTypeEnum.Ti, this, _viewModel),
						new ParameterAddress(Localization.ActivePowerPhaseBWithUnitW, ParameterTypeEnum.Ti, this, _viewModel),
						new ParameterAddress(Localization.ActivePowerPhaseCWithUnitW, ParameterTypeEnum.Ti, this, _viewModel),
						new ParameterAddress(Localization.ActivePowerTotalWithUnitW,ParameterTypeEnum.Ti, this, _viewModel)
					};
					break;
				// Twenty-seven entries: the AET200 sixteen, four reactive and four apparent power
				// values, and three further reactive entries reusing the phase labels.
				case AetModel.AET300:
					Parameters = new System.Collections.ObjectModel.ObservableCollection<ParameterAddress>
					{
						new ParameterAddress(Localization.TsState, ParameterTypeEnum.TsOprosa, this,_viewModel),
						new ParameterAddress(Localization.VoltagePhaseAWithUnitV, ParameterTypeEnum.Ti, this,_viewModel),
						new ParameterAddress(Localization.VoltagePhaseBWithUnitV, ParameterTypeEnum.Ti, this,_viewModel),
						new ParameterAddress(Localization.VoltagePhaseCWithUnitV, ParameterTypeEnum.Ti, this,_viewModel),
						new ParameterAddress(Localization.VoltagePhase0WithUnitV, ParameterTypeEnum.Ti, this,_viewModel),
						new ParameterAddress("Ia, A", ParameterTypeEnum.Ti, this, _viewModel),
						new ParameterAddress("Ib, A", ParameterTypeEnum.Ti, this, _viewModel),
						new ParameterAddress("Ic, A", ParameterTypeEnum.Ti, this, _viewModel),
						new ParameterAddress("I0, A", ParameterTypeEnum.Ti, this,_viewModel),
						new ParameterAddress(Localization.VoltageLineABWithUnitV, ParameterTypeEnum.Ti, this, _viewModel),
						new ParameterAddress(Localization.VoltageLineBCWithUnitV, ParameterTypeEnum.Ti, this, _viewModel),
						new ParameterAddress(Localization.VoltageLineCAWithUnitV, ParameterTypeEnum.Ti, this, _viewModel),
						new ParameterAddress(Localization.ActivePowerPhaseAWithUnitW, ParameterTypeEnum.Ti, this, _viewModel),
						new ParameterAddress(Localization.ActivePowerPhaseBWithUnitW, ParameterTypeEnum.Ti, this, _viewModel),
						new ParameterAddress(Localization.ActivePowerPhaseCWithUnitW, ParameterTypeEnum.Ti, this, _viewModel),
						new ParameterAddress(Localization.ActivePowerTotalWithUnitW,ParameterTypeEnum.Ti, this, _viewModel),
						new ParameterAddress(Localization.ReactivePowerPhaseAWithUnitVar, ParameterTypeEnum.Ti, this, _viewModel),
						new ParameterAddress(Localization.ReactivePowerPhaseBWithUnitVar, ParameterTypeEnum.Ti, this, _viewModel),
						new ParameterAddress(Localization.ReactivePowerPhaseCWithUnitVar, ParameterTypeEnum.Ti, this, _viewModel),
						new ParameterAddress(Localization.ReactivePowerTotalWithUnitVar, ParameterTypeEnum.Ti, this, _viewModel),
						new ParameterAddress(Localization.ApparentPowerPhaseAWithUnitVa, ParameterTypeEnum.Ti, this, _viewModel),
						new ParameterAddress(Localization.ApparentPowerPhaseBWithUnitVa, ParameterTypeEnum.Ti, this, _viewModel),
						new ParameterAddress(Localization.ApparentPowerPhaseCWithUnitVa, ParameterTypeEnum.Ti, this, _viewModel),
						new ParameterAddress(Localization.ApparentPowerTotalWithUnitVa,ParameterTypeEnum.Ti, this, _viewModel),
						new ParameterAddress(Localization.ReactivePowerPhaseAWithUnitVar, ParameterTypeEnum.Ti, this, _viewModel),
						new ParameterAddress(Localization.ReactivePowerPhaseBWithUnitVar, ParameterTypeEnum.Ti, this, _viewModel),
						new ParameterAddress(Localization.ReactivePowerPhaseCWithUnitVar,ParameterTypeEnum.Ti, this, _viewModel)
					};
					break;
				// Twenty-eight entries: the AET300 list with frequency appended last.
				case AetModel.AET400:
					Parameters = new System.Collections.ObjectModel.ObservableCollection<ParameterAddress>
					{
						new ParameterAddress(Localization.TsState, ParameterTypeEnum.TsOprosa, this,_viewModel),
						new ParameterAddress(Localization.VoltagePhaseAWithUnitV, ParameterTypeEnum.Ti, this,_viewModel),
						new ParameterAddress(Localization.VoltagePhaseBWithUnitV, ParameterTypeEnum.Ti, this,_viewModel),
						new ParameterAddress(Localization.VoltagePhaseCWithUnitV, ParameterTypeEnum.Ti, this,_viewModel),
						new ParameterAddress(Localization.VoltagePhase0WithUnitV, ParameterTypeEnum.Ti, this,_viewModel),
						new ParameterAddress("Ia, A", ParameterTypeEnum.Ti, this, _viewModel),
						new ParameterAddress("Ib, A", ParameterTypeEnum.Ti, this, _viewModel),
						new ParameterAddress("Ic, A", ParameterTypeEnum.Ti, this, _viewModel),
						new ParameterAddress("I0, A", ParameterTypeEnum.Ti, this,_viewModel),
						new ParameterAddress(Localization.VoltageLineABWithUnitV, ParameterTypeEnum.Ti, this, _viewModel),
						new ParameterAddress(Localization.VoltageLineBCWithUnitV, ParameterTypeEnum.Ti, this, _viewModel),
						new ParameterAddress(Localization.VoltageLineCAWithUnitV, ParameterTypeEnum.Ti, this, _viewModel),
						new ParameterAddress(Localization.ActivePowerPhaseAWithUnitW, ParameterTypeEnum.Ti, this, _viewModel),
						new ParameterAddress(Localization.ActivePowerPhaseBWithUnitW, ParameterTypeEnum.Ti, this, _viewModel),
						new ParameterAddress(Localization.ActivePowerPhaseCWithUnitW, ParameterTypeEnum.Ti, this, _viewModel),
						new ParameterAddress(Localization.ActivePowerTotalWithUnitW,ParameterTypeEnum.Ti, this, _viewModel),
						new ParameterAddress(Localization.ReactivePowerPhaseAWithUnitVar, ParameterTypeEnum.Ti, this, _viewModel),
						new ParameterAddress(Localization.ReactivePowerPhaseBWithUnitVar, ParameterTypeEnum.Ti, this, _viewModel),
						new ParameterAddress(Localization.ReactivePowerPhaseCWithUnitVar, ParameterTypeEnum.Ti, this, _viewModel),
						new ParameterAddress(Localization.ReactivePowerTotalWithUnitVar, ParameterTypeEnum.Ti, this, _viewModel),
						new ParameterAddress(Localization.ApparentPowerPhaseAWithUnitVa, ParameterTypeEnum.Ti, this, _viewModel),
						new ParameterAddress(Localization.ApparentPowerPhaseBWithUnitVa, ParameterTypeEnum.Ti, this, _viewModel),
						new ParameterAddress(Localization.ApparentPowerPhaseCWithUnitVa, ParameterTypeEnum.Ti, this, _viewModel),
						new ParameterAddress(Localization.ApparentPowerTotalWithUnitVa,ParameterTypeEnum.Ti, this, _viewModel),
						new ParameterAddress(Localization.ReactivePowerPhaseAWithUnitVar, ParameterTypeEnum.Ti, this, _viewModel),
						new ParameterAddress(Localization.ReactivePowerPhaseBWithUnitVar, ParameterTypeEnum.Ti, this, _viewModel),
						new ParameterAddress(Localization.ReactivePowerPhaseCWithUnitVar,ParameterTypeEnum.Ti, this, _viewModel),
						new ParameterAddress(Localization.FrequencyWithUnitHz,ParameterTypeEnum.Ti, this,_viewModel)
					};
					break;
				// A model byte outside the four named cases gets the same twenty-eight-entry list
				// as AET400.
				default:
					Parameters = new System.Collections.ObjectModel.ObservableCollection<ParameterAddress>
					{
						new ParameterAddress(Localization.TsState, ParameterTypeEnum.TsOprosa, this,_viewModel),
						new ParameterAddress(Localization.VoltagePhaseAWithUnitV, ParameterTypeEnum.Ti, this,_viewModel),
						new ParameterAddress(Localization.VoltagePhaseBWithUnitV, ParameterTypeEnum.Ti, this,_viewModel),
						new ParameterAddress(Localization.VoltagePhaseCWithUnitV, ParameterTypeEnum.Ti, this,_viewModel),
						new ParameterAddress(Localization.VoltagePhase0WithUnitV, ParameterTypeEnum.Ti, this,_viewModel),
						new ParameterAddress("Ia, A", ParameterTypeEnum.Ti, this, _viewModel),
						new ParameterAddress("Ib, A", ParameterTypeEnum.Ti, this, _viewModel),
						new ParameterAddress("Ic, A", ParameterTypeEnum.Ti, this, _viewModel),
						new ParameterAddress("I0, A", ParameterTypeEnum.Ti, this,_viewModel),
						new ParameterAddress(Localization.VoltageLineABWithUnitV, ParameterTypeEnum.Ti, this, _viewModel),
						new ParameterAddress(Localization.VoltageLineBCWithUnitV, ParameterTypeEnum.Ti, this, _viewModel),
						new ParameterAddress(Localization.VoltageLineCAWithUnitV, ParameterTypeEnum.Ti, this, _viewModel),
						new ParameterAddress(Localization.ActivePowerPhaseAWithUnitW, ParameterTypeEnum.Ti, this, _viewModel),
						new ParameterAddress(Localization.ActivePowerPhaseBWithUnitW, ParameterTypeEnum.Ti, this, _viewModel),
						new ParameterAddress(Localization.ActivePowerPhaseCWithUnitW, ParameterTypeEnum.Ti, this, _viewModel),
						new ParameterAddress(Localization.ActivePowerTotalWithUnitW,ParameterTypeEnum.Ti, this, _viewModel),
						new ParameterAddress(Localization.ReactivePowerPhaseAWithUnitVar, ParameterTypeEnum.Ti, this, _viewModel),
						new ParameterAddress(Localization.ReactivePowerPhaseBWithUnitVar, ParameterTypeEnum.Ti, this, _viewModel),
						new ParameterAddress(Localization.ReactivePowerPhaseCWithUnitVar, ParameterTypeEnum.Ti, this, _viewModel),
						new ParameterAddress(Localization.ReactivePowerTotalWithUnitVar, ParameterTypeEnum.Ti, this, _viewModel),
						new ParameterAddress(Localization.ApparentPowerPhaseAWithUnitVa, ParameterTypeEnum.Ti, this, _viewModel),
						new ParameterAddress(Localization.ApparentPowerPhaseBWithUnitVa, ParameterTypeEnum.Ti, this, _viewModel),
						new ParameterAddress(Localization.ApparentPowerPhaseCWithUnitVa, ParameterTypeEnum.Ti, this, _viewModel),
						new ParameterAddress(Localization.ApparentPowerTotalWithUnitVa,ParameterTypeEnum.Ti, this, _viewModel),
						new ParameterAddress(Localization.ReactivePowerPhaseAWithUnitVar, ParameterTypeEnum.Ti, this, _viewModel),
						new ParameterAddress(Localization.ReactivePowerPhaseBWithUnitVar, ParameterTypeEnum.Ti, this, _viewModel),
						new ParameterAddress(Localization.ReactivePowerPhaseCWithUnitVar,ParameterTypeEnum.Ti, this, _viewModel),
						new ParameterAddress(Localization.FrequencyWithUnitHz,ParameterTypeEnum.Ti, this,_viewModel)
					};
					break;
			}

			// Init runs on the new collection before anyone is notified, so listeners reacting to
			// the change see the list after initialisation.
			Init();
			// The collection instance itself was replaced rather than edited, so bindings must be
			// told to fetch Parameters again.
			this.OnPropertyChanged("Parameters");
			// The null-conditional call skips the channel refresh whenever ChannelsAdressing has
			// not been set.
			_viewModel.ChannelsAdressing?.UpdateParameters();
		}

	}
}
