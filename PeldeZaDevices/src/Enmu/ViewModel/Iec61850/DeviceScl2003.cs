/*
 * Builds an IEC 61850 SCL document from the device configuration held in the view model and writes
 * it out with XmlSerializer; the document has a header, the communication section, one IED with
 * its services and logical devices, and the data type templates. Export calls ToScl2003, which
 * builds every logical device first. While each logical node, data object and nested structure is
 * turned into instance elements, matching LNodeType, DOType, DAType and EnumType templates are
 * appended to four shared lists. Template ids are dotted paths such as "LD0.MMXU1.PhV.phsA", and
 * later steps find templates by rebuilding those strings. Data sets are attached last, because
 * resolving each data set member walks the finished templates.
 */
using PeldeZa.Extensions;
namespace PeldeZa.Devices.Enmu.ViewModel.Iec61850
{
    using System;
    using System.Linq;
    using System.IO;
    using Es.Devices.Common.Protocols.Iec61850.Scl;
    using System.Windows.Controls;
    using System.Xml.Serialization;
    using Es.Devices.Common.Protocols.Iec61850;
    using PeldeZa.Devices.Enmu.Model;
    using System.Collections.Generic;
    using System.Text.RegularExpressions;

    /// <summary>
    /// Класс DeviceScl2003
    /// </summary>
    internal class DeviceScl2003 : DeviceScl
    {
        /// <summary>
        /// Поле _tLNodeType
        /// </summary>
        private List<tLNodeType> _tLNodeType;

        /// <summary>
        /// Поле _tDOType
        /// </summary>
        private List<tDOType> _tDOType;

        /// <summary>
        /// Поле _tDAType
        /// </summary>
        private List<tDAType> _tDAType;

        /// <summary>
        /// Поле _tEnumType
        /// </summary>
        private List<tEnumType> _tEnumType;
        /// <summary>
        /// Конструктор DeviceScl2003
        /// </summary>
        /// <param name="cfg">EnmuViewModel cfg</param>
        /// <param name="toolID">string toolID</param>
        public DeviceScl2003(EnmuViewModel cfg, string toolID) : base(cfg, toolID)
        {
            // The four template lists are created once here and are only appended to afterwards.
            // The builder methods below add to them as a side effect, and DataTypeTemplates2003
            // copies them into the output.
            _tLNodeType = new List<tLNodeType>() { };
            _tDOType = new List<tDOType>() { };
            _tDAType = new List<tDAType>() { };
            _tEnumType = new List<tEnumType>() { };
        }

        /// <summary>
        /// Метод Import
        /// </summary>
        /// <param name="reader">TextReader reader</param>
        protected override void Import(TextReader reader)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Метод Validate
        /// </summary>
        /// <returns>ValidationResult</returns>
        protected override ValidationResult Validate()
        {
            return new ValidationResult(true, null);
        }

        /// <summary>
        /// Метод Export
        /// </summary>
        /// <param name="writer">TextWriter writer</param>
        protected override void Export(TextWriter writer)
        {
            // A null writer is rejected before any model work starts, so the template lists get no
            // entries in that case.
            if (writer == null)
            {
                throw new ArgumentNullException(nameof(writer));
            }

            // The serializer writes the whole SCL object graph that ToScl2003 returns. Building
            // that graph is the step that fills the template lists.
            XmlSerializer x = new XmlSerializer(typeof(SCL));
            x.Serialize(writer, ToScl2003());
        }

        /// <summary>
        /// Метод ToScl2003
        /// </summary>
        /// <returns>SCL</returns>
        private SCL ToScl2003()
        {
            // Object initializer members are assigned in the order they are written. IED, whose
            // CreateLDs2003 call fills the template lists, is therefore built before
            // DataTypeTemplates2003 reads them. If DataTypeTemplates were placed above IED, the
            // templates would be taken from lists that are still empty.
            SCL scl = new SCL()
            {
                Header = new tHeader() { id = PeldeZa.Properties.OEM.EnmuD, version = "1.0.0", revision = "", toolID = _toolID, nameStructure = tHeaderNameStructure.IEDName },
                Communication = new tCommunication()
                {
                    desc = "",
                    SubNetwork = new tSubNetwork[]
                    {
                        new tSubNetwork()
                        {
                            // A single subnetwork holds one connected access point. Its address
                            // reads the first LAN entry, so that list must contain at least one
                            // element. Selectors are zero padded: a T or S selector of 1 becomes
                            // "0001", and a P selector of 1 becomes "00000001".
                            type = "8-MMS", name = "NONE", desc = "",
                            ConnectedAP = new tConnectedAP[]
                            {
                                new tConnectedAP() {iedName = _cfg.Iec61850Model.Common.IedName, apName = _cfg.Iec61850Model.Common.ApName, desc = "",
                                    Address = new tP[]
                                    {
                                        new tP_IP() { type = "IP", Value = _cfg.NetWorkLans.ListNetWorkLans[0].MyIP.IPstring },
                                        new tP_IPSUBNET() { type = "IP-SUBNET", Value = _cfg.NetWorkLans.ListNetWorkLans[0].Subnet.IPstring },
                                        new tP_IPGATEWAY() { type = "IP-GATEWAY", Value = _cfg.NetWorkLans.ListNetWorkLans[0].Gateway.IPstring },
                                        new tP_OSITSEL() { type = "OSI-TSEL", Value = _cfg.Iec61850Model.Mms.T_Selector.ToString("0000") },
                                        new tP_OSISSEL() { type = "OSI-SSEL", Value = _cfg.Iec61850Model.Mms.S_Selector.ToString("0000") },
                                        new tP_OSIPSEL() { type = "OSI-PSEL", Value = _cfg.Iec61850Model.Mms.P_Selector.ToString("00000000") },
                                        new tP() { type = "OSI-AP-Title", Value = _cfg.Iec61850Model.Mms.AP_Title },
                                        new tP_OSIAEQualifier() { type = "OSI-AE-Qualifier", Value = _cfg.Iec61850Model.Mms.AE_Qualifer.ToString() },
                                    },
                                    GSE = GetGse2003(),
                                }
                            }
                        }
                    }
                },
                IED = new tIED[]
                {
                    new tIED()
                    {
                        // The IED and the connected access point take the same IED name and access
                        // point name from the common settings. The data set, report and GOOSE
                        // limits in the services block are looked up by SettingsVersion. Report
                        // control block names are marked fixed by configuration, while data set,
                        // report id, option fields, triggers and integrity period are marked
                        // dynamic. All GOOSE settings are marked fixed.
                        name = _cfg.Iec61850Model.Common.IedName,
                        type = "ENMU-D",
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
                            ConfDataSet = new tServiceWithMaxAndMaxAttributes() { max = (uint)EnmuConstants.IEC61850_MAX_DATASET(_cfg.SettingsVersion), maxAttributes = (uint)EnmuConstants.IEC61850_MAX_DATASET_PARAMETERS(_cfg.SettingsVersion) },
                            DynDataSet = new tServiceWithMaxAndMaxAttributes() { max = (uint)EnmuConstants.IEC61850_MAX_DATASET(_cfg.SettingsVersion), maxAttributes = (uint)EnmuConstants.IEC61850_MAX_DATASET_PARAMETERS(_cfg.SettingsVersion) },
                            ReadWrite = new tServiceYesNo(),
                            ConfReportControl = new tServiceWithMax() { max = (uint)EnmuConstants.IEC61850_MAX_RCB(_cfg.SettingsVersion) },
                            ReportSettings = new tReportSettings()
                            {
                                cbName = tServiceSettingsEnum.Conf,
                                datSet = tServiceSettingsEnum.Dyn,
                                rptID = tServiceSettingsEnum.Dyn,
                                optFields = tServiceSettingsEnum.Dyn,
                                trgOps = tServiceSettingsEnum.Dyn,
                                intgPd = tServiceSettingsEnum.Dyn,
                            },
                            GetCBValues = new tServiceYesNo(),
                            GOOSE = new tServiceWithMax() { max = (uint)EnmuConstants.IEC61850_MAX_GoCB(_cfg.SettingsVersion) },
                            GSESettings = new tGSESettings()
                            {
                                cbName = tServiceSettingsEnum.Conf,
                                datSet = tServiceSettingsEnum.Conf,
                                appID = tServiceSettingsEnum.Conf,
                            },
                            ConfLNs = new tConfLNs() { fixPrefix = true, fixLnInst = true },
                        },
                        AccessPoint = new tAccessPoint[]
                        {
                            new tAccessPoint()
                            {
                                // The access point holds one server with a timeout of 30. Its
                                // LDevice array is built here, and that is the step that fills the
                                // template lists.
                                name = _cfg.Iec61850Model.Common.ApName,
                                Items = new tUnNaming[]
                                {
                                    new tServer() { timeout = 30, Authentication = new tServerAuthentication(), LDevice = CreateLDs2003() },
                                }
                            }
                        }
                    },
                },
                DataTypeTemplates = DataTypeTemplates2003(),
            };


