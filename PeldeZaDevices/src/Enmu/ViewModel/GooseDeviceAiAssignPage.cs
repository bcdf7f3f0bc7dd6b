/*
 * Builds the analog-input matching page. The selected GOOSE's data units are grouped per data
 * object, and each group becomes one mapping of structure, value, second value, quality and
 * timestamp dataset indexes. Only groups whose common data class is WYE, DEL, CMV, MV or INS are
 * kept. One row is created per device AI address, and every row is offered the same mapping list.
 * On finish, rows are written back to the AI addresses by position, using the chosen mapping's
 * indexes, the use flags and an identifier derived from the mapping's Type.
 */
using PeldeZa.Devices.Enmu.Model;
using PeldeZa.Encs.Common;
using Bradalia.Common.Iec61850.Cid;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PeldeZa.Devices.Enmu.ViewModel
{
    public class GooseDeviceAiAssignPage : GooseDeviceParametersAssignPage
    {
        public override string ParameterDescription => "AI";

        protected override void UpdateGooseSubscriberParameterList()
        {
            // A null at any step (no importer, no selected GOOSE, no data units) leaves the list
            // null, and every row then gets a null mapping list.
            var parameterMappingList = Importer?.SelectedGoose?.DataUnits?
                .GroupBy(GetGroupName)
                .Select(CreateAiDataObject).ToList();
            var supportFc = new List<string> { "WYE", "DEL", "CMV", "MV", "INS" };
            // DataUnit is the first unit of its group, so it is not null here. A class outside the
            // list drops the whole group.
            parameterMappingList = parameterMappingList?.Where(p => supportFc.IndexOf(p.DataUnit.DataObjectTypeCdc) >= 0).ToList();
            GooseSubscriberParameterList.Clear();
            // Rows are added in ParametersAI order, which ApplyParameters relies on to pair row i
            // with address i.
            foreach (var address in gooseDevice.ParametersAI)
            {
                GooseSubscriberParameterList.Add(new GooseSubscriberParameter
                {
                    Name = address.AddressName,
                    ParameterMappingList = parameterMappingList
                });
            }
        }

        /// <summary>
        /// A missing attribute yields -1, and in the default unchecked context the byte cast turns
        /// that into 255.
        /// </summary>
        private static GooseSubscriberParameterMapping CreateAiDataObject(IGrouping<string, Enip2MCidGooseDataUnit> group)
        {
            var dataObjectUnit = group.FirstOrDefault();
            var structureDataUnit = group.FirstOrDefault(x => x.DataAttributeType == null);
            var valueDataUnit = group.FirstOrDefault(x => x.DataAttributeType == "FLOAT32" || x.DataAttributeType == "INT32");
            // Val2 is the second FLOAT32 or INT32 unit of the group. For example, two float units
            // at dataset indexes 3 and 4 give Val index 3 and Val2 index 4. With only one numeric
            // unit, Val2 stays null and its index becomes 255.
            var val2DataUnit = group.Where(x => x.DataAttributeType == "FLOAT32" || x.DataAttributeType == "INT32").Count() > 1
            ? group.Where(x => x.DataAttributeType == "FLOAT32" || x.DataAttributeType == "INT32").Skip(1).FirstOrDefault(x => x.DataAttributeType == "FLOAT32" || x.DataAttributeType == "INT32")
            : null;
            var qDataUnit = group.FirstOrDefault(x => x.DataAttributeType == "Quality");
            var tDateUnit = group.FirstOrDefault(x => x.DataAttributeType == "Timestamp");

            return new GooseSubscriberAiMapping
            {
                DataUnit = dataObjectUnit,
                Name = group.Key,
                StructureParameterName = dataObjectUnit?.DataObjectName,
                StructureParameterIndex = (byte?)(structureDataUnit?.Index ?? -1),
                ValParameterName = valueDataUnit?.DataAttributeName,
                ValParameterIndex = (byte?)(valueDataUnit?.Index ?? -1),
                Val2ParameterName = val2DataUnit?.DataAttributeName,
                Val2ParameterIndex = (byte)(val2DataUnit?.Index ?? -1),
                QParameterName = qDataUnit?.DataAttributeName,
                QParameterIndex = (byte?)(qDataUnit?.Index ?? -1),
                TParameterName = tDateUnit?.DataAttributeName,
                TParameterIndex = (byte?)(tDateUnit?.Index ?? -1)
            };
        }

        protected override void ApplyParameters()
        {
            // GooseSubscriberParameterList must hold at least as many rows as ParametersAI, which
            // means it was rebuilt for this device; a shorter list throws.
            for (var i = 0; i < _gooseDevice.ParametersAI.Count; i++)
            {
                ApplyParameter((GooseSubscriberParameterAddress)_gooseDevice.ParametersAI[i], GooseSubscriberParameterList[i]);
            }
        }

        protected override void ApplyParameter(GooseSubscriberParameterAddress deviceParameter, GooseSubscriberParameter gooseParameter)
        {
            // A row without a chosen mapping leaves its device address untouched, including its
            // Id.
            if (gooseParameter?.ParameterMapping is null)
                return;

            deviceParameter.Id = GetDeviceParameterId(gooseParameter);

            deviceParameter.StructureDataSetIndexEnable = gooseParameter.StructureParameterUse;
            deviceParameter.StructureDataSetIndex = gooseParameter.ParameterMapping.StructureParameterIndex;

            // The device has a single StVal slot. Val wins over Val2, and if neither is used the
            // slot is disabled and takes the Val index.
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
            // The AI mapping's Type, either the float or the integer identifier, is passed on as a
            // byte. The cast requires the mapping to be a GooseSubscriberAiMapping.
            return EnmuFeatures.GetGooseSubscriberIdExternalParameter((byte)((GooseSubscriberAiMapping)gooseParameter.ParameterMapping).Type);
        }
    }
}
