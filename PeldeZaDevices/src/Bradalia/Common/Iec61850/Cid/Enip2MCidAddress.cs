/*
 * Holds one endpoint's addressing values: an IP address, the P, S and T selectors, an application
 * title and an AE qualifier. The constructor presets the IP.
 */
using System.Net;
using System.Xml.Serialization;


namespace Bradalia.Common.Iec61850.Cid
{
	public class Enip2MCidAddress
	{

		public IPAddress Ip { get; set; }

		public uint PSelector { get; set; }

		public ushort SSelector { get; set; }

		public ushort TSelector { get; set; }

		public string AppTitle { get; set; }

		public ushort AEQualifier { get; set; }

		public Enip2MCidAddress()
		{
			Ip = new IPAddress(new byte[]{192,168,0,10});
		}
	}
}