            // Takes the LDevice array of the first server item. Its entries were built from
            // ListLogicalDevices in the same order, so index i below names the same device in both
            // collections.
            var ld = scl.IED[0].AccessPoint[0].Items.Where(x => x is tServer).Select(x => (tServer)x).Select(x => x.LDevice).ToList().FirstOrDefault();
            for (int i = 0; i < ld.Length; i++)
            {
                var logicalDevice = _cfg.Iec61850Model.Model.ListLogicalDevices[i];

                // The LLN0 lookup and the list of enabled non-LLN0 nodes repeat the filters used
                // in CreateLN02003 and CreateLNs2003. As a result, lns[j] is the model node from
                // which ld[i].LN[j] was built.
                var lln0 = logicalDevice.Nodes.Select(x => (LogicalNode)x).Where(x => x.LnType == LogicalNodeType.LLN0).ToList().FirstOrDefault();
                var lns = logicalDevice.Nodes.Select(x => (LogicalNode)x).Where(x => x.LnType != LogicalNodeType.LLN0 && x.Enable).ToList();

                // Data sets are attached only at this point because FCDA2003 resolves each member
                // against _tLNodeType and _tDOType. Those lists hold the templates of every node
                // only after all logical devices exist, and a member may point into any node.
                ld[i].LN0.DataSet = GetDatasets2003(logicalDevice, lln0);
                for (int j = 0; j < ld[i].LN.Length; j++)
                {
                    ld[i].LN[j].DataSet = GetDatasets2003(logicalDevice, lns[j]);
                }
            }
            return scl;
        }

        /// <summary>
        /// Метод CreateLDs2003
        /// </summary>
        /// <returns>tLDevice[]</returns>
        private tLDevice[] CreateLDs2003()
        {
            // One tLDevice is built per configured logical device, in list order. ToScl2003 relies
            // on that order when it attaches data sets by index.
            List<tLDevice> lds = new List<tLDevice>() { };

            foreach (var ld in _cfg.Iec61850Model.Model.ListLogicalDevices)
            {
                lds.Add(CreateLD2003(ld));
            }

            return lds.ToArray();
        }

        /// <summary>
        /// Метод CreateLD2003
        /// </summary>
        /// <param name="ld">LogicalDevice ld</param>
        /// <returns>tLDevice</returns>
        private tLDevice CreateLD2003(LogicalDevice ld)
        {
            // inst is the device name, which also begins every template id built beneath this
            // device.
            return new tLDevice()
            {
                inst = ld.Name,
                LN0 = CreateLN02003(ld),
                LN = CreateLNs2003(ld),
            };
        }

        /// <summary>
        /// Метод CreateLN02003
        /// </summary>
        /// <param name="ld">LogicalDevice ld</param>
        /// <returns>LN0</returns>
        private LN0 CreateLN02003(LogicalDevice ld)
        {
            // The first node whose class is LLN0 becomes LN0. Every node is cast to LogicalNode,
            // and Enable is not checked here. The type id has no instance number: device LD0 with
            // an empty prefix gives "LD0.LLN0".
            var lln0 = (LogicalNode)ld.Nodes.Where(x => ((LogicalNode)x).LnType == LogicalNodeType.LLN0).FirstOrDefault();

            string lnTypeId = $"{ld.Name}.{lln0.Prefix}{lln0.LnType}";
            _tLNodeType.Add(CreateDataTemplateLN2003(lnTypeId, ld, lln0));

            // GOOSE control blocks are written only on LN0. Report controls go on whichever node
            // each report names.
            return new LN0()
            {
                lnType = lnTypeId,
                lnClass = "LLN0",
                inst = "",
                GSEControl = GetGseControl2003(ld),
                ReportControl = GetReports2003(ld, lln0),
                DOI = CreateDOIs2003(lnTypeId, lln0),
            };
        }

        /// <summary>
        /// Метод CreateLNs2003
        /// </summary>
        /// <param name="ld">LogicalDevice ld</param>
        /// <returns>tLN[]</returns>
        private tLN[] CreateLNs2003(LogicalDevice ld)
        {
            List<tLN> lns = new List<tLN>() { };

            // Only enabled nodes are written. LLN0 is skipped because CreateLN02003 has already
            // written it as LN0.
            var nodes = ld.Nodes.Select(x => (LogicalNode)x).Where(x => x.Enable).ToList();

            foreach (var node in nodes)
            {
                var ln = node;
                if (ln.LnType != LogicalNodeType.LLN0)
                {
                    lns.Add(CreateLN2003(ld, ln));
                }
            }

            return lns.ToArray();
        }

