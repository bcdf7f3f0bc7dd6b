using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Xml.Serialization;
using Es.Devices.Common.Protocols.Iec61850.Scl;

namespace Bradalia.Common.Iec61850.Cid
{
    /// <summary>
    /// The rest of the importer: the loaded SCL, what was read from it, the entry point and the
    /// MMS names built from the SCL ("LN$RP$name", "LN$dataset").
    /// </summary>
    public partial class Enip2MCidImporter
    {
        private SCL _scl;
        private IEnumerable<Enip2MCidGoose> _gooses = new Enip2MCidGoose[0];
        private IEnumerable<Enip2MCidReport> _reports = new Enip2MCidReport[0];

        /// <summary>
        /// Reads an SCL (CID/ICD) file and returns its report control blocks that carry data.
        /// </summary>
        public IEnumerable<Enip2MCidReport> LoadReports(TextReader reader)
        {
            _scl = (SCL)new XmlSerializer(typeof(SCL)).Deserialize(reader);
            return LoadReports();
        }

        /// <summary>
        /// Reads an SCL (CID/ICD) file and returns its GOOSE control blocks, each with its
        /// network address and the data units of its data set that a subscriber can take.
        /// </summary>
        public IEnumerable<Enip2MCidGoose> LoadGooses(TextReader reader)
        {
            _scl = (SCL)new XmlSerializer(typeof(SCL)).Deserialize(reader);
            _gooses = GetGooses(_scl).ToArray();
            AddGooseDataUnits();
            FilterGooseDataUnits();
            return _gooses;
        }

        private static IEnumerable<Enip2MCidGoose> GetGooses(SCL scl)
        {
            return from ied in scl.IED ?? new tIED[0]
                   from accessPoint in ied.AccessPoint ?? new tAccessPoint[0]
                   from server in accessPoint.Items?.OfType<tServer>() ?? new tServer[0]
                   from lDevice in server.LDevice ?? new tLDevice[0]
                   where lDevice.LN0 != null
                   from gseControl in lDevice.LN0.GSEControl ?? new tGSEControl[0]
                   select CreateGoose(scl, ied, lDevice, gseControl);
        }

        /// <summary>
        /// The address parameters come from the GSE entry of the Communication section (MAC
        /// address and APPID are required there, the VLAN ones are optional); a block without one
        /// keeps empty/zero address values.
        /// </summary>
        private static Enip2MCidGoose CreateGoose(SCL scl, tIED ied, tLDevice lDevice, tGSEControl gseControl)
        {
            var goose = new Enip2MCidGoose
            {
                IedName = ied.name,
                LogicDeviceName = lDevice.inst,
                Name = gseControl.name,
                Identifier = string.IsNullOrEmpty(gseControl.appID) ? $"{ied.name}{lDevice.inst}/LLN0$GO${gseControl.name}" : gseControl.appID,
                DatasetName = gseControl.datSet,
                DatasetPath = GetDatasetPath(lDevice, gseControl.datSet),
                ConfRev = gseControl.confRev,
            };

            var gse = FindGse(scl, goose);
            if (gse?.Address != null)
            {
                goose.MacAddress = GetGseAddressValue(gse, "MAC-Address");
                goose.AppId = int.Parse(GetGseAddressValue(gse, "APPID"), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
                goose.VlanId = GetHexPValue(gse.Address, "VLAN-ID");
                goose.VlanPriority = GetUInt16PValue(gse.Address, "VLAN-PRIORITY", NumberStyles.None);
            }

            return goose;
        }

        /// <summary>
        /// APPID and VLAN-ID are written in hexadecimal.
        /// </summary>
        private static int GetHexPValue(tP[] address, string type)
        {
            return GetUInt16PValue(address, type, NumberStyles.HexNumber);
        }

        private static string GetPValue(tP[] address, string type)
        {
            return address?.FirstOrDefault(x => x.type == type)?.Value;
        }

        /// <summary>
        /// 0 when the address has no such entry or it is not a number.
        /// </summary>
        private static ushort GetUInt16PValue(tP[] address, string type, NumberStyles styles)
        {
            return ushort.TryParse(GetPValue(address, type), styles, CultureInfo.InvariantCulture, out ushort value) ? value : (ushort)0;
        }

        /// <summary>
        /// The address the report object starts with stays when the entry is missing or invalid.
        /// </summary>
        private static IPAddress GetIPAddressPValue(tP[] address, string type)
        {
            return IPAddress.TryParse(GetPValue(address, type) ?? string.Empty, out IPAddress ip) ? ip : new Enip2MCidAddress().Ip;
        }

        private static string GetLnName(tAnyLN ln)
        {
            if (ln is tLN l)
                return $"{l.prefix}{l.lnClass}{l.inst}";
            return (ln as tLN0)?.lnClass ?? "LLN0";
        }

        private static string GetReportNamePath(tLDevice lDevice, tAnyLN ln, tReportControl reportControl)
        {
            return GetLnName(ln) + (reportControl.buffered ? "$BR$" : "$RP$") + reportControl.name;
        }

        /// <summary>
        /// The rptID of the block, or its object reference when it has none.
        /// </summary>
        private static string GetReportRptID(tIED ied, tLDevice lDevice, tAnyLN ln, tReportControl reportControl)
        {
            return string.IsNullOrEmpty(reportControl.rptID)
                ? $"{ied.name}{lDevice.inst}/{GetReportNamePath(lDevice, ln, reportControl)}"
                : reportControl.rptID;
        }

        /// <summary>
        /// The data set lives in one of the device's logical nodes, mostly LLN0.
        /// </summary>
        private static string GetDatasetPath(tLDevice lDevice, string datSet)
        {
            if (string.IsNullOrEmpty(datSet))
                return null;

            var owner = new tAnyLN[] { lDevice.LN0 }.Concat(lDevice.LN ?? new tLN[0])
                .FirstOrDefault(x => x?.DataSet?.Any(d => d.name == datSet) == true);
            return GetLnName(owner ?? lDevice.LN0) + "$" + datSet;
        }
    }
}
