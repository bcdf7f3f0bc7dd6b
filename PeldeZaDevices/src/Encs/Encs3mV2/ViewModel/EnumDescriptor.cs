namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
	/// <summary>
	/// Carries three separate positions for one entry, so callers must not mix SeqIndex, Index and
	/// EnumIndex.
	/// </summary>
	public class EnumDescriptor
	{
		/// <summary>
		/// Byte indexer of element position in adders
		/// </summary>
		public byte SeqIndex { get; set; }
		/// <summary>
		/// Indexer of element position in enum list
		/// </summary>
        public int Index { get; set; }
        /// <summary>
        /// Byte indexer element position in enum
        /// </summary>
        public byte EnumIndex { get; set; }
		/// <summary>
		/// Short element description
		/// </summary>
		public string ShortDescription { get; set; }
		/// <summary>
		/// Full element description
		/// </summary>
		public string Description { get; set; }


		/// <summary>
		/// Конструктор класса
		/// </summary>
		public EnumDescriptor(byte _seqIndex, int _index, byte _enumIndex, string _shortDescription, string _description)
		{
			// EnumIndex is assigned before Index, although the parameters come in the other order;
			// each still gets its own argument.
			SeqIndex = _seqIndex;
			EnumIndex = _enumIndex;
			Index = _index;
			ShortDescription = _shortDescription;
			Description = _description;
		}
	}
}
