/*
 * Edits algorithm settings for every group of one type chosen in a separate groups grid. Init must
 * run before the handlers, since they read the grid it stores. The host reports selection changes
 * through AlgoritmsDataGrid_SelectedCellsChanged, which puts the first matching group into the
 * view model for display. Each edit handler then writes its control's value into all selected,
 * non-IsTsOprosa groups of the panel's type.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using PeldeZa.Devices.Encs.Encs3mEX.ViewModel;

namespace PeldeZa.Devices.Encs.Encs3mEX.View
{
    public partial class EncsGroupAlgoritms
    {
        /// <summary>
        /// The group type this panel edits, compared with each group's GroupType.EnumIndex as an
        /// int.
        /// </summary>
        private EncsGroupType _type;
        /// <summary>
        /// Grid supplied by the host through Init; null until then, so the handlers fail before
        /// Init.
        /// </summary>
        private DataGrid _groupsDataGrid;

        private EncsGroupMainViewModel thisViewModel { get; set; }

        /// <summary>
        /// A row yields one cell per selected column, so Distinct collapses these repeats. Invalid
        /// cells are dropped and IsTsOprosa groups are excluded, so edits never reach them. The
        /// list is rebuilt on each access and follows the current selection.
        /// </summary>
        private List<EncsGroup> SelectedItems
        {
            get
            {
                return _groupsDataGrid.SelectedCells
                    .Where(c => c.IsValid)
                    .Select(cell => (EncsGroup)cell.Item)
                    .Where(g => !g.IsTsOprosa)
                    .Distinct()
                    .ToList();
            }
        }

        public EncsGroupAlgoritms()
        {
            InitializeComponent();

            thisViewModel = new EncsGroupMainViewModel();
            // The panel's bindings resolve against this view model.
            DataContext = thisViewModel;
        }

        public void Init(EncsGroupType type, DataGrid GroupsDataGrid)
        {
            _type = type;
            _groupsDataGrid = GroupsDataGrid;
        }

        /// <summary>
        /// With three groups passed and two of this type, Group becomes the first of the two and
        /// Name becomes "&lt;ShortDescription&gt; 2". With no match, Group becomes null and Name
        /// keeps its previous value.
        /// </summary>
        public void AlgoritmsDataGrid_SelectedCellsChanged(List<EncsGroup> SelectedItems)
        {
            var items = SelectedItems.Where(g => g.GroupType.EnumIndex == (int)_type).ToList();
            thisViewModel.Group = items.Count > 0 ? items.First() : null;
            if (thisViewModel.Group != null)
            {
                thisViewModel.Name = string.Format("{0} {1}", thisViewModel.Group.GroupType.ShortDescription, items.Count);
            }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // The selection is cleared first so that rows of other types do not stay selected.
            _groupsDataGrid.SelectedItems.Clear();

            for (int i = 0; i < _groupsDataGrid.Items.Count; i++)
            {
                var type = (EncsGroupType)((EncsGroup)_groupsDataGrid.Items[i]).GroupType.EnumIndex;

                if (type == _type)
                {
                    for (int j = 0; j < _groupsDataGrid.Columns.Count; j++)
                    {
						_groupsDataGrid.SelectedItems.Add(_groupsDataGrid.Items[i]);
                    }
                }
            }
        }

        private void AbsoluteCheckBox_Click(object sender, RoutedEventArgs e)
        {
            // Filtering again by type means a mixed selection only changes groups of this panel's
            // type.
            var items = SelectedItems.Where(g => g.GroupType.EnumIndex == (int)_type);
            foreach (var group in items)
            {
                // IsChecked is nullable, so an indeterminate state is stored as false.
                group.CurrentGroupAdaptiveAlgoritmSetting.EnableAbsolutAlgoritm = AbsoluteCheckBox.IsChecked == true;
            }
        }

        private void AbsoluteTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            var items = SelectedItems.Where(g => g.GroupType.EnumIndex == (int)_type);
            foreach (var group in items)
            {
                // The text is handed over as typed; every selected group gets the same string.
                group.CurrentGroupAdaptiveAlgoritmSetting.DeltaAbsolutString = AbsoluteTextBox.Text;
            }
        }

        private void RelativeCheckBox_Click(object sender, RoutedEventArgs e)
        {
            var items = SelectedItems.Where(g => g.GroupType.EnumIndex == (int)_type);
            foreach (var group in items)
            {
                group.CurrentGroupAdaptiveAlgoritmSetting.EnableRelativeAlgoritm = RelativeCheckBox.IsChecked == true;
            }
        }

        private void RelativeTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            var items = SelectedItems.Where(g => g.GroupType.EnumIndex == (int)_type);
            foreach (var group in items)
            {
                group.CurrentGroupAdaptiveAlgoritmSetting.DeltaRelativeString = RelativeTextBox.Text;
            }
        }

        private void LimitCheckBox_Click(object sender, RoutedEventArgs e)
        {
            var items = SelectedItems.Where(g => g.GroupType.EnumIndex == (int)_type);
            foreach (var group in items)
            {
                group.CurrentGroupAdaptiveAlgoritmSetting.EnableLimitAlgoritm = LimitCheckBox.IsChecked == true;
            }
        }

        private void LimitMinTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            var items = SelectedItems.Where(g => g.GroupType.EnumIndex == (int)_type);
            foreach (var group in items)
            {
                group.CurrentGroupAdaptiveAlgoritmSetting.LowerBoundString = LimitMinTextBox.Text;
            }
        }

        private void LimitMaxTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            var items = SelectedItems.Where(g => g.GroupType.EnumIndex == (int)_type);
            foreach (var group in items)
            {
                group.CurrentGroupAdaptiveAlgoritmSetting.UpperBoundString = LimitMaxTextBox.Text;
            }
        }

        private void PeriodicTimeTransmitTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            var items = SelectedItems.Where(g => g.GroupType.EnumIndex == (int)_type);
            foreach (var group in items)
            {
                // These time handlers write to the periodic setting rather than the adaptive one.
                group.CurrentGroupPeriodicAlgoritmSetting.TimeTransmitString = PeriodicTimeTransmitTextBox.Text;
            }
        }

        private void BackgroundTimeTransmitTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            var items = SelectedItems.Where(g => g.GroupType.EnumIndex == (int)_type);
            foreach (var group in items)
            {
                group.CurrentGroupPeriodicAlgoritmSetting.TimeTransmitString = BackgroundTimeTransmitTextBox.Text;
            }
        }
    }
}
