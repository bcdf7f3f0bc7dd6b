/*
 * Defines a common set of IEC 61850 data objects for a logical node, with separate instances for
 * edition 1 and edition 2.0. The constructor builds both sets up front and marks each one IsCommon
 * with its supporting editions. InitNodes then fills Nodes with only the set that matches the
 * current Edition and refreshes each node's support state. Init and an edition change both rebuild
 * Nodes through InitNodes.
 */
using PeldeZa.Extensions;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850;

public class COMMON : LogicalNode
{
	public override bool Mandatory => true;

	public override LogicalNodeType LnType => LogicalNodeType.None;

	/// <summary>
	/// LnType is None here, so this is false unless a derived class overrides LnType. Because it
	/// reads a virtual property, the constructor's calls already see such an override.
	/// </summary>
	public bool IsLLN0 => LnType == LogicalNodeType.LLN0;

	public INC Mod { get; set; }

	public IntegerStatus Beh { get; set; }

	public IntegerStatus Health { get; set; }

	public LogicalNodeNameplate NamPlt { get; set; }

	public SinglePointStatus Loc { get; set; }

	public IntegerStatus EEHealth { get; set; }

	public DeviceNameplate EEName { get; set; }

	public INC OpCntRs { get; set; }

	public IntegerStatus OpCnt { get; set; }

	public IntegerStatus OpTmh { get; set; }

	/// <summary>
	/// The edition 2.0 objects reuse the names of their edition 1 counterparts ("NamPlt", "Beh",
	/// "Health", "Mod"). InitNodes puts only one of each pair into Nodes at a time, so the names
	/// never appear twice.
	/// </summary>
	public LogicalNodeNameplate NamPlt_ed2_0 { get; set; }

	public ENS Beh_ed2_0 { get; set; }

	public ENS Health_ed2_0 { get; set; }

	public SinglePointStatus Blk { get; set; }

	public ENC Mod_ed2_0 { get; set; }

	public SPC CmdBlk { get; set; }

	public ORG InRef1 { get; set; }

	public ORG BlkRef1 { get; set; }

	public SinglePointStatus ClcExp { get; set; }

	public SPC ClcStr { get; set; }

	public EnumSettingGroup ClcMth { get; set; }

	public EnumSettingGroup ClcMod { get; set; }

	public EnumSettingGroup ClcIntvTyp { get; set; }

	public ING ClcIntvPer { get; set; }

	public ING NumSubIntv { get; set; }

	public EnumSettingGroup ClcRfTyp { get; set; }

	public ING ClcRfPer { get; set; }

	public ORG ClcSrc { get; set; }

	public ING ClcNxTmms { get; set; }

	public ORG InSyn { get; set; }

	public COMMON(LogicalDevice parentNode, string name)
		: this(parentNode, name, mandatory: false)
	{
	}

	/// <summary>
	/// Creates all thirty data objects, ten for edition 1 and twenty for edition 2.0, but adds none
	/// of them to Nodes. Nodes stays empty until Init or UpdateEditionCurrentNode runs InitNodes.
	/// </summary>
	public COMMON(LogicalDevice parentNode, string name, bool mandatory)
		: base(parentNode, name, mandatory: false)
	{
		Mod = new INC(this, "Mod", true)
		{
			IsCommon = true,
			EditionSupportList = Edition1
		};
		Beh = new IntegerStatus(this, "Beh", true)
		{
			IsCommon = true,
			EditionSupportList = Edition1
		};
		Health = new IntegerStatus(this, "Health", true)
		{
			IsCommon = true,
			EditionSupportList = Edition1
		};
		NamPlt = new LogicalNodeNameplate(this, "NamPlt", true, IsLLN0)
		{
			IsCommon = true,
			EditionSupportList = Edition1
		};
		Loc = new SinglePointStatus(this, "Loc")
		{
			IsCommon = true,
			EditionSupportList = Edition1
		};
		EEHealth = new IntegerStatus(this, "EEHealth")
		{
			IsCommon = true,
			EditionSupportList = Edition1
		};
		EEName = new DeviceNameplate(this, "EEName")
		{
			IsCommon = true,
			EditionSupportList = Edition1
		};
		OpCntRs = new INC(this, "OpCntRs")
		{
			IsCommon = true,
			EditionSupportList = Edition1
		};
		OpCnt = new IntegerStatus(this, "OpCnt")
		{
			IsCommon = true,
			EditionSupportList = Edition1
		};
		OpTmh = new IntegerStatus(this, "OpTmh")
		{
			IsCommon = true,
			EditionSupportList = Edition1
		};
		// The IsLLN0 values given here are only initial. InitNodes overwrites Mandatory on
		// NamPlt_ed2_0, Health_ed2_0 and Mod_ed2_0 each time it builds the edition 2.0 list.
		NamPlt_ed2_0 = new LogicalNodeNameplate(this, "NamPlt", IsLLN0, IsLLN0)
		{
			IsCommon = true,
			EditionSupportList = EditionSince2_0
		};
		Beh_ed2_0 = new ENS(this, "Beh", mandatory: true)
		{
			IsCommon = true,
			EditionSupportList = EditionSince2_0
		};
		Health_ed2_0 = new ENS(this, "Health", IsLLN0)
		{
			IsCommon = true,
			EditionSupportList = EditionSince2_0
		};
		Blk = new SinglePointStatus(this, "Blk")
		{
			IsCommon = true,
			EditionSupportList = EditionSince2_0
		};
		Mod_ed2_0 = new ENC(this, "Mod", IsLLN0)
		{
			IsCommon = true,
			EditionSupportList = EditionSince2_0
		};
		CmdBlk = new SPC(this, "CmdBlk")
		{
			IsCommon = true,
			EditionSupportList = EditionSince2_0
		};
		InRef1 = new ORG(this, "InRef1")
		{
			IsCommon = true,
			EditionSupportList = EditionSince2_0
		};
		BlkRef1 = new ORG(this, "BlkRef1")
		{
			IsCommon = true,
			EditionSupportList = EditionSince2_0
		};
		ClcExp = new SinglePointStatus(this, "ClcExp")
		{
			IsCommon = true,
			EditionSupportList = EditionSince2_0
		};
		ClcStr = new SPC(this, "ClcStr")
		{
			IsCommon = true,
			EditionSupportList = EditionSince2_0
		};
		ClcMth = new EnumSettingGroup(this, "ClcMth")
		{
			IsCommon = true,
			EditionSupportList = EditionSince2_0
		};
		ClcMod = new EnumSettingGroup(this, "ClcMod")
		{
			IsCommon = true,
			EditionSupportList = EditionSince2_0
		};
		ClcIntvTyp = new EnumSettingGroup(this, "ClcIntvTyp")
		{
			IsCommon = true,
			EditionSupportList = EditionSince2_0
		};
		ClcIntvPer = new ING(this, "ClcIntvPer")
		{
			IsCommon = true,
			EditionSupportList = EditionSince2_0
		};
		NumSubIntv = new ING(this, "NumSubIntv")
		{
			IsCommon = true,
			EditionSupportList = EditionSince2_0
		};
		ClcRfTyp = new EnumSettingGroup(this, "ClcRfTyp")
		{
			IsCommon = true,
			EditionSupportList = EditionSince2_0
		};
		ClcRfPer = new ING(this, "ClcRfPer")
		{
			IsCommon = true,
			EditionSupportList = EditionSince2_0
		};
		ClcSrc = new ORG(this, "ClcSrc")
		{
			IsCommon = true,
			EditionSupportList = EditionSince2_0
		};
		ClcNxTmms = new ING(this, "ClcNxTmms")
		{
			IsCommon = true,
			EditionSupportList = EditionSince2_0
		};
		InSyn = new ORG(this, "InSyn")
		{
			IsCommon = true,
			EditionSupportList = EditionSince2_0
		};
	}

