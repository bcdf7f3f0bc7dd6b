/*
 * Builds the digital-input matching page. The selected GOOSE's data units are grouped per data
 * object, and each group becomes a mapping of structure, BOOLEAN value, quality and timestamp
 * dataset indexes. Only groups of class SPC, SPS, DPC, DPS or ACT are kept. One row per device DI
 * address shares that list. On finish, rows are paired with addresses by position through the base
 * ApplyParameter.
 */
using PeldeZa.Devices.Enmu.Model;
using PeldeZa.Encs.Common;
using Bradalia.Common.Iec61850.Cid;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PeldeZa.Devices.Enmu.ViewModel
{
    public class GooseDeviceDioAssignPage : GooseDeviceParametersAssignPage
    {
        public override string ParameterDescription => "DI";

        protected override void UpdateGooseSubscriberParameterList()
        {
            var parameterMappingList = Importer?.SelectedGoose?.DataUnits?
                .GroupBy(GetGroupName)
                .Select(CreateDioDataObject).ToList();
            var supportFc = new List<string> { "SPC", "SPS", "DPC", "DPS", "ACT" };
            parameterMappingList = parameterMappingList?.Where(p => supportFc.IndexOf(p.DataUnit.DataObjectTypeCdc) >= 0).ToList();

            GooseSubscriberParameterList.Clear();
            // Row order follows ParametersDI, so ApplyParameters can pair rows with addresses by
            // index.
            foreach (var address in gooseDevice.ParametersDI)
            {
                GooseSubscriberParameterList.Add(new GooseSubscriberDio
                {
                    Name = address.AddressName,
                    ParameterMappingList = parameterMappingList
                });
            }
        }

        private static GooseSubscriberParameterMapping CreateDioDataObject(IGrouping<string, Enip2MCidGooseDataUnit> group)
        {
            var dataObjectUnit = group.FirstOrDefault();
            var structureDataUnit = group.FirstOrDefault(x => x.DataAttributeType == null);
            // Only the first BOOLEAN unit is taken as the value. A group without one gets value
            // index 255 through the -1 cast.
            var valDataUnit = group.FirstOrDefault(x => x.DataAttributeType == "BOOLEAN");
            var qDataUnit = group.FirstOrDefault(x => x.DataAttributeType == "Quality");
            var tDateUnit = group.FirstOrDefault(x => x.DataAttributeType == "Timestamp");

            return new GooseSubscriberDioMapping
            {
                DataUnit = dataObjectUnit,
                Name = group.Key,
                StructureParameterName = dataObjectUnit?.DataObjectName,
                StructureParameterIndex = (byte?)(structureDataUnit?.Index ?? -1),
                ValParameterName = valDataUnit?.DataAttributeName,
                ValParameterIndex = (byte?)(valDataUnit?.Index ?? -1),
                QParameterName = qDataUnit?.DataAttributeName,
                QParameterIndex = (byte?)(qDataUnit?.Index ?? -1),
                TParameterName = tDateUnit?.DataAttributeName,
                TParameterIndex = (byte?)(tDateUnit?.Index ?? -1)
            };
        }

        protected override void ApplyParameters()
        {
            // The base ApplyParameter reads ParameterMapping directly, so each row needs a
            // selected mapping before Finish.
            for (var i = 0; i < _gooseDevice.ParametersDI.Count; i++)
            {
                ApplyParameter((GooseSubscriberParameterAddress)_gooseDevice.ParametersDI[i], GooseSubscriberParameterList[i]);
            }
        }

        protected override EnumDescriptor GetDeviceParameterId(GooseSubscriberParameter gooseParameter)
        {
            // When value, quality or timestamp is used, the identifier is built from 0. Only when
            // all three are unused does the mapping's SPS or DPC Type decide it.
            return EnmuFeatures.GetGooseSubscriberIdExternalParameter(
                gooseParameter.ValParameterUse || gooseParameter.QParameterUse || gooseParameter.TParameterUse
                ? (byte)0 : (byte)((GooseSubscriberDioMapping)gooseParameter.ParameterMapping).Type);
        }
    }
}
