/*
 * Builds the DI page of the GOOSE subscription wizard. The data units of the GOOSE picked on an
 * earlier page are grouped, each group becomes one mapping, and groups whose data class is not in
 * the supported set are dropped. Every DI parameter of the device then gets a row that offers that
 * same filtered mapping list. ApplyParameters later pairs the device's DI parameters with those
 * rows by position, so the list must be rebuilt before it runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using PeldeZa.Encs.Common;

using Bradalia.Common.Iec61850.Cid;
using PeldeZa.Devices.Encs.Encs3mV2.Model;
using EnsCommon;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
    public class GooseDeviceDioAssignPage : GooseDeviceParametersAssignPage
    {
        public override string ParameterDescription => "DI";

        protected override void UpdateGooseSubscriberParameterList()
        {
            // With no importer, selected GOOSE or data units, the chain yields null, and every row
            // added below then gets a null mapping list.
            var parameterMaping = Importer?.SelectedGoose?.DataUnits?
                .GroupBy(item => GetGroupName(item))
                .Select(group => CreateDioDataObject(group))
                .ToList();
            var supportFc = new List<string> {"SPC", "SPS", "DPC", "DPS", "ACT"};
            // Only the class of the group's first data unit is checked, because DataUnit holds
            // that unit; for example, a group whose first unit has class "MV" is removed.
            parameterMaping = parameterMaping?.Where(p => supportFc.IndexOf(p.DataUnit.DataObjectTypeCdc) >= 0).ToList();
            GooseSubscriberParameterList.Clear();
            foreach (var dio in gooseDevice.ParametersDI)
            {
                GooseSubscriberParameterList.Add(new GooseSubscriberDio
                {
                    Name = dio.AddressName,
                    ParameterMappingList = parameterMaping
                });
            }
        }

        private static GooseSubscriberParameterMapping CreateDioDataObject(IGrouping<string, Enip2MCidGooseDataUnit> group)
        {
            var structureParameter =  group.FirstOrDefault();
            var valParameter =  group.FirstOrDefault(x=>x.DataAttributeType==null);
            var qParameter = group.FirstOrDefault(x => x.DataAttributeType == "BOOLEAN");
            var tOfgroup = group.FirstOrDefault(x => x.DataAttributeType == "Quality");
            var timestamp =  group.FirstOrDefault(x => x.DataAttributeType == "Timestamp");

            // A missing attribute leaves its index at -1, which the byte cast turns into 255 in
            // the default unchecked context.
            var parametrMap = new GooseSubscriberDioMapping
            {
                DataUnit = structureParameter,
                Name = group.Key,
                StructureParameterName = structureParameter?.DataObjectName,
                StructureParameterIndex = (byte)(valParameter?.Index ?? -1),
                ValParameterName = qParameter?.DataAttributeName,
                ValParameterIndex = (byte)(qParameter?.Index ?? -1),
                QParameterName = tOfgroup?.DataAttributeName,
                QParameterIndex = (byte)(tOfgroup?.Index ?? -1),
                TParameterName = timestamp?.DataAttributeName,
                TParameterIndex = (byte)(timestamp?.Index ?? -1)
            };
            return parametrMap;
        }

        protected override void ApplyParameters()
        {
            for (var i = 0; i < _gooseDevice.ParametersDI.Count; i++)
            {
                // Index i of the DI list matches row i because the update method added one row per
                // DI parameter, in the same order.
                ApplyParameter((GooseSubscriberParameterAddress)_gooseDevice.ParametersDI[i], GooseSubscriberParameterList[i]);
            }
        }

        protected override EnumDescriptor GetDeviceParameterId(GooseSubscriberParameter gooseParameter)
        {
            // If any of the value, quality or time flags is set, the id is looked up with 0;
            // otherwise it is looked up with the mapping's Type as a byte.
            return Encs3mV2Features.GetGooseSubscriberIdExternalParameter(gooseParameter.ValParameterUse||gooseParameter.QParameterUse || gooseParameter.TParameterUse ? (byte)0:
                (byte)((GooseSubscriberDioMapping)gooseParameter.ParameterMapping).Type);
        }
    }
}
