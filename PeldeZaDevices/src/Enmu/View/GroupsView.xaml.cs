namespace PeldeZa.Devices.Enmu.View;

using PeldeZa.Devices.Enmu.ViewModel;

/// <summary>
/// Логика взаимодействия для GroupsView.xaml.
/// </summary>
public partial class GroupsView
{
	/// <summary>
	/// Конструктор класса <see cref="GroupsView"/>.
	/// </summary>
	public GroupsView(EnmuViewModel ViewModel)
	{
		InitializeComponent();
		// The nested view gets the model before any user action, because drag and drop
		// dereferences it.
		GroupsMainView.Init(ViewModel);
	}
}
