/*
 * Builds an IEC 61850 SCL document (version 2007, revision B) from the device configuration view
 * model and writes it out with XmlSerializer. ToScl2007 assembles three parts: the communication
 * section, the IED with its service limits, and the tree of logical devices, logical nodes and
 * data instances. While it walks that tree it also registers LNodeType, DOType, DAType and
 * EnumType templates in four instance lists, and DataTypeTemplates2007 later copies those lists
 * into the document. Template ids are dotted paths that start with the logical device name, so
 * instances and templates refer to each other only by matching strings. Datasets are attached
 * last, because FCDA2007 resolves each dataset member by searching the filled template lists.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Controls;
using System.Xml.Serialization;
using Es.Devices.Common.Protocols.Iec61850.Scl2007;
using PeldeZa.Devices.Encs.Encs3mV2.Model;
using PeldeZa.Properties;
using EnsCommon;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850
{
    internal class DeviceScl2007 : DeviceScl
    {
        /// <summary>
        /// LNodeType templates, one for each logical node built by CreateLN02007 or CreateLN2007.
        /// FCDA2007 looks a node's DO list up here by id.
        /// </summary>
        private List<tLNodeType> _tLNodeType;
        /// <summary>
        /// DOType templates. CreateDOIs2007 adds one for each enabled data object, and
        /// CreateSubDOI2007 adds one for each nested CDC node. FCDA2007 follows SDO chains through
        /// this list.
        /// </summary>
        private List<tDOType> _tDOType;
        /// <summary>
        /// DAType templates: structured attributes registered by CreateSubDOI2007, plus the control
        /// structures Oper, SBOw, Cancel and Originator.
        /// </summary>
        private List<tDAType> _tDAType;
        /// <summary>
        /// EnumType templates, one for each enumerated attribute met. ctlVal enums and the shared
        /// OriginatorCategoryKind are added only when their id is not yet present.
        /// </summary>
        private List<tEnumType> _tEnumType;

        /// <summary>
        /// MMS-Port value used when no channel's protocol has EnumIndex 3.
        /// </summary>
        private const int DefaultMmsPort = 102;

        public DeviceScl2007(Encs3mV2ViewModel cfg, string toolID)
            : base(cfg, toolID)
        {
            _tLNodeType = new List<tLNodeType>();
            _tDOType = new List<tDOType>();
            _tDAType = new List<tDAType>();
            _tEnumType = new List<tEnumType>();
        }

        /// <summary>
        /// Always reports success with no message, so nothing in the configuration is checked
        /// before Export.
        /// </summary>
        protected override ValidationResult Validate()
        {
            return new ValidationResult(true, null);
        }

        protected override void Export(TextWriter writer)
        {
            if (writer == null)
            {
                throw new ArgumentNullException("writer");
            }

            // ToScl2007 runs as the argument of Serialize, so every template list is filled during
            // this call, before any XML is written.
            XmlSerializer xml = new XmlSerializer(typeof(SCL));
            
            xml.Serialize(writer, ToScl2007());
        }

        private SCL ToScl2007()
        {
            // Object-initializer members are assigned in the order written. IED is built before
            // DataTypeTemplates, and building IED walks every logical device and fills the
            // template lists. If DataTypeTemplates were evaluated first, it would copy lists that
            // are still empty.
            SCL scl = new SCL
            {
                version = "2007",
                revision = "B",
                Header = new tHeader()
                {
                    id = OEM.Encs3m_v3,
                    version = "2.0.0",
                    revision = "",
                    toolID = _toolID,
                    nameStructure = tHeaderNameStructure.IEDName
                },
                Communication = new tCommunication()
                {
                    SubNetwork = new tSubNetwork[]{
                        new tSubNetwork() {
                            type = "8-MMS",
                            name = "NONE",
                            ConnectedAP = new tConnectedAP[]{
                                new tConnectedAP()
                                {
                                    // iedName and apName read the same config fields as the IED
                                    // name and the access point name below, so the ConnectedAP
                                    // points at the IED declared in this document. MMS-Port takes
                                    // the port of the first channel whose protocol EnumIndex is 3,
                                    // or DefaultMmsPort when there is none.
                                    iedName = _cfg.Iec61850Model.Common.IedName,
                                    apName = _cfg.Iec61850Model.Common.ApName,
                                    Address = new tP[]{
                                        new tP_IP()
                                        {
                                            // Every IP address entry comes from
                                            // ListNetWorkLans[0], so an empty LAN list throws
                                            // here. T-Sel and S-Sel are zero-padded to four digits
                                            // (1 becomes "0001") and P-Sel to eight.
                                            type = "IP",
                                            Value = _cfg.NetWorkLans.ListNetWorkLans[0].MyIP.IPstring
                                        },
                                        new tP_IPSUBNET()
                                        {
                                            type = "IP-SUBNET",
                                            Value = _cfg.NetWorkLans.ListNetWorkLans[0].Subnet.IPstring
                                        },
                                        new tP_IPGATEWAY()
                                        {
                                            type = "IP-GATEWAY",
                                            Value = _cfg.NetWorkLans.ListNetWorkLans[0].Gateway.IPstring
                                        },
                                        new tP_OSITSEL() { type = "OSI-TSEL", Value = _cfg.Iec61850Model.Mms.T_Selector.ToString("0000") },
                                        new tP_OSISSEL() { type = "OSI-SSEL", Value = _cfg.Iec61850Model.Mms.S_Selector.ToString("0000") },
                                        new tP_OSIPSEL() { type = "OSI-PSEL", Value = _cfg.Iec61850Model.Mms.P_Selector.ToString("00000000") },
                                        new tP() { type = "OSI-AP-Title", Value = _cfg.Iec61850Model.Mms.AP_Title },
                                        new tP_OSIAEQualifier() { type = "OSI-AE-Qualifier", Value = _cfg.Iec61850Model.Mms.AE_Qualifer.ToString() },
                                        new tP_MMSPort()
                                        {
                                            type = "MMS-Port",
                                            Value = (_cfg.ChannelsSetting.Channels.FirstOrDefault(x => x.Protocol.EnumIndex == 3)?.Port ?? DefaultMmsPort).ToString()
                                        }
                                    },
                                    GSE = GetGse2007()
                                }
                            }
                        }
                    }
                },
                IED = new tIED[]{
                    new tIED() {
                        // Both the IED name here and the ConnectedAP iedName come from
                        // Common.IedName. In Services, DynAssociation max counts channels whose
                        // protocol SeqIndex is 3, while the port lookup above matches on
                        // EnumIndex. The dataset, report and GOOSE limits come from
                        // Encs3mV3Constants for the configured SettingsVersion.
                        name = _cfg.Iec61850Model.Common.IedName,
                        type = "ENCS-3",
                        manufacturer = "Bramenia",
                        configVersion = "1.0",
                        originalSclVersion = "2007",
                        originalSclRevision = "B",
                        Services = new tServices() {
                            nameLength = "64",
                            DynAssociation = new tServiceWithOptionalMax() { max = (uint)_cfg.ChannelsSetting.Channels.Count(x => x.Protocol.SeqIndex == 3), maxSpecified = true },
                            GetDirectory = new tServiceYesNo(),
                            GetDataObjectDefinition = new tServiceYesNo(),
                            DataObjectDirectory = new tServiceYesNo(),
                            GetDataSetValue = new tServiceYesNo(),
                            DataSetDirectory = new tServiceYesNo(),
                            ConfDataSet = new tServiceForConfDataSet()
                            {
                                max = (uint)Encs3mV3Constants.IEC61850_MAX_DATASET(_cfg.SettingsVersion),
                                maxAttributes = (uint)Encs3mV3Constants.IEC61850_MAX_DATASET_PARAMETERS(_cfg.SettingsVersion),
                                maxAttributesSpecified = true
                            },
                            DynDataSet = new tServiceWithMaxAndMaxAttributes()
                            {
                                max = (uint)Encs3mV3Constants.IEC61850_MAX_DATASET(_cfg.SettingsVersion),
                                maxAttributes = (uint)Encs3mV3Constants.IEC61850_MAX_DATASET_PARAMETERS(_cfg.SettingsVersion),
                                maxAttributesSpecified = true
                            },
                            ReadWrite = new tServiceYesNo(),
                            ConfReportControl = new tServiceConfReportControl()
                            {
                                max = (uint)Encs3mV3Constants.IEC61850_MAX_RCB(_cfg.SettingsVersion)
                            },
                            GetCBValues = new tServiceYesNo(),
                            ReportSettings = new tReportSettings()
                            {
                                cbName = tServiceSettingsNoDynEnum.Conf,
                                datSet = tServiceSettingsEnum.Dyn,
                                rptID = tServiceSettingsEnum.Dyn,
                                optFields = tServiceSettingsEnum.Dyn,
                                trgOps = tServiceSettingsEnum.Dyn,
                                intgPd = tServiceSettingsEnum.Dyn,
                                resvTms = false,
                            },
                            GOOSE = new tGOOSEcapabilities()
                            {
                                max = (uint)Encs3mV3Constants.IEC61850_MAX_GoCB(_cfg.SettingsVersion)
                            },
                            GSESettings = new tGSESettings()
                            {
                                cbName = tServiceSettingsNoDynEnum.Conf,
                                datSet = tServiceSettingsEnum.Conf,
                                appID = tServiceSettingsEnum.Conf
                            },
                            ConfLNs = new tConfLNs()
                            {
                                fixPrefix = false,
                                fixLnInst = true
                            },
                            ClientServices = new tClientServices()
                            {
                                supportsLdName = true,
                                goose = true,
                                TimeSyncProt = new tTimeSyncProt()
                                {
                                    sntp = true
                                }
                            }
                        },
                        AccessPoint = new tAccessPoint[]{
                            new tAccessPoint{
                                // The single server holds one LDevice for each logical device, in
                                // ListLogicalDevices order. The dataset loop below depends on that
                                // order.
                                name = _cfg.Iec61850Model.Common.ApName,
                                Items = new tServer[]{
                                    new tServer(){
                                        timeout = 30,
                                        Authentication = new tServerAuthentication(),
                                        LDevice = CreateLDs2007()
                                    }
                                }
                            }
                        }
                    }
                },
                DataTypeTemplates = DataTypeTemplates2007()
            };

            // Set data sets Iec61850Model -> proto
            var ldsProto = scl.IED[0].AccessPoint[0].Items
                .Where(x => x is tServer)
                .Select(x => (tServer)x)
                .Select(x => x.LDevice)
                .ToList()
                .FirstOrDefault();
            // Datasets are set here rather than while the LDevices are built, because FCDA2007
            // needs every LNodeType and DOType registered first. ldsProto[i] is paired with
            // ListLogicalDevices[i], which holds because CreateLDs2007 kept the list order.
            for (int i = 0; i < ldsProto.Length; i++)
            {
                LogicalDevice ld = _cfg.Iec61850Model.Model.ListLogicalDevices[i];
                // Takes the first LLN0 node of the device. Its datasets go on LN0.
                LogicalNode lln0 = ld.Nodes.Select(x => (LogicalNode)x).Where(x => x.LnType == LogicalNodeType.LLN0).ToList().FirstOrDefault();
                // Uses the same filter and order as CreateLNs2007 (enabled, not LLN0), so lns[j]
                // is the model node behind LN[j].
                List<LogicalNode> lns = ld.Nodes.Select(x => (LogicalNode)x).Where(x => x.LnType != LogicalNodeType.LLN0 && x.Enable).ToList();
                ldsProto[i].LN0.DataSet = this.GetDatasets2007(ld, lln0);
                for (int j = 0; j < ldsProto[i].LN.Length; j++)
                    ldsProto[i].LN[j].DataSet = this.GetDatasets2007(ld, lns[j]);
            }

            return scl;
        }

        /// <summary>
        /// Adds every entry of ListLogicalDevices. There is no Enable check at the device level.
        /// </summary>
        private tLDevice[] CreateLDs2007()
        {
            List<tLDevice> lds = new List<tLDevice>();

            foreach (LogicalDevice ld in _cfg.Iec61850Model.Model.ListLogicalDevices)
            {
                lds.Add(CreateLD2007(ld));
            }

            return lds.ToArray();
        }

        /// <summary>
        /// LN0 is assigned before LN, so the LLN0 LNodeType is registered ahead of the other nodes
        /// of the same device.
        /// </summary>
        private tLDevice CreateLD2007(LogicalDevice ld)
        {
            return new tLDevice
            {
                inst = ld.Name,
                LN0 = CreateLN02007(ld),
                LN = CreateLNs2007(ld)
            };
        }

        /// <summary>
        /// Expects the device to have an LLN0 node; if it has none, lln0 is null and reading Prefix
        /// throws. GOOSE control blocks are emitted only here, in LN0.
        /// </summary>
        private LN0 CreateLN02007(LogicalDevice ld)
        {
            var lln0 = (LogicalNode)ld.Nodes.Where(x => ((LogicalNode)x).LnType == LogicalNodeType.LLN0).FirstOrDefault();
            // Type id without an instance number. Device "LD1" with an empty prefix gives
            // "LD1.LLN0".
            string lnTypeId = string.Format("{0}.{1}{2}", ld.Name, lln0.Prefix, lln0.LnType);
            _tLNodeType.Add(CreateDataTemplateLN2007(lnTypeId, ld, lln0));
            return new LN0()
            {
                lnType = lnTypeId,
                lnClass = "LLN0",
                inst = "",
                GSEControl = GetGseControl2007(ld),
                ReportControl = GetReports2007(ld, lln0),
                DOI = CreateDOIs2007(lnTypeId, lln0)
            };
        }

        /// <summary>
        /// Keeps enabled nodes other than LLN0, in model order. ToScl2007 relies on this same order
        /// when it attaches datasets.
        /// </summary>
        private tLN[] CreateLNs2007(LogicalDevice ld)
        {
            var lns = new List<tLN>();

            var tmlns = ld.Nodes.Select(x => (LogicalNode)x)
                .Where(x => x.Enable).ToList();

            foreach (LogicalNode ln in tmlns)
            {
                if (ln.LnType == LogicalNodeType.LLN0) continue;
                lns.Add(CreateLN2007(ld, ln));
            }

            return lns.ToArray();
        }

        private tLN CreateLN2007(LogicalDevice ld, LogicalNode ln)
        {
            // Prefix "Q0", class XCBR and instance 1 in device "LD1" give the id "LD1.Q0XCBR1".
            // FCDA2007 rebuilds this id from a dataset member's LN name.
            string lnTypeId = string.Format("{0}.{1}{2}{3}", ld.Name, ln.Prefix, ln.LnType, ln.InstanceID);
            _tLNodeType.Add(CreateDataTemplateLN2007(lnTypeId, ld, ln));
            return new tLN()
            {
                lnType = lnTypeId,
                lnClass = ln.LnType.ToString(),
                inst = ln.InstanceID.ToString(),
                prefix = ln.Prefix,
                ReportControl = GetReports2007(ld, ln),
                DOI = CreateDOIs2007(lnTypeId, ln)
            };
        }


        /// <summary>
        /// For each enabled data object, builds its DOI and keeps it only when IsHasShowDAI finds
        /// something to show. The DOType is registered in either case.
        /// </summary>
        private tDOI[] CreateDOIs2007(string id, LogicalNode ln)
        {
            var dois = new List<tDOI>();

            var tmnds = ln.Nodes.Where(x => x.Enable).ToList();

            foreach (var nd in tmnds)
            {
                // Built even when it is later dropped, because walking the subtree is what
                // registers the nested DOType, DAType and EnumType entries.
                tDOI doiXml = CreateDOI2007(id, nd);
                if (IsHasShowDAI(nd))
                    dois.Add(doiXml);

                _tDOType.Add(CreateDataTemplateDOType2007(id, (CDC)nd));
            }

            return dois.ToArray();
        }

        /// <summary>
        /// The child id is the parent id plus this node's id. That is the same path
        /// CreateDataTemplateDOType2007 uses, so nested template ids match.
        /// </summary>
        private tDOI CreateDOI2007(string id, ModelNode node)
        {
            return new tDOI()
            {
                name = node.Name,
                Items = CreateSubDOI2007(id + "." + GetNodeId(node), node)
            };
        }

        private tSDI CreateSDI2007(string id, ModelNode node)
        {
            return new tSDI()
            {
                name = node.Name,
                Items = CreateSubDOI2007(id + "." + GetNodeId(node), node)
            };
        }

        private string GetValueDA(Iec61850DataAttribute da)
        {
            // An enumerated attribute yields its ShortDescription, the text of its EnumVal, or null
            // when it has no value. A null result keeps the DAI from being emitted.
            if (da is DA_ENUMERATED)
                return ((DA_ENUMERATED)da).EnumValue?.ShortDescription;

            string value;
            // Under NamPlt, vendor, d, configRev and ldNs get fixed strings and swRev gets the
            // firmware version in short format. Any other attribute keeps its ValueString.
            if (da.ParentNode.Name == "NamPlt")
            {
                switch (da.Name)
                {
                    case "vendor":
                        value = "Bramenia";
                        break;
                    case "swRev":
                        value = _cfg.deviceInformation.firmwareVersion.ShortFormat;
                        break;
                    case "d":
                        value = "ENCS LN";
                        break;
                    case "configRev":
                        value = "1.0";
                        break;
                    case "ldNs":
                        value = "IEC 61850-7-4:2007";
                        break;
                    default:
                        value = da.ValueString;
                        break;
                }
                return value;
            }
            // Under PhyNam only vendor is replaced. Every other attribute passes through
            // unchanged.
            if (da.ParentNode.Name == "PhyNam")
            {
                switch (da.Name)
                {
                    case "vendor":
                        value = "Bramenia";
                        break;
                    default:
                        value = da.ValueString;
                        break;
                }
                return value;
            }

            return da.ValueString;
        }

        /// <summary>
        /// Enabled attributes become DAIs when IsShowDAI allows it. Every other child gets its
        /// template registered (DOType for a CDC, DAType otherwise) and then becomes an SDI built
        /// by recursion.
        /// </summary>
        private tUnNaming[] CreateSubDOI2007(string id, ModelNode node)
        {
            var dais = new List<tUnNaming>();

            var tmnds = node.Nodes.Where(x => x.Enable).ToList();

            foreach (var nd in tmnds)
            {
                if (nd is Iec61850DataAttribute)
                {
                    if (IsShowDAI((Iec61850DataAttribute)nd))
                        dais.Add(DAI2007(nd.Name, GetValueDA((Iec61850DataAttribute)nd)));
                }
                else
                {
                    // The template is registered before the visibility check, so a branch that is
                    // left out of the instance section still has its type in DataTypeTemplates.
                    if (nd is CDC)
                        _tDOType.Add(CreateDataTemplateDOType2007(id, (CDC)nd));
                    else
                        _tDAType.Add(CreateDataTemplateDAType2007(id, nd));
                    var sdi = CreateSDI2007(id, nd);
                    if (IsHasShowDAI(nd))
                        dais.Add(sdi);
                }
            }

            return dais.ToArray();
        }

        /// <summary>
        /// Shows only CF, DC or EX attributes with a non-empty value. A CF enumerated attribute
        /// whose EnumValue is null yields null here and is skipped.
        /// </summary>
        private bool IsShowDAI(Iec61850DataAttribute da)
        {
            return (da.TypeFC == TypeFunctionalConstrain.CF || da.TypeFC == TypeFunctionalConstrain.DC || da.TypeFC == TypeFunctionalConstrain.EX) && !string.IsNullOrEmpty(GetValueDA(da));
        }

        /// <summary>
        /// Recursive. Returns true at once when the node's own FC is CF, DC or EX, without looking
        /// at any values.
        /// </summary>
        private bool IsHasShowDAI(ModelNode node)
        {
            if (node.TypeFC == TypeFunctionalConstrain.CF || node.TypeFC == TypeFunctionalConstrain.DC || node.TypeFC == TypeFunctionalConstrain.EX)
                return true;

            var tmnds = node.Nodes.Where(x => x.Enable).ToList();

            foreach (var nd in tmnds)
            {
                if (nd is Iec61850DataAttribute && IsShowDAI((Iec61850DataAttribute)nd))
                    return true;
                // For an attribute child this call returns true whenever its own FC is CF, DC or
                // EX, whatever its value.
                if (IsHasShowDAI(nd))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Selects datasets whose Ld and Ln equal the given ones. Each member goes through
        /// FCDA2007, which throws when the member's path cannot be resolved in the templates.
        /// </summary>
        private tDataSet[] GetDatasets2007(LogicalDevice ld, LogicalNode ln)
        {
            return _cfg.Iec61850Model.DataSets.ListDataSets
                .Where(ds => ds.Ld == ld && ds.Ln == ln)
                .Select(ds => new tDataSet()
                {
                    name = ds.Name,
                    Items = ds.Nodes.Select(FCDA2007).ToArray()
                })
                .ToArray();
        }

        /// <summary>
        /// One GSE for each GOOSE publisher, across all logical devices. ldInst is null for a
        /// publisher with no LD. MinTime and MaxTime use unit "s" with multiplier m, that is
        /// milliseconds, taken from T1 and T0.
        /// </summary>
        private tGSE[] GetGse2007()
        {
            return _cfg.Iec61850Model.GoosePublishers.ListGoosePublishers.Select((gp) =>
           {
               var tgse = new tGSE
               {
                   ldInst = gp.Ld?.Name,
                   cbName = gp.Name,
                   Address = new tP[]{
                            new tP_MACAddress(){
                                // Only the last two MAC octets vary: Octet5 0x00 and Octet6 0x1A
                                // give "01-0C-CD-01-00-1A". APPID is written as four hex digits,
                                // VID as three, and priority in decimal.
                                type = "MAC-Address",
                                Value = string.Format("01-0C-CD-01-{0:X2}-{1:X2}",gp.DstAddress.Octet5,gp.DstAddress.Octet6)
                            },
                            new tP_APPID() {
                                type = "APPID",
                                Value = gp.DstAddress.APPID.ToString("X4")
                            },
                            new tP_VLANID() {
                                type = "VLAN-ID",
                                Value = gp.DstAddress.VLAN.VID.ToString("X3")
                            },
                            new tP_VLANPRIORITY() {
                                type = "VLAN-PRIORITY",
                                Value = gp.DstAddress.VLAN.User_priority.ToString()
                            }
                        },
                   MinTime = new tDurationInMilliSec()
                   {
                       unit = "s",
                       multiplier = tUnitMultiplierEnum.m,
                       multiplierSpecified = true,
                       Value = _cfg.Iec61850Model.GoosePublishers.T1
                   },
                   MaxTime = new tDurationInMilliSec()
                   {
                       unit = "s",
                       multiplier = tUnitMultiplierEnum.m,
                       multiplierSpecified = true,
                       Value = _cfg.Iec61850Model.GoosePublishers.T0
                   }
               };
               return tgse;
           }).ToArray();
        }

        /// <summary>
        /// Only publishers bound to this device. appID falls back to GoIDCurrent when GoID is null
        /// or empty, and a publisher with no dataset gives a null datSet.
        /// </summary>
        private tGSEControl[] GetGseControl2007(LogicalDevice ld)
        {
            return _cfg.Iec61850Model.GoosePublishers.ListGoosePublishers
                .Where(gp => gp.Ld == ld)
                .Select((gp) =>
                {
                    var tgsec = new tGSEControl
                    {
                        @type = tGSEControlTypeEnum.GOOSE,
                        name = gp.Name,
                        appID = !string.IsNullOrEmpty(gp.GoID) ? gp.GoID : gp.GoIDCurrent,
                        datSet = gp.DataSet?.Name,
                        confRev = gp.ConfRev,
                        confRevSpecified = true
                    };
                    return tgsec;
                }).ToArray();
        }

        /// <summary>
        /// Reports are matched on both LD and LN. rptID falls back to RptIDCurrent when RptID is
        /// empty. bufTime is 1000 when the corporate-profile feature is available and 0 otherwise.
        /// The bufOvfl and entryID options are forced off for unbuffered reports, and RptEnabled
        /// max is fixed at 1.
        /// </summary>
        private tReportControl[] GetReports2007(LogicalDevice ld, LogicalNode ln)
        {
            return _cfg.Iec61850Model.Reports.ListReports
                .Where(r => r.Ld == ld && r.Ln == ln)
                .Select((r) =>
                {
                    var trep = new tReportControl
                    {
                        name = r.Name,
                        datSet = r.DataSet?.Name,
                        rptID = !string.IsNullOrEmpty(r.RptID) ? r.RptID : r.RptIDCurrent,
                        intgPd = r.IntgPd,
                        confRev = r.ConfRev,
                        buffered = r.IsBuffered,
                        bufTime = (uint)(Encs3mV2Features.Iec61850_CorporateProfile_IsAvailable(_cfg) ? 1000 : 0),
                        OptFields = new tReportControlOptFields()
                        {
                            seqNum = r.OptFlds.sequence_number,
                            timeStamp = r.OptFlds.report_time_stamp,
                            dataSet = r.OptFlds.data_set_name,
                            reasonCode = r.OptFlds.reason_for_inclusion,
                            dataRef = r.OptFlds.data_reference,
                            bufOvfl = r.IsBuffered ? r.OptFlds.buffer_overflow : false,
                            entryID = r.IsBuffered ? r.OptFlds.entryID : false,
                            configRef = r.OptFlds.conf_revision,
                        },
                        RptEnabled = new tRptEnabled()
                        {
                            max = 1
                        },
                        TrgOps = new tTrgOps()
                        {
                            dchg = r.TrgOps.data_change,
                            qchg = r.TrgOps.quality_change,
                            dupd = r.TrgOps.data_update,
                            period = r.TrgOps.integrity,
                            gi = r.TrgOps.general_interrogation
                        }
                    };
                    return trep;
                }).ToArray();
        }

        /// <summary>
        /// Wraps one value in a single Val element under the given name.
        /// </summary>
        private tDAI DAI2007(string name, string value)
        {
            var dai = new tDAI()
            {
                name = name,
                Val = new tVal[]{
                    new tVal()
                    {
                        Value = value
                    }
                }
            };
            return dai;
        }

        /// <summary>
        /// Turns a dataset member into an FCDA. Example: member name "GGIO1$ST$Ind$sub$stVal",
        /// where "sub" is an SDO, gives lnInst "1", fc ST, doName "Ind.sub" and daName "stVal".
        /// </summary>
        private tFCDA FCDA2007(DataSetParameter fcda)
        {
            // The device name is the part of FullName before the first '/'. The '$' segments are
            // LN, FC and DO, then SDO or DA names; a name with fewer than three segments throws on
            // indexing.
            var ldNameStr = fcda.FullName.Split('/')[0];
            var name = fcda.Name.Split('$');
            var lnId = name[0];
            var fc = name[1];
            var doName = name[2];
            int daNameIndex = 3;

            string daName = null;

            var lnTypeId = ldNameStr + "." + lnId;
            // Takes the first parenthesised number, e.g. "(2)" gives 2. With none, the match is
            // empty, TryParse fails and ixSpecified stays false.
            var hasIndex = uint.TryParse(Regex.Match(fcda.Name, @"\((\d+)\)").Groups[1].Value, out var index);

            // The LNodeType id must equal "{device}.{lnId}", and its lnClass must occur inside
            // lnId. A missing type or DO throws with the id in the message.
            var doTypeId = (_tLNodeType.Where(x => x.id == lnTypeId).FirstOrDefault(x => lnId.Contains(x.lnClass))
                ?? throw new InvalidOperationException($"LNodeType for {lnTypeId} not found in data templates"))
                .DO.FirstOrDefault(x => x.name == doName)?.type;
            if (doTypeId == null)
                throw new InvalidOperationException($"DO {doName} not found in data templates {lnTypeId}");
            // Walks SDO references from the DO type until a segment names a data attribute, or the
            // segments run out. Each step replaces doTypeId with the SDO's type.
            while (daNameIndex < name.Length)
            {
                tDOType doType = _tDOType.FirstOrDefault(x => x.id == doTypeId) ?? throw new InvalidOperationException($"DOType {doTypeId} not found in data templates");
                var sda = doType.Items.OfType<tAbstractDataAttribute>().FirstOrDefault(x => x.name == name[daNameIndex]);
                if (sda != null)
                    break;
                var sdo = doType.Items.OfType<tSDO>().FirstOrDefault(x => x.name == name[daNameIndex]) ?? throw new InvalidOperationException($"SDO {name[daNameIndex]} not found in data templates DO {doType.id}");
                doTypeId = sdo.type;
                // For an SDO whose count is anything other than "0", the next segment is taken to
                // be an index and skipped too.
                if (sdo.count != "0")
                {
                    daNameIndex++;
                }
                daNameIndex++;
            }

            // When SDOs were passed, their segments join the DO name, and ".(" becomes "(" so that
            // "Ind.(1)" reads "Ind(1)".
            if (daNameIndex > 3)
                doName = string.Join(".", name, 2, daNameIndex - 2).Replace(".(", "(");

            // The remaining segments, joined with dots, form daName. When none remain, daName
            // stays null.
            if (name.Length > daNameIndex)
                daName = string.Join(".", name, daNameIndex, Math.Max(1, name.Length - daNameIndex));

            // The regex keeps the last run of four capitals as lnClass. "Q0XCBR1" gives prefix
            // "Q0", class "XCBR" and instance "1"; exactly "LLN0" gives no instance. fc must parse
            // as a tFCEnum name, or Enum.Parse throws.
            var fcda2 = new tFCDA()
            {
                ldInst = fcda.Node.GetLd().Name,
                prefix = Regex.Replace(lnId, @"(\w*)(LLN0$|[A-Z]{4})(\d*)", "$1"),
                lnClass = Regex.Replace(lnId, @"(\w*)(LLN0$|[A-Z]{4})(\d*)", "$2"),
                lnInst = lnId == "LLN0" ? null : Regex.Match(lnId, @"\d*$").Value,
                doName = doName,
                daName = daName,
                fc = (tFCEnum)Enum.Parse(typeof(tFCEnum), fc),
                ix = index,
                ixSpecified = hasIndex
            };
            return fcda2;
        }

        /// <summary>
        /// Returns GetNodeName's result, or "" if that is null. This segment is used in every
        /// template id path.
        /// </summary>
        private string GetNodeId(ModelNode node)
        {
            int cnt = node.ParentNode
                .Nodes.Where(x => x.Name == node.Name).ToList().Count;
            int index = node.ParentNode
                .Nodes.Where(x => x.Name == node.Name)
                .ToList()
                .IndexOf(node);
            return GetNodeName(node) ?? "";
        }

        private string GetNodeName(ModelNode node)
        {
            int cnt = node.ParentNode
                .Nodes.Where(x => x.Name == node.Name).ToList().Count;
            int index = node.ParentNode
                .Nodes.Where(x => x.Name == node.Name)
                .ToList()
                .IndexOf(node);
            // Same-named siblings get a 1-based suffix in model order: two siblings named "Ind"
            // become "Ind1" and "Ind2". A unique name stays as it is.
            return (cnt > 1) ? string.Format("{0}{1}", node.Name, index + 1) : node.Name;
        }

        /// <summary>
        /// Direct one-to-one mapping; any constraint not listed falls back to EX.
        /// </summary>
        private tFCEnum GetNodeFC(ModelNode node)
        {
            switch (node.TypeFC)
            {
                case TypeFunctionalConstrain.ST: return tFCEnum.ST;
                case TypeFunctionalConstrain.MX: return tFCEnum.MX;
                case TypeFunctionalConstrain.CO: return tFCEnum.CO;
                case TypeFunctionalConstrain.SP: return tFCEnum.SP;
                case TypeFunctionalConstrain.SV: return tFCEnum.SV;
                case TypeFunctionalConstrain.CF: return tFCEnum.CF;
                case TypeFunctionalConstrain.DC: return tFCEnum.DC;
                case TypeFunctionalConstrain.SG: return tFCEnum.SG;
                case TypeFunctionalConstrain.SE: return tFCEnum.SE;
                case TypeFunctionalConstrain.SR: return tFCEnum.SR;
                case TypeFunctionalConstrain.OR: return tFCEnum.OR;
                case TypeFunctionalConstrain.BL: return tFCEnum.BL;
                case TypeFunctionalConstrain.EX: return tFCEnum.EX;
                default: return tFCEnum.EX;
            }
        }
        /// <summary>
        /// Setting, setting-group, setting-edit and blocking attributes (SP, SG, SE, BL) are marked
        /// RO; all others are Set.
        /// </summary>
        private tValKindEnum GetNodeValKind(ModelNode node)
        {
            switch (node.TypeFC)
            {
                case TypeFunctionalConstrain.SP:
                case TypeFunctionalConstrain.SG:
                case TypeFunctionalConstrain.SE:
                case TypeFunctionalConstrain.BL:
                    return tValKindEnum.RO;
                default: return tValKindEnum.Set;
            }
        }

        /// <summary>
        /// Null entries are dropped before the lists become arrays.
        /// </summary>
        private tDataTypeTemplates DataTypeTemplates2007()
        {
            return new tDataTypeTemplates()
            {
                LNodeType = _tLNodeType.Where(x => x != null).ToArray(),
                DOType = _tDOType.Where(x => x != null).ToArray(),
                DAType = _tDAType.Where(x => x != null).ToArray(),
                EnumType = _tEnumType.Where(x => x != null).ToArray()
            };
        }

        /// <summary>
        /// lnClass comes from the node type. DO entries are built from the enabled child nodes.
        /// </summary>
        private tLNodeType CreateDataTemplateLN2007(string id, LogicalDevice ld, LogicalNode ln)
        {
            var ldt = new tLNodeType()
            {
                id = id,
                lnClass = ln.LnType.ToString(),
                DO = CreateDataTemplateDOs2007(id, ln)
            };
            return ldt;
        }

        private tDO[] CreateDataTemplateDOs2007(string id, LogicalNode ln)
        {
            var dos = new List<tDO>();

            var tmnds = ln.Nodes.Where(x => x.Enable).ToList();

            foreach (var nd in tmnds)
            {
                dos.Add(CreateDataTemplateDO2007(id, nd));
            }
            return dos.ToArray();
        }

        /// <summary>
        /// type is the same path that CreateDOIs2007 uses for the DOType id. name carries
        /// GetNodeName's suffix for duplicate siblings, whereas CreateDOI2007 uses the bare Name.
        /// </summary>
        private tDO CreateDataTemplateDO2007(string id, ModelNode node)
        {
            var dott = new tDO()
            {
                type = id + "." + GetNodeId(node),
                name = GetNodeName(node)
            };
            return dott;
        }

        /// <summary>
        /// The id is the parent id plus the node id, and the same id is passed down so that child
        /// types nest under it.
        /// </summary>
        private tDOType CreateDataTemplateDOType2007(string id, CDC node)
        {
            string _id = id + "." + GetNodeId(node);
            var dott = new tDOType()
            {
                id = _id,
                cdc = node.cdc,
                Items = CreateDataTemplateDOTypeItems2007(_id, node)
            };
            return dott;
        }

        /// <summary>
        /// Adds one item per enabled child. If a child named ctlModel is present, the control
        /// structures for that model are appended after the regular items.
        /// </summary>
        private tUnNaming[] CreateDataTemplateDOTypeItems2007(string id, ModelNode node)
        {
            var items = new List<tUnNaming>();

            var tmnds = node.Nodes.Where(x => x.Enable).ToList();

            bool isCO = false;
            DA_CtlModels_Value_Enum ctlModel = DA_CtlModels_Value_Enum.status_only;
            foreach (var nd in tmnds)
            {
                if (nd.Name == "ctlModel")
                {
                    isCO = true;
                    // The ctlModel child is cast to DA_ENUMERATED, and its EnumValue SeqIndex is
                    // read as the control model.
                    ctlModel = (DA_CtlModels_Value_Enum)((DA_ENUMERATED)nd).EnumValue.SeqIndex;
                }
                items.Add(CreateDataTemplateDOTypeItem2007(id, nd));
            }
            var stVal = tmnds.Where(x => x.Name == "stVal").FirstOrDefault();
            if (isCO && stVal != null)
            {
                // ctlVal is typed after stVal, so a DO without an enabled "stVal" gets no control
                // structures.
                items.AddRange(CreateDataTemplateDA_CO_Item2007(id, ctlModel, stVal));
            }
            return items.ToArray();
        }
        /// <summary>
        /// A CDC child becomes an SDO. A data object becomes a Struct DA pointing to its DAType. An
        /// enumerated attribute registers an EnumType under the same id. Any other attribute
        /// carries only its basic type.
        /// </summary>
        private tUnNaming CreateDataTemplateDOTypeItem2007(string id, ModelNode node)
        {
            var _id = id + "." + GetNodeId(node);
            if (node is CDC)
            {
                return (new tSDO()
                {
                    type = _id,
                    name = node.Name
                });
            }
            else if (node is Iec61850DataObject)
            {
                return (new tDA()
                {
                    fc = GetNodeFC(node),
                    bType = tBasicTypeEnum.Struct,
                    valKind = tValKindEnum.Set,
                    type = _id,
                    name = node.Name,
                    dchg = node.dchg,
                    qchg = node.qchg
                });
            }
            else if (node is DA_ENUMERATED)
            {
                // Registered each time this runs, with no check for an existing id; this differs
                // from the ctlVal path.
                _tEnumType.Add(CreateDataTemplateEnumType2007(_id, (DA_ENUMERATED)node));
                return (new tDA()
                {
                    fc = GetNodeFC(node),
                    bType = ((Iec61850DataAttribute)node).bType,
                    valKind = GetNodeValKind(node),
                    type = _id,
                    name = node.Name,
                    dchg = node.dchg,
                    qchg = node.qchg
                });
            }
            else
            {
                return (new tDA()
                {
                    fc = GetNodeFC(node),
                    bType = ((Iec61850DataAttribute)node).bType,
                    valKind = GetNodeValKind(node),
                    name = node.Name,
                    dchg = node.dchg,
                    qchg = node.qchg
                });
            }
        }

        /// <summary>
        /// Creates the control service data attributes (SBO/SBOw, Oper, Cancel) for the control model
        /// </summary>
        private tUnNaming[] CreateDataTemplateDA_CO_Item2007(string id, DA_CtlModels_Value_Enum ctlModel, ModelNode stVal)
        {
            var items = new List<tUnNaming>();
            // status_only and any model not listed add nothing. Both direct models add only Oper.
            switch (ctlModel)
            {
                case DA_CtlModels_Value_Enum.direct_with_normal_security:
                case DA_CtlModels_Value_Enum.direct_with_enhanced_security:
                    items.Add(CreateDataTemplateDA_CO_Oper_2007(id, stVal));
                    break;
                case DA_CtlModels_Value_Enum.sbo_with_normal_security:
                    items.Add(CreateDataTemplateDA_CO_SBO_2007(id, stVal));
                    items.Add(CreateDataTemplateDA_CO_Oper_2007(id, stVal));
                    items.Add(CreateDataTemplateDA_CO_Cancel_2007(id, stVal));
                    break;
                case DA_CtlModels_Value_Enum.sbo_with_enhanced_security:
                    items.Add(CreateDataTemplateDA_CO_SBOw_2007(id, stVal));//SBOw
                    items.Add(CreateDataTemplateDA_CO_Oper_2007(id, stVal));
                    items.Add(CreateDataTemplateDA_CO_Cancel_2007(id, stVal));
                    break;
            }
            return items.ToArray();
        }

        /// <summary>
        /// SBO is emitted as an ObjRef attribute with no DAType behind it.
        /// </summary>
        private tDA CreateDataTemplateDA_CO_SBO_2007(string id, ModelNode stVal)
        {
            return new tDA()
            {
                fc = tFCEnum.CO,
                bType = tBasicTypeEnum.ObjRef,
                name = "SBO",
                ProtNs = new tProtNs[]{
                    new tProtNs(){
                        type="8-MMS",
                        Value="IEC 61850-8-1:2003"
                    }
                }
            };
        }
        /// <summary>
        /// Registers DAType "{DOType id}.SBOw" with the same six members as Oper, then returns a
        /// Struct DA that refers to it.
        /// </summary>
        private tDA CreateDataTemplateDA_CO_SBOw_2007(string id, ModelNode stVal)
        {
            string id_SBOw = id + "." + "SBOw";
            _tDAType.Add(new tDAType()
            {
                id = id_SBOw,
                ProtNs = new tProtNs[]{
                    new tProtNs(){
                        type="8-MMS",
                        Value="IEC 61850-8-1:2003"
                    }
                },
                BDA = new tBDA[]{
                    CreateDataTemplateDA_CO_ctlVal_2007(id, stVal),
                    CreateDataTemplateDA_CO_Originator_2007(id),
                    CreateDataTemplateDA_CO_ctlNum_2007(),
                    CreateDataTemplateDA_CO_T_2007(),
                    CreateDataTemplateDA_CO_Test_2007(),
                    CreateDataTemplateDA_CO_Check_2007()
                }
            });

            return new tDA()
            {
                fc = tFCEnum.CO,
                bType = tBasicTypeEnum.Struct,
                type = id_SBOw,
                name = "SBOw"
            };
        }
        private tDA CreateDataTemplateDA_CO_Oper_2007(string id, ModelNode stVal)
        {
            // Oper's structure is ctlVal, origin, ctlNum, T, Test and Check. ctlVal is typed after
            // stVal.
            string id_Oper = id + "." + "Oper";
            _tDAType.Add(new tDAType()
            {
                id = id_Oper,
                ProtNs = new tProtNs[]{
                    new tProtNs(){
                        type="8-MMS",
                        Value="IEC 61850-8-1:2003"
                    }
                },
                BDA = new tBDA[]{
                    CreateDataTemplateDA_CO_ctlVal_2007(id, stVal),
                    CreateDataTemplateDA_CO_Originator_2007(id),
                    CreateDataTemplateDA_CO_ctlNum_2007(),
                    CreateDataTemplateDA_CO_T_2007(),
                    CreateDataTemplateDA_CO_Test_2007(),
                    CreateDataTemplateDA_CO_Check_2007()
                }
            });

            return new tDA()
            {
                fc = tFCEnum.CO,
                bType = tBasicTypeEnum.Struct,
                type = id_Oper,
                name = "Oper"
            };
        }
        /// <summary>
        /// Same as Oper, but without Check.
        /// </summary>
        private tDA CreateDataTemplateDA_CO_Cancel_2007(string id, ModelNode stVal)
        {
            string id_Cancel = id + "." + "Cancel";
            _tDAType.Add(new tDAType()
            {
                id = id_Cancel,
                ProtNs = new tProtNs[]{
                    new tProtNs(){
                        type="8-MMS",
                        Value="IEC 61850-8-1:2003"
                    }
                },
                BDA = new tBDA[]{
                    CreateDataTemplateDA_CO_ctlVal_2007(id, stVal),
                    CreateDataTemplateDA_CO_Originator_2007(id),
                    CreateDataTemplateDA_CO_ctlNum_2007(),
                    CreateDataTemplateDA_CO_T_2007(),
                    CreateDataTemplateDA_CO_Test_2007()
                }
            });

            return new tDA()
            {
                fc = tFCEnum.CO,
                bType = tBasicTypeEnum.Struct,
                type = id_Cancel,
                name = "Cancel"
            };
        }

        /// <summary>
        /// ctlVal mirrors stVal's type, with "stVal" renamed to "ctlVal" in the id path.
        /// </summary>
        private tBDA CreateDataTemplateDA_CO_ctlVal_2007(string id, ModelNode node)
        {
            var _id = id + "." + GetNodeId(node);
            // "LD1.CSWI1.Pos.stVal" becomes "LD1.CSWI1.Pos.ctlVal". Replace changes every
            // occurrence of "stVal" in the path, not only the last segment.
            _id = _id.Replace("stVal", "ctlVal");
            if (node is Iec61850DataObject)
            {
                return (new tBDA()
                {
                    bType = tBasicTypeEnum.Struct,
                    type = _id,
                    name = "ctlVal"
                });
            }
            else if (node is DA_ENUMERATED)
            {
                // Oper, SBOw and Cancel each call this for the same DO, so the enum is added only
                // once per id.
                if (_tEnumType.Where(x => x.id == _id).ToList().Count == 0)
                {
                    _tEnumType.Add(CreateDataTemplateEnumType2007(_id, (DA_ENUMERATED)node));
                }
                return (new tBDA()
                {
                    bType = ((Iec61850DataAttribute)node).bType,
                    type = _id,
                    name = "ctlVal"
                });
            }
            else
            {
                // A double-point stVal (Dbpos) is commanded through a BOOLEAN ctlVal. Other basic
                // types are copied as they are.
                return (new tBDA()
                {
                    bType = ((Iec61850DataAttribute)node).bType == tBasicTypeEnum.Dbpos ? tBasicTypeEnum.BOOLEAN : ((Iec61850DataAttribute)node).bType,
                    name = "ctlVal"
                });
            }
        }

        /// <summary>
        /// One Originator DAType per DOType id. It is created on the first call, and later calls
        /// from Oper, SBOw or Cancel reuse it.
        /// </summary>
        private tBDA CreateDataTemplateDA_CO_Originator_2007(string id)
        {
            string _id = id + ".Originator";
            var _res = _tDAType.Where(x => x.id == _id).ToList();
            if (_res.Count == 0)
                _tDAType.Add(CreateDataTemplateDA_CO_Originator_Struct_2007(_id));

            return new tBDA()
            {
                bType = tBasicTypeEnum.Struct,
                type = _id,
                name = "origin"
            };
        }
        private tDAType CreateDataTemplateDA_CO_Originator_Struct_2007(string id)
        {
            // OriginatorCategoryKind is shared by the whole document, so it is registered only
            // once.
            var _res_EnumType = _tEnumType.Where(x => x.id == "OriginatorCategoryKind").ToList();
            if (_res_EnumType.Count == 0)
            {
                _tEnumType.Add(new tEnumType()
                {
                    id = "OriginatorCategoryKind",
                    EnumVal = Enum2007(0, new[] { "not-supported", "bay-control", "station-control", "remote-control", "automatic-bay", "automatic-station", "automatic-remote", "maintenance", "process" })
                });
            }
            return new tDAType()
            {
                id = id,
                BDA = new tBDA[]{
                    new tBDA()
                    {
                        bType = tBasicTypeEnum.Enum,
                        type = "OriginatorCategoryKind",
                        name = "orCat"
                    },
                    new tBDA()
                    {
                        bType = tBasicTypeEnum.Octet64,
                        name = "orIdent"
                    }
                }
            };
        }

        private tBDA CreateDataTemplateDA_CO_ctlNum_2007()
        {
            return new tBDA()
            {
                bType = tBasicTypeEnum.INT8U,
                name = "ctlNum"
            };
        }

        private tBDA CreateDataTemplateDA_CO_T_2007()
        {
            return new tBDA()
            {
                bType = tBasicTypeEnum.Timestamp,
                name = "T"
            };
        }

        private tBDA CreateDataTemplateDA_CO_Test_2007()
        {
            return new tBDA()
            {
                bType = tBasicTypeEnum.BOOLEAN,
                name = "Test"
            };
        }

        private tBDA CreateDataTemplateDA_CO_Check_2007()
        {
            return new tBDA()
            {
                bType = tBasicTypeEnum.Check,
                name = "Check"
            };
        }

        /// <summary>
        /// Builds the structure type for a data object. Its id is the parent id plus the node id,
        /// matching the type that the parent's DA or BDA refers to.
        /// </summary>
        private tDAType CreateDataTemplateDAType2007(string id, ModelNode node)
        {
            var _id = id + "." + GetNodeId(node);
            return new tDAType()
            {
                id = _id,
                BDA = CreateDataTemplateDATypeItems2007(_id, node)
            };
        }

        /// <summary>
        /// One BDA for each enabled child, in model order.
        /// </summary>
        private tBDA[] CreateDataTemplateDATypeItems2007(string id, ModelNode node)
        {
            var items = new List<tBDA>();

            var tmnds = node.Nodes.Where(x => x.Enable).ToList();

            foreach (var nd in tmnds)
            {
                items.Add(CreateDataTemplateDATypeItem2007(id, nd));
            }
            return items.ToArray();
        }
        /// <summary>
        /// Nested data objects become Struct BDAs pointing to a further DAType. Enumerated
        /// attributes register their EnumType under the same id, with no duplicate check.
        /// </summary>
        private tBDA CreateDataTemplateDATypeItem2007(string id, ModelNode node)
        {
            var _id = id + "." + GetNodeId(node);
            if (node is Iec61850DataObject)
            {
                return (new tBDA()
                {
                    bType = tBasicTypeEnum.Struct,
                    type = _id,
                    name = node.Name
                });
            }
            else if (node is DA_ENUMERATED)
            {
                _tEnumType.Add(CreateDataTemplateEnumType2007(_id, (DA_ENUMERATED)node));
                return (new tBDA()
                {
                    bType = ((Iec61850DataAttribute)node).bType,
                    type = _id,
                    name = node.Name
                });
            }
            else
            {
                return (new tBDA()
                {
                    bType = ((Iec61850DataAttribute)node).bType,
                    name = node.Name
                });
            }
        }

        /// <summary>
        /// The enum id matches the type on the DA or BDA that uses it.
        /// </summary>
        private tEnumType CreateDataTemplateEnumType2007(string id, DA_ENUMERATED node)
        {
            return new tEnumType()
            {
                id = id,
                EnumVal = CreateDataTemplateEnumTypeVal2007(node)
            };
        }

        /// <summary>
        /// ord is taken from each descriptor's Index and the text from its ShortDescription. That
        /// is the same text GetValueDA writes into DAI values.
        /// </summary>
        private tEnumVal[] CreateDataTemplateEnumTypeVal2007(DA_ENUMERATED node)
        {
            var items = new List<tEnumVal>();

            foreach (EnumDescriptor enm in node?.ListValues)
            {
                items.Add(new tEnumVal()
                {
                    ord = enm.Index,
                    Value = enm.ShortDescription
                });
            }

            return (items.ToArray());
        }
        /// <summary>
        /// ords count up from offset, so nine names with offset 0 get 0 through 8.
        /// </summary>
        static private tEnumVal[] Enum2007(int offset, string[] ss) => ss.Select((val, i) => new tEnumVal() { ord = offset + i, Value = val }).ToArray();

    }
}
