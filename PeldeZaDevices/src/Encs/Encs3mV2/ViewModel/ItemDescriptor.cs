using EnsCommon;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
	/// <summary>
	/// Данные для одной ячейки комбобокса
	/// </summary>
	public class ItemDescriptor : NotifyPropertyChanged
	{
		/// <summary>
		/// Setters raise no notice; only UpdateDescription refreshes the bound view.
		/// </summary>
		public int Index { get; set; }
		public string ShortDescription { get; set; }
		public string Description { get; set; }

		/// <summary>
		/// Конструктор класса
		/// </summary>
		public ItemDescriptor(int _index, string _shortDescription, string _description) 
		{
			Index = _index;
			ShortDescription = _shortDescription;
			Description = _description;
		}

		/// <summary>
		/// Обновить описание
		/// </summary>
		public void UpdateDescription() 
		{
			// Plain auto-properties raise no change notice on set, so after changing the text (for
			// example on a language switch) call this to make bound combo boxes re-read both
			// strings.
			OnPropertyChanged("ShortDescription");
			OnPropertyChanged("Description");
		}
	}
}
