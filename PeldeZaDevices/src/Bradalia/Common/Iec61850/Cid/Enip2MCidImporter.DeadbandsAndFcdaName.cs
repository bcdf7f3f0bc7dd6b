/*
 * Resolves an FCDA reference from a CID report data unit down to its deepest SCL element and
 * gathers mapping entries for it. It also collects deadband ("db") values set on DOI instances and
 * splits '$'-separated FCDA names into their parts. SelectMappingData looks up types in a fixed
 * order: logical node type, DO, SDO, DA, then BDA. Each lookup uses the previous result, and the
 * method then hands off to the matching SelectMappingData_* helper. The deadband query walks DOI
 * and SDI children through the GetItemsOfType overloads, which tolerate null children.
 * Enip2MFcdaName only splits a name string and does not consult the SCL.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl;
using System;
using System.Collections.Generic;
using System.Linq;
namespace Bradalia.Common.Iec61850.Cid
{
    public partial class Enip2MCidImporter
    {
        /// <summary>
        /// Mapping starts from a one-element index path holding index. The path string includes the
        /// attribute name only when a DA or BDA was resolved, so SDO and DO results are keyed by
        /// LN.DO alone.
        /// </summary>
        private static List<Enip2MIec61850DataMapping> SelectMappingData(byte index, Enip2MCidReportDataUnit dataUnit, string[] filter)
        {
            var mappingData = new List<Enip2MIec61850DataMapping>();

            var (lNodeType, DOi, dataObject, dataAttribute, bda) = (GetLNodeType(dataUnit.SCL, dataUnit.IED, dataUnit.FCDA), null as tDO, null as tSDO, null as tDA, null as tBDA);

            DOi = GetDo(dataUnit.SCL, lNodeType, dataUnit.FCDA);
            var doType = GetDoType(dataUnit.SCL, DOi);

            dataObject = GetSdo(dataUnit.SCL, DOi, dataUnit.FCDA);

            // The DA is looked up in the SDO's type when an SDO exists, otherwise in the DO's
            // type.
            dataAttribute = GetDa(dataUnit.SCL, dataObject == null ? GetDoType(dataUnit.SCL, DOi) : GetDoType(dataUnit.SCL, dataObject), dataUnit.FCDA);

            var daType = GetDaType(dataUnit.SCL, dataAttribute);

            bda = GetBda(dataUnit.SCL, dataAttribute, dataUnit.FCDA);

            // Checks run from the deepest resolved level upward, so a BDA wins over its DA and
            // only one helper runs. If nothing resolves, the list comes back empty.
            if (bda != null)
            {
                mappingData.AddRange(SelectMappingData_Bda(dataUnit.SCL, bda, dataUnit.LogicalNodeName + "." + dataUnit.DataObjectName + "." + dataUnit.DataAttributeName, new List<byte>() { index }, filter));

                return mappingData;
            }

            if (dataAttribute != null)
            {
                mappingData.AddRange(SelectMappingData_Da(dataUnit.SCL, dataAttribute, dataUnit.LogicalNodeName + "." + dataUnit.DataObjectName + "." + dataUnit.DataAttributeName, new List<byte>() { index }, filter));

                return mappingData;
            }

            if (dataObject != null)
            {
                mappingData.AddRange(SelectMappingData_Sdo(dataUnit.SCL, dataObject, dataUnit.LogicalNodeName + "." + dataUnit.DataObjectName, new List<byte>() { index }, filter));

                return mappingData;
            }

            if (DOi != null)
            {
                mappingData.AddRange(SelectMappingData_Do(dataUnit.SCL, DOi, dataUnit.LogicalNodeName + "." + dataUnit.DataObjectName, new List<byte>() { index }, filter));

                return mappingData;
            }

            return mappingData;
        }

        /// <summary>
        /// The query is deferred, so the SCL is walked again each time the result is enumerated.
        /// Each Val of each DAI named db yields one Deadband, and null LN and DOI lists are
        /// skipped.
        /// </summary>
        private static IEnumerable<Deadband> GetDeadbandDois(SCL scl)
        {
            var dois = from ied in scl.IED
                       from accessPoint in ied.AccessPoint
                       from server in accessPoint.Items.OfType<tServer>()
                       from lDevice in server.LDevice
                       where lDevice.LN != null
                       from ln in lDevice.LN
                       where ln.DOI != null
                       from doi in ln.DOI
                       from dai in GetDais(doi)
                       where dai.name == "db"
                       from val in dai.Val
                       select new Deadband
                       {
                           // SdiName is the first SDI directly under the DOI that holds this DAI,
                           // or null when the DAI sits directly under the DOI.
                           LnType = ln.lnType,
                           DoiName = doi.name,
                           SdiName = GetItemsOfType<tSDI>(doi).Where(x => GetItemsOfType<tDAI>(x).Contains(dai)).Select(x => x.name).FirstOrDefault(),
                           Value = val.Value
                       };

            return dois;
        }

        private static IEnumerable<tDAI> GetDais(tDOI doi)
        {
            // Only DAIs directly under the DOI and those one SDI level down are returned; more
            // deeply nested SDIs are not searched.
            return GetItemsOfType<tDAI>(doi).Concat(GetItemsOfType<tSDI>(doi).SelectMany(x => 
                            GetItemsOfType<tDAI>(x)));
        }

        private static IEnumerable<T> GetItemsOfType<T>(tDOI doi)
        {
            // A null Items array yields an empty sequence, so callers can chain LINQ without null
            // checks.
            if (doi.Items == null)
            {
                return new T[0];
            }

            return doi.Items.OfType<T>();
        }

        /// <summary>
        /// Same null handling as the DOI overload, applied to an SDI's children.
        /// </summary>
        private static IEnumerable<T> GetItemsOfType<T>(tSDI sdi)
        {
            if (sdi.Items == null)
            {
                return new T[0];
            }

            return sdi.Items.OfType<T>();
        }

        /// <summary>
        /// Returns the name of the first SDI under the DOI, or null when it has none.
        /// </summary>
        private static string GetSdiName(tDOI doi)
        {
            return GetItemsOfType<tSDI>(doi).Select(x => x.name).FirstOrDefault();
        }

        /// <summary>
        /// Holds one deadband setting as found in the SCL: LN type, DOI name, optional SDI name and
        /// the raw Val text.
        /// </summary>
        private class Deadband
        {
            public string LnType { get; set; }
            public string DoiName { get; set; }
            public string SdiName { get; set; }
            public string Value { get; set; }
        }
    }

    public class Enip2MFcdaName
    {
        public string LogicalNodeClass { get; private set; }
        public string LogicalNodeInstance { get; private set; }
        public tFCEnum FunctionalConstraint { get; private set; }
        public string DataObjectName { get; private set; }
        public string DataAttributeName { get; private set; }

        /// <summary>
        /// Example: MMXU1$MX$TotW$mag$f gives class MMXU, instance 1, constraint MX, data object
        /// TotW and attribute mag.f. Throws ArgumentException when the name has fewer than two '$'.
        /// </summary>
        public Enip2MFcdaName(string name)
        {
            if (!IsFcda(name))
            {
                throw new ArgumentException();
            }

            var tokens = name.Split('$');
            var ldAndLn = tokens[0];
            var fc = tokens[1];
            var doName = tokens[2];

            var firstIndexOfDoNameToken = 3;

            var instanceStart = ldAndLn.Length;
            // Walks back over trailing digits: for MMXU1, instanceStart goes from 5 to 4 and stops
            // at U.
            while (instanceStart > 0 && char.IsDigit(ldAndLn[instanceStart - 1]))
            {
                instanceStart--;
            }
            if (instanceStart == ldAndLn.Length)
            {
                instanceStart--;
            }

            LogicalNodeClass = ldAndLn.Substring(0, instanceStart);
            // The trailing digits are taken as the instance, or the last character if there are none.
            LogicalNodeInstance = ldAndLn.Substring(instanceStart);

            // Enum.Parse throws if the constraint token is not a member name of tFCEnum.
            FunctionalConstraint = (tFCEnum)Enum.Parse(typeof(tFCEnum), fc);

            DataObjectName = doName;

            // With exactly three tokens, DataAttributeName stays null.
            if (tokens.Length > firstIndexOfDoNameToken)
            {
                DataAttributeName = string.Join(".", tokens, firstIndexOfDoNameToken, Math.Max(1, tokens.Length - firstIndexOfDoNameToken));
            }
        }

        public static bool IsFcda(string name)
        {
            // Two or more '$' guarantee the three tokens the constructor indexes.
            return name.Count(x => x == '$') > 1;
        }

        /// <summary>
        /// Built once by the static initializer when the class is first used.
        /// </summary>
        private static tDataTypeTemplates DataTypeTemplates = Enip2MScl.CreateDataTemplates();
    }
}
