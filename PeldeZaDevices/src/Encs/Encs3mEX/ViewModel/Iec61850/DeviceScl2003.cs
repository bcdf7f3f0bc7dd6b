/*
 * Builds an SCL configuration document for the device from the view model `_cfg` and writes it out
 * with XmlSerializer; SCL import is rejected and validation always passes. ToScl2003 fills in the
 * header, the communication section, and one IED with its services and logical devices. While it
 * builds the logical devices and nodes, it appends LNodeType, DOType, DAType and EnumType entries
 * to four shared lists as a side effect. Those lists then become the DataTypeTemplates. Datasets
 * are attached last, because FCDA2003 resolves each member's path against the LNodeType and DOType
 * entries already collected.
 */
using PeldeZa.Extensions;
using PeldeZa.Devices.Encs.Encs3mEX.Model;
using Es.Devices.Common.Protocols.Iec61850.Scl;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Serialization;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850
{
    /// <summary>
    /// Type ids are built by joining model names with dots, so a referencing element and the type
    /// it points to must build the same string. For example, the DO type "LD0.XCBR1.Pos" must match
    /// the DOType id "LD0.XCBR1.Pos".
    /// </summary>
    internal class DeviceScl2003 : DeviceScl
    {
        /// <summary>
        /// Template lists that node construction appends to and DataTypeTemplates2003 reads. They
        /// start empty in the constructor and this class only ever appends to them.
        /// </summary>
        private List<tLNodeType> _tLNodeType;
        private List<tDOType> _tDOType;
        private List<tDAType> _tDAType;
        private List<tEnumType> _tEnumType;

        /// <summary>
        /// `toolID` goes to the base class, and `_toolID` is later copied into the SCL header.
        /// </summary>
        public DeviceScl2003(Encs3mEXViewModel cfg, string toolID) : base(cfg, toolID)
        {
            _tLNodeType = new List<tLNodeType>();
            _tDOType = new List<tDOType>();
            _tDAType = new List<tDAType>();
            _tEnumType = new List<tEnumType>();
        }
        #region import


        /// <summary>
        /// Every import attempt fails with NotSupportedException, so only export is usable.
        /// </summary>
        protected override void Import(System.IO.TextReader reader)
        {
            throw new System.NotSupportedException("SCL import is not supported");
        }


        /// <summary>
        /// Always reports success with no error content, because there is no imported data to
        /// check.
        /// </summary>
        protected override System.Windows.Controls.ValidationResult Validate()
        {
            return new System.Windows.Controls.ValidationResult(true, null);
        }
        #endregion import

        #region export

        /// <summary>
        /// A null writer is rejected before any model is built. Otherwise the whole SCL tree is
        /// built in memory and serialized in one pass.
        /// </summary>
        protected override void Export(System.IO.TextWriter writer)
        {
            if (writer == null)
                throw new System.ArgumentNullException("writer");

            XmlSerializer serializer = new XmlSerializer(typeof(SCL));
            serializer.Serialize(writer, ToScl2003());
        }

        /// <summary>
        /// The order of steps matters. The IED initializer calls CreateLDs2003, which fills the
        /// template lists. DataTypeTemplates2003 then copies those lists, and only after that can
        /// datasets be built, since FCDA2003 looks types up in them.
        /// </summary>
        SCL ToScl2003()
        {
            // The header takes its id from an OEM resource, uses a fixed version "1.0.0" and an
            // empty revision, and declares that names are structured by IED name.
            SCL scl = new SCL
            {
                Header = new tHeader { id = Properties.OEM.Encs3m_EX, version = "1.0.0", revision = "", toolID = _toolID, nameStructure = tHeaderNameStructure.IEDName }
            };

            // There is one subnetwork with one connected access point. Its IP, subnet mask and
            // gateway come from the first LAN entry only. ListNetWorkLans must have at least one
            // element, or indexing [0] throws.
            scl.Communication = new tCommunication
            {
                desc = "",
                SubNetwork = new tSubNetwork[] { new tSubNetwork
                {
                    type = "8-MMS",
                    name="NONE",
                    desc = "",
                    ConnectedAP = new tConnectedAP[] {new tConnectedAP
                    {
                        // The selectors are zero-padded as decimal: a T-selector of 1 becomes
                        // "0001", and a P-selector of 1 becomes "00000001". The AE qualifier is
                        // written with its default ToString.
                        iedName = _cfg.Iec61850Model.Common.IedName,
                        apName = _cfg.Iec61850Model.Common.ApName,
                        desc = "",
                        Address = new tP[]
                        {
                            new tP_IP { type = "IP", Value = _cfg.NetWorkLans.ListNetWorkLans[0].MyIP.IPstring },
                            new tP_IPSUBNET { type  = "IP-SUBNET", Value = _cfg.NetWorkLans.ListNetWorkLans[0].Subnet.IPstring },
                            new tP_IPGATEWAY { type  = "IP-GATEWAY", Value = _cfg.NetWorkLans.ListNetWorkLans[0].Gateway.IPstring },
                            new tP_OSITSEL { type = "OSI-TSEL", Value = _cfg.Iec61850Model.Mms.T_Selector.ToString("0000") },
                            new tP_OSISSEL { type = "OSI-SSEL", Value = _cfg.Iec61850Model.Mms.S_Selector.ToString("0000") },
                            new tP_OSIPSEL { type = "OSI-PSEL", Value = _cfg.Iec61850Model.Mms.P_Selector.ToString("00000000") },
                            new tP { type = "OSI-AP-Title", Value = _cfg.Iec61850Model.Mms.AP_Title },
                            new tP_OSIAEQualifier { type = "OSI-AE-Qualifier", Value = _cfg.Iec61850Model.Mms.AE_Qualifer.ToString() }
                         },
                        GSE = GetGse2003()
                    } }
                } }
            };

            // The IED name and access point name are the same values written into ConnectedAP
            // above, so the communication section and the IED refer to each other by matching
            // names.
            scl.IED = new tIED[] { new tIED
            {
                name = _cfg.Iec61850Model.Common.IedName,
                type = "ENCS-3",
                manufacturer = "Bramenia",
                configVersion = "1.0",
                Services = new tServices
                {
                    DynAssociation = new tServiceYesNo(),
                    GetDirectory = new tServiceYesNo(),
                    GetDataObjectDefinition = new tServiceYesNo(),
                    DataObjectDirectory = new tServiceYesNo(),
                    GetDataSetValue = new tServiceYesNo(),
                    DataSetDirectory = new tServiceYesNo(),
                    ConfDataSet = new tServiceWithMaxAndMaxAttributes
                    {
                        max = (uint)Encs3mEXConstants.IEC61850_MAX_DATASET(_cfg.SettingsVersion),
                        maxAttributes = (uint)Encs3mEXConstants.IEC61850_MAX_DATASET_PARAMETERS(_cfg.SettingsVersion)
                    },
                    DynDataSet = new tServiceWithMaxAndMaxAttributes
                    {
                        max = (uint)Encs3mEXConstants.IEC61850_MAX_DATASET(_cfg.SettingsVersion),
                        maxAttributes = (uint)Encs3mEXConstants.IEC61850_MAX_DATASET_PARAMETERS(_cfg.SettingsVersion)
                    },
                    ReadWrite = new tServiceYesNo(),
                    ConfReportControl = new tServiceWithMax
                    {
                        max = (uint)Encs3mEXConstants.IEC61850_MAX_RCB(_cfg.SettingsVersion)
                    },
                    GetCBValues = new tServiceYesNo(),
                    ReportSettings = new tReportSettings
                    {
                        cbName = tServiceSettingsEnum.Configured,
                        datSet = tServiceSettingsEnum.Fix,
                        rptID = tServiceSettingsEnum.Fix,
                        optFields = tServiceSettingsEnum.Fix,
                        trgOps = tServiceSettingsEnum.Fix,
                        intgPd = tServiceSettingsEnum.Fix
                    },
                    GOOSE = new tServiceWithMax
                    {
                        max = (uint)Encs3mEXConstants.IEC61850_MAX_GoCB(_cfg.SettingsVersion)
                    },
                    GSESettings = new tGSESettings
                    {
                        cbName = tServiceSettingsEnum.Configured,
                        datSet = tServiceSettingsEnum.Configured,
                        appID = tServiceSettingsEnum.Configured
                    },
                    ConfLNs = new tConfLNs { fixPrefix = true, fixLnInst = true }
                },
                AccessPoint = new tAccessPoint[] { new tAccessPoint
                {
                    name = _cfg.Iec61850Model.Common.ApName,
                    Items = new tServer[]
                    {
                    new tServer
                    {
                        // The server has a fixed timeout of 30. Calling CreateLDs2003 here is what
                        // fills `_tLNodeType`, `_tDOType`, `_tDAType` and `_tEnumType` for the
                        // rest of the export.
                        timeout = 30,
                        Authentication = new tServerAuthentication(),
                        LDevice = CreateLDs2003()
                    }
                    }
                }
               }
            }
            };

            // This runs only after the IED tree exists, so every type registered during node
            // construction is included.
            scl.DataTypeTemplates = DataTypeTemplates2003();

            // Takes the LDevice array of the first tServer in the first access point.
            // CreateLDs2003 adds one tLDevice per entry of ListLogicalDevices, in list order, so
            // index j lines up with ListLogicalDevices[j].
            var tType = scl.IED[0].AccessPoint[0].Items.Where(x => x is tServer).Select(x => (tServer)x).Select(x => x.LDevice).ToList().FirstOrDefault();

            var countT = tType.Length;
            for (int j = 0; j < countT; j++)
            {
                LogicalDevice ld = _cfg.Iec61850Model.Model.ListLogicalDevices[j];
                LogicalNode lln0 = ld.Nodes.Select(x => (LogicalNode)x).Where(x => x.LnType == LogicalNodeType.LLN0).ToList().FirstOrDefault();
                // This filter (enabled and not LLN0, in Nodes order) is the same one CreateLNs2003
                // uses. That is why `lns[i]` is the model node behind `tType[j].LN[i]`.
                List<LogicalNode> lns = ld.Nodes.Select(x => (LogicalNode)x).Where(x => x.Enable == true && x.LnType != LogicalNodeType.LLN0).ToList();
                tType[j].LN0.DataSet = GetDatasets2003(ld, lln0);
                // Datasets are attached to LN0 and to each LN only now, because FCDA2003 throws if
                // the LNodeType or DOType it needs has not been registered yet.
                for (int i = 0; i < tType[j].LN.Length; i++)
                {
                    tType[j].LN[i].DataSet = GetDatasets2003(ld, lns[i]);
                }
            }


            return scl;
        }

        /// <summary>
        /// Makes one tLDevice per logical device, keeping the order of ListLogicalDevices, which
        /// the dataset loop in ToScl2003 relies on.
        /// </summary>
        private tLDevice[] CreateLDs2003()
        {
            List<tLDevice> lds = new List<tLDevice>();

            foreach (LogicalDevice ld in _cfg.Iec61850Model.Model.ListLogicalDevices)
            {
                lds.Add(CreateLD2003(ld));
            }

            return lds.ToArray();
        }

        /// <summary>
        /// The LD instance name is the model name. LN0 is built before the other LNs, so its types
        /// are registered first.
        /// </summary>
        private tLDevice CreateLD2003(LogicalDevice ld)
        {
            return new tLDevice
            {
                inst = ld.Name,
                LN0 = CreateLN02003(ld),
                LN = CreateLNs2003(ld)
            };
        }

        /// <summary>
        /// Expects exactly one node of type LLN0 in the logical device. FirstOrDefault would return
        /// null if there were none, and the Prefix access would then throw.
        /// </summary>
        private LN0 CreateLN02003(LogicalDevice ld)
        {
            LogicalNode ln = (LogicalNode)ld.Nodes.Where(x => ((LogicalNode)x).LnType == LogicalNodeType.LLN0).FirstOrDefault();

            // The LN0 type id is "{ld}.{prefix}{LnType}" with no instance number. For example,
            // device "LD0" with an empty prefix gives "LD0.LLN0".
            var id = string.Format("{0}.{1}{2}", ld.Name, ln.Prefix, ln.LnType);

            // Registers the LNodeType, with one DO per enabled child, before the DOIs are built,
            // so its DO type ids match the DOType ids that CreateDOIs2003 registers.
            _tLNodeType.Add(CreateDataTemplateLN2003(id, ld, ln));

            return new LN0
            {
                lnType = id,
                lnClass = "LLN0",
                inst = "",
                GSEControl = GetGseControl2003(ld),
                ReportControl = GetReports2003(ld, ln),
                DOI = CreateDOIs2003(id, ln)
            };
        }

        /// <summary>
        /// Skips disabled nodes and the LLN0 node, keeping Nodes order. ToScl2003 depends on this
        /// exact order when it pairs LN entries with dataset owners.
        /// </summary>
        private tLN[] CreateLNs2003(LogicalDevice ld)
        {
            List<tLN> lns = new List<tLN>();

            foreach (var ln in ld.Nodes.Select(x => (LogicalNode)x).Where(x => x.Enable == true).ToList())
            {
                if (ln.LnType != LogicalNodeType.LLN0)
                {
                    lns.Add(CreateLN2003(ld, ln));
                }
            }
            return lns.ToArray();
        }

        /// <summary>
        /// Builds one LN element and registers its LNodeType as a side effect.
        /// </summary>
        private tLN CreateLN2003(LogicalDevice ld, LogicalNode ln)
        {
            // The type id is "{ld}.{prefix}{LnType}{InstanceID}": device "LD0", prefix "Q0", XCBR,
            // instance "1" gives "LD0.Q0XCBR1". This id is the prefix of every DOType and DAType
            // id under this node.
            var id = string.Format("{0}.{1}{2}{3}", ld.Name, ln.Prefix, ln.LnType, ln.InstanceID);
            _tLNodeType.Add(CreateDataTemplateLN2003(id, ld, ln));

            return new tLN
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
        /// Expects every enabled child of the logical node to be a CDC; the cast to CDC throws
        /// otherwise.
        /// </summary>
        private tDOI[] CreateDOIs2003(string id, LogicalNode ln)
        {
            List<tDOI> dois = new List<tDOI>();

            // Each enabled data object gets a DOType registered, whether or not its DOI is
            // emitted.
            foreach (var node in ln.Nodes.Where(x => x.Enable == true).ToList())
            {
                // CreateDOI2003 runs before the visibility check because building it also
                // registers nested DOTypes, DATypes and EnumTypes as a side effect.
                tDOI d = CreateDOI2003(id, node);
                if (IsHasShowDAI(node))
                {
                    dois.Add(d);
                }
                // The DOType id is id + "." + GetNodeId(node), the same string
                // CreateDataTemplateDO2003 puts into the LNodeType's DO type.
                _tDOType.Add(CreateDataTemplateDOType2003(id, (CDC)node));
            }

            return dois.ToArray();
        }

        /// <summary>
        /// The child id passed down is the DOType id of this object, so nested types get ids like
        /// "LD0.XCBR1.Pos.origin".
        /// </summary>
        private tDOI CreateDOI2003(string id, ModelNode node)
        {
            return new tDOI
            {
                name = node.Name,
                Items = CreateSubDOI2003(id + "." + GetNodeId(node), node)
            };
        }


        /// <summary>
        /// Same as CreateDOI2003 but makes a nested SDI. It recurses through CreateSubDOI2003 with
        /// the id extended by this node's id.
        /// </summary>
        private tSDI CreateSDI2003(string id, ModelNode node)
        {
            return new tSDI
            {
                name = node.Name,
                Items = CreateSubDOI2003(id + "." + GetNodeId(node), node)
            };
        }


        /// <summary>
        /// Returns the text written into a DAI Val. Most attributes use ValueString, but some
        /// name-plate attributes get fixed text or the firmware version.
        /// </summary>
        private string GetValueDA(Iec61850DataAttribute da)
        {
            // An enumerated attribute is written by its short description, the text of its EnumVal.
            // A missing EnumValue yields null, which IsShowDAI then treats as no value.
            if (da is DA_ENUMERATED)
            {
                return ((DA_ENUMERATED)da).EnumValue?.ShortDescription;
            }
            else
            {
                // Under a NamPlt data object, vendor, swRev, d, configRev and ldNs are replaced
                // with fixed strings or the device firmware version. Any other attribute falls
                // back to ValueString.
                if (da.ParentNode.Name == "NamPlt")
                {
                    switch (da.Name)
                    {
                        case "vendor":
                            return "Bramenia";
                        case "swRev":
                            return _cfg.deviceInformation.firmwareVersion.ShortFormat;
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
                else
                {
                    // Under PhyNam only vendor is replaced. Every other parent uses ValueString
                    // through the return below.
                    if (da.ParentNode.Name == "PhyNam")
                    {
                        switch (da.Name)
                        {
                            case "vendor":
                                return "Bramenia";
                            default:
                                return da.ValueString;
                        }
                    }
                }

                return da.ValueString;
            }
        }

        /// <summary>
        /// Walks the enabled children of a data object or structure. Attributes become DAIs, and
        /// nested objects become SDIs after their DOType or DAType is registered under the extended
        /// id.
        /// </summary>
        private tUnNaming[] CreateSubDOI2003(string id, ModelNode node)
        {
            List<tUnNaming> dais = new List<tUnNaming>();
            foreach (var n in node.Nodes.Where(x => x.Enable == true).ToList())
            {
                // An attribute is written only when its functional constraint is CF, DC or EX and
                // GetValueDA returns a non-empty string.
                if (n is Iec61850DataAttribute)
                {
                    if (IsShowDAI((Iec61850DataAttribute)n))
                    {
                        dais.Add(DAI2003(n.Name, GetValueDA((Iec61850DataAttribute)n)));
                    }
                }
                else
                {
                    // A nested CDC is a sub data object and gets a DOType. Any other non-attribute
                    // child is treated as a structure and gets a DAType.
                    if (n is CDC)
                    {
                        _tDOType.Add(CreateDataTemplateDOType2003(id, (CDC)n));
                    }
                    else
                    {
                        _tDAType.Add(CreateDataTemplateDAType2003(id, n));
                    }
                    // The SDI is always built, which recursively registers deeper types, but it is
                    // added only when something beneath it would be shown.
                    var sdi = CreateSDI2003(id, n);
                    if (IsHasShowDAI(n))
                    {
                        dais.Add(sdi);
                    }
                }
            }

            return dais.ToArray();
        }

        /// <summary>
        /// Used for leaf attributes. A null or empty value hides the DAI even when its constraint
        /// is CF, DC or EX.
        /// </summary>
        private bool IsShowDAI(Iec61850DataAttribute da)
        {
            return ((da.TypeFC == TypeFunctionalConstrain.CF || da.TypeFC == TypeFunctionalConstrain.DC || da.TypeFC == TypeFunctionalConstrain.EX) && !string.IsNullOrEmpty(GetValueDA(da)));
        }

        /// <summary>
        /// Decides whether a DOI or SDI is worth emitting.
        /// </summary>
        private bool IsHasShowDAI(ModelNode node)
        {
            // Any node whose own constraint is CF, DC or EX counts as shown, even if none of its
            // children has a value. In that case the DOI or SDI can be emitted with an empty Items
            // array.
            if (node.TypeFC == TypeFunctionalConstrain.CF || node.TypeFC == TypeFunctionalConstrain.DC || node.TypeFC == TypeFunctionalConstrain.EX)
            {
                return true;
            }
            // Otherwise the method searches depth-first through enabled children and stops at the
            // first attribute that passes IsShowDAI, or the first subtree that contains one.
            foreach (var n in node.Nodes.Where(x => x.Enable == true).ToList())
            {
                if ((n is Iec61850DataAttribute) && IsShowDAI((Iec61850DataAttribute)n))
                {
                    return true;
                }
                if (IsHasShowDAI(n))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Picks the datasets owned by this exact logical device and node and turns each member
        /// into an FCDA. The LN and DO templates must already be in the lists.
        /// </summary>
        private tDataSet[] GetDatasets2003(LogicalDevice ld, LogicalNode ln)
        {
            return _cfg.Iec61850Model.DataSets.ListDataSets.Where(ds => ds.Ld == ld && ds.Ln == ln).Select(ds => new tDataSet
            {
                name = ds.Name,
                FCDA = ds.Nodes.Select(fcda => FCDA2003(fcda)).ToArray()
            }).ToArray();
        }

        private tGSE[] GetGse2003()
        {
            // Lists every GOOSE publisher of the device, across all logical devices. ldInst is
            // null for a publisher with no Ld.
            return _cfg.Iec61850Model.GoosePublishers.ListGoosePublishers.Select(gp => new tGSE
            {
                ldInst = gp.Ld?.Name,
                cbName = gp.Name,
                Address = new tP[] {
                    new tP_MACAddress { type = "MAC-Address", Value = string.Format("01-0C-CD-01-{0:X2}-{1:X2}", gp.DstAddress.Octet5, gp.DstAddress.Octet6) },
                    new tP_APPID { type = "APPID", Value = gp.DstAddress.APPID.ToString("X4") },
                    new tP_VLANID { type = "VLAN-ID", Value = gp.DstAddress.VLAN.VID.ToString("X3") },
                    new tP_VLANPRIORITY { type = "VLAN-PRIORITY", Value = gp.DstAddress.VLAN.User_priority.ToString() }
                }
            }).ToArray();
        }

        /// <summary>
        /// Only publishers assigned to this logical device become GSEControl entries of its LN0.
        /// appID falls back to GoIDCurrent when GoID is null or empty.
        /// </summary>
        private tGSEControl[] GetGseControl2003(LogicalDevice ld)
        {
            return _cfg.Iec61850Model.GoosePublishers.ListGoosePublishers.Where(gp => gp.Ld == ld).Select(gp => new tGSEControl
            {
                type = tGSEControlTypeEnum.GOOSE,
                name = gp.Name,
                appID = !string.IsNullOrEmpty(gp.GoID) ? gp.GoID : gp.GoIDCurrent,
                datSet = gp.DataSet?.Name,
                confRev = gp.ConfRev,
                confRevSpecified = true,
            }).ToArray();
        }

        /// <summary>
        /// Report control blocks are matched to both the logical device and the node. rptID falls
        /// back to RptIDCurrent when RptID is empty. bufOvfl and entryID are forced to false for
        /// unbuffered reports, and RptEnabled allows one client.
        /// </summary>
        private tReportControl[] GetReports2003(LogicalDevice ld, LogicalNode ln)
        {
            return _cfg.Iec61850Model.Reports.ListReports.Where(r => r.Ld == ld && r.Ln == ln).Select(r => new tReportControl
            {
                name = r.Name,
                datSet = r.DataSet?.Name,
                rptID = !string.IsNullOrEmpty(r.RptID) ? r.RptID : r.RptIDCurrent,
                intgPd = r.IntgPd,
                confRev = r.ConfRev,
                buffered = r.IsBuffered,
                OptFields = new tReportControlOptFields
                {
                    seqNum = r.OptFlds.sequence_number,
                    timeStamp = r.OptFlds.report_time_stamp,
                    dataSet = r.OptFlds.data_set_name,
                    reasonCode = r.OptFlds.reason_for_inclusion,
                    dataRef = r.OptFlds.data_reference,
                    bufOvfl = (r.IsBuffered) ? r.OptFlds.buffer_overflow : false,
                    entryID = (r.IsBuffered) ? r.OptFlds.entryID : false,
                    configRef = r.OptFlds.conf_revision,
                    segmentation = r.OptFlds.segmentation,
                },
                RptEnabled = new tRptEnabled
                {
                    max = 1,
                },
                TrgOps = new tTrgOps
                {
                    dchg = r.TrgOps.data_change,
                    qchg = r.TrgOps.quality_change,
                    dupd = r.TrgOps.data_update,
                    period = r.TrgOps.integrity
                }
            }).ToArray();
        }

        /// <summary>
        /// A DAI always carries exactly one Val holding the given text, which may be null.
        /// </summary>
        private tDAI DAI2003(string name, string value)
        {
            return new tDAI
            {
                name = name,
                Val = new tVal[] { new tVal { Value = value } }
            };
        }

        /// <summary>
        /// Turns a dataset member into an FCDA by splitting its '$' path and resolving it through
        /// the collected templates. Sub data objects are folded into doName, and the remainder
        /// becomes daName.
        /// </summary>
        private tFCDA FCDA2003(DataSetParameter fcda)
        {
            // Only the text before the first '/' of FullName is used, as the logical device part
            // of the LNodeType id.
            var ldName = fcda.FullName.Split('/')[0];
            // The path layout is lnId$fc$do[$sdo...][$da...]; for example "XCBR1$ST$Pos$stVal"
            // gives lnId "XCBR1", fc "ST", doName "Pos", and "stVal" at index 3. A path with fewer
            // than three parts throws IndexOutOfRangeException.
            var parts = fcda.Name.Split('$');
            var lnId = parts[0];
            var fc = parts[1];
            var doName = parts[2];
            var daNameIndex = 3;
            string daName = null;

            var lnInstance = Regex.Match(fcda.Name, @"\((\d+)\)");
            var lnInst = uint.TryParse(lnInstance.Groups[1].Value, out uint _);

            // This rebuilds the LNodeType id that CreateLN2003 used, such as "LD0.XCBR1", so the
            // lookup below can find that node's DO list.
            var id = ldName + "." + lnId;

            // Get the DOType node id from the lNodeType node id
            var doTypeId = (_tLNodeType
                .Where(x => x.id == id)
                .FirstOrDefault(x => lnId.Contains(x.lnClass))
                ?? throw new InvalidOperationException("LNodeType for " + id + " not found in data templates"))
                .DO
                .FirstOrDefault(x => x.name == doName)?
                .type
                ?? throw new InvalidOperationException("DO " + doName + " not found in data templates " + id);

            daNameIndex = 3;
            // Starting at index 3, each part is looked up in the current DOType. If it is a DA the
            // loop stops; if it is an SDO, its type becomes the new DOType and the index moves on.
            // A part that is neither throws.
            while (daNameIndex < parts.Length)
            {
                tDOType doType = _tDOType.Where(x => x.id == doTypeId).FirstOrDefault()
                   ?? throw new InvalidOperationException("DOType " + doTypeId + " not found in data templates");
                // Attempt to get DA/BDA
                tAbstractDataAttribute da = doType.Items.OfType<tAbstractDataAttribute>()
                    .FirstOrDefault(x => x.name == parts[daNameIndex]);
                // Here daNameIndex points at the first attribute name, and everything before it
                // belongs to the data object path.
                if (da != null)
                {
                    // Found
                    break;
                }
                // If we get here - DA not found in this DOType, attempt to find SDO
                var sdo = doType.Items.OfType<tSDO>().FirstOrDefault(x => x.name == parts[daNameIndex])
                    ?? throw new InvalidOperationException("SDO " + parts[daNameIndex] + " not found in data templates DO " + doType.id);
                // This moves one level down. For "MMXU1$MX$A$phsA$cVal$mag$f", phsA is an SDO of
                // A, so the search continues in phsA's type starting at index 4.
                doTypeId = sdo.type;
                daNameIndex++;
            }

            // DO
            if (daNameIndex > 3)
            {
                // Sub data objects are joined into doName: in the example, parts 2 and 3 give
                // "A.phsA". The replace step turns ".(" into "(", so an index part attaches
                // straight to the name before it.
                doName = string.Join(".", parts, 2, daNameIndex - 2).Replace(".(", "(");
            }

            // DA
            if (parts.Length > daNameIndex)
            {
                // The rest of the path becomes daName, so the example gives "cVal.mag.f". If the
                // loop used up every part as SDOs, daName stays null.
                daName = string.Join(".", parts, daNameIndex, Math.Max(1, parts.Length - daNameIndex));
            }

            // The regex splits lnId into prefix, a four-capital-letter class (or LLN0 at the end)
            // and trailing digits. "Q0XCBR1" gives prefix "Q0", class "XCBR", instance "1", and
            // LLN0 gets no instance. The fc text must name a tFCEnum member, or Enum.Parse throws.
            return new tFCDA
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
        /// Returns the node's id part for type ids. The result is GetNodeName's, or an empty string
        /// if that is null.
        /// </summary>
        private string GetNodeId(ModelNode node)
        {
            int cntNodesEqName = node.ParentNode.Nodes.Where(x => x.Name == node.Name).ToList().Count;
            int indexNode = node.ParentNode.Nodes.Where(x => x.Name == node.Name).ToList().IndexOf(node);

            return GetNodeName(node) ?? "";
        }

        //  return name with increment for 1 index
        private string GetNodeName(ModelNode node)
        {
            // Siblings with the same name are numbered from 1 in Nodes order. Two siblings named
            // "Ind" become "Ind1" and "Ind2", while a name that appears once stays unchanged. The
            // node must have a ParentNode.
            int cntNodesEqName = node.ParentNode.Nodes.Where(x => x.Name == node.Name).ToList().Count;
            int indexNode = node.ParentNode.Nodes.Where(x => x.Name == node.Name).ToList().IndexOf(node);

            return cntNodesEqName > 1 ? string.Format("{0}{1}", node.Name, indexNode + 1) : node.Name;
        }

        /// <summary>
        /// Maps the model's functional constraint onto the SCL enum one for one for the listed
        /// constraints.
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
                case TypeFunctionalConstrain.EX:
                    return tFCEnum.EX;
                // Any constraint not listed above, including one added to the model later, is
                // written as EX.
                default:
                  return tFCEnum.EX;

            }
        }

        #region DataTemplate 

        /// <summary>
        /// Snapshots the four lists into the template section. Null entries are dropped, and
        /// duplicates are kept as they are.
        /// </summary>
        private tDataTypeTemplates DataTypeTemplates2003()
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
        /// The lnClass is the node type's enum name. The id is the one also used as the LN's
        /// lnType.
        /// </summary>
        private tLNodeType CreateDataTemplateLN2003(string id, LogicalDevice ld, LogicalNode ln)
        {
            return new tLNodeType
            {
                id = id,
                lnClass = ln.LnType.ToString(),
                DO = CreateDataTemplateDOs2003(id, ln)
            };
        }

        /// <summary>
        /// One DO per enabled child, in Nodes order. This is the same set CreateDOIs2003 registers
        /// DOTypes for, so every DO type reference has a matching DOType.
        /// </summary>
        private tDO[] CreateDataTemplateDOs2003(string id, LogicalNode ln)
        {
            List<tDO> dos = new List<tDO>();
            foreach (var node in ln.Nodes.Where(x => x.Enable == true).ToList())
            {
                dos.Add(CreateDataTemplateDO2003(id, node));
            }

            return dos.ToArray();
        }

        /// <summary>
        /// The DO name uses GetNodeName, which can add a numeric suffix, and the type is built from
        /// GetNodeId of the same node. Both follow the same sibling numbering.
        /// </summary>
        private tDO CreateDataTemplateDO2003(string id, ModelNode node)
        {
            return new tDO
            {
                type = id + "." + GetNodeId(node),
                name = GetNodeName(node)
            };
        }

        /// <summary>
        /// The id is extended here, and the extended id is also the base for every DA and SDO type
        /// registered beneath this DOType.
        /// </summary>
        private tDOType CreateDataTemplateDOType2003(string id, CDC node)
        {
            id = id + "." + GetNodeId(node);

            return new tDOType
            {
                id = id,
                // We assume node is CDC item
                cdc = node.cdc.ToString(),
                Items = CreateDataTemplateDOTypeItems2003(id, node)
            };
        }

        /// <summary>
        /// Lists the DOType members, one per enabled child. If a ctlModel attribute is present, the
        /// control structures for that model are added after them.
        /// </summary>
        private tBaseElement[] CreateDataTemplateDOTypeItems2003(string id, ModelNode node)
        {
            List<tBaseElement> items = new List<tBaseElement>();
            var lGOs = node.Nodes.Where(x => x.Enable == true).ToList();
            bool flagCODAI = false;
            // Without a ctlModel child this stays status_only and no control structures are added.
            var typeCtlModel = DA_CtlModels_Value_Enum.status_only;
            foreach (var n in lGOs)
            {
                if (n.Name == "ctlModel")
                {
                    flagCODAI = true;
                    // The enum value's SeqIndex is cast straight to DA_CtlModels_Value_Enum, so
                    // the order of the ctlModel enum values must match that enum. A ctlModel child
                    // that is not DA_ENUMERATED throws on the cast.
                    typeCtlModel = (DA_CtlModels_Value_Enum)((DA_ENUMERATED)n).EnumValue.SeqIndex;
                }
                items.Add(CreateDataTemplateDOTypeItem2003(id, n));
            }
            if (flagCODAI)
            {
                // stVal supplies the ctlVal type of the control structures. If it is absent, no
                // control structures are added.
                var stVal = lGOs.Where(x => x.Name == "stVal").FirstOrDefault();
                // The control structures come after the ordinary members in Items.
                if (stVal != null)
                    items.AddRange(CreateDataTemplateDA_CO_Item2003(id, typeCtlModel, stVal));
            }
            return items.ToArray();
        }

        /// <summary>
        /// Picks the member kind from the node type: CDC becomes an SDO, a data object becomes a
        /// Struct DA typed by a DAType, an enumerated attribute becomes a DA with its own EnumType,
        /// and anything else becomes a plain DA of its basic type.
        /// </summary>
        private tBaseElement CreateDataTemplateDOTypeItem2003(string id, ModelNode node)
        {
            var _id = id + "." + GetNodeId(node);

            // The SDO type string is the same id that CreateSubDOI2003 uses when it registers the
            // nested DOType.
            if (node is CDC)
            {
                return new tSDO
                {
                    type = _id,
                    name = node.Name
                };
            }
            else if (node is Iec61850DataObject)
            {
                return new tDA
                {
                    fc = GetNodeFC(node),
                    bType = "Struct",
                    type = _id,
                    name = node.Name
                };
            }
            else if (node is DA_ENUMERATED)
            {
                // Each enumerated attribute registers its own EnumType under its full id, such as
                // "LD0.XCBR1.Pos.stSeld". The bType is the first name of the attribute's bType,
                // through the FirstName extension.
                _tEnumType.Add(CreateDataTemplateEnumType2003(_id, (DA_ENUMERATED)node));
                return new tDA
                {
                    fc = GetNodeFC(node),
                    bType = ((Iec61850DataAttribute)node).bType.FirstName(),
                    type = _id,
                    name = node.Name
                };
            }
            else
            {
                // Plain attributes carry no type reference, only the basic type name.
                return new tDA
                {
                    fc = GetNodeFC(node),
                    bType = ((Iec61850DataAttribute)node).bType.FirstName(),
                    name = node.Name
                };
            }
        }

        /// <summary>
        /// Chooses control structures from ctlModel. Direct models get Oper. SBO with normal
        /// security gets SBO, Oper and Cancel. SBO with enhanced security gets SBOw, Oper and
        /// Cancel. Status-only and any other value add nothing.
        /// </summary>
        private tBaseElement[] CreateDataTemplateDA_CO_Item2003(string id, DA_CtlModels_Value_Enum ctlModel, ModelNode stVal)
        {
            List<tDA> items = new List<tDA>();
            if (ctlModel == DA_CtlModels_Value_Enum.direct_with_normal_security ||
                ctlModel == DA_CtlModels_Value_Enum.direct_with_enhanced_security)
            {
                items.Add(CreateDataTemplateDA_CO_Oper_2003(id, stVal));
            }
            else if (ctlModel == DA_CtlModels_Value_Enum.sbo_with_normal_security)
            {
                items.Add(CreateDataTemplateDA_CO_SBO_2003(id, stVal));
                items.Add(CreateDataTemplateDA_CO_Oper_2003(id, stVal));
                items.Add(CreateDataTemplateDA_CO_Cancel_2003(id, stVal));
            }
            else if (ctlModel == DA_CtlModels_Value_Enum.sbo_with_enhanced_security)
            {
                items.Add(CreateDataTemplateDA_CO_SBOw_2003(id, stVal));
                items.Add(CreateDataTemplateDA_CO_Oper_2003(id, stVal));
                items.Add(CreateDataTemplateDA_CO_Cancel_2003(id, stVal));
            }
            tBaseElement[] tbeItems = items.ToArray();
            return tbeItems;
        }

        /// <summary>
        /// SBO is a single ObjRef attribute with functional constraint CO. It needs no DAType and
        /// uses none of its parameters.
        /// </summary>
        private tDA CreateDataTemplateDA_CO_SBO_2003(string id, ModelNode stVal)
        {
            return new tDA
            {
                fc = tFCEnum.CO,
                bType = "ObjRef",
                name = "SBO"
            };
        }

        /// <summary>
        /// Registers a DAType "{doType}.SBOw" with ctlVal, origin, ctlNum, T, Test and Check, and
        /// returns a Struct DA that points to it.
        /// </summary>
        private tDA CreateDataTemplateDA_CO_SBOw_2003(string id, ModelNode stVal)
        {
            var _id = id + ".SBOw";
            _tDAType.Add(new tDAType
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
            });
            return new tDA
            {
                fc = tFCEnum.CO,
                bType = "Struct",
                type = _id,
                name = "SBOw"
            };
        }

        /// <summary>
        /// Oper has the same members as SBOw and is registered as "{doType}.Oper" each time this
        /// runs.
        /// </summary>
        private tDA CreateDataTemplateDA_CO_Oper_2003(string id, ModelNode stVal)
        {
            var _id = id + ".Oper";
            _tDAType.Add(new tDAType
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
            });
            return new tDA
            {
                fc = tFCEnum.CO,
                bType = "Struct",
                type = _id,
                name = "Oper"
            };
        }

        /// <summary>
        /// Cancel has the same members as Oper except Check.
        /// </summary>
        private tDA CreateDataTemplateDA_CO_Cancel_2003(string id, ModelNode stVal)
        {
            var _id = id + ".Cancel";
            _tDAType.Add(new tDAType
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
            });
            return new tDA
            {
                fc = tFCEnum.CO,
                bType = "Struct",
                type = _id,
                name = "Cancel"
            };
        }

        /// <summary>
        /// ctlVal takes its type from stVal: a data object becomes a Struct, an enumerated stVal
        /// shares one EnumType per id, and a Dbpos stVal becomes BOOLEAN.
        /// </summary>
        private tBDA CreateDataTemplateDA_CO_ctlVal_2003(string id, ModelNode node)
        {
            var _id = id + "." + GetNodeId(node);

            // The type id is derived from stVal's id by renaming stVal to ctlVal:
            // "LD0.CSWI1.Pos.stVal" becomes "LD0.CSWI1.Pos.ctlVal". Oper, SBOw and Cancel all
            // reach the same id.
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
                // The enum is registered only the first time, so Oper, SBOw and Cancel can share
                // the one ctlVal EnumType.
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
                // A non-enumerated, non-struct ctlVal has no type reference. Dbpos is written as
                // BOOLEAN, and other basic types are copied.
                return new tBDA
                {
                    bType = ((Iec61850DataAttribute)node).bType.FirstName() == "Dbpos" ? "BOOLEAN" : ((Iec61850DataAttribute)node).bType.FirstName(),
                    name = "ctlVal"
                };
            }
        }

        /// <summary>
        /// Each DOType gets a single "{doType}.Originator" DAType, which every origin member of its
        /// Oper, SBOw and Cancel structures points to.
        /// </summary>
        private tBDA CreateDataTemplateDA_CO_Originator_2003(string id)
        {
            string _id = id + ".Originator";
            // The DAType is added only when no entry with this id exists yet.
            if (_tDAType.Where(x => x.id == _id).ToList().Count == 0)
            {
                _tDAType.Add(CreateDataTemplateDA_CO_Originator_Struct_2003(_id));
            }
            return new tBDA
            {
                bType = "Struct",
                type = _id,
                name = "origin"
            };
        }

        /// <summary>
        /// Makes the origin structure, made of orCat and orIdent, and makes sure the shared
        /// category enum exists first.
        /// </summary>
        private tDAType CreateDataTemplateDA_CO_Originator_Struct_2003(string id)
        {
            // OriginatorCategoryKind is a single document-wide EnumType, added the first time any
            // origin is built. Its values are numbered from 0, so "not-supported" is 0 and
            // "process" is 8.
            if (_tEnumType.Where(x => x.id == "OriginatorCategoryKind").ToList().Count == 0)
            {
                _tEnumType.Add(new tEnumType
                {
                    id = "OriginatorCategoryKind",
                    EnumVal = Enum2003(0, new string[]{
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

            // orCat refers to the shared category enum by its fixed id, and orIdent is an Octet64
            // with no type reference.
            return new tDAType
            {
                id = id,
                BDA = new tBDA[]
                {
                    new tBDA
                    {
                        bType = "Enum",
                        type = "OriginatorCategoryKind",
                        name = "orCat"
                    },
                    new tBDA
                    {
                        bType = "Octet64",
                        name = "orIdent"
                    }
                }
            };
        }

        /// <summary>
        /// ctlNum, T, Test and Check are fixed basic-type members with no type reference, rebuilt
        /// for each control structure.
        /// </summary>
        private tBDA CreateDataTemplateDA_CO_ctlNum_2003()
        {
            return new tBDA
            {
                bType = "INT8U",
                name = "ctlNum"
            };
        }

        private tBDA CreateDataTemplateDA_CO_T_2003()
        {
            return new tBDA
            {
                bType = "Timestamp",
                name = "T"
            };
        }

        private tBDA CreateDataTemplateDA_CO_Test_2003()
        {
            return new tBDA
            {
                bType = "BOOLEAN",
                name = "Test"
            };
        }

        private tBDA CreateDataTemplateDA_CO_Check_2003()
        {
            return new tBDA
            {
                bType = "Check",
                name = "Check"
            };
        }

        /// <summary>
        /// Registers a structure DAType whose id extends the parent id by this node's id. This is
        /// the same string the Struct DA or BDA pointing to it uses.
        /// </summary>
        private tDAType CreateDataTemplateDAType2003(string id, ModelNode node)
        {
            id = id + "." + GetNodeId(node);
            return new tDAType
            {
                id = id,
                BDA = CreateDataTemplateDATypeItems2003(id, node)
            };
        }

        /// <summary>
        /// One BDA per enabled child, in Nodes order. Nested structures are only referenced here;
        /// their DATypes are registered when CreateSubDOI2003 reaches them.
        /// </summary>
        private tBDA[] CreateDataTemplateDATypeItems2003(string id, ModelNode node)
        {
            List<tBDA> items = new List<tBDA>();

            foreach (var child in node.Nodes.Where(x => x.Enable == true).ToList())
            {
                items.Add(CreateDataTemplateDATypeItem2003(id, child));
            }

            return items.ToArray();
        }

        /// <summary>
        /// Same kinds as CreateDataTemplateDOTypeItem2003, but as BDAs with no functional
        /// constraint. Sub data objects are not handled here.
        /// </summary>
        private tBDA CreateDataTemplateDATypeItem2003(string id, ModelNode node)
        {
            var _id = id + "." + GetNodeId(node);

            if (node is Iec61850DataObject)
            {
                return new tBDA
                {
                    bType = "Struct",
                    type = _id,
                    name = node.Name
                };
            }
            else if (node is DA_ENUMERATED)
            {
                // Each enumerated structure member gets its own EnumType under its full id,
                // without a check for an existing one.
                _tEnumType.Add(CreateDataTemplateEnumType2003(_id, (DA_ENUMERATED)node));
                return new tBDA
                {
                    bType = ((Iec61850DataAttribute)node).bType.FirstName(),
                    type = _id,
                    name = node.Name
                };
            }
            else
            {
                return new tBDA
                {
                    bType = ((Iec61850DataAttribute)node).bType.FirstName(),
                    name = node.Name
                };
            }
        }

        /// <summary>
        /// Copies the attribute's allowed values into an EnumType under the given id.
        /// </summary>
        private tEnumType CreateDataTemplateEnumType2003(string id, DA_ENUMERATED node)
        {
            return new tEnumType
            {
                id = id,
                EnumVal = CreateDataTemplateEnumTypeVal2003(node)
            };
        }

        private tEnumVal[] CreateDataTemplateEnumTypeVal2003(DA_ENUMERATED node)
        {

            List<tEnumVal> values = new List<tEnumVal>();

            // Each descriptor becomes an EnumVal, with ord set to its Index and its short
            // description as the text, in ListValues order.
            foreach (EnumDescriptor enumDescriptor in (node ?.ListValues))
            {
                values.Add(new tEnumVal()
                {
                    ord =  enumDescriptor.Index.ToString(),
                    Value = enumDescriptor.ShortDescription
                }
                );
            }
            return values.ToArray();
        }

        /// <summary>
        /// Numbers the strings consecutively from offset: offset 0 with three strings gives ords
        /// "0", "1" and "2".
        /// </summary>
        private static tEnumVal[] Enum2003(int offset, string[] ss)
        {
            return ss.Select((val, i) => new tEnumVal { ord = (offset + i).ToString(), Value = val }).ToArray();
        }


        #endregion
        #endregion export
    }
}
