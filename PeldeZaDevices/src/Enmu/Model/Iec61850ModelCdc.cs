/*
 * Builds fixed trees of named attributes for IEC 61850 common data classes, with one class per
 * data-object type. Each class derives from TIec61850ModelCDC_NodeDO, and its constructor appends
 * children to the inherited Nodes collection. Leaf children are TIec61850ModelCDC_NodeDA
 * instances. Composite children are other classes from this file, so building one object, such as
 * an APC, also builds its sub-objects and their leaves. The order of the Add calls fixes the child
 * order, and each instance gets its own new children. Only the CSD constructor takes input, a
 * version that sets how many curve points are created.
 */
using System;
using System.Runtime.Serialization;
using PeldeZa.Devices.Enmu;

namespace PeldeZa.Devices.Enmu.Model
{
	#region CURVE_Settings

	/// <summary>
	/// Holds 26 children: three groups of one "setCharact" followed by six "setMag", then d, dU,
	/// cdcNs, cdcName and dataNs. The curve names repeat, so a lookup by name alone cannot tell the
	/// groups apart; only position separates them. For example, indexes 0, 7 and 14 are the
	/// "setCharact" entries, and the trailing descriptive attributes start at index 21.
	/// </summary>
	[DataContract]
	public class TIec61850ModelCDC_CURVE_Settings : TIec61850ModelCDC_NodeDO
	{
		public TIec61850ModelCDC_CURVE_Settings()
			: base()
		{
			// Names are set by object initializers, which run after each child's constructor, so
			// the Name given here replaces any name the base constructor may have set.
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "setCharact" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "setMag" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "setMag" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "setMag" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "setMag" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "setMag" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "setMag" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "setCharact" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "setMag" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "setMag" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "setMag" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "setMag" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "setMag" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "setMag" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "setCharact" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "setMag" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "setMag" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "setMag" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "setMag" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "setMag" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "setMag" });
			// Most data-object classes below end with this same five-entry tail. DPL omits d and
			// dU, and LPL places them earlier.
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "d" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "dU" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "cdcNs" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "cdcName" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "dataNs" });
		}
	}

	#endregion

	#region AnalogueValue_Settings

	/// <summary>
	/// A leaf pair, "i" and "f", that the range, vector and APC classes reuse for every
	/// analogue-valued child.
	/// </summary>
	[DataContract]
	public class TIec61850ModelCDC_AnalogueValue_Settings : TIec61850ModelCDC_NodeDO
	{
		public TIec61850ModelCDC_AnalogueValue_Settings()
			: base()
		{
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "i" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "f" });
		}
	}

	#endregion

	#region Point_Settings

	/// <summary>
	/// Describes one curve point as an x/y pair. CSD creates as many of these as its version
	/// allows.
	/// </summary>
	[DataContract]
	public class TIec61850ModelCDC_Point_Settings : TIec61850ModelCDC_NodeDO
	{
		public TIec61850ModelCDC_Point_Settings()
			: base()
		{
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "xVal" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "yVal" });
		}
	}

	#endregion

	#region PulseConfig_Settings

	/// <summary>
	/// Pulse parameters with four leaves. DPC and SPC embed one of these as "pulseConfig".
	/// </summary>
	[DataContract]
	public class TIec61850ModelCDC_PulseConfig_Settings : TIec61850ModelCDC_NodeDO
	{
		public TIec61850ModelCDC_PulseConfig_Settings()
			: base()
		{
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "cmdQual" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "onDur" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "offDur" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "numPls" });
		}
	}

	#endregion

	#region RangeConfig_Settings

	/// <summary>
	/// Each of the six limits is an analogue value with its own i and f leaves, so one instance
	/// holds 6 direct children and 18 nodes in total below it.
	/// </summary>
	[DataContract]
	public class TIec61850ModelCDC_RangeConfig_Settings : TIec61850ModelCDC_NodeDO
	{
		public TIec61850ModelCDC_RangeConfig_Settings()
			: base()
		{
			this.Nodes.Add(new TIec61850ModelCDC_AnalogueValue_Settings() { Name = "hhLim" });
			this.Nodes.Add(new TIec61850ModelCDC_AnalogueValue_Settings() { Name = "hLim" });
			this.Nodes.Add(new TIec61850ModelCDC_AnalogueValue_Settings() { Name = "lLim" });
			this.Nodes.Add(new TIec61850ModelCDC_AnalogueValue_Settings() { Name = "llLim" });
			this.Nodes.Add(new TIec61850ModelCDC_AnalogueValue_Settings() { Name = "min" });
			this.Nodes.Add(new TIec61850ModelCDC_AnalogueValue_Settings() { Name = "max" });
		}
	}

	#endregion

	#region ScaledValueConfig_Settings

	/// <summary>
	/// A two-leaf scaling descriptor, embedded in APC as "sVC".
	/// </summary>
	[DataContract]
	public class TIec61850ModelCDC_ScaledValueConfig_Settings : TIec61850ModelCDC_NodeDO
	{
		public TIec61850ModelCDC_ScaledValueConfig_Settings()
			: base()
		{
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "scaleFactor" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "offset" });
		}
	}

	#endregion

	#region Unit_Settings

	/// <summary>
	/// A two-leaf unit descriptor, used by APC as "units" and by CSD as xUnit and yUnit.
	/// </summary>
	[DataContract]
	public class TIec61850ModelCDC_Unit_Settings : TIec61850ModelCDC_NodeDO
	{
		public TIec61850ModelCDC_Unit_Settings()
			: base()
		{
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "SIUnit" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "multiplier" });
		}
	}

	#endregion

	#region ValWithTrans_Settings

	/// <summary>
	/// A two-leaf value-with-transient pair. BSC and ISC use it for both valWTr and subVal.
	/// </summary>
	[DataContract]
	public class TIec61850ModelCDC_ValWithTrans_Settings : TIec61850ModelCDC_NodeDO
	{
		public TIec61850ModelCDC_ValWithTrans_Settings()
			: base()
		{
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "posVal" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "transInd" });
		}
	}

	#endregion

	#region Vector_Settings

	/// <summary>
	/// Magnitude and angle are both analogue values, so each one expands to i and f leaves.
	/// </summary>
	[DataContract]
	public class TIec61850ModelCDC_Vector_Settings : TIec61850ModelCDC_NodeDO
	{
		public TIec61850ModelCDC_Vector_Settings()
			: base()
		{
			this.Nodes.Add(new TIec61850ModelCDC_AnalogueValue_Settings() { Name = "mag" });
			this.Nodes.Add(new TIec61850ModelCDC_AnalogueValue_Settings() { Name = "ang" });
		}
	}

	#endregion

	#region APC_Settings

	/// <summary>
	/// Holds 14 direct children. Four of them (setMag, minVal, maxVal, stepSize) are analogue
	/// composites, and units and sVC are two-leaf composites.
	/// </summary>
	[DataContract]
	public class TIec61850ModelCDC_APC_Settings : TIec61850ModelCDC_NodeDO
	{
		public TIec61850ModelCDC_APC_Settings()
			: base()
		{
			this.Nodes.Add(new TIec61850ModelCDC_AnalogueValue_Settings() { Name = "setMag" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "q" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "t" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "ctlModel" });
			// Each of these composites is a new instance, so editing the units of one APC never
			// changes another APC's tree.
			this.Nodes.Add(new TIec61850ModelCDC_Unit_Settings() { Name = "units" });
			this.Nodes.Add(new TIec61850ModelCDC_ScaledValueConfig_Settings() { Name = "sVC" });
			this.Nodes.Add(new TIec61850ModelCDC_AnalogueValue_Settings() { Name = "minVal" });
			this.Nodes.Add(new TIec61850ModelCDC_AnalogueValue_Settings() { Name = "maxVal" });
			this.Nodes.Add(new TIec61850ModelCDC_AnalogueValue_Settings() { Name = "stepSize" });
			// From here the list ends with the common five-attribute tail.
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "d" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "dU" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "cdcNs" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "cdcName" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "dataNs" });
		}
	}

	#endregion

	#region BSC_Settings

	/// <summary>
	/// Holds 21 direct children, the same list as ISC. Only valWTr and subVal are composites.
	/// Unlike in APC, minVal, maxVal and stepSize here are plain leaves.
	/// </summary>
	[DataContract]
	public class TIec61850ModelCDC_BSC_Settings : TIec61850ModelCDC_NodeDO
	{
		public TIec61850ModelCDC_BSC_Settings()
			: base()
		{
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "ctlNum" });
			// The value and its substitute both expand to posVal and transInd, adding four leaves
			// under this object.
			this.Nodes.Add(new TIec61850ModelCDC_ValWithTrans_Settings() { Name = "valWTr" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "q" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "t" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "stSeld" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "subEna" });
			this.Nodes.Add(new TIec61850ModelCDC_ValWithTrans_Settings() { Name = "subVal" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "subQ" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "subID" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "persistent" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "ctlModel" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "sboTimeout" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "sboClass" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "minVal" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "maxVal" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "stepSize" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "d" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "dU" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "cdcNs" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "cdcName" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "dataNs" });
		}
	}

	#endregion

	#region DPC_Settings

	/// <summary>
	/// Its Nodes list matches SPC's 18 entries, including the pulseConfig composite at index 9. It
	/// also adds four serialized properties of its own.
	/// </summary>
	[DataContract]
	public class TIec61850ModelCDC_DPC_Settings : TIec61850ModelCDC_NodeDO
	{
		/// <summary>
		/// These two strings and the two indexes below belong to the object itself and are not
		/// entries in Nodes. Code that walks the tree will not see them.
		/// </summary>
		[DataMember]
		public String InterlockingLnName { get; set; }
		[DataMember]
		public String SwitchingLnName { get; set; }
		/// <summary>
		/// As UInt16 values, both indexes range from 0 to 65535 and default to 0 until assigned.
		/// </summary>
		[DataMember]
		public UInt16 ValueIndex { get; set; }
		[DataMember]
		public UInt16 Value2Index { get; set; }
		/// <summary>
		/// The constructor does not set the four properties above, so the strings start as null and
		/// the indexes start at zero.
		/// </summary>
		public TIec61850ModelCDC_DPC_Settings()
			: base()
		{
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "ctlNum" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "stVal" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "q" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "t" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "stSeld" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "subEna" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "subVal" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "subQ" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "subID" });
			// pulseConfig expands to cmdQual, onDur, offDur and numPls.
			this.Nodes.Add(new TIec61850ModelCDC_PulseConfig_Settings() { Name = "pulseConfig" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "ctlModel" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "sboTimeout" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "sboClass" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "d" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "dU" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "cdcNs" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "cdcName" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "dataNs" });
		}
	}

	#endregion

	#region INC_Settings

	/// <summary>
	/// Holds 20 children, all plain leaves. It has no pulseConfig and no persistent entry, but it
	/// does include minVal, maxVal and stepSize as leaves.
	/// </summary>
	[DataContract]
	public class TIec61850ModelCDC_INC_Settings : TIec61850ModelCDC_NodeDO
	{
		public TIec61850ModelCDC_INC_Settings()
			: base()
		{
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "ctlNum" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "stVal" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "q" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "t" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "stSeld" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "subEna" });
			// Here subVal is a single leaf, unlike the valWithTrans composite used by BSC and ISC.
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "subVal" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "subQ" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "subID" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "ctlModel" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "sboTimeout" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "sboClass" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "minVal" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "maxVal" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "stepSize" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "d" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "dU" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "cdcNs" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "cdcName" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "dataNs" });
		}
	}

	#endregion

	#region ISC_Settings

	/// <summary>
	/// Builds the same 21 children in the same order as BSC, including the two composite value
	/// pairs.
	/// </summary>
	[DataContract]
	public class TIec61850ModelCDC_ISC_Settings : TIec61850ModelCDC_NodeDO
	{
		public TIec61850ModelCDC_ISC_Settings()
			: base()
		{
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "ctlNum" });
			this.Nodes.Add(new TIec61850ModelCDC_ValWithTrans_Settings() { Name = "valWTr" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "q" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "t" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "stSeld" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "subEna" });
			this.Nodes.Add(new TIec61850ModelCDC_ValWithTrans_Settings() { Name = "subVal" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "subQ" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "subID" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "persistent" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "ctlModel" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "sboTimeout" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "sboClass" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "minVal" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "maxVal" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "stepSize" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "d" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "dU" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "cdcNs" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "cdcName" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "dataNs" });
		}
	}

	#endregion

	#region SPC_Settings

	/// <summary>
	/// Builds the same 18 children as DPC, but carries only the two index properties and not the
	/// logical-node name strings.
	/// </summary>
	[DataContract]
	public class TIec61850ModelCDC_SPC_Settings : TIec61850ModelCDC_NodeDO
	{
		/// <summary>
		/// These are stored outside Nodes, hold values from 0 to 65535, and stay at zero unless a
		/// caller sets them.
		/// </summary>
		[DataMember]
		public UInt16 ValueIndex { get; set; }
		[DataMember]
		public UInt16 Value2Index { get; set; }
		public TIec61850ModelCDC_SPC_Settings()
			: base()
		{
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "ctlNum" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "stVal" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "q" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "t" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "stSeld" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "subEna" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "subVal" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "subQ" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "subID" });
			this.Nodes.Add(new TIec61850ModelCDC_PulseConfig_Settings() { Name = "pulseConfig" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "ctlModel" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "sboTimeout" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "sboClass" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "d" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "dU" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "cdcNs" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "cdcName" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "dataNs" });
		}
	}

	#endregion

	#region CSD_Settings

	/// <summary>
	/// This is the only constructor here that needs an argument. The version decides how many
	/// crvPts entries exist, so trees built for different versions can differ in size.
	/// </summary>
	[DataContract]
	public class TIec61850ModelCDC_CSD_Settings : TIec61850ModelCDC_NodeDO
	{
		/// <summary>
		/// The node count is 5 header entries plus N points plus 5 tail entries, where N is the
		/// maximum number of points for the version. For N = 3 the count is 13, with points at
		/// indexes 5 to 7.
		/// </summary>
		public TIec61850ModelCDC_CSD_Settings(EnmuVersion version)
			: base()
		{
			this.Nodes.Add(new TIec61850ModelCDC_Unit_Settings() { Name = "xUnit" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "xD" });
			this.Nodes.Add(new TIec61850ModelCDC_Unit_Settings() { Name = "yUnit" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "yD" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "numPts" });

			// The bound is read again on each pass of the loop. If it returns zero or less, no
			// points are added and the tail follows numPts directly.
			for (int i = 0; i < EnmuConstants.IEC61850_MODEL_CDC_CSD_MAX_POINTS(version); i++)
			{
				// The point names carry their zero-based index, giving "crvPts[0]", "crvPts[1]"
				// and so on. Unlike the repeated names in CURVE, each point name is unique.
				this.Nodes.Add(new TIec61850ModelCDC_Point_Settings() { Name = String.Format("crvPts[{0}]", i) });
			}

			// The tail comes after the points, so its position moves with the version's point
			// count. Look these entries up by name, not by a fixed index.
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "d" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "dU" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "cdcNs" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "cdcName" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "dataNs" });
		}
	}

	#endregion

	#region DPL_Settings

	/// <summary>
	/// Holds nine plain leaves: six descriptive fields followed by the three namespace and name
	/// entries, without d or dU.
	/// </summary>
	[DataContract]
	public class TIec61850ModelCDC_DPL_Settings : TIec61850ModelCDC_NodeDO
	{
		public TIec61850ModelCDC_DPL_Settings()
			: base()
		{
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "vendor" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "hwRev" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "swRev" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "serNum" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "model" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "location" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "cdcNs" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "cdcName" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "dataNs" });
		}
	}

	#endregion

	#region LPL_Settings

	/// <summary>
	/// Holds ten plain leaves. This is the only class here with configRev, ldNs and lnNs.
	/// </summary>
	[DataContract]
	public class TIec61850ModelCDC_LPL_Settings : TIec61850ModelCDC_NodeDO
	{
		public TIec61850ModelCDC_LPL_Settings()
			: base()
		{
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "vendor" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "swRev" });
			// d and dU come third and fourth here rather than in the tail, so the five-entry tail
			// found in other classes does not appear at the end.
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "d" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "dU" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "configRev" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "ldNs" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "lnNs" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "cdcNs" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "cdcName" });
			this.Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "dataNs" });
		}
	}

	#endregion
}
