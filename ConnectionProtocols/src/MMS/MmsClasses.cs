/*
 * Holds MMS Data values and variable access specifications as in-memory trees, and converts them
 * to and from BER bytes through the BER helper. Each class keeps a type discriminator plus the
 * slot it selects. GetBytes dispatches on the discriminator to that slot's encoder and wraps the
 * result in a tag. Parse reads one BER element at the head of the buffer, sets the discriminator
 * from its tag number, passes the element's contents to the slot's parser, then removes the
 * element from the caller's buffer. Both the buffer and a breadcrumb message are passed by
 * reference; the message gains "->" segments for the nesting path and an error text on failure.
 * Arrays, structures and variable lists recurse into the same Parse and GetBytes methods, so
 * nesting can go to any depth.
 */
using Connection.Protocols.ASN_1;
using Connection.Properties;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Connection.Protocols.MMS
{
	#region 7.14 Data
	/// <summary>
	/// Tagged union: Type says which one of the value properties holds the payload. Encoding and
	/// parsing read or fill only the slot that Type selects, and the other slots are left as they
	/// were.
	/// </summary>
	public class MmsData
	{
		public MmsDataType Type { get; set; }
		/// <summary>
		/// array and structure hold child MmsData nodes, each encoded with its own tag, so values
		/// nest recursively.
		/// </summary>
		public List<MmsData> array { get; set; }
		public List<MmsData> structure { get; set; }
		public MmsBoolean boolean { get; set; }
		public MmsBitString bitString { get; set; }
		public MmsInteger integer { get; set; }
		public MmsUInteger unsigned { get; set; }
		public MmsFloatingPoint floatingPoint { get; set; }
		public MmsOctetString octetString { get; set; }
		public MmsVisibleString visibleString { get; set; }
		public MmsGeneralizedTime generalizedTime { get; set; }
		public MmsTimeOfDay binaryTime { get; set; }
		/// <summary>
		/// bcd reuses the unsigned integer type, and booleanArray below reuses the bit string type;
		/// on the wire only the tag number taken from Type tells them apart.
		/// </summary>
		public MmsUInteger bcd { get; set; }
		public MmsBitString booleanArray { get; set; }
		public MmsObjectIdentifier objId { get; set; }
		public MmsString mMSString { get; set; }
		public MmsUtcTime utcTime { get; set; }

		public MmsData() 
		{
		}

		/// <summary>
		/// Type must be array or structure. For any other type only Type is set and val is
		/// discarded, which leaves the slot that Type selects null.
		/// </summary>
		public MmsData(MmsDataType type, List<MmsData> val)
		{
			Type = type;
			if (Type == MmsDataType.array)
			{
				array = val;
				return;
			}
			if (Type == MmsDataType.structure)
			{
				structure = val;
				return;
			}
		}

		public MmsData(MmsBoolean val)
		{
			Type = MmsDataType.boolean;
			boolean = val;
		}

		/// <summary>
		/// As with the list constructor, type must be bitString or booleanArray, otherwise val is
		/// not stored.
		/// </summary>
		public MmsData(MmsDataType type, MmsBitString val)
		{
			Type = type;
			if (Type == MmsDataType.bitString)
			{
				bitString = val;
				return;
			}
			if (Type == MmsDataType.booleanArray)
			{
				booleanArray = val;
				return;
			}
		}

		public MmsData(MmsInteger val)
		{
			Type = MmsDataType.integer;
			integer = val;
		}

		/// <summary>
		/// type must be unsigned or bcd, otherwise val is not stored and the selected slot stays
		/// null.
		/// </summary>
		public MmsData(MmsDataType type, MmsUInteger val)
		{
			Type = type;
			if (Type == MmsDataType.unsigned)
			{
				unsigned = val;
				return;
			}
			if (Type == MmsDataType.bcd)
			{
				bcd = val;
				return;
			}
		}

		public MmsData(MmsFloatingPoint val)
		{
			Type = MmsDataType.floatingPoint;
			floatingPoint = val;
		}

		public MmsData(MmsOctetString val)
		{
			Type = MmsDataType.octetString;
			octetString = val;
		}

		public MmsData(MmsVisibleString val)
		{
			Type = MmsDataType.visibleString;
			visibleString = val;
		}

		public MmsData(MmsGeneralizedTime val)
		{
			Type = MmsDataType.generalizedTime;
			generalizedTime = val;
		}

		public MmsData(MmsTimeOfDay val)
		{
			Type = MmsDataType.binaryTime;
			binaryTime = val;
		}

		public MmsData(MmsObjectIdentifier val)
		{
			Type = MmsDataType.objId;
			objId = val;
		}

		public MmsData(MmsString val)
		{
			Type = MmsDataType.mMSString;
			mMSString = val;
		}

		public MmsData(MmsUtcTime val)
		{
			Type = MmsDataType.utcTime;
			utcTime = val;
		}


		#region Bytes
		/// <summary>
		/// Concatenates each child's full tagged encoding in list order. An empty list gives empty
		/// contents, so the outer tag carries length zero; array itself must be non-null.
		/// </summary>
		private List<byte> GetBytesArray()
		{
			List<byte> res = new List<byte>();
			foreach (var s in array)
			{
				res.AddRange(s.GetBytes());
			}
			return res;
		}
		/// <summary>
		/// Same concatenation as GetBytesArray, over the structure children.
		/// </summary>
		private List<byte> GetBytesStructure()
		{
			List<byte> res = new List<byte>();
			foreach (var s in structure)
			{
				res.AddRange(s.GetBytes());
			}
			return res;
		}

		private List<byte> GetBytesBoolean()
		{
			return boolean.GetBytes();
		}
		private List<byte> GetBytesBitString()
		{
			return bitString.GetBytes();
		}
		private List<byte> GetBytesInteger()
		{
			return integer.GetBytes();
		}
		private List<byte> GetBytesUnsigned()
		{
			return unsigned.GetBytes();
		}
		private List<byte> GetBytesFloatingPoint()
		{
			return floatingPoint.GetBytes();
		}
		private List<byte> GetBytesOctetString()
		{
			return octetString.GetBytes();
		}
		private List<byte> GetBytesVisibleString()
		{
			return visibleString.GetBytes();
		}
		private List<byte> GetBytesGeneralizedTime()
		{
			return generalizedTime.GetBytes();
		}
		private List<byte> GetBytesBinaryTime()
		{
			return binaryTime.GetBytes();
		}
		private List<byte> GetBytesBcd()
		{
			return bcd.GetBytes();
		}
		private List<byte> GetBytesObjId()
		{
			return objId.GetBytes();
		}
		private List<byte> GetBytesMmsString()
		{
			return mMSString.UniversalGetBytes();
		}
		private List<byte> GetBytesUtcTime()
		{
			return utcTime.GetBytes();
		}
		/// <summary>
		/// Returns only the contents; GetBytes adds the tag and length. A Type outside the switch
		/// yields empty contents rather than an error.
		/// </summary>
		private List<byte> GetBytesParameter()
		{
			switch (Type)
			{
				case MmsDataType.array:
					{
						return GetBytesArray();
					}
				case MmsDataType.structure:
					{
						return GetBytesStructure();
					}
				case MmsDataType.boolean:
					{
						return GetBytesBoolean();
					}
				case MmsDataType.bitString:
					{
						return GetBytesBitString();
					}
				case MmsDataType.integer:
					{
						return GetBytesInteger();
					}
				case MmsDataType.unsigned:
					{
						return GetBytesUnsigned();
					}
				case MmsDataType.floatingPoint:
					{
						return GetBytesFloatingPoint();
					}
				case MmsDataType.octetString:
					{
						return GetBytesOctetString();
					}
				case MmsDataType.visibleString:
					{
						return GetBytesVisibleString();
					}
				case MmsDataType.generalizedTime:
					{
						return GetBytesGeneralizedTime();
					}
				case MmsDataType.binaryTime:
					{
						return GetBytesBinaryTime();
					}
				case MmsDataType.bcd:
					{
						return GetBytesBcd();
					}
				case MmsDataType.objId:
					{
						return GetBytesObjId();
					}
				case MmsDataType.mMSString:
					{
						return GetBytesMmsString();
					}
				case MmsDataType.utcTime:
					{
						return GetBytesUtcTime();
					}
				default:
					{
						return new List<byte>();
					}
			}
		}
		/// <summary>
		/// The context-specific tag number is the numeric MmsDataType value. The enum values must
		/// stay equal to the wire tag numbers, or encode and parse stop agreeing. Arrays and
		/// structures are constructed, as Parse reads them.
		/// </summary>
		public List<byte> GetBytes()
		{
			// In standard BER a primitive context-specific element with tag number 3 starts with
			// byte 0x83, and a constructed one with tag 1 starts with 0xA1.
			BER res = new BER(Asn1BerClassOfTag.ContextSpecific, (Type == MmsDataType.array || Type == MmsDataType.structure) ? Asn1BerType.Constructed : Asn1BerType.Primitive, (int)Type, GetBytesParameter());
			return res.GetBytes();
		}
		#endregion
		#region Parse
		/// <summary>
		/// Each child's Parse removes its own element from data, so the loop ends when the contents
		/// are used up; the first failing child aborts the whole array. message is reset to the
		/// array prefix before each child, so a failure message shows only the path to the failing
		/// child.
		/// </summary>
		private bool ParseArray(ref string message, ref List<byte> data)
		{
			string msg = string.Format("{0}->Array", message);
			message = msg;
			array = new List<MmsData>();
			while (data.Count > 0)
			{
				message = msg;
				MmsData dt = new MmsData();
				if (!dt.Parse(ref message, ref data)) 
				{
					return false;
				}
				array.Add(dt);
			}
			return true;
		}
		/// <summary>
		/// Same loop as ParseArray, filling structure instead.
		/// </summary>
		private bool ParseStructure(ref string message, ref List<byte> data)
		{
			string msg = string.Format("{0}->Structure", message);
			message = msg;
			structure = new List<MmsData>();
			while (data.Count > 0)
			{
				message = msg;
				MmsData dt = new MmsData();
				if (!dt.Parse(ref message, ref data))
				{
					return false;
				}
				structure.Add(dt);
			}
			return true;
		}

		/// <summary>
		/// The leaf parsers receive only the element's contents (ber.Data) through the local
		/// newData, so whatever they consume does not shorten the outer buffer; only Parse trims
		/// that.
		/// </summary>
		private bool ParseBoolean(ref string message, ref List<byte> data)
		{
			message = string.Format("{0}->Boolean", message);
			boolean = new MmsBoolean();
			return boolean.Parse(ref message, ref data);
		}
		private bool ParseBitString(ref string message, ref List<byte> data)
		{
			message = string.Format("{0}->BitString", message);
			bitString = new MmsBitString();
			return bitString.Parse(ref message, ref data);
		}
		private bool ParseInteger(ref string message, ref List<byte> data)
		{
			message = string.Format("{0}->Integer", message);
			integer = new MmsInteger();
			return integer.Parse(ref message, ref data);
		}
		private bool ParseUnsigned(ref string message, ref List<byte> data)
		{
			message = string.Format("{0}->Unsigned", message);
			unsigned = new MmsUInteger();
			return unsigned.Parse(ref message, ref data);
		}
		private bool ParseFloatingPoint(ref string message, ref List<byte> data)
		{
			message = string.Format("{0}->FloatingPoint", message);
			floatingPoint = new MmsFloatingPoint();
			return floatingPoint.Parse(ref message, ref data);
		}
		private bool ParseOctetString(ref string message, ref List<byte> data)
		{
			message = string.Format("{0}->OctetString", message);
			octetString = new MmsOctetString();
			return octetString.Parse(ref message, ref data);
		}
		private bool ParseVisibleString(ref string message, ref List<byte> data)
		{
			message = string.Format("{0}->VisibleString", message);
			visibleString = new MmsVisibleString();
			return visibleString.Parse(ref message, ref data);
		}
		private bool ParseGeneralizedTime(ref string message, ref List<byte> data)
		{
			message = string.Format("{0}->GeneralizedTime", message);
			generalizedTime = new MmsGeneralizedTime();
			return generalizedTime.Parse(ref message, ref data);
		}
		private bool ParseBinaryTime(ref string message, ref List<byte> data)
		{
			message = string.Format("{0}->BinaryTime", message);
			binaryTime = new MmsTimeOfDay();
			return binaryTime.Parse(ref message, ref data);
		}
		private bool ParseBcd(ref string message, ref List<byte> data)
		{
			message = string.Format("{0}->Bcd", message);
			bcd = new MmsUInteger();
			return bcd.Parse(ref message, ref data);
		}
		private bool ParseObjId(ref string message, ref List<byte> data)
		{
			message = string.Format("{0}->ObjId", message);
			objId = new MmsObjectIdentifier();
			return objId.Parse(ref message, ref data);
		}
		private bool ParseMmsString(ref string message, ref List<byte> data)
		{
			message = string.Format("{0}->MmsString", message);
			mMSString = new MmsString();
			return mMSString.Parse(ref message, ref data);
		}
		private bool ParseUtcTime(ref string message, ref List<byte> data)
		{
			message = string.Format("{0}->UtcTime", message);
			utcTime = new MmsUtcTime();
			return utcTime.Parse(ref message, ref data);
		}
		/// <summary>
		/// Reads one element at the head of data. A primitive tag selects a scalar parser and a
		/// constructed tag selects array or structure. A class other than context-specific leaves
		/// err set, and the method fails after both branches. On success data loses just this
		/// element, keeping any siblings that follow.
		/// </summary>
		public bool Parse(ref string message, ref List<byte> data)
		{
			message = string.Format("{0}->MmsData", message);
			BER ber = new BER(data);
			if (ber.InvalidStructure)
			{
				message = string.Format("{0}: {1}", message, Localization.Asn1ParseError);
				return false;
			}
			// err stays empty unless an identifier check fails, and it is tested once after both
			// branches.
			string err = string.Empty;
			if (ber.Identifier.Type == Asn1BerType.Primitive)
			{
				err = BER.CompareIdentifier(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Primitive, ber.Identifier.Class, ber.Identifier.Type);
				if (err == string.Empty)
				{
					// The tag number is cast without a range check; a number not handled by the
					// switch reaches default, which fails and writes the value into message.
					Type = (MmsDataType)ber.Identifier.TagNumber;
					List<byte> newData = ber.Data;
					switch (Type)
					{
						case MmsDataType.boolean:
							{
								if (!ParseBoolean(ref message, ref newData))
								{ 
									return false; 
								}
								break;
							}
						case MmsDataType.bitString:
							{
								if (!ParseBitString(ref message, ref newData)) 
								{ 
									return false; 
								}
								break;
							}
						case MmsDataType.integer:
							{
								if (!ParseInteger(ref message, ref newData)) 
								{
									return false; 
								}
								break;
							}
						case MmsDataType.unsigned:
							{
								if (!ParseUnsigned(ref message, ref newData)) 
								{ 
									return false; 
								}
								break;
							}
						case MmsDataType.floatingPoint:
							{
								if (!ParseFloatingPoint(ref message, ref newData)) 
								{ 
									return false; 
								}
								break;
							}
						case MmsDataType.octetString:
							{
								if (!ParseOctetString(ref message, ref newData)) 
								{ 
									return false; 
								}
								break;
							}
						case MmsDataType.visibleString:
							{
								if (!ParseVisibleString(ref message, ref newData)) 
								{ 
									return false; 
								}
								break;
							}
						case MmsDataType.generalizedTime:
							{
								if (!ParseGeneralizedTime(ref message, ref newData)) 
								{ 
									return false; 
								}
								break;
							}
						case MmsDataType.binaryTime:
							{
								if (!ParseBinaryTime(ref message, ref newData)) 
								{ 
									return false; 
								}
								break;
							}
						case MmsDataType.bcd:
							{
								if (!ParseBcd(ref message, ref newData)) 
								{ 
									return false; 
								}
								break;
							}
						case MmsDataType.objId:
							{
								if (!ParseObjId(ref message, ref newData)) 
								{ 
									return false; 
								}
								break;
							}
						case MmsDataType.mMSString:
							{
								if (!ParseMmsString(ref message, ref newData)) 
								{ 
									return false; 
								}
								break;
							}
						case MmsDataType.utcTime:
							{
								if (!ParseUtcTime(ref message, ref newData)) 
								{ 
									return false; 
								}
								break;
							}
						default:
							{
								message = string.Format("{0}: неопознанный тип параметра - {1}", message, Type);
								return false;
							}
					}
				}
			}
			// The construction bit must match the type. A primitive element numbered like array or
			// structure hits the default of the first switch, and a constructed element with a
			// scalar number hits the default here.
			if (ber.Identifier.Type == Asn1BerType.Constructed)
			{
				err = BER.CompareIdentifier(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Constructed, ber.Identifier.Class, ber.Identifier.Type);
				if (err == string.Empty)
				{
					Type = (MmsDataType)ber.Identifier.TagNumber;
					List<byte> newData = ber.Data;
					switch (Type)
					{
						case MmsDataType.array:
							{
								if (!ParseArray(ref message, ref newData)) 
								{ 
									return false; 
								}
								break;
							}
						case MmsDataType.structure:
							{
								if (!ParseStructure(ref message, ref newData)) 
								{ 
									return false; 
								}
								break;
							}
						default:
							{
								message = string.Format("{0}: неопознанный тип параметра - {1}", message, Type);
								return false;
							}
					}
				}
			}
			if (err != string.Empty)
			{
				message = string.Format("{0}: {1}", message, err);
				return false;
			}
			// Drops this element from the caller's buffer, so a parent loop such as ParseArray
			// moves on to the next sibling.
			data = data.Skip(ber.Length).ToList();
			return true;
		}
		#endregion
	}
	#endregion 7.14 Data
	#region 7.20 Variable access specification
	/// <summary>
	/// Either a list of variables or the name of a named variable list. Type picks the branch and
	/// is also the context-specific tag number of the outer element.
	/// </summary>
	public class MmsVariableAccessSpecification
	{
		public MmsVariableAccessSpecificationType Type { get; set; }
		public List<MmsVariableAccessSpecificationVariable> listOfVariable { get; set; }
		public MmsObjectName variableListName { get; set; }

		public MmsVariableAccessSpecification() 
		{
		}

		public MmsVariableAccessSpecification(List<MmsVariableAccessSpecificationVariable> _listOfVariable)
		{
			Type = MmsVariableAccessSpecificationType.listOfVariable;
			listOfVariable = _listOfVariable;
		}

		public MmsVariableAccessSpecification(MmsObjectName _variableListName)
		{
			Type = MmsVariableAccessSpecificationType.variableListName;
			variableListName = _variableListName;
		}

		#region Bytes
		/// <summary>
		/// Wraps each variable's fields in a universal constructed tag 16, a SEQUENCE starting with
		/// byte 0x30 in standard BER, which ParseVariable checks when reading back. Two variables
		/// give two such sequences back to back inside the outer tag.
		/// </summary>
		private List<byte> GetBytesListOfVariable()
		{
			List<byte> res = new List<byte>();
			foreach (MmsVariableAccessSpecificationVariable s in listOfVariable)
			{
				BER ber = new BER(Asn1BerClassOfTag.Universal, Asn1BerType.Constructed, 16, s.GetBytes());
				List<byte> b = ber.GetBytes();
				res.AddRange(b);
			}
			return res;
		}
		private List<byte> GetBytesVariableListName()
		{
			return variableListName.GetBytes();
		}
		/// <summary>
		/// A Type outside the switch encodes as empty contents.
		/// </summary>
		private List<byte> GetBytesParameter()
		{
			switch (Type)
			{
				case MmsVariableAccessSpecificationType.listOfVariable:
					{
						return GetBytesListOfVariable();
					}
				case MmsVariableAccessSpecificationType.variableListName:
					{
						return GetBytesVariableListName();
					}
				default:
					{
						return new List<byte>();
					}
			}
		}
		public List<byte> GetBytes()
		{
			// The outer element is always constructed, so a variableListName is encoded nested
			// inside the outer tag.
			BER res = new BER(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Constructed, (int)Type, GetBytesParameter());
			return res.GetBytes();
		}
		#endregion
		#region Parse
		/// <summary>
		/// This checks for the tag-16 wrapper, then hands the buffer to the variable's parser through
		/// a local reference, so the entry is skipped once, here.
		/// </summary>
		private bool ParseVariable(ref string message, ref List<byte> data)
		{
			message = string.Format("{0}->Variable", message);
			BER ber = new BER(data);
			if (ber.InvalidStructure)
			{
				message = string.Format("{0}: {1}", message, Localization.Asn1ParseError);
				return false;
			}
			// Unlike the other identifier checks in this file, this one also compares the tag
			// number.
			string err = BER.CompareIdentifier(Asn1BerClassOfTag.Universal, Asn1BerType.Constructed, 16, ber.Identifier.Class, ber.Identifier.Type, ber.Identifier.TagNumber);
			if (err == string.Empty)
			{
				MmsVariableAccessSpecificationVariable vasv = new MmsVariableAccessSpecificationVariable();
				List<byte> entry = data;
				if (!vasv.Parse(ref message, ref entry))
				{
					return false;
				}
				listOfVariable.Add(vasv);
			}
			else
			{
				message = string.Format("{0}: {1}", message, err);
				return false;
			}
			data = data.Skip(ber.Length).ToList();
			return true;
		}
		/// <summary>
		/// Loops until the contents are exhausted. Each ParseVariable call removes exactly one
		/// sequence, and the first failure stops the loop.
		/// </summary>
		private bool ParseListOfVariable(ref string message, ref List<byte> data)
		{
			message = string.Format("{0}->ListOfVariable", message);
			listOfVariable = new List<MmsVariableAccessSpecificationVariable>();
			while (data.Count > 0)
			{
				if (!ParseVariable(ref message, ref data))
				{
					return false;
				}
			}
			return true;
		}
		private bool ParseVariableListName(ref string message, ref List<byte> data)
		{
			message = string.Format("{0}->VariableListName", message);
			variableListName = new MmsObjectName();
			return variableListName.Parse(ref message, ref data);
		}

		/// <summary>
		/// Class and construction are checked here, but the tag number only by the switch, whose
		/// default rejects unknown variants.
		/// </summary>
		public bool Parse(ref string message, ref List<byte> data)
		{
			message = string.Format("{0}->VariableAccessSpecification", message);
			BER ber = new BER(data);
			if (ber.InvalidStructure)
			{
				message = string.Format("{0}: {1}", message, Localization.Asn1ParseError);
				return false;
			}
			string err = BER.CompareIdentifier(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Constructed, ber.Identifier.Class, ber.Identifier.Type);
			if (err == string.Empty)
			{
				Type = (MmsVariableAccessSpecificationType)ber.Identifier.TagNumber;
				// The variableListName parser is given the wrapper's contents, so it reads the
				// object name element nested inside it.
				List<byte> newData = ber.Data;
				switch (Type)
				{
					case MmsVariableAccessSpecificationType.listOfVariable:
						{
							if (!ParseListOfVariable(ref message, ref newData))
							{
								return false;
							}
							break;
						}
					case MmsVariableAccessSpecificationType.variableListName:
						{
							if (!ParseVariableListName(ref message, ref newData))
							{
								return false;
							}
							break;
						}
					default:
						{
							message = string.Format("{0}: неопознанный тип параметра", message);
							return false;
						}
				}
			}
			else
			{ 
				message = string.Format("{0}: {1}", message, err);
				return false; 
			
			}
			data = data.Skip(ber.Length).ToList();
			return true;
		}
		#endregion
	}
	#endregion 7.20 Variable access specification
	#region 7.20.8 Variable access specification variable
	/// <summary>
	/// Contents of one SEQUENCE entry: a variable specification followed by an optional alternate
	/// access. GetBytes emits only these fields; the caller adds the enclosing tag 16.
	/// </summary>
	public class MmsVariableAccessSpecificationVariable
	{
		public MmsVariableSpecification variableSpecification { get; set; }
		public MmsAlternateAccess alternateAccess { get; set; }

		public MmsVariableAccessSpecificationVariable() 
		{
		}

		public MmsVariableAccessSpecificationVariable(MmsVariableSpecification _variableSpecification)
		{
			variableSpecification = _variableSpecification;
		}

		public MmsVariableAccessSpecificationVariable(MmsVariableSpecification _variableSpecification, MmsAlternateAccess _alternateAccess)
		{
			variableSpecification = _variableSpecification;
			alternateAccess = _alternateAccess;
		}

		#region Bytes
		private List<byte> GetBytesVariableSpecification()
		{
			return variableSpecification.GetBytes();
		}
		/// <summary>
		/// A null alternate access encodes to nothing, leaving only the variable specification.
		/// When present it is wrapped in context-specific constructed tag 5, the tag Parse uses to
		/// recognise it.
		/// </summary>
		private List<byte> GetBytesAlternateAccess()
		{
			if (alternateAccess == null)
			{
				return new List<byte>();
			}
			BER ber = new BER(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Constructed, 5, alternateAccess.GetBytes());
			return ber.GetBytes();
		}

		public List<byte> GetBytes()
		{
			List<byte> res = new List<byte>();
			res.AddRange(GetBytesVariableSpecification());
			res.AddRange(GetBytesAlternateAccess());
			return res;
		}
		#endregion
		#region Parse
		private bool ParseVariableSpecification(ref string message, ref List<byte> data)
		{
			message = string.Format("{0}->VariableSpecification", message);
			variableSpecification = new MmsVariableSpecification();
			return variableSpecification.Parse(ref message, ref data);
		}
		private bool ParseAlternateAccess(ref string message, ref List<byte> data)
		{
			message = string.Format("{0}->AlternateAccess", message);
			alternateAccess = new MmsAlternateAccess();
			return alternateAccess.Parse(ref message, ref data);
		}
		/// <summary>
		/// Expects the buffer to start at the SEQUENCE element itself. It checks only that
		/// element's class and construction, then walks its contents.
		/// </summary>
		public bool Parse(ref string message, ref List<byte> data)
		{
			message = string.Format("{0}->ListOfVariable", message);
			BER ber = new BER(data);
			if (ber.InvalidStructure)
			{
				message = string.Format("{0}: {1}", message, Localization.Asn1ParseError);
				return false;
			}
			string err = BER.CompareIdentifier(Asn1BerClassOfTag.Universal, Asn1BerType.Constructed, ber.Identifier.Class, ber.Identifier.Type);
			if (err == string.Empty)
			{
				List<byte> newData = ber.Data;
				// Fields are told apart by tag number, not by position: tag 5 means alternate
				// access, and any other tag is treated as the variable specification. A repeated
				// field replaces the earlier one.
				while (newData.Count > 0)
				{
					BER item = new BER(newData);
					if (item.InvalidStructure)
					{
						message = string.Format("{0}: {1}", message, Localization.Asn1ParseError);
						return false;
					}
					// Records the buffer size before the sub-parse, so the check below can tell
					// whether anything was consumed.
					int remaining = newData.Count;
					int tn = item.Identifier.TagNumber;
					if (tn == 5)
					{
						// The sub-parser gets newData starting at the tag-5 element itself, header
						// included, and must remove that element from it.
						if (!ParseAlternateAccess(ref message, ref newData))
						{
							return false;
						}
					}
					else 
					{
						if (!ParseVariableSpecification(ref message, ref newData))
						{
							return false;
						}
					}
					// Prevents an endless loop when a sub-parser returns true without shortening
					// newData. For example, 12 bytes before and 12 after fails the entry instead
					// of parsing the same field again.
					if (newData == null || newData.Count >= remaining)
					{
						message = string.Format("{0}: {1}", message, Localization.Asn1ParseError);
						return false;
					}
				}
			}
			else
			{
				message = string.Format("{0}: {1}", message, err);
				return false;
			}
			// When called from ParseVariable, this trims only that method's local reference, and
			// ParseVariable then skips the element in its own buffer.
			data = data.Skip(ber.Length).ToList();
			return true;
		}
		#endregion
	}
	#endregion 7.20.8 Variable access specification variable
}
