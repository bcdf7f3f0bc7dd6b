/*
 * Edits the algorithm parameters of the groups selected in a shared groups grid, acting only on
 * groups whose type index equals the type given to Init. Init must run before any handler, because
 * the grid field is set only there. The grid's owner forwards selection changes to
 * AlgoritmsDataGrid_SelectedCellsChanged, which picks the group and caption shown by the view
 * model. Each text box, on losing focus, copies its text into every selected group of this type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using PeldeZa.Devices.Enkm.EnkmV2.ViewModel;

namespace PeldeZa.Devices.Enkm.EnkmV2.View
{
    /// <summary>
    /// Interaction logic for GroupAlgoritmsView.xaml
    /// </summary>
    public partial class GroupAlgoritmsView : UserControl
    {
        /// <summary>
        /// Group type this view serves; it is compared with each group's Type.EnumIndex through an
        /// int cast.
        /// </summary>
        GroupTypeEnum _type;
        DataGrid _groupsDataGrid;

        private GroupMainViewModel thisViewModel { get; set; }
        /// <summary>
        /// Rows touched by the current cell selection. Each valid cell yields its row item as a
        /// Group, and Distinct folds the cells of one row into a single entry, so selecting three
        /// cells of one row gives one group.
        /// </summary>
        private List<ViewModel.Group> SelectedItems { get
            {
                var result = _groupsDataGrid.SelectedCells
                    .Where(c => c.IsValid)
                    .Select(cell => (ViewModel.Group)cell.Item)
                    .Distinct()
                    .ToList();
                return result;
            }
        }
        public GroupAlgoritmsView()
        {
            InitializeComponent();
            thisViewModel = new GroupMainViewModel();
            this.DataContext = thisViewModel;
        }

        public void Init(GroupTypeEnum type, DataGrid GroupsDataGrid)
        {
            _type = type;
            _groupsDataGrid = GroupsDataGrid;
        }

        public void AlgoritmsDataGrid_SelectedCellsChanged(List<ViewModel.Group> SelectedItems)
        {
            // The parameter hides the SelectedItems property. With matching groups, the first is
            // shown and the caption is its short description plus the count, so two matches give
            // "<ShortDescription> 2". With no match, Group becomes null and Name keeps its
            // previous text.
            var sitems = SelectedItems.Where(g => g.Type.EnumIndex == (int)_type).ToList();
            thisViewModel.Group = sitems.Count > 0 ? sitems.First() : null;

            if (thisViewModel.Group != null)
            {
                thisViewModel.Name = $"{thisViewModel.Group.Type.ShortDescription} {sitems.Count}";
            }
        }
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Replaces the selection with every row whose group type matches this view's type.
            _groupsDataGrid.SelectedItems.Clear();
            for (int c = 0; c < _groupsDataGrid.Items.Count; c++)
            {
                var type = (GroupTypeEnum)((ViewModel.Group)_groupsDataGrid.Items[c]).Type.EnumIndex;
                if (type == _type)
                {
                    for (int j = 0; j < _groupsDataGrid.Columns.Count; j++)
                    {
                        _groupsDataGrid.SelectedItems.Add(_groupsDataGrid.Items[c]);
                    }
                }
            }
        }

        private void AbsoluteTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            // The text is copied unchanged to each selected group of this type, and groups of
            // other types are left alone. With no selected cells nothing is written. The LostFocus
            // handlers below follow the same pattern for their own fields.
            foreach (var group in SelectedItems.Where(g => g.Type.EnumIndex == (int)_type))
            {
                group.AdaptiveAlgoritm.DeltaAbsolutString = AbsoluteTextBox.Text;
            }
        }

        private void RelativeTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            foreach (var group in SelectedItems.Where(g => g.Type.EnumIndex == (int)_type))
            {
                group.AdaptiveAlgoritm.DeltaRelativeString = RelativeTextBox.Text;
            }
        }

        private void LimitMinTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            foreach (var group in SelectedItems.Where(g => g.Type.EnumIndex == (int)_type))
            {
                group.AdaptiveAlgoritm.LowerBoundString = LimitMinTextBox.Text;
            }
        }

        private void LimitMaxTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            foreach (var group in SelectedItems.Where(g => g.Type.EnumIndex == (int)_type))
            {
                group.AdaptiveAlgoritm.UpperBoundString = LimitMaxTextBox.Text;
            }
        }

        private void PeriodicTimeTransmitTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            foreach (var group in SelectedItems.Where(g => g.Type.EnumIndex == (int)_type))
            {
                group.PeriodicAlgoritm.TimeTransmitString = PeriodicTimeTransmitTextBox.Text;
            }
        }

        private void PeriodicTimeShiftTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            foreach (var group in SelectedItems.Where(g => g.Type.EnumIndex == (int)_type))
            {
                group.PeriodicAlgoritm.TimeShiftString = PeriodicTimeShiftTextBox.Text;
            }
        }
    }
}
