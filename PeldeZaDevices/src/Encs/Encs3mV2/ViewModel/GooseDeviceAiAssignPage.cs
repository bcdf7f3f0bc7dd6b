/*
 * Builds and applies the analog-input (AI) page of the GOOSE subscriber wizard. It groups the
 * selected GOOSE's data units by data object into one mapping per group and keeps only groups
 * whose CDC is in a fixed set. It then creates one row per AI parameter of the device, and all
 * rows share that one candidate list. On finish, each row's chosen indexes and enable flags are
 * copied into the device AI parameter at the same position.
 */
using System.Collections.Generic;
using System.Linq;
using PeldeZa.Encs.Common;
using Bradalia.Common.Iec61850.Cid;
using PeldeZa.Properties;
using System.Windows.Controls;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
	public class GooseDeviceAiAssignPage : GooseDeviceParametersAssignPage
	{
		public override string ParameterDescription => "AI";

		protected override void UpdateGooseSubscriberParameterList()
		{
			// GetGroupName puts all attributes of one data object into one group, and each group
			// becomes one mapping. If Importer, SelectedGoose or DataUnits is null, the whole list
			// is null and every row gets a null list.
			var parameterMappingList = Importer?.SelectedGoose?.DataUnits?.GroupBy(GetGroupName).Select(CreateAiDataObject).ToList();

			var supportFc = new List<string> { "WYE", "DEL", "CMV", "MV", "INS" };
			// The CDC tested is the one on the group's first data unit, stored as DataUnit by
			// CreateAiDataObject. A null list stays null because of the ?. call.
			parameterMappingList = parameterMappingList?.Where(p => supportFc.IndexOf(p.DataUnit.DataObjectTypeCdc) >= 0).ToList();

			// Rows are rebuilt from scratch, so any earlier selection is lost whenever the device
			// or page is refreshed.
			GooseSubscriberParameterList.Clear();
			foreach (ParameterAddress p in gooseDevice.ParametersAI)
				GooseSubscriberParameterList.Add(new GooseSubscriberParameter() { Name = p.AddressName, ParameterMappingList = parameterMappingList });
		}

		/// <summary>
		/// A missing unit gives index -1, and the cast to byte turns that into 255 (0xFF) in the
		/// default unchecked context. The structure index comes from the first unit with no
		/// attribute type, while the structure name comes from the group's first unit.
		/// </summary>
		private static GooseSubscriberParameterMapping CreateAiDataObject(IGrouping<string, Enip2MCidGooseDataUnit> group)
		{
			var structureDataUnit = group.FirstOrDefault();
			var valDataUnit = group.FirstOrDefault(x => x.DataAttributeType is null);
			var valType1DataUnit = group.FirstOrDefault(x => x.DataAttributeType == "FLOAT32" || x.DataAttributeType == "INT32");
			var isMultipleSameParamaeterType = group.Where(x => x.DataAttributeType == "FLOAT32" || x.DataAttributeType == "INT32").ToList().Count > 1;
			// Skip(1) on the FLOAT32/INT32 units gives the second such unit. For example, FLOAT32
			// units at indexes 3 and 7 give Val 3 and Val2 7, while a single one gives Val2 a null
			// name and index 255.
			var valType2DataUnit = isMultipleSameParamaeterType ? group.Where(x => x.DataAttributeType == "FLOAT32" || x.DataAttributeType == "INT32").Skip(1).FirstOrDefault(x => x.DataAttributeType == "FLOAT32" || x.DataAttributeType == "INT32") : null;
			var qDataUnit = group.FirstOrDefault(x => x.DataAttributeType == "Quality");
			var tDataUnit = group.FirstOrDefault(x => x.DataAttributeType == "Timestamp");
			return new GooseSubscriberAiMapping
			{
				DataUnit = structureDataUnit,
				Name = group.Key,
				StructureParameterName = structureDataUnit?.DataObjectName,
				StructureParameterIndex = (byte)(valDataUnit?.Index ?? -1),
				ValParameterName = valType1DataUnit?.DataAttributeName,
				ValParameterIndex = (byte)(valType1DataUnit?.Index ?? -1),
				Val2ParameterName = valType2DataUnit?.DataAttributeName,
				Val2ParameterIndex = (byte)(valType2DataUnit?.Index ?? -1),
				QParameterName = qDataUnit?.DataAttributeName,
				QParameterIndex = (byte)(qDataUnit?.Index ?? -1),
				TParameterName = tDataUnit?.DataAttributeName,
				TParameterIndex = (byte)(tDataUnit?.Index ?? -1)
			};
		}

		protected override void ApplyParameters()
		{
			// Device parameter i is paired with row i, so GooseSubscriberParameterList must hold
			// at least ParametersAI.Count rows. That holds when it was built from the same device
			// in UpdateGooseSubscriberParameterList.
			for (int i = 0; i < _gooseDevice.ParametersAI.Count; i++)
			{
				ApplyParameter((GooseSubscriberParameterAddress)_gooseDevice.ParametersAI[i], GooseSubscriberParameterList[i]);
			}
		}

		protected override void ApplyParameter(GooseSubscriberParameterAddress deviceParameter, GooseSubscriberParameter gooseParameter)
		{
			// A missing row or mapping leaves that device parameter unchanged.
			if (gooseParameter?.ParameterMapping is null)
				return;

			deviceParameter.Id = GetDeviceParameterId(gooseParameter);
			deviceParameter.StructureDataSetIndexEnable = gooseParameter.StructureParameterUse;
			deviceParameter.StructureDataSetIndex = gooseParameter.ParameterMapping.StructureParameterIndex;

			// Val and Val2 share one device slot; when both are off, the StVal flag is cleared and
			// the index takes the Val index.
			if (gooseParameter.ValParameterUse)
			{
				deviceParameter.StValDataSetIndexEnable = gooseParameter.ValParameterUse;
				deviceParameter.StValDataSetIndex = gooseParameter.ParameterMapping.ValParameterIndex;
			}
			else if (gooseParameter.Val2ParameterUse)
			{
				deviceParameter.StValDataSetIndexEnable = gooseParameter.Val2ParameterUse;
				deviceParameter.StValDataSetIndex = gooseParameter.ParameterMapping.Val2ParameterIndex;
			}
			else
			{
				deviceParameter.StValDataSetIndexEnable = false;
				deviceParameter.StValDataSetIndex = gooseParameter.ParameterMapping.ValParameterIndex;
			}

			deviceParameter.qDataSetIndexEnable = gooseParameter.QParameterUse;
			deviceParameter.qDataSetIndex = gooseParameter.ParameterMapping.QParameterIndex;

			deviceParameter.tDataSetIndexEnable = gooseParameter.TParameterUse;
			deviceParameter.tDataSetIndex = gooseParameter.ParameterMapping.TParameterIndex;
		}

		protected override EnumDescriptor GetDeviceParameterId(GooseSubscriberParameter gooseParameter)
		{
			// Type is set by GooseSubscriberAiMapping.UpdateType. The cast throws
			// InvalidCastException if the mapping is of another type.
			return Encs3mV2Features.GetGooseSubscriberIdExternalParameter((byte)((GooseSubscriberAiMapping)gooseParameter.ParameterMapping).Type);
		}
	}
}
