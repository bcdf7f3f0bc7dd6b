/*
 * Resolves the SCL type templates behind a data-set entry (FCDA) and flattens them into leaf
 * attributes for GOOSE filtering and report mapping. GetLNodeType finds the logical node an FCDA
 * points to and its LNodeType. GetDo/GetSdo and GetDa/GetBda then walk the dot-separated doName
 * and daName paths through the DOType and DAType templates. FilterGooseDataUnits prunes each
 * goose's data units in place, and CreateReportsDataMapping rebuilds each report's DataMapping.
 * The SelectMappingData_* methods recurse from DO to SDO/DA to BDA, carrying a text path and a
 * list of child positions, and emit an entry for each leaf whose basic type is in the filter.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl;
using BrateDex;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Bradalia.Common.Iec61850.Cid
{
    public partial class Enip2MCidImporter
    {

        #region Private Methods

        /// <summary>
        /// Searches every access point's servers for the logical device whose inst equals
        /// fcda.ldInst, picks the node that Matches the FCDA, and returns the DataTypeTemplates
        /// LNodeType whose id equals that node's lnType.
        /// </summary>
        private static tLNodeType GetLNodeType(SCL scl, tIED ied, tFCDA fcda)
        {
            // LN0 is placed ahead of the LN list, and a missing LN list is treated as empty, so a
            // device holding only LN0 still resolves. The first hit across all access points wins;
            // null if there is none.
            return (from a in ied.AccessPoint
                    from s in a.Items.OfType<tServer>()
                    from d in s.LDevice
                    where d.inst == fcda.ldInst
                    from ln in (new tAnyLN[] { d.LN0 }).Concat((IEnumerable<tAnyLN>)d.LN ?? Enumerable.Empty<tAnyLN>())
                    where Matches(ln, fcda)
                    from t in scl.DataTypeTemplates.LNodeType
                    where t.id == ln.lnType
                    select t).FirstOrDefault();
        }

        private static tDOType GetDoType(SCL scl, tDO do_)
        {
            if (do_ == null)
                return null;

            return scl.DataTypeTemplates.DOType
                .Where(d => d.id == do_.type)
                .FirstOrDefault();
        }
        private static tDOType GetDoType(SCL scl, tSDO sdo)
        {
            if (sdo == null)
                return null;

            return scl.DataTypeTemplates.DOType
                .Where(d => d.id == sdo.type)
                .FirstOrDefault();
        }

        /// <summary>
        /// Only the first segment of doName is used, so "A.B" looks up the DO named "A"; GetSdo
        /// resolves the rest.
        /// </summary>
        private static tDO GetDo(SCL scl, tLNodeType lNodeType, tFCDA fcda)
        {
            var doPath = !string.IsNullOrEmpty(fcda.doName) ? fcda.doName.Split('.') : null;
            if (doPath == null || lNodeType == null)
                return null;

            return lNodeType.DO.OfType<tDO>().Where(x => x.name == doPath.First()).FirstOrDefault();
        }
        /// <summary>
        /// Finds do_.name in the doName path and walks the segments after it, resolving each SDO's
        /// DOType before the next step. For "A.B.C" with do_ named A, it finds SDO B in A's type,
        /// then SDO C in B's type, and returns C. A path with nothing after the DO, such as "A",
        /// returns null, as does any segment that is not found.
        /// </summary>
        private static tSDO GetSdo(SCL scl, tDO do_, tFCDA fcda)
        {
            var sdoPath = !string.IsNullOrEmpty(fcda.doName) ? fcda.doName.Split('.') : null;
            if (sdoPath == null || do_ == null)
                return null;

            var doIndex = sdoPath.ToList().IndexOf(do_.name);
            if (doIndex < 0)
                return null;
            sdoPath = sdoPath.Skip(doIndex + 1).ToArray();

            var doType = GetDoType(scl, do_);
            for (var i = 0; i < sdoPath.Length; i++)
            {
                var sdo = doType.Items.OfType<tSDO>().Where(x => x.name == sdoPath[i]).FirstOrDefault();
                if (sdo == null)
                    return null;
                if (i + 1 == sdoPath.Length)
                    return sdo;
                doType = scl.DataTypeTemplates.DOType.Where(d => d.id == sdo.type).FirstOrDefault();
            }

            return null;
        }

        /// <summary>
        /// Only attributes with bType "Struct" have a DAType here; every other basic type yields
        /// null.
        /// </summary>
        private static tDAType GetDaType(SCL scl, tDA da)
        {
            if (da == null)
                return null;
            if (da.bType != "Struct")
                return null;

            return scl.DataTypeTemplates.DAType
                .Where(d => d.id == da.type)
                .FirstOrDefault();
        }
        /// <summary>
        /// Uses only the first segment of daName; GetBda walks the remaining segments.
        /// </summary>
        private static tDA GetDa(SCL scl, tDOType doType, tFCDA fcda)
        {
            var daPath = !string.IsNullOrEmpty(fcda.daName) ? fcda.daName.Split('.') : null;
            if (daPath == null || doType == null)
                return null;

            return doType.Items.OfType<tDA>().Where(x => x.name == daPath.First()).FirstOrDefault();
        }

        private static tDAType GetBdaType(SCL scl, tBDA bda)
        {
            if (bda == null)
                return null;
            if (bda.bType != "Struct")
                return null;

            return scl.DataTypeTemplates.DAType
                .Where(d => d.id == bda.type)
                .FirstOrDefault();
        }
        /// <summary>
        /// Same walk as GetSdo, applied to daName: for "origin.orCat" with da named origin, it
        /// returns the BDA orCat from origin's DAType. A path that ends at the DA itself returns
        /// null.
        /// </summary>
        private static tBDA GetBda(SCL scl, tDA da, tFCDA fcda)
        {
            var bdaPath = !string.IsNullOrEmpty(fcda.daName) ? fcda.daName.Split('.') : null;
            if (bdaPath == null || da == null)
                return null;

            var daIndex = bdaPath.ToList().IndexOf(da.name);
            if (daIndex < 0)
                return null;
            bdaPath = bdaPath.Skip(daIndex + 1).ToArray();

            var daType = GetDaType(scl, da);
            for (var i = 0; i < bdaPath.Length; i++)
            {
                var bda = daType.BDA.Where(x => x.name == bdaPath[i]).FirstOrDefault();
                if (bda == null)
                    return null;
                if (i + 1 == bdaPath.Length)
                    return bda;
                daType = scl.DataTypeTemplates.DAType.Where(d => d.id == bda.type).FirstOrDefault();
            }

            return null;
        }

        /// <summary>
        /// An FCDA for LLN0 with no lnInst matches the LN0 entry. Any other node needs an equal
        /// lnClass and an inst whose ToString equals lnInst. The prefixes must also be equal or
        /// both null/empty, so a null prefix matches an empty one.
        /// </summary>
        private static bool Matches(tAnyLN anyLN, tFCDA fcda)
        {
            if (fcda.lnClass == "LLN0" && fcda.lnInst == null && anyLN is tLN0)
                return true;

            if (anyLN is tLN ln && ln.lnClass == fcda.lnClass)
            {
                if (ln.inst.ToString() == fcda.lnInst)
                    return ln.prefix == fcda.prefix || (string.IsNullOrEmpty(ln.prefix) && string.IsNullOrEmpty(fcda.prefix));
            }

            return false;
        }

        private void FilterGooseDataUnits()
        {
            foreach (var goose in _gooses)
                FilterDataUnits(goose);
        }

        /// <summary>
        /// Keeps a unit whose CDC is SPS, SPC, DPS or DPC, or whose attribute type is BOOLEAN,
        /// FLOAT32, INT32, Quality or Timestamp; all other units are removed.
        /// </summary>
        private static void FilterDataUnits(Enip2MCidGoose goose)
        {
            for (var i = 0; i < goose.DataUnits.Count; i++)
            {
                var dataUnit = goose.DataUnits[i];
                if (IsSpsOrDpc(dataUnit) || IsFqt(dataUnit) || IsIqt(dataUnit))
                    continue;

                // The i-- makes the loop re-check the same index, which now holds the element that
                // followed the removed one.
                goose.DataUnits.RemoveAt(i--);
            }
        }

        private static bool IsAnyChildBoolean(Enip2MCidReportDataUnit dataUnit)
        {
            return dataUnit.DataAttributeType == "BOOLEAN" || dataUnit.DataAttributeType == "Quality" || dataUnit.DataAttributeType == "Timestamp";
        }

        /// <summary>
        /// Quality and Timestamp pass each of the three predicates, so such units are kept whatever
        /// their CDC.
        /// </summary>
        private static bool IsSpsOrDpc(Enip2MCidGooseDataUnit dataUnit)
        {
            return dataUnit.DataObjectTypeCdc == "SPS" || dataUnit.DataObjectTypeCdc == "SPC" ||
                        dataUnit.DataObjectTypeCdc == "DPS" || dataUnit.DataObjectTypeCdc == "DPC" ||
                        dataUnit.DataAttributeType == "BOOLEAN" ||
                        dataUnit.DataAttributeType == "Quality" ||
                        dataUnit.DataAttributeType == "Timestamp";
        }

        private static bool IsFqt(Enip2MCidGooseDataUnit dataUnit)
        {
            return dataUnit.DataAttributeType == "FLOAT32" ||
                        dataUnit.DataAttributeType == "Quality" ||
                        dataUnit.DataAttributeType == "Timestamp";
        }

        private static bool IsIqt(Enip2MCidGooseDataUnit dataUnit)
        {
            return dataUnit.DataAttributeType == "INT32" ||
                        dataUnit.DataAttributeType == "Quality" ||
                        dataUnit.DataAttributeType == "Timestamp";
        }

        private void CreateReportsDataMapping()
        {
            foreach (var report in _reports)
                CreateReportDataMapping(report);
        }

        private static void CreateReportDataMapping(Enip2MCidReport report)
        {
            // The list is replaced rather than appended to, so rebuilding a report's mapping does
            // not duplicate entries.
            report.DataMapping = new List<Enip2MIec61850DataMapping>();

            for (var i = 0; i < report.DataUnits.Count; i++)
            {
                var dataUnit = report.DataUnits[i];
                // Only leaves with these basic types reach the mapping; types such as VisString255
                // or Octet64 are dropped.
                var filter = new[] { "BOOLEAN", "Dbpos", "Enum", "FLOAT32", "INT8", "INT16", "INT32", "Quality", "Timestamp" };
                // The unit's position in DataUnits is passed down with the filter, cast to byte.
                report.DataMapping.AddRange(SelectMappingData((byte)i, dataUnit, filter));
            }
        }

        /// <summary>
        /// A non-struct BDA is a leaf and yields at most one entry; a struct recurses into its
        /// DAType's BDAs. Example: a struct with BDAs orCat (Enum) and orIdent (Octet64), reached
        /// with indexes [2], yields one entry, path ".orCat" appended and indexes [2, 0]. orIdent
        /// is filtered out.
        /// </summary>
        private static List<Enip2MIec61850DataMapping> SelectMappingData_Bda(SCL scl, tBDA bda, string path, List<byte> indexes, string[] filter)
        {
            var mappingDatas = new List<Enip2MIec61850DataMapping>();

            if (bda.bType != "Struct")
            {
                if (filter.Where(f => f == bda?.bType).ToList().Count > 0)
                    mappingDatas.Add(new Enip2MIec61850DataMapping() { Type = bda?.bType, Path = path, Indexes = indexes });
            }
            else
            {
                var daType = GetBdaType(scl, bda);
                for (var i = 0; i < daType.BDA.Length; i++)
                {
                    bda = daType.BDA[i];
                    // Each child gets its own copy of the index list, so siblings never share or
                    // extend one another's indexes.
                    var indexes_ = new List<byte>();
                    indexes_.AddRange(indexes);
                    indexes_.Add((byte)i);
                    mappingDatas.AddRange(SelectMappingData_Bda(scl, bda, path + "." + bda.name, indexes_, filter));
                }
            }

            return mappingDatas;
        }

        /// <summary>
        /// Same leaf-or-recurse rule as SelectMappingData_Bda, starting from a DA; a struct's
        /// children are BDAs.
        /// </summary>
        private static List<Enip2MIec61850DataMapping> SelectMappingData_Da(SCL scl, tDA da, string path, List<byte> indexes, string[] filter)
        {
            var mappingDatas = new List<Enip2MIec61850DataMapping>();

            if (da.bType != "Struct")
            {
                if (filter.Where(f => f == da?.bType).ToList().Count > 0)
                    mappingDatas.Add(new Enip2MIec61850DataMapping() { Type = da?.bType, Path = path, Indexes = indexes });
            }
            else
            {
                var daType = GetDaType(scl, da);
                for (var i = 0; i < daType.BDA.Length; i++)
                {
                    var bda = daType.BDA[i];
                    var indexes_ = new List<byte>();
                    indexes_.AddRange(indexes);
                    indexes_.Add((byte)i);
                    mappingDatas.AddRange(SelectMappingData_Bda(scl, bda, path + "." + bda.name, indexes_, filter));
                }
            }

            return mappingDatas;
        }

        /// <summary>
        /// Only the DA items of the SDO's type are visited, and the index counts DA items alone. An
        /// SDO nested inside this one is not descended into and uses no index.
        /// </summary>
        private static List<Enip2MIec61850DataMapping> SelectMappingData_Sdo(SCL scl, tSDO sdo, string path, List<byte> indexes, string[] filter)
        {
            var mappingDatas = new List<Enip2MIec61850DataMapping>();

            var doType = GetDoType(scl, sdo);
            for (var i = 0; i < doType.Items.OfType<tDA>().ToList().Count; i++)
            {
                var da = doType.Items.OfType<tDA>().ToList()[i];
                var indexes_ = new List<byte>();
                indexes_.AddRange(indexes);
                indexes_.Add((byte)i);
                mappingDatas.AddRange(SelectMappingData_Da(scl, da, path + "." + da.name, indexes_, filter));
            }

            return mappingDatas;
        }

        /// <summary>
        /// Control attributes are removed first. The remaining items are then numbered and
        /// dispatched to the SDO or DA handler, and their entries are concatenated in item order.
        /// </summary>
        private static List<Enip2MIec61850DataMapping> SelectMappingData_Do(SCL scl, tDO do_, string path, List<byte> indexes, string[] filter)
        {
            var mappingDatas = new List<Enip2MIec61850DataMapping>();

            var doType = GetDoType(scl, do_);
            // ToList copies the item references, so the removals below leave the template's own
            // Items array unchanged.
            var doTypeItems = doType.Items.ToList();

            // Iterates backwards so that RemoveAt only shifts positions that have already been
            // checked.
            for (var i = doTypeItems.Count; i > 0; i--)
            {
                if (doTypeItems[i - 1] is tDA)
                {
                    var da = doTypeItems[i - 1] as tDA;
                    if (da.name == "SBO" || da.name == "SBOw" || da.name == "Oper" || da.name == "Cancel")
                        doTypeItems.RemoveAt(i - 1);
                }
            }

            // Indexes are positions after the removal. For items [stVal, Oper, q], q gets index 1,
            // not 2.
            for (var i = 0; i < doTypeItems.Count; i++)
            {
                var item = doTypeItems[i];
                var indexes_ = new List<byte>();
                indexes_.AddRange(indexes);
                indexes_.Add((byte)i);

                // An item that is neither an SDO nor a DA adds no entries but still takes up an
                // index position.
                if (item is tSDO)
                    mappingDatas.AddRange(SelectMappingData_Sdo(scl, item as tSDO, path + "." + ((tSDO)item).name, indexes_, filter));
                else if (item is tDA)
                    mappingDatas.AddRange(SelectMappingData_Da(scl, item as tDA, path + "." + ((tDA)item).name, indexes_, filter));
            }

            return mappingDatas;
        }

        #endregion

    }
}
