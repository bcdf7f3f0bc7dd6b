/*
 * Builds an IEC 61850 SCL document of the 2007 edition, revision B, from the device configuration
 * view model and writes it out as XML; importing throws and validation always passes. ToScl2007
 * assembles the header, the communication section, the IED services and the logical device tree.
 * While it turns logical nodes, data objects and attributes into instance elements, the same walk
 * appends their type templates to four shared lists. Those lists are then copied into
 * DataTypeTemplates. Data sets are attached only after the whole tree exists, because each FCDA is
 * resolved by looking its names up in the collected templates. Type ids are dotted paths such as
 * LD0.GGIO1.Ind.stVal, so instance and template elements built from the same node carry the same
 * id.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Controls;
using System.Xml.Serialization;
using Es.Devices.Common.Protocols.Iec61850.Scl2007;
using PeldeZa.Devices.Encs.Encs3mEX.Model;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850
{
    /// <summary>
    /// Exporter for the 2007 SCL edition built on DeviceScl, which supplies _cfg and _toolID. The
    /// four template lists are filled as a side effect of building the IED section, then read to
    /// produce the data type templates and to resolve FCDAs.
    /// </summary>
    class DeviceScl2007:DeviceScl
    {
        /// <summary>
        /// LNodeType templates, one appended for each logical node built, with id
        /// device.prefix+class, plus the instance number for non-LLN0 nodes; FCDA2007 finds LN
        /// types here by that id.
        /// </summary>
        private List<tLNodeType> _tLNodeType;
        /// <summary>
        /// DOType templates keyed by dotted id, appended for each enabled data object and each
        /// nested CDC in model order; FCDA2007 searches them when walking SDO chains.
        /// </summary>
        private List<tDOType> _tDOType;
        /// <summary>
        /// DAType templates for nested structures and for the Oper, SBOw, Cancel and origin control
        /// structures; origin entries are only added when their id is not yet present.
        /// </summary>
        private List<tDAType> _tDAType;
        /// <summary>
        /// EnumType templates; entries for ctlVal and OriginatorCategoryKind are only added when
        /// their id is absent, while other enumerations are appended once per attribute.
        /// </summary>
        private List<tEnumType> _tEnumType;
        /// <summary>
        /// MMS-Port value written when no configured channel has a protocol with EnumIndex 5.
        /// </summary>
        private const int DefaultMmsPort = 102;

        /// <summary>
        /// All template lists start empty and are filled only while ToScl2007 builds the IED tree.
        /// </summary>
        public DeviceScl2007(Encs3mEXViewModel cfg, string toolID) : base(cfg, toolID)
        {
            _tLNodeType=new List<tLNodeType>();
            _tDOType=new List<tDOType>();
            _tDAType=new List<tDAType>();
            _tEnumType=new List<tEnumType>();
        }

        /// <summary>
        /// Reading SCL of this edition is not available; every call throws NotSupportedException.
        /// </summary>
        protected override void Import(TextReader reader)
        {
            throw new System.NotSupportedException();
        }

        /// <summary>
        /// No checks are made: the result is always valid and carries no message.
        /// </summary>
        protected override ValidationResult Validate()
        {
            return new ValidationResult(true, null);
        }

        /// <summary>
        /// Serializes the tree built by ToScl2007 into the writer. A null writer is rejected before
        /// any building starts, so the template lists stay untouched in that case.
        /// </summary>
        protected override void Export(TextWriter writer)
        {
            if (writer == null)
            {throw new ArgumentNullException("writer");}

            // XmlSerializer maps the SCL classes to elements and attributes; flags such as
            // maxSpecified and ixSpecified decide whether their optional attribute is written at
            // all.
            XmlSerializer serializer = new XmlSerializer(typeof(SCL));
            serializer.Serialize(writer, ToScl2007());
        }
        /// <summary>
        /// Builds the whole document in one object initializer, whose members are evaluated in
        /// textual order. The IED member runs CreateLDs2007, which fills the template lists, before
        /// DataTypeTemplates copies them. Data sets are filled in afterwards, because resolving an
        /// FCDA needs those templates.
        /// </summary>
        private SCL ToScl2007()
        {
            // Both the document and the IED declare edition 2007 revision B; the header id,
            // version and revision are fixed values, and toolID is the constructor argument.
            SCL scl = new SCL
            {
                version = "2007",
                revision = "B",
                Header = new tHeader
                {
                    id = OEM.Encs3m_EX,
                    version = "2.0.0",
                    revision = "",
                    toolID = _toolID,
                    nameStructure = tHeaderNameStructure.IEDName
                },
                Communication = new tCommunication
                {
                    SubNetwork = new tSubNetwork[]
                    {
                        new tSubNetwork
                        {
                            // One MMS subnetwork with a single connected access point that carries
                            // the IP, OSI selector and port addresses and the GOOSE addresses.
                            type = "8-MMS",
                            name = "NONE",
                            ConnectedAP = new tConnectedAP[]
                            {
                                new tConnectedAP
                                {
                                    // iedName and apName take the same configuration values as the
                                    // IED name and the access point name further down; SCL links
                                    // the connected access point to the IED through these two
                                    // names.
                                    iedName = _cfg.Iec61850Model.Common.IedName,
                                    apName = _cfg.Iec61850Model.Common.ApName,
                                    Address=new tP[]
                                    {
                                        new tP_IP
                                        {
                                            // IP, subnet and gateway come from the first network
                                            // LAN only. Selectors are zero padded: a T selector of
                                            // 1 gives 0001 and a P selector of 1 gives 00000001.
                                            // The MMS port is the port of the first channel whose
                                            // protocol EnumIndex is 5; with no such channel it is
                                            // 102.
                                            type="IP",
                                            Value=_cfg.NetWorkLans.ListNetWorkLans[0].MyIP.IPstring
                                        },
                                        new tP_IPSUBNET
                                        {
                                            type="IP-SUBNET",
                                            Value=_cfg.NetWorkLans.ListNetWorkLans[0].Subnet.IPstring
                                        },
                                        new tP_IPGATEWAY
                                        {
                                            type="IP-GATEWAY",
                                            Value=_cfg.NetWorkLans.ListNetWorkLans[0].Gateway.IPstring
                                        },
                                        new tP_OSITSEL
                                        {
                                            type="OSI-TSEL",
                                            Value=_cfg.Iec61850Model.Mms.T_Selector.ToString("0000")
                                        },
                                        new tP_OSISSEL
                                        {
                                            type="OSI-SSEL",
                                            Value=_cfg.Iec61850Model.Mms.S_Selector.ToString("0000")
                                        },
                                        new tP_OSIPSEL
                                        {
                                            type="OSI-PSEL",
                                            Value=_cfg.Iec61850Model.Mms.P_Selector.ToString("00000000")
                                        },
                                        new tP
                                        {
                                            type="OSI-AP-Title",
                                            Value=_cfg.Iec61850Model.Mms.AP_Title
                                        },
                                        new tP_OSIAEQualifier
                                        {
                                            type="OSI-AE-Qualifier",
                                            Value=_cfg.Iec61850Model.Mms.AE_Qualifer.ToString()
                                        },
                                        new tP_MMSPort
                                        {
                                            type="MMS-Port",
                                            Value=(_cfg.ChannelsSetting.Channels.FirstOrDefault(x=>x.Protocol.EnumIndex==5)?.Port ?? DefaultMmsPort).ToString()
                                        }
                                    },
                                    GSE = GetGse2007()
                                }
                            }
                        }
                    }
                },
                IED = new tIED[]
                         {
                             new tIED
                             {
                                 // Service limits: DynAssociation max counts the channels whose
                                 // protocol SeqIndex is 5, so two such channels give max 2. Data
                                 // set, attribute, report and GOOSE limits come from the settings
                                 // version, and ConfDataSet and DynDataSet share the same pair of
                                 // limits.
                                 name = _cfg.Iec61850Model.Common.IedName,
                                 type = "ENCS-3",
                                 manufacturer = "Bramenia",
                                 configVersion = "1.0",
                                 originalSclVersion = "2007",
                                 originalSclRevision = "B",
                                 Services = new tServices
                                                {
                                                    nameLength = "64",
                                                    DynAssociation = new tServiceWithOptionalMax
                                                                         {max = (uint) _cfg.ChannelsSetting.Channels.Count(x => x.Protocol.SeqIndex == 5), maxSpecified = true},
                                                    GetDirectory = new tServiceYesNo(),
                                                    GetDataObjectDefinition = new tServiceYesNo(),
                                                    DataObjectDirectory = new tServiceYesNo(),
                                                    GetDataSetValue = new tServiceYesNo(),
                                                    DataSetDirectory = new tServiceYesNo(),
                                                    ConfDataSet = new tServiceForConfDataSet
                                                                      { max = (uint) Encs3mEXConstants.IEC61850_MAX_DATASET(_cfg.SettingsVersion), maxAttributes = (uint)Encs3mEXConstants.IEC61850_MAX_DATASET_PARAMETERS(_cfg.SettingsVersion), maxAttributesSpecified = true },
                                                    DynDataSet = new tServiceWithMaxAndMaxAttributes
                                                                     { max = (uint) Encs3mEXConstants.IEC61850_MAX_DATASET(_cfg.SettingsVersion), maxAttributes = (uint)Encs3mEXConstants.IEC61850_MAX_DATASET_PARAMETERS(_cfg.SettingsVersion), maxAttributesSpecified = true },
                                                    ReadWrite = new tServiceYesNo(),
                                                    ConfReportControl = new tServiceConfReportControl { max = (uint) Encs3mEXConstants.IEC61850_MAX_RCB(_cfg.SettingsVersion)},
                                                    GetCBValues = new tServiceYesNo(),
                                                    ReportSettings = new tReportSettings
                                                                         {
                                                                             cbName = tServiceSettingsNoDynEnum.Conf,
                                                                             datSet = tServiceSettingsEnum.Dyn,
                                                                             rptID = tServiceSettingsEnum.Dyn,
                                                                             optFields = tServiceSettingsEnum.Dyn,
                                                                             trgOps = tServiceSettingsEnum.Dyn,
                                                                             intgPd = tServiceSettingsEnum.Dyn,
                                                                             resvTms = false
                                                                         },
                                                    GOOSE = new tGOOSEcapabilities {max = (uint) Encs3mEXConstants.IEC61850_MAX_GoCB
                                                    (_cfg.SettingsVersion)},
                                                    GSESettings = new tGSESettings
                                                                      {
                                                                          cbName = tServiceSettingsNoDynEnum.Conf,
                                                                          datSet = tServiceSettingsEnum.Conf,
                                                                          appID = tServiceSettingsEnum.Conf
                                                                      },
                                                    ConfLNs = new tConfLNs{fixPrefix = false, fixLnInst = true},
                                                    ClientServices = new tClientServices{supportsLdName = true, goose = true, TimeSyncProt = new tTimeSyncProt{sntp = true}}
                                                },
                                 AccessPoint = new[]
                                                  {
                                                      new tAccessPoint
                                                          {
                                                              // Must equal the apName given to the connected
                                                              // access point above.
                                                              name =_cfg.Iec61850Model.Common.ApName,
                                                              Items=new[]
                                                                        {
                                                                            new tServer
                                                                                {
                                                                                    // The server holds one LDevice per configured
                                                                                    // logical device, in ListLogicalDevices order; the
                                                                                    // data set loop below relies on that order.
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

            // Takes the LDevice array of the single server element built above. CreateLDs2007
            // walks ListLogicalDevices in order, so lds[i] belongs to ListLogicalDevices[i].
            tLDevice[] lds = scl.IED[0].AccessPoint[0].Items.OfType<tServer>().Select(x => x.LDevice).ToList()
                .FirstOrDefault();
            for (int i = 0; i < lds.Length; i++)
            {
                LogicalDevice ld = _cfg.Iec61850Model.Model.ListLogicalDevices[i];

                // LLN0 is looked up without the Enable filter, just as in CreateLN02007, so its
                // data sets land on the node that produced LN0.
                LogicalNode lln0 = ld.Nodes.Select(x => (LogicalNode) x).Where(x=>x.LnType==LogicalNodeType.LLN0).ToList().FirstOrDefault();
                // Same filter and order as CreateLNs2007 (enabled and not LLN0), so nodes[j] is
                // the model node behind LN[j]; a different filter here would attach data sets to
                // the wrong LN.
                List<LogicalNode> nodes = ld.Nodes.Select(x => (LogicalNode)x).Where(x => x.LnType!=LogicalNodeType.LLN0 && x.Enable).ToList();

                // Set after construction because FCDA2007 resolves every member through
                // _tLNodeType and _tDOType, which are complete only once the whole IED tree has
                // been built.
                lds[i].LN0.DataSet = GetDatasets2007(ld, lln0);

                for (int j = 0; j < lds[i].LN.Length; j++)
                {
                    lds[i].LN[j].DataSet = GetDatasets2007(ld, nodes[j]);
                }
            }

            return scl;
        }

        /// <summary>
        /// One LDevice per configured logical device, in list order; building each one also appends
        /// its LN, DO, DA and enumeration templates.
        /// </summary>
        private tLDevice[] CreateLDs2007()
        {
            List<tLDevice> devices = new List<tLDevice>();
            foreach (LogicalDevice ld in _cfg.Iec61850Model.Model.ListLogicalDevices)
            {
                devices.Add(CreateLD2007(ld));
            }

            return devices.ToArray();
        }
        private tLDevice CreateLD2007(LogicalDevice ld)
        {
            // inst is the logical device name, the same name that begins every template id beneath
            // this device.
            return new tLDevice{inst = ld.Name, LN0 = CreateLN02007(ld), LN = CreateLNs2007(ld)};
        }

        private LN0 CreateLN02007(LogicalDevice ld)
        {
            // The device must contain an LLN0 node; its Enable flag is not checked. The id has no
            // instance number, e.g. device LD0 with an empty prefix gives LD0.LLN0.
            LogicalNode ln = (LogicalNode)ld.Nodes.Where(x => ((LogicalNode)x).LnType == LogicalNodeType.LLN0).FirstOrDefault();
            string id = $"{ld.Name}.{ln.Prefix}{ln.LnType}";
            // Registers the LN type before the DOIs are built; CreateDOIs2007 then adds the DO
            // types it points to.
            _tLNodeType.Add(CreateDataTemplateLN2007(id, ld, ln));
            // GOOSE control blocks are placed only on LLN0, while report control blocks can sit on
            // any node.
            return new LN0
            {
                lnType = id,
                lnClass = "LLN0",
                inst = "",
                GSEControl = GetGseControl2007(ld),
                ReportControl = GetReports2007(ld, ln),
                DOI = CreateDOIs2007(id, ln)
            };
        }

        /// <summary>
        /// Only enabled nodes other than LLN0 become LN elements, in model order; ToScl2007 repeats
        /// this filter to pair data sets with LN entries.
        /// </summary>
        private tLN[] CreateLNs2007(LogicalDevice ld)
        {
            List<tLN> lNs = new List<tLN>();
            List<LogicalNode> nodes = ld.Nodes.Select(x => (LogicalNode)x).Where(x=>x.Enable).ToList();
            foreach (LogicalNode node in nodes)
            {
                if (node.LnType != LogicalNodeType.LLN0)
                {
                    lNs.Add(CreateLN2007(ld, node));
                }
            }
            return lNs.ToArray();
        }

        private tLN CreateLN2007(LogicalDevice ld, LogicalNode ln)
        {
            // The id adds the instance number, e.g. device LD0, empty prefix, type GGIO, instance
            // 1 gives LD0.GGIO1. It serves as both lnType and the LNodeType id, and FCDA2007
            // rebuilds it from the LD name and the LN part of a data set member.
            string id = $"{ld.Name}.{ln.Prefix}{ln.LnType}{ln.InstanceID}";
            _tLNodeType.Add(CreateDataTemplateLN2007(id, ld, ln));
            return new tLN
            {
                lnType = id,
                lnClass = ln.LnType.ToString(),
                inst = ln.InstanceID.ToString(),
                prefix = ln.Prefix,
                ReportControl = GetReports2007(ld, ln),
                DOI = CreateDOIs2007(id, ln)
            };
        }

        /// <summary>
        /// Every enabled child must be a CDC, because each one is cast for its DOType. A DOI is
        /// kept only when the object has something to show, but its DOType is registered either
        /// way, since the LNodeType lists every enabled object.
        /// </summary>
        private tDOI[] CreateDOIs2007(string id, LogicalNode ln)
        {
            List<tDOI> dois = new List<tDOI>();
            List<ModelNode> nodes = ln.Nodes.Where(x=>x.Enable).ToList();
            foreach (ModelNode node in nodes)
            {
                // Built before the check because building it also registers nested DOType and
                // DAType templates, which must exist even when this DOI is dropped.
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
        /// The instance element keeps the plain node name, while the type path uses GetNodeId,
        /// which numbers siblings that share a name.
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
        /// Same as CreateDOI2007, but for a nested structure or sub-object, which becomes an SDI.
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
        /// Gives the text written into a DAI. Enumerations use their short description. NamPlt and
        /// PhyNam vendor fields and several NamPlt fields get fixed text, with swRev taken from the
        /// device firmware version. dataNs gets a fixed namespace wherever it appears, and
        /// everything else uses ValueString.
        /// </summary>
        private string GetValueDA(Iec61850DataAttribute da)
        {
            if (da is DA_ENUMERATED)
            {
                // Enumerated values are written as their short descriptions, the text of their
                // EnumVal, which may be null. A null drops the DAI in IsShowDAI.
                return ((DA_ENUMERATED) da).EnumValue?.ShortDescription;
            }

            // These overrides apply by attribute name under a NamPlt parent; any other name falls
            // through to ValueString.
            if (da.ParentNode.Name == "NamPlt")
            {
                switch (da.Name)
                {
                    case "vendor": return "Bramenia";
                    case "swRev":return $"{_cfg.deviceInformation.firmwareVersion.ShortFormat}"; 
                    case "d": return "ENCS LN"; 
                    case "configRev": return "1.0";
                    case "ldNs" : return "IEC 61850-7-4:2007";
                    default: return da.ValueString;
                }
            }

            if (da.ParentNode.Name == "PhyNam")
            {
                switch (da.Name)
                {
                    case "vendor": return "Bramenia"; 
                    default: return da.ValueString;
                }
            }

            // dataNs gets the same fixed namespace under any parent.
            if (da.Name == "dataNs")
            { return "RU61850:2017A";}

            return da.ValueString;
        }
        /// <summary>
        /// Walks the enabled children of a data object. Attributes become DAIs when IsShowDAI
        /// allows. Nested structures register a DOType if they are CDCs and a DAType otherwise,
        /// then recurse into an SDI. The type is registered before the recursion, so a parent type
        /// always precedes its nested types in the lists.
        /// </summary>
        private tUnNaming[] CreateSubDOI2007(string id, ModelNode node)
        {
            List<tUnNaming> unNamings = new List<tUnNaming>();
            List<ModelNode> nodes = node.Nodes.Where(x=>x.Enable).ToList();
            foreach (ModelNode moduleNode in nodes)
            {
                if (moduleNode is Iec61850DataAttribute)
                {
                    if (IsShowDAI((Iec61850DataAttribute) moduleNode))
                    {
                        unNamings.Add(DAI2007(moduleNode.Name, GetValueDA((Iec61850DataAttribute)moduleNode)));
                    }
                }
                else
                {
                    if(moduleNode is CDC)
                    {
                        _tDOType.Add(CreateDataTemplateDOType2007(id, (CDC) moduleNode));
                    }
                    else
                    {
                        _tDAType.Add(CreateDataTemplateDAType2007(id, moduleNode));
                    }

                    // Built even if it is dropped, because the recursion registers the deeper
                    // templates.
                    tSDI sdi = CreateSDI2007(id, moduleNode);
                    if (IsHasShowDAI(moduleNode ))
                    {
                        unNamings.Add(sdi);
                    }
                }
            }
            return unNamings.ToArray();
        }

        /// <summary>
        /// A DAI is written only for the CF, DC and EX functional constraints and only with a
        /// non-empty value; e.g. a CF attribute whose value is empty is left out.
        /// </summary>
        private bool IsShowDAI(Iec61850DataAttribute da)
        {
            return (da.TypeFC==TypeFunctionalConstrain.CF || da.TypeFC==TypeFunctionalConstrain.DC || da.TypeFC==TypeFunctionalConstrain.EX) && !string.IsNullOrEmpty(GetValueDA(da));
        }
        /// <summary>
        /// True when the node itself is CF, DC or EX, or when any enabled descendant has a DAI to
        /// show. The search goes depth first and stops at the first hit. Nodes that answer false
        /// have their DOI or SDI dropped.
        /// </summary>
        private bool IsHasShowDAI(ModelNode node)
        {
            if (node.TypeFC == TypeFunctionalConstrain.CF || node.TypeFC == TypeFunctionalConstrain.DC ||
                node.TypeFC == TypeFunctionalConstrain.EX)
            { return true; }
            List<ModelNode> modules = node.Nodes.Where(x=>x.Enable).ToList();
            foreach (ModelNode m in modules)
            {
                if (m is Iec61850DataAttribute && IsShowDAI((Iec61850DataAttribute) m))
                {
                    return true;
                }

                if (IsHasShowDAI(m))
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Collects the data sets whose Ld and Ln are these exact objects. Each member becomes an
        /// FCDA through FCDA2007, which throws if the member's names are not found in the
        /// templates.
        /// </summary>
        private tDataSet[] GetDatasets2007(LogicalDevice ld, LogicalNode ln)
        {
            IEnumerable<tDataSet> datasets = _cfg.Iec61850Model.DataSets.ListDataSets.Where(ds => ds.Ld == ld && ds.Ln == ln).
                Select(ds=> new tDataSet{name = ds.Name, Items = ds.Nodes.Select(FCDA2007).ToArray()});
            return datasets.ToArray();
        }
        private tGSE[] GetGse2007()
        {
            // One GSE per GOOSE publisher, addressed by its LD name and control block name; a
            // publisher without an LD gives a null ldInst. Min and max times are in milliseconds
            // (unit s, multiplier m) and come from the publisher collection, so every GSE gets the
            // same pair.
            return _cfg.Iec61850Model.GoosePublishers.ListGoosePublishers.Select(gp => new tGSE
                {
                    ldInst = gp.Ld?.Name,
                    cbName = gp.Name,
                    Address=new tP[]
                            {
                                new tP_MACAddress
                                {
                                    // Only the last two octets vary; e.g. Octet5 0 and Octet6 26
                                    // give 01-0C-CD-01-00-1A. APPID uses four hex digits (1 gives
                                    // 0001) and the VLAN ID uses three (5 gives 005).
                                    type="MAC-Address",
                                    Value=$"01-0C-CD-01-{gp.DstAddress.Octet5:X2}-{gp.DstAddress.Octet6:X2}"
                                },
                                new tP_APPID
                                {
                                    type="APPID",
                                    Value=gp.DstAddress.APPID.ToString("X4")
                                },
                                new tP_VLANID
                                {
                                    type="VLAN-ID",
                                    Value=gp.DstAddress.VLAN.VID.ToString("X3")
                                },
                                new tP_VLANPRIORITY
                                {
                                    type="VLAN-PRIORITY",
                                    Value=gp.DstAddress.VLAN.User_priority.ToString()
                                }
                            },
                    MinTime=new tDurationInMilliSec
                        {
                            unit="s",
                            multiplier=tUnitMultiplierEnum.m,
                            multiplierSpecified=true,
                            Value= _cfg.Iec61850Model.GoosePublishers.MinRetransmitTime
                        },
                    MaxTime=new tDurationInMilliSec
                        {
                            unit="s",
                            multiplier=tUnitMultiplierEnum.m,
                            multiplierSpecified=true,
                            Value= _cfg.Iec61850Model.GoosePublishers.HeartbeatTime
                        }
                }).ToArray();
        }

        /// <summary>
        /// GOOSE control blocks for the publishers on this logical device. appID is GoID when it is
        /// set and GoIDCurrent otherwise, a publisher without a data set gives a null datSet, and
        /// confRevSpecified makes confRev always written.
        /// </summary>
        private tGSEControl[] GetGseControl2007(LogicalDevice ld)
        {
            return
                _cfg.Iec61850Model.GoosePublishers.ListGoosePublishers.Where(gp => gp.Ld == ld)
                    .Select(gp => new tGSEControl
                                      {
                                          type = tGSEControlTypeEnum.GOOSE,
                                          name = gp.Name,
                                          appID = !string.IsNullOrEmpty(gp.GoID) ? gp.GoID : gp.GoIDCurrent,
                                          datSet = gp.DataSet?.Name,
                                          confRev = gp.ConfRev,
                                          confRevSpecified = true
                                      }).ToArray();
        }

        /// <summary>
        /// Report control blocks whose Ld and Ln are this device and node. rptID falls back to
        /// RptIDCurrent when RptID is empty, and bufTime is 1000 when the corporate profile is
        /// available and 0 otherwise. Buffer overflow and entry ID options are forced off for
        /// unbuffered reports, and RptEnabled max is always 1.
        /// </summary>
        private tReportControl[] GetReports2007(LogicalDevice ld, LogicalNode ln)
        {
            return
                _cfg.Iec61850Model.Reports.ListReports.Where(r => r.Ld == ld && r.Ln == ln)
                    .Select(r => new tReportControl()
                                     {
                                         name = r.Name,
                                         datSet = r.DataSet?.Name,
                                         rptID = !string.IsNullOrEmpty(r.RptID) ? r.RptID : r.RptIDCurrent,
                                         intgPd = r.IntgPd,
                                         confRev = r.ConfRev,
                                         buffered = r.IsBuffered,
                                         bufTime = (uint)(Encs3mEXFeatures.Iec61850_CorporateProfile_IsAvailable(_cfg)?1000:0),
                                         OptFields = new tReportControlOptFields()
                                                         {
                                                             seqNum = r.OptFlds.sequence_number,
                                                             timeStamp = r.OptFlds.report_time_stamp,
                                                             dataSet = r.OptFlds.data_set_name,
                                                             reasonCode = r.OptFlds.reason_for_inclusion,
                                                             dataRef = r.OptFlds.data_reference,
                                                             bufOvfl = r.IsBuffered?r.OptFlds.buffer_overflow:false,
                                                             entryID = r.IsBuffered?r.OptFlds.entryID:false,
                                                             configRef = r.OptFlds.conf_revision
                                                         },
                                         RptEnabled=new tRptEnabled
                                             {
                                                 max=1
                                             },
                                         TrgOps = new tTrgOps
                                                      {
                                                          dchg = r.TrgOps.data_change,
                                                          qchg = r.TrgOps.quality_change,
                                                          dupd = r.TrgOps.data_update,
                                                          period = r.TrgOps.integrity,
                                                          gi = r.TrgOps.general_interrogation,
                                                      }
                                     }).ToArray();
        }
        /// <summary>
        /// A DAI with a single Val holding the text as given; callers reach it only after IsShowDAI
        /// has rejected empty values.
        /// </summary>
        private tDAI DAI2007(string name, string value)
        {
            return new tDAI
                       {
                           name = name,
                           Val = new[]
                                     {
                                         new tVal
                                             {
                                                 Value = value
                                             }
                                     }
                       };
        }
        /// <summary>
        /// Turns a data set member into an FCDA. fcda.Name is split on $ into the LN part, the
        /// functional constraint, the DO name and the rest of the path, e.g.
        /// MMXU1$MX$A$phsA$cVal$mag$f. The LD name from FullName plus the LN part rebuilds the
        /// LNodeType id. From there the DO type is found and the path is walked through SDOs until
        /// a data attribute is reached, which separates the DO path from the DA path.
        /// </summary>
        private tFCDA FCDA2007(DataSetParameter fcda)
        {
            // The LD name is the text before the first / in the full name.
            string ldName = fcda.FullName.Split('/')[0];
            string[] doda = fcda.Name.Split('$');
            string lnId = doda[0];    //  e.g. LLN0
            string ldNode = doda[1];  //  MX, ST, etc
            string doName = doda[2];
            int daNameIndex = 3;
            string daName = null;

            // e.g. LD0 and MMXU1 give LD0.MMXU1, the id that CreateLN2007 gave the LN type.
            string id = $"{ldName}.{lnId}";

            uint ix;
            // The index is the digits of the first (n) in the name, so (2) gives ix 2 with
            // ixSpecified true. Without brackets the group is empty and TryParse fails, leaving ix
            // 0 with ixSpecified false, so the attribute is omitted.
            bool ixSpecified = uint.TryParse(Regex.Match(fcda.Name, @"\((\d+)\)").Groups[1].Value, out ix);

            // Among the LN types with this id, the one whose lnClass occurs in the LN part is
            // used, and from it the DO named by the third element. Each missing step throws
            // InvalidOperationException naming what was searched.
            var doTypeId = (_tLNodeType.Where(x => x.id == id).FirstOrDefault(x => lnId.Contains(x.lnClass)) ??
                throw new InvalidOperationException("LNodeType for " + id + " not found in data templates")).DO
                .FirstOrDefault(x => x.name == doName)?.type ??
                throw new InvalidOperationException("DO " + doName + " not found in data templates " + id); ;
            daNameIndex = 3;
            // If the current element is a DA of the current DOType the walk stops; otherwise it
            // must be an SDO, whose type becomes the next DOType. For MMXU1$MX$A$phsA$cVal$mag$f,
            // A's type holds SDO phsA and phsA's type holds DA cVal, so the loop ends with
            // daNameIndex 4.
            while (daNameIndex < doda.Length)
            {
                var doType = _tDOType.FirstOrDefault(x => x.id == doTypeId) ??
                    throw new InvalidOperationException("DOType " + doTypeId + " not found in data templates"); ;
                var da = doType.Items.OfType<tAbstractDataAttribute>().FirstOrDefault(x => x.name == doda[daNameIndex]);
                if (da != null)
                {
                    break;
                }
                var sdo = doType.Items.OfType<tSDO>().FirstOrDefault(x => x.name == doda[daNameIndex]) ??
                    throw new InvalidOperationException("SDO " + doda[daNameIndex] + " not found in data templates DO " + doType.id)
                    ;
                doTypeId = sdo.type;
                // An SDO whose count is not "0" is an array, so the element after it is taken as
                // its index and skipped too.
                if (sdo.count != "0")
                {
                    daNameIndex++;
                }

                daNameIndex++;
            }

            // When SDOs were crossed, the DO name covers them, joined with dots and with array
            // indexes attached directly: A, phsA gives A.phsA, and DO, sub, (2) gives DO.sub(2).
            if (daNameIndex > 3)
            {
                doName = string.Join(".", doda, 2, daNameIndex - 2).Replace(".(", "(");
            }

            // The remaining elements form daName, e.g. cVal.mag.f; when the path ends at the DO
            // itself, daName stays null.
            if (doda.Length > daNameIndex)
            {
                daName = string.Join(".", doda, daNameIndex, Math.Max(1, doda.Length - daNameIndex));
            }

            // The regex splits the LN part so that the four capitals before the trailing digits
            // form the class: PrfMMXU1 gives prefix Prf, class MMXU, instance 1, and LLN0 gives an
            // empty prefix, class LLN0 and no instance. ldInst comes from the member's node rather
            // than the parsed text, and an unknown constraint name makes Enum.Parse throw.
            return new tFCDA()
                       {
                           ldInst = fcda.Node.GetLd().Name,
                           prefix = Regex.Replace(lnId, @"(\w*)(LLN0$|[A-Z]{4})(\d*)", "$1"),
                           lnClass = Regex.Replace(lnId, @"(\w*)(LLN0$|[A-Z]{4})(\d*)", "$2"),
                           lnInst = lnId == "LLN0" ? null : Regex.Match(lnId, @"\d*$").Value,
                           doName = doName,
                           daName = daName,
                           fc = (tFCEnum)Enum.Parse(typeof(tFCEnum), ldNode),
                           ix = ix,
                           ixSpecified = ixSpecified
                       };
        }
        /// <summary>
        /// Same as GetNodeName, with null turned into an empty string for use inside type ids.
        /// </summary>
        private string GetNodeId(ModelNode node)
        {
            return GetNodeName(node) ?? "";
        }
        /// <summary>
        /// Siblings that share a name are numbered from 1 by position, and a unique name is
        /// returned unchanged: with two siblings named Ind, the first gives Ind1 and the second
        /// Ind2. The node must have a parent.
        /// </summary>
        private string GetNodeName(ModelNode node)
        {
            int count = node.ParentNode.Nodes.Where(x => x.Name == node.Name).ToList().Count;
            int index = node.ParentNode.Nodes.Where(x => x.Name == node.Name).ToList().IndexOf(node);
            if (count <= 1)
            {
                return node.Name;
            }
            return $"{node.Name}{index + 1}";
        }
        /// <summary>
        /// Maps the model's functional constraint to the SCL value of the same name; any constraint
        /// not listed falls back to EX.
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
        /// Attributes under SP, SG, SE and BL are marked RO; every other constraint gets Set.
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
                default:
                    return tValKindEnum.Set;
            }
        }

        /// <summary>
        /// Copies the collected templates into arrays and leaves out null entries; this must run
        /// after the IED tree is built, or the lists are still empty.
        /// </summary>
        private tDataTypeTemplates DataTypeTemplates2007()
        {
            return new tDataTypeTemplates
                       {
                           LNodeType = _tLNodeType.Where(x => x is object).ToArray(),
                           DOType = _tDOType.Where(x => x is object).ToArray(),
                           DAType = _tDAType.Where(x=>x is object).ToArray(),
                           EnumType = _tEnumType.Where(x => x is object).ToArray()
                       };
        }

        /// <summary>
        /// The LNodeType lists one DO for each enabled child of the node, under the same id the LN
        /// element uses as lnType.
        /// </summary>
        private tLNodeType CreateDataTemplateLN2007(string id, LogicalDevice ld, LogicalNode ln)
        {
            return new tLNodeType
            {
                id = id,
                lnClass = ln.LnType.ToString(),
                DO = CreateDataTemplateDOs2007(id, ln)
            };
        }

        /// <summary>
        /// One DO per enabled child, in model order, each pointing at the DOType id that
        /// CreateDataTemplateDOType2007 builds for the same node.
        /// </summary>
        private tDO[] CreateDataTemplateDOs2007(string id, LogicalNode ln)
        {
            List<tDO> dos = new List<tDO>();
            List<ModelNode> nodes = ln.Nodes.Where(x=>x.Enable).ToList();
            foreach (ModelNode node in nodes)
            {
                dos.Add(CreateDataTemplateDO2007(id, node));
            }

            return dos.ToArray();
        }
        /// <summary>
        /// type matches the DOType id built from the same parent id and node. The name uses
        /// GetNodeName, so duplicated names carry their number here, unlike the DOI name.
        /// </summary>
        private tDO CreateDataTemplateDO2007(string id, ModelNode node)
        {
            return  new tDO
            {
                type = $"{id}.{GetNodeId(node)}",
                name = GetNodeName(node)
            };
        }
        /// <summary>
        /// A DOType for a CDC node: its id extends the parent id with the node id, e.g.
        /// LD0.GGIO1.Ind, and its items come from the enabled children.
        /// </summary>
        private tDOType CreateDataTemplateDOType2007(string id, CDC node)
        {
            string _id = $"{id}.{GetNodeId(node)}";
            return new tDOType
            {
                id = _id,
                cdc = node.cdc,
                Items = CreateDataTemplateDOTypeItems2007(_id, node)
            };
        }

        /// <summary>
        /// One item per enabled child. A child named ctlModel fixes the control model; without one
        /// the model stays status_only and no control items are added.
        /// </summary>
        private tUnNaming[] CreateDataTemplateDOTypeItems2007(string id, ModelNode node)
        {
            List<tUnNaming> dois = new List<tUnNaming>();
            List<ModelNode> nodes = node.Nodes.Where(x=>x.Enable).ToList();
            bool isHasCtlModel = false;
            DA_CtlModels_Value_Enum ctlModel = DA_CtlModels_Value_Enum.status_only;

            foreach (ModelNode moduleNode in nodes)
            {
                if (moduleNode.Name == "ctlModel")
                {
                    isHasCtlModel = true;
                    // ctlModel must be an enumerated attribute with a selected value, whose
                    // SeqIndex is cast to the control model; if several are present, the last one
                    // wins.
                    ctlModel = (DA_CtlModels_Value_Enum)((DA_ENUMERATED) moduleNode).EnumValue.SeqIndex;
                }

                dois.Add(CreateDataTemplateDOTypeItem2007(id, moduleNode));
            }

            // Only an enabled stVal counts, since nodes holds enabled children only.
            var stVal = nodes.Where(x => x.Name == "stVal").FirstOrDefault();
            if (isHasCtlModel && stVal != null)
            {
                // ctlVal is typed after stVal, so a DO without an enabled stVal gets no control
                // structures.
                dois.AddRange(CreateDataTemplateDA_CO_Item2007(id, ctlModel, stVal));
            }

            return dois.ToArray();
        }

        /// <summary>
        /// Chooses the template item by node kind. A CDC becomes an SDO, and a data object becomes
        /// a struct DA typed by its own DAType id. An enumerated attribute becomes a DA typed by a
        /// newly appended EnumType. Any other node must be an Iec61850DataAttribute that supplies a
        /// basic type.
        /// </summary>
        private tUnNaming CreateDataTemplateDOTypeItem2007(string id, ModelNode node)
        {
            string _id = $"{id}.{GetNodeId(node)}";
            if (node is CDC)
            {
                return new tSDO
                {
                    type = _id,
                    name = node.Name
                };
            }
            if (node is Iec61850DataObject)
            {
                return new tDA
                {
                    fc = GetNodeFC(node),
                    bType = tBasicTypeEnum.Struct,
                    valKind = tValKindEnum.Set,
                    type = _id,
                    name = node.Name,
                    dchg = node.dchg,
                    qchg = node.qchg
                };
            }
            // Each enumerated attribute appends its own EnumType under its dotted id, so one
            // enumeration used in several places appears once per place.
            if (node is DA_ENUMERATED)
            {
                _tEnumType.Add(CreateDataTemplateEnumType2007(_id, (DA_ENUMERATED)node));
                return new tDA
                {
                    fc = GetNodeFC(node),
                    bType = ((Iec61850DataAttribute)node).bType,
                    valKind = GetNodeValKind(node),
                    type = _id,
                    name = node.Name,
                    dchg = node.dchg,
                    qchg = node.qchg,
                };
            }
            return new tDA
            {
                fc = GetNodeFC(node),
                bType = ((Iec61850DataAttribute)node).bType,
                valKind = GetNodeValKind(node),
                name = node.Name,
                dchg = node.dchg,
                qchg = node.qchg,
            };
        }
        /// <summary>
        /// Control structures per model: direct models get Oper; SBO with normal security adds SBO,
        /// Oper and Cancel; SBO with enhanced security adds SBOw, Oper and Cancel. status_only and
        /// any other value give none.
        /// </summary>
        private tUnNaming[] CreateDataTemplateDA_CO_Item2007(string id, DA_CtlModels_Value_Enum ctlModel, ModelNode stVal)
        {
            List<tUnNaming> dos = new List<tUnNaming>();

            if (ctlModel == DA_CtlModels_Value_Enum.direct_with_normal_security ||
                ctlModel == DA_CtlModels_Value_Enum.direct_with_enhanced_security)
            {
                dos.Add(CreateDataTemplateDA_CO_Oper_2007(id, stVal));
            }
            else if (ctlModel == DA_CtlModels_Value_Enum.sbo_with_normal_security)
            {
                dos.Add(CreateDataTemplateDA_CO_SBO_2007(id, stVal));
                dos.Add(CreateDataTemplateDA_CO_Oper_2007(id, stVal));
                dos.Add(CreateDataTemplateDA_CO_Cancel_2007(id, stVal));
            }
            else if (ctlModel == DA_CtlModels_Value_Enum.sbo_with_enhanced_security)
            {
                dos.Add(CreateDataTemplateDA_CO_SBOw_2007(id, stVal));
                dos.Add(CreateDataTemplateDA_CO_Oper_2007(id, stVal));
                dos.Add(CreateDataTemplateDA_CO_Cancel_2007(id, stVal));
            }

            return dos.ToArray();
        }
        /// <summary>
        /// SBO is a plain object reference with an 8-MMS protocol namespace; unlike the other
        /// control items it adds no DAType.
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
                    new tProtNs()
                    {
                        type = "8-MMS",
                        Value = "IEC 61850-8-1:2003"
                    }
                }
            };
        }
        /// <summary>
        /// Registers a DAType named id.SBOw holding ctlVal, origin, ctlNum, T, Test and Check, and
        /// returns the CO struct DA that refers to it.
        /// </summary>
        private tDA CreateDataTemplateDA_CO_SBOw_2007(string id, ModelNode stVal)
        {
            string id2 = id + ".SBOw";
            _tDAType.Add(new tDAType
            {
                id = id2,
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
                type = id2,
                name = "SBOw"
            };
        }
        /// <summary>
        /// Same members as SBOw under id.Oper. Both call the ctlVal and origin helpers, which check
        /// for an existing EnumType or DAType id so shared types are added only once.
        /// </summary>
        private tDA CreateDataTemplateDA_CO_Oper_2007(string id, ModelNode stVal)
        {
            string id2 = id + ".Oper";
            _tDAType.Add(new tDAType
            {
                id = id2,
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
                type = id2,
                name = "Oper"
            };
        }
        /// <summary>
        /// id.Cancel holds the same members as Oper except Check.
        /// </summary>
        private tDA CreateDataTemplateDA_CO_Cancel_2007(string id, ModelNode stVal)
        {
            string id2 = id + ".Cancel";
            _tDAType.Add(new tDAType
            {
                id = id2,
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
                    CreateDataTemplateDA_CO_Test_2007()
                }
            });
            return new tDA
            {
                fc = tFCEnum.CO,
                bType = tBasicTypeEnum.Struct,
                type = id2,
                name = "Cancel"
            };
        }
        /// <summary>
        /// ctlVal takes its type from stVal: the id is stVal's id with stVal replaced by ctlVal,
        /// e.g. LD0.CSWI1.Pos.stVal becomes LD0.CSWI1.Pos.ctlVal. A struct stVal gives a struct
        /// ctlVal of that id, and an enumeration reuses or adds an EnumType of that id. Any other
        /// stVal has its basic type copied, with Dbpos turned into BOOLEAN.
        /// </summary>
        private tBDA CreateDataTemplateDA_CO_ctlVal_2007(string id, ModelNode node)
        {
            string _id = $"{id}.{GetNodeId(node)}";
            _id = _id.Replace("stVal", "ctlVal");
            if (node is Iec61850DataObject)
            {
                return new tBDA
                {
                    bType = tBasicTypeEnum.Struct,
                    type = _id,
                    name = "ctlVal"
                };
            }
            if (node is DA_ENUMERATED)
            {
                // Oper, SBOw and Cancel each build a ctlVal, so the enumeration is added only the
                // first time.
                if (_tEnumType.Where(x => x.id == _id).ToList().Count == 0)
                {
                    _tEnumType.Add(CreateDataTemplateEnumType2007(_id, (DA_ENUMERATED)node));
                }
                return new tBDA
                {
                    bType = ((Iec61850DataAttribute)node).bType,
                    type = _id,
                    name = "ctlVal"
                };
            }

            return new tBDA
            {
                bType = ((Iec61850DataAttribute)node).bType == tBasicTypeEnum.Dbpos ? tBasicTypeEnum.BOOLEAN : ((Iec61850DataAttribute)node).bType,
                name = "ctlVal"
            };
        }

        /// <summary>
        /// The origin member's DAType is id.Originator, added once per DO type id; the member
        /// itself is named origin.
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
                name = "origin"
            };
        }
        /// <summary>
        /// OriginatorCategoryKind has a fixed id, so it is added once for the whole document;
        /// Enum2007 numbers its values from 0, from not-supported at 0 to process at 8. The struct
        /// holds orCat of that enumeration and orIdent as Octet64.
        /// </summary>
        private tDAType CreateDataTemplateDA_CO_Originator_Struct_2007(string id)
        {
            if(_tEnumType.Where(x=>x.id== "OriginatorCategoryKind").ToList().Count==0)
            {
                _tEnumType.Add(new tEnumType()
                {
                    id = "OriginatorCategoryKind",
                    EnumVal = Enum2007(0,
                        "not-supported",
                        "bay-control",
                        "station-control",
                        "remote-control",
                        "automatic-bay",
                        "automatic-station",
                        "automatic-remote",
                        "maintenance",
                        "process"
                        )
                });
            }
            return new tDAType
            {
                id = id,
                BDA = new tBDA[]
                {
                    new tBDA
                    {
                        bType= tBasicTypeEnum.Enum,
                        type= "OriginatorCategoryKind",
                        name="orCat"
                    },
                    new tBDA
                    {
                        bType=tBasicTypeEnum.Octet64,
                        name="orIdent"
                    }
                }
            };
        }

        /// <summary>
        /// The remaining control members have fixed basic types: ctlNum INT8U, T Timestamp, Test
        /// BOOLEAN and Check of type Check.
        /// </summary>
        private tBDA CreateDataTemplateDA_CO_ctlNum_2007()
        {
            return new tBDA
            {
                bType = tBasicTypeEnum.INT8U,
                name = "ctlNum"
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
                name = "Check"
            };
        }

        /// <summary>
        /// DAType for a nested structure that is not a CDC: its id extends the parent id with the
        /// node id, and each enabled child becomes a BDA.
        /// </summary>
        private tDAType CreateDataTemplateDAType2007(string id, ModelNode node)
        {
            string _id = $"{id}.{GetNodeId(node)}";
            return new tDAType
            {
                id = _id,
                BDA = CreateDataTemplateDATypeItems2007(_id, node)
            };
        }

        private tBDA[] CreateDataTemplateDATypeItems2007(string id, ModelNode node)
        {
            List<tBDA> bdaList = new List<tBDA>();
            List<ModelNode> nodes = node.Nodes.Where(x=>x.Enable).ToList();
            foreach (ModelNode moduleNode in nodes)
            {
                bdaList.Add(CreateDataTemplateDATypeItem2007(id, moduleNode));
            }

            return bdaList.ToArray();
        }

        /// <summary>
        /// Follows CreateDataTemplateDOTypeItem2007 but yields BDAs without a functional
        /// constraint. Data objects become struct BDAs and enumerations append their own EnumType;
        /// other nodes must be data attributes and copy their basic type.
        /// </summary>
        private tBDA CreateDataTemplateDATypeItem2007(string id, ModelNode node)
        {
            string _id = $"{id}.{GetNodeId(node)}";
            if (node is Iec61850DataObject)
            {
                return new tBDA
                {
                    bType = tBasicTypeEnum.Struct,
                    type = _id,
                    name = node.Name,
                };
            }
            if (node is DA_ENUMERATED)
            {
                _tEnumType.Add(CreateDataTemplateEnumType2007(_id, (DA_ENUMERATED)node));
                return new tBDA
                {
                    bType = ((Iec61850DataAttribute)node).bType,
                    type = _id,
                    name = node.Name,
                };
            }

            return new tBDA
            {
                bType = ((Iec61850DataAttribute)node).bType,
                name = node.Name
            };
        }
        /// <summary>
        /// EnumType under the attribute's dotted id, holding every listed value of that attribute.
        /// </summary>
        private tEnumType CreateDataTemplateEnumType2007(string id, DA_ENUMERATED node)
        {
            return new tEnumType
            {
                id = id,
                EnumVal = CreateDataTemplateEnumTypeVal2007(node)
            };
        }
        /// <summary>
        /// ord comes from each descriptor's Index and the text from ShortDescription, the same text
        /// GetValueDA writes into DAIs, so instance values match EnumVal entries.
        /// </summary>
        private tEnumVal[] CreateDataTemplateEnumTypeVal2007(DA_ENUMERATED node)
        {
            var values = new List<tEnumVal>();
            foreach (var enumDescriptor in node?.ListValues)
            {
                values.Add(new tEnumVal { ord = enumDescriptor.Index, Value = enumDescriptor.ShortDescription });
            }
            return values.ToArray();
        }

        /// <summary>
        /// Numbers the values consecutively from offset in argument order, e.g. offset 0 with a and
        /// b gives a at 0 and b at 1.
        /// </summary>
        private static tEnumVal[] Enum2007(int offset, params string[] ss)
        {
            return ss.Select((s, i) => new tEnumVal { ord = offset + i, Value = s }).ToArray();
        }
    }
}
