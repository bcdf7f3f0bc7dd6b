// Stand-in for the maker's Es.Devices.Common.Protocols.Iec61850.Import.SclImporter: reads an
// IEC 61850-6 SCL file (SCD, CID, ICD; editions 2003 and 2007) and lists its IEDs with their GOOSE
// control blocks, report control blocks and controls, resolving the data sets through the data
// type templates as SclImporterOptions asks.

using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Es.Devices.Common.Protocols.Iec61850.Import
{
    public class SclImporter
    {
        private static readonly string[] ControlModels =
        {
            "status-only", "direct-with-normal-security", "sbo-with-normal-security",
            "direct-with-enhanced-security", "sbo-with-enhanced-security"
        };

        private readonly XElement _scl;
        private readonly XNamespace _ns;
        private readonly SclImporterOptions _options;
        private readonly Dictionary<string, XElement> _lnodeTypes;
        private readonly Dictionary<string, XElement> _doTypes;
        private readonly Dictionary<string, XElement> _daTypes;

        private SclImporter(XElement scl, SclImporterOptions options)
        {
            _scl = scl;
            _ns = scl.Name.Namespace;
            _options = options;
            XElement templates = scl.Element(_ns + "DataTypeTemplates");
            _lnodeTypes = Index(templates, "LNodeType");
            _doTypes = Index(templates, "DOType");
            _daTypes = Index(templates, "DAType");
        }

        /// <summary>
        /// Reads the SCL text and returns every IED of the file in file order.
        /// </summary>
        public static Ied[] Load(TextReader reader, SclImporterOptions options)
        {
            if (reader == null)
                throw new ArgumentNullException("reader");
            if (options == null)
                throw new ArgumentNullException("options");

            XElement scl = XDocument.Load(reader).Root;
            if (scl == null || scl.Name.LocalName != "SCL")
                throw new InvalidDataException("The file is no SCL file.");

            SclImporter importer = new SclImporter(scl, options);
            return scl.Elements(importer._ns + "IED").Select(importer.ReadIed).ToArray();
        }

        private Dictionary<string, XElement> Index(XElement templates, string name)
        {
            Dictionary<string, XElement> index = new Dictionary<string, XElement>();
            if (templates == null)
                return index;
            foreach (XElement type in templates.Elements(_ns + name))
            {
                string id = (string)type.Attribute("id");
                if (id != null && !index.ContainsKey(id))
                    index.Add(id, type);
            }
            return index;
        }

        private Ied ReadIed(XElement ied)
        {
            string name = (string)ied.Attribute("name");
            XElement[] lDevices = ied.Elements(_ns + "AccessPoint").Elements(_ns + "Server").Elements(_ns + "LDevice").ToArray();

            List<Goose> gooses = new List<Goose>();
            List<Report> reports = new List<Report>();
            List<Control> controls = new List<Control>();
            foreach (XElement lDevice in lDevices)
            {
                foreach (XElement ln in LogicalNodes(lDevice))
                {
                    if (_options.LoadGoose && ln.Name.LocalName == "LN0")
                    {
                        foreach (XElement gseControl in ln.Elements(_ns + "GSEControl").Where(x => (string)x.Attribute("type") != "GSSE"))
                            gooses.Add(ReadGoose(name, lDevice, lDevices, ln, gseControl));
                    }
                    if (_options.LoadReports)
                    {
                        foreach (XElement reportControl in ln.Elements(_ns + "ReportControl"))
                            reports.Add(ReadReport(name, lDevice, lDevices, ln, reportControl));
                    }
                    if (_options.LoadControls)
                        controls.AddRange(ReadControls(name, lDevice, ln));
                }
            }

            return new Ied
            {
                Name = name,
                Address = ReadAddress(ConnectedAP(name)),
                Goose = gooses.ToArray(),
                Reports = reports.ToArray(),
                Controls = controls.ToArray()
            };
        }

        private IEnumerable<XElement> LogicalNodes(XElement lDevice)
        {
            return lDevice.Elements(_ns + "LN0").Concat(lDevice.Elements(_ns + "LN"));
        }

        private static string LnName(XElement ln)
        {
            return (string)ln.Attribute("prefix") + (string)ln.Attribute("lnClass") + (string)ln.Attribute("inst");
        }

        private XElement ConnectedAP(string iedName)
        {
            XElement communication = _scl.Element(_ns + "Communication");
            if (communication == null)
                return null;
            return communication.Elements(_ns + "SubNetwork").Elements(_ns + "ConnectedAP")
                .FirstOrDefault(x => (string)x.Attribute("iedName") == iedName);
        }

        private string PValue(XElement owner, string type)
        {
            XElement address = owner?.Element(_ns + "Address");
            XElement p = address?.Elements(_ns + "P").FirstOrDefault(x => (string)x.Attribute("type") == type);
            return p == null ? null : p.Value.Trim();
        }

        private IedAddress ReadAddress(XElement connectedAP)
        {
            return new IedAddress
            {
                IPAddress = PValue(connectedAP, "IP"),
                APTitle = PValue(connectedAP, "OSI-AP-Title"),
                AEQualifier = (ushort)ParseNumber(PValue(connectedAP, "OSI-AE-Qualifier"), NumberStyles.Integer),
                PSelector = (uint)ParseNumber(PValue(connectedAP, "OSI-PSEL"), NumberStyles.Integer),
                SSelector = (ushort)ParseNumber(PValue(connectedAP, "OSI-SSEL"), NumberStyles.Integer),
                TSelector = (ushort)ParseNumber(PValue(connectedAP, "OSI-TSEL"), NumberStyles.Integer)
            };
        }

        private static long ParseNumber(string text, NumberStyles style)
        {
            long value;
            return long.TryParse(text, style, CultureInfo.InvariantCulture, out value) ? value : 0;
        }

        private static uint UIntAttribute(XElement element, string name)
        {
            return (uint)ParseNumber((string)element?.Attribute(name), NumberStyles.Integer);
        }

        private static bool BoolAttribute(XElement element, string name, bool defaultValue)
        {
            string text = (string)element?.Attribute(name);
            return text == null ? defaultValue : text == "true" || text == "1";
        }

        private Goose ReadGoose(string iedName, XElement lDevice, XElement[] lDevices, XElement ln, XElement gseControl)
        {
            string ldInst = (string)lDevice.Attribute("inst");
            string name = (string)gseControl.Attribute("name");
            XElement gse = ConnectedAP(iedName)?.Elements(_ns + "GSE")
                .FirstOrDefault(x => (string)x.Attribute("ldInst") == ldInst && (string)x.Attribute("cbName") == name);
            XElement dataSet;
            string datasetPath = DatasetPath(lDevice, ln, (string)gseControl.Attribute("datSet"), out dataSet);

            return new Goose
            {
                IedName = iedName,
                LogicDeviceName = ldInst,
                Name = name,
                Identifier = (string)gseControl.Attribute("appID"),
                DatasetPath = datasetPath,
                ConfRev = UIntAttribute(gseControl, "confRev"),
                MacAddress = PValue(gse, "MAC-Address"),
                AppId = (int)ParseNumber(PValue(gse, "APPID"), NumberStyles.HexNumber),
                VlanId = (int)ParseNumber(PValue(gse, "VLAN-ID"), NumberStyles.HexNumber),
                VlanPriority = (int)ParseNumber(PValue(gse, "VLAN-PRIORITY"), NumberStyles.Integer),
                FcdaGroups = ReadDataSet(lDevices, dataSet)
            };
        }

        private Report ReadReport(string iedName, XElement lDevice, XElement[] lDevices, XElement ln, XElement reportControl)
        {
            XElement optFields = reportControl.Element(_ns + "OptFields");
            XElement trgOps = reportControl.Element(_ns + "TrgOps");
            XElement rptEnabled = reportControl.Element(_ns + "RptEnabled");
            bool buffered = BoolAttribute(reportControl, "buffered", false);
            XElement dataSet;
            string datasetPath = DatasetPath(lDevice, ln, (string)reportControl.Attribute("datSet"), out dataSet);

            return new Report
            {
                IedName = iedName,
                LogicDeviceName = (string)lDevice.Attribute("inst"),
                NamePath = LnName(ln) + (buffered ? "$BR$" : "$RP$") + (string)reportControl.Attribute("name"),
                IsIndexed = BoolAttribute(reportControl, "indexed", true),
                EnabledMax = rptEnabled?.Attribute("max") != null ? (int)UIntAttribute(rptEnabled, "max") : 1,
                Identifier = (string)reportControl.Attribute("rptID"),
                DatasetPath = datasetPath,
                ConfRev = UIntAttribute(reportControl, "confRev"),
                IntgPd = UIntAttribute(reportControl, "intgPd"),
                BufTm = UIntAttribute(reportControl, "bufTime"),
                OptFlds = new ReportOptionalFields
                {
                    SequenceNumber = BoolAttribute(optFields, "seqNum", false),
                    TimeStamp = BoolAttribute(optFields, "timeStamp", false),
                    InclusionReason = BoolAttribute(optFields, "reasonCode", false),
                    DatasetName = BoolAttribute(optFields, "dataSet", false),
                    DataReference = BoolAttribute(optFields, "dataRef", false),
                    BufferOverflow = BoolAttribute(optFields, "bufOvfl", false),
                    EntryID = BoolAttribute(optFields, "entryID", false),
                    ConfigRef = BoolAttribute(optFields, "configRef", false)
                },
                TrgOps = new ReportTriggerOptions
                {
                    DataChange = BoolAttribute(trgOps, "dchg", false),
                    QualityChange = BoolAttribute(trgOps, "qchg", false),
                    DataUpdate = BoolAttribute(trgOps, "dupd", false),
                    Integrity = BoolAttribute(trgOps, "period", false),
                    GeneralInterrogation = BoolAttribute(trgOps, "gi", true)
                },
                FcdaGroups = ReadDataSet(lDevices, dataSet)
            };
        }

        /// <summary>
        /// Finds the data set of a control block, in its own logical node first and then in the
        /// other logical nodes of the device, and names it "LNName$DataSetName".
        /// </summary>
        private string DatasetPath(XElement lDevice, XElement ln, string datSet, out XElement dataSet)
        {
            dataSet = null;
            if (string.IsNullOrEmpty(datSet))
                return null;

            XElement owner = new[] { ln }.Concat(LogicalNodes(lDevice))
                .FirstOrDefault(x => x.Elements(_ns + "DataSet").Any(d => (string)d.Attribute("name") == datSet));
            if (owner == null)
                return LnName(ln) + "$" + datSet;

            dataSet = owner.Elements(_ns + "DataSet").First(d => (string)d.Attribute("name") == datSet);
            return LnName(owner) + "$" + datSet;
        }

        private FcdaGroup[] ReadDataSet(XElement[] lDevices, XElement dataSet)
        {
            List<FcdaGroup> groups = new List<FcdaGroup>();
            if (dataSet == null)
                return groups.ToArray();

            int index = 0;
            foreach (XElement fcda in dataSet.Elements(_ns + "FCDA"))
            {
                string ldInst = (string)fcda.Attribute("ldInst");
                string prefix = (string)fcda.Attribute("prefix") ?? "";
                string lnClass = (string)fcda.Attribute("lnClass");
                string lnInst = (string)fcda.Attribute("lnInst") ?? "";
                string doName = (string)fcda.Attribute("doName");

                FcdaGroup group = groups.FirstOrDefault(x => x.LogicalDeviceInstance == ldInst && x.Prefix == prefix
                    && x.LogicalNodeClass == lnClass && x.LogicalNodeInstance == lnInst && x.DataObjectName == doName);
                if (group == null)
                {
                    group = new FcdaGroup
                    {
                        LogicalDeviceInstance = ldInst,
                        Prefix = prefix,
                        LogicalNodeClass = lnClass,
                        LogicalNodeInstance = lnInst,
                        DataObjectName = doName
                    };
                    groups.Add(group);
                }

                group.items.Add(new Fcda { Index = index, DataAttributeType = ReadFcda(lDevices, fcda, group, index) });
                index++;
            }

            if (_options.MustContainValue)
                groups.RemoveAll(x => x.DigitalValues.Length == 0 && x.AnalogValues.Length == 0);
            return groups.ToArray();
        }

        /// <summary>
        /// Resolves one data set member through the templates, adds its values to the group and
        /// returns the bType it names (null for a whole data object or an unknown member).
        /// </summary>
        private string ReadFcda(XElement[] lDevices, XElement fcda, FcdaGroup group, int index)
        {
            string doName = (string)fcda.Attribute("doName");
            string daName = (string)fcda.Attribute("daName");
            string fc = (string)fcda.Attribute("fc");
            XElement lDevice = lDevices.FirstOrDefault(x => (string)x.Attribute("inst") == group.LogicalDeviceInstance);
            XElement ln = lDevice == null ? null : LogicalNodes(lDevice).FirstOrDefault(x =>
                (string)x.Attribute("lnClass") == group.LogicalNodeClass
                && ((string)x.Attribute("inst") ?? "") == group.LogicalNodeInstance
                && ((string)x.Attribute("prefix") ?? "") == group.Prefix);
            XElement lnodeType = ln == null ? null : Find(_lnodeTypes, (string)ln.Attribute("lnType"));
            if (lnodeType == null || string.IsNullOrEmpty(doName))
                return null;

            string[] doPath = doName.Split('.');
            XElement doType = Find(_doTypes, Child(lnodeType, "DO", doPath[0]));
            foreach (string sdo in doPath.Skip(1))
                doType = Find(_doTypes, Child(doType, "SDO", sdo));
            if (doType == null)
                return null;

            if (group.Cdc == null)
                group.Cdc = (string)doType.Attribute("cdc");
            string path = group.LogicalDeviceInstance + "/" + group.Prefix + group.LogicalNodeClass + group.LogicalNodeInstance + "." + doName;

            if (string.IsNullOrEmpty(daName))
            {
                if (group.ObjectIndex < 0 && IsObjectCdc(group.Cdc))
                    group.ObjectIndex = index;
                if (_options.StructContents)
                    AddObjectMembers(group, doType, fc, path, new[] { index });
                return null;
            }

            string[] daPath = daName.Split('.');
            XElement attribute = doType.Elements(_ns + "DA").FirstOrDefault(x => (string)x.Attribute("name") == daPath[0] && (string)x.Attribute("fc") == fc)
                ?? doType.Elements(_ns + "DA").FirstOrDefault(x => (string)x.Attribute("name") == daPath[0]);
            foreach (string member in daPath.Skip(1))
            {
                XElement daType = attribute == null ? null : Find(_daTypes, (string)attribute.Attribute("type"));
                attribute = daType?.Elements(_ns + "BDA").FirstOrDefault(x => (string)x.Attribute("name") == member);
            }
            if (attribute == null)
                return null;

            string bType = (string)attribute.Attribute("bType");
            if (bType == "Struct")
            {
                if (_options.StructContents)
                    AddStructMembers(group, Find(_daTypes, (string)attribute.Attribute("type")), path + "." + daName, new[] { index });
            }
            else
            {
                AddValue(group, path + "." + daName, new[] { index }, bType);
            }
            return bType;
        }

        private string Child(XElement parent, string element, string name)
        {
            XElement child = parent?.Elements(_ns + element).FirstOrDefault(x => (string)x.Attribute("name") == name);
            return child == null ? null : (string)child.Attribute("type");
        }

        private static XElement Find(Dictionary<string, XElement> types, string id)
        {
            XElement type;
            return id != null && types.TryGetValue(id, out type) ? type : null;
        }

        private bool IsObjectCdc(string cdc)
        {
            return (cdc == "SPS" && _options.IncludeSpsCdc) || (cdc == "SPC" && _options.IncludeSpcCdc)
                || (cdc == "DPS" && _options.IncludeDpsCdc) || (cdc == "DPC" && _options.IncludeDpcCdc);
        }

        /// <summary>
        /// Adds the members of a whole data object seen under one functional constraint: its
        /// attributes of that constraint and its sub data objects that hold some, in template order,
        /// as the members of the MMS structure.
        /// </summary>
        private void AddObjectMembers(FcdaGroup group, XElement doType, string fc, string path, int[] indices)
        {
            int member = 0;
            foreach (XElement item in doType.Elements())
            {
                string name = (string)item.Attribute("name");
                if (item.Name == _ns + "DA" && (string)item.Attribute("fc") == fc)
                {
                    int[] memberIndices = indices.Concat(new[] { member++ }).ToArray();
                    string bType = (string)item.Attribute("bType");
                    if (bType == "Struct")
                        AddStructMembers(group, Find(_daTypes, (string)item.Attribute("type")), path + "." + name, memberIndices);
                    else
                        AddValue(group, path + "." + name, memberIndices, bType);
                }
                else if (item.Name == _ns + "SDO")
                {
                    XElement sdoType = Find(_doTypes, (string)item.Attribute("type"));
                    if (HasConstraint(sdoType, fc))
                        AddObjectMembers(group, sdoType, fc, path + "." + name, indices.Concat(new[] { member++ }).ToArray());
                }
            }
        }

        private bool HasConstraint(XElement doType, string fc)
        {
            return doType != null && (doType.Elements(_ns + "DA").Any(x => (string)x.Attribute("fc") == fc)
                || doType.Elements(_ns + "SDO").Any(x => HasConstraint(Find(_doTypes, (string)x.Attribute("type")), fc)));
        }

        private void AddStructMembers(FcdaGroup group, XElement daType, string path, int[] indices)
        {
            if (daType == null)
                return;
            int member = 0;
            foreach (XElement bda in daType.Elements(_ns + "BDA"))
            {
                int[] memberIndices = indices.Concat(new[] { member++ }).ToArray();
                string name = (string)bda.Attribute("name");
                string bType = (string)bda.Attribute("bType");
                if (bType == "Struct")
                    AddStructMembers(group, Find(_daTypes, (string)bda.Attribute("type")), path + "." + name, memberIndices);
                else
                    AddValue(group, path + "." + name, memberIndices, bType);
            }
        }

        private void AddValue(FcdaGroup group, string path, int[] indices, string bType)
        {
            bool include;
            switch (bType)
            {
                case "BOOLEAN": include = _options.IncludeBoolean; break;
                case "Dbpos": include = _options.IncludeDbpos; break;
                case "Enum": include = _options.IncludeEnum; break;
                case "INT8": include = _options.IncludeInt8; break;
                case "INT16": include = _options.IncludeInt16; break;
                case "INT32": include = _options.IncludeInt32; break;
                case "INT64": include = true; break;
                case "FLOAT32": include = _options.IncludeFloat32; break;
                case "Quality": include = _options.IncludeQuality; break;
                case "Timestamp": include = _options.IncludeTimestamp; break;
                default: include = false; break;
            }
            if (include)
                group.values.Add(new BasicValue { Path = path, PathIndices = indices, Type = bType });
        }

        private IEnumerable<Control> ReadControls(string iedName, XElement lDevice, XElement ln)
        {
            XElement lnodeType = Find(_lnodeTypes, (string)ln.Attribute("lnType"));
            if (lnodeType == null)
                yield break;

            foreach (XElement dataObject in lnodeType.Elements(_ns + "DO"))
            {
                string name = (string)dataObject.Attribute("name");
                XElement doType = Find(_doTypes, (string)dataObject.Attribute("type"));
                XElement oper = doType?.Elements(_ns + "DA").FirstOrDefault(x => (string)x.Attribute("name") == "Oper");
                if (oper == null)
                    continue;

                XElement ctlVal = Find(_daTypes, (string)oper.Attribute("type"))?.Elements(_ns + "BDA")
                    .FirstOrDefault(x => (string)x.Attribute("name") == "ctlVal");
                yield return new Control
                {
                    IedName = iedName,
                    LogicDeviceName = (string)lDevice.Attribute("inst"),
                    Path = LnName(ln) + "." + name,
                    ValueType = MmsType((string)ctlVal?.Attribute("bType")),
                    ModelOrder = ControlModel(ln, name, doType)
                };
            }
        }

        /// <summary>
        /// The ctlModel of a data object: its DAI value in the logical node, else the value in its
        /// type, given by name or by number; status-only when neither is set.
        /// </summary>
        private int ControlModel(XElement ln, string doName, XElement doType)
        {
            XElement dai = ln.Elements(_ns + "DOI").Where(x => (string)x.Attribute("name") == doName)
                .Elements(_ns + "DAI").FirstOrDefault(x => (string)x.Attribute("name") == "ctlModel");
            XElement val = dai?.Element(_ns + "Val")
                ?? doType.Elements(_ns + "DA").FirstOrDefault(x => (string)x.Attribute("name") == "ctlModel")?.Element(_ns + "Val");
            if (val == null)
                return 0;

            string text = val.Value.Trim();
            int order = Array.IndexOf(ControlModels, text);
            return order >= 0 ? order : (int)ParseNumber(text, NumberStyles.Integer);
        }

        private static string MmsType(string bType)
        {
            switch (bType)
            {
                case null: return null;
                case "BOOLEAN": return "BOOLEAN";
                case "Dbpos":
                case "Tcmd":
                case "Quality": return "BIT-STRING";
                case "INT8":
                case "INT16":
                case "INT24":
                case "INT32":
                case "INT64":
                case "INT128":
                case "Enum": return "INTEGER";
                case "INT8U":
                case "INT16U":
                case "INT24U":
                case "INT32U": return "UNSIGNED";
                case "FLOAT32":
                case "FLOAT64": return "FLOATING-POINT";
                case "Timestamp": return "UTC-TIME";
                case "Struct": return "STRUCTURE";
                default:
                    if (bType.StartsWith("VisString"))
                        return "VISIBLE-STRING";
                    if (bType.StartsWith("Octet"))
                        return "OCTET-STRING";
                    if (bType.StartsWith("Unicode"))
                        return "MMS-STRING";
                    return bType;
            }
        }
    }
}