        /// <summary>
        /// Метод CreateLN2003
        /// </summary>
        /// <param name="ld">LogicalDevice ld</param>
        /// <param name="ln">LogicalNode ln</param>
        /// <returns>tLN</returns>
        private tLN CreateLN2003(LogicalDevice ld, LogicalNode ln)
        {
            // Each logical node instance gets its own LNodeType, whose id joins device, prefix,
            // class and instance. Device LD0, prefix Q0, class MMXU and instance 1 give
            // "LD0.Q0MMXU1". FCDA2003 rebuilds this id from a data set member path, so the two
            // formats must stay in step.
            string lnTypeId = $"{ld.Name}.{ln.Prefix}{ln.LnType}{ln.InstanceID}";
            _tLNodeType.Add(CreateDataTemplateLN2003(lnTypeId, ld, ln));

            return new tLN()
            {
                lnType = lnTypeId,
                lnClass = ln.LnType.ToString(),
                inst = ln.InstanceID,
                prefix = ln.Prefix,
                ReportControl = GetReports2003(ld, ln),
                DOI = CreateDOIs2003(lnTypeId, ln),
            };
        }

        /// <summary>
        /// Метод CreateDOIs2003
        /// </summary>
        /// <param name="id">string id</param>
        /// <param name="ln">LogicalNode ln</param>
        /// <returns>tDOI[]</returns>
        private tDOI[] CreateDOIs2003(string id, LogicalNode ln)
        {
            List<tDOI> tDOIs = new List<tDOI>() { };

            // A DOI is built for each enabled data object even when that DOI is later dropped.
            // Building it recursively registers the DOType and DAType templates of nested
            // structures. The DOI itself is kept only if it has something to show.
            var lns = ln.Nodes.Select(x => x).Where(x => x.Enable).ToList();
            foreach (var node in lns)
            {
                var doi = CreateDOI2003(id, node);
                if (IsHasShowDAI(node))
                {
                    tDOIs.Add(doi);
                }

                // Every enabled child is cast to CDC, so all enabled children of a logical node
                // must be common data classes. The DOType id is the LNodeType id plus the child's
                // numbered name, which matches the type written by CreateDataTemplateDO2003.
                _tDOType.Add(CreateDataTemplateDOType2003(id, (CDC)node));
            }

            return tDOIs.ToArray();
        }

        /// <summary>
        /// Метод CreateDOI2003
        /// </summary>
        /// <param name="id">string id</param>
        /// <param name="node">ModelNode node</param>
        /// <returns>tDOI</returns>
        private tDOI CreateDOI2003(string id, ModelNode node)
        {
            // The DOI's items are built with the child's type id as prefix, so nested SDI and
            // template ids extend the same dotted path; child PhV under "LD0.MMXU1" gives
            // "LD0.MMXU1.PhV".
            return new tDOI
            {
                name = node.Name,
                Items = CreateSubDOI2003(id + "." + GetNodeId(node), node)
            };
        }

        /// <summary>
        /// Метод CreateSDI2003
        /// </summary>
        /// <param name="id">string id</param>
        /// <param name="node">ModelNode node</param>
        /// <returns>tSDI</returns>
        private tSDI CreateSDI2003(string id, ModelNode node)
        {
            // Works like CreateDOI2003 one level down. Calling back into CreateSubDOI2003 forms
            // the recursion that walks the whole data tree.
            return new tSDI()
            {
                name = node.Name,
                Items = CreateSubDOI2003(id + "." + GetNodeId(node), node)
            };
        }

        /// <summary>
        /// Метод GetValueDA
        /// </summary>
        /// <param name="da">Iec61850DataAttribute da</param>
        /// <returns>string</returns>
        private string GetValueDA(Iec61850DataAttribute da)
        {
            // For an enumerated attribute, the enum entry's short description is used as the value. A
            // missing entry gives null, which IsShowDAI treats as nothing to write.
            if (da is DA_ENUMERATED)
            {
                return da.EnumValue?.ShortDescription;
            }


            // Otherwise the parent's name selects fixed nameplate values. Under NamPlt, vendor, d,
            // configRev and ldNs are constant strings, and swRev is the firmware version in short
            // format. Under PhyNam only vendor is fixed. Any other attribute returns its
            // ValueString.
            switch (da.ParentNode.Name)
            {
                case "NamPlt":
                    switch (da.Name)
                    {
                        case "vendor":
                            return "Bramenia";
                        case "swRev":
                            return _cfg.deviceInformation.firmwareVersion.ShortFormat;
                        case "d":
                            return "ENMU LN";
                        case "configRev":
                            return "1.0";
                        case "ldNs":
                            return "IEC 61850-7-4:2003";
                        default:
                            return da.ValueString;
                    }
                case "PhyNam":
                    switch (da.Name)
                    {
                        case "vendor":
                            return "Bramenia";
                        default:
                            return da.ValueString;
                    }
                default:
                    return da.ValueString;
            }
        }

        /// <summary>
        /// Метод CreateSubDOI2003
        /// </summary>
        /// <param name="id">string id</param>
        /// <param name="node">ModelNode node</param>
        /// <returns>tUnNaming[]</returns>
        private tUnNaming[] CreateSubDOI2003(string id, ModelNode node)
        {
            List<tUnNaming> tDOIs = new List<tUnNaming>() { };

            // Only enabled children are visited, in model order, so the order of SCL elements
            // follows the model.
            var subNodes = node.Nodes.Where(x => x.Enable).ToList();

            foreach (var subNode in subNodes)
            {
                // Attributes become DAI elements only when IsShowDAI allows it. Every other child
                // is a structure that needs both a template and an SDI.
                if (subNode is Iec61850DataAttribute)
                {
                    if (IsShowDAI((Iec61850DataAttribute)subNode))
                    {
                        tDOIs.Add(DAI2003(subNode.Name, GetValueDA((Iec61850DataAttribute)subNode)));
                    }
                }
                else
                {
                    // A nested common data class gets a DOType and any other structure gets a
                    // DAType, both using the id prefix passed in. These entries are added even
                    // when the SDI below is dropped.
                    if (subNode is CDC) { _tDOType.Add(CreateDataTemplateDOType2003(id, (CDC)subNode)); }
                    else { _tDAType.Add(CreateDataTemplateDAType2003(id, subNode)); }

                    // The SDI is kept only if some part of it can be shown, so no empty SDI
                    // elements are written.
                    var sdi = CreateSDI2003(id, subNode);
                    if (IsHasShowDAI(subNode))
                    {
                        tDOIs.Add(sdi);
                    }
                }
            }

            return tDOIs.ToArray();
        }

