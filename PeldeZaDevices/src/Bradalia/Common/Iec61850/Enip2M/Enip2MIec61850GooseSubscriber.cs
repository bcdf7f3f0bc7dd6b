/*
 * Holds the settings for one GOOSE subscription: names, identifier, dataset, configuration
 * revision, MAC address, priority, VID, APPID, and enable and ignore-VLAN flags. The text setters
 * pass values through Truncate, ConfRev is kept at 1 or more, and MacAddress rejects null. The
 * constructor goes through these setters, so a new instance starts with ConfRev 1 and a MacAddress
 * object.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using Belvovex.Common;
using Belvovex.Common.Extensions;

namespace Bradalia.Common.Iec61850.Enip2M
{
	public class Enip2MIec61850GooseSubscriber
	{
		private string _iedName;
		private string _logicDeviceName;
		private string _name;
		private string _identifier;
		private string _dataset;
		private MacAddress _macAddress;
		private uint _confRev;

		public string IedName
		{
			get => _iedName;
            set => _iedName = value.Truncate(64);
        }

		public string LogicDeviceName
		{
			get => _logicDeviceName;
            set => _logicDeviceName = value.Truncate(64);
        }

		public string Name
		{
			get => _name;
            set => _name = value.Truncate(64);
        }

		[DisplayName("ConfRev")]
		public uint ConfRev
		{
			get { return _confRev; }
			set
			{
				// Zero is the only uint below 1, so assigning 0 stores 1.
				if (value < 1)
				{
					_confRev = 1;
					return;
				}
				_confRev = value;
			}
		}

		public string Identifier
		{
			get => _identifier;
            set => _identifier = value.Truncate(65);
        }

		public string Dataset
		{
			get => _dataset;
            set => _dataset = value.Truncate(65);
        }

		public bool Enabled { get; set; }

		public bool IgnoreVlan { get; set; }

		public MacAddress MacAddress
		{
			get => _macAddress;
            // Combined with the constructor's assignment, this keeps MacAddress from ever reading
            // null.
            set => _macAddress = value ?? throw new ArgumentNullException(nameof(MacAddress));
        }

		public byte Priority { get; set; }

		[DisplayName("VID")]
		public ushort Vid { get; set; }

		[DisplayName("APPID")]
		public ushort AppId { get; set; }

		public Enip2MIec61850GooseSubscriber()
		{
			ConfRev = 1;
			MacAddress = new MacAddress();
		}
	}
}
