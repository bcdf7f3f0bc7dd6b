/*
 * Builds an IEC 61850 SCL document (version 2007, revision B) from the device configuration and
 * writes it out as XML. Export serializes the tree that ToScl2007 assembles. That tree holds
 * communication and GOOSE addresses taken from the network, channel and publisher settings, and
 * one IED whose logical devices and nodes mirror the configured model. While the logical nodes are
 * built, the recursive Create* methods push LNodeType, DOType, DAType and EnumType entries into
 * four shared lists. DataTypeTemplates2007 copies those lists into the template section once the
 * IED part is complete. Data set members are attached last, because FCDA2007 resolves them against
 * the filled lists.
 */
namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850
{
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Windows.Controls;
    using Es.Devices.Common.Protocols.Iec61850.Scl2007;
    using System.Xml.Serialization;
    using PeldeZa.Devices.Encm.Encm3V5.Model;
    using System.Text.RegularExpressions;
    using System;
    using PeldeZa.Properties;

    /// <summary>
    /// Template ids are dotted paths such as "LD0.Q0XCBR1.Pos.stVal", built by appending GetNodeId
    /// of each level. The instance builders (DOI, SDI) and the template builders (DO, SDO, DA) form
    /// these ids the same way, so each instance element points at the template registered for it.
    /// </summary>
    internal class DeviceScl2007 : DeviceScl
    {
        /// <summary>
        /// Filled as a side effect while logical nodes are created, and read back both by
        /// DataTypeTemplates2007 and by FCDA2007 when data set members are resolved.
        /// </summary>
        private List<tLNodeType> _tLNodeType;
        private List<tDOType> _tDOType;
        private List<tDAType> _tDAType;
        private List<tEnumType> _tEnumType;

        /// <summary>
        /// Used as the MMS-Port address value when no configured channel matches the protocol index
        /// tested in ToScl2007.
        /// </summary>
        private const int DefaultMmsPort = 102;

        public DeviceScl2007(Encm3V5ViewModel cfg, string toolID) : base(cfg, toolID)
        {
            _tLNodeType = new List<tLNodeType>();
            _tDOType = new List<tDOType>();
            _tDAType = new List<tDAType>();
            _tEnumType = new List<tEnumType>();
        }

        /// <summary>
        /// Accepts every configuration; no check is made before Export builds the document.
        /// </summary>
        protected override ValidationResult Validate()
        {
            return new ValidationResult(true, null);
        }

        /// <summary>
        /// Rebuilds the whole SCL tree on each call and serializes it straight to the caller's
        /// writer.
        /// </summary>
        protected override void Export(TextWriter writer)
        {
            if (writer == null)
                throw new System.ArgumentNullException("writer");

            // The serializer is created for the root SCL type; the generated schema classes decide
            // element and attribute names.
            XmlSerializer x = new XmlSerializer(typeof(SCL));
            x.Serialize(writer, ToScl2007());
        }

        /// <summary>
        /// Assembles the document in one object initializer, whose assignments run in written
        /// order. CreateLDs2007 (inside IED) therefore fills the template lists before
        /// DataTypeTemplates2007 copies them. The loop after the initializer then adds data sets,
        /// which need those completed lists.
        /// </summary>
        private SCL ToScl2007()
        {
            SCL scl = new SCL
            {
                version = "2007",
                revision = "B",
                Header = new tHeader
                {
                    id = OEM.Encm3_v6,
                    version = "2.0.0",
                    revision = "",
                    toolID = _toolID,
                    nameStructure = tHeaderNameStructure.IEDName
                },
                Communication = new tCommunication
                {
                    SubNetwork = new[]
                    {
                        new tSubNetwork
                        {
                            // A single subnetwork with a single connected access point; the IED
                            // and access point names must match the ones given to the IED element
                            // further down.
                            type = "8-MMS",
                            name = "NONE",
                            ConnectedAP = new[]
                            {
                                new tConnectedAP
                                {
                                    // Addresses use the first entry of the LAN list, so that list
                                    // must not be empty. Selectors are zero-padded to fixed
                                    // widths: T and S to four digits and P to eight, so a T
                                    // selector of 1 is written as "0001". The MMS port falls back
                                    // to DefaultMmsPort (102) when no channel has protocol
                                    // EnumIndex 5.
                                    iedName = _cfg.Iec61850Model.Common.IedName,
                                    apName = _cfg.Iec61850Model.Common.ApName,
                                    Address = new tP[]
                                    {
                                        new tP_IP { type = "IP", Value = _cfg.NetWorkLans.ListNetWorkLans[0].MyIP.IPstring },
                                        new tP_IPSUBNET { type = "IP-SUBNET", Value = _cfg.NetWorkLans.ListNetWorkLans[0].Subnet.IPstring },
                                        new tP_IPGATEWAY { type = "IP-GATEWAY", Value = _cfg.NetWorkLans.ListNetWorkLans[0].Gateway.IPstring },
                                        new tP_OSITSEL {type = "OSI-TSEL", Value = _cfg.Iec61850Model.Mms.T_Selector.ToString("0000") },
                                        new tP_OSISSEL {type = "OSI-SSEL", Value = _cfg.Iec61850Model.Mms.S_Selector.ToString("0000") },
                                        new tP_OSIPSEL {type = "OSI-PSEL", Value = _cfg.Iec61850Model.Mms.P_Selector.ToString("00000000") },
                                        new tP { type = "OSI-AP-Title", Value = _cfg.Iec61850Model.Mms.AP_Title },
                                        new tP_OSIAEQualifier {type = "OSI-AE-Qualifier", Value = _cfg.Iec61850Model.Mms.AE_Qualifer.ToString() },
                                        new tP_MMSPort
                                        {
                                            type = "MMS-Port",
                                            Value = "" + (_cfg.ChannelsSetting.Channels.FirstOrDefault(x => x.Protocol.EnumIndex == 5)?.Port ?? DefaultMmsPort)
                                        }
                                    },
                                    GSE = GetGse2007()
                                }
                            }
                        }
                    }
                },
                IED = new[]
                {
                    new tIED()
                    {
                        // DynAssociation's max counts the channels whose protocol SeqIndex is 5.
                        // The data set, report and GOOSE limits come from Encm3V5Constants for the
                        // configured settings version, and ConfDataSet and DynDataSet share the
                        // same limits.
                        name = _cfg.Iec61850Model.Common.IedName,
                        type = "ENCS-3",
                        manufacturer = "Bramenia",
                        configVersion = "1.0",
                        originalSclVersion = "2007",
                        originalSclRevision = "B",
                        Services = new tServices
                        {
                            nameLength = "64",
                            DynAssociation = new tServiceWithOptionalMax {max = (uint)_cfg.ChannelsSetting.Channels.Count(x => x.Protocol.SeqIndex == 5), maxSpecified = true },
                            GetDirectory = new tServiceYesNo(),
                            GetDataObjectDefinition = new tServiceYesNo(),
                            DataObjectDirectory = new tServiceYesNo(),
                            GetDataSetValue = new tServiceYesNo(),
                            DataSetDirectory = new tServiceYesNo(),
                            ConfDataSet = new tServiceForConfDataSet {
                                max = (uint)Encm3V5Constants.IEC61850_MAX_DATASET(_cfg.SettingsVersion),
                                maxAttributes = (uint)Encm3V5Constants.IEC61850_MAX_DATASET_PARAMETERS(_cfg.SettingsVersion),
                                maxAttributesSpecified = true
                            },
                            DynDataSet = new tServiceWithMaxAndMaxAttributes
                            {
                                max = (uint)Encm3V5Constants.IEC61850_MAX_DATASET(_cfg.SettingsVersion),
                                maxAttributes = (uint)Encm3V5Constants.IEC61850_MAX_DATASET_PARAMETERS(_cfg.SettingsVersion),
                                maxAttributesSpecified = true
                            },
                            ReadWrite = new tServiceYesNo(),
                            ConfReportControl = new tServiceConfReportControl { max= (uint)Encm3V5Constants.IEC61850_MAX_RCB(_cfg.SettingsVersion) },
                            GetCBValues = new tServiceYesNo(),
                            ReportSettings = new tReportSettings
                            {
                                cbName = tServiceSettingsNoDynEnum.Configured,
                                datSet = tServiceSettingsEnum.Dyn,
                                rptID = tServiceSettingsEnum.Dyn,
                                optFields = tServiceSettingsEnum.Dyn,
                                trgOps = tServiceSettingsEnum.Dyn,
                                intgPd = tServiceSettingsEnum.Dyn,
                                resvTms = false
                            },
                            GOOSE = new tGOOSEcapabilities {max = (uint)Encm3V5Constants.IEC61850_MAX_GoCB(_cfg.SettingsVersion) },
                            GSESettings = new tGSESettings
                            {
                                cbName = tServiceSettingsNoDynEnum.Configured,
                                datSet = tServiceSettingsEnum.Configured,
                                appID = tServiceSettingsEnum.Configured
                            },
                            ConfLNs = new tConfLNs
                            {
                                fixPrefix = false,
                                fixLnInst = true
                            },
                            ClientServices = new tClientServices
                            {
                                supportsLdName = true,
                                goose = true,
                                TimeSyncProt = new tTimeSyncProt { sntp=true }
                            }
                        },
                        AccessPoint = new[]
                        {
                            new tAccessPoint
                            {
                                // The access point name repeats the one used for ConnectedAP,
                                // which links the communication section to this access point.
                                name = _cfg.Iec61850Model.Common.ApName,
                                Items = new []
                                {
                                    new tServer
                                    {
                                        // CreateLDs2007 runs here, and every logical node it
                                        // visits adds entries to the template lists.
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

            // Takes the logical device array of the first server item of the first access point,
            // which is the one created above.
            tLDevice[] ld = scl.IED[0].AccessPoint[0].Items.Where(x => x is tServer).Select(x => (tServer)x).Select(x => x.LDevice).ToList().FirstOrDefault();
            // The logical device array was built in ListLogicalDevices order, so position i in the
            // output and position i in the model refer to the same device.
            for (int i = 0; i < ld.Length; i++)
            {
                LogicalDevice m = _cfg.Iec61850Model.Model.ListLogicalDevices[i];

                // LLN0 is looked up without checking Enable, matching CreateLN02007, which also
                // ignores Enable.
                var lln0 = m.Nodes.Select(x => (LogicalNode)x).Where(x => x.LnType == LogicalNodeType.LLN0).ToList().FirstOrDefault();
                // Uses the same filter and order as CreateLNs2007 (enabled, not LLN0), so ln[j] is
                // the model node behind LN[j].
                var ln = m.Nodes.Select(x => (LogicalNode)x).Where(x => x.LnType != LogicalNodeType.LLN0 && x.Enable).ToList();

                // Data sets are attached only now because FCDA2007 looks up LNodeType and DOType
                // entries, and a data set may refer to a node in a device that is built later than
                // its own.
                ld[i].LN0.DataSet = GetDatasets2007(m, lln0);

                for (int j = 0; j < ld[i].LN.Length; j++)
                {
                    ld[i].LN[j].DataSet = GetDatasets2007(m, ln[j]);
                }
            }

            return scl;
        }

        /// <summary>
        /// One tLDevice per configured logical device, in model order; ToScl2007 depends on that
        /// order.
        /// </summary>
        private tLDevice[] CreateLDs2007()
        {
            List<tLDevice> lds = new List<tLDevice>();
            foreach (LogicalDevice l in _cfg.Iec61850Model.Model.ListLogicalDevices)
            {
                lds.Add(CreateLD2007(l));
            }
            return lds.ToArray();
        }

        /// <summary>
        /// The device instance name is the model device name, which also starts every template id
        /// built below it.
        /// </summary>
        private tLDevice CreateLD2007(LogicalDevice ld)
        {
            return new tLDevice
            {
                inst = ld.Name,
                LN0 = CreateLN02007(ld),
                LN = CreateLNs2007(ld),
            };
        }

        /// <summary>
        /// Requires the device to contain an LLN0 node. Its type id has no instance number, for
        /// example "LD0.LLN0" with an empty prefix, and it is registered before the DOIs add their
        /// own DO types.
        /// </summary>
        private LN0 CreateLN02007(LogicalDevice ld)
        {
            LogicalNode ln = (LogicalNode)ld.Nodes.Where(x => ((LogicalNode)x).LnType == LogicalNodeType.LLN0).FirstOrDefault();
            string lnNodeType = $"{ld.Name}.{ln.Prefix}{ln.LnType}";

            _tLNodeType.Add(CreateDataTemplateLN2007(lnNodeType, ld, ln));

            // LLN0 is the only node that receives GSE controls, since GetGseControl2007 filters by
            // device only; reports are filtered by both device and node.
            return new LN0
            {
                lnType = lnNodeType,
                lnClass = "LLN0",
                inst = "",
                GSEControl = GetGseControl2007(ld),
                ReportControl = GetReports2007(ld, ln),
                DOI = CreateDOIs2007(lnNodeType, ln),
            };
        }

        /// <summary>
        /// Disabled nodes and LLN0 are skipped; LLN0 is emitted separately as LN0.
        /// </summary>
        private tLN[] CreateLNs2007(LogicalDevice ld)
        {
            List<tLN> lns = new List<tLN>();

            var nodes = ld.Nodes.Select(x=> (LogicalNode)x).Where(x=>x.Enable).ToList();
            foreach (LogicalNode ln in nodes)
            {
                if (ln.LnType != LogicalNodeType.LLN0)
                {
                    lns.Add(CreateLN2007(ld, ln));
                }
            }

            return lns.ToArray();
        }

        /// <summary>
        /// The type id is device name, prefix, class and instance joined as "LD0.Q0XCBR1". FCDA2007
        /// rebuilds it from a data set reference as "ldId.lnId", so both must follow the same
        /// pattern.
        /// </summary>
        private tLN CreateLN2007(LogicalDevice ld, LogicalNode ln)
        {
            string lnNodeType = $"{ld.Name}.{ln.Prefix}{ln.LnType}{ln.InstanceID}";

            _tLNodeType.Add(CreateDataTemplateLN2007(lnNodeType, ld, ln));

            return new tLN
            {
                lnType = lnNodeType,
                lnClass = ln.LnType.ToString(),
                inst = ln.InstanceID.ToString(),
                prefix = ln.Prefix,
                ReportControl = GetReports2007(ld, ln),
                DOI = CreateDOIs2007(lnNodeType, ln)
            };
        }

        /// <summary>
        /// Visits each enabled data object of a node. Each one gets a DOI only if it has something
        /// to show, but its DOType is registered whether or not the DOI is kept. The cast to CDC
        /// expects every enabled direct child of a logical node to be a CDC.
        /// </summary>
        private tDOI[] CreateDOIs2007(string id, LogicalNode ln)
        {
            List<tDOI> dois = new List<tDOI>();
            var nodes = ln.Nodes.Where(x => x.Enable).ToList();
            foreach (ModelNode node in nodes)
            {
                // The DOI is built before the filter check because building it also registers
                // nested DO and DA types as a side effect.
                tDOI doi = CreateDOI2007(id, node);
                if (IsHasShowDAI(node))
                {
                    dois.Add(doi);
                }
                _tDOType.Add(CreateDataTemplateDOType2007(id, (CDC)node));
            }
            return dois.ToArray();
        }

        /// <summary>
        /// Child ids extend the node type id with the DO id, the same way
        /// CreateDataTemplateDOType2007 forms the DOType id, so nested types registered from here
        /// line up with the SDO and DA references inside that DOType.
        /// </summary>
        private tDOI CreateDOI2007(string id, ModelNode node)
        {
            return new tDOI
            {
                name = node.Name,
                Items = CreateSubDOI2007(id + "." + GetNodeId(node), node)
            };
        }

        /// <summary>
        /// Same as CreateDOI2007 but for a nested data object or structured attribute, producing an
        /// SDI.
        /// </summary>
        private tSDI CreateSDI2007(string id, ModelNode node)
        {
            return new tSDI
            {
                name = node.Name,
                Items = CreateSubDOI2007(id + "." + GetNodeId(node), node)
            };
        }

        /// <summary>
        /// Enumerated values are written by short description, the text of their EnumVal. A few
        /// name plate fields are fixed by the exporter instead of coming from the model.
        /// </summary>
        private string GetValueDA(Iec61850DataAttribute da)
        {
            if (da is DA_ENUMERATED)
            {
                return da.EnumValue?.ShortDescription;
            }

            // Enumerated attributes have already returned above, so these fixed name-plate values
            // apply only to non-enumerated attributes. For example, "swRev" under "NamPlt" takes
            // the firmware version instead of the model value.
            if (da.ParentNode.Name == "NamPlt")
            {
                switch (da.Name)
                {
                    case "vendor":
                        return "Bramenia";
                    case "swRev":
                        return _cfg.deviceInformation.firmwareVersion.ShortFormat;
                    case "d":
                        return $"ENCM LN";
                    case "configRev":
                        return $"1.0";
                    case "ldNs":
                        return $"IEC 61850-7-4:2007";
                    default:
                        break;
                }
            }

            if (da.ParentNode.Name == "PhyNam")
            {
                switch (da.Name)
                {
                    case "vendor":
                        return "Bramenia";
                    default:
                        break;
                }
            }

            return da.ValueString;
        }

        /// <summary>
        /// Walks the enabled children of a DO or structure. A data attribute becomes a DAI when
        /// IsShowDAI accepts it. Any other child has its template registered (DOType for a CDC,
        /// DAType otherwise) and is recursed into as an SDI, which is kept only if it contains
        /// something to show.
        /// </summary>
        private tUnNaming[] CreateSubDOI2007(string id, ModelNode node)
        {
            List<tUnNaming> dais = new List<tUnNaming>();

            var nodes = node.Nodes.Where(x => x.Enable).ToList();
            foreach (ModelNode n in nodes)
            {
                if (n is Iec61850DataAttribute)
                {
                    if (IsShowDAI((Iec61850DataAttribute)n))
                    {
                        dais.Add(DAI2007(n.Name, GetValueDA((Iec61850DataAttribute)n)));
                    }
                    // A data attribute is a leaf here: it is never recursed into or given its own
                    // template, even when it is not shown.
                    continue;
                }

                if (n is CDC)
                {
                    _tDOType.Add(CreateDataTemplateDOType2007(id, (CDC)n));
                }
                else
                {
                    // Non-CDC, non-attribute children are structured attributes; registering their
                    // DAType here matches the struct BDA or DA that refers to them by the same id.
                    _tDAType.Add(CreateDataTemplateDAType2007(id, n));
                }

                // The recursion is done before the filter check so that deeper templates are
                // registered even if this SDI is discarded.
                tSDI i = CreateSDI2007(id, n);
                if (IsHasShowDAI(n))
                {
                    dais.Add(i);
                }
            }

            return dais.ToArray();
        }

        /// <summary>
        /// A value is written only for configuration, description and extended attributes, and only
        /// when GetValueDA yields a non-empty string; an enum without a current value gives null
        /// and is skipped.
        /// </summary>
        private bool IsShowDAI(Iec61850DataAttribute da)
        {
            return (da.TypeFC == TypeFunctionalConstrain.CF || 
                da.TypeFC == TypeFunctionalConstrain.DC || 
                da.TypeFC == TypeFunctionalConstrain.EX) && !string.IsNullOrEmpty(GetValueDA(da));
        }
        /// <summary>
        /// Returns true as soon as the node itself or any enabled descendant carries FC CF, DC or
        /// EX. Because the recursive call checks the FC alone, such a descendant counts even when
        /// it has no value to write.
        /// </summary>
        private bool IsHasShowDAI(ModelNode node)
        {
            if (
                node.TypeFC == TypeFunctionalConstrain.CF ||
                node.TypeFC == TypeFunctionalConstrain.DC ||
                node.TypeFC == TypeFunctionalConstrain.EX)
            {
                return true;
            }

            // Depth-first search that stops at the first match.
            var nodes = node.Nodes.Where(x => x.Enable).ToList();
            foreach(ModelNode n in nodes)
            {
                if (n is Iec61850DataAttribute && IsShowDAI((Iec61850DataAttribute)n))
                {
                    return true;
                }

                if(IsHasShowDAI(n))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Data sets are matched to a node with == on both the device and the node. Each member is
        /// converted by FCDA2007, which throws if its templates cannot be found.
        /// </summary>
        private tDataSet[] GetDatasets2007(LogicalDevice ld, LogicalNode ln)
        {
            return _cfg.Iec61850Model.DataSets.ListDataSets.Where(ds => ds.Ld == ld && ds.Ln == ln).Select(ds =>
            new tDataSet
            {
                name = ds.Name,
                Items = ds.Nodes.Select(FCDA2007).ToArray()
            }).ToArray();
        }

        /// <summary>
        /// One GSE address block per GOOSE publisher across all devices; ldInst is null for a
        /// publisher without a device.
        /// </summary>
        private tGSE[] GetGse2007()
        {
            // The MAC keeps its first four octets fixed and writes the last two as two-digit hex,
            // so octets 0x00 and 0x0A give "…-00-0A". APPID is four hex digits (1 → "0001") and
            // VLAN-ID three (5 → "005"). MinTime comes from TimingSlot1 and MaxTime from
            // TimingSlot0, both in milliseconds because the unit is seconds with the milli
            // multiplier.
            return _cfg.Iec61850Model.GoosePublishers.ListGoosePublishers.Select(gp =>
                new tGSE
                {
                    ldInst = gp.Ld?.Name,
                    cbName = gp.Name,
                    Address = new tP[]
                    {
                        new tP_MACAddress { type = "MAC-Address", Value = String.Format($"01-0C-CD-01-{gp.DstAddress.Octet5:X2}-{gp.DstAddress.Octet6:X2}") },
                        new tP_APPID { type = "APPID", Value = gp.DstAddress.APPID.ToString("X4") },
                        new tP_VLANID { type = "VLAN-ID", Value = gp.DstAddress.VLAN.VID.ToString("X3") },
                        new tP_VLANPRIORITY { type = "VLAN-PRIORITY", Value = gp.DstAddress.VLAN.User_priority.ToString() }
                    },
                    MinTime = new tDurationInMilliSec
                    {
                        unit = "s",
                        multiplier = tUnitMultiplierEnum.m,
                        multiplierSpecified = true,
                        Value = _cfg.Iec61850Model.GoosePublishers.TimingSlot1
                    },
                    MaxTime = new tDurationInMilliSec
                    {
                        unit = "s",
                        multiplier = tUnitMultiplierEnum.m,
                        multiplierSpecified = true,
                        Value = _cfg.Iec61850Model.GoosePublishers.TimingSlot0
                    }
                }
            ).ToArray();
        }

        /// <summary>
        /// Publishers are filtered by device only, and the result is attached to LN0 by
        /// CreateLN02007. The configured GoID is preferred, and GoIDCurrent is used when GoID is
        /// null or empty.
        /// </summary>
        private tGSEControl[] GetGseControl2007(LogicalDevice ld)
        {
            return _cfg.Iec61850Model.GoosePublishers.ListGoosePublishers.Where(gp => gp.Ld == ld).Select(gp =>
                new tGSEControl
                {
                    name = gp.Name,
                    appID = !string.IsNullOrEmpty(gp.GoID) ? gp.GoID : gp.GoIDCurrent,
                    datSet = gp.DataSet?.Name,
                    confRev = gp.ConfRev,
                    confRevSpecified = true,
                    type = tGSEControlTypeEnum.GOOSE
                }
            ).ToArray();
        }

        /// <summary>
        /// The configured RptID is preferred, with RptIDCurrent as fallback. bufTime is 1000 when
        /// the corporate profile feature is available and 0 otherwise. For unbuffered reports
        /// bufOvfl and entryID are forced to false whatever the options say, and each control block
        /// allows one enabled client.
        /// </summary>
        private tReportControl[] GetReports2007(LogicalDevice ld, LogicalNode ln)
        {
            return _cfg.Iec61850Model.Reports.ListReports.Where(r => r.Ld == ld && r.Ln == ln).Select(r =>
                new tReportControl
                {
                    name = r.Name,
                    datSet = r.DataSet?.Name,
                    rptID = !string.IsNullOrEmpty(r.RptID) ? r.RptID : r.RptIDCurrent,
                    intgPd = r.IntgPd,
                    confRev = r.ConfRev,
                    buffered = r.IsBuffered,
                    bufTime =  (uint) (Encm3V5Features.Iec61850_CorporateProfile_IsAvailable(_cfg) ?  1_000 : 0),

                    OptFields = new tReportControlOptFields
                    {
                        seqNum = r.OptFlds.sequence_number,
                        timeStamp = r.OptFlds.report_time_stamp,
                        dataSet = r.OptFlds.data_set_name,
                        reasonCode = r.OptFlds.reason_for_inclusion,
                        dataRef = r.OptFlds.data_reference,
                        bufOvfl = r.IsBuffered ? r.OptFlds.buffer_overflow : false,
                        entryID = r.IsBuffered ? r.OptFlds.entryID : false,
                        configRef = r.OptFlds.conf_revision
                    },

                    RptEnabled = new tRptEnabled
                    {
                        max = 1
                    },

                    TrgOps = new tTrgOps
                    {
                        dchg = r.TrgOps.data_change,
                        qchg = r.TrgOps.quality_change,
                        dupd = r.TrgOps.data_update,
                        period = r.TrgOps.integrity,
                        gi = r.TrgOps.general_interrogation
                    }
                }
            ).ToArray();
        }

        /// <summary>
        /// Wraps a single string value into a DAI with one Val element.
        /// </summary>
        private tDAI DAI2007(string name, string value)
        {
            tDAI da = new tDAI();
            da.name = name;
            da.Val = new tVal[]
            {
                new tVal
                {
                    Value = value
                }
            };

            return da;
        }

        /// <summary>
        /// Turns a data set member reference into an FCDA. The name is split on '$' into LN, FC, DO
        /// and then attribute path words, while the device id is the part of FullName before the
        /// first '/'. For example "Q0XCBR1$ST$Pos$stVal" gives lnId "Q0XCBR1", fc "ST" and doId
        /// "Pos".
        /// </summary>
        private tFCDA FCDA2007(DataSetParameter fcda)
        {
            string ldId = fcda.FullName.Split('/')[0];
            string[] words = fcda.Name.Split('$');
            string lnId = words[0];
            string fc = words[1];
            string doId = words[2];
            int daNameIndex = 3;
            string daName = null;
            // Matches the type id format of CreateLN2007 when the device part equals the device
            // name used there.
            string lnTypeId = $"{ldId}.{lnId}";

            // The first "(n)" in the name becomes the array index; with no such group, TryParse
            // fails and ixSpecified stays false.
            bool hasIndex = uint.TryParse(Regex.Match(fcda.Name, @"\((\d+)\)").Groups[1].Value, out uint index);
            // Finds the node template by id, choosing one whose class occurs in lnId, and reads
            // the template type of the named DO. A missing node template or DO throws
            // InvalidOperationException with the id in the message.
            string doType = (_tLNodeType.Where(x => x.id == lnTypeId).FirstOrDefault(x => lnId.Contains(x.lnClass))
                ?? throw new System.InvalidOperationException($"LNodeType for {lnTypeId} not found in data templates")).DO.FirstOrDefault(x => x.name == doId)?.type
                ?? throw new System.InvalidOperationException($"DO {doId} not found in data templates {lnTypeId}");
            string doType_id = doType;
            daNameIndex = 3;
            // Walks down the DOType chain until a word names a data attribute. Each word that
            // names an SDO instead moves to that SDO's type; if its count is not "0", the
            // following word is skipped as an array index. With words [MMXU1, MX, A, phsA, cVal,
            // mag, f], "phsA" is an SDO and "cVal" a DA, so the loop stops at index 4.
            while (daNameIndex < words.Length)
            {
                tDOType doITypeNode = _tDOType.FirstOrDefault(x => x.id == doType_id) 
                    ?? throw new System.InvalidOperationException($"DOType {doType_id} not found in data templates");

                // Reaching a data attribute ends the DO part of the path; everything from this
                // word on belongs to the DA name.
                var da = doITypeNode.Items.OfType<tAbstractDataAttribute>().FirstOrDefault(x => x.name == words[daNameIndex]);
                if (da != null)
                {
                    break;
                }

                // A word that is neither a DA nor an SDO of the current type throws, so an
                // unmatched path never yields a partial FCDA.
                var sdo = doITypeNode.Items.OfType<tSDO>().FirstOrDefault(x => x.name == words[daNameIndex])
                    ?? throw new System.InvalidOperationException($"SDO {words[daNameIndex]} not found in data templates DO {doITypeNode.id}");
                doType_id = sdo.type;
                if(sdo.count!="0")
                {
                    daNameIndex++;
                }
                daNameIndex++;
            }
            // When SDOs were crossed, the DO name takes in those words, and an index word joins
            // without a dot. In the example above doId becomes "A.phsA", and "Arr.(2)" would
            // become "Arr(2)".
            if(daNameIndex>3)   //override
            {
                doId = string.Join(".", words, 2, daNameIndex - 2).Replace(".(", "(");
            }
            // The remaining words form the DA name, so the example gives "cVal.mag.f". When no
            // words remain, daName stays null and the FCDA refers to the whole DO.
            if(words.Length> daNameIndex)
            {
                daName = string.Join(".", words, daNameIndex, Math.Max(1, words.Length - daNameIndex));
            }

            // The regex splits lnId into prefix, a four-letter class or LLN0, and trailing digits:
            // "Q0XCBR1" gives prefix "Q0", class "XCBR" and instance "1", and "LLN0" gives an
            // empty prefix and no instance. The FC text must name a tFCEnum member, or Enum.Parse
            // throws.
            return new tFCDA
            {
                ldInst = fcda.Node.GetLd().Name,
                prefix = Regex.Replace(lnId, @"(\w*)(LLN0$|[A-Z]{4})(\d*)", "$1"),
                lnClass = Regex.Replace(lnId, @"(\w*)(LLN0$|[A-Z]{4})(\d*)", "$2"),
                lnInst = lnId == "LLN0" ? null : Regex.Match(lnId, @"\d*$").Value,
                doName = doId,
                daName = daName,
                fc = (tFCEnum)Enum.Parse(typeof(tFCEnum), fc),
                ix = index,
                ixSpecified = hasIndex,
            };
        }

        /// <summary>
        /// Id form of GetNodeName, turning a null name into an empty string.
        /// </summary>
        private string GetNodeId(ModelNode node)
        {
            return GetNodeName(node) ?? "";
        }

        /// <summary>
        /// Disambiguates siblings that share a name: a lone "Ind" stays "Ind", while three siblings
        /// named "Ind" become "Ind1", "Ind2" and "Ind3" by their 1-based position. The node must
        /// have a parent.
        /// </summary>
        private string GetNodeName(ModelNode node)
        {
            int quantity = node.ParentNode.Nodes.Where(x => x.Name == node.Name).ToList().Count;
            int index = node.ParentNode.Nodes.Where(x => x.Name == node.Name).ToList().IndexOf(node);

            if (quantity <= 1)
            {
                return node.Name;
            }

            return $"{node.Name}{(index + 1)}";
        }

        /// <summary>
        /// Maps the model FC to the schema FC; EX and any value not listed are written as EX.
        /// </summary>
        private tFCEnum GetNodeFC(ModelNode node)
        {
            switch (node.TypeFC)
            {
                case TypeFunctionalConstrain.ST:
                    return tFCEnum.ST;
                case TypeFunctionalConstrain.MX:
                    return tFCEnum.MX;
                case TypeFunctionalConstrain.CO:
                    return tFCEnum.CO;
                case TypeFunctionalConstrain.SP:
                    return tFCEnum.SP;
                case TypeFunctionalConstrain.SV:
                    return tFCEnum.SV;
                case TypeFunctionalConstrain.CF:
                    return tFCEnum.CF;
                case TypeFunctionalConstrain.DC:
                    return tFCEnum.DC;
                case TypeFunctionalConstrain.SG:
                    return tFCEnum.SG;
                case TypeFunctionalConstrain.SE:
                    return tFCEnum.SE;
                case TypeFunctionalConstrain.SR:
                    return tFCEnum.SR;
                case TypeFunctionalConstrain.OR:
                    return tFCEnum.OR;
                case TypeFunctionalConstrain.BL:
                    return tFCEnum.BL;
                default:
                    return tFCEnum.EX;
            }
        }

        /// <summary>
        /// SP, DC, SG and BL attributes are declared read-only in the template; all others are
        /// settable.
        /// </summary>
        private tValKindEnum GetNodeValKind(ModelNode node)
        {
            switch (node.TypeFC)
            {
                case TypeFunctionalConstrain.SP:
                case TypeFunctionalConstrain.DC:
                case TypeFunctionalConstrain.SG:
                case TypeFunctionalConstrain.BL:
                    return tValKindEnum.RO;
                default:
                    return tValKindEnum.Set;
            }
        }

        /// <summary>
        /// Copies the four lists as they are at the moment of the call, leaving out null entries;
        /// types added later do not appear.
        /// </summary>
        private tDataTypeTemplates DataTypeTemplates2007()
        {
            return new tDataTypeTemplates
            {
                LNodeType = _tLNodeType.Where(x => x != null).ToArray(),
                DOType = _tDOType.Where(x => x != null).ToArray(),
                DAType = _tDAType.Where(x => x != null).ToArray(),
                EnumType = _tEnumType.Where(x => x != null).ToArray(),
            };
        }

        /// <summary>
        /// Registers the node's LNodeType; its DO types are registered separately by
        /// CreateDOIs2007.
        /// </summary>
        private tLNodeType CreateDataTemplateLN2007(string id, LogicalDevice ld, LogicalNode ln)
        {
            return new tLNodeType
            {
                id = id,
                lnClass = ln.LnType.ToString(),
                DO = CreateDataTemplateDOs2007(id, ln),
            };
        }

        /// <summary>
        /// Lists each enabled child as a DO whose type id is the node type id plus the child id,
        /// the same id CreateDataTemplateDOType2007 gives to that child's DOType.
        /// </summary>
        private tDO[] CreateDataTemplateDOs2007(string id, LogicalNode ln)
        {
            List<tDO> dos = new List<tDO>();

            var nodes = ln.Nodes.Where(x => x.Enable).ToList();
            foreach (ModelNode n in nodes)
            {
                dos.Add(CreateDataTemplateDO2007(id, n));
            }

            return dos.ToArray();
        }

        /// <summary>
        /// The DO name uses GetNodeName, so same-named siblings appear as "Ind1", "Ind2", and so
        /// on.
        /// </summary>
        private tDO CreateDataTemplateDO2007(string id, ModelNode node)
        {
            return new tDO
            {
                type = id + "." + GetNodeId(node),
                name = GetNodeName(node)
            };
        }

        /// <summary>
        /// The DOType id is parent id plus node id, and its items are built under that id so nested
        /// references extend it.
        /// </summary>
        private tDOType CreateDataTemplateDOType2007(string id, CDC node)
        {
            string doTypeId = id + "." + GetNodeId(node);

            return new tDOType
            {
                id = doTypeId,
                cdc = node.cdc,
                Items = CreateDataTemplateDOTypeItems2007(doTypeId, node)
            };
        }

        /// <summary>
        /// Lists the DO's enabled children as SDOs or DAs. It also records the value of any
        /// ctlModel child so that control structures can be added afterwards.
        /// </summary>
        private tUnNaming[] CreateDataTemplateDOTypeItems2007(string id, ModelNode node)
        {
            List<tUnNaming> items = new List<tUnNaming>();
            var nodes = node.Nodes.Where(x => x.Enable).ToList();
            bool addCO = false;
            // Starts as status_only, so a DO without a ctlModel child, or whose ctlModel is
            // status-only, gets no control items.
            DA_CtlModels_Value_Enum _ctlModel = DA_CtlModels_Value_Enum.status_only;

            foreach (ModelNode n in nodes)
            {
                if (n.Name == "ctlModel")
                {
                    addCO = true;
                    // The enum value's SeqIndex is cast straight to DA_CtlModels_Value_Enum, so
                    // the model's enum order must match that enum.
                    _ctlModel = (DA_CtlModels_Value_Enum)((DA_ENUMERATED)n).EnumValue.SeqIndex;
                }
                items.Add(CreateDataTemplateDOTypeItem2007(id, n));
            }

            var stVal = nodes.Where(x => x.Name == "stVal").FirstOrDefault();
            if (addCO && stVal != null)
            {
                // The ctlVal builders are typed after stVal, so a DO without an enabled stVal gets
                // no control structures.
                items.AddRange(CreateDataTemplateDA_CO_Item2007(id, _ctlModel, stVal));
            }

            return items.ToArray();
        }

        /// <summary>
        /// Chooses the template item by node kind. A CDC becomes an SDO, a data object becomes a
        /// struct DA pointing to a DAType, and an enumerated attribute becomes a DA pointing to an
        /// EnumType. Any other attribute becomes a plain DA with no type reference.
        /// </summary>
        private tUnNaming CreateDataTemplateDOTypeItem2007(string id, ModelNode node)
        {
            string nodeId = id + "." + GetNodeId(node);

            if (node is CDC)
            {
                return new tSDO()
                {
                    type = nodeId,
                    name = node.Name
                };
            }
            
            // Struct DAs are always settable here, unlike leaf attributes, which take valKind from
            // GetNodeValKind.
            if (node is Iec61850DataObject)
            {
                return new tDA()
                {
                    fc = GetNodeFC(node),
                    bType = tBasicTypeEnum.Struct,
                    valKind = tValKindEnum.Set,
                    type = nodeId,
                    name = node.Name,
                    dchg = node.dchg,
                    qchg = node.qchg
                };
            }

            if (node is DA_ENUMERATED)
            {
                // Each enumerated attribute registers its own EnumType under its full path id, so
                // the same enum used in two places gets two templates.
                _tEnumType.Add(CreateDataTemplateEnumType2007(nodeId, (DA_ENUMERATED)node));

                return new tDA()
                {
                    fc = GetNodeFC(node),
                    bType = ((Iec61850DataAttribute)node).bType,
                    valKind = GetNodeValKind(node),
                    type = nodeId,
                    name = node.Name,
                    dchg = node.dchg,
                    qchg = node.qchg,
                };
            }

            return new tDA()
            {
                fc = GetNodeFC(node),
                bType = ((Iec61850DataAttribute)node).bType,
                valKind = GetNodeValKind(node),
                name = node.Name,
                dchg = node.dchg,
                qchg = node.qchg
            };
        }

        //Control
        private tUnNaming[] CreateDataTemplateDA_CO_Item2007(string id, DA_CtlModels_Value_Enum ctlModel, ModelNode stVal)
        {
            // Adds the control structures for a control model. Direct models get Oper only. SBO
            // with normal security gets SBO, Oper and Cancel, and SBO with enhanced security gets
            // SBOw, Oper and Cancel. Any other model adds nothing.
            List<tUnNaming> items = new List<tUnNaming>();

            if (ctlModel == DA_CtlModels_Value_Enum.direct_with_normal_security || ctlModel == DA_CtlModels_Value_Enum.direct_with_enhanced_security)
            {
                items.Add(CreateDataTemplateDA_CO_Oper_2007(id, stVal));
            }
            else if (ctlModel == DA_CtlModels_Value_Enum.sbo_with_normal_security)
            {
                items.Add(CreateDataTemplateDA_CO_SBO_2007(id, stVal));
                items.Add(CreateDataTemplateDA_CO_Oper_2007(id, stVal));
                items.Add(CreateDataTemplateDA_CO_Cancel_2007(id, stVal));
            }
            else if (ctlModel == DA_CtlModels_Value_Enum.sbo_with_enhanced_security)
            {
                items.Add(CreateDataTemplateDA_CO_SBOw_2007(id, stVal));
                items.Add(CreateDataTemplateDA_CO_Oper_2007(id, stVal));
                items.Add(CreateDataTemplateDA_CO_Cancel_2007(id, stVal));
            }

            return items.ToArray();
        }

        /// <summary>
        /// SBO is a plain object reference, so no DAType is registered for it; the parameters are
        /// unused.
        /// </summary>
        private tDA CreateDataTemplateDA_CO_SBO_2007(string id, ModelNode stVal)
        {
            return new tDA
            {
                fc = tFCEnum.CO,
                bType = tBasicTypeEnum.ObjRef,
                name = "SBO",
                ProtNs = new[]
                {
                    new tProtNs
                    {
                        type = "8-MMS",
                        Value = "IEC 61850-8-1:2003"
                    }
                }
            };
        }

        /// <summary>
        /// Registers a DAType named after the DO with ".SBOw" and returns the struct DA that refers
        /// to it. Its members are ctlVal, origin, ctlNum, T, Test and Check.
        /// </summary>
        private tDA CreateDataTemplateDA_CO_SBOw_2007(string id, ModelNode stVal)
        {
            string da_type = id + ".SBOw";
            _tDAType.Add(new tDAType
            {
                id = da_type,
                ProtNs = new[]
                {
                    new tProtNs
                    {
                        type = "8-MMS",
                        Value = "IEC 61850-8-1:2003"
                    }
                },
                BDA = new tBDA[]
                {
                    CreateDataTemplateDA_CO_ctlVal_2007(id, stVal),
                    CreateDataTemplateDA_CO_Originator_2007(id),
                    CreateDataTemplateDA_CO_ctlNum_2007(),
                    CreateDataTemplateDA_CO_T_2007(),
                    CreateDataTemplateDA_CO_Test_2007(),
                    CreateDataTemplateDA_CO_Check_2007()
                }
            });

            return new tDA
            {
                fc = tFCEnum.CO,
                bType = tBasicTypeEnum.Struct,
                type = da_type,
                name = "SBOw"
            };
        }

        /// <summary>
        /// Same layout as SBOw under the id suffix ".Oper", and used by every control model that
        /// adds structures.
        /// </summary>
        private tDA CreateDataTemplateDA_CO_Oper_2007(string id, ModelNode stVal)
        {
            string da_type = id + ".Oper";
            _tDAType.Add(new tDAType
            {
                id = da_type,
                ProtNs = new[]
                {
                    new tProtNs
                    {
                        type = "8-MMS",
                        Value = "IEC 61850-8-1:2003"
                    }
                },
                BDA = new tBDA[]
                {
                    CreateDataTemplateDA_CO_ctlVal_2007(id,stVal),
                    CreateDataTemplateDA_CO_Originator_2007(id),
                    CreateDataTemplateDA_CO_ctlNum_2007(),
                    CreateDataTemplateDA_CO_T_2007(),
                    CreateDataTemplateDA_CO_Test_2007(),
                    CreateDataTemplateDA_CO_Check_2007()
                }
            });

            return new tDA
            {
                fc = tFCEnum.CO,
                bType = tBasicTypeEnum.Struct,
                type = da_type,
                name = "Oper"
            };
        }

        /// <summary>
        /// Same as Oper but without the Check member.
        /// </summary>
        private tDA CreateDataTemplateDA_CO_Cancel_2007(string id, ModelNode stVal)
        {
            string da_type = id + ".Cancel";
            _tDAType.Add(new tDAType
            {
                id = da_type,
                ProtNs = new[]
                {
                    new tProtNs
                    {
                        type = "8-MMS",
                        Value = "IEC 61850-8-1:2003"
                    }
                },
                BDA = new tBDA[]
                {
                    CreateDataTemplateDA_CO_ctlVal_2007(id, stVal),
                    CreateDataTemplateDA_CO_Originator_2007(id),
                    CreateDataTemplateDA_CO_ctlNum_2007(),
                    CreateDataTemplateDA_CO_T_2007(),
                    CreateDataTemplateDA_CO_Test_2007(),
                }
            });

            return new tDA
            {
                fc = tFCEnum.CO,
                bType = tBasicTypeEnum.Struct,
                type = da_type,
                name = "Cancel"
            };
        }

        /// <summary>
        /// ctlVal takes its type from stVal: the stVal id with "stVal" replaced by "ctlVal" names
        /// its struct or enum template, and a Dbpos stVal gives a BOOLEAN ctlVal.
        /// </summary>
        private tBDA CreateDataTemplateDA_CO_ctlVal_2007(string id, ModelNode node)
        {
            string node_id = id + "." + GetNodeId(node);
            node_id = node_id.Replace("stVal", "ctlVal");
            if (node is Iec61850DataObject)
            {
                return new tBDA
                {
                    bType = tBasicTypeEnum.Struct,
                    type = node_id,
                    name = "ctlVal"
                };
            }
            else if (node is DA_ENUMERATED)
            {
                // Oper, SBOw and Cancel each call this builder, so the enum is registered only on
                // the first call for a given id.
                if (_tEnumType.Where(x => x.id == node_id).ToList().Count == 0)
                {
                    _tEnumType.Add(CreateDataTemplateEnumType2007(node_id, (DA_ENUMERATED)node));
                }

                return new tBDA
                {
                    bType = ((Iec61850DataAttribute)node).bType,
                    type = node_id,
                    name = "ctlVal"
                };
            }
            return new tBDA
            {
                bType = ((Iec61850DataAttribute)node).bType == tBasicTypeEnum.Dbpos ? tBasicTypeEnum.BOOLEAN : ((Iec61850DataAttribute)node).bType,
                name = "ctlVal",
            };
        }

        /// <summary>
        /// The origin struct is registered once per DO id, however many control structures refer to
        /// it.
        /// </summary>
        private tBDA CreateDataTemplateDA_CO_Originator_2007(string id)
        {
            string _id = id + ".Originator";
            if (_tDAType.Where(x => x.id == _id).ToList().Count == 0)
            {
                _tDAType.Add(CreateDataTemplateDA_CO_Originator_Struct_2007(_id));
            }

            return new tBDA
            {
                bType = tBasicTypeEnum.Struct,
                type = _id,
                name = "origin",
            };
        }

        /// <summary>
        /// Builds the two-member origin struct. The shared category enum is registered only once
        /// for the whole document, with ords 0 to 8 in listed order.
        /// </summary>
        private tDAType CreateDataTemplateDA_CO_Originator_Struct_2007(string id)
        {
            //Enum create Origin_kind
            if (_tEnumType.Where(x => x.id == "OriginatorCategoryKind").ToList().Count == 0)
            {
                _tEnumType.Add(new tEnumType
                {
                    id = "OriginatorCategoryKind",
                    EnumVal = Enum2007(0, new[] {
                        "not-supported",
                        "bay-control",
                        "station-control",
                        "remote-control",
                        "automatic-bay",
                        "automatic-station",
                        "automatic-remote",
                        "maintenance",
                        "process"
                    })
                });
            }

            return new tDAType
            {
                id = id,
                BDA = new tBDA[]
                {
                        new tBDA
                        {
                            bType = tBasicTypeEnum.Enum,
                            type = "OriginatorCategoryKind",
                            name = "orCat"
                        },
                        new tBDA
                        {
                            bType = tBasicTypeEnum.Octet64,
                            name = "orIdent"
                        },
                }
            };
        }

        private tBDA CreateDataTemplateDA_CO_ctlNum_2007()
        {
            return new tBDA
            {
                bType = tBasicTypeEnum.Int8U,
                name = "ctlNum",
            };
        }

        private tBDA CreateDataTemplateDA_CO_T_2007()
        {
            return new tBDA
            {
                bType = tBasicTypeEnum.Timestamp,
                name = "T"
            };
        }

        private tBDA CreateDataTemplateDA_CO_Test_2007()
        {
            return new tBDA
            {
                bType = tBasicTypeEnum.BOOLEAN,
                name = "Test"
            };
        }

        private tBDA CreateDataTemplateDA_CO_Check_2007()
        {
            return new tBDA
            {
                bType = tBasicTypeEnum.Check,
                name = "Check",
            };
        }

        /// <summary>
        /// Registers a structured attribute's DAType under parent id plus node id. Its members
        /// reference nested types by extending that id further.
        /// </summary>
        private tDAType CreateDataTemplateDAType2007(string id, ModelNode node)
        {
            string da_type_id = id + "." + GetNodeId(node);
            return new tDAType
            {
                id = da_type_id,
                BDA = CreateDataTemplateDATypeItems2007(da_type_id, node)
            };

        }

        private tBDA[] CreateDataTemplateDATypeItems2007(string id, ModelNode node)
        {
            List<tBDA> items = new List<tBDA>();
            var nodes = node.Nodes.Where(x => x.Enable).ToList();
            foreach (ModelNode n in nodes)
            {
                items.Add(CreateDataTemplateDATypeItem2007(id, n));
            }

            return items.ToArray();
        }

        /// <summary>
        /// Struct and enumerated members point at templates under their own path id; the struct's
        /// DAType is registered when CreateSubDOI2007 recurses into it, while the enum is
        /// registered right here.
        /// </summary>
        private tBDA CreateDataTemplateDATypeItem2007(string id, ModelNode node)
        {
            string node_id = id + "." + GetNodeId(node);

            if (node is Iec61850DataObject)
            {
                return new tBDA()
                {
                    bType = tBasicTypeEnum.Struct,
                    type = node_id,
                    name = node.Name
                };
            }
            else if (node is DA_ENUMERATED)
            {
                _tEnumType.Add(CreateDataTemplateEnumType2007(node_id, (DA_ENUMERATED)node));

                return new tBDA()
                {
                    bType = ((Iec61850DataAttribute)node).bType,
                    type = node_id,
                    name = node.Name
                };
            }
            return new tBDA()
            {
                bType = ((Iec61850DataAttribute)node).bType,
                name = node.Name
            };
        }

        /// <summary>
        /// The enum template id is the attribute's path id.
        /// </summary>
        private tEnumType CreateDataTemplateEnumType2007(string id, DA_ENUMERATED node)
        {
            return new tEnumType
            {
                id = id,
                EnumVal = CreateDataTemplateEnumTypeVal2007(node),
            };
        }

        private tEnumVal[] CreateDataTemplateEnumTypeVal2007(DA_ENUMERATED node)
        {
            List<tEnumVal> enumVal = new List<tEnumVal>();
            var list = node?.ListValues;
            // Each descriptor becomes one EnumVal, with its Index as ord and its short description
            // as text, in list order.
            foreach (EnumDescriptor d in list)
            {
                enumVal.Add(new tEnumVal
                {
                    ord = d.Index,
                    Value = d.ShortDescription
                });
            }

            return enumVal.ToArray();
        }

        /// <summary>
        /// Numbers the strings consecutively from offset: offset 0 with three strings gives ords 0,
        /// 1 and 2.
        /// </summary>
        private static tEnumVal[] Enum2007(int offset, string[] ss)
        {
            return ss.Select((val, i) => new tEnumVal
            {
                ord = offset + i,
                Value = val
            }).ToArray();
        }
    }
}
