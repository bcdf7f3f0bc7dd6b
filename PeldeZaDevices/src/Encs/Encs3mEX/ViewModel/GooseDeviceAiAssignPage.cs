/*
 * Builds the AI (analog input) page of a GOOSE subscriber assignment. It groups the data units of
 * the selected GOOSE message, turns each group into a mapping that records where the structure,
 * value, second value, quality and timestamp attributes sit, and keeps only groups whose CDC is a
 * measured-value type. It offers that list to every device AI parameter. On apply, it writes the
 * chosen dataset indexes and enable flags back into the device parameters, pairing them by
 * position.
 */
using System.Collections.Generic;
using System.Linq;
using PeldeZa.Encs.Common;
using Bradalia.Common.Iec61850.Cid;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel
{
    public class GooseDeviceAiAssignPage : GooseDeviceParametersAssignPage
    {
        public override string ParameterDescription { get { return "AI"; } }

        protected override void UpdateGooseSubscriberParameterList()
        {
            // Выводим все дополнительные атрибуты структур данных
            var parameters = Importer?.SelectedGoose?.DataUnits?
                .GroupBy(GetGroupName)
                .Select(CreateAiDataObject)
                .ToList();
            var supportFc = new List<string> { "WYE", "DEL", "CMV", "MV", "INS" }; // Измееренное значение
            // IndexOf >= 0 is a membership test on the CDC. DataUnit is the group's first element
            // and is never null, because groups are non-empty.
            parameters = parameters?.Where((p) => supportFc.IndexOf(p.DataUnit.DataObjectTypeCdc) >= 0).ToList();
            // Rebuilding in ParametersAI order keeps index i of this list matched to
            // ParametersAI[i], which ApplyParameters relies on.
            GooseSubscriberParameterList.Clear();
            foreach (ParameterAddress par in gooseDevice.ParametersAI)
            {
                GooseSubscriberParameterList.Add(new GooseSubscriberParameter
                {
                    Name = par.AddressName,
                    ParameterMappingList = parameters
                });
            }
        }

        static GooseSubscriberParameterMapping CreateAiDataObject(IGrouping<string, Enip2MCidGooseDataUnit> group)
        {
            var dataObject = group.FirstOrDefault();
            // An entry with no attribute type is taken as the structure element itself.
            var infoAdditional = group.FirstOrDefault((x) => x.DataAttributeType == null);
            var infoVal = group.FirstOrDefault((x) => x.DataAttributeType == "FLOAT32" || x.DataAttributeType == "INT32");
            var infoVal2count = group.Where((x) => x.DataAttributeType == "FLOAT32" || x.DataAttributeType == "INT32").ToList().Count;
            // Val2 is the second FLOAT32/INT32 entry in group order. Example: entries typed
            // null(0), FLOAT32(3), INT32(5), Quality(6) give Structure 0, Val 3, Val2 5, Q 6, and
            // T stays absent.
            var infoVal2 = infoVal2count > 1
                ? group.Where((x) => x.DataAttributeType == "FLOAT32" || x.DataAttributeType == "INT32").Skip(1).FirstOrDefault((x) => x.DataAttributeType == "FLOAT32" || x.DataAttributeType == "INT32")
                : null;
            var infoQ = group.FirstOrDefault((x) => x.DataAttributeType == "Quality");
            var infoT = group.FirstOrDefault((x) => x.DataAttributeType == "Timestamp");
            return new GooseSubscriberAiMapping
            {
                DataUnit = dataObject,
                Name = group.Key,
                StructureParameterName = dataObject?.DataObjectName,
                StructureParameterIndex = (byte)(infoAdditional?.Index ?? -1),
                ValParameterName = infoVal?.DataAttributeName,
                ValParameterIndex = (byte)(infoVal?.Index ?? -1),
                Val2ParameterName = infoVal2?.DataAttributeName,
                Val2ParameterIndex = (byte)(infoVal2?.Index ?? -1),
                QParameterName = infoQ?.DataAttributeName,
                QParameterIndex = (byte)(infoQ?.Index ?? -1),
                TParameterName = infoT?.DataAttributeName,
                TParameterIndex = (byte)(infoT?.Index ?? -1),
            };
        }

        protected override void ApplyParameters()
        {
            // Pairs each device AI parameter with the list entry at the same position.
            for (var i = 0; i < _gooseDevice.ParametersAI.Count; i++)
            {
                ApplyParameter((GooseSubscriberParameterAddress)(object)_gooseDevice.ParametersAI[i], GooseSubscriberParameterList[i]);
            }
        }

        protected override void ApplyParameter(GooseSubscriberParameterAddress deviceParameter,
            GooseSubscriberParameter gooseParameter)
        {
            // With no mapping chosen, the device parameter is left unchanged.
            if (gooseParameter?.ParameterMapping == null)
                return;
            deviceParameter.Id = GetDeviceParameterId(gooseParameter);
            deviceParameter.StructureDataSetIndexEnable = gooseParameter.StructureParameterUse;
            deviceParameter.StructureDataSetIndex = gooseParameter.ParameterMapping.StructureParameterIndex;
            // Val takes precedence over Val2. If neither is used, the StVal enable flag is cleared
            // and the index takes the Val index.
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

            // Quality and timestamp indexes are written even when their enable flags are false.
            deviceParameter.qDataSetIndexEnable = gooseParameter.QParameterUse;
            deviceParameter.qDataSetIndex = gooseParameter.ParameterMapping.QParameterIndex;
            deviceParameter.tDataSetIndexEnable = gooseParameter.TParameterUse;
            deviceParameter.tDataSetIndex = gooseParameter.ParameterMapping.TParameterIndex;
        }

        protected override EnumDescriptor GetDeviceParameterId(GooseSubscriberParameter gooseParameter)
        {
            // The mapping's Type is narrowed to a byte and looked up by Encs3mEXFeatures to get
            // the device parameter id. The cast assumes the mapping was built by
            // CreateAiDataObject.
            return Encs3mEXFeatures.GetGooseSubscriberIdExternalParameter(
                (byte)((GooseSubscriberAiMapping)gooseParameter.ParameterMapping).Type);
        }
    }
}