        /// <summary>
        /// Метод IsShowDAI
        /// </summary>
        /// <param name="da">Iec61850DataAttribute da</param>
        /// <returns>bool</returns>
        private bool IsShowDAI(Iec61850DataAttribute da)
        {
            // A DAI is written only for attributes constrained CF, DC or EX that have a non-empty
            // value. An enumerated attribute with no entry yields null from GetValueDA and is left
            // out.
            return (
                    da.TypeFC == TypeFunctionalConstrain.CF ||
                    da.TypeFC == TypeFunctionalConstrain.DC ||
                    da.TypeFC == TypeFunctionalConstrain.EX
                )
                &&
                !string.IsNullOrEmpty(GetValueDA(da));
        }

        /// <summary>
        /// Метод IsHasShowDAI
        /// </summary>
        /// <param name="node">ModelNode node</param>
        /// <returns>bool</returns>
        private bool IsHasShowDAI(ModelNode node)
        {
            // A node whose own constraint is CF, DC or EX counts as showable straight away, even
            // when nothing below it has a value.
            if (
                   node.TypeFC == TypeFunctionalConstrain.CF ||
                   node.TypeFC == TypeFunctionalConstrain.DC ||
                   node.TypeFC == TypeFunctionalConstrain.EX
                )
            {
                return true;
            }

            // Otherwise the enabled descendants are searched depth first, and the search stops at
            // the first showable attribute or branch. A node with no enabled children gives false.
            var subNodes = node.Nodes.Where(x => x.Enable).ToList();
            foreach (var subNode in subNodes)
            {
                if (subNode is Iec61850DataAttribute && IsShowDAI((Iec61850DataAttribute)subNode))
                {
                    return true;
                }

                if (IsHasShowDAI(subNode))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Метод GetDatasets2003
        /// </summary>
        /// <param name="ld">LogicalDevice ld</param>
        /// <param name="ln">LogicalNode ln</param>
        /// <returns>tDataSet[]</returns>
        private tDataSet[] GetDatasets2003(LogicalDevice ld, LogicalNode ln)
        {
            // A data set belongs to this node when its Ld and Ln compare equal with == to the ones
            // given. Each member becomes one FCDA, in the data set's own order. FCDA2003 throws if
            // a member cannot be resolved against the templates.
            return _cfg.Iec61850Model.DataSets.ListDataSets
                .Where(ds => ds.Ld == ld && ds.Ln == ln)
                .Select(ds => new tDataSet()
                {
                    name = ds.Name,
                    FCDA = ds.Nodes.Select(FCDA2003).ToArray()
                })
                .ToArray();
        }

        /// <summary>
        /// Метод GetGse2003
        /// </summary>
        /// <returns>tGSE[]</returns>
        private tGSE[] GetGse2003()
        {
            // One GSE address block is written per GOOSE publisher across all devices, and ldInst
            // is null when a publisher has no device. The first four MAC octets are fixed; the
            // last two come from the destination address as two hex digits each, so octets 1 and
            // 42 give "01-0C-CD-01-01-2A". APPID is written as four hex digits (4096 gives "1000")
            // and the VLAN ID as three (5 gives "005").
            return _cfg.Iec61850Model.GoosePublishers.ListGoosePublishers
                .Select(gp =>
                    new tGSE()
                    {
                        ldInst = gp.Ld?.Name,
                        cbName = gp.Name,
                        Address = new tP[]
                        {
                            new tP_MACAddress() { type = "MAC-Address", Value = 
                                $"01-0C-CD-01-{gp.DstAddress.Octet5:X2}-{gp.DstAddress.Octet6:X2}"},
                            new tP_APPID() { type = "APPID", Value = gp.DstAddress.APPID.ToString("X4") },
                            new tP_VLANID() { type = "VLAN-ID", Value = gp.DstAddress.VLAN.VID.ToString("X3") },
                            new tP_VLANPRIORITY() { type = "VLAN-PRIORITY", Value = gp.DstAddress.VLAN.User_priority.ToString() },
                        },
                    })
                .ToArray();
        }

        /// <summary>
        /// Метод GetGseControl2003
        /// </summary>
        /// <param name="ld">LogicalDevice ld</param>
        /// <returns>tGSEControl[]</returns>
        private tGSEControl[] GetGseControl2003(LogicalDevice ld)
        {
            // Unlike GetGse2003, control blocks are filtered to the given device, and only LN0
            // receives them. appID is the configured GoID, or GoIDCurrent when GoID is null or
            // empty. datSet is null when no data set is attached.
            return _cfg.Iec61850Model.GoosePublishers.ListGoosePublishers
                .Where(gp => gp.Ld == ld)
                .Select(gp =>
                    new tGSEControl()
                    {
                        type = tGSEControlTypeEnum.GOOSE,
                        name = gp.Name,
                        appID = !string.IsNullOrEmpty(gp.GoID) ? gp.GoID : gp.GoIDCurrent,
                        datSet = gp.DataSet?.Name,
                        confRev = gp.ConfRev,
                        confRevSpecified = true
                    })
                .ToArray();
        }

        /// <summary>
        /// Метод GetReports2003
        /// </summary>
        /// <param name="ld">LogicalDevice ld</param>
        /// <param name="ln">LogicalNode ln</param>
        /// <returns>tReportControl[]</returns>
        private tReportControl[] GetReports2003(LogicalDevice ld, LogicalNode ln)
        {
            // Each report assigned to this device and node becomes a ReportControl, and rptID
            // falls back to RptIDCurrent when RptID is empty. bufOvfl and entryID are forced to
            // false for unbuffered reports. RptEnabled allows one client, and the trigger flags
            // map one to one, with integrity going to period.
            return _cfg.Iec61850Model.Reports.ListReports
                .Where(r => r.Ld == ld && r.Ln == ln)
                .Select(r =>
                    new tReportControl()
                    {
                        name = r.Name,
                        datSet = r.DataSet?.Name,
                        rptID = !string.IsNullOrEmpty(r.RptID) ? r.RptID : r.RptIDCurrent,
                        intgPd = r.IntgPd,
                        confRev = r.ConfRev,
                        buffered = r.IsBuffered,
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
                            segmentation = r.OptFlds.segmentation
                        },
                        RptEnabled = new tRptEnabled() { max = 1 },
                        TrgOps = new tTrgOps()
                        {
                            dchg = r.TrgOps.data_change,
                            qchg = r.TrgOps.quality_change,
                            dupd = r.TrgOps.data_update,
                            period = r.TrgOps.integrity
                        }
                    })
                .ToArray();
        }

        /// <summary>
        /// Метод DAI2003
        /// </summary>
        /// <param name="name">string name</param>
        /// <param name="value">string value</param>
        /// <returns>tDAI</returns>
        private tDAI DAI2003(string name, string value)
        {
            // Wraps one value in a DAI that has a single Val element.
            return new tDAI() { name = name, Val = new[] { new tVal { Value = value } } };
        }

        /// <summary>
        /// Метод FCDA2003
        /// </summary>
        /// <param name="fcda">DataSetParameter fcda</param>
        /// <returns>tFCDA</returns>
        private tFCDA FCDA2003(DataSetParameter fcda)
        {
            // The device part of FullName is the text before the first slash, and it is used only
            // to rebuild the LNodeType id. The ldInst that is written comes from the device of the
            // member's own node.
            string ldInst = fcda.FullName.Split('/')[0];

            // Name is a path split on '$': node id, functional constraint, data object, then zero
            // or more sub object or attribute names. For "MMXU1$MX$PhV$phsA$cVal$mag$f", lnId is
            // MMXU1, fc is MX and doName starts as PhV. Fewer than three parts make the indexing
            // throw.
            string[] fullAddress = fcda.Name.Split('$');
            string lnId = fullAddress[0];
            string fc = fullAddress[1];
            string doName = fullAddress[2];
            int daNameIndex = 3;
            string daName = null;

            // This must equal the id made by CreateLN2003 or CreateLN02003, for example
            // "LD0.MMXU1".
            string lnTypeId = $"{ldInst}.{lnId}";

            Match match = Regex.Match(fcda.Name, @"\((\d+)\)");
            bool isArray = uint.TryParse(match.Groups[1].Value, out uint index);

            // Finds the LNodeType by id, requiring its class text to appear in lnId, and then
            // takes the type of the DO with that name. A missing LNodeType or DO throws
            // InvalidOperationException naming the id.
            string doTypeId = (_tLNodeType
                        .Where(x => x.id == lnTypeId)
                        .FirstOrDefault(x => lnId.Contains(x.lnClass))
                            ?? throw new InvalidOperationException($"LNodeType for {lnTypeId} not found in data templates")).DO
                            .Where(x => x.name == doName)
                            .FirstOrDefault()?.type
                    ?? throw new InvalidOperationException($"DO {doName} not found in data templates {lnTypeId}");

            // Walks the path from index 3. While the current part is not a data attribute of the
            // current DOType, it must be a sub data object, whose type becomes the next DOType. In
            // the example, phsA is an SDO of PhV, so doTypeId moves to its type; the walk then
            // stops at cVal, an attribute, with daNameIndex 4.
            daNameIndex = 3;
            while (daNameIndex < fullAddress.Length)
            {
                var doType = _tDOType
                    .Where(x => x.id == doTypeId)
                    .FirstOrDefault() ?? throw new InvalidOperationException($"DOType {doTypeId} not found in data templates");
                var da = doType.Items
                        .OfType<tAbstractDataAttribute>()
                        .FirstOrDefault(x => x.name == fullAddress[daNameIndex]);
                if (da != null)
                {
                    break;
                }

                // A part that is neither an attribute nor a sub data object stops the export with
                // an exception.
                var sdo = doType.Items
                    .OfType<tSDO>()
                    .FirstOrDefault(x => x.name == fullAddress[daNameIndex])
                        ?? throw new InvalidOperationException($"SDO {fullAddress[daNameIndex]} not found in data templates DO {doType.id}");
                doTypeId = sdo.type;

                daNameIndex++;
            }

            // Parts consumed as sub data objects are joined into the DO name, so indexes 2 and 3
            // give "PhV.phsA". Replace attaches an index part such as "(0)" to the previous name
            // without a dot.
            if (daNameIndex > 3)
            {
                doName = string.Join(".", fullAddress, 2, daNameIndex - 2).Replace(".(", "(");
            }

            // The remaining parts form the attribute name, "cVal.mag.f" in the example. When the
            // path ends on a data object, daName stays null.
            if (fullAddress.Length > daNameIndex)
            {
                daName = string.Join(".", fullAddress, daNameIndex, Math.Max(1, fullAddress.Length - daNameIndex));
            }

            // Prefix, class and instance are split by a pattern whose greedy leading group leaves
            // the last four capital letters as the class. "Q0MMXU1" gives prefix Q0, class MMXU
            // and instance 1; "LLN0" gives an empty prefix, class LLN0 and a null instance. The fc
            // text must name a tFCEnum member, or Enum.Parse throws.
            return new tFCDA()
            {
                ldInst = fcda.Node.GetLd().Name,
                prefix = Regex.Replace(lnId, @"(\w*)(LLN0$|[A-Z]{4})(\d*)", "$1"),
                lnClass = Regex.Replace(lnId, @"(\w*)(LLN0$|[A-Z]{4})(\d*)", "$2"),
                lnInst = lnId == "LLN0" ? null : Regex.Match(lnId, @"\d*$").Value,
                doName = doName,
                daName = daName,
                fc = (tFCEnum)Enum.Parse(typeof(tFCEnum), fc)
            };
        }

        /// <summary>
        /// Метод GetNodeId
        /// </summary>
        /// <param name="node">ModelNode node</param>
        /// <returns>string</returns>
        private string GetNodeId(ModelNode node)
        {
            // Returns the numbered sibling name from GetNodeName, or an empty string when that is
            // null. This is the part appended to a parent id to form a template id.
            int size = node.ParentNode.Nodes.Where(x=>x.Name == node.Name).ToList().Count;
            int indexInSize = node.ParentNode.Nodes.Where(x=>x.Name == node.Name).ToList().IndexOf(node);
            string name = GetNodeName(node);
            return name ?? "";
        }

        private string GetNodeName(ModelNode node)
        {
            // Siblings that share a name are numbered from 1 in list order, so three children
            // named Harm become Harm1, Harm2 and Harm3, while a unique name is kept unchanged. The
            // parent's full child list is counted whether or not children are enabled.
            int size = node.ParentNode.Nodes.Where(x=>x.Name == node.Name).ToList().Count;
            int indexInSize = node.ParentNode.Nodes.Where(x=>x.Name == node.Name).ToList().IndexOf(node);
            if (size <= 1) { return node.Name; }
            return $"{node.Name}{indexInSize + 1}";
        }

        /// <summary>
        /// Метод GetNodeFC
        /// </summary>
        /// <param name="node">ModelNode node</param>
        /// <returns>tFCEnum</returns>
        private tFCEnum GetNodeFC(ModelNode node)
        {
            // Maps the model's functional constraint to the SCL enum one to one. Any other value
            // falls back to EX.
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
        /// Метод DataTypeTemplates2003
        /// </summary>
        /// <returns>tDataTypeTemplates</returns>
        private tDataTypeTemplates DataTypeTemplates2003()
        {
            // Null entries are dropped before each list is copied into its array.
            return new tDataTypeTemplates()
            {
                LNodeType = _tLNodeType.Where(x => x != null).ToArray(),
                DOType = _tDOType.Where(x => x != null).ToArray(),
                DAType = _tDAType.Where(x => x != null).ToArray(),
                EnumType = _tEnumType.Where(x => x != null).ToArray()
            };
        }

        /// <summary>
        /// Метод CreateDataTemplateLN2003
        /// </summary>
        /// <param name="id">string id</param>
        /// <param name="ld">LogicalDevice ld</param>
        /// <param name="ln">LogicalNode ln</param>
        /// <returns>tLNodeType</returns>
        private tLNodeType CreateDataTemplateLN2003(string id, LogicalDevice ld, LogicalNode ln)
        {
            // lnClass holds only the class name; prefix and instance are carried in id.
            return new tLNodeType()
            {
                id = id,
                lnClass = ln.LnType.ToString(),
                DO = CreateDataTemplateDOs2003(id, ln),
            };
        }

        /// <summary>
        /// Метод CreateDataTemplateDOs2003
        /// </summary>
        /// <param name="id">string id</param>
        /// <param name="ln">LogicalNode ln</param>
        /// <returns>tDO[]</returns>
        private tDO[] CreateDataTemplateDOs2003(string id, LogicalNode ln)
        {
            List<tDO> tDOs = new List<tDO>() { };

            // One DO entry is made per enabled child, in model order.
            var nodes = ln.Nodes.Select(x => x).Where(x => x.Enable).ToList();
            foreach (var node in nodes)
            {
                tDOs.Add(CreateDataTemplateDO2003(id, node));
            }

            return tDOs.ToArray();
        }

        /// <summary>
        /// Метод CreateDataTemplateDO2003
        /// </summary>
        /// <param name="id">string id</param>
        /// <param name="node">ModelNode node</param>
        /// <returns>tDO</returns>
        private tDO CreateDataTemplateDO2003(string id, ModelNode node)
        {
            // type points to the DOType that CreateDOIs2003 registers under the same id, and name
            // uses the numbered sibling name.
            return new tDO()
            {
                type = id + "." + GetNodeId(node),
                name = GetNodeName(node),
            };
        }

        /// <summary>
        /// Метод CreateDataTemplateDOType2003
        /// </summary>
        /// <param name="id">string id</param>
        /// <param name="node">CDC node</param>
        /// <returns>tDOType</returns>
        private tDOType CreateDataTemplateDOType2003(string id, CDC node)
        {
            // The DOType id extends the parent id by this object's numbered name, and that id is
            // also the prefix for the types of all its children. cdc is the name of the node's
            // class enum value.
            string _id = id + "." + GetNodeId(node);
            return new tDOType()
            {
                id = _id,
                cdc = node.cdc.ToString(),
                Items = CreateDataTemplateDOTypeItems2003(_id, node)
            };
        }

        /// <summary>
        /// Метод CreateDataTemplateDOTypeItems2003
        /// </summary>
        /// <param name="id">string id</param>
        /// <param name="node">ModelNode node</param>
        /// <returns>tBaseElement[]</returns>
        private tBaseElement[] CreateDataTemplateDOTypeItems2003(string id, ModelNode node)
        {
            List<tBaseElement> tBaseElements = new List<tBaseElement>() { };

            // While the children are converted, a child named ctlModel marks the object as
            // controllable, and its enum entry's SeqIndex is cast to the control model.
            // status_only is assumed when no such child exists.
            var subNodes = node.Nodes.Select(x => x).Where(x => x.Enable).ToList();
            bool sudDoHasСtlModel = false;
            DA_CtlModels_Value_Enum ctlModelValue = DA_CtlModels_Value_Enum.status_only;

            foreach (var subNode in subNodes)
            {
                if (subNode.Name == "ctlModel")
                {
                    sudDoHasСtlModel = true;
                    // The cast requires ctlModel to be an enumerated attribute with an entry set.
                    ctlModelValue = (DA_CtlModels_Value_Enum)((DA_ENUMERATED)subNode).EnumValue.SeqIndex;
                }
                tBaseElements.Add(CreateDataTemplateDOTypeItem2003(id, subNode));
            }

            var stValNode = subNodes.Where(x => x.Name == "stVal").FirstOrDefault();
            if (sudDoHasСtlModel && stValNode != null)
            {
                // The control structures are appended after the regular attributes. Their ctlVal
                // type is taken from the sibling stVal, so they are added only when stVal exists.
                tBaseElements.AddRange(CreateDataTemplateDA_CO_Item2003(id, ctlModelValue, stValNode));
            }

            return tBaseElements.ToArray();
        }

        /// <summary>
        /// Метод CreateDataTemplateDOTypeItem2003
        /// </summary>
        /// <param name="id">string id</param>
        /// <param name="node">ModelNode node</param>
        /// <returns>tBaseElement</returns>
        private tBaseElement CreateDataTemplateDOTypeItem2003(string id, ModelNode node)
        {
            // Children are mapped by kind, tested in this order. A common data class becomes an
            // SDO, a data object becomes a Struct attribute, an enumerated attribute becomes an
            // attribute with its own EnumType, and anything else becomes a plain attribute whose
            // bType is the first name of its basic type. Types are referenced as id plus "." plus
            // the numbered child name.
            string _id = id + "." + GetNodeId(node);

            if (node is CDC)
            {
                return new tSDO() { type = _id, name = node.Name };
            }

            if (node is Iec61850DataObject)
            {
                return new tDA()
                {
                    fc = GetNodeFC(node),
                    bType = "Struct",
                    type = _id,
                    name = node.Name,
                };
            }

            // An EnumType is registered for each enumerated attribute under that attribute's path
            // id, built from the attribute's list of values.
            if (node is DA_ENUMERATED)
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

            // Any other node must be a data attribute, or the cast throws InvalidCastException.
            return new tDA()
            {
                fc = GetNodeFC(node),
                bType = ((Iec61850DataAttribute)node).bType.FirstName(),
                name = node.Name
            };
        }

        /// <summary>
        /// Метод CreateDataTemplateDA_CO_Item2003
        /// </summary>
        /// <param name="id">string id</param>
        /// <param name="ctlModel">DA_CtlModels_Value_Enum ctlModel</param>
        /// <param name="stVal">ModelNode stVal</param>
        /// <returns>tBaseElement[]</returns>
        private tBaseElement[] CreateDataTemplateDA_CO_Item2003(string id, DA_CtlModels_Value_Enum ctlModel, ModelNode stVal)
        {
            List<tDA> tDAs = new List<tDA>() { };
            // Direct control models get only Oper. SBO with normal security gets SBO, Oper and
            // Cancel, and SBO with enhanced security gets SBOw, Oper and Cancel. Any other model,
            // status_only included, adds nothing.
            if (ctlModel == DA_CtlModels_Value_Enum.direct_with_normal_security || ctlModel == DA_CtlModels_Value_Enum.direct_with_enhanced_security)
            {
                tDAs.Add(CreateDataTemplateDA_CO_Oper_2003(id, stVal));
            }
            else if (ctlModel == DA_CtlModels_Value_Enum.sbo_with_normal_security)
            {
                tDAs.Add(CreateDataTemplateDA_CO_SBO_2003(id, stVal));
                tDAs.Add(CreateDataTemplateDA_CO_Oper_2003(id, stVal));
                tDAs.Add(CreateDataTemplateDA_CO_Cancel_2003(id, stVal));
            }
            else if (ctlModel == DA_CtlModels_Value_Enum.sbo_with_enhanced_security)
            {
                tDAs.Add(CreateDataTemplateDA_CO_SBOw_2003(id, stVal));
                tDAs.Add(CreateDataTemplateDA_CO_Oper_2003(id, stVal));
                tDAs.Add(CreateDataTemplateDA_CO_Cancel_2003(id, stVal));
            }
            return tDAs.ToArray();
        }

        /// <summary>
        /// Метод CreateDataTemplateDA_CO_SBO_2003
        /// </summary>
        /// <param name="id">string id</param>
        /// <param name="stVal">ModelNode stVal</param>
        /// <returns>tDA</returns>
        private tDA CreateDataTemplateDA_CO_SBO_2003(string id, ModelNode stVal)
        {
            // SBO is a plain object reference, so no DAType is registered for it.
            return new tDA()
            {
                fc = tFCEnum.CO,
                bType = "ObjRef",
                name = "SBO",
            };
        }

        /// <summary>
        /// Метод CreateDataTemplateDA_CO_SBOw_2003
        /// </summary>
        /// <param name="id">string id</param>
        /// <param name="stVal">ModelNode stVal</param>
        /// <returns>tDA</returns>
        private tDA CreateDataTemplateDA_CO_SBOw_2003(string id, ModelNode stVal)
        {
            // The SBOw structure is registered under the DO type id plus ".SBOw", with the same
            // members as Oper, Check included.
            string _id = id + ".SBOw";
            _tDAType.Add(
                new tDAType()
                {
                    id = _id,
                    BDA = new tBDA[]
                    {
                        CreateDataTemplateDA_CO_ctlVal_2003(id, stVal),
                        CreateDataTemplateDA_CO_Originator_2003(id),
                        CreateDataTemplateDA_CO_ctlNum_2003(),
                        CreateDataTemplateDA_CO_T_2003(),
                        CreateDataTemplateDA_CO_Test_2003(),
                        CreateDataTemplateDA_CO_Check_2003(),
                    }
                }
            );
            return new tDA()
            {
                fc = tFCEnum.CO,
                bType = "Struct",
                type = _id,
                name = "SBOw",
            };
        }

        /// <summary>
        /// Метод CreateDataTemplateDA_CO_Oper_2003
        /// </summary>
        /// <param name="id">string id</param>
        /// <param name="stVal">ModelNode stVal</param>
        /// <returns>tDA</returns>
        private tDA CreateDataTemplateDA_CO_Oper_2003(string id, ModelNode stVal)
        {
            // Oper's DAType holds ctlVal, origin, ctlNum, T, Test and Check, and the type of
            // ctlVal follows the DO's stVal.
            string _id = id + ".Oper";
            _tDAType.Add(
                new tDAType()
                {
                    id = _id,
                    BDA = new tBDA[]
                    {
                        CreateDataTemplateDA_CO_ctlVal_2003(id, stVal),
                        CreateDataTemplateDA_CO_Originator_2003(id),
                        CreateDataTemplateDA_CO_ctlNum_2003(),
                        CreateDataTemplateDA_CO_T_2003(),
                        CreateDataTemplateDA_CO_Test_2003(),
                        CreateDataTemplateDA_CO_Check_2003(),
                    }
                }
            );
            return new tDA()
            {
                fc = tFCEnum.CO,
                bType = "Struct",
                type = _id,
                name = "Oper",
            };
        }

        /// <summary>
        /// Метод CreateDataTemplateDA_CO_Cancel_2003
        /// </summary>
        /// <param name="id">string id</param>
        /// <param name="stVal">ModelNode stVal</param>
        /// <returns>tDA</returns>
        private tDA CreateDataTemplateDA_CO_Cancel_2003(string id, ModelNode stVal)
        {
            // Cancel carries the same members as Oper except Check.
            string _id = id + ".Cancel";
            _tDAType.Add(
                new tDAType()
                {
                    id = _id,
                    BDA = new tBDA[]
                    {
                        CreateDataTemplateDA_CO_ctlVal_2003(id, stVal),
                        CreateDataTemplateDA_CO_Originator_2003(id),
                        CreateDataTemplateDA_CO_ctlNum_2003(),
                        CreateDataTemplateDA_CO_T_2003(),
                        CreateDataTemplateDA_CO_Test_2003(),
                    }
                }
            );
            return new tDA()
            {
                fc = tFCEnum.CO,
                bType = "Struct",
                type = _id,
                name = "Cancel",
            };
        }

        /// <summary>
        /// Метод CreateDataTemplateDA_CO_ctlVal_2003
        /// </summary>
        /// <param name="id">string id</param>
        /// <param name="node">ModelNode node</param>
        /// <returns>tBDA</returns>
        private tBDA CreateDataTemplateDA_CO_ctlVal_2003(string id, ModelNode node)
        {
            // ctlVal reuses the stVal path with stVal replaced by ctlVal: DO type "LD0.CSWI1.Pos"
            // with child stVal gives "LD0.CSWI1.Pos.ctlVal".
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

            if (node is DA_ENUMERATED)
            {
                // Oper, SBOw and Cancel all call this for the same DO, so the enum type is added
                // only the first time its id appears.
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

            // A Dbpos stVal is controlled through a BOOLEAN ctlVal. Any other basic type is copied
            // unchanged, without a type reference.
            return new tBDA()
            {
                bType = ((Iec61850DataAttribute)node).bType.FirstName() == "Dbpos" ? "BOOLEAN" : ((Iec61850DataAttribute)node).bType.FirstName(),
                name = "ctlVal"
            };
        }

        /// <summary>
        /// Метод CreateDataTemplateDA_CO_Originator_2003
        /// </summary>
        /// <param name="id">string id</param>
        /// <returns>tBDA</returns>
        private tBDA CreateDataTemplateDA_CO_Originator_2003(string id)
        {
            // There is one Originator DAType per DO type id, added the first time it is needed,
            // even though each control structure refers to it as origin.
            string _id = id + ".Originator";
            if (_tDAType.Where(x => x.id == _id).ToList().Count == 0)
            {
                _tDAType.Add(
                    CreateDataTemplateDA_CO_Originator_Struct_2003(_id)
                );
            }
            return new tBDA()
            {
                bType = "Struct",
                type = _id,
                name = "origin"
            };
        }

        /// <summary>
        /// Метод CreateDataTemplateDA_CO_Originator_Struct_2003
        /// </summary>
        /// <param name="id">string id</param>
        /// <returns>tDAType</returns>
        private tDAType CreateDataTemplateDA_CO_Originator_Struct_2003(string id)
        {
            // The OriginatorCategoryKind enum is shared by every originator, and it is added to
            // the enum list only if no entry with that id exists yet.
            if (_tEnumType.Where(x => x.id == "OriginatorCategoryKind").ToList().Count == 0)
            {
                _tEnumType.Add(new tEnumType()
                {
                    id = "OriginatorCategoryKind",
                    EnumVal = Enum2003(
                        0,
                        new[]
                        {
                            "not-supported",
                            "bay-control",
                            "station-control",
                            "remote-control",
                            "automatic-bay",
                            "automatic-station",
                            "automatic-remote",
                            "maintenance",
                            "process",
                        }
                    )
                });
            }
            // orCat refers to the shared enum by id, and orIdent has basic type Octet64.
            return new tDAType()
            {
                id = id,
                BDA = new tBDA[]
                {
                    new tBDA() { bType = "Enum", type = "OriginatorCategoryKind", name = "orCat" },
                    new tBDA() { bType = "Octet64", name = "orIdent" },
                }
            };
        }

        /// <summary>
        /// Метод CreateDataTemplateDA_CO_ctlNum_2003
        /// </summary>
        /// <returns>tBDA</returns>
        private tBDA CreateDataTemplateDA_CO_ctlNum_2003()
        {
            return new tBDA() { bType = "INT8U", name = "ctlNum" };
        }

        /// <summary>
        /// Метод CreateDataTemplateDA_CO_T_2003
        /// </summary>
        /// <returns>tBDA</returns>
        private tBDA CreateDataTemplateDA_CO_T_2003()
        {
            return new tBDA() { bType = "Timestamp", name = "T" };
        }

        /// <summary>
        /// Метод CreateDataTemplateDA_CO_Test_2003
        /// </summary>
        /// <returns>tBDA</returns>
        private tBDA CreateDataTemplateDA_CO_Test_2003()
        {
            return new tBDA() { bType = "BOOLEAN", name = "Test" };
        }

        /// <summary>
        /// Метод CreateDataTemplateDA_CO_Check_2003
        /// </summary>
        /// <returns>tBDA</returns>
        private tBDA CreateDataTemplateDA_CO_Check_2003()
        {
            return new tBDA() { bType = "Check", name = "Check" };
        }

        /// <summary>
        /// Метод CreateDataTemplateDAType2003
        /// </summary>
        /// <param name="id">string id</param>
        /// <param name="node">ModelNode node</param>
        /// <returns>tDAType</returns>
        private tDAType CreateDataTemplateDAType2003(string id, ModelNode node)
        {
            // A DAType for a nested structure, whose id extends the prefix by the structure's
            // numbered name. Its members are built by CreateDataTemplateDATypeItems2003 with that
            // id as their prefix.
            string _id = id + "." + GetNodeId(node);
            return new tDAType()
            {
                id = _id,
                BDA = CreateDataTemplateDATypeItems2003(_id, node)
            };
        }

        /// <summary>
        /// Метод CreateDataTemplateDATypeItems2003
        /// </summary>
        /// <param name="id">string id</param>
        /// <param name="node">ModelNode node</param>
        /// <returns>tBDA[]</returns>
        private tBDA[] CreateDataTemplateDATypeItems2003(string id, ModelNode node)
        {
            List<tBDA> tBDAs = new List<tBDA>() { };

            // One BDA is made per enabled member, in model order.
            var subNodes = node.Nodes.Select(x => x).Where(x => x.Enable).ToList();
            foreach (var subNode in subNodes)
            {
                tBDAs.Add(CreateDataTemplateDATypeItem2003(id, subNode));
            }

            return tBDAs.ToArray();
        }

        /// <summary>
        /// Метод CreateDataTemplateDATypeItem2003
        /// </summary>
        /// <param name="id">string id</param>
        /// <param name="node">ModelNode node</param>
        /// <returns>tBDA</returns>
        private tBDA CreateDataTemplateDATypeItem2003(string id, ModelNode node)
        {
            // Uses the same mapping as CreateDataTemplateDOTypeItem2003, without the SDO case, and
            // produces BDA members. A nested data object refers by id to the DAType that
            // CreateSubDOI2003 registers when it reaches that node.
            string _id = id + "." + GetNodeId(node);

            if (node is Iec61850DataObject)
            {
                return new tBDA()
                {
                    bType = "Struct",
                    type = _id,
                    name = node.Name,
                };
            }

            if (node is DA_ENUMERATED)
            {
                // Every enumerated member adds its own EnumType, keyed by its full path id.
                _tEnumType.Add(CreateDataTemplateEnumType2003(_id, (DA_ENUMERATED)node));
                return new tBDA()
                {
                    bType = ((Iec61850DataAttribute)node).bType.FirstName(),
                    type = _id,
                    name = node.Name
                };
            }

            return new tBDA()
            {
                bType = ((Iec61850DataAttribute)node).bType.FirstName(),
                name = node.Name,
            };
        }

        /// <summary>
        /// Метод CreateDataTemplateEnumType2003
        /// </summary>
        /// <param name="id">string id</param>
        /// <param name="node">DA_ENUMERATED node</param>
        /// <returns>tEnumType</returns>
        private tEnumType CreateDataTemplateEnumType2003(string id, DA_ENUMERATED node)
        {
            return new tEnumType()
            {
                id = id,
                EnumVal = CreateDataTemplateEnumTypeVal2003(node)
            };
        }

        /// <summary>
        /// Метод CreateDataTemplateEnumTypeVal2003
        /// </summary>
        /// <param name="node">DA_ENUMERATED node</param>
        /// <returns>tEnumVal[]</returns>
        private tEnumVal[] CreateDataTemplateEnumTypeVal2003(DA_ENUMERATED node)
        {
            List<tEnumVal> tEnumVals = new List<tEnumVal>() { };

            // Each listed value becomes one entry, in list order, whose ord is the value's Index
            // and whose text is its short description.
            foreach (var scale in node?.ListValues)
            {
                tEnumVals.Add(new tEnumVal() { ord = scale.Index.ToString(), Value = scale.ShortDescription });
            }

            return tEnumVals.ToArray();
        }

        /// <summary>
        /// Метод Enum2003
        /// </summary>
        /// <param name="offset">int offset</param>
        /// <param name="ss">string[] ss</param>
        /// <returns>tEnumVal[]</returns>
        private static tEnumVal[] Enum2003(int offset, string[] ss)
        {
            // Ordinals count from offset, so with offset 0 the first string gets "0" and the ninth
            // gets "8".
            return ss.Select((val, i) => new tEnumVal() { ord = (offset + i).ToString(), Value = val }).ToArray();
        }
    }
}
