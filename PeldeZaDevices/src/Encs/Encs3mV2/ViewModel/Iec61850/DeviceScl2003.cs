/*
 * Builds an IEC 61850 SCL document in the 2003 schema from the device configuration view model and
 * writes it out with XmlSerializer. ToScl2003 assembles the header, communication section, IED and
 * data type templates in one object initializer. Creating the logical devices and nodes fills the
 * four template lists as a side effect, so the template section can only be built after the IED
 * section. Data sets are attached in a second pass because FCDA2003 resolves each member against
 * the LNodeType and DOType templates already collected. Type ids are dotted paths built from
 * device name, node prefix, class, instance and child names, and the instance section and the
 * templates depend on producing identical ids for the same node.
 */
using PeldeZa.Extensions;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Controls;
using System.Xml.Schema;
using System.Xml.Serialization;
using Es.Devices.Common.Protocols.Iec61850.Scl;
using Es.Devices.Common.Protocols.Iec61850.Scl2007;
// The document is an SCL of the Scl namespace (SCL 2003); its parts are taken from there too.
using LN0 = Es.Devices.Common.Protocols.Iec61850.Scl.LN0;
using SCL = Es.Devices.Common.Protocols.Iec61850.Scl.SCL;
using tAbstractDataAttribute = Es.Devices.Common.Protocols.Iec61850.Scl.tAbstractDataAttribute;
using tAccessPoint = Es.Devices.Common.Protocols.Iec61850.Scl.tAccessPoint;
using tBDA = Es.Devices.Common.Protocols.Iec61850.Scl.tBDA;
using tBaseElement = Es.Devices.Common.Protocols.Iec61850.Scl.tBaseElement;
using tCommunication = Es.Devices.Common.Protocols.Iec61850.Scl.tCommunication;
using tConfLNs = Es.Devices.Common.Protocols.Iec61850.Scl.tConfLNs;
using tConnectedAP = Es.Devices.Common.Protocols.Iec61850.Scl.tConnectedAP;
using tDA = Es.Devices.Common.Protocols.Iec61850.Scl.tDA;
using tDAI = Es.Devices.Common.Protocols.Iec61850.Scl.tDAI;
using tDAType = Es.Devices.Common.Protocols.Iec61850.Scl.tDAType;
using tDO = Es.Devices.Common.Protocols.Iec61850.Scl.tDO;
using tDOI = Es.Devices.Common.Protocols.Iec61850.Scl.tDOI;
using tDOType = Es.Devices.Common.Protocols.Iec61850.Scl.tDOType;
using tDataSet = Es.Devices.Common.Protocols.Iec61850.Scl.tDataSet;
using tDataTypeTemplates = Es.Devices.Common.Protocols.Iec61850.Scl.tDataTypeTemplates;
using tEnumType = Es.Devices.Common.Protocols.Iec61850.Scl.tEnumType;
using tEnumVal = Es.Devices.Common.Protocols.Iec61850.Scl.tEnumVal;
using tFCDA = Es.Devices.Common.Protocols.Iec61850.Scl.tFCDA;
using tFCEnum = Es.Devices.Common.Protocols.Iec61850.Scl.tFCEnum;
using tGSE = Es.Devices.Common.Protocols.Iec61850.Scl.tGSE;
using tGSEControl = Es.Devices.Common.Protocols.Iec61850.Scl.tGSEControl;
using tGSEControlTypeEnum = Es.Devices.Common.Protocols.Iec61850.Scl.tGSEControlTypeEnum;
using tGSESettings = Es.Devices.Common.Protocols.Iec61850.Scl.tGSESettings;
using tHeader = Es.Devices.Common.Protocols.Iec61850.Scl.tHeader;
using tHeaderNameStructure = Es.Devices.Common.Protocols.Iec61850.Scl.tHeaderNameStructure;
using tIED = Es.Devices.Common.Protocols.Iec61850.Scl.tIED;
using tLDevice = Es.Devices.Common.Protocols.Iec61850.Scl.tLDevice;
using tLN = Es.Devices.Common.Protocols.Iec61850.Scl.tLN;
using tLNodeType = Es.Devices.Common.Protocols.Iec61850.Scl.tLNodeType;
using tP = Es.Devices.Common.Protocols.Iec61850.Scl.tP;
using tP_APPID = Es.Devices.Common.Protocols.Iec61850.Scl.tP_APPID;
using tP_IP = Es.Devices.Common.Protocols.Iec61850.Scl.tP_IP;
using tP_IPGATEWAY = Es.Devices.Common.Protocols.Iec61850.Scl.tP_IPGATEWAY;
using tP_IPSUBNET = Es.Devices.Common.Protocols.Iec61850.Scl.tP_IPSUBNET;
using tP_MACAddress = Es.Devices.Common.Protocols.Iec61850.Scl.tP_MACAddress;
using tP_OSIAEQualifier = Es.Devices.Common.Protocols.Iec61850.Scl.tP_OSIAEQualifier;
using tP_OSIPSEL = Es.Devices.Common.Protocols.Iec61850.Scl.tP_OSIPSEL;
using tP_OSISSEL = Es.Devices.Common.Protocols.Iec61850.Scl.tP_OSISSEL;
using tP_OSITSEL = Es.Devices.Common.Protocols.Iec61850.Scl.tP_OSITSEL;
using tP_VLANID = Es.Devices.Common.Protocols.Iec61850.Scl.tP_VLANID;
using tP_VLANPRIORITY = Es.Devices.Common.Protocols.Iec61850.Scl.tP_VLANPRIORITY;
using tReportControl = Es.Devices.Common.Protocols.Iec61850.Scl.tReportControl;
using tReportControlOptFields = Es.Devices.Common.Protocols.Iec61850.Scl.tReportControlOptFields;
using tReportSettings = Es.Devices.Common.Protocols.Iec61850.Scl.tReportSettings;
using tRptEnabled = Es.Devices.Common.Protocols.Iec61850.Scl.tRptEnabled;
using tSDI = Es.Devices.Common.Protocols.Iec61850.Scl.tSDI;
using tSDO = Es.Devices.Common.Protocols.Iec61850.Scl.tSDO;
using tServer = Es.Devices.Common.Protocols.Iec61850.Scl.tServer;
using tServerAuthentication = Es.Devices.Common.Protocols.Iec61850.Scl.tServerAuthentication;
using tServiceSettingsEnum = Es.Devices.Common.Protocols.Iec61850.Scl.tServiceSettingsEnum;
using tServiceWithMax = Es.Devices.Common.Protocols.Iec61850.Scl.tServiceWithMax;
using tServiceWithMaxAndMaxAttributes = Es.Devices.Common.Protocols.Iec61850.Scl.tServiceWithMaxAndMaxAttributes;
using tServiceYesNo = Es.Devices.Common.Protocols.Iec61850.Scl.tServiceYesNo;
using tServices = Es.Devices.Common.Protocols.Iec61850.Scl.tServices;
using tSubNetwork = Es.Devices.Common.Protocols.Iec61850.Scl.tSubNetwork;
using tTrgOps = Es.Devices.Common.Protocols.Iec61850.Scl.tTrgOps;
using tUnNaming = Es.Devices.Common.Protocols.Iec61850.Scl.tUnNaming;
using tVal = Es.Devices.Common.Protocols.Iec61850.Scl.tVal;
using PeldeZa.Devices.Encs.Encs3mV2.Model;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850
{
    /// <summary>
    /// Serializer for the 2003 SCL schema on top of DeviceScl, which supplies _cfg and _toolID. One
    /// instance accumulates template entries in its lists while ToScl2003 runs; nothing here clears
    /// them, so they hold everything added since construction.
    /// </summary>
    internal class DeviceScl2003 : DeviceScl
    {
        /// <summary>
        /// LNodeType templates, one per exported logical node, with ids like "LD1.GGIO1"; FCDA2003
        /// searches this list to resolve data set members.
        /// </summary>
        List<tLNodeType> _tLNodeType;
        /// <summary>
        /// DOType templates for data objects and sub-objects; FCDA2003 walks them by id to tell SDO
        /// names apart from attribute names.
        /// </summary>
        List<tDOType> _tDOType;
        /// <summary>
        /// DAType templates for structured attributes and for the control structures Oper, SBOw,
        /// Cancel and the originator.
        /// </summary>
        List<tDAType> _tDAType;
        /// <summary>
        /// EnumType templates; the control-model code checks ids here before adding ctlVal and
        /// OriginatorCategoryKind entries, so those are not repeated.
        /// </summary>
        List<tEnumType> _tEnumType;

        /// <summary>
        /// The template lists start empty and only fill up during ToScl2003.
        /// </summary>
        public DeviceScl2003(Encs3mV2ViewModel cfg, string toolID)
            : base(cfg, toolID)
        {
            _tLNodeType = new List<tLNodeType>();
            _tDOType = new List<tDOType>();
            _tDAType = new List<tDAType>();
            _tEnumType = new List<tEnumType>();
        }

        protected override ValidationResult Validate()
        {
            return new ValidationResult(true, null);
        }

        protected override void Export(TextWriter writer)
        {
            // The null check runs before any SCL is built, so a missing writer fails without
            // touching the template lists.
            if (writer == null) throw new ArgumentNullException(nameof(writer));
            // ToScl2003 runs inside the Serialize call, so each export rebuilds the document from
            // the current configuration.
            XmlSerializer xs = new XmlSerializer(typeof(SCL));
            xs.Serialize(writer, ToScl2003());
        }

        /// <summary>
        /// Builds the document in two passes. Object initializers run in textual order, so
        /// GetGse2003, then CreateLDs2003 (which fills all four template lists), then
        /// DataTypeTemplates2003 (which copies them) execute in that sequence. Moving
        /// DataTypeTemplates above IED would export empty templates. The data sets are attached to
        /// each LN0 and LN only afterwards, because FCDA2003 needs the finished LNodeType and
        /// DOType lists.
        /// </summary>
        SCL ToScl2003()
        {
            // The header identifies the file with the OEM resource string and the tool id passed
            // to the constructor.
            SCL scl = new SCL()
            {
                Header = new tHeader()
                {
                    id = Properties.OEM.Encs3m_v3,
                    version = "1.0.0",
                    revision = "",
                    toolID = _toolID,
                    nameStructure = tHeaderNameStructure.IEDName
                },

                Communication = new tCommunication()
                {
                    desc = "",
                    SubNetwork =
                    [
                        new tSubNetwork()
                        {
                            // A single MMS subnetwork carries the one connected access point.
                            type = "8-MMS",
                            name = "NONE",
                            desc = "",

                            ConnectedAP =
                            [
                                new tConnectedAP()
                                {
                                    // iedName and apName must equal the IED name and access point
                                    // name set further down, because SCL links the connected
                                    // access point to the IED by these names. The addresses come
                                    // from the first LAN entry only. The OSI selectors are written
                                    // as zero-padded decimal: T_Selector 1 becomes "0001" and
                                    // P_Selector 1 becomes "00000001".
                                    iedName = _cfg.Iec61850Model.Common.IedName,
                                    apName = _cfg.Iec61850Model.Common.ApName,
                                    desc = "",

                                    Address =
                                    [
                                        new tP_IP() { type = "IP", Value = _cfg.NetWorkLans.ListNetWorkLans[0].MyIP.IPstring },
                                        new tP_IPSUBNET() { type = "IP-SUBNET", Value = _cfg.NetWorkLans.ListNetWorkLans[0].Subnet.IPstring },
                                        new tP_IPGATEWAY() { type = "IP-GATEWAY", Value = _cfg.NetWorkLans.ListNetWorkLans[0].Gateway.IPstring },
                                        new tP_OSITSEL() { type = "OSI-TSEL", Value = _cfg.Iec61850Model.Mms.T_Selector.ToString("0000") },
                                        new tP_OSISSEL() { type = "OSI-SSEL", Value = _cfg.Iec61850Model.Mms.S_Selector.ToString("0000") },
                                        new tP_OSIPSEL() { type = "OSI-PSEL", Value = _cfg.Iec61850Model.Mms.P_Selector.ToString("00000000") },
                                        new tP() { type = "OSI-AP-Title", Value = _cfg.Iec61850Model.Mms.AP_Title },
                                        new tP_OSIAEQualifier() { type = "OSI-AE-Qualifier", Value = _cfg.Iec61850Model.Mms.AE_Qualifer.ToString() },
                                    ],

                                    GSE = GetGse2003(),
                                }
                            ]
                        }
                    ]
                },

                IED =
                [
                    new tIED()
                    {
                        // Repeats the ConnectedAP iedName. The services advertise limits from
                        // Encs3mV3Constants for the configured SettingsVersion. Configured and
                        // dynamic data sets share the same maximum count and size. A report
                        // control block has a configured name, while its data set, report id,
                        // optional fields, trigger options and integrity period are dynamic. GOOSE
                        // control blocks fix name, data set and app id.
                        name = _cfg.Iec61850Model.Common.IedName,
                        type = "ENCS-3",
                        manufacturer = "Bramenia",
                        configVersion = "1.0",

                        Services = new tServices()
                        {
                            DynAssociation = new tServiceYesNo(),
                            GetDirectory = new tServiceYesNo(),
                            GetDataObjectDefinition = new tServiceYesNo(),
                            DataObjectDirectory = new tServiceYesNo(),
                            GetDataSetValue = new tServiceYesNo(),
                            DataSetDirectory = new tServiceYesNo(),
                            ConfDataSet = new tServiceWithMaxAndMaxAttributes()
                            {
                                max = (uint)Encs3mV3Constants.IEC61850_MAX_DATASET(_cfg.SettingsVersion),
                                maxAttributes = (uint)Encs3mV3Constants.IEC61850_MAX_DATASET_PARAMETERS(_cfg.SettingsVersion)
                            },
                            DynDataSet = new tServiceWithMaxAndMaxAttributes()
                            {
                                max = (uint)Encs3mV3Constants.IEC61850_MAX_DATASET(_cfg.SettingsVersion),
                                maxAttributes = (uint)Encs3mV3Constants.IEC61850_MAX_DATASET_PARAMETERS(_cfg.SettingsVersion)
                            },
                            ReadWrite = new tServiceYesNo(),
                            ConfReportControl = new tServiceWithMax() { max = (uint)Encs3mV3Constants.IEC61850_MAX_RCB(_cfg.SettingsVersion) },
                            GetCBValues = new tServiceYesNo(),
                            ReportSettings = new tReportSettings()
                            {
                                cbName = tServiceSettingsEnum.Conf,
                                datSet = tServiceSettingsEnum.Dyn,
                                rptID = tServiceSettingsEnum.Dyn,
                                optFields = tServiceSettingsEnum.Dyn,
                                trgOps = tServiceSettingsEnum.Dyn,
                                intgPd = tServiceSettingsEnum.Dyn
                            },
                            GOOSE = new tServiceWithMax() { max = (uint)Encs3mV3Constants.IEC61850_MAX_GoCB(_cfg.SettingsVersion) },
                            GSESettings = new tGSESettings()
                            {
                                cbName = tServiceSettingsEnum.Conf,
                                datSet = tServiceSettingsEnum.Conf,
                                appID = tServiceSettingsEnum.Conf,
                            },
                            ConfLNs = new tConfLNs()
                            {
                                fixPrefix = true,
                                fixLnInst = true
                            }
                        },

                        AccessPoint =
                        [
                            new tAccessPoint()
                            {
                                // Must match ConnectedAP.apName. The access point's only item is
                                // the server, which the data set pass after the initializer looks
                                // for as a tServer.
                                name = _cfg.Iec61850Model.Common.ApName,

                                Items =
                                [
                                    new tServer()
                                    {
                                        timeout = 30,

                                        Authentication = new tServerAuthentication(),

                                        LDevice = CreateLDs2003()
                                    }
                                ]
                            }
                        ]
                    }
                ],

                DataTypeTemplates = DataTypeTemplates2003(),
            };

            // Gets the LDevice array of the first tServer in the access point. CreateLDs2003 built
            // it from ListLogicalDevices in list order, so index i points to the same logical
            // device in the model.
            var _tLDevice = scl.IED[0].AccessPoint[0].Items
                .Where(x => x is tServer)
                .Select(x => (tServer)x)
                .Select(x => x.LDevice)
                .ToList()
                .FirstOrDefault();

            for (int i = 0; i < _tLDevice.Length; i++)
            {
                // This is the same position in the model list that produced _tLDevice[i].
                var ld = _cfg.Iec61850Model.Model.ListLogicalDevices[i];
                // LLN0 is taken without an Enable check, as in CreateLN02003, which also exports
                // it regardless of Enable.
                var lln0 = ld.Nodes
                    .Select(x => (LogicalNode)x)
                    .Where(x => x.LnType == LogicalNodeType.LLN0)
                    .ToList()
                    .FirstOrDefault();

                // Uses the same filter and order as CreateLNs2003 (enabled, not LLN0), so nodes[j]
                // is the model node behind _tLDevice[i].LN[j]. Changing either filter alone would
                // attach data sets to the wrong LN or run out of range.
                var nodes = ld.Nodes
                    .Select(x => (LogicalNode)x)
                    .Where(x => x.Enable && x.LnType != LogicalNodeType.LLN0)
                    .ToList();

                // LLN0
                _tLDevice[i].LN0.DataSet = GetDatasets2003(ld, lln0);

                // LN
                for (int j = 0; j < _tLDevice[i].LN.Length; j++)
                    _tLDevice[i].LN[j].DataSet = GetDatasets2003(ld, nodes[j]);
            }

            return scl;
        }

        /// <summary>
        /// Creates one tLDevice per model logical device, in list order and with no Enable filter.
        /// The data set pass in ToScl2003 indexes by this order.
        /// </summary>
        tLDevice[] CreateLDs2003()
        {
            var list = new List<tLDevice>();

            foreach (var node in _cfg.Iec61850Model.Model.ListLogicalDevices)
            {
                list.Add(CreateLD2003(node));
            }

            return list.ToArray();
        }

        /// <summary>
        /// inst is the device name. Building LN0 and LN also registers their LNodeType, DOType,
        /// DAType and EnumType templates as a side effect.
        /// </summary>
        tLDevice CreateLD2003(LogicalDevice ld)
        {
            return new tLDevice()
            {
                inst = ld.Name,
                LN0 = CreateLN02003(ld),
                LN = CreateLNs2003(ld)
            };
        }

        LN0 CreateLN02003(LogicalDevice ld)
        {
            // Each logical device is expected to hold an LLN0 node; lln0 is dereferenced below
            // without a check.
            var lln0 = (LogicalNode)ld.Nodes.Where(x => ((LogicalNode)x).LnType == LogicalNodeType.LLN0).FirstOrDefault();

            // The LLN0 type id has no instance number: device "LD1" with an empty prefix gives
            // "LD1.LLN0". All DO and DA type ids of LLN0 extend this root.
            string id = $"{ld.Name}.{lln0.Prefix}{lln0.LnType}";

            // The LNodeType is registered first; CreateDOIs2003 then adds the DOTypes under ids
            // that extend the same root.
            _tLNodeType.Add(CreateDataTemplateLN2003(id, ld, lln0));

            // GOOSE control blocks are placed only in LLN0, while report control blocks appear in
            // LLN0 and in every LN.
            return new LN0()
            {
                lnType = id,
                lnClass = "LLN0",
                inst = "",
                GSEControl = GetGseControl2003(ld),
                ReportControl = GetReports2003(ld, lln0),
                DOI = CreateDOIs2003(id, lln0)
            };
        }

        tLN[] CreateLNs2003(LogicalDevice ld)
        {
            var list = new List<tLN>();

            // Only enabled nodes are exported. LLN0 is skipped in the loop because CreateLN02003
            // handles it.
            var nodes = ld.Nodes.Select(x => (LogicalNode)x).Where(x => x.Enable).ToList();

            foreach (var node in nodes)
            {
                if (node.LnType != LogicalNodeType.LLN0)
                {
                    list.Add(CreateLN2003(ld, node));
                }
            }

            return list.ToArray();
        }

        tLN CreateLN2003(LogicalDevice ld, LogicalNode ln)
        {
            // The id joins device, prefix, class and instance: device "LD1", prefix "Q0", class
            // XCBR and instance "1" give "LD1.Q0XCBR1". FCDA2003 later rebuilds this id from a
            // data set member's name, so the format must stay in step with it.
            string id = $"{ld.Name}.{ln.Prefix}{ln.LnType}{ln.InstanceID}";

            _tLNodeType.Add(CreateDataTemplateLN2003(id, ld, ln));

            return new tLN()
            {
                lnType = id,
                lnClass = ln.LnType.ToString(),
                inst = ln.InstanceID,
                prefix = ln.Prefix,
                ReportControl = GetReports2003(ld, ln),
                DOI = CreateDOIs2003(id, ln)
            };
        }

        /// <summary>
        /// Returns DOI elements only for enabled DOs that have something to show, but registers a
        /// DOType for every enabled DO. The templates therefore cover the full enabled model even
        /// when no instance values are written.
        /// </summary>
        tDOI[] CreateDOIs2003(string id, LogicalNode ln)
        {
            var list = new List<tDOI>();

            // Every enabled child of a logical node is cast to CDC below, so these children must
            // be CDC instances.
            var nodes = ln.Nodes.Where(x => x.Enable).ToList();
            foreach (var node in nodes)
            {
                // The DOI is built before the check because CreateSubDOI2003 also registers nested
                // DOType and DAType templates. Those are needed even when the DOI itself is
                // dropped.
                var doi = CreateDOI2003(id, node);

                if (IsHasShowDAI(node))
                {
                    list.Add(doi);
                }

                _tDOType.Add(CreateDataTemplateDOType2003(id, (CDC)node));
            }

            return list.ToArray();
        }

        /// <summary>
        /// The DOI name is the plain node name. The path id passed down adds GetNodeId, which
        /// carries an index suffix when siblings share a name, so nested template ids match the
        /// ones from CreateDataTemplateDOType2003.
        /// </summary>
        tDOI CreateDOI2003(string id, ModelNode node)
        {
            return new tDOI()
            {
                name = node.Name,
                Items = CreateSubDOI2003(id + "." + GetNodeId(node), node)
            };
        }

        /// <summary>
        /// Works like CreateDOI2003 for nested data objects or structured attributes. The id grows
        /// by one dotted segment per level, e.g. "LD1.MMXU1.PhV" plus "phsA" gives
        /// "LD1.MMXU1.PhV.phsA".
        /// </summary>
        tSDI CreateSDI2003(string id, ModelNode node)
        {
            return new tSDI()
            {
                name = node.Name,
                Items = CreateSubDOI2003(id + "." + GetNodeId(node), node)
            };
        }

        /// <summary>
        /// Enumerations export their short description, the text of their EnumVal. NamPlt and
        /// PhyNam attributes listed below get fixed texts. Any other attribute uses ValueString,
        /// which may be null or empty and then gets filtered out by IsShowDAI.
        /// </summary>
        string GetValueDA(Iec61850DataAttribute da)
        {
            if (da is DA_ENUMERATED)
            {
                // With no selected enum value this yields null, which IsShowDAI treats as empty.
                return da.EnumValue?.ShortDescription;
            }
            else
            {
                if (da.ParentNode.Name == "NamPlt")
                {
                    switch (da.Name)
                    {
                        case "vendor":
                            return "Bramenia";

                        case "swRev":
                            return  _cfg.deviceInformation.firmwareVersion.ShortFormat;

                        case "d":
                            return "ENCS LN";

                        case "configRev":
                            return "1.0";

                        case "ldNs":
                            return "IEC 61850-7-4:2003";

                        default:
                            return da.ValueString;
                    }
                }
                else if (da.ParentNode.Name == "PhyNam")
                {
                    switch (da.Name)
                    {
                        case "vendor":
                            return "Bramenia";

                        default:
                            return da.ValueString;
                    }
                }
                return da.ValueString;
            }
        }

        /// <summary>
        /// Walks one level of enabled children. An attribute becomes a DAI when IsShowDAI passes.
        /// Any other child becomes an SDI after registering a DOType (for a CDC) or a DAType (for
        /// anything else) under id plus its node id, and then recurses through CreateSDI2003.
        /// </summary>
        tUnNaming[] CreateSubDOI2003(string id, ModelNode node)
        {
            var list = new List<tUnNaming>();

            var nodes = node.Nodes.Where(x => x.Enable).ToList();
            foreach (var item in nodes)
            {
                if (item is Iec61850DataAttribute)
                {
                    if (IsShowDAI((Iec61850DataAttribute)item))
                    {
                        // The DAI name is the plain attribute name, without the sibling index that
                        // GetNodeId adds.
                        list.Add(DAI2003(item.Name, GetValueDA((Iec61850DataAttribute)item)));
                    }
                }
                else
                {
                    if (item is CDC)
                    {
                        // A nested CDC is an SDO. Its DOType id equals the type that
                        // CreateDataTemplateDOTypeItem2003 writes into the parent's tSDO.
                        _tDOType.Add(CreateDataTemplateDOType2003(id, (CDC)item));
                    }
                    else
                    {
                        // Any other non-attribute child is a structured attribute. Its DAType id
                        // matches the type of the Struct tDA or tBDA written for it in the parent
                        // type.
                        _tDAType.Add(CreateDataTemplateDAType2003(id, item));
                    }

                    // The SDI is created even if it is dropped, so the recursion still registers
                    // templates for the deeper levels.
                    var sdi = CreateSDI2003(id, item);
                    if (IsHasShowDAI(item))
                    {
                        list.Add(sdi);
                    }
                }
            }
            return list.ToArray();
        }

        /// <summary>
        /// An attribute is written as a DAI only when its functional constraint is CF, DC or EX and
        /// its value is non-empty. Attributes with any other constraint, such as ST or MX, never
        /// get a DAI.
        /// </summary>
        bool IsShowDAI(Iec61850DataAttribute da)
        {
            return (da.TypeFC == TypeFunctionalConstrain.CF ||
                    da.TypeFC == TypeFunctionalConstrain.DC ||
                    da.TypeFC == TypeFunctionalConstrain.EX) &&
                    !string.IsNullOrEmpty(GetValueDA(da));
        }

        /// <summary>
        /// Returns true when the node itself has constraint CF, DC or EX, even if none of its
        /// values is non-empty. Otherwise it searches enabled descendants depth first and stops at
        /// the first hit. An attribute that fails IsShowDAI still counts if its own constraint is
        /// CF, DC or EX, because the second branch checks it again through IsHasShowDAI.
        /// </summary>
        bool IsHasShowDAI(ModelNode node)
        {
            if (node.TypeFC == TypeFunctionalConstrain.CF ||
                node.TypeFC == TypeFunctionalConstrain.DC ||
                node.TypeFC == TypeFunctionalConstrain.EX)
            {
                return true;
            }
            else
            {
                var nodes = node.Nodes.Where(x => x.Enable);

                foreach (var item in nodes)
                {
                    if (item is Iec61850DataAttribute && IsShowDAI((Iec61850DataAttribute)item))
                    {
                        return true;
                    }
                    else if (IsHasShowDAI(item))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Picks the configured data sets whose owner is exactly this device and node, compared
        /// with ==, and turns each member into an FCDA. FCDA2003 throws when a member cannot be
        /// resolved against the templates, which stops the whole export.
        /// </summary>
        tDataSet[] GetDatasets2003(LogicalDevice ld, LogicalNode ln)
        {
            return _cfg.Iec61850Model.DataSets.ListDataSets
                .Where(ds => ds.Ld == ld && ds.Ln == ln)
                .Select(ds =>
                {
                    var _ds = new tDataSet()
                    {
                        name = ds.Name,
                        FCDA = ds.Nodes.Select(FCDA2003).ToArray()
                    };

                    return _ds;
                })
                .ToArray();
        }

        /// <summary>
        /// Produces one GSE address block per GOOSE publisher across all logical devices, since
        /// they all sit under the single connected access point. The MAC keeps the fixed
        /// 01-0C-CD-01 prefix and appends two hex octets; APPID and VLAN id are uppercase hex
        /// padded to four and three digits, and priority is decimal. Octet5 0, Octet6 0x1F, APPID
        /// 0x3001, VID 5 and priority 4 give "01-0C-CD-01-00-1F", "3001", "005" and "4".
        /// </summary>
        tGSE[] GetGse2003()
        {
            return _cfg.Iec61850Model.GoosePublishers.ListGoosePublishers.Select(gp =>
            {
                var _gse = new tGSE()
                {
                    ldInst = gp.Ld?.Name,
                    cbName = gp.Name,
                    Address =
                    [
                        new tP_MACAddress() { type = "MAC-Address", Value = $"01-0C-CD-01-{gp.DstAddress.Octet5:X2}-{gp.DstAddress.Octet6:X2}" },
                        new tP_APPID()      { type = "APPID", Value = $"{gp.DstAddress.APPID:X4}" },
                        new tP_VLANID()     { type = "VLAN-ID", Value = $"{gp.DstAddress.VLAN.VID:X3}" },
                        new tP_VLANPRIORITY() { type = "VLAN-PRIORITY", Value = $"{gp.DstAddress.VLAN.User_priority}" }
                    ]
                };

                return _gse;
            }).ToArray();
        }

        /// <summary>
        /// Only publishers bound to this device, compared with ==, get a GSEControl in its LLN0,
        /// matching the ldInst and cbName pair written by GetGse2003. appID takes GoID unless it is
        /// null or empty, and falls back to GoIDCurrent. confRevSpecified is set so that
        /// XmlSerializer writes confRev even when it is zero.
        /// </summary>
        tGSEControl[] GetGseControl2003(LogicalDevice ld)
        {
            return _cfg.Iec61850Model.GoosePublishers.ListGoosePublishers.Where(gp => gp.Ld == ld).Select(gp =>
            {
                var _gsec = new tGSEControl()
                {
                    type = tGSEControlTypeEnum.GOOSE,
                    name = gp.Name,
                    appID = !string.IsNullOrEmpty(gp.GoID) ? gp.GoID : gp.GoIDCurrent,
                    datSet = gp.DataSet?.Name,

                    confRev = gp.ConfRev,
                    confRevSpecified = true,
                };

                return _gsec;
            }
            ).ToArray();
        }

        /// <summary>
        /// Builds the report control blocks owned by this device and node. rptID uses the same
        /// fallback as the GOOSE appID. bufOvfl and entryID are forced to false for unbuffered
        /// reports whatever the configuration says, and RptEnabled max is fixed at 1.
        /// </summary>
        tReportControl[] GetReports2003(LogicalDevice ld, LogicalNode ln)
        {
            return _cfg.Iec61850Model.Reports.ListReports.Where(r => r.Ld == ld && r.Ln == ln).Select(r =>
            {
                var _rpt = new tReportControl()
                {
                    name = r.Name,
                    datSet = r.DataSet?.Name,
                    rptID = !string.IsNullOrEmpty(r.RptID) ? r.RptID : r.RptIDCurrent,
                    intgPd = r.IntgPd,
                    confRev = r.ConfRev,
                    buffered = r.IsBuffered,
                    OptFields = new tReportControlOptFields()
                    {	// Порядок определен стандартом
                        seqNum = r.OptFlds.sequence_number,
                        timeStamp = r.OptFlds.report_time_stamp,
                        dataSet = r.OptFlds.data_set_name,
                        reasonCode = r.OptFlds.reason_for_inclusion,
                        dataRef = r.OptFlds.data_reference,
                        bufOvfl = r.IsBuffered ? r.OptFlds.buffer_overflow : false,
                        entryID = r.IsBuffered ? r.OptFlds.entryID : false,
                        configRef = r.OptFlds.conf_revision,
                        segmentation = r.OptFlds.segmentation,
                    },
                    RptEnabled = new tRptEnabled() { max = 1 },
                    TrgOps = new tTrgOps()
                    {	// Порядок определен стандартом
                        dchg = r.TrgOps.data_change,
                        qchg = r.TrgOps.quality_change,
                        dupd = r.TrgOps.data_update,
                        period = r.TrgOps.integrity
                    }
                };

                return _rpt;
            }
            ).ToArray();
        }

        /// <summary>
        /// Wraps one value in a single Val element. It is only called with values that passed
        /// IsShowDAI.
        /// </summary>
        tDAI DAI2003(string name, string value)
        {
            return new tDAI()
            {
                name = name,
                Val = [new tVal() { Value = value } ]
            };
        }

        /// <summary>
        /// Resolves a data set member into an FCDA. fcda.Name is '$'-separated: LN id, functional
        /// constraint, DO name, then any SDO and attribute names. The text of FullName before '/'
        /// is used to rebuild the LNodeType id. The templates decide where the DO path ends and the
        /// attribute path starts.
        /// </summary>
        tFCDA FCDA2003(DataSetParameter fcda)
        {
            string part1 = fcda.FullName.Split('/')[0];
            string[] part2 = fcda.Name.Split('$');
            string lnId = part2[0];
            string fc = part2[1];
            string doName = part2[2];
            int daNameIndex = 3;
            string daName = null;

            // Rebuilds the LNodeType id in the same format as CreateLN2003: FullName "LD1/…" and
            // Name "GGIO1$ST$Ind1$stVal" give "LD1.GGIO1".
            string id = part1 + "." + lnId;

            // Among types with that id, takes one whose lnClass occurs in the LN id, then reads
            // the type of the DO with the given name. A missing LNodeType throws here, and a
            // missing DO throws just after.
            string doTypeId = (_tLNodeType.Where(x => x.id == id)
                           .FirstOrDefault(x => lnId.Contains(x.lnClass))
                                   ?? throw new InvalidOperationException("LNodeType for " + id + " not found in data templates"))
                                           .DO.Where(x => x.name == doName)
                                               .FirstOrDefault()
                                                   ?.type;
            if (doTypeId == null)
            {
                throw new InvalidOperationException("DO " + doName + " not found in data templates " + id);
            }
            daNameIndex = 3;

            // Walks the names from index 3. While the current name is not an attribute of the
            // current DOType, it must be an SDO, and that SDO's type becomes the next DOType. For
            // "MMXU1$MX$PhV$phsA$cVal$mag$f", phsA is an SDO and cVal is an attribute, so the loop
            // stops at index 4.
            while (daNameIndex < part2.Length)
            {
                var doType = _tDOType.FirstOrDefault(x => x.id == doTypeId) ?? throw new InvalidOperationException("DOType " + doTypeId + " not found in data templates");
                var infDA = doType.Items.OfType<tAbstractDataAttribute>().FirstOrDefault(x => x.name == part2[daNameIndex]);
                if (infDA != null)
                {
                    break;
                }

                var infSDO = doType.Items.OfType<tSDO>().FirstOrDefault(x => x.name == part2[daNameIndex]) ?? throw new InvalidOperationException("SDO " + part2[daNameIndex] + " not found in data templates DO " + doType.id);

                doTypeId = infSDO.type;
                daNameIndex++;
            }
            // When SDOs were consumed, doName joins them to the DO with dots; in the example,
            // items 2 and 3 give "PhV.phsA". Replacing ".(" with "(" attaches a bracketed part
            // directly to the name before it.
            if (daNameIndex > 3)
            {
                doName = string.Join(".", part2, 2, daNameIndex - 2).Replace(".(", "(");
            }
            // The remaining items form the attribute path, "cVal.mag.f" in the example. When the
            // name ends at the DO, as in "GGIO1$ST$Ind1", daName stays null.
            if (part2.Length > daNameIndex)
            {
                daName = string.Join(".", part2, daNameIndex, Math.Max(1, part2.Length - daNameIndex));
            }

            // ldInst comes from the member's node, not from FullName. The pattern splits the LN id
            // into prefix, class and instance. The class is LLN0 at the end or four capitals, the
            // prefix is whatever precedes it, and the instance is the trailing digits. "Q0XCBR1"
            // gives prefix "Q0" and class "XCBR"; "LLN0" gives an empty prefix, class "LLN0" and
            // no lnInst. fc must be a tFCEnum member name such as ST, or Enum.Parse throws.
            return new tFCDA()
            {
                ldInst = fcda.Node.GetLd().Name,
                prefix = Regex.Replace(lnId, @"(\w*)(LLN0$|[A-Z]{4})(\d*)", "$1"),
                lnClass = Regex.Replace(lnId, @"(\w*)(LLN0$|[A-Z]{4})(\d*)", "$2"),
                lnInst = lnId == "LLN0" ? null : Regex.Match(lnId, @"\d*$").Value,
                doName = doName,
                daName = daName,
                fc = (tFCEnum)Enum.Parse(typeof(tFCEnum), fc),
            };
        }

        /// <summary>
        /// Turns a null name from GetNodeName into an empty segment, so id concatenation never
        /// inserts null.
        /// </summary>
        string GetNodeId(ModelNode node) //  Id DO, SDO, SG, or SE
        {
            return GetNodeName(node) ?? "";
        }

        /// <summary>
        /// Adds a 1-based position when siblings share the name: three children named "Ind" give
        /// "Ind1", "Ind2" and "Ind3", while a lone child keeps its name. The count includes
        /// disabled siblings, since ParentNode.Nodes is not filtered, so indexes do not shift when
        /// a sibling is switched off.
        /// </summary>
        string GetNodeName(ModelNode node) //  Name for DO, SDO, SG, or SE
        {
            var nodes = node.ParentNode.Nodes.Where(x => x.Name == node.Name).ToList();
            int sequenseCount = nodes.Count;
            int selfIndexOfSequense = nodes.IndexOf(node);
            if (sequenseCount > 1)
                return $"{node.Name}{selfIndexOfSequense + 1}";
            else
                return node.Name;
        }

        /// <summary>
        /// Maps the model's functional constraint to the schema enum one to one. Any value without
        /// a case is exported as EX.
        /// </summary>
        tFCEnum GetNodeFC(ModelNode node)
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
                case TypeFunctionalConstrain.EX: return tFCEnum.EX;

                default: return tFCEnum.EX;
            }
        }

        /// <summary>
        /// Copies the lists into arrays at call time and drops null entries. Anything added
        /// afterwards is not exported, which is why ToScl2003 builds this after the IED section.
        /// </summary>
        tDataTypeTemplates DataTypeTemplates2003()
        {
            return new tDataTypeTemplates()
            {
                LNodeType = _tLNodeType.Where(x => x != null).ToArray(),
                DOType = _tDOType.Where(x => x != null).ToArray(),
                DAType = _tDAType.Where(x => x != null).ToArray(),
                EnumType = _tEnumType.Where(x => x != null).ToArray(),
            };
        }

        /// <summary>
        /// The LNodeType lists one DO per enabled data object of the node, and their types point at
        /// the DOTypes that CreateDOIs2003 registers under the same ids.
        /// </summary>
        tLNodeType CreateDataTemplateLN2003(string id, LogicalDevice ld, LogicalNode ln)
        {
            return new tLNodeType()
            {
                id = id,
                lnClass = ln.LnType.ToString(),
                DO = CreateDataTemplateDOs2003(id, ln)
            };
        }

        tDO[] CreateDataTemplateDOs2003(string id, LogicalNode ln)
        {
            var list = new List<tDO>();

            var nodes = ln.Nodes.Where(x => x.Enable).ToList();
            foreach (var item in nodes)
            {
                list.Add(CreateDataTemplateDO2003(id, item));
            }

            return list.ToArray();
        }

        /// <summary>
        /// type is the DOType id: "LD1.GGIO1" plus "Ind1" gives "LD1.GGIO1.Ind1". The name uses the
        /// same indexed form, so repeated DOs appear as separate names.
        /// </summary>
        tDO CreateDataTemplateDO2003(string id, ModelNode node)
        {
            return new tDO()
            {
                type = id + "." + GetNodeId(node),
                name = GetNodeName(node)
            };
        }

        /// <summary>
        /// cdc is the enum name of the node's class. Items are built under the DOType's own id, so
        /// nested types continue the dotted path.
        /// </summary>
        tDOType CreateDataTemplateDOType2003(string id, CDC node)
        {
            string _id = id + "." + GetNodeId(node);

            return new tDOType()
            {
                id = _id,
                cdc = node.cdc.ToString(),
                Items = CreateDataTemplateDOTypeItems2003(_id, node),
            };
        }

        tBaseElement[] CreateDataTemplateDOTypeItems2003(string id, ModelNode node)
        {
            var list = new List<tBaseElement>();

            var nodes = node.Nodes.Where(x => x.Enable).ToList();

            // A DO containing ctlModel gets extra CO attributes chosen by its model. Their ctlVal
            // type is derived from the sibling stVal; without one they are not added.
            bool isCtlModel = false;
            DA_CtlModels_Value_Enum ctlModel = DA_CtlModels_Value_Enum.status_only;
            foreach (var item in nodes)
            {
                if (item.Name == "ctlModel")
                {
                    isCtlModel = true;
                    // The SeqIndex of the selected value is cast straight to
                    // DA_CtlModels_Value_Enum, so that enum must follow the order of the ctlModel
                    // value list. A ctlModel without a selected value throws here, and if several
                    // children are named ctlModel the last one wins.
                    ctlModel = (DA_CtlModels_Value_Enum)((DA_ENUMERATED)item).EnumValue.SeqIndex;
                }
                list.Add(CreateDataTemplateDOTypeItem2003(id, item));
            }
            // The CO attributes are appended after all regular items, so the DOType lists them
            // last.
            var stVal = nodes.Where(x => x.Name == "stVal").FirstOrDefault();
            if (isCtlModel && stVal != null)
            {
                list.AddRange(CreateDataTemplateDA_CO_Item2003(id, ctlModel, stVal));
            }

            return list.ToArray();
        }

        /// <summary>
        /// Picks the element by node kind. A CDC becomes an SDO, and a data object becomes a Struct
        /// attribute that refers to a DAType. An enumeration becomes an attribute with its own
        /// EnumType registered under the same id. Any other node becomes a basic attribute, typed
        /// by the first name of its basic type, with no type reference. The last branch casts to
        /// Iec61850DataAttribute, so every other node kind must be one.
        /// </summary>
        tBaseElement CreateDataTemplateDOTypeItem2003(string id, ModelNode node)
        {
            string _id = id + "." + GetNodeId(node);
            if (node is CDC)
            {
                return new tSDO()
                {
                    type = _id,
                    name = node.Name
                };
            }
            else if (node is Iec61850DataObject)
            {
                return new tDA()
                {
                    fc = GetNodeFC(node),
                    bType = "Struct",
                    type = _id,
                    name = node.Name
                };
            }
            else if (node is DA_ENUMERATED)
            {
                _tEnumType.Add(CreateDataTemplateEnumType2003(_id, (DA_ENUMERATED)node));
                return new tDA()
                {
                    fc = GetNodeFC(node),
                    bType = ((Iec61850DataAttribute)node).bType.FirstName(),
                    type = _id,
                    name = node.Name
                };
            }
            else
            {
                return new tDA()
                {
                    fc = GetNodeFC(node),
                    bType = ((Iec61850DataAttribute)node).bType.FirstName(),
                    name = node.Name
                };
            }
        }

        /// <summary>
        /// Chooses the CO members by control model. Both direct models get Oper; SBO with normal
        /// security gets SBO, Oper and Cancel; SBO with enhanced security gets SBOw, Oper and
        /// Cancel. status_only, or any other model, adds nothing.
        /// </summary>
        tBaseElement[] CreateDataTemplateDA_CO_Item2003(
                                                        string id,
                                                        DA_CtlModels_Value_Enum ctlModel,
                                                        ModelNode stVal
                                                        )
        {
            var list = new List<tDA>();

            if (ctlModel == DA_CtlModels_Value_Enum.direct_with_normal_security ||
                ctlModel == DA_CtlModels_Value_Enum.direct_with_enhanced_security
                )
                                 
            {
                list.Add(CreateDataTemplateDA_CO_Oper_2003(id, stVal));
            }
            else if (ctlModel == DA_CtlModels_Value_Enum.sbo_with_normal_security)
            {
                list.Add(CreateDataTemplateDA_CO_SBO_2003(id, stVal));
                list.Add(CreateDataTemplateDA_CO_Oper_2003(id, stVal));
                list.Add(CreateDataTemplateDA_CO_Cancel_2003(id, stVal));
            }
            else if (ctlModel == DA_CtlModels_Value_Enum.sbo_with_enhanced_security)
            {
                list.Add(CreateDataTemplateDA_CO_SBOw_2003(id, stVal));
                list.Add(CreateDataTemplateDA_CO_Oper_2003(id, stVal));
                list.Add(CreateDataTemplateDA_CO_Cancel_2003(id, stVal));
            }

            var result = list.ToArray();

            return result;
        }

        /// <summary>
        /// SBO is a plain ObjRef attribute and registers no DAType.
        /// </summary>
        tDA CreateDataTemplateDA_CO_SBO_2003(string id, ModelNode stVal)
        {
            return new tDA()
            {
                fc = tFCEnum.CO,
                bType = "ObjRef",
                name = "SBO"
            };
        }

        /// <summary>
        /// Registers a DAType whose id is the DOType id plus ".SBOw", e.g. "LD1.CSWI1.Pos.SBOw". It
        /// holds ctlVal, origin, ctlNum, T, Test and Check, and the method returns the Struct
        /// attribute that refers to it.
        /// </summary>
        tDA CreateDataTemplateDA_CO_SBOw_2003(string id, ModelNode stVal)
        {
            string _id = id + ".SBOw";

            _tDAType.Add(new tDAType()
            {
                id = _id,
                BDA =
                [
                    CreateDataTemplateDA_CO_ctlVal_2003(id, stVal),
                    CreateDataTemplateDA_CO_Originator_2003(id),
                    CreateDataTemplateDA_CO_ctlNum_2003(),
                    CreateDataTemplateDA_CO_T_2003(),
                    CreateDataTemplateDA_CO_Test_2003(),
                    CreateDataTemplateDA_CO_Check_2003(),
                ],
            });

            return new tDA()
            {
                fc = tFCEnum.CO,
                bType = "Struct",
                type = _id,
                name = "SBOw"
            };
        }

        /// <summary>
        /// Uses the same layout as SBOw under id plus ".Oper". Each DOType with a direct or SBO
        /// model gets its own Oper DAType.
        /// </summary>
        tDA CreateDataTemplateDA_CO_Oper_2003(string id, ModelNode stVal)
        {
            string _id = id + ".Oper";

            _tDAType.Add(new tDAType()
            {
                id = _id,
                BDA =
                [
                    CreateDataTemplateDA_CO_ctlVal_2003(id, stVal),
                    CreateDataTemplateDA_CO_Originator_2003(id),
                    CreateDataTemplateDA_CO_ctlNum_2003(),
                    CreateDataTemplateDA_CO_T_2003(),
                    CreateDataTemplateDA_CO_Test_2003(),
                    CreateDataTemplateDA_CO_Check_2003()
                ],
            });

            return new tDA()
            {
                fc = tFCEnum.CO,
                bType = "Struct",
                type = _id,
                name = "Oper"
            };
        }

        /// <summary>
        /// Cancel carries the same members as Oper except Check.
        /// </summary>
        tDA CreateDataTemplateDA_CO_Cancel_2003(string id, ModelNode stVal)
        {
            string _id = id + ".Cancel";

            _tDAType.Add(new tDAType()
            {
                id = _id,
                BDA =
                [
                    CreateDataTemplateDA_CO_ctlVal_2003(id, stVal),
                    CreateDataTemplateDA_CO_Originator_2003(id),
                    CreateDataTemplateDA_CO_ctlNum_2003(),
                    CreateDataTemplateDA_CO_T_2003(),
                    CreateDataTemplateDA_CO_Test_2003()
                ],
            });

            return new tDA()
            {
                fc = tFCEnum.CO,
                bType = "Struct",
                type = _id,
                name = "Cancel"
            };
        }

        /// <summary>
        /// ctlVal takes its type from stVal. Its id is stVal's id with "stVal" replaced by
        /// "ctlVal", so "LD1.CSWI1.Pos.stVal" becomes "LD1.CSWI1.Pos.ctlVal". The replacement acts
        /// on the whole id string.
        /// </summary>
        tBDA CreateDataTemplateDA_CO_ctlVal_2003(string id, ModelNode node)
        {
            string _id = id + "." + GetNodeId(node);
            _id = _id.Replace("stVal", "ctlVal");

            if (node is Iec61850DataObject)
            {
                return new tBDA()
                {
                    bType = "Struct",
                    type = _id,
                    name = "ctlVal"
                };
            }
            else if (node is DA_ENUMERATED)
            {
                // Oper, SBOw and Cancel all call this, so the id check keeps one EnumType per
                // ctlVal, with values copied from stVal's enumeration.
                if (_tEnumType.Where(x => x.id == _id).ToList().Count == 0)
                {
                    _tEnumType.Add(CreateDataTemplateEnumType2003(_id, (DA_ENUMERATED)node));
                }
                return new tBDA()
                {
                    bType = ((Iec61850DataAttribute)node).bType.FirstName(),
                    type = _id,
                    name = "ctlVal"
                };
            }
            else
            {
                // A Dbpos stVal is controlled through a BOOLEAN ctlVal. Every other basic type is
                // used unchanged and needs no type reference.
                return new tBDA()
                {
                    bType = ((Iec61850DataAttribute)node).bType.FirstName() == "Dbpos"
                        ? "BOOLEAN"
                        : ((Iec61850DataAttribute)node).bType.FirstName(),
                    name = "ctlVal"
                };
            }
        }

        /// <summary>
        /// Creates one originator DAType per DOType, with id plus ".Originator"; the id check lets
        /// Oper, SBOw and Cancel share it. The member itself is named origin.
        /// </summary>
        tBDA CreateDataTemplateDA_CO_Originator_2003(string id)
        {
            string _id = id + ".Originator";

            if (_tDAType.Where(x => x.id == _id).ToList().Count == 0)//IEC 61850-8-1:2007 это struct, IEC 61850-8-1:2012 это BDA
            {
                _tDAType.Add(CreateDataTemplateDA_CO_Originator_Struct_2003(_id));
            }

            return new tBDA()
            {
                bType = "Struct",
                type = _id,
                name = "origin"
            };
        }
        tDAType CreateDataTemplateDA_CO_Originator_Struct_2003(string id)
        {
            // OriginatorCategoryKind is one enum id shared by all DOTypes and is added only once.
            // Enum2003 numbers the names from 0, so not-supported is 0 and process is 8.
            if (_tEnumType.Where(x => x.id == "OriginatorCategoryKind").ToList().Count == 0)
            {
                _tEnumType.Add(new tEnumType()
                {
                    id = "OriginatorCategoryKind",
                    EnumVal = Enum2003(0,
                                       [
                                           "not-supported",
                                           "bay-control",
                                           "station-control",
                                           "remote-control",
                                           "automatic-bay",
                                           "automatic-station",
                                           "automatic-remote",
                                           "maintenance",
                                           "process"
                                       ]
                                       )
                });
            }

            // orCat refers to the shared enum; orIdent is a plain Octet64.
            return new tDAType()
            {
                id = id,
                BDA =
                [
                    new() { bType = "Enum", type = "OriginatorCategoryKind", name = "orCat" },
                    new() { bType = "Octet64", name = "orIdent" }
                ],
            };
        }

        /// <summary>
        /// ctlNum, T, Test and Check are fixed basic members with no type reference.
        /// </summary>
        tBDA CreateDataTemplateDA_CO_ctlNum_2003()
        {
            return new tBDA()
            {
                bType = "INT8U",
                name = "ctlNum",
            };
        }

        tBDA CreateDataTemplateDA_CO_T_2003()
        {
            return new tBDA()
            {
                bType = "Timestamp",
                name = "T"
            };
        }

        tBDA CreateDataTemplateDA_CO_Test_2003()
        {
            return new tBDA()
            {
                bType = "BOOLEAN",
                name = "Test"
            };
        }

        tBDA CreateDataTemplateDA_CO_Check_2003()
        {
            return new tBDA()
            {
                bType = "Check",
                name = "Check"
            };
        }

        /// <summary>
        /// Builds the DAType for one structured attribute level. The id continues the path, e.g.
        /// "LD1.MMXU1.PhV.phsA" plus "cVal", and the members come from the enabled children.
        /// </summary>
        tDAType CreateDataTemplateDAType2003(string id, ModelNode node)
        {
            string _id = id + "." + GetNodeId(node);

            return new tDAType()
            {
                id = _id,
                BDA = CreateDataTemplateDATypeItems2003(_id, node),
            };
        }

        tBDA[] CreateDataTemplateDATypeItems2003(string id, ModelNode node)
        {
            var list = new List<tBDA>();

            var nodes = node.Nodes.Where(x => x.Enable).ToList();
            foreach (var item in nodes)
            {
                list.Add(CreateDataTemplateDATypeItem2003(id, item));
            }

            return list.ToArray();
        }

        /// <summary>
        /// Makes the same three-way choice as for DOType items, but produces BDA elements. A nested
        /// data object becomes a Struct member whose DAType CreateSubDOI2003 registers under the
        /// same id.
        /// </summary>
        tBDA CreateDataTemplateDATypeItem2003(string id, ModelNode node)
        {
            string _id = id + "." + GetNodeId(node);

            if (node is Iec61850DataObject)
            {
                return new tBDA()
                {
                    bType = "Struct",
                    type = _id,
                    name = node.Name
                };
            }
            else if (node is DA_ENUMERATED)
            {
                // Each enumerated member gets its own EnumType id, so identical value lists in
                // different places are written separately.
                _tEnumType.Add(CreateDataTemplateEnumType2003(_id, (DA_ENUMERATED)node));
                return new tBDA()
                {
                    bType = ((Iec61850DataAttribute)node).bType.FirstName(),
                    type = _id,
                    name = node.Name
                };
            }
            else
            {
                return new tBDA()
                {
                    bType = ((Iec61850DataAttribute)node).bType.FirstName(),
                    name = node.Name
                };
            }
        }

        tEnumType CreateDataTemplateEnumType2003(string id, DA_ENUMERATED node)
        {
            return new tEnumType()
            {
                id = id,
                EnumVal = CreateDataTemplateEnumTypeVal2003(node),
            };
        }

        /// <summary>
        /// ord is the value's Index as text, and the value text is its ShortDescription. GetValueDA
        /// writes the same text into DAIs, so instance values match the enum entries.
        /// </summary>
        tEnumVal[] CreateDataTemplateEnumTypeVal2003(DA_ENUMERATED node)
        {
            var list = new List<tEnumVal>();

            var values = node?.ListValues;
            foreach (var item in values)
            {
                list.Add(new tEnumVal() { ord = $"{item.Index}", Value = item.ShortDescription });
            }

            return list.ToArray();
        }

        /// <summary>
        /// Numbers the names consecutively from offset: offset 0 with three names gives ords 0, 1
        /// and 2.
        /// </summary>
        static tEnumVal[] Enum2003(int offset, string[] ss)
        {
            return [.. ss.Select((val, i) => new tEnumVal() { ord = $"{offset + i}", Value = val })];
        }
    }
}
