/*
 * Holds a frame type with its group type, a one-byte code and a text description, all filled by
 * the constructor and left publicly settable.
 */
namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
	public class KadrTypeDescriptor
	{
		public KadrTypeEnum Type { get; set; }
		public GroupTypeEnum GroupType { get; set; }
		/// <summary>
		/// Despite its name, this holds a byte, not text.
		/// </summary>
		public byte ShortDescription { get; set; }
		public string Description { get; set; }

		/// <summary>
		/// Конструктор класса
		/// </summary>
		public KadrTypeDescriptor(KadrTypeEnum _type, GroupTypeEnum _groupType, byte _shortDescription, string _description) 
		{
			Type = _type;
			GroupType = _groupType;
			ShortDescription = _shortDescription;
			Description = _description;
		}
	}
}
