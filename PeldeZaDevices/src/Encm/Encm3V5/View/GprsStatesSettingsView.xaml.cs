namespace PeldeZa.Devices.Encm.Encm3V5.View
{
	using System.Windows;
	using System.Windows.Controls;

	using ViewModel;

	/// <summary>
	/// Логика взаимодействия для GprsStatesSettingsView.xaml.
	/// </summary>
	public partial class GprsStatesSettingsView : UserControl
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="GprsStatesSettingsView" /> class.
		/// </summary>
		public GprsStatesSettingsView()
		{
			this.InitializeComponent();

			// Both editors start hidden and are only revealed once a matching tree node is
			// selected.
			this.stateCommandStackPanel.Visibility = Visibility.Collapsed;
			this.stateAnswerStackPanel.Visibility = Visibility.Collapsed;
		}

		#endregion Constructors

		#region Methods

		/// <summary>
		/// Обработчик выбранного элемента
		/// </summary>
		/// <param name="sender">
		/// The sender.
		/// </param>
		/// <param name="e">
		/// The e.
		/// </param>
		private void stateTreeViewSelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
		{
			// A null selection returns early and leaves both panels as they were.
			if (this.stateTreeView.SelectedItem == null)
			{
				return;
			}

			// Exact type comparison, so a subclass of GprsState would not show the command editor.
			if (this.stateTreeView.SelectedItem.GetType() == typeof(GprsState))
			{
				this.stateCommandStackPanel.Visibility = Visibility.Visible;
				var state = this.stateTreeView.SelectedItem as GprsState;
				state.IsEditing = false;
			}
			else
			{
				this.stateCommandStackPanel.Visibility = Visibility.Collapsed;
			}

			// Checked independently of the GprsState branch, so for any selection at most one
			// panel is visible.
			if (this.stateTreeView.SelectedItem.GetType() == typeof(GprsSocketNextState))
			{
				this.stateAnswerStackPanel.Visibility = Visibility.Visible;
				var nextState = this.stateTreeView.SelectedItem as GprsSocketNextState;
				nextState.IsEditing = false;
			}
			else
			{
				this.stateAnswerStackPanel.Visibility = Visibility.Collapsed;
			}
		}

		#endregion Methods
	}
}
