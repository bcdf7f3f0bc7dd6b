/*
 * Builds the data units of one GOOSE control by walking the SCL model from the matching IED,
 * through its access point servers and logical devices, down to the FCDA entries of the named
 * dataset. Each entry's type chain is resolved to record its data object class and attribute type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Es.Devices.Common.Protocols.Iec61850.Scl;

namespace Bradalia.Common.Iec61850.Cid
{
    public partial class Enip2MCidImporter
    {
        #region Private Methods

        private static IEnumerable<Enip2MCidGooseDataUnit> CreateDataUnits(SCL scl, Enip2MCidGoose goose)
        {
            // Missing collections become empty arrays, so absent sections yield no units. LN0 is
            // searched before the other logical nodes. The data attribute is looked up in the
            // sub-object's type when one exists, and otherwise in the data object's type. A
            // basic-type sub-attribute's type overrides the attribute's own type.
            return from ied in scl.IED ?? new tIED[] { }
                   where ied.name == goose.IedName
                   from accessPoint in ied.AccessPoint ?? new tAccessPoint[] { }
                   from server in (accessPoint.Items == null ? null : accessPoint.Items.OfType<tServer>()) ?? new tServer[] { }
                   from lDevice in server.LDevice ?? new tLDevice[] { }
                   where lDevice.inst == goose.LogicDeviceName
                   from ln in new tAnyLN[] { lDevice.LN0 }.Concat(lDevice.LN ?? new tLN[] { })
                   from dataset in ln.DataSet ?? new tDataSet[] { }
                   where dataset.name == goose.DatasetName
                   from fcda in dataset.FCDA ?? new tFCDA[] { }
                   let lNodeType = GetLNodeType(scl, ied, fcda)
                   let do_ = GetDo(scl, lNodeType, fcda)
                   let doType = GetDoType(scl, do_)
                   let sdo = GetSdo(scl, do_, fcda)
                   let da = GetDa(scl, sdo == null ? GetDoType(scl, do_) : GetDoType(scl, sdo), fcda)
                   let daType = GetDaType(scl, da)
                   let bda = GetBda(scl, da, fcda)
                   select new Enip2MCidGooseDataUnit
                   {
                       // The query runs lazily, so this count is read as each unit is enumerated.
                       // Units get distinct indices only if the caller adds each one to DataUnits
                       // before taking the next.
                       Index = goose.DataUnits.Count,
                       IedInstance = goose.IedName,
                       LogicalDeviceInstance = fcda.ldInst,
                       Prefix = fcda.prefix,
                       LogicalNodeInstance = fcda.lnInst,
                       DataObjectName = fcda.doName,
                       DataObjectTypeCdc = doType?.cdc,
                       DataAttributeName = fcda.daName,
                       DataAttributeType = bda == null ? da?.bType : bda?.bType
                   };
        }

        #endregion
    }
}
