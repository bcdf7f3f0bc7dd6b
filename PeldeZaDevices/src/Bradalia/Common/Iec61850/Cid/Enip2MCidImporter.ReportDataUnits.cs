/*
 * Builds the data units of one report from a parsed SCL document, as a lazy query over the SCL
 * hierarchy. Each FCDA in the report's dataset becomes one unit. Null collections along the way
 * count as empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Schema;
using System.Xml.Serialization;
using Es.Devices.Common.Protocols.Iec61850.Scl;

namespace Bradalia.Common.Iec61850.Cid
{
    public partial class Enip2MCidImporter
    {
        /// <summary>
        /// Finds the IED, logical device and dataset whose names match the report. For each FCDA,
        /// it resolves the node type, data object, optional sub-object, attribute and basic
        /// sub-attribute through the Get helpers. The attribute is looked up in the sub-object's
        /// type when a sub-object resolves, else in the data object's type.
        /// </summary>
        private static IEnumerable<Enip2MCidReportDataUnit>
            CreateDataUnits(SCL scl, Enip2MCidReport report)
        {
            // LN0 is searched before the other logical nodes.
            return from ied in scl.IED ?? new tIED[] {}
                where ied.name == report.IedName
                from accessPoint in ied.AccessPoint ?? new tAccessPoint[] { }

                from server in accessPoint.Items?.OfType<tServer>() ?? new tServer[] { }
                from lDevice in server.LDevice ?? new tLDevice[] { }
                where lDevice.inst == report.LogicDeviceName

                from ln in new tAnyLN[] { lDevice.LN0 }.Concat(lDevice.LN ?? new tLN[] { })
                from dataset in ln.DataSet ?? new tDataSet[] { }
                where dataset.name == report.DatasetName

                from fcda in dataset.FCDA ?? new tFCDA[] { }
                let lNodeType = GetLNodeType(scl, ied, fcda)
                let do_ = GetDo(scl, lNodeType, fcda)
                let doType = GetDoType(scl, do_)

                let sdo = GetSdo(scl, do_, fcda)

                let da = GetDa(scl, sdo == null ? GetDoType(scl, do_) : GetDoType(scl, sdo), fcda)
                let daType = GetDaType(scl, da)

                let bda = GetBda(scl, da, fcda)

                select new Enip2MCidReportDataUnit
                {
                    // Count is read as each unit is produced. Units added to report.DataUnits
                    // during enumeration therefore get consecutive indexes; otherwise all share
                    // one value.
                    Index = report.DataUnits.Count,
                    IedInstance = report.IedName,
                    LogicalDeviceInstance = fcda.ldInst,
                    Prefix = fcda.prefix,
                    LogicalNodeInstance = fcda.lnInst,
                    SCL = scl,
                    IED = ied,
                    FCDA = fcda,
                    DataObjectName = fcda.doName,
                    DataObjectTypeCdc = doType?.cdc,
                    DataAttributeName = fcda.daName,
                    DataAttributeType = (bda != null) ? bda.bType : da?.bType,
                };
        }
    }
}
