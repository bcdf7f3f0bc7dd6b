/*
 * Builds the DI rows of the GOOSE assignment wizard and writes the chosen dataset indexes back to
 * the device. Data units of the selected GOOSE are grouped by GetGroupName into one
 * GooseSubscriberDioMapping per data object. Only groups whose CDC is SPC, SPS, DPC, DPS or ACT
 * are kept. Every DI address gets a row, and all rows share that one candidate list.
 * ApplyParameters pairs ParametersDI[i] with row i by position, so the rows must have been rebuilt
 * from the same ParametersDI.
 */
using System.Collections.Generic;
using System.Linq;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel
{
    public class GooseDeviceDioAssignPage : GooseDeviceParametersAssignPage
    {
        public override string ParameterDescription => "DI";
        protected override void UpdateGooseSubscriberParameterList()
        {
            // The list is null when Importer, SelectedGoose or DataUnits is null; it stays null
            // through the filter, so every row then has no candidates.
            var gooseDataList =
                Importer?.SelectedGoose?.DataUnits?.GroupBy(GetGroupName)
                    .Select(CreateDioDataObject).ToList();
            var supportFc = new List<string>() { "SPC", "SPS", "DPC", "DPS", "ACT" };
            // The test uses the CDC of each group's first unit, and IndexOf is an exact,
            // case-sensitive match, so "sps" is dropped.
            gooseDataList = gooseDataList?.Where(p => supportFc.IndexOf(p.DataUnit.DataObjectTypeCdc) >= 0).ToList();

            // Rows are recreated on every rebuild, so selections made earlier on this page do not
            // survive it.
            GooseSubscriberParameterList.Clear();
            foreach (var parameterAddress in gooseDevice.ParametersDI)
            {
                GooseSubscriberParameterList.Add(new GooseSubscriberDio
                {
                    Name = parameterAddress.AddressName,
                    ParameterMappingList = gooseDataList
                });
            }
        }

        /// <summary>
        /// Units with a null attribute type give the structure index, BOOLEAN gives the value, and
        /// Quality and Timestamp give q and t. For a group with indexes 4 (null type), 5 BOOLEAN
        /// and 6 Quality, the result is Structure 4, Val 5, Q 6, T 255. The -1 fallback becomes 255
        /// when cast to byte in the default unchecked context.
        /// </summary>
        private static GooseSubscriberParameterMapping CreateDioDataObject(IGrouping<string, global::Bradalia.Common.Iec61850.Cid.Enip2MCidGooseDataUnit> group) 
            => new GooseSubscriberDioMapping
            {
                DataUnit = group.FirstOrDefault(),
                Name = group.Key,
                StructureParameterName = group.FirstOrDefault()?.DataObjectName,
                StructureParameterIndex = (byte)(group.FirstOrDefault(x => x.DataAttributeType == null)?.Index ?? -1),
                ValParameterName = group.FirstOrDefault(x => x.DataAttributeType == "BOOLEAN")?.DataAttributeName,
                ValParameterIndex = (byte)(group.FirstOrDefault(x => x.DataAttributeType == "BOOLEAN")?.Index ?? -1),
                QParameterName = group.FirstOrDefault(x => x.DataAttributeType == "Quality")?.DataAttributeName,
                QParameterIndex = (byte)(group.FirstOrDefault(x => x.DataAttributeType == "Quality")?.Index ?? 255),
                TParameterName = group.FirstOrDefault(x => x.DataAttributeType == "Timestamp")?.DataAttributeName,
                TParameterIndex = (byte)(group.FirstOrDefault(x => x.DataAttributeType == "Timestamp")?.Index ?? 255),
            };

        protected override void ApplyParameters()
        {
            // Iterates ParametersDI.Count, so GooseSubscriberParameterList must hold at least that
            // many rows.
            for (var i = 0; i < _gooseDevice.ParametersDI.Count; i++)
            {
                ApplyParameter((GooseSubscriberParameterAddress)_gooseDevice.ParametersDI[i], GooseSubscriberParameterList[i]);
            }
        }

        /// <summary>
        /// Casts to GooseSubscriberDioMapping, so a row whose mapping has another type throws here;
        /// ApplyParameter has already skipped rows with a null mapping.
        /// </summary>
        protected override EnumDescriptor GetDeviceParameterId(GooseSubscriberParameter gooseParameter) =>
            Encs3mEXFeatures.GetGooseSubscriberIdExternalParameter(
                gooseParameter.ValParameterUse || gooseParameter.QParameterUse || gooseParameter.TParameterUse
                    ? (byte)0
                    : (byte)((GooseSubscriberDioMapping)gooseParameter.ParameterMapping).Type);
    }
}
