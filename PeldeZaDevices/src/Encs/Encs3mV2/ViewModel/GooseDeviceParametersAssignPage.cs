/*
 * Base wizard page that maps a GooseDevice's parameters onto a GOOSE chosen in a file importer.
 * Setting the device, or navigating to the page, rebuilds the subscriber rows through the virtual
 * UpdateGooseSubscriberParameterList. Finish copies the selected GOOSE's control-block identity
 * and Ethernet addressing into the device and then calls ApplyParameters. Importer and its
 * SelectedGoose must both be set before Finish. Subclasses supply ParameterDescription, the row
 * list and how rows are written back.
 */
using System.Linq;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using PeldeZa.Encs.Common;
using PeldeZa.Properties;
using Bradalia.Common.Iec61850.Cid;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
	public class GooseDeviceParametersAssignPage : WizardPageControl
	{
		#region Fields
		/// <summary>
		/// Writing this field directly skips the refresh that the gooseDevice setter performs.
		/// </summary>
		protected GooseDevice _gooseDevice;
		#endregion

		#region Properties
		public virtual string ParameterDescription => string.Empty;
		/// <summary>
		/// On the AI page this gives the localized text followed by " AI". The base class adds
		/// nothing after the space.
		/// </summary>
		public string PageDescription => $"{Localization.SettingUpMatching} {ParameterDescription}";
		public GooseDevice gooseDevice
		{
			get { return _gooseDevice; }
			set
			{
				// The rows are rebuilt on every assignment, even when the same device is set
				// again.
				_gooseDevice = value;
				UpdateGooseDevice();
			}
		}

		protected virtual void UpdateGooseDevice()
		{
			OnPropertyChanged("gooseDevice");
			UpdateGooseSubscriberParameterList();
		}

		protected virtual void UpdateGooseSubscriberParameterList()
		{

		}

		/// <summary>
		/// The prefix is only part of the key when it is non-empty. So the same data object under
		/// two prefixes forms two groups, for example doName=A lnInst=1 ldInst=LD0 prefix=P
		/// iedInst=I.
		/// </summary>
		protected static string GetGroupName(Enip2MCidGooseDataUnit dataUnit)
		{
			if (string.IsNullOrEmpty(dataUnit.Prefix))
				return $"doName={dataUnit.DataObjectName} lnInst={dataUnit.LogicalNodeInstance} ldInst={dataUnit.LogicalDeviceInstance} iedInst={dataUnit.IedInstance}";
			else
				return $"doName={dataUnit.DataObjectName} lnInst={dataUnit.LogicalNodeInstance} ldInst={dataUnit.LogicalDeviceInstance} prefix={dataUnit.Prefix} iedInst={dataUnit.IedInstance}";
		}

		protected static GooseSubscriberParameterMapping CreateParameterDataObject(IGrouping<string, Enip2MCidGooseDataUnit> group)
		{
			// The base version ignores the group and returns an empty mapping.
			return new GooseSubscriberParameterMapping();
		}

		private static byte GetDataAttributeIndex(IEnumerable<Enip2MCidGooseDataUnit> dataUnits, string dataAttributeName)
		{
			var resultDataObject = dataUnits.FirstOrDefault(x => x.DataAttributeName == dataAttributeName);
			// The first unit with that attribute name wins. If none matches, the result is 0xFF;
			// otherwise its Index is cast to byte.
			return resultDataObject is null ? (byte)0xFF : (byte)(resultDataObject.Index);
		}

		public ObservableCollection<GooseSubscriberParameter> GooseSubscriberParameterList { get; set; }

		public GooseSubscriberParameter GooseSubscriberParameter
		{
			// With nothing picked explicitly, the first row is returned, and a null or empty list
			// gives null.
			get { return _gooseSubscriberParameter ?? (GooseSubscriberParameterList?.Count > 0 ? GooseSubscriberParameterList.First() : null); }
			set { _gooseSubscriberParameter = value; OnPropertyChanged("GooseSubscriberParameter"); }
		}
		private GooseSubscriberParameter _gooseSubscriberParameter;

		public GooseSubscriberFileImporter Importer { get; set; }
		#endregion

		#region Methods
		public GooseDeviceParametersAssignPage()
		{
			GooseSubscriberParameterList = new ObservableCollection<GooseSubscriberParameter>();
			// The list exists before the view is created, and the view gets this page through its
			// property.
			Control = new GooseDeviceParameterAssignPageView { gooseDeviceParameterAssignPage = this };
		}

		public override void AfterNavigate()
		{
			base.AfterNavigate();

			// Rows are rebuilt on each arrival, so a GOOSE picked on an earlier page is reflected
			// here.
			UpdateGooseDevice();

			OnPropertyChanged("GooseSubscriberParameter");
			OnPropertyChanged("Importer");
		}

		public override void Finish()
		{
			// Importer.SelectedGoose is dereferenced without checks here. A null MAC is stored as
			// an empty string, and VLAN, APPID and priority are narrowed by unchecked casts.
			_gooseDevice.Ied = Importer.SelectedGoose.IedName;
			_gooseDevice.Ld = Importer.SelectedGoose.LogicDeviceName;

			_gooseDevice.GoCBName = Importer.SelectedGoose.Name;
			_gooseDevice.DataSet = Importer.SelectedGoose.DatasetPath;
			_gooseDevice.GoID = Importer.SelectedGoose.Identifier;
			_gooseDevice.ConfRev = Importer.SelectedGoose.ConfRev;

			_gooseDevice.DstAddressAddr.MACstring = Importer.SelectedGoose.MacAddress is null ? "" : Importer.SelectedGoose.MacAddress;
			_gooseDevice.DstAddressVLAN = (ushort)Importer.SelectedGoose.VlanId;
			_gooseDevice.DstAddressAPPID = (ushort)Importer.SelectedGoose.AppId;
			_gooseDevice.DstAddressPriority = (byte)Importer.SelectedGoose.VlanPriority;

			// Identity and addressing are written before the per-parameter mapping.
			ApplyParameters();
		}

		protected virtual void ApplyParameters()
		{

		}

		/// <summary>
		/// If none of value, quality or time is in use, the Id comes from the mapping's type cast
		/// to GooseSubscriberDioMapping. Otherwise 0x00 is passed. For example, ticking only
		/// structure uses the DIO type.
		/// </summary>
		protected virtual EnumDescriptor GetDeviceParameterId(GooseSubscriberParameter gooseParameter)
		{
			return Encs3mV2Features.GetGooseSubscriberIdExternalParameter(
				(byte)((!gooseParameter.ValParameterUse && !gooseParameter.QParameterUse && !gooseParameter.TParameterUse) ? ((GooseSubscriberDioMapping)gooseParameter.ParameterMapping).Type : 0x00));
		}

		/// <summary>
		/// The enable flags and indexes are copied one-to-one. gooseParameter itself must be
		/// non-null because it is dereferenced before the mapping check.
		/// </summary>
		protected virtual void ApplyParameter(GooseSubscriberParameterAddress deviceParameter, GooseSubscriberParameter gooseParameter)
		{
			if (gooseParameter.ParameterMapping is null)
				return;
			deviceParameter.Id = GetDeviceParameterId(gooseParameter);
			deviceParameter.StructureDataSetIndexEnable = gooseParameter.StructureParameterUse;
			deviceParameter.StructureDataSetIndex = gooseParameter.ParameterMapping.StructureParameterIndex;
			deviceParameter.StValDataSetIndexEnable = gooseParameter.ValParameterUse;
			deviceParameter.StValDataSetIndex = gooseParameter.ParameterMapping.ValParameterIndex;
			deviceParameter.qDataSetIndexEnable = gooseParameter.QParameterUse;
			deviceParameter.qDataSetIndex = gooseParameter.ParameterMapping.QParameterIndex;
			deviceParameter.tDataSetIndexEnable = gooseParameter.TParameterUse;
			deviceParameter.tDataSetIndex = gooseParameter.ParameterMapping.TParameterIndex;
		}
		#endregion
	}
}
