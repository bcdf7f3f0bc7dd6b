/*
 * Pairs a DeviceVersion with a DeviceDate and converts the pair from bytes and back, version first
 * and date second.
 */
using Connection;
using EnsCommon;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Enmu.Model
{
	[DataContract]
	public class Tabout_encs
	{
		[DataMember]
		public DeviceVersion version { get; set; }

		[DataMember]
		public DeviceDate Date { get; set; }

		public Tabout_encs()
		{
			version = new DeviceVersion();
			Date = new DeviceDate();
		}

		public Tabout_encs( DeviceVersion ver, DeviceDate date )
		{
			version = ver;
			Date = date;
		}

		/// <summary>
		/// Reads bytes 0 to 3 as the version and bytes 4 to 7 as the date. Take yields fewer bytes
		/// without throwing when data is short, and null data throws ArgumentNullException.
		/// </summary>
		public Tabout_encs( byte[] data )
		{
			int i = 0;

			version = new DeviceVersion( data.Take( 4 ).ToArray() );
			i += 4;

			Date = new DeviceDate( data.Skip( i ).Take( 4 ).ToArray() );
			i += 4;
		}

		/// <summary>
		/// Writes the version bytes and then the date bytes, mirroring the order read by the byte[]
		/// constructor.
		/// </summary>
		public byte[] GetBytes()
		{
			var ret = new List<byte>();

			ret.AddRange( version.GetBytes() );

			ret.AddRange( Date.GetBytes() );

			return ret.ToArray();
		}
	}
}
