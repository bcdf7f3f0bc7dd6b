/*
 * Builds GOOSE and report entries for an ENIP2M device from a parsed SCL configuration. Gooses
 * already held in _gooses get data units appended, while FindGse and GetGseAddressValue locate a
 * control block's GSE entry and read one of its address values. LoadReports fills _reports from
 * every ReportControl in the SCL, appends data units to each report, builds each report's data
 * mapping, and returns only the reports whose mapping is not empty. The report steps share state
 * through _scl and _reports and must run in that order.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Es.Devices.Common.Protocols.Iec61850.Scl;

namespace Bradalia.Common.Iec61850.Cid
{
    /// <summary>
    /// ENIP2M CID 数据导入器
    /// </summary>
    public partial class Enip2MCidImporter
    {
        /// <summary>
        /// Returns the text of the first address entry whose type equals the given one; First
        /// throws InvalidOperationException when no such entry exists, so callers need that type to
        /// be present.
        /// </summary>
        private static string GetGseAddressValue(tGSE gse, string type)
        {
            return gse.Address.First(x => x.type == type).Value;
        }

        /// <summary>
        /// Returns the first GSE, across every connected access point of every subnetwork, whose
        /// ldInst and cbName equal the goose's logic device name and name. Access points without a
        /// GSE list are skipped, and the result is null when Communication or SubNetwork is null or
        /// nothing matches.
        /// </summary>
        private static tGSE FindGse(SCL scl, Enip2MCidGoose goose)
        {
            return scl.Communication?.SubNetwork?
                .SelectMany(x => x.ConnectedAP)
                .Where(x => x.GSE != null)
                .SelectMany(x => x.GSE)
                .FirstOrDefault(x => x.ldInst == goose.LogicDeviceName && x.cbName == goose.Name);
        }

        private void AddGooseDataUnits()
        {
            foreach (var goose in _gooses)
            {
                AddDataUnits(_scl, goose);
            }
        }

        /// <summary>
        /// Adds to goose.DataUnits without clearing it first.
        /// </summary>
        private static void AddDataUnits(SCL scl, Enip2MCidGoose goose)
        {
            foreach (var dataUnit in CreateDataUnits(scl, goose))
            {
                goose.DataUnits.Add(dataUnit);
            }
        }

        private Enip2MCidReport[] LoadReports()
        {
            // Must run first, because the two following steps and the final filter all iterate
            // _reports.
            InitializeReports();
            AddReportDataUnits();

            foreach (var report in _reports)
            {
                CreateReportDataMapping(report);
            }

            // Reports whose data mapping is still empty are left out of the returned array but
            // remain in _reports.
            return _reports.Where(x => x.DataMapping.Count > 0).ToArray();
        }
        private void InitializeReports()
        {
            _reports = GetReports(_scl);
        }
        private static IEnumerable<Enip2MCidReport> GetReports(SCL scl)
        {
            // Every report gets the address of the first connected access point in the first
            // subnetwork; First throws if either list is empty.
            var connectedAP = scl.Communication.SubNetwork.First().ConnectedAP.First();
            var address = connectedAP.Address;
            // Flattens IED, access point, server, logical device and logical node into one
            // sequence of report control blocks, visiting LN0 before the device's other LNs.
            // Missing arrays are replaced by empty ones, so an absent level yields no reports
            // instead of an exception. Only access point items that are servers are used. General
            // interrogation is switched on for every report, whatever the SCL trigger options say.
            var reports = (from ied in scl.IED ?? new tIED[0]
                           from accessPoint in ied.AccessPoint ?? new tAccessPoint[0]
                           from server in accessPoint.Items?.OfType<tServer>() ?? new tServer[0]
                           from lDevice in server.LDevice ?? new tLDevice[0]
                           from ln in new tAnyLN[] { lDevice.LN0 }
                           .Concat(lDevice.LN ?? new tLN[0])
                           from reportControl in ln.ReportControl ?? new tReportControl[0]
                           select new Enip2MCidReport
                           {
                               Address = new Enip2MCidAddress
                               {
                                   Ip = GetIPAddressPValue(address, "IP"),
                                   PSelector = GetUInt16PValue(address, "OSI-PSEL", NumberStyles.None),
                                   SSelector = GetUInt16PValue(address, "OSI-SSEL", NumberStyles.None),
                                   TSelector = GetUInt16PValue(address, "OSI-TSEL", NumberStyles.None),
                                   AppTitle = GetPValue(address, "OSI-AP-Title"),
                                   AEQualifier = GetUInt16PValue(address, "OSI-AE-Qualifier", NumberStyles.None),
                               },
                               IedName = ied.name,
                               LogicDeviceName = lDevice.inst,
                               IsBuffered = reportControl.buffered,
                               Name = reportControl.name,
                               NamePath = GetReportNamePath(lDevice, ln, reportControl),
                               Identifier = GetReportRptID(ied, lDevice, ln, reportControl),
                               DatasetName = reportControl.datSet,
                               DatasetPath = GetDatasetPath(lDevice, reportControl.datSet),
                               ConfRev = reportControl.confRev,
                               BufTm = reportControl.bufTime,
                               IntgPd =reportControl.intgPd,
                               TrgOps = new Iec61850.Enip2M.Enip2MIec61850ReportOptions
                               {
                                   DataChange = reportControl.TrgOps.dchg,
                                   QualityChange = reportControl.TrgOps.qchg,
                                   DataUpdate = reportControl.TrgOps.dupd,
                                   Integrity = reportControl.TrgOps.period,
                                   GeneralInterrogation = true,
                               },
                               OptFlds = new Iec61850.Enip2M.Enip2MIec61850ReportContentOptions
                               {
                                   SequenceNumber = reportControl.OptFields.seqNum,
                                   TimeStamp = reportControl.OptFields.timeStamp,
                                   InclusionReason = reportControl.OptFields.reasonCode,
                                   DataSetName = reportControl.OptFields.dataSet,
                                   DataReference = reportControl.OptFields.dataRef,
                                   BufferOverflow = reportControl.OptFields.bufOvfl,
                                   EntryID = reportControl.OptFields.entryID,
                                   ConfigurationRevision = reportControl.OptFields.configRef,
                                   Segmentation = reportControl.OptFields.segmentation
                               },
                           });

            // Materializing the query means later loops over _reports see the same report objects.
            // Enumerating the deferred query again would build new objects that lack the data
            // units added by AddReportDataUnits.
            return reports.ToArray();
        }

        /// <summary>
        /// Relies on _reports having been set by InitializeReports.
        /// </summary>
        private void AddReportDataUnits()
        {
            foreach (var report in _reports)
            {
                AddDataUnits(_scl, report);
            }
        }

        private static void AddDataUnits(SCL scl, Enip2MCidReport report)
        {
            foreach (var dataUnit in CreateDataUnits(scl, report))
            {
                report.DataUnits.Add(dataUnit);
            }
        }
    }
}
