/*
 * Pairs a polling device type with a byte index and a description, all filled by the constructor
 * and left publicly settable.
 */
namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
	public class PollingDeviceDescriptor
	{
		/// <summary>
		/// Stored separately from Type; nothing here ties the two together.
		/// </summary>
		public byte TypeIndex { get; set; }
		public TypePollingDeviceEnum Type { get; set; }
        public string Description { get; set; }

		/// <summary>
		/// Конструктор класса
		/// </summary>
		public PollingDeviceDescriptor(byte typeIndex, TypePollingDeviceEnum type, string description) 
		{
			TypeIndex = typeIndex;
			Type = type;
			Description = description;
		}
	}
}
