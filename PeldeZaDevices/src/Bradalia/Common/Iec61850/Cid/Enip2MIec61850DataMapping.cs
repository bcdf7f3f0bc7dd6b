/*
 * Pairs a type and a path with a list of byte indexes; the constructor creates that list empty
 * rather than null.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Bradalia.Common.Iec61850.Cid
{
	public class Enip2MIec61850DataMapping
	{
		public string Type { get; set; }

		public string Path { get; set; }

		public List<byte> Indexes { get; set; }

		public Enip2MIec61850DataMapping()
		{
			Indexes = new List<byte>();
		}
	}
}
