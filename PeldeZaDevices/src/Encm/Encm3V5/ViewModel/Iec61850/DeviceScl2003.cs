/*
 * Builds an IEC 61850 SCL document in the 2003 schema from the device configuration and serializes
 * it as XML through Export. ToScl2003 fills the header, a single subnetwork with the IED's
 * addresses and GOOSE parameters, and one IED whose logical devices, nodes, DOIs and report and
 * GOOSE controls come from the configured model. While that tree is built, the four template lists
 * collect LNodeType, DOType, DAType and EnumType entries as a side effect; DataTypeTemplates2003
 * then copies them out. Data sets are attached last, because FCDA2003 resolves each member's path
 * against those filled template lists.
 */
using PeldeZa.Extensions;
using PeldeZa.Devices.Encm.Encm3V5.Model;
using PeldeZa.Properties;
using Es.Devices.Common.Protocols.Iec61850.Scl2007;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Serialization;


namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850
{
	// The 2003 schema types win over the 2007 ones of the same name (SCL edition 2003 export).
	using Es.Devices.Common.Protocols.Iec61850.Scl;

	/// <summary>
	/// Exporter for the 2003 edition of SCL; Validate accepts any configuration.
	/// </summary>
	class DeviceScl2003 : DeviceScl
	{
		/// <summary>
		/// Template entries built while walking the model, shared by the tree builders, FCDA2003
		/// and DataTypeTemplates2003; they are only ever added to, never removed.
		/// </summary>
		private List<tLNodeType> _tLNodeType = new List<tLNodeType>();
		private List<tDOType> _tDOType = new List<tDOType>();
		private List<tDAType> _tDAType = new List<tDAType>();
		private List<tEnumType> _tEnumType = new List<tEnumType>();

		public DeviceScl2003(Encm3V5ViewModel cfg, string toolID) : base(cfg, toolID)
		{
		}

		/// <summary>
		/// Returns success with no message for every configuration.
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
			// The serializer is bound to the SCL type imported by the inner using, so the output
			// follows the 2003 schema classes.
			XmlSerializer serializer = new XmlSerializer(typeof(SCL));
			serializer.Serialize(writer, ToScl2003());
		}

		private SCL ToScl2003()
		{
			// Object initializer members are evaluated in textual order, so IED (and thus
			// CreateLDs2003) runs before DataTypeTemplates2003 reads the template lists; moving
			// DataTypeTemplates above IED would export empty templates.
			var scl = new SCL
			{
				Header = new tHeader
				{
					id = OEM.Encm3_v6,
					version = "1.0.0",
					revision = "",
					toolID = _toolID,
					nameStructure = tHeaderNameStructure.IEDName,
				},

				Communication = new tCommunication
				{
					desc = "",
					SubNetwork = new tSubNetwork[]
					{
						new tSubNetwork
						{
							// Subnetwork type and name are fixed values, not taken from the
							// configuration.
							type = "8-MMS",
							name = "NONE",
							desc = "",
							ConnectedAP = new tConnectedAP[]
							{
								new tConnectedAP
								{
									// IP, subnet and gateway come only from the first LAN entry,
									// so the list must hold at least one entry. Selectors are zero
									// padded, e.g. T_Selector 1 gives "0001" and P_Selector 1
									// gives "00000001".
									iedName = _cfg.Iec61850Model.Common.IedName,
									apName = _cfg.Iec61850Model.Common.ApName,
									desc = "",
									Address = new tP[] {
										new tP_IP { type = "IP", Value = _cfg.NetWorkLans.ListNetWorkLans[0].MyIP.IPstring },
										new tP_IPSUBNET { type = "IP-SUBNET", Value = _cfg.NetWorkLans.ListNetWorkLans[0].Subnet.IPstring },
										new tP_IPGATEWAY { type = "IP-GATEWAY", Value = _cfg.NetWorkLans.ListNetWorkLans[0].Gateway.IPstring },
										new tP_OSITSEL { type = "OSI-TSEL", Value = _cfg.Iec61850Model.Mms.T_Selector.ToString("0000") },
										new tP_OSISSEL { type = "OSI-SSEL", Value = _cfg.Iec61850Model.Mms.S_Selector.ToString("0000") },
										new tP_OSIPSEL { type = "OSI-PSEL", Value = _cfg.Iec61850Model.Mms.P_Selector.ToString("00000000") },
										new tP  { type = "OSI-AP-Title", Value = _cfg.Iec61850Model.Mms.AP_Title },
										new tP_OSIAEQualifier  { type = "OSI-AE-Qualifier", Value = _cfg.Iec61850Model.Mms.AE_Qualifer.ToString() },
									},
									GSE = GetGse2003(),
								}
							}
						}
					}
				},
				IED = new tIED[]
				{
					new tIED
					{
						// The IED name matches the ConnectedAP iedName above. The type and
						// manufacturer are fixed strings, and the service maxima depend on the
						// configuration's SettingsVersion.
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
							ConfDataSet = new tServiceWithMaxAndMaxAttributes { max = (uint)Encm3V5Constants.IEC61850_MAX_DATASET(_cfg.SettingsVersion),  maxAttributes = (uint)Encm3V5Constants.IEC61850_MAX_DATASET_PARAMETERS(_cfg.SettingsVersion) },
							DynDataSet = new tServiceWithMaxAndMaxAttributes { max = (uint)Encm3V5Constants.IEC61850_MAX_DATASET(_cfg.SettingsVersion),  maxAttributes = (uint)Encm3V5Constants.IEC61850_MAX_DATASET_PARAMETERS(_cfg.SettingsVersion) },
							ReadWrite = new tServiceYesNo(),
							ConfReportControl = new tServiceWithMax { max = (uint)Encm3V5Constants.IEC61850_MAX_RCB(_cfg.SettingsVersion) },
							GetCBValues = new tServiceYesNo(),
							ReportSettings = new tReportSettings
							{
								cbName = tServiceSettingsEnum.Dynamic,
								datSet = tServiceSettingsEnum.Configured,
								rptID = tServiceSettingsEnum.Configured,
								optFields = tServiceSettingsEnum.Configured,
								trgOps = tServiceSettingsEnum.Configured,
								intgPd = tServiceSettingsEnum.Configured,
							},
							GOOSE = new tServiceWithMax { max = (uint)Encm3V5Constants.IEC61850_MAX_GoCB(_cfg.SettingsVersion) },
							GSESettings = new tGSESettings
							{
								cbName = tServiceSettingsEnum.Dynamic,
								datSet = tServiceSettingsEnum.Dynamic,
								appID = tServiceSettingsEnum.Dynamic,
							},
							ConfLNs = new tConfLNs
							{
								fixPrefix = true,
								fixLnInst = true
							}
						},
						AccessPoint = new[]
						{
							new tAccessPoint
							{
								// Uses the same ApName as the ConnectedAP, so the communication
								// section points at this access point.
								name = _cfg.Iec61850Model.Common.ApName,
								Items = new[]
								{
									new tServer
									{
										// The server timeout is a fixed 30.
										timeout = 30u,
										Authentication = new tServerAuthentication(),
										LDevice = CreateLDs2003()
									}
								}
							}
						}
					}
				},
				DataTypeTemplates = DataTypeTemplates2003()
			};

			// Gets the LDevice array of the one server built above; CreateLDs2003 walks
			// ListLogicalDevices in order, so index iLD here pairs each tLDevice with its model
			// logical device.
			var ld = scl.IED[0].AccessPoint[0].Items.Where(x => x is tServer).Select(x => (tServer)x).Select(x => x.LDevice).ToList().FirstOrDefault();

			for (int iLD = 0; iLD < ld.Length; iLD++)
			{
				// LLN0 is picked without the Enable filter, the same way CreateLN02003 picks it.
				var logicalDeviceSetting = _cfg.Iec61850Model.Model.ListLogicalDevices[iLD];
				var ln0 = _cfg.Iec61850Model.Model.ListLogicalDevices[iLD].Nodes.Select(x => (LogicalNode)x).Where(x => x.LnType == LogicalNodeType.LLN0).ToList().FirstOrDefault();
				// Same filter and order as CreateLNs2003 (enabled, not LLN0), so lns[iLN] lines up
				// with ld[iLD].LN[iLN].
				var lns = _cfg.Iec61850Model.Model.ListLogicalDevices[iLD].Nodes.Select(x => (LogicalNode)x).Where(x => x.LnType != LogicalNodeType.LLN0 && x.Enable).ToList();

				// Data sets are filled only now because FCDA2003 needs every LNodeType and DOType
				// already registered; during tree construction the lists would still be partial.
				ld[iLD].LN0.DataSet = GetDatasets2003(logicalDeviceSetting, ln0);

				for (int iLN = 0; iLN < ld[iLD].LN.Length; iLN++)
				{
					ld[iLD].LN[iLN].DataSet = GetDatasets2003(logicalDeviceSetting, lns[iLN]);
				}
			}
			return scl;
		}

		/// <summary>
		/// One tLDevice per configured logical device, in list order.
		/// </summary>
		private tLDevice[] CreateLDs2003()
		{
			List<tLDevice> listLd = new List<tLDevice>();

			foreach (var ld in _cfg.Iec61850Model.Model.ListLogicalDevices)
			{
				listLd.Add(CreateLD2003(ld));
			}
			return listLd.ToArray();
		}

		private tLDevice CreateLD2003(LogicalDevice ld)
		{
			var logicalDevice = new tLDevice
			{
				inst = ld.Name,
				LN0 = CreateLN02003(ld),
				LN = CreateLNs2003(ld),
			};
			return logicalDevice;
		}

		/// <summary>
		/// Requires each logical device to hold an LLN0 node; the node is found regardless of its
		/// Enable flag.
		/// </summary>
		private LN0 CreateLN02003(LogicalDevice ld)
		{
			var LN0 = (LogicalNode)ld.Nodes.Where(x => ((LogicalNode)x).LnType == LogicalNodeType.LLN0).FirstOrDefault();
			// The id is LD name, dot, prefix and class, e.g. LD "LD0" with empty prefix gives
			// "LD0.LLN0"; it names both the LNodeType and the root of every nested type id.
			var ln0Id = string.Format("{0}.{1}{2}", ld.Name, LN0.Prefix, LN0.LnType);

			// Registering the LNodeType first keeps it ahead of the DOTypes that CreateDOIs2003
			// adds for the same node.
			_tLNodeType.Add(CreateDataTemplateLN2003(ln0Id, ld, LN0));

			var logicalNode = new LN0
			{
				lnType = ln0Id,
				lnClass = "LLN0",
				inst = "",

				GSEControl = GetGseControl2003(ld),
				ReportControl = GetReports2003(ld, LN0),
				DOI = CreateDOIs2003(ln0Id, LN0),
			};

			return logicalNode;
		}

		private tLN[] CreateLNs2003(LogicalDevice ld)
		{
			List<tLN> lns = new List<tLN>();

			// Disabled nodes are dropped first; LLN0 is skipped below because CreateLN02003
			// exports it separately.
			var lnList = ld.Nodes.Select(x => (LogicalNode)x).Where(x => x.Enable).ToList();
			foreach (var ln in lnList)
			{
				if (ln.LnType != LogicalNodeType.LLN0)
				{
					lns.Add(CreateLN2003(ld, ln));
				}
			}

			return lns.ToArray();
		}

		private tLN CreateLN2003(LogicalDevice ld, LogicalNode ln)
		{
			// E.g. LD "LD1", prefix "Q1", class XCBR, instance "1" gives "LD1.Q1XCBR1", so each LN
			// instance gets its own LNodeType.
			var lnId = string.Format("{0}.{1}{2}{3}", ld.Name, ln.Prefix, ln.LnType, ln.InstanceID);

			_tLNodeType.Add(CreateDataTemplateLN2003(lnId, ld, ln));

			var logicalNode = new tLN
			{
				lnType = lnId,
				lnClass = ln.LnType.ToString(),
				inst = ln.InstanceID,
				prefix = ln.Prefix,

				ReportControl = GetReports2003(ld, ln),
				DOI = CreateDOIs2003(lnId, ln),
			};

			return logicalNode;
		}

		/// <summary>
		/// Every enabled DO gets a DOType, but a DOI only when IsHasShowDAI finds something to
		/// show.
		/// </summary>
		private tDOI[] CreateDOIs2003(string id, LogicalNode ln)
		{
			List<tDOI> dois = new List<tDOI>();
			var nodeList = ln.Nodes.Where(x => x.Enable).ToList();
			foreach (var node in nodeList)
			{
				// The DOI is built even when it is then dropped, because CreateSubDOI2003
				// registers the nested DOTypes and DATypes as it recurses.
				var doi = CreateDOI2003(id, node);

				if (IsHasShowDAI(node))
				{
					dois.Add(doi);
				}
				
				// Each enabled child of a logical node is cast to CDC, so all of them must be data
				// objects of that kind.
				_tDOType.Add(CreateDataTemplateDOType2003(id, (CDC)node));
			}
			return dois.ToArray();
		}

		/// <summary>
		/// The child id extends the parent path, e.g. "LD1.Q1XCBR1" plus DO "Pos" gives
		/// "LD1.Q1XCBR1.Pos".
		/// </summary>
		tDOI CreateDOI2003(string id, ModelNode node)
		{
			return new tDOI
			{
				name = node.Name,
				Items = CreateSubDOI2003(id + "." + GetNodeId(node), node),
			};
		}

		tSDI CreateSDI2003(string id, ModelNode node)
		{
			return new tSDI
			{
				name = node.Name,
				Items = CreateSubDOI2003(id + "." + GetNodeId(node), node),
			};
		}

		/// <summary>
		/// Enumerations export their short description, the text of their EnumVal; NamPlt and
		/// PhyNam attributes listed here are overridden with fixed device identity instead of the
		/// model value.
		/// </summary>
		string GetValueDA(Iec61850DataAttribute da)
		{
			// An enumeration without a selected value returns null, which IsShowDAI treats as
			// nothing to export.
			if (da is DA_ENUMERATED)
			{
				return (da.EnumValue?.ShortDescription);
			}

			if (da.ParentNode.Name == "NamPlt")
			{
				switch (da.Name)
				{
					case "vendor":
						return "Bramenia";
					case "swRev":
						return _cfg.deviceInformation.firmwareVersion.ShortFormat;
					case "d":
						return "ENCM LN";
					case "configRev":
						return "1.0";
					case "ldNs":
						return "IEC 61850-7-4:2003";
					default:
						return da.ValueString;
				}
			}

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

			return da.ValueString;
		}

		/// <summary>
		/// Recurses through enabled children: data attributes become DAIs when IsShowDAI allows,
		/// other children register a DOType (CDC) or a DAType and become SDIs through
		/// CreateSDI2003, which calls back here.
		/// </summary>
		tUnNaming[] CreateSubDOI2003(string id, ModelNode node)
		{

			List<tUnNaming> dois = new List<tUnNaming>();
			var nodeList = node.Nodes.Where(x => x.Enable).ToList();
			foreach (var subNode in nodeList)
			{
				if (subNode is Iec61850DataAttribute)
				{
					if (IsShowDAI((Iec61850DataAttribute)subNode))
					{
						dois.Add(DAI2003(subNode.Name, GetValueDA((Iec61850DataAttribute)subNode)));
					}
				}
				else
				{
					if (subNode is CDC)
					{
						// A CDC child here is a sub data object, so it gets its own DOType under
						// the extended id.
						_tDOType.Add(CreateDataTemplateDOType2003(id, (CDC)subNode));
					}
					else
					{
						_tDAType.Add(CreateDataTemplateDAType2003(id, subNode));
					}

					// As with DOIs, the SDI is built before the check so its nested types get
					// registered even if the SDI is left out.
					var sdi = CreateSDI2003(id, subNode);

					if (IsHasShowDAI(subNode))
					{
						dois.Add(sdi);
					}
				}
			}
			return dois.ToArray();
		}

		/// <summary>
		/// Only configuration, description and extended attributes with a non-empty value are
		/// written as DAIs; e.g. a CF attribute whose value is "" is skipped.
		/// </summary>
		bool IsShowDAI(Iec61850DataAttribute da)
		{
			return (da.TypeFC == TypeFunctionalConstrain.CF ||
					da.TypeFC == TypeFunctionalConstrain.DC ||
					da.TypeFC == TypeFunctionalConstrain.EX) &&
					!string.IsNullOrEmpty(GetValueDA(da));
		}

		/// <summary>
		/// A node that itself carries CF, DC or EX counts as shown at once, even without values
		/// below it; otherwise the search goes depth first and stops at the first shown attribute.
		/// </summary>
		bool IsHasShowDAI(ModelNode node)
		{
			if (node.TypeFC == TypeFunctionalConstrain.CF ||
				node.TypeFC == TypeFunctionalConstrain.DC ||
				node.TypeFC == TypeFunctionalConstrain.EX)
			{
				return true;
			}

			var nodeList = node.Nodes.Where(x => x.Enable).ToList();
			foreach (var subNode in nodeList)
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

		tDataSet[] GetDatasets2003(LogicalDevice ld, LogicalNode ln)
		{
			// Selects the configured data sets bound to this exact logical device and node
			// (compared with ==) and turns each member into an FCDA.
			return _cfg.Iec61850Model.DataSets.ListDataSets.Where(ds => ds.Ld == ld && ds.Ln == ln).Select(ds => new tDataSet
			{
				name = ds.Name,
				FCDA = ds.Nodes.Select(FCDA2003).ToArray()
			}).ToArray();
		}

		tGSE[] GetGse2003()
		{
			// One GSE address block per GOOSE publisher across all logical devices, keyed by the
			// publisher's LD name and control block name.
			return _cfg.Iec61850Model.GoosePublishers.ListGoosePublishers.Select(gp => new tGSE
			{
				ldInst = gp.Ld?.Name,
				cbName = gp.Name,
				Address = new tP[]
				{
					new tP_MACAddress { type = "MAC-Address", Value = string.Format("01-0C-CD-01-{0:X2}-{1:X2}", gp.DstAddress.Octet5, gp.DstAddress.Octet6) },
					new tP_APPID { type = "APPID", Value = gp.DstAddress.APPID.ToString("X4") },
					new tP_VLANID { type = "VLAN-ID", Value = gp.DstAddress.VLAN.VID.ToString("X3") },
					new tP_VLANPRIORITY { type = "VLAN-PRIORITY", Value = gp.DstAddress.VLAN.User_priority.ToString() },
				},
			}).ToArray();
		}

		tGSEControl[] GetGseControl2003(LogicalDevice ld)
		{
			// Only publishers of this logical device go into its LLN0.
			return _cfg.Iec61850Model.GoosePublishers.ListGoosePublishers.Where(gp => gp.Ld == ld).Select(gp => new tGSEControl
			{
				type = tGSEControlTypeEnum.GSSE,
				name = gp.Name,
				appID = (!string.IsNullOrEmpty(gp.GoID) ? gp.GoID:gp.GoIDCurrent),
				datSet = gp.DataSet?.Name,

				confRev = gp.ConfRev,
				confRevSpecified = true,
			}).ToArray();
		}

		tReportControl[] GetReports2003(LogicalDevice ld, LogicalNode ln)
		{
			// Reports are attached to the node they are configured on, so LLN0 and ordinary LNs
			// each carry only their own.
			return _cfg.Iec61850Model.Reports.ListReports.Where(r => r.Ld == ld && r.Ln == ln).Select(r => new tReportControl
			{
				name = r.Name,
				datSet = r.DataSet?.Name,
				rptID = (!string.IsNullOrEmpty(r.RptID) ? r.RptID : r.RptIDCurrent),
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
					bufOvfl = r.IsBuffered ? r.OptFlds.buffer_overflow : false,
					entryID = r.IsBuffered ? r.OptFlds.entryID : false,
					configRef = r.OptFlds.conf_revision,
					segmentation = r.OptFlds.segmentation,
				},
				RptEnabled = new tRptEnabled { max = 0x01U },
				TrgOps = new tTrgOps
				{
					dchg= r.TrgOps.data_change,
					qchg = r.TrgOps.quality_change,
					dupd = r.TrgOps.data_update,
					period = r.TrgOps.integrity,
				},
			}).ToArray();
		}

		tDAI DAI2003(string name, string value)
		{
			return new tDAI
			{
				name = name,
				Val = new tVal[] {
					new tVal { Value = value },
				},
			};
		}

		tFCDA FCDA2003(DataSetParameter fcda)
		{
			// ldInst is the part before the first '/', used only to build the template lookup key;
			// the FCDA's ldInst below comes from the node's own LD.
			var parts = fcda.FullName.Split('/');
			var ldInst = parts[0];

			// The name is '$'-separated as LN, FC, DO, then deeper parts, e.g.
			// "Q1XCBR1$ST$Pos$stVal" gives lnId "Q1XCBR1", fc "ST", doName "Pos".
			var split = fcda.Name.Split('$');
			var lnId = split[0];
			var fc = split[1];
			var doName = split[2];

			int daNameIndex = 3;
			string daName = null;

			var doId = ldInst + "." + lnId;
			uint index;
			bool indexSpec = uint.TryParse(Regex.Match(fcda.Name, @"\((\d+)\)").Groups[1].Value, out index);

			// The LNodeType id equals ld.lnId, as built by CreateLN2003 and CreateLN02003; the
			// lnClass check keeps the hit consistent with the name. A miss throws.
			var lnodeType = _tLNodeType.Where(x => x.id == doId).Where(x => lnId.Contains(x.lnClass)).FirstOrDefault();
			if (lnodeType == null)
				throw new InvalidOperationException("LNodeType for " + doId + " not found in data templates");
			var doTypeId = lnodeType.DO.Where(x => x.name == doName).FirstOrDefault()?.type;
			if (doTypeId == null)
				throw new InvalidOperationException("DO " + doName + " not found in data templates " + doId);
			daNameIndex = 3;
			// Walks down sub data objects until a part names a data attribute. E.g.
			// "MMXU1$MX$PhV$phsA$cVal$mag$f": phsA is an SDO of PhV, so the type moves to phsA's
			// DOType and the index becomes 4; cVal is a DA there, so the loop stops.
			while (daNameIndex < split.Length)
			{
				var dot = _tDOType.Where(x => x.id == doTypeId).FirstOrDefault();
				if (dot == null)
					throw new InvalidOperationException("DOType " + doTypeId + " not found in data templates");
				var da = dot.Items.OfType<tAbstractDataAttribute>().Where(x => x.name == split[daNameIndex]).FirstOrDefault();
				if (da != null)
					break;

				var sdo = dot.Items.OfType<tSDO>().Where(x => x.name == split[daNameIndex]).FirstOrDefault();
				if (sdo == null)
					throw new InvalidOperationException("SDO " + split[daNameIndex] + " not found in data templates DO " + dot.id);
				doTypeId = sdo.type;
				daNameIndex++;
			}

			// After descending, the DO name joins the DO and SDO parts, e.g. "PhV.phsA"; ".("
			// becomes "(" so an array index stays attached to its name.
			if (daNameIndex > 3)
				doName = string.Join(".", split, 2, daNameIndex - 2).Replace(".(", "(");
			// The rest becomes the DA path, e.g. "cVal.mag.f"; when the path ends at a DO or SDO,
			// daName stays null.
			if (split.Length > daNameIndex)
				daName = string.Join(".", split, daNameIndex, Math.Max(1, split.Length - daNameIndex));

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

		string GetNodeId(ModelNode node)
		{
			int siblingsSameName = node.ParentNode.Nodes.Where(x => x.Name == node.Name).ToList().Count;
			int nodeIndex = node.ParentNode.Nodes.Where(x => x.Name == node.Name).ToList().IndexOf(node);

			// Returns the same text as GetNodeName, with null turned into "".
			return (GetNodeName(node) ?? "");
		}

		/// <summary>
		/// Siblings sharing a name get a 1-based position suffix, e.g. two children "Ind" become
		/// "Ind1" and "Ind2"; a unique name is kept as is.
		/// </summary>
		string GetNodeName(ModelNode node)
		{
			int siblingsSameName = node.ParentNode.Nodes.Where(x => x.Name == node.Name).ToList().Count;
			int nodeIndex = node.ParentNode.Nodes.Where(x => x.Name == node.Name).ToList().IndexOf(node);

			if (siblingsSameName <= 1)
				return node.Name;
			return node.Name + (nodeIndex + 1).ToString() + "";
		}

		/// <summary>
		/// Maps the model's functional constraint to the schema enum; any constraint not listed,
		/// such as an unknown value, is exported as EX.
		/// </summary>
		tFCEnum GetNodeFC(ModelNode node)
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
				default:
					return tFCEnum.EX;
			}
		}

		tDataTypeTemplates DataTypeTemplates2003()
		{
			// Null entries are left out of every template array.
			return new tDataTypeTemplates
			{

				LNodeType = _tLNodeType.Where(x => x != null).ToArray(),
				DOType = _tDOType.Where(x => x != null).ToArray(),
				DAType = _tDAType.Where(x => x != null).ToArray(),
				EnumType = _tEnumType.Where(x => x != null).ToArray(),
			};
		}

		/// <summary>
		/// The LNodeType id is the instance id, so two nodes of the same class still get separate
		/// types.
		/// </summary>
		tLNodeType CreateDataTemplateLN2003(string id, LogicalDevice ld, LogicalNode ln)
		{
			return new tLNodeType
			{
				id = id,
				lnClass = ln.LnType.ToString(),
				DO = CreateDataTemplateDOs2003(id, ln),
			};
		}

		tDO[] CreateDataTemplateDOs2003(string id, LogicalNode ln)
		{
			List<tDO> _do = new List<tDO>();
			var nodeList = ln.Nodes.Where(x => x.Enable).ToList();
			foreach (var node in nodeList)
			{
				_do.Add(CreateDataTemplateDO2003(id, node));
			}

			return _do.ToArray();
		}

		/// <summary>
		/// type uses GetNodeId just as CreateDataTemplateDOType2003 does, so this tDO references
		/// the DOType registered for the same node.
		/// </summary>
		tDO CreateDataTemplateDO2003(string id, ModelNode node)
		{
			return new tDO
			{
				type = id + "." + GetNodeId(node),
				name = GetNodeName(node),
			};
		}

		tDOType CreateDataTemplateDOType2003(string id, CDC node)
		{
			var selfId = id + "." + GetNodeId(node);

			return new tDOType
			{
				id = selfId,
				cdc = node.cdc.ToString(),
				Items = CreateDataTemplateDOTypeItems2003(selfId, node),
			};
		}

		/// <summary>
		/// Builds one item per enabled child and records whether the DO has a ctlModel attribute
		/// and which model it selects.
		/// </summary>
		tBaseElement[] CreateDataTemplateDOTypeItems2003(string id, ModelNode node)
		{
			List<tBaseElement> bes = new List<tBaseElement>();
			var nodeList = node.Nodes.Where(x => x.Enable).ToList();
			bool _controlable = false;
			var _ctlModel = DA_CtlModels_Value_Enum.status_only;
			foreach (var subNode in nodeList)
			{
				if (subNode.Name == "ctlModel")
				{
					_controlable = true;
					// ctlModel must be an enumerated attribute with a selected value; its SeqIndex
					// is read as a control model, e.g. the index of sbo_with_enhanced_security
					// selects SBOw, Oper and Cancel below.
					_ctlModel = (DA_CtlModels_Value_Enum)((DA_ENUMERATED)subNode).EnumValue.SeqIndex;
				}

				bes.Add(CreateDataTemplateDOTypeItem2003(id, subNode));
			}

			// Control structures are appended after the status attributes and typed from the DO's
			// stVal, so they are left out if the DO has none.
			var stVal = nodeList.Where(x => x.Name == "stVal").FirstOrDefault();
			if (_controlable && stVal != null)
			{
				bes.AddRange(CreateDataTemplateDA_CO_Item2003(id, _ctlModel, stVal));
			}

			return bes.ToArray();
		}

		/// <summary>
		/// Checks run in this order, so a node matching several types takes the first branch: CDC
		/// gives an SDO, a data object a struct DA, an enumeration a DA with its own EnumType, and
		/// anything else a plain DA.
		/// </summary>
		tBaseElement CreateDataTemplateDOTypeItem2003(string id, ModelNode node)
		{
			var selfId = id + "." + GetNodeId(node);

			if (node is CDC)
			{
				return new tSDO
				{
					type = selfId,
					name = node.Name,
				};
			}
			else if (node is Iec61850DataObject)
			{
				return new tDA
				{
					fc = GetNodeFC(node),
					bType = "Struct",
					type = selfId,
					name = node.Name,
				};
			}
			else if (node is DA_ENUMERATED)
			{
				// The EnumType id equals the DA's type id, so each enumerated attribute gets its
				// own enum definition.
				_tEnumType.Add(CreateDataTemplateEnumType2003(selfId, (DA_ENUMERATED)node));
				return new tDA
				{
					fc = GetNodeFC(node),
					bType = ((Iec61850DataAttribute)node).bType.FirstName(),
					type = selfId,
					name = node.Name,
				};
			}
			// Plain attributes carry no type reference; their basic type alone describes them.
			return new tDA
			{
				fc = GetNodeFC(node),
				bType = ((Iec61850DataAttribute)node).bType.FirstName(),
				name = node.Name,
			};
		}

		/// <summary>
		/// Direct models get Oper, normal SBO gets SBO, Oper and Cancel, enhanced SBO gets SBOw,
		/// Oper and Cancel; status_only or any other value adds nothing.
		/// </summary>
		tBaseElement[] CreateDataTemplateDA_CO_Item2003(string id, DA_CtlModels_Value_Enum ctlModel, ModelNode stVal)
		{
			List<tDA> controlableItem = new List<tDA>();

			if (ctlModel == DA_CtlModels_Value_Enum.direct_with_normal_security || ctlModel == DA_CtlModels_Value_Enum.direct_with_enhanced_security)
			{
				controlableItem.Add(CreateDataTemplateDA_CO_Oper_2003(id, stVal));
			}
			else if (ctlModel == DA_CtlModels_Value_Enum.sbo_with_normal_security)
			{
				controlableItem.Add(CreateDataTemplateDA_CO_SBO_2003(id, stVal));
				controlableItem.Add(CreateDataTemplateDA_CO_Oper_2003(id, stVal));
				controlableItem.Add(CreateDataTemplateDA_CO_Cancel_2003(id, stVal));
			}
			else if (ctlModel == DA_CtlModels_Value_Enum.sbo_with_enhanced_security)
			{
				controlableItem.Add(CreateDataTemplateDA_CO_SBOw_2003(id, stVal));
				controlableItem.Add(CreateDataTemplateDA_CO_Oper_2003(id, stVal));
				controlableItem.Add(CreateDataTemplateDA_CO_Cancel_2003(id, stVal));
			}


			tBaseElement[] tBaseElements = controlableItem.ToArray();

			return tBaseElements;
		}

		/// <summary>
		/// SBO is an object reference only, so no DAType is registered for it.
		/// </summary>
		tDA CreateDataTemplateDA_CO_SBO_2003(string id, ModelNode stVal)
		{
			return new tDA
			{
				fc = tFCEnum.CO,
				bType = "ObjRef",
				name = "SBO",
			};
		}

		tDA CreateDataTemplateDA_CO_SBOw_2003(string id, ModelNode stVal)
		{
			// Ids hang off the DOType id, e.g. "LD1.Q1CSWI1.Pos.SBOw".
			var selfId = id + ".SBOw";

			_tDAType.Add(new tDAType
			{
				id = selfId,
				BDA = new tBDA[]
				{
					CreateDataTemplateDA_CO_ctlVal_2003(id,stVal),
					CreateDataTemplateDA_CO_Originator_2003(id),
					CreateDataTemplateDA_CO_ctlNum_2003(),
					CreateDataTemplateDA_CO_T_2003(),
					CreateDataTemplateDA_CO_Test_2003(),
					CreateDataTemplateDA_CO_Check_2003(),
				},
			});

			return new tDA
			{
				fc = tFCEnum.CO,
				bType = "Struct",
				type = selfId,
				name = "SBOw",
			};
		}

		tDA CreateDataTemplateDA_CO_Oper_2003(string id, ModelNode stVal)
		{
			var selfId = id + ".Oper";

			_tDAType.Add(new tDAType
			{
				id = selfId,
				BDA = new tBDA[]
				{
					CreateDataTemplateDA_CO_ctlVal_2003(id,stVal),
					CreateDataTemplateDA_CO_Originator_2003(id),
					CreateDataTemplateDA_CO_ctlNum_2003(),
					CreateDataTemplateDA_CO_T_2003(),
					CreateDataTemplateDA_CO_Test_2003(),
					CreateDataTemplateDA_CO_Check_2003(),
				},
			});

			return new tDA
			{
				fc = tFCEnum.CO,
				bType = "Struct",
				type = selfId,
				name = "Oper",
			};
		}

		tDA CreateDataTemplateDA_CO_Cancel_2003(string id, ModelNode stVal)
		{
			var selfId = id + ".Cancel";

			// Cancel has the same members as Oper except Check.
			_tDAType.Add(new tDAType
			{
				id = selfId,
				BDA = new tBDA[]
				{
					CreateDataTemplateDA_CO_ctlVal_2003(id,stVal),
					CreateDataTemplateDA_CO_Originator_2003(id),
					CreateDataTemplateDA_CO_ctlNum_2003(),
					CreateDataTemplateDA_CO_T_2003(),
					CreateDataTemplateDA_CO_Test_2003(),
				},
			});

			return new tDA
			{
				fc = tFCEnum.CO,
				bType = "Struct",
				type = selfId,
				name = "Cancel",
			};
		}

		tBDA CreateDataTemplateDA_CO_ctlVal_2003(string id, ModelNode node)
		{

			// Derived from the stVal path, e.g. "LD1.Q1CSWI1.Pos.stVal" becomes
			// "LD1.Q1CSWI1.Pos.ctlVal"; Replace changes every occurrence of "stVal" in the id.
			var selfId = id + "." + GetNodeId(node);
			selfId = selfId.Replace("stVal", "ctlVal");
			if (node is Iec61850DataObject)
			{
				return new tBDA
				{
					bType = "Struct",
					type = selfId,
					name = "ctlVal",
				};
			}
			else if (node is DA_ENUMERATED)
			{
				// Oper, SBOw and Cancel all reach here for the same DO, so the enum is added only
				// once per id.
				if (_tEnumType.Where(x => x.id == selfId).ToList().Count == 0)
				{
					_tEnumType.Add(CreateDataTemplateEnumType2003(selfId, (DA_ENUMERATED)node));
				}
				return new tBDA
				{
					bType = ((Iec61850DataAttribute)node).bType.FirstName(),
					type = selfId,
					name = "ctlVal",
				};
			}
			// A Dbpos stVal is controlled with a BOOLEAN ctlVal; other basic types carry over
			// unchanged.
			return new tBDA
			{
				bType = ((Iec61850DataAttribute)node).bType.FirstName() == "Dbpos" ? "BOOLEAN" : ((Iec61850DataAttribute)node).bType.FirstName(),
				name = "ctlVal",
			};
		}

		tBDA CreateDataTemplateDA_CO_Originator_2003(string id)
		{
			var _id = id + ".Originator";

			// Oper, SBOw and Cancel of one DO share this origin structure, so it is registered
			// only on first use.
			if (_tDAType.Where(x => x.id == _id).ToList().Count == 0)
			{
				_tDAType.Add(CreateDataTemplateDA_CO_Originator_Struct_2003(_id));
			}

			return new tBDA
			{
				bType = "Struct",
				type = _id,
				name = "origin",
			};
		}

		tDAType CreateDataTemplateDA_CO_Originator_Struct_2003(string id)
		{
			// The category enum is shared by every origin structure in the file, so it is created
			// once, with ordinals 0 to 8 in list order.
			if (_tEnumType.Where(x => x.id == "OriginatorCategoryKind").ToList().Count == 0)
			{
				_tEnumType.Add(new tEnumType
				{
					id = "OriginatorCategoryKind",
					EnumVal = Enum2003(0, new[]{
						"not-supported" ,
						"bay-control" ,
						"station-control" ,
						"remote-control" ,
						"automatic-bay" ,
						"automatic-station" ,
						"automatic-remote" ,
						"maintenance" ,
						"process"
					}),
				});
			}

			return new tDAType
			{
				id = id,
				BDA = new tBDA[]
				{
					new tBDA{ bType= "Enum", type = "OriginatorCategoryKind", name = "orCat" },
					new tBDA{ bType= "Octet64", name = "orIdent" },
				},
			};
		}

		tBDA CreateDataTemplateDA_CO_ctlNum_2003()
		{
			return new tBDA
			{
				bType = "INT8U",
				name = "ctlNum",
			};
		}

		tBDA CreateDataTemplateDA_CO_T_2003()
		{
			return new tBDA
			{
				bType = "Timestamp",
				name = "T",
			};
		}

		tBDA CreateDataTemplateDA_CO_Test_2003()
		{
			return new tBDA
			{
				bType = "BOOLEAN",
				name = "Test",
			};
		}

		tBDA CreateDataTemplateDA_CO_Check_2003()
		{
			return new tBDA
			{
				bType = "Check",
				name = "Check",
			};
		}

		tDAType CreateDataTemplateDAType2003(string id, ModelNode node)
		{
			var selfId = id + "." + GetNodeId(node);

			return new tDAType
			{
				id = selfId,
				BDA = CreateDataTemplateDATypeItems2003(selfId, node),
			};
		}

		tBDA[] CreateDataTemplateDATypeItems2003(string id, ModelNode node)
		{
			List<tBDA> bes = new List<tBDA>();
			var nodeList = node.Nodes.Where(x => x.Enable).ToList();
			foreach (var subNode in nodeList)
			{
				bes.Add(CreateDataTemplateDATypeItem2003(id, subNode));
			}

			return bes.ToArray();
		}

		tBDA CreateDataTemplateDATypeItem2003(string id, ModelNode node)
		{
			var selfId = id + "." + GetNodeId(node);

			if (node is Iec61850DataObject)
			{
				return new tBDA
				{
					bType = "Struct",
					type = selfId,
					name = node.Name,
				};
			}
			else if (node is DA_ENUMERATED)
			{
				_tEnumType.Add(CreateDataTemplateEnumType2003(selfId, (DA_ENUMERATED)node));
				return new tBDA
				{
					bType = ((Iec61850DataAttribute)node).bType.FirstName(),
					type = selfId,
					name = node.Name,
				};
			}
			return new tBDA
			{
				bType = ((Iec61850DataAttribute)node).bType.FirstName(),
				name = node.Name,
			};
		}

		tEnumType CreateDataTemplateEnumType2003(string id, DA_ENUMERATED node)
		{
			return new tEnumType
			{
				id = id,
				EnumVal = CreateDataTemplateEnumTypeVal2003(node),
			};
		}

		/// <summary>
		/// Each listed value becomes an EnumVal with its Index as ord and its short description as
		/// text.
		/// </summary>
		tEnumVal[] CreateDataTemplateEnumTypeVal2003(DA_ENUMERATED node)
		{
			List<tEnumVal> EnumVals = new List<tEnumVal>();
			foreach (var subNode in node?.ListValues)
			{
				EnumVals.Add(new tEnumVal
				{
					ord = subNode.Index.ToString(),
					Value = subNode.ShortDescription,
				});
			}

			return EnumVals.ToArray();
		}

		/// <summary>
		/// Ordinals count from offset, e.g. offset 0 makes "not-supported" 0 and "process" 8.
		/// </summary>
		static tEnumVal[] Enum2003(int offset, params string[] ss)
		{
			return ss.Select((val, i) => (
				new tEnumVal { ord = (offset + i).ToString(), Value = val }
				)).ToArray();
		}
	}
}