	/// <summary>
	/// Rebuilds the child list from the instances created in the constructor, so settings made on
	/// those objects survive a switch between editions.
	/// </summary>
	public virtual void InitNodes()
	{
		// Clearing first lets repeated calls rebuild the list instead of appending duplicates.
		Nodes.Clear();
		// Only edition1 takes this branch; every other Edition value gets the edition 2.0 list.
		if (Edition == EditionEnum.edition1)
		{
			Nodes.Add(Mod);
			Nodes.Add(Beh);
			Nodes.Add(Health);
			Nodes.Add(NamPlt);
			Nodes.Add(Loc);
			Nodes.Add(EEHealth);
			Nodes.Add(EEName);
			Nodes.Add(OpCntRs);
			Nodes.Add(OpCnt);
			Nodes.Add(OpTmh);
		}
		else
		{
			// Example: in a non-LLN0 node with the corporate profile off, all three flags become
			// false. In LLN0, or with the profile on, they become true. Beh_ed2_0 was created
			// mandatory and is not changed here.
			NamPlt_ed2_0.Mandatory = IsLLN0 || IsCorporateProfileEnable;
			Health_ed2_0.Mandatory = IsLLN0 || IsCorporateProfileEnable;
			Mod_ed2_0.Mandatory = IsLLN0 || IsCorporateProfileEnable;
			Nodes.Add(NamPlt_ed2_0);
			Nodes.Add(Beh_ed2_0);
			Nodes.Add(Health_ed2_0);
			Nodes.Add(Blk);
			Nodes.Add(Mod_ed2_0);
			Nodes.Add(CmdBlk);
			Nodes.Add(InRef1);
			Nodes.Add(BlkRef1);
			Nodes.Add(ClcExp);
			Nodes.Add(ClcStr);
			Nodes.Add(ClcMth);
			Nodes.Add(ClcMod);
			Nodes.Add(ClcIntvTyp);
			Nodes.Add(ClcIntvPer);
			Nodes.Add(NumSubIntv);
			Nodes.Add(ClcRfTyp);
			Nodes.Add(ClcRfPer);
			Nodes.Add(ClcSrc);
			Nodes.Add(ClcNxTmms);
			Nodes.Add(InSyn);
		}
		// This runs after the Mandatory flags are set, so each node's UpdateSupport sees the
		// current values. It covers only the nodes in the selected edition list.
		Nodes.ForEach(delegate(ModelNode x)
		{
			x.UpdateSupport();
		});
	}

	/// <summary>
	/// Entry point for setting up the children. It does the same work as an edition change.
	/// </summary>
	public virtual void Init()
	{
		InitNodes();
	}

	/// <summary>
	/// When the edition changes, the data objects are swapped by rebuilding Nodes for the new
	/// Edition.
	/// </summary>
	public override void UpdateEditionCurrentNode()
	{
		InitNodes();
	}
}
